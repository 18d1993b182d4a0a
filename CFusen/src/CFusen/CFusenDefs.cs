/*
 * Holds the application-wide constants and the default settings object for the sticky-note
 * program. CFusenDefs gathers fixed sizes, snapping values, default colors, label tables and a
 * default attribute string. GlobalConfig copies several of them into mutable fields as starting
 * values, and its constructor derives the data and backup folder paths. Changing a constant here
 * changes the default of each GlobalConfig created afterwards.
 */
using System;
using System.Drawing;
using System.IO;

namespace CFusen
{
    class CFusenDefs
    {
        /// <summary>
        /// Smallest note width and height in pixels; GlobalConfig.nMinX and nMinY start from these.
        /// </summary>
        public static readonly int MIN_FUSEN_X = 40;
        public static readonly int MIN_FUSEN_Y = 20;
        public static readonly int CBORDER = 4;
        /// <summary>
        /// Snap threshold and gap defaults: a dragged edge within nFitting pixels of another edge
        /// is pulled to it, leaving nDistance pixels between them.
        /// </summary>
        public static readonly int nFitting = 8;
        public static readonly int nDistance = 1;

        public static readonly Color CCOLOR = ColorTranslator.FromHtml("#FFC000");
        /// <summary>
        /// Default attribute string copied into every slot of GlobalConfig.strTemplate.
        /// </summary>
        public static readonly string DEFAULTATTR = "5165501102760211FFFFC0080000000000010000000\u0094000000000009ＭＳ Ｐゴシック";
        /// <summary>
        /// One-character Japanese era abbreviations, oldest first.
        /// </summary>
        public static readonly string[] GENGO = { "明", "大", "昭", "平", "令" };
        /// <summary>
        /// Display labels indexed by note kind; every index past the named kinds reads as
        /// undefined.
        /// </summary>
        public static readonly string[] FUSENKIND = { "(無題)", "(カレンダー)", "(カレンダー)", "(カレンダー)", "(時計)", "(画像ビューワ)", "(PC情報)", "(天気)", "(スクリーンセーバー)", "(未定義)", "(未定義)", "(未定義)", "(未定義)", "(未定義)", "(未定義)", "(未定義)", "(未定義)"  };
        public static readonly string[] HELP = { "CFusen ver 1.1 copyright(c) by Dralelor",
                                                 "ダブルクリックで編集モード、",
                                                 "右クリックでメニューが表示されます。"
                                               };

     
        /// <summary>
        /// Values for GlobalConfig.nLinkPos, the starting point of the next linked note.
        /// </summary>
        public static readonly int LINKPOSRIGHT = 0;
        public static readonly int LINKPOSLEFT = 1;
        public static readonly int LINKPOSDROP = 2;

        /// <summary>
        /// Set from the character count of a sample attribute string rather than a literal, so it
        /// follows that string's length.
        /// </summary>
        public static readonly int MIN_FUSEN_SIZ = ("5223514202950135FFFFC008000000000001000000000386CC4F0009").Length;

        /// <summary>
        /// Sixteen RGB values in 0xRRGGBB form offered as font colors.
        /// </summary>
        public static readonly int[] DEFFONTCOLOR =
           { 0x000000, 
             0xFFFFFF, 
             0x990000,
             0x993300,
             0x996600,
             0x999900,
             0x669900,
             0x009900,
             0x009966,
             0x009999,
             0x006699,
             0x003399,
             0x000099,
             0x330099,
             0x660099,
             0x990099
           };

        /// <summary>
        /// Sixteen light RGB background colors in the same 0xRRGGBB form.
        /// </summary>
        public static readonly int[] DEFBACKCOLOR =
           { 0xFFE5E5, 
             0xFFF7E5,
             0xF7FFE5,
             0xE5FFE5,
             0xE5FFF7,
             0xE5F7FF,
             0xE5E5FF,
             0xF7E5FF,
             0xFFE5F7,
             0xFFCCCC,
             0xFFFFCC,
             0xCCFFCC,
             0xCCFFFF,
             0xCCCCFF,
             0xFFCCFF,
             0xCCCCCC
           };
    }

	//--------------------------------------
	public class GlobalConfig
	{
        public string          strDir;
        public string          strBak;          // バックアップディレクトリ
        public string          strMailAddress;
        public bool           bAutoDateTime;   // 2006-10-02 trueの場合、新規付箋は本日の日付と時間
        public uint            HotKeyA;         // CFusenを前面に持ってくるHotKey
        public uint            HotKeyB;         // リストを前面に持ってくるHotKey
        public uint            HotKeyC;         // コメントがないとき、選択カレントの付箋を前に持ってくるHotKey
        public int             nSortOrder;      // 並び順
        public int             nFitting = CFusenDefs.nFitting;     // 隣付箋の吸着値
        public int             nDistance = CFusenDefs.nDistance;      // 隣付箋との距離

        public int             nMinX = CFusenDefs.MIN_FUSEN_X;     // 付箋最小X
        public int             nMinY = CFusenDefs.MIN_FUSEN_Y;     // 付箋の最小Y
        public int             nLinkPos = CFusenDefs.LINKPOSRIGHT; // 次付箋の連続始点
        /// <summary>
        /// Ten template attribute strings, paired by index with the ten names in strTempName; all
        /// start as DEFAULTATTR.
        /// </summary>
        public string[]  strTemplate = { CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR
                                , CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR, CFusenDefs.DEFAULTATTR};
        public string[]  strTempName = { "デフォルト(&V)", "1", "2", "3", "4", "5", "6", "7", "8", "9" } ; // 付箋新規作成時の状態
   
        public int     nMinHintW = 10;       // hintを出すときの最小の幅
        public int     nMinHintH = 10;       // hintを出すときの最小の高さ
        public int     nHintDelay = 500;
        public int     nHintTime = 3000;     
   
        public GlobalConfig()
        {
		    // The trailing separator in the folder names makes both paths end with a backslash,
		    // and strBak sits inside strDir.
		    strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"fusen\");
            strBak = Path.Combine(strDir, @"bak\");
   }
}
}
