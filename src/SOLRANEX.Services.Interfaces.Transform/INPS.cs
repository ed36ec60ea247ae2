/*
 * Declares a WCF contract for NPS login and logged-in status, whose message types are in
 * SysPrefrencesMessages.
 */
using System.ServiceModel;
using Common.Message.SysPrefrencesMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface INPS
    {
        [OperationContract]
        GetNPSLoggedinStatusRes GetNPSLoggedinStatus(GetNPSLoggedinStatusReq request);

        [OperationContract]
        NPSLoginRes NPSLogin(NPSLoginReq request);
    }
}
