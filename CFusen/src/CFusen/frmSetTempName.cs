/*
 * Fixed dialog with one public TextBox for the name. Enter and Esc close it with OK or Cancel. The
 * caller places it (StartPosition is Manual) and reads textTempName afterwards.
 */
namespace CFusen
{
    using System.Windows.Forms;

    /// <summary>
    /// 雛形に登録するときの雛形名を入力するダイアログ
    /// </summary>
    public class frmSetTempName : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox textTempName;
        private Button bOK;
        private Button bCancel;

        public frmSetTempName()
        {
            InitializeComponent();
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
            this.textTempName = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textTempName
            // 
            this.textTempName.Location = new System.Drawing.Point(12, 12);
            this.textTempName.Name = "textTempName";
            this.textTempName.Size = new System.Drawing.Size(210, 19);
            this.textTempName.TabIndex = 0;
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(66, 42);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(147, 42);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "キャンセル";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // frmSetTempName
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(234, 77);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.textTempName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetTempName";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "雛形の名前";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
