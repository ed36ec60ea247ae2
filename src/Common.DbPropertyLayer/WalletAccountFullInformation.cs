/*
 * Combines wallet account fields with merchant fields: mobile number, parent flag, category code,
 * merchant name and id, state and bank ids, mVisa flag and account id, and the Tahweel merchant
 * id. MerchantId is a non-nullable decimal that reads 0 when unset.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class WalletAccountFullInformation
    {
        public virtual bool IsParent { get; set; }
        public virtual string  MobileNumber { get; set; }
        public virtual Nullable<int> CategoryCodeId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual Nullable<long> StateId { get; set; }
        public virtual bool IsmVisa { get; set; }
        public virtual string mVisaAccountId { get; set; }
        public virtual decimal MerchantId { get; set; }
        public virtual Nullable<long> BankId { get; set; }
        public virtual string MerchantIdTahweel { get; set; }

    }
}
