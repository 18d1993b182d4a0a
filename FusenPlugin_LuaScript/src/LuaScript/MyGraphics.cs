/*
 * Exposes one Graphics surface to Lua scripts through a fixed set of drawing, filling, measuring
 * and clearing calls. Each method forwards its arguments unchanged to the same Graphics. Shapes
 * therefore appear in the order the script calls them, and later calls paint over earlier ones.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NLua;

namespace LuaScript
{
    /// <summary>
    /// f_Graphics() がスクリプトに渡す描画面。付箋のバッファ (_g) に、Gdi が作るペン・ブラシ・フォントで描く。
    /// </summary>
    public class MyGraphics
    {
        /// <summary>
        /// Target of every call; it is set once in the constructor and never replaced.
        /// </summary>
        private Graphics g;

        public MyGraphics(Lua lua, Control parent, Graphics _g)
        {
            g = _g;
        }

        public void DrawString(string s, Font font, Brush brush, float x, float y)
        {
            g.DrawString(s, font, brush, x, y);
        }

        /// <summary>
        /// Returns the size the string would take with this font on this surface, so a script can
        /// lay out text before drawing it; nothing is drawn.
        /// </summary>
        public SizeF MeasureString(string s, Font font)
        {
            return g.MeasureString(s, font);
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            g.DrawLine(pen, x1, y1, x2, y2);
        }

        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            g.DrawRectangle(pen, x, y, width, height);
        }

        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            g.FillRectangle(brush, x, y, width, height);
        }

        public void DrawEllipse(Pen pen, float x, float y, float width, float height)
        {
            g.DrawEllipse(pen, x, y, width, height);
        }

        public void FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            g.FillEllipse(brush, x, y, width, height);
        }

        public void DrawPath(Pen pen, GraphicsPath path)
        {
            g.DrawPath(pen, path);
        }

        public void FillPath(Brush brush, GraphicsPath path)
        {
            g.FillPath(brush, path);
        }

        public void FillRegion(Brush brush, Region region)
        {
            g.FillRegion(brush, region);
        }

        /// <summary>
        /// Fills the whole surface with the color, wiping out whatever the script drew before.
        /// </summary>
        public void Clear(Color color)
        {
            g.Clear(color);
        }
    }
}
