/*
 * Wraps stored procedures for exceptional MDR records. One call deletes them by merchant
 * settlement id, two calls read lists of MerchantMDRExceptionalVM filtered by bank or by merchant
 * settlement id and terminal type, and one call inserts a MerchantMDRExceptional. Every call
 * builds a Dapper DynamicParameters bag and passes it to DataAccessDapper, with the procedure name
 * taken from the Procedures member's ToString() text. The reads pass true as the first argument
 * and the writes pass false. Inserting goes through SaveMerchantMDRExceptional, which stamps the
 * entity and then has WrapeObjectInsert map its properties onto the parameter names held in the
 * static fields.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;
using System;
using Common.Exceptions;
using Common.Message.MerchantMessages;

namespace SOLRANEX.DBHelper
{
    public class MerchantMDRExceptionalDBHelper
    {
        /// <summary>
        /// Names that WrapeObjectInsert sends each value under. Each string has to match the name
        /// the insert procedure expects, because DynamicParameters binds values by name and not by
        /// position.
        /// </summary>
        private static string Id = "@Id";
        private static string MerchantMDRExpTemplateId = "@MerchantMDRExpTemplateId"; 
        private static string BinFrom = "@BinFrom"; 
        private static string BinTo = "@BinTo"; 
        private static string DateFrom = "@DateFrom"; 
        private static string DateTo = "@DateTo"; 
        private static string AmountFrom = "@AmountFrom"; 
        private static string AmountTo = "@AmountTo"; 
        private static string MerchantId = "@MerchantId"; 
        private static string MerchantCatCodeId = "@MerchantCatCodeId"; 
        private static string MDRValue = "@MDRValue"; 
        private static string MaxMDRLimits = "@MaxMDRLimits"; 
        private static string MinMDRLimits = "@MinMDRLimits"; 
        private static string IsDeleted = "@IsDeleted";
        private static string CreateDate = "@CreateDate";
        private static string MDRFlat = "@MDRFlat";
        private static string TahweelScheme = "@TahweelScheme";
        private static string TerminalTypeId = "@TerminalTypeId";
        private static string MDRGuid = "@MDRGuid";
        private static string InstallmentMonths = "@InstallmentMonths";

        /// <summary>
        /// delete By MerchantSettlementId
        /// </summary>
        /// <param name="merchantSettelmentId"></param>
        /// <returns></returns>
        public static bool DeleteMerchantMDRExceptional(long merchantSettelmentId)
        {

            DynamicParameters p = new DynamicParameters();
            // The parameter name is written inline here rather than taken from the fields above.
            // ExecuteNoneQuery's flag is returned unchanged, and no other check is made on the
            // outcome.
            p.Add("@MerchantSettelmentId", merchantSettelmentId);
            bool flag = DataAccessDapper.ExecuteNoneQuery(false, Procedures.Solranex_MerchantMDRExceptionalDelete.ToString(), p);
            return flag;
        }

        /// <summary>
        /// get All MerchantMDRExceptional
        /// </summary>
        /// <returns></returns>
        public static List<MerchantMDRExceptionalVM> GetAllMerchantMDRExceptionalByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@bankId", bankId);
            var list = DataAccessDapper.SelectList<MerchantMDRExceptionalVM>(true, Procedures.Solranex_MerchantMDRExceptionalSelectAllByBankId.ToString(), p);
            return list;
        }

        /// <summary>
        /// get All MerchantMDRExceptional By MerchantSettlementId
        /// </summary>
        /// <returns></returns>
        public static List<MerchantMDRExceptionalVM> GetAllMerchantMDRExceptionalByMerchantSettlementId(long merchantSettlementId, int? terminalTypeId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantSettlementId", merchantSettlementId);
            // A null terminalTypeId is still added, so Dapper sends it as a database null rather
            // than leaving the parameter out.
            p.Add("@TerminalTypeId", terminalTypeId);
            var list = DataAccessDapper.SelectList<MerchantMDRExceptionalVM>(true, Procedures.Solranex_MerchantMDRExceptionalByMerchantSettlementId.ToString(), p);
            return list;
        }

        /// <summary>
        /// save MerchantMDRExceptional
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static long SaveMerchantMDRExceptional(MerchantMDRExceptional entity)
        {
            // The result stays -1 when entity is null, and no procedure call is made.
            long resultId = -1;
            if (entity != null)
            {
                // CreateDate and IsDeleted are set on the caller's own object before wrapping,
                // because WrapeObjectInsert reads them from the entity. The caller's instance
                // keeps these values after the call returns.
                entity.CreateDate = DateTime.Now;
                entity.IsDeleted = false;
                DynamicParameters parm = WrapeObjectInsert(entity);
                object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantMDRExceptionalInsert.ToString(), parm);
                // The scalar returned by the insert procedure becomes the result id.
                // Convert.ToInt32 turns a null scalar into 0.
                resultId = Convert.ToInt32(result);
            }
            return resultId;

        }



        private static DynamicParameters WrapeObjectInsert(MerchantMDRExceptional objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantMDRExpTemplateId, objectModel.MerchantMDRExpTemplateId);
            p.Add(BinFrom, objectModel.BinFrom);
            p.Add(BinTo, objectModel.BinTo);
            p.Add(DateFrom, objectModel.DateFrom);
            p.Add(DateTo, objectModel.DateTo);
            p.Add(AmountFrom, objectModel.AmountFrom);
            p.Add(AmountTo, objectModel.AmountTo);
            p.Add(MerchantId, objectModel.MerchantId);
            p.Add(MerchantCatCodeId, objectModel.MerchantCatCodeId);
            p.Add(MDRValue, objectModel.MDRValue);
            p.Add(MaxMDRLimits, objectModel.MaxMDRLimits);
            p.Add(MinMDRLimits, objectModel.MinMDRLimits);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(MDRFlat, objectModel.MDRFlat);
            p.Add(TahweelScheme, objectModel.TahweelScheme);
            p.Add(TerminalTypeId, objectModel.TerminalTypeId);
            p.Add(MDRGuid, objectModel.MDRGuid);
            p.Add(InstallmentMonths, objectModel.InstallmentMonths);
            return p;
        }

    }
}
