namespace Common.Constants
{
    /// <summary>How a tokenized payment was paid, as the tokenization host numbers it.</summary>
    public enum PaymentMethodEnum
    {
        mVisa = 2
    }
}
