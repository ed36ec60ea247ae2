/*
 * Saves and reads one row of per-group payment account settings through stored procedures, with
 * every call going through DataAccessDapper. SaveGroupCategoryCode uses the entity's Id to choose
 * the update or insert procedure. It fills that procedure's parameters through one of two private
 * wrappers, which differ only in whether Id is sent. The two GetGroupCategoryCodeAccounts
 * overloads look a row up by group alone, or by group and bank. The static name strings are the
 * parameter names each procedure receives, and Dapper binds them by name, so they must match the
 * procedure's declared parameters.
 */
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class GroupCategoryCodeAccountsDbHelper
    {
        /// <summary>
        /// The id and account-id names are public, while the flag and setting names below are
        /// private to this class.
        /// </summary>
        public static string Id = "Id";

        public static string GroupId = "GroupId";

        public static string CyberSourceAccountId = "CyberSourceAccountId";

        public static string MIGSAccountId = "MIGSAccountId";

        public static string MPGSAccountId = "MPGSAccountId";

        private static string PayLinkEnabled = "PayLinkEnabled";

        private static string EnForce3DS = "EnForce3DS";

        private static string IsTokenized = "IsTokenized";

        private static string TokenizationType = "TokenizationType";

        private static string InvoiceCloudEnable = "InvoiceCloudEnable";

        private static string SettlementCurrency = "SettlementCurrency";

        private static string MomopayEnable = "MomopayEnable";

        private static string NotifyURL = "NotifyURL";

        /// <summary>
        /// Returns the scalar the chosen procedure selects, converted to long, and -1 means the
        /// entity was null and nothing ran. For example, Id = 17 runs the update procedure with Id
        /// 17, while Id = 0 or any negative Id runs the insert without an Id parameter.
        /// </summary>
        public static long SaveGroupCategoryCode(Common.DbPropertyLayer.GroupCategoryCodeAccounts entity)
        {
            long insertResult = -1;
            if (entity != null)
            {
                // Any Id above zero is treated as an existing row, so a new entity must carry 0 or
                // less or it goes to the update procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters queryParam = WrapeObjectUpdate(entity);
                    var updateRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeAccountsUpdate.ToString(),
                                queryParam);

                    // Convert.ToInt64 turns a null scalar into 0, so a procedure that selects
                    // nothing gives 0 rather than -1.
                    insertResult = System.Convert.ToInt64(updateRes);
                }
                else
                {
                    DynamicParameters queryParam = WrapeObjectInsert(entity);
                    var insertRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeAccountsInsert.ToString(),
                                queryParam);

                    insertResult = System.Convert.ToInt64(insertRes);
                }
            }

            return insertResult;
        }

        /// <summary>
        /// Looks the settings row up by GroupId only, through a different procedure from the
        /// overload below, which also filters by bank.
        /// </summary>
        public static Common.DbPropertyLayer.GroupCategoryCodeAccounts GetGroupCategoryCodeAccounts(long groupId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(GroupId, groupId);
            var results = DataAccessDapper.
                    SelectSingleObject<Common.DbPropertyLayer.GroupCategoryCodeAccounts>
                    (false, Common.Constants.Procedures.solranex_GetGroupCategoryCodeAccountsByGroupId.ToString(), parameter);

            return results;
        }

        public static Common.DbPropertyLayer.GroupCategoryCodeAccounts GetGroupCategoryCodeAccounts(long groupId, long bankId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(GroupId, groupId);
            // BankId is written as a literal here because this class has no name field for it, and
            // it must still match the procedure's parameter name.
            parameter.Add("BankId", bankId);
            var results = DataAccessDapper.
                    SelectSingleObject<Common.DbPropertyLayer.GroupCategoryCodeAccounts>
                    (false, Common.Constants.Procedures.solranex_GetGroupCategoryCodeAccountsByGroupIdAndBankId.ToString(), parameter);

            return results;
        }

        /// <summary>
        /// Builds the update parameters from every settable property plus Id, which the insert
        /// wrapper leaves out.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.GroupCategoryCodeAccounts objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(GroupId, objectModel.GroupId);
            parameters.Add(CyberSourceAccountId, objectModel.CyberSourceAccountId);
            parameters.Add(MIGSAccountId, objectModel.MIGSAccountId);
            parameters.Add(MPGSAccountId, objectModel.MPGSAccountId);
            parameters.Add(PayLinkEnabled, objectModel.PayLinkEnabled);
            parameters.Add(EnForce3DS, objectModel.EnForce3DS);
            parameters.Add(IsTokenized, objectModel.IsTokenized);
            parameters.Add(TokenizationType, objectModel.TokenizationType);
            parameters.Add(InvoiceCloudEnable, objectModel.InvoiceCloudEnable);
            parameters.Add(SettlementCurrency, objectModel.SettlementCurrency);
            parameters.Add(MomopayEnable, objectModel.MomopayEnable);
            parameters.Add(NotifyURL, objectModel.NotifyURL);


            return parameters;
        }

        /// <summary>
        /// Sends the same parameters as the update wrapper except Id, since a new row has none yet,
        /// so a new column has to be added to both wrappers.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.GroupCategoryCodeAccounts objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(GroupId, objectModel.GroupId);
            parameters.Add(CyberSourceAccountId, objectModel.CyberSourceAccountId);
            parameters.Add(MIGSAccountId, objectModel.MIGSAccountId);
            parameters.Add(MPGSAccountId, objectModel.MPGSAccountId);
            parameters.Add(PayLinkEnabled, objectModel.PayLinkEnabled);
            parameters.Add(EnForce3DS, objectModel.EnForce3DS);
            parameters.Add(IsTokenized, objectModel.IsTokenized);
            parameters.Add(TokenizationType, objectModel.TokenizationType);
            parameters.Add(InvoiceCloudEnable, objectModel.InvoiceCloudEnable);
            parameters.Add(SettlementCurrency, objectModel.SettlementCurrency);
            parameters.Add(MomopayEnable, objectModel.MomopayEnable);
            parameters.Add(NotifyURL, objectModel.NotifyURL);


            return parameters;
        }
    }
}
