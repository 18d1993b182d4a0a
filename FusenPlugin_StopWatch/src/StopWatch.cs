/*
 * Runs a stopwatch inside a sticky-note host. Initialize puts start/stop and reset buttons on the
 * note's parent control and starts a 10 ms timer. Each host call to draw caches the size, colour,
 * font and frame width, and repaints the time when the stopwatch is stopped. While it runs,
 * TimerEvent repaints with those cached values. Initialize must run first, because it creates
 * every field that draw, the timer, the handlers and Dispose use.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CFusenPlugin;

namespace FusenPlugin_StopWatch
{
	/// <summary>
	/// ストップウォッチ
	/// </summary>
	public class StopWatch : IFusenPlugin
	{
		private Control fusen;				//付箋コントロールのハンドル
		private Control user;				//Userコントロールのハンドル

		private System.Timers.Timer SystemTimer;	//システムタイマー
		private System.Diagnostics.Stopwatch sw;	//ストップウォッチ

		private int savew = 0;
		private int saveh = 0;
		private Color savec = Color.Black;
		private Font savefont = null;
		private int savefw = 1;

   		private System.Windows.Forms.Button btnStartStop;	//start/stop ボタン
   		private System.Windows.Forms.Button btnReset;		//ストップウォッチのリセットボタン
		
		/// <summary>プラグインのID</summary>
		public int id { get { return 107; } }
		/// <summary>プラグインの名称</summary>
		public string PluginName { get { return "サンプルプラグイン(ストップウォッチ)"; } }
		
		public void Initialize(Control c, string txt)
		{
			// The buttons and all painting go on the parent of the passed control, not on the
			// control itself.
			this.fusen = c.Parent;
			this.user = c;

			//start/stop ボタン
			this.btnStartStop = new Button();
			// The 25-pixel-high button sits 5 pixels above the bottom edge. For a height of 200, y
			// is 170.
			this.btnStartStop.Location = new Point(10, fusen.Height - 30);
			this.btnStartStop.Name = "buttonStartStop";
			this.btnStartStop.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnStartStop.Size = new Size(70,25);
			this.btnStartStop.Text = "開始";
			this.btnStartStop.ForeColor = System.Drawing.Color.Black;
			this.btnStartStop.Click += new System.EventHandler(this.ButtonStartStop_Click);
			this.fusen.Controls.Add(this.btnStartStop);

			//reset ボタン
			this.btnReset = new Button();
			this.btnReset.Location = new Point(100, fusen.Height - 30);
			this.btnReset.Name = "buttonReset";
			this.btnReset.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnReset.Size = new Size(70,25);
			this.btnReset.Text = "リセット";
			this.btnReset.ForeColor = System.Drawing.Color.Black;
			this.btnReset.Click += new System.EventHandler(this.ButtonReset_Click);
			this.fusen.Controls.Add(this.btnReset);

			//timer
			this.SystemTimer = new System.Timers.Timer();
			this.sw = new System.Diagnostics.Stopwatch();

			// A 10 ms interval matches the hundredths of a second that the "ff" format shows.
			this.SystemTimer.Interval = 10;
			// This marshals Elapsed onto the note's UI thread, so TimerEvent can create Graphics
			// on the control.
			this.SystemTimer.SynchronizingObject = this.fusen;
			this.SystemTimer.Elapsed += new System.Timers.ElapsedEventHandler(TimerEvent);
			this.SystemTimer.Start();

		}

		public void Dispose()
		{
			// The timer is stopped before disposal so no further tick draws. Disposing the buttons
			// also takes them out of the parent's Controls.
			this.SystemTimer.Stop();
			this.SystemTimer.Dispose();
			this.btnStartStop.Dispose();
			this.btnReset.Dispose();
		}

		public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
		{
			//変更があったか?
			if ((this.savew != w) || (this.saveh != h)
				|| (this.savec != c) || (f.Equals(this.savefont) == false) || (this.savefw != fw))
			{
				// These cached values are what TimerEvent and reset draw with. On the first call
				// savefont is null, so f.Equals(null) is false and this branch always runs once.
				this.savew = w; 
				this.saveh = h; 
				this.savec = c; 
				this.savefont = f; 
				this.savefw = fw;

				// The buttons are placed again because the note may have been resized.
				this.btnStartStop.Location = new Point(10, (fusen.Height - 30));
				this.btnReset.Location = new Point(100, (fusen.Height - 30));
			}

			// While running, the timer does the repainting. Here the note's own Graphics is used
			// rather than the g passed in.
			if (this.sw.IsRunning == false)
			{
				Graphics g2 = fusen.CreateGraphics();
				this.draw_digital(g2, this.savefont, this.savec, this.savew, this.saveh, this.savefw);
				g2.Dispose();
			}
		}

		//Timer Event
		private void TimerEvent(object sender, System.EventArgs e)
		{
			// Until draw has cached a font, there is nothing to draw with.
			if (this.savefont == null)
			{
				return;
			}

			if (this.sw.IsRunning == false)
			{
				return;
			}
			
			//タイマー表示
			try
			{
				// Any exception thrown while drawing is discarded, so a failed tick does not leave
				// the handler.
				Graphics g = fusen.CreateGraphics();
				this.draw_digital(g, this.savefont, this.savec, this.savew, this.saveh, this.savefw);
				g.Dispose();
			}
			catch
			{

			}
		}

		public void draw_digital(Graphics g, Font f, Color c, int w, int h, int fw)
		{
			// The rectangle is offset by the frame width and painted with the back colour to erase
			// the previous time.
			RectangleF r = new RectangleF(fw, fw, w, h);
			Brush b = new SolidBrush(fusen.BackColor);
			g.FillRectangle(b, r);
			b.Dispose();

			//描画
			Brush br = new SolidBrush(c);
			string sTime;

   			// Adding Elapsed to zero ticks turns it into a time of day. For example, 65.37 s
   			// formats as "00:01:05.37".
   			DateTime t = new DateTime(0);	//基準 
			t = t.Add(this.sw.Elapsed);
			sTime = t.ToString("HH:mm:ss.ff");		//表示用の文字列

			g.DrawString(sTime, f, br, fw, fw);
			br.Dispose();

		}

		public static int TextWidth(Graphics g, Font f, string s)
		{
			// The measured float width is truncated toward zero.
			return (int)g.MeasureString(s, f).Width;
		}

   		public static int TextHeight(Graphics g, Font f, string s)
		{
			return (int)g.MeasureString(s, f).Height;
		}

		//start / stop ボタンを押した時のイベント
		private void ButtonStartStop_Click(Object sender, System.EventArgs e)
		{
			// The button text names the next action: "停止" while running and "開始" while stopped.
			if (this.sw.IsRunning == true)
			{
				this.btnStartStop.Text = "開始";
				this.sw.Stop();
			}
			else
			{
				this.btnStartStop.Text = "停止";
				this.sw.Start();
			}
		}

		//リセット ボタンを押した時のイベント
		private void ButtonReset_Click(Object sender, System.EventArgs e)
		{
			// Reset stops the stopwatch and zeroes it. The repaint is immediate because the timer
			// only draws while running.
			this.sw.Reset();

			Graphics g2 = fusen.CreateGraphics();
			this.draw_digital(g2, this.savefont, this.savec, this.savew, this.saveh, this.savefw);
			g2.Dispose();
		}

		public IFusenPlugin Clone()
		{
			// The new instance is uninitialized and needs Initialize before use.
			return(new StopWatch());
		}

		public void left(ref string txt)
		{
		}
		
		public void right(ref string txt)
		{
		}
		
		public int Interval { get { return 0; } }
		public string template { get { return "6014550002960151CCCCFF000000FFFFFF0100\u009B00000000000000018ＭＳ Ｐゴシック"; } }
		public string menuname { get { return "サンプルプラグイン(ストップウォッチ)"; } }
		public UseWindowHandleType nUseWindowHandle {get {return UseWindowHandleType.FusenAndControl;}}	//付箋ハンドルが必要か？
		public bool bVisibleLinkButton {get {return false;}}
		public bool bVisibleControl	{get {return false;}}	//コントロールボタンは表示されているか？
		public bool bEnableControl	{get {return false;}}	//コントロールボタンのEnabledを変更したか？
		public bool bVisibleEdit	{get {return false;}}	//メモ表示/非表示
		public bool bEnableEdit		{get {return false;}}	//メモの変更可否
		public ScrollBars scrollbars {get{return ScrollBars.None;}}
		public void menu(string fusenname, string txt)
		{
		}
	}
}
