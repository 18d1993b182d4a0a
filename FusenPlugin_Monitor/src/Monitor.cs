/*
 * Reports the memory and GUI resource use of the current process as note text. Each draw call
 * rebuilds txt with the private and total working set, in KB, taken from Windows performance
 * counters, followed by the handle, GDI object and USER object counts. The last two counts come
 * through GetGuiResources. The other members return fixed settings, and left, right, menu,
 * Initialize and Dispose do nothing.
 */
using System;
using CFusenPlugin;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FusenPlugin_Monitor
{
	public class Monitor : IFusenPlugin
	{
		public int id
		{
			get { return 200; }
		}
		public string PluginName
		{
			get { return "リソースモニター"; }
		}

		#region IFusenPlugin メンバ
		public IFusenPlugin Clone()
		{
			return new Monitor();
		}

		public void left(ref string txt)
		{
		}

		public void right(ref string txt)
		{
		}

		/// <summary>
		/// 機能呼出し間隔設定(単位はミリ秒)
		/// </summary>
		public int Interval{
			get { return 10000; }
		}
		/// <summary>
		/// 付箋のテンプレート
		/// </summary>
		public string template{
			get { return "5490500102950135000080FFFF000000000100\u009A000000"
				+ "386CC4F0012ＭＳ ゴシック"; }
		}
		/// <summary>
		/// 付箋メニューに表示される設定メニュー名
		/// </summary>
		public string menuname{
			get { return "リソースモニター"; }
		}
		/// <summary>
		/// ウィンドウハンドル取得タイプ
		/// </summary>
		public UseWindowHandleType nUseWindowHandle{
			get { return UseWindowHandleType.None; }
		}
		/// <summary>
		/// リンクボタン表示
		/// </summary>
		public bool bVisibleLinkButton{
			get { return false; }
		}
		/// <summary>
		/// コントロール表示
		/// </summary>
		public bool bVisibleControl{
			get { return true; }
		}
		/// <summary>
		/// コントロール有効化
		/// </summary>
		public bool bEnableControl{
			get { return false; }
		}
		/// <summary>
		/// エディット表示
		/// </summary>
		public bool bVisibleEdit{
			get { return true; }
		}
		/// <summary>
		/// エディット有効化
		/// </summary>
		public bool bEnableEdit{
			get { return false; }
		}
		/// <summary>
		/// コントローラのスクロールバー表示
		/// </summary>
		public ScrollBars scrollbars{
			get { return ScrollBars.None; }
		}
		/// <summary>
		/// メニュー選択時処理
		/// </summary>
		public void menu(string fusenname, string txt)
		{
		}
		/// <summary>
		/// 機能初期化
		/// </summary>
		public void Initialize(Control c, string txt)
		{
		}
		public void Dispose()
		{
		}
		/// <summary>
		/// Values for the uiFlags argument of GetGuiResources: 0 asks for the GDI object count and
		/// 1 for the USER object count.
		/// </summary>
		const uint GR_GDIOBJECTS = 0;
		const uint GR_USEROBJECTS = 1;
		[DllImport("user32.dll")]
		static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);

		/// <summary>
		/// Both GUI counts are read through the handle of the current process, so they cover only
		/// this process.
		/// </summary>
		public static uint GetGDIObjects()
		{
			return GetGuiResources(Process.GetCurrentProcess().Handle, GR_GDIOBJECTS);
		}
		public static uint GetUserObjects()
		{
			return GetGuiResources(Process.GetCurrentProcess().Handle, GR_USEROBJECTS);
		}
		public void draw(IntPtr Handle, ref FormWindowState sts, Graphics g, Font f, Color c, int nPluginId,
			int w, int h, int fw, string fusenname, ref string txt)
		{
			// Assigning rather than appending drops the previous text, so each call starts again
			// from the header line.
			txt = "メモリモニター ver 1.0";
			string processName = Process.GetCurrentProcess().ProcessName;
			// The counter instance is chosen by process name, and a new counter is created and
			// disposed for each reading.
			PerformanceCounter pc = new PerformanceCounter("Process", "Working Set - Private", processName);
			// RawValue is in bytes, and integer division by 1024 gives whole KB: 52,428,800 bytes
			// becomes 51200, shown as 51,200, while the final 0 in the pattern makes zero print as
			// 0.
			txt += string.Format("\r\nプライベート(KB)     {0:###,###,##0}", pc.RawValue / 1024);
			pc.Dispose();
			pc = new PerformanceCounter("Process", "Working Set", processName);
			txt += string.Format("\r\nワーキングセット(KB) {0:###,###,##0}", pc.RawValue / 1024);
			pc.Dispose();
			txt += string.Format("\r\nHandle   count: {0}", Process.GetCurrentProcess().HandleCount);
			txt += string.Format("\r\nGDI  obj count: {0}", GetGDIObjects());
			txt += string.Format("\r\nUser obj count: {0}", GetUserObjects());
			pc = null;
		}
		#endregion
	}
}
