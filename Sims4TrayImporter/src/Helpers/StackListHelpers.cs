using System;
using System.Collections.Generic;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// List and Stack helpers that treat the end of a List as the top of a stack.
    /// </summary>
    internal static class StackListHelpers
    {
        /// <summary>
        /// Obtém o último objeto da coleção.
        /// </summary>
        public static T Peek<T>(this List<T> list)
        {
            // An empty list yields default(T) and does not throw, so a null or zero result cannot
            // tell an empty list from a stored default.
            if (list.Count == 0)
                return default(T);

            return list[list.Count - 1];
        }

        /// <summary>
        /// Adiciona um objeto no final da coleção
        /// </summary>
        public static void Push<T>(this List<T> list, T item)
        {
            list.Add(item);
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this List<T> list, IEnumerable<T> items)
        {
            PushMany(list, items, false);
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this List<T> list, IEnumerable<T> items, bool reverse)
        {
            if (reverse)
            {
                int ini = list.Count;
                list.AddRange(items);
                // Reverses only the newly added range, so existing items keep their order and the
                // first of items ends on top.
                list.Reverse(ini, list.Count - ini);
            }
            else
                list.AddRange(items);
        }

        /// <summary>
        /// Obtém o último objeto da coleção e o remove da mesma.
        /// </summary>
        public static T Pop<T>(this List<T> list)
        {
            // The finally removes the item only after it has been read; on an empty list the read
            // throws and the RemoveAt in finally throws again.
            try
            {
                return list[list.Count - 1];
            }
            finally
            {
                list.RemoveAt(list.Count - 1);
            }
        }

        public static void TrimExcess<T>(this List<T> list)
        {
            // Shrinks capacity only when the list is more than 90% full, e.g. Capacity 100 and
            // Count 91 sets Capacity to 91.
            if (list.Count > (int)((double)list.Capacity * 0.9))
                list.Capacity = list.Count;
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this Stack<T> stack, IEnumerable<T> items)
        {
            PushMany(stack, items, false);
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this Stack<T> stack, IEnumerable<T> items, bool reverse)
        {
            if (reverse)
            {
                // Reversed pushing needs indexed access, so a plain enumerable is first copied
                // into a List.
                var array = items as T[];
                if (array != null)
                {
                    for (int i = array.Length - 1; i >= 0; i--)
                        stack.Push(array[i]);
                }
                else
                {
                    IList<T> list = items as IList<T> ?? new List<T>(items);
                    for (int i = list.Count - 1; i >= 0; i--)
                        stack.Push(list[i]);
                }
            }
            else
            {
                foreach (var item in items)
                    stack.Push(item);
            }
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this Stack<T> stack, IList<T> items, int startIndex, int count)
        {
            PushMany(stack, items, startIndex, count, false);
        }

        /// <summary>
        /// Adiciona vários objetos no final da coleção
        /// </summary>
        public static void PushMany<T>(this Stack<T> stack, IList<T> items, int startIndex, int count, bool reverse)
        {
            // A zero or negative count pushes nothing.
            if (count <= 0)
                return;

            int nLength;
            var array = items as T[];
            if (array != null)
                nLength = array.Length;
            else
                nLength = items.Count;

            // The end is clipped to the list length, so a count past the end pushes only the items
            // that exist; startIndex is not checked.
            if (startIndex + count < nLength)
                nLength = startIndex + count;

            if (reverse)
            {
                for (int i = nLength - 1; i >= startIndex; i--)
                    stack.Push(items[i]);
            }
            else
            {
                for (int i = startIndex; i < nLength; i++)
                {
                    stack.Push(items[i]);
                }
            }
        }

    }
}
