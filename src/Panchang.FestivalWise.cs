/*
 * Turns one event rule into calendar dates for twenty consecutive yearly windows, returning how
 * many it found and storing them as strings keyed 0, 1, 2. After checking the start date against
 * the transit header's range, each pass loads DTBinaryFile for the window plus two days either
 * side and branches on the event category. Most branches find the SRDays span over which a chosen
 * Tithi or arc holds, compare it with an observance moment on a candidate day and the same moment
 * a day later, and shift the day by offsets from the event's SpecialRule text. Place and ayanamsa
 * settings are switched per event and restored afterwards.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Returns how many dates were stored in strDate, whose keys run 0, 1, 2 in the order found
        /// and whose values are DateToStr strings. eventVal packs two numbers as hundreds and
        /// remainder (1015 gives 10 and 15): cases 1 and 5 read them as month and day, the other
        /// cases as a Mah-related value and a Tithi, and case 4 uses the first to choose a weekday.
        /// eventCat picks the branch. eventID selects the EventMaster row whose Place, SpecialRule,
        /// AdhikMahRule, MasikFestivalFlag and EventVal columns steer that branch. Any exception
        /// stops the work and is passed on to the caller.
        /// </summary>
        public int PanchangFestivalWise(DtType piday, double eventVal, int eventCat, int eventID, String eventText, out Hashtable strDate)
        {
            Astronomy astro;
            double seeking = 0;
            string strsql = "";
            // tptime and tetime end up as sunrise day numbers for the transit header's start and
            // end, so the range test below compares a sunrise with a sunrise.
            double tptime = 0, tetime = 0;
            // The table is created before the try block, so the caller gets an empty table rather
            // than an unassigned one when the method returns early.
            strDate = new Hashtable();
            string dt = string.Empty;
            TmType rt, DT;
            rt = new TmType();
            DT = new TmType();
            // rt is fixed at noon. Every astro.Days(date, rt) below turns a calendar date into the
            // day number for 12:00 of that date, and that number is then handed to SunRise, SunSet
            // and the other lookups.
            rt.StrToTmType("12:00:00");
            // cnt is both the return value and the next key for strDate, so the keys stay dense
            // from 0 and Hashtable.Add never meets a duplicate key.
            int cnt = 0;
            try
            {
                astro = new Astronomy();
                // The sunrise of the start date, reached from its noon day number. This is the
                // only value checked against the transit range.
                seeking = astro.SunRise(astro.Days(piday, rt));
                strsql = "Select StartDate from TransitHeader";
                // The scalar from TransitHeader is converted to double and used as a day number.
                // Moving it to its sunrise makes both ends of the range comparable with seeking.
                tptime = Convert.ToDouble(DBModule.GetExecuteScalar(strsql, "LeoMaster", true));
                tptime = astro.SunRise(tptime);
                // A start date whose sunrise comes before the range start returns 0 with strDate
                // empty, and no year is searched.
                if (seeking < tptime)
                {
                    return cnt;
                }
                // The end of the range is read only after the start check has passed.
                strsql = "Select EndDate from TransitHeader";
                tetime = Convert.ToDouble(DBModule.GetExecuteScalar(strsql, "LeoMaster", true));
                tetime = astro.SunRise(tetime);
                // Likewise, a start past the range end returns 0. The year loop below does not
                // repeat this test for later years.
                if (seeking > tetime)
                {
                    return cnt;
                }

                DtType di2 = new DtType();
                DtType din = new DtType();
                DtType tmpDt = new DtType();
                DtType foundDate = new DtType();
                DateTime d = new DateTime(), d1 = new DateTime(), d2 = new DateTime(), d3 = new DateTime();
                DateTime dv2;
                DateTime firstDate = new DateTime(), secondDate = new DateTime();
                // Sets shared GlobalFunction values before any astronomy work in the loop. Lmt1 is
                // always kept exactly 2000 below Lmt.
                GlobalFunction.Lmt = 12964.0;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                String[] hut = eventGroupIds.Split(',');

                // pdfr holds the rows whose Tithi (and Mah, where used) match the event. pdfdr
                // holds the rows of a neighbouring or secondary lookup. erfd holds the single row
                // fetched by SrNo, which is read for its SRDays.
                DataRow[] pdfr = null, pdfdr = null, erfd = null;
                int mahmas = 0, drbk = 0;
                // cm2 and cb2 are one fifteenth of the current day's TimeNum day span and night
                // span, each divided by 24 so they can be added to day numbers. cm and cb are the
                // same for the next day. startGap and endGap measure how far a span reaches past
                // the two observance moments. ss1v holds the current sunset before it is copied.
                double cm2 = 0, cm = 0, cb2 = 0, cb = 0, ss1v = 0, startGap = 0, endGap = 0;
                double sunrise = 0;
                // ev/ev2 and sev/sev2 are today's and the next day's sunrise and sunset. evntNo is
                // the observance moment on the candidate day and greetq its counterpart a day
                // later. ot1 and ot2 bound the target span. kv and nv bound a neighbouring Tithi's
                // span. is1 and is2 are CalcDegreePanchang values that are turned into arc
                // indexes.
                double ev = 0, ev2 = 0, sev = 0, sev2 = 0, kv = 0, nv = 0, evntNo = 0, greetq = 0, ot1 = 0, ot2 = 0, is1 = 0, is2 = 0;
                // Arc indexes from the 27-way split used by the named rules. A byte is wide enough
                // because the formula gives 1 to 27 for reduced inputs from 0 up to 360.
                byte ek1 = 0, ek2 = 0;
                string[] retArray = null, gHeight = null;
                // Separator for the Place column. Parts 2, 3 and 4 of the split are passed to
                // Change_Place.
                string spar = "*#*";
                // tSNo tracks SrNo values while walking runs. igap picks which of two days gets
                // the event when the span covers both moments, secondSlot picks the day when the
                // span falls between them, and eventIN is an extra day shift. wDay serves case 5
                // and savedAyanamsa serves case 6.
                int tSNo = 0, eventIN = 0, igap = 0, secondSlot = 0, adjust = 0, wDay = 0, numVal = 0, savedAyanamsa = 0;
                double startDays = 0, moonSet = 0, transitDeg = 0, transitTime = 0, endDays = 0, nakEnd = 0, aSR = 0, aSS1 = 0;
                // Default ayanamsa letter for case 6 when SpecialRule supplies none.
                char ayanChar = 'L';
                binaryRowIndex = 0;
                dt = "";
                int lunation = 0, lunarMonth = 0, MasikFestivalFlag = 0;
                int passCount = 0, shiftDays = 0;
                string syn = "";
                DataTable dtEvent = new DataTable();
                int fk = 0;
                DayOfWeek weekDay = DayOfWeek.Monday;
                // Rows come back in SRDays order. The run detection below expects each next row in
                // a Select result to have an SrNo one higher, so it depends on this order matching
                // SrNo order.
                string sortOrder = "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC";
                DtType di = new DtType();
                // di is a separate copy of the start date, so the loop bound di.Year + 20 stays
                // fixed while piday.Year is overwritten on each pass.
                di.StrToDtType(piday.DateToStr());
                // eventVal packs two numbers: 1015 gives mahmas = 10 and drbk = 15, and 114 gives
                // 1 and 14. Cases 1 and 5 repeat the same split for month and day, and case 5
                // later replaces drbk.
                mahmas = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                drbk = Convert.ToInt32(eventVal % 100.0);
                double dv1 = 0;

                // Twenty passes, one per yearly window, starting at the start date's year. Each
                // pass may add zero, one or, with MasikFestivalFlag or in case 9, several dates.
                for (int year = di.Year; year < di.Year + 20; year++)
                {
                    fk = 0;
                    // From here piday.Year carries the pass year. Cases 1, 5 and 7 and the window
                    // setup read it.
                    piday.Year = year;
                    di2.Day = 1;
                    di2.Month = piday.Month;
                    di2.Year = piday.Year;
                    // Window for this pass: d2 is the first of the start month in the pass year, d
                    // is the day before the same date a year later, d1 is two days before d2, and
                    // d3 is two days after that anniversary. For a start of 15 Mar 2024, d2 = 1
                    // Mar 2024, d = 28 Feb 2025, d1 = 28 Feb 2024 (2024 has 29 February) and d3 =
                    // 3 Mar 2025. Day 1 of any month is valid, so these constructors cannot throw.
                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                    d1 = dv2.AddDays(-2);
                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                    dv2 = dv2.AddYears(1);
                    d3 = dv2.AddDays(2);
                    d2 = new DateTime(di2.Year, di2.Month, di2.Day);
                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                    dv2 = dv2.AddYears(1);
                    dv2 = dv2.AddDays(-1);
                    d = dv2;
                    // di2 starts at d1. A case that finds no run leaves it there, and because d1
                    // lies before d2, no date can be stored from it.
                    di2.Day = d1.Day;
                    di2.Month = d1.Month;
                    di2.Year = d1.Year;
                    // din marks d3 for the table load. Later it is reused as scratch for moonrise
                    // and moonset lookups.
                    din = new DtType();
                    din.Day = d3.Day;
                    din.Month = d3.Month;
                    din.Year = d3.Year;
                    // Loads DTBinaryFile for d1 to d3. Every Select in the switch reads this
                    // table, so it has to be filled before the switch runs. The range passed runs
                    // two days past the window on each side.
                    FillBinaryData(di2, din);

                    // eventCat picks the rule family. An unknown value falls to default and adds
                    // nothing in any year.
                    switch (eventCat)
                    {
                        // Case 1 is a fixed month and day from eventVal; for example, 114 gives 14
                        // January. The date is tried in the pass year first and then in the next
                        // year, because the window runs from the start month to just before it a
                        // year on.
                        case 1:
                            di2.Month = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                            di2.Day = Convert.ToInt32(eventVal % 100.0);
                            di2.Year = piday.Year;
                            // An impossible month and day pair, such as 230, makes the DateTime
                            // constructor throw, and the catch passes that on to the caller.
                            // 29 February in a common year has no date, so that year's try stores nothing.
                            if (di2.Month == 2 && di2.Day == 29 && !DateTime.IsLeapYear(di2.Year))
                                dv2 = d1;
                            else
                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            // Both bounds are inclusive: the date must be on or after d2 and on or
                            // before d.
                            if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                            {
                                dt = di2.DateToStr();
                                strDate.Add(cnt, dt);
                                cnt++;
                                // This break leaves the switch, not the year loop, so the
                                // next-year try is skipped once the pass-year date has matched.
                                break;
                            }
                            // The second try is one year on. With a March 2024 start and eventVal
                            // 114, 14 Jan 2024 falls before d2, so 14 Jan 2025 is the date stored
                            // for this pass.
                            di2.Year = piday.Year + 1;
                            if (di2.Month == 2 && di2.Day == 29 && !DateTime.IsLeapYear(di2.Year))
                                dv2 = d1;
                            else
                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                            {
                                dt = di2.DateToStr();
                                strDate.Add(cnt, dt);
                                cnt++;
                            }
                            break;

                        // Case 2 matches Mah and Tithi from eventVal and has named SpecialRule
                        // behaviours. Each run of consecutive matching rows in DTBinaryFile forms
                        // one span. A daily walk finds where the span sits against the observance
                        // moments and picks the day.
                        case 2:
                            // The rule fields are reset at the start of each pass so a previous
                            // year's values do not carry over before the EventMaster row is read
                            // again.
                            retArray = new string[] { "" };
                            hut = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            // The EventMaster row is fetched again on every pass. Rows[0] is read
                            // directly, so a missing row throws and the catch passes that on.
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            // A non-empty Place switches the location for this event's
                            // calculations. The OldPlace call at the end of the case, guarded by
                            // the same test, switches it back.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                // Place must split into at least five parts on the separator.
                                // Parts 2, 3 and 4 go to Change_Place; fewer parts throw into the
                                // catch, which passes that on with the place still unchanged.
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            // SpecialRule is comma-separated: field 0 is the rule name, followed
                            // by igap, secondSlot and eventIN as integers. Without it, retArray
                            // stays a single empty string and the default sunrise-to-sunrise test
                            // applies.
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            // AdhikMahRule = 1 widens the Mah match to a second value. Otherwise
                            // only Mah = mahmas - 1 is taken.
                            if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                            {
                                // For eventVal 1015 (mahmas 10, drbk 15) this selects Mah 9 or 21.
                                // For 1020 (drbk 20, at or past the 16 cut) it selects Mah 9 or
                                // 22.
                                if (drbk < 16)
                                    pdfr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + drbk, sortOrder);
                                else
                                    pdfr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + drbk, sortOrder);
                            }
                            else
                                pdfr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + drbk, sortOrder);

                            // With MasikFestivalFlag = 1, every run of the Tithi in the window is
                            // processed and each can add a date. Otherwise the run loop stops
                            // after the first run whose two bounding rows were both found.
                            if (Convert.ToInt32(dtEvent.Rows[0]["MasikFestivalFlag"]) == 1) MasikFestivalFlag = 1;

                            if (pdfr.Length > 0)
                            {
                                // Each pass of this loop handles one run of consecutive SrNo
                                // values. pp is moved to the run's last row below, so the loop
                                // increment lands on the next run.
                                for (int pp = 0; pp < pdfr.Length; pp++)
                                {
                                    igap = 0;
                                    secondSlot = 0;
                                    eventIN = 0;
                                    // The row just before the run's first row (SrNo - 1) supplies
                                    // ot1, the SRDays at which the span starts. A run whose first
                                    // row has no predecessor in the table is skipped entirely.
                                    tSNo = Convert.ToInt32(pdfr[pp]["SrNo"]) - 1;
                                    erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                    if (erfd.Length > 0)
                                    {
                                        // ot1 is the lower bound of the span being placed.
                                        ot1 = Convert.ToDouble(erfd[0]["SRDays"]);
                                        // The day walk starts on the calendar day of ot1.
                                        di2.NumToDateType(ot1);
                                        numVal = 0;
                                        fk = 0;
                                        // Finds the last row of the run. fk counts 1, 2, 3, and
                                        // each row must have SrNo = tSNo + fk. With SrNo values
                                        // 40, 41, 42 and 57 from pp = 0, tSNo is 39, the fourth
                                        // row fails (57 ≠ 43), and numVal ends at 2.
                                        for (int ll = pp; ll < pdfr.Length; ll++)
                                        {
                                            fk++;
                                            if (Convert.ToInt32(pdfr[ll]["SrNo"]) != (tSNo + fk))
                                            {
                                                break;
                                            }
                                            numVal = ll;
                                        }

                                        // tSNo now holds the last SrNo of the run, whose SRDays
                                        // becomes ot2, the end of the span.
                                        tSNo = Convert.ToInt32(pdfr[numVal]["SrNo"]);
                                        // Skipping pp ahead keeps the remaining rows of this run
                                        // from being treated as new runs.
                                        pp = numVal;

                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                        if (erfd.Length > 0)
                                        {
                                            // ot2 is the upper bound of the span. If this row is
                                            // missing, the run is dropped without a date.
                                            ot2 = Convert.ToDouble(erfd[0]["SRDays"]);
                                            // Walks forward day by day from ot1's date, comparing
                                            // [ot1, ot2] with the day's moment evntNo and the next
                                            // day's greetq. The walk advances only while the span
                                            // starts after evntNo and ends after greetq. It ends
                                            // either by placing a date or with a break that hands
                                            // over to the between-moments test after the loop.
                                            while (true)
                                            {
                                                // sunrise is a class field, so this walk also
                                                // changes shared state that other members may read.
                                                sunrise = astro.SunRise(astro.Days(di2, rt));
                                                ev = sunrise;
                                                // SunRise of a day number 1.5 days on is used here
                                                // as the following day's sunrise. The same + 1.5
                                                // form recurs wherever the code needs a next-day
                                                // sunrise.
                                                ev2 = astro.SunRise(sunrise + 1.5);
                                                // Sunset for the same noon day number. The following
                                                // lines take the sunset one day later.
                                                ss1v = astro.SunSet(astro.Days(di2, rt));
                                                sev = ss1v;
                                                sev2 = astro.SunSet(ss1v + 1.0);
                                                // cm2 is (sunset − sunrise) in TimeNum units, over
                                                // 15 and then over 24, so it can be added to day
                                                // numbers. cb2 is (sunrise − sunset + 24) over 15
                                                // and 24, the night counterpart. If TimeNum gives
                                                // 6.0 and 18.0, then cm2 = 12 / 15 / 24 ≈ 0.0333 and
                                                // cb2 is the same. cm and cb repeat this for the
                                                // next day's pair.
                                                cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                                cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                                cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                                cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                                // Unless a rule moves it, the observance moment is
                                                // this day's sunrise.
                                                evntNo = sunrise;

                                                // Rule names outside this exclusion list use the
                                                // generic moment table inside this branch. Janma,
                                                // Krish, Holika, Dash and Vaman get moments in the
                                                // branches below. The other named rules (Eka, Vid,
                                                // PVid, Nav, SDurga, SPuja, SAva, SBali, SVisar) and
                                                // an empty rule fall to the final sunrise-to-sunrise
                                                // default and are adjusted later.
                                                if ((retArray.Length > 0 && retArray[0] != "") && (retArray[0] != "Eka" && retArray[0] != "Vid" && retArray[0] != "PVid" && retArray[0] != "Holika" && retArray[0] != "Nav" && retArray[0] != "Dash" && retArray[0] != "Janma" && retArray[0] != "Krish" && retArray[0] != "Rath" && retArray[0] != "Vaman" && retArray[0] != "SDurga" && retArray[0] != "SPuja" && retArray[0] != "SAva" && retArray[0] != "SBali" && retArray[0] != "SVisar"))
                                                {
                                                    if (retArray[0] == "SR")
                                                    {
                                                        // SR compares today's sunrise with the next sunrise.
                                                        greetq = astro.SunRise(evntNo + 1.5);
                                                    }
                                                    else if (retArray[0] == "SS")
                                                    {
                                                        // SS moves the moment to today's sunset and its
                                                        // counterpart to the next sunset.
                                                        evntNo = sev;
                                                        greetq = astro.SunSet(evntNo + 1.0);
                                                    }
                                                    else if (retArray[0] == "N")
                                                    {
                                                        // N moves the sunrise back by NumToHours(sunrise)/24
                                                        // and forward by 0.5. With a sunrise at 6 h on day
                                                        // 100.25, this gives 100.25 − 0.25 + 0.5 = 100.5.
                                                        // The counterpart is exactly one day later.
                                                        evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                                        greetq = evntNo + 1;
                                                    }
                                                    else if (retArray[0] == "Mid")
                                                    {
                                                        // Mid is the same as N but a full day forward, so a
                                                        // 6 h sunrise at 100.25 gives a moment of 101.0,
                                                        // with the counterpart at 102.0.
                                                        evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                        greetq = evntNo + 1.0;
                                                    }
                                                    else if (retArray[0] == "MR")
                                                    {
                                                        // MR turns the moonrise on di2 into a day number,
                                                        // sets din to the day after that moment, and uses
                                                        // the next moonrise as the counterpart.
                                                        DT = astro.MoonRise(di2);
                                                        evntNo = astro.Days(di2, DT);
                                                        din.NumToDateType(evntNo + 1.0);
                                                        DT = astro.MoonRise(din);
                                                        greetq = astro.Days(din, DT);
                                                    }
                                                    else if (retArray[0] == "MS")
                                                    {
                                                        // MS builds the moonset pair the same way as MR
                                                        // builds the moonrise pair.
                                                        DT = astro.MoonSet(di2);
                                                        evntNo = astro.Days(di2, DT);
                                                        din.NumToDateType(evntNo + 1.0);
                                                        DT = astro.MoonSet(din);
                                                        greetq = astro.Days(din, DT);
                                                    }
                                                    else if (retArray[0] == "D1")
                                                    {
                                                        // D1 to D5 place the moment 3, 6, 9, 12 or 15
                                                        // fifteenths of daylight after sunrise, and the
                                                        // counterpart three fifteenths earlier on the next
                                                        // day; D1's counterpart is the next sunrise itself.
                                                        // 15 × cm2 adds the whole TimeNum daylight span over
                                                        // 24, so D5 lands at the end of today's daylight.
                                                        evntNo = ev + 3.0 * cm2;
                                                        greetq = ev2;
                                                    }
                                                    else if (retArray[0] == "D2")
                                                    {
                                                        // D2 compares six fifteenths into today's daylight
                                                        // with three into tomorrow's.
                                                        evntNo = ev + 6.0 * cm2;
                                                        greetq = ev2 + 3.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D3")
                                                    {
                                                        // D3 compares nine fifteenths today with six
                                                        // tomorrow.
                                                        evntNo = ev + 9.0 * cm2;
                                                        greetq = ev2 + 6.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D4")
                                                    {
                                                        // D4 compares twelve fifteenths today with nine
                                                        // tomorrow.
                                                        evntNo = ev + 12.0 * cm2;
                                                        greetq = ev2 + 9.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D5")
                                                    {
                                                        // D5 compares the full daylight today with twelve
                                                        // fifteenths tomorrow.
                                                        evntNo = ev + 15.0 * cm2;
                                                        greetq = ev2 + 12.0 * cm;
                                                    }
                                                    else if (retArray[0] == "N1")
                                                    {
                                                        // N1 to N5 mirror D1 to D5 over the night, stepping
                                                        // from sunset by fifteenths of the night span cb2
                                                        // today and cb tomorrow. N1's counterpart is the
                                                        // next sunset itself.
                                                        evntNo = sev + 3.0 * cb2;
                                                        greetq = sev2;
                                                    }
                                                    else if (retArray[0] == "N2")
                                                    {
                                                        // N2 compares six night fifteenths after today's
                                                        // sunset with three after tomorrow's.
                                                        evntNo = sev + 6.0 * cb2;
                                                        greetq = sev2 + 3.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N3")
                                                    {
                                                        evntNo = sev + 9.0 * cb2;
                                                        greetq = sev2 + 6.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N4")
                                                    {
                                                        evntNo = sev + 12.0 * cb2;
                                                        greetq = sev2 + 9.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N5")
                                                    {
                                                        evntNo = sev + 15.0 * cb2;
                                                        greetq = sev2 + 12.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N Mu")
                                                    {
                                                        // N Mu compares eight fifteenths of today's daylight
                                                        // with seven of tomorrow's. It is tested before the
                                                        // '+' forms, so an exact "N Mu" never reaches them.
                                                        evntNo = ev + 8.0 * cm2;
                                                        greetq = ev2 + 7.0 * cm;
                                                    }
                                                    else if (retArray[0] == "Mid Mu")
                                                    {
                                                        // Mid Mu is the night version of N Mu, counted from
                                                        // sunset with cb2 and cb.
                                                        evntNo = sev + 8.0 * cb2;
                                                        greetq = sev2 + 7.0 * cb;
                                                    }
                                                    else if (retArray[0].Contains('+') == true)
                                                    {
                                                        // A '+' rule without the Mu suffix, such as SR+5,
                                                        // takes the number after '+' times 0.4, over 24,
                                                        // past sunrise: 5 × 0.4 / 24 ≈ 0.0833 of a day. The
                                                        // counterpart is one day later. The text before '+'
                                                        // is not read on this path.
                                                        if (retArray[0].EndsWith("Mu") != true)
                                                        {
                                                            gHeight = retArray[0].Split('+');
                                                            evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                            greetq = evntNo + 1;
                                                        }
                                                        else if (retArray[0].StartsWith("SR+") == true)
                                                        {
                                                            // SR+n Mu splits the text after '+' on the space and
                                                            // uses its first part as the count. SR+5 Mu gives
                                                            // sunrise + 5 × cm2 against next sunrise + 5 × cm.
                                                            gHeight = retArray[0].Split('+');
                                                            gHeight = gHeight[1].Split(' ');
                                                            evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                            greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                                        }
                                                        else if (retArray[0].StartsWith("SS+") == true)
                                                        {
                                                            // SS+n Mu does the same from sunset with night
                                                            // fifteenths. SS+4 Mu gives sunset + 4 × cb2 against
                                                            // next sunset + 4 × cb.
                                                            gHeight = retArray[0].Split('+');
                                                            gHeight = gHeight[1].Split(' ');
                                                            evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                            greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                                        }
                                                    }
                                                }
                                                else if (retArray[0] == "Janma")
                                                {
                                                    // Janma uses the Mid moment, a full day past the
                                                    // start of the sunrise's date, against one day
                                                    // later. Its arc checks come in the spanning
                                                    // situation.
                                                    evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                    greetq = evntNo + 1;
                                                }
                                                else if (retArray[0] == "Krish")
                                                {
                                                    // Krish uses the same moment as Janma. The two
                                                    // differ only in the arc checks below.
                                                    evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                    greetq = evntNo + 1;
                                                }
                                                else if (retArray[0] == "Holika")
                                                {
                                                    // Holika uses three fifteenths of the night after
                                                    // sunset, against the next sunset, the same pair as
                                                    // N1.
                                                    evntNo = sev + 3.0 * cb2;
                                                    greetq = sev2;
                                                }
                                                else if (retArray[0] == "Dash")
                                                {
                                                    // Dash takes the D4 pair of twelve and nine daylight
                                                    // fifteenths.
                                                    evntNo = ev + 12.0 * cm2;
                                                    greetq = ev2 + 9.0 * cm;
                                                }
                                                else if (retArray[0] == "Vaman")
                                                {
                                                    // Vaman takes the D3 pair of nine and six daylight
                                                    // fifteenths.
                                                    evntNo = ev + 9.0 * cm2;
                                                    greetq = ev2 + 6.0 * cm;
                                                }
                                                else
                                                {
                                                    // This default covers an empty rule and Eka, Vid,
                                                    // PVid, Nav, SDurga, SPuja, SAva, SBali and SVisar:
                                                    // sunrise against the next sunrise.
                                                    evntNo = sunrise;
                                                    greetq = astro.SunRise(evntNo + 1.5);
                                                }

                                                // Fields 1 to 3 of SpecialRule are re-read on every
                                                // day of the walk. An empty field keeps the value
                                                // reset at the start of the run.
                                                if (retArray.Length >= 2 && retArray[1] != "")
                                                    igap = Convert.ToInt32(retArray[1]);
                                                if (retArray.Length >= 3 && retArray[2] != "")
                                                    secondSlot = Convert.ToInt32(retArray[2]);
                                                if (retArray.Length >= 4 && retArray[3] != "")
                                                    eventIN = Convert.ToInt32(retArray[3]);

                                                // First situation: the span began before today's
                                                // moment and ends before tomorrow's, so today is the
                                                // only day whose moment lies inside it. For example,
                                                // ot1 = 100.2 and ot2 = 101.1 with sunrises at
                                                // 100.25 and 101.25 select day 100 before any
                                                // eventIN shift.
                                                if (ot1 < evntNo && ot2 < greetq)
                                                {
                                                    // Holika can move one day later, depending on the
                                                    // span of the following Tithi.
                                                    if (retArray[0] == "Holika")
                                                    {
                                                        // Holika's lookup of the next Tithi honours
                                                        // AdhikMahRule in the same way as the main match.
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            // Looks up the next Tithi (drbk + 1) in the same Mah
                                                            // values, applying the 16 cut to the shifted Tithi,
                                                            // so drbk 15 with AdhikMahRule looks for Tithi 16 in
                                                            // Mah 9 or 22 when mahmas is 10.
                                                            if (drbk + 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk + 1), sortOrder);

                                                        if (pdfdr.Length > 0)
                                                        {
                                                            // kv is the SRDays of the row before the next
                                                            // Tithi's first row, where that span starts. If that
                                                            // row is missing, kv keeps whatever value it last
                                                            // had.
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            numVal = 0;
                                                            // Finds the end of the next Tithi's first run,
                                                            // counting from index 0. Each row must have SrNo =
                                                            // tSNo + 1 + mm.
                                                            for (int mm = 0; mm < pdfdr.Length; mm++)
                                                            {
                                                                if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                                                {
                                                                    break;
                                                                }
                                                                numVal = mm;
                                                            }

                                                            tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                nv = Convert.ToDouble(erfd[0]["SRDays"]);

                                                            // Holika shifts one day later when this span ends
                                                            // more than 7/16 of a day past the next sunrise and
                                                            // the following Tithi's span (nv − kv) is longer
                                                            // than this one (ot2 − ot1).
                                                            if (ot2 > astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5) + 7.0 / 16.0 && ((nv - kv) > (ot2 - ot1)))
                                                            {
                                                                eventIN++;
                                                            }
                                                        }
                                                    }
                                                    else if (retArray[0] == "Vaman")
                                                    {
                                                        // Vaman looks at the previous Tithi (drbk − 1) and
                                                        // at the crossing of arc boundary 22.
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (drbk - 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk - 1), sortOrder);

                                                        if (pdfdr.Length > 0)
                                                        {
                                                            // kv is the start of the previous Tithi's first span
                                                            // in the window.
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            // The crossing search starts from the sunrise three
                                                            // days before di2. tmpDt carries that date so di2
                                                            // itself is not moved here.
                                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                            dv2 = dv2.AddDays(-3);
                                                            tmpDt = new DtType();
                                                            tmpDt.Day = dv2.Day;
                                                            tmpDt.Month = dv2.Month;
                                                            tmpDt.Year = dv2.Year;
                                                            ev = astro.SunRise(astro.Days(tmpDt, rt));

                                                            // The target passed to CalculateTransit is Modulo(22,
                                                            // 27) × 40/3. If Modulo returns 22 unchanged, this is
                                                            // 293.33, the lower edge of arc 23 in the arc index
                                                            // formula. The result is compared with SRDays values
                                                            // and passed to SunRise, so it is a day number on
                                                            // the same scale.
                                                            ek1 = 22;
                                                            dv1 = Astronomy.Modulo(ek1, 27);
                                                            dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);
                                                            adjust = 0;
                                                            // When the crossing falls after the previous Tithi
                                                            // starts (kv) but before this span starts (ot1), the
                                                            // event moves one day earlier through eventIN.
                                                            if (dv1 < ot1 && dv1 > kv)
                                                            {
                                                                adjust = -1;
                                                                // In the sub-case where the crossing comes before
                                                                // the sunrise of ot1's day and ot1 lies after that
                                                                // sunrise, di2 is first reset to that day. adjust is
                                                                // −1 in both paths.
                                                                if (dv1 < astro.SunRise(ot1) && ot1 > astro.SunRise(ot1))
                                                                {
                                                                    ev = astro.SunRise(ot1);
                                                                    di2.NumToDateType(ev);
                                                                    adjust = -1;
                                                                }
                                                                eventIN = eventIN + adjust;
                                                            }
                                                        }
                                                    }
                                                    else if (retArray[0] == "Nav")
                                                    {
                                                        // Nav moves back one day when the span ends within
                                                        // the first fifteenth of today's daylight.
                                                        if (ot2 < astro.SunRise(astro.Days(di2, rt)) + cm2)
                                                        {
                                                            eventIN--;
                                                        }
                                                    }
                                                    else if (retArray[0] == "Eka")
                                                    {
                                                        // Eka looks at the next Tithi's first span [kv, nv],
                                                        // found the same way as for Holika.
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (drbk + 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk + 1), sortOrder);

                                                        if (pdfdr.Length > 0)
                                                        {
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            numVal = 0;
                                                            for (int mm = 0; mm < pdfdr.Length; mm++)
                                                            {
                                                                if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                                                {
                                                                    break;
                                                                }
                                                                numVal = mm;
                                                            }

                                                            tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                nv = Convert.ToDouble(erfd[0]["SRDays"]);

                                                            // Eka moves back one day when the next Tithi starts
                                                            // after today's sunrise and ends before the next
                                                            // sunrise, so that span touches neither sunrise.
                                                            if (kv > astro.SunRise(astro.Days(di2, rt)) && nv < astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5))
                                                            {
                                                                eventIN--;
                                                            }
                                                        }
                                                    }
                                                    else if (retArray[0] == "Dash")
                                                    {
                                                        // Dash compares the arc indexes at today's moment
                                                        // and at tomorrow's.
                                                        is1 = astro.CalcDegreePanchang(2, evntNo);
                                                        // Arc index: 3/40 maps 0 to 360 onto 0 to 27, so the
                                                        // floor plus one numbers 27 arcs of 40/3 each, from
                                                        // 1 to 27. A reduced value of 100 gives floor(7.5) +
                                                        // 1 = 8, and 300 gives floor(22.5) + 1 = 23.
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, greetq);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        // Dash moves one day later when ot1 precedes the
                                                        // moment, the span outlasts the next sunrise by more
                                                        // than three fifteenths of tomorrow's daylight, and
                                                        // the arc changes to 22 between the two moments.
                                                        if (ot1 < evntNo && ot2 > astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5) + 3.0 * cm
                                                            && ek2 == 22 && ek1 != ek2)
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "Vid")
                                                    {
                                                        // Vid moves back one day when the span ends within
                                                        // three fifteenths of daylight after the sunrise
                                                        // moment.
                                                        if (ot2 < evntNo + 3.0 * cm2)
                                                        {
                                                            eventIN--;
                                                        }
                                                    }
                                                    else if (retArray[0] == "PVid")
                                                    {
                                                        // PVid applies the same test with twelve fifteenths,
                                                        // so only a span lasting past most of the day keeps
                                                        // today.
                                                        if (ot2 < evntNo + 12.0 * cm2)
                                                        {
                                                            eventIN--;
                                                        }
                                                    }
                                                    else if (retArray[0] == "Rath")
                                                    {
                                                        // Rath moves one day later when arc 8 holds at the
                                                        // counterpart moment. The combined condition is true
                                                        // exactly when ek2 is 8, whatever ek1 is.
                                                        is1 = astro.CalcDegreePanchang(2, evntNo);
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, greetq);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if ((ek2 == 8 && ek1 != ek2) || (ek1 == 8 && ek2 == 8))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "Krish")
                                                    {
                                                        // Krish reads the arc indexes at the ends of the
                                                        // span, ot1 and ot2, rather than at the moments.
                                                        is1 = astro.CalcDegreePanchang(2, ot1);
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, ot2);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        // If arc 4 holds at either end of the span, the day
                                                        // is re-chosen from the crossing into arc 4.
                                                        if (ek1 == 4 || ek2 == 4)
                                                        {
                                                            // Here di2 itself steps back three days, unlike
                                                            // Vaman, which uses tmpDt. Everything after this
                                                            // reads the moved di2.
                                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                            dv2 = dv2.AddDays(-3);
                                                            di2.Day = dv2.Day;
                                                            di2.Month = dv2.Month;
                                                            di2.Year = dv2.Year;
                                                            ev = astro.SunRise(astro.Days(di2, rt));

                                                            // The target is Modulo(3, 27) × 40/3. With Modulo
                                                            // returning 3 this is 40, the lower edge of arc 4 in
                                                            // the index formula, so dv1 marks where that arc
                                                            // begins.
                                                            ek1 = 3;
                                                            dv1 = Astronomy.Modulo(ek1, 27);
                                                            dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                            // A crossing inside the span gives the day of the
                                                            // crossing's sunrise. A crossing before the span
                                                            // gives ot1's sunrise day. Otherwise ev keeps the
                                                            // sunrise three days back, and di2 stays there.
                                                            if (dv1 > ot1 && dv1 < ot2)
                                                            {
                                                                ev = astro.SunRise(dv1);
                                                            }
                                                            else if (ot1 > dv1)
                                                            {
                                                                ev = astro.SunRise(ot1);
                                                            }
                                                            di2.NumToDateType(ev);
                                                        }
                                                    }
                                                    else if (retArray[0] == "SDurga")
                                                    {
                                                        // SDurga looks at the next Tithi, limited to rows
                                                        // whose SrNo is at least one below the end of this
                                                        // run, so an earlier occurrence of that Tithi in the
                                                        // window is not chosen.
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (drbk + 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk + 1) + " and SrNo>=" + (tSNo - 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk + 1) + " and SrNo>=" + (tSNo - 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk + 1) + " and SrNo>=" + (tSNo - 1), sortOrder);

                                                        if (pdfdr.Length > 0)
                                                        {
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            numVal = 0;
                                                            for (int mm = 0; mm < pdfdr.Length; mm++)
                                                            {
                                                                if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                                                {
                                                                    break;
                                                                }
                                                                numVal = mm;
                                                            }

                                                            tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                nv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            // aSR is the sunrise for the next Tithi's start, and
                                                            // aSS1 is the sunrise after it.
                                                            aSR = astro.SunRise(kv);
                                                            aSS1 = astro.SunRise(aSR + 1.5);

                                                            // SDurga moves back one day when this span ends
                                                            // within 1/60 of a day after the moment, or when the
                                                            // next Tithi ends before the sunrise that follows
                                                            // its own start.
                                                            if (ot2 < evntNo + 1.0 / 60.0 || nv < aSS1)
                                                            {
                                                                eventIN--;
                                                            }
                                                        }
                                                    }
                                                    else if (retArray[0] == "SAva")
                                                    {
                                                        // SAva, SPuja, SBali and SVisar relocate the day
                                                        // from an arc crossing. di2 steps back three days,
                                                        // and cm2 is recomputed for that day before the
                                                        // search.
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        // SAva searches for boundary 18, which is the lower
                                                        // edge of arc 19 if Modulo leaves 18 unchanged.
                                                        ek1 = 18;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        // di2 becomes the day of the crossing. The next day
                                                        // is taken when the crossing is not before sunset
                                                        // minus three fifteenths of daylight, so a crossing
                                                        // in the last fifth of that day's daylight or later
                                                        // counts for the following day. cm2 still comes from
                                                        // the day three days back.
                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SPuja")
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        // SPuja follows the same steps with boundary 19.
                                                        ek1 = 19;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SBali")
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        // SBali follows the same steps with boundary 20.
                                                        ek1 = 20;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SVisar")
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        // SVisar follows the same steps with boundary 21.
                                                        ek1 = 21;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        // SVisar's cutoff is sunset plus 0.375 of a day
                                                        // rather than a daylight fraction before sunset, so
                                                        // only a crossing that late moves the day on.
                                                        if (!(dv1 < sev + 0.375))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }

                                                    // Applies eventIN, which is the rule offset plus the
                                                    // adjustments above, and stores the day if it lies
                                                    // within [d2, d].
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(eventIN);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                    {
                                                        dt = di2.DateToStr();
                                                        strDate.Add(cnt, dt);
                                                        cnt++;
                                                    }
                                                    // Leaves the day walk. The test after the walk
                                                    // cannot pass now, because it requires ot1 > evntNo
                                                    // and this branch required ot1 < evntNo.
                                                    break;
                                                }

                                                // Second situation: the span covers both today's
                                                // moment and tomorrow's, so either day could host
                                                // the event. igap chooses, with 1 for today and 2
                                                // for tomorrow.
                                                if (ot1 < evntNo && ot2 > greetq)
                                                {
                                                    // startGap is how long the span had run before
                                                    // today's moment, and endGap how long it lasts past
                                                    // tomorrow's.
                                                    startGap = evntNo - ot1;
                                                    endGap = ot2 - greetq;
                                                    // A missing or zero igap means today.
                                                    if (igap == 0)
                                                        igap = 1;

                                                    // Values 3 to 6 are resolved to 1 or 2 from the gaps
                                                    // and margins. 1 and 2 are used as given, and a
                                                    // larger value such as 7 is used as a plain day
                                                    // count.
                                                    if (igap > 2)
                                                    {
                                                        if (igap == 3)
                                                        {
                                                            // igap 3 chooses tomorrow if the span clears today's
                                                            // moment by more than three fifteenths of daylight
                                                            // and tomorrow's by more than three. Otherwise it
                                                            // takes the day with the longer gap, today when
                                                            // startGap exceeds endGap. With startGap 0.3, endGap
                                                            // 0.1 and no wide margins, igap becomes 1, and ties
                                                            // give 2.
                                                            if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm < ot2)
                                                                igap = 2;
                                                            else if (startGap > endGap)
                                                                igap = 1;
                                                            else
                                                                igap = 2;
                                                        }
                                                        else if (igap == 4)
                                                        {
                                                            // igap 4 chooses today when both margins hold.
                                                            // Otherwise it chooses tomorrow only when endGap
                                                            // exceeds startGap, so ties go to today, the reverse
                                                            // of igap 3.
                                                            if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm < ot2)
                                                                igap = 1;
                                                            else if (startGap < endGap)
                                                                igap = 2;
                                                            else
                                                                igap = 1;
                                                        }
                                                        else if (igap == 5)
                                                        {
                                                            // igap 5 for D rules chooses today when the span
                                                            // starts more than three daylight fifteenths before
                                                            // the moment and ends more than three after the
                                                            // counterpart, else tomorrow.
                                                            if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                            {
                                                                if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm < ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                            {
                                                                // For N rules, igap 5 measures the margins in night
                                                                // fifteenths, cb2 and cb.
                                                                if (evntNo - 3.0 * cb2 > ot1 && greetq + 3.0 * cb < ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                            {
                                                                // For N Mu and SR+ rules, igap 5 uses a margin of
                                                                // one daylight fifteenth.
                                                                if (evntNo - cm2 > ot1 && greetq + cm < ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                            {
                                                                // For Mid Mu and SS+ rules, igap 5 uses a margin of
                                                                // one night fifteenth.
                                                                if (evntNo - cb2 > ot1 && greetq + cb < ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                        }
                                                        else if (igap == 6)
                                                        {
                                                            // igap 6 for D rules chooses tomorrow when the span
                                                            // starts less than three daylight fifteenths before
                                                            // today's moment and ends more than three after
                                                            // tomorrow's, else today.
                                                            if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                            {
                                                                if (evntNo - 3.0 * cm2 < ot1 && greetq + 3.0 * cm < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                            {
                                                                // igap 6 for N rules applies the same test with
                                                                // night fifteenths.
                                                                if (evntNo - 3.0 * cb2 < ot1 && greetq + 3.0 * cb < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                            {
                                                                // igap 6 for N Mu and SR+ rules uses a single
                                                                // daylight fifteenth.
                                                                if (evntNo - cm2 < ot1 && greetq + cm < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                            {
                                                                // igap 6 for Mid Mu and SS+ rules uses a single
                                                                // night fifteenth.
                                                                if (evntNo - cb2 < ot1 && greetq + cb < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                        }
                                                    }

                                                    // In the spanning situation, Eka re-reads the next
                                                    // Tithi's first span [kv, nv] and may override igap.
                                                    if (retArray[0] == "Eka")
                                                    {
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (drbk + 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk + 1), sortOrder);

                                                        if (pdfdr.Length > 0)
                                                        {
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            numVal = 0;
                                                            for (int mm = 0; mm < pdfdr.Length; mm++)
                                                            {
                                                                if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                                                {
                                                                    break;
                                                                }
                                                                numVal = mm;
                                                            }

                                                            tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                nv = Convert.ToDouble(erfd[0]["SRDays"]);

                                                            // Eka chooses tomorrow when the next Tithi starts
                                                            // before today's sunrise and ends before the next
                                                            // sunrise, or starts after today's sunrise and ends
                                                            // after the next sunrise.
                                                            if ((kv < astro.SunRise(astro.Days(di2, rt)) && nv < astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5))
                                                                || (kv > astro.SunRise(astro.Days(di2, rt)) && nv > astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5)))
                                                            {
                                                                igap = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (retArray[0] == "Vaman")
                                                    {
                                                        // In the spanning situation, Vaman repeats the
                                                        // previous-Tithi check from the first situation and
                                                        // then runs a second test on boundary 21.
                                                        if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (drbk - 1 < 16)
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                            else
                                                                pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                        }
                                                        else
                                                            pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk - 1), sortOrder);

                                                        // tmpDt is created here because the boundary-21
                                                        // search below uses it even when no previous-Tithi
                                                        // row exists.
                                                        tmpDt = new DtType();
                                                        dv1 = 0;
                                                        if (pdfdr.Length > 0)
                                                        {
                                                            tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                            if (erfd.Length > 0)
                                                                kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                            dv2 = dv2.AddDays(-3);
                                                            tmpDt.Day = dv2.Day;
                                                            tmpDt.Month = dv2.Month;
                                                            tmpDt.Year = dv2.Year;
                                                            ev = astro.SunRise(astro.Days(tmpDt, rt));

                                                            ek1 = 22;
                                                            dv1 = Astronomy.Modulo(ek1, 27);
                                                            dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);
                                                            adjust = 0;
                                                            if (dv1 < ot1 && dv1 > kv)
                                                            {
                                                                adjust = -1;
                                                                if (dv1 < astro.SunRise(ot1) && ot1 > astro.SunRise(ot1))
                                                                {
                                                                    ev = astro.SunRise(ot1);
                                                                    di2.NumToDateType(ev);
                                                                    adjust = -1;
                                                                }
                                                                eventIN = eventIN + adjust;
                                                            }
                                                        }
                                                        // The boundary-21 search starts three days before
                                                        // di2, which may already have been moved by the
                                                        // previous-Tithi check.
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        tmpDt.Day = dv2.Day;
                                                        tmpDt.Month = dv2.Month;
                                                        tmpDt.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(tmpDt, rt));
                                                        // The target is Modulo(21, 27) × 40/3, which is the
                                                        // lower edge of arc 22 if Modulo leaves 21 unchanged.
                                                        ek1 = 21;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);
                                                        // ev becomes the sunrise that follows ot1's sunrise.
                                                        // If the boundary-21 crossing falls after it and
                                                        // before the span ends, di2 moves to that day.
                                                        ev = astro.SunRise(ot1);
                                                        ev = astro.SunRise(ev + 1.5);
                                                        if (dv1 > ev && dv1 < ot2)
                                                        {
                                                            di2.NumToDateType(ev);
                                                        }
                                                    }
                                                    else if (retArray[0] == "Janma")
                                                    {
                                                        // Janma chooses today when arc 4 holds at today's
                                                        // moment but not at tomorrow's. Otherwise igap stays
                                                        // as resolved above.
                                                        is1 = astro.CalcDegreePanchang(2, evntNo);
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, greetq);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (ek1 == 4 && ek1 != ek2)
                                                        {
                                                            igap = 1;
                                                        }
                                                    }
                                                    else if (retArray[0] == "Krish")
                                                    {
                                                        is1 = astro.CalcDegreePanchang(2, ot1);
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, ot2);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        // If neither end of the span lies in arc 4, Krish
                                                        // lets the arcs at the two moments decide: today if
                                                        // arc 4 holds now and not tomorrow, else tomorrow.
                                                        if (ek1 != 4 && ek2 != 4)
                                                        {
                                                            is1 = astro.CalcDegreePanchang(2, evntNo);
                                                            ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                            is2 = astro.CalcDegreePanchang(2, greetq);
                                                            ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);

                                                            if (ek1 == 4 && ek1 != ek2)
                                                            {
                                                                igap = 1;
                                                            }
                                                            else
                                                            {
                                                                igap = 2;
                                                            }
                                                        }
                                                        else if (ek1 == 4 || ek2 == 4)
                                                        {
                                                            // When an end of the span lies in arc 4, Krish runs
                                                            // the crossing-based relocation from the first
                                                            // situation instead, and igap stays as resolved.
                                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                            dv2 = dv2.AddDays(-3);
                                                            di2.Day = dv2.Day;
                                                            di2.Month = dv2.Month;
                                                            di2.Year = dv2.Year;
                                                            ev = astro.SunRise(astro.Days(di2, rt));

                                                            ek1 = 3;
                                                            dv1 = Astronomy.Modulo(ek1, 27);
                                                            dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                            if (dv1 > ot1 && dv1 < ot2)
                                                            {
                                                                ev = astro.SunRise(dv1);
                                                            }
                                                            else if (ot1 > dv1)
                                                            {
                                                                ev = astro.SunRise(ot1);
                                                            }
                                                            di2.NumToDateType(ev);
                                                        }
                                                    }
                                                    else if (retArray[0] == "Dash")
                                                    {
                                                        is1 = astro.CalcDegreePanchang(2, evntNo);
                                                        ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                        is2 = astro.CalcDegreePanchang(2, greetq);
                                                        ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                        // Dash chooses tomorrow when the arc changes to 22
                                                        // between the two moments, else today.
                                                        if (ek2 == 22 && ek1 != ek2)
                                                        {
                                                            igap = 2;
                                                        }
                                                        else
                                                        {
                                                            igap = 1;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SAva")
                                                    {
                                                        // SAva and the three rules after it force igap to 1,
                                                        // so the date is the relocated crossing day plus any
                                                        // eventIN.
                                                        igap = 1;
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        ek1 = 18;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        // This is the same late-crossing shift as in the
                                                        // first situation, counted through eventIN.
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SPuja")
                                                    {
                                                        // SPuja also forces igap to 1 and relocates from
                                                        // boundary 19.
                                                        igap = 1;
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        ek1 = 19;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SBali")
                                                    {
                                                        // SBali also forces igap to 1 and relocates from
                                                        // boundary 20.
                                                        igap = 1;
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        ek1 = 20;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev - 3.0 * cm2))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }
                                                    else if (retArray[0] == "SVisar")
                                                    {
                                                        // SVisar also forces igap to 1 and relocates from
                                                        // boundary 21, with the later 0.375 cutoff.
                                                        igap = 1;
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));
                                                        sev = astro.SunSet(astro.Days(di2, rt));
                                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                        ek1 = 21;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        ev = astro.SunRise(dv1);
                                                        sev = astro.SunSet(ev);
                                                        di2.NumToDateType(ev);
                                                        if (!(dv1 < sev + 0.375))
                                                        {
                                                            eventIN++;
                                                        }
                                                    }

                                                    // The final day is di2 + (igap − 1) + eventIN. With
                                                    // di2 = 10 Oct, igap 2 and eventIN −1, the result is
                                                    // 10 Oct again.
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(igap - 1);
                                                    dv2 = dv2.AddDays(eventIN);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    // The date is stored only when it lies in the
                                                    // inclusive window [d2, d].
                                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                    {
                                                        dt = di2.DateToStr();
                                                        strDate.Add(cnt, dt);
                                                        cnt++;
                                                    }
                                                    // Leaves the day walk with the day placed.
                                                    break;
                                                }

                                                // Third situation: the span starts after today's
                                                // moment and ends after tomorrow's, so the walk
                                                // tries the next day.
                                                if (ot1 > evntNo && ot2 > greetq)
                                                {
                                                    // di2 advances through DateTime, so month and year
                                                    // roll over correctly.
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(1);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                }
                                                else
                                                    break;
                                            }

                                            // Fourth situation, reached after the walk: the span
                                            // lies wholly between today's moment and tomorrow's
                                            // and touches neither. secondSlot picks the day, with
                                            // 1 for today. An exact tie between ot1 and evntNo
                                            // matches none of the tests, so that run stores
                                            // nothing.
                                            if (ot1 > evntNo && ot2 < greetq)
                                            {
                                                // A missing or zero secondSlot means today.
                                                if (secondSlot == 0)
                                                    secondSlot = 1;

                                                // In this situation, Eka chooses the second day when
                                                // the next Tithi's span starts before today's
                                                // sunrise and ends after the next one.
                                                if (retArray[0] == "Eka")
                                                {
                                                    if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                    {
                                                        if (drbk + 1 < 16)
                                                            pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                        else
                                                            pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk + 1), sortOrder);
                                                    }
                                                    else
                                                        pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk + 1), sortOrder);

                                                    if (pdfdr.Length > 0)
                                                    {
                                                        tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                        if (erfd.Length > 0)
                                                            kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                        numVal = 0;
                                                        for (int mm = 0; mm < pdfdr.Length; mm++)
                                                        {
                                                            if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                                            {
                                                                break;
                                                            }
                                                            numVal = mm;
                                                        }

                                                        tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                        if (erfd.Length > 0)
                                                            nv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                        if (kv < astro.SunRise(astro.Days(di2, rt)) && nv > astro.SunRise(astro.SunRise(astro.Days(di2, rt)) + 1.5))
                                                        {
                                                            secondSlot = 2;
                                                        }
                                                    }
                                                }
                                                else if (retArray[0] == "Vaman")
                                                {
                                                    // Vaman repeats its previous-Tithi adjustment here,
                                                    // moving the event a day earlier through eventIN.
                                                    if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                                    {
                                                        if (drbk - 1 < 16)
                                                            pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                        else
                                                            pdfdr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + (drbk - 1), sortOrder);
                                                    }
                                                    else
                                                        pdfdr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + (drbk - 1), sortOrder);

                                                    // tmpDt and dv1 are reset before Vaman's lookup.
                                                    tmpDt = new DtType();
                                                    dv1 = 0;
                                                    if (pdfdr.Length > 0)
                                                    {
                                                        tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                                        if (erfd.Length > 0)
                                                            kv = Convert.ToDouble(erfd[0]["SRDays"]);
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        tmpDt.Day = dv2.Day;
                                                        tmpDt.Month = dv2.Month;
                                                        tmpDt.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(tmpDt, rt));

                                                        ek1 = 22;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);
                                                        adjust = 0;
                                                        if (dv1 < ot1 && dv1 > kv)
                                                        {
                                                            adjust = -1;
                                                            if (dv1 < astro.SunRise(ot1) && ot1 > astro.SunRise(ot1))
                                                            {
                                                                ev = astro.SunRise(ot1);
                                                                di2.NumToDateType(ev);
                                                                adjust = -1;
                                                            }
                                                            eventIN = eventIN + adjust;
                                                        }
                                                    }
                                                }
                                                else if (retArray[0] == "Krish")
                                                {
                                                    // Krish runs the same arc-4 relocation here from the
                                                    // ends of the span.
                                                    is1 = astro.CalcDegreePanchang(2, ot1);
                                                    ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                                    is2 = astro.CalcDegreePanchang(2, ot2);
                                                    ek2 = (byte)(Math.Floor(Astronomy.Modulo(is2, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (ek1 == 4 || ek2 == 4)
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(-3);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        ev = astro.SunRise(astro.Days(di2, rt));

                                                        ek1 = 3;
                                                        dv1 = Astronomy.Modulo(ek1, 27);
                                                        dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                        if (dv1 > ot1 && dv1 < ot2)
                                                        {
                                                            ev = astro.SunRise(dv1);
                                                        }
                                                        else if (ot1 > dv1)
                                                        {
                                                            ev = astro.SunRise(ot1);
                                                        }
                                                        di2.NumToDateType(ev);
                                                    }
                                                }
                                                else if (retArray[0] == "SAva")
                                                {
                                                    // The arc-crossing rules fix secondSlot to 1 and
                                                    // then relocate from their crossing, as in the other
                                                    // situations.
                                                    secondSlot = 1;
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(-3);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    ev = astro.SunRise(astro.Days(di2, rt));
                                                    sev = astro.SunSet(astro.Days(di2, rt));
                                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                    ek1 = 18;
                                                    dv1 = Astronomy.Modulo(ek1, 27);
                                                    dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                    ev = astro.SunRise(dv1);
                                                    sev = astro.SunSet(ev);
                                                    di2.NumToDateType(ev);
                                                    if (!(dv1 < sev - 3.0 * cm2))
                                                    {
                                                        eventIN++;
                                                    }
                                                }
                                                else if (retArray[0] == "SPuja")
                                                {
                                                    // SPuja follows the same steps with boundary 19.
                                                    secondSlot = 1;
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(-3);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    ev = astro.SunRise(astro.Days(di2, rt));
                                                    sev = astro.SunSet(astro.Days(di2, rt));
                                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                    ek1 = 19;
                                                    dv1 = Astronomy.Modulo(ek1, 27);
                                                    dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                    ev = astro.SunRise(dv1);
                                                    sev = astro.SunSet(ev);
                                                    di2.NumToDateType(ev);
                                                    if (!(dv1 < sev - 3.0 * cm2))
                                                    {
                                                        eventIN++;
                                                    }
                                                }
                                                else if (retArray[0] == "SBali")
                                                {
                                                    // SBali follows the same steps with boundary 20.
                                                    secondSlot = 1;
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(-3);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    ev = astro.SunRise(astro.Days(di2, rt));
                                                    sev = astro.SunSet(astro.Days(di2, rt));
                                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                    ek1 = 20;
                                                    dv1 = Astronomy.Modulo(ek1, 27);
                                                    dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                    ev = astro.SunRise(dv1);
                                                    sev = astro.SunSet(ev);
                                                    di2.NumToDateType(ev);
                                                    if (!(dv1 < sev - 3.0 * cm2))
                                                    {
                                                        eventIN++;
                                                    }
                                                }
                                                else if (retArray[0] == "SVisar")
                                                {
                                                    // SVisar follows the same steps with boundary 21 and
                                                    // the 0.375 cutoff.
                                                    secondSlot = 1;
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(-3);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    ev = astro.SunRise(astro.Days(di2, rt));
                                                    sev = astro.SunSet(astro.Days(di2, rt));
                                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;

                                                    ek1 = 21;
                                                    dv1 = Astronomy.Modulo(ek1, 27);
                                                    dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);

                                                    ev = astro.SunRise(dv1);
                                                    sev = astro.SunSet(ev);
                                                    di2.NumToDateType(ev);
                                                    if (!(dv1 < sev + 0.375))
                                                    {
                                                        eventIN++;
                                                    }
                                                }

                                                // The final day is di2 + (secondSlot − 1) + eventIN,
                                                // stored when it lies inside [d2, d].
                                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                dv2 = dv2.AddDays(secondSlot - 1);
                                                dv2 = dv2.AddDays(eventIN);
                                                di2.Day = dv2.Day;
                                                di2.Month = dv2.Month;
                                                di2.Year = dv2.Year;
                                                if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                {
                                                    dt = di2.DateToStr();
                                                    strDate.Add(cnt, dt);
                                                    cnt++;
                                                }
                                            }

                                            // Without MasikFestivalFlag, only the first complete
                                            // run is used. With the flag, every run can add its
                                            // own date.
                                            if (MasikFestivalFlag == 0)
                                                break;
                                        }
                                    }
                                }
                            }
                            // Restores the location that was switched at the start of the case.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 3 matches only the Tithi (drbk), in any Mah, and uses only the
                        // first run in the window. There is no named-rule handling; only the
                        // generic moment table applies.
                        case 3:
                            retArray = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            // The EventMaster row is read fresh on each pass, as in case 2.
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            // Rows for the Tithi in time order. pdfdr[0] starts the first run.
                            pdfdr = DTBinaryFile.Select("Tithi=" + drbk, sortOrder);
                            if (pdfdr.Length > 0)
                            {
                                tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                // If the first run has no preceding row, or if its last row is
                                // missing, the method returns at once, so later years are not
                                // searched either.
                                if (erfd.Length > 0)
                                    ot1 = Convert.ToDouble(erfd[0]["SRDays"]);
                                else
                                {
                                    if (dtEvent.Rows[0]["Place"].ToString() != "")
                                        RestoreLocation();
                                    return cnt;
                                }
                                // The walk starts on the day of ot1.
                                di2.NumToDateType(ot1);
                                numVal = 0;
                                // Finds the end of the run as in case 2, counting from index 0.
                                for (int mm = 0; mm < pdfdr.Length; mm++)
                                {
                                    if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                    {
                                        break;
                                    }
                                    numVal = mm;
                                }
                                tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                if (erfd.Length > 0)
                                    ot2 = Convert.ToDouble(erfd[0]["SRDays"]);
                                else
                                {
                                    if (dtEvent.Rows[0]["Place"].ToString() != "")
                                        RestoreLocation();
                                    return cnt;
                                }

                                // The same day walk as in case 2, without special rules.
                                while (true)
                                {
                                    if (retArray.Length > 0 && retArray[0] != "")
                                    {
                                        // Moment values are rebuilt only when a rule name is
                                        // present. Otherwise the plain sunrise pair further on is
                                        // used.
                                        sunrise = astro.SunRise(astro.Days(di2, rt));
                                        ev = sunrise;
                                        ev2 = astro.SunRise(sunrise + 1.5);
                                        ss1v = astro.SunSet(astro.Days(di2, rt));
                                        sev = ss1v;
                                        sev2 = astro.SunSet(ss1v + 1.0);
                                        cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                        cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                        cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                        cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                        evntNo = sunrise;

                                        if (retArray[0] == "SR")
                                        {
                                            greetq = astro.SunRise(evntNo + 1.5);
                                        }
                                        else if (retArray[0] == "SS")
                                        {
                                            // Here SS keeps the moment at sunrise and takes the
                                            // next sunset as the counterpart.
                                            greetq = astro.SunSet(evntNo + 1.0);
                                        }
                                        else if (retArray[0] == "N")
                                        {
                                            evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                            greetq = evntNo + 1;
                                        }
                                        else if (retArray[0] == "Mid")
                                        {
                                            evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                            greetq = evntNo + 1.0;
                                        }
                                        else if (retArray[0] == "MR")
                                        {
                                            DT = astro.MoonRise(di2);
                                            evntNo = astro.Days(di2, DT);
                                            din.NumToDateType(evntNo + 1.0);
                                            DT = astro.MoonRise(din);
                                            greetq = astro.Days(din, DT);
                                        }
                                        else if (retArray[0] == "MS")
                                        {
                                            DT = astro.MoonSet(di2);
                                            evntNo = astro.Days(di2, DT);
                                            din.NumToDateType(evntNo + 1.0);
                                            DT = astro.MoonSet(din);
                                            greetq = astro.Days(din, DT);
                                        }
                                        else if (retArray[0] == "D1")
                                        {
                                            evntNo = ev + 3.0 * cm2;
                                            greetq = ev2;
                                        }
                                        else if (retArray[0] == "D2")
                                        {
                                            evntNo = ev + 6.0 * cm2;
                                            greetq = ev2 + 3.0 * cm;
                                        }
                                        else if (retArray[0] == "D3")
                                        {
                                            evntNo = ev + 9.0 * cm2;
                                            greetq = ev2 + 6.0 * cm;
                                        }
                                        else if (retArray[0] == "D4")
                                        {
                                            evntNo = ev + 12.0 * cm2;
                                            greetq = ev2 + 9.0 * cm;
                                        }
                                        else if (retArray[0] == "D5")
                                        {
                                            evntNo = ev + 15.0 * cm2;
                                            greetq = ev2 + 12.0 * cm;
                                        }
                                        else if (retArray[0] == "N1")
                                        {
                                            evntNo = sev + 3.0 * cb2;
                                            greetq = sev2;
                                        }
                                        else if (retArray[0] == "N2")
                                        {
                                            evntNo = sev + 6.0 * cb2;
                                            greetq = sev2 + 3.0 * cb;
                                        }
                                        else if (retArray[0] == "N3")
                                        {
                                            evntNo = sev + 9.0 * cb2;
                                            greetq = sev2 + 6.0 * cb;
                                        }
                                        else if (retArray[0] == "N4")
                                        {
                                            evntNo = sev + 12.0 * cb2;
                                            greetq = sev2 + 9.0 * cb;
                                        }
                                        else if (retArray[0] == "N5")
                                        {
                                            evntNo = sev + 15.0 * cb2;
                                            greetq = sev2 + 12.0 * cb;
                                        }
                                        else if (retArray[0] == "N Mu")
                                        {
                                            evntNo = ev + 8.0 * cm2;
                                            greetq = ev2 + 7.0 * cm;
                                        }
                                        else if (retArray[0] == "Mid Mu")
                                        {
                                            evntNo = sev + 8.0 * cb2;
                                            greetq = sev2 + 7.0 * cb;
                                        }
                                        else if (retArray[0].Contains('+') == true)
                                        {
                                            if (retArray[0].EndsWith("Mu") != true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                greetq = evntNo + 1;
                                            }
                                            else if (retArray[0].StartsWith("SR+") == true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                gHeight = gHeight[1].Split(' ');
                                                evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                            }
                                            else if (retArray[0].StartsWith("SS+") == true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                gHeight = gHeight[1].Split(' ');
                                                evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no rule, sunrise is compared with the next sunrise.
                                        evntNo = astro.SunRise(astro.Days(di2, rt));
                                        greetq = astro.SunRise(evntNo + 1.5);
                                    }

                                    if (retArray.Length >= 2 && retArray[1] != "")
                                        igap = Convert.ToInt32(retArray[1]);
                                    if (retArray.Length >= 3 && retArray[2] != "")
                                        secondSlot = Convert.ToInt32(retArray[2]);
                                    if (retArray.Length >= 4 && retArray[3] != "")
                                        eventIN = Convert.ToInt32(retArray[3]);

                                    // First situation as in case 2, with only eventIN applied.
                                    if (ot1 < evntNo && ot2 < greetq)
                                    {
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        dv2 = dv2.AddDays(eventIN);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                        {
                                            dt = di2.DateToStr();
                                            strDate.Add(cnt, dt);
                                            cnt++;
                                        }
                                        break;
                                    }

                                    // Spanning situation, choosing between today and tomorrow with
                                    // igap.
                                    if (ot1 < evntNo && ot2 > greetq)
                                    {
                                        startGap = evntNo - ot1;
                                        endGap = ot2 - greetq;
                                        if (igap == 0)
                                            igap = 1;
                                        if (igap > 2)
                                        {
                                            if (igap == 3)
                                            {
                                                // igap 3 here has no margin test. It chooses today
                                                // when startGap exceeds endGap, else tomorrow.
                                                if (startGap > endGap)
                                                    igap = 1;
                                                else
                                                    igap = 2;
                                            }
                                            else if (igap == 4)
                                            {
                                                // igap 4 chooses tomorrow only when endGap exceeds
                                                // startGap, so ties go to today.
                                                if (startGap < endGap)
                                                    igap = 2;
                                                else
                                                    igap = 1;
                                            }
                                            else if (igap == 5)
                                            {
                                                if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                {
                                                    // igap 5 for D rules chooses today when the span
                                                    // starts more than three daylight fifteenths before
                                                    // the moment and ends within three fifteenths after
                                                    // the counterpart, else tomorrow.
                                                    if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                        igap = 1;
                                                    else
                                                        igap = 2;
                                                }
                                                else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                {
                                                    if (evntNo - 3.0 * cb2 > ot1 && greetq + 3.0 * cb > ot2)
                                                        igap = 1;
                                                    else
                                                        igap = 2;
                                                }
                                                else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                {
                                                    if (evntNo - cm2 > ot1 && greetq + cm > ot2)
                                                        igap = 1;
                                                    else
                                                        igap = 2;
                                                }
                                                else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                {
                                                    if (evntNo - cb2 > ot1 && greetq + cb > ot2)
                                                        igap = 1;
                                                    else
                                                        igap = 2;
                                                }
                                            }
                                            else if (igap == 6)
                                            {
                                                if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                {
                                                    // igap 6 chooses tomorrow when the span starts less
                                                    // than three fifteenths before the moment and ends
                                                    // more than three after the counterpart.
                                                    if (evntNo - 3.0 * cm2 < ot1 && greetq + 3.0 * cm < ot2)
                                                        igap = 2;
                                                    else
                                                        igap = 1;
                                                }
                                                else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                {
                                                    if (evntNo - 3.0 * cb2 < ot1 && greetq + 3.0 * cb < ot2)
                                                        igap = 2;
                                                    else
                                                        igap = 1;
                                                }
                                                else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                {
                                                    if (evntNo - cm2 < ot1 && greetq + cm < ot2)
                                                        igap = 2;
                                                    else
                                                        igap = 1;
                                                }
                                                else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                {
                                                    if (evntNo - cb2 < ot1 && greetq + cb < ot2)
                                                        igap = 2;
                                                    else
                                                        igap = 1;
                                                }
                                            }
                                        }
                                        // The day is di2 + (igap − 1) + eventIN.
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        dv2 = dv2.AddDays(igap - 1);
                                        dv2 = dv2.AddDays(eventIN);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                        {
                                            dt = di2.DateToStr();
                                            strDate.Add(cnt, dt);
                                            cnt++;
                                        }
                                        break;
                                    }

                                    // Advances one day while the span still starts after today's
                                    // moment.
                                    if (ot1 > evntNo && ot2 > greetq)
                                    {
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        dv2 = dv2.AddDays(1);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                    }
                                    else
                                        break;
                                }

                                // Span between the two moments: secondSlot picks the day,
                                // defaulting to today.
                                if (ot1 > evntNo && ot2 < greetq)
                                {
                                    if (secondSlot == 0)
                                        secondSlot = 1;
                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                    dv2 = dv2.AddDays(secondSlot - 1);
                                    dv2 = dv2.AddDays(eventIN);
                                    di2.Day = dv2.Day;
                                    di2.Month = dv2.Month;
                                    di2.Year = dv2.Year;
                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                    {
                                        dt = di2.DateToStr();
                                        strDate.Add(cnt, dt);
                                        cnt++;
                                    }
                                }
                            }
                            // Restores the location.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 4 is a Tithi in any Mah that must also fall on a given weekday.
                        // Every run in the window is examined, and a run adds a date only when its
                        // chosen day has that weekday.
                        case 4:
                            weekDay = DayOfWeek.Monday;
                            // mahmas picks the weekday: 1 Monday, 2 Tuesday, 6 Saturday, and any
                            // other value keeps Monday. For eventVal 208, mahmas 2 and drbk 8 ask
                            // for Tithi 8 on a Tuesday.
                            if (mahmas == 1)
                                weekDay = DayOfWeek.Monday;
                            else if (mahmas == 2)
                                weekDay = DayOfWeek.Tuesday;
                            else if (mahmas == 6)
                                weekDay = DayOfWeek.Saturday;
                            // MasikFestivalFlag is cleared here and never set. This case has no
                            // early exit from the run loop.
                            MasikFestivalFlag = 0;
                            fk = 0;
                            retArray = new string[] { "" };
                            hut = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            // Tithi-only match across the window, as in case 3, but every run is
                            // walked.
                            pdfr = DTBinaryFile.Select("Tithi=" + drbk, sortOrder);
                            if (pdfr.Length > 0)
                            {
                                for (int pp = 0; pp < pdfr.Length; pp++)
                                {
                                    igap = 0;
                                    secondSlot = 0;
                                    eventIN = 0;
                                    // Each run starts from the row before its first row, as in
                                    // case 2.
                                    tSNo = Convert.ToInt32(pdfr[pp]["SrNo"]) - 1;
                                    erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                    if (erfd.Length > 0)
                                    {
                                        ot1 = Convert.ToDouble(erfd[0]["SRDays"]);
                                        di2.NumToDateType(ot1);
                                        numVal = 0;
                                        fk = 0;
                                        // Finds the end of the run as in case 2.
                                        for (int ll = pp; ll < pdfr.Length; ll++)
                                        {
                                            fk++;
                                            if (Convert.ToInt32(pdfr[ll]["SrNo"]) != (tSNo + fk))
                                            {
                                                break;
                                            }
                                            numVal = ll;
                                        }
                                        tSNo = Convert.ToInt32(pdfr[numVal]["SrNo"]);
                                        pp = numVal;
                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                        if (erfd.Length > 0)
                                        {
                                            ot2 = Convert.ToDouble(erfd[0]["SRDays"]);
                                            // A day walk identical to case 2's generic path.
                                            while (true)
                                            {
                                                sunrise = astro.SunRise(astro.Days(di2, rt));
                                                ev = sunrise;
                                                ev2 = astro.SunRise(sunrise + 1.5);
                                                ss1v = astro.SunSet(astro.Days(di2, rt));
                                                sev = ss1v;
                                                sev2 = astro.SunSet(ss1v + 1.0);
                                                cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                                cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                                cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                                cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                                evntNo = sunrise;

                                                if (retArray.Length > 0 && retArray[0] != "")
                                                {
                                                    if (retArray[0] == "SR")
                                                    {
                                                        greetq = astro.SunRise(evntNo + 1.5);
                                                    }
                                                    else if (retArray[0] == "SS")
                                                    {
                                                        evntNo = sev;
                                                        greetq = astro.SunSet(evntNo + 1.0);
                                                    }
                                                    else if (retArray[0] == "N")
                                                    {
                                                        evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                                        greetq = evntNo + 1;
                                                    }
                                                    else if (retArray[0] == "Mid")
                                                    {
                                                        evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                        greetq = evntNo + 1.0;
                                                    }
                                                    else if (retArray[0] == "MR")
                                                    {
                                                        DT = astro.MoonRise(di2);
                                                        evntNo = astro.Days(di2, DT);
                                                        din.NumToDateType(evntNo + 1.0);
                                                        DT = astro.MoonRise(din);
                                                        greetq = astro.Days(din, DT);
                                                    }
                                                    else if (retArray[0] == "MS")
                                                    {
                                                        DT = astro.MoonSet(di2);
                                                        evntNo = astro.Days(di2, DT);
                                                        din.NumToDateType(evntNo + 1.0);
                                                        DT = astro.MoonSet(din);
                                                        greetq = astro.Days(din, DT);
                                                    }
                                                    else if (retArray[0] == "D1")
                                                    {
                                                        evntNo = ev + 3.0 * cm2;
                                                        greetq = ev2;
                                                    }
                                                    else if (retArray[0] == "D2")
                                                    {
                                                        evntNo = ev + 6.0 * cm2;
                                                        greetq = ev2 + 3.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D3")
                                                    {
                                                        evntNo = ev + 9.0 * cm2;
                                                        greetq = ev2 + 6.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D4")
                                                    {
                                                        evntNo = ev + 12.0 * cm2;
                                                        greetq = ev2 + 9.0 * cm;
                                                    }
                                                    else if (retArray[0] == "D5")
                                                    {
                                                        evntNo = ev + 15.0 * cm2;
                                                        greetq = ev2 + 12.0 * cm;
                                                    }
                                                    else if (retArray[0] == "N1")
                                                    {
                                                        evntNo = sev + 3.0 * cb2;
                                                        greetq = sev2;
                                                    }
                                                    else if (retArray[0] == "N2")
                                                    {
                                                        evntNo = sev + 6.0 * cb2;
                                                        greetq = sev2 + 3.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N3")
                                                    {
                                                        evntNo = sev + 9.0 * cb2;
                                                        greetq = sev2 + 6.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N4")
                                                    {
                                                        evntNo = sev + 12.0 * cb2;
                                                        greetq = sev2 + 9.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N5")
                                                    {
                                                        evntNo = sev + 15.0 * cb2;
                                                        greetq = sev2 + 12.0 * cb;
                                                    }
                                                    else if (retArray[0] == "N Mu")
                                                    {
                                                        evntNo = ev + 8.0 * cm2;
                                                        greetq = ev2 + 7.0 * cm;
                                                    }
                                                    else if (retArray[0] == "Mid Mu")
                                                    {
                                                        evntNo = sev + 8.0 * cb2;
                                                        greetq = sev2 + 7.0 * cb;
                                                    }
                                                    else if (retArray[0].Contains('+') == true)
                                                    {
                                                        if (retArray[0].EndsWith("Mu") != true)
                                                        {
                                                            gHeight = retArray[0].Split('+');
                                                            evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                            greetq = evntNo + 1;
                                                        }
                                                        else if (retArray[0].StartsWith("SR+") == true)
                                                        {
                                                            gHeight = retArray[0].Split('+');
                                                            gHeight = gHeight[1].Split(' ');
                                                            evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                            greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                                        }
                                                        else if (retArray[0].StartsWith("SS+") == true)
                                                        {
                                                            gHeight = retArray[0].Split('+');
                                                            gHeight = gHeight[1].Split(' ');
                                                            evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                            greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // With no rule, sunrise is compared with the next
                                                    // sunrise.
                                                    evntNo = sunrise;
                                                    greetq = astro.SunRise(evntNo + 1.5);
                                                }

                                                if (retArray.Length >= 2 && retArray[1] != "")
                                                    igap = Convert.ToInt32(retArray[1]);
                                                if (retArray.Length >= 3 && retArray[2] != "")
                                                    secondSlot = Convert.ToInt32(retArray[2]);
                                                if (retArray.Length >= 4 && retArray[3] != "")
                                                    eventIN = Convert.ToInt32(retArray[3]);

                                                // First situation: the day with eventIN applied must
                                                // fall on weekDay, else the run adds nothing.
                                                if (ot1 < evntNo && ot2 < greetq)
                                                {
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(eventIN);
                                                    // di2 is updated only when the weekday matches, so a
                                                    // mismatched run leaves it where the walk stopped.
                                                    if (dv2.DayOfWeek == weekDay)
                                                    {
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                        {
                                                            dt = di2.DateToStr();
                                                            strDate.Add(cnt, dt);
                                                            cnt++;
                                                        }
                                                    }
                                                    break;
                                                }

                                                if (ot1 < evntNo && ot2 > greetq)
                                                {
                                                    startGap = evntNo - ot1;
                                                    endGap = ot2 - greetq;
                                                    if (igap == 0)
                                                        igap = 1;
                                                    if (igap > 2)
                                                    {
                                                        if (igap == 3)
                                                        {
                                                            // igap 3 here chooses tomorrow when the span starts
                                                            // more than three daylight fifteenths before the
                                                            // moment and ends within three after the
                                                            // counterpart. Otherwise it takes the day with the
                                                            // longer gap.
                                                            if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                igap = 2;
                                                            else if (startGap > endGap)
                                                                igap = 1;
                                                            else
                                                                igap = 2;
                                                        }
                                                        else if (igap == 4)
                                                        {
                                                            // igap 4 uses the same margin test, giving today,
                                                            // and otherwise chooses tomorrow only when endGap is
                                                            // larger.
                                                            if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                igap = 1;
                                                            else if (startGap < endGap)
                                                                igap = 2;
                                                            else
                                                                igap = 1;
                                                        }
                                                        else if (igap == 5)
                                                        {
                                                            if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                            {
                                                                if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                            {
                                                                if (evntNo - 3.0 * cb2 > ot1 && greetq + 3.0 * cb > ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                            {
                                                                if (evntNo - cm2 > ot1 && greetq + cm > ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                            {
                                                                if (evntNo - cb2 > ot1 && greetq + cb > ot2)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                        }
                                                        else if (igap == 6)
                                                        {
                                                            if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                            {
                                                                if (evntNo - 3.0 * cm2 < ot1 && greetq + 3.0 * cm < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                            {
                                                                if (evntNo - 3.0 * cb2 < ot1 && greetq + 3.0 * cb < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                            {
                                                                if (evntNo - cm2 < ot1 && greetq + cm < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                            {
                                                                if (evntNo - cb2 < ot1 && greetq + cb < ot2)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                        }
                                                    }
                                                    // The day is di2 + (igap − 1) + eventIN, kept only
                                                    // if it falls on weekDay.
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(igap - 1);
                                                    dv2 = dv2.AddDays(eventIN);
                                                    if (dv2.DayOfWeek == weekDay)
                                                    {
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                        {
                                                            dt = di2.DateToStr();
                                                            strDate.Add(cnt, dt);
                                                            cnt++;
                                                        }
                                                    }
                                                    break;
                                                }

                                                // Advances one day while the span starts after
                                                // today's moment and ends after tomorrow's.
                                                if (ot1 > evntNo && ot2 > greetq)
                                                {
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(1);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                }
                                                else
                                                    break;
                                            }

                                            // Between-moments situation, with the same weekday
                                            // test.
                                            if (ot1 > evntNo && ot2 < greetq)
                                            {
                                                if (secondSlot == 0)
                                                    secondSlot = 1;
                                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                dv2 = dv2.AddDays(secondSlot - 1);
                                                dv2 = dv2.AddDays(eventIN);
                                                if (dv2.DayOfWeek == weekDay)
                                                {
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                    {
                                                        dt = di2.DateToStr();
                                                        strDate.Add(cnt, dt);
                                                        cnt++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Restores the location.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 5 starts from a fixed month and day and finds the next span of a
                        // Tithi (14 unless SpecialRule field 1 says otherwise). It then moves to a
                        // given weekday in the same Sunday-to-Saturday week and adds eventIN.
                        case 5:
                            foundDate = new DtType();
                            // drbk is overridden here: the Tithi packed in eventVal is replaced by
                            // 14, or by field 1 below.
                            drbk = 14;
                            retArray = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            adjust = 0;
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            // Fields: 1 is the Tithi, 2 is the weekday as a DayOfWeek number (0
                            // Sunday to 6 Saturday), and 3 is the day shift.
                            if (retArray.Length > 1)
                                drbk = Convert.ToInt32(retArray[1]);
                            if (retArray.Length > 2)
                                wDay = Convert.ToInt32(retArray[2]);
                            if (retArray.Length > 3)
                                eventIN = Convert.ToInt32(retArray[3]);

                            // Month and day come from eventVal as in case 1.
                            di2.Month = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                            di2.Day = Convert.ToInt32(eventVal % 100.0);
                            di2.Year = piday.Year;
                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            // If the fixed date falls before d2 in the pass year, the next year's
                            // date is used. The end of the window is checked only at the end of
                            // the case.
                            if (d2.CompareTo(dv2) > 0)
                                di2.Year = piday.Year + 1;

                            // Searching starts from that date's sunrise.
                            sunrise = astro.SunRise(astro.Days(di2, rt));
                            // This only checks that some row lies at or after the start sunrise.
                            // The query that follows adds the Tithi filter.
                            pdfdr = DTBinaryFile.Select("SRDays>=" + sunrise, sortOrder);
                            if (pdfdr.Length > 0)
                            {
                                // First run of the Tithi at or after the start sunrise.
                                pdfdr = DTBinaryFile.Select("Tithi=" + drbk + " and SRDays>=" + sunrise, sortOrder);
                                if (pdfdr.Length > 0)
                                {
                                    // ot1 comes from the row before the run. If that row is
                                    // absent, the method returns entirely.
                                    tSNo = Convert.ToInt32(pdfdr[0]["SrNo"]) - 1;
                                    erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                    if (erfd.Length > 0)
                                        ot1 = Convert.ToDouble(erfd[0]["SRDays"]);
                                    else
                                    {
                                        if (dtEvent.Rows[0]["Place"].ToString() != "")
                                            RestoreLocation();
                                        return cnt;
                                    }
                                    // di2 moves to ot1's day, which can lie before the fixed date
                                    // when the span started earlier.
                                    di2.NumToDateType(ot1);
                                    numVal = 0;
                                    for (int mm = 0; mm < pdfdr.Length; mm++)
                                    {
                                        if (Convert.ToInt32(pdfdr[mm]["SrNo"]) != (tSNo + 1 + mm))
                                        {
                                            break;
                                        }
                                        numVal = mm;
                                    }
                                    tSNo = Convert.ToInt32(pdfdr[numVal]["SrNo"]);
                                    erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                    if (erfd.Length > 0)
                                        ot2 = Convert.ToDouble(erfd[0]["SRDays"]);
                                    else
                                    {
                                        if (dtEvent.Rows[0]["Place"].ToString() != "")
                                            RestoreLocation();
                                        return cnt;
                                    }

                                    // Day walk. Both situations with the moment inside the span
                                    // choose today, with no igap.
                                    while (true)
                                    {
                                        if (retArray.Length > 0 && retArray[0] != "")
                                        {
                                            sunrise = astro.SunRise(astro.Days(di2, rt));
                                            ev = sunrise;
                                            ev2 = astro.SunRise(sunrise + 1.5);
                                            ss1v = astro.SunSet(astro.Days(di2, rt));
                                            sev = ss1v;
                                            sev2 = astro.SunSet(ss1v + 1.0);
                                            cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                            cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                            cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                            cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                            evntNo = sunrise;

                                            if (retArray[0] == "SR")
                                            {
                                                greetq = astro.SunRise(evntNo + 1.5);
                                            }
                                            else if (retArray[0] == "SS")
                                            {
                                                // Here SS keeps the moment at sunrise, with the next
                                                // sunset as the counterpart.
                                                greetq = astro.SunSet(evntNo + 1.0);
                                            }
                                            else if (retArray[0] == "N")
                                            {
                                                evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                                greetq = evntNo + 1;
                                            }
                                            else if (retArray[0] == "Mid")
                                            {
                                                evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                greetq = evntNo + 1.0;
                                            }
                                            else if (retArray[0] == "MR")
                                            {
                                                DT = astro.MoonRise(di2);
                                                evntNo = astro.Days(di2, DT);
                                                din.NumToDateType(evntNo + 1.0);
                                                DT = astro.MoonRise(din);
                                                greetq = astro.Days(din, DT);
                                            }
                                            else if (retArray[0] == "MS")
                                            {
                                                DT = astro.MoonSet(di2);
                                                evntNo = astro.Days(di2, DT);
                                                din.NumToDateType(evntNo + 1.0);
                                                DT = astro.MoonSet(din);
                                                greetq = astro.Days(din, DT);
                                            }
                                            else if (retArray[0] == "D1")
                                            {
                                                evntNo = ev + 3.0 * cm2;
                                                greetq = ev2;
                                            }
                                            else if (retArray[0] == "D2")
                                            {
                                                evntNo = ev + 6.0 * cm2;
                                                greetq = ev2 + 3.0 * cm;
                                            }
                                            else if (retArray[0] == "D3")
                                            {
                                                evntNo = ev + 9.0 * cm2;
                                                greetq = ev2 + 6.0 * cm;
                                            }
                                            else if (retArray[0] == "D4")
                                            {
                                                evntNo = ev + 12.0 * cm2;
                                                greetq = ev2 + 9.0 * cm;
                                            }
                                            else if (retArray[0] == "D5")
                                            {
                                                evntNo = ev + 15.0 * cm2;
                                                greetq = ev2 + 12.0 * cm;
                                            }
                                            else if (retArray[0] == "N1")
                                            {
                                                evntNo = sev + 3.0 * cb2;
                                                greetq = sev2;
                                            }
                                            else if (retArray[0] == "N2")
                                            {
                                                evntNo = sev + 6.0 * cb2;
                                                greetq = sev2 + 3.0 * cb;
                                            }
                                            else if (retArray[0] == "N3")
                                            {
                                                evntNo = sev + 9.0 * cb2;
                                                greetq = sev2 + 6.0 * cb;
                                            }
                                            else if (retArray[0] == "N4")
                                            {
                                                evntNo = sev + 12.0 * cb2;
                                                greetq = sev2 + 9.0 * cb;
                                            }
                                            else if (retArray[0] == "N5")
                                            {
                                                evntNo = sev + 15.0 * cb2;
                                                greetq = sev2 + 12.0 * cb;
                                            }
                                            else if (retArray[0] == "N Mu")
                                            {
                                                evntNo = ev + 8.0 * cm2;
                                                greetq = ev2 + 7.0 * cm;
                                            }
                                            else if (retArray[0] == "Mid Mu")
                                            {
                                                evntNo = sev + 8.0 * cb2;
                                                greetq = sev2 + 7.0 * cb;
                                            }
                                            else if (retArray[0].Contains('+') == true)
                                            {
                                                if (retArray[0].EndsWith("Mu") != true)
                                                {
                                                    gHeight = retArray[0].Split('+');
                                                    evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                    greetq = evntNo + 1;
                                                }
                                                else if (retArray[0].StartsWith("SR+") == true)
                                                {
                                                    gHeight = retArray[0].Split('+');
                                                    gHeight = gHeight[1].Split(' ');
                                                    evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                    greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                                }
                                                else if (retArray[0].StartsWith("SS+") == true)
                                                {
                                                    gHeight = retArray[0].Split('+');
                                                    gHeight = gHeight[1].Split(' ');
                                                    evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                    greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no rule, sunrise is compared with the next
                                            // sunrise.
                                            evntNo = astro.SunRise(astro.Days(di2, rt));
                                            greetq = astro.SunRise(evntNo + 1.5);
                                        }

                                        // Whether the span ends before tomorrow's moment or covers
                                        // both moments, today is chosen, but only when it lies
                                        // inside [d2, d].
                                        if ((ot1 < evntNo && ot2 < greetq) || (ot1 < evntNo && ot2 > greetq))
                                        {
                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                            if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                                foundDate = di2;
                                            // Leaves the walk whether or not the day was inside
                                            // the window.
                                            break;
                                        }

                                        // Advances when the span starts after today's moment and
                                        // ends after tomorrow's.
                                        if (ot1 > evntNo && ot2 > greetq)
                                        {
                                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                            dv2 = dv2.AddDays(1);
                                            di2.Day = dv2.Day;
                                            di2.Month = dv2.Month;
                                            di2.Year = dv2.Year;
                                        }
                                        else
                                            break;
                                    }

                                    // A span lying between the two moments also selects the
                                    // current day.
                                    if (ot1 > evntNo && ot2 < greetq)
                                    {
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                            foundDate = di2;
                                    }

                                    // foundDate is assigned only above, so a date whose day, month
                                    // and year are all zero means nothing was selected in this
                                    // window.
                                    if (foundDate.Day != 0 || foundDate.Month != 0 || foundDate.Year != 0)
                                    {
                                        dv2 = new DateTime(foundDate.Year, foundDate.Month, foundDate.Day);
                                        // adjust runs from −6 to 6 and keeps the date in its
                                        // Sunday-based week. A date found on a Thursday (4) with
                                        // wDay 0 gives −4, the Sunday before; with wDay 6 it gives
                                        // +2, the Saturday after.
                                        adjust = wDay - (int)dv2.DayOfWeek;
                                        dv2 = dv2.AddDays(adjust);
                                        // eventIN then shifts the date further, and the result is
                                        // stored only if it is still inside [d2, d].
                                        dv2 = dv2.AddDays(eventIN);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                        {
                                            dt = di2.DateToStr();
                                            strDate.Add(cnt, dt);
                                            cnt++;
                                        }
                                    }
                                }
                            }
                            // Restores the location.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 6 places the event on the day of the time GetSunTransit returns for
                        // the window and the row's EventVal, with the ayanamsa taken from
                        // SpecialRule field 4 for the search.
                        case 6:
                            // di2 starts at d2.
                            di2.Day = d2.Day;
                            di2.Month = d2.Month;
                            di2.Year = d2.Year;
                            retArray = new string[] { "" };
                            eventIN = 0;
                            ayanChar = 'L';
                            // Saves the shared ayanamsa index so it can be restored at the end of
                            // the case.
                            savedAyanamsa = GlobalFunction.OptAyanamsaIndex;
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            if (retArray.Length > 0 && retArray[0] != "")
                            {
                                // Field 3 is the day shift, and field 4 is a single-character
                                // ayanamsa letter; Convert.ToChar needs exactly one character.
                                if (retArray.Length > 3 && retArray[3] != "")
                                    eventIN = Convert.ToInt32(retArray[3]);
                                if (retArray.Length > 4 && retArray[4] != "")
                                    ayanChar = Convert.ToChar(retArray[4]);
                            }
                            // Sets the shared ayanamsa index and letter before the transit search.
                            GlobalFunction.OptAyanamsaIndex = Convert.ToByte(astro.GetAyanamsaIndex(ayanChar));
                            GlobalFunction.OptAyanamsaName = ayanChar;
                            // EventVal from the EventMaster row, not the method's eventVal, is
                            // passed to GetSunTransit. Its result is treated as a day number.
                            transitTime = Convert.ToDouble(findDate(d2, d, Convert.ToInt32(dtEvent.Rows[0]["EventVal"])));
                            // di2 becomes the date of the sunrise that SunRise returns for the
                            // transit.
                            sunrise = astro.SunRise(transitTime);
                            di2.NumToDateType(sunrise);

                            // Moment table for the transit day.
                            if (retArray.Length > 0 && retArray[0] != "")
                            {
                                sunrise = astro.SunRise(astro.Days(di2, rt));
                                ev = sunrise;
                                ev2 = astro.SunRise(sunrise + 1.5);
                                ss1v = astro.SunSet(astro.Days(di2, rt));
                                sev = ss1v;
                                sev2 = astro.SunSet(ss1v + 1.0);
                                cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                evntNo = sunrise;

                                if (retArray[0] == "SR")
                                {
                                    greetq = astro.SunRise(evntNo + 1.5);
                                }
                                else if (retArray[0] == "SS")
                                {
                                    greetq = astro.SunSet(evntNo + 1.0);
                                }
                                else if (retArray[0] == "N")
                                {
                                    evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                    greetq = evntNo + 1;
                                }
                                else if (retArray[0] == "Mid")
                                {
                                    evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                    greetq = evntNo + 1.0;
                                }
                                else if (retArray[0] == "MR")
                                {
                                    DT = astro.MoonRise(di2);
                                    evntNo = astro.Days(di2, DT);
                                    din.NumToDateType(evntNo + 1.0);
                                    DT = astro.MoonRise(din);
                                    greetq = astro.Days(din, DT);
                                }
                                else if (retArray[0] == "MS")
                                {
                                    DT = astro.MoonSet(di2);
                                    evntNo = astro.Days(di2, DT);
                                    din.NumToDateType(evntNo + 1.0);
                                    DT = astro.MoonSet(din);
                                    greetq = astro.Days(din, DT);
                                }
                                else if (retArray[0] == "NSR")
                                {
                                    // NSR makes the moment the sunrise that follows the
                                    // transit-day sunrise.
                                    evntNo = astro.SunRise(sunrise + 1.5);
                                }
                                else if (retArray[0] == "D1")
                                {
                                    evntNo = ev + 3.0 * cm2;
                                    greetq = ev2;
                                }
                                else if (retArray[0] == "D2")
                                {
                                    evntNo = ev + 6.0 * cm2;
                                    greetq = ev2 + 3.0 * cm;
                                }
                                else if (retArray[0] == "D3")
                                {
                                    evntNo = ev + 9.0 * cm2;
                                    greetq = ev2 + 6.0 * cm;
                                }
                                else if (retArray[0] == "D4")
                                {
                                    evntNo = ev + 12.0 * cm2;
                                    greetq = ev2 + 9.0 * cm;
                                }
                                else if (retArray[0] == "D5")
                                {
                                    evntNo = ev + 15.0 * cm2;
                                    greetq = ev2 + 12.0 * cm;
                                }
                                else if (retArray[0] == "N1")
                                {
                                    evntNo = sev + 3.0 * cb2;
                                    greetq = sev2;
                                }
                                else if (retArray[0] == "N2")
                                {
                                    evntNo = sev + 6.0 * cb2;
                                    greetq = sev2 + 3.0 * cb;
                                }
                                else if (retArray[0] == "N3")
                                {
                                    evntNo = sev + 9.0 * cb2;
                                    greetq = sev2 + 6.0 * cb;
                                }
                                else if (retArray[0] == "N4")
                                {
                                    evntNo = sev + 12.0 * cb2;
                                    greetq = sev2 + 9.0 * cb;
                                }
                                else if (retArray[0] == "N5")
                                {
                                    evntNo = sev + 15.0 * cb2;
                                    greetq = sev2 + 12.0 * cb;
                                }
                                else if (retArray[0] == "N Mu")
                                {
                                    evntNo = ev + 8.0 * cm2;
                                    greetq = ev2 + 7.0 * cm;
                                }
                                else if (retArray[0] == "Mid Mu")
                                {
                                    evntNo = sev + 8.0 * cb2;
                                    greetq = sev2 + 7.0 * cb;
                                }
                                else if (retArray[0].Contains('+') == true)
                                {
                                    if (retArray[0].EndsWith("Mu") != true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                        greetq = evntNo + 1;
                                    }
                                    else if (retArray[0].StartsWith("SR+") == true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        gHeight = gHeight[1].Split(' ');
                                        evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                        greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                    }
                                    else if (retArray[0].StartsWith("SS+") == true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        gHeight = gHeight[1].Split(' ');
                                        evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                        greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                    }
                                }
                            }
                            else
                            {
                                // With no rule, the moment is the transit day's sunrise.
                                evntNo = astro.SunRise(astro.Days(di2, rt));
                                greetq = astro.SunRise(evntNo + 1.5);
                            }

                            // The transit day is kept when its moment comes after the transit;
                            // otherwise the next day is used. For example, a transit at 100.6
                            // under SR has sunrise 100.25, which is not after it, so day 101 is
                            // chosen.
                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            if (!(evntNo > transitTime))
                                dv2 = dv2.AddDays(1);
                            // eventIN shifts the day further, and it is stored only within [d2,
                            // d].
                            dv2 = dv2.AddDays(eventIN);
                            di2.Day = dv2.Day;
                            di2.Month = dv2.Month;
                            di2.Year = dv2.Year;
                            if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                            {
                                dt = di2.DateToStr();
                                strDate.Add(cnt, dt);
                                cnt++;
                            }
                            // Restores the location before the ayanamsa.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            // Restores the saved ayanamsa index and the letter that matches it.
                            GlobalFunction.OptAyanamsaIndex = Convert.ToByte(savedAyanamsa);
                            GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);
                            break;

                        // Case 7 derives a date from two CalculateTransit searches with target 8.0
                        // and arguments 3 and 1, then adjusts it by sunset and moonset. The date
                        // is stored on every pass, without the [d2, d] test.
                        case 7:
                            MasikFestivalFlag = 0;
                            retArray = new string[] { "" };
                            hut = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            transitDeg = 0;
                            lunation = 0;
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');
                            // The flag is read here but does not change how many dates this case
                            // stores.
                            if (Convert.ToInt32(dtEvent.Rows[0]["MasikFestivalFlag"]) == 1) MasikFestivalFlag = 1;

                            // Target value for both CalculateTransit calls in this case.
                            transitDeg = 8.0;
                            igap = 0;
                            secondSlot = 0;
                            eventIN = 0;
                            // The first search starts from the start date's noon day number, with
                            // piday.Year already set to the pass year.
                            startDays = astro.Days(piday, rt);
                            // The result is treated as a day number and becomes the first
                            // candidate.
                            ot1 = CalculateTransit(startDays, transitDeg, 3, 1);
                            startDays = ot1;
                            // di2 moves to the day of that first result.
                            di2.NumToDateType(ot1);
                            sunrise = astro.SunRise(astro.Days(di2, rt));
                            ev = sunrise;
                            ev2 = astro.SunRise(sunrise + 1.5);
                            ss1v = astro.SunSet(astro.Days(di2, rt));
                            sev = ss1v;
                            sev2 = astro.SunSet(ss1v + 1.0);
                            cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                            cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                            cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                            cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                            evntNo = sunrise;

                            if (retArray.Length > 0 && retArray[0] != "")
                            {
                                if (retArray[0] == "SR")
                                {
                                    greetq = astro.SunRise(evntNo + 1.5);
                                }
                                else if (retArray[0] == "SS")
                                {
                                    evntNo = sev;
                                    greetq = astro.SunSet(evntNo + 1.0);
                                }
                                else if (retArray[0] == "N")
                                {
                                    evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                    greetq = evntNo + 1;
                                }
                                else if (retArray[0] == "Mid")
                                {
                                    evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                    greetq = evntNo + 1.0;
                                }
                                else if (retArray[0] == "MR")
                                {
                                    DT = astro.MoonRise(di2);
                                    evntNo = astro.Days(di2, DT);
                                    din.NumToDateType(evntNo + 1.0);
                                    DT = astro.MoonRise(din);
                                    greetq = astro.Days(din, DT);
                                }
                                else if (retArray[0] == "MS")
                                {
                                    DT = astro.MoonSet(di2);
                                    evntNo = astro.Days(di2, DT);
                                    din.NumToDateType(evntNo + 1.0);
                                    DT = astro.MoonSet(din);
                                    greetq = astro.Days(din, DT);
                                }
                                else if (retArray[0] == "D1")
                                {
                                    evntNo = ev + 3.0 * cm2;
                                    greetq = ev2;
                                }
                                else if (retArray[0] == "D2")
                                {
                                    evntNo = ev + 6.0 * cm2;
                                    greetq = ev2 + 3.0 * cm;
                                }
                                else if (retArray[0] == "D3")
                                {
                                    evntNo = ev + 9.0 * cm2;
                                    greetq = ev2 + 6.0 * cm;
                                }
                                else if (retArray[0] == "D4")
                                {
                                    evntNo = ev + 12.0 * cm2;
                                    greetq = ev2 + 9.0 * cm;
                                }
                                else if (retArray[0] == "D5")
                                {
                                    evntNo = ev + 15.0 * cm2;
                                    greetq = ev2 + 12.0 * cm;
                                }
                                else if (retArray[0] == "N1")
                                {
                                    evntNo = sev + 3.0 * cb2;
                                    greetq = sev2;
                                }
                                else if (retArray[0] == "N2")
                                {
                                    evntNo = sev + 6.0 * cb2;
                                    greetq = sev2 + 3.0 * cb;
                                }
                                else if (retArray[0] == "N3")
                                {
                                    evntNo = sev + 9.0 * cb2;
                                    greetq = sev2 + 6.0 * cb;
                                }
                                else if (retArray[0] == "N4")
                                {
                                    evntNo = sev + 12.0 * cb2;
                                    greetq = sev2 + 9.0 * cb;
                                }
                                else if (retArray[0] == "N5")
                                {
                                    evntNo = sev + 15.0 * cb2;
                                    greetq = sev2 + 12.0 * cb;
                                }
                                else if (retArray[0] == "N Mu")
                                {
                                    evntNo = ev + 8.0 * cm2;
                                    greetq = ev2 + 7.0 * cm;
                                }
                                else if (retArray[0] == "Mid Mu")
                                {
                                    evntNo = sev + 8.0 * cb2;
                                    greetq = sev2 + 7.0 * cb;
                                }
                                else if (retArray[0].Contains('+') == true)
                                {
                                    if (retArray[0].EndsWith("Mu") != true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                        greetq = evntNo + 1;
                                    }
                                    else if (retArray[0].StartsWith("SR+") == true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        gHeight = gHeight[1].Split(' ');
                                        evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                        greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                    }
                                    else if (retArray[0].StartsWith("SS+") == true)
                                    {
                                        gHeight = retArray[0].Split('+');
                                        gHeight = gHeight[1].Split(' ');
                                        evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                        greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                    }
                                }
                            }
                            else
                            {
                                evntNo = sunrise;
                                greetq = astro.SunRise(evntNo + 1.5);
                            }

                            if (retArray.Length >= 2 && retArray[1] != "")
                                igap = Convert.ToInt32(retArray[1]);
                            if (retArray.Length >= 3 && retArray[2] != "")
                                secondSlot = Convert.ToInt32(retArray[2]);
                            if (retArray.Length >= 4 && retArray[3] != "")
                                eventIN = Convert.ToInt32(retArray[3]);

                            // Noon day number of that candidate day, the basis for the shift
                            // below.
                            startDays = astro.Days(di2, rt);
                            // Divides by 29.531, converts with Convert.ToInt32 (which rounds to
                            // the nearest integer, halves to even, rather than truncating), and
                            // adds 9 + 17040 to give lunation.
                            lunation = Convert.ToInt32(startDays / 29.531) + 9 + 17040;
                            // lunarMonth is Modulo(lunation, 12) + 1.
                            lunarMonth = Convert.ToInt32(Astronomy.Modulo(lunation, 12.0)) + 1;
                            // Moves startDays ahead by (Modulo(mahmas − lunarMonth, 12) − 1) × 29.531
                            // + 10. For mahmas 5 and lunarMonth 3, if Modulo gives 2, the shift is 1
                            // × 29.531 + 10 = 39.531 days.
                            startDays = startDays + (Astronomy.Modulo(mahmas - lunarMonth, 12.0) - 1.0) * 29.531 + 10.0;
                            // The second search starts from the shifted start, and its day becomes
                            // the candidate.
                            ot1 = CalculateTransit(startDays, transitDeg, 3, 1);
                            di2.NumToDateType(ot1);
                            sev = astro.SunSet(astro.Days(di2, rt));
                            // A result after that day's sunset moves to the next day, and sev is
                            // refreshed for the new day.
                            if (ot1 > sev)
                            {
                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                dv2 = dv2.AddDays(1);
                                di2.Day = dv2.Day;
                                di2.Month = dv2.Month;
                                di2.Year = dv2.Year;
                                sev = astro.SunSet(astro.Days(di2, rt));
                            }
                            // moonSet comes from MoonSetInDouble for the candidate day. DaysToTime
                            // then converts sev in place through ref before the two are compared.
                            moonSet = astro.MoonSetInDouble(di2);
                            sev = ToLocalHours(ref sev);
                            // A moonset less than 0.75 after the converted sunset moves the day on
                            // by one.
                            if (moonSet - sev < 0.75)
                            {
                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                dv2 = dv2.AddDays(1);
                                di2.Day = dv2.Day;
                                di2.Month = dv2.Month;
                                di2.Year = dv2.Year;
                            }
                            // eventIN then shifts the day.
                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            dv2 = dv2.AddDays(eventIN);
                            di2.Day = dv2.Day;
                            di2.Month = dv2.Month;
                            di2.Year = dv2.Year;
                            // Added unconditionally, giving one date per pass in this case.
                            dt = di2.DateToStr();
                            strDate.Add(cnt, dt);
                            cnt++;
                            // Restores the location.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 8 finds the day for Mah and Tithi as in case 2's generic path. A
                        // positive eventIN triggers a second search for a Tithi shiftDays further
                        // on. The first day is kept, moved one day earlier when the second result
                        // minus shiftDays falls before it.
                        case 8:
                            MasikFestivalFlag = 0;
                            // mahmas and drbk are taken from eventVal again, because a second
                            // search in an earlier pass may have shifted them.
                            mahmas = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                            drbk = Convert.ToInt32(eventVal % 100.0);
                            retArray = new string[] { "" };
                            hut = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            // passCount, firstDate and secondDate track the two searches.
                            passCount = 0;
                            firstDate = new DateTime();
                            secondDate = new DateTime();
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');

                            // Runs once when eventIN ≤ 0 after the first search, and twice
                            // otherwise.
                            while (true)
                            {
                                // Mah and Tithi match as in case 2. On the second search, mahmas
                                // and drbk may have been shifted.
                                if (Convert.ToInt32(dtEvent.Rows[0]["AdhikMahRule"]) == 1)
                                {
                                    if (drbk < 16)
                                        pdfr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12 - 1) + ") and Tithi=" + drbk, sortOrder);
                                    else
                                        pdfr = DTBinaryFile.Select("(Mah=" + (mahmas - 1) + " or Mah=" + (mahmas + 12) + ") and Tithi=" + drbk, sortOrder);
                                }
                                else
                                    pdfr = DTBinaryFile.Select("Mah=" + (mahmas - 1) + " and Tithi=" + drbk, sortOrder);

                                if (Convert.ToInt32(dtEvent.Rows[0]["MasikFestivalFlag"]) == 1) MasikFestivalFlag = 1;

                                if (pdfr.Length > 0)
                                {
                                    // Run loop as in case 2. di2 ends on the day chosen for the
                                    // last run processed.
                                    for (int pp = 0; pp < pdfr.Length; pp++)
                                    {
                                        igap = 0;
                                        secondSlot = 0;
                                        eventIN = 0;
                                        tSNo = Convert.ToInt32(pdfr[pp]["SrNo"]) - 1;
                                        erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                        if (erfd.Length > 0)
                                        {
                                            ot1 = Convert.ToDouble(erfd[0]["SRDays"]);
                                            di2.NumToDateType(ot1);
                                            numVal = 0;
                                            fk = 0;
                                            for (int ll = pp; ll < pdfr.Length; ll++)
                                            {
                                                fk++;
                                                if (Convert.ToInt32(pdfr[ll]["SrNo"]) != (tSNo + fk))
                                                {
                                                    break;
                                                }
                                                numVal = ll;
                                            }
                                            tSNo = Convert.ToInt32(pdfr[numVal]["SrNo"]);
                                            pp = numVal;
                                            erfd = DTBinaryFile.Select("SrNo=" + tSNo);
                                            if (erfd.Length > 0)
                                            {
                                                ot2 = Convert.ToDouble(erfd[0]["SRDays"]);
                                                // Day walk as in case 4, but without the weekday
                                                // filter and without storing anything inside the
                                                // walk.
                                                while (true)
                                                {
                                                    sunrise = astro.SunRise(astro.Days(di2, rt));
                                                    ev = sunrise;
                                                    ev2 = astro.SunRise(sunrise + 1.5);
                                                    ss1v = astro.SunSet(astro.Days(di2, rt));
                                                    sev = ss1v;
                                                    sev2 = astro.SunSet(ss1v + 1.0);
                                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                                    cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                                    cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                                    cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                                    evntNo = sunrise;

                                                    if (retArray.Length > 0 && retArray[0] != "")
                                                    {
                                                        if (retArray[0] == "SR")
                                                        {
                                                            greetq = astro.SunRise(evntNo + 1.5);
                                                        }
                                                        else if (retArray[0] == "SS")
                                                        {
                                                            evntNo = sev;
                                                            greetq = astro.SunSet(evntNo + 1.0);
                                                        }
                                                        else if (retArray[0] == "N")
                                                        {
                                                            evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                                            greetq = evntNo + 1;
                                                        }
                                                        else if (retArray[0] == "Mid")
                                                        {
                                                            evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                                            greetq = evntNo + 1.0;
                                                        }
                                                        else if (retArray[0] == "MR")
                                                        {
                                                            DT = astro.MoonRise(di2);
                                                            evntNo = astro.Days(di2, DT);
                                                            din.NumToDateType(evntNo + 1.0);
                                                            DT = astro.MoonRise(din);
                                                            greetq = astro.Days(din, DT);
                                                        }
                                                        else if (retArray[0] == "MS")
                                                        {
                                                            DT = astro.MoonSet(di2);
                                                            evntNo = astro.Days(di2, DT);
                                                            din.NumToDateType(evntNo + 1.0);
                                                            DT = astro.MoonSet(din);
                                                            greetq = astro.Days(din, DT);
                                                        }
                                                        else if (retArray[0] == "D1")
                                                        {
                                                            evntNo = ev + 3.0 * cm2;
                                                            greetq = ev2;
                                                        }
                                                        else if (retArray[0] == "D2")
                                                        {
                                                            evntNo = ev + 6.0 * cm2;
                                                            greetq = ev2 + 3.0 * cm;
                                                        }
                                                        else if (retArray[0] == "D3")
                                                        {
                                                            evntNo = ev + 9.0 * cm2;
                                                            greetq = ev2 + 6.0 * cm;
                                                        }
                                                        else if (retArray[0] == "D4")
                                                        {
                                                            evntNo = ev + 12.0 * cm2;
                                                            greetq = ev2 + 9.0 * cm;
                                                        }
                                                        else if (retArray[0] == "D5")
                                                        {
                                                            evntNo = ev + 15.0 * cm2;
                                                            greetq = ev2 + 12.0 * cm;
                                                        }
                                                        else if (retArray[0] == "N1")
                                                        {
                                                            evntNo = sev + 3.0 * cb2;
                                                            greetq = sev2;
                                                        }
                                                        else if (retArray[0] == "N2")
                                                        {
                                                            evntNo = sev + 6.0 * cb2;
                                                            greetq = sev2 + 3.0 * cb;
                                                        }
                                                        else if (retArray[0] == "N3")
                                                        {
                                                            evntNo = sev + 9.0 * cb2;
                                                            greetq = sev2 + 6.0 * cb;
                                                        }
                                                        else if (retArray[0] == "N4")
                                                        {
                                                            evntNo = sev + 12.0 * cb2;
                                                            greetq = sev2 + 9.0 * cb;
                                                        }
                                                        else if (retArray[0] == "N5")
                                                        {
                                                            evntNo = sev + 15.0 * cb2;
                                                            greetq = sev2 + 12.0 * cb;
                                                        }
                                                        else if (retArray[0] == "N Mu")
                                                        {
                                                            evntNo = ev + 8.0 * cm2;
                                                            greetq = ev2 + 7.0 * cm;
                                                        }
                                                        else if (retArray[0] == "Mid Mu")
                                                        {
                                                            evntNo = sev + 8.0 * cb2;
                                                            greetq = sev2 + 7.0 * cb;
                                                        }
                                                        else if (retArray[0].Contains('+') == true)
                                                        {
                                                            if (retArray[0].EndsWith("Mu") != true)
                                                            {
                                                                gHeight = retArray[0].Split('+');
                                                                evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                                greetq = evntNo + 1;
                                                            }
                                                            else if (retArray[0].StartsWith("SR+") == true)
                                                            {
                                                                gHeight = retArray[0].Split('+');
                                                                gHeight = gHeight[1].Split(' ');
                                                                evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                                greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                                            }
                                                            else if (retArray[0].StartsWith("SS+") == true)
                                                            {
                                                                gHeight = retArray[0].Split('+');
                                                                gHeight = gHeight[1].Split(' ');
                                                                evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                                greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        evntNo = sunrise;
                                                        greetq = astro.SunRise(evntNo + 1.5);
                                                    }

                                                    if (retArray.Length >= 2 && retArray[1] != "")
                                                        igap = Convert.ToInt32(retArray[1]);
                                                    if (retArray.Length >= 3 && retArray[2] != "")
                                                        secondSlot = Convert.ToInt32(retArray[2]);
                                                    if (retArray.Length >= 4 && retArray[3] != "")
                                                        eventIN = Convert.ToInt32(retArray[3]);

                                                    // First situation: today plus eventIN, not stored
                                                    // yet.
                                                    if (ot1 < evntNo && ot2 < greetq)
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(eventIN);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        break;
                                                    }

                                                    // Spanning situation, with the same igap resolution
                                                    // as case 4.
                                                    if (ot1 < evntNo && ot2 > greetq)
                                                    {
                                                        startGap = evntNo - ot1;
                                                        endGap = ot2 - greetq;
                                                        if (igap == 0)
                                                            igap = 1;
                                                        if (igap > 2)
                                                        {
                                                            if (igap == 3)
                                                            {
                                                                if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                    igap = 2;
                                                                else if (startGap > endGap)
                                                                    igap = 1;
                                                                else
                                                                    igap = 2;
                                                            }
                                                            else if (igap == 4)
                                                            {
                                                                if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                    igap = 1;
                                                                else if (startGap < endGap)
                                                                    igap = 2;
                                                                else
                                                                    igap = 1;
                                                            }
                                                            else if (igap == 5)
                                                            {
                                                                if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                                {
                                                                    if (evntNo - 3.0 * cm2 > ot1 && greetq + 3.0 * cm > ot2)
                                                                        igap = 1;
                                                                    else
                                                                        igap = 2;
                                                                }
                                                                else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                                {
                                                                    if (evntNo - 3.0 * cb2 > ot1 && greetq + 3.0 * cb > ot2)
                                                                        igap = 1;
                                                                    else
                                                                        igap = 2;
                                                                }
                                                                else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                                {
                                                                    if (evntNo - cm2 > ot1 && greetq + cm > ot2)
                                                                        igap = 1;
                                                                    else
                                                                        igap = 2;
                                                                }
                                                                else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                                {
                                                                    if (evntNo - cb2 > ot1 && greetq + cb > ot2)
                                                                        igap = 1;
                                                                    else
                                                                        igap = 2;
                                                                }
                                                            }
                                                            else if (igap == 6)
                                                            {
                                                                if (retArray[0] == "D1" || retArray[0] == "D2" || retArray[0] == "D3" || retArray[0] == "D4" || retArray[0] == "D5")
                                                                {
                                                                    if (evntNo - 3.0 * cm2 < ot1 && greetq + 3.0 * cm < ot2)
                                                                        igap = 2;
                                                                    else
                                                                        igap = 1;
                                                                }
                                                                else if (retArray[0] == "N1" || retArray[0] == "N2" || retArray[0] == "N3" || retArray[0] == "N4" || retArray[0] == "N5")
                                                                {
                                                                    if (evntNo - 3.0 * cb2 < ot1 && greetq + 3.0 * cb < ot2)
                                                                        igap = 2;
                                                                    else
                                                                        igap = 1;
                                                                }
                                                                else if (retArray[0] == "N Mu" || retArray[0].StartsWith("SR+") == true)
                                                                {
                                                                    if (evntNo - cm2 < ot1 && greetq + cm < ot2)
                                                                        igap = 2;
                                                                    else
                                                                        igap = 1;
                                                                }
                                                                else if (retArray[0] == "Mid Mu" || retArray[0].StartsWith("SS+") == true)
                                                                {
                                                                    if (evntNo - cb2 < ot1 && greetq + cb < ot2)
                                                                        igap = 2;
                                                                    else
                                                                        igap = 1;
                                                                }
                                                            }
                                                        }
                                                        // The day is di2 + (igap − 1) + eventIN.
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(igap - 1);
                                                        dv2 = dv2.AddDays(eventIN);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                        break;
                                                    }

                                                    // Advances one day while the span lies ahead of
                                                    // today's moment.
                                                    if (ot1 > evntNo && ot2 > greetq)
                                                    {
                                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                        dv2 = dv2.AddDays(1);
                                                        di2.Day = dv2.Day;
                                                        di2.Month = dv2.Month;
                                                        di2.Year = dv2.Year;
                                                    }
                                                    else
                                                        break;
                                                }

                                                // Between-moments situation: secondSlot picks the
                                                // day, defaulting to today.
                                                if (ot1 > evntNo && ot2 < greetq)
                                                {
                                                    if (secondSlot == 0)
                                                        secondSlot = 1;
                                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                                    dv2 = dv2.AddDays(secondSlot - 1);
                                                    dv2 = dv2.AddDays(eventIN);
                                                    di2.Day = dv2.Day;
                                                    di2.Month = dv2.Month;
                                                    di2.Year = dv2.Year;
                                                }

                                                // Without MasikFestivalFlag, only the first complete
                                                // run is used.
                                                if (MasikFestivalFlag == 0)
                                                    break;
                                            }
                                        }
                                    }
                                }

                                // eventIN here is the value from the last run processed. Zero or
                                // less ends after one search.
                                if (eventIN <= 0)
                                    break;
                                // shiftDays = eventIN − 1, so eventIN 3 gives 2.
                                shiftDays = eventIN - 1;
                                // On the second search, if the new day minus shiftDays is before
                                // firstDate, firstDate moves back a day, and firstDate becomes the
                                // answer.
                                if (passCount != 0)
                                {
                                    secondDate = new DateTime(di2.Year, di2.Month, di2.Day);
                                    if (secondDate.AddDays(-shiftDays).CompareTo(firstDate) < 0)
                                        firstDate = firstDate.AddDays(-1);
                                    di2.Day = firstDate.Day;
                                    di2.Month = firstDate.Month;
                                    di2.Year = firstDate.Year;
                                    break;
                                }
                                // Before the second search, the Tithi advances by shiftDays and
                                // wraps into the next Mah past 30. drbk 29 with shiftDays 2 gives
                                // 31, after which mahmas = Modulo(mahmas + 1, 12) and drbk = Modulo(31,
                                // 30).
                                drbk += shiftDays;
                                if (drbk > 30)
                                {
                                    mahmas = Convert.ToInt32(Astronomy.Modulo(mahmas + 1, 12.0));
                                    drbk = Convert.ToInt32(Astronomy.Modulo(drbk, 30.0));
                                }
                                // Remembers the first day before searching again.
                                firstDate = new DateTime(di2.Year, di2.Month, di2.Day);
                                passCount++;
                            }

                            // Stored only inside [d2, d]. If no run matched, di2 still holds d1
                            // from the window setup, which lies outside the window.
                            dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                            if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                            {
                                dt = di2.DateToStr();
                                strDate.Add(cnt, dt);
                                cnt++;
                            }
                            // Restores the location.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Case 9 finds every span of arc 4 in the window, walking forward in
                        // 20-day jumps. Each span runs from the crossing at boundary 3 to the
                        // crossing at boundary 4.
                        case 9:
                            di2.Day = d2.Day;
                            di2.Month = d2.Month;
                            di2.Year = d2.Year;
                            // din holds d, so endDays is the noon day number of the window's last
                            // day. The outer loop stops once a span starts at or after it.
                            din.Day = d.Day;
                            din.Month = d.Month;
                            din.Year = d.Year;
                            endDays = astro.Days(din, rt);
                            MasikFestivalFlag = 0;
                            retArray = new string[] { "" };
                            hut = new string[] { "" };
                            eventIN = 0;
                            igap = 0;
                            secondSlot = 0;
                            transitDeg = 0;
                            syn = "Select * from EventMaster where Eventid=" + eventID + " order by EventId";
                            dtEvent.Rows.Clear();
                            dtEvent = DBModule.GetDataTable(syn, "LeoMaster", true);
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                            {
                                hut = dtEvent.Rows[0]["Place"].ToString().Split(new string[] { spar }, StringSplitOptions.None);
                                SetTemporaryLocation(hut[2], hut[3], hut[4]);
                            }
                            if (dtEvent.Rows[0]["SpecialRule"].ToString() != "")
                                retArray = dtEvent.Rows[0]["SpecialRule"].ToString().Split(',');
                            if (Convert.ToInt32(dtEvent.Rows[0]["MasikFestivalFlag"]) == 1) MasikFestivalFlag = 1;

                            // Outer loop, handling one span per pass.
                            while (true)
                            {
                                ev = astro.SunRise(astro.Days(di2, rt));
                                is1 = astro.CalcDegreePanchang(2, ev);
                                // Arc index at today's sunrise, computed with the same formula as
                                // the named rules.
                                ek1 = (byte)(Math.Floor(Astronomy.Modulo(is1, 360.0) * 3.0 / 40.0) + 1.0);
                                // If today's sunrise already lies in arc 4, the search point moves
                                // three days back.
                                if (ek1 == 4)
                                {
                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                    dv2 = dv2.AddDays(-3);
                                    di2.Day = dv2.Day;
                                    di2.Month = dv2.Month;
                                    di2.Year = dv2.Year;
                                }
                                ev = astro.SunRise(astro.Days(di2, rt));
                                ek1 = 3;
                                dv1 = Astronomy.Modulo(ek1, 27);
                                // dv1 is the result for boundary Modulo(3, 27) × 40/3, and nakEnd for
                                // Modulo(4, 27) × 40/3, both searched from ev. If Modulo keeps 3 and 4,
                                // these are 40 and 53.33, the edges of arc 4 in the index formula.
                                dv1 = CalculateTransit(ev, dv1 * 40.0 / 3.0, 2, 1);
                                nakEnd = Astronomy.Modulo(ek1 + 1, 27);
                                nakEnd = CalculateTransit(ev, nakEnd * 40.0 / 3.0, 2, 1);
                                // The walk starts at the sunrise for dv1.
                                sunrise = astro.SunRise(dv1);

                                // The inner walk compares [dv1, nakEnd] with each day's moments,
                                // like case 2's walk.
                                while (true)
                                {
                                    // Here ss1v comes from SunSet(sunrise), not from a noon day
                                    // number.
                                    ev = sunrise;
                                    ev2 = astro.SunRise(sunrise + 1.5);
                                    ss1v = astro.SunSet(sunrise);
                                    sev = ss1v;
                                    sev2 = astro.SunSet(ss1v + 1.0);
                                    cm2 = (astro.TimeNum(sev) - astro.TimeNum(ev)) / 15.0 / 24.0;
                                    cb2 = (astro.TimeNum(ev) - astro.TimeNum(sev) + 24.0) / 15.0 / 24.0;
                                    cm = (astro.TimeNum(sev2) - astro.TimeNum(ev2)) / 15.0 / 24.0;
                                    cb = (astro.TimeNum(ev2) - astro.TimeNum(sev2) + 24.0) / 15.0 / 24.0;
                                    evntNo = sunrise;

                                    if (retArray.Length > 0 && retArray[0] != "")
                                    {
                                        if (retArray[0] == "SR")
                                        {
                                            // In this case SR moves the moment to the next day's
                                            // sunrise and its counterpart one day beyond.
                                            evntNo = astro.SunRise(sunrise + 1.5);
                                            greetq = astro.SunRise(evntNo + 1.5);
                                        }
                                        else if (retArray[0] == "SS")
                                        {
                                            evntNo = sev;
                                            greetq = astro.SunSet(evntNo + 1.0);
                                        }
                                        else if (retArray[0] == "N")
                                        {
                                            evntNo = sunrise + 0.5 - rt.NumToHours(sunrise) / 24.0;
                                            greetq = evntNo + 1;
                                        }
                                        else if (retArray[0] == "Mid")
                                        {
                                            evntNo = sunrise + 1.0 - rt.NumToHours(sunrise) / 24.0;
                                            greetq = evntNo + 1.0;
                                        }
                                        else if (retArray[0] == "MR")
                                        {
                                            DT = astro.MoonRise(di2);
                                            evntNo = astro.Days(di2, DT);
                                            din.NumToDateType(evntNo + 1.0);
                                            DT = astro.MoonRise(din);
                                            greetq = astro.Days(din, DT);
                                        }
                                        else if (retArray[0] == "MS")
                                        {
                                            DT = astro.MoonSet(di2);
                                            evntNo = astro.Days(di2, DT);
                                            din.NumToDateType(evntNo + 1.0);
                                            DT = astro.MoonSet(din);
                                            greetq = astro.Days(din, DT);
                                        }
                                        else if (retArray[0] == "D1")
                                        {
                                            evntNo = ev + 3.0 * cm2;
                                            greetq = ev2;
                                        }
                                        else if (retArray[0] == "D2")
                                        {
                                            evntNo = ev + 6.0 * cm2;
                                            greetq = ev2 + 3.0 * cm;
                                        }
                                        else if (retArray[0] == "D3")
                                        {
                                            evntNo = ev + 9.0 * cm2;
                                            greetq = ev2 + 6.0 * cm;
                                        }
                                        else if (retArray[0] == "D4")
                                        {
                                            evntNo = ev + 12.0 * cm2;
                                            greetq = ev2 + 9.0 * cm;
                                        }
                                        else if (retArray[0] == "D5")
                                        {
                                            evntNo = ev + 15.0 * cm2;
                                            greetq = ev2 + 12.0 * cm;
                                        }
                                        else if (retArray[0] == "N1")
                                        {
                                            evntNo = sev + 3.0 * cb2;
                                            greetq = sev2;
                                        }
                                        else if (retArray[0] == "N2")
                                        {
                                            evntNo = sev + 6.0 * cb2;
                                            greetq = sev2 + 3.0 * cb;
                                        }
                                        else if (retArray[0] == "N3")
                                        {
                                            evntNo = sev + 9.0 * cb2;
                                            greetq = sev2 + 6.0 * cb;
                                        }
                                        else if (retArray[0] == "N4")
                                        {
                                            evntNo = sev + 12.0 * cb2;
                                            greetq = sev2 + 9.0 * cb;
                                        }
                                        else if (retArray[0] == "N5")
                                        {
                                            evntNo = sev + 15.0 * cb2;
                                            greetq = sev2 + 12.0 * cb;
                                        }
                                        else if (retArray[0] == "N Mu")
                                        {
                                            evntNo = ev + 8.0 * cm2;
                                            greetq = ev2 + 7.0 * cm;
                                        }
                                        else if (retArray[0] == "Mid Mu")
                                        {
                                            evntNo = sev + 8.0 * cb2;
                                            greetq = sev2 + 7.0 * cb;
                                        }
                                        else if (retArray[0].Contains('+') == true)
                                        {
                                            if (retArray[0].EndsWith("Mu") != true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                evntNo = sunrise + Convert.ToDouble(Convert.ToDouble(gHeight[1]) * 0.4) / 24.0;
                                                greetq = evntNo + 1;
                                            }
                                            else if (retArray[0].StartsWith("SR+") == true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                gHeight = gHeight[1].Split(' ');
                                                evntNo = ev + Convert.ToDouble(gHeight[0]) * cm2;
                                                greetq = ev2 + Convert.ToDouble(gHeight[0]) * cm;
                                            }
                                            else if (retArray[0].StartsWith("SS+") == true)
                                            {
                                                gHeight = retArray[0].Split('+');
                                                gHeight = gHeight[1].Split(' ');
                                                evntNo = sev + Convert.ToDouble(gHeight[0]) * cb2;
                                                greetq = sev2 + Convert.ToDouble(gHeight[0]) * cb;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        evntNo = sunrise;
                                        greetq = astro.SunRise(evntNo + 1.5);
                                    }

                                    if (retArray.Length >= 2 && retArray[1] != "")
                                        igap = Convert.ToInt32(retArray[1]);
                                    if (retArray.Length >= 3 && retArray[2] != "")
                                        secondSlot = Convert.ToInt32(retArray[2]);
                                    if (retArray.Length >= 4 && retArray[3] != "")
                                        eventIN = Convert.ToInt32(retArray[3]);

                                    // If the span starts before the moment and ends before the
                                    // counterpart, the event goes on the moment's day plus
                                    // eventIN.
                                    if (dv1 < evntNo && nakEnd < greetq)
                                    {
                                        di2.NumToDateType(evntNo);
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        dv2 = dv2.AddDays(eventIN);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                        if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                        {
                                            dt = di2.DateToStr();
                                            strDate.Add(cnt, dt);
                                            cnt++;
                                        }
                                        // Leaves the walk. Neither test after the walk can pass,
                                        // because both compare dv1 and nakEnd with the unchanged
                                        // moments.
                                        break;
                                    }

                                    // Advances one day and refreshes sunrise from the new noon day
                                    // number.
                                    if (dv1 > evntNo && nakEnd > greetq)
                                    {
                                        dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                        dv2 = dv2.AddDays(1);
                                        di2.Day = dv2.Day;
                                        di2.Month = dv2.Month;
                                        di2.Year = dv2.Year;
                                        sunrise = astro.SunRise(astro.Days(di2, rt));
                                    }
                                    else
                                        break;
                                }

                                // If the span lies between the two moments, the event goes on the
                                // day of dv1's sunrise plus secondSlot − 1 and eventIN.
                                if (dv1 > evntNo && nakEnd < greetq)
                                {
                                    if (secondSlot == 0)
                                        secondSlot = 1;
                                    ev = astro.SunRise(dv1);
                                    di2.NumToDateType(ev);
                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                    dv2 = dv2.AddDays(secondSlot - 1);
                                    dv2 = dv2.AddDays(eventIN);
                                    di2.Day = dv2.Day;
                                    di2.Month = dv2.Month;
                                    di2.Year = dv2.Year;
                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                    {
                                        dt = di2.DateToStr();
                                        strDate.Add(cnt, dt);
                                        cnt++;
                                    }
                                }
                                else if (dv1 < evntNo && nakEnd > greetq)
                                {
                                    // If the span covers both moments, the event goes on the day
                                    // of dv1's sunrise plus igap − 1 and eventIN, with igap
                                    // defaulting to 1.
                                    if (igap == 0)
                                        igap = 1;
                                    ev = astro.SunRise(dv1);
                                    di2.NumToDateType(ev);
                                    dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                    dv2 = dv2.AddDays(igap - 1);
                                    dv2 = dv2.AddDays(eventIN);
                                    di2.Day = dv2.Day;
                                    di2.Month = dv2.Month;
                                    di2.Year = dv2.Year;
                                    if (d2.CompareTo(dv2) <= 0 && d.CompareTo(dv2) >= 0)
                                    {
                                        dt = di2.DateToStr();
                                        strDate.Add(cnt, dt);
                                        cnt++;
                                    }
                                }

                                // Stops when the span's start is not before endDays. Otherwise the
                                // search restarts 20 days after the current di2.
                                if (!(dv1 < endDays))
                                    break;
                                dv2 = new DateTime(di2.Year, di2.Month, di2.Day);
                                dv2 = dv2.AddDays(20);
                                di2.Day = dv2.Day;
                                di2.Month = dv2.Month;
                                di2.Year = dv2.Year;
                            }
                            // Restores the location once the whole window has been scanned.
                            if (dtEvent.Rows[0]["Place"].ToString() != "")
                                RestoreLocation();
                            break;

                        // Unknown categories add nothing.
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            // Returns the number of dates stored.
            return cnt;
        }
    }
}
