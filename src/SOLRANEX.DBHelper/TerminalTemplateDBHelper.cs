/*
 * Reads, searches and saves terminal templates through stored procedures called via
 * DataAccessDapper, each method packing its arguments into a Dapper DynamicParameters bag. Two
 * lookups share one select procedure, each sending one key and a null for the other:
 * GetTerminalTemplate sends the template id, and GetTerminalTemplateByCFP sends the configuration
 * profile id. Other reads call separate procedures for the default template, for a name check and
 * for two paged searches. SaveTerminalTemplate uses Id to choose update or insert and builds the
 * parameters through the matching private wrapper.
 */
using System;
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
using Common.Message.TerminalMessages;
namespace SOLRANEX.DBHelper
{
   public class TerminalTemplateDBHelper
    {
        /// <summary>
        /// Parameter names used only by the write wrappers; reads use string literals instead.
        /// </summary>
        private static string Id = "@Id";
        private static string TemplateName = "@TemplateName";
        private static string ConfigurationProfile_Id = "@ConfigurationProfile_Id";
        private static string IsDeleted = "@IsDeleted";
        private static string BankId = "@BankId";
        private static string TerminalType_Id = "@TerminalType_Id";
        /// <summary>
        /// Selects by template id; the configuration profile parameter is always null on this path.
        /// </summary>
        public static TerminalTemplate GetTerminalTemplate(long id)
        {
            int? configurationProfileId = null;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            // The select procedure takes @ConfProfileId, a different name from the
            // @ConfigurationProfile_Id that the write wrappers send.
            dynamicParameters.Add("@ConfProfileId", configurationProfileId);

            TerminalTemplate entity = DataAccessDapper.SelectSingleObject<TerminalTemplate>(true, Procedures.solranex_TerminalTemplateSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }

        public static TerminalTemplate GetTerminalDefaultTemplate(long id)
        {

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            
            TerminalTemplate entity = DataAccessDapper.SelectSingleObject<TerminalTemplate>(true, Procedures.solranex_TerminalDefaultTemplateSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }

        /// <summary>
        /// Sends both an id and a name to the exists-check procedure and returns whatever single
        /// row it yields, so the caller tests the result rather than a boolean.
        /// </summary>
        public static TerminalTemplate CheckTerminalTemplateName(long id,string templateName)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@TemplateName", templateName);

            TerminalTemplate entity = DataAccessDapper.SelectSingleObject<TerminalTemplate>(true, Procedures.solranex_TerminalTemplateCheckExists.ToString(),
                                                                         dynamicParameters);
            return entity;
        }

        public static TerminalTemplate GetTerminalTemplateByCFP(int configurationProfileId)
        {
            int? id = null;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@ConfProfileId", configurationProfileId);

            TerminalTemplate entity = DataAccessDapper.SelectSingleObject<TerminalTemplate>(true, Procedures.solranex_TerminalTemplateSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }
        /// <summary>
        /// Passes paging, sort, bank and terminal type values from the request to the search
        /// procedure unchanged; a null request throws NullReferenceException before any database
        /// call.
        /// </summary>
        public static List<SearchTerminalTemplate> SearchTerminalTemplate(SearchTerminalTemplateReq request)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@DisplayLength", request.DisplayLength);
            dynamicParameters.Add("@DisplayStart", request.DisplayStart);
            dynamicParameters.Add("@SortCol", request.SortCol);
            dynamicParameters.Add("@SortDir", request.SortDir);
            dynamicParameters.Add("@BankId", request.BankId);
            dynamicParameters.Add("@TerminalTypeId", request.TerminalTypeId);

            List<SearchTerminalTemplate> entity = DataAccessDapper.SelectList<SearchTerminalTemplate>(true, Procedures.solranex_TerminalTemplateSearch.ToString(),
                                                                         dynamicParameters);

            return entity;
        }

        /// <summary>
        /// Same paging and sort pattern as SearchTerminalTemplate, filtered instead by template id
        /// and the request's IsUpdated flag, and mapped to SearchUpdateTerminalState rows.
        /// </summary>
        public static List<SearchUpdateTerminalState> SearchUpdateTerminalState(SearchUpdateTerminalStateReq request)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@DisplayLength", request.DisplayLength);
            dynamicParameters.Add("@DisplayStart", request.DisplayStart);
            dynamicParameters.Add("@SortCol", request.SortCol);
            dynamicParameters.Add("@SortDir", request.SortDir);
            dynamicParameters.Add("@TerminalTemplateId", request.TerminalTemplateId);
            dynamicParameters.Add("@IsUpdated", request.IsUpdated);

            List<SearchUpdateTerminalState> entity = DataAccessDapper.SelectList<SearchUpdateTerminalState>(true, Procedures.solranex_UpdateTerminalStateSearch.ToString(),
                                                                         dynamicParameters);

            return entity;
        }


        /// <summary>
        /// Returns -1 for a null entity; otherwise returns the scalar from the update or insert
        /// procedure as long, or 0 if that scalar is a null reference.
        /// </summary>
        public static long SaveTerminalTemplate(TerminalTemplate entity)
        {
            long itemsSaved = -1;
            if (entity != null)
            {
                // A positive Id selects update; 0 or below selects insert, so an Id of 12 updates
                // and 0 inserts.
                if (entity.Id > 0)
                {
                    DynamicParameters dynamicParameters = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalTemplateUpdate.ToString(), dynamicParameters);
                    itemsSaved = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters dynamicParameters = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalTemplateInsert.ToString(), dynamicParameters);
                    itemsSaved = Convert.ToInt64(result);
                }             
            }
            return itemsSaved;
        }

        private static DynamicParameters WrapeObjectUpdate(TerminalTemplate objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add(Id, objectModel.Id);
            dynamicParameters.Add(TemplateName, objectModel.TemplateName);
            dynamicParameters.Add(ConfigurationProfile_Id, objectModel.ConfigurationProfile_Id);
            dynamicParameters.Add(IsDeleted, objectModel.IsDeleted);
            dynamicParameters.Add(BankId, objectModel.BankId);
            dynamicParameters.Add(TerminalType_Id, objectModel.TerminalType_Id);

            return dynamicParameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalTemplate objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();
            
            dynamicParameters.Add(TemplateName, objectModel.TemplateName);
            dynamicParameters.Add(ConfigurationProfile_Id, objectModel.ConfigurationProfile_Id);
            dynamicParameters.Add(IsDeleted, objectModel.IsDeleted);
            dynamicParameters.Add(BankId, objectModel.BankId);
            dynamicParameters.Add(TerminalType_Id, objectModel.TerminalType_Id);

            return dynamicParameters;
        }
    }
}
