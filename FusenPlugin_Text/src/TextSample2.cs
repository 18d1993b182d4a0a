/*
 * Provides a second sample plugin that paints a fixed string and also puts a close button on the
 * control that holds the text area. Initialize must run first: it requires the text area to have a
 * Parent, stores that parent in field f, and adds button1 to it. Later, the button's Click handler
 * casts the same parent to Form and closes it, so the parent must actually be a Form or the cast
 * throws InvalidCastException. draw never changes txt, and the remaining lifecycle members are
 * empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CFusenPlugin;

namespace FusenPlugin_Text
{
    public class TextSample2 : IFusenPlugin
    {
        /// <summary>
        /// Set only in Initialize. Inside draw, the Font parameter that is also named f hides this
        /// field.
        /// </summary>
        private Control f; // テキストエリアの親コントロールを保持
        private Button button1;

        public int id
        {
            // 重複しないように100以上のユニークな整数値を指定すること
            get { return 102; }
        }

        // プラグイン名。単純な文字列を返答するよう作成してください。(色などを使わないように)
        public string PluginName
        {
            get { return "サンプルプラグイン(テキスト②)"; }
        }

        //ボタンなど
        public void Initialize(Control c, string txt)
        {
            // （必要なら）サブフォームやボタンのインスタンス化

            // テキストエリアの親コントロールにボタンを配置する下準備
            f = c.Parent;
            // The position comes from the parent's size at this moment. A 300 by 200 parent puts
            // the top-left at (200, 130), which leaves 20 pixels right of the 80-wide button and
            // 45 below the 25-high one. The bottom-right anchor keeps those gaps when the parent
            // resizes.
            button1 = new Button();

            //ボタン左上座標
            button1.Location = new Point(f.Width - 100, f.Height - 70);

            //ボタンの名前
            button1.Name = "button1";
            //ボタンのアンカー
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            //ボタンのサイズ
            button1.Size = new Size(80, 25);

            //ボタンに表示するテキスト
            button1.Text = "閉じる";

            //ボタンのクリック時の処理 ↓のメソッドButton1_Click参照
            button1.Click += new EventHandler(Button1_Click);

            // 親コントロールにボタン配置
            f.Controls.Add(button1);
        }

        public void Dispose()
        {
            // （必要なら）自前のリソースの開放
        }

        /// <summary>
        /// Always paints the same string at (0, 0) and leaves txt unchanged. The brush made from c
        /// is disposed as soon as DrawString returns.
        /// </summary>
        public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
        {
            // 描画関数
            // 「Graphics g」を使ってフセン上に文字列を描画する。

            //テキスト表示のサンプル
            // フォントや文字色を変えたいときは
            // Font f（フォント, txtを除く全テキスト引数共通）
            // Color c（文字色, 背景色）を
            // 任意のものに変更し DrawStringメソッドなどで描画
            using (Brush b = new SolidBrush(c)) g.DrawString(
                "テキスト表示のサンプル②", f, b, 0, 0);
        }

        // Initializeメソッド指定のボタン操作で開くフォームを閉じる
        private void Button1_Click(object sender, EventArgs e)
        {
            ((Form)f).Close();  //親コントロールのフォームを閉じる
        }

        /// <summary>
        /// The clone starts with f and button1 unset, so it has no button until its own Initialize
        /// runs.
        /// </summary>
        public IFusenPlugin Clone()
        {
            // プラグインのクローン
            return new TextSample2();
        }

        public void left(ref string txt)
        {
            // テキストエリアからフォーカスが外れた
        }

        public void right(ref string txt)
        {
            // テキストエリアにフォーカスが当たった
        }

        public int Interval
        {
            // 0の場合：描画関数は再描画時のみ呼び出される。
            // 0より大きい場合：ミリ秒単位で描画関数が定期起動
            // (タイマーとは起動関係がないので注意)
            get { return 0; }
        }

        /// <summary>
        /// Returns a fixed literal that is handed to the host as is; nothing in this class reads or
        /// builds it.
        /// </summary>
        public string template
        {
            //描画モードの場合、テキストエリアにダブルクリックでプラグインが動作し、
            //「txt」に展開される文字列を返答します。
            get { return "5611541402950135E5E5FF0800000000000100\u0095000000386CC4F0009ＭＳ Ｐゴシック"; }
        }

        public string menuname
        {
            //テキストのフセンで右ボタンで「このフセンを開く」メニューが出たとき
            //同じ位置にプラグイン名が設定されたメニュー項目が作成されます。
            //そのメニューをクリックすると、menuメソッドが呼ばれてフセン位置での
            //ポップアップ画面でプラグインへの操作が可能になります。(フォーム使用可)
            get { return "サンプルプラグイン(テキスト②)"; }
        }

        /// <summary>
        /// TextSample2 asks the host for the note window's handle while drawing, unlike TextSample1's
        /// None.
        /// </summary>
        public UseWindowHandleType nUseWindowHandle
        {
            // テキスト描画中にフセン本体のウインドウハンドル取得
            // するかしないかを設定する
            get { return UseWindowHandleType.FusenAndControl; }
        }

        public bool bVisibleLinkButton
        {
            // 表示モード時、リンクボタンを表示してよいか
            get { return false; }
        }

        /// <summary>
        /// Returns false, so unlike TextSample1 this plugin does not claim display priority for its
        /// drawing.
        /// </summary>
        public bool bVisibleControl
        {
            // 表示モード時、プラグイン描画表示を優先するか
            get { return false; }
        }

        public bool bEnableControl
        {
            // 表示モード時、プラグイン描画の視線定期実行を優先するか
            get { return false; }
        }

        /// <summary>
        /// Returns false, so unlike TextSample1 the plugin is not offered in edit mode.
        /// </summary>
        public bool bVisibleEdit
        {
            // 編集モード時、プラグインの利用を許可するか
            get { return false; }
        }

        public bool bEnableEdit
        {
            //編集モード時、プラグイン利用時プラグイン優先にするか
            get { return false; }
        }

        public ScrollBars scrollbars
        {
            // 編集モード時、スクロールバーの表示をするか
            get { return ScrollBars.None; }
        }

        public void menu(string fusenname, string txt)
        {
            // フセン右ボタン メニュー オプションを選んだ時の表示と操作
        }
    }
}
