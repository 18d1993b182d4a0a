/*
 * Renders the plugin's text as an enlarged, dot-gridded scrolling display. The host calls
 * Initialize to bind the plugin to a control and its parent, then calls draw to paint. Scroll
 * starts a timer whose ticks move posx/posy and repaint straight onto the user control. Both paths
 * rebuild a small text bitmap (sized by txtsize, built by mkbigbmp) when needed. ExpansionTxt then
 * scales a window of that bitmap into the area. Both paths share savetxt, savew, saveh, savec,
 * stringSize, bigbmp and the scroll bounds.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using CFusenPlugin;

namespace FusenPlugin_Denko
{
    public class Denko : CFusenPlugin.IFusenPlugin
    {
        /// <summary>
        /// fusen is the parent of the control given to Initialize; its Font, BackColor and a "txt"
        /// property read by reflection feed the bitmap, while user is drawn on by the timer and
        /// queried for ForeColor.
        /// </summary>
        private Control fusen;
        private Control user;

        /// <summary>
        /// プラグインID
        /// </summary>
        public int id { get { return 106; } }

        /// <summary>
        /// プラグインタイトル（付箋のメニューに表示される）
        /// </summary>
        public String PluginName
        {
            get { return "サンプルプラグイン(電光掲示板)"; }
        }

        /// <summary>
        /// タイマー
        /// </summary>
        System.Timers.Timer SystemTimer;
 
        /// <summary>
        /// 付箋の幅と高さ
        /// </summary>
        private int savew;
        /// <summary>
        /// savew and saveh are set only in draw, so timer ticks repaint at the size of the last
        /// draw call.
        /// </summary>
        private int saveh;

        /// <summary>
        /// 文字と現在の色
        /// </summary>
        private string savetxt = "";
        /// <summary>
        /// savefont starts null and f.Equals(null) is false, so the first draw call always builds
        /// the text bitmap.
        /// </summary>
        private System.Drawing.Font savefont;
        private System.Drawing.Color savec = System.Drawing.Color.Black;

        /// <summary>
        /// 文字画像
        /// </summary>
        private volatile Bitmap bigbmp;
        /// <summary>
        /// Measured text size; truncated to int it is also the bitmap size and the value behind
        /// txtwidth and txtheight.
        /// </summary>
        private SizeF stringSize;

        /// <summary>
        /// 倍率
        /// </summary>
        public int magni { get; set; }
 
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Denko()
        {
            //初期化
            posx = 0;
            posy = 0;
            // magni at 0 or below fits the text to the height, 1 fits it to the width, and any
            // larger value is used as the scale factor itself.
            magni = 0;
        }

        public void Initialize(Control c, String txt)
        {
            // c must have a parent, because fusen is dereferenced in Scroll, draw and
            // ExpansionTxt.
            fusen = c.Parent;
            user = c;

            //タイマー作成
            SystemTimer = new System.Timers.Timer();
            // This interval is replaced by Scroll, and the timer is not started here.
            SystemTimer.Interval = 100;
            // Elapsed is marshalled onto the thread that owns fusen, so TimerEvent can call
            // user.CreateGraphics without crossing threads.
            SystemTimer.SynchronizingObject = fusen;
            SystemTimer.Elapsed += new ElapsedEventHandler(this.TimerEvent);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            SystemTimer.Stop();
            SystemTimer.Dispose();
        }

        /// <summary>
        /// 文字のサイズを返す
        /// </summary>
        private SizeF txtsize(string txt, System.Drawing.Font f)
        {
            SizeF ss = new SizeF();
            // The 100x100 bitmap only supplies a Graphics for MeasureString; its size does not
            // limit the result.
            Bitmap smallbmp = new Bitmap(100, 100);
            Graphics g = Graphics.FromImage(smallbmp);
            ss = g.MeasureString(txt, f);
            g.Dispose();
            smallbmp.Dispose();
            return ss;
        }
        /// <summary>
        /// 文字のビットマップを作成する
        /// </summary>
        private void mkbigbmp(string txt, System.Drawing.Font f, System.Drawing.Color c, System.Drawing.Color bk)
        {
            if (bigbmp != null) bigbmp.Dispose();
            // Setting null before rebuilding makes ExpansionTxt return early rather than use a
            // disposed bitmap if building fails.
            bigbmp = null;

            //ビットマップを作成
            Bitmap newbmp = new Bitmap((int)stringSize.Width, (int)stringSize.Height);
            Graphics g = Graphics.FromImage(newbmp);
            Rectangle r = new Rectangle(0, 0, (int)stringSize.Width, (int)stringSize.Height);

            //バックの色でブラシを作成
            using (var bkbrush = new System.Drawing.SolidBrush(bk)) g.FillRectangle(bkbrush, r);
            //文字を表示する
            using (var txtbrush = new System.Drawing.SolidBrush(c)) g.DrawString(txt, f, txtbrush, 0, 0);

            g.Flush();
            g.Dispose();

            // Rotating 180 and flipping X amounts to a top-to-bottom flip; ExpansionTxt flips its
            // finished frame the same way, so the two flips cancel and the text shows upright.
            newbmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
            bigbmp = newbmp;

        }

        /// <summary>
        /// Scroll bounds, per-tick steps and the loop flag, stored by Scroll and read on every
        /// tick.
        /// </summary>
        int _startx, _endx, _starty, _endy, _dx, _dy;
        bool _loop;
        public void Scroll(int startx,int endx, int starty, int endy, int dx, int dy, int interval, bool loop)
        {
            // Stopping first keeps a tick from running while the bounds below are only partly
            // updated.
            SystemTimer.Stop();
            _startx = startx;
            posx = _startx;
            _endx = endx;
            _starty = starty;
            posy = _starty;
            _endy = endy;
            _dx = dx;
            _dy = dy;
            _loop = loop;

            Type m = fusen.GetType();
            // The parent's type must expose a readable "txt" property, or InvokeMember throws.
            savetxt = (string)m.InvokeMember("txt", System.Reflection.BindingFlags.GetProperty, null, fusen, null);
            m = user.GetType();
            savec= (System.Drawing.Color)m.InvokeMember("ForeColor", System.Reflection.BindingFlags.GetProperty, null, user, null);

            //ビットマップを作成する
            stringSize = txtsize(savetxt, fusen.Font);
            // savew, saveh and savefont are not updated here, so a later draw call whose font
            // differs from savefont rebuilds the bitmap.
            mkbigbmp(savetxt, fusen.Font, savec, fusen.BackColor);

            //タイマー開始
            SystemTimer.Interval = interval;
            SystemTimer.AutoReset = true;
            SystemTimer.Start();
        }

        private void TimerEvent(Object sender, System.EventArgs e)
        {
            try
            {
                // Example: startx=0, endx=100, dx=5 gives 95, then 100 (not past endx), then 105,
                // which resets to 0; a negative step that drops below startx jumps to endx
                // instead.
                posx += _dx;
                if (posx<_startx)
                {
                    posx = _endx;
                    // Without looping, the timer stops at the first wrap, but posx has already
                    // been reset, so this tick still paints the reset position.
                    if (!_loop) SystemTimer.Stop();
                }
                if (_endx<posx)
                {
                    posx = _startx;
                    if (!_loop) SystemTimer.Stop();
                }
                posy += _dy;
                if (posy<_starty)
                {
                    posy = _endy;
                    if (!_loop) SystemTimer.Stop();
                }
                if (_endy<posy)
                {
                    posy = _starty;
                    if (!_loop) SystemTimer.Stop();
                }
                // Painting happens outside any Paint event, directly on user, at the size saved by
                // the last draw call.
                using (Graphics g = user.CreateGraphics())
                {
                    ExpansionTxt(savetxt, g, savew, saveh);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 拡大して表示する
        /// </summary>
        private void ExpansionTxt(string txt, Graphics g, int w, int h)
        {

            if (bigbmp == null) return;
            Color nowc = fusen.BackColor;   //文字色の背景色
            Graphics gp;

            //整数倍の拡大率
            int mg = (int)(h / stringSize.Height);
            if (magni == 1)
            {
                mg = (int)(w / stringSize.Width);
            }
            else if (1 < magni)
            {
                mg = magni;
            }
            if (mg < 1)
            {
                mg = 1;
            }

            //新しいビットマップを作成する
            Bitmap newbmp = new Bitmap(w, h);
            gp = Graphics.FromImage(newbmp);
            //ビットマップを背景色で塗りつぶす
            gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            Rectangle r = new Rectangle(0, 0, w, h);
            using (var bkbrush = new System.Drawing.SolidBrush(nowc)) gp.FillRectangle(bkbrush, r);

            //小さい文字列を拡大する
            if (posx < 0)
            {
                // With a negative posx the source starts at column 0 and the destination shifts
                // right by -posx*mg; posx=-10 with mg=3 starts the text at x=30.
                Rectangle r2 = new Rectangle(-posx * mg, h - bigbmp.Height * mg, w / mg * mg, bigbmp.Height * mg);
                // Only w/mg source columns are read. Example: w=200 and mg=3 read 66 columns
                // into 198 pixels.
                Rectangle r3 = new Rectangle(0, posy, w / mg, bigbmp.Height);
                gp.DrawImage(bigbmp, r2, r3, GraphicsUnit.Pixel);
            }
            else
            {
                // The text is anchored to the bottom: the destination starts at h minus the
                // scaled text height.
                Rectangle r2 = new Rectangle(0, h - bigbmp.Height * mg, w / mg * mg, bigbmp.Height * mg);
                // A non-negative posx picks the source window starting at that column, so
                // increasing posx moves the text left.
                Rectangle r3 = new Rectangle(posx, posy, w / mg, bigbmp.Height);
                gp.DrawImage(bigbmp, r2, r3, GraphicsUnit.Pixel);
            }
            newbmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
            // Example: mg=4 puts vertical lines at x=2, 6, 10 and horizontal lines at y=2, 6, 10,
            // separating the enlarged pixels like lamp dots.
            if (1 < mg)
            {
                for (int x = (mg + 1) / 2; x < w; x += mg)
                {
                    gp.DrawLine(System.Drawing.Pens.Black, x, 0, x, h);
                }
                for (int y = mg / 2; y < h; y += mg)
                {
                    gp.DrawLine(System.Drawing.Pens.Black, 0, y, w, y);
                }
            }
            gp.Dispose();

            Rectangle r4 = new Rectangle(0, 0, w, h);
            // The frame is built off-screen and copied in one call, so the target receives only a
            // finished frame.
            g.DrawImage(newbmp, r4, 0, 0, w, h, GraphicsUnit.Pixel);
            newbmp.Dispose();

            return ;

        }


        /// <summary>
        /// 付箋に画像を描く
        /// </summary>
        public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, System.Drawing.Font f, System.Drawing.Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
        {
            // While the scroll timer runs, any state other than Normal is set back through the ref
            // parameter and nothing is drawn.
            if (sts != FormWindowState.Normal && SystemTimer.Enabled)
            {
                sts = FormWindowState.Normal;
                return;
            }
            if (txt == "")
            {
                // The placeholder is written back through ref, so the caller's text changes too.
                txt = "文字を入力してください";
            }

            //文字が変更されていたらビットマップを作成しなおす
            if (txt != savetxt || savew != w || saveh != h || savec != c || !f.Equals(savefont))
            {
                savetxt = txt;
                savew = w;
                saveh = h;
                savec = c;
                savefont = f;

                //ビットマップを作成する
                stringSize = txtsize(txt, f);
                mkbigbmp(txt, f, c, fusen.BackColor);
            }

            try
            {
                ExpansionTxt(txt, g, w, h);
            }
            catch
            { }
        }

        /// <summary>
        /// 他の付箋に移すときの処理
        /// </summary>
        public IFusenPlugin Clone()
        {
            // The new instance carries no state and no timer; Initialize must be called on it
            // before draw or Scroll.
            return new Denko();
        }

        /// <summary>
        /// キーボードの左矢印
        /// </summary>
        /// <param name="txt"></param>
        public void left(ref string txt)
        {
        }

        /// <summary>
        /// キーボードの右矢印
        /// </summary>
        /// <param name="txt"></param>
        public void right(ref string txt)
        {
        }

        /// <summary>
        /// インターバルタイマーを更新する機能がある場合intervalのアクセサを書く
        /// </summary>
        public int Interval
        {
            // Always 0; the scroll speed comes from the interval passed to Scroll instead.
            get { return 0; }
        }

        /// <summary>
        /// csvで保存する場合の追加データ
        /// </summary>
        public String template
        {
            get { return "5472515502430041282828FFFF000000000100\u009A0000\u0094000000000009ＭＳ Ｐゴシック"; }
        }

        /// <summary>
        /// メニューに表示する名前
        /// </summary>
        public String menuname
        {
            get { return "サンプルプラグイン(電光掲示板)"; }
        }

        /// <summary>
        /// pluginの原点に表示するかどうか
        /// </summary>
        public UseWindowHandleType nUseWindowHandle
        {
            get { return UseWindowHandleType.None; }
        }

        /// <summary>
        /// リンクボタンを表示しない時はfalse
        /// </summary>
        public bool bVisibleLinkButton
        {
            get { return false; }
        }

        /// <summary>
        /// 特殊なコントロールを表示するときはtrue
        /// </summary>
        public bool bVisibleControl
        {
            get { return true; }
        }

        /// <summary>
        /// 特殊なコントロールを編集可能にするときはtrue
        /// </summary>
        public bool bEnableControl
        {
            get { return false; }
        }

        /// <summary>
        /// 付箋の編集フィールドを表示しないときはtrue
        /// </summary>
        public bool bVisibleEdit
        {
            get { return false; }
        }

        /// <summary>
        /// 文字入力ボックスを編集可能にするかどうか
        /// </summary>
        public bool bEnableEdit
        {
            get { return true; }
        }

        /// <summary>
        /// スクロールバー
        /// </summary>
        public ScrollBars scrollbars
        {
            get { return ScrollBars.None; }
        }

        /// <summary>
        /// メニューを選択したとき
        /// </summary>
        public void menu(string fusenname, string txt)
        {
        }

        /// <summary>
        /// The setters let the offset be placed between ticks; the next tick adds _dx or _dy to
        /// whatever value is set.
        /// </summary>
        public int posx { get; set; }
        public int posy { get; set; }
        /// <summary>
        /// Truncates the float measurement, matching the pixel size of the text bitmap.
        /// </summary>
        public int txtwidth { get { return (int)stringSize.Width; } }
        public int txtheight { get { return (int)stringSize.Height; } }
    }
}
