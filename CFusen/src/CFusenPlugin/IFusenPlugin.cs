/*
 * UseWindowHandleType tells the host at which point in painting it should pass its handle.
 * IFusenPlugin's properties set the menu entry, template, timer interval and which controls are
 * visible or enabled. Its methods initialise, draw, and react to the menu and to left and right
 * clicks. Through the ref parameters of draw, left and right, a plugin can hand back a changed
 * window state or text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CFusenPlugin
{
    /// <summary>
    /// プラグインが本体へ伝える描画方法
    /// 0:使わない 1:背景を描き終わった時に呼び出す 2:すべて描き終わった時に呼び出す
    /// </summary>
    public enum UseWindowHandleType
    {
        None = 0,
        FusenAndControl = 1,
        FusenOnly = 2
    }

    /// <summary>
    /// 付箋の中に描画するプラグイン。本体は plugins フォルダーのDLLから読み込み、付箋ごとに Clone して使う。
    /// </summary>
    public interface IFusenPlugin
    {
        int id { get; }
        string PluginName { get; }
        string menuname { get; }
        string template { get; }
        int Interval { get; }
        UseWindowHandleType nUseWindowHandle { get; }
        bool bVisibleLinkButton { get; }
        bool bVisibleControl { get; }
        bool bEnableControl { get; }
        bool bVisibleEdit { get; }
        bool bEnableEdit { get; }
        ScrollBars scrollbars { get; }

        void Initialize(Control c, string txt);
        void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt);
        void menu(string fusenname, string txt);
        void left(ref string txt);
        void right(ref string txt);
        IFusenPlugin Clone();
        void Dispose();
    }
}
