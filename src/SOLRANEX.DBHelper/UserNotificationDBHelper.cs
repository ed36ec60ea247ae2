/*
 * Stores and reads user notifications through stored procedures, with every database call going
 * through DataAccessDapper and Dapper DynamicParameters. SaveNotification updates or inserts a
 * UserNotification depending on its Id, and ChangeNotification runs a procedure against one
 * notification id. GetNotificationList pages a user's mobile notifications, and
 * GetUserNotification looks one up by id or by PWMS transaction id. The notification count is not
 * queried here but delegated to CountDBHelper. The two private wrappers map the entity onto the
 * "@"-prefixed names declared in the static fields at the bottom.
 */
using System;
using SOLRANEX.Data;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using Dapper;
using Framework.Definitions;
using Common.Message;
using SOLRANEX.Utilities;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class UserNotificationDBHelper
    {
        #region UserNotification

        /// <summary>
        /// Returns -1 without a database call when entity is null. An Id above zero selects the
        /// update procedure, and zero or below selects the insert procedure.
        /// </summary>
        public static long SaveNotification(UserNotification entity)
        {
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.Solranex_UserNotificationUpdate.ToString(), p);
                    // The update scalar goes through Convert.ToInt32 before widening to long, so a
                    // value outside the int range throws OverflowException here. The insert branch
                    // converts straight to long.
                    result = Convert.ToInt32(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.Solranex_UserNotificationInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }


        /// <summary>
        /// Asks CountDBHelper for the MobileNotificationCount entity, passing only the user name
        /// among zeros and nulls. Returns 0 when no count object comes back.
        /// </summary>
        public static int GetNotificationCount(String userName)
        {
            var count = CountDBHelper.GetEntityCount(CountEntities.MobileNotificationCount, 0, 0, 0, null, userName, null, null, null);
            return count == null ? 0 : count.Count;
        }

        /// <summary>
        /// Sends the id to the change procedure and returns its scalar as long, or 0 if the scalar
        /// is null. Unlike the save calls, it passes true as the first DataAccessDapper argument.
        /// </summary>
        public static long ChangeNotification(long id)
        {
            long result = -1;
            DynamicParameters p = new DynamicParameters();

            p.Add("@Id", id);

            var obj = DataAccessDapper.ExecuteScalar(true, Procedures.Solranex_UserNotificationChange.ToString(), p);
            result = Convert.ToInt64(obj);

            return result;
        }

        /// <summary>
        /// currentPage is forwarded unchanged and no page size is passed, so the procedure alone
        /// decides how many rows make a page.
        /// </summary>
        public static List<UserMobileNotification> GetNotificationList(String userName, Int32 currentPage)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@UserName", userName);
            p.Add("@CurrentPage", currentPage);

            List<UserMobileNotification> lstUserMobileNotification = DataAccessDapper.SelectList<UserMobileNotification>(true, Procedures.SOLRANEX_UserNotificationGetList.ToString(), p);

            return lstUserMobileNotification;
        }

        /// <summary>
        /// Either argument may be null, in which case Dapper binds a database NULL. The procedure
        /// receives both and decides how to match.
        /// </summary>
        public static UserNotification GetUserNotification(long? id, int? PWMSTransId)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@id", id);
            p.Add("@PWMSTransId", PWMSTransId);

            UserNotification obj = DataAccessDapper.SelectSingleObject<UserNotification>(true, Common.Constants.Procedures.Solranex_UserNotificationSelect.ToString(), p);

            return obj;
        }




        #region IBaseObject


        /// <summary>
        /// The insert set carries twelve message, party, transaction and payment fields. The update
        /// wrapper below sends the same twelve plus Id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(UserNotification objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Message, objectModel.Message);
            p.Add(Date, objectModel.Date);
            p.Add(TransId, objectModel.TransId);
            p.Add(MessageAr, objectModel.MessageAr);
            p.Add(From, objectModel.From);
            p.Add(FromName, objectModel.FromName);
            p.Add(To, objectModel.To);
            p.Add(ToName, objectModel.ToName);
            p.Add(PWMSTransId, objectModel.PWMSTransId);
            p.Add(ISOQR, objectModel.ISOQR);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(IsPaid, objectModel.IsPaid);

            return p;
        }
        private static DynamicParameters WrapeObjectUpdate(UserNotification objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(Message, objectModel.Message);
            p.Add(Date, objectModel.Date);
            p.Add(TransId, objectModel.TransId);
            p.Add(MessageAr, objectModel.MessageAr);
            p.Add(From, objectModel.From);
            p.Add(FromName, objectModel.FromName);
            p.Add(To, objectModel.To);
            p.Add(ToName, objectModel.ToName);
            p.Add(PWMSTransId, objectModel.PWMSTransId);
            p.Add(ISOQR, objectModel.ISOQR);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(IsPaid, objectModel.IsPaid);

            return p;
        }

        #endregion
        /// <summary>
        /// Parameter-name strings used by the wrappers. Each one a wrapper passes must match a
        /// parameter of the insert or update procedure.
        /// </summary>
        private static string Id = "@" + "Id";
        private static string Message = "@" + "Message";
        private static string Date = "@" + "Date";
        private static string TransId = "@" + "TransId";
        private static string IsSeen = "@" + "IsSeen";
        private static string IsDeleted = "@" + "IsDeleted";
        private static string MessageAr = "@" + "MessageAr";
        private static string From = "@" + "From";
        private static string FromName = "@" + "FromName";
        private static string To = "@" + "To";
        private static string ToName = "@" + "ToName";
        private static string PWMSTransId = "@" + "PWMSTransId";
        private static string ISOQR = "@" + "ISOQR";
        private static string MerchantRefId = "@" + "MerchantRefId";
        private static string IsPaid = "@" + "IsPaid";
        #endregion
    }
}
