/*
 * Request contract for a paged, sorted search of invoice transactions between two date-time values
 * passed as strings.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SearchInvoiceTransactionsReq : PayLinkRequestBase
    {
        [DataMember]
        public string DateTimeFrom { get; set; }

        [DataMember]
        public string DateTimeTo { get; set; }

        /// <summary>
        /// CurrentPage and PageSize are plain ints with no range check here, so 0 arrives when
        /// either is omitted.
        /// </summary>
        [DataMember]
        public int CurrentPage { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        /// <summary>
        /// SortCol and SortDir are free strings, and their allowed values are not defined in this
        /// contract.
        /// </summary>
        [DataMember]
        public string SortCol { get; set; }

        [DataMember]
        public string SortDir { get; set; }
        [DataMember]
        public bool IncludeAll { get; set; }

    }



}
