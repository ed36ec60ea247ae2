/*
 * Exposes SuccessEnum.Success as the compile-time constant OPERATION_SUCCESS.
 */
using Framework.Definitions;

namespace Framework.Manager
{
    public static class DefinitionManager
    {
        public const SuccessEnum OPERATION_SUCCESS = SuccessEnum.Success;
    }
}
