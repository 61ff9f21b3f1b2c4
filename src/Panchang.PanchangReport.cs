/*
 * Builds month tables for a calendar report. Each report starts at piday, runs to the end of
 * piday's month, and fills Hashtables keyed by row number: sunrise and sunset, moon rise and set,
 * tithi, nakshatra, yoga, karan and rashi with end times, three eighth-of-day periods, or
 * ascendant sign end times. The methods share Panchang fields such as searchDay, nextSunRiseDay,
 * weekdayIndex, AscDeg and the current-element fields. Before computing they set the global
 * options OptSunRise and Lmt1, and most also switch OptCalculationMode. CallPanchangReport
 * classifies each sunrise, then uses CalculateTransit to find every boundary before the next
 * sunrise. CalculateAscTime is a separate iterative search for the time at which AscDeg reaches a
 * target degree.
 */
using System;
using System.Collections;
using DallaRa;


namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Moves MyDateTime step by step until AscDeg, as computed below, reaches EndDegree, and
        /// returns the final time. Dir sets the direction of the first step only: 1 goes forward
        /// and any other value goes back. Later steps take the shorter way round the circle.
        /// </summary>
        public double CalculateAscTime(double MyDateTime, double EndDegree, short Dir)
        {
            Astronomy GetAstronomy = default(Astronomy);
            short Loop = 0;


            double Diff = 0;
            // This is the step factor in days per degree of remaining gap: a 90-degree gap moves
            // the time by 90 * 0.00277 = 0.249 days.
            double JewishDept = 0.002770083102493075;
            try
            {
              GetAstronomy = new Astronomy();

                // With a custom ayanamsa index, the custom value (taken at ActiveSet.DayNum) is
                // stored in ActiveSet.Dayan. The house-cusp value is then shifted by the standard
                // ayanamsa plus nutation, minus that custom value.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    GlobalFunction.ActiveSet.Dayan = GetAstronomy.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                    AscDeg = GetAstronomy.CalcHouseCusps(MyDateTime) + GetAstronomy.CalcAyanamsa(MyDateTime) + GetAstronomy.CalcNutation(MyDateTime) - GlobalFunction.ActiveSet.Dayan;
                }
                else
                {
                    // Standard mode stores ayanamsa plus nutation in Dayan and uses the house-cusp
                    // value unchanged.
                    GlobalFunction.ActiveSet.Dayan = GetAstronomy.CalcAyanamsa(MyDateTime) + GetAstronomy.CalcNutation(MyDateTime);
                    AscDeg = GetAstronomy.CalcHouseCusps(MyDateTime);
                }
                // There are at most 19 steps, each recomputing AscDeg at the new time. After the
                // last step the time is returned without a further convergence check.
                for (Int16 LoopVar = 1; LoopVar < 20; LoopVar++)
                {
                    Loop = (short)(Loop + 1);
                    // From the second step on, the gap is wrapped into -180 to 180 so the search
                    // can move either way. For example, AscDeg 355 and EndDegree 5 give -350 + 360
                    // = 10 degrees.
                    if (Loop >= 2)
                    {
                        Diff = (EndDegree - AscDeg);
                        if (Diff > 180)
                            Diff -= 360;
                        else if (Diff < -180)
                            Diff = (360 + Diff);
                        Diff *= JewishDept;
                    }
                    else
                    {
                        // The first step follows Dir. Forward uses Modulo(EndDegree - AscDeg,
                        // 360): AscDeg 350 and EndDegree 10 give 20 degrees, 0.055 days ahead.
                        // Backward uses Modulo(350 - 10, 360) = 340 degrees and steps 0.94 days
                        // back.
                        if (Dir == 1)
                            Diff = Astronomy.Modulo(EndDegree - AscDeg, 360) * JewishDept;
                        else
                            Diff = Astronomy.Modulo(AscDeg - EndDegree, 360) * JewishDept * -1;
                        // A nonzero Tr360 replaces the first gap with Tr360 degrees in direction
                        // Dir. With Dir 0 the step is zero and the loop stops at once.
                        if (GlobalFunction.ActiveSet.Tr360 != 0)
                            Diff = GlobalFunction.ActiveSet.Tr360 * JewishDept * Dir;
                    }
                    // The search stops once a step is at most 0.000001 day, about 0.09 seconds.
                    if (Math.Abs(Diff) <= 0.000001)
                        break;
                    MyDateTime = MyDateTime + Diff;
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        GlobalFunction.ActiveSet.Dayan = GetAstronomy.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                        AscDeg = GetAstronomy.CalcHouseCusps(MyDateTime) + GetAstronomy.CalcAyanamsa(MyDateTime) + GetAstronomy.CalcNutation(MyDateTime) - GlobalFunction.ActiveSet.Dayan;
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.Dayan = GetAstronomy.CalcAyanamsa(MyDateTime) + GetAstronomy.CalcNutation(MyDateTime);
                        AscDeg = GetAstronomy.CalcHouseCusps(MyDateTime);
                    }
                }
            }
            catch (Exception)
            {
            }
            // This is also returned after a swallowed exception, carrying whatever estimate had
            // been reached.
            return MyDateTime;
        }

        /// <summary>
        /// Writes one row per day from piday to its month's end, keyed from 0. Each row holds the
        /// date string, the raw SunRise and SunSet values for the noon day number, and the moon
        /// rise and set strings for the site's latitude and longitude. Nothing is returned, and an
        /// exception leaves only the rows already written.
        /// </summary>
        public void CallMoonReport(DtType piday, out System.Collections.Hashtable pDayArr,
                                           out System.Collections.Hashtable pSunRise,
                                           out System.Collections.Hashtable pMoonRise,
                                           out System.Collections.Hashtable pSunSet, 
                                           out System.Collections.Hashtable pMoonSet)
        {
            Astronomy GetAstronomy = new Astronomy();
            int Index;
            string piMoonRise = string.Empty, piMoonSet = string.Empty;
            TmType tob = new TmType();
            int TotalIndex;

            pDayArr = new Hashtable();
            pSunRise = new Hashtable();
            pSunSet = new Hashtable();
            pMoonRise = new Hashtable();
            pMoonSet = new Hashtable();
            try
            {
                GetAstronomy.GregorianCalendar(piday.Year);
                // daysInMonth is read, by month number, after GregorianCalendar has run for
                // piday's year. The remaining days include piday itself, so the 20th of a 31-day
                // month gives 12 rows.
                TotalIndex = GetAstronomy.daysInMonth[piday.Month];
                Int32 TotalDaysOfMonth = TotalIndex - piday.Day + 1;
                double Days = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                tob.Hour = 12;
                tob.Minute = 0;
                tob.Second = 0;
                
                for (Index = 0; Index < TotalDaysOfMonth; Index++)
                {
                   Days = GetAstronomy.Days(piday, tob);
                   
                    pDayArr.Add(Index, piday.DateToStr());

                    // piMoonRise and piMoonSet are passed by ref and reused for every day. Each
                    // row stores the strings as they stand after this call.
                    GetAstronomy.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref piMoonRise, ref piMoonSet);
                    pMoonRise.Add(Index, piMoonRise);  
                    
                    pSunRise.Add(Index, GetAstronomy.SunRise(Days));
                    pMoonSet.Add(Index, piMoonSet);                    
                    pSunSet.Add(Index, GetAstronomy.SunSet(Days));
                    
                    // piday advances only after its row is written, which keeps key Index tied to
                    // the date stored in pDayArr.
                    piday = GetAstronomy.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the daily panchang table from piday to the month's end. Each day starts one row
        /// at sunrise, and extra rows follow when more than one tithi, nakshatra or yoga ends
        /// before the next sunrise. Returns the row count, which is one past the highest key.
        /// </summary>
        public int CallPanchangReport(DtType piday, out System.Collections.Hashtable pDayArr, 
                                               out System.Collections.Hashtable pDay, 
                                               out System.Collections.Hashtable pSunRise,
                                               out System.Collections.Hashtable pSunSet,
                                               out System.Collections.Hashtable pDayDuration,
                                               out System.Collections.Hashtable pPaksh,
                                               out System.Collections.Hashtable pTithi, 
                                               out System.Collections.Hashtable pTithiEnding,
                                               out System.Collections.Hashtable pNakshatra,
                                               out System.Collections.Hashtable pNEnding,
                                               out System.Collections.Hashtable pYoga,
                                               out System.Collections.Hashtable pYEnding,
                                               out System.Collections.Hashtable pKaran,
                                               out System.Collections.Hashtable pKEnding,
                                               out System.Collections.Hashtable pRashi,
                                               out System.Collections.Hashtable pREnding)
        {
            Astronomy GetAstronomy = new Astronomy();

            Int32 Index, Index1 = 0;
            TmType tob = new TmType();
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
            pRashi = new Hashtable();
            pREnding = new Hashtable();

            short jdx = 0, moonSign = 0, sunSign = 0, tithiNo = 0;
            Double sr = 0, ss = 0, dayd = 0;
            Double deg = 0, DegDiff = 0, StartDeg = 0, Dept = 0;


            double Days = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;

            GlobalFunction.Lmt1 = 10964;

            tob.Hour = 12;
            tob.Minute = 0;
            tob.Second = 0;
            
            // OptCalculationMode is forced on for the computations, and the saved value is put
            // back after the day loop.
            Boolean NewCal = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            GlobalFunction.ActiveSet.OptSunRise = false;
            Int32 anRetVal = 0;

            try
            {
                GetAstronomy.GregorianCalendar(piday.Year);
                Int32 TotalIndex = GetAstronomy.daysInMonth[piday.Month];
                Int32 TotalDaysOfMonth = TotalIndex - piday.Day + 1;
                for (Index = 0; Index < TotalDaysOfMonth; Index++)
                {
                    Days = GetAstronomy.Days(piday, tob);

                    searchDay = GetAstronomy.SunRise(Days);
                    sr = searchDay;
                    nextSunRiseDay = GetAstronomy.SunRise(searchDay + 1.5);
                    ss = GetAstronomy.SunSet(searchDay);
                    // Day length is taken as the difference of the TimeNum values for sunset and
                    // sunrise, and is stored in pDayDuration.
                    dayd = GetAstronomy.TimeNum(ss) - GetAstronomy.TimeNum(sr);

                    SunDeg = GetAstronomy.CalcDegreePanchang(1, searchDay);
                    MonDeg = GetAstronomy.CalcDegreePanchang(2, searchDay);
                    // Indices at sunrise: tithiNo 0-29 from 12-degree steps of MonDeg - SunDeg;
                    // moonSign 0-26 from 40/3-degree segments of MonDeg; sunSign 0-26 from
                    // segments of MonDeg + SunDeg; jdx 0-59 from 6-degree steps of the difference.
                    // Example with MonDeg 100 and SunDeg 40: the difference 60 gives tithiNo 5 and
                    // jdx 10, and the sum 140 gives sunSign 10.
                    tithiNo = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                    moonSign = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40);
                    sunSign = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3.0 / 40);
                    jdx = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);
                    // curTithi counts 1 to 15 within the half, so tithiNo 5 and tithiNo 20 both
                    // give 6.
                    curTithi = (short)(tithiNo % 15 + 1);
                    // This is the 1-based number: segment 26 gives 27 mod 27 = 0, which is
                    // corrected to 27.
                    curNakshatra = (short)Astronomy.Modulo(moonSign + 1, 27);
                    if (curNakshatra == 0) curNakshatra = 27;
                    curYoga = (short)(sunSign + 1);
                    // This gives 1 to 12 for MonDeg between 0 and 360; for example, 95 degrees
                    // gives sign 4.
                    moonRasiNo = (short)Math.Floor(MonDeg / 30) + 1;
                    // Maps the 0-59 half-step index to a karan number. jdx 0 gives 10, 57-59 give
                    // 7-9, and 1-56 cycle through 0-6 via (jdx - 1) % 7. After adding 1, jdx 0 is
                    // karan 11, jdx 8 is karan 1, and jdx 58 is karan 9.
                    if (jdx == 0)
                        jdx = 10;
                    else if (jdx > 56)
                        jdx -= 50;
                    else
                        jdx = (short)((jdx - 1) % 7);
                    curKaran = (short)(jdx + 1);
                    // The same mapping is applied to the following half-step, (jdx + 1) % 60, and
                    // kept in secondKaran. jdx 59 wraps to 0 and gives 11.
                    jdx = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
                    jdx = (short)((jdx + 1) % 60);
                    if (jdx == 0)
                        jdx = 10;
                    else if (jdx > 56)
                        jdx -= 50;
                    else
                        jdx = (short)((jdx - 1) % 7);
                    secondKaran = (short)(jdx + 1);
                    // jdx is reset to the raw 0-59 index because the karan end search below needs
                    // it.
                    jdx = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
                    // This is the signed elongation at sunrise, in -180 to 180, used to start the
                    // search for the nearest conjunction.
                    DegDiff = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (DegDiff > 180)
                        DegDiff -= 360;
                    StartDeg = searchDay;
                    for (Int32 x = 1; x <= 10; x++)
                    {
                        // Each step moves by the elongation at 29.5 days per 360 degrees, so 90
                        // degrees means 7.375 days back. A negative elongation moves forward
                        // instead, so the search finds the nearest conjunction, which need not be
                        // the earlier one.
                        StartDeg = StartDeg - DegDiff * 29.5 / 360.0;
                        SunDeg = GetAstronomy.CalcDegreePanchang(1, StartDeg);
                        MonDeg = GetAstronomy.CalcDegreePanchang(2, StartDeg);
                        DegDiff = MonDeg - SunDeg;
                        if (DegDiff > 180)
                            DegDiff -= 360;
                        else if (DegDiff < -180)
                            DegDiff = DegDiff + 360;
                        // The search has converged once MonDeg and SunDeg differ by less than
                        // 0.0001 degree; otherwise it stops after 10 steps.
                        if (Math.Abs(DegDiff) < 0.0001) break;
                    }
                    // DegDiff now holds SunDeg's 30-degree sign at the conjunction, which is the
                    // basis for chaitradiMah. Dept is how far into that sign the conjunction
                    // falls.
                    DegDiff = Math.Floor(SunDeg / 30);
                    adhikFlag = 0;
                    Dept = SunDeg - (DegDiff * 30);
                    // When the conjunction lies more than 27 degrees into its sign, the search
                    // steps back 29.5 days (deg starts at 360) and refines to the previous
                    // conjunction. adhikFlag becomes 1 if both conjunctions are in the same sign.
                    if (Dept > 27)
                    {
                        deg = 360;
                        for (Int32 xf = 1; xf <= 10; xf++)
                        {
                            StartDeg = StartDeg - deg * 29.5 / 360.0;
                            SunDeg = GetAstronomy.CalcDegreePanchang(1, StartDeg);
                            MonDeg = GetAstronomy.CalcDegreePanchang(2, StartDeg);
                            deg = MonDeg - SunDeg;
                            if (deg > 180)
                                deg -= 360;
                            else if (deg < -180)
                                deg = deg + 360;
                            if (Math.Abs(deg) < 0.0001) break;
                        }
                        deg = Math.Floor(SunDeg / 30);
                        if (DegDiff == deg)
                            adhikFlag = 1;
                    }
                    // curPaksh is 0 for tithiNo 0-14 and 1 for 15-29, before the increment below.
                    curPaksh = (short)Math.Floor(tithiNo / 15.0);
                    // The month number comes from the conjunction sign: sign 11 gives (11 + 1) %
                    // 12 = 0, then 1 after the increment, and sign 0 gives 2.
                    chaitradiMah = (short)((DegDiff + 1) % 12);
                    CallForSamvat(piday, out chaitradiSamvat);
                    chaitradiMah++;
                    curPaksh++;
                    // The saka year is the samvat year written by CallForSamvat, minus 135.
                    chaitradiSaka = chaitradiSamvat - 135;

                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                    // The day's first row, at key anRetVal, holds the sunrise values. The passes
                    // below fill it and may add rows after it.
                    pTithi.Add(anRetVal, curTithi);
                    pDayArr.Add(anRetVal, piday.Day);
                    pSunRise.Add(anRetVal, sr);
                    pSunSet.Add(anRetVal, ss);
                    pDay.Add(anRetVal, weekdayIndex);

                    pDayDuration.Add(anRetVal, dayd);
                    tithiEndTime = searchDay;
                    nakshatraEndTime = searchDay;
                    yogaEndTime = searchDay;
                    karanEndTime = searchDay;
                    // The sign search starts 0.00001 day before sunrise, while the other searches
                    // start exactly at sunrise.
                    moonRasiEndTime = searchDay - 0.00001;

                    // The target is the start of the next tithi. tithiNo 29 wraps to 0, meaning 0
                    // degrees of elongation.
                    DegDiff = Astronomy.Modulo(tithiNo + 1, 30);
                    deg = CalculateTransit(tithiEndTime, DegDiff * 12, 3, 1);
                    // ToLocalHours returns a clock hour and takes deg by ref. The comparisons with
                    // nextSunRiseDay use deg as it is left after the call.
                    tithiEndTime = ToLocalHours(ref deg);
                    pPaksh.Add(anRetVal, curPaksh - 1);

                    Int32 OldP = anRetVal;
                    // When no end falls before the next sunrise, the ending is stored as 0.
                    if (!(deg < nextSunRiseDay))
                        pTithiEnding.Add(anRetVal, 0);
                    // Each pass records the end of the current row's tithi, then looks for the
                    // following end. A new row is opened only if that end also falls before the
                    // next sunrise. So every tithi row added here has an end time, and the tithi
                    // that runs through the next sunrise is left for the next day.
                    while (deg < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref tithiEndTime);
                        pTithiEnding.Add(anRetVal, tithiEndTime);
                        searchDay = deg;
                        // o1 is the index of the tithi that starts at this end. It gives the new
                        // row's tithi (o1 % 15 + 1) and paksh (o1 / 15).
                        Double o1 = DegDiff;
                        DegDiff = Astronomy.Modulo(DegDiff + 1, 30);
                        deg = CalculateTransit(searchDay, DegDiff * 12, 3, 1);
                        tithiEndTime = ToLocalHours(ref deg);
                        if (deg < nextSunRiseDay)
                        {
                            // Index1 keeps the highest row any pass has opened, so the day's last
                            // row is still known after anRetVal is rewound.
                            Index1 = Math.Max(Index1, anRetVal + 1);
                            anRetVal += 1;
                            // A row may already exist from an earlier pass on this day. The check
                            // stops date and weekday being added twice, which Hashtable.Add would
                            // reject with an exception.
                            if (pDayArr.Contains(anRetVal) == false)
                            {
                                pDayArr.Add(anRetVal, piday.Day);
                                pDay.Add(anRetVal, weekdayIndex);
                            }

                            Double o2 = (short)(o1 % 15 + 1);
                            curPaksh = (short)Math.Floor(o1 / 15);
                            curPaksh++;

                            pTithi.Add(anRetVal, o2);
                            pPaksh.Add(anRetVal, (curPaksh - 1));
                        }
                    }
                    // Rewinding to the day's first row lets the nakshatra pass fill the same rows.
                    // A row opened by one pass need not get values from the others.
                    anRetVal = OldP;


                    pNakshatra.Add(anRetVal, (curNakshatra - 1));
                    DegDiff = Astronomy.Modulo(moonSign + 1, 27);
                    // This searches for the end of the current segment; moonSign 26 targets 0
                    // degrees after wrapping.
                    deg = CalculateTransit(nakshatraEndTime, (DegDiff) * 40 / 3, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref deg);
                    OldP = anRetVal;
                    if (!(deg < nextSunRiseDay))
                        pNEnding.Add(anRetVal, 0);
                    while (deg < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref nakshatraEndTime);
                        pNEnding.Add(anRetVal, nakshatraEndTime);
                        searchDay = deg;
                        DegDiff = Astronomy.Modulo(DegDiff + 1, 27);
                        // This is the row value for the segment that starts at this end. DegDiff 0
                        // becomes 27 and is stored as 26.
                        curNakshatra = (short)DegDiff;
                        if (curNakshatra == 0) curNakshatra = 27;
                        deg = CalculateTransit(searchDay, (DegDiff) * 40 / 3, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref deg);
                        if (deg < nextSunRiseDay)
                        {
                            Index1 = Math.Max(Index1, anRetVal + 1);
                            anRetVal += 1;
                            if (pDayArr.Contains(anRetVal) == false)
                            {
                                pDayArr.Add(anRetVal, piday.Day);
                                pDay.Add(anRetVal, weekdayIndex);
                            }

                            pNakshatra.Add(anRetVal, (curNakshatra - 1));
                        }
                    }
                    anRetVal = OldP;

                    // Yoga uses body 4 in CalculateTransit and the sunSign segments of MonDeg +
                    // SunDeg. The stored value equals sunSign, and the 0-to-27 correction keeps
                    // segment 26 from being stored as -1.
                    DegDiff = Astronomy.Modulo(sunSign + 1, 27);

                    deg = CalculateTransit(yogaEndTime, DegDiff * 40 / 3, 4, 1);
                    yogaEndTime = ToLocalHours(ref deg);

                    curYoga = (short)DegDiff;
                    if (curYoga == 0) curYoga = 27;
                    pYoga.Add(anRetVal, (curYoga - 1));
                    OldP = anRetVal;
                    if (!(deg < nextSunRiseDay))
                        pYEnding.Add(anRetVal, 0);
                    while (deg < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref yogaEndTime);
                        pYEnding.Add(anRetVal, yogaEndTime);
                        searchDay = deg;
                        DegDiff = Astronomy.Modulo(DegDiff + 1, 27);
                        deg = CalculateTransit(searchDay, DegDiff * 40 / 3, 4, 1);
                        yogaEndTime = ToLocalHours(ref deg);
                        if (deg < nextSunRiseDay)
                        {
                            Index1 = Math.Max(Index1, anRetVal + 1);
                            anRetVal += 1;
                            if (pDayArr.Contains(anRetVal) == false)
                            {
                                pDayArr.Add(anRetVal, piday.Day);
                                pDay.Add(anRetVal, weekdayIndex);
                            }
                            
                            curYoga = (short)DegDiff;
                            if (curYoga == 0) curYoga = 27;
                            pYoga.Add(anRetVal, (curYoga - 1));
                        }
                    }
                    anRetVal = OldP;

                    // Only the current karan's end is searched, at (jdx + 1) * 6 degrees. It goes
                    // on the day's first row, and no extra karan rows are opened.
                    DegDiff = Astronomy.Modulo(jdx + 1, 60);
                    deg = CalculateTransit(karanEndTime, DegDiff * 6, 3, 1);
                    karanEndTime = ToLocalHours(ref deg);

                    pKaran.Add(anRetVal, (curKaran - 1));

                    if (deg < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        // Setting or replacing the value keeps a repeated key from throwing.
                        if (pKEnding.Contains(anRetVal) == false)
                            pKEnding.Add(anRetVal, karanEndTime);
                        else
                            pKEnding[anRetVal] = karanEndTime;
                    }
                    else
                    {
                        pKEnding.Add(anRetVal, 0);
                    }

                    // The target is the start of the next sign: moonRasiNo 4 looks for 120
                    // degrees, and moonRasiNo 12 wraps to 0.
                    DegDiff = Astronomy.Modulo(moonRasiNo, 12);
                    deg = CalculateTransit(moonRasiEndTime, DegDiff * 30, 2, 1);
                    moonRasiEndTime = ToLocalHours(ref deg);
                    int RashiNo = 0;
                    // If the sign changes before the next sunrise, the sign entered is reported,
                    // 0-based (moonRasiNo 4 gives 4). Otherwise the current sign is reported,
                    // moonRasiNo - 1 = 3.
                    if (deg < nextSunRiseDay)
                        RashiNo = moonRasiNo % 12;
                    else
                        RashiNo = moonRasiNo - 1;
                    pRashi.Add(anRetVal, RashiNo);
                    if (deg < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref moonRasiEndTime);
                        pREnding.Add(anRetVal, moonRasiEndTime);
                    }                       
                    else
                        pREnding.Add(anRetVal, 0);
                    piday = GetAstronomy.AddDaystoDate(piday, 1);
                    // Skip past any extra rows opened for this day, then move on one key. For two
                    // days where the first opened one extra row, the keys used are 0, 1 and 2, and
                    // 3 is returned.
                    if (Index1 > anRetVal) anRetVal = Index1;
                    anRetVal += 1;
                }
                GlobalFunction.OptCalculationMode = NewCal;
            }
            catch (Exception)
            {
            }

            // After an exception the tables keep the rows built so far, and this count reflects
            // them.
            return anRetVal;
        }

        /// <summary>
        /// Writes per-day sunrise, sunset, day length and three eighth-of-day periods from piday to
        /// the month's end, keyed from 0.
        /// </summary>
        public void CallRahuKaalReport(DtType piday, out System.Collections.Hashtable pDayArr, 
                                               out System.Collections.Hashtable pDay, 
                                               out System.Collections.Hashtable pSunRise,
                                               out System.Collections.Hashtable pSunSet,
                                               out System.Collections.Hashtable pDayDuration,
                                               out System.Collections.Hashtable pRahuKalStart,
                                               out System.Collections.Hashtable pRahuKalEnd,
                                               out System.Collections.Hashtable pGulikKalStart,
                                               out System.Collections.Hashtable pGulikKalEnd,
                                               out System.Collections.Hashtable pYamKalStart,
                                               out System.Collections.Hashtable pYamKalEnd)
        {
            Astronomy GetAstronomy = new Astronomy();
            Int32 Index;
            Double  rk, ynk, gk;            
            // Holds the number of eighths after sunrise at which the first period starts, indexed
            // by weekdayIndex 1-7.
            Int16[] SubstTable = new Int16[] { 2, 7, 1, 6, 4, 5, 3, 2 };

            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pSunRise = new Hashtable();
            pSunSet = new Hashtable();
            pDayDuration = new Hashtable();
            pRahuKalStart = new Hashtable();
            pRahuKalEnd = new Hashtable();
            pGulikKalStart = new Hashtable();
            pGulikKalEnd = new Hashtable();
            pYamKalStart = new Hashtable();
            pYamKalEnd = new Hashtable();

            Double Days = 0;


            try
            {
                GetAstronomy.GregorianCalendar(piday.Year);
                Int32 TotalIndex = GetAstronomy.daysInMonth[piday.Month];
                Int32 TotalDaysOfMonth = TotalIndex - piday.Day + 1;

                GlobalFunction.ActiveSet.OptSunRise = false;

                GlobalFunction.Lmt1 = 10964;

                bakTOB.Hour = 12;
                bakTOB.Minute = 0;
                bakTOB.Second = 0;

                Boolean NewCal = GlobalFunction.OptCalculationMode;
                GlobalFunction.OptCalculationMode = true;

                Double RahuKalVal = 0;
                Double YamKalVal = 0;
                Double GulikKalVal = 0;
                Double SunRiseVal = 0;
                Double SunSetVal = 0;
                Double DurationVal = 0;

                for (Index = 0; Index < TotalDaysOfMonth; Index++)
                {
                    // The day number here is taken at ActiveSet.TOB, not at noon.
                    Days = GetAstronomy.Days(piday, GlobalFunction.ActiveSet.TOB);
                    SunRiseVal = GetAstronomy.SunRise(Days);
                    SunSetVal = GetAstronomy.SunSet(Days);
                    DurationVal = GetAstronomy.TimeNum(SunSetVal) - GetAstronomy.TimeNum(SunRiseVal);

                    // The weekday index is shifted to 1-7 so it can index SubstTable and drive the
                    // other two formulas. pDay stores it minus 1.
                    weekdayIndex = (short)(Astronomy.Modulo(Days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1);

                   
                    // Each period lasts one eighth of the day length and starts a set number of
                    // eighths after sunrise, in TimeNum units. With 12 units of daylight and
                    // weekdayIndex 1, an eighth is 1.5: SubstTable's 7 gives 10.5 to 12, Gulik's
                    // (7 - 1) = 6 gives 9 to 10.5, and Yam's (12 - 1) % 7 = 4 gives 6 to 7.5.
                    RahuKalVal = ((DurationVal / 8) * SubstTable[weekdayIndex]) + GetAstronomy.TimeNum(GetAstronomy.SunRise(Days));
                    rk = (Double)RahuKalVal + (DurationVal / 8);

                    // The Gulik start falls from 6 eighths down to 0 as weekdayIndex goes from 1
                    // to 7.
                    GulikKalVal = ((DurationVal / 8) * (7 - weekdayIndex)) + GetAstronomy.TimeNum(GetAstronomy.SunRise(Days));
                    gk = (Double)GulikKalVal + (DurationVal / 8);

                    // The Yam start eighths for weekdayIndex 1-7 are 4, 3, 2, 1, 0, 6 and 5.
                    YamKalVal = ((DurationVal / 8) * ((12 - weekdayIndex) % 7)) + GetAstronomy.TimeNum(GetAstronomy.SunRise(Days));
                    ynk = (Double)YamKalVal + (DurationVal / 8);



                    pDayArr.Add(Index, piday.Day); 
                    pDay.Add(Index, weekdayIndex-1);
                    pSunRise.Add(Index, SunRiseVal);
                    pSunSet.Add(Index, SunSetVal);
                    pDayDuration.Add(Index, DurationVal);
                    pRahuKalStart.Add(Index, RahuKalVal);
                    pRahuKalEnd.Add(Index, rk);
                    pGulikKalStart.Add(Index, GulikKalVal);
                    pGulikKalEnd.Add(Index, gk);
                    pYamKalStart.Add(Index, YamKalVal);
                    pYamKalEnd.Add(Index, ynk);

                    piday = GetAstronomy.AddDaystoDate(piday, 1);
                }

                GlobalFunction.OptCalculationMode = NewCal;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For each day from piday to the month's end, lists the date string, the weekday index and
        /// a 12-value array of AscendantSignEndTime results for signs 1-12. It also returns the
        /// ayanamsa index and degree for piday. There is no catch here, so exceptions reach the
        /// caller.
        /// </summary>
        public void CallAscEndingReport(DtType piday, out System.Collections.Hashtable pDayArr, 
                                                      out System.Collections.Hashtable pDay, 
                                                      out System.Collections.Hashtable pRashiArr, 
                                                      out Double pAyanDeg, out UInt16 pAyanIndex)
        {
            Astronomy GetAstronomy = new Astronomy();
           
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pRashiArr = new Hashtable();
            Double[] Rash = new Double[12];
            Int32 Index, index2;

            Double Days = 0;
            Int32 TotalIndex;

            GetAstronomy.GregorianCalendar(piday.Year);
            TotalIndex = GetAstronomy.daysInMonth[piday.Month];
            Int32 TotalDaysOfMonth = TotalIndex - piday.Day + 1;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;


            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            Boolean NewCal = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            // The ayanamsa is computed for piday only: a custom index uses CalcCustomAyanamsa,
            // otherwise ayanamsa plus nutation.
            Days = GetAstronomy.Days(piday, GlobalFunction.ActiveSet.TOB);
            pAyanIndex = GetAstronomy.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                pAyanDeg = GetAstronomy.CalcCustomAyanamsa(Days, GlobalFunction.OptAyanamsaIndex);
            else
                pAyanDeg = GetAstronomy.CalcAyanamsa(Days) + GetAstronomy.CalcNutation(Days);

            for (Index = 0; Index < TotalDaysOfMonth; Index++)
            {
                Days = GetAstronomy.Days(piday, GlobalFunction.ActiveSet.TOB);

                weekdayIndex = (short)Astronomy.Modulo(Days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                pDayArr.Add(Index, piday.DateToStr());
                pDay.Add(Index, weekdayIndex);

                // Each day needs a fresh array because the Hashtable keeps the array reference.
                // Refilling a single array would make every row show the last day's values.
                Rash = null;
                Rash = new Double[12];
                for (index2 = 1; index2 <= 12; index2++)
                {
                    Rash[index2 - 1] = GetAstronomy.AscendantSignEndTime(piday, (UInt16)index2);
                }
                pRashiArr.Add(Index, Rash);
                piday = GetAstronomy.AddDaystoDate(piday, 1);
            }

            GlobalFunction.OptCalculationMode = NewCal;
        }
    }
}
