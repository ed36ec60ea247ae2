/*
 * Sends payment requests to an MPGS gateway over its REST API and turns the JSON replies into
 * MPGSRes objects. SendMessage reads the transaction type and flags from an MPGSConfigurations
 * object and picks one of the Send methods. Each Send method builds a URL from the configured
 * host, the version constant, the merchant and the order or transaction ids, issues one PUT or
 * POST with HTTP basic credentials, and deserializes the reply body. For card-present
 * authorizations, the POS entry mode decides whether a keyed, chip or swipe capture follows a
 * successful authorization. The configuration object is changed in between, so that the capture
 * targets a new transaction id. Request and response texts are left in inherited properties for
 * the caller to record.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using Common.Message.IntegrationMessages;
using Framework.Manager;
using SOLRANEX.Utilities;
using SOLRANEX.DBHelper;
using Common.Message;
using Common.Constants;
using SOLRANEX.Security;
using Newtonsoft.Json;
using RestSharp;
using Common.Exceptions;
using Common.Message.IntegrationMessages.MPGS;
namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// No connection is kept open: every Send method creates its own RestClient. The instance state
    /// touched here is plainPAN, hostClient and the inherited request and response text properties,
    /// so those values belong to the most recent call made on this instance.
    /// </summary>
    public class MPGSHostsCommunicator : HostsCommunicatorWithVariables
    {
        /// <summary>
        /// Card number of the current request, set by GetCardNumber at the start of SendMessage.
        /// For request types GetCardNumber does not recognize, it keeps the value from the previous
        /// call on this instance.
        /// </summary>
        string plainPAN;
        private HttpClient hostClient = null;
        /// <summary>
        /// Checks run in a fixed order: Check3Ds, ProcessAcs, Capture or Void, then IsWebRequest,
        /// then the card-present path. A Capture or Void therefore goes through SendRequest even
        /// when IsWebRequest is set. On success paths the returned MPGSRes gets OrderId and
        /// TransactionId from the configuration. Any exception that reaches the outer handler is
        /// logged through its InnerException and then rethrown.
        /// </summary>
        public override ExternalResponseBase SendMessage(ExternalRequestBase Message, AdditionalConfigurations additionalConfigurations)
        {
            try
            {
                // Direct cast, so any AdditionalConfigurations that is not an MPGSConfigurations
                // throws InvalidCastException, which the outer catch logs and rethrows.
                MPGSConfigurations mpgsConfigurations = (MPGSConfigurations)additionalConfigurations;
                // Runs before any Send call so that plainPAN reflects this message.
                GetCardNumber(Message);
                if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Check3Ds)
                {
                    // The "N" format gives 32 hexadecimal digits with no hyphens; the value is
                    // passed to SendCheck3Ds.
                    var _3DsSecureId = System.Guid.NewGuid().ToString("N");
                    MPGSRes mpgsRes = SendCheck3Ds(Message, mpgsConfigurations, _3DsSecureId);
                    if (mpgsRes != null)
                    {
                        // Ids are stamped only when a result came back; a null result is returned
                        // as null.
                        mpgsRes.OrderId = mpgsConfigurations.OrderId;
                        mpgsRes.TransactionId = mpgsConfigurations.TranactionNo;
                    }
                    return mpgsRes;
                }
                else if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.ProcessAcs)
                {
                   // Unlike Check3Ds, no new id is generated here; SendProcessAcs takes its
                   // identifier from mpgsConfigurations._3DSecureId.
                   MPGSRes mPGSRes = SendProcessAcs(Message, mpgsConfigurations);
                    if (mPGSRes != null)
                    {
                        mPGSRes.OrderId = mpgsConfigurations.OrderId;
                        mPGSRes.TransactionId = mpgsConfigurations.TranactionNo;
                    }

                    return mPGSRes;
                }

                else if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Capture || mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Void)
                {
                    // Capture and Void use the same order/transaction PUT and send the caller's
                    // Message serialized as it is, so only the caller's message body and ids tell
                    // the two apart.
                    MPGSRes mpgsRes = SendRequest(Message, mpgsConfigurations);
                    if (mpgsRes != null)
                    {
                        mpgsRes.OrderId = mpgsConfigurations.OrderId;
                        mpgsRes.TransactionId = mpgsConfigurations.TranactionNo;
                    }

                    return mpgsRes;
                }

                else if (mpgsConfigurations.IsWebRequest)
                {
                    // Web requests handle Authorize, Pay, CreateSession and ManualPay; any other
                    // type reaches the default case and throws SystemException.
                    switch (mpgsConfigurations.TrxnType)
                    {
                        case MPGSConstants.TransactionType.Authorize:
                            // The raw reply text goes into ExternalResponse before the outcome is
                            // judged, so it is kept even when the authorization is rejected below.
                            var mpgsRes = SendRequest(Message, mpgsConfigurations);
                            if (mpgsRes != null)
                            {
                                ExternalResponse = mpgsRes.ToString();
                            }
                            // Acceptance needs result "SUCCESS" and order.status "AUTHORIZED",
                            // both compared after ToUpper so letter case does not matter, plus
                            // non-null order, response and transaction. For example, result
                            // "success" with status "CAPTURED" fails the check and throws.
                            if (mpgsRes != null && mpgsRes.result != null && mpgsRes.result.ToUpper() == "SUCCESS" 
                                && mpgsRes.order != null && mpgsRes.response != null && mpgsRes.transaction != null && mpgsRes.order.status.ToUpper()=="AUTHORIZED")
                            {                                
                                mpgsRes.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes.TransactionId = mpgsConfigurations.TranactionNo;
                                return mpgsRes;
                            }
                            else
                            {
                                // The gateway's error explanation is appended only when an error
                                // object exists; otherwise the message ends after the colon and
                                // space.
                                string errorExplanation = "Authrization falid: " + (mpgsRes != null && mpgsRes.error != null ? mpgsRes.error.explanation: "");
                                throw new SOLRANEXBusinessException(errorExplanation);
                            }
                        case MPGSConstants.TransactionType.Pay:
                            // Pay is returned whatever the gateway result was, so judging success
                            // is left to the caller.
                            var mpgsRes2 = SendRequest(Message, mpgsConfigurations);
                            if (mpgsRes2 != null)
                            {
                                mpgsRes2.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes2.TransactionId = mpgsConfigurations.TranactionNo;
                            }
                            
                            return mpgsRes2;
                        case MPGSConstants.TransactionType.CreateSession:
                            // Sends the caller's Message to the merchant session endpoint rather
                            // than to an order/transaction URL.
                            var mpgsRes3 = SendSessionRequest(Message, mpgsConfigurations);
                            if (mpgsRes3 != null)
                            {
                                mpgsRes3.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes3.TransactionId = mpgsConfigurations.TranactionNo;
                            }
                            return mpgsRes3;
                        case MPGSConstants.TransactionType.ManualPay:
                            // ManualPay makes two calls: first it creates a checkout session for
                            // this order, then it sends the payment with that session attached.
                            // The cast throws InvalidCastException if the message is of another
                            // type.
                            var mpgsManualPayReq = (MPGSManualPayReq)Message;
                            // The configured OrderId serves as the order id, the order reference
                            // and the transaction reference. The amount is converted to decimal
                            // from the request's order.amount.
                            MPGSCheckoutSessionReq checkoutSessionReq = new MPGSCheckoutSessionReq()
                            {
                                apiOperation = MPGSConstants.CeateCheckoutSession,
                                order = new CheckoutSessionOrder()
                                {
                                    amount = Convert.ToDecimal(mpgsManualPayReq.order.amount),
                                    currency = mpgsManualPayReq.order.currency,
                                    id = mpgsConfigurations.OrderId,
                                    reference = mpgsConfigurations.OrderId
                                },
                                interaction = new Interaction()
                                {

                                    operation = "PURCHASE",
                                    returnUrl = null
                                },
                                transaction = new Transaction()
                                {

                                    reference = mpgsConfigurations.OrderId
                                }
                            };
                            var mpgsRes4 = SendSessionRequest(checkoutSessionReq, mpgsConfigurations);
                            // Null here means the session reply produced no object, and without a
                            // session the payment step does not run.
                            if (mpgsRes4 == null)
                            {
                                throw new SOLRANEXBusinessException("Can't send Checkout Session Request");
                            }
                            // Only SUCCESS attaches the session id and version. ERROR throws, with
                            // the gateway explanation or a fixed text. Any other result value
                            // falls through, and the payment is sent without a new session.
                            if (mpgsRes4.result.ToUpper() == "SUCCESS")
                            {
                                // The session is written onto the pay request object itself, which
                                // SendRequest below then serializes.
                                mpgsManualPayReq.session = new PaySession() { id = mpgsRes4.session.id, version = mpgsRes4.session.version };
                            }
                            else if (mpgsRes4.result.ToUpper() == "ERROR")
                            {
                                if (mpgsRes4.error != null)
                                {
                                    throw new SOLRANEXBusinessException(mpgsRes4.error.explanation);
                                }
                                else
                                {
                                    throw new SOLRANEXBusinessException("Error while sending checkout session.");
                                }
                            }
                            // The same OrderId used for the checkout session is reused in the
                            // payment URL, so both calls refer to one order.
                            var mpgsRes5 = SendRequest(mpgsManualPayReq, mpgsConfigurations);
                            if (mpgsRes5 != null)
                            {
                                mpgsRes5.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes5.TransactionId = mpgsConfigurations.TranactionNo;
                            }                            
                            return mpgsRes5;
                        default:
                            // Throws SystemException rather than the business exception used
                            // elsewhere; the outer handler logs and rethrows it.
                            throw new SystemException("Trxn Type not found");
                    }
                }
                else
                {
                    // Keeps the first two digits of the entry mode after left-padding it to three
                    // characters. Examples: "51" becomes "051" and then "05" (chip); "022" gives
                    // "02"; "1" becomes "001" and then "00", which no branch accepts. Values
                    // longer than three characters keep their first two characters.
                    string posEntryMode = mpgsConfigurations.POSEntryMode.PadLeft(3, '0').Substring(0, 2);

                    MPGSRes mpgsRes1 = null;
                    try
                    {
                        // Card-present handling exists only for Authorize; every other type on
                        // this path reaches the final else and throws.
                        if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Authorize && posEntryMode == "01")
                        {
                            mpgsRes1 = SendRequest(Message, mpgsConfigurations);
                            if (mpgsRes1 != null)
                            {
                                // The authorization reply is kept in ExternalResponse, and the
                                // capture reply goes to AdditionalExternalResponse, so both stay
                                // available.
                                ExternalResponse = mpgsRes1.ToString();
                            }

                            // Merchants flagged for auth-capture but not one-shot get the
                            // authorization reply returned as it is, with no outcome check and no
                            // capture sent here.
                            if (mpgsRes1 != null && mpgsConfigurations.MerchantIsAuthCapture && !mpgsConfigurations.MerchantIsAuthCaptureOneShot)
                            {
                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                return mpgsRes1;
                            }
                            else if (mpgsRes1 != null && mpgsRes1.result != null && mpgsRes1.result.ToUpper() == "SUCCESS" && mpgsRes1.order != null &&
                                mpgsRes1.response != null && mpgsRes1.transaction != null && mpgsRes1.order.status.ToUpper() == "AUTHORIZED")
                            {
                                //complete caputre
                                mpgsConfigurations.AuthCode = mpgsRes1.transaction.authorizationCode;
                                // Order matters here. AuthCode is stored before the capture
                                // request is built. TranactionNo is then replaced with a fresh
                                // 32-digit GUID, so the capture PUT goes to a new transaction path
                                // under the same OrderId instead of the authorization's path.
                                mpgsConfigurations.TranactionNo = System.Guid.NewGuid().ToString("N");
                                // SendPOSManualCapture casts Message to MPGSManualAuthReq. Passing
                                // true stores the capture body text in AdditionalExternalRequest.
                                var mpgsRes2 = SendPOSManualCapture(Message, mpgsConfigurations, true);

                                if (mpgsRes2 != null)
                                {
                                    // Capture reply text is kept apart from the authorization
                                    // reply held in ExternalResponse.
                                    AdditionalExternalResponse = mpgsRes2.ToString();
                                }

                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                // Stamped after the id change, so the returned TransactionId is
                                // the capture's, not the authorization's.
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                // When the capture answered with an authorizationResponse, its
                                // responseCode replaces the one on the returned authorization
                                // reply; otherwise the authorization's own code stays.
                                if (mpgsRes2 != null && mpgsRes2.authorizationResponse != null)
                                    mpgsRes1.authorizationResponse.responseCode = mpgsRes2.authorizationResponse.responseCode;
                                return mpgsRes1;
                            }
                            else
                            {
                                // Reached when the reply is null or fails the SUCCESS/AUTHORIZED
                                // check. The gateway explanation, when present, is appended
                                // directly after the fixed text.
                                throw new SOLRANEXBusinessException("Transaction Authrization Falid" + (mpgsRes1 != null && mpgsRes1.error != null ? mpgsRes1.error.explanation : ""));
                            }
                        }
                        else if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Authorize && posEntryMode == "05")
                        {
                            // Chip path: it makes the same decisions as the keyed path and differs
                            // only in how the capture is built and where it is sent.
                            mpgsRes1 = SendRequest(Message, mpgsConfigurations);
                            if (mpgsRes1 != null)
                            {
                                ExternalResponse = mpgsRes1.ToString();
                            }

                            // Auth-capture merchants that are not one-shot skip the capture here
                            // as well.
                            if (mpgsRes1 != null && mpgsConfigurations.MerchantIsAuthCapture && !mpgsConfigurations.MerchantIsAuthCaptureOneShot)
                            {
                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                return mpgsRes1;
                            }
                            else if (mpgsRes1 != null && mpgsRes1.result != null && mpgsRes1.result.ToUpper() == "SUCCESS" && mpgsRes1.order != null &&
                                mpgsRes1.response != null && mpgsRes1.transaction != null && mpgsRes1.order.status.ToUpper() == "AUTHORIZED")
                            {
                                mpgsConfigurations.AuthCode = mpgsRes1.transaction.authorizationCode;
                                mpgsConfigurations.TranactionNo = System.Guid.NewGuid().ToString("N");
                                // Chip captures also move to a brand-new order id: 32 GUID hex
                                // digits followed by the first four digits of the current tick
                                // count, 36 characters in all.
                                mpgsConfigurations.OrderId = System.Guid.NewGuid().ToString("N") + System.DateTime.Now.Ticks.ToString().Substring(0, 4);
                                // SendEmvCapture casts Message to MPGSEmvAuthReq and reads
                                // AuthCode, OrderId and TranactionNo from the configuration, so
                                // the three assignments above must come first.
                                var mpgsRes2 = SendEmvCapture(Message, mpgsConfigurations, true);

                                if (mpgsRes2 != null)
                                {
                                    AdditionalExternalResponse = mpgsRes2.ToString();
                                }

                                // For chip payments this is the order id generated above, not the
                                // one sent with the authorization.
                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                if (mpgsRes2 != null && mpgsRes2.authorizationResponse != null)
                                    mpgsRes1.authorizationResponse.responseCode = mpgsRes2.authorizationResponse.responseCode;
                                return mpgsRes1;
                            }
                            else
                            {
                                throw new SOLRANEXBusinessException("Transaction Authrization Falid" + (mpgsRes1 != null && mpgsRes1.error != null ? mpgsRes1.error.explanation : ""));
                            }
                        }
                        else if (mpgsConfigurations.TrxnType == MPGSConstants.TransactionType.Authorize && (posEntryMode == "02" || posEntryMode == "80"))
                        {
                            // Magnetic-stripe path for entry modes "02" and "80". The capture
                            // stays on the original order and gets a new transaction id.
                            mpgsRes1 = SendRequest(Message, mpgsConfigurations);
                            if (mpgsRes1 != null)
                            {
                                ExternalResponse = mpgsRes1.ToString();
                            }

                            if (mpgsRes1 != null && mpgsConfigurations.MerchantIsAuthCapture && !mpgsConfigurations.MerchantIsAuthCaptureOneShot)
                            {
                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                return mpgsRes1;
                            }
                            else if (mpgsRes1 != null && mpgsRes1.result != null && mpgsRes1.result.ToUpper() == "SUCCESS" && mpgsRes1.order != null &&
                                mpgsRes1.response != null && mpgsRes1.transaction != null && mpgsRes1.order.status.ToUpper() == "AUTHORIZED")
                            {
                                mpgsConfigurations.AuthCode = mpgsRes1.transaction.authorizationCode;
                                mpgsConfigurations.TranactionNo = System.Guid.NewGuid().ToString("N");
                                // SendMagneticCapture casts Message to MPGSMagneticAuthReq, so
                                // this path needs the caller to send that type.
                                var mpgsRes2 = SendMagneticCapture(Message, mpgsConfigurations, true);

                                if (mpgsRes2 != null)
                                {
                                    AdditionalExternalResponse = mpgsRes2.ToString();
                                }
                                mpgsRes1.OrderId = mpgsConfigurations.OrderId;
                                mpgsRes1.TransactionId = mpgsConfigurations.TranactionNo;
                                if (mpgsRes2 != null && mpgsRes2.authorizationResponse != null)
                                    mpgsRes1.authorizationResponse.responseCode = mpgsRes2.authorizationResponse.responseCode;
                                return mpgsRes1;
                            }
                            else
                            {
                                throw new SOLRANEXBusinessException("Transaction Authrization Falid" + (mpgsRes1 != null && mpgsRes1.error != null ? mpgsRes1.error.explanation : ""));
                            }
                        }
                        else
                        {
                            // Raised for unsupported entry modes and for any non-Authorize type on
                            // this path. getPanEntryFormPosEntry accepts the same four codes.
                            throw new SOLRANEXBusinessException("POS Entry Mode not supported with MPGS");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs ex.InnerException rather than ex itself. The bare throw then passes the
                // original exception on with its stack trace intact.
                LogException(ex.InnerException);
                throw;
            }
        }

        /// <summary>
        /// Copies the card number from the six request types it checks; type tests run in order and
        /// the first match wins. The auth request types expect the full sourceOfFunds.provided.card
        /// path to be present.
        /// </summary>
        private void GetCardNumber(ExternalRequestBase message)
        {
            if (message is MPGSManualPayReq)
            {
                MPGSManualPayReq _req = (MPGSManualPayReq)message;
                plainPAN = _req.sourceOfFunds.provided.card.number;
            }
            else if (message is MPGSManualAuthReq)
            {
                MPGSManualAuthReq _req = (MPGSManualAuthReq)message;
                plainPAN = _req.sourceOfFunds.provided.card.number;
            }
            else if (message is MPGSEmvAuthReq)
            {
                MPGSEmvAuthReq _req = (MPGSEmvAuthReq)message;
                plainPAN = _req.sourceOfFunds.provided.card.number;
            }
            else if (message is MPGSEmvCaptureReq)
            {
                // Capture requests are null-checked at each level, and plainPAN is left as it was
                // when any level is absent.
                MPGSEmvCaptureReq _req = (MPGSEmvCaptureReq)message;
                if (_req.sourceOfFunds != null && _req.sourceOfFunds.provided != null && _req.sourceOfFunds.provided.card != null)
                {
                    plainPAN = _req.sourceOfFunds.provided.card.number;
                }
            }
            else if (message is MPGSMagneticAuthReq)
            {
                MPGSMagneticAuthReq _req = (MPGSMagneticAuthReq)message;
                plainPAN = _req.sourceOfFunds.provided.card.number;
            }
            else if (message is MPGSMagneticCaptureReq)
            {
                MPGSMagneticCaptureReq _req = (MPGSMagneticCaptureReq)message;
                if (_req.sourceOfFunds != null && _req.sourceOfFunds.provided != null && _req.sourceOfFunds.provided.card != null)
                {
                    plainPAN = _req.sourceOfFunds.provided.card.number;
                }
            }
        }
        /// <summary>
        /// Generic order/transaction call, used for Authorize, Pay, Capture, Void and the payment
        /// half of ManualPay. Gateway errors are not raised: whatever body comes back is
        /// deserialized into the result. Exceptions inside the request block are logged and produce
        /// an MPGSRes marked with RoutingResult Error. A body that deserializes to nothing yields
        /// null, which the callers check for.
        /// </summary>
        public MPGSRes SendRequest(ExternalRequestBase Message, AdditionalConfigurations additionalConfigurations)
        {
            // Created before the call so that a failure inside the request block still returns an
            // object to mark as Error.
            MPGSRes result = new MPGSRes();
            MPGSConfigurations mpgsConfigurations = (MPGSConfigurations)additionalConfigurations;
            try
            {
                // ServicePointManager.SecurityProtocol is a process-wide setting, so this
                // assignment allowing TLS 1.1 and 1.2 also applies to later connections made
                // elsewhere in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                // IsSSLEnabled comes from the base class and only picks the scheme. The format
                // puts "://" before mpgsConfigurations.URL, so that value has to hold the host
                // without a scheme.
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    var URL = string.Format("{0}://{1}/api/rest/version/{2}/merchant/{5}/order/{3}/transaction/{4}", type, mpgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mpgsConfigurations.OrderId, mpgsConfigurations.TranactionNo,mpgsConfigurations.MerchantName);
                    var client = new RestClient(URL);
                    // The transaction id is part of the path, so two sends with the same OrderId
                    // and TranactionNo address the same gateway path.
                    var request = new RestRequest(Method.PUT);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mpgsConfigurations.MPGSUser, mpgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    // Serializes the runtime type of Message, so the fields of the concrete
                    // request class are sent even though the parameter is typed as
                    // ExternalRequestBase.
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(Message, Newtonsoft.Json.Formatting.Indented);
                    // With ParameterType.RequestBody, RestSharp uses the first argument as the
                    // content type and sends the JSON as the raw body.
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);

                    // Completed means RestSharp received a reply of any HTTP status, so gateway
                    // error replies are deserialized here as well. For other statuses, whatever
                    // content RestSharp holds is parsed the same way.
                    if (response.ResponseStatus == ResponseStatus.Completed)
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                    else
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                }
                catch (Exception ex)
                {
                    // JSON parse failures and other exceptions from this block land here. The
                    // result is then still the MPGSRes created at the top, because the assignment
                    // never completed, and it is marked Error.
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {

                // Only the protocol and scheme setup can reach this handler; it logs and rethrows.
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Creates a gateway session with a POST to the merchant's session path. It is used
        /// directly for CreateSession and for the checkout session in ManualPay. Unlike
        /// SendRequest, it also records both message bodies.
        /// </summary>
        public MPGSRes SendSessionRequest(ExternalRequestBase Message, AdditionalConfigurations additionalConfigurations)
        {
            MPGSRes result = new MPGSRes();
            MPGSConfigurations mpgsConfigurations = (MPGSConfigurations)additionalConfigurations;
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    // Four placeholders, in order: scheme, host, version and merchant; no order or
                    // transaction id appears.
                    var URL = string.Format("{0}://{1}/api/rest/version/{2}/merchant/{3}/session", type, mpgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mpgsConfigurations.MerchantName);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.POST);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mpgsConfigurations.MPGSUser, mpgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(Message, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);

                    if (response.ResponseStatus == ResponseStatus.Completed)
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                        // Request and reply bodies are passed through
                        // RC5DataEncryption.EncryptData before LogCommunicationMessageAsync.
                        // Logging comes after deserialization, so if parsing throws, neither body
                        // is logged.
                        LogManager.LogCommunicationMessageAsync(null, null, RC5DataEncryption.EncryptData(jsonContetnt), RC5DataEncryption.EncryptData(response.Content));

                    }
                    else
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                        // A non-completed reply is parsed and logged the same way.
                        LogManager.LogCommunicationMessageAsync(null, null, RC5DataEncryption.EncryptData(jsonContetnt), RC5DataEncryption.EncryptData(response.Content));
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {

                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Builds a chip capture from the original MPGSEmvAuthReq and sends it as a PUT to the
        /// OrderId and TranactionNo currently held in the configuration, which the caller sets
        /// first together with AuthCode. Error handling matches SendRequest.
        /// </summary>
        public MPGSRes SendEmvCapture(ExternalRequestBase Message, MPGSConfigurations mPgsConfigurations, bool logRequest = false)
        {
            // The cast throws InvalidCastException for any other message type. It happens outside
            // the try blocks, so the exception goes to the caller without being logged here.
            var mPGSEMVAuthReq = (MPGSEmvAuthReq)Message;
            // The amount is sent as a string through Convert.ToString, and the authorization code
            // comes from the configuration, not from the auth request. The fourteen EMV fields are
            // copied unchanged from the auth request. The terminal data is copied too, except
            // authorizationMethod, which is a constant.
            MPGSEmvCaptureReq mPGSEmvCaptureReq = new MPGSEmvCaptureReq()
            {
                transaction = new TransactionEmvCaptureReq()
                {
                    currency = mPGSEMVAuthReq.order.currency,
                    authorizationCode = mPgsConfigurations.AuthCode,
                    amount = Convert.ToString(mPGSEMVAuthReq.order.amount)
                },
                apiOperation = MPGSConstants.OperationCAPTURE,
                sourceOfFunds = new SourceOfFundsEmvCaptureReq()
                {
                    type = mPGSEMVAuthReq.sourceOfFunds.type,
                    provided = new ProvidedEmvCaptureReq()
                    {
                        card = new CardEmvCaptureReq()
                        {
                            number = mPGSEMVAuthReq.sourceOfFunds.provided.card.number,
                            expiry = new Expiry()
                            {
                                month = mPGSEMVAuthReq.sourceOfFunds.provided.card.expiry.month,
                                year = mPGSEMVAuthReq.sourceOfFunds.provided.card.expiry.year
                            },
                            emvRequest = new EmvRequest()
                            {
                                Emv5F2A = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv5F2A,
                                Emv82 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv82,
                                Emv95 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv95,
                                Emv9A = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9A,
                                Emv9C = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9C,
                                Emv9F02 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F02,
                                Emv9F10 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F10,
                                Emv9F1A = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F1A,
                                Emv9F26 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F26,
                                Emv9F27 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F27,
                                Emv9F33 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F33,
                                Emv9F34 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F34,
                                Emv9F36 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F36,
                                Emv9F37 = mPGSEMVAuthReq.sourceOfFunds.provided.card.emvRequest.Emv9F37,
                            }
                        }
                    }

                },
                posTerminal = new PosTerminalEmvCaptureReq()
                {
                    authorizationMethod = MPGSConstants.authorizationMethod,
                    attended = mPGSEMVAuthReq.posTerminal.attended,
                    cardPresenceCapability = mPGSEMVAuthReq.posTerminal.cardPresenceCapability,
                    inputCapability = mPGSEMVAuthReq.posTerminal.inputCapability,
                    lane = mPGSEMVAuthReq.posTerminal.lane,
                    location = mPGSEMVAuthReq.posTerminal.location,
                    onlineReasonCode = mPGSEMVAuthReq.posTerminal.onlineReasonCode,
                    panEntryMode = mPGSEMVAuthReq.posTerminal.panEntryMode,
                    serialNumber = mPGSEMVAuthReq.posTerminal.serialNumber
                }
            };
            // When logRequest is set, the text stored in AdditionalExternalRequest has every
            // occurrence of the card number replaced by the value pan.MaskCard() returns.
            if (logRequest)
            {
                if (mPGSEmvCaptureReq != null)
                {
                    string s = mPGSEmvCaptureReq.ToString();
                    string pan = mPGSEmvCaptureReq.sourceOfFunds.provided.card.number;
                    string maskedpan = pan.MaskCard();
                    s = s.Replace(pan, maskedpan);
                    AdditionalExternalRequest = s;
                }
            }
            MPGSRes result = new MPGSRes();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    // Same path layout as SendRequest. With the ids changed by SendMessage, this
                    // targets a new order and a new transaction.
                    var URL = string.Format("{0}://{1}/api/rest/version/{2}/merchant/{5}/order/{3}/transaction/{4}", type, mPgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mPgsConfigurations.OrderId, mPgsConfigurations.TranactionNo, mPgsConfigurations.MerchantName);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.PUT);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mPgsConfigurations.MPGSUser, mPgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(mPGSEmvCaptureReq, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);

                    if (response.ResponseStatus == ResponseStatus.Completed)
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                    else
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Magnetic-stripe capture built from an MPGSMagneticAuthReq and sent as a PUT to the
        /// configuration's current order and transaction. SendMessage keeps the original OrderId
        /// here and supplies a new TranactionNo.
        /// </summary>
        public MPGSRes SendMagneticCapture(ExternalRequestBase Message, MPGSConfigurations mPgsConfigurations, bool logRequest = false)
        {
            var mPGSMagnetocAuthReq = (MPGSMagneticAuthReq)Message;
            // Only the card number, expiry, currency, amount, input capability and PAN entry mode
            // come from the auth request. Source, location, lane, attended, online reason and card
            // presence are constants, and the funds type is the literal "CARD".
            MPGSMagneticCaptureReq mPGSMagnetocCaptureReq = new MPGSMagneticCaptureReq()
            {
                transaction = new TransactionMagneticCaptureReq()
                {
                    currency = mPGSMagnetocAuthReq.order.currency,
                    authorizationCode = mPgsConfigurations.AuthCode,
                    amount = Convert.ToString(mPGSMagnetocAuthReq.order.amount),
                    source = MPGSConstants.TransactionSource
                },
                apiOperation = MPGSConstants.OperationCAPTURE,
                sourceOfFunds = new SourceOfFundsMagneticCaptureReq()
                {
                    type = "CARD",
                    provided = new ProvidedMagneticCaptureReq()
                    {
                        card = new CardMagneticCaptureReq()
                        {
                            number = mPGSMagnetocAuthReq.sourceOfFunds.provided.card.number,
                            expiry = new Expiry()
                            {
                                month = mPGSMagnetocAuthReq.sourceOfFunds.provided.card.expiry.month,
                                year = mPGSMagnetocAuthReq.sourceOfFunds.provided.card.expiry.year
                            }
                        }
                    }

                },
                posTerminal = new PosTerminalMagneticCaptureReq()
                {
                    inputCapability = mPGSMagnetocAuthReq.posTerminal.inputCapability,
                    panEntryMode = mPGSMagnetocAuthReq.posTerminal.panEntryMode,
                    location = MPGSConstants.posTerminalLocationON,
                    lane = MPGSConstants.posTerminalLane,
                    attended = MPGSConstants.posTerminalAttened,
                    onlineReasonCode = MPGSConstants.onlineReasonCode,
                    cardPresenceCapability = MPGSConstants.cardPresenceCapability
                }
            };
            // Replaces the card number in the logged text the same way as the chip capture does.
            if (logRequest)
            {
                if (mPGSMagnetocCaptureReq != null)
                {
                    string s = mPGSMagnetocCaptureReq.ToString();
                    string pan = mPGSMagnetocCaptureReq.sourceOfFunds.provided.card.number;
                    string maskedpan = pan.MaskCard();
                    s = s.Replace(pan, maskedpan);
                    AdditionalExternalRequest = s;
                }
            }
            MPGSRes result = new MPGSRes();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    var URL = string.Format("{0}://{1}/api/rest/version/{2}/merchant/{5}/order/{3}/transaction/{4}", type, mPgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mPgsConfigurations.OrderId, mPgsConfigurations.TranactionNo, mPgsConfigurations.MerchantName);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.PUT);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mPgsConfigurations.MPGSUser, mPgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(mPGSMagnetocCaptureReq, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);

                    if (response.ResponseStatus == ResponseStatus.Completed)
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                    else
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Keyed capture whose body holds only the CAPTURE operation, with amount and currency
        /// taken from the MPGSManualAuthReq. It carries no card data and no authorization code, so
        /// the only value it shares with the authorization request is the OrderId in the URL.
        /// </summary>
        public MPGSRes SendPOSManualCapture(ExternalRequestBase Message, MPGSConfigurations mpgsConfigurations, bool logRequest = false)
        {
            MPGSManualAuthReq mpgsManualAuthReq = (MPGSManualAuthReq)Message;
            MPGSCaptureReq mpgsCaptureReq = new MPGSCaptureReq()
            {
                apiOperation = "CAPTURE",
                transaction = new Common.Message.IntegrationMessages.MPGS.transaction()
                {
                    amount = mpgsManualAuthReq.order.amount,
                    currency = mpgsManualAuthReq.order.currency
                }
            };
            if (logRequest)
            {
                if (mpgsCaptureReq != null)
                {
                    // Stored without replacement, since this body contains no card number.
                    string s = mpgsCaptureReq.ToString();
                    AdditionalExternalRequest = s;
                }
            }
            MPGSRes result = new MPGSRes();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    // Same order as the authorization, with the new transaction number set by
                    // SendMessage.
                    var URL = string.Format("{0}://{1}/api/rest/version/{2}/merchant/{5}/order/{3}/transaction/{4}", type, mpgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mpgsConfigurations.OrderId, mpgsConfigurations.TranactionNo, mpgsConfigurations.MerchantName);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.PUT);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mpgsConfigurations.MPGSUser, mpgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(mpgsCaptureReq, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);

                    if (response.ResponseStatus == ResponseStatus.Completed)
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                    else
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// Sends Message as a PUT to the URL built from MPGSCheck3DSURLFormat, with the arguments
        /// in this order: scheme, host, version, merchant, OrderId and TranactionNo. Unlike
        /// SendRequest, it treats a transport error or a blank body as a failure, so an empty reply
        /// gives an Error-marked result rather than null.
        /// </summary>
        public MPGSRes SendCheck3Ds(ExternalRequestBase Message, MPGSConfigurations mPgsConfigurations, string _3DsSecureId)
        {
            MPGSRes result = new MPGSRes();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    var URL = string.Format(Common.Constants.MPGSConstants.MPGSCheck3DSURLFormat, type, mPgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mPgsConfigurations.MerchantName, mPgsConfigurations.OrderId, mPgsConfigurations.TranactionNo);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.PUT);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mPgsConfigurations.MPGSUser, mPgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(Message, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);
                    // RestSharp stores transport failures in ErrorException instead of throwing.
                    // Rethrowing here sends them to the catch below, which logs them and marks the
                    // result Error.
                    if (response.ErrorException != null) throw response.ErrorException;
                    // Empty or whitespace-only content throws "Can't Connect". The same catch
                    // below turns that into an Error result instead of passing it to the caller.
                    if (!string.IsNullOrWhiteSpace(response.Content))
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                        return result;
                    }
                    else
                        throw new SOLRANEXSystemException("Can't Connect");
                }
                catch (Exception ex)
                {
                    // The result here is the MPGSRes created at the top, so the caller receives a
                    // non-null object whose RoutingResult is Error.
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// POST counterpart of SendCheck3Ds. It uses the same URL format constant but passes five
        /// arguments: scheme, host, version, merchant and mpgsConfigurations._3DSecureId in place
        /// of the order and transaction ids. Failure handling matches SendCheck3Ds.
        /// </summary>
        public MPGSRes SendProcessAcs(ExternalRequestBase Message, MPGSConfigurations mPgsConfigurations)
        {
            MPGSRes result = new MPGSRes();
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                hostClient = null;
                string type = string.Empty;
                if (IsSSLEnabled)
                    type = "https";
                else
                    type = "http";

                #region testing
                try
                {
                    var URL = string.Format(Common.Constants.MPGSConstants.MPGSCheck3DSURLFormat, type, mPgsConfigurations.URL, Common.Constants.MPGSConstants.MPGSVersion, mPgsConfigurations.MerchantName, mPgsConfigurations._3DSecureId);
                    var client = new RestClient(URL);
                    var request = new RestRequest(Method.POST);
                    client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(mPgsConfigurations.MPGSUser, mPgsConfigurations.MPGSPass);
                    request.AddHeader(Common.Constants.MPGSConstants.ContentType, Common.Constants.MPGSConstants.ApplicationJson);
                    string jsonContetnt = Newtonsoft.Json.JsonConvert.SerializeObject(Message, Newtonsoft.Json.Formatting.Indented);
                    request.AddParameter(Common.Constants.MPGSConstants.ApplicationJson, jsonContetnt, ParameterType.RequestBody);
                    IRestResponse response = client.Execute(request);
                    if (response.ErrorException != null) throw response.ErrorException;
                    if (!string.IsNullOrWhiteSpace(response.Content))
                    {
                        var settings = new Newtonsoft.Json.JsonSerializerSettings();
                        settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                        result = Newtonsoft.Json.JsonConvert.DeserializeObject<MPGSRes>(response.Content, settings);
                        return result;
                    }
                    else
                        throw new SOLRANEXSystemException("Can't Connect");
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    result.RoutingResult = RoutingResult.Error;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            return result;
        }
        /// <summary>
        /// No persistent connection exists, since each Send method opens its own RestClient per
        /// request, so this only reports success.
        /// </summary>
        public override bool Connect()
        {
            return true;
        }
        /// <summary>
        /// Nothing is held open, so there is nothing to release.
        /// </summary>
        public override bool Disconnect()
        {
            return true;
        }
        /// <summary>
        /// Maps a POS entry mode to the gateway's PAN entry constant, using the same two-digit step
        /// as SendMessage: "01" is keyed, "02" or "80" is swipe, and "05" is chip. Any other code,
        /// and any exception such as one from a null input, ends in the same
        /// SOLRANEXSystemException.
        /// </summary>
        public string getPanEntryFormPosEntry(string POSEntry)
        {
            try
            {
                // Example: "801" gives "80" (swipe), while "5" becomes "005" and then "00", which
                // is rejected.
                POSEntry = POSEntry.PadLeft(3, '0').Substring(0, 2);
                switch (POSEntry)
                {
                    case "01":
                        return MPGSConstants.PanEnteryKEYED;

                    case "02":
                    case "80":
                        return MPGSConstants.PanEnterySWIPE;

                    case "05":
                        return MPGSConstants.PanEnteryCHIP;

                    default:
                        throw new SOLRANEXSystemException("POS Entery Mode is not found");
                }
            }
            catch (Exception ex)
            {
                // Replaces whatever was thrown, including the default case's own exception, with a
                // new one carrying the same message; the original exception is not attached.
                throw new SOLRANEXSystemException("POS Entery Mode is not found");
            }
        }
    }
}
