/*
 * Gives stored-procedure access to a user's password history. It can list entries filtered by id
 * and user id, read the change date of the latest entry, or save an entry. Saving picks update or
 * insert from Id and returns the procedure's scalar as an int. The field list supplies the
 * parameter names for both wrappers.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using System.Collections.Generic;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using SOLRANEX.Data;
    using Dapper;

    public class UserPasswordHistoryDBHelper
    {
       
        private static string
            Id = "@Id",
            UserId = "@UserId",
            ChangeDate = "@ChangeDate",
            UserPassword = "@UserPassword";
       

        /// <summary>
        /// Both filters are nullable and are added even when null, so the select procedure always
        /// receives both parameters and decides how a null filter is treated.
        /// </summary>
        public static List<Common.DbPropertyLayer.UserPasswordHistory> GetUserPasswordHistory(long? id, int? userId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            p.Add("@UserId", userId);


            var res = DataAccessDapper.SelectList<Common.DbPropertyLayer.UserPasswordHistory>(true, Procedures.solranex_UserPasswordHistorySelect.ToString(), p);

            return res;
        }

        public static DateTime? GetChangeDateForLastPasswordHistory(int userId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@userId", userId);
           

            var res = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_ChangeDateForLastPasswordHistory.ToString(), p);

            // A null scalar casts to a null DateTime?; any other value must already be a boxed
            // DateTime, or the cast throws InvalidCastException.
            return (DateTime?)res;
        }

        /// <summary>
        /// The result is an int: Convert.ToInt32 throws OverflowException if the returned value
        /// falls outside the int range, and a null entity still yields -1.
        /// </summary>
        public static int SaveUserProfile(Common.DbPropertyLayer.UserPasswordHistory entity)
        {
            int res = -1;

            if (entity != null)
            {
               
                // Id 3 updates that history entry; 0 or below inserts a new one.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserPasswordHistoryUpdate.ToString(), p);
                    res = Convert.ToInt32(rs);
                }
                else//insert
                {
                    var p = WrapeObjectInsert(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserPasswordHistoryInsert.ToString(), p);
                    res = Convert.ToInt32(rs);
                }

            }

            return res;
        }

        #region Wrapers

        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.UserPasswordHistory objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(UserId, objectModel.UserId);
            p.Add(ChangeDate, objectModel.ChangeDate);
            p.Add(UserPassword, objectModel.UserPassword);
           
           

            return p;
        }

        /// <summary>
        /// Same fields as the update wrapper minus Id, which the insert path does not send.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.UserPasswordHistory objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(UserId, objectModel.UserId);
            p.Add(ChangeDate, objectModel.ChangeDate);
            p.Add(UserPassword, objectModel.UserPassword);

            return p;
        }


        #endregion

        


    }
}
