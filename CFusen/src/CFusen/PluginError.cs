/*
 * Stands in as the IFusenPlugin for a fusen whose plugin id matches no loaded plugin. It reports
 * id 0, draws nothing, uses no window handle, and shows the edit and controls but disables them,
 * so the text stays read-only. Every method does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CFusenPlugin;

namespace CFusen
{
    /// <summary>
    /// プラグインIDが見つからない付箋に付けるプラグイン。何も描かず、付箋の文字を読み取り専用で見せる。
    /// </summary>
    public class PluginError : IFusenPlugin
    {
        public int id { get { return 0; } }
        public string PluginName { get { return "(プラグインなし)"; } }
        public string menuname { get { return ""; } }
        public string template { get { return ""; } }
        public int Interval { get { return 0; } }
        public UseWindowHandleType nUseWindowHandle { get { return UseWindowHandleType.None; } }
        public bool bVisibleLinkButton { get { return true; } }
        public bool bVisibleControl { get { return true; } }
        public bool bEnableControl { get { return false; } }
        public bool bVisibleEdit { get { return true; } }
        public bool bEnableEdit { get { return false; } }
        public ScrollBars scrollbars { get { return ScrollBars.None; } }

        public void Initialize(Control c, string txt) { }

        public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt) { }

        public void menu(string fusenname, string txt) { }

        public void left(ref string txt) { }

        public void right(ref string txt) { }

        /// <summary>
        /// The class holds no state, so a fresh instance serves as the clone.
        /// </summary>
        public IFusenPlugin Clone()
        {
            return new PluginError();
        }

        public void Dispose() { }
    }
}
