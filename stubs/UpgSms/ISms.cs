// Stands in for the UPG SMS web service: its service contract, on the wire as the program's client
// (Framework.Manager.UPGSMSServiceReference.ISMS) sees it.
using System.ServiceModel;

namespace Stubs.UpgSms
{
    [ServiceContract(Name = "ISMS", Namespace = "http://tempuri.org/")]
    public interface ISms
    {
        [OperationContract(Action = "http://tempuri.org/ISMS/Send", ReplyAction = "http://tempuri.org/ISMS/SendResponse")]
        bool Send(SmsLanguage lanuage, string message, string subject, string mobileNumber);
    }
}
