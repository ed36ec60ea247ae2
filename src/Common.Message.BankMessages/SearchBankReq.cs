/*
 * Search filters on bank code and name, added to whatever SearchRequestBase carries.
 */
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SearchBankReq : SearchRequestBase
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
