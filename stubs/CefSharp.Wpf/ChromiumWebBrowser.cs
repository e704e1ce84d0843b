// Stands in for CefSharp, which is not served here: a control that renders no page and only holds what it is given.
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using CefSharp.DevTools;

namespace CefSharp.Wpf
{
	public class ChromiumWebBrowser : Control, IWebBrowser
	{
		public IBrowserSettings BrowserSettings { get; set; } = new BrowserSettings();
		public string Address { get; set; }
		public double ZoomLevel { get; set; }
		public ILifeSpanHandler LifeSpanHandler { get; set; }
		public IContextMenuHandler MenuHandler { get; set; }

		public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
		public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
		public event EventHandler<LoadErrorEventArgs> LoadError;
		public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
		public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

		/// <summary>
		/// Does nothing in this stub; CefSharp loads the given HTML under the given URL.
		/// </summary>
		public void LoadHtml(string html, string url) { }

		public void Reload(bool ignoreCache) { }

		public DevToolsClient GetDevToolsClient() => new DevToolsClient();
	}

	public class BrowserSettings : IBrowserSettings
	{
		public string AcceptLanguageList { get; set; }
		public int WindowlessFrameRate { get; set; }
		public CefState WebGl { get; set; }
	}
}

namespace CefSharp.DevTools
{
	public class DevToolsClient : IDisposable
	{
		public NetworkClient Network { get; } = new NetworkClient();

		public void Dispose() { }
	}

	public class NetworkClient
	{
		/// <summary>
		/// Completes at once without clearing anything, unlike CefSharp, where this clears the
		/// browser cache.
		/// </summary>
		public Task ClearBrowserCacheAsync() => Task.CompletedTask;
	}
}
