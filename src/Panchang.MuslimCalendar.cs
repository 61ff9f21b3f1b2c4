/*
 * Computes, for the one-year span starting at a given day number, the civil dates on which Muslim
 * months begin, and the number of days since a sign change. Both calendar methods follow one path:
 * check the day against the TransitHeader bounds, search for each month's event with
 * CalculateTransit, move that instant onto a civil date by comparing it with sunset, and add a row
 * to the shared DataTable festivalTable. festivalTable is then read back in date order into five Hashtables that share
 * the same integer keys. The ref StartMuslimMonth and the returned day number carry the month
 * index and search position out of one call, in the form the FirstMonthCalc false branch reads on
 * the next call. Both methods set the shared GlobalFunction.Lmt values before their Astronomy
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;

namespace DallaRa
{
    public partial class Panchang
    {
        //----------------------public double PanchangMuslimCalendar_2  --------------------------------
        //------------------------ Display acurate Muslim Events -------------------------

        public double PanchangMuslimCalendar_2(double MyDayNum, string PanchangFestivals, ref byte StartMuslimMonth, bool FirstMonthCalc, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar,byte langcode)
        {
            // Finds each month's start from two CalculateTransit searches: Julday1 with rise 24
            // and dow1 with rise 36. The date is chosen by comparing these with the sunset of a
            // candidate day and of the day after it. Rows are kept only when their date falls
            // inside the window that starts on the given day and spans one year. Returns the last
            // search position, or 0 when the day lies outside the TransitHeader range. In that
            // case StartMuslimMonth is left unchanged and the out tables stay empty.
            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();

            // festivalTable is a shared field and is rebuilt here, so rows from an earlier call never reach
            // this call's output; every method that fills festivalTable must add values for these nine
            // columns.
            festivalTable = new DataTable();
            festivalTable.Columns.AddRange(new DataColumn[] { new DataColumn("GroupID", typeof(System.Int32)), new DataColumn("GroupName", typeof(System.String)), new DataColumn("Day", typeof(System.Int32)), new DataColumn("Month", typeof(System.Int32)), new DataColumn("Year", typeof(System.Int32)), new DataColumn("Vaar", typeof(System.Int32)), new DataColumn("FestName", typeof(string)), new DataColumn("Rule", typeof(string)), new DataColumn("Type", typeof(string)) });

            int iCount = 0;
            DataRow[] rws;
            int j = 0, iStartYMonth = 0, iFirstMonth = 0;
            double moonrise = 0, MoonMonth1 = 0, dMoonDay = 0, Julday1 = 0, dow1 = 0;
            int MoonMonth2 = 0;
            TmType TtSummerPanchang;
            try
            {
                TtSummerPanchang = new TmType();
                TtSummerPanchang.StrToTmType("12:00:00");
                Astronomy Ast = new Astronomy();
                double sunriseToday = Ast.SunRise(MyDayNum);
                string tst = "Select StartDate from TransitHeader";
                // StartDate and EndDate from TransitHeader bound the days this method serves; both
                // bounds and MyDayNum are compared by their SunRise values, not as raw day
                // numbers.
                double Start = Convert.ToDouble(DallaRa.DBModule.GetExecuteScalar(tst, "LeoMaster", true));
                Start = Ast.SunRise(Start);
                // Out of range returns 0 before iStartYMonth is written, so the ref
                // StartMuslimMonth keeps the caller's value.
                if (sunriseToday < Start)
                {
                    return iCount;
                }
                string tst1 = "Select EndDate from TransitHeader";
                double End = Convert.ToDouble(DallaRa.DBModule.GetExecuteScalar(tst1, "LeoMaster", true));
                End = Ast.SunRise(End);
                if (sunriseToday > End)
                {
                    return iCount;
                }
                // Runs only after the range check passes, so FillSubEvents is never called for a
                // day outside TransitHeader.
                FillSubEvents(PanchangFestivals,langcode);
                DtType pryday = new DtType();
                DateTime Xdate = new DateTime();
                DateTime Ydate = new DateTime();
                DateTime Fdate = new DateTime();
                DateTime Tdate = new DateTime();
                DateTime Cdate = new DateTime();
                // Sets process-wide GlobalFunction values before any Astronomy call below, with
                // Lmt1 kept 2000 below Lmt (10964); code that reads them later sees these values.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                pryday.NumToDateType(MyDayNum);
                // Example for 15/03/2024: Xdate 13/03/2024, Ydate 15/03/2024, Tdate 14/03/2025 and
                // Fdate 17/03/2025. Ydate and Tdate are the inclusive bounds for every row added
                // below.
                Xdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddDays(-2);
                Fdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddYears(1).AddDays(2);
                Ydate = new DateTime(pryday.Year, pryday.Month, pryday.Day);
                Tdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddYears(1).AddDays(-1);
                pryday.Day = Xdate.Day;
                pryday.Month = Xdate.Month;
                pryday.Year = Xdate.Year;
                DtType prDow = new DtType();
                prDow.Day = Fdate.Day;
                prDow.Month = Fdate.Month;
                prDow.Year = Fdate.Year;

                strFestival = new Hashtable();
                strDate = new Hashtable();
                strFestivalEventVal = new Hashtable();
                strFestivalType = new Hashtable();
                TtSummerPanchang.StrToTmType("12:00:00");
                string Fest=string.Empty;
                binaryRowIndex = 0;
                Fest = "";
                double tjdtt = 0, rise = 0;
                int month1 = 0;
                int month2 = 0;
                int i = 0;
                tjdtt = 2;
                // rise becomes 24; the second search uses rise + 12 = 36.
                rise = tjdtt * 12;
                month1 = 1;
                month2 = 2;
                i = 0;
                if (FirstMonthCalc)
                {
                    dMoonDay = MyDayNum;

                    // Counts whole 29.531-day periods in the day number, using Convert.ToInt32
                    // rounding, and adds a fixed offset. Example: dMoonDay 2953.1 gives 100 + 9 +
                    // 17040 = 17149.
                    MoonMonth2 = Convert.ToInt32(dMoonDay / 29.531) + 9 + 17040;
                    // The first month index is taken from Astronomy.Modulo of the count with 12, plus
                    // one; the loop below then starts one index further on.
                    iFirstMonth = Convert.ToInt32(Astronomy.Modulo(MoonMonth2, 12)) + 1;

                    // The found instant replaces dMoonDay, so the +27 step further down is
                    // measured from this result rather than from MyDayNum.
                    Julday1 = CalculateTransit(dMoonDay, rise, 3, 1);
                    dMoonDay = Julday1;

                    pryday.NumToDateType(Julday1);
                    // dow1 is searched from Julday1 itself, so the two searches are chained and
                    // dow1 depends on Julday1.
                    dow1 = CalculateTransit(Julday1, rise + 12, 3, 1);

                    // Walks pryday forward a day at a time from the date of Julday1. Each pass
                    // compares both instants with that day's sunset and the next day's sunset. The
                    // loop ends as soon as Julday1 is earlier than the day's sunset, or when the
                    // after-loop case applies.
                    while (true)
                    {
                        scanDaySunRise = Ast.SunRise(Ast.Days(pryday, TtSummerPanchang));
                        // Despite its name, moonrise holds the sunset of pryday, and MoonMonth1
                        // holds the sunset of the following day.
                        moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));
                        MoonMonth1 = Ast.SunSet(moonrise + 1);

                        // Both instants fall before their sunsets, so the start date is pryday
                        // itself.
                        if (Julday1 < moonrise && dow1 < MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(i);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                            // CompareTo bounds are inclusive: a date equal to Ydate or to Tdate is
                            // kept, anything outside is dropped without error.
                            if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                            {
                                DataRow row = festivalTable.NewRow();
                                row["GroupID"] = 1;
                                row["GroupName"] = "Muslim";

                                // The weekday value is Astronomy.Modulo of the day's sunrise shifted
                                // by ActiveSet.dZone / 360 minus one, taken with 7 and truncated
                                // to int.
                                row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                                row["Day"] = pryday.Day;
                                row["Month"] = pryday.Month;
                                row["Year"] = pryday.Year;
                                // FestName holds Astronomy.Modulo of the month count with 12. Rule
                                // holds the count divided by 12 using integer division, e.g. 17149
                                // / 12 = 1429. Type 100 marks these rows.
                                row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                                row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                                row["Type"] = 100;
                                festivalTable.Rows.Add(row);
                            }
                            break;
                        }

                        // Julday1 before sunset but dow1 after the next sunset also keeps pryday,
                        // because month1 - 1 adds zero days.
                        if (Julday1 < moonrise && dow1 > MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(Convert.ToInt32(month1 - 1));
                            Cdate = Cdate.AddDays(i);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                            if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                            {
                                DataRow row = festivalTable.NewRow();
                                row["GroupID"] = 1;
                                row["GroupName"] = "Muslim";
                                row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                                row["Day"] = pryday.Day;
                                row["Month"] = pryday.Month;
                                row["Year"] = pryday.Year;
                                row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                                row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                                row["Type"] = 100;
                                festivalTable.Rows.Add(row);
                            }
                            break;
                        }

                        // Both instants after their sunsets: move to the next day and test again.
                        // Exact equality with either sunset matches none of the cases, so it
                        // reaches the break and then fails the after-loop test, adding no row.
                        if (Julday1 > moonrise && dow1 > MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(1);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Julday1 after this day's sunset while dow1 is before the next one: the start
                    // is put one day later (month2 - 1 = 1).
                    if ((Julday1 > moonrise && dow1 < MoonMonth1))
                    {
                        Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Cdate = Cdate.AddDays(Convert.ToInt32(month2 - 1));
                        Cdate = Cdate.AddDays(i);
                        pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                        if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                        {
                            DataRow row = festivalTable.NewRow();
                            row["GroupID"] = 1;
                            row["GroupName"] = "Muslim";
                            row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                            row["Day"] = pryday.Day;
                            row["Month"] = pryday.Month;
                            row["Year"] = pryday.Year;
                            row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                            row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                            row["Type"] = 100;
                            festivalTable.Rows.Add(row);
                        }
                    }
                }

                if (!FirstMonthCalc)
                {
                    // A continuing call starts 27 days after the supplied day and takes its month
                    // index from the StartMuslimMonth passed in.
                    dMoonDay = MyDayNum + 27;
                    iStartYMonth = Convert.ToInt32(Astronomy.Modulo(StartMuslimMonth, 12) + 1);

                }
                else
                {
                    // After the first month, the loop starts at the next month index, and the
                    // search resumes 27 days past the first found instant.
                    iStartYMonth = Convert.ToInt32(Astronomy.Modulo(iFirstMonth, 12) + 1);
                    dMoonDay = dMoonDay + 27;
                }
                // Runs from iStartYMonth up to 12, so a later starting index gives fewer months; a
                // start above 12 runs no month at all.
                for (j = iStartYMonth; j <= 12; j++)
                {
                    // Here the count is taken from the search start, before CalculateTransit moves
                    // dMoonDay. The other calendar method takes it after the search.
                    MoonMonth2 = Convert.ToInt32(dMoonDay / 29.531) + 9 + 17040;
                    Julday1 = CalculateTransit(dMoonDay, rise, 3, 1);
                    dMoonDay = Julday1;
                    pryday.NumToDateType(Julday1);
                    dow1 = CalculateTransit(Julday1, rise + 12, 3, 1);

                    while (true)
                    {
                        scanDaySunRise = Ast.SunRise(Ast.Days(pryday, TtSummerPanchang));
                        moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));
                        MoonMonth1 = Ast.SunSet(moonrise + 1);

                        if (Julday1 < moonrise && dow1 < MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(i);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                            if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                            {
                                DataRow row = festivalTable.NewRow();
                                row["GroupID"] = 1;
                                row["GroupName"] = "Muslim";
                                row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                                row["Day"] = pryday.Day;
                                row["Month"] = pryday.Month;
                                row["Year"] = pryday.Year;
                                row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                                row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                                row["Type"] = 100;
                                festivalTable.Rows.Add(row);
                            }
                            break;
                        }

                        if (Julday1 < moonrise && dow1 > MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(Convert.ToInt32(month1 - 1));
                            Cdate = Cdate.AddDays(i);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                            if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                            {
                                DataRow row = festivalTable.NewRow();
                                row["GroupID"] = 1;
                                row["GroupName"] = "Muslim";
                                row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                                row["Day"] = pryday.Day;
                                row["Month"] = pryday.Month;
                                row["Year"] = pryday.Year;
                                row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                                row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                                row["Type"] = 100;
                                festivalTable.Rows.Add(row);
                            }
                            break;
                        }

                        if (Julday1 > moonrise && dow1 > MoonMonth1)
                        {
                            Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                            Cdate = Cdate.AddDays(1);
                            pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));
                        }
                        else
                        {
                            break;
                        }
                    }

                    if ((Julday1 > moonrise && dow1 < MoonMonth1))
                    {
                        Cdate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Cdate = Cdate.AddDays(Convert.ToInt32(month2 - 1));
                        Cdate = Cdate.AddDays(i);
                        pryday.StrToDtType(Cdate.ToString("dd/MM/yyyy"));

                        if (Ydate.CompareTo(Cdate) <= 0 && Tdate.CompareTo(Cdate) >= 0)
                        {
                            DataRow row = festivalTable.NewRow();
                            row["GroupID"] = 1;
                            row["GroupName"] = "Muslim";
                            row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                            row["Day"] = pryday.Day;
                            row["Month"] = pryday.Month;
                            row["Year"] = pryday.Year;
                            row["FestName"] = Astronomy.Modulo(MoonMonth2, 12);
                            row["Rule"] = Convert.ToInt32((MoonMonth2 / 12));
                            row["Type"] = 100;
                            festivalTable.Rows.Add(row);
                        }
                    }

                    // The month index and the search position advance only between months, so
                    // after the last pass iStartYMonth holds the month just handled.
                    if (j < 12)
                    {
                        iStartYMonth = Convert.ToInt32(Astronomy.Modulo(iStartYMonth, 12) + 1);
                        dMoonDay = dMoonDay + 27;
                        MoonMonth2 = Convert.ToInt32(dMoonDay / 29.531) + 9 + 17040;

                    }
                }

                DtType thdate = new DtType();
                thdate.NumToDateType(MyDayNum);
                iCount = 0;
                Fest = string.Empty;
                // Keeps rows from the year before the given day onward (day in 2024 gives
                // "Year>=2023"), sorted by date so keys follow date order.
                rws = festivalTable.Select("Year>=" + (thdate.Year - 1), "Year ASC,Month ASC,Day ASC");
                string tmpDate = string.Empty;

                for (int i1 = 0; i1 < rws.Length; i1++)
                {
                    Fest = rws[i1]["FestName"].ToString();
                    tmpDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(rws[i1]["Day"]), Convert.ToInt32(rws[i1]["Month"]), Convert.ToInt32(rws[i1]["Year"]));

                    // A row is skipped only when its FestName value and its date string both
                    // already appear somewhere in the tables, not necessarily in the same entry.
                    // The five tables get the same key iCount, which counts from 0 with no gaps.
                    if (!strFestival.ContainsValue(Fest) || !strDate.ContainsValue(tmpDate))
                    {
                        strFestival.Add(iCount, Fest);
                        strDate.Add(iCount, tmpDate);
                        strFestivalEventVal.Add(iCount, rws[i1]["Rule"].ToString());
                        strFestivalType.Add(iCount, rws[i1]["Type"].ToString());
                        strFestivalVaar.Add(iCount, rws[i1]["Vaar"].ToString());
                        iCount += 1;
                    }
                }
            }
            catch (Exception)
            {
            }

            // This line is also reached after a caught exception, so StartMuslimMonth then gets
            // whatever index was reached (0 if none). The rows added before the failure stay in
            // the output.
            StartMuslimMonth = (byte)(iStartYMonth);
            return dMoonDay;
        }
        //------------------------ Display acurate Muslim Events -------------------------
        //----------------------public double PanchangMuslimCalendar --------------------------------
        public double PanchangMuslimCalendar(double MyDayNum, string PanchangFestivals, ref byte StartMuslimMonth, bool FirstMonthCalc, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType,out Hashtable strFestivalVaar,byte langcode)
        {
            // Finds each month's start from one CalculateTransit search with rise 8, stepping 15
            // days between searches. The instant is moved to the next day if it is after that
            // day's sunset. One more day is added when moon-set comes too soon after sunset, and
            // then one day more in every case. Unlike PanchangMuslimCalendar_2, every month found
            // gets a row, with no Ydate to Tdate window check. The same TransitHeader early return
            // of 0 applies.
            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();
            festivalTable = new DataTable();
            festivalTable.Columns.AddRange(new DataColumn[] { new DataColumn("GroupID", typeof(System.Int32)), new DataColumn("GroupName", typeof(System.String)), new DataColumn("Day", typeof(System.Int32)), new DataColumn("Month", typeof(System.Int32)), new DataColumn("Year", typeof(System.Int32)), new DataColumn("Vaar", typeof(System.Int32)), new DataColumn("FestName", typeof(string)), new DataColumn("Rule", typeof(string)), new DataColumn("Type", typeof(string)) });

            int iCount = 0;
            string Fest = string.Empty;
            DataRow[] rws;
            int j = 0, iStartYMonth = 0, iFirstMonth = 0;
            double moonrise = 0, dMoonDay = 0, Julday1 = 0;
            int MoonMonth = 0, month1 = 0;
            TmType TtSummerPanchang;
            try
            {
                TtSummerPanchang = new TmType();
                TtSummerPanchang.StrToTmType("12:00:00");
                Astronomy Ast = new Astronomy();
                double sunriseToday = Ast.SunRise(MyDayNum);
                string tst = "Select StartDate from TransitHeader";
                double Start = Convert.ToDouble(DallaRa.DBModule.GetExecuteScalar(tst, "LeoMaster", true));
                Start = Ast.SunRise(Start);
                if (sunriseToday < Start)
                {
                    return iCount;
                }
                string tst1 = "Select EndDate from TransitHeader";
                double End = Convert.ToDouble(DallaRa.DBModule.GetExecuteScalar(tst1, "LeoMaster", true));
                End = Ast.SunRise(End);
                if (sunriseToday > End)
                {
                    return iCount;
                }
                FillSubEvents(PanchangFestivals,langcode);
                DtType pryday = new DtType();
                DateTime Xdate = new DateTime();
                DateTime Ydate = new DateTime();
                DateTime Fdate = new DateTime();
                DateTime Tdate = new DateTime();
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                pryday.NumToDateType(MyDayNum);
                Xdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddDays(-2);
                Fdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddYears(1).AddDays(2);
                Ydate = new DateTime(pryday.Year, pryday.Month, pryday.Day);
                Tdate = (new DateTime(pryday.Year, pryday.Month, pryday.Day)).AddYears(1).AddDays(-1);
                pryday.Day = Xdate.Day;
                pryday.Month = Xdate.Month;
                pryday.Year = Xdate.Year;
                DtType prDow = new DtType();
                prDow.Day = Fdate.Day;
                prDow.Month = Fdate.Month;
                prDow.Year = Fdate.Year;
                strFestival = new Hashtable();
                strDate = new Hashtable();
                strFestivalEventVal = new Hashtable();
                strFestivalType = new Hashtable();
                TtSummerPanchang.StrToTmType("12:00:00");
                binaryRowIndex = 0;
                Fest = "";
                double MoonTithi = 0, rise = 0;
                // rise 8 is the only search setting here, and month1 = 1 is the fixed day added to
                // every start found.
                rise = 8;
                month1 = 1;
                if (FirstMonthCalc)
                {
                    // The search starts from Xdate, two days back, so that a month whose crescent
                    // comes just before the day asked, and which starts on it, is found too.
                    dMoonDay = Ast.Days(pryday, TtSummerPanchang);
                    Julday1 = CalculateTransit(dMoonDay, rise, 3, 1);
                    dMoonDay = Julday1;
                    // Same period count as in the loop below, taken from the found instant.
                    MoonMonth = Convert.ToInt32(dMoonDay / 29.531) + 9 + 17040;
                    iFirstMonth = Convert.ToInt32(Astronomy.Modulo(MoonMonth, 12)) + 1;
                    pryday.NumToDateType(Julday1);
                    moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));

                    // An instant later than the day's sunset moves the candidate to the next day,
                    // and the sunset is recomputed for that day so the checks below use it.
                    if (Julday1 > moonrise)
                    {
                        Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Ydate = Ydate.AddDays(1);
                        pryday.Day = Ydate.Day;
                        pryday.Month = Ydate.Month;
                        pryday.Year = Ydate.Year;
                        moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));
                    }
                    MoonTithi = Ast.CalcDegreePanchang(1, moonrise);
                    double tmpMoonSun = Ast.CalcDegreePanchang(2, moonrise);
                    double tmpMinutes = 0;

                    // When the value difference at sunset, run through Astronomy.Modulo with 360 and
                    // truncated, is under 12, tmpMinutes moves the threshold below. Example: a
                    // difference of 0.4 gives 12 - 0 * 15 = 12, so the threshold becomes (45 + 12) /
                    // 60 = 0.95 hours.
                    if ((int)(Astronomy.Modulo(tmpMoonSun - MoonTithi, 360)) < 12)
                    {
                        tmpMinutes = 12 - Convert.ToInt32(Astronomy.Modulo(tmpMoonSun - MoonTithi, 360)) * 15;
                    }
                    // dMoonSet is compared with the sunset value after ToLocalHours has replaced it. A gap
                    // below the threshold pushes the start one more day.
                    double dMoonSet = Ast.MoonSetInDouble(pryday);
                    moonrise = ToLocalHours(ref moonrise);
                    if ((dMoonSet - moonrise) < (45 + tmpMinutes) / 60)
                    {
                        Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Ydate = Ydate.AddDays(1);
                        pryday.Day = Ydate.Day;
                        pryday.Month = Ydate.Month;
                        pryday.Year = Ydate.Year;
                    }
                    // Ydate is reused here as scratch date space; every start found ends at least
                    // one day after the day of its transit.
                    Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                    Ydate = Ydate.AddDays(month1);
                    pryday.Day = Ydate.Day;
                    pryday.Month = Ydate.Month;
                    pryday.Year = Ydate.Year;

                    DataRow row = festivalTable.NewRow();
                    row["GroupID"] = 1;
                    row["GroupName"] = "Muslim";
                    row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                    row["Day"] = pryday.Day;
                    row["Month"] = pryday.Month;
                    row["Year"] = pryday.Year;
                    row["FestName"] = Astronomy.Modulo(MoonMonth, 12);
                    row["Rule"] = Convert.ToInt32((MoonMonth / 12));
                    row["Type"] = 100;
                    festivalTable.Rows.Add(row);
                }

                if (!FirstMonthCalc)
                {
                    // A continuing call starts 15 days after the supplied day, with the month
                    // index taken from StartMuslimMonth.
                    dMoonDay = MyDayNum + 15;
                    iStartYMonth = Convert.ToInt32(Astronomy.Modulo(StartMuslimMonth, 12) + 1);

                }
                else
                {
                    iStartYMonth = Convert.ToInt32(Astronomy.Modulo(iFirstMonth, 12) + 1);
                    dMoonDay = dMoonDay + 15;
                }
                for (j = iStartYMonth; j <= 12; j++)
                {
                    Julday1 = CalculateTransit(dMoonDay, rise, 3, 1);
                    dMoonDay = Julday1;
                    pryday.NumToDateType(Julday1);
                    // Count taken after the search, from the found instant.
                    MoonMonth = Convert.ToInt32(dMoonDay / 29.531) + 9 + 17040;
                    moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));

                    if (Julday1 > moonrise)
                    {
                        Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Ydate = Ydate.AddDays(1);
                        pryday.Day = Ydate.Day;
                        pryday.Month = Ydate.Month;
                        pryday.Year = Ydate.Year;
                        moonrise = Ast.SunSet(Ast.Days(pryday, TtSummerPanchang));
                    }
                    MoonTithi = Ast.CalcDegreePanchang(1, moonrise);
                    double tmpMoonSun = Ast.CalcDegreePanchang(2, moonrise);
                    double tmpMinutes = 0;

                    if ((int)(Astronomy.Modulo(tmpMoonSun - MoonTithi, 360)) < 12)
                    {
                        tmpMinutes = 12 - Convert.ToInt32(Astronomy.Modulo(tmpMoonSun - MoonTithi, 360)) * 15;
                    }
                    double dMoonSet = Ast.MoonSetInDouble(pryday);
                    moonrise = ToLocalHours(ref moonrise);
                    if ((dMoonSet - moonrise) < (45 + tmpMinutes) / 60)
                    {
                        Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                        Ydate = Ydate.AddDays(1);
                        pryday.Day = Ydate.Day;
                        pryday.Month = Ydate.Month;
                        pryday.Year = Ydate.Year;
                    }
                    Ydate = new System.DateTime(pryday.Year, pryday.Month, pryday.Day);
                    Ydate = Ydate.AddDays(month1);
                    pryday.Day = Ydate.Day;
                    pryday.Month = Ydate.Month;
                    pryday.Year = Ydate.Year;

                    DataRow row = festivalTable.NewRow();
                    row["GroupID"] = 1;
                    row["GroupName"] = "Muslim";
                    row["Vaar"] = (int)Astronomy.Modulo((Ast.SunRise(Ast.Days(pryday, TtSummerPanchang)) + GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);
                    row["Day"] = pryday.Day;
                    row["Month"] = pryday.Month;
                    row["Year"] = pryday.Year;
                    row["FestName"] = Astronomy.Modulo(MoonMonth, 12);
                    row["Rule"] = Convert.ToInt32((MoonMonth / 12));
                    row["Type"] = 100;
                    festivalTable.Rows.Add(row);

                    // The search position advances by 15 days from the last instant found, and the
                    // month index moves on only between months.
                    if (j < 12)
                    {
                        iStartYMonth = Convert.ToInt32(Astronomy.Modulo(iStartYMonth, 12) + 1);
                        dMoonDay = dMoonDay + 15;
                    }
                }

                DtType thdate = new DtType();
                thdate.NumToDateType(MyDayNum);
                iCount = 0;
                Fest = string.Empty;
                // Same year filter and date ordering as in PanchangMuslimCalendar_2.
                rws = festivalTable.Select("Year>=" + (thdate.Year - 1), "Year ASC,Month ASC,Day ASC");
                string tmpDate = string.Empty;
                for (int i1 = 0; i1 < rws.Length; i1++)
                {
                    Fest = rws[i1]["FestName"].ToString();
                    tmpDate = string.Format("{0:D2}/{1:D2}/{2:D4}", Convert.ToInt32(rws[i1]["Day"]), Convert.ToInt32(rws[i1]["Month"]), Convert.ToInt32(rws[i1]["Year"]));

                    if (!strFestival.ContainsValue(Fest) || !strDate.ContainsValue(tmpDate))
                    {
                        strFestival.Add(iCount, Fest);
                        strDate.Add(iCount, tmpDate);
                        strFestivalEventVal.Add(iCount, rws[i1]["Rule"].ToString());
                        strFestivalType.Add(iCount, rws[i1]["Type"].ToString());
                        strFestivalVaar.Add(iCount, rws[i1]["Vaar"].ToString());
                        iCount += 1;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached after a caught exception too, so the outputs then reflect only the months
            // processed before it.
            StartMuslimMonth = (byte)(iStartYMonth);
            return dMoonDay;
        }
        //----------------------public double PanchangMuslimCalendar -------------------------------

        public int CallNextRasiNakshatraDailyPrediction(DtType piday, out byte MoonRasi)
        {
            // Returns how many whole days ago, rounded, the matching entry from axi fell before
            // the given day. It also returns that day's sign index in MoonRasi. Five entries are
            // asked for from a point five days earlier, and the first whose degree value falls in
            // the current sign is used. Returns 0 when none matches.
            Astronomy astronomy = new Astronomy();
            TmType TtSummerPanchang;
            TtSummerPanchang = new TmType();
            TtSummerPanchang.StrToTmType("12:00:00");
            // Sets the same shared GlobalFunction values as the calendar methods before any
            // Astronomy call.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // jd is the given day at 12:00:00; all the distances below are measured from this
            // noon.
            double jd = astronomy.Days(piday, TtSummerPanchang);
            double trHere = astronomy.CalcDegreePanchang(2, jd);
            // Example: a value of 95.2 degrees gives Math.Floor(3.17) = 3; the sign index is the
            // degree value divided into 30-degree parts.
            MoonRasi = Convert.ToByte(Math.Floor(trHere / 30));
            int iRetVal = 0;
            DtType ptoday;
            DateTime t1 = new DateTime(piday.Year, piday.Month, piday.Day);
            // Starting five days back lets a change that happened within the last few days appear
            // among the entries returned.
            DateTime tmpT1 = t1.AddDays(-5);
            ptoday = new DtType { Day = tmpT1.Day, Month = tmpT1.Month, Year = tmpT1.Year };

            // -------------SelectedFuturerasi-----------
            double jdstart = astronomy.Days(ptoday, TtSummerPanchang);
            // lst sets both how many entries axi is asked for and the size of the three arrays it
            // fills.
            short lst = 5;
            double[] jdstart1 = new double[lst];
            byte[] Mlend = new byte[lst];
            byte nakshatra = 2;
            double[] sdr7l = new double[lst];
            // jdstart1, sdr7l and Mlend are parallel arrays, so index j refers to the same entry
            // in each.
            nextpln(nakshatra, lst, jdstart, ref jdstart1, ref sdr7l, ref Mlend, false, 0);  //futurerasi

            // -------------SelectedFuturerasi-----------
            for (int j = 0; j < lst; j++)
            {
                if (nakshatra < 8 && nakshatra > 9 && Convert.ToInt32(Mlend[j]) == 0)
                {
                    sdr7l[j] = Convert.ToDouble(sdr7l[j]) - 0.0001;
                }
                // Only the first match counts. Entries are taken in array order, and the break
                // stops at the first one in the current sign.
                if (Convert.ToByte(Math.Floor(Convert.ToDouble(sdr7l[j]) / 30)) == MoonRasi)
                {
                    // Adding 0.5 before Math.Floor rounds to the nearest day: a gap of 2.3 days
                    // gives 2, and 2.6 gives 3.
                    iRetVal = Convert.ToInt32(Math.Floor(jd - Convert.ToDouble(jdstart1[j]) + .5));
                    break;
                }
            }
            // 0 is returned both when the match lies within half a day and when no entry matched.
            return iRetVal;
        }
    }
}
