namespace Common.Constants
{
    /// <summary>Channels an MDR template applies to (MerchantMDRExpTemplate.ChanelId).</summary>
    public enum ChannelTypes
    {
        POSChannel = 1,
        EcommerceChannel = 2,
        MobileChannel = 3,
        MobileApplication = 3,
        DigitalQRChannel = 4
    }
}
