/*
 * Attachment kinds with fixed values: None 0, Attachment 1, LinkedResource 2.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public enum AttachmentType
    {
        None = 0,
        Attachment = 1,
        LinkedResource = 2,
    }
}
