/*
 * Two transaction actions with explicit values: DR is zero and CR is one.
 */
namespace SOLRANEX.Utilities
{
    public enum TransactionAction
    {
        DR = 0,
        CR = 1
    };
}
