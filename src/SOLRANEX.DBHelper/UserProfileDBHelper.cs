/*
 * Reads, searches and saves user profiles and records login state by calling stored procedures
 * through DataAccessDapper. Every parameter name comes from the private static fields, so the
 * lookups, the two searches and the two save wrappers agree on names such as @UserId and
 * @MerchantRefId. Both searches use one filter builder, and the grid variant adds paging and
 * sorting on top of it. SaveUserProfile chooses update or insert by UserId. Both wrappers add the
 * same profile columns through one helper, so a column added there reaches both procedures.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;
using Common.Message.UserMessages;

namespace SOLRANEX.DBHelper
{
    public class UserProfileDBHelper
    {
        /// <summary>
        /// Parameter names with the '@' prefix, shared by all methods below; changing one changes
        /// it for every procedure call that uses it.
        /// </summary>
        private static String UserId = "@UserId";
        private static String UserName = "@UserName";
        private static String FullName = "@FullName";
        private static String Email = "@Email";
        private static String Phone = "@Phone";
        private static String LastActivityDate = "@LastActivityDate";
        private static String IsOnline = "@IsOnline";
        private static String IsDeleted = "@IsDeleted";
        private static String BankId = "@BankId";
        private static String TerminalNodeId = "@TerminalNodeId";
        private static String Status = "@Status";
        private static String UserType = "@UserType";
        private static String MerchantBranchId = "@MerchantBranchId";
        private static String MerchantRefId = "@MerchantRefId";
        private static String NotificationMethod = "@NotificationMethod";
        private static String ForceChangePassword = "@ForceChangePassword";
        private static String ExpirationDate = "@ExpirationDate";
        private static String FBToken = "@FBToken";
        private static String CurrentSessionId = "@CurrentSessionId";
        private static String Lang = "@Lang";
        private static String CreatedByUserId = "@CreatedByUserId";
        private static String IncludeDeleted = "@IncludeDeleted";

        public static UserProfile GetUserProfile(long userId, bool includeDeleted = false)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, userId);
            p.Add(IncludeDeleted, includeDeleted);
            UserProfile userProfile = DataAccessDapper.SelectSingleObject<UserProfile>(true, Procedures.solranex_UserProfileSelect.ToString(), p);
            return userProfile;
        }

        public static UserProfile GetUserProfileByUserName(string userName)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserName, userName);
            UserProfile userProfile = DataAccessDapper.SelectSingleObject<UserProfile>(true, Procedures.solranex_UserProfileSelectByUserName.ToString(), p);
            return userProfile;
        }

        public static List<UserProfile> GetMerchantUserProfiles(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            // Returns a list, so one merchant reference can give many profiles.
            List<UserProfile> userProfiles = DataAccessDapper.SelectList<UserProfile>(true, Procedures.solranex_UserProfileSelectByMerchantRefId.ToString(), p);
            return userProfiles;
        }

        public static List<UserProfile> GetTerminalUserProfiles(int terminalNodeId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(TerminalNodeId, terminalNodeId);
            // Same shape as the merchant lookup, but keyed by @TerminalNodeId.
            List<UserProfile> userProfiles = DataAccessDapper.SelectList<UserProfile>(true, Procedures.solranex_UserProfileSelectByTerminalNodeId.ToString(), p);
            return userProfiles;
        }

        /// <summary>
        /// The name of the role the user is in.
        /// </summary>
        public static string GetUserRole(int userId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, userId);
            object role = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_UserProfileSelectRole.ToString(), p);
            // A missing result (null) and a database NULL (DBNull) both come back as null; any
            // other value is returned in its string form.
            return role == null || role == DBNull.Value ? null : Convert.ToString(role);
        }

        public static int SaveUserProfile(UserProfile entity)
        {
            // Stays -1 when the entity is null, and no procedure is called in that case.
            int id = -1;
            if (entity != null)
            {
                // A UserId above zero picks the update, which sends @UserId; zero or less picks
                // the insert, which sends no @UserId.
                if (entity.UserId > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserProfileUpdate.ToString(), p);
                    // Convert.ToInt32 throws OverflowException if the scalar is outside the int
                    // range, and gives 0 for a null scalar.
                    id = Convert.ToInt32(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserProfileInsert.ToString(), p);
                    id = Convert.ToInt32(o);
                }
            }
            return id;
        }

        /// <summary>
        /// Records a login or a logout: the session id and the online flag; a login from the mobile application
        /// (isMobile) also records the device's push token.
        /// </summary>
        public static bool SaveUserProfileLoginData(int userId, string currentSessionId, bool isOnline, string fbToken = null, bool isMobile = false)
        {
            // All five values are sent on every call; callers that leave out the optional
            // arguments send a null @FBToken and a false @IsMobile.
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, userId);
            p.Add(CurrentSessionId, currentSessionId);
            p.Add(IsOnline, isOnline);
            p.Add(FBToken, fbToken);
            p.Add("@IsMobile", isMobile);
            // Returns whatever ExecuteNoneQuery reports; this method makes no check of its own.
            bool saved = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_UserProfileUpdateLoginData.ToString(), p);
            return saved;
        }

        /// <summary>
        /// All the users that match the search (the export).
        /// </summary>
        public static List<SearchUser> SearchUsers(SearchUserReq request, int userApproveStatus)
        {
            // Uses the same filters as the grid search but adds no paging or sorting, so the
            // procedure gets the filter set only.
            DynamicParameters p = WrapeSearch(request, userApproveStatus);
            List<SearchUser> users = DataAccessDapper.SelectList<SearchUser>(true, Procedures.solranex_UserProfileSearch.ToString(), p);
            return users;
        }

        /// <summary>
        /// One page of the users that match the search.
        /// </summary>
        public static List<SearchUser> SearchUsersGrid(SearchUserReq request, int userApproveStatus)
        {
            // The shared filters are added first, then the paging and sort values go into the same
            // parameter set for the grid procedure.
            DynamicParameters p = WrapeSearch(request, userApproveStatus);
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            List<SearchUser> users = DataAccessDapper.SelectList<SearchUser>(true, Procedures.solranex_UserProfileSearchGrid.ToString(), p);
            return users;
        }

        #region Parameter Warpping Method

        private static DynamicParameters WrapeSearch(SearchUserReq request, int userApproveStatus)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserName, request.UserName);
            p.Add(FullName, request.FullName);
            p.Add(Email, request.Email);
            p.Add(Phone, request.Phone);
            p.Add(UserType, request.UserType);
            p.Add(IsOnline, request.IsOnline);
            p.Add(TerminalNodeId, request.TerminalNodeId);
            p.Add(BankId, request.BankId);
            p.Add("@MerchantRefIdToGetTerminals", request.MerchantRefIdToGetTerminals);
            p.Add(Status, request.Status);
            p.Add(IsDeleted, request.IsDeleted);
            p.Add(MerchantRefId, request.MerchantRefId);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@UserApproveStatus", userApproveStatus);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(UserProfile objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserName, objectModel.UserName);
            AddProfileFields(p, objectModel);
            return p;
        }

        private static DynamicParameters WrapeObjectUpdate(UserProfile objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, objectModel.UserId);
            p.Add(UserName, objectModel.UserName);
            AddProfileFields(p, objectModel);
            return p;
        }

        /// <summary>
        /// Adds the profile columns common to insert and update, so changing this list changes the
        /// parameters of both procedures at once.
        /// </summary>
        private static void AddProfileFields(DynamicParameters p, UserProfile objectModel)
        {
            p.Add(FullName, objectModel.FullName);
            p.Add(Email, objectModel.Email);
            p.Add(Phone, objectModel.Phone);
            p.Add(LastActivityDate, objectModel.LastActivityDate);
            p.Add(IsOnline, objectModel.IsOnline);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(BankId, objectModel.BankId);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(Status, objectModel.Status);
            p.Add(UserType, objectModel.UserType);
            p.Add(MerchantBranchId, objectModel.MerchantBranchId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(NotificationMethod, objectModel.NotificationMethod);
            p.Add(ForceChangePassword, objectModel.ForceChangePassword);
            p.Add(ExpirationDate, objectModel.ExpirationDate);
            // The push token and session id are also written on every insert and update, in
            // addition to the separate login-data procedure.
            p.Add(FBToken, objectModel.FBToken);
            p.Add(CurrentSessionId, objectModel.CurrentSessionId);
            p.Add(Lang, objectModel.Lang);
            p.Add(CreatedByUserId, objectModel.CreatedByUserId);
        }

        #endregion Parameter Warpping Method
    }
}
