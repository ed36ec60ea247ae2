/*
 * A fee-check reply that carries every figure as a string, including the amount, fees, converted
 * amount and totals. Callers must parse these values before doing arithmetic on them.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class CheckFeesRes : PWMSResponseBase
    {
        /// <summary>
        /// A string, not a bool, so the receiver reads whatever text the sender put here.
        /// </summary>
        [DataMember]
        public string HasExchangeRate { get; set; }
        [DataMember]
        public string FeesAmount { get; set; }
        [DataMember]
        public string ExchangeFeesAmount { get; set; }
        [DataMember]
        public string ConvertedAmount { get; set; }
        [DataMember]
        public string Amount { get; set; }
        [DataMember]
        public string FormatedConvertedAmount { get; set; }
        [DataMember]
        public string FormatedAmount { get; set; }
        [DataMember]
        public string TotalFeesAmount { get; set; }
        [DataMember]
        public string TotalAmount { get; set; }
        [DataMember]
        public string ExRateEquation { get; set; }
    }
}
