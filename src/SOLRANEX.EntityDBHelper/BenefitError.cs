/*
 * Records an error message against a payment id, keyed by a Guid, with an optional creation time.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BenefitError
    {
        public System.Guid Id { get; set; }
        public string PaymentId { get; set; }
        public string Error { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
    }
}
