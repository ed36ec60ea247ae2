/*
 * Closes the generic invoice-payments search operation over its concrete request and response
 * message types, so callers can use it without type arguments.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class InvoicePaymentsSearch : InvoicePaymentsSearch<InvoicePaymentsSearchReq, InvoicePaymentsSearchRes>
    {
    }
}
