/*
 * Picks an unused mVisa account number for a bank. The BIN comes from the cached bank
 * configuration, and only when that configuration enables digital QR with mVisa; without a BIN the
 * response sets BankNotmVisaBin. Otherwise random ten-digit suffixes are appended to the BIN until
 * the RC4-encrypted result matches no stored account. The response returns the full id and a
 * shorter form with the suffix's leading zeros removed.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System;

namespace SOLRANEX.MerchantManagement
{
    public class mVisaAccount : mVisaAccount<mVisaAccountReq, mVisaAccountRes>
    {
    }

    public class mVisaAccount<T, R> : TransformOperationBase<T, R>
        where T : mVisaAccountReq, new()
        where R : mVisaAccountRes, new()
    {
        /// <summary>
        /// Shared by all instances and seeded with the current millisecond; access is locked
        /// because Random is not thread-safe.
        /// </summary>
        private static readonly Random random = new Random(DateTime.Now.Millisecond);
        protected override void ValidateRequest(T requestParameter)
        {
            if (!(requestParameter.BankId > 0))
            {
                throw new Common.Exceptions.SOLRANEXSystemException(MwServerConstants.InvalidBankId);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var bank = BankDBHelper.GetBank(requestParameter.BankId);
            string bin = null;
            var bankconfiguration = CacheManager.Instance.GetBankConfiguration(requestParameter.BankId);
            if (bankconfiguration != null && bankconfiguration.IsDigQR && bankconfiguration.DigQR_IsmVisa)
            {
                bin = bankconfiguration.mVisaBin;
            }

            if (string.IsNullOrWhiteSpace(bin))
            {
                responseParameter.BankNotmVisaBin = true;
                responseParameter.Success = SuccessEnum.Success;
                return;
            }

            var count = MerchantDBHelper.GetCountMvisaAccountByBank(requestParameter.BankId);

            var mVisaAccountId = string.Empty;

            var merchantAccountId = string.Empty;

            var flag = false;

            while (!flag)
            {
                // Only the count read from the database can equal this value, because every random
                // draw stays below 2147483647. The check can therefore succeed only on the first
                // pass, and then it returns success with no account id.
                if(count.ToString() == "9999999999")
				{
                    responseParameter.Success = SuccessEnum.Success;
                    return;
                }
                lock (random)
                {
                    // Next returns less than int.MaxValue, so the D10 round trip leaves the number
                    // unchanged and merchantAccountId pads it: 12345 becomes "0000012345", and BIN
                    // "412345" gives "4123450000012345".
                    count = long.Parse(random.Next(0, int.MaxValue).ToString("D10"));
                }
                merchantAccountId = count.ToString("D10");
                mVisaAccountId = string.Format("{0}{1}", bin, merchantAccountId);
                var mVisaAccountIdEncrypted = RC4DataEncryption.EncryptData(mVisaAccountId);
                flag = !mVisaAccountDBHelper.IsFoundmVisaAccount(mVisaAccountIdEncrypted);
            }

            responseParameter.AccountId = mVisaAccountId;

            // Parsing drops the padding, so the same example gives "41234512345".
            responseParameter.MerchantAccountId = string.Format("{0}{1}", bin, long.Parse(merchantAccountId));

            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
