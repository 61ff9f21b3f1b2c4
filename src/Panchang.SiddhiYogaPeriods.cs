/*
 * Scans a range of civil dates and, for each day from one sunrise to the next, finds the spans
 * when the weekday matches a listed lunar mansion (the Sarvarth Siddhi report) or a listed lunar
 * day (the Siddhi and Amrit reports). A separate helper sets the shared calendar fields to the
 * first lunar day of a samvat and converts that to a date. Each report walks the days in order.
 * For each day it gets this sunrise and the next from Astronomy, classifies the Moon or the
 * Moon–Sun angle at both sunrises, and uses CalculateTransit to find the boundary times. Results
 * go into five Hashtables that share one running integer key starting at 2, so each key is in
 * pDayArr and in exactly one of the start or ending tables with its matching weekday table. The
 * reports overwrite class fields such as searchDay, nextSunRiseDay, weekdayIndex, MonDeg and
 * SunDeg, and the global active settings, so other Panchang calls on the same instance see those
 * values afterwards.
 */
using System;
using System.Collections;
using static System.Math;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Assigns calendarSamvat to pSamvat and sets paksh, mah and tithi to 1, then passes only
        /// the month to CalendarLunarToGregorian. The fields are set before that call and stay set
        /// afterwards, so later code on this instance sees samvat pSamvat at paksh, mah and tithi
        /// 1.
        /// </summary>
        public DtType GetStartDateOfSamvat(DtType piday, int pSamvat)
        {
            DtType local = default(DtType);
            calendarSamvat = pSamvat;
            calendarPaksh = 1;
            calendarMah = 1;
            calendarTithi = 1;

            local = CalendarLunarToGregorian(calendarMah);
            return local;
        }



        /// <summary>
        /// Reports Sarvarth Siddhi spans for every date from pidayFrom to pidayTo inclusive. A day
        /// qualifies when its weekday (0 = Sunday) pairs with the lunar mansion in force. A mansion
        /// is one of 27 equal arcs of 40/3 degrees of the value CalcDegreePanchang(2, ...) returns.
        /// Returns the next unused key, so the number of entries is the result minus 2.
        /// </summary>
        public int CallSarvarthSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            int pd = 0;
            Astronomy ab = new Astronomy();

            int i;
            TmType _Tm = default(TmType);
            double Dummy;
            double Hrs = 0.0;
            double LPry;
            Int16 S;
            Int16 P;
            System.DateTime dF;
            System.DateTime dT;
            System.TimeSpan dD;

            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD = 0.0;
            Int32 j = 2;
            double Dummy1 = 0.0;
            double y = 0.0;

            try
            {
                // Only the date parts are compared, so pd is the inclusive day count: 1 for equal
                // dates, and 0 or less, with no loop pass, when pidayTo is earlier.
                dF = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                dT = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                dD = dT.Subtract(dF);
                pd = dD.Days + 1;
                // Changes the shared active settings and the global Lmt1 for this run; they are
                // not restored, so later calls see these values.
                SetClass SS = GlobalFunction.ActiveSet;
                SS.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                {
                    // Noon on each date is the instant passed to Days, and SunRise derives that
                    // day's sunrise Julian day from the result.
                    ref var withBlock = ref _Tm;
                    withBlock.Hour = 12;
                    withBlock.Minute = 0;
                    withBlock.Second = 0;
                }
                // pidayFrom itself advances one day per pass, so each entry in pDayArr holds the
                // date it belongs to.
                for (i = 0; i < pd; i++)
                {
                    var _with100 = ab;
                    JD = _with100.Days(pidayFrom, _Tm);
                    searchDay = _with100.SunRise(JD);
                    Dummy = searchDay;
                    // The weekday comes from the sunrise Julian day shifted by dZone/360 days and
                    // by one day, taken modulo 7 and truncated; the condition comments read 0 as
                    // Sunday and 6 as Saturday.
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
                    // Asking for sunrise again 1.5 days after this sunrise gives the following
                    // morning's sunrise, which closes this day's window.
                    nextSunRiseDay = _with100.SunRise(searchDay + 1.5);
                    MonDeg = _with100.CalcDegreePanchang(2, searchDay);
                    // Multiplying by 3/40 cuts the circle into 27 arcs; for example 100° gives
                    // 7.5, so S = 7, and that arc ends at 8 × 40/3 ≈ 106.67°.
                    S = (Int16)Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);

                    LPry = 0.0;
                    y = 0.0;

                    // Weekday and mansion pairs that qualify; the same table is tested again below
                    // on P, the mansion at next sunrise.
                    if (weekdayIndex == 0  // Sunday
           && (S == 12 || S == 18 || S == 11 || S == 20 || S == 25 || S == 7 || S == 0) || weekdayIndex == 1  // Monday
                    && (S == 21 || S == 3 || S == 4 || S == 7 || S == 16) || weekdayIndex == 2  // Tuesday
                    && (S == 0 || S == 25 || S == 2 || S == 8) || weekdayIndex == 3  // Wednesday
                    && (S == 3 || S == 16 || S == 12 || S == 2 || S == 4) || weekdayIndex == 4  // Thursday
                    && (S == 26 || S == 16 || S == 0 || S == 6 || S == 7) || weekdayIndex == 5  // Friday
                    && (S == 26 || S == 16 || S == 0 || S == 6 || S == 21) || weekdayIndex == 6  // Saturday
                    && (S == 21 || S == 3 || S == 14))
                    {
                        // The qualifying mansion is already in force at sunrise, so the span
                        // starts at sunrise.
                        LPry = searchDay;
                        // For these pairs the span runs to the end of the mansion after S, two
                        // arcs on, and they skip the separate next-sunrise check; e.g. Sunday with
                        // S = 11 ends where the Moon reaches 13 × 40/3 ≈ 173.33°. All other pairs
                        // end at the boundary of S itself.
                        if (weekdayIndex == 0 && S == 11 || weekdayIndex == 1 && S == 3 || weekdayIndex == 3 && (S == 2 || S == 3) || weekdayIndex == 4 && (S == 6 || S == 26) || weekdayIndex == 5 && S == 26)
                            Dummy1 = CalculateTransit(searchDay, (S + 2) * 40f / 3, 2, 1);
                        else
                            Dummy1 = CalculateTransit(searchDay, (S + 1) * 40f / 3, 2, 1);
                        // The end is capped at the next sunrise, which bounds this day's window.
                        if (Dummy1 > nextSunRiseDay)
                            y = nextSunRiseDay;
                        else
                            y = Dummy1;
                        // If the mansion at next sunrise also qualifies, a second span begins
                        // inside this same day.
                        if (!(weekdayIndex == 0 && S == 11 || weekdayIndex == 1 && S == 3 || weekdayIndex == 3 && (S == 2 || S == 3) || weekdayIndex == 4 && (S == 6 || S == 26) || weekdayIndex == 5 && S == 26))
                        {
                            MonDeg = _with100.CalcDegreePanchang(2, nextSunRiseDay);
                            P = (Int16)Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);
                            //Sarvarth Siddhi yoga
                            if (weekdayIndex == 0 && (P == 12 || P == 18 || P == 11 || P == 20 || P == 25 || P == 7 || P == 0) || weekdayIndex == 1 && (P == 21 || P == 3 || P == 4 || P == 7 || P == 16) || weekdayIndex == 2 && (P == 0 || P == 25 || P == 2 || P == 8) || weekdayIndex == 3 && (P == 3 || P == 16 || P == 12 || P == 2 || P == 4) || weekdayIndex == 4 && (P == 26 || P == 16 || P == 0 || P == 6 || P == 7) || weekdayIndex == 5 && (P == 26 || P == 16 || P == 0 || P == 6 || P == 21) || weekdayIndex == 6 && (P == 21 || P == 3 || P == 14))
                            {
                                // The first span is recorded here before LPry and y are reused for
                                // the second span. That span starts when the Moon enters P and
                                // runs to next sunrise, and the shared block below records it.
                                Hrs = ToLocalHours(ref Dummy);
                                if (LPry > 0)
                                {
                                    pDayArr.Add(j, pidayFrom);
                                    // Converts a Julian day to hours: days after sunrise times 24,
                                    // plus the sunrise hour from ToLocalHours. For example, a
                                    // transit 0.25 day after a 6.0 h sunrise gives 12.0; values
                                    // past 24 fall after local midnight.
                                    LPry = (LPry - Dummy) * 24 + Hrs;
                                    pYStart.Add(j, LPry);
                                    pYStartDay.Add(j, weekdayIndex);
                                    j += 1;
                                }
                                if (y > 0)
                                {
                                    pDayArr.Add(j, pidayFrom);
                                    y = (y - Dummy) * 24 + Hrs;
                                    pYEnding.Add(j, y);
                                    pYEndingDay.Add(j, weekdayIndex);
                                    j += 1;
                                }
                                y = nextSunRiseDay;
                                Dummy1 = CalculateTransit(Dummy, P * 40f / 3, 2, 1);
                                LPry = Dummy1;
                            }
                        }
                    }
                    else
                    {
                        //Sarvarth Siddhi Yoga
                        MonDeg = _with100.CalcDegreePanchang(2, nextSunRiseDay);
                        // Nothing qualifies at sunrise, so the mansion at next sunrise decides
                        // whether a span begins later in the day.
                        P = (Int16)Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);
                        if (weekdayIndex == 0  //'Sunday
                            && (P == 12 || P == 18 || P == 11 || P == 20 || P == 25 || P == 7 || P == 0) || weekdayIndex == 1  //'Monday
                            && (P == 21 || P == 3 || P == 4 || P == 7 || P == 16) || weekdayIndex == 2  //'Tuesday
                            && (P == 0 || P == 25 || P == 2 || P == 8) || weekdayIndex == 3  //'Wednesday
                            && (P == 3 || P == 16 || P == 12 || P == 2 || P == 4) || weekdayIndex == 4  //'Thursday
                            && (P == 26 || P == 16 || P == 0 || P == 6 || P == 7) || weekdayIndex == 5  //'Friday
                            && (P == 26 || P == 16 || P == 0 || P == 6 || P == 21) || weekdayIndex == 6  //'Saturday
                            && (P == 21 || P == 3 || P == 14))
                        {
                            // P took over during the day, so the span runs from the Moon's entry
                            // into P to next sunrise.
                            y = nextSunRiseDay;
                            Dummy1 = CalculateTransit(searchDay, P * 40f / 3, 2, 1);
                            LPry = Dummy1;
                        }
                        else if ((P - S + 27) % 27 == 2 && (weekdayIndex == 0 && (P == 13 || P == 19 || P == 12 || P == 21 || P == 26 || P == 8 || P == 1) || weekdayIndex == 1 && (P == 22 || P == 4 || P == 5 || P == 8 || P == 17) || weekdayIndex == 2 && (P == 1 || P == 26 || P == 3 || P == 9) || weekdayIndex == 3 && (P == 4 || P == 17 || P == 13 || P == 3 || P == 5) || weekdayIndex == 4 && (P == 0 || P == 17 || P == 1 || P == 7 || P == 8) || weekdayIndex == 5 && (P == 0 || P == 17 || P == 1 || P == 7 || P == 22) || weekdayIndex == 6 && (P == 22 || P == 4 || P == 15)))
                        {
                            // Catches a mansion that begins and ends between two sunrises. P is
                            // two arcs past S, and the arc between them, S + 1, is in the table;
                            // each P listed here is a table entry plus one, modulo 27. The span
                            // runs from the end of S to the start of P; e.g. Sunday with S = 10
                            // and P = 12 covers mansion 11.
                            Dummy1 = CalculateTransit(searchDay, (S + 1) * 40f / 3, 2, 1);
                            LPry = Dummy1;
                            Dummy1 = CalculateTransit(searchDay, P % 27 * 40f / 3, 2, 1);
                            y = Dummy1;
                        }
                        else
                        {
                            // No qualifying mansion at sunrise or during the day, so nothing is
                            // recorded.
                            y = 0.0;
                            LPry = 0.0;
                        }
                    }

                    // Zeroing both keeps the zero-means-absent tests below from recording half of
                    // a span.
                    if (LPry > y) // '' if Sarvarth End date is less than its start date then UnSet Sarvarth
                    {
                        y = 0.0;
                        LPry = 0.0;
                    }
                    // ToLocalHours takes Dummy by ref; the conversions below use Dummy as it
                    // stands after the call.
                    Hrs = ToLocalHours(ref Dummy);
                    // Start and end each take their own key, and a value of 0 means absent. A day
                    // adds up to two entries here, and up to four together with the early pair
                    // above.
                    if (LPry > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        LPry = (LPry - Dummy) * 24 + Hrs;
                        pYStart.Add(j, LPry);
                        pYStartDay.Add(j, weekdayIndex);
                        j += 1;
                    }
                    if (y > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        y = (y - Dummy) * 24 + Hrs;
                        pYEnding.Add(j, y);
                        pYEndingDay.Add(j, weekdayIndex);
                        j += 1;
                    }

                    // The next pass recomputes searchDay and weekdayIndex from pidayFrom, so these
                    // updates only show in the values the fields hold once the loop ends.
                    pidayFrom = ab.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception ex)
            {

            }
            // An exception inside the loop is swallowed, leaving the tables with the entries made
            // so far and returning the key reached.
            return j;
        }


        /// <summary>
        /// Reports Siddhi spans, classifying each day by lunar day instead of mansion. The Moon–Sun
        /// angle, CalcDegreePanchang(2) minus CalcDegreePanchang(1), is cut into 30 arcs of 12°,
        /// split into a half-month index (0 or 1) and a position 0–14 within it. Each weekday
        /// accepts three positions, five apart. Here qU holds the start and LPry the end, the
        /// reverse of the Sarvarth method.
        /// </summary>
        public int CallSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            int pd = 0;
            Astronomy ab = new Astronomy();

            int i;
            TmType _Tm = default(TmType);
            double Dummy;
            double Hrs = 0.0;
            double LPry;
            Int16 dd;
            Int16 P;
            Int16 S;
            Int16 FD;
            System.DateTime dF;
            System.DateTime dT;
            System.TimeSpan dD;

            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD = 0.0;
            Int32 j = 2;
            double Dummy1 = 0.0;
            double y = 0.0;
            double qU = 0.0;

            try
            {
                dF = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                dT = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                dD = dT.Subtract(dF);
                pd = dD.Days + 1;
                SetClass SS = GlobalFunction.ActiveSet;
                SS.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                {
                    ref var withBlock = ref _Tm;
                    withBlock.Hour = 12;
                    withBlock.Minute = 0;
                    withBlock.Second = 0;
                }
                for (i = 0; i < pd; i++)
                {
                    var _with102 = ab;
                    JD = _with102.Days(pidayFrom, _Tm);
                    searchDay = _with102.SunRise(JD);
                    Dummy = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
                    nextSunRiseDay = _with102.SunRise(searchDay + 1.5);

                    SunDeg = _with102.CalcDegreePanchang(1, searchDay);
                    MonDeg = _with102.CalcDegreePanchang(2, searchDay);
                    LPry = 0;
                    qU = 0;
                    // For example, an angle of 100° gives dd = 8 with P = 0, and 250° gives 20, so
                    // P = 1 and dd = 5.
                    dd = (Int16)Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                    P = (Int16)(dd / 15);
                    dd %= 15;

                    // A qualifying lunar day at sunrise starts the span at sunrise.
                    if (weekdayIndex == 0 && (dd == 2 || dd == 7 || dd == 12) || weekdayIndex == 1 && (dd == 0 || dd == 5 || dd == 10) || weekdayIndex == 2 && (dd == 2 || dd == 7 || dd == 12) || weekdayIndex == 3 && (dd == 1 || dd == 6 || dd == 11) || weekdayIndex == 4 && (dd == 4 || dd == 9 || dd == 14) || weekdayIndex == 5 && (dd == 0 || dd == 5 || dd == 10) || weekdayIndex == 6 && (dd == 3 || dd == 8 || dd == 13))
                    {
                        qU = searchDay;
                        // The end is boundary dd + 1 in the full 30-arc count; for dd = 14 this is
                        // 180° or 360°, the end of the half-month.
                        y = CalculateTransit(qU, (dd + 1 + P * 15) * 12, 3, 1);
                        if (y > nextSunRiseDay)
                            LPry = nextSunRiseDay;
                        else
                            LPry = y;
                    }
                    else
                    {
                        // The lunar day at next sunrise, S with half-month FD, decides whether a
                        // span begins during the day.
                        SunDeg = _with102.CalcDegreePanchang(1, nextSunRiseDay);
                        MonDeg = _with102.CalcDegreePanchang(2, nextSunRiseDay);
                        S = (Int16)Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                        FD = (Int16)(S / 15);
                        S %= 15;

                        if (weekdayIndex == 0 && (S == 2 || S == 7 || S == 12) || weekdayIndex == 1 && (S == 0 || S == 5 || S == 10) || weekdayIndex == 2 && (S == 2 || S == 7 || S == 12) || weekdayIndex == 3 && (S == 1 || S == 6 || S == 11) || weekdayIndex == 4 && (S == 4 || S == 9 || S == 14) || weekdayIndex == 5 && (S == 0 || S == 5 || S == 10) || weekdayIndex == 6 && (S == 3 || S == 8 || S == 13))
                        {
                            // If S qualifies, the span starts when the angle reaches the start of
                            // S. qU is still 0 here, so the comparison keeps the transit time
                            // whenever it is positive.
                            Dummy1 = CalculateTransit(searchDay, (S + FD * 15) * 12, 3, 1);
                            if (qU < Dummy1)
                                qU = Dummy1;
                            LPry = nextSunRiseDay;

                        }
                        else if ((S - dd + 15) % 15 == 2 && (weekdayIndex == 0 && (dd == 1 || dd == 6 || dd == 11) || weekdayIndex == 1 && (dd == 14 || dd == 4 || dd == 9) || weekdayIndex == 2 && (dd == 1 || dd == 6 || dd == 11) || weekdayIndex == 3 && (dd == 0 || dd == 5 || dd == 10) || weekdayIndex == 4 && (dd == 3 || dd == 8 || dd == 13) || weekdayIndex == 5 && (dd == 14 || dd == 4 || dd == 9) || weekdayIndex == 6 && (dd == 2 || dd == 7 || dd == 12)))
                        {
                            // Catches a lunar day that starts and ends between sunrises. S is two
                            // positions past dd, and the position between them is in the table;
                            // each dd listed here is a table value minus one, modulo 15. The span
                            // runs from the end of dd to the start of S, and the second search
                            // starts from qU. For example, Sunday with dd = 6 and S = 8 covers
                            // position 7.
                            qU = CalculateTransit(searchDay, (dd + 1 + P * 15) * 12, 3, 1);
                            LPry = CalculateTransit(qU, (S + FD * 15) * 12, 3, 1);
                        }
                        else
                        {
                            LPry = 0.0;
                            qU = 0.0;
                        }
                    }

                    // Times are converted as in the Sarvarth report: hours after sunrise plus the
                    // sunrise hour.
                    Hrs = ToLocalHours(ref Dummy);


                    // Each nonzero value becomes its own keyed entry, so a day adds at most two.
                    if (qU > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        qU = (qU - Dummy) * 24 + Hrs;
                        pYStart.Add(j, qU);
                        pYStartDay.Add(j, weekdayIndex);
                        j += 1;
                    }
                    if (LPry > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        LPry = (LPry - Dummy) * 24 + Hrs;
                        pYEnding.Add(j, LPry);
                        pYEndingDay.Add(j, weekdayIndex);
                        j += 1;
                    }
                    pidayFrom = ab.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception ex)
            {
            }
            // Swallowed exceptions leave partial tables; the result is still one past the last key
            // used.
            return j;
        }


        /// <summary>
        /// Reports Amrit spans with the same steps and output layout as the Siddhi report; only the
        /// weekday-to-position table differs. Here Sunday and Monday share 4, 9 and 14, and
        /// Wednesday and Saturday share 0, 5 and 10.
        /// </summary>
        public int CallAmritYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            int pd = 0;
            Astronomy ab = new Astronomy();

            int i;
            TmType _Tm = default(TmType);
            double Dummy;
            double Hrs = 0.0;
            double LPry;
            Int16 dd;
            Int16 P;
            Int16 S;
            Int16 FD;
            System.DateTime dF;
            System.DateTime dT;
            System.TimeSpan dD;

            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double JD = 0.0;
            Int32 j = 2;
            double Dummy1 = 0.0;
            double y = 0.0;
            double qU = 0.0;

            try
            {
                dF = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                dT = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                dD = dT.Subtract(dF);
                pd = dD.Days + 1;
                SetClass SS = GlobalFunction.ActiveSet;
                SS.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                {
                    ref var withBlock = ref _Tm;
                    withBlock.Hour = 12;
                    withBlock.Minute = 0;
                    withBlock.Second = 0;
                }
                for (i = 0; i < pd; i++)
                {
                    var _with104 = ab;
                    JD = _with104.Days(pidayFrom, _Tm);
                    searchDay = _with104.SunRise(JD);
                    Dummy = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
                    nextSunRiseDay = _with104.SunRise(searchDay + 1.5);

                    SunDeg = _with104.CalcDegreePanchang(1, searchDay);
                    MonDeg = _with104.CalcDegreePanchang(2, searchDay);
                    LPry = 0;
                    qU = 0;
                    dd = (Int16)Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                    P = (Int16)(dd / 15);
                    dd %= 15;
                    // Qualifying positions within the half-month, by weekday; the bridging case
                    // below lists each of these minus one.
                    if (weekdayIndex == 0 && (dd == 4 || dd == 9 || dd == 14) || weekdayIndex == 1 && (dd == 4 || dd == 9 || dd == 14) || weekdayIndex == 2 && (dd == 1 || dd == 6 || dd == 11) || weekdayIndex == 3 && (dd == 0 || dd == 5 || dd == 10) || weekdayIndex == 4 && (dd == 2 || dd == 7 || dd == 12) || weekdayIndex == 5 && (dd == 3 || dd == 8 || dd == 13) || weekdayIndex == 6 && (dd == 0 || dd == 5 || dd == 10))
                    {
                        qU = searchDay;
                        // The span ends at the next lunar-day boundary or at next sunrise,
                        // whichever comes first.
                        y = CalculateTransit(qU, (dd + 1 + P * 15) * 12, 3, 1);
                        if (y > nextSunRiseDay)
                            LPry = nextSunRiseDay;
                        else
                            LPry = y;
                    }
                    else
                    {
                        SunDeg = _with104.CalcDegreePanchang(1, nextSunRiseDay);
                        MonDeg = _with104.CalcDegreePanchang(2, nextSunRiseDay);
                        S = (Int16)Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                        FD = (Int16)(S / 15);
                        S %= 15;

                        if (weekdayIndex == 0 && (S == 4 || S == 9 || S == 14) || weekdayIndex == 1 && (S == 4 || S == 9 || S == 14) || weekdayIndex == 2 && (S == 1 || S == 6 || S == 11) || weekdayIndex == 3 && (S == 0 || S == 5 || S == 10) || weekdayIndex == 4 && (S == 2 || S == 7 || S == 12) || weekdayIndex == 5 && (S == 3 || S == 8 || S == 13) || weekdayIndex == 6 && (S == 0 || S == 5 || S == 10))
                        {
                            // Start of the qualifying lunar day found at next sunrise; the span
                            // then runs to that sunrise.
                            Dummy1 = CalculateTransit(searchDay, (S + FD * 15) * 12, 3, 1);
                            if (qU < Dummy1)
                                qU = Dummy1;
                            LPry = nextSunRiseDay;

                        }
                        else if ((S - dd + 15) % 15 == 2 && (weekdayIndex == 0 && (dd == 3 || dd == 8 || dd == 13) || weekdayIndex == 1 && (dd == 3 || dd == 8 || dd == 13) || weekdayIndex == 2 && (dd == 0 || dd == 5 || dd == 10) || weekdayIndex == 3 && (dd == 14 || dd == 4 || dd == 9) || weekdayIndex == 4 && (dd == 1 || dd == 6 || dd == 11) || weekdayIndex == 5 && (dd == 2 || dd == 7 || dd == 12) || weekdayIndex == 6 && (dd == 14 || dd == 4 || dd == 9)))
                        {
                            // For example, Thursday with dd = 6, S = 8 and half-month 0: position
                            // 7 is listed for Thursday and lies wholly between the sunrises, so
                            // the span runs from an angle of 84° to 96°.
                            qU = CalculateTransit(searchDay, (dd + 1 + P * 15) * 12, 3, 1);
                            LPry = CalculateTransit(qU, (S + FD * 15) * 12, 3, 1);
                        }
                        else
                        {
                            LPry = 0.0;
                            qU = 0.0;
                        }
                    }

                    // Sunrise hour that serves as the reference for the conversions below.
                    Hrs = ToLocalHours(ref Dummy);
                    if (qU > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        qU = (qU - Dummy) * 24 + Hrs;
                        pYStart.Add(j, qU);
                        pYStartDay.Add(j, weekdayIndex);
                        j += 1;
                    }
                    if (LPry > 0)
                    {
                        pDayArr.Add(j, pidayFrom);
                        LPry = (LPry - Dummy) * 24 + Hrs;
                        pYEnding.Add(j, LPry);
                        pYEndingDay.Add(j, weekdayIndex);
                        j += 1;
                    }

                    // Moves to the next date; the next pass recomputes sunrise and weekday from
                    // it.
                    pidayFrom = ab.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the next unused key; an exception leaves the tables as filled so far.
            return j;
        }
    }
}
