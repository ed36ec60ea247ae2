/*
 * Searches configuration parameters, masks encrypted values, and can produce a CSV export of the
 * results. Execute runs the search on a worker task. For a normal search it waits, then returns
 * the rows and the total count. For an export it does not wait, and the task hands the results to
 * the export step once the search completes.
 */
using System.Text;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Framework.Core;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ConfParamaterMessages;
using SOLRANEX.DBHelper;
using Framework.Definitions;
using System.Linq;
using SOLRANEX.Utilities;

namespace SOLRANEX.ConfParamaterManagement
{
    public class SearchConfParam : SearchConfParam<SearchConfParamReq, SearchConfParamRes>
    {

    }

    public class SearchConfParam<T, R> : TransformOperationBase<T, R>
         where T : SearchConfParamReq, new()
         where R : SearchConfParamRes, new()
    {
        public override string ReportFileName
        {
            get
            {
                return "ConfParamReport";
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var task = Task.Run(() =>
            {
                int totalCount = 0;

                responseParameter.ConfParams = ConfParamDBHelper.SearchConfParam(requestParameter);
                if (responseParameter.ConfParams.Count > 0)
                {
                    // The total match count is read from the first row's TotalCount. With no rows
                    // it stays 0.
                    totalCount = (responseParameter.ConfParams.First() as SearchConfParameter).TotalCount;
                    foreach (var conf in responseParameter.ConfParams)
                    {
                        if (conf.IsEncrypted)
                        {
                            conf.ParamValue = MaskData.DefaultMask;
                        }
                    }
                }

                responseParameter.TotalCount = totalCount;

                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });

            // Only a normal search waits. An export request is marked successful before the task
            // finishes.
            if (!requestParameter.IsForExport)
            {
                task.Wait();
            }
            
            responseParameter.Success = SuccessEnum.Successful;
        }

        /// <summary>
        /// Builds CSV text with a header row and one row per parameter, passing bank, key and value
        /// through UnicodeSpecialCharacters. Values of encrypted parameters have already been
        /// masked by Execute.
        /// </summary>
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {                      
            var list = responseParameter.ConfParams.Select(c =>
            new
            {
               Bank = c.BankName.UnicodeSpecialCharacters(),
               Param_Key = c.ParamKey.UnicodeSpecialCharacters(),
               Param_Value = c.ParamValue.UnicodeSpecialCharacters(),
               System = c.IsSystem          
                
            });

            var strFile = new StringBuilder();
            strFile.AppendLine("Bank,Param_Key,Param_Value,System");
          
            if (list.Any())
            {
                if (list.ToList().Count > 0)
                {
                    foreach (var i in list)
                    {
                        //Add new line
                        strFile.AppendLine(string.Format("{0},{1},{2},{3}", i.Bank, i.Param_Key, i.Param_Value, i.System));
                    }
                }
            }
            return strFile;
        }
    }
}
