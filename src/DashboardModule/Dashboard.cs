/*
 * Closes the generic FetchDashboard operation over the bank dashboard request and response message
 * types, so callers can use it without giving type arguments.
 */
using Common.Exceptions;
using Common.Message.CurrencyManagement;
using Common.Message.DasboardMessages;
using Common.Message.SysPrefrencesMessages;
using Common.Message.TransactionMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SysPrefrenceModule;

namespace DashboardModule
{
    public class FetchDashboard : FetchDashboard<FetchBankDashboardReq, FetchBankDashboardRes>
    {
    }
}
