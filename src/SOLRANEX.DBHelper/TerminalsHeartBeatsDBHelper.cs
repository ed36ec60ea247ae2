/*
 * Reads and writes the last heartbeat time of terminal nodes through stored procedures called via
 * DataAccessDapper. GetTerminalsHeartBeat selects one row by node id. SaveTerminalsHeartBeat keys
 * on TerminalNodeId rather than an Id property: a positive node id sends the node id and beat time
 * to update, and otherwise only the beat time is sent to insert.
 */
using System;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
namespace SOLRANEX.DBHelper
{
   public class TerminalsHeartBeatsDBHelper
    {
        /// <summary>
        /// Parameter names used only by the write wrappers; the field is spelled TerminalNodeID
        /// while the entity property is TerminalNodeId.
        /// </summary>
        private static string TerminalNodeID = "@TerminalNodeID";
        private static string LastBeatTime = "@LastBeatTime";
        /// <summary>
        /// Returns the single heartbeat row for one node, with the node id as the only parameter.
        /// </summary>
        public static TerminalsHeartBeat GetTerminalsHeartBeat(int terminalNodeID)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();
                        dynamicParameters.Add("@TerminalNodeID", terminalNodeID);
            
            TerminalsHeartBeat entity = DataAccessDapper.SelectSingleObject<TerminalsHeartBeat>(true, Procedures.solranex_TerminalsHeartBeatsSelect.ToString(),
                                                                         dynamicParameters);           
            return entity;
        }
        /// <summary>
        /// Returns -1 for a null entity, otherwise the procedure's scalar as long; for example,
        /// node id 5 goes to update and node id 0 goes to insert.
        /// </summary>
        public static long SaveTerminalsHeartBeat(TerminalsHeartBeat entity)
        {
            long itemsSaved = -1;
            if (entity != null)
            {
                if (entity.TerminalNodeId > 0)
                {
                    DynamicParameters dynamicParameters = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalsHeartBeatsUpdate.ToString(), dynamicParameters);
                    itemsSaved = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters dynamicParameters = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalsHeartBeatsInsert.ToString(), dynamicParameters);
                    itemsSaved = Convert.ToInt64(result);
                }             
            }
            return itemsSaved;
        }

        /// <summary>
        /// The update carries both the node key and the new beat time.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(TerminalsHeartBeat objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add(TerminalNodeID, objectModel.TerminalNodeId);
            dynamicParameters.Add(LastBeatTime, objectModel.LastBeatTime);

            return dynamicParameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalsHeartBeat objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();
            
             dynamicParameters.Add(LastBeatTime, objectModel.LastBeatTime);

            return dynamicParameters;
        }
    }
}
