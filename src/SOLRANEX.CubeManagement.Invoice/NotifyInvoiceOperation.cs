using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ClientMessages;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.BillPayment;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace SOLRANEX.CubeManagement.Invoice
{
    /// <summary>
    /// This operation handles invoice cloud notify invoice requests.
    /// </summary>
    public class NotifyInvoice : NotifyInvoice<NotifyInvoiceReq, NotifyInvoiceRes>
    { }
}
