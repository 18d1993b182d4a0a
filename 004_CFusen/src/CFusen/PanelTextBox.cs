namespace CFusen
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 付箋の本文エリア。プラグインはこのパネルの Paint で描画し、文字は中の複数行 TextBox が持つ。
    /// </summary>
    public class PanelTextBox : UserControl
    {
        private IContainer components = null;
        private TextBox textBox1;
        public Label messagelabel0;

        public PanelTextBox()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        public override string Text
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        public string[] Lines
        {
            get { return textBox1.Lines; }
            set { textBox1.Lines = value; }
        }

        public bool EditVisible
        {
            get { return textBox1.Visible; }
            set { textBox1.Visible = value; }
        }

        public ScrollBars EditScrollBars
        {
            get { return textBox1.ScrollBars; }
            set { textBox1.ScrollBars = value; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            textBox1.Font = Font;
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            textBox1.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            textBox1.BackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.messagelabel0 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            // 
            // messagelabel0
            // 
            this.messagelabel0.AutoSize = true;
            this.messagelabel0.Location = new System.Drawing.Point(0, 0);
            this.messagelabel0.Name = "messagelabel0";
            this.messagelabel0.Visible = false;
            // 
            // PanelTextBox
            // 
            this.Controls.Add(this.messagelabel0);
            this.Controls.Add(this.textBox1);
            this.Name = "PanelTextBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
