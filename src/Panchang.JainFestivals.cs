/*
 * Turns one event definition into the civil dates it falls on within the year that starts on
 * piday, stores each date as text in a Hashtable under keys 0, 1, 2 and so on, and returns how
 * many it stored. eventCat chooses the method: a fixed month and day, a lunar month and tithi, a
 * tithi alone, a tithi tied to a weekday, a tithi moved to a weekday, a computed event moment, a
 * transit-degree search, a multi-day span, or every passage of one lunar-mansion value. The lunar
 * branches read runs of consecutive rows from DTBinaryFile to get a tithi's start and end as day
 * numbers. They then walk forward one civil day at a time, comparing that span with a daily window
 * built from sunrise, sunset, moon times or fifteenths of day and night. Each branch first reads
 * one EventMaster row, whose Place string goes to SetTemporaryLocation before the search and is followed by RestoreLocation
 * after it, and whose comma-separated SpecialRule chooses the window and the overlap, gap and
 * offset days.
 */
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.Web;
using System.Web.SessionState;
using System.Data.Sql;
using System.Linq;
namespace DallaRa
{
	public partial class Panchang
	{
        /// <summary>
        /// piday gives the first day of the one-year result range and the date checked against the
        /// TransitHeader bounds. eventVal packs two numbers as hundreds and units: month and day
        /// for cases 1 and 5, lunar month and tithi for the lunar cases. eventCat selects the
        /// switch branch and eventID selects the EventMaster row. strDate is created before
        /// anything else, so even the early returns hand back an empty table rather than null; the
        /// return value always equals the number of entries placed in it.
        /// </summary>
        public int PanchangFestivalWise_Jain(DtType piday, double eventVal, int eventCat, int eventID, string eventText, out Hashtable strDate)
        {
            Astronomy astro;
            double sunRiseDays;
            string sql;
            double startDays, endDays;
            strDate = new Hashtable();
            string dateText = string.Empty;
            // noon is built once from the text 12:00:00 and then paired with a date in every
            // astro.Days call, so each civil date is turned into a day number at its midday before
            // SunRise or SunSet is asked about it. Asking about the middle of the date rather than
            // its edge means the sunrise and sunset found belong to that calendar day and not to a
            // neighbour.
            TmType noon;
            noon = new TmType();
            TmType moonTime;
            moonTime = new TmType();
            noon.StrToTmType("12:00:00");
            // count is both the next Hashtable key and the return value; it grows by one only
            // right after each Add, so keys run densely from 0 and a duplicate key can never be
            // added.
            int count = 0;
            try
            {
                // sunRiseDays is the SunRise value for piday's noon. The two table bounds read
                // below are passed through SunRise as well, so both sides of each comparison are
                // measured in the same form.
                astro = new Astronomy();
                sunRiseDays = astro.SunRise(astro.Days(piday, noon));
                // TransitHeader's StartDate is a day number; after conversion through SunRise it
                // is the lower bound for piday. A piday whose sunrise value falls before it ends
                // the call at once with count 0 and an empty strDate, before any EventMaster or
                // DTBinaryFile access.
                sql = "Select StartDate from TransitHeader";
                startDays = Convert.ToDouble(DBModule.GetExecuteScalar(sql, "LeoMaster", true));
                startDays = astro.SunRise(startDays);
                if (sunRiseDays < startDays)
                {
                    return count;
                }
                // The same guard on the upper side: a piday whose sunrise value is later than the
                // converted EndDate also returns 0. Only piday itself is checked, so the one-year
                // range built below may reach past EndDate while the call still proceeds.
                sql = "Select EndDate from TransitHeader";
                endDays = Convert.ToDouble(DBModule.GetExecuteScalar(sql, "LeoMaster", true));
                endDays = astro.SunRise(endDays);
                if (sunRiseDays > endDays)
                {
                    return count;
                }
                // curDate is the moving day cursor used by every branch: lunar branches set it
                // from a day number with NumToDateType, step it forward with DateTime arithmetic,
                // and finally shift it by overlap, gap and offset days before formatting it.
                // periodStart and periodEnd feed FillBinaryData; rangeStart and rangeEnd decide
                // which results are kept.
                DtType curDate;
                curDate = new DtType();
                DateTime periodStart;
                periodStart = new DateTime();
                DateTime periodEnd;
                periodEnd = new DateTime();
                DateTime rangeStart;
                rangeStart = new DateTime();
                DateTime rangeEnd;
                rangeEnd = new DateTime();

                // Lmt is set to 12964 and Lmt1 to 2000 less, 10964, on the shared GlobalFunction
                // state before any branch runs; this method does not set them back before
                // returning.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                string header = eventGroupIds;
                DataRow[] tithiRows = null, srRows = null;
                int month, tithi;
                // All times below share one day-number scale: tithiStart and tithiEnd bound the
                // lunar day being placed, windowStart and windowEnd bound the daily window it is
                // tested against, sunRise and todaySunSet with their next-day twins frame the day,
                // and dayPart and nightPart are each one fifteenth of the day or night span.
                // startGap and endGap measure how far a tithi reaches beyond each end of a window.
                double dayPart, nextDayPart, sunSet, nightPart, nextNightPart, startGap, endGap, sunRise, nextSunRise, todaySunSet, nextSunSet, nextTithiStart, nextTithiEnd, windowStart, windowEnd, tithiEnd, tithiStart, moonDegree, nextMoonDegree;

                // Mansion values come from floor(degree × 3/40) + 1, which for degrees below 360
                // gives 1 to 27, so a byte holds them.
                byte nakshatra, nextNakshatra;
                string[] rule, ruleParts, placeParts;
                string placeSeparator;
                // overlapDay, gapDay and dayOffset mirror SpecialRule fields 1, 2 and 3: the first
                // chooses between two candidate days when a tithi covers a whole window, the
                // second picks the day when a tithi sits inside one window, and the third is added
                // to whatever day results. srNo and lastIndex track the DTBinaryFile rows of the
                // run being measured.
                int srNo, dayOffset, overlapDay, gapDay, shift, weekdayBase, lastIndex, savedAyanamsa;
                double transitDays, moonSetTime;
                char ayanamsaChar;
                double transitDegree;
                // lunations, lunarMonth and transitDegree are used only by case 7's estimate of
                // where the wanted month lies; monthlyFlag is set from MasikFestivalFlag and lets
                // a branch keep going after its first result.
                int lunations, lunarMonth, monthlyFlag;
                string query;
                DataTable eventTable;
                DataRow[] matches = null;
                int runLength;
                DtType baseDate;
                double transitTime;
                DateTime workDate;
                DtType otherDate;
                DayOfWeek weekday;
                DtType foundDate;
                double eventTime;
                // passCount, firstDate, lastDate and extraDays belong to case 8, which searches
                // twice and reconciles the two dates it finds.
                int passCount = 0;
                DateTime firstDate, lastDate;
                int extraDays = 0;
                double rangeEndDays, nextTransitTime;
                header.Split(new char[] { ',' });
                // Every local gets a value here so the C# definite-assignment rule holds where
                // values are read after loops and breaks, for example windowStart and windowEnd in
                // the gap tests that follow each day walk.
                month = 0;
                tithi = 0;
                dayPart = 0;
                nextDayPart = 0;
                sunSet = 0;
                nightPart = 0;
                nextNightPart = 0;
                startGap = 0;
                endGap = 0;
                sunRise = 0;
                nextSunRise = 0;
                todaySunSet = 0;
                nextSunSet = 0;
                nextTithiStart = 0;
                nextTithiEnd = 0;
                windowStart = 0;
                windowEnd = 0;
                tithiEnd = 0;
                tithiStart = 0;
                moonDegree = 0;
                nextMoonDegree = 0;
                nakshatra = 0;
                nextNakshatra = 0;
                rule = null;
                ruleParts = null;
                placeParts = null;
                // Place strings are split on the three-character separator *#*; fields 2, 3 and 4
                // of the split go to SetTemporaryLocation, so a Place value needs at least five fields, otherwise
                // the index access throws and the catch passes that on to the caller.
                placeSeparator = "*#*";
                srNo = 0;
                dayOffset = 0;
                overlapDay = 0;
                gapDay = 0;
                shift = 0;
                weekdayBase = 0;
                lastIndex = 0;
                savedAyanamsa = 0;
                transitDays = 0;
                moonSetTime = 0;
                // ayanamsaChar defaults to 'L'; only case 6 reads it, replacing it with
                // SpecialRule field 4 when that field is present and non-empty.
                ayanamsaChar = 'L';
                binaryRowIndex = 0;
                dateText = "";
                transitDegree = 0;
                lunations = 0;
                lunarMonth = 0;
                monthlyFlag = 0;
                query = "";
                eventTable = new DataTable();
                runLength = 0;
                baseDate = new DtType();
                baseDate.StrToDtType(piday.DateToStr());
                // eventVal packs two values: its hundreds become month and its remainder tithi, so
                // 1108 gives month 11 and tithi 8. In case 1 and case 5 the same split is read
                // again as civil month and day.
                month = Convert.ToInt32(Math.Floor(eventVal / 100));
                tithi = Convert.ToInt32((eventVal % 100));
                transitTime = 0;
                // curDate takes piday's day, month and year. The DateTime built from them below
                // throws for a combination the calendar rejects, and the catch passes that on.
                curDate.Day = piday.Day;
                curDate.Month = piday.Month;
                curDate.Year = piday.Year;
                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                // The search period runs from piday through the day before its anniversary:
                // AddYears(1), then AddDays(-1). A start on day 15 of a month ends on day 14 of
                // that month a year later. A start on day 29 of month 2 becomes day 28 after
                // AddYears, so the period ends on day 27.
                periodStart = workDate.AddDays(0);
                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                workDate = workDate.AddYears(1);
                periodEnd = workDate.AddDays(-1);
                // rangeStart and rangeEnd repeat the same computation. Every branch keeps a date
                // only when rangeStart <= date <= rangeEnd, both ends inclusive, compared with
                // CompareTo on midnight DateTime values.
                rangeStart = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                workDate = workDate.AddYears(1);
                workDate = workDate.AddDays(-1);
                rangeEnd = workDate;
                // curDate and otherDate are loaded with the period's first and last days so
                // FillBinaryData receives both ends. Afterwards each branch overwrites curDate,
                // and otherDate is reused as scratch for the moon-time lookups.
                curDate.Day = periodStart.Day;
                curDate.Month = periodStart.Month;
                curDate.Year = periodStart.Year;
                otherDate = new DtType();
                otherDate.Day = periodEnd.Day;
                otherDate.Month = periodEnd.Month;
                otherDate.Year = periodEnd.Year;
                // FillBinaryData runs only while FillSubEventFlag is false; when the flag is true,
                // whatever DTBinaryFile already holds is queried as it stands by all the lunar
                // branches below.
                if ((false == FillSubEventFlag))
                {
                    FillBinaryData(curDate, otherDate);
                }
                // Each case handles one eventCat value. A value outside 1 to 9 matches no case, so
                // the method returns 0 with an empty strDate.
                switch (eventCat)
                {
                    // Case 1 reads eventVal as month × 100 + day of the civil calendar: 815 gives
                    // month 8, day 15. The date is tried in piday's year first and then, if it
                    // falls outside the range, in the next year. Because the range spans one year
                    // starting at piday, a valid month and day lands in range in one of the two
                    // years. An impossible pair such as month 2, day 30 throws in the DateTime
                    // constructor, and the catch passes that on.
                    case 1:
                        curDate.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                        curDate.Day = Convert.ToInt32((eventVal % 100));
                        curDate.Year = piday.Year;
                        // workDate is the midnight DateTime of the candidate, so the inclusive
                        // range comparison is exact to the day. 29 February in a common year has
                        // no date, so that year's try stores nothing.
                        if (curDate.Month == 2 && curDate.Day == 29 && !DateTime.IsLeapYear(curDate.Year))
                        {
                            workDate = rangeStart.AddDays(-1);
                        }
                        else
                        {
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                        }
                        if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                        {
                            dateText = curDate.DateToStr();
                            strDate.Add(count, dateText);
                            count += 1;
                        }
                        else
                        {
                            // The candidate in piday's year fell before rangeStart, so the same
                            // month and day one year later is tried. That date is at most the day
                            // before piday's anniversary and therefore no later than rangeEnd.
                            curDate.Year = piday.Year + 1;
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                            {
                                dateText = curDate.DateToStr();
                                strDate.Add(count, dateText);
                                count += 1;
                            }
                        }
                        break;

                    // Case 2 places lunar-month festivals. Every run of consecutive DTBinaryFile
                    // rows with the wanted Mah and Tithi is located and its start and end day
                    // numbers are read. A day walk then picks the civil day whose window the tithi
                    // occupies, and named special rules can adjust the result. rule, placeParts
                    // and the three day counts are reset because these locals are shared by all
                    // cases.
                    case 2:
                        rule = new string[] { "" };
                        placeParts = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        // The EventMaster row for eventID supplies Place, SpecialRule,
                        // AdhikMahRule and MasikFestivalFlag. Rows[0] is read directly, so an
                        // eventID with no row throws and the catch passes that on.
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        // A non-empty Place is split and handed to SetTemporaryLocation before any sun or moon time
                        // is computed; the matching RestoreLocation call sits at the end of this case under
                        // the same test.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        // SpecialRule is split on commas. Field 0 names the window kind or special
                        // rule, and fields 1, 2 and 3 give overlapDay, gapDay and dayOffset.
                        // "SR,2,,1" gives window SR, overlapDay 2, no gapDay and dayOffset 1.
                        // Empty fields are skipped by the parsing inside the walk.
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // The Mah filter uses month - 1, so month 7 is searched as Mah=6. With
                        // AdhikMahRule equal to 1, a second Mah value is accepted too: month + 11
                        // for tithis below 16 and month + 12 otherwise. Month 7 with tithi 3
                        // accepts Mah 6 or 18; month 7 with tithi 20 accepts Mah 6 or 19.
                        if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                        {
                            if ((tithi < 16))
                            {
                                // Rows are sorted by SRDays first and then by Mah, Tithi and Vaar,
                                // so runs come out in time order whichever Mah value matched.
                                matches = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            }
                            else
                            {
                                // For tithis 16 and above the extra Mah value is month + 12, one
                                // more than for the first fifteen tithis.
                                matches = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            }
                        }
                        else
                        {
                            matches = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                        }
                        // A MasikFestivalFlag of 1 keeps the run loop going after the first
                        // result, so every matching run in DTBinaryFile yields a date. Otherwise
                        // the first run found ends the search.
                        if ((Convert.ToInt32(eventTable.Rows[0]["MasikFestivalFlag"]) == 1))
                        {
                            monthlyFlag = 1;
                        }
                        // With no matching rows nothing is added, but the RestoreLocation step at the end of
                        // the case still runs when a Place was set.
                        if (matches.Length > 0)
                        {
                            // i walks the sorted matches, but the run loop below moves it to the
                            // last row of each run, so each run is handled once.
                            for (int i = 0; i < matches.Length; i++)
                            {
                                overlapDay = 0;
                                gapDay = 0;
                                dayOffset = 0;
                                // The row before the first match supplies the start. For a first
                                // match with SrNo 41, row 40's SRDays becomes tithiStart. If no
                                // row with that number exists, the run is skipped without
                                // producing a date.
                                srNo = Convert.ToInt32(matches[i]["SrNo"]) - 1;
                                srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                if (srRows.Length > 0)
                                {
                                    tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                    // curDate starts on the civil day that contains tithiStart,
                                    // which is where the day walk begins.
                                    curDate.NumToDateType(tithiStart);
                                    lastIndex = 0;
                                    runLength = 0;
                                    // This loop extends the run while SrNo values rise by one from
                                    // srNo + 1. With matches 41, 42, 45 and srNo 40, rows 41 and
                                    // 42 join the run (lastIndex ends at 42's index) and 45 breaks
                                    // it. Setting i to lastIndex makes the outer for resume with
                                    // 45 as the first row of the next run. The first j always
                                    // joins, because matches[i] is srNo + 1 by construction.
                                    for (int j = i; j < matches.Length; j++)
                                    {
                                        runLength += 1;
                                        if ((Convert.ToInt32(matches[j]["SrNo"]) != srNo + runLength))
                                        {
                                            break;
                                        }
                                        lastIndex = j;
                                    }

                                    // The last row of the run supplies tithiEnd, so a tithi
                                    // recorded across several consecutive rows is treated as one
                                    // span, from the row before the first through the last.
                                    srNo = Convert.ToInt32(matches[lastIndex]["SrNo"]);
                                    i = lastIndex;
                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                    // If the end row cannot be found, the run produces nothing and
                                    // the outer loop moves on.
                                    if (srRows.Length > 0)
                                    {
                                        tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                        // dateFound records that the walk ended through one of its
                                        // two deciding branches. The gap branch after the loop
                                        // runs only while it is still false.
                                        bool dateFound = false;
                                        // Each pass examines the civil day in curDate: it builds
                                        // that day's sun times and window, then either decides,
                                        // advances one day, or stops. The walk advances only while
                                        // the tithi starts after windowStart and ends after
                                        // windowEnd, so it moves forward until a window start has
                                        // reached the tithi.
                                        while (true)
                                        {
                                            // scanDaySunRise is a class member, not a local, and is
                                            // overwritten here on every pass with the SunRise
                                            // value for curDate's noon; it is the default window
                                            // start.
                                            scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                                            sunRise = scanDaySunRise;
                                            // The next sunrise comes from asking SunRise about a
                                            // moment 1.5 days after today's sunrise, which falls
                                            // on the following day. nextSunSet is asked one day
                                            // after today's sunset in the same way.
                                            nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                            sunSet = astro.SunSet(astro.Days(curDate, noon));
                                            todaySunSet = sunSet;
                                            nextSunSet = astro.SunSet(sunSet + 1);
                                            // dayPart is one fifteenth of the daylight span on the
                                            // day-number scale: the TimeNum difference is divided
                                            // by 15 and then by 24. If TimeNum gives hours, as the
                                            // +24 wrap on the night spans suggests, sunrise 6 and
                                            // sunset 18 give 12/15/24 = 0.0333 day, 48 minutes.
                                            // Three parts, the step used by the D and N rules, are
                                            // one fifth of daylight.
                                            dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                            // nightPart wraps across midnight with +24: sunset 18
                                            // and sunrise 6 give (6 − 18 + 24)/15/24 = 0.0333 day.
                                            nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                            // The next-day pair repeats both formulas with the
                                            // following day's times, so windows that end tomorrow
                                            // are measured in tomorrow's own part lengths.
                                            nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                            nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                            windowStart = scanDaySunRise;
                                            // The named special rules listed here (Eka, Vid, PVid,
                                            // Holika, Nav, Dash, Janma, Krish, Rath, Vaman and the
                                            // S-rules) skip the generic window kinds. Janma,
                                            // Krish, Holika, Dash and Vaman get their own windows
                                            // below. The others, and an empty field 0, fall to the
                                            // final else and use sunrise to next sunrise. Any
                                            // other non-empty field 0 is read as one of the window
                                            // kinds that follow.
                                            if (rule.Length > 0 && rule[0] != "" && !(rule[0] == "Eka") && !(rule[0] == "Vid") && !(rule[0] == "PVid") && !(rule[0] == "Holika") && !(rule[0] == "Nav") && !(rule[0] == "Dash") && !(rule[0] == "Janma") && !(rule[0] == "Krish") && !(rule[0] == "Rath") && !(rule[0] == "Vaman") && !(rule[0] == "SDurga") && !(rule[0] == "SPuja") && !(rule[0] == "SAva") && !(rule[0] == "SBali") && !(rule[0] == "SVisar"))
                                            {
                                                // SR keeps sunrise as the start and ends at the next
                                                // sunrise, one civil day measured between sunrises.
                                                if ((rule[0] == "SR"))
                                                {
                                                    windowEnd = astro.SunRise(windowStart + 1.5);
                                                }
                                                else if ((rule[0] == "SS"))
                                                {
                                                    // SS measures the window from today's sunset to the
                                                    // next sunset.
                                                    windowStart = todaySunSet;
                                                    windowEnd = astro.SunSet(windowStart + 1);
                                                }
                                                else if ((rule[0] == "N"))
                                                {
                                                    // N starts at noon of the sunrise's day: subtracting
                                                    // NumToHours(scanDaySunRise)/24 steps back to the start of that
                                                    // day, and 0.5 adds half a day. If NumToHours gives
                                                    // 6 for a sunrise at day number 1000.25, the start
                                                    // is 1000.25 + 0.5 − 0.25 = 1000.5. The window lasts
                                                    // exactly one day.
                                                    windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                                    windowEnd = windowStart + 1;
                                                }
                                                else if ((rule[0] == "Mid"))
                                                {
                                                    // Mid uses the same base but adds 1 instead of 0.5,
                                                    // so it starts at the next midnight: 1000.25 + 1 −
                                                    // 0.25 = 1001.0 in the same example.
                                                    windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                                    windowEnd = windowStart + 1;
                                                }
                                                else if ((rule[0] == "MR"))
                                                {
                                                    // MR runs from curDate's moonrise to the moonrise of
                                                    // the day one day later. otherDate is set from
                                                    // windowStart + 1, so the second lookup is for the
                                                    // civil day after the first moonrise, and the window
                                                    // length follows the moon rather than a fixed day.
                                                    moonTime = astro.MoonRise(curDate);
                                                    windowStart = astro.Days(curDate, moonTime);
                                                    otherDate.NumToDateType(windowStart + 1);
                                                    moonTime = astro.MoonRise(otherDate);
                                                    windowEnd = astro.Days(otherDate, moonTime);
                                                }
                                                else if ((rule[0] == "MS"))
                                                {
                                                    // MS mirrors MR with moonset times from MoonSet on
                                                    // both days.
                                                    moonTime = astro.MoonSet(curDate);
                                                    windowStart = astro.Days(curDate, moonTime);
                                                    otherDate.NumToDateType(windowStart + 1);
                                                    moonTime = astro.MoonSet(otherDate);
                                                    windowEnd = astro.Days(otherDate, moonTime);
                                                }
                                                else if ((rule[0] == "D1"))
                                                {
                                                    // D1 to D5 start 3, 6, 9, 12 or 15 day parts after
                                                    // sunrise, the ends of the first to fifth fifths of
                                                    // daylight. Each ends on the next day three parts
                                                    // earlier, measured in that day's parts. With
                                                    // 0.0333-day parts, D1 runs from sunrise + 0.1 to
                                                    // the next sunrise.
                                                    windowStart = sunRise + 3 * dayPart;
                                                    windowEnd = nextSunRise;
                                                }
                                                else if ((rule[0] == "D2"))
                                                {
                                                    // D2 is the D1 pattern moved one fifth later on both
                                                    // ends: six parts after today's sunrise to three of
                                                    // the next day's parts after the next sunrise.
                                                    windowStart = sunRise + 6 * dayPart;
                                                    windowEnd = nextSunRise + 3 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D3"))
                                                {
                                                    // D3 runs from nine parts after sunrise, the end of
                                                    // the third fifth, to six parts after the next
                                                    // sunrise.
                                                    windowStart = sunRise + 9 * dayPart;
                                                    windowEnd = nextSunRise + 6 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D4"))
                                                {
                                                    // D4 runs from twelve parts after sunrise to nine
                                                    // parts after the next sunrise; Dash reuses this
                                                    // window.
                                                    windowStart = sunRise + 12 * dayPart;
                                                    windowEnd = nextSunRise + 9 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D5"))
                                                {
                                                    // D5 starts fifteen parts after sunrise, which
                                                    // equals sunset when the parts divide daylight
                                                    // exactly, and ends twelve parts into the next day.
                                                    windowStart = sunRise + 15 * dayPart;
                                                    windowEnd = nextSunRise + 12 * nextDayPart;
                                                }
                                                else if ((rule[0] == "N1"))
                                                {
                                                    // N1 to N5 apply the same pattern to the night: they
                                                    // start 3 to 15 night parts after today's sunset and
                                                    // end at the next sunset plus three parts fewer of
                                                    // the next night. N1 ends exactly at the next
                                                    // sunset.
                                                    windowStart = todaySunSet + 3 * nightPart;
                                                    windowEnd = nextSunSet;
                                                }
                                                else if ((rule[0] == "N2"))
                                                {
                                                    windowStart = todaySunSet + 6 * nightPart;
                                                    windowEnd = nextSunSet + 3 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N3"))
                                                {
                                                    windowStart = todaySunSet + 9 * nightPart;
                                                    windowEnd = nextSunSet + 6 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N4"))
                                                {
                                                    windowStart = todaySunSet + 12 * nightPart;
                                                    windowEnd = nextSunSet + 9 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N5"))
                                                {
                                                    windowStart = todaySunSet + 15 * nightPart;
                                                    windowEnd = nextSunSet + 12 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N Mu"))
                                                {
                                                    // N Mu starts 8 day parts after sunrise and ends 7
                                                    // parts after the next sunrise. With 0.0333-day
                                                    // parts that is sunrise + 0.2667 to next sunrise +
                                                    // 0.2333.
                                                    windowStart = sunRise + 8 * dayPart;
                                                    windowEnd = nextSunRise + 7 * nextDayPart;
                                                }
                                                else if ((rule[0] == "Mid Mu"))
                                                {
                                                    // Mid Mu applies the same 8-and-7 pattern to night
                                                    // parts counted from sunset.
                                                    windowStart = todaySunSet + 8 * nightPart;
                                                    windowEnd = nextSunSet + 7 * nextNightPart;
                                                }
                                                else if (rule[0].Contains('+'))
                                                {
                                                    // A field 0 with a plus sign and no trailing Mu adds
                                                    // ruleParts[1] × 0.4 hours to sunrise. "SR+10" gives
                                                    // 10 × 0.4 = 4 hours, and 4/24 = 0.1667 day after
                                                    // scanDaySunRise; the window then lasts one day. Only the
                                                    // number after the plus is read, so the text before
                                                    // it does not move the start.
                                                    if (!rule[0].EndsWith("Mu"))
                                                    {
                                                        ruleParts = rule[0].Split('+');
                                                        windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                                        windowEnd = windowStart + 1;
                                                    }
                                                    else if ((rule[0].StartsWith("SR+")))
                                                    {
                                                        // "SR+4 Mu" is split on the plus and then on the
                                                        // space, leaving "4". The window starts 4 day parts
                                                        // after sunrise and ends 4 of the next day's parts
                                                        // after the next sunrise, so the number may be
                                                        // fractional, such as 2.5.
                                                        ruleParts = rule[0].Split('+');
                                                        ruleParts = ruleParts[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                                    }
                                                    else if ((rule[0].StartsWith("SS+")))
                                                    {
                                                        // "SS+3 Mu" gives the night version: 3 night parts
                                                        // after today's sunset to 3 of the next night's
                                                        // parts after the next sunset.
                                                        ruleParts = rule[0].Split('+');
                                                        ruleParts = ruleParts[1].Split(' ');
                                                        windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                                    }
                                                }
                                            }
                                            else if ((rule[0] == "Janma"))
                                            {
                                                // Janma takes the Mid window, from the midnight
                                                // after the sunrise's day to the following midnight.
                                                windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                                windowEnd = windowStart + 1;
                                            }
                                            else if ((rule[0] == "Krish"))
                                            {
                                                // Krish uses the same midnight-to-midnight window as
                                                // Janma.
                                                windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                                windowEnd = windowStart + 1;
                                            }
                                            else if ((rule[0] == "Holika"))
                                            {
                                                // Holika takes the N1 window: three night parts
                                                // after sunset to the next sunset.
                                                windowStart = todaySunSet + 3 * nightPart;
                                                windowEnd = nextSunSet;
                                            }
                                            else if ((rule[0] == "Dash"))
                                            {
                                                // Dash takes the D4 window, twelve day parts after
                                                // sunrise to nine parts into the next day.
                                                windowStart = sunRise + 12 * dayPart;
                                                windowEnd = nextSunRise + 9 * nextDayPart;
                                            }
                                            else if ((rule[0] == "Vaman"))
                                            {
                                                // Vaman takes the D3 window, nine day parts after
                                                // sunrise to six parts into the next day.
                                                windowStart = sunRise + 9 * dayPart;
                                                windowEnd = nextSunRise + 6 * nextDayPart;
                                            }
                                            else
                                            {
                                                // Rules without a window of their own, and events
                                                // with no SpecialRule, test the tithi against
                                                // sunrise to next sunrise.
                                                windowStart = scanDaySunRise;
                                                windowEnd = astro.SunRise(windowStart + 1.5);
                                            }
                                            // Fields 1 to 3 are parsed on every pass from the same
                                            // array, so they hold the same numbers each time.
                                            // Empty or missing fields keep the zeros set at the
                                            // top of the run. A non-numeric field makes
                                            // Convert.ToInt32 throw, and the catch passes that
                                            // on.
                                            if (rule.Length >= 2 && rule[1] != "")
                                            {
                                                overlapDay = Convert.ToInt32(rule[1]);
                                            }
                                            if (rule.Length >= 3 && rule[2] != "")
                                            {
                                                gapDay = Convert.ToInt32(rule[2]);
                                            }
                                            if (rule.Length >= 4 && rule[3] != "")
                                            {
                                                dayOffset = Convert.ToInt32(rule[3]);
                                            }
                                            // The tithi began before the window opened and ends
                                            // before it closes, so it is current at the window
                                            // start and this civil day is the answer. With sunrise
                                            // at .25 each day, take tithiStart 100.30 and tithiEnd
                                            // 101.40. On day 100 the window 100.25–101.25 opens
                                            // before the tithi, so the walk moves on. On day 101
                                            // the window 101.25–102.25 opens inside the tithi and
                                            // outlasts it, so day 101 is chosen and then moved by
                                            // dayOffset.
                                            if (tithiStart < windowStart && tithiEnd < windowEnd)
                                            {
                                                // Holika looks up the following tithi (tithi + 1)
                                                // with the same Mah filter as the main query and
                                                // measures its run. One day is added when the
                                                // current tithi ends more than 0.4375 day (10.5
                                                // hours) after the next sunrise and the following
                                                // tithi lasts longer than the current one.
                                                if (rule[0] == "Holika")
                                                {
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi + 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    // The first run of tithi + 1 in SRDays order is
                                                    // used. Its start comes from the row before its
                                                    // first match, and the k loop below stretches it
                                                    // over consecutive SrNo values as the main run loop
                                                    // does.
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // k starts at 0 and compares against srNo + 1 + k,
                                                        // where srNo is the row before the first match, so
                                                        // matches 61, 62, 64 stop after 62.
                                                        lastIndex = 0;
                                                        for (int k = 0; k < tithiRows.Length; k++)
                                                        {
                                                            if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                                            {
                                                                break;
                                                            }
                                                            lastIndex = k;
                                                        }

                                                        srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // The reference point is SunRise asked about 1.5
                                                        // days past today's sunrise, which is the next
                                                        // sunrise used in the walk, plus 0.4375 day. Both
                                                        // this test and the length comparison must hold for
                                                        // the extra day.
                                                        if (tithiEnd > astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5) + 0.4375 && nextTithiEnd - nextTithiStart > tithiEnd - tithiStart)
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == "Vaman")
                                                {
                                                    // Vaman looks up the previous tithi (tithi − 1) and
                                                    // stores its start in nextTithiStart. With
                                                    // AdhikMahRule set, the choice between month + 11
                                                    // and month + 12 depends on tithi − 1 being below
                                                    // 16.
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi - 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // The crossing search starts from the sunrise three
                                                        // days before curDate, so a crossing shortly before
                                                        // the tithi is still found.
                                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                        workDate = workDate.AddDays(-3);
                                                        DtType shiftedDate = new DtType();
                                                        shiftedDate.Day = workDate.Day;
                                                        shiftedDate.Month = workDate.Month;
                                                        shiftedDate.Year = workDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(shiftedDate, noon));
                                                        // Value 22 is turned back into a degree as Modulo(22,
                                                        // 27) × 40/3; for an Modulo result of 22 that is
                                                        // 293.33. By the floor(d × 3/40) + 1 mapping, 293.33
                                                        // is the boundary between values 22 and 23.
                                                        // CalculateTransit receives that degree with
                                                        // arguments 2 and 1.
                                                        nakshatra = 22;
                                                        transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                        transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                        shift = 0;
                                                        // A crossing after the previous tithi began and
                                                        // before this one began makes shift −1, added to
                                                        // dayOffset. If the crossing also precedes the
                                                        // sunrise at tithiStart while tithiStart lies after
                                                        // that sunrise, curDate first moves to that
                                                        // sunrise's day.
                                                        if (transitTime < tithiStart && transitTime > nextTithiStart)
                                                        {
                                                            shift = -1;
                                                            if (transitTime < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                            {
                                                                sunRise = astro.SunRise(tithiStart);
                                                                curDate.NumToDateType(sunRise);
                                                                shift = -1;
                                                            }
                                                            dayOffset += shift;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == "Nav")
                                                {
                                                    // Nav moves one day earlier when the tithi ends
                                                    // within the first day part after sunrise; with
                                                    // 0.0333-day parts that is within about 48 minutes.
                                                    if (tithiEnd < astro.SunRise(astro.Days(curDate, noon)) + dayPart)
                                                    {
                                                        dayOffset += -1;
                                                    }
                                                }
                                                else if (rule[0] == "Eka")
                                                {
                                                    // Eka measures the following tithi's run. When that
                                                    // tithi starts after today's sunrise and ends before
                                                    // the next sunrise, so it lies wholly inside today's
                                                    // sunrise-to-sunrise day, the result moves one day
                                                    // earlier.
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi + 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    // When no run of the following tithi exists, Eka
                                                    // leaves dayOffset unchanged.
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < tithiRows.Length; k++)
                                                        {
                                                            if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                                            {
                                                                break;
                                                            }
                                                            lastIndex = k;
                                                        }

                                                        srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // Both bounds are recomputed from curDate's noon:
                                                        // SunRise of that day number, and SunRise asked 1.5
                                                        // days later for the next sunrise.
                                                        if ((nextTithiStart > astro.SunRise(astro.Days(curDate, noon))) && (nextTithiEnd < astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5)))
                                                        {
                                                            dayOffset += -1;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == "Dash")
                                                {
                                                    // Dash reads mansion values at the start and end of
                                                    // its D4 window using CalcDegreePanchang with
                                                    // argument 2.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    // Mansion value = floor(Modulo(degree, 360) × 3/40) +
                                                    // 1. An Modulo result of 100 gives 7.5, floor 7, value
                                                    // 8; results from 0 up to 360 give 1 to 27.
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    // One day is added when the tithi began before the
                                                    // window, lasts past the next sunrise plus three of
                                                    // that day's parts, and the mansion value turns to
                                                    // 22 within the window.
                                                    if (tithiStart < windowStart && tithiEnd > astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5) + 3 * nextDayPart && nextNakshatra == 22 && nakshatra != nextNakshatra)
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                    else
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                }
                                                else if (rule[0] == "Vid")
                                                {
                                                    // Vid uses the sunrise-to-sunrise window and moves
                                                    // one day earlier when the tithi ends within three
                                                    // day parts, one fifth of daylight, after sunrise.
                                                    if (tithiEnd < windowStart + 3 * dayPart)
                                                    {
                                                        dayOffset += -1;
                                                    }
                                                    else
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                }
                                                else if (rule[0] == "PVid")
                                                {
                                                    // PVid uses twelve parts, four fifths of daylight,
                                                    // so a tithi ending before the last fifth of the day
                                                    // moves the result one day earlier.
                                                    if (tithiEnd < windowStart + 12 * dayPart)
                                                    {
                                                        dayOffset += -1;
                                                    }
                                                    else
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                }
                                                else if (rule[0] == "Rath")
                                                {
                                                    // Rath compares mansion values at the start and end
                                                    // of the sunrise-to-sunrise window.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    // Value 8 at the window start that has changed by
                                                    // its end keeps the day. A value that becomes 8
                                                    // during the window, or is 8 at both ends, adds one
                                                    // day. Any other pair keeps the day.
                                                    if (nakshatra == 8 && nakshatra != nextNakshatra)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else if ((nextNakshatra == 8 && nakshatra != nextNakshatra) || (nakshatra == 8 && nextNakshatra == 8))
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "Krish")
                                                {
                                                    // Krish reads mansion values at the tithi's own
                                                    // start and end, not at the window.
                                                    moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    // When either end has value 4, curDate moves back
                                                    // three days and CalculateTransit finds the time of
                                                    // degree Modulo(3, 27) × 40/3, which is 40 for a result
                                                    // of 3, the point where value 4 begins. A crossing
                                                    // inside the tithi puts curDate on that crossing's
                                                    // sunrise day. A tithi that starts after the
                                                    // crossing puts curDate on tithiStart's sunrise day.
                                                    // Otherwise the sunrise three days back stays.
                                                    if (nakshatra == 4 || nextNakshatra == 4)
                                                    {
                                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                        workDate = workDate.AddDays(-3);
                                                        curDate.Day = workDate.Day;
                                                        curDate.Month = workDate.Month;
                                                        curDate.Year = workDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                        nakshatra = 3;
                                                        transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                        transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                        // Here sunRise holds the SunRise value of the chosen
                                                        // moment, and NumToDateType turns it back into
                                                        // curDate.
                                                        if (transitTime > tithiStart && transitTime < tithiEnd)
                                                        {
                                                            sunRise = astro.SunRise(transitTime);
                                                        }
                                                        else if (tithiStart > transitTime)
                                                        {
                                                            sunRise = astro.SunRise(tithiStart);
                                                        }
                                                        curDate.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == "SDurga")
                                                {
                                                    // SDurga finds the following tithi only among rows
                                                    // with SrNo at least srNo − 1, where srNo is the
                                                    // last row of the current run, so the search begins
                                                    // at the current run rather than at the earliest
                                                    // matching row.
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi + 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (srNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (srNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (srNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        // The following run's start and end are measured
                                                        // with the same row-before and k-loop steps as the
                                                        // other rules.
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < tithiRows.Length; k++)
                                                        {
                                                            if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                                            {
                                                                break;
                                                            }
                                                            lastIndex = k;
                                                        }

                                                        srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // tithiSunRise is the SunRise value for the
                                                        // following tithi's start, and tithiNextSunRise is
                                                        // the sunrise after it, found 1.5 days later.
                                                        double tithiSunRise = astro.SunRise(nextTithiStart);
                                                        double tithiNextSunRise = astro.SunRise(tithiSunRise + 1.5);
                                                        // One day is taken off when the tithi ends within
                                                        // 1/60 day (24 minutes) after the window start, or
                                                        // when the following tithi ends before the sunrise
                                                        // after its own start.
                                                        if (tithiEnd < windowStart + 1.0 / 60 || nextTithiEnd < tithiNextSunRise)
                                                        {
                                                            dayOffset += -1;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == "SAva")
                                                {
                                                    // SAva searches from the sunrise three days before
                                                    // curDate for degree Modulo(18, 27) × 40/3, which is
                                                    // 240 for a result of 18, the boundary where value
                                                    // 19 begins. curDate becomes that crossing's sunrise
                                                    // day, and dayPart is recomputed for the day three
                                                    // days back.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 18;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    // The crossing time decides everything that follows:
                                                    // its sunrise day becomes curDate, and the sunset
                                                    // for that day is taken from SunSet of that sunrise.
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    // A crossing earlier than three day parts before
                                                    // that sunset keeps the day; a later crossing adds
                                                    // one day.
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SPuja")
                                                {
                                                    // SPuja repeats the SAva steps with Modulo(19, 27) ×
                                                    // 40/3, 253.33 for a result of 19, where value 20
                                                    // begins.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 19;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SBali")
                                                {
                                                    // SBali repeats the same steps with Modulo(20, 27) ×
                                                    // 40/3, 266.67 for a result of 20, where value 21
                                                    // begins.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 20;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SVisar")
                                                {
                                                    // SVisar repeats the steps with Modulo(21, 27) × 40/3,
                                                    // 280 for a result of 21, where value 22 begins.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 21;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    // Its cutoff lies after sunset: a crossing before
                                                    // sunset + 0.375 day (9 hours) keeps the day, a
                                                    // later one adds a day.
                                                    if (transitTime < todaySunSet + 0.375)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                // The chosen day is moved by dayOffset, which by now
                                                // holds field 3 plus any special-rule adjustment.
                                                // Day 101 with field 3 of 1 and a Nav adjustment of
                                                // −1 stays day 101.
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(dayOffset);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                // A date outside rangeStart–rangeEnd is dropped, but
                                                // it still ends this run, because dateFound and the
                                                // break follow regardless.
                                                if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                                {
                                                    dateText = curDate.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count += 1;
                                                }
                                                // Breaking here ends the day walk for this run. The
                                                // monthly-flag test further down then decides
                                                // whether later runs are examined.
                                                dateFound = true;
                                                break;
                                            }
                                            // The tithi began before the window and outlasts it,
                                            // so it covers two consecutive window starts, today's
                                            // and the next. overlapDay decides between them: 1
                                            // keeps today and 2 moves to tomorrow.
                                            if (tithiStart < windowStart && tithiEnd > windowEnd)
                                            {
                                                // startGap is how long the tithi was already running
                                                // when the window opened; endGap is how long it
                                                // continues after the window closes.
                                                startGap = windowStart - tithiStart;
                                                endGap = tithiEnd - windowEnd;
                                                // An empty or zero field 1 defaults to day 1.
                                                if (overlapDay == 0)
                                                {
                                                    overlapDay = 1;
                                                }
                                                // Values 3 to 6 are turned into 1 or 2 here. Values
                                                // 1 and 2 pass through, and the final AddDays uses
                                                // whatever value remains.
                                                if (overlapDay > 2)
                                                {
                                                    // Value 3 picks day 2 when the tithi reaches at
                                                    // least three parts beyond both edges of the window:
                                                    // window start minus 3 of today's parts, and window
                                                    // end plus 3 of the next day's parts. Otherwise it
                                                    // picks day 1 when more of the tithi lies before the
                                                    // window than after it. With 0.03-day parts,
                                                    // tithiStart 100.10, window 100.25–101.25 and
                                                    // tithiEnd 101.35 give 100.16 > 100.10 and 101.34 <
                                                    // 101.35, so day 2.
                                                    if (overlapDay == 3)
                                                    {
                                                        if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                        else if (startGap > endGap)
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                    }
                                                    else if (overlapDay == 4)
                                                    {
                                                        // Value 4 is the mirror of 3: the same double margin
                                                        // gives day 1; otherwise day 2 when more of the
                                                        // tithi lies after the window than before it.
                                                        if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                        else if (startGap < endGap)
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                    }
                                                    else if (overlapDay == 5)
                                                    {
                                                        // Value 5 checks the margin on both sides in the
                                                        // unit that suits field 0: three day parts for D
                                                        // rules, three night parts for N rules, one day part
                                                        // for N Mu and SR+ rules, and one night part for Mid
                                                        // Mu and SS+ rules. Room on both sides gives day 1,
                                                        // otherwise day 2.
                                                        if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                        {
                                                            if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                        {
                                                            if (windowStart - 3 * nightPart > tithiStart && windowEnd + 3 * nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                        {
                                                            if (windowStart - dayPart > tithiStart && windowEnd + nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                        {
                                                            if (windowStart - nightPart > tithiStart && windowEnd + nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (overlapDay == 6)
                                                    {
                                                        // Value 6 asks whether the margin before the window
                                                        // is short, meaning the window start minus the
                                                        // margin is earlier than tithiStart, while the tithi
                                                        // still outlasts the window plus the margin. That
                                                        // case gives day 2; every other case gives day 1.
                                                        if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                        {
                                                            // With 0.03-day parts, tithiStart 100.20, window
                                                            // start 100.25 and a tithi running to 101.40 give
                                                            // 100.16 < 100.20 and 101.34 < 101.40, so value 6
                                                            // becomes day 2.
                                                            if (windowStart - 3 * dayPart < tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                        {
                                                            if (windowStart - 3 * nightPart < tithiStart && windowEnd + 3 * nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                        {
                                                            if (windowStart - dayPart < tithiStart && windowEnd + nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                        {
                                                            if (windowStart - nightPart < tithiStart && windowEnd + nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // After the generic resolution, named rules may
                                                // override overlapDay or move curDate.
                                                if (rule[0] == "Eka")
                                                {
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi + 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < tithiRows.Length; k++)
                                                        {
                                                            if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                                            {
                                                                break;
                                                            }
                                                            lastIndex = k;
                                                        }

                                                        srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        // Eka sets day 2 when the following tithi starts
                                                        // before today's sunrise and ends before the next
                                                        // sunrise, or starts after today's sunrise and ends
                                                        // after the next one. In all other cases the value
                                                        // resolved above stays.
                                                        if ((nextTithiStart < astro.SunRise(astro.Days(curDate, noon)) && nextTithiEnd < astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5)) || (nextTithiStart > astro.SunRise(astro.Days(curDate, noon)) && nextTithiEnd > astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5)))
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == "Vaman")
                                                {
                                                    // Vaman first repeats its value-22 test from the
                                                    // first branch against the previous tithi, which may
                                                    // lower dayOffset and move curDate.
                                                    if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                    {
                                                        if (tithi - 1 < 16)
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    // shiftedDate is declared outside the test because
                                                    // the second search below reuses it even when no
                                                    // previous-tithi run was found.
                                                    DtType shiftedDate = new DtType();
                                                    transitTime = 0;
                                                    if (tithiRows.Length > 0)
                                                    {
                                                        srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }
                                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                        workDate = workDate.AddDays(-3);
                                                        shiftedDate.Day = workDate.Day;
                                                        shiftedDate.Month = workDate.Month;
                                                        shiftedDate.Year = workDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(shiftedDate, noon));
                                                        nakshatra = 22;
                                                        transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                        transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                        shift = 0;
                                                        if (transitTime < tithiStart && transitTime > nextTithiStart)
                                                        {
                                                            shift = -1;
                                                            if (transitTime < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                            {
                                                                sunRise = astro.SunRise(tithiStart);
                                                                curDate.NumToDateType(sunRise);
                                                                shift = -1;
                                                            }
                                                            dayOffset += shift;
                                                        }
                                                    }
                                                    // A second search runs from three days before
                                                    // curDate, as left by the first test, for degree
                                                    // Modulo(21, 27) × 40/3, 280 for a result of 21.
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    shiftedDate.Day = workDate.Day;
                                                    shiftedDate.Month = workDate.Month;
                                                    shiftedDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(shiftedDate, noon));
                                                    nakshatra = 21;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    // The reference is the sunrise after the one at
                                                    // tithiStart: SunRise of tithiStart, then SunRise
                                                    // asked 1.5 days later.
                                                    sunRise = astro.SunRise(tithiStart);
                                                    sunRise = astro.SunRise(sunRise + 1.5);
                                                    // A crossing after that sunrise and before tithiEnd
                                                    // moves curDate to that sunrise's day; overlapDay
                                                    // stays as resolved.
                                                    if (transitTime > sunRise && transitTime < tithiEnd)
                                                    {
                                                        curDate.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == "Janma")
                                                {
                                                    // Janma sets day 1 when the mansion value is 4 at
                                                    // the start of the Mid window and has changed by its
                                                    // end. Otherwise overlapDay keeps the value resolved
                                                    // above.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    if (nakshatra == 4 && nakshatra != nextNakshatra)
                                                    {
                                                        overlapDay = 1;
                                                    }
                                                }
                                                else if (rule[0] == "Krish")
                                                {
                                                    // Krish first reads mansion values at the tithi's
                                                    // own start and end.
                                                    moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    // When neither end has value 4, Krish decides from
                                                    // the Mid window alone: value 4 at its start that
                                                    // changes by its end gives day 1, anything else day
                                                    // 2.
                                                    if ((nakshatra != 4 && nextNakshatra != 4))
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                        nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                        if (nakshatra == 4 && nakshatra != nextNakshatra)
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                    }
                                                    else if (nakshatra == 4 || nextNakshatra == 4)
                                                    {
                                                        // When either end has value 4, the crossing search
                                                        // from the first Krish branch sets curDate instead,
                                                        // and overlapDay keeps its resolved value, 1 by
                                                        // default.
                                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                        workDate = workDate.AddDays(-3);
                                                        curDate.Day = workDate.Day;
                                                        curDate.Month = workDate.Month;
                                                        curDate.Year = workDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                        nakshatra = 3;
                                                        transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                        transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                        if (transitTime > tithiStart && transitTime < tithiEnd)
                                                        {
                                                            sunRise = astro.SunRise(transitTime);
                                                        }
                                                        else if (tithiStart > transitTime)
                                                        {
                                                            sunRise = astro.SunRise(tithiStart);
                                                        }
                                                        curDate.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == "Dash")
                                                {
                                                    // Dash sets day 2 when the mansion value turns to 22
                                                    // within the D4 window, and day 1 otherwise.
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                    nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                    if (nextNakshatra == 22 && nakshatra != nextNakshatra)
                                                    {
                                                        overlapDay = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapDay = 1;
                                                    }
                                                }
                                                else if (rule[0] == "SAva")
                                                {
                                                    // The four S-rules pin overlapDay to 1 and then
                                                    // repeat the crossing search from their first
                                                    // branch, so the result is the crossing's sunrise
                                                    // day plus dayOffset, one day more for a late
                                                    // crossing. This one uses 18, so 240 for a result of
                                                    // 18.
                                                    overlapDay = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 18;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SPuja")
                                                {
                                                    // SPuja pins day 1 and searches for 253.33 (an Modulo
                                                    // result of 19), with the cutoff three day parts
                                                    // before sunset.
                                                    overlapDay = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 19;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SBali")
                                                {
                                                    // SBali pins day 1 and searches for 266.67 (an Modulo
                                                    // result of 20), with the same cutoff.
                                                    overlapDay = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 20;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet - 3 * dayPart)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (rule[0] == "SVisar")
                                                {
                                                    // SVisar pins day 1 and searches for 280 (an Modulo
                                                    // result of 21), with the cutoff 0.375 day after
                                                    // sunset.
                                                    overlapDay = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                    nakshatra = 21;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    sunRise = astro.SunRise(transitTime);
                                                    todaySunSet = astro.SunSet(sunRise);
                                                    curDate.NumToDateType(sunRise);
                                                    if (transitTime < todaySunSet + 0.375)
                                                    {
                                                        dayOffset = dayOffset;
                                                    }
                                                    else
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                // The result is curDate plus overlapDay − 1 plus
                                                // dayOffset: day 100 with overlapDay 2 and dayOffset
                                                // 0 becomes day 101; with dayOffset −1 it stays day
                                                // 100.
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(overlapDay - 1);
                                                workDate = workDate.AddDays(dayOffset);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                // The same inclusive range test as the first branch
                                                // decides whether the date is stored, and the run
                                                // ends either way.
                                                if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                                {
                                                    dateText = curDate.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count += 1;
                                                }
                                                dateFound = true;
                                                break;
                                            }
                                            // This point is reached only when neither deciding
                                            // branch applied. The walk advances only when the
                                            // tithi starts after this window's start and ends
                                            // after this window's end. Equal values, or a tithi
                                            // that starts after the window start and ends before
                                            // its end, stop the loop.
                                            if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            // Stepping through DateTime handles month and year
                                            // ends: day 31 of month 12 becomes day 1 of month 1 of
                                            // the next year.
                                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                            workDate = workDate.AddDays(1);
                                            curDate.Day = workDate.Day;
                                            curDate.Month = workDate.Month;
                                            curDate.Year = workDate.Year;
                                        }
                                        // The tithi lies wholly inside one window and contains
                                        // neither of its edges, so no window start falls within
                                        // it. gapDay picks the day: 1 is the day whose window
                                        // holds the tithi and 2 the following day. With sunrise at
                                        // .25, a tithi from 100.30 to 101.20 sits inside day 100's
                                        // window, so gapDay 1 gives day 100.
                                        if (!dateFound && tithiStart > windowStart && tithiEnd < windowEnd)
                                        {
                                            // An empty or zero field 2 defaults to the day whose
                                            // window contains the tithi.
                                            if (gapDay == 0)
                                            {
                                                gapDay = 1;
                                            }
                                            // Eka measures the following tithi's run again.
                                            if (rule[0] == "Eka")
                                            {
                                                if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                {
                                                    if (tithi + 1 < 16)
                                                    {
                                                        tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                }
                                                else
                                                {
                                                    tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi + 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                }
                                                if (tithiRows.Length > 0)
                                                {
                                                    srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                    if (srRows.Length > 0)
                                                    {
                                                        nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                    }
                                                    lastIndex = 0;
                                                    for (int k = 0; k < tithiRows.Length; k++)
                                                    {
                                                        if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                                        {
                                                            break;
                                                        }
                                                        lastIndex = k;
                                                    }

                                                    srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                    if (srRows.Length > 0)
                                                    {
                                                        nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                    }
                                                    // Eka moves to day 2 when the following tithi starts
                                                    // before today's sunrise and ends after the next
                                                    // sunrise.
                                                    if ((nextTithiStart < astro.SunRise(astro.Days(curDate, noon))) && (nextTithiEnd > astro.SunRise(astro.SunRise(astro.Days(curDate, noon)) + 1.5)))
                                                    {
                                                        gapDay = 2;
                                                    }
                                                }
                                            }
                                            else if (rule[0] == "Vaman")
                                            {
                                                // Vaman applies only its value-22 test here. When
                                                // the crossing falls between the previous tithi's
                                                // start and this tithi's start, dayOffset drops by
                                                // one, possibly after curDate moves to tithiStart's
                                                // sunrise day.
                                                if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                                                {
                                                    if (tithi - 1 < 16)
                                                    {
                                                        tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }
                                                }
                                                else
                                                {
                                                    tithiRows = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                }
                                                DtType shiftedDate = new DtType();
                                                transitTime = 0;
                                                if (tithiRows.Length > 0)
                                                {
                                                    srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                                    if (srRows.Length > 0)
                                                    {
                                                        nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                    }
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    shiftedDate.Day = workDate.Day;
                                                    shiftedDate.Month = workDate.Month;
                                                    shiftedDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(shiftedDate, noon));
                                                    nakshatra = 22;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    shift = 0;
                                                    if (transitTime < tithiStart && transitTime > nextTithiStart)
                                                    {
                                                        shift = -1;
                                                        if (transitTime < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                        {
                                                            sunRise = astro.SunRise(tithiStart);
                                                            curDate.NumToDateType(sunRise);
                                                            shift = -1;
                                                        }
                                                        dayOffset += shift;
                                                    }
                                                }
                                            }
                                            else if (rule[0] == "Krish")
                                            {
                                                // Krish uses the same tithi-end mansion test and
                                                // crossing search as in its first branch; curDate
                                                // may move, while gapDay stays.
                                                moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                nextNakshatra = (Byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360d) * 3 / 40) + 1);
                                                if (nakshatra == 4 || nextNakshatra == 4)
                                                {
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(-3);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                    nakshatra = 3;
                                                    transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                    transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                    if (transitTime > tithiStart && transitTime < tithiEnd)
                                                    {
                                                        sunRise = astro.SunRise(transitTime);
                                                    }
                                                    else if (tithiStart > transitTime)
                                                    {
                                                        sunRise = astro.SunRise(tithiStart);
                                                    }
                                                    curDate.NumToDateType(sunRise);
                                                }
                                            }
                                            else if (rule[0] == "SAva")
                                            {
                                                // SAva forces gapDay to 1 and lets the value-19
                                                // boundary crossing decide the day, as in the other
                                                // two branches.
                                                gapDay = 1;
                                                moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(-3);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                nakshatra = 18;
                                                transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                sunRise = astro.SunRise(transitTime);
                                                todaySunSet = astro.SunSet(sunRise);
                                                curDate.NumToDateType(sunRise);
                                                if (transitTime < todaySunSet - 3 * dayPart)
                                                {
                                                    dayOffset = dayOffset;
                                                }
                                                else
                                                {
                                                    dayOffset += 1;
                                                }
                                            }
                                            else if (rule[0] == "SPuja")
                                            {
                                                // SPuja forces gapDay 1 and uses the 253.33 crossing
                                                // with the three-part cutoff before sunset.
                                                gapDay = 1;
                                                moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(-3);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                nakshatra = 19;
                                                transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                sunRise = astro.SunRise(transitTime);
                                                todaySunSet = astro.SunSet(sunRise);
                                                curDate.NumToDateType(sunRise);
                                                if (transitTime < todaySunSet - 3 * dayPart)
                                                {
                                                    dayOffset = dayOffset;
                                                }
                                                else
                                                {
                                                    dayOffset += 1;
                                                }
                                            }
                                            else if (rule[0] == "SBali")
                                            {
                                                // SBali forces gapDay 1 and uses the 266.67 crossing
                                                // with the same cutoff.
                                                gapDay = 1;
                                                moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(-3);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                nakshatra = 20;
                                                transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                sunRise = astro.SunRise(transitTime);
                                                todaySunSet = astro.SunSet(sunRise);
                                                curDate.NumToDateType(sunRise);
                                                if (transitTime < todaySunSet - 3 * dayPart)
                                                {
                                                    dayOffset = dayOffset;
                                                }
                                                else
                                                {
                                                    dayOffset += 1;
                                                }
                                            }
                                            else if (rule[0] == "SVisar")
                                            {
                                                // SVisar forces gapDay 1 and uses the 280 crossing
                                                // with the 0.375-day cutoff after sunset.
                                                gapDay = 1;
                                                moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(-3);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                sunRise = astro.SunRise(astro.Days(curDate, noon));
                                                todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                nakshatra = 21;
                                                transitTime = Astronomy.Modulo(nakshatra, 27d);
                                                transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                                                sunRise = astro.SunRise(transitTime);
                                                todaySunSet = astro.SunSet(sunRise);
                                                curDate.NumToDateType(sunRise);
                                                if (transitTime < todaySunSet + 0.375)
                                                {
                                                    dayOffset = dayOffset;
                                                }
                                                else
                                                {
                                                    dayOffset += 1;
                                                }
                                            }
                                            // The result is curDate plus gapDay − 1 plus
                                            // dayOffset; gapDay 2 with dayOffset −1 keeps the day
                                            // in curDate.
                                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                            workDate = workDate.AddDays(gapDay - 1);
                                            workDate = workDate.AddDays(dayOffset);
                                            curDate.Day = workDate.Day;
                                            curDate.Month = workDate.Month;
                                            curDate.Year = workDate.Year;
                                            if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                            {
                                                dateText = curDate.DateToStr();
                                                strDate.Add(count, dateText);
                                                count += 1;
                                            }
                                        }
                                        // Without the monthly flag only the first run is turned
                                        // into a date. This break leaves the run loop, so later
                                        // matches are never examined.
                                        if (monthlyFlag == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // RestoreLocation follows under the same non-empty Place test that guarded the SetTemporaryLocation
                        // call at the top of the case.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 3 handles a tithi without a month: the Tithi filter alone is used, and
                    // only the earliest run in SRDays order is examined. The window kinds are the
                    // same, but none of the named special rules apply. Missing start or end rows
                    // return the count at once.
                    case 3:
                        rule = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // Without a Mah filter, every occurrence of the tithi in DTBinaryFile
                        // matches, and the first in time wins.
                        tithiRows = DTBinaryFile.Select("Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                        if (tithiRows.Length > 0)
                        {
                            // As in case 2, the row before the first match gives the start.
                            srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                            srRows = DTBinaryFile.Select("SrNo=" + srNo);
                            if (srRows.Length > 0)
                            {
                                tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                            }
                            else
                            {
                                if (eventTable.Rows[0]["Place"].ToString() != "")
                                {
                                    RestoreLocation();
                                }
                                return count;
                            }
                            curDate.NumToDateType(tithiStart);
                            lastIndex = 0;
                            // k counts from the first match; the run ends at the first gap in SrNo
                            // values.
                            for (int k = 0; k < tithiRows.Length; k++)
                            {
                                if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                {
                                    break;
                                }
                                lastIndex = k;
                            }

                            srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                            srRows = DTBinaryFile.Select("SrNo=" + srNo);
                            if (srRows.Length > 0)
                            {
                                tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                            }
                            else
                            {
                                return count;
                            }
                            // The day walk has the same three outcomes as case 2: decide, advance,
                            // or stop.
                            bool dateFound = false;
                            while (true)
                            {
                                // Sun times and parts are computed only when field 0 is present.
                                // With no SpecialRule the window is sunrise to next sunrise, from
                                // a fresh SunRise call.
                                if (rule.Length > 0 && rule[0] != "")
                                {
                                    scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                                    sunRise = scanDaySunRise;
                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                    sunSet = astro.SunSet(astro.Days(curDate, noon));
                                    todaySunSet = sunSet;
                                    nextSunSet = astro.SunSet(sunSet + 1);
                                    dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                    nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                    nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                    nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                    windowStart = scanDaySunRise;
                                    if ((rule[0] == "SR"))
                                    {
                                        windowEnd = astro.SunRise(windowStart + 1.5);
                                    }
                                    else if ((rule[0] == "SS"))
                                    {
                                        // In this case SS starts at sunrise and ends at the sunset
                                        // asked for one day after it.
                                        windowEnd = astro.SunSet(windowStart + 1);
                                    }
                                    else if ((rule[0] == "N"))
                                    {
                                        // N and Mid use the same noon and midnight arithmetic as
                                        // case 2.
                                        windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                        windowEnd = windowStart + 1;
                                    }
                                    else if ((rule[0] == "Mid"))
                                    {
                                        windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                        windowEnd = windowStart + 1;
                                    }
                                    else if ((rule[0] == "MR"))
                                    {
                                        moonTime = astro.MoonRise(curDate);
                                        windowStart = astro.Days(curDate, moonTime);
                                        otherDate.NumToDateType(windowStart + 1);
                                        moonTime = astro.MoonRise(otherDate);
                                        windowEnd = astro.Days(otherDate, moonTime);
                                    }
                                    else if ((rule[0] == "MS"))
                                    {
                                        moonTime = astro.MoonSet(curDate);
                                        windowStart = astro.Days(curDate, moonTime);
                                        otherDate.NumToDateType(windowStart + 1);
                                        moonTime = astro.MoonSet(otherDate);
                                        windowEnd = astro.Days(otherDate, moonTime);
                                    }
                                    else if ((rule[0] == "D1"))
                                    {
                                        windowStart = sunRise + 3 * dayPart;
                                        windowEnd = nextSunRise;
                                    }
                                    else if ((rule[0] == "D2"))
                                    {
                                        windowStart = sunRise + 6 * dayPart;
                                        windowEnd = nextSunRise + 3 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D3"))
                                    {
                                        windowStart = sunRise + 9 * dayPart;
                                        windowEnd = nextSunRise + 6 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D4"))
                                    {
                                        windowStart = sunRise + 12 * dayPart;
                                        windowEnd = nextSunRise + 9 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D5"))
                                    {
                                        windowStart = sunRise + 15 * dayPart;
                                        windowEnd = nextSunRise + 12 * nextDayPart;
                                    }
                                    else if ((rule[0] == "N1"))
                                    {
                                        windowStart = todaySunSet + 3 * nightPart;
                                        windowEnd = nextSunSet;
                                    }
                                    else if ((rule[0] == "N2"))
                                    {
                                        windowStart = todaySunSet + 6 * nightPart;
                                        windowEnd = nextSunSet + 3 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N3"))
                                    {
                                        windowStart = todaySunSet + 9 * nightPart;
                                        windowEnd = nextSunSet + 6 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N4"))
                                    {
                                        windowStart = todaySunSet + 12 * nightPart;
                                        windowEnd = nextSunSet + 9 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N5"))
                                    {
                                        windowStart = todaySunSet + 15 * nightPart;
                                        windowEnd = nextSunSet + 12 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N Mu"))
                                    {
                                        windowStart = sunRise + 8 * dayPart;
                                        windowEnd = nextSunRise + 7 * nextDayPart;
                                    }
                                    else if ((rule[0] == "Mid Mu"))
                                    {
                                        windowStart = todaySunSet + 8 * nightPart;
                                        windowEnd = nextSunSet + 7 * nextNightPart;
                                    }
                                    else if (rule[0].Contains('+'))
                                    {
                                        if (!rule[0].EndsWith("Mu"))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                            windowEnd = windowStart + 1;
                                        }
                                        else if ((rule[0].StartsWith("SR+")))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            ruleParts = ruleParts[1].Split(' ');
                                            windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                            windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                        }
                                        else if ((rule[0].StartsWith("SS+")))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            ruleParts = ruleParts[1].Split(' ');
                                            windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                            windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                        }
                                    }
                                }
                                else
                                {
                                    // The default window spans from sunrise to the next sunrise,
                                    // found 1.5 days later.
                                    windowStart = astro.SunRise(astro.Days(curDate, noon));
                                    windowEnd = astro.SunRise(windowStart + 1.5);
                                }
                                // Fields 1 to 3 are parsed when non-empty.
                                if (rule.Length >= 2 && rule[1] != "")
                                {
                                    overlapDay = Convert.ToInt32(rule[1]);
                                }
                                if (rule.Length >= 3 && rule[2] != "")
                                {
                                    gapDay = Convert.ToInt32(rule[2]);
                                }
                                if (rule.Length >= 4 && rule[3] != "")
                                {
                                    dayOffset = Convert.ToInt32(rule[3]);
                                }
                                // The tithi is current at the window start and ends within the
                                // window, so the day gets dayOffset and is stored if it is in
                                // range.
                                if (tithiStart < windowStart && tithiEnd < windowEnd)
                                {
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                    dateFound = true;
                                    break;
                                }
                                // Same overlap test as case 2, with its own resolution rules
                                // below.
                                if (tithiStart < windowStart && tithiEnd > windowEnd)
                                {
                                    startGap = windowStart - tithiStart;
                                    endGap = tithiEnd - windowEnd;
                                    if (overlapDay == 0)
                                    {
                                        overlapDay = 1;
                                    }
                                    // Values above 2 are turned into 1 or 2; others pass through
                                    // unchanged.
                                    if (overlapDay > 2)
                                    {
                                        if (overlapDay == 3)
                                        {
                                            // Here value 3 compares only the two gaps: startGap
                                            // 0.15 and endGap 0.10 give day 1, while equal gaps
                                            // give day 2.
                                            if (startGap > endGap)
                                            {
                                                overlapDay = 1;
                                            }
                                            else
                                            {
                                                overlapDay = 2;
                                            }
                                        }
                                        else if (overlapDay == 4)
                                        {
                                            // Value 4 gives day 2 only when the gap after the
                                            // window is the larger one; equal gaps give day 1.
                                            if (startGap < endGap)
                                            {
                                                overlapDay = 2;
                                            }
                                            else
                                            {
                                                overlapDay = 1;
                                            }
                                        }
                                        else if (overlapDay == 5)
                                        {
                                            // For value 5 in this case, a D rule gives day 1 when
                                            // the window start minus three parts is after
                                            // tithiStart and the window end plus three next-day
                                            // parts is after tithiEnd. The night and Mu families
                                            // use their own units in the same way.
                                            if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                            {
                                                if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                {
                                                    overlapDay = 1;
                                                }
                                                else
                                                {
                                                    overlapDay = 2;
                                                }
                                            }
                                            else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                            {
                                                if (windowStart - 3 * nightPart > tithiStart && windowEnd + 3 * nextNightPart > tithiEnd)
                                                {
                                                    overlapDay = 1;
                                                }
                                                else
                                                {
                                                    overlapDay = 2;
                                                }
                                            }
                                            else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                            {
                                                if (windowStart - dayPart > tithiStart && windowEnd + nextDayPart > tithiEnd)
                                                {
                                                    overlapDay = 1;
                                                }
                                                else
                                                {
                                                    overlapDay = 2;
                                                }
                                            }
                                            else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                            {
                                                if (windowStart - nightPart > tithiStart && windowEnd + nextNightPart > tithiEnd)
                                                {
                                                    overlapDay = 1;
                                                }
                                                else
                                                {
                                                    overlapDay = 2;
                                                }
                                            }
                                        }
                                        else if (overlapDay == 6)
                                        {
                                            // Value 6 follows the same test as in case 2: a short
                                            // margin before the window together with a tithi
                                            // outlasting the far margin gives day 2.
                                            if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                            {
                                                if (windowStart - 3 * dayPart < tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                {
                                                    overlapDay = 2;
                                                }
                                                else
                                                {
                                                    overlapDay = 1;
                                                }
                                            }
                                            else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                            {
                                                if (windowStart - 3 * nightPart < tithiStart && windowEnd + 3 * nextNightPart < tithiEnd)
                                                {
                                                    overlapDay = 2;
                                                }
                                                else
                                                {
                                                    overlapDay = 1;
                                                }
                                            }
                                            else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                            {
                                                if (windowStart - dayPart < tithiStart && windowEnd + nextDayPart < tithiEnd)
                                                {
                                                    overlapDay = 2;
                                                }
                                                else
                                                {
                                                    overlapDay = 1;
                                                }
                                            }
                                            else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                            {
                                                if (windowStart - nightPart < tithiStart && windowEnd + nextNightPart < tithiEnd)
                                                {
                                                    overlapDay = 2;
                                                }
                                                else
                                                {
                                                    overlapDay = 1;
                                                }
                                            }
                                        }
                                    }
                                    // curDate plus overlapDay − 1 plus dayOffset, then the
                                    // inclusive range test.
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(overlapDay - 1);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                    dateFound = true;
                                    break;
                                }
                                // Same stop rule as case 2: only a tithi lying wholly after the
                                // window start and end moves the walk to the next day.
                                if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                {
                                    break;
                                }
                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                workDate = workDate.AddDays(1);
                                curDate.Day = workDate.Day;
                                curDate.Month = workDate.Month;
                                curDate.Year = workDate.Year;
                            }
                            // Gap case: the tithi sits inside the last window examined, and gapDay
                            // chooses that day or the next, plus dayOffset.
                            if (!dateFound && tithiStart > windowStart && tithiEnd < windowEnd)
                            {
                                if (gapDay == 0)
                                {
                                    gapDay = 1;
                                }
                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                workDate = workDate.AddDays(gapDay - 1);
                                workDate = workDate.AddDays(dayOffset);
                                curDate.Day = workDate.Day;
                                curDate.Month = workDate.Month;
                                curDate.Year = workDate.Year;
                                if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                {
                                    dateText = curDate.DateToStr();
                                    strDate.Add(count, dateText);
                                    count += 1;
                                }
                            }
                        }
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 4 finds every run of the tithi in any month and keeps only results that
                    // fall on one weekday, chosen by the month part of eventVal: 1 gives Monday, 2
                    // Tuesday, 6 Saturday, and any other value Monday. A run whose chosen day
                    // falls on another weekday produces nothing but still ends its walk.
                    case 4:
                        weekday = DayOfWeek.Monday;
                        // For eventVal 214, month is 2 and tithi 14, so only Tuesdays on which
                        // tithi 14 is chosen are kept.
                        if ((month == 1))
                        {
                            weekday = DayOfWeek.Monday;
                        }
                        else if ((month == 2))
                        {
                            weekday = DayOfWeek.Tuesday;
                        }
                        else if ((month == 6))
                        {
                            weekday = DayOfWeek.Saturday;
                        }
                        // monthlyFlag and runLength start from zero; this case's run loop has no
                        // monthly-flag break, so every run is tried regardless.
                        monthlyFlag = 0;
                        runLength = 0;
                        rule = new string[] { "" };
                        placeParts = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        // Place and SpecialRule are read exactly as in case 2.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // The Tithi filter alone selects rows, so every lunar month's occurrence
                        // forms its own run.
                        matches = DTBinaryFile.Select("Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                        if (matches.Length > 0)
                        {
                            // Each run gets fresh overlap, gap and offset values before field
                            // parsing.
                            for (int i = 0; i < matches.Length; i++)
                            {
                                overlapDay = 0;
                                gapDay = 0;
                                dayOffset = 0;
                                srNo = Convert.ToInt32(matches[i]["SrNo"]) - 1;
                                srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                if (srRows.Length > 0)
                                {
                                    tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                    curDate.NumToDateType(tithiStart);
                                    lastIndex = 0;
                                    runLength = 0;
                                    // The same consecutive-SrNo run detection as case 2, moving i
                                    // to the run's last row.
                                    for (int j = i; j < matches.Length; j++)
                                    {
                                        runLength += 1;
                                        if ((Convert.ToInt32(matches[j]["SrNo"]) != srNo + runLength))
                                        {
                                            break;
                                        }
                                        lastIndex = j;
                                    }

                                    srNo = Convert.ToInt32(matches[lastIndex]["SrNo"]);
                                    i = lastIndex;
                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                    if (srRows.Length > 0)
                                    {
                                        tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                        bool dateFound = false;
                                        // The day walk per run: windows, then decide, advance or
                                        // stop.
                                        while (true)
                                        {
                                            scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                                            sunRise = scanDaySunRise;
                                            nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                            sunSet = astro.SunSet(astro.Days(curDate, noon));
                                            todaySunSet = sunSet;
                                            nextSunSet = astro.SunSet(sunSet + 1);
                                            dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                            nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                            nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                            nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                            windowStart = scanDaySunRise;
                                            // Only the generic window kinds are known here; named
                                            // special rules have no effect beyond falling through
                                            // to whatever window matches.
                                            if (rule.Length > 0 && rule[0] != "")
                                            {
                                                if ((rule[0] == "SR"))
                                                {
                                                    windowEnd = astro.SunRise(windowStart + 1.5);
                                                }
                                                else if ((rule[0] == "SS"))
                                                {
                                                    // SS starts at today's sunset, as in case 2.
                                                    windowStart = todaySunSet;
                                                    windowEnd = astro.SunSet(windowStart + 1);
                                                }
                                                else if ((rule[0] == "N"))
                                                {
                                                    windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                                    windowEnd = windowStart + 1;
                                                }
                                                else if ((rule[0] == "Mid"))
                                                {
                                                    windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                                    windowEnd = windowStart + 1;
                                                }
                                                else if ((rule[0] == "MR"))
                                                {
                                                    moonTime = astro.MoonRise(curDate);
                                                    windowStart = astro.Days(curDate, moonTime);
                                                    otherDate.NumToDateType(windowStart + 1);
                                                    moonTime = astro.MoonRise(otherDate);
                                                    windowEnd = astro.Days(otherDate, moonTime);
                                                }
                                                else if ((rule[0] == "MS"))
                                                {
                                                    moonTime = astro.MoonSet(curDate);
                                                    windowStart = astro.Days(curDate, moonTime);
                                                    otherDate.NumToDateType(windowStart + 1);
                                                    moonTime = astro.MoonSet(otherDate);
                                                    windowEnd = astro.Days(otherDate, moonTime);
                                                }
                                                else if ((rule[0] == "D1"))
                                                {
                                                    windowStart = sunRise + 3 * dayPart;
                                                    windowEnd = nextSunRise;
                                                }
                                                else if ((rule[0] == "D2"))
                                                {
                                                    windowStart = sunRise + 6 * dayPart;
                                                    windowEnd = nextSunRise + 3 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D3"))
                                                {
                                                    windowStart = sunRise + 9 * dayPart;
                                                    windowEnd = nextSunRise + 6 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D4"))
                                                {
                                                    windowStart = sunRise + 12 * dayPart;
                                                    windowEnd = nextSunRise + 9 * nextDayPart;
                                                }
                                                else if ((rule[0] == "D5"))
                                                {
                                                    windowStart = sunRise + 15 * dayPart;
                                                    windowEnd = nextSunRise + 12 * nextDayPart;
                                                }
                                                else if ((rule[0] == "N1"))
                                                {
                                                    windowStart = todaySunSet + 3 * nightPart;
                                                    windowEnd = nextSunSet;
                                                }
                                                else if ((rule[0] == "N2"))
                                                {
                                                    windowStart = todaySunSet + 6 * nightPart;
                                                    windowEnd = nextSunSet + 3 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N3"))
                                                {
                                                    windowStart = todaySunSet + 9 * nightPart;
                                                    windowEnd = nextSunSet + 6 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N4"))
                                                {
                                                    windowStart = todaySunSet + 12 * nightPart;
                                                    windowEnd = nextSunSet + 9 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N5"))
                                                {
                                                    windowStart = todaySunSet + 15 * nightPart;
                                                    windowEnd = nextSunSet + 12 * nextNightPart;
                                                }
                                                else if ((rule[0] == "N Mu"))
                                                {
                                                    windowStart = sunRise + 8 * dayPart;
                                                    windowEnd = nextSunRise + 7 * nextDayPart;
                                                }
                                                else if ((rule[0] == "Mid Mu"))
                                                {
                                                    windowStart = todaySunSet + 8 * nightPart;
                                                    windowEnd = nextSunSet + 7 * nextNightPart;
                                                }
                                                else if (rule[0].Contains('+'))
                                                {
                                                    if (!rule[0].EndsWith("Mu"))
                                                    {
                                                        ruleParts = rule[0].Split('+');
                                                        windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                                        windowEnd = windowStart + 1;
                                                    }
                                                    else if ((rule[0].StartsWith("SR+")))
                                                    {
                                                        ruleParts = rule[0].Split('+');
                                                        ruleParts = ruleParts[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                                    }
                                                    else if ((rule[0].StartsWith("SS+")))
                                                    {
                                                        ruleParts = rule[0].Split('+');
                                                        ruleParts = ruleParts[1].Split(' ');
                                                        windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no field 0 the window runs from sunrise to
                                                // the next sunrise.
                                                windowStart = scanDaySunRise;
                                                windowEnd = astro.SunRise(windowStart + 1.5);
                                            }
                                            // Fields 1 to 3 are parsed only when non-empty, as in
                                            // case 2.
                                            if (rule.Length >= 2 && rule[1] != "")
                                            {
                                                overlapDay = Convert.ToInt32(rule[1]);
                                            }
                                            if (rule.Length >= 3 && rule[2] != "")
                                            {
                                                gapDay = Convert.ToInt32(rule[2]);
                                            }
                                            if (rule.Length >= 4 && rule[3] != "")
                                            {
                                                dayOffset = Convert.ToInt32(rule[3]);
                                            }
                                            // The tithi is current at the window start; the
                                            // weekday is tested after dayOffset is applied.
                                            if (tithiStart < windowStart && tithiEnd < windowEnd)
                                            {
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(dayOffset);
                                                // curDate is updated only when the weekday matches,
                                                // so a mismatch leaves curDate on the unshifted day,
                                                // and the next run resets it from its own
                                                // tithiStart.
                                                if (workDate.DayOfWeek == weekday)
                                                {
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                                    {
                                                        dateText = curDate.DateToStr();
                                                        strDate.Add(count, dateText);
                                                        count += 1;
                                                    }
                                                }
                                                dateFound = true;
                                                break;
                                            }
                                            // Overlap test as before.
                                            if (tithiStart < windowStart && tithiEnd > windowEnd)
                                            {
                                                startGap = windowStart - tithiStart;
                                                endGap = tithiEnd - windowEnd;
                                                if (overlapDay == 0)
                                                {
                                                    overlapDay = 1;
                                                }
                                                if (overlapDay > 2)
                                                {
                                                    // In this case the margin tests for 3 and 4 ask
                                                    // whether the window start minus three parts is
                                                    // after tithiStart and the window end plus three
                                                    // next-day parts is after tithiEnd.
                                                    if (overlapDay == 3)
                                                    {
                                                        if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                        else if (startGap > endGap)
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                    }
                                                    else if (overlapDay == 4)
                                                    {
                                                        if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                        else if (startGap < endGap)
                                                        {
                                                            overlapDay = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapDay = 1;
                                                        }
                                                    }
                                                    else if (overlapDay == 5)
                                                    {
                                                        // Value 5 uses the same per-family units as in case
                                                        // 3.
                                                        if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                        {
                                                            if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                        {
                                                            if (windowStart - 3 * nightPart > tithiStart && windowEnd + 3 * nextNightPart > tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                        {
                                                            if (windowStart - dayPart > tithiStart && windowEnd + nextDayPart > tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                        {
                                                            if (windowStart - nightPart > tithiStart && windowEnd + nextNightPart > tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (overlapDay == 6)
                                                    {
                                                        // Value 6 is resolved exactly as in the other lunar
                                                        // cases.
                                                        if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                        {
                                                            if (windowStart - 3 * dayPart < tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                        {
                                                            if (windowStart - 3 * nightPart < tithiStart && windowEnd + 3 * nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                        {
                                                            if (windowStart - dayPart < tithiStart && windowEnd + nextDayPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                        {
                                                            if (windowStart - nightPart < tithiStart && windowEnd + nextNightPart < tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The weekday test again applies to the fully
                                                // shifted day: curDate plus overlapDay − 1 plus
                                                // dayOffset.
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(overlapDay - 1);
                                                workDate = workDate.AddDays(dayOffset);
                                                // Only a match on the chosen weekday is stored; a
                                                // day outside the range is dropped even on a match.
                                                if (workDate.DayOfWeek == weekday)
                                                {
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                                    {
                                                        dateText = curDate.DateToStr();
                                                        strDate.Add(count, dateText);
                                                        count += 1;
                                                    }
                                                }
                                                dateFound = true;
                                                break;
                                            }
                                            // Same stop rule: the walk continues only while the
                                            // tithi lies wholly after the window.
                                            if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                            workDate = workDate.AddDays(1);
                                            curDate.Day = workDate.Day;
                                            curDate.Month = workDate.Month;
                                            curDate.Year = workDate.Year;
                                        }
                                        // Gap case with the same weekday filter on curDate plus
                                        // gapDay − 1 plus dayOffset.
                                        if (!dateFound && tithiStart > windowStart && tithiEnd < windowEnd)
                                        {
                                            if (gapDay == 0)
                                            {
                                                gapDay = 1;
                                            }
                                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                            workDate = workDate.AddDays(gapDay - 1);
                                            workDate = workDate.AddDays(dayOffset);
                                            // A gap result that lands on another weekday is
                                            // dropped for this run.
                                            if (workDate.DayOfWeek == weekday)
                                            {
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                                if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                                {
                                                    dateText = curDate.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count += 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // RestoreLocation follows the search when a Place was set.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 5 starts from a civil month and day (eventVal read as month × 100 +
                    // day). It finds the first run of a tithi whose first row has SRDays at or
                    // after that day's sunrise, decides the run's day the way case 3 does but with
                    // no overlap or gap days, and then moves the result to a weekday counted from
                    // the preceding Sunday. Field 1 replaces the default tithi 14, field 2 sets
                    // weekdayBase, and field 3 sets dayOffset.
                    case 5:
                        foundDate = new DtType();
                        // The tithi from eventVal is replaced here, because in this case eventVal
                        // holds a civil month and day.
                        tithi = 14;
                        rule = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        // shift holds the weekday correction worked out at the end.
                        shift = 0;
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // This case tests only rule.Length, not whether a field is empty, so a
                        // present but empty field throws in Convert.ToInt32 and the catch passes
                        // that on.
                        if (rule.Length > 1)
                        {
                            tithi = Convert.ToInt32(rule[1]);
                        }
                        // weekdayBase counts days from Sunday: 0 means Sunday, 1 Monday, up to 6
                        // Saturday, and larger values reach into the following week.
                        if (rule.Length > 2)
                        {
                            weekdayBase = Convert.ToInt32(rule[2]);
                        }
                        if (rule.Length > 3)
                        {
                            dayOffset = Convert.ToInt32(rule[3]);
                        }
                        // For eventVal 301, the anchor is day 1 of month 3.
                        curDate.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                        curDate.Day = Convert.ToInt32((eventVal % 100));
                        curDate.Year = piday.Year;
                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                        // The anchor takes piday's year, or the next year when it falls before
                        // rangeStart; month 3, day 1 with a range starting in month 5 uses the
                        // next year.
                        if (rangeStart.CompareTo(workDate) > 0)
                        {
                            curDate.Year = piday.Year + 1;
                        }
                        // The anchor's SunRise value is the lower bound for the tithi search.
                        scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                        // This first Select only confirms that DTBinaryFile has any row at or
                        // after the anchor sunrise; the search that follows adds the Tithi filter.
                        tithiRows = DTBinaryFile.Select("SRDays>=" + scanDaySunRise, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                        if (tithiRows.Length > 0)
                        {
                            // Rows are in SRDays order, so the first match is the first occurrence
                            // at or after the anchor.
                            tithiRows = DTBinaryFile.Select("Tithi=" + tithi + " and SRDays>=" + scanDaySunRise, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            if (tithiRows.Length > 0)
                            {
                                // The row before the first match gives tithiStart, so a tithi that
                                // began just before the anchor sunrise is still taken whole.
                                srNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                if (srRows.Length > 0)
                                {
                                    tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                }
                                else
                                {
                                    if (eventTable.Rows[0]["Place"].ToString() != "")
                                    {
                                        RestoreLocation();
                                    }
                                    return count;
                                }
                                curDate.NumToDateType(tithiStart);
                                lastIndex = 0;
                                // Consecutive SrNo values from the first match extend the run to
                                // tithiEnd.
                                for (int k = 0; k < tithiRows.Length; k++)
                                {
                                    if ((Convert.ToInt32(tithiRows[k]["SrNo"]) != srNo + 1 + k))
                                    {
                                        break;
                                    }
                                    lastIndex = k;
                                }

                                srNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                if (srRows.Length > 0)
                                {
                                    tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                }
                                else
                                {
                                    if (eventTable.Rows[0]["Place"].ToString() != "")
                                    {
                                        RestoreLocation();
                                    }
                                    return count;
                                }
                                // The walk decides only which civil day holds the tithi; no rule
                                // fields adjust it.
                                bool dateFound = false;
                                while (true)
                                {
                                    // Sun times are computed only when field 0 is present; without
                                    // it the window is sunrise to next sunrise.
                                    if (rule.Length > 0 && rule[0] != "")
                                    {
                                        scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                                        sunRise = scanDaySunRise;
                                        nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                        sunSet = astro.SunSet(astro.Days(curDate, noon));
                                        todaySunSet = sunSet;
                                        nextSunSet = astro.SunSet(sunSet + 1);
                                        dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                        nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                        nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                        nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                        windowStart = scanDaySunRise;
                                        if ((rule[0] == "SR"))
                                        {
                                            windowEnd = astro.SunRise(windowStart + 1.5);
                                        }
                                        else if ((rule[0] == "SS"))
                                        {
                                            // In this case SS runs from sunrise to the sunset
                                            // asked for a day later.
                                            windowEnd = astro.SunSet(windowStart + 1);
                                        }
                                        else if ((rule[0] == "N"))
                                        {
                                            windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                            windowEnd = windowStart + 1;
                                        }
                                        else if ((rule[0] == "Mid"))
                                        {
                                            windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                            windowEnd = windowStart + 1;
                                        }
                                        else if ((rule[0] == "MR"))
                                        {
                                            moonTime = astro.MoonRise(curDate);
                                            windowStart = astro.Days(curDate, moonTime);
                                            otherDate.NumToDateType(windowStart + 1);
                                            moonTime = astro.MoonRise(otherDate);
                                            windowEnd = astro.Days(otherDate, moonTime);
                                        }
                                        else if ((rule[0] == "MS"))
                                        {
                                            moonTime = astro.MoonSet(curDate);
                                            windowStart = astro.Days(curDate, moonTime);
                                            otherDate.NumToDateType(windowStart + 1);
                                            moonTime = astro.MoonSet(otherDate);
                                            windowEnd = astro.Days(otherDate, moonTime);
                                        }
                                        else if ((rule[0] == "D1"))
                                        {
                                            windowStart = sunRise + 3 * dayPart;
                                            windowEnd = nextSunRise;
                                        }
                                        else if ((rule[0] == "D2"))
                                        {
                                            windowStart = sunRise + 6 * dayPart;
                                            windowEnd = nextSunRise + 3 * nextDayPart;
                                        }
                                        else if ((rule[0] == "D3"))
                                        {
                                            windowStart = sunRise + 9 * dayPart;
                                            windowEnd = nextSunRise + 6 * nextDayPart;
                                        }
                                        else if ((rule[0] == "D4"))
                                        {
                                            windowStart = sunRise + 12 * dayPart;
                                            windowEnd = nextSunRise + 9 * nextDayPart;
                                        }
                                        else if ((rule[0] == "D5"))
                                        {
                                            windowStart = sunRise + 15 * dayPart;
                                            windowEnd = nextSunRise + 12 * nextDayPart;
                                        }
                                        else if ((rule[0] == "N1"))
                                        {
                                            windowStart = todaySunSet + 3 * nightPart;
                                            windowEnd = nextSunSet;
                                        }
                                        else if ((rule[0] == "N2"))
                                        {
                                            windowStart = todaySunSet + 6 * nightPart;
                                            windowEnd = nextSunSet + 3 * nextNightPart;
                                        }
                                        else if ((rule[0] == "N3"))
                                        {
                                            windowStart = todaySunSet + 9 * nightPart;
                                            windowEnd = nextSunSet + 6 * nextNightPart;
                                        }
                                        else if ((rule[0] == "N4"))
                                        {
                                            windowStart = todaySunSet + 12 * nightPart;
                                            windowEnd = nextSunSet + 9 * nextNightPart;
                                        }
                                        else if ((rule[0] == "N5"))
                                        {
                                            windowStart = todaySunSet + 15 * nightPart;
                                            windowEnd = nextSunSet + 12 * nextNightPart;
                                        }
                                        else if ((rule[0] == "N Mu"))
                                        {
                                            windowStart = sunRise + 8 * dayPart;
                                            windowEnd = nextSunRise + 7 * nextDayPart;
                                        }
                                        else if ((rule[0] == "Mid Mu"))
                                        {
                                            windowStart = todaySunSet + 8 * nightPart;
                                            windowEnd = nextSunSet + 7 * nextNightPart;
                                        }
                                        else if (rule[0].Contains('+'))
                                        {
                                            if (!rule[0].EndsWith("Mu"))
                                            {
                                                ruleParts = rule[0].Split('+');
                                                windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                                windowEnd = windowStart + 1;
                                            }
                                            else if ((rule[0].StartsWith("SR+")))
                                            {
                                                ruleParts = rule[0].Split('+');
                                                ruleParts = ruleParts[1].Split(' ');
                                                windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                                windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                            }
                                            else if ((rule[0].StartsWith("SS+")))
                                            {
                                                ruleParts = rule[0].Split('+');
                                                ruleParts = ruleParts[1].Split(' ');
                                                windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                                windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Default window when field 0 is empty.
                                        windowStart = astro.SunRise(astro.Days(curDate, noon));
                                        windowEnd = astro.SunRise(windowStart + 1.5);
                                    }
                                    // Both deciding branches keep curDate as it is. overlapDay,
                                    // gapDay and dayOffset play no part here, and the result is
                                    // copied into foundDate only when it lies in range.
                                    if (tithiStart < windowStart && tithiEnd < windowEnd)
                                    {
                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                        curDate.Day = workDate.Day;
                                        curDate.Month = workDate.Month;
                                        curDate.Year = workDate.Year;
                                        if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                        {
                                            foundDate = curDate;
                                        }
                                        dateFound = true;
                                        break;
                                    }
                                    // A tithi covering the whole window also keeps today; this
                                    // case has no day-2 choice.
                                    if (tithiStart < windowStart && tithiEnd > windowEnd)
                                    {
                                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                        curDate.Day = workDate.Day;
                                        curDate.Month = workDate.Month;
                                        curDate.Year = workDate.Year;
                                        if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                        {
                                            foundDate = curDate;
                                        }
                                        dateFound = true;
                                        break;
                                    }
                                    // Same stop rule as the other lunar walks.
                                    if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                    {
                                        break;
                                    }
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(1);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                }
                                // A tithi inside one window without touching its edges takes that
                                // day, again only when in range.
                                if (!dateFound && tithiStart > windowStart && tithiEnd < windowEnd)
                                {
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        foundDate = curDate;
                                    }
                                }
                                // foundDate was created fresh for this case; the weekday step runs
                                // only once one of its Day, Month or Year fields is nonzero.
                                if (foundDate.Day != 0 || foundDate.Month != 0 || foundDate.Year != 0)
                                {
                                    workDate = new DateTime(foundDate.Year, foundDate.Month, foundDate.Day);
                                    shift = 0;
                                    // Monday through Saturday count as 1 to 6 and Sunday as 0, and
                                    // shift = weekdayBase minus that number, so the result lands
                                    // weekdayBase days after the Sunday on or before the found
                                    // day. A Wednesday with weekdayBase 5 moves 2 days on to
                                    // Friday; the same day with weekdayBase 0 moves 3 days back to
                                    // Sunday.
                                    if (workDate.DayOfWeek == DayOfWeek.Monday)
                                    {
                                        shift = weekdayBase - 1;
                                    }
                                    if (workDate.DayOfWeek == DayOfWeek.Tuesday)
                                    {
                                        shift = weekdayBase - 2;
                                    }
                                    if (workDate.DayOfWeek == DayOfWeek.Wednesday)
                                    {
                                        shift = weekdayBase - 3;
                                    }
                                    if (workDate.DayOfWeek == DayOfWeek.Thursday)
                                    {
                                        shift = weekdayBase - 4;
                                    }
                                    if (workDate.DayOfWeek == DayOfWeek.Friday)
                                    {
                                        shift = weekdayBase - 5;
                                    }
                                    if (workDate.DayOfWeek == DayOfWeek.Saturday)
                                    {
                                        shift = weekdayBase - 6;
                                    }
                                    // A Sunday takes shift = weekdayBase, since its own count is
                                    // 0.
                                    if (workDate.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        shift = weekdayBase;
                                    }
                                    // dayOffset is added after the weekday move.
                                    workDate = workDate.AddDays(shift);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    // The range test is applied again, since the weekday move and
                                    // offset can carry the date outside the range.
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                }
                            }
                        }
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 6 dates a single moment computed by findDate. While that moment is computed,
                    // the ayanamsa setting on GlobalFunction is switched to the one named by field
                    // 4, default 'L', and it is written back at the end of the case. The result is
                    // the sunrise day of the moment if that day's window opens after it, otherwise
                    // the next day, and dayOffset from field 3 is then added.
                    case 6:
                        // curDate starts on rangeStart but is replaced once the event moment is
                        // known.
                        curDate.Day = rangeStart.Day;
                        curDate.Month = rangeStart.Month;
                        curDate.Year = rangeStart.Year;
                        rule = new string[] { "" };
                        dayOffset = 0;
                        ayanamsaChar = 'L';
                        // The current index is saved before the switch so it can be written back
                        // after the search.
                        savedAyanamsa = GlobalFunction.OptAyanamsaIndex;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        // Place is applied before findDate, so the computation and the sun times below
                        // use it.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // Fields 3 and 4 are read only when field 0 is non-empty; fields 1 and 2
                        // are not read in this case.
                        if (rule.Length > 0 && rule[0] != "")
                        {
                            if (rule.Length > 3 && rule[3] != "")
                            {
                                dayOffset = Convert.ToInt32(rule[3]);
                            }
                            // Field 4 must be exactly one character for Convert.ToChar; a longer
                            // value throws and the catch passes that on.
                            if (rule.Length > 4 && rule[4] != "")
                            {
                                ayanamsaChar = Convert.ToChar(rule[4]);
                            }
                        }
                        // GetAyanamsaIndex maps the character to the index stored on
                        // GlobalFunction, and the name field is set to the same character, so both
                        // describe the same choice during the computation.
                        GlobalFunction.OptAyanamsaIndex = Convert.ToByte(astro.GetAyanamsaIndex(ayanamsaChar));
                        GlobalFunction.OptAyanamsaName = ayanamsaChar;
                        // findDate receives rangeStart, rangeEnd and the EventMaster row's EventVal
                        // column rather than the eventVal argument; its result, converted to
                        // double, is the event moment on the day-number scale.
                        eventTime = Convert.ToDouble(findDate(rangeStart, rangeEnd, Convert.ToInt32(eventTable.Rows[0]["EventVal"])));
                        // curDate becomes the civil day of the SunRise value for that moment, and
                        // that day's window is tested next.
                        scanDaySunRise = astro.SunRise(eventTime);
                        curDate.NumToDateType(scanDaySunRise);
                        // Sun times and parts are computed only when field 0 is present.
                        if (rule.Length > 0 && rule[0] != "")
                        {
                            scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                            sunRise = scanDaySunRise;
                            nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                            sunSet = astro.SunSet(astro.Days(curDate, noon));
                            todaySunSet = sunSet;
                            nextSunSet = astro.SunSet(sunSet + 1);
                            dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                            nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                            nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                            nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                            windowStart = scanDaySunRise;
                            // SR starts at that day's sunrise; the window end is not used in this
                            // case's decision.
                            if ((rule[0] == "SR"))
                            {
                                windowEnd = astro.SunRise(windowStart + 1.5);
                            }
                            else if ((rule[0] == "SS"))
                            {
                                // In this case SS starts at sunrise.
                                windowEnd = astro.SunSet(windowStart + 1);
                            }
                            else if ((rule[0] == "N"))
                            {
                                windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                windowEnd = windowStart + 1;
                            }
                            else if ((rule[0] == "Mid"))
                            {
                                windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                windowEnd = windowStart + 1;
                            }
                            else if ((rule[0] == "MR"))
                            {
                                moonTime = astro.MoonRise(curDate);
                                windowStart = astro.Days(curDate, moonTime);
                                otherDate.NumToDateType(windowStart + 1);
                                moonTime = astro.MoonRise(otherDate);
                                windowEnd = astro.Days(otherDate, moonTime);
                            }
                            else if ((rule[0] == "MS"))
                            {
                                moonTime = astro.MoonSet(curDate);
                                windowStart = astro.Days(curDate, moonTime);
                                otherDate.NumToDateType(windowStart + 1);
                                moonTime = astro.MoonSet(otherDate);
                                windowEnd = astro.Days(otherDate, moonTime);
                            }
                            else if ((rule[0] == "NSR"))
                            {
                                // NSR, recognised only in this case, moves the window start to the
                                // next sunrise, found 1.5 days after scanDaySunRise.
                                windowStart = astro.SunRise(scanDaySunRise + 1.5);
                            }
                            else if ((rule[0] == "D1"))
                            {
                                windowStart = sunRise + 3 * dayPart;
                                windowEnd = nextSunRise;
                            }
                            else if ((rule[0] == "D2"))
                            {
                                windowStart = sunRise + 6 * dayPart;
                                windowEnd = nextSunRise + 3 * nextDayPart;
                            }
                            else if ((rule[0] == "D3"))
                            {
                                windowStart = sunRise + 9 * dayPart;
                                windowEnd = nextSunRise + 6 * nextDayPart;
                            }
                            else if ((rule[0] == "D4"))
                            {
                                windowStart = sunRise + 12 * dayPart;
                                windowEnd = nextSunRise + 9 * nextDayPart;
                            }
                            else if ((rule[0] == "D5"))
                            {
                                windowStart = sunRise + 15 * dayPart;
                                windowEnd = nextSunRise + 12 * nextDayPart;
                            }
                            else if ((rule[0] == "N1"))
                            {
                                windowStart = todaySunSet + 3 * nightPart;
                                windowEnd = nextSunSet;
                            }
                            else if ((rule[0] == "N2"))
                            {
                                windowStart = todaySunSet + 6 * nightPart;
                                windowEnd = nextSunSet + 3 * nextNightPart;
                            }
                            else if ((rule[0] == "N3"))
                            {
                                windowStart = todaySunSet + 9 * nightPart;
                                windowEnd = nextSunSet + 6 * nextNightPart;
                            }
                            else if ((rule[0] == "N4"))
                            {
                                windowStart = todaySunSet + 12 * nightPart;
                                windowEnd = nextSunSet + 9 * nextNightPart;
                            }
                            else if ((rule[0] == "N5"))
                            {
                                windowStart = todaySunSet + 15 * nightPart;
                                windowEnd = nextSunSet + 12 * nextNightPart;
                            }
                            else if ((rule[0] == "N Mu"))
                            {
                                windowStart = sunRise + 8 * dayPart;
                                windowEnd = nextSunRise + 7 * nextDayPart;
                            }
                            else if ((rule[0] == "Mid Mu"))
                            {
                                windowStart = todaySunSet + 8 * nightPart;
                                windowEnd = nextSunSet + 7 * nextNightPart;
                            }
                            else if (rule[0].Contains('+'))
                            {
                                if (!rule[0].EndsWith("Mu"))
                                {
                                    ruleParts = rule[0].Split('+');
                                    windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                    windowEnd = windowStart + 1;
                                }
                                else if ((rule[0].StartsWith("SR+")))
                                {
                                    ruleParts = rule[0].Split('+');
                                    ruleParts = ruleParts[1].Split(' ');
                                    windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                    windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                }
                                else if ((rule[0].StartsWith("SS+")))
                                {
                                    ruleParts = rule[0].Split('+');
                                    ruleParts = ruleParts[1].Split(' ');
                                    windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                    windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                }
                            }
                        }
                        else
                        {
                            // With no field 0, the window starts at the sunrise of curDate.
                            windowStart = astro.SunRise(astro.Days(curDate, noon));
                            windowEnd = astro.SunRise(windowStart + 1.5);
                        }
                        // A window that opens after the event moment keeps the sunrise day, while
                        // a window that opens at or before it moves one day on. If the window
                        // starts at 1000.25 and the event is at 1000.40, the window opened first,
                        // so the next day is chosen before dayOffset is added.
                        if (windowStart > eventTime)
                        {
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            workDate = workDate.AddDays(dayOffset);
                            curDate.Day = workDate.Day;
                            curDate.Month = workDate.Month;
                            curDate.Year = workDate.Year;
                            if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                            {
                                dateText = curDate.DateToStr();
                                strDate.Add(count, dateText);
                                count += 1;
                            }
                        }
                        else
                        {
                            // The event came first or at the same moment, so the result is the
                            // next civil day plus dayOffset.
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            workDate = workDate.AddDays(1);
                            workDate = workDate.AddDays(dayOffset);
                            curDate.Day = workDate.Day;
                            curDate.Month = workDate.Month;
                            curDate.Year = workDate.Year;
                            if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                            {
                                dateText = curDate.DateToStr();
                                strDate.Add(count, dateText);
                                count += 1;
                            }
                        }
                        // RestoreLocation follows under the same non-empty Place test.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        // The saved index is written back, and the name field is recomputed from
                        // it through GetAyanamsaChar.
                        GlobalFunction.OptAyanamsaIndex = Convert.ToByte(savedAyanamsa);
                        GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);

                        break;

                    // Case 7 dates an event with two CalculateTransit searches for degree 8 with
                    // argument 3. The first search runs from piday's noon. The second runs from a
                    // point estimated from a mean lunation count so that it lands in the wanted
                    // month. The day is then pushed forward by a sunset test and a moonset test
                    // and moved by dayOffset.
                    case 7:
                        monthlyFlag = 0;
                        rule = new string[] { "" };
                        placeParts = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        transitDegree = 0;
                        lunations = 0;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        // SpecialRule supplies the window kind and fields 1 to 3, as in case 2.
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // MasikFestivalFlag is read, but this case produces at most one
                        // date.
                        if ((Convert.ToInt32(eventTable.Rows[0]["MasikFestivalFlag"]) == 1))
                        {
                            monthlyFlag = 1;
                        }
                        matches = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                        if ((Convert.ToInt32(eventTable.Rows[0]["MasikFestivalFlag"]) == 1))
                        {
                            monthlyFlag = 1;
                        }
                        // transitDegree is fixed at 8 for this case and passed to CalculateTransit
                        // with argument 3, while the mansion searches pass 2.
                        transitDegree = 8;
                        overlapDay = 0;
                        gapDay = 0;
                        dayOffset = 0;
                        // The first search starts at piday's noon; its result sets curDate and the
                        // sun times for the window below.
                        transitDays = astro.Days(piday, noon);
                        tithiStart = CalculateTransit(transitDays, transitDegree, 3, 1);
                        transitDays = tithiStart;
                        // curDate takes the civil day of the first search result.
                        curDate.NumToDateType(tithiStart);
                        scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                        sunRise = scanDaySunRise;
                        nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                        sunSet = astro.SunSet(astro.Days(curDate, noon));
                        todaySunSet = sunSet;
                        nextSunSet = astro.SunSet(sunSet + 1);
                        dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                        nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                        nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                        nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                        windowStart = scanDaySunRise;
                        // The window is built from that day's sun times, using the same kinds as
                        // case 2.
                        if (rule.Length > 0 && rule[0] != "")
                        {
                            if ((rule[0] == "SR"))
                            {
                                windowEnd = astro.SunRise(windowStart + 1.5);
                            }
                            else if ((rule[0] == "SS"))
                            {
                                // SS starts at today's sunset in this case.
                                windowStart = todaySunSet;
                                windowEnd = astro.SunSet(windowStart + 1);
                            }
                            else if ((rule[0] == "N"))
                            {
                                windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                windowEnd = windowStart + 1;
                            }
                            else if ((rule[0] == "Mid"))
                            {
                                windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                windowEnd = windowStart + 1;
                            }
                            else if ((rule[0] == "MR"))
                            {
                                moonTime = astro.MoonRise(curDate);
                                windowStart = astro.Days(curDate, moonTime);
                                otherDate.NumToDateType(windowStart + 1);
                                moonTime = astro.MoonRise(otherDate);
                                windowEnd = astro.Days(otherDate, moonTime);
                            }
                            else if ((rule[0] == "MS"))
                            {
                                moonTime = astro.MoonSet(curDate);
                                windowStart = astro.Days(curDate, moonTime);
                                otherDate.NumToDateType(windowStart + 1);
                                moonTime = astro.MoonSet(otherDate);
                                windowEnd = astro.Days(otherDate, moonTime);
                            }
                            else if ((rule[0] == "D1"))
                            {
                                windowStart = sunRise + 3 * dayPart;
                                windowEnd = nextSunRise;
                            }
                            else if ((rule[0] == "D2"))
                            {
                                windowStart = sunRise + 6 * dayPart;
                                windowEnd = nextSunRise + 3 * nextDayPart;
                            }
                            else if ((rule[0] == "D3"))
                            {
                                windowStart = sunRise + 9 * dayPart;
                                windowEnd = nextSunRise + 6 * nextDayPart;
                            }
                            else if ((rule[0] == "D4"))
                            {
                                windowStart = sunRise + 12 * dayPart;
                                windowEnd = nextSunRise + 9 * nextDayPart;
                            }
                            else if ((rule[0] == "D5"))
                            {
                                windowStart = sunRise + 15 * dayPart;
                                windowEnd = nextSunRise + 12 * nextDayPart;
                            }
                            else if ((rule[0] == "N1"))
                            {
                                windowStart = todaySunSet + 3 * nightPart;
                                windowEnd = nextSunSet;
                            }
                            else if ((rule[0] == "N2"))
                            {
                                windowStart = todaySunSet + 6 * nightPart;
                                windowEnd = nextSunSet + 3 * nextNightPart;
                            }
                            else if ((rule[0] == "N3"))
                            {
                                windowStart = todaySunSet + 9 * nightPart;
                                windowEnd = nextSunSet + 6 * nextNightPart;
                            }
                            else if ((rule[0] == "N4"))
                            {
                                windowStart = todaySunSet + 12 * nightPart;
                                windowEnd = nextSunSet + 9 * nextNightPart;
                            }
                            else if ((rule[0] == "N5"))
                            {
                                windowStart = todaySunSet + 15 * nightPart;
                                windowEnd = nextSunSet + 12 * nextNightPart;
                            }
                            else if ((rule[0] == "N Mu"))
                            {
                                windowStart = sunRise + 8 * dayPart;
                                windowEnd = nextSunRise + 7 * nextDayPart;
                            }
                            else if ((rule[0] == "Mid Mu"))
                            {
                                windowStart = todaySunSet + 8 * nightPart;
                                windowEnd = nextSunSet + 7 * nextNightPart;
                            }
                            else if (rule[0].Contains('+'))
                            {
                                if (!rule[0].EndsWith("Mu"))
                                {
                                    ruleParts = rule[0].Split('+');
                                    windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                    windowEnd = windowStart + 1;
                                }
                                else if ((rule[0].StartsWith("SR+")))
                                {
                                    ruleParts = rule[0].Split('+');
                                    ruleParts = ruleParts[1].Split(' ');
                                    windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                    windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                }
                                else if ((rule[0].StartsWith("SS+")))
                                {
                                    ruleParts = rule[0].Split('+');
                                    ruleParts = ruleParts[1].Split(' ');
                                    windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                    windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                }
                            }
                        }
                        else
                        {
                            // With no field 0, the window runs from sunrise to the next sunrise.
                            windowStart = scanDaySunRise;
                            windowEnd = astro.SunRise(windowStart + 1.5);
                        }
                        // Fields 1 to 3 are parsed when non-empty; only dayOffset affects this
                        // case's result.
                        if (rule.Length >= 2 && rule[1] != "")
                        {
                            overlapDay = Convert.ToInt32(rule[1]);
                        }
                        if (rule.Length >= 3 && rule[2] != "")
                        {
                            gapDay = Convert.ToInt32(rule[2]);
                        }
                        if (rule.Length >= 4 && rule[3] != "")
                        {
                            dayOffset = Convert.ToInt32(rule[3]);
                        }
                        // transitDays is reset to the noon of the first search's day before the
                        // month estimate.
                        transitDays = astro.Days(curDate, noon);
                        // transitDays / 29.531 counts mean lunations on the day-number scale, and
                        // 9 + 17040 is added to that count; Convert.ToInt32 rounds to the nearest
                        // whole number.
                        lunations = Convert.ToInt32(transitDays / 29.531) + 9 + 17040;
                        // lunarMonth is Modulo(lunations, 12) + 1.
                        lunarMonth = Convert.ToInt32(Astronomy.Modulo(lunations, 12d)) + 1;
                        // The search point moves forward by (Modulo(month − lunarMonth, 12) − 1)
                        // lunations plus 10 days. For month 5 and lunarMonth 3, with an Modulo result
                        // of 2, that is 29.531 + 10 = 39.531 days ahead.
                        transitDays = transitDays + (Astronomy.Modulo(month - lunarMonth, 12d) - 1) * 29.531 + 10.0;
                        // The second search for degree 8 from that point gives the moment whose
                        // civil day is examined next.
                        tithiStart = CalculateTransit(transitDays, transitDegree, 3, 1);
                        curDate.NumToDateType(tithiStart);
                        todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                        // A result after that day's sunset moves curDate to the next civil day,
                        // and that day's sunset is then used for the moonset test.
                        if (tithiStart > todaySunSet)
                        {
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            workDate = workDate.AddDays(1);
                            curDate.Day = workDate.Day;
                            curDate.Month = workDate.Month;
                            curDate.Year = workDate.Year;
                            todaySunSet = astro.SunSet(astro.Days(curDate, noon));
                        }
                        // MoonSetInDouble gives curDate's moonset as a number.
                        moonSetTime = astro.MoonSetInDouble(curDate);
                        // todaySunSet is replaced by ToLocalHours's result before the comparison.
                        todaySunSet = ToLocalHours(ref todaySunSet);
                        // When the moonset comes less than 0.75 after that value, one more day is
                        // added.
                        if (moonSetTime - todaySunSet < 0.75)
                        {
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            workDate = workDate.AddDays(1);
                            curDate.Day = workDate.Day;
                            curDate.Month = workDate.Month;
                            curDate.Year = workDate.Year;
                        }
                        // dayOffset from field 3 is applied last.
                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                        workDate = workDate.AddDays(dayOffset);
                        curDate.Day = workDate.Day;
                        curDate.Month = workDate.Month;
                        curDate.Year = workDate.Year;
                        // This branch stores its date only when it lies between rangeStart and
                        // rangeEnd.
                        if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                        {
                            dateText = curDate.DateToStr();
                            strDate.Add(count, dateText);
                            count += 1;
                        }
                        // RestoreLocation follows under the same Place test.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 8 dates the start of a span of several days. It first runs the
                    // lunar-month search of case 2 without named rules. When dayOffset from field
                    // 3 is positive, it treats that number as a day count and searches again for
                    // the tithi extraDays later. The first date found is the result, moved back
                    // one day when the second date minus extraDays falls before it.
                    case 8:
                        monthlyFlag = 0;
                        rule = new string[] { "" };
                        placeParts = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        // passCount counts completed first passes; the outer loop stops on its
                        // second pass.
                        passCount = 0;
                        firstDate = new DateTime();
                        lastDate = new DateTime();
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }

                        // skipAdjust marks the path where no second search was made, so firstDate
                        // is not used.
                        bool skipAdjust = false;
                        // The outer loop runs at most twice. The first pass stores firstDate and
                        // moves tithi on; the second pass breaks on passCount and leaves its
                        // result in curDate.
                        while (true)
                        {
                            // The Mah filter follows AdhikMahRule exactly as in case 2, and on the
                            // second pass uses the advanced tithi and possibly the next month.
                            if ((Convert.ToInt32(eventTable.Rows[0]["AdhikMahRule"]) == 1))
                            {
                                if ((tithi < 16))
                                {
                                    matches = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12 - 1) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                }
                                else
                                {
                                    matches = DTBinaryFile.Select("(Mah=" + (month - 1) + " or Mah=" + (month + 12) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                }
                            }
                            else
                            {
                                matches = DTBinaryFile.Select("Mah=" + (month - 1) + " and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            }
                            if ((Convert.ToInt32(eventTable.Rows[0]["MasikFestivalFlag"]) == 1))
                            {
                                monthlyFlag = 1;
                            }
                            // With no matching rows, curDate keeps its earlier value and dayOffset
                            // stays 0.
                            if (matches.Length > 0)
                            {
                                // Runs are measured as in case 2; fields are reset per run.
                                for (int i = 0; i < matches.Length; i++)
                                {
                                    overlapDay = 0;
                                    gapDay = 0;
                                    dayOffset = 0;
                                    // The row before the first match gives tithiStart.
                                    srNo = Convert.ToInt32(matches[i]["SrNo"]) - 1;
                                    srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                    if (srRows.Length > 0)
                                    {
                                        tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                        curDate.NumToDateType(tithiStart);
                                        lastIndex = 0;
                                        runLength = 0;
                                        for (int j = i; j < matches.Length; j++)
                                        {
                                            runLength += 1;
                                            if ((Convert.ToInt32(matches[j]["SrNo"]) != srNo + runLength))
                                            {
                                                break;
                                            }
                                            lastIndex = j;
                                        }

                                        srNo = Convert.ToInt32(matches[lastIndex]["SrNo"]);
                                        i = lastIndex;
                                        srRows = DTBinaryFile.Select("SrNo=" + srNo);
                                        if (srRows.Length > 0)
                                        {
                                            tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                            bool dateFound = false;
                                            // The day walk uses the same windows and tests as case
                                            // 2, but it only moves curDate; nothing is stored
                                            // until the outer loop ends.
                                            while (true)
                                            {
                                                scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                                                sunRise = scanDaySunRise;
                                                nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                                sunSet = astro.SunSet(astro.Days(curDate, noon));
                                                todaySunSet = sunSet;
                                                nextSunSet = astro.SunSet(sunSet + 1);
                                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                                nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                                nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                                nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                                windowStart = scanDaySunRise;
                                                // Field 0 selects the window; named special rules
                                                // have no branches here.
                                                if (rule.Length > 0 && rule[0] != "")
                                                {
                                                    if ((rule[0] == "SR"))
                                                    {
                                                        windowEnd = astro.SunRise(windowStart + 1.5);
                                                    }
                                                    else if ((rule[0] == "SS"))
                                                    {
                                                        // SS starts at today's sunset in this case.
                                                        windowStart = todaySunSet;
                                                        windowEnd = astro.SunSet(windowStart + 1);
                                                    }
                                                    else if ((rule[0] == "N"))
                                                    {
                                                        windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                                        windowEnd = windowStart + 1;
                                                    }
                                                    else if ((rule[0] == "Mid"))
                                                    {
                                                        windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                                        windowEnd = windowStart + 1;
                                                    }
                                                    else if ((rule[0] == "MR"))
                                                    {
                                                        moonTime = astro.MoonRise(curDate);
                                                        windowStart = astro.Days(curDate, moonTime);
                                                        otherDate.NumToDateType(windowStart + 1);
                                                        moonTime = astro.MoonRise(otherDate);
                                                        windowEnd = astro.Days(otherDate, moonTime);
                                                    }
                                                    else if ((rule[0] == "MS"))
                                                    {
                                                        moonTime = astro.MoonSet(curDate);
                                                        windowStart = astro.Days(curDate, moonTime);
                                                        otherDate.NumToDateType(windowStart + 1);
                                                        moonTime = astro.MoonSet(otherDate);
                                                        windowEnd = astro.Days(otherDate, moonTime);
                                                    }
                                                    else if ((rule[0] == "D1"))
                                                    {
                                                        windowStart = sunRise + 3 * dayPart;
                                                        windowEnd = nextSunRise;
                                                    }
                                                    else if ((rule[0] == "D2"))
                                                    {
                                                        windowStart = sunRise + 6 * dayPart;
                                                        windowEnd = nextSunRise + 3 * nextDayPart;
                                                    }
                                                    else if ((rule[0] == "D3"))
                                                    {
                                                        windowStart = sunRise + 9 * dayPart;
                                                        windowEnd = nextSunRise + 6 * nextDayPart;
                                                    }
                                                    else if ((rule[0] == "D4"))
                                                    {
                                                        windowStart = sunRise + 12 * dayPart;
                                                        windowEnd = nextSunRise + 9 * nextDayPart;
                                                    }
                                                    else if ((rule[0] == "D5"))
                                                    {
                                                        windowStart = sunRise + 15 * dayPart;
                                                        windowEnd = nextSunRise + 12 * nextDayPart;
                                                    }
                                                    else if ((rule[0] == "N1"))
                                                    {
                                                        windowStart = todaySunSet + 3 * nightPart;
                                                        windowEnd = nextSunSet;
                                                    }
                                                    else if ((rule[0] == "N2"))
                                                    {
                                                        windowStart = todaySunSet + 6 * nightPart;
                                                        windowEnd = nextSunSet + 3 * nextNightPart;
                                                    }
                                                    else if ((rule[0] == "N3"))
                                                    {
                                                        windowStart = todaySunSet + 9 * nightPart;
                                                        windowEnd = nextSunSet + 6 * nextNightPart;
                                                    }
                                                    else if ((rule[0] == "N4"))
                                                    {
                                                        windowStart = todaySunSet + 12 * nightPart;
                                                        windowEnd = nextSunSet + 9 * nextNightPart;
                                                    }
                                                    else if ((rule[0] == "N5"))
                                                    {
                                                        windowStart = todaySunSet + 15 * nightPart;
                                                        windowEnd = nextSunSet + 12 * nextNightPart;
                                                    }
                                                    else if ((rule[0] == "N Mu"))
                                                    {
                                                        windowStart = sunRise + 8 * dayPart;
                                                        windowEnd = nextSunRise + 7 * nextDayPart;
                                                    }
                                                    else if ((rule[0] == "Mid Mu"))
                                                    {
                                                        windowStart = todaySunSet + 8 * nightPart;
                                                        windowEnd = nextSunSet + 7 * nextNightPart;
                                                    }
                                                    else if (rule[0].Contains('+'))
                                                    {
                                                        if (!rule[0].EndsWith("Mu"))
                                                        {
                                                            ruleParts = rule[0].Split('+');
                                                            windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                                            windowEnd = windowStart + 1;
                                                        }
                                                        else if ((rule[0].StartsWith("SR+")))
                                                        {
                                                            ruleParts = rule[0].Split('+');
                                                            ruleParts = ruleParts[1].Split(' ');
                                                            windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                                            windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                                        }
                                                        else if ((rule[0].StartsWith("SS+")))
                                                        {
                                                            ruleParts = rule[0].Split('+');
                                                            ruleParts = ruleParts[1].Split(' ');
                                                            windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                                            windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    windowStart = scanDaySunRise;
                                                    windowEnd = astro.SunRise(windowStart + 1.5);
                                                }
                                                // Fields 1 to 3 are parsed when non-empty, and
                                                // dayOffset also serves as the span length after the
                                                // loop.
                                                if (rule.Length >= 2 && rule[1] != "")
                                                {
                                                    overlapDay = Convert.ToInt32(rule[1]);
                                                }
                                                if (rule.Length >= 3 && rule[2] != "")
                                                {
                                                    gapDay = Convert.ToInt32(rule[2]);
                                                }
                                                if (rule.Length >= 4 && rule[3] != "")
                                                {
                                                    dayOffset = Convert.ToInt32(rule[3]);
                                                }
                                                // Results are kept in curDate only; no range check
                                                // or Hashtable write happens inside the passes.
                                                if (tithiStart < windowStart && tithiEnd < windowEnd)
                                                {
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(dayOffset);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    dateFound = true;
                                                    break;
                                                }
                                                // Overlap resolution mirrors case 4's rules.
                                                if (tithiStart < windowStart && tithiEnd > windowEnd)
                                                {
                                                    startGap = windowStart - tithiStart;
                                                    endGap = tithiEnd - windowEnd;
                                                    if (overlapDay == 0)
                                                    {
                                                        overlapDay = 1;
                                                    }
                                                    if (overlapDay > 2)
                                                    {
                                                        // Value 3 uses the same double-margin test as case 4
                                                        // before falling back to comparing the gaps.
                                                        if (overlapDay == 3)
                                                        {
                                                            if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else if (startGap > endGap)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                        }
                                                        else if (overlapDay == 4)
                                                        {
                                                            if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                            else if (startGap < endGap)
                                                            {
                                                                overlapDay = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapDay = 1;
                                                            }
                                                        }
                                                        else if (overlapDay == 5)
                                                        {
                                                            if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                            {
                                                                if (windowStart - 3 * dayPart > tithiStart && windowEnd + 3 * nextDayPart > tithiEnd)
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                            }
                                                            else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                            {
                                                                if (windowStart - 3 * nightPart > tithiStart && windowEnd + 3 * nextNightPart > tithiEnd)
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                            }
                                                            else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                            {
                                                                if (windowStart - dayPart > tithiStart && windowEnd + nextDayPart > tithiEnd)
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                            }
                                                            else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                            {
                                                                if (windowStart - nightPart > tithiStart && windowEnd + nextNightPart > tithiEnd)
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                            }
                                                        }
                                                        else if (overlapDay == 6)
                                                        {
                                                            if (rule[0] == "D1" || rule[0] == "D2" || rule[0] == "D3" || rule[0] == "D4" || rule[0] == "D5")
                                                            {
                                                                if (windowStart - 3 * dayPart < tithiStart && windowEnd + 3 * nextDayPart < tithiEnd)
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                            }
                                                            else if (rule[0] == "N1" || rule[0] == "N2" || rule[0] == "N3" || rule[0] == "N4" || rule[0] == "N5")
                                                            {
                                                                if (windowStart - 3 * nightPart < tithiStart && windowEnd + 3 * nextNightPart < tithiEnd)
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                            }
                                                            else if (rule[0] == "N Mu" || rule[0].StartsWith("SR+"))
                                                            {
                                                                if (windowStart - dayPart < tithiStart && windowEnd + nextDayPart < tithiEnd)
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                            }
                                                            else if (rule[0] == "Mid Mu" || rule[0].StartsWith("SS+"))
                                                            {
                                                                if (windowStart - nightPart < tithiStart && windowEnd + nextNightPart < tithiEnd)
                                                                {
                                                                    overlapDay = 2;
                                                                }
                                                                else
                                                                {
                                                                    overlapDay = 1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // curDate moves by overlapDay − 1 and dayOffset, so
                                                    // firstDate includes the offset.
                                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                    workDate = workDate.AddDays(overlapDay - 1);
                                                    workDate = workDate.AddDays(dayOffset);
                                                    curDate.Day = workDate.Day;
                                                    curDate.Month = workDate.Month;
                                                    curDate.Year = workDate.Year;
                                                    dateFound = true;
                                                    break;
                                                }
                                                // Same stop rule as the other walks.
                                                if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                                {
                                                    break;
                                                }
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(1);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                            }
                                            // Gap case: curDate plus gapDay − 1 plus dayOffset.
                                            if (!dateFound && tithiStart > windowStart && tithiEnd < windowEnd)
                                            {
                                                if (gapDay == 0)
                                                {
                                                    gapDay = 1;
                                                }
                                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                                workDate = workDate.AddDays(gapDay - 1);
                                                workDate = workDate.AddDays(dayOffset);
                                                curDate.Day = workDate.Day;
                                                curDate.Month = workDate.Month;
                                                curDate.Year = workDate.Year;
                                            }
                                            // Without the monthly flag only the first run is used.
                                            if (monthlyFlag == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // dayOffset here is the value left by the last run handled, which is
                            // field 3 as parsed, or 0 when no run matched. Zero or less ends the
                            // loop with skipAdjust set and keeps curDate as found.
                            if (dayOffset <= 0)
                            {
                                skipAdjust = true;
                                break;
                            }
                            // Field 3 of 3 gives extraDays 2, and the second pass looks for tithi
                            // + 2.
                            extraDays = dayOffset - 1;
                            // On the second pass passCount is 1, so the loop ends here with the
                            // later date in curDate.
                            if (passCount != 0)
                            {
                                break;
                            }
                            // The tithi moves on by extraDays for the second search.
                            tithi += extraDays;
                            // A tithi past 30 wraps into the next month: tithi 29 with extraDays 3
                            // gives 32, month becomes Modulo(month + 1, 12) and tithi becomes Modulo(32,
                            // 30).
                            if (tithi > 30)
                            {
                                month = Convert.ToInt32(Astronomy.Modulo(month + 1, 12d));
                                tithi = Convert.ToInt32(Astronomy.Modulo(tithi, 30d));
                            }
                            // firstDate is taken from curDate as the first pass left it, so it
                            // already includes that pass's dayOffset shift.
                            firstDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            passCount += 1;
                        }
                        // The reconciliation below runs only when both searches were made.
                        if (!skipAdjust)
                        {
                            // If the last day minus extraDays is before firstDate, firstDate moves
                            // one day earlier. Last day 110, extraDays 2 and first day 109 give
                            // 108 < 109, so the result is day 108.
                            lastDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            if (lastDate.AddDays(-extraDays).CompareTo(firstDate) < 0)
                            {
                                firstDate = firstDate.AddDays(-1);
                            }
                            // The final answer is firstDate, not the later date.
                            curDate.Day = firstDate.Day;
                            curDate.Month = firstDate.Month;
                            curDate.Year = firstDate.Year;
                        }
                        // Only the final date of this case passes through the inclusive range test
                        // and is stored.
                        workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                        if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                        {
                            dateText = curDate.DateToStr();
                            strDate.Add(count, dateText);
                            count += 1;
                        }
                        // RestoreLocation follows under the same Place test.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;

                    // Case 9 lists every passage of mansion value 4 over the year. From each
                    // search point it finds the crossings at which values 4 and 5 begin, then
                    // walks days until a window opens during that span. It records that day and
                    // jumps 20 days on to look for the next passage, stopping once a crossing
                    // reaches the range's last noon.
                    case 9:
                        // The first search point is rangeStart.
                        curDate.Day = rangeStart.Day;
                        curDate.Month = rangeStart.Month;
                        curDate.Year = rangeStart.Year;
                        otherDate.Day = rangeEnd.Day;
                        otherDate.Month = rangeEnd.Month;
                        otherDate.Year = rangeEnd.Year;
                        // rangeEndDays is the noon of rangeEnd, the bound that stops the year
                        // loop.
                        rangeEndDays = astro.Days(otherDate, noon);
                        // monthlyFlag is set from the row but not used to stop this loop.
                        monthlyFlag = 0;
                        rule = new string[] { "" };
                        placeParts = new string[] { "" };
                        dayOffset = 0;
                        overlapDay = 0;
                        gapDay = 0;
                        transitDegree = 0;
                        query = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, "LeoMaster", true);
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            string place = eventTable.Rows[0]["Place"].ToString();
                            placeParts = place.Split(new string[] { placeSeparator }, StringSplitOptions.None);
                            SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        if (eventTable.Rows[0]["SpecialRule"].ToString() != "")
                        {
                            string specialRule = eventTable.Rows[0]["SpecialRule"].ToString();
                            rule = specialRule.Split(',');
                        }
                        // MasikFestivalFlag is read, but each passage is recorded regardless.
                        if ((Convert.ToInt32(eventTable.Rows[0]["MasikFestivalFlag"]) == 1))
                        {
                            monthlyFlag = 1;
                        }
                        // Each pass of this loop finds one passage.
                        while (true)
                        {
                            // The mansion value at this search point's sunrise is read first.
                            sunRise = astro.SunRise(astro.Days(curDate, noon));
                            moonDegree = astro.CalcDegreePanchang(2, sunRise);
                            nakshatra = (Byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360d) * 3 / 40) + 1);
                            // If the value is already 4 at this sunrise, the search point moves
                            // back three days so the crossing into 4 is found from before it
                            // began.
                            if (nakshatra == 4)
                            {
                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                workDate = workDate.AddDays(-3);
                                curDate.Day = workDate.Day;
                                curDate.Month = workDate.Month;
                                curDate.Year = workDate.Year;
                            }
                            // Sunrise is recomputed for the possibly moved search point.
                            sunRise = astro.SunRise(astro.Days(curDate, noon));
                            nakshatra = 3;
                            // Modulo(3, 27) × 40/3 gives 40 for a result of 3; by the floor(d × 3/40)
                            // + 1 mapping, 40 is where value 4 begins.
                            transitTime = Astronomy.Modulo(nakshatra, 27d);
                            transitTime = CalculateTransit(sunRise, transitTime * 40 / 3, 2, 1);
                            // Modulo(4, 27) × 40/3 gives 53.33 for a result of 4, where value 5
                            // begins, so transitTime to nextTransitTime is the span of value 4.
                            nextTransitTime = Astronomy.Modulo(nakshatra + 1, 27d);
                            nextTransitTime = CalculateTransit(sunRise, nextTransitTime * 40 / 3, 2, 1);
                            // The walk starts on the sunrise day of the crossing, found through
                            // SunRise(transitTime), while curDate still holds the search point.
                            scanDaySunRise = astro.SunRise(transitTime);
                            // dateFound separates a decided passage from the gap and overlap cases
                            // after the walk.
                            bool dateFound = false;
                            // The walk compares the span with each day's window, in the same
                            // pattern as the tithi walks.
                            while (true)
                            {
                                // Sun times are derived from scanDaySunRise; sunset here comes from
                                // SunSet(scanDaySunRise) rather than from curDate's noon.
                                sunRise = scanDaySunRise;
                                nextSunRise = astro.SunRise(scanDaySunRise + 1.5);
                                sunSet = astro.SunSet(scanDaySunRise);
                                todaySunSet = sunSet;
                                nextSunSet = astro.SunSet(sunSet + 1);
                                dayPart = (astro.TimeNum(todaySunSet) - astro.TimeNum(sunRise)) / 15d / 24d;
                                nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(todaySunSet) + 24d) / 15d / 24d;
                                nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
                                nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24d) / 15d / 24d;
                                windowStart = scanDaySunRise;
                                // Window kinds are applied only when field 0 is present.
                                if (rule.Length > 0 && rule[0] != "")
                                {
                                    // In this case SR starts at the next sunrise, one day after
                                    // scanDaySunRise, and ends at the sunrise after that.
                                    if ((rule[0] == "SR"))
                                    {
                                        windowStart = astro.SunRise(scanDaySunRise + 1.5);
                                        windowEnd = astro.SunRise(windowStart + 1.5);
                                    }
                                    else if ((rule[0] == "SS"))
                                    {
                                        // SS starts at the sunset derived from scanDaySunRise.
                                        windowStart = todaySunSet;
                                        windowEnd = astro.SunSet(windowStart + 1);
                                    }
                                    else if ((rule[0] == "N"))
                                    {
                                        windowStart = scanDaySunRise + 0.5 - noon.NumToHours(scanDaySunRise) / 24d;
                                        windowEnd = windowStart + 1;
                                    }
                                    else if ((rule[0] == "Mid"))
                                    {
                                        windowStart = scanDaySunRise + 1 - noon.NumToHours(scanDaySunRise) / 24d;
                                        windowEnd = windowStart + 1;
                                    }
                                    else if ((rule[0] == "MR"))
                                    {
                                        moonTime = astro.MoonRise(curDate);
                                        windowStart = astro.Days(curDate, moonTime);
                                        otherDate.NumToDateType(windowStart + 1);
                                        moonTime = astro.MoonRise(otherDate);
                                        windowEnd = astro.Days(otherDate, moonTime);
                                    }
                                    else if ((rule[0] == "MS"))
                                    {
                                        moonTime = astro.MoonSet(curDate);
                                        windowStart = astro.Days(curDate, moonTime);
                                        otherDate.NumToDateType(windowStart + 1);
                                        moonTime = astro.MoonSet(otherDate);
                                        windowEnd = astro.Days(otherDate, moonTime);
                                    }
                                    else if ((rule[0] == "D1"))
                                    {
                                        windowStart = sunRise + 3 * dayPart;
                                        windowEnd = nextSunRise;
                                    }
                                    else if ((rule[0] == "D2"))
                                    {
                                        windowStart = sunRise + 6 * dayPart;
                                        windowEnd = nextSunRise + 3 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D3"))
                                    {
                                        windowStart = sunRise + 9 * dayPart;
                                        windowEnd = nextSunRise + 6 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D4"))
                                    {
                                        windowStart = sunRise + 12 * dayPart;
                                        windowEnd = nextSunRise + 9 * nextDayPart;
                                    }
                                    else if ((rule[0] == "D5"))
                                    {
                                        windowStart = sunRise + 15 * dayPart;
                                        windowEnd = nextSunRise + 12 * nextDayPart;
                                    }
                                    else if ((rule[0] == "N1"))
                                    {
                                        windowStart = todaySunSet + 3 * nightPart;
                                        windowEnd = nextSunSet;
                                    }
                                    else if ((rule[0] == "N2"))
                                    {
                                        windowStart = todaySunSet + 6 * nightPart;
                                        windowEnd = nextSunSet + 3 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N3"))
                                    {
                                        windowStart = todaySunSet + 9 * nightPart;
                                        windowEnd = nextSunSet + 6 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N4"))
                                    {
                                        windowStart = todaySunSet + 12 * nightPart;
                                        windowEnd = nextSunSet + 9 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N5"))
                                    {
                                        windowStart = todaySunSet + 15 * nightPart;
                                        windowEnd = nextSunSet + 12 * nextNightPart;
                                    }
                                    else if ((rule[0] == "N Mu"))
                                    {
                                        windowStart = sunRise + 8 * dayPart;
                                        windowEnd = nextSunRise + 7 * nextDayPart;
                                    }
                                    else if ((rule[0] == "Mid Mu"))
                                    {
                                        windowStart = todaySunSet + 8 * nightPart;
                                        windowEnd = nextSunSet + 7 * nextNightPart;
                                    }
                                    else if (rule[0].Contains('+'))
                                    {
                                        if (!rule[0].EndsWith("Mu"))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            windowStart = scanDaySunRise + (Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4)) / 24;
                                            windowEnd = windowStart + 1;
                                        }
                                        else if ((rule[0].StartsWith("SR+")))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            ruleParts = ruleParts[1].Split(' ');
                                            windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
                                            windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
                                        }
                                        else if ((rule[0].StartsWith("SS+")))
                                        {
                                            ruleParts = rule[0].Split('+');
                                            ruleParts = ruleParts[1].Split(' ');
                                            windowStart = todaySunSet + Convert.ToDouble(ruleParts[0]) * nightPart;
                                            windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no field 0, the window runs from sunrise to the next sunrise.
                                    windowEnd = astro.SunRise(windowStart + 1.5);
                                }
                                // Fields 1 to 3 are parsed when non-empty, on every pass.
                                if (rule.Length >= 2 && rule[1] != "")
                                {
                                    overlapDay = Convert.ToInt32(rule[1]);
                                }
                                if (rule.Length >= 3 && rule[2] != "")
                                {
                                    gapDay = Convert.ToInt32(rule[2]);
                                }
                                if (rule.Length >= 4 && rule[3] != "")
                                {
                                    dayOffset = Convert.ToInt32(rule[3]);
                                }
                                // The span began before the window opened and ended before it
                                // closed, so curDate becomes windowStart's civil day plus
                                // dayOffset.
                                if (transitTime < windowStart && nextTransitTime < windowEnd)
                                {
                                    // Here curDate is taken from windowStart itself, so a window
                                    // that opens after midnight dates the result to that later
                                    // day.
                                    curDate.NumToDateType(windowStart);
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                    dateFound = true;
                                    break;
                                }
                                // The walk continues only while the span lies wholly after the
                                // window.
                                if (!(transitTime > windowStart) || !(nextTransitTime > windowEnd))
                                {
                                    break;
                                }
                                // curDate moves one day forward.
                                workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                workDate = workDate.AddDays(1);
                                curDate.Day = workDate.Day;
                                curDate.Month = workDate.Month;
                                curDate.Year = workDate.Year;
                                // scanDaySunRise is recomputed from the new curDate's noon, so the next pass
                                // measures the following day.
                                scanDaySunRise = astro.SunRise(astro.Days(curDate, noon));
                            }
                            // If no day was decided, the span's position relative to the last
                            // window examined chooses the result.
                            if (!dateFound)
                            {
                                // The span sits inside one window, so the result is the sunrise
                                // day of transitTime plus gapDay − 1 plus dayOffset.
                                if (transitTime > windowStart && nextTransitTime < windowEnd)
                                {
                                    if (gapDay == 0)
                                    {
                                        gapDay = 1;
                                    }
                                    // The gap date is counted from the crossing's sunrise day, not
                                    // from the last window examined.
                                    sunRise = astro.SunRise(transitTime);
                                    curDate.NumToDateType(sunRise);
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(gapDay - 1);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                }
                                else if (transitTime < windowStart && nextTransitTime > windowEnd)
                                {
                                    // The span covers the window, so the result is the sunrise day
                                    // of transitTime plus overlapDay − 1 plus dayOffset. Values 3
                                    // to 6 are not resolved in this case.
                                    if (overlapDay == 0)
                                    {
                                        overlapDay = 1;
                                    }
                                    // The overlap date is also counted from the crossing's sunrise
                                    // day.
                                    sunRise = astro.SunRise(transitTime);
                                    curDate.NumToDateType(sunRise);
                                    workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                                    workDate = workDate.AddDays(overlapDay - 1);
                                    workDate = workDate.AddDays(dayOffset);
                                    curDate.Day = workDate.Day;
                                    curDate.Month = workDate.Month;
                                    curDate.Year = workDate.Year;
                                    if (rangeStart.CompareTo(workDate) <= 0 && rangeEnd.CompareTo(workDate) >= 0)
                                    {
                                        dateText = curDate.DateToStr();
                                        strDate.Add(count, dateText);
                                        count += 1;
                                    }
                                }
                            }
                            // The year loop ends once a crossing is at or past the range's last
                            // noon.
                            if (!(transitTime < rangeEndDays))
                            {
                                break;
                            }
                            // Otherwise curDate moves 20 days on from the day just recorded or
                            // last examined, and the search repeats from there.
                            workDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                            workDate = workDate.AddDays(20);
                            curDate.Day = workDate.Day;
                            curDate.Month = workDate.Month;
                            curDate.Year = workDate.Year;
                        }
                        // RestoreLocation follows under the same Place test.
                        if (eventTable.Rows[0]["Place"].ToString() != "")
                        {
                            RestoreLocation();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return count;
        }
	}
}
