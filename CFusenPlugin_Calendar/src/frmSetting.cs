/*
 * Settings dialog holding the month buttons and scale track bar.
 */
using System.Windows.Forms;


namespace CFusenPlugin
{
	public partial class frmSetting : Form
	{
		public frmSetting()
		{
			InitializeComponent();
		}
	}
}
