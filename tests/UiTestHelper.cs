using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CFusen;

/// <summary>
/// Runs the program's own start-up (Program.Start) on one UI thread with a message loop, as
/// CFusen.exe does, and drives its notes from the tests.
/// </summary>
public static class Ui
{
    static readonly Control marshal;
    public static readonly List<Exception> Errors = new List<Exception>();

    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
    public static readonly string PluginDir = Path.Combine(Root, "bin", "plugins");

    static Ui()
    {
        var ready = new ManualResetEvent(false);
        Control c = null;
        var t = new Thread(() =>
        {
            // A paint that fails inside Mono (libgdiplus) must not end the test's message loop.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Errors.Add(e.Exception);
            c = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(0, 0, 20, 20), ShowInTaskbar = false };
            c.Show();
            ready.Set();
            Application.Run();
        });
        t.SetApartmentState(ApartmentState.STA);
        t.IsBackground = true;
        t.Start();
        ready.WaitOne();
        marshal = c;
    }

    public static void Run(Action a)
    {
        Run<object>(() => { a(); return null; });
    }

    public static T Run<T>(Func<T> f)
    {
        Exception error = null;
        T result = default(T);
        marshal.Invoke((Action)(() =>
        {
            try { result = f(); }
            catch (Exception e) { error = e; }
        }));
        if (error != null) throw new Exception(error.Message, error);
        return result;
    }

    /// <summary>Lets the UI thread handle what is queued (paints, timers, posted calls).</summary>
    public static void Pump(int ms = 300)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end)
        {
            Run(() => Application.DoEvents());
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Answers the next modal dialog of type T that the UI thread opens: fill sets its values,
    /// then it closes with the given result.
    /// </summary>
    public static void Answer<T>(Action<T> fill, DialogResult result = DialogResult.OK, Func<T, bool> which = null) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !(f is frmPostIt) && (which == null || which(f)));
            if (form == null) return;
            timer.Stop();
            timer.Dispose();
            fill(form);
            form.DialogResult = result;
        };
        timer.Start();
    }

    /// <summary>
    /// Answers the next common dialog (ColorDialog, FontDialog) that the UI thread opens: fill
    /// sets the dialog's values, as a user's choice would, and it closes with OK.
    /// </summary>
    public static void AnswerCommon<T>(Action<T> fill) where T : CommonDialog
    {
        Answer<Form>(form =>
        {
            var owner = form.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            fill((T)owner.GetValue(form));
        }, DialogResult.OK, f => f.GetType().Name == "DialogForm");
    }

    /// <summary>A menu item of the note's right-click menu, found by its text as a user sees it.</summary>
    public static ToolStripMenuItem Menu(frmPostIt f, params string[] path)
    {
        ToolStripItemCollection items = f.ContextMenuStrip.Items;
        ToolStripMenuItem item = null;
        foreach (string text in path)
        {
            item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
            items = item.DropDownItems;
        }
        return item;
    }

    /// <summary>Right-clicks the note as a user does (holding key, if given) and returns the note list.</summary>
    public static ToolStripItem[] OpenList(frmPostIt f, string key = null)
    {
        string click = string.Format("mousemove {0} {1} click 3", f.Left + 50, f.Top + 50);
        if (key == null) Xdotool(click);
        else WithKey(key, () => Xdotool(click));
        Pump();
        return Run(() => Menu(f, "付箋一覧").DropDownItems.Cast<ToolStripItem>().ToArray());
    }

    public static string[] ListTitles(frmPostIt f, string key = null)
    {
        var items = OpenList(f, key);
        string[] titles = Run(() => items.Select(i => i.Text + (i.Image != null ? "*" : "")).ToArray());
        // Clicking outside the menu closes it, as for a user.
        Xdotool("mousemove 10 10 click 1");
        Pump();
        return titles;
    }

    public static List<frmPostIt> Notes()
    {
        return Run(() => __Config.fusenlist2.Select(o => (frmPostIt)o.fusen).ToList());
    }

    /// <summary>
    /// Holds a key down on the X display (xdotool) while the action runs. The key goes to the
    /// helper window, so Mono sees it whichever window had the focus before.
    /// </summary>
    public static void WithKey(string key, Action a)
    {
        Xdotool(string.Format("windowfocus {0} keydown {1}", Run(() => marshal.Handle), key));
        try { Pump(200); a(); Pump(300); }
        finally
        {
            // The key is let go over the helper window, so Mono sees it even when the note closed.
            Xdotool(string.Format("mousemove 10 10 windowfocus {0} keyup {1}", Run(() => marshal.Handle), key));
            Pump(200);
        }
    }

    public static string Xdotool(string args)
    {
        using (var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }
}

/// <summary>
/// A fresh notes folder and settings file; Start runs Program.Start on them after closing the
/// notes of the test before.
/// </summary>
public class NoteFolder : IDisposable
{
    public readonly string Home = Path.Combine(Path.GetTempPath(), "cfusen-test-" + Guid.NewGuid().ToString("N"));
    public string Dir { get { return Path.Combine(Home, "fusen"); } }
    public string Bak { get { return Path.Combine(Home, "fusen", "bak"); } }
    public string SettingFile { get { return Path.Combine(Home, "CFusen.xml"); } }

    public NoteFolder(Action<GlobalConfig> settings = null)
    {
        Directory.CreateDirectory(Dir);
        var config = new GlobalConfig { strDir = Dir + Path.DirectorySeparatorChar, strBak = Bak + Path.DirectorySeparatorChar };
        if (settings != null) settings(config);
        __Config.Config = config;
        Program.SaveConfig(SettingFile);
    }

    public void Write(string name, string attr, string text)
    {
        File.WriteAllText(Path.Combine(Dir, name + ".txt"), attr + "\r\n" + text, System.Text.Encoding.UTF8);
    }

    public List<frmPostIt> Start()
    {
        Ui.Run(() =>
        {
            foreach (frmPostIt f in Application.OpenForms.OfType<frmPostIt>().ToList()) f.Close();
            Program.Start(SettingFile, Ui.PluginDir);
        });
        Ui.Pump();
        return Ui.Notes();
    }

    public string[] Files(string pattern = "*.txt")
    {
        return Directory.GetFiles(Dir, pattern).OrderBy(s => s).ToArray();
    }

    public void Dispose()
    {
        Ui.Run(() =>
        {
            foreach (frmPostIt f in Application.OpenForms.OfType<frmPostIt>().ToList()) f.Close();
        });
        try { Directory.Delete(Home, true); } catch (IOException) { }
    }
}

public static class Reflect
{
    public static object Get(object o, string name)
    {
        var t = o.GetType();
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        var field = t.GetField(name, flags);
        return field != null ? field.GetValue(o) : t.GetProperty(name, flags).GetValue(o, null);
    }
}
