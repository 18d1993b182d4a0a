/*
 * Hosts a borderless multiline TextBox that fills the control, plus a hidden label; Text, Lines,
 * the edit's visibility and its scroll bars all read and write the TextBox, and font and colour
 * changes are copied down to it. When placed on a Form_SnapMove, it hooks the parent's mouse
 * events and replays a left-button drag as the non-client message sequence WM_NCLBUTTONDOWN,
 * WM_ENTERSIZEMOVE, WM_MOVING or WM_SIZING, then WM_EXITSIZEMOVE, delivered straight to the
 * parent's WndProc. nHit, ptDrag and rDrag carry the drag from mouse down to mouse up. A flag set
 * while the background is painted turns Refresh into a no-op.
 */
namespace CFusen
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using _base_WinForm;

    /// <summary>
    /// 付箋の本文エリア。プラグインはこのパネルの Paint で描画し、文字は中の複数行 TextBox が持つ。
    /// </summary>
    public class PanelTextBox : UserControl
    {
        private IContainer components = null;
        private TextBox textBox1;
        public Label messagelabel0;

        public PanelTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The property reads and writes the inner TextBox, not the UserControl's own text.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        public string[] Lines
        {
            get { return textBox1.Lines; }
            set { textBox1.Lines = value; }
        }

        public bool EditVisible
        {
            get { return textBox1.Visible; }
            set { textBox1.Visible = value; }
        }

        public ScrollBars EditScrollBars
        {
            get { return textBox1.ScrollBars; }
            set { textBox1.ScrollBars = value; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The child is updated before the base raises FontChanged, so FontChanged handlers
            // already see the TextBox with the new font.
            textBox1.Font = Font;
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            textBox1.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            textBox1.BackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        // Region を持つパネルの背景を描くとき、Mono は親 (付箋) の OnPaintBackground と OnPaint もこのパネルに描く。
        // 付箋の Paint はパネルが無効 (ダイアログを開いている間など) だと UserControlTextBox.Refresh() を呼ぶので、
        // 描いている途中のパネルをまた描くことになり、スタックがあふれるまで繰り返す。描いている間の Refresh は飛ばす。
        private bool bPaintingBackground;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The flag is cleared in finally, so an exception thrown while painting cannot leave
            // Refresh disabled for good.
            bPaintingBackground = true;
            try
            {
                base.OnPaintBackground(e);
            }
            finally
            {
                bPaintingBackground = false;
            }
        }

        public override void Refresh()
        {
            // A Refresh asked for during background painting is dropped, not queued for later.
            if (!bPaintingBackground)
            {
                base.Refresh();
            }
        }

        // Mono は枠のない付箋の本文で、Windows が送る非クライアント領域のメッセージ (WM_NCLBUTTONDOWN,
        // WM_NCLBUTTONDBLCLK) も、移動・サイズ変更のループ (WM_ENTERSIZEMOVE, WM_MOVING, WM_SIZING,
        // WM_EXITSIZEMOVE) も作らず、マウスの操作を付箋本体へそのまま渡す。そこで付箋の当たり判定
        // (MyHitTest) で枠か本文かを決め、同じメッセージを付箋の WndProc に渡す。
        private const int WM_EXITSIZEMOVE = 0x0232;
        /// <summary>
        /// Hit-test code of the current left press: 0 means no drag (including when the fusen is
        /// locked), 2 is the caption (move), and 10 to 17 are the edges and corners (resize).
        /// </summary>
        private int nHit;
        /// <summary>
        /// Screen cursor position and parent bounds taken at mouse down; every move is computed
        /// from these, not added up step by step.
        /// </summary>
        private Point ptDrag;
        private Rectangle rDrag;

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Only a Form_SnapMove parent is hooked, because HitTest casts Parent to that type.
            if (Parent is Form_SnapMove)
            {
                Parent.MouseDown += Fusen_MouseDown;
                Parent.MouseMove += Fusen_MouseMove;
                Parent.MouseUp += Fusen_MouseUp;
                Parent.MouseDoubleClick += Fusen_MouseDoubleClick;
                // Mono は表示する途中で付箋が動いた (Move) ことにするので、表示し終えたら移動の終わりを伝える。
                ((Form)Parent).Shown += (s, e) => SendToFusen(WM_EXITSIZEMOVE, 0, IntPtr.Zero);
            }
        }

        /// <summary>
        /// WndProc is protected on Control, so it is called through reflection. Message is a struct
        /// passed by ref, so the updated copy is read back from the args array to get Result.
        /// </summary>
        private IntPtr SendToFusen(int msg, int wParam, IntPtr lParam)
        {
            object[] args = { Message.Create(Parent.Handle, msg, (IntPtr)wParam, lParam) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Parent, args);
            return ((Message)args[0]).Result;
        }

        private int HitTest()
        {
            Form_SnapMove f = (Form_SnapMove)Parent;
            // A locked fusen reports 0, so no move or resize is started.
            if (f.bLock)
            {
                return 0;
            }
            // lParam packs the screen point the way WM_NCHITTEST does, with Y in the high word and
            // X in the low 16 bits. For example X=300, Y=200 gives (200<<16)|300 = 0x00C8012C.
            Message m = Message.Create(f.Handle, WinFormDefs.WM_NCHITTEST, IntPtr.Zero, (IntPtr)((Cursor.Position.Y << 16) | (Cursor.Position.X & 0xFFFF)));
            f.MyHitTest(ref m);
            return (int)m.Result;
        }

        private void Fusen_MouseDown(object sender, MouseEventArgs e)
        {
            // ダブルクリックの二回目の押下は、Windows では WM_NCLBUTTONDBLCLK だけになり移動を始めない。
            if (e.Button != MouseButtons.Left || e.Clicks > 1)
            {
                return;
            }
            nHit = HitTest();
            // The button-down message is sent even when nHit is 0 (the body). Only a non-zero hit
            // records the start point and opens the size/move loop.
            SendToFusen(WinFormDefs.WM_NCLBUTTONDOWN, nHit, IntPtr.Zero);
            if (nHit != 0)
            {
                ptDrag = Cursor.Position;
                rDrag = Parent.Bounds;
                SendToFusen(WinFormDefs.WM_ENTERSIZEMOVE, 0, IntPtr.Zero);
            }
        }

        private void Fusen_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are ignored unless a drag is active and the left button is still held.
            if (nHit == 0 || e.Button != MouseButtons.Left)
            {
                return;
            }
            // Worked example: a press at (500,400) with the cursor now at (480,430) gives dx=-20
            // and dy=30.
            int dx = Cursor.Position.X - ptDrag.X;
            int dy = Cursor.Position.Y - ptDrag.Y;
            WinFormDefs.RECT r = new WinFormDefs.RECT(rDrag.Left, rDrag.Top, rDrag.Right, rDrag.Bottom);
            // Caption hit: the whole rectangle shifts by dx and dy, so the size is kept.
            if (nHit == 2)
            {
                r = new WinFormDefs.RECT(rDrag.Left + dx, rDrag.Top + dy, rDrag.Right + dx, rDrag.Bottom + dy);
            }
            // Edge codes: 10 left, 11 right, 12 top, 13 top-left, 14 top-right, 15 bottom, 16
            // bottom-left, 17 bottom-right. For 16 with dx=-20 and dy=30, Left moves 20 left and
            // Bottom moves 30 down.
            if (nHit == 10 || nHit == 13 || nHit == 16) r.Left += dx;
            if (nHit == 11 || nHit == 14 || nHit == 17) r.Right += dx;
            if (nHit == 12 || nHit == 13 || nHit == 14) r.Top += dy;
            if (nHit == 15 || nHit == 16 || nHit == 17) r.Bottom += dy;
            // The rectangle goes into unmanaged memory so the parent's WM_MOVING or WM_SIZING
            // handler can change it through lParam. It is read back afterwards, and the memory is
            // freed in finally.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinFormDefs.RECT)));
            try
            {
                Marshal.StructureToPtr(r, p, false);
                // WMSZ_LEFT(1)～WMSZ_BOTTOMRIGHT(8) は HTLEFT(10)～HTBOTTOMRIGHT(17) から 9 を引いた値
                SendToFusen(nHit == 2 ? WinFormDefs.WM_MOVING : WinFormDefs.WM_SIZING, nHit == 2 ? 0 : nHit - 9, p);
                r = (WinFormDefs.RECT)Marshal.PtrToStructure(p, typeof(WinFormDefs.RECT));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
            // RECT holds edges, so width and height are Right-Left and Bottom-Top.
            Parent.Bounds = new Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
        }

        private void Fusen_MouseUp(object sender, MouseEventArgs e)
        {
            // nHit is cleared before the exit message is sent, so later moves are ignored. The
            // exit is sent only if a drag really began.
            if (nHit != 0)
            {
                nHit = 0;
                SendToFusen(WM_EXITSIZEMOVE, 0, IntPtr.Zero);
            }
        }

        private void Fusen_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a double click on the caption area reaches the fusen; the body and edges pass
            // nothing on.
            if (e.Button == MouseButtons.Left && HitTest() == 2)
            {
                SendToFusen(WinFormDefs.WM_NCLBUTTONDBLCLK, 2 /*HTCAPTION*/, IntPtr.Zero);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is added before the TextBox, so it sits at the front of the z-order and covers
        /// the TextBox's top-left corner whenever it is made visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.messagelabel0 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            // 
            // messagelabel0
            // 
            this.messagelabel0.AutoSize = true;
            this.messagelabel0.Location = new System.Drawing.Point(0, 0);
            this.messagelabel0.Name = "messagelabel0";
            this.messagelabel0.Visible = false;
            // 
            // PanelTextBox
            // 
            this.Controls.Add(this.messagelabel0);
            this.Controls.Add(this.textBox1);
            this.Name = "PanelTextBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
