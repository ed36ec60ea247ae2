namespace Common.DbPropertyLayer
{
	/// <summary>
	/// TransactionTypes class
	/// </summary>
	public class TransactionTypes
	{
		/// <summary>
		/// Gets or sets the TransactionTypeId.
		/// </summary>
		public virtual int TransactionTypeId { get; set; }
		/// <summary>
		/// Gets or sets the TransactionType.
		/// </summary>
		public virtual string TransactionType { get; set; }
		/// <summary>
		/// Gets or sets the ProcessingCode.
		/// </summary>
		public virtual string ProcessingCode { get; set; }
		/// <summary>
		/// Gets or sets the MessageTypeID.
		/// </summary>
		public virtual string MessageTypeID { get; set; }
		/// <summary>
		/// Gets or sets the IsOffline.
		/// </summary>
		public virtual bool? IsOffline { get; set; }

		/// <summary>
		/// Gets or sets the DisplayName.
		/// </summary>
		public virtual string DisplayName { get; set; }
		/// <summary>
		/// Gets the DisplayName In Arabic
		/// </summary>
		public virtual string DisplayNameAr { get; set; }

		/// <summary>
		/// Gets or sets the IsRefund.
		/// </summary>
		public virtual bool IsRefund { get; set; }
		/// <summary>
		/// Gets or sets the Transaction Channel.
		/// </summary>
		public virtual int TransactionChannel { get; set; }
		/// <summary>
		/// Gets or sets the CommunicationMessageFormatId.
		/// </summary>
		public virtual int? CommunicationMessageFormatId { get; set; }
		/// <summary>
		/// Gets or sets the MessageFormat.
		/// </summary>
		public virtual string MessageFormat { get; set; }
		/// <summary>
		/// DisplayForReport
		/// </summary>
		public virtual bool DisplayForReport { get; set; }
		/// <summary>
		/// DTFTxnActionCode
		/// </summary>
		public virtual int? DTFTxnActionCode { get; set; }
	}
}
