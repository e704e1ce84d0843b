/*
 * Reads and writes INI files through the Windows profile-string API, with static helpers that pull
 * key=value lines out of raw text and download a file. Instance methods default the section to the
 * assembly name and use a path fixed to a full path at construction, so later working-directory
 * changes do not redirect them.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;

namespace PELROLIA._AFK_Idle_Game
{
	class IniFile
    {
		readonly string path;
		readonly string name = Assembly.GetExecutingAssembly().GetName().Name;

		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		static extern long WritePrivateProfileString(string section, string key, string value, string file_path);
		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		static extern int GetPrivateProfileString(string section, string key, string _default, StringBuilder ret_val, int size, string file_path);

		public IniFile(string ini_path = null)
		{
			// A null path becomes "<assembly name>.ini" in the current directory.
			path = new FileInfo(ini_path ?? name + ".ini").FullName;
		}

		public static int ReadUrl(string txt, string key)
		{
			string[] arr = txt.Split('\n');
			for (int i = 0; i < arr.Length; i++)
			{
				// The key must start the line and be followed directly by '='; a line "Scale=5"
				// matches key "Scale" but "Scales=5" does not.
				if (arr[i].IndexOf(key + "=") == 0)
				{
					string r = arr[i];
					int k = key.Length + 1;
					// Splitting on '\n' leaves a trailing '\r' on CRLF text; Convert.ToInt32
					// accepts that trailing whitespace, so "Scale=5\r" gives 5. Non-numeric values
					// throw; a missing key returns -1.
					return Convert.ToInt32(r.Substring(k, r.Length - k));
				}
			}
			return -1;
		}

		public static string ReadUrlStrMD5(string txt, string key)
		{
			string result = "";
			string[] arr = txt.Split('\n');
			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i].IndexOf(key + "=") == 0)
				{
					string r = arr[i];
					int k = key.Length + 1;
					result = r.Substring(k, r.Length - k);
					// A value longer than 32 characters loses only its last character, e.g. 32
					// characters plus '\r' becomes 32.
					if (result.Length <= 32)
					{
						return result;
					}
					return result.Remove(result.Length - 1);
				}
			}
			return "";
		}

		public string Read(string key, string section = null)
		{
			StringBuilder sb = new StringBuilder(255);
			// Values are cut to the 255-character buffer; a missing key yields an empty string.
			GetPrivateProfileString(section ?? name, key, "", sb, 255, path);
			return sb.ToString();
		}

		public static void ReadWeb(string path, string file_name)
		{
			using (WebClient wc = new WebClient())
			{
				wc.DownloadFile(path, file_name);
				while (wc.IsBusy) { }
			}
		}

		public void Write(string key, string value, string section = null)
		{
			WritePrivateProfileString(section ?? name, key, value, path);
		}

		public void DeleteKey(string key, string section = null)
		{
			// A null value makes WritePrivateProfileString delete the key.
			Write(key, null, section ?? name);
		}

		public void DeleteSection(string section = null)
		{
			// A null key deletes the whole section.
			Write(null, null, section ?? name);
		}

		public bool KeyExists(string key, string section = null)
		{
			// A key present with an empty value counts as absent.
			return Read(key, section).Length > 0;
		}
	}
}
