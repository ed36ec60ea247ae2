/*
 * Requests one user by a 32-bit UserId.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.UserMessages
{
    public class FetchUserReq : TransformRequestBase
    {
        public Int32 UserId { get; set; }
    }
}
