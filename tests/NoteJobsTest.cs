/*
 * Drives running notes end to end through their real windows. Each test writes note files into a
 * NoteFolder and starts them. It then acts through context-menu items, synthetic mouse and key
 * input from Ui.Xdotool, dialogs answered in advance with Ui.Answer and Ui.AnswerCommon, or a
 * reflected OnDragDrop call. Form state is read on the UI thread through Ui.Run, painted frames
 * through DrawToBitmap pixels, and saved state by parsing a note file's first line with CFusenAttr
 * again. One test instead launches the program as a separate process and checks what it leaves on
 * disk after quitting.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CFusen;
using Xunit;

public class NoteJobsTest
{
    /// <summary>
    /// Every note built here is 260 by 150 at the given position; DpiX is set first so each
    /// attribute line is built under the same DPI.
    /// </summary>
    static string Attr(int x, int y, Color back, int nCal = 0)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        a.nCal = nCal; a.x = x; a.y = y; a.w = 260; a.h = 150; a.bkColor = back;
        return a.ToString();
    }

    /// <summary>
    /// Writes one note named note at (200, 150) in a light yellow, starts it, then pumps pending UI
    /// messages before returning the form.
    /// </summary>
    static frmPostIt StartOne(NoteFolder folder, string text, int nCal = 0)
    {
        folder.Write("note", Attr(200, 150, Color.FromArgb(0xFF, 0xFF, 0xC0), nCal), text);
        var f = folder.Start().Single();
        Ui.Pump();
        return f;
    }

    static string SavedAttr(string file)
    {
        // The attribute line is the file's first line; a leading byte-order mark is removed so the
        // text parses as written.
        return File.ReadAllLines(file)[0].TrimStart('\uFEFF');
    }

    [Fact]
    public void 付箋を作成は10px右下に同じ見た目の空の付箋を作り_別のファイルに保存する()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "元の付箋");
            Ui.Run(() => Ui.Menu(f, "付箋を作成(&N)").PerformClick());
            var g = Ui.Notes().Single(n => n != f);
            // The new note is offset 10 px right and 10 px down and keeps the original width and
            // height.
            Assert.Equal(new Rectangle(f.Left + 10, f.Top + 10, f.Width, f.Height), Ui.Run(() => g.Bounds));
            Assert.Equal(f.attr.bkColor, g.attr.bkColor);
            Assert.Equal("", Ui.Run(() => g.txt));
            Assert.Equal(2, folder.Files().Length);
            Assert.True(File.Exists(g.strFile));
        }
    }

    [Fact]
    public void 雛形から作成は雛形の見た目で新しい付箋を作り_Shiftではこの付箋が雛形の見た目になり_プラグインの項目はプラグイン付箋を作る()
    {
        Color look = Color.FromArgb(0xCC, 0xCC, 0xFF);
        // Template slot 2 is preset in the config to an attribute line with this background color.
        using (var folder = new NoteFolder(c => c.strTemplate[2] = Attr(0, 0, look)))
        {
            var f = StartOne(folder, "元");
            Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "2").PerformClick());
            var g = Ui.Notes().Single(n => n != f);
            Assert.Equal(look, g.attr.bkColor);
            // Plain template creation leaves the source note's own look untouched.
            Assert.NotEqual(look, f.attr.bkColor);

            // With Shift held, no note is created. Instead f takes the template's look and writes
            // it to its file, so the count stays at 2.
            Ui.Xdotool(string.Format("mousemove {0} {1}", f.Left + 50, f.Top + 50));
            Ui.WithKey("shift", () => Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "2").PerformClick()));
            Assert.Equal(2, Ui.Notes().Count);
            Assert.Equal(look, f.attr.bkColor);
            Assert.Equal(look, new CFusenAttr(SavedAttr(f.strFile)).bkColor);

            Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "(カレンダー)").PerformClick());
            var cal = Ui.Notes().Single(n => n != f && n != g);
            // The calendar entry creates a plugin note with plugin number 20 backed by a
            // PluginCalendar instance.
            Assert.Equal(20, cal.PluginID);
            Assert.Equal("PluginCalendar", cal.plugin.GetType().Name);
        }
    }

    static Control Field(frmPostIt f, string name)
    {
        // Reads a private control field of the form by name through reflection.
        return (Control)Reflect.Get(f, name);
    }

    static Color Pixel(frmPostIt f, int x, int y)
    {
        // Renders the whole form into a fresh bitmap on the UI thread and samples one pixel, so
        // the painted frame can be checked; the bitmap is disposed after each read.
        return Ui.Run(() =>
        {
            using (var bmp = new Bitmap(f.Width, f.Height))
            {
                f.DrawToBitmap(bmp, new Rectangle(0, 0, f.Width, f.Height));
                return bmp.GetPixel(x, y);
            }
        });
    }

    [Fact]
    public void ダブルクリックで編集モードになり_保存ボタンで表示モードに戻って文字をファイルに書く()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "");
            // Two clicks 80 ms apart at (100, 80) inside the note make the double click.
            Ui.Xdotool(string.Format("mousemove {0} {1} click --repeat 2 --delay 80 1", f.Left + 100, f.Top + 80));
            Ui.Pump();
            Assert.True(Ui.Run(() => f.UserControlTextBox.Enabled));
            Assert.True(Ui.Run(() => Field(f, "bSave").Visible));

            Ui.Xdotool(string.Format("windowfocus {0} type --delay 50 memo", Ui.Run(() => f.Handle)));
            Ui.Pump();
            // The point (2, 8) inside the save button is converted to screen coordinates so the
            // real mouse can click it.
            Point save = Ui.Run(() => Field(f, "bSave").PointToScreen(new Point(2, 8)));
            Ui.Xdotool(string.Format("mousemove {0} {1} click 1", save.X, save.Y));
            Ui.Pump();
            Assert.False(Ui.Run(() => f.UserControlTextBox.Enabled));
            Assert.False(Ui.Run(() => Field(f, "bSave").Visible));
            // The body starts on the second line of the file, after the attribute line.
            Assert.Equal("memo", File.ReadAllText(f.strFile).Split('\n')[1]);
        }
    }

    [Fact]
    public void 背景色_文字色_枠の色は色のダイアログで選んだ色になり保存される()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "色");
            Ui.Run(() =>
            {
                // Each answer is queued right before the menu click that opens its color dialog,
                // so the three dialogs get three different colors in turn.
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0xCC, 0xFF, 0xFF));
                Ui.Menu(f, "背景色(&B)").PerformClick();
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0x99, 0x00, 0x99));
                Ui.Menu(f, "文字色(&F)").PerformClick();
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0xFF, 0x00, 0x00));
                Ui.Menu(f, "枠の色(&G)").PerformClick();
            });
            Assert.Equal(Color.FromArgb(0xCC, 0xFF, 0xFF).ToArgb(), f.BackColor.ToArgb());
            Assert.Equal(Color.FromArgb(0x99, 0x00, 0x99).ToArgb(), f.UserControlTextBox.ForeColor.ToArgb());
            // Pixel (0, 0) lies on the frame, so it shows the frame color.
            Assert.Equal(Color.FromArgb(0xFF, 0x00, 0x00).ToArgb(), Pixel(f, 0, 0).ToArgb());
            var saved = new CFusenAttr(SavedAttr(f.strFile));
            Assert.Equal(Color.FromArgb(0xCC, 0xFF, 0xFF).ToArgb(), saved.bkColor.ToArgb());
            Assert.Equal(Color.FromArgb(0x99, 0x00, 0x99).ToArgb(), saved.AColor.ToArgb());
            Assert.Equal(Color.FromArgb(0xFF, 0x00, 0x00).ToArgb(), saved.fmColor.ToArgb());
        }
    }

    [Fact]
    public void 枠の線幅と線種はその通りに描かれ_メニューにチェックが付き_保存される()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "枠");
            // At the default width, the pixel one column in from the left edge at height 60 is not
            // black. Width 4 makes it black, and also every pixel of row 1 from x 0 to 99.
            Assert.NotEqual(Color.Black.ToArgb(), Pixel(f, 1, 60).ToArgb());
            Ui.Run(() => Ui.Menu(f, "枠の線幅(&V)", "4").PerformClick());
            Assert.Equal(Color.Black.ToArgb(), Pixel(f, 1, 60).ToArgb());
            Assert.All(Enumerable.Range(0, 100), x => Assert.Equal(Color.Black.ToArgb(), Pixel(f, x, 1).ToArgb()));
            Ui.Run(() => Ui.Menu(f, "枠の線種(&X)", "破線(&W)").PerformClick());
            // A dashed frame leaves at least one non-black gap in that same top row.
            Assert.Contains(Enumerable.Range(0, 100), x => Pixel(f, x, 1).ToArgb() != Color.Black.ToArgb());
            Assert.Equal(4, f.attr.fmWidth);
            Assert.Equal(DashStyle.Dash, f.attr.fmStyle);
            Assert.True(Ui.Menu(f, "枠の線幅(&V)", "4").Checked);
            Assert.False(Ui.Menu(f, "枠の線幅(&V)", "1").Checked);
            Assert.True(Ui.Menu(f, "枠の線種(&X)", "破線(&W)").Checked);
            Assert.False(Ui.Menu(f, "枠の線種(&X)", "実線(&V)").Checked);

            // The note is disposed before its file is read; the width and style are expected in
            // the saved line.
            Ui.Run(() => f.Dispose());
            var saved = new CFusenAttr(SavedAttr(f.strFile));
            Assert.Equal(4, saved.fmWidth);
            Assert.Equal(DashStyle.Dash, saved.fmStyle);
        }
    }

    [Fact]
    public void フォントはフォントのダイアログで選んだフォントと色になり保存される()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "フォント");
            var font = new Font("DejaVu Serif", 14, FontStyle.Italic);
            Ui.Run(() =>
            {
                Ui.AnswerCommon<FontDialog>(d => { d.Font = font; d.Color = Color.Blue; });
                Ui.Menu(f, "フォント(&E)").PerformClick();
            });
            Assert.Equal(font.Name, f.UserControlTextBox.Font.Name);
            Assert.Equal(FontStyle.Italic, f.attr.AFont.Style);
            Assert.Equal(Color.Blue.ToArgb(), f.attr.AColor.ToArgb());
            var saved = new CFusenAttr(SavedAttr(f.strFile));
            Assert.Equal(font.Name, saved.AFont.Name);
            Assert.Equal(FontStyle.Italic, saved.AFont.Style);
            Assert.Equal(Color.Blue.ToArgb(), saved.AColor.ToArgb());
        }
    }

    [Fact]
    public void ホイールはCtrlで文字の大きさ_Shiftで文字色_Altで透明度を変える()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "ホイール");
            float size = f.attr.AFont.Size;
            Ui.Xdotool(string.Format("mousemove {0} {1}", f.Left + 100, f.Top + 80));
            Ui.WithKey("ctrl", () => Ui.Xdotool("click 4"));
            Ui.Pump();
            // Ctrl with wheel button 4 (up) grows the font size by exactly 1.
            Assert.Equal(size + 1, f.attr.AFont.Size);

            int no = __Config.FontWheelNo;
            Ui.WithKey("shift", () => Ui.Xdotool("click 4"));
            Ui.Pump();
            Assert.Equal(no + 1, __Config.FontWheelNo);
            // Shift with wheel up steps the shared FontWheelNo by one and picks the matching table
            // color. Adding 16 before the modulo keeps the index in 0..15 even when no + 1 is
            // negative down to -16; for example, no = 15 gives (16 + 16) % 16 = 0. Masking with
            // 0xFFFFFF drops the alpha byte before comparing.
            Assert.Equal(CFusenDefs_DEFFONTCOLOR((no + 1 + 16) % 16), f.attr.AColor.ToArgb() & 0xFFFFFF);

            Ui.WithKey("alt", () => Ui.Xdotool("click 4"));
            Ui.Pump();
            // Alt with wheel up leaves opacity at 1.0 to three decimals; Alt with wheel down
            // lowers it, but not to 0.4 or below.
            Assert.Equal(1.0, Ui.Run(() => f.Opacity), 3);
            Ui.WithKey("alt", () => Ui.Xdotool("click 5"));
            Ui.Pump();
            double opacity = Ui.Run(() => f.Opacity);
            Assert.True(0.4 < opacity && opacity < 1.0);
        }
    }

    /// <summary>
    /// Sixteen RGB values without alpha, indexed 0 to 15 in the order the Shift-wheel check uses
    /// them.
    /// </summary>
    static int CFusenDefs_DEFFONTCOLOR(int i)
    {
        int[] colors = { 0x000000, 0xFFFFFF, 0x990000, 0x993300, 0x996600, 0x999900, 0x669900, 0x009900, 0x009966, 0x009999, 0x006699, 0x003399, 0x000099, 0x330099, 0x660099, 0x990099 };
        return colors[i];
    }

    [Fact]
    public void はがすと付箋が閉じてファイルがバックアップに移り_Shiftでは消える()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(100, 100, Color.White), "残す");
            folder.Write("b", Attr(500, 100, Color.White), "消す");
            // A .url file with the same base name as note a counts as its link and must move
            // together with it.
            File.WriteAllText(Path.Combine(folder.Dir, "a.url"), "[InternetShortcut]\r\nURL=http://example.com/\r\n");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();

            Ui.Run(() => Ui.Menu(notes[0], "はがす(&C)").PerformClick());
            Assert.False(Ui.Run(() => notes[0].Visible));
            Assert.Single(Ui.Notes());
            Assert.False(File.Exists(Path.Combine(folder.Dir, "a.txt")));
            Assert.False(File.Exists(Path.Combine(folder.Dir, "a.url")));
            // Both files of the peeled note land in the backup folder; the names are lowercased
            // and sorted so case and listing order do not matter.
            Assert.Equal(new[] { "a.txt", "a.url" }, Directory.GetFiles(folder.Bak).Select(Path.GetFileName).Select(s => s.ToLower()).OrderBy(s => s));

            Ui.Xdotool(string.Format("mousemove {0} {1}", notes[1].Left + 50, notes[1].Top + 50));
            // With Shift, the second note's files are deleted rather than backed up, so the backup
            // folder still holds only a's two files.
            Ui.WithKey("shift", () => Ui.Run(() => Ui.Menu(notes[1], "はがす(&C)").PerformClick()));
            Assert.Empty(Ui.Notes());
            Assert.Empty(folder.Files());
            Assert.Equal(2, Directory.GetFiles(folder.Bak).Length);
        }
    }

    [Fact]
    public void 最前面に固定と位置を固定は切り替わってメニューにチェックが付き_最前面はファイルに残る()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "固定");
            Ui.Run(() => Ui.Menu(f, "最前面に固定(&T)").PerformClick());
            Assert.True(Ui.Run(() => f.TopMost));
            Assert.True(Ui.Menu(f, "最前面に固定(&T)").Checked);
            Ui.Run(() => Ui.Menu(f, "位置を固定").PerformClick());
            Assert.True(f.bLock);
            Assert.True(Ui.Menu(f, "位置を固定").Checked);

            Point p = Ui.Run(() => f.Location);
            // A drag from (100, 80) to (160, 120) inside the locked note must leave its location
            // unchanged.
            Ui.Xdotool(string.Format("mousemove {0} {1} mousedown 1 mousemove {2} {3} mouseup 1", p.X + 100, p.Y + 80, p.X + 160, p.Y + 120));
            Ui.Pump();
            Assert.Equal(p, Ui.Run(() => f.Location));

            Ui.Run(() => f.Dispose());
            Assert.True(new CFusenAttr(SavedAttr(f.strFile)).bTopFlag);
        }
    }

    [Fact]
    public void 雛形に登録は名前を聞き_その雛形がこの付箋の見た目になり_全部の付箋のメニューに名前が出る()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(100, 100, Color.FromArgb(0xE5, 0xFF, 0xE5)), "登録元");
            folder.Write("b", Attr(500, 100, Color.White), "ほか");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
            Ui.Run(() =>
            {
                Ui.Answer<frmSetTempName>(d => d.textTempName.Text = "緑");
                Ui.Menu(notes[0], "雛形に登録(&Z)", "3").PerformClick();
            });
            Assert.Equal(notes[0].attr.ToString(), __Config.Config.strTemplate[3]);
            Assert.Equal("緑", __Config.Config.strTempName[3]);
            foreach (var f in notes)
            {
                Assert.Equal("緑", Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)").DropDownItems[3].Text));
                Assert.Equal("緑", Ui.Run(() => Ui.Menu(f, "雛形に登録(&Z)").DropDownItems[2].Text));
            }
        }
    }

    [Fact]
    public void アラートはその秒に付箋を補色の枠で揺らし_Escで止める()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "アラーム");
            Point p = Ui.Run(() => f.Location);
            DateTime at = DateTime.Now.AddSeconds(3);
            // Drops the sub-second ticks so the alarm falls on a whole second; 12:00:03.456
            // becomes 12:00:03.000. The equality checks against tDoTime and the saved line
            // therefore compare whole seconds.
            at = at.AddTicks(-(at.Ticks % TimeSpan.TicksPerSecond));
            Ui.Run(() =>
            {
                // Both pickers receive the same DateTime, and the alert box is ticked before the
                // dialog returns.
                Ui.Answer<frmSetAlert>(d => { d.dateTimePicker1.Value = at; d.dateTimePicker2.Value = at; d.cbAlert.Checked = true; });
                Ui.Menu(f, "アラート(&A)").PerformClick();
            });
            Assert.True(f.attr.bAlert);
            Assert.Equal(at, f.attr.tDoTime);
            Assert.Equal(at, new CFusenAttr(SavedAttr(f.strFile)).tDoTime);

            // Waits up to 100 × 50 ms = 5 seconds, using plain sleeps, for bStopAlert to turn 1.
            // The next check then requires that it fired within 1.5 seconds of the set second.
            for (int i = 0; i < 100 && f.bStopAlert != 1; i++) System.Threading.Thread.Sleep(50);
            Assert.Equal(1, f.bStopAlert);
            Assert.True(Math.Abs((DateTime.Now - at).TotalSeconds) < 1.5);
            Ui.Pump(300);
            // While the note shakes, its frame is drawn in Aquamarine.
            Assert.Equal(Color.Aquamarine.ToArgb(), f.attr.fmColor.ToArgb());
            // The mouse is moved away to (10, 10) and the note is focused before Escape is sent.
            Ui.Xdotool(string.Format("mousemove 10 10 windowfocus {0} key Escape", Ui.Run(() => f.Handle)));
            for (int i = 0; i < 100 && f.bStopAlert != 0; i++) Ui.Pump(50);
            Assert.Equal(0, f.bStopAlert);
            // Escape restores the black frame, puts the note back where it was and clears the
            // alarm flag.
            Assert.Equal(Color.Black.ToArgb(), f.attr.fmColor.ToArgb());
            Assert.Equal(p, Ui.Run(() => f.Location));
            Assert.False(f.attr.bAlert);
        }
    }

    [Fact]
    public void リンクの貼付はURLを_url_ノーツのリンクを_NDLにして_リンクボタンを出し_空の付箋は文字を受け取る()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(100, 100, Color.White), "");
            folder.Write("b", Attr(500, 100, Color.White), "既存の文字");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();

            // An empty note given a URL writes it into a.url as a URL= line, takes the URL as its
            // text and shows the link button.
            Ui.Run(() => { Clipboard.SetText("https://example.com/page?a=1"); Ui.Menu(notes[0], "リンクの貼付(&L)").PerformClick(); });
            Assert.Contains("URL=https://example.com/page?a=1", File.ReadAllLines(Path.Combine(folder.Dir, "a.url")));
            Assert.Equal("https://example.com/page?a=1", Ui.Run(() => notes[0].txt));
            Assert.True(Ui.Run(() => Field(notes[0], "bLink").Visible));

            string ndl = "<NDL>\r\n<REPLICA 49256E3A:0022C5F8>\r\n<VIEW OF1:2:3>\r\n</NDL>";
            // NDL clipboard text is saved into b.NDL; b already has text, so its text stays as it
            // was.
            Ui.Run(() => { Clipboard.SetText(ndl); Ui.Menu(notes[1], "リンクの貼付(&L)").PerformClick(); });
            Assert.Contains("<REPLICA 49256E3A:0022C5F8>", File.ReadAllText(Path.Combine(folder.Dir, "b.NDL")));
            Assert.Equal("既存の文字", Ui.Run(() => notes[1].txt));
            Assert.True(Ui.Run(() => Field(notes[1], "bLink").Visible));
        }
    }

    static void Drop(frmPostIt f, IDataObject data)
    {
        // OnDragDrop is protected, so it is called through reflection, with a drop point 200 by 50
        // px inside the note and Link as the effect.
        Ui.Run(() => f.GetType().GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(f, new object[] { new DragEventArgs(data, 0, f.Left + 200, f.Top + 50, DragDropEffects.All, DragDropEffects.Link) }));
    }

    [Fact]
    public void URLやファイルを落とすとリンクになり_Ctrlでは付箋の複製にリンクが付く()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "");
            // A dropped string becomes the note's .url file and its text, and it sets bWithLink.
            Drop(f, new DataObject("http://example.com/dropped"));
            Assert.Contains("URL=http://example.com/dropped", File.ReadAllLines(f.strFile.Replace(".txt", ".url")));
            Assert.Equal("http://example.com/dropped", Ui.Run(() => f.txt));
            Assert.True(f.bWithLink);

            string other = Path.Combine(folder.Home, "other.url");
            File.WriteAllText(other, "[InternetShortcut]\r\nURL=http://example.com/file\r\n");
            Ui.Xdotool(string.Format("mousemove {0} {1}", f.Left + 50, f.Top + 50));
            // Ctrl-dropping a .url file makes a copy note whose .url has the same text as the
            // dropped file, while f keeps its earlier link.
            Ui.WithKey("ctrl", () => Drop(f, new DataObject(DataFormats.FileDrop, new[] { other })));
            var copy = Ui.Notes().Single(n => n != f);
            Assert.Equal(File.ReadAllText(other), File.ReadAllText(copy.strFile.Replace(".txt", ".url")));
            Assert.True(copy.bWithLink);
            Assert.Contains("URL=http://example.com/dropped", File.ReadAllLines(f.strFile.Replace(".txt", ".url")));
        }
    }

    [Fact]
    public void 付箋一覧はアイコン付きで全部の付箋を並べ_Shiftでリンク_Ctrlでアラームの付箋だけになり_クリックした付箋を揺らす()
    {
        using (var folder = new NoteFolder())
        {
            // Note 3 carries an alarm an hour ahead, so it counts as an alarm note without firing
            // during the test.
            var alarm = new CFusenAttr(Attr(700, 100, Color.White)) { tDoTime = DateTime.Now.AddHours(1), bAlert = true };
            folder.Write("1", Attr(100, 100, Color.White), "ふつう");
            folder.Write("2", Attr(400, 100, Color.White), "リンク");
            folder.Write("3", alarm.ToString(), "アラーム");
            File.WriteAllText(Path.Combine(folder.Dir, "2.url"), "[InternetShortcut]\r\nURL=http://example.com/\r\n");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();

            // Listed titles end with * for notes that have a link or an alarm; Shift narrows the
            // list to link notes and Ctrl to alarm notes.
            Assert.Equal(new[] { "ふつう", "リンク*", "アラーム*" }, Ui.ListTitles(notes[0]));
            Assert.Equal(new[] { "リンク*" }, Ui.ListTitles(notes[0], "shift"));
            Assert.Equal(new[] { "アラーム*" }, Ui.ListTitles(notes[0], "ctrl"));

            int moves = 0;
            Point p = Ui.Run(() => notes[2].Location);
            Ui.Run(() => notes[2].Move += (s, e) => moves++);
            var item = Ui.OpenList(notes[0])[2];
            Ui.Run(() => item.PerformClick());
            Ui.Xdotool("mousemove 10 10 click 1");
            // Clicking the third entry shakes the alarm note: it fires more than 10 Move events,
            // then ends at its start position and is still visible.
            Assert.True(moves > 10);
            Assert.Equal(p, Ui.Run(() => notes[2].Location));
            Assert.True(Ui.Run(() => notes[2].Visible));
        }
    }

    [Fact]
    public void プラグインメニューはプラグイン付箋にだけその名前で出て_プラグインのメニューを呼ぶ()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(100, 100, Color.White), "文字");
            folder.Write("b", Attr(500, 100, Color.White, 20), "0,100");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
            // The plugin menu item is present on both notes but available only on the plugin note,
            // which shows the calendar settings text.
            Assert.False(Ui.Run(() => notes[0].ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "プラグインメニューToolStripMenuItem").Available));
            var item = Ui.Run(() => notes[1].ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "プラグインメニューToolStripMenuItem"));
            Assert.True(item.Available);
            Assert.Equal("カレンダーの設定", item.Text);

            Ui.Run(() =>
            {
                // Answers only a dialog whose type is CFusenPlugin.frmSetting: it selects
                // radioButton3 and sets trackBar1 to 120 before OK. The note text then reads
                // 1,120, and the same text is the file's second line.
                Ui.Answer<Form>(d =>
                {
                    ((RadioButton)Reflect.Get(d, "radioButton3")).Checked = true;
                    ((TrackBar)Reflect.Get(d, "trackBar1")).Value = 120;
                }, DialogResult.OK, d => d.GetType().FullName == "CFusenPlugin.frmSetting");
                item.PerformClick();
            });
            Assert.Equal("1,120", Ui.Run(() => notes[1].txt));
            Assert.Equal("1,120", File.ReadAllText(notes[1].strFile).Split('\n')[1]);
        }
    }

    [Fact]
    public void アプリを閉じるは全部の付箋と設定を保存してプログラムを終える()
    {
        using (var folder = new NoteFolder(c => c.nSortOrder = 1))
        {
            folder.Write("quit", Attr(300, 200, Color.White), "終了");
            // The app runs as its own mono process with HOME pointed at the test folder's home.
            var start = new System.Diagnostics.ProcessStartInfo("mono", Path.Combine(Ui.Root, "bin", "CFusen.exe")) { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = folder.Home;
            DateTime before = DateTime.Now.AddSeconds(-1);
            // The settings file is backdated an hour before start, so a write time later than
            // before shows that the app rewrote it on exit.
            File.SetLastWriteTime(folder.SettingFile, before.AddHours(-1));
            string windows = Ui.Xdotool("search --onlyvisible --name .");
            using (var p = System.Diagnostics.Process.Start(start))
            {
                string note = "";
                // The note window is the first visible window missing from the list taken before
                // start, polled up to 100 × 100 ms.
                for (int i = 0; i < 100 && note == ""; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    note = Ui.Xdotool("search --onlyvisible --name .").Split('\n').Except(windows.Split('\n')).FirstOrDefault() ?? "";
                }
                // Dragging from (400, 280) to (440, 310) moves the note at (300, 200) by (40, 30),
                // which gives the expected saved position (340, 230).
                Ui.Xdotool("sleep 1 mousemove 400 280 mousedown 1 sleep 0.2 mousemove 420 290 sleep 0.2 mousemove 440 310 sleep 0.2 mouseup 1");
                // A right-click opens the context menu and q picks the quit item; the process must
                // then exit within 20 seconds.
                Ui.Xdotool("mousemove 440 310 windowfocus " + note + " click 3 sleep 1 key q");
                Assert.True(p.WaitForExit(20000));
            }
            var saved = new CFusenAttr(SavedAttr(Path.Combine(folder.Dir, "quit.txt")));
            Assert.Equal(new[] { 340, 230 }, new[] { saved.x, saved.y });
            Assert.True(before < File.GetLastWriteTime(folder.SettingFile));
            Assert.Equal(1, Program.LoadConfig(folder.SettingFile).nSortOrder);
        }
    }

    static void Keys(frmPostIt f, string keys)
    {
        // The form is activated and focused on the UI thread first; then the keys go to its window
        // handle, with the mouse moved to (10, 10).
        Ui.Run(() => { f.Activate(); f.Focus(); });
        Ui.Xdotool(string.Format("mousemove 10 10 windowfocus {0} key {1}", Ui.Run(() => f.Handle), keys));
        Ui.Pump();
    }

    [Fact]
    public void 上下キーで最大化と元に戻すを切り替え_Escは元に戻してファイルから読み直し_左右はプラグインに渡る()
    {
        using (var folder = new NoteFolder())
        {
            folder.Write("a", Attr(100, 100, Color.White), "保存済み");
            folder.Write("b", Attr(500, 100, Color.White, 20), "0,100");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
            var f = notes[0];

            // Arrow keys on the calendar note reach the plugin: Right turns 0,100 into 1,100, and
            // two presses of Left turn it into -1,100.
            Keys(notes[1], "Right");
            Assert.Equal("1,100", Ui.Run(() => notes[1].txt));
            Keys(notes[1], "Left Left");
            Assert.Equal("-1,100", Ui.Run(() => notes[1].txt));

            Keys(f, "Up");
            Assert.Equal(FormWindowState.Maximized, Ui.Run(() => f.WindowState));
            Keys(f, "Down");
            Assert.Equal(FormWindowState.Normal, Ui.Run(() => f.WindowState));

            Keys(f, "Up");
            Ui.Run(() => f.txt = "保存していない");
            // Escape from the maximized state returns to normal size and reloads the text from the
            // file, dropping the unsaved change.
            Keys(f, "Escape");
            Assert.Equal(FormWindowState.Normal, Ui.Run(() => f.WindowState));
            Assert.Equal("保存済み", Ui.Run(() => f.txt));


        }
    }

    [Fact]
    public void 本文をドラッグすると付箋が動き_枠をドラッグすると大きさが変わる()
    {
        using (var folder = new NoteFolder())
        {
            var f = StartOne(folder, "ドラッグ");
            Rectangle r = Ui.Run(() => f.Bounds);
            // A body drag from (+100, +80) via (+120, +90) to (+160, +130) moves the note by (60,
            // 50) and keeps its size.
            Ui.Xdotool(string.Format("mousemove {0} {1} mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.2 mousemove {4} {5} sleep 0.2 mouseup 1",
                r.X + 100, r.Y + 80, r.X + 120, r.Y + 90, r.X + 160, r.Y + 130));
            Ui.Pump();
            Assert.Equal(new Rectangle(r.X + 60, r.Y + 50, r.Width, r.Height), Ui.Run(() => f.Bounds));

            r = Ui.Run(() => f.Bounds);
            // Dragging from 2 px inside the bottom-right corner to 38 px right and 18 px below the
            // old edge adds (40, 20) to the size and keeps the location.
            Ui.Xdotool(string.Format("mousemove {0} {1} mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.2 mousemove {4} {5} sleep 0.2 mouseup 1",
                r.Right - 2, r.Bottom - 2, r.Right + 10, r.Bottom + 5, r.Right + 38, r.Bottom + 18));
            Ui.Pump();
            Assert.Equal(new Rectangle(r.X, r.Y, r.Width + 40, r.Height + 20), Ui.Run(() => f.Bounds));

            Ui.Run(() => f.Dispose());
            var saved = new CFusenAttr(SavedAttr(f.strFile));
            Assert.Equal(new[] { r.X, r.Y, r.Width + 40, r.Height + 20 }, new[] { saved.x, saved.y, saved.w, saved.h });
        }
    }

    [Fact]
    public void メール送信は一行目を件名にしてエスケープしたmailtoを開き_リンクボタンは優先するリンクファイルを開く()
    {
        using (var folder = new NoteFolder(c => c.strMailAddress = "fusen@example.com"))
        {
            // The text holds %, ?, &, a comma, a semicolon and quotes so the percent escaping of
            // the mailto can be checked.
            folder.Write("m", Attr(100, 100, Color.White), "件名 50%?\r\n本文 a&b, c;\"d\"");
            folder.Write("l", Attr(500, 100, Color.White), "リンク");
            string log = Path.Combine(folder.Home, "opened.log");
            string script = "#!/bin/sh\necho \"$0\" >> " + log + "\n";
            // The subject is the first line and the body is the whole text, with CRLF as %0A. The
            // characters % ? & , ; " become %25 %3F %26 %2C %3B %22, while spaces stay as they
            // are.
            string mailto = "mailto:fusen@example.com?subject=件名 50%25%3F&body=件名 50%25%3F%0A本文 a%26b%2C c%3B%22d%22";
            string bin = Path.Combine(folder.Home, "bin");
            Directory.CreateDirectory(bin);
            // The same logging script is saved as an executable named after the mailto in bin, and
            // as the note's NDL and url link files; each copy appends its own path to the log when
            // run.
            foreach (string file in new[] { Path.Combine(bin, mailto), Path.Combine(folder.Dir, "l.NDL"), Path.Combine(folder.Dir, "l.url") })
            {
                File.WriteAllText(file, script);
                System.Diagnostics.Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            // bin is put first on PATH so opening the mailto finds the script; PATH is restored in
            // finally.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                var notes = folder.Start().OrderBy(n => n.attr.x).ToList();
                Ui.Run(() => Ui.Menu(notes[0], "付箋をメール送信(&Y)").PerformClick());
                Assert.True(Ui.Run(() => Field(notes[1], "bLink").Visible));
                Ui.Run(() => ((Button)Field(notes[1], "bLink")).PerformClick());
                for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++) System.Threading.Thread.Sleep(100);
                // The log must hold the mailto launch and then l.NDL, so with both link files
                // present the link button opens the NDL one.
                Assert.Equal(new[] { Path.Combine(bin, mailto), Path.Combine(folder.Dir, "l.NDL") }, File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
