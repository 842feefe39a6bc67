/*
 * Turns a single-line WinForms TextBox into an editor for a hexadecimal number with an optional
 * "x" or "0x" prefix. Input arrives on three paths that all enforce the same prefix and length
 * rules: typed keys (OnKeyPress, with TestHexPrefix and IsValidChar), Delete and Backspace
 * (OverrideSelection), and paste, cut or clear messages (WndProc, then WmPaste, ParseText and
 * InsertText). Each path reads the live Text and selection, recomputes the prefix length through
 * GetPrefixLength, and may change the selection before the base control applies the edit.
 * OnTextChanged is the last guard: it trims any text that grew past the limit. A tooltip shows the
 * full value when it is wider than the box.
 */
namespace FindPackage
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;

	[DefaultProperty("Value")]
	internal class HexTextBox : TextBox
	{
		public HexTextBox()
		{
			// Goes through the overriding property below, so the control does its own casing and
			// the base casing stays Normal; typed and pasted letters become lower case by default.
			CharacterCasing = CharacterCasing.Lower;
			// The base limit allows two extra characters so a "0x" prefix fits on top of the digit
			// count held in maxLength.
			base.MaxLength = maxLength + 2;
		}

		/// <summary>
		/// A bit flag inside the state field. With the initial state this bit is set, so letters
		/// a–f and x are accepted as input.
		/// </summary>
		private static readonly int STATE_hexadecimal = 32;

		#region Public Properties

		/// <summary>
		/// Holds the casing that is wanted. The setter below keeps the base TextBox at Normal, and
		/// OnKeyPress and ParseText apply this value themselves.
		/// </summary>
		private CharacterCasing characterCasing;
		[DefaultValue(typeof(CharacterCasing), "Normal")]
		public CharacterCasing CharacterCasing
		{
			get
			{
				return characterCasing;
			}
			set
			{
				if (characterCasing != value)
				{
					characterCasing = value;
					if (((base.CharacterCasing)) != CharacterCasing.Normal)
					{
						base.CharacterCasing = CharacterCasing.Normal;
					}
				}
			}
		}

		[DefaultValue(0)]
		[Category("Behavior")]
		public virtual int MinLength
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		
		/// <summary>
		/// Counts digits only, not the prefix. For example, MaxLength = 8 sets the base limit to
		/// 10, which leaves room for "0x" plus 8 digits.
		/// </summary>
		private int maxLength = 16;
		[DefaultValue(16)]
		public override int MaxLength
		{
			get
			{
				return maxLength;
			}
			set
			{
				// Zero falls back to the default of 16 digits instead of meaning unlimited.
				if (value == 0)
				{
					value = 16;
				}

				if (maxLength != value)
				{
					maxLength = value;
					base.MaxLength = value + 2;
				}
			}
		}

		// Show or hide tip for text.
		private bool _showToolTip = true;
		[DefaultValue(true)]
		[Category("Behavior")]
		public bool ShowToolTip
		{
			get
			{
				return _showToolTip;
			}
			set
			{
				if (value != _showToolTip)
				{
					_showToolTip = value;
					if (value)
					{
						if (toolTip == null)
						{
							toolTip = new ToolTip();
						}
					}
					else
					{
						if (toolTip != null)
						{
							toolTip.Dispose();
							toolTip = null;
						}
					}
				}
			}
		}
		#endregion

		#region Hidden base class properties
		/// <summary>
		/// Data-binding alias for Text, so a designer can bind the hex string under a neutral name.
		/// </summary>
		[Bindable(true)]
		[DefaultValue("")]
		[Localizable(false)]
		[Category("Appearance")]
		public string Value
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		[Localizable(false)]
		[Bindable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}
		/// <summary>
		/// The members in this group are hidden from the designer and IntelliSense. Most return a
		/// fixed value and ignore writes, which keeps the box single-line with no autocomplete or
		/// password masking. Only Multiline is an override; the others hide the base member, so
		/// they take effect only when the control is used through a HexTextBox reference.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AcceptsTab
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteStringCollection AutoCompleteCustomSource
		{
			get
			{
				return base.AutoCompleteCustomSource;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteMode AutoCompleteMode
		{
			get
			{
				return AutoCompleteMode.None;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteSource AutoCompleteSource
		{
			get
			{
				return AutoCompleteSource.None;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] Lines
		{
			get
			{
				return base.Lines;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Multiline
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public char PasswordChar
		{
			get
			{
				return base.PasswordChar;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseSystemPasswordChar
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WordWrap
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		#endregion

		/// <summary>
		/// True only when every bit in the mask is set in state.
		/// </summary>
		bool GetState(int state)
		{
			return ((this.state & state) == (state));
		}

		void SetState(int state, bool value)
		{
			if (value)
			{
				this.state |= state;
			}
			else
			{
				this.state &= ~state;
			}
		}

		int state = STATE_hexadecimal;

		int minLength = 16;

		/// <summary>
		/// Decides for each typed character whether it is inserted, rewritten (case, or X to x),
		/// turned into a prefix paste, or rejected with a beep. Valid hex input is handled first
		/// and always returns before the code that handles other characters.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if (IsValidChar(e.KeyChar))
			{
				// TestHexPrefix can move the caret or select one character so that the key
				// overwrites a prefix character instead of being inserted in front of it.
				if (!TestHexPrefix(e.KeyChar))
				{
					e.Handled = true;
					Standards.MessageBeep(0);
					return;
				}

				if (e.KeyChar == 'X')
				{
					e.KeyChar = 'x';
				}

				// Digits and hex letters take this branch; x is handled in the else branch below.
				if (e.KeyChar != 'x')
				{
					char sChar = e.KeyChar;
					if (CharacterCasing == CharacterCasing.Upper)
					{
						if (sChar >= 'a' || sChar <= 'f')
						{
							e.KeyChar = Char.ToUpperInvariant(sChar);
						}
					}
					else
					{
						if (sChar >= 'A' || sChar <= 'F')
						{
							e.KeyChar = Char.ToLowerInvariant(sChar);
						}
					}

					if (maxLength > 0)
					{
						int prefixLength = GetPrefixLength();

						int start = SelectionStart;
						int length = SelectionLength;
						int end = start + length;

						// The selection lies inside the prefix. Unless the key is a single '0'
						// typed over the first character, the keystroke replaces prefix characters
						// and is only blocked when the result would exceed maxLength.
						if (prefixLength > 0 && start < prefixLength && end <= prefixLength && length > 0)
						{
							if (sChar != '0' || start != 0 || length != 1)
							{
								if (TextLength - length + 1 > maxLength)
								{
									e.Handled = true;
								}
								return;
							}
						}

						// When the box is full and nothing is selected, a caret inside the digits
						// selects the next character so the key overwrites it (overtype). A caret
						// at the end rejects the key, and a caret inside the prefix is left to the
						// base control.
						if (TextLength >= GetMaxLength() && SelectionLength == 0)
						{
							if (SelectionStart >= prefixLength)
							{
								if (SelectionStart < Text.Length)
								{
									SelectionLength = 1;
								}
								else
								{
									e.Handled = true;
								}
							}
							else
							{
								if (SelectionStart < prefixLength)
								{
									return;
								}
								else
								{
									e.Handled = true;
								}
							}
						}
					}
				}
				else
				{
					// Typing x at the start inserts the whole "0x" prefix through Paste instead of
					// a bare x. While the flag is set, OnTextChanged does not trim the text.
					if (e.KeyChar == 'x' && SelectionStart == 0)
					{
						Flag_justInsertedPrefix = true;

						e.Handled = true;
						Paste("0x");
					}
				}
				return;
			}

			// Decimal and group separators of the current culture are swallowed without a beep, so
			// a user typing "1,000" or "1.5" just loses those characters.
			NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
			string numberDecimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string numberGroupSeparator = numberFormatInfo.NumberGroupSeparator;
			string text = e.KeyChar.ToString();
			if (text.Equals(numberDecimalSeparator) || text.Equals(numberGroupSeparator))
			{
				e.Handled = true;
				return;
			}
			// Backspace first widens the selection over the whole prefix when the caret is in or
			// right after it. The base control then deletes the prefix as one unit.
			if (e.KeyChar == '\b')
			{
				OverrideSelection();
				return;
			}
			// A leading minus sign is accepted only when the hexadecimal bit is cleared, only at
			// position 0, and only if the unselected text has no minus sign yet.
			if (!GetState(STATE_hexadecimal))
			{
				string negativeSign = numberFormatInfo.NegativeSign;
				if (text.Equals(negativeSign) && SelectionStart == 0 && GetTextWithoutSelection().IndexOf(negativeSign) == -1)
				{
					return;
				}
			}
			// Keys pressed with Ctrl or Alt pass through to the base control unchanged, for
			// example clipboard shortcuts.
			if ((ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
			{
				return;
			}
			e.Handled = true;
			Standards.MessageBeep(0);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Plain Delete uses the right-hand rule, which leaves a caret directly after the
			// prefix alone. Shift+Delete, like cut, also pulls that caret back over the prefix.
			if (e.KeyCode == Keys.Delete)
			{
				OverrideSelection((e.Modifiers & Keys.Shift) == 0);
			}
			base.OnKeyDown(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Re-entrancy guard: assigning Text below raises this handler again, and that nested
			// call must return at once.
			if (Flag_fixText)
			{
				return;
			}
			if (!Flag_justInsertedPrefix)
			{
				// Keeps the rightmost characters. For example, with maxLength 16 and an 18-digit
				// text with no prefix, Substring(2) drops the first two digits.
				if (TextLength > GetMaxLength())
				{
					Flag_fixText = true;
					Text = Text.Substring(TextLength - GetMaxLength());
					Flag_fixText = false;
				}
			}

			// Because the nested call has already returned, TextChanged is raised once for the
			// outer change, after any trimming.
			if (!Flag_fixText)
			{
				base.OnTextChanged(e);
			}

			if (_showToolTip && toolTip != null && toolTip.Active)
			{
				toolTip.SetToolTip((Control)this, Text);
			}
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// The mouse is captured only when the measured text is wider than the client area.
			// Capture lets OnMouseMove notice when the pointer leaves so the capture can be
			// released.
			if (_showToolTip && TextLength > 0)
			{
				using (Graphics g = CreateGraphics())
				{
					Rectangle clientRectangle = ClientRectangle;
					Size one = TextRenderer.MeasureText(g, Text, Font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.NoPadding);
					var textSize = one.Width;
					var clientRectangleWidth = clientRectangle.Width;
					if (textSize > clientRectangleWidth)
					{
						Capture = true;
						if (toolTip == null)
						{
							toolTip = new ToolTip();
						}
						// Shows the tooltip just under the box, at the control's height, for 5000
						// ms.
						toolTip.Show(Text, this, new Point(-3, Height), 5000);
					}
					else
					{
						if (toolTip != null)
						{
							toolTip.RemoveAll();
							toolTip.Hide(this);
						}
					}
				}
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (_showToolTip)
			{
				// Capture is released before the base handler runs, and the tooltip is hidden
				// after it.
				Capture = false;
				base.OnMouseLeave(e);
				if (toolTip != null)
				{
					toolTip.Hide(this);
				}
			}
			else
			{
				base.OnMouseLeave(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (_showToolTip)
			{
				if (Capture)
				{
					// While the mouse is captured, moves are still reported outside the control; a
					// point beyond the bounds ends the capture.
					if (e.X < 0 || e.Y < 0 || e.X > Width || e.Y > Height)
					{
						Capture = false;
					}
				}
			}
			base.OnMouseMove(e);
		}

		private ToolTip toolTip;

		#region Windows Messages

		/// <summary>
		/// Win32 clipboard message IDs. The range check in WndProc spans these values, and any ID
		/// in between that matches none of the branches goes straight to the base.
		/// </summary>
		const int WM_CUT = 768;
		const int WM_PASTE = 770;
		const int WM_CLEAR = 771;

		protected override void WndProc(ref Message m)
		{
			if (m.Msg >= WM_CUT && m.Msg <= WM_CLEAR)
			{
				if (m.Msg == WM_PASTE)
				{
					// When the clipboard holds text, the paste is done through WmPaste, and the
					// message is not passed on because WmPaste returns false on both of its paths.
					// Other clipboard content goes to the base control.
					if (Clipboard.ContainsText() && !WmPaste())
					{
						return;
					}
				}
				else if (m.Msg == WM_CUT)
				{
					// Cut and clear first widen the selection over the prefix, the same way
					// Backspace does.
					OverrideSelection();
				}
				else if (m.Msg == WM_CLEAR)
				{
					OverrideSelection();
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Flag_fixText guards OnTextChanged while it trims text. Flag_justInsertedPrefix turns off
		/// that trimming once x has been expanded to "0x". Flag_internalPasting is true only while
		/// Paste(string) runs.
		/// </summary>
		private bool Flag_fixText = false;
		private bool Flag_justInsertedPrefix = false;
		private bool Flag_internalPasting = false;

		/// <summary>
		/// Reduces the clipboard text to the allowed characters with ParseText, then places it
		/// through InsertText, which applies the prefix and length limits.
		/// </summary>
		private bool WmPaste()
		{
			string text = ParseText(Clipboard.GetText());
			if (text == null)
			{
				return false;
			}
			InsertText(text);
			return false;
		}

		/// <summary>
		/// A start, end and length triple kept consistent by its setters. Start and End are clamped
		/// to zero or above, End is never left below Start, and setting Length moves End.
		/// </summary>
		class TextRange
		{
			private int kStart;
			private int kEnd;
			private int kLength;

			public TextRange(int start, int length)
			{
				kStart = start;
				kEnd = (start + length);
				kLength = length;
			}

			public int Start
			{
				get
				{
					return kStart;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kStart)
					{
						kStart = value;
						if (kEnd < kStart)
						{
							kEnd = kStart;
						}
						kLength = (kEnd - kStart);
					}
				}
			}

			public int End
			{
				get
				{
					return kEnd;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kEnd)
					{
						kEnd = value;
						if (kEnd < kStart)
						{
							kEnd = kStart;
						}
						kLength = (kEnd - kStart);
					}
				}
			}

			public int Length
			{
				get
				{
					return kLength;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kLength)
					{
						kLength = value;
						kEnd = (kStart + value);
					}
				}
			}

			public void Move(int count)
			{
				kStart += count;
				if (kStart < 0)
				{
					kStart = 0;
				}
				kEnd += count;
				if (kEnd < kStart)
				{
					kEnd = kStart;
				}
				kLength += (kEnd - kStart);
			}

			public void MoveTo(int start)
			{
				if (start < 0)
				{
					start = 0;
				}
				kStart = start;
				kEnd = (start + kLength);
			}

			/// <summary>
			/// Clamps the range into [min, max]. The start is pulled into the interval, an end past
			/// max is cut back to max, and the length is recomputed from both.
			/// </summary>
			public void Constrains(int max)
			{
				Constrains(0, max);
			}

			public void Constrains(int min, int max)
			{
				if (min < 0)
				{
					min = 0;
				}
				if (max < min)
				{
					max = min;
				}
				if (kStart < min)
				{
					kStart = min;
				}
				if (kStart > max)
				{
					kStart = max;
				}
				if (kEnd > max)
				{
					kEnd = max;
				}
				kLength = (kEnd - kStart);
			}

			public void Select(int start, int length)
			{
				if (start < 0)
				{
					start = 0;
				}
				if (length < 0)
				{
					length = 0;
				}
				kStart = start;
				kLength = length;
				kEnd = (start + length);
			}

			/// <summary>
			/// Returns the part of the text covered by the range, cut off at the end of the text.
			/// For "abcd" with start 2 and length 5 the result is "cd". A start beyond the text, or
			/// a null text, gives an empty string.
			/// </summary>
			public string GetText(string text)
			{
				if (text != null && text.Length >= kStart)
				{
					return text.Substring(kStart, Math.Min(text.Length - kStart, kLength));
				}
				else
				{
					return string.Empty;
				}
			}
		}

		class Standards
		{
			public struct POINTSTRUCT
			{
				public POINTSTRUCT(int x, int y)
				{
					this.x = x;
					this.y = y;
				}

				public int x;

				public int y;
			}

			[DllImport("user32.dll", EntryPoint = "WindowFromPoint", CharSet = CharSet.Auto, ExactSpelling = true)]
			static extern IntPtr _WindowFromPoint(POINTSTRUCT pt);

			/// <summary>
			/// Packs the coordinates into the POINTSTRUCT layout that the native WindowFromPoint
			/// call expects.
			/// </summary>
			public static IntPtr WindowFromPoint(int x, int y)
			{
				return _WindowFromPoint(new POINTSTRUCT(x, y));
			}
			[DllImport("user32.dll", EntryPoint = "MessageBeep", CharSet = CharSet.Auto, ExactSpelling = true)]
			static extern bool _MessageBeep(int type);

			// user32 exists only on Windows: elsewhere there is no beep.
			public static bool MessageBeep(int type) => Environment.OSVersion.Platform == PlatformID.Win32NT && _MessageBeep(type);
		}

		/// <summary>
		/// A copy of a text box's selection that can be edited freely. Read loads it from the
		/// control and Write pushes it back with Select.
		/// </summary>
		class SelectionRange
		{

			private int kStart;
			private int kEnd;
			private int kLength;

			public SelectionRange(TextBoxBase textBox)
			{
				if (textBox == null)
				{
					throw new ArgumentNullException("textBox");
				}

				TextBox = textBox;

				Read();
			}

			public TextBoxBase TextBox
			{
				get;
			}


			public int Start
			{
				get
				{
					return kStart;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kStart)
					{
						kStart = value;
						if (kEnd < kStart)
						{
							kEnd = kStart;
						}
						kLength = (kEnd - kStart);
					}
				}
			}

			public int End
			{
				get
				{
					return kEnd;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kEnd)
					{
						kEnd = value;
						if (kEnd < kStart)
						{
							kEnd = kStart;
						}
						kLength = (kEnd - kStart);
					}
				}
			}

			public int Length
			{
				get
				{
					return kLength;
				}
				set
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value != kLength)
					{
						kLength = value;
						kEnd = (kStart + value);
					}
				}
			}

			public string GetText()
			{
				return TextBox.Text.Substring(kStart, kLength);
			}

			public string GetTextWithoutSelection()
			{
				if (TextBox.TextLength > 0 && Length > 0)
				{
					string text = TextBox.Text;
					return text.Substring(0, Start) + text.Substring(End);
				}
				else
				{
					return TextBox.Text;
				}
			}

			/// <summary>
			/// Converts start and length into the start and end that SelectLR takes; pass write =
			/// true to apply the result to the control at once.
			/// </summary>
			public void Select(int start, int length, bool write = false)
			{
				SelectLR(start, start + length, write);
			}

			/// <summary>
			/// Negative inputs become 0, and an end before the start collapses to an empty
			/// selection at the start.
			/// </summary>
			public void SelectLR(int start, int end, bool write = false)
			{
				if (start < 0)
				{
					start = 0;
				}

				kStart = start;

				if (end < 0)
				{
					end = 0;
				}

				kEnd = (end < start ? start : end);
				kLength = kEnd - kStart;

				if (write)
				{
					Write();
				}
			}

			public void Offset(int value)
			{
				kStart += value;
				if (kStart < 0)
				{
					kStart = 0;
				}

				kEnd += value;
				if (kEnd < 0)
				{
					kEnd = 0;
				}

				kLength = kEnd - kStart;
			}

			public bool Contains(int position)
			{
				if (kLength > 0)
				{
					return (position == kStart);
				}
				else
				{
					return (position >= kStart && position < kEnd);
				}
			}

			public void Read()
			{
				kStart = TextBox.SelectionStart;
				kLength = TextBox.SelectionLength;
				kEnd = kStart + kLength;
			}

			public void Write()
			{
				TextBox.Select(kStart, (kEnd - kStart));
			}
		}
		#endregion

		/// <summary>
		/// Places already-filtered text over the current selection so that neither the prefix nor
		/// the digit limit is broken. Its return value is always false.
		/// </summary>
		private bool InsertText(string s)
		{
			int newTextPrefixLength = GetPrefixLength(s);

			int currentTextPrefixLength = GetPrefixLength();

			// pasteRange marks the part of s that will be inserted; selection marks the part of
			// the box that will be replaced.
			TextRange pasteRange = new TextRange(0, s.Length);
			TextRange selection = new TextRange(SelectionStart, SelectionLength);
			// With no selection the paste grows the text, so existing digits may have to be
			// overwritten to stay within maxLength.
			bool contentsResized = (selection.Length == 0);

			// A selection that starts inside the prefix is adjusted. A caret inside the prefix
			// moves to just after it, a selection that runs past the prefix keeps only its digit
			// part, and a selection that stays inside the prefix grows to cover the whole prefix.
			if (selection.Start < currentTextPrefixLength)
			{
				bool moveStart;
				if (selection.End <= currentTextPrefixLength)
				{
					moveStart = (selection.Length == 0);
				}
				else
				{
					moveStart = true;
				}

				if (moveStart)
				{
					selection.Start = currentTextPrefixLength;
				}
				else
				{
					selection.Select(0, currentTextPrefixLength);
				}
			}

			// When exactly the prefix is selected and the pasted text has its own prefix, the
			// existing prefix is kept and only the pasted digits are inserted after it.
			if (currentTextPrefixLength > 0 && selection.Start == 0 && selection.Length == currentTextPrefixLength)
			{
				if (newTextPrefixLength > 0)
				{
					selection.Start = currentTextPrefixLength;
					pasteRange.Start = newTextPrefixLength;
					contentsResized = false;
				}
			}
			else
			{
				if (newTextPrefixLength > 0 && currentTextPrefixLength > 0)
				{
					pasteRange.Start = newTextPrefixLength;
				}
			}

			// A pasted prefix is kept when there is no prefix yet only if it goes in at position
			// 0; anywhere else only its digits are used.
			if (newTextPrefixLength > 0 && currentTextPrefixLength == 0)
			{
				if (selection.Start > 0)
				{
					pasteRange.Start = newTextPrefixLength;
				}
			}

			// Caps the pasted text at maxLength digits plus its own prefix.
			int end = Math.Min(s.Length, maxLength + newTextPrefixLength);

			pasteRange.Constrains(end);
			selection.Constrains(TextLength);

			if (selection.Length == TextLength)
			{
				Paste(pasteRange.GetText(s));
			}
			else
			{
				if (contentsResized)
				{
					// Inserting a prefixed text at position 0 of an unprefixed box: the prefix is
					// left out while measuring room for digits, then Start is set back to 0, which
					// adds the prefix onto the length again.
					bool zeroLengthSelectionWithPrefix = (newTextPrefixLength > 0 && currentTextPrefixLength == 0 && selection.Start == 0);

					if (zeroLengthSelectionWithPrefix)
					{
						pasteRange.Start = newTextPrefixLength;
					}

					// Measures how much of the paste fits between the caret and the limit.
					TextRange cr = new TextRange(selection.Start, pasteRange.Length);

					cr.Constrains(maxLength + currentTextPrefixLength);

					pasteRange.Length = cr.Length;

					if (zeroLengthSelectionWithPrefix)
					{
						pasteRange.Start = 0;
					}

					pasteRange.Constrains(end);

					// Example: maxLength 16, no prefix, 10 digits, caret at 4, 8 digits pasted. cr
					// becomes (12, 6) and ends at 18, so 18 - 16 = 2 existing digits are selected
					// and overwritten, and the result has 16 digits.
					cr.Select(selection.Start + pasteRange.Length, (TextLength - selection.Start));

					selection.Length = cr.End - (maxLength + currentTextPrefixLength);

					selection.Constrains(TextLength);

					Select(selection.Start, selection.Length);

					Paste(pasteRange.GetText(s));
				}
				else
				{
					if (pasteRange.Length == 0)
					{
						if (selection.Length > 0)
						{
							Select(selection.Start, selection.Length);
							Paste(string.Empty);
						}
					}
					else
					{
						// Room left after the selection is removed. Example: maxLength 16, "0x"
						// plus 12 digits (14 chars) and 3 digits selected gives 16 - (14 - 2 - 3)
						// = 7, so at most 7 pasted digits are used.
						int rangeEnd = maxLength - (TextLength - currentTextPrefixLength - selection.Length);

						if (rangeEnd < 0)
						{
							rangeEnd = 0;
						}

						if (pasteRange.Length > rangeEnd)
						{
							pasteRange.Length = rangeEnd;
						}

						Select(selection.Start, selection.Length);

						Paste(pasteRange.GetText(s));
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Sets Flag_internalPasting only while base.Paste runs, so code reacting during that call
		/// can tell an insertion made by this class.
		/// </summary>
		public void Paste(string text)
		{
			Flag_internalPasting = true;
			base.Paste(text);
			Flag_internalPasting = false;
		}

		private bool IsValidChar(char keyChar)
		{
			// Char.IsDigit is true for any Unicode decimal digit, not only 0–9.
			if (Char.IsDigit(keyChar))
			{
				return true;
			}

			if (GetState(STATE_hexadecimal))
			{
				if ((keyChar >= 'a' && keyChar <= 'f') || (keyChar >= 'A' && keyChar <= 'F'))
				{
					return true;
				}

				if (keyChar == 'x' || keyChar == 'X')
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns false to reject a key typed at or inside the prefix. It may also move the caret
		/// or select one character so that an allowed key overwrites instead of inserting.
		/// </summary>
		private bool TestHexPrefix(char keyChar)
		{
			int prefixLength = GetPrefixLength();

			if (prefixLength > 0 && SelectionStart < 2)
			{
				if (SelectionStart == prefixLength - 1)
				{
					if (SelectionLength == 0)
					{
						if (prefixLength == 1)
						{
							if (keyChar == '0')
							{
								return true;
							}
						}
						else
						{
							// Prefix "0x" with the caret between 0 and x: a key other than x jumps
							// past the prefix. An x is compared with the character under the caret
							// below, and if it matches, that x is selected and overtyped.
							if (prefixLength > 1 && keyChar != 'x')
							{
								SelectionStart += 1;
								return true;
							}
						}

						// Prefix "x" with the caret at 0: only '0' (which builds "0x") or a
						// matching x is accepted.
						if (TextLength > 0 && Char.ToLowerInvariant(keyChar) != Char.ToLowerInvariant(Text[SelectionStart]))
						{
							return false;
						}

						SelectionLength = 1;
					}
				}
				else
				{
					// Caret at position 0 before a two-character prefix: a digit or letter other
					// than 0 or x selects the first digit after the prefix and replaces it. A key
					// that matches the first character is overtyped.
					if (SelectionStart == 0 && SelectionLength < prefixLength)
					{
						if (TextLength > 0 && Char.ToLowerInvariant(keyChar) != Char.ToLowerInvariant(Text[SelectionStart]))
						{
							if (keyChar != '0' && keyChar != 'x' && keyChar != 'X' && SelectionLength == 0)
							{
								Select(prefixLength, 1);
								return true;
							}

							return false;
						}
						else if (SelectionLength == 0)
						{
							SelectionLength = 1;
						}
					}
				}
			}

			// x is only allowed when there is no prefix yet, either at the start or directly after
			// a leading '0'. Once a prefix exists, x at or past its end is rejected.
			if (keyChar == 'x' || keyChar == 'X')
			{
				if (GetPrefixLength() == 0)
				{
					var currentTextValue = Text;
					if (string.IsNullOrEmpty(currentTextValue) || SelectionStart == 0)
					{
						return true;
					}
					else if (currentTextValue.Length > 0 && currentTextValue[0] == '0' && SelectionStart == 1)
					{
						return true;
					}
				}

				if (SelectionStart >= prefixLength)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// If a prefix exists and the selection begins inside it, the selection is stretched to
		/// start at 0 and cover at least the whole prefix. Example: in "0x1f", Backspace with the
		/// caret at 2 selects "0x" and deletes it, leaving "1f", while Delete at 2 removes the '1'.
		/// Returns true when the selection was changed.
		/// </summary>
		private bool OverrideSelection(bool right = false)
		{
			int prefixLength = GetPrefixLength();

			if (prefixLength > 0)
			{
				SelectionRange ts = new SelectionRange(this);

				if (right)
				{
					if (ts.Start < prefixLength)
					{
						ts.SelectLR(0, Math.Max(ts.End, prefixLength), true);
						return true;
					}
				}
				else
				{
					if (ts.Start < prefixLength || (ts.Start == prefixLength && ts.Length == 0))
					{
						ts.SelectLR(0, Math.Max(ts.End, prefixLength), true);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Used by the minus-sign check in OnKeyPress to see the text as it would be once the
		/// selection is replaced.
		/// </summary>
		private string GetTextWithoutSelection()
		{
			if (TextLength > 0 && SelectionLength > 0)
			{
				return Text.Substring(0, SelectionStart) + Text.Substring(SelectionStart + SelectionLength);
			}
			else
			{
				return Text;
			}
		}

		/// <summary>
		/// Filters clipboard text down to accepted characters, stopping at the first line break. An
		/// x is kept only as the start of a leading "0x" (a leading "x" becomes "0x"), and letters
		/// follow the casing setting. For example, " X1A\n22" becomes "0x1a" with lower casing.
		/// Returns null only for null input.
		/// </summary>
		private string ParseText(string text)
		{
			if (text != null)
			{
				StringBuilder sb = new StringBuilder(Math.Min(maxLength + 2, text.Length));

				for (int i = 0; i < text.Length; ++i)
				{
					char c = text[i];

					if (IsValidChar(c))
					{
						if (c == 'X')
						{
							c = 'x';
						}

						if (c == 'x')
						{
							if (sb.Length == 0)
							{
								sb.Append('0');
							}
							// After the step above, an x is appended only when the builder holds
							// exactly "0"; an x later in the text is dropped.
							if (sb.Length == 0 || (sb.Length == 1 && sb[0] == '0'))
							{
								sb.Append(c);
							}
						}
						else
						{
							if (CharacterCasing == CharacterCasing.Upper)
							{
								if (c >= 'a' || c <= 'f')
								{
									c = Char.ToUpperInvariant(c);
								}
							}
							else
							{
								if (c >= 'A' || c <= 'F')
								{
									c = Char.ToLowerInvariant(c);
								}
							}

							sb.Append(c);
						}
					}

					if (c == '\r' || c == '\n')
					{
						break;
					}
				}

				return sb.ToString();
			}

			return null;
		}

		/// <summary>
		/// Recognises only the lower-case forms "x" and "0x"; key handling and ParseText convert X
		/// to x first.
		/// </summary>
		private int GetPrefixLength()
		{
			if (TextLength > 0)
			{
				if (Text.StartsWith("x"))
				{
					return 1;
				}
				else if (Text.StartsWith("0x"))
				{
					return 2;
				}
			}

			return 0;
		}

		private int GetPrefixLength(string s)
		{
			if (s?.Length > 0)
			{
				if (s.StartsWith("x"))
				{
					return 1;
				}
				else if (s.StartsWith("0x"))
				{
					return 2;
				}
			}

			return 0;
		}

		private int GetMinLength()
		{
			return this.minLength + GetPrefixLength();
		}

		/// <summary>
		/// The live limit in characters: maxLength digits plus the length of the prefix now in the
		/// text. A maxLength of zero or less is returned unchanged.
		/// </summary>
		private int GetMaxLength()
		{
			if (this.maxLength > 0)
			{
				return (this.maxLength + GetPrefixLength());
			}
			else
			{
				return this.maxLength;
			}
		}

		private int GetMaxTextLength(string text)
		{
			if (this.maxLength > 0)
			{
				return (this.maxLength + GetPrefixLength(text));
			}
			else
			{
				return this.maxLength;
			}
		}
	}
}
