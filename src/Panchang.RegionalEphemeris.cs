/*
 * Builds almanac report tables by driving an Astronomy instance together with several helpers of
 * this partial class. Each report method saves or overrides shared GlobalFunction settings such as
 * Lmt1, the calendar and calculation modes and the sunrise option. It then steps a DtType date
 * forward and fills Hashtables keyed by a 0-based row index, so all output tables of one call line
 * up row by row. The sunrise-based reports find each day's sunrise and next sunrise and read Sun
 * and Moon longitudes. They then call CalculateTransit from one boundary to the next until a
 * boundary falls after the next sunrise. Working values such as searchDay, nextSunRiseDay, tithiEndTime and weekdayIndex are class
 * members rather than locals, and every day processed overwrites them.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Stores the day numbers of successive NextRiseSet events for planet PlnNo, starting near
        /// piday and running through the end of piday's year. pdayNum and pRetroFlag share keys
        /// 0..n-1: each event's day number goes in pdayNum and r.zm[PlnNo] at that moment goes in
        /// pRetroFlag. The return value is n, the number of keys.
        /// </summary>
        public int CallPlanetCombustReportPrint(DtType piday, byte PlnNo, out Hashtable pdayNum, out Hashtable pRetroFlag)
        {
            pdayNum = new Hashtable();
            pRetroFlag = new Hashtable();
            Astronomy r = new Astronomy();
            // InitCombust runs on this fresh Astronomy instance before any search, and Lmt1 is set
            // on the shared global state. Lmt1 stays set after this method returns.
            r.InitCombust();
            GlobalFunction.Lmt1 = 10964.0;
            double piTob = r.Days(piday, GlobalFunction.ActiveSet.TOB);
            double save = 0.0;
            // When CalcCombustionAt returns 1, the start is moved back 25 days before FirstAproxDayNum refines
            // it. Any other result starts the search from piday's own day number.
            byte rc = r.CalcCombustionAt(piTob, PlnNo, ref save);
            double pOffset = 0.0;
            if (rc == 1) pOffset = 25;
            piTob = r.FirstAproxDayNum(piTob - pOffset, PlnNo);
            // A year later minus one day is always 31 December of piday's year, whatever piday's
            // month. d3 holds that day's number and d4 holds 1 January's.
            DateTime dtd = new DateTime(piday.Year, 1, 1);
            DateTime dtd1 = dtd.AddYears(1);
            dtd1 = dtd1.AddDays(-1);
            DtType padhyatha = default(DtType);
            padhyatha.Day = dtd1.Day; padhyatha.Month = dtd1.Month; padhyatha.Year = dtd1.Year;
            double d3 = r.Days(padhyatha, GlobalFunction.ActiveSet.TOB); // last day of year
            padhyatha.Day = dtd.Day; padhyatha.Month = dtd.Month; padhyatha.Year = dtd.Year;
            double d4 = r.Days(padhyatha, GlobalFunction.ActiveSet.TOB); // first day of year

            int i1 = 0;
            // The bound is tested only after an event has been added. The last stored event is
            // therefore the first one at or past d3, and it can lie after the year end.
            while (piTob < d3)
            {
                piTob = r.NextRiseSet(piTob, PlnNo);
                pdayNum.Add(i1, piTob);
                pRetroFlag.Add(i1, r.eveningPhase[PlnNo]);
                i1++;
                // If an event comes out more than 100 days before 1 January, piTob would stay
                // below d3 and the loop would not end. This exit stops it with the entries stored
                // so far.
                if (((piTob < d4) && (d4 - piTob > 100))) break;
            }
            return i1;

        }

        /// <summary>
        /// Lists the dates in piday's year when planet PlnNo enters a new sign and nakshatra, with
        /// the sign and nakshatra entered, as found by ListStepsWithStations. The entry dates are in MyDaysArr and
        /// the retro flags in RetroArr. pSign and pNak use the same 0-based keys. A return of 0
        /// means only key 0 is filled and it holds the sign the planet stays in.
        /// </summary>
        public int CallPlanetRasiEntryReport(DtType piday, byte PlnNo, Boolean RetroFlag, byte RasiNakFlag,
                                       out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {
            Astronomy r = new Astronomy();
            TmType tob = GlobalFunction.ActiveSet.TOB;
            // Lmt1 is kept 2000 below Lmt (12964 and 10964). Both stay set on GlobalFunction after
            // the method returns.
            GlobalFunction.Lmt = 12964.0;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            double plDays = r.Days(piday, tob);
            DateTime dtd = new DateTime(piday.Year, 1, 1);
            DateTime dtd1 = dtd.AddMonths(12);
            dtd1 = dtd1.AddDays(-1);
            DtType padhyatha = default(DtType);
            padhyatha.Day = dtd1.Day; padhyatha.Month = dtd1.Month; padhyatha.Year = dtd1.Year;
            // d3 is the day number of 31 December of piday's year, the limit handed to ListStepsWithStations.
            double d3 = r.Days(padhyatha, tob);
            int dayNum = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable MyResultArr = new Hashtable();
            // ListStepsWithStations overwrites all four tables and dayNum, so the initial dayNum of 12 is never
            // used.
            dayNum = ListStepsWithStations(PlnNo, d3, plDays, out MyDaysArr, out MyResultArr, out RetroArr, RetroFlag, RasiNakFlag);
            if ((dayNum == 0))
            {
                // Sign spans are 30° and nakshatra spans are 40/3°, which gives the factor 3/40.
                // For example, a longitude of 95.5 gives sign floor(3.18) = 3 and nakshatra
                // floor(7.16) = 7.
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(MyResultArr[0]) / 30));
                pNak[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(MyResultArr[0]) * 3 / 40));
            }
            // The first entry falls after the year end, so the planet stays in one sign all year.
            // The sign reported is therefore taken from the entry value, not from a date in this
            // year.
            if ((((dayNum > 0)) && (Convert.ToDouble(MyDaysArr[0]) > d3)))              //  previous year planet in this RasiNak
            {
                // For planets 8 and 9 the sign and nakshatra of the entry value are kept as they
                // are. For all others, one less is used, wrapped at 12 and at 27. For example, an
                // entry at 90° reports sign 2, and an entry at 0° wraps to sign 11.
                if (PlnNo == 8 || PlnNo == 9)
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(MyResultArr[0]) / 30), 12));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(MyResultArr[0]) * 3 / 40), 27));
                }
                else
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(MyResultArr[0]) / 30) - 1, 12));
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(MyResultArr[0]) * 3 / 40) - 1, 27));
                }
                // Returning 0 tells the caller to read only key 0, as in the no-entry case.
                dayNum = 0;
            }
            else
            {
                for (int i = 0; i < dayNum; i++)
                {
                    if (Convert.ToInt32(RetroArr[i]) == 0) // if it is a retro planet then
                        MyResultArr[i] = Astronomy.Modulo(Convert.ToDouble(MyResultArr[i]) - 0.0001, 360);   // its closer to prev sign, left edge
                    // Each entry's longitude is split into a 0-based sign and nakshatra with the
                    // same floor formulas as above.
                    pSign[i] = Convert.ToByte(Math.Floor(Convert.ToDouble(MyResultArr[i]) / 30));
                    pNak[i] = Convert.ToByte(Math.Floor(Convert.ToDouble(MyResultArr[i]) * 3 / 40));
                    MyResultArr[i] = Astronomy.Modulo((Convert.ToDouble(MyResultArr[i])), 30);
                }
            }
            return (dayNum);
        }

        /// <summary>
        /// Tabulates planetary longitudes for 76 rows 5 days apart, starting at piday, which covers
        /// 380 days. Each row also holds the paksha, tithi and month strings, the date and the
        /// weekday value. pPlanetDegArr and pRashiArr hold one 13-slot array per row, indexed by
        /// planet number 1..12. pAyanDeg is computed once, for the start date.
        /// </summary>
        public void CallEphemeriesReportPunjabi(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
                                        out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out double pAyanDeg, out String[] Paksharr, out String[] thithiarr, out String[] Maharr, out DateTime[] dtarr)
        {
            double[] SResult = new double[12];       // no value pf 0 an is filled it planet id start from 1
            Astronomy r = new Astronomy();
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            DateTime dtarg = new DateTime(piday.Year, piday.Month, piday.Day);
            Int32[] MyRashiArr = new Int32[12];
            double[] MyPlanetDeg = new double[12];
            String PakString = string.Empty; // use it at final stage
            String ThithiString = string.Empty;
            TmType tob;
            Int32 i, j;
            double d;
            r.GregorianCalendar(piday.Year);
            int daysInMonth = r.daysInMonth[piday.Month];
            int dayNum = 76;
            Paksharr = new String[76];
            thithiarr = new String[76];
            Maharr = new String[76];
            dtarr = new DateTime[76];
            // These globals affect the Astronomy and calendar calls below. OptCalculationMode is
            // restored at the end, while OptSunRise and Lmt1 stay as set here.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            tob.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            tob.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            tob.Second = GlobalFunction.ActiveSet.TOB.Second;
            Boolean tmpCalFlag = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            d = r.Days(piday, GlobalFunction.ActiveSet.TOB);
            // A positive OptAyanamsaIndex selects the CalcCustomAyanamsa ayanamsa. Otherwise CalcAyanamsa+CalcNutation is used, and
            // that same sum is treated below as the value the raw zx longitudes already carry.
            if ((GlobalFunction.OptAyanamsaIndex > 0))
            {
                pAyanDeg = r.CalcCustomAyanamsa(d, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = r.CalcAyanamsa(d) + r.CalcNutation(d);
            }
            double[] tempda = new double[4];
            int pak, th, nak, kara, mah, yog;
            // CallAfterCalanderChange reads OptCalanderMode, so mode 1 must be in place before the
            // loop. The old mode is put back after the loop.
            byte tmpTo2Loc = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 1;

            for (i = 0; i < dayNum; i++)
            {
                // piday is the row's date here, before the 5-day step at the end of the loop body.
                CallAfterCalanderChange(piday, out pak, out th, out nak, out kara, out mah, out yog);
                thithiarr[i] = th.ToString();
                Maharr[i] = mah.ToString();
                Paksharr[i] = pak.ToString();
                dtarr[i] = new DateTime(piday.Year, piday.Month, piday.Day);
                d = r.Days(piday, GlobalFunction.ActiveSet.TOB);
                // weekdayIndex is a class member. Each row's value is boxed into pDay, so later changes to
                // weekdayIndex do not alter stored rows.
                weekdayIndex = (short)(Astronomy.Modulo(d + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                pDayArr.Add(i, piday.Day);
                pDay.Add(i, weekdayIndex);
                // New arrays are made for every row, because the Hashtables store references and a
                // reused array would make all rows show the last row's data.
                SResult = new double[13];          // initialize array with null value
                MyRashiArr = new Int32[13];
                MyPlanetDeg = new double[13];
                for (j = 1; j < 13; j++)
                {
                    if ((j < 13))
                    {
                        // With OptRahu on, slot 8 takes zx(8) and slot 9 takes the point opposite
                        // it. With OptRahu off, both slots are derived from zx(9) in the same way.
                        if ((j == 8 || j == 9))
                        {
                            if ((GlobalFunction.OptRahu))
                            {
                                if ((j == 8))
                                {
                                    SResult[j] = r.CalcDegreeWithSpeed(8, d, ref tempda);
                                }
                                else
                                {
                                    // The opposite point lies 180° away and is wrapped at 360. For
                                    // example, 100 becomes -80, which wraps to 280.
                                    SResult[j] = Astronomy.Modulo(r.CalcDegreeWithSpeed(8, d, ref tempda) - 180, 360);
                                }
                            }
                            else if ((j == 8))
                            {
                                SResult[j] = r.CalcDegreeWithSpeed(9, d, ref tempda);
                            }
                            else
                            {
                                SResult[j] = Astronomy.Modulo(r.CalcDegreeWithSpeed(9, d, ref tempda) - 180, 360);
                            }
                        }
                        else
                        {
                            SResult[j] = r.CalcDegreeWithSpeed((byte)j, d, ref tempda);
                        }
                        if ((GlobalFunction.OptAyanamsaIndex > 0))
                        {
                            // Adding CalcAyanamsa+CalcNutation and then subtracting the chosen CalcCustomAyanamsa moves the
                            // longitude from the default ayanamsa to the selected one.
                            SResult[j] = SResult[j] + r.CalcAyanamsa(d) + r.CalcNutation(d) - r.CalcCustomAyanamsa(d, GlobalFunction.OptAyanamsaIndex); // from true to desired ayanmsa deg
                        }
                    }
                    // The +1 - 1 cancels out, so the sign stays 0-based: 95.5° gives 3.
                    // MyPlanetDeg keeps the degrees within that sign.
                    MyRashiArr[j] = (int)(Math.Floor(SResult[j] / 30) + 1 - 1);       // 0 based rashi value
                    MyPlanetDeg[j] = Astronomy.Modulo(SResult[j], 30);
                }

                pPlanetDegArr.Add(i, MyPlanetDeg);
                pRashiArr.Add(i, MyRashiArr);
                // AddDaystoDate moves the date forward by 5 days for the next row.
                piday = r.AddDaystoDate(piday, 5); // To increment date further step of 5
            }
            GlobalFunction.OptCalculationMode = tmpCalFlag;
            GlobalFunction.OptCalanderMode = tmpTo2Loc;
        }

        /// <summary>
        /// Returns the Sunday on or before 1 January of d's year. For example, if 1 January is a
        /// Wednesday, weekDay is 3 and the result is 29 December of the year before.
        /// </summary>
        private DateTime SundayBeforeNewYear(DateTime d)
        {
            DateTime dtf = new DateTime(d.Year, 1, 1);
            String weekname = dtf.DayOfWeek.ToString();
            var dayarr = new[] {"Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday"};
            var weekDay = 0;
            // The array is in DayOfWeek order starting at Sunday, so the index found equals the
            // number of days back to Sunday.
            for (var i = 0; i < dayarr.Length; i++)
            {
                if ((weekname == dayarr[i].ToString()))
                {
                    weekDay = i;
                    break;
                }
            }
            dtf = dtf.AddDays(-weekDay);
            return dtf;
        }

        /// <summary>
        /// Same as the 5-day ephemeris above, but with 12 rows one calendar month apart, calendar
        /// mode 2, and the ayanamsa stored for each row in pAyanDeg.
        /// </summary>
        public void CallEphemeriesReportBen(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
                                    out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out Hashtable pAyanDeg, out String[] Paksharr, out String[] thithiarr, out String[] Maharr, out DateTime[] dtarr)
        {
            double[] SResult = new double[12];       // no value pf 0 an is filled it planet id start from 1
            Astronomy r = new Astronomy();
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            pAyanDeg = new Hashtable();
            DateTime dtarg = new DateTime(piday.Year, piday.Month, piday.Day);
            Int32[] MyRashiArr = new Int32[12];
            double[] MyPlanetDeg = new double[12];
            String PakString = string.Empty; // use it at final stage
            String ThithiString = string.Empty;
            TmType tob;
            Int32 i, j;
            double d;
            r.GregorianCalendar(piday.Year);
            int daysInMonth = r.daysInMonth[piday.Month];
            int dayNum = 12;
            Paksharr = new String[12];
            thithiarr = new String[12];
            Maharr = new String[12];
            dtarr = new DateTime[12];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            tob.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            tob.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            tob.Second = GlobalFunction.ActiveSet.TOB.Second;
            Boolean tmpCalFlag = GlobalFunction.OptCalculationMode;
            Boolean tmpRahu = GlobalFunction.OptRahu;
            GlobalFunction.OptCalculationMode = true;
            d = r.Days(piday, GlobalFunction.ActiveSet.TOB);
            double[] tempda = new double[4];
            double aydeg = 0.0;
            int pak, th, nak, kara, mah, yog;
            byte tmpTo2Loc = GlobalFunction.OptCalanderMode;
            // Mode 2 is what CallAfterCalanderChange sees for every row. The saved mode is
            // restored after the loop.
            GlobalFunction.OptCalanderMode = 2;

            for (i = 0; i < dayNum; i++)
            {
                CallAfterCalanderChange(piday, out pak, out th, out nak, out kara, out mah, out yog);
                thithiarr[i] = th.ToString();
                Maharr[i] = mah.ToString();
                Paksharr[i] = pak.ToString();
                dtarr[i] = new DateTime(piday.Year, piday.Month, piday.Day);
                d = r.Days(piday, GlobalFunction.ActiveSet.TOB);
                // The ayanamsa is taken again for each row's day number, so pAyanDeg matches each
                // row's date.
                if ((GlobalFunction.OptAyanamsaIndex > 0))
                {
                    aydeg = r.CalcCustomAyanamsa(d, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    aydeg = r.CalcAyanamsa(d) + r.CalcNutation(d);
                }
                pAyanDeg.Add(i, aydeg);
                weekdayIndex = (short)(Astronomy.Modulo(d + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                pDayArr.Add(i, piday.Day);
                pDay.Add(i, weekdayIndex);
                SResult = new double[13];          // initialize array with null value
                MyRashiArr = new Int32[13];
                MyPlanetDeg = new double[13];

                for (j = 1; j < 13; j++)
                {
                    if ((j < 13))
                    {
                        // OptRahu is forced on or off just before the zx call, so the two slots do
                        // not depend on the user's setting.
                        if ((j == 8))
                        {
                            GlobalFunction.OptRahu = true;
                            SResult[j] = r.CalcDegreeWithSpeed(8, d, ref tempda);
                        }
                        if ((j == 9))
                        {
                            GlobalFunction.OptRahu = false;
                            SResult[j] = r.CalcDegreeWithSpeed(9, d, ref tempda);
                        }
                        else
                        {
                            SResult[j] = r.CalcDegreeWithSpeed((byte)j, d, ref tempda);
                        }
                        if ((GlobalFunction.OptAyanamsaIndex > 0))
                        {
                            SResult[j] = SResult[j] + r.CalcAyanamsa(d) + r.CalcNutation(d) - r.CalcCustomAyanamsa(d, GlobalFunction.OptAyanamsaIndex);  // from true to desired ayanmsa deg
                        }
                    }
                    MyRashiArr[j] = (int)(Math.Floor(SResult[j] / 30) + 1 - 1);       // 0 based rashi value
                    MyPlanetDeg[j] = Astronomy.Modulo(SResult[j], 30);
                }
                // OptRahu was changed inside the planet loop, so the saved value is put back after
                // every row.
                GlobalFunction.OptRahu = tmpRahu; // restore back to orginal
                pPlanetDegArr.Add(i, MyPlanetDeg);
                pRashiArr.Add(i, MyRashiArr);
                // Each row is the start date plus i + 1 months; a day past the month's end falls on its last day.
                DateTime nextMonth = dtarr[0].AddMonths(i + 1);
                piday = new DtType { Day = nextMonth.Day, Month = nextMonth.Month, Year = nextMonth.Year };
            }
            GlobalFunction.OptCalculationMode = tmpCalFlag;
            GlobalFunction.OptCalanderMode = tmpTo2Loc;
        }

        /// <summary>
        /// Builds one row per day, starting from the Sunday on or before 1 January of piday's year
        /// and running into the next year. Each row holds the date, the tithi, paksha, month and
        /// adhik value at sunrise, and the Moon's 0-based sign and degree within the sign at
        /// ActiveSet.TOB. The return value is the number of rows; all tables share keys
        /// 0..rowCount-1.
        /// </summary>
        public int CallEphemeriesMoonDegree(DtType piday, out Hashtable pDayArr, out Hashtable pPlanetDegArr,
                                            out Hashtable pRashiArr, out Hashtable Paksharr, out Hashtable tithiarr, out Hashtable Maharr, out Hashtable pAdhik)
        {
            Astronomy astronomy = new Astronomy();
            int tempYear = piday.Year;
            DateTime MynewDate = new DateTime(piday.Year, piday.Month, piday.Day);
            // The start is moved back to that Sunday, so the rows begin on a week boundary.
            // tempYear keeps the original year for the stop test.
            MynewDate = SundayBeforeNewYear(MynewDate);
            piday.Year = MynewDate.Year;
            piday.Month = MynewDate.Month;
            piday.Day = MynewDate.Day;
            String PakString = string.Empty;
            String ThithiString = string.Empty;
            TmType tob;
            double q = 0.0, q1 = 0.0;
            double sunDeg = 0.0;
            double monDeg = 0.0;
            Int16 tit = 0;
            double du = 0.0;
            double vara = 0.0;
            int pl;
            double pDf;
            double RiseTime;
            double lTob;
            astronomy.GregorianCalendar(piday.Year); // get days in month
            // 400 is only an upper bound on the loop; the usual exit is the weekday test below.
            int dayNum = 400;
            int totalrowprocess = dayNum;
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            Paksharr = new Hashtable();
            tithiarr = new Hashtable();
            Maharr = new Hashtable();
            pAdhik = new Hashtable();
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            // Day numbers for the sunrise search are taken at 12:00.
            tob.Hour = 12; // as per new logic solar noon to solar noon
            tob.Minute = 0;
            tob.Second = 0;
            Boolean tmpCalFlag = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            byte tmpTo2Loc1 = GlobalFunction.OptCalanderMode;
            // Calendar mode 6 is set for the helpers used below and restored before return.
            GlobalFunction.OptCalanderMode = 6;
            double[] tempda = new double[4];
            Int32[] MyRashiArr = new Int32[4];
            double[] MyPlanetDeg = new double[12];
            Int32 rowCount = 0;
            Int16 PrevPaksh = 0;
            for (pl = 0; pl < dayNum; pl++)
            {
                // weekdayIndex still holds the weekday value set for the previous row. The loop therefore
                // stops on the first day past tempYear whose previous row had weekdayIndex 6, and adds no
                // row for that day.
                if (piday.Year > tempYear && weekdayIndex == 6) // break at sat of next year, not coz of max limit
                {
                    break;
                }
                lTob = astronomy.Days(piday, tob);
                // searchDay is the sunrise found from noon. nextSunRiseDay is the next sunrise, found 1.5 days
                // later, and it bounds the transit search.
                searchDay = astronomy.SunRise(lTob);
                RiseTime = searchDay;
                nextSunRiseDay = astronomy.SunRise(searchDay + 1.5);
                pDf = astronomy.SunSet(searchDay);
                astronomy.TimeNum(pDf);
                astronomy.TimeNum(RiseTime);
                SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
                MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
                // Each tithi spans 12° of Moon-minus-Sun elongation. For example, 100° gives tit
                // 8, stored tithi 8 % 15 + 1 = 9, and paksha floor(8/15) + 1 = 1.
                tit = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                curTithi = (short)(tit % 15 + 1);
                // CalcAdhikFlag sets q, from which the month is derived as ((q + 1) % 12) + 1; the month and
                // paksha are stored 0-based.
                adhikFlag = CalcAdhikFlag(ref q, MonDeg, SunDeg, searchDay);
                curPaksh = (short)(Math.Floor(tit / 15.0));
                chaitradiMah = (short)((q + 1) % 12);
                chaitradiMah = (short)(chaitradiMah + 1);
                curPaksh = (short)(curPaksh + 1);
                chaitradiSaka = chaitradiSamvat - 135;
                weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                calendarTithi = CalcSolarDay(lTob);
                Paksharr.Add(rowCount, curPaksh - 1);
                Maharr.Add(rowCount, chaitradiMah - 1);
                pAdhik.Add(rowCount, adhikFlag);
                tithiarr.Add(rowCount, curTithi);
                pDayArr.Add(rowCount, piday);
                tithiEndTime = searchDay;
                vara = Astronomy.Modulo(tit + 1, 30);
                // vara * 12 is the elongation at which the current tithi ends. In the example, tit
                // 8 gives vara 9, so the tithi ends at 108°.
                q = CalculateTransit(tithiEndTime, vara * 12, 3, 1);
                tithiEndTime = ToLocalHours(ref q);
                PrevPaksh = curPaksh;
                // Each further tithi that ends before the next sunrise is stepped through here.
                // When the paksha changes, adhikFlag is recomputed at that ending.
                while (q < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref tithiEndTime);
                    searchDay = q;
                    q1 = vara;
                    vara = Astronomy.Modulo(vara + 1, 30);
                    q = CalculateTransit(searchDay, vara * 12, 3, 1);
                    tithiEndTime = ToLocalHours(ref q);
                    if (!(q < nextSunRiseDay))
                    {
                        break;
                    }
                    curTithi = (short)(q1 % 15 + 1);
                    curPaksh = (short)Math.Floor(q1 / 15);
                    curPaksh = (short)(curPaksh + 1);
                    if (curPaksh != PrevPaksh)
                    {
                        sunDeg = astronomy.CalcDegreePanchang(1, q);
                        monDeg = astronomy.CalcDegreePanchang(2, q);
                        adhikFlag = CalcAdhikFlag(ref du, monDeg, sunDeg, nextSunRiseDay);
                    }
                    PrevPaksh = curPaksh;
                }

                // The Moon's position is taken at ActiveSet.TOB rather than at sunrise, and the
                // weekday value weekdayIndex is set from that time.
                lTob = astronomy.Days(piday, GlobalFunction.ActiveSet.TOB);
                weekdayIndex = (short)Astronomy.Modulo(lTob + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                q1 = astronomy.CalcDegreeWithSpeed(2, lTob, ref tempda);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    q1 = q1 + astronomy.CalcAyanamsa(lTob) + astronomy.CalcNutation(lTob) - astronomy.CalcCustomAyanamsa(lTob, GlobalFunction.OptAyanamsaIndex); // from true to desired ayanmsa deg
                }
                MyRashiArr[1] = (int)(Math.Floor(q1 / 30) + 1 - 1);       // 0 based rashi value
                MyPlanetDeg[1] = Astronomy.Modulo(q1, 30);
                pRashiArr.Add(rowCount, MyRashiArr[1]);
                pPlanetDegArr.Add(rowCount, MyPlanetDeg[1]);
                // Moves on one day; rowCount equals the number of rows added.
                piday = astronomy.AddDaystoDate(piday, 1); // To increment date further step of single day
                rowCount = rowCount + 1;
            }
            GlobalFunction.OptCalanderMode = tmpTo2Loc1;
            GlobalFunction.OptCalculationMode = tmpCalFlag;
            return rowCount;
        }

        /// <summary>
        /// Builds a panchang table from piday to the end of its month. Each day starts a group of
        /// rows. The first row holds the values at sunrise. Another row is added whenever a second
        /// tithi, nakshatra or yoga ends before the next sunrise. The ending time tables hold 0
        /// where nothing ends before that sunrise. The return value is the next free row index,
        /// which equals the number of rows.
        /// </summary>
        public Int32 CallPanchang4Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
                                        out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding,
                                        out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga,
                                        out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding,
                                        out Hashtable pChMah, out Hashtable pAdhik, out Hashtable pKMah,
                                        out Hashtable pKAdhik)
        {
            Astronomy astronomy = new Astronomy();
            String PakString = string.Empty;
            String ThithiString = string.Empty;
            TmType tob;
            double q = 0.0, q1;
            double sunDeg, monDeg, du = 0.0, vara;
            double tithi;
            Int16 tit;
            Int16 kan;
            Int16 yog = 0;
            int day;
            double pDf;
            double RiseTime;
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pPaksh = new Hashtable();
            pTithi = new Hashtable();
            pTithiEnding = new Hashtable();
            pNakshatra = new Hashtable();
            pNEnding = new Hashtable();
            pYoga = new Hashtable();
            pYEnding = new Hashtable();
            pKaran = new Hashtable();
            pKEnding = new Hashtable();
            pChMah = new Hashtable();
            pAdhik = new Hashtable();
            pKMah = new Hashtable();
            pKAdhik = new Hashtable();
            double dt = 0.0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            tob.Hour = 12;
            tob.Minute = 0;
            tob.Second = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            Int32 rowCount = 0;
            Int32 tmprowCount = 0;
            Int32 parentPos = 0;
            try
            {
                astronomy.GregorianCalendar(piday.Year);
                int daysInMonth = astronomy.daysInMonth[piday.Month];
                // Covers the days left in the month, counting piday. For example, starting on the
                // 20th of a 31-day month gives 12 days.
                int dayNum = daysInMonth - piday.Day + 1;
                Int16 PrevPaksh = 0;
                Int16 PrevTithi = 0;
                Int16 PrevChMah = 0;
                for (day = 0; day < dayNum; day++)
                {
                    dt = Convert.ToDouble(astronomy.Days(piday, tob));
                    // The sunrise is searched from noon of the day, and nextSunRiseDay is the sunrise after
                    // it. Every ending is tested against nextSunRiseDay, so events up to the next sunrise
                    // belong to this day.
                    searchDay = astronomy.SunRise(dt); // noon Sunrise
                    RiseTime = searchDay;
                    nextSunRiseDay = astronomy.SunRise(searchDay + 1.5); // next day sunrise
                    pDf = astronomy.SunSet(searchDay);
                    astronomy.TimeNum(pDf);
                    astronomy.TimeNum(RiseTime);
                    SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
                    MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
                    tit = (Int16)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                    // The nakshatra comes from the Moon alone and the yoga from Moon+Sun, both in
                    // 40/3° spans. The karana span is 6° of elongation, which gives 60 karanas per
                    // lunar month.
                    int x1new = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);
                    int x2new = (int)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3 / 40);
                    kan = (Int16)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);
                    curTithi = (Int16)(tit % 15 + 1);
                    // This gives a 1-based nakshatra, with the wrapped value 0 shown as 27.
                    curNakshatra = (Int16)(Astronomy.Modulo(x1new + 1, 27)); // Nak diff
                    if (curNakshatra == 0) curNakshatra = 27;
                    curYoga = (Int16)(x2new + 1);
                    moonRasiNo = (Int16)(Math.Floor(MonDeg / 30) + 1); // uday rashi
                    // The 60 karana positions map to 11 names. For example, 0 maps to 10, 58 maps
                    // to 58 - 50 = 8, and 16 maps to (16 - 1) % 7 = 1. curKaran stores the result plus
                    // 1.
                    if (kan == 0)
                        kan = 10;
                    else if (kan > 56) kan -= 50;
                    else
                        kan = (Int16)((kan - 1) % 7);
                    curKaran = (Int16)(kan + 1);  // first ending karan
                    kan = (Int16)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);
                    // The next karana position is mapped in the same way, wrapping 59 back to 0.
                    kan = (Int16)((kan + 1) % 60);
                    if (kan == 0)
                        kan = 10;
                    else if (kan > 56)
                        kan -= 50;
                    else
                        kan = (Int16)((kan - 1) % 7);
                    secondKaran = (Int16)(kan + 1); // uday karan // 0 based array problem
                    // kan is reset to the raw sunrise position, because the karana ending search
                    // below starts from it.
                    kan = (Int16)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);
                    adhikFlag = CalcAdhikFlag(ref q, MonDeg, SunDeg, searchDay); // chn mah

                    curPaksh = (Int16)(Math.Floor((tit / 15.0))); // pak
                    chaitradiMah = (Int16)((q + 1) % 12); // chan mhn      
                    chaitradiMah = (Int16)(chaitradiMah + 1); // 1 based cho mah
                    curPaksh = (Int16)(curPaksh + 1);
                    chaitradiSaka = chaitradiSamvat - 135;
                    q = 0.0;
                    SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
                    MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
                    // CalcAdhikFlagAlt sets q, and k5 = ((q + 1) % 12) + 1 is the second month series. That
                    // month goes into pKMah and CalcAdhikFlagAlt's result goes into pKAdhik, both 0-based where
                    // shown.
                    yog = CalcAdhikFlagAlt(ref q, MonDeg, SunDeg, searchDay);
                    Int16 k5 = (Int16)((q + 1) % 12);
                    k5 = (Int16)(k5 + 1); // 1 based sun mahana
                    SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
                    MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
                    weekdayIndex = (Int16)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
                    pChMah.Add(rowCount, chaitradiMah - 1);
                    pAdhik.Add(rowCount, adhikFlag);
                    pTithi.Add(rowCount, curTithi);
                    pDayArr.Add(rowCount, piday.Day);
                    pDay.Add(rowCount, weekdayIndex);
                    pKMah.Add(rowCount, k5 - 1);
                    pKAdhik.Add(rowCount, yog);
                    // tithiEndTime, nakshatraEndTime, yogaEndTime and karanEndTime are the separate search starts for tithi, nakshatra,
                    // yoga and karana. They all begin at sunrise.
                    tithiEndTime = searchDay; // for looping only
                    nakshatraEndTime = searchDay;
                    yogaEndTime = searchDay; // first yoga ending
                    karanEndTime = searchDay; // first karan ending
                    moonRasiEndTime = searchDay - 0.00001; // first tithi ending body

                    Astronomy.Modulo(astronomy.CalcDegreePanchang(1, dt) + GlobalFunction.ActiveSet.Dayan, 360);
                    vara = Astronomy.Modulo(tit + 1, 30);
                    q = CalculateTransit(tithiEndTime, vara * 12, 3, 1); // SunMoon
                    tithiEndTime = ToLocalHours(ref q);
                    pPaksh.Add(rowCount, curPaksh - 1);
                    PrevPaksh = curPaksh; // this is for first one
                    PrevTithi = (Int16)(chaitradiMah - 1);
                    PrevChMah = (Int16)(k5 - 1);
                    // parentPos is this day's first row. Each element's loop restarts from it, so
                    // the nakshatra, yoga and karana rows line up with the tithi rows.
                    parentPos = rowCount;
                    // The first pass stores the current tithi's ending in the current row. A new
                    // row is opened only if the tithi after that also ends before the next
                    // sunrise.
                    while (q < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref tithiEndTime);
                        pTithiEnding.Add(rowCount, tithiEndTime); // current tithi ending

                        searchDay = q;
                        q1 = vara;
                        vara = Astronomy.Modulo(vara + 1, 30); // next tithi
                        q = CalculateTransit(searchDay, vara * 12, 3, 1);
                        tithiEndTime = ToLocalHours(ref q); // next to next tithi ending
                        if (!(q < nextSunRiseDay))
                        {
                            break;
                        }
                        // tmprowCount tracks the highest row index reached, which decides where the
                        // next day begins. pDayArr is keyed only once per row, whichever loop
                        // reaches that row first.
                        tmprowCount = Math.Max(tmprowCount, rowCount + 1);
                        rowCount = rowCount + 1;
                        if (!(pDayArr.ContainsKey(rowCount)))
                        {
                            pDayArr.Add(rowCount, piday.Day);
                            pDay.Add(rowCount, weekdayIndex);
                        }
                        // q1 is the boundary just passed, so the new tithi is q1 % 15 + 1. For
                        // example, q1 = 9 gives tithi 10 in paksha 1.
                        tithi = (Int16)(q1 % 15 + 1);
                        curPaksh = (Int16)Math.Floor(q1 / 15);
                        curPaksh = (Int16)(curPaksh + 1);
                        pTithi.Add(rowCount, tithi);
                        pPaksh.Add(rowCount, curPaksh - 1);
                        // While the paksha is unchanged, both month series keep the sunrise
                        // months. When a change falls within the day, one series moves to the next
                        // month (chaitradiMah % 12 or k5 % 12, where 12 wraps to 0). Entering paksha 1
                        // advances pKMah, and entering paksha 2 advances pChMah.
                        if (PrevPaksh == curPaksh)
                        {
                            PrevTithi = (Int16)(chaitradiMah - 1);
                            PrevChMah = (Int16)(k5 - 1);
                        }
                        else
                        {
                            if ((curPaksh == 1))
                            {
                                PrevTithi = (Int16)(chaitradiMah - 1);
                                PrevChMah = (Int16)(k5 % 12);
                            }
                            else
                            {
                                PrevTithi = (Int16)(chaitradiMah % 12);
                                PrevChMah = (Int16)(k5 - 1);
                            }
                            sunDeg = astronomy.CalcDegreePanchang(1, q);
                            monDeg = astronomy.CalcDegreePanchang(2, q);
                            adhikFlag = CalcAdhikFlag(ref du, monDeg, sunDeg, nextSunRiseDay);
                            du = 0;
                            sunDeg = astronomy.CalcDegreePanchang(1, q);
                            monDeg = astronomy.CalcDegreePanchang(2, q);
                            yog = CalcAdhikFlag(ref du, monDeg, sunDeg, nextSunRiseDay);
                        }
                        pChMah.Add(rowCount, PrevTithi);
                        pAdhik.Add(rowCount, adhikFlag);
                        pKMah.Add(rowCount, PrevChMah);
                        pKAdhik.Add(rowCount, yog);
                        PrevPaksh = curPaksh;
                    }
                    // A row without an ending in this table gets 0, so every row index has a key.
                    if (!(pTithiEnding.ContainsKey(rowCount)))
                    {
                        pTithiEnding.Add(rowCount, 0);
                    }

                    // first nakshatra ending
                    rowCount = parentPos;
                    pNakshatra.Add(rowCount, curNakshatra - 1);
                    // The current nakshatra ends at vara * 40/3 degrees. For example, Moon 95.5°
                    // gives x1new 7 and an end at 106.67°, after which curNakshatra becomes 9.
                    vara = Astronomy.Modulo(x1new + 1, 27);
                    q = CalculateTransit(nakshatraEndTime, vara * 40 / 3, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref q);
                    while (q < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref nakshatraEndTime);
                        pNEnding.Add(rowCount, nakshatraEndTime); // current Nak ending
                        searchDay = q;
                        vara = Astronomy.Modulo(vara + 1, 27); // next Nak
                        curNakshatra = (Int16)vara;
                        if (curNakshatra == 0) curNakshatra = 27;
                        q = CalculateTransit(searchDay, vara * 40 / 3, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref q);

                        if (!(q < nextSunRiseDay))
                        {
                            break;
                        }

                        tmprowCount = Math.Max(tmprowCount, rowCount + 1);
                        rowCount = rowCount + 1;
                        if (!(pDayArr.ContainsKey(rowCount)))
                        {
                            pDayArr.Add(rowCount, piday.Day);
                            pDay.Add(rowCount, weekdayIndex);
                        }
                        pNakshatra.Add(rowCount, curNakshatra - 1);
                    }
                    if (!(pNEnding.ContainsKey(rowCount)))
                    {
                        pNEnding.Add(rowCount, 0);
                    }

                    // first yoga ending
                    rowCount = parentPos;
                    // The yoga search uses mode 4 with the Moon+Sun span. curYoga is taken from vara,
                    // so the stored yoga index matches the boundary being searched.
                    vara = Astronomy.Modulo(x2new + 1, 27);
                    q = CalculateTransit(yogaEndTime, vara * 40 / 3, 4, 1); // sun and moon, RM
                    yogaEndTime = ToLocalHours(ref q);
                    curYoga = (Int16)vara;
                    if (curYoga == 0)
                        curYoga = 27;
                    pYoga.Add(rowCount, curYoga - 1);
                    while (q < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref yogaEndTime);
                        pYEnding.Add(rowCount, yogaEndTime); // current yoga ending
                        searchDay = q;
                        vara = Astronomy.Modulo(vara + 1, 27); // next yoga
                        q = CalculateTransit(searchDay, vara * 40 / 3, 4, 1);
                        yogaEndTime = ToLocalHours(ref q);
                        if (!(q < nextSunRiseDay))
                        {
                            break;
                        }
                        tmprowCount = Math.Max(tmprowCount, rowCount + 1);
                        rowCount = rowCount + 1;
                        if (!(pDayArr.ContainsKey(rowCount)))
                        {
                            pDayArr.Add(rowCount, piday.Day);
                            pDay.Add(rowCount, weekdayIndex);
                        }
                        curYoga = (Int16)(vara);
                        if (curYoga == 0)
                            curYoga = 27;
                        pYoga.Add(rowCount, curYoga - 1);
                    }
                    if (!(pYEnding.ContainsKey(rowCount)))
                    {
                        pYEnding.Add(rowCount, 0);
                    }

                    // first karan ending
                    rowCount = parentPos;
                    // Only the first karana ending is searched, at vara * 6 degrees, and it is
                    // stored in the day's first row. No extra karana rows are added.
                    vara = Astronomy.Modulo(kan + 1, 60);
                    q = CalculateTransit(karanEndTime, vara * 6, 3, 1);
                    karanEndTime = ToLocalHours(ref q);
                    pKaran.Add(rowCount, curKaran - 1);
                    if (q < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        if (!(pKEnding.Contains(rowCount)))
                        {
                            pKEnding.Add(rowCount, karanEndTime);
                        }
                        else
                        {
                            pKEnding[rowCount] = karanEndTime;
                        }
                    }
                    else
                    {
                        pKEnding.Add(rowCount, 0);
                    }
                    piday = astronomy.AddDaystoDate(piday, 1);
                    // The next day begins after the highest row index reached in the loops above.
                    if ((rowCount > tmprowCount))
                        rowCount = rowCount;
                    else
                        rowCount = tmprowCount;
                    rowCount = rowCount + 1;
                }
            }
            catch (Exception ex)
            {
            }
            // If an exception is thrown, the loop stops and the rows filled so far are returned
            // with their count.
            return rowCount;
        }
    }
}
