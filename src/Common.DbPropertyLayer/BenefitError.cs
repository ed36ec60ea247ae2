/*
 * Records an error string against a payment ID, keyed by a nullable Guid, with a nullable creation
 * date.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BenefitError
    {

        public virtual Nullable<Guid> Id { get; set; }
        public virtual string PaymentId { get; set; }
        public virtual string Error { get; set; }
        public virtual Nullable<DateTime> CreationDate { get; set; }
    }
}
