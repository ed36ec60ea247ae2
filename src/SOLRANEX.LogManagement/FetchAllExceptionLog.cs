/*
 * Returns exception-log rows for one communication log when the request carries a positive
 * CommunicationogId, and otherwise every exception log. It then marks the response successful, and
 * ExceptionLogDBHelper does all the data access.
 */
using Common.DbPropertyLayer;
using Common.Message.ExecptionLogMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.LogManagement
{
    public class FetchAllExceptionLog : FetchAllExceptionLog<FetchAllExceptionLogReq, FetchAllExceptionLogRes> { }
    public class FetchAllExceptionLog<T, R> : TransformOperationBase<T, R>
        where T : FetchAllExceptionLogReq, new()
        where R : FetchAllExceptionLogRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Zero or a negative value selects the unfiltered query, so 0 means no filter rather
            // than an id to look up.
            if (requestParameter.CommunicationogId > 0)
            {
                responseParameter.ExceptionLogs = ExceptionLogDBHelper.GetAllExceptionLogsByCommunicationLog(requestParameter.CommunicationogId);
            }
            else
            {
                responseParameter.ExceptionLogs = ExceptionLogDBHelper.GetAllExceptionLogs();
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.True;
        }
    }

}
