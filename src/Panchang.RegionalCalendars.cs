/*
 * Builds calendar tables for a range of dates by driving an Astronomy instance day by day. The
 * tables cover ascendant sign end times, moon and planet longitudes split into sign and degree,
 * sunrise and sunset, and tithi, month and era numbers for several regional calendars. Each report
 * method writes its per-day results into Hashtables or arrays keyed by a zero-based sample index.
 * The methods share state through GlobalFunction: ActiveSet, OptCalculationMode, OptCalanderMode
 * and OptRahu are switched for the length of a run, and some of them are put back at the end. They
 * also share Panchang fields such as calendarTithi, calendarMah and weekdayIndex, which every
 * calculation overwrites. Regional dates come from CallAfterCalanderChange, which installs a fixed
 * city setting for the chosen calendar mode, runs the month calculation and then reinstates the
 * saved setting.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Fills three tables for every day from piday to the last day of its month: the date text,
        /// the weekday index, and an array of twelve ascendant sign end times. All three are keyed
        /// 0..dayCount-1. pAyanDeg and pAyanIndex are computed once, for the starting date only.
        /// </summary>
        public void CallAscEnding1Report(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pRashiArr, out double pAyanDeg, out ushort pAyanIndex)
        {
            Astronomy astro = new Astronomy();
            pDay = new System.Collections.Hashtable();
            pDayArr = new System.Collections.Hashtable();
            pRashiArr = new System.Collections.Hashtable();
            double[] rashiValues = new double[12];
            int dayIndex = 0;
            double days = 0;
            astro.GregorianCalendar(piday.Year);
            int monthDays = astro.daysInMonth[piday.Month];
            // Counts the days remaining in the month, including the start day; for example, a
            // 31-day month started on the 20th gives 31 - 20 + 1 = 12 iterations.
            int dayCount = monthDays - piday.Day + 1;
            // OptSunRise and Lmt1 stay changed after the method returns; only OptCalculationMode
            // is saved and written back.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            this.bakTOB.Hour = 12;
            this.bakTOB.Minute = 0;
            this.bakTOB.Second = 0;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            // The previous OptCalculationMode is saved first and restored after the loop, so
            // callers see their own mode again once the report completes.
            GlobalFunction.OptCalculationMode = true;
            days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
            // pAyanIndex is looked up from the ayanamsa name, independently of the
            // OptAyanamsaIndex value that selects the formula on the next line.
            pAyanIndex = astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            // A positive OptAyanamsaIndex selects the custom ayanamsa; otherwise the standard
            // ayanamsa plus nutation is used.
            if (GlobalFunction.OptAyanamsaIndex > 0) pAyanDeg = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
            else pAyanDeg = astro.CalcAyanamsa(days) + astro.CalcNutation(days);

            for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
            {
                // The day count is recomputed from the advanced piday on each pass, always at the
                // same ActiveSet.TOB time.
                days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                // Gives a weekday index from 0 to 6: the day count is shifted by dZone/360 and by
                // one before taking modulo 7, then truncated to short.
                this.weekdayIndex = (short)Astronomy.Modulo((days + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                // Keys are the int loop index, so Hashtable.Add never meets a duplicate key within
                // one call.
                pDayArr.Add(dayIndex, piday.DateToStr());
                pDay.Add(dayIndex, this.weekdayIndex);
                // A fresh array is needed each day because pRashiArr stores the array reference;
                // reusing one array would make every entry show the last day's values.
                rashiValues = null;
                rashiValues = new double[12];
                for (int rashi = 0; rashi < 12; rashi++)
                {
                    // Signs are passed 1-based (1..12) while the array is 0-based, so
                    // rashiValues[0] holds the end time for sign 1.
                    rashiValues[rashi] = astro.AscendantSignEndTime(piday, (ushort)(rashi + 1));
                }
                pRashiArr.Add(dayIndex, rashiValues);
                // piday is replaced with the following date, so the next iteration's day count and
                // date text refer to the next day.
                piday = astro.AddDaystoDate(piday, 1);
            }
            GlobalFunction.OptCalculationMode = savedCalcMode;
        }

        /// <summary>
        /// Single-date variant of the report above. It returns only the twelve ascendant sign end
        /// times for piday, changes the same global settings as a side effect, and restores only
        /// OptCalculationMode.
        /// </summary>
        public void CallAscEnding1ReportForCity(DtType piday, out double[] pAscDeg)
        {
            Astronomy astro = new Astronomy();
            pAscDeg = new double[12];
            double days = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            this.bakTOB.Hour = 12;
            this.bakTOB.Minute = 0;
            this.bakTOB.Second = 0;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
            // weekdayIndex is not returned; callers that read the field afterwards get the weekday
            // of piday.
            this.weekdayIndex = (short)Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
            for (int rashi = 0; rashi < 12; rashi++)
            {
                pAscDeg[rashi] = astro.AscendantSignEndTime(piday, (ushort)(rashi + 1));
            }
            GlobalFunction.OptCalculationMode = savedCalcMode;
        }

        // Compute moon degree, rashi, tithi and mah for each day
        public int CallEphemeriesNationalCalendarMoonDegree(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out System.Collections.Hashtable tithiarr, out System.Collections.Hashtable Maharr)
        {
            double[] moonData = new double[4];

            Astronomy astro = new Astronomy();
            int startYear = piday.Year;

            System.DateTime startDate = new DateTime(piday.Year, piday.Month, piday.Day);
            // The run begins on the date returned by SundayBeforeNewYear, not on piday itself.
            // startYear keeps the year that was passed in, so the stop test below can tell when a
            // later year has been reached.
            startDate = SundayBeforeNewYear(startDate);
            piday.Year = startDate.Year;
            piday.Month = startDate.Month;
            piday.Day = startDate.Day;

            TmType noon = new TmType();

            double sunrise, sunset;
            short tithiIndex = 0;
            double transit = 0;
            double previousTithi = 0;
            double days = 0;
            double tithi = 0;
            astro.GregorianCalendar(piday.Year);
            // Caps the number of iterations; the loop can also end earlier through the break on
            // the year and weekday test.
            int maxDays = 400;
            int dayIndex = 0;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            noon.Hour = 12;
            noon.Minute = 0;
            noon.Second = 0;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            // Calendar mode 6 stays set for the whole run, and the previous mode is restored after
            // the loop. CalcNationalCalendarDate does not read this mode.
            GlobalFunction.OptCalanderMode = 6;
            pDayArr = new System.Collections.Hashtable();
            pPlanetDegArr = new System.Collections.Hashtable();
            pRashiArr = new System.Collections.Hashtable();
            tithiarr = new System.Collections.Hashtable();
            Maharr = new System.Collections.Hashtable();
            int nUtil = 0;
            // Each iteration records one day under dayIndex and then advances piday by one day, so
            // nUtil ends equal to the number of days recorded.
            for (dayIndex = 0; dayIndex < maxDays; dayIndex++)
            {
                // At this point weekdayIndex still holds the value computed near the end of the
                // previous iteration, for the previous date. The run therefore stops at the first
                // date in a year after startYear whose preceding day had weekday index 6. On the
                // first pass the field holds whatever it held before the call.
                if (piday.Year > startYear && this.weekdayIndex == 6)
                    break;
                days = astro.Days(piday, noon);
                this.searchDay = astro.SunRise(days);
                sunrise = this.searchDay;
                // The next sunrise is searched from 1.5 days after this day's sunrise; it becomes
                // the upper bound for the tithi walk below.
                this.nextSunRiseDay = astro.SunRise(this.searchDay + 1.5);
                sunset = astro.SunSet(this.searchDay);
                astro.TimeNum(sunset);
                astro.TimeNum(sunrise);
                // The moon-minus-sun difference, read from the MonDeg and SunDeg fields, is cut
                // into 12-degree steps, giving an index from 0 to 29. For example, a difference of
                // 100 degrees gives floor(100/12) = 8.
                tithiIndex = (short)(Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360) / 12));
                this.weekdayIndex = (short)Astronomy.Modulo((this.searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);

                // Sets calendarTithi and calendarMah for piday; both are read near the end of this
                // iteration when the tables are filled.
                this.CalcNationalCalendarDate(piday);

                pDayArr.Add(dayIndex, piday);
                tithiEndTime = this.searchDay;
                // The target is the next 12-degree boundary after the current index, with 29
                // wrapping to 0. Index 8 gives tithi 9 and a target of 108 degrees; index 29 gives
                // a target of 0 degrees.
                tithi = Astronomy.Modulo(tithiIndex + 1, 30);
                transit = this.CalculateTransit(tithiEndTime, tithi * 12, 3, 1);
                tithiEndTime = this.ToLocalHours(ref transit);
                // Steps through every tithi boundary that falls before the next sunrise, starting
                // each search from the previous boundary. curTithi is set from previousTithi % 15
                // + 1 only when a further boundary also falls before that sunrise; for example,
                // previousTithi 17 gives 3.
                while (transit < this.nextSunRiseDay)
                {
                    this.AdjustAfterMidnight(ref tithiEndTime);

                    this.searchDay = transit;
                    previousTithi = tithi;
                    tithi = Astronomy.Modulo(tithi + 1, 30);
                    transit = this.CalculateTransit(this.searchDay, tithi * 12, 3, 1);
                    tithiEndTime = this.ToLocalHours(ref transit);
                    if (!(transit < this.nextSunRiseDay))
                        break;
                    else
                        curTithi = (short)((previousTithi % 15) + 1);
                }

                // The weekday is recomputed at ActiveSet.TOB rather than at sunrise, and this is
                // the value the next iteration's stop test reads.
                days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                this.weekdayIndex = (short)Astronomy.Modulo((days + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                double Deg = 0;
                int SignNumber = 0;
                // Takes the longitude of body 2 at the TOB day count; both the sign and the degree
                // below are derived from it.
                Deg = astro.CalcDegreeWithSpeed(2, days, ref moonData);

                // With a custom ayanamsa, the standard ayanamsa and nutation are added back and
                // the custom value is subtracted, moving the longitude from the standard
                // correction to the custom one.
                if (GlobalFunction.OptAyanamsaIndex > 0) Deg = Deg + astro.CalcAyanamsa(days) + astro.CalcNutation(days) - astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);

                // Rashi
                SignNumber = (int)(Math.Floor(Deg / 30) + 1 - 1);
                // Moon Degree at given solar time.
                Deg = Astronomy.Modulo(Deg, 30);
                // The +1 -1 in SignNumber cancels out, leaving a 0-based sign floor(Deg/30). For
                // example, 75.5 degrees gives sign 2 and 15.5 degrees within that sign.
                pRashiArr.Add(dayIndex, SignNumber);
                pPlanetDegArr.Add(dayIndex, Deg);
                tithiarr.Add(dayIndex, calendarTithi);
                // calendarMah is 1-based, so Maharr holds values from 0 to 11.
                Maharr.Add(dayIndex, (calendarMah - 1));
                piday = astro.AddDaystoDate(piday, 1);

                nUtil += 1;
            }

            GlobalFunction.OptCalanderMode = savedCalendarMode;
            GlobalFunction.OptCalculationMode = savedCalcMode;
            // Returns the number of days written, which equals the Count of each of the five
            // tables.
            return nUtil;
        }


        // Compute moon degree, rashi, tithi and mah for each day,
        // together with tithi and mah of the Nepali calendar
        public int CallEphemeriesNational_NepaliCalendarMoonDegree(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out System.Collections.Hashtable tithiarr, out System.Collections.Hashtable Maharr, out System.Collections.Hashtable NepaliTithi, out System.Collections.Hashtable NepaliMah)
        {
            // Runs the same day loop as CallEphemeriesNationalCalendarMoonDegree, with identical
            // stop test, tithi walk and moon sign logic, and fills two more tables with Nepali
            // tithi and month.
            double[] moonData = new double[4];

            Astronomy astro = new Astronomy();
            int startYear = piday.Year;

            System.DateTime startDate = new DateTime(piday.Year, piday.Month, piday.Day);
            startDate = SundayBeforeNewYear(startDate);
            piday.Year = startDate.Year;
            piday.Month = startDate.Month;
            piday.Day = startDate.Day;

            TmType noon = new TmType();

            double sunrise, sunset;
            short tithiIndex = 0;
            double transit = 0;
            double previousTithi = 0;
            double days = 0;
            double tithi = 0;
            astro.GregorianCalendar(piday.Year);
            int maxDays = 400;
            int dayIndex = 0;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            noon.Hour = 12;
            noon.Minute = 0;
            noon.Second = 0;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            GlobalFunction.OptCalanderMode = 6;
            pDayArr = new System.Collections.Hashtable();
            pPlanetDegArr = new System.Collections.Hashtable();
            pRashiArr = new System.Collections.Hashtable();
            tithiarr = new System.Collections.Hashtable();
            Maharr = new System.Collections.Hashtable();
            NepaliTithi = new System.Collections.Hashtable();
            NepaliMah = new System.Collections.Hashtable();
            int nUtil = 0;
            // These receive the Nepali results of each CallAfterCalanderChange call; only
            // nepaliTithi and nepaliMah are stored.
            int nepaliPaksh = 0;
            int nepaliTithi = 0;
            int nepaliSamvat = 0;
            int nepaliSaka = 0;
            int nepaliMah = 0;
            int nepaliAdhik = 0;
            for (dayIndex = 0; dayIndex < maxDays; dayIndex++)
            {
                // Same stop test as the national loop: it reads the weekday left by the previous
                // iteration's TOB calculation.
                if (piday.Year > startYear && this.weekdayIndex == 6)
                    break;
                days = astro.Days(piday, noon);
                this.searchDay = astro.SunRise(days);
                sunrise = this.searchDay;
                this.nextSunRiseDay = astro.SunRise(this.searchDay + 1.5);
                sunset = astro.SunSet(this.searchDay);
                astro.TimeNum(sunset);
                astro.TimeNum(sunrise);
                tithiIndex = (short)(Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360) / 12));
                this.weekdayIndex = (short)Astronomy.Modulo((this.searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);

                // Calendar mode 5 is Nepali, 0 is Indian
                GlobalFunction.OptCalanderMode = 5;
                // With mode 5, this call runs the solar month calculation under the Kathmandu city
                // setting and then reinstates the saved ActiveSet. It also overwrites the shared
                // calendar fields.
                this.CallAfterCalanderChange(piday, out nepaliPaksh, out nepaliTithi, out nepaliSamvat, out nepaliSaka, out nepaliMah, out nepaliAdhik);

                GlobalFunction.OptCalanderMode = 0;
                // The national date must be computed after the Nepali call, because that call
                // leaves its own values in calendarTithi and calendarMah, which tithiarr and
                // Maharr read below.
                this.CalcNationalCalendarDate(piday);

                pDayArr.Add(dayIndex, piday);
                tithiEndTime = this.searchDay;
                tithi = Astronomy.Modulo(tithiIndex + 1, 30);
                transit = this.CalculateTransit(tithiEndTime, tithi * 12, 3, 1);
                tithiEndTime = this.ToLocalHours(ref transit);
                while (transit < this.nextSunRiseDay)
                {
                    this.AdjustAfterMidnight(ref tithiEndTime);

                    this.searchDay = transit;
                    previousTithi = tithi;
                    tithi = Astronomy.Modulo(tithi + 1, 30);
                    transit = this.CalculateTransit(this.searchDay, tithi * 12, 3, 1);
                    tithiEndTime = this.ToLocalHours(ref transit);
                    if (!(transit < this.nextSunRiseDay))
                        break;
                    else
                        curTithi = (short)((previousTithi % 15) + 1);
                }

                days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                this.weekdayIndex = (short)Astronomy.Modulo((days + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                double Deg = 0;
                int SignNumber = 0;
                Deg = astro.CalcDegreeWithSpeed(2, days, ref moonData);

                if (GlobalFunction.OptAyanamsaIndex > 0) Deg = Deg + astro.CalcAyanamsa(days) + astro.CalcNutation(days) - astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);

                // Rashi
                SignNumber = (int)(Math.Floor(Deg / 30) + 1 - 1);
                // Moon Degree at given solar time.
                Deg = Astronomy.Modulo(Deg, 30);
                pRashiArr.Add(dayIndex, SignNumber);
                pPlanetDegArr.Add(dayIndex, Deg);
                tithiarr.Add(dayIndex, calendarTithi);
                Maharr.Add(dayIndex, (calendarMah - 1));
                NepaliTithi.Add(dayIndex, nepaliTithi);
                // Both month tables are shifted to 0-based by subtracting one.
                NepaliMah.Add(dayIndex, (nepaliMah - 1));
                piday = astro.AddDaystoDate(piday, 1);

                nUtil += 1;
            }

            GlobalFunction.OptCalanderMode = savedCalendarMode;
            GlobalFunction.OptCalculationMode = savedCalcMode;

            return nUtil;
        }



        // Compute planet degrees, rashis, paksh, tithi and mah every five days
        // for the Punjabi and Bengali calendars
        public void CallEphemeriesReportPunjabi_Bengali(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out double pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr, out string[] BengaliTithi, out string[] BengaliMah)
        {
            // Takes 76 samples at offsets of 0, 5, ..., 375 days from piday. Each sample records
            // Bengali and Punjabi tithi and month, paksh, the date, the day of month, the weekday,
            // and the sign and degree of bodies 1 to 12. pAyanDeg is computed once, for the
            // starting date.
            Astronomy astro = new Astronomy();

            pDay = new System.Collections.Hashtable();
            pDayArr = new System.Collections.Hashtable();
            pPlanetDegArr = new System.Collections.Hashtable();
            pRashiArr = new System.Collections.Hashtable();
            double[] longitudes, degrees;
            longitudes = new double[12];
            degrees = new double[12];
            int[] signs;
            signs = new int[12];

            TmType birthTime = new TmType();

            double days = 0;
            int dayIndex, planet;
            astro.GregorianCalendar(piday.Year);
            // The sample count is fixed; all six output arrays are allocated with the same length,
            // so changing it means changing every allocation.
            int dayCount = 76;
            Paksharr = new string[76];
            thithiarr = new string[76];
            Maharr = new string[76];
            dtarr = new DateTime[76];
            BengaliTithi = new string[76];
            BengaliMah = new string[76];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            birthTime.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            birthTime.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            birthTime.Second = GlobalFunction.ActiveSet.TOB.Second;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
            if (GlobalFunction.OptAyanamsaIndex > 0) pAyanDeg = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
            else pAyanDeg = astro.CalcAyanamsa(days) + astro.CalcNutation(days);

            double[] planetData = new double[4];
            int paksh, tithi, samvat, saka, mah, adhik;
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            dayIndex = 0;
            for (; dayIndex < dayCount; dayIndex++)
            {
                // Mode 2 (Calcutta setting) runs first for the Bengali values, then mode 1
                // (Amritsar setting) for the Punjabi ones. When the Punjabi arrays are filled,
                // paksh, tithi and mah therefore hold the mode 1 results.
                GlobalFunction.OptCalanderMode = 2;
                CallAfterCalanderChange(piday, out paksh, out tithi, out samvat, out saka, out mah, out adhik);
                BengaliTithi[dayIndex] = tithi.ToString();
                BengaliMah[dayIndex] = mah.ToString();
                GlobalFunction.OptCalanderMode = 1;
                CallAfterCalanderChange(piday, out paksh, out tithi, out samvat, out saka, out mah, out adhik);

                thithiarr[dayIndex] = tithi.ToString();
                Maharr[dayIndex] = mah.ToString();
                Paksharr[dayIndex] = paksh.ToString();
                dtarr[dayIndex] = new DateTime(piday.Year, piday.Month, piday.Day);

                days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                this.weekdayIndex = (short)Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                // Unlike the ascendant report, pDayArr here holds the day of month as an int, not
                // the date text.
                pDayArr.Add(dayIndex, piday.Day);
                pDay.Add(dayIndex, this.weekdayIndex);

                longitudes = null;
                // The arrays have 13 slots so that bodies 1 to 12 index them directly, leaving
                // slot 0 at zero. New arrays for each sample keep the stored entries independent
                // of one another.
                longitudes = new double[13];
                signs = null;
                signs = new int[13];
                degrees = null;
                degrees = new double[13];
                // Planets

                planet = 1;
                for (; planet < 13; planet++)
                {
                    if (planet < 13)
                    {
                        // Slots 8 and 9 hold a pair of opposite points. With OptRahu set, both
                        // come from body 8; otherwise both come from body 9. In either case slot 9
                        // is the slot 8 source minus 180, wrapped by Modulo 360.
                        if (planet == 8 || planet == 9)
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if (planet == 8)
                                {
                                    longitudes[planet] = astro.CalcDegreeWithSpeed(8, days, ref planetData);
                                }
                                else
                                {
                                    longitudes[planet] = Astronomy.Modulo(astro.CalcDegreeWithSpeed(8, days, ref planetData) - 180, 360);
                                }
                            }
                            else
                            {
                                if (planet == 8)
                                {
                                    longitudes[planet] = astro.CalcDegreeWithSpeed(9, days, ref planetData);
                                }
                                else
                                {
                                    longitudes[planet] = Astronomy.Modulo(astro.CalcDegreeWithSpeed(9, days, ref planetData) - 180, 360);
                                }
                            }
                        }
                        else
                        {
                            longitudes[planet] = astro.CalcDegreeWithSpeed((byte)planet, days, ref planetData);
                        }
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            // Applies the same ayanamsa swap as the moon tables: the standard
                            // correction is replaced by the custom one when OptAyanamsaIndex is
                            // positive.
                            longitudes[planet] = longitudes[planet] + astro.CalcAyanamsa(days) + astro.CalcNutation(days) - astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    // Rashi
                    signs[planet] = (int)(Math.Floor(longitudes[planet] / 30) + 1 - 1);

                    // Planet degree
                    degrees[planet] = Astronomy.Modulo(longitudes[planet], 30);
                }
                // Signs are 0-based floor(longitude/30) and degrees are the longitude modulo 30;
                // each sample stores whole arrays under its index.
                pPlanetDegArr.Add(dayIndex, degrees);
                pRashiArr.Add(dayIndex, signs);
                // piday advances five days per sample, so sample i lies 5*i days after the start.
                piday = astro.AddDaystoDate(piday, 5);

            }
            // OptCalculationMode and OptCalanderMode are restored here; the OptSunRise and Lmt1
            // values set at the start stay changed.
            GlobalFunction.OptCalculationMode = savedCalcMode;
            GlobalFunction.OptCalanderMode = savedCalendarMode;
        }

        /// <summary>
        /// Monthly variant for the Tamil and Kerala calendars. It takes twelve samples one calendar
        /// month apart, each with Kerala (mode 4) and Tamil (mode 3) tithi and month, paksh, the
        /// date, the weekday, a per-sample ayanamsa value in pAyanDeg, and the sign and degree of
        /// bodies 1 to 12.
        /// </summary>
        public void CallEphemeriesReportTamilKerala(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out System.Collections.Hashtable pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr, out DateTime[] dtarr, out string[] KeralaTithi, out string[] KeralaMah)
        {
            Astronomy astro = new Astronomy();

            pDay = new System.Collections.Hashtable();
            pDayArr = new System.Collections.Hashtable();
            pPlanetDegArr = new System.Collections.Hashtable();
            pRashiArr = new System.Collections.Hashtable();
            pAyanDeg = new System.Collections.Hashtable();
            double[] longitudes, degrees;
            longitudes = new double[12];
            degrees = new double[12];
            int[] signs;
            signs = new int[12];

            TmType birthTime = new TmType();

            double days = 0;
            int dayIndex, planet;
            astro.GregorianCalendar(piday.Year);
            // Twelve samples; all six string and date arrays are sized 12 to match.
            int monthCount = 12;
            Paksharr = new string[12];
            thithiarr = new string[12];
            Maharr = new string[12];
            dtarr = new DateTime[12];
            KeralaTithi = new string[12];
            KeralaMah = new string[12];
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            birthTime.Hour = GlobalFunction.ActiveSet.TOB.Hour;
            birthTime.Minute = GlobalFunction.ActiveSet.TOB.Minute;
            birthTime.Second = GlobalFunction.ActiveSet.TOB.Second;
            bool savedCalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);

            double[] planetData = new double[4];
            double ayanDeg = 0;
            int paksh, tithi, samvat, saka, mah, adhik;
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            dayIndex = 0;

            for (; dayIndex < monthCount; dayIndex++)
            {
                // Mode 4 (Trivandrum setting) runs first, then mode 3 (Chennai setting); the Tamil
                // arrays take the second call's results.
                GlobalFunction.OptCalanderMode = 4;
                CallAfterCalanderChange(piday, out paksh, out tithi, out samvat, out saka, out mah, out adhik);
                KeralaTithi[dayIndex] = tithi.ToString();
                KeralaMah[dayIndex] = mah.ToString();
                GlobalFunction.OptCalanderMode = 3;
                CallAfterCalanderChange(piday, out paksh, out tithi, out samvat, out saka, out mah, out adhik);
                thithiarr[dayIndex] = tithi.ToString();
                Maharr[dayIndex] = mah.ToString();
                Paksharr[dayIndex] = paksh.ToString();
                dtarr[dayIndex] = new DateTime(piday.Year, piday.Month, piday.Day);

                days = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
                // Unlike the Punjabi and Bengali report, the ayanamsa is recomputed for each
                // sample date and stored under its index.
                if (GlobalFunction.OptAyanamsaIndex > 0) ayanDeg = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                else ayanDeg = astro.CalcAyanamsa(days) + astro.CalcNutation(days);
                pAyanDeg.Add(dayIndex, ayanDeg);
                this.weekdayIndex = (short)Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                pDayArr.Add(dayIndex, piday.Day);
                pDay.Add(dayIndex, this.weekdayIndex);

                longitudes = null;
                longitudes = new double[13];
                signs = null;
                signs = new int[13];
                degrees = null;
                degrees = new double[13];
                // Planets

                bool savedRahu = GlobalFunction.OptRahu;
                // OptRahu is saved before the planet loop because it is forced to true for body 8
                // and to false for body 9. It is written back after the loop, so the global choice
                // is unchanged for callers.
                planet = 1;
                for (; planet < 13; planet++)
                {
                    if (planet < 13)
                    {
                        if (planet == 8)
                        {
                            GlobalFunction.OptRahu = true;
                            longitudes[planet] = astro.CalcDegreeWithSpeed(8, days, ref planetData);
                        }
                        if (planet == 9)
                        {
                            GlobalFunction.OptRahu = false;
                            longitudes[planet] = astro.CalcDegreeWithSpeed(9, days, ref planetData);
                        }
                        else
                        {
                            longitudes[planet] = astro.CalcDegreeWithSpeed((byte)planet, days, ref planetData);
                        }
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            longitudes[planet] = longitudes[planet] + astro.CalcAyanamsa(days) + astro.CalcNutation(days) - astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    // Rashi
                    signs[planet] = (int)(Math.Floor(longitudes[planet] / 30) + 1 - 1);

                    // Planet degree
                    degrees[planet] = Astronomy.Modulo(longitudes[planet], 30);
                }
                GlobalFunction.OptRahu = savedRahu;
                pPlanetDegArr.Add(dayIndex, degrees);
                pRashiArr.Add(dayIndex, signs);
                // Each next date is counted from the first sample using AddMonths(dayIndex + 1),
                // so month-end clamping does not accumulate. Starting on 31 January gives the last
                // day of February, then 31 March rather than 28 or 29 March.
                DateTime nextMonth = dtarr[0].AddMonths(dayIndex + 1);
                piday = new DtType { Day = nextMonth.Day, Month = nextMonth.Month, Year = nextMonth.Year };

            }
            GlobalFunction.OptCalculationMode = savedCalcMode;
            GlobalFunction.OptCalanderMode = savedCalendarMode;
        }

        // Compute sunrise and sunset for each remaining day of the month
        public int CallPanchSunRiseSunSet(DtType piday, out System.Collections.Hashtable pDayArr, out double[][] pRiseSet)
        {
            // Fills sunrise and sunset for each day from piday to the end of its month.
            // pRiseSet[i][0] is sunrise and pRiseSet[i][1] is sunset, both searched from that
            // day's noon day count.
            int dayIndex;
            TmType noon;
            noon = new TmType();
            Astronomy astro = new Astronomy();
            astro.GregorianCalendar(piday.Year);
            int monthDays = astro.daysInMonth[piday.Month];
            int dayCount = monthDays - piday.Day + 1;
            pDayArr = new Hashtable();
            // All rows are allocated before the try block, so if it throws, the caller still gets
            // a full jagged array with zeros in the unfilled rows.
            pRiseSet = new double[dayCount][];
            for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                pRiseSet[dayIndex] = new double[2];
            try
            {
                double days = 0;

                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    days = astro.Days(piday, noon);
                    pDayArr.Add(dayIndex, piday.DateToStr());
                    pRiseSet[dayIndex][0] = astro.SunRise(days);
                    pRiseSet[dayIndex][1] = astro.SunSet(days);

                    piday = astro.AddDaystoDate(piday, 1);
                }
            }
            catch (System.Exception) { }
            // dayCount is returned even when an exception stopped the loop early, so the count
            // does not show how many rows were actually filled.
            return dayCount;
        }

        /// <summary>
        /// Formats signed decimal hours as "HH:MM", with a leading "-" for negative values; seconds
        /// are used only to round the minute. For example, 5.2583 hours gives 15.498 minutes and
        /// 29.88 seconds, which round to 30, so the result is "05:15". By contrast, 1.9999 hours
        /// gives 59 minutes and 60 seconds, which carry to "02:00".
        /// </summary>
        private void HoursToText(double value, out string text)
        {
            text = "";
            try
            {
                if (value < 0)
                    text = "-";
                else
                    text = string.Empty;
                value = Math.Abs(value);
                int hours = (int)Math.Floor(value);
                double minutes = value - hours;
                minutes *= 60;
                int wholeMinutes = (int)Math.Floor(minutes);
                double seconds = minutes - wholeMinutes;
                seconds *= 60;
                int roundedSeconds = (int)Math.Round(seconds);
                // Exactly 30 rounded seconds does not carry; only 31 to 60 push the minute up,
                // with a further carry into hours when the minute reaches 60.
                if (roundedSeconds > 30)
                {
                    wholeMinutes++;
                    if (wholeMinutes > 59) { hours++; wholeMinutes -= 60; }
                }
                // D2 pads to at least two digits but does not cap the hours, so 25.5 gives
                // "25:30".
                text += string.Format("{0:D2}:{1:D2}", hours, wholeMinutes);
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Computes paksh, tithi, samvat, saka, month and adhik for piday in the calendar chosen by
        /// GlobalFunction.OptCalanderMode. Modes 1 to 5 run under a fixed city setting. For every
        /// mode, a SetClass built from the entry setting is made active again at the end.
        /// </summary>
        public void CallAfterCalanderChange(DtType piday, out int pCalendarPaksh, out int pCalendarTithi, out int pCalendarSamvat, out int pCalendarSaka, out int pCalendarMah, out int pCalendarAdhik)
        {
            TmType noon;
            noon = new TmType();
            noon.Hour = 12;
            noon.Minute = 0;
            noon.Second = 0;
            SetClass savedSet = new SetClass();
            // The snapshot is built through four Copy calls on a new SetClass. The object made
            // active at the end is this new instance, not the one that was active on entry.
            savedSet.CopyAstroOptions(ref GlobalFunction.ActiveSet);
            savedSet.CopyCalculations(ref GlobalFunction.ActiveSet);
            savedSet.CopyInputVars(ref GlobalFunction.ActiveSet);
            savedSet.CopyHoraryData(ref GlobalFunction.ActiveSet);
            if ((GlobalFunction.OptCalanderMode == 1))
            {
                // Amritsar
                SetClass citySet = new SetClass();
                // Each city branch builds a complete setting from fixed date, time, longitude,
                // latitude and zone strings and installs it as ActiveSet. It then calls
                // SetAstroData so the astronomy data matches that location before the month
                // calculation runs.
                GlobalFunction.ActiveSet = null;
                citySet.DOB.StrToDtType("01/01/2000");
                citySet.TOB.StrToTmType("05:30");
                citySet.Longitude.StrToLatLongType("74:56E");
                citySet.Latitude.StrToLatLongType("31:35N");
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = "Amritsar";
                citySet.TCor = 0;
                citySet.TCorString = "S";
                GlobalFunction.ActiveSet = citySet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
            }
            else if ((GlobalFunction.OptCalanderMode == 2))
            {
                // Calcutta
                SetClass citySet = new SetClass();
                GlobalFunction.ActiveSet = null;
                citySet.DOB.StrToDtType("01/01/2000");
                citySet.TOB.StrToTmType("05:30");
                citySet.Longitude.StrToLatLongType("88:20E");
                citySet.Latitude.StrToLatLongType("22:30N");
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = "Calcutta";
                citySet.TCor = 0;
                citySet.TCorString = "S";
                GlobalFunction.ActiveSet = citySet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
            }
            else if ((GlobalFunction.OptCalanderMode == 3))
            {
                // Chennai
                SetClass citySet = new SetClass();
                GlobalFunction.ActiveSet = null;
                citySet.DOB.StrToDtType("01/01/2000");
                citySet.TOB.StrToTmType("05:30");
                citySet.Longitude.StrToLatLongType("80:18E");
                citySet.Latitude.StrToLatLongType("13:05N");
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = "Chennai";
                citySet.TCor = 0;
                citySet.TCorString = "S";
                GlobalFunction.ActiveSet = citySet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
            }
            else if ((GlobalFunction.OptCalanderMode == 4))
            {
                // Trivandrum
                SetClass citySet = new SetClass();
                GlobalFunction.ActiveSet = null;
                citySet.DOB.StrToDtType("01/01/2000");
                citySet.TOB.StrToTmType("05:30");
                citySet.Longitude.StrToLatLongType("76:95E");
                citySet.Latitude.StrToLatLongType("08:48N");
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = "Thiruvananthapuram";
                citySet.TCor = 0;
                citySet.TCorString = "S";
                GlobalFunction.ActiveSet = citySet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
            }
            else if ((GlobalFunction.OptCalanderMode == 5))
            {
                // Kathmandu
                SetClass citySet = new SetClass();
                GlobalFunction.ActiveSet = null;
                citySet.DOB.StrToDtType("01/01/2000");
                citySet.TOB.StrToTmType("05:30");
                citySet.Longitude.StrToLatLongType("85:04E");
                citySet.Latitude.StrToLatLongType("27:05N");
                citySet.Zone.StrToLatLongType("86:15E");
                citySet.City = "Kathmandu";
                citySet.TCor = 0;
                citySet.TCorString = "S";
                GlobalFunction.ActiveSet = citySet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
            }
            // Dispatches on the mode: 0 uses the national calendar, 1 to 5 the solar month, 6
            // CalcPurnimantMonth, and any higher value CalcAmantMonth. OptCalanderMode is a byte,
            // so no negative mode can reach the solar branch.
            if (GlobalFunction.OptCalanderMode == 0)
            {
                this.CalcNationalCalendarDate(piday);
            }
            else if (GlobalFunction.OptCalanderMode <= 5)
            {
                CalcSolarMonth(piday, noon);
            }
            else if (GlobalFunction.OptCalanderMode == 6)
            {
                CalcPurnimantMonth(piday, noon);
            }
            else
            {
                CalcAmantMonth(piday, noon);
                // For the amant calendar, months numbered below 8 have samvat and saka advanced by
                // one.
                if (calendarMah < 8)
                {
                    calendarSamvat = calendarSamvat + 1;
                    calendarSaka = calendarSaka + 1;
                }
            }
            // The setting is restored before the outputs are copied, so the city setting is in
            // force only during the calculation itself.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = savedSet;
            // Outputs are copied from the shared calendar fields. CalcNationalCalendarDate sets
            // neither calendarPaksh nor calendarAdhik, so in mode 0 those two outputs repeat
            // whatever an earlier calculation left there.
            pCalendarPaksh = calendarPaksh;
            pCalendarTithi = calendarTithi;
            pCalendarSamvat = calendarSamvat;
            pCalendarSaka = calendarSaka;
            pCalendarMah = calendarMah;
            pCalendarAdhik = calendarAdhik;
        }


        //
        // Call Only for Samvat and not any other calendar
        //
        public void CallForSamvat(DtType piday, out int pCalendarSamvat)
        {
            // Uses the same dispatch as CallAfterCalanderChange but without switching city
            // settings, so the current ActiveSet is used. The other calendar fields are still
            // overwritten as a side effect.
            TmType noon;
            noon = new TmType();
            noon.Hour = 12;
            noon.Minute = 0;
            noon.Second = 0;

            if (GlobalFunction.OptCalanderMode == 0)
            {
                this.CalcNationalCalendarDate(piday);
            }
            else if (GlobalFunction.OptCalanderMode <= 5)
            {
                CalcSolarMonth(piday, noon);
            }
            else if (GlobalFunction.OptCalanderMode == 6)
            {
                CalcPurnimantMonth(piday, noon);
            }
            else
            {
                CalcAmantMonth(piday, noon);
                if (calendarMah < 8)
                {
                    calendarSamvat = calendarSamvat + 1;
                    calendarSaka = calendarSaka + 1;
                }
            }
            pCalendarSamvat = calendarSamvat;
        }

        /// <summary>
        /// Converts a Gregorian date to the national calendar, setting calendarMah (1 to 12),
        /// calendarTithi (the day within that month), calendarSamvat, calendarSaka and
        /// calendarMonthDays. Any exception is swallowed, leaving the fields only as far as they
        /// had been updated.
        /// </summary>
        private void CalcNationalCalendarDate(DtType date)
        {
            try
            {
                // Holds one start day per national month index: index 0 is compared with March
                // dates, 1 with April dates, and so on through 11 with February dates. Entry 0 is
                // reduced by one in leap years.
                int[] monthStartDays = new int[] { 22, 21, 22, 22, 23, 23, 23, 23, 22, 22, 21, 20 };
                if (GlobalFunction.LeapYear(System.Math.Abs(date.Year)))
                {
                    monthStartDays[0] -= 1;
                }

                // Maps the Gregorian month to an index: March gives 0, April 1, January 10 and
                // February 11.
                this.calendarMah = (date.Month + 9) % 12;
                // A day before the table entry belongs to the national month that began in the
                // previous Gregorian month. For example, April 10 in a non-leap year: the index is
                // 1 and the entry is 21, so tithi = 10 + 31 March days - 22 + 1 = 20, and the
                // month becomes 1.
                if (date.Day < monthStartDays[this.calendarMah])
                {
                    GlobalFunction.CalcMonthDays(Math.Abs(date.Year));
                    // ((Month + 10) % 12) + 1 is the previous Gregorian month number (12 for
                    // January), and (Month + 8) % 12 is the previous national index, so the day is
                    // counted from the start of the previous national month.
                    this.calendarTithi = date.Day + GlobalFunction.MonthDays[((date.Month + 10) % 12) + 1] - monthStartDays[(date.Month + 8) % 12] + 1;
                    this.calendarMah = ((this.calendarMah + 11) % 12) + 1;
                }
                else
                {
                    // Otherwise the count starts at the table day; for example, April 25 gives 25
                    // - 21 + 1 = 5 in month 2.
                    this.calendarTithi = date.Day - monthStartDays[this.calendarMah] + 1;
                    this.calendarMah = this.calendarMah + 1;
                }
                // Samvat is the Gregorian year plus 57, or one less for months 7 to 12 falling in
                // Gregorian months before June. For example, February 2024 (month 11 or 12) gives
                // 2080, and saka, 135 less, is 1945.
                this.calendarSamvat = date.Year + 57;
                if ((this.calendarMah > 6) && date.Month < 6)
                {
                    this.calendarSamvat--;
                }
                this.calendarSaka = this.calendarSamvat - 135;
                // Months 1 to 6 get 31 days and the rest 30, except month 1, which gets 30 in
                // non-leap years.
                this.calendarMonthDays = 30;
                if (this.calendarMah < 7)
                {
                    this.calendarMonthDays = 31;
                }

                if (!GlobalFunction.LeapYear(Math.Abs(date.Year)) && this.calendarMah == 1)
                {
                    this.calendarMonthDays = 30;
                }
            }
            catch (System.Exception) { }
        }
    }
}
