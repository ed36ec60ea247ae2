/*
 * Reads and saves MPGS transaction rows through stored procedures. A lookup by original
 * transaction id returns a single mapped object. SaveMPGSTransaction chooses update or insert from
 * the entity's Id and returns the converted scalar of whichever procedure ran. The two private
 * wrappers turn an entity into Dapper parameters; the update one adds @Id on top of the five
 * fields that the insert one sends.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using SOLRANEX.Data;
    using Dapper;

    public class MPGSTransactionDBHelper
    {
        private static string
            Id = "@Id",
            CubeOriginalTxnId = "@CubeOriginalTxnId",
            MPGSTxnId = "@MPGSTxnId",
            OrderId = "@OrderId",
            TxnType = "@TxnType",
            AuthCode = "@AuthCode";

        public static Common.DbPropertyLayer.MPGSTransaction GetMPGSTransactionByOriginalTrxn(long id)
        {

            DynamicParameters p = new DynamicParameters();
            // The original transaction id is bound under the name @Id, and that is the name the
            // select procedure receives.
            p.Add("@Id", id);

            var res = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.MPGSTransaction>(true, Procedures.solranex_MPGSTransactionSelectByOriginalTrxnId.ToString(), p);

            return res;
        }

        public static long SaveMPGSTransaction(Common.DbPropertyLayer.MPGSTransaction entity)
        {
            // Stays -1 when entity is null, since neither procedure is called in that case.
            long res = -1;

            if (entity != null)
            {

                // A positive Id marks an existing row: Id 42 goes to the update procedure, while 0
                // or a negative value takes the insert path.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MPGSTransactionUpdate.ToString(), p);
                    // A null scalar converts to 0 here, so a caller can get 0 back rather than -1.
                    res = Convert.ToInt64(rs);
                }
                else//insert
                {
                    var p = WrapeObjectInsert(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MPGSTransactionInsert.ToString(), p);
                    res = Convert.ToInt64(rs);
                }

            }

            return res;
        }

        #region Wrapers

        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.MPGSTransaction objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(CubeOriginalTxnId, objectModel.CubeOriginalTxnId);
            p.Add(MPGSTxnId, objectModel.MPGSTxnId);
            p.Add(OrderId, objectModel.OrderId);
            p.Add(TxnType, objectModel.TxnType);
            p.Add(AuthCode, objectModel.AuthCode);



            return p;
        }

        /// <summary>
        /// Leaves out Id, so the insert procedure receives only the five data fields.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.MPGSTransaction objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            
            p.Add(CubeOriginalTxnId, objectModel.CubeOriginalTxnId);
            p.Add(MPGSTxnId, objectModel.MPGSTxnId);
            p.Add(OrderId, objectModel.OrderId);
            p.Add(TxnType, objectModel.TxnType);
            p.Add(AuthCode, objectModel.AuthCode);

            return p;
        }


        #endregion
    }
}
