/*
 * Hosts a Windows screen saver inside a host control. The path of the chosen screen saver module
 * is kept in a .LNK shortcut beside the file named by fusenname. Each draw call resolves that
 * shortcut and runs the module either as a preview child of the given window handle (/p) or full
 * screen (/s). Initialize gathers .scr files from the system and Windows folders for the settings
 * dialog, and menu shows that dialog and, on OK, rewrites the shortcut and sets requestLoading.
 * draw later moves requestLoading into loadedscreensaver, restarting the preview when the chosen
 * file or the window size changes.
 */
namespace CFusenPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using CFusen;

    public class PluginScreenSaver : IFusenPlugin
    {
        /// <summary>
        /// Set by Initialize and cast to PanelTextBox in draw, so Initialize must run before a draw
        /// call that reaches the region step.
        /// </summary>
        private Control parentcontrol;
        private IFusen fusen;
        /// <summary>
        /// Preview process started with /p; null or exited both count as "no preview running"
        /// through isScreenSaverAvailable.
        /// </summary>
        private Process p = null;
        /// <summary>
        /// Full-screen process; it stays non-null only while draw is blocked in WaitForExit, and is
        /// reset to null afterwards.
        /// </summary>
        private Process full = null;
        private IntPtr Handle;
        /// <summary>
        /// Width and height (with sh) recorded when a preview was last left running; a different w
        /// or h on a later draw kills and restarts the preview.
        /// </summary>
        private int sw = 0;
        private int sh = 0;
        /// <summary>
        /// Path picked but not yet running; empty means nothing is pending. It is moved into
        /// loadedscreensaver only once no preview process is alive.
        /// </summary>
        private string requestLoading = "";
        private string loadedscreensaver = "";
        private frmSetting fSet;
        /// <summary>
        /// Only files with these lowercase extensions are collected by Initialize.
        /// </summary>
        private string[] inCause = { ".scr" };
        /// <summary>
        /// Set when a maximized draw is accepted, which makes later maximized draws return early
        /// until the flag is cleared again.
        /// </summary>
        private bool bFullScreen = false;
        /// <summary>
        /// Cached on first use; derived from fusenname's folder and base name plus ".LNK".
        /// </summary>
        private string shortcut = "";

        /// <summary>
        /// These three imports let getScreenSaverName read a string resource out of the .scr
        /// module.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr hModule);
        [DllImport("user32.dll", CharSet = CharSet.Auto, BestFitMapping = false, SetLastError = true, ThrowOnUnmappableChar = true)]
        internal static extern int LoadString(IntPtr hInstance, uint wID, System.Text.StringBuilder lpBuffer, int nBufferMax);

        public static SizeF TextSize(Graphics g, Font f, string s)
        {
            return g.MeasureString(s, f);
        }
        /// <summary>
        /// Measures s at 1 point and scales to the box: w=200, h=60 with em 40x20 gives fw=5, fh=3,
        /// so 3 is returned, the largest size that fits both ways.
        /// </summary>
        private int CalcFontSize(Graphics g, int w, int h, string s)
        {
            using (Font font = new Font("ＭＳ ゴシック", 1.0f))
            {
                SizeF em = g.MeasureString(s, font);

                int fw = (int)(w / em.Width);
                int fh = (int)(h / em.Height);
                return (fw < fh) ? fw : fh;
            }
        }

        /// <summary>
        /// Null and exited are both reported as not running, so callers can test once before
        /// calling Kill.
        /// </summary>
        private bool isScreenSaverAvailable(Process p)
        {
            if (p == null)
            {
                return false;
            }
            if (p.HasExited)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the input unchanged if the file is missing or is not .url/.lnk. Otherwise it
        /// opens the existing shortcut through the COM shell object's CreateShortcut and reads
        /// TargetPath. Exceptions still propagate, but the finally block releases both COM objects
        /// first.
        /// </summary>
        private string GetShortCut(string ShortcutPath)
        {
            string TargetPath = ShortcutPath;
            if (!File.Exists(ShortcutPath))
            {
                return TargetPath;
            }

            string ext = Path.GetExtension(ShortcutPath).ToLower();

            if (!(ext == ".url" || ext == ".lnk"))
            {
                return TargetPath;
            }
            Type t;
            object shell = null;
            object link = null;
            try
            {
                t = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                shell = Activator.CreateInstance(t);
                link = t.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { ShortcutPath });
                TargetPath = t.InvokeMember("TargetPath", BindingFlags.GetProperty, null, link, null).ToString();
            }
            finally
            {
                if (link != null)
                {
                    Marshal.FinalReleaseComObject(link);
                }

                if (shell != null)
                {
                    Marshal.FinalReleaseComObject(shell);
                }
            }
            return (TargetPath);
        }
        /// <summary>
        /// Creates or overwrites the shortcut at ShortcutPath so that it points at targetPath; draw
        /// later reads it back through GetShortCut.
        /// </summary>
        private void CreateShortCut(string targetPath, string ShortcutPath)
        {
            //*** ショートカットを作る ***
            // IWshShortcutオブジェクトの作成
            Type t = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
            object shell = Activator.CreateInstance(t);
            object link = t.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { ShortcutPath });

            // ショートカットの作成
            t.InvokeMember("TargetPath", BindingFlags.SetProperty, null, link, new object[] { targetPath });
            t.InvokeMember("Save", BindingFlags.InvokeMethod, null, link, null);

            //これがないと消えないかもしれないので
            Marshal.FinalReleaseComObject(link);
            Marshal.FinalReleaseComObject(shell);
        }

        /// <summary>
        /// Runs once per host draw. It decides from sts whether to act, resolves the shortcut to a
        /// .scr path, restarts or starts the screen saver process, and then adjusts the control
        /// region. sts is passed by ref so a finished full-screen run can hand Normal back to the
        /// caller.
        /// </summary>
        public void draw(IntPtr _hdl, ref FormWindowState sts, Graphics g, Font f, Color c, int n, int w, int h, int fworg, string fusenname, ref string s)
        {
            writelog("FusenPlugin_ScreenSaver.cs", 118, $"WindowsState:{sts} bFullScreen={bFullScreen} process={isScreenSaverAvailable(full)}");
            // A Normal state always proceeds. A Maximized state proceeds only when bFullScreen is
            // false and no full-screen process is alive, so a second maximized call while the flag
            // is still true returns here. Any other state, such as Minimized, also returns.
            if (FormWindowState.Normal == sts)
            {
                //プレビュー
                writelog("FusenPlugin_ScreenSaver.cs", 122, $"プレビューしていいですよ。 w = {w} h = {h}");
            }
            else if (FormWindowState.Maximized == sts && (bFullScreen == false && isScreenSaverAvailable(full) == false))
            {
                writelog("FusenPlugin_ScreenSaver.cs", 126, $"最大化していいですよ");
            }
            else
            {
                writelog("FusenPlugin_ScreenSaver.cs", 131, $"強制リターン");
                return;
            }
            //常態を覚えとく
            bFullScreen = sts == FormWindowState.Maximized;

            if (!File.Exists(fusenname))
            {
                return;
            }
            string name = "";
            if (shortcut == "")
            {
                shortcut = Path.Combine(Path.GetDirectoryName(fusenname), Path.GetFileNameWithoutExtension(fusenname) + ".LNK");
            }
            if (File.Exists(shortcut))
            {
                name = GetShortCut(shortcut);
            }
            else
            {
                // Drawn in place of a preview when no shortcut exists yet.
                string def = "(スクリーンセーバープラグイン)\n右クリック⇒スクリーンセーバーの設定\nからスクリーンセーバーを選択してください。\nscrファイルをドロップしても指定可能です。";
                using (Brush b = new SolidBrush(c)) g.DrawString(def, f, b, new Point(0, 0));
                return;
            }

            if (!File.Exists(name))
            {
                return;
            }
            string extname = Path.GetExtension(name).ToLower();

            if (extname != ".scr")
            {
                return;
            }

            Handle = _hdl;
            // A new target is only queued here; any running preview is stopped by the checks
            // below.
            if (name != loadedscreensaver)
            {
                requestLoading = name;
            }

            //スクリーンセーバーが実行中か
            if (isScreenSaverAvailable(p))
            {
                //ウィンドウサイズが変更されたら再起動させる。
                if (sw != w || sh != h)
                {
                    p.Kill();
                    p = null;
                }
            }

            // A different queued screen saver also forces a restart.
            if (isScreenSaverAvailable(p))
            {
                if (requestLoading != "" && loadedscreensaver != requestLoading)
                {
                    p.Kill();
                    p = null;
                }
            }
            // A preview still alive means nothing changed, so the method returns without touching
            // the region or sw and sh.
            if (isScreenSaverAvailable(p))
            {
                return;
            }
            else
            {
                // Safe point to switch targets: no preview process is alive here.
                if (requestLoading != "")
                {
                    loadedscreensaver = requestLoading;
                    requestLoading = "";
                }
            }

            if (loadedscreensaver == "")
            {
                return;
            }
            if (!File.Exists(loadedscreensaver))
            {
                return;
            }

            ProcessStartInfo pStartInfo;

            pStartInfo = new ProcessStartInfo();
            pStartInfo.FileName = loadedscreensaver;

            // Holding Shift while maximized falls through to the preview branch instead of going
            // full screen.
            if (sts == FormWindowState.Maximized && (Control.ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                if (full == null)
                {
                    pStartInfo.Arguments = "/s";
                    full = System.Diagnostics.Process.Start(pStartInfo);
                    // Does not return until the screen saver exits; afterwards the state is reset
                    // so the next draw starts from Normal.
                    full.WaitForExit();
                    //WaitForExitで戻ってくるのは終了した時なのでfullをnullにする
                    full = null;
                    sts = FormWindowState.Normal;
                    //WaitForExitで戻ってくるのは終了した時なので最大化を解除する
                    bFullScreen = false;
                    writelog("FusenPlugin_ScreenSaver.cs", 199, "WindowState->Normal");
                }
            }
            else
            {
                // No preview is started while a full-screen process exists.
                if (full == null)
                {
                    //プレビュー
                    pStartInfo.UseShellExecute = false;
                    // "/p <handle>" asks the screen saver to draw as a child of that window.
                    pStartInfo.Arguments = "/p " + Handle.ToString();
                    p = System.Diagnostics.Process.Start(pStartInfo);
                }
            }
            ((PanelTextBox)parentcontrol).messagelabel0.Visible = false;
            // The full-screen branch clears bFullScreen, so this is reached for example when
            // maximized with Shift held. The region is the rectangle plus the string outline;
            // under GraphicsPath's default alternate fill mode, glyph interiors become holes, so
            // the text appears cut out of the control.
            if (s != "" && bFullScreen == true)
            {
                ((PanelTextBox)parentcontrol).messagelabel0.Visible = true;
                using (var path = new GraphicsPath())
                {
                    path.AddRectangle(new Rectangle(0, 0, w, h));
                    ((PanelTextBox)parentcontrol).messagelabel0.Text = "";
                    path.AddString(s, f.FontFamily, (int)f.Style, f.Size, new Point(0, 0), StringFormat.GenericDefault);
                    ((PanelTextBox)parentcontrol).Region = new Region(path);
                }
            }
            else
            {
                ((PanelTextBox)parentcontrol).Region = null;
            }
            // Saved only after a start attempt, for the size comparison on the next draw.
            sw = w;
            sh = h;
            writelog("FusenPlugin_ScreenSaver.cs", 228, "Draw End");
        }

        /// <summary>
        /// Returns the input when the file is missing. Otherwise it loads the module and reads
        /// string resource 1 into a 256-character buffer, keeping only the part after the last path
        /// separator. If the resource is empty, the plain file name is returned instead.
        /// </summary>
        private string getScreenSaverName(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return FileName;
            }
            StringBuilder sb = new StringBuilder(256);
            IntPtr dllWindowHandle = LoadLibrary(FileName);
            LoadString(dllWindowHandle, 1, sb, sb.Capacity);
            FreeLibrary(dllWindowHandle);
            if (0 < sb.Length)
            {
                return Path.GetFileName(sb.ToString());
            }
            return Path.GetFileName(FileName);
        }

        /// <summary>
        /// c.Parent is cast to IFusen, so it must implement it or the cast throws. Union drops a
        /// path found in both folders only when the strings match exactly. Each file's display name
        /// is read now, so later calls to menu do not reload the modules.
        /// </summary>
        public void Initialize(Control c, string txt)
        {
            parentcontrol = c;
            fusen = (IFusen)c.Parent;
            string sys = Environment.GetFolderPath(Environment.SpecialFolder.System);
            string win = Environment.ExpandEnvironmentVariables("%windir%");

            fSet = new frmSetting();

            var f1 = from @file in System.IO.Directory.GetFiles(sys)
                     where inCause.Contains(System.IO.Path.GetExtension(@file).ToLower())
                     select System.IO.Path.GetFullPath(@file);
            var f2 = from @file in System.IO.Directory.GetFiles(win)
                     where inCause.Contains(System.IO.Path.GetExtension(@file).ToLower())
                     select System.IO.Path.GetFullPath(@file);
            var files = f1.Union(f2);
            fSet.list = new List<ScreenSaverInfo>();

            foreach (string sf in files)
            {
                var fp = new ScreenSaverInfo(sf, getScreenSaverName(sf));
                fSet.list.Add(fp);
            }
        }

        /// <summary>
        /// Kills only processes that are still alive, so calling it twice or with nothing started
        /// does nothing extra.
        /// </summary>
        public void Dispose()
        {
            if (isScreenSaverAvailable(full))
            {
                full.Kill();
            }
            if (isScreenSaverAvailable(p))
            {
                p.Kill();
            }
        }

        public void left(ref string txt)
        {

        }

        public void right(ref string txt)
        {

        }

        /// <summary>
        /// Adds the loaded screen saver's base name once one has been loaded.
        /// </summary>
        public string PluginName
        {
            get
            {
                if (loadedscreensaver != "")
                {
                    return "(スクリーンセーバー):" + Path.GetFileNameWithoutExtension(loadedscreensaver);
                }
                else
                {
                    return "(スクリーンセーバー)";
                }
            }
        }

        public int id
        {
            get
            {
                return 24;
            }
        }

        public int Interval
        {
            get
            {
                return 1000;
            }
        }

        public string template
        {
            get
            {
                return ("50" +
                "23" +
                "5327" +
                "03690239" +
                "000000000000FFFFFF" +
                "01008000000000000000" +
                "09ＭＳ Ｐゴシック");
            }
        }

        public string menuname
        {
            get
            {
                return ("スクリーンセーバーの設定");
            }
        }

        public UseWindowHandleType nUseWindowHandle
        {
            get
            {
                return (UseWindowHandleType.FusenAndControl);
            }
        }

        public bool bVisibleLinkButton
        {
            get
            {
                return (false);
            }
        }

        public bool bVisibleControl
        {
            get
            {
                return (true);
            }
        }

        public bool bEnableControl
        {
            get
            {
                return (false);
            }
        }

        public bool bVisibleEdit
        {
            get
            {
                return (false);
            }
        }

        public bool bEnableEdit
        {
            get
            {
                return (true);
            }
        }

        public ScrollBars scrollbars
        {
            get
            {
                return ScrollBars.None;
            }
        }

        /// <summary>
        /// Rows are added in fSet.list order, so row i matches list element i, which
        /// listBox1_SelectedIndexChanged relies on. The row whose FileName equals loadedscreensaver
        /// is preselected; with no match, nothing is selected. On OK with a selection, the pick is
        /// queued and written to the shortcut for the next draw to use.
        /// </summary>
        public void menu(string fusenname, string s)
        {
            fSet.listBox1.Items.Clear();
            int selectnum = -1;
            for (int i = 0; i < fSet.list.Count(); i++)
            {
                // Picks the element at position i.
                ScreenSaverInfo scr = fSet.list.Where((list, n) => n == i).First();
                if (scr.FileName == loadedscreensaver)
                {
                    selectnum = i;
                }
                fSet.listBox1.Items.Add(Path.GetFileName(scr.Name));
            }
            if (0 <= selectnum)
            {
                fSet.listBox1.SelectedIndex = selectnum;
            }
            fSet.label1.Text = getScreenSaverName(loadedscreensaver);
            fSet._tmpscreensaver = loadedscreensaver;
            if (fSet.ShowDialog() == DialogResult.OK)
            {
                if (0 <= fSet.listBox1.SelectedIndex)
                {
                    requestLoading = fSet._tmpscreensaver;
                    if (shortcut == "")
                    {
                        shortcut = Path.Combine(Path.GetDirectoryName(fusenname), Path.GetFileNameWithoutExtension(fusenname) + ".LNK");
                    }
                    CreateShortCut(requestLoading, shortcut);
                }
            }
        }

        /// <summary>
        /// Returns a fresh instance with none of this one's state; it still needs Initialize.
        /// </summary>
        public IFusenPlugin Clone()
        {
            return new PluginScreenSaver();
        }

        public void writelog(string filename, int lineno, string m)
        {
        }
    }
}
