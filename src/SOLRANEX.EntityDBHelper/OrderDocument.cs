/*
 * Holds one file attached to an order, by name, path and description. It has no navigation
 * reference, so the OrderId link is not followed by this class.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class OrderDocument
    {
        public long OrderDocumentId { get; set; }
        public long OrderId { get; set; }
        public string DocumentFileName { get; set; }
        public string DocumentFilePath { get; set; }
        public string FileDescription { get; set; }
    }
}
