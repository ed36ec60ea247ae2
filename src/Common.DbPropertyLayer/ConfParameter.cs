/*
 * One key/value configuration entry; a null BankId leaves it bound to no bank. IsSystem and
 * IsEncrypted are stored beside the value, and this class does not encrypt or decrypt ParamValue
 * itself.
 */
using Common.Constants;
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class ConfParameter
    {
        public virtual long Id { get; set; }
        public virtual Nullable<long> BankId { get; set; }
        public virtual string ParamKey { get; set; }
        public virtual string ParamValue { get; set; }
        public virtual bool IsSystem { get; set; }
        public virtual bool IsEncrypted { get; set; }
        public virtual string Description { get; set; }

        public ConfParameter() { }
    }
}
