/*
 * Snaps a form to screen working areas and to other visible snapping forms while the user drags or
 * resizes it. WndProc intercepts WM_SIZING and WM_MOVING, reads the proposed rectangle from
 * LParam, adjusts it and writes it back before default processing continues. Resizing runs every
 * target through Sub and keeps only the dragged edges. Moving shifts the whole rectangle,
 * vertically then horizontally, using the first target that matches. Holding Shift turns snapping
 * off for that message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace _base_WinForm
{
    //-------------------------------------------------------
    public class Form_Snap : Form
    {
        public static readonly int CBORDER = 4;
        /// <summary>
        /// Unsnapped drag position, advanced by each WM_MOVING and reset at WM_ENTERSIZEMOVE.
        /// </summary>
        private System.Drawing.Point FpntMoveOrg = new System.Drawing.Point();
        /// <summary>
        /// Position last written back after snapping, used to tell how far the proposed rectangle
        /// has moved since then.
        /// </summary>
        private System.Drawing.Point FpntMoveFit = new System.Drawing.Point();
        /// <summary>
        /// Snap threshold and gap in pixels: an edge within _nFitting of a target edge is pulled to
        /// it, offset by _nDistance.
        /// </summary>
        private int _nFitting;
        private int _nDistance;
     
        public int nFitting { get { return _nFitting; } set { _nFitting = value; } }
        public int nDistance { get { return _nDistance; } set { _nDistance = value; } }
     
        //-----------------------------------
        public Form_Snap() : this( CBORDER, 0)
        {
        }

        //-----------------------------------
        public Form_Snap( int n, int d)
        {
            // The parameterless constructor gives a threshold of CBORDER (4) and no gap.
            nDistance = d;
            nFitting = n;
        }

        //-----------------------------------
        private bool ResizeRect( ref WinFormDefs.RECT r, int x, int y)
        {
            r.Left += x;
            r.Top += y;
            return true;
        }

        //-----------------------------------
        private bool OffsetRect( ref WinFormDefs.RECT r, int x,int y )
        {
                r.Left += x;
                r.Right += x;
                r.Top += y;
                r.Bottom += y;
                return true;
        }

        //-----------------------------------
        private void Sub( WinFormDefs.RECT rectTgt, ref WinFormDefs.RECT rectForm )
        {
            // Moves single edges of rectForm toward rectTgt for resizing. Left and right edges are
            // only considered when the two rectangles overlap vertically, allowing nFitting of
            // slack; the later block does the same for top and bottom when they overlap
            // horizontally.
            if (rectForm.Bottom + nFitting >= rectTgt.Top && rectForm.Top - nFitting <= rectTgt.Bottom)
            {
                // Left aligns with the target's left only if both the proposed Left and the form's
                // current Left are within nFitting; otherwise it may butt against the target's
                // right. With nFitting 8, nDistance 0 and target Right 200, a proposed Left of 205
                // becomes 199.
                if (Math.Abs(rectForm.Left - rectTgt.Left) <= nFitting
                    && Math.Abs(Left - rectTgt.Left) <= nFitting)
                {
                    rectForm.Left += (rectTgt.Left - rectForm.Left) + nDistance;
                }
                else if (Math.Abs(rectForm.Left - rectTgt.Right) <= nFitting)
                {
                    rectForm.Left = rectTgt.Right + nDistance - 1;
                }

                // The right edge aligns with the target's right, or else butts against its left;
                // for example, target Left 300 and proposed Right 296 with nDistance 0 gives 301.
                if (Math.Abs(rectForm.Right - rectTgt.Right) <= nFitting)
                {
                    rectForm.Right += (rectTgt.Right - rectForm.Right) - nDistance;
                }
                else if (Math.Abs(rectForm.Right - rectTgt.Left) <= nFitting)
                {
                    rectForm.Right = rectTgt.Left - nDistance + 1;
                }
            }

            if (rectForm.Right + nFitting >= rectTgt.Left && rectForm.Left - nFitting <= rectTgt.Right)
            {
                // Top and bottom follow the same pattern as left and right, but without the check
                // on the current position.
                if (Math.Abs(rectForm.Top - rectTgt.Top) <= nFitting)
                {
                    rectForm.Top += (rectTgt.Top - rectForm.Top) + nDistance;
                }
                else if (Math.Abs(rectForm.Top - rectTgt.Bottom) <= nFitting)
                {
                    rectForm.Top = rectTgt.Bottom + nDistance - 1;
                }

                if (Math.Abs(rectForm.Bottom - rectTgt.Bottom) <= nFitting)
                {
                    rectForm.Bottom += (rectTgt.Bottom - rectForm.Bottom) - nDistance;
                }
                else if (Math.Abs(rectForm.Bottom - rectTgt.Top) <= nFitting)
                {
                    rectForm.Bottom = rectTgt.Top - nDistance +1 ;
                }
            }
        }

        //-----------------------------------
        private void FormFitSizeToForms( Form frmTgt, ref WinFormDefs.RECT rNew, int iSide )
        {
            // Work happens on a copy r that collects adjustments from each target in turn: screen
            // working areas first, then other visible Form_Snap forms grown by nDistance on each
            // side.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) return;
            var r = rNew;
            var rects = getScreenRect();
            var r1 = new WinFormDefs.RECT();

            foreach (var rect in rects)
            {
                Sub(rect, ref r);
            }
            foreach (var f in Application.OpenForms)
            {
                var ff = f as Form;
                // The form being sized is skipped, so it never snaps to itself.
                if (ff == frmTgt) continue;
                if (!ff.Visible) continue;
                if (!(ff is Form_Snap)) continue;
                r1 = new WinFormDefs.RECT(ff.Left - nDistance, ff.Top - nDistance, ff.Right + nDistance, ff.Bottom + nDistance);
                Sub(r1, ref r);
            }
            // Only the edges being dragged, as named by iSide, are copied back, so an edge the
            // user is not moving never jumps even if Sub changed it in the copy. The two switches
            // cover the horizontal and vertical parts of corner drags.
            switch (iSide)
            {
                case WinFormDefs.WMSZ_LEFT:
                    rNew.Left = r.Left;
                    break;
                case WinFormDefs.WMSZ_TOPLEFT:
                    rNew.Left = r.Left;
                    break;
                case WinFormDefs.WMSZ_BOTTOMLEFT:
                    rNew.Left = r.Left;
                    break;
                case WinFormDefs.WMSZ_RIGHT:
                    rNew.Right = r.Right;
                    break;
                case WinFormDefs.WMSZ_TOPRIGHT:
                    rNew.Right = r.Right;
                    break;
                case WinFormDefs.WMSZ_BOTTOMRIGHT:
                    rNew.Right = r.Right;
                    break;
            }
            switch (iSide)
            {
                case WinFormDefs.WMSZ_TOP:
                    rNew.Top = r.Top;
                    break;
                case WinFormDefs.WMSZ_TOPLEFT:
                    rNew.Top = r.Top;
                    break;
                case WinFormDefs.WMSZ_TOPRIGHT:
                    rNew.Top = r.Top;
                    break;
                case WinFormDefs.WMSZ_BOTTOM:
                    rNew.Bottom = r.Bottom;
                    break;
                case WinFormDefs.WMSZ_BOTTOMLEFT:
                    rNew.Bottom = r.Bottom;
                    break;
                case WinFormDefs.WMSZ_BOTTOMRIGHT:
                    rNew.Bottom = r.Bottom;
                    break;
            }
        }

        //-----------------------------------
        private bool SubH( WinFormDefs.RECT rTgt, ref WinFormDefs.RECT rForm )
        {
            // Moves rForm sideways by the first matching rule when the rectangles overlap
            // vertically within nFitting: left to left, right to right, left against right, then
            // right against left. Returns true when it moved. For example, with nFitting 8 and
            // nDistance 0, a form at Left 104 next to a target Left of 100 shifts 4 pixels left.
            var bRtn = false;
            if (rForm.Bottom + nFitting >= rTgt.Top && rForm.Top - nFitting <= rTgt.Bottom)
            {
                if (Math.Abs(rForm.Left - rTgt.Left) <= nFitting)
                {
                    OffsetRect(ref rForm, (rTgt.Left - rForm.Left) + nDistance, 0);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Right - rTgt.Right) <= nFitting)
                {
                    OffsetRect(ref rForm, (rTgt.Right - rForm.Right) - nDistance, 0);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Left - rTgt.Right) <= nFitting)
                {
                    OffsetRect(ref rForm, (rTgt.Right - rForm.Left) + nDistance - 1, 0);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Right - rTgt.Left) <= nFitting)
                {
                    OffsetRect(ref rForm, (rTgt.Left - rForm.Right) - nDistance + 1, 0);
                    bRtn = true;
                }
            }
            return bRtn;
        }

        //-----------------------------------
        private bool SubV( WinFormDefs.RECT rTgt, ref WinFormDefs.RECT rForm )
        {
            // Vertical counterpart of SubH: top to top, bottom to bottom, top against bottom, then
            // bottom against top, when the rectangles overlap horizontally.
            var bRtn = false;
            if (rForm.Right + nFitting >= rTgt.Left && rForm.Left - nFitting <= rTgt.Right)
            {
                if (Math.Abs(rForm.Top - rTgt.Top) <= nFitting)
                {
                    OffsetRect(ref rForm, 0, (rTgt.Top - rForm.Top) + nDistance);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Bottom - rTgt.Bottom) <= nFitting)
                {
                    OffsetRect(ref rForm, 0, (rTgt.Bottom - rForm.Bottom) - nDistance);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Top - rTgt.Bottom) <= nFitting)
                {
                    OffsetRect(ref rForm, 0, (rTgt.Bottom - rForm.Top) + nDistance - 1);
                    bRtn = true;
                }
                else if (Math.Abs(rForm.Bottom - rTgt.Top) <= nFitting)
                {
                    OffsetRect(ref rForm, 0, (rTgt.Top - rForm.Bottom) - nDistance + 1);
                    bRtn = true;
                }
            }
            return bRtn;
        }

        //-----------------------------------
        private List<WinFormDefs.RECT> getScreenRect()
        {
            // Working areas exclude taskbars and docked bars, so notes snap to the usable desktop
            // edges.
            var rects = new List<WinFormDefs.RECT>();
            foreach (var s in Screen.AllScreens)
            {
                rects.Add(new WinFormDefs.RECT(s.WorkingArea.Left, s.WorkingArea.Top, s.WorkingArea.Right, s.WorkingArea.Bottom));
            }
            return rects;
        }

        //-----------------------------------
        private void FormFitMoveToForms( Form frmTgt, ref WinFormDefs.RECT rForm )
        {
            // Each axis stops at the first target that snaps. Other forms are tried only when no
            // screen edge matched, so screen edges take priority.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) return;
            var rects = getScreenRect();
            var r1 = new WinFormDefs.RECT();

            var flag = false;
            foreach (var rect in rects)
            {
                if (SubV(rect, ref rForm))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                foreach (var f in Application.OpenForms)
                {
                    var ff = f as Form;
                    r1 = new WinFormDefs.RECT(ff.Left - nDistance, ff.Top - nDistance, ff.Right + nDistance, ff.Bottom + nDistance);
                    if (ff != frmTgt && ff.Visible && ff is Form_Snap && SubV(r1, ref rForm))
                    {
                        break;
                    }
                }
            }
            // The horizontal pass runs on the rectangle already moved by the vertical pass.
            flag = false;
            foreach (var rect in rects)
            {
                if (SubH(rect, ref rForm))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                foreach (var f in Application.OpenForms)
                {
                    var ff = f as Form;
                    r1 = new WinFormDefs.RECT(ff.Left - nDistance, ff.Top - nDistance, ff.Right + nDistance, ff.Bottom + nDistance);
                    if (ff != frmTgt && ff.Visible && ff is Form_Snap && SubH(r1, ref rForm))
                    {
                        break;
                    }
                }
            }
        }

        //-----------------------------------
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WinFormDefs.WM_SIZING)
            {
                // LParam points to the proposed RECT; writing it back with StructureToPtr makes
                // Windows use the adjusted bounds, and Result 1 reports the message as handled.
                var rectNew = (WinFormDefs.RECT)Marshal.PtrToStructure(m.LParam, typeof(WinFormDefs.RECT));
                FormFitSizeToForms(this, ref rectNew, (int)m.WParam);
                Marshal.StructureToPtr(rectNew, m.LParam, false);
                m.Result = new System.IntPtr(1);
            }
            if (m.Msg == WinFormDefs.WM_MOVING)
            {
                var rectNew = (WinFormDefs.RECT)Marshal.PtrToStructure(m.LParam, typeof(WinFormDefs.RECT));
                // The unsnapped origin advances by how far the proposal differs from the last
                // snapped position; the rectangle is then rebuilt there at its proposed size and
                // snapped again. For example, entering at Left 100 sets both points to 100. A
                // proposal of 105 moves the origin to 105, and a target edge at 100 with nFitting
                // 8 snaps it back to 100, so Fit stays 100. A later proposal of 110 pushes the
                // origin to 115, too far to snap, so the form jumps to 115.
                FpntMoveOrg.X += rectNew.Left - FpntMoveFit.X;
                FpntMoveOrg.Y += rectNew.Top - FpntMoveFit.Y;
                int width = rectNew.Right - rectNew.Left;
                int height = rectNew.Bottom - rectNew.Top;
                rectNew.Left = FpntMoveOrg.X;
                rectNew.Top = FpntMoveOrg.Y;
                rectNew.Right = rectNew.Left + width;
                rectNew.Bottom = rectNew.Top + height;
                FormFitMoveToForms(this, ref rectNew);
                FpntMoveFit.X = rectNew.Left;
                FpntMoveFit.Y = rectNew.Top;
                Marshal.StructureToPtr(rectNew, m.LParam, false);
                m.Result = new System.IntPtr(1);
            }
            else if (m.Msg == WinFormDefs.WM_ENTERSIZEMOVE)
            {
                // Starting a move or resize resets both tracked points to the current position.
                FpntMoveOrg.X = Left;
                FpntMoveOrg.Y = Top;
                FpntMoveFit = FpntMoveOrg;
            }
            // Default handling still runs for every message, including the two rewritten ones.
            base.WndProc(ref m);
        }
    }
}
