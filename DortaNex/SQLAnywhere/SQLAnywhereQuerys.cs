/*
 * Builds SQL text for SELECT, MAX, INSERT, UPDATE and DELETE on the Lexware tables and runs each
 * statement on a fresh connection from SQLAnywhereConnection.Open, which throws until the matching
 * login has been set. Table names, column names and WHERE conditions are joined into the statement
 * as text, while inserted and updated values and single-key matches are bound as positional
 * VarChar parameters. GetTableContent logs its errors and rethrows them, while the scalar queries
 * and the writes log the error and return a default value or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using iAnywhere.Data.SQLAnywhere;

namespace DortaNex.SQLAnywhere
{
	static class SQLAnywhereQuerys
	{
		// Select Functions ..................................................

		public static List<string[]> GetTableContent(string i_sTable, out string[] i_saCols, string[] i_saWhere = null, string i_sOrder = null, int i_iLimit = -1, bool i_bMainDB = false)
		{
			List<string> colNames = new List<string>(); // temporär
			List<string[]> data = new List<string[]>();

			string sSelect = "SELECT";
			// Only a negative limit leaves out TOP, so a limit of 5 gives SELECT TOP 5 * FROM
			// followed by the table.
			if (i_iLimit > -1)
				sSelect += " TOP " + i_iLimit;
			sSelect += " * FROM " + i_sTable;

			// All conditions are joined with AND, so {"a=1","b=2"} becomes WHERE a=1 AND b=2.
			if (i_saWhere != null)
				sSelect += " WHERE " + string.Join(" AND ", i_saWhere);

			if (i_sOrder != null)
				sSelect += " ORDER BY " + i_sOrder;

			try
			{
				using (SAConnection cn = SQLAnywhereConnection.Open(i_bMainDB))
				{
					SACommand cmd = new SACommand(sSelect, cn);
					using (SADataReader reader = cmd.ExecuteReader())
					{
						// Column names are read before any row, so a query that matches no rows,
						// such as WHERE 1=0, still returns the full column list.
						for (int f = 0; f < reader.FieldCount; f++)
						{ colNames.Add(reader.GetName(f)); }

						while (reader.Read())
						{
							List<string> dsValues = new List<string>();

							for (int f = 0; f < reader.FieldCount; f++)
							{ dsValues.Add(reader[f].ToString()); }

							data.Add(dsValues.ToArray());
						}
					}
					xLx.LogDebug("SQLAnywhereQuerys.cs/GetTableContent: " + sSelect + " (" + data.Count.ToString() + " DSe)");
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
				// The error is logged and rethrown, so callers see a failure instead of an empty
				// list, and the out array is not assigned.
				throw;
			}

			i_saCols = colNames.ToArray();

			return data;
		}


		public static int GetMaxID(string i_sTable, string i_sColumn, string[] i_saWhere = null)
		{
			// The result stays -1 when no row matches, because MAX then yields NULL, or when the
			// query fails.
			int iMaxID = -1;

			string sSelect = "SELECT MAX(" + i_sColumn + ") FROM " + i_sTable;
			if (i_saWhere != null)
				sSelect += " WHERE " + string.Join(" AND ", i_saWhere);

			try
			{
				// Always queries the client database, never the main database.
				using (SAConnection cn = SQLAnywhereConnection.Open(false))
				{
					SACommand cmd = new SACommand(sSelect, cn);
					object oMax = cmd.ExecuteScalar();
					if (oMax != null && oMax != DBNull.Value)
					{ iMaxID = Convert.ToInt32(oMax); }
					xLx.LogDebug("SQLAnywhereQuerys.cs/GetMaxID: " + sSelect + " (" + iMaxID.ToString() + ")");
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
			}
			return iMaxID;
		}


		// Steuersatz (Prozent) des Kontos laut seinem Steuerschlüssel; 0 ohne Steuer oder bei Fehlern
		public static decimal GetAccountTaxRate(string i_sAccountNo)
		{
			decimal dRate = 0;

			// The account number is bound as a parameter. An account without a tax key matches no
			// joined row, so the rate stays 0.
			string sSelect = "SELECT s.dftSteuersatz FROM LX_KONTEN k JOIN LX_STEUER s ON s.lID_Steuer = k.lID_Steuer WHERE k.lKontoNr = ?";

			try
			{
				using (SAConnection cn = SQLAnywhereConnection.Open(false))
				{
					SACommand cmd = new SACommand(sSelect, cn);
					cmd.Parameters.Add("lKontoNr", SADbType.VarChar).Value = i_sAccountNo;
					object oRate = cmd.ExecuteScalar();
					if (oRate != null && oRate != DBNull.Value)
					{ dRate = Convert.ToDecimal(oRate); }
					xLx.LogDebug("SQLAnywhereQuerys.cs/GetAccountTaxRate: " + sSelect + " (" + i_sAccountNo + ": " + dRate.ToString() + ")");
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
			}
			return dRate;
		}



		// Insert/Update/Delete row ..............................................

		public static bool RowInsert(string i_sTable, string[] i_saCols, string[] i_saValues)
		{
			// Unequal array lengths return false without touching the database.
			if (i_saCols.Length != i_saValues.Length)
			{ return false; }

			// Cols: "\"Key\", \"1\", \"2\", ..."; Vals: "?, ?, ?, ..."
			string[] saCols = new string[i_saCols.Length];
			string[] saVals = new string[i_saCols.Length];
			for (int iCol = 0; iCol < i_saCols.Length; iCol++)
			{
				// Column names are double-quoted as identifiers, and the values never enter the
				// SQL text.
				saCols[iCol] = "\"" + i_saCols[iCol] + "\"";
				saVals[iCol] = "?";
			}

			// Example: columns lKontoNr and szBezeichnung on LX_KONTEN give INSERT INTO LX_KONTEN
			// ("lKontoNr", "szBezeichnung") VALUES (?, ?).
			string sInsert = "INSERT INTO " + i_sTable + " (" + string.Join(", ", saCols) + ") VALUES (" + string.Join(", ", saVals) + ")";

			try
			{
				using (SAConnection cn = SQLAnywhereConnection.Open(false))
				{
					SACommand cmd = new SACommand(sInsert, cn);
					// Parameters are added in column order because the ? markers are bound by
					// position.
					for (int iCol = 0; iCol < i_saCols.Length; iCol++)
					{ AddParameter(cmd, i_saCols[iCol], i_saValues[iCol]); }

					cmd.CommandType = CommandType.Text;
					cmd.ExecuteNonQuery();

					xLx.LogDebug("SQLAnywhereQuerys.cs/RowInsert: " + sInsert + " ()");
					return true;
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
				// On failure the column and value pairs are logged, so the log shows what was
				// meant to be written.
				xLx.LogDebug("-- " + ValuesToString(i_saCols, i_saValues));
				return false;
			}
		}


		public static bool RowUpdate(string i_sTable, string i_sKey, string i_sValue, string[] i_saCols, string[] i_saValues, string[] i_saWhere = null)
		{
			if (i_saCols.Length != i_saValues.Length)
			{ return false; }

			// Cols: "\"1\"=?, \"2\"=?, ..."
			string[] saCols = new string[i_saCols.Length];
			for (int iCol = 0; iCol < i_saCols.Length; iCol++)
			{ saCols[iCol] = "\"" + i_saCols[iCol] + "\"=?"; }

			// The columns and values are passed on so that Update binds them to the SET markers.
			return Update(i_sTable, string.Join(", ", saCols), i_sKey, i_sValue, i_saWhere, i_saCols, i_saValues);
		}


		// Wie RowUpdate, aber die Werte sind SQL-Ausdrücke (z.B. "Bestand-(2)"), die der Server berechnet.
		// Ohne Schlüssel und ohne WHERE gilt die Änderung für alle Zeilen der Tabelle.
		public static bool RowUpdateExpr(string i_sTable, string i_sKey, string i_sValue, string[] i_saCols, string[] i_saExpr, string[] i_saWhere = null)
		{
			if (i_saCols.Length != i_saExpr.Length)
			{ return false; }

			// Cols: "\"1\"=<Ausdruck 1>, ..."
			string[] saCols = new string[i_saCols.Length];
			for (int iCol = 0; iCol < i_saCols.Length; iCol++)
			{ saCols[iCol] = "\"" + i_saCols[iCol] + "\"=" + i_saExpr[iCol]; }

			// Null columns tell Update to bind no SET parameters, because the expressions already
			// sit in the statement text.
			return Update(i_sTable, string.Join(", ", saCols), i_sKey, i_sValue, i_saWhere, null, null);
		}


		private static bool Update(string i_sTable, string i_sSet, string i_sKey, string i_sValue, string[] i_saWhere, string[] i_saCols, string[] i_saValues)
		{
			string sUpdate = "UPDATE " + i_sTable + " SET " + i_sSet;
			// A WHERE array takes precedence over the key. When one is given, the key and its
			// value are ignored and not bound.
			if (i_saWhere != null)
				sUpdate += " WHERE " + string.Join(" AND ", i_saWhere);
			else if (i_sKey != null)
				sUpdate += " WHERE \"" + i_sKey + "\"=?";

			try
			{
				using (SAConnection cn = SQLAnywhereConnection.Open(false))
				{
					SACommand cmd = new SACommand(sUpdate, cn);
					// SET parameters are added before the key parameter because the SET markers
					// come first in the statement.
					if (i_saCols != null)
					{
						for (int iCol = 0; iCol < i_saCols.Length; iCol++)
						{ AddParameter(cmd, i_saCols[iCol], i_saValues[iCol]); }
					}
					if (i_saWhere == null && i_sKey != null)
						AddParameter(cmd, i_sKey, i_sValue);

					cmd.CommandType = CommandType.Text;
					// The number of affected rows is only logged, so true is returned even when no
					// row matched.
					int iRows = cmd.ExecuteNonQuery();

					xLx.LogDebug("SQLAnywhereQuerys.cs/Update: " + sUpdate + " (" + iRows.ToString() + ")");
					return true;
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
				xLx.LogDebug("-- " + sUpdate + ", " + i_sKey + " = " + i_sValue + (i_saCols != null ? ", " + ValuesToString(i_saCols, i_saValues) : ""));
				return false;
			}
		}


		public static bool RowDelete(string i_sTable, string i_sKey, string i_sValue, string[] i_saWhere = null)
		{
			string sDelete = "DELETE FROM " + i_sTable;
			// Without a WHERE array the row is chosen by its key. With one, the key is ignored;
			// AbstractTable.DeleteMissing relies on this and passes a null key.
			if (i_saWhere == null)
				sDelete += " WHERE \"" + i_sKey + "\"=?";
			else
				sDelete += " WHERE " + string.Join(" AND ", i_saWhere);

			try
			{
				using (SAConnection cn = SQLAnywhereConnection.Open(false))
				{
					SACommand cmd = new SACommand(sDelete, cn);
					if (i_saWhere == null)
						AddParameter(cmd, i_sKey, i_sValue);

					cmd.CommandType = CommandType.Text;
					// As in Update, the row count is only logged, and true is returned even when
					// nothing was deleted.
					int iRows = cmd.ExecuteNonQuery();

					xLx.LogDebug("SQLAnywhereQuerys.cs/RowDelete: " + sDelete + " (" + iRows.ToString() + ")");
					return true;
				}
			}
			catch (Exception ex)
			{
				xLx.PrintError(ex);
				xLx.LogDebug("-- " + sDelete + ", " + i_sKey + " = " + i_sValue);
				return false;
			}
		}


		// Parameter "?" in der Reihenfolge des Befehls; null wird NULL
		private static void AddParameter(SACommand i_rCmd, string i_sName, string i_sValue)
		{
			// Every value is bound as VarChar, whatever the type of the target column.
			SAParameter saParam = i_rCmd.Parameters.Add(i_sName, SADbType.VarChar);
			if (i_sValue != null)
			{ saParam.Value = i_sValue; }
			else
			{ saParam.Value = DBNull.Value; }
		}


		private static string ValuesToString(string[] i_saCols, string[] i_saValues)
		{
			// Each column is paired with its value for the log, for example lKontoNr = 1200. A
			// null value shows as nothing after the equals sign.
			string[] saLogMsg = new string[i_saCols.Length];
			for (int iCol = 0; iCol < i_saCols.Length; iCol++)
			{ saLogMsg[iCol] = i_saCols[iCol] + " = " + i_saValues[iCol]; }
			return string.Join(", ", saLogMsg);
		}
	}
}
