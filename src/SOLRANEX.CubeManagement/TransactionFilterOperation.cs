/*
 * Exposes the generic transaction filter with its concrete request and response types.
 */
using Common.Message.CubeMessages;
using SOLRANEX.Adapters;
namespace SOLRANEX.CubeManagement
{
    public class TransactionFilter : TransactionFilter<TransactionFilterReq, TransactionFilterRes>
    {
    }
}
