/*
 * Searches user profiles for a grid or a CSV export. Execute first turns an approver requester's
 * module access into a userApproveStatus code. It passes that code with the request to the
 * database search and sets TotalCount from the first returned row. Grid searches wait for that
 * work; export searches run it on a background task that also calls CallGetAndSaveExportFile, so
 * Execute reports Success before the search or file is done. GetExportFile builds the CSV text
 * from responseParameter.Users in one of two layouts.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.UserManagement
{
    public class SearchUser : SearchUser<SearchUserReq, SearchUserRes>
    {
    }

    public class SearchUser<T, R> : TransformOperationBase<T, R>
        where T : SearchUserReq, new()
        where R : SearchUserRes, new()
    {
        #region Properties
        /// <summary>
        /// Fixed report name returned to the base class.
        /// </summary>
        public override string ReportFileName
        {
            get { return "UserReport"; }
        }
        #endregion

        #region Overided Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Exceptions thrown inside the task reach Execute only through task.Wait, which runs
            // for grid requests alone.
            Task task = Task.Run(() =>
            {
                // Stays -1 when the requester is not one of the two approver types or holds none
                // of the three operations checked below.
                int userApproveStatus = -1;
                int totalSearchUserCount = 0;

                if (requestParameter.RequestFromUserType == nameof(SystemUserType.Approver) || requestParameter.RequestFromUserType == nameof(SystemUserType.BankAggregatorApprover))
                {
                    var temp = ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(Convert.ToInt32(requestParameter.CurrentUserId));
                    // Codes combine the held operations: User alone gives 1,
                    // MerchantOperationsOnly alone 0, both 3. BulkUploadPayment then maps 1 to 5,
                    // 0 to 4, 3 to 6 and -1 to 2. For example, access to User and
                    // BulkUploadPayment gives 1, then 5.
                    if (temp.FirstOrDefault(i => i.PipelineOperation == (int)PipelineOperations.User) != null) userApproveStatus = 1;//User
                    if (temp.FirstOrDefault(i => i.PipelineOperation == (int)PipelineOperations.MerchantOperationsOnly) != null) userApproveStatus = userApproveStatus == 1 ? 3 : 0;//Merchant
                    if (temp.FirstOrDefault(i => i.PipelineOperation == (int)PipelineOperations.BulkUploadPayment) != null)
                    {
                        switch (userApproveStatus)
                        {
                            case 1:
                                userApproveStatus = 5;
                                break;//User+Bulk
                            case 0:
                                userApproveStatus = 4;
                                break;//Merchant+Bulk
                            case 3:
                                userApproveStatus = 6;
                                break;
                            default:
                                userApproveStatus = 2;
                                break;
                        }
                    }
                }

                if (requestParameter.IsForExport)
                {

                    responseParameter.Users = UserProfileDBHelper.SearchUsers(requestParameter, userApproveStatus);
                }
                else
                {
                    responseParameter.Users = UserProfileDBHelper.SearchUsersGrid(requestParameter, userApproveStatus);
                }
                // The total is taken from the first row's TotalCount, and is 0 when no rows come
                // back.
                if (responseParameter.Users.Count > 0) totalSearchUserCount = responseParameter.Users.First().TotalCount;
                responseParameter.TotalCount = totalSearchUserCount;
                if (requestParameter.IsForExport)
                {
                    // Runs inside the task after Users is filled, so the export file sees the
                    // search result.
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });
            if (!requestParameter.IsForExport)
            {
                task.Wait();
            }
            // Set regardless of whether an export task has finished or failed.
            responseParameter.Success = SuccessEnum.Success;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            StringBuilder exportVal = new StringBuilder();

            // UserStatusReport chooses the second layout, which drops Online, adds CreatedBy and
            // uses a 24-hour date format.
            if (!requestParameter.UserStatusReport)
            {
                // Dates are wrapped in double quotes because both formats contain commas, which
                // would otherwise split the CSV column; a missing date gives an empty field.
                var userExportVal = responseParameter.Users.Select(u => new
                {
                    User_Name = u.UserName,
                    Full_Name = u.FullName,
                    Email = u.Email,
                    Phone = u.Phone,
                    User_Role = u.UserTypeDescription,
                    Online = u.IsOnline,
                    Last_Activity_Date = u.LastActivityDate.HasValue ? "\"" + u.LastActivityDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"" : string.Empty,
                    Status = ((UserStatus)u.Status).ToString()
                });

                // Header columns follow the order of the format string below; Online is written as
                // the bool's text and Status as the UserStatus enum name.
                exportVal.AppendLine("User_Name,Full_Name,Email,Phone,User_Role,Online,Last_Activity_Date,Status");
                if (userExportVal.Any())
                {
                    if (userExportVal.ToList().Count > 0)
                    {
                        foreach (var u in userExportVal)
                        {
                            exportVal.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", u.User_Name.UnicodeSpecialCharacters(), u.Full_Name.UnicodeSpecialCharacters(), u.Email.UnicodeSpecialCharacters(), u.Phone.UnicodeSpecialCharacters(), u.User_Role.UnicodeSpecialCharacters(), u.Online, u.Last_Activity_Date, u.Status));
                        }
                    }
                }
            }
            else
            {
                var userExportVal = responseParameter.Users.Select(u => new
                {
                    User_Name = u.UserName,
                    Full_Name = u.FullName,
                    Email = u.Email,
                    Phone = u.Phone,
                    User_Type = u.UserTypeDescription,
                    Last_Activity_Date = u.LastActivityDate.HasValue ? "\"" + u.LastActivityDate.GetValueOrDefault().ToString("dddd, dd MMMM yyyy HH:mm:ss") + "\"" : string.Empty,
                    Status = ((UserStatus)u.Status).ToString(),
                    CreatedByUserName = u.CreatedByUserName,
                });
                exportVal.AppendLine("User_Name,Full_Name,Email,Phone,User_Role,Last_Activity_Date,Status,CreatedBy");

                if (userExportVal.Any())
                {
                    if (userExportVal.ToList().Count > 0)
                    {
                        foreach (var u in userExportVal)
                        {
                            exportVal.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", u.User_Name.UnicodeSpecialCharacters(), u.Full_Name.UnicodeSpecialCharacters(), u.Email.UnicodeSpecialCharacters(), u.Phone.UnicodeSpecialCharacters(), u.User_Type.UnicodeSpecialCharacters(), u.Last_Activity_Date, u.Status, u.CreatedByUserName.UnicodeSpecialCharacters()));
                        }
                    }
                }
            }

            // Replaces every ",=" in the whole text, on exportVal itself, so any field after the
            // first that starts with = loses that character, e.g. "bob,=x" becomes "bob,x".
            var exportline = exportVal.Replace(",=", ",");

            return exportline;
        }
        #endregion
    }
}
