namespace Common.Message.IntegrationMessages.Invoice
{
	public enum OrderPaymentStatus
	{
		NotPaid = 0,
		Paid = 1,
		Cancelled = 2,
		PayOnDelivery = 3,
		Executing = 4,
		PartiallyPaid = 5
	}
}
