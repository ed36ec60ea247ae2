/*
 * Extends CommunicationLog with message type and format, optional merchant and terminal ids, a
 * PWMSId, and TotalCount.
 */
namespace Common.DbPropertyLayer
{
    public class SearchCommunicationLog : CommunicationLog
    {
        public virtual string MessageType { get; set; }
        public virtual string MessageFormat { get; set; }
        public virtual int TotalCount { get; set; }
        public virtual decimal? MerchantId { get; set; }
        public virtual decimal? TerminalId { get; set; }
        /// <summary>
        /// The four log times are strings, not DateTime, so they keep whatever text format was
        /// assigned.
        /// </summary>
        public string InternalRequestLogDateTime { get; set; }
        public string InternalResponseLogDateTime { get; set; }
        public string ExternalRequestLogDateTime { get; set; }
        public string ExternalResponseLogDateTime { get; set; }
        public int? PWMSId { get; set; }
    }
}
