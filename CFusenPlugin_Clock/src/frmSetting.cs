using System.Windows.Forms;


namespace CFusenPlugin
{
	public partial class frmSetting : Form
	{
		/// <summary>
		/// 時計の設定ダイアログ。針の色のラジオボタンは Tag に HandColors の番号を持つ。
		/// </summary>
		public frmSetting()
		{
			InitializeComponent();
		}
	}
}
