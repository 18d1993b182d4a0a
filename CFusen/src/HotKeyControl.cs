/*
 * Hosts the Windows hotkey common control in a user control and converts its key value to and from
 * the Keys bit layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public static class HotKeyDefs
{
    /// <summary>
    /// Hotkey-control messages at WM_USER plus 1 and plus 2.
    /// </summary>
    public static readonly Int32 HKM_SETHOTKEY = 0x0400 + 1;
    public static readonly Int32 HKM_GETHOTKEY = 0x0400 + 2;
}

public class HotKeyControl : UserControl
{
    private IContainer components;

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern int SendMessage(IntPtr hwnd, uint msg, int wParam, int lParam);

    public HotKeyControl() 
    {
        InitializeComponent();
        SetStyle(ControlStyles.UserPaint, false);
    }

    protected override CreateParams CreateParams
    {
        get
        {                                  
            var cp = base.CreateParams;
            // Creating the window with this class name makes Windows draw and run the native
            // hotkey control, which is why UserPaint is turned off.
            cp.ClassName = "msctls_hotkey32";
            return cp;
        }
    }

    public UInt32 dwHotKey
    {
        // The control returns the virtual key in the low byte and the shift, control and alt flags
        // as 0x100, 0x200 and 0x400. These are moved to the Keys bits 0x10000, 0x20000 and
        // 0x40000, so Ctrl+F1 (0x0270) becomes 0x00020070.
        get
        {
            var key = 0u;
            var k = HotKeyControl.SendMessage(Handle, (uint)HotKeyDefs.HKM_GETHOTKEY, 0, 0);
            if ((k & 0x0100) == 0x0100) key |= 0x00010000u;
            if ((k & 0x0200) == 0x0200) key |= 0x00020000u;
            if ((k & 0x0400) == 0x0400) key |= 0x00040000u;
            key |= (UInt32)( k & 0x00FF );
            return key;
        }
        set
        {
            // Reverses the getter's mapping before sending HKM_SETHOTKEY; any other bits of value
            // are dropped.
            UInt32 key = value & 0x00FF;
            if ((value & 0x00010000u) == 0x00010000u) key |= 0x0100;
            if ((value & 0x00020000u) == 0x00020000u) key |= 0x0200;
            if ((value & 0x00040000u) == 0x00040000u) key |= 0x0400;
            HotKeyControl.SendMessage(Handle, (uint)HotKeyDefs.HKM_SETHOTKEY, (Int32)key, 0);
        }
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
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "HotKeyControl";
        this.Size = new System.Drawing.Size(181, 20);
        this.ResumeLayout(false);

    }
}
