/*
 * Draws a one-month calendar grid into a host-supplied Graphics and names Japanese public holidays
 * for each date. The host's txt holds "monthOffset,scale" on its first line: draw parses it, picks
 * the month relative to today, sizes a font to the scaled area, then draws a title with the era
 * year, a weekday header and the day cells coloured through HolidayName. The holiday helpers layer
 * on IsHoliday, which combines fixed dates, Monday-rule dates and the two equinoxes; the
 * substitute and in-between checks look at neighbouring days through it. menu shows frmSetting,
 * writes the chosen offset and scale back into the host form by reflection and saves; left and
 * right shift only the offset.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using System.Globalization;

namespace CFusenPlugin
{
	#region クラスPluginCalendar
	public class PluginCalendar : IFusenPlugin
	{
		/// <summary>
		/// Percentage applied to the drawing width and height; kept across calls, so a txt with no
		/// second field leaves the last parsed value.
		/// </summary>
		private int scale = 100;

		/// <summary>
		/// Indexed by JapaneseCalendar.GetEra minus one, so era 1 maps to the first entry; an era
		/// number above five would index past the end.
		/// </summary>
		private static readonly string[] GENGO = new string[] { "明", "大", "昭", "平", "令" };

		private string strFileMenu;
		private frmSetting fSet;
		private Form fusen;
		/// <summary>
		/// Ordered so that index nMonth + 1 selects the button whose Tag is nMonth (-1 to 4).
		/// </summary>
		private RadioButton[] rb;

		/// <summary>
		/// Month offset from the current month; 0 also turns on the clock line and today's
		/// highlight box in draw.
		/// </summary>
		private int nMonth;
		
		// パネルオブジェクト生成
		private static Panel __tmppanel = new Panel();

		/// <summary>
		/// Returns the March day number from a linear fit; the integer division truncates toward
		/// zero. Example for 2024: 20.8431 + 0.242194 × 44 − 44/4 = 20.8431 + 10.6565 − 11 =
		/// 20.4996, truncated to 20.
		/// </summary>
		public static int CalcHaru(DateTime d)
		{
			int year = d.Year;
			if (year < 1980)
			{
				return (int)Math.Truncate(20.8357 + 0.242194 * (year - 1980) - (year - 1983) / 4);
			}
			else
			{
				return (int)Math.Truncate(20.8431 + 0.242194 * (year - 1980) - (year - 1980) / 4);
			}
		}
		/// <summary>
		/// Same fit for the September day. For 2024: 23.2488 + 10.6565 − 11 = 22.9053, truncated to
		/// 22.
		/// </summary>
		public static int CalcAki(DateTime d)
		{
			int year = d.Year;
			if (year < 1980)
			{
				return (int)Math.Truncate(23.2588 + 0.242194 * (year - 1980) - (year - 1983) / 4);
			}
			else
			{
				return (int)Math.Truncate(23.2488 + 0.242194 * (year - 1980) - (year - 1980) / 4);
			}
		}
		/// <summary>
		/// Monday rules from 2000 or 2003 on: a Monday on day 8–14 is the second Monday of the
		/// month, and a Monday on day 15–21 is the third. Returns an empty string when none match.
		/// </summary>
		public static string IsRandom_holiday(DateTime d)
		{
			int year = d.Year;
			int month = d.Month;
			int day = d.Day;

			// 成人の日
			if (year >= 2000)
			{
				if (month == 1)
				{
					if (d.DayOfWeek == DayOfWeek.Monday)
					{
						if ((day > 7) && (day < 15))
						{
							return "成人の日";
						}
					}
				}
			}
			// 体育の日
			if (year >= 2000)
			{
				if (month == 10)
				{
					if (d.DayOfWeek == DayOfWeek.Monday)
					{
						if ((day > 7) && (day < 15))
						{
							return "体育の日";
						}
					}
				}
			}
			// 海の日
			if (year >= 2003)
			{
				if (month == 7)
				{
					if (d.DayOfWeek == DayOfWeek.Monday)
					{
						if ((day > 14) && (day < 22))
						{
							return "海の日";
						}
					}
				}
			}
			// 敬老の日
			if (year >= 2003)
			{
				if (month == 9)
				{
					if (d.DayOfWeek == DayOfWeek.Monday)
					{
						if ((day > 14) && (day < 22))
						{
							return "敬老の日";
						}
					}
				}
			}

			return "";
		}


		/// <summary>
		/// Checks run top to bottom and the first match wins; the year ranges keep April 29 and
		/// December 23 or February 23 from getting two names. Returns an empty string when no rule
		/// applies.
		/// </summary>
		public static string IsFix_holiday(DateTime d)
		{
			int year = d.Year;
			int month = d.Month;
			int day = d.Day;

			if (month == 1)
			{
				if (day == 1)
				{
					return "元旦";
				}
			}
			// 成人の日
			if (year <= 1999)
			{
				if (month == 1)
				{
					if (day == 15)
					{
						return "成人の日";
					}
				}
			}
			if (month == 2)
			{
				if (day == 11)
				{
					return "建国記念日";
				}
			}
			if (year >= 1989 && year <= 2006)
			{
				if (month == 4)
				{
					if (day == 29)
					{
						return "みどりの日";
					}
				}
			}
			if (year >= 2007)
			{
				if (month == 4)
				{
					if (day == 29)
					{
						return "昭和の日";
					}
				}
			}
			if (month == 5)
			{
				if (day == 3)
				{
					return "憲法記念日";
				}
			}
			if (year >= 2007)
			{
				if (month == 5)
				{
					if (day == 4)
					{
						return "みどりの日";
					}
				}
			}
			if (month == 5)
			{
				if (day == 5)
				{
					return "こどもの日";
				}
			}
			// 海の日
			if (year >= 1996 && year <= 2002)
			{
				if (month == 7)
				{
					if (day == 20)
					{
						return "海の日";
					}
				}
			}
			if (year >= 2016)
			{
				if (month == 8)
				{
					if (day == 11)
					{
						return "山の日";
					}
				}
			}
			// 敬老の日
			if (year <= 2002)
			{
				if (month == 9)
				{
					if (day == 15)
					{
						return "敬老の日";
					}
				}
			}
			// 体育の日
			if (year <= 1999)
			{
				if (month == 10)
				{
					if (day == 10)
					{
						return "体育の日";
					}
				}
			}
			if (month == 11)
			{
				if (day == 3)
				{
					return "文化の日";
				}
			}
			if (month == 11)
			{
				if (day == 23)
				{
					return "勤労感謝の日";
				}
			}
			if (year <= 1988)
			{
				if (month == 4)
				{
					if (day == 29)
					{
						return "天皇誕生日";
					}
				}
			}
			if (year >= 1989 && year <= 2018)
			{
				if (month == 12)
				{
					if (day == 23)
					{
						return "天皇誕生日";
					}
				}
			}
			if (year >= 2020)
			{
				if (month == 2)
				{
					if (day == 23)
					{
						return "天皇誕生日";
					}
				}
			}
			if (year == 2019)
			{
				if (month == 5)
				{
					if (day == 1)
					{
						return "天皇即位の日";
					}
				}
			}
			if (year == 2019)
			{
				if (month == 10)
				{
					if (day == 22)
					{
						return "即位礼正殿の儀";
					}
				}
			}
			return "";
		}


		/// <summary>
		/// A day that is not a holiday itself but sits between two IsHoliday days. Only Tuesday to
		/// Saturday qualify. Example: 2019-04-30 lies between April 29 and the 2019-05-01 entry.
		/// </summary>
		public static string IsFix_sando(DateTime d)
		{
			if (d.DayOfWeek == DayOfWeek.Tuesday
				|| d.DayOfWeek == DayOfWeek.Wednesday
				|| d.DayOfWeek == DayOfWeek.Thursday
				|| d.DayOfWeek == DayOfWeek.Friday
				|| d.DayOfWeek == DayOfWeek.Saturday)
			{
				if (IsHoliday(d.AddDays(-1)) && !IsHoliday(d) && IsHoliday(d.AddDays(+1)))
				{
					return "国民の休日";
				}
			}
			return "";
		}

		/// <summary>
		/// A day counts as substitute only when IsHoliday rejects it and IsHoliday_wF accepts it
		/// through its look-back over the preceding days.
		/// </summary>
		public static string IsFurikae(DateTime d)
		{
			// 振替休日  ： 祝日が日曜日の場合、次の日以降で最初に休みでない日が振替休日
			// 振替休日２： 祝日が水曜日の場合、その日までさかのぼった部分において、３日以上連続で祝日でない日が連続するとき、最初にある祝日でない日振替休日
			// 振替休日３： 祝日が火曜日で休日、その前の月曜日の場合
			// 振替休日４： 祝日が月曜日で休日の場合
			if (!IsHoliday(d) && IsHoliday_wF(d)) return "振替休日";
			return "";
		}


		/// <summary>
		/// Leaves out substitute and in-between days, so IsFix_sando and IsHoliday_wF can call it
		/// on neighbours without recursing into themselves.
		/// </summary>
		public static bool IsHoliday(DateTime d)
		{
			int month = d.Month;
			int day = d.Day;
			//******************************
			// 固定祝日の確認
			if (IsFix_holiday(d) != "") return true;
			//******************************
			// ランダム
			if (IsRandom_holiday(d) != "") return true;
			//******************************
			// 春分の日
			if (month == 3)
			{
				if (CalcHaru(d) == day)
				{
					return true;
				}
			}
			// 秋分の日
			if (month == 9)
			{
				if (CalcAki(d) == day)
				{
					return true;
				}
			}


			return false;
		}

		/// <summary>
		/// Because the weekday is fixed, the look-back reaches Sunday: a Monday qualifies if Sunday
		/// is a holiday, a Tuesday if Sunday and Monday both are, and a Wednesday if Sunday through
		/// Tuesday all are. Thursday to Sunday return false unless they are holidays themselves.
		/// </summary>
		public static bool IsHoliday_wF(DateTime d)
		{
			if (IsHoliday(d)) return true;
			if (d.DayOfWeek == DayOfWeek.Wednesday)
			{
				if (IsHoliday(d.AddDays(-1)))
				{
					if (IsHoliday(d.AddDays(-2)))
					{
						if (IsHoliday(d.AddDays(-3)))
						{
							return true;
						}

					}
				}

			}
			else if (d.DayOfWeek == DayOfWeek.Tuesday)
			{
				if (IsHoliday(d.AddDays(-1)))
				{
					if (IsHoliday(d.AddDays(-2)))
					{
						return true;
					}
				}
			}
			else if (d.DayOfWeek == DayOfWeek.Monday)
			{
				if (IsHoliday(d.AddDays(-1)))
				{
					return true;
				}
			}
			else return false;
			// Reached when a Monday, Tuesday or Wednesday chain breaks early.
			return false;
		}



		/// <summary>
		/// Results reach the caller only through the ref parameters: the weekday character and a
		/// colour (black, red for Sunday, blue for Saturday). The name lookup tries equinox, fixed,
		/// Monday-rule, in-between and substitute in that order, and any non-empty result turns the
		/// colour red.
		/// </summary>
		public static void youbi_holiday_set(DateTime d, ref string str_youbi, string str_holiday, ref Color iro)
		{
			int month = d.Month;
			int day = d.Day;
			iro = Color.Black;
			switch (d.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					str_youbi = "日";
					iro = ColorTranslator.FromHtml("#EC0000");
					break;
				case DayOfWeek.Monday:
					str_youbi = "月";
					break;
				case DayOfWeek.Tuesday:
					str_youbi = "火";
					break;
				case DayOfWeek.Wednesday:
					str_youbi = "水";
					break;
				case DayOfWeek.Thursday:
					str_youbi = "木";
					break;
				case DayOfWeek.Friday:
					str_youbi = "金";
					break;
				case DayOfWeek.Saturday:
					str_youbi = "土";
					iro = ColorTranslator.FromHtml("#0000F2");
					break;
			}

			str_holiday = "";
			// 春分の日
			if (str_holiday == "")
			{
				if (month == 3)
				{
					if (day == CalcHaru(d))
					{
						str_holiday ="春分の日";
					}
				}
			}
			// 秋分の日
			if (str_holiday == "")
			{
				if (month == 9)
				{
					if (day == CalcAki(d))
					{
						str_holiday = "秋分の日";
					}
				}
			}
			//******************************
			// 固定祝日の確認
			if (str_holiday == "")
			{
				str_holiday = IsFix_holiday(d);
			}
			//******************************
			// ハッピーマンデー
			if (str_holiday == "")
			{
				str_holiday = IsRandom_holiday(d);
			}
			//******************************
			// 国民の休日
			if (str_holiday == "")
			{
				str_holiday = IsFix_sando(d);
			}
			//******************************
			// 振替休日  ： 祝日が日曜日の場合、次の日以降で最初に休みでない日が振替休日
			// 振替休日２： 祝日が水曜日の場合、その日までさかのぼった部分において、３日以上連続で祝日でない日が連続するとき、最初にある祝日でない日振替休日
			// 振替休日３： 祝日が火曜日で休日、その前の月曜日の場合
			// 振替休日４： 祝日が月曜日で休日の場合
			if (str_holiday == "")
			{
				str_holiday = IsFurikae(d);
			}
			if (str_holiday != "")
			{
				iro = ColorTranslator.FromHtml("#EC0000");
			}
		}

		/// <summary>
		/// Equinox days return early. Otherwise the four lookups are concatenated, so an empty
		/// result means the date has no holiday of any kind.
		/// </summary>
		public static String HolidayName(DateTime d)
		{
			int month = d.Month;
			int day = d.Day;

			if (month == 3)
			{
				if (CalcHaru(d) == day)
				{
					return "春分の日";
				}
			}
			if (month == 9)
			{
				if (CalcAki(d) == day)
				{
					return "秋分の日";
				}
			}
			return IsRandom_holiday(d) + IsFix_holiday(d) + IsFurikae(d) + IsFix_sando(d);
		}

		/// <summary>
		/// Truncates the measured float width to whole pixels.
		/// </summary>
		public static int TextWidth(Graphics g, Font f, string s)
		{
			SizeF size = g.MeasureString(s, f);
			return (int)size.Width;
		}

		public static int TextHeight(Graphics g, Font f, string s)
		{
			SizeF size = g.MeasureString(s, f);
			return (int)size.Height;
		}

		/// <summary>
		/// Measures s at size 1 and returns how many times it fits in each dimension, taking the
		/// smaller. Example: a 10×2 sample in a 200×30 box gives 20 and 15, so the result is 15.
		/// </summary>
		private int CalcFontSize(Graphics g,int w, int h, string s)
		{
			Font xf = new Font("ＭＳ ゴシック", 1);
			SizeF size = g.MeasureString(s, xf);
			xf.Dispose();
			int w1 = (int)(w / size.Width);
			int h1 = (int)(h / size.Height);
			if (w1 < h1)
			{
				return w1;
			}
			else
			{
				return h1;
			}
		}


		//---------------------------------描画
		private delegate void dgtDraw(Graphics g, Font f, Color c, int n, int w, int h,int fw, ref string txt);

/// <summary>
/// Relies on nMonth and scale being parsed here on every call before any layout, because every
/// position below derives from the font sized from them.
/// </summary>
public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fmWidth, string fusenname, ref string txt)
		{
			string[] style = { "\n" };
			// Strips carriage returns so CRLF and LF text split the same way. Split always returns
			// at least one element.
			string[] data = txt.Replace("\r", "").Split(style, StringSplitOptions.None);
			style[0] = ",";
			string[] fld = { "" };
			if (data.Count() > 0)
			{
				fld = data[0].Split(style, StringSplitOptions.None);
			}
			if (fld.Count() > 1)
			{
				// TryParse sets the out value to 0 on failure, so the default is restored
				// explicitly.
				if (!int.TryParse(fld[1], out scale))
				{
					scale = 100;
				}
			}

			if (fld.Count() > 0)
			{
				if (!int.TryParse(fld[0], out nMonth))
				{
					nMonth = 0;
				}
			}

			string[] youbi = { "", "日", "月", "火", "水", "木", "金", "土" };

			Font fn = null;

			int x;

			// カレンダーの横幅からカレンダーのフォントサイズを求める
			x = CalcFontSize(g, (w*scale/100), h * scale / 900, "99月9999年(平99年)");
			// The sample title must fit the scaled width and one ninth of the scaled height, which
			// leaves room for nine rows: title, clock, header and up to six weeks. Example: w=300,
			// h=450, scale 100 gives a 300×50 box.
			fn = new Font(f.FontFamily, x, f.Style);

			// 日付オブジェクト生成とイニシャライズ
			DateTime d;
			// The offset is applied to the current date and time. day below is used only for
			// today's box, which is drawn only when the offset is 0.
			d = DateTime.Now.AddMonths(nMonth);
			// タイトル書き込み
			int year = d.Year;
			int month = d.Month;
			int day = d.Day;

			DateTime d1 = new DateTime(year, month, 1);
			// Last day of the month. For February 2024: February 1, plus one month gives March 1,
			// minus one day gives February 29, so day2 = 29.
			DateTime d2 = d1.AddMonths(1).AddDays(-1);
			int day2 = d2.Day;


			DateTime d3;

			Color iro;
			iro = c;

			Color iro2;
			iro2 = c;

			Color iro_holiday;
			iro_holiday = Color.FromArgb(241, 5, 5);

			Color iro_doyou;
			iro_doyou = Color.FromArgb(2, 211, 2);

			Color iro_today;
			iro_today = Color.FromArgb(6, 201, 189);

			string s;


			int h1;
			int w1, w2;

			// 一行当たりの高さ
			h1 = TextHeight(g, fn, "999");
			// 日付の幅
			w1 = TextWidth(g, fn, "99999") / 2;

			// 左空白
			int l1 = TextWidth(g, fn, "99999");


			// 東アジア（世界）向け
			//   ランタイムが、西暦 1867 年 9 月 8 日で始まる次の年号をサポートしています。
			//            明治
			//            大正
			//            昭和
			//            平成
			//            令和
			// 和暦情報オブジェクト生成
			JapaneseCalendar jcal = new JapaneseCalendar();
			// 日本語 (日本) 向けのカルチャ情報を生成
			CultureInfo ci = new CultureInfo("ja-JP", false);
			// 和暦を使用するようにカルチャ情報のカレンダ情報を変更
			ci.DateTimeFormat.Calendar = jcal;

			// For a date in the current era, GetEra returns 5, which selects the last prefix.
			string str = GENGO[jcal.GetEra(d) - 1];
			// For a date in May 2024 this gives "5月2024年(令06年)"; "yy" under the Japanese calendar
			// formats the era year with two digits.
			s = d.ToString("M月yyyy年") + string.Format("({0}{1}年)", str, d.ToString("yy", ci));

			Brush blh;
			blh = new SolidBrush(iro);
			g.DrawString(s, fn, blh, (w - TextWidth(g, fn, s)) / 2, 1);

			if (nMonth == 0)
			{
				// 日時を書き込む
				s = d.ToString("HH:mm");
				// Centres a field the width of five digits on the second row.
				g.DrawString(s, fn, blh, (w - l1) / 2, h1);
			}

			// Centres seven columns, each half the width of "99999".
			int lft_ofs = (w - (w1 * 7)) / 2;
			int top_ofs = h1 + h1;
			// Index 0 of youbi is a placeholder, so i runs 1 to 7 and column i-1 puts Sunday
			// first, matching the DayOfWeek values used for the day cells.
			for (int i = 1; i < 8; i++)
			{
				Color iro3;
				iro3 = iro2;
				if (i == 1)
				{
					iro3 = iro_holiday;
				}
				if (i == 7)
				{
					iro3 = iro_doyou;
				}

				x = (i - 1) * w1;
				blh.Dispose();
				blh = new SolidBrush(iro3);
				// 曜日を書き込む
				g.DrawString(youbi[i], fn, blh, lft_ofs + x, top_ofs);
			}

			top_ofs = top_ofs + h1;


			// 1日から月末まで繰り返し
			for (int i = 1; i <= day2; i++)
			{

				Color iro3;
				iro3 = iro2;

				// 日付情報
				d3 = new DateTime(year, month, i);
				string str_day;
				str_day = HolidayName(d3);
				//*************************
				if (d3.DayOfWeek == DayOfWeek.Sunday || (str_day != ""))
				{
					iro3 = iro_holiday;
				}
				else if (d3.DayOfWeek == DayOfWeek.Saturday)
				{
					iro3 = iro_doyou;
				}

				// The column is the DayOfWeek value (Sunday = 0), and the row advances after each
				// Saturday. Example: if the 1st is a Wednesday it sits in column 3, and the 5th, a
				// Sunday, starts row two.
				x = ((int)d3.DayOfWeek) * w1;

				blh.Dispose();
				blh = new SolidBrush(iro3);
				// 日にちを書き込む
				g.DrawString(i.ToString().PadLeft(2), fn, blh, lft_ofs + x, top_ofs);

				if (sts == FormWindowState.Maximized)
				{
					// Holiday names use the host font, not the fitted one, and are only drawn when
					// maximized, lifted by a third of their height.
					g.DrawString(str_day, f, blh, lft_ofs+x, top_ofs - TextHeight(g, f, str_day) / 3);
				}

				if (nMonth == 0)
				{
					// Today's yellow box appears only when viewing the current month; it follows
					// the same upward shift as the holiday name.
					if (i == day)
					{
						Pen pen = new Pen(Color.Yellow);
						Rectangle r = new Rectangle(lft_ofs + x, top_ofs, w1, h1);
						if (sts == FormWindowState.Maximized)
						{
							r.Y = r.Y - TextHeight(g, f, str_day) / 3;
						}
						g.DrawRectangle(pen, r);
						pen.Dispose();
					}
				}
				if (d3.DayOfWeek == DayOfWeek.Saturday)
				{
					top_ofs = top_ofs + h1;
				}

			}
			blh.Dispose();
			if (fn != null)
			{
				fn.Dispose();
			}
		}


		/// <summary>
		/// The host control's parent must be a Form; menu later sets its txt property and calls its
		/// save method by reflection. The radio buttons are listed in Tag order -1 to 4.
		/// </summary>
		public void Initialize(Control c, string txt)
		{
			fSet = new frmSetting();
			fusen = (Form)c.Parent;
			rb = new RadioButton[]
			{
				fSet.radioButton1,
				fSet.radioButton2,
				fSet.radioButton3,
				fSet.radioButton4,
				fSet.radioButton5,
				fSet.radioButton6
			};
		}

		public void Dispose()
		{
		}


		/// <summary>
		/// Moves the shown month back by one and keeps the scale after the comma; a non-numeric
		/// offset counts as 0 and becomes -1.
		/// </summary>
		public void left(ref string txt)
		{
			int i;
			int k = txt.IndexOf(',');
			int.TryParse(k < 0 ? txt : txt.Substring(0, k), out i);
			i--;
			txt = i.ToString() + (k < 0 ? "" : txt.Substring(k));
		}

		/// <summary>
		/// Moves the shown month forward by one and keeps the scale after the comma; a non-numeric
		/// offset counts as 0 and becomes 1.
		/// </summary>
		public void right(ref string txt)
		{
			int i;
			int k = txt.IndexOf(',');
			int.TryParse(k < 0 ? txt : txt.Substring(0, k), out i);
			i++;
			txt = i.ToString() + (k < 0 ? "" : txt.Substring(k));
		}



		//---------------------------------プロパティ

		public string PluginName
		{
			get
			{
				return "(カレンダー)";
			}
		}

		public int id
		{
			get
			{
				return 20;
			}
		}

		public int Interval
		{
			get
			{
				return 1000;
			}
		}

		public string template
		{
			get
			{
				return "557952180135014100512800FFFF80000001001800000386CC4F0009ＭＳ Ｐゴシック";
			}
		}

		public string menuname
		{
			get
			{
				return "カレンダーの設定";
			}
		}

		public UseWindowHandleType nUseWindowHandle
		{
			get
			{
				return UseWindowHandleType.None;
			}
		}
		public bool bVisibleLinkButton
		{
			get
			{
				return true;
			}
		}

		public bool bVisibleControl
		{
			get
			{
				return true;
			}
		}
		public bool bEnableControl
		{
			get
			{
				return false;
			}
		}

		public bool bVisibleEdit
		{
			get
			{
				return false;
			}
		}

		public bool bEnableEdit
		{
			get
			{
				return false;
			}
		}

		public ScrollBars scrollbars
		{
			get
			{
				return ScrollBars.None;
			}
		}

		//***********************************************

		//---------------------------------メソッド
		public void menu(string fusenname, string txt)
		{

			// Re-parses txt like draw, but first resets both values, so a missing field here means
			// offset 0 and scale 100.
			strFileMenu = fusenname;
			nMonth = 0;
			scale = 100;
			string[] style = { "\n" };
			string[] data = txt.Replace("\r", "").Split(style, StringSplitOptions.None);
			style[0] = ",";
			string[] fld = { "" };
			if (data.Count() > 0)
			{
				fld = data[0].Split(style, StringSplitOptions.None);
			}
			if (fld.Count() > 1)
			{
				if (!int.TryParse(fld[1], out scale))
				{
					scale = 100;
				}
			}
			if (fld.Count() > 0)
			{
				if (!int.TryParse(fld[0], out nMonth))
				{
					nMonth = 0;
				}
			}
			// Offsets outside -1 to 4 leave no button preselected. Example: 2 selects rb[3], whose
			// Tag is "2".
			if ((-1 <= nMonth) && (nMonth <= 4))
			{
				rb[nMonth + 1].Checked = true;
			}
			// The track bar accepts only 50 to 150, so a stored scale outside that range makes
			// this assignment throw.
			fSet.trackBar1.Value = scale;
			fSet.ShowDialog();
			// Takes the first checked button's Tag. If none is checked, nMonth keeps the parsed
			// value.
			foreach (RadioButton b in rb)
			{
				if (b.Checked)
				{
					try
					{
						nMonth = int.Parse((string)b.Tag);
					}
					catch
					{
						nMonth = 0;
					}
					break;
				}
			}
			txt = nMonth.ToString() + "," + fSet.trackBar1.Value.ToString();
			{
				Type tp = fusen.GetType(); 
				// Resolved at runtime, so the host form needs a settable txt property and a
				// parameterless SaveFusenFile method.
				tp.InvokeMember("txt", BindingFlags.SetProperty, null, fusen, new object[] { txt });
				tp.GetMethod("SaveFusenFile").Invoke(fusen, null);
			}
		}



		/// <summary>
		/// Returns a fresh instance with default state; Initialize must be called on it before menu
		/// is used.
		/// </summary>
		public IFusenPlugin Clone()
		{
			return new PluginCalendar();
		}
	}
	#endregion

}
