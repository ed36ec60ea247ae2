/*
 * A static class with no members, so it cannot be instantiated.
 */
namespace Common.Message
{
    public static class Enumerator
    {
    }
}
