/*
 * Translates between the platform's internal transaction messages and CyberSource REST request and
 * response objects. ConvertToExternalRequest totals the amount and settles the operation type from
 * the adapter's 3-D Secure, search and timeout flags, then hands off to one private builder per
 * operation. ConvertToDCRequest reuses parts of an already built payment request to form a
 * decision-manager request. ConvertFromExternalResponse deserializes the JSON body, choosing by
 * HTTP status and, for 201 Created, by the operation type carried on the response. The builders
 * share helpers for the reference code, currency lookup, bill-to data and EMV tags, and read
 * merchant, terminal and channel state held on the adapter.
 */
using System;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using SOLRANEX.Utilities;
using System.Net;
using SOLRANEX.Security;
using Framework.Manager;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using System.Linq;
using Common.Message.IntegrationMessages.CyberSource;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using SOLRANEX.TLVParser;
using Common.Constants.Resources;

namespace SOLRANEX.Adapters
{
    /// <summary>
    /// The adapter keeps per-transaction context in its members (TransactionMerchant,
    /// TransactionTerminal, MerchantChannel, CyberSourceTxnTypeId and the Is* flags). These must be
    /// set before any conversion method is called, because every builder reads them directly and
    /// none of them checks them for null.
    /// </summary>
    public class CyberSourceAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// The request argument must be a ProcessPaymentReq, because the cast below throws
        /// InvalidCastException for any other request type. The client reference, payment and order
        /// sections are assigned by reference from that payment request. Web requests then also get
        /// wallet, fingerprint and merchant-defined fields; non-web requests get only those three
        /// shared sections.
        /// </summary>
        public override ExternalRequestBase ConvertToDCRequest(ExecuteTransactionReq internalRequest, ExternalRequestBase request)
        {
            ProcessPaymentReq cyberSourceRequest = (ProcessPaymentReq)request;
            // A fresh DMReq is built here rather than reusing the payment request, so only the
            // three sections assigned below and the web-only extras further down go to the
            // decision-manager call.
            DMReq cyberSourceDmRequest = new DMReq();
            cyberSourceDmRequest.clientReferenceInformation = cyberSourceRequest.clientReferenceInformation;
            cyberSourceDmRequest.paymentInformation = cyberSourceRequest.paymentInformation;
            cyberSourceDmRequest.orderInformation = cyberSourceRequest.orderInformation;
            // Every field added inside this block is web-only. A POS request returns a DMReq that
            // holds just client reference, payment and order information.
            if (internalRequest.IsWebRequest)
            {
                // Both wallet checks compare vpc_Wallet3DS with the enum name as text, so the
                // value must match the member name exactly, with the same case. Any other value,
                // or a blank one, leaves both flags false.
                bool isMasterpass = !String.IsNullOrWhiteSpace(internalRequest.vpc_Wallet3DS) && internalRequest.vpc_Wallet3DS == ThreeDSGatewayType.MasterPass.ToString();
                bool isSamsungPay = !String.IsNullOrWhiteSpace(internalRequest.vpc_Wallet3DS) && internalRequest.vpc_Wallet3DS == ThreeDSGatewayType.SamsungPay.ToString();
                // When either wallet is detected, processingInformation is created solely to carry
                // the payment solution code. MasterPass gets "008" and SamsungPay gets "001", the
                // same mapping GetProcessPaymentReq uses.
                if (isMasterpass || isSamsungPay)
                {
                    cyberSourceDmRequest.processingInformation = new ProcessingInformation();
                    cyberSourceDmRequest.processingInformation.paymentSolution = isMasterpass ? "008" : "001";
                }

                // The fingerprint session id is sent only when one was captured. Without it,
                // deviceInformation stays null on the decision-manager request.
                if (!string.IsNullOrWhiteSpace(internalRequest.FingerPrintReference))
                {
                    cyberSourceDmRequest.deviceInformation = new DeviceInformation();
                    cyberSourceDmRequest.deviceInformation.fingerprintSessionId = internalRequest.FingerPrintReference;
                }

                // Data 25 is always added with a fixed value, and data 27 is always added with the
                // merchant id formatted with "0" (no group separators). Data 26 carries the
                // merchant name only when that name is not blank, so the list holds two or three
                // entries before the ECI check.
                cyberSourceDmRequest.merchantDefinedInformation = new List<MerchantDefinedInformation>();
                cyberSourceDmRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData25, value = "BraroNia" });
                if (!String.IsNullOrWhiteSpace(TransactionMerchant.MerchantName))
                {
                    cyberSourceDmRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData26, value = TransactionMerchant.MerchantName });
                }
                // The "0" format renders a numeric id as plain digits, for example 1234567 becomes
                // "1234567" rather than "1,234,567".
                cyberSourceDmRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData27, value = TransactionMerchant.MerchantId.ToString("0") });
                // The ECI entry (data 28) is added only for card payments that are not made
                // through a wallet and that carry a 3DS ECI or a UCAF collection indicator.
                if (!isSamsungPay && !isMasterpass)
                {
                    if (!String.IsNullOrWhiteSpace(internalRequest.vpc_3DSECI) || !String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator))
                    {
                        // For MasterCard PANs with a UCAF collection indicator, that indicator
                        // stands in for the ECI; otherwise vpc_3DSECI is used. Example: a
                        // MasterCard PAN with vpc_ucafCollectionIndicator "2" and vpc_3DSECI "02"
                        // yields "2".
                        string eci = internalRequest.PAN.IsMasterCard() && !String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator) ? internalRequest.vpc_ucafCollectionIndicator : internalRequest.vpc_3DSECI;
                        int parsEci;
                        // Parsing to int normalises the value, so "05" is sent as "5". A
                        // non-numeric value such as "A" fails to parse, and no data 28 entry is
                        // added.
                        if (int.TryParse(eci, out parsEci))
                        {
                            cyberSourceDmRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData28, value = parsEci.ToString() });
                        }
                    }
                }
            }
            return cyberSourceDmRequest;
        }


        /// <summary>
        /// Builds the outgoing CyberSource request. First it computes totalAmount as a string, then
        /// it may override CyberSourceTxnTypeId from the adapter flags, then it dispatches on that
        /// type. The resulting type also travels on the response and drives
        /// ConvertFromExternalResponse, so both methods must agree on the same type values.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            string totalAmount;
            // The amount defaults to "0" and keeps that value when AmountTrxn is blank or when the
            // summed amount is not positive.
            totalAmount = ((int)0).ToString();
            if (!string.IsNullOrWhiteSpace(internalRequest.AmountTrxn))
            {
                decimal parsedAmountTrxn;
                // The TryParse result is ignored, so an unparseable AmountTrxn becomes 0. Unless
                // fee or tip are positive, the total then stays "0".
                decimal.TryParse(internalRequest.AmountTrxn, out parsedAmountTrxn);

                //Add Fee Amount (if any)
                decimal parsedFeeAmount;
                // Fee and tip are added only when each parses and is strictly positive, so
                // negative or invalid values are ignored. Example: AmountTrxn "1000", FeeAmount
                // "50", TipAmount "-5" gives 1050 before conversion.
                if (decimal.TryParse(internalRequest.FeeAmount, out parsedFeeAmount) && parsedFeeAmount > 0)
                {
                    parsedAmountTrxn += parsedFeeAmount;
                }

                decimal parsedTipAmount;
                if (decimal.TryParse(internalRequest.TipAmount, out parsedTipAmount) && parsedTipAmount > 0)
                {
                    parsedAmountTrxn += parsedTipAmount;
                }

                // The summed value, in the units of AmountTrxn, is passed to
                // AmountConverter.ConvertFromPiaster with 2 decimals. POS_AMAN and
                // POS_AMAN_Proprietary_Library terminals additionally go through
                // FormatAmountWithoutComma; other terminals use decimal.ToString under the current
                // culture.
                if (parsedAmountTrxn > 0)
                {
                    if ((TransactionTerminal.TerminalTypeId == ((int)TerminalType.POS_AMAN_Proprietary_Library) || TransactionTerminal.TerminalTypeId == ((int)TerminalType.POS_AMAN)))
                    {
                        totalAmount = AmountConverter.FormatAmountWithoutComma(AmountConverter.ConvertFromPiaster(parsedAmountTrxn, 2));
                    }
                    else
                    {
                        totalAmount = AmountConverter.ConvertFromPiaster(parsedAmountTrxn, 2).ToString();
                    }
                }
            }

            // These flags are checked in a fixed order, and the first true flag wins. If none is
            // set, CyberSourceTxnTypeId keeps whatever value it already had, which is how payment,
            // capture, refund and void types reach the switch.
            if (IsSetup3DS)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.Authentication_Setup;
            }
            else if (IsCheck3DS)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.Authentication;
            }
            else if (IsProcess3DS)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.Authentication_Validation;
            }
            else if (IsTransactionSearch)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.TransactionSearch;
            }
            else if (IsTimeOutVoid)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.TimeOutVoid;
            }
            else if (IsTimeOutReversal)
            {
                CyberSourceTxnTypeId = CyberSourceConstants.TrasnactionType.TimeOutReversal;
            }

            // Each operation type maps to exactly one builder. Refund and RefundCapture share a
            // builder. DecisionManager and any unmapped value fall to the default and return null,
            // so callers must handle a null request.
            switch (CyberSourceTxnTypeId)
            {
                case CyberSourceConstants.TrasnactionType.ProcessPayment:
                    return GetProcessPaymentReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.ProcessAuthorizationReversal:
                    return GetProcessAuthorizationReversalReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.CapturePayment:
                    return GetCapturePaymentReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.Refund:
                case CyberSourceConstants.TrasnactionType.RefundCapture:
                    // Refund and RefundCapture produce the same request shape. Their responses,
                    // however, are deserialized into different types further down.
                    return GetRefundCaptureReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.VoidPayment:
                    return GetVoidPaymentReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.VoidCapture:
                    return GetVoidCaptureReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.VoidRefund:
                    return GetVoidRefundReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.VoidCredit:
                    return GetVoidCreditReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.Authentication:
                    return GetCheckEnrollmentReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.Authentication_Validation:
                    return GetValidateAuthenticationReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.TransactionSearch:
                    return GetTransactionSearchReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.TimeOutVoid:
                    return GetTimeOutVoidReq(internalRequest);
                case CyberSourceConstants.TrasnactionType.TimeOutReversal:
                    return GetTimeOutReversalReq(internalRequest, totalAmount);
                case CyberSourceConstants.TrasnactionType.Authentication_Setup:
                    return GetSetupPayerAuthReq(internalRequest, totalAmount);
                // Returning null here means no request was produced for this type. DecisionManager
                // requests are built through ConvertToDCRequest instead.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills the internal response from the raw CyberSource reply. Only 400, 502, 401 and 201
        /// status codes are handled, and any other status leaves internalResponse unchanged. On
        /// 201, a success code is written only for the recognised operation types; types without a
        /// case here (authentication, setup, timeout operations) leave the response untouched.
        /// </summary>
        public override void ConvertFromExternalResponse(ExternalResponseBase externalResponse, ExecuteTransactionRes internalResponse)
        {
            // The direct cast throws InvalidCastException when given a different response type. A
            // null response passes the cast and is skipped by the next check.
            CyberSourceRes extResponse = (CyberSourceRes)externalResponse;

            if (extResponse != null)
            {
                // A blank body is skipped entirely, so an error status with an empty body yields
                // no message.
                if (!string.IsNullOrWhiteSpace(extResponse.Response))
                {
                    switch (extResponse.ResponseCode)
                    {
                        case HttpStatusCode.BadRequest:
                            {
                                // For 400 and 502 only the top-level message is copied. If the
                                // JSON deserializes to null, for example because the body is the
                                // literal "null", the message is left as it was.
                                InvalidRequestResponse invalidRequestResponse = JsonConvert.DeserializeObject<InvalidRequestResponse>(extResponse.Response);
                                if(invalidRequestResponse != null)
                                {
                                    internalResponse.Message = invalidRequestResponse.message;
                                }
                            }
                            break;
                        case HttpStatusCode.BadGateway:
                            {
                                UnexpectedSystemErrorOrSystemTimeoutResponse unexpectedSystemErrorOrSystemTimeoutStatus = JsonConvert.DeserializeObject<UnexpectedSystemErrorOrSystemTimeoutResponse>(extResponse.Response);
                                if(unexpectedSystemErrorOrSystemTimeoutStatus != null)
                                {
                                    internalResponse.Message = unexpectedSystemErrorOrSystemTimeoutStatus.message;
                                }
                            }
                            break;
                        case HttpStatusCode.Unauthorized:
                            {
                                // The 401 body nests its text under response.rmsg, so both levels
                                // are null-checked before the message is copied.
                                UnauthorizedResponse response = JsonConvert.DeserializeObject<UnauthorizedResponse>(extResponse.Response);
                                if(response != null && response.response != null)
                                {
                                    internalResponse.Message = response.response.rmsg;
                                }
                            }
                            break;
                        // On 201 Created the body type depends on the operation type recorded on
                        // the response. Most cases treat a non-null body as success;
                        // ProcessPayment, DecisionManager, TransactionSearch and VoidRefund apply
                        // extra status checks first.
                        case HttpStatusCode.Created:
                            {
                                switch (extResponse.CyberSourceTxnTypeId)
                                {
                                    case CyberSourceConstants.TrasnactionType.ProcessPayment:
                                        // The transaction number and approval code are copied even
                                        // when the payment fails. Callers therefore cannot use a
                                        // non-empty TransactionNo as a sign of success.
                                        ProcessPaymentRes processPaymentRes = JsonConvert.DeserializeObject<ProcessPaymentRes>(extResponse.Response);
                                        if (processPaymentRes != null)
                                        {
                                            internalResponse.TransactionNo = processPaymentRes.id;
                                            if(processPaymentRes.processorInformation != null)
                                            {
                                                internalResponse.ApprovalCode = processPaymentRes.processorInformation.approvalCode;
                                            }
                                            // An error message takes precedence over success. A
                                            // reply with errorInformation.message is never marked
                                            // successful, even when its status is "AUTHORIZED".
                                            if (processPaymentRes.errorInformation != null && !string.IsNullOrWhiteSpace(processPaymentRes.errorInformation.message))
                                            {
                                                internalResponse.Message = processPaymentRes.errorInformation.message;
                                            }
                                            else if (processPaymentRes.status == "AUTHORIZED" || processPaymentRes?.processorInformation?.responseCode == MiGSConstants.SuccessActionCode)
                                            {
                                                // Success requires status "AUTHORIZED" or a
                                                // processor response code equal to the internal
                                                // success action code. When neither holds and there
                                                // is no error message, codes and message are left
                                                // unset.
                                                internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                                internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                                // The success message is the cached response-code
                                                // description for code 0. Because the lookup filters
                                                // on Code == 0, the ternary below always takes its
                                                // first branch and the "Response code " prefix is
                                                // never used. If code 0 is not cached, the message
                                                // stays unset.
                                                TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                                if (transactionResponseCode != null)
                                                {
                                                    internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                                }
                                            }

                                            // The unique reference number is set whatever the
                                            // payment outcome, and it is null when the reply
                                            // carries no clientReferenceInformation.
                                            internalResponse.UniqueReferenceNumber = processPaymentRes.clientReferenceInformation?.code;
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.ProcessAuthorizationReversal:
                                        // For reversal, capture, refund and void replies, a
                                        // successful deserialization alone is treated as success:
                                        // no status field is inspected before the success codes
                                        // are set.
                                        ProcessAuthorizationReversalRes processAuthorizationReversalRes = JsonConvert.DeserializeObject<ProcessAuthorizationReversalRes>(extResponse.Response);
                                        if (processAuthorizationReversalRes != null)
                                        {
                                            internalResponse.TransactionNo = processAuthorizationReversalRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                            internalResponse.UniqueReferenceNumber = processAuthorizationReversalRes.clientReferenceInformation?.code;
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.CapturePayment:
                                        CapturePaymentRes capturePaymentRes = JsonConvert.DeserializeObject<CapturePaymentRes>(extResponse.Response);
                                        if (capturePaymentRes != null)
                                        {
                                            internalResponse.TransactionNo = capturePaymentRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = capturePaymentRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    // Refund replies are read as RefundPaymentRes and
                                    // RefundCapture replies as RefundCaptureRes, although both
                                    // were built by GetRefundCaptureReq.
                                    case CyberSourceConstants.TrasnactionType.Refund:
                                        RefundPaymentRes refundPaymentRes = JsonConvert.DeserializeObject<RefundPaymentRes>(extResponse.Response);
                                        if (refundPaymentRes != null)
                                        {
                                            internalResponse.TransactionNo = refundPaymentRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = refundPaymentRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.RefundCapture:
                                        RefundCaptureRes refundCaptureRes = JsonConvert.DeserializeObject<RefundCaptureRes>(extResponse.Response);
                                        if (refundCaptureRes != null)
                                        {
                                            internalResponse.TransactionNo = refundCaptureRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = refundCaptureRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.VoidCapture:
                                        VoidCaptureRes voidCaptureRes = JsonConvert.DeserializeObject<VoidCaptureRes>(extResponse.Response);
                                        if (voidCaptureRes != null)
                                        {
                                            internalResponse.TransactionNo = voidCaptureRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = voidCaptureRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.VoidCredit:
                                        VoidCreditRes voidCreditRes = JsonConvert.DeserializeObject<VoidCreditRes>(extResponse.Response);
                                        if (voidCreditRes != null)
                                        {
                                            internalResponse.TransactionNo = voidCreditRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = voidCreditRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.VoidPayment:
                                        VoidPaymentRes voidPaymentRes = JsonConvert.DeserializeObject<VoidPaymentRes>(extResponse.Response);
                                        if (voidPaymentRes != null)
                                        {
                                            internalResponse.TransactionNo = voidPaymentRes.id;
                                            internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                            internalResponse.UniqueReferenceNumber = voidPaymentRes.clientReferenceInformation?.code;
                                            TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                            if (transactionResponseCode != null)
                                            {
                                                internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.DecisionManager:
                                        {
                                            // A decision-manager reply always records its id.
                                            // Success codes and message are set only when the
                                            // status is exactly "ACCEPTED". Any other status
                                            // surfaces only errorInformation.message, when
                                            // present.
                                            DMRes dmRes = JsonConvert.DeserializeObject<DMRes>(extResponse.Response);
                                            if(dmRes != null)
                                            {
                                                internalResponse.TransactionNo = dmRes.id;
                                                if(!string.IsNullOrWhiteSpace(dmRes.status) && dmRes.status == "ACCEPTED")
                                                {
                                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.UniqueReferenceNumber = dmRes.clientReferenceInformation?.code;
                                                    TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                                    if (transactionResponseCode != null)
                                                    {
                                                        internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                                    }
                                                }else if (dmRes.errorInformation != null && !string.IsNullOrWhiteSpace(dmRes.errorInformation.message))
                                                {
                                                    internalResponse.Message = dmRes.errorInformation.message;
                                                }
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.TransactionSearch:
                                        {
                                            // Search replies are deserialized with the
                                            // ValidateAuthenticationRes type and read through its
                                            // _embedded.transactionSummaries list. An empty or
                                            // missing list leaves the response unchanged.
                                            ValidateAuthenticationRes validateAuthenticationRes = JsonConvert.DeserializeObject<ValidateAuthenticationRes>(extResponse.Response);
                                            if (validateAuthenticationRes != null && validateAuthenticationRes._embedded != null && validateAuthenticationRes._embedded.transactionSummaries != null)
                                            {
                                                // The first summary counts as a hit when any of its
                                                // applications is named "ics_auth" with reason code
                                                // "100" or "120". Summaries are tested in the order
                                                // returned, which the search request sorts by id and
                                                // then submit time.
                                                TransactionSummary transactionSummary = validateAuthenticationRes._embedded.transactionSummaries.FirstOrDefault(s => s.applicationInformation.applications.Any(d => d.name == "ics_auth" && (d.reasonCode == "100" || d.reasonCode == "120")));
                                                if (transactionSummary != null)
                                                {
                                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.UniqueReferenceNumber = transactionSummary.clientReferenceInformation?.code;
                                                    TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                                    if (transactionResponseCode != null)
                                                    {
                                                        internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                                    }
                                                    // Here the transaction number comes from the matched
                                                    // summary. When nothing matches, TransactionNo stays
                                                    // as it was.
                                                    internalResponse.TransactionNo = transactionSummary.id;
                                                }
                                            }
                                        }
                                        break;
                                    case CyberSourceConstants.TrasnactionType.VoidRefund:
                                        {
                                            // A void-refund reply is accepted only when its status
                                            // is exactly "VOIDED". Otherwise nothing, not even the
                                            // id, is copied.
                                            VoidRefundRes voidRefundRes = JsonConvert.DeserializeObject<VoidRefundRes>(extResponse.Response);
                                            if (voidRefundRes != null)
                                            {
                                                if (voidRefundRes.status == "VOIDED")
                                                {
                                                    internalResponse.TransactionNo = voidRefundRes.id;
                                                    internalResponse.TxnResponseCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.ActionCode = MiGSConstants.SuccessActionCode;
                                                    internalResponse.UniqueReferenceNumber = voidRefundRes.clientReferenceInformation?.code;
                                                    TransactionResponseCode transactionResponseCode = CacheManager.Instance.TransactionResponseList.FirstOrDefault(t => t.Code == 0);
                                                    if (transactionResponseCode != null)
                                                    {
                                                        internalResponse.Message = transactionResponseCode.Code == 0 ? transactionResponseCode.Description : "Response code " + transactionResponseCode.Description;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Always returns true, so no terminal-to-merchant consistency check is applied for this
        /// adapter.
        /// </summary>
        public override bool CheckTerminalWithMerchant(ExecuteTransactionReq request)
        {
            return true;
        }

        /// <summary>
        /// Builds SMS data only for a successful ProcessPayment. For any other outcome it returns
        /// an empty SMSModel with default values. Exceptions, including a failed cast of
        /// exResponse, are logged and swallowed, so a partly filled model can be returned.
        /// </summary>
        public override SMSModel GenerateSMSTemplate(ExecuteTransactionReq inRequest, ExecuteTransactionRes inResponse, ExternalRequestBase exRequest, ExternalResponseBase exResponse, long? bankId)
        {
            SMSModel smsTemplate = new SMSModel();
            try
            {
                string cardNumber = string.Empty;
                ExecuteTransactionRes internalResponse = inResponse;
                ExecuteTransactionReq internalRequest = inRequest;
                CyberSourceRes extResponse = (CyberSourceRes)exResponse;

                // Both conditions are needed: the internal action code must show success and the
                // reply must come from a payment, not from a capture, refund or void.
                if (internalResponse.ActionCode == MiGSConstants.SuccessActionCode && extResponse.CyberSourceTxnTypeId == CyberSourceConstants.TrasnactionType.ProcessPayment)
                {
                    string smsTemplate1 = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TransactionSMSTemplate, bankId);
                    bool sendSms;
                    // If the configured value is missing or is not "true"/"false"
                    // (case-insensitive), TryParse leaves sendSms false and no SMS is flagged.
                    bool.TryParse(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.SendSMSWithTransactionSale, bankId), out sendSms);

                    smsTemplate.IsSendSMS = sendSms;
                    smsTemplate.TransactionSMSTemplate = smsTemplate1; ;
                    smsTemplate.toMobileNumber = internalRequest.MobileNo;
                    smsTemplate.PAN = cardNumber;
                    smsTemplate.Amount = internalRequest.AmountTrxn;
                    Merchant merchant = TransactionMerchant;
                    if (merchant != null)
                    {
                        smsTemplate.MerchantName = merchant.MerchantName;
                        smsTemplate.MerchantID = merchant.MerchantId.ToString();
                    }
                    smsTemplate.ReferenceNumber = internalResponse.TransactionNo;
                    smsTemplate.CommunicationLogId = CommunicationLogId;
                }
            }
            catch (Exception exp)
            {
                // Logging here replaces propagation: the caller gets whatever was filled in before
                // the failure.
                LogException(exp);
            }

            // The model is returned in every case, so callers should check IsSendSMS rather than
            // test for null.
            return smsTemplate;
        }

        #region CyberSource

        /// <summary>
        /// Builds the authorization request for both web and POS payments. It picks the card source
        /// (web card, wallet token, keyed PAN or track/EMV data), then merchant descriptor, device,
        /// processing and point-of-sale fields, 3-D Secure data, order and bill-to data,
        /// merchant-defined data and aggregator details. Later steps overwrite objects created by
        /// earlier ones, so the order of the blocks matters.
        /// </summary>
        private ProcessPaymentReq GetProcessPaymentReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            bool isMasterpass = !String.IsNullOrWhiteSpace(internalRequest.vpc_Wallet3DS) && internalRequest.vpc_Wallet3DS == ThreeDSGatewayType.MasterPass.ToString();
            bool isSamsungPay = !String.IsNullOrWhiteSpace(internalRequest.vpc_Wallet3DS) && internalRequest.vpc_Wallet3DS == ThreeDSGatewayType.SamsungPay.ToString();
            // The MasterCard check starts on the request PAN and is recomputed from track 2 when
            // the PAN is blank. This flag drives the commerce indicator, the service code, the
            // initiation channel and the dedicated-terminal marker.
            bool isPAN_MasterCard = internalRequest.PAN.IsMasterCard();
            string pan = internalRequest.PAN;
            if (string.IsNullOrWhiteSpace(pan) && !string.IsNullOrWhiteSpace(internalRequest.Track2Data))
            {
                // Track 2 is split at '=' and the leading sentinel is removed. Example:
                // ";4111111111111111=2512201..." gives "4111111111111111".
                pan = internalRequest.Track2Data.Split('=')[0].TrimStart(';');
                isPAN_MasterCard = pan.IsMasterCard();
            }

            ProcessPaymentReq cyberSourceRequest = new ProcessPaymentReq();
            // The sub-merchant id starts out as the terminal id. The aggregator block at the end
            // replaces the whole aggregatorInformation, with the merchant id, when AggregatorId is
            // present.
            cyberSourceRequest.aggregatorInformation = new AggregatorInformation() { subMerchant = new SubMerchant() { id = TransactionTerminal.TerminalId.ToString("0") } };

            string merchantCountryIso3 = null;
            // A CountryId with no cached match gives a null country. A StateId with no cached
            // match makes First throw InvalidOperationException, which aborts the whole request
            // build.
            if (TransactionMerchant.CountryId != null)
            {
                Country merchantCountry = CacheManager.Instance.CountryList.FirstOrDefault(s => s.Id == TransactionMerchant.CountryId.GetValueOrDefault());
                merchantCountryIso3 = merchantCountry?.Iso;
            }
            string merchantState = null;
            if (TransactionMerchant.StateId != null)
            {
                merchantState = CacheManager.Instance.StateList.First(s => s.Id == TransactionMerchant.StateId.GetValueOrDefault()).Name;
            }
            // Descriptor fields are cut to fixed lengths: name to 22 characters, address to 29 and
            // locality to 13. A contact phone longer than 13 characters is dropped, not cut.
            // MerchantName and Address1 must be non-null, or Length throws. A null category code
            // is sent as "0".
            cyberSourceRequest.merchantInformation = new MerchantInformation()
            {
                merchantDescriptor = new MerchantDescriptor()
                {
                    name = TransactionMerchant.MerchantName.Length > 22 ? TransactionMerchant.MerchantName.Substring(0, 22) : TransactionMerchant.MerchantName,
                    address1 = TransactionMerchant.Address1.Length > 29 ? TransactionMerchant.Address1.Substring(0, 29) : TransactionMerchant.Address1,
                    contact = !string.IsNullOrWhiteSpace(TransactionMerchant.ContactPersonPhone) && TransactionMerchant.ContactPersonPhone.Length <= 13 ? TransactionMerchant.ContactPersonPhone : null,
                    country = merchantCountryIso3,
                    locality = string.IsNullOrWhiteSpace(merchantState) ? null : (merchantState.Length > 13 ? merchantState.Substring(0, 13) : merchantState)
                },
                categoryCodeDomestic = TransactionMerchant.CategoryCodeId.GetValueOrDefault().ToString()
            };

            // deviceInformation is always created, even when empty. The IP address is added when
            // given, and the fingerprint only on the web card path below.
            cyberSourceRequest.deviceInformation = new DeviceInformation();
            if (!string.IsNullOrWhiteSpace(internalRequest.EComIp))
            {
                cyberSourceRequest.deviceInformation.ipAddress = internalRequest.EComIp;
            }

            // The reference code comes from FillClientReferenceCode, which produces the same value
            // for every builder given the same request.
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };

            // A request counts as a POS customer when a non-web request carries a POS entry mode,
            // or when the terminal type is POS_AMAN or its proprietary-library variant. The
            // terminal-type test applies even to web requests.
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            // Only the first two digits of the entry mode, padded to 3, matter. Example: "12" pads
            // to "012" and reads "01" (keyed). "051" reads "05". This flag makes the PAN go in
            // clear and the bill-to block shrink to a postal code.
            bool isKeyedEntry = isPOSCustomer && internalRequest.POSEntryMode?.PadLeft(3, '0').Substring(0, 2) == "01";
            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }

            // For web payments, capture is the inverse of IsAuthCaptureCyberSource, so merchants
            // flagged for separate auth and capture only authorize here.
            if (internalRequest.IsWebRequest)
            {
                cyberSourceRequest.processingInformation = new ProcessingInformation();
                cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                // The commerce indicator for a wallet payment with a MasterCard PAN is the spa
                // constant. A SamsungPay payment with ECI "5" on a non-MasterCard PAN gets the vbv
                // constant. Every other web payment gets the internet constant, which
                // vpc_indicator in the 3DS block below can override.
                cyberSourceRequest.processingInformation.commerceIndicator = (isMasterpass || isSamsungPay) && isPAN_MasterCard ? CyberSourceConstants.CommerceIndicatorspa : (isSamsungPay && internalRequest.vpc_3DSECI == "5") ? CyberSourceConstants.CommerceIndicatorvbv : CyberSourceConstants.CommerceIndicatorInternet;
            }

            cyberSourceRequest.paymentInformation = new PaymentInformation();
            if (internalRequest.IsWebRequest)
            {
                if (isMasterpass || isSamsungPay)
                {
                    // MasterPass supplies the expiry as MMyy and SamsungPay as yyMM. Example:
                    // MasterPass "1225" and SamsungPay "2512" both give month "12" and year
                    // "2025". A failed parse leaves DateTime.MinValue, which is sent as
                    // "01"/"0001".
                    DateTime.TryParseExact(internalRequest.DateExpiration, isMasterpass ? "MMyy" : "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);

                    // This assignment depends on processingInformation created in the web block
                    // above, which is why that block comes first.
                    cyberSourceRequest.processingInformation.paymentSolution = isMasterpass ? "008" : "001";
                    cyberSourceRequest.paymentInformation.tokenizedCard = new TokenizedCard()
                    {
                        number = internalRequest.PAN,
                        expirationMonth = expiryDate.ToString("MM"),
                        expirationYear = expiryDate.ToString("yyyy"),
                        cryptogram = internalRequest.vpc_cavvAlgorithm,
                        transactionType = "1"
                    };

                    // Wallet payments with a MasterCard PAN always carry ucafCollectionIndicator
                    // "2", whatever the request supplied.
                    if (internalRequest.PAN.IsMasterCard())
                    {
                        cyberSourceRequest.consumerAuthenticationInformation = new ConsumerAuthenticationInformation()
                        {
                            ucafCollectionIndicator = "2"
                        };
                    }
                }
                else
                {
                    // Plain web card payments send the clear PAN, CVV2 and a yyMM expiry. Example:
                    // "2512" becomes month "12" and year "2025".
                    DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);

                    cyberSourceRequest.paymentInformation.card = new Card()
                    {
                        number = internalRequest.PAN,
                        securityCode = internalRequest.cvv2,
                        expirationMonth = expiryDate.ToString("MM"),
                        expirationYear = expiryDate.ToString("yyyy")
                    };
                    if (!string.IsNullOrWhiteSpace(internalRequest.FingerPrintReference))
                    {
                        cyberSourceRequest.deviceInformation.fingerprintSessionId = internalRequest.FingerPrintReference;
                    }
                }
            }
            else
            {
                // For non-web requests a card object is built only when a PAN was found. The
                // number is included only for keyed entry; swiped, chip and contactless payments
                // carry the card in track or EMV data instead.
                if (!string.IsNullOrWhiteSpace(pan))
                {
                    // The card type comes from the first PAN digit: "4" maps to "001", and any
                    // other digit maps to "002".
                    cyberSourceRequest.paymentInformation.card = new Card()
                    {
                        number = isKeyedEntry ? pan : null,
                        type = pan.Substring(0, 1) == "4" ? "001" : "002"
                    };
                    // The expiry is sent only for keyed entry, because card-present modes carry it
                    // inside the track data.
                    if (isKeyedEntry && !string.IsNullOrWhiteSpace(internalRequest.DateExpiration))
                    {
                        DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);
                        cyberSourceRequest.paymentInformation.card.expirationMonth = expiryDate.ToString("MM");
                        cyberSourceRequest.paymentInformation.card.expirationYear = expiryDate.ToString("yyyy");
                    }
                }
            }

            // The POS block applies only to non-web requests that have an entry mode. The else
            // branch adds 3-D Secure data only for non-wallet web requests on channels that
            // enforce 3-D Secure. The two branches never both run.
            if (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
            {
                string cardSequenceNumber = null;
                string initiationChannel = null;
                // EMV data is parsed only when present. Tag 5F34 feeds cardSequenceNumber and tag
                // 9F6E feeds initiationChannel; either stays null when its tag is absent.
                if (!string.IsNullOrWhiteSpace(internalRequest.ICCardSystemRelatedData))
                {
                    EMVInfoPlainWrapper emvInfo = new EMVInfoPlainWrapper();
                    emvInfo.LoadData(internalRequest.ICCardSystemRelatedData);
                    cardSequenceNumber = GetTagFromEMVInfo(emvInfo, "5F34");
                    initiationChannel = GetTagFromEMVInfo(emvInfo, "9F6E");
                    // When the 9F6E value is longer than 12 hex characters, the 4 characters from
                    // offset 8 are converted from hex, so only 2 bytes of that value are kept. A
                    // shorter value is left as raw hex.
                    if (!string.IsNullOrWhiteSpace(initiationChannel) && initiationChannel.Length > 12)
                    {
                        initiationChannel = HexConverter.HexToByteString(initiationChannel.Substring(8, 4));
                    }
                }

                string serviceCode = null;
                if (isPAN_MasterCard && !string.IsNullOrWhiteSpace(internalRequest.Track2Data))
                {
                    // Service code is taken only for MasterCard track 2 data, as the 3 characters
                    // after the 4-digit expiry. Example: "...=2512201..." gives "201".
                    serviceCode = internalRequest.Track2Data.Split('=')[1]?.Substring(4, 3);
                }

                // Only POS_AMAN terminals, not the proprietary-library variant, count as
                // dedicated. Those get catLevel 6, and MasterCard payments on them also get
                // isDedicatedHardwareTerminal "1".
                bool isDedicatedTerminal = TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN;

                string billerNumber = TransactionTerminal.NodeId.ToString();
                string terminalTraceNo = internalRequest.SystemTraceNr;
                string timestamp = SOLRANEXExtensions.ToUnixTime(DateTime.Now).ToString();
                string rondomNumber = new Random().Next(0, 1000000).ToString("D6");
                // The transaction id joins node id, system trace number, current Unix time and a
                // 6-digit zero-padded random number such as "004217", with no separators. This
                // string is used only by the entry-mode cases below.
                string transactionId = billerNumber + terminalTraceNo + timestamp + rondomNumber;

                // The entry mode is padded to 3 digits so that short values such as "5" ("005"
                // gives "00") are classified by their first two digits. Any prefix other than 01,
                // 05, 07, 02 or 80 throws.
                string posEntryMode = internalRequest.POSEntryMode.PadLeft(3, '0');
                switch (posEntryMode.Substring(0, 2))
                {
                    // Keyed entry: it uses the retail indicator with partial approval off and AVS
                    // and CVV results ignored. The CVV2 is attached only when a card object exists
                    // and a CVV2 was supplied.
                    case "01":
                        cyberSourceRequest.clientReferenceInformation.transactionId = transactionId;
                        cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
                        cyberSourceRequest.processingInformation = new ProcessingInformation();
                        cyberSourceRequest.processingInformation.commerceIndicator = "retail";
                        cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                        // processingInformation is rebuilt in each case, so nothing set for it
                        // earlier in the method survives into a POS request.
                        cyberSourceRequest.processingInformation.authorizationOptions = new AuthorizationOptions()
                        {
                            partialAuthIndicator = false,
                            ignoreAvsResult = true,
                            ignoreCvResult = true
                        };
                        cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                        {
                            entryMode = "keyed",
                            terminalCapability = 4,
                            serviceCode = serviceCode
                        };
                        if (cyberSourceRequest.paymentInformation?.card != null && !string.IsNullOrWhiteSpace(internalRequest.cvv2))
                        {
                            cyberSourceRequest.paymentInformation.card.securityCode = internalRequest.cvv2;
                        }
                        if (isDedicatedTerminal)
                        {
                            if (isPAN_MasterCard)
                                cyberSourceRequest.pointOfSaleInformation.isDedicatedHardwareTerminal = "1";
                            cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                        }
                        break;
                    // Contact chip: it sends track 2 wrapped as ";...?" along with the raw EMV tag
                    // data and the card sequence number from 5F34. The PIN block, its zero
                    // encoding format and the key serial number are added only when a PIN block is
                    // present.
                    case "05":
                        cyberSourceRequest.clientReferenceInformation.transactionId = transactionId;
                        cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
                        cyberSourceRequest.processingInformation = new ProcessingInformation() { commerceIndicator = "retail", authorizationOptions = new AuthorizationOptions() { partialAuthIndicator = false } };
                        cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                        // The trailing '?' is trimmed before wrapping so it is not doubled.
                        // Example: "4111=2512?" becomes ";4111=2512?". Track2Data must be non-null
                        // here, or TrimEnd throws NullReferenceException.
                        cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                        {
                            trackData = $";{internalRequest.Track2Data.TrimEnd('?')}?",
                            entryMode = "contact",
                            terminalCapability = 4,
                            emv = new Emv() { cardSequenceNumber = cardSequenceNumber, tags = internalRequest.ICCardSystemRelatedData },
                            serviceCode = serviceCode
                        };
                        if (!string.IsNullOrWhiteSpace(internalRequest.PinBlock))
                        {
                            cyberSourceRequest.pointOfSaleInformation.pinBlockEncodingFormat = "0";
                            cyberSourceRequest.pointOfSaleInformation.encryptedPin = internalRequest.PinBlock;
                            cyberSourceRequest.pointOfSaleInformation.encryptedKeySerialNumber = internalRequest.KeySerialNumber;
                        }
                        cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                        if (isDedicatedTerminal)
                        {
                            if (isPAN_MasterCard)
                                cyberSourceRequest.pointOfSaleInformation.isDedicatedHardwareTerminal = "1";
                            cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                        }
                        break;
                    // Contactless works like contact chip, and MasterCard payments also carry the
                    // initiation channel taken from tag 9F6E.
                    case "07":
                        cyberSourceRequest.clientReferenceInformation.transactionId = transactionId;
                        cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
                        cyberSourceRequest.processingInformation = new ProcessingInformation() { capture = !TransactionMerchant.IsAuthCaptureCyberSource, commerceIndicator = "retail", authorizationOptions = new AuthorizationOptions() { partialAuthIndicator = false } };
                        cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                        {
                            trackData = ";" + internalRequest.Track2Data.TrimEnd('?') + "?",
                            entryMode = "contactless",
                            terminalCapability = 4,
                            serviceCode = serviceCode,
                            emv = new Emv() { cardSequenceNumber = cardSequenceNumber, tags = internalRequest.ICCardSystemRelatedData }
                        };
                        if (!string.IsNullOrWhiteSpace(internalRequest.PinBlock))
                        {
                            cyberSourceRequest.pointOfSaleInformation.pinBlockEncodingFormat = "0";
                            cyberSourceRequest.pointOfSaleInformation.encryptedPin = internalRequest.PinBlock;
                            cyberSourceRequest.pointOfSaleInformation.encryptedKeySerialNumber = internalRequest.KeySerialNumber;
                        }
                        // The initiation channel is copied even when it is null, for example when
                        // the EMV data had no 9F6E tag.
                        if (cyberSourceRequest.paymentInformation != null && isPAN_MasterCard)
                        {
                            cyberSourceRequest.paymentInformation.initiationChannel = initiationChannel;
                        }
                        if (isDedicatedTerminal)
                        {
                            if (isPAN_MasterCard)
                                cyberSourceRequest.pointOfSaleInformation.isDedicatedHardwareTerminal = "1";
                            cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                        }
                        break;
                    // Magnetic-stripe swipe: the wrapped track 2 and an optional PIN are sent,
                    // with no EMV data.
                    case "02":
                        cyberSourceRequest.clientReferenceInformation.transactionId = transactionId;
                        cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
                        cyberSourceRequest.processingInformation = new ProcessingInformation();
                        cyberSourceRequest.processingInformation.commerceIndicator = "retail";
                        cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                        cyberSourceRequest.processingInformation.authorizationOptions = new AuthorizationOptions() { partialAuthIndicator = false };
                        cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                        {
                            trackData = ";" + internalRequest.Track2Data.TrimEnd('?') + "?",
                            entryMode = "swiped",
                            terminalCapability = 4,
                            serviceCode = serviceCode
                        };
                        if (!string.IsNullOrWhiteSpace(internalRequest.PinBlock))
                        {
                            cyberSourceRequest.pointOfSaleInformation.pinBlockEncodingFormat = "0";
                            cyberSourceRequest.pointOfSaleInformation.encryptedPin = internalRequest.PinBlock;
                            cyberSourceRequest.pointOfSaleInformation.encryptedKeySerialNumber = internalRequest.KeySerialNumber;
                        }
                        if (isDedicatedTerminal)
                        {
                            if (isPAN_MasterCard)
                                cyberSourceRequest.pointOfSaleInformation.isDedicatedHardwareTerminal = "1";
                            cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                        }
                        break;
                    // Entry mode 80 is sent as a swipe with EMV fallback flagged (fallback true,
                    // condition 1), and the same optional PIN handling as a plain swipe.
                    case "80":
                        cyberSourceRequest.clientReferenceInformation.transactionId = transactionId;
                        cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
                        cyberSourceRequest.processingInformation = new ProcessingInformation();
                        cyberSourceRequest.processingInformation.commerceIndicator = "retail";
                        cyberSourceRequest.processingInformation.capture = !TransactionMerchant.IsAuthCaptureCyberSource;
                        cyberSourceRequest.processingInformation.authorizationOptions = new AuthorizationOptions() { partialAuthIndicator = false };
                        cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                        {
                            trackData = ";" + internalRequest.Track2Data.TrimEnd('?') + "?",
                            entryMode = "swiped",
                            terminalCapability = 4,
                            serviceCode = serviceCode,
                            emv = new Emv() { fallback = true, fallbackCondition = 1 }
                        };
                        if (!string.IsNullOrWhiteSpace(internalRequest.PinBlock))
                        {
                            cyberSourceRequest.pointOfSaleInformation.pinBlockEncodingFormat = "0";
                            cyberSourceRequest.pointOfSaleInformation.encryptedPin = internalRequest.PinBlock;
                            cyberSourceRequest.pointOfSaleInformation.encryptedKeySerialNumber = internalRequest.KeySerialNumber;
                        }
                        if (isDedicatedTerminal)
                        {
                            if (isPAN_MasterCard)
                                cyberSourceRequest.pointOfSaleInformation.isDedicatedHardwareTerminal = "1";
                            cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                        }
                        break;
                    // Any other entry-mode prefix aborts the build with SOLRANEXSystemException,
                    // so no request is produced. Example: "091" reads "09" and throws.
                    default:
                        throw new SOLRANEXSystemException("Unkown POS Entry Mode " + internalRequest.POSEntryMode);
                }
            }
            else if (!isMasterpass && !isSamsungPay && MerchantChannel.Enforce3DSecure && internalRequest.IsWebRequest)
            {
                // Each 3-D Secure field is copied only when non-blank, so blank inputs are left
                // out of the request rather than sent as empty strings.
                cyberSourceRequest.consumerAuthenticationInformation = new ConsumerAuthenticationInformation();
                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DSenrolled))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.veresEnrolled = internalRequest.vpc_3DSenrolled;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DSXID))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.xid = internalRequest.vpc_3DSXID;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DSstatus))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.paresStatus = internalRequest.vpc_3DSstatus;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DSucafAuthenticationData))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.ucafAuthenticationData = internalRequest.vpc_3DSucafAuthenticationData;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DSECI))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.eciRaw = internalRequest.vpc_3DSECI;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_3DScavv))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.cavv = internalRequest.vpc_3DScavv;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_cavvAlgorithm))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.cavvAlgorithm = internalRequest.vpc_cavvAlgorithm;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_indicator))
                {
                    // vpc_indicator sets both the authentication indicator and the commerce
                    // indicator, overriding the value chosen in the web processing block.
                    cyberSourceRequest.processingInformation.commerceIndicator = cyberSourceRequest.consumerAuthenticationInformation.indicator = internalRequest.vpc_indicator;
                }

                if (!string.IsNullOrWhiteSpace(internalRequest.vpc_specificationVersion))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.paSpecificationVersion = internalRequest.vpc_specificationVersion;
                }

                if (!String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.ucafCollectionIndicator = internalRequest.vpc_ucafCollectionIndicator;
                }
                if (!String.IsNullOrWhiteSpace(internalRequest.vpc_directoryServerTransactionId))
                {
                    cyberSourceRequest.consumerAuthenticationInformation.directoryServerTransactionId = internalRequest.vpc_directoryServerTransactionId;
                }
            }

            // The currency is resolved from the cached currency list. An unknown code gives an
            // empty currency string, not an exception.
            GetMerchantData(internalRequest, out string currencyTxn);
            // Passing isPOSCustomer and isKeyedEntry shapes bill-to: keyed POS sends only a
            // default postal code, other POS sends no bill-to, and web sends the full default
            // bill-to with the cardholder's name.
            cyberSourceRequest.orderInformation = FillOrderInformation(internalRequest.email, totalAmount, currencyTxn,
                internalRequest.CardHolderName, isPOSCustomer, isKeyedEntry);

            // merchantDefinedInformation is always created, so the request carries a list even
            // when nothing below is added.
            cyberSourceRequest.merchantDefinedInformation = new List<MerchantDefinedInformation>();
            // The IsIXNETRO resource is compared with "true" ignoring case, choosing between two
            // different sets of merchant-defined keys. The two sets use different key numbers for
            // merchant name, id and ECI.
            if (SOLRANEX_App_GlobalResources.IsIXNETRO.ToLower() == true.ToString().ToLower())
            {
                if (!string.IsNullOrWhiteSpace(internalRequest.SKU))
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData8, value = internalRequest.SKU });

                if (!string.IsNullOrWhiteSpace(internalRequest.ProductType))
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData9, value = internalRequest.ProductType });

                if (!string.IsNullOrWhiteSpace(internalRequest.ProductName))
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData10, value = internalRequest.ProductName });

                if (!string.IsNullOrWhiteSpace(internalRequest.CustomRegister))
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData21, value = internalRequest.CustomRegister });

                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData2, value = TransactionMerchant.MerchantName });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData3, value = TransactionMerchant.MerchantId.ToString() });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData5, value = "PURCHASE" });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData11, value = "WebChannel" });

                // The ECI rule matches ConvertToDCRequest, but here the value goes to data 12 and
                // is added whenever it parses, without first checking that either source is
                // non-blank.
                string eci = internalRequest.PAN.IsMasterCard() && !String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator) ? internalRequest.vpc_ucafCollectionIndicator : internalRequest.vpc_3DSECI;
                int parsEci;
                if (int.TryParse(eci, out parsEci))
                {
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData12, value = parsEci.ToString() });
                }
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData14, value = "Local" });

                Country country = CacheManager.Instance.CountryList.FirstOrDefault(s => s.Id == TransactionMerchant.CountryId.GetValueOrDefault());
                // When no country matches, data 18 and 19 are still added with null values rather
                // than left out.
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData18, value = country != null ? country.Name : null });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData19, value = country != null ? country.Iso : null });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData20, value = TransactionMerchant.CategoryCodeId.GetValueOrDefault().ToString() });
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData22, value = "No" });
            }
            else
            {

                // In this variant data 18 carries the merchant reference, when given, instead of
                // the country name used by the other variant.
                if (!string.IsNullOrWhiteSpace(internalRequest.MerchantReference))
                {
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData18, value = internalRequest.MerchantReference });
                }

                // Data 25, 26, 27 and 28 follow the same rules as in ConvertToDCRequest, so the
                // payment request and the decision-manager request carry matching values.
                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData25, value = "BraroNia" });
                if (!String.IsNullOrWhiteSpace(TransactionMerchant.MerchantName))
                {
                    cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData26, value = TransactionMerchant.MerchantName });
                }

                cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData27, value = TransactionMerchant.MerchantId.ToString("0") });

                if (!String.IsNullOrWhiteSpace(internalRequest.vpc_3DSECI) || !String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator))
                {
                    string eci = internalRequest.PAN.IsMasterCard() && !String.IsNullOrWhiteSpace(internalRequest.vpc_ucafCollectionIndicator) ? internalRequest.vpc_ucafCollectionIndicator : internalRequest.vpc_3DSECI;
                    int parsEci;
                    if (int.TryParse(eci, out parsEci))
                    {
                        cyberSourceRequest.merchantDefinedInformation.Add(new MerchantDefinedInformation() { key = CyberSourceConstants.MerchantDefinedData28, value = parsEci.ToString() });
                    }
                }
            }

            // When an aggregator id is present, the whole aggregatorInformation is replaced. The
            // sub-merchant id switches from the terminal id to the merchant id, and the same
            // truncation rules as the descriptor apply.
            if (!string.IsNullOrWhiteSpace(internalRequest.AggregatorId))
            {
                cyberSourceRequest.aggregatorInformation = new AggregatorInformation()
                {
                    aggregatorId = internalRequest.AggregatorId,
                    name = "IXNETRO",
                    subMerchant = new SubMerchant()
                    {
                        address1 = TransactionMerchant.Address1.Length > 29 ? TransactionMerchant.Address1.Substring(0, 29) : TransactionMerchant.Address1,
                        administrativeArea = "",
                        phoneNumber = !string.IsNullOrWhiteSpace(TransactionMerchant.ContactPersonPhone) && TransactionMerchant.ContactPersonPhone.Length <= 13 ? TransactionMerchant.ContactPersonPhone : null,
                        id = TransactionMerchant.MerchantId.ToString("0"),
                        name = TransactionMerchant.MerchantName.Length > 22 ? TransactionMerchant.MerchantName.Substring(0, 22) : TransactionMerchant.MerchantName,
                        country = merchantCountryIso3
                    }
                };
            }

            return cyberSourceRequest;
        }

        /// <summary>
        /// The request's UniqueReferenceNumber is used as is when non-blank. Otherwise the code is
        /// "PS_{NodeId}_{SystemTraceNr}", plus "_{FingerPrintReference}" when a fingerprint exists.
        /// The concatenation binds inside the else branch, so a supplied reference never gets the
        /// suffix. Example: node 12, trace "000345", fingerprint "abc" gives "PS_12_000345_abc".
        /// </summary>
        private string FillClientReferenceCode(ExecuteTransactionReq internalRequest)
        {
            return !string.IsNullOrWhiteSpace(internalRequest.UniqueReferenceNumber) ? internalRequest.UniqueReferenceNumber : string.Format("PS_{0}_{1}", TransactionTerminal.NodeId, internalRequest.SystemTraceNr) +
                (string.IsNullOrWhiteSpace(internalRequest.FingerPrintReference) ? string.Empty : string.Format("_{0}", internalRequest.FingerPrintReference));
        }

        /// <summary>
        /// Builds a stand-alone credit request. Web requests send the full card with CVV2. POS
        /// requests take the PAN from track 2 when needed and add EMV point-of-sale data only for
        /// chip (05) entry.
        /// </summary>
        private ProcessCreditReq GetProcessCreditReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            ProcessCreditReq cyberSourceRequest = new ProcessCreditReq();
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };

            cyberSourceRequest.paymentInformation = new PaymentInformation();
            if (internalRequest.IsWebRequest)
            {
                DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);

                cyberSourceRequest.paymentInformation.card = new Card()
                {
                    number = internalRequest.PAN,
                    expirationMonth = expiryDate.ToString("MM"),
                    expirationYear = expiryDate.ToString("yyyy"),
                    securityCode = internalRequest.cvv2
                };
            }
            else
            {
                // A POS credit always sends the clear PAN and expiry, unlike the payment builder,
                // which sends them only for keyed entry. pan must be non-empty here, or Substring
                // throws.
                DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);
                string pan = internalRequest.PAN;
                // Track 2 extraction matches GetProcessPaymentReq: split at '=' and drop the
                // leading ';'.
                if (string.IsNullOrWhiteSpace(pan) && !string.IsNullOrWhiteSpace(internalRequest.Track2Data))
                {
                    pan = internalRequest.Track2Data.Split('=')[0].TrimStart(';');
                }
                cyberSourceRequest.paymentInformation.card = new Card()
                {
                    number = pan,
                    type = (pan).Substring(0, 1) == "4" ? "001" : "002",
                    expirationMonth = expiryDate.ToString("MM"),
                    expirationYear = expiryDate.ToString("yyyy")
                };
            }

            GetMerchantData(internalRequest, out string currencyTxn);
            // posEntryMode is null when the request has none. In that case the Substring in the
            // keyed check below throws for POS-type terminals.
            string posEntryMode = internalRequest?.POSEntryMode?.PadLeft(3, '0');
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            bool isKeyedEntry = isPOSCustomer && posEntryMode.Substring(0, 2) == "01";
            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            cyberSourceRequest.orderInformation = FillOrderInformation(internalRequest.email, totalAmount, currencyTxn,
                internalRequest.CardHolderName, isPOSCustomer, isKeyedEntry);

            if (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
            {
                // Only the chip prefix "05" adds point-of-sale data, and only when EMV data
                // exists. It uses the request's CardSequenceNr rather than tag 5F34.
                switch (posEntryMode.Substring(0, 2)) //consider only first two character of POSEntryMode
                {
                    case "05":
                        if (!string.IsNullOrWhiteSpace(internalRequest.ICCardSystemRelatedData))
                        {
                            cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                            {
                                cardPresent = "Y",
                                emv = new Emv() { tags = internalRequest.ICCardSystemRelatedData, cardSequenceNumber = internalRequest.CardSequenceNr },
                                entryMode = "contact",
                                terminalCapability = 4
                            };
                        }
                        break;
                }
            }

            return cyberSourceRequest;
        }

        /// <summary>
        /// A reversal carries the reference code, the partner number for POS customers, and the
        /// reversal amount in totalAmount without a currency.
        /// </summary>
        private ProcessAuthorizationReversalReq GetProcessAuthorizationReversalReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            ProcessAuthorizationReversalReq cyberSourceRequest = new ProcessAuthorizationReversalReq();

            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };

            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            // The amount is the string computed in ConvertToExternalRequest, so a missing or
            // non-positive amount reverses "0".
            cyberSourceRequest.reversalInformation = new ReversalInformation() { amountDetails = new AmountDetails() { totalAmount = totalAmount } };

            return cyberSourceRequest;

        }

        /// <summary>
        /// A capture always sends the amount with its currency. Chip POS captures with EMV data
        /// also send those tags, and dedicated POS_AMAN terminals add catLevel 6.
        /// </summary>
        private CapturePaymentReq GetCapturePaymentReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            CapturePaymentReq cyberSourceRequest = new CapturePaymentReq();
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };

            GetMerchantData(internalRequest, out string currencyTxn);
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            // The entry mode is padded before taking 2 characters, the same as the payment
            // builder. Example: "5" becomes "005" and reads "00", so it does not count as chip.
            if (isPOSCustomer && !string.IsNullOrWhiteSpace(internalRequest.ICCardSystemRelatedData) && internalRequest.POSEntryMode.PadLeft(3, '0').Substring(0, 2) == "05")
            {
                cyberSourceRequest.pointOfSaleInformation = new PointOfSaleInformation()
                {
                    emv = new Emv() { tags = internalRequest.ICCardSystemRelatedData },
                };
                if (TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN)
                {
                    cyberSourceRequest.pointOfSaleInformation.catLevel = 6;
                }
            }

            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            // Any pointOfSaleInformation set above is kept; orderInformation is added alongside
            // it.
            cyberSourceRequest.orderInformation = new OrderInformation() { amountDetails = new AmountDetails() { totalAmount = totalAmount, currency = currencyTxn } };
            return cyberSourceRequest;
        }

        /// <summary>
        /// The refund request always carries amount and currency. POS customers also get a freshly
        /// generated transaction id, built the same way as in GetProcessPaymentReq, and the partner
        /// number.
        /// </summary>
        private RefundCaptureReq GetRefundCaptureReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            RefundCaptureReq cyberSourceRequest = new RefundCaptureReq();
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };
            GetMerchantData(internalRequest, out string currencyTxn);

            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            // The transaction id is regenerated on every call, with a new timestamp and random
            // part, so a retried refund sends a different id.
            if (isPOSCustomer)
            {
                string billerNumber = TransactionTerminal.NodeId.ToString();
                string terminalTraceNo = internalRequest.SystemTraceNr;
                string timestamp = SOLRANEXExtensions.ToUnixTime(DateTime.Now).ToString();
                string rondomNumber = new Random().Next(0, 1000000).ToString("D6");
                string proposedTransactionId = billerNumber + terminalTraceNo + timestamp + rondomNumber;
                cyberSourceRequest.clientReferenceInformation.transactionId = proposedTransactionId;
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            cyberSourceRequest.orderInformation = new OrderInformation() { amountDetails = new AmountDetails() { totalAmount = totalAmount, currency = currencyTxn } };
            return cyberSourceRequest;
        }

        /// <summary>
        /// A void carries only the reference code for web requests. POS customers also send the
        /// amount and currency as reversalInformation, which is typed as OrderInformation.
        /// </summary>
        private VoidPaymentReq GetVoidPaymentReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            VoidPaymentReq cyberSourceRequest = new VoidPaymentReq();
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };
            // The currency is looked up only inside this branch, since web voids send no amount.
            if (isPOSCustomer)
            {
                GetMerchantData(internalRequest, out string currencyTxn);
                cyberSourceRequest.reversalInformation = new OrderInformation() { amountDetails = new AmountDetails() { totalAmount = totalAmount, currency = currencyTxn } };
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            return cyberSourceRequest;
        }

        /// <summary>
        /// Void-capture, void-refund and void-credit requests share one shape: the reference code,
        /// plus the partner certification number for POS customers. totalAmount is accepted but not
        /// sent.
        /// </summary>
        private VoidCaptureReq GetVoidCaptureReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            VoidCaptureReq cyberSourceRequest = new VoidCaptureReq();
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };
            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            return cyberSourceRequest;
        }

        /// <summary>
        /// Same shape as the void-capture request. The operation itself is selected by the request
        /// type, not by any field set here.
        /// </summary>
        private VoidRefundReq GetVoidRefundReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            VoidRefundReq cyberSourceRequest = new VoidRefundReq();
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };
            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            return cyberSourceRequest;
        }

        /// <summary>
        /// Same shape as the other void builders. The credit being voided is identified outside
        /// this body.
        /// </summary>
        private VoidCreditReq GetVoidCreditReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            VoidCreditReq cyberSourceRequest = new VoidCreditReq();
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation()
            {
                code = FillClientReferenceCode(internalRequest)
            };

            if (isPOSCustomer)
            {
                cyberSourceRequest.clientReferenceInformation.partner = new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber };
            }
            return cyberSourceRequest;
        }

        /// <summary>
        /// Resolves the transaction currency text from the numeric currency code by matching it
        /// against the cached currency ids.
        /// </summary>
        private void GetMerchantData(ExecuteTransactionReq internalRequest, out string currencyTxn)
        {
            currencyTxn = string.Empty;
            // Convert.ToInt16 returns 0 for null and throws FormatException or OverflowException
            // for non-numeric or out-of-range text. Example: "818" gives 818, which is then
            // matched against CurrencyList ids.
            short currencyCodeTrxn = Convert.ToInt16(internalRequest.CurrencyCodeTrxn);
            Currency currency = CacheManager.Instance.CurrencyList.FirstOrDefault(s => s.Id == currencyCodeTrxn);
            if (currency != null)
            {
                // The output is the currency's Describtion field. When no cached currency matches,
                // it stays empty.
                currencyTxn = currency.Describtion;
            }
        }

        /// <summary>
        /// Fill the request object for cybersource contains the info fo Request , currency 
        /// </summary>
        /// <param name="emailAddress">custome email address</param>
        /// <param name="cardHolderName">cardholder name use the username</param>
        private OrderInformation FillOrderInformation(string emailAddress, string totalAmount, string currencyTxn, string cardHolderName,
            bool isNotSendBillTo = false, bool isSendpostalCodeOnlyInBillTo = false)
        {
            // Names default to the configured placeholder. They are replaced only when the trimmed
            // cardholder name has at least two space-separated parts.
            string firstName = CyberSourceConstants.DefaultConsumerName;
            string lastName = CyberSourceConstants.DefaultConsumerName;

            if (!string.IsNullOrWhiteSpace(cardHolderName))
            {
                // Example: "Ann Marie Lee" splits into three parts, giving firstName "Ann".
                // lastName is the original string with "Ann " removed, which is "Marie Lee". A
                // one-word name keeps both defaults.
                string[] names = cardHolderName.Trim().Split(' ');
                if (names.Length >= 2)
                {
                    firstName = names[0];
                    // Removal counts from the start of the untrimmed cardHolderName, so the input
                    // is expected to have no leading spaces.
                    lastName = cardHolderName.Remove(0, firstName.Length + 1);
                }
            }

            OrderInformation orderInformation = new OrderInformation()
            {
                amountDetails = new AmountDetails()
                {
                    totalAmount = totalAmount,
                    currency = currencyTxn
                }
            };
            // The postal-code-only flag is tested first and wins even when isNotSendBillTo is also
            // true. With neither flag set, the full default bill-to is sent.
            if (isSendpostalCodeOnlyInBillTo)
            {
                orderInformation.billTo = new BillTo()
                {
                    postalCode = CyberSourceConstants.DefaultPostalCode
                };
            }
            else if(!isNotSendBillTo)
            {
                // Only the name and email come from the request. Every other address field is a
                // configured default, and a blank email falls back to the default email.
                orderInformation.billTo = new BillTo()
                {
                    firstName = firstName,
                    lastName = lastName,
                    address1 = CyberSourceConstants.DefaultAddress1,
                    address2 = string.Empty,
                    locality = CyberSourceConstants.DefaultCity,
                    administrativeArea = CyberSourceConstants.DefaultState,
                    postalCode = CyberSourceConstants.DefaultPostalCode,
                    country = CyberSourceConstants.DefaultCountry,
                    email = !string.IsNullOrWhiteSpace(emailAddress) ? emailAddress : CyberSourceConstants.DefaultEmail,
                    phoneNumber = string.Empty
                };
            }
            return orderInformation;
        }

        /// <summary>
        /// Builds the 3-D Secure enrollment check. It sends the full card, a full bill-to, the
        /// internet transaction mode and a descriptor name cut to 22 characters, and links to a
        /// prior setup through referenceId.
        /// </summary>
        private CheckEnrollmentReq GetCheckEnrollmentReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            CheckEnrollmentReq cyberSourceRequest = new CheckEnrollmentReq();

            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation() { code = FillClientReferenceCode(internalRequest) };
            cyberSourceRequest.paymentInformation = new PaymentInformation();

            DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);
            cyberSourceRequest.paymentInformation.card = new Card()
            {
                number = internalRequest.PAN,
                securityCode = internalRequest.cvv2,
                expirationMonth = expiryDate.ToString("MM"),
                expirationYear = expiryDate.ToString("yyyy")
            };

            GetMerchantData(internalRequest, out string currencyTxn);
            cyberSourceRequest.orderInformation = FillOrderInformation(internalRequest.email, totalAmount, currencyTxn, 
                internalRequest.CardHolderName);
            // transactionMode is fixed to "internet" because this check runs only on the web
            // authentication path.
            cyberSourceRequest.consumerAuthenticationInformation = new ConsumerAuthenticationInformation()
            {
                transactionMode = "internet"
            };

            // The setup token from the authentication-setup step is passed on as referenceId.
            // Without it, the check is sent with no link to a prior setup.
            if (!string.IsNullOrWhiteSpace(internalRequest.Setup3DSToken))
            {
                cyberSourceRequest.consumerAuthenticationInformation.referenceId = internalRequest.Setup3DSToken;
            }

            // MerchantName must be non-null, or Length throws.
            cyberSourceRequest.merchantDescriptor = new MerchantDescriptor()
            {
                name = TransactionMerchant.MerchantName.Length > 22 ? TransactionMerchant.MerchantName.Substring(0, 22) : TransactionMerchant.MerchantName
            };
            return cyberSourceRequest;
        }

        /// <summary>
        /// Builds the 3-D Secure validation request. The card and order data match the enrollment
        /// check, and the proof of authentication depends on the merchant's CyberSource account
        /// settings.
        /// </summary>
        private ValidateAuthenticationReq GetValidateAuthenticationReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            ValidateAuthenticationReq cyberSourceRequest = new ValidateAuthenticationReq();

            cyberSourceRequest.clientReferenceInformation = new ClientReferenceInformation() { code = FillClientReferenceCode(internalRequest) };
            cyberSourceRequest.paymentInformation = new PaymentInformation();

            DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);
            cyberSourceRequest.paymentInformation.card = new Card()
            {
                number = internalRequest.PAN,
                securityCode = internalRequest.cvv2,
                expirationMonth = expiryDate.ToString("MM"),
                expirationYear = expiryDate.ToString("yyyy")
            };

            GetMerchantData(internalRequest, out string currencyTxn);
            cyberSourceRequest.orderInformation = FillOrderInformation(internalRequest.email, totalAmount, currencyTxn,
                internalRequest.CardHolderName);
            cyberSourceRequest.consumerAuthenticationInformation = new ConsumerAuthenticationInformation();
            // When the channel account whose HostRefId matches this host is flagged Is3ds2, the
            // 3DS transaction id is sent. Otherwise a non-blank PaRes is sent as signedPares. A
            // missing account list or no match falls through to the PaRes branch.
            if (MerchantChannel.CyberSourceAccountId?.FirstOrDefault(x => x.HostRefId == Host.HostRefId)?.Is3ds2 == true)
            {
                cyberSourceRequest.consumerAuthenticationInformation.authenticationTransactionId = internalRequest.ThreeDSId;
            }
            else if (!string.IsNullOrWhiteSpace(internalRequest.PaRes))
            {
                cyberSourceRequest.consumerAuthenticationInformation.signedPares = internalRequest.PaRes;
            }
            return cyberSourceRequest;
        }

        /// <summary>
        /// Builds a search for a prior transaction by reference code, so TransactionNo must hold
        /// the client reference code used on the original request.
        /// </summary>
        private TransactionSearchReq GetTransactionSearchReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            TransactionSearchReq cyberSourceRequest = new TransactionSearchReq();
            // A blank TransactionNo produces "clientReferenceInformation.code:" with no value
            // rather than skipping the search.
            cyberSourceRequest.query = string.Format("clientReferenceInformation.code:{0}", !string.IsNullOrWhiteSpace(internalRequest.TransactionNo) ? internalRequest.TransactionNo : string.Empty);
            // The time window runs from the start of the previous day up to, but not including,
            // the start of the next day. The '[' bound is inclusive and the '}' bound is
            // exclusive.
            cyberSourceRequest.query += " AND submitTimeUtc:[NOW/DAY-1DAYS TO NOW/DAY+1DAY}";
            cyberSourceRequest.sort = "id:asc,submitTimeUtc:asc";
            return cyberSourceRequest;
        }

        /// <summary>
        /// A timeout void identifies the original by TransactionNo as transactionId plus the usual
        /// reference code. Partner is set only for POS customers, and no amount is sent.
        /// </summary>
        private TimeOutVoidReq GetTimeOutVoidReq(ExecuteTransactionReq internalRequest)
        {
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            return new TimeOutVoidReq()
            {
                clientReferenceInformation = new ClientReferenceInformation()
                {
                    transactionId = internalRequest.TransactionNo,
                    partner = isPOSCustomer ? new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber } : null,
                    code = FillClientReferenceCode(internalRequest)
                },
            };
        }

        /// <summary>
        /// A timeout reversal is like the timeout void but also carries the reversal amount,
        /// without a currency.
        /// </summary>
        private TimeOutReversalReq GetTimeOutReversalReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            bool isPOSCustomer = (!string.IsNullOrWhiteSpace(internalRequest.POSEntryMode) && !internalRequest.IsWebRequest)
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN
                || TransactionTerminal.TerminalTypeId == (int)TerminalType.POS_AMAN_Proprietary_Library;
            return new TimeOutReversalReq()
            {
                clientReferenceInformation = new ClientReferenceInformation()
                {
                    transactionId = internalRequest.TransactionNo,
                    partner = isPOSCustomer ? new Partner() { thirdPartyCertificationNumber = ThirdPartyCertificationNumber } : null,
                    code = FillClientReferenceCode(internalRequest)
                },
                reversalInformation = new ReversalInformation()
                {
                    amountDetails = new AmountDetails()
                    {
                        totalAmount = totalAmount,
                    }
                }
            };
        }

        /// <summary>
        /// Builds the payer-authentication setup request from the card number, its type and its
        /// expiry only. The PAN must be non-empty, or Substring throws.
        /// </summary>
        private SetupPayerAuthReq GetSetupPayerAuthReq(ExecuteTransactionReq internalRequest, string totalAmount)
        {
            // A failed yyMM parse leaves DateTime.MinValue, so the expiry is sent as "01"/"0001"
            // instead of failing.
            DateTime.TryParseExact(internalRequest.DateExpiration, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDate);

            return new SetupPayerAuthReq()
            {
                clientReferenceInformation = new ClientReferenceInformation() { transactionId = internalRequest.TransactionNo, code = FillClientReferenceCode(internalRequest) },
                paymentInformation = new PaymentInformation()
                {
                    card = new Card()
                    {
                        type = internalRequest.PAN.Substring(0, 1) == "4" ? "001" : "002",
                        number = internalRequest.PAN,
                        expirationMonth = expiryDate.ToString("MM"),
                        expirationYear = expiryDate.ToString("yyyy")
                    }
                }
            };
        }

        #endregion

        /// <summary>
        /// Returns the value of the first TLV entry whose tag text equals tagStr exactly. It
        /// returns null when the wrapper, its list or the tag is absent, so callers must handle
        /// null.
        /// </summary>
        private string GetTagFromEMVInfo(EMVInfoWrapper emvInfo, string tagStr)
        {
            string value = null;
            if (emvInfo != null && emvInfo.ExtractedTLVList != null)
            {
                // The match is exact and case-sensitive, so tags must be passed in the same text
                // form the parser produces, for example "5F34".
                TLVObject tLVObject = emvInfo.ExtractedTLVList.FirstOrDefault(s => s.TagStr == tagStr);
                if (tLVObject != null)
                {
                    value = tLVObject.Value;
                }
            }

            return value;
        }
    }
}
