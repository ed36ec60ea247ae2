using System;

namespace Common.DbPropertyLayer
{
    /// <summary>
    /// Merchant Documents
    /// </summary>
    [Serializable]
    public class MerchantDocuments
    {
        /// <summary>
        /// Gets or sets the  documentId.
        /// </summary>
        /// <value>The document id.</value>
        public virtual long DocumentId { get; set; }
        /// <summary>
        /// Gets or sets the  MerchantRefID.
        /// </summary>
        /// <value>The merchant reference id.</value>
        public virtual int MerchantRefID { get; set; }

        /// <summary>
        /// The class is marked Serializable, so formatters that honour the attribute include these
        /// members. CreationDate and LastUpdateDate are nullable and may be absent.
        /// </summary>
        public virtual string FilePath { get; set; }

        public virtual string FileName { get; set; }

        public virtual DateTime? CreationDate { get; set; }

        public virtual DateTime? LastUpdateDate { get; set; }

        public virtual bool IsDeleted { get; set; }
    }
}
