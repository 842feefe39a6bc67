/*
 * Provides a search-style filter input control, plus a small wrapper that pairs a tray or save
 * item with its file name. FilterBox wraps an inner TextBox and relays text, autocomplete and
 * casing to it. Typing restarts a timer, and once the text stays unchanged long enough it raises
 * TextTick with the text from the previous tick. The filter buttons raise events to the host. When
 * the host answers FiltersChooseClicked with file names, the box turns read-only, shows a summary
 * of the names, and ticks stop until the text is cleared, the filters are removed or a later
 * choose resumes them. _backColor records only explicitly set colors, so designer serialization
 * and the enabled or read-only colors stay consistent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Sims4.UserData;
using Sims4.UserData.Progress;

namespace Sims4TrayImporter.Dialogs.Controls {
	/// <summary>
	/// Holds either a TrayItem or a SaveItem, with Type telling which constructor ran; the other
	/// item property stays null. FileName is copied from the item at construction.
	/// </summary>
	internal class ItemContainer {
		public ItemContainer(TrayItem trayItem) {
			Type = ItemContainerType.TrayItem;
			TrayItem = trayItem;
			FileName = trayItem.FileName;
		}

		public ItemContainer(SaveItem saveItem) {
			Type = ItemContainerType.SaveItem;
			SaveItem = saveItem;
			FileName = saveItem.FileName;
		}

		public ItemContainerType Type { get; }
		public TrayItem TrayItem { get; }
		public SaveItem SaveItem { get; }
		public String FileName { get; }
	}


	#region FilterBox
	#region class FilterBox : UserControl
	[DefaultProperty("Text")]
	[DefaultEvent(nameof(TextChanged))]
	internal class FilterBox : UserControl {
		#region (static) _defaultSize
		private static Size _defaultSize = new Size(200, 22);
		#endregion

		#region fields
		FilterBoxButtonsLocation _buttonsLocation;
		Boolean _hasFilters;
		Boolean _isInitialized;
		/// <summary>
		/// Null means no explicit back color was set, and the enabled or read-only state color
		/// applies instead.
		/// </summary>
		Color? _backColor;
		/// <summary>
		/// Cached and reused for every TextTick; only OldValue is rewritten, so handlers should not
		/// keep the instance.
		/// </summary>
		TextTickEventArgs _textTickEventArgs;

		Boolean _showFilterButtons = true;
		Boolean _showRemoveFiltersButton = true;

		/// <summary>
		/// Set by every text change so that the next timer tick is skipped. With the default 300 ms
		/// interval, text typed at t=0 is skipped at 300 ms and raised at 600 ms.
		/// </summary>
		Boolean _STATE_resetTick;
		Boolean _STATE_stopTick;
		/// <summary>
		/// Gate that keeps programmatic text changes (clear, remove, file summary) from starting or
		/// completing a tick.
		/// </summary>
		Boolean _STATE_canTick;
		/// <summary>
		/// Text as of the last raised TextTick, handed out as OldValue on the next one.
		/// </summary>
		String _STATE_prevText = "";
		#endregion

		#region  .ctor
		public FilterBox() {
			InitializeComponent();

			toolTip1.SetToolTip(btnChooseFiters, StringsLocale.Cmd_FiltersEdit);
			toolTip1.SetToolTip(btnRemoveFilters, StringsLocale.Cmd_FiltersRemove);
			toolTip1.SetToolTip(btnClear, StringsLocale.Cmd_Clear);

			// Ticks and _isInitialized are enabled only after InitializeComponent, so text changes
			// made while building the child controls never start the timer.
			_STATE_canTick = true;

			_isInitialized = true;

			lbPlaceholder.Text = StringsLocale.Placeholder_AddFilters;

			lbFilters.Text = StringsLocale.Filters;

			StyleHelper.SetStyle(lbFilters, ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}
		#endregion

		#region Overrides << controls layout >>
		protected override Size DefaultSize {
			get { return _defaultSize; }
		}

		[DefaultValue(true)]
		public override Boolean AutoSize {
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		#region BackColor
		[DefaultValue(typeof(Color), "Window")]
		public override Color BackColor {
			get { return base.BackColor; }
			set {
				// While _backColor is null, every assignment passes this check, even one equal to
				// the current color.
				if (((_backColor == null) || (_backColor.Value != value))) {
					// Assignments made during InitializeComponent are applied but not remembered,
					// so the designer default still counts as unset.
					if (_isInitialized) {
						_backColor = value;
					}

					base.BackColor = value;
				}
			}
		}
		#endregion

		[DefaultValue(BorderStyle.FixedSingle)]
		public new BorderStyle BorderStyle {
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		#region false
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new AutoSizeMode AutoSizeMode {
			get { return base.AutoSizeMode; }
			set { base.AutoSizeMode = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Boolean AutoScroll {
			get { return base.AutoScroll; }
			set { base.AutoScroll = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Size AutoScrollMargin {
			get { return base.AutoScrollMargin; }
			set { base.AutoScrollMargin = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Size AutoScrollMinSize {
			get { return base.AutoScrollMinSize; }
			set { base.AutoScrollMinSize = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Padding Padding {
			get { return base.Padding; }
			set { base.Padding = value; }
		}
		#endregion

		#endregion

		#region textBox
		/// <summary>
		/// Relays to the inner text box, like the other properties in this region.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Localizable(true)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AutoCompleteStringCollection AutoCompleteCustomSource {
			get => textBox.AutoCompleteCustomSource;
			set => textBox.AutoCompleteCustomSource = value;
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue(AutoCompleteSource.None)]
		public new AutoCompleteSource AutoCompleteSource {
			get => textBox.AutoCompleteSource;
			set => textBox.AutoCompleteSource = value;
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue(AutoCompleteMode.None)]
		public new AutoCompleteMode AutoCompleteMode {
			get => textBox.AutoCompleteMode;
			set => textBox.AutoCompleteMode = value;
		}

		[Category("Behavior")]
		[DefaultValue(CharacterCasing.Normal)]
		public new CharacterCasing CharacterCasing {
			get => textBox.CharacterCasing;
			set => textBox.CharacterCasing = value;
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override String Text {
			// Setting this runs textBox_TextChanged, which raises this control's TextChanged and
			// may start the tick timer.
			get => textBox.Text;
			set => textBox.Text = value;
		}

		[Browsable(false)]
		public Int32 TextLength {
			get => textBox.TextLength;
		}

		[Browsable(false)]
		public Boolean IsReadOnly {
			get => textBox.ReadOnly;
		}
		#endregion

		#region Buttons

		[Category("Appearance")]
		[DefaultValue(0)]
		public FilterBoxButtonsLocation ButtonsLocation {
			get => _buttonsLocation;
			set {
				// The move helpers shift controls by a relative amount, so they must run only on
				// an actual change of side.
				if (_buttonsLocation != value) {
					_buttonsLocation = value;

					if (value == FilterBoxButtonsLocation.Near) {
						MoveButtonsNear();
					} else {
						MoveButtonsFar();
					}
				}
			}
		}


		[Category("Appearance")]
		[DefaultValue(true)]
		public Boolean ShowRemoveFiltersButton {
			get => _showRemoveFiltersButton;
			set {
				if (_showRemoveFiltersButton != value) {
					btnRemoveFilters.Visible = _showRemoveFiltersButton = value;
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(true)]
		public Boolean ShowFilterButtons {
			get => filtersPanel.Visible;
			set {
				if (_showFilterButtons != value) {
					filtersPanel.Visible = 
						_showFilterButtons = value;
				}
			}
		}

		/// <summary>
		/// Read-only views of the inner buttons' enabled state for the host.
		/// </summary>
		public Boolean IsClearButtonEnabled => btnClear.Enabled;

		public Boolean IsChooseFiltersButtonEnabled => btnChooseFiters.Enabled;

		public Boolean IsRemoveFiltersButtonEnabled => btnRemoveFilters.Enabled;

		[Category("Behavior")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Boolean HasFilters {
			get => _hasFilters;
			set {
				if (_hasFilters != value) {
					_hasFilters = value;
					// Setting true enables the remove button, but setting false leaves it as it
					// is; only btnRemoveFilters_Click disables it.
					if (value && btnRemoveFilters.Enabled != value) {
						btnRemoveFilters.Enabled = true;
					}
				}
			}
		}


		/// <summary>
		/// Moves the button panel to the left edge. For example, with btnsPanel 114 wide, the
		/// search icon goes from Left 3 to 117. Re-adding btnClear makes it the last child, so the
		/// flow panel places it after the filters.
		/// </summary>
		void MoveButtonsNear() {
			SuspendLayout();

			var delta = btnsPanel.Width;

			pictureBox.Left += delta;
			textBox.Left += delta;
			lbPlaceholder.Left += delta;

			btnsPanel.SuspendLayout();
			btnsPanel.Dock = DockStyle.Left;
			btnsPanel.Controls.Remove(btnClear);
			btnsPanel.Controls.Add(btnClear);
			btnsPanel.ResumeLayout();

			ResumeLayout();
		}

		/// <summary>
		/// Reverses MoveButtonsNear: shifts the left-side controls back by the panel width, docks
		/// it right and re-adds filtersPanel so the order becomes clear button, then filters.
		/// </summary>
		void MoveButtonsFar() {
			SuspendLayout();

			var delta = btnsPanel.Width;

			pictureBox.Left -= delta;
			textBox.Left -= delta;
			lbPlaceholder.Left -= delta;

			btnsPanel.SuspendLayout();
			btnsPanel.Dock = DockStyle.Right;
			btnsPanel.Controls.Remove(filtersPanel);
			btnsPanel.Controls.Add(filtersPanel);
			btnsPanel.ResumeLayout();

			ResumeLayout();
		}
		#endregion

		#region TextTickInterval
		[Category("Behavior")]
		[DefaultValue(300)]
		public Int32 TextTickInterval {
			// Because the first tick after a change is skipped, TextTick comes roughly twice this
			// interval after the last keystroke.
			get => timer1.Interval;
			set => timer1.Interval = value;
		}
		#endregion

		#region BackColor
		/// <summary>
		/// Window when enabled and editable, Control when disabled or showing a read-only file
		/// summary.
		/// </summary>
		private Color GetStateBackColor() {
			return ((Enabled) && (!IsReadOnly))
				? SystemColors.Window
				: SystemColors.Control;
		}

		/// <summary>
		/// An explicit color is written by the designer only when it differs from the color the
		/// current state would give anyway.
		/// </summary>
		public new Boolean ShouldSerializeBackColor() {
			return (_backColor != null) && (_backColor.Value != GetStateBackColor());
		}

		public override void ResetBackColor() {
			_backColor = null;

			base.BackColor = GetStateBackColor();
		}

		protected override void OnBackColorChanged(EventArgs e) {
			// Keeps the borderless inner text box the same color as the frame.
			textBox.BackColor = BackColor;

			base.OnBackColorChanged(e);
		}

		protected override void OnEnabledChanged(EventArgs e) {
			// Goes through base.BackColor so that the state color is not recorded in _backColor as
			// an explicit choice.
			base.BackColor = GetStateBackColor();

			base.OnEnabledChanged(e);
		}
		#endregion

		#region FilterBox: event handlers
		void textBox_Enter(Object sender, EventArgs e) {
			lbPlaceholder.Visible = false;
		}

		void textBox_Leave(Object sender, EventArgs e) {
			lbPlaceholder.Visible = (textBox.TextLength == 0);
		}

		void btnClear_Click(Object sender, EventArgs e) {
			// Blocks ticks so that the TextChanged raised by textBox.Clear cannot start the timer.
			_STATE_canTick = false;

			timer1.Stop();

			textBox.Clear();
			toolTip1.SetToolTip(textBox, null);
			btnClear.Enabled = false;
			lbPlaceholder.Visible = true;
			_STATE_prevText = "";

			if (textBox.ReadOnly) {
				textBox.ReadOnly = false;

				base.BackColor = GetStateBackColor();
			}

			OnFilterTextClearClicked(EventArgs.Empty);

			textBox.Focus();

			_STATE_canTick = true;
		}

		void btnChooseFilters_Click(Object sender, EventArgs e) {
			// Ticks stay blocked until OnFiltersChooseClicked reads the host's answer and decides
			// whether to resume them.
			_STATE_canTick = false;
			timer1.Stop();

			OnFiltersChooseClicked(new FilterBoxChooseFiltersClickedEventArgs());
		}

		void btnRemoveFilters_Click(Object sender, EventArgs e) {
			_STATE_canTick = false;
			timer1.Stop();

			textBox.Clear();
			toolTip1.SetToolTip(textBox, null);
			btnClear.Enabled = false;
			lbPlaceholder.Visible = true;
			_STATE_prevText = "";

			// Focus moves off the remove button before it is disabled below.
			ActiveControl = btnChooseFiters;

			// Writes the field directly, because the HasFilters setter never disables the button.
			btnRemoveFilters.Enabled = 
				_hasFilters = false;
			if (textBox.ReadOnly) {
				textBox.ReadOnly = false;
				// NOTE: triggers OnBackColorChanged
				base.BackColor = GetStateBackColor();
			}
			OnFiltersRemoveClicked();

			_STATE_canTick = true;
		}

		/// <summary>
		/// Each change stops the timer and marks the next tick to be skipped, then restarts the
		/// timer only when ticks are allowed, the box is editable and TextTick has subscribers.
		/// </summary>
		void textBox_TextChanged(Object sender, EventArgs e) {
			_STATE_resetTick = true;
			timer1.Stop();

			btnClear.Enabled = (textBox.TextLength > 0);
			lbPlaceholder.Visible = ((textBox.TextLength == 0) && (!textBox.Focused));

			// Raises this control's TextChanged, since the public event forwards to the base
			// event.
			OnTextChanged(e);

			if ((_isInitialized)
			&& (_STATE_canTick)
			&& (!textBox.ReadOnly)
			&& (TextTick != null)
			) {
				timer1.Start();
			}
		}

		void pictureBox_Click(Object sender, EventArgs e) {
			textBox.Focus();
		}

		void timer1_Tick(Object sender, EventArgs e) {
			// Skips the first tick after a change and leaves the timer running, so the event fires
			// one interval later if no new change arrives.
			if (_STATE_resetTick) {
				_STATE_resetTick = false;
				return;
			}

			timer1.Stop();

			if (!_STATE_canTick) {
				return;
			}

			// OldValue is the text at the previous raised tick, then the current text is stored
			// for the next one.
			OnTextTick(EnsureTextTickEventArgs(_STATE_prevText));
			_STATE_prevText = textBox.Text;
		}
		#endregion

		#region TextTickEventArgs
		TextTickEventArgs EnsureTextTickEventArgs(String oldValue) {
			if (_textTickEventArgs == null) {
				_textTickEventArgs = new TextTickEventArgs();
			}
			_textTickEventArgs.OldValue = oldValue ?? "";

			return _textTickEventArgs;
		}
		#endregion

		#region Events

		#region FilterBox.FilterTextClearClicked
		public event EventHandler FilterTextClearClicked;

		protected void OnFilterTextClearClicked(EventArgs e) {
			FilterTextClearClicked?.Invoke(this, e);
		}
		#endregion

		#region FilterBox.FiltersChooseClicked
		public event EventHandler<FilterBoxChooseFiltersClickedEventArgs> FiltersChooseClicked;

		protected void OnFiltersChooseClicked(FilterBoxChooseFiltersClickedEventArgs e) {
			FiltersChooseClicked?.Invoke(this, e);

			// The host declined the dialog, so the text box keeps its contents and typing may
			// start ticks again.
			if (e.Cancel) {
				// resume TextTick
				_STATE_canTick = true;
				return;
			}

			// Files were chosen: the box becomes read-only and shows a summary. Ticks stay
			// disabled, so assigning the summary text below does not raise TextTick.
			if (e.HasFiles) {
				textBox.ReadOnly = true;

				// Switches to the read-only state color only when no explicit back color is set;
				// an explicit one is kept.
				if (!_backColor.HasValue) {
					// NOTE: триггерит OnBackColorChanged
					var backColor = GetStateBackColor();
					base.BackColor = backColor;
					textBox.BackColor = backColor;
				}

				BuildDisplayString(e.Filenames,
					out String textBoxTextValue,
					out String tooltipValue);

				textBox.Text = textBoxTextValue;
				toolTip1.SetToolTip(textBox, tooltipValue);
				_STATE_prevText = "";

				// disable TextTick
				_STATE_canTick = false;
			} else {
				// resume TextTick
				_STATE_canTick = true;
			}

			// This can only turn the filter state on; a false HasFilters leaves the current state
			// unchanged.
			if (e.HasFilters) {
				btnRemoveFilters.Enabled = 
					_hasFilters = true;
			}
		}
		#endregion

		#region FilterBox.FiltersRemoveClicked
		public event EventHandler FiltersRemoveClicked;

		protected void OnFiltersRemoveClicked() {
			FiltersRemoveClicked?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region FilterBox.TextChanged
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public new event EventHandler TextChanged {
			add => base.TextChanged += value;
			remove => base.TextChanged -= value;
		}
		#endregion

		#region FilterBox.TextTick
		public event EventHandler<TextTickEventArgs> TextTick;

		protected void OnTextTick(TextTickEventArgs e) {
			TextTick?.Invoke(this, e);
		}
		#endregion

		#endregion

		#region building display string

		/// <summary>
		/// Builds "(" + the formatted file count + ")=&gt;{name;name;...}" from bare file names,
		/// stopping before any separator or name that would exceed MaxLength minus 1 for "}" (or
		/// minus 4 for "...}"). At most 50 names are considered. With 60 files, the display ends in
		/// "...}" and the tooltip lists 50 names, one per line, followed by "...".
		/// </summary>
		void BuildDisplayString(String[] filenames, out String displayText, out String tooltip) {
			const Int32 MAX_SINGLE_LINE_NAMES_VISIBLE = 50;

			var fnames = filenames
				.Select(k => Path.GetFileName(k))
				.ToArray();
			var fileslen = fnames.Length;

			var maximums = Math.Min(fileslen, MAX_SINGLE_LINE_NAMES_VISIBLE);
			var maxdisplength = textBox.MaxLength - ((fileslen <= MAX_SINGLE_LINE_NAMES_VISIBLE) ? 1 : 4);

			var sb = new System.Text.StringBuilder(16 * maximums + 32);

			// files selected prefix
			var prefix = (fileslen > 1) ? StringsLocale.n_files : StringsLocale.n_file;

			sb.Append('(').Append(String.Format(prefix, fileslen)).Append(")=>{");
			var j = 0; while (j < maximums) {
				if (j > 0) {
					// check total length before adding sep:
					if (sb.Length + 1 > maxdisplength)
						break;

					sb.Append(';');
				}

				// check total length before adding name:
				if (sb.Length + fnames[j].Length > maxdisplength)
					break;
				sb.Append(fnames[j++]);
			} // while

			if (fileslen > MAX_SINGLE_LINE_NAMES_VISIBLE) {
				// indicate hidden
				sb.Append("...");
			}
			sb.Append('}');

			displayText = sb.ToString();

			var nl = Environment.NewLine;
			tooltip = String.Format(prefix, fileslen) + ": " + nl + String.Join(nl, fnames, 0, maximums) + ((fileslen <= MAX_SINGLE_LINE_NAMES_VISIBLE) ? "" : nl + "...");
		}
		#endregion

		/// <summary>
		/// Unlike the clear button, this does not stop the timer, unblock ticks or raise
		/// FilterTextClearClicked; the normal TextChanged path runs.
		/// </summary>
		public void Clear() {
			textBox.Clear();
		}

		public override void ResetText() {
			textBox.ResetText();
		}


		/// <summary>
		/// The panel's own color is saved in Tag while it is disabled and shown as ControlDark,
		/// then restored when it is enabled again.
		/// </summary>
		void filtersPanel_EnabledChanged(Object sender, EventArgs e) {
			if (filtersPanel.Enabled) {
				if (filtersPanel.Tag != null) {
					filtersPanel.BackColor = (Color)filtersPanel.Tag;
				}
			} else {
				filtersPanel.Tag = filtersPanel.BackColor;
				filtersPanel.BackColor = SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// lbFilters is created disabled; this handler draws its text with the label's own
		/// ForeColor and BackColor, which do not depend on Enabled.
		/// </summary>
		void lbFilters_Paint(Object sender, PaintEventArgs e) {
			TextRenderer.DrawText(e.Graphics, lbFilters.Text, lbFilters.Font, lbFilters.ClientRectangle, lbFilters.ForeColor, lbFilters.BackColor, TextFormatFlags.Default);
		}

		#region Component Designer generated code
		private IContainer components;
		private Label lbPlaceholder;
		private TextBox textBox;
		private PictureBox pictureBox;
		private Button btnClear;
		private Button btnChooseFiters;
		private System.Windows.Forms.Timer timer1;
		private ToolTip toolTip1;
		private Button btnRemoveFilters;
		private FlowLayoutPanel filtersPanel;
		private Label lbFilters;
		private FlowLayoutPanel btnsPanel;

		/// <summary>
		/// components owns the timer and the tooltip, so disposing it disposes them too.
		/// </summary>
		protected override void Dispose(Boolean disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
			lbPlaceholder = new Label();
			textBox = new TextBox();
			timer1 = new System.Windows.Forms.Timer(components);
			toolTip1 = new ToolTip(components);
			btnRemoveFilters = new Button();
			btnChooseFiters = new Button();
			btnClear = new Button();
			pictureBox = new PictureBox();
			filtersPanel = new FlowLayoutPanel();
			lbFilters = new Label();
			btnsPanel = new FlowLayoutPanel();
			((ISupportInitialize)pictureBox).BeginInit();
			filtersPanel.SuspendLayout();
			btnsPanel.SuspendLayout();
			SuspendLayout();
			// 
			// lbPlaceholder
			// 
			lbPlaceholder.AutoSize = true;
			lbPlaceholder.Enabled = false;
			lbPlaceholder.Location = new Point(20, 4);
			lbPlaceholder.Name = "lbPlaceholder";
			lbPlaceholder.Size = new Size(64, 13);
			lbPlaceholder.TabIndex = 0;
			lbPlaceholder.Text = "<add filters>";
			// 
			// textBox
			// 
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBox.BorderStyle = BorderStyle.None;
			textBox.Location = new Point(23, 4);
			textBox.Name = "textBox";
			textBox.Size = new Size(200, 13);
			textBox.TabIndex = 0;
			textBox.TextChanged += new EventHandler(textBox_TextChanged);
			textBox.Enter += new EventHandler(textBox_Enter);
			textBox.Leave += new EventHandler(textBox_Leave);
			// 
			// timer1
			// 
			timer1.Interval = 300;
			timer1.Tick += new EventHandler(timer1_Tick);
			// 
			// btnRemoveFilters
			// 
			btnRemoveFilters.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnRemoveFilters.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnRemoveFilters.Cursor = Cursors.Default;
			btnRemoveFilters.Enabled = false;
			btnRemoveFilters.Image = Properties.Resources.DeleteFilter_16x;
			btnRemoveFilters.Location = new Point(66, 0);
			btnRemoveFilters.Margin = new Padding(1, 0, 0, 0);
			btnRemoveFilters.Name = "btnRemoveFilters";
			btnRemoveFilters.Size = new Size(22, 22);
			btnRemoveFilters.TabIndex = 2;
			btnRemoveFilters.UseVisualStyleBackColor = true;
			btnRemoveFilters.Click += new EventHandler(btnRemoveFilters_Click);
			// 
			// btnChooseFiters
			// 
			btnChooseFiters.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnChooseFiters.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnChooseFiters.Cursor = Cursors.Default;
			btnChooseFiters.Image = Properties.Resources.EditFilter_16x;
			btnChooseFiters.Location = new Point(43, 0);
			btnChooseFiters.Margin = new Padding(1, 0, 0, 0);
			btnChooseFiters.Name = "btnChooseFiters";
			btnChooseFiters.Size = new Size(22, 22);
			btnChooseFiters.TabIndex = 1;
			btnChooseFiters.UseVisualStyleBackColor = true;
			btnChooseFiters.Click += new EventHandler(btnChooseFilters_Click);
			// 
			// btnClear
			// 
			btnClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClear.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnClear.Cursor = Cursors.Default;
			btnClear.Enabled = false;
			btnClear.Image = Properties.Resources.Close_RedNoHalo_16x;
			btnClear.Location = new Point(2, 0);
			btnClear.Margin = new Padding(2, 0, 2, 0);
			btnClear.Name = "btnClear";
			btnClear.Size = new Size(22, 22);
			btnClear.TabIndex = 0;
			btnClear.UseVisualStyleBackColor = true;
			btnClear.Click += new EventHandler(btnClear_Click);
			// 
			// pictureBox
			// 
			pictureBox.Image = Properties.Resources.Search_glyph71GrayNoHalo_16x;
			pictureBox.Location = new Point(3, 3);
			pictureBox.Name = "pictureBox";
			pictureBox.Size = new Size(16, 16);
			pictureBox.TabIndex = 5;
			pictureBox.TabStop = false;
			pictureBox.Click += new EventHandler(pictureBox_Click);
			// 
			// filtersPanel
			// 
			filtersPanel.AutoSize = true;
			filtersPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			filtersPanel.BackColor = Color.DodgerBlue;
			filtersPanel.Controls.Add(lbFilters);
			filtersPanel.Controls.Add(btnChooseFiters);
			filtersPanel.Controls.Add(btnRemoveFilters);
			filtersPanel.Cursor = Cursors.Default;
			filtersPanel.ForeColor = Color.White;
			filtersPanel.Location = new Point(26, 0);
			filtersPanel.Margin = new Padding(0);
			filtersPanel.Name = "filtersPanel";
			filtersPanel.Size = new Size(88, 22);
			filtersPanel.TabIndex = 1;
			filtersPanel.WrapContents = false;
			filtersPanel.EnabledChanged += new EventHandler(filtersPanel_EnabledChanged);
			// 
			// lbFilters
			// 
			lbFilters.Anchor = AnchorStyles.Left;
			lbFilters.AutoSize = true;
			lbFilters.Enabled = false;
			lbFilters.Location = new Point(6, 4);
			lbFilters.Margin = new Padding(6, 0, 2, 0);
			lbFilters.Name = "lbFilters";
			lbFilters.Size = new Size(34, 13);
			lbFilters.TabIndex = 0;
			lbFilters.Text = "Filters";
			lbFilters.Paint += new PaintEventHandler(lbFilters_Paint);
			// 
			// btnsPanel
			// 
			btnsPanel.AutoSize = true;
			btnsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnsPanel.Controls.Add(btnClear);
			btnsPanel.Controls.Add(filtersPanel);
			btnsPanel.Dock = DockStyle.Right;
			btnsPanel.Location = new Point(227, 0);
			btnsPanel.Margin = new Padding(0);
			btnsPanel.Name = "btnsPanel";
			btnsPanel.Size = new Size(114, 22);
			btnsPanel.TabIndex = 1;
			btnsPanel.WrapContents = false;
			// 
			// FilterBox
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = SystemColors.Window;
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(btnsPanel);
			Controls.Add(lbPlaceholder);
			Controls.Add(textBox);
			Controls.Add(pictureBox);
			Cursor = Cursors.IBeam;
			Name = "FilterBox";
			Size = new Size(341, 22);
			((ISupportInitialize)pictureBox).EndInit();
			filtersPanel.ResumeLayout(false);
			filtersPanel.PerformLayout();
			btnsPanel.ResumeLayout(false);
			btnsPanel.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
	#endregion

	#region class FilterBoxChooseFiltersClickedEventArgs : EventArgs
	/// <summary>
	/// Filled in by FiltersChooseClicked handlers. Cancel keeps the box unchanged, Filenames
	/// supplies the summary, and HasFilters turns on the remove button.
	/// </summary>
	internal class FilterBoxChooseFiltersClickedEventArgs : EventArgs {
		#region  .ctor
		internal FilterBoxChooseFiltersClickedEventArgs() {
		}
		#endregion

		public Boolean Cancel { get; set; }
		public String[] Filenames { get; set; }
		/// <summary>
		/// True only for a non-null, non-empty array; a null or empty array counts as "no files".
		/// </summary>
		public Boolean HasFiles => ((Filenames != null) && (Filenames.Length > 0));
		public Boolean HasFilters { get; set; }
	}
	#endregion

	#region class TextTickEventArgs : EventArgs
	internal class TextTickEventArgs : EventArgs {
		/// <summary>
		/// Empty on the first tick and after clear, remove or a file choice, because
		/// _STATE_prevText is reset to "" in those cases.
		/// </summary>
		public String OldValue { get; internal set; }
	}
	#endregion
	#endregion
}
