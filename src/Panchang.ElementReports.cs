/*
 * Builds row-per-event almanac tables for every date from piday to the end of its month. Each
 * method fills parallel Hashtables keyed by one shared row index and returns the number of rows.
 * For each date it takes searchDay from SunRise at the date's noon Julian day, and a bound nextSunRiseDay from
 * SunRise 1.5 units later. It reads Sun and Moon longitudes at searchDay and derives the element index
 * in force then. It then asks CalculateTransit for each following boundary until one reaches nextSunRiseDay;
 * every boundary inside that span opens another row repeating the date columns. All methods
 * overwrite the instance fields (searchDay, nextSunRiseDay, SunDeg, MonDeg and the short-named counters) and static
 * GlobalFunction settings, so calls on one instance must not overlap.
 */
using System;
using System.Collections;

namespace DallaRa
{
    /// <summary>
    /// Class Panchang
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Lists the yogas of each remaining day of piday's month. pDayArr holds the day of month,
        /// pDay the weekdayIndex value, pYoga the zero-based yoga index, and pYEnding its ending after AdjustAfterMidnight,
        /// or 0 when no boundary falls before nextSunRiseDay. Returns one past the last row filled; the empty
        /// catch ends the month at the first exception and returns the row reached.
        /// </summary>
        public int CallYogaReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pYoga, out Hashtable pYEnding)
        {
            Astronomy astro = new Astronomy();
            TmType noonTime = default(TmType);
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pYoga = new Hashtable();
            pYEnding = new Hashtable();
            double sunRise, sunSet;
            short yogaNumber;
            double transitTime, nextYoga;
            double julianDay = 0d;
            // These GlobalFunction members are reached through the type name, so the values set
            // here are seen by every other user of GlobalFunction.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            // The same 12:00:00 time is handed to Days for every date, so each date's search
            // starts from the SunRise found for that noon value.
            noonTime.Hour = 12;
            noonTime.Minute = 0;
            noonTime.Second = 0;
            // OptCalculationMode is forced true while the month is worked out, and the caller's
            // value is put back after the last date.
            bool savedCalculationMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            GlobalFunction.ActiveSet.OptSunRise = false;
            // rowIndex is the row being written, dayStartRow the first row of the current date,
            // and lastRowIndex the row most recently opened by a boundary loop; together they let
            // one date span several consecutive rows.
            int rowIndex = 0;
            int lastRowIndex = 0;
            int dayStartRow = 0;
            try
            {
                // GregorianCalendar is called with the year before zo is indexed by month. The pass count runs
                // from piday.Day to the month's last day inclusive; a 30-day month started on day
                // 12 gives 30 - 12 + 1 = 19 passes.
                astro.GregorianCalendar(piday.Year);
                int daysInMonth = astro.daysInMonth[piday.Month];
                int dayCount = daysInMonth - piday.Day + 1;
                for (int dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(piday, noonTime);
                    // searchDay starts the date's search and is moved to each boundary in the loop
                    // below. nextSunRiseDay stays fixed as the end: only boundaries with transitTime < nextSunRiseDay
                    // are listed for this date.
                    searchDay = astro.SunRise(julianDay);
                    sunRise = searchDay;
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5);
                    sunSet = astro.SunSet(searchDay);
                    astro.TimeNum(sunSet);
                    astro.TimeNum(sunRise);
                    // Longitudes are read at searchDay, with code 1 going into SunDeg and code 2 into
                    // MonDeg; every index below is built from this pair.
                    SunDeg = astro.CalcDegreePanchang(1, searchDay);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    // Yoga index from the summed longitudes in 40/3-degree steps: a sum of 100
                    // degrees after Modulo gives 100 * 3 / 40 = 7.5, floored to 7.
                    yogaNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360d) * 3d / 40d);
                    curYoga = (short)(yogaNumber + 1);
                    // weekdayIndex comes from searchDay offset by dZone / 360 and passed through Modulo with 7. It
                    // is copied into pDay for every row of this date, including rows added by the
                    // loop.
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                    pDayArr.Add(rowIndex, piday.Day);
                    pDay.Add(rowIndex, weekdayIndex);
                    yogaEndTime = searchDay;
                    // The next boundary is the yoga index + 1 passed through Modulo with 27, and its
                    // longitude target is that index times 40/3; yoga 7 seeks 8 * 40 / 3 ≈ 106.67
                    // degrees.
                    nextYoga = Astronomy.Modulo(yogaNumber + 1, 27d);
                    transitTime = CalculateTransit(yogaEndTime, nextYoga * 40d / 3d, 4, 1);
                    yogaEndTime = ToLocalHours(ref transitTime);
                    // The first row stores nextYoga with 0 read as 27, minus one. Index 8 stores
                    // 7, the yoga at searchDay, and an Modulo result of 0 stores 26.
                    curYoga = (short)nextYoga;
                    if (curYoga == 0)
                    {
                        curYoga = 27;
                    }
                    pYoga.Add(rowIndex, curYoga - 1);
                    dayStartRow = rowIndex;
                    // Each pass stores the ending of the current row, moves searchDay to that boundary
                    // and searches for the next one. A new row opens only when that next boundary
                    // is also before nextSunRiseDay. Rows therefore list each yoga that ends before nextSunRiseDay; the
                    // yoga still running at nextSunRiseDay gets a row only when nothing ends inside the span.
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            // The value stored is yogaEndTime after AdjustAfterMidnight has modified it through ref, not
                            // transitTime itself.
                            AdjustAfterMidnight(ref yogaEndTime);
                            pYEnding.Add(rowIndex, yogaEndTime);
                            searchDay = transitTime;
                            nextYoga = Astronomy.Modulo(nextYoga + 1d, 27d);
                            transitTime = CalculateTransit(searchDay, nextYoga * 40d / 3d, 4, 1);
                            yogaEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            // lastRowIndex follows each newly opened row so the next date can
                            // start after it.
                            lastRowIndex = rowIndex + 1;
                            rowIndex++;
                            // Hashtable.Add throws on an existing key, so the date columns are
                            // added only for rows not yet present.
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                            }
                            curYoga = (short)nextYoga;
                            if (curYoga == 0)
                            {
                                curYoga = 27;
                            }
                            pYoga.Add(rowIndex, curYoga - 1);
                        }
                    }
                    else
                    {
                        // 0 marks a row whose yoga does not end before nextSunRiseDay.
                        pYEnding.Add(rowIndex, 0);
                    }
                    // rowIndex returns to the date's first row, then moves to lastRowIndex when
                    // that is larger, and steps one on. A date starting at row 4 that opened rows
                    // 5 and 6 leaves the next date at row 7.
                    rowIndex = dayStartRow;
                    // piday is replaced by AddDaystoDate(piday, 1), and Days uses the new value on the next
                    // pass.
                    piday = astro.AddDaystoDate(piday, 1);
                    if (lastRowIndex > rowIndex)
                    {
                        rowIndex = lastRowIndex;
                    }
                    rowIndex++;
                }
                GlobalFunction.OptCalculationMode = savedCalculationMode;
            }
            catch (Exception)
            {
            }
            // One past the last row written, which is the row count the caller iterates.
            return rowIndex;
        }

        /// <summary>
        /// Same row scheme as CallYogaReport, applied to karans in 6-degree steps of Moon minus
        /// Sun. pKaranNo holds the raw index, with 0 shown as 60, and pKaran holds the mapped index
        /// from 0 to 10.
        /// </summary>
        public int CallKaranReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pKaranNo)
        {
            Astronomy astro = new Astronomy();
            TmType noonTime = default(TmType);
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pKaran = new Hashtable();
            pKEnding = new Hashtable();
            pKaranNo = new Hashtable();
            short karanNumber;
            double sunRise, sunSet, transitTime, nextKaran;
            double julianDay = 0d;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            noonTime.Hour = 12;
            noonTime.Minute = 0;
            noonTime.Second = 0;
            bool savedCalculationMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            GlobalFunction.ActiveSet.OptSunRise = false;
            int rowIndex = 0;
            int lastRowIndex = 0;
            int dayStartRow = 0;
            try
            {
                astro.GregorianCalendar(piday.Year);
                int daysInMonth = astro.daysInMonth[piday.Month];
                int dayCount = daysInMonth - piday.Day + 1;
                for (int dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(piday, noonTime);
                    searchDay = astro.SunRise(julianDay);
                    sunRise = searchDay;
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5);
                    sunSet = astro.SunSet(searchDay);
                    astro.TimeNum(sunSet);
                    astro.TimeNum(sunRise);
                    SunDeg = astro.CalcDegreePanchang(1, searchDay);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    // Raw index 0 to 59: a difference of 50 degrees gives 50 / 6 ≈ 8.33, floored
                    // to 8.
                    karanNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    if (karanNumber == 0)
                    {
                        karanNumber = 60;
                    }
                    pKaranNo.Add(rowIndex, karanNumber);
                    // The mapping folds 60 to 10, 57-59 to 7-9, and 1-56 onto a repeating 0-6
                    // cycle by (k - 1) % 7. So raw 8 gives 0, 56 gives 6, 58 gives 8, and raw 0
                    // (kept as 60) gives 10.
                    if (karanNumber == 60)
                    {
                        karanNumber = 10;
                    }
                    else if (karanNumber > 56)
                    {
                        karanNumber -= 50;
                    }
                    else
                    {
                        karanNumber = (short)((karanNumber - 1) % 7);
                    }
                    // curKaran is the mapped value plus one, and pKaran receives curKaran - 1, which is the
                    // mapped value itself.
                    curKaran = (short)(karanNumber + 1);
                    // The raw index is recomputed because the mapping overwrote it, and the
                    // boundary target below needs the raw 0-59 value.
                    karanNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                    pDayArr.Add(rowIndex, piday.Day);
                    pDay.Add(rowIndex, weekdayIndex);
                    // The next boundary is raw index + 1, passed through Modulo with 60, times 6
                    // degrees; raw 8 seeks 54 degrees.
                    nextKaran = Astronomy.Modulo(karanNumber + 1, 60d);
                    transitTime = CalculateTransit(searchDay, nextKaran * 6d, 3, 1);
                    karanEndTime = ToLocalHours(ref transitTime);
                    pKaran.Add(rowIndex, curKaran - 1);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref karanEndTime);
                            // A row's ending is replaced when its key already exists, since
                            // Hashtable.Add would throw on a duplicate.
                            if (!pKEnding.Contains(rowIndex))
                            {
                                pKEnding.Add(rowIndex, karanEndTime);
                            }
                            else
                            {
                                pKEnding[rowIndex] = karanEndTime;
                            }
                            searchDay = transitTime;
                            // karanNumber takes the index of the boundary just crossed, the karan
                            // starting there, and the new row maps it exactly as the first row was
                            // mapped.
                            karanNumber = (short)nextKaran;
                            nextKaran = Astronomy.Modulo(nextKaran + 1d, 60d);
                            transitTime = CalculateTransit(searchDay, nextKaran * 6d, 3, 1);
                            karanEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = rowIndex + 1;
                            rowIndex++;
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                            }
                            if (karanNumber == 0)
                            {
                                karanNumber = 60;
                            }
                            pKaranNo.Add(rowIndex, karanNumber);
                            if (karanNumber == 60)
                            {
                                karanNumber = 10;
                            }
                            else if (karanNumber > 56)
                            {
                                karanNumber -= 50;
                            }
                            else
                            {
                                karanNumber = (short)((karanNumber - 1) % 7);
                            }
                            curKaran = (short)(karanNumber + 1);
                            pKaran.Add(rowIndex, curKaran - 1);
                        }
                    }
                    else
                    {
                        // 0 marks a row whose karan does not end before nextSunRiseDay.
                        pKEnding.Add(rowIndex, 0);
                    }
                    rowIndex = dayStartRow;
                    piday = astro.AddDaystoDate(piday, 1);
                    if (lastRowIndex > rowIndex)
                    {
                        rowIndex = lastRowIndex;
                    }
                    rowIndex++;
                }
                GlobalFunction.OptCalculationMode = savedCalculationMode;
            }
            catch (Exception)
            {
            }
            return rowIndex;
        }

        /// <summary>
        /// Lists the Moon sign per row. moonRasiNo is the one-based sign at searchDay. pRashi holds the
        /// zero-based sign entered at a boundary before nextSunRiseDay, or the sign at searchDay when none falls in
        /// the span.
        /// </summary>
        public int CallRasiReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pRashi, out Hashtable pREnding)
        {
            Astronomy astro = new Astronomy();
            TmType noonTime = default(TmType);
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pRashi = new Hashtable();
            pREnding = new Hashtable();
            double sunRise, sunSet, transitTime, nextRashi;
            double julianDay = 0d;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            noonTime.Hour = 12;
            noonTime.Minute = 0;
            noonTime.Second = 0;
            bool savedCalculationMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            GlobalFunction.ActiveSet.OptSunRise = false;
            int rowIndex = 0;
            int lastRowIndex = 0;
            int dayStartRow = 0;
            try
            {
                astro.GregorianCalendar(piday.Year);
                int daysInMonth = astro.daysInMonth[piday.Month];
                int dayCount = daysInMonth - piday.Day + 1;
                for (int dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(piday, noonTime);
                    searchDay = astro.SunRise(julianDay);
                    sunRise = searchDay;
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5);
                    sunSet = astro.SunSet(searchDay);
                    astro.TimeNum(sunSet);
                    astro.TimeNum(sunRise);
                    SunDeg = astro.CalcDegreePanchang(1, searchDay);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    // The Moon at 75 degrees gives floor(75 / 30) + 1 = 3.
                    moonRasiNo = (short)Math.Floor(MonDeg / 30d) + 1;
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                    pDayArr.Add(rowIndex, piday.Day);
                    pDay.Add(rowIndex, weekdayIndex);
                    // The sign search starts 1e-05 before searchDay rather than at searchDay itself.
                    moonRasiEndTime = searchDay - 1e-05;
                    // The target is moonRasiNo passed through Modulo with 12, times 30 degrees; sign 3 seeks
                    // 90 degrees.
                    nextRashi = Astronomy.Modulo(moonRasiNo, 12d);
                    transitTime = CalculateTransit(moonRasiEndTime, nextRashi * 30d, 2, 1);
                    moonRasiEndTime = ToLocalHours(ref transitTime);
                    int rashiNumber = 0;
                    // With a boundary before nextSunRiseDay the row shows moonRasiNo % 12: 3 in the example, and 12
                    // wraps to 0. Otherwise it shows moonRasiNo - 1 (2), the sign at searchDay.
                    if (transitTime < nextSunRiseDay)
                    {
                        rashiNumber = moonRasiNo % 12;
                    }
                    else
                    {
                        rashiNumber = moonRasiNo - 1;
                    }
                    pRashi.Add(rowIndex, rashiNumber);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref moonRasiEndTime);
                            pREnding.Add(rowIndex, moonRasiEndTime);
                            searchDay = transitTime;
                            // moonRasiNo becomes the index of the boundary just crossed, so rows opened
                            // below store the sign entered there as moonRasiNo % 12.
                            moonRasiNo = (short)nextRashi;
                            nextRashi = Astronomy.Modulo(nextRashi + 1d, 12d);
                            transitTime = CalculateTransit(searchDay, nextRashi * 30d, 2, 1);
                            moonRasiEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = rowIndex + 1;
                            rowIndex++;
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                            }
                            if (transitTime < nextSunRiseDay)
                            {
                                rashiNumber = moonRasiNo % 12;
                            }
                            else
                            {
                                rashiNumber = moonRasiNo - 1;
                            }
                            pRashi.Add(rowIndex, rashiNumber);
                        }
                    }
                    else
                    {
                        pREnding.Add(rowIndex, 0);
                    }
                    rowIndex = dayStartRow;
                    piday = astro.AddDaystoDate(piday, 1);
                    if (lastRowIndex > rowIndex)
                    {
                        rowIndex = lastRowIndex;
                    }
                    rowIndex++;
                }
                GlobalFunction.OptCalculationMode = savedCalculationMode;
            }
            catch (Exception)
            {
            }
            return rowIndex;
        }

        /// <summary>
        /// Fills the full daily table. It stores sunrise, sunset and the difference of their
        /// TimeNum values; tithi with paksha, month and the CalcAdhikFlag result; nakshatra, yoga, two karan
        /// columns and the Moon sign; samvat and samvat minus 135; and the moonrise and moonset
        /// strings. pPunjabiDate takes the axq value, or when JainTithiFlag is set, the tithi at
        /// searchDay + 0.1. Each element runs its own boundary loop from the date's first row, so one row
        /// index lines up across all tables.
        /// </summary>
        public int CallPanchang3Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pRashi, out Hashtable pREnding, out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pMoonRise, out Hashtable pMoonSet, out Hashtable pPunjabiDate, out Hashtable pAdhik, bool JainTithiFlag, out Hashtable pKaran2, out Hashtable pKEnding2)
        {
            Astronomy astro = new Astronomy();
            string moonRise = string.Empty;
            string moonSet = string.Empty;
            TmType noonTime = default(TmType);
            short karanNumber;
            double sunRise, sunSet, dayDuration;
            short tithiNumber, jainTithiNumber, jainTithi, nakshatraNumber, yogaNumber;
            double transitTime = 0d;
            double nextIndex;
            double monthNumber = 0d;
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pSunRise = new Hashtable();
            pSunSet = new Hashtable();
            pDayDuration = new Hashtable();
            pPaksh = new Hashtable();
            pTithi = new Hashtable();
            pTithiEnding = new Hashtable();
            pNakshatra = new Hashtable();
            pNEnding = new Hashtable();
            pYoga = new Hashtable();
            pYEnding = new Hashtable();
            pKaran = new Hashtable();
            pKEnding = new Hashtable();
            pKaran2 = new Hashtable();
            pKEnding2 = new Hashtable();
            pRashi = new Hashtable();
            pREnding = new Hashtable();
            pChSamvat = new Hashtable();
            pChSaka = new Hashtable();
            pChMah = new Hashtable();
            pPunjabiDate = new Hashtable();
            pAdhik = new Hashtable();
            pMoonRise = new Hashtable();
            pMoonSet = new Hashtable();
            double julianDay = 0d;
            // Unlike the other report methods, this one leaves OptCalculationMode untouched.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            noonTime.Hour = 12;
            noonTime.Minute = 0;
            noonTime.Second = 0;
            int rowIndex = 0;
            int lastRowIndex = 0;
            int dayStartRow = 0;
            double previousTithi, tithiValue;
            double sunDegree = 0d;
            double moonDegree = 0d;
            double jainTime = 0d;
            int punjabiDate = 0;
            try
            {
                astro.GregorianCalendar(piday.Year);
                int daysInMonth = astro.daysInMonth[piday.Month];
                int dayCount = daysInMonth - piday.Day + 1;
                // previousPaksh and currentMonth carry the paksha and month from row to row within
                // a date. The later loops copy them into rows that the tithi loop did not open.
                short previousPaksh = 0;
                short currentMonth = 0;
                for (int dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(piday, noonTime);
                    searchDay = astro.SunRise(julianDay);
                    sunRise = searchDay;
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5);
                    sunSet = astro.SunSet(searchDay);
                    dayDuration = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
                    SunDeg = astro.CalcDegreePanchang(1, searchDay);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    // Index steps: tithi uses 12 degrees of Moon minus Sun (0-29), nakshatra the
                    // Moon's longitude and yoga the summed longitudes in 40/3 degrees (0-26), and
                    // karan 6 degrees (0-59).
                    tithiNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                    nakshatraNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                    yogaNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360d) * 3d / 40d);
                    karanNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    // curTithi is the tithi within its half: a difference of 200 degrees gives tithi
                    // 16, and 16 % 15 + 1 = 2.
                    curTithi = (short)(tithiNumber % 15 + 1);
                    // curNakshatra is the one-based nakshatra, with an Modulo result of 0 read as 27.
                    curNakshatra = (short)Astronomy.Modulo(nakshatraNumber + 1, 27d);
                    if (curNakshatra == 0)
                    {
                        curNakshatra = 27;
                    }
                    curYoga = (short)(yogaNumber + 1);
                    moonRasiNo = (short)Math.Floor(MonDeg / 30d) + 1;
                    // Here raw karan 0 maps straight to 10, without the 60 step used in
                    // CallKaranReport. 57-59 become 7-9, and 1-56 become (k - 1) % 7.
                    if (karanNumber == 0)
                    {
                        karanNumber = 10;
                    }
                    else if (karanNumber > 56)
                    {
                        karanNumber -= 50;
                    }
                    else
                    {
                        karanNumber = (short)((karanNumber - 1) % 7);
                    }
                    curKaran = (short)(karanNumber + 1);
                    // secondKaran is the same mapping plus one, applied to the following karan (raw + 1) %
                    // 60; raw 59 wraps to 0 and so maps to 10.
                    karanNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    karanNumber = (short)((karanNumber + 1) % 60);
                    if (karanNumber == 0)
                    {
                        karanNumber = 10;
                    }
                    else if (karanNumber > 56)
                    {
                        karanNumber -= 50;
                    }
                    else
                    {
                        karanNumber = (short)((karanNumber - 1) % 7);
                    }
                    secondKaran = (short)(karanNumber + 1);
                    // The raw index is restored for the karan boundary search further down.
                    karanNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    // CalcAdhikFlag sets transitTime through ref and returns adhikFlag, which is stored in pAdhik.
                    // transitTime is later reused as the search-time variable.
                    adhikFlag = CalcAdhikFlag(ref transitTime, MonDeg, SunDeg, searchDay);
                    // curPaksh is 0 for tithis 0-14 and 1 for 15-29 before its increment. chaitradiMah is
                    // (transitTime + 1) % 12, so 11 gives 0.
                    curPaksh = (short)Math.Floor(tithiNumber / 15d);
                    chaitradiMah = (short)((transitTime + 1d) % 12d);
                    int samvat = 0;
                    CallForSamvat(piday, out samvat);
                    chaitradiMah++;
                    curPaksh++;
                    // pChSaka is samvat minus 135: a samvat of 1000 stores 865.
                    chaitradiSaka = samvat - 135;
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                    if (!JainTithiFlag)
                    {
                        punjabiDate = CalcSolarDay(julianDay);
                        pPunjabiDate.Add(rowIndex, punjabiDate);
                    }
                    else
                    {
                        // The tithi is recomputed at searchDay + 2.4 / 24, that is 0.1 later, and SunDeg
                        // and MonDeg are overwritten with the longitudes at that time.
                        jainTime = searchDay + 2.4000000000000004 / 24d;
                        SunDeg = astro.CalcDegreePanchang(1, jainTime);
                        MonDeg = astro.CalcDegreePanchang(2, jainTime);
                        jainTithiNumber = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                        jainTithi = (short)(jainTithiNumber % 15 + 1);
                        pPunjabiDate.Add(rowIndex, jainTithi);
                    }
                    pChSamvat.Add(rowIndex, samvat);
                    pChSaka.Add(rowIndex, chaitradiSaka);
                    // chaitradiMah - 1 and curPaksh - 1 undo the increments, so the stored month and paksha are
                    // zero-based.
                    pChMah.Add(rowIndex, chaitradiMah - 1);
                    pAdhik.Add(rowIndex, adhikFlag);
                    pTithi.Add(rowIndex, curTithi);
                    pDayArr.Add(rowIndex, piday.Day);
                    pSunRise.Add(rowIndex, sunRise);
                    pSunSet.Add(rowIndex, sunSet);
                    pDay.Add(rowIndex, weekdayIndex);
                    pDayDuration.Add(rowIndex, dayDuration);
                    // CalcMoonRiseSet fills moonRise and moonSet through ref for piday at the active latitude
                    // and longitude, and the strings are stored as returned.
                    astro.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref moonRise, ref moonSet);
                    pMoonRise.Add(rowIndex, moonRise);
                    pMoonSet.Add(rowIndex, moonSet);
                    // Each element keeps its own search cursor copied from searchDay here. Moving searchDay
                    // inside one element's loop therefore does not shift where the next element's
                    // first search begins. Only moonRasiEndTime starts 1e-05 earlier.
                    tithiEndTime = searchDay;
                    nakshatraEndTime = searchDay;
                    yogaEndTime = searchDay;
                    karanEndTime = searchDay;
                    moonRasiEndTime = searchDay - 1e-05;

                    // The tithi boundary target is (tithi + 1) * 12 degrees: tithi 16 seeks 204
                    // degrees.
                    nextIndex = Astronomy.Modulo(tithiNumber + 1, 30d);
                    transitTime = CalculateTransit(tithiEndTime, nextIndex * 12d, 3, 1);
                    tithiEndTime = ToLocalHours(ref transitTime);
                    pPaksh.Add(rowIndex, curPaksh - 1);
                    // The first row's paksha and month become the carried state for rows opened at
                    // later boundaries.
                    previousPaksh = curPaksh;
                    currentMonth = (short)(chaitradiMah - 1);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref tithiEndTime);
                            // As in CallYogaReport, rows list each tithi ending before nextSunRiseDay with
                            // its ending, and a new row opens only when the next boundary is also
                            // before nextSunRiseDay.
                            pTithiEnding.Add(rowIndex, tithiEndTime);
                            searchDay = transitTime;
                            previousTithi = nextIndex;
                            nextIndex = Astronomy.Modulo(nextIndex + 1d, 30d);
                            transitTime = CalculateTransit(searchDay, nextIndex * 12d, 3, 1);
                            tithiEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = Math.Max(lastRowIndex, rowIndex + 1);
                            rowIndex++;
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                            }
                            // A new row's tithi and paksha come from previousTithi, the boundary
                            // just crossed: 16 gives tithi 16 % 15 + 1 = 2 and paksha 1.
                            tithiValue = (short)(previousTithi % 15d + 1d);
                            curPaksh = (short)Math.Floor(previousTithi / 15d);
                            curPaksh++;
                            pTithi.Add(rowIndex, tithiValue);
                            pPaksh.Add(rowIndex, curPaksh - 1);
                            // While the paksha is unchanged the month stays at chaitradiMah - 1. On a
                            // change, the month and adhikFlag are recomputed from longitudes at the
                            // boundary and CalcAdhikFlag with nextSunRiseDay; a monthNumber of 11 gives (11 + 1) % 12 =
                            // 0.
                            if (previousPaksh == curPaksh)
                            {
                                currentMonth = (short)(chaitradiMah - 1);
                            }
                            else
                            {
                                sunDegree = astro.CalcDegreePanchang(1, transitTime);
                                moonDegree = astro.CalcDegreePanchang(2, transitTime);
                                adhikFlag = CalcAdhikFlag(ref monthNumber, moonDegree, sunDegree, nextSunRiseDay);
                                currentMonth = (short)((monthNumber + 1d) % 12d);
                            }
                            pChMah.Add(rowIndex, currentMonth);
                            pAdhik.Add(rowIndex, adhikFlag);
                            previousPaksh = curPaksh;
                        }
                    }
                    else
                    {
                        pTithiEnding.Add(rowIndex, 0);
                    }
                    // Back to the date's first row, so nakshatra rows line up with the tithi rows
                    // from the top.
                    rowIndex = dayStartRow;

                    // The first nakshatra row shows the one at searchDay, zero-based.
                    pNakshatra.Add(rowIndex, curNakshatra - 1);
                    nextIndex = Astronomy.Modulo(nakshatraNumber + 1, 27d);
                    // The target is (nakshatra + 1) * 40 / 3 degrees: nakshatra 5 seeks 80
                    // degrees.
                    transitTime = CalculateTransit(nakshatraEndTime, nextIndex * 40d / 3d, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref transitTime);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref nakshatraEndTime);
                            pNEnding.Add(rowIndex, nakshatraEndTime);
                            searchDay = transitTime;
                            nextIndex = Astronomy.Modulo(nextIndex + 1d, 27d);
                            // curNakshatra is the nakshatra entered at the boundary, with 0 read as 27, and
                            // it is stored in the row opened below.
                            curNakshatra = (short)nextIndex;
                            if (curNakshatra == 0)
                            {
                                curNakshatra = 27;
                            }
                            transitTime = CalculateTransit(searchDay, nextIndex * 40d / 3d, 2, 1);
                            nakshatraEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = Math.Max(lastRowIndex, rowIndex + 1);
                            rowIndex++;
                            // Rows not opened by the tithi loop get the date columns plus the
                            // paksha, month and adhikFlag state left by the tithi loop, so every table
                            // has the same keys.
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                                pPaksh.Add(rowIndex, curPaksh - 1);
                                pChMah.Add(rowIndex, currentMonth);
                                pAdhik.Add(rowIndex, adhikFlag);
                            }
                            pNakshatra.Add(rowIndex, curNakshatra - 1);
                        }
                    }
                    else
                    {
                        pNEnding.Add(rowIndex, 0);
                    }
                    // Back to the date's first row for the yoga columns.
                    rowIndex = dayStartRow;

                    // Same yoga search as CallYogaReport, but starting from the yogaEndTime cursor taken
                    // at searchDay.
                    nextIndex = Astronomy.Modulo(yogaNumber + 1, 27d);
                    transitTime = CalculateTransit(yogaEndTime, nextIndex * 40d / 3d, 4, 1);
                    yogaEndTime = ToLocalHours(ref transitTime);
                    curYoga = (short)nextIndex;
                    if (curYoga == 0)
                    {
                        curYoga = 27;
                    }
                    pYoga.Add(rowIndex, curYoga - 1);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref yogaEndTime);
                            pYEnding.Add(rowIndex, yogaEndTime);
                            searchDay = transitTime;
                            nextIndex = Astronomy.Modulo(nextIndex + 1d, 27d);
                            transitTime = CalculateTransit(searchDay, nextIndex * 40d / 3d, 4, 1);
                            yogaEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = Math.Max(lastRowIndex, rowIndex + 1);
                            rowIndex++;
                            // Rows opened only by the yoga loop receive the same copied columns as
                            // the nakshatra rows.
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                                pPaksh.Add(rowIndex, curPaksh - 1);
                                pChMah.Add(rowIndex, currentMonth);
                                pAdhik.Add(rowIndex, adhikFlag);
                            }
                            curYoga = (short)nextIndex;
                            if (curYoga == 0)
                            {
                                curYoga = 27;
                            }
                            pYoga.Add(rowIndex, curYoga - 1);
                        }
                    }
                    else
                    {
                        pYEnding.Add(rowIndex, 0);
                    }
                    // Back to the date's first row for the karan columns.
                    rowIndex = dayStartRow;

                    // Karans fill two table pairs. pKaran/pKEnding get only the karan at searchDay and
                    // at most one ending. pKaran2/pKEnding2 start with the following karan and
                    // list any later ones through their own loop.
                    nextIndex = Astronomy.Modulo(karanNumber + 1, 60d);
                    transitTime = CalculateTransit(karanEndTime, nextIndex * 6d, 3, 1);
                    karanEndTime = ToLocalHours(ref transitTime);
                    pKaran.Add(rowIndex, curKaran - 1);
                    if (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        pKEnding.Add(rowIndex, karanEndTime);
                    }
                    else
                    {
                        pKEnding.Add(rowIndex, 0);
                    }
                    // The first pKaran2 row stores the karan after the one at searchDay, mapped at the
                    // top of the pass.
                    pKaran2.Add(rowIndex, secondKaran - 1);
                    // searchDay moves to the first karan boundary whether or not it fell before nextSunRiseDay, and
                    // the second column's search continues from there.
                    searchDay = transitTime;
                    secondKaran = (short)nextIndex;
                    if (secondKaran == 0)
                    {
                        secondKaran = 10;
                    }
                    else if (secondKaran > 56)
                    {
                        secondKaran -= 50;
                    }
                    else
                    {
                        secondKaran = (short)((secondKaran - 1) % 7);
                    }
                    curKaran = (short)(secondKaran + 1);
                    // The second column's boundary is the one after the first boundary: raw 8
                    // first seeks 54 degrees, then 60.
                    nextIndex = Astronomy.Modulo(nextIndex + 1d, 60d);
                    transitTime = CalculateTransit(searchDay, nextIndex * 6d, 3, 1);
                    karanEndTime = ToLocalHours(ref transitTime);
                    dayStartRow = rowIndex;
                    if (transitTime < nextSunRiseDay)
                    {
                        while (true)
                        {
                            AdjustAfterMidnight(ref karanEndTime);
                            // The ending for a row may already exist because each row opened below
                            // is written there first; the update replaces it, since Add would
                            // throw.
                            if (pKEnding2.Contains(rowIndex))
                            {
                                pKEnding2[rowIndex] = karanEndTime;
                            }
                            else
                            {
                                pKEnding2.Add(rowIndex, karanEndTime);
                            }
                            searchDay = transitTime;
                            // secondKaran is the karan entered at the boundary just crossed, mapped as at
                            // the top: 0 to 10, 57-59 to 7-9, others by (k - 1) % 7.
                            secondKaran = (short)nextIndex;
                            if (secondKaran == 0)
                            {
                                secondKaran = 10;
                            }
                            else if (secondKaran > 56)
                            {
                                secondKaran -= 50;
                            }
                            else
                            {
                                secondKaran = (short)((secondKaran - 1) % 7);
                            }
                            curKaran = (short)(secondKaran + 1);
                            nextIndex = Astronomy.Modulo(nextIndex + 1d, 60d);
                            transitTime = CalculateTransit(searchDay, nextIndex * 6d, 3, 1);
                            karanEndTime = ToLocalHours(ref transitTime);
                            if (!(transitTime < nextSunRiseDay))
                            {
                                break;
                            }
                            lastRowIndex = Math.Max(lastRowIndex, rowIndex + 1);
                            rowIndex++;
                            if (!pDayArr.Contains(rowIndex))
                            {
                                pDayArr.Add(rowIndex, piday.Day);
                                pDay.Add(rowIndex, weekdayIndex);
                                pPaksh.Add(rowIndex, curPaksh - 1);
                                pChMah.Add(rowIndex, currentMonth);
                                pAdhik.Add(rowIndex, adhikFlag);
                            }
                            pKaran2.Add(rowIndex, curKaran - 1);
                            // The row just opened gets the next raw ToLocalHours result here. The following
                            // pass always runs AdjustAfterMidnight on it and replaces it at the Contains check
                            // above.
                            pKEnding2.Add(rowIndex, karanEndTime);
                        }
                    }
                    else
                    {
                        // 0 marks a date whose second karan does not end before nextSunRiseDay.
                        pKEnding2.Add(rowIndex, 0);
                    }
                    rowIndex = dayStartRow;

                    // The Moon sign takes a single boundary per date: the row shows the sign
                    // entered if the boundary falls before nextSunRiseDay, else the sign at searchDay, with at most
                    // one ending.
                    nextIndex = Astronomy.Modulo(moonRasiNo, 12d);
                    transitTime = CalculateTransit(moonRasiEndTime, nextIndex * 30d, 2, 1);
                    moonRasiEndTime = ToLocalHours(ref transitTime);
                    int rashiNumber = 0;
                    if (transitTime < nextSunRiseDay)
                    {
                        rashiNumber = moonRasiNo % 12;
                    }
                    else
                    {
                        rashiNumber = moonRasiNo - 1;
                    }
                    pRashi.Add(rowIndex, rashiNumber);
                    if (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref moonRasiEndTime);
                        pREnding.Add(rowIndex, moonRasiEndTime);
                    }
                    else
                    {
                        pREnding.Add(rowIndex, 0);
                    }
                    // After all columns, the next date starts past the larger of the first row and
                    // lastRowIndex.
                    piday = astro.AddDaystoDate(piday, 1);
                    if (lastRowIndex > rowIndex)
                    {
                        rowIndex = lastRowIndex;
                    }
                    rowIndex++;
                }
            }
            catch (Exception)
            {
            }
            // One past the last row written, or the row reached when an exception stopped the
            // month.
            return rowIndex;
        }
    }
}
