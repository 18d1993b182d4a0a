/*
 * Renders a sticky note's text as Markdown in a WebBrowser control placed inside the host's
 * control. Initialize must run first, because it creates the browser and the WebClient; calling
 * draw before it would hit null fields. Each draw call converts the current text to HTML with
 * Markdig, replaces the whole browser document, and resizes the browser to the size passed in.
 * Clone returns a new instance that has not been initialized, so each copy needs its own
 * Initialize call.
 */
using CFusenPlugin;
using Markdig;
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace FusenPlugin_Markdown
{
	public class MarkdownFusen : IFusenPlugin
	{
        #region IFusenPlugin メンバ

        private Control parent;

        private System.Windows.Forms.WebBrowser webBrowser1;

        private WebClient wc;

        public int id
        {
            get { return 105; }
        }

        public string PluginName
        {
            get { return "サンプルプラグイン(Markdown)"; }
        }
        /// <summary>
        /// 親から左鍵
        /// </summary>
        /// <param name="txt"></param>
        public void left(ref string txt)
        {
            		
        }
        /// <summary>
        /// 親から右鍵
        /// </summary>
        /// <param name="txt"></param>
        public void right(ref string txt)
        {

        }

        public int Interval
        {
            get { return 0; }
        }

        public string template
        {
            get { return "5370529702600232CCCCFF0800000000000100\u00990000\u0094000000000009"; }
        }

        public string menuname
        {
            get { return "MarkDown(Markdig)"; }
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
            get { return false; }
        }

        public bool bVisibleControl
        {
            get { return true; }
        }
        public bool bEnableControl
        {
            get { return true; }
        }

        public bool bVisibleEdit
        {
            get { return false; }
        }
        public bool bEnableEdit
        {
            get { return true; }
        }
        public ScrollBars scrollbars
        {
            get { return ScrollBars.Vertical; }
        }

        public void menu(string fusenname,string txt)
        {
            
        }

        public void Initialize(Control c,string txt)
        {
            // Kept so that draw can later reach c.Parent, which it casts to Form when the note is
            // maximized.
            parent = c;
            // webBrowser1
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            parent.Controls.Add(this.webBrowser1);
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.None;
            // The browser sits at y=1 and draw gives it a height of h-1, so it ends at the bottom
            // edge; with h=300 it covers rows 1 through 299.
            this.webBrowser1.Location = new System.Drawing.Point(0, 1);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.TabIndex = 0;
            // An empty document keeps the browser blank until the first draw supplies rendered
            // text.
            this.webBrowser1.DocumentText = "";


            wc = new System.Net.WebClient();


            // The region is a 2000x2000 square less the 15-pixel strip across its top. Together
            // with the 15-pixel top padding below, this shapes the clipping of both the browser
            // and its parent panel. It is a plain rectangle, not a path, which libgdiplus cannot
            // clip with at this size.
            webBrowser1.Region = new Region(new Rectangle(0, 15, 2000, 1985));
            parent.Region = new Region(new Rectangle(0, 15, 2000, 1985));
            parent.Padding = new Padding(0, 15, 0, 0);
        }

        public void draw(IntPtr Handle, ref FormWindowState sts, System.Drawing.Graphics g, System.Drawing.Font f, System.Drawing.Color c,int nPluginId,int w, int h,int fw ,string fusenname,ref string txt)
        {
            wc.Proxy = null;
            wc.Encoding = System.Text.Encoding.GetEncoding("utf-8");

            // The pipeline is rebuilt on every draw. UseAdvancedExtensions turns on Markdig's
            // extra syntax, such as pipe tables and task lists, so notes can use it as well.
            var pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();
            string str = Markdown.ToHtml(txt,pipeline);

            // Assigning DocumentText replaces the whole page on each draw rather than updating
            // part of it.
            webBrowser1.DocumentText = str;
            webBrowser1.Size = new System.Drawing.Size(w, h-1);
            // When the note is maximized, the parent's container is cast to Form and its active
            // control is cleared, which takes focus away from the browser. The cast throws if that
            // container is not a Form.
            if (sts== FormWindowState.Maximized){
                ((Form)parent.Parent).ActiveControl=null;
            }
        }

        public void Dispose()
        {
            
        }

        public IFusenPlugin Clone()
        {
            return new MarkdownFusen();
        }

        #endregion


	}
}
