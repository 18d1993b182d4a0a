/*
 * Runs the text of a note as a Lua script and shows its result on the note. The host calls
 * Initialize with the plugin's control, then calls draw with the note text. When no run is in
 * progress, draw hands the text to a BackgroundWorker, which runs it through NLua against an
 * off-screen buffer. When the run ends, the string in the Lua global x is drawn into that buffer
 * with the font, color and size captured by draw, and the buffer is rendered onto the control.
 * Scripts reach the host through the f_ functions registered in CreateLua, which change shared
 * fields such as _g, _w, _h, nInterval and PluginTitle from the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CFusenPlugin;
using KeraLua;
using NLua;
using Lua = NLua.Lua;

using LuaScript;
using System.Media;
using System.Net;

namespace FusenPlugin_LuaScript
{
	public class LuaScript : IFusenPlugin
	{
		/// <summary>
		/// Default plugin name. A script can replace it through f_SetTitle, and the PluginName
		/// property returns the current value.
		/// </summary>
		private string PluginTitle = "サンプルプラグイン(Luaスクリプト)";
		/// <summary>
		/// Graphics of the current off-screen buffer. OnDoWork replaces it on every run, and
		/// OnCompleted and the drawing helpers write into it.
		/// </summary>
		public Graphics _g;
        public Control parent;
        private IFusen fusen;
        private Rectangle parentrectangle;
        /// <summary>
        /// Layout, font and color for the result text, set by draw before each run and read by
        /// OnCompleted. f_GetClientWidth and f_GetClientHeight also overwrite _w and _h with the
        /// control's size.
        /// </summary>
        int _w, _h;
        Font _f;
        Color _c;
        /// <summary>
        /// Stays 0 until a script calls f_SetInterval. The host reads it through the Interval
        /// property.
        /// </summary>
        int nInterval;

        public Lua lua;
        /// <summary>
        /// Builds a Lua state with every host function bound to this instance. GetMethod matches
        /// names exactly and is case-sensitive, so each string must equal a public method name: for
        /// example, f_OpenWeb is bound to Lua_openweb. OnDoWork also calls this after a failed run,
        /// so every binding belongs here.
        /// </summary>
        private Lua CreateLua()
        {
            Lua l = new Lua();

            // OnDoWork passes the script as UTF-8 bytes, so the state uses the same encoding and
            // Japanese text round-trips.
            l.State.Encoding = Encoding.UTF8;
            // Seeds x so that OnDoWork can read it even when a script never assigns it.
            l["x"] = "";

            l.RegisterFunction("f_Version", this, GetType().GetMethod("Lua_Version"));
            l.RegisterFunction("f_SetInterval", this, GetType().GetMethod("Lua_SetInterval"));
            l.RegisterFunction("f_GetInterval", this, GetType().GetMethod("Lua_GetInterval"));
            l.RegisterFunction("f_SetTitle", this, GetType().GetMethod("Lua_SetTitle"));
            l.RegisterFunction("f_GetTitle", this, GetType().GetMethod("Lua_GetTitle"));
            l.RegisterFunction("f_GetClientWidth", this, GetType().GetMethod("Lua_GetClientWidth"));
            l.RegisterFunction("f_GetClientHeight", this, GetType().GetMethod("Lua_GetClientHeight"));
            l.RegisterFunction("f_SetBackColor", this, GetType().GetMethod("Lua_SetBackColor"));
            l.RegisterFunction("f_Gdi", this, GetType().GetMethod("Lua_Gdi"));
            l.RegisterFunction("f_Graphics", this, GetType().GetMethod("Lua_CreateGraphics"));
            l.RegisterFunction("f_SetRegion", this, GetType().GetMethod("Lua_SetRegion"));
            l.RegisterFunction("f_OpenWeb", this, GetType().GetMethod("Lua_openweb"));
            l.RegisterFunction("f_GetCurrentDirectory", this, GetType().GetMethod("Lua_GetCurrentDirectory"));
            l.RegisterFunction("f_Sleep", this, GetType().GetMethod("Lua_Sleep"));
            l.RegisterFunction("f_GetMe", this, GetType().GetMethod("Lua_GetMe"));
            l.RegisterFunction("f_SearchFusen", this, GetType().GetMethod("Lua_SearchFusen"));
            l.RegisterFunction("f_PlaySound", this, GetType().GetMethod("Lua_PlaySound"));
            l.RegisterFunction("f_StopSound", this, GetType().GetMethod("Lua_StopSound"));
            l.RegisterFunction("f_Substring", this, GetType().GetMethod("Lua_Substring"));
            l.RegisterFunction("f_IndexOf", this, GetType().GetMethod("Lua_IndexOf"));
            l.RegisterFunction("f_Insert", this, GetType().GetMethod("Lua_Insert"));
            l.RegisterFunction("f_Remove", this, GetType().GetMethod("Lua_Remove"));
            l.RegisterFunction("f_Replace", this, GetType().GetMethod("Lua_Replace"));
            l.RegisterFunction("f_Length", this, GetType().GetMethod("Lua_Length"));
            l.RegisterFunction("f_SetDoubleBuffered", this, GetType().GetMethod("Lua_SetDoubleBuffered"));

            return l;
        }

		/// <summary>
		/// The control's parent must implement IFusen, or the cast throws. An initial buffer the
		/// size of the display area is allocated and filled with the back color, so draw has
		/// something to render before the first run finishes.
		/// </summary>
		public void Initialize(Control c, string txt)
		{
            lua = CreateLua();

            parent = c;
            fusen = (IFusen)c.Parent;
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(OnDoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCompleted);

            currentContext = BufferedGraphicsManager.Current;
            parentGraphics = parent.CreateGraphics();
            myBuffer = currentContext.Allocate(parentGraphics, parent.DisplayRectangle);
            _g = myBuffer.Graphics;
            using (Brush b = new SolidBrush(c.BackColor)) { _g.FillRectangle(b, 0, 0, c.Width, c.Height); }

            parentrectangle = parent.DisplayRectangle;
		}

        private BackgroundWorker worker;
        private BufferedGraphicsContext currentContext;
        private BufferedGraphics myBuffer;
        private Graphics parentGraphics;

        /// <summary>
        /// Runs on the worker thread. e.Result ends up holding the value of x, or the exception
        /// message if the script fails.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            if (lua == null) { return; }
            Brush b = new SolidBrush(parent.BackColor);
            try
            {
                parentrectangle = parent.DisplayRectangle;
                // A fresh buffer is allocated on every run so that it matches the control's
                // current size; _g is switched to it before the script starts, so drawing helpers
                // called from the script paint into this run's buffer. The previous run's buffer and
                // control graphics are released first.
                myBuffer.Dispose();
                parentGraphics.Dispose();
                parentGraphics = parent.CreateGraphics();
                myBuffer = currentContext.Allocate(parentGraphics, parent.DisplayRectangle);
                _g = myBuffer.Graphics;
                _g.FillRectangle(b, 0, 0, parent.Width, parent.Height);
                string txt = (string)e.Argument;
                // The name "chunk" is the label Lua gives this script in its error messages.
                lua.DoString(Encoding.UTF8.GetBytes(txt), "chunk");

                // Globals persist in the same state between runs, so a script that does not assign
                // x shows the previous value. For example, x = 1+2 yields "3".
                e.Result = lua["x"].ToString();
            }
            catch (Exception ex)
            {
                // The failed state is replaced by a new one from CreateLua while it still reports
                // IsExecuting. Otherwise draw would return early on every later call. Globals from
                // earlier runs are lost when this happens.
                if (lua != null && lua.IsExecuting)
                {
                    lua.Dispose ();
                    lua = CreateLua();
                }
                e.Result = ex.Message;
            }
            finally
            {
                if (b != null) { b.Dispose (); }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started the run. The result is wrapped
        /// inside the rectangle (0,0,_w,_h), then the buffer is copied to the control.
        /// </summary>
        private void OnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string result = (string)e.Result;
            using (Brush br = new SolidBrush(_c))
            {
                RectangleF r = new RectangleF(0, 0, _w, _h);
                _g.DrawString(result, _f, br, r);
                myBuffer.Render();
            }
        }

        ///////////////////////// 関数
        public string Lua_Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void Lua_SetInterval(int i)
        {
            // The value is not checked. It is only stored and reported to the host through
            // Interval.
            nInterval = i;
        }

        public int Lua_GetInterval()
        {
            return nInterval;
        }
        public void Lua_SetTitle(string title)
        {
            PluginTitle = title;
        }
        public string Lua_GetTitle()
        {
            return PluginTitle;
        }

        //コントロールの幅が取得できるようにしたつもり－＞Lua内
        public int Lua_GetClientWidth()
        {
            // This also changes the width OnCompleted uses to lay out the result text.
            _w = parent.Width;
            return _w;
        }

        public int Lua_GetClientHeight()
        {
            _h = parent.Height;
            return _h;
        }

        //コントロールのバックカラー Lua内
        public void Lua_SetBackColor(Color c)
        {
            if (parent != null)
            {
                // The script runs on the worker thread, so the control is changed on its own thread.
                parent.Invoke((Action)(() => parent.BackColor = c));
                // Repaints the current buffer so that later drawing in the same run, and the final
                // Render, start on the new color.
                using (Brush b = new SolidBrush(c)) { _g.FillRectangle(b, 0, 0, parent.Width, parent.Height); }
            }
        }

        /// <summary>
        /// MyGraphics receives the _g of the run in which it is created.
        /// </summary>
        public MyGraphics Lua_CreateGraphics()
        {
            return new MyGraphics(lua, parent, _g);
        }

        public Gdi Lua_Gdi()
        {
            return new Gdi();
        }

        /// <summary>
        /// Treats the IFusen from Initialize as a Form and sets its Region, which clips the note
        /// window to that shape.
        /// </summary>
        public void Lua_SetRegion(Region rgn)
        {
            ((Form)fusen).Region = rgn;
        }

        /// <summary>
        /// Downloads synchronously on the worker thread and decodes as UTF-8. Any failure returns a
        /// fixed error text instead of raising an error in Lua.
        /// </summary>
        public string Lua_openweb(string url)
        {
            string s = "";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    s = client.DownloadString(url);
                }
            }
            catch
            {
                s = "エラー";
            }

            return s;
        }

        public string Lua_GetCurrentDirectory()
        {
            return System.IO.Directory.GetCurrentDirectory();
        }
        
        public void Lua_Sleep(int n)
        {
            // Blocks only the worker thread. Because draw skips while the worker is busy, sleeping
            // delays the next run.
            System.Threading.Thread.Sleep(n);
        }

        public IFusen Lua_GetMe()
        {
            return fusen;
        }

        /// <summary>
        /// Filters the notes from FusenList by a Lua table. A null table returns null, and an empty
        /// table returns every note. Each string key narrows the set further, so keys combine as
        /// AND. Title matches by prefix, Min and Max bounds are inclusive, and keys that are not
        /// strings are ignored. For example, {LeftMin=0, LeftMax=500, Title="memo"} keeps notes
        /// whose Left is between 0 and 500 and whose title starts with "memo".
        /// </summary>
        public List<IFusen> Lua_SearchFusen(LuaTable o) 
        {
            IEnumerable<IFusen> list = fusen.FusenList();
            if (o == null) { return null; }

            Dictionary<object, object> pairs = lua.GetTableDict(o);
            if (pairs.Count == 0) { return new List<IFusen> (list); }

            // Where is deferred, but each iteration's pt is captured separately by the lambdas, so
            // every filter keeps its own key and value.
            foreach (var pt in pairs)
            {
                if (pt.Key is string)
                {
                    if ((string)pt.Key == "FusenName")
                    {
                        list = list
                                .Where(f => f.FusenName == pt.Value.ToString());
                    }
                    else if ((string)pt.Key == "Title")
                    {
                        list = list
                                .Where(f => f.Title.StartsWith(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "PluginID")
                    {
                        list = list
                                .Where(f => f.PluginID == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "TemplateID")
                    {
                        list = list
                                .Where(f => f.TemplateID == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "Left")
                    {
                        list = list
                                .Where(f => ((Form)f).Left == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "LeftMin")
                    {
                        list = list
                                .Where(f => ((Form)f).Left >= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "LeftMax")
                    {
                        list = list
                                .Where(f => ((Form)f).Left <= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "Top")
                    {
                        list = list
                                .Where(f => ((Form)f).Top == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "TopMin")
                    {
                        list = list
                                .Where(f => ((Form)f).Top >= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "TopMax")
                    {
                        list = list
                                .Where(f => ((Form)f).Top <= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "Width")
                    {
                        list = list
                                .Where(f => ((Form)f).Width == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "WidthMin")
                    {
                        list = list
                                .Where(f => ((Form)f).Width >= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "WidthMax")
                    {
                        list = list
                                .Where(f => ((Form)f).Width <= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "Height" || (string)pt.Key == "Heiht")
                    {
                        list = list
                                .Where(f => ((Form)f).Height == int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "HeightMin")
                    {
                        list = list
                                .Where(f => ((Form)f).Height >= int.Parse(pt.Value.ToString()));
                    }
                    else if ((string)pt.Key == "HeightMax")
                    {
                        list = list
                                .Where(f => ((Form)f).Height <= int.Parse(pt.Value.ToString()));
                    }
                    else { return null; }
                }
            }

            // The deferred filters all run here, while the result list is built.
            return new List<IFusen>(list);
        }

        //音楽再生 - waveファイルのみ対応 Lua内
        SoundPlayer player = null;
        /// <summary>
        /// Only one player exists at a time, so a previous sound is stopped and released first.
        /// SoundPlayer.Play returns at once and plays asynchronously, and relative paths resolve
        /// against the current directory.
        /// </summary>
        public void Lua_PlaySound (string waveFile)
        {
            if (player != null) { Lua_StopSound(); }

            player = new SoundPlayer(waveFile);
            player.Play ();
        }

        public void Lua_StopSound ()
        {
            if (player != null) 
            {
                player.Stop ();
                player.Dispose ();
                player = null;
            }
        }

        public string Lua_Substring(string s, int i, int j)
        {
            // Indexes are zero-based, unlike Lua's own string functions, and j is a length. If the
            // range runs past the end, the rest of the string is returned: ("abcdef", 2, 10) gives
            // "cdef".
            if (s.Length < i + j) { return s.Substring(i); }
            return s.Substring(i, j);
        }

        public int Lua_IndexOf(string s, string search, int i)
        {
            // Zero-based. Returns -1 when search is not found at or after i.
            return s.IndexOf(search, i);
        }

        public string Lua_Insert(string s, int i, string value)
        {
            return s.Insert(i, value);
        }

        public string Lua_Remove(string s, int i, int j)
        {
            // Removes j characters starting at zero-based index i.
            return s.Remove(i, j);
        }

        public string Lua_Replace(string s, string oldvalue, string newvalue)
        {
            return s.Replace(oldvalue, newvalue);
        }

        public int Lua_Length(string s)
        {
            return s.Length;
        }

        //内部ダブルバッファリング設定
        public void Lua_SetDoubleBuffered(bool doublebuffered)
        {
            // DoubleBuffered is a protected property of Control, so it is set through reflection
            // with NonPublic binding.
            parent.GetType().InvokeMember("DoubleBuffered",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty,
                null, parent, new object[] { doublebuffered });
        }

		/// <summary>
		/// The worker handlers are detached before the state is closed, and any error while closing
		/// is swallowed. The buffer and the control's Graphics are disposed in every case.
		/// </summary>
		public void Dispose()
		{
            if (lua != null)
            {
                try
                {
                    worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnCompleted);
                    worker.DoWork -= new DoWorkEventHandler(OnDoWork);
                    lua.Close();
                    lua = null;
                }
                catch { }
            }
            if (myBuffer != null) { myBuffer.Dispose(); }
            if (parentGraphics != null) { parentGraphics.Dispose(); }
		}

		/// <summary>
		/// An empty note receives a sample script through the ref parameter, so the host gets the
		/// text back. After that, each call made before Initialize, while the worker is busy, or
		/// while Lua is executing returns without doing anything. Any other call stores the current
		/// size, font and color and starts a full new run of the note text.
		/// </summary>
		public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId, int w, int h, int fw, string fusenname, ref string txt)
		{
			if(txt == "")
			{
				txt = "--これはLuaスクリプトプラグインです。\r\n";
				txt += "--Luaスクリプトを入力してください。\r\n";
				txt += "--処理結果等、付箋上に表示したい内容は変数\"x\"に保存してください。\r\n";
				txt += "x = \"Luaスクリプトプラグイン\"";
			}
            if (_g == null) { return; }

            if (myBuffer == null) { return; }
            if (worker.IsBusy || lua == null) { return; }
            try
            {
                // Shows the last completed output again before the next run replaces the buffer.
                if (!lua.IsExecuting) { myBuffer.Render(); }
            }
            catch { }
            if (lua.IsExecuting) { return; }
            try
            {
                _w = w;
                _h = h;
                _f = f;
                _c = c;
                // RunWorkerAsync throws if the worker is already busy. Any exception here is
                // swallowed, so no run starts on this call.
                worker.RunWorkerAsync(txt);
            }
            catch (Exception)
            {
            }
		}

        public IFusenPlugin Clone()
		{
			// Returns a fresh instance with no state copied. It must be initialized before it can
			// draw.
			return new LuaScript();
		}

		public int id
		{
			get
			{
				return 31;
			}
		}

		public string PluginName
		{
			get
			{
				return PluginTitle;
			}
		}

		//テンプレート作成用 -> 通常使用しない
		public void left(ref string txt)
		{
			return;
		}

		//テンプレート作成用 -> 通常使用しない
		public void right(ref string txt)
		{
            return;
		}

		public int Interval
		{
			get
			{
				// Reports the value last set by a script through f_SetInterval.
				return nInterval;
			}
		}

		public string template
		{
			get
			{
				return "5705512502970180FFFFC000000000000001000000000386CC4F0009" 
						+ "ＭＳ Ｐゴシック";
			}
		}

		//プラグインメニューへ表示する項目名
		public string menuname
		{
			get
			{
				return "Luaスクリプト";
			}
		}

		//本体ウィンドウを使用する場合は本体のウィンドウハンドルを取得する必要がある場合、
		//単独のウィンドウを使用する場合は次に使用するWindow IDを取得する必要がある場合に、
		//trueを返してください。
		public UseWindowHandleType nUseWindowHandle
		{
			get
			{
				return UseWindowHandleType.None;
			}
		}

		//リンクボタン（プラグイン呼出ボタン）の表示状態を設定
		//true：表示する（既定値）、false：表示しない
		public bool bVisibleLinkButton
		{
			get
			{
				return false;
			}
		}

		//CreateControlで追加するコントロールの表示状態を設定する
		//true：表示する、false：表示しない（既定値）
		public bool bVisibleControl
		{
			get
			{
				return true;
			}
		}
	
		//CreateControlで追加するコントロールの編集状態を設定する
		//true：有効（既定値）、false：使用不可
		public bool bEnableControl
		{
			get
			{
				return false;
			}
		}

		//プラグインエリアに表示するエディットコントロールの表示状態を設定
		//true：表示する、false：表示しない（既定値）
		public bool bVisibleEdit
		{
			get
			{
				return false;
			}
		}

		//プラグインエリアに表示するエディットコントロールの編集状態を設定
		//true：有効（既定値）、false：使用不可
		public bool bEnableEdit
		{
			get
			{
				return true;
			}
		}

		//プラグインエリアに表示するエディットコントロールのスクロールバー設定
		public System.Windows.Forms.ScrollBars scrollbars
		{
			get
			{
				return System.Windows.Forms.ScrollBars.Vertical;
			}
		}

		//プラグインメニュー
		public void menu(string fusenname, string txt)
		{
		}
	}
}
