/*
 * Saves the MDR terms applied to one aggregated transaction. SaveTransactionMDR passes an
 * AggTransactionMDR to WrapeObjectInsert, which maps each of its seventeen properties to a named
 * Dapper parameter. It then runs the insert procedure and converts the scalar result to an int id.
 * The static fields hold the parameter names. Each name must match a parameter of the stored
 * procedure, because Dapper binds procedure parameters by name.
 */
using Dapper;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Common.Constants;

namespace SOLRANEX.DBHelper
{
    public class AggTransactionMDRHelper
    {
        /// <summary>
        /// Renaming any of these strings also needs the same change in the stored procedure, or the
        /// insert will fail to bind that value.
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
        /// Id starts at 0 and is replaced by the converted scalar. A null scalar yields 0. A value
        /// outside the Int32 range makes Convert.ToInt32 throw OverflowException, because this
        /// helper narrows to int while others in this document use Int64.
        /// </summary>
        public static int SaveTransactionMDR(AggTransactionMDR entity)
        {
            int Id = 0;
            var retVal = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AggTransactionMDRInsert.ToString(), WrapeObjectInsert(entity));
            Id = System.Convert.ToInt32(retVal);
            return Id;
        }

        /// <summary>
        /// Maps the entity one to one, including the range pairs BinFrom/BinTo, DateFrom/DateTo and
        /// AmountFrom/AmountTo. It does not check that a From value is not above its To. Null
        /// properties are sent as database nulls.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AggTransactionMDR objectModel)
        {
            DynamicParameters pDp = new DynamicParameters();
            pDp.Add(AggTransactionMDRHelper.TransactionId, objectModel.TransactionId);
            pDp.Add(AggTransactionMDRHelper.BinFrom, objectModel.BinFrom);
            pDp.Add(AggTransactionMDRHelper.BinTo, objectModel.BinTo);
            pDp.Add(AggTransactionMDRHelper.DateFrom, objectModel.DateFrom);
            pDp.Add(AggTransactionMDRHelper.DateTo, objectModel.DateTo);
            pDp.Add(AggTransactionMDRHelper.AmountFrom, objectModel.AmountFrom);
            pDp.Add(AggTransactionMDRHelper.AmountTo, objectModel.AmountTo);
            pDp.Add(AggTransactionMDRHelper.MerchantId, objectModel.MerchantId);
            pDp.Add(AggTransactionMDRHelper.MerchantCatCodeId, objectModel.MerchantCatCodeId);
            pDp.Add(AggTransactionMDRHelper.MDRValue, objectModel.MDRValue);
            pDp.Add(AggTransactionMDRHelper.MaxMDRLimits, objectModel.MaxMDRLimits);
            pDp.Add(AggTransactionMDRHelper.MinMDRLimits, objectModel.MinMDRLimits);
            pDp.Add(AggTransactionMDRHelper.MDRFlat, objectModel.MDRFlat);
            pDp.Add(AggTransactionMDRHelper.TahweelScheme, objectModel.TahweelScheme);
            pDp.Add(AggTransactionMDRHelper.MDRCalculationMethod, objectModel.MDRCalculationMethod);
            pDp.Add(AggTransactionMDRHelper.CalculatedValue, objectModel.CalculatedValue);
            pDp.Add(AggTransactionMDRHelper.AcqFees, objectModel.AcqFees);
            return pDp;
        }

    }
}
