/*
 * Records one stored file for a merchant by path and name, with create and update dates.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantDocument
    {
        public long DocumentId { get; set; }
        public int MerchantRefID { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        /// <summary>
        /// Plain flag; it stays false on a new document until set.
        /// </summary>
        public bool IsDeleted { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
