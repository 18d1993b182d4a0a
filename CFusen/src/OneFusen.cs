/*
 * Pairs a note form with its window handle, file and title, and defines ordering, equality and
 * hashing by that handle alone.
 */
using System;
using System.Windows.Forms;

public class OneFusen : IComparable
{
    public IntPtr? Handle { get; set; }
    public string strFile { get; set; }
    public string strTitle { get; set; }
    public Form fusen { get; set; }

    public OneFusen(Form f)
    {
        this.Handle = f.Handle;
        this.fusen = f;
    }

    public int CompareTo(object obj)
    {
        return (int)this.Handle.Value - (int)(obj as OneFusen).Handle.Value;
    }

    /// <summary>
    /// Two wrappers of the same form are equal, which FusenList.Remove relies on.
    /// </summary>
    public override bool Equals(object obj)
    {
        return this.Handle == (obj as OneFusen).Handle;
    }

    public override int GetHashCode()
    {
        return this.Handle.GetHashCode();
    }
}
