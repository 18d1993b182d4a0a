/*
 * A borderless form that acts as its own frame. Hit testing turns pointer positions near the edges
 * into resize zones and everything else into the caption, so the form can be dragged and resized.
 * A caption double-click goes to an overridable handler, and setting bLock stops the hit-test
 * override.
 */
using System;
using System.Windows.Forms;

namespace _base_WinForm
{
    //-------------------------------------------------------
    public class Form_Move : Form
    {
        public static readonly int CBORDER = 4;
        private int _borderwidth = CBORDER;
        public bool bLock;

        public int borderwidth
        {
            get { return _borderwidth; }
            set { _borderwidth = value; }
        }

        public Form_Move()
        {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        /// <summary>
        /// Called on a double-click over the caption area; the default does nothing.
        /// </summary>
        public virtual void mouse_DoubleClick(Message m)
        {
        }
   
        //----------------------------------------
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WinFormDefs.WM_NCLBUTTONDBLCLK)
            {
                // WParam 2 is HTCAPTION, which the hit test below reports for the form's interior;
                // returning here skips the default handling.
                if (m.WParam.ToInt32() == 2)
                {
                    mouse_DoubleClick(m);
                    return;
                }
            }
            base.WndProc(ref m);
            if ( !bLock && m.Msg == WinFormDefs.WM_NCHITTEST)
            {
                // LParam packs screen x and y as 16-bit halves; the Point(int) constructor splits
                // them before they are converted to client coordinates.
                var co = PointToClient(new System.Drawing.Point(m.LParam.ToInt32()));
                // Corners are tested before sides. With borderwidth 4 on a 100-wide form, x 98 and
                // y 2 gives 14 (HTTOPRIGHT), while x 50 and y 50 gives 2 (HTCAPTION), which makes
                // the interior draggable.
                if (co.X < borderwidth && co.Y < borderwidth )
                {
                    m.Result = new IntPtr(13);
                }
                else if (co.X< borderwidth && co.Y > Height - borderwidth )
                {
                    m.Result = new IntPtr(16);
                }
                else if ( co.X > Width-borderwidth && co.Y < borderwidth )
                {
                    m.Result = new IntPtr(14);
                }
                else if ( co.X > Width - borderwidth && co.Y > Height - borderwidth)
                {
                    m.Result = new IntPtr(17);
                }
                else if (co.X < borderwidth )
                {
                    m.Result = new IntPtr(10);
                }
                else if (co.X > Width - borderwidth )
                {
                    m.Result = new IntPtr(11);
                }
                else if (co.Y < borderwidth )
                {
                    m.Result = new IntPtr(12);
                }
                else if (co.Y > Height - borderwidth )
                {
                    m.Result = new IntPtr(15);
                }
                else
                {
                    m.Result = new IntPtr(2);
                }
            }
        }
    }
}
