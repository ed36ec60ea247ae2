/*
 * Searches for merchants with negative balances. It either returns the rows or, for an export,
 * hands them to CallGetAndSaveExportFile, and GetExportFile turns the rows into CSV text.
 */
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using SOLRANEX.Utilities;
using System.Linq;
using Framework.Manager;
using System;
using System.Text;
using System.Xml.Serialization;
using System.Threading.Tasks;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class SearchMerchantNegativeBalance : SearchMerchantNegativeBalance<SearchMerchantNegativeBalanceReq, SearchMerchantNegativeBalanceRes> { }
    public class SearchMerchantNegativeBalance<T, R> : TransformOperationBase<T, R> where T : SearchMerchantNegativeBalanceReq, new() where R : SearchMerchantNegativeBalanceRes, new()
    {

        public override string ReportFileName
        {
            get
            {
                return "MerchantNegativeBalanceReport";
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // For an export, the query and the file run on a background task that is not waited
            // on, so the call returns with Success already set while the rows and the file are
            // still being produced. Otherwise the task is waited on before returning.
            Task t = Task.Run(() =>
            {
            int totalCount = 0;
            responseParameter.MerchantBalances = ShadowBalanceDBHelper.GetMerchantNegativeBalance(requestParameter);
            if (responseParameter.MerchantBalances.Count > 0)
            {
                    // The total is read from the first returned row rather than from the list's
                    // length; an empty result gives 0.
                    totalCount = responseParameter.MerchantBalances.First().TotalCount;
            }

            responseParameter.TotalCount = totalCount;
            if (requestParameter.IsForExport)
            {
                this.CallGetAndSaveExportFile(requestParameter, responseParameter);
            }
            });

            if (!requestParameter.IsForExport)
                t.Wait();

            responseParameter.Success = SuccessEnum.NoError;
        }
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            // The fraction digits come from the default currency of the caller's bank;
            // profile.BankId.Value throws when the profile has no bank.
            int currencyFraction = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(profile.BankId.Value).ParamValue));
            Dictionary<int, string> csvParameters = new Dictionary<int, string>();
            // Balance is filled only for a negative shadowBalance, converted from piaster with
            // that fraction; a zero or positive balance leaves the column empty.
            var list = responseParameter.MerchantBalances.Select((b, index) =>
            new
            {
                MerchantId = b.MerchantId,
                MerchantName = b.MerchantName,
                AcquirerId = b.AcquirerId,
                Balance = b.shadowBalance < 0 ? AmountConverter.ConvertFromPiaster(b.shadowBalance, currencyFraction).ToString() : string.Empty,
                ESFBalance = b.amsBalance < 0 ? AmountConverter.ConvertFromPiaster(b.amsBalance, currencyFraction).ToString() : string.Empty,
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("MerchantId,MerchantName,AcquirerId,Balance");
           

            if (list.Any())
            {
                if (list.ToList().Count > 0)
                {
                    int i = 0;
                    foreach (var itemList in list)
                    {                     
                        i++;
                        // Each row follows the four header columns, and MerchantName passes
                        // through UnicodeSpecialCharacters before it is written.
                        sb.AppendLine(string.Format("{0},{1},{2},{3}", itemList.MerchantId, itemList.MerchantName.UnicodeSpecialCharacters(), itemList.AcquirerId, itemList.Balance));
                    }
                }
            }
            return sb;
        }
    }


}
