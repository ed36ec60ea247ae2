/*
 * Holds extra data for a TransactionId: an encrypted card number, a capture date as a string and
 * two token strings.
 */
namespace Common.DbPropertyLayer
{
	public class NPSTransactionDetails
	{
		public virtual long Id { get; set; }
		public virtual string EncryptedCardNo { get; set; }
		public virtual string CaptureDate { get; set; }
		public virtual long TransactionId { get; set; }
		public virtual string ExternalReceiptToken { get; set; }
		public virtual string Token3D{ get; set; }
	}
}
