/*
 * Creates a single-use payment QR. It validates or defaults the currency depending on the
 * environment, then asks the PayLink GenerateQR service for an ISO QR payload and a transaction
 * id. It encodes that payload with CodeDescriptor and returns the module matrix as packed bits in
 * Base64. When the matrix is smaller than 64x64 it is centred in a 64x64 grid, and Width reports
 * the grid's side.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.Exceptions;
using Common.Message.CubeMessages.PWMS;
using Framework.Core;
using Gma.QrCodeNet.Encoding;
using Framework.Manager;
using SOLRANEX.DBHelper;
using Common.DbPropertyLayer;
using SOLRANEX.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using static SOLRANEX.CubeManagement.PWMS.CodeDescriptor;
using Newtonsoft.Json;

namespace SOLRANEX.CubeManagement.PWMS
{
    public class GenerateQR : GenerateQR<GenerateQRReq, GenerateQRRes> { }

    public class GenerateQR<T, R> : PWMSOperationBase<T, R>
        where T : GenerateQRReq, new()
        where R : GenerateQRRes, new()
    {
        protected override void CallPWMSHost(T requestParameter, R responseParameter)
        {
            // In production, a nonzero currency other than QRConstants.TransactionCurrency is
            // rejected. Outside production, a zero currency is replaced by the default configured
            // for the merchant's bank.
            if (SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Production.ToString())
            {
                if((requestBankConfiguration.IsDigQR == false) && (!requestBankConfiguration.DigQR_IsTahweel || !requestBankConfiguration.DigQR_IsmVisa)) { 
                        throw new SOLRANEXException("No digital QR channel/s enabled");
                }
                                
                if (requestParameter.CurrencyCodeTrxn > 0 && requestParameter.CurrencyCodeTrxn != int.Parse(QRConstants.TransactionCurrency))
                {
                    throw new SOLRANEXException("Invalid Currency");
                }
            }
            else
            {
                if (requestParameter.CurrencyCodeTrxn == 0)
                {
                    Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(this.requestMerchant.MerchantId, false);
                    ConfParameter defaultCurrencyConfig = SysConfigurationManager.GetDefaultCurrency((int)merchant.BankId);
                    requestParameter.CurrencyCodeTrxn = Convert.ToInt32(defaultCurrencyConfig.ParamValue);
                }
            }

            // The currency's decimal fraction tells ConvertFromPiaster how to scale AmountTrxn.
            int decimalFraction = CurrencyManagement.GetDecimalFraction(requestParameter.CurrencyCodeTrxn);

            GenerateQRService generateQRService = new GenerateQRService()
            {
                AllowAnonymous = true
            };
            Common.Message.CubeMessages.PayLink.GenerateQRRes response = generateQRService.ExecuteOperation(new Common.Message.CubeMessages.PayLink.GenerateQRReq()
            {
                Amount = AmountConverter.ConvertFromPiaster(requestParameter.AmountTrxn, decimalFraction),
                MerchantId = this.requestMerchant.MerchantId.ToString("0"),
                TerminalId = requestParameter.CardAcceptorTerminalID,
                BillNumber = requestParameter.OrderId,
                ConsumerMobileNumber = requestParameter.ConsumerMobileNumber,
                StoreLabel = requestParameter.StoreLabel,
                LoyaltyNumber = requestParameter.LoyaltyNumber,
                CustomerLabel = requestParameter.CustomerLabel,
                PurposeOfTransaction = requestParameter.PurposeOfTransaction,
                DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmssffffff"),
                mVisaQR = true,
                TahweelQR = true,
                MaxNumberOfPayment = 1

            });

            // On failure only Success and Message are returned, and TxnId and the image stay
            // unset.
            if (response.Success != true)
            {
                responseParameter.Success = response.Success.ToString();
                responseParameter.Message = response.Message;
                return;
            }

            responseParameter.TxnId = response.TxnId.ToString();
            responseParameter.ISOQR = response.ISOQR;

            var desc = CodeDescriptor.Init(response.ISOQR);
            if (desc == null || !desc.TryEncode())
            {
                throw new SOLRANEXSystemException("Error Generating QR");
            }
            // The matrix is square, so the square root of its cell count is its side: 625 cells
            // gives 25.
            var sqrTmp = (int)Math.Sqrt(desc.Matrix.InternalArray.Length);
            var imageMatrix = desc.Matrix.InternalArray;
            // A matrix with a side of 64 or more is kept as it is, without padding.
            if(64 - sqrTmp > 0)
            {
                imageMatrix = new bool[64, 64];
                // For a side of 25, pad is 19 and padOffset is 1216, so run i is copied to offset
                // i*64+1235, which places the code at row and column 19 of the 64x64 grid.
                // Buffer.BlockCopy counts bytes, and each bool takes one byte here.
                int pad = (64 - sqrTmp) / 2;
                int padOffset = pad * 64;
                for (int i = 0; i < sqrTmp; i++)
                {
                    Buffer.BlockCopy(desc.Matrix.InternalArray, i * sqrTmp, imageMatrix, i * 64 + pad + padOffset, sqrTmp);
                }
            }

            var imageMatrixArray = new bool[imageMatrix.Length];
            // Flattens the two-dimensional grid into a bool[] so that BitArray can pack it.
            Buffer.BlockCopy(imageMatrix, 0, imageMatrixArray, 0, imageMatrixArray.Length);
            BitArray imageBitArray = new BitArray(imageMatrixArray);

            // The array needs one byte per eight cells, rounded up: a 64x64 grid gives 4096 bits
            // and 512 bytes, with cell 0 in the lowest bit of byte 0.
            int length = (int)Math.Ceiling(imageMatrixArray.Length / 8.0m);
            byte[] arr = new byte[length];

            imageBitArray.CopyTo(arr, 0);
            responseParameter.QRImage = Convert.ToBase64String(arr);
            responseParameter.Width = Convert.ToString(imageMatrix.GetLength(0));
            responseParameter.Success = true.ToString();
        }
    }
}
