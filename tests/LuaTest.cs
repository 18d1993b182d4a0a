/*
 * Runs Lua-script notes inside a NoteFolder and checks what their scripts produce. The script's
 * global x is read through the plugin's private lua object. The run on the plugin's
 * BackgroundWorker is either polled until x is set and the worker is idle, or caught through
 * RunWorkerCompleted after a repaint. The tests cover the default script given to an empty note,
 * the error text of a failing script, the f_ helper functions, and an input dialog that depends on
 * held keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using CFusen;
using Xunit;

public class LuaTest
{
    /// <summary>
    /// Reads a Lua global by calling the string indexer of the plugin's lua field, done on the UI
    /// thread through Ui.Run.
    /// </summary>
    public static object LuaGet(frmPostIt f, string name)
    {
        object lua = Reflect.Get(f.plugin, "lua");
        return Ui.Run(() => lua.GetType().GetProperty("Item", new[] { typeof(string) }).GetValue(lua, new object[] { name }));
    }

    /// <summary>Waits until the note's script run has left something in x, and returns it.</summary>
    public static string WaitForX(frmPostIt f)
    {
        // Up to 100 rounds of pumping 100 ms each, about 10 seconds in all; null is returned if x
        // never becomes non-empty while the worker is idle.
        for (int i = 0; i < 100; i++)
        {
            Ui.Pump(100);
            object x = LuaGet(f, "x");
            if (x != null && x.ToString() != "" && !(bool)Reflect.Get(Reflect.Get(f.plugin, "worker"), "IsBusy")) return x.ToString();
        }
        return null;
    }

    /// <summary>Draws the note and returns what its script run handed to the drawing: x or the error.</summary>
    static string Result(frmPostIt f)
    {
        var worker = (BackgroundWorker)Reflect.Get(f.plugin, "worker");
        string result = null;
        Ui.Run(() =>
        {
            // The handler is attached before Refresh so the completion of the run started by that
            // repaint is not missed.
            worker.RunWorkerCompleted += (s, e) => result = (string)e.Result;
            f.Refresh();
        });
        // Waits at most 50 rounds of 100 ms; result stays null if no run completes.
        for (int i = 0; i < 50 && result == null; i++) Ui.Pump(100);
        return result;
    }

    static string Attr(int x, int w, int nCal = 31)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        // nCal is the plugin number written into the attribute line; the default 31 is the number
        // these tests give the Lua note.
        a.nCal = nCal; a.x = x; a.y = 100; a.w = w; a.h = 200;
        return a.ToString();
    }

    [Fact]
    public void 空のLuaスクリプト付箋は最初のスクリプトを受け取り_その結果のxを描く()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("lua", Attr(100, 300), "");
            var f = folder.Start().Single();
            Ui.Run(() => f.Refresh());
            Assert.Equal("Luaスクリプトプラグイン", WaitForX(f));
            Assert.StartsWith("--これはLuaスクリプトプラグインです。", Ui.Run(() => f.txt));
            // The script handed to the empty note is saved in the note's file as well as shown.
            Assert.Contains("x = \"Luaスクリプトプラグイン\"", File.ReadAllText(f.strFile));
        }
    }

    [Fact]
    public void 失敗するスクリプトはxの代わりにエラーの文を描く()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("lua", Attr(100, 300), "x = nil + 1");
            var f = folder.Start().Single();
            string result = Result(f);
            Assert.Contains("arithmetic", result);
        }
    }

    [Fact]
    public void f_関数はMyGraphicsで描き_IFusenで自分と付箋を探す()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("lua", Attr(100, 300), string.Join("\r\n",
                "local gdi = f_Gdi()",
                "local g = f_Graphics()",
                "f_SetBackColor(gdi:Color(0, 128, 255))",
                "g:Clear(gdi:Color(255, 255, 255))",
                "g:FillRectangle(gdi:Brush(gdi:Color(255, 0, 0)), 0, 0, 20, 20)",
                "g:DrawEllipse(gdi:Pen(gdi:Color(0, 0, 255), 2), 30, 0, 20, 20)",
                "local size = g:MeasureString(\"abc\", f_GetMe().AFont)",
                "local byTitle = f_SearchFusen({Title = \"買い物\"})",
                "local byPlugin = f_SearchFusen({PluginID = 31})",
                "local wide = f_SearchFusen({WidthMin = 280, LeftMax = 200})",
                "local bad = f_SearchFusen({Color = 1})",
                "x = f_GetMe().FusenName .. \"|\" .. byTitle[0].FusenName .. \"|\" .. byPlugin.Count .. \"|\" .. wide.Count .. \"|\" .. tostring(bad) .. \"|\" .. tostring(size.Width > 0) .. \"|\" .. f_Substring(\"abcdef\", 4, 5)"));
            // This note has plugin number 0 and sits at x 500 with width 260. Only the Lua note (x
            // 100, width 300) therefore matches WidthMin 280 with LeftMax 200, and only it matches
            // PluginID 31. The unknown key Color makes the search return nil.
            folder.Write("other", Attr(500, 260, 0), "買い物メモ\r\n牛乳");
            var notes = folder.Start();
            var f = notes.Single(n => n.FusenName == "lua");
            // The script runs on the worker thread; the note's control is changed on its own.
            int changedOn = 0;
            Ui.Run(() =>
            {
                // Starting from white makes sure the script's color differs, so BackColorChanged
                // fires and records the thread it ran on.
                f.UserControlTextBox.BackColor = Color.White;
                f.UserControlTextBox.BackColorChanged += (s, e) => changedOn = System.Threading.Thread.CurrentThread.ManagedThreadId;
            });
            Assert.Equal("lua|other|1|1|nil|true|ef", Result(f));
            Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), Ui.Run(() => f.UserControlTextBox.BackColor).ToArgb());
            // The change must have happened on the UI thread, whose id is read through Ui.Run.
            Assert.Equal(Ui.Run(() => System.Threading.Thread.CurrentThread.ManagedThreadId), changedOn);
        }
    }

    [Fact]
    public void NLuaLibのInputBoxはCtrlとFを押している間はダイアログで入力を聞く()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("lua", Attr(100, 300), "luanet.load_assembly(\"NLuaLib\")\r\nx = luanet.import_type(\"NLuaLib.Tools\").InputBox(\"検索\", \"付箋検索\", \"既定値\")");
            // Ctrl+F is pressed before the note starts so the keys are already held when the
            // script calls InputBox.
            Ui.Xdotool("keydown ctrl+f");
            frmPostIt f;
            string dialog = "";
            try
            {
                f = folder.Start().Single();
                Ui.Run(() => f.Refresh());
                for (int i = 0; i < 50 && dialog == ""; i++)
                {
                    Ui.Pump(100);
                    dialog = Ui.Run(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                        .Where(d => d.Text == "付箋検索").Select(d => d.Handle.ToString()).FirstOrDefault()) ?? "";
                }
            }
            finally
            {
                // Released in finally so the keys are not left down if starting or polling throws.
                Ui.Xdotool("keyup ctrl+f");
            }
            Assert.NotEqual("", dialog);
            // End followed by 300 backspaces clears the default text before the answer is typed.
            Ui.Xdotool("windowfocus " + dialog + " key End key --repeat 300 --delay 2 BackSpace type found");
            Ui.Xdotool("key Return");
            Assert.Equal("found", WaitForX(f));
        }
    }
}
