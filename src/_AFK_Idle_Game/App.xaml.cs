/*
 * Configures and starts the embedded Chromium engine before any window exists, then records
 * command-line arguments at startup. The constructor fills a CefSettings object with a cache
 * folder, user agent, locale, disabled logging, a JavaScript flag and GPU, WebGL and off-screen
 * switches, and shows a message box if initialization fails. Application_Startup copies the
 * arguments into Data.APP_ARG.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Windows;

namespace PELROLIA._AFK_Idle_Game
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		public App()
		{
			var cefsettings = new CefSettings();
			// The cache folder is resolved against the current working directory, not the
			// executable's folder, so launching from another directory uses a different cache.
			cefsettings.CachePath = System.IO.Path.Combine(Environment.CurrentDirectory, "PelroliaGame");
			cefsettings.UserAgent = "PELROLIA. AFK Idle Game " + Cef.CefSharpVersion;
			cefsettings.Locale = "ru";
			cefsettings.LogSeverity = LogSeverity.Disable;
			cefsettings.JavascriptFlags = "--expose-wasm";
			cefsettings.CefCommandLineArgs.Add("enable-gpu", "1");
			cefsettings.CefCommandLineArgs.Add("enable-webgl", "1");
			cefsettings.CefCommandLineArgs.Add("enable-begin-frame-scheduling", "1");
			cefsettings.CefCommandLineArgs.Add("--off-screen-frame-rate", "60");
			cefsettings.CefCommandLineArgs.Add("--multi-threaded-message-loop", "1");
			cefsettings.CefCommandLineArgs.Add("--no-sandbox", "1");
			cefsettings.CefCommandLineArgs.Add("--off-screen-rendering-enabled", "1");
			cefsettings.CefCommandLineArgs.Add("enable-media-stream", "1");
			// On failure the constructor only shows the message box and returns; the application
			// object is still constructed.
			if (!Cef.Initialize(cefsettings, true, (IBrowserProcessHandler)null))
			{
				MessageBox.Show("Невозможно запустить клиент на вашем ПК.\n\nВозможные причины:\n1. Для работы клиента нужен .NetFramework версии (4.5.2) или выше.\n2. Операционная система Windows XP не поддерживается.\n3. Отказано в доступе к файлам клиента или найдены не все файлы (переустановите клиент в корень диска или другое место).", "Ошибка");
				return;
			}
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// Each argument overwrites the previous one, so only the last survives; with no
			// arguments APP_ARG keeps its empty default.
			foreach (string arg in e.Args)
			{
				Data.APP_ARG = arg;
			}
		}
	}
}
