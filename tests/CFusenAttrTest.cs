/*
 * Checks that a note's attribute line round-trips. A CFusenAttr filled with non-default values is
 * written with ToString, parsed back by the string constructor, and compared field by field and as
 * text. A second pass changes only the font to a combined style and parses the line again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CFusen;
using Xunit;

public class CFusenAttrTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the shared DPI setting is fixed at 96 before
    /// every test runs.
    /// </summary>
    public CFusenAttrTest()
    {
        __Config.DpiX = 96;
    }

    [Fact]
    public void 保存した属性行を読み戻すと同じ位置_大きさ_色_アラーム_フォントになる()
    {
        var a = new CFusenAttr();
        a.x = -120; a.y = 300; a.w = 250; a.h = 130;
        a.bkColor = Color.FromArgb(0xFF, 0xE5, 0xE5);
        a.AColor = Color.FromArgb(0x99, 0x00, 0x00);
        a.fmColor = Color.FromArgb(0x00, 0x33, 0x99);
        a.fmStyle = DashStyle.Dot; a.fmWidth = 3; a.bTopFlag = true;
        a.tDoTime = DateTime.Now.Date.AddDays(2).AddHours(9).AddSeconds(15); a.bAlert = true;
        a.Opacity = 80;
        // The size goes through RealFontSize rather than a literal, so the read-back size is
        // compared against the same converted value.
        a.AFont = new Font(a.AFont.FontFamily, a.RealFontSize(12), FontStyle.Bold);

        var b = new CFusenAttr(a.ToString());

        Assert.Equal(new[] { -120, 300, 250, 130 }, new[] { b.x, b.y, b.w, b.h });
        Assert.Equal(a.bkColor.ToArgb(), b.bkColor.ToArgb());
        Assert.Equal(a.AColor.ToArgb(), b.AColor.ToArgb());
        Assert.Equal(a.fmColor.ToArgb(), b.fmColor.ToArgb());
        Assert.Equal(DashStyle.Dot, b.fmStyle);
        Assert.Equal(3, b.fmWidth);
        Assert.True(b.bTopFlag);
        Assert.Equal(80, b.Opacity);
        Assert.True(b.bAlert);
        Assert.Equal(a.tDoTime, b.tDoTime);
        Assert.Equal(a.AFont.Name, b.AFont.Name);
        Assert.Equal(a.AFont.Size, b.AFont.Size);
        Assert.Equal(FontStyle.Bold, b.AFont.Style);
        // Writing the parsed copy again must give the identical line, so no field drifts on a
        // second save.
        Assert.Equal(a.ToString(), b.ToString());

        // Italic plus strikeout is style 10, which still takes one character of the line.
        a.AFont = new Font(a.AFont.FontFamily, a.RealFontSize(12), FontStyle.Italic | FontStyle.Strikeout);
        b = new CFusenAttr(a.ToString());
        Assert.Equal(FontStyle.Italic | FontStyle.Strikeout, b.AFont.Style);
        Assert.Equal(a.AFont.Size, b.AFont.Size);
        Assert.Equal(a.AFont.Name, b.AFont.Name);
    }
}
