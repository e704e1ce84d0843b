using System.Collections.Generic;
using CefSharp;
using Xunit;

namespace PELROLIA._AFK_Idle_Game.Tests
{
	public class HandlerTests
	{
		private class MenuModel : IMenuModel
		{
			public bool Cleared;

			public bool Clear()
			{
				return Cleared = true;
			}
		}

		private static bool Popup(ILifeSpanHandler handler, string url, WindowOpenDisposition disposition)
		{
			bool noJavascriptAccess = false;
			return handler.OnBeforePopup(null, null, null, url, "", disposition, true, null, null, null, ref noJavascriptAccess, out _);
		}

		[Fact]
		public void LinkForNewTabIsHandedOnToOpen()
		{
			var handler = new LifespanHandler();
			var requested = new List<string>();
			handler.popup_request += requested.Add;

			Assert.True(Popup(handler, "https://game-portal.example/news", WindowOpenDisposition.NewForegroundTab));
			Assert.Equal(new[] { "https://game-portal.example/news" }, requested);
		}

		[Fact]
		public void PopupIsLeftToTheBrowser()
		{
			var handler = new LifespanHandler();
			var requested = new List<string>();
			handler.popup_request += requested.Add;

			Assert.False(Popup(handler, "https://game-portal.example/pay", WindowOpenDisposition.NewPopup));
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
