/*
 * Keeps user options as Key=Value lines under a [Setting] header. Load parses the file into a
 * dictionary on each access. The typed properties convert with TryParse. Write loads the file,
 * changes one key and rewrites the whole file, so nothing is held in memory between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MIDEVIO.BeltaRa.EPName.Controls.Ini
{
	/// <summary>
	/// 另存设置：每次读取都从用户应用程序数据目录下的 INI 文件（[Setting] 节，Key=Value，UTF-8）读出，
	/// 每次设置都写回该文件。缺少的键读作 0、空串或 false。
	/// Public for the same reason as PpmsService.
	/// </summary>
	public static class SettingDB
	{
		/// <summary>
		/// Matched exactly, case included, so a [setting] header does not count.
		/// </summary>
		private const string Section = "[Setting]";

		/// <summary>
		/// PPMS web service address used while the INI file names none.
		/// </summary>
		public const string DefaultServiceUrl = "http://ppms.service.example/ppms";

		public static string FilePath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MIDEVIO", "EPName", "Setting.ini"); }
		}

		public static int CityID
		{
			// Text that is not an int, or that overflows, reads as 0.
			get { int value; int.TryParse(Read("CityID"), out value); return value; }
			set { Write("CityID", value.ToString()); }
		}

		public static string CompanyName
		{
			get { return Read("CompanyName"); }
			set { Write("CompanyName", value); }
		}

		public static bool IsDefautPath
		{
			get { return ReadBool("IsDefautPath"); }
			// Written as True or False, which bool.TryParse reads back.
			set { Write("IsDefautPath", value.ToString()); }
		}

		public static string DefautPath
		{
			get { return Read("DefautPath"); }
			set { Write("DefautPath", value); }
		}

		public static bool IsCloseBySave
		{
			get { return ReadBool("IsCloseBySave"); }
			set { Write("IsCloseBySave", value.ToString()); }
		}

		public static bool IsCountSuffix
		{
			get { return ReadBool("IsCountSuffix"); }
			set { Write("IsCountSuffix", value.ToString()); }
		}

		/// <summary>
		/// PPMS web service address.
		/// </summary>
		public static string ServiceUrl
		{
			get
			{
				string url = Read("ServiceUrl");
				// An empty stored value falls back to the default, and setting null also writes an
				// empty value.
				return url.Length == 0 ? DefaultServiceUrl : url;
			}
			set { Write("ServiceUrl", value); }
		}

		private static bool ReadBool(string key)
		{
			bool value;
			bool.TryParse(Read(key), out value);
			return value;
		}

		private static string Read(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : string.Empty;
		}

		private static void Write(string key, string value)
		{
			Dictionary<string, string> values = Load();
			values[key] = value ?? string.Empty;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			// Only the [Setting] section is written. A file holding [Other] A=1 [Setting] CityID=5
			// becomes [Setting] CityID=5 CompanyName=X after CompanyName is set to X.
			File.WriteAllLines(FilePath, new[] { Section }.Concat(values.Select(pair => pair.Key + "=" + pair.Value)), Encoding.UTF8);
		}

		/// <summary>
		/// The keys of the [Setting] section; other sections and lines without '=' are skipped.
		/// </summary>
		private static Dictionary<string, string> Load()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
			{
				bool inSection = false;
				foreach (string text in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string line = text.Trim();
					int index = line.IndexOf('=');
					if (line.StartsWith("["))
					{
						inSection = line == Section;
					}
					else if (inSection && index > 0)
					{
						// The key is the text before the first '=' and the value the text after
						// it, both trimmed. A later duplicate key wins, and index > 0 skips lines
						// that start with '='.
						values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
					}
				}
			}
			return values;
		}
	}
}
