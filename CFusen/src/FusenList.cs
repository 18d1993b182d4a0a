/*
 * Keeps an ordered list of OneFusen entries wrapping note forms, with add, remove, enumeration and
 * sort. Entries match by window handle, so Remove can find an entry by building a fresh wrapper
 * for the same form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class FusenList : IEnumerable
{
    private List<OneFusen> list;

    public FusenList()
    {
        this.list = new List<OneFusen>();
    }

    public void Add(Form f)
    {
        var item = new OneFusen(f);
        this.list.Add(item);
    }

    /// <summary>
    /// A form that is not in the list leaves the list unchanged.
    /// </summary>
    public void Remove(Form f)
    {
        var item = new OneFusen(f);
        var index = list.IndexOf(item);
        if(-1<index)
        {
            list.RemoveAt(index);
        }
    }

    /// <summary>
    /// First and Last throw InvalidOperationException when the list is empty.
    /// </summary>
    public OneFusen First { get { return this.list.First(); } }

    public OneFusen Last { get { return this.list.Last(); } }

    public IEnumerator GetEnumerator()
    {
        foreach (var li in this.list)
        {
            yield return li;
        }
    }

    public delegate int Comparison<OneFusen>(OneFusen a, OneFusen b);
    private delegate int FuncDelegate(OneFusen aa, OneFusen bb);

    private int compA(OneFusen a, OneFusen b)
    {
        return (int)b.Handle.Value - (int)a.Handle.Value;
    }

    /// <summary>
    /// Columns 0 and 1 both sort by window handle in descending order; for example, handles 5 and 9
    /// end up as 9 then 5. Any other column leaves the order as it is.
    /// </summary>
    public void Sort(int nColumn)
    {
        switch (nColumn)
        {
            case 0:
                list.Sort(new System.Comparison<OneFusen>(
                    delegate(OneFusen a, OneFusen b)
                    {
                        return (int)b.Handle.Value - (int)a.Handle.Value;
                    })
                );
                break;
            case 1:
                list.Sort(new System.Comparison<OneFusen>(
                    delegate(OneFusen a, OneFusen b)
                    {
                        return (int)b.Handle.Value - (int)a.Handle.Value;
                    })
                );
                break;
            default:
                break;
        }
    }

    public void Dispose()
    {
    }
}
