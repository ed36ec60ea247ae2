/*
 * Sends MOMOPay API calls over HTTP, one per transaction type carried in a MOMOPayConfigurations
 * object. SendMessage with configurations picks the endpoint path from the transaction type and
 * may update the shared credential members. When the type needs one and none is held, it obtains
 * an API bearer token through SetAPIToken, then hands the JSON-serialized message to
 * RequestToMOMOPay. RequestToMOMOPay builds headers, authorization and HTTP method per transaction
 * type, sends synchronously and logs the outcome. SetAPIToken itself goes through RequestToMOMOPay
 * up to three times in a fixed order: API user, API key, token. The token and credential members
 * persist across calls, so a token minted once is reused until a 401 forces a refresh.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.MOMOPay;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using static Common.Constants.MOMOPayConstants;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// MOMOPay Client class for sending request through http
    /// </summary>
    public class MOMOPayCommunicator : HostsCommunicatorWithVariables
    {
        /// <summary>
        /// Static, so one dictionary is shared by every instance of this class; RequestToMOMOPay
        /// reads it by MerchantRefId only when CheckIfRequireMerchantBearerAuth returns true.
        /// </summary>
        public static ConcurrentDictionary<string, string> MerchantsTokens;

        /// <summary>
        /// Connect to Host
        /// </summary>
        /// <returns></returns>
        public override bool Connect()
        {
            // There is nothing to open: RequestToMOMOPay creates and disposes its own HttpClient
            // for each request, so this reports success.
            return true;
        }

        /// <summary>
        /// Disconnect from Host
        /// </summary>
        /// <returns></returns>

        public override bool Disconnect()
        {
            // Reports success because no connection is held between requests.
            return true;
        }

        /// <summary>
        /// Base URL of the current web application
        /// </summary>
        /// <returns></returns>
        public string GetURLBase
        {
            get
            {
                // Joins scheme, authority (host plus any non-default port) and application path of
                // the current request. Outside a request every null-conditional part yields null,
                // which string concatenation treats as empty, so the result is just "://".
                // Callback addresses for a created API user and for BCAuthorize are built from
                // this.
                return System.Web.HttpContext.Current?.Request?.Url?.Scheme + "://" + System.Web.HttpContext.Current?.Request?.Url?.Authority + System.Web.HttpContext.Current?.Request?.ApplicationPath;

            }

        }
        public override ExternalResponseBase SendMessage(ExternalRequestBase Message)
        {
            throw new NotImplementedException();
        }

        public override ExternalUPGResponseBase SendMessage(ExternalUPGRequestBase Message)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills MoMoPayAPIToken in three dependent steps, each checked before the next. First it
        /// settles APIReferenceId by reusing APIUserId or creating a user. Next it settles APIKey
        /// by reusing APIUserPassword or requesting a key for that reference id. Finally it
        /// requests the token with both as Basic credentials. A failed step throws
        /// SOLRANEXException before the token is assigned, so it stays blank and the next caller
        /// starts again.
        /// </summary>
        private void SetAPIToken()
        {
            // Does nothing while a token is held, so callers must clear MoMoPayAPIToken first to
            // force a fresh one, as SendMessage does after a 401.
            if (string.IsNullOrWhiteSpace(MoMoPayAPIToken))
            {
                string url = string.Empty;
                if (!string.IsNullOrWhiteSpace(APIUserId))
                {
                    // An existing user id becomes the reference id that later goes into the apikey
                    // path and the Basic credentials.
                    APIReferenceId = APIUserId;
                }
                else
                {
                    // Trim('/') strips slashes from both ends of ServerIP so the constant path
                    // appends without a doubled slash.
                    url = $"{ServerIP.Trim('/')}{MOMOPayConstants.CreateAPIUserURL}";


                    // The GUID must be stored before the call: RequestToMOMOPay sends
                    // APIReferenceId as the X-Reference-Id header for CreateAPIUserId, and the
                    // same value ends the ProviderCallbackHost in the body.
                    APIReferenceId = Guid.NewGuid().ToString();
                    //build request body for create APIUser

                    string req = Newtonsoft.Json.JsonConvert.SerializeObject(new { ProviderCallbackHost = GetURLBase + MOMOPayConstants.ProviderCallBackURL + APIReferenceId });

                    //send request to generate api user

                    var response = RequestToMOMOPay(req, url, new MOMOPayConfigurations()
                    {
                        TransactionType = MOMOPayTransactionType.CreateAPIUserId

                    });

                    // Creation counts as successful only on 201 Created; a null response, meaning
                    // the send threw and was logged, is treated the same as a rejection.
                    if (response == null || response.StatusCode != System.Net.HttpStatusCode.Created)
                    {
                        throw new SOLRANEXException(MwServerConstants.CreateAPIUserError);
                    }

                    // Recording the new id means later refreshes take the reuse branch above
                    // instead of creating another user.
                    APIUserId = APIReferenceId;
                }

                // A stored password is taken as the API key unchanged, which skips the key
                // request.
                if (!string.IsNullOrWhiteSpace(APIUserPassword))
                {
                    APIKey = APIUserPassword;
                }
                else
                {
                    // The key endpoint is addressed by the reference id settled above, whichever
                    // branch produced it.
                    url = $"{ServerIP.Trim('/')}{MOMOPayConstants.CreateAPIUserURL}/{APIReferenceId}/apikey";
                    //send request to generate Api Key
                    var response = RequestToMOMOPay(null, url, new MOMOPayConfigurations()
                    {
                        TransactionType = MOMOPayTransactionType.CreateAPIKey
                    });


                    // Like user creation, key generation must answer 201 Created.
                    if (response == null || response.StatusCode != System.Net.HttpStatusCode.Created)
                    {
                        throw new SOLRANEXException(MwServerConstants.CreateAPIKeyError);

                    }

                    //convert response API key response to object tp extract API key from it

                    string responseStr1 = response.Content.ReadAsStringAsync().Result;
                    // The key is read from the APIKey field of the JSON body and copied into
                    // APIUserPassword straight away, so a later token refresh reuses it through
                    // the branch above.
                    APIKey = Newtonsoft.Json.JsonConvert.DeserializeObject<GenerateAPIKeyRes>(responseStr1)?.APIKey;
                    APIUserPassword = APIKey;
                }
                // The token request has no body; RequestToMOMOPay authenticates it with Basic
                // credentials built from APIReferenceId and APIKey, which is why both steps above
                // must finish first.
                url = $"{ServerIP.Trim('/')}{MOMOPayConstants.GenerateTokenURL}";

                //send request to generate token

                var response2 = RequestToMOMOPay(null, url, new MOMOPayConfigurations()
                {
                    TransactionType = MOMOPayTransactionType.GenerateToken
                });

                // The token endpoint is expected to answer 200 OK rather than 201; any other
                // outcome ends the flow with an authorization error.
                if (response2 == null || response2.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new SOLRANEXException(MwServerConstants.AuthorizationError);

                }
                // Blocking on .Result keeps this method synchronous, like the rest of the class.
                var responseStr = response2.Content.ReadAsStringAsync().Result;

                if (responseStr == null)
                    throw new SOLRANEXException(MwServerConstants.AuthorizationError);

                //extract token from token response object

                MoMoPayAPIToken = Newtonsoft.Json.JsonConvert.DeserializeObject<GenerateTokenRes>(responseStr)?.access_token;

            }

        }





        /// <summary>
        /// Send request to host and recieve response with Additional Configurations (synchronous)
        /// </summary>
        /// <returns></returns>
        public override ExternalResponseBase SendMessage(ExternalRequestBase Message, AdditionalConfigurations additionalConfigurations)
        {
            // Set only for types that authenticate with the shared API token. It controls both the
            // up-front SetAPIToken call and the single retry after a 401.
            bool isAPITokenRequired = false;

            // The configuration must be a MOMOPayConfigurations; any other subclass makes this
            // cast throw InvalidCastException.
            var momoAdditionalConfigurations = (MOMOPayConfigurations)additionalConfigurations;

            System.Net.Http.HttpResponseMessage response = null;
            // Each branch below appends its path to this trimmed server address; a transaction
            // type matched by no branch is sent to the bare address.
            string absoluteUrl = $"{ServerIP.Trim('/')}";




            // choose the right URL depeneding on the transaction type

            if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.BCAuthorize)
            {
                // BCAuthorize is flagged because RequestToMOMOPay authorizes it with the shared
                // API token and also adds its callback header and login_hint form.
                absoluteUrl += MOMOPayConstants.BCAuthorizeURL;

                isAPITokenRequired = true;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.ReqOauth2Token)
            {
                // ReqOauth2Token swaps in APIUserId and APIUserPassword because RequestToMOMOPay
                // builds its Basic header from APIReferenceId and APIKey. The swapped values stay
                // in place for later calls that read those members.
                absoluteUrl += MOMOPayConstants.oauth2Token;

                APIReferenceId = APIUserId;
                //set merchant API key

                APIKey = APIUserPassword;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.BCAuthStatus)
            {
                // BCAuthStatus posts to the same token endpoint as ReqOauth2Token but keeps
                // whatever APIReferenceId and APIKey are currently set.
                absoluteUrl += MOMOPayConstants.oauth2Token;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.Oauth2V1Userinfo)
            {
                // User info is authorized by the merchant token in the configuration, not the
                // shared API token, so no token flag is set.
                absoluteUrl += MOMOPayConstants.oauth2V1Userinfo;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.R2PRequestToPay)
            {
                // Request-to-pay relies on the shared API token.
                isAPITokenRequired = true;
                absoluteUrl += MOMOPayConstants.R2PURL;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.GetR2PStatus)
            {
                isAPITokenRequired = true;
                // Status lookups append the reference id of the original request as the last path
                // segment; with a null RequestReferenceId the URL simply ends in "/".
                absoluteUrl += MOMOPayConstants.R2PURL + "/" + momoAdditionalConfigurations.RequestReferenceId;

                // Per-request credentials replace the shared ones only when non-blank. They take
                // effect only when SetAPIToken has to mint a token (none held, or after a 401),
                // and they remain set for later calls.
                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiUser))
                {
                    APIUserId = momoAdditionalConfigurations.MomoPayApiUser;
                }
                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiPassword))
                {
                    APIUserPassword = momoAdditionalConfigurations.MomoPayApiPassword;
                }
            }
            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.Transfer)
            {
                // Transfers also rely on the shared API token.
                isAPITokenRequired = true;
                absoluteUrl += MOMOPayConstants.TransferURL;
            }

            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.GetTransferStatus)
            {
                isAPITokenRequired = true;
                // Same pattern as GetR2PStatus: the reference id is appended to the transfer
                // status path, with an optional credential override.
                absoluteUrl += MOMOPayConstants.TransferStatusURL + "/" + momoAdditionalConfigurations.RequestReferenceId;

                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiUser))
                {
                    APIUserId = momoAdditionalConfigurations.MomoPayApiUser;
                }
                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiPassword))
                {
                    APIUserPassword = momoAdditionalConfigurations.MomoPayApiPassword;
                }
            }
            //refund
            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.RefundReq)
            {
                // Refunds are authorized with the merchant token from the configuration, so the
                // shared API token is neither checked nor refreshed for them.
                absoluteUrl += MOMOPayConstants.RefundURL;
            }
            else if (momoAdditionalConfigurations.TransactionType == MOMOPayTransactionType.RefundStatus)
            {
                // The credential override also runs for RefundStatus, although this type never
                // triggers SetAPIToken; the new values are kept for later token-based calls.
                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiUser))
                {
                    APIUserId = momoAdditionalConfigurations.MomoPayApiUser;
                }
                if (!string.IsNullOrWhiteSpace(momoAdditionalConfigurations.MomoPayApiPassword))
                {
                    APIUserPassword = momoAdditionalConfigurations.MomoPayApiPassword;
                }

                absoluteUrl += MOMOPayConstants.RefundStatusURL + "/" + momoAdditionalConfigurations.RequestReferenceId;
            }

            // A token is minted up front only when this type needs one and none is held, so one
            // token serves many calls.
            if (isAPITokenRequired && string.IsNullOrWhiteSpace(MoMoPayAPIToken))
            {
                SetAPIToken();
            }

            // send to momo pay and return result to caller 




            response = RequestToMOMOPay(Newtonsoft.Json.JsonConvert.SerializeObject(Message), absoluteUrl, momoAdditionalConfigurations);

            // A null response means the send threw and was logged inside RequestToMOMOPay; it
            // reaches the caller as a null result.
            if (response != null)
            {
                //if request need authorized(because of invaild token) resend request
                if (isAPITokenRequired && response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // A 401 on a token-based call is taken as an expired token. Clearing it first
                    // is required because SetAPIToken does nothing while a token is present. The
                    // request is then sent once more, and a second 401 is returned to the caller
                    // unchanged.
                    MoMoPayAPIToken = null;
                    SetAPIToken();
                    response = RequestToMOMOPay(Newtonsoft.Json.JsonConvert.SerializeObject(Message), absoluteUrl, momoAdditionalConfigurations);
                }

                if (response != null)
                {
                    // Non-success status codes are still wrapped and returned, so the caller must
                    // inspect ResponseCode itself.
                    var responseStr = response.Content.ReadAsStringAsync().Result;

                    return new MOMOPayExternalRes()
                    {
                        ResponseStr = responseStr,
                        ResponseCode = response.StatusCode,
                        MoMoPayTxnTypeId = momoAdditionalConfigurations.TransactionType,
                        URL = absoluteUrl
                    };
                }
            }
            // Reached when sending failed on the final attempt.
            return null;
        }

        /// <summary>
        /// Private method to call momoPay API
        /// </summary>
        /// <param name="req"></param>
        /// <param name="url"></param>
        /// <param name="momoPayConfigurations"></param>
        /// <returns></returns>
        /// 
        private HttpResponseMessage RequestToMOMOPay(string req, string url, MOMOPayConfigurations momoPayConfigurations)
        {
            // Stays null if sending throws, which is how callers learn of transport failures.
            System.Net.Http.HttpResponseMessage response = null;
            // ORs TLS 1.2 into the process-wide ServicePointManager setting, keeping protocols
            // already enabled; it affects every connection in the process, not only this client.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12;
            // A new handler and client are created for each call and disposed at the end, so
            // authorization set on DefaultRequestHeaders never carries over to another request.
            using (var httpClientHandler = new System.Net.Http.HttpClientHandler())
            {

                using (var httpClient = new System.Net.Http.HttpClient(httpClientHandler))
                {

                    // Method stays at its default, GET, unless a branch below or the try block
                    // sets it.
                    System.Net.Http.HttpRequestMessage request = new System.Net.Http.HttpRequestMessage
                    {
                        RequestUri = new System.Uri(url)
                    };

                    #region         Build Request Header 
                    // Collection-side calls get the collection subscription key and the target
                    // environment, then per-type authorization and method.
                    if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.Oauth2V1Userinfo ||
                        momoPayConfigurations.TransactionType == MOMOPayTransactionType.R2PRequestToPay ||
                        momoPayConfigurations.TransactionType == MOMOPayTransactionType.GetR2PStatus
                        )
                    {
                        request.Headers.Add("Ocp-Apim-Subscription-Key", MomoPayCollectionPrimaryKey);
                        request.Headers.Add("X-Target-Environment", MoMoPayTargetEnvironment);

                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.BCAuthorize)
                        {


                            //set api token
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MoMoPayAPIToken);
                            if (!string.IsNullOrWhiteSpace(MomoPayRemittancesPrimaryKey))

                            {
                                request.Headers.Add("X-Callback-Url", (MomoPayRemittancesPrimaryKey.TrimEnd('/') + MOMOPayConstants.ProviderCallBackURL + momoPayConfigurations.RequestReferenceId));

                            }
                            else if (System.Web.HttpContext.Current == null)
                            {
                                request.Headers.Add("X-Callback-Url", GetURLBase + MOMOPayConstants.ProviderCallBackURL + momoPayConfigurations.RequestReferenceId);
                            }
                            else
                            {
                                request.Headers.Add("X-Callback-Url", (momoPayConfigurations.BaseURL + MOMOPayConstants.ProviderCallBackURL + momoPayConfigurations.RequestReferenceId));
                            }
                            //the login hint for the merchant we are trying to reach out to in order to authorize. can use PartyIdType other than MSISDN
                            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                            {
                                { "login_hint","ID:"+ momoPayConfigurations.MerchantLoginValue+"/MSISDN"},
                                { "scope","profile"},
                                { "access_type", "online"},

                            });

                            request.Method = System.Net.Http.HttpMethod.Post;

                        }

                        #region Merchant Authorization and Collection


                        else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.ReqOauth2Token)
                        {

                            var byteArray = Encoding.ASCII.GetBytes($"{APIReferenceId}:{APIKey}");
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                            {
                                { "grant_type","urn:openid:params:grant-type:ciba"},

                                { "auth_req_id",momoPayConfigurations.BcAuthRefId}
                            });

                            request.Method = HttpMethod.Post;
                        }

                        else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.Oauth2V1Userinfo)
                        {
                            // User info is fetched with the merchant's own bearer token from the
                            // configuration.
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", momoPayConfigurations.MerchantToken);

                            request.Method = HttpMethod.Get;
                        }
                        else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.R2PRequestToPay)
                        {
                            // api token for access token
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MoMoPayAPIToken);


                            // The callback header is sent only when MomoPayRemittancesPrimaryKey
                            // is non-blank. It joins that value with ProviderCallBackURL after
                            // trimming trailing slashes from both and adds no reference id, unlike
                            // the BCAuthorize callback.
                            if (!string.IsNullOrWhiteSpace(MomoPayRemittancesPrimaryKey))
                            {
                                request.Headers.Add("X-Callback-Url", (MomoPayRemittancesPrimaryKey.TrimEnd('/') + MOMOPayConstants.ProviderCallBackURL.TrimEnd('/')));

                            }

                            // X-Reference-Id carries the caller-chosen reference; GetR2PStatus
                            // later appends the same value to its URL.
                            request.Headers.Add("X-Reference-Id", momoPayConfigurations.RequestReferenceId);

                            request.Method = HttpMethod.Post;

                            // The body is the JSON text that SendMessage serialized from the
                            // message.
                            request.Content = new StringContent(req);
                        }

                        else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.GetR2PStatus)
                        {

                            // The status lookup is a GET authorized by the shared API token.
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MoMoPayAPIToken);
                            request.Method = HttpMethod.Get;
                        }

                        #endregion
                    }
                    #region Transfer
                    else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.Transfer || momoPayConfigurations.TransactionType == MOMOPayTransactionType.GetTransferStatus)
                    {
                        // Transfers and their status lookups share authorization, environment and
                        // the disbursement subscription key; only Transfer posts a body and a
                        // reference id.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MoMoPayAPIToken);
                        request.Headers.Add("X-Target-Environment", MoMoPayTargetEnvironment);
                        request.Headers.Add("Ocp-Apim-Subscription-Key", MomoPayDisbursmentPrimaryKey);


                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.Transfer)
                        {
                            request.Headers.Add("X-Reference-Id", momoPayConfigurations.RequestReferenceId);
                            request.Content = new StringContent(req);
                            request.Method = HttpMethod.Post;
                        }
                        else
                        {
                            request.Method = HttpMethod.Get;
                        }

                    }
                    #endregion


                    #region Refund

                    else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.RefundReq || momoPayConfigurations.TransactionType == MOMOPayTransactionType.RefundStatus)
                    {
                        // Refund calls use the merchant token from the configuration and, like
                        // transfers, the disbursement subscription key.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", momoPayConfigurations.MerchantToken);
                        request.Headers.Add("X-Target-Environment", MoMoPayTargetEnvironment);
                        request.Headers.Add("Ocp-Apim-Subscription-Key", MomoPayDisbursmentPrimaryKey);


                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.RefundReq)
                        {
                            request.Headers.Add("X-Reference-Id", momoPayConfigurations.RequestReferenceId);
                            request.Content = new StringContent(req);
                            request.Method = HttpMethod.Post;
                        }
                        else
                        {
                            request.Method = HttpMethod.Get;
                        }

                    }

                    #endregion

                    else
                    {
                        #region Authentication and Token Service


                        // Every other type lands in this branch, including the setup calls and
                        // BCAuthorize, BCAuthStatus and ReqOauth2Token. CreateAPIUserId sends the
                        // GUID stored by SetAPIToken, which becomes the new user's id.
                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.CreateAPIUserId)
                        {
                            request.Headers.Add("X-Reference-Id", APIReferenceId);
                        }


                        // GenerateToken, ReqOauth2Token and BCAuthStatus use Basic authorization:
                        // APIReferenceId:APIKey as ASCII bytes, then Base64. The auth checks here
                        // select disjoint types, so the Authorization header is never set twice.
                        if (CheckIfRequireAPIBasicAuth(momoPayConfigurations.TransactionType))
                        {
                            var byteArray = Encoding.ASCII.GetBytes($"{APIReferenceId}:{APIKey}");
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

                        }

                        // BCAuthorize is authorized with the shared API token.
                        if (CheckIfRequireAPIBearerAuth(momoPayConfigurations.TransactionType))
                        {
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MoMoPayAPIToken);
                        }
                        if (CheckIfRequireMerchantBearerAuth(momoPayConfigurations.TransactionType))
                        {
                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MerchantsTokens[momoPayConfigurations.MerchantRefId]);
                        }
                        #endregion

                        #region MergedToDeposite
                        // The subscription key follows the product. BCAuthorize and ReqOauth2Token
                        // get CollectionWithNewCapabilitiesPrimaryKey. Types mapped to
                        // Remittances, such as GenerateToken or BCAuthStatus, fall to the last
                        // branch and use MomoPayCollectionPrimaryKey.
                        if (GetMoMoPayProduct(momoPayConfigurations.TransactionType) == MOMOPayConstants.MoMoPayProduct.Disbursments)
                        {
                            request.Headers.Add("Ocp-Apim-Subscription-Key", MomoPayDisbursementWithNewCapabilitiesPrimaryKey);
                        }
                        else if (GetMoMoPayProduct(momoPayConfigurations.TransactionType) == MOMOPayConstants.MoMoPayProduct.Collection)
                        {
                            request.Headers.Add("Ocp-Apim-Subscription-Key", CollectionWithNewCapabilitiesPrimaryKey);
                        }
                        else
                        {
                            request.Headers.Add("Ocp-Apim-Subscription-Key", MomoPayCollectionPrimaryKey);
                        }
                        #endregion

                        //add to check for no need items
                        if (CheckIfTransactionNeedEnvironment(momoPayConfigurations.TransactionType))
                        {
                            // In this branch the environment header goes to BCAuthorize,
                            // BCAuthStatus, ReqOauth2Token, GetAccountBalance and
                            // ValidateAccountHolder; setup calls such as GenerateToken go without
                            // it.
                            request.Headers.Add("X-Target-Environment", MoMoPayTargetEnvironment);
                        }

                        // Only BCAuthorize asks for a callback. A non-blank
                        // MomoPayRemittancesPrimaryKey, with trailing slashes trimmed, is used as
                        // the base, otherwise GetURLBase; ProviderCallBackURL and the request
                        // reference id follow in both cases.
                        if (CheckIfRequireCallBack(momoPayConfigurations.TransactionType))
                        {
                            if (!string.IsNullOrWhiteSpace(MomoPayRemittancesPrimaryKey))

                            {
                                request.Headers.Add("X-Callback-Url", (MomoPayRemittancesPrimaryKey.TrimEnd('/') + MOMOPayConstants.ProviderCallBackURL + momoPayConfigurations.RequestReferenceId));

                            }
                            else
                            {
                                //add for momo pay provider
                                request.Headers.Add("X-Callback-Url", (GetURLBase + MOMOPayConstants.ProviderCallBackURL + momoPayConfigurations.RequestReferenceId));
                            }

                        }


                        // For a MerchantLoginValue X the hint reads ID:X/MSISDN. The form is
                        // URL-encoded, so characters such as spaces or plus signs in the value are
                        // escaped.
                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.BCAuthorize)
                        {


                            //the login hint for the merchant we are trying to reach out to in order to authorize. can use PartyIdType other than MSISDN
                            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                            {
                                { "login_hint","ID:"+ momoPayConfigurations.MerchantLoginValue+"/MSISDN"},
                                { "scope","profile"},
                                { "access_type", "online"},
                            });
                        }

                        // BCAuthStatus and ReqOauth2Token send the same CIBA grant form, naming
                        // the pending authorization by the BcAuthRefId in the configuration.
                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.BCAuthStatus ||
                            momoPayConfigurations.TransactionType == MOMOPayTransactionType.ReqOauth2Token)
                        {
                            request.Content = new FormUrlEncodedContent(new Dictionary<string, string> {
                            { "grant_type","urn:openid:params:grant-type:ciba"},
                            { "auth_req_id",momoPayConfigurations.BcAuthRefId}});

                        }


                        //check if reference is required

                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.R2PRequestToPay ||
                            momoPayConfigurations.TransactionType == MOMOPayTransactionType.Transfer)
                        {
                            request.Headers.Add("X-Reference-Id", momoPayConfigurations.RequestReferenceId);
                        }
                    }
                    #endregion



                    try
                    {
                        // The setup calls are always POSTs: with a null req, as for the key and
                        // token requests, no body is sent, while CreateAPIUserId posts its JSON.
                        if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.CreateAPIUserId ||
                                                                momoPayConfigurations.TransactionType == MOMOPayTransactionType.CreateAPIKey ||
                                                                momoPayConfigurations.TransactionType == MOMOPayTransactionType.GenerateToken
                            )
                        {
                            StringContent content = null;
                            if (req != null)
                                content = new StringContent(req);

                            request.Method = System.Net.Http.HttpMethod.Post;
                            request.Content = content;
                        }
                        else if (momoPayConfigurations.TransactionType == MOMOPayTransactionType.BCAuthorize ||
                                    momoPayConfigurations.TransactionType == MOMOPayTransactionType.BCAuthStatus ||
                                    momoPayConfigurations.TransactionType == MOMOPayTransactionType.ReqOauth2Token)
                        {
                            // The back-channel flows are POSTs too; their form bodies were
                            // attached above.
                            request.Method = HttpMethod.Post;
                        }
                        // Blocking on .Result makes the call synchronous; transport failures
                        // surface as exceptions, usually wrapped in AggregateException, and land
                        // in the catch.
                        response = httpClient.SendAsync(request).Result;

                    }
                    catch (Exception e)
                    {

                        // Failures are logged and swallowed, so the method returns null instead of
                        // throwing.
                        LogException(e);
                        Framework.Manager.LogManager.LogMessage(e.ToString(), Common.Constants.LogConstants.LogLevels.Minor);


                    }
                    finally
                    {
                        // Responses to these types carry an API key or an access token, so their
                        // bodies are logged as [hidden].
                        bool responseHoldsSecret = momoPayConfigurations.TransactionType == MOMOPayTransactionType.CreateAPIKey ||
                                                   momoPayConfigurations.TransactionType == MOMOPayTransactionType.GenerateToken ||
                                                   momoPayConfigurations.TransactionType == MOMOPayTransactionType.ReqOauth2Token;
                        // When response is null the null-conditional chain yields null, which
                        // string.Format writes as empty, so logging does not throw.
                        string log = string.Format("HostId {0} URL:{1} , Response:{2}", HostID, url, responseHoldsSecret ? "[hidden]" : response?.Content?.ReadAsStringAsync()?.Result);
                        Framework.Manager.LogManager.LogMessage(log, Common.Constants.LogConstants.LogLevels.Minor);
                    }
                }

            }


            // The response may carry any status; callers check StatusCode themselves.
            return response;
        }

        private bool CheckIfRequireCallBack(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {
            // In the generic branch of RequestToMOMOPay this decides whether an X-Callback-Url
            // header is added.
            return transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthorize;
        }

        /// <summary>"
        /// Communications with MOMOPay includes different products .
        /// This function decides which APIM Products will be used for teh specific transaction type.
        /// </summary>
        /// <param name="transactionType"></param>
        /// <returns></returns>
        private MOMOPayConstants.MoMoPayProduct GetMoMoPayProduct(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {
            // The product chosen here is turned into a subscription key by the generic branch of
            // RequestToMOMOPay; anything not listed falls through to Remittances.
            if (transactionType == MOMOPayConstants.MOMOPayTransactionType.Transfer ||
                transactionType == MOMOPayConstants.MOMOPayTransactionType.GetTransferStatus)
                return MOMOPayConstants.MoMoPayProduct.Disbursments;

            else if (transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthorize ||
                transactionType == MOMOPayConstants.MOMOPayTransactionType.ReqOauth2Token)
                return MOMOPayConstants.MoMoPayProduct.Collection;

            return MOMOPayConstants.MoMoPayProduct.Remittances;
        }

        /// <summary>
        /// needAPIAuth used for specific transactionTypes
        /// </summary>
        /// <param name="transactionType"></param>
        /// <returns></returns>
        private bool CheckIfRequireAPIBasicAuth(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {



            // These three types authenticate with Basic credentials built from APIReferenceId and
            // APIKey instead of a bearer token.
            return (transactionType == MOMOPayConstants.MOMOPayTransactionType.GenerateToken
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.ReqOauth2Token
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthStatus);
        }


        private bool CheckIfRequireMerchantBearerAuth(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {



            return false;
        }

        /// <summary>
        /// needAPIAuth used for specific transactionTypes
        /// </summary>
        /// <param name="transactionType"></param>
        /// <returns></returns>
        private bool CheckIfRequireAPIBearerAuth(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {



            // Within the generic branch, BCAuthorize is the one type that carries the shared API
            // token.
            return (transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthorize);
        }
        /// <summary>
        /// check if trasnactionType need environment (sandbox or production)
        /// </summary>
        /// <param name="transactionType"></param>
        /// <returns></returns>
        private bool CheckIfTransactionNeedEnvironment(MOMOPayConstants.MOMOPayTransactionType transactionType)
        {
            // Consulted only in the generic branch of RequestToMOMOPay; setup calls such as
            // CreateAPIUserId, CreateAPIKey and GenerateToken are absent, so they go without the
            // environment header.
            return (transactionType == MOMOPayConstants.MOMOPayTransactionType.R2PRequestToPay
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.GetR2PStatus
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.GetAccountBalance
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.ValidateAccountHolder
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.Oauth2V1Userinfo

                 || transactionType == MOMOPayConstants.MOMOPayTransactionType.Transfer

                 || transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthorize
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.BCAuthStatus
                || transactionType == MOMOPayConstants.MOMOPayTransactionType.ReqOauth2Token

                );
        }

        public override ExternalResponseBase SendMessageOnConnected(ExternalRequestBase Message)
        {
            throw new NotImplementedException();
        }
    }
}
