/*
 * Saves one TransactionMDR record per call by copying its seventeen fields into Dapper parameters
 * and running the insert procedure named in the Procedures enum. The static fields hold the
 * parameter names, and the private wrapper pairs each name with the matching property.
 * SaveTransactionMDR then converts the procedure's scalar result to int.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class TransactionMDRHelper
    {
        /// <summary>
        /// Each string is the parameter name the insert procedure receives, so it has to match the
        /// procedure's own parameter name.
        /// </summary>
        private static string TransactionId = "@TransactionId";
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
        private static string MDRFlat = "@MDRFlat";
        private static string TahweelScheme = "@TahweelScheme";
        private static string MDRCalculationMethod = "@MDRCalculationMethod";
        private static string CalculatedValue = "@CalculatedValue";
        private static string AcqFees = "@AcqFees";

        /// <summary>
        /// There is no null check, so a null entity throws NullReferenceException while the
        /// parameters are being built. The parameters are built inline as the third argument, and
        /// the scalar result goes through Convert.ToInt32, so a null scalar gives 0.
        /// </summary>
        public static int SaveTransactionMDR(TransactionMDR entity)
        {
            int result;

            object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionMDRInsert.ToString(), WrapeObjectInsert(entity));
            result = Convert.ToInt32(obj);

            return result;
        }

        /// <summary>
        /// Copies all seventeen properties one to one. For a new TransactionMDR property to reach
        /// the database, it needs both a new name field and a new Add call here.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(TransactionMDR objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(TransactionId, objectModel.TransactionId);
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
            p.Add(MDRFlat, objectModel.MDRFlat);
            p.Add(TahweelScheme, objectModel.TahweelScheme);
            p.Add(MDRCalculationMethod, objectModel.MDRCalculationMethod);
            p.Add(CalculatedValue, objectModel.CalculatedValue);
            p.Add(AcqFees, objectModel.AcqFees);
            return p;
        }
    }
}
