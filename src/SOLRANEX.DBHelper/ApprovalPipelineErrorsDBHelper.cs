/*
 * Sends one approval pipeline error to a stored procedure through Dapper.
 * SaveApprovalPipelineError has WrapeObjectInsert turn the entity's PipelineId, RequestDate,
 * CheckerId and MessageError into named parameters, then returns the procedure's scalar converted
 * to long. The record's Id is never sent.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class ApprovalPipelineErrorsDBHelper
    {
        // Initialization
        const string Id = "@Id";
        const string PipelineId = "@PipelineId";
        const string RequestDate = "@RequestDate";
        const string CheckerId = "@CheckerId";
        const string MessageError = "@MessageError";

        // Creation
        #region ApprovalPipelineErrors Table
        public static long SaveApprovalPipelineError(ApprovalPipelineErrors entity)
        {
            // -1 is the result only for a null entity, when no procedure runs. A null scalar
            // converts to 0 through Convert.ToInt64, and DBNull throws InvalidCastException.
            long id = -1;
            if (entity != null)
            {
                DynamicParameters p = WrapeObjectInsert(entity);
                object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalPipelineErrorsInsert.ToString(), p);
                id = Convert.ToInt64(o);
            }
            return id;
        }

        protected static DynamicParameters WrapeObjectInsert(ApprovalPipelineErrors objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(PipelineId, objectModel.PipelineId);
            p.Add(RequestDate, objectModel.RequestDate);
            p.Add(CheckerId, objectModel.CheckerId);
            p.Add(MessageError, objectModel.MessageError);
            return p;
        }
        #endregion
    }
}
