/*
 * Pins a child form's top edge to the top of its owner's client area while letting it slide
 * sideways, and lets it go once the dragging mouse leaves a small snap zone. Showing the form
 * calls Start, which moves the form into place. Start then uses AttachEvents to subclass the
 * form's window and build the SnapInfo that the handlers share. Closing calls Stop, which undoes
 * both. The nested NativeWindow reads caption clicks to settle the snapped state and rewrites the
 * rectangle in each move message, while the form's move and resize handlers keep the last resting
 * bounds for the unsnap offset.
 */
using Sims4TrayImporter.Standard;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs {
    // Keeps the child form snapped to the top edge of its owner's client area.
    internal class SnapController : IDisposable {

        private SnapperNativeWindow nativeWindow = null;
        /// <summary>
        /// Non-null only between an attach that found an owner and DetachEvents; the window hooks
        /// return early while it is null, and the form handlers are subscribed only while it
        /// exists.
        /// </summary>
        private SnapInfo snapInfo = null;
        private bool disposedValue;
        private bool horizontalMovementOnly = true;

        public SnapController(Form childForm) {
            SnapForm = childForm ?? throw new ArgumentNullException(nameof(childForm));
            // Snapping works through Win32 window messages (WM_NCLBUTTONDOWN, WM_MOVING): off
            // Windows the controller stays inert.
            if (!Standard.NativeMethods.User32.IsWindows)
                return;
            SnapForm.Shown += SnapForm_Shown;
            SnapForm.FormClosed += SnapForm_FormClosed;
        }
        private void SnapForm_Shown(object sender, EventArgs e) => Start(true);
        private void SnapForm_FormClosed(object sender, FormClosedEventArgs e) => Stop();

        public Form SnapForm { get; private set; }
        public Form OwnerForm => SnapForm?.Owner;

        void AttachEvents() {
            if (nativeWindow == null)
                nativeWindow = new SnapperNativeWindow(this);
            // Subclasses the form's window so SnapperNativeWindow.WndProc sees its messages; this
            // happens even without an owner, and then the hooks find snapInfo null and pass
            // messages through.
            nativeWindow.AssignHandle(SnapForm.Handle);

            // A non-null snapInfo means an earlier attach already subscribed the handlers, so
            // returning here prevents double subscription when Start runs twice.
            if (OwnerForm == null || snapInfo != null)
                return;

            // SnapY is the owner's client top in screen coordinates, captured once per attach; it
            // is not refreshed if the owner later moves, until Stop and Start rebuild it.
            snapInfo = new SnapInfo {
                SnapY = OwnerForm.RectangleToScreen(OwnerForm.ClientRectangle).Top
            };
            SnapForm.Move += Form_MoveResize;
            SnapForm.Resize += Form_MoveResize;
            SnapForm.ResizeBegin += Form_BeginMove;
            SnapForm.ResizeEnd += Form_EndMove;

            horizontalMovementOnly = true;

            SaveValues();
        }

        void DetachEvents() {
            nativeWindow?.ReleaseHandle();

            SnapForm.Move -= Form_MoveResize;
            SnapForm.Resize -= Form_MoveResize;
            SnapForm.ResizeBegin -= Form_BeginMove;
            SnapForm.ResizeEnd -= Form_EndMove;

            snapInfo = null;
            horizontalMovementOnly = false;
        }
        // Do not save the values, if we are actually moving the form or it's currently maximized
        private void Form_MoveResize(object sender, EventArgs e) {
            if (!snapInfo.BeginMove && SnapForm.WindowState != FormWindowState.Maximized) {
                SaveValues();
            }
        }

        private void Form_BeginMove(object sender, EventArgs e) {
            // WinForms raises ResizeBegin for caption drags as well as border resizes, so this
            // marks the start of a drag; when already snapped, the mouse position becomes the grab
            // point for the unsnap offset.
            if (horizontalMovementOnly && SnapForm.WindowState != FormWindowState.Maximized) {
                if (snapInfo.IsSnapped)
                    snapInfo.StartDragMousePos = Control.MousePosition;
                snapInfo.BeginMove = true;
            }
        }

        private void Form_EndMove(object sender, EventArgs e) {
            if (SnapForm.WindowState != FormWindowState.Maximized) {
                if (snapInfo.BeginMove) {
                    snapInfo.BeginMove = false;
                    // WasSnapped keeps the state the drag ended in; SaveValues then stores the
                    // resting bounds used by the next unsnap.
                    snapInfo.WasSnapped = snapInfo.IsSnapped;
                }
                SaveValues();
            }
        }

        private void SaveValues() {
            snapInfo.OldBounds = SnapForm.Bounds;
        }

        #region Public Methods

        public void Snap() {
            if (SnapForm.WindowState != FormWindowState.Maximized) {
                SnapForm.Top = OwnerForm.RectangleToScreen(OwnerForm.ClientRectangle).Top;
                if (snapInfo != null) {
                    SaveValues();
                }
            }
        }

        public void Start(bool snap = true) {
            if (snap) Snap();
            AttachEvents();
        }

        public void Stop() {
            DetachEvents();
        }

        #endregion

        #region Form and Snapping Position helper

        private class SnapperNativeWindow : NativeWindow {
            private const int WM_NCLBUTTONDOWN = 0x00A1;
            private const int WM_MOVING = 0x0216;

            SnapController controller = null;
            Form _this;

            public SnapperNativeWindow(SnapController owner) {
                controller = owner;
                _this = owner.SnapForm;
            }

            // Detect if we pressed the mouse on the form caption
            void NCLBUTTONDOWN(ref Message m) {
                // Allow resize
                bool resize = m.WParam.ToInt32() != 2; //HTCAPTION
                // Hit-test codes other than HTCAPTION, such as borders, are left to default
                // handling.
                if (resize)
                    return;

                if (controller.snapInfo == null
                || controller.OwnerForm == null
                || controller.SnapForm.WindowState == FormWindowState.Maximized)
                    return;
                // If snapped unsnap it quickly before it gets a "BeginMove"
                // Otherwise determine if we can snap it
                if (controller.snapInfo.IsSnapped) {
                    // We let the MOVING message do the work
                    // including resetting the IsSnapped property
                } else {
                    var newBounds = _this.Bounds;
                    if (controller.snapInfo.SnapY == _this.Top) {
                        controller.snapInfo.IsSnapped = true;
                        return;
                    } else {
                        // Otherwise set up a grab point on the caption at SnapY, half the
                        // non-client height below it: SnapY 100, form height 400 and client height
                        // 370 give StartDragMousePos.Y 115, and OldBounds.Y 100 makes a later
                        // unsnap offset of 15.
                        var formClient = _this.RectangleToScreen(_this.ClientRectangle);
                        controller.snapInfo.StartDragMousePos = new Point(
                            0, controller.snapInfo.SnapY + ((newBounds.Height - formClient.Height) / 2));
                        newBounds.Y = controller.snapInfo.SnapY;
                        controller.snapInfo.OldBounds = newBounds;
                    }
                }
            }

            void NCLBUTTONDBLCLK(ref Message m) {
                bool resize = m.WParam.ToInt32() != 2; //HTCAPTION

            }

            /// <summary>
            /// Rewrites the proposed screen-coordinate RECT in lParam so only its vertical position
            /// changes and returns true; false leaves the system's rectangle untouched.
            /// </summary>
            bool MOVING(ref Message m) {
                if (controller.snapInfo == null || controller.OwnerForm == null || controller.SnapForm.WindowState == FormWindowState.Maximized)
                    return false;
                if (controller.horizontalMovementOnly && controller.snapInfo.BeginMove) {
                    var currentMousePos = Control.MousePosition;
                    var fromClient = GetSnapBounds(currentMousePos);

                    fromClient.Width += 1;
                    fromClient.Height += 1;
                    int newY;

                    // Inside the zone the top is held at SnapY. Leaving it while snapped unsnaps
                    // and keeps the grab point under the cursor: an offset of 15 (115 − 100) with
                    // mouse Y 200 gives top 185. Outside the zone while unsnapped the move is left
                    // alone.
                    if (fromClient.Contains(currentMousePos)) {
                        if (!controller.snapInfo.IsSnapped) {
                            controller.snapInfo.IsSnapped = true;
                        }
                        newY = controller.snapInfo.SnapY;
                    } else if (controller.snapInfo.IsSnapped) {
                        controller.snapInfo.IsSnapped = false;
                        newY = (currentMousePos.Y - (controller.snapInfo.StartDragMousePos.Y - controller.snapInfo.OldBounds.Y));
                    } else
                        return false;

                    var pos = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));

                    var height = pos.bottom - pos.top;

                    pos.top = newY;
                    pos.bottom = newY + height;

                    Marshal.StructureToPtr(pos, m.LParam, false);

                    return true;
                }
                return false;
            }

            /// <summary>
            /// The zone is UnsnapSize wide, centred on the mouse X. With UnsnapSize 64x64, client
            /// top 100 and caption height 22, an owner below the work-area top gives Y = 100 + 11 −
            /// 32 = 79 and height 64; otherwise Y = 100 − 11 = 89 and height 32 + 16 = 48.
            /// </summary>
            private Rectangle GetSnapBounds(Point currentMousePos) {
                var workArea = Screen.FromControl(controller.OwnerForm);

                if (controller.OwnerForm.Top > workArea.WorkingArea.Y) {
                    var snapBounds = new Rectangle(
                        /* X */ currentMousePos.X - (controller.snapInfo.UnsnapSize.Width >> 1),
                        /* Y */ controller.OwnerForm.RectangleToScreen(controller.OwnerForm.ClientRectangle).Y + (SystemInformation.CaptionHeight >> 1) - (controller.snapInfo.UnsnapSize.Height >> 1),
                        /* W */ controller.snapInfo.UnsnapSize.Width,
                        /* H */ controller.snapInfo.UnsnapSize.Height
                    );
                    return snapBounds;
                } else {
                    var topSnapBounds = new Rectangle(
                        /* X */ currentMousePos.X - (controller.snapInfo.UnsnapSize.Width >> 1),
                        /* Y */ controller.OwnerForm.RectangleToScreen(controller.OwnerForm.ClientRectangle).Top - (SystemInformation.CaptionHeight >> 1),
                        /* W */ controller.snapInfo.UnsnapSize.Width,
                        /* H */ (controller.snapInfo.UnsnapSize.Height >> 1) + (controller.snapInfo.UnsnapSize.Height >> 1 >> 1)
                    );
                    return topSnapBounds;
                }
            }

            /// <summary>
            /// WM_MOVING gets a result of 1 when the rectangle was changed; base.WndProc still runs
            /// afterwards for every message.
            /// </summary>
            protected override void WndProc(ref Message m) {
                // Trap the messages we want to change the behavior of
                switch (m.Msg) {
                    case WM_NCLBUTTONDOWN:
                        NCLBUTTONDOWN(ref m);
                        break;
                    case WM_MOVING:
                        if (MOVING(ref m))
                            m.Result = new IntPtr(1);
                        break;
                }

                // Do the default message
                base.WndProc(ref m);
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// disposedValue makes repeated calls no-ops; DetachEvents runs before SnapForm is cleared
        /// because it unsubscribes from that form.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    DetachEvents();
                    SnapForm = null;
                    nativeWindow = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose() {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
