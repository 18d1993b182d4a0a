/*
 * Checks start-up from a notes folder: an empty folder gets one new note, existing files reopen
 * with their own text, bounds, colour and plugin, and settings saved on exit are read back by the
 * next start. Each test writes files into a fresh NoteFolder, calls Start and inspects the
 * returned forms and __Config. The last test sends the hot key window a hot-key message through
 * reflection and checks that every hidden note is shown again.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CFusen;
using Xunit;

public class StartTest
{
    /// <summary>
    /// Fixes DpiX at 96 before building the header, so x, y, w and h are written as given; only the
    /// plugin, x and background colour vary.
    /// </summary>
    static string Attr(int nCal, int x, Color back)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        a.nCal = nCal; a.x = x; a.y = 40; a.w = 260; a.h = 150; a.bkColor = back;
        return a.ToString();
    }

    [Fact]
    public void 空のフォルダーでは付箋を一枚作って保存し_次の起動でその付箋を開く()
    {
        using (var folder = new NoteFolder())
        {
            // Starting an empty folder creates and saves one note, so both the form list and the
            // file list hold one entry.
            var notes = folder.Start();
            Assert.Single(notes);
            Assert.Single(folder.Files());
            Ui.Run(() => { notes[0].txt = "最初のメモ"; notes[0].SaveFusenFile(); });

            // The second Start reads the file written by SaveFusenFile.
            notes = folder.Start();
            Assert.Single(notes);
            Assert.Equal("最初のメモ", Ui.Run(() => notes[0].txt));
            Assert.True(Ui.Run(() => notes[0].Visible));
        }
    }

    [Fact]
    public void 文字の付箋とカレンダーの付箋がそれぞれの文字_属性_プラグインで開く()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(0, 100, Color.FromArgb(0xCC, 0xFF, 0xCC)), "買い物\r\n牛乳");
            folder.Write("b", Attr(20, 400, Color.FromArgb(0xFF, 0xFF, 0xCC)), "1,100");
            var notes = folder.Start().OrderBy(f => f.attr.x).ToList();

            Assert.Equal(2, notes.Count);
            Assert.Equal(new[] { "買い物", "牛乳" }, Ui.Run(() => notes[0].UserControlTextBox.Lines));
            // nCal 0 gives a plain text note with no plugin.
            Assert.Null(notes[0].plugin);
            Assert.Equal(Color.FromArgb(0xCC, 0xFF, 0xCC).ToArgb(), notes[0].BackColor.ToArgb());
            // The form's bounds come straight from the header's x 100, y 40, w 260 and h 150.
            Assert.Equal(new Rectangle(100, 40, 260, 150), Ui.Run(() => notes[0].Bounds));
            Assert.Equal("PluginCalendar", notes[1].plugin.GetType().Name);
            Assert.Equal(20, notes[1].PluginID);
            Assert.Equal("1,100", Ui.Run(() => notes[1].txt));
        }
    }

    [Fact]
    public void プラグイン一覧はbin_pluginsのプラグインをそのidで持つ()
    {
        using (var folder = new NoteFolder())
        {
            folder.Start();
            // The ids are sorted, because the plugin list's own order is not what is checked.
            var ids = __Config.plugins.Select(p => p.id).OrderBy(i => i).ToArray();
            Assert.Equal(new[] { 20, 21, 23, 24, 30, 31, 100, 101, 102, 103, 104, 105, 106, 107, 110, 200 }, ids);
            Assert.Equal("(カレンダー)", __Config.plugins.Single(p => p.id == 20).PluginName);
        }
    }

    [Fact]
    public void 終了時に書いた設定を次の起動で読み_登録した雛形名が残る()
    {
        using (var folder = new NoteFolder())
        {
            var f = folder.Start().Single();
            Ui.Run(() =>
            {
                // The name dialog is answered before the menu item opens it, and the item under
                // "1" stores the template in slot 1.
                Ui.Answer<frmSetTempName>(d => d.textTempName.Text = "会議");
                Ui.Menu(f, "雛形に登録(&Z)", "1").PerformClick();
            });
            // The attribute text is taken before the config is saved, to compare with the stored
            // template.
            string look = f.attr.ToString();
            Program.SaveConfig(folder.SettingFile);
            // Replacing Config with a fresh GlobalConfig means the next Start can only get the
            // template name from the saved setting file.
            __Config.Config = new GlobalConfig();

            f = folder.Start().Single();
            Assert.Equal("会議", __Config.Config.strTempName[1]);
            Assert.Equal(look, __Config.Config.strTemplate[1]);
            Assert.Equal("会議", Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)").DropDownItems[1].Text));
        }
    }

    [Fact]
    public void 付箋一覧はnSortOrderに従いファイル名順とタイトル順に並ぶ()
    {
        using (var folder = new NoteFolder(c => c.nSortOrder = 0))
        {
            folder.Write("1", Attr(0, 100, Color.White), "いちご");
            folder.Write("2", Attr(0, 200, Color.White), "あんず");
            folder.Write("3", Attr(0, 300, Color.White), "うめ");
            var f = folder.Start()[0];
            // Order 0 lists notes by file name 1, 2, 3, whatever their titles.
            Assert.Equal(new[] { "いちご", "あんず", "うめ" }, Ui.ListTitles(f));

            __Config.Config.nSortOrder = 1;
            // Order 1 sorts by title, あんず before いちご before うめ.
            Assert.Equal(new[] { "あんず", "いちご", "うめ" }, Ui.ListTitles(f));
            __Config.Config.nSortOrder = 10;
            // Order 10 lists the notes as files 3, 2, 1.
            Assert.Equal(new[] { "うめ", "あんず", "いちご" }, Ui.ListTitles(f));
        }
    }

    [Fact]
    public void HotKeyAを設定するとそのホットキーで全部の付箋が前に出る()
    {
        using (var folder = new NoteFolder(c => c.HotKeyA = (uint)(Keys.Control | Keys.F)))
        {
            folder.Write("1", Attr(0, 100, Color.White), "一");
            folder.Write("2", Attr(0, 400, Color.White), "二");
            var notes = folder.Start();
            // All notes are hidden first, so Visible afterwards can only come from the hot key.
            Ui.Run(() => notes.ForEach(n => n.Hide()));

            // The stand-in's RegisterHotKey never delivers WM_HOTKEY, so the test hands the hot
            // key window the message Windows would send for the registered id.
            var hotKey = Reflect.Get(typeof(Program).GetField("hotKey", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null), "form");
            ushort id = (ushort)Reflect.Get(hotKey, "id");
            // A nonzero id shows the hot key was registered from HotKeyA at start.
            Assert.NotEqual(0, id);
            // WndProc is protected on Control, so it is invoked through reflection with message
            // 0x0312 and the id as wParam.
            Ui.Run(() => typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(hotKey, new object[] { Message.Create(((Form)hotKey).Handle, 0x0312, (System.IntPtr)id, System.IntPtr.Zero) }));
            Assert.True(notes.All(n => Ui.Run(() => n.Visible)));
        }
    }
}
