namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>The EPG answer to a registration: the transaction and the payment page the cardholder goes to.</summary>
    public class RegistrationRes : EPGRes
    {
        /// <summary>
        /// Derives from EPGRes, so it also carries Response and EPGTxnTypeId.
        /// </summary>
        public EPGTransaction Transaction { get; set; }
    }
}
