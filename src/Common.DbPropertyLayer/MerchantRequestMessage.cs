/*
 * Holds one message on a merchant request, linked by MerchantRequestId, with its text, date,
 * optional user and optional bankId.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantRequestMessage
    {
        public virtual long Id { get; set; }
        public virtual string MessageDetails { get; set; }
        public virtual DateTime MessageDate { get; set; }
        public virtual int? UserId { get; set; }
        public virtual int MerchantRequestId { get; set; }
        public virtual long? bankId { get; set; }
    }
}
