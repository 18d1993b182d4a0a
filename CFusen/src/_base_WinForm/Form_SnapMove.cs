/*
 * Combines snapping from Form_Snap with self-drawn frame behaviour: the form is borderless, its
 * edges act as resize zones and its interior as a caption unless bLock is set. Caption
 * double-clicks and every WM_KEYDOWN reaching the window go to overridable hooks instead of
 * default handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace _base_WinForm
{
    //-------------------------------------------------------
    public class Form_SnapMove : Form_Snap
    {
        /// <summary>
        /// Edge zone width in pixels used by MyHitTest, defaulting to CBORDER (4) from Form_Snap.
        /// </summary>
        private int _borderwidth = CBORDER;
        public bool bLock;

        public int borderwidth
        {
            get { return _borderwidth; }
            set { _borderwidth = value; }
        }

        /// <summary>
        /// Defaults to a snap threshold of 4 and no gap.
        /// </summary>
        public Form_SnapMove() : this( CBORDER, 0)
        {

        }
        public Form_SnapMove( int n, int d) :base(  n,  d)
        {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        public virtual void mouse_DoubleClick(Message m)
        {
        }

        /// <summary>
        /// Receives each WM_KEYDOWN sent to this window. The base window procedure never sees the
        /// message, so with the default the key has no effect.
        /// </summary>
        public virtual void MyKeyDown(Message m)
        {
        }

        //----------------------------------------
        public void MyHitTest( ref Message m )
        {
            // Uses the same zone mapping as Form_Move. With borderwidth 4 on a 200 by 100 form, a
            // point at (1, 99) returns 16 (HTBOTTOMLEFT) and (100, 50) returns 2 (HTCAPTION).
            var co = PointToClient(new System.Drawing.Point(m.LParam.ToInt32()));
            if (co.X < borderwidth && co.Y < borderwidth)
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

        //----------------------------------------
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WinFormDefs.WM_NCLBUTTONDBLCLK)
            {
                if (m.WParam.ToInt32() == 2)
                {
                    mouse_DoubleClick(m);
                    return ;
                }
            }
            if (m.Msg == WinFormDefs.WM_KEYDOWN)
            {
                   MyKeyDown(m);
                   return;
            }
            // The hit-test result from base.WndProc is replaced afterwards, so Form_Snap still
            // snaps moves and resizes started from these zones.
            base.WndProc(ref m);
            if ( !bLock && m.Msg == WinFormDefs.WM_NCHITTEST)
            {
                MyHitTest(ref m);
                return;
            }
        }
    }
}
