/*
 * Provides a minimal sticky-note text plugin for the host's IFusenPlugin contract. Fixed values
 * for the id, names, mode flags and interval tell the host how to treat it, and draw is the only
 * member that does any work. Initialize, Dispose, left, right and menu are empty, so the plugin
 * keeps no state between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CFusenPlugin;

namespace FusenPlugin_Text
{
    public class TextSample1 : IFusenPlugin
    {
        /// <summary>
        /// Returns the fixed value 101, and TextSample2 returns 102, so the two plugins in this
        /// project keep different ids.
        /// </summary>
        public int id
        {
            // 重複しないように100以上のユニークな整数値を指定すること
            get { return 101; }
        }

        // プラグイン名。単純な文字列を返答するよう作成してください。(色などを使わないように)
        public string PluginName
        {
            // This is the same text that menuname returns, so the plugin name and the right-click
            // menu item read alike.
            get { return "サンプルプラグイン(テキスト①)"; }
        }

        //ボタンなど
        public void Initialize(Control c, string txt)
        {
            // （必要なら）サブフォームやボタンのインスタンス化
        }

        public void Dispose()
        {
            // （必要なら）自前のリソースの開放
        }

        /// <summary>
        /// Picks its branch from this class's own bVisibleControl. When it is true, draw hands text
        /// back through ref txt and paints nothing. Otherwise it paints a fixed string at the
        /// top-left (0, 0) with the host's font and color. Handle, sts, nPluginId, w, h, fw and
        /// fusenname are never read.
        /// </summary>
        public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g,
            Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
        {
            // 描画関数
            // 「Graphics g」を使ってフセン上に文字列を描画する。

            //テキスト表示のサンプル
            if (bVisibleControl)
            {
                // Because txt is passed by ref, this assignment replaces the caller's string
                // rather than a local copy.
                txt = "テキスト表示のサンプル①";
            }
            else
            {
                // フォントや文字色を変えたいときは
                // Font f（フォント, txtを除く全テキスト引数共通）
                // Color c（文字色, 背景色）を
                // 任意のものに変更し DrawStringメソッドなどで描画
                g.DrawString(
                    "DrawStringによる描画", f, new SolidBrush(c), 0, 0);
            }
        }

        /// <summary>
        /// A fresh instance is enough because the class holds no fields to copy.
        /// </summary>
        public IFusenPlugin Clone()
        {
            // プラグインのクローン
            return new TextSample1();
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

        public string template
        {
            //描画モードの場合、テキストエリアにダブルクリックでプラグインが動作し、
            //「txt」に展開される文字列を返答します。
            get { return String.Empty; }
        }

        public string menuname
        {
            //テキストのフセンで右ボタンで「このフセンを開く」メニューが出たとき
            //同じ位置にプラグイン名が設定されたメニュー項目が作成されます。
            //そのメニューをクリックすると、menuメソッドが呼ばれてフセン位置での
            //ポップアップ画面でプラグインへの操作が可能になります。(フォーム使用可)
            get { return "サンプルプラグイン(テキスト①)"; }
        }

        public UseWindowHandleType nUseWindowHandle
        {
            // テキスト描画中にフセン本体のウインドウハンドル取得
            // するかしないかを設定する
            get { return UseWindowHandleType.None; }
        }

        public bool bVisibleLinkButton
        {
            // 表示モード時、リンクボタンを表示してよいか
            get { return false; }
        }

        /// <summary>
        /// Besides telling the host its display-mode preference, this value also decides which
        /// branch draw above takes.
        /// </summary>
        public bool bVisibleControl
        {
            // 表示モード時、プラグイン描画表示を優先するか
            get { return true; }
        }

        public bool bEnableControl
        {
            // 表示モード時、プラグイン描画の視線定期実行を優先するか
            get { return false; }
        }

        public bool bVisibleEdit
        {
            // 編集モード時、プラグインの利用を許可するか
            get { return true; }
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
