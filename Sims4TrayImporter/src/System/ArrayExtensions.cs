/*
 * String search helpers that return the position of the first (IndexOfAny) or last
 * (LastIndexOfAny) character that equals any of the given characters. Each one scans the string
 * character by character and returns -1 when nothing matches. The one-, two- and three-character
 * overloads take the characters as separate parameters, so no array is built. A null string throws
 * when Length is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Provides extension functionality to the <see cref="String"/> type.
	/// </summary>
	public static class ArrayExtensions
	{
		// index/last-index of operations
		public static int IndexOfAny(this String s, Char value0)
		{
			for (int i = 0; i < s.Length; i++)
				if (s[i] == value0)
					return i;
			// For example, "abcb".IndexOfAny('b', 'c') stops at index 1, because the earliest
			// position wins, not the order of the arguments.
			return -1;
		}

		public static int IndexOfAny(this String s, Char value0, Char value1)
		{
			for (int i = 0; i < s.Length; i++)
				if (s[i] == value0 || s[i] == value1)
					return i;
			return -1;
		}

		public static int IndexOfAny(this String s, Char value0, Char value1, Char value2)
		{
			for (int i = 0; i < s.Length; i++)
				if (s[i] == value0 || s[i] == value1 || s[i] == value2)
					return i;
			return -1;
		}

		/// <summary>
		/// String already has an instance IndexOfAny(char[]), and instance methods win over
		/// extensions, so s.IndexOfAny(array) calls the framework method; this overload is reached
		/// only through a static ArrayExtensions call.
		/// </summary>
		public static int IndexOfAny(this String s, Char[] values)
		{
			// A null or empty set returns -1 without scanning.
			if (values == null || values.Length == 0)
				return -1;
			for (int i = 0; i < s.Length; i++)
				for (int j = 0; j < values.Length; j++)
					if (s[i] == values[j])
						return i;
			return -1;
		}

		/// <summary>
		/// values is enumerated once by Any and again for every position in s, so a lazy sequence
		/// is re-run each time.
		/// </summary>
		public static int IndexOfAny(this String s, IEnumerable<Char> values)
		{
			if (values == null || !values.Any())
				return -1;
			for (int i = 0; i < s.Length; i++)
				foreach (Char v in values)
					if (s[i] == v)
						return i;
			return -1;
		}

		public static int LastIndexOfAny(this String s, Char value0)
		{
			// The scan runs from the end, so "abcb".LastIndexOfAny('b') gives 3; an empty string
			// skips the loop and returns -1.
			for (int i = s.Length - 1; i >= 0; i--)
				if (s[i] == value0)
					return i;
			return -1;
		}

		public static int LastIndexOfAny(this String s, Char value0, Char value1)
		{
			for (int i = s.Length - 1; i >= 0; i--)
				if (s[i] == value0 || s[i] == value1)
					return i;
			return -1;
		}

		public static int LastIndexOfAny(this String s, Char value0, Char value1, Char value2)
		{
			for (int i = s.Length - 1; i >= 0; i--)
				if (s[i] == value0 || s[i] == value1 || s[i] == value2)
					return i;
			return -1;
		}

		/// <summary>
		/// Like the forward array overload, this one is shadowed by the framework's instance
		/// LastIndexOfAny(char[]) when called as an extension.
		/// </summary>
		public static int LastIndexOfAny(this String s, Char[] values)
		{
			if (values == null || values.Length == 0)
				return -1;
			for (int i = s.Length - 1; i >= 0; i--)
				for (int j = 0; j < values.Length; j++)
					if (s[i] == values[j])
						return i;
			return -1;
		}

		public static int LastIndexOfAny(this String s, IEnumerable<Char> values)
		{
			if (values == null || !values.Any())
				return -1;
			for (int i = s.Length - 1; i >= 0; i--)
				foreach (Char v in values)
					if (s[i] == v)
						return i;
			return -1;
		}
	}
}
