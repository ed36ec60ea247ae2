namespace Common.Constants
{
    /// <summary>
    /// The statuses of an Invoice Cloud order that a terminal may still pay (OrderDetailsInqExternalRes.OrderStatus), in the
    /// platform's numbers of order payment statuses: not paid, being executed, partially paid.
    /// </summary>
    public static class OrderStatusEnum
    {
        public const int PENDING_PAYMENT = 0;
        public const int PENDING_GENERATION = 4;
        public const int WRONG_ORDER = 5;
    }
}
