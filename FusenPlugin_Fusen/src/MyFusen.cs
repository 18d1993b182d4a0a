/*
 * Implements IFusenPlugin with members that all return fixed values and hook methods that do
 * nothing. Clone is the only member with behavior: it builds a new instance, and since the class
 * holds no fields, the copy matches the original.
 */
using CFusenPlugin;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FusenPlugin_Fusen
{
    public class MyFusen : IFusenPlugin
    {
        #region Plugin definitions

        public int id { get { return 110; } }

        /// <summary>
        /// PluginName and menuname return the same string, so both show identical text.
        /// </summary>
        public string PluginName { get { return "サンプルプラグイン(MyFusen)"; } }

        public void left(ref string txt) { }

        public void right(ref string txt) { }

        public int Interval { get { return 0; } }

        public string template { get { return ""; } }

        public string menuname { get { return "サンプルプラグイン(MyFusen)";  } }

        public UseWindowHandleType nUseWindowHandle { get { return UseWindowHandleType.None; } }

        public bool bVisibleLinkButton { get { return true; } }
        public bool bVisibleControl { get { return true; } }
        /// <summary>
        /// The control is reported as visible but not enabled, while the edit area is both visible
        /// and enabled.
        /// </summary>
        public bool bEnableControl { get { return false; } }
        public bool bVisibleEdit { get { return true; } }
        public bool bEnableEdit { get { return true; } }
        public System.Windows.Forms.ScrollBars scrollbars { get { return System.Windows.Forms.ScrollBars.None; } }
        #endregion

        public void menu(string fusenname, string txt) { }

        public void Initialize(Control c, string txt) { }

        /// <summary>
        /// Draws nothing and leaves sts and txt unchanged, even though it receives them by ref.
        /// </summary>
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
            ref string txt)
        {
        }

        public void Dispose()
        {
        }

        public IFusenPlugin Clone()
        {
            return new MyFusen();
        }
    }
}
