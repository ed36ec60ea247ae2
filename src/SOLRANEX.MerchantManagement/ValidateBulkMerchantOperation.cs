/*
 * Closes the generic bulk merchant validation over its own request and response message types, so
 * callers can use ValidateBulkMerchant without type arguments. It adds no members and keeps all
 * behaviour of the generic class.
 */
using Common.Message;
using Framework.Core;
using Framework.Manager;
using MR = Common.Message.MerchantMessages;
using System.ComponentModel.DataAnnotations;
using COL = Common.Constants;
using CL = Framework.Manager.CacheLookup;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Definitions;
using SOLRANEX.UserManagement;
using System.Runtime.Serialization.Json;
using Common.Constants;
using SOLRANEX.TerminalManagement;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper.APIWithRabbitMQ;
using QRParser;

namespace SOLRANEX.MerchantManagement
{
    public class ValidateBulkMerchant : ValidateBulkMerchant<ValidateBulkMerchantReq, ValidateBulkMerchantRes>
    {
    }
}
