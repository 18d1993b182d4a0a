/*
 * Draws a digital or analog clock onto a host note's control and edits the clock's settings. The
 * host calls draw with a settings line, and draw caches the size, font and colour and picks a
 * drawing delegate. It then starts a 100 ms timer, which runs on the form's thread and rebuilds a
 * bitmap whenever the minute-second text changes. It fills that bitmap with the form's back
 * colour, renders through the delegate and copies it onto the control. menu loads the same
 * settings into a modal dialog, writes the choices back as a comma-separated line to the host
 * form's txt property and saves it.
 */
using CFusenPlugin;
using System;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace CFusenPlugin
{
	public class PluginClock : IFusenPlugin
	{
		#region "CONFIG"
		/// <summary>
		/// Signature shared by draw_digital and draw_analog so procdraw can hold either one;
		/// mkbigbmp always passes 0 for fw.
		/// </summary>
		private delegate void dgtDraw(
				Graphics g,
				Font f,
				Color c,
				int w, int h, int fw);

		private System.Timers.Timer SystemTimer;
		/// <summary>
		/// Inputs cached by draw and read by mkbigbmp on each timer tick.
		/// </summary>
		int savew, saveh;
		string savetxt = "";
		Font savefont;
		Color savec = Color.Black;
		/// <summary>
		/// Last rendered frame; mkbigbmp disposes it and replaces it.
		/// </summary>
		volatile Bitmap bigbmp = null;
		private dgtDraw procdraw = null;
		/// <summary>
		/// Holds the last rendered "mmss" value. Comparing against it lets the 100 ms timer redraw
		/// only about once per second.
		/// </summary>
		string savetime = "";

		/// <summary>
		/// Percentage applied to the drawing area; 100 means the full control size.
		/// </summary>
		int scale = 100;

		#endregion

		//メニューが実行されたファイル
		string strFileMenu;
		CFusenPlugin.frmSetting fSet;
		Form fusen;
		Control user;

		System.Windows.Forms.RadioButton[] rb;
		/// <summary>
		/// The control's parent must be a Form, or the cast throws.
		/// </summary>
		public void Initialize(Control c, string txt)
		{
			fSet = new frmSetting();

			
			fusen = (Form)c.Parent;
			user = c;
			//タイマーが実行するイベント
			SystemTimer = new System.Timers.Timer();
			SystemTimer.Interval = 100;
			// Raises Elapsed on the form's UI thread, so TimerEvent may draw on the control
			// directly.
			SystemTimer.SynchronizingObject = fusen;
			SystemTimer.Elapsed += new ElapsedEventHandler(TimerEvent);
			SystemTimer.AutoReset = true;

			// menu checks a button by position with rb[nHandColor], so this order must match the
			// HandColors indexes.
			rb = new System.Windows.Forms.RadioButton[] {
				fSet.radioButton1,
				fSet.radioButton2,
				fSet.radioButton3,
				fSet.radioButton4,
				fSet.radioButton5,
				fSet.radioButton6,
				fSet.radioButton7,
				fSet.radioButton8,
				fSet.radioButton9,
				fSet.radioButton10,
				fSet.radioButton11,
				fSet.radioButton12};

			//ダブルバッファを有効にする
			c.GetType().InvokeMember(
		   "DoubleBuffered",
		   BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
		   null,
		   c,
		   new object[] { true });


		}

		//幅を取得(g,ｆｏｎｔ、テキスト)
		public static int TextWidth(Graphics g, Font f, string s)
		{
			return (int)g.MeasureString(s, f).Width;

		}
		//高さを取得(g,ｆｏｎｔ、テキスト)
		public static int TextHeight(Graphics g, Font f, string s)
		{
			return (int)g.MeasureString(s, f).Height;
		}

		/// <summary>
		/// Measures s in a 1-point font and returns how many times larger it can be and still fit
		/// the scaled box. This assumes text size grows linearly with point size.
		/// </summary>
		int CalcFontSize(Graphics g, int w, int h, string s)
		{
			//ベースフォントで計測
			using (Font bf = new Font("ＭＳ ゴシック", 1.0f))
			{
				//倍率を掛けた大きさ
				w = w * scale / 100;
				// For example, w=200 and h=100 at scale 100. If s measures 4 by 1.5, then ws=50
				// and hs=66.
				h = h * scale / 100;
				//計測
				SizeF sz = g.MeasureString(s, bf);
				//比率を返す
				int ws = (int)(w / sz.Width);
				int hs = (int)(h / sz.Height);

				// The smaller ratio is taken so the text fits in both directions; in the example
				// above the result is 50.
				return ws < hs ? ws : hs;
			}
		}



		/// <summary>
		/// Reads only the first line as "type,date,era,time,second,scale,color", for example
		/// "A,1,0,1,1,120,03". All flags are reset to defaults first, so any missing trailing field
		/// keeps its default.
		/// </summary>
		private void getSetting(string txt)
		{
			strType = "D";

			//初期化
			bDate = true;
			bEra = false;
			bTime = true;
			bSecond = false;
			scale = 100;
			nHandColor = 1;
			// Stripping CR lets CRLF text split cleanly. Split always yields at least one element.
			string[] lines = txt.Replace("\r", "").Split('\n');
			string[] vals = new string[] { "" };

			//情報があれば
			if (lines.Count() > 0)
			{
				vals = lines[0].Split(',');
			}


			if (vals.Count() > 6)
			{
				//針の色
				if (!int.TryParse(vals[6], out nHandColor))
				{
					nHandColor = 1;
				}
			}

			if (vals.Count() > 5)
			{
				//倍率
				if (!int.TryParse(vals[5], out scale))
				{
					scale = 100;
				}
			}
			if (vals.Count() > 4)
			{
				// Only the exact text "1" enables seconds; any other value leaves them off.
				if (vals[4] == "1")
				{
					bSecond = true;
				}
			}
			if (vals.Count() > 3)
			{
				// Only the exact text "0" hides the time; any other value keeps it.
				if (vals[3] == "0")
				{
					bTime = false;
				}
			}
			if (vals.Count() > 2)
			{
				if (vals[2] == "1")
				{
					bEra = true;
				}
			}
			if (vals.Count() > 1)
			{
				if (vals[1] == "0")
				{
					bDate = false;
				}
			}
			//Aならアナログ
			if (vals.Count() > 0)
			{
				if (vals[0] == "A")
				{
					strType = "A";
				}

            }
		}
		/// <summary>
		/// If procdraw throws, the new bitmap and its Graphics are disposed and the exception is
		/// rethrown, leaving bigbmp null.
		/// </summary>
		private void mkbigbmp()
		{
			
			if (bigbmp != null)
			{
				bigbmp.Dispose();
			}
			bigbmp = null;

			//前景を描画
			Bitmap newbmp = new Bitmap(savew, saveh);
			Graphics bg = Graphics.FromImage(newbmp);

			Rectangle r = new Rectangle(0, 0, savew, saveh);
			// Painting the form's back colour first means stale hands or digits never show
			// through.
			Brush bk = new SolidBrush(fusen.BackColor);
			bg.FillRectangle(
				bk,
				r);
			bk.Dispose();

			try
			{
				procdraw(bg, savefont, savec, savew, saveh, 0);
			}
			catch
			{
				bg.Dispose();
				newbmp.Dispose();
				throw;
			}

			bg.Flush();
			bg.Dispose();
			bigbmp = newbmp;



		}

		/// <summary>
		/// Does nothing until draw has chosen a delegate.
		/// </summary>
		private void TimerEvent(object sender, EventArgs e)
		{
			if (procdraw == null)
			{
				return;
			}
			//変更がある場合
			try
			{
				// The "mmss" text changes once per second, so that is the rate at which a new
				// frame is built.
				string dt = DateTime.Now.ToString("mmss");
				if (savetime != dt)
				{
					mkbigbmp();
					savetime = dt;
					// Paints outside the Paint event, straight onto the control.
					Graphics g = user.CreateGraphics();
					g.DrawImage(bigbmp, 0, 0);
					g.Dispose();
				}
			}
			catch { }
		}

		/// <summary>
		/// Does not paint with g. It only records the inputs and starts the timer, so the first
		/// frame appears on a later tick.
		/// </summary>
		public void draw(
				IntPtr Handle,
				ref FormWindowState sts,
				
				Graphics g,
				Font f,
				System.Drawing.Color c,
				int n, int w, int h, int fworg,
				string fusenname,
				ref string txt)
		{
			getSetting(txt);

			//変化があれば
			if (txt!=savetxt || savew != w || saveh != h || savec != c || !f.Equals(savefont))
			{
				savetxt = txt;
				savew = w;
				saveh = h;
				savec = c;
				savefont = f;
			}

			// The delegate is chosen again on every call, so a settings change takes effect on the
			// next tick.
			if (strType == "A")
			{
				procdraw = new dgtDraw(draw_analog);
			}
			else
			{
				procdraw = new dgtDraw(draw_digital);

			}
			SystemTimer.Start();
		}

		/// <summary>
		/// Stacks the date, era and time lines from the top, and offset moves down by one
		/// small-font line per line drawn.
		/// </summary>
		public void draw_digital(
				Graphics g,
				Font f,
				Color c,
				int w, int h, int fworg)
		{
			DateTime tn = DateTime.Now;
			Font font = null;
			Font fontTime = null;

			//ベースのフォント倍率
			int fz = 0;
			if (bSecond)
			{
				//秒表示ありなら
				fz = CalcFontSize(g, w, h, "24:00.00");
			}
			else
			{
				fz = CalcFontSize(g, w, h, "24:00");
			}

			FontFamily ff = f.FontFamily;

			// Date and era use half the time font size, with a minimum of 1 point.
			font = new System.Drawing.Font(
				ff,
				Math.Max(fz/2, 1),
				f.Style);

			fontTime = new System.Drawing.Font(
				 ff,
				Math.Max(fz, 1),
				f.Style);



			String str;
			int offset = 0;
			//直接書く
			Brush b = new SolidBrush(c);

			int sec = tn.Second;
			int astr = TextHeight(g, font, "99");
			if (bDate)
			{
				str = tn.ToString("yyyy/MM/dd");
				// Centring on a fixed template keeps the x position steady while the digits
				// change.
				g.DrawString(str, font, b, (w - TextWidth(g, font, "9999/99/99")) / 2, 0);
				offset += astr;
			}

			if (bEra)
			{
				JapaneseCalendar jc = new JapaneseCalendar();
				CultureInfo culInfo = new CultureInfo("ja-JP", false);
				culInfo.DateTimeFormat.Calendar = jc;
				// With JapaneseCalendar, "gg" gives the era name and "yy" the year within that
				// era.
				str = tn.ToString("(ggyy年)", culInfo);
				g.DrawString(str, font, b, (w - TextWidth(g, font, "(平生99年)")) / 2, offset);
				offset += astr;
			}
			if (bTime)
			{
				str = tn.ToString("HH");
				if (bSecond)
				{
					// The time is drawn with a space as separator. On even seconds, "HH:" is drawn
					// again at the same x so a colon fills the gap, making it blink once per
					// second.
					str = tn.ToString("HH mm.ss");

					int xx = (w - TextWidth(g, fontTime, str)) / 2;

					g.DrawString(str, fontTime, b, xx, offset);

					if (0 == sec % 2)
					{
						str = tn.ToString("HH:");

						g.DrawString(str, fontTime, b, xx, offset);

					}

				}
				else
				{
					str = tn.ToString("HH mm");

					int xx = (w - TextWidth(g, fontTime, str)) / 2;

					g.DrawString(str, fontTime, b, xx, offset);

					if (0==sec % 2)
					{
						str = tn.ToString("HH:");

						g.DrawString(str, fontTime, b, xx, offset);
					}

				}
			}

			b.Dispose();

			if (font != null) { font.Dispose(); }
			if (fontTime != null) { fontTime.Dispose(); }

		}


		/// <summary>
		/// Indexed by nHandColor; the twelve entries pair with the twelve radio buttons.
		/// </summary>
		readonly System.Drawing.Color[] HandColors =
		{
			//https://www.colordic.org/w
			Color.FromArgb(224, 224, 224),	//0#E0E0E0	シルバー🌕
			Color.FromArgb(255, 153, 153),	//1#FF9999	サーモンピンク👍
			Color.FromArgb(255, 255, 153),	//2#FFFF99	レモンイエロー👍
			Color.FromArgb(153, 255, 153),	//3#99FF99	明るい草色
			Color.FromArgb(153, 255, 255),	//4#99FFFF	薄い空色
			Color.FromArgb(128, 128, 128),	//5#808080	グレー🌕
			Color.FromArgb(153, 0, 0)		,	//6#990000	茶えんじ🌕
			Color.FromArgb(153, 153, 0)	,	//7#999900	カレーの転用
			Color.FromArgb(0, 153, 102)	,	//8#009966	苔青
			Color.FromArgb(0, 51, 153)	,	//9#003399	深い青
			Color.FromArgb(51, 0, 153)	,	//10#330099	ぶどう色🌕
			Color.FromArgb(16, 16, 16)	,	//11#101010	ほぼ黒🌕
		};

		/// <summary>
		/// Angles are in radians, counter-clockwise from 3 o'clock: 12 o'clock is π/2, 1 o'clock is
		/// π/3, an hour step is 30°, and a minute or second step is 6°.
		/// </summary>
		private static double DegrOf0h = Math.PI / 2;
		private static double DegrOf1h = Math.PI / 3;
		private static double DegrPerHour = Math.PI / 6;
		private static double DegrPerMin = Math.PI / 30;
		private static double DegrPerSec = Math.PI / 30;

		public void draw_analog(
				Graphics g,
				Font f,
				Color c,
				int w, int h, int fworg)
		{
			DateTime tn = DateTime.Now;
			Font font = null;

			// Each numeral may use about a twelfth of the height.
			int fz =CalcFontSize(g, w, h/12, "99");
			FontFamily ff = f.FontFamily;

			font = new System.Drawing.Font(
				ff,
				Math.Max(fz, 1),
				f.Style);



			Pen aPen;
			int x, y;
			int w2 = w * scale/100;
			int h2= h * scale/100;
			// Uses the smaller scaled side so the dial stays round.
			if (w2 < h2) { h2 = w2; } else { w2 = h2; }
			// Radii are percentages of half the side. For example, w2=200 gives seconds 80,
			// minutes 70, hours 60 and numerals 80.
			int rmsec = w2 / 2* 80 / 100;
			int rmin = w2 / 2 * 70/100;
			int rhour = w2 / 2 * 60 / 100;
			int rdigit = w2 / 2 * 80 / 100;
			int sx, sy, mx, my, hx, hy;

			Brush b = new SolidBrush(c);

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Starts at 1 o'clock and moves clockwise by subtracting π/6 each step.
			double rdegree = DegrOf1h;
			for (int i = 1; i <= 12; i++)
			{
				string Number = i.ToString("D");
				x = w / 2 + (int)(Math.Cos(rdegree) * rdigit);
				// Subtracted because screen y grows downward.
				y = h / 2 - (int)(Math.Sin(rdegree) * rdigit);
				SizeF size = g.MeasureString(Number, font);
				g.DrawString(Number,font, b, x - size.Width / 2, y - size.Height / 2);



				rdegree -= DegrPerHour;
			}

			double rdegree_sec = tn.Second;
			double rdegree_min = tn.Minute + rdegree_sec / 60d;
			// Fractions make the hands move smoothly. At 15:30:00 the hour value is 15.5, giving
			// π/2 − 15.5·π/6, which lands halfway between 3 and 4 after wrapping.
			double rdegree_hour = tn.Hour + rdegree_min / 60d;
			double s = DegrOf0h - DegrPerSec * rdegree_sec;
			double m = DegrOf0h - DegrPerMin * rdegree_min;
			double hh = DegrOf0h - DegrPerHour * rdegree_hour;
			sx = w / 2 + (int)(Math.Cos(s) * rmsec);
			sy = h / 2 - (int)(Math.Sin(s) * rmsec);
			mx = w / 2 + (int)(Math.Cos(m) * rmin);
			my = h / 2 - (int)(Math.Sin(m) * rmin);
			hx = w / 2 + (int)(Math.Cos(hh) * rhour);
			hy = h / 2 - (int)(Math.Sin(hh) * rhour);
			aPen = new Pen(
				HandColors[nHandColor],
				1);
			g.DrawLine(aPen, w / 2, h / 2, sx, sy);

			// One pen is reused, widening from 1 to 3 for the second, minute and hour hands.
			aPen.Width = 2;
			g.DrawLine(aPen, w / 2, h / 2, mx, my);

			aPen.Width = 3;
			g.DrawLine(aPen, w / 2, h / 2, hx, hy);


			b.Dispose();
			aPen.Dispose();

			if (font != null) { font.Dispose(); }

		}
		/// <summary>
		/// Stops the timer before disposing it, so no tick runs against a disposed dialog.
		/// </summary>
		public void Dispose()
		{
			SystemTimer.Stop();
			SystemTimer.Dispose();
			fSet.Dispose();
		}

		public void left(ref string txt)
		{
		}

		public void right(ref string txt)
		{
		}
		public string PluginName
		{
			get { return "(時計:デジタル/アナログ)"; }
		}
		public int id
		{
			get { return 21; }//プラグインナンバー
		}
		public int Interval
		{
			get
			{
				return 0;
			}
		}
		public string template
		{
			get
			{
				return "59855001020901145353538080C00040800100E010000386CC4F0018ＭＳ ゴシック";
			}
		}
		public string menuname
		{
			get
			{
				return "時計の設定";
			}
		}


		public UseWindowHandleType nUseWindowHandle
		{
			get { return UseWindowHandleType.None; }
		}
		public bool bVisibleLinkButton
		{
			get { return true; }
		}

		public bool bVisibleControl
		{
			get { return true; }
		}
		public bool bEnableControl
		{
			get { return false; }
		}
		public bool bVisibleEdit
		{
			get { return false; }
		}
		public bool bEnableEdit
		{
			get { return false; }
		}
		public ScrollBars scrollbars
		{
			get
			{
				return ScrollBars.None;
			}
		}
		private string strType;
		private int nHandColor;
		private bool bDate;
		private bool bEra;
		private bool bTime;
		private bool bSecond;
		/// <summary>
		/// Runs modally. It loads the current settings into the dialog, waits, then rebuilds the
		/// settings line and saves it to the host.
		/// </summary>
		public void menu(string fusenname, string txt)
		{
			//呼び出し元
			strFileMenu = fusenname;

			getSetting(txt);

			//アナログなら
			if (strType == "A")
			{
				fSet.rAnalog.Checked = true;
			}
			else
			{
				fSet.rDigital.Checked = true;
			}
			fSet.checkBox1.Checked = bDate;
			fSet.checkBox2.Checked = bEra;
			fSet.checkBox3.Checked = bTime;
			fSet.checkBox4.Checked = bSecond;

			// The scale must lie within the trackbar's Minimum..Maximum range, or WinForms throws.
			fSet.trackBar1.Value = scale;

			//ペンの色
			rb[nHandColor].Checked = true;

			// The dialog result is not checked, so the controls' values are written back however
			// the dialog closes.
			fSet.ShowDialog();

			//アナログなら
			string s = "";
			if (fSet.rAnalog.Checked)
			{
				s += "A,";
				procdraw = new dgtDraw(draw_analog);
			}
			else
			{
				s += "D,";
				procdraw = new dgtDraw(draw_digital);
			}


			s += fSet.checkBox1.Checked ? "1," : "0,";
			s += fSet.checkBox2.Checked ? "1," : "0,";
			s += fSet.checkBox3.Checked ? "1," : "0,";
			s += fSet.checkBox4.Checked ? "1," : "0,";

			// Pads to three digits, so 80 becomes "080".
			s += fSet.trackBar1.Value.ToString("000")+",";


			//ペンの色
			nHandColor = 0;
			foreach (var r in rb)
			{
				if (r.Checked)
				{
					try
					{
						// A Tag that is missing or not a number falls back to colour 0.
						nHandColor = int.Parse((string)r.Tag);
					}
					catch
					{
						nHandColor = 0;
					}
					//for終了
					break;
				}
			}
			if (HandColors.Count() < nHandColor)
			{
				nHandColor = 0;
			}

			// Pads to two digits, so 3 becomes "03" and the finished line reads like
			// "A,1,0,1,1,120,03".
			s += nHandColor.ToString("00");

			//フォームのtxtにセット
			var tp = fusen.GetType();
			// Sets the host form's txt property by name through reflection.
			tp.InvokeMember(
				"txt",
				BindingFlags.SetProperty,
				null,
				fusen,
				new object[] { s });

			//保存
			tp.GetMethod("SaveFusenFile").Invoke(fusen, null);

			//再描画
			fusen.Invalidate();
		}

		/// <summary>
		/// Returns a new, unconfigured instance, which needs Initialize before draw.
		/// </summary>
		public IFusenPlugin Clone()
		{
			return new PluginClock();
		}


	}


}
