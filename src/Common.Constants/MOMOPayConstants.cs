/*
 * Holds relative paths for the collection and disbursement calls and for the callback, plus
 * numbered call types and products. GenerateTokenURL, oauth2Token and ProviderCallBackURL end with
 * a slash and the other paths do not, which matters for whatever is joined after them.
 */
namespace Common.Constants
{
    public static class MOMOPayConstants
    {
        public const string ProviderCallBackURL = "/api/MomoPay/Callback/";
        public const string CreateAPIUserURL = "/v1_0/apiuser";
        public const string GenerateTokenURL = "/collection/token/";
        public const string BCAuthorizeURL = "/collection/v1_0/bc-authorize";
        public const string oauth2Token = "/collection/oauth2/token/";
        public const string oauth2V1Userinfo = "/collection/oauth2/v1_0/userinfo";
        public const string R2PURL = "/collection/v1_0/requesttopay";
        public const string TransferURL = "/disbursement/v1_0/transfer";
        /// <summary>
        /// Same string as TransferURL, just as RefundStatusURL equals RefundURL, so each status
        /// call and its request share one path.
        /// </summary>
        public const string TransferStatusURL = "/disbursement/v1_0/transfer";
        public const string RefundURL = "/disbursement/v1_0/refund";
        public const string RefundStatusURL = "/disbursement/v1_0/refund";

        public enum RefundType
        {
        }

        public enum MomoRefundStatus
        {
        }

        /// <summary>
        /// Numbers 17 call types from 1 to 17 without gaps, so 0 has no name.
        /// </summary>
        public enum MOMOPayTransactionType
        {
            BCAuthorize = 1,
            ReqOauth2Token = 2,
            Transfer = 3,
            R2PRequestToPay = 4,
            GenerateToken = 5,
            GetR2PStatus = 6,
            Oauth2V1Userinfo = 7,
            BCAuthStatus = 8,
            CreateAPIKey = 9,
            CreateAPIUserId = 10,
            GetTransferStatus = 11,
            RefundReq = 12,
            RefundStatus = 13,
            GetAccountBalance = 14,
            GetStatus = 15,
            PreApproveWithBC = 16,
            ValidateAccountHolder = 17
        }

        /// <summary>
        /// Starts at 1, so a product left at its default 0 matches none of these.
        /// </summary>
        public enum MoMoPayProduct
        {
            Collection = 1,
            Disbursments = 2,
            Remittances = 3
        }
    }
}
