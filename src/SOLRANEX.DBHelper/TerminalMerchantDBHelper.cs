/*
 * Reads, saves and deletes terminal-to-merchant links and checks merchant-related rules through
 * stored procedures. The two GetTerminalMerchantByNodeId overloads share one select procedure.
 * Given a MerchantRefID they read one TerminalMerchant, and given null they read a list of
 * TerminalMerchantDetails. SaveTerminalMerchant chooses update or insert by a positive Id and
 * returns the scalar as a long. The delete, check and MomoPay validation methods pass one or three
 * values and return the bool the data layer gives.
 */
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Common.Constants;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class TerminalMerchantDBHelper
    {
        /// <summary>
        /// Parameter names, with the @ prefix, used by the save wrappers.
        /// </summary>
        static string Id = "@Id";
        static string MerchantRefID = "@MerchantRefID";
        static string NodeId = "@NodeId";
        static string MerchantBranchId = "@MerchantBranchId";
        static string IsPrimary = "@IsPrimary";
        /// <summary>
        /// These three names have no @ prefix and are used only by
        /// MomoPayValidateMerchantWithMasterMerchant.
        /// </summary>
        static string MerchantID = "MerchantID";
        static string TerminalID = "TerminalID";
        static string BankId = "BankId";


        public static TerminalMerchant GetTerminalMerchantByNodeId(int nodeId, int MerchantRefID)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@NodeId", nodeId);
            parameters.Add("@MerchantRefID", MerchantRefID);
            TerminalMerchant result = DataAccessDapper.SelectSingleObject<TerminalMerchant>(true, Procedures.solranex_TerminalMerchantSelectByNodeId.ToString(), parameters);

            return result;
        }

        public static List<TerminalMerchantDetails> GetTerminalMerchantByNodeId(int nodeId)
        {
            // Sends null for @MerchantRefID to the same procedure as the overload above and reads
            // a list of TerminalMerchantDetails instead of a single object.
            int? merchantRefID = null;
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@NodeId", nodeId);
            parameters.Add("@MerchantRefID", merchantRefID);
            var result = DataAccessDapper.SelectList<TerminalMerchantDetails>(true, Procedures.solranex_TerminalMerchantSelectByNodeId.ToString(), parameters);

            return result;
        }

        public static List<TerminalMerchantDetails> GetTerminalMerchantByMerchantRefID(int merchantRefID)
        {
            
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefID);
            var result = DataAccessDapper.SelectList<TerminalMerchantDetails>(true, Procedures.solranex_TerminalMerchantSelectByMerchantRefID.ToString(), parameters);

            return result;
        }

        /// <summary>
        /// Takes a long where the other merchant lookups take an int, and passes the value as
        /// given.
        /// </summary>
        public static List<TerminalMerchantHeartBeat> GetAllTerminalsHeartBeatsByMerchantId(long merchantRefId)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            var result = DataAccessDapper.SelectList<TerminalMerchantHeartBeat>(true, Procedures.solranex_TerminalMerchantHeartBeatsSelectByMerchantId.ToString(), parameters);

            return result;
        }
        /// <summary>
        /// Because entity.Id is read first, entity must not be null. A positive Id updates,
        /// anything else inserts, and the returned scalar becomes the id.
        /// </summary>
        public static long SaveTerminalMerchant(TerminalMerchant entity)
        {
            long id = -1;
            if (entity.Id > 0)
            {
                var wrapper = WrapeObjectUpdate(entity);

                object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalMerchantUpdate.ToString(), wrapper);

                id = Convert.ToInt64(result);
            }
            else
            {
                var wrapper = WrapeObjectInsert(entity);
                object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalMerchantInsert.ToString(), wrapper);
                id = Convert.ToInt64(result);
            }
            return id;
        }

        /// <summary>
        /// Takes a decimal merchant reference, unlike the int and long used elsewhere, and returns
        /// what DataAccessDapper.CheckExists reports for it.
        /// </summary>
        public static bool CheckTerminalsBeforDeleteMerchant(decimal merchantRefId)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            var result = DataAccessDapper.CheckExists(true, Procedures.solranex_CheckTerminalsBeforeMerchantDelete.ToString(), parameters);

            return result;
        }

        /// <summary>
        /// Removes one link by its Id, so entity must not be null.
        /// </summary>
        public static bool DeleteTerminalMerchant(TerminalMerchant entity)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@Id", entity.Id);
            bool result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_DeleteTerminalMerchant.ToString(), parameters);

            return result;
        }

        /// <summary>
        /// Keyed by merchant reference instead of by a single link Id.
        /// </summary>
        public static bool DeleteTerminalMerchantRecords(int merchantRefId)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@MerchantRefID", merchantRefId);
            bool result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_DeleteTerminalMerchantRecords.ToString(), parameters);

            return result;
        }

        public static bool MomoPayValidateMerchantWithMasterMerchant(long merchantId, long terminalId, long bankId)
        {
            var parameters = new DynamicParameters();
            parameters.Add(MerchantID, merchantId);
            parameters.Add(TerminalID, terminalId);
            parameters.Add(BankId, bankId);
            // The procedure is passed without ToString, and the single value it returns is read as
            // a bool.
            return DataAccessDapper.SelectSingleObject<bool>(
                true,
                Procedures.solranex_MomoPayValidateMerchantWithMasterMerchant,
                parameters);
        }



        private static DynamicParameters WrapeObjectUpdate(TerminalMerchant objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(MerchantRefID, objectModel.MerchantRefId);
            parameters.Add(NodeId, objectModel.NodeId);
            parameters.Add(MerchantBranchId, objectModel.MerchantBranchId);
            parameters.Add(IsPrimary, objectModel.IsPrimary);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalMerchant objectModel)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(MerchantRefID, objectModel.MerchantRefId);
            parameters.Add(NodeId, objectModel.NodeId);
            parameters.Add(MerchantBranchId, objectModel.MerchantBranchId);
            parameters.Add(IsPrimary, objectModel.IsPrimary);
            return parameters;
        }

    }
}
