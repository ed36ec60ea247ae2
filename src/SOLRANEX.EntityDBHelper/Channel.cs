/*
 * Holds a channel's id, name and secret key.
 */
namespace SOLRANEX.EntityDBHelper
{
    public class Channel
    {
        public int ChannelId { get; set; }
        public string ChannelName { get; set; }
        public string SecretKey { get; set; }
    }
}
