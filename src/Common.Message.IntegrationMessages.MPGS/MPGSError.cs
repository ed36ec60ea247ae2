namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>The error of an MPGS answer whose result is ERROR.</summary>
    public class MPGSError
    {
        /// <summary>
        /// These names are also the JSON keys written when MPGSRes is logged through ToString.
        /// </summary>
        public string cause { get; set; }
        public string explanation { get; set; }
        public string field { get; set; }
        public string validationType { get; set; }
    }
}
