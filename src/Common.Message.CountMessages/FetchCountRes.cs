/*
 * Returns the result as a single EntityCount record, without data-contract attributes.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using Framework.Definitions.Transform;

namespace Common.Message.CountMessages
{
    public class FetchCountRes : TransformResponseBase
    {
        public EntityCount EntityCount { get; set; }
    }
}
