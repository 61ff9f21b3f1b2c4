/*
 * Produces almanac tables from a shared Astronomy helper, instance fields and GlobalFunction
 * settings. The month calendar walks day by day. For each day it switches
 * GlobalFunction.OptCalanderMode through eight modes and stores each mode's values in hashtables
 * keyed by row index, then folds them into a DataTable. The two mansion routines scan the moon's
 * boundary crossings one sunrise-to-sunrise window at a time, and the yearly reports fill per-day
 * arrays or hashtables of phase dates. Most methods overwrite global settings such as OptSunRise
 * and Lmt1 and leave fields like searchDay, nextSunRiseDay and weekdayIndex holding the last values they computed.
 */
using System;
using System.Data;
using System.Collections;

namespace DallaRa
{

    public partial class Panchang
    {
        /// <summary>
        /// Returns one row per day, from piday over a span one month long, plus an extra row
        /// wherever mode 6 reports a skipped lunar day. Each row holds the date number, a weekday
        /// index and four values per mode. A mode with no entry for a row leaves those four columns
        /// DBNull. OptCalanderMode is restored before return, but bakTOB, OptSunRise and Lmt1 stay
        /// changed.
        /// </summary>
        public System.Data.DataTable CallPanchCompleteCalendar(DtType piday)
        {
            // One hashtable per output column, all keyed by row index. Hashtable.Add throws
            // ArgumentException on a repeated key, so each index may be written only once per
            // table.
            var NatMah = new Hashtable();
            var NatTithi = new Hashtable();
            var NatSamvat = new Hashtable();
            var NatSaka = new Hashtable();
            var PunMah = new Hashtable();
            var PunTithi = new Hashtable();
            var PunSamvat = new Hashtable();
            var PunSaka = new Hashtable();
            var BenMah = new Hashtable();
            var BenTithi = new Hashtable();
            var BenSamvat = new Hashtable();
            var BenSaka = new Hashtable();
            var TamMah = new Hashtable();
            var TamTithi = new Hashtable();
            var TamSamvat = new Hashtable();
            var TamSaka = new Hashtable();
            var KerMah = new Hashtable();
            var KerTithi = new Hashtable();
            var KerSamvat = new Hashtable();
            var KerSaka = new Hashtable();
            var NepMah = new Hashtable();
            var NepTithi = new Hashtable();
            var NepSamvat = new Hashtable();
            var NepSaka = new Hashtable();
            // CalDate and CalDay are filled only in mode 6, and only indices present in CalDate
            // later become table rows.
            var CalDay = new Hashtable();
            var CalDate = new Hashtable();
            var ChMah = new Hashtable();
            var ChTithi = new Hashtable();
            var ChSamvat = new Hashtable();
            var ChSaka = new Hashtable();
            var KrMah = new Hashtable();
            var KrTithi = new Hashtable();
            var KrSamvat = new Hashtable();
            var KrSaka = new Hashtable();
            // ipnk is mode 7's previous-day lunar value, kept like tlast1 is for mode 6. While it
            // is 0, on the first day, the gap checks that compare against it are skipped.
            int ipnk = 0;
            int curDate = 0, curThithi = 0, curSamvat = 0, curSaka = 0;
            int curOther;
            int daysCountingOption = 0;
            // Saved because the mode loop overwrites OptCalanderMode on every pass; it is put back
            // after the last day.
            byte prevCalanderMode;
            prevCalanderMode = GlobalFunction.OptCalanderMode;
            DataTable CalanderMonthTable = new DataTable();
            DataColumnCollection colColl = CalanderMonthTable.Columns;
            // These column names must match the strings used in the dr[...] assignments below; a
            // name present on only one side makes DataRow indexing throw ArgumentException.
            DataColumn[] colArr =
			{
				new DataColumn("Date", typeof(int)),
				new DataColumn("Day",typeof(int)),
                new DataColumn("NatMah",typeof(int)),
                new DataColumn("NatTithi",typeof(int)),
                new DataColumn("NatSamvat",typeof(int)),
                new DataColumn("NatSaka",typeof(int)),

                new DataColumn("PunMah",typeof(int)),
                new DataColumn("PunTithi",typeof(int)),
                new DataColumn("PunSamvat",typeof(int)),
                new DataColumn("PunSaka",typeof(int)),

                new DataColumn("BenMah",typeof(int)),
                new DataColumn("BenTithi",typeof(int)),
                new DataColumn("BenSamvat",typeof(int)),
                new DataColumn("BenSaka",typeof(int)),

                new DataColumn("TamMah",typeof(int)),
                new DataColumn("TamTithi",typeof(int)),
                new DataColumn("TamSamvat",typeof(int)),
                new DataColumn("TamSaka",typeof(int)),

                new DataColumn("KerMah",typeof(int)),
                new DataColumn("KerTithi",typeof(int)),
                new DataColumn("KerSamvat",typeof(int)),
                new DataColumn("KerSaka",typeof(int)),

                new DataColumn("NepMah",typeof(int)),
                new DataColumn("NepTithi",typeof(int)),
                new DataColumn("NepSamvat",typeof(int)),
                new DataColumn("NepSaka",typeof(int)),

                new DataColumn("ChMah",typeof(int)),
                new DataColumn("ChTithi",typeof(int)),
                new DataColumn("ChSamvat",typeof(int)),
                new DataColumn("ChSaka",typeof(int)),

                new DataColumn("KrMah",typeof(int)),
                new DataColumn("KrTithi",typeof(int)),
                new DataColumn("KrSamvat",typeof(int)),
                new DataColumn("KrSaka",typeof(int))
			};
            colColl.AddRange(colArr);
            // The DateTime constructor throws ArgumentOutOfRangeException for an invalid piday.
            // Example: fdate 10 Feb 2024 gives ldate 10 Mar 2024 and 29 days, so the span length
            // follows the month starting at fdate, not calendar-month bounds.
            var fdate = new DateTime((int)piday.Year, (int)piday.Month, (int)piday.Day);
            var ldate = fdate.AddMonths(1);
            int TotalDaysInMonth = ldate.Subtract(fdate).Days;

            // Fixed settings for the astronomy calls that follow; bakTOB at noon is the time
            // passed to d.Days when the starting weekday is derived.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0;
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            var d = new Astronomy();
            // CMM is the next free row index. It rises by one per day and by one more for each gap
            // row inserted by mode 6.
            int CMM = 0;
            // ast1 receives CMM at the start of mode 6 each day, so mode 7 keys its entries from
            // that same starting index, while its own gap inserts move it independently of CMM.
            int ast1 = 0;
            // tlast1 is mode 6's previous-day lunar value; 0 means no previous day yet.
            int tlast1 = 0;
            int val1 = 0;
            int val2 = 0;
            CMM = 0;
            int ipmb = 0;
            var tday = default(DtType);
            // weekdayIndex is the weekday index of the first day; later days step it with (weekdayIndex + 1) % 7
            // instead of recomputing it from d.Days.
            searchDay = d.Days(piday, bakTOB);
            weekdayIndex = (short)Astronomy.Modulo((searchDay + (GlobalFunction.ActiveSet.dZone / 360.0)) - 1.0, 7.0);
            // Despite its name, month counts days of the span; piday is the date being processed
            // and is stepped at the end of each pass.
            for (int month = 0; month < TotalDaysInMonth; month++)
            {
                foreach (int i in new[] { 6, 7, 0, 1, 2, 3, 4, 5 })
                {
                    // CallAfterCalanderChange reads the global mode, so the mode must be set
                    // before each call. curDate feeds the Mah column, curThithi the Tithi column,
                    // and curSamvat and curSaka the two era columns; daysCountingOption steers the
                    // shifts below.
                    GlobalFunction.OptCalanderMode = Convert.ToByte(i);
                    CallAfterCalanderChange(piday, out daysCountingOption, out curThithi, out curSamvat, out curSaka, out curDate, out curOther);
                    // Modes 6 and 7 come first, so modes 0 to 5 store at CMM after mode 6 has
                    // inserted any gap row: the index of the current day's own row.
                    if (i == 0)
                    {
                        NatMah.Add(CMM, curDate);
                        NatTithi.Add(CMM, curThithi);
                        NatSamvat.Add(CMM, curSamvat);
                        NatSaka.Add(CMM, curSaka);
                    }
                    else if (i == 1)
                    {
                        PunMah.Add(CMM, curDate);
                        PunTithi.Add(CMM, curThithi);
                        PunSamvat.Add(CMM, curSamvat);
                        PunSaka.Add(CMM, curSaka);
                    }
                    else if (i == 2)
                    {
                        BenMah.Add(CMM, curDate);
                        BenTithi.Add(CMM, curThithi);
                        BenSamvat.Add(CMM, curSamvat);
                        BenSaka.Add(CMM, curSaka);
                    }
                    else if (i == 3)
                    {
                        TamMah.Add(CMM, curDate);
                        TamTithi.Add(CMM, curThithi);
                        TamSamvat.Add(CMM, curSamvat);
                        TamSaka.Add(CMM, curSaka);
                    }
                    else if (i == 4)
                    {
                        KerMah.Add(CMM, curDate);
                        KerTithi.Add(CMM, curThithi);
                        KerSamvat.Add(CMM, curSamvat);
                        KerSaka.Add(CMM, curSaka);
                    }
                    else if (i == 5)
                    {
                        NepMah.Add(CMM, curDate);
                        NepTithi.Add(CMM, curThithi);
                        NepSamvat.Add(CMM, curSamvat);
                        NepSaka.Add(CMM, curSaka);
                    }
                    else if (i == 6)
                    {
                        // Remember where this day's entries start so mode 7 can key its entries
                        // from the same index.
                        ast1 = CMM;
                        // A rise of more than one since the previous day means a lunar day was
                        // skipped. A row for the skipped value curThithi - 1 is inserted ahead of
                        // today's row. Example: tlast1 5 and curThithi 7 insert a row with lunar
                        // day 6, then today's row with 7.
                        if (tlast1 > 0d && (curThithi - tlast1) > 1)
                        {
                            // With option 2, 15 is added before the skipped value is derived from
                            // curThithi.
                            if (daysCountingOption == 2)
                            {
                                curThithi = curThithi + 15;
                            }
                            // The gap row is dated one day before piday through d.AddDaystoDate(piday, -1),
                            // and its weekday is weekdayIndex - 1 passed through Astronomy.Modulo against 7.
                            tday = d.AddDaystoDate(piday, -1);
                            val1 = tday.Day;
                            val2 = (int)Astronomy.Modulo(weekdayIndex - 1, 7.0);
                            CalDate.Add(CMM, val1);
                            CalDay.Add(CMM, val2);
                            ChMah.Add(CMM, curDate);
                            ChTithi.Add(CMM, curThithi - 1);
                            ChSamvat.Add(CMM, curSamvat);
                            ChSaka.Add(CMM, curSaka);
                            CMM += 1;
                        }
                        else
                        {
                            // A fall in value is expected at a fortnight change. Two wrap patterns
                            // still count as skips: 14 followed by 1 means 15 was skipped, and 15
                            // followed by 2 means 1 was skipped.
                            if (curThithi < tlast1)
                            {
                                if (curThithi == 1 & tlast1 == 14)
                                {
                                    // Example: tlast1 14 becomes 15, the skipped value; with
                                    // option 1 another 15 is added, giving 30.
                                    tlast1 += 1;
                                    int prevMah = curDate;
                                    // With option 2, the skipped day's month is taken as one
                                    // before curDate, and a result below 0 becomes 12. With any
                                    // other option, curDate is kept.
                                    if (daysCountingOption == 2)
                                    {
                                        prevMah = curDate - 1;
                                        if (prevMah < 0)
                                        {
                                            prevMah = 12;
                                        }
                                    }
                                    if ((daysCountingOption == 1))
                                    {
                                        tlast1 += 15;
                                    }
                                    tday = d.AddDaystoDate(piday, -1);
                                    val1 = tday.Day;
                                    val2 = (int)Astronomy.Modulo(weekdayIndex - 1, 7.0);
                                    CalDate.Add(CMM, val1);
                                    CalDay.Add(CMM, val2);
                                    ChMah.Add(CMM, prevMah);
                                    ChTithi.Add(CMM, tlast1);
                                    ChSamvat.Add(CMM, curSamvat);
                                    ChSaka.Add(CMM, curSaka);
                                    CMM += 1;
                                }
                                else if (curThithi == 2 & tlast1 == 15)
                                {
                                    if ((daysCountingOption == 2))
                                    {
                                        curThithi = curThithi + 15;
                                    }
                                    tday = d.AddDaystoDate(piday, -1);
                                    val1 = tday.Day;
                                    val2 = (int)Astronomy.Modulo(weekdayIndex - 1, 7.0);
                                    CalDate.Add(CMM, val1);
                                    CalDay.Add(CMM, val2);
                                    ChMah.Add(CMM, curDate);
                                    ChTithi.Add(CMM, curThithi - 1);
                                    ChSamvat.Add(CMM, curSamvat);
                                    ChSaka.Add(CMM, curSaka);
                                    CMM += 1;
                                }
                            }
                        }
                        // Today's own row is always written at CMM. After a gap insert, CMM has
                        // already moved past the gap row's index. In the dark half 15 is added
                        // here unless a gap branch above has added it already.
                        if (daysCountingOption == 2 && curThithi <= 15)
                        {
                            curThithi = curThithi + 15;
                        }
                        CalDate.Add(CMM, piday.Day);
                        CalDay.Add(CMM, weekdayIndex);
                        ChMah.Add(CMM, curDate);
                        ChTithi.Add(CMM, curThithi);
                        ChSamvat.Add(CMM, curSamvat);
                        ChSaka.Add(CMM, curSaka);
                        // The reduced value becomes next day's tlast1. A result of 0 is stored as
                        // 15, so the 14-to-1 and 15-to-2 wrap checks can recognise the last day of
                        // a fortnight.
                        tlast1 = (int)Astronomy.Modulo(curThithi, 15.0);
                        if (tlast1 == 0)
                        {
                            tlast1 = 15;
                        }
                    }
                    else if (i == 7)
                    {
                        if (ipnk > 0d && (curThithi - ipnk) > 1)
                        {
                            if (daysCountingOption == 2)
                            {
                                curThithi = curThithi + 15;
                            }
                            // ast1 moves past the gap entry. If mode 6 inserted no gap on the same
                            // day, today's mode 7 entry is keyed one index beyond CMM.
                            KrMah.Add(ast1, curDate);
                            KrTithi.Add(ast1, curThithi - 1);
                            KrSamvat.Add(ast1, curSamvat);
                            KrSaka.Add(ast1, curSaka);
                            ast1++;
                        }
                        else
                        {
                            if (curThithi < ipnk)
                            {
                                if (curThithi == 1 & ipnk == 14)
                                {
                                    // Unlike mode 6, this branch keeps curDate as the month of the
                                    // skipped 15th and does not move it back for option 2.
                                    ipnk += 1;
                                    if ((daysCountingOption == 1))
                                    {
                                        ipnk += 15;
                                    }
                                    KrMah.Add(ast1, curDate);
                                    KrTithi.Add(ast1, ipnk);
                                    KrSamvat.Add(ast1, curSamvat);
                                    KrSaka.Add(ast1, curSaka);
                                    ast1++;
                                }
                                else if (curThithi == 2 & ipnk == 15)
                                {
                                    if (daysCountingOption == 2)
                                    {
                                        curThithi = curThithi + 15;
                                    }
                                    KrMah.Add(ast1, curDate);
                                    KrTithi.Add(ast1, curThithi - 1);
                                    KrSamvat.Add(ast1, curSamvat);
                                    KrSaka.Add(ast1, curSaka);
                                    ast1++;
                                }
                            }
                        }
                        if (daysCountingOption == 2 && curThithi <= 15)
                        {
                            curThithi = curThithi + 15;
                        }
                        KrMah.Add(ast1, curDate);
                        KrTithi.Add(ast1, curThithi);
                        KrSamvat.Add(ast1, curSamvat);
                        KrSaka.Add(ast1, curSaka);
                        // Same reduction as tlast1: 0 becomes 15 so tomorrow's wrap checks behave
                        // as in mode 6.
                        ipnk = (int)Astronomy.Modulo(curThithi, 15.0);
                        if (ipnk == 0)
                        {
                            ipnk = 15;
                        }
                    }
                }
                // Advance one day: piday by d.AddDaystoDate(piday, 1), weekdayIndex by one weekday, and CMM by one
                // row.
                piday = d.AddDaystoDate(piday, 1);
                weekdayIndex = (short)((weekdayIndex + 1) % 7);
                CMM += 1;
            }
            // Restore the caller's mode before any table building; nothing after this point reads
            // the mode.
            GlobalFunction.OptCalanderMode = prevCalanderMode;
            // searchDay and weekdayIndex are fields. They are recomputed for piday, which is now the date after
            // the span, and keep those values after return.
            searchDay = d.Days(piday, bakTOB);
            weekdayIndex = (short)Astronomy.Modulo(searchDay + (GlobalFunction.ActiveSet.dZone / 360.0) - 1.0, 7.0);
            // Rows are built in index order. A gap row therefore lands directly before the day it
            // was inserted for, and indices without a CalDate entry produce no row.
            for (ipmb = 0; ipmb < CMM; ipmb++)
            {
                if (CalDate.Contains(ipmb))
                {
                    var dr = CalanderMonthTable.NewRow();
                    dr["Date"] = CalDate[ipmb];
                    dr["Day"] = CalDay[ipmb];
                    // Each mode's four tables are always written together with the same key, so
                    // testing the Mah table is enough to guard all four reads.
                    if (NatMah.Contains(ipmb))
                    {
                        dr["NatMah"] = Convert.ToInt32(NatMah[ipmb]);
                        dr["NatTithi"] = Convert.ToInt32(NatTithi[ipmb]);
                        dr["NatSamvat"] = Convert.ToInt32(NatSamvat[ipmb]);
                        dr["NatSaka"] = Convert.ToInt32(NatSaka[ipmb]);
                    } 
                    if (PunMah.Contains(ipmb))
                    {
                        dr["PunMah"] = Convert.ToInt32(PunMah[ipmb]);
                        dr["PunTithi"] = Convert.ToInt32(PunTithi[ipmb]);
                        dr["PunSamvat"] = Convert.ToInt32(PunSamvat[ipmb]);
                        dr["PunSaka"] = Convert.ToInt32(PunSaka[ipmb]);
                    }
                    if (BenMah.Contains(ipmb))
                    {
                        dr["BenMah"] = Convert.ToInt32(BenMah[ipmb]);
                        dr["BenTithi"] = Convert.ToInt32(BenTithi[ipmb]);
                        dr["BenSamvat"] = Convert.ToInt32(BenSamvat[ipmb]);
                        dr["BenSaka"] = Convert.ToInt32(BenSaka[ipmb]);
                    }
                    if (TamMah.Contains(ipmb))
                    {
                        dr["TamMah"] = Convert.ToInt32(TamMah[ipmb]);
                        dr["TamTithi"] = Convert.ToInt32(TamTithi[ipmb]);
                        dr["TamSamvat"] = Convert.ToInt32(TamSamvat[ipmb]);
                        dr["TamSaka"] = Convert.ToInt32(TamSaka[ipmb]);
                    }
                    if (KerMah.Contains(ipmb))
                    {
                        dr["KerMah"] = Convert.ToInt32(KerMah[ipmb]);
                        dr["KerTithi"] = Convert.ToInt32(KerTithi[ipmb]);
                        dr["KerSamvat"] = Convert.ToInt32(KerSamvat[ipmb]);
                        dr["KerSaka"] = Convert.ToInt32(KerSaka[ipmb]);
                    }
                    if (NepMah.Contains(ipmb))
                    {
                        dr["NepMah"] = Convert.ToInt32(NepMah[ipmb]);
                        dr["NepTithi"] = Convert.ToInt32(NepTithi[ipmb]);
                        dr["NepSamvat"] = Convert.ToInt32(NepSamvat[ipmb]);
                        dr["NepSaka"] = Convert.ToInt32(NepSaka[ipmb]);
                    }
                    if (ChMah.Contains(ipmb))
                    {
                        dr["ChMah"] = Convert.ToInt32(ChMah[ipmb]);
                        dr["ChTithi"] = Convert.ToInt32(ChTithi[ipmb]);
                        dr["ChSamvat"] = Convert.ToInt32(ChSamvat[ipmb]);
                        dr["ChSaka"] = Convert.ToInt32(ChSaka[ipmb]);
                    }
                    if (KrMah.Contains(ipmb))
                    {
                        dr["KrMah"] = Convert.ToInt32(KrMah[ipmb]);
                        dr["KrTithi"] = Convert.ToInt32(KrTithi[ipmb]);
                        dr["KrSamvat"] = Convert.ToInt32(KrSamvat[ipmb]);
                        dr["KrSaka"] = Convert.ToInt32(KrSaka[ipmb]);
                    }

                    // weekdayIndex is stepped once per added row, starting from the value computed for the
                    // date after the span.
                    CalanderMonthTable.Rows.Add(dr);
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            return CalanderMonthTable;
        }
        /// <summary>
        /// Times the lunar mansion that holds the chart's moon. It finds the moment the moon enters
        /// that mansion and the moment it enters the next one, and returns the gap between them
        /// multiplied by 60. While scanning, it also changes the fields MonDeg, nextSunRiseDay, weekdayIndex and
        /// TrDaysToAdd.
        /// </summary>
        public double GetBhabhog(DtType piday)
        {
            var d = new Astronomy();
            short dr, kf;
            double dx, dy;
            TmType cn = default(TmType);
            double dt = 0d;
            var bg = (float)0;
            short pdy = 0;
            short ear;
            ushort tmocnt;
            var usednk = new double[2];
            DateTime eday;
            cn.Hour = 12;
            cn.Minute = 0;
            cn.Second = 0;

            {
                // With BCFlag set, the year is mapped to 1 - Year before the DateTime is built.
                // DateTime accepts only years 1 to 9999, so the mapped year must fall in that
                // range or the constructor throws.
                if (GlobalFunction.ActiveSet.BCFlag)
                {
                    eday = new DateTime(1 - piday.Year, piday.Month, piday.Day);
                }
                else
                {
                    eday = new DateTime(piday.Year, piday.Month, piday.Day);
                }
                // MonDeg takes PlanetDegree[2] from the chart. Multiplying by 3/40 divides by one
                // mansion's width, 360/27 degrees, and gives a 0-based mansion number. Example: an
                // Modulo result of 100 degrees gives 7.5, floored to 7. A 0 is stored as 27 to match
                // kf's numbering.
                MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                short rownum = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40);
                if (rownum == 0)
                {
                    rownum = 27;
                }

                // The scan starts two days early so that the chart mansion's entry, which lies
                // before the chart moment, falls inside the searched windows. Dates in year 1 are
                // not moved back.
                if (eday.Year > 1)
                {
                    eday = eday.AddDays(-2);
                }

                piday.Day = eday.Day;
                piday.Month = eday.Month;
                piday.Year = eday.Year;

                // The scan starts at the sunrise found from noon of the start day. The moon's
                // mansion at that sunrise gives ear.
                double dpimulpnt = d.Days(piday, cn);
                dpimulpnt = d.SunRise(dpimulpnt);
                MonDeg = d.CalcDegreePanchang(2, dpimulpnt);
                ear = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40);
                bg = 13.333333f;
                dr = 2;
                // dy is the mansion after ear, and dy * 40/3 is that mansion's starting longitude.
                // CalculateTransit with code 2 returns when the moon reaches it. Example: dy 8
                // targets 8 * 40 / 3 = 106.67 degrees.
                dy = Astronomy.Modulo(ear + 1, 27.0);
                dx = CalculateTransit(dpimulpnt, dy * 40 / 3, dr, 1);
                dt = dx;
                // kf is the number of the mansion whose start dx marks. A 0 becomes 27, so kf
                // compares directly with rownum.
                kf = (short)dy;
                if (kf == 0)
                {
                    kf = 27;
                }

                // tmocnt 1 means the last crossing found lies before nextSunRiseDay, so the next pass reuses
                // the same day window without recomputing nextSunRiseDay. At most ten passes run.
                tmocnt = 0;
                int used1 = 0;
                for (pdy = 0; pdy <= 9; pdy++)
                {
                    if (tmocnt == 0)
                    {
                        // nextSunRiseDay, the sunrise returned for dpimulpnt + 1.5, closes the current day
                        // window.
                        nextSunRiseDay = d.SunRise(dpimulpnt + 1.5);
                    }

                    if (dx < nextSunRiseDay)
                    {
                        // A crossing into the mansion being sought is recorded. rownum then moves
                        // on by one, so the second recorded crossing is the exit from the chart
                        // mansion, and the loop stops once both slots of usednk are filled.
                        if ((dt < nextSunRiseDay && kf == rownum))
                        {
                            usednk[used1] = dt;
                            used1 = used1 + 1;
                            rownum = (short)(Astronomy.Modulo(rownum + 1, 27.0));
                            if (rownum == 0)
                            {
                                rownum = 27;
                            }

                            if ((used1 > 1))
                            {
                                break;
                            }
                        }

                        // Continue from this crossing to the next boundary, one mansion further
                        // on. bg is 13.333333 as a float, close to 40/3.
                        dpimulpnt = dx;
                        dy = Astronomy.Modulo(dy + 1.0, 27.0);
                        kf = (short)dy;
                        if (kf == 0)
                        {
                            kf = 27;
                        }

                        dx = CalculateTransit(dpimulpnt, dy * bg, dr, 1);
                        dt = dx;
                        if (dx < nextSunRiseDay)
                        {
                            tmocnt = 1;
                        }
                        else
                        {
                            tmocnt = 0;
                        }
                    }
                    else
                    {
                        tmocnt = 0;
                    }

                    // No further crossing lies before nextSunRiseDay. Step to the next day, count it in
                    // TrDaysToAdd and the weekday weekdayIndex, and resume from that sunrise.
                    if (tmocnt == 0)
                    {
                        piday = d.AddDaystoDate(piday, 1);
                        TrDaysToAdd = (ushort)(TrDaysToAdd + 1);
                        weekdayIndex = (short)((weekdayIndex + 1) % 7);
                        dpimulpnt = nextSunRiseDay;
                    }
                }

                // Example: entry at 1000.25 and exit at 1001.30 give 1.05 * 60 = 63. If fewer than
                // two crossings were found in ten passes, the empty slots stay 0 and enter the
                // subtraction as 0.
                return (usednk[1] - usednk[0]) * 60;
            }
        }
        /// <summary>
        /// Runs the same scan as GetBhabhog but returns the time from the moon's entry into the
        /// chart mansion up to ActiveSet.DayNum, multiplied by 60. Only usednk[0] feeds the result,
        /// yet the loop still looks for the exit and changes the same fields.
        /// </summary>
        public double GetBhayat(DtType piday)
        {
            var d = new Astronomy();
            short dr, kf;
            double dx, dy;
            TmType cn = default(TmType);
            double dt = 0d;
            var bg = (float)0;
            short pdy = 0;
            short ear;
            ushort tmocnt;
            var usednk = new double[2];
            DateTime eday;
            cn.Hour = 12;
            cn.Minute = 0;
            cn.Second = 0;

            {
                if (GlobalFunction.ActiveSet.BCFlag)
                {
                    eday = new DateTime(1 - piday.Year, piday.Month, piday.Day);
                }
                else
                {
                    eday = new DateTime(piday.Year, piday.Month, piday.Day);
                }
                // Uses the same mansion numbering as GetBhabhog; a change to either method's
                // numbering must be mirrored in the other.
                MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                short rownum = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40);
                if (rownum == 0)
                {
                    rownum = 27;
                }

                if (eday.Year > 1)
                {
                    eday = eday.AddDays(-2);
                }

                piday.Day = eday.Day;
                piday.Month = eday.Month;
                piday.Year = eday.Year;

                double dpimulpnt = d.Days(piday, cn);
                dpimulpnt = d.SunRise(dpimulpnt);
                MonDeg = d.CalcDegreePanchang(2, dpimulpnt);
                ear = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40);
                bg = 13.333333f;
                dr = 2;
                dy = Astronomy.Modulo(ear + 1, 27.0);
                dx = CalculateTransit(dpimulpnt, dy * 40 / 3, dr, 1);
                dt = dx;
                kf = (short)dy;
                if (kf == 0)
                {
                    kf = 27;
                }

                tmocnt = 0;
                int used1 = 0;
                // The pass limit and window handling match GetBhabhog, so the entry time found
                // here equals that method's usednk[0] for the same input.
                for (pdy = 0; pdy <= 9; pdy++)
                {
                    if (tmocnt == 0)
                    {
                        nextSunRiseDay = d.SunRise(dpimulpnt + 1.5);
                    }

                    if (dx < nextSunRiseDay)
                    {
                        if ((dt < nextSunRiseDay && kf == rownum))
                        {
                            usednk[used1] = dt;
                            used1 = used1 + 1;
                            rownum = (short)(Astronomy.Modulo(rownum + 1, 27.0));
                            if (rownum == 0)
                            {
                                rownum = 27;
                            }

                            if ((used1 > 1))
                            {
                                break;
                            }
                        }

                        dpimulpnt = dx;
                        dy = Astronomy.Modulo(dy + 1.0, 27.0);
                        kf = (short)dy;
                        if (kf == 0)
                        {
                            kf = 27;
                        }

                        dx = CalculateTransit(dpimulpnt, dy * bg, dr, 1);
                        dt = dx;
                        if (dx < nextSunRiseDay)
                        {
                            tmocnt = 1;
                        }
                        else
                        {
                            tmocnt = 0;
                        }
                    }
                    else
                    {
                        tmocnt = 0;
                    }

                    if (tmocnt == 0)
                    {
                        piday = d.AddDaystoDate(piday, 1);
                        TrDaysToAdd = (ushort)(TrDaysToAdd + 1);
                        weekdayIndex = (short)((weekdayIndex + 1) % 7);
                        dpimulpnt = nextSunRiseDay;
                    }
                }

                // Example: entry at 1000.25 and DayNum 1000.75 give 0.5 * 60 = 30. If no entry was
                // found, usednk[0] stays 0 and the result is DayNum * 60.
                return (GlobalFunction.ActiveSet.DayNum - usednk[0]) * 60;
            }
        }

        /// <summary>
        /// Fills one slot per day from piday onward: the date and weekday strings, the fortnight,
        /// lunar day and month strings, the DateTime, the degree from d.zx reduced within its
        /// 30-degree sign, and that sign's number. pAyanDeg is computed once, for the start date.
        /// OptCalculationMode is forced true and restored at the end, while OptSunRise and Lmt1
        /// stay changed.
        /// </summary>
        public void CallPlanetentryReport(DtType piday, out string[] pDayArr, out string[] pDay, out double[] pPlanetDegArr,
                                         out int[] pRashiArr, out double pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr)
        {
            var d = new Astronomy();
            // Building the DateTime rejects an invalid piday with ArgumentOutOfRangeException
            // before any global setting is touched.
            var dt = new DateTime(piday.Year, piday.Month, piday.Day);
            piday.Year = dt.Year;
            piday.Month = dt.Month;
            piday.Day = dt.Day;
            _ = string.Empty;
            _ = string.Empty;
            TmType PrevTOB = GlobalFunction.ActiveSet.TOB;
            double rsdr, nsdr;
            short istj = 0;
            double dal, rsdl, dnk;
            int val = 0;
            int val2 = 0;
            double iRC = 0.0;

            d.GregorianCalendar((int)piday.Year);
          

            // Sets both the array lengths and the number of days filled: 366 in a leap year,
            // otherwise 365.
            int doym = (DateTime.IsLeapYear(piday.Year) ? 366 : 365);
            int ldoym = doym;
            pDay = new string[ldoym];
            pDayArr = new string[ldoym];
            pPlanetDegArr = new double[ldoym];
            pRashiArr = new int[ldoym];
            Paksharr = new string[ldoym];
            thithiarr = new string[ldoym];
            Maharr = new string[ldoym];
            dtarr = new DateTime[ldoym];

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            PrevTOB.Hour = 12;
            PrevTOB.Minute = 0;
            PrevTOB.Second = 0;
            bool CurrCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            // pAyanDeg uses the start date at ActiveSet.TOB. A positive OptAyanamsaIndex selects
            // d.CalcCustomAyanamsa; otherwise the sum of d.CalcAyanamsa and d.CalcNutation is used.
            iRC = d.Days(piday, GlobalFunction.ActiveSet.TOB);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                pAyanDeg = d.CalcCustomAyanamsa(iRC, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = d.CalcAyanamsa(iRC) + d.CalcNutation(iRC);
            }
            var xbuf = new double[4];
            val2 = 0;
            for (; val2 < doym; val2++)
            {
                // Each day is sampled at the sunrise found from noon; nextSunRiseDay is the following
                // sunrise.
                iRC = d.Days(piday, PrevTOB);
                searchDay = d.SunRise(iRC);
                rsdr = searchDay;
                nextSunRiseDay = d.SunRise(searchDay + 1.5);
                nsdr = d.SunSet(searchDay);
                d.TimeNum(nsdr);
                d.TimeNum(rsdr);
                SunDeg = d.CalcDegreePanchang(1, searchDay);
                MonDeg = d.CalcDegreePanchang(2, searchDay);
                // The moon-minus-sun elongation, in 12-degree steps, gives a 0-based lunar-day
                // number istj, and curTithi is its place in the fortnight, 1 to 15. Example: a reduced
                // elongation of 200 degrees gives istj 16 and curTithi 2.
                istj = (short)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0));
                curTithi = (short)((istj % 15) + 1);
                // Elongations above 180 are made negative, so the search below moves back to the
                // previous conjunction when the moon leads by up to 180 degrees, and forward
                // otherwise.
                dal = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                if (dal > 180)
                {
                    dal = dal - 360d;
                }

                rsdl = searchDay;
                val = 1;
                // Iterative conjunction search. Each pass moves rsdl by the remaining separation
                // times 29.5/360 per degree, and the search stops below 0.0001 degree or after ten
                // passes. Example: a 60-degree separation moves rsdl back by 60 * 29.5 / 360 =
                // 4.92.
                for (; val <= 10; val++)
                {
                    rsdl -= dal * 29.5 / 360.0;
                    SunDeg = d.CalcDegreePanchang(1, rsdl);
                    MonDeg = d.CalcDegreePanchang(2, rsdl);
                    dal = MonDeg - SunDeg;
                    if (dal > 180)
                    {
                        dal = dal - 360;
                    }
                    else if (dal < -180)
                    {
                        dal = dal + 360;
                    }

                    if (Math.Abs(dal) < 0.0001)
                    {
                        break;
                    }
                }

                // dal now holds the sun's 30-degree sign number at the conjunction, and bdg is the
                // sun's degree within that sign.
                dal = Math.Floor(SunDeg / 30.0);
                adhikFlag = 0;
                double bdg;
                bdg = SunDeg - (dal * 30);
                // Past 27 degrees into a sign, the previous conjunction is also searched. The
                // first step, 360 * 29.5 / 360 = 29.5, goes back one month, and later passes
                // refine it. If the sun sits in the same sign at both conjunctions, adhikFlag becomes 1;
                // otherwise it stays 0.
                if (bdg > 27)
                {
                    dnk = 360d;
                    val = 1;
                    for (; val <= 10; val++)
                    {
                        rsdl -= dnk * 29.5 / 360.0;
                        SunDeg = d.CalcDegreePanchang(1, rsdl);
                        MonDeg = d.CalcDegreePanchang(2, rsdl);
                        dnk = MonDeg - SunDeg;
                        if (dnk > 180)
                        {
                            dnk = dnk - 360;
                        }
                        else if (dnk < -180)
                        {
                            dnk = dnk + 360;
                        }

                        if (Math.Abs(dnk) < 0.0001)
                        {
                            break;
                        }
                    }

                    dnk = Math.Floor(SunDeg / 30.0);
                    if (dal == dnk)
                    {
                        adhikFlag = 1;
                    }
                }

                // curPaksh is the fortnight, 0 for istj 0 to 14 and 1 for 15 to 29. chaitradiMah is the sign
                // after the conjunction sign, so 11 wraps to 0. Both are raised by 1 here and
                // lowered by 1 when written out, so the arrays hold the 0-based values.
                curPaksh = (short)Math.Floor(istj / 15.0);
                chaitradiMah = (short)((dal + 1) % 12);
                CallForSamvat(piday, out chaitradiSamvat);
                chaitradiMah++;
                curPaksh++;
                chaitradiSaka = chaitradiSamvat - 135;
                // Reset to the sunrise values, because the conjunction searches left SunDeg and
                // MonDeg at conjunction times.
                SunDeg = d.CalcDegreePanchang(1, searchDay);
                MonDeg = d.CalcDegreePanchang(2, searchDay);

                thithiarr[val2] = curTithi.ToString();
                Maharr[val2] = (chaitradiMah - 1).ToString();
                // The weekday and the d.zx degree below both use the day number at ActiveSet.TOB
                // rather than at sunrise.
                iRC = d.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekdayIndex = (short)(Astronomy.Modulo(iRC + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0));
                pDayArr[val2] = piday.Day.ToString();
                pDay[val2] = weekdayIndex.ToString();
                Paksharr[val2] = (curPaksh - 1).ToString();
                dtarr[val2] = dt.AddDays(val2);
                // With a positive ayanamsa index, the degree is shifted by d.CalcAyanamsa + d.CalcNutation - d.CalcCustomAyanamsa,
                // the difference between the two choices used for pAyanDeg.
                pPlanetDegArr[val2] = d.CalcDegreeWithSpeed(2, iRC, ref xbuf);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    pPlanetDegArr[val2] = pPlanetDegArr[val2] + d.CalcAyanamsa(iRC) + d.CalcNutation(iRC) - d.CalcCustomAyanamsa(iRC, GlobalFunction.OptAyanamsaIndex);
                }

                // The sign number is taken before the degree is reduced against 30, and the + 1.0
                // - 1.0 leaves the 0-based value unchanged. Example: 95 degrees gives sign 3.
                pRashiArr[val2] = (int)(Math.Floor(pPlanetDegArr[val2] / 30.0) + 1.0 - 1.0);
                pPlanetDegArr[val2] = Astronomy.Modulo(pPlanetDegArr[val2], 30.0);
                // piday moves through d.AddDaystoDate, while dtarr counts from dt, the checked start date,
                // by val2 days.
                piday = d.AddDaystoDate(piday, 1);
            }
            GlobalFunction.OptCalculationMode = CurrCalcMode;
        }
        /// <summary>
        /// Lists full and new moon times for piday's calendar year. pFullMoon and pNewMoon share
        /// one running key with pDayArr, which holds the date of each entry, and the return value
        /// is the number of entries. Targets alternate between 180 and 0 degrees, and any exception
        /// ends the run while keeping the entries found so far.
        /// </summary>
        public int CallFullMoonNewMoonReport(DtType piday, out Hashtable pNewMoon, out Hashtable pFullMoon,
                                             out Hashtable pDayArr)
        {
            var d = new Astronomy();
            _ = string.Empty;
            _ = string.Empty;
            int ipmonth;
            var piprevtob = default(TmType);
            pNewMoon = new Hashtable();
            pFullMoon = new Hashtable();
            pDayArr = new Hashtable();
            double rsdr, nsdr;
            short istj;
            double dal, dnk;
            double rsdl = 0d;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            piprevtob.Hour = 12;
            piprevtob.Minute = 0;
            piprevtob.Second = 0;
            bool iRanyct = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            GlobalFunction.ActiveSet.OptSunRise = false;
            int val = 0;
            // tmf2 fixes the starting year; the first phase dated after it ends the list.
            int tmf2 = piday.Year;
            try
            {
                d.GregorianCalendar(piday.Year);
                int iRan = 400;
                rsdl = d.Days(piday, piprevtob);
                searchDay = d.SunRise(rsdl);
                rsdr = searchDay;
                nextSunRiseDay = d.SunRise(searchDay + 1.5);
                nsdr = d.SunSet(searchDay);
                d.TimeNum(nsdr);
                d.TimeNum(rsdr);
                SunDeg = d.CalcDegreePanchang(1, searchDay);
                MonDeg = d.CalcDegreePanchang(2, searchDay);
                istj = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
                curPaksh = (short)Math.Floor(istj / 15.0);
                curPaksh++;
                tithiEndTime = searchDay;
                // Below lunar day 15, the first target is dnk 15, or 180 degrees, which is filed
                // under pFullMoon. Otherwise dnk is Modulo(30, 30), and a dnk of 0 is filed under
                // pNewMoon.
                if (istj < 15)
                {
                    istj = 14;
                }
                else
                {
                    istj = 29;
                }

                dnk = Astronomy.Modulo(istj + 1, 30.0);
                dal = CalculateTransit(tithiEndTime, dnk * 12.0, 3, 1);
                // tithiEndTime, the value stored for each phase, is derived by ToLocalHours from the crossing time
                // found for the current target.
                tithiEndTime = ToLocalHours(ref dal);
                searchDay = dal;
                int dr = 0;
                // At most 400 passes run, and the loop also ends as soon as piday's year passes
                // tmf2.
                for (ipmonth = 0; ipmonth < iRan; ipmonth++)
                {
                    if (piday.Year > tmf2)
                    {
                        break;
                    }

                    if (dr == 0)
                    {
                        nextSunRiseDay = d.SunRise(searchDay + 1.5);
                    }

                    // curPaksh selects the list for the current target. curTithi is fixed at 15, so only curPaksh
                    // decides which branch records the entry.
                    if (dnk == 0d)
                    {
                        curPaksh = 2;
                    }
                    else
                    {
                        curPaksh = 1;
                    }

                    curTithi = 15;
                    // A crossing before nextSunRiseDay is dated by the sunrise returned for its time through
                    // NumToDateType. A date in the following year ends the run before anything is
                    // added.
                    if (dal < nextSunRiseDay)
                    {
                        if (curPaksh == 1 && curTithi == 15)
                        {
                            piday.NumToDateType(d.SunRise(dal));
                            if (piday.Year > tmf2)
                            {
                                break;
                            }

                            pFullMoon.Add(val, tithiEndTime);
                            pDayArr.Add(val, piday);
                            val += 1;
                        }
                        else if (curPaksh == 2 && curTithi == 15)
                        {
                            piday.NumToDateType(d.SunRise(dal));
                            if (piday.Year > tmf2)
                            {
                                break;
                            }

                            pNewMoon.Add(val, tithiEndTime);
                            pDayArr.Add(val, piday);
                            val += 1;
                        }

                        // Move to the opposite phase: search from 12 after this crossing, with dnk
                        // raised by 15, so targets alternate. If that crossing also falls before
                        // nextSunRiseDay, dr 1 keeps the current nextSunRiseDay for the next pass.
                        searchDay = dal + 12;
                        dnk = Astronomy.Modulo(dnk + 15, 30.0);
                        dal = CalculateTransit(searchDay, dnk * 12.0, 3, 1);
                        tithiEndTime = ToLocalHours(ref dal);
                        searchDay = dal;
                        if (dal < nextSunRiseDay)
                        {
                            dr = 1;
                        }
                        else
                        {
                            dr = 0;
                        }
                    }
                    else
                    {
                        // No crossing before nextSunRiseDay: dr 0 makes the next pass recompute nextSunRiseDay from searchDay.
                        dr = 0;
                    }
                }
                // The restore sits inside the try, so OptCalculationMode goes back to its saved
                // value only when no exception was thrown.
                GlobalFunction.OptCalculationMode = iRanyct;
            }
            catch (Exception)
            {
            }
            // Keys 0 to val - 1 appear in pDayArr, and each key also appears in exactly one of
            // pNewMoon or pFullMoon.
            return val;

        }
    }
}
