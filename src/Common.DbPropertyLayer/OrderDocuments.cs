/*
 * Holds one document attached to an order: the OrderId, the file name and path, and a description.
 */
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of OrderDocuments.
	/// </summary>
	public class OrderDocuments
	{
        public virtual long OrderDocumentId{ get; set; } 
        public virtual long OrderId  { get; set; } 
        public virtual string DocumentFileName { get; set; } 
        public virtual string DocumentFilePath { get; set; } 
        public virtual string FileDescription { get; set; } 
	}
}
