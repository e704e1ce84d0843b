// Stands in for CefSharp, which is not served here: it starts no browser process and only holds the settings it is given.
using System.Collections.Generic;

namespace CefSharp
{
	public static class Cef
	{
		/// <summary>
		/// A fixed string in this stub; CefSharp reports the version of the library in use.
		/// </summary>
		public static string CefSharpVersion => "0.0.0";

		/// <summary>
		/// Always returns true and ignores all three arguments; CefSharp returns whether
		/// initialization succeeded.
		/// </summary>
		public static bool Initialize(CefSettings settings, bool performDependencyCheck, IBrowserProcessHandler browserProcessHandler)
		{
			return true;
		}
	}

	public class CefSettings
	{
		public string CachePath { get; set; }
		public string UserAgent { get; set; }
		public string Locale { get; set; }
		public LogSeverity LogSeverity { get; set; }
		public string JavascriptFlags { get; set; }
		public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
	}

	public enum LogSeverity { Default, Verbose, Info, Warning, Error, Disable }

	public enum CefState { Default, Enabled, Disabled }

	public enum CefErrorCode { None, NameNotResolved, AddressUnreachable }

	public enum WindowOpenDisposition { Unknown, CurrentTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow }

	public enum CefMenuCommand { NotFound = -1 }

	public enum CefEventFlags { None = 0 }

	public interface IBrowserProcessHandler { }
	public interface IWebBrowser { }
	public interface IBrowser { }
	public interface IFrame { }
	public interface IContextMenuParams { }
	public interface IRunContextMenuCallback { }
	public interface IPopupFeatures { }
	public interface IWindowInfo { }

	public interface IMenuModel
	{
		bool Clear();
	}

	public interface IBrowserSettings
	{
		string AcceptLanguageList { get; set; }
		int WindowlessFrameRate { get; set; }
		CefState WebGl { get; set; }
	}

	public interface IContextMenuHandler
	{
		void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
		bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
		void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);
		bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
	}

	public interface ILifeSpanHandler
	{
		bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
		bool DoClose(IWebBrowser browserControl, IBrowser browser);
		void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
		void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);
	}

	public class FrameLoadStartEventArgs : System.EventArgs { }
	public class FrameLoadEndEventArgs : System.EventArgs { }
	public class LoadingStateChangedEventArgs : System.EventArgs { }
	public class ConsoleMessageEventArgs : System.EventArgs { }

	public class LoadErrorEventArgs : System.EventArgs
	{
		public CefErrorCode ErrorCode { get; set; }
		public string FailedUrl { get; set; }
	}
}
