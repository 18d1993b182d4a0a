/*
 * Registers one system-wide hotkey and raises HotKeyPush when it is pressed. A hidden nested form
 * owns the registration, receives WM_HOTKEY and calls back into the outer object. Disposing the
 * outer object unregisters the key.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public class HotKey : IDisposable
{
    private HotKeyForm form;

    public event EventHandler HotKeyPush;

    public HotKey(uint uKey)
    {
        // uKey uses the Keys layout, with the key code in the low byte and modifier flags above
        // it.
        form = new HotKeyForm((Keys)uKey, raiseHotKeyPush);
    }

    private void raiseHotKeyPush()
    {
        if (HotKeyPush != null)
        {
            HotKeyPush(this, EventArgs.Empty);
        }
    }

    public void Dispose()
    {
        form.Dispose();
    }

    private class HotKeyForm : Form
    {
        private const int WM_HOTKEY = 0x0312;
        private UInt16 id;
        private System.Threading.ThreadStart proc;

        [DllImport("user32.dll")]
        private static extern int RegisterHotKey(IntPtr HWnd, UInt16 ID, UInt32 modKey, UInt32 KEY);

        [DllImport("user32.dll")]
        private static extern int UnregisterHotKey(IntPtr HWnd, UInt16 ID);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt16 GlobalAddAtom(string lpString);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt16 GlobalDeleteAtom(UInt16 atom);

        public HotKeyForm(Keys key, System.Threading.ThreadStart proc)
        {
   
            this.proc = proc;
            var modKey = 0u;
            // Splits the Keys value into the virtual key code and RegisterHotKey's modifier flags
            // (MOD_SHIFT 4, MOD_CONTROL 2, MOD_ALT 1, and 8 for the extra 0x00080000 bit). For
            // example, Ctrl+Shift+F1 gives vKey 0x70 and modKey 0x0006.
            var vKey = (UInt32)key & 0x000000FF;
            if ((key & Keys.Shift) == Keys.Shift) modKey |= 0x0004u;
            if ((key & Keys.Control) == Keys.Control) modKey |= 0x0002u;
            if ((key & Keys.Alt) == Keys.Alt) modKey |= 0x0001u;
            if ((key & (Keys)0x00080000) == (Keys)0x00080000) modKey |= 0x0008u;
            // A global atom supplies the hotkey id; when registration fails, the atom is released
            // and id stays 0.
            var id = GlobalAddAtom("CFusenHotKey");
            if (0 != RegisterHotKey(Handle, id, modKey, vKey))
            {
                this.id = id;
            }
            else
            {
                GlobalDeleteAtom(id);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Only messages carrying this form's id trigger the callback.
            if (m.Msg == HotKeyForm.WM_HOTKEY && ((int)m.WParam) == this.id )
            {
                this.proc();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unregistering before base.Dispose keeps the window handle valid for the call.
            UnregisterHotKey(this.Handle, this.id);
            base.Dispose(disposing);
            HotKeyForm.GlobalDeleteAtom(this.id);
        }
    }
}
