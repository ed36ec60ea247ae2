/*
 * Loads and saves merchant MDR rows through Dapper and named stored procedures. Two readers return
 * lists keyed by a settlement id or an aggregator id. The save method picks update or insert from
 * the entity's Id and uses private builders that bind properties under nameof-derived parameter
 * names held in static fields. The scalar each write returns is narrowed to int. Both builders
 * bind the same seven fields, and the update builder adds Id.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class MerchantMDRDBHelper
    {
        private static string Id = $"@{nameof(MerchantMDR.Id)}";
        private static string MDRType = $"@{nameof(MerchantMDR.MDRType)}";
        private static string MDRValue = $"@{nameof(MerchantMDR.MDRValue)}";
        private static string MaxMDRLimits = $"@{nameof(MerchantMDR.MaxMDRLimits)}";
        private static string MinMDRLimits = $"@{nameof(MerchantMDR.MinMDRLimits)}";
        private static string MerchantSettlement_Id = $"@{nameof(MerchantMDR.MerchantSettlement_Id)}";
        private static string MDRFlat = $"@{nameof(MerchantMDR.MDRFlat)}";
        private static string TerminalTypeId = $"@{nameof(MerchantMDR.TerminalTypeId)}";

        /// <summary>
        /// terminalTypeId defaults to null and is still added, so the procedure receives a database
        /// null rather than a missing parameter.
        /// </summary>
        public static List<MerchantMDR> GetMerchantMDRByMerchantSettlementId(int id, int? terminalTypeId = null)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", id);
            parameters.Add("@TerminalTypeId", terminalTypeId);

            List<MerchantMDR> item = DataAccessDapper.SelectList<MerchantMDR>(true, $"{ Procedures.SOLRANEX_MerchantMDRByMerchantSettlementId}", parameters);
            return item;
        }
        public static List<MerchantMDR> GetMerchantMDRByAggregatorId(int id)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", id);

            List<MerchantMDR> item = DataAccessDapper.SelectList<MerchantMDR>(true, $"{ Procedures.SOLRANEX_MerchantMDRByAggregatorId}", parameters);
            return item;
        }

        public static int SaveMerchantSettlementData(MerchantMDR entity)
        {
            // Returns -1 for a null entity and makes no database call.
            int id = -1;

            if (entity != null)
            {
                // An Id above zero means update, e.g. Id 12. An Id of 0 or below means insert.
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, $"{Procedures.solranex_MerchantMDRUpdate}", parameters);
                    // Convert.ToInt32 throws OverflowException if the scalar is outside the int
                    // range, and it returns 0 for a null scalar.
                    id = Convert.ToInt32(result);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, $"{Procedures.solranex_MerchantMDRInsert}", parameters);
                    id = Convert.ToInt32(result);
                }
            }
            return id;
        }


        private static DynamicParameters WrapeObjectUpdate(MerchantMDR objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(MDRType, objectModel.MDRType);
            parameters.Add(MDRValue, objectModel.MDRValue);
            parameters.Add(MaxMDRLimits, objectModel.MaxMDRLimits);
            parameters.Add(MinMDRLimits, objectModel.MinMDRLimits);
            parameters.Add(MerchantSettlement_Id, objectModel.MerchantSettlement_Id);
            parameters.Add(MDRFlat, objectModel.MDRFlat);
            parameters.Add(TerminalTypeId, objectModel.TerminalTypeId);
            return parameters;

        }
        /// <summary>
        /// Binds the same fields as the update builder except Id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MerchantMDR objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(MDRType, objectModel.MDRType);
            parameters.Add(MDRValue, objectModel.MDRValue);
            parameters.Add(MaxMDRLimits, objectModel.MaxMDRLimits);
            parameters.Add(MinMDRLimits, objectModel.MinMDRLimits);
            parameters.Add(MerchantSettlement_Id, objectModel.MerchantSettlement_Id);
            parameters.Add(MDRFlat, objectModel.MDRFlat);
            parameters.Add(TerminalTypeId, objectModel.TerminalTypeId);
            return parameters;

        }

    }
}
