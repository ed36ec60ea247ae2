/*
 * Loads one channel by id through the solranex_ChannelSelect procedure and returns the single
 * object DataAccessDapper maps from the result.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;


namespace SOLRANEX.DBHelper
{
    public class ChannelDBHelper
    {
        /// <summary>
        /// Get Channel by Id
        /// </summary>
        /// <param name="channelId">The Id.</param>
        /// <returns>Common.DbPropertyLayer.Channel</returns>
        public static Channel GetChannel(long channelId)
        {
            var p = new DynamicParameters();
            // The parameter is named @ChannelId, not @Id as in the other helpers, and must match
            // the procedure.
            p.Add("@ChannelId", channelId);


            var retrievedResult = DataAccessDapper.SelectSingleObject<Channel>(true
                                                                        , Procedures.solranex_ChannelSelect.ToString()
                                                                        , p);

            return retrievedResult;
        }

    }
}
