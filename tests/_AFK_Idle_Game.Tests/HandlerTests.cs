/*
 * Checks two browser handlers through their CefSharp interfaces. A link meant for a new foreground
 * tab is passed on through the popup_request event and OnBeforePopup returns true. A popup request
 * returns false and passes nothing on. The context menu model is cleared before the menu shows.
 */
using System.Collections.Generic;
using CefSharp;
using Xunit;

namespace PELROLIA._AFK_Idle_Game.Tests
{
	public class HandlerTests
	{
		/// <summary>
		/// Records whether Clear was called, so a test can see that the handler emptied the menu.
		/// </summary>
		private class MenuModel : IMenuModel
		{
			public bool Cleared;

			public bool Clear()
			{
				return Cleared = true;
			}
		}

		/// <summary>
		/// Builds a new handler on each call and adds every URL raised through popup_request to
		/// requested. It passes null for the browser, frame and settings, so the handler must not
		/// use them in these cases.
		/// </summary>
		private static bool Popup(string url, WindowOpenDisposition disposition, List<string> requested)
		{
			var handler = new LifespanHandler();
			handler.popup_request += requested.Add;
			bool noJavascriptAccess = false;
			return ((ILifeSpanHandler)handler).OnBeforePopup(null, null, null, url, "", disposition, true, null, null, null, ref noJavascriptAccess, out _);
		}

		[Fact]
		public void LinkForNewTabIsHandedOnToOpen()
		{
			var requested = new List<string>();
			Assert.True(Popup("https://game-portal.example/news", WindowOpenDisposition.NewForegroundTab, requested));
			Assert.Equal(new[] { "https://game-portal.example/news" }, requested);
		}

		[Fact]
		public void PopupIsLeftToTheBrowser()
		{
			var requested = new List<string>();
			Assert.False(Popup("https://game-portal.example/pay", WindowOpenDisposition.NewPopup, requested));
			Assert.Empty(requested);
		}

		[Fact]
		public void ContextMenuIsCleared()
		{
			var model = new MenuModel();
			new CustomMenuHandler().OnBeforeContextMenu(null, null, null, null, model);
			Assert.True(model.Cleared);
		}
	}
}
