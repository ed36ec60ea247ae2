/*
 * Checks the 3-D Secure result of a card payment. ExecuteInternal copies the request into an
 * ExecuteTransactionReq and resolves a gateway host, first by explicit id and then by GatewayId. A
 * MessagesAdapter builds the external request, which is logged with the PAN and security code
 * masked and sent with MPGS or CyberSource credentials. The reply is converted back and judged per
 * format: MPGS by its result and PaResStatus, CyberSource by deserialized JSON checked against
 * fixed tables of indicator, ECI, status and UCAF values. The outcome goes into the response's
 * Success and Message, though some failures throw instead.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.CyberSource;
using SOLRANEX.Adapters;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Utilities;
using Newtonsoft.Json;
using System.Linq;
using SOLRANEX.Security;
using ExceptionMessages = Common.Constants.MwServerConstants;
using Framework.Manager;
namespace SOLRANEX.CubeManagement
{
    // Inherited Overloaded class for ThreeDSecure.
    public class Process3DS : Process3DS<Process3DSReq, Process3DSRes>
    {
    }
    /// <summary>
    /// Generic core so that derived request and response types can reuse the flow; T and R must
    /// extend the 3DS request and response types and need parameterless constructors.
    /// </summary>
    public class Process3DS<T, R> : Framework.Core.PayLinkOperationBase<T, R>
        where T : Process3DSReq, new()
        where R : Process3DSRes, new()
    {
        /// <summary>
        /// Masked form of the transaction PAN, set in ExecuteInternal only when a PAN is present,
        /// and used to swap the clear PAN out of the logged external request.
        /// </summary>
        public string maskedCardNo { get; set; }
        /// <summary>
        /// Builds the JSON of the incoming request for logging: it masks the PAN and security code
        /// on the request object itself, serializes it, then puts the original values back.
        /// </summary>
        protected override string GetRequestForLog(T requestParameter)
        {
            string maskCardNumb = string.Empty;
            // The clear values are kept so the request can be restored after serialization;
            // without the restore, any later use of the request object would see masked values.
            string originalPan = requestParameter.PAN;
            string originalCvv2 = requestParameter.cvv2; ;     

            if (!string.IsNullOrWhiteSpace(requestParameter.PAN))
            {
                maskCardNumb = requestParameter.PAN.MaskCard();
                requestParameter.PAN = maskCardNumb;
            }

            if (!string.IsNullOrWhiteSpace(requestParameter.cvv2))
            {
                // Masking keeps the length, so a cvv2 of "123" is logged as "XXX" and "1234" as
                // "XXXX".
                requestParameter.cvv2 = new string('X', requestParameter.cvv2.Length);
            }
            string returnMessage = JsonConvert.SerializeObject(requestParameter);
            // The returned JSON already holds the masked values, while the object itself goes back
            // to its clear PAN and cvv2.
            requestParameter.PAN = originalPan;
            requestParameter.cvv2 = originalCvv2;
            return returnMessage;
        }
        private Exception validationEx = null;

        protected override void ExecuteInternal(T requestParameter, R responseParameter)
        {
            // Maps the web request onto the transaction model the adapters use; AmountTrxn becomes
            // a string here and the STAN becomes SystemTraceNr.
            ExecuteTransactionReq transaction = new ExecuteTransactionReq
            {
                CardAcceptorTerminalID = requestParameter.TerminalId,
                CardAcceptorIDcode = requestParameter.MerchantId,
                PaRes = requestParameter.PaRes,
                ThreeDSId = requestParameter.ThreeDSId,
                GatewayId = requestParameter.GatewayId,
                PAN = requestParameter.PAN,
                DateExpiration = requestParameter.DateExpiration,
                cvv2 = requestParameter.cvv2,
                AmountTrxn = requestParameter.AmountTrxn.ToString(),
                CurrencyCodeTrxn = requestParameter.CurrencyCodeTrxn,
                SystemTraceNr = requestParameter.STAN,
                FingerPrintReference = requestParameter.FingerPrintReference,
                CardHolderName = requestParameter.CardHolderName,
                email = requestParameter.Email,
                IsWebRequest = true
            };

            HostsCommunicator host = null;

            // An explicit _3dHostId above zero takes priority and is looked up by id in the
            // factory's host list; a miss leaves host null so the fallback below applies.
            if (requestParameter._3dHostId > 0)
            {
                host = Framework.Core.MWServer.Instance.HostsFactory.HostsList.FirstOrDefault<HostsCommunicator>(x => x.HostID == requestParameter._3dHostId);
            }
            
            if (host == null)
            {
                MessageFormat? messageFormat = null;
                // With no explicit host, GatewayId picks the message format: 4 selects
                // CyberSource, 3 selects MPGS REST, and any other value leaves no format, so the
                // check below throws. Example: _3dHostId 0 and GatewayId 3 give the first host
                // whose format is MPGSRestApi.
                if (requestParameter.GatewayId == 4)
                {
                    messageFormat = MessageFormat.CyberSource;
                }
                else if (requestParameter.GatewayId == 3)
                {
                    messageFormat = MessageFormat.MPGSRestApi;
                }

                if (messageFormat != null)
                {
                    // FirstOrDefault takes the first host of that format in list order, so when
                    // several hosts share the format the earliest one is used.
                    host = Framework.Core.MWServer.Instance.HostsFactory.HostsList.FirstOrDefault<HostsCommunicator>(x => x.MessageFormat == messageFormat.Value);
                }
            }

            if (host == null)
            {
                throw new SOLRANEXSystemException(ExceptionMessages._3DSHostNotExist);
            }

            // From here the resolved host id drives the rest of the call; it is resolved again
            // through GetHost to get the object that carries the message type, the format and the
            // send method.
            transaction.HostID = host.HostID;

            var executeTransactionRes = new ExecuteTransactionRes();

            //To get the Message and MessageFormat.
            HostsCommunicatorWithVariables dstHost = Framework.Core.MWServer.Instance.HostsFactory.GetHost(transaction.HostID);
            // A null from GetHost is reported as a business exception, unlike the system exception
            // thrown when no host is resolved at all.
            if (dstHost == null)
                throw new SOLRANEXBusinessException(ExceptionMessages.HostNotExist);

            // Host and adapter share the current communication log id, which ties their log
            // entries to this operation; the merchant id uses the "0" custom format, which gives a
            // whole number without decimals or separators.
            dstHost.CommunicationLogId = this.CurrCommunicationLog;
            dstHost.MerchantId = this.requestMerchant.MerchantId.ToString("0");

            if (!string.IsNullOrEmpty(transaction.PAN))
                this.maskedCardNo = transaction.PAN.MaskCard();

            // The adapter is chosen by the host's message type and format, so the same transaction
            // is serialized differently per gateway; the flags below mark this as a web-originated
            // 3DS processing call.
            var messagesAdapter = MessagesAdapter.CreateAdapter(dstHost.MessageType, dstHost.MessageFormat);

            messagesAdapter.CommunicationLogId = this.CurrCommunicationLog;
            messagesAdapter.Host = dstHost;
            messagesAdapter.TransactionMerchant = this.requestMerchant;
            messagesAdapter.TransactionTerminal = this.requestTerminal;
            messagesAdapter.IsWebRequest = true;
            messagesAdapter.IsProcess3DS = true;
            messagesAdapter.MerchantChannel = this.merchantChannel;

            ExternalRequestBase externalRequest = null;
            ExternalResponseBase externalResponse = null;

            // The converted request object is what gets sent, and its string form serves only for
            // logging; when conversion yields null, no request text, format id or type id is
            // recorded here.
            externalRequest = messagesAdapter.ConvertToExternalRequest(transaction, dstHost.MessageFormat);
            if (externalRequest != null)
            {
                string orgRequestString = externalRequest.ToString();
                // Both checks guard Replace: string.Replace throws on an empty search string, and
                // the masked value exists only when a PAN was given.
                if (!string.IsNullOrWhiteSpace(this.maskedCardNo) && !string.IsNullOrWhiteSpace(transaction.PAN))
                {
                    orgRequestString = orgRequestString.Replace(transaction.PAN, this.maskedCardNo);
                }
                if (!string.IsNullOrWhiteSpace(transaction.cvv2))
                {
                    // The security code has a different shape in each format, so the exact
                    // fragment is rebuilt and swapped. For example, cvv2 "123" on CyberSource
                    // turns "securityCode":"123" into "securityCode":"XXX"; the default shape is a
                    // vpc_ query parameter ending in &.
                    string SecurityCodeString = "vpc_CardSecurityCode={0}&";

                    if (dstHost.MessageFormat == MessageFormat.MPGSRestApi)
                        SecurityCodeString = "\"securityCode\":{0}";
                    else if (dstHost.MessageFormat == MessageFormat.CyberSource)
                        SecurityCodeString = "\"securityCode\":\"{0}\"";

                    string orgCvv2CodeString = string.Format(SecurityCodeString, transaction.cvv2);
                    string maskCvv2CodeString = string.Format(SecurityCodeString, "XXX");

                    // Replace acts only on exact occurrences of the composed fragment, and the
                    // masked value is three X characters whatever the cvv2 length.
                    orgRequestString = orgRequestString.Replace(orgCvv2CodeString, maskCvv2CodeString);
                }

                // The stored request text is the masked one, and the format and type ids recorded
                // with it come from the destination host.
                ExternalRequest = orgRequestString;
                base.MessageFormatId = Convert.ToInt32(dstHost.MessageFormat);
                base.MessageTypeId = Convert.ToInt32(dstHost.MessageType); 
            }

            // Only MPGS REST and CyberSource hosts get extra configuration; for any other format
            // SendMessage receives null.
            AdditionalConfigurations additionalConfig = null;
            if (dstHost.MessageFormat == MessageFormat.MPGSRestApi)
            {
                // MPGS needs at least one MPGS account on the merchant channel; a null or empty
                // list stops the call before anything is sent.
                if (merchantChannel.MPGSAccountId == null || !merchantChannel.MPGSAccountId.Any())
                {
                    throw new SOLRANEXBusinessException(ExceptionMessages.MPGSNotExist);
                }
                additionalConfig = ComposeMPGSConfg(transaction, host.HostID);
            }
            else if (dstHost.MessageFormat == MessageFormat.CyberSource)
            {
                // CyberSource likewise needs at least one account on the channel;
                // FillCyberSourceConfiguration then picks the account to use by host reference.
                if (!merchantChannel.CyberSourceAccountId.Any())
                {
                    throw new SOLRANEXBusinessException(ExceptionMessages.CyberSourceNotExist);
                }

                additionalConfig = this.FillCyberSourceConfiguration(host);
            }

            // The request goes out here with the format-specific configuration; any reply is
            // converted into executeTransactionRes by the same adapter that built the request.
            externalResponse = dstHost.SendMessage(externalRequest, additionalConfig);

            if (externalResponse != null)
            {
                messagesAdapter.ConvertFromExternalResponse(externalResponse, executeTransactionRes);
                this.ExternalResponse = externalResponse.ToString();
                // RoutingResult is copied from the raw response because the failure check below
                // reads it from executeTransactionRes.
                executeTransactionRes.RoutingResult = externalResponse.RoutingResult;
            }

            // A Failed routing result ends the call with the generic send error, returned through
            // the response rather than thrown.
            if (executeTransactionRes == null || executeTransactionRes.RoutingResult == RoutingResult.Failed)
            {
                responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.SendMessageError);
                responseParameter.Success = false;
            }
            else
            {
                // Once routing has not failed, each format applies its own rules on whether the
                // cardholder was authenticated.
                if (dstHost.MessageFormat == MessageFormat.MPGSRestApi)
                {
                    // The cast relies on an MPGS REST host answering with an MPGSRes.
                    Common.Message.IntegrationMessages.MPGS.MPGSRes mpgsResp = (Common.Message.IntegrationMessages.MPGS.MPGSRes)externalResponse;
                    // An ERROR result, compared case-insensitively, or a missing 3-D Secure block
                    // counts as a send error.
                    if ("ERROR".Equals(mpgsResp.result, StringComparison.InvariantCultureIgnoreCase) || mpgsResp._3DSecure == null)
                    {
                        responseParameter.Message = GetErrorMessage(ErrorMessagesEnum.SendMessageError);
                        responseParameter.Success = false;
                        return;
                    }
                    // Outside the Dev environment, merchants flagged IsDeclineNot3DS get an
                    // exception for any present PaResStatus other than Y. Example: status A throws
                    // here for such a merchant even though the next check accepts A; in Dev, or
                    // for other merchants, A passes.
                    if (!string.IsNullOrWhiteSpace(executeTransactionRes.PaResStatus) && !executeTransactionRes.PaResStatus.Equals("Y", StringComparison.InvariantCultureIgnoreCase) && Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName != EnvironmentName.Dev.ToString() && requestMerchant.IsDeclineNot3DS)
                    {
                        throw new SOLRANEXSystemException("Cardholder Authentication failed");
                    }
                    // Only Y and A are accepted; an empty status or any other letter fails, with a
                    // message described from the status itself.
                    if (string.IsNullOrWhiteSpace(executeTransactionRes.PaResStatus) || (!(executeTransactionRes.PaResStatus.Equals("Y", StringComparison.InvariantCultureIgnoreCase) || executeTransactionRes.PaResStatus.Equals("A", StringComparison.InvariantCultureIgnoreCase))))
                    {
                        responseParameter.Message = executeTransactionRes.PaResStatus.GetVerStatusDescription();
                        responseParameter.Success = false;
                        return;
                    }
                    else
                    {
                        // On acceptance, the authentication values from the converted response are
                        // returned to the caller.
                        responseParameter.AcsEci = executeTransactionRes.AcsEci;
                        responseParameter.Xid = executeTransactionRes.Xid;
                        responseParameter.AuthenticationToken = executeTransactionRes.AuthenticationToken;
                        responseParameter.PaResStatus = executeTransactionRes.PaResStatus;
                        responseParameter.VeResEnrolled = executeTransactionRes.VeResEnrolled;

                        // Status carries the adapter's ResponseProceed value and Message carries
                        // its message text.
                        responseParameter.Status = executeTransactionRes.ResponseProceed;
                        responseParameter.Message = executeTransactionRes.Message;
                    }
                }
                else if (dstHost.MessageFormat == MessageFormat.CyberSource)
                {

                    ValidateAuthenticationRes _3DValidationRsp = null;
                    CyberSourceRes cybersourceRes = (CyberSourceRes)externalResponse; // string message that contain all details about HTTP respomse from Cybersource server
                    //de-serialize the HTTP response to model based in its JSON fields
                    if (cybersourceRes != null && !string.IsNullOrWhiteSpace(cybersourceRes.Response))
                    {
                        // The CyberSource body is raw JSON held in Response and is deserialized
                        // only when non-blank; otherwise _3DValidationRsp stays null and the call
                        // fails as unauthenticated below.
                        _3DValidationRsp = JsonConvert.DeserializeObject<ValidateAuthenticationRes>(cybersourceRes.Response);
                    }

                    if (_3DValidationRsp != null)
                    {
                        // Status is echoed to the caller whenever the JSON was parsed, including
                        // on the failure paths below.
                        responseParameter.Status = _3DValidationRsp.status;
                    }

                    //3D's lookup done successfully
                    if (_3DValidationRsp != null && !string.IsNullOrWhiteSpace(_3DValidationRsp.status) && _3DValidationRsp.status == "AUTHENTICATION_SUCCESSFUL"
                        && _3DValidationRsp.consumerAuthenticationInformation != null)
                    {
                        // The card brand decides both which ECI field is used and which rule rows
                        // apply below.
                        bool isMasterCard = requestParameter.PAN.IsMasterCard();
                        responseParameter.PaResStatus = _3DValidationRsp.consumerAuthenticationInformation.paresStatus;
                        responseParameter.ucafAuthenticationData = _3DValidationRsp.consumerAuthenticationInformation.ucafAuthenticationData;
                        responseParameter.ThreeDScavv = _3DValidationRsp.consumerAuthenticationInformation.cavv;
                        responseParameter.cavvAlgorithm = _3DValidationRsp.consumerAuthenticationInformation.cavvAlgorithm;
                        responseParameter.VeResEnrolled = _3DValidationRsp.consumerAuthenticationInformation.veresEnrolled;
                        responseParameter.AcsEci = isMasterCard ? _3DValidationRsp.consumerAuthenticationInformation.eciRaw // 3DS2 in case if the transaction is MasterCard, VisaECi is optional
                                                                                                                            : _3DValidationRsp.consumerAuthenticationInformation.eci; // eci of 3DS1 or VisaECi for 3DS2 for non master cards
                        responseParameter.Xid = _3DValidationRsp.consumerAuthenticationInformation.xid;
                        responseParameter.indicator = _3DValidationRsp.consumerAuthenticationInformation.indicator;
                        responseParameter.specificationVersion = _3DValidationRsp.consumerAuthenticationInformation.specificationVersion;
                        responseParameter.ucafCollectionIndicator = _3DValidationRsp.consumerAuthenticationInformation.ucafCollectionIndicator;
                        responseParameter.directoryServerTransactionId = _3DValidationRsp.consumerAuthenticationInformation.directoryServerTransactionId;

                        // is3DS2 is true only when specificationVersion begins with the character
                        // 1, and a blank version leaves it false. Example: "1.0.2" gives true,
                        // "2.1.0" gives false.
                        bool is3DS2 = false;
                        if (!string.IsNullOrWhiteSpace(responseParameter.specificationVersion))
                        {
                            is3DS2 = responseParameter.specificationVersion.Substring(0, 1) == "1";
                        }

                        bool validationOK = false;

                        // The first rule table applies only when the returned Xid equals the
                        // request's ThreeDSXId and is3DS2 is true. If both hold but no row
                        // matches, the second table is not tried and the call fails.
                        if (responseParameter.Xid == requestParameter.ThreeDSXId && is3DS2)
                        {
                            ///////3DSecure, Sales Recording 3DS (Tri-Secure) / ThreeDS2.0 /////////3d1
                            if ((!isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.ThreeDScavv)
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "vbv"
                                && !string.IsNullOrWhiteSpace(responseParameter.AcsEci) && responseParameter.AcsEci == "05"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "Y")
                                /////3D1 success and charge back comes
                                || (!isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.ThreeDScavv)
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "vbv_attempted"
                                && !string.IsNullOrWhiteSpace(responseParameter.AcsEci) && responseParameter.AcsEci == "06"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "A")
                                ////////////3DS doesn't function-- in this case iregardles of amount, liabilty shifting exp
                                || (!isMasterCard && string.IsNullOrWhiteSpace(responseParameter.ThreeDScavv)
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "internet"
                                && !string.IsNullOrWhiteSpace(responseParameter.AcsEci) && responseParameter.AcsEci == "07"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "U")
                                /////////3DS2 -SPA (Byt)
                                || (isMasterCard
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "spa"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "Y"
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafCollectionIndicator) && responseParameter.ucafCollectionIndicator == "2")
                                ///////////3DS2 - stand for attempted
                                || (isMasterCard
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "spa"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "A"
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafCollectionIndicator) && responseParameter.ucafCollectionIndicator == "1")
                                ///////////3DS2 In case of 3DS2 Cards doesn't join vbvssl
                                || (isMasterCard
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "internet"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "U"
                                && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafCollectionIndicator) && responseParameter.ucafCollectionIndicator == "0"))
                            {
                                // Every row compares exact, case-sensitive strings, so for example
                                // an ECI of "5" instead of "05", or an indicator of "VBV", does
                                // not match.
                                validationOK = true;
                            }
                        }
                        else if(!validationOK)
                        {
                            // Reached when the Xid differs or is3DS2 is false; the merchant's
                            // CyberSource account is matched by the host's reference id, and a
                            // missing account counts as not 3ds2.
                            bool is3ds2Account = merchantChannel.CyberSourceAccountId.FirstOrDefault<CyberSourceAccountVM>(s => s.HostRefId == dstHost.HostRefId)?.Is3ds2 ?? false;
                            
                            
                            // The second table is checked only when is3DS2 and the account's
                            // Is3ds2 flag disagree. Example: is3DS2 false with a 3ds2 account is
                            // checked, while both false leaves validationOK false and the call
                            // fails.
                            if ((!is3DS2 && is3ds2Account) ||
                                (is3DS2 && !is3ds2Account))
                            {
                                // Compared with the first table, this one ignores the UCAF
                                // collection indicator for MasterCard, accepts vbv_failure beside
                                // internet in the ECI 07 row, and has no row for ECI 06 with
                                // status A.
                                if ((!isMasterCard && !string.IsNullOrWhiteSpace(responseParameter.ThreeDScavv)
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "vbv"
                                && !string.IsNullOrWhiteSpace(responseParameter.AcsEci) && responseParameter.AcsEci == "05"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "Y")
                                || (!isMasterCard && string.IsNullOrWhiteSpace(responseParameter.ThreeDScavv)
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && (responseParameter.indicator == "internet" || responseParameter.indicator == "vbv_failure")
                                && !string.IsNullOrWhiteSpace(responseParameter.AcsEci) && responseParameter.AcsEci == "07"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "U")
                                || (isMasterCard
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "spa"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "Y"
                                && !string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)) ||
                                (isMasterCard
                                && !string.IsNullOrWhiteSpace(responseParameter.indicator) && responseParameter.indicator == "internet"
                                && !string.IsNullOrWhiteSpace(responseParameter.PaResStatus) && responseParameter.PaResStatus == "U"
                                && string.IsNullOrWhiteSpace(responseParameter.ucafAuthenticationData)))
                                {
                                    validationOK = true;
                                }
                            }
                        }

                        // Any combination not accepted above is reported as an authentication
                        // failure through the response, not as an exception.
                        if (!validationOK)
                        {
                            responseParameter.Message = Common.Constants.Resources.ErrorMessages.AuthenticationFailed;
                            responseParameter.Success = false;
                            return;
                        }
                    }
                    else
                    {
                        // A blank body, a status other than AUTHENTICATION_SUCCESSFUL, or a null
                        // consumerAuthenticationInformation all end here.
                        responseParameter.Message = Common.Constants.Resources.ErrorMessages.AuthenticationFailed;
                        responseParameter.Success = false;
                        return;
                    }
                }

                // Reached after an accepted MPGS or CyberSource result, and also for any other
                // message format once routing has not failed, since those formats get no further
                // checks.
                responseParameter.Success = true;
            }
        }

        /// <summary>
        /// Builds MPGS settings for the chosen host: the merchant's MPGS account is fetched by the
        /// channel's reference id, the merchant's bank id and the host's reference id, and its
        /// stored fields are decrypted.
        /// </summary>
        private MPGSConfigurations ComposeMPGSConfg(ExecuteTransactionReq transaction, int hostId)
        {
            // The host is looked up again by id; if it is not found, the empty MPGSAccount created
            // below is used as is.
            HostsCommunicator hostCommnicator = Framework.Core.MWServer.Instance.HostsFactory.HostsList.FirstOrDefault<HostsCommunicator>(x => x.HostID == hostId);

            MPGSAccount _mpgsAccount = new MPGSAccount();

            if (hostCommnicator != null)
            {
                // A missing BankId is passed as 0 through GetValueOrDefault.
                _mpgsAccount = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefIdTxn(merchantChannel.MerchantRefIdForSupportServices, requestMerchant.BankId.GetValueOrDefault(), hostCommnicator.HostRefId);
            }

            // Besides the decrypted credentials, the configuration carries the 3DS id from the
            // transaction and marks the call as a ProcessAcs transaction.
            MPGSConfigurations mpgsConfiguration = new MPGSConfigurations()
            {
                MerchantName = RC4DataEncryption.DecryptData(_mpgsAccount.MerchantName),
                URL = RC4DataEncryption.DecryptData(_mpgsAccount.URL),
                MPGSUser = RC4DataEncryption.DecryptData(_mpgsAccount.UserName),
                MPGSPass = RC4DataEncryption.DecryptData(_mpgsAccount.Password),
                _3DSecureId = transaction.ThreeDSId,
                IsWebRequest = true,
                TrxnType = MPGSConstants.TransactionType.ProcessAcs,
                IsSubMerchant = _mpgsAccount.IsSubMerchant
            };

            return mpgsConfiguration;
        }

        /// <summary>
        /// Builds CyberSource settings from the channel account whose HostRefId matches the given
        /// host. With no match, the merchant id and key fields stay unset, while the web flag and
        /// Authentication type are still filled in.
        /// </summary>
        private CybersourceConfigurations FillCyberSourceConfiguration(HostsCommunicator _3dsHost)
        {
            CybersourceConfigurations cybersourceConfiguration = new CybersourceConfigurations();

            if (merchantChannel.CyberSourceAccountId.Any())
            {
                CyberSourceAccountVM _cyberAccount = merchantChannel.CyberSourceAccountId.FirstOrDefault<CyberSourceAccountVM>(s => s.HostRefId == _3dsHost.HostRefId);

                if (_cyberAccount != null)
                {
                    cybersourceConfiguration.CyberMerchantId = RC4DataEncryption.DecryptData(_cyberAccount.MerchantId);
                    cybersourceConfiguration.CyberSourceKeyId = RC4DataEncryption.DecryptData(_cyberAccount.KeyId);
                    cybersourceConfiguration.CyberSourceSecretKey = RC4DataEncryption.DecryptData(_cyberAccount.SecretKey);
                }
            }


            cybersourceConfiguration.IsWebRequest = true;
            cybersourceConfiguration.TxnTypeId = CyberSourceConstants.TrasnactionType.Authentication;

            return cybersourceConfiguration;
        }
    }
}
