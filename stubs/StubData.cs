// Stand-in support (not part of the real program): where the stand-in databases of stubs/ live.
// The folder is the environment variable LX2KASSE_STUB_DATA, else "stubdata" beside Lx2Kasse.exe.
using System;
using System.IO;
using System.Reflection;

namespace Lx2KasseStubs
{
	internal static class StubData
	{
		public static string GetFolder()
		{
			string sFolder = Environment.GetEnvironmentVariable("LX2KASSE_STUB_DATA");
			if (string.IsNullOrEmpty(sFolder))
			{
				sFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "stubdata");
			}
			return sFolder;
		}

		// Path of the SQLite file that stands in for the named database; a missing file is an error,
		// as a missing database is on a real server.
		public static string GetDatabaseFile(string i_sDatabase)
		{
			string sFile = Path.Combine(GetFolder(), i_sDatabase.ToLowerInvariant() + ".db");
			if (!File.Exists(sFile))
			{
				throw new Exception("Datenbank '" + i_sDatabase + "' nicht gefunden (" + sFile + ").");
			}
			return sFile;
		}
	}
}
