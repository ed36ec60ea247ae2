/*
 * A currency with its DecimalPlace count and descriptions in DESCRIBTION and DescriptionAr, linked
 * to push payment orders and transactions. Both collections start as empty HashSets.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class Currency
    {
        public Currency()
        {
            this.PushPaymentOrders = new HashSet<PushPaymentOrder>();
            this.Transactions = new HashSet<Transaction>();
        }

        /// <summary>
        /// ID is a short, so values outside -32768 to 32767 cannot be held.
        /// </summary>
        public short ID { get; set; }
        public string DESCRIBTION { get; set; }
        public int DecimalPlace { get; set; }
        public string DescriptionAr { get; set; }

        public virtual ICollection<PushPaymentOrder> PushPaymentOrders { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
    }
    #endregion
}
