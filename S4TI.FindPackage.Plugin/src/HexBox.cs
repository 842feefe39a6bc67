/*
 * Draws a byte stream as a scrollable hex view: a row-offset gutter, sixteen bytes per row shown
 * as eight two-byte hex groups, and a matching text column. The user can move a caret, select
 * ranges with keys or mouse drags, copy, search, and overwrite bytes by typing in the text pane.
 * Load keeps the stream, wraps it in an OverlayStreamWrapper and calls UpdateLayout, which
 * measures the font into cached pixel widths, heights and a row count. OnPaint, HitTest,
 * ScrollToCaret and InvalidateCaret all compute positions from those cached values, so they must
 * be rebuilt after any font or content change. Mouse and key handlers turn pixels or keys into
 * byte offsets and pass them to SelectCellInternal or Select, which update the shared selection
 * and caret fields and invalidate. Painting, searching, saving and text-pane typing go through the
 * wrapper, while Copy reads the underlying stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using static SeldaZa.Drawing.GraphicsPathUtils;

namespace FindPackage
{
    /// <summary>
    /// Derives from ScrollableControl so that AutoScrollMinSize, set from the measured content
    /// size, drives both scroll bars. AutoScrollPosition reads as negative offsets while scrolled,
    /// so every drawing formula adds it to content coordinates, and every assignment to it passes
    /// positive offsets back.
    /// </summary>
    class HexBox : ScrollableControl
    {
        #region Native

        /// <summary>
        /// Holds the few Win32 calls the control uses: character spacing during paint, and a window
        /// device context for drawing the themed border in the non-client area.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// Message number that WndProc routes to Wm_NCPaint, so the control draws its own
            /// border when visual styles are on.
            /// </summary>
            public const int WM_NCPAINT = 0x85;

            #region External Methods
            [DllImport("gdi32.dll", EntryPoint = "SetTextCharacterExtra", CharSet = CharSet.Auto)]
            private static extern int _SetTextCharacterExtra(IntPtr hdc, int nCharExtra);

            // gdi32 exists only on Windows: elsewhere the spacing is left as it is.
            public static int SetTextCharacterExtra(IntPtr hdc, int nCharExtra) => Environment.OSVersion.Platform == PlatformID.Win32NT ? _SetTextCharacterExtra(hdc, nCharExtra) : 0;

            #region User32
            [DllImport("user32.dll")]
            public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            /// <summary>
            /// Returns a device context for the whole window, border included, unlike the
            /// client-area Graphics given to OnPaint. Wm_NCPaint hands each one it gets back
            /// through ReleaseDC once the border is drawn.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(HandleRef hWnd);
            #endregion

            #endregion

            #region Utils
            public static int LOWORD(IntPtr n)
            {
                return LOWORD(n.ToInt32());
            }

            public static int LOWORD(int n)
            {
                return n & 0xffff;
            }

            #endregion
        }

        #endregion
        #region Captions

        /// <summary>
        /// Printed above the hex area. UpdateLayout also measures it to get rawRowWidth, so its
        /// characters fix the pixel width of one hex row: eight four-digit groups with a space
        /// between each pair of groups.
        /// </summary>
        private string rawColumnHeader = "0001 0203 0405 0607 0809 0A0B 0C0D 0E0F";
        /// <summary>
        /// Printed above the text pane, one hex digit per byte column. UpdateLayout measures it for
        /// textRowWidth, adding one pixel per character.
        /// </summary>
        private string textColumnHeader = "0123456789ABCDEF";

        /// <summary>
        /// Left margin in pixels before the row-offset gutter, part of rawColumnsPadding. Inside
        /// OnPaint's hex selection code a local variable of the same name hides this field.
        /// </summary>
        private int padding = 26;
        /// <summary>
        /// Gap in pixels between the right edge of the row-offset gutter and the first hex group;
        /// UpdateLayout adds it into rawColumnsPadding.
        /// </summary>
        private int spacing = 11;

        /// <summary>
        /// Shown by OnMouseClick on a right click, but only while the host has set neither
        /// ContextMenu nor ContextMenuStrip.
        /// </summary>
        private ContextMenuStrip defaultContextMenuStrip;
        private IContainer components;
        private ToolStripMenuItem miCut;
        private ToolStripMenuItem miCopy;
        private ToolStripMenuItem miPaste;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator miSeparator2;
        private ToolStripMenuItem miSelectAll;

        #endregion

        #region Fields

        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// One instance shared by every HexBox. DefaultFont creates it on first use, and it stays
        /// for the life of the process.
        /// </summary>
        private static Font defaultFont = null;
        /// <summary>
        /// Font set explicitly through the Font property. Null means the getters fall back to
        /// DefaultFont and its height.
        /// </summary>
        private Font font = null;

        /// <summary>
        /// Pixel metrics from here to textColumnsPadding are cached by UpdateLayout from measured
        /// text. Paint, hit testing and scrolling read the fields directly, so they hold zero until
        /// UpdateLayout first runs; only the two height fields also have lazy getters.
        /// </summary>
        private int headerHeight;
        /// <summary>
        /// Width of the text "00", one byte cell in the hex pane.
        /// </summary>
        private int rawColumnWidth;
        /// <summary>
        /// Width of the text "0000 ", one two-byte group plus its trailing space. Byte column c
        /// starts at rawColumnGroupWidth * (c / 2) + rawColumnWidth * (c % 2).
        /// </summary>
        private int rawColumnGroupWidth;
        /// <summary>
        /// X offset of the first hex group in content coordinates: rowHeaderWidth + padding +
        /// spacing.
        /// </summary>
        private int rawColumnsPadding;
        /// <summary>
        /// Width of the whole hex header string. Full-row backgrounds and selections in the hex
        /// pane use it.
        /// </summary>
        private int rawRowWidth;

        /// <summary>
        /// Width of "00" followed by as many zeros as the largest row offset needs digits. It sizes
        /// the gutter where "0x" labels are right-aligned.
        /// </summary>
        private int rowHeaderWidth;

        private int rowHeight;

        /// <summary>
        /// Hex width plus text width plus a 20-pixel gap. Hit testing and scroll sizing use it to
        /// find the right edge of the data.
        /// </summary>
        private int rowWidth;

        private int textRowWidth;
        /// <summary>
        /// Number of 16-byte rows, rounded up: 37 bytes give 3 rows. UpdateLayout sets it to 1
        /// while no stream is loaded.
        /// </summary>
        private int rowCount;
        /// <summary>
        /// Width of one text-pane cell: the measured width of "0" plus one pixel.
        /// </summary>
        private int textColumnWidth;

        /// <summary>
        /// X offset of the text pane: the hex start, plus the hex row width, plus 20 pixels.
        /// </summary>
        private int textColumnsPadding;

        private Color activeWorkspaceBackColor = SystemColors.Window;
        private Color activeWorkspaceForeColor = SystemColors.WindowText;
        /// <summary>
        /// Hex groups alternate colors. Groups 0, 2, 4 and 6 (bytes 0–1, 4–5, 8–9, 12–13) use the
        /// even color, and the other four use the odd color.
        /// </summary>
        private Color columnEvenForeColor = Color.Blue;
        private Color columnOddForeColor = Color.DarkBlue;
        private Color selectionColor = SystemColors.Highlight;
        private Color selectionInactiveColor = SystemColors.InactiveCaption;

        /// <summary>
        /// Brushes built lazily in OnPaint from the colors above. Each color setter disposes and
        /// nulls its brush so the next paint rebuilds it. The two selection brushes are created
        /// with alpha 128, so the text stays visible under a selection.
        /// </summary>
        private Brush brActiveWorkspaceBackColor;
        private Brush brActiveWorkspaceForeColor;
        private Brush brForeColor;
        private Brush brColumnEvenForeColor;
        private Brush brColumnOddForeColor;
        private Brush brSelectionColor;
        private Brush brSelectionInactiveColor;

        private HexEditorInsertMode insertMode = HexEditorInsertMode.Insert;

        /// <summary>
        /// selectionStart is the anchor and selectionEnd the moving end, which is also the caret.
        /// Both are byte boundaries from 0 to length. A selection covers the bytes from the lower
        /// value up to but not including the higher one, and selectionLength is their difference.
        /// </summary>
        private int selectionStart;
        private int selectionEnd;
        private int selectionLength;

        /// <summary>
        /// Caret cell. Select sets rowIndex to selectionEnd / 16 and columnIndex to selectionEnd %
        /// 16; SelectCellInternal takes them from its clamped arguments. A caret at offset 37 sits
        /// at row 2, column 5.
        /// </summary>
        private int columnIndex;
        private int rowIndex;
        /// <summary>
        /// Byte count taken when a stream is loaded. Every selection, hit-test result and caret
        /// position is clamped to at most this value.
        /// </summary>
        private int length;

        /// <summary>
        /// Blink timer. Each tick flips caretState and repaints the caret strip, and OnPaint draws
        /// the caret line only while showCaret is set and caretState is 0.
        /// </summary>
        private Timer animateCaretTimer;
        private bool showCaret;
        private byte caretState;
        /// <summary>
        /// Set by a left press inside a pane. Cleared on mouse up, on key down, on focus loss or
        /// when another press begins. While it is set, mouse moves and the scroll timer extend the
        /// selection.
        /// </summary>
        private bool mouseSelectionBegin;
        /// <summary>
        /// Press point of the current drag. Moves within one pixel of it are ignored. It is emptied
        /// after the first larger move, so later moves are no longer filtered.
        /// </summary>
        private Point mouseSelectionLocation;
        /// <summary>
        /// During a drag it ticks every 40 ms and hit-tests the live cursor, so the selection keeps
        /// growing and scrolling while the mouse is held still outside the grid.
        /// </summary>
        private Timer mouseSelectionScrollTimer;
        private bool autoByteSelection;
        private bool hideSelection;
        /// <summary>
        /// Pane that takes typed keys and shows the active selection color and the rounded caret
        /// frame. A mouse press sets it from the pane HitTest reports.
        /// </summary>
        private HexEditorActiveWorkSpace activeWorkSpace = HexEditorActiveWorkSpace.Binary;
        private int rowLen = 16;
        private bool readOnly;
        private bool shortcutsEnabled = true;

        private Stream stream;
        /// <summary>
        /// Created over the stream by each Load. Painting, Find, Save and text-pane typing read or
        /// write through it rather than through the stream itself.
        /// </summary>
        private OverlayStreamWrapper streamWrapper;
        private ToolStripMenuItem miCancel;
        private ToolStripSeparator miSeparator1;
        private VisualStyleRenderer borderRenderer;
        private int zoomFactor = 1;

        #endregion

        #region Lifecycle

        /// <summary>
        /// The style flags make the control draw everything itself in OnPaint, double buffered, and
        /// let it take focus, which the caret and keyboard handling need.
        /// </summary>
        public HexBox()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Builds the default context menu. Every edit item starts disabled, and
        /// defaultContextMenuStrip_Opening sets them from the current state each time the menu
        /// opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.defaultContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCut = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.miCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.defaultContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // defaultContextMenuStrip
            // 
            this.defaultContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCancel,
            this.miSeparator1,
            this.miCut,
            this.miCopy,
            this.miPaste,
            this.miDelete,
            this.miSeparator2,
            this.miSelectAll});
            this.defaultContextMenuStrip.Name = "contextMenuStrip1";
            this.defaultContextMenuStrip.Size = new System.Drawing.Size(167, 142);
            this.defaultContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.defaultContextMenuStrip_Opening);
            this.defaultContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.defaultContextMenuStrip_ItemClicked);
            // 
            // miCut
            // 
            this.miCut.Enabled = false;
            this.miCut.Name = "miCut";
            this.miCut.Size = new System.Drawing.Size(166, 22);
            this.miCut.Text = "Couper";
            // 
            // miCopy
            // 
            this.miCopy.Enabled = false;
            this.miCopy.Name = "miCopy";
            this.miCopy.Size = new System.Drawing.Size(166, 22);
            this.miCopy.Text = "Copier";
            // 
            // miPaste
            // 
            this.miPaste.Enabled = false;
            this.miPaste.Name = "miPaste";
            this.miPaste.Size = new System.Drawing.Size(166, 22);
            this.miPaste.Text = "Coller";
            // 
            // miDelete
            // 
            this.miDelete.Enabled = false;
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(166, 22);
            this.miDelete.Text = "Supprimer";
            // 
            // miSeparator2
            // 
            this.miSeparator2.Name = "miSeparator2";
            this.miSeparator2.Size = new System.Drawing.Size(163, 6);
            // 
            // miSelectAll
            // 
            this.miSelectAll.Name = "miSelectAll";
            this.miSelectAll.Size = new System.Drawing.Size(166, 22);
            this.miSelectAll.Text = "Tout sélectionner";
            // 
            // miCancel
            // 
            this.miCancel.Enabled = false;
            this.miCancel.Name = "miCancel";
            this.miCancel.Size = new System.Drawing.Size(166, 22);
            this.miCancel.Text = "Annuler";
            // 
            // miSeparator1
            // 
            this.miSeparator1.Name = "miSeparator1";
            this.miSeparator1.Size = new System.Drawing.Size(163, 6);
            this.defaultContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region System.Windows.Forms.Control

        #region Properties

        /// <summary>
        /// Creates one fixed-pitch font on first use and shares it between all instances. The
        /// layout multiplies single measured cell widths by column counts, so every hex digit must
        /// have the same width.
        /// </summary>
        protected static Font DefaultFont
        {
            get
            {
                if (defaultFont == null)
                {
                    defaultFont = new Font("Courier New", 10.9F);
                }

                return defaultFont;
            }
        }
        #endregion

        #region Appearance

        /// <summary>
        /// Fills the cells that hold bytes in the active pane, drawn under the caret cell, the
        /// selection and the digits.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Window")]
        public Color ActiveWorkspaceBackColor
        {
            get { return activeWorkspaceBackColor; }
            set
            {
                if (activeWorkspaceBackColor != value)
                {
                    activeWorkspaceBackColor = value;
                    // Disposing and nulling the cached brush is enough, because OnPaint rebuilds
                    // it from the new color. Invalidate is skipped until a window exists.
                    if (brActiveWorkspaceBackColor != null)
                    {
                        brActiveWorkspaceBackColor.Dispose();
                        brActiveWorkspaceBackColor = null;
                    }
                    if (IsHandleCreated) { Invalidate(); }
                }
            }
        }

        /// <summary>
        /// Text-pane characters use this color while the text pane is active, and ForeColor
        /// otherwise. Hex digits never use it.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "WindowText")]
        public Color ActiveWorkspaceForeColor
        {
            get { return activeWorkspaceForeColor; }
            set
            {
                if (activeWorkspaceForeColor != value)
                {
                    activeWorkspaceForeColor = value;
                    if (brActiveWorkspaceForeColor != null)
                    {
                        brActiveWorkspaceForeColor.Dispose();
                        brActiveWorkspaceForeColor = null;
                    }
                    if (IsHandleCreated) { Invalidate(); }
                }
            }
        }

        /// <summary>
        /// When true, a click selects the byte under the pointer, and Shift extends from the anchor
        /// to it. When false, a click only places the caret on a byte boundary.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AutoByteSelection
        {
            get { return autoByteSelection; }
            set { autoByteSelection = value; }
        }

        /// <summary>
        /// Hidden from the designer because UpdateLayout sets AutoScrollMinSize from the measured
        /// content, and that turns automatic scrolling on.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoScroll
        {
            get { return base.AutoScroll; }
            set { base.AutoScroll = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size AutoScrollMinSize
        {
            get { return base.AutoScrollMinSize; }
            set { base.AutoScrollMinSize = value; }
        }

        /// <summary>
        /// The setter recreates the window handle because the border goes in through CreateParams,
        /// which is read only when a handle is built.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(BorderStyle), "Fixed3D")]
        public virtual BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                if (borderStyle != value)
                {
                    borderStyle = value;

                    RecreateHandle();
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue(16)]
        public int BytesPerRow
        {
            get { return rowLen; }
            set
            {
                if (rowLen != value)
                {
                    rowLen = value;

                    if (this.IsHandleCreated)
                    {
                        Invalidate();
                    }
                }
            }
        }

        [Category("Behavior"), Browsable(false)]
        public bool CanCopy
        {
            // Copy needs a loaded stream and at least one selected byte; a collapsed caret has
            // nothing to copy.
            get { return stream != null && selectionLength > 0; }
        }

        [Category("Behavior"), Browsable(false)]
        public bool CanCut
        {
            get { return !readOnly && stream != null && selectionLength > 0; }
        }

        [Category("Behavior"), Browsable(false)]
        public bool CanDelete
        {
            get { return !readOnly && stream != null && selectionLength > 0; }
        }

        [Category("Behavior"), Browsable(false)]
        public bool CanRedo
        {
            get { return false; }
        }

        [Category("Behavior"), Browsable(false)]
        public bool CanUndo
        {
            get { return false; }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Blue")]
        public Color ColumnEvenForeColor
        {
            get { return columnEvenForeColor; }
            set
            {
                if (columnEvenForeColor != value)
                {
                    columnEvenForeColor = value;

                    if (brColumnEvenForeColor != null)
                    {
                        brColumnEvenForeColor.Dispose();
                        brColumnEvenForeColor = null;
                    }

                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "DarkBlue")]
        public Color ColumnOddForeColor
        {
            get { return columnOddForeColor; }
            set
            {
                if (columnOddForeColor != value)
                {
                    columnOddForeColor = value;

                    if (brColumnOddForeColor != null)
                    {
                        brColumnOddForeColor.Dispose();
                        brColumnOddForeColor = null;
                    }

                    Refresh();
                }
            }
        }

        /// <summary>
        /// The getter returns DefaultFont until a font is set explicitly, so measuring and drawing
        /// never see a null font. Setting null clears the field and resets FontHeight to the
        /// default font's height.
        /// </summary>
        public override Font Font
        {
            get
            {
                if (font == null) { return DefaultFont; }
                return base.Font;
            }
            set
            {
                if (font != value)
                {
                    font = value;
                    base.Font = value;

                    if (value == null)
                    {
                        FontHeight = DefaultFont.Height;
                    }
                }
            }
        }

        /// <summary>
        /// The getter has a side effect. With no explicit font it first writes DefaultFont's height
        /// into the base property, so the heights UpdateLayout derives match the font OnPaint draws
        /// with.
        /// </summary>
        protected new int FontHeight
        {
            get
            {
                if (font == null)
                {
                    FontHeight = DefaultFont.Height;
                }
                return base.FontHeight;
            }
            set
            {
                base.FontHeight = value;
            }
        }

        /// <summary>
        /// While the field is 0 it is computed lazily as font height plus 5; UpdateLayout writes
        /// the field directly with the same formula. OnSizeChanged goes through this property
        /// because it can run before layout.
        /// </summary>
        [Browsable(false)]
        public int HeaderHeight
        {
            get
            {
                if (headerHeight == 0)
                {
                    if (font != null)
                    {
                        headerHeight = FontHeight + 5;
                    }
                    else
                    {
                        headerHeight = this.Font.Height + 5;
                    }
                }

                return headerHeight;
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool HideSelection
        {
            get
            {
                return hideSelection;
            }
            set
            {
                if (hideSelection != value)
                {
                    hideSelection = value;

                    if (IsHandleCreated) { Invalidate(); }
                }
            }
        }

        /// <summary>
        /// Raises InsertModeChanged only on a real change. The Insert key in OnKeyDown toggles the
        /// field directly and raises the event itself.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DefaultValue(typeof(HexEditorInsertMode), "Insert")]
        public HexEditorInsertMode InsertMode
        {
            get { return insertMode; }
            set
            {
                if (insertMode != value)
                {
                    insertMode = value;

                    OnInsertModeChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Behavior")]
        [Browsable(false)]
        public int Length
        {
            get { return length; }
        }

        [Category("Behavior")]
        [Browsable(false)]
        public int Position
        {
            // The caret as a byte boundary, which is the moving end of the selection. Text-pane
            // typing writes the new byte at this offset.
            get { return selectionEnd; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                if (!readOnly && !DesignMode)
                {
                    if (stream == null || stream.CanWrite) { return false; }
                }

                return readOnly;
            }
            set
            {
                if (readOnly != value)
                {
                    readOnly = value;

                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Font height plus 2, the pixel height of each data row. Paint, hit testing and scrolling
        /// divide by it, so it must be nonzero; UpdateLayout sets it when the handle is created.
        /// </summary>
        [Browsable(false)]
        public int RowHeight
        {
            get
            {
                if (rowHeight == 0)
                {
                    if (font != null)
                    {
                        rowHeight = FontHeight + 2;
                    }
                    else
                    {
                        rowHeight = this.Font.Height + 2;
                    }
                }

                return rowHeight;
            }
        }

        /// <summary>
        /// Drawn at alpha 128 in the pane that is active while the control has focus. Refresh
        /// repaints at once instead of waiting for the next paint message.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "Highlight")]
        public Color SelectionColor
        {
            get { return selectionColor; }
            set
            {
                if (selectionColor != value)
                {
                    selectionColor = value;

                    if (brSelectionColor != null)
                    {
                        brSelectionColor.Dispose();
                    }

                    brSelectionColor = null;

                    Refresh();
                }
            }
        }

        /// <summary>
        /// Used for the selection in the pane that is not active, and in both panes while the
        /// control lacks focus.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "InactiveCaption")]
        public Color SelectionInactiveColor
        {
            get { return selectionInactiveColor; }
            set
            {
                if (selectionInactiveColor != value)
                {
                    selectionInactiveColor = value;

                    if (brSelectionInactiveColor != null)
                    {
                        brSelectionInactiveColor.Dispose();
                    }

                    brSelectionInactiveColor = null;

                    Refresh();
                }
            }
        }

        /// <summary>
        /// These setters store the value without clamping it, without updating selectionLength or
        /// the caret cell, and without repainting. Select and SelectCellInternal are the paths that
        /// keep the three values consistent.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionStart
        {
            get { return selectionStart; }
            set { selectionStart = value; }
        }

        [Category("Behavior")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionEnd
        {
            get { return selectionEnd; }
            set { selectionEnd = value; }
        }

        [Category("Behavior")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionLength
        {
            get { return selectionLength; }
            set { selectionLength = value; }
        }

        /// <summary>
        /// When false, OnKeyDown returns early from every Ctrl shortcut (select all, copy, cut,
        /// paste, undo and redo), letting the key pass on unhandled.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ShortcutsEnabled
        {
            get { return shortcutsEnabled; }
            set
            {
                if (shortcutsEnabled != value)
                {
                    shortcutsEnabled = value;
                }
            }
        }

        /// <summary>
        /// The view has no text of its own. The setter discards the value, and the property is
        /// hidden from the designer.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set { }
        }


        [Category("Behavior")]
        [DefaultValue(1)]
        public int ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                if (zoomFactor != value)
                {
                    zoomFactor = value;

                    if (IsHandleCreated)
                    {
                        Invalidate();
                    }
                }
            }
        }


        #endregion

        #region Events

        public event EventHandler InsertModeChanged;
        public event EventHandler ReadOnlyChanged;
        /// <summary>
        /// SelectCellInternal raises SelectionChanged when the caret cell moves; Select does not
        /// raise it. StreamLoaded is raised at the end of each Load, after layout and invalidation.
        /// </summary>
        public event EventHandler SelectionChanged;
        public event EventHandler StreamLoaded;
        public event EventHandler StreamModified;

        protected void OnInsertModeChanged(EventArgs e)
        {
            if (InsertModeChanged != null)
            {
                InsertModeChanged(this, e);
            }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            if (ReadOnlyChanged != null)
            {
                ReadOnlyChanged(this, e);
            }
        }

        protected void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        protected void OnStreamLoaded(EventArgs e)
        {
            if (StreamLoaded != null)
            {
                StreamLoaded(this, e);
            }
        }

        protected void OnStreamModified(EventArgs e)
        {
            if (StreamModified != null)
            {
                StreamModified(this, e);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies borderStyle when the handle is built. A 3D border with visual styles on NT 5 or
        /// later gets the same style bit as FixedSingle, and Wm_NCPaint paints the themed frame
        /// over it. Without visual styles an extended-style bit gives the classic sunken edge.
        /// BorderStyle.None adds nothing.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                switch (borderStyle)
                {
                    case BorderStyle.FixedSingle:
                        cp.Style |= 0x00800000;
                        break;

                    case BorderStyle.Fixed3D:
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT
                            && Environment.OSVersion.Version.Major >= 5
                            && Application.RenderWithVisualStyles)
                        {
                            cp.Style |= 0x00800000;
                        }
                        else
                        {
                            cp.ExStyle |= 0x00000200;
                        }

                        break;
                }

                return cp;
            }
        }

        protected override void WndProc(ref Message m)
        {

            // Non-client paint and both scroll-bar messages go to the handlers below; every other
            // message takes the default path.
            switch (m.Msg)
            {
                case NativeMethods.WM_NCPAINT:
                    Wm_NCPaint(ref m);
                    break;

                case 0x0114: // WM_HSCROLL
                case 0x0115: // WM_VSCROLL
                    {
                        Wm_Scroll(ref m);
                        break;
                    }
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Layout is measured when the window exists because UpdateLayout measures text through
            // CreateGraphics, and every drawing and hit-test formula depends on the cached
            // metrics.
            UpdateLayout();

            base.OnHandleCreated(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // A new font changes every measured width and height, so the whole layout and the
            // scroll extent are rebuilt before the base raises FontChanged.
            UpdateLayout();

            base.OnFontChanged(e);
        }

        /// <summary>
        /// Does not call the base handler, so a change of the parent's font is not carried through
        /// it; the control keeps its own font or the default one.
        /// </summary>
        protected override void OnParentFontChanged(EventArgs e)
        {
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            // Drops the cached foreground brush so OnPaint rebuilds it in the new ForeColor for
            // the header, gutter and inactive text.
            if (brForeColor != null)
            {
                brForeColor.Dispose();
                brForeColor = null;
            }

            base.OnForeColorChanged(e);
        }

        /// <summary>
        /// Paints in layers. First the column header and its current-column marker, then the
        /// row-offset gutter and its current-row marker. Then, for each visible row, the hex cells
        /// and the text cells with their backgrounds, selection and caret frame, and last the
        /// blinking caret line. After each fixed area is drawn it is excluded from the clip, so
        /// scrolled content cannot paint over the header or the gutter.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Any brush that a property setter or OnForeColorChanged disposed is rebuilt here from
            // its current color before drawing starts.
            if (brForeColor == null)
            {
                brForeColor = new SolidBrush(ForeColor);
            }

            if (brActiveWorkspaceForeColor == null)
            {
                brActiveWorkspaceForeColor = new SolidBrush(activeWorkspaceForeColor);
            }

            if (brColumnEvenForeColor == null)
            {
                brColumnEvenForeColor = new SolidBrush(columnEvenForeColor);
            }

            if (brColumnOddForeColor == null)
            {
                brColumnOddForeColor = new SolidBrush(columnOddForeColor);
            }

            if (brActiveWorkspaceBackColor == null)
            {
                brActiveWorkspaceBackColor = new SolidBrush(activeWorkspaceBackColor);
            }

            // Client area below the header. Drawing loops stop at the first row whose top reaches
            // its bottom.
            Rectangle viewableRect = new Rectangle(ClientRectangle.X + rawColumnsPadding, ClientRectangle.Y + headerHeight, ClientRectangle.Width - rowHeaderWidth, ClientRectangle.Height - headerHeight);
            // Flags for text drawn with GDI+ DrawString: no wrapping, no clipping to the layout
            // box, no font fallback, and no hotkey-prefix handling.
            StringFormat drawFormat = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
            drawFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

            IntPtr hdc = IntPtr.Zero;

            // Keeps the horizontally scrolled column header out of the top-left corner above the
            // row-offset gutter.
            e.Graphics.ExcludeClip(new Rectangle(0, 0, rawColumnsPadding, headerHeight - 1));
            // Everything drawn with DrawString, the header here and every hex group below, is
            // shifted left by this many pixels so header digits and data digits line up. For a
            // font 17 pixels high it is 17 / 4 / 2 = 2.
            int rawColumnHeaderOffset = Font.Height / 4 / 2;
            e.Graphics.DrawString(rawColumnHeader, Font, brForeColor, new Point(AutoScrollPosition.X + rawColumnsPadding - rawColumnHeaderOffset, 0), drawFormat);

            // Asks GDI for one extra pixel between characters on this device context while the
            // text-pane header is drawn, then sets it back to 0 so later text is unaffected.
            hdc = e.Graphics.GetHdc();
            NativeMethods.SetTextCharacterExtra(hdc, 1);
            e.Graphics.ReleaseHdc(hdc);

            TextRenderer.DrawText(e.Graphics, textColumnHeader, Font, new Point(AutoScrollPosition.X + textColumnsPadding, 0), ForeColor, TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);

            int startRowIndex;

            hdc = e.Graphics.GetHdc();
            NativeMethods.SetTextCharacterExtra(hdc, 0);
            e.Graphics.ReleaseHdc(hdc);

            // Dibujar el indicador de columna actual:
            if (columnIndex > -1 && activeWorkSpace != HexEditorActiveWorkSpace.None)
            {
                // Current-column marker. In the hex pane column c starts at group c / 2, plus one
                // byte width when c is odd, so column 5 sits at 2 * rawColumnGroupWidth +
                // rawColumnWidth. The text pane uses c * textColumnWidth. The label is c in hex,
                // two digits or one to match each header.
                Rectangle indicatorBounds;

                switch (activeWorkSpace)
                {
                    case HexEditorActiveWorkSpace.Binary:
                        indicatorBounds = new Rectangle(AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * (columnIndex / 2) + rawColumnWidth * (columnIndex % 2)), 0, rawColumnWidth, headerHeight - 1);
                        e.Graphics.FillRectangle(SystemBrushes.ControlDark, indicatorBounds);
                        TextRenderer.DrawText(e.Graphics, columnIndex.ToString("X2"), this.Font, indicatorBounds, SystemColors.ControlLightLight, SystemColors.ControlDark, TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);
                        break;

                    case HexEditorActiveWorkSpace.Text:
                        indicatorBounds = new Rectangle(AutoScrollPosition.X + (textColumnsPadding + textColumnWidth * columnIndex), 0, textColumnWidth, headerHeight - 1);
                        e.Graphics.FillRectangle(SystemBrushes.ControlDark, indicatorBounds);
                        TextRenderer.DrawText(e.Graphics, columnIndex.ToString("X1"), this.Font, indicatorBounds, SystemColors.ControlLightLight, SystemColors.ControlDark, TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);
                        break;
                }
            }

            // From here on the whole header strip is clipped out, so rows scrolled under it cannot
            // paint over it.
            e.Graphics.ExcludeClip(new Rectangle(0, 0, ClientSize.Width, headerHeight));

            int AfterExclude;
            // Splits the first visible row into the start of a 16-row block and a row within it,
            // so each block can pick its own label width. With -AutoScrollPosition.Y at 700 and
            // rowHeight 19, row 36 gives offsetRange 32 and startRowIndex 4.
            long offsetRange = Math.DivRem(-AutoScrollPosition.Y >= headerHeight ? -AutoScrollPosition.Y / rowHeight : 0, 16, out AfterExclude) * 16;
            startRowIndex = AfterExclude;

            for (int rowOffset = (int)offsetRange; rowOffset < rowCount; rowOffset += 16)
            {
                int paddingTableIndex = 0;
                int paddingTablePadding = 2;

                // Chooses the label digit count from paddingTable by the byte offset where the
                // block starts. Blocks starting at byte 0 to 0xFF use 2 digits, then 4, 6 or 8.
                // Rows 0–15 print as 0x00 to 0xF0, and block 16, starting at byte 256, prints as
                // 0x0100 onward.
                while (paddingTableIndex < 3 && ((rowOffset * 16) > paddingTable[paddingTableIndex, 0]))
                {
                    paddingTableIndex++;
                }

                if (paddingTableIndex > 0)
                {
                    paddingTablePadding = (int)paddingTable[paddingTableIndex - 1, 1];
                }

                string headerFormat = "X" + paddingTablePadding.ToString();

                for (; startRowIndex < 16; startRowIndex++)
                {
                    Rectangle rowHeaderRect = new Rectangle(padding, AutoScrollPosition.Y + (headerHeight + rowHeight * (startRowIndex + rowOffset)), rowHeaderWidth, rowHeight);

                    // Ends this block at the first row past the visible area or past the last row.
                    // Later blocks stop at their first row through the same test.
                    if (rowHeaderRect.Y >= viewableRect.Bottom || rowHeaderRect.X >= viewableRect.Right || startRowIndex + rowOffset >= rowCount)
                    {
                        break;
                    }

                    // Labels are right-aligned in the gutter width UpdateLayout measured for the
                    // largest offset, so shorter early labels keep the same right edge.
                    TextRenderer.DrawText(e.Graphics, "0x" + ((startRowIndex + rowOffset) * 16).ToString(headerFormat), this.Font, rowHeaderRect, ForeColor, TextFormatFlags.Right | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);
                }

                // Only the first block starts partway through; every later block starts at its row
                // 0.
                startRowIndex = 0;
            }

            // Dibujar el indicador de fila actual:

            if (rowIndex > -1 && activeWorkSpace != HexEditorActiveWorkSpace.None)
            {
                int paddingTableIndex = 0;
                int paddingTablePadding = 2;

                while (paddingTableIndex < 3 && ((rowIndex * 16) > paddingTable[paddingTableIndex, 0]))
                {
                    paddingTableIndex++;
                }

                if (paddingTableIndex > 0)
                {
                    paddingTablePadding = (int)paddingTable[paddingTableIndex - 1, 1];
                }

                string headerFormat = "X" + paddingTablePadding.ToString();

                // The current row gets a dark band from the left edge through the gutter, with its
                // offset in light text, using the same digit rule as the other labels.
                e.Graphics.FillRectangle(SystemBrushes.ControlDark, new Rectangle(0, AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex), padding + rowHeaderWidth + 3, rowHeight));
                TextRenderer.DrawText(e.Graphics, "0x" + (rowIndex * 16).ToString(headerFormat), this.Font, new Rectangle(padding, AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex), rowHeaderWidth, rowHeight), SystemColors.ControlLightLight, SystemColors.ControlDark, TextFormatFlags.Right | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);
            }

            // Clips out everything left of the hex area, so horizontally scrolled cells cannot
            // cover the gutter.
            e.Graphics.ExcludeClip(new Rectangle(0, 0, rawColumnsPadding, ClientSize.Height));

            if (rowCount > 0 && stream != null)
            {
                // One row of bytes. The last row may read fewer than 16, and read holds the real
                // count.
                byte[] buffer = new byte[16];
                int read;

                // Rows that fall outside the region being repainted are skipped without reading,
                // by comparing against these bounds.
                RectangleF clipBounds = e.Graphics.ClipBounds;

                int pos = 0;
                int hPos;
                Rectangle rawRowBounds;

                // Index of the first visible data row, from the scroll offset divided by row
                // height.
                startRowIndex = -AutoScrollPosition.Y >= headerHeight ? -AutoScrollPosition.Y / rowHeight : 0;

                rawRowBounds = new Rectangle(AutoScrollPosition.X + rawColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), rowWidth, rowHeight);

                // The wrapper starts at the first byte of the first visible row. Reads then go on
                // in row order, so each 16-byte read leaves it at the next row.
                streamWrapper.Position = (16 * startRowIndex);

                // Holds first row, first column, last row and last column of the selection,
                // ordered whatever the drag direction. Start 40 and end 18 give rows 1 to 2,
                // columns 2 to 8. An empty selection collapses to the caret.
                int[] selectionBounds = new int[4];

                if (selectionLength > 0)
                {
                    if (selectionStart > selectionEnd)
                    {
                        selectionBounds[0] = selectionEnd / 16;
                        selectionBounds[1] = selectionEnd % 16;
                        selectionBounds[2] = selectionStart / 16;
                        selectionBounds[3] = selectionStart % 16;
                    }
                    else
                    {
                        selectionBounds[0] = selectionStart / 16;
                        selectionBounds[1] = selectionStart % 16;
                        selectionBounds[2] = selectionEnd / 16;
                        selectionBounds[3] = selectionEnd % 16;
                    }
                }
                else
                {
                    selectionBounds[0] = selectionEnd / 16;
                    selectionBounds[1] = selectionEnd % 16;
                    selectionBounds[2] = selectionEnd / 16;
                    selectionBounds[3] = selectionEnd % 16;
                }

                while (startRowIndex < rowCount)
                {
                    rawRowBounds.Y = AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex);

                    if (rawRowBounds.Y >= viewableRect.Bottom || rawRowBounds.X >= viewableRect.Right)
                    {
                        break;
                    }

                    // A row outside the repaint region only adds its 16 bytes to pos. The Seek
                    // before the next drawn row skips those bytes so the wrapper stays on row
                    // boundaries: two skipped rows give pos 32 and a forward seek of 32.
                    if (viewableRect.IntersectsWith(rawRowBounds) && clipBounds.IntersectsWith(rawRowBounds))
                    {
                        if (pos > 0)
                        {
                            streamWrapper.Seek(pos, SeekOrigin.Current);
                            pos = 0;
                        }

                        // A zero-byte read means the stream ended before rowCount rows, so data
                        // painting stops.
                        if ((read = streamWrapper.Read(buffer, 0, 16)) == 0)
                        {
                            break;
                        }

                        Rectangle indicatorBounds;

                        if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                        {
                            // The last row may be short, so the active-pane background covers only
                            // its bytes. With length 37, row 2 holds 5 bytes: two full groups plus
                            // one byte width.
                            if (((startRowIndex + 1) * 16) > length)
                            {
                                int binBytesLength = (int)length - (startRowIndex * 16);

                                if ((binBytesLength & 1) != 0)
                                {
                                    e.Graphics.FillRectangle(brActiveWorkspaceBackColor, new Rectangle(AutoScrollPosition.X + rawColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), rawColumnGroupWidth * (binBytesLength / 2) + rawColumnWidth, rowHeight - 1));
                                }
                                else
                                {
                                    e.Graphics.FillRectangle(brActiveWorkspaceBackColor, new Rectangle(AutoScrollPosition.X + rawColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), rawColumnGroupWidth * (binBytesLength / 2), rowHeight - 1));
                                }
                            }
                            else
                            {
                                e.Graphics.FillRectangle(brActiveWorkspaceBackColor, new Rectangle(AutoScrollPosition.X + rawColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), rawRowWidth, rowHeight - 1));
                            }
                        }

                        // The caret's row gets a light fill behind the caret cell in the hex pane,
                        // whichever pane is active.
                        if (startRowIndex == rowIndex)
                        {
                            indicatorBounds = new Rectangle(AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * (columnIndex / 2) + rawColumnWidth * (columnIndex % 2)), AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex), rawColumnWidth, rowHeight - 1);
                            e.Graphics.FillRectangle(SystemBrushes.ControlLight, indicatorBounds);
                        }
                        else
                        {
                            indicatorBounds = Rectangle.Empty;
                        }

                        if (selectionLength > 0)
                        {
                            // Only rows from the first to the last selected row get a highlight.
                            if (startRowIndex >= selectionBounds[0] && startRowIndex <= selectionBounds[2])
                            {
                                int padding;
                                int width;

                                // n selected bytes on a row span n / 2 groups plus one byte width
                                // if n is odd. When n is even the trailing space of the last group
                                // is taken off. Four bytes give 2 * rawColumnGroupWidth minus the
                                // gap. A middle row is fully covered, and the last row covers up
                                // to the end column, which is itself not selected.
                                if (startRowIndex == selectionBounds[0])
                                {
                                    if (startRowIndex == selectionBounds[2])
                                    {
                                        padding = selectionBounds[3] - selectionBounds[1];
                                    }
                                    else
                                    {
                                        padding = 16 - selectionBounds[1];
                                    }
                                    width = rawColumnGroupWidth * (padding / 2) + rawColumnWidth * (padding % 2);
                                    if ((padding % 2) == 0)
                                    {
                                        width = width - (rawColumnGroupWidth - rawColumnWidth * 2);
                                    }
                                }
                                else if (startRowIndex == selectionBounds[2])
                                {
                                    padding = selectionBounds[3];
                                    width = rawColumnGroupWidth * (padding / 2) + rawColumnWidth * (padding % 2);
                                    if ((padding % 2) == 0)
                                    {
                                        width = width - (rawColumnGroupWidth - rawColumnWidth * 2);
                                    }
                                }
                                else
                                {
                                    width = rawRowWidth;
                                }

                                Brush selBrush;

                                // One selection brush is shared by both panes. The focused, active
                                // pane uses selectionColor, and everything else uses the inactive
                                // color.
                                if (this.Focused && activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                                {
                                    if (brSelectionColor == null)
                                    {
                                        brSelectionColor = new SolidBrush(Color.FromArgb(128, selectionColor));
                                    }
                                    selBrush = brSelectionColor;
                                }
                                else
                                {
                                    if (brSelectionInactiveColor == null)
                                    {
                                        brSelectionInactiveColor = new SolidBrush(Color.FromArgb(128, selectionInactiveColor));
                                    }
                                    selBrush = brSelectionInactiveColor;
                                }

                                // Only the first selected row starts at its start column, placed
                                // by the same group formula; later rows start at the left edge of
                                // the hex pane.
                                e.Graphics.FillRectangle(selBrush, new Rectangle(AutoScrollPosition.X + (rawColumnsPadding + ((startRowIndex == selectionBounds[0]) ? (rawColumnGroupWidth * (selectionBounds[1] / 2) + rawColumnWidth * (selectionBounds[1] % 2)) : 0)), AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), width, rowHeight - 1));
                            }
                        }

                        // The caret cell gets a rounded frame, inflated by 2 by 1 pixels, when the
                        // hex pane is active, and a dotted 50 percent hatch rectangle when it is
                        // not.
                        if (startRowIndex == rowIndex)
                        {
                            if (activeWorkSpace != HexEditorActiveWorkSpace.Binary)
                            {
                                using (Pen pen = new Pen(new HatchBrush(HatchStyle.Percent50, SystemColors.ControlDarkDark, Color.Transparent)))
                                {
                                    indicatorBounds.Width -= 1;
                                    e.Graphics.DrawRectangle(pen, indicatorBounds);
                                }
                            }
                            else if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                            {
                                indicatorBounds.Inflate(2, 1);
                                using (GraphicsPath path = RoundedRectangle.Create(indicatorBounds, 2, true))
                                {
                                    e.Graphics.DrawPath(SystemPens.ControlDark, path);
                                }
                            }
                        }

                        hPos = 0;
                        StringFormat drawHexFormat = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip);

                        // First pass draws groups 0, 2, 4 and 6 (bytes 0–1, 4–5, 8–9, 12–13) in
                        // the even color. The second pass draws the other groups, so neighbouring
                        // groups alternate colors.
                        for (int i = 0; i < read; i = i + 4)
                        {
                            Point dataPoint = new Point(AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * hPos), AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex));

                            if (i + 1 < read)
                            {
                                dataPoint.X -= rawColumnHeaderOffset;
                                // Two bytes print as one four-digit number, the first byte high:
                                // 0x12 then 0xAB shows as 12AB. A lone last byte prints with two
                                // digits.
                                e.Graphics.DrawString(((buffer[i] << 8) | buffer[i + 1]).ToString("X4"), Font, brColumnEvenForeColor, dataPoint, drawHexFormat);
                            }
                            else
                            {
                                dataPoint.X -= rawColumnHeaderOffset;
                                e.Graphics.DrawString(buffer[i].ToString("X2"), Font, brColumnEvenForeColor, dataPoint, drawHexFormat);
                            }

                            hPos = hPos + 2;
                        }

                        hPos = 1;

                        // Second pass: bytes 2–3, 6–7, 10–11 and 14–15 at group positions 1, 3, 5
                        // and 7, in the odd color.
                        for (int i = 2; i < read; i = i + 4)
                        {
                            Point dataPoint = new Point(AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * hPos), AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex));

                            if (i + 1 < read)
                            {
                                dataPoint.X -= rawColumnHeaderOffset;
                                e.Graphics.DrawString(((buffer[i] << 8) | buffer[i + 1]).ToString("X4"), Font, brColumnOddForeColor, dataPoint, drawHexFormat);
                            }
                            else
                            {
                                dataPoint.X -= rawColumnHeaderOffset;
                                e.Graphics.DrawString(buffer[i].ToString("X2"), Font, brColumnOddForeColor, dataPoint, drawHexFormat);
                            }

                            hPos = hPos + 2;
                        }

                        if (activeWorkSpace == HexEditorActiveWorkSpace.Text)
                        {
                            if (((startRowIndex + 1) * 16) > length)
                            {
                                // On a short last row the text background covers only the bytes
                                // present: length 37, row 2 gives 5 cells.
                                e.Graphics.FillRectangle(brActiveWorkspaceBackColor, new Rectangle(AutoScrollPosition.X + textColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), textColumnWidth * (int)(length - (startRowIndex * 16)), rowHeight - 1));
                            }
                            else
                            {
                                e.Graphics.FillRectangle(brActiveWorkspaceBackColor, new Rectangle(AutoScrollPosition.X + textColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), textRowWidth, rowHeight - 1));
                            }
                        }

                        // As in the hex pane, the caret cell gets a light fill in the text pane
                        // whichever pane is active.
                        if (startRowIndex == rowIndex)
                        {
                            indicatorBounds = new Rectangle(AutoScrollPosition.X + (textColumnsPadding + textColumnWidth * columnIndex), AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), textColumnWidth, rowHeight - 1);
                            e.Graphics.FillRectangle(SystemBrushes.ControlLight, indicatorBounds);
                        }
                        else
                        {
                            indicatorBounds = Rectangle.Empty;
                        }

                        if (selectionLength > 0)
                        {
                            if (startRowIndex >= selectionBounds[0] && startRowIndex <= selectionBounds[2])
                            {
                                int width;

                                // Text-pane selection widths are whole cells. The first row runs
                                // from its start column, the last row up to its end column, and a
                                // single-row selection is (end − start) cells wide.
                                if (startRowIndex == selectionBounds[0])
                                {
                                    if (startRowIndex == selectionBounds[2])
                                    {
                                        width = textColumnWidth * (selectionBounds[3] - selectionBounds[1]);
                                    }
                                    else
                                    {
                                        width = textColumnWidth * (16 - selectionBounds[1]);
                                    }
                                }
                                else if (startRowIndex == selectionBounds[2])
                                {
                                    width = textColumnWidth * selectionBounds[3];
                                }
                                else
                                {
                                    width = textRowWidth;
                                }

                                Brush selBrush;

                                if (this.Focused && activeWorkSpace == HexEditorActiveWorkSpace.Text)
                                {
                                    if (brSelectionColor == null)
                                    {
                                        brSelectionColor = new SolidBrush(Color.FromArgb(128, selectionColor));
                                    }
                                    selBrush = brSelectionColor;
                                }
                                else
                                {
                                    if (brSelectionInactiveColor == null)
                                    {
                                        brSelectionInactiveColor = new SolidBrush(Color.FromArgb(128, selectionInactiveColor));
                                    }
                                    selBrush = brSelectionInactiveColor;
                                }

                                e.Graphics.FillRectangle(selBrush, new Rectangle(AutoScrollPosition.X + (textColumnsPadding + ((startRowIndex == selectionBounds[0]) ? textColumnWidth * selectionBounds[1] : 0)), AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), width, rowHeight - 1));
                            }
                        }

                        if (startRowIndex == rowIndex)
                        {
                            if (activeWorkSpace != HexEditorActiveWorkSpace.Text)
                            {
                                using (Pen pen = new Pen(new HatchBrush(HatchStyle.Percent50, SystemColors.ControlDarkDark, Color.Transparent)))
                                {
                                    indicatorBounds.Width -= 1;
                                    e.Graphics.DrawRectangle(pen, indicatorBounds);
                                }
                            }

                            if (activeWorkSpace == HexEditorActiveWorkSpace.Text)
                            {
                                indicatorBounds.Inflate(2, 1);
                                using (GraphicsPath path = RoundedRectangle.Create(indicatorBounds, 2, true))
                                {
                                    e.Graphics.DrawPath(SystemPens.ControlDark, path);
                                }
                            }
                        }

                        // Each character is centered in its own cell rectangle, so characters of
                        // different widths still fall in fixed columns.
                        StringFormat drawTextFormat = new StringFormat();
                        drawTextFormat.Alignment = StringAlignment.Center;
                        drawTextFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                        drawTextFormat.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;

                        Rectangle drawTextRect = new Rectangle(AutoScrollPosition.X + textColumnsPadding, AutoScrollPosition.Y + (headerHeight + rowHeight * startRowIndex), textColumnWidth, rowHeight);

                        for (int i = 0; i < read; i++)
                        {
                            drawTextRect.X = AutoScrollPosition.X + textColumnsPadding + textColumnWidth * i;

                            // Bytes 0 to 31 and 127 show as a dot, and byte 144 as a blank.
                            if ((buffer[i] >= 0 && buffer[i] <= 31) || (buffer[i] == 127))
                            {
                                e.Graphics.DrawString(".", Font, (activeWorkSpace == HexEditorActiveWorkSpace.Text) ? brActiveWorkspaceForeColor : brForeColor, drawTextRect, drawTextFormat);
                            }
                            else if (buffer[i] == 144)
                            {
                                e.Graphics.DrawString(" ", Font, (activeWorkSpace == HexEditorActiveWorkSpace.Text) ? brActiveWorkspaceForeColor : brForeColor, drawTextRect, drawTextFormat);
                            }
                            else
                            {
                                // Any other byte is decoded alone with Encoding.Default, so the
                                // glyph shown depends on that encoding, and multi-byte sequences
                                // are never joined.
                                e.Graphics.DrawString(Encoding.Default.GetString(buffer, i, 1), Font, (activeWorkSpace == HexEditorActiveWorkSpace.Text) ? brActiveWorkspaceForeColor : brForeColor, drawTextRect, drawTextFormat);
                            }
                        }
                    }
                    else
                    {
                        // Skipped rows are counted here and sought past before the next drawn row.
                        pos += 16;
                    }

                    startRowIndex++;
                }
            }

            // Blinking caret: a vertical line at the left edge of the caret cell in the active
            // pane, drawn only in the visible half of the blink cycle.
            if (showCaret && caretState == 0 && activeWorkSpace != HexEditorActiveWorkSpace.None && columnIndex != -1 && rowIndex != -1 && activeWorkSpace != HexEditorActiveWorkSpace.None)
            {
                int vertLineX;
                int vertLineY;

                switch (activeWorkSpace)
                {
                    case HexEditorActiveWorkSpace.Binary:
                        vertLineX = AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * (columnIndex / 2) + rawColumnWidth * (columnIndex % 2));
                        vertLineY = AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex);
                        e.Graphics.DrawLine(SystemPens.WindowText, new Point(vertLineX, vertLineY), new Point(vertLineX, vertLineY + (rowHeight - 3)));
                        break;

                    case HexEditorActiveWorkSpace.Text:
                        vertLineX = AutoScrollPosition.X + (textColumnsPadding + textColumnWidth * columnIndex);
                        vertLineY = AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex);
                        e.Graphics.DrawLine(SystemPens.WindowText, new Point(vertLineX, vertLineY), new Point(vertLineX, vertLineY + (rowHeight - 3)));
                        break;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Falls back to the built-in menu only when the host has attached no menu of its own.
            if (this.ContextMenu == null && this.ContextMenuStrip == null && e.Button == MouseButtons.Right)
            {
                defaultContextMenuStrip.Show(this, e.Location);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (e.Button == MouseButtons.Left)
            {
                HexEditorHitTestInfo hit = HitTest(e.Location);

                if (hit != null)
                {
                    // A double click selects exactly the byte under the pointer, with the caret
                    // after it.
                    Select(hit.Position, hit.Position + 1);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any earlier drag ends before a new press is handled.
            StopMouseSelection();

            if (!Focused)
            {
                // This is the inherited parameterless Control.Select, not the byte-range overload,
                // and it gives the control focus before hit testing.
                Select();
                Focus();
            }

            HexEditorHitTestInfo hit = HitTest(e.Location);

            if (hit != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // With a selection present, a press in the other pane only switches panes and
                    // repaints, keeping the selection instead of collapsing it.
                    if (selectionLength > 0 && hit.ActiveWorkSpace != activeWorkSpace)
                    {
                        activeWorkSpace = hit.ActiveWorkSpace;
                        Refresh();
                    }
                    else
                    {
                        activeWorkSpace = hit.ActiveWorkSpace;

                        if (autoByteSelection)
                        {
                            if ((ModifierKeys & Keys.Shift) == 0)
                            {
                                // Anchor after the byte and caret before it, so exactly that byte
                                // is selected and the caret cell lands on it. With Shift the
                                // existing anchor is kept.
                                Select(hit.Position + 1, hit.Position);
                            }
                            else
                            {
                                Select(selectionStart, hit.Position);
                            }
                        }
                        else
                        {
                            // Places the caret on the byte boundary under the pointer, extending
                            // from the anchor when Shift is held. The final false keeps
                            // ScrollToCaret from rounding the scroll position.
                            SelectCellInternal(hit.RowIndex, hit.ColumnIndex, (ModifierKeys & Keys.Shift) != 0, true, false);
                        }

                        mouseSelectionLocation = e.Location;
                        StartMouseSelection();
                    }
                }
                else
                {
                    StopMouseSelection();
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            StopMouseSelection();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Data area in client coordinates: from the hex start below the header to the text
            // pane's right edge, or the client edge if that comes first.
            Rectangle viewableRect = Rectangle.FromLTRB(rawColumnsPadding, headerHeight, Math.Min(rawColumnsPadding + rowWidth + textColumnWidth, this.ClientSize.Width), this.ClientSize.Height);

            if (mouseSelectionBegin || viewableRect.Contains(e.Location))
            {
                if (Cursor != Cursors.IBeam)
                {
                    Cursor = Cursors.IBeam;
                }
            }
            else if (Cursor == Cursors.IBeam)
            {
                Cursor = DefaultCursor;
            }

            if (mouseSelectionBegin)
            {
                // Moves within one pixel of the press point are ignored, so a click with a slight
                // jitter does not turn into a drag.
                if (mouseSelectionLocation.IsEmpty || e.X < mouseSelectionLocation.X - 1 || e.X > mouseSelectionLocation.X + 1 || e.Y < mouseSelectionLocation.Y - 1 || e.Y > mouseSelectionLocation.Y + 1)
                {
                    if (!mouseSelectionLocation.IsEmpty)
                    {
                        mouseSelectionLocation = Point.Empty;
                    }

                    // Only the first move that passes the jitter filter extends the selection
                    // here. The timer it starts keeps running until the drag ends, so later
                    // updates come from its ticks.
                    if (mouseSelectionScrollTimer == null || !mouseSelectionScrollTimer.Enabled)
                    {
                        Point p = e.Location;

                        // Clamps the pointer into the data area, so a drag past any edge still
                        // hits the nearest cell.
                        if (e.X < viewableRect.X)
                        {
                            p.X = viewableRect.X;
                        }
                        else if (e.X >= viewableRect.Right)
                        {
                            p.X = viewableRect.Right - 1;
                        }

                        if (e.Y < viewableRect.Y)
                        {
                            p.Y = viewableRect.Y;
                        }
                        else if (e.Y >= viewableRect.Bottom)
                        {
                            p.Y = viewableRect.Bottom - 1;
                        }

                        HexEditorHitTestInfo hit = HitTest(p, true);

                        if (hit != null)
                        {
                            SelectCellInternal(hit.RowIndex, hit.ColumnIndex, true, false, false);
                        }

                        StartMouseSelectionScroll();
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (Cursor == Cursors.IBeam)
            {
                Cursor = DefaultCursor;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // One scroll step per wheel event whatever the delta size. The vertical bar is
            // preferred, and the horizontal one is used when there is no vertical bar.
            if (e.Delta != 0)
            {
                Point p = this.AutoScrollPosition;

                if (VScroll)
                {
                    if (e.Delta > 0)
                    {
                        // Scrolls up one page (LargeChange) unless already at the top. The setter
                        // takes positive offsets, hence the negated components.
                        if (-p.Y > 0)
                        {
                            this.OnScrolling(EventArgs.Empty);
                            this.AutoScrollPosition = new Point(-p.X, -p.Y - VerticalScroll.LargeChange);
                        }
                    }
                    else
                    {
                        // Scrolls down one page only while the current offset is below the maximum
                        // offset, Maximum minus the client height.
                        if (-p.Y - 1 < VerticalScroll.Maximum - this.ClientSize.Height)
                        {
                            this.OnScrolling(EventArgs.Empty);
                            this.AutoScrollPosition = new Point(-p.X, -p.Y + VerticalScroll.LargeChange);
                        }
                    }

                    // Marks the wheel event handled so it does not pass on to the parent.
                    if (e is HandledMouseEventArgs)
                    {
                        ((HandledMouseEventArgs)e).Handled = true;
                    }
                }
                else if (HScroll)
                {
                    if (e.Delta > 0)
                    {
                        if (-p.X > 0)
                        {
                            this.OnScrolling(EventArgs.Empty);
                            this.AutoScrollPosition = new Point(-p.X - HorizontalScroll.LargeChange, -p.Y);
                        }
                    }
                    else
                    {
                        if (-p.X - 1 < HorizontalScroll.Maximum - this.ClientSize.Width)
                        {
                            this.OnScrolling(EventArgs.Empty);
                            this.AutoScrollPosition = new Point(-p.X + HorizontalScroll.LargeChange, -p.Y);
                        }
                    }

                    if (e is HandledMouseEventArgs)
                    {
                        ((HandledMouseEventArgs)e).Handled = true;
                    }
                }

                // The base OnMouseWheel is never called, so MouseWheel subscribers are invoked
                // here through Control's private event key. If that field is not found by
                // reflection, subscribers are not called.
                FieldInfo fi = typeof(Control).GetField("EventMouseWheel", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
                if (fi != null)
                {
                    object fieldValue = fi.GetValue(null);
                    MouseEventHandler mh = (MouseEventHandler)this.Events[fieldValue];
                    if (mh != null)
                    {
                        mh.Invoke(this, e);
                    }
                }
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // The selection is repainted because it switches to the inactive color without focus.
            if (selectionLength > 0)
            {
                this.Invalidate();
            }

            if (showCaret)
            {
                // The caret stops blinking and is erased while the control has no focus.
                StopCaret();
            }

            StopMouseSelection();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // The caret blinks again only when a caret cell is set.
            if (columnIndex != -1 && rowIndex != -1)
            {
                StartCaret();
            }

            if (selectionLength > 0)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Repaints the whole control, because row labels, markers and cells all shift with the
        /// scroll offset.
        /// </summary>
        protected virtual void OnScrolling(EventArgs e)
        {
            this.Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            // Handles only vertical line and page steps and thumb releases that change the value.
            // ThumbTrack and the First, Last and EndScroll notifications are excluded.
            if (se.Type < ScrollEventType.First && se.Type != ScrollEventType.ThumbTrack && se.NewValue != 0 && se.NewValue != se.OldValue && se.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                if (se.NewValue < se.OldValue)
                {
                    int offset;

                    switch (se.Type)
                    {
                        case ScrollEventType.SmallDecrement:
                            // A line up from partway through a row snaps back to that row's top:
                            // with rowHeight 19, old value 50 has offset 12 and becomes 38.
                            offset = se.OldValue % rowHeight;
                            if (offset != 0)
                            {
                                se.NewValue = se.OldValue - offset;
                                this.AutoScrollPosition = new Point(-AutoScrollPosition.X, se.NewValue);
                            }
                            break;

                        case ScrollEventType.LargeDecrement:
                            // A page up that lands partway through a row rounds down the content
                            // to the next row boundary: 100 has offset 5 and becomes 114.
                            offset = se.NewValue % rowHeight;
                            if (offset != 0)
                            {
                                se.NewValue = se.NewValue + (rowHeight - offset);
                                this.AutoScrollPosition = new Point(-AutoScrollPosition.X, se.NewValue);
                            }
                            break;
                    }
                }
                else
                {
                    if (se.Type == ScrollEventType.SmallIncrement)
                    {
                        GetRowIndexAt(new Point(AutoScrollPosition.X, this.ClientSize.Height - 1));
                    }
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Page size is the number of whole rows that fit below the header: height 300, header
            // 22 and rowHeight 19 give 14 rows, 266 pixels. The properties are used because this
            // can run before layout.
            VerticalScroll.LargeChange = RowHeight * Math.Max((ClientSize.Height - HeaderHeight) / RowHeight, 0);

            this.Invalidate();


            base.OnSizeChanged(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            Keys keyCode = e.KeyCode;

            switch (keyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // Without this, arrow keys would move focus to the next control instead of
                    // reaching OnKeyDown.
                    e.IsInputKey = true;
                    break;
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Any key ends a mouse drag first, so its timer cannot override the key's caret move.
            StopMouseSelection();

            Keys keyCode = e.KeyCode;
            Point scroll;

            switch (keyCode)
            {
                case Keys.Left:
                    // Left at column 0 wraps to column 15 of the previous row; at offset 0 nothing
                    // moves. Each arrow passes Shift as the extend flag and rounds the scroll
                    // position.
                    if (columnIndex == 0)
                    {
                        if (rowIndex > 0)
                        {
                            SelectCellInternal(rowIndex - 1, 15, e.Shift, false, true);
                        }
                    }
                    else
                    {
                        SelectCellInternal(rowIndex, columnIndex - 1, e.Shift, false, true);
                    }

                    ScrollToCaret(true);
                    e.Handled = true;
                    break;

                case Keys.Right:
                    // Right at column 15 wraps to column 0 of the next row. The row may equal
                    // rowCount, and SelectCellInternal then clamps the caret to the end of the
                    // data.
                    if (columnIndex == 15)
                    {
                        if (rowIndex < rowCount)
                        {
                            SelectCellInternal(rowIndex + 1, 0, e.Shift, false, true);
                        }
                    }
                    else
                    {
                        SelectCellInternal(rowIndex, columnIndex + 1, e.Shift, false, true);
                    }

                    ScrollToCaret(true);
                    e.Handled = true;
                    break;

                case Keys.Up:
                    if (rowIndex != 0)
                    {
                        if (rowIndex - 1 > -1)
                        {
                            SelectCellInternal(rowIndex - 1, columnIndex, e.Shift, false, true);
                        }
                    }

                    ScrollToCaret(true);
                    e.Handled = true;
                    break;

                case Keys.Down:
                    if (rowIndex + 1 < rowCount)
                    {
                        SelectCellInternal(rowIndex + 1, columnIndex, e.Shift, false, true);
                    }

                    ScrollToCaret(true);
                    e.Handled = true;
                    break;

                case Keys.Home:
                    // Home and End move within the caret's row. End asks for column 15, which
                    // SelectCellInternal clamps on a short last row.
                    SelectCellInternal(rowIndex, 0, e.Shift);
                    e.Handled = true;
                    break;

                case Keys.End:
                    SelectCellInternal(rowIndex, 15, e.Shift);
                    e.Handled = true;
                    break;

                // Scrolls one page and moves the caret by the same number of rows: LargeChange 266
                // with rowHeight 19 moves 14 rows, not above row 0.
                case Keys.PageUp:
                    scroll = AutoScrollPosition;
                    this.AutoScrollPosition = new Point(-scroll.X, -scroll.Y - VerticalScroll.LargeChange);
                    SelectCellInternal(Math.Max(rowIndex - VerticalScroll.LargeChange / rowHeight, 0), columnIndex, e.Shift);
                    e.Handled = true;
                    break;

                case Keys.PageDown:
                    scroll = AutoScrollPosition;
                    this.AutoScrollPosition = new Point(-scroll.X, -scroll.Y + VerticalScroll.LargeChange);
                    // The target row is capped at rowCount, and SelectCellInternal then clamps the
                    // caret to the data length.
                    SelectCellInternal(Math.Min(rowIndex + VerticalScroll.LargeChange / rowHeight, rowCount), columnIndex, e.Shift);
                    e.Handled = true;
                    break;

                case Keys.Insert:
                    // Toggles the field directly, bypassing the InsertMode setter, so the event is
                    // raised explicitly on the next line.
                    insertMode = insertMode == HexEditorInsertMode.Insert ? HexEditorInsertMode.Overwrite : HexEditorInsertMode.Insert;

                    OnInsertModeChanged(EventArgs.Empty);
                    break;

                default:
                    if (e.Control)
                    {
                        if (!shortcutsEnabled) { break; }

                        switch (e.KeyCode)
                        {
                            case Keys.W:
                                {
                                    break;
                                }

                            case Keys.Y:
                                {
                                    break;
                                }

                            case Keys.A:
                                {
                                    // Ctrl+A is marked handled even with no stream, so the key
                                    // does not pass on.
                                    if (stream != null) { SelectAll(); }
                                    e.Handled = true;
                                    e.SuppressKeyPress = true;
                                    break;
                                }

                            case Keys.C:
                                {
                                    // When copying is not possible the key is left unhandled and
                                    // passes on.
                                    if (!CanCopy) { break; }

                                    if (CanCopy) { Copy(); }
                                    e.Handled = true;
                                    e.SuppressKeyPress = true;
                                    break;
                                }

                            case Keys.X:
                                {
                                    if (!CanCut) { break; }

                                    if (CanCut) { Cut(); }
                                    e.Handled = true;
                                    e.SuppressKeyPress = true;
                                    break;
                                }

                            case Keys.V:
                                {
                                    if (!CanPaste()) { break; }

                                    if (CanPaste()) { Paste(); }
                                    e.Handled = true;
                                    e.SuppressKeyPress = true;
                                    break;
                                }

                            case Keys.Z:
                                {
                                    if (e.Shift)
                                    {
                                        if (!CanRedo) { break; }
                                    }
                                    else
                                    {
                                        if (!CanUndo) { break; }
                                    }

                                    e.Handled = true;
                                    e.SuppressKeyPress = true;
                                    break;
                                }
                        }
                    }
                    else if (!e.Alt && activeWorkSpace != HexEditorActiveWorkSpace.None)
                    {
                        // In the hex pane only hex-digit keys reach KeyPress; SuppressKeyPress
                        // drops every other key before a KeyPress is raised. In the text pane
                        // every key is marked handled and still goes on to KeyPress.
                        if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                        {
                            if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.F) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                            {
                                e.Handled = true;
                            }
                            else
                            {
                                e.SuppressKeyPress = true;
                            }
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (activeWorkSpace != HexEditorActiveWorkSpace.None)
            {
                if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                {
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F'))
                    {
                        System.Console.WriteLine("Pressed: '" + e.KeyChar.ToString() + "', Hex: 0x" + Convert.ToInt32(e.KeyChar).ToString("X2"));
                        e.Handled = true;
                    }
                    else if ((e.KeyChar >= 'a' && e.KeyChar <= 'f'))
                    {
                        System.Console.WriteLine("Pressed: '" + e.KeyChar.ToString() + "', Hex: 0x" + Convert.ToInt32(Char.ToUpper(e.KeyChar)).ToString("X2"));
                        e.Handled = true;
                    }
                }
                else
                {
                    // In the text pane a typed non-control character up to 255 overwrites the
                    // byte at the caret through streamWrapper, and the caret moves one byte on.
                    if (!ReadOnly && !Char.IsControl(e.KeyChar) && e.KeyChar <= 255)
                    {
                        System.Console.WriteLine("Pressed: '" + e.KeyChar.ToString() + "', Hex: 0x" + Convert.ToInt32(e.KeyChar).ToString("X2"));

                        streamWrapper.Position = Position;
                        streamWrapper.WriteByte((byte)e.KeyChar);
                        // Position is selectionEnd. Select then puts both ends one byte later,
                        // clamped to length, which collapses any selection and moves the caret on.
                        Select(Position + 1, Position + 1);
                        e.Handled = true;
                    }
                }
            }

            base.OnKeyPress(e);
        }

        private string BytesToString(byte[] buffer, int start, int length, int itemsPerRow = 16)
        {
            StringBuilder sb = new StringBuilder();

            for (var a = start; a < length; a += itemsPerRow)
            {
                for (int i = 0; i < itemsPerRow; i++)
                {
                    var index = a + i;

                    if (index >= buffer.Length || index >= length)
                    {
                        break;
                    }
                    
                    if (buffer[index] == 129 || buffer[index] == 141 || buffer[index] == 143 || buffer[index] == 144 || buffer[index] == 157)
                    {
                        sb.Append(' ');
                    }
                    else if (buffer[index] == 127)
                    {
                        if (i > 0) { sb.Append(' '); sb.Append(' '); }
                        sb.Append(Encoding.Default.GetString(new byte[] { buffer[index] }));
                    }
                    else if (buffer[index] == 153)
                    {
                        if (i > 0) { sb.Append(' '); }
                        sb.Append(Encoding.Default.GetString(new byte[] { buffer[index] }));
                    }
                    else
                    {
                        sb.Append((buffer[index] <= 31) ? "." : Encoding.Default.GetString(new byte[] { buffer[index] }));
                    }
                }

                sb.AppendLine();
            }

            return sb.ToString();
        }


        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Resets the selection, forgets the stream reference, and lays out again. Without a stream
        /// UpdateLayout shows a single empty row.
        /// </summary>
        public void Clear()
        {
            ClearSelection(false);

            if (stream != null)
            {
                stream = null;
            }

            UpdateLayout();
        }

        /// <summary>
        /// The array becomes the backing store of a MemoryStream, and its length is taken as the
        /// data length before the wrapper is created and the layout measured.
        /// </summary>
        public void Load(byte[] array)
        {
            if (array == null) { throw new ArgumentNullException("array"); }

            ClearSelection(false);

            stream = new MemoryStream(array);
            length = array.Length;

            streamWrapper = new OverlayStreamWrapper(stream);

            UpdateLayout();
            Invalidate();

            OnStreamLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// The stream's length is read once and cast to int; later growth of the stream is not
        /// reflected in length or rowCount.
        /// </summary>
        public void Load(Stream stream)
        {
            if (stream == null) { throw new ArgumentNullException("stream"); }

            ClearSelection(false);

            this.stream = stream;
            length = (int)stream.Length;
            streamWrapper = new OverlayStreamWrapper(stream);

            UpdateLayout();
            Invalidate();

            OnStreamLoaded(EventArgs.Empty);
        }

        public void Save(string filename)
        {
            // Rewinds the wrapper and writes whatever it returns for its full length to the file,
            // so the bytes saved come from the wrapper rather than the raw stream.
            streamWrapper.Position = 0;

            File.WriteAllBytes(filename, streamWrapper.ReadBytes((int)streamWrapper.Length));
        }

        /// <summary>
        /// Rows needed for the current stream length, rounded up: 33 bytes give 2 rows plus a
        /// remainder, so 3. It is 0 without a handle or a stream.
        /// </summary>
        public int GetRowCount()
        {
            if (!IsHandleCreated || stream == null)
            {
                return 0;
            }

            long temp;
            long rows = Math.DivRem(stream.Length, 16, out temp);

            if (temp > 0)
            {
                ++rows;
            }

            return (int)rows;
        }

        public int GetRowIndexAt(Point location)
        {
            if (!IsHandleCreated || stream == null)
            {
                return -1;
            }

            Point scroll = AutoScrollPosition;

            // Scroll.Y cancels out, so this rejects any point whose client Y lies in the header
            // strip.
            if (scroll.Y + location.Y < scroll.Y + headerHeight)
            {
                return -1;
            }

            // Client Y becomes a content offset below the header: with scroll 0, header 22 and
            // rowHeight 19, Y 60 gives 38 and row 2. Rows past the last one give -1.
            int ofs = -scroll.Y - headerHeight + location.Y;
            int fmod;
            int row = Math.DivRem(ofs, rowHeight, out fmod);
            int MaximumIndex = GetRowCount();

            if (row >= MaximumIndex)
            {
                return -1;
            }
            System.Console.WriteLine("RowIndex: " + row.ToString() + ", " + ofs.ToString() + ", " + fmod.ToString());
            return row;
        }

        protected int GetBottomRowIndex()
        {
            if (!IsHandleCreated || stream == null)
            {
                return -1;
            }

            int fmod;
            // Counts rows from the scroll offset to the bottom client edge and steps back one when
            // the last is partial: offset 0, height 300 and rowHeight 19 give 15 remainder 15, so
            // 14. The result is capped at the last row.
            int row = Math.DivRem(-AutoScrollPosition.Y + this.ClientSize.Height, rowHeight, out fmod);
            if (fmod > 0) { row--; }
            int MaximumIndex = GetRowCount();

            if (row >= MaximumIndex)
            {
                return MaximumIndex - 1;
            }

            return row;
        }

        public int GetTopRowIndex()
        {
            if (!IsHandleCreated || stream == null)
            {
                return -1;
            }

            int fmod;
            // A partially scrolled-off top row is skipped: offset 50 with rowHeight 19 gives 2
            // remainder 12, so row 3.
            int row = Math.DivRem(-AutoScrollPosition.Y, rowHeight, out fmod);
            if (fmod > 0) { row++; }
            int MaximumIndex = GetRowCount();

            if (row >= MaximumIndex)
            {
                return MaximumIndex - 1;
            }

            return row;
        }

        public HexEditorHitTestInfo HitTest(Point location)
        {
            return HitTest(location, false);
        }

        public HexEditorHitTestInfo HitTest(Point location, bool nearest)
        {
            if (!IsHandleCreated || stream == null)
            {
                return null;
            }

            Point scroll = AutoScrollPosition;

            // x and y are the positive scroll offsets. x + pointX and y + pointY turn a client
            // point into content coordinates.
            int x = -scroll.X;
            int y = -scroll.Y;
            Rectangle clientRectangle;
            Point point;

            // In nearest mode the point is first clamped into the data grid, so drags outside the
            // grid still resolve to a cell.
            if (nearest)
            {
                int pX = location.X;
                int pY = location.Y;

                clientRectangle = new Rectangle(scroll.X + rawColumnsPadding, scroll.Y + headerHeight, rowWidth + textColumnWidth, rowHeight * rowCount);

                // A point above the rows and right of the hex area jumps into the text pane's
                // first row.
                if (((x + pX) > (rawColumnsPadding + rowWidth)) && ((y + pY) < headerHeight))
                {
                    pX = scroll.X + textColumnsPadding;
                    pY = scroll.Y + rowHeight;
                }
                else
                {
                    // Left of the hex area snaps to its first column. The gap between the panes
                    // snaps to the hex end, and past the text pane it snaps inside its right edge.
                    // Y clamps between the first row and the last row's bottom.
                    if ((x + pX) < (rawColumnsPadding - (textColumnWidth / 2)))
                    {
                        pX = scroll.X + rawColumnsPadding;
                    }
                    else if ((((x + pX) >= (rawColumnsPadding + rawRowWidth)) && ((x + pX) < (textColumnsPadding - (textColumnWidth / 2)))))
                    {
                        pX = scroll.X + (rawColumnsPadding + rawRowWidth);
                    }
                    else if ((x + pX) > (rawColumnsPadding + rowWidth + textColumnWidth))
                    {
                        pX = scroll.X + (rawColumnsPadding + rowWidth - 1);
                    }

                    if ((y + pY) < headerHeight)
                    {
                        pY = scroll.Y + headerHeight;
                    }
                    else if ((y + pY) > headerHeight + rowHeight * rowCount)
                    {
                        pY = scroll.Y + (headerHeight + rowHeight * rowCount - 1);
                    }
                }

                point = new Point(pX, pY);
            }
            else
            {
                // Outside nearest mode the live area starts half a text cell left of the hex pane,
                // runs below the header to the client bottom, and ends at the text pane's right
                // edge or the client edge.
                clientRectangle = Rectangle.FromLTRB(scroll.X + rawColumnsPadding - (textColumnWidth / 2), scroll.Y + headerHeight, Math.Min(scroll.X + (rawColumnsPadding + rowWidth + textColumnWidth), this.ClientSize.Width), this.ClientSize.Height);
                point = location;
            }

            if (clientRectangle.Contains(point))
            {
                // HexMatrix
                Rectangle rawClientRectangle;

                if (nearest)
                {
                    rawClientRectangle = Rectangle.FromLTRB(scroll.X + (rawColumnsPadding - (textColumnWidth / 2)), scroll.Y + headerHeight, scroll.X + (rawColumnsPadding + rawRowWidth + textColumnWidth), scroll.Y + (headerHeight + rowHeight * rowCount));
                }
                else
                {
                    rawClientRectangle = Rectangle.FromLTRB(scroll.X + (rawColumnsPadding - (textColumnWidth / 2)), scroll.Y + headerHeight, scroll.X + (rawColumnsPadding + rawRowWidth + textColumnWidth), this.ClientSize.Height);
                }

                // The hex hit area also extends half a text cell to each side, so a press just
                // beside the grid still lands in it.
                if (rawClientRectangle.Contains(point))
                {
                    int glyphColumnIndex = 0;
                    int glyphRowIndex = 0;
                    int glyphIndex = 0;
                    int mod;

                    // The group comes from X + t / 2 over the group width, and the loop then
                    // counts bytes inside the group. With G 45, C 18, t 10: X 20 gives group 0,
                    // byte 1; X 5 gives byte 0; X 40, in the trailing space, gives group 1, byte
                    // 2.
                    glyphColumnIndex = Math.DivRem(x + point.X - rawColumnsPadding + (textColumnWidth / 2), rawColumnGroupWidth, out mod);
                    glyphRowIndex = Math.DivRem(y + point.Y - headerHeight, rowHeight, out mod);

                    while (x + point.X - rawColumnsPadding - (textColumnWidth / 2) > rawColumnGroupWidth * glyphColumnIndex + rawColumnWidth * glyphIndex + textColumnWidth / 2)
                    {
                        glyphIndex++;
                    }

                    glyphIndex += glyphColumnIndex * 2;

                    // A byte column past 15 becomes column 0 of the next row.
                    if (glyphIndex > 15)
                    {
                        glyphIndex = 0;
                        glyphRowIndex++;
                    }

                    if (glyphRowIndex > rowCount)
                    {
                        glyphRowIndex = rowCount;
                    }

                    long rawLength = length;

                    // Anything past the data end clamps to the offset equal to length, the
                    // boundary after the last byte. With length 37 that is row 2, column 5.
                    if ((glyphRowIndex * 16) + glyphIndex > rawLength)
                    {
                        glyphRowIndex = (int)(rawLength / 16);
                        glyphIndex = (int)(rawLength % 16);
                    }

                    return new HexEditorHitTestInfo(location, glyphIndex, glyphRowIndex, (glyphRowIndex * 16) + glyphIndex, HexEditorActiveWorkSpace.Binary);
                }

                // TextMatrix
                if (nearest)
                {
                    rawClientRectangle = Rectangle.FromLTRB(scroll.X + (textColumnsPadding - (textColumnWidth / 2)), scroll.Y + headerHeight, scroll.X + (textColumnsPadding + textRowWidth + textColumnWidth), scroll.Y + (headerHeight + rowHeight * rowCount));
                }
                else
                {
                    rawClientRectangle = Rectangle.FromLTRB(scroll.X + (textColumnsPadding - (textColumnWidth / 2)), scroll.Y + headerHeight, scroll.X + (textColumnsPadding + textRowWidth + textColumnWidth), this.ClientSize.Height);
                }

                if (rawClientRectangle.Contains(point))
                {
                    int glyphColumnIndex = 0;
                    int glyphRowIndex = 0;
                    int mod;

                    // Text cells round to the nearest cell boundary: with t 10, X 14 gives 19 / 10
                    // = 1 and X 16 gives 2. Column 16 wraps to the next row.
                    glyphColumnIndex = Math.DivRem(x + point.X - textColumnsPadding + (textColumnWidth / 2), textColumnWidth, out mod);
                    glyphRowIndex = Math.DivRem(y + point.Y - headerHeight, rowHeight, out mod);

                    if (glyphColumnIndex > 15)
                    {
                        glyphColumnIndex = 0;
                        glyphRowIndex++;
                    }

                    if (glyphRowIndex > rowCount)
                    {
                        glyphRowIndex = rowCount;
                    }

                    long rawLength = length;

                    if ((glyphRowIndex * 16) + glyphColumnIndex > rawLength)
                    {
                        glyphRowIndex = (int)(rawLength / 16);
                        glyphColumnIndex = (int)(rawLength % 16);
                    }

                    return new HexEditorHitTestInfo(location, glyphColumnIndex, glyphRowIndex, (glyphRowIndex * 16) + glyphColumnIndex, HexEditorActiveWorkSpace.Text);
                }
            }

            return null;
        }

        /// <summary>
        /// Same mapping as the public overload, but measured against the given scroll offsets
        /// instead of the current AutoScrollPosition.
        /// </summary>
        protected HexEditorHitTestInfo HitTest(Point location, Point scrollPosition, bool nearest)
        {
            if (!IsHandleCreated || stream == null)
            {
                return null;
            }

            int x = -scrollPosition.X;
            int y = -scrollPosition.Y;
            Rectangle clientRectangle;
            Point point;

            if (nearest)
            {
                int pX = location.X;
                int pY = location.Y;

                clientRectangle = new Rectangle(scrollPosition.X + rawColumnsPadding, scrollPosition.Y + headerHeight, rowWidth + textColumnWidth, rowHeight * rowCount);

                if (((x + pX) > (rawColumnsPadding + rowWidth)) && ((y + pY) < headerHeight))
                {
                    pX = scrollPosition.X + textColumnsPadding;
                    pY = scrollPosition.Y + rowHeight;
                }
                else
                {
                    if ((x + pX) < (rawColumnsPadding - (textColumnWidth / 2)))
                    {
                        pX = scrollPosition.X + rawColumnsPadding;
                    }
                    else if ((((x + pX) >= (rawColumnsPadding + rawRowWidth)) && ((x + pX) < (textColumnsPadding - (textColumnWidth / 2)))))
                    {
                        pX = scrollPosition.X + (rawColumnsPadding + rawRowWidth);
                    }
                    else if ((x + pX) > (rawColumnsPadding + rowWidth + textColumnWidth))
                    {
                        pX = scrollPosition.X + (rawColumnsPadding + rowWidth - 1);
                    }

                    if ((y + pY) < headerHeight)
                    {
                        pY = scrollPosition.Y + headerHeight;
                    }
                    else if ((y + pY) > headerHeight + rowHeight * rowCount)
                    {
                        pY = scrollPosition.Y + (headerHeight + rowHeight * rowCount - 1);
                    }
                }

                point = new Point(pX, pY);
            }
            else
            {
                clientRectangle = Rectangle.FromLTRB(scrollPosition.X + rawColumnsPadding - (textColumnWidth / 2), scrollPosition.Y + headerHeight, Math.Min(scrollPosition.X + (rawColumnsPadding + rowWidth + textColumnWidth), this.ClientSize.Width), this.ClientSize.Height);
                point = location;
            }

            if (clientRectangle.Contains(point))
            {
                // HexMatrix
                Rectangle rawClientRectangle;

                if (nearest)
                {
                    rawClientRectangle = Rectangle.FromLTRB(scrollPosition.X + (rawColumnsPadding - (textColumnWidth / 2)), scrollPosition.Y + headerHeight, scrollPosition.X + (rawColumnsPadding + rawRowWidth + textColumnWidth), scrollPosition.Y + (headerHeight + rowHeight * rowCount));
                }
                else
                {
                    rawClientRectangle = Rectangle.FromLTRB(scrollPosition.X + (rawColumnsPadding - (textColumnWidth / 2)), scrollPosition.Y + headerHeight, scrollPosition.X + (rawColumnsPadding + rawRowWidth + textColumnWidth), this.ClientSize.Height);
                }

                if (rawClientRectangle.Contains(point))
                {
                    int glyphColumnIndex = 0;
                    int glyphIndex = 0;
                    int glyphRowIndex = 0;

                    glyphColumnIndex = Math.DivRem(x + point.X - rawColumnsPadding + (textColumnWidth / 2), rawColumnGroupWidth, out int mod);
                    glyphRowIndex = Math.DivRem(y + point.Y - headerHeight, rowHeight, out mod);

                    while (x + point.X - rawColumnsPadding - (textColumnWidth / 2) > rawColumnGroupWidth * glyphColumnIndex + rawColumnWidth * glyphIndex + textColumnWidth / 2)
                    {
                        glyphIndex++;
                    }

                    glyphIndex += glyphColumnIndex * 2;

                    if (glyphIndex > 15)
                    {
                        glyphIndex = 0;
                        glyphRowIndex++;
                    }

                    if (glyphRowIndex > rowCount)
                    {
                        glyphRowIndex = rowCount;
                    }

                    long rawLength = length;

                    if ((glyphRowIndex * 16) + glyphIndex > rawLength)
                    {
                        glyphRowIndex = (int)(rawLength / 16);
                        glyphIndex = (int)(rawLength % 16);
                    }

                    return new HexEditorHitTestInfo(location, glyphIndex, glyphRowIndex, (glyphRowIndex * 16) + glyphIndex, HexEditorActiveWorkSpace.Binary);
                }

                // TextMatrix
                if (nearest)
                {
                    rawClientRectangle = Rectangle.FromLTRB(scrollPosition.X + (textColumnsPadding - (textColumnWidth / 2)), scrollPosition.Y + headerHeight, scrollPosition.X + (textColumnsPadding + textRowWidth + textColumnWidth), scrollPosition.Y + (headerHeight + rowHeight * rowCount));
                }
                else
                {
                    rawClientRectangle = Rectangle.FromLTRB(scrollPosition.X + (textColumnsPadding - (textColumnWidth / 2)), scrollPosition.Y + headerHeight, scrollPosition.X + (textColumnsPadding + textRowWidth + textColumnWidth), this.ClientSize.Height);
                }

                if (rawClientRectangle.Contains(point))
                {
                    int glyphColumnIndex = 0;
                    int glyphRowIndex = 0;

                    glyphColumnIndex = Math.DivRem(x + point.X - textColumnsPadding + (textColumnWidth / 2), textColumnWidth, out int mod);
                    glyphRowIndex = Math.DivRem(y + point.Y - headerHeight, rowHeight, out mod);

                    if (glyphColumnIndex > 15)
                    {
                        glyphColumnIndex = 0;
                        glyphRowIndex++;
                    }

                    if (glyphRowIndex > rowCount)
                    {
                        glyphRowIndex = rowCount;
                    }

                    long rawLength = length;

                    if ((glyphRowIndex * 16) + glyphColumnIndex > rawLength)
                    {
                        glyphRowIndex = (int)(rawLength / 16);
                        glyphColumnIndex = (int)(rawLength % 16);
                    }

                    return new HexEditorHitTestInfo(location, glyphColumnIndex, glyphRowIndex, (glyphRowIndex * 16) + glyphColumnIndex, HexEditorActiveWorkSpace.Text);
                }
            }

            return null;
        }

        /// <summary>
        /// The private binary format can be pasted into either pane. Plain text is accepted only
        /// while the text pane is active.
        /// </summary>
        public bool CanPaste(DataFormats.Format clipFormat)
        {
            if (stream != null)
            {
                if (clipFormat.Name == "TE_HexEditor_Binary")
                {
                    return true;
                }
                else if (activeWorkSpace == HexEditorActiveWorkSpace.Text)
                {
                    if (clipFormat.Name == DataFormats.Text)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same rule as the overload above, checked against what the clipboard currently holds.
        /// </summary>
        public bool CanPaste()
        {
            if (stream != null)
            {
                if (Clipboard.ContainsData("TE_HexEditor_Binary"))
                {
                    return true;
                }
                else if (activeWorkSpace == HexEditorActiveWorkSpace.Text)
                {
                    if (Clipboard.ContainsText(TextDataFormat.Text))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the selected bytes to the private binary format, as the menu's Copy does.
        /// </summary>
        public void Copy()
        {
            // Reads selectionLength bytes from the lower end of the selection in the underlying
            // stream, moving that stream's position. The stream must be loaded; OnKeyDown checks
            // CanCopy before calling.
            byte[] t = new byte[selectionLength];
            stream.Position = Math.Min(selectionStart, selectionEnd);
            stream.Read(t, 0, selectionLength);
            Clipboard.SetData("TE_HexEditor_Binary", t);
        }

        public void Cut()
        {
            throw new NotImplementedException("Le code pour \"" + miCut.Text + "\" n'est pas terminé !");
        }

        public void Delete()
        {
            throw new NotImplementedException("Le code pour \"" + miDelete.Text + "\" n'est pas terminé !");
        }

        public void Paste()
        {
            throw new NotImplementedException("Le code pour \"" + miPaste.Text + "\" n'est pas terminé !");
        }

        /// <summary>
        /// Moves the anchor, caret and caret cell to offset 0 with an empty selection. Load
        /// invalidates after calling it.
        /// </summary>
        public void ClearSelection(bool invalidate = true)
        {
            selectionStart = 0;
            selectionEnd = 0;
            selectionLength = 0;
            columnIndex = 0;
            rowIndex = 0;
        }

        /// <summary>
        /// Places the caret on a cell and collapses the selection. Scrolling, if asked, keeps the
        /// exact offset without rounding.
        /// </summary>
        public void SelectCell(int rowIndex, int columnIndex, bool scrollToCaret = true)
        {
            SelectCellInternal(rowIndex, columnIndex, false, scrollToCaret, false);
        }

        private void SelectCellInternal(int rowIndex, int columnIndex, bool appendSelection, bool scrollToCaret = true, bool round = true)
        {
            long rawLength = length;

            if (rowIndex < 0) { rowIndex = 0; }
            if (columnIndex < 0) { columnIndex = 0; }

            // Requests past the data end clamp to its last row and to a column no later than the
            // end. With length 37, row 5 column 3 becomes offset 35, and row 2 column 9 becomes
            // 37.
            if (16 * rowIndex + columnIndex > rawLength)
            {
                rowIndex = (int)(rawLength / 16);

                if (columnIndex > (int)(rawLength % 16))
                {
                    columnIndex = (int)(rawLength % 16);
                }
            }

            // Extending keeps the anchor and moves only selectionEnd; otherwise both ends collapse
            // onto the new offset.
            if (appendSelection)
            {
                selectionEnd = (rowIndex * 16) + columnIndex;
                selectionLength = Math.Max(selectionStart, selectionEnd) - Math.Min(selectionStart, selectionEnd);
            }
            else
            {
                selectionStart = (rowIndex * 16) + columnIndex;
                selectionEnd = (rowIndex * 16) + columnIndex;
                selectionLength = 0;
            }

            bool done;

            // SelectionChanged fires only when the caret cell moves. Extending or collapsing at
            // the same cell does not raise it, though the view still repaints.
            if (this.rowIndex != rowIndex || this.columnIndex != columnIndex)
            {
                this.rowIndex = rowIndex;
                this.columnIndex = columnIndex;
                done = true;
            }
            else
            {
                done = false;
            }

            if (scrollToCaret)
            {
                ScrollToCaret(false, round);
            }

            this.Invalidate();

            if (done)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clamps both ends into 0 to length and puts the caret at end. Select(7, 3) selects bytes
        /// 3 to 6 with the caret at row 0, column 3. It does not raise SelectionChanged.
        /// </summary>
        public void Select(int start, int end, bool scrollToCaret = true)
        {
            long rawLength = length;

            if (start > rawLength)
            {
                start = (int)rawLength;
            }
            else if (start < 0)
            {
                start = 0;
            }

            if (end > rawLength)
            {
                end = (int)rawLength;
            }
            else if (end < 0)
            {
                end = 0;
            }

            selectionStart = start;
            selectionEnd = end;
            selectionLength = Math.Max(start, end) - Math.Min(start, end);

            rowIndex = end / 16;
            columnIndex = end % 16;

            if (scrollToCaret)
            {
                ScrollToCaret(false, false);
            }

            this.Invalidate();
        }

        public void SelectAll()
        {
            // Caret ends at the data end, row length / 16 and column length % 16, and the view
            // does not scroll to it.
            Select(0, this.length, false);
        }

        protected internal bool ScrollToCaret(bool invalidate = true, bool round = true)
        {
            // Returns false without scrolling until the caret is shown, which happens only after
            // the control gets focus, so selecting from code before then does not scroll.
            if (!showCaret || activeWorkSpace == HexEditorActiveWorkSpace.None || columnIndex == -1 || rowIndex == -1)
            {
                return false;
            }

            if (IsHandleCreated)
            {
                Rectangle clientRectangle = this.ClientRectangle;
                Rectangle rowColumn;

                if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                {
                    // Caret cell in content coordinates without the header. The client rectangle
                    // below loses the header's height, so both are measured from the top of the
                    // row area.
                    rowColumn = new Rectangle(rawColumnsPadding + rawColumnGroupWidth * (columnIndex / 2) + rawColumnWidth * (columnIndex % 2), rowHeight * rowIndex, rawColumnWidth, rowHeight);
                }
                else
                {
                    rowColumn = new Rectangle(textColumnsPadding + textColumnWidth * columnIndex, rowHeight * rowIndex, textColumnWidth, rowHeight);
                }

                rowColumn.Offset(AutoScrollPosition.X, AutoScrollPosition.Y);

                int newScrollPosX;
                int newScrollPosY;

                int positionX = -AutoScrollPosition.X;
                int positionY = -AutoScrollPosition.Y;

                clientRectangle.Height -= headerHeight;

                // A cell left of the view scrolls so it touches the left edge; one past the right
                // edge scrolls by just the overflow. The vertical case works the same way.
                if (rowColumn.X < clientRectangle.X)
                {
                    newScrollPosX = positionX + rowColumn.X;
                }
                else if (rowColumn.Right > clientRectangle.Right)
                {
                    newScrollPosX = positionX + (rowColumn.Right - clientRectangle.Right);
                }
                else
                {
                    newScrollPosX = positionX;
                }

                bool smallGrid;

                if (rowColumn.Y < clientRectangle.Y)
                {
                    newScrollPosY = positionY + rowColumn.Y;

                    smallGrid = round;
                }
                else if (rowColumn.Bottom > clientRectangle.Bottom)
                {
                    newScrollPosY = positionY + (rowColumn.Bottom - clientRectangle.Bottom);

                    smallGrid = round;
                }
                else
                {
                    newScrollPosY = positionY;
                    smallGrid = false;
                }

                // The largest value the vertical scroll bar can reach. When the row after the
                // caret, rounded up to a row boundary, would pass Maximum, the view jumps to that
                // end position.
                int lastRowHeight = VerticalScroll.Maximum - VerticalScroll.LargeChange + 1;

                if (newScrollPosY < lastRowHeight)
                {
                    int nextRowBounds = rowColumn.Y + rowHeight;

                    nextRowBounds += rowHeight - (nextRowBounds % rowHeight);

                    if (nextRowBounds > VerticalScroll.Maximum)
                    {
                        newScrollPosY = lastRowHeight;
                    }
                }

                // Posición de buscar a la línea anterior si no se muestra una línea completa del visor hex...
                if (smallGrid)
                {
                    // With rounding on and a vertical scroll needed, the offset moves up to the
                    // next multiple of rowHeight: 50 with rowHeight 19 becomes 57, so the top row
                    // starts on a boundary.
                    if ((newScrollPosY % rowHeight) != 0) { newScrollPosY += rowHeight - (newScrollPosY % rowHeight); }
                }

                // Returns true only when the scroll position changed.
                if (newScrollPosX != positionX || newScrollPosY != positionY)
                {
                    Invalidate();

                    AutoScrollPosition = new Point(newScrollPosX, newScrollPosY);

                    if (invalidate)
                    {
                        this.Invalidate();
                    }

                    return true;
                }

                if (invalidate)
                {
                    this.Invalidate();
                }
            }

            return false;
        }

        /// <summary>
        /// Rectangle covering the whole rows of the selection, from the gutter width to the
        /// client's right edge. A selection from 18 to 40 spans rows 1 to 2, two rows tall.
        /// </summary>
        protected Rectangle GetSelectionBounds()
        {
            int[] selectionBounds = new int[4];

            if (selectionLength > 0)
            {
                if (selectionStart > selectionEnd)
                {
                    selectionBounds[0] = selectionEnd / 16;
                    selectionBounds[1] = selectionEnd % 16;
                    selectionBounds[2] = selectionStart / 16;
                    selectionBounds[3] = selectionStart % 16;
                }
                else
                {
                    selectionBounds[0] = selectionStart / 16;
                    selectionBounds[1] = selectionStart % 16;
                    selectionBounds[2] = selectionEnd / 16;
                    selectionBounds[3] = selectionEnd % 16;
                }
            }
            else
            {
                selectionBounds[0] = selectionEnd / 16;
                selectionBounds[1] = selectionEnd % 16;
                selectionBounds[2] = selectionEnd / 16;
                selectionBounds[3] = selectionEnd % 16;
            }

            return new Rectangle(AutoScrollPosition.X + rowHeaderWidth, AutoScrollPosition.Y + headerHeight + (selectionBounds[0] * rowHeight), ClientSize.Width - (AutoScrollPosition.X + rowHeaderWidth), ((selectionBounds[2] * rowHeight) - (selectionBounds[0] * rowHeight)) + rowHeight);
        }

        private void StartMouseSelection()
        {
            mouseSelectionBegin = true;
        }

        private void StartMouseSelectionScroll()
        {
            // The timer is created on the first drag move. Stop and Start restart its 40 ms
            // interval.
            if (mouseSelectionScrollTimer == null)
            {
                mouseSelectionScrollTimer = new Timer();
                mouseSelectionScrollTimer.Interval = 40;

                mouseSelectionScrollTimer.Tick += new EventHandler(mouseSelectionScrollTimerHandler);
            }

            mouseSelectionScrollTimer.Stop();
            mouseSelectionScrollTimer.Start();
        }

        private void StopMouseSelection()
        {
            mouseSelectionBegin = false;
            mouseSelectionLocation = Point.Empty;

            // The timer is disposed, not just stopped, so the next drag builds a new one.
            if (mouseSelectionScrollTimer != null)
            {
                mouseSelectionScrollTimer.Stop();
                mouseSelectionScrollTimer.Dispose();
                mouseSelectionScrollTimer = null;
            }
        }

        private void StopMouseSelectionScroll()
        {
            if (mouseSelectionScrollTimer == null)
            {
                mouseSelectionScrollTimer.Stop();
            }
        }

        private void StartCaret()
        {
            // The blink timer is created once and reused. showCaret makes OnPaint and
            // ScrollToCaret treat the caret as present.
            if (animateCaretTimer == null)
            {
                animateCaretTimer = new Timer();
                animateCaretTimer.Interval = 500;
                animateCaretTimer.Tick += new EventHandler(animateCaretHandler);
            }

            showCaret = true;
            animateCaretTimer.Start();
        }

        private void StopCaret()
        {
            showCaret = false;

            if (animateCaretTimer != null)
            {
                animateCaretTimer.Stop();
            }

            // The caret strip is repainted with showCaret off, so the line disappears. caretState
            // goes back to 0, so the next StartCaret begins in the visible half.
            InvalidateCaret();
            caretState = 0;
        }

        private void UpdateLayout()
        {
            // Writes the cached heights directly, replacing whatever the lazy HeaderHeight and
            // RowHeight getters stored.
            headerHeight = FontHeight + 5;
            rowHeight = FontHeight + 2;

            using (var graphics = this.CreateGraphics())
            {
                // Widths come from measuring sample strings in the current font. Hex cells, groups
                // and rows are the widths of "00", "0000 " and the header.
                rawRowWidth = TextRenderer.MeasureText(graphics, rawColumnHeader, this.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                rawColumnWidth = TextRenderer.MeasureText(graphics, "00", this.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                rawColumnGroupWidth = TextRenderer.MeasureText(graphics, "0000 ", this.Font, Size.Empty, TextFormatFlags.NoPadding).Width;

                if (stream == null)
                {
                    var texto = "0000";

                    rowHeaderWidth = TextRenderer.MeasureText(graphics, texto, Font, Size.Empty, TextFormatFlags.NoPadding).Width;

                    // With no stream there is one empty row and a gutter four zeros wide.
                    rowCount = 1;
                }
                else
                {
                    long remainder;
                    long rows = Math.DivRem((long)length, 16, out remainder);

                    if (remainder > 0)
                    {
                        ++rows;
                    }

                    rowCount = (int)rows;

                    uint[,] paddingTable = { { 0xFF, 4 }, { 0xFFFF, 6 }, { 0xFFFFFF, 8 } };

                    int paddingTableIndex = 0;
                    int paddingTablePadding = 2;

                    // Label digits follow the largest offset, rowCount * 16. Up to 0xFF uses 2
                    // digits; 4096 bytes pass 0xFF but not 0xFFFF, so 4 digits.
                    while (paddingTableIndex < 3 && (rowCount * 16 > paddingTable[paddingTableIndex, 0]))
                    {
                        paddingTableIndex++;
                    }

                    if (paddingTableIndex > 0)
                    {
                        paddingTablePadding = (int)paddingTable[paddingTableIndex - 1, 1];
                    }

                    // Two extra zeros stand for the "0x" prefix, so the gutter fits labels like
                    // 0x0FF0 in a fixed-pitch font.
                    var texto = "00" + new string('0', paddingTablePadding);

                    rowHeaderWidth = TextRenderer.MeasureText(graphics, texto, this.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                }

                // One pixel is added to each text cell, and one per character to the text row,
                // keeping neighbouring characters apart.
                textColumnWidth = TextRenderer.MeasureText(graphics, "0", this.Font, Size.Empty, TextFormatFlags.NoPadding).Width + 1;
                textRowWidth = TextRenderer.MeasureText(graphics, textColumnHeader, this.Font, Size.Empty, TextFormatFlags.NoPadding).Width + textColumnHeader.Length;
            }

            // Horizontal layout from left to right: margin, gutter, spacing, hex pane, a 20-pixel
            // gap, then the text pane.
            rawColumnsPadding = rowHeaderWidth + padding + spacing;
            textColumnsPadding = rawColumnsPadding + rawRowWidth + 20;
            rowWidth = rawRowWidth + textRowWidth + 20;

            int hexViewHeight = headerHeight + rowHeight * rowCount;

            // Height rounds up to a whole number of rows, adding a full row when already exact.
            // Header 22, rowHeight 19 and 3 rows give 79, then 95.
            this.AutoScrollMinSize = new Size(
                rawColumnsPadding + rowWidth + 20,
                hexViewHeight + (rowHeight - (hexViewHeight % rowHeight)));

            VerticalScroll.SmallChange = rowHeight;
            // One line step is one row, and a page is the number of whole rows below the header.
            VerticalScroll.LargeChange = rowHeight * Math.Max((ClientSize.Height - headerHeight) / rowHeight, 0);
            // Scroll values start at the header height. Setting AutoScrollMinSize turns AutoScroll
            // on, and .NET then ignores Minimum; Mono applies it and breaks its own layout.
            if (!AutoScroll) VerticalScroll.Minimum = headerHeight;
        }

        /// <summary>
        /// Repaints only a one-pixel strip at the caret's left edge in the active pane, enough for
        /// the blinking line without redrawing the row.
        /// </summary>
        protected void InvalidateCaret()
        {
            if (activeWorkSpace != HexEditorActiveWorkSpace.None)
            {
                if (activeWorkSpace == HexEditorActiveWorkSpace.Binary)
                {
                    this.Invalidate(new Rectangle(AutoScrollPosition.X + (rawColumnsPadding + rawColumnGroupWidth * (columnIndex / 2) + rawColumnWidth * (columnIndex % 2)), AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex), 1, rowHeight - 1));
                }
                else
                {
                    this.Invalidate(new Rectangle(AutoScrollPosition.X + (textColumnsPadding + textColumnWidth * columnIndex), AutoScrollPosition.Y + (headerHeight + rowHeight * rowIndex), 1, rowHeight - 1));
                }
            }
        }

        private MethodInfo miScrollThumb = null;

        private int GetScrollThumbPosition(int sb)
        {
            if (miScrollThumb == null)
            {
                miScrollThumb = typeof(ScrollableControl).GetMethod("ScrollThumbPosition", BindingFlags.NonPublic | BindingFlags.Instance);
            }

            if (miScrollThumb != null)
            {
                return (int)miScrollThumb.Invoke(this, new object[] { sb });
            }

            return 0;
        }

        /// <summary>
        /// Searches from the anchor to the end of the data and stops at the first match.
        /// </summary>
        public HexBoxFindResult Find(byte[] buffer)
        {
            return Find(buffer, selectionStart, (length - selectionStart), HexBoxFinds.SingleInstance);
        }

        public HexBoxFindResult Find(byte[] buffer, int start, int length)
        {
            return Find(buffer, start, length, HexBoxFinds.SingleInstance);
        }

        public HexBoxFindResult Find(byte[] buffer, int start, int length, HexBoxFinds options)
        {
            int matched = 0;
            int bufferLenth = buffer.Length;

            // Data is scanned in chunks of at most 256 bytes read through the wrapper. matched
            // counts how many pattern bytes match so far and carries across chunk boundaries.
            byte[] tempBuffer = new byte[256];
            int tempBufferLength = 256;
            int tempBufferPos = start;

            var findStack = new List<HexBoxFindResult.Find>();
            bool matchedSomething = false;

            streamWrapper.Position = start;
            // Each read asks for the bytes still left in the range: start 100 and length 600 give
            // reads of 256, 256 and 88.
            tempBufferLength = streamWrapper.Read(tempBuffer, 0, Math.Min(256, start + length - tempBufferPos));

            if ((options & HexBoxFinds.SingleInstance) != 0)
            {
                while (tempBufferLength > 0)
                {
                    for (int i = 0; i < tempBufferLength; i++)
                    {
                        // matched is incremented as it is compared, so after a mismatch matched -
                        // 1 is the prefix length that held before this byte.
                        if (tempBuffer[i] == buffer[matched++])
                        {
                            if (matched >= bufferLenth)
                            {
                                // The match offset is the absolute position of its last byte minus
                                // the pattern length plus one: chunk at 356, i 3, pattern 4 bytes
                                // gives 356.
                                findStack.Add(new HexBoxFindResult.Find(tempBufferPos + i + 1 - bufferLenth, bufferLenth));

                                return new HexBoxFindResult(findStack);
                            }
                        }
                        else
                        {
                            // On a mismatch the scan resumes from the longest pattern prefix that
                            // still ends at this byte, rather than from zero.
                            matched = FallBack(buffer, matched - 1, tempBuffer[i]);
                        }
                    }

                    tempBufferPos += tempBufferLength;
                    tempBufferLength = streamWrapper.Read(tempBuffer, 0, Math.Min(256, start + length - tempBufferPos));
                }
            }

            while (tempBufferLength > 0)
            {
                for (int i = 0; i < tempBufferLength; i++)
                {
                    if (tempBuffer[i] == buffer[matched++])
                    {
                        if (matched >= bufferLenth)
                        {
                            if (!matchedSomething) { matchedSomething = true; }

                            // In the collect-all loop matched restarts at 0 after each hit, so
                            // found ranges never overlap.
                            matched = 0;

                            findStack.Add(new HexBoxFindResult.Find(tempBufferPos + i + 1 - bufferLenth, bufferLenth));
                        }
                    }
                    else
                    {
                        matched = FallBack(buffer, matched - 1, tempBuffer[i]);
                    }
                }

                tempBufferPos += tempBufferLength;
                tempBufferLength = streamWrapper.Read(tempBuffer, 0, Math.Min(256, start + length - tempBufferPos));
            }

            // Returns null when nothing matched; when SingleInstance finds no match, this loop
            // sees no data left and also ends with null.
            if (matchedSomething)
            {
                return new HexBoxFindResult(findStack);
            }

            return null;
        }

        /// <summary>
        /// The length of the longest tail of buffer[0..matched-1] followed by current that is also
        /// a prefix of buffer, so a mismatch resumes from the longest partial match.
        /// </summary>
        private static int FallBack(byte[] buffer, int matched, byte current)
        {
            // Tries each shorter prefix length k. The last k - 1 matched bytes must equal the
            // first k - 1, and current must equal byte k - 1. With pattern A B A C, prefix A B A
            // and current B, k 3 fails and k 2 returns 2.
            for (int k = matched; k > 0; k--)
            {
                int j = 0;
                while (j < k - 1 && buffer[j] == buffer[matched - k + 1 + j]) { j++; }
                if (j == k - 1 && buffer[k - 1] == current) { return k; }
            }

            return 0;
        }
        #endregion


        #region Windows Methods
        private void Wm_Scroll(ref Message m)
        {
            try
            {
                // One particular notification with no scroll-bar handle goes straight to the
                // default handler. Every other scroll message first repaints the whole control
                // through OnScrolling.
                if (m.WParam == (IntPtr)8 && m.LParam == IntPtr.Zero)
                {
                    base.WndProc(ref m);
                }
                else
                {
                    OnScrolling(EventArgs.Empty);
                    base.WndProc(ref m);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void Wm_NCPaint(ref Message m)
        {
            try
            {
                if (borderStyle == BorderStyle.Fixed3D && Application.RenderWithVisualStyles)
                {
                    // With scroll bars present, the default handler runs first so it draws them;
                    // the themed border is then painted over the outer ring only.
                    if (this.HScroll || this.VScroll)
                    {
                        base.WndProc(ref m);
                    }

                    IntPtr hDC = NativeMethods.GetWindowDC(new HandleRef(this, m.HWnd));

                    if (hDC != IntPtr.Zero)
                    {
                        Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                        Rectangle innerRect = rect;

                        int border;

                        // On NT 5 or later the themed border is one pixel wide; otherwise the
                        // system 3D border width is used.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 5)
                        {
                            border = 1;
                        }
                        else
                        {
                            border = SystemInformation.Border3DSize.Width;
                        }

                        innerRect.Inflate(-border, -border);

                        using (Graphics g = Graphics.FromHdc(hDC))
                        {
                            // Clips to the ring outside innerRect, so only the border is painted, not
                            // the client area or the scroll bars.
                            g.SetClip(innerRect, CombineMode.Exclude);

                            // The renderer is created once and reused for every later border
                            // paint.
                            if (this.borderRenderer == null)
                            {
                                this.borderRenderer = new VisualStyleRenderer(VisualStyleElement.CreateElement("LISTVIEW", 0, 1));
                            }

                            // The themed list-view element is drawn over the whole window
                            // rectangle, and the clip leaves only the border ring visible.
                            borderRenderer.DrawBackground(g, rect);

                            g.Flush();
                        }

                        NativeMethods.ReleaseDC(m.HWnd, hDC);
                    }

                    // A result of 0 marks the message handled; with neither scroll bar, the
                    // default handler never runs for it.
                    m.Result = IntPtr.Zero;
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region delegates and events

        private void animateCaretHandler(object sender, EventArgs e)
        {
            // Flips between the two halves of the blink cycle every 500 ms and repaints just the
            // caret strip.
            caretState = (byte)(caretState == 0 ? 1 : 0);
            InvalidateCaret();
        }

        private void mouseSelectionScrollTimerHandler(object sender, EventArgs e)
        {
            if (mouseSelectionBegin)
            {
                // Uses the live cursor position rather than the last mouse event, so holding still
                // beyond an edge keeps the selection growing.
                System.Drawing.Point pt = this.PointToClient(Control.MousePosition);

                HexEditorHitTestInfo hit = HitTest(pt, true);

                if (hit != null)
                {
                    // Extends the selection and scrolls the caret into view, which makes the view
                    // scroll while the mouse is held outside the grid.
                    SelectCellInternal(hit.RowIndex, hit.ColumnIndex, true, true, false);
                }
            }
            else
            {
                StopMouseSelection();
            }
        }

        #region defaultContextMenuStrip Handlers


        private void defaultContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Every item is recomputed on each opening, so the menu reflects the state at the
            // moment it is shown.
            miCancel.Enabled = false;
            if (stream != null && selectionLength > 0)
            {
                miCopy.Enabled = CanCopy;
                miCut.Enabled = CanCut;
                miDelete.Enabled = CanDelete;
            }
            else
            {
                miCopy.Enabled = false;
                miCut.Enabled = false;
                miDelete.Enabled = false;
            }

            // Paste is offered only for the private binary format and only when the readOnly flag
            // is off.
            miPaste.Enabled = !readOnly && Clipboard.ContainsData("TE_HexEditor_Binary");
            // Select All is offered only with data loaded and not everything already selected.
            miSelectAll.Enabled = (stream != null && length > 0 && selectionLength != length);
        }

        private void defaultContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == miCancel)
            {
                throw new NotImplementedException("Le code pour \"" + e.ClickedItem.Text + "\" n'est pas terminé !");
            }
            else if (e.ClickedItem == miCut)
            {
                throw new NotImplementedException("Le code pour \"" + e.ClickedItem.Text + "\" n'est pas terminé !");
            }
            else if (e.ClickedItem == miCopy)
            {
                // Same steps as Copy: the selected bytes from the lower end, read from the
                // underlying stream and put on the clipboard in the private format.
                byte[] t = new byte[selectionLength];
                stream.Position = Math.Min(selectionStart, selectionEnd);
                stream.Read(t, 0, selectionLength);
                Clipboard.SetData("TE_HexEditor_Binary", t);
            }
            else if (e.ClickedItem == miPaste)
            {
                throw new NotImplementedException("Le code pour \"" + e.ClickedItem.Text + "\" n'est pas terminé !");
            }
            else if (e.ClickedItem == miDelete)
            {
                throw new NotImplementedException("Le code pour \"" + e.ClickedItem.Text + "\" n'est pas terminé !");
            }
            else if (e.ClickedItem == miSelectAll)
            {
                // Selects every byte, leaving the caret at the data end without scrolling.
                this.SelectAll();
            }
        }
        #endregion

        #endregion

        public override void ResetFont()
        {
            // Clearing the property and then the field lets the getter fall back to DefaultFont
            // and resyncs FontHeight.
            this.Font = null;
            font = null;
        }
        #region Serialization / ShouldSerialization / Reset

        /// <summary>
        /// The designer stores the font only when one was set explicitly and differs from the
        /// shared default.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return (font != null && this.Font != DefaultFont);
        }
        #endregion

        /// <summary>
        /// Offset thresholds with label digit counts: past 0xFF use 4 digits, past 0xFFFF 6, past
        /// 0xFFFFFF 8, otherwise 2. OnPaint reads this table for gutter labels, and UpdateLayout
        /// builds the same values locally.
        /// </summary>
        private static uint[,] paddingTable = { { 0xFF, 4 }, { 0xFFFF, 6 }, { 0xFFFFFF, 8 } };
    }
}
