/*
 * Describes one inventory item by serial number, dates, status id and optional bank, with
 * navigations to the Bank and to its InventoryItemStatu.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class InventoryItem
    {
        public int Id { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// PurchasedDate is not nullable, so a new instance holds DateTime.MinValue until it is
        /// set, while DeployDate starts as null.
        /// </summary>
        public System.DateTime PurchasedDate { get; set; }
        public Nullable<System.DateTime> DeployDate { get; set; }
        public int StatusID { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<long> BankId { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual InventoryItemStatu InventoryItemStatu { get; set; }
    }
}
