/*
 * Generic write contract for entity classes: single and batch insert and update, and delete by
 * key.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public interface IEFRepository<T> where T : class
    {
        void Insert(T obj);

        void InsertRange(ICollection<T> list);

        void Update(T obj);

        void UpdateRange(ICollection<T> list);

        void Delete(object id);
    }
}
