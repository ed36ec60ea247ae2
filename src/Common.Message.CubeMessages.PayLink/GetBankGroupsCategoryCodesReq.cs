/*
 * Query for bank groups and their category codes, built on CubeRequestBase. It carries its own
 * SecureHash and DateTimeLocalTrxn instead of inheriting them from PayLinkRequestBase.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetBankGroupsCategoryCodesReq : CubeRequestBase
    {
        /// <summary>
        /// BankId is nullable, so an omitted id deserializes as null rather than 0.
        /// </summary>
        [DataMember]
        public long? BankId { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
        [DataMember]
        public string DateTimeLocalTrxn { get; set; }
    }
}
