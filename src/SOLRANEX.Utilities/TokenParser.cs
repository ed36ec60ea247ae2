/*
 * Splits BASE24 token data into Token records and picks out the Q2, P2 and VN tokens as typed
 * objects. The Get*TokenData methods take the list that GetAllTokens returns, search it by id and
 * use the first match. They return null where the list is null or lacks that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.Utilities
{
    /// <summary>
    /// Reads BASE24 token data (mVisa field 63): a header "& " with the token count (5 digits) and the whole length
    /// (5 digits), then each token as "! ", its id (2 characters), its data length (5 digits), a space and its data.
    /// </summary>
    public static class TokenParser
    {
        public const string Q2TokenId = "Q2";
        public const string P2PTokenId = "P2";
        public const string VisaNetSwitchTokenId = "VN";

        public static List<Token> GetAllTokens(string tokenData)
        {
            var tokens = new List<Token>();
            // Null input, input without the "& " header, or input shorter than the 12-character
            // header gives an empty list. The header's count and total length are not read; tokens
            // are found by walking the string.
            if (string.IsNullOrEmpty(tokenData) || !tokenData.StartsWith("& ") || tokenData.Length < 12)
                return tokens;
            int pos = 12;
            // The walk stops at the first position that lacks a full 10-character prefix or does
            // not start with "! ". For example, a token at 12 has its id at 14, its length at
            // 16–20 and its data from 22.
            while (pos + 10 <= tokenData.Length && tokenData.Substring(pos, 2) == "! ")
            {
                int length;
                // A non-numeric length ends the walk but keeps the tokens already read.
                if (!int.TryParse(tokenData.Substring(pos + 4, 5), out length))
                    break;
                int start = pos + 10;
                // Data cut short by the end of the string is kept as it is. The position still
                // advances by the declared length, so the loop then ends.
                tokens.Add(new Token { Id = tokenData.Substring(pos + 2, 2), Data = tokenData.Substring(start, Math.Min(length, tokenData.Length - start)) });
                pos = start + length;
            }
            return tokens;
        }

        public static P2PTokenData GetQ2TokenData(List<Token> tokens)
        {
            return GetP2PTokenData(tokens, Q2TokenId);
        }

        public static P2PTokenData GetP2PTokenData(List<Token> tokens)
        {
            return GetP2PTokenData(tokens, P2PTokenId);
        }

        public static VisaNetSwitchTokenData GetVisaNetSwitchTokenData(List<Token> tokens)
        {
            var token = tokens?.FirstOrDefault(t => t.Id == VisaNetSwitchTokenId);
            return token == null ? null : new VisaNetSwitchTokenData { ACCT_ID1 = token.Data.Trim() };
        }

        private static P2PTokenData GetP2PTokenData(List<Token> tokens, string id)
        {
            var token = tokens?.FirstOrDefault(t => t.Id == id);
            if (token == null)
                return null;
            string data = token.Data ?? string.Empty;
            // The first 19 characters are the card number and the trimmed rest is the name. Data
            // of 19 characters or fewer is all card number and gives an empty name.
            return new P2PTokenData
            {
                CardNumber = data.Length > 19 ? data.Substring(0, 19) : data,
                Name = data.Length > 19 ? data.Substring(19).Trim() : string.Empty
            };
        }
    }
}
