/*
 * Searches balance audit records for a bank and can also write them out as CSV. BeforeExecute
 * validates the request. Execute loads rows in a background task chosen by audit type and fills
 * the response. GetExportFile turns those response rows into CSV text.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.BalanceManagement;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Common.Constants;
using SOLRANEX.Security;

namespace BalanceManagementModule
{
	public class SearchBalanceManagement : SearchBalanceManagement<SearchBalanceManagementReq, SearchBalanceManagementRes>
	{
	}

	public class SearchBalanceManagement<T, R> : TransformOperationBase<T, R>
		where T : SearchBalanceManagementReq, new()
		where R : SearchBalanceManagementRes, new()
	{
		public override string ReportFileName => "Balance Audit";

		protected override void BeforeExecute(T requestParameter, R responseParameter)
		{
			// A BankId of zero passes this check; only negative ids are rejected.
			if (requestParameter.BankId < 0)
			{
				throw new SOLRANEXBusinessException(BusinessExceptionConstants.InvalidRequest);
			}

			if (requestParameter.AuditType is null)
			{
				throw new SOLRANEXBusinessException(BusinessExceptionConstants.InvalidRequest);
			}
		}

		protected override void Execute(T requestParameter, R responseParameter)
		{
			var task = Task.Run(() =>
			{
				var balanceAudit = new List<SearchBalanceAudit>();

				// AuditType 1 reads the AMS audit and 2 the shadow audit; any other value leaves
				// the list empty, so the response gets no rows.
				switch (requestParameter.AuditType)
				{
					case 1:
					{
						balanceAudit = AMSBalanceAuditDBHelper.GetAMSBalanceAudit(requestParameter);
						break;
					}
					case 2:
					{
						balanceAudit = ShadowBalanceAuditDBHelper.GetShadowBalanceAudit(requestParameter);
						break;
					}
				}

				// Takes the total from the first row, but keeps any total already set on the
				// response.
				if (balanceAudit.Any() && responseParameter.TotalCount == 0)
				{
					responseParameter.TotalCount = balanceAudit.First().TotalCount;
				}

				responseParameter.BalanceAudit = balanceAudit;

				if (requestParameter.IsForExport)
				{
					CallGetAndSaveExportFile(requestParameter, responseParameter);
				}
			});

			// For an export the task is not awaited, so Success is set and Execute returns while
			// loading and file saving continue in the background.
			if (!requestParameter.IsForExport)
			{
				task.Wait();
			}

			responseParameter.Success = SuccessEnum.Success;
		}

		public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
		{
			var sb = new StringBuilder();

			if (requestParameter.IsForExport)
			{
				sb.AppendLine("Date,Merchant Name,Message");
				if (responseParameter.BalanceAudit != null && responseParameter.BalanceAudit.ToList().Count > 0)
				{
					foreach (var audit in responseParameter.BalanceAudit)
					{
						// A null CreateDate prints the default DateTime. Commas become "&" so each
						// line stays three columns, and blank fields print as "&".
						sb.AppendLine(string.Format("{0},{1},{2}",
							audit.CreateDate.GetValueOrDefault().ToString(),
							string.IsNullOrWhiteSpace(audit.MerchantName) ? "&" : audit.MerchantName.Replace("/", "").Replace(@"\", "").Replace(",", "&"),
							string.IsNullOrWhiteSpace(audit.AuditMessage) ? "&" : RC5DataEncryption.DecryptData(audit.AuditMessage).Replace("/", "").Replace(@"\", "").Replace(",", "&")));
					}
				}
			}

			return sb;
		}
	}
}
