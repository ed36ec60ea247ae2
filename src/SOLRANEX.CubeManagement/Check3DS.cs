/*
 * Runs a 3-D Secure check for a pay-link card request against the host chosen by HostID, and
 * reports the outcome in the response. ExecuteInternal copies the request into an
 * ExecuteTransactionReq, resolves the host, and uses a MessagesAdapter to build the host-format
 * request. It then attaches per-format settings (MPGS, CyberSource or EPG), sends the request and
 * converts the reply back. Finally it maps format-specific fields onto the response: CheckStatus,
 * Success and Message. HostID must be set before execution, and maskedCardNo is shared by the
 * request and response log steps so the raw PAN is replaced in both logged strings.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.PayLink;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.CyberSource;
using Common.Message.IntegrationMessages.EPG;
using Common.Message.IntegrationMessages.MPGS;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.CubeManagement
{
    /// <summary>
    /// Reads requestMerchant, requestTerminal, merchantChannel and CurrCommunicationLog without
    /// declaring them, and dereferences requestMerchant and merchantChannel directly. These must be
    /// populated before ExecuteInternal runs.
    /// </summary>
    public class Check3DS<T, R> : PayLinkOperationBase<T, R>
        where T : Check3DSReq, new()
        where R : Check3DSRes, new()
    {
        /// <summary>
        /// Masked form of the PAN, computed once and reused to replace the raw PAN in the logged
        /// request and response strings. It stays unset when the request has no PAN.
        /// </summary>
        public string maskedCardNo { get; set; }
        /// <summary>
        /// Host selector copied into the transaction. When no host matches this id, ExecuteInternal
        /// throws before any message is built.
        /// </summary>
        public int HostID { get; set; }
        /// <summary>
        /// Every early return leaves Success false with a Message. Reaching the end sets Success
        /// true, with CheckStatus telling the caller whether a 3DS step with AcsUrl was produced.
        /// </summary>
        protected override void ExecuteInternal(T requestParameter, R responseParameter)
        {
            // Amount and currency are carried as strings, and the local time is written as a
            // 14-digit stamp with a 24-hour clock. IsWebRequest marks the transaction for the
            // adapter.
            ExecuteTransactionReq transaction = new ExecuteTransactionReq
            {
                CardAcceptorTerminalID = requestParameter.TerminalId,
                CardAcceptorIDcode = requestParameter.MerchantId,
                AmountTrxn = Convert.ToString(requestParameter.TotalAmount),
                DateExpiration = requestParameter.Expiry,
                PAN = requestParameter.PAN,
                ResponseUrl = requestParameter.ResponseUrl,
                CurrencyCodeTrxn = Convert.ToString(requestParameter.CurrencyCodeTrxn),
                DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmss"),
                Setup3DSToken = requestParameter.Setup3DSToken,
                SystemTraceNr = requestParameter.STAN,
                FingerPrintReference = requestParameter.FingerPrintReference,
                CardHolderName = requestParameter.CardHolderName,
                email = requestParameter.Email,
                IsWebRequest = true,
            };
            transaction.HostID = HostID;

            // Created up front so ConvertFromExternalResponse has a target. If the host returns
            // nothing, its RoutingResult keeps the value this constructor leaves.
            ExecuteTransactionRes transactionResponse = new ExecuteTransactionRes();
            HostsCommunicatorWithVariables dstHost = MWServer.Instance.HostsFactory.GetHost(transaction.HostID);

            // Throws a business exception when the factory has no host for the id, before any
            // adapter, logging or masking work is done.
            if (dstHost is null)
                throw new SOLRANEXBusinessException(MwServerConstants.HostNotExist);

            dstHost.CommunicationLogId = CurrCommunicationLog;
            // The "0" format string renders the numeric merchant id as plain digits, with no group
            // separators or decimals.
            dstHost.MerchantId = requestMerchant.MerchantId.ToString("0");

            // Masking happens before conversion so the masked value is ready when the converted
            // request is turned into its log string.
            if (!string.IsNullOrEmpty(transaction.PAN))
            {
                maskedCardNo = transaction.PAN.MaskCard();
            }

            // The adapter is picked from the host's message type and format. The flags set on it
            // next decide which external request it builds.
            MessagesAdapter converter = MessagesAdapter.CreateAdapter((MessageType)dstHost.MessageType, dstHost.MessageFormat);

            converter.CommunicationLogId = CurrCommunicationLog;
            converter.Host = dstHost;
            converter.TransactionMerchant = requestMerchant;
            converter.TransactionTerminal = requestTerminal;
            converter.IsWebRequest = true;
            converter.IsCheck3DS = true;
            converter.MerchantChannel = merchantChannel;
            // For CyberSource, setup mode is chosen only when no Setup3DSToken was sent and the
            // channel's account for this host has Is3ds2. For example, an empty token with Is3ds2
            // true gives setup, while any non-blank token gives a check. The same test appears
            // again when reading the response and in FillCyberSourceConfiguration, so all three
            // must change together.
            if (dstHost.MessageFormat == MessageFormat.CyberSource)
            {
                if (string.IsNullOrWhiteSpace(requestParameter.Setup3DSToken) && merchantChannel.CyberSourceAccountId.FirstOrDefault(s => s.HostRefId == dstHost.HostRefId)?.Is3ds2 == true)
                {
                    converter.IsSetup3DS = true;
                    // Derived from IsSetup3DS so that, in this branch, exactly one of the two
                    // flags is true.
                    converter.IsCheck3DS = !converter.IsSetup3DS;
                }
                else
                {
                    converter.IsCheck3DS = true;
                }
            }
            ExternalRequestBase converteRequestMsg = null;
            ExternalResponseBase converteResponseMsg = null;
            var TrxnTransaction = string.Empty;
            TrxnTransaction = ((MessageFormat)dstHost.MessageFormat).ToString();
            // The adapter receives the unmasked transaction. Only the log string built below gets
            // the masked PAN.
            converteRequestMsg = converter.ConvertToExternalRequest(transaction, (MessageFormat)dstHost.MessageFormat);

            // Log fields are filled only when conversion produced a request. Every occurrence of
            // the raw PAN in the string form is replaced, while the request object itself keeps
            // the real PAN.
            if (converteRequestMsg != null)
            {
                var externalRequest = converteRequestMsg.ToString();
                if (!string.IsNullOrWhiteSpace(maskedCardNo) && !string.IsNullOrWhiteSpace(transaction.PAN))
                {
                    externalRequest = externalRequest.Replace(transaction.PAN, maskedCardNo);
                }
                this.ExternalRequest = externalRequest;
                // The enum values are stored as integers for the communication record.
                this.MessageFormatId = Convert.ToInt32(dstHost.MessageFormat);
                this.MessageTypeId = Convert.ToInt32(dstHost.MessageType);
            }
            AdditionalConfigurations additionalConfigurations = null;
            // MPGS is a two-step exchange. First a checkout session is created with a separate
            // request; its session id is then written into the converted request before the main
            // send.
            if (dstHost.MessageFormat == MessageFormat.MPGS)
            {
                // A null or empty MPGS account list stops the flow with MPGSNotExist before any
                // network call.
                if (merchantChannel.MPGSAccountId == null || !merchantChannel.MPGSAccountId.Any())
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MPGSNotExist);
                }
                // ComposeMPGSConfg may itself throw when no account matches. The config it returns
                // is then switched to Create_Checkout_Session for the first call.
                additionalConfigurations = ComposeMPGSConfg(transaction, requestMerchant, dstHost);
                ((MPGSConfigurations)additionalConfigurations).TrxnType = MPGSConstants.TransactionType.Create_Checkout_Session;
                ((MPGSConfigurations)additionalConfigurations).OrderId = Guid.NewGuid().ToString();
                // Fresh GUIDs are made for each execution. The order id GUID doubles as the order
                // reference and the transaction reference in the session request.
                additionalConfigurations.TranactionNo = Guid.NewGuid().ToString();
                // TotalAmount is converted with this decimal fraction. The currency text comes
                // from the cached currency whose Id equals CurrencyCodeTrxn, and it is null when
                // no entry matches.
                var decimalFraction = CurrencyManagement.GetDecimalFraction(requestParameter.CurrencyCodeTrxn);
                var MPGSCheckoutSessionReq = new MPGSCheckoutSessionReq
                {
                    apiOperation = MPGSConstants.CeateCheckoutSession,
                    order = new CheckoutSessionOrder
                    {
                        amount = AmountConverter.ConvertFromPiaster((decimal)requestParameter.TotalAmount, decimalFraction),
                        currency = CacheManager.Instance.CurrencyList.FirstOrDefault(x => x.Id == requestParameter.CurrencyCodeTrxn)?.Describtion,
                        id = ((MPGSConfigurations)additionalConfigurations).OrderId,
                        reference = ((MPGSConfigurations)additionalConfigurations).OrderId
                    },
                    interaction = new Interaction
                    {
                        operation = "PURCHASE",
                        returnUrl = null
                    },
                    transaction = new Common.Message.IntegrationMessages.MPGS.Transaction
                    {
                        reference = ((MPGSConfigurations)additionalConfigurations).OrderId
                    }
                };

                // The "as" cast yields null when the host returns something other than MPGSRes,
                // which the null check below handles.
                var deserializeResponse = dstHost.SendMessage(MPGSCheckoutSessionReq, (MPGSConfigurations)additionalConfigurations) as MPGSRes;
                // The session request holds no PAN, so it is logged as serialized. An empty string
                // stands in for a missing response.
                LogManager.LogCommunicationMessageAsync(null, null,
                        JsonConvert.SerializeObject(MPGSCheckoutSessionReq), deserializeResponse != null ? JsonConvert.SerializeObject(deserializeResponse) : string.Empty);

                // With no response, the session id is not set and TrxnType stays
                // Create_Checkout_Session for the main send.
                if (deserializeResponse != null)
                {
                    // An error object in the session reply turns into a system exception carrying
                    // its cause text.
                    if (deserializeResponse.error != null)
                        throw new SOLRANEXSystemException($"3DS session error :: {deserializeResponse.error.cause}");
                    ((MPGSConfigurations)additionalConfigurations).Session = ((MPGS3DSCheckSReq)converteRequestMsg).session.id = deserializeResponse.session.id;
                    ((MPGSConfigurations)additionalConfigurations).TrxnType = MPGSConstants.TransactionType.Check_3DS;
                }
            }
            else if (dstHost.MessageFormat == MessageFormat.CyberSource)
            {
                // CyberSource needs at least one channel account. The matching by HostRefId
                // happens in FillCyberSourceConfiguration.
                if (!merchantChannel.CyberSourceAccountId.Any())
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.CyberSourceNotExist);
                }
                additionalConfigurations = FillCyberSourceConfiguration(requestParameter, dstHost.HostRefId);
            }
            else if (dstHost.MessageFormat == MessageFormat.EPG)
            {
                // EPG needs an account id on the channel. FillEPGConfiguration loads the account
                // itself from the database.
                if (merchantChannel.EPGAccountId == null)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.EPGNotExist);
                }
                additionalConfigurations = FillEPGConfiguration();
            }
            // For formats other than MPGS, CyberSource and EPG, additionalConfigurations is still
            // null when it is passed here.
            converteResponseMsg = dstHost.SendMessage(converteRequestMsg, additionalConfigurations);
            if (converteResponseMsg != null)
            {
                // The adapter fills transactionResponse, including MD, PaReq, AcsUrl,
                // ResponseProceed and Message, which the MPGS branch reads below.
                converter.ConvertFromExternalResponse(converteResponseMsg, transactionResponse);

                var externalResponse = converteResponseMsg.ToString();
                // maskedCardNo is recomputed only if it is still blank. After the log string is
                // masked, transaction.PAN itself is overwritten with the masked value.
                // requestParameter.PAN is a separate property and stays unchanged.
                if (!string.IsNullOrWhiteSpace(transaction.PAN))
                {
                    if (string.IsNullOrWhiteSpace(maskedCardNo))
                    {
                        maskedCardNo = transaction.PAN.MaskCard();
                    }
                    externalResponse = externalResponse.Replace(transaction.PAN, maskedCardNo);
                    transaction.PAN = maskedCardNo;
                }
                this.ExternalResponse = externalResponse;

                // Copied from the external message so the reject check below can see the host's
                // routing decision.
                transactionResponse.RoutingResult = converteResponseMsg.RoutingResult;
            }

            // A Reject from the host ends the flow with the general error message before any
            // format-specific parsing.
            if (transactionResponse == null || transactionResponse.RoutingResult == RoutingResult.Reject)
            {
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                responseParameter.Success = false;
                return;
            }

            if (dstHost.MessageFormat == MessageFormat.MPGS)
            {
                // The MPGS branch depends on the main reply being an MPGSRes, because this direct
                // cast throws on any other type.
                var mpgsResponse = (MPGSRes)converteResponseMsg;
                // A result of "ERROR" in any letter case, or a missing 3DSecure block, is treated
                // as a general failure.
                if ("ERROR".Equals(mpgsResponse.result, StringComparison.InvariantCultureIgnoreCase) || mpgsResponse._3DSecure == null)
                {
                    responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                    responseParameter.Success = false;
                    return;
                }
                // Only "Y" or "N" in any case may continue. Any other value, including blank,
                // becomes a failure whose message is looked up from that raw value.
                if (string.IsNullOrWhiteSpace(mpgsResponse._3DSecure.veResEnrolled) || (!mpgsResponse._3DSecure.veResEnrolled.Equals("Y", StringComparison.InvariantCultureIgnoreCase)
                    && !mpgsResponse._3DSecure.veResEnrolled.Equals("N", StringComparison.InvariantCultureIgnoreCase)))
                {
                    responseParameter.Message = PaymentCodesHelper.GetVerStatusDescription(mpgsResponse._3DSecure.veResEnrolled);
                    responseParameter.Success = false;
                    return;
                }
                // Successful MPGS replies pass the adapter's fields through. TermUrl echoes the
                // caller's ResponseUrl, and SessionId comes from the reply when present.
                responseParameter.MD = transactionResponse.MD;
                responseParameter.PaReq = transactionResponse.PaReq;
                responseParameter.AcsUrl = transactionResponse.AcsUrl;
                responseParameter.GateRecommendation = transactionResponse.ResponseProceed;
                responseParameter.TermUrl = requestParameter.ResponseUrl;
                responseParameter.Message = transactionResponse.Message;
                responseParameter.SessionId = mpgsResponse.session?.id;

                // Unlike the check above, this comparison is case-sensitive. A reply with "y"
                // therefore passes that check but leaves CheckStatus false, while Success still
                // ends true.
                if (mpgsResponse._3DSecure.veResEnrolled == "Y" && !string.IsNullOrWhiteSpace(transactionResponse.AcsUrl)
                    && "PROCEED".Equals(transactionResponse.ResponseProceed, StringComparison.InvariantCultureIgnoreCase))
                {
                    responseParameter.CheckStatus = true;
                }
            }
            else if (dstHost.MessageFormat == MessageFormat.CyberSource)
            {
                // Setup mode mirrors the choice made on the adapter. The reply is parsed as
                // SetupPayerAuthRes instead of an enrollment result.
                if (string.IsNullOrWhiteSpace(requestParameter.Setup3DSToken) && merchantChannel.CyberSourceAccountId.FirstOrDefault(s => s.HostRefId == dstHost.HostRefId)?.Is3ds2 == true)
                {
                    SetupPayerAuthRes setupPayerAuthRes = null;
                    // A direct cast throws when the reply is another type. A null reply stays null
                    // and falls to the general-error branch.
                    CyberSourceRes cyberSourceRes = (CyberSourceRes)converteResponseMsg;
                    if (converteResponseMsg != null && cyberSourceRes != null && !string.IsNullOrWhiteSpace(cyberSourceRes.Response))
                    {
                        setupPayerAuthRes = JsonConvert.DeserializeObject<SetupPayerAuthRes>(cyberSourceRes.Response);

                        // Only status exactly "COMPLETED" with authentication information present
                        // is accepted.
                        if (setupPayerAuthRes == null || setupPayerAuthRes.consumerAuthenticationInformation == null || setupPayerAuthRes.status != "COMPLETED")
                        {
                            responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                            responseParameter.Success = false;
                            return;
                        }
                        // In setup mode, the device data collection URL is returned in AcsUrl, the
                        // access token in PaReq and the reference id in
                        // authenticationTransactionId.
                        responseParameter.AcsUrl = setupPayerAuthRes.consumerAuthenticationInformation.deviceDataCollectionUrl;
                        responseParameter.PaReq = setupPayerAuthRes.consumerAuthenticationInformation.accessToken;
                        responseParameter.authenticationTransactionId = setupPayerAuthRes.consumerAuthenticationInformation.referenceId;
                        responseParameter.CheckStatus = true;
                    }
                    else
                    {
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                        responseParameter.Success = false;
                        return;
                    }
                }
                else
                {
                    // Check mode: the enrollment reply fields are copied to the response and then
                    // matched against two rule sets. One decides that a challenge is needed; the
                    // other decides that the reply may still continue.
                    CheckEnrollmentRes checkEnrollmentRes = null;
                    string proofXML = null;
                    CyberSourceRes cyberSourceRes = (CyberSourceRes)converteResponseMsg;
                    if (converteResponseMsg != null)
                    {
                        if (cyberSourceRes != null && !string.IsNullOrWhiteSpace(cyberSourceRes.Response))
                        {
                            // A reply that parses to null, or that lacks
                            // consumerAuthenticationInformation, ends with the general error.
                            checkEnrollmentRes = JsonConvert.DeserializeObject<CheckEnrollmentRes>(cyberSourceRes.Response);
                            if (checkEnrollmentRes == null || checkEnrollmentRes.consumerAuthenticationInformation == null)
                            {
                                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                                responseParameter.Success = false;
                                return;
                            }
                            responseParameter.AcsUrl = checkEnrollmentRes.consumerAuthenticationInformation.acsUrl;
                            responseParameter.PaReq = checkEnrollmentRes.consumerAuthenticationInformation.pareq;
                            responseParameter.authenticationTransactionId = checkEnrollmentRes.consumerAuthenticationInformation.authenticationTransactionId;
                            responseParameter.token = checkEnrollmentRes.consumerAuthenticationInformation.token;
                            responseParameter.veresEnrolled = checkEnrollmentRes.consumerAuthenticationInformation.veresEnrolled;
                            responseParameter.ThreeDSECI = checkEnrollmentRes.consumerAuthenticationInformation.eci;
                            responseParameter.cavv = checkEnrollmentRes.consumerAuthenticationInformation.cavv;
                            responseParameter.ucafAuthenticationData = checkEnrollmentRes.consumerAuthenticationInformation.ucafAuthenticationData;
                            responseParameter.xid = checkEnrollmentRes.consumerAuthenticationInformation.xid;
                            responseParameter.directoryServerTransactionId = checkEnrollmentRes.consumerAuthenticationInformation.directoryServerTransactionId;
                            responseParameter.ecommerceIndicator = checkEnrollmentRes.consumerAuthenticationInformation.ecommerceIndicator;
                            responseParameter.cavvAlgorithm = checkEnrollmentRes.consumerAuthenticationInformation.cavvAlgorithm;
                            responseParameter.paresStatus = checkEnrollmentRes.consumerAuthenticationInformation.paresStatus;
                            responseParameter.specificationVersion = checkEnrollmentRes.consumerAuthenticationInformation.specificationVersion;
                            responseParameter.ucafCollectionIndicator = checkEnrollmentRes.consumerAuthenticationInformation.ucafCollectionIndicator;
                            // proofXML is kept locally because the rules below test it, but it is
                            // not copied to the response.
                            proofXML = checkEnrollmentRes.consumerAuthenticationInformation.proofXML;
                            // The major version is taken from the first character. For example,
                            // "1.0.2" gives true and "2.1.0" gives false; when the version is
                            // blank, IsVersionOne is not assigned here.
                            if (!String.IsNullOrWhiteSpace(responseParameter.specificationVersion))
                                responseParameter.IsVersionOne = responseParameter.specificationVersion.Substring(0, 1) == "1";
                        }
                        else
                        {
                            responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                            responseParameter.Success = false;
                            return;
                        }
                    }
                    // Tested on requestParameter.PAN, which the earlier masking did not touch
                    // because only transaction.PAN was overwritten.
                    var isMasterCard = requestParameter.PAN.IsMasterCard();
                    bool authenticationFail = false;
                    // This flag is computed independently of Setup3DSToken, so the version rule
                    // below compares the reply version with the account setting alone.
                    var is3ds2 = merchantChannel.CyberSourceAccountId.FirstOrDefault(s => s.HostRefId == dstHost.HostRefId)?.Is3ds2 == true;
                    // Because && binds tighter than ||, there are two alternatives. The first is
                    // version one with PaReq, enrolled "Y", xid, proofXML and AcsUrl all present.
                    // The second is version two on an Is3ds2 account, or version one on a
                    // non-Is3ds2 account, with PaReq, "Y" and AcsUrl present and xid, proofXML,
                    // paresStatus and ECI all blank. The single & only joins two plain booleans,
                    // so it gives the same result as &&.
                    if (responseParameter.IsVersionOne == true && !string.IsNullOrWhiteSpace(responseParameter.PaReq) && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y"
                        && !string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(proofXML) && !string.IsNullOrWhiteSpace(responseParameter.AcsUrl)
                       || (((responseParameter.IsVersionOne == false & is3ds2) || (responseParameter.IsVersionOne == true && !is3ds2))
                        && (!string.IsNullOrWhiteSpace(responseParameter.PaReq) && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y"
                        && string.IsNullOrWhiteSpace(responseParameter.xid) && string.IsNullOrWhiteSpace(proofXML) && !string.IsNullOrWhiteSpace(responseParameter.AcsUrl) && string.IsNullOrWhiteSpace(responseParameter.paresStatus)
                        && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI))))
                    {
                        // Marks that ACS data was returned, so execution continues to Success true
                        // with AcsUrl and PaReq filled.
                        responseParameter.CheckStatus = true;
                    }

                    // The second rule set runs only when no challenge was detected.
                    if (!responseParameter.CheckStatus)
                    {
                        // Each alternative requires an exact combination of version, IsMasterCard,
                        // veresEnrolled, cavv, ECI, paresStatus and ecommerceIndicator, plus xid,
                        // proofXML or ucaf fields in some cases. For example, version two, not
                        // IsMasterCard, "Y", a cavv, ECI "05", paresStatus "Y" and "vbv" matches.
                        if (((responseParameter.IsVersionOne == true && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && !string.IsNullOrWhiteSpace(responseParameter.cavv) && !string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && responseParameter.ThreeDSECI == "06" && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "A" && responseParameter.ecommerceIndicator == "vbv_attempted" && !string.IsNullOrWhiteSpace(proofXML))
                            || (responseParameter.IsVersionOne == true && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "U" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet" && !string.IsNullOrWhiteSpace(proofXML))
                            || (responseParameter.IsVersionOne == true && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "A" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "spa" && !string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(proofXML) && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData) && !string.IsNullOrWhiteSpace(responseParameter.ucafCollectionIndicator))
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && !string.IsNullOrWhiteSpace(responseParameter.cavv) && !string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && responseParameter.ThreeDSECI == "05" && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "Y" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "vbv")
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && !string.IsNullOrWhiteSpace(responseParameter.cavv) && !string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && responseParameter.ThreeDSECI == "06" && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "A" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "vbv_attempted")
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && !string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && responseParameter.ThreeDSECI == "07" && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "U" && (responseParameter.ecommerceIndicator == "internet" || responseParameter.ecommerceIndicator == "vbv_failure"))
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "U" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && string.IsNullOrWhiteSpace(responseParameter.paresStatus) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && (responseParameter.ecommerceIndicator == "internet" || responseParameter.ecommerceIndicator == "vbv_failure"))
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "B" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && string.IsNullOrWhiteSpace(responseParameter.paresStatus) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet")
                            || (responseParameter.IsVersionOne == false && !isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && !string.IsNullOrWhiteSpace(responseParameter.cavv) && !string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && responseParameter.ThreeDSECI == "05" && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "Y" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "vbv")
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "Y" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "spa" && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "A" && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "spa" && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "U" && string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet" && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "U" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && string.IsNullOrWhiteSpace(responseParameter.paresStatus) && string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet" && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "B" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && string.IsNullOrWhiteSpace(responseParameter.paresStatus) && string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet" && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "Y" && string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "spa" && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)))
                            || (responseParameter.IsVersionOne == false && isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.veresEnrolled) && responseParameter.veresEnrolled == "Y" && string.IsNullOrWhiteSpace(responseParameter.cavv) && string.IsNullOrWhiteSpace(responseParameter.ThreeDSECI) && !string.IsNullOrWhiteSpace(responseParameter.paresStatus) && responseParameter.paresStatus == "U" && string.IsNullOrWhiteSpace(responseParameter.xid) && !string.IsNullOrWhiteSpace(responseParameter.ecommerceIndicator) && responseParameter.ecommerceIndicator == "internet" && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)))
                        {
                            // This flag only gates the return below. When it is true, the method
                            // skips the AuthenticationFailed exit and ends with Success true and
                            // CheckStatus false.
                            authenticationFail = true;
                        }
                    }

                    // A reply matching neither rule set is reported with the AuthenticationFailed
                    // message.
                    if (!authenticationFail && !responseParameter.CheckStatus)
                    {
                        responseParameter.Message = ErrorMessages.AuthenticationFailed;
                        responseParameter.Success = false;
                        return;
                    }
                }
            }
            else if (dstHost.MessageFormat == MessageFormat.EPG)
            {
                // The EPG reply text is parsed as a RegistrationRes, and the reply must be an
                // EPGRes for this cast.
                RegistrationRes registrationRes = JsonConvert.DeserializeObject<RegistrationRes>(((EPGRes)converteResponseMsg).Response);
                // Only ResponseCode exactly "0" counts as success. On failure, the host's
                // ResponseDescription replaces the general error message when it is non-blank.
                if (registrationRes == null || registrationRes.Transaction == null || string.IsNullOrWhiteSpace(registrationRes.Transaction.ResponseCode) || registrationRes.Transaction.ResponseCode != "0")
                {
                    var message = GetErrorMessage(ErrorMessagesEnum.GeneralError);
                    if (registrationRes != null && registrationRes.Transaction != null && !string.IsNullOrWhiteSpace(registrationRes.Transaction.ResponseDescription))
                    {
                        message = registrationRes.Transaction.ResponseDescription;
                    }
                    responseParameter.Message = message;
                    responseParameter.Success = false;
                    return;
                }
                // For EPG, the payment page is returned in AcsUrl and the host transaction id in
                // MD.
                responseParameter.CheckStatus = true;
                responseParameter.AcsUrl = registrationRes.Transaction.PaymentPage;
                responseParameter.MD = registrationRes.Transaction.TransactionID;
            }

            // Also reached for host formats with no branch above, in which case only the Reject
            // check has been applied.
            responseParameter.Success = true;

        }

        /// <summary>
        /// Picks the channel account whose HostRefId matches and decrypts its merchant id, key id
        /// and secret key. The transaction type follows the same setup-versus-check test the
        /// adapter used: SetupPayerAuthentication when the account has Is3ds2 and no Setup3DSToken
        /// was given, otherwise Check_3DS.
        /// </summary>
        private CybersourceConfigurations FillCyberSourceConfiguration(T requestParameter, int hostRefId)
        {
            CybersourceConfigurations config = new CybersourceConfigurations();
            CyberSourceAccountVM cybersourcAcc = new CyberSourceAccountVM();
            if (merchantChannel.CyberSourceAccountId.Any())
            {
                cybersourcAcc = merchantChannel.CyberSourceAccountId.FirstOrDefault(s => s.HostRefId == hostRefId);
                if (cybersourcAcc != null)
                {
                    config.CyberMerchantId = RC4DataEncryption.DecryptData(cybersourcAcc.MerchantId);
                    config.CyberSourceKeyId = RC4DataEncryption.DecryptData(cybersourcAcc.KeyId);
                    config.CyberSourceSecretKey = RC4DataEncryption.DecryptData(cybersourcAcc.SecretKey);
                }
            }
            config.IsWebRequest = true;
            config.TxnTypeId = cybersourcAcc.Is3ds2 && string.IsNullOrWhiteSpace(requestParameter.Setup3DSToken) ? Common.Constants.CyberSourceConstants.TrasnactionType.SetupPayerAuthentication : Common.Constants.CyberSourceConstants.TrasnactionType.Check_3DS;

            return config;
        }
        /// <summary>
        /// Loads the EPG account by the channel's id. Customer, user name and certificate content
        /// are copied as stored, while the password and certificate password are decrypted only
        /// when non-blank and otherwise keep the config defaults. The type is always Register.
        /// </summary>
        private EPGConfigurations FillEPGConfiguration()
        {
            var config = new EPGConfigurations();
            if (merchantChannel.EPGAccountId.HasValue)
            {
                var EPGAccount = EPGAccountDBHelper.GetEPGAccount(merchantChannel.EPGAccountId.GetValueOrDefault());
                if (EPGAccount != null)
                {
                    config.Customer = EPGAccount.Customer;
                    if (!string.IsNullOrWhiteSpace(EPGAccount.Password))
                    {
                        config.Password = RC4DataEncryption.DecryptData(EPGAccount.Password);
                    }
                    config.UserName = EPGAccount.UserName;
                    config.SSLCertContent = EPGAccount.SSLCertContent;
                    if (!string.IsNullOrWhiteSpace(EPGAccount.SSLCertPassword))
                    {
                        config.SSLCertPassword = RC4DataEncryption.DecryptData(EPGAccount.SSLCertPassword);
                    }
                }
            }

            config.IsWebRequest = true;
            config.EPGTransactionType = Common.Constants.EPGConstants.TrasnactionType.Register;
            return config;
        }
        /// <summary>
        /// Sorts the pairs by key with the default string comparer and joins those with non-blank
        /// values as key=value separated by "&amp;". For example, {b:"2", a:"1", c:" "} gives
        /// "a=1&amp;b=2". A null dictionary gives an empty string, and values are not URL-encoded.
        /// </summary>
        private string ComposeData(Dictionary<string, string> requestParameters)
        {
            if (requestParameters == null)
                return string.Empty;

            string data = string.Empty;
            requestParameters = requestParameters.OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
            foreach (KeyValuePair<string, string> param in requestParameters)
            {
                if (param.Value != null && !string.IsNullOrWhiteSpace(param.Value))
                {
                    data += string.Format("{0}={1}&", param.Key, param.Value);
                }
            }

            // Trim removes the trailing separator left by the loop, as well as any "&" at either
            // end of the joined text.
            return data.Trim('&');
        }
        /// <summary>
        /// Finds the MPGS account by the channel's MerchantRefIdForSupportServices, the merchant's
        /// BankId (0 when null) and the host's HostRefId, and throws MPGSNotExist when none is
        /// found. It decrypts the name, URL, user and password. The Check_3DS type set here is
        /// overridden by ExecuteInternal for the session call and restored after it.
        /// </summary>
        private MPGSConfigurations ComposeMPGSConfg(ExecuteTransactionReq transaction, Merchant requestMerchant, HostsCommunicatorWithVariables dstHost)
        {
            MPGSAccountVM mpgs = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefIdTxn(merchantChannel.MerchantRefIdForSupportServices,
                requestMerchant.BankId.GetValueOrDefault(), dstHost.HostRefId);
            if (mpgs == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.MPGSNotExist);
            }
            MPGSConfigurations config = new MPGSConfigurations
            {
                MerchantName = RC4DataEncryption.DecryptData(mpgs.MerchantName),
                URL = RC4DataEncryption.DecryptData(mpgs.URL),
                MPGSUser = RC4DataEncryption.DecryptData(mpgs.UserName),
                MPGSPass = RC4DataEncryption.DecryptData(mpgs.Password),
                IsWebRequest = true,
                TrxnType = MPGSConstants.TransactionType.Check_3DS,
                IsSubMerchant = mpgs.IsSubMerchant
            };
            return config;
        }

        /// <summary>
        /// The PAN on the shared request object is replaced only for the duration of serialization
        /// and then restored, so later steps still see the real PAN while the log gets the masked
        /// one.
        /// </summary>
        protected override string GetRequestForLog(T requestParameter)
        {
            string maskedPan = string.Empty;
            string PAN = requestParameter.PAN;
            if (!string.IsNullOrEmpty(requestParameter.PAN))
            {
                maskedPan = requestParameter.PAN.MaskCard();
                requestParameter.PAN = maskedPan;
            }
            string request = JsonConvert.SerializeObject(requestParameter);
            requestParameter.PAN = PAN;
            return request;
        }
    }
}
