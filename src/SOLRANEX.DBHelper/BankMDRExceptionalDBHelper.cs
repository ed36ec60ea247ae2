/*
 * Reads and writes bank MDR exception rows by calling stored procedures through Dapper. Each
 * method builds a DynamicParameters set and passes it to DataAccessDapper with a procedure name
 * taken from the Procedures enum's ToString. Reads fetch one row by id, rows by rule type and
 * template, or bank and merchant view-model lists for a bank MDR template. Saving chooses insert
 * or update from the entity's Id, and the two private builders map entity properties onto the
 * shared static parameter-name strings. Every read passes true as the first DataAccessDapper
 * argument, and both writes pass false.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.BankMessages;
using Common.Message.MerchantMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class BankMDRExceptionalDBHelper
    {
        #region Get

        /// <summary>
        /// The id goes straight to the select procedure without any check here, so the result is
        /// whatever single object that procedure yields.
        /// </summary>
        public static BankMDRExceptional GetBankMDRExceptional(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            var result = DataAccessDapper.SelectSingleObject<BankMDRExceptional>(true, Procedures.Solranex_BankMDRExceptionalSelect.ToString(), p);
            return result;
        }

        /// <summary>
        /// ruleTypeId is an MDRExpRules enum, which Dapper sends as its underlying numeric value.
        /// </summary>
        public static List<BankMDRExceptional> GetBankMDRExceptional(MDRExpRules ruleTypeId, long mDRTemplateId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@RuleTypeId", ruleTypeId);
            p.Add("@MDRTemplateId", mDRTemplateId);
            var result = DataAccessDapper.SelectList<BankMDRExceptional>(true, Procedures.Solranex_BankMDRExceptionalSelectByRule.ToString(), p);
            return result;
        }

        /// <summary>
        /// Filters by both template and bank, and maps rows to view models rather than to the
        /// BankMDRExceptional entity.
        /// </summary>
        public static List<BankMDRExceptionalVM> GetBankMDRExceptionalByBankMDRTemplateId(long bankMDRTemplateId, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankMDRTemplateId", bankMDRTemplateId);
            p.Add("@BankId", bankId);
            var result = DataAccessDapper.SelectList<BankMDRExceptionalVM>(true, Procedures.Solranex_BankMDRExceptionalSelectByBankMDRTemplateId.ToString(), p);
            return result;
        }

        public static List<MerchantMDRExceptionalVM> GetMerchantMDRExceptionalByBankMDRTemplateId(long bankMDRTemplateId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankMDRTemplateId", bankMDRTemplateId);
            var result = DataAccessDapper.SelectList<MerchantMDRExceptionalVM>(true, Procedures.Solranex_MerchantMDRExceptionalSelectByBankMDRTemplateId.ToString(), p);
            return result;
        }
        #endregion

        #region Save

        /// <summary>
        /// Returns -1 for a null entity; otherwise it returns the procedure's scalar as an int. An
        /// Id greater than zero selects the update path, so an Id of 0 or any negative value
        /// inserts.
        /// </summary>
        public static long SaveBankMDRExceptional(BankMDRExceptional entity)
        {
            long ret = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.solranex_BankMDRExceptionalUpdate.ToString(), p);
                    // A null scalar converts to 0, while a DBNull scalar makes Convert.ToInt32
                    // throw InvalidCastException.
                    ret = Convert.ToInt32(result);
                }
                else
                {
                    // These assignments change the caller's own object, so after an insert the
                    // caller sees the new CreateDate (local time) and IsDeleted false. Updates
                    // send both fields as the caller left them, except that CreateDate is not sent
                    // at all.
                    entity.CreateDate = DateTime.Now;
                    entity.IsDeleted = false;
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.solranex_BankMDRExceptionalInsert.ToString(), p);
                    ret = Convert.ToInt32(result);
                }
            }
            return ret;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Parameter names shared by both builders; Dapper binds them by name to the stored
        /// procedures' parameters, so each string has to match its procedure.
        /// </summary>
        static string Id = "@Id";
        static string MDRTemplateId = "@MDRTemplateId";
        static string BinFrom = "@BinFrom";
        static string BinTo = "@BinTo";
        static string DateFrom = "@DateFrom";
        static string DateTo = "@DateTo";
        static string AmountFrom = "@AmountFrom";
        static string AmountTo = "@AmountTo";
        static string MerchantId = "@MerchantId";
        static string MerchantCatCodeId = "@MerchantCatCodeId";
        static string MDRValue = "@MDRValue";
        static string MaxMDRLimits = "@MaxMDRLimits";
        static string MinMDRLimits = "@MinMDRLimits";
        static string IsDeleted = "@IsDeleted";
        static string CreateDate = "@CreateDate";
        static string MDRFlat = "@MDRFlat";
        static string TahweelScheme = "@TahweelScheme";
        static string InstallmentMonths = "@InstallmentMonths";

        /// <summary>
        /// Builds 17 parameters: every mapped field plus CreateDate, but no Id, because the insert
        /// creates the row.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BankMDRExceptional objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MDRTemplateId, objectModel.MDRTemplateId);
            p.Add(AmountFrom, objectModel.AmountFrom);
            p.Add(AmountTo, objectModel.AmountTo);
            p.Add(BinFrom, objectModel.BinFrom);
            p.Add(BinTo, objectModel.BinTo);
            p.Add(DateFrom, objectModel.DateFrom);
            p.Add(DateTo, objectModel.DateTo);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(MaxMDRLimits, objectModel.MaxMDRLimits);
            p.Add(MDRValue, objectModel.MDRValue);
            p.Add(MerchantCatCodeId, objectModel.MerchantCatCodeId);
            p.Add(MerchantId, objectModel.MerchantId);
            p.Add(MinMDRLimits, objectModel.MinMDRLimits);
            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(MDRFlat, objectModel.MDRFlat);
            p.Add(TahweelScheme, objectModel.TahweelScheme);
            p.Add(InstallmentMonths, objectModel.InstallmentMonths);
            return p;
        }

        /// <summary>
        /// Builds 17 parameters: adds Id to find the row and leaves out CreateDate, so the update
        /// never sends a create date.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BankMDRExceptional objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(MDRTemplateId, objectModel.MDRTemplateId);
            p.Add(AmountFrom, objectModel.AmountFrom);
            p.Add(AmountTo, objectModel.AmountTo);
            p.Add(BinFrom, objectModel.BinFrom);
            p.Add(BinTo, objectModel.BinTo);
            p.Add(DateFrom, objectModel.DateFrom);
            p.Add(DateTo, objectModel.DateTo);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(MaxMDRLimits, objectModel.MaxMDRLimits);
            p.Add(MDRValue, objectModel.MDRValue);
            p.Add(MerchantCatCodeId, objectModel.MerchantCatCodeId);
            p.Add(MerchantId, objectModel.MerchantId);
            p.Add(MinMDRLimits, objectModel.MinMDRLimits);
            p.Add(MDRFlat, objectModel.MDRFlat);
            p.Add(TahweelScheme, objectModel.TahweelScheme);
            p.Add(InstallmentMonths, objectModel.InstallmentMonths);
            return p;
        } 
        #endregion
    }
}
