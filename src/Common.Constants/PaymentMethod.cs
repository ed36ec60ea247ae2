namespace Common.Constants
{
    /// <summary>How an Invoice Cloud order may be paid.</summary>
    public enum PaymentMethod
    {
        Mixed = 0,
        CardOnly = 1,
        DigitalWalletOnly = 2
    }
}
