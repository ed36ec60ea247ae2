/*
 * Settings for one mobile-number account: master, delivery, commission and logistic-fee flags, a
 * transfer flag, a QR generator switch, a USSD string, and an API user and password.
 */
namespace Common.DbPropertyLayer
{
    public class MomoPayAccount
    {
        public long Id { get; set; }

        public string MomoPayMobileNumber { get; set; }

        public bool IsMaster { get; set; }

        public bool IsDelivery { get; set; }

        public bool IsCommission { get; set; }

        public bool AllowTransferCommissionAmount { get; set; }

        public bool IsLogisticFees { get; set; }

        /// <summary>
        /// Only this property and the three below it are virtual. The seven above are not.
        /// </summary>
        public virtual bool EnableMomoQRGenerator { get; set; }

        public virtual string USSD { get; set; }

        public virtual string APIUserId { get; set; }

        public virtual string APIUserPassword { get; set; }
    }
}
