/*
 * Requests a generated user id for the terminal node given by TerminalNodeId.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.UserMessages
{
    public class GenerateTerminalUserIdReq : TransformRequestBase
    {
        public Int32 TerminalNodeId { get; set; }
    }
}
