/*
 * Creates a pay link order at the invoice cloud for a merchant's terminal. Execute loads the
 * merchant, terminal, terminal-merchant mapping and bank configuration, and throws a business
 * exception as soon as any of them is missing. It then works out which payment channels the
 * terminal may offer and picks the order's payment method from them. It fills in sender details
 * from configuration, maps everything into an external request and signs it with
 * AddSecureToRequest. Finally it sends the request and copies the order id, URL and payment limit
 * back to the caller.
 */
#region

using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Exceptions.PrivoraBillExceptions;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.IntegrationMessages.Line;
using Common.Message.IntegrationMessages.Tahweel;
using Common.Message.RechargeServiceRequest;
using Common.Message.RechargeServiceResponse;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Invoice;
using Framework.Manager;
using Framework.Manager.Invoice;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.SysPrefrenceManagement;

#endregion

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
  public class SavePayLinkOrder<T, R> : PrivoraBillOperationBase<T, R>
      where T : SavePayLinkOrderReq, new() where R : SavePayLinkOrderRes, new()
  {
    protected override bool CheckSystemMode
    {
      get { return true; }
    }


    /// <summary>
    /// Validate the request object
    /// </summary>
    protected override void ValidateRequest(T requestParameter)
    {
      if (requestParameter == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderRequest);
      }

      // Only zero is rejected for the ids and the amount; Execute checks later whether the
      // merchant and terminal actually exist.
      if (requestParameter.MerchantId == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
      }

      if (requestParameter.NodeId == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);
      }

      if (requestParameter.Amount == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderAmount);
      }
    }

    /// <summary>
    /// To initiate a pay link order at the invoice cloud
    /// </summary>
    protected override void Execute(T requestParameter, R responseParameter)
    {
      // Get merchant
      Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId, false);

      if (merchant == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
      }

      // Get terminal ID
      Terminal terminal = TerminalDBHelper.GetTerminal(requestParameter.NodeId);

      if (terminal == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);
      }

      // The terminal must be linked to this merchant, matched by the terminal's NodeId and the
      // merchant's MerchantRefId; otherwise the call fails with the same terminal-id error.
      TerminalMerchant terminalMerchantMapping =
        TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefId);

      if (terminalMerchantMapping == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);
      }

      // A merchant with no BankId is looked up under the default value 0, so its order fails here
      // unless the cache holds a configuration for that key.
      BankConfiguration bankConfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());
      if (bankConfiguration == null)
        throw new SOLRANEXBusinessException(MwServerConstants.BankConfigurationMissing);

      // Get Payment Method
      bool isTahweelEnabled = false;
      bool isMVisaEnabled = false;
      bool isCardEnabled = false;
      // DigQR terminals take their wallet flags from a combination of their own settings and those
      // of the parent terminal in DigQRNodeId. All other terminals use only their own settings.
      if (terminal.TerminalTypeId == TerminalTypeEnum.DigQR.GetHashCode())
      {
        // An inactive DigQR terminal is rejected outright instead of simply having its channels
        // turned off.
        if (terminal.Status != (int)TerminalStatus.Active)
        {
          throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.TerminalIsInactive);
        }

        // With no parent id, or with a parent id that resolves to no terminal, both wallet flags
        // stay false; card payment can still be enabled below.
        if (terminal.DigQRNodeId.HasValue)
        {
          Terminal parentTerminal = TerminalDBHelper.GetTerminal(terminal.DigQRNodeId.GetValueOrDefault());
          if (parentTerminal != null)
          {
            // Each wallet is on only when all of these hold: both terminals are active, the child
            // and the parent both allow it, the bank allows DigQR and that wallet, and the parent
            // has not suspended it. Suspension is read from the parent only.
            isTahweelEnabled = (parentTerminal.Status == (int)TerminalStatus.Active && terminal.Status == (int)TerminalStatus.Active)
                               && terminal.IsTahweel && bankConfiguration.IsDigQR
                               && bankConfiguration.DigQR_IsTahweel
                               && parentTerminal.IsTahweel && !parentTerminal.SuspendTahweel;

            isMVisaEnabled = (parentTerminal.Status == (int)TerminalStatus.Active && terminal.Status == (int)TerminalStatus.Active)
                             && terminal.IsMVisa && bankConfiguration.IsDigQR
                             && bankConfiguration.DigQR_IsmVisa
                             && parentTerminal.IsMVisa && !parentTerminal.SuspendmVisa;
          }
        }
      }
      else
      {
        // Non-DigQR terminals need the same bank flags, but activity, the wallet flag and
        // suspension are read from the terminal itself.
        isTahweelEnabled = (terminal.Status == (int)TerminalStatus.Active) && bankConfiguration.IsDigQR
                           && bankConfiguration.DigQR_IsTahweel
                           && terminal.IsTahweel && !terminal.SuspendTahweel;

        isMVisaEnabled = (terminal.Status == (int)TerminalStatus.Active) && bankConfiguration.IsDigQR
                         && bankConfiguration.DigQR_IsmVisa
                         && terminal.IsMVisa && !terminal.SuspendmVisa;
      }

      // Card is judged on the terminal itself for both kinds of terminal. It needs the bank's
      // e-commerce flag plus at least one of the ICS or NPS e-commerce options.
      isCardEnabled = (terminal.Status == (int)TerminalStatus.Active) && bankConfiguration.IsEcommerce && (bankConfiguration.IsEcommerce_ICS || bankConfiguration.IsEcommerce_NPS) && terminal.IsCard;

      bool isCardAndTahweelOrmvisaEnabled = (isTahweelEnabled || isMVisaEnabled) && isCardEnabled;

      // For example, Tahweel on, mVisa off and card on gives Mixed; Tahweel on and card off gives
      // DigitalWalletOnly; both wallets off and card on gives CardOnly. The chosen value is
      // written onto the caller's request and then copied into the outgoing request.
      if (isCardAndTahweelOrmvisaEnabled)
      {
        requestParameter.PaymentMethod = (int)PaymentMethod.Mixed;
      }
      else if ((isTahweelEnabled || isMVisaEnabled) && !isCardEnabled)
      {
        requestParameter.PaymentMethod = (int)PaymentMethod.DigitalWalletOnly;
      }
      else if ((isCardEnabled) && !isTahweelEnabled && !isMVisaEnabled)
      {
        requestParameter.PaymentMethod = (int)PaymentMethod.CardOnly;
      }
      else
      {
        // Reached only when every channel is off, so no order is created.
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.PaymentChannelsDisabled);
      }


      // The caller's email sender address is always replaced with the bank-level mail-from
      // setting.
      requestParameter.EmailSenderAddress = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MailFrom, merchant.BankId);
      // check which sms api to use
      string smsActiveAPI = ActiveSMSApi(merchant.BankId);

      // A bank-specific sender name is used only when the active SMS API matches UPGSMS, compared
      // without regard to case, and the global by-bank flag is on.
      if (!string.IsNullOrWhiteSpace(smsActiveAPI))
      {
        if (SMSAPIType.UPGSMS.ToString().Equals(smsActiveAPI, StringComparison.InvariantCultureIgnoreCase))
        {
          // Convert.ToBoolean treats a null setting as false and throws on text that is not a
          // boolean.
          bool smssenderNameByBank = Convert.ToBoolean(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSetSenderNameByBank));

          if (smssenderNameByBank)
          {
            string upgSmsSenderName = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSmsSenderName, merchant.BankId);

            // An empty bank-level name leaves whatever SMSSenderName the caller supplied.
            if (!string.IsNullOrEmpty(upgSmsSenderName))
            {
              requestParameter.SMSSenderName = upgSmsSenderName;
            }
          }
        }
      }



      // Mapping to integration request
      InitiateOrderExternalReq request = new InitiateOrderExternalReq
      {
        Amount = requestParameter.Amount,
        BillerRefNumber = requestParameter.BillerRefNumber,
        CallBackURL = requestParameter.CallBackUrl,
        Currency = requestParameter.Currency,
        ExpiryDateTime = requestParameter.ExpiryDateTime,
        InsertionDateTime = requestParameter.InsertionDateTime,
        MerchantId = requestParameter.MerchantId,
        NotificationMethod = requestParameter.NotificationMethod,
        NotificationValue = requestParameter.NotificationValue,
        PayerName = requestParameter.PayerName,
        TerminalId = (long)terminal.TerminalId,
        PaymentMethod = requestParameter.PaymentMethod,
        MerchantName = merchant.MerchantName,
        TerminalPublicKey = terminal.WT_PublicKey,
        IsCubeRequest = true,
        MaxNumberOfPayment = requestParameter.MaxNumberOfPayment,
        SMSSenderName = requestParameter.SMSSenderName,
        EmailSenderAddress = requestParameter.EmailSenderAddress,
        IsTahweel = isTahweelEnabled,
        IsmVisa = isMVisaEnabled,
        IsCard = isCardEnabled,
        Notes = requestParameter.Notes,
        Description = requestParameter.Description
      };

      // Signing must come after mapping, because the hash covers the TerminalId and MerchantId
      // already set on the request.
      request = AddSecureToRequest(request);
      InitiateOrderExternalRes initiateOrderRes = InvoiceCloudCommunicator.Instance.SendRequest<InitiateOrderExternalRes>(
        request, InvoiceCloudCommunicatorServices.InitiateOrder, CUBELang.AR, false);

      // A failed cloud call is turned into a business exception carrying the cloud's own message.
      if (!initiateOrderRes.Success)
      {
        throw new SOLRANEXBusinessException(initiateOrderRes.Message);
      }

      responseParameter.OrderId = initiateOrderRes.OrderId;
      responseParameter.OrderUrl = initiateOrderRes.OrderURL;
      responseParameter.MaxNumberOfPayment = initiateOrderRes.MaxNumberOfPayment;
    }
    /// <summary>
    /// Stamps the request with the current local time and computes its hmac. The hash covers the
    /// timestamp, terminal id and merchant id, using the key from
    /// InvoiceCloudCommunicatorConstants. The same object is modified and returned.
    /// </summary>
    private InitiateOrderExternalReq AddSecureToRequest(InitiateOrderExternalReq requestObj)
    {
      string secretKey = InvoiceCloudCommunicatorConstants.INVSecretKey;

      // The format gives twelve digits: two each for year, month, day, hour, minute and second.
      requestObj.TxnDateTime = DateTime.Now.ToString("yyMMddHHmmss");

      Dictionary<string, string> invoiceParameters = new Dictionary<string, string>();
      invoiceParameters.Add(InvoiceCloudCommunicatorConstants.TxnDateTime, requestObj.TxnDateTime);
      invoiceParameters.Add(InvoiceCloudCommunicatorConstants.TerminalId, requestObj.TerminalId.ToString());
      // The "0" pattern renders the merchant id with no decimal or group separators, so the hashed
      // text is a plain digit string.
      invoiceParameters.Add(InvoiceCloudCommunicatorConstants.MerchantId, requestObj.MerchantId.ToString("0"));

      requestObj.hmac =
        InvoiceCloudCommunicator.Instance.GenerateRequestSecureHash(invoiceParameters, secretKey);

      return requestObj;
    }

    /// <summary>
    /// Reads the bank's ActiveSMSApi setting, or the version without a bank when bankId is null.
    /// </summary>
    private string ActiveSMSApi(long? bankId)
    {
      return bankId != null ? SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ActiveSMSApi, bankId) : SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ActiveSMSApi);
    }
  }
}
