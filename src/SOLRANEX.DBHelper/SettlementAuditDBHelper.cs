/*
 * Reads and inserts settlement audit rows through stored procedures. It looks rows up by merchant
 * reference and optional settlement date, finds the audit row for a bank and settlement file type,
 * and inserts an entity, returning the scalar as a long. Inserts copy every field from the entity,
 * including its creation time.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Exceptions.Messages.Common;
using SOLRANEX.Data;
using System;
using System.Data.SqlClient;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class SettlementAuditDBHelper
    {
        static string MerchantRefId = "@MerchantRefId";
        static string SettlementDate = "@SettlementDate";
        static string CreateDateTime = "@CreateDateTime";
        static string BankId = "@BankId";
        static string SettlementFileType = "@SettlementFileType";

        public static SettlementAudit GetSettlementAudit(long refId, DateTime? settlementDate)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", refId);
            // A null date is sent as a null parameter; what that matches is decided inside the
            // procedure.
            p.Add("@SettlementDate", settlementDate);
            SettlementAudit SettlementAudit = DataAccessDapper.SelectSingleObject<SettlementAudit>(true, Procedures.solranex_SettlementAuditSelect.ToString(), p);
            return SettlementAudit;
        }

        public static SettlementAudit GetMaxSettlementAudit(long bankId, int SettlementFileType)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@bankId", bankId);
            p.Add("@SettlementFileType", SettlementFileType);
            SettlementAudit SettlementAudit = DataAccessDapper.SelectSingleObject<SettlementAudit>(true, Procedures.solranex_MaxSettlementAuditSelect.ToString(), p);
            return SettlementAudit;
        }
        public static long SaveSettlementAudit(SettlementAudit entity)
        {
            // -1 marks a null entity. There is no update path, so every non-null entity is
            // inserted.
            long lastId = -1;
            if (entity != null)
            {
                DynamicParameters objParam = WrapeObjectInsert(entity);
                object val = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SettlementAuditInsert.ToString(), objParam);
                // A null scalar converts to 0 and DBNull throws, so a 0 result stays distinct from
                // the -1 null-entity case.
                lastId = Convert.ToInt64(val);
            }
            return lastId;
        }
        private static DynamicParameters WrapeObjectInsert(SettlementAudit objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(SettlementDate, objectModel.SettlementDate);
            // CreateDateTime comes from the entity rather than the clock, so callers must set it
            // before saving.
            p.Add(CreateDateTime, objectModel.CreateDateTime);
            p.Add(BankId, objectModel.BankId);
            p.Add(SettlementFileType, objectModel.SettlementFileType);

            return p;
        }
    }
}
