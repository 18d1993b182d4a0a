/*
 * Process-wide static state shared across the program: the current GlobalConfig, loading and
 * restart flags, the plugin list (null until assigned), screen DPI, a window handle, the note list
 * and the most recently created note. That last field is volatile, so other threads read its
 * latest value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CFusenPlugin;

namespace CFusen
{
	public static class __Config
	{
        public static GlobalConfig Config = new GlobalConfig();
        public static bool bLoading = true;
		public static bool bRestart = false;
		public static int FontWheelNo = 0;
        public static DateTime dtBase = new System.DateTime(2015, 1, 1, 0, 0, 0);
        public static List<PluginInfo> plugins = null;
        public static float DpiX;
        public static IntPtr ProgManHandle;
        public static List<OneFusen> fusenlist2;
        public static IFusenPlugin pluginerror;
        public static volatile IFusen newFusen;
    }
}
