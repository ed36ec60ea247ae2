/*
 * Reads and saves MDR template rows that hang off a bank MDR template, each carrying a channel,
 * rule flags, a rule order and an installment flag. One read is scoped by bank MDR template id and
 * bank id and returns MDRTemplate rows. The other uses the bank MDR template id alone and returns
 * MerchantMDRExpTemplate rows from a different procedure. Saving picks update or insert by Id, and
 * the two private wrappers build the same field set except that update adds Id.
 */
namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Message;
    using Dapper;
    using SOLRANEX.Data;
    using SOLRANEX.Utilities.Static;
    using System;
    using System.Collections.Generic;

    public class MDRTemplateDBHelper
    {
        private static string Id = "@Id";
        private static string BankMDRTemplateId = "@BankMDRTemplateId";
        private static string ChanelId = "@ChanelId";
        private static string IsBinRule = "@IsBinRule";
        private static string IsSeasonalRule = "@IsSeasonalRule";
        private static string IsAmountRule = "@IsAmountRule";
        private static string IsMIDRule = "@IsMIDRule";
        private static string IsMCCRule = "@IsMCCRule";
        private static string RuleOrder = "@RuleOrder";
        private static string IsInstallment = "@IsInstallment";

        /// <summary>
        /// Dapper maps result columns to MDRTemplate properties by name, so a column with no
        /// matching property is ignored and that property keeps its default.
        /// </summary>
        public static List<MDRTemplate> GetMDRTemplateSelectByBankMDRTemplateId(long bankMDRTemplateId, long bankId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankMDRTemplateId", bankMDRTemplateId);
            parameters.Add("@BankId", bankId);
            var result = DataAccessDapper.SelectList<MDRTemplate>(isNoLock: true, storeProcedure: Procedures.Solranex_MDRTemplateSelectByBankMDRTemplateId.ToString(), parameters: parameters);
            return result;
        }

        /// <summary>
        /// Unlike the method above, this takes no bank id and maps rows to MerchantMDRExpTemplate
        /// rather than MDRTemplate.
        /// </summary>
        public static List<MerchantMDRExpTemplate> GetMerchantMDRTemplateByBankMDRTemplateId(long bankMDRTemplateId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankMDRTemplateId", bankMDRTemplateId);
            var result = DataAccessDapper.SelectList<MerchantMDRExpTemplate>(isNoLock: true, storeProcedure: Procedures.Solranex_BankMDRTemplateSelectByBankMDRTemplateId.ToString(), parameters: parameters);
            return result;
        }

        /// <summary>
        /// Returns -1 for null, else the procedure's scalar through Convert.ToInt32. For example,
        /// Id 7 runs the update procedure and Id 0 runs insert. A scalar above int.MaxValue throws
        /// OverflowException, and a null scalar yields 0.
        /// </summary>
        public static long SaveMDRTemplate(MDRTemplate entity)
        {
            long id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.Solranex_MDRTemplateUpdate.ToString(), parameters);
                    id = Convert.ToInt32(data);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.Solranex_MDRTemplateInsert.ToString(), parameters);
                    id = Convert.ToInt32(data);
                }
            }
            return id;
        }

        #region Private
        static DynamicParameters WrapeObjectInsert(MDRTemplate objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(BankMDRTemplateId, objectModel.BankMDRTemplateId);
            retVal.Add(ChanelId, objectModel.ChanelId);
            retVal.Add(IsBinRule, objectModel.IsBinRule);
            retVal.Add(IsSeasonalRule, objectModel.IsSeasonalRule);
            retVal.Add(IsAmountRule, objectModel.IsAmountRule);
            retVal.Add(IsMIDRule, objectModel.IsMIDRule);
            retVal.Add(IsMCCRule, objectModel.IsMCCRule);
            // RuleOrder and the rule flags are passed exactly as held on the entity; nothing here
            // checks that orders are unique within a bank MDR template.
            retVal.Add(RuleOrder, objectModel.RuleOrder);
            retVal.Add(IsInstallment, objectModel.IsInstallment);
            return retVal;
        }

        static DynamicParameters WrapeObjectUpdate(MDRTemplate objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(Id, objectModel.Id);
            // Update also resends BankMDRTemplateId, so a changed parent id on the entity reaches
            // the update procedure.
            retVal.Add(BankMDRTemplateId, objectModel.BankMDRTemplateId);
            retVal.Add(ChanelId, objectModel.ChanelId);
            retVal.Add(IsBinRule, objectModel.IsBinRule);
            retVal.Add(IsSeasonalRule, objectModel.IsSeasonalRule);
            retVal.Add(IsAmountRule, objectModel.IsAmountRule);
            retVal.Add(IsMIDRule, objectModel.IsMIDRule);
            retVal.Add(IsMCCRule, objectModel.IsMCCRule);
            retVal.Add(RuleOrder, objectModel.RuleOrder);
            retVal.Add(IsInstallment, objectModel.IsInstallment);
            return retVal;
        }
        #endregion

    }


}
