/*
 * Converts between three encodings of a transaction's kind: a message-type and processing-code
 * pair, a numeric lookup id from TransactionTypeLookUpIds, and a display name from
 * TransactionTypeConstants. WrapTransactionType turns pairs into names, and MapTransactionType
 * turns lookup ids back into pairs. TransactionIsRefund, IsRefundTranaction and
 * MapTransactionAction classify pairs as refund-like, or as CR or DR with a transaction code. The
 * SumTotalNet and Count methods work on lookup ids: they give each row a signed total and decide
 * whether it belongs to the card, Tahweel, mVisa, cash or dispute summaries. No state is shared,
 * so calls need no order, and each lookup list is built fresh on every call.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using Common.Exceptions;

namespace SOLRANEX.Utilities
{
    /// <summary>
    /// Members hold no state. Apart from RefundEnabled, which reads the local clock, each result
    /// depends only on its arguments and shared constants. Unknown input ends in a neutral value
    /// (empty string, false, zero, null or -1) rather than an exception; GetProcessingCode is the
    /// exception to this.
    /// </summary>
    public static class TransactionTypeUtility
    {

        /// <summary>
        /// Walks an else-if chain from top to bottom, so the first matching branch wins. Both ids
        /// are nullable, and in C# comparing a null int? with a number is false. A null type or
        /// code therefore skips every branch that tests it, and the method returns string.Empty.
        /// isOffline matters only in the e-commerce refund branch, and messageFormat only in the
        /// MT200 alternative; every other branch ignores them.
        /// </summary>
        public static string WrapTransactionType(int? transactionTypeId, int? ProcessingCode, bool isOffline = false, string messageFormat = null)
        {
            // An MT200 message joins the e-commerce branches only when messageFormat equals the
            // enum member name that MessageFormat.derived.ToString() produces. The comparison is
            // case-sensitive, so any other spelling, or a null or blank format, sends MT200 on to
            // the later branches. Because these two branches come first, any pair they match never
            // reaches the plain sale and refund checks below.
            if ((transactionTypeId == MessageTypeConstants.MT100 ||
                (transactionTypeId == MessageTypeConstants.MT200 && !string.IsNullOrWhiteSpace(messageFormat) && messageFormat == MessageFormat.derived.ToString()))
                && ProcessingCode == 0)
            {
                return Common.Constants.TransactionTypeConstants.SaleECommerce;
            }
            else if ((transactionTypeId == MessageTypeConstants.MT100 ||
                  (transactionTypeId == MessageTypeConstants.MT200 && !string.IsNullOrWhiteSpace(messageFormat) && messageFormat == MessageFormat.derived.ToString()))
                && ProcessingCode == 200000)
            {
                // Example: MT100 with code 200000 and isOffline true gives RefundOfflineECommerce;
                // the same call with the default isOffline false gives RefundECommerce.
                if (isOffline)
                    return Common.Constants.TransactionTypeConstants.RefundOfflineECommerce;
                else
                    return Common.Constants.TransactionTypeConstants.RefundECommerce;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 0))
            {
                // For the literal type 200, the codes separate sale (0), installment sale (2000),
                // void sale (20000), refund (200000) and void refund (220000). MapTransactionType
                // writes these same five pairs for the lookup ids of the same names.
                return Common.Constants.TransactionTypeConstants.Sale;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 2000))
            {
                return Common.Constants.TransactionTypeConstants.SaleWithInstallments;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 20000))
            {
                return Common.Constants.TransactionTypeConstants.VoidSale;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 200000))
            {
                return Common.Constants.TransactionTypeConstants.Refund;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 220000))
            {
                return Common.Constants.TransactionTypeConstants.VoidRefund;
            }
            else if ((transactionTypeId == 220) && (ProcessingCode == 0))
            {
                // Type 220 is named only for codes 0 and 20000; any other code under 220 returns
                // string.Empty. These are exactly the pairs MapTransactionType writes for
                // SalePoint and VoidPoint.
                return Common.Constants.TransactionTypeConstants.SalePoint;
            }
            else if ((transactionTypeId == 220) && (ProcessingCode == 20000))
            {
                return Common.Constants.TransactionTypeConstants.VoidPoint;
            }
            else if (transactionTypeId == 400)
            {
                // Type 400 is matched on the message type alone, so every processing code, null
                // included, yields Reversal. MapTransactionType likewise sets only the message
                // type for Reversal.
                return Common.Constants.TransactionTypeConstants.Reversal;
            }
            else if ((transactionTypeId == 1000) && (ProcessingCode == 0))
            {
                // Types 1000 and 999 with code 0 name the manual and automatic withdrawals, which
                // appear only in TransactionTypeAddWithdrawalLookupList. MapTransactionType has no
                // case that writes these pairs.
                return Common.Constants.TransactionTypeConstants.ManualWithdrawal;
            }
            else if ((transactionTypeId == 999) && (ProcessingCode == 0))
            {
                return Common.Constants.TransactionTypeConstants.AutomaticWithdrawal;
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT700)
            {
                // Inside the MT700 block, a null or unlisted code matches no inner branch and
                // falls out of the block. Once this outer branch is entered, the remaining outer
                // else-if branches are skipped, so control goes straight to the final return of
                // string.Empty.
                if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC0)
                {
                    return Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveP;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC1)
                {
                    // PC1 and PC2 under MT700 give CashOut and CashIn here, but no lookup id in
                    // MapTransactionType writes either pair.
                    return Common.Constants.TransactionTypeConstants.CashOut;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC2)
                {
                    return Common.Constants.TransactionTypeConstants.CashIn;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC3)
                {
                    return Common.Constants.TransactionTypeConstants.MeezaDigitalSend;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC4)
                {
                    return Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveM;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC5)
                {
                    return Common.Constants.TransactionTypeConstants.DepositSend;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC6)
                {
                    return Common.Constants.TransactionTypeConstants.DepositReceive;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC7)
                {
                    return Common.Constants.TransactionTypeConstants.MeezaDigitalRefund;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC8)
                {
                    return Common.Constants.TransactionTypeConstants.MeezaDigitalRefundM;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC9)
                {
                    return Common.Constants.TransactionTypeConstants.M2MRefundReceive;
                }
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT600)
            {
                // MT600 and MT610 ignore the processing code. This matches MapTransactionType,
                // which sets the code to null for the two mVisa ids.
                return Common.Constants.TransactionTypeConstants.mVisaP2M;
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT610)
            {
                return Common.Constants.TransactionTypeConstants.mVisaP2MRefund;
            }
            else if ((transactionTypeId == Common.Constants.MessageTypeConstants.MT300) && (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC0))
            {
                // Only PC0 is named under MT300, so the MT300 and PC2 pair that MapTransactionType
                // writes for CashCollection falls through to string.Empty.
                return Common.Constants.TransactionTypeConstants.Cash;
            }
            // An unrecognised pair gives an empty string, not null, so a caller that compares the
            // result with null will not see it.
            return string.Empty;
        }

        /// <summary>
        /// Returns true only from the branches for type 200 with 200000, type 100 with 200000,
        /// MT700 with PC7, PC8 or PC9, and MT610. Every other pair, including null ids and unlisted
        /// MT700 codes, ends at false. It disagrees with IsRefundTranaction on some pairs: type 200
        /// with 20000 is false here but true there, and MT700 with PC9 is true here but false
        /// there.
        /// </summary>
        public static bool TransactionIsRefund(int? transactionTypeId, int? ProcessingCode)
        {
            if (((transactionTypeId == 200 ||
                transactionTypeId == 220) && (ProcessingCode == 0)))
            {
                return false;
            }
            else if (((transactionTypeId == 200 ||
                transactionTypeId == 220) && (ProcessingCode == 20000)))
            {
                return false;
            }
            else if ((transactionTypeId == 200) && (ProcessingCode == 200000))
            {
                return true;
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT700)
            {
                // MT700 codes PC1 and PC2, and any other code without a branch, leave this block
                // and reach the final false.
                if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC0)
                {
                    return false;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC3)
                {
                    return false;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC4)
                {
                    return false;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC5)
                {
                    return false;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC6)
                {
                    return false;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC7)
                {
                    return true;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC8)
                {
                    return true;
                }
                else if (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC9)
                {
                    return true;
                }
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT600)
            {
                // MT600 is false and MT610 is true whatever the processing code.
                return false;
            }
            else if (transactionTypeId == Common.Constants.MessageTypeConstants.MT610)
            {
                return true;
            }
            else if ((transactionTypeId == 100) && (ProcessingCode == 0))
            {
                // Type 100 is tested here as a literal, not through MT100 as in
                // WrapTransactionType. Code 0 counts as a sale and 200000 as a refund.
                return false;
            }
            else if ((transactionTypeId == 100) && (ProcessingCode == 200000))
            {
                return true;
            }
            else if ((transactionTypeId == Common.Constants.MessageTypeConstants.MT300) && (ProcessingCode == Common.Constants.ProcessingCodeConstants.PC0))
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a new dictionary from display name to lookup id on each call, so a caller may
        /// change the result without affecting later calls. Dictionary.Add throws ArgumentException
        /// on a repeated key. If two name constants, or the literal key below, shared the same
        /// text, every call would throw, so each added entry needs a name not already present.
        /// Unlike TransactionTypeAddWithdrawalLookupList, this list has Cash, CashCollection and
        /// SaleMOTO and no withdrawal entries.
        /// </summary>
        public static Dictionary<string, int> TransactionTypeLookupList()
        {
            Dictionary<string, int> TransactionTypeLookupList = new Dictionary<string, int>();
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Sale, Common.Constants.TransactionTypeLookUpIds.Sale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Refund, Common.Constants.TransactionTypeLookUpIds.Refund);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidSale, Common.Constants.TransactionTypeLookUpIds.VoidSale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidRefund, Common.Constants.TransactionTypeLookUpIds.VoidRefund);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveP, Common.Constants.TransactionTypeLookUpIds.MeezaDP);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalRefund, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefund);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalSend, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalSend);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveM, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalReceiveM);
            // This key is a literal rather than a TransactionTypeConstants member, so changing the
            // text of TransactionTypeConstants.MeezaDigitalRefundM does not change it. The same
            // literal is repeated in TransactionTypeAddWithdrawalLookupList.
            TransactionTypeLookupList.Add("Meeza Digital Refund(M)", Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefundM);

            // MeezaAuthorization and MeezaCompletion have lookup ids here, but no
            // WrapTransactionType branch returns either name.
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaAuthorization, Common.Constants.TransactionTypeLookUpIds.MeezaAuthorization);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaCompletion, Common.Constants.TransactionTypeLookUpIds.MeezaCompletion);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.M2MRefundReceive, Common.Constants.TransactionTypeLookUpIds.M2MRefundReceive);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DepositSend, Common.Constants.TransactionTypeLookUpIds.DepositSend);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DepositReceive, Common.Constants.TransactionTypeLookUpIds.DepositReceive);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Reversal, Common.Constants.TransactionTypeLookUpIds.Reversal);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2M, Common.Constants.TransactionTypeLookUpIds.mVisaP2M);
            // mVisaP2MReversal is listed, but neither SumTotalNetmVisaTransactions nor
            // CountmVisaTransactions accepts its id, so it adds nothing to the mVisa summary.
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2MReversal, Common.Constants.TransactionTypeLookUpIds.mVisaP2MReversal);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2MRefund, Common.Constants.TransactionTypeLookUpIds.mVisaP2MRefund);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SaleeCommerce, Common.Constants.TransactionTypeLookUpIds.SaleeCommerce);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.RefundeCommerce, Common.Constants.TransactionTypeLookUpIds.RefundeCommerce);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.OfflineRefundeCommerce, Common.Constants.TransactionTypeLookUpIds.OfflineRefundeCommerce);

            // The authorize and capture ids have no case in MapTransactionType, which leaves the
            // caller's message type and code unchanged for them.
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AuthorizeSale, Common.Constants.TransactionTypeLookUpIds.AuthorizeSale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.CaptureSale, Common.Constants.TransactionTypeLookUpIds.CaptureSale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidAuthorize, Common.Constants.TransactionTypeLookUpIds.VoidAuthorize);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AuthorizeCapture, Common.Constants.TransactionTypeLookUpIds.AuthorizeCapture);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Cash, Common.Constants.TransactionTypeLookUpIds.Cash);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.CashCollection, Common.Constants.TransactionTypeLookUpIds.CashCollection);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashOut, Common.Constants.TransactionTypeLookUpIds.ATMCashOut);


            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DisputeCredit, Common.Constants.TransactionTypeLookUpIds.DisputeCredit);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DisputeDebit, Common.Constants.TransactionTypeLookUpIds.DisputeDebit);


            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashIn, Common.Constants.TransactionTypeLookUpIds.ATMCashIn);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashOutReversal, Common.Constants.TransactionTypeLookUpIds.ATMCashOutReversal);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AggregatorCommission, Common.Constants.TransactionTypeLookUpIds.AggregatorCommission);


            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SaleWithInstallments, Common.Constants.TransactionTypeLookUpIds.SaleWithInstallments);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SaleMOTO, Common.Constants.TransactionTypeLookUpIds.SaleMOTO);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SalePoint, Common.Constants.TransactionTypeLookUpIds.SalePoint);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidPoint, Common.Constants.TransactionTypeLookUpIds.VoidPoint);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.BenefitSale, Common.Constants.TransactionTypeLookUpIds.BenefitSale);
            return TransactionTypeLookupList;
        }
        /// <summary>
        /// Built the same way as TransactionTypeLookupList, with the same fresh-dictionary and
        /// duplicate-key rules. It adds AutomaticWithdrawal and ManualWithdrawal and leaves out
        /// Cash, CashCollection and SaleMOTO. Entries are also added in a different order.
        /// Dictionary enumeration order is not a documented guarantee, so callers that need a
        /// stable display order cannot rely on it.
        /// </summary>
        public static Dictionary<string, int> TransactionTypeAddWithdrawalLookupList()
        {
            Dictionary<string, int> TransactionTypeLookupList = new Dictionary<string, int>();
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Sale, Common.Constants.TransactionTypeLookUpIds.Sale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SaleWithInstallments, Common.Constants.TransactionTypeLookUpIds.SaleWithInstallments);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Refund, Common.Constants.TransactionTypeLookUpIds.Refund);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidSale, Common.Constants.TransactionTypeLookUpIds.VoidSale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidRefund, Common.Constants.TransactionTypeLookUpIds.VoidRefund);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveP, Common.Constants.TransactionTypeLookUpIds.MeezaDP);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalRefund, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefund);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalSend, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalSend);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaDigitalReceiveM, Common.Constants.TransactionTypeLookUpIds.MeezaDigitalReceiveM);
            TransactionTypeLookupList.Add("Meeza Digital Refund(M)", Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefundM);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaAuthorization, Common.Constants.TransactionTypeLookUpIds.MeezaAuthorization);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.MeezaCompletion, Common.Constants.TransactionTypeLookUpIds.MeezaCompletion);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.M2MRefundReceive, Common.Constants.TransactionTypeLookUpIds.M2MRefundReceive);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DepositSend, Common.Constants.TransactionTypeLookUpIds.DepositSend);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DepositReceive, Common.Constants.TransactionTypeLookUpIds.DepositReceive);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.Reversal, Common.Constants.TransactionTypeLookUpIds.Reversal);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2M, Common.Constants.TransactionTypeLookUpIds.mVisaP2M);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2MReversal, Common.Constants.TransactionTypeLookUpIds.mVisaP2MReversal);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.mVisaP2MRefund, Common.Constants.TransactionTypeLookUpIds.mVisaP2MRefund);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SaleeCommerce, Common.Constants.TransactionTypeLookUpIds.SaleeCommerce);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.RefundeCommerce, Common.Constants.TransactionTypeLookUpIds.RefundeCommerce);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.OfflineRefundeCommerce, Common.Constants.TransactionTypeLookUpIds.OfflineRefundeCommerce);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AuthorizeSale, Common.Constants.TransactionTypeLookUpIds.AuthorizeSale);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.CaptureSale, Common.Constants.TransactionTypeLookUpIds.CaptureSale);
            // Here the VoidAuthorize key is a literal, while TransactionTypeLookupList uses
            // TransactionTypeConstants.VoidAuthorize. The two lists agree on this key only while
            // that constant holds the same text.
            TransactionTypeLookupList.Add("VoidAuthorize", Common.Constants.TransactionTypeLookUpIds.VoidAuthorize);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AuthorizeCapture, Common.Constants.TransactionTypeLookUpIds.AuthorizeCapture);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashOut, Common.Constants.TransactionTypeLookUpIds.ATMCashOut);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashIn, Common.Constants.TransactionTypeLookUpIds.ATMCashIn);

            // The withdrawal names are paired with the AutoWithdrawal and ManWithdrawal ids.
            // WrapTransactionType returns these names for types 999 and 1000 with code 0.
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AutomaticWithdrawal, Common.Constants.TransactionTypeLookUpIds.AutoWithdrawal);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ManualWithdrawal, Common.Constants.TransactionTypeLookUpIds.ManWithdrawal);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DisputeCredit, Common.Constants.TransactionTypeLookUpIds.DisputeCredit);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.DisputeDebit, Common.Constants.TransactionTypeLookUpIds.DisputeDebit);

            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.AggregatorCommission, Common.Constants.TransactionTypeLookUpIds.AggregatorCommission);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.ATMCashOutReversal, Common.Constants.TransactionTypeLookUpIds.ATMCashOutReversal);


            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.SalePoint, Common.Constants.TransactionTypeLookUpIds.SalePoint);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.VoidPoint, Common.Constants.TransactionTypeLookUpIds.VoidPoint);
            TransactionTypeLookupList.Add(Common.Constants.TransactionTypeConstants.BenefitSale, Common.Constants.TransactionTypeLookUpIds.BenefitSale);

            return TransactionTypeLookupList;
        }

        /// <summary>
        /// Works in the opposite direction to WrapTransactionType: it writes the message type,
        /// processing code and offline flag for a lookup id into the three ref arguments. An id of
        /// zero or below changes nothing. Ids without a case, such as AuthorizeSale or the
        /// withdrawals, keep the caller's message type and code. Every path returns true, so the
        /// result cannot report an unknown id; comparing the ref values with their inputs can.
        /// </summary>
        public static bool MapTransactionType(int lookUpId, ref int messageTypeID, ref int? proccesingcode, ref bool? isOffline)
        {

            if (lookUpId > 0)
            {
                // The flag is cleared before the switch, so only the e-commerce refund and cash
                // cases leave it set. A value from an earlier call on the same variable cannot
                // carry into a case that does not set it, including ids without a case.
                isOffline = null;
                switch (lookUpId)
                {
                    // Example: Sale gives type 200 and code 0, which the literal type 200 branch
                    // of WrapTransactionType names Sale.
                    case Common.Constants.TransactionTypeLookUpIds.Sale:
                        messageTypeID = 200;
                        proccesingcode = 0;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.SaleWithInstallments:
                        messageTypeID = 200;
                        proccesingcode = 2000;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.Refund:
                        messageTypeID = 200;
                        proccesingcode = 200000;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.VoidSale:
                        messageTypeID = 200;
                        proccesingcode = 20000;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.VoidRefund:
                        messageTypeID = 200;
                        proccesingcode = 220000;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.SalePoint:
                        messageTypeID = 220;
                        proccesingcode = 0;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.VoidPoint:
                        messageTypeID = 220;
                        proccesingcode = 20000;
                        break;
                    // Only the message type is set, and proccesingcode keeps whatever the caller
                    // passed. WrapTransactionType's type 400 branch ignores the code, so any value
                    // still yields Reversal.
                    case Common.Constants.TransactionTypeLookUpIds.Reversal:
                        messageTypeID = 400;
                        break;
                    // All Meeza and deposit ids use MT700 and differ only in processing code,
                    // mirroring the MT700 block in WrapTransactionType. No id here writes PC1 or
                    // PC2.
                    case Common.Constants.TransactionTypeLookUpIds.MeezaDP:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC0;//load issuer
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefund:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC7;//refund issuer
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.MeezaDigitalSend:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC3;//send non issuer
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.MeezaDigitalReceiveM:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC4;//load non issuer
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.MeezaDigitalRefundM:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC8;//refund non issuer
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.M2MRefundReceive:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC9;//m2m refund
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.DepositSend:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC5;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.DepositReceive:
                        messageTypeID = MessageTypeConstants.MT700;
                        proccesingcode = ProcessingCodeConstants.PC6;
                        break;
                    // A null code works for the mVisa ids because WrapTransactionType and
                    // MapTransactionAction recognise MT600 and MT610 by message type alone.
                    case Common.Constants.TransactionTypeLookUpIds.mVisaP2M:
                        messageTypeID = MessageTypeConstants.MT600;
                        proccesingcode = null;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.mVisaP2MRefund:
                        messageTypeID = MessageTypeConstants.MT610;
                        proccesingcode = null;
                        break;
                    // E-commerce ids use the literal type 100. Only the two refund ids set
                    // isOffline, so SaleeCommerce keeps the null set before the switch. Example:
                    // OfflineRefundeCommerce gives 100, 200000 and true.
                    case Common.Constants.TransactionTypeLookUpIds.SaleeCommerce:
                        messageTypeID = 100;
                        proccesingcode = 0;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.RefundeCommerce:
                        messageTypeID = 100;
                        proccesingcode = 200000;
                        isOffline = false;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.OfflineRefundeCommerce:
                        messageTypeID = 100;
                        proccesingcode = 200000;
                        isOffline = true;
                        break;
                    // CashCollection differs from Cash only by writing PC2 instead of PC0. Both
                    // set isOffline to false rather than leaving it null.
                    case Common.Constants.TransactionTypeLookUpIds.Cash:
                        messageTypeID = MessageTypeConstants.MT300;
                        proccesingcode = ProcessingCodeConstants.PC0;
                        isOffline = false;
                        break;
                    case Common.Constants.TransactionTypeLookUpIds.CashCollection:
                        messageTypeID = MessageTypeConstants.MT300;
                        proccesingcode = ProcessingCodeConstants.PC2;
                        isOffline = false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the signed sum of amount, fee and tip for one row, counted only when
        /// responseCode is 0 and the id is neither AuthorizeSale nor VoidAuthorize. A null or
        /// non-zero response code, or either of those ids, gives 0. A null fee or tip counts as 0,
        /// but a null amount makes the lifted decimal? sum null. The sign comes from isRefund, not
        /// from the id.
        /// </summary>
        public static decimal? SumTotalNet(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId, int? responseCode, bool isRefund)
        {
            int totalSign = -1;
            if (responseCode.HasValue &&
                responseCode.Value == 0 &&
                transactionTypeId != TransactionTypeLookUpIds.AuthorizeSale &&
                transactionTypeId != TransactionTypeLookUpIds.VoidAuthorize)
            {
                if (isRefund)
                {
                    // Negation applies after the sum, so fee and tip are subtracted along with the
                    // amount. Example: amount 100, fee 2.5, tip null, approved refund gives (100 +
                    // 2.5 + 0) × -1 = -102.5.
                    return ((amount + (feeAmount ?? 0) + (tipAmount ?? 0)) * totalSign);
                }
                else
                {
                    return (amount + (feeAmount ?? 0) + (tipAmount ?? 0));
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the signed total for card rows. Ids in the first group add amount, fee and tip,
        /// ids in the second group subtract them, and every other id, including AuthorizeSale and
        /// VoidAuthorize, gives 0. Unlike SumTotalNet, it does not look at a response code. A null
        /// fee or tip counts as 0, and a null amount gives null. Example: VoidSale with amount 50,
        /// fee 1 and tip 0 gives -51, while VoidRefund with the same values gives 51.
        /// </summary>
        public static decimal? SumTotalNetCardTransactions(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId)
        {
            int totalSign = -1;
            if (transactionTypeId == TransactionTypeLookUpIds.Sale ||
                transactionTypeId == TransactionTypeLookUpIds.SaleWithInstallments ||
                transactionTypeId == TransactionTypeLookUpIds.VoidRefund ||
                transactionTypeId == TransactionTypeLookUpIds.SaleeCommerce ||
                transactionTypeId == 21 ||
                transactionTypeId == TransactionTypeLookUpIds.CaptureSale ||
                transactionTypeId == TransactionTypeLookUpIds.AuthorizeCapture ||
                transactionTypeId == TransactionTypeLookUpIds.SalePoint)
            {
                return ((amount + (feeAmount ?? 0)) + (tipAmount ?? 0));
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.VoidSale ||
                transactionTypeId == TransactionTypeLookUpIds.Refund ||
                transactionTypeId == TransactionTypeLookUpIds.RefundeCommerce ||
                transactionTypeId == 22 ||
                transactionTypeId == TransactionTypeLookUpIds.OfflineRefundeCommerce ||
                transactionTypeId == TransactionTypeLookUpIds.VoidPoint)
            {
                return ((amount + (feeAmount ?? 0) + (tipAmount ?? 0)) * totalSign);
            }
            return 0;
        }
        /// <summary>
        /// Accepts both SumTotalNetCardTransactions groups plus AuthorizeSale and VoidAuthorize.
        /// Those two ids therefore raise a card count while adding 0 to the card total.
        /// </summary>
        public static bool CountCardTransactions(int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.Sale ||
                transactionTypeId == TransactionTypeLookUpIds.SaleWithInstallments ||
                transactionTypeId == TransactionTypeLookUpIds.VoidSale ||
                transactionTypeId == TransactionTypeLookUpIds.Refund ||
                transactionTypeId == TransactionTypeLookUpIds.VoidRefund ||
                transactionTypeId == TransactionTypeLookUpIds.SaleeCommerce ||
                transactionTypeId == TransactionTypeLookUpIds.RefundeCommerce ||
                transactionTypeId == 21 ||
                transactionTypeId == 22 ||
                transactionTypeId == TransactionTypeLookUpIds.OfflineRefundeCommerce ||
                transactionTypeId == TransactionTypeLookUpIds.AuthorizeSale ||
                transactionTypeId == TransactionTypeLookUpIds.CaptureSale ||
                transactionTypeId == TransactionTypeLookUpIds.VoidAuthorize ||
                transactionTypeId == TransactionTypeLookUpIds.AuthorizeCapture ||
                transactionTypeId == TransactionTypeLookUpIds.SalePoint ||
                transactionTypeId == TransactionTypeLookUpIds.VoidPoint)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Receive, load, deposit-receive, ATM cash-in and ATM cash-out reversal ids add the sum,
        /// while refund, send, deposit-send and ATM cash-out ids subtract it; all other ids give 0.
        /// Null handling matches the card version. Example: ATMCashOut with amount 200 and fee 5
        /// gives -205, and ATMCashOutReversal with the same values gives 205, so the pair nets to
        /// zero.
        /// </summary>
        public static decimal? SumTotalNetTahweelTransactions(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId)
        {
            int totalSign = -1;
            if (transactionTypeId == TransactionTypeLookUpIds.MeezaDP ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalReceiveM ||
                transactionTypeId == TransactionTypeLookUpIds.M2MRefundReceive ||
                transactionTypeId == TransactionTypeLookUpIds.DepositReceive ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashIn ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashOutReversal)
            {
                return ((amount + (feeAmount ?? 0)) + (tipAmount ?? 0));
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalRefund ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalSend ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalRefundM ||
                transactionTypeId == TransactionTypeLookUpIds.DepositSend ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashOut)
            {
                return ((amount + (feeAmount ?? 0) + (tipAmount ?? 0)) * totalSign);
            }
            return 0;
        }
        /// <summary>
        /// Accepts the same eleven lookup ids named in the two groups of
        /// SumTotalNetTahweelTransactions, so counts and totals cover the same rows. An id added to
        /// one method and not the other would break that match.
        /// </summary>
        public static bool CountTahweelTransactions(int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.MeezaDP ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalRefund ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalSend ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalReceiveM ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalRefundM ||
                transactionTypeId == TransactionTypeLookUpIds.M2MRefundReceive ||
                transactionTypeId == TransactionTypeLookUpIds.DepositSend ||
                transactionTypeId == TransactionTypeLookUpIds.DepositReceive ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashOut ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashIn ||
                transactionTypeId == TransactionTypeLookUpIds.ATMCashOutReversal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// mVisaP2M adds and mVisaP2MRefund subtracts; mVisaP2MReversal and every other id give 0.
        /// </summary>
        public static decimal? SumTotalNetmVisaTransactions(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId)
        {
            int totalSign = -1;
            if (transactionTypeId == TransactionTypeLookUpIds.mVisaP2M)
            {
                return ((amount + (feeAmount ?? 0)) + (tipAmount ?? 0));
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.mVisaP2MRefund)
            {
                return ((amount + (feeAmount ?? 0) + (tipAmount ?? 0)) * totalSign);
            }
            return 0;
        }

        /// <summary>
        /// Cash and CashCollection are both added. No branch negates the sum, so this method has no
        /// totalSign.
        /// </summary>
        public static decimal? SumTotalNetCashTransactions(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.Cash || transactionTypeId == TransactionTypeLookUpIds.CashCollection)
            {
                return (amount + (feeAmount ?? 0) + (tipAmount ?? 0));
            }
            return 0;
        }

        /// <summary>
        /// DisputeCredit adds and DisputeDebit subtracts. Example: DisputeDebit with amount 30, fee
        /// null and tip null gives -30.
        /// </summary>
        public static decimal? SumTotalNetDisputeTransactions(decimal? amount, decimal? feeAmount, decimal? tipAmount, int transactionTypeId)
        {
            int totalSign = -1;
            if (transactionTypeId == TransactionTypeLookUpIds.DisputeCredit)
            {
                return ((amount + (feeAmount ?? 0)) + (tipAmount ?? 0));
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.DisputeDebit)
            {
                return ((amount + (feeAmount ?? 0) + (tipAmount ?? 0)) * totalSign);
            }
            return 0;
        }

        /// <summary>
        /// Accepts the same two ids that SumTotalNetmVisaTransactions totals.
        /// </summary>
        public static bool CountmVisaTransactions(int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.mVisaP2M ||
                transactionTypeId == TransactionTypeLookUpIds.mVisaP2MRefund)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts the same ids that SumTotalNetCashTransactions totals.
        /// </summary>
        public static bool CountCashTransactions(int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.Cash || transactionTypeId == TransactionTypeLookUpIds.CashCollection)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts the same two ids that SumTotalNetDisputeTransactions totals.
        /// </summary>
        public static bool CountDisputeTransactions(int transactionTypeId)
        {
            if (transactionTypeId == TransactionTypeLookUpIds.DisputeCredit || transactionTypeId == TransactionTypeLookUpIds.DisputeDebit)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Applies its rules in order, and the first rule that fails returns false. An already
        /// refunded transaction is blocked unless some amount is refunded and multiple refunds per
        /// bank are enabled; M2MRefundReceive, DepositReceive and mVisaP2M are blocked once
        /// refunded whatever the settings. Next, a transaction whose refunded amount equals its
        /// total is blocked. Voucher-format transactions may be refunded only on the local calendar
        /// day of txnDate, and a missing date blocks them. Only after these checks must the id be
        /// in an allowed set.
        /// </summary>
        public static bool RefundEnabled(int transactionTypeId, bool isRefunded, bool enableMultiRefundTransactionPerBank, decimal totalAmount, decimal totalAmountRefunded, MessageFormat messageFormat, DateTime? txnDate = null)
        {
            // Example: total 100, refunded 40, isRefunded true and multi-refund enabled make the
            // negated test false, and Sale is none of the three listed ids, so this check passes.
            // 100 is not 40, and outside Voucher format Sale then returns true. With multi-refund
            // disabled, the same call returns false here.
            if (isRefunded && (!(totalAmountRefunded != 0 && enableMultiRefundTransactionPerBank == true)
                || transactionTypeId == TransactionTypeLookUpIds.M2MRefundReceive
                || transactionTypeId == TransactionTypeLookUpIds.DepositReceive
                || transactionTypeId == TransactionTypeLookUpIds.mVisaP2M))
                return false;

            else if (totalAmount == totalAmountRefunded)
            {
                // Equal values also cover a zero total with nothing refunded, which returns false
                // even for a sale never refunded.
                return false;
            }
            else if (messageFormat == MessageFormat.Voucher && (!txnDate.HasValue || txnDate.Value.Date != DateTime.Now.Date))
            {
                // Comparing .Date values against DateTime.Now ignores the time of day, so a
                // voucher becomes unrefundable at local midnight after its transaction date.
                return false;
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.MeezaDigitalReceiveM)
            {
                return true;
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.MeezaDP)
            {
                return true;
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.mVisaP2M)
            {
                // mVisaP2M reaches this point only when isRefunded is false, because the first
                // check rejects it once refunded.
                return true;
            }
            else if (transactionTypeId == TransactionTypeLookUpIds.Sale ||
                transactionTypeId == TransactionTypeLookUpIds.SaleWithInstallments ||
                transactionTypeId == TransactionTypeLookUpIds.VoidRefund ||
                transactionTypeId == TransactionTypeLookUpIds.SaleeCommerce ||
                transactionTypeId == 21 ||
                transactionTypeId == TransactionTypeLookUpIds.CaptureSale ||
                transactionTypeId == TransactionTypeLookUpIds.AuthorizeSale ||
                transactionTypeId == TransactionTypeLookUpIds.AuthorizeCapture ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaAuthorization ||
                transactionTypeId == TransactionTypeLookUpIds.MeezaCompletion ||
                transactionTypeId == TransactionTypeLookUpIds.SalePoint)
            {
                // This set is the positive group of SumTotalNetCardTransactions plus
                // AuthorizeSale, MeezaAuthorization and MeezaCompletion.
                return true;
            }

            // Every id not listed above ends here, such as Refund, VoidSale, Reversal or
            // DepositSend.
            return false;
        }
        /// <summary>
        /// Serves callers that need only the CR or DR action. The transaction code is discarded, so
        /// an unmapped pair's CR result looks the same as a mapped CR.
        /// </summary>
        public static TransactionAction MapTransactionAction(int transactionTypeId, int? processingCode)
        {
            int transactionCode;
            // The out value goes into a local and is dropped; the overload below does all the
            // matching.
            return MapTransactionAction(transactionTypeId, processingCode, out transactionCode);


        }
        /// <summary>
        /// Maps a pair to a CR or DR action and a code from TransactionCodeConstants through an
        /// else-if chain in which the first match wins. Every path assigns transactionCode, as an
        /// out parameter requires. A pair with no branch, such as type 400 or type 220, gets -1 and
        /// CR, so callers must test the code for -1 rather than rely on the action.
        /// </summary>
        public static TransactionAction MapTransactionAction(int transactionTypeId, int? processingCode, out int transactionCode)
        {
            if ((transactionTypeId == 200 &&
                processingCode == 0))//sale
            {
                transactionCode = Common.Constants.TransactionCodeConstants.Sale;
                return TransactionAction.CR;
            }
            else if ((transactionTypeId == 200 &&
                processingCode == 2000))//sale with installments
            {
                // Installment sales reuse the plain Sale code, so the code alone cannot tell them
                // apart from ordinary sales.
                transactionCode = Common.Constants.TransactionCodeConstants.Sale;
                return TransactionAction.CR;
            }
            else if (transactionTypeId == 200 &&
                processingCode == 200200)
            {
                transactionCode = 40;
                return TransactionAction.CR;
            }
            else if (transactionTypeId == 200 &&
                processingCode == 200400)
            {
                transactionCode = 41;
                return TransactionAction.CR;
            }
            else if (transactionTypeId == 100 &&
                processingCode == 0)
            {
                // Type 100, which MapTransactionType writes for SaleeCommerce, also reuses the
                // plain Sale code.
                transactionCode = Common.Constants.TransactionCodeConstants.Sale;
                return TransactionAction.CR;
            }
            else if ((transactionTypeId == 200 &&
                processingCode == 20000))//void sale
            {
                transactionCode = Common.Constants.TransactionCodeConstants.VoidSale;
                return TransactionAction.DR;
            }
            else if ((transactionTypeId == 200 &&
                processingCode == 200000))//refund
            {
                transactionCode = Common.Constants.TransactionCodeConstants.Refund;
                return TransactionAction.DR;
            }
            else if ((transactionTypeId == 200 &&
                processingCode == 220000))//void refund
            {
                transactionCode = Common.Constants.TransactionCodeConstants.VoidRefund;
                // Void refund is the only type 200 case, besides the sale codes, that returns CR;
                // it is the opposite action of the refund's DR.
                return TransactionAction.CR;
            }
            else if (transactionTypeId == MessageTypeConstants.MT700)
            {
                // Inside MT700, a null or unlisted code leaves this block without returning. The
                // next test starts a new if rather than continuing the else-if chain, so control
                // reaches the MT600, MT610 and type 100 tests and then the -1 default. Example:
                // PC13 gives MeezaAuthorization with DR, and PC14 gives MeezaCompletion with CR.
                if (processingCode == ProcessingCodeConstants.PC0)
                {
                    transactionCode = 21;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC1)//cashout
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaCashOut;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC2)//cashin 
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaCashIn;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC3)//send non issuer
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaSendNonIssueAdd;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC4)//load non issuer
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaLoadNonIssueAdc;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC5)//deposit send
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.DepositSend;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC6)//deposit receive
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.DepositReceive;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC7)//refund issuer
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaRefundIssuerAdc;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC8)//refund non issuer
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaRefundNonIssuerAdc;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC9)//m2m refund
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.M2MRefundreceive;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC13)//meeza authorization
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaAuthorization;
                    return TransactionAction.DR;
                }
                else if (processingCode == ProcessingCodeConstants.PC14)//meeza completion
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.MeezaCompletion;
                    return TransactionAction.CR;
                }
                else if (processingCode == ProcessingCodeConstants.PC15)//meeza BenefitSale
                {
                    transactionCode = Common.Constants.TransactionCodeConstants.BenefitSale;
                    return TransactionAction.CR;
                }
            }
            // Also reached when the MT700 block above matched no code.
            if (transactionTypeId == MessageTypeConstants.MT600)
            {
                transactionCode = Common.Constants.TransactionCodeConstants.mVisaP2M;
                return TransactionAction.CR;
            }
            else if (transactionTypeId == MessageTypeConstants.MT610)
            {
                transactionCode = Common.Constants.TransactionCodeConstants.mVisaP2MRefund;
                return TransactionAction.DR;
            }
            else if ((transactionTypeId == 100) && (processingCode == 0))
            {
                transactionCode = TransactionCodeConstants.Sale;
                return TransactionAction.CR;
            }
            else if ((transactionTypeId == 100) && (processingCode == 200000))
            {
                transactionCode = TransactionCodeConstants.Refund;
                return TransactionAction.DR;
            }
            // A null processing code ends here unless the type is MT600 or MT610, since every
            // other branch needs a code.
            transactionCode = -1;
            return TransactionAction.CR;
        }

        /// <summary>
        /// Counts more pairs as refund-like than TransactionIsRefund does. Besides refunds, it
        /// includes voids under types 200 and 220 with 20000, MT700 PC2, PC3 and PC5, and MT610.
        /// MT700 PC9 and type 200 with 220000 stay false. The true pairs match those
        /// MapTransactionAction returns as DR, with two differences: MT700 PC13 is DR there but
        /// false here, and type 220 with 20000 is true here but unmapped there.
        /// </summary>
        public static bool IsRefundTranaction(int transactionTypeId, int? processingCode)
        {
            bool isRefund = false;
            // A null code can match only the MT610 clause, which ignores the code, so every other
            // type returns false at once.
            if (!processingCode.HasValue && transactionTypeId != MessageTypeConstants.MT610)
                return isRefund;
            if ((transactionTypeId == 200 &&
                processingCode == 200000) ||
                (transactionTypeId == 200 &&
                processingCode == 20000) ||
                (transactionTypeId == 220 &&
                processingCode == 20000) ||
                (transactionTypeId == MessageTypeConstants.MT700 &&
                processingCode == ProcessingCodeConstants.PC2) ||
                (transactionTypeId == MessageTypeConstants.MT700 &&
                processingCode == ProcessingCodeConstants.PC3) ||
                (transactionTypeId == MessageTypeConstants.MT700 &&
                processingCode == ProcessingCodeConstants.PC5) ||
                (transactionTypeId == MessageTypeConstants.MT700 &&
                processingCode == ProcessingCodeConstants.PC7) ||
                (transactionTypeId == MessageTypeConstants.MT700 &&
                processingCode == ProcessingCodeConstants.PC8) ||
                transactionTypeId == MessageTypeConstants.MT610 ||
                (transactionTypeId == 100 &&
                processingCode == 200000))
            {
                isRefund = true;
            }
            return isRefund;
        }

        /// <summary>
        /// Matches the service code by exact, case-sensitive string comparison. Several service
        /// codes share a result: "03" and "04" give PC4, "05" and "07" give PC6, and "09" and "10"
        /// give PC9; "12" gives PC3. A null, padded or unlisted string such as "1" or " 01" matches
        /// no case and reaches the throw, unlike the other mappings here, which return a neutral
        /// value.
        /// </summary>
        public static int GetProcessingCode(string serviceCode)
        {
            switch (serviceCode)
            {
                case "00":
                    return Common.Constants.ProcessingCodeConstants.PC0;
                case "01":
                    return Common.Constants.ProcessingCodeConstants.PC1;
                case "02":
                    return Common.Constants.ProcessingCodeConstants.PC2;
                case "12":
                    return Common.Constants.ProcessingCodeConstants.PC3;
                case "03":
                case "04":
                    return Common.Constants.ProcessingCodeConstants.PC4;
                case "06":
                    return Common.Constants.ProcessingCodeConstants.PC5;
                case "05":
                case "07":
                    return Common.Constants.ProcessingCodeConstants.PC6;
                case "08":
                    return Common.Constants.ProcessingCodeConstants.PC7;
                case "11":
                    return Common.Constants.ProcessingCodeConstants.PC8;
                case "09":
                case "10":
                    return Common.Constants.ProcessingCodeConstants.PC9;
                case "13":
                    return Common.Constants.ProcessingCodeConstants.PC13;
                case "14":
                    return Common.Constants.ProcessingCodeConstants.PC14;
                case "15":
                    return Common.Constants.ProcessingCodeConstants.PC15;
            }

            // The exception carries only the InvalidServiceCode constant, not the service code
            // that failed.
            throw new SOLRANEXSystemException(PWMSCommunicatorConstants.InvalidServiceCode);
        }

        /// <summary>
        /// Names eight lookup ids for bank notifications. A null id, or any other id such as
        /// SaleeCommerce or SalePoint, returns null, not the string.Empty that WrapTransactionType
        /// uses.
        /// </summary>
        public static string MapToBankNotificationTransactionType(int? txnTypeId)
        {
            // A null id skips the switch and goes straight to the null return.
            if (txnTypeId.HasValue)
            {
                switch (txnTypeId.Value)
                {
                    case TransactionTypeLookUpIds.Sale:
                        return Common.Constants.BankNotificationManagementConstants.Sale;
                    case TransactionTypeLookUpIds.Refund:
                        return Common.Constants.BankNotificationManagementConstants.Refund;
                    case TransactionTypeLookUpIds.CaptureSale:
                        return Common.Constants.BankNotificationManagementConstants.Capture;
                    case TransactionTypeLookUpIds.VoidAuthorize:
                        return Common.Constants.BankNotificationManagementConstants.VoidAuth;
                    case TransactionTypeLookUpIds.mVisaP2M:
                        return Common.Constants.BankNotificationManagementConstants.P2M;
                    case TransactionTypeLookUpIds.MeezaDigitalRefund:
                        return Common.Constants.BankNotificationManagementConstants.RefundP2M;
                    case TransactionTypeLookUpIds.VoidSale:
                        return Common.Constants.BankNotificationManagementConstants.Void;
                    case TransactionTypeLookUpIds.VoidRefund:
                        return Common.Constants.BankNotificationManagementConstants.VoidRefund;
                }
            }
            return null;
        }
    }
}
