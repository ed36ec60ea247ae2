/*
 * Manages links between groups and category codes within a bank through stored procedures.
 * SaveGroupCategoryCode creates or updates one link row using the same Id rule as the other
 * helpers, with private wrappers supplying GroupId, CategoryCodeId and BankId. The read methods
 * return all links for a bank, group-with-code rows for a bank, or the link for one category code.
 * DeleteGroupCode calls the delete procedure with all three keys.
 */
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class GroupCategoryCodeRelationDbHelper
    {
        public static string Id = "Id";

        public static string GroupId = "GroupId";

        public static string BankId = "BankId";

        public static string CategoryCodeId = "CategoryCodeId";

        /// <summary>
        /// Follows the same save pattern: -1 for a null entity, the update procedure when Id &gt; 0
        /// (Id 9 updates link 9), and the insert otherwise. The long returned is the procedure's
        /// scalar.
        /// </summary>
        public static long SaveGroupCategoryCode(Common.DbPropertyLayer.GroupCategoryCodeRelation entity)
        {
            long insertResult = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters queryParam = WrapeObjectUpdate(entity);
                    var updateRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeRelationUpdate.ToString(),
                                queryParam);

                    insertResult = System.Convert.ToInt64(updateRes);
                }
                else
                {
                    DynamicParameters queryParam = WrapeObjectInsert(entity);
                    var insertRes = DataAccessDapper.
                                ExecuteScalar(false, Common.Constants.Procedures.solranex_GroupCategoryCodeRelationInsert.ToString(),
                                queryParam);

                    insertResult = System.Convert.ToInt64(insertRes);
                }
            }

            return insertResult;
        }

        /// <summary>
        /// Returns the plain link rows for a bank, while GetBankGroupsWithCategoryCodes below reads
        /// a different procedure into GroupsWithCategoryCodes.
        /// </summary>
        public static List<Common.DbPropertyLayer.GroupCategoryCodeRelation> GetAllCategoryCodesRelationByBankId(long bankId)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add(BankId, bankId);
            var results = DataAccessDapper.
                    SelectList<Common.DbPropertyLayer.GroupCategoryCodeRelation>
                    (true, Common.Constants.Procedures.solranex_getAllCategoryCodesRelationByBankId,
                    param);

            return results;
        }

        /// <summary>
        /// The status is the single long the delete procedure selects. The starting -1 is replaced
        /// by that value on every call, so -1 comes back only if the procedure selects it.
        /// </summary>
        public static long DeleteGroupCode(long bankId, int categoryCodeId, long groupId)
        {
            long deleteStatus = -1;
            DynamicParameters queryParam = new DynamicParameters();
            queryParam.Add(BankId, bankId);
            queryParam.Add(GroupId, groupId);
            queryParam.Add(CategoryCodeId, categoryCodeId);
            deleteStatus = DataAccessDapper.
                    SelectSingleObject<long>(true, Common.Constants.Procedures.solranex_GroupCategoryCodeRelationDelete,
                    queryParam);
            return deleteStatus;
        }

        /// <summary>
        /// Looks up the link for a category code within one bank, and the categoryCode argument is
        /// bound under the CategoryCodeId name.
        /// </summary>
        public static Common.DbPropertyLayer.GroupCategoryCodeRelation GetGroupCategoryCodeByCategoryId(long bankId, long categoryCode)
        {
            DynamicParameters queryParam = new DynamicParameters();
            queryParam.Add(BankId, bankId);
            queryParam.Add(CategoryCodeId, categoryCode);
            var result = DataAccessDapper.
                SelectSingleObject<Common.DbPropertyLayer.GroupCategoryCodeRelation>(true, Common.Constants.Procedures.solranex_GetGroupCategoryCodeByCategoryId, queryParam);
            return result;
        }

        /// <summary>
        /// Reads group-with-category-code rows for one bank into GroupsWithCategoryCodes, binding
        /// only BankId.
        /// </summary>
        public static List<Common.DbPropertyLayer.GroupsWithCategoryCodes> GetBankGroupsWithCategoryCodes(long bankId)
        {

            DynamicParameters param = new DynamicParameters();
            param.Add(BankId, bankId);
            var groupsCategoryCodes = DataAccessDapper.
                SelectList<Common.DbPropertyLayer.GroupsWithCategoryCodes>(true, Common.Constants.Procedures.solranex_GetAllGroupCategoryRelationByBankId,
                param);

            return groupsCategoryCodes;
        }

        /// <summary>
        /// Binds Id plus the three link keys, and the insert wrapper below binds the same keys
        /// without Id.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.GroupCategoryCodeRelation objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(GroupId, objectModel.GroupId);
            parameters.Add(CategoryCodeId, objectModel.CategoryCodeId);
            parameters.Add(BankId, objectModel.BankId);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.GroupCategoryCodeRelation objectModel)
        {
            var parameters = new DynamicParameters();
            parameters.Add(GroupId, objectModel.GroupId);
            parameters.Add(CategoryCodeId, objectModel.CategoryCodeId);
            parameters.Add(BankId, objectModel.BankId);
            return parameters;
        }
    }
}
