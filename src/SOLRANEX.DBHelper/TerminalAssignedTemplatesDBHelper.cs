/*
 * Reads, saves and deletes the links between terminal nodes and terminal templates through stored
 * procedures. Both readers call the same select procedure with all three parameters, giving a
 * value to either @TerminalTemplateId or @TerminalNodeId and null to the others. Saving sends a
 * positive Id, with @Id, to the update procedure; anything else goes to insert without @Id, and
 * the returned scalar becomes the result id. Delete needs only the entity's Id.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class TerminalAssignedTemplatesDBHelper
    {
        /// <summary>
        /// The save wrappers use these names, but the readers and Delete write the same names as
        /// literals, so both places must change together.
        /// </summary>
        static string Id = "@Id";
        static string TerminalNodeId = "@TerminalNodeId";
        static string TerminalTemplateId = "@TerminalTemplateId";



        public static List<TerminalAssignedTemplate> GetTemplateAssignedTerminals(int terminalTemplateId)

        {
            // Both locals are always null. They fill @Id and @TerminalNodeId, so the shared select
            // procedure gets all three parameters and only @TerminalTemplateId carries a value.
            int? parentId = null;
            int? bankId = null;
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", parentId);
            parameters.Add("@TerminalTemplateId", terminalTemplateId);
            parameters.Add("@TerminalNodeId", bankId);
            var result = DataAccessDapper.SelectList<TerminalAssignedTemplate>(true, Procedures.solranex_TerminalAssignedTemplatesSelect.ToString(), parameters);
            return result;
        }
        public static List<TerminalAssignedTemplate> GetTerminalAssignedTemplates(int terminalNodeId) 

        {
            // Mirrors the method above: @Id and @TerminalTemplateId are null and only
            // @TerminalNodeId has a value, so terminalNodeId 7 sends (null, null, 7).
            int? parentId = null;
            int? bankId = null;
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", parentId);
            parameters.Add("@TerminalTemplateId", bankId);
            parameters.Add("@TerminalNodeId", terminalNodeId);
            var result = DataAccessDapper.SelectList<TerminalAssignedTemplate>(true, Procedures.solranex_TerminalAssignedTemplatesSelect.ToString(), parameters);
            return result;
        }

        /// <summary>
        /// The entity's Id is read directly, so entity must not be null; the bool result is
        /// whatever DataAccessDapper.ExecuteNoneQuery reports.
        /// </summary>
        public static bool Delete(TerminalAssignedTemplate entity)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@Id", entity.Id);
            bool result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_TerminalAssignedTemplatesDelete.ToString(), parameters);
            return result;
        }
        public static long SaveTerminalAssignedTemplate(TerminalAssignedTemplate entity)
        {
            // Returned unchanged as -1 when entity is null.
            long id = -1;
            if (entity != null)
            {
                // An Id of 12 calls the update procedure with @Id = 12, while an Id of 0 calls the
                // insert procedure.
                if (entity.Id > 0)
                {
                    var wrapper = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalAssignedTemplatesUpdate.ToString(), wrapper);

                    id = Convert.ToInt64(result);
                }
                else
                {
                    var wrapper = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalAssignedTemplatesInsert.ToString(), wrapper);
                    id = Convert.ToInt64(result);
                }

            }
            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(TerminalAssignedTemplate objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(TerminalTemplateId, objectModel.TerminalTemplateId);
            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalAssignedTemplate objectModel)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(TerminalTemplateId, objectModel.TerminalTemplateId);
            return parameters;
        }

    }
}
