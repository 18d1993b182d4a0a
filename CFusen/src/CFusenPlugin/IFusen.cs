/*
 * Has only getters and FusenList, so through this interface a caller can read a fusen's text,
 * names and ids but not change them.
 */
using System.Collections.Generic;

namespace CFusenPlugin
{
    /// <summary>
    /// プラグインとLuaスクリプトから見た付箋
    /// </summary>
    public interface IFusen
    {
        string txt { get; }
        string FusenName { get; }
        string Title { get; }
        int PluginID { get; }
        int TemplateID { get; }
        List<IFusen> FusenList();
    }
}
