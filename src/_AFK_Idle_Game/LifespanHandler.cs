/*
 * Intercepts new-window requests from the page. Requests with the NewPopup disposition are let
 * through for Chromium to open; every other request is cancelled and its URL raised through
 * popup_request, which MainWindow forwards to the system browser. Each call stores the calling
 * browser in static fields.
 */
using CefSharp;
using System;

namespace PELROLIA._AFK_Idle_Game
{
	internal class LifespanHandler : ILifeSpanHandler
	{
		public static IBrowser popup_browser;
		public static IWebBrowser popup_browserControl;
		public event Action<string> popup_request;

		bool ILifeSpanHandler.OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
		{
			LifespanHandler.popup_browser = browser;
			LifespanHandler.popup_browserControl = browserControl;
			if (targetDisposition == WindowOpenDisposition.NewPopup)
			{
				newBrowser = null;
				// Returning false lets Chromium create the popup itself.
				return false;
			}
			popup_request?.Invoke(targetUrl);
			newBrowser = null;
			// Returning true cancels the new window; the URL has already been handed to
			// subscribers.
			return true;
		}

		bool ILifeSpanHandler.DoClose(IWebBrowser browserControl, IBrowser browser)
		{
			// False lets the default close sequence proceed.
			return false;
		}

		void ILifeSpanHandler.OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
		{
		}

		void ILifeSpanHandler.OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
		{
		}
	}
}
