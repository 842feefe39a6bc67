/*
 * Holds a generic array together with start, end and length values, all exposed read-only.
 */
using System;

namespace Sims4.UserData
{
    public class ArraySlice<T>
    {
        public T[] Array { get; }
        public int Start { get; }
        public int End { get; }
        public int Length { get; }

        public ArraySlice() {

        }
    }
}
