/*
 * Asks for a count of one CountEntities kind, passing bank, DigQR node, and optional merchant and
 * terminal type values; it has no data-contract attributes.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using Framework.Definitions.Transform;

namespace Common.Message.CountMessages
{
    public class FetchCountReq: TransformRequestBase
    {
        public CountEntities Entity { get; set; }
        public long BankId { get; set; }
        public int DigQRNodeId { get; set; }
        public int? merchantRefID { get; set; }
        public int? TerminalTypeId { get; set; }
    }
}
