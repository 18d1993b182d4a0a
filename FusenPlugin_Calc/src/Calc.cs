/*
 * Turns a sticky note's text into a Lua expression and shows the sum it evaluates to. Initialize
 * adds a calculate button, an AC button and a status strip to the note's parent. draw and the
 * calculate click both copy the note text into the shared program field. ProcCalc turns that text
 * into Lua code and runs it in a Lua state that is created on first use and kept between clicks.
 * It then reports x in the status label and copies it to the clipboard. Dispose closes the Lua
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NLua;

using CFusenPlugin;

namespace FusenPlugin_Calc
{
	public class Calc : IFusenPlugin
	{
		private int _fw;
		private Control parent;
		private Button button1, button2;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private string program = "";
		/// <summary>
		/// Created lazily by ProcCalc; Button2_Click resets its x, and Dispose closes it and sets
		/// it back to null.
		/// </summary>
		private Lua lua;
		// プラグインの一覧の中でのid。
		public int id
		{
			get { return 30; }
		}

		// プラグインの名前。付箋のプロパティに表示されます。
		public string PluginName
		{
			get { return "サンプルプラグイン(Lua計算器)"; }
		}

		// 付箋の作成後の初期化処理。
		public void Initialize(Control c, string txt)
		{
			// Controls go on the parent, not on c, and parent is later cast to IFusen to read the
			// note text.
			parent = c.Parent;
			
			button1 = new Button();
			// Offsets are taken from c's size. With a width of 284, button1 sits at x 214 and
			// button2 at 144, and the bottom-right anchor keeps both in place on resize.
			button1.Location = new System.Drawing.Point(c.Width - 70, c.Height - 45);
			button1.Name = "button1";
			button1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			button1.Size = new System.Drawing.Size(60, 25);
			button1.Text = "計算";
			button1.Click += new System.EventHandler(Button1_Click);
			parent.Controls.Add(button1);

			button2 = new Button();
			button2.Location = new System.Drawing.Point(c.Width - 140, c.Height - 45);
			button2.Name = "button2";
			button2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			button2.Size = new System.Drawing.Size(60, 25);
			button2.Text = "AC";
			button2.Click += new System.EventHandler(Button2_Click);
			parent.Controls.Add(button2);

			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			// Layout of the strip and the parent stays suspended until the strip is added; the
			// matching resumes come after it.
			this.statusStrip1.SuspendLayout();
            parent.SuspendLayout();

			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 239);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(284, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(59, 17);
			this.toolStripStatusLabel1.Text = "(メッセージ)";
			parent.Controls.Add(this.statusStrip1);

			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
            parent.ResumeLayout(false);
            parent.PerformLayout();
		}

		public void Dispose()
		{
			if (lua != null)
			{
				lua.Close();
				lua = null;
			}
		}

		// 付箋を描画する前に呼ばれます。
		// ここでの描画処理は、付箋本体の背景に描画されます。
		public void draw(IntPtr Handle, ref System.Windows.Forms.FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
		{
			_fw = fw;
			if (parent is IFusen)
			{
				program = ((IFusen)parent).txt;
			}
			Brush b = new SolidBrush(c);
			Point pt = new Point(0, 0);
			// Re-read on every paint, so the strip follows the note's current background colour.
			statusStrip1.BackColor = parent.BackColor;
			g.DrawString(program, f, b, pt);
			b.Dispose();
		}
		private void ProcCalc()
		{
			try
			{
				if (lua == null)
				{
					lua = new Lua();
					lua["x"] = 0;
				}
				// CRLF is reduced to LF before splitting. Empty entries are kept here and skipped
				// in the loop.
				string[] lines = program.Replace("\r","").Split(new string[] { "\n" }, StringSplitOptions.None);
				string code = "";
				bool f = false; 
				foreach (string line in lines) {
					// Commas are removed, so "1,234" is evaluated as 1234.
					string proccode = line.Replace(",","");
					if (proccode == "")// 計算式なし
					{
						continue;
					} 
					else if (proccode.Length > 1 && proccode.Substring(0,2) == "--") // コメント
					{
						// Lines that start with -- are dropped; the Length > 1 test keeps
						// Substring(0,2) in range.
						continue;
					} 
					else if (proccode.Length > 8 && proccode.Substring(0,8) == "require(") // モジュール
					{ 
						// Lines starting with require( are kept as separate statements and are not
						// added to the sum.
						code = code + "\r\n" + proccode;
						continue;
					} 
					else if (f == false) { // 初回
						// For the text "1,000", "2" and "3", the code becomes "x = 1000", "+2" and
						// "+3". Lua reads this across the line breaks as x = 1000+2+3, which is
						// 1005.
						code = code + "\r\nx = " + proccode;
						f = true;
					} else {
						code = code + "\r\n+" + proccode;
					}
				}
				// Any failure here or in the reporting below falls through to the catch, which
				// shows the error text.
				lua.DoString(code, "chunk");
				string wk = lua["x"].ToString();
				Clipboard.SetText(wk);
				toolStripStatusLabel1.Text = "結果:" + wk;
			}
			catch
			{
				toolStripStatusLabel1.Text = "結果:エラーが発生しました。";
			}
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			if (parent is IFusen)
			{
				// Re-read the text so the calculation uses the current note text even when no
				// repaint has happened.
				program = ((IFusen)parent).txt;
			}
			ProcCalc();
		}
		
		private void Button2_Click(object sender, EventArgs e)
		{
			// Has no effect before the first calculation, because until then no Lua state exists.
			if (lua != null) { lua["x"] = 0; }
		}
		
		// 付箋のコピー時に、プラグインのコピー（クローン）を作成します。
		public IFusenPlugin Clone()
		{
			// The clone starts with no Lua state and no program text.
			return new Calc();
		}

		public void menu(string fusenname, string txt){}

		// 左ボタンを押したときに呼ばれます。
		public void left(ref string txt){}

		// 右ボタンを押したときに呼ばれます。
		public void right(ref string txt){}

		public int Interval
		{
			get {return 0; }
		}

		public string template
		{
			get { return ""; }
		}
		// 右ボタンメニューの「プラグイン」内に表示されるメニュー名
		public string menuname { get { return "Lua計算器"; } }
		
		// プラグインにウィンドウハンドルを渡すかどうか。
		public UseWindowHandleType nUseWindowHandle  { get { return UseWindowHandleType.FusenOnly; } }
		
		// リンクボタン（左上の丸いやつ）を表示するかどうか
		public bool bVisibleLinkButton { get { return false; } }

		// コントロールバー（閉じるボタンなどがあるバー）を表示するかどうか
		public bool bVisibleControl { get { return false; } }
		
		// コントロールバー（閉じるボタンなどがあるバー）が使用可能かどうか。
		public bool bEnableControl { get { return false; } }
		
		public bool bVisibleEdit { get { return false; } }
		
		// text属性の変更ができない設定にするかどうか。
		public bool bEnableEdit { get { return true; } }

		// スクロールバーの指定。
		public ScrollBars scrollbars { get { return ScrollBars.Vertical; } }
	}
}
