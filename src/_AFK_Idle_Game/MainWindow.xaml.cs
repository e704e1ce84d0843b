/*
 * Hosts the game page in a fixed-proportion WPF window. The constructor loads or creates
 * Config.ini, which sets the scale index and background image, then points the browser at the game
 * URL and wires its handlers. SetupZoom resizes the window chrome by a scale factor and stores a
 * page zoom in Data.ZOOM; that zoom reaches Chromium only after the first frame finishes loading,
 * and every later frame load reapplies it. Non-popup new-window requests go to the system browser,
 * and the menu button toggles a Setting window through a shared Data flag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using CefSharp.Wpf;
using CefSharp.DevTools;

namespace PELROLIA._AFK_Idle_Game
{
	/// <summary>
	/// Логика взаимодействия для MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Static access to the most recently constructed main window.
		/// </summary>
		public static MainWindow MW;
		private System.Windows.Controls.UserControl content = null;
		/// <summary>
		/// Stays false until the first FrameLoadEnd; until then SetupZoom changes layout only and
		/// leaves the browser zoom alone.
		/// </summary>
		private bool start = false;
		private Setting winSetting;

		public MainWindow()
		{
			MW = this;
			InitializeComponent();
			// LoadConfig runs before InitializeBrowser, while start is false, so it sizes the
			// window without touching the browser zoom.
			LoadConfig();
			InitializeBrowser();
		}

		private void InitializeBrowser()
		{
			Browser.BrowserSettings.AcceptLanguageList = "ru";
			Browser.BrowserSettings.WindowlessFrameRate = 60;
			Browser.BrowserSettings.WebGl = CefSharp.CefState.Enabled;
			Browser.Address = Data.URL_GAME;
			var lifespan_handler = new LifespanHandler();
			Browser.LifeSpanHandler = lifespan_handler;
			// The handler is created and assigned here, so this subscription is the only route
			// from page new-window requests to OpenBrowser.
			lifespan_handler.popup_request += LifePopupRequest;
			Browser.FrameLoadStart += MyBrowserFrameLoadStart;
			Browser.FrameLoadEnd += MyBrowserOnFrameLoadEnd;
			Browser.LoadError += MyBrowserLoadError;
			Browser.LoadingStateChanged += MyBrowserLoadingStateChanged;
			Browser.PreviewTextInput += MyBrowserPreviewTextInput;
			Browser.ConsoleMessage += MyBrowserConsoleMessage;
			Browser.MenuHandler = new CustomMenuHandler();
		}

		public async Task ClearCache()
		{
			// Disposed at the end of the method, after the cache-clear command has completed.
			using var devToolsClient = Browser.GetDevToolsClient();
			await devToolsClient.Network.ClearBrowserCacheAsync();
		}

		private void LoadConfig()
		{
			try
			{
				if (File.Exists(Data.FILE_CONFIG))
				{
					IniFile MyIni = new IniFile(Data.FILE_CONFIG);
					// TryParse writes 0 when a value is missing or invalid, so an absent
					// InterfaceResize becomes 0 rather than the default 1.
					int.TryParse(MyIni.Read("ScaleIndex", "Config"), out Data.SCALE_INDEX);
					int.TryParse(MyIni.Read("InterfaceColor", "Config"), out Data.INTERFACE_COLOR);
					int.TryParse(MyIni.Read("InterfaceResize", "Config"), out Data.INTERFACE_RESIZE);
				}
				else
				{
					// Picks a scale from screen height in device-independent units, e.g. 900 is
					// below 935 but not below 831, giving index 3 (scale 0.81, window height about
					// 841).
					var sch = SystemParameters.PrimaryScreenHeight;
					if (sch < 696)
						Data.SCALE_INDEX = 0;
					else if (sch < 779)
						Data.SCALE_INDEX = 1;
					else if (sch < 831)
						Data.SCALE_INDEX = 2;
					else if (sch < 935)
						Data.SCALE_INDEX = 3;
					else if (sch < 1038)
						Data.SCALE_INDEX = 4;
					else
						Data.SCALE_INDEX = 5;
					// Writes the chosen scale and the current colour and resize defaults, so the
					// next launch takes the file branch.
					StreamWriter ConfigFile = new StreamWriter(Data.FILE_CONFIG);
					ConfigFile.WriteLine("[Config]");
					ConfigFile.WriteLine("ScaleIndex=" + Data.SCALE_INDEX);
					ConfigFile.WriteLine("InterfaceColor=0");
					ConfigFile.WriteLine("InterfaceResize=1");
					ConfigFile.Close();
				}
				SetupZoom(Data.SCALE_INDEX);
				ChangeInterfaceColor(Data.INTERFACE_COLOR);
			}
			catch (Exception) { }
		}

		public void SetupZoom(int zoom)
		{
			try
			{
				double scale;
				// Indices 0–5 shrink the layout at page zoom 100; 6–8 enlarge both. For example, 7
				// gives a 715 × 1297.5 window and zoom 130, which becomes zoom level 1.2.
				switch (zoom)
				{
					case 0:
						Data.ZOOM = 100;
						scale = 0.5;
						break;
					case 1:
						Data.ZOOM = 100;
						scale = 0.67;
						break;
					case 2:
						Data.ZOOM = 100;
						scale = 0.75;
						break;
					case 3:
						Data.ZOOM = 100;
						scale = 0.81;
						break;
					case 4:
						Data.ZOOM = 100;
						scale = 0.91;
						break;
					case 5:
						Data.ZOOM = 100;
						scale = 1.0;
						break;
					case 6:
						Data.ZOOM = 115;
						scale = 1.1;
						break;
					case 7:
						Data.ZOOM = 130;
						scale = 1.25;
						break;
					case 8:
						Data.ZOOM = 160;
						scale = 1.5;
						break;
					default:
						Data.ZOOM = 100;
						scale = 1.0;
						break;
				}
				if (start)
				{
					Browser.ZoomLevel = PercentageToZoomLevel(Data.ZOOM);
				}
				// All sizes derive from a 572 × 1038 base layout multiplied by scale.
				this.imageBg.Width = this.Width = 572 * scale; this.imageBg.Height = this.Height = 1038 * scale;
				this.gridBrowser.Width = 550 * scale; this.gridBrowser.Height = 976 * scale; this.gridBrowser.Margin = new Thickness(-1, 0, 0, 16 * scale);
				// The clip rectangle tracks the browser grid size so the rounded corners follow
				// every scale.
				rectBrowser.Rect = new Rect() { Width = gridBrowser.Width, Height = gridBrowser.Height };
				rectBrowser.RadiusX = rectBrowser.RadiusY = 30 * scale;
				this.minimaze.Width = 22 * scale; this.minimaze.Height = 18 * scale; this.minimaze.Margin = new Thickness(0, 2 * scale, 80 * scale, 0);
				this.close.Width = 18 * scale; this.close.Height = 18 * scale; this.close.Margin = new Thickness(0, 4 * scale, 50 * scale, 0);
				this.update.Width = 22 * scale; this.update.Height = 18 * scale; this.update.Margin = new Thickness(0, 4 * scale, 112 * scale, 0);
				this.menu.Width = 82 * scale; this.menu.Height = 24 * scale; this.menu.Margin = new Thickness(0, 0, 0, 10 * scale);
				this.txtTitleGrid.Width = 200 * scale; this.txtTitleGrid.Height = 30 * scale; this.txtTitle.FontSize = 16 * scale;
			}
			catch (Exception) { }
		}

		// =================== Cef
		private void MyBrowserFrameLoadStart(object sender, FrameLoadStartEventArgs e)
		{
			this.Dispatcher.Invoke(() => { });
		}

		private void MyBrowserOnFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
		{
			// Frame events arrive off the UI thread, so the work is marshalled back; it runs for
			// every frame, subframes included.
			this.Dispatcher.Invoke(() =>
			{
				if (!start) start = true;
				Browser.ZoomLevel = PercentageToZoomLevel(Data.ZOOM);
			});
		}

		private void MyBrowserLoadError(object sender, LoadErrorEventArgs e)
		{
			try
			{
				// Only DNS and unreachable-host failures replace the page with the static message;
				// other errors leave Chromium's handling unchanged.
				if (e.ErrorCode == CefErrorCode.NameNotResolved || e.ErrorCode == CefErrorCode.AddressUnreachable)
				{
					// Passing FailedUrl keeps the failed address as the page's URL.
					Browser.LoadHtml(Data.MSG_ERROR_LOAD, e.FailedUrl);
				}
			}
			catch (Exception) { }
		}

		private void MyBrowserLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
		{
			this.Dispatcher.Invoke(() =>
			{
			});
		}

		private void MyBrowserConsoleMessage(object sender, ConsoleMessageEventArgs e)
		{
		}

		private void MyBrowserPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
		}

		private double PercentageToZoomLevel(int percent)
		{
			// Linear mapping from percent to zoom level: 100 → 0, 115 → 0.6, 130 → 1.2, 160 → 2.4.
			return (double)(percent - 100) / 25;
		}

		private void Drag_MouseDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		// Кнопка минимизировать
		private void MinimazeGame(object sender, RoutedEventArgs e)
		{
			this.WindowState = WindowState.Minimized;
		}

		// Кнопка закрыть
		private void CloseGame(object sender, RoutedEventArgs e)
		{
			foreach (Window window in Application.Current.Windows)
			{
				window.Close();
			}
		}

		// Кнопка открыть меню
		private void MenuGame(object sender, RoutedEventArgs e)
		{
			// The open state lives in Data, so the second click closes the instance created by the
			// first.
			if (!Data.IS_SETTING_PANEL_OPEN)
			{
				Data.IS_SETTING_PANEL_OPEN = true;
				winSetting = new Setting() { ShowInTaskbar = false, Owner = this };
				winSetting.Show();
			}
			else
			{
				Data.IS_SETTING_PANEL_OPEN = false;
				winSetting.Close();
			}
		}

		public void ChangeInterfaceColor(int index)
		{
			// Indices 0–23 select a background image by relative path; any other value falls back
			// to the image for 0.
			switch (index)
			{
				case 0:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/BLACK-150%.png", UriKind.Relative));
					break;
				case 1:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/black+white-150%.png", UriKind.Relative));
					break;
				case 2:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Gray-150%.png", UriKind.Relative));
					break;
				case 3:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/BLUE-150%.png", UriKind.Relative));
					break;
				case 4:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Blue-1-150%.png", UriKind.Relative));
					break;
				case 5:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/light-Blue-150%.png", UriKind.Relative));
					break;
				case 6:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Mint-150%.png", UriKind.Relative));
					break;
				case 7:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/VIOLET-150%.png", UriKind.Relative));
					break;
				case 8:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Violet-1-150%.png", UriKind.Relative));
					break;
				case 9:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Brown-150%.png", UriKind.Relative));
					break;
				case 10:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/ORANGE-150%.png", UriKind.Relative));
					break;
				case 11:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/orange+mint-150%.png", UriKind.Relative));
					break;
				case 12:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Yellow-150%.png", UriKind.Relative));
					break;
				case 13:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Yellow+green-150%.png", UriKind.Relative));
					break;
				case 14:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/GREEN-150%.png", UriKind.Relative));
					break;
				case 15:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Green-1-150%.png", UriKind.Relative));
					break;
				case 16:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/olive-150%.png", UriKind.Relative));
					break;
				case 17:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/RED-150%.png", UriKind.Relative));
					break;
				case 18:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Red-1-150%.png", UriKind.Relative));
					break;
				case 19:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Red-2-150%.png", UriKind.Relative));
					break;
				case 20:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/PINK-150%.png", UriKind.Relative));
					break;
				case 21:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/Pink-1-150%.png", UriKind.Relative));
					break;
				case 22:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/pink+blue-150%.png", UriKind.Relative));
					break;
				case 23:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/White-150%.png", UriKind.Relative));
					break;
				default:
					imageBg.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("img/BLACK-150%.png", UriKind.Relative));
					break;
			}
		}
		// Кнопка обновить игровое поле
		private void UpdateGame(object sender, RoutedEventArgs e)
		{
			// The browser is hidden, reloaded ignoring the cache, and shown again after a fixed
			// one second whether or not loading has finished.
			this.Browser.Visibility = Visibility.Hidden;
			this.Browser.Reload(true);
			BrowserVisible();
		}

		private async void BrowserVisible()
		{
			// Fire-and-forget: UpdateGame returns immediately and this continuation runs later on
			// the UI thread.
			await Task.Delay(1000);
			this.Browser.Visibility = Visibility.Visible;
		}

		private void LifePopupRequest(string popup_request)
		{
			// Popup requests come from the browser thread; Invoke moves OpenBrowser onto the UI
			// thread.
			this.Dispatcher.Invoke(() =>
			{
				OpenBrowser(popup_request);
			});
		}

		private void OpenBrowser(string url)
		{
			// Only absolute http and https URLs are opened; anything else is silently dropped.
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ||
				(uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
			{
				return;
			}
			// Opens the normalized absolute form of the URL, not the raw request string.
			url = uri.AbsoluteUri;
			try
			{
				// On .NET Framework this opens the URL through the shell; where UseShellExecute
				// defaults to false, as on .NET Core, it throws and the platform-specific fallback
				// below runs.
				Process.Start(url);
			}
			catch
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				{
					Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
				}
				else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
				{
					Process.Start("xdg-open", url);
				}
				else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
				{
					Process.Start("open", url);
				}
			}
		}
	}
}
