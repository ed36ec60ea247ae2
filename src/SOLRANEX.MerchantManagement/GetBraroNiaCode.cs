/*
 * Builds a merchant's payment QR code and the extras a client needs to show it. ValidateRequest
 * rejects a branch id that does not belong to the requested merchant. Execute loads the merchant
 * and fills a QRData with category, currency, country, name, store label and city, adding Tahweel
 * wallet and mVisa account data where they apply, then turns it into an ISO QR string with
 * Parser.ComposeQRISO. The bank logo is returned as a data URI, and display height and width come
 * from configuration with built-in defaults. A non-positive merchant id or an unknown merchant
 * gives Failure without an exception.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using MeezaDigitalIntegrationAdapter.QRParser;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace SOLRANEX.MerchantManagement
{
    public class GetBraroNiaCode<T, R> : TransformOperationBase<T, R>
        where T : GetBraroNiaCodeReq, new()
        where R : GetBraroNiaCodeRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // The branch check runs only when a branch id is sent; a branch that is missing or
            // belongs to another merchant is rejected, with the merchant and branch error codes
            // joined by a comma.
            if (requestParameter.MerchantBranckId.HasValue)
            {
                var merchantBranch = MerchantBranchDBHelper.GetMerchantBranch(requestParameter.MerchantBranckId.GetValueOrDefault());
                if (merchantBranch == null || merchantBranch.MerchantRefId != requestParameter.MerchantRefId)
                    throw new Common.Exceptions.SOLRANEXSystemException(string.Format("{0},{1}", MwServerConstants.InvalidMerchantId, MwServerConstants.InvalidMerchantBranchId));
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var networkId = SysConfigurationManager.GetConfParameterValue(TahweelConstants.BraroNiaNetworkId);

            if (requestParameter.MerchantRefId > 0)
            {
                Merchant merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId);

                if (merchant != null)
                {
                    responseParameter.BankId = merchant.BankId.GetValueOrDefault();

                    // A merchant with no mVisa account, no wallet account and neither the mVisa
                    // nor the Tahweel flag has no channel to put in the code, so the request fails
                    // as a business error.
                    if(!merchant.mVisaAccountId.HasValue && !merchant.IsmVisa && !merchant.IsTahweel && !merchant.WalletAccountId.HasValue)
					{
                        throw new Common.Exceptions.SOLRANEXBusinessException(MwServerConstants.InvalidDigiQrTerminal);
                    }

                    // The category code is padded to four digits, so 742 becomes "0742" and a
                    // missing code becomes "0000"; the store label is the merchant id written with
                    // the "0" format.
                    var qrData = new QRData(true)
                    {
                        MerchantCategoryCode = merchant.CategoryCodeId.GetValueOrDefault().ToString("D4"),
                        TransactionCurrency = QRConstants.TransactionCurrency,
                        CountryCode = QRConstants.CountryCode,
                        MerchantName = merchant.MerchantName,
                        AdditionalDataFieldTemplate = new AdditionalDataFieldTemplate { StoreLabel = merchant.MerchantId.ToString("0") }
                    };

                    // The city is taken from the cached state list; an unknown state id leaves
                    // MerchantCity unset.
                    if (merchant.StateId.HasValue)
                    {
                        var state = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == merchant.StateId.GetValueOrDefault());
                        if (state != null)
                        {
                            qrData.MerchantCity = state.Name;
                        }
                    }

                    // A wallet given in the request wins over the merchant's own wallet, but it is
                    // fetched together with the merchant ref id, so it must belong to this
                    // merchant; in both cases the merchant must be flagged Tahweel.
                    WalletAccount walletAccount = null;
                    if (requestParameter.WalletAccountId.HasValue && merchant.IsTahweel)
                    {
                        walletAccount = WalletAccountDBHelper.GetWalletAccountByIdAndMerchantRefId(requestParameter.WalletAccountId.Value, merchant.MerchantRefId);
                    }
                    else if (merchant.WalletAccountId.HasValue && merchant.IsTahweel)
                        walletAccount = WalletAccountDBHelper.GetWalletAccountById(merchant.WalletAccountId.Value);


                    if (walletAccount != null)
                    {
                        var tahweelNetworkId = SysConfigurationManager.GetConfParameterValue(TahweelConstants.TahweelNetworkID);

                        // Without a Tahweel merchant id the wallet's mobile number is used,
                        // prefixed with "002" in the QR data, so mobile 1012345678 gives
                        // "0021012345678", while the response field below gets the bare number.
                        qrData.MerchantAccountTahweelInfo = new MerchantAccountInformation
                        {
                            NetworkID = tahweelNetworkId,
                            MerchantID = string.IsNullOrWhiteSpace(walletAccount.MerchantIdTahweel) ? string.Format("002{0}", walletAccount.MobileNumber) : walletAccount.MerchantIdTahweel
                        };

                        responseParameter.TahweelMerchantId = string.IsNullOrWhiteSpace(walletAccount.MerchantIdTahweel) ? walletAccount.MobileNumber : walletAccount.MerchantIdTahweel;
                    }

                    if (merchant.IsmVisa)
                    {
                        Common.DbPropertyLayer.mVisaAccount mVisaAccount = null;
                        // The request's account id is encrypted with RC4DataEncryption before the
                        // lookup, which takes the encrypted form; without one, the account linked
                        // to the request's terminal is used.
                        if (!string.IsNullOrWhiteSpace(requestParameter.mVisaAccountId))
                            mVisaAccount = mVisaAccountDBHelper.GetmVisaAccountSelectByAccountId(RC4DataEncryption.EncryptData(requestParameter.mVisaAccountId));
                        else
                        {
                            if (requestParameter.TerminalNodeId > 0)
                            {
                                var terminal = TerminalDBHelper.GetTerminal(requestParameter.TerminalNodeId);
                                // The terminal's account counts only when the terminal has one, is
                                // marked mVisa and does not have mVisa suspended.
                                if (terminal != null && terminal.mVisaAccountId.HasValue && terminal.IsMVisa && !terminal.SuspendmVisa)
                                    mVisaAccount = mVisaAccountDBHelper.GetmVisaAccount(terminal.mVisaAccountId.GetValueOrDefault());
                            }
                        }

                        if (mVisaAccount != null)
                        {
                            // Only an account with a MerchantAccountId adds mVisa data; the PAN
                            // itself comes from decrypting the trimmed AccountId.
                            if (!string.IsNullOrWhiteSpace(mVisaAccount.MerchantAccountId))
                            {
                                var mVisaAccountId = RC4DataEncryption.DecryptData(mVisaAccount.AccountId.Trim());

                                if (!string.IsNullOrWhiteSpace(mVisaAccountId) &&
                                    mVisaAccountId.Length == 16)
                                {
                                    // A 16-character id is split 8-2-5-1, and the five-digit part
                                    // loses its leading zeros: "4123456700012345" gives
                                    // "41234567", "00", "01234" read as 1234, and "5", so
                                    // "41234567-00-12345".
                                    responseParameter.mVisaMerchantId = string.Format("{0}-{1}-{2}{3}",
                                                                                      mVisaAccountId.Substring(0, 8),
                                                                                      mVisaAccountId.Substring(8, 2),
                                                                                      long.Parse(mVisaAccountId.Substring(10, 5)).ToString(),
                                                                                      mVisaAccountId.Substring(15));
                                }
                                // The PAN goes into the QR data even when the decrypted id is not
                                // 16 characters long; in that case mVisaMerchantId stays unset.
                                qrData.MVisaAccountInformation = new MVisaAccountInformation
                                {
                                    PAN = mVisaAccountId,
                                };
                            }
                        }
                    }


                    if (merchant.BankId.HasValue)
                    {
                        var bank = BankDBHelper.GetBank(merchant.BankId.Value);


                        // The logo bytes are decoded only to find their format; JPEG and PNG logos
                        // are returned, and any other format leaves BankLogo and BankLogoFormat
                        // empty.
                        if (bank != null && bank.Logo != null)
                        {
                            Image img;
                            using (var ms = new MemoryStream(bank.Logo))
                            {
                                img = Image.FromStream(ms);
                            }
                            var format = string.Empty;
                            if (ImageFormat.Jpeg.Equals(img.RawFormat))
                            {
                                format = "JPEG";
                            }
                            else if (ImageFormat.Png.Equals(img.RawFormat))
                            {
                                format = "PNG";
                            }
                            if (!string.IsNullOrWhiteSpace(format))
                            {
                                // Argument {1} is the format, so a PNG logo yields
                                // "data:image/PNG;base64," followed by the original bytes in
                                // Base64.
                                responseParameter.BankLogo = string.Format("data:image/{1};base64,{0}", Convert.ToBase64String(bank.Logo), format);
                                responseParameter.BankLogoFormat = format;
                            }
                        }
                    }

                    responseParameter.MerchantId = Convert.ToString(merchant.MerchantId);
                    responseParameter.MerchantName = merchant.MerchantName;
                    responseParameter.ISOQR = Parser.ComposeQRISO(qrData, true);
                    // Height defaults to 400 and width to 10; a configured value replaces a
                    // default only when it parses as an integer above zero, so "0", "-5" or "abc"
                    // keep the default.
                    var CodeTagQrHeight = 400;

                    var codeTagQrHeightString = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.CodeTagQRHeight);

                    if (!string.IsNullOrWhiteSpace(codeTagQrHeightString))
                    {
                        int parsedCodeTagQrHeight;

                        if (Int32.TryParse(codeTagQrHeightString, out parsedCodeTagQrHeight))
                        {
                            if (parsedCodeTagQrHeight > 0)
                            {
                                CodeTagQrHeight = parsedCodeTagQrHeight;
                            }
                        }
                    }
                    var CodeTagQrWidth = 10;
                    var codeTagQrWidthString = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.CodeTagQRWidth);

                    if (!string.IsNullOrWhiteSpace(codeTagQrWidthString))
                    {
                        int parsedCodeTagQrWidth;

                        if (Int32.TryParse(codeTagQrWidthString, out parsedCodeTagQrWidth))
                        {
                            if (parsedCodeTagQrWidth > 0)
                            {
                                CodeTagQrWidth = parsedCodeTagQrWidth;
                            }
                        }
                    }

                    responseParameter.CodeTagQRHeight = CodeTagQrHeight;
                    responseParameter.CodeTagQRWidth = CodeTagQrWidth;

                    responseParameter.Success = SuccessEnum.Success;
                }
                else
                {
                    // A merchant id that matches no merchant reports Failure rather than throwing.
                    responseParameter.Success = SuccessEnum.Failure;
                }
            }
            else
            {
                responseParameter.Success = SuccessEnum.Failure;
            }
        }
    }
}
