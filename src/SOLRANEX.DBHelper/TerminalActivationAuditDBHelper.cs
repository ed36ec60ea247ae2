/*
 * Records one activation audit entry for a terminal node, in the same way as the merchant audit
 * helper but keyed by NodeId. SaveAudit wraps the node id, active flag and audit date as Dapper
 * parameters, runs the insert procedure and returns its scalar as an int, or -1 for a null entity.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class TerminalActivationAuditDBHelper
    {
        #region TerminalActivationAudit Table
        public static int SaveAudit(TerminalActivationAudit entity)
        {
            int id = -1;
            if (entity != null)
            {
                DynamicParameters p = WrapeObjectInsert(entity);
                object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalActivationAuditInsert, p);
                // A null scalar converts to 0.
                id = Convert.ToInt32(o);
            }
            return id;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalActivationAudit objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(NodeId, objectModel.NodeId);
            p.Add(IsActive, objectModel.IsActive);
            p.Add(AuditDate, objectModel.AuditDate);

            return p;
        }

        static string NodeId = "@NodeId";
        static string IsActive = "@IsActive";
        static string AuditDate = "@AuditDate";
        #endregion
    }
}
