/*
 * Saves and loads tokenization account records holding an operator id, a secret key, an API key, a
 * tokenization type and a token id. SaveTokenizationAccount sends entities with a positive Id
 * through WrapeObjectUpdate to the update procedure and all others through WrapeObjectInsert to
 * the insert procedure. GetTokenizationAccount selects one record by id under the same @Id name.
 */
using System;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: TokenizationAccount.
    /// </summary>
    public class TokenizationAccountDBHelper
    {
        //Column Names: 
        private static string Id = "@Id";
        private static string OperatorId = "@OperatorId";
        private static string SecretKey = "@SecretKey";
        private static string ApiKey = "@ApiKey";
        private static string TokenizationType = "@TokenizationType";
        private static string TokenId = "@TokenId";

        public static long SaveTokenizationAccount(TokenizationAccount entity)
        {
            // Returns -1 without a database call when entity is null. Otherwise it returns the
            // chosen procedure's scalar converted with Convert.ToInt64, which gives 0 for a null
            // scalar.
            long result = -1;
            if (entity != null)
            {
                // For example, Id 0 or -5 takes the insert branch, and Id 7 takes the update
                // branch with @Id = 7.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TokenizationAccountUpdate.ToString(), p);
                    result = Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TokenizationAccountInsert.ToString(), p);
                    result = Convert.ToInt64(o);
                }
            }
            return result;
        }
        public static TokenizationAccount GetTokenizationAccount(long tokenizationAccountId)
        {
            DynamicParameters p = new DynamicParameters();
            // This uses the same @Id name as the update path, so the lookup and the update share
            // one parameter name.
            p.Add(Id, tokenizationAccountId);
            TokenizationAccount tokenizationAccount = DataAccessDapper.SelectSingleObject<TokenizationAccount>(true, Procedures.solranex_TokenizationAccountSelect.ToString(), p);
            return tokenizationAccount;
        }

        private static DynamicParameters WrapeObjectInsert(TokenizationAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(OperatorId, objectModel.OperatorId);
            p.Add(SecretKey, objectModel.SecretKey);
            p.Add(ApiKey, objectModel.ApiKey);
            p.Add(TokenizationType, objectModel.TokenizationType);
            p.Add(TokenId, objectModel.TokenId);
            return p;
        }
        private static DynamicParameters WrapeObjectUpdate(TokenizationAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(OperatorId, objectModel.OperatorId);
            p.Add(SecretKey, objectModel.SecretKey);
            p.Add(ApiKey, objectModel.ApiKey);
            p.Add(TokenizationType, objectModel.TokenizationType);
            p.Add(TokenId, objectModel.TokenId);
            return p;
        }
    }
}
