/*
 * Static helpers that turn a table name, column names and WHERE fragments into T-SQL text. Each
 * call opens a new connection from SQLConnection.m_sSQLConnectionString, so SetSQLConnection must
 * have run first. Reads hand back every value as a string. Writes bind the values as VarChar
 * parameters, while table names, column names and WHERE fragments are spliced into the text as
 * given. Only GetTableContent rethrows a failure. The other methods report the error through
 * xPOS_GS.PrintError and return -1, false, or the rows read so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace LorraTra.MS_SQL
{
    class SQLQuerys
    {
        /// <summary>
        /// Single-column list that GetAllIDs passes to GetAllCols, so only a column named ID is
        /// selected.
        /// </summary>
        static readonly string[] m_saID = { "ID" };


        // Select Functions ..................................................

        public static List<string[]> GetTableContent(string i_sTable, out string[] i_saCols, string[] i_saWhere = null, string i_sOrder = null, int i_iLimit = -1)
        {
            // Column names are read from the reader before any row, so they are filled even when
            // the result has no rows.
            List<string> colNames = new List<string>(); // temporär
            List<string[]> data = new List<string[]>();

            string sSelect = "SELECT";
            // The default of -1 adds no TOP clause, and 0 yields only the column names. For
            // example, table "T", limit 5, where {"A=1","B=2"} and order "Name" give "SELECT TOP 5
            // * FROM T WHERE A=1 AND B=2 ORDER BY Name".
            if (i_iLimit > -1)
                sSelect += " TOP " + i_iLimit;
            sSelect += " * FROM " + i_sTable;

            if (i_saWhere != null)
                sSelect += " WHERE " + string.Join(" AND ", i_saWhere);

            if (i_sOrder != null)
                sSelect += " ORDER BY " + i_sOrder;

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sSelect, cn);
                    SqlDataReader reader = cmd.ExecuteReader();

                    // VisibleFieldCount leaves out hidden columns, so the names and the values of
                    // each row line up index for index.
                    for (int f = 0; f < reader.VisibleFieldCount; f++)
                    { colNames.Add(reader.GetName(f)); }

                    while (reader.Read())
                    {
                        List<string> dsValues = new List<string>();

                        for (int f = 0; f < reader.VisibleFieldCount; f++)
                        { dsValues.Add(reader[f].ToString()); }

                        data.Add(dsValues.ToArray());
                    }
                    DortaNex.xLx.LogDebug("SQLQuerys.cs/GetTableContent: " + sSelect + " (" + data.Count.ToString() + " DSe)");
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                // Rethrown after reporting, so a caller never gets a partial result, and the out
                // array is assigned only on success.
                throw;
            }

            i_saCols = colNames.ToArray();

            return data;
        }


        public static int GetCount(string i_sTable)
        {
            // Stays -1 when the query fails. COUNT(*) never returns NULL, so -1 from this method
            // always means an error.
            int iCount = -1;

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    string sSelect = "SELECT COUNT(*) FROM " + i_sTable;
                    SqlCommand cmd = new SqlCommand(sSelect, cn);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        if (reader[0] != System.DBNull.Value)
                        {
                            // COUNT(*) yields a single row, so the loop assigns at most once.
                            iCount = Convert.ToInt32(reader[0]);
                        }
                    }
                    DortaNex.xLx.LogDebug("SQLQuerys.cs/GetCount: " + sSelect + " (" + iCount.ToString() + ")");
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
            }
            return iCount;
        }


        public static int GetMaxID(string i_sTable, string i_sColumn)
        {
            // Stays -1 both for an empty table, where MAX yields NULL, and for any failure. A
            // non-numeric value, or one outside the int range, makes Convert.ToInt32 throw; that
            // is caught here and also gives -1.
            int iMaxID = -1;

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    string sSelect = "SELECT Max(" + i_sColumn + ") FROM " + i_sTable;
                    SqlCommand cmd = new SqlCommand(sSelect, cn);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        if (reader[0] != System.DBNull.Value)
                        { iMaxID = Convert.ToInt32(reader[0]); }
                    }
                    DortaNex.xLx.LogDebug("SQLQuerys.cs/GetMaxID: " + sSelect + " (" + iMaxID.ToString() + ")");
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
            }
            return iMaxID;
        }



        // Insert/Update/Delete row ..............................................

        public static bool RowInsert(string i_sTable, string[] i_saCols, string[] i_saValues)
        {
            // Mismatched arrays return false before any connection is opened.
            if (i_saCols.Length != i_saValues.Length)
            { return false; }

            // Cols: "[Key], [1], [2], ..."
            List<string> dsCols = new List<string>();
            foreach (string col in i_saCols)
            {
                // Column names are wrapped in brackets, and each parameter is named "@" plus the
                // column name. For example, cols {"ID","Name"} on table T give "INSERT INTO T
                // ([ID], [Name]) VALUES (@ID, @Name)".
                dsCols.Add("[" + col + "]");
            }
            string sCols = String.Join(", ", dsCols);


            // Vals: "@Key, @1, @2, ..."
            string[] saVals = new string[i_saCols.Length];
            for (int iCol = 0; iCol < saVals.Length; iCol++)
            { saVals[iCol] = "@" + i_saCols[iCol]; }
            string sVals = String.Join(", ", saVals);

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    string sInsert = "INSERT INTO " + i_sTable + " (" + sCols + ") VALUES (" + sVals + ")";
                    SqlCommand cmd = new SqlCommand(sInsert, cn);
                    for (int iCol = 0; iCol < i_saCols.Length; iCol++)
                    { cmd.Parameters.Add("@" + i_saCols[iCol], SqlDbType.VarChar).Value = (object)i_saValues[iCol] ?? System.DBNull.Value; }

                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    DortaNex.xLx.LogDebug("SQLQuerys.cs/RowInsert: " + sInsert + " ()");
                    DortaNex.xLx.LogDebug("-- " + cmd.CommandText);
                    // True only means the statement ran without error. The number of affected rows
                    // is not checked.
                    return true;
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                // Reports the column and value pairs so the failing row can be identified.
                string[] saLogMsg = new string[i_saCols.Length];
                for (int iCol = 0; iCol < i_saCols.Length; iCol++)
                { saLogMsg[iCol] = i_saCols[iCol] + " = " + i_saValues[iCol]; }
                xPOS_GS.PrintError(String.Join(", ", saLogMsg));
                return false;
            }
        }


        public static bool RowUpdate(string i_sTable, string i_sKey, string i_sValue, string[] i_saCols, string[] i_saValues, string[] i_saWhere = null)
        {
            if (i_saCols.Length != i_saValues.Length)
            { return false; }

            // Cols: "[1]=@1,[2]=@2,..."
            string[] saCols = new string[i_saCols.Length];
            for (int iCol = 0; iCol < i_saCols.Length; iCol++)
            { saCols[iCol] = "[" + i_saCols[iCol] + "]=@" + i_saCols[iCol]; }
            string sCols = String.Join(", ", saCols);

            string sUpdate = "UPDATE " + i_sTable + " SET " + sCols;
            if (i_saWhere == null)
                sUpdate += " WHERE " + i_sKey + "=@" + i_sKey;
            else
                sUpdate += " WHERE " + String.Join(" AND ", i_saWhere);

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sUpdate, cn);
                    for (int iCol = 0; iCol < i_saCols.Length; iCol++)
                    {
                        SqlParameter sqlParam = cmd.Parameters.Add("@" + i_saCols[iCol], SqlDbType.VarChar);
                        if (i_saValues[iCol] != null)
                        { sqlParam.Value = i_saValues[iCol]; }
                        else
                        { sqlParam.Value = System.DBNull.Value; }
                    }
                    if (i_saWhere == null)
                        cmd.Parameters.Add("@" + i_sKey, SqlDbType.VarChar).Value = i_sValue;

                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    DortaNex.xLx.LogDebug("SQLQuerys.cs/RowUpdate: " + sUpdate + " ()");
                    DortaNex.xLx.LogDebug("-- " + cmd.CommandText);
                    // Returns true even when no row matched the WHERE clause.
                    return true;
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                string[] saLogMsg = new string[i_saCols.Length];
                for (int iCol = 0; iCol < i_saCols.Length; iCol++)
                { saLogMsg[iCol] = i_saCols[iCol] + " = " + i_saValues[iCol]; }
                xPOS_GS.PrintError(String.Join(", ", saLogMsg));
                return false;
            }
        }


        public static bool RowDelete(string i_sTable, string i_sKey, string i_sValue, string[] i_saWhere = null)
        {
            string sDelete = "DELETE FROM " + i_sTable;
            if (i_saWhere == null)
                sDelete += " WHERE [" + i_sKey + "] = @" + i_sKey;
            else
                sDelete += " WHERE " + String.Join(" AND ", i_saWhere);

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sDelete, cn);
                    if (i_saWhere == null)
                        cmd.Parameters.Add("@" + i_sKey, SqlDbType.VarChar).Value = i_sValue;

                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    DortaNex.xLx.LogDebug("SQLQuerys.cs/RowDelete: " + sDelete + " ()");
                    DortaNex.xLx.LogDebug("-- " + cmd.CommandText);
                    return true;
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                // Key and value are logged even when the WHERE fragments were used instead.
                xPOS_GS.PrintError(sDelete + ", " + i_sKey + " = " + i_sValue);
                return false;
            }
        }


        public static bool DeleteAll(string i_sTable, string i_sKey = null, string i_sValueExcept = null)
        {
            string sDelete;
            // If either argument is null, the whole table is truncated. Otherwise every row whose
            // key differs from the kept value is deleted. Rows with a NULL key survive, because
            // "<>" is not true for NULL. TRUNCATE also resets any identity seed and is refused by
            // SQL Server for a table referenced by a foreign key.
            if (i_sKey == null || i_sValueExcept == null)
            { sDelete = "TRUNCATE TABLE " + i_sTable; }
            else
            { sDelete = "DELETE FROM " + i_sTable + " WHERE [" + i_sKey + "] <> @ValueExcept"; }

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sDelete, cn);
                    if (i_sKey != null && i_sValueExcept != null)
                        cmd.Parameters.Add("@ValueExcept", SqlDbType.VarChar).Value = i_sValueExcept;
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                return false;
            }
        }


        public static bool DeleteByMissingIDs(string i_sTable, string[] i_saWHERE, string i_sKey, string[] i_saValuesExcept)
        {
            // A null or empty list deletes nothing and reports success, so this method never
            // empties a table.
            if (i_saValuesExcept == null || i_saValuesExcept.Length == 0)
            { return true; }

            // The values are joined into the IN list as literal SQL text, not as parameters, so
            // each must already be a valid literal. For example, {"3","5"} gives "DELETE FROM T
            // WHERE [ID] NOT IN (3,5)" followed by any extra fragments joined with AND. Rows with
            // a NULL key are not deleted.
            string sValExcept = String.Join(",", i_saValuesExcept);
            string sDelete = "DELETE FROM " + i_sTable + " WHERE [" + i_sKey + "] NOT IN (" + sValExcept + ")";
            if (i_saWHERE != null)
            { sDelete += " AND " + String.Join(" AND ",i_saWHERE); }

            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sDelete, cn);
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
                return false;
            }
        }


        public static List<string> GetAllIDs(string i_sTable, string[] i_saWhere = null, string i_sOrder = null)
        {
            // GetAllCols reports its own failures and returns what it has read, so an error shows
            // up here only as a short or empty list.
            List<string[]> data = GetAllCols(m_saID, i_sTable, i_saWhere, i_sOrder);

            List<string> ids = new List<string>();

            foreach (string[] row in data)
            {
                // Takes the first value of each row, which is the ID column selected through
                // m_saID.
                if (row.Length != 0)
                { ids.Add(row[0]); }
            }
            return ids;
        }


        public static List<string[]> GetAllCols(string[] i_saCols, string i_sTable, string[] i_saWhere = null, string i_sOrder = null)
        {
            // Column names are joined as written, without brackets, so callers may pass
            // expressions as well as plain names.
            string sCols = String.Join(", ", i_saCols);


            List<string[]> data = new List<string[]>();
            string sSelect = "SELECT " + sCols + " FROM " + i_sTable;

            if (i_saWhere != null)
                sSelect += " WHERE " + String.Join(" AND ", i_saWhere);

            if (i_sOrder != null)
                sSelect += " ORDER BY " + i_sOrder;
            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(sSelect, cn);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        List<string> values = new List<string>();

                        for (int col = 0; col < reader.VisibleFieldCount; col++)
                        {
                            string val = reader[col].ToString();
                            values.Add(val);
                        }
                        data.Add(values.ToArray());
                    }
                    DortaNex.xLx.LogDebug("SQLQuerys.cs/GetAllCols: " + sSelect + " (" + data.Count.ToString() + " DSe)");
                }
            }
            catch (Exception ex)
            {
                // Reports the exception and the full statement, then returns the rows read before
                // the failure.
                xPOS_GS.PrintError(ex);
                xPOS_GS.PrintError(sSelect);
            }
            return data;
        }


        public static List<string> GetIDsGrouped(string i_sTable, string i_sGroup)
        {
            List<string> ids = new List<string>();
            try
            {
                using (SqlConnection cn = new SqlConnection(SQLConnection.m_sSQLConnectionString))
                {
                    cn.Open();

                    // GROUP BY on the one column yields each distinct value once. Without ORDER
                    // BY, the order of the values is not fixed.
                    string sSelect = "SELECT " + i_sGroup + " FROM " + i_sTable + " GROUP BY " + i_sGroup;

                    SqlCommand cmd = new SqlCommand(sSelect, cn);
                    SqlDataReader myReader = cmd.ExecuteReader();
                    while (myReader.Read())
                    {
                        // The NULL group is skipped, so the list holds only non-null values.
                        if (myReader[0] != System.DBNull.Value)
                        {
                            ids.Add(Convert.ToString(myReader[0]));
                        }
                    }
                    DortaNex.xLx.LogDebug("SQLQuerys.cs/GetIDsGrouped: " + sSelect + " (" + ids.Count.ToString() + " DSe)");
                }
            }
            catch (Exception ex)
            {
                xPOS_GS.PrintError(ex);
            }
            return ids;
        }







    }
}
