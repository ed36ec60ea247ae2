/*
 * Links one parameter value to a configuration profile through ConfigurationProfileId and
 * ParameterId; the optional ColoumnId and RowId give a column and row position, or none when null.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ConfigurationProfileParamter
    {
        public ConfigurationProfileParamter() { }
        public virtual int Id { get; set; }
        public virtual int ConfigurationProfileId { get; set; }
        public virtual int ParameterId { get; set; }
        public virtual string ParamterValue { get; set; }
        public virtual Nullable<int> ColoumnId { get; set; }
        public virtual Nullable<int> RowId { get; set; }
    }
}
