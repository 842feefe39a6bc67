namespace FindPackage
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Descripes a result from a HexBox find.
	/// </summary>
	internal sealed class HexBoxFindResult
	{
		private IList<Find> result;

		/// <summary>
		/// The list is wrapped, not copied, so later changes to the caller's list still show
		/// through Result.
		/// </summary>
		internal HexBoxFindResult(List<Find> list)
		{
			result = new ReadOnlyCollection<Find>(list);
		}
		internal HexBoxFindResult()
		{
			result = new ReadOnlyCollection<Find>(new List<Find>());
		}

		public int Count
		{
			get
			{
				return result.Count;
			}
		}

		public IList<Find> Result
		{
			get
			{
				return result;
			}
		}

		/// <summary>
		/// Gets if the result was successfully.
		/// </summary>
		public bool Success
		{
			get
			{
				// An empty result, including one from the parameterless constructor, reports
				// failure.
				return (result.Count > 0);
			}
		}

		/// <summary>
		/// Descripes the information of a single find.
		/// </summary>
		public sealed class Find
		{
			private int start;
			private int end;

			internal Find(int start, int end)
			{
				this.start = start;
				this.end = end;
			}

			public int Start
			{
				get
				{
					return start;
				}
			}

			public int End
			{
				get
				{
					return end;
				}
			}

			public int Length
			{
				get
				{
					// End is taken as exclusive: a find with start 4 and end 10 has length 6.
					// Nothing checks that end is not before start.
					return (end - start);
				}
			}
		}
	}
}
