// Stands in for Enterprise Library Data's IRowMapper<TResult>: turns one row of a result into an object.
using System.Data;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public interface IRowMapper<TResult>
    {
        TResult MapRow(IDataRecord row);
    }
}
