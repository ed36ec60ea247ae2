/*
 * Builds the data for a merchant's ISO QR code, with its Tahweel account details and an optional
 * bank logo, for merchants flagged IsUPG. The merchant is loaded first, then its UPG account data,
 * and from these a QRData is filled and composed into the ISOQR string. The bank logo comes from
 * the bank record and the display size from configuration. Missing pieces end the call early with
 * PartiallySucceeded, and a merchant with IsmVisa but no Meeza digital flag is refused.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Manager;
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Common.Constants;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using MeezaDigitalIntegrationAdapter.QRParser;
using Framework.Definitions;

namespace SOLRANEX.MerchantManagement
{
    public class GetBraroNiaCodeRedUPG : GetBraroNiaCodeRedUPG<GetBraroNiaCodeRedUPGReq, GetBraroNiaCodeRedUPGRes>
    {
    }

    public class GetBraroNiaCodeRedUPG<T, R> : TransformOperationBase<T, R> where T : GetBraroNiaCodeRedUPGReq, new() where R : GetBraroNiaCodeRedUPGRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            UPGAccountData upgAccountData = null;
            bool isDigitalQRCodeEnabled = false;
            // With a MerchantRefId of 0 or less, nothing is looked up or set, and Success keeps
            // whatever value the response started with.
            if (requestParameter.MerchantRefId > 0)
            {
                Merchant merchant = MerchantDBHelper.GetMerchant((long)requestParameter.MerchantRefId, false);
                if (merchant != null && merchant.IsUPG)
                {
                    upgAccountData = UPGAccountDataDBHelper.GetUPGAccountData(merchant.UPGAccountId);

                    if (upgAccountData != null)
                    {
                        isDigitalQRCodeEnabled = upgAccountData.IsMeezaDigitalEnabled;
                    }
                    // BankId is set before the checks below, so a PartiallySucceeded response
                    // still carries it.
                    responseParameter.BankId = merchant.BankId.GetValueOrDefault();
                    // isDigitalQRCodeEnabled stays false whenever the UPG account data is missing,
                    // so an IsmVisa merchant without that data throws here instead of reaching the
                    // PartiallySucceeded return.
                    if (!isDigitalQRCodeEnabled && merchant.IsmVisa)
                        throw new SOLRANEXBusinessException(MwServerConstants.InvalidDigiQrTerminal);
                    if (upgAccountData == null)
                    {
                        responseParameter.Success = SuccessEnum.PartiallySucceeded;
                        return;
                    }
                    // The category code is zero-padded to four digits, so 52 becomes "0052" and a
                    // missing code gives "0000".
                    var qrData = new QRData(true)
                    {
                        MerchantCategoryCode = merchant.CategoryCodeId.GetValueOrDefault().ToString("D4"),
                        TransactionCurrency = QRConstants.TransactionCurrency,
                        CountryCode = QRConstants.CountryCode,
                        MerchantName = merchant.MerchantName
                    };

                    qrData.AdditionalDataFieldTemplate = new AdditionalDataFieldTemplate()
                    {
                        StoreLabel = upgAccountData.UPGMerchantId.ToString("0")
                    };
                    // The city is taken from the cached state list; an unknown StateId leaves
                    // MerchantCity unset.
                    if (merchant.StateId.HasValue)
                    {
                        State state = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == merchant.StateId.GetValueOrDefault());
                        if (state != null)
                        {
                            qrData.MerchantCity = state.Name;
                        }
                    }
                    string tahweelNetworkId = SysConfigurationManager.GetConfParameterValue(TahweelConstants.TahweelNetworkID);
                    qrData.MerchantAccountTahweelInfo = new MerchantAccountInformation()
                    {
                        NetworkID = tahweelNetworkId,
                        MerchantID = upgAccountData.MerchantIdTahweel
                    };
                    responseParameter.TahweelMerchantId = upgAccountData.MerchantIdTahweel;
                    
                    if (merchant.BankId.HasValue)
                    {
                        Bank bank = BankDBHelper.GetBank(merchant.BankId.Value);
                        if (bank != null && bank.Logo != null)
                        {
                            Image img;
                            // The logo bytes are decoded only to learn their format; the response
                            // carries the original bytes, not a re-encoded image.
                            using (var ms = new MemoryStream(bank.Logo))
                            {
                                img = Image.FromStream(ms);
                            }
                            string imageFormat = string.Empty;
                            // Only JPEG and PNG logos are sent; any other format leaves BankLogo
                            // and BankLogoFormat empty.
                            if (ImageFormat.Jpeg.Equals(img.RawFormat))
                            {
                                imageFormat = "JPEG";
                            }
                            else if (ImageFormat.Png.Equals(img.RawFormat))
                            {
                                imageFormat = "PNG";
                            }
                            if (!string.IsNullOrWhiteSpace(imageFormat))
                            {
                                // Placeholder {1} is the format name and {0} the Base64 data, so a
                                // PNG logo yields "data:image/PNG;base64," followed by the encoded
                                // bytes.
                                responseParameter.BankLogo = String.Format("data:image/{1};base64,{0}", Convert.ToBase64String(bank.Logo), imageFormat);
                                responseParameter.BankLogoFormat = imageFormat;
                            }
                        }
                    }

                    responseParameter.MerchantId = Convert.ToString(upgAccountData.UPGMerchantId);
                    responseParameter.MerchantName = merchant.MerchantName;
                    // The QR string is composed only after the fields above are set, so the city
                    // and the Tahweel info are part of it.
                    responseParameter.ISOQR = Parser.ComposeQRISO(qrData, true);
                    // Height defaults to 400 and width to 10. A configured value replaces the
                    // default only when it parses as an int above 0, so "600" gives 600, while
                    // "abc", "0" or "-5" keep the default.
                    int CodeTagQRHeight = 400;
                    string CodeTagQRHeightString = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.CodeTagQRHeight);
                    if (!string.IsNullOrWhiteSpace(CodeTagQRHeightString))
                    {
                        int tempInt;
                        if (int.TryParse(CodeTagQRHeightString, out tempInt) && tempInt > 0)
                        {
                            CodeTagQRHeight = tempInt;
                        }
                    }
                    int CodeTagQRWidth = 10;
                    string CodeTagQRWidthString = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.CodeTagQRWidth);
                    if (!string.IsNullOrWhiteSpace(CodeTagQRWidthString))
                    {
                        int tempInt;
                        if (int.TryParse(CodeTagQRWidthString, out tempInt) && tempInt > 0)
                        {
                            CodeTagQRWidth = tempInt;
                        }
                    }
                    responseParameter.CodeTagQRHeight = CodeTagQRHeight;
                    responseParameter.CodeTagQRWidth = CodeTagQRWidth;
                    responseParameter.Success = SuccessEnum.NoError;
                }
                else
                {
                    // A merchant that is missing or not flagged IsUPG gets PartiallySucceeded with
                    // no QR data.
                    responseParameter.Success = SuccessEnum.PartiallySucceeded;
                }
            }
        }
    }
}
