/*
 * Builds a one-day almanac for GlobalFunction.ActiveSet (its DOB, latitude, longitude and zone) as
 * rows of SNo, Category, Name, Value and Time, and hands the caller a new DataTable. It first gets
 * rise and set times and degree values from one Astronomy instance, plus a second SunRise result
 * 1.5 days on that closes every later search window. It then runs the calendar routines, loads
 * sampled rows into DTBinaryFile for DOB to DOB + 2, and scans those rows for points where a value
 * changes. The later blocks test the weekday against segment numbers at the two window ends and
 * use CalculateTransit to time each crossing. Shared settings are changed along the way:
 * OptCalanderMode is left at 6 and OptCalculationMode at false, while the ayanamsa choice is
 * switched and then restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;


namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Replaces the caller's table rather than adding to it: dtPanchang is assigned a fresh
        /// DataTable before any row is written. Rows go in a fixed order (calendar, Sun and Moon
        /// values, Paksh, Tithi, Yoga, Karan, Mah, Day, rise/set, slot windows, the weekday-based
        /// windows, Abhijit, Agnivaas), and each takes the next SNo. Blocks that find nothing in
        /// the window add no rows, so the row count changes from day to day.
        /// </summary>
        public void CallPanchDetailsForDailyPanchang(ref DataTable dtPanchang)
        {
            // Filled by CalcMoonRiseSet further down. A value of "----" is passed through
            // unchanged, and any other value is parsed back into a TmType before display.
            string strMoonRiseTime = "";
            string strMoonSetTime = "";
            string Str;

            // Every rise, set, day-count and degree call in this method goes through this one
            // instance, and SetAstroData is called on it right after the first SunRise.
            Astronomy obj = new Astronomy();

            // Shared limits are set before any computation runs. Lmt1 is derived from Lmt, so it
            // ends up as 12964 - 2000 = 10964.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            double i;

            double SunRiseTime, SunSetTime, Result, SunSetTimeNext;

            // Keeps the caller's ayanamsa letter so it can be put back once the three values that
            // need the 'Z' setting have been computed.
            char x = GlobalFunction.OptAyanamsaName;
            TmType tempTmType = new TmType();

            // Only Hour is set. Days combines DOB with this 12:00 TmType, and that day count is
            // where the first SunRise call starts.
            tempTmType.Hour = 12;
            // SunRiseTime is a day count in the same scale as Days. Every later window is measured
            // from it, and all time-to-hours conversions subtract it.
            SunRiseTime = obj.SunRise(obj.Days(GlobalFunction.ActiveSet.DOB, tempTmType));
            obj.SetAstroData();
            // Turned off here and never restored in this method, so callers see it false
            // afterwards.
            GlobalFunction.OptCalculationMode = false;
            // SunRise is called 1.5 days past the first rise. The result (SunSetTimeNext, despite
            // its name) is the upper bound for every scan, do-while loop and window cap below.
            SunSetTimeNext = obj.SunRise(SunRiseTime + 1.5);
            // Result is the TimeNum gap between set and rise. It is later split into eighths for
            // the three slot windows and written as the Duration row.
            SunSetTime = obj.SunSet(SunRiseTime);
            Result = obj.TimeNum(SunSetTime) - obj.TimeNum(SunRiseTime);
            // The name and its index are always changed as a pair. PMD2 and everything derived
            // from it (ayan, gola, season and the Sayan row) are computed under 'Z'.
            GlobalFunction.OptAyanamsaName = 'Z';
            GlobalFunction.OptAyanamsaIndex = (byte)obj.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            // PMD2 is the index-1 degree at sunrise, normalised with Modulo 360 so the divisions
            // below give small whole numbers.
            double PMD2 = obj.CalcDegreePanchang(1, SunRiseTime);
            PMD2 = Astronomy.Modulo(PMD2, 360);
            // The (short) casts truncate. With PMD2 = 100: ayan = 190/180 + 1 = 2.05 → 2, gola =
            // 100/180 + 1 → 1, season = 190/60 + 1 = 4.17 → 4. For values in [0, 360), ayan and
            // gola are 1 or 2 and season is 1 to 6.
            short ayan = (short)(Astronomy.Modulo(PMD2 + 90, 360) / 180 + 1);
            short gola = (short)(PMD2 / 180 + 1);
            short season = (short)(Astronomy.Modulo(PMD2 + 90, 360) / 60 + 1);
            // Puts the caller's ayanamsa back before any other degree is computed, so PMD1, PMD2nd
            // and the later values use the caller's setting again.
            GlobalFunction.OptAyanamsaName = x;
            GlobalFunction.OptAyanamsaIndex = (byte)obj.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            // Weekday number 1 to 7, taken from the rise day count shifted by dZone/360 and by -1.
            // For example, a Modulo result of 3.4 gives 4.4, which truncates to 4. The same
            // expression without +1 is reused later, giving 0 to 6.
            short day = (short)(Astronomy.Modulo(SunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1, 7) + 1);
            // Indexed by day (1 to 7), so index 0 is never read. Each entry gives how many eighths
            // of daylight to skip before the first slot window starts.
            short[] num = new short[] { 2, 7, 1, 6, 4, 5, 3, 2 };

            double dd4 = 0;
            double dd3 = 0;
            double dd2 = 0;
            double dd1 = 0;
            double dd5 = 0;
            double dd6 = 0;
            // Each window is one eighth of Result long and starts at TimeNum(SunRiseTime). With
            // Result = 12 and day = 2, the eighth is 1.5: dd3 = rise + 1.5 (num[2] = 1), dd6 =
            // rise + 1.5 × 5 = rise + 7.5, dd1 = rise + 1.5 × (10 % 7 = 3) = rise + 4.5.
            dd3 = Result / 8 * num[day] + obj.TimeNum(SunRiseTime);
            dd4 = dd3 + Result / 8;
            // When day is 7, (7 - day) is 0, so this window opens at sunrise itself.
            dd6 = Result / 8 * (7 - day) + obj.TimeNum(SunRiseTime);
            dd5 = dd6 + Result / 8;
            // (12 - day) % 7 wraps the slot index. Day 1 gives 4, and day 5 gives 0, which starts
            // at sunrise.
            dd1 = Result / 8 * ((12 - day) % 7) + obj.TimeNum(SunRiseTime);
            dd2 = dd1 + Result / 8;

            // Moon rise and set for DOB at the active latitude and longitude, returned as strings
            // through the two ref parameters.
            obj.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref strMoonRiseTime, ref strMoonSetTime);
            // PMD1 and PMD2nd are the index-1 and index-2 degrees at sunrise, normalised here.
            // They are reassigned later without Modulo before Panchak, Bhadra and Gandmool use
            // them.
            double PMD1 = Astronomy.Modulo(obj.CalcDegreePanchang(1, SunRiseTime), 360);
            double PMD2nd = Astronomy.Modulo(obj.CalcDegreePanchang(2, SunRiseTime), 360);

            TmType TempTmType = new TmType();

            // A new table goes into the ref parameter. If anything below throws, the caller's
            // variable already points at this partly filled table.
            dtPanchang = new DataTable();
            var Columns = dtPanchang.Columns;
            // All five columns exist on every row. Categories with no value write "" to Value, and
            // items with no time write "" to Time.
            Columns.AddRange(new DataColumn[5]{
				new DataColumn("SNo" ,typeof(int)),
			new DataColumn("Category",typeof(string)),
			new DataColumn("Name",typeof(string)),
			new DataColumn("Value",typeof(string)),
			new DataColumn("Time",typeof(string))});

            int pakshTMP;

            Str = "";
            DataRow dtRow;

            // The catch only rethrows with a bare throw, which keeps the original stack trace. Its
            // only effect is that nothing after the try runs.
            try
            {
                // Increased before every row is built, so SNo runs 1, 2, 3 and so on with no gaps
                // in insertion order.
                int RowNumber = 0;

                int calanderMode;
                double[] p;
                int PaksharingTmp, pYear, pYearL, MaasSuryaMoonNew, pYearSK;

                //--calendar 7
                calanderMode = 7;
                // The global mode has to be set before both calls, because they run under whatever
                // mode is set. Only pYear from the second call goes into this row.
                GlobalFunction.OptCalanderMode = (byte)calanderMode;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out p);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out pakshTMP, out PaksharingTmp, out pYear, out pYearL, out MaasSuryaMoonNew, out pYearSK);
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Calendar";
                // Name holds the calendar mode number as text, and Value holds the year returned
                // for that mode.
                dtRow["Name"] = calanderMode.ToString();
                dtRow["Value"] = pYear.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                //--calendar 6
                calanderMode = 6;
                // Mode 6 is the last mode set, so GlobalFunction.OptCalanderMode stays 6 after the
                // method returns.
                GlobalFunction.OptCalanderMode = (byte)calanderMode;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out p);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out pakshTMP, out PaksharingTmp, out pYear, out pYearL, out MaasSuryaMoonNew, out pYearSK);
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Calendar";
                dtRow["Name"] = calanderMode.ToString();
                dtRow["Value"] = pYear.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                // A second row for mode 6 carries pYearL. It has the same Category and Name as the
                // row before, so only its SNo and position tell the two apart.
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Calendar";
                dtRow["Name"] = calanderMode.ToString();
                dtRow["Value"] = pYearL.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                DtType DTStart, DTEnd;
                DateTime dateValue;
                DTStart = new DtType();
                DTEnd = new DtType();
                // DateTime.AddDays handles month and year rollover. For example, day 30 of a
                // 31-day month plus 2 gives day 1 of the next month, and DTEnd gets those three
                // parts.
                dateValue = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                DTStart.Day = dateValue.Day;
                DTStart.Month = dateValue.Month;
                DTStart.Year = dateValue.Year;

                dateValue = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                dateValue = dateValue.AddDays(2);

                DTEnd.Day = dateValue.Day;
                DTEnd.Month = dateValue.Month;
                DTEnd.Year = dateValue.Year;

                // Takes the span from DOB to two days later. Every value from here on is read from
                // the rows of DTBinaryFile, each holding sampled fields such as Tithi, Yoga,
                // Karan, MoonRasiNx and an SRDays time.
                FillBinaryData(DTStart, DTEnd);

                // Row 0 is read with no count check, so DTBinaryFile must hold at least one row
                // here or this throws. From here on, PaksharingTmp is the Tithi value of row 0.
                PaksharingTmp = Convert.ToInt32(DTBinaryFile.Rows[0]["Tithi"]);
                // The month number starts as row 0's Mah plus one, and may then be advanced and
                // flagged in the Mah block further down.
                MaasSuryaMoonNew = Convert.ToInt32(DTBinaryFile.Rows[0]["Mah"]) + 1;
                // When the row-0 Tithi is above 15 and the month is 12 or less, the month moves on
                // by one with wrap: 5 becomes 6, and 12 becomes Modulo(12, 12) + 1 = 1. Values of
                // 13 and up are left for the Mah block to handle.
                if (PaksharingTmp > 15)
                {
                    if (MaasSuryaMoonNew < 13)
                    {
                        MaasSuryaMoonNew = (int)Astronomy.Modulo(MaasSuryaMoonNew, 12) + 1;
                    }
                }
                // Starting values for the Yoga and Karan scans. Because they equal row 0, those
                // scans never see a change at k = 0, so Rows[k - 1] is never read with k = 0.
                int YogaTmp = Convert.ToInt32(DTBinaryFile.Rows[0]["Yoga"]);
                int KaranTmp = Convert.ToInt32(DTBinaryFile.Rows[0]["Karan"]);
                string strRet;

                strRet = "";
                byte SunRasiNirayan = 0;
                byte SunNakshatra = 0;
                byte MoonRasiNirayan = 0;
                byte MoonNakshatra = 0;
                byte MoonSaRi = 0;
                byte MoonPada = 0;
                // Row 0 was already read above, so the table has rows here. The loop runs one
                // pass: it reads row 0, writes the SunRasi Niryan and Sun Nakshatra rows, and
                // breaks at k == 0.
                for (int k = 0; k < DTBinaryFile.Rows.Count; k++)
                {
                    // Both values come from one packed byte v: rasi = v / 3 and nakshatra = v -
                    // rasi + rasi / 4, using integer division. For v = 10, rasi is 3 and nakshatra
                    // is 7. For v = 35, rasi is 11 and nakshatra is 35 - 11 + 2 = 26.
                    SunRasiNirayan = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["SunRasiNx"]) / 3);
                    SunNakshatra = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["SunRasiNx"]) - SunRasiNirayan + SunRasiNirayan / 4);


                    if (k == 0)
                    {
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "SunRasi";
                        dtRow["Name"] = "Niryan";
                        dtRow["Value"] = SunRasiNirayan.ToString();
                        dtRow["Time"] = "";
                        dtPanchang.Rows.Add(dtRow);

                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Nakshatra";
                        dtRow["Name"] = "Sun";
                        dtRow["Value"] = SunNakshatra.ToString();
                        dtRow["Time"] = "";
                        dtPanchang.Rows.Add(dtRow);
                        break;
                    }
                }
                //---SUN SAYAN---

                SunRasiNirayan = (byte)(Math.Floor(PMD2 / 30));

                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "SunRasi";
                dtRow["Name"] = "Sayan";
                dtRow["Value"] = SunRasiNirayan.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                //---MOON NAKSHATRA


                MoonRasiNirayan = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                MoonNakshatra = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasiNirayan + MoonRasiNirayan / 4);
                // Str serves only as a marker: a "," is appended for each row written with a time,
                // and the check after the loop decides whether a fallback row is needed.
                Str = "";
                // Walks the samples in order from row 1. Each change is timed at the previous row
                // (k - 1), the last sample that still held the old value.
                for (int k = 1; k < DTBinaryFile.Rows.Count; k++)
                {
                    // MoonSaRi and MoonPada are the rasi and nakshatra parts of row k. This loop
                    // compares only the nakshatra part.
                    MoonSaRi = (byte)(Convert.ToByte(DTBinaryFile.Rows[k]["MoonRasiNx"]) / 3);
                    MoonPada = (byte)(Convert.ToByte(DTBinaryFile.Rows[k]["MoonRasiNx"]) - MoonSaRi + MoonSaRi / 4);
                    if (MoonNakshatra != MoonPada)
                    {
                        // A row is written only if the change falls before SunSetTimeNext. Changes
                        // after that are still tracked, but they add nothing.
                        if (SunSetTimeNext > Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]))
                        {
                            // The SRDays day count goes through ToLocalHours, then
                            // AdjustAfterMidnight, then HoursToText. Every change-time row in this
                            // method uses this same pipeline.
                            i = Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]);
                            i = ToLocalHours(ref i);
                            AdjustAfterMidnight(ref i);
                            HoursToText(i, out strRet);

                            Str = Str + ",";

                            RowNumber += 1;
                            dtRow = dtPanchang.NewRow();
                            dtRow["SNo"] = RowNumber;
                            dtRow["Category"] = "Nakshatra";
                            dtRow["Name"] = "Moon";
                            // The row holds the value that was in force up to the change, together
                            // with its end time. The value that follows the last in-window change
                            // gets no row of its own.
                            dtRow["Value"] = MoonNakshatra.ToString();
                            dtRow["Time"] = strRet;
                            dtPanchang.Rows.Add(dtRow);
                        }
                        // The tracker moves on whether or not a row was written, so the next
                        // comparison is made against the newest value.
                        MoonNakshatra = MoonPada;
                    }
                }
                // If no change fell inside the window, a single row is written with row 0's
                // nakshatra and an empty Time.
                if (!Str.EndsWith(","))
                {
                    MoonRasiNirayan = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                    MoonNakshatra = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasiNirayan + MoonRasiNirayan / 4);
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Nakshatra";
                    dtRow["Name"] = "Moon";
                    dtRow["Value"] = MoonNakshatra.ToString();
                    dtRow["Time"] = "";
                    dtPanchang.Rows.Add(dtRow);
                }

                //---MOON RASI
                MoonRasiNirayan = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                MoonNakshatra = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasiNirayan + MoonRasiNirayan / 4);
                Str = "";
                strRet = "";
                for (int k = 1; k < DTBinaryFile.Rows.Count; k++)
                {
                    MoonSaRi = (byte)(Convert.ToByte(DTBinaryFile.Rows[k]["MoonRasiNx"]) / 3);
                    MoonPada = (byte)(Convert.ToByte(DTBinaryFile.Rows[k]["MoonRasiNx"]) - MoonSaRi + MoonSaRi / 4);
                    // This loop compares the rasi part only. Everything else follows the nakshatra
                    // scan: an end-of-value row for each change inside the window, and the tracker
                    // always advances.
                    if (MoonRasiNirayan != MoonSaRi)
                    {
                        if (SunSetTimeNext > Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]))
                        {
                            i = Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]);
                            i = ToLocalHours(ref i);
                            AdjustAfterMidnight(ref i);
                            HoursToText(i, out strRet);

                            Str = Str + ",";

                            RowNumber += 1;
                            dtRow = dtPanchang.NewRow();
                            dtRow["SNo"] = RowNumber;
                            dtRow["Category"] = "Rasi";
                            dtRow["Name"] = "Moon";
                            dtRow["Value"] = MoonRasiNirayan.ToString();
                            dtRow["Time"] = strRet;
                            dtPanchang.Rows.Add(dtRow);
                        }
                        MoonRasiNirayan = MoonSaRi;
                    }
                }
                // If no rasi change fell inside the window, one row is written with row 0's rasi
                // and no time.
                if (!Str.EndsWith(","))
                {
                    MoonRasiNirayan = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Rasi";
                    dtRow["Name"] = "Moon";
                    dtRow["Value"] = MoonRasiNirayan.ToString();
                    dtRow["Time"] = "";
                    dtPanchang.Rows.Add(dtRow);
                }

                //---PAKSHA

                if (PaksharingTmp > 15)
                {
                    pakshTMP = 2;
                }
                else
                {
                    pakshTMP = 1;
                }

                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Paksh";
                dtRow["Name"] = "Paksh";
                dtRow["Value"] = pakshTMP.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                //---TITHI---
                bool FeFeFi = true;

                // This scan starts at k = 0, which is only possible because PaksharingTmp equals
                // row 0's Tithi, so row 0 never counts as a change.
                for (int k = 0; k < DTBinaryFile.Rows.Count; k++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[k]["Tithi"]) != PaksharingTmp)
                    {
                        // The change is timed at sample k - 1, the last one still showing the old
                        // Tithi, and only counts if that sample is before SunSetTimeNext.
                        if (SunSetTimeNext > Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]))
                        {
                            FeFeFi = false;
                            i = Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]);
                            i = ToLocalHours(ref i);
                            AdjustAfterMidnight(ref i);
                            HoursToText(i, out Str);


                            // Values above 15 are shown as 1 to 15, with a remainder of 0 shown as
                            // 30. So 16 → 1, 20 → 5, and 30 → 0 → 30.
                            if (PaksharingTmp > 15)
                            {
                                PaksharingTmp = (int)Astronomy.Modulo(PaksharingTmp, 15);
                                if (PaksharingTmp == 0)
                                {
                                    PaksharingTmp = 30;
                                }
                            }

                            RowNumber += 1;
                            dtRow = dtPanchang.NewRow();
                            dtRow["SNo"] = RowNumber;
                            dtRow["Category"] = "Tithi";
                            dtRow["Name"] = "Tithi";
                            dtRow["Value"] = PaksharingTmp.ToString();
                            dtRow["Time"] = Str;
                            dtPanchang.Rows.Add(dtRow);
                        }
                        else
                        {
                            // The first change past the window ends the scan once at least one
                            // timed row has been written.
                            if (!FeFeFi)
                            {
                                break;
                            }
                            else
                            {
                                // The first change already lies past the window, so the value in
                                // force at the start is written once with an empty Time and the
                                // scan stops.
                                if (PaksharingTmp > 15)
                                {
                                    PaksharingTmp = (int)Astronomy.Modulo(PaksharingTmp, 15);
                                    if (PaksharingTmp == 0)
                                    {
                                        PaksharingTmp = 30;
                                    }
                                }

                                RowNumber += 1;
                                dtRow = dtPanchang.NewRow();
                                dtRow["SNo"] = RowNumber;
                                dtRow["Category"] = "Tithi";
                                dtRow["Name"] = "Tithi";
                                dtRow["Value"] = PaksharingTmp.ToString();
                                dtRow["Time"] = "";
                                dtPanchang.Rows.Add(dtRow);
                                break;
                            }
                        }
                        // The tracker takes the raw value from row k, so the > 15 test is applied
                        // to fresh data the next time a row is written.
                        PaksharingTmp = Convert.ToInt32(DTBinaryFile.Rows[k]["Tithi"]);
                    }
                }
                //---YOGA---
                FeFeFi = true;
                for (int k = 0; k < DTBinaryFile.Rows.Count; k++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[k]["Yoga"]) != YogaTmp)
                    {
                        if (SunSetTimeNext > Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]))
                        {
                            FeFeFi = false;
                            i = Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]);
                            i = ToLocalHours(ref i);
                            AdjustAfterMidnight(ref i);
                            HoursToText(i, out Str);

                            //------YOGA
                            RowNumber += 1;
                            dtRow = dtPanchang.NewRow();
                            dtRow["SNo"] = RowNumber;
                            dtRow["Category"] = "Yoga";
                            dtRow["Name"] = "Yoga";
                            dtRow["Value"] = YogaTmp.ToString();
                            dtRow["Time"] = Str;
                            dtPanchang.Rows.Add(dtRow);
                        }
                        else
                        {
                            if (!FeFeFi)
                            {
                                break;
                            }
                            else
                            {
                                //-----YOGA SECOND 
                                RowNumber += 1;
                                dtRow = dtPanchang.NewRow();
                                dtRow["SNo"] = RowNumber;
                                dtRow["Category"] = "Yoga";
                                dtRow["Name"] = "Yoga";
                                dtRow["Value"] = YogaTmp.ToString();
                                dtRow["Time"] = "";
                                dtPanchang.Rows.Add(dtRow);
                                break;
                            }
                        }
                        YogaTmp = Convert.ToInt32(DTBinaryFile.Rows[k]["Yoga"]);
                    }
                }
                //---KARAN---
                for (int k = 0; k < DTBinaryFile.Rows.Count; k++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[k]["Karan"]) != KaranTmp)
                    {
                        if (SunSetTimeNext > Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]))
                        {
                            i = Convert.ToDouble(DTBinaryFile.Rows[k - 1]["SRDays"]);
                            i = ToLocalHours(ref i);
                            AdjustAfterMidnight(ref i);
                            HoursToText(i, out Str);


                            // The stored value is mapped before display, and the row gets i + 1.
                            // For example, 0 → 10 → 11, 58 → 8 → 9, and 9 → (8 % 7 = 1) → 2. The
                            // variable i is reused here for the mapped number.
                            if (KaranTmp == 0)
                            {
                                i = 10;
                            }
                            else if (KaranTmp >= 57)
                            {
                                i = KaranTmp - 50;
                            }
                            else if (KaranTmp > 0 & KaranTmp < 57)
                            {
                                i = (KaranTmp - 1) % 7;
                            }

                            //-----KARAN
                            RowNumber += 1;
                            dtRow = dtPanchang.NewRow();
                            dtRow["SNo"] = RowNumber;
                            dtRow["Category"] = "Karan";
                            dtRow["Name"] = "Karan";
                            dtRow["Value"] = Convert.ToSingle(i + 1);
                            dtRow["Time"] = Str;
                            dtPanchang.Rows.Add(dtRow);

                        }
                        KaranTmp = Convert.ToInt32(DTBinaryFile.Rows[k]["Karan"]);
                    }
                }
                //---MAAS---
                if (Convert.ToInt32(DTBinaryFile.Rows[0]["Sansarp"]) > 0)
                {
                    pYearSK = 2;
                }
                //---ADHIK!---
                else if (MaasSuryaMoonNew > 12)
                {
                    MaasSuryaMoonNew = MaasSuryaMoonNew - 12;
                    pYearSK = 1;
                }
                else
                {
                    pYearSK = 0;
                }
                Str = MaasSuryaMoonNew.ToString();

                //-----MAAS
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Mah";
                dtRow["Name"] = "Mah";
                dtRow["Value"] = MaasSuryaMoonNew.ToString();
                // For this row, the Time column carries the 0/1/2 flag instead of a time.
                dtRow["Time"] = pYearSK;
                dtPanchang.Rows.Add(dtRow);

                Str = day.ToString();

                //-----VAAR 
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Day";
                dtRow["Name"] = "Day";
                // The weekday here is the 1-to-7 value from the start of the method.
                dtRow["Value"] = day.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                // TmType.TimeStr formats the raw rise and set day counts, unlike the change rows,
                // which go through ToLocalHours.
                Str = TempTmType.TimeStr(SunRiseTime);
                //-----Sunrise---
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "SunRise";
                dtRow["Name"] = "SunRise";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                Str = TempTmType.TimeStr(SunSetTime);
                //-----Sunset---
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "SunSet";
                dtRow["Name"] = "SunSet";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                // Duration is the set-minus-rise gap, computed once at the start and formatted
                // here as hours text.
                HoursToText(Result, out Str);
                //-----Duration---
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Duration";
                dtRow["Name"] = "Duration";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                // Any string other than "----" is parsed into TempTmType, rebuilt as a day count
                // on DOB with Days, and formatted with TimeStr. "----" is copied through as it is.
                if (strMoonRiseTime != "----")
                {
                    TempTmType.StrToTmType(strMoonRiseTime);
                    Str = TempTmType.TimeStr(obj.Days(GlobalFunction.ActiveSet.DOB, TempTmType));
                }
                else
                {
                    Str = strMoonRiseTime;
                }

                //----------Moonrise
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "MoonRise";
                dtRow["Name"] = "MoonRise";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);


                // Moonset follows the same rule as moonrise: "----" is copied through unchanged.
                if (strMoonSetTime != "----")
                {
                    TempTmType.StrToTmType(strMoonSetTime);
                    Str = TempTmType.TimeStr(obj.Days(GlobalFunction.ActiveSet.DOB, TempTmType));
                }
                else
                {
                    Str = strMoonSetTime;
                }

                //----------Moonset
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "MoonSet";
                dtRow["Name"] = "MoonSet";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                // Ayan, Gola and Season rows use the numbers worked out at the start under the 'Z'
                // ayanamsa. The Str assignments before each row are not what gets written.
                Str = ayan.ToString();

                //-----------Ayan
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Ayan";
                dtRow["Name"] = "Ayan";
                dtRow["Value"] = ayan.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                Str = gola.ToString();
                //-----------Gola
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Gola";
                dtRow["Name"] = "Gola";
                dtRow["Value"] = gola.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                Str = season.ToString();
                //-----------SEASON
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Season";
                dtRow["Name"] = "Season";
                dtRow["Value"] = season.ToString();
                dtRow["Time"] = "";
                dtPanchang.Rows.Add(dtRow);

                // Both degrees are taken again at sunrise, this time without Modulo. Panchak uses
                // PMD2nd directly, while Bhadra and Gandmool apply Modulo to what they read.
                PMD1 = obj.CalcDegreePanchang(1, SunRiseTime);
                PMD2nd = obj.CalcDegreePanchang(2, SunRiseTime);
                // 30° segment 1 to 12 for the index-2 degree at sunrise. For example, 285° →
                // floor(9.5) + 1 = 10.
                int Tmp1 = (int)(Math.Floor(PMD2nd / 30) + 1);
                // The search begins 0.00001 of a day (about 0.86 s) before sunrise, so a crossing
                // right at sunrise is not missed.
                double dPD = SunRiseTime - 0.00001;
                // The target is the upper edge of segment Tmp1: 10 → 300°, 11 → 330°, 12 →
                // Modulo(12, 12) = 0 → 0°. The third argument 2 is used wherever the target is an
                // index-2 degree.
                double dMN = Astronomy.Modulo(Tmp1, 12);
                i = CalculateTransit(dPD, dMN * 30, 2, 1);
                dPD = ToLocalHours(ref i);
                // MonDeg is a class member, not a local, so this write is visible outside the
                // method. Tmp2 is its 30° segment at SunSetTimeNext.
                MonDeg = obj.CalcDegreePanchang(2, SunSetTimeNext);
                int Tmp2 = (int)(Math.Floor(MonDeg / 30) + 1);

                // Segment 10 at sunrise and 11 at the window end gives a Panchak start row, timed
                // at the crossing into 300°.
                if (Tmp1 == 10 & Tmp2 == 11)
                {
                    AdjustAfterMidnight(ref dPD);
                    HoursToText(dPD, out Str);

                    //-----PANCHAK START--
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Panchak";
                    dtRow["Name"] = "PanchakStart";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);

                }

                // Segment 12 at sunrise and 1 at the window end gives a Panchak end row, timed at
                // the crossing of 0°.
                if (Tmp1 == 12 & Tmp2 == 1)
                {
                    AdjustAfterMidnight(ref dPD);
                    HoursToText(dPD, out Str);

                    //-----PANCHAK END--
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Panchak";
                    dtRow["Name"] = "PanchakEnd";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);

                }
                // The single & binds tighter than ||, so this reads (Tmp1 ≥ 11 and Tmp2 ≥ 11) or
                // (11 then 1). A 12-then-1 day gets only the end row, while 11-then-12 gets the
                // full row.
                if (Tmp1 >= 11 & Tmp2 >= 11 || Tmp1 == 11 & Tmp2 == 1)
                {
                    //-----PANCHAK FULL-
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Panchak";
                    dtRow["Name"] = "PanchakFull";
                    dtRow["Value"] = "";
                    dtRow["Time"] = "";
                    dtPanchang.Rows.Add(dtRow);
                }

                //----- -Bhadra-
                short Tmp4;
                // The Modulo 360 difference between the two degrees, split into 6° steps numbered
                // 0 to 59. dMN is the next step. For example, a 100° difference is step 16, so dMN
                // is 17 and the first target is 102°. The third argument 3 is used wherever the
                // target is a difference degree.
                Tmp4 = (short)Math.Floor(Astronomy.Modulo(PMD2nd - PMD1, 360) / 6);
                dMN = Astronomy.Modulo(Tmp4 + 1, 60);

                // The first search starts at sunrise itself, not just before it as the Panchak
                // search does.
                i = CalculateTransit(SunRiseTime, dMN * 6, 3, 1);
                dPD = ToLocalHours(ref i);

                // The check at the top and the check in the while clause both stop the walk at
                // SunSetTimeNext, so a first crossing past the window writes nothing.
                do
                {
                    if (!(i < SunSetTimeNext))
                        break;

                    AdjustAfterMidnight(ref dPD);

                    // A crossing into a step that is a multiple of 7 (7, 14, …, 56) writes a
                    // Bhadra start, and one into a step one above a multiple of 7 (8, 15, …, 57)
                    // writes an end. The > 5 test leaves out steps 0 and 1.
                    if (dMN % 7 == 0 & dMN > 5)
                    {
                        HoursToText(dPD, out Str);

                        //-----Bhadra-Start---
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Bhadra";
                        dtRow["Name"] = "BhadraStart";
                        dtRow["Value"] = "";
                        dtRow["Time"] = Str;
                        dtPanchang.Rows.Add(dtRow);
                    }
                    else if (dMN % 7 == 1 & dMN > 5)
                    {
                        HoursToText(dPD, out Str);

                        //-----Bhadra-End---
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Bhadra";
                        dtRow["Name"] = "BhadraEnd";
                        dtRow["Value"] = "";
                        dtRow["Time"] = Str;
                        dtPanchang.Rows.Add(dtRow);

                    }

                    // Each search starts from the previous crossing i, and the step wraps from 59
                    // to 0, so the walk moves forward one 6° boundary at a time.
                    dMN = Astronomy.Modulo(dMN + 1, 60);
                    i = CalculateTransit(i, dMN * 6, 3, 1);
                    dPD = ToLocalHours(ref i);

                } while (i < SunSetTimeNext);

                // ----- Gandmool
                Tmp4 = (short)Math.Floor(Astronomy.Modulo(PMD2nd, 360) * 3 / 40);
                dPD = SunRiseTime;
                dMN = Astronomy.Modulo(Tmp4 + 1, 27);

                i = CalculateTransit(dPD, dMN * 40 / 3, 2, 1);
                dPD = ToLocalHours(ref i);


                do
                {
                    if (!(i < SunSetTimeNext))
                        break;

                    AdjustAfterMidnight(ref dPD);

                    // Entering segment 8, 17 or 26 writes a Gandmool start, entering 0, 9 or 18
                    // writes a Full row with no time, and entering 1, 10 or 19 writes an end. The
                    // three ifs are independent, but no value is in two of the lists.
                    if (dMN == 26 | dMN == 8 | dMN == 17)
                    {
                        HoursToText(dPD, out Str);

                        //-----Gandmool-Start
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Gandmool";
                        dtRow["Name"] = "GandmoolStart";
                        dtRow["Value"] = "";
                        dtRow["Time"] = Str;
                        dtPanchang.Rows.Add(dtRow);

                    }

                    if (dMN == 1 | dMN == 10 | dMN == 19)
                    {
                        HoursToText(dPD, out Str);

                        //-----Gandmool-End
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Gandmool";
                        dtRow["Name"] = "GandmoolEnd";
                        dtRow["Value"] = "";
                        dtRow["Time"] = Str;
                        dtPanchang.Rows.Add(dtRow);
                    }
                    if (dMN == 0 | dMN == 9 | dMN == 18)
                    {
                        //-----Gandmool-Full
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Gandmool";
                        dtRow["Name"] = "GandmoolFull";
                        dtRow["Value"] = "";
                        dtRow["Time"] = "";
                        dtPanchang.Rows.Add(dtRow);
                    }


                    // The next search starts from the crossing just found, and the segment wraps
                    // from 26 to 0.
                    dPD = i;
                    dMN = Astronomy.Modulo(dMN + 1, 27);
                    i = CalculateTransit(dPD, dMN * 40 / 3, 2, 1);
                    dPD = ToLocalHours(ref i);

                } while (i < SunSetTimeNext);



                // The three slot windows from the start of the method are written as start/end
                // pairs: dd3–dd4, then dd6–dd5, then dd1–dd2.
                HoursToText(dd3, out Str);
                //----Rahu Kaal-Start
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "RahuKaal";
                dtRow["Name"] = "RahuKaalStart";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(dd4, out Str);
                //----Rahu Kaal-End
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "RahuKaal";
                dtRow["Name"] = "RahuKaalEnd";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(dd6, out Str);

                //-----Gulik Kaal Start
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "GulikKaal";
                dtRow["Name"] = "GulikKaalStart";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(dd5, out Str);

                //-----Gulik Kaal End
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "GulikKaal";
                dtRow["Name"] = "GulikKaalEnd";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(dd1, out Str);

                //-----Yam Kaal Start
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "YamKaal";
                dtRow["Name"] = "YamKaalStart";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(dd2, out Str);

                //-----Yam Kaal End
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "YamKaal";
                dtRow["Name"] = "YamKaalEnd";
                dtRow["Value"] = "";
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                // da1 is sunrise in local hours. Every window time below is turned into local
                // hours as (t - SunRiseTime) × 24 + da1, so a value of 0 is never a real time.
                double da1 = ToLocalHours(ref SunRiseTime);
                PMD1 = obj.CalcDegreePanchang(1, SunRiseTime);
                PMD2nd = obj.CalcDegreePanchang(2, SunRiseTime);
                // Same weekday formula as at the start, but without +1, so day is now 0 to 6, and
                // all the weekday tables below use that range.
                day = (short)Astronomy.Modulo(SunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
                double PMD1_2 = obj.CalcDegreePanchang(1, SunSetTimeNext);
                double PMD2_2 = obj.CalcDegreePanchang(2, SunSetTimeNext);
                // NO1 and NO2 are the 13⅓° segment numbers (0 to 26) of the index-2 degree at
                // sunrise and at SunSetTimeNext.
                int NO1 = (short)(Math.Floor(Astronomy.Modulo(PMD2nd, 360) * 3 / 40));
                int NO2 = (int)(Math.Floor(Astronomy.Modulo(PMD2_2, 360) * 3 / 40));
                // NN is the Modulo 360 difference in 12° steps (0 to 29), split into a half PP (0
                // or 1) and a step within the half, NN % 15 (0 to 14). For example, 200° → 16 → PP
                // 1, NN 1, and the next boundary is (1 + 1 + 15) × 12 = 204°.
                short NN1 = (short)(Math.Floor(Astronomy.Modulo(PMD2nd - PMD1, 360) / 12));
                short PP1 = (short)(NN1 / 15);
                NN1 = (short)(NN1 % 15);
                short NN2 = (short)(Math.Floor(Astronomy.Modulo(PMD2_2 - PMD1_2, 360) / 12));
                short PP2 = (short)(NN2 / 15);
                NN2 = (short)(NN2 % 15);
                short NN = 0;
                short PP = 0;
                short NN5 = 0;
                short PP5 = 0;
                double dur1 = 0;
                double dur2 = 0;
                double XX1 = 0;
                double endTime = 0;
                // These variables are shared by every window block below. Each block starts with
                // startTime, endTime and XX1 at 0 and writes a row only for a value above 0, so a
                // block that matches nothing writes nothing.
                double startTime = 0;

                //------SarvSiddhi
                if ((day == 0 & (NO1 == 12 || NO1 == 18 || NO1 == 11 || NO1 == 20 || NO1 == 25 || NO1 == 7 || NO1 == 0))
                    || (day == 1 & (NO1 == 21 || NO1 == 3 || NO1 == 4 || NO1 == 7 || NO1 == 16))
                    || (day == 2 & (NO1 == 0 || NO1 == 25 || NO1 == 2 || NO1 == 8))
                    || (day == 3 & (NO1 == 3 || NO1 == 16 || NO1 == 12 || NO1 == 2 || NO1 == 4))
                    || (day == 4 & (NO1 == 26 || NO1 == 16 || NO1 == 0 || NO1 == 6 || NO1 == 7))
                    || (day == 5 & (NO1 == 26 || NO1 == 16 || NO1 == 0 || NO1 == 6 || NO1 == 21))
                    || (day == 6 & (NO1 == 21 || NO1 == 3 || NO1 == 14)))
                {
                    // First case: the sunrise segment NO1 qualifies for this weekday. The window
                    // opens at sunrise and ends where the degree leaves that segment, capped at
                    // SunSetTimeNext.
                    startTime = SunRiseTime;
                    // For the weekday/segment pairs listed here, the end is taken two segments
                    // ahead instead of one. For example, NO1 = 11 gives 13 × 40 / 3 ≈ 173.33°.
                    if ((day == 0 & NO1 == 11) || (day == 1 & NO1 == 3) || (day == 3 & (NO1 == 2 || NO1 == 3)) || (day == 4 & (NO1 == 6 || NO1 == 26)) || (day == 5 & NO1 == 26))
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 2) * 40 / 3f, 2, 1);
                    }
                    else
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                    }

                    // A crossing later than the window end is cut back to SunSetTimeNext.
                    if (XX1 > SunSetTimeNext)
                    {
                        endTime = SunSetTimeNext;
                    }
                    else
                    {
                        endTime = XX1;
                    }
                }
                else if ((day == 0 & (NO2 == 12 || NO2 == 18 || NO2 == 11 || NO2 == 20 || NO2 == 25 || NO2 == 7 || NO2 == 0))
                    || (day == 1 & (NO2 == 21 || NO2 == 3 || NO2 == 4 || NO2 == 7 || NO2 == 16))
                    || (day == 2 & (NO2 == 0 || NO2 == 25 || NO2 == 2 || NO2 == 8))
                    || (day == 3 & (NO2 == 3 || NO2 == 16 || NO2 == 12 || NO2 == 2 || NO2 == 4))
                    || (day == 4 & (NO2 == 26 || NO2 == 16 || NO2 == 0 || NO2 == 6 || NO2 == 7))
                    || (day == 5 & (NO2 == 26 || NO2 == 16 || NO2 == 0 || NO2 == 6 || NO2 == 21))
                    || (day == 6 & (NO2 == 21 || NO2 == 3 || NO2 == 14)))
                {
                    // Second case: only the end segment NO2 qualifies. The window opens where the
                    // degree enters NO2 (NO2 × 40 / 3°) and runs to SunSetTimeNext.
                    endTime = SunSetTimeNext;
                    XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                    startTime = XX1;
                }
                else if ((NO2 - NO1 + 27) % 27 == 2
                    && ((day == 0 & (NO2 == 13 || NO2 == 19 || NO2 == 12 || NO2 == 21 || NO2 == 26 || NO2 == 8 || NO2 == 1))
                    || (day == 1 & (NO2 == 22 || NO2 == 4 || NO2 == 5 || NO2 == 8 || NO2 == 17))
                    || (day == 2 & (NO2 == 1 || NO2 == 26 || NO2 == 3 || NO2 == 9))
                    || (day == 3 & (NO2 == 4 || NO2 == 17 || NO2 == 13 || NO2 == 3 || NO2 == 5))
                    || (day == 4 & (NO2 == 0 || NO2 == 17 || NO2 == 1 || NO2 == 7 || NO2 == 8))
                    || (day == 5 & (NO2 == 0 || NO2 == 17 || NO2 == 1 || NO2 == 7 || NO2 == 22))
                    || (day == 6 & (NO2 == 22 || NO2 == 4 || NO2 == 15))))
                {
                    // Third case: the two ends are exactly two segments apart, with (NO2 - NO1 +
                    // 27) % 27 handling the 26 → 0 wrap, and the middle segment NO2 - 1 qualifies.
                    // Each weekday list here is the first list plus one. The window is the middle
                    // segment, from leaving NO1 to entering NO2.
                    XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                    startTime = XX1;
                    XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                    endTime = XX1;
                }
                else
                {
                    // No case matched, so both values stay 0 and no SarvSiddhi rows are written.
                    endTime = 0;
                    startTime = 0;
                }

                if (startTime > 0)
                {
                    // For example, with t = SunRiseTime + 0.25 and da1 = 6.2, the time becomes
                    // 0.25 × 24 + 6.2 = 12.2 hours.
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------SarvSiddhi
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "SarvSiddhi";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);

                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //------SarvSiddhi-END
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "SarvSiddhi";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                // The same three-case pattern follows, but on the 12° steps NN1 and NN2: the
                // sunrise step qualifies, the end step qualifies, or exactly one step lies between
                // them and that middle step qualifies.
                XX1 = 0;
                endTime = 0;
                startTime = 0;
                //------SID---
                if ((day == 0 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                    || (day == 1 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                    || (day == 2 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                    || (day == 3 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                    || (day == 4 & (NN1 == 4 || NN1 == 9 || NN1 == 14))
                    || (day == 5 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                    || (day == 6 & (NN1 == 3 || NN1 == 8 || NN1 == 13)))
                {
                    startTime = SunRiseTime;
                    // The end is the boundary after the sunrise step, with the half restored. For
                    // example, NN1 = 4 and PP1 = 1 give (4 + 1 + 15) × 12 = 240°.
                    XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                    if (XX1 > SunSetTimeNext)
                    {
                        endTime = SunSetTimeNext;
                    }
                    else
                    {
                        endTime = XX1;
                    }
                }
                else if ((day == 0 & (NN2 == 2 || NN2 == 7 || NN2 == 12))
                    || (day == 1 & (NN2 == 0 || NN2 == 5 || NN2 == 10))
                    || (day == 2 & (NN2 == 2 || NN2 == 7 || NN2 == 12))
                    || (day == 3 & (NN2 == 1 || NN2 == 6 || NN2 == 11))
                    || (day == 4 & (NN2 == 4 || NN2 == 9 || NN2 == 14))
                    || (day == 5 & (NN2 == 0 || NN2 == 5 || NN2 == 10))
                    || (day == 6 & (NN2 == 3 || NN2 == 8 || NN2 == 13)))
                {
                    // The target is the entry into step NN2. startTime is 0 at this point, so the
                    // crossing always replaces it.
                    XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    if (startTime < XX1)
                    {
                        startTime = XX1;
                    }
                    endTime = SunSetTimeNext;
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                        || (day == 1 & (NN1 == 14 || NN1 == 4 || NN1 == 9))
                        || (day == 2 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                        || (day == 3 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                        || (day == 4 & (NN1 == 3 || NN1 == 8 || NN1 == 13))
                        || (day == 5 & (NN1 == 14 || NN1 == 4 || NN1 == 9))
                        || (day == 6 & (NN1 == 2 || NN1 == 7 || NN1 == 12)))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        // The end search starts from the start crossing, which puts the window
                        // over the middle step alone.
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------SID--- 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Siddhi";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----SID END
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Siddhi";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                XX1 = 0;
                endTime = 0;
                startTime = 0;
                //------Amrit
                if ((day == 0 & (NN1 == 4 || NN1 == 9 || NN1 == 14))
                    || (day == 1 & (NN1 == 4 || NN1 == 9 || NN1 == 14))
                    || (day == 2 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                    || (day == 3 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                    || (day == 4 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                    || (day == 5 & (NN1 == 3 || NN1 == 8 || NN1 == 13))
                    || (day == 6 & (NN1 == 0 || NN1 == 5 || NN1 == 10)))
                {
                    startTime = SunRiseTime;
                    XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                    if (XX1 > SunSetTimeNext)
                    {
                        endTime = SunSetTimeNext;
                    }
                    else
                    {
                        endTime = XX1;
                    }
                }
                else if ((day == 0 & (NN2 == 4 || NN2 == 9 || NN2 == 14))
                    || (day == 1 & (NN2 == 4 || NN2 == 9 || NN2 == 14))
                    || (day == 2 & (NN2 == 1 || NN2 == 6 || NN2 == 11))
                    || (day == 3 & (NN2 == 0 || NN2 == 5 || NN2 == 10))
                    || (day == 4 & (NN2 == 2 || NN2 == 7 || NN2 == 12))
                    || (day == 5 & (NN2 == 3 || NN2 == 8 || NN2 == 13))
                    || (day == 6 & (NN2 == 0 || NN2 == 5 || NN2 == 10)))
                {
                    XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    if (startTime < XX1)
                    {
                        startTime = XX1;
                    }
                    endTime = SunSetTimeNext;
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & (NN1 == 3 || NN1 == 8 || NN1 == 13))
                        || (day == 1 & (NN1 == 3 || NN1 == 8 || NN1 == 13))
                        || (day == 2 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                        || (day == 3 & (NN1 == 14 || NN1 == 4 || NN1 == 9))
                        || (day == 4 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                        || (day == 5 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                        || (day == 6 & (NN1 == 14 || NN1 == 4 || NN1 == 9)))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Amrit
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Amrit";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Amrit End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Amrit";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                XX1 = 0;
                endTime = 0;
                startTime = 0;
                //------Trip
                if (day == 0 | day == 2 | day == 6)
                {
                    // Segment test with the same three cases as SarvSiddhi. The middle-case list
                    // 3, 7, 12, 16, 21, 25 is the qualifying list plus one.
                    if (NO1 == 2 || NO1 == 6 || NO1 == 11 || NO1 == 15 || NO1 == 20 || NO1 == 24)
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                    else if (NO2 == 2 || NO2 == 6 || NO2 == 11 || NO2 == 15 || NO2 == 20 || NO2 == 24)
                    {
                        endTime = SunSetTimeNext;
                        XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                        startTime = XX1;
                    }
                    else if ((NO2 - NO1 + 27) % 27 == 2 && (NO2 == 3 || NO2 == 7 || NO2 == 12 || NO2 == 16 || NO2 == 21 || NO2 == 25))
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        startTime = XX1;

                        XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                        endTime = XX1;
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }

                    // Once a segment window exists, it is narrowed by the 12° step at its start
                    // (NN5, PP5) and, if needed, at its end (NN, PP).
                    if (startTime != 0)
                    {
                        dur1 = obj.CalcDegreePanchang(1, startTime);
                        dur2 = obj.CalcDegreePanchang(2, startTime);
                        NN5 = (short)Math.Floor(Astronomy.Modulo(dur2 - dur1, 360) / 12);

                        PP5 = (short)(NN5 / 15);
                        NN5 = (short)(NN5 % 15);

                        // If the start step is 1, 6 or 11, the end is pulled in to the boundary
                        // after that step whenever that boundary comes sooner.
                        switch (NN5)
                        {
                            case 1:
                            case 6:
                            case 11:
                                {
                                    XX1 = CalculateTransit(startTime, (NN5 + 1 + PP5 * 15) * 12, 3, 1);
                                    if (endTime > XX1)
                                    {
                                        endTime = XX1;
                                    }

                                    break;
                                }

                            // Otherwise the step at the window end is read. If it is 1, 6 or 11,
                            // the start is moved to where that step begins whenever that is later.
                            default:
                                {
                                    dur1 = obj.CalcDegreePanchang(1, endTime);
                                    dur2 = obj.CalcDegreePanchang(2, endTime);
                                    NN = (short)Math.Floor(Astronomy.Modulo(dur2 - dur1, 360) / 12);
                                    PP = (short)(NN / 15);
                                    NN = (short)(NN % 15);


                                    switch (NN)
                                    {
                                        case 1:
                                        case 6:
                                        case 11:
                                            {
                                                XX1 = CalculateTransit(startTime, (NN + PP * 15) * 12, 3, 1);
                                                if (startTime < XX1)
                                                {
                                                    startTime = XX1;
                                                }
                                                break;
                                            }

                                        default:
                                            {
                                                // If the end step is exactly two past the start step
                                                // and NN5 is 0, 5 or 10, the window becomes the
                                                // single step between them. For any other NN5 the
                                                // segment window stays as it was. A different gap
                                                // clears both values.
                                                if (NN - NN5 == 2)
                                                {
                                                    switch (NN5)
                                                    {
                                                        case 0:
                                                        case 5:
                                                        case 10:
                                                            {
                                                                startTime = CalculateTransit(startTime, (NN5 + 1 + PP5 * 15) * 12, 3, 1);
                                                                endTime = CalculateTransit(startTime, (NN + PP * 15) * 12, 3, 1);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    endTime = 0;
                                                    startTime = 0;
                                                }

                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Trip
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Tripuskar";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Trip End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Tripuskar";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                //------Dwip
                if (day == 0 | day == 2 | day == 6)
                {
                    if (NO1 == 4 || NO1 == 13 || NO1 == 22)
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                    else if (NO2 == 4 || NO2 == 13 || NO2 == 22)
                    {
                        endTime = SunSetTimeNext;
                        XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                        startTime = XX1;
                    }
                    else if ((NO2 - NO1 + 27) % 27 == 2 && (NO2 == 5 || NO2 == 14 || NO2 == 23))
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        startTime = XX1;
                        XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                        endTime = XX1;
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }

                    if (startTime != 0)
                    {
                        dur1 = obj.CalcDegreePanchang(1, startTime);
                        dur2 = obj.CalcDegreePanchang(2, startTime);
                        NN5 = (short)Math.Floor(Astronomy.Modulo(dur2 - dur1, 360) / 12);
                        PP5 = (short)(NN5 / 15);
                        NN5 = (short)(NN5 % 15);
                        switch (NN5)
                        {
                            case 1:
                            case 6:
                            case 11:
                                {
                                    XX1 = CalculateTransit(startTime, (NN5 + 1 + PP5 * 15) * 12, 3, 1);
                                    if (endTime > XX1)
                                    {
                                        endTime = XX1;
                                    }
                                    break;
                                }

                            default:
                                {
                                    dur1 = obj.CalcDegreePanchang(1, endTime);
                                    dur2 = obj.CalcDegreePanchang(2, endTime);
                                    NN = (short)Math.Floor(Astronomy.Modulo(dur2 - dur1, 360) / 12);
                                    PP = (short)(NN / 15);
                                    NN = (short)(NN % 15);

                                    switch (NN)
                                    {
                                        case 1:
                                        case 6:
                                        case 11:
                                            {
                                                XX1 = CalculateTransit(startTime, (NN + PP * 15) * 12, 3, 1);
                                                if (startTime < XX1)
                                                {
                                                    startTime = XX1;
                                                }
                                                break;
                                            }

                                        default:
                                            {
                                                if (NN - NN5 == 2)
                                                {
                                                    switch (NN5)
                                                    {
                                                        case 0:
                                                        case 5:
                                                        case 10:
                                                            {
                                                                startTime = CalculateTransit(startTime, (NN5 + 1 + PP5 * 15) * 12, 3, 1);
                                                                endTime = CalculateTransit(startTime, (NN + PP * 15) * 12, 3, 1);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    endTime = 0;
                                                    startTime = 0;
                                                }

                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Dwip
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Dwipuskar";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----DWIP END 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Dwipuskar";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;

                // One qualifying segment per weekday (day 0 → 12, day 1 → 4, and so on), tested in
                // the three usual cases. The middle-case values are each weekday's segment plus
                // one, with 26 wrapping to 0 for day 5.
                if ((day == 0 & NO1 == 12) || (day == 1 & NO1 == 4) || (day == 2 & NO1 == 0) || (day == 3 & NO1 == 16) || (day == 4 & NO1 == 7) || (day == 5 & NO1 == 26) || (day == 6 & NO1 == 3))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else if ((day == 0 & NO2 == 12) || (day == 1 & NO2 == 4) || (day == 2 & NO2 == 0) || (day == 3 & NO2 == 16) || (day == 4 & NO2 == 7) || (day == 5 & NO2 == 26) || (day == 6 & NO2 == 3))
                {
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                }
                else
                {
                    if ((NO2 - NO1 + 27) % 27 == 2)
                    {
                        if ((day == 0 & NO2 == 13) || (day == 1 & NO2 == 5) || (day == 2 & NO2 == 1) || (day == 3 & NO2 == 17) || (day == 4 & NO2 == 8) || (day == 5 & NO2 == 0) || (day == 6 & NO2 == 4))
                        {
                            {
                                XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                                startTime = XX1;
                                XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                                endTime = XX1;
                            }
                        }
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------AmritSiddhi 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "AmritSiddhi";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }
                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----AmritSiddhi End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "AmritSiddhi";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Only weekday 0 is checked, with segment 7 (middle case 8). On any other day this
                // block writes no RaviPushya rows.
                if (day == 0)
                {
                    if (NO1 == 7)
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                    else if (NO2 == 7)
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                    else if ((NO2 - NO1 + 27) % 27 == 2 && NO2 == 8)
                    {
                        {
                            XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                            startTime = XX1;
                            XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                            endTime = XX1;
                        }
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------RaviPu
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "RaviPushya";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }
                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----RaviPu End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "RaviPushya";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Same as the block before, but for weekday 4, writing GuruPushya rows.
                if (day == 4)
                {
                    if (NO1 == 7)
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                    else if (NO2 == 7)
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                    else if ((NO2 - NO1 + 27) % 27 == 2 && NO2 == 8)
                    {
                        {
                            XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                            startTime = XX1;
                            XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                            endTime = XX1;
                        }
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------GuruPu
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "GuruPushya";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }
                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----GuruPu End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "GuruPushya";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Only weekdays 2 and 6 are checked. The step switch runs the usual three cases on
                // 3, 8 and 13, with middle-case sunrise steps 2, 7 and 12.
                if ((day == 6 | day == 2))
                {
                    switch (NN1)
                    {
                        case 3:
                        case 8:
                        case 13:
                            {
                                startTime = SunRiseTime;
                                XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                                if (XX1 > SunSetTimeNext)
                                {
                                    endTime = SunSetTimeNext;
                                }
                                else
                                {
                                    endTime = XX1;
                                }
                                break;
                            }

                        default:
                            {
                                switch (NN2)
                                {
                                    case 3:
                                    case 8:
                                    case 13:
                                        {
                                            XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                                            if (startTime < XX1)
                                            {
                                                startTime = XX1;
                                            }
                                            endTime = SunSetTimeNext;
                                            break;
                                        }

                                    default:
                                        {
                                            if (NN2 - NN1 == 2)
                                            {
                                                switch (NN1)
                                                {
                                                    case 2:
                                                    case 7:
                                                    case 12:
                                                        {
                                                            startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                                                            endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                                                            break;
                                                        }
                                                }
                                            }
                                            else
                                            {
                                                endTime = 0;
                                                startTime = 0;
                                            }

                                            break;
                                        }
                                }
                                break;
                            }
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------RajPrad
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "RajPrad";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----RajPrad End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "RajPrad";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // One segment per weekday in the three usual cases. The middle-case values are the
                // qualifying segment plus one (26 → 0 for day 0).
                if ((day == 0 & NO1 == 26) || (day == 1 & NO1 == 12) || (day == 2 & NO1 == 7) || (day == 3 & NO1 == 3) || (day == 4 & NO1 == 14) || (day == 5 & NO1 == 11) || (day == 6 & NO1 == 18))
                {
                    startTime = SunRiseTime;
                    XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                    if (XX1 > SunSetTimeNext)
                    {
                        endTime = SunSetTimeNext;
                    }
                    else
                    {
                        endTime = XX1;
                    }
                }
                else if ((day == 0 & NO2 == 26) || (day == 1 & NO2 == 12) || (day == 2 & NO2 == 7) || (day == 3 & NO2 == 3) || (day == 4 & NO2 == 14) || (day == 5 & NO2 == 11) || (day == 6 & NO2 == 18))
                {
                    endTime = SunSetTimeNext;
                    XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                    startTime = XX1;
                }
                else
                {
                    if ((NO2 - NO1 + 27) % 27 == 2)
                    {
                        if ((day == 0 & NO2 == 0) || (day == 1 & NO2 == 13) || (day == 2 & NO2 == 8) || (day == 3 & NO2 == 4) || (day == 4 & NO2 == 15) || (day == 5 & NO2 == 12) || (day == 6 & NO2 == 19))
                        {
                            XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                            startTime = XX1;
                            XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                            endTime = XX1;
                        }
                    }
                    else
                    {
                        endTime = 0;
                        startTime = 0;
                    }
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Prashast
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Prashast";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Prashast End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Prashast";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Mrityu follows the step pattern. The middle-case sunrise lists are the
                // qualifying steps minus one, for example 0, 5, 10 → 14, 4, 9.
                if ((day == 0 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                    || (day == 1 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                    || (day == 2 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                    || (day == 3 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                    || (day == 4 & (NN1 == 3 || NN1 == 8 || NN1 == 13))
                    || (day == 5 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                    || (day == 6 & (NN1 == 4 || NN1 == 9 || NN1 == 14)))
                {
                    startTime = SunRiseTime;
                    XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                    if (XX1 > SunSetTimeNext)
                    {
                        endTime = SunSetTimeNext;
                    }
                    else
                    {
                        endTime = XX1;
                    }
                }
                else if ((day == 0 & (NN2 == 0 || NN2 == 5 || NN2 == 10))
                    || (day == 1 & (NN2 == 1 || NN2 == 6 || NN2 == 11))
                    || (day == 2 & (NN2 == 0 || NN2 == 5 || NN2 == 10))
                    || (day == 3 & (NN2 == 2 || NN2 == 7 || NN2 == 12))
                    || (day == 4 & (NN2 == 3 || NN2 == 8 || NN2 == 13))
                    || (day == 5 & (NN2 == 1 || NN2 == 6 || NN2 == 11))
                    || (day == 6 & (NN2 == 4 || NN2 == 9 || NN2 == 14)))
                {
                    XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    if (startTime < XX1)
                    {
                        startTime = XX1;
                    }
                    endTime = SunSetTimeNext;
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & (NN1 == 14 || NN1 == 4 || NN1 == 9))
                        || (day == 1 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                        || (day == 2 & (NN1 == 14 || NN1 == 4 || NN1 == 9))
                        || (day == 3 & (NN1 == 1 || NN1 == 6 || NN1 == 11))
                        || (day == 4 & (NN1 == 2 || NN1 == 7 || NN1 == 12))
                        || (day == 5 & (NN1 == 0 || NN1 == 5 || NN1 == 10))
                        || (day == 6 & (NN1 == 3 || NN1 == 8 || NN1 == 13)))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Mrityu
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Mrityu";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Mrityu End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Mrityu";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Weekday 5 has no entry in any of the three cases, so KaalYoga rows never appear
                // on that day.
                if ((day == 0 & NO1 == 1) || (day == 1 & NO1 == 5) || (day == 2 & NO1 == 9) || (day == 3 & NO1 == 13) || (day == 4 & NO1 == 17) || (day == 6 & NO1 == 24))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else
                {
                    if ((day == 0 & NO2 == 1) || (day == 1 & NO2 == 5) || (day == 2 & NO2 == 9) || (day == 3 & NO2 == 13) || (day == 4 & NO2 == 17) || (day == 6 & NO2 == 24))
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                    else
                    {
                        if ((NO2 - NO1 + 27) % 27 == 2)
                        {
                            if ((day == 0 & NO2 == 2) || (day == 1 & NO2 == 6) || (day == 2 & NO2 == 10) || (day == 3 & NO2 == 14) || (day == 4 & NO2 == 18) || (day == 6 & NO2 == 25))
                            {
                                {
                                    XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                                    startTime = XX1;
                                    XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                                    endTime = XX1;
                                }
                            }
                        }
                        else
                        {
                            endTime = 0;
                            startTime = 0;
                        }
                    }
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------KAALYO
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "KaalYoga";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----KAALYO End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "KaalYoga";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // One step per weekday. The middle case checks for the sunrise step one below it,
                // for example day 0: 11 → 10.
                if ((day == 0 & NN1 == 11) || (day == 1 & NN1 == 10) || (day == 2 & NN1 == 4) || (day == 3 & NN1 == 2) || (day == 4 & NN1 == 5) || (day == 5 & NN1 == 7) || (day == 6 & NN1 == 8))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else if ((day == 0 & NN2 == 11) || (day == 1 & NN2 == 10) || (day == 2 & NN2 == 4) || (day == 3 & NN2 == 2) || (day == 4 & NN2 == 5) || (day == 5 & NN2 == 7) || (day == 6 & NN2 == 8))
                {
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                        if (startTime < XX1)
                        {
                            startTime = XX1;
                        }
                        endTime = SunSetTimeNext;
                    }
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & NN1 == 10) || (day == 1 & NN1 == 9) || (day == 2 & NN1 == 3) || (day == 3 & NN1 == 1) || (day == 4 & NN1 == 4) || (day == 5 & NN1 == 6) || (day == 6 & NN1 == 7))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Dagdha
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Dagdha";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Dagdha End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Dagdha";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // Vish uses qualifying steps 4 to 10, one per weekday 0 to 6, with the middle case
                // one lower.
                if ((day == 0 & NN1 == 4) || (day == 1 & NN1 == 5) || (day == 2 & NN1 == 6) || (day == 3 & NN1 == 7) || (day == 4 & NN1 == 8) || (day == 5 & NN1 == 9) || (day == 6 & NN1 == 10))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else if ((day == 0 & NN2 == 4) || (day == 1 & NN2 == 5) || (day == 2 & NN2 == 6) || (day == 3 & NN2 == 7) || (day == 4 & NN2 == 8) || (day == 5 & NN2 == 9) || (day == 6 & NN2 == 10))
                {
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                        if (startTime < XX1)
                        {
                            startTime = XX1;
                        }
                        endTime = SunSetTimeNext;
                    }
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & NN1 == 3) || (day == 1 & NN1 == 4) || (day == 2 & NN1 == 5) || (day == 3 & NN1 == 6) || (day == 4 & NN1 == 7) || (day == 5 & NN1 == 8) || (day == 6 & NN1 == 9))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }

                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Vish
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Vish";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Vish End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Vish";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // The same tables as Vish except for weekday 0, which uses step 11 (middle case
                // 10).
                if ((day == 0 & NN1 == 11) || (day == 1 & NN1 == 5) || (day == 2 & NN1 == 6) || (day == 3 & NN1 == 7) || (day == 4 & NN1 == 8) || (day == 5 & NN1 == 9) || (day == 6 & NN1 == 10))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(startTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else if ((day == 0 & NN2 == 11) || (day == 1 & NN2 == 5) || (day == 2 & NN2 == 6) || (day == 3 & NN2 == 7) || (day == 4 & NN2 == 8) || (day == 5 & NN2 == 9) || (day == 6 & NN2 == 10))
                {
                    {
                        XX1 = CalculateTransit(SunRiseTime, (NN2 + PP2 * 15) * 12, 3, 1);
                        if (startTime < XX1)
                        {
                            startTime = XX1;
                        }
                        endTime = SunSetTimeNext;
                    }
                }
                else if (NN2 - NN1 == 2)
                {
                    if ((day == 0 & NN1 == 10) || (day == 1 & NN1 == 4) || (day == 2 & NN1 == 5) || (day == 3 & NN1 == 6) || (day == 4 & NN1 == 7) || (day == 5 & NN1 == 8) || (day == 6 & NN1 == 9))
                    {
                        startTime = CalculateTransit(SunRiseTime, (NN1 + 1 + PP1 * 15) * 12, 3, 1);
                        endTime = CalculateTransit(startTime, (NN2 + PP2 * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    endTime = 0;
                    startTime = 0;
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Huta
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Hutashan";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }
                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Huta End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Hutashan";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // One segment per weekday. The middle case checks for NO2 equal to that segment
                // plus one.
                if ((day == 0 & NO1 == 9) || (day == 1 & NO1 == 15) || (day == 2 & NO1 == 5) || (day == 3 & NO1 == 18) || (day == 4 & NO1 == 2) || (day == 5 & NO1 == 3) || (day == 6 & NO1 == 12))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else
                {
                    if ((day == 0 & NO2 == 9) || (day == 1 & NO2 == 15) || (day == 2 & NO2 == 5) || (day == 3 & NO2 == 18) || (day == 4 & NO2 == 2) || (day == 5 & NO2 == 3) || (day == 6 & NO2 == 12))
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                    else
                    {
                        if ((NO2 - NO1 + 27) % 27 == 2)
                        {
                            if ((day == 0 & NO2 == 10) || (day == 1 & NO2 == 16) || (day == 2 & NO2 == 6) || (day == 3 & NO2 == 19) || (day == 4 & NO2 == 3) || (day == 5 & NO2 == 4) || (day == 6 & NO2 == 13))
                            {
                                {
                                    XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                                    startTime = XX1;
                                    XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                                    endTime = XX1;
                                }
                            }
                        }
                        else
                        {
                            endTime = 0;
                            startTime = 0;
                        }
                    }
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------Yam
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Yamghant";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----Yam End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "Yamghant";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                endTime = 0;
                startTime = 0;
                XX1 = 0;
                // SidhiNakshtra follows the same segment pattern, with its own weekday table and
                // the middle case again one above.
                if ((day == 0 & NO1 == 18) || (day == 1 & NO1 == 21) || (day == 2 & NO1 == 25) || (day == 3 & NO1 == 2) || (day == 4 & NO1 == 6) || (day == 5 & NO1 == 10) || (day == 6 & NO1 == 14))
                {
                    {
                        startTime = SunRiseTime;
                        XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                        if (XX1 > SunSetTimeNext)
                        {
                            endTime = SunSetTimeNext;
                        }
                        else
                        {
                            endTime = XX1;
                        }
                    }
                }
                else
                {
                    if ((day == 0 & NO2 == 18) || (day == 1 & NO2 == 21) || (day == 2 & NO2 == 25) || (day == 3 & NO2 == 2) || (day == 4 & NO2 == 6) || (day == 5 & NO2 == 10) || (day == 6 & NO2 == 14))
                    {
                        {
                            endTime = SunSetTimeNext;
                            XX1 = CalculateTransit(SunRiseTime, NO2 * 40 / 3f, 2, 1);
                            startTime = XX1;
                        }
                    }
                    else
                    {
                        if ((NO2 - NO1 + 27) % 27 == 2)
                        {
                            if ((day == 0 & NO2 == 19) || (day == 1 & NO2 == 22) || (day == 2 & NO2 == 26) || (day == 3 & NO2 == 3) || (day == 4 & NO2 == 7) || (day == 5 & NO2 == 11) || (day == 6 & NO2 == 15))
                            {
                                {
                                    XX1 = CalculateTransit(SunRiseTime, (NO1 + 1) * 40 / 3f, 2, 1);
                                    startTime = XX1;
                                    XX1 = CalculateTransit(SunRiseTime, (NO2 % 27) * 40 / 3f, 2, 1);
                                    endTime = XX1;
                                }
                            }
                        }
                        else
                        {
                            endTime = 0;
                            startTime = 0;
                        }
                    }
                }
                if (startTime > 0)
                {
                    startTime = (startTime - SunRiseTime) * 24 + da1;
                    HoursToText(startTime, out Str);

                    //------SIDHI
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "SidhiNakshtra";
                    dtRow["Name"] = "Start";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                if (endTime > 0)
                {
                    endTime = (endTime - SunRiseTime) * 24 + da1;
                    HoursToText(endTime, out Str);

                    //-----SIDHI End 
                    RowNumber += 1;
                    dtRow = dtPanchang.NewRow();
                    dtRow["SNo"] = RowNumber;
                    dtRow["Category"] = "SidhiNakshtra";
                    dtRow["Name"] = "End";
                    dtRow["Value"] = "";
                    dtRow["Time"] = Str;
                    dtPanchang.Rows.Add(dtRow);
                }

                double a1 = 0;
                double b1 = 0;
                double a2 = 0;
                double b2 = 0;
                // Returns two pairs of hour values. Each pair is formatted into one row, with the
                // first value in Value and the second in Time.
                CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out a1, out b1, out a2, out b2);
                HoursToText(a1, out Str);


                //------Abhijit Day
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Abhijit";
                dtRow["Name"] = "Day";
                dtRow["Value"] = Str;
                HoursToText(b1, out Str);
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                HoursToText(a2, out Str);

                //-----Abhijit Night 
                RowNumber += 1;
                dtRow = dtPanchang.NewRow();
                dtRow["SNo"] = RowNumber;
                dtRow["Category"] = "Abhijit";
                dtRow["Name"] = "Night";
                dtRow["Value"] = Str;
                HoursToText(b2, out Str);
                dtRow["Time"] = Str;
                dtPanchang.Rows.Add(dtRow);

                short n = 0;
                Hashtable agnivaasVal;
                Hashtable agnivaasString;
                // agnivaasVal and agnivaasString are Hashtables read with int keys 0 to Count-1.
                CallAgnivaas(GlobalFunction.ActiveSet.DOB, out agnivaasVal, out agnivaasString, out n);

                for (int i1 = 0; i1 < agnivaasVal.Count; i1++)
                {
                    if (Convert.ToDouble(agnivaasVal[i1]) > 0)
                    {
                        //-----Agnivass
                        RowNumber += 1;
                        dtRow = dtPanchang.NewRow();
                        dtRow["SNo"] = RowNumber;
                        dtRow["Category"] = "Agnivaas";
                        dtRow["Name"] = "Agnivaas";
                        dtRow["Value"] = agnivaasString[i1];
                        HoursToText(Convert.ToDouble(agnivaasVal[i1]), out Str);
                        dtRow["Time"] = Str;
                        dtPanchang.Rows.Add(dtRow);
                    }

                }
            }
            catch (Exception)
            {
                // Rethrows without changing the exception. By the time it runs, the caller already
                // holds the new table with whatever rows were added before the failure.
                throw;
            }
        }
    }
}
