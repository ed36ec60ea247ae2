/*
 * Converts between internal transactions and MoMo Pay HTTP messages in both directions. On the way
 * out, TransactionTypeId on the base adapter picks the request shape: a request-to-pay naming the
 * payer, or a transfer naming the payee. Both are filled from a MOMOPayInternalReq held in
 * AdditionalData. On the way back, the raw JSON in MOMOPayExternalRes is parsed according to its
 * MoMo transaction type and HTTP status. The result fills the reference, currency, amount and
 * action code of the internal response, or only its message when it is read as an error. Currency
 * strings are resolved against the currency list cached in CacheManager.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.MOMOPay;
using Common.Message.IntegrationMessages.UPG;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.Utilities;
using System;
using System.Linq;
using System.Net;

namespace SOLRANEX.Adapters
{
    public class MOMOPayMessagesAdapter : HTTPMessagesAdapter
    {
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// externalResponse must be a MOMOPayExternalRes, or the cast throws. A null, empty or
        /// whitespace ResponseStr leaves internalResponse untouched.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            var result = (MOMOPayExternalRes)externalResponse;
            if (!string.IsNullOrWhiteSpace(result.ResponseStr))
            {
                // Both the transaction type and an HTTP 200 status are required. A
                // PreApproveWithBC reply with any other status falls through to the error branch.
                if (result.MoMoPayTxnTypeId == MOMOPayConstants.MOMOPayTransactionType.PreApproveWithBC
                    && result.ResponseCode == HttpStatusCode.OK)
                {
                    var BC_AuthorizeRes = JsonConvert.DeserializeObject<BC_AuthorizeRes>(result.ResponseStr);
                    // The auth_req_id becomes the UniqueReferenceNumber and the action code is set
                    // to success. When the id is missing, the internal response keeps whatever
                    // values it already had.
                    if (BC_AuthorizeRes?.auth_req_id != null)
                    {
                        internalResponse.UniqueReferenceNumber = BC_AuthorizeRes.auth_req_id;
                        internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                    }
                }
                else if (result.MoMoPayTxnTypeId == MOMOPayConstants.MOMOPayTransactionType.GetStatus
                    && result.ResponseCode == HttpStatusCode.OK)
                {
                    var GetR2PStatusRes = JsonConvert.DeserializeObject<GetR2PStatusRes>(result.ResponseStr);
                    if (GetR2PStatusRes != null)
                    {
                        // Matches the currency by comparing each cached entry's Describtion with
                        // the currency text in the reply.
                        var currencyDescription = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Describtion == GetR2PStatusRes.currency);
                        // With no matching currency, CurrencyCode and AmountTrxn stay unset, but
                        // the reference number and action code below are still written.
                        if (currencyDescription != null)
                        {
                            internalResponse.CurrencyCode = currencyDescription.Id.ToString();
                            // Passes the decimal amount and the currency's decimal place count to
                            // AmountConverter.ConvertToPiaster, then stores the result as a
                            // string.
                            internalResponse.AmountTrxn = AmountConverter.ConvertToPiaster(Convert.ToDecimal(GetR2PStatusRes.amount), currencyDescription.DecimalPlace).ToString();
                        }
                        internalResponse.RetrievalRefNr = GetR2PStatusRes.financialTransactionId;
                        // Only the exact, case-sensitive status "SUCCESSFUL" sets the success
                        // code. Any other status, such as "PENDING" or "FAILED", writes null and
                        // clears any earlier ActionCode.
                        internalResponse.ActionCode = GetR2PStatusRes.status == "SUCCESSFUL" ? MiGSConstants.SuccessActionCode : null;
                    }
                }
                else
                {
                    // Covers every other combination, such as a non-200 status or another
                    // transaction type. The body is read as an ErrorResponseRes, and only its
                    // message is copied.
                    var ErrorResponseRes = JsonConvert.DeserializeObject<ErrorResponseRes>(result.ResponseStr);
                    if (ErrorResponseRes != null)
                    {
                        internalResponse.Message = ErrorResponseRes.message;
                    }
                }
            }
        }

        public override void ConvertFromExternalResponse(ExecuteUPGTransactionRes externalResponse, UPGRes internalResponse)
        {
            throw new System.NotImplementedException();
        }

        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            throw new System.NotImplementedException();
        }

        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // AdditionalData must be a MOMOPayInternalReq when it is set. Otherwise an empty
            // instance is used, so the request fields come out with default values.
            var additionalData = AdditionalData != null ? (MOMOPayInternalReq)AdditionalData : new MOMOPayInternalReq();
            // A value of 4 builds a request-to-pay, with the party placed in payer.
            if (TransactionTypeId == 4)
            {
                var request = new SendR2PReq
                {
                    amount = additionalData.Amount,
                    currency = additionalData.Currency,
                    externalId = additionalData.ExternalId,
                    payeeNote = additionalData.payeeNote,
                    payer = new Payer
                    {
                        partyIdType = additionalData.PartyTypeId.ToString(),
                        partyId = additionalData.PartyId
                    },
                    payerMessage = additionalData.payerMessage
                };
                return request;
            }
            else if (TransactionTypeId == 9)
            {
                // A value of 9 builds a transfer from the same fields, but the party goes in payee
                // instead of payer. Any other TransactionTypeId returns null.
                var request = new TransferReq
                {
                    amount = additionalData.Amount,
                    currency = additionalData.Currency,
                    externalId = additionalData.ExternalId,
                    payeeNote = additionalData.payeeNote,
                    payee = new Payer
                    {
                        partyIdType = additionalData.PartyTypeId.ToString(),
                        partyId = additionalData.PartyId
                    },
                    payerMessage = additionalData.payerMessage
                };
                return request;
            }
            else
                return null;
        }

        public override ExternalUPGRequestBase ConvertToExternalRequest(UPGReq internalRequest, MessageFormat format)
        {
            throw new System.NotImplementedException();
        }

        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            throw new System.NotImplementedException();
        }
    }
}
