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
    static string Attr(int x, int y, Color back, int nCal = 0)
    {
        __Config.DpiX = 96;
        var a = new CFusenAttr();
        a.nCal = nCal; a.x = x; a.y = y; a.w = 260; a.h = 150; a.bkColor = back;
        return a.ToString();
    }

    static frmPostIt StartOne(NoteFolder folder, string text, int nCal = 0)
    {
        folder.Write("note", Attr(200, 150, Color.FromArgb(0xFF, 0xFF, 0xC0), nCal), text);
        var f = folder.Start().Single();
        Ui.Pump();
        return f;
    }

    static string SavedAttr(string file)
    {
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
        using (var folder = new NoteFolder(c => c.strTemplate[2] = Attr(0, 0, look)))
        {
            var f = StartOne(folder, "元");
            Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "2").PerformClick());
            var g = Ui.Notes().Single(n => n != f);
            Assert.Equal(look, g.attr.bkColor);
            Assert.NotEqual(look, f.attr.bkColor);

            Ui.Xdotool(string.Format("mousemove {0} {1}", f.Left + 50, f.Top + 50));
            Ui.WithKey("shift", () => Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "2").PerformClick()));
            Assert.Equal(2, Ui.Notes().Count);
            Assert.Equal(look, f.attr.bkColor);
            Assert.Equal(look, new CFusenAttr(SavedAttr(f.strFile)).bkColor);

            Ui.Run(() => Ui.Menu(f, "雛形から作成(&U)", "(カレンダー)").PerformClick());
            var cal = Ui.Notes().Single(n => n != f && n != g);
            Assert.Equal(20, cal.PluginID);
            Assert.Equal("PluginCalendar", cal.plugin.GetType().Name);
        }
    }

    static Control Field(frmPostIt f, string name)
    {
        return (Control)Reflect.Get(f, name);
    }

    static Color Pixel(frmPostIt f, int x, int y)
    {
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
            Ui.Xdotool(string.Format("mousemove {0} {1} click --repeat 2 --delay 80 1", f.Left + 100, f.Top + 80));
            Ui.Pump();
            Assert.True(Ui.Run(() => f.UserControlTextBox.Enabled));
            Assert.True(Ui.Run(() => Field(f, "bSave").Visible));

            Ui.Run(() => f.Activate());
            Ui.Xdotool("type --delay 50 memo");
            Ui.Pump();
            Ui.Run(() => ((Button)Field(f, "bSave")).PerformClick());
            Assert.False(Ui.Run(() => f.UserControlTextBox.Enabled));
            Assert.False(Ui.Run(() => Field(f, "bSave").Visible));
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
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0xCC, 0xFF, 0xFF));
                Ui.Menu(f, "背景色(&B)").PerformClick();
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0x99, 0x00, 0x99));
                Ui.Menu(f, "文字色(&F)").PerformClick();
                Ui.AnswerCommon<ColorDialog>(d => d.Color = Color.FromArgb(0xFF, 0x00, 0x00));
                Ui.Menu(f, "枠の色(&G)").PerformClick();
            });
            Assert.Equal(Color.FromArgb(0xCC, 0xFF, 0xFF).ToArgb(), f.BackColor.ToArgb());
            Assert.Equal(Color.FromArgb(0x99, 0x00, 0x99).ToArgb(), f.UserControlTextBox.ForeColor.ToArgb());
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
            Assert.NotEqual(Color.Black.ToArgb(), Pixel(f, 1, 60).ToArgb());
            Ui.Run(() => Ui.Menu(f, "枠の線幅(&V)", "4").PerformClick());
            Assert.Equal(Color.Black.ToArgb(), Pixel(f, 1, 60).ToArgb());
            Assert.All(Enumerable.Range(0, 100), x => Assert.Equal(Color.Black.ToArgb(), Pixel(f, x, 1).ToArgb()));
            Ui.Run(() => Ui.Menu(f, "枠の線種(&X)", "破線(&W)").PerformClick());
            Assert.Contains(Enumerable.Range(0, 100), x => Pixel(f, x, 1).ToArgb() != Color.Black.ToArgb());
            Assert.Equal(4, f.attr.fmWidth);
            Assert.Equal(DashStyle.Dash, f.attr.fmStyle);
            Assert.True(Ui.Menu(f, "枠の線幅(&V)", "4").Checked);
            Assert.False(Ui.Menu(f, "枠の線幅(&V)", "1").Checked);
            Assert.True(Ui.Menu(f, "枠の線種(&X)", "破線(&W)").Checked);
            Assert.False(Ui.Menu(f, "枠の線種(&X)", "実線(&V)").Checked);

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
            var font = new Font(FontFamily.GenericSerif, 14, FontStyle.Italic);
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
            Assert.Equal(size + 1, f.attr.AFont.Size);

            int no = __Config.FontWheelNo;
            Ui.WithKey("shift", () => Ui.Xdotool("click 4"));
            Ui.Pump();
            Assert.Equal(no + 1, __Config.FontWheelNo);
            Assert.Equal(CFusenDefs_DEFFONTCOLOR((no + 1 + 16) % 16), f.attr.AColor.ToArgb() & 0xFFFFFF);

            Ui.WithKey("alt", () => Ui.Xdotool("click 4"));
            Ui.Pump();
            Assert.Equal(1.0, Ui.Run(() => f.Opacity), 3);
            Ui.WithKey("alt", () => Ui.Xdotool("click 5"));
            Ui.Pump();
            double opacity = Ui.Run(() => f.Opacity);
            Assert.True(0.4 < opacity && opacity < 1.0);
        }
    }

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
            File.WriteAllText(Path.Combine(folder.Dir, "a.url"), "[InternetShortcut]\r\nURL=http://example.com/\r\n");
            var notes = folder.Start().OrderBy(n => n.attr.x).ToList();

            Ui.Run(() => Ui.Menu(notes[0], "はがす(&C)").PerformClick());
            Assert.False(Ui.Run(() => notes[0].Visible));
            Assert.Single(Ui.Notes());
            Assert.False(File.Exists(Path.Combine(folder.Dir, "a.txt")));
            Assert.False(File.Exists(Path.Combine(folder.Dir, "a.url")));
            Assert.Equal(new[] { "a.txt", "a.url" }, Directory.GetFiles(folder.Bak).Select(Path.GetFileName).Select(s => s.ToLower()).OrderBy(s => s));

            Ui.Xdotool(string.Format("mousemove {0} {1}", notes[1].Left + 50, notes[1].Top + 50));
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
            Ui.Xdotool(string.Format("mousemove {0} {1} mousedown 1 mousemove {2} {3} mouseup 1", p.X + 100, p.Y + 80, p.X + 160, p.Y + 120));
            Ui.Pump();
            Assert.Equal(p, Ui.Run(() => f.Location));

            Ui.Run(() => f.Dispose());
            Assert.True(new CFusenAttr(SavedAttr(f.strFile)).bTopFlag);
        }
    }
}
