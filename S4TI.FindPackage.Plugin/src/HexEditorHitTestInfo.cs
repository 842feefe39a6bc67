namespace FindPackage
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Descripes the information that is retrieved using the HitTest
	/// function of the HexBox.
	/// </summary>
	internal sealed class HexEditorHitTestInfo
	{
		/// <summary>
		/// Initializes a new instance of the HexBoxHitTestInformation class.
		/// </summary>
		/// <param name="location">The point of the HitTest.</param>
		/// <param name="columnIndex">The index of the position at the HitTest point.</param>
		/// <param name="rowIndex">The index of the position at the HitTest point.</param>
		/// <param name="position">The char position at the HitTest point.</param>
		/// <param name="activeWorkSpace">The active work space where the HitTest belongs to.</param>
		internal HexEditorHitTestInfo(Point location, int columnIndex, int rowIndex, int position, HexEditorActiveWorkSpace activeWorkSpace)
		{
			// Fields are stored as given with no range checks, so a Position of -1 or negative
			// indexes pass through unchanged to callers.
			this.location = location;
			this.position = position;
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
			this.activeWorkSpace = activeWorkSpace;
		}

		/// <summary>
		/// Each field is written only by the constructor, so an instance never changes after it is
		/// built.
		/// </summary>
		private Point location;
		/// <summary>
		/// Gets the HitTest location.
		/// </summary>
		public Point Location
		{
			get
			{
				return this.location;
			}
		}

		/// <summary>
		/// Callers should test for -1 before using this as an index into the data.
		/// </summary>
		private int position;
		/// <summary>
		/// Gets the char position at the HitTest point, otherwise -1.
		/// </summary>
		public int Position
		{
			get
			{
				return this.position;
			}
		}

		private int columnIndex;
		/// <summary>
		/// Get the column index of the position at the HitTest point.
		/// </summary>
		public int ColumnIndex
		{
			get
			{
				return this.columnIndex;
			}
		}

		private int rowIndex;
		/// <summary>
		/// Get the row index of the position at the HitTest point.
		/// </summary>
		public int RowIndex
		{
			get
			{
				return this.rowIndex;
			}
		}

		private HexEditorActiveWorkSpace activeWorkSpace;
		/// <summary>
		/// Gets the active work space where the HitTest belongs to.
		/// </summary>
		public HexEditorActiveWorkSpace ActiveWorkSpace
		{
			get
			{
				return this.activeWorkSpace;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current 
		/// <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			// Uses the backing field for the work space, so the text always names the enum member
			// held; the other parts go through the public getters.
			return this.GetType().Name +
				", Position: " + this.Position +
				", Column: " + this.ColumnIndex +
				", Row: " + this.RowIndex +
				", EditField: " + this.activeWorkSpace.ToString();
		}
	}
}
