/*
 * Returns the stored system preference for one bank, and creates and saves a default one when the
 * bank has none. ValidateRequest rejects a request without BankId before Execute runs. The default
 * is written through the same SaveSystemPrefrence helper that SaveSysPrefrence uses, and the id
 * that call returns is copied back so the response carries it.
 */
using Common.Exceptions;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using System;
using System.Runtime.CompilerServices;

namespace SysPrefrenceModule
{
    public class FetchSysPrefrence : FetchSysPrefrence<FetchSysPrefrenceReq, FetchSysPrefrenceRes>
    {
    }
    
    public class FetchSysPrefrence<T, R> : TransformOperationBase<T, R>
                    where T : FetchSysPrefrenceReq, new()
                    where R : FetchSysPrefrenceRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;

        protected override void ValidateRequest(T requestParameter)
        {
            // Rejected as an invalid request, so Execute can rely on BankId having a value.
            if (!requestParameter.BankId.HasValue)
            {
                throw new SOLRANEXSystemException(Common.Constants.MwServerConstants.InvalidRequest);
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.Prefrence = SystemPrefrencesDBHelper.GetSystemPrefrenceForBank(requestParameter.BankId);
            if (responseParameter.Prefrence == null)
            {
                // Defaults are a count-based activity threshold of 10 over the 30 days ending now,
                // with both dates in local server time.
                responseParameter.Prefrence = new Common.DbPropertyLayer.SystemPrefrence
                {
                    ActivityTransactionThreshold = 10,
                    ActivityIsCount = true,
                    BankId = requestParameter.BankId,
                    DateFrom = DateTime.Now.AddDays(-30),
                    DateTo = DateTime.Now
                };
                responseParameter.Prefrence.Id = SystemPrefrencesDBHelper.SaveSystemPrefrence(responseParameter.Prefrence);
            }
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
