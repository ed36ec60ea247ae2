using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Framework.Manager.UPGSMSServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "UPGSMSServiceReference.ISMS")]
    public interface ISMS
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISMS/Send", ReplyAction = "http://tempuri.org/ISMS/SendResponse")]
        bool Send(SmsLanguage lanuage, string message, string subject, string mobileNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISMS/Send", ReplyAction = "http://tempuri.org/ISMS/SendResponse")]
        System.Threading.Tasks.Task<bool> SendAsync(SmsLanguage lanuage, string message, string subject, string mobileNumber);
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SmsLanguage", Namespace = "http://schemas.datacontract.org/2004/07/SmsManager")]
    public enum SmsLanguage : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        English = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Arabic = 1,
    }

}
