/*
 * Computes Jain-style panchang report tables and planetary sign-entry lists on top of the
 * Astronomy routines. CallPanchang3ReportJain walks from the given date to the end of its month,
 * taking each day's sunrise and the sun and moon longitudes there. It records tithi, nakshatra,
 * yoga, karana and moon-sign values with their ending times into parallel Hashtables keyed by one
 * shared row number, and opens extra rows when more endings fall before the next sunrise. It uses
 * class fields such as searchDay, SunDeg, MonDeg and adhikFlag as scratch state shared with
 * CalcAdhikFlag and CalcSolarDay, so those helpers overwrite values the caller also reads. The two
 * planet methods turn the step lists from ListStepsWithStations and ListStepsWithStations2 into
 * sign, nakshatra and quarter numbers over a window starting at the given date.
 */
namespace DallaRa
{
    using System;
    using System.Collections;


    /// <summary>
    /// Summary description for Panchang
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Fills rows for each sunrise from piday through the last day of its month and returns the
        /// number of rows used, which bounds every table's keys. All tables share row numbers: a
        /// day begins at row l2, and when two successive endings of the same quantity fall before
        /// the next sunrise, the later value goes into row l2 + 1 and so on. Ending columns hold 0
        /// when the value runs past the next sunrise.
        /// </summary>
        public int CallPanchang3ReportJain(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pRashi, out Hashtable pREnding, out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pMoonRise, out Hashtable pMoonSet, out Hashtable pJainTithi, out Hashtable pAdhik, out Hashtable pJainYoga, out Hashtable pKaran2, out Hashtable pKEnding2, out Hashtable pPunjabiTithi)
        {
            // A fresh Astronomy instance serves sunrise, longitude and moonrise calls; its
            // daysInMonth table is read after GregorianCalendar is called.
            Astronomy ai = new Astronomy();
            int i = 0 ;
            // mr and ms receive the moonrise and moonset strings for each day.
            string mr = string.Empty;
            string ms = string.Empty;
            TmType mu;
            mu = new TmType();
            // bx, by and bz hold the day's sunrise, sunset and day length, stored in pSunRise,
            // pSunSet and pDayDuration.
            double bx = 0;
            double by = 0;
            double bz = 0;
            // cf and cb are floor indexes of the moon longitude and of the moon-plus-sun sum in
            // 40/3-degree steps (0 to 26); cc is the moon-minus-sun angle in 6-degree steps (0 to
            // 59) and tithiIdx the same angle in 12-degree steps (0 to 29).
            short cb = 0;
            short cc = 0;
            short cf = 0;
            short tithiIdx = 0;
            // pd is reused: first as the 30-degree month bucket from CalcAdhikFlag, then as the
            // moment returned by each CalculateTransit search.
            double pd = 0;
            double cn = 0;
            double alt = 0;
            // transitIdx is the index whose boundary angle is being searched; prevIdx keeps the
            // one just crossed so a new row can be labelled with it.
            double transitIdx = 0;
            double prevIdx = 0;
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
            pJainTithi = new Hashtable();
            pAdhik = new Hashtable();
            pJainYoga = new Hashtable();
            pPunjabiTithi = new Hashtable();
            pMoonRise = new Hashtable();
            pMoonSet = new Hashtable();
            double d = 0;
            // These assignments change shared global settings and stay in effect after the method
            // returns.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;
            mu.Hour = 12;
            mu.Minute = 0;
            mu.Second = 0; // at 12:00:00, as many say correct
            // row is the next free row and the return value; l2 keeps the current day's first row
            // and l3 the highest row any section has reached.
            int row = 0;
            int l2 = 0;
            int l3 = 0;
            double l = 0;
            // Longitudes at a tithi change, used only to recompute the month for an extra row when
            // the paksha changes.
            double sunRadiusDeg = 0;
            double monRadiusDeg = 0;
            double ltb = 0;
            short l4 = 0;
            short l5 = 0;
            try
            {
                ai.GregorianCalendar(piday.Year);
                int l1 = ai.daysInMonth[(int)piday.Month];
                // Days from piday to month end inclusive; e.g. the 20th of a 31-day month gives 31
                // - 20 + 1 = 12 passes.
                int l6 = l1 - piday.Day + 1;
                // l9 holds the paksha of the last tithi row and l7 its month, so extra rows only
                // recompute the month when the paksha changes.
                short l9 = 0;
                short l7 = 0;
                for (i = 0; i < l6; i++)
                {
                    // Day number at noon of piday; searchDay becomes that day's sunrise, and
                    // nextSunRiseDay, found from searchDay + 1.5 days, is the limit every ending
                    // search below compares against.
                    d = ai.Days(piday, mu);
                    searchDay = ai.SunRise(d);
                    bx = searchDay;
                    nextSunRiseDay = ai.SunRise(searchDay + 1.5d);
                    by = ai.SunSet(searchDay);
                    // Day length is TimeNum of sunset minus TimeNum of sunrise.
                    bz = ai.TimeNum(by) - ai.TimeNum(bx);
                    SunDeg = ai.CalcDegreePanchang((int)1, searchDay);
                    MonDeg = ai.CalcDegreePanchang((int)2, searchDay);
                    // E.g. a moon-minus-sun angle of 200 degrees gives tithiIdx 16, which below
                    // becomes tithi 16 % 15 + 1 = 2 and curPaksh 1 before the increment.
                    tithiIdx = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                    cf = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                    cb = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360d) * 3d / 40d);
                    cc = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    curTithi = (short)((tithiIdx % 15) + 1);
                    // curNakshatra runs 1 to 27: cf = 26 gives 27 mod 27 = 0, turned into 27
                    // below.
                    curNakshatra = (short)Astronomy.Modulo(cf + 1d, 27d);
                    // l5 is a 28-slot variant of cf used only for the Jain yoga: indexes above 20
                    // move up one, leaving slot 21 free for the fixed longitude window below.
                    l5 = cf;
                    if (l5 > 20)
                    {
                        l5++;
                    }

                    // A moon longitude strictly inside this fixed window takes slot 21 whatever cf
                    // is.
                    var newMoonPMDeg = 276.6666666666667;
                    var newMoonEMDeg = 280.88888888888886;
                    if (MonDeg > newMoonPMDeg && MonDeg < newMoonEMDeg)
                    {
                        l5 = 21;
                    }
                    if (curNakshatra == 0)
                    {
                        curNakshatra = 27;
                    }
                    // curYoga is replaced from cb again in the yoga section before it is stored.
                    curYoga = (short)(cb + 1);
                    // moonRasiNo counts the moon's sign from 1; e.g. 95 degrees gives 4.
                    moonRasiNo = (short)Math.Floor(MonDeg / 30d) + 1;
                    // Maps the 6-degree index to a karana number: 0 gives 10, 57 to 59 give 7 to
                    // 9, and 1 to 56 cycle through 0 to 6; curKaran adds one, e.g. cc = 16 gives
                    // 15 % 7 = 1 and curKaran 2, cc = 58 gives 8 and curKaran 9.
                    if (cc == 0)
                    {
                        cc = 10;
                    }
                    else if (cc > 56)
                    {
                        cc = (short)(cc - 50);
                    }
                    else
                    {
                        cc = (short)((cc - 1) % 7);
                    }
                    curKaran = (short)(cc + 1);

                    // secondKaran applies the same mapping to the next 6-degree index, wrapping 59
                    // to 0; cc is then restored to the current index for the karana ending search.
                    cc = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);
                    cc = (short)((cc + 1) % 60);

                    if (cc == 0)
                    {
                        cc = 10;
                    }
                    else if (cc > 56)
                    {
                        cc = (short)(cc - 50);
                    }
                    else
                    {
                        cc = (short)((cc - 1) % 7);
                    }
                    secondKaran = (short)(cc + 1);
                    cc = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 6d);

                    // CalcAdhikFlag also sets the adhikFlag field and writes the 30-degree bucket
                    // into pd; chaitradiMah = (pd + 1) % 12 is incremented below and stored minus
                    // one, so pChMah receives (pd + 1) % 12.
                    adhikFlag = CalcAdhikFlag(ref pd, MonDeg, SunDeg, searchDay);

                    // curPaksh is 0 for tithi indexes 0 to 14 and 1 for 15 to 29; it is
                    // incremented below and always stored minus one.
                    curPaksh = (short)Math.Floor(tithiIdx / 15d);
                    chaitradiMah = (short)((pd + 1d) % 12);

                    CallForSamvat(piday, out chaitradiSamvat);
                    chaitradiMah++;
                    curPaksh++;

                    // The saka year is derived as the samvat value returned by CallForSamvat minus
                    // 135.
                    chaitradiSaka = chaitradiSamvat - 135;
                    // weekdayIndex comes from the sunrise day number shifted by dZone / 360 and
                    // reduced modulo 7.
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                    short lt = 0;
                    // Jain yoga slot: l5 minus four per weekday, wrapped into 0 to 27; e.g. l5 =
                    // 23 on weekdayIndex 1 gives 19.
                    lt = (short)(l5 - (weekdayIndex * 4));
                    lt = (short)Astronomy.Modulo(lt, 28d);
                    pJainYoga.Add(row, lt);

                    //''===========================  Punjabi Tithi
                    calendarTithi = CalcSolarDay(d);
                    //--Set the value in hashtable
                    pPunjabiTithi.Add(row, calendarTithi);
                    //''-------------------------------
                    ltb = searchDay + 2.4d / 24d;
                    // The Jain tithi is read 2.4 hours (0.1 day) after sunrise; recomputing SunDeg
                    // here also replaces the value CalcSolarDay left in that field. cn is the
                    // 12-degree index and l4 its tithi number 1 to 15.
                    SunDeg = ai.CalcDegreePanchang((int)1, ltb);
                    MonDeg = ai.CalcDegreePanchang((int)2, ltb);
                    cn = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                    l4 = (short)((cn % 15) + 1);
                    //' jain tithi
                    pJainTithi.Add(row, l4);

                    pChSamvat.Add(row, chaitradiSamvat);
                    pChSaka.Add(row, chaitradiSaka);
                    pChMah.Add(row, chaitradiMah - 1);
                    pAdhik.Add(row, adhikFlag);
                    pTithi.Add(row, curTithi);
                    pDayArr.Add(row, piday.Day);
                    pSunRise.Add(row, bx);
                    pSunSet.Add(row, by);
                    pDay.Add(row, weekdayIndex);
                    pDayDuration.Add(row, bz);
                    // Moon rise and set are computed for piday at the active latitude and
                    // longitude.
                    ai.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref mr, ref ms);
                    pMoonRise.Add(row, mr);
                    pMoonSet.Add(row, ms);
                    // Each section's search starts at this day's sunrise; the moon-sign search
                    // starts a tiny fraction of a day earlier.
                    tithiEndTime = searchDay;
                    nakshatraEndTime = searchDay;
                    yogaEndTime = searchDay;
                    karanEndTime = searchDay;
                    moonRasiEndTime = searchDay - 0.00001d;

                    // Targets the end of the current tithi at (tithiIdx + 1) * 12 degrees of the
                    // moon-minus-sun angle, wrapped at 30 steps; e.g. tithiIdx 4 searches for 60
                    // degrees, tithiIdx 29 for 0.
                    transitIdx = Astronomy.Modulo(tithiIdx + 1d, 30d);
                    pd = CalculateTransit(tithiEndTime, transitIdx * 12d, 3, 1);
                    tithiEndTime = ToLocalHours(ref pd);
                    pPaksh.Add(row, curPaksh - 1);
                    l9 = curPaksh;
                    l7 = (short)(chaitradiMah - 1);
                    l2 = row;
                    // An ending at or after the next sunrise means this tithi lasts through the
                    // day, recorded as 0.
                    if (pd >= nextSunRiseDay)
                    {
                        pTithiEnding.Add(row, 0);
                    }
                    // Each pass stores the ending found, then searches for the end of the
                    // following tithi from that moment; a new row is opened only if that one also
                    // ends before the next sunrise, labelled from prevIdx, the index just entered,
                    // e.g. crossing index 5 gives tithi 6.
                    while (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref tithiEndTime);
                        pTithiEnding.Add(row, tithiEndTime);
                        searchDay = pd;
                        prevIdx = transitIdx;
                        transitIdx = Astronomy.Modulo(transitIdx + 1d, 30d);
                        pd = CalculateTransit(searchDay, transitIdx * 12d, 3, 1);
                        tithiEndTime = ToLocalHours(ref pd);
                        if (pd >= nextSunRiseDay)
                        {
                            break;
                        }
                        // l3 tracks the highest row used so the next day starts after every
                        // section's extra rows.
                        l3 = Math.Max(l3, row + 1);
                        row = row + 1;
                        // Another section may already have created this row; Hashtable.Add throws
                        // on a duplicate key, so the day columns are added only once.
                        if (!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row, piday.Day);
                            pDay.Add(row, weekdayIndex);
                        }
                        l = (short)((prevIdx % 15d) + 1);
                        curPaksh = (short)Math.Floor(prevIdx / 15);
                        curPaksh++;
                        pTithi.Add(row, l);
                        pPaksh.Add(row, curPaksh - 1);

                        // The month is recomputed only when the paksha changes at this tithi
                        // change, using longitudes at the transit moment and nextSunRiseDay as
                        // start; alt receives the 30-degree bucket.
                        if (l9 == curPaksh)
                        {
                            l7 = (short)(chaitradiMah - 1);
                        }
                        else
                        {
                            sunRadiusDeg = ai.CalcDegreePanchang((int)1, pd);
                            monRadiusDeg = ai.CalcDegreePanchang((int)2, pd);
                            adhikFlag = CalcAdhikFlag(ref alt, monRadiusDeg, sunRadiusDeg, nextSunRiseDay);
                            l7 = (short)((alt + 1) % 12);
                        }
                        pChMah.Add(row, l7);
                        pAdhik.Add(row, adhikFlag);
                        l9 = curPaksh;
                    }
                    // Every section restarts at the day's first row so their extra rows line up
                    // side by side.
                    row = l2;

                    //"------------------------------  Nakshtra -------------------------------
                    pNakshatra.Add(row, curNakshatra - 1);
                    // Targets the next nakshatra boundary at (cf + 1) * 40/3 degrees of moon
                    // longitude; cf = 26 wraps to 0 degrees.
                    transitIdx = Astronomy.Modulo(cf + 1d, 27d);
                    pd = CalculateTransit(nakshatraEndTime, transitIdx * 40d / 3d, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref pd);
                    if (pd >= nextSunRiseDay)
                    {
                        pNEnding.Add(row, 0);
                    }
                    while (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref nakshatraEndTime);
                        pNEnding.Add(row, nakshatraEndTime);
                        searchDay = pd;
                        transitIdx = Astronomy.Modulo(transitIdx + 1d, 27d);
                        // curNakshatra is advanced before the next search, so a row added below
                        // carries the nakshatra that has just begun.
                        curNakshatra = (short)transitIdx;
                        if (curNakshatra == 0)
                        {
                            curNakshatra = 27;
                        }
                        pd = CalculateTransit(searchDay, transitIdx * 40d / 3d, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref pd);
                        if (pd >= nextSunRiseDay)
                        {
                            break;
                        }
                        l3 = Math.Max(l3, row + 1);
                        row = row + 1;
                        // Rows opened only by this section copy the paksha, month and adhik values
                        // last set by the tithi section.
                        if (!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row, piday.Day);
                            pDay.Add(row, weekdayIndex);
                            pPaksh.Add(row, curPaksh - 1);
                            pChMah.Add(row, l7);
                            pAdhik.Add(row, adhikFlag);
                        }
                        pNakshatra.Add(row, curNakshatra - 1);
                    }
                    row = l2;

                    // "-------------------------- Yoga -----------------------------
                    transitIdx = Astronomy.Modulo(cb + 1d, 27d);
                    // Yoga boundaries are 40/3-degree steps of the moon-plus-sun sum; curYoga is
                    // the target index with 0 shown as 27, stored minus one, so it equals cb
                    // within 0 to 26.
                    pd = CalculateTransit(yogaEndTime, transitIdx * 40d / 3d, 4, 1);
                    yogaEndTime = ToLocalHours(ref pd);
                    curYoga = (short)transitIdx;
                    if (curYoga == 0)
                    {
                        curYoga = 27;
                    }
                    pYoga.Add(row, curYoga - 1);
                    if (pd >= nextSunRiseDay)
                    {
                        pYEnding.Add(row, 0);
                    }
                    while (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref yogaEndTime);
                        pYEnding.Add(row, yogaEndTime);

                        searchDay = pd;
                        transitIdx = Astronomy.Modulo(transitIdx + 1d, 27d);
                        pd = CalculateTransit(searchDay, transitIdx * 40d / 3d, 4, 1);
                        yogaEndTime = ToLocalHours(ref pd);
                        if (pd >= nextSunRiseDay)
                        {
                            break;
                        }
                        l3 = Math.Max(l3, row + 1);
                        row = row + 1;
                        if (!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row, piday.Day);
                            pDay.Add(row, weekdayIndex);
                            pPaksh.Add(row, curPaksh - 1);
                            pChMah.Add(row, l7);
                            pAdhik.Add(row, adhikFlag);
                        }
                        curYoga = (short)transitIdx;
                        if (curYoga == 0)
                        {
                            curYoga = 27;
                        }
                        pYoga.Add(row, curYoga - 1);
                    }
                    row = l2;

                    // Karana boundaries are 6-degree steps of the moon-minus-sun angle, 60 per
                    // cycle; e.g. cc = 16 searches for 102 degrees.
                    transitIdx = Astronomy.Modulo(cc + 1d, 60d);
                    pd = CalculateTransit(karanEndTime, transitIdx * 6d, 3, 1);
                    karanEndTime = ToLocalHours(ref pd);

                    pKaran.Add(row, curKaran - 1);
                    // The first karana column gets only this one ending per day and never opens
                    // extra rows.
                    if (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        pKEnding.Add(row, karanEndTime);
                    }
                    else
                    {
                        pKEnding.Add(row, 0);
                    }

                    // searchDay moves to the first karana's end so the second karana's end is
                    // searched from there.
                    pKaran2.Add(row, secondKaran - 1);
                    searchDay = pd;
                    // secondKaran is remapped from the index just entered with the same rule as
                    // above.
                    secondKaran = (short)transitIdx;

                    if (secondKaran == 0)
                    {
                        secondKaran = 10; // for vishti karan
                    }
                    else if (secondKaran > 56)
                    {
                        secondKaran = (short)(secondKaran - 50);
                    }
                    else
                    {
                        secondKaran = (short)((secondKaran - 1) % 7);

                    }
                    curKaran = (short)(secondKaran + 1);

                    // Searches for the end of the second karana.
                    transitIdx = Astronomy.Modulo(transitIdx + 1d, 60d);
                    pd = CalculateTransit(searchDay, transitIdx * 6d, 3, 1);
                    karanEndTime = ToLocalHours(ref pd);

                    if (pd >= nextSunRiseDay)
                    {
                        pKEnding2.Add(row, 0);
                    }
                    while (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        // Rows opened by this loop already hold their ending, so the first write
                        // of the next pass hits an existing key and must assign instead of Add.
                        if (pKEnding2.Contains(row))
                        {
                            pKEnding2[row] = karanEndTime;
                        }
                        else
                        {
                            pKEnding2.Add(row, karanEndTime);
                        }

                        searchDay = pd;

                        secondKaran = (short)transitIdx;

                        if (secondKaran == 0)
                        {
                            secondKaran = 10;
                        }
                        else if (secondKaran > 56)
                        {
                            secondKaran = (short)(secondKaran - 50);
                        }
                        else
                        {
                            secondKaran = (short)((secondKaran - 1) % 7);

                        }
                        curKaran = (short)(secondKaran + 1);

                        transitIdx = Astronomy.Modulo(transitIdx + 1d, 60d);
                        pd = CalculateTransit(searchDay, transitIdx * 6d, 3, 1);

                        karanEndTime = ToLocalHours(ref pd);
                        if (pd >= nextSunRiseDay)
                        {
                            break;
                        }
                        l3 = Math.Max(l3, row + 1);
                        row = row + 1;
                        if (!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row, piday.Day);
                            pDay.Add(row, weekdayIndex);
                            pPaksh.Add(row, curPaksh - 1);
                            pChMah.Add(row, l7);
                            pAdhik.Add(row, adhikFlag);
                        }

                        pKaran2.Add(row, curKaran - 1);
                        pKEnding2.Add(row, karanEndTime);
                    }

                    //'end of Karan ==========================================
                    row = l2;

                    //'Rashi
                    transitIdx = Astronomy.Modulo(moonRasiNo, 12d);
                    // The moon-sign search targets the start of the next sign at (moonRasiNo mod
                    // 12) * 30 degrees; e.g. moonRasiNo 4 targets 120 degrees.
                    pd = CalculateTransit(moonRasiEndTime, transitIdx * 30d, 2, 1);
                    moonRasiEndTime = ToLocalHours(ref pd);
                    int l15 = 0;
                    // l15 is the stored 0-based sign: the next sign if its boundary falls before
                    // the next sunrise, else the current one; in the example 4 or 3.
                    if (pd < nextSunRiseDay)
                    {
                        l15 = moonRasiNo % 12;
                    }
                    else
                    {
                        l15 = moonRasiNo - 1;
                    }

                    pRashi.Add(row, l15);

                    if (pd < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref moonRasiEndTime);
                        pREnding.Add(row, moonRasiEndTime);
                    }
                    else
                    {
                        pREnding.Add(row, 0);
                    }

                    // The next day begins one past the highest row used; e.g. a day starting at
                    // row 5 that opened row 6 lets the next day start at 7.
                    piday = ai.AddDaystoDate(piday, 1);
                    if (l3 > row)
                    {
                        row = l3;
                    }
                    row++;
                }
            }
            catch (Exception)
            {
            }
            // If any call throws, the loop stops and the row count reached so far is returned with
            // the tables partly filled.
            return row;
        }
        /// <summary>
        /// Returns 0, 1, 2, 3 or 4 and also stores it in the adhikFlag field. The moon-minus-sun
        /// angle, moved into -180 to 180, goes with startTime to FindNewMoon, which may change both
        /// by reference; the resulting angle is split into a 30-degree bucket, returned through
        /// monthNum, and tp, the degrees inside it, e.g. 61.5 gives bucket 2 and tp 1.5.
        /// Neighbouring searches at shifts of -360 and +360 run only when tp is within 3 degrees of
        /// a bucket edge.
        /// </summary>
        private short CalcAdhikFlag(ref double monthNum, double moonDeg, double sunDeg, double startTime)
        {
            double tp = 0;
            monthNum = Astronomy.Modulo(moonDeg - sunDeg, 360d);
            if (monthNum >= 180)
            {
                monthNum = monthNum - 360d;
            }


            double shift;

            double time = startTime;
            FindNewMoon(ref time, ref monthNum);
            tp = Astronomy.Modulo(monthNum, 30d);
            monthNum = Math.Floor((monthNum / 30d));

            adhikFlag = 0;
            // Near a bucket's start, 1 is set when the -360 search lands above 27 degrees in its
            // bucket and 3 is added when the +360 search does, so both together give 4.
            if (tp < 3d)
            {
                shift = -360;
                // time is restored between the two searches because FindNewMoon takes it by
                // reference.
                double savedTime = time;
                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) > 27)
                {
                    adhikFlag = 1;
                }
                time = savedTime;
                shift = 360d;
                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) > 27)
                {
                    adhikFlag = (short)(adhikFlag + 3);
                }
            }
            else if (tp > 27d)
            {
                // Near a bucket's end, 2 is set when the +360 search lands below 3 degrees in its
                // bucket.
                shift = 360;
                double savedTime = time;
                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) < 3)
                {
                    adhikFlag = 2;
                }
            }
            return adhikFlag;
        }
        /// <summary>
        /// Same bucket split as CalcAdhikFlag, but the angle is not moved into -180 to 180 and the
        /// adhikFlag field is left alone. Near a bucket's start only the -360 search is checked
        /// (1); near its end the +360 search gives 2 and the -360 search, run from the restored
        /// time, adds 3 when it lands below 3 degrees.
        /// </summary>
        private short CalcAdhikFlagAlt(ref double monthNum, double moonDeg, double sunDeg, double startTime)
        {

            double tp = 0;
            double shift; double time; double savedTime;
            short dt = 0;
            monthNum = Astronomy.Modulo(moonDeg - sunDeg, 360d);
            time = startTime;
            FindNewMoon(ref time, ref monthNum);
            tp = Astronomy.Modulo(monthNum, 30d);
            monthNum = Math.Floor((monthNum / 30d));

            dt = 0;
            if (tp < 3d)
            {
                shift = -360;
                savedTime = time;

                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) > 27)
                {
                    dt = 1;
                }
            }
            else if (tp > 27d)
            {
                shift = 360;
                savedTime = time;
                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) < 3d)
                {
                    dt = 2;
                }

                time = savedTime;
                shift = -360;
                FindNewMoon(ref time, ref shift);
                if (Astronomy.Modulo(shift, 30d) < 3d)
                {
                    dt = (short)(dt + 3);
                }
            }
            return dt;
        }
        /// <summary>
        /// Counts days since the sun entered its current 30-degree sign, as of the sunrise found
        /// from startDay + 1, with a minimum of 1; returns 0 if an Astronomy call throws. It
        /// overwrites the SunDeg field.
        /// </summary>
        private int CalcSolarDay(double startDay)
        {
            double rise = 0;
            int iter;
            int days = 0;
            try
            {
                Astronomy astro = new Astronomy();
                rise = startDay;
                rise = astro.SunRise(rise + 1d);
                double time = rise;
                SunDeg = astro.CalcDegreePanchang((int)1, time);
                double sunRise, diff;
                // sign is the current 30-degree sign and diff the degrees already travelled in it.
                double sign = Math.Floor(SunDeg / 30d);
                diff = SunDeg - sign * 30d;
                iter = 1;
                // Steps time back by diff * 365.25 / 360 days, about one day per degree, for up to
                // 10 passes, wrapping diff into -180 to 180 so an overshoot is stepped forward
                // again; setting iter to 99 ends the loop once diff is under 0.0001 degree.
                while (iter <= 10)
                {
                    time = time - diff * 365.25d / 360d;
                    SunDeg = astro.CalcDegreePanchang((int)1, time);
                    diff = SunDeg - sign * 30d;
                    if (diff > 180)
                    {
                        diff = diff - 360d;
                    }
                    else if (diff < -180)
                    {
                        diff = diff + 360d;
                    }
                    if (Math.Abs(diff) < 0.0001d)
                    {
                        iter = 99;
                    }
                    iter++;
                }
                // If the sunrise found for the ingress time comes after it, one day is taken off;
                // the count is rise minus that time rounded to nearest, e.g. 4.02 + 0.5 floors to
                // 4.
                sunRise = astro.SunRise(time);
                if (sunRise > time)
                {
                    time = sunRise - 1d;
                }
                else
                {
                    time = sunRise;
                }
                diff = rise - time;
                diff = diff +
                .5;
                days = Convert.ToInt32(Math.Floor(diff));
                // An ingress at the same sunrise counts as day 1.
                if (days == 0)
                {
                    days = 1;
                }
            }

            catch (Exception)
            {
            }
            return days;
        }
        /// <summary>
        /// Lists the planet's sign and nakshatra at each step from ListStepsWithStations over a
        /// window from noon of piday to 16 months on, returning the step count. With no steps,
        /// entry 0 comes from pDeg[0]; if the first step lies beyond 12 months, a single entry is
        /// returned and the count is reported as 0.
        /// </summary>
        public int CallPlanetRasiEntry(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {
            Astronomy ai = new Astronomy();
            TmType mu = GlobalFunction.ActiveSet.TOB;
            GlobalFunction.Lmt = 12964.0d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000d;
            mu.Hour = 12;
            mu.Minute = 0;
            mu.Second = 0; // at 12:00:00, as many say correct 
            double pd = ai.Days(piday, mu);
            // yr1 is the day number 12 months ahead minus one day and yr2 that of 16 months ahead
            // minus one day; e.g. the 15th of a month gives the 14th of the same month a year
            // later and the 14th four months after that.
            DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);
            DateTime dt = d.AddMonths(12);
            dt = dt.AddDays(-1);
            DtType vr;
            vr = new DtType();
            vr.Day = dt.Day;
            vr.Month = dt.Month;
            vr.Year = dt.Year;
            double yr1 = ai.Days(vr, mu);
            d = new DateTime(piday.Year, piday.Month, piday.Day);
            dt = d.AddMonths(16);
            dt = dt.AddDays(-1);
            vr = new DtType();
            vr.Day = dt.Day;
            vr.Month = dt.Month;
            vr.Year = dt.Year;
            double yr2 = ai.Days(vr, mu);
            int l2 = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable pDeg = new Hashtable();
            // ListStepsWithStations receives the window end yr2 and start pd and fills the step
            // days, longitudes and retro flags.
            l2 = ListStepsWithStations(PlnNo, yr2, pd, out MyDaysArr, out pDeg, out RetroArr, RetroFlag, RasiNakFlag);
            if (l2 == 0)
            {
                pSign[(object)0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d));
                pNak[(object)0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d));
            }
            // When the first step falls after yr1, PlnNo 8 or 9 report the buckets of pDeg[0]
            // itself and other planets one bucket lower, wrapped at 12 and 27.
            if (l2 > 0 && Convert.ToDouble(MyDaysArr[(object)0]) > yr1)
            {
                if (PlnNo == 8 | PlnNo == 9)
                {
                    pSign[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d), 12.0d));
                    pNak[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d), 27.0d));
                }
                else
                {
                    pSign[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d) - 1d, 12.0d));
                    pNak[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d) - 1d, 27.0d));
                }
                l2 = 0;
            }
            else
            {
                for (int l1 = 0; l1 < l2; l1++)
                {
                    // Steps with retro flag 0 are nudged back 0.0001 degree so a longitude exactly
                    // on a boundary falls in the lower bucket, e.g. 60 gives sign 1 rather than 2.
                    if (Convert.ToInt32(RetroArr[(object)l1]) == 0)
                    {
                        pDeg[(object)l1] = Astronomy.Modulo(Convert.ToDouble(pDeg[(object)l1]) - 0.0001d, 360d);
                    }
                    // Sign is 0 to 11 and nakshatra 0 to 26 in 40/3-degree steps; pDeg is then
                    // reduced to degrees within the sign.
                    pSign[(object)l1] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)l1]) / 30d));
                    pNak[(object)l1] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)l1]) * 3d / 40d));
                    pDeg[(object)l1] = Astronomy.Modulo(Convert.ToDouble(pDeg[(object)l1]), 30d); 
                }
            }
            return l2;
        }
        /// <summary>
        /// Same flow as CallPlanetRasiEntry, using ListStepsWithStations2 and also filling
        /// pCharanNo, the quarter of the nakshatra in 10/3-degree steps. Unlike that method it
        /// keeps the time of day from the active TOB setting instead of setting noon.
        /// </summary>
        public int CallPlanetCharanEntry(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak, out Hashtable pCharanNo)
        {
            Astronomy ai = new Astronomy();
            TmType mu = GlobalFunction.ActiveSet.TOB;
            GlobalFunction.Lmt = 12964.0d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000d;
            double pd = ai.Days(piday, mu);
            DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);
            DateTime dt = d.AddMonths(12);
            dt = dt.AddDays(-1);
            DtType vr;
            vr = new DtType();
            vr.Day = dt.Day;
            vr.Month = dt.Month;
            vr.Year = dt.Year;
            double yr1 = ai.Days(vr, mu);
            d = new DateTime(piday.Year, piday.Month, piday.Day);
            dt = d.AddMonths(16);
            dt = dt.AddDays(-1);
            vr = new DtType();
            vr.Day = dt.Day;
            vr.Month = dt.Month;
            vr.Year = dt.Year;
            double yr2 = ai.Days(vr, mu);
            int l2 = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            pCharanNo = new Hashtable();
            Hashtable pDeg = new Hashtable();
            l2 = ListStepsWithStations2(PlnNo, yr2, pd, out MyDaysArr, out pDeg, out RetroArr, RetroFlag, RasiNakFlag);
            if (l2 == 0)
            {
                pSign[(object)0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d));
                pNak[(object)0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d));
                // The quarter is the longitude in 10/3-degree steps minus four per nakshatra; e.g.
                // 50 degrees gives nakshatra 3 and 15 - 12 = 3.
                pCharanNo[(object)0] = Convert.ToInt32(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 10d) - Convert.ToByte(pNak[(object)0]) * 4);
            }
            if (l2 > 0 && Convert.ToDouble(MyDaysArr[(object)0]) > yr1)
            {
                if (PlnNo == 8 | PlnNo == 9)
                {
                    pSign[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d), 12d));
                    pNak[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d), 27d));
                    pCharanNo[(object)0] = Convert.ToInt32(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 10d) - Convert.ToByte(pNak[(object)0]) * 4);
                }
                else
                {
                    pSign[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) / 30d) - 1d, 12d));
                    pNak[(object)0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 40d) - 1d, 27d));
                    pCharanNo[(object)0] = Convert.ToInt32(Math.Floor(Convert.ToDouble(pDeg[(object)0]) * 3d / 10d) - Convert.ToByte(pNak[(object)0]) * 4);
                }
                l2 = 0;
            }
            else
            {
                for (int l1 = 0; l1 < l2; l1++)
                {
                    // The same boundary nudge applies to steps with retro flag 0 before sign,
                    // nakshatra and quarter are taken.
                    if (Convert.ToInt32(RetroArr[(object)l1]) == 0)
                    {
                        pDeg[(object)l1] = Astronomy.Modulo(Convert.ToDouble(pDeg[(object)l1]) - 0.0001d, 360d);
                    }
                    pSign[(object)l1] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)l1]) / 30d));
                    pNak[(object)l1] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDeg[(object)l1]) * 3d / 40d));
                    pCharanNo[(object)l1] = Convert.ToInt32(Math.Floor(Convert.ToDouble(pDeg[(object)l1]) * 3d / 10d) - Convert.ToByte(pNak[(object)l1]) * 4);
                    pDeg[(object)l1] = Astronomy.Modulo(Convert.ToDouble(pDeg[(object)l1]), 30d);
                }
            }
            return l2;
        }
    }
}
