/*
 * Turns a pair of delegates, one that advances and one that reads the current item, into a lazy
 * IEnumerable<T>. EnumeratorWrapper supplies the GetEnumerator, MoveNext and Current members that
 * foreach looks for by pattern, with no interface needed.
 */
using System.Collections.Generic;

namespace SOLRANEX.Data
{
    public static class DataReaderExtension
    {
        private static IEnumerable<T> BuildEnumerable<T>(System.Func<bool> moveNext, System.Func<T> current)
        {
            foreach (var item in new EnumeratorWrapper<T>(moveNext, current))
                yield return item;
        }

        public class EnumeratorWrapper<T>
        {
            private readonly System.Func<bool> moveNext;
            private readonly System.Func<T> current;

            public EnumeratorWrapper(System.Func<bool> moveNext, System.Func<T> current)
            {
                this.moveNext = moveNext;
                this.current = current;
            }

            /// <summary>
            /// Returns itself, so each foreach drives the same delegates and keeps no cursor of its
            /// own.
            /// </summary>
            public EnumeratorWrapper<T> GetEnumerator()
            {
                return this;
            }

            public bool MoveNext()
            {
                return moveNext();
            }

            public T Current
            {
                get { return current(); }
            }
        }
    }
}
