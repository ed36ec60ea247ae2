namespace Common.DbPropertyLayer
{
	/// <summary>
	/// CubeOriginalTxnId is a non-nullable long, so an unset value is zero; MPGSTxnId, OrderId and
	/// AuthCode are strings and may be null.
	/// </summary>
	public class MPGSTransaction 
	{
		/// <summary>
		/// Gets or sets the  Id
		/// </summary>
		/// <value>Id</value>
		public virtual long Id { get; set; }
		/// <summary>
		/// Gets or sets the  Cube original transaction id.
		/// </summary>
		/// <value>The Cube original transaction id.</value>
		public virtual long CubeOriginalTxnId { get; set; }
		/// <summary>
		/// Gets or sets the M pgs transaction id.
		/// </summary>
		/// <value>The M pgs transaction id.</value>
		public virtual string MPGSTxnId { get; set; }

		/// <summary>
		/// Gets or sets the orderid.
		/// </summary>
		/// <value>The orderid.</value>
		public virtual string OrderId { get; set; }

		/// <summary>
		/// Gets or sets the type of the TXN.
		/// </summary>
		/// <value>The type of the TXN.</value>
		public virtual int TxnType { get; set; }
		/// <summary>
		/// get or set the AuthorizationCode
		/// </summary>
		public virtual string AuthCode { get; set; }

	}
}
