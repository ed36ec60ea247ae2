namespace Common.DbPropertyLayer
{
     /// <summary>
     /// Each constant must equal the stored Id of its row, and the values sit in unrelated groups,
     /// e.g. 16, 27, 37.
     /// </summary>
     public class TransactionType
    {
        public virtual int Id { get; set; }
        public virtual string Description { get; set; }
        // Transaction type ids of the ADCB touch points (loyalty points) transactions
        public const int Redemption = 37;
        public const int PaymentReversal = 38;
        public const int Balance = 41;
        public const int PaymentInitialization = 42;
        // Transaction type of a wallet cash-out at a terminal, as the PWMS wallet host knows it
        public const int CashOut = 27;
        // Transaction type of a refund of an mVisa P2M payment (TransactionTypeLookup.mVisaP2MRefund)
        public const int Refund = 16;
    }
}
