/*
 * Stores and reads documents linked to an order through stored procedures. One method looks up a
 * single document object by order id, and one save method always calls the insert procedure.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using SOLRANEX.Data;
    using Dapper;

    public class OrderDocumentDBHelper
    {
        private static string
            OrderId = "@OrderId",
            DocumentFileName = "@DocumentFileName",
            DocumentFilePath = "@DocumentFilePath",
            FileDescription = "@FileDescription";

        public static Common.DbPropertyLayer.OrderDocuments GetOrderDocuments(long orderId)
        {

            DynamicParameters p = new DynamicParameters();
            p.Add("@OrderId", orderId);

            // Maps the result to a single OrderDocuments object rather than a list.
            var res = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.OrderDocuments>(true, Procedures.solranex_OrderDocumentSelect.ToString(), p);

            return res;
        }

        /// <summary>
        /// There is no update path and no null check: every call inserts, and a null entity fails
        /// inside WrapeObjectInsert when its properties are read.
        /// </summary>
        public static long SaveDocument(Common.DbPropertyLayer.OrderDocuments entity)
        {
            long res = -1;
               var p = WrapeObjectInsert(entity);
               var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_OrderDocumentInsert.ToString(), p);
               // Convert.ToInt64 turns a null scalar into 0, replacing the initial -1.
               res = Convert.ToInt64(rs);
            return res;
        }

        #region Wrapers

      

        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.OrderDocuments objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(OrderId, objectModel.OrderId);
            p.Add(DocumentFilePath, objectModel.DocumentFilePath);
            p.Add(DocumentFileName, objectModel.DocumentFileName);
            p.Add(FileDescription, objectModel.FileDescription);

            return p;
        }


        #endregion

    }
}
