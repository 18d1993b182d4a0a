/*
 * Wraps a loaded plugin, copying its id, name and menu name into settable properties kept next to
 * the plugin reference itself.
 */
using CFusenPlugin;

namespace CFusen
{
    public class PluginInfo
    {
        public int id { get; set; }
        public string PluginName { get; set; }
        public string menuname { get; set; }

        public IFusenPlugin plugin { get; set; }

        public PluginInfo(IFusenPlugin plugin)
        {
            id = plugin.id;
            PluginName = plugin.PluginName;
            menuname = plugin.menuname;
            this.plugin = plugin;
        }
    }
}
