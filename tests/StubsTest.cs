/*
 * Checks note behaviour that goes through native or outside calls: the window's extended style
 * when a note is locked, resource and memory readings, opening the notes folder in a file manager,
 * and a Lua input box. Each test writes one note with a chosen plugin and opacity, starts it and
 * checks the window style, the note text, a plugin field, or a log file the file manager writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using CFusen;
using Xunit;

public class StubsTest
{
    /// <summary>
    /// Reads a window long value; the tests pass -20, GWL_EXSTYLE, and mask 0x20,
    /// WS_EX_TRANSPARENT.
    /// </summary>
    [DllImport("user32.dll")]
    static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

    /// <summary>
    /// DpiX is fixed at 96 so the header's geometry is written unchanged; only the plugin and the
    /// opacity vary.
    /// </summary>
    static string Attr(int nCal, int opacity = 100)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        a.nCal = nCal; a.x = 100; a.y = 100; a.w = 300; a.h = 200; a.Opacity = opacity;
        return a.ToString();
    }

    static frmPostIt StartOne(NoteFolder folder, int nCal, string text, int opacity = 100)
    {
        folder.Write("note", Attr(nCal, opacity), text);
        var f = folder.Start().Single();
        Ui.Run(() => f.Refresh());
        Ui.Pump();
        return f;
    }

    [Fact]
    public void 半透明の付箋の位置を固定するとWS_EX_TRANSPARENTが立ち_解除で消える()
    {
        using (var folder = new NoteFolder())
        {
            // Opacity 80 makes the note translucent, and only then does locking set the
            // transparent style.
            var f = StartOne(folder, 0, "固定", 80);
            IntPtr h = Ui.Run(() => f.Handle);
            Ui.Run(() => Ui.Menu(f, "位置を固定").PerformClick());
            Assert.True(f.bLock);
            Assert.Equal(0x20u, GetWindowLong(h, -20) & 0x20u);
            Ui.Run(() => Ui.Menu(f, "位置を固定").PerformClick());
            Assert.False(f.bLock);
            Assert.Equal(0u, GetWindowLong(h, -20) & 0x20u);
        }
        // A note made transparent with Alt+wheel is locked as transparent, whatever its file held.
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 0, "ホイール", 100);
            IntPtr h = Ui.Run(() => f.Handle);
            Ui.Xdotool(string.Format("mousemove {0} {1}", f.Left + 100, f.Top + 80));
            // Holding Alt while wheel button 5 scrolls down lowers the note's opacity below 1.0
            // although its file held 100.
            Ui.WithKey("alt", () => Ui.Xdotool("click 5"));
            Assert.True(Ui.Run(() => f.Opacity) < 1.0);
            Ui.Run(() => Ui.Menu(f, "位置を固定").PerformClick());
            Assert.Equal(0x20u, GetWindowLong(h, -20) & 0x20u);
        }
    }

    [Fact]
    public void リソースモニターの付箋はエラーではなく数値を表示する()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 200, "");
            string txt = Ui.Run(() => f.txt);
            Assert.StartsWith("メモリモニター ver 1.0", txt);
            // Both object counts are expected to read 0 in this environment.
            Assert.Contains("GDI  obj count: 0", txt);
            Assert.Contains("User obj count: 0", txt);
        }
    }

    [Fact]
    public void PC情報の付箋はメモリ使用率を読む()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 23, "");
            Ui.Run(() => f.Refresh());
            // ms is the plugin's memory status structure, filled when the note paints; a real load
            // is between 1 and 100 percent.
            uint load = (uint)Reflect.Get(Reflect.Get(f.plugin, "ms"), "dwMemoryLoad");
            Assert.InRange(load, 1u, 100u);
        }
    }

    [Fact]
    public void フォルダーを開くは付箋のファイルを添えてファイルマネージャーの代役を呼ぶ()
    {
        // The notes folder ends in a backslash, as GlobalConfig's default (@"fusen\") does.
        using (var folder = new NoteFolder(c => c.strDir = c.strDir.TrimEnd('/') + "\\"))
        {
            string log = Path.Combine(folder.Home, "EXPLORER.log");
            // The file manager writes the folder and file it was given to the file named by
            // EXPLORER_LOG.
            Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
            var f = StartOne(folder, 0, "フォルダー");
            Ui.Run(() => Ui.Menu(f, "フォルダーを開く(&O)").PerformClick());
            // The file manager runs on its own, so the test polls up to 50 × 100 ms, about five
            // seconds, for the log.
            for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Equal(new[] { "folder: " + folder.Dir, "file: " + f.strFile }, File.ReadAllLines(log));
        }
    }

    [Fact]
    public void LuaスクリプトのNLuaLib_Tools_InputBoxはキーが離れていれば既定値を返す()
    {
        using (var folder = new NoteFolder())
        {
            // The script loads NLuaLib, calls Tools.InputBox with a default value and stores the
            // result in the Lua global x.
            var f = StartOne(folder, 31, "luanet.load_assembly(\"NLuaLib\")\r\nx = luanet.import_type(\"NLuaLib.Tools\").InputBox(\"検索\", \"付箋検索\", \"既定値\")");
            Assert.Equal("既定値", LuaTest.WaitForX(f));
        }
    }
}
