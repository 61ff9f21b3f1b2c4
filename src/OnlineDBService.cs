/*
 * Wraps database access for either SQL Server or an OLE DB (MS Access) source behind static
 * methods that share one open connection per provider. Callers pass a server name ("SqlServer" or
 * "MSAccess"); the query helpers open the matching connection on demand when it is missing or
 * closed. The table-management helpers instead read DBServerName, build SQL text or schema
 * lookups, and record user tables in UserTableMaster. GetDataTable and IsTableExistInSchema do not
 * open a connection themselves, so GetConnection or another query helper must have run first for
 * the chosen provider.
 */
namespace DallaRa
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Net;

    public class OnlineDBService
    {
        /// <summary>
        /// Shared by every caller in the process; GetConnection replaces it with a newly opened
        /// connection, and the query helpers reuse it while it stays open.
        /// </summary>
        internal static SqlConnection sqlConnection;
        internal static OleDbConnection oleDbConnection;
        /// <summary>
        /// Provider used by the methods that take no server name, such as CreateTable,
        /// IsTableExistInRecords and GetServerQuerry; must be "SqlServer" or "MSAccess" for them to
        /// run a query.
        /// </summary>
        public static string DBServerName = "SqlServer";
        public static string EncriptedText = "RABhAHQAYQAgAFMAbwB1AHIAYwBlAD0ARABJAE4ARQBTAEgALQBQAEMAOwBJAG4AaQB0AGkAYQBsACAAQwBhAHQAYQBsAG8AZwA9AE8AbgBsAGkAbgBlAEQAQgA7AFUAcwBlAHIAIABJAEQAPQBzAGEAOwBQAGEAcwBzAHcAbwByAGQAPQAxADIAMwA0ADUAOwBQAG8AbwBsAGkAbgBnAD0ARgBhAGwAcwBlAA==";
        
        /// <summary>
        /// Row projections for GetServerDataType, assigned on first use and reused afterwards.
        /// </summary>
        private static Func<DataRow, string> nameSelector;
        private static Func<DataRow, string> typeSelector;

        /// <summary>
        /// Reads the OnlineDBConnectionString app setting, or the built-in fallback when it is
        /// absent, and trims surrounding whitespace; the same string is handed to both the SQL and
        /// the OLE DB provider.
        /// </summary>
        private static string GetConnectionString()
        {
            string str = ConfigurationManager.AppSettings["OnlineDBConnectionString"] ?? "Data Source=db-server.example;Initial Catalog=OnlineDB;User ID=sa;Password=YOUR_PASSWORD";
            return str.Trim();
        }

        /// <summary>
        /// An unrecognised server name does nothing. A connection that was just constructed is in
        /// the Closed state, so each call builds and opens a new connection and stores it in the
        /// shared field. Exceptions from Open are rethrown unchanged.
        /// </summary>
        public static void GetConnection(string serverName)
        {
            try
            {
                if (serverName == "SqlServer")
                {
                    sqlConnection = new SqlConnection();
                    if (sqlConnection.State == ConnectionState.Closed)
                    {
                        sqlConnection = new SqlConnection(GetConnectionString());
                        sqlConnection.Open();
                    }
                }
                if (serverName == "MSAccess")
                {
                    oleDbConnection = new OleDbConnection();
                    if (oleDbConnection.State == ConnectionState.Closed)
                    {
                        oleDbConnection = new OleDbConnection(GetConnectionString());
                        oleDbConnection.Open();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Dereferences the shared field without a null check, so GetConnection must have run for
        /// that server first; a connection that is not Open is left alone.
        /// </summary>
        public static void CloseConnection(string servername)
        {
            if (servername == "SqlServer")
            {
                if (sqlConnection.State == ConnectionState.Open)
                {
                    sqlConnection.Close();
                }
            }
            else if (servername == "MSAccess")
            {
                if (oleDbConnection.State == ConnectionState.Open)
                {
                    oleDbConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns null when the server name is unknown, when the result is null, or when it
        /// converts to an empty string. ExecuteScalar runs once for the null test, once for the
        /// empty test and once more to fetch the value, so the query executes up to three times.
        /// </summary>
        public static object GetExecuteScalar(string querry, string servername)
        {
            object obj2 = null;
            try
            {
                if (servername == "SqlServer")
                {
                    if (sqlConnection == null || sqlConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand command = new SqlCommand(querry, sqlConnection);
                    if ((command.ExecuteScalar() != null) && (command.ExecuteScalar().ToString() != ""))
                    {
                        obj2 = command.ExecuteScalar();
                    }
                }
                else if (servername == "MSAccess")
                {
                    if (oleDbConnection == null || oleDbConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand command2 = new OleDbCommand(querry, oleDbConnection);
                    if ((command2.ExecuteScalar() != null) && (command2.ExecuteScalar().ToString() != ""))
                    {
                        obj2 = command2.ExecuteScalar();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return obj2;
        }

        /// <summary>
        /// Opens the shared connection for the named provider if it is null or closed, then runs
        /// the text as-is; an unknown server name runs nothing.
        /// </summary>
        public static void GetExecuteNonQuery(string querry, string servername)
        {
            try
            {
                if (servername == "SqlServer")
                {
                    if (sqlConnection == null || sqlConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand command2 = new SqlCommand(querry, sqlConnection);
                    command2.ExecuteNonQuery();
                }
                else if (servername == "MSAccess")
                {
                    if (oleDbConnection == null || oleDbConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand command = new OleDbCommand(querry, oleDbConnection);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs every queued command on the SQL Server connection inside one transaction, whatever
        /// servername names. The first failing command stops the loop, rolls back all earlier
        /// commands and rethrows.
        /// </summary>
        public static void GetExecuteTransaction(List<OnlineTransation> transactionList, string servername)
        {
            if (sqlConnection == null || sqlConnection.State == ConnectionState.Closed)
            {
                GetConnection(servername);
            }
            SqlTransaction transaction = sqlConnection.BeginTransaction();
            string querry = "";
            string str2 = querry;
            string[] strArray = null;
            object[] objArray = null;
            try
            {
                foreach (OnlineTransation transation in transactionList)
                {
                    str2 = transation.Querry;
                    strArray = transation.Para;
                    objArray = transation.Values;
                    SqlCommand command = new SqlCommand(str2, sqlConnection);
                    // Parameters are bound by position, so Values needs at least as many entries
                    // as Para; a null Para runs the command unparameterised.
                    if (strArray != null)
                    {
                        for (int j = 0; j < strArray.Length; j++)
                        {
                            command.Parameters.AddWithValue(strArray[j], objArray[j]);
                        }
                    }
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Param and obj1 are paired by index: Param must not be null and obj1 needs at least
        /// Param.Length entries.
        /// </summary>
        public static void GetExecuteNonQuery(string querry, string[] Param, object[] obj1, string servername)
        {
            try
            {
                if (servername == "SqlServer")
                {
                    if (sqlConnection == null || sqlConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand command = new SqlCommand(querry, sqlConnection);
                    for (int i = 0; i < Param.Length; i++)
                    {
                        command.Parameters.AddWithValue(Param[i], obj1[i]);
                    }
                    command.ExecuteNonQuery();
                }
                else if (servername == "MSAccess")
                {
                    if (oleDbConnection == null || oleDbConnection.State == ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand command2 = new OleDbCommand(querry, oleDbConnection);
                    for (int j = 0; j < Param.Length; j++)
                    {
                        command2.Parameters.AddWithValue(Param[j], obj1[j]);
                    }
                    command2.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills a new table from the shared connection without opening it; an unknown server name
        /// returns an empty table.
        /// </summary>
        public static DataTable GetDataTable(string CommandText, string servername)
        {
            DataTable dataTable = new DataTable();
            try
            {
                if (servername == "SqlServer")
                {
                    SqlDataAdapter adapter = new SqlDataAdapter(CommandText, sqlConnection);
                    adapter.Fill(dataTable);
                }
                else if (servername == "MSAccess")
                {
                    OleDbDataAdapter adapter2 = new OleDbDataAdapter(CommandText, oleDbConnection);
                    adapter2.Fill(dataTable);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dataTable;
        }

        /// <summary>
        /// Joins the first four numbers with dashes, so {12, 34, 5, 6} gives "12-34-5-6"; the array
        /// needs at least four elements and any beyond the fourth are ignored.
        /// </summary>
        public static string GetSoftwareSerialNo(int[] serialNo)
        {
            string[] strArray = new string[] {
                serialNo[0].ToString(), "-", serialNo[1].ToString(), "-",
                serialNo[2].ToString(), "-", serialNo[3].ToString()
            };
            string str = string.Concat(strArray);
            return str;
        }

        /// <summary>
        /// Chooses the provider from DBServerName and scans the "Tables" schema collection of the
        /// already open connection. The name match is an exact, case-sensitive string comparison;
        /// false when nothing matches or DBServerName is neither value.
        /// </summary>
        public static bool IsTableExistInSchema(string tablename)
        {
            bool flag = false;
            if (DBServerName == "MSAccess")
            {
                DataTable oleDbSchemaTable = oleDbConnection.GetSchema("Tables");
                int count = oleDbSchemaTable.Rows.Count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        DataRow row = oleDbSchemaTable.Rows[i];
                        if (tablename == row["TABLE_NAME"].ToString())
                        {
                            return true;
                        }
                    }
                }
            }
            else if (DBServerName == "SqlServer")
            {
                DataTable table2 = sqlConnection.GetSchema("Tables");
                int num3 = table2.Rows.Count;
                if (num3 > 0)
                {
                    for (int j = 0; j < num3; j++)
                    {
                        DataRow row2 = table2.Rows[j];
                        if (tablename == row2["TABLE_NAME"].ToString())
                        {
                            return true;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// SQL may match the name by its own collation rules, but only the first row is then
        /// compared exactly in C#, so a row whose stored case differs from tablename yields false.
        /// </summary>
        public static bool IsTableExistInRecords(string tablename)
        {
            bool flag = false;
            string querry = "SELECT   SSNo, TableName FROM UserTableMaster " + "WHERE (TableName = '" + EscapeSqlText(tablename) + "')";
            DataTable dataTable = GetDataTable(querry, DBServerName);
            int count = dataTable.Rows.Count;
            if ((count > 0) && (dataTable.Rows[0]["TableName"].ToString() == tablename))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Converts a column list between its first "(" and its final character into server types
        /// from DataTypeMaster. For "T (Id integer, Name text)" the inner text "Id integer, Name
        /// text" splits into two definitions, each mapped to "Id X, Name Y", where X and Y come
        /// from DataTypeMaster.
        /// </summary>
        public static string GetServerQuerry(string sqlitequerry)
        {
            string querry = "SELECT  * FROM DataTypeMaster";
            DataTable dataTable = GetDataTable(querry, DBServerName);
            int index = sqlitequerry.IndexOf("(");
            int length = sqlitequerry.Length;
            // Drops the last character on the assumption that it is the closing ")"; text with no
            // "(" makes index -1, so the slice starts at the first character.
            string str3 = sqlitequerry.Substring(index + 1, (length - 1) - (index + 1));
            // A comma inside a definition, as in a type with a precision and scale, splits that
            // definition into pieces.
            string[] strArray = str3.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
            string str4 = "";
            foreach (string str6 in strArray)
            {
                // Each piece needs a name and a type separated by spaces; a piece with only one
                // word fails when index 1 is read.
                string[] strArray2 = str6.Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);
                string str7 = GetServerDataType(strArray2[1], dataTable);
                str4 = str4 + strArray2[0] + " " + str7 + ", ";
            }
            // Removes the trailing ", " left by the loop; an empty column list leaves str4 empty
            // and Substring then throws.
            length = str4.Length;
            return str4.Substring(0, length - 2);
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any "]" so it stays one identifier; createquerry
        /// is inserted unchanged inside the parentheses.
        /// </summary>
        public static void CreateTable(string tablename, string createquerry)
        {
            string querry = "CREATE TABLE [" + tablename.Replace("]", "]]") + "] (" + createquerry + ")";
            GetExecuteNonQuery(querry, DBServerName);
        }

        /// <summary>
        /// The first column of DataTypeMaster holds source type names and the second the server
        /// types, matched by row position. The lookup trims and upper-cases the name and compares
        /// it exactly, so stored names must be upper-case. A name that is not found gives index -1,
        /// and reading strArray2[-1] throws.
        /// </summary>
        private static string GetServerDataType(string name, DataTable dt)
        {
            if (nameSelector == null)
            {
                nameSelector = SelectFirstColumn;
            }
            string[] strArray = dt.AsEnumerable().Select(nameSelector).ToArray<string>();
            if (typeSelector == null)
            {
                typeSelector = SelectSecondColumn;
            }
            string[] strArray2 = dt.AsEnumerable().Select(typeSelector).ToArray<string>();
            name = name.Trim().ToUpper();
            int index = Array.IndexOf<string>(strArray, name);
            string str = strArray2[index];
            return str;
        }

        /// <summary>
        /// For "sales" and "12-34-5-6" this gives "sales-12-34-5-6", the key stored in
        /// UserTableMaster.TableName.
        /// </summary>
        public static string CreateTableName(string filename, string SoftwareSerialNo)
        {
            string str = filename + "-" + SoftwareSerialNo;
            return str;
        }

        /// <summary>
        /// Adds the UserTableMaster row for the table named by filename and SSNo, with text values
        /// quote-escaped and the current local time as ModifyDate.
        /// </summary>
        public static void CreatTableDetails(string SSNo, string filename)
        {
            string str = CreateTableName(filename, SSNo);
            string querry = "Insert into UserTableMaster(SSNo, DBFileName, TableName, ModifyDate) values('" +
                            EscapeSqlText(SSNo) + "','" + EscapeSqlText(filename) + "','" + EscapeSqlText(str) + "','" + GetCurrentDateTime() + "')";
            GetExecuteNonQuery(querry, DBServerName);
        }

        /// <summary>
        /// Refreshes ModifyDate on every UserTableMaster row whose TableName matches the derived
        /// name; no matching row means nothing changes.
        /// </summary>
        public static void UpdateTableDetails(string SSNo, string filename)
        {
            string str = CreateTableName(filename, SSNo);
            string querry = "Update UserTableMaster set ModifyDate='" + GetCurrentDateTime() + "' " + "where TableName='" + EscapeSqlText(str) +
                            "'";
            GetExecuteNonQuery(querry, DBServerName);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside one SQL string literal: O'Brien becomes
        /// O''Brien. Null passes through and becomes an empty string when concatenated.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds month/day/year hour:minute:second with no zero padding and a 24-hour clock, so
        /// 9:05:03 in the morning is written 9:5:3. DateTime.Now is read separately for each part.
        /// </summary>
        private static string GetCurrentDateTime()
        {
            object[] objArray = {
                DateTime.Now.Month, "/", DateTime.Now.Day, "/", DateTime.Now.Year, " ", DateTime.Now.Hour, ":",
                DateTime.Now.Minute, ":", DateTime.Now.Second
            };
            string str = string.Concat(objArray);
            return str;
        }

        /// <summary>
        /// Reports reachability by opening the URL in the OnlineDBStatusAddress setting, or the
        /// fallback address. Any exception, including an HTTP error status, yields false; the
        /// response stream is disposed without being read.
        /// </summary>
        public static bool GetConnectionStatus()
        {
            string address = ConfigurationManager.AppSettings["OnlineDBStatusAddress"] ?? "http://www.software-vendor.example";
            try
            {
                using (WebClient client = new WebClient())
                {
                    using (Stream stream = client.OpenRead(address))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true on every call; it performs no check.
        /// </summary>
        public static bool AllowToCreateNewTable()
        {
            bool flag = true;
            bool flag2 = flag;
            return flag2;
        }

        /// <summary>
        /// Returns true on every call, like AllowToCreateNewTable.
        /// </summary>
        public static bool AllowToInsertRecord()
        {
            bool flag = true;
            bool flag2 = flag;
            return flag2;
        }

        /// <summary>
        /// Reads column 0 as a string; Field&lt;string&gt; gives null for a DBNull value.
        /// </summary>
        private static string SelectFirstColumn(DataRow x)
        {
            return x.Field<string>(0);
        }

        private static string SelectSecondColumn(DataRow x)
        {
            return x.Field<string>(1);
        }
    }
}
