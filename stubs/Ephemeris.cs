// Part of the data service's stand-in (see DataService.cs): the master database's computed rows, and the
// chart degrees of CalDegreewebWithAstroOption.
using System;
using Mono.Data.Sqlite;

namespace DataServiceStandIn
{
    static class Ephemeris
    {
        // Day number (days from 2000-01-01 00:00 UT, as GlobalFunction.DayNumberOffset counts) of 1 January of a year.
        static double YearStart(long year)
        {
            return (new DateTime((int)year, 1, 1) - new DateTime(2000, 1, 1)).TotalDays;
        }

        public static void FillMaster(SqliteConnection conn, SqliteTransaction tr)
        {
            SqliteCommand header = new SqliteCommand("select StartYear, EndYear from TransitHeader", conn, tr);
            long startYear, endYear;
            using (SqliteDataReader span = header.ExecuteReader())
            {
                span.Read();
                startYear = span.GetInt64(0);
                endYear = span.GetInt64(1);
            }
            SqliteCommand update = new SqliteCommand("update TransitHeader set StartDate = @p0, EndDate = @p1", conn, tr);
            update.Parameters.AddWithValue("@p0", YearStart(startYear));
            update.Parameters.AddWithValue("@p1", YearStart(endYear + 1));
            update.ExecuteNonQuery();
        }

        public static string[] Degrees(double days, string latitude, string longitude, bool trueNode)
        {
            throw new NotSupportedException("needs the Swiss Ephemeris wrapper");
        }
    }
}
