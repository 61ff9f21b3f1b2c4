/*
 * Produces report tables for a run of days starting at piday. Two panchang variants key every
 * Hashtable by a shared row counter, and an ephemeris variant keys by day number. For each day the
 * panchang methods take the sunrise searchDay and the later sunrise nextSunRiseDay as a window. They search back
 * for the preceding Sun–Moon conjunction to fix month indices, then find element endings with
 * CalculateTransit and ToLocalHours until one falls past nextSunRiseDay, opening an extra row whenever an element ends
 * inside the window. Intermediate values live in members of the class and in GlobalFunction
 * settings, which every call overwrites.
 */
using System;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Returns the next free row key. pDayArr, pDay, pTithi, pPaksh and pTithiEnding get an
        /// entry for every row, one row per lunar day that ends before the next sunrise. The era,
        /// month, sunrise, sunset and season tables get one entry per date, at that date's first
        /// row, so their keys can have gaps.
        /// </summary>
        public int CallPanchang1Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet,
             out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pChSamvat,
            out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pKSamvat, out Hashtable pKSaka, out Hashtable pKMah,
            out Hashtable pSeason, out Hashtable pGola, out Hashtable pAyan)
        {
            Astronomy pSwe = new Astronomy();
            int daysCount;
            TmType Tob = new TmType();

            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pSunRise = new Hashtable();
            pSunSet = new Hashtable();
            pPaksh = new Hashtable();
            pTithi = new Hashtable();
            pTithiEnding = new Hashtable();
            pChSamvat = new Hashtable();
            pChSaka = new Hashtable();
            pChMah = new Hashtable();
            pKSamvat = new Hashtable();
            pKSaka = new Hashtable();
            pKMah = new Hashtable();
            pSeason = new Hashtable();
            pGola = new Hashtable();
            pAyan = new Hashtable();


            double TareekANow1, stt, et, Adj, TransitDeg, transitTime, TransitDegEnding, transitIndx, dt;
            double TareekANow = 0;
            Int16 ename, indx, mNameEnding;
            bool noEnding;

            // The shared GlobalFunction settings are set before any astronomy call and are left
            // that way when the method returns.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0D;
            // Noon is the reference time, so pSwe.Days gives a midday value for each date, and
            // SunRise is taken from it.
            Tob.Hour = 12; Tob.Minute = 0; Tob.Second = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            // added is the current row key. added2 keeps the date's first row so each element loop
            // can restart there. added1 keeps the highest row any loop opened.
            int added = 0, added1 = 0, added2 = 0;

            try
            {
                // GregorianCalendar is called with the year before zo is read. The loop then runs zo[Month] -
                // Day + 1 times: starting on day 20 with zo giving 30, there are 11 passes.
                pSwe.GregorianCalendar(piday.Year);
                daysCount = pSwe.daysInMonth[piday.Month] - piday.Day + 1;


                for (int i = 0; i < daysCount; i++)
                {
                    // searchDay becomes the sunrise found from noon, and nextSunRiseDay the sunrise found from 1.5
                    // days after searchDay. Endings are recorded only while they fall before nextSunRiseDay.
                    TareekANow = pSwe.Days(piday, Tob);
                    searchDay = pSwe.SunRise(TareekANow);
                    stt = searchDay;
                    nextSunRiseDay = pSwe.SunRise(searchDay + 1.5);
                    et = pSwe.SunSet(searchDay);

                    dt = pSwe.TimeNum(et) - pSwe.TimeNum(stt);

                    this.SunDeg = pSwe.CalcDegreePanchang(1, searchDay);
                    this.MonDeg = pSwe.CalcDegreePanchang(2, searchDay);

                    // Elongation divided by 12 gives the lunar-day index, and its remainder on 15
                    // plus one gives the number within the half. For example, elongation 200 gives
                    // index 16 and curTithi 2.
                    ename = (Int16)(Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360.0D) / 12));
                    curTithi = (Int16)((ename % 15) + 1);

                    // Adj is folded to at most ±180, so the search below steps back when the Moon
                    // leads the Sun and forward when it trails.
                    Adj = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (Adj > 180) Adj -= 360;

                    TareekANow1 = searchDay;
                    // Each pass moves by the elongation at 29.5 days per 360 degrees (Adj 90 moves
                    // back 7.375 days), then re-measures. The loop stops once |Adj| is under
                    // 0.0001 degree or after 10 passes, leaving TareekANow1 near the conjunction.
                    for (int j = 1; j <= 10; j++)
                    {
                        TareekANow1 -= ((Adj * 29.5D) / 360.0D);

                        this.SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                        this.MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                        Adj = this.MonDeg - this.SunDeg;
                        if (Adj > 180.0D) Adj = Adj - 360;
                        else if (Adj < -180.0D) Adj = Adj + 360;
                        if (Math.Abs(Adj) < 0.0001D) break;
                    }
                    // indx is the Sun's 0-based 30-degree sign at the conjunction, e.g. SunDeg 100
                    // gives 3.
                    indx = (Int16)Math.Floor(SunDeg / 30.0D);
                    adhikFlag = 0;
                    double ins = SunDeg - indx * 30;
                    // When the Sun is past 27 degrees of its sign, a second search starts with a
                    // full 29.5-day step back, because TransitDegEnding begins at 360. adhikFlag becomes
                    // 1 if the Sun is in the same sign at that earlier conjunction.
                    if (ins > 27)
                    {
                        TransitDegEnding = 360.0D;
                        for (int j = 1; j <= 10; j++)
                        {
                            TareekANow1 -= ((TransitDegEnding * 29.5D) / 360.0D);

                            this.SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                            this.MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                            TransitDegEnding = this.MonDeg - this.SunDeg;
                            if (TransitDegEnding > 180.0D) TransitDegEnding = TransitDegEnding - 360.0D;
                            else if (TransitDegEnding < -180.0D) TransitDegEnding = TransitDegEnding + 360;
                            if (Math.Abs(TransitDegEnding) < 0.0001D) break;
                        }
                        TransitDegEnding = Math.Floor(SunDeg / 30.0D);
                        if (indx == TransitDegEnding) adhikFlag = 1;
                    }

                    // curPaksh is 0 for ename 0–14 and 1 for 15–29. chaitradiMah is the sign after indx,
                    // wrapping 11 to 0 (indx 3 gives 4). Both are raised by one just below and
                    // stored minus one.
                    curPaksh = (Int16)Math.Floor(ename / 15.0D);
                    chaitradiMah = (Int16)((indx + 1) % 12);
                    mNameEnding = (Int16)piday.Month;
                    // CallForSamvat fills chaitradiSamvat from the date, and chaitradiSaka is chaitradiSamvat less 135.
                    CallForSamvat(piday, out chaitradiSamvat);

                    chaitradiMah = (Int16)(chaitradiMah + 1);
                    curPaksh = (Int16)(curPaksh + 1);
                    chaitradiSaka = chaitradiSamvat - 135;



                    //********************************************************
                    // calculate ending
                    //********************************************************

                    SunDeg = pSwe.CalcDegreePanchang(1, searchDay);
                    // The conjunction search is repeated from sunrise for the second set of month
                    // and year columns. Here Adj is only taken through Modulo before the first step,
                    // not folded to ±180, so the first move uses the full Modulo result.
                    this.MonDeg = pSwe.CalcDegreePanchang(2, searchDay);

                    Adj = Astronomy.Modulo(MonDeg - SunDeg, 360);

                    TareekANow1 = searchDay;
                    for (int j = 1; j <= 10; j++)
                    {
                        TareekANow1 -= (Adj * 29.5D) / 360;
                        this.SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                        this.MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                        Adj = this.MonDeg - this.SunDeg;
                        if (Adj > 180) Adj -= 360;
                        else if (Adj < -180) Adj += 360;
                        if (Math.Abs(Adj) < 0.0001) break;
                    }

                    indx = (Int16)Math.Floor(SunDeg / 30.0D);
                    adhikFlag = 0;
                    double ae = SunDeg - indx * 30;
                    if (ae > 27)
                    {
                        TransitDegEnding = 360.0D;
                        for (int j = 1; j <= 10; j++)
                        {
                            TareekANow1 -= (TransitDegEnding * 29.5D) / 360.0D;
                            this.SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                            this.MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                            TransitDegEnding = this.MonDeg - this.SunDeg;
                            if (TransitDegEnding > 180) TransitDegEnding = TransitDegEnding - 360.0D;
                            else if (TransitDegEnding < -180) TransitDegEnding = TransitDegEnding + 360;
                            if (Math.Abs(TransitDegEnding) < 0.0001) break;
                        }
                        TransitDegEnding = Math.Floor(SunDeg / 30);
                        if (indx == TransitDegEnding) adhikFlag = 1;
                    }

                    // kartikadiPaksh and kartikadiMah come from this second search the same way curPaksh and chaitradiMah did. kartikadiSamvat
                    // is the year plus 56, plus one more when the month is above 6 and kartikadiMah, still
                    // 0-based, is above 6. For example, month 10 with kartikadiMah 8 gives Year + 57.
                    kartikadiPaksh = (Int16)Math.Floor(ename / 15.0D);
                    kartikadiMah = (Int16)((indx + 1) % 12);
                    mNameEnding = (short)piday.Month;
                    kartikadiSamvat = piday.Year + 56;
                    if (mNameEnding > 6 && kartikadiMah > 6) kartikadiSamvat = kartikadiSamvat + 1;

                    kartikadiMah = (Int16)(kartikadiMah + 1);
                    kartikadiPaksh = (Int16)(kartikadiPaksh + 1);
                    kartikadiSaka = (Int16)(kartikadiSamvat - 135);

                    // weekdayIndex is the sunrise value shifted by dZone/360 less one, taken through Modulo
                    // against 7. It is copied to every row the date opens.
                    weekdayIndex = (Int16)(Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360d) - 1d, 7));
                    // Hashtable.Add throws on a duplicate key, and the catch below would then end
                    // the whole report, so each row key may be added only once per table.
                    pChSamvat.Add(added, chaitradiSamvat);
                    pChSaka.Add(added, chaitradiSaka);
                    pChMah.Add(added, chaitradiMah - 1);
                    pKSamvat.Add(added, kartikadiSamvat);
                    pKSaka.Add(added, kartikadiSaka);
                    pKMah.Add(added, kartikadiMah - 1);
                    pTithi.Add(added, curTithi);
                    pDayArr.Add(added, piday.Day);
                    pSunRise.Add(added, stt);
                    pSunSet.Add(added, et);
                    pDay.Add(added, weekdayIndex);

                    tithiEndTime = searchDay;
                    // sunLongitude is the Sun's longitude at noon plus Dayan, taken through Modulo against
                    // 360.
                    double sunLongitude = Astronomy.Modulo(pSwe.CalcDegreePanchang(1, TareekANow) + GlobalFunction.ActiveSet.Dayan, 360D);
                    
                    // The +1 - 1 cancels. n and o are 0 or 1 and p runs 0 to 5. For sunLongitude 100:
                    // Modulo(190)/180 gives n 1, 100/180 gives o 0, and 190/60 gives p 3.
                    int n = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90, 360) / 180 + 1 - 1));
                    int o = Convert.ToInt32(Math.Floor(sunLongitude / 180 + 1 - 1));
                    int p = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90, 360) / 60 + 1 - 1));
                    pAyan.Add(added, n);
                    pGola.Add(added, o);
                    pSeason.Add(added, p);

                    // transitIndx is the next lunar-day index, wrapping 29 to 0, and the target is
                    // its start at transitIndx*12 degrees. Mode 3 is paired with elongation
                    // targets here, mode 2 with Moon-longitude targets and mode 4 with sum targets
                    // below. ToLocalHours receives transitTime by ref and yields the value recorded as the
                    // ending.
                    transitIndx = Astronomy.Modulo(ename + 1, 30);
                    transitTime = CalculateTransit(tithiEndTime, transitIndx * 12, 3, 1);
                    tithiEndTime = ToLocalHours(ref transitTime);
                    pPaksh.Add(added, curPaksh - 1);
                    added2 = added;
                    // noEnding is true when the lunar day current at sunrise lasts past nextSunRiseDay. Its
                    // row then gets 0 as the ending.
                    noEnding = !(transitTime < nextSunRiseDay);
                    // Each pass records the current row's ending, then finds the end of the
                    // following lunar day. If that end also falls before nextSunRiseDay, a new row is opened
                    // for it, so endings at searchDay+0.3 and searchDay+0.9 with nextSunRiseDay at searchDay+1 yield two rows.
                    // A lunar day that ends after nextSunRiseDay gets no row on this date.
                    while (transitTime < nextSunRiseDay)
                    {
                        // AdjustAfterMidnight adjusts tithiEndTime in place before it is stored.
                        AdjustAfterMidnight(ref tithiEndTime);
                        pTithiEnding.Add(added, tithiEndTime);
                        // searchDay is moved to each ending so the next search starts there; it no
                        // longer holds sunrise after this loop.
                        searchDay = transitTime;
                        TransitDegEnding = transitIndx;
                        transitIndx = Astronomy.Modulo(transitIndx + 1, 30);


                        //++ending
                        transitTime = CalculateTransit(searchDay, transitIndx * 12, 3, 1);
                        tithiEndTime = ToLocalHours(ref transitTime);

                        if (transitTime < nextSunRiseDay)
                        {
                            added1 = added + 1;
                            added = added + 1;
                            // pDayArr and pDay are written only for rows no earlier loop has
                            // opened, avoiding a duplicate key.
                            if (!pDayArr.Contains(added))
                            {
                                pDayArr.Add(added, piday.Day);
                                pDay.Add(added, weekdayIndex);
                            }
                            // TransitDegEnding holds the index of the lunar day just started, so
                            // its number is index % 15 + 1 and its half is index / 15. For
                            // example, index 17 gives number 3 and half 1.
                            TransitDeg = (short)((TransitDegEnding % 15.0D) + 1);
                            curPaksh = (Int16)Math.Floor(TransitDegEnding / 15);
                            curPaksh = (Int16)(curPaksh + 1);
                            pTithi.Add(added, TransitDeg);
                            pPaksh.Add(added, curPaksh - 1);
                        }
                    }
                    if (noEnding) pTithiEnding.Add(added, 0);


                    //----ending
                    added = added2;

                    // piday is moved on via AddDaystoDate for the next pass.
                    piday = pSwe.AddDaystoDate(piday, 1);

                    // added1 is not reset per date, but after each date added ends above it, so
                    // only rows opened on the current date can raise the counter.
                    if (added1 > added)
                    {
                        added = added1;
                    }

                    added = added + 1;
                }
            }
            catch (Exception)
            {
            }
            // The value returned is the row key reached, including when an exception ended the
            // loop early.
            return added;
        }

        /// <summary>
        /// Uses the same date loop and row scheme as CallPanchang1Report, and adds day duration,
        /// moonrise and moonset, mansion, yoga, karana and Moon sign with endings. Mansion and yoga
        /// can open extra rows the way lunar days do. Karana and sign keep a single entry at each
        /// date's first row.
        /// </summary>
        public int CallPanchang2Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay,
            out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration,
            out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding,
            out Hashtable pNakshatra, out Hashtable pNEnding,
            out Hashtable pYoga, out Hashtable pYEnding,
            out Hashtable pKaran, out Hashtable pKEnding,
            out Hashtable pRashi, out Hashtable pREnding,
            out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah,
            out Hashtable pKSamvat, out Hashtable pKSaka, out Hashtable pKMah,
            out Hashtable pSeason, out Hashtable pGola, out Hashtable pAyan,
                out Hashtable pMoonRise, out Hashtable pMoonSet)
        {
            Astronomy pSwe = new Astronomy();
            int daysCount;
            string DayInfo = string.Empty, AdjYear = string.Empty;
            TmType Tob = new TmType();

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
            pChSamvat = new Hashtable();
            pChSaka = new Hashtable();
            pChMah = new Hashtable();
            pKSamvat = new Hashtable();
            pKSaka = new Hashtable();
            pKMah = new Hashtable();
            pSeason = new Hashtable();
            pGola = new Hashtable();
            pAyan = new Hashtable();
            pMoonRise = new Hashtable();
            pMoonSet = new Hashtable();


            double TareekANow1, stt, et, Adj, TransitDeg, transitTime, TransitDegEnding, transitIndx, dt;
            double TareekANow = 0;
            Int16 ename, xname, rname, indx, mName, mNameEnding;
            bool noEnding;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0D;
            Tob.Hour = 12; Tob.Minute = 0; Tob.Second = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            int added = 0, added1 = 0, added2 = 0;

            try
            {
                pSwe.GregorianCalendar(piday.Year);
                daysCount = pSwe.daysInMonth[piday.Month] - piday.Day + 1;


                for (int i = 0; i < daysCount; i++)
                {
                    TareekANow = pSwe.Days(piday, Tob);
                    searchDay = pSwe.SunRise(TareekANow);
                    stt = searchDay;
                    nextSunRiseDay = pSwe.SunRise(searchDay + 1.5);
                    et = pSwe.SunSet(searchDay);

                    // dt is the TimeNum of sunset less that of sunrise, stored as pDayDuration.
                    dt = pSwe.TimeNum(et) - pSwe.TimeNum(stt);

                    SunDeg = pSwe.CalcDegreePanchang(1, searchDay);
                    MonDeg = pSwe.CalcDegreePanchang(2, searchDay);

                    ename = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0D) / 12));
                    // Multiplying by 3/40 splits 360 degrees into 27 parts of 13.33 degrees:
                    // MonDeg 100 gives xname 7. rname applies this to MonDeg + SunDeg, and mName
                    // splits the elongation into 60 parts of 6 degrees.
                    xname = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg, 360.0D) * 3 / 40));
                    rname = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360.0D) * 3 / 40));
                    mName = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0D) / 6));
                    curTithi = (Int16)((ename % 15) + 1);
                    // curNakshatra is xname + 1, with 0 shown as 27, so xname 26 gives 27. curNakshatra - 1 is
                    // stored, giving 0 to 26.
                    curNakshatra = (Int16)(Astronomy.Modulo(xname + 1, 27.0D));
                    if (curNakshatra == 0) { curNakshatra = 27; }
                    curYoga = (Int16)(rname + 1);
                    // moonRasiNo is the Moon's 1-based sign, e.g. MonDeg 95 gives 4.
                    moonRasiNo = (int)Math.Floor(this.MonDeg / 30) + 1;

                    // Half-index 0 maps to 10, and 57–59 map to 7–9. The rest cycle through 0–6 by
                    // (mName - 1) % 7: elongation 50 gives half-index 8, then 0, so curKaran is 1.
                    if (mName == 0) mName = 10;
                    else if (mName > 56) mName = (Int16)(mName - 50);
                    else mName = (Int16)((mName - 1) % 7);
                    curKaran = (Int16)(mName + 1);

                    // The same mapping applied to the following half-index, wrapping 59 to 0,
                    // gives secondKaran.
                    mName = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0D) / 6));
                    mName = (Int16)((mName + 1) % 60);
                    if (mName == 0) mName = 10;
                    else if (mName > 56) mName = (Int16)(mName - 50);
                    else mName = (Int16)((mName - 1) % 7);
                    secondKaran = (Int16)(mName + 1);

                    // mName is reset to the raw half-index because the karana transit target below
                    // is built from it.
                    mName = (Int16)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0D) / 6));

                    Adj = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (Adj > 180) Adj -= 360;

                    TareekANow1 = searchDay;
                    for (int j = 1; j <= 10; j++)
                    {
                        TareekANow1 -= ((Adj * 29.5D) / 360.0D);

                        SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                        MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                        Adj = MonDeg - SunDeg;
                        if (Adj > 180.0D) Adj = Adj - 360;
                        else if (Adj < -180.0D) Adj = Adj + 360;
                        if (Math.Abs(Adj) < 0.0001D) break;
                    }
                    indx = (Int16)Math.Floor(SunDeg / 30.0D);
                    adhikFlag = 0;
                    double ins = SunDeg - (indx * 30);
                    if (ins > 27)
                    {
                        TransitDegEnding = 360.0D;
                        for (int j = 1; j <= 10; j++)
                        {
                            TareekANow1 -= ((TransitDegEnding * 29.5D) / 360.0D);

                            SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                            MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                            TransitDegEnding = MonDeg - SunDeg;
                            if (TransitDegEnding > 180.0D) TransitDegEnding = TransitDegEnding - 360.0D;
                            else if (TransitDegEnding < -180.0D) TransitDegEnding = TransitDegEnding + 360;
                            if (Math.Abs(TransitDegEnding) < 0.0001D) break;
                        }
                        TransitDegEnding = Math.Floor(SunDeg / 30.0D);
                        if (indx == TransitDegEnding) adhikFlag = 1;
                    }

                    // Paksha, month and era values follow the same steps as in
                    // CallPanchang1Report.
                    curPaksh = (Int16)(Math.Floor(ename / 15.0D));
                    chaitradiMah = (Int16)((indx + 1) % 12);
                    mNameEnding = (Int16)piday.Month;
                    CallForSamvat(piday, out chaitradiSamvat);

                    chaitradiMah = (Int16)(chaitradiMah + 1);
                    curPaksh = (Int16)(curPaksh + 1);
                    chaitradiSaka = (Int16)(chaitradiSamvat - 135);



                    //********************************************************
                    // calculate ending
                    //********************************************************

                    SunDeg = pSwe.CalcDegreePanchang(1, searchDay);
                    MonDeg = pSwe.CalcDegreePanchang(2, searchDay);

                    Adj = Astronomy.Modulo(MonDeg - SunDeg, 360);

                    TareekANow1 = searchDay;
                    for (int j = 1; j <= 10; j++)
                    {
                        TareekANow1 -= (Adj * 29.5D) / 360;
                        SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                        MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                        Adj = MonDeg - SunDeg;
                        if (Adj > 180) Adj -= 360;
                        else if (Adj < -180) Adj += 360;
                        if (Math.Abs(Adj) < 0.0001) break;
                    }

                    indx = (Int16)Math.Floor(SunDeg / 30.0D);
                    adhikFlag = 0;
                    double ae = SunDeg - indx * 30;
                    if (ae > 27)
                    {
                        TransitDegEnding = 360.0D;
                        for (int j = 1; j <= 10; j++)
                        {
                            TareekANow1 -= (TransitDegEnding * 29.5D) / 360.0D;
                            SunDeg = pSwe.CalcDegreePanchang(1, TareekANow1);
                            MonDeg = pSwe.CalcDegreePanchang(2, TareekANow1);

                            TransitDegEnding = MonDeg - SunDeg;
                            if (TransitDegEnding > 180) TransitDegEnding = TransitDegEnding - 360.0D;
                            else if (TransitDegEnding < -180) TransitDegEnding = TransitDegEnding + 360;
                            if (Math.Abs(TransitDegEnding) < 0.0001) break;
                        }
                        TransitDegEnding = Math.Floor(SunDeg / 30);
                        if (indx == TransitDegEnding) adhikFlag = 1;
                    }

                    // The second month and year columns are derived as in CallPanchang1Report.
                    kartikadiPaksh = (Int16)Math.Floor(ename / 15.0D);
                    kartikadiMah = (Int16)((indx + 1) % 12);
                    mNameEnding = (short)piday.Month;
                    kartikadiSamvat = piday.Year + 56;
                    if (mNameEnding > 6 && kartikadiMah > 6) kartikadiSamvat = kartikadiSamvat + 1;

                    kartikadiMah = (Int16)(kartikadiMah + 1);
                    kartikadiPaksh = (Int16)(kartikadiPaksh + 1);
                    kartikadiSaka = (Int16)(kartikadiSamvat - 135);

                    weekdayIndex = (Int16)(Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360d) - 1d, 7));
                    pChSamvat.Add(added, chaitradiSamvat);
                    pChSaka.Add(added, chaitradiSaka);
                    pChMah.Add(added, chaitradiMah - 1);
                    pKSamvat.Add(added, kartikadiSamvat);
                    pKSaka.Add(added, kartikadiSaka);
                    pKMah.Add(added, kartikadiMah - 1);
                    pTithi.Add(added, curTithi);
                    pDayArr.Add(added, piday.Day);
                    pSunRise.Add(added, stt);
                    pSunSet.Add(added, et);
                    pDay.Add(added, weekdayIndex);
                    pDayDuration.Add(added, dt);

                    // CalcMoonRiseSet takes latitude, longitude and the date and returns through AdjYear and
                    // DayInfo the strings stored as moonrise and moonset. The two locals are
                    // reused for every date.
                    pSwe.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref AdjYear, ref DayInfo);
                    pMoonRise.Add(added, AdjYear);
                    pMoonSet.Add(added, DayInfo);

                    // Sunrise is copied into each element's start member here because the loops
                    // below move searchDay.
                    tithiEndTime = searchDay;
                    nakshatraEndTime = searchDay;
                    yogaEndTime = searchDay;
                    karanEndTime = searchDay;
                    // The Moon-sign search starts 0.00001 before sunrise, unlike the others.
                    moonRasiEndTime = searchDay - 0.00001D;
                    double sunLongitude = Astronomy.Modulo(pSwe.CalcDegreePanchang(1, TareekANow) + GlobalFunction.ActiveSet.Dayan, 360D);
                    int n = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90, 360) / 180 + 1 - 1));
                    int o = Convert.ToInt32(Math.Floor(sunLongitude / 180 + 1 - 1));
                    int p = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90, 360) / 60 + 1 - 1));
                    pAyan.Add(added, n);
                    pGola.Add(added, o);
                    pSeason.Add(added, p);

                    // The lunar-day loop matches CallPanchang1Report and opens rows from added2
                    // upward.
                    transitIndx = Astronomy.Modulo(ename + 1, 30);
                    transitTime = CalculateTransit(tithiEndTime, transitIndx * 12, 3, 1);
                    tithiEndTime = ToLocalHours(ref transitTime);
                    pPaksh.Add(added, curPaksh - 1);
                    added2 = added;
                    noEnding = !(transitTime < nextSunRiseDay);
                    while (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref tithiEndTime);
                        pTithiEnding.Add(added, tithiEndTime);
                        searchDay = transitTime;
                        TransitDegEnding = transitIndx;
                        transitIndx = Astronomy.Modulo(transitIndx + 1, 30);


                        //++ending
                        transitTime = CalculateTransit(searchDay, transitIndx * 12, 3, 1);
                        tithiEndTime = ToLocalHours(ref transitTime);

                        if (transitTime < nextSunRiseDay)
                        {
                            added1 = added + 1;
                            added = added + 1;
                            if (!pDayArr.Contains(added))
                            {
                                pDayArr.Add(added, piday.Day);
                                pDay.Add(added, weekdayIndex);
                            }
                            TransitDeg = (short)((TransitDegEnding % 15.0D) + 1);
                            curPaksh = (Int16)Math.Floor(TransitDegEnding / 15);
                            curPaksh = (Int16)(curPaksh + 1);
                            pTithi.Add(added, TransitDeg);
                            pPaksh.Add(added, curPaksh - 1);
                        }
                    }
                    if (noEnding) pTithiEnding.Add(added, 0);


                    //----ending
                    added = added2;

                    // The target transitIndx*40/3 is the start of the next mansion: xname 7 gives
                    // index 8, at 106.67 degrees of Moon longitude. Rows this loop opens reuse the
                    // keys the lunar-day loop used for the same date.
                    transitIndx = Astronomy.Modulo(xname + 1, 27);
                    transitTime = CalculateTransit(nakshatraEndTime, transitIndx * 40D / 3D, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref transitTime);
                    pNakshatra.Add(added, curNakshatra-1);
                    added2 = added;
                    noEnding = !(transitTime < nextSunRiseDay);
                    while (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref nakshatraEndTime);
                        pNEnding.Add(added, nakshatraEndTime);
                        searchDay = transitTime;
                        transitIndx = Astronomy.Modulo(transitIndx + 1, 27);
                        // curNakshatra becomes the mansion just entered, with 0 shown as 27, before that
                        // mansion's end is sought.
                        curNakshatra = (Int16)transitIndx;
                        if (curNakshatra == 0) { curNakshatra = 27; }

                        transitTime = CalculateTransit(searchDay, transitIndx * 40D / 3D, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref transitTime);
                        
                        if (transitTime < nextSunRiseDay)
                        {
                            added1 = added + 1;
                            added = added + 1;
                            if (!pDayArr.Contains(added))
                            {
                                pDayArr.Add(added, piday.Day);
                                pDay.Add(added, weekdayIndex);
                            }
                            pNakshatra.Add(added, curNakshatra-1);
                        }
                    }
                    if (noEnding) pNEnding.Add(added, 0);

                    //----end

                    added = added2;
                    // Yoga targets are sums of Sun and Moon longitude at 40/3-degree steps,
                    // searched with mode 4.
                    transitIndx = Astronomy.Modulo(rname + 1, 27);
                    transitTime = CalculateTransit(yogaEndTime, transitIndx * 40D / 3D, 4, 1);
                    yogaEndTime = ToLocalHours(ref transitTime);
                    // curYoga is rebuilt from transitIndx with 0 shown as 27, replacing the rname + 1
                    // value set earlier, so stored yogas run 0 to 26.
                    curYoga = (Int16)transitIndx;
                    if (curYoga == 0) { curYoga = 27; }
                    pYoga.Add(added, curYoga-1);
                    added2 = added;
                    noEnding = !(transitTime < nextSunRiseDay);
                    while (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref yogaEndTime);
                        pYEnding.Add(added, yogaEndTime);
                        searchDay = transitTime;
                        transitIndx = Astronomy.Modulo(transitIndx + 1, 27);
                        transitTime = CalculateTransit(searchDay, transitIndx * 40D / 3D, 4, 1);
                        yogaEndTime = ToLocalHours(ref transitTime);

                        if (transitTime < nextSunRiseDay)
                        {
                            added1 = added + 1;
                            added = added + 1;
                            if (!pDayArr.Contains(added))
                            {
                                pDayArr.Add(added, piday.Day);
                                pDay.Add(added, weekdayIndex);
                            }
                            curYoga = (Int16)transitIndx;
                            if (curYoga == 0) { curYoga = 27; }
                            pYoga.Add(added, curYoga-1);
                        }
                    }
                    if (noEnding) pYEnding.Add(added, 0);

                    added = added2;
                    // Only the karana in force at sunrise is recorded, with its end if that falls
                    // before nextSunRiseDay. The target is the next half-index times 6 degrees, e.g.
                    // half-index 8 gives 54 degrees.
                    transitIndx = Astronomy.Modulo(mName + 1, 60);
                    transitTime = CalculateTransit(karanEndTime, transitIndx * 6, 3, 1);
                    karanEndTime = ToLocalHours(ref transitTime);

                    pKaran.Add(added, curKaran-1);

                    if (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref karanEndTime);
                        // Contains guards the row key so a repeated key replaces the ending
                        // instead of making Add throw.
                        if (!pKEnding.Contains(added))
                            pKEnding.Add(added, karanEndTime);
                        else
                            pKEnding[added] = karanEndTime;
                    }
                    else
                    {
                        pKEnding.Add(added, 0);
                    }

                    // The target is the end of the Moon's current sign at moonRasiNo*30 degrees. If it is
                    // reached before nextSunRiseDay, the next sign is stored, wrapping: moonRasiNo 12 gives 0.
                    // Otherwise the current sign is stored: MonDeg 95 gives moonRasiNo 4 and either 4 or
                    // 3.
                    transitIndx = Astronomy.Modulo(moonRasiNo, 12);
                    transitTime = CalculateTransit(moonRasiEndTime, transitIndx * 30, 2, 1);
                    moonRasiEndTime = ToLocalHours(ref transitTime);
                    int rasiValue = 0;
                    if (transitTime < nextSunRiseDay)
                        rasiValue = moonRasiNo % 12;
                    else
                        rasiValue = moonRasiNo - 1;

                    pRashi.Add(added, rasiValue);

                    if (transitTime < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref moonRasiEndTime);
                        pREnding.Add(added, moonRasiEndTime);
                    }
                    else
                    {
                        pREnding.Add(added, 0);
                    }



                    // The row counter then resumes past the highest row any of the element loops
                    // opened for this date.
                    piday = pSwe.AddDaystoDate(piday, 1);

                    if (added1 > added)
                    {
                        added = added1;
                    }

                    added = added + 1;
                }
            }
            catch (Exception)
            {
            }
            // Returns the next free row key shared by all tables.
            return added;
        }

        /// <summary>
        /// For each date from piday to the bound set by zo, stores positions for slots 1–12 within
        /// their sign and their 0-based sign, keyed by the 0-based day number. The ayanamsa
        /// returned is computed once, for the start date at ActiveSet.TOB.
        /// </summary>
        public void CallEphemeriesReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pPlanetDegArr, out Hashtable pRashiArr, out double pAyanDeg)
        {
            Astronomy pSwe = new Astronomy();
            pDay = new Hashtable(); pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            double[] pPlanetDeg = new double[12]; int[] pRashiDeg = new int[12];
            double[] pPlanetDegMin = new double[12]; 
            int daysCount;
            double tob;

            pSwe.GregorianCalendar(piday.Year);
            daysCount = pSwe.daysInMonth[piday.Month] - piday.Day + 1;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964.0D;
            // OptCalculationMode is saved, forced to true for every position call, and restored at
            // the end.
            bool CalcMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            tob = pSwe.Days(piday, GlobalFunction.ActiveSet.TOB);

            // A positive OptAyanamsaIndex selects CalcCustomAyanamsa with that index; otherwise the ayanamsa is
            // CalcAyanamsa plus CalcNutation.
            if (GlobalFunction.OptAyanamsaIndex > 0)
                pAyanDeg = pSwe.CalcCustomAyanamsa(tob, GlobalFunction.OptAyanamsaIndex);
            else
                pAyanDeg = pSwe.CalcAyanamsa(tob) + pSwe.CalcNutation(tob);

            double[] tt = new double[4];

            for (int j = 0; j < daysCount; j++)
            {
                tob = pSwe.Days(piday, GlobalFunction.ActiveSet.TOB);

                weekdayIndex = (Int16)(Astronomy.Modulo(tob + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));
                pDayArr.Add(j, piday.Day);
                pDay.Add(j, weekdayIndex);

                // New arrays are made each date because the Hashtables keep the array references;
                // slot 0 stays unused.
                pPlanetDeg = new double[13];
                pRashiDeg = new int[13];
                pPlanetDegMin = new double[13];
                for (int i = 1; i < 13; i++)
                {
                    if (i < 13)
                    {
                        // OptRahu chooses whether body 8 or body 9 from zx fills slots 8 and 9.
                        // Slot 9 always holds the point 180 degrees from slot 8.
                        if ((i == 8) || (i == 9))
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if (i == 8)
                                    pPlanetDeg[i] = pSwe.CalcDegreeWithSpeed((byte)8, tob, ref tt);
                                else
                                    pPlanetDeg[i] = Astronomy.Modulo(pSwe.CalcDegreeWithSpeed((byte)8, tob, ref tt) - 180, 360);
                            }
                            else
                            {
                                if (i == 8)
                                    pPlanetDeg[i] = pSwe.CalcDegreeWithSpeed((byte)9, tob, ref tt);
                                else
                                    pPlanetDeg[i] = Astronomy.Modulo(pSwe.CalcDegreeWithSpeed((byte)9, tob,ref tt) - 180, 360);
                            }
                        }
                        else
                        {
                            pPlanetDeg[i] = pSwe.CalcDegreeWithSpeed((byte)i, tob, ref tt);
                        }
                    
                        // With a selected index, each position gains CalcAyanamsa + CalcNutation and loses CalcCustomAyanamsa,
                        // swapping the default correction for the selected one.
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            pPlanetDeg[i] = pPlanetDeg[i] + pSwe.CalcAyanamsa(tob) + pSwe.CalcNutation(tob) - pSwe.CalcCustomAyanamsa(tob, GlobalFunction.OptAyanamsaIndex);
                    
                    }
                    // The sign is the 0-based 30-degree part, and the remainder is the degree
                    // within it: 95.5 gives sign 3 and 5.5.
                    pRashiDeg[i] = (int)(Math.Floor(pPlanetDeg[i] / 30) + 1 - 1);
                    pPlanetDegMin[i] = Astronomy.Modulo(pPlanetDeg[i], 30);

                }
                pPlanetDegArr.Add(j, pPlanetDegMin);
                pRashiArr.Add(j, pRashiDeg);

                piday = pSwe.AddDaystoDate(piday, 1);
            }

            // The saved calculation mode is put back so later callers see the setting they had.
            GlobalFunction.OptCalculationMode = CalcMode;
        }
    }
}
