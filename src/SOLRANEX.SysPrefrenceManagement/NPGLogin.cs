/*
 * Handles the NPG login operation by starting the listener loop and waiting for it to report a
 * signed-on connection before returning success.
 */
using System;
using System.Threading;
using Common.Constants;
using Common.Exceptions;
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.NPGManagement;

namespace SOLRANEX.SysPrefrenceManagement
{
    public class NPGLogin : NPGLogin<NPGLoginReq, NPGLoginRes>
    {
    }

    public class NPGLogin<T, R> : TransformOperationBase<T, R>
        where T : NPGLoginReq, new()
        where R : NPGLoginRes, new()
    {


        protected override void Execute(T requestParameter, R responseParameter)
        {
            NPGManager.StartTCPListner();
            // Spins until the listener sets IsLoggedIn or the configured timeout passes; on
            // timeout the request fails with NPGNotLoggedIn.
            if (!SpinWait.SpinUntil(() => NPGCommunicator.Instance.IsLoggedIn, TimeSpan.FromSeconds(NPGConstants.LoginTimeoutSeconds)))
                throw new SOLRANEXBusinessException(MwServerConstants.NPGNotLoggedIn);
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
