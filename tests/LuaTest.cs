using System;
using CFusen;
using Xunit;

public class LuaTest
{
    public static object LuaGet(frmPostIt f, string name)
    {
        object lua = Reflect.Get(f.plugin, "lua");
        return Ui.Run(() => lua.GetType().GetProperty("Item", new[] { typeof(string) }).GetValue(lua, new object[] { name }));
    }

    /// <summary>Waits until the note's script run has left something in x, and returns it.</summary>
    public static string WaitForX(frmPostIt f)
    {
        for (int i = 0; i < 100; i++)
        {
            Ui.Pump(100);
            object x = LuaGet(f, "x");
            if (x != null && x.ToString() != "" && !(bool)Reflect.Get(Reflect.Get(f.plugin, "worker"), "IsBusy")) return x.ToString();
        }
        return null;
    }
}
