/*
 * Contract for an operation that turns one request into one response.
 */
namespace Framework.Interfaces
{
    public interface IOperationsBase<T, R>
    {
        R ExecuteOperation(T request);
    }
}
