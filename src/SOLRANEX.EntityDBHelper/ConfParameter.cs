/*
 * A key/value setting that can be tied to a Bank through BankId and is flagged as a system setting
 * or as encrypted.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class ConfParameter
    {
        public long Id { get; set; }
        public Nullable<long> BankId { get; set; }
        public string ParamKey { get; set; }
        public string ParamValue { get; set; }
        public bool IsSystem { get; set; }
        /// <summary>
        /// This is only a flag: nothing in this class encrypts or decrypts ParamValue.
        /// </summary>
        public bool IsEncrypted { get; set; }
        public string Description { get; set; }

        public virtual Bank Bank { get; set; }
    }
    #endregion
}
