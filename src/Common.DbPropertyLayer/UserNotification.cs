/*
 * Defines two DataContract notification types. UserNotification carries PWMSTransId and ISOQR, and
 * UserMobileNotification carries an external id, an amount, currency, transaction type and
 * DecimalPlace. Both share message text in two fields, a date, sender and receiver ids and names,
 * seen, deleted and paid flags, and an optional merchant reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Common.DbPropertyLayer
{
    /// <summary>
    /// DataContractSerializer writes only the members marked DataMember, so a new property without
    /// the attribute is left out of the serialized form.
    /// </summary>
    [DataContract]
    public class UserNotification
    {
        /// <summary>
        /// DataContractSerializer creates instances without running this constructor, so
        /// deserialized objects must not depend on any setup placed here.
        /// </summary>
        public UserNotification()
        {
            
        }
        [DataMember]
        public virtual Int64 Id{ get; set; }
        [DataMember]
        public virtual string Message { get; set; }
        [DataMember]
        public virtual DateTime Date { get; set; }
        [DataMember]
        public virtual Nullable<Int64> TransId { get; set; }
        [DataMember]
        public virtual bool IsSeen { get; set; }
        [DataMember]
        public virtual bool IsDeleted { get; set; }
        [DataMember]
        public virtual string MessageAr { get; set; }
        [DataMember]
        public virtual string From { get; set; }
        [DataMember]
        public virtual string FromName { get; set; }
        [DataMember]
        public virtual string To { get; set; }
        [DataMember]
        public virtual string ToName { get; set; }
        [DataMember]
        public virtual int? PWMSTransId { get; set; }
        [DataMember]
        public virtual string ISOQR { get; set; }
        [DataMember]
        public virtual Int32? MerchantRefId { get; set; }
        [DataMember]
        public virtual bool IsPaid { get; set; }
    }

    /// <summary>
    /// This is a separate type, not a subclass of UserNotification, so a change to a shared field
    /// has to be made in both types.
    /// </summary>
    [DataContract]
    public class UserMobileNotification
    {
        [DataMember]
        public virtual Int64 Id { get; set; }
        [DataMember]
        public virtual string Message { get; set; }
        [DataMember]
        public virtual DateTime Date { get; set; }
        [DataMember]
        public virtual Nullable<Int64> TransId { get; set; }
        [DataMember]
        public virtual bool IsSeen { get; set; }
        [DataMember]
        public virtual bool IsDeleted { get; set; }
        [DataMember]
        public virtual string MessageAr { get; set; }
        [DataMember]
        public virtual string From { get; set; }
        [DataMember]
        public virtual string FromName { get; set; }
        [DataMember]
        public virtual string To { get; set; }
        [DataMember]
        public virtual string ToName { get; set; }
        [DataMember]
        public virtual string ExternalTxnId { get; set; }
        /// <summary>
        /// Amount is a string here, so it is serialized as text exactly as it was assigned, and
        /// DecimalPlace is sent alongside it.
        /// </summary>
        [DataMember]
        public virtual string Amount { get; set; }
        [DataMember]
        public virtual string CurrencyName { get; set; }
        [DataMember]
        public virtual Int32? CurrencyId { get; set; }
        [DataMember]
        public virtual Nullable<Int32> MerchantRefId { get; set; }
        [DataMember]
        public virtual Nullable<Int32> TxnTypeId { get; set; }
        [DataMember]
        public virtual bool IsPaid { get; set; }
        [DataMember]
        public virtual int DecimalPlace { get; set; }
    }
}
