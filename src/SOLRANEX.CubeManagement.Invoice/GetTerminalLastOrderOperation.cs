/*
 * Binds the generic GetTerminalLastOrder operation to the last-order request and response
 * messages.
 */
using Common.DbPropertyLayer;
using Common.Message.CubeMessages.InvoiceCloudMessages;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class GetTerminalLastOrder : GetTerminalLastOrder<GetLastOrderReq, GetLastOrderRes>
    {
    }


}
