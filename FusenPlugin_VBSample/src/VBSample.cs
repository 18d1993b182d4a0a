/*
 * Implements a plugin for the host's IFusenPlugin interface that holds no state of its own. Most
 * members are constant properties the host can read to set the plugin's name, menu entry, id,
 * redraw interval and the visibility and enabled state of its controls and edit area. The only
 * member that does work is draw, which sets the caller's text to a fixed string. Clone hands back
 * a new instance. Initialize, Dispose, menu, right and left do nothing.
 */
using System;

using CFusenPlugin;

namespace FusenPlugin_VBSample
{
    public class VBSample : IFusenPlugin
    {
        #region IFusenPlugin メンバ

        // プラグインの基本属性
        #region Pluginname 他
        string IFusenPlugin.PluginName
        {
            get
            {
                return "サンプルプラグイン(VBサンプル)";
            }
        }

        /// <summary>
        /// Implemented as a public member rather than explicitly, so it can be read through a
        /// VBSample reference as well as through the interface.
        /// </summary>
        public int id
        {
            get
            {
                return 104; // プラグインの固有ID ふせんデーター内に保存していますので、変えてしまうと、
                // プラグインに戻せません
            }
        }

        int IFusenPlugin.Interval
        {
            get
            {
                return 0; // 描画更新のタイミングを分で指定
            }
        }

        string IFusenPlugin.template
        {
            get
            {
                return "";
            }
        }

        string IFusenPlugin.menuname
        {
            get
            {
                return "ノーツスケジュール(VB)"; // プラグインを使用可能とした場合のメニュー名
            }
        }

        #endregion Pluginname 他
        #region ウインドウハンドル関係
        UseWindowHandleType IFusenPlugin.nUseWindowHandle
        {
            get
            {
                // With None, the Handle passed to draw() may arrive in a different form. This
                // plugin never reads it.
                return UseWindowHandleType.None; // ウインドウハンドルを渡して描画する
                // 0:使わない 1:背景を描き終わった時に呼び出す 2:すべて描き終わった時に呼び出す

                // ウインドウに対して、ウインドウハンドルを利用して何らかの処理をした結果、それが後ろにもふせん本体
                // にも影響がある場合は2を。この場合本体での描画処理を行わないので、
                // ウインドウでマウスを止めて表示するような機能に対しては2の方が効率的です。

                // 0とした場合、draw()の引数部分の「Handle」にはウインドウハンドルが返りますが、
                // IntPtr型ではなく、Int型で戻る環境が多い模様。
                // その点、1,2を指定した場合は、net frameworkでのIntPtr型ですので、
                // もし処理の中でウインドウハンドルを扱う場合は1,2を指定したほうが良いかもしれません。
            }
        }
        #endregion ウインドウハンドル関係
        #region 表示コントロール関係
        /// <summary>
        /// Public like id, so it is reachable without casting to IFusenPlugin.
        /// </summary>
        public System.Windows.Forms.ScrollBars scrollbars
        {
            get
            {
                return System.Windows.Forms.ScrollBars.None; // テキスト編集部に表示するスクロールバー
                // 注意：テキスト編集領域に対して一定の行数以下では、表示されない場合があります。
            }
        }

        bool IFusenPlugin.bVisibleLinkButton
        {
            get
            {
                return true; // Linkボタンを使用する
            }
        }

        bool IFusenPlugin.bVisibleControl
        {
            get
            {
                return true;
            }
        }

        bool IFusenPlugin.bEnableControl
        {
            get
            {
                return false;
            }
        }
        #endregion 表示コントロール関係
        #region 表示編集領域関係
        bool IFusenPlugin.bVisibleEdit
        {
            get
            {
                return true; // プラグインがデータの編集も担当する場合にfalse
                // ウインドウで時計を表示する等、ユーザのデータ入力が必要ないプラグイン用です。
                // editbox 部分は表示されなくなります。
            }
        }

        bool IFusenPlugin.bEnableEdit
        {
            get
            {
                return true;
            }
        }
        #endregion
        /// <summary>
        /// Both arguments are ignored and nothing is stored, so calling this before draw changes
        /// nothing.
        /// </summary>
        void IFusenPlugin.Initialize(System.Windows.Forms.Control c, string txt)
        {
        }

        void IFusenPlugin.Dispose()
        {
        }

        /// <summary>
        /// Every argument except txt is ignored. Because txt is passed by ref, each call replaces
        /// the caller's string with "VB Sample", whatever it held before.
        /// </summary>
        void IFusenPlugin.draw(IntPtr Handle, ref System.Windows.Forms.FormWindowState sts, System.Drawing.Graphics g, System.Drawing.Font f, System.Drawing.Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
        {
            txt = "VB Sample";
        }

        /// <summary>
        /// The class has no fields, so a new instance matches this one completely.
        /// </summary>
        IFusenPlugin IFusenPlugin.Clone()
        {
            return new VBSample();
        }

        #endregion

        #region メニュー
        void IFusenPlugin.menu(string fusenname, string txt)
        {
        }
        #endregion メニュー
        #region その他
        /// <summary>
        /// Neither this nor left assigns txt, so the caller's string comes back unchanged.
        /// </summary>
        void IFusenPlugin.right(ref string txt)
        {
        }

        void IFusenPlugin.left(ref string txt)
        {
        }

        #endregion その他
    }
}
