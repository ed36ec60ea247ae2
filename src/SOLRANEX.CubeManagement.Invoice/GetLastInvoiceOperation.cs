/*
 * Closes the generic GetLastInvoice operation over the GetLastInvoiceReq and GetLastInvoiceResp
 * message types and adds no members of its own.
 */
using Newtonsoft.Json;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Constants;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using SOLRANEX.Utilities;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using Framework.Core;
using SOLRANEX.HostsCommunicatorEngine;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class GetLastInvoice : GetLastInvoice<GetLastInvoiceReq, GetLastInvoiceRes>
    {
    }
}
