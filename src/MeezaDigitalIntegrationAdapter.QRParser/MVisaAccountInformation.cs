namespace MeezaDigitalIntegrationAdapter.QRParser
{
    /// <summary>The Visa merchant account of a QR code: the merchant's mVisa PAN.</summary>
    public class MVisaAccountInformation
    {
        public string PAN { get; set; }
    }
}
