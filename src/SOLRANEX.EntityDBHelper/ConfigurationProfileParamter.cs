/*
 * Stores one parameter value inside a configuration profile, keyed by ConfigurationProfileId and
 * ParameterId, with optional ColoumnID and RowID positions.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition
    public class ConfigurationProfileParamter
    {
        public int Id { get; set; }
        public int ConfigurationProfileId { get; set; }
        public int ParameterId { get; set; }
        public string ParamterValue { get; set; }
        /// <summary>
        /// Null when the value has no column or row position.
        /// </summary>
        public Nullable<int> ColoumnID { get; set; }
        public Nullable<int> RowID { get; set; }
        public virtual ConfigurationProfile ConfigurationProfile { get; set; }
        public virtual Parameter Parameter { get; set; }
    }
    #endregion
}
