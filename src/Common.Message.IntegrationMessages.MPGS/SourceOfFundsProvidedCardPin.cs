/*
 * Holds the PIN part: a payload string with its encryptionState and keySerialNumber.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class SourceOfFundsProvidedCardPin
    {
        public string encryptionState { get; set; }
        public string keySerialNumber { get; set; }
        public string payload { get; set; }
    }
}
