/*
 * Binds the generic SavePayLinkOrder operation to its concrete request and response types, so
 * callers can use it without type arguments.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Cache;
using Framework.Manager;
using SOLRANEX.DBHelper;
using Common.DbPropertyLayer;
using SOLRANEX.HostsCommunicatorEngine;

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
    public class SavePayLinkOrder : SavePayLinkOrder<SavePayLinkOrderReq, SavePayLinkOrderRes>
    {
    }

}
