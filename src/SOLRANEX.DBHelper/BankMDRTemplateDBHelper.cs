/*
 * Loads, saves and searches bank MDR templates through stored procedures with Dapper parameters. A
 * single read is scoped by both template id and bank id, and the search passes paging and sorting
 * values straight from the request. Saving stamps dates on the passed entity before the private
 * wrappers copy its fields into parameters. The scalar the procedure returns then becomes the
 * result id.
 */
namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Message;
    using Common.Message.BankMessages;
    using Dapper;
    using SOLRANEX.Data;
    using System;
    using System.Collections.Generic;

    public class BankMDRTemplateDBHelper
    {
        private static string Id = "@Id";
        private static string BankId = "@BankId";
        private static string TemplateName = "@TemplateName";
        private static string IsDeleted = "@IsDeleted";
        private static string CreateDate = "@CreateDate";
        private static string UpdateDate = "@UpdateDate";
        private static string TerminalTypeId = "@TerminalTypeId";

        /// <summary>
        /// Sends both the template id and the bank id and returns the single object the procedure
        /// yields for that pair.
        /// </summary>
        public static BankMDRTemplate GetBankMDRTemplate(long id, long bankId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", id);
            parameters.Add("@BankId", bankId);
            var result = DataAccessDapper.SelectSingleObject<BankMDRTemplate>(isNoLock: true, storeProcedure: Procedures.solranex_BankMDRTemplateSelectById.ToString(), parameters: parameters);
            return result;
        }

        /// <summary>
        /// Mutates the caller's entity: update sets UpdateDate, and insert sets CreateDate and
        /// UpdateDate and forces IsDeleted to false, so callers see the stamped values afterwards.
        /// Returns -1 for null. The scalar goes through Convert.ToInt32, so a value above
        /// 2,147,483,647 throws OverflowException even though the method returns long.
        /// </summary>
        public static long SaveBankMDRTemplate(BankMDRTemplate entity)
        {
            long id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    entity.UpdateDate = DateTime.Now;
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankMDRTemplateUpdate.ToString(), parameters);
                    id = Convert.ToInt32(data);
                }
                else
                {
                    // CreateDate and UpdateDate come from two separate DateTime.Now reads, so they
                    // can differ by a few ticks.
                    entity.CreateDate = DateTime.Now;
                    entity.UpdateDate = DateTime.Now;
                    entity.IsDeleted = false;
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankMDRTemplateInsert.ToString(), parameters);
                    id = Convert.ToInt32(data);
                }
            }
            return id;
        }

        /// <summary>
        /// A null request throws NullReferenceException at the first property read. No range checks
        /// are applied, so DisplayStart and DisplayLength reach the procedure as given.
        /// </summary>
        public static List<SearchBankMDRTemplate> SearchBankMDRTemplate(SearchBankMDRTemplateReq request)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);
            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@BankId", request.BankId);
            parameters.Add("@TemplateName", request.TemplateName);
            var result = DataAccessDapper.SelectList<SearchBankMDRTemplate>(isNoLock: true, storeProcedure: Procedures.solranex_BankMDRTemplateSearch.ToString(), parameters: parameters);
            return result;
        }

        #region Private
        static DynamicParameters WrapeObjectInsert(BankMDRTemplate objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(BankId, objectModel.BankId);
            retVal.Add(TemplateName, objectModel.TemplateName);
            retVal.Add(IsDeleted, objectModel.IsDeleted);
            retVal.Add(CreateDate, objectModel.CreateDate);
            retVal.Add(UpdateDate, objectModel.UpdateDate);
            retVal.Add(TerminalTypeId, objectModel.TerminalTypeId);
            return retVal;
        }

        /// <summary>
        /// Update sends neither BankId, CreateDate nor TerminalTypeId, so changing those values on
        /// the entity has no effect through this path.
        /// </summary>
        static DynamicParameters WrapeObjectUpdate(BankMDRTemplate objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(Id, objectModel.Id);
            retVal.Add(TemplateName, objectModel.TemplateName);
            retVal.Add(IsDeleted, objectModel.IsDeleted);
            retVal.Add(UpdateDate, objectModel.UpdateDate);
            return retVal;
        }
        #endregion
    }
}
