/*
 * Stores a batch of merchant document records. BeforeExecute rejects a null or empty document list
 * and loads the merchant for the request's MerchantId into a field. Execute then saves one new
 * record per document, each marked not deleted and stamped with the current local time.
 */
using System;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.PrivoraBillManagement
{
    public class SaveMerchantDocument : SaveMerchantDocument<SaveMerchantDocumentReq, SaveMerchantDocumentRes>
    {

    }

    public class SaveMerchantDocument<T, R> : PrivoraBillOperationBase<T, R>
        where T : SaveMerchantDocumentReq, new()
        where R : SaveMerchantDocumentRes, new()
    {
        #region Protected Methods

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (requestParameter.Documents == null || requestParameter.Documents.Count <= 0)
            {
                throw new SOLRANEXBusinessException("No documents attached");
            }

            _requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId, false);

        }
        protected override void Execute(T requestParameter, R responseParameter)
        {

            // Each record's MerchantRefID comes from the document itself, not from the merchant
            // loaded in BeforeExecute, so documents in one batch may name different merchants.
            foreach (var objectMerchantDocument in requestParameter.Documents)
            {
                var documents = MerchantDocumentsDBHelper.SaveMerchantDocuments(new Common.DbPropertyLayer.MerchantDocuments
                {
                    FilePath = objectMerchantDocument.FilePath,
                    FileName = objectMerchantDocument.FileName,
                    CreationDate = DateTime.Now,
                    IsDeleted = false,
                    DocumentId = objectMerchantDocument.DocumentId,
                    MerchantRefID = objectMerchantDocument.MerchantRefID,
                    LastUpdateDate = DateTime.Now
                });
            }

            responseParameter.Success = SuccessEnum.Success;

        }


        #endregion

        #region Fields
        /// <summary>
        /// Filled by BeforeExecute from the lookup by the request's MerchantId.
        /// </summary>
        private Common.DbPropertyLayer.Merchant _requestMerchant = null;
        #endregion


    }
}
