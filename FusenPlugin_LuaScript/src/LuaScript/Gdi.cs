/*
 * Lets scripts build System.Drawing values through one object: enums from plain integers, plus
 * fonts, pens, brushes, colors, geometry structs, paths, regions and string formats. Each method
 * passes its arguments unchanged to a single library constructor, cast or factory, so its behavior
 * on bad input, including any exception, is that of the library call. The class has no fields, so
 * calls share no state and can be made in any order. The Font, FontFamily, Pen, Brush,
 * GraphicsPath, Region and StringFormat objects returned are disposable GDI+ resources, and the
 * caller owns and releases them.
 */
namespace LuaScript
{
    /// <summary>
    /// Glue code for scripts
    /// </summary>
    public class Gdi
    {
        /// <summary>
        /// Scripts pass integers where enums are expected, and the cast does not check the range,
        /// so any int comes through. FontStyle is a flags enum, so bits combine: 1 (Bold) plus 2
        /// (Italic) gives 3, which is Bold and Italic together.
        /// </summary>
        public System.Drawing.FontStyle FontStyle(int i)
        {
            return (System.Drawing.FontStyle)i;
        }
        /// <summary>
        /// Like the other int-to-enum helpers, this returns whatever value is passed. In the
        /// library's numbering 0 is Serif, 1 is SansSerif and 2 is Monospace.
        /// </summary>
        public System.Drawing.Text.GenericFontFamilies GenericFontFamilies(int i)
        {
            return (System.Drawing.Text.GenericFontFamilies)i;
        }

        /// <summary>
        /// Looks up an installed family by name. The library throws ArgumentException when no
        /// family of that name exists.
        /// </summary>
        public System.Drawing.FontFamily FontFamily(string name)
        {
            return new System.Drawing.FontFamily(name);
        }
        public System.Drawing.FontFamily FontFamily(System.Drawing.Text.GenericFontFamilies genericFamily)
        {
            return new System.Drawing.FontFamily(genericFamily);
        }
        /// <summary>
        /// Resolves the name against the given collection, such as a private font collection,
        /// instead of against the installed fonts.
        /// </summary>
        public System.Drawing.FontFamily FontFamily(string name, System.Drawing.Text.FontCollection fontCollection)
        {
            return new System.Drawing.FontFamily(name, fontCollection);
        }

        /// <summary>
        /// Takes the family, size and unit from prototype and applies only newStyle. The prototype
        /// is left unchanged, and each of the two fonts must be disposed separately.
        /// </summary>
        public System.Drawing.Font Font(System.Drawing.Font prototype, System.Drawing.FontStyle newStyle)
        {
            return new System.Drawing.Font(prototype, newStyle);
        }
        /// <summary>
        /// Overloads without a unit measure emSize in points, which is GraphicsUnit 3. emSize must
        /// be positive and finite, or the constructor throws.
        /// </summary>
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize)
        {
            return new System.Drawing.Font(family, emSize);
        }
        public System.Drawing.Font Font(string familyName, float emSize)
        {
            return new System.Drawing.Font(familyName, emSize);
        }
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style)
        {
            return new System.Drawing.Font(family, emSize, style);
        }
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize, System.Drawing.GraphicsUnit unit)
        {
            return new System.Drawing.Font(family, emSize, unit);
        }
        public System.Drawing.Font Font(string familyName, float emSize, System.Drawing.FontStyle style)
        {
            return new System.Drawing.Font(familyName, emSize, style);
        }
        public System.Drawing.Font Font(string familyName, float emSize, System.Drawing.GraphicsUnit unit)
        {
            return new System.Drawing.Font(familyName, emSize, unit);
        }
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit)
        {
            return new System.Drawing.Font(family, emSize, style, unit);
        }
        public System.Drawing.Font Font(string familyName, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit)
        {
            return new System.Drawing.Font(familyName, emSize, style, unit);
        }
        /// <summary>
        /// gdiCharSet is passed through as a raw GDI character-set byte. It and the vertical-font
        /// flag in the last two overloads only affect text drawn through GDI.
        /// </summary>
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit, byte gdiCharSet)
        {
            return new System.Drawing.Font(family, emSize, style, unit, gdiCharSet);
        }
        public System.Drawing.Font Font(string familyName, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit, byte gdiCharSet)
        {
            return new System.Drawing.Font(familyName, emSize, style, unit, gdiCharSet);
        }
        public System.Drawing.Font Font(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            return new System.Drawing.Font(family, emSize, style, unit, gdiCharSet, gdiVerticalFont);
        }
        public System.Drawing.Font Font(string familyName, float emSize, System.Drawing.FontStyle style, System.Drawing.GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
        {
            return new System.Drawing.Font(familyName, emSize, style, unit, gdiCharSet, gdiVerticalFont);
        }

        /// <summary>
        /// A pen built from a color alone is one unit wide.
        /// </summary>
        public System.Drawing.Pen Pen(System.Drawing.Color c)
        {
            return new System.Drawing.Pen(c);
        }
        /// <summary>
        /// The int width is converted to the float that the Pen constructor takes, so fractional
        /// widths cannot be given through these overloads. For example, 2 gives a 2.0-wide pen.
        /// </summary>
        public System.Drawing.Pen Pen(System.Drawing.Color c, int w)
        {
            return new System.Drawing.Pen(c, w);
        }
        public System.Drawing.Pen Pen(System.Drawing.Brush b)
        {
            return new System.Drawing.Pen(b);
        }
        public System.Drawing.Pen Pen(System.Drawing.Brush b, int w)
        {
            return new System.Drawing.Pen(b, w);
        }

        /// <summary>
        /// Maps an int to a hatch pattern for the two- and three-argument Brush overloads below,
        /// again without a range check.
        /// </summary>
        public System.Drawing.Drawing2D.HatchStyle HatchStyle(int i)
        {
            return (System.Drawing.Drawing2D.HatchStyle)i;
        }
        /// <summary>
        /// Solid and hatch brushes are returned typed as the base Brush. The gradient overloads
        /// keep the LinearGradientBrush type so scripts can reach its extra members.
        /// </summary>
        public System.Drawing.Brush Brush(System.Drawing.Color c)
        {
            return new System.Drawing.SolidBrush(c);
        }
        /// <summary>
        /// With only a foreground color, the hatch background defaults to black. Use the next
        /// overload to choose it.
        /// </summary>
        public System.Drawing.Brush Brush(System.Drawing.Drawing2D.HatchStyle i, System.Drawing.Color fc)
        {
            return new System.Drawing.Drawing2D.HatchBrush(i, fc);
        }
        public System.Drawing.Brush Brush(System.Drawing.Drawing2D.HatchStyle i, System.Drawing.Color fc, System.Drawing.Color bc)
        {
            return new System.Drawing.Drawing2D.HatchBrush(i, fc, bc);
        }
        /// <summary>
        /// Color runs from color1 at point1 to color2 at point2, and by default the gradient tiles
        /// beyond that span. The Point overload that follows takes integer coordinates instead.
        /// </summary>
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.PointF point1, System.Drawing.PointF point2, System.Drawing.Color color1, System.Drawing.Color color2)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(point1, point2, color1, color2);
        }
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.Point point1, System.Drawing.Point point2, System.Drawing.Color color1, System.Drawing.Color color2)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(point1, point2, color1, color2);
        }
        /// <summary>
        /// In the library's numbering 0 is Horizontal, 1 is Vertical, 2 is ForwardDiagonal and 3 is
        /// BackwardDiagonal. The result feeds the two rectangle Brush overloads that take a mode.
        /// </summary>
        public System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode(int i)
        {
            return (System.Drawing.Drawing2D.LinearGradientMode)i;
        }
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.RectangleF rect, System.Drawing.Color color1, System.Drawing.Color color2, System.Drawing.Drawing2D.LinearGradientMode linearGradientMode)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, linearGradientMode);
        }
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.Rectangle rect, System.Drawing.Color color1, System.Drawing.Color color2, System.Drawing.Drawing2D.LinearGradientMode linearGradientMode)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, linearGradientMode);
        }
        /// <summary>
        /// angle is in degrees, measured clockwise from the x axis, so 90 gives a top-to-bottom
        /// gradient across rect.
        /// </summary>
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.RectangleF rect, System.Drawing.Color color1, System.Drawing.Color color2, float angle)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, angle);
        }
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.Rectangle rect, System.Drawing.Color color1, System.Drawing.Color color2, float angle)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, angle);
        }
        /// <summary>
        /// When isAngleScaleable is true, the angle is affected by the transform associated with
        /// the brush.
        /// </summary>
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.RectangleF rect, System.Drawing.Color color1, System.Drawing.Color color2, float angle, bool isAngleScaleable)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, angle, isAngleScaleable);
        }
        public System.Drawing.Drawing2D.LinearGradientBrush Brush(System.Drawing.Rectangle rect, System.Drawing.Color color1, System.Drawing.Color color2, float angle, bool isAngleScaleable)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, angle, isAngleScaleable);
        }

        /// <summary>
        /// Alpha is fixed at 255, so colors made here are fully opaque. Each component must lie
        /// between 0 and 255, or FromArgb throws ArgumentException: Color(255, 128, 0) works, but
        /// Color(256, 0, 0) fails.
        /// </summary>
        public System.Drawing.Color Color(int r, int g, int b)
        {
            return System.Drawing.Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Points, sizes and rectangles are value types, so scripts get copies and have nothing to
        /// dispose.
        /// </summary>
        public System.Drawing.Point Point(int x, int y)
        {
            return new System.Drawing.Point(x, y);
        }
        public System.Drawing.PointF PointF(float x, float y)
        {
            return new System.Drawing.PointF(x, y);
        }
        public System.Drawing.SizeF SizeF(System.Drawing.SizeF size)
        {
            return new System.Drawing.SizeF(size);
        }
        /// <summary>
        /// The width takes pt.X and the height takes pt.Y, so a point (3, 4) becomes a size 3 wide
        /// and 4 high.
        /// </summary>
        public System.Drawing.SizeF SizeF(System.Drawing.PointF pt)
        {
            return new System.Drawing.SizeF(pt);
        }
        public System.Drawing.SizeF SizeF(float width, float height)
        {
            return new System.Drawing.SizeF(width, height);
        }
        /// <summary>
        /// Same mapping as the SizeF overload: X becomes the width and Y the height, kept as
        /// integers.
        /// </summary>
        public System.Drawing.Size Size(System.Drawing.Point pt)
        {
            return new System.Drawing.Size(pt);
        }
        public System.Drawing.Size Size(int width, int height)
        {
            return new System.Drawing.Size(width, height);
        }
        public System.Drawing.Rectangle Rectangle(System.Drawing.Point location, System.Drawing.Size size)
        {
            return new System.Drawing.Rectangle(location, size);
        }
        /// <summary>
        /// Width and height are not checked. Negative values give a rectangle whose right edge lies
        /// to the left of x.
        /// </summary>
        public System.Drawing.Rectangle Rectangle(int x, int y, int width, int height)
        {
            return new System.Drawing.Rectangle(x, y, width, height);
        }
        public System.Drawing.RectangleF RectangleF(System.Drawing.PointF location, System.Drawing.SizeF size)
        {
            return new System.Drawing.RectangleF(location, size);
        }
        public System.Drawing.RectangleF RectangleF(float x, float y, float width, float height)
        {
            return new System.Drawing.RectangleF(x, y, width, height);
        }

        /// <summary>
        /// The Path and GraphicsPath overloads build identical paths under two names. With no fill
        /// mode given, the path uses Alternate.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath Path()
        {
            return new System.Drawing.Drawing2D.GraphicsPath();
        }
        public System.Drawing.Drawing2D.GraphicsPath Path(System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(fillMode);
        }
        /// <summary>
        /// types holds one PathPointType byte per point, matched by index, marking figure starts,
        /// line points, Bezier points and figure closings.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath Path(System.Drawing.PointF[] pts, byte[] types)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types);
        }
        public System.Drawing.Drawing2D.GraphicsPath Path(System.Drawing.Point[] pts, byte[] types)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types);
        }
        public System.Drawing.Drawing2D.GraphicsPath Path(System.Drawing.PointF[] pts, byte[] types, System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types, fillMode);
        }
        public System.Drawing.Drawing2D.GraphicsPath Path(System.Drawing.Point[] pts, byte[] types, System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types, fillMode);
        }

        /// <summary>
        /// A Region built with no argument is infinite and covers every point, so it clips nothing
        /// until it is intersected or excluded.
        /// </summary>
        public System.Drawing.Region Region()
        {
            return new System.Drawing.Region();
        }
        public System.Drawing.Region Region(System.Drawing.RectangleF rect)
        {
            return new System.Drawing.Region(rect);
        }
        public System.Drawing.Region Region(System.Drawing.Rectangle rect)
        {
            return new System.Drawing.Region(rect);
        }
        public System.Drawing.Region Region(System.Drawing.Drawing2D.GraphicsPath path)
        {
            return new System.Drawing.Region(path);
        }
        /// <summary>
        /// Rebuilds a region from data previously taken from a region with GetRegionData.
        /// </summary>
        public System.Drawing.Region Region(System.Drawing.Drawing2D.RegionData rgnData)
        {
            return new System.Drawing.Region(rgnData);
        }

        /// <summary>
        /// Aliases of the Path overloads above, kept in step argument for argument.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath()
        {
            return new System.Drawing.Drawing2D.GraphicsPath();
        }
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath(System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(fillMode);
        }
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath(System.Drawing.PointF[] pts, byte[] types)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types);
        }
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath(System.Drawing.Point[] pts, byte[] types)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types);
        }
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath(System.Drawing.PointF[] pts, byte[] types, System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types, fillMode);
        }
        public System.Drawing.Drawing2D.GraphicsPath GraphicsPath(System.Drawing.Point[] pts, byte[] types, System.Drawing.Drawing2D.FillMode fillMode)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(pts, types, fillMode);
        }

        /// <summary>
        /// A new StringFormat starts with no flags and near alignment.
        /// </summary>
        public System.Drawing.StringFormat StringFormat()
        {
            return new System.Drawing.StringFormat();
        }
        public System.Drawing.StringFormat StringFormat(System.Drawing.StringFormatFlags options)
        {
            return new System.Drawing.StringFormat(options);
        }
        /// <summary>
        /// Makes an independent copy of format, so a script can change the copy's alignment or
        /// flags without touching the original.
        /// </summary>
        public System.Drawing.StringFormat StringFormat(System.Drawing.StringFormat format)
        {
            return new System.Drawing.StringFormat(format);
        }
        /// <summary>
        /// language is a numeric language identifier for text layout, passed through unchanged.
        /// </summary>
        public System.Drawing.StringFormat StringFormat(System.Drawing.StringFormatFlags options, int language)
        {
            return new System.Drawing.StringFormat(options, language);
        }

        /// <summary>
        /// In the library's numbering 0 is World, 1 Display, 2 Pixel, 3 Point, 4 Inch, 5 Document
        /// and 6 Millimeter. The result is used by the Font overloads that take a unit.
        /// </summary>
        public System.Drawing.GraphicsUnit GraphicsUnit(int i)
        {
            return (System.Drawing.GraphicsUnit)i;
        }

        /// <summary>
        /// In the library's numbering 0 is Solid, 1 Dash, 2 Dot, 3 DashDot, 4 DashDotDot and 5
        /// Custom. A script assigns the result to a pen's DashStyle property.
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle DashStyle(int i)
        {
            return (System.Drawing.Drawing2D.DashStyle)i;
        }
    }
}
