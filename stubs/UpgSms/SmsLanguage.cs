// Stands in for the UPG SMS web service: the language data contract that ISMS.Send takes.
using System.Runtime.Serialization;

namespace Stubs.UpgSms
{
    [DataContract(Name = "SmsLanguage", Namespace = "http://schemas.datacontract.org/2004/07/SmsManager")]
    public enum SmsLanguage : int
    {
        [EnumMember]
        English = 0,

        [EnumMember]
        Arabic = 1,
    }
}
