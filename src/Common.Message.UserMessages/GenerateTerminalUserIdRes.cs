/*
 * Returns the generated id as text in the GenratedId member.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class GenerateTerminalUserIdRes : TransformResponseBase
    {
        public string GenratedId { get; set; }
    }
}
