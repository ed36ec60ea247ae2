/*
 * Saves and queries bank-owned groups through stored procedures via DataAccessDapper.
 * SaveGroupCategoryCode makes the same Id-based choice between update and insert as the accounts
 * helper, and each branch is fed by its own private wrapper. The other methods filter by bank id,
 * most with one more key (group name, group id or category code id). They return a list, a single
 * value or a single group. The private name strings are the parameter names passed to the
 * procedures.
 */
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class GroupCategoryCodeDbHelper
    {
        private static string Id = "Id";

        private static string GroupName = "GroupName";

        private static string BankId = "BankId";

        private static string AutoSettlementDays = "AutoSettlementDays";

        private static string CategoryCodeId = "CategoryCodeId";

        /// <summary>
        /// Returns the converted scalar from the chosen procedure, or -1 when entity is null. Id 5
        /// updates group 5, while Id 0 inserts a new group.
        /// </summary>
        public static long SaveGroupCategoryCode(Common.DbPropertyLayer.GroupCategoryCode entity)
        {
            long insertResult = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters queryParam = WrapeObjectUpdate(entity);
                    var updateRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeUpdate.ToString(),
                                queryParam);

                    insertResult = System.Convert.ToInt64(updateRes);
                }
                else
                {
                    DynamicParameters queryParam = WrapeObjectInsert(entity);
                    var insertRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeInsert.ToString(),
                                queryParam);

                    insertResult = System.Convert.ToInt64(insertRes);
                }
            }

            return insertResult;
        }

        /// <summary>
        /// Sends Id, GroupName, BankId and AutoSettlementDays. CategoryCodeId is not part of a
        /// group save and is used only as a lookup key further down.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.GroupCategoryCode objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(GroupName, objectModel.GroupName);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(AutoSettlementDays, objectModel.AutoSettlementDays);
            return parameters;
        }

        /// <summary>
        /// Parameters are matched by name, so putting AutoSettlementDays before BankId, unlike the
        /// update wrapper, has no effect. Id is left out for a new row.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.GroupCategoryCode objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(GroupName, objectModel.GroupName);
            parameters.Add(AutoSettlementDays, objectModel.AutoSettlementDays);
            parameters.Add(BankId, objectModel.BankId);
            return parameters;
        }

        /// <summary>
        /// Returns every group the list procedure yields for one bank, mapped to GroupCategoryCode.
        /// </summary>
        public static List<Common.DbPropertyLayer.GroupCategoryCode> FetchAllGroupsByBankId(long bankId)
        {
            var parameter = new DynamicParameters();
            parameter.Add(BankId, bankId);
            var result = DataAccessDapper.
                SelectList<Common.DbPropertyLayer.GroupCategoryCode>(true, Common.Constants.Procedures.solranex_FetchAllGroupsByBankId.ToString(),
                parameter);
            return result;
        }

        /// <summary>
        /// Sends both bank id and name, so the check is scoped to one bank, and the long returned
        /// is whatever the procedure selects for that pair.
        /// </summary>
        public static long? CheckIfGroupNameExist(long bankId, string groupName)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(BankId, bankId);
            parameter.Add(GroupName, groupName);
            var result = DataAccessDapper.
                    SelectSingleObject<long>(true, Common.Constants.Procedures.solranex_CheckIfGroupNameExist.ToString(),
                    parameter);
            return result;
        }

        /// <summary>
        /// Checks a group id against a bank. The group id is bound under the Id name, not GroupId,
        /// so it must match the procedure's Id parameter.
        /// </summary>
        public static bool CheckIfGroupExistInBank(long bankId, long groupId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(BankId, bankId);
            parameter.Add(Id, groupId);
            var result = DataAccessDapper.SelectSingleObject<bool>(true, Common.Constants.Procedures.solranex_CheckIfGroupExistInBank, parameter);

            return result;
        }

        /// <summary>
        /// Binds the same bank-and-Id pair as the existence check, but maps the whole group row
        /// instead of a bool.
        /// </summary>
        public static Common.DbPropertyLayer.GroupCategoryCode FetchGroup(long bankId, long groupId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(BankId, bankId);
            parameter.Add(Id, groupId);
            var result = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.GroupCategoryCode>(true, Common.Constants.Procedures.solranex_FetchGroupData, parameter);

            return result;
        }

        /// <summary>
        /// Finds the group for a category code within a bank, and this is the only method here that
        /// binds CategoryCodeId.
        /// </summary>
        public static Common.DbPropertyLayer.GroupCategoryCode GetGroupByBankIdAndCategoryCodeId(long bankId, long categoryCodeId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(BankId, bankId);
            parameter.Add(CategoryCodeId, categoryCodeId);
            return DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.GroupCategoryCode>(true, Common.Constants.Procedures.solranex_GetGroupByBankIdAndCategoryCodeId, parameter);
        }
    }
}
