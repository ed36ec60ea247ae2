/*
 * Translates internal bill-payment transactions into BEE HTTP requests and converts BEE replies
 * back into internal responses. ConvertToExternalRequest routes on POSEntryMode to one of two
 * builders. Both builders produce the same request body and look up a service input parameter id
 * in the static BEEHostsCommunicator.ServiceList. Credentials are read from system configuration
 * on every access. Response conversion treats only status "0" with transactionStatus "2" as
 * success and marks everything else with MWActionCode "2". Conversion errors are logged and
 * swallowed on the response side, but logged and rethrown on the request side.
 */
using Common.Constants;
using Common.Message.ARGAD;
using Common.Message.BEEMessages;
using Common.Message.CubeMessages;
using Common.Exceptions;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.UPG;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Utilities;
using RestSharp;
using System;
using System.Linq;
using Common.Message.UPG;
using SOLRANEX.ISOEngine;
using Framework.Manager;

namespace SOLRANEX.Adapters
{
    public class BEEMessagesAdapter : HTTPMessagesAdapter
    {
        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Not cached: every read goes back to SysConfigurationManager, so configuration changes
        /// take effect on the next request.
        /// </summary>
        static string UserName
        {
            get
            {
                return SysConfigurationManager.GetConfParameterValue(BEEConstants.BEEUserName, null);
            }
        }
        static string PassWord
        {
            get
            {
                return SysConfigurationManager.GetConfParameterValue(BEEConstants.BEEPassword, null);
            }
        }
       
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq transaction)
        {
            return true;
        }
        /// <summary>
        /// Ignores all inputs and returns an empty model.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            SMSModel model = new SMSModel();
            return model;
        }

        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            try
            {
                // A wrong response type throws here; the catch below logs it and leaves
                // internalResponse untouched.
                BEETransactionRes res = (BEETransactionRes)externalResponse;
                // The status is compared as a string, so a status of "00" would not count as
                // success.
                if(res.status == "0")
                {
                    if(res.data.transactionStatus == 2.ToString())
                    {
                        // The success path fills Message, TxnResponseCode and TransactionNo but
                        // does not set MWActionCode.
                        internalResponse.Message = res.statusText;
                        internalResponse.TxnResponseCode = res.status;
                        internalResponse.TransactionNo = res.data.ccTransactionId.ToString();
                        if(res.data.info!=null && !string.IsNullOrWhiteSpace(res.data.info.Content))
                        {
                            string content = res.data.info.Content;
                            // Takes the first line, cuts it from the first colon, splits on spaces
                            // and keeps the second token. For example, "Ref: 12345\nmore" gives ":
                            // 12345", then [":", "12345"], so "12345". Content without a newline
                            // makes Substring throw; that exception is logged below, after the
                            // other fields are already set.
                            internalResponse.info =  content.Substring(0, content.IndexOf("\n")).Substring(content.IndexOf(":")).Split(' ')[1];
                        }
                    }
                    else
                    {
                        // The host accepted the call, but the transaction status is not 2.
                        internalResponse.MWActionCode = 2.ToString();
                        internalResponse.MWMessage = res.statusText;
                    }
                }
                else
                {
                    internalResponse.MWActionCode = 2.ToString();
                    internalResponse.MWMessage = res.statusText;
                }
               
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller gets whatever fields were filled
                // before the failure.
                LogException(ex);
            }
          
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, Common.Constants.MessageFormat format)
        {
            try
            {
                // "002" routes to MakeTransaction and "003" to BillTransactionInquiry. Any other
                // mode throws a SOLRANEXException, which the catch logs and rethrows.
                switch (internalRequest.POSEntryMode)
                {
                    case "002": return MakeTransaction(internalRequest);
                    case "003": return BillTransactionInquiry(internalRequest);
                    default: {
                            throw new SOLRANEXException(MwServerConstants.POSEntryModeNotDefined);
                        }

                }
                
               
            }
            catch (Exception ex)
            {
                LogException(ex);
                // A bare throw keeps the original stack trace.
                throw ;
            }
        }

        private ExternalRequestBase BillTransactionInquiry(ExecuteTransactionReq transaction)
        {
            string identifier = null;
            if (BEEHostsCommunicator.ServiceList != null)
            {
                // When ServiceList is null, identifier stays null. When it is set, the nested
                // lists must also be non-null, and the first parameter whose serviceAccountId
                // equals AccountID1 wins.
                var matchedService = BEEHostsCommunicator.ServiceList.serviceInputParameterList.serviceInputParameter.FirstOrDefault(f => f.serviceAccountId == transaction.AccountID1);
                if (matchedService != null)
                {
                    identifier = matchedService.id;
                }
            }
            // The fee is added before conversion. For example, AmountTrxn 1500 with FeeAmount 250
            // gives 1750, which is then passed to ConvertFromPiaster.
            decimal Total = Convert.ToDecimal(transaction.AmountTrxn) + Convert.ToDecimal(transaction.FeeAmount);
            // The locale is Arabic only when Lng equals ARABIC cast to float. terminal_id is fixed
            // at "1". A new GUID per call means retries carry distinct transaction ids.
            BEETransactionReq req = new BEETransactionReq()
            {
                Version = BEEConstants.BEE_Version3,
                Action = BEEConstants.Transaction,
                locale = transaction.Lng == (float)Common.Constants.Language.ARABIC ? BEEConstants.BEEAR : BEEConstants.BEEEN,
                terminal_id = "1",
                login = UserName,
                password = PassWord,
                data = new BEETransactionReq.Data()
                {
                    transactionId = Guid.NewGuid().ToString(),
                    amount = AmountConverter.ConvertFromPiaster( Convert.ToDecimal(transaction.AmountTrxn), 2).ToString(),
                    serviceVersion = transaction.versions,
                    totalAmount = AmountConverter.ConvertFromPiaster(Total, 2).ToString(),
                    serviceAccountId = transaction.AccountID1
                }
            };
            // requestMap is sent only with a non-blank TransferNr; its key can be null when no
            // service matched.
            if (!string.IsNullOrWhiteSpace(transaction.TransferNr))
            {
                req.data.requestMap = new BEETransactionReq.requestMap() { item = new BEETransactionReq.item() { key = identifier, value = transaction.TransferNr } };
            }

            return req;
        }

        /// <summary>
        /// Builds a body identical to BillTransactionInquiry; only the POSEntryMode that routes
        /// here differs.
        /// </summary>
        private ExternalRequestBase MakeTransaction(ExecuteTransactionReq transaction)
        {
           
            string identifier = null;
            if (BEEHostsCommunicator.ServiceList != null)
            {
                var matchedService = BEEHostsCommunicator.ServiceList.serviceInputParameterList.serviceInputParameter.FirstOrDefault(f => f.serviceAccountId == transaction.AccountID1);
                if (matchedService != null)
                {
                    identifier = matchedService.id;
                }
            }
            // Total uses the same amount-plus-fee rule as BillTransactionInquiry.
            decimal Total = Convert.ToDecimal(transaction.AmountTrxn) + Convert.ToDecimal(transaction.FeeAmount);
            BEETransactionReq req = new BEETransactionReq()
            {
                Version = BEEConstants.BEE_Version3,
                Action = BEEConstants.Transaction,
                locale = transaction.Lng == (float)Common.Constants.Language.ARABIC ? BEEConstants.BEEAR : BEEConstants.BEEEN,
                terminal_id = "1",
                    login = UserName,
                    password = PassWord,
                data = new BEETransactionReq.Data()
                {
                    transactionId = Guid.NewGuid().ToString(),
                    amount = AmountConverter.ConvertFromPiaster(Convert.ToDecimal(transaction.AmountTrxn), 2).ToString(),
                    serviceVersion = transaction.versions,
                    totalAmount = AmountConverter.ConvertFromPiaster(Total, 2).ToString(),
                    serviceAccountId = transaction.AccountID1
                }
            };
            // Same rule as the inquiry builder: the reference goes out only when TransferNr is
            // non-blank.
            if (!string.IsNullOrWhiteSpace(transaction.TransferNr))
            {
                req.data.requestMap = new BEETransactionReq.requestMap() { item = new BEETransactionReq.item() { key = identifier, value = transaction.TransferNr } };
            }
            return req;
        }


        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, Common.Constants.MessageFormat format)
        {
            throw new NotImplementedException();
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            throw new NotImplementedException();
        }
    }
}
