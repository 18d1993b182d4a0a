/*
 * Holds the look, position, font, timing and alert settings of a note, and turns them to and from
 * a fixed-width text record. Assign(string) parses that record with a regex of fixed-width groups,
 * and ToString writes the same layout back, so the field widths and order in the two must stay in
 * step. Font sizes go through a static table, shared by all instances, that maps whole saved sizes
 * 1–20 to point sizes matching the screen DPI. The table is filled once by the default
 * constructor, which every other constructor calls first. A small ColorDialog subclass opens
 * preset with a starting color and custom colors.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CFusen
{
    #region CFusenAttr Class

    //Style of Note
    public class CFusenAttr
    {
        /// <summary>
        /// Can be negative in memory; the text record stores it with 5000 added so it fits a
        /// four-digit unsigned field, e.g. -120 is written as 4880.
        /// </summary>
        public int x { set; get; }

        public int y { set; get; }

        public int w { set; get; }

        public int h { set; get; }

        public Color bkColor { set; get; }

        public Color AColor { set; get; }

        public Font AFont { set; get; }

        public Color fmColor { set; get; }

        public DashStyle fmStyle { set; get; }

        public int fmWidth { set; get; }

        public bool bTopFlag { set; get; }

        public int nTemp { set; get; }

        public int nCal { set; get; }

        public int Charset { set; get; }

        public bool bAlert { set; get; }

        public DateTime tDoTime { set; get; }

        public int linkPos { set; get; }

        public int Opacity { set; get; }

        public int rev2 { set; get; }

        private void CalcFontSize()
        {
            // A first entry above zero means the shared table is already filled, so later
            // instances skip the loop.
            if (fRealFontSize[0] > 0.0) return;

            const int pointsPerInch = 72;
            for(var i=0;i<fRealFontSize.Length;i++)
            {
                var n = i + 1;
                var lower = (int)(n*__Config.DpiX);
                var upper = lower + pointsPerInch;
                // Integer division rounds the pixel count down to a multiple of 72. With DpiX 96
                // and n = 1: lower = 96 becomes 72, giving 0.75pt; upper = 168 becomes 144, giving
                // 1.5pt. 0.75 is nearer to 1, so it is chosen.
                float lowerpt = lower / pointsPerInch * pointsPerInch / __Config.DpiX;
                upper = upper / pointsPerInch * pointsPerInch;
                var upperpt = upper / __Config.DpiX;
                float result;
                // Chooses whichever candidate is nearer to the whole size n; on a tie the upper
                // one wins, because the comparison is strict.
                if (n - lowerpt < upperpt - n)
                    result = lowerpt;
                else
                    result = upperpt;
                fRealFontSize[i] = result;
            }
        }
        public CFusenAttr()
        {
            // Must come before Assign, because parsing the default record turns the saved font
            // size into a point size through this table.
            CalcFontSize();
            Assign(CFusenDefs.DEFAULTATTR);
        }

        //Constructor
        public CFusenAttr(string strAttr): this()
        {
            if (strAttr != null) Assign(strAttr);
        }

        public CFusenAttr(Font f): this()
        {
            if (f != null)
                AFont = f;
        }

        public CFusenAttr(CFusenAttr pa): this()
        {
            if (pa != null) Assign(pa);
        }

        //###############################################################################
        //### Original Procedure ########################################################
        //###############################################################################
        static readonly float[] fRealFontSize = new float[20];
        //Target fontsize from Original fontsize
        public float RealFontSize(float SaveSize)
        {
            if (SaveSize < 1) return 0;
            if (SaveSize > fRealFontSize.Length) return SaveSize;
            return fRealFontSize[(int)SaveSize - 1];
        }

        //Original fontsize from Target fontsize
        public int SaveFontSize(float RealSize)
        {
            for (var i = 5; i < 20; i++)
            {
                if (RealSize <= fRealFontSize[i]) return i + 1;
            }
            return (int)RealSize;
        }

        //Assign
        public void Assign(CFusenAttr pa)
        {
            x = pa.x;
            y = pa.y;
            w = pa.w;
            h = pa.h;
            bkColor = pa.bkColor;
            if (pa.AFont != null)
            {
                // The Font is cloned so each attribute owns its own Font object. AColor is copied
                // only together with a font.
                AFont = (Font)pa.AFont.Clone();
                AColor = pa.AColor;
            }
            fmColor = pa.fmColor;
            fmStyle = pa.fmStyle;
            fmWidth = pa.fmWidth;
            bTopFlag = pa.bTopFlag;
            nTemp = pa.nTemp;
            nCal = pa.nCal;
            Charset = pa.Charset;
            tDoTime = pa.tDoTime;
            // A due time already in the past always clears the alert, whatever the source says.
            bAlert = ((tDoTime < DateTime.Now) ? false : pa.bAlert);
            linkPos = pa.linkPos;
            Opacity = pa.Opacity;
            // rev2 is always reset to 0 rather than copied.
            rev2 = 0;
        }

        //Convert Decimal String to Int
        public int ConvertDecToInt(string strDec)
        {
            int val = 0;
            // On a failed parse TryParse sets val to 0, so empty or non-numeric text yields 0.
            int.TryParse(strDec, out val);
            return val;
        }
        //In Hex.
        public int ConvertHexToInt(string strHex)
        {
            int val = 0;
            // Accepts bare hex digits such as "FF" (255); a "0x" prefix fails and yields 0.
            int.TryParse(strHex, System.Globalization.NumberStyles.HexNumber, null, out val);
            return val;
        }
        //Number to Char
        char nCal2Char(int id)
        {
            // Maps 0–9 to '0'–'9'. Larger values give the characters that follow '9', e.g. 10
            // gives ':'; Char2nCal reverses this.
            return (char)(id + '0');
        }
        //Char to Number
        int Char2nCal(char c)
        {
            return c - '0';
        }
        //Read Style
        public void Assign(string src)
        {
            const string strPFormat = @"(.{4})(.{4})(.{4})(.{4})(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})(.)(.)(.)(.)(.)(..)(.)(.)(.)(.)(.{8})(.)(..)(.*)";
            var match = Regex.Match(src, strPFormat);
            // A string too short to fill every fixed-width group fails to match, and then every
            // field keeps its previous value.
            if (!match.Success || match.Groups.Count<27) return;

            //Position & size
            x = ConvertDecToInt(match.Groups[1].ToString()) - 5000;
            y = ConvertDecToInt(match.Groups[2].ToString()) - 5000;
            w = ConvertDecToInt(match.Groups[3].ToString());
            h = ConvertDecToInt(match.Groups[4].ToString());
            //Background color
            int r = ConvertHexToInt(match.Groups[5].ToString());
            int g = ConvertHexToInt(match.Groups[6].ToString());
            int b = ConvertHexToInt(match.Groups[7].ToString());
            bkColor = Color.FromArgb(r, g, b);
            //Alpha color
            r = ConvertHexToInt(match.Groups[8].ToString());
            g = ConvertHexToInt(match.Groups[9].ToString());
            b = ConvertHexToInt(match.Groups[10].ToString());
            AColor = Color.FromArgb(r, g, b);
            //Frame color
            r = ConvertHexToInt(match.Groups[11].ToString());
            g = ConvertHexToInt(match.Groups[12].ToString());
            b = ConvertHexToInt(match.Groups[13].ToString());
            fmColor = Color.FromArgb(r, g, b);
            //Frame style,width
            fmStyle = (DashStyle)ConvertDecToInt(match.Groups[14].ToString());
            fmWidth = ConvertDecToInt(match.Groups[15].ToString());
            //TopFlag(1/0)
            bTopFlag = match.Groups[16].ToString() == "1";
            //nTemp
            nTemp = ConvertHexToInt(match.Groups[17].ToString());
            //nCal
            nCal = Char2nCal(match.Groups[18].ToString()[0]);
            //CharcterSet
            Charset = ConvertHexToInt(match.Groups[19].ToString());
            //linkPos,bAlert,tDoTime
            linkPos = ConvertDecToInt(match.Groups[21].ToString());
            //Opacity
            Opacity = Char2nCal(match.Groups[22].ToString()[0]);

            // tDoTime must be set before bAlert, since an alert whose time has already passed is
            // stored as off.
            tDoTime = __Util.FromBiasDate(ConvertHexToInt(match.Groups[24].ToString()));
            bAlert = tDoTime < DateTime.Now ? false : match.Groups[20].ToString() == "1";
            var fstyle = (FontStyle)ConvertHexToInt(match.Groups[25].ToString());
            float fsizeSaved;
            var fsizesval = ConvertDecToInt(match.Groups[26].ToString());
            // Saved sizes below 9, including an unparsable "0", are raised to 9 before the table
            // lookup.
            fsizeSaved = fsizesval > 9 ? fsizesval : 9;
            // The last group takes all remaining text, so the font name may be any length.
            string fname = match.Groups[27].ToString();
            AFont = new Font(fname, RealFontSize(fsizeSaved), fstyle);
        }

        //Change to String and Save Style
        public override string ToString()
        {
            // Each placeholder must produce exactly the width of the matching regex group; a value
            // that runs longer, such as w above 9999, shifts every later field when the record is
            // parsed back.
            const string strPFormat = "{0:D4}{1:D4}{2:D4}{3:D4}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}{12:X2}{13:D1}{14:D1}{15:D1}{16:X1}{17:C1}{18:X2}{19:D1}{20:D1}{21:D1}{22:D1}{23:X8}{24:X1}{25:D2}{26}";
            int tp = bTopFlag ? 1 : 0;
            int at = bAlert ? 1 : 0;
            // Placeholder 22 writes rev2, and placeholder 25 writes the font size converted back
            // to its saved form.
            string str = String.Format(strPFormat,
                                        x + 5000, y + 5000,
                                        w, h,
                                        bkColor.R, bkColor.G, bkColor.B,
                                        AColor.R, AColor.G, AColor.B,
                                        fmColor.R, fmColor.G, fmColor.B, (int)fmStyle, fmWidth,
                                        tp, nTemp, nCal2Char(nCal), Charset,
                                        at, linkPos, nCal2Char(Opacity), rev2,
                                        __Util.ToBiasDate(tDoTime),
                                        (int)(AFont.Style), SaveFontSize(AFont.Size), AFont.Name
                                        );
            return str;
        }
    }
    #endregion

    #region MyColorDialog Class
    //This class is for setting custom colors to "CustomColors".
    class MyColorDialog:ColorDialog
    {
        /// <summary>
        /// Opens with firstColor selected and the full custom-color panel allowed; the Colors array
        /// becomes the custom color list.
        /// </summary>
        public MyColorDialog(Color firstColor, int[] Colors)
        {
            Color = firstColor;
            AllowFullOpen = true;
            SolidColorOnly = false;
            CustomColors = Colors;
        }
    }
    #endregion
}
