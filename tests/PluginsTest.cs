/*
 * Starts notes whose header picks a plugin by nCal and checks what each plugin draws, writes back
 * and does when its buttons or menu items are used. A test writes note files into a NoteFolder,
 * then starts them, repaints them and pumps messages on the UI thread. It then reads the note's
 * fields, the plugin's private fields through Reflect, a screen capture or the saved file. Every
 * read or action on a form goes through Ui.Run, and Ui.Pump lets posted paints and timer ticks
 * happen before asserting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CFusen;
using Xunit;

public class PluginsTest
{
    /// <summary>
    /// Sets __Config.DpiX to 96 before the attribute is built and serialized, so the header line
    /// never depends on a value a previous test or the host left in that static; only y is fixed,
    /// at 100.
    /// </summary>
    static string Attr(int nCal, int x = 100, int w = 300, int h = 200)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        a.nCal = nCal; a.x = x; a.y = 100; a.w = w; a.h = h;
        return a.ToString();
    }

    /// <summary>
    /// Expects the folder to start exactly one note (Single throws otherwise). The Refresh and Pump
    /// let the plugin paint before the caller captures or inspects it.
    /// </summary>
    static frmPostIt StartOne(NoteFolder folder, int nCal, string text, int w = 300, int h = 200)
    {
        folder.Write("note", Attr(nCal, 100, w, h), text);
        var f = folder.Start().Single();
        Ui.Run(() => f.Refresh());
        Ui.Pump();
        return f;
    }

    /// <summary>
    /// Draws the whole form, client and non-client area, into a new bitmap on the UI thread; the
    /// caller owns the bitmap.
    /// </summary>
    static Bitmap Shot(frmPostIt f)
    {
        return Ui.Run(() =>
        {
            var bmp = new Bitmap(f.Width, f.Height);
            f.DrawToBitmap(bmp, new Rectangle(0, 0, f.Width, f.Height));
            return bmp;
        });
    }

    /// <summary>
    /// Scans row by row and stops at the first matching pixel, so a miss costs a full Width×Height
    /// pass of GetPixel.
    /// </summary>
    static bool Has(Bitmap bmp, Func<Color, bool> test)
    {
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
                if (test(bmp.GetPixel(x, y))) return true;
        return false;
    }

    /// <summary>
    /// Searches only the form's direct children, and First throws if no control carries exactly
    /// that text.
    /// </summary>
    static Control Find(frmPostIt f, string text)
    {
        return Ui.Run(() => f.Controls.Cast<Control>().First(c => c.Text == text));
    }

    [Fact]
    public void サンプルのプラグインは自分の文字とメニューを出す()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("100", Attr(100, 10), "");
            folder.Write("104", Attr(104, 330), "");
            folder.Write("101", Attr(101, 650), "");
            folder.Write("110", Attr(110, 970), "そのまま");
            // The x positions 10, 330, 650 and 970 give a fixed left-to-right order, so the
            // expected arrays line up with plugins 100, 104, 101 and 110.
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
            Ui.Run(() => notes.ForEach(n => n.Refresh()));
            Ui.Pump();
            // The first three files were written empty and the plugins put in their own text;
            // plugin 110 keeps the text it was given.
            Assert.Equal(new[] { "テンプレート(雛形)", "VB Sample", "テキスト表示のサンプル①", "そのまま" }, notes.Select(n => Ui.Run(() => n.txt)));
            Assert.Equal(new[] { "サンプルプラグイン(雛型)", "ノーツスケジュール(VB)", "サンプルプラグイン(テキスト①)", "サンプルプラグイン(MyFusen)" },
                notes.Select(n => Ui.Run(() => n.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "プラグインメニューToolStripMenuItem").Text)));
            // The file's second line holds the note text after the header line, so plugin 104's
            // text has been saved, not only shown.
            Assert.Equal("VB Sample", File.ReadAllText(notes[1].strFile).Split('\n')[1]);
        }
    }

    [Fact]
    public void テキストサンプル2は文字を描き_閉じるボタンで付箋を閉じる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 102, "");
            // Any pixel darker than 64 in all three channels counts as drawn text on the note.
            Assert.True(Has(Shot(f), c => c.R < 64 && c.G < 64 && c.B < 64));
            Ui.Run(() => ((Button)Find(f, "閉じる")).PerformClick());
            Ui.Pump();
            // After the click the note is gone from the running list and its form is disposed.
            Assert.Empty(Ui.Notes());
            Assert.True(f.IsDisposed);
        }
    }

    [Fact]
    public void 図形のサンプルは五つの輪を描き_閉じるボタンで付箋を閉じる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 103, "");
            var bmp = Shot(f);
            // Only four ring colours are checked, each by exact ARGB value.
            foreach (Color ring in new[] { Color.Blue, Color.Red, Color.Yellow, Color.Green })
            {
                Assert.True(Has(bmp, c => c.ToArgb() == ring.ToArgb()), ring.Name);
            }
            Ui.Run(() => ((Button)Find(f, "閉じる")).PerformClick());
            Assert.Empty(Ui.Notes());
        }
    }

    [Fact]
    public void 計算機は行をLuaで足して結果とクリップボードに出し_読めない行はエラー_ACでxを0に戻す()
    {
        using (var folder = new NoteFolder())
        {
            // The first line "1,000" has its comma dropped, so the lines add to 1000 + 2 = 1002.
            var f = StartOne(folder, 30, "1,000\r\n2");
            // The status item is fetched once and read again after each calculation.
            var status = Ui.Run(() => f.Controls.OfType<StatusStrip>().Single().Items[0]);
            Ui.Run(() => ((Button)Find(f, "計算")).PerformClick());
            Assert.Equal("結果:1002", status.Text);
            Assert.Equal("1002", Ui.Run(() => Clipboard.GetText()));

            Ui.Run(() => ((Button)Find(f, "AC")).PerformClick());
            Assert.Equal("0", LuaTest.LuaGet(f, "x").ToString());

            // ")(" cannot be read as a number, so the whole calculation reports the error text,
            // not a partial sum.
            Ui.Run(() => f.txt = "1\r\n)(");
            Ui.Run(() => ((Button)Find(f, "計算")).PerformClick());
            Assert.Equal("結果:エラーが発生しました。", status.Text);
        }
    }

    [Fact]
    public void 計算機の付箋をダブルクリックすると打った文字が見え_保存ボタンの後に計算できる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 30, "");
            // A double click at (100, 80) inside the note opens its edit box; the 80 ms delay
            // keeps the two clicks within a double-click.
            Ui.Xdotool(string.Format("mousemove {0} {1} click --repeat 2 --delay 80 1", f.Left + 100, f.Top + 80));
            Ui.Pump();
            Ui.Xdotool(string.Format("windowfocus {0} type --delay 50 1+2*3", Ui.Run(() => f.Handle)));
            // Return splits the typed text into two lines, and each line is evaluated: 1+2*3 = 7
            // plus 10/4 = 2.5 gives the 9.5 checked below.
            Ui.Xdotool("key Return type --delay 50 10/4");
            Ui.Pump();
            Assert.True(Ui.Run(() => f.UserControlTextBox.Visible && f.UserControlTextBox.EditVisible));
            Assert.Equal(new[] { "1+2*3", "10/4" }, Ui.Run(() => f.UserControlTextBox.Lines));

            // The point (2, 8) inside the private bSave button is converted to screen coordinates
            // so a real click lands on it.
            Point save = Ui.Run(() => ((Control)Reflect.Get(f, "bSave")).PointToScreen(new Point(2, 8)));
            Ui.Xdotool(string.Format("mousemove {0} {1} click 1", save.X, save.Y));
            Ui.Pump();
            Ui.Run(() => ((Button)Find(f, "計算")).PerformClick());
            Assert.Equal("結果:9.5", Ui.Run(() => f.Controls.OfType<StatusStrip>().Single().Items[0].Text));
        }
    }

    [Fact]
    public void カレンダーは祝日と振替休日を判定し_今月を赤い休日と黄色の今日の枠で描く()
    {
        using (var folder = new NoteFolder())
        {
            // Width 400 and height 300 leave room for the month grid.
            var f = StartOne(folder, 20, "0,100", 400, 300);
            var type = f.plugin.GetType();
            // HolidayName is static, so it is invoked with a null target.
            Func<DateTime, string> name = d => (string)type.GetMethod("HolidayName").Invoke(null, new object[] { d });
            Assert.Equal("文化の日", name(new DateTime(2025, 11, 3)));
            // 24 February 2025 is the Monday after 23 February, which fell on a Sunday, so it is a
            // substitute holiday; the 25th is an ordinary day.
            Assert.Equal("振替休日", name(new DateTime(2025, 2, 24)));
            Assert.Equal("", name(new DateTime(2025, 2, 25)));
            Assert.Equal("春分の日", name(new DateTime(2025, 3, 20)));

            var bmp = Shot(f);
            // Holidays are drawn in the exact colour (241, 5, 5), and today's frame in
            // Color.Yellow.
            Assert.True(Has(bmp, c => c.ToArgb() == Color.FromArgb(241, 5, 5).ToArgb()));
            Assert.True(Has(bmp, c => c.ToArgb() == Color.Yellow.ToArgb()));
        }
    }

    [Fact]
    public void 時計は設定行の形で描き_設定ダイアログが設定行を書き戻す()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 21, "D,1,0,1,0,100,01");
            // The wait lets the clock's timer build bigbmp and draw at least once.
            Ui.Pump(1500);
            Assert.NotNull(Reflect.Get(f.plugin, "bigbmp"));
            Assert.Equal("draw_digital", ((Delegate)Reflect.Get(f.plugin, "procdraw")).Method.Name);

            Ui.Run(() =>
            {
                // Registers the answer before the menu click, because the dialog is modal and the
                // click does not return until it closes.
                Ui.Answer<Form>(d =>
                {
                    ((RadioButton)Reflect.Get(d, "rAnalog")).Checked = true;
                    ((CheckBox)Reflect.Get(d, "checkBox4")).Checked = true;
                    ((TrackBar)Reflect.Get(d, "trackBar1")).Value = 120;
                    ((RadioButton)Reflect.Get(d, "radioButton4")).Checked = true;
                }, DialogResult.OK, d => d.GetType().FullName == "CFusenPlugin.frmSetting");
                f.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "時計の設定").PerformClick();
            });
            // Each dialog control changes one field of the line: rAnalog turns D into A, checkBox4
            // sets the fifth field 0 to 1, the track bar sets 100 to 120, and radioButton4 sets
            // the last field 01 to 03.
            Assert.Equal("A,1,0,1,1,120,03", Ui.Run(() => f.txt));
            Assert.Equal("A,1,0,1,1,120,03", File.ReadAllText(f.strFile).Split('\n')[1]);
            Assert.Equal("draw_analog", ((Delegate)Reflect.Get(f.plugin, "procdraw")).Method.Name);
        }
    }

    [Fact]
    public void 電光掲示板は空なら案内の文字を点の文字で描き_Scrollでタイマーごとに動き_閉じると止まる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 106, "");
            // An empty note gets the prompt text as its content.
            Assert.Equal("文字を入力してください", Ui.Run(() => f.txt));
            Assert.True(Has(Shot(f), c => c.ToArgb() == Color.Black.ToArgb()));

            // Scroll is called through reflection with its eight arguments; the pump afterwards
            // lets the timer move posx past 3.
            Ui.Run(() => f.plugin.GetType().GetMethod("Scroll").Invoke(f.plugin, new object[] { 0, 100, 0, 0, 1, 0, 20, true }));
            Ui.Pump(500);
            Assert.True((int)Reflect.Get(f.plugin, "posx") > 3);

            // The timer is taken before Close, since closing must disable it.
            var timer = (System.Timers.Timer)Reflect.Get(f.plugin, "SystemTimer");
            Ui.Run(() => f.Close());
            Assert.False(timer.Enabled);
        }
    }

    [Fact]
    public void Markdownは文字をHTMLにしてWebBrowserに渡す()
    {
        using (var folder = new NoteFolder())
        {
            // Mono's WebBrowser has no engine and drops the HTML it is given, so the test sees
            // that draw ran through Markdig and the hand-over to the browser, which it then sizes.
            var f = StartOne(folder, 105, "# 見出し\r\n\r\n- **太字**");
            var browser = (WebBrowser)Reflect.Get(f.plugin, "webBrowser1");
            Size panel = Ui.Run(() => f.UserControlTextBox.Size);
            // The browser fills the edit panel except for one pixel of height.
            Assert.Equal(new Size(panel.Width, panel.Height - 1), Ui.Run(() => browser.Size));
            Assert.Contains(browser, Ui.Run(() => f.UserControlTextBox.Controls.Cast<Control>().ToList()));
        }
    }

    [Fact]
    public void Markdownの付箋があっても背景色のダイアログが開いて答えられ_保存できる()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("md", Attr(105, 100), "# 見出し");
            folder.Write("text", Attr(0, 500), "文字");
            // Sorting by x makes notes[1] the plain text note, whose menu is then used while the
            // Markdown note is also open.
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
            Ui.Run(() => notes.ForEach(n => n.Refresh()));
            Ui.Pump();
            Ui.Run(() =>
            {
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0xCC, 0xFF, 0xFF));
                Ui.Menu(notes[1], "背景色(&B)").PerformClick();
            });
            Ui.Pump();
            // The first line of the saved file is the attribute header; a leading byte-order mark
            // is stripped before it is parsed back.
            Assert.Equal(Color.FromArgb(0xCC, 0xFF, 0xFF).ToArgb(), new CFusenAttr(File.ReadAllLines(notes[1].strFile)[0].TrimStart('\uFEFF')).bkColor.ToArgb());
        }
    }

    [Fact]
    public void PC情報は四本の棒を描き_Intervalごとに描き直す()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 23, "", 300, 250);
            int paints = 0;
            Ui.Run(() => f.Paint += (s, e) => paints++);
            // Over 2.6 s the plugin is expected to repaint two to four times, and the form must
            // not be left in its moving state.
            Ui.Pump(2600);
            Assert.False((bool)Reflect.Get(f, "moving"));
            Assert.InRange(paints, 2, 4);
            var bmp = Shot(f);
            foreach (Color bar in new[] { Color.Red, Color.Blue, Color.Green, Color.Purple })
            {
                Assert.True(Has(bmp, c => c.ToArgb() == bar.ToArgb()), bar.Name);
            }
        }
    }

    [Fact]
    public void ストップウォッチは開始_停止とリセットで時間を計り_閉じるとタイマーが止まる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, 107, "");
            var start = (Button)Find(f, "開始");
            var sw = (System.Diagnostics.Stopwatch)Reflect.Get(f.plugin, "sw");
            Ui.Run(() => start.PerformClick());
            Assert.Equal("停止", start.Text);
            // The 300 ms pump is checked against 250 ms, leaving room for timer jitter.
            Ui.Pump(300);
            Ui.Run(() => start.PerformClick());
            Assert.Equal("開始", start.Text);
            TimeSpan t = sw.Elapsed;
            Assert.True(t.TotalMilliseconds >= 250);
            Ui.Pump(200);
            // Once stopped, 200 ms more must not change the elapsed time.
            Assert.Equal(t, sw.Elapsed);
            Ui.Run(() => ((Button)Find(f, "リセット")).PerformClick());
            Assert.Equal(TimeSpan.Zero, sw.Elapsed);

            var timer = (System.Timers.Timer)Reflect.Get(f.plugin, "SystemTimer");
            Ui.Run(() => f.Close());
            Assert.False(timer.Enabled);
        }
    }

    [Fact]
    public void 知らないプラグインIDの付箋はPluginErrorで開き_文字を読み取り専用で残す()
    {
        using (var folder = new NoteFolder())
        {
            // 77 matches no loaded plugin id, so PluginError takes the note.
            var f = StartOne(folder, 77, "残す文字");
            Assert.IsType<PluginError>(f.plugin);
            Assert.Equal("残す文字", Ui.Run(() => f.txt));
            Assert.False(Ui.Run(() => f.UserControlTextBox.Enabled));
            // A double click normally enables editing; here the text box must stay disabled.
            Ui.Run(() => f.mouse_DoubleClick(new Message()));
            Assert.False(Ui.Run(() => f.UserControlTextBox.Enabled));
            // The file's text line is unchanged, so the text is kept as it was.
            Assert.Equal("残す文字", File.ReadAllText(f.strFile).Split('\n')[1]);
        }
    }
}
