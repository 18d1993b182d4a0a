/*
 * Start measures screen DPI, then loads GlobalConfig from XML (or uses defaults) and creates the
 * fusen and backup folders. Next it resets the shared __Config lists, loads the plugins and
 * installs the key filter once. It then opens a frmPostIt for each *.txt fusen file, or creates
 * one from the first template if there are none, and registers the optional hot key. Main runs a
 * message loop with no main form and saves the config only after that loop returns. AlertKeyFilter
 * sends key-downs to a fusen that is shaking for an alert.
 */
namespace CFusen
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using CFusenPlugin;

    /// <summary>
    /// CFusen の起動。設定・プラグイン・付箋を読み込み、アプリを閉じるまでメッセージループを回す。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 設定ファイル（ホームフォルダーの CFusen.xml）
        /// </summary>
        public static readonly string SettingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CFusen.xml");

        private static HotKey hotKey;
        private static AlertKeyFilter alertKeyFilter;

        [STAThread]
        static void Main()
        {
            Start(SettingFile, Path.Combine(Application.StartupPath, "plugins"));
            // Run with no form keeps the loop going however many fusens are closed.
            Application.Run();
            SaveConfig(SettingFile);
        }

        /// <summary>
        /// 設定・プラグイン・付箋を読み込み、付箋を表示する。
        /// </summary>
        public static void Start(string settingFile, string pluginDir)
        {
            // A Graphics made for the desktop handle gives the screen DPI before any form exists.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                __Config.DpiX = g.DpiX;
            }
            __Config.Config = LoadConfig(settingFile);
            // CreateDirectory does nothing for an existing folder. It must run before GetFiles
            // below, which throws on a missing folder.
            Directory.CreateDirectory(__Config.Config.strDir);
            Directory.CreateDirectory(__Config.Config.strBak);
            // The shared lists are replaced, so fusens registered by an earlier Start are dropped
            // from them.
            __Config.fusenlist2 = new List<OneFusen>();
            __Config.pluginerror = new PluginError();
            __Config.plugins = LoadPlugins(pluginDir);
            // The filter is added only once per process, even if Start runs again.
            if (alertKeyFilter == null)
            {
                alertKeyFilter = new AlertKeyFilter();
                Application.AddMessageFilter(alertKeyFilter);
            }

            // Only *.txt files directly inside strDir are loaded, in the order GetFiles returns
            // them.
            string[] files = Directory.GetFiles(__Config.Config.strDir, "*.txt");
            foreach (string file in files)
            {
                frmPostIt f = new frmPostIt(new CFusenAttr());
                f.LoadFusen(file);
                f.Show();
            }
            if (files.Length == 0)
            {
                // Needs at least one template in strTemplate. The new fusen is saved right away,
                // so the next start finds a file.
                frmPostIt f = new frmPostIt(new CFusenAttr(__Config.Config.strTemplate[0]));
                f.SaveFusenFile();
                f.Show();
            }

            // HotKeyA of 0 turns the hot key off. The handler acts through the first fusen in the
            // list and does nothing when the list is empty.
            if (__Config.Config.HotKeyA != 0)
            {
                hotKey = new HotKey(__Config.Config.HotKeyA);
                hotKey.HotKeyPush += (s, e) =>
                {
                    if (0 < __Config.fusenlist2.Count)
                    {
                        ((frmPostIt)__Config.fusenlist2[0].fusen).ShowAllFusen(true);
                    }
                };
            }
        }

        public static GlobalConfig LoadConfig(string settingFile)
        {
            // A missing file gives default settings. A malformed file makes Deserialize throw, and
            // that exception leaves Start.
            if (!File.Exists(settingFile))
            {
                return new GlobalConfig();
            }
            using (var stream = File.OpenRead(settingFile))
            {
                return (GlobalConfig)new XmlSerializer(typeof(GlobalConfig)).Deserialize(stream);
            }
        }

        public static void SaveConfig(string settingFile)
        {
            // File.Create overwrites any existing settings file.
            using (var stream = File.Create(settingFile))
            {
                new XmlSerializer(typeof(GlobalConfig)).Serialize(stream, __Config.Config);
            }
        }

        /// <summary>
        /// plugins フォルダーのDLLにある、公開された IFusenPlugin クラスを一つずつ作る。読み込めないDLLは飛ばす。
        /// </summary>
        public static List<PluginInfo> LoadPlugins(string pluginDir)
        {
            var plugins = new List<PluginInfo>();
            // A missing plugin folder gives an empty list rather than an error.
            if (!Directory.Exists(pluginDir))
            {
                return plugins;
            }
            foreach (string dll in Directory.GetFiles(pluginDir, "*.dll"))
            {
                try
                {
                    // Only exported, concrete classes that implement IFusenPlugin are created, one
                    // instance each, through the parameterless constructor. Any exception abandons
                    // the rest of that DLL, but plugins already added from it stay in the list.
                    foreach (Type t in Assembly.LoadFrom(dll).GetExportedTypes())
                    {
                        if (t.IsClass && !t.IsAbstract && typeof(IFusenPlugin).IsAssignableFrom(t))
                        {
                            plugins.Add(new PluginInfo((IFusenPlugin)Activator.CreateInstance(t)));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return plugins;
        }
    }

    /// <summary>
    /// Mono の DoEvents はキー入力を PreProcessMessage (ProcessDialogKey) に通さない。アラートで揺れている付箋
    /// (bStopAlert == 1) は StandoutFusen の DoEvents の中にいるので、そのキーを付箋に渡して Esc で止められるようにする。
    /// </summary>
    class AlertKeyFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message m)
        {
            // FromHandle gives null for a handle that is not a WinForms control, and the form
            // check then fails.
            Control c = Control.FromHandle(m.HWnd);
            frmPostIt f = (c == null) ? null : c.FindForm() as frmPostIt;
            if (m.Msg == _base_WinForm.WinFormDefs.WM_KEYDOWN && f != null && f.bStopAlert == 1)
            {
                // The result of PreProcessMessage decides the outcome: true consumes the key, and
                // false lets normal dispatch go on. Every other message returns false and passes
                // through.
                return c.PreProcessMessage(ref m);
            }
            return false;
        }
    }
}
