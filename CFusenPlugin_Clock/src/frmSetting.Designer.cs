namespace CFusenPlugin
{
	partial class frmSetting
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rDigital = new System.Windows.Forms.RadioButton();
			this.rAnalog = new System.Windows.Forms.RadioButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.radioButton8 = new System.Windows.Forms.RadioButton();
			this.radioButton9 = new System.Windows.Forms.RadioButton();
			this.radioButton10 = new System.Windows.Forms.RadioButton();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.radioButton12 = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(169, 311);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rAnalog);
			this.panel1.Controls.Add(this.rDigital);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(261, 40);
			this.panel1.TabIndex = 20;
			// 
			// rDigital
			// 
			this.rDigital.AutoSize = true;
			this.rDigital.Location = new System.Drawing.Point(21, 16);
			this.rDigital.Name = "rDigital";
			this.rDigital.TabIndex = 1;
			this.rDigital.TabStop = true;
			this.rDigital.Text = "デジタル";
			this.rDigital.UseVisualStyleBackColor = true;
			// 
			// rAnalog
			// 
			this.rAnalog.AutoSize = true;
			this.rAnalog.Location = new System.Drawing.Point(112, 16);
			this.rAnalog.Name = "rAnalog";
			this.rAnalog.TabIndex = 2;
			this.rAnalog.TabStop = true;
			this.rAnalog.Text = "アナログ";
			this.rAnalog.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(21, 48);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 3;
			this.checkBox1.Text = "日付";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(79, 48);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.TabIndex = 4;
			this.checkBox2.Text = "元号";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(137, 48);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.TabIndex = 5;
			this.checkBox3.Text = "時刻";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(195, 48);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.TabIndex = 6;
			this.checkBox4.Text = "秒";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// trackBar1
			// 
			this.trackBar1.LargeChange = 10;
			this.trackBar1.Location = new System.Drawing.Point(47, 84);
			this.trackBar1.Maximum = 150;
			this.trackBar1.Minimum = 50;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(198, 45);
			this.trackBar1.SmallChange = 10;
			this.trackBar1.TabIndex = 7;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.Value = 100;
			// 
			// radioButton1
			// 
			this.radioButton1.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton1.Location = new System.Drawing.Point(21, 140);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(70, 34);
			this.radioButton1.TabIndex = 8;
			this.radioButton1.TabStop = true;
			this.radioButton1.Tag = "0";
			this.radioButton1.Text = "シルバー";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton2.Location = new System.Drawing.Point(96, 140);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(70, 34);
			this.radioButton2.TabIndex = 9;
			this.radioButton2.TabStop = true;
			this.radioButton2.Tag = "1";
			this.radioButton2.Text = "サーモンピンク";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// radioButton3
			// 
			this.radioButton3.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton3.Location = new System.Drawing.Point(171, 140);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(70, 34);
			this.radioButton3.TabIndex = 10;
			this.radioButton3.TabStop = true;
			this.radioButton3.Tag = "2";
			this.radioButton3.Text = "レモンイエロー";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// radioButton4
			// 
			this.radioButton4.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton4.Location = new System.Drawing.Point(21, 180);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(70, 34);
			this.radioButton4.TabIndex = 11;
			this.radioButton4.TabStop = true;
			this.radioButton4.Tag = "3";
			this.radioButton4.Text = "明るい草色";
			this.radioButton4.UseVisualStyleBackColor = true;
			// 
			// radioButton5
			// 
			this.radioButton5.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton5.Location = new System.Drawing.Point(96, 180);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(70, 34);
			this.radioButton5.TabIndex = 12;
			this.radioButton5.TabStop = true;
			this.radioButton5.Tag = "4";
			this.radioButton5.Text = "薄い空色";
			this.radioButton5.UseVisualStyleBackColor = true;
			// 
			// radioButton6
			// 
			this.radioButton6.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton6.Location = new System.Drawing.Point(171, 180);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.Size = new System.Drawing.Size(70, 34);
			this.radioButton6.TabIndex = 13;
			this.radioButton6.TabStop = true;
			this.radioButton6.Tag = "5";
			this.radioButton6.Text = "グレー";
			this.radioButton6.UseVisualStyleBackColor = true;
			// 
			// radioButton7
			// 
			this.radioButton7.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton7.Location = new System.Drawing.Point(21, 220);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.Size = new System.Drawing.Size(70, 34);
			this.radioButton7.TabIndex = 14;
			this.radioButton7.TabStop = true;
			this.radioButton7.Tag = "6";
			this.radioButton7.Text = "茶えんじ";
			this.radioButton7.UseVisualStyleBackColor = true;
			// 
			// radioButton8
			// 
			this.radioButton8.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton8.Location = new System.Drawing.Point(96, 220);
			this.radioButton8.Name = "radioButton8";
			this.radioButton8.Size = new System.Drawing.Size(70, 34);
			this.radioButton8.TabIndex = 15;
			this.radioButton8.TabStop = true;
			this.radioButton8.Tag = "7";
			this.radioButton8.Text = "カレー";
			this.radioButton8.UseVisualStyleBackColor = true;
			// 
			// radioButton9
			// 
			this.radioButton9.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton9.Location = new System.Drawing.Point(171, 220);
			this.radioButton9.Name = "radioButton9";
			this.radioButton9.Size = new System.Drawing.Size(70, 34);
			this.radioButton9.TabIndex = 16;
			this.radioButton9.TabStop = true;
			this.radioButton9.Tag = "8";
			this.radioButton9.Text = "苔青";
			this.radioButton9.UseVisualStyleBackColor = true;
			// 
			// radioButton10
			// 
			this.radioButton10.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton10.Location = new System.Drawing.Point(21, 260);
			this.radioButton10.Name = "radioButton10";
			this.radioButton10.Size = new System.Drawing.Size(70, 34);
			this.radioButton10.TabIndex = 17;
			this.radioButton10.TabStop = true;
			this.radioButton10.Tag = "9";
			this.radioButton10.Text = "深い青";
			this.radioButton10.UseVisualStyleBackColor = true;
			// 
			// radioButton11
			// 
			this.radioButton11.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton11.Location = new System.Drawing.Point(96, 260);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(70, 34);
			this.radioButton11.TabIndex = 18;
			this.radioButton11.TabStop = true;
			this.radioButton11.Tag = "10";
			this.radioButton11.Text = "ぶどう色";
			this.radioButton11.UseVisualStyleBackColor = true;
			// 
			// radioButton12
			// 
			this.radioButton12.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButton12.Location = new System.Drawing.Point(171, 260);
			this.radioButton12.Name = "radioButton12";
			this.radioButton12.Size = new System.Drawing.Size(70, 34);
			this.radioButton12.TabIndex = 19;
			this.radioButton12.TabStop = true;
			this.radioButton12.Tag = "11";
			this.radioButton12.Text = "ほぼ黒";
			this.radioButton12.UseVisualStyleBackColor = true;
			// 
			// frmSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(261, 346);
			this.ControlBox = false;
			this.Controls.Add(this.radioButton12);
			this.Controls.Add(this.radioButton11);
			this.Controls.Add(this.radioButton10);
			this.Controls.Add(this.radioButton9);
			this.Controls.Add(this.radioButton8);
			this.Controls.Add(this.radioButton7);
			this.Controls.Add(this.radioButton6);
			this.Controls.Add(this.radioButton5);
			this.Controls.Add(this.radioButton4);
			this.Controls.Add(this.radioButton3);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSetting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "時計の設定";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Panel panel1;
		internal System.Windows.Forms.RadioButton rDigital;
		internal System.Windows.Forms.RadioButton rAnalog;
		internal System.Windows.Forms.CheckBox checkBox1;
		internal System.Windows.Forms.CheckBox checkBox2;
		internal System.Windows.Forms.CheckBox checkBox3;
		internal System.Windows.Forms.CheckBox checkBox4;
		internal System.Windows.Forms.TrackBar trackBar1;
		internal System.Windows.Forms.RadioButton radioButton1;
		internal System.Windows.Forms.RadioButton radioButton2;
		internal System.Windows.Forms.RadioButton radioButton3;
		internal System.Windows.Forms.RadioButton radioButton4;
		internal System.Windows.Forms.RadioButton radioButton5;
		internal System.Windows.Forms.RadioButton radioButton6;
		internal System.Windows.Forms.RadioButton radioButton7;
		internal System.Windows.Forms.RadioButton radioButton8;
		internal System.Windows.Forms.RadioButton radioButton9;
		internal System.Windows.Forms.RadioButton radioButton10;
		internal System.Windows.Forms.RadioButton radioButton11;
		internal System.Windows.Forms.RadioButton radioButton12;
	}
}
