/*
 * Wraps stored procedures for MDR exception templates. Two calls read templates, one by bank id
 * and one by merchant settlement id with an optional terminal type, and one call inserts a
 * MerchantMDRExpTemplate. The reads pass true and the insert passes false as DataAccessDapper's
 * first argument. SaveMerchantMDRExpTemplate maps the entity through WrapeObjectInsert, whose
 * parameter names come from the public static fields. It returns the procedure's scalar as an int.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;
using System;
using Common.Exceptions;

namespace SOLRANEX.DBHelper
{
    public class MerchantMDRExpTemplateDBHelper
    {
        /// <summary>
        /// WrapeObjectInsert reads these parameter names at each call. They are public static
        /// fields, so other classes can refer to them too.
        /// </summary>
        public static string Id = "@Id";
        public static string MerchantSettlementId = "@MerchantSettlementId";
        public static string ChanelId = "@ChanelId";
        public static string IsBinRule = "@IsBinRule";
        public static string IsSeasonalRule = "@IsSeasonalRule";
        public static string IsAmountRule = "@IsAmountRule";
        public static string IsMIDRule = "@IsMIDRule";
        public static string IsMCCRule = "@IsMCCRule";
        public static string RuleOrder = "@RuleOrder";
        public static string TerminalTypeId = "@TerminalTypeId";
        public static string IsInstallment = "@IsInstallment";

        /// <summary>
        /// get MerchantMDRExpTemplate By Bank
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static List<MerchantMDRExceptionalByBank> GetMerchantMDRExpTemplateByBank(long id)
        {
            DynamicParameters p = new DynamicParameters();
            // The element type here is MerchantMDRExceptionalByBank, which is a different shape
            // from the MerchantMDRExpTemplate list returned by the settlement-id lookup.
            p.Add("@BankId", id);
            var list = DataAccessDapper.SelectList<MerchantMDRExceptionalByBank>(true, Procedures.SolraNex_MerchantMDRExpTemplateSelectByBank.ToString(), p);
            return list;
        }

        /// <summary>
        /// GetMerchantMDRExpTemplateByMerchantSettlementId
        /// </summary>
        /// <param name="merchantSettlementId"></param>
        /// <returns></returns>
        public static List<MerchantMDRExpTemplate> GetMerchantMDRExpTemplateByMerchantSettlementId(int merchantSettlementId, int? terminalTypeId = null)
        {
            // terminalTypeId defaults to null, and a null is still sent as a parameter value
            // instead of being left out.
            DynamicParameters p = new DynamicParameters();
            p.Add("@merchantSettlementId", merchantSettlementId);
            p.Add("@TerminalTypeId", terminalTypeId);
            var list = DataAccessDapper.SelectList<MerchantMDRExpTemplate>(true, Procedures.Solranex_MerchantMDRExpTemplateByMerchantSettlementId.ToString(), p);
            return list;
        }


        /// <summary>
        /// save MerchantMDRExpTemplate
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static int SaveMerchantMDRExpTemplate(MerchantMDRExpTemplate entity)
        {
            // The result stays -1 if entity is null, and the database call is skipped.
            int resultId = -1;
            if (entity != null)
            {
                DynamicParameters parm = WrapeObjectInsert(entity);
                object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantMDRExpTemplateInsert.ToString(), parm);
                // Convert.ToInt32 gives 0 for a null scalar.
                resultId = Convert.ToInt32(result);
            }
            return resultId;

        }



        private static DynamicParameters WrapeObjectInsert(MerchantMDRExpTemplate objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantSettlementId, objectModel.MerchantSettlementId);
            p.Add(ChanelId, objectModel.ChanelId);
            p.Add(IsBinRule, objectModel.IsBinRule);
            p.Add(IsSeasonalRule, objectModel.IsSeasonalRule);
            p.Add(IsAmountRule, objectModel.IsAmountRule);
            p.Add(IsMIDRule, objectModel.IsMIDRule);
            p.Add(IsMCCRule, objectModel.IsMCCRule);
            p.Add(RuleOrder, objectModel.RuleOrder);
            p.Add(TerminalTypeId, objectModel.TerminalTypeId);
            p.Add(IsInstallment, objectModel.IsInstallment);
            return p;
        }

    }
}
