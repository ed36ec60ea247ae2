/*
 * Reads and writes merchant category code rows through stored procedures, using the
 * DataAccessDapper wrapper. Single and list reads call the same select procedure. They differ only
 * in whether @Id carries a value or null, and in whether one object or a list is mapped back.
 * Saving picks the update or insert procedure by the entity's Id, and a private helper builds the
 * matching DynamicParameters for each.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SupportTicketMessages;
using System;
using System.Collections.Generic;
using Dapper;
using SOLRANEX.Data;
using Framework.Message;
using System.Data.SqlClient;



namespace SOLRANEX.DBHelper
{
    public class MerchantCategoryCodeDBHelper
    {
        /// <summary>
        /// Parameter names live in static fields so the read, update and insert paths all bind the
        /// same names.
        /// </summary>
        private static string Id = "@Id";
        private static string CatName = "@CatName";

        public static MerchantCategoryCode GetMerchantCategoryCode(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);

            MerchantCategoryCode item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<MerchantCategoryCode>(true, Procedures.solranex_MerchantCategoryCodeSelect.ToString(), p);
            return item;
        }
        public static List<MerchantCategoryCode> GetAllMerchantCategoryCodes()
        {
            // This local hides the static Id field, which is why the next line reaches the
            // parameter name through the full class path; @Id is bound to null.
            int? Id = null;

            DynamicParameters p = new DynamicParameters();
            p.Add(DBHelper.MerchantCategoryCodeDBHelper.Id, Id);

            List<MerchantCategoryCode> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantCategoryCode>(true, Procedures.solranex_MerchantCategoryCodeSelect.ToString(), p);
            return items;
        }
        public static long SaveMerchantCategoryCode(MerchantCategoryCode entity)
        {
            // Stays -1 for a null entity. Otherwise an Id above 0 picks update, and an Id of 0 or
            // below picks insert. Convert.ToInt64 turns a null scalar into 0.
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantCategoryCodeUpdate.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantCategoryCodeInsert.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(MerchantCategoryCode objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(CatName, objectModel.CatName);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(MerchantCategoryCode objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(CatName, objectModel.CatName);

            return p;
        }
    }
}
