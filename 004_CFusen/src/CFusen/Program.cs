namespace CFusen
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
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

        [STAThread]
        static void Main()
        {
            Start(SettingFile, Path.Combine(Application.StartupPath, "plugins"));
            Application.Run();
            SaveConfig(SettingFile);
        }

        /// <summary>
        /// 設定・プラグイン・付箋を読み込み、付箋を表示する。
        /// </summary>
        public static void Start(string settingFile, string pluginDir)
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                __Config.DpiX = g.DpiX;
            }
            __Config.Config = LoadConfig(settingFile);
            Directory.CreateDirectory(__Config.Config.strDir);
            Directory.CreateDirectory(__Config.Config.strBak);
            __Config.fusenlist2 = new List<OneFusen>();
            __Config.pluginerror = new PluginError();
            __Config.plugins = LoadPlugins(pluginDir);

            string[] files = Directory.GetFiles(__Config.Config.strDir, "*.txt");
            foreach (string file in files)
            {
                frmPostIt f = new frmPostIt(new CFusenAttr());
                f.LoadFusen(file);
                f.Show();
            }
            if (files.Length == 0)
            {
                frmPostIt f = new frmPostIt(new CFusenAttr(__Config.Config.strTemplate[0]));
                f.SaveFusenFile();
                f.Show();
            }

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
            if (!Directory.Exists(pluginDir))
            {
                return plugins;
            }
            foreach (string dll in Directory.GetFiles(pluginDir, "*.dll"))
            {
                try
                {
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
}
