/*
 * Runs one on-screen sticky note per frmPostIt instance; each note is a text file whose first line
 * is the serialized CFusenAttr header and whose remaining lines are the body, with optional .NDL,
 * .lnk or .url files of the same base name holding a link. The constructor or _NewFusen registers
 * the note in the shared __Config.fusenlist2, LoadFusen reads the file, attr2form pushes the
 * attributes onto the form, controls and menu, and SaveFusen writes them back. Menu, mouse, key
 * and drag handlers change attr and then either save at once or set bRequestSave, which Dispose
 * honours. Notes whose nCal marks a plugin get a cloned IFusenPlugin that draws on the note,
 * repainted from paint events and from a 500 ms timer that also watches the alarm time. The public
 * IFusen members marshal script or plugin calls onto the UI thread with Invoke and save afterwards
 * only when SetAutoSave(true) was called.
 */
namespace CFusen
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using _base_WinForm;
    using System.Security.Permissions;
    using System.Timers;
    using CFusenPlugin;
    using System.Collections.Generic;
    using CFusen.Properties;
    using System.Text;
    using System.Text.RegularExpressions;
    using Microsoft.VisualBasic.FileIO;

    public class frmPostIt : Form_SnapMove, IFusen
    {
        #region フィールド
        /// <summary>
        /// Per-note attributes: a copy of the constructor argument, overwritten by the header line
        /// in LoadFusen, read by attr2form and serialized as the first file line by SaveFusen.
        /// </summary>
        public CFusenAttr attr;
        /// <summary>
        /// Full path of the note's .txt file; the constructor builds it from a timestamp and
        /// LoadFusen replaces it with the loaded path. The three link paths and the list entry's
        /// file name all derive from its base name.
        /// </summary>
        public string strFile;
        /// <summary>
        /// Path of the .NDL link file next to the note file; _OpenLink tries it first, before the
        /// .lnk and .url files.
        /// </summary>
        public string strLink;
        private string strWinLnk;
        private string strUrl;
        /// <summary>
        /// True when the note has a usable link; LoadFusen, drag and drop and _PasteLink set it,
        /// ToView uses it to show the link button, and AddFusenList uses it for filtering and
        /// icons.
        /// </summary>
        public bool bWithLink;
        public bool bAlert;
        /// <summary>
        /// Set by Move and ResizeBegin while the note is visible; ResizeEnd copies the geometry
        /// into attr only when it is set, tTimer_Tick skips plugin refreshes while it is set, and
        /// ProcessDialogKey clears it.
        /// </summary>
        private bool moving;
        /// <summary>
        /// Alarm and plugin-refresh timer, created at the end of frmInitialize. Its
        /// SynchronizingObject is the form, so tTimer_Tick runs on the UI thread. It runs only for
        /// plugin notes (nCal 10 or more) or when an alarm is armed.
        /// </summary>
        private System.Timers.Timer SystemTimer;
        /// <summary>
        /// Alarm state: 0 means no alarm has fired, tTimer_Tick sets 1 when the alarm time is
        /// reached, and a non-client click, WM_SETCURSOR or Escape in ProcessDialogKey moves 1 to
        /// 2. tTimer_Tick checks the alarm only while the value is 0.
        /// </summary>
        public volatile int bStopAlert;
        /// <summary>
        /// Null for plain text notes; loadPlugIn fills it with a per-note clone, or with
        /// __Config.pluginerror when the id is unknown.
        /// </summary>
        public IFusenPlugin plugin;
        #endregion

        #region プロパティ
        /// <summary>
        /// テキストボックスにアクセスできるプロパティtxt
        /// </summary>
        public string txt
        {
            set { UserControlTextBox.Text = value; }
            get { return UserControlTextBox.Text; }
        }

        #endregion

        #region 電子付箋リストを処理する関数集

        /// <summary>
        /// Callback applied to each note by procAllFusen2; being a delegate it can be multicast, as
        /// _ShowAllFusen does with Show followed by Activate.
        /// </summary>
        delegate void dgtFusen(frmPostIt f);

        /// <summary>
        /// Orders __Config.fusenlist2 by __Config.Config.nSortOrder and calls proc once per note in
        /// that order. 1 to 4 sort ascending by title, screen position, template plus plugin
        /// number, and .txt last-write time; 10 to 14 sort descending by file name, title,
        /// position, the same sum and write time; every other value, 0 included, sorts ascending by
        /// file name. The query is evaluated lazily by the foreach at the end.
        /// </summary>
        private void procAllFusen2(dgtFusen proc)
        {
            IEnumerable<OneFusen> f;
            switch (__Config.Config.nSortOrder)
            {
                case 1:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby _f1.strTitle select _f1)
                        select _f;
                    break;
                case 2:
                    // The position key puts Left before Top: Left 120, Top 45 gives 1200045 and
                    // Left 121, Top 0 gives 1210000, so notes sort column by column as long as Top
                    // stays below 10000.
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby (_f1.fusen.Left * 10000 + _f1.fusen.Top) select _f1)
                        select _f;
                    break;
                case 3:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby ((frmPostIt)_f1.fusen).attr.nTemp + ((frmPostIt)_f1.fusen).attr.nCal select _f1)
                        select _f;
                    break;
                case 4:
                    // The write time is read from disk for every note while sorting, using the
                    // base name kept in the list entry and the configured folder, not strFile
                    // itself.
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby File.GetLastWriteTime(Path.Combine(__Config.Config.strDir, _f1.strFile + ".txt")) select _f1)
                        select _f;
                    break;

                case 10:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby _f1.strFile descending select _f1)
                        select _f;
                    break;
                case 11:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby _f1.strTitle descending select _f1)
                        select _f;
                    break;
                case 12:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby (_f1.fusen.Left * 10000 + _f1.fusen.Top) descending select _f1)
                        select _f;
                    break;
                case 13:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby (((frmPostIt)_f1.fusen).attr.nTemp + ((frmPostIt)_f1.fusen).attr.nCal) descending select _f1)
                        select _f;
                    break;
                case 14:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby File.GetLastWriteTime(Path.Combine(__Config.Config.strDir, _f1.strFile + ".txt")) descending select _f1)
                        select _f;
                    break;

                default:
                    f = from _f in
                            (from _f1 in __Config.fusenlist2 orderby _f1.strFile select _f1)
                        select _f;
                    break;
            }
            // Each list entry's fusen must be a frmPostIt, or this cast throws.
            foreach (var _f in f) { proc((frmPostIt)_f.fusen); }
        }
        #endregion

        #region 電子付箋ウィンドウに関わる関数

        #region CreateParams
        /// <summary>
        /// ORs one extra extended-style bit into whatever the base class supplies; the getter runs
        /// whenever the window handle is created, so the bit is present from the first creation on.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80;
                return cp;
            }
        }
        #endregion

        #region _attrToForm 属性を描画・反映させる
        /// <summary>
        /// Positions the link button and sets the form padding that the docked text area respects.
        /// For a left link with fmWidth 2 and a 12-pixel button, padding becomes (15,3,3,3) and the
        /// button sits at (2,2), so the text starts to the right of it. Otherwise padding is 3 on
        /// every side, the text runs under the button, and the button is anchored top-right at x =
        /// Width - 2 - 12.
        /// </summary>
        private void bLinkPos2Padding(int nPos)
        {
            if (nPos == CFusenDefs.LINKPOSLEFT)
            {
                Padding = new System.Windows.Forms.Padding(attr.fmWidth + 1 + bLink.Width, attr.fmWidth + 1, attr.fmWidth + 1, attr.fmWidth + 1);
                bLink.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                bLink.Location = new Point(attr.fmWidth, attr.fmWidth);
            }
            else
            {
                Padding = new System.Windows.Forms.Padding(attr.fmWidth + 1);
                bLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                bLink.Location = new Point(this.Width - attr.fmWidth - bLink.Width, attr.fmWidth);
            }
        }

        /// <summary>
        /// Applies the whole of attr to the window: title from the file name, padding and link
        /// position, font, colors, bounds, check marks on the width and line-style menus, template
        /// names, topmost and lock checks, and whether the timer runs. Every attribute change in
        /// this class goes through it, so it must stay callable any number of times.
        /// </summary>
        private void attr2form()
        {
            // Uses whatever strFile holds at call time; LoadFusen sets strFile only after calling
            // this, so the title there comes from the previous path.
            this.Text = Path.GetFileNameWithoutExtension(strFile);

            bLinkPos2Padding(attr.linkPos);

            //メインエリアのフォントを操作
            this.UserControlTextBox.Font = attr.AFont;
            this.BackColor = attr.bkColor;
            // Both buttons take the background color as their text color, so with the flat style
            // their borders blend into the note.
            this.bLink.ForeColor = this.attr.bkColor;
            this.bSave.ForeColor = this.attr.bkColor;
            this.UserControlTextBox.BackColor = attr.bkColor;

            //メインエリアの色を設定
            this.UserControlTextBox.ForeColor = attr.AColor;

            //ウィンドウの位置とサイズを設定
            Location = new Point(attr.x, attr.y);
            this.Width = attr.w;
            this.Height = attr.h;

            // FitToScreen may move the window back onto a visible screen; the corrected position
            // is copied into attr so the next save stores where the note really is.
            __Util.FitToScreen(this);
            attr.x = this.Left;
            attr.y = this.Top;

            // nCal of 20 or more marks a plugin note. Before the plugin is loaded the edit part is
            // hidden and disabled, and the stopwatch that paces plugin refreshes in tTimer_Tick is
            // started.
            if (20 <= attr.nCal)
            {
                if (plugin == null)
                {
                    UserControlTextBox.Enabled = false;
                    UserControlTextBox.Visible = true;
                    UserControlTextBox.EditVisible = false;
                }
                this.UserControlTextBox.ForeColor = attr.AColor;
                sw.Start();
            }

            //この付箋の枠太さのメニューに変更
            foreach (ToolStripMenuItem _c in new ToolStripMenuItem[]{
                this.toolStripMenuItem_fmWidth01,
                this.toolStripMenuItem_fmWidth02,
                this.toolStripMenuItem_fmWidth03,
                this.toolStripMenuItem_fmWidth04,
                this.toolStripMenuItem_fmWidth05,
                this.toolStripMenuItem_fmWidth06,
                this.toolStripMenuItem_fmWidth07,
                this.toolStripMenuItem_fmWidth08,
                this.toolStripMenuItem_fmWidth09
            })
            {
                // Each width item's Tag holds its width ("1" to "9"); only the item equal to
                // attr.fmWidth is checked, so a width outside 1 to 9 leaves all nine unchecked.
                if (attr.fmWidth == Convert.ToInt32(_c.Tag.ToString()))
                {
                    _c.CheckState = CheckState.Checked;
                }
                else
                {
                    _c.CheckState = CheckState.Unchecked;
                }
            }
            // Tells the snapping base class how wide the draggable border is: the drawn frame plus
            // the base's fixed CBORDER.
            this.borderwidth = attr.fmWidth + Form_Snap.CBORDER;

            //この付箋の枠の線種のメニューに変更
            foreach (ToolStripMenuItem _c in new ToolStripMenuItem[]{
                this.実線VToolStripMenuItem,
                this.破線WToolStripMenuItem,
                this.点線XToolStripMenuItem,
                this.一点鎖線YToolStripMenuItem,
                this.二点鎖線ZToolStripMenuItem
            })
            {
                // The line-style items carry Tags 0 to 4, the integer values of DashStyle Solid,
                // Dash, Dot, DashDot and DashDotDot, matching the cast in
                // 枠の線種XToolStripMenuItem_Click.
                if ((int)attr.fmStyle == System.Convert.ToInt32(_c.Tag.ToString()))
                {
                    _c.CheckState = CheckState.Checked;
                }
                else
                {
                    _c.CheckState = CheckState.Unchecked;
                }
            }

            //雛形から新規作成の部分を更新
            foreach (ToolStripMenuItem _c in new ToolStripMenuItem[]{
                this.toolStripMenuItem_ReadTemp01,
                this.toolStripMenuItem_ReadTemp02,
                this.toolStripMenuItem_ReadTemp03,
                this.toolStripMenuItem_ReadTemp04,
                this.toolStripMenuItem_ReadTemp05,
                this.toolStripMenuItem_ReadTemp06,
                this.toolStripMenuItem_ReadTemp07,
                this.toolStripMenuItem_ReadTemp08,
                this.toolStripMenuItem_ReadTemp09
            })
            {
                // Tags run 1 to 9, so strTempName must hold at least ten entries; entry 0 is the
                // default template, which has its own fixed menu item.
                _c.Text = __Config.Config.strTempName[Convert.ToInt32(_c.Tag.ToString())];
            }

            //雛形に登録の部分を更新
            foreach (ToolStripMenuItem _c in new ToolStripMenuItem[]{
                this.toolStripMenuItem_SetTemp01,
                this.toolStripMenuItem_SetTemp02,
                this.toolStripMenuItem_SetTemp03,
                this.toolStripMenuItem_SetTemp04,
                this.toolStripMenuItem_SetTemp05,
                this.toolStripMenuItem_SetTemp06,
                this.toolStripMenuItem_SetTemp07,
                this.toolStripMenuItem_SetTemp08,
                this.toolStripMenuItem_SetTemp09
            })
            {
                _c.Text = __Config.Config.strTempName[Convert.ToInt32(_c.Tag.ToString())];
            }

            //最前面固定チェック付を再描画
            TopMost = this.attr.bTopFlag;
            // Re-syncs the topmost check mark with the attribute, which also covers a change made
            // through the TopFlag property.
            最前面に固定TToolStripMenuItem.Checked = TopMost;

            //位置固定チェック付を再描画
            位置を固定ToolStripMenuItem.Checked = bLock;

            //予定時刻になっていないか監視するスレッドの監視周期を必要に応じて変更する。
            if (SystemTimer != null)
            {
                // On the first call, from frmInitialize, SystemTimer is still null because it is
                // created afterwards; frmInitialize never starts it, so a new note's timer stays
                // off until attr2form or an alarm setter runs again.
                if (attr.nCal < 10 && !attr.bAlert)
                {
                    SystemTimer.Stop(); //テキスト付箋で、予定アラームがない場合は監視不要
                }
                else
                {
                    SystemTimer.Start();
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Starts true, so Dispose saves the note even when no change was recorded; handlers that
        /// change attributes without saving at once also set it.
        /// </summary>
        private bool bRequestSave = true;

        #region 電子付箋の初期化
        /// <summary>
        /// Shared set-up for every note. The order matters: controls first, then a copy of the
        /// attributes, then attr2form, and only after that the timer, so attr2form meets a null
        /// timer here. Plugins are appended to the template menu with their id as Tag, so
        /// MakeFromTemplate handles template numbers and plugin ids through the same path.
        /// </summary>
        private void frmInitialize(CFusenAttr pa)
        {
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(FusenWheel);
            UserControlTextBox.Enabled = false;
            this.MinimumSize = new Size(__Config.Config.nMinX, __Config.Config.nMinY);

            attr = new CFusenAttr(pa);
            // Opacity is stored as a percentage and applied only when above 40 and at most 100; 75
            // becomes 0.75, while 30 or 0 leaves the form fully opaque.
            if (40 < this.attr.Opacity && this.attr.Opacity <= 100)
            {
                this.Opacity = (double)this.attr.Opacity / 100.0f;
            }
            attr2form();
            // New notes open in view mode with both buttons hidden; LoadFusen and the link
            // handlers show the link button later when a link exists.
            bSave.Visible = false;
            bLink.Visible = false;

            //プラグインを雛形から作成メニューに追加
            if (0 < __Config.plugins.Count())
            {
                雛形から作成UToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            }
            foreach (PluginInfo pi in __Config.plugins)
            {
                ToolStripMenuItem tm = new ToolStripMenuItem();
                tm.Name = "Plugin" + pi.plugin.id.ToString();
                tm.Size = new Size(152, 22);
                // The Tag holds the plugin id as text; MakeFromTemplate parses it back and passes
                // it to LoadAttrFromTemplate and MakeNewAttr as the template number.
                tm.Tag = pi.plugin.id.ToString();
                tm.Text = pi.plugin.PluginName;
                tm.Click += new System.EventHandler(MakeFromTemplate);
                雛形から作成UToolStripMenuItem.DropDownItems.Add(tm);
            }

            //予定時刻の監視用タイマー
            SystemTimer = new System.Timers.Timer();
            // The interval is in milliseconds; loadPlugIn sets the same 500 ms again before
            // starting the timer.
            SystemTimer.Interval = 500;
            // With the form as SynchronizingObject, Elapsed is marshalled to the UI thread, so
            // tTimer_Tick may touch controls directly.
            SystemTimer.SynchronizingObject = this;
            SystemTimer.Elapsed += new ElapsedEventHandler(tTimer_Tick);
        }

        /* 新規付箋作成のために付箋オブジェクトを作成した直後に呼ぶ */
        public frmPostIt(CFusenAttr pa, bool bFromLua = false)
            : base(__Config.Config.nFitting, __Config.Config.nDistance)
        {
            // One timestamp down to ten-thousandths of a second becomes the shared base name of
            // the note file and its three possible link files, so other code can rebuild every
            // sibling path from the base name alone.
            DateTime now = DateTime.Now;
            string timestamp = now.ToString("yyyyMMddHHmmssffff");
            strFile = Path.Combine(__Config.Config.strDir, timestamp + ".txt");
            strLink = Path.Combine(__Config.Config.strDir, timestamp + ".NDL");
            strWinLnk = Path.Combine(__Config.Config.strDir, timestamp + ".lnk");
            strUrl = Path.Combine(__Config.Config.strDir, timestamp + ".url");
            // Runs after the paths are set because the attr2form call inside it uses strFile for
            // the window title.
            frmInitialize(pa);

            //付箋リスト2にこの付箋を追加しておく。
            __Config.fusenlist2.Add(new OneFusen(this));
            if (bFromLua) __Config.newFusen = this;
        }

        #endregion

        //Stopwatch 計測用付箋
        Stopwatch sw = new Stopwatch();

        //付箋のアプリケーション終了
        public void Dispose()
        {
            // Stores the live opacity if it differs from the attribute, e.g. Alt+wheel has made
            // Opacity 0.80 while attr holds 75, so 80 is stored and saved; the save then runs
            // because of that change or because bRequestSave is set.
            bool b = false;
            if ((int)(Opacity * 100) != attr.Opacity)
            {
                attr.Opacity = (int)(Opacity * 100);
                b = true;
            }

            if (b || bRequestSave)
            {
                SaveFusenFile();
            }

            // The plugin is disposed before the form, while its control is still alive.
            if (plugin != null)
            {
                plugin.Dispose();
            }
            base.Dispose();
        }

        #region プラグイン用の付箋ウィンドウへの操作に関わる関数

        /// <summary>
        /// Linear search of the installed plugins by id; null when no id matches.
        /// </summary>
        private IFusenPlugin findPlugin(int plugin_id)
        {
            foreach (PluginInfo plugin in __Config.plugins)
            {
                if (plugin.id == plugin_id)
                {
                    return plugin.plugin;
                }
            }
            return null;
        }
        /// <summary>
        /// Each note gets its own Clone, so plugin state is not shared between notes; an unknown id
        /// gets a new PluginError instance instead of null.
        /// </summary>
        private IFusenPlugin clonePlugin(int plugin_id)
        {
            IFusenPlugin plugin = findPlugin(plugin_id);
            if (plugin != null)
            {
                plugin = plugin.Clone();
            }
            else
            {
                plugin = new PluginError();
            }
            return plugin;
        }

        #endregion

        #region 電子付箋ウィンドウのキー・マウス操作関数

        #region FusenWheel マウスホイールの制御
        /// <summary>
        /// Wheel handler whose effect depends on the modifier keys held, and several can apply at
        /// once. Alt changes opacity, Shift steps the text color through CFusenDefs.DEFFONTCOLOR,
        /// and Control changes the font size by one point within 6 to 72.
        /// </summary>
        private void FusenWheel(Object sender, MouseEventArgs e)
        {
            float fontsize = attr.AFont.Size;
            // One notch (Delta 120) with 3 scroll lines gives 120*3/12000 = 0.03 opacity per
            // notch; the new value is kept only if it stays above 0.4 and at most 1.
            double opacity = (double)e.Delta * SystemInformation.MouseWheelScrollLines / 12000;
            double f = this.Opacity + opacity;

            if (((Control.ModifierKeys & Keys.Alt) == Keys.Alt) &&
                (0.4 < f && f <= 1))
            {
                this.Opacity = f;
            }
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                if ((e.Delta * SystemInformation.MouseWheelScrollLines) < 0)
                {
                    // FontWheelNo is shared by all notes, so the next Shift+wheel on any note
                    // continues from the color last chosen anywhere.
                    __Config.FontWheelNo--;
                }
                else
                {
                    __Config.FontWheelNo++;
                }
                // C# remainders keep the sign of the dividend, so with 8 colors -1 % 8 is -1 and
                // the fix below turns it into 7, wrapping backwards to the last color.
                int nwork = (__Config.FontWheelNo % CFusenDefs.DEFFONTCOLOR.Length);
                if (nwork < 0)
                {
                    nwork = nwork + CFusenDefs.DEFFONTCOLOR.Length;
                }
                Color c = Color.FromArgb(CFusenDefs.DEFFONTCOLOR[nwork]);
                // The palette holds plain 0xRRGGBB integers whose alpha byte is 0, so full alpha
                // is forced or the text would be invisible.
                c = Color.FromArgb(255, c.R, c.G, c.B);
                _SetAColor(c);
                bRequestSave = true;
            }
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if ((e.Delta * SystemInformation.MouseWheelScrollLines) < 0)
                {
                    // The limits stop the size at 6 and 72 points; at a limit the size stays equal
                    // and no new Font is built or saved.
                    if (6 < fontsize) { fontsize--; }
                }
                else
                {
                    if (fontsize < 72) { fontsize++; }
                }
                if (fontsize != attr.AFont.Size)
                {
                    Font fnt = new Font(attr.AFont.FontFamily, fontsize, attr.AFont.Style);
                    _SetAFont(fnt);
                    bRequestSave = true;
                }
            }
        }
        #endregion
        #endregion

        #region LoadPluginインターフェースの処理
        /// <summary>
        /// Attaches plugin number plugin_id to this note; 0 means no plugin. A matching plugin is
        /// cloned, initialized with the text box and its current body, and the timer is started for
        /// its refreshes; a plugin menu name adds and shows the plugin menu item. The plugin's
        /// flags then decide the text box's enabled state, visibility, edit part and scroll bars,
        /// and the mail item is disabled.
        /// </summary>
        private void loadPlugIn(int plugin_id)
        {
            if (plugin_id == 0)
            {
                return;
            }
            foreach (PluginInfo plugin in __Config.plugins)
            {
                if (plugin.id == plugin_id)
                {
                    this.plugin = clonePlugin(plugin_id); //プラグインインスタンス変数
                    this.plugin.Initialize(this.UserControlTextBox, this.UserControlTextBox.Text);
                    this.SystemTimer.Interval = 500;
                    this.SystemTimer.Start();
                    if (plugin.plugin.menuname != "")
                    {
                        this.プラグインメニューToolStripMenuItem.Click += new System.EventHandler(this.PluginMenuItem_Click);
                        this.プラグインメニューToolStripMenuItem.Text = plugin.plugin.menuname;
                        this.プラグインメニューToolStripMenuItem.Visible = true;
                    }
                    break;
                }
            }
            // Reached when no installed plugin has this id; the shared error plugin stands in so
            // the flag reads below have an object to use.
            if (this.plugin == null)
            {
                this.plugin = __Config.pluginerror; //プラグインインスタンス変数
            }

            // A plugin that hides the link button forces the link position to the right, so no
            // left padding is reserved for it.
            if (!this.plugin.bVisibleLinkButton)
            {
                this.attr.linkPos = CFusenDefs.LINKPOSRIGHT;  //リンクボタンを右にする属性
                bLinkPos2Padding(attr.linkPos);
            }
            this.UserControlTextBox.Enabled = this.plugin.bEnableControl;
            this.UserControlTextBox.Visible = this.plugin.bVisibleControl;
            this.UserControlTextBox.EditVisible = this.plugin.bVisibleEdit;
            this.UserControlTextBox.EditScrollBars = this.plugin.scrollbars;
            this.付箋をメール送信YToolStripMenuItem.Enabled = false;
            // Link pasting is offered only when the plugin shows the link button.
            this.リンクの貼り付けLToolStripMenuItem.Enabled = this.plugin.bVisibleLinkButton;
        }
        #endregion

        #region LoadFusenファイルから付箋を再現する
        /// <summary>
        /// Rebuilds a note from its file. Files smaller than CFusenDefs.MIN_FUSEN_SIZ, missing ones
        /// included since GetFileSize returns 0 for them, are ignored and the note keeps its
        /// current state. After the header and body are applied, the path fields are re-derived
        /// from the loaded name and the link button is shown if one of the three link files is
        /// usable, checked in the order .NDL, .lnk, .url.
        /// </summary>
        public void LoadFusen(string strFileLoad)
        {
            //サイズチェック
            if (GetFileSize(strFileLoad) < CFusenDefs.MIN_FUSEN_SIZ)
            {
                return;
            }

            // File.ReadAllText recognises the UTF-8 byte order mark that SaveFusen's Encoding.UTF8
            // writes, so the text round-trips.
            this.UserControlTextBox.Text = File.ReadAllText(strFileLoad);
            // The first line of the file is the attribute header. It is parsed here and removed
            // from the text just below.
            this.attr.Assign(this.UserControlTextBox.Lines[0]);

            UserControlTextBox.Lines = UserControlTextBox.Lines.Skip(1).ToArray();
            // The plugin is loaded after the header line is gone, so Initialize receives the body
            // only.
            if (20 <= this.attr.nCal && this.plugin == null)
            {
                this.loadPlugIn(attr.nCal);
            }

            // Same 41 to 100 percent rule as in frmInitialize, applied to the opacity read from
            // the header.
            if (40 < this.attr.Opacity && this.attr.Opacity <= 100)
            {
                this.Opacity = (double)this.attr.Opacity / 100.0f;
            }
            this.attr2form();

            strFile = strFileLoad;
            // The three link paths use the configured folder plus the loaded file's base name, so
            // a note file outside strDir gets link paths in strDir.
            strLink = Path.Combine(__Config.Config.strDir, Path.GetFileNameWithoutExtension(strFile) + ".NDL");
            strWinLnk = Path.Combine(__Config.Config.strDir, Path.GetFileNameWithoutExtension(strFile) + ".lnk");
            strUrl = Path.Combine(__Config.Config.strDir, Path.GetFileNameWithoutExtension(strFile) + ".url");
            SetListEntry();

            // Link detection runs only for text notes and plugins that show the link button; for
            // other plugin notes bWithLink keeps its previous value.
            if (plugin == null || plugin.bVisibleLinkButton)
            {
                if (IsValidLinkTarget(strLink))
                {
                    bWithLink = true;
                }
                else if (IsValidLinkTarget(strWinLnk))
                {
                    bWithLink = true;
                }
                else if (IsValidLinkTarget(strUrl))
                {
                    bWithLink = true;
                }
                else
                {
                    bWithLink = false;
                }
                bLink.Visible = bWithLink;
                bLink.BringToFront();
            }
        }
        #endregion

        #region SaveFusenFile 付箋を保存
        /// <summary>
        /// Writes the note to strFileSave as the attribute header, CRLF, then the body, in UTF-8.
        /// When the window is maximized or minimized, RestoreBounds supplies the normal-state
        /// geometry, so reopening never restores the maximized size as the note's own size.
        /// </summary>
        public void SaveFusen(string strFileSave)
        {
            if (WindowState == FormWindowState.Normal)
            {
                attr.x = this.Left;
                attr.y = this.Top;
                attr.w = this.Width;
                attr.h = this.Height;
            }
            else
            {
                attr.x = RestoreBounds.Left;
                attr.y = RestoreBounds.Top;
                attr.w = RestoreBounds.Width;
                attr.h = RestoreBounds.Height;
            }

            string s = attr.ToString();
            // LoadFusen reads this back by taking Lines[0] as the header and skipping it, so the
            // header must stay one line.
            File.WriteAllText(strFileSave, s + "\r\n" + this.UserControlTextBox.Text, System.Text.Encoding.UTF8);
            SetListEntry();
        }

        // 付箋リスト2の並べ替えに使うファイル名とタイトルを更新する
        private void SetListEntry()
        {
            // Refreshes every list entry for this note with the keys procAllFusen2 sorts on, the
            // base file name and the menu title, which change after a load or an edit.
            foreach (OneFusen f in __Config.fusenlist2.Where(o => o.fusen == this))
            {
                f.strFile = Path.GetFileNameWithoutExtension(strFile);
                f.strTitle = __Util.GetMenuTitle(this);
            }
        }

        public void SaveFusenFile()
        {
            SaveFusen(strFile);
        }
        #endregion

        /// <summary>
        /// A double click on the note, as reported by the snapping base class, switches to edit
        /// mode.
        /// </summary>
        public override void mouse_DoubleClick(Message m)
        {
            ToEdit();
        }

        #region 特殊なキー操作を操作する関数
        public override void MyKeyDown(Message m)
        {
        }
        #endregion

        /* WndProc関数を再定義 */
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // The base class handles the message first; the checks below only add behaviour
            // afterwards. A non-client left click or WM_SETCURSOR while the alarm is flashing
            // (state 1) acknowledges it (state 2). A non-client right click opens the context menu
            // at the cursor. Non-client moves and leaves drive the tooltip logic, and WM_OPENLINK,
            // posted by another note's list menu, opens this note's link.
            base.WndProc(ref m);
            if (m.Msg == WinFormDefs.WM_NCLBUTTONDOWN)
            {
                if (this.bStopAlert == 1)
                {
                    this.bStopAlert = 2;
                }
            }
            if (m.Msg == WinFormDefs.WM_SETCURSOR)
            {
                if (this.bStopAlert == 1)
                {
                    this.bStopAlert = 2;
                }
            }
            if (m.Msg == WinFormDefs.WM_NCRBUTTONDOWN)
            {
                this.contextMenuStrip1.Show(Cursor.Position);
            }
            if (m.Msg == WinFormDefs.WM_NCMOUSEMOVE)
            {
                this.MyMouseMove();
            }
            if (m.Msg == WinFormDefs.WM_NCMOUSELEAVE)
            {
                this.MyMouseLeave();
            }
            if (m.Msg == WinFormDefs.WM_OPENLINK)
            {
                this._OpenLink();
            }
        }

        #region 電子付箋ウィンドウのメッセージを操作する関数
        /// <summary>
        /// Repaints the whole note; plugins that draw on the form itself are redrawn at once
        /// through a temporary Graphics, which is disposed right after.
        /// </summary>
        private void frmPostIt_Resize(object sender, EventArgs e)
        {
            this.Invalidate();

            if (plugin != null)
            {
                if (plugin.nUseWindowHandle == UseWindowHandleType.FusenAndControl || plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly)
                {
                    Graphics g = this.CreateGraphics();
                    plugin_Paint(g);
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// Hands the note file path and body to the plugin's own menu action, then repaints for
        /// plugins that draw on the form.
        /// </summary>
        private void PluginMenuItem_Click(Object sender, EventArgs e)
        {
            plugin.menu(strFile, UserControlTextBox.Text);

            if (plugin != null)
            {
                if (plugin.nUseWindowHandle == UseWindowHandleType.FusenAndControl || plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly)
                {
                    Graphics g = this.CreateGraphics();
                    plugin_Paint(g);
                    g.Dispose();
                }
            }
        }
        /// <summary>
        /// Draws the frame in the frame color, width and dash style, then lets a plugin draw unless
        /// the text box is enabled (edit mode). With an inset pen a 1-pixel frame must use Width-1
        /// and Height-1 to stay inside the window, while wider pens are drawn inward from the full
        /// bounds.
        /// </summary>
        private void frmPostIt_Paint(Object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(this.attr.fmColor, this.attr.fmWidth))
            {
                Graphics g = e.Graphics;
                pen.Alignment = PenAlignment.Inset;
                pen.DashStyle = this.attr.fmStyle;
                if (this.attr.fmWidth == 1)
                {
                    g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                }
                else
                {
                    g.DrawRectangle(pen, 0, 0, this.Width, this.Height);
                }
                pen.Dispose();

                if (this.UserControlTextBox.Enabled)
                {
                    // In edit mode the text box covers the note and the plugin must not draw over
                    // it.
                    return;
                }
                this.UserControlTextBox.Refresh();

                if (plugin != null)
                {
                    FormWindowState sts = WindowState;
                    plugin_Paint(g);
                    // A plugin may change WindowState through the ref argument; if it did, the
                    // note is painted again at its new size.
                    if (WindowState != sts)
                    {
                        this.Invalidate();
                    }
                }
            }
        }

        #endregion

        #region 編集モード、非編集モードを切り替える関数
        /// <summary>
        /// Plugins with bEnableEdit false keep their note in view mode. Otherwise the link button
        /// is hidden, the text box is enabled and shown with its edit part, the save button is
        /// brought in front, and focus moves into the text.
        /// </summary>
        private void ToEdit()
        {
            if (plugin != null && !plugin.bEnableEdit)
            {
                return;
            }

            this.bLink.Visible = false;
            this.UserControlTextBox.Enabled = true;
            this.UserControlTextBox.Visible = true;
            this.UserControlTextBox.EditVisible = true;
            this.UserControlTextBox.BackColor = this.attr.bkColor;

            this.bSave.Visible = true;
            this.bSave.BringToFront();

            UserControlTextBox.Focus();
        }

        /// <summary>
        /// Leaves edit mode; ActiveControl is cleared first so the text box loses focus before it
        /// is disabled. Text notes, and notes without a plugin, show a disabled text box as a
        /// read-only view; plugin notes take visibility and enabled state from the plugin's flags.
        /// </summary>
        private void ToView()
        {
            this.ActiveControl = null;

            this.bSave.Visible = false;
            this.bSave.TabStop = false;
            this.bLink.Visible = this.bWithLink;

            if (this.attr.nCal < 10 || plugin == null)
            {
                this.UserControlTextBox.Visible = true;
                this.UserControlTextBox.EditVisible = true;
                this.UserControlTextBox.Enabled = false;
            }
            else
            {
                this.UserControlTextBox.Visible = plugin.bVisibleControl;
                this.UserControlTextBox.EditVisible = plugin.bVisibleEdit;
                this.UserControlTextBox.Enabled = plugin.bEnableControl;
            }
        }
        #endregion

        /// <summary>
        /// Returns to view mode and writes the file; frmPostIt_Deactivate calls this too, so
        /// leaving a note while editing saves it.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            this.ToView();
            this.SaveFusenFile();
        }

        #region 枠の幅を設定する関数
        /// <summary>
        /// Only stores the width; attr2form recomputes padding, the snapping border width and the
        /// check marks, and Invalidate redraws the frame.
        /// </summary>
        private void _SetfmWidth(int w)
        {
            this.attr.fmWidth = w;
            this.attr2form();
            this.Invalidate();
        }

        private void 枠の線幅VToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the width, "1" to "9".
            int w = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
            _SetfmWidth(w);
            bRequestSave = true;
        }
        #endregion

        #region 入力エリアのフォントを設定する関数

        /// <summary>
        /// Font changes are recorded for the next save rather than written at once; the font dialog
        /// saves immediately afterwards anyway.
        /// </summary>
        private void _SetAFont(Font f)
        {
            this.UserControlTextBox.Font = f;
            this.attr.AFont = f;
            this.attr2form();
            this.Invalidate();
            bRequestSave = true;
        }

        /// <summary>
        /// Offers 4 to 72 points together with a color; on OK font and color are applied and the
        /// file is saved, while cancel leaves everything unchanged. Ctrl+wheel later limits sizes
        /// to 6 to 72.
        /// </summary>
        private void フォントEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FontDialog fonts = new FontDialog();
            fonts.Font = UserControlTextBox.Font;
            fonts.Color = UserControlTextBox.ForeColor;
            fonts.MaxSize = 72;
            fonts.MinSize = 4;
            fonts.FontMustExist = true;
            fonts.AllowVerticalFonts = false;
            fonts.ShowColor = true;
            fonts.ShowEffects = true;
            fonts.FixedPitchOnly = false;
            fonts.AllowVectorFonts = true;

            if (fonts.ShowDialog() != DialogResult.Cancel)
            {
                _SetAFont(fonts.Font);
                _SetAColor(fonts.Color);
                SaveFusenFile();
            }
        }
        #endregion

        #region 付箋を削除する関数

        /// <summary>
        /// Removes the note: a text note is saved first when bAutoDateTime is set, then the window
        /// closes. With Shift held the .txt and all three link files are deleted; otherwise each
        /// one that exists is moved into the backup folder, overwriting a same-named file there.
        /// The folder and base name are captured before Close because the closing handlers remove
        /// the note from the list and dispose the plugin.
        /// </summary>
        private void _Peeloff()
        {
            if(__Config.Config.bAutoDateTime && attr.nCal < 10)
            {
                SaveFusen(strFile);
            }
            string sDir = __Config.Config.strDir;
            string sFile = Path.GetFileNameWithoutExtension(strFile);
            string sBak = __Config.Config.strBak;   //バックアップフォルダー
            this.Close();
            // The Shift state is read after the window has closed, so the key must still be held
            // at that point.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                File.Delete(Path.Combine(sDir, sFile + ".txt")); //元ファイル削除
                File.Delete(Path.Combine(sDir, sFile + ".NDL")); //リンクファイル削除
                File.Delete(Path.Combine(sDir, sFile + ".lnk")); //リンクファイル削除
                File.Delete(Path.Combine(sDir, sFile + ".url")); //リンクファイル削除
            }
            else
            {
                if(File.Exists(Path.Combine(sDir, sFile + ".txt")))
                {
                    FileSystem.MoveFile(Path.Combine(sDir, sFile + ".txt"), Path.Combine(sBak, sFile + ".txt"), true); //ファイル移動
                }
                if(File.Exists(Path.Combine(sDir, sFile + ".NDL")))
                {
                    FileSystem.MoveFile(Path.Combine(sDir, sFile + ".NDL"), Path.Combine(sBak, sFile + ".NDL"), true); //リンクファイル移動
                }
                if(File.Exists(Path.Combine(sDir, sFile + ".lnk")))
                {
                    FileSystem.MoveFile(Path.Combine(sDir, sFile + ".lnk"), Path.Combine(sBak, sFile + ".lnk"), true); //リンクファイル移動
                }
                if (File.Exists(Path.Combine(sDir, sFile + ".url")))
                {
                    FileSystem.MoveFile(Path.Combine(sDir, sFile + ".url"), Path.Combine(sBak, sFile + ".url"), true); //リンクファイル移動
                }
            }
        }

        private void はがすCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _Peeloff();
        }
        #endregion

        #region　雛形から任意の属性の新規付箋を作る関数

        private CFusenAttr MakeNewAttr(int t)
        {
            // Template attributes with plugin id t and the link on the right. Callers then
            // overwrite what must carry over.
            CFusenAttr newattr = new CFusenAttr(LoadAttrFromTemplate(t));
            newattr.nCal = t;
            newattr.linkPos = CFusenDefs.LINKPOSRIGHT;

            return newattr;
        }

        /// <summary>
        /// Restyles this note from template t without changing what it is: plugin number, link
        /// side, alarm time and flag and the normal-state bounds are copied back over the template
        /// values before Assign, so only looks such as colors, font and frame change.
        /// </summary>
        private void _ApplyAttr(int t)
        {
            CFusenAttr newattr = MakeNewAttr(t);
            // RestoreBounds is used when the note is maximized or minimized so the normal size is
            // kept.
            Rectangle r = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
            newattr.nCal = attr.nCal;
            newattr.linkPos = attr.linkPos;
            newattr.tDoTime = attr.tDoTime;
            newattr.bAlert = attr.bAlert;
            newattr.x = r.Left;
            newattr.y = r.Top;
            newattr.w = r.Width;
            newattr.h = r.Height;
            attr.Assign(newattr);
            attr2form();
            Invalidate();
        }

        /// <summary>
        /// Creates, saves and shows a new note and returns it. t below 0 copies this note's
        /// attributes 10 pixels down and right, same size, link on the right, alarm cleared.
        /// Otherwise template or plugin t is used, placed 10 pixels off this note's normal bounds,
        /// with this note's size only for text templates (t below 10). bFromLua reaches the
        /// constructor only in the template branch.
        /// </summary>
        private frmPostIt _NewFusen(int t, bool bFromLua=false)
        {
            frmPostIt f;
            CFusenAttr newattr;

            if (t < 0)
            {
                newattr = new CFusenAttr(attr);
                newattr.x = (this.Left + 10);
                newattr.y = (this.Top + 10);
                newattr.w = this.Width;
                newattr.h = this.Height;
                newattr.linkPos = CFusenDefs.LINKPOSRIGHT;
                // dtBase stands for "no alarm time"; AddFusenList and the alert dialog treat times
                // not after it as unset.
                newattr.tDoTime = __Config.dtBase;
                newattr.bAlert = false;
                f = new frmPostIt(newattr); //付箋の動作を開始
            }
            else
            {
                newattr = MakeNewAttr(t);
                Rectangle r = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
                newattr.nCal = t;
                newattr.linkPos = attr.linkPos;
                newattr.x = r.Left + 10;
                newattr.y = r.Top + 10;
                newattr.tDoTime = __Config.dtBase;
                newattr.bAlert = false;
                if (newattr.nCal < 10)
                {
                    newattr.w = r.Width;
                    newattr.h = r.Height;
                }
                f = new frmPostIt(newattr, bFromLua); //付箋の動作を開始
            }
            // For text notes with bAutoDateTime the body starts as the creation time in yyyy/MM/dd
            // HH:mm:ss.
            if(newattr.nCal < 10 && __Config.Config.bAutoDateTime)
            {
                f.UserControlTextBox.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            }
            f.attr2form();
            // Saving right away creates the .txt file, so the new note exists on disk before
            // anything is typed.
            f.SaveFusenFile();
            f.Show();
            f.Refresh();
            f.UpdateStyles();
            return f;
        }

        private void MakeNew(Object sender, EventArgs e)
        {
            _NewFusen(-1, false);
        }

        /// <summary>
        /// The Tag is a template number 0 to 9 or a plugin id. Shift+click restyles this note from
        /// that template and saves it; a plain click creates a new note.
        /// </summary>
        private void MakeFromTemplate(Object sender, EventArgs e)
        {
            int t = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());

            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                _ApplyAttr(t);
                SaveFusenFile();
                this.Show();
            }
            else
            {
                _NewFusen(t, false).Show();
            }
        }
        #endregion

        #region 枠の色、背景色、文字色を設定する関数

        #region 背景色を設定する関数
        /// <summary>
        /// Changes the background of the form, the text box and the buttons' text color, which is
        /// kept equal to the background so the flat buttons blend in.
        /// </summary>
        private void _SetFusenBackColor(Color c)
        {
            UserControlTextBox.BackColor = c;
            BackColor = c;
            bLink.ForeColor = c;
            bSave.ForeColor = c;
            attr.bkColor = c;
        }
        private void 背景色BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current background with the default background palette as
            // swatches; only OK applies, saves and redraws.
            MyColorDialog cd = new MyColorDialog(attr.bkColor, CFusenDefs.DEFBACKCOLOR);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                _SetFusenBackColor(cd.Color);
                SaveFusenFile();
                this.Invalidate();
            }
        }
        #endregion

        #region 入力エリアの文字色
        /// <summary>
        /// attr2form reapplies everything, so the new color also reaches the text box in plugin
        /// notes through the AColor line there.
        /// </summary>
        private void _SetAColor(Color c)
        {
            UserControlTextBox.ForeColor = c;
            attr.AColor = c;
            attr2form();
            Invalidate();
        }

        private void 文字色CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyColorDialog cd = new MyColorDialog(attr.AColor, CFusenDefs.DEFFONTCOLOR);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                _SetAColor(cd.Color);
                SaveFusenFile();
            }
        }
        #endregion

        #region 枠の色を設定する関数
        /// <summary>
        /// The frame is drawn only in frmPostIt_Paint, so storing the color and invalidating is
        /// enough.
        /// </summary>
        private void _SetfmColor(Color c)
        {
            attr.fmColor = c;
            Invalidate();
        }

        private void 枠の色GToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sixteen preset frame colors as 0xRRGGBB values, offered as the dialog's swatches.
            MyColorDialog cd = new MyColorDialog(attr.fmColor, new int[]
            {
                0x000000, //black
                0xFFFFFF, //white
                0xFF0000, //red
                0xFF6600, //orange
                0xFFCC00, //dark yellow
                0xFFFF00, //yellow
                0x66CC00, //yellow green
                0x00CC00, //green
                0x00CCCC, //cyan
                0x0099FF, //light blue
                0x0000CC, //blue
                0x6600CC, //purple
                0x993399, //plum
                0xCC3399, //magenta
                0xFF0099, //red purple
                0xFF3366  //light red
            });
            if (cd.ShowDialog() == DialogResult.OK)
            {
                _SetfmColor(cd.Color);
                SaveFusenFile();
            }
        }
        #endregion

        #region 枠の種類を設定する関数
        private void _SetfmStyle(DashStyle ds)
        {
            attr.fmStyle = ds;
            Invalidate();
        }

        private void 枠の線種XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tags 0 to 4 are cast straight to DashStyle (Solid through DashDotDot); the change is
            // flagged for saving and attr2form moves the check mark.
            DashStyle ds = (DashStyle)Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
            _SetfmStyle(ds);
            bRequestSave = true;
            attr2form();
        }
        #endregion

        #endregion

        #region 最前面に固定する・解除する関数
        private void _SetTopFlag(bool b)
        {
            this.TopMost = b;
            this.attr.bTopFlag = b;
        }

        private void 最前面に固定TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item has CheckOnClick, so Checked already holds the new state when Click fires.
            bool b = ((ToolStripMenuItem)sender).Checked;
            _SetTopFlag(b);
            bRequestSave = true;
            attr2form();
        }
        #endregion

        #region 電子付箋ウィンドウを、全表示・最前面にする、全表示・背面に回す。

        //全てのフォームを手前に持ってくる
        private void _ShowAllFusen(bool b)
        {
            // With true every note is shown and then activated in sort order, so the last note in
            // that order ends up in front; with false each note is sent to the bottom of the
            // z-order.
            dgtFusen showFusen;
            if (b)
            {
                showFusen = f => f.Show();
                showFusen += f => f.Activate();
            }
            else
            {
                // HWND_BOTTOM sends every note to the back and leaves it shown.
                showFusen = f => SetWindowPos(f.Handle, 1 /*HWND_BOTTOM*/, 0, 0, 0, 0, 0x13 /*SWP_NOSIZE|SWP_NOMOVE|SWP_NOACTIVATE*/);
            }
            procAllFusen2(showFusen);
        }

        #endregion

        private void frmPostIt_Deactivate(object sender, EventArgs e)
        {
            // The text box is enabled only in edit mode, so leaving the note while editing commits
            // the text and returns to view mode.
            if (this.UserControlTextBox.Enabled)
            {
                bSave_Click(sender, e);
            }
        }

        private void frmPostIt_Move(object sender, EventArgs e)
        {
            // Moves while hidden, such as the positioning done before a new note is shown, do not
            // count as a user drag.
            if (this.Visible)
            {
                this.moving = true;
            }
        }

        private void frmPostIt_ResizeBegin(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.moving = true;
            }
        }

        /// <summary>
        /// ResizeEnd also follows a plain move drag, so the new position and size are copied into
        /// attr and flagged for saving; plugins drawing on the form are then repainted at the new
        /// size.
        /// </summary>
        private void frmPostIt_ResizeEnd(object sender, EventArgs e)
        {
            if (this.moving)
            {
                this.attr.x = this.Left;
                this.attr.y = this.Top;
                this.attr.w = this.Width;
                this.attr.h = this.Height;

                bRequestSave = true;
            }
            this.moving = false;

            if (plugin != null)
            {
                if (plugin.nUseWindowHandle == UseWindowHandleType.FusenAndControl || plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly)
                {
                    Graphics g = this.CreateGraphics();
                    plugin_Paint(g);
                    g.Dispose();
                }
            }
        }

        private void アプリを閉じるQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each note is disposed in sort order, and the Dispose defined above saves it, before
            // the application exits.
            dgtFusen toDispose = f => f.Dispose();
            procAllFusen2(toDispose);       //全部のフォームを閉じる

            Application.Exit();
        }

        // 時刻の到達を監視する時計
        private void tTimer_Tick(object sender, EventArgs e)
        {
            // The alarm fires when tDoTime and the current time format to the same text.
            // Formatting drops fractions of a second and the timer ticks every 500 ms, so roughly
            // two ticks fall in the matching second and the first one fires. Firing sets state 1,
            // disarms the alarm, stops the timer for text notes and starts the flashing highlight.
            if ((this.bStopAlert == 0) && this.attr.bAlert)
            {
                if (this.attr.tDoTime.ToString() == DateTime.Now.ToString())
                {
                    this.bStopAlert = 1;
                    this.attr.bAlert = false;

                    // bAlert was cleared two lines above, so a text note always takes the Stop
                    // branch here, while a plugin note keeps its timer for refreshes.
                    if (attr.nCal < 10 && !attr.bAlert)
                    {
                        SystemTimer.Stop(); //テキスト付箋で、予定アラームがない場合は監視不要
                    }
                    else
                    {
                        SystemTimer.Start();
                    }

                    __Util.StandoutFusen(this, int.MaxValue, 50);
                }
            }
            // Plugin refresh: skipped while a drag is in progress, without a plugin, for plugins
            // whose Interval is below 500 ms or that draw only on the form, and until the
            // stopwatch reaches Interval; with Interval 1000 and 500 ms ticks roughly every second
            // tick refreshes.
            if (this.moving)
            {
                return;
            }
            if (this.plugin == null)
            {
                return;
            }
            if (this.plugin.Interval < 500)
            {
                return;
            }
            if (this.sw.ElapsedMilliseconds < this.plugin.Interval)
            {
                return;
            }
            if (this.plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly)
            {
                return;
            }
            this.sw.Reset();
            this.sw.Start();

            this.Refresh();
        }

        #region スナップ移動の設定を変更する
        /// <summary>
        /// Updates the snapping base class's fit and distance settings, which the constructor first
        /// took from the configuration.
        /// </summary>
        public void reset_snap(int nF, int nD)
        {
            nFitting = nF;
            nDistance = nD;
        }
        #endregion

        /// <summary>
        /// Finds the attribute string for template number t. t within strTemplate selects that
        /// saved template; any other value is looked up as a plugin id, using the plugin's template
        /// when it is not empty; otherwise, and for unknown ids, DEFAULTATTR. Plugin ids lower than
        /// strTemplate.Length are therefore never looked up as plugins.
        /// </summary>
        private string LoadAttrFromTemplate(int t)
        {
            string attrString = CFusenDefs.DEFAULTATTR;

            if (0 <= t && t < __Config.Config.strTemplate.Length)
            {
                attrString = __Config.Config.strTemplate[t];
            }
            else
            {
                IFusenPlugin plugin = findPlugin(t);
                if (plugin != null)
                {
                    if (plugin.template != "")
                    {
                        attrString = plugin.template;
                    }
                    else
                    {
                        attrString = CFusenDefs.DEFAULTATTR;
                    }
                }
                else
                {
                    attrString = CFusenDefs.DEFAULTATTR;
                }
            }

            return attrString;
        }

        private void toolStripMenuItem_SetTemp_Click(object sender, EventArgs e)
        {
            using (frmSetTempName f = new frmSetTempName())
            {
                // The Tag gives the template slot 1 to 9; the name dialog opens 10 pixels off the
                // note, prefilled with the slot's current name.
                int nt = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
                f.Location = new System.Drawing.Point(this.Left + 10, this.Top + 10);
                f.textTempName.Text = __Config.Config.strTempName[nt];
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // Stores this note's serialized attributes as the template, then runs
                    // attr2form on every note so all menus show the new name.
                    __Config.Config.strTemplate[nt] = attr.ToString();
                    __Config.Config.strTempName[nt] = f.textTempName.Text;
                    dgtFusen proc = ff => ff.attr2form();
                    procAllFusen2(proc);
                }
            }
        }

        private void _OpenFolder()
        {
            // Explorer's /select switch opens the folder with the note file selected; the quotes
            // keep paths with spaces intact.
            Process.Start("EXPLORER.EXE", string.Format("/select,\"{0}\"", strFile));
        }

        private void フォルダーを開くOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _OpenFolder();
        }

        #region 付箋からWin32 API関連

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);

        /// <summary>
        /// Win32 PostMessage
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern Int32 PostMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WinFormDefs.WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd, out WinFormDefs.WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// Used by _ShowAllFusen to send notes to the bottom of the z-order without moving,
        /// resizing or activating them.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        /// <summary>
        /// GetWindowLong and SetWindowLong let _Freeze read and change the extended window style.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);
        /// <summary>
        /// Win32 SendMessage
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 SendMessage(IntPtr hwnd, uint msg, int wParam, int lParam);

        #endregion

        #region カーソルの境界外（非クライアント領域も含む）へのマウス移動検出イベントを操作するイベント関数
        /// <summary>
        /// Treats the cursor as a 10 by 10 box that must lie fully inside the window, so within 10
        /// pixels of the right or bottom edge the cursor already counts as outside and the tooltip
        /// text is cleared.
        /// </summary>
        void MyMouseLeave()
        {
            Rectangle r1 = new Rectangle(Cursor.Position.X, Cursor.Position.Y, 10, 10);
            Rectangle r2 = new Rectangle(this.Left, this.Top, this.Width, this.Height);
            if (r2.Contains(r1))
            {
                return;//付箋内には残っている
            }

            toolTip1.SetToolTip(this.UserControlTextBox, "");//付箋の外に出たら、ツールチップ消す。
        }

        /// <summary>
        /// Tooltip guard for MyMouseMove: 0 ready, 1 while the tooltip is being shown, 2 after; the
        /// next move after a show only resets it to 0, so two moves are needed before another show.
        /// </summary>
        private int isShown = 0;
        /// <summary>
        /// Shows the whole body as a 3-second tooltip, but only for notes smaller than the
        /// configured hint width or height, while Alt is held, no mouse button is down, and no
        /// earlier tooltip text is still set.
        /// </summary>
        void MyMouseMove()
        {
            if (this.Width >= __Config.Config.nMinHintW &&
                this.Height >= __Config.Config.nMinHintH)
            {
                return;
            }

            if (!string.IsNullOrEmpty(toolTip1.GetToolTip(this.UserControlTextBox)))
            {
                return;//前のがまだ残っているときは出さない。
            }

            if ((Control.ModifierKeys & Keys.Alt) != Keys.Alt)
            {
                return; //ALT＋マウスオーバー以外なら、解除する。
            }
            if (Control.MouseButtons != MouseButtons.None)
            {
                return;//マウス押下中なら表示しない。本体をスライド中に出ない用に。
            }

            if (isShown == 1)
            {
                return;
            }
            else if (isShown == 2)
            {
                isShown = 0;
                return;
            }
            else
            {
                this.Activate();
                // The tooltip's window handle is not public, so it is read by reflection;
                // TTM_SETMAXTIPWIDTH set to the note's width makes long text wrap within the note
                // instead of running off in one line.
                SendMessage((IntPtr)typeof(ToolTip).InvokeMember("Handle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, toolTip1, null), 0x418 /*TTM_SETMAXTIPWIDTH*/, 0, Width);
                isShown = 1;
                toolTip1.Show(UserControlTextBox.Text, this, 10, 10, 3000);
                isShown = 2;
            }
        }

        #endregion

        #region リンクの開く・貼り付けの処理追加
        /// <summary>
        /// Both flags are captured when the context menu opens: Shift lists only linked notes and
        /// opens their links, Control lists only notes with an armed alarm.
        /// </summary>
        private bool bOpenLinkMode = false;
        private bool bAlertOnly = false;
        //付箋アイコンでのリンクを開く
        private void _OpenLink()
        {
            // Opens the first usable link in the order .NDL, .lnk, .url through the shell;
            // exceptions from Process.Start reach the caller, and bLink_Click turns them into a
            // message box.
            if (IsValidLinkTarget(strLink))
            {
                Process.Start(strLink);
            }
            else if (IsValidLinkTarget(strWinLnk))
            {
                Process.Start(strWinLnk);
            }
            else if (IsValidLinkTarget(strUrl))
            {
                Process.Start(strUrl);
            }
        }

        //付箋アイコンから、リンク先を開く。
        private void bLink_Click(object sender, EventArgs e)
        {
            try
            {
                _OpenLink();
            }
            catch
            {
                MessageBox.Show("リンク先が表示できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //既存付箋アクティブ化。開いている付箋が多くて快適に使えないのを改善追加
        private void contextMenuStrip1_frmPostitActive(Object sender, EventArgs e)
        {
            // The Tag holds the target note's window handle as decimal text, written by
            // AddFusenList; every open note with that handle gets the action.
            string handle = ((ToolStripMenuItem)sender).Tag.ToString();

            foreach (System.Windows.Forms.Form f0 in Application.OpenForms)
            {
                if (f0 is frmPostIt)
                {
                    frmPostIt f1 = (frmPostIt)f0;
                    if (f1.Handle.ToString() == handle)
                    {
                        if (bOpenLinkMode)
                        {
                            // In link mode the target note is told to open its own link through
                            // WM_OPENLINK, which its WndProc handles, instead of being brought
                            // forward.
                            PostMessage(f1.Handle, WinFormDefs.WM_OPENLINK, IntPtr.Zero, IntPtr.Zero);
                        }
                        else
                        {
                            f1.Show();
                            f1.Activate();
                            __Util.StandoutFusen(f1, 30, 50);
                        }
                    }
                }
            }
        }

        //ここから付箋リストの中から名前抽出して、メニュー追加
        private void AddFusenList(System.Windows.Forms.Form _f)
        {
            // Adds one list-menu entry for note _f, skipping notes without a link in link mode and
            // unarmed notes in alarm-only mode. The icon is chosen in order: link and armed alarm,
            // link only, armed alarm still in the future, then Alert0 for any alarm time set after
            // dtBase.
            frmPostIt f = (frmPostIt)_f;
            if (bOpenLinkMode && !f.bWithLink)
            {
                return;
            }
            if (bAlertOnly && !f.attr.bAlert)
            {
                return;
            }

            ToolStripMenuItem tm = new ToolStripMenuItem();
            tm.Tag = f.Handle.ToString();
            tm.Click += new System.EventHandler(this.contextMenuStrip1_frmPostitActive);

            if (f.bWithLink && f.attr.bAlert)
            {
                tm.Image = Resources.LinkAndAlert;
            }
            else if (f.bWithLink)//リンクあるなら。
            {
                tm.Image = Resources.Link;
            }
            else if (f.attr.bAlert && DateTime.Now < f.attr.tDoTime)//アラームだけ設定してあるなら。
            {
                tm.Image = Resources.Alert;
            }
            else if (__Config.dtBase < f.attr.tDoTime) //アラーム時刻が設定されているなら。
            {
                tm.Image = Resources.Alert0;//opacity20%で、アラートを0で表現する。
            }
            tm.Text = __Util.GetMenuTitle(f);

            付箋一覧ToolStripMenuItem.DropDownItems.Add(tm);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }

        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            // Modifier keys are read when the menu has opened, so holding Shift or Control while
            // opening decides which list appears.
            bOpenLinkMode = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            bAlertOnly = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            // The list is rebuilt on every opening in procAllFusen2 sort order, so it reflects
            // notes created or closed since last time.
            付箋一覧ToolStripMenuItem.DropDownItems.Clear();
            procAllFusen2(AddFusenList);
        }
        #endregion

        #region リンクファイルを作る関数

        /// <summary>
        /// Writes the pasted text verbatim, followed by a line break, as a .NDL file encoded in
        /// Shift_JIS, overwriting any existing file.
        /// </summary>
        private void CreateNotesLink(string s, string ShortcutPath)
        {
            Encoding enc = Encoding.GetEncoding("shift_jis");

            using (StreamWriter file = new StreamWriter(ShortcutPath, false, enc))
            {
                file.WriteLine(s);
                file.Close();
            }
        }
        /// <summary>
        /// Creates a .lnk shortcut through a late-bound COM shell object: CreateShortcut at
        /// ShortcutPath, set TargetPath, Save; both COM objects are released at the end so none
        /// stays alive until finalization.
        /// </summary>
        private void CreateShortCut(string targetPath, string ShortcutPath)
        {
            Type shellObjectType = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
            object shellObject = Activator.CreateInstance(shellObjectType);
            object shellLink = shellObjectType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shellObject, new object[] { ShortcutPath });
            shellObjectType.InvokeMember("TargetPath", BindingFlags.SetProperty, null, shellLink, new object[] { targetPath });
            shellObjectType.InvokeMember("Save", BindingFlags.InvokeMethod, null, shellLink, null);
            Marshal.FinalReleaseComObject(shellLink);
            Marshal.FinalReleaseComObject(shellObject);
        }
        /// <summary>
        /// Removes all three link files, so after a new link is written only one kind exists and
        /// _OpenLink's order does not pick a stale one.
        /// </summary>
        private void DeleteShortCut()
        {
            if (File.Exists(strLink))
            {
                File.Delete(strLink);
            }
            if (File.Exists(strWinLnk))
            {
                File.Delete(strWinLnk);
            }
            if (File.Exists(strUrl))
            {
                File.Delete(strUrl);
            }
        }
        /// <summary>
        /// Writes a two-line Internet shortcut, the section header and a URL= line, in Shift_JIS.
        /// </summary>
        private void CreateUrlShortCut(string targetUrl, string ShortcutPath)
        {
            Encoding enc = Encoding.GetEncoding("shift_jis");

            using (StreamWriter file = new StreamWriter(ShortcutPath, false, enc))
            {
                file.WriteLine("[InternetShortcut]");
                file.WriteLine("URL=" + targetUrl);
                file.Close();
            }
        }
        /// <summary>
        /// Blank means nothing left after removing CR and LF: "\r\n\r\n" is blank, while a single
        /// space is not.
        /// </summary>
        private bool isBlankFusen(string strFusen)
        {
            char[] cc = { '\r', '\n' };
            if (cc.Aggregate(strFusen, (string s, char c) => s.Replace(c.ToString(), "")) == "")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 0 for a missing file instead of throwing, which LoadFusen and IsValidLinkTarget
        /// rely on.
        /// </summary>
        private long GetFileSize(string filename)
        {
            if (!File.Exists(filename))
            {
                return 0;
            }
            FileInfo fi = new FileInfo(filename);
            return fi.Length;
        }
        /// <summary>
        /// Directories are valid, missing paths are not, and .NDL, .LNK and .URL files count only
        /// when larger than 16 bytes; any other existing file is valid. A 10-byte .url is rejected,
        /// a 10-byte .txt accepted.
        /// </summary>
        private bool IsValidLinkTarget(string filename)
        {
            if (Directory.Exists(filename))
            {
                return true;//ディレクトリなら即OK
            }
            if (!File.Exists(filename))
            {
                return false;//ファイルでないなら、即ng
            }
            string ext = Path.GetExtension(filename).ToUpper();
            if (ext == ".NDL" || ext == ".LNK" || ext == ".URL")
            {
                if (GetFileSize(filename) <= 16)
                {
                    return false;//中身のないリンクファイルはリンクと認めない。
                }
            }
            else
            {
                return true;//それ以外のファイルなら、存在するだけオッケ！
            }
            return true;
        }
        #endregion

        #region ドラッグアンドドロップの処理追加
        private void frmPostIt_DragDrop(object sender, DragEventArgs e)
        {
            // Handles dropped text or files. Control+drop clones this note and links the clone,
            // otherwise this note is the target. The link side comes from the configuration, or
            // when that is neither left nor right from where the drop lands; the link is then
            // written and the target saved.
            if (e.Data.GetDataPresent(typeof(string)) || e.Data.GetDataPresent(DataFormats.FileDrop))//新しい付箋を作る。
            {
                frmPostIt f = null;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    f = _NewFusen(-1, false);
                    f.Show();
                }
                else
                {
                    f = this;
                }

                if (plugin != null)
                {
                    if (!plugin.bVisibleLinkButton)
                    {
                        f.attr.linkPos = CFusenDefs.LINKPOSRIGHT;  //リンクボタンを右にする属性
                    }
                }
                if (__Config.Config.nLinkPos == CFusenDefs.LINKPOSRIGHT)
                {
                    f.attr.linkPos = CFusenDefs.LINKPOSRIGHT;
                }
                else if (__Config.Config.nLinkPos == CFusenDefs.LINKPOSLEFT)
                {
                    f.attr.linkPos = CFusenDefs.LINKPOSLEFT;
                }
                else
                {
                    // With the free setting a drop right of centre puts the link right: width 200
                    // and a cursor 130 pixels from the left edge gives 100 < 130, so right.
                    if (this.Width / 2 < Cursor.Position.X - this.Left)
                    {
                        f.attr.linkPos = CFusenDefs.LINKPOSRIGHT;  //リンクボタンを右にする属性
                    }
                    else
                    {
                        f.attr.linkPos = CFusenDefs.LINKPOSLEFT;  //リンクボタンを左にする属性
                    }
                }
                f.attr2form();

                if (e.Data.GetDataPresent(typeof(string)))
                {
                    // The dropped text replaces any earlier link as a .url shortcut; with Shift,
                    // or when the body is blank, a text note also shows it as the body.
                    string s = e.Data.GetData(DataFormats.Text).ToString();
                    f.DeleteShortCut();
                    f.CreateUrlShortCut(s, f.strUrl);
                    //入力欄が空なら、ドラックドロップしてきたURLを表示する。
                    if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) || isBlankFusen(f.UserControlTextBox.Text))
                    {
                        if (attr.nCal < 10)
                        {
                            f.UserControlTextBox.Text = s;
                        }
                    }
                    if (attr.nCal < 10)
                    {
                        f.bWithLink = true;
                        f.bLink.Visible = true;
                        f.bLink.BringToFront();
                    }

                    if(plugin != null)
                    {
                        if (plugin.bVisibleLinkButton)
                        {
                            f.bWithLink = true;
                            f.bLink.Visible = true;
                            f.bLink.BringToFront();
                        }
                    }
                    f.SaveFusenFile();
                }
                else//ファイルがドロップされていて
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] fileList =
                        (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    // Only the first dropped file is used, and only when IsValidLinkTarget accepts
                    // it.
                    if (IsValidLinkTarget(fileList[0]))//更に、ドロップしたのがリンク先として有効なら
                    {
                        //リンク先をiconに入れる。
                        string tempfile = Path.GetRandomFileName();
                        if (Path.GetExtension(fileList[0]).ToUpper() == ".NDL")
                        {
                            File.Copy(fileList[0], tempfile);
                            f.DeleteShortCut();   //一時ファイルに写してから既存リンクを削除し、複写する
                            File.Copy(tempfile, f.strLink);
                        }
                        else if (Path.GetExtension(fileList[0]).ToUpper() == ".LNK")
                        {
                            File.Copy(fileList[0], tempfile);
                            f.DeleteShortCut();   //一時ファイルに写してから既存リンクを削除し、複写する
                            File.Copy(tempfile, f.strWinLnk);
                        }
                        else if (Path.GetExtension(fileList[0]).ToUpper() == ".URL")
                        {
                            File.Copy(fileList[0], tempfile);
                            f.DeleteShortCut();   //一時ファイルに写してから既存リンクを削除し、複写する
                            File.Copy(tempfile, f.strUrl);
                        }
                        else
                        {
                            // Any other file or folder becomes a .lnk shortcut pointing at it.
                            f.DeleteShortCut();
                            f.CreateShortCut(fileList[0], f.strWinLnk);
                        }

                        //入力欄が空なら、ドロップしてきたパス名のファイル名だけを表示する。
                        if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) || isBlankFusen(f.UserControlTextBox.Text))
                        {
                            if (attr.nCal < 10)
                            {
                                f.UserControlTextBox.Text = Path.GetFileNameWithoutExtension(fileList[0]);
                            }
                        }
                        if (attr.nCal < 10)
                        {
                            f.bWithLink = true;
                            f.bLink.Visible = true;
                            f.bLink.BringToFront();
                        }

                        if (plugin != null)
                        {
                            if (plugin.bVisibleLinkButton)
                            {
                                f.bWithLink = true;
                                f.bLink.Visible = true;
                                f.bLink.BringToFront();
                            }
                        }
                        File.Delete(tempfile);
                    }
                    f.SaveFusenFile();
                    f.Activate();
                    this.Invalidate();

                    if (plugin != null)
                    {
                        if (plugin.nUseWindowHandle == UseWindowHandleType.FusenAndControl || plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly)
                        {
                            Graphics g = this.CreateGraphics();
                            plugin_Paint(g);
                            g.Dispose();
                        }
                    }
                }
            }
        }

        //ドラッグオーバー時のアイコンを変える
        private void frmPostIt_DragEnter(object sender, DragEventArgs e)
        {
            // URL drags show the link cursor and file drags the copy cursor; drags with neither
            // get None, so frmPostIt_DragDrop is reached only for those two kinds.
            if (e.Data.GetDataPresent("UniformResourceLocator"))
            {
                e.Effect = DragDropEffects.Link;//リンクカーソルが表示される。
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;//禁止カーソルが表示される。
            }
        }

        //ドロップを受け入れる。
        private void frmPostIt_Load(object sender, EventArgs e)
        {
            //ドロップを受け入れる形に変更
            this.AllowDrop = true;
        }
        #endregion

        #region リンクを貼り付ける関数
        /// <summary>
        /// Interprets pasted text as a link, tested in order: the first line as an existing file or
        /// folder gives a .lnk, the first line as a URL gives a .url, and a text containing
        /// &lt;NDL&gt;...&lt;/NDL&gt; is saved whole as .NDL. Anything else changes nothing.
        /// Splitting on "\r" and "\n" separately turns "a\r\nb" into "a", "", "b", so the first
        /// line is still "a".
        /// </summary>
        private void _PasteLink(string s)
        {
            string[] sep = { "\n", "\r" };
            string[] lines = s.Split(sep, StringSplitOptions.None);
            if (File.Exists(lines[0]) || Directory.Exists(lines[0]))
            {
                DeleteShortCut();
                CreateShortCut(lines[0], strWinLnk);
                //入力欄が空なら、ドロップしてきたパス名のファイル名だけを表示する。
                if (isBlankFusen(UserControlTextBox.Text) && attr.nCal < 10)
                {
                    UserControlTextBox.Text = Path.GetFileNameWithoutExtension(lines[0]);
                }

                this.bWithLink = true;
                this.bLink.Visible = true;
                this.bLink.BringToFront();
            }
            else
            if (Regex.IsMatch(lines[0], "^(https?|Notes)://[-_.!~*\'()a-zA-Z0-9;/?:@&=+$,%#]+"))
            {
                DeleteShortCut();
                CreateUrlShortCut(lines[0], strUrl);
                //入力欄が空なら、ドロップしてきたURLを表示する。
                if (isBlankFusen(UserControlTextBox.Text) && attr.nCal < 10)
                {
                    UserControlTextBox.Text = lines[0];
                }

                this.bWithLink = true;
                this.bLink.Visible = true;
                this.bLink.BringToFront();
            }
            else
            if (Regex.IsMatch(s, ".*<NDL>.+</NDL>", RegexOptions.Singleline))
            {
                DeleteShortCut();
                CreateNotesLink(s, strLink);
                //入力欄が空なら、先頭行を表示する。
                if (isBlankFusen(UserControlTextBox.Text) && attr.nCal < 10)
                {
                    UserControlTextBox.Text = lines[0];
                }

                this.bWithLink = true;
                this.bLink.Visible = true;
                this.bLink.BringToFront();
            }
        }
        #region リンクを張り付けるメニューイベント追加
        private void リンクの貼り付けLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                string s = Clipboard.GetText();
                // Trims surrounding double quotes, as in a copied "C:\My Files\a.txt", so the path
                // checks in _PasteLink see a plain path.
                s = s.Trim('\"');//クリップボードのダブルコーテーションを除いて用意する。
                if (s != "")
                {
                    _PasteLink(s);
                }
            }

            if (plugin != null)
            {
                // Plugins that hide the link button keep it hidden even after a link was pasted.
                if (!plugin.bVisibleLinkButton)
                {
                    bLink.Visible = false;
                }
            }
        }
        #endregion
        #endregion

        #region 位置固定、位置固定解除
        /// <summary>
        /// attr2form first refreshes the lock check mark. A locked note that is also partly
        /// transparent gets the transparent extended style, so clicks pass through to windows
        /// beneath, and is made topmost; in every other case the style bit is cleared and the note
        /// takes clicks again.
        /// </summary>
        private void _Freeze()
        {
            attr2form();
            if (bLock == true && this.Opacity < 1)
            {
                uint windowData = GetWindowLong(Handle, -20 /*GWL_EXSTYLE*/);
                SetWindowLong(Handle, -20 /*GWL_EXSTYLE*/, (windowData | 0x20u /*WS_EX_TRANSPARENT*/));
                TopMost = true;
            }
            else
            {
                uint windowData = GetWindowLong(Handle, -20 /*GWL_EXSTYLE*/);
                SetWindowLong(Handle, -20 /*GWL_EXSTYLE*/, (windowData & ~0x20u /*WS_EX_TRANSPARENT*/));
            }
        }

        private void 位置を固定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // bLock is toggled before _Freeze because _Freeze and attr2form read it.
            bLock = !bLock;
            _Freeze();
        }
        #endregion

        #region アラートの処理
        private void _SetAlertDateTime(string strDateTime)
        {
            try
            {
                // Expects exactly yyyy/MM/dd HH:mm:ss; text in any other form leaves tDoTime
                // unchanged without an error.
                attr.tDoTime = DateTime.ParseExact(strDateTime, "yyyy/MM/dd HH:mm:ss", null);
            }
            catch
            {
            }
        }
        private void _SetAlertFlag(bool bset)
        {
            // Arming starts the timer; disarming stops it only for text notes, since plugin notes
            // need it for refreshes.
            attr.bAlert = bset;
            if (attr.nCal < 10 && !attr.bAlert)
            {
                SystemTimer.Stop(); //テキスト付箋で、予定アラームがない場合は監視不要
            }
            else
            {
                SystemTimer.Start();
            }
        }

        private void アラートAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSetAlert f = new frmSetAlert();

            // Places the dialog 50 pixels left of and 300 pixels above the cursor.
            f.Location = new System.Drawing.Point(Cursor.Position.X - 50, Cursor.Position.Y - 300);

            try
            {
                // Without a set alarm time (not after dtBase) both pickers start at the current
                // time; the catch covers a stored time the pickers refuse, falling back to now as
                // well.
                if (attr.tDoTime <= __Config.dtBase)
                {
                    f.dateTimePicker1.Value = System.DateTime.Now;

                    f.dateTimePicker2.Value = System.DateTime.Now;
                }
                else
                {
                    f.dateTimePicker1.Value = attr.tDoTime;
                    f.dateTimePicker2.Value = attr.tDoTime;
                }
            }
            catch
            {
                f.dateTimePicker1.Value = System.DateTime.Now;

                f.dateTimePicker2.Value = System.DateTime.Now;
            }

            f.cbAlert.Checked = attr.bAlert;

            if (f.ShowDialog() == DialogResult.OK)
            {
                int ty = f.dateTimePicker1.Value.Year;
                int tM = f.dateTimePicker1.Value.Month;
                int td = f.dateTimePicker1.Value.Day;
                int th = f.dateTimePicker2.Value.Hour;
                int tm = f.dateTimePicker2.Value.Minute;
                int ts = f.dateTimePicker2.Value.Second;
                // The date comes from the first picker and the time of day from the second, e.g.
                // that picker's 14:30:05 at seconds precision; it then goes through the same text
                // format _SetAlertDateTime parses.
                DateTime tdow = new DateTime(ty, tM, td, th, tm, ts);
                _SetAlertDateTime(tdow.ToString("yyyy/MM/dd HH:mm:ss"));
                _SetAlertFlag(f.cbAlert.Checked);

                SaveFusenFile();
            }
            f.Dispose();
        }
        #endregion

        #region フォームクローズHandle追加
        private void frmPostIt_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer so no alarm or plugin tick runs against a closing note.
            SystemTimer.Stop();
            e.Cancel = false;
        }

        private void frmPostIt_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes this note's first list entry; the break is needed because removing from a
            // list inside its own foreach would throw at the next step.
            foreach (OneFusen f in __Config.fusenlist2)
            {
                if (f.fusen == this)
                {
                    __Config.fusenlist2.Remove(f);
                    break;
                }
            }

            try
            {
                if (plugin != null)
                {
                    plugin.Dispose();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 付箋メール送信
        /// <summary>
        /// Opens a new mail to the configured address through a mailto: link, only for non-blank
        /// text notes. The first line becomes the subject and the full body the message. % is
        /// escaped first so later escapes are not escaped again: "50% &amp; more" becomes "50%25
        /// %26 more"; spaces and other characters are passed unchanged.
        /// </summary>
        private void _SendEMail()
        {
            if (__Config.Config.strMailAddress != "" && attr.nCal < 10 && !isBlankFusen(UserControlTextBox.Text))
            {
                string strTitle = UserControlTextBox.Lines[0];
                strTitle = strTitle.Replace("%", "%25");
                strTitle = strTitle.Replace("\r", "%0D");
                strTitle = strTitle.Replace("\n", "%0A");
                strTitle = strTitle.Replace("?", "%3F");
                strTitle = strTitle.Replace("&", "%26");
                strTitle = strTitle.Replace(",", "%2C");
                strTitle = strTitle.Replace(";", "%3B");
                strTitle = strTitle.Replace("\"", "%22");

                string strBody = UserControlTextBox.Text;
                strBody = strBody.Replace("%", "%25");
                strBody = strBody.Replace("\r", "%0D");
                strBody = strBody.Replace("\n", "%0A");
                strBody = strBody.Replace("?", "%3F");
                strBody = strBody.Replace("&", "%26");
                strBody = strBody.Replace(",", "%2C");
                strBody = strBody.Replace(";", "%3B");
                strBody = strBody.Replace("\"", "%22");

                Process.Start(string.Format("mailto:{0}?subject={1}&body={2}", __Config.Config.strMailAddress, strTitle, strBody));
            }

        }
        private void 付箋をメール送信YToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _SendEMail();
        }
        #endregion

        #region 付箋電子マクロ　ここから
        // 次の付箋を取得する。
        private System.Windows.Forms.Form GetNextFusen2()
        {
            // Returns the note after this one in list insertion order, not sort order, wrapping to
            // the first note when this note is last or not in the list.
            System.Windows.Forms.Form fNext = __Config.fusenlist2.First().fusen;
            System.Windows.Forms.Form f1 = null;
            foreach (OneFusen f0 in __Config.fusenlist2)
            {
                if (f1 == this)
                {
                    return f0.fusen;
                }
                f1 = f0.fusen;
            }
            return fNext;
        }
        // 次のプラグイン付箋を取得する。
        private System.Windows.Forms.Form GetNextFusen3()
        {
            // Same walk restricted to notes whose nCal is 10 or more.
            System.Windows.Forms.Form fNext = __Config.fusenlist2.Where(o => ((frmPostIt)(o.fusen)).attr.nCal >= 10).First().fusen;
            System.Windows.Forms.Form f1 = null;
            foreach (OneFusen f0 in __Config.fusenlist2.Where(o => ((frmPostIt)(o.fusen)).attr.nCal >= 10))
            {
                if (f1 == this)
                {
                    return f0.fusen;
                }
                f1 = f0.fusen;
            }
            return fNext;
        }

        /// <summary>
        /// Returns the note before this one in insertion order; fPrev starts at the last note, so
        /// the first note wraps to the last. Null if this note is not in the list.
        /// </summary>
        private System.Windows.Forms.Form GetPrevFusen2()
        {
            System.Windows.Forms.Form fPrev = __Config.fusenlist2.Last().fusen;

            foreach (OneFusen f0 in __Config.fusenlist2)
            {
                if (f0.fusen == this)
                {
                    return fPrev;
                }
                fPrev = f0.fusen;
            }
            return null;
        }

        // 前の付箋を取得する。
        private System.Windows.Forms.Form GetPrevFusen3()
        {
            // Same walk restricted to notes whose nCal is 0 or more.
            System.Windows.Forms.Form fPrev = __Config.fusenlist2.Where(o => ((frmPostIt)(o.fusen)).attr.nCal >= 0).Last().fusen;

            foreach (OneFusen f0 in __Config.fusenlist2.Where(o => ((frmPostIt)(o.fusen)).attr.nCal >= 0))
            {
                if (f0.fusen == this)
                {
                    return fPrev;
                }
                fPrev = f0.fusen;
             }
            return null;
        }
        #endregion

        /// <summary>
        /// Lets the plugin draw a plugin note; text notes return at once. A plugin that is still
        /// missing is loaded here. bTransform shifts the origin by the frame width for form
        /// graphics, while the text box's own Paint passes false. Any exception is drawn as its
        /// message at the top-left in the text color instead of propagating out of the paint.
        /// </summary>
        private void plugin_Paint(Graphics g, bool bTransform=true)
        {
            if (attr.nCal < 10)
            {
                return;
            }
            {
                try
                {
                    if (this.plugin == null)
                    {
                        this.loadPlugIn(this.attr.nCal);
                    }
                    string txt = UserControlTextBox.Text;
                    if (bTransform)
                    {
                        g.ResetTransform();
                        g.TranslateTransform(attr.fmWidth, attr.fmWidth);//フォームに枠を入れている分、クライアント座標の原点を移動する。
                    }
                    FormWindowState sts = WindowState;
                    if (plugin != null &&
                        (plugin.nUseWindowHandle == UseWindowHandleType.FusenAndControl || plugin.nUseWindowHandle == UseWindowHandleType.FusenOnly))
                    {
                        UserControlTextBox.Visible = plugin.bVisibleControl;
                        FormWindowState old = WindowState;
                        // Plugins that draw on the form get the inner size, e.g. 254 wide with a
                        // 2-pixel frame gives 250; a WindowState the plugin returns through ref is
                        // applied, and a change from maximized back to normal repaints the whole
                        // note.
                        plugin.draw(UserControlTextBox.Handle, ref sts, g, attr.AFont, attr.AColor, attr.nCal, Width - 2 * attr.fmWidth, Height - 2 * attr.fmWidth, attr.fmWidth, strFile, ref txt);
                        WindowState = sts;
                        writelog("frmPostIt.cs", 1836,
                            string.Format("sts変更 {0}", sts));
                        if (old == FormWindowState.Maximized && sts == FormWindowState.Normal)
                        {
                            Invalidate();
                        }
                    }
                    else
                    {
                        // Other plugins draw inside the text box and receive its size.
                        plugin.draw(UserControlTextBox.Handle, ref sts, g, attr.AFont, attr.AColor, attr.nCal, UserControlTextBox.Width, UserControlTextBox.Height, attr.fmWidth, strFile, ref txt);
                    }
                    // A plugin may rewrite the note text through the ref argument; changed text is
                    // put back into the text box and saved at once.
                    if (txt != UserControlTextBox.Text)
                    {
                        UserControlTextBox.Text = txt;
                        bRequestSave = true;
                        SaveFusenFile();
                    }
                }
                catch (Exception err)
                {
                    using (Brush b = new SolidBrush(this.attr.AColor))
                    {
                        g.DrawString(err.Message, this.attr.AFont, b, 0, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Paint handler of the text box: plugin drawing in its own coordinates, hence no origin
        /// shift.
        /// </summary>
        private void panelTextBox1_Paint(object sender, PaintEventArgs e)
        {
            // In edit mode (the save button is shown) the plugin does not draw on the panel either.
            if (this.bSave.Visible)
            {
                return;
            }
            plugin_Paint(e.Graphics, false);
            return;
        }

        [DllImport("User32.dll")]
        static extern int GetKeyState(int nVirtKey);
        /// <summary>
        /// Tests the low-order bit of GetKeyState, which reports the key's toggle state, such as
        /// Caps Lock being on.
        /// </summary>
        private static bool IsKeyPressed(Keys keyVal)
        {
            return ((GetKeyState((int)keyVal) & 1) == 1);
        }


        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        [UIPermission(SecurityAction.Demand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape acknowledges a flashing alarm. On a maximized note Up or Down restores the
            // normal size and flags a save, while Escape restores and reloads the note from its
            // file. On a normal note Up or Down maximizes. With a plugin, Left and Right go to the
            // plugin, and changed text is shown but not saved here. Everything then goes on to the
            // base class.
            if (this.bStopAlert == 1)
            {
                if ((keyData & Keys.KeyCode) == Keys.Escape)
                {
                    this.bStopAlert = 2;
                }
            }
            if (WindowState == FormWindowState.Maximized)
            {
                if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down || (keyData & Keys.KeyCode) == Keys.Escape)
                {
                    this.WindowState = FormWindowState.Normal;
                    if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down)
                    {
                        bRequestSave = true;
                    }
                    else
                    {
                        LoadFusen(strFile);
                    }
                }
            }
            else if (WindowState == FormWindowState.Normal)
            {
                if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            if (plugin != null)
            {
                if ((keyData & Keys.KeyCode) == Keys.Left || (keyData & Keys.KeyCode) == Keys.Right)
                {
                    string txt = UserControlTextBox.Text;
                    if ((keyData & Keys.KeyCode) == Keys.Right)
                    {
                        plugin.right(ref txt);
                    }
                    else
                    {
                        plugin.left(ref txt);
                    }
                    if (UserControlTextBox.Text != txt)
                    {
                        UserControlTextBox.Text = txt;
                        Refresh();
                    }
                }
            }
            this.moving = false;
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Off by default; while off, the IFusen setters below change the note without writing the
        /// file.
        /// </summary>
        private bool bAutoSave = false;
        public void SetAutoSave(bool b)
        {
            this.bAutoSave = b;
        }

        /// <summary>
        /// Creates a note from template or plugin t on the UI thread for a script and returns it.
        /// Invoke is synchronous, so the constructor has normally already set __Config.newFusen
        /// when the loop runs; the up to 100 Sleep(0) polls only cover a late assignment, and null
        /// is returned if none happened.
        /// </summary>
        public IFusen NewFusen(int t)
        {
            __Config.newFusen = null;

            this.Invoke((Action)(() =>
            {
                _NewFusen(t, true);
            }));
            System.Threading.Thread.Sleep(0);
            for (int i = 0; i < 100; i++)
            {
                if (__Config.newFusen != null) break;
                System.Threading.Thread.Sleep(0);
            }

            return __Config.newFusen;
        }
        public List<IFusen> FusenList()
        {
            // Snapshot of all notes in insertion order; later additions or removals do not change
            // the returned list.
            List<IFusen> l = new List<IFusen>();

            foreach(OneFusen f in __Config.fusenlist2)
            {
                l.Add((IFusen)f.fusen);
            }
            return l;
        }
        public string Title
        {
            get{ return __Util.GetMenuTitle(this); }
        }

        public int PluginID
        {
            // The plugin number stored in attr.nCal; 0 and values below 10 mean a text note.
            get { return attr.nCal; }
        }

        public int TemplateID
        {
            get { return attr.nTemp; }
        }

        public string FusenName
        {
            // The base name of the note file, which is also the name shared by its link files.
            get { return Path.GetFileNameWithoutExtension(strFile); }
        }
        public void Standout()
        {
            this.Invoke((Action)(() => { 
                __Util.StandoutFusen(this, 30, 50);
            }));
        }


        /// <summary>
        /// Maximizes the note with true and restores the normal size with false.
        /// </summary>
        public void Maximize(bool b)
        {
            if (b)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }
        }

        public void SetLink(string filename)
        {
            throw new NotSupportedException();
        }

        public void EditMode(bool b)
        {
            if (b)
            {
                // Runs on the UI thread; edit mode is still refused for plugins that do not allow
                // editing.
                this.Invoke((Action)(() =>
                {
                    ToEdit();
                }));
            }
            else
            {
                this.Invoke((Action)(() =>
                {
                    ToView();
                }));
            }
        }

        public int fmWidth
        {
            get { return attr.fmWidth; }
            set
            {
                // Only 1 to 9, the range of the width menu, is applied; any other value is ignored
                // without error.
                if (0 < value && value <= 9)
                {
                    this.Invoke((Action)(() =>
                    {
                        _SetfmWidth(value);

                        if (bAutoSave)
                        {
                            SaveFusenFile();
                        }
                    }));
                }
            }
        }

        public System.Drawing.Font AFont
        {
            get { return attr.AFont; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    // Applied on the UI thread like the other setters, and saved only when
                    // auto-save is on.
                    _SetAFont(value);

                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public void Peeloff()
        {
            this.Invoke((Action)(() =>
            {
                // Removes the note exactly as the menu item does, including the Shift check made
                // after closing.
                _Peeloff();
            }));
        }

        public void ApplyAttr(int t)
        {
            this.Invoke((Action)(() =>
            {
                // Keeps plugin number, link side, alarm and bounds while taking the other
                // attributes from template t.
                _ApplyAttr(t);
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public System.Drawing.Color FusenBackColor
        {
            get { return attr.bkColor; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    _SetFusenBackColor(value);
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public System.Drawing.Color AColor
        {
            get { return attr.AColor; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    _SetAColor(value);
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public System.Drawing.Color fmColor
        {
            get { return attr.fmColor; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    _SetfmColor(value);
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public System.Drawing.Drawing2D.DashStyle fmStyle
        {
            get { return attr.fmStyle; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    _SetfmStyle(value);
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public bool TopFlag
        {
            get { return attr.bTopFlag; }
            set
            {
                this.Invoke((Action)(() =>
                {
                    _SetTopFlag(value);
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }
        public void ShowAllFusen(bool b)
        {
            this.Invoke((Action)(() =>
            {
                _ShowAllFusen(b);
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public void OpenFolder()
        {
            this.Invoke((Action)(() =>
            {
                _OpenFolder();
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }
        public void OpenLink()
        {
            this.Invoke((Action)(() =>
            {
                _OpenLink();
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public void PasteLink(string s)
        {
            this.Invoke((Action)(() =>
            {
                _PasteLink(s);
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public bool Freeze
        {
            get { return bLock; }
            set
            {
                // bLock is set on the calling thread before the Invoke, so _Freeze already reads
                // the new value on the UI thread.
                this.bLock = value;
                this.Invoke((Action)(() =>
                {
                    _Freeze();
                    if (bAutoSave)
                    {
                        SaveFusenFile();
                    }
                }));
            }
        }

        public void SetAlertFlag(bool bset)
        {
            this.Invoke((Action)(() =>
            {
                // Arming or disarming also starts or stops the timer, as the alert dialog does.
                _SetAlertFlag(bset);
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public void SetAlertDateTime(string strDateTime)
        {
            this.Invoke((Action)(() =>
            {
                // The text must match yyyy/MM/dd HH:mm:ss or the alarm time stays as it was.
                _SetAlertDateTime(strDateTime);
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public void SendEMail()
        {
            this.Invoke((Action)(() =>
            {
                _SendEMail();
                if (bAutoSave)
                {
                    SaveFusenFile();
                }
            }));
        }

        public void writelog(string filename, int lineno, string m)
        {
            return;
        }

        #region Windows フォーム デザイナーで生成されたコード

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container created by InitializeComponent, which holds the
        /// context menu, the tool tip and the Windows Forms timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and menu. The template, width, line-style and save-template items
        /// carry numeric Tag strings that their Click handlers parse back into numbers, so a Tag
        /// must stay a plain integer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPostIt));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.付箋を作成NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.雛形から作成UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.デフォルトVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp01 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp02 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp03 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp04 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp05 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp06 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp07 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp08 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ReadTemp09 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.背景色BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.文字色CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.枠の色GToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.枠の線種類VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth01 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth02 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth03 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth04 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth05 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth06 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth07 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth08 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_fmWidth09 = new System.Windows.Forms.ToolStripMenuItem();
            this.枠の線種XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.実線VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.破線WToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.点線XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一点鎖線YToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.二点鎖線ZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.フォントEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.はがすCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最前面に固定TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.位置を固定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.フォルダーを開くOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.雛形に登録ZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp01 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp02 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp03 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp04 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp05 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp06 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp07 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp08 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTemp09 = new System.Windows.Forms.ToolStripMenuItem();
            this.付箋をメール送信YToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.アラートAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.リンクの貼り付けLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.プラグインメニューToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.付箋一覧ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.アプリを閉じるQToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bSave = new System.Windows.Forms.Button();
            this.tTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bLink = new System.Windows.Forms.Button();
            this.UserControlTextBox = new PanelTextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.付箋を作成NToolStripMenuItem,
            this.雛形から作成UToolStripMenuItem,
            this.toolStripMenuItem1,
            this.背景色BToolStripMenuItem,
            this.文字色CToolStripMenuItem,
            this.枠の色GToolStripMenuItem,
            this.枠の線種類VToolStripMenuItem,
            this.枠の線種XToolStripMenuItem,
            this.フォントEToolStripMenuItem,
            this.toolStripMenuItem2,
            this.はがすCToolStripMenuItem,
            this.最前面に固定TToolStripMenuItem,
            this.位置を固定ToolStripMenuItem,
            this.フォルダーを開くOToolStripMenuItem,
            this.雛形に登録ZToolStripMenuItem,
            this.付箋をメール送信YToolStripMenuItem,
            this.アラートAToolStripMenuItem,
            this.リンクの貼り付けLToolStripMenuItem,
            this.toolStripMenuItem3,
            this.プラグインメニューToolStripMenuItem,
            this.付箋一覧ToolStripMenuItem,
            this.アプリを閉じるQToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(173, 440);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // 付箋を作成NToolStripMenuItem
            // 
            this.付箋を作成NToolStripMenuItem.Name = "付箋を作成NToolStripMenuItem";
            this.付箋を作成NToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.付箋を作成NToolStripMenuItem.Text = "付箋を作成(&N)";
            this.付箋を作成NToolStripMenuItem.Click += new System.EventHandler(this.MakeNew);
            // 
            // 雛形から作成UToolStripMenuItem
            // 
            this.雛形から作成UToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.デフォルトVToolStripMenuItem,
            this.toolStripMenuItem_ReadTemp01,
            this.toolStripMenuItem_ReadTemp02,
            this.toolStripMenuItem_ReadTemp03,
            this.toolStripMenuItem_ReadTemp04,
            this.toolStripMenuItem_ReadTemp05,
            this.toolStripMenuItem_ReadTemp06,
            this.toolStripMenuItem_ReadTemp07,
            this.toolStripMenuItem_ReadTemp08,
            this.toolStripMenuItem_ReadTemp09});
            this.雛形から作成UToolStripMenuItem.Name = "雛形から作成UToolStripMenuItem";
            this.雛形から作成UToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.雛形から作成UToolStripMenuItem.Tag = "0";
            this.雛形から作成UToolStripMenuItem.Text = "雛形から作成(&U)";
            // 
            // デフォルトVToolStripMenuItem
            // 
            this.デフォルトVToolStripMenuItem.Name = "デフォルトVToolStripMenuItem";
            this.デフォルトVToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.デフォルトVToolStripMenuItem.Tag = "0";
            this.デフォルトVToolStripMenuItem.Text = "デフォルト(&V)";
            this.デフォルトVToolStripMenuItem.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp01
            // 
            this.toolStripMenuItem_ReadTemp01.Name = "toolStripMenuItem_ReadTemp01";
            this.toolStripMenuItem_ReadTemp01.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp01.Tag = "1";
            this.toolStripMenuItem_ReadTemp01.Text = "1";
            this.toolStripMenuItem_ReadTemp01.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp02
            // 
            this.toolStripMenuItem_ReadTemp02.Name = "toolStripMenuItem_ReadTemp02";
            this.toolStripMenuItem_ReadTemp02.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp02.Tag = "2";
            this.toolStripMenuItem_ReadTemp02.Text = "2";
            this.toolStripMenuItem_ReadTemp02.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp03
            // 
            this.toolStripMenuItem_ReadTemp03.Name = "toolStripMenuItem_ReadTemp03";
            this.toolStripMenuItem_ReadTemp03.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp03.Tag = "3";
            this.toolStripMenuItem_ReadTemp03.Text = "3";
            this.toolStripMenuItem_ReadTemp03.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp04
            // 
            this.toolStripMenuItem_ReadTemp04.Name = "toolStripMenuItem_ReadTemp04";
            this.toolStripMenuItem_ReadTemp04.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp04.Tag = "4";
            this.toolStripMenuItem_ReadTemp04.Text = "4";
            this.toolStripMenuItem_ReadTemp04.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp05
            // 
            this.toolStripMenuItem_ReadTemp05.Name = "toolStripMenuItem_ReadTemp05";
            this.toolStripMenuItem_ReadTemp05.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp05.Tag = "5";
            this.toolStripMenuItem_ReadTemp05.Text = "5";
            this.toolStripMenuItem_ReadTemp05.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp06
            // 
            this.toolStripMenuItem_ReadTemp06.Name = "toolStripMenuItem_ReadTemp06";
            this.toolStripMenuItem_ReadTemp06.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp06.Tag = "6";
            this.toolStripMenuItem_ReadTemp06.Text = "6";
            this.toolStripMenuItem_ReadTemp06.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp07
            // 
            this.toolStripMenuItem_ReadTemp07.Name = "toolStripMenuItem_ReadTemp07";
            this.toolStripMenuItem_ReadTemp07.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp07.Tag = "7";
            this.toolStripMenuItem_ReadTemp07.Text = "7";
            this.toolStripMenuItem_ReadTemp07.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp08
            // 
            this.toolStripMenuItem_ReadTemp08.Name = "toolStripMenuItem_ReadTemp08";
            this.toolStripMenuItem_ReadTemp08.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp08.Tag = "8";
            this.toolStripMenuItem_ReadTemp08.Text = "8";
            this.toolStripMenuItem_ReadTemp08.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem_ReadTemp09
            // 
            this.toolStripMenuItem_ReadTemp09.Name = "toolStripMenuItem_ReadTemp09";
            this.toolStripMenuItem_ReadTemp09.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_ReadTemp09.Tag = "9";
            this.toolStripMenuItem_ReadTemp09.Text = "9";
            this.toolStripMenuItem_ReadTemp09.Click += new System.EventHandler(this.MakeFromTemplate);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 6);
            // 
            // 背景色BToolStripMenuItem
            // 
            this.背景色BToolStripMenuItem.Name = "背景色BToolStripMenuItem";
            this.背景色BToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.背景色BToolStripMenuItem.Text = "背景色(&B)";
            this.背景色BToolStripMenuItem.Click += new System.EventHandler(this.背景色BToolStripMenuItem_Click);
            // 
            // 文字色CToolStripMenuItem
            // 
            this.文字色CToolStripMenuItem.Name = "文字色CToolStripMenuItem";
            this.文字色CToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.文字色CToolStripMenuItem.Text = "文字色(&F)";
            this.文字色CToolStripMenuItem.Click += new System.EventHandler(this.文字色CToolStripMenuItem_Click);
            // 
            // 枠の色GToolStripMenuItem
            // 
            this.枠の色GToolStripMenuItem.Name = "枠の色GToolStripMenuItem";
            this.枠の色GToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.枠の色GToolStripMenuItem.Text = "枠の色(&G)";
            this.枠の色GToolStripMenuItem.Click += new System.EventHandler(this.枠の色GToolStripMenuItem_Click);
            // 
            // 枠の線種類VToolStripMenuItem
            // 
            this.枠の線種類VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_fmWidth01,
            this.toolStripMenuItem_fmWidth02,
            this.toolStripMenuItem_fmWidth03,
            this.toolStripMenuItem_fmWidth04,
            this.toolStripMenuItem_fmWidth05,
            this.toolStripMenuItem_fmWidth06,
            this.toolStripMenuItem_fmWidth07,
            this.toolStripMenuItem_fmWidth08,
            this.toolStripMenuItem_fmWidth09});
            this.枠の線種類VToolStripMenuItem.Name = "枠の線種類VToolStripMenuItem";
            this.枠の線種類VToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.枠の線種類VToolStripMenuItem.Text = "枠の線幅(&V)";
            // 
            // toolStripMenuItem_fmWidth01
            // 
            this.toolStripMenuItem_fmWidth01.Name = "toolStripMenuItem_fmWidth01";
            this.toolStripMenuItem_fmWidth01.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth01.Tag = "1";
            this.toolStripMenuItem_fmWidth01.Text = "1";
            this.toolStripMenuItem_fmWidth01.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth02
            // 
            this.toolStripMenuItem_fmWidth02.Name = "toolStripMenuItem_fmWidth02";
            this.toolStripMenuItem_fmWidth02.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth02.Tag = "2";
            this.toolStripMenuItem_fmWidth02.Text = "2";
            this.toolStripMenuItem_fmWidth02.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth03
            // 
            this.toolStripMenuItem_fmWidth03.Name = "toolStripMenuItem_fmWidth03";
            this.toolStripMenuItem_fmWidth03.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth03.Tag = "3";
            this.toolStripMenuItem_fmWidth03.Text = "3";
            this.toolStripMenuItem_fmWidth03.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth04
            // 
            this.toolStripMenuItem_fmWidth04.Name = "toolStripMenuItem_fmWidth04";
            this.toolStripMenuItem_fmWidth04.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth04.Tag = "4";
            this.toolStripMenuItem_fmWidth04.Text = "4";
            this.toolStripMenuItem_fmWidth04.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth05
            // 
            this.toolStripMenuItem_fmWidth05.Name = "toolStripMenuItem_fmWidth05";
            this.toolStripMenuItem_fmWidth05.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth05.Tag = "5";
            this.toolStripMenuItem_fmWidth05.Text = "5";
            this.toolStripMenuItem_fmWidth05.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth06
            // 
            this.toolStripMenuItem_fmWidth06.Name = "toolStripMenuItem_fmWidth06";
            this.toolStripMenuItem_fmWidth06.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth06.Tag = "6";
            this.toolStripMenuItem_fmWidth06.Text = "6";
            this.toolStripMenuItem_fmWidth06.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth07
            // 
            this.toolStripMenuItem_fmWidth07.Name = "toolStripMenuItem_fmWidth07";
            this.toolStripMenuItem_fmWidth07.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth07.Tag = "7";
            this.toolStripMenuItem_fmWidth07.Text = "7";
            this.toolStripMenuItem_fmWidth07.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth08
            // 
            this.toolStripMenuItem_fmWidth08.Name = "toolStripMenuItem_fmWidth08";
            this.toolStripMenuItem_fmWidth08.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth08.Tag = "8";
            this.toolStripMenuItem_fmWidth08.Text = "8";
            this.toolStripMenuItem_fmWidth08.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_fmWidth09
            // 
            this.toolStripMenuItem_fmWidth09.Name = "toolStripMenuItem_fmWidth09";
            this.toolStripMenuItem_fmWidth09.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_fmWidth09.Tag = "9";
            this.toolStripMenuItem_fmWidth09.Text = "9";
            this.toolStripMenuItem_fmWidth09.Click += new System.EventHandler(this.枠の線幅VToolStripMenuItem_Click);
            // 
            // 枠の線種XToolStripMenuItem
            // 
            this.枠の線種XToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.実線VToolStripMenuItem,
            this.破線WToolStripMenuItem,
            this.点線XToolStripMenuItem,
            this.一点鎖線YToolStripMenuItem,
            this.二点鎖線ZToolStripMenuItem});
            this.枠の線種XToolStripMenuItem.Name = "枠の線種XToolStripMenuItem";
            this.枠の線種XToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.枠の線種XToolStripMenuItem.Text = "枠の線種(&X)";
            // 
            // 実線VToolStripMenuItem
            // 
            this.実線VToolStripMenuItem.Name = "実線VToolStripMenuItem";
            this.実線VToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.実線VToolStripMenuItem.Tag = "0";
            this.実線VToolStripMenuItem.Text = "実線(&V)";
            this.実線VToolStripMenuItem.Click += new System.EventHandler(this.枠の線種XToolStripMenuItem_Click);
            // 
            // 破線WToolStripMenuItem
            // 
            this.破線WToolStripMenuItem.Name = "破線WToolStripMenuItem";
            this.破線WToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.破線WToolStripMenuItem.Tag = "1";
            this.破線WToolStripMenuItem.Text = "破線(&W)";
            this.破線WToolStripMenuItem.Click += new System.EventHandler(this.枠の線種XToolStripMenuItem_Click);
            // 
            // 点線XToolStripMenuItem
            // 
            this.点線XToolStripMenuItem.Name = "点線XToolStripMenuItem";
            this.点線XToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.点線XToolStripMenuItem.Tag = "2";
            this.点線XToolStripMenuItem.Text = "点線(&X)";
            this.点線XToolStripMenuItem.Click += new System.EventHandler(this.枠の線種XToolStripMenuItem_Click);
            // 
            // 一点鎖線YToolStripMenuItem
            // 
            this.一点鎖線YToolStripMenuItem.Name = "一点鎖線YToolStripMenuItem";
            this.一点鎖線YToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.一点鎖線YToolStripMenuItem.Tag = "3";
            this.一点鎖線YToolStripMenuItem.Text = "一点鎖線(&Y)";
            this.一点鎖線YToolStripMenuItem.Click += new System.EventHandler(this.枠の線種XToolStripMenuItem_Click);
            // 
            // 二点鎖線ZToolStripMenuItem
            // 
            this.二点鎖線ZToolStripMenuItem.Name = "二点鎖線ZToolStripMenuItem";
            this.二点鎖線ZToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.二点鎖線ZToolStripMenuItem.Tag = "4";
            this.二点鎖線ZToolStripMenuItem.Text = "二点鎖線(&Z)";
            this.二点鎖線ZToolStripMenuItem.Click += new System.EventHandler(this.枠の線種XToolStripMenuItem_Click);
            // 
            // フォントEToolStripMenuItem
            // 
            this.フォントEToolStripMenuItem.Name = "フォントEToolStripMenuItem";
            this.フォントEToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.フォントEToolStripMenuItem.Text = "フォント(&E)";
            this.フォントEToolStripMenuItem.Click += new System.EventHandler(this.フォントEToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(169, 6);
            // 
            // はがすCToolStripMenuItem
            // 
            this.はがすCToolStripMenuItem.Name = "はがすCToolStripMenuItem";
            this.はがすCToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.はがすCToolStripMenuItem.Text = "はがす(&C)";
            this.はがすCToolStripMenuItem.Click += new System.EventHandler(this.はがすCToolStripMenuItem_Click);
            // 
            // 最前面に固定TToolStripMenuItem
            // 
            this.最前面に固定TToolStripMenuItem.CheckOnClick = true;
            this.最前面に固定TToolStripMenuItem.Name = "最前面に固定TToolStripMenuItem";
            this.最前面に固定TToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.最前面に固定TToolStripMenuItem.Text = "最前面に固定(&T)";
            this.最前面に固定TToolStripMenuItem.Click += new System.EventHandler(this.最前面に固定TToolStripMenuItem_Click);
            // 
            // 位置を固定ToolStripMenuItem
            // 
            this.位置を固定ToolStripMenuItem.Name = "位置を固定ToolStripMenuItem";
            this.位置を固定ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.位置を固定ToolStripMenuItem.Text = "位置を固定";
            this.位置を固定ToolStripMenuItem.Click += new System.EventHandler(this.位置を固定ToolStripMenuItem_Click);
            // 
            // フォルダーを開くOToolStripMenuItem
            // 
            this.フォルダーを開くOToolStripMenuItem.Name = "フォルダーを開くOToolStripMenuItem";
            this.フォルダーを開くOToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.フォルダーを開くOToolStripMenuItem.Text = "フォルダーを開く(&O)";
            this.フォルダーを開くOToolStripMenuItem.Click += new System.EventHandler(this.フォルダーを開くOToolStripMenuItem_Click);
            // 
            // 雛形に登録ZToolStripMenuItem
            // 
            this.雛形に登録ZToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_SetTemp01,
            this.toolStripMenuItem_SetTemp02,
            this.toolStripMenuItem_SetTemp03,
            this.toolStripMenuItem_SetTemp04,
            this.toolStripMenuItem_SetTemp05,
            this.toolStripMenuItem_SetTemp06,
            this.toolStripMenuItem_SetTemp07,
            this.toolStripMenuItem_SetTemp08,
            this.toolStripMenuItem_SetTemp09});
            this.雛形に登録ZToolStripMenuItem.Name = "雛形に登録ZToolStripMenuItem";
            this.雛形に登録ZToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.雛形に登録ZToolStripMenuItem.Text = "雛形に登録(&Z)";
            // 
            // toolStripMenuItem_SetTemp01
            // 
            this.toolStripMenuItem_SetTemp01.Name = "toolStripMenuItem_SetTemp01";
            this.toolStripMenuItem_SetTemp01.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp01.Tag = "1";
            this.toolStripMenuItem_SetTemp01.Text = "1";
            this.toolStripMenuItem_SetTemp01.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp02
            // 
            this.toolStripMenuItem_SetTemp02.Name = "toolStripMenuItem_SetTemp02";
            this.toolStripMenuItem_SetTemp02.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp02.Tag = "2";
            this.toolStripMenuItem_SetTemp02.Text = "2";
            this.toolStripMenuItem_SetTemp02.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp03
            // 
            this.toolStripMenuItem_SetTemp03.Name = "toolStripMenuItem_SetTemp03";
            this.toolStripMenuItem_SetTemp03.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp03.Tag = "3";
            this.toolStripMenuItem_SetTemp03.Text = "3";
            this.toolStripMenuItem_SetTemp03.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp04
            // 
            this.toolStripMenuItem_SetTemp04.Name = "toolStripMenuItem_SetTemp04";
            this.toolStripMenuItem_SetTemp04.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp04.Tag = "4";
            this.toolStripMenuItem_SetTemp04.Text = "4";
            this.toolStripMenuItem_SetTemp04.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp05
            // 
            this.toolStripMenuItem_SetTemp05.Name = "toolStripMenuItem_SetTemp05";
            this.toolStripMenuItem_SetTemp05.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp05.Tag = "5";
            this.toolStripMenuItem_SetTemp05.Text = "5";
            this.toolStripMenuItem_SetTemp05.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp06
            // 
            this.toolStripMenuItem_SetTemp06.Name = "toolStripMenuItem_SetTemp06";
            this.toolStripMenuItem_SetTemp06.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp06.Tag = "6";
            this.toolStripMenuItem_SetTemp06.Text = "6";
            this.toolStripMenuItem_SetTemp06.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp07
            // 
            this.toolStripMenuItem_SetTemp07.Name = "toolStripMenuItem_SetTemp07";
            this.toolStripMenuItem_SetTemp07.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp07.Tag = "7";
            this.toolStripMenuItem_SetTemp07.Text = "7";
            this.toolStripMenuItem_SetTemp07.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp08
            // 
            this.toolStripMenuItem_SetTemp08.Name = "toolStripMenuItem_SetTemp08";
            this.toolStripMenuItem_SetTemp08.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp08.Tag = "8";
            this.toolStripMenuItem_SetTemp08.Text = "8";
            this.toolStripMenuItem_SetTemp08.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // toolStripMenuItem_SetTemp09
            // 
            this.toolStripMenuItem_SetTemp09.Name = "toolStripMenuItem_SetTemp09";
            this.toolStripMenuItem_SetTemp09.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem_SetTemp09.Tag = "9";
            this.toolStripMenuItem_SetTemp09.Text = "9";
            this.toolStripMenuItem_SetTemp09.Click += new System.EventHandler(this.toolStripMenuItem_SetTemp_Click);
            // 
            // 付箋をメール送信YToolStripMenuItem
            // 
            this.付箋をメール送信YToolStripMenuItem.Name = "付箋をメール送信YToolStripMenuItem";
            this.付箋をメール送信YToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.付箋をメール送信YToolStripMenuItem.Text = "付箋をメール送信(&Y)";
            this.付箋をメール送信YToolStripMenuItem.Click += new System.EventHandler(this.付箋をメール送信YToolStripMenuItem_Click);
            // 
            // アラートAToolStripMenuItem
            // 
            this.アラートAToolStripMenuItem.Name = "アラートAToolStripMenuItem";
            this.アラートAToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.アラートAToolStripMenuItem.Text = "アラート(&A)";
            this.アラートAToolStripMenuItem.Click += new System.EventHandler(this.アラートAToolStripMenuItem_Click);
            // 
            // リンクの貼り付けLToolStripMenuItem
            // 
            this.リンクの貼り付けLToolStripMenuItem.Name = "リンクの貼り付けLToolStripMenuItem";
            this.リンクの貼り付けLToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.リンクの貼り付けLToolStripMenuItem.Text = "リンクの貼付(&L)";
            this.リンクの貼り付けLToolStripMenuItem.Click += new System.EventHandler(this.リンクの貼り付けLToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(169, 6);
            // 
            // プラグインメニューToolStripMenuItem
            // 
            this.プラグインメニューToolStripMenuItem.Name = "プラグインメニューToolStripMenuItem";
            this.プラグインメニューToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.プラグインメニューToolStripMenuItem.Text = "プラグインメニュー";
            this.プラグインメニューToolStripMenuItem.Visible = false;
            // 
            // 付箋一覧ToolStripMenuItem
            // 
            this.付箋一覧ToolStripMenuItem.Name = "付箋一覧ToolStripMenuItem";
            this.付箋一覧ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.付箋一覧ToolStripMenuItem.Text = "付箋一覧";
            // 
            // アプリを閉じるQToolStripMenuItem
            // 
            this.アプリを閉じるQToolStripMenuItem.Name = "アプリを閉じるQToolStripMenuItem";
            this.アプリを閉じるQToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.アプリを閉じるQToolStripMenuItem.Text = "アプリを閉じる(&Q)";
            this.アプリを閉じるQToolStripMenuItem.Click += new System.EventHandler(this.アプリを閉じるQToolStripMenuItem_Click);
            // 
            // bSave
            // 
            this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bSave.Image = global::CFusen.Properties.Resources.Save_16x;
            this.bSave.Location = new System.Drawing.Point(235, 1);
            this.bSave.Margin = new System.Windows.Forms.Padding(0);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(16, 17);
            this.bSave.TabIndex = 1;
            this.bSave.TabStop = false;
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // tTimer
            // 
            this.tTimer.Interval = 500;
            this.tTimer.Tick += new System.EventHandler(this.tTimer_Tick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 100;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // bLink
            // 
            this.bLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bLink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bLink.ForeColor = System.Drawing.SystemColors.Control;
            this.bLink.Image = global::CFusen.Properties.Resources.Link;
            this.bLink.Location = new System.Drawing.Point(241, 1);
            this.bLink.Name = "bLink";
            this.bLink.Size = new System.Drawing.Size(12, 17);
            this.bLink.TabIndex = 2;
            this.bLink.TabStop = false;
            this.bLink.UseVisualStyleBackColor = true;
            this.bLink.Click += new System.EventHandler(this.bLink_Click);
            // 
            // UserControlTextBox
            // 
            this.UserControlTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserControlTextBox.EditScrollBars = System.Windows.Forms.ScrollBars.None;
            this.UserControlTextBox.EditVisible = true;
            this.UserControlTextBox.Enabled = false;
            this.UserControlTextBox.Lines = new string[0];
            this.UserControlTextBox.Location = new System.Drawing.Point(2, 2);
            this.UserControlTextBox.Name = "UserControlTextBox";
            this.UserControlTextBox.Size = new System.Drawing.Size(250, 121);
            this.UserControlTextBox.TabIndex = 3;
            this.UserControlTextBox.TabStop = false;
            this.UserControlTextBox.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTextBox1_Paint);
            // 
            // frmPostIt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 125);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.ControlBox = false;
            this.Controls.Add(this.UserControlTextBox);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.bLink);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 25);
            this.Name = "frmPostIt";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "付箋 ver 1.0.5";
            this.Deactivate += new System.EventHandler(this.frmPostIt_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPostIt_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPostIt_FormClosed);
            this.Load += new System.EventHandler(this.frmPostIt_Load);
            this.ResizeBegin += new System.EventHandler(this.frmPostIt_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmPostIt_ResizeEnd);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmPostIt_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmPostIt_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmPostIt_Paint);
            this.Move += new System.EventHandler(this.frmPostIt_Move);
            this.Resize += new System.EventHandler(this.frmPostIt_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.ToolStripMenuItem 付箋を作成NToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 雛形から作成UToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 背景色BToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 文字色CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 枠の色GToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 枠の線種類VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem デフォルトVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp01;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp02;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp03;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp04;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp05;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp06;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp07;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp08;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ReadTemp09;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth01;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth02;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth03;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth04;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth05;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth06;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth07;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth08;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_fmWidth09;
        private System.Windows.Forms.ToolStripMenuItem 枠の線種XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 実線VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 破線WToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 点線XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一点鎖線YToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 二点鎖線ZToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem アラートAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 付箋をメール送信YToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem フォントEToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem はがすCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 最前面に固定TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem フォルダーを開くOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem リンクの貼り付けLToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem 雛形に登録ZToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp01;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp02;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp03;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp04;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp05;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp06;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp07;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp08;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTemp09;
        private System.Windows.Forms.ToolStripMenuItem アプリを閉じるQToolStripMenuItem;
        private System.Windows.Forms.Timer tTimer;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button bLink;
        private System.Windows.Forms.ToolStripMenuItem 付箋一覧ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 位置を固定ToolStripMenuItem;
        /// <summary>
        /// The docked text area; its Paint event goes to panelTextBox1_Paint, and other notes' code
        /// reaches it directly, for example _NewFusen and the drop handler setting a new note's
        /// text.
        /// </summary>
        public PanelTextBox UserControlTextBox;
        private System.Windows.Forms.ToolStripMenuItem プラグインメニューToolStripMenuItem;

        #endregion
    }
}
