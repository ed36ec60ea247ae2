/*
 * Invoice field codes and payment method codes, each with explicit values.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public enum FieldsEnum
    {
        InvoiceNumber = 0,
        Amount = 1,
        MobileNumber = 2,
        ReferenceNumber1 = 3,
        Month=4,
        PolicyNumber=5
    }

    /// <summary>
    /// Starts at Card 1 with no zero member, so default(InvoicePaymentMethod) is 0 and matches no
    /// name.
    /// </summary>
    public enum InvoicePaymentMethod
    {
        Card=1,
        Cash=2,
        Wallet=3,
        Cheque=4,
        // pay-link order payments (NotifyOrderPayment)
        Prepaid=5,
        Braronia=6,
        PaskyWithqrcode=7,
        Clicktopay=8
    }
}
