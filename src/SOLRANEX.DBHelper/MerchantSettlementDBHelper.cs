/*
 * Reads and saves MerchantSettlement rows through stored procedures. GetMerchantSettlement fetches
 * one row by id, and SaveMerchantSettlementData chooses update or insert from the entity's Id.
 * Both wrappers map the settlement duration, bank account name and number, swift code, currency,
 * country and account type onto the named parameters in the static fields. Only the update wrapper
 * adds @Id. The save returns the procedure's scalar converted to int, or -1 when no entity is
 * given.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;
using System;

namespace SOLRANEX.DBHelper
{
    public class MerchantSettlementDBHelper
    {
        private static string Id = "@Id";
        private static string SettDuration = "@SettDuration";
        private static string SettBankAccName = "@SettBankAccName";
        private static string SettBankAccNumber = "@SettBankAccNumber";
        private static string SettBankSwiftCode = "@SettBankSwiftCode";
        private static string SettCurrency = "@SettCurrency";
        private static string SettCountry = "@SettCountry";
        private static string SettlementAccountType = "@SettlementAccountType";

        /// <summary>
        /// get MerchantSettlement
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static MerchantSettlement GetMerchantSettlement(long id)
        {
            // Returns whatever SelectSingleObject yields for this id. The local variable
            // oVisaTransaction holds a MerchantSettlement.
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            var oVisaTransaction = DataAccessDapper.SelectSingleObject<MerchantSettlement>(true, Procedures.solranex_MerchantSettlementSelect.ToString(), p);
            return oVisaTransaction;
        }


        /// <summary>
        /// save MerchantSettlementData
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static int SaveMerchantSettlementData(MerchantSettlement entity)
        {
            int resultId = -1;
            if (entity != null)
            {
                // Id decides the path. For example, Id 0 or a negative Id goes to the insert
                // procedure, while Id 15 goes to the update procedure with @Id = 15.
                if (entity.Id > 0)
                {
                    DynamicParameters parm = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantSettlementUpdate.ToString(), parm);
                    // Both branches convert the scalar with Convert.ToInt32, so a null scalar
                    // yields 0 on either path.
                    resultId = Convert.ToInt32(result);
                }
                else
                {
                    DynamicParameters parm = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantSettlementInsert.ToString(), parm);
                    resultId = Convert.ToInt32(result);
                }
            }
            return resultId;

        }



        private static DynamicParameters WrapeObjectUpdate(MerchantSettlement objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            // Id is added only here. The insert wrapper leaves it out, and that is the only
            // difference between the two parameter sets.
            p.Add(Id, objectModel.Id);
            p.Add(SettDuration, objectModel.SettDuration);
            p.Add(SettBankAccName, objectModel.SettBankAccName);
            p.Add(SettBankAccNumber, objectModel.SettBankAccNumber);
            p.Add(SettBankSwiftCode, objectModel.SettBankSwiftCode);
            p.Add(SettCurrency, objectModel.SettCurrency);
            p.Add(SettCountry, objectModel.SettCountry);
            p.Add(SettlementAccountType, objectModel.SettlementAccountType);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(MerchantSettlement objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(SettDuration, objectModel.SettDuration);
            p.Add(SettBankAccName, objectModel.SettBankAccName);
            p.Add(SettBankAccNumber, objectModel.SettBankAccNumber);
            p.Add(SettBankSwiftCode, objectModel.SettBankSwiftCode);
            p.Add(SettCurrency, objectModel.SettCurrency);
            p.Add(SettCountry, objectModel.SettCountry);
            p.Add(SettlementAccountType, objectModel.SettlementAccountType);
            return p;
        }

    }
}
