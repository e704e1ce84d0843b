/*
 * Process-wide static settings shared by the main window, the config loader and the settings
 * panel: game address, config file name, zoom, colour and scale indices, panel-open flag, error
 * page and last startup argument.
 */
namespace PELROLIA._AFK_Idle_Game
{
	internal class Data
    {
		public static readonly string URL_GAME = "https://game-portal.example/play";
		public static readonly string FILE_CONFIG = "Config.ini";
		public static int ZOOM = 100;
		public static int INTERFACE_COLOR = 0;
		public static int INTERFACE_RESIZE = 1;
		/// <summary>
		/// Default 5 selects scale 1.0 and page zoom 100 in MainWindow.SetupZoom.
		/// </summary>
		public static int SCALE_INDEX = 5;
		public static bool IS_SETTING_PANEL_OPEN = false;
		public static readonly string MSG_ERROR_LOAD = "<html><body>Не удается получить доступ к сайту</body></html>";
		public static string APP_ARG = "";
	}
}
