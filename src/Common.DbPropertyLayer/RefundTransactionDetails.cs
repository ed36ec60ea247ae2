using System;
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of RefundTransactionDetails.
	/// </summary>
	public class RefundTransactionDetails
	{
		/// <summary>
		/// Gets or sets the Id.
		/// </summary>
		/// <value> The transaction id.</value>
		public virtual long Id{ get; set; }
		/// <summary>
        /// Gets or sets the Refund Reason.
		/// </summary>
        /// <value> The refund reason.</value>
        public virtual string RefundReason { get; set; }
        /// <summary>
        /// Gets or sets the  RefundSource.
        /// </summary>
        /// <value>The refund source.</value>
        public virtual int RefundSource { get; set; }
		/// <summary>
        /// Gets or sets the Refund User Creator id..
		/// </summary>
        /// <value>The refund user creator id.</value>
        public virtual Nullable<int> RefundUserCreatorId { get; set; }
        /// <summary>
        /// OriginalTxnId is a non-nullable long, so an unset value is zero rather than null;
        /// RefundUserCreatorId is nullable and may be absent.
        /// </summary>
        public virtual long OriginalTxnId{ get; set; }
	}
}
