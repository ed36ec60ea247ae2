/*
 * Checks ApprovalPipelineDBHelper and ApplicationVersionsDBHelper against real rows. Pipelines are
 * inserted waiting with status 1, and the helpers receive their ids as a one-column DataTable. The
 * test then reads the stored status back with SQL.
 */
using System.Data;
using Common.Constants;
using SOLRANEX.DBHelper;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The rules of the data layer that the jobs rest on, through the DBHelpers as the jobs call them.</summary>
    public class DataLayerTests
    {
        public DataLayerTests()
        {
            TestServer.Start();
        }

        private static long NewWaitingPipeline()
        {
            return Scalar<long>("INSERT INTO ApprovalPipelines (MakerId, CreationDate, BankId, Status, ActionType, OperationType) VALUES (1, NOW(3), 1, 1, 1, 2); SELECT LAST_INSERT_ID();");
        }

        /// <summary>
        /// Builds the id list in the shape the helpers take: one long column named ID, one row per
        /// id.
        /// </summary>
        private static DataTable Ids(params long[] ids)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(long));
            foreach (var id in ids)
                table.Rows.Add(id);
            return table;
        }

        [Fact]
        public void AListOfIdsReachesExactlyThoseRows()
        {
            long first = NewWaitingPipeline(), second = NewWaitingPipeline(), other = NewWaitingPipeline();

            // Approving first and second must leave other at status 1. The waiting check is true
            // once the list holds any pipeline not waiting, as first is, and false for other
            // alone.
            ApprovalPipelineDBHelper.UpdateApprovalPipelineStatus(Ids(first, second), (int)PipelineStatus.Approved);

            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM ApprovalPipelines WHERE Id IN (@first, @second) AND Status = 2", new { first, second }));
            Assert.Equal(1, Scalar<int>("SELECT Status FROM ApprovalPipelines WHERE Id = @other", new { other }));
            Assert.True(ApprovalPipelineDBHelper.IsApprovalPipelineNotWaiting(Ids(first, other)));
            Assert.False(ApprovalPipelineDBHelper.IsApprovalPipelineNotWaiting(Ids(other)));
        }

        [Fact]
        public void AMissingRowComesBackAsNull()
        {
            // int.MaxValue serves as an id that no row has.
            Assert.Null(ApplicationVersionsDBHelper.GetApplicationVersion(int.MaxValue));
            Assert.Null(ApprovalPipelineDBHelper.GetApprovalPipeline(int.MaxValue, 1));
        }
    }
}
