/*
 * Maps an action code to its description and an approved flag.
 */
namespace SOLRANEX.EntityDBHelper
{
    public class ActionCodeMada
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsApproved { get; set; }
    }
}
