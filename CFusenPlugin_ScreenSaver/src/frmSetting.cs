/*
 * Holds the screen saver list and a modal dialog for choosing one. Selecting a row copies that
 * entry's path into _tmpscreensaver, which the settings button uses and the caller reads after the
 * dialog closes.
 */
namespace CFusenPlugin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Pairs a module's full path with the display name shown in the list and label.
    /// </summary>
    public struct ScreenSaverInfo
    {
        public string FileName;
        public string Name;
        public ScreenSaverInfo(string fileName, string name)
        {
            FileName = fileName;
            Name = name;
        }
    }

    public class frmSetting : Form
    {
        public List<ScreenSaverInfo> list;
        /// <summary>
        /// Seeded by the caller before ShowDialog and overwritten whenever a row is selected.
        /// </summary>
        public string _tmpscreensaver = "";
        private IContainer components;
        internal ListBox listBox1;
        internal Button button1;
        internal Button button2;
        internal Button button3;
        internal Label label1;

        public frmSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the selected module with "/c:&lt;handle&gt;" so its configuration window opens
        /// owned by this dialog. The click does not return until that window closes. Missing files
        /// and non-.scr paths are ignored.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string SelectScreenSaver = _tmpscreensaver;

            if (!File.Exists(SelectScreenSaver))
            {
                return;
            }

            string ext = Path.GetExtension(SelectScreenSaver).ToLower();

            if (ext != ".scr")
            {
                return;
            }

            var pStartInfo = new ProcessStartInfo()
            {
                UseShellExecute = false,
                FileName = SelectScreenSaver,
                Arguments = "/c:" + this.Handle.ToString()
            };
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(pStartInfo);

            p.WaitForExit();
            p.Dispose();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = listBox1.SelectedIndex;
            if (0 <= i)
            {
                // Depends on listBox1 rows being in the same order as list.
                ScreenSaverInfo scr = list.Where((list, n) => n == i).First();
                label1.Text = Path.GetFileName(scr.Name);
                _tmpscreensaver = scr.FileName;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(246, 223);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new System.Drawing.Size(292, 199);
            this.listBox1.TabIndex = 1;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 255);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(226, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "選択したスクリーンセーバーの設定";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(246, 255);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(60, 23);
            this.button3.TabIndex = 5;
            this.button3.Text = "ｷｬﾝｾﾙ";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 223);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "label1";
            // 
            // frmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 311);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "スクリーンセーバーの設定";
            this.ResumeLayout(false);
        }
    }
}
