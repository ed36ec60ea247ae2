/*
 * Declares the RolesEnum enumeration, which defines no named values.
 */
namespace Common.Constants
{
    public enum RolesEnum
    {
    }
}
