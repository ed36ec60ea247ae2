using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Common.Utilities;
using Framework.Core;
using Framework.Manager;
using Framework.Manager.Communicators;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class GetMerchantInvoiceBalance : GetMerchantInvoiceBalance<GetMerchantInvoiceBalanceReq, GetMerchantInvoiceBalanceRes>
    {
    }

#if IPG_WS_INVOICE_BALANCE // the IPG WS edition of the body (a response with TotalBalanceInvoice and WalletDetails); the build takes the body in GetMerchantInvoiceBalance.cs
    public class GetMerchantInvoiceBalance<T, R> : CubeOperationBase<T, R>
        where T : GetMerchantInvoiceBalanceReq, new()
        where R : GetMerchantInvoiceBalanceRes, new()
    {
        private long currCommunicationLog = 0;
        private bool isRequestValid = false;
        private Exception validationEx = null;
        private long? bankId = null;
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;
        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            var cmObj = new CommunicationLog()
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId,
            };

            return cmObj;
        }

        protected override void ValidateRequest(T requestParameter)
        {
            isRequestValid = ValidateRequiredFields(requestParameter);
        }

        private void ValidateTerminalWithMerchant(T request)
        {
            decimal terminalId = Convert.ToDecimal(request.CardAcceptorTerminalID);
            decimal merchantId = Convert.ToDecimal(request.CardAcceptorIDcode);

            //validate terminal by merchant
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(merchantId);
            if (requestMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotExistsError);
            }

            //validate terminal
            requestTerminal = TerminalDBHelper.GetTerminalByTerminalId(terminalId);
            if (requestTerminal == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotExistsError);
            }

            //validate node merchant 
            var nodeMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(requestTerminal.NodeId, requestMerchant.MerchantRefId);
            if (nodeMerchant == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.TerminalNotMerchant);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                if (isRequestValid)
                {
                    FillInternalRequest(requestParameter);//fill requests

                    var includeSecureHash = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled);
                    if (includeSecureHash)
                    {
                        isRequestValid = ValidateRequestSecureHash(requestParameter);
                    }
                }

                if (isRequestValid)
                {
                    ValidateTerminalWithMerchant(requestParameter);
                }

                //check data validation
                if (!isRequestValid)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest, validationEx);
                }

                //request language
                var requestLanguage = requestParameter.RequestLanguage;
                if (!string.IsNullOrWhiteSpace(requestLanguage) && requestLanguage == CUBELang.EN.ToString())
                {
                    RequestLanguage = CUBELang.EN;

                }
                else
                {
                    RequestLanguage = CUBELang.FA;
                }
                System.Threading.Thread.CurrentThread.CurrentCulture = GetCulture(RequestLanguage);

                //validate merchant is invoice
                if (!requestMerchant.IsInvoiceCloud)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotInvoice);
                }

                var ifRequest = new GetMerchantInvoiceBalanceExReq
                {
                    MerchantId = Convert.ToInt64(requestMerchant.MerchantId),
                    TransactionType = (int)InvoiceTransactionType.Payment
                };

                ExternalRequest = JsonConvert.SerializeObject(ifRequest);//Log Request

                GetServiceProvidersWalletsExRes ifResponse = InvoiceCloudCommunicator.Instance.SendRequest<GetServiceProvidersWalletsExRes>(ifRequest, InvoiceCloudCommunicatorServices.GetMerchantInvoiceBalanceEx, RequestLanguage);
                ExternalResponse = JsonConvert.SerializeObject(ifResponse);//Log Response

                //if any externra error is exist
                if (!ifResponse.Success)
                {
                    throw new SOLRANEXBusinessException(ifResponse.Message);
                }
                
                responseParameter.TotalBalanceInvoice = ifResponse.TotalAmount.ToString();
                responseParameter.WalletDetails = new List<WalletDetails>();
                if (ifResponse.WalletDetails != null && ifResponse.WalletDetails.Any())
                {
                    foreach (var item in ifResponse.WalletDetails)
                    {
                        responseParameter.WalletDetails.Add(new WalletDetails
                        {
                            WalletType = item.WalletType,
                            Amount = item.Amount.ToString()

                        });
                    }
                }

                InternalResponse = JsonConvert.SerializeObject(responseParameter);//Log Internal Response
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);// save CommunicationLogs Request
            }
            catch (Exception ex)
            {
                var errDesc = string.Empty;
                responseParameter.MWActionCode = Convert.ToString((int)ActionResult.Failed);
                if (ex.Message.Equals(MwServerConstants.InvalidRequest))
                {
                    errDesc = GetErrorMessage(ErrorMessagesEnum.RefId_8_Message);
                }
                else if (ex is SOLRANEXBusinessException)
                {
                    errDesc = ex.Message;
                }
                else
                {
                    errDesc = GetErrorMessage(ErrorMessagesEnum.RefId_9_Message);
                }

                responseParameter.MWMessage = errDesc;

                InternalResponse = JsonConvert.SerializeObject(responseParameter);//Log Internal Response
                SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out currCommunicationLog);// save CommunicationLogs Request

                long ExceptionId = LogManager.LogException(ex, currCommunicationLog);
                if (ExceptionId > 0)
                {
                    errDesc += ":" + string.Format(MwServerConstants.ErrorTicketFormat, ExceptionId);

                    responseParameter.MWMessage = errDesc;
                    //log response message
                    if (currCommunicationLog > 0)
                    {
                        string message = RC5DataEncryption.EncryptData(JsonConvert.SerializeObject(responseParameter));
                        LogManager.LogCommunicationMessageAsync(null, message, null, null, 0, null, null, null, null, 0, null, currCommunicationLog);
                    }
                }
            }
        }

        private bool ValidateRequiredFields(T request)
        {
            try
            {
                string requiredFields = string.Empty;
                if (string.IsNullOrWhiteSpace(request.CardAcceptorIDcode))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorIDcode;
                }

                if (string.IsNullOrWhiteSpace(request.CardAcceptorTerminalID))
                {
                    requiredFields += "," + MwServerConstants.CardAcceptorTerminalID;
                }
                
                var includeSecureHash = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.SecureHashEnabled);
                if (includeSecureHash)
                {
                    if (string.IsNullOrWhiteSpace(request.SecureHash))
                    {
                        requiredFields += "," + MwServerConstants.SecureHash;
                    }
                }

                if (!string.IsNullOrWhiteSpace(requiredFields))
                {
                    requiredFields = requiredFields.Trim(',');
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, requiredFields)); 
                }
                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                LogManager.LogException(ex);
            }
            return false;
        }

        private bool ValidateRequestSecureHash(T request)
        {
            try
            {
                Dictionary<string, string> requestParameters = new Dictionary<string, string>();
                requestParameters.Add(MwServerConstants.CardAcceptorTerminalID, request.CardAcceptorTerminalID);
                requestParameters.Add(MwServerConstants.CardAcceptorIDcode, request.CardAcceptorIDcode);
                requestParameters.Add(MwServerConstants.DateTimeLocalTrxn, request.DateTimeLocalTrxn);

                string hashData = ComposeData(requestParameters);
                string generatedHash = string.Empty;
                try
                {
                    generatedHash = SecureHash.GenerateSecureHash(hashData, MwServerConstants.TerminalSecretKey);
                }
                catch (Exception cryptEx)
                {
                    ListExceptionDetails.Add(new ExceptionDetails(cryptEx));
                    throw new SOLRANEXSystemException(MwServerConstants.SecureHashError);
                }
                if (request.SecureHash != generatedHash)
                {
                    throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
                }

                return true;
            }
            catch (Exception ex)
            {
                validationEx = ex;
                ListExceptionDetails.Add(new ExceptionDetails(ex));
            }
            return false;
        }

        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;

            string reqDataToHash = string.Empty;

            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (KeyValuePair<string, string> pair in requestParameters)
            {
                if (pair.Value != null && !string.IsNullOrWhiteSpace(pair.Value))
                {
                    reqDataToHash += $"{pair.Key}={pair.Value}&";
                }
            }

            return reqDataToHash.Trim('&');
        }

    }
#endif

}
