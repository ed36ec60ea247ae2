namespace MeezaDigitalIntegrationAdapter.QRParser
{
    /// <summary>A merchant account template of a QR code: the network's identifier and the merchant's id in it.</summary>
    public class MerchantAccountInformation
    {
        public string NetworkID { get; set; }
        public string MerchantID { get; set; }
    }
}
