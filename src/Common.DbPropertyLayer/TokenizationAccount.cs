/*
 * Holds an operator ID, secret and API keys, a tokenization type code and an optional token ID for
 * one account.
 */
using Common.Constants;

namespace Common.DbPropertyLayer
{
    public class TokenizationAccount
    {
        public long Id { get; set; }

        public string OperatorId { get; set; }

        public string SecretKey { get; set; }

        public string ApiKey { get; set; }

        public int TokenizationType { get; set; }

        public long? TokenId { get; set; }
    }
}
