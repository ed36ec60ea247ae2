using System;
namespace Common.DbPropertyLayer
{
    /// <summary>
    /// Description of TransactionsToken.
    /// </summary>
    public class TransactionsToken
    {
        /// <summary>
        /// Gets or sets the TransactionsToken id.
        /// </summary>
        /// <value>The TransactionsToken id.</value>
        public virtual long TransactionsTokenId { get; set; }
        /// <summary>
        /// Gets or sets the TransactionsToken OriginalTrxnId.
        /// </summary>
        /// <value>The original transaction id.</value>
        public virtual long OriginalTrxnId { get; set; }
        /// <summary>
        /// Gets or sets the TransactionsToken Token.
        /// </summary>
        /// <value>The token.</value>
        public virtual string Token { get; set; }
        /// <summary>
        /// Gets or sets the TransactionsToken CreateDate.
        /// </summary>
        /// <value>The create date.</value>
        public virtual DateTime? CreateDate { get; set; }
    }
    /// <summary>
    /// Adds Token to every Transaction member. It is not virtual, so a subclass cannot override it.
    /// The name matches TransactionsToken.Token, where OriginalTrxnId is a non-nullable long.
    /// </summary>
    public class TransactionWithToken : Transaction
    {
        /// <summary>
        /// Gets or sets the TransactionsToken Token.
        /// </summary>
        /// <value>The token.</value>
        public string Token { get; set; }
    }
}
