/*
 * Finds the days that open lunar months inside a requested day, month or year, and returns them as
 * five parallel hashtables keyed 0 to count minus 1. The day is first checked against the
 * StartDate and EndDate span in TransitHeader. FillSubEvents then supplies the event groups and
 * FillBinaryData supplies the day rows in DTBinaryFile. For each event, runs of rows with Tithi 2
 * are turned by CalculateTransit into a start and end day number, and that span is matched against
 * a daily window named by the event's SpecialRule, so that a rule can pick the calendar day.
 * Matching days become rows of festivalTable. In a year request, the first one whose Astronomy.Modulo(nComp, 12)
 * is 0 fixes the date range, reloads the day data and restarts the scan. Finally, rows from the
 * previous year onward are copied into the outputs in date order, and repeats are dropped.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// pMonthYearFlag selects the span: 0 is the single day piday, 1 is the month of piday and
        /// 2 is a year starting at the first of that month. The return value is the number of
        /// entries written, and each output table uses the keys 0 up to that number minus 1.
        /// langcode is only passed on to FillSubEvents.
        /// </summary>
        public int PanchangMuslimCalendar_1(DtType piday, string PanchangFestivals, byte pMonthYearFlag, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
        {
            Astronomy ast;
            double jd;
            string strSql;
            double jdStart;
            double jdEnd;
            // Stays 0 on every early return. Only the copy loop at the end increases it, so a call
            // that finds nothing returns 0 with empty tables.
            int EventCount = 0;
            // All out tables are created before any return. The early returns therefore hand back
            // empty tables rather than unassigned ones.
            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();
            // festivalTable is rebuilt on every call. It collects the candidate rows of all events, and only
            // the final copy loop reads it.
            festivalTable = new DataTable();
            DataColumnCollection dtEventcolmns = festivalTable.Columns;
            // Column order matters: the final loop reads FestName, Day, Month, Year, Rule, Type
            // and Vaar by name from these columns.
            DataColumn[] dDatacoloumn = new DataColumn[]
	 {
		 new DataColumn("GroupID",typeof(int)),
		 new DataColumn("GroupName", typeof(string)),
		 new DataColumn("Day", typeof(int)),
		 new DataColumn("Month", typeof(int)),
		 new DataColumn("Year", typeof(int)),
		 new DataColumn("Vaar", typeof(int)),
		 new DataColumn("FestName", typeof(string)),
		 new DataColumn("Rule", typeof(string)),
		 new DataColumn("Type", typeof(string))
	 };
            dtEventcolmns.AddRange(dDatacoloumn);
            try
            {
                TmType tNoon = new TmType();
                // Noon is the fixed time of day used whenever a DtType is turned into a day number
                // with ast.Days in this method.
                tNoon.StrToTmType("12:00:00");
                ast = new Astronomy();
                // The requested day is compared by its sunrise day number, and both TransitHeader
                // bounds below go through SunRise as well, so that all three values are on the
                // same footing.
                jd = ast.SunRise(ast.Days(piday, tNoon));
                strSql = "Select StartDate from TransitHeader";
                // Reads the first stored day number from the LeoMaster source. If the requested
                // sunrise falls before it, the method returns 0 straight away and never touches
                // the event data.
                jdStart = System.Convert.ToDouble(DBModule.GetExecuteScalar(strSql, "LeoMaster", true));
                jdStart = ast.SunRise(jdStart);
                if ((jd < jdStart))
                {
                    return EventCount;
                }
                strSql = "Select EndDate from TransitHeader";
                // Same check against the last stored day number. Anything after it also returns 0.
                jdEnd = System.Convert.ToDouble(DBModule.GetExecuteScalar(strSql, "LeoMaster", true));
                jdEnd = ast.SunRise(jdEnd);
                if ((jd > jdEnd))
                {
                    return EventCount;
                }
                // Must run before the scan, which then reads eventGroupIds and subEventTable.
                FillSubEvents(PanchangFestivals, langcode);
                DtType StDate = new DtType();
                DateTime dtstdate;
                DateTime dtendStdate;
                DateTime dtendDate;
                DateTime dtefdDate;
                // Sets two shared GlobalFunction values. Lmt1 becomes 12964 minus 2000, which is
                // 10964.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = (GlobalFunction.Lmt - 2000);
                StDate.Day = piday.Day;
                // Any flag of 1 or more moves the start to day 1 of the month. A single-day
                // request keeps its own day.
                if ((pMonthYearFlag >= 1))
                    StDate.Day = 1;
                StDate.Month = piday.Month;
                StDate.Year = piday.Year;
                DateTime curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                // Two ranges are built here. dtstdate to dtendDate is the padded span handed to
                // FillBinaryData, two days wider on each side. dtendStdate to dtefdDate is the
                // span in which a day may be accepted. Example with flag 1: the accepted span runs
                // from day 1 to the last day of the month, and the loaded span runs from two days
                // before day 1 to two days after day 1 of the next month.
                dtstdate = curStdate.AddDays(-2);
                curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                // Month and year requests move the upper bound one month or one year ahead. Flag 0
                // leaves it on the start day, so the loaded span becomes the day plus or minus two
                // days.
                if ((pMonthYearFlag == 1))
                {
                    curStdate = curStdate.AddMonths(1);
                }
                else if ((pMonthYearFlag == 2))
                {
                    curStdate = curStdate.AddYears(1);
                }
                // The upper end of the loaded span is two days past the first day after the
                // requested range.
                dtendDate = curStdate.AddDays(2);
                dtendStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                // The accepted span ends one day before the same date next month or next year.
                // With flag 0 it is the single start day.
                if ((pMonthYearFlag == 1))
                {
                    curStdate = curStdate.AddMonths(1);
                    curStdate = curStdate.AddDays(-1);
                }
                else if ((pMonthYearFlag == 2))
                {
                    curStdate = curStdate.AddYears(1);
                    curStdate = curStdate.AddDays(-1);
                }
                dtefdDate = curStdate;
                // StDate is reused. From here it holds the padded start of the loaded range, and
                // later it holds the candidate day being tested.
                StDate.Day = dtstdate.Day;
                StDate.Month = dtstdate.Month;
                StDate.Year = dtstdate.Year;
                // CurrEnd is the padded end of the loaded range. The MR and MS branches below also
                // overwrite it as scratch space.
                DtType CurrEnd = new DtType();
                CurrEnd.Day = dtendDate.Day;
                CurrEnd.Month = dtendDate.Month;
                CurrEnd.Year = dtendDate.Year;
                // Call function of binary file reading to fill to some days
                FillBinaryData(StDate, CurrEnd);
                // The four tables are recreated empty. strFestivalVaar keeps the table made at the
                // top of the method.
                strFestival = new Hashtable();
                strDate = new Hashtable();
                strFestivalEventVal = new Hashtable();
                strFestivalType = new Hashtable();
                tNoon.StrToTmType("12:00:00");
                TmType tRiseE;
                DataRow dRow;
                string[] mStrArr = null;
                // eventGroupIds is read as a comma-separated list of GroupID values. Each value drives one
                // pass of the event loop.
                mStrArr = eventGroupIds.Split(',');
                DataRow[] dRowEvents;
                DataRow[] dRowTithi;
                DataRow[] dRowDay;
                string[] HoursStrArr = null;
                string[] HoursArr = null;
                string[] PartsArr = null;
                // Separator of the fields inside an event's Place value.
                string hourdelimiter = "*#*";
                double dSr3daysBef = 0;
                double dSr3daysBef1 = 0;
                double dSr5daysBef = 0;
                double dSr5daysAft = 0;
                double dSs3daysBef = 0;
                double dSs3daysBef1 = 0;
                double dSs5daysBef = 0;
                double dSs5daysAft = 0;
                double dSSTime = 0;
                double dStartGap = 0;
                double dEndGap = 0;
                double dSnDayNumTime = 0;
                double dSnDayNumTimeE = 0;
                double dDayNumTime = 0;
                double dTempSSSNDays = 0;
                double dTResTime = 0;
                double dTithiDays = 0;
                double dTithiDeg = 0;
                int dYear = 0;
                int DayFlag = 0;
                int dRule = 0;
                int lDays = 0;
                int nComp = 0;
                int multipledays;
                int iNext;
                bool bDateAccepted = false;
                bool bReload;
                int iEventIndex;
                int i;
                int jLen;
                int j;
                // binaryRowIndex is set to 0 before the scan starts.
                binaryRowIndex = 0;

                for (iEventIndex = 0; iEventIndex < mStrArr.Length; iEventIndex++)
                {
                    // Events of one group are taken in ascending EventVal order. This order
                    // decides which event adds its rows to festivalTable first.
                    dRowEvents = subEventTable.Select(("GroupID=" + mStrArr[iEventIndex]), "EventVal ASC");
                    for (i = 0; i < dRowEvents.Length; i++)
                    {
                        // The search always uses Tithi 2. dTithiDeg is therefore 24, and the end
                        // mark looked up at the second CalculateTransit call is 36.
                        dTithiDays = 2;
                        // A single empty string means no SpecialRule. The window then defaults to
                        // sunrise through the next sunrise, and the rule, lDays and DayFlag all
                        // stay 0.
                        HoursArr = new string[] { "" };
                        DayFlag = 0;
                        dRule = 0;
                        lDays = 0;
                        if (!string.IsNullOrEmpty(dRowEvents[i]["Place"].ToString()))
                        {
                            // A Place value must split into at least five parts on the separator.
                            // Parts 2, 3 and 4 go to findCoordConstants, so every sun and moon
                            // time for this event is computed with them.
                            HoursStrArr = dRowEvents[i]["Place"].ToString().Split(new string[] { hourdelimiter }, StringSplitOptions.None);
                            SetTemporaryLocation(HoursStrArr[2].ToString(), HoursStrArr[3].ToString(), HoursStrArr[4].ToString());
                        }
                        if (!string.IsNullOrEmpty(dRowEvents[i]["SpecialRule"].ToString()))
                        {
                            // SpecialRule is comma-separated. Field 0 names the window, field 1 is
                            // the rule, field 2 is lDays and field 3 is DayFlag. Empty fields keep
                            // their 0 defaults.
                            HoursArr = dRowEvents[i]["SpecialRule"].ToString().Split(',');
                        }
                        // Reset for each event, so every event of a year request makes its own first
                        // acceptance and its own reload; day and month requests take every month start.
                        bDateAccepted = pMonthYearFlag < 2;
                        // A second pass happens only when an acceptance set bReload. Later
                        // acceptances leave bReload false, so one event runs at most two passes.
                        do
                        {
                            bReload = false;
                            // Example: dTithiDays of 2 gives 24. It is the mark passed to the
                            // first CalculateTransit call.
                            dTithiDeg = dTithiDays * 12;
                            // The rows are ordered by SRDays first, so runs of consecutive SrNo
                            // values show up next to each other. The loop stops early once bReload
                            // is set, and the do-while then selects again from the reloaded
                            // DTBinaryFile.
                            dRowTithi = DTBinaryFile.Select("Tithi=" + Convert.ToInt32(Math.Floor(dTithiDays)), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            for (jLen = 0; jLen < dRowTithi.Length && !bReload; jLen++)
                            {
                                dRule = 0;
                                lDays = 0;
                                DayFlag = 0;
                                // dYear, despite its name, holds the SrNo of the row just before
                                // the matched row. The day number taken from that row is where the
                                // transit search starts.
                                dYear = Convert.ToInt32(dRowTithi[jLen]["SrNo"]) - 1;
                                dRowDay = DTBinaryFile.Select("SrNo=" + dYear);
                                // If no row with that SrNo exists, for example when the match is
                                // the first loaded row, the match is skipped.
                                if ((dRowDay.Length > 0))
                                {
                                    dTempSSSNDays = Convert.ToDouble(dRowDay[0]["SRDays"]);
                                    // StDate now holds the day of the preceding row's SRDays.
                                    StDate.NumToDateType(dTempSSSNDays);
                                    multipledays = 0;
                                    iNext = 0;
                                    // Walks forward over matches whose SrNo values follow on one
                                    // by one. Example: matches with SrNo 41, 42 and 45 give dYear
                                    // 40. 41 and 42 fit, 45 breaks the run, and multipledays ends
                                    // on the index of 42. The first step always fits, so
                                    // multipledays is never below jLen.
                                    for (j = jLen; j < dRowTithi.Length; j++)
                                    {
                                        iNext += 1;
                                        if (Convert.ToInt32(dRowTithi[j]["SrNo"]) != (dYear + iNext))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            multipledays = j;
                                        }
                                    }
                                    // jLen jumps to the last row of the run, so the for loop's
                                    // jLen++ resumes after the whole run. Each run is handled
                                    // once.
                                    dYear = Convert.ToInt32(dRowTithi[multipledays]["SrNo"]);
                                    jLen = multipledays;
                                    dRowDay = DTBinaryFile.Select("SrNo=" + dYear);
                                    if ((dRowDay.Length > 0))
                                    {
                                        dTResTime = Convert.ToDouble(dRowDay[0]["SRDays"]);
                                        // The search starts from noon of the preceding row's day.
                                        dDayNumTime = ast.Days(StDate, tNoon);
                                        // dTempSSSNDays is used below as the start of the span. It
                                        // is the CalculateTransit result for dTithiDeg, and StDate
                                        // is moved to that day.
                                        dTempSSSNDays = CalculateTransit(dDayNumTime, dTithiDeg, 3, 1);
                                        StDate.NumToDateType(dTempSSSNDays);
                                        // The span end is looked up from the start with the mark
                                        // 12 higher, 36 here. Only the window moves in the loop
                                        // below, and these two values stay fixed.
                                        dTResTime = CalculateTransit(dTempSSSNDays, (dTithiDeg + 12), 3, 1);
                                        // Builds the window [dSnDayNumTime, dSnDayNumTimeE] for
                                        // StDate and compares it with the span. There are three
                                        // outcomes. A span that starts before the window and ends
                                        // before it decides the day straight away. A span that
                                        // starts before the window and ends after it goes through
                                        // the rule. A span that starts and ends after the window
                                        // moves StDate one day on and tries again. Anything else
                                        // leaves the loop for the check after it.
                                        while ((true))
                                        {
                                            if ((HoursArr.Length > 0) && (HoursArr[0] != ""))
                                            {
                                                scanDaySunRise = ast.SunRise(ast.Days(StDate, tNoon));
                                                // Values for the current day (Bef) and the next day
                                                // (1) are computed in every pass, whichever key is
                                                // used.
                                                dSr3daysBef = scanDaySunRise;
                                                // The next sunrise is looked up from scanDaySunRise plus 1.5,
                                                // and the next sunset from dSSTime plus 1.
                                                dSr3daysBef1 = ast.SunRise(scanDaySunRise + 1.5);
                                                dSSTime = ast.SunSet(ast.Days(StDate, tNoon));
                                                dSs3daysBef = dSSTime;
                                                dSs3daysBef1 = ast.SunSet(dSSTime + 1);
                                                // Daytime length is divided into 15 parts and scaled
                                                // by 1/24 to a fraction of a day. Example: if
                                                // TimeNum gives 6 at sunrise and 18 at sunset, then
                                                // (18 - 6) / 15 / 24 = 0.0333.
                                                dSr5daysBef = ((ast.TimeNum(dSs3daysBef) - ast.TimeNum(dSr3daysBef)) / 15) / 24;
                                                // Night length, from sunset to the following
                                                // sunrise, uses the same split. The + 24 handles the
                                                // step past midnight: with 18 and 6, (6 - 18 + 24) /
                                                // 15 / 24 = 0.0333.
                                                dSs5daysBef = ((ast.TimeNum(dSr3daysBef) - ast.TimeNum(dSs3daysBef) + 24) / 15) / 24;
                                                dSr5daysAft = ((ast.TimeNum(dSs3daysBef1) - ast.TimeNum(dSr3daysBef1)) / 15) / 24;
                                                dSs5daysAft = ((ast.TimeNum(dSr3daysBef1) - ast.TimeNum(dSs3daysBef1) + 24) / 15) / 24;
                                                // Sunrise is the default window start. The SR key
                                                // keeps it and only sets the end to the next
                                                // sunrise.
                                                dSnDayNumTime = scanDaySunRise;
                                                if ((HoursArr[0] == "SR"))
                                                {
                                                    dSnDayNumTimeE = ast.SunRise(dSnDayNumTime + 1.5);
                                                }
                                                else if ((HoursArr[0] == "SS"))
                                                {
                                                    // SS runs from this sunset to the next one.
                                                    dSnDayNumTime = dSs3daysBef;
                                                    dSnDayNumTimeE = ast.SunSet(dSnDayNumTime + 1);
                                                }
                                                else if ((HoursArr[0] == "N"))
                                                {
                                                    // Removes the hours NumToHours reads from scanDaySunRise and
                                                    // adds half a day. N therefore starts half a day
                                                    // past the point where that hour count is zero, and
                                                    // the window lasts exactly one day.
                                                    dSnDayNumTime = (scanDaySunRise + 0.5 - tNoon.NumToHours(scanDaySunRise) / 24);
                                                    dSnDayNumTimeE = (dSnDayNumTime + 1);
                                                }
                                                else if ((HoursArr[0] == "Mid"))
                                                {
                                                    // Same as N but a full day past that point.
                                                    dSnDayNumTime = (scanDaySunRise + 1 - tNoon.NumToHours(scanDaySunRise) / 24);
                                                    dSnDayNumTimeE = (dSnDayNumTime + 1);
                                                }
                                                else if ((HoursArr[0] == "MR"))
                                                {
                                                    // MR runs from moonrise on StDate to moonrise on the
                                                    // following day. CurrEnd is overwritten here to name
                                                    // that following day.
                                                    tRiseE = ast.MoonRise(StDate);
                                                    dSnDayNumTime = ast.Days(StDate, tRiseE);
                                                    CurrEnd.NumToDateType((dSnDayNumTime + 1));
                                                    tRiseE = ast.MoonRise(CurrEnd);
                                                    dSnDayNumTimeE = ast.Days(CurrEnd, tRiseE);
                                                }
                                                else if ((HoursArr[0] == "MS"))
                                                {
                                                    tRiseE = ast.MoonSet(StDate);
                                                    dSnDayNumTime = ast.Days(StDate, tRiseE);
                                                    CurrEnd.NumToDateType((dSnDayNumTime + 1));
                                                    tRiseE = ast.MoonSet(CurrEnd);
                                                    dSnDayNumTimeE = ast.Days(CurrEnd, tRiseE);
                                                }
                                                else if ((HoursArr[0] == "D1"))
                                                {
                                                    // D1 to D5 start 3, 6, 9, 12 or 15 day parts after
                                                    // sunrise and end 0, 3, 6, 9 or 12 parts after the
                                                    // next sunrise. Example with a part of 0.0333: D2
                                                    // starts 0.2 days after sunrise.
                                                    dSnDayNumTime = (dSr3daysBef + (3 * dSr5daysBef));
                                                    dSnDayNumTimeE = dSr3daysBef1;
                                                }
                                                else if ((HoursArr[0] == "D2"))
                                                {
                                                    dSnDayNumTime = (dSr3daysBef + (6 * dSr5daysBef));
                                                    dSnDayNumTimeE = (dSr3daysBef1 + (3 * dSr5daysAft));
                                                }
                                                else if ((HoursArr[0] == "D3"))
                                                {
                                                    dSnDayNumTime = (dSr3daysBef + (9 * dSr5daysBef));
                                                    dSnDayNumTimeE = (dSr3daysBef1 + (6 * dSr5daysAft));
                                                }
                                                else if ((HoursArr[0] == "D4"))
                                                {
                                                    dSnDayNumTime = (dSr3daysBef + (12 * dSr5daysBef));
                                                    dSnDayNumTimeE = (dSr3daysBef1 + (9 * dSr5daysAft));
                                                }
                                                else if ((HoursArr[0] == "D5"))
                                                {
                                                    dSnDayNumTime = (dSr3daysBef + (15 * dSr5daysBef));
                                                    dSnDayNumTimeE = (dSr3daysBef1 + (12 * dSr5daysAft));
                                                }
                                                else if ((HoursArr[0] == "N1"))
                                                {
                                                    // N1 to N5 follow the same pattern as D1 to D5, but
                                                    // count night parts from sunset.
                                                    dSnDayNumTime = (dSs3daysBef + (3 * dSs5daysBef));
                                                    dSnDayNumTimeE = dSs3daysBef1;
                                                }
                                                else if ((HoursArr[0] == "N2"))
                                                {
                                                    dSnDayNumTime = (dSs3daysBef + (6 * dSs5daysBef));
                                                    dSnDayNumTimeE = (dSs3daysBef1 + (3 * dSs5daysAft));
                                                }
                                                else if ((HoursArr[0] == "N3"))
                                                {
                                                    dSnDayNumTime = (dSs3daysBef + (9 * dSs5daysBef));
                                                    dSnDayNumTimeE = (dSs3daysBef1 + (6 * dSs5daysAft));
                                                }
                                                else if ((HoursArr[0] == "N4"))
                                                {
                                                    dSnDayNumTime = (dSs3daysBef + (12 * dSs5daysBef));
                                                    dSnDayNumTimeE = (dSs3daysBef1 + (9 * dSs5daysAft));
                                                }
                                                else if ((HoursArr[0] == "N5"))
                                                {
                                                    dSnDayNumTime = (dSs3daysBef + (15 * dSs5daysBef));
                                                    dSnDayNumTimeE = (dSs3daysBef1 + (12 * dSs5daysAft));
                                                }
                                                else if ((HoursArr[0] == "N Mu"))
                                                {
                                                    // N Mu runs from 8 day parts after sunrise to 7
                                                    // parts after the next sunrise. Mid Mu does the same
                                                    // with night parts from sunset.
                                                    dSnDayNumTime = (dSr3daysBef + (8 * dSr5daysBef));
                                                    dSnDayNumTimeE = (dSr3daysBef1 + (7 * dSr5daysAft));
                                                }
                                                else if ((HoursArr[0] == "Mid Mu"))
                                                {
                                                    dSnDayNumTime = (dSs3daysBef + (8 * dSs5daysBef));
                                                    dSnDayNumTimeE = (dSs3daysBef1 + (7 * dSs5daysAft));
                                                }
                                                else if (HoursArr[0].Contains('+'))
                                                {
                                                    if (!((HoursArr[0]).EndsWith("Mu")))
                                                    {
                                                        PartsArr = HoursArr[0].Split('+');
                                                        // Example: a number of 5 gives 5 * 0.4 = 2, so the
                                                        // window starts 2 / 24 of a day after scanDaySunRise and lasts
                                                        // one day.
                                                        dSnDayNumTime = (scanDaySunRise + Convert.ToDouble(Convert.ToDouble(PartsArr[1]) * 0.4) / 24);
                                                        dSnDayNumTimeE = (dSnDayNumTime + 1);
                                                    }
                                                    else if (((HoursArr[0]).StartsWith("SR+")))
                                                    {
                                                        // Example: SR+3 Mu splits into "3 Mu" and then "3".
                                                        // The window starts 3 day parts after sunrise and
                                                        // ends 3 parts after the next sunrise.
                                                        PartsArr = HoursArr[0].Split('+')[1].Split(' ');
                                                        dSnDayNumTime = (dSr3daysBef + (Convert.ToDouble(PartsArr[0]) * dSr5daysBef));
                                                        dSnDayNumTimeE = (dSr3daysBef1 + (Convert.ToDouble(PartsArr[0]) * dSr5daysAft));
                                                    }
                                                    else if (((HoursArr[0]).StartsWith("SS+")))
                                                    {
                                                        PartsArr = HoursArr[0].Split('+')[1].Split(' ');
                                                        dSnDayNumTime = (dSs3daysBef + (Convert.ToDouble(PartsArr[0]) * dSs5daysBef));
                                                        dSnDayNumTimeE = (dSs3daysBef1 + (Convert.ToDouble(PartsArr[0]) * dSs5daysAft));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no SpecialRule, the window runs from sunrise
                                                // to the next sunrise.
                                                dSnDayNumTime = ast.SunRise(ast.Days(StDate, tNoon));
                                                dSnDayNumTimeE = ast.SunRise(dSnDayNumTime + 1.5);
                                            }
                                            if (((HoursArr.Length >= 2)) && ((HoursArr[1] != "")))
                                            {
                                                // These fields are parsed again in every pass.
                                                // Convert.ToInt32 throws on text that is not a
                                                // number, and the catch at the end passes that on to
                                                // the caller.
                                                dRule = Convert.ToInt32(HoursArr[1]);
                                            }
                                            if (((HoursArr.Length >= 3)) && ((HoursArr[2] != "")))
                                            {
                                                lDays = Convert.ToInt32(HoursArr[2]);
                                            }
                                            if (((HoursArr.Length >= 4)) && ((HoursArr[3] != "")))
                                            {
                                                DayFlag = Convert.ToInt32(HoursArr[3]);
                                            }
                                            // The span started before the window opened and ended
                                            // before it closed. The day is StDate moved by
                                            // DayFlag, and the rule and lDays are ignored.
                                            if (dTempSSSNDays < dSnDayNumTime && dTResTime < dSnDayNumTimeE)
                                            {
                                                curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                curStdate = curStdate.AddDays(System.Convert.ToDouble(DayFlag));
                                                // StDate is refreshed from the shifted date, so the
                                                // later Days and Vaar values use the moved day.
                                                StDate.StrToDtType(curStdate.ToString("dd/MM/yyyy"));
                                                // Only days inside the accepted range, inclusive at
                                                // both ends, can add rows.
                                                if (dtendStdate.CompareTo(curStdate) <= 0 && dtefdDate.CompareTo(curStdate) >= 0)
                                                {
                                                    dDayNumTime = ast.Days(StDate, tNoon);
                                                    // The day number at noon is divided by 29.531,
                                                    // rounded by Convert.ToInt32, and has 9 + 17040
                                                    // added. Example: a day number of 29531 gives 1000 +
                                                    // 17049 = 18049.
                                                    nComp = Convert.ToInt32(dDayNumTime / 29.531) + 9 + 17040;
                                                    // In a year request, the first day whose
                                                    // Astronomy.Modulo(nComp, 12) is 0 is accepted. It becomes
                                                    // the new range start, and later days are then
                                                    // recorded only while that value is above 0.
                                                    if (((Convert.ToInt32(Astronomy.Modulo((nComp), 12))) == 0) & bDateAccepted == false)
                                                    {
                                                        bDateAccepted = true;
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        // The ranges are rebuilt around the accepted day by
                                                        // the same steps used at the start of the method.
                                                        // Later rows must fall within one month or one year
                                                        // of this day.
                                                        dtstdate = curStdate.AddDays(-2);
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        if ((pMonthYearFlag == 1))
                                                        {
                                                            curStdate = curStdate.AddMonths(1);
                                                        }
                                                        else if ((pMonthYearFlag == 2))
                                                        {
                                                            curStdate = curStdate.AddYears(1);
                                                        }
                                                        dtendDate = curStdate.AddDays(2);
                                                        dtendStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        if ((pMonthYearFlag == 1))
                                                        {
                                                            curStdate = curStdate.AddMonths(1);
                                                            curStdate = curStdate.AddDays(-1);
                                                        }
                                                        else if ((pMonthYearFlag == 2))
                                                        {
                                                            curStdate = curStdate.AddYears(1);
                                                            curStdate = curStdate.AddDays(-1);
                                                        }
                                                        dtefdDate = curStdate;
                                                        CurrEnd = new DtType();
                                                        CurrEnd.Day = dtendDate.Day;
                                                        CurrEnd.Month = dtendDate.Month;
                                                        CurrEnd.Year = dtendDate.Year;
                                                        // Call function of binary file reading to fill to some days
                                                        FillBinaryData(StDate, CurrEnd);
                                                        dRow = festivalTable.NewRow();
                                                        dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                        dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                        // The weekday is Astronomy.Modulo, with divisor 7, of
                                                        // the sunrise day number plus dZone / 360 minus 1,
                                                        // cast to int.
                                                        dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                        dRow["Day"] = StDate.Day; // Day
                                                        dRow["Month"] = StDate.Month; // Month
                                                        dRow["Year"] = StDate.Year; // Year
                                                        // FestName stores the Astronomy.Modulo(nComp, 12)
                                                        // value. The final loop returns it through
                                                        // strFestival.
                                                        dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                        // Rule stores the integer division nComp / 12.
                                                        // Example: 18049 / 12 = 1504.
                                                        dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                        // Every row gets the type 100. It comes back through
                                                        // strFestivalType.
                                                        dRow["Type"] = 100;
                                                        festivalTable.Rows.Add(dRow);
                                                        // Stops the for loop over this pass's Tithi rows, so
                                                        // the scan restarts on the reloaded data.
                                                        bReload = true;
                                                    }
                                                    else if (((bDateAccepted == true) & (Convert.ToInt32(Astronomy.Modulo((nComp), 12)) > 0 || pMonthYearFlag < 2)))
                                                    {
                                                        dRow = festivalTable.NewRow();
                                                        dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                        dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                        dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                        dRow["Day"] = (int)StDate.Day; // Day
                                                        dRow["Month"] = (int)StDate.Month; // Month
                                                        dRow["Year"] = (int)StDate.Year; // Year
                                                        dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                        dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                        dRow["Type"] = 100;
                                                        festivalTable.Rows.Add(dRow);
                                                    }
                                                }
                                                // The case is settled, whether or not the day lay
                                                // inside the range.
                                                break;
                                            }
                                            // The span starts before the window and ends after it.
                                            // The two gaps measure how far it reaches past each
                                            // edge, and the rule chooses between StDate (1) and
                                            // the next day (2).
                                            if (dTempSSSNDays < dSnDayNumTime && dTResTime > dSnDayNumTimeE)
                                            {
                                                // Example: a span start 0.3 days before the window
                                                // and an end 0.1 days after it give dStartGap 0.3
                                                // and dEndGap 0.1.
                                                dStartGap = dSnDayNumTime - dTempSSSNDays;
                                                dEndGap = dTResTime - dSnDayNumTimeE;
                                                // With no rule given, the span's first day is taken.
                                                if (dRule == 0)
                                                {
                                                    dRule = 1;
                                                }
                                                if (dRule > 2)
                                                {
                                                    // Rule 3 takes the first day when more of the span
                                                    // lies before the window, and otherwise the next
                                                    // day. With the gaps 0.3 and 0.1 it picks day 1. On
                                                    // equal gaps it picks day 2.
                                                    if (dRule == 3)
                                                    {
                                                        if (dStartGap > dEndGap)
                                                        {
                                                            dRule = 1;
                                                        }
                                                        else
                                                        {
                                                            dRule = 2;
                                                        }
                                                    }
                                                    else if (dRule == 4)
                                                    {
                                                        if (dStartGap < dEndGap)
                                                        {
                                                            dRule = 2;
                                                        }
                                                        else
                                                        {
                                                            dRule = 1;
                                                        }
                                                    }
                                                    else if (dRule == 5)
                                                    {
                                                        bool nRule;
                                                        if (HoursArr[0] == "D1" || HoursArr[0] == "D2" || HoursArr[0] == "D3" || HoursArr[0] == "D4" || HoursArr[0] == "D5")
                                                        {
                                                            nRule = (dSnDayNumTime - 3 * dSr5daysBef > dTempSSSNDays && dSnDayNumTimeE + 3 * dSr5daysAft > dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 1;
                                                            }
                                                            else
                                                            {
                                                                dRule = 2;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "N1" || HoursArr[0] == "N2" || HoursArr[0] == "N3" || HoursArr[0] == "N4" || HoursArr[0] == "N5")
                                                        {
                                                            nRule = (dSnDayNumTime - 3 * dSs5daysBef > dTempSSSNDays && dSnDayNumTimeE + 3 * dSs5daysAft > dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 1;
                                                            }
                                                            else
                                                            {
                                                                dRule = 2;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "N Mu" || HoursArr[0].StartsWith("SR+"))
                                                        {
                                                            nRule = (dSnDayNumTime - (dSr5daysBef) > dTempSSSNDays && dSnDayNumTimeE + (dSr5daysAft) > dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 1;
                                                            }
                                                            else
                                                            {
                                                                dRule = 2;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "Mid Mu" || HoursArr[0].StartsWith("SS+"))
                                                        {
                                                            nRule = (dSnDayNumTime - (dSs5daysBef) > dTempSSSNDays && dSnDayNumTimeE + (dSs5daysAft) > dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 1;
                                                            }
                                                            else
                                                            {
                                                                dRule = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (dRule == 6)
                                                    {
                                                        bool nRule;
                                                        if (HoursArr[0] == "D1" || HoursArr[0] == "D2" || HoursArr[0] == "D3" || HoursArr[0] == "D4" || HoursArr[0] == "D5")
                                                        {
                                                            nRule = (dSnDayNumTime - 3 * dSr5daysBef < dTempSSSNDays && dSnDayNumTimeE + 3 * dSr5daysAft < dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 2;
                                                            }
                                                            else
                                                            {
                                                                dRule = 1;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "N1" || HoursArr[0] == "N2" || HoursArr[0] == "N3" || HoursArr[0] == "N4" || HoursArr[0] == "N5")
                                                        {
                                                            nRule = (dSnDayNumTime - 3 * dSs5daysBef < dTempSSSNDays && dSnDayNumTimeE + 3 * dSs5daysAft < dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 2;
                                                            }
                                                            else
                                                            {
                                                                dRule = 1;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "N Mu" || HoursArr[0].StartsWith("SR+"))
                                                        {
                                                            nRule = (dSnDayNumTime - (dSr5daysBef) < dTempSSSNDays && dSnDayNumTimeE + (dSr5daysAft) < dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 2;
                                                            }
                                                            else
                                                            {
                                                                dRule = 1;
                                                            }
                                                        }
                                                        else if (HoursArr[0] == "Mid Mu" || HoursArr[0].StartsWith("SS+"))
                                                        {
                                                            nRule = (dSnDayNumTime - (dSs5daysBef) < dTempSSSNDays && dSnDayNumTimeE + (dSs5daysAft) < dTResTime);
                                                            if (nRule)
                                                            {
                                                                dRule = 2;
                                                            }
                                                            else
                                                            {
                                                                dRule = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The chosen day is StDate plus (dRule - 1) plus
                                                // DayFlag. Example: rule 2 with DayFlag 0 gives the
                                                // day after StDate.
                                                curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                curStdate = curStdate.AddDays(dRule - 1);
                                                curStdate = curStdate.AddDays(System.Convert.ToDouble(DayFlag));
                                                StDate.StrToDtType(curStdate.ToString("dd/MM/yyyy"));
                                                // The range check, the acceptance test and the row
                                                // contents match the first case exactly.
                                                if (dtendStdate.CompareTo(curStdate) <= 0 && dtefdDate.CompareTo(curStdate) >= 0)
                                                {
                                                    dDayNumTime = ast.Days(StDate, tNoon);
                                                    nComp = Convert.ToInt32(dDayNumTime / 29.531) + 9 + 17040;
                                                    if ((Convert.ToInt32(Astronomy.Modulo((nComp), 12))) == 0 && bDateAccepted == false)
                                                    {
                                                        bDateAccepted = true;
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        dtstdate = curStdate.AddDays(-2);
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        if ((pMonthYearFlag == 1))
                                                        {
                                                            curStdate = curStdate.AddMonths(1);
                                                        }
                                                        else if ((pMonthYearFlag == 2))
                                                        {
                                                            curStdate = curStdate.AddYears(1);
                                                        }
                                                        dtendDate = curStdate.AddDays(2);
                                                        dtendStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                        if ((pMonthYearFlag == 1))
                                                        {
                                                            curStdate = curStdate.AddMonths(1);
                                                            curStdate = curStdate.AddDays(-1);
                                                        }
                                                        else if ((pMonthYearFlag == 2))
                                                        {
                                                            curStdate = curStdate.AddYears(1);
                                                            curStdate = curStdate.AddDays(-1);
                                                        }
                                                        dtefdDate = curStdate;
                                                        CurrEnd = new DtType();
                                                        CurrEnd.Day = dtendDate.Day;
                                                        CurrEnd.Month = dtendDate.Month;
                                                        CurrEnd.Year = dtendDate.Year;
                                                        // Call function of binary file reading to fill to some days
                                                        FillBinaryData(StDate, CurrEnd);
                                                        dRow = festivalTable.NewRow();
                                                        dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                        dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                        dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                        dRow["Day"] = StDate.Day; // Day
                                                        dRow["Month"] = StDate.Month; // Month
                                                        dRow["Year"] = StDate.Year; // Year
                                                        dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                        dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                        dRow["Type"] = 100;
                                                        festivalTable.Rows.Add(dRow);
                                                        bReload = true;
                                                    }
                                                    else if (((bDateAccepted == true)) & (Convert.ToInt32(Astronomy.Modulo((nComp), 12)) > 0 || pMonthYearFlag < 2))
                                                    {
                                                        dRow = festivalTable.NewRow();
                                                        dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                        dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                        dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                        dRow["Day"] = (int)StDate.Day; // Day
                                                        dRow["Month"] = (int)StDate.Month; // Month
                                                        dRow["Year"] = (int)StDate.Year; // Year
                                                        dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                        dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                        dRow["Type"] = 100;
                                                        festivalTable.Rows.Add(dRow);
                                                    }
                                                }
                                                // Leaves the window loop once the rule has placed
                                                // the day.
                                                break;
                                            }
                                            // Only a span that both starts and ends after the
                                            // window carries on. Every other arrangement leaves
                                            // the loop and goes to the check below.
                                            if (!(dTempSSSNDays > dSnDayNumTime && dTResTime > dSnDayNumTimeE))
                                            {
                                                break;
                                            }
                                            // The window moves on one calendar day while the span
                                            // stays fixed. This repeats until the window reaches
                                            // the span.
                                            curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                            curStdate = curStdate.AddDays(1);
                                            StDate.StrToDtType(curStdate.ToString("dd/MM/yyyy"));
                                        }
                                        // The span lies fully inside the window. The day is StDate
                                        // plus (lDays - 1) plus DayFlag, and lDays of 0 counts as
                                        // 1, which means StDate itself.
                                        if (dTempSSSNDays > dSnDayNumTime && dTResTime < dSnDayNumTimeE)
                                        {
                                            if (lDays == 0)
                                            {
                                                lDays = 1;
                                            }
                                            curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                            curStdate = curStdate.AddDays(lDays - 1);
                                            curStdate = curStdate.AddDays(System.Convert.ToDouble(DayFlag));
                                            StDate.StrToDtType(curStdate.ToString("dd/MM/yyyy"));
                                            // The range check and recording are the same as in the
                                            // two cases inside the loop.
                                            if (dtendStdate.CompareTo(curStdate) <= 0 && dtefdDate.CompareTo(curStdate) >= 0)
                                            {
                                                dDayNumTime = ast.Days(StDate, tNoon);
                                                nComp = Convert.ToInt32(dDayNumTime / 29.531) + 9 + 17040;
                                                if ((Convert.ToInt32(Astronomy.Modulo((nComp), 12))) == 0 && bDateAccepted == false)
                                                {
                                                    bDateAccepted = true;
                                                    curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                    dtstdate = curStdate.AddDays(-2);
                                                    curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                    if ((pMonthYearFlag == 1))
                                                    {
                                                        curStdate = curStdate.AddMonths(1);
                                                    }
                                                    else if ((pMonthYearFlag == 2))
                                                    {
                                                        curStdate = curStdate.AddYears(1);
                                                    }
                                                    dtendDate = curStdate.AddDays(2);
                                                    dtendStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                    curStdate = new DateTime(StDate.Year, StDate.Month, StDate.Day);
                                                    if ((pMonthYearFlag == 1))
                                                    {
                                                        curStdate = curStdate.AddMonths(1);
                                                        curStdate = curStdate.AddDays(-1);
                                                    }
                                                    else if ((pMonthYearFlag == 2))
                                                    {
                                                        curStdate = curStdate.AddYears(1);
                                                        curStdate = curStdate.AddDays(-1);
                                                    }
                                                    dtefdDate = curStdate;
                                                    CurrEnd = new DtType();
                                                    CurrEnd.Day = dtendDate.Day;
                                                    CurrEnd.Month = dtendDate.Month;
                                                    CurrEnd.Year = dtendDate.Year;
                                                    // Call function of binary file reading to fill to some days
                                                    FillBinaryData(StDate, CurrEnd);
                                                    dRow = festivalTable.NewRow();
                                                    dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                    dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                    dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                    dRow["Day"] = StDate.Day; // Day
                                                    dRow["Month"] = StDate.Month; // Month
                                                    dRow["Year"] = StDate.Year; // Year
                                                    dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                    dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                    dRow["Type"] = 100;
                                                    festivalTable.Rows.Add(dRow);
                                                    bReload = true;
                                                }
                                                else if (((bDateAccepted == true)) & (Convert.ToInt32(Astronomy.Modulo((nComp), 12)) > 0 || pMonthYearFlag < 2))
                                                {
                                                    dRow = festivalTable.NewRow();
                                                    dRow["GroupID"] = dRowEvents[i].ItemArray[0];
                                                    dRow["GroupName"] = dRowEvents[i].ItemArray[2].ToString();
                                                    dRow["Vaar"] = (int)Astronomy.Modulo((ast.SunRise(ast.Days(StDate, tNoon)) + (GlobalFunction.ActiveSet.dZone / 360.0) - 1), 7);
                                                    dRow["Day"] = (int)StDate.Day; // Day
                                                    dRow["Month"] = (int)StDate.Month; // Month
                                                    dRow["Year"] = (int)StDate.Year; // Year
                                                    dRow["FestName"] = Astronomy.Modulo((nComp), 12);
                                                    dRow["Rule"] = (Convert.ToInt32(nComp / 12));
                                                    dRow["Type"] = 100;
                                                    festivalTable.Rows.Add(dRow);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        while (bReload);
                        // Called only for events whose Place triggered findCoordConstants, after
                        // all of that event's rows are made.
                        if (!string.IsNullOrEmpty(dRowEvents[i]["Place"].ToString()))
                        {
                            RestoreLocation();
                        }
                    }
                }

                // Called with the requested year once the scan is complete.
                GlobalFunction.CalcMonthDays(piday.Year);
                string FestivalName = string.Empty;
                // Only rows from the year before the requested one onward are kept. They are
                // sorted by year, month and day, so the output keys follow date order.
                DataRow[] relFests = festivalTable.Select("Year>=" + (piday.Year - 1), "Year ASC,Month ASC,Day ASC");
                string strstDate;
                for (int g = 0; g < relFests.Length; g++)
                {
                    FestivalName = relFests[g]["FestName"].ToString();
                    // Formats the date as two-digit day and month and a four-digit year separated
                    // by slashes. Day 5 of month 3 becomes 05/03/ followed by the year.
                    strstDate = string.Format("{0:D2}/{1:D2}/{2:D4}", System.Convert.ToInt32(relFests[g]["Day"]), System.Convert.ToInt32(relFests[g]["Month"]), System.Convert.ToInt32(relFests[g]["Year"]));
                    // A row is dropped only when its FestName and its date both already appear
                    // among the values, not necessarily in the same entry. A known name on a new
                    // date is still added.
                    if (!(strFestival.ContainsValue(FestivalName)) || !(strDate.ContainsValue(strstDate)))
                    {
                        // All five tables get the same key in the same step, so an index reads one
                        // row across them.
                        strFestival.Add(EventCount, FestivalName);
                        strDate.Add(EventCount, strstDate);
                        strFestivalEventVal.Add(EventCount, relFests[g]["Rule"].ToString());
                        strFestivalType.Add(EventCount, relFests[g]["Type"].ToString());
                        strFestivalVaar.Add(EventCount, relFests[g]["Vaar"].ToString());
                        EventCount += 1;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return EventCount;
        }
    }
}
