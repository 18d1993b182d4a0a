/*
 * Implements a sticky-note plugin that puts a close button on the note window and draws a fixed
 * picture of a label and five coloured rings. Initialize takes the note window as the parent of
 * the given control, keeps it in a field, and adds the button there. The button's click handler
 * closes that stored window, so Initialize must run before any click. The draw method uses only
 * the Graphics, font and colour it is handed and repaints the same shapes on every call. The
 * remaining members return constant settings.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CFusenPlugin;

namespace FusenPlugin_Graphics
{
    // サンプルプラグインだおん
    // 付箋にGraphicsによる図形を表示するプラグインのサンプルだお。

    public class GraphicsSample : IFusenPlugin
    {
        //付箋側のウィンドウ
        Control f;
        //閉じるボタン
        Button button1;

        // このプラグインのID
        public int id
        {
            get { return 103; }
        }

        // このプラグインの名前
        public string PluginName
        {
            get { return "サンプルプラグイン(図形)"; }
        }

        // 初期化処理
        //与えられる引数
        //付箋のコントロール、文字列のためのリンク
        public void Initialize(Control c, string txt)
        {
            //付箋側のウィンドウ
            f = c.Parent;

            //閉じるボタン
            button1 = new System.Windows.Forms.Button();
            // The 80x25 button sits 5 pixels in from the right and bottom edges, since 85 is 80+5
            // and 30 is 25+5. A 300x200 window gives (215,170), and the bottom-right anchor keeps
            // that offset when the window is resized.
            button1.Location = new System.Drawing.Point(f.Width - 85, f.Height - 30);
            button1.Name = "button1";
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.Size = new System.Drawing.Size(80, 25);
            button1.Text = "閉じる";
            button1.ForeColor = Color.Black;
            button1.Click += new EventHandler(Button1_Click);

            //付箋に追加
            f.Controls.Add(button1); //自分の付箋ウィンドウにコントールを加える
        }

        public void Dispose()
        {

        }

        // 描画処理
        // 起動中は設定で決められたインターバルによって無限に呼ばれる
        // 何も情報を渡されないので描画済み内容の変更などは行えない
        //IFusenPluginインターフェースを継承した描画処理
        //内容(*要は付箋に情報を表示するためのグラフィック描写)
        public void draw(
            IntPtr Handle,
            ref FormWindowState sts,
            Graphics g,
            Font f,
            Color c,
            int nPluginId,
            int w,
            int h,
            int fw,
            string fusenname,
            ref string txt

            )
        {
            // Inside draw, the parameter f is the host's font and hides the window field f; c sets
            // the text colour.
            using (Brush b = new SolidBrush(c)) g.DrawString("DrawArc", f, b, 0, 0);

            // A 360-degree sweep inside a 50x50 box draws a full circle. The top row starts at x
            // 10, 65 and 120, so each 55-pixel step leaves a 5-pixel gap.
            using (Pen p = new Pen(Color.Blue, 2)) g.DrawArc(p, 10, 30, 50, 50, 0, 360);
            using (Pen p = new Pen(Color.Black, 2)) g.DrawArc(p, 65, 30, 50, 50, 0, 360);
            using (Pen p = new Pen(Color.Red, 2)) g.DrawArc(p, 120, 30, 50, 50, 0, 360);

            // The lower row is 30 pixels down and starts about half a step right, at 38 and 93, so
            // it overlaps the rings above.
            using (Pen p = new Pen(Color.Yellow, 2)) g.DrawArc(p, 38, 60, 50, 50, 0, 360);
            using (Pen p = new Pen(Color.Green, 2)) g.DrawArc(p, 93, 60, 50, 50, 0, 360);
        }

        //コントローラーボタン1のイベント処理
        private void Button1_Click(object sender, EventArgs e)
        {
            ((Form)f).Close(); //付箋ウィンドウを閉じる
        }

        // 自分のインスタンスを返す
        public IFusenPlugin Clone()
        {
            // The new instance has no window or button until its own Initialize runs.
            return new GraphicsSample();
        }

        public void left(ref string txt)
        {
        }

        public void right(ref string txt)
        {
        }

        // 描画するインターバル（ms）
        public int Interval
        {
            get { return 0; }
        }

        // 共有メモリに書き込まれる初期化データ
        public string template
        {
            get { return "558350990295014500400000FFFFFFFFFF0100\u0097000000386CC4F0012ＭＳ Ｐゴシック"; }
        }

        // ドロップダウンメニューに表示される名前
        public string menuname
        {
            get { return "サンプルプラグイン(図形)"; }
        }

        /// <summary>
        /// Each flag returns false and both enums return None, so these settings never change per
        /// note.
        /// </summary>
        public CFusenPlugin.UseWindowHandleType nUseWindowHandle
        {
            get { return CFusenPlugin.UseWindowHandleType.None; }
        }

        public bool bVisibleLinkButton
        {
            get { return false; }
        }

        public bool bVisibleControl
        {
            get { return false; }
        }

        public bool bEnableControl
        {
            get { return false; }
        }

        public bool bVisibleEdit
        {
            get { return false; }
        }

        public bool bEnableEdit
        {
            get { return false; }
        }

        public ScrollBars scrollbars
        {
            get { return ScrollBars.None; }
        }

        public void menu(string fusenname, string txt)
        {
        }
    }
}
