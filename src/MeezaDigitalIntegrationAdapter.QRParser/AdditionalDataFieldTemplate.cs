namespace MeezaDigitalIntegrationAdapter.QRParser
{
    /// <summary>The additional data of a QR code.</summary>
    public class AdditionalDataFieldTemplate
    {
        public string BillNumber { get; set; }
        public string StoreLabel { get; set; }
        public string TerminalLabel { get; set; }
    }
}
