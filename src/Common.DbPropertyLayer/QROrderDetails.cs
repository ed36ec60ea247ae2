namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of QROrderDetails.
	/// </summary>
	public class QROrderDetails
	{
		/// <summary>
		/// Gets or sets the Order Id.
		/// </summary>
		/// <value>The Order Id.</value>
		public virtual long Id {get; set;}
		/// <summary>
		/// Gets or sets the mVisa ORDER Id.
		/// </summary>
		/// <value>The Mvisa Order Id.</value>
		public virtual long? mVisaOrderId {get; set;}
		/// <summary>
		/// Gets or sets the PWMS transaction Id.
		/// </summary>
		/// <value>The PWMS Txn Id.</value>
		public virtual int? PWMSTxnId {get; set;}
        /// <summary>
        /// Gets or sets the  Validity.
        /// </summary>
        /// <value>The Validity.</value>
        public virtual long? Validity { get; set; }
		/// <summary>
		/// Gets or sets the merchant reference.
		/// </summary>
		/// <value>The merchant reference.</value>
		public virtual string MerchantReference {get; set;}
		/// <summary>
		/// Gets or sets the merchant reference id.
		/// </summary>
		/// <value>The merchant reference id.</value>
		public virtual int? MerchantRefId {get; set;}
		/// <summary>
		/// Gets or sets the TerminalNode id.
		/// </summary>
		/// <value>The TerminalNode id.</value>
		public virtual int? TerminalNodeId {get; set;}
		/// <summary>
		/// Gets or sets the Order ID.
		/// </summary>
		/// <value>Order id.</value>
		public virtual string OrderId {get; set;}
		/// <summary>
		/// Gets or sets the MerchantID.
		/// </summary>
		/// <value>Merchant ID.</value>
		public virtual string MerchantID {get; set;}
        /// <summary>
        /// Gets or sets the TerminalID.
        /// </summary>
        /// <value>Terminal ID.</value>
        public virtual string TerminalID { get; set; }
        /// <summary>
        /// Gets or sets the BillNumber.
        /// </summary>
        /// <value>Bill Number ID.</value>
        public virtual string BillNumber { get; set; }
        /// <summary>
        /// Gets or sets the AdditionalDataField.
        /// </summary>
        /// <value>AdditionalDataField.</value>
        public virtual string AdditionalDataField { get; set; }
        /// <summary>
        /// Gets or sets the TransactionId.
        /// </summary>
        /// <value>TransactionId.</value>
        public virtual long? TransactionId { get; set; }
        /// <summary>
        /// Gets or sets the TransactionReference.
        /// </summary>
        /// <value>TransactionReference.</value>
        public virtual string TransactionReference { get; set; }
        /// <summary>
        /// Gets or sets the ReqTerminalNodeId.
        /// </summary>
        /// <value>ReqTerminalNodeId.</value>
        public virtual int? ReqTerminalNodeId { get ; set ;}
	}
}
