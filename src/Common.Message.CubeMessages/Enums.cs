/*
 * Values are positional from Manual 0 to FallbackMagnetic 4, so reordering the members changes
 * them.
 */
namespace Common.Message.CubeMessages
{
    public enum TransactionEntryMode
    {
        Manual, 
        Magnetic, 
        Chip, 
        UnKnown, 
        FallbackMagnetic
    }
}
