// Part of the data service's stand-in (see DataService.cs): the master database's computed rows, and the
// chart degrees of CalDegreewebWithAstroOption, through the library's Swiss Ephemeris wrapper (GlobalFunction.Ephemeris).
using System;
using System.Globalization;
using System.Text;
using DallaRa;
using Mono.Data.Sqlite;

namespace DataServiceStandIn
{
    static class Ephemeris
    {
        // Day number (days from 2000-01-01 00:00 UT, as GlobalFunction.DayNumberOffset counts) of a date.
        static double DayNumber(DateTime date)
        {
            return (date - new DateTime(2000, 1, 1)).TotalDays;
        }

        static void Execute(SqliteConnection conn, SqliteTransaction tr, string sql, params object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn, tr);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            cmd.ExecuteNonQuery();
        }

        public static void FillMaster(SqliteConnection conn, SqliteTransaction tr)
        {
            // TransitHeader: the day numbers that bound its span of years.
            long startYear, endYear;
            using (SqliteDataReader span = new SqliteCommand("select StartYear, EndYear from TransitHeader", conn, tr).ExecuteReader())
            {
                span.Read();
                startYear = span.GetInt64(0);
                endYear = span.GetInt64(1);
            }
            double startDate = DayNumber(new DateTime((int)startYear, 1, 1));
            double endDate = DayNumber(new DateTime((int)endYear + 1, 1, 1));
            Execute(conn, tr, "update TransitHeader set StartDate = @p0, EndDate = @p1", startDate, endDate);

            // TransitMasterRec1_2000: AccessingBinaryFile's records over the span.
            int sno = 0;
            foreach (AccessingBinaryFile.TransitRecord record in AccessingBinaryFile.Timeline(startDate, endDate))
            {
                Execute(conn, tr, "insert into TransitMasterRec1_2000 (Sno, Date, Value) values (@p0, @p1, @p2)", ++sno, record.Date,
                    string.Join(",", record.SunRasiNx, record.MonRasiNx, record.Karan, record.Yoga, record.Mah, record.Eclipse, record.Sansarp));
            }

            // Ayanamsa: each one's value on 1 January 2000 and its mean change per day over the century that follows.
            DateTime epoch = new DateTime(2000, 1, 1);
            double jd = DayNumber(epoch) + GlobalFunction.DayNumberOffset;
            Execute(conn, tr, "update Ayanamsa set EpochDate = @p0, Value = 0, DayChange = 0", epoch.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            using (SqliteDataReader modes = new SqliteCommand("select AyanamsaIndex, SidMode from Ayanamsa where SidMode is not null", conn, tr).ExecuteReader())
            {
                while (modes.Read())
                {
                    int mode = modes.GetInt32(1);
                    double value = GlobalFunction.Ephemeris.GetAyanamsa(mode, jd);
                    double change = (GlobalFunction.Ephemeris.GetAyanamsa(mode, jd + 36525) - value) / 36525;
                    Execute(conn, tr, "update Ayanamsa set Value = @p0, DayChange = @p1 where AyanamsaIndex = @p2", value, change, modes.GetInt64(0));
                }
            }
        }

        // Sidereal (Lahiri) longitude, latitude, distance and speed of the Ascendant (0) and bodies 1 to 12, each as a
        // comma list that ends in a comma; 8 is Rahu from the true or the mean node and 9 Ketu opposite it, as
        // Astronomy.Initialise takes them. The Ascendant's speed is left to the caller.
        public static string[] Degrees(double days, string latitude, string longitude, bool trueNode)
        {
            GlobalFunction.ActiveSet.Latitude.StrToLatLongType(latitude);
            GlobalFunction.ActiveSet.Longitude.StrToLatLongType(longitude);
            new Astronomy().InitEphemerisSettings();
            double jd = days + GlobalFunction.DayNumberOffset;
            double[] cusps = new double[13];
            double[] points = new double[10];
            GlobalFunction.Ephemeris.swe_houses_ex(ref GlobalFunction.EphemerisSettings, jd, "P", ref cusps, ref points, 3);

            StringBuilder[] lists = { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
            for (int body = 0; body <= 12; body++)
            {
                double[] values = body == 0 ? new double[] { points[0], 0, 0, 0 }
                    : GlobalFunction.Ephemeris.swissephOther(jd, body == 8 || body == 9 ? (trueNode ? 8 : 9) : body, 3, ref GlobalFunction.EphemerisSettings);
                if (body == 9)
                {
                    values[0] = Astronomy.Modulo(values[0] - 180, 360);
                }
                for (int i = 0; i < 4; i++)
                {
                    lists[i].Append(values[i].ToString("R", CultureInfo.InvariantCulture)).Append(',');
                }
            }
            return new string[] { lists[0].ToString(), lists[1].ToString(), lists[2].ToString(), lists[3].ToString() };
        }
    }
}
