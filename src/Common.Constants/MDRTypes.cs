namespace Common.Constants
{
    /// <summary>Kinds of merchant MDR (MerchantMDR.MDRType).</summary>
    public enum MDRTypes
    {
        FixedMDR = 1,
        PercentageMDR = 2,
        FixedMDRValueAddedTax = 3,
        PercentageMDRValueAddedTax = 4
    }
}
