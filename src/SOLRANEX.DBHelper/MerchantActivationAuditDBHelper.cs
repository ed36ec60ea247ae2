/*
 * Records one activation audit entry for a merchant. SaveAudit wraps the merchant ref id, active
 * flag and audit date as Dapper parameters, runs the insert procedure and returns its scalar as an
 * int, or -1 for a null entity.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class MerchantActivationAuditDBHelper
    {
        #region MerchantActivationAudit Table
        public static int SaveAudit(MerchantActivationAudit entity)
        {
            int id = -1;
            if (entity != null)
            {
                DynamicParameters p = WrapeObjectInsert(entity);
                object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantActivationAuditInsert, p);
                // A null scalar becomes 0, and a value outside the int range throws
                // OverflowException.
                id = Convert.ToInt32(o);
            }
            return id;
        }

        private static DynamicParameters WrapeObjectInsert(MerchantActivationAudit objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(IsActive, objectModel.IsActive);
            p.Add(AuditDate, objectModel.AuditDate);

            return p;
        }

        /// <summary>
        /// These fields are declared after the methods that use them, but static initializers still
        /// run before first use.
        /// </summary>
        static string MerchantRefId = "@MerchantRefId";
        static string IsActive = "@IsActive";
        static string AuditDate = "@AuditDate";
        #endregion
    }
}
