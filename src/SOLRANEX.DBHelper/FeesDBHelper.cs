/*
 * Reads and saves fee rows through stored procedures named in Procedures, with Dapper
 * DynamicParameters for each call. The three readers build their parameters inline with literal
 * names. SaveFees picks update or insert from the entity's Id and passes the entity to one of two
 * private builders, which bind its properties under names held in static fields. Reads pass true
 * and writes pass false as the first argument to DataAccessDapper.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class FeesDBHelper
    {
        private static string Id = $"@{nameof(Fees.Id)}";
        private static string Type = $"@{nameof(Fees.Type)}";
        private static string TypeValue = $"@{nameof(Fees.TypeValue)}";
        private static string Percentage = $"@{nameof(Fees.Percentage)}";
        private static string PercentMax = $"@{nameof(Fees.PercentMax)}";
        private static string FlatFee = $"@{nameof(Fees.FlatFee)}";
        private static string PercentMin = $"@{nameof(Fees.PercentMin)}";
        private static string BankId = $"@{nameof(Fees.BankId)}";
        private static string IsSystem = $"@{nameof(Fees.IsSystem)}";

        /// <summary>
        /// Returns the single FeesViewModel the select procedure maps from id, bankId and isSystem.
        /// A null bankId is still added, so Dapper sends it as a database null.
        /// </summary>
        public static FeesViewModel GetFees(long id, long? bankId, bool isSystem)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", id);
            parameters.Add("@BankId", bankId);
            parameters.Add("@IsSystem", isSystem);

            FeesViewModel item = DataAccessDapper.SelectSingleObject<FeesViewModel>(true, $"{ Procedures.solranex_FeesSelect}", parameters);
            return item;
        }

        public static List<FeesViewModel> GetFeesByBankId(long? bankId, int? typeId, bool isSystem)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankId", bankId);
            // This is the literal "@typeId", not one of the nameof fields, so it does not follow
            // renames of Fees properties.
            parameters.Add("@typeId", typeId);
            parameters.Add("@IsSystem", isSystem);

            List<FeesViewModel> items = DataAccessDapper.SelectList<FeesViewModel>(true, $"{ Procedures.solranex_FeesSelectByBankId}", parameters);
            return items;
        }

        public static Fees GetFeesByBankIdTransactionType(long? bankId, int? typeId, int? typeValueId, bool isSystem)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankId", bankId);
            parameters.Add("@typeId", typeId);
            parameters.Add("@IsSystem", isSystem);
            parameters.Add("@typeValueId", typeValueId);

            Fees item = DataAccessDapper.SelectSingleObject<Fees>(true, $"{ Procedures.solranex_FeesSelectByBankIdTransactionType}", parameters);
            return item;
        }
        public static long SaveFees(Fees entity)
        {
            // Stays -1 when entity is null, so the caller gets -1 and no database call is made.
            long id = -1;

            if (entity != null)
            {
                // An Id above zero takes the update path, e.g. Id 7. An Id of 0 or any negative
                // value goes to insert.
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, $"{Procedures.solranex_FeesUpdate}", parameters);
                    // Convert.ToInt64 turns a null scalar into 0, so a procedure that returns
                    // nothing yields 0, not -1.
                    id = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, $"{Procedures.solranex_FeesInsert}", parameters);
                    id = Convert.ToInt64(result);
                }
            }
            return id;
        }


        /// <summary>
        /// Binds Id and the six rate fields but not BankId or IsSystem, which only the insert
        /// builder sends.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Fees objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(Type, objectModel.Type);
            parameters.Add(TypeValue, objectModel.TypeValue);
            parameters.Add(Percentage, objectModel.Percentage);
            parameters.Add(PercentMax, objectModel.PercentMax);
            parameters.Add(FlatFee, objectModel.FlatFee);
            parameters.Add(PercentMin, objectModel.PercentMin);
            return parameters;

        }
        private static DynamicParameters WrapeObjectInsert(Fees objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Type, objectModel.Type);
            parameters.Add(TypeValue, objectModel.TypeValue);
            parameters.Add(Percentage, objectModel.Percentage);
            parameters.Add(PercentMax, objectModel.PercentMax);
            parameters.Add(FlatFee, objectModel.FlatFee);
            parameters.Add(PercentMin, objectModel.PercentMin);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(IsSystem, objectModel.IsSystem);

            return parameters;

        }

    }
}
