using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace Lx2Kasse.Tests
{
	/// <summary>
	/// Test helper: a temporary stand-in data folder (LX2KASSE_STUB_DATA, see stubs/StubData.cs) holding SQLite
	/// databases made from the schema files of stubs/. Dispose() restores the variable and deletes the folder.
	/// </summary>
	internal sealed class StubDb : IDisposable
	{
		private const string m_sENV = "LX2KASSE_STUB_DATA";

		private string m_sFolderOld;

		public string Folder { get; private set; }

		public StubDb()
		{
			// Kept so Dispose can restore the variable.
			m_sFolderOld = Environment.GetEnvironmentVariable(m_sENV);
			// A fresh folder per instance, so no database file is shared between tests or runs.
			Folder = Path.Combine(Path.GetTempPath(), "lx2kasse-stub-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			// Process-wide: code reading LX2KASSE_STUB_DATA in this process now uses this folder.
			Environment.SetEnvironmentVariable(m_sENV, Folder);
		}

		/// <summary>Creates "name.db" (lowercased) from stubs/i_sSchemaFile, then runs i_saExtraSql; returns its path.</summary>
		public string CreateDatabase(string i_sName, string i_sSchemaFile, params string[] i_saExtraSql)
		{
			// The same lowercasing is used by Execute and Query, so names differing only in case
			// reach the same file.
			string l_sFile = Path.Combine(Folder, i_sName.ToLowerInvariant() + ".db");
			ExecuteFile(l_sFile, File.ReadAllText(FindStubFile(i_sSchemaFile)));
			foreach (string l_sSql in i_saExtraSql)
			{
				// Run after the schema, in the given order. Each string may hold several
				// statements, as the seed does.
				ExecuteFile(l_sFile, l_sSql);
			}
			return l_sFile;
		}

		/// <summary>Runs SQL on database i_sName (e.g. to add rows after CreateDatabase).</summary>
		public void Execute(string i_sName, string i_sSql)
		{
			ExecuteFile(Path.Combine(Folder, i_sName.ToLowerInvariant() + ".db"), i_sSql);
		}

		/// <summary>Rows of a query on database i_sName, values as invariant strings (NULL as null).</summary>
		public List<string[]> Query(string i_sName, string i_sSql)
		{
			List<string[]> l_raRows = new List<string[]>();
			using (SqliteConnection l_rConnection = Open(Path.Combine(Folder, i_sName.ToLowerInvariant() + ".db")))
			using (SqliteCommand l_rCmd = new SqliteCommand(i_sSql, l_rConnection))
			using (SqliteDataReader l_rReader = l_rCmd.ExecuteReader())
			{
				while (l_rReader.Read())
				{
					string[] l_saRow = new string[l_rReader.FieldCount];
					for (int i = 0; i < l_saRow.Length; i++)
					{
						// Invariant culture, so decimals come back as "2.5" whatever the thread
						// culture is.
						l_saRow[i] = l_rReader.IsDBNull(i) ? null : Convert.ToString(l_rReader.GetValue(i), CultureInfo.InvariantCulture);
					}
					l_raRows.Add(l_saRow);
				}
			}
			return l_raRows;
		}

		public void Dispose()
		{
			// Restored before deleting, so the variable never points at a removed folder.
			Environment.SetEnvironmentVariable(m_sENV, m_sFolderOld);
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}

		private static void ExecuteFile(string i_sFile, string i_sSql)
		{
			using (SqliteConnection l_rConnection = Open(i_sFile))
			using (SqliteCommand l_rCmd = new SqliteCommand(i_sSql, l_rConnection))
			{
				l_rCmd.ExecuteNonQuery();
			}
		}

		private static SqliteConnection Open(string i_sFile)
		{
			// SQLite creates the file if it does not exist yet.
			SqliteConnection l_rConnection = new SqliteConnection("Data Source=" + i_sFile);
			l_rConnection.Open();
			return l_rConnection;
		}

		/// <summary>stubs/i_sFile of the checkout, searched upwards from the test binaries.</summary>
		private static string FindStubFile(string i_sFile)
		{
			// Walks up from the test binaries until a stubs folder holding the file is found.
			for (DirectoryInfo l_rDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); l_rDir != null; l_rDir = l_rDir.Parent)
			{
				string l_sPath = Path.Combine(l_rDir.FullName, "stubs", i_sFile);
				if (File.Exists(l_sPath))
				{
					return l_sPath;
				}
			}
			throw new FileNotFoundException("stubs/" + i_sFile + " nicht gefunden.");
		}
	}
}
