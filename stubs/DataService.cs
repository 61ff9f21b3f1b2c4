// Stand-in for the project's data service, the SOAP service that src/WebHoroMultiLangService1Test/Service.cs
// calls and that is not in the repository. It answers only the operations that DBModule and Astronomy.CalcChartFromService()
// call. Its databases are SQLite files in the site's App_Data, each made on first use from db/<name>.sql;
// the master database's astronomical rows are computed here from the ephemeris. Served on 127.0.0.1 by
// fastcgi-mono-server4 behind nginx: stubs/start starts it, stubs/stop stops it.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using Mono.Data.Sqlite;
using DallaRa;

namespace DataServiceStandIn
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class Service : WebService
    {
        const string MasterDB = "NorlelioMaster";
        static readonly object creating = new object();

        // The SQLite file of a database, made from db/<name>.sql when it is not there yet; null when neither is there.
        static string DBFile(string dbName)
        {
            if (dbName == "LeoMaster")
            {
                dbName = MasterDB;   // the master database's other name (see DBModule.GetDataTable)
            }
            string site = HttpRuntime.AppDomainAppPath;
            string file = Path.Combine(site, "App_Data", dbName + ".db");
            string script = Path.Combine(site, "..", "..", "db", dbName + ".sql");
            lock (creating)
            {
                if (!File.Exists(file) && File.Exists(script))
                {
                    string part = file + ".part";
                    File.Delete(part);
                    using (SqliteConnection conn = new SqliteConnection("Data Source=" + part))
                    {
                        conn.Open();
                        using (SqliteTransaction tr = conn.BeginTransaction())
                        {
                            new SqliteCommand(File.ReadAllText(script), conn, tr).ExecuteNonQuery();
                            if (dbName == MasterDB)
                            {
                                Ephemeris.FillMaster(conn, tr);
                            }
                            tr.Commit();
                        }
                    }
                    File.Move(part, file);
                }
            }
            return File.Exists(file) ? file : null;
        }

        // The callers' SQL is SQL Server's. SQLite reads [bracketed] names as they are; "select top n ..." becomes "select ... limit n".
        static string Adapt(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return top.Success ? "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value : sql;
        }

        static SqliteCommand Command(string dbName, string sql, object[] values)
        {
            // A database that has no script starts empty, as SQLite makes it.
            string file = DBFile(dbName) ?? Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", dbName + ".db");
            SqliteCommand cmd = new SqliteCommand(Adapt(sql), new SqliteConnection("Data Source=" + file));
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        static DataTable Table(string dbName, string sql, params object[] values)
        {
            DataTable table = new DataTable("Table");
            using (SqliteCommand cmd = Command(dbName, sql, values))
            {
                new SqliteDataAdapter(cmd).Fill(table);
                cmd.Connection.Dispose();
            }
            return table;
        }

        static DataSet Set(params DataTable[] tables)
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i].TableName = "Table" + (i == 0 ? "" : i.ToString());
                ds.Tables.Add(tables[i]);
            }
            return ds;
        }

        // A language's database; a language that has none here reads English's.
        static string LangDB(byte language)
        {
            string dbName = DBModule.GetLangDBName(language);
            return DBFile(dbName) != null ? dbName : DBModule.GetLangDBName(0);
        }

        // Rows of a language's texts; LanguageFont adds the language's name and font code to each, as DBModule reads them.
        static DataSet Text(byte language, string columns, string table, string where, params object[] values)
        {
            return Set(Table(LangDB(language), "select " + columns + ", Language, FontCode from " + Name(table) + ", LanguageFont where " + where, values));
        }

        static string Name(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        [WebMethod]
        public string[] CalDegreewebWithAstroOption(int para1, double days1, string latstr, string longstr, int AstroOption, string WebUrl, int para2)
        {
            return Ephemeris.Degrees(days1, latstr, longstr, AstroOption == 0);
        }

        // Rows "code;dd/mm/yyyy;value at that date;change per day" in the order of the ayanamsa indexes.
        [WebMethod]
        public DataSet GetDBAyanamsaValue()
        {
            return Set(Table(MasterDB, "select Code || ';' || EpochDate || ';' || Value || ';' || DayChange as Ayanamsa from Ayanamsa order by AyanamsaIndex"));
        }

        // The rows of all prediction tables stand in one, Prediction, under their table's name; a row with Sex 0 serves both sexes.
        [WebMethod]
        public DataSet GetPredictionText(string TableName, ushort AscNo, ushort HouseNo, ushort PlanetNo, ushort NavamsaNo, ushort MDasaNo, ushort ADasaNo, ushort TrPlanetNo, ushort TrHouseNo, ushort TrStrength, byte Sex, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Text", "Prediction", "TableName = @p10 and AscNo = @p0 and HouseNo = @p1 and PlanetNo = @p2 and NavamsaNo = @p3 and MDasaNo = @p4 and ADasaNo = @p5 and TrPlanetNo = @p6 and TrHouseNo = @p7 and TrStrength = @p8 and Sex in (0, @p9) order by Sex desc",
                AscNo, HouseNo, PlanetNo, NavamsaNo, MDasaNo, ADasaNo, TrPlanetNo, TrHouseNo, TrStrength, Sex, TableName);
        }

        // Names of the comma-separated yoga numbers, in their order; then the language and its font code.
        [WebMethod]
        public DataSet GetYogaNameFromDb(string index, byte gCurrentLanguage)
        {
            string db = LangDB(gCurrentLanguage);
            return Set(Table(db, "select Text from YogaName where instr(',' || @p0 || ',', ',' || YogaNo || ',') > 0 order by instr(',' || @p0 || ',', ',' || YogaNo || ',')", index),
                Table(db, "select Language, FontCode from LanguageFont"));
        }

        [WebMethod]
        public DataSet GetDetailsForYoga(byte ScrNo, ushort Yogno, short YogaSerialNo, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Details, Probability", "YogaDetails", "ScrNo = @p0 and YogaNo = @p1", ScrNo, Yogno);
        }

        [WebMethod]
        public DataSet GetSamvatsarString(int indexVal, string TableName, string ColumnName, int CouncilNo, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, Name(ColumnName), TableName, "Sno = @p0 and CouncilNo = @p1", indexVal, CouncilNo);
        }

        [WebMethod]
        public DataSet GetCloudSnakeString(string TableName, string ColumnName, int indexVal, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, Name(ColumnName), TableName, "Sno = @p0", indexVal);
        }

        [WebMethod]
        public DataSet GetSaptnadiPrediction(int indexVal, int subIndex, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Text", "SaptnadiPrediction", "Sno = @p0 and SubIndex = @p1", indexVal, subIndex);
        }

        [WebMethod]
        public DataSet GetPlanetOnRasiPrediction(byte PlnNo, byte rasiNo, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Text", "PlanetOnRasiPrediction", "PlanetNo = @p0 and RasiNo = @p1", PlnNo, rasiNo);
        }

        [WebMethod]
        public DataSet GetPlanetOnNakshatraPrediction(byte PlnNo, byte rasiNo, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Text", "PlanetOnNakshatraPrediction", "PlanetNo = @p0 and NakshatraNo = @p1", PlnNo, rasiNo);
        }

        [WebMethod]
        public DataSet GetNakshatraData(int indexVal, byte gCurrentLanguage)
        {
            return Text(gCurrentLanguage, "Text", "NakshatraData", "NakshatraNo = @p0", indexVal);
        }

        [WebMethod]
        public object GetExecuteScalar(string str, string DBName)
        {
            using (SqliteCommand cmd = Command(DBName, str, new object[0]))
            {
                cmd.Connection.Open();
                object value = cmd.ExecuteScalar();
                cmd.Connection.Dispose();
                return value is DBNull ? null : value;
            }
        }

        [WebMethod]
        public void GetExecuteNonQuery(string str, string DBName)
        {
            using (SqliteCommand cmd = Command(DBName, str, new object[0]))
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Dispose();
            }
        }

        [WebMethod]
        public DataSet GetDataSet(string str, string DBName)
        {
            return Set(Table(DBName, str));
        }
    }
}
