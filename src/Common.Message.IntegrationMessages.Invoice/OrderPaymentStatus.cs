namespace Common.Message.IntegrationMessages.Invoice
{
	/// <summary>
	/// Two pairs of aliases share the values 4 and 5, so ToString on either value may give either
	/// name.
	/// </summary>
	public enum OrderPaymentStatus
	{
		NotPaid = 0,
		Paid = 1,
		Cancelled = 2,
		PayOnDelivery = 3,
		Executing = 4,
		PartiallyPaid = 5,
		// An order an mVisa payment may pay: a payment under way, or one partly paid
		WaitingBankResponse = Executing,
		OrderResponded = PartiallyPaid
	}
}
