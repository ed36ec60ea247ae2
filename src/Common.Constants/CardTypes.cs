namespace Common.Constants
{
    /// <summary>Kinds of card a merchant MDR applies to (MerchantMDR.MDRType of the bulk merchant file).</summary>
    public enum CardTypes
    {
        InternationalCard = 1,
        DomesticCard = 2,
        PaylinkCard = 3,
        Amex = 4
    }
}
