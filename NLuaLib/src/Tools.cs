/*
 * Shows a Visual Basic input box only while Ctrl and F are both held down, and otherwise returns
 * the default text at once; key states come from GetKeyState in user32.
 */
using System.Runtime.InteropServices;
namespace NLuaLib
{
    /// <summary>
    /// 補助クラス
    /// </summary>
    public class Tools
    {
        const int VK_CONTROL = 0x11;
        [DllImport("user32.dll")]
        static extern short GetKeyState(int nVirtKey);

        static public string InputBox(string prompt = "検索したい文字", string title = "付箋検索", string def = "", int x = -1, int y = -1)
        {
            // GetKeyState sets the sign bit while a key is down, so any non-negative result means
            // the key is up.
            if (0 <= GetKeyState(0x46))
            {          //Fが押されていない。
                return def;
            }
            if (0 <= GetKeyState(VK_CONTROL))
            {           //コントロールが押されていない。
                return def;
            }
            return Microsoft.VisualBasic.Interaction.InputBox(prompt, title, def, x, y);
        }
        // End of class Tools
    }
}
