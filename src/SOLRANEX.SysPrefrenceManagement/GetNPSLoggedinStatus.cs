/*
 * Reports whether the NPGCommunicator session is connected and logged in, reading both flags from
 * its shared instance.
 */
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using SOLRANEX.HostsCommunicatorEngine;

namespace SOLRANEX.SysPrefrenceManagement
{
    /// <summary>
    /// Binds the generic operation to the concrete request and response message types.
    /// </summary>
    public class GetNPSLoggedinStatus : GetNPSLoggedinStatus<GetNPSLoggedinStatusReq, GetNPSLoggedinStatusRes>
    {
    }

    /// <summary>Whether the session with the switch (NPGCommunicator) is connected and signed on.</summary>
    public class GetNPSLoggedinStatus<T, R> : TransformOperationBase<T, R>
        where T : GetNPSLoggedinStatusReq, new()
        where R : GetNPSLoggedinStatusRes, new()
    {
        /// <summary>
        /// The request carries nothing that is read; the response is filled from current state
        /// alone.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The two flags are read one after the other, so a state change between the reads can
            // give a pair from different moments.
            responseParameter.IsConnected = NPGCommunicator.Instance.Isconnected;
            responseParameter.IsLoggedIn = NPGCommunicator.Instance.IsLoggedIn;
        }
    }
}
