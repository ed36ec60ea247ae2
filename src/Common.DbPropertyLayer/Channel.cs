/*
 * Names a channel by id and name and carries a SecretKey string alongside them.
 */
namespace Common.DbPropertyLayer
{
    public class Channel
    {
        public virtual long ChannelId { get; set; }
        public virtual string ChannelName { get; set; }
        public virtual string SecretKey { get; set; }

    }
}
