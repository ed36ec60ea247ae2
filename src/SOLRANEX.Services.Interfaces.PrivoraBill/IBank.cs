/*
 * Declares a WCF contract with one operation, Fetch, which exchanges FetchBankReq for
 * FetchBankRes.
 */
using System.ServiceModel;
using Common.Message.PrivoraBillMessages;

namespace SOLRANEX.Services.Interfaces.PrivoraBill
{
    [ServiceContract]
    public interface IBank
    {
        [OperationContract]
        FetchBankRes Fetch(FetchBankReq request);
    }
}
