using CFusenPlugin;
using System;
using System.Windows.Forms;

namespace FusenPlugin_Template
{
	/// <summary>
	/// Every hook is empty or returns a constant, so a new add-on replaces these bodies; the id and
	/// names must change or the copy collides with this template.
	/// </summary>
	public class Template : CFusenPlugin.IFusenPlugin
	{
		#region プラグインメソッド

		/// <summary>
		/// 初回起動時
		/// </summary>
		/// <param name="c">Control(MainFormのcontrolだけど何のインスタンスでも利用できる)</param>
		/// <param name="txt">付箋の内容</param>
		public void Initialize(Control c, string txt)
		{
		}

		/// <summary>
		/// 終了時
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// 描画時
		/// </summary>
		/// <param name="Handle">現在選択している付箋のHandle</param>
		/// <param name="sts">現在選択している付箋のFormWindowStateが入る</param>
		/// <param name="g">描画先のGraphics</param>
		/// <param name="f">指定されたテンプレートに従った付箋で指定されたフォント</param>
		/// <param name="c">指定されたテンプレートに従った付箋で指定された文字の色</param>
		/// <param name="nPluginId">z付箋の描画順を考慮した現在のplugin番号</param>
		/// <param name="w">ウィンドウ描画領域の幅</param>
		/// <param name="h">ウィンドウ描画領域の高さ</param>
		/// <param name="fw">付箋の高さから必要なフォント幅</param>
		/// <param name="fusenname">付箋本体名称</param>
		/// <param name="txt">付箋内容(抜粋)</param>
		public void draw(IntPtr Handle,
							ref FormWindowState sts, //ヒットチェック用
							System.Drawing.Graphics g,
							System.Drawing.Font f,
							System.Drawing.Color c,
							int nPluginId,
							int w, int h, int fw,
							string fusenname,
							ref string txt)
		{
			// txt is passed by ref, so this assignment replaces the text shown on the note on
			// every draw call, whatever the note held.
			txt = "テンプレート(雛形)";
		}

		public IFusenPlugin Clone()
		{
			// Returns a fresh instance rather than this one, so each note gets its own add-on
			// object; any fields added later start at their defaults and are not copied.
			return new Template();
		}

		#endregion

		#region プラグインプロパティ

		/// <summary>
		/// プラグインのID。
		/// ここでしか登録していけないようにしておくので、衝突しないはず。
		/// </summary>
		public int id
		{
			get
			{
				// The id must stay unique among add-ons, so a copy of this template needs its own
				// value here.
				return 100;
			}
		}

		/// <summary>
		/// プラグイン名称
		/// </summary>
		public string PluginName
		{
			get
			{
				return "サンプルプラグイン(雛型)";
			}
		}

		/// <summary>
		/// 左下ボタン押下
		/// </summary>
		public void left(ref string txt)
		{
		}

		/// <summary>
		/// 右下ボタン押下
		/// </summary>
		public void right(ref string txt)
		{
		}

		/// <summary>
		/// プラグインのUpdate間隔(ms)
		/// 0の場合、operateの処理をしない（drawのみ）
		/// </summary>
		public int Interval
		{
			get
			{
				// Zero means operate is never run and only draw is called.
				return 0;
			}
		}

		/// <summary>
		/// 用途に応じた付箋の初期配置テンプレート
		/// 配置しない場合、空文字で返す
		/// </summary>
		public string template
		{
			get
			{
				// An empty string means no initial note layout is applied.
				return "";
			}
		}

		/// <summary>
		/// プラグイン選択メニュー名称
		/// 他のプラグインと区別できる名称をつける。
		/// </summary>
		public string menuname
		{
			get
			{
				return "サンプルプラグイン(雛型)";
			}
		}

		/// <summary>
		/// 使用WindowHandle種別
		/// </summary>
		public UseWindowHandleType nUseWindowHandle
		{
			get
			{
				return UseWindowHandleType.None;
			}
		}

		/// <summary>
		/// 左下ボタンを表示するか
		/// </summary>
		public bool bVisibleLinkButton
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// リングメニューからコントロールを操作できるか
		/// </summary>
		public bool bVisibleControl
		{
			get
			{
				// Visible but disabled: the ring-menu control entry shows, while bEnableControl
				// keeps it unusable.
				return true;
			}
		}

		/// <summary>
		/// リングメニューからコントロールを有効にできるか
		/// </summary>
		public bool bEnableControl
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// リングメニューから編集画面を表示出来るか
		/// </summary>
		public bool bVisibleEdit
		{
			get
			{
				// Visible but disabled in the same way, through bEnableEdit.
				return true;
			}
		}

		/// <summary>
		/// リングメニューから編集画面を有効に出来るか
		/// </summary>
		public bool bEnableEdit
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// スクロールバーの表示
		/// </summary>
		public ScrollBars scrollbars
		{
			get
			{
				return ScrollBars.None;
			}
		}

		/// <summary>
		/// プラグイン独自メニュー
		/// </summary>
		/// <param name="fusenname">付箋の名称</param>
		/// <param name="txt">付箋の内容</param>
		public void menu(string fusenname, string txt)
		{
		}

		#endregion
	}
}
