/*
 * Reconciles the merchant's child records from a save request into the current unit of work. It
 * handles uploaded documents and the per-bank-host accounts for three payment gateways: MPGS, MiGS
 * and CyberSource. Each gateway method loads the stored accounts for the merchant's reference id
 * and bank, deletes stored accounts whose bank host id is missing from the request, then inserts,
 * updates or deletes the requested entries. All of these methods read the shared merchantObj,
 * CurrentUow, mapper and serviceLogs, so merchantObj must already hold the merchant and its
 * MerchantRefID. The class also compares request and stored merchant fields, and picks a new
 * terminal id with a database fallback.
 */
using AutoMapper;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Common.Message.TerminalMessages;
using Framework.Core;
using SOLRANEX.EntityDBHelper;
using SOLRANEX.TerminalManagement;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using static Common.Constants.Message;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Copies each requested document into a fresh record tied to the merchant being saved,
        /// then queues an insert or an update; a null document list leaves documents untouched.
        /// </summary>
        private void MerchantDocuments(T requestParameter)
        {
            if (requestParameter.MerchantDocuments != null)
            {
                // Start and end lines bracket the work in the service log with the request's
                // MerchantId, MerchantRefId and local time, so the log shows where a failing save
                // stopped.
                serviceLogs.AppendLine(string.Format("--- Start SaveMerchantDocs MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
                foreach (Common.DbPropertyLayer.MerchantDocuments md in requestParameter.MerchantDocuments)
                {
                    Common.DbPropertyLayer.MerchantDocuments _md = new Common.DbPropertyLayer.MerchantDocuments();
                    _md.DocumentId = md.DocumentId;
                    _md.FileName = md.FileName;
                    // The request carries the file path encrypted, so it is decrypted with
                    // RC4DataEncryption before it is stored.
                    _md.FilePath = Security.RC4DataEncryption.DecryptData(md.FilePath);
                    
                    // The owning reference comes from merchantObj rather than the request, so
                    // documents of a new merchant are linked to the record built in this save.
                    _md.MerchantRefID = merchantObj.MerchantRefID;
                    _md.IsDeleted = md.IsDeleted;
                    // Both timestamps are set to now on every pass, so an update also overwrites
                    // the stored creation date with the current time.
                    _md.CreationDate = DateTime.Now;
                    _md.LastUpdateDate = DateTime.Now;
                    var merchantDocument = mapper.Map<MerchantDocument>(_md);
                    // A DocumentId of 0 marks a new document; any other value is treated as an
                    // existing row and updated in place.
                    if (merchantDocument.DocumentId == 0)
                    {
                        CurrentUow.MerchantDocument.Insert(merchantDocument);
                        // New documents are also added to merchantObj's collection so they join
                        // the merchant's object graph in the same unit of work.
                        merchantObj.MerchantDocuments.Add(merchantDocument);
                    }
                    else
                    {
                        CurrentUow.MerchantDocument.Update(merchantDocument);
                    }
                }
                serviceLogs.AppendLine(string.Format("--- End SaveMerchantDocs MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            }
        }

        /// <summary>
        /// Syncs MPGS accounts, one per bank host, against the stored rows; a null list in the
        /// request skips MPGS entirely, while an empty list deletes every stored account for this
        /// merchant and bank.
        /// </summary>
        private void MerchantMPGSAccount(T requestParameter)
        {
            if (requestParameter.MerchantMPGSAccount != null)
            {
                serviceLogs.AppendLine(string.Format("--- Start Save MerchantMPGSAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));

                // A null BankId becomes 0 for the lookup, so the stored accounts are read for bank
                // 0 in that case.
                List<MPGSAccountVM> lMPGSAccount = DBHelper.MPGSAccountDBHelper.GetMPGSAccountByMerchantRefId(merchantObj.MerchantRefID, requestParameter.Merchant.BankId.GetValueOrDefault());

                // The first branch runs when accounts are already stored and removes the ones the
                // request no longer lists. The second branch runs when nothing is stored and only
                // writes what the request sends.
                if (lMPGSAccount.Any())
                {
                    var existingBankHostId = lMPGSAccount.Select(x => x.BankHostId);
                    // Example: stored hosts {1,2,3} and requested hosts {2,4} give deleted {1,3}.
                    // The query is deferred, so it is evaluated again each time it is enumerated.
                    var deletedBankHostId = existingBankHostId.Except(requestParameter.MerchantMPGSAccount.Select(s => s.BankHostId));

                    foreach (var item in deletedBankHostId)
                    {
                        // Every id in deletedBankHostId came from lMPGSAccount, so this lookup
                        // always finds a row. Only the first stored row with that host id is
                        // deleted.
                        var deleteDetail = lMPGSAccount.FirstOrDefault(x => x.BankHostId == item);
                        CurrentUow.MPGSAccount.Delete(deleteDetail.Id);
                    }

                    // Deleted ids are by construction absent from the request, so the Except
                    // removes none of them. Its effect is to yield each requested bank host id
                    // once; with the example above this gives {2,4}.
                    var newBankHostId = requestParameter.MerchantMPGSAccount.Select(s => s.BankHostId).Except(deletedBankHostId);
                    foreach (var item in newBankHostId)
                    {
                        // Only the first request entry per bank host id is processed, so later
                        // duplicates for the same host are ignored.
                        var objMerchantMPGSAccount = requestParameter.MerchantMPGSAccount.FirstOrDefault(x => x.BankHostId == item);
                        if (objMerchantMPGSAccount != null)
                        {
                            // An existing account (Id above 0) whose merchant name, password, URL
                            // and user name are all blank is treated as a removal request. A blank
                            // entry with Id 0 does not match this test and falls through to the
                            // insert path.
                            if (objMerchantMPGSAccount.Id > 0
                                            && string.IsNullOrWhiteSpace(objMerchantMPGSAccount.MerchantName)
                                            && string.IsNullOrWhiteSpace(objMerchantMPGSAccount.Password)
                                            && string.IsNullOrWhiteSpace(objMerchantMPGSAccount.URL)
                                            && string.IsNullOrWhiteSpace(objMerchantMPGSAccount.UserName))
                            {
                                CurrentUow.MPGSAccount.Delete(objMerchantMPGSAccount.Id);
                            }
                            else if (objMerchantMPGSAccount != null)
                            {
                                // The owner reference is stamped on the request entry before
                                // mapping, so the mapped entity carries the merchant being saved.
                                objMerchantMPGSAccount.MerchantRefId = merchantObj.MerchantRefID;

                                var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.MPGSAccount>(objMerchantMPGSAccount);
                                // Id 0 means the account has no stored row yet, so it is inserted
                                // and attached to merchantObj; a positive Id updates the existing
                                // row.
                                if (merchantAccount.Id == 0)
                                {
                                    CurrentUow.MPGSAccount.Insert(merchantAccount);
                                    merchantObj.MPGSAccounts.Add(merchantAccount);
                                }
                                else
                                {
                                    CurrentUow.MPGSAccount.Update(merchantAccount);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Nothing is stored for this merchant and bank, so there is nothing to prune.
                    // Entries flagged IsDeleted are skipped here, unlike the branch above.
                    foreach (var mpgsAccount in requestParameter.MerchantMPGSAccount
                                                        .Where(x => !x.IsDeleted))
                    {
                        // Applies the same blank-credentials rule as the first branch: an Id above
                        // 0 with all four fields blank deletes that row.
                        if (mpgsAccount.Id > 0
                            && string.IsNullOrWhiteSpace(mpgsAccount.MerchantName)
                            && string.IsNullOrWhiteSpace(mpgsAccount.Password)
                            && string.IsNullOrWhiteSpace(mpgsAccount.URL)
                            && string.IsNullOrWhiteSpace(mpgsAccount.UserName))
                        {
                            CurrentUow.MPGSAccount.Delete(mpgsAccount.Id);
                        }
                        else
                        {
                            mpgsAccount.MerchantRefId = merchantObj.MerchantRefID;

                            var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.MPGSAccount>(mpgsAccount);
                            if (merchantAccount.Id == 0)
                            {
                                CurrentUow.MPGSAccount.Insert(merchantAccount);
                                merchantObj.MPGSAccounts.Add(merchantAccount);
                            }
                            else
                            {
                                CurrentUow.MPGSAccount.Update(merchantAccount);
                            }
                        }
                    }
                }

                serviceLogs.AppendLine(string.Format("--- End Save MerchantMPGSAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            }
        }

        /// <summary>
        /// Same reconcile pattern as the MPGS method, applied to MiGS accounts and to the MiGS
        /// repository and collection on the unit of work and merchantObj.
        /// </summary>
        private void MerchantMiGSAccount(T requestParameter)
        {
            if (requestParameter.MerchantMiGSAccount != null)
            {
                serviceLogs.AppendLine(string.Format("--- Start Save MerchantMiGSAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));

                List<MiGSAccountVM> lMiGSAccount = DBHelper.MiGSAccountDBHelper.GetMiGSAccountByMerchantRefId(merchantObj.MerchantRefID, requestParameter.Merchant.BankId.GetValueOrDefault());

                // With stored rows present, hosts missing from the request are deleted first, and
                // then each requested host is written.
                if (lMiGSAccount.Any())
                {
                    var existingBankHostId = lMiGSAccount.Select(x => x.BankHostId);
                    // As in the MPGS case, this is the set of stored host ids that the request no
                    // longer lists, and it is re-evaluated on each enumeration.
                    var deletedBankHostId = existingBankHostId.Except(requestParameter.MerchantMiGSAccount.Select(s => s.BankHostId));

                    foreach (var item in deletedBankHostId)
                    {
                        var deleteDetail = lMiGSAccount.FirstOrDefault(x => x.BankHostId == item);
                        CurrentUow.MiGSAccount.Delete(deleteDetail.Id);
                    }

                    var newBankHostId = requestParameter.MerchantMiGSAccount.Select(s => s.BankHostId).Except(deletedBankHostId);
                    foreach (var item in newBankHostId)
                    {
                        var objMerchantMiGSAccount = requestParameter.MerchantMiGSAccount.FirstOrDefault(x => x.BankHostId == item);
                        if (objMerchantMiGSAccount != null)
                        {
                            // For MiGS the removal test needs all five credential fields blank
                            // (merchant id, user, password, secret hash key and access code) on an
                            // account that already has an Id.
                            if (objMerchantMiGSAccount.Id > 0
                                && string.IsNullOrWhiteSpace(objMerchantMiGSAccount.AMAMerchantId)
                                && string.IsNullOrWhiteSpace(objMerchantMiGSAccount.AMAUser)
                                && string.IsNullOrWhiteSpace(objMerchantMiGSAccount.AMAPassword)
                                && string.IsNullOrWhiteSpace(objMerchantMiGSAccount.AMASecretHashKey)
                                && string.IsNullOrWhiteSpace(objMerchantMiGSAccount.AMAAccessCode))
                            {
                                CurrentUow.MiGSAccount.Delete(objMerchantMiGSAccount.Id);
                            }
                            else if (objMerchantMiGSAccount != null)
                            {
                                objMerchantMiGSAccount.MerchantRefId = merchantObj.MerchantRefID;
                                // After mapping, Id 0 becomes an insert that is also added to
                                // merchantObj.MiGSAccounts; any other Id becomes an update.
                                var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.MiGSAccount>(objMerchantMiGSAccount);
                                if (merchantAccount.Id == 0)
                                {
                                    CurrentUow.MiGSAccount.Insert(merchantAccount);
                                    merchantObj.MiGSAccounts.Add(merchantAccount);
                                }
                                else
                                {
                                    CurrentUow.MiGSAccount.Update(merchantAccount);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The loop variable is named mpgsAccount but holds MiGS entries; it walks only
                    // entries not flagged IsDeleted, because no stored rows exist to compare
                    // against.
                    foreach (var mpgsAccount in requestParameter.MerchantMiGSAccount
                                                        .Where(x => !x.IsDeleted))
                    {
                        if (mpgsAccount.Id > 0
                            && string.IsNullOrWhiteSpace(mpgsAccount.AMAMerchantId)
                            && string.IsNullOrWhiteSpace(mpgsAccount.AMAUser)
                            && string.IsNullOrWhiteSpace(mpgsAccount.AMAPassword)
                            && string.IsNullOrWhiteSpace(mpgsAccount.AMASecretHashKey)
                            && string.IsNullOrWhiteSpace(mpgsAccount.AMAAccessCode))
                        {
                            CurrentUow.MiGSAccount.Delete(mpgsAccount.Id);
                        }
                        else
                        {
                            // Stamped with the merchant's reference before mapping, as in every
                            // other branch, so inserted rows point at this merchant.
                            mpgsAccount.MerchantRefId = merchantObj.MerchantRefID;
                            var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.MiGSAccount>(mpgsAccount);
                            if (merchantAccount.Id == 0)
                            {
                                CurrentUow.MiGSAccount.Insert(merchantAccount);
                                merchantObj.MiGSAccounts.Add(merchantAccount);
                            }
                            else
                            {
                                CurrentUow.MiGSAccount.Update(merchantAccount);
                            }
                        }
                    }
                }

                serviceLogs.AppendLine(string.Format("--- End Save MerchantMiGSAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            }
        }

        /// <summary>
        /// Same reconcile pattern again for CyberSource accounts, keyed by bank host id and scoped
        /// to the merchant reference and bank.
        /// </summary>
        private void MerchantCyberSourceAccount(T requestParameter)
        {
            if (requestParameter.MerchantCyberSourceAccount != null)
            {
                serviceLogs.AppendLine(string.Format("--- Start Save MerchantCyberSourceAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));

                List<CyberSourceAccountVM> lCyberSourceAccount = DBHelper.CyberSourceAccountDBHelper.GetCyberSourceAccountByMerchantRefId(merchantObj.MerchantRefID, requestParameter.Merchant.BankId.GetValueOrDefault());

                if (lCyberSourceAccount.Any())
                {
                    var existingBankHostId = lCyberSourceAccount.Select(x => x.BankHostId);
                    // Stored host ids absent from the request become deletions; for example,
                    // stored {5} and requested {} delete host 5.
                    var deletedBankHostId = existingBankHostId.Except(requestParameter.MerchantCyberSourceAccount.Select(s => s.BankHostId));

                    foreach (var item in deletedBankHostId)
                    {
                        var deleteDetail = lCyberSourceAccount.FirstOrDefault(x => x.BankHostId == item);
                        CurrentUow.CyberSourceAccount.Delete(deleteDetail.Id);
                    }

                    var newBankHostId = requestParameter.MerchantCyberSourceAccount.Select(s => s.BankHostId).Except(deletedBankHostId);
                    foreach (var item in newBankHostId)
                    {
                        var objMerchantCyberSourceAccount = requestParameter.MerchantCyberSourceAccount.FirstOrDefault(x => x.BankHostId == item);
                        if (objMerchantCyberSourceAccount != null)
                        {
                            // For CyberSource the removal test requires the secret key, key id,
                            // merchant id, API key and API key identifier all blank on an account
                            // with a positive Id.
                            if (objMerchantCyberSourceAccount.Id > 0
                                            && string.IsNullOrWhiteSpace(objMerchantCyberSourceAccount.SecretKey)
                                            && string.IsNullOrWhiteSpace(objMerchantCyberSourceAccount.KeyId)
                                            && string.IsNullOrWhiteSpace(objMerchantCyberSourceAccount.MerchantId)
                                            && string.IsNullOrWhiteSpace(objMerchantCyberSourceAccount.APIKey)
                                            && string.IsNullOrWhiteSpace(objMerchantCyberSourceAccount.APIKeyIdentifier))
                            {
                                CurrentUow.CyberSourceAccount.Delete(objMerchantCyberSourceAccount.Id);
                            }
                            else if (objMerchantCyberSourceAccount != null)
                            {
                                objMerchantCyberSourceAccount.MerchantRefId = merchantObj.MerchantRefID;

                                // The request entry is mapped to the database entity only after
                                // its MerchantRefId is set, so the entity inherits the current
                                // merchant's reference.
                                var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.CyberSourceAccount>(objMerchantCyberSourceAccount);
                                if (merchantAccount.Id == 0)
                                {
                                    CurrentUow.CyberSourceAccount.Insert(merchantAccount);
                                    merchantObj.CyberSourceAccounts.Add(merchantAccount);
                                }
                                else
                                {
                                    CurrentUow.CyberSourceAccount.Update(merchantAccount);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When no CyberSource rows are stored, entries flagged IsDeleted are skipped
                    // and the rest are inserted, updated or deleted by the same rules.
                    foreach (var cyberSourceAccount in requestParameter.MerchantCyberSourceAccount
                                                        .Where(x => !x.IsDeleted))
                    {
                        if (cyberSourceAccount.Id > 0
                            && string.IsNullOrWhiteSpace(cyberSourceAccount.SecretKey)
                            && string.IsNullOrWhiteSpace(cyberSourceAccount.KeyId)
                            && string.IsNullOrWhiteSpace(cyberSourceAccount.MerchantId)
                            && string.IsNullOrWhiteSpace(cyberSourceAccount.APIKey)
                            && string.IsNullOrWhiteSpace(cyberSourceAccount.APIKeyIdentifier))
                        {
                            CurrentUow.CyberSourceAccount.Delete(cyberSourceAccount.Id);
                        }
                        else
                        {
                            cyberSourceAccount.MerchantRefId = merchantObj.MerchantRefID;

                            var merchantAccount = mapper.Map<SOLRANEX.EntityDBHelper.CyberSourceAccount>(cyberSourceAccount);
                            if (merchantAccount.Id == 0)
                            {
                                CurrentUow.CyberSourceAccount.Insert(merchantAccount);
                                merchantObj.CyberSourceAccounts.Add(merchantAccount);
                            }
                            else
                            {
                                CurrentUow.CyberSourceAccount.Update(merchantAccount);
                            }
                        }
                    }
                }

                // Closing log line for the CyberSource step; it is written only when the request
                // carried a CyberSource list.
                serviceLogs.AppendLine(string.Format("--- End Save MerchantCyberSourceAccount MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            }
        }

        protected override void ExecuteForPipeline(T requestParameter, R responseParameter)
        {
        }

        /// <summary>
        /// Returns true as soon as one compared field differs between the request merchant and the
        /// stored one. Fields are checked in order: name, category code, state, first address line,
        /// then Lang and Lat.
        /// </summary>
        private bool IsDifferentMerchantObject(T requestParameter, Common.DbPropertyLayer.Merchant existingMerchant, Common.DbPropertyLayer.WalletAccount existingWalletAccount)
        {
            Common.DbPropertyLayer.Merchant merchant = requestParameter.Merchant;
            Common.DbPropertyLayer.WalletAccount walletAccount = requestParameter.MerchantWalletAccount;
            bool returnVal = false;
            if (merchant.MerchantName != existingMerchant.MerchantName)
                returnVal = true;
            else if (merchant.CategoryCodeId != existingMerchant.CategoryCodeId)
                returnVal = true;
            else if (merchant.StateId != existingMerchant.StateId)
                returnVal = true;
            else if (merchant.Address1 != existingMerchant.Address1)
                returnVal = true;
            else if (merchant.Lang != existingMerchant.Lang &&
                Convert.ToString(merchant.Lang) != Convert.ToString(existingMerchant.Lang))
                returnVal = true;
            else if (merchant.Lat != existingMerchant.Lat &&
             Convert.ToString(merchant.Lat) != Convert.ToString(existingMerchant.Lat))
                returnVal = true;
            // False means none of the compared fields changed; fields outside this list are not
            // considered.
            return returnVal;
        }

        /// <summary>
        /// Produces the next terminal id, preferring the NewTerminalId operation and falling back
        /// to the database maximum.
        /// </summary>
        private decimal GetNewTerminalId()
        {
            decimal TerminalId = decimal.Zero;

            // The operation runs with AllowAnonymous set, so it is executed without a caller
            // identity of its own.
            var result = new NewTerminalId { AllowAnonymous = true }.ExecuteOperation(new NewTerminalIdReq());

            // A result is used only when the operation reports success and a positive value; a
            // failure or a zero leaves TerminalId at zero.
            if (result.Success == Framework.Definitions.SuccessEnum.Success && result.Maxvalue > decimal.Zero)
            {
                TerminalId = result.Maxvalue;
            }

            if (TerminalId == decimal.Zero)
            {
                // Fallback example: if the operation fails and the largest stored terminal id is
                // 1500, the new id is 1501.
                TerminalId = TerminalDBHelper.GetMaxTerminalId() + decimal.One;
            }

            return TerminalId;
        }
    }
}
