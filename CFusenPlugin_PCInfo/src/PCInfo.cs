/*
 * Draws four stacked bar gauges on a sticky note: CPU usage, memory load, free space on C: and
 * total network bytes per second. PluginPCInfo implements IFusenPlugin. Initialize creates the
 * counters and a NetWorkCounters instance, draw samples them and paints the bars with optional
 * labels, and Dispose releases them. NetWorkCounters builds one Bytes Total/sec counter per active
 * adapter that is not loopback or tunnel, and sums them on each read. draw does nothing until
 * Initialize has run, and a Clone starts uninitialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CFusenPlugin;

namespace CFusenPlugin
{
    /// <summary>
    /// ネットワーク帯域情報取得用クラス
    /// </summary>
    class NetWorkCounters
    {
        string[] sInterfaceNames;                         // インスタンス名リスト
        List<PerformanceCounter> pcNets = new List<PerformanceCounter>(); // ネットワークカウンタクラスリスト
        long _netscale;                                 // ネットワーク速度
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NetWorkCounters()
        {
            // ネットワークインターフェース情報と、カウンター一覧を取得
            NetworkInterface[] aNWI = NetworkInterface.GetAllNetworkInterfaces();
            PerformanceCounterCategory pcgGetCounter = new PerformanceCounterCategory("Network Interface");
            sInterfaceNames = pcgGetCounter.GetInstanceNames();
            // すべてのネットワークインターフェース情報を、ネットワークカウンタークラスに登録
            for (int i = 0; i < aNWI.Count(); i++)
            {
                // カウンター取得可能なネットワークのみ取得
                if (aNWI[i].OperationalStatus == OperationalStatus.Up)
                {
                    // 特定のインターフェース情報は除く
                    if (aNWI[i].NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && aNWI[i].NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    {
                        // If anything fails for one adapter, the catch skips that adapter and the
                        // loop goes on with the rest, so the total only covers adapters whose
                        // counter could be created.
                        try
                        {
                            // 最大速度を取得
                            if (_netscale < aNWI[i].Speed)
                            {
                                // _netscale keeps the largest Speed among the kept adapters, in
                                // bits per second as NetworkInterface reports it; it is set only
                                // here in the constructor.
                                _netscale = aNWI[i].Speed;
                            }
                            // パフォーマンスカウンター取得
                            string sID = aNWI[i].Description.Replace('(','[');
                            // The counter instance name is the adapter Description with round
                            // brackets turned into square ones, so a description such as "Adapter
                            // (2)" is looked up as "Adapter [2]".
                            sID = sID.Replace(')', ']');
                            PerformanceCounter pcNet = new PerformanceCounter("Network Interface", "Bytes Total/sec", sID);
                            if (pcNet != null)
                            {
                                pcNets.Add(pcNet);
                            }
                        }
                        catch
                        {
                            // 取得できねー
                        }
                    }
                }
            }
        }
        /// <summary>
        /// データ取得
        /// </summary>
        /// <returns>登録されているカウンター群の数字を合計したもの</returns>
        public float NextValue()
        {
             // Rate counters return 0 on their first NextValue, so the first total after
             // construction is 0. Later calls average over the time since the previous call.
             float ret = 0f;
             // Getting counter array / カウンタ配列の取得
            foreach (PerformanceCounter pcn in pcNets)
            {
                // 加算
                try
                {
                    // A counter that throws on read adds nothing for this call, so the total can
                    // drop while the other adapters still count.
                    ret += pcn.NextValue();
                }
                catch
                {
                }
            }
            return ret;
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public void Dispose()
        {
            // Getting counter array / カウンタ配列の取得
            foreach (PerformanceCounter pcn in pcNets)
            {
                // リソース開放
                pcn.Dispose();
            }
        }
        /// <summary>
        /// 最大速度取得
        /// </summary>
        public long netscale
        {
            get { return _netscale; }
        }
    }

    /// <summary>
    /// プラグイン本体
    /// </summary>
    public class PluginPCInfo : IFusenPlugin
    {
        // 機能
        private PerformanceCounter pcCpu;               // CPU使用率取得
        private PerformanceCounter pcMem;               // メモリ使用率取得
        private PerformanceCounter pcDsk;               // C:の空き容量取得
        private NetWorkCounters pcNet;                  // ネットワーク帯域取得
        private string sInterfaceName;                  // ネットワークインターフェース名
        /// <summary>
        /// Fills a MEMORYSTATUSEX from Windows. draw uses only dwMemoryLoad, the percentage of
        /// physical memory in use.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);
        // メモリ取得関数用構造体
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
            public MEMORYSTATUSEX()
            {
                // Windows requires dwLength to hold the structure size before the call, so it is
                // set once here. Because MEMORYSTATUSEX is a class, the single instance ms is
                // passed by reference and refilled on every draw.
                this.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            }
        }
        private MEMORYSTATUSEX ms;

        /// <summary>
        /// テキストの高さを測定する
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="f">Font</param>
        /// <param name="s">高さを測定する文字</param>
        /// <returns>テキストの高さ</returns>
        private int TextHeight(Graphics g, Font f, string s)
        {
            // MeasureString returns a float height and the cast truncates it, so 14.7 becomes 14.
            return (int)g.MeasureString(s, f).Height;
        }
        /// <summary>
        /// プログレスバー描画
        /// </summary>
        /// <param name="g">カレントGraphics</param>
        /// <param name="rect">描画矩形</param>
        /// <param name="c">描画色</param>
        /// <param name="n">％</param>
        private void drawsub(Graphics g, Rectangle rect, Color c, int n)
        {
            // 枠作成
            Pen p = new Pen(c, 2);
            // Inset alignment keeps the 2-pixel outline within rect, the same area the fill
            // covers.
            p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            // 中ブラシ作成
            Brush b = new SolidBrush(c);
            // 枠を描画
            g.DrawRectangle(p, rect);
            // 中を描画
            rect.Width = rect.Width * n / 100;
            // Width is scaled with integer arithmetic, multiplying first. For example, w 250 and n
            // 37 give 9250 / 100 = 92 pixels, and n 0 fills nothing.
            g.FillRectangle(b,rect);
            // 開放
            p.Dispose();
            b.Dispose();
        }
        #region IFusenPlugin メンバ
        /// <summary>
        /// 付箋上に文字列を描画
        /// </summary>
        /// <param name="Handle">上位ウィンドウのハンドル</param>
        /// <param name="sts">ウィンドウの状態</param>
        /// <param name="g">現在のグラフィックス</param>
        /// <param name="f">現在のフォント</param>
        /// <param name="c">現在の文字色</param>
        /// <param name="n">DrawStringYahei用空白数</param>
        /// <param name="w">現在の付箋の幅</param>
        /// <param name="h">現在の付箋の高さ</param>
        /// <param name="fworg">タイトル領域の高さ</param>
        /// <param name="fusenname">付箋名</param>
        /// <param name="s">付箋に表示されている文字列</param>
        public void draw(IntPtr Handle,ref System.Windows.Forms.FormWindowState sts, Graphics g, Font f, Color c, int n, int w, int h, int fworg, string fusenname, ref string s)
        {
            // 初期化チェック
            if (pcCpu==null) return;
            // The counters are read on every draw call, so each rate sample spans the time since
            // the previous draw. The first draw after Initialize shows 0 for CPU and network.
            int icpu = (int)pcCpu.NextValue();
            GlobalMemoryStatusEx(ms);
            // dwMemoryLoad is already a percentage from 0 to 100, so it maps directly to the bar
            // width.
            int imem = (int)ms.dwMemoryLoad;
            int idsk = (int)pcDsk.NextValue();
            int inet = (int)pcNet.NextValue();

            // プログレスバー描画
            Rectangle rect = new Rectangle(0, 0, w,h);
            // The note height is split into four bands of h / 4, one per gauge, and the gauges are
            // spaced itop + 2 apart.
            int itop = h / 4;
            int itxtheight;
            bool bUseText = true;
            // On a note under 200 wide or 150 tall, each bar starts at the top of its band with no
            // label line above it. Under 120 wide or 100 tall the labels are dropped. For example,
            // a 150x120 note gets bars with labels drawn over them, and a 110x300 note gets bars
            // only.
            if (w < 200 || h < 150)
            {
                // 高さ足りない
                itxtheight = 0;
                if (w < 120 || h < 100)
                {
                    // 狭すぎ。テキスト表示不要
                    bUseText = false;
                }
            }
            else
            {
                // With enough room, each bar starts one text line down, measured with a sample
                // string in the current font.
                itxtheight = TextHeight(g, f, "使用率");
            }
            // CPU使用率
            rect = new Rectangle(0, itxtheight, w, itop - itxtheight - 2);
            drawsub(g, rect, Color.Red, icpu);

            // メモリ使用率
            rect = new Rectangle(0, itxtheight + itop + 2, w, itop - itxtheight - 2);
            drawsub(g, rect, Color.Blue, imem);

            // C:ドライブ空き容量
            rect = new Rectangle(0, itxtheight + 2 * (itop + 2), w, itop - itxtheight - 2);
            // The green bar shows free space rather than used space, because the counter reads %
            // Free Space.
            drawsub(g, rect, Color.Green, idsk);

            // ネットワーク帯域
            rect = new Rectangle(0, itxtheight + 3 * (itop + 2), w, itop - itxtheight - 2);
            // Bytes per second are scaled so that 100,000 bytes/s counts as one percent. For
            // example, 2,500,000 bytes/s fills 25 percent.
            drawsub(g, rect, Color.Purple, inet / 100000);

            // 文字列描画
            if(bUseText)
            {
                Brush b = new SolidBrush(c);
                // Each label sits at the top of its band in a box half the band tall. Depending on
                // itxtheight, it is drawn above its bar or over it.
                rect = new Rectangle(0, 2, w, itop / 2);
                g.DrawString(string.Format("CPU使用率({0}%)", icpu), f, b, rect);
                rect = new Rectangle(0, itop + 2, w, itop / 2);
                g.DrawString(string.Format("メモリ使用率({0}%)", imem), f, b, rect);
                rect = new Rectangle(0, 2 * (itop + 2), w, itop / 2);
                g.DrawString(string.Format("Cドライブ空き容量({0}%)", idsk), f, b, rect);
                rect = new Rectangle(0, 3 * (itop + 2), w, itop / 2);
                // Below 1,000,000 bytes/s the rate is shown in KByte, otherwise in MByte, both by
                // integer division. For example, 999,999 shows 999 KByte and 2,500,000 shows 2
                // MByte.
                if (inet < 1000000)
                {
                    g.DrawString(string.Format("ネットワーク転送量({0}KByte/Sec)", inet / 1000), f, b, rect);
                }
                else
                {
                    g.DrawString(string.Format("ネットワーク転送量({0}MByte/Sec)", inet / 1000000), f, b, rect);
                }
                b.Dispose();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="c">親フォーム</param>
        /// <param name="txt">付箋のテキスト</param>
        public void Initialize(Control c, string txt)
        {
            // ネットワークインターフェース情報と、カウンター一覧を取得
            PerformanceCounterCategory pcgGetCounter = new PerformanceCounterCategory("Network Interface");
            // First throws when the category has no instances. Initialize then stops before pcCpu
            // is set, and draw keeps returning early.
            sInterfaceName = pcgGetCounter.GetInstanceNames().First();

            // カウンタ取得用変数取得
            pcCpu = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            pcMem = new PerformanceCounter("Memory", "Available Mbytes");
            pcDsk = new PerformanceCounter("LogicalDisk", "% Free Space", "C:");
            pcNet = new NetWorkCounters();
            // ms is created once here and reused by every draw, and its constructor sets dwLength.
            ms = new MEMORYSTATUSEX();
        }

        /// <summary>
        /// 破放
        /// </summary>
        public void Dispose()
        {
            // カウンタリソース開放
            if (pcNet != null) pcNet.Dispose();
            if (pcDsk != null) pcDsk.Dispose();
            if (pcMem != null) pcMem.Dispose();
            if (pcCpu != null) pcCpu.Dispose();
        }

        /// <summary>
        /// 左クリック時処理(別用途に使用したい時のみ実装すればよい)
        /// </summary>
        /// <param name="txt">付箋のテキスト</param>
        public void left(ref string txt)
        {
        }

        /// <summary>
        /// 右クリック時処理(独自機能を追加したい時のみ実装すればよい)
        /// </summary>
        /// <param name="txt">付箋のテキスト</param>
        public void right(ref string txt)
        {
        }

        /// <summary>
        /// プラグイン名プロパティ
        /// </summary>
        public string PluginName
        {
            get { return "(PC情報)"; }
        }
        /// <summary>
        /// id プロパティ
        /// </summary>
        public int id
        {
            get { return 23; }
        }
        /// <summary>
        /// タイマー間隔 プロパティ
        /// </summary>
        public int Interval
        {
            get { return 1000; }
        }
        /// <summary>
        /// 付箋テンプレート プロパティ
        /// </summary>
        public string template
        {
            get
            {
                return "5776549200650100C0C0C0000000FFFFFF0100600000000000000009ＭＳ Ｐゴシック";
            }
        }
        /// <summary>
        /// メニュー表示名 プロパティ
        /// </summary>
        public string menuname
        {
            get { return "PC情報"; }
        }
        /// <summary>
        /// 上位ウィンドウ使用宣言 プロパティ
        /// </summary>
        public UseWindowHandleType nUseWindowHandle { get { return UseWindowHandleType.None; } }
        /// <summary>
        /// リンクボタン表示宣言 プロパティ
        /// </summary>
        public bool bVisibleLinkButton { get { return false; } }
        /// <summary>
        /// コントロール表示 プロパティ
        /// </summary>
        public bool bVisibleControl { get { return true; } }
        /// <summary>
        /// コントロールEnable プロパティ
        /// </summary>
        public bool bEnableControl { get { return false; } }
        /// <summary>
        /// 編集ボックス表示 プロパティ
        /// </summary>
        public bool bVisibleEdit { get { return false; } }
        /// <summary>
        /// 編集ボックスEnable プロパティ
        /// </summary>
        public bool bEnableEdit { get { return false; } }
        /// <summary>
        /// スクロールバー プロパティ
        /// </summary>
        public ScrollBars scrollbars { get { return ScrollBars.None; } }

        /// <summary>
        /// 付箋メニュークリック時のメニュー追加処理
        /// </summary>
        /// <param name="fusenname">付箋名</param>
        /// <param name="txt">付箋テキスト</param>
        public void menu(string fusenname, string txt)
        {
        }

        /// <summary>
        /// クローン生成
        /// </summary>
        /// <returns></returns>
        public IFusenPlugin Clone()
        {
            // A clone is a new, uninitialized instance that shares no counters with this one. Its
            // draw returns early until Initialize is called on it.
            return new PluginPCInfo();
        }
        #endregion
    }
}
