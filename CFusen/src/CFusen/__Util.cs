/*
 * Holds static helpers for sticky notes. FitToScreen pulls a partly off-screen note back onto a
 * display, and StandoutFusen uses 補色 to recolour and shake a note until a count runs out or a stop
 * flag is set. GetMenuTitle builds a note's menu caption. FromBiasDate and ToBiasDate convert
 * between DateTime and seconds counted from __Config.dtBase.
 */
namespace CFusen
{
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

	public static class __Util
	{
		/// <summary>
		/// 一部だけ見えなくなっている付箋を画面表示範囲内に移動
		/// ※マルチディスプレイ対応で一部ディスプレイからはみ出していた時も調整する
		/// </summary>
		/// <param name="c">付箋</param>
		public static void FitToScreen(Control c)
		{
			// The bounds are captured before any move, so every edge test below compares the
			// note's original position.
			Rectangle fmArea = new Rectangle(c.Left, c.Top, c.Width, c.Height);
			Screen screenFirst = null;
			// Only the first screen whose working area overlaps the note is adjusted; the method
			// then returns.
			foreach (var scrn in Screen.AllScreens)
			{
				if (screenFirst == null)
				{	// 最初のディスプレイを記憶（所属ディスプレイ無いとき用）
					screenFirst = scrn;
				}
				if (scrn.WorkingArea.IntersectsWith(fmArea) == true)
				{	// 所属ディスプレイがある場合
					if (scrn.WorkingArea.Contains(fmArea) == false)
					{	// 範囲外があるとき調整
						if (scrn.WorkingArea.Left > fmArea.Left)
						{	// 左端調整
							c.Left = scrn.WorkingArea.Left;
						}
						// The right-edge check runs after the left one, so a note wider than the
						// working area ends up aligned to the right edge.
						if (scrn.WorkingArea.Right < fmArea.Right)
						{	// 右端調整
							c.Left = scrn.WorkingArea.Right - c.Width;
						}
						if (scrn.WorkingArea.Top > fmArea.Top)
						{	// 上端調整
							c.Top = scrn.WorkingArea.Top;
						}
						if (scrn.WorkingArea.Bottom < fmArea.Bottom)
						{	// 下端調整
							c.Top = scrn.WorkingArea.Bottom - c.Height;
						}
					}
					return;
				}
			}	// 所属ディスプレイがない場合
			// With no overlapping display, the note snaps to the first screen: left edge if it
			// lies left of that area, otherwise right-aligned; the same rule applies vertically.
			c.Left = (c.Left < screenFirst.WorkingArea.Left) ? screenFirst.WorkingArea.Left : screenFirst.WorkingArea.Right - c.Width;	// 左端か右端に調整
			c.Top = (c.Top < screenFirst.WorkingArea.Top) ? screenFirst.WorkingArea.Top : screenFirst.WorkingArea.Bottom - c.Height;	// 上端か下端に調整
			return;
		}

		/// <summary>
		/// RGBの補色を取得
		/// ※黒に近い色・白に近い色・モノトーンのときはアクアマリン
		/// ※それ以外はRGBの最大値と最小値の和から各値を引いた色
		/// </summary>
		/// <param name="col">RGB値</param>
		/// <returns>補色のRGB</returns>
		public static Color 補色(Color col)
		{
			Color rtn;
			byte r = col.R;
			byte g = col.G;
			byte b = col.B;
			int nMax = r;
			if (nMax < g)
			{
				nMax = g;
			}
			if (nMax < b)
			{
				nMax = b;
			}
			int nMin = r;
			if (nMin > g)
			{
				nMin = g;
			}
			if (nMin > b)
			{
				nMin = b;
			}
			// Near-black, near-white, or low-spread greys all map to Aquamarine, since mirroring
			// them would give almost the same colour.
			if ((nMax < 32) || (nMin > 224))
			{   // 黒に近いかゴーストホワイトに近いとき
				rtn = Color.Aquamarine;
			}
			else if ((nMax - nMin) < 32)
			{   // モノトーンのとき
				rtn = Color.Aquamarine;
			}
			else
			{
				// Each channel is mirrored between min and max, so results stay in 0..255; e.g.
				// (200,100,50) gives sum 250 and becomes (50,150,200).
				rtn = Color.FromArgb(255, nMax + nMin - r, nMax + nMin - g, nMax + nMin - b);
			}
			return rtn;
		}
		/// <summary>
		/// [DllImport("user32.dll")]
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		private static extern IntPtr GetDC(IntPtr hwnd);

		/// <summary>
		/// [DllImport("user32.dll")]
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);
		/// <summary>
		/// n回付箋を揺らし、その間付箋の色を補色に変える
		/// </summary>
		/// <param name="f">付箋</param>
		/// <param name="n">描画回数</param>
		/// <param name="nInterval">インターバル</param>
		public static void StandoutFusen(frmPostIt f,  int n, int nInterval)
		{
			bool isTopMost = f.TopMost;
			int nLeft = f.Left;
			int nTop = f.Top;

			// The fixed seed makes every call shake through the same offset sequence.
			System.Random rndm = new System.Random(1000);

			Color colOrg = f.attr.fmColor;
			f.attr.fmColor = __Util.補色(f.attr.fmColor);
			f.Activate();
			f.TopMost = true;
			f.Refresh();

			try
			{
				// The flag is 1 while shaking; other code can set it to 2 to request a stop.
				f.bStopAlert = 1;
				System.Threading.Thread.Sleep(nInterval);
				for (int i = 0; i < n; i++)
				{
					// DoEvents lets pending UI messages run, so the stop flag can change inside
					// this loop.
					Application.DoEvents();
					// A stop is honoured only after i*nInterval exceeds 1000; e.g. with nInterval
					// 50, from i=21 on.
					if ((1000 < i * nInterval) && (f.bStopAlert == 2))
					{	// 1s経過してStopScrollButtonからフラグが立った場合
						break;
					}
					// Next(-5, 5) excludes 5, so offsets range from -5 to 4.
					f.Left = nLeft + rndm.Next(-5, 5);
					f.Top = nTop + rndm.Next(-5, 5);
					System.Threading.Thread.Sleep(nInterval);
				}
			}
			finally
			{
				// Position, colour, TopMost and the flag are restored even if the loop throws.
				f.TopMost = isTopMost;
				f.Left = nLeft;
				f.Top = nTop;
				f.attr.fmColor = colOrg;
				f.bStopAlert = 0;
				f.Refresh();
			}
		}

		/// <summary>
		/// 付箋のメニュータイトルとして表示するテキストの取得
		/// ※種別が10以上のとき：プラグインの名前
		/// ※それ以外のとき：１行目のテキスト（行が無いときは付箋種別名）
		/// </summary>
		/// <param name="f">付箋</param>
		/// <returns>メニューに表示する付箋情報のタイトル</returns>
		public static string GetMenuTitle(frmPostIt f)
		{
			string outputStr = "";
			// Kinds of 10 and above take the plugin's name, or "(不明)" when no plugin is attached.
			if (10 <= f.attr.nCal)
			{	// 10～付箋の時
				string pluginName = "(不明)";
				if (f.plugin != null)
					pluginName = f.plugin.PluginName;

				outputStr = pluginName;
			}
			else
			{	// 10未満の時
				if (f.UserControlTextBox.Lines.Length < 1)
				{
					// Empty text falls back to the note's kind name.
					outputStr = CFusenDefs.FUSENKIND[f.attr.nCal];
				}
				else
				{
					outputStr = f.UserControlTextBox.Lines[0];
				}
			}
			return outputStr;
		}

		/// <summary>
		/// 基点時刻からの秒を日時として取得
		/// </summary>
		/// <param name="nSec">基点時刻からの秒</param>
		/// <returns>日時</returns>
		public static DateTime FromBiasDate(int nSec)
		{
			TimeSpan ts = new TimeSpan(0, 0, nSec);
			return __Config.dtBase + ts;
		}

		/// <summary>
		/// 日時を基点時刻から秒に変換
		/// </summary>
		/// <param name="dt">日時</param>
		public static int ToBiasDate(DateTime dt)
		{
			// The cast drops fractional seconds, so FromBiasDate(ToBiasDate(dt)) can differ from
			// dt by under a second.
			return (int)(dt - __Config.dtBase).TotalSeconds;
		}
	}
}
