/*
 * Computes daily panchang elements for a date from sun and moon longitudes supplied by an
 * Astronomy instance. The moon's lead over the sun is split into 12° steps (tithi) and 6° steps
 * (karan), the moon longitude and the sun-plus-moon sum into 13°20' steps (nakshatra and yoga),
 * and longitudes into 30° signs. CallPanchang1 returns one day's summary, while the CallPanch*
 * methods walk 10 rows forward from sunrise to sunrise; each row either records a boundary that
 * falls before the next sunrise or moves on to the next date. The rows share the fields searchDay,
 * nextSunRiseDay and weekdayIndex, and TrDaysToAdd counts date moves. ToLocalHours and
 * AdjustAfterMidnight turn day numbers into local clock hours, giving values past 24 for times
 * after midnight, and every public method swallows exceptions, leaving its outputs as far as they
 * got.
 */
using System;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// pVal1 gets 11 shorts: era years, 0-based month and half, lunar day, weekday, and 0-based
        /// indexes of mansion, yoga, both half-days and moon sign. pTithi gets 12 doubles: end
        /// times in local hours (0 means no end before the next sunrise), plus sunrise, sunset and
        /// the day length. Many shared fields are overwritten as a side effect.
        /// </summary>
        public void CallPanchang1(DtType piday, out short[] pVal1, out double[] pTithi, out String pMoonRise, out String pMoonSet)
        {
            Astronomy am = new Astronomy();
            TmType tx;
            double ty;

            // The catch below drops every exception, so a failure before the arrays are allocated
            // leaves pVal1 and pTithi null and both strings empty.
            pVal1 = null;
            pTithi = null;
            pMoonRise = pMoonSet = "";


            try
            {
                // The active TOB serves only as a template: its time is forced to 12:00:00 so that
                // Days yields the day number of noon on piday.
                tx = GlobalFunction.ActiveSet.TOB; tx.Hour = 12; tx.Minute = tx.Second = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                ty = am.Days(piday, tx);
                // searchDay becomes the day number of that day's sunrise, and every position and
                // boundary search below starts from it.
                searchDay = am.SunRise(ty);
                double x = am.SunRise(searchDay);
                // Asking for sunrise 1.5 days after this sunrise gives nextSunRiseDay, the cutoff
                // for every end time below. A boundary found before it gets a time; otherwise its
                // slot is 0.
                nextSunRiseDay = am.SunRise(searchDay + 1.5);
                double ez = am.SunSet(searchDay);
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                double af;
                short j, jn, jy, n;
                // j is the 0-based 12° step of the moon's lead, from 0 to 29. A lead of 100° gives
                // j=8, so curTithi=9 and curPaksh ends as 1. A lead of 200° gives j=16, so
                // curTithi=2 and curPaksh ends as 2.
                j = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
                // jn and jy are 0-based 13°20' steps (3/40 per degree, 27 per circle) of the moon
                // longitude and of the sun-plus-moon sum, while n is the 6° step of the lead, from
                // 0 to 59.
                jn = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3.0 / 40.0);
                jy = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360.0) * 3.0 / 40.0);
                n = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
                curTithi = (short)(j % 15 + 1);
                curNakshatra = (short)(jn + 1);
                curYoga = (short)(jy + 1);
                // moonRasiNo is 1-based here (1..12), whereas CallPanchRasi stores the same field
                // 0-based.
                moonRasiNo = (short)Math.Floor(MonDeg / 30.0) + 1;

                // Maps the 6° step to a 0-based half-day index: 0 becomes 10, 57..59 become 7..9,
                // and 1..56 cycle through 0..6. For example, n=16 gives 15%7=1, so curKaran=2, and
                // n=58 gives 8, so curKaran=9.
                if (n == 0) n = 10;
                else if (n > 56) n = (short)(n - 50);
                else n = (short)((n - 1) % 7);

                curKaran = (short)(n + 1);

                // The second half-day is the next 6° step, with 59 wrapping to 0 (index 10), and
                // it goes through the same mapping.
                n = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
                n = (short)((n + 1) % 60);

                if (n == 0) n = 10;
                else if (n > 56) n = (short)(n - 50);
                else n = (short)((n - 1) % 7);

                secondKaran = (short)(n + 1);

                // n returns to the raw 6° step because the half-day end searches below target
                // steps n+1 and n+2.
                n = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);

                // The lead is folded into (-180,180] so that the loop moves toward the nearest
                // zero lead. A lead of 200° becomes -160°, and the first pass moves forward about
                // 13.1 days (160*29.5/360); a lead of 100° moves back about 8.2 days.
                double ap = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                if (ap > 180.0) ap = ap - 360.0;
                ty = searchDay;
                // Each pass shifts ty by the current lead at 29.5 days per full circle, then
                // re-measures. The loop stops once the lead is under 0.0001° or after 10 passes,
                // leaving SunDeg and MonDeg measured at that moment.
                for (int i = 1; i <= 10; i++)
                {
                    ty = ty - ap * 29.5 / 360.0;
                    SunDeg = am.CalcDegreePanchang(1, ty);
                    MonDeg = am.CalcDegreePanchang(2, ty);

                    ap = MonDeg - SunDeg;
                    if (ap > 180.0) ap = ap - 360.0;
                    else if (ap < -180.0) ap = ap + 360.0;

                    if (Math.Abs(ap) < 0.0001) break;

                }


                // ap is now the sun's 0-based 30° sign at zero lead, and it selects the month
                // below.
                ap = Math.Floor(SunDeg / 30.0);
                adhikFlag = 0;
                double am1 = SunDeg - ap * 30.0;
                // Only when the sun is past 27° of its sign does this look at the zero lead one
                // circle earlier, where the first step of 360 moves back a full 29.5 days. If the
                // sun's sign is the same at both moments, adhikFlag becomes 1.
                if (am1 > 27)
                {
                    double on = 360;
                    for (int i = 1; i <= 10; i++)
                    {
                        ty = ty - on * 29.5 / 360.0;
                        SunDeg = am.CalcDegreePanchang(1, ty);
                        MonDeg = am.CalcDegreePanchang(2, ty);

                        on = MonDeg - SunDeg;
                        if (on > 180.0) on = on - 360.0;
                        else if (on < -180.0) on = on + 360.0;

                        if (Math.Abs(on) < 0.0001) break;
                    }
                    on = Math.Floor(SunDeg / 30.0);
                    if (ap == on) adhikFlag = 1;
                }


                // j/15 splits 0..29 into 0 or 1, and the increment below turns that into 1 or 2.
                curPaksh = (short)Math.Floor(j / 15.0);

                // Sign 11 gives (12)%12=0, which the increment makes month 1; sign 0 gives month
                // 2. CallForSamvat fills chaitradiSamvat for piday, and chaitradiSaka is that
                // value minus 135.
                chaitradiMah = (short)((ap + 1.0) % 12.0);
                CallForSamvat(piday, out chaitradiSamvat);
                chaitradiMah++;
                curPaksh++;
                chaitradiSaka = chaitradiSamvat - 135;


                GlobalFunction.ActiveSet.OptSunRise = false;

                // ad is sunset minus sunrise on TimeNum's scale, and it is stored in pTithi[3].
                double ad = am.TimeNum(ez) - am.TimeNum(x);

                pVal1 = new short[11];
                pTithi = new double[12];
                pMoonRise = "";
                pMoonSet = "";

                // Years are stored without sign through Math.Abs, and month and half are shifted
                // back to 0-based.
                pVal1[0] = (short)Math.Abs(chaitradiSamvat);
                pVal1[1] = (short)Math.Abs(chaitradiSaka);
                pVal1[2] = (short)(chaitradiMah - 1);
                pVal1[3] = (short)(curPaksh - 1);
                pVal1[4] = curTithi;

                am.Days(piday, tx);
                // Weekday index: the local day number (sunrise plus dZone/360 of a day) minus one,
                // taken mod 7 and truncated to a short.
                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                tithiEndTime = searchDay;
                nakshatraEndTime = searchDay;
                yogaEndTime = searchDay;
                karanEndTime = searchDay;
                // The moon sign search starts 0.00001 day before sunrise, while the other four
                // searches start exactly at sunrise.
                moonRasiEndTime = searchDay - 0.00001;

                // Each end time comes from CalculateTransit searching for the next boundary of
                // that quantity, here (j+1) mod 30 times 12°, so j=29 asks for 0°. In this file
                // mode 3 goes with the lead, 2 with the moon, 4 with the sum and 1 with the sun.
                af = Astronomy.Modulo(j + 1, 30.0);
                ap = CalculateTransit(tithiEndTime, af * 12.0, 3, 1);
                // ap keeps the day number for the cutoff test while the field takes local hours.
                // An end before next sunrise is pushed past 24 when it falls after midnight.
                tithiEndTime = ToLocalHours(ref ap);
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref tithiEndTime);
                    pTithi[0] = tithiEndTime;
                }
                else pTithi[0] = 0;

                pTithi[1] = x;
                pTithi[2] = ez;
                pVal1[5] = weekdayIndex;
                pTithi[3] = ad;

                af = Astronomy.Modulo(jn + 1, 27.0);
                // Target (jn+1) mod 27 steps of 40/3°, so jn=26 asks for 0°.
                ap = CalculateTransit(nakshatraEndTime, af * 40.0 / 3.0, 2, 1);
                nakshatraEndTime = ToLocalHours(ref ap);

                // Moon rise and set strings are filled for piday using the active latitude and
                // longitude.
                am.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref pMoonRise, ref pMoonSet);

                pVal1[6] = (short)(curNakshatra - 1);
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref nakshatraEndTime);
                    pTithi[4] = nakshatraEndTime;
                }
                else pTithi[4] = 0;

                af = Astronomy.Modulo(jy + 1, 27.0);
                ap = CalculateTransit(yogaEndTime, af * 40.0 / 3.0, 4, 1);
                yogaEndTime = ToLocalHours(ref ap);
                pVal1[7] = (short)(curYoga - 1);
                
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref yogaEndTime);
                    pTithi[5] = yogaEndTime;
                }
                else pTithi[5] = 0;
                af = Astronomy.Modulo(n + 1, 60.0);
                // The first half-day ends at step n+1; n=59 wraps to a 0° target.
                ap = CalculateTransit(karanEndTime, af * 6.0, 3, 1);
                karanEndTime = ToLocalHours(ref ap);
                pVal1[8] = (short)(curKaran - 1);
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref karanEndTime);
                    pTithi[6] = karanEndTime;
                }
                else pTithi[6] = 0;
                af = Astronomy.Modulo(n + 2, 60.0);
                // The second half-day search starts from the first half-day's end day number (ap)
                // rather than from sunrise, and targets step n+2.
                ap = CalculateTransit(ap, af * 6.0, 3, 1);
                secondKaranEndTime = ToLocalHours(ref ap);
                pVal1[9] = (short)(secondKaran - 1);
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref secondKaranEndTime);
                    pTithi[7] = secondKaranEndTime;
                }
                else pTithi[7] = 0;

                // Because moonRasiNo is 1-based, moonRasiNo mod 12 is the 0-based index of the
                // next sign (12 gives 0), and times 30° is where that sign starts.
                af = Astronomy.Modulo(moonRasiNo, 12.0);
                ap = CalculateTransit(moonRasiEndTime, af * 30.0, 2, 1);
                moonRasiEndTime = ToLocalHours(ref ap);
                // When the change comes before next sunrise, pVal1[10] gets the entered sign;
                // otherwise it gets the current sign, both 0-based. For example, moonRasiNo=12
                // gives 0 with a change and 11 without.
                if (ap < nextSunRiseDay )
                    pVal1[10] = (short)(moonRasiNo % 12);
                else
                    pVal1[10] = (short)(moonRasiNo - 1);
                if (ap < nextSunRiseDay)
                {
                    AdjustAfterMidnight(ref moonRasiEndTime);
                    pTithi[8] = moonRasiEndTime;
                }
                else pTithi[8] = 0;
                // Positions at the next sunrise give the half-day index in effect then.
                // secondKaran is overwritten with it after pVal1[9] has already taken the earlier
                // value.
                SunDeg = am.CalcDegreePanchang(1, nextSunRiseDay);
                MonDeg = am.CalcDegreePanchang(2, nextSunRiseDay);
                n = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);

                if (n == 0) n = 10;
                else if (n > 56) n = (short)(n - 50);
                else n = (short)((n - 1) % 7);

                secondKaran = (short)(n + 1);

                // pTithi[9] and [10] hold end times linked to half-day index 7. They take the
                // current end if the current index is 7, or the second end if the next sunrise
                // falls in 7. They take both ends when the current index is below 7 and the
                // next-sunrise index is above 7 or has wrapped below the current one, and zeros
                // otherwise.
                if (curKaran == 7)
                {
                    pTithi[9] = karanEndTime;
                    pTithi[10] = 0;
                }
                else if (secondKaran == 7)
                {
                    pTithi[9] = 0;
                    pTithi[10] = secondKaranEndTime;
                }
                else
                {
                    if (curKaran < 7 && (secondKaran > 7 || secondKaran < curKaran))
                    {
                        pTithi[9] = karanEndTime;
                        pTithi[10] = secondKaranEndTime;
                    }
                    else
                    {
                        pTithi[9] = 0;
                        pTithi[10] = 0;
                    }
                }
                // j is now the 1-based moon sign at next sunrise. pTithi[11] copies the moon sign
                // end time only for a change from 10 to 11 or from 12 to 1.
                j = (short)(Math.Floor(MonDeg / 30.0) + 1.0);
                if (moonRasiNo == 10 && j == 11 || moonRasiNo == 12 && j == 1)
                    pTithi[11] = moonRasiEndTime;
                else pTithi[11] = 0;

            }
            catch (Exception)
            {
              
            }

        }


        /// <summary>
        /// For 10 consecutive dates from piday, row i gets the day of month and weekday index, plus
        /// sunrise and sunset day values. Rows are allocated before the try, so a failure leaves
        /// zero-filled rows rather than null.
        /// </summary>
        public void CallSunRise(DtType piday, byte PlnNo, out short[][] pDayArr, out double[][] pRiseSet)
        {
            Astronomy am = new Astronomy();
            short i;
            TmType tx = default(TmType);
            pDayArr = new short[10][];
            pRiseSet = new double[10][];
            for (i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[2];
                pRiseSet[i] = new double[2];
            }
            try
            {
                double ty = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                for (i = 0; i < 10; i++)
                {
                    ty = am.Days(piday, tx);
                    pDayArr[i][0] = (short)piday.Day;
                    // Same weekday rule as elsewhere, but taken from the noon day number instead
                    // of sunrise.
                    pDayArr[i][1] = (short)Astronomy.Modulo(ty + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
                    pRiseSet[i][0] = am.SunRise(ty);
                    pRiseSet[i][1] = am.SunSet(ty);
                    // Moves to the next date for the following row.
                    piday = am.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same 10-date layout as CallSunRise, but the second array holds moon rise and set
        /// strings. The same two string variables are passed for each date and then copied into the
        /// row.
        /// </summary>
        public void CallMoonRise(DtType piday, byte PlnNo, out short[][] pDayArr, out string[][] pRiseSet)
        {
            Astronomy am = new Astronomy();
            short i;
            string pmoonrise = String.Empty;
            string pmoonset = String.Empty;
             TmType tx = default(TmType);

            pDayArr = new short[10][];
            pRiseSet = new string[10][];

            for (i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[2];
                pRiseSet[i]=new string[2];
            }
            try
            {
                double ty = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;

                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                for (i = 0; i < 10; i++)
                {
                    ty = am.Days(piday, tx);
                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = (short)Astronomy.Modulo(ty + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
                    am.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref pmoonrise, ref pmoonset);
                    pRiseSet[i][0] = pmoonrise;
                    pRiseSet[i][1] = pmoonset;
                    piday = am.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rows hold [0] day of month, [1] weekday, [2] 0-based month, [3] 0-based half and [4]
        /// lunar day 1..15, with pEnding[i] set to the end in local hours or 0. A row is written
        /// for each end before the next sunrise, so one date can take two rows, and a lunar day
        /// spanning a whole date appears again on the next row.
        /// </summary>
        public void CallPanchTithi(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy am = new Astronomy();
            double x = 0f;
            double xn = 0f;
            double xx = 0f;
            double ww, xffe;
            float trmult;
            short j;
            pEnding = new double[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[5];
            }
            try
            {

                // TrDaysToAdd counts how many times the walk moves to a new date.
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964.0;
                // The walk starts from the PanchtxtTime field on piday rather than the forced noon
                // used by the other methods.
                searchDay = am.Days(piday, PanchtxtTime);
                searchDay = am.SunRise(searchDay);
                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                j = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
                // Same zero-lead search, sign check and adhikFlag rule as in CallPanchang1, with
                // xn, ww and xx in place of ap, ty and on.
                xn = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                if (xn > 180) xn -= 360;
                ww = searchDay;

                for (int i = 1; i <= 10; i++)
                {
                    ww -= xn * 29.5 / 360.0;
                    SunDeg = am.CalcDegreePanchang(1, ww);
                    MonDeg = am.CalcDegreePanchang(2, ww);

                    xn = MonDeg - SunDeg;
                    if (xn > 180) xn -= 360;
                    else if (xn < -180) xn += 360;

                    if (Math.Abs(xn) < 0.0001) break;
                }


                xn = Math.Floor(SunDeg / 30.0);
                adhikFlag = 0;
                xffe = SunDeg - xn * 30.0;
                if (xffe > 27)
                {
                    xx = 360;
                    for (int i = 1; i <= 10; i++)
                    {
                        ww -= xx * 29.5 / 360.0;
                        SunDeg = am.CalcDegreePanchang(1, ww);
                        MonDeg = am.CalcDegreePanchang(2, ww);

                        xx = MonDeg - SunDeg;
                        if (xx > 180) xx -= 360.0f;
                        else if (xx < -180) xx += 360.0f;

                        if (Math.Abs(xx) < 0.0001) break;
                    }
                    xx = Math.Floor(SunDeg / 30);
                    if (xn == xx) adhikFlag = 1;
                }


                curPaksh = (short)(Math.Floor(j / 15.0));
                chaitradiMah = (short)((xn + 1) % 12.0);
                CallForSamvat(piday, out chaitradiSamvat);
                chaitradiMah++;
                curPaksh++;
                chaitradiSaka = chaitradiSamvat - 135;

                short n, ffs;
                uint mq;

                // Boundaries are 12° apart, and mode 3 is the lead search.
                trmult = 12.0f;
                n = 3;
                ffs = j;


                // xx is the index of the next boundary, xn its day number and x its local hour,
                // and these three advance together on each recorded end.
                xx = Astronomy.Modulo(j + 1, 30.0);
                xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                x = ToLocalHours(ref xn);

                // mq is 1 when the following boundary also falls before the same next sunrise.
                // That keeps the next row on the same date and skips recomputing nextSunRiseDay.
                mq = 0;

                for (ushort i = 0; i < 10; i++)
                {
                    if (mq == 0)
                        nextSunRiseDay = am.SunRise(searchDay + 1.5);
                    pDayArr[i][0] = (short)piday.Day;

                    pDayArr[i][1] = weekdayIndex;
                    // On rows after the first, the month number steps forward (12 wraps to 1)
                    // whenever the boundary being sought is 16.
                    if (i > 0 && xx == 16)
                        chaitradiMah = (short)((chaitradiMah % 12) + 1);
                    pDayArr[i][2] = (short)(chaitradiMah - 1);
                    // A sought boundary of 16..29 or 0 gives half 2, and 1..15 gives half 1.
                    if (xx > 15 || xx == 0) curPaksh = 2; else curPaksh = 1;
                    pDayArr[i][3] = (short)(curPaksh - 1);
                    // With j=4 the first row shows 5. If it ends before next sunrise, ffs takes
                    // xx=5 and the next row shows 6; if not, ffs drops back to 4 and the next row
                    // shows 5 again. With j=29, xx is 0, so the next row shows 1.
                    ffs = (short)((ffs % 15) + 1);
                    pDayArr[i][4] = ffs;


                    if (xn < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref x);
                        pEnding[i] = x;
                        // The next search restarts from the boundary just found, so successive
                        // ends chain in time order.
                        searchDay = xn;
                        ffs = (short)xx;
                        xx = Astronomy.Modulo(xx + 1, 30.0);
                        xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                        x = ToLocalHours(ref xn);
                        if (xn < nextSunRiseDay) mq = 1; else mq = 0;
                    }
                    else
                    {
                        pEnding[i] = 0.0;
                        mq = 0;
                        ffs--;
                    }

                    // Moving to the next date adds a day, advances the weekday mod 7 and restarts
                    // from next sunrise, whose successor is computed at the top of the next row.
                    if (mq == 0)
                    {
                        piday = am.AddDaystoDate(piday, 1);
                        TrDaysToAdd++;
                        weekdayIndex = (short)(((weekdayIndex + 1) % 7));
                        searchDay = nextSunRiseDay;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// d is a local hour. If it is earlier than the local hour of next sunrise, and that
        /// sunrise lies in the first half of its local day, 24 is added. For example, with next
        /// sunrise at 6.2h an end at 3.0 becomes 27.0, while 18.0 stays.
        /// </summary>
        void AdjustAfterMidnight(ref double d)
        {
            if (d < ((nextSunRiseDay + GlobalFunction.ActiveSet.dZone / 360.0 - Math.Floor(nextSunRiseDay + GlobalFunction.ActiveSet.dZone / 360.0)) * 24.0))
            {
                if (nextSunRiseDay + GlobalFunction.ActiveSet.dZone / 360.0 - Math.Floor(nextSunRiseDay + GlobalFunction.ActiveSet.dZone / 360.0) < 0.5)
                    d = d + 24.0;
            }
        }

        /// <summary>
        /// Takes the fractional part of d plus dZone/360 of a day and scales it to hours without
        /// changing d. For example, d=100.25 and dZone=82.5 give 100.479166…, whose fraction times
        /// 24 is 11.5.
        /// </summary>
        double ToLocalHours(ref double d)
        {
            double b;
            b = (d + GlobalFunction.ActiveSet.dZone / 360.0 - Math.Floor(d + GlobalFunction.ActiveSet.dZone / 360.0)) * 24.0;
            return b;
        }

        /// <summary>
        /// Rows hold [0] day of month, [1] weekday, [2] 1-based mansion 1..27 and [3] the same
        /// 0-based. pEnding and the walk follow CallPanchTithi.
        /// </summary>
        public void CallPanchNakshatra(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy am = new Astronomy();
            double x = 0f;
            double xn = 0f;
            double xx = 0f;
            short j;
            float trmult;
            short n;
            pEnding = new double[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[4];
            }
            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType tx = default(TmType);
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                GlobalFunction.Lmt1 = 10964.0;
                searchDay = am.Days(piday, tx);
                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                searchDay = am.SunRise(searchDay);
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                // j is the 0-based 13°20' step of the moon, 0..26.
                j = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3.0 / 40.0);
                // The first search uses 40/3 exactly, while later searches use this float
                // multiplier.
                trmult = 13.333333f;
                n = 2;
                xx = Astronomy.Modulo(j + 1, 27);
                xn = CalculateTransit(searchDay, xx * 40.0 / 3.0, n, 1);
                x = ToLocalHours(ref xn);
                uint mq;
                short m;
                // m is xx with 0 shown as 27, which is the 1-based current mansion; for example,
                // j=26 gives xx=0 and m=27.
                m = (short)xx;if (m == 0) m = 27;
                mq = 0;
                for (ushort i = 0; i < 10; i++)
                {
                    if (mq == 0)
                        nextSunRiseDay = am.SunRise(searchDay + 1.5);
                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = weekdayIndex;
                    pDayArr[i][2] = m;
                    pDayArr[i][3] = (short)(m - 1);
                    if (xn < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref x);
                        pEnding[i] = x;
                        searchDay = xn;
                        // After an end, m becomes the entered mansion, so the next row shows it.
                        xx = Astronomy.Modulo(xx + 1, 27);
                        m = (short)xx;
                        if (m == 0) m = 27;
                        xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                        x = ToLocalHours(ref xn);
                        if (xn < nextSunRiseDay) mq = 1; else mq = 0;
                    }
                    else
                    {
                        pEnding[i] = 0.0;
                        mq = 0;
                    }
                    if (mq == 0)
                    {
                        piday = am.AddDaystoDate(piday, 1);
                        TrDaysToAdd++;
                        weekdayIndex = (short)(((weekdayIndex + 1) % 7));
                        searchDay = nextSunRiseDay;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same row layout and walk as CallPanchNakshatra, but on the sun-plus-moon sum with search
        /// mode 4.
        /// </summary>
        public void CallPanchYoga(DtType piday, out short[][] pDayArr, out Double[] pEnding)
        {
            Astronomy am = new Astronomy();
            double x = 0f;
            double xn = 0f;
            double xx = 0f;
            short j;
            float trmult;
            short n;
            pEnding = new Double[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[4];
            }
            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType tx = default(TmType);
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                GlobalFunction.Lmt1 = 10964.0;
                searchDay = am.Days(piday, tx);
                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                searchDay = am.SunRise(searchDay);
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                // j is the 0-based 13°20' step of the summed longitudes folded into 0..360.
                j = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360.0) * 3.0 / 40.0);
                trmult = 13.333333f;
                n = 4;

                xx = Astronomy.Modulo(j + 1, 27);
                xn = CalculateTransit(searchDay, xx * 40.0 / 3.0, n, 1);
                x = ToLocalHours(ref xn);
                uint mq;
                short m;
                m = (short)xx;
                
                if (m == 0) m = 27;
                mq = 0;

                for (ushort i = 0; i < 10; i++)
                {
                    if (mq == 0)
                        nextSunRiseDay = am.SunRise(searchDay + 1.5);
                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = weekdayIndex;
                    pDayArr[i][2] = m;
                    pDayArr[i][3] = (short)(m - 1);
                    if (xn < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref x);
                        pEnding[i] = x;
                        searchDay = xn;
                        xx = Astronomy.Modulo(xx + 1, 27);
                        m = (short)xx;
                        if (m == 0) m = 27;
                        xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                        x = ToLocalHours(ref xn);
                        if (xn < nextSunRiseDay) mq = 1; else mq = 0;
                    }
                    else
                    {
                        pEnding[i] = 0.0;
                        mq = 0;
                    }
                    if (mq == 0)
                    {
                        piday = am.AddDaystoDate(piday, 1);
                        TrDaysToAdd++;
                        weekdayIndex = (short)(((weekdayIndex + 1) % 7));
                        searchDay = nextSunRiseDay;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rows hold [0] day of month, [1] weekday, [2] the 6° step number (0 shown as 60) and [3]
        /// the mapped 0..10 half-day index, with pEnding as in the other walks.
        /// </summary>
        public void CallPanchKaran(DtType piday, out short[][] pDayArr, out Double[] pEnding)
        {
            Astronomy am = new Astronomy();
            short j;
            double x = 0f;
            double xn = 0f;
            double xx = 0f;
            float trmult;
            short n;
            pEnding = new Double[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[4];
            }
            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType tx = default(TmType);
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                GlobalFunction.Lmt1 = 10964.0;
                searchDay = am.Days(piday, tx);
                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                searchDay = am.SunRise(searchDay);
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                j = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6);
                n = 3;
                trmult = 6.0f;
                xx = Astronomy.Modulo(j + 1, 60.0);
                xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                x = ToLocalHours(ref xn);
                uint mq;
                short m;
                // m starts as the current 6° step j, 0..59.
                m = j;

                mq = 0;

                for (ushort i = 0; i < 10; i++)
                {
                    if (mq == 0)
                        nextSunRiseDay = am.SunRise(searchDay + 1.5);

                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = weekdayIndex;
                    // Step 0 shows as 60 and maps to 10, 57..59 map to 7..9, and the rest map to
                    // (m-1)%7. For example, j=16 gives [2]=16 and [3]=1.
                    if (m == 0) m = 60;
                    pDayArr[i][2] = m;

                    if (m == 60)
                        m = 10;
                    else if (m > 56)
                        m -= 50;
                    else
                        m = (short)((m - 1) % 7);
                    pDayArr[i][3] = m;


                    if (xn < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref x);
                        pEnding[i] = x;
                        searchDay = xn;
                        // After an end, m takes the step just reached (xx before it advances) for
                        // the next row.
                        m = (short)xx;
                        xx = Astronomy.Modulo(xx + 1, 60.0);
                        xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                        x = ToLocalHours(ref xn);
                        if (xn < nextSunRiseDay) mq = 1; else mq = 0;
                    }
                    else
                    {
                        pEnding[i] = (0);
                        mq = 0;
                    }
                    if (mq == 0)
                    {
                        piday = am.AddDaystoDate(piday, 1);
                        TrDaysToAdd++;
                        weekdayIndex = (short)(((weekdayIndex + 1) % 7));
                        searchDay = nextSunRiseDay;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rows hold [0] day of month, [1] weekday, [2] 1-based moon sign and [3] the same 0-based.
        /// moonRasiNo is stored 0-based here.
        /// </summary>
        public void CallPanchRasi(DtType piday, out short[][] pDayArr, out Double[] pEnding)
        {
            Astronomy am = new Astronomy();
            float trmult;
            double x;
            double xn = 0f;
            double xx;
            short j;
            short n;
            pEnding = new Double[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[4];
            }
            try
            {
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType tx = default(TmType);
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                GlobalFunction.Lmt1 = 10964.0;


                searchDay = am.Days(piday, tx);
                searchDay = am.SunRise(searchDay);
                SunDeg = am.CalcDegreePanchang(1, searchDay);
                MonDeg = am.CalcDegreePanchang(2, searchDay);
                moonRasiNo = (short)Math.Floor(MonDeg / 30.0);

                weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0));
                n = 2;
                trmult = 30.0f;

                j = (short)moonRasiNo;
                // The first boundary is the start of the next sign, (moonRasiNo+1) mod 12 times
                // 30°.
                xx = Astronomy.Modulo(moonRasiNo + 1, 12.0);
                xn = CalculateTransit(searchDay, xx * 30.0, n, 1);
                x = ToLocalHours(ref xn);
                uint mq;
                mq = 0;

                for (ushort i = 0; i < 10; i++)
                {
                    if (mq == 0)
                        nextSunRiseDay = am.SunRise(searchDay + 1.5);

                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = weekdayIndex;

                    // A row whose date contains a sign change shows the sign being entered. For
                    // example, moonRasiNo=3 with a change before next sunrise gives [2]=5 and
                    // [3]=4.
                    if (xn < nextSunRiseDay)
                        j = (short)((j + 1) % 12);

                    pDayArr[i][2] = (short)(j + 1);
                    pDayArr[i][3] = j;

                    if (xn < nextSunRiseDay)
                    {
                        AdjustAfterMidnight(ref x);
                        pEnding[i] = x;
                        searchDay = xn;
                        // j is set to the sign just entered, which equals the incremented value,
                        // so a second change on the same date increments it again.
                        j = (short)xx;
                        xx = Astronomy.Modulo(xx + 1, 12);
                        xn = CalculateTransit(searchDay, xx * trmult, n, 1);
                        x = ToLocalHours(ref xn);
                        if (xn < nextSunRiseDay) mq = 1; else mq = 0;
                    }
                    else
                    {
                        pEnding[i] = (0);
                        mq = 0;
                    }
                    if (mq == 0)
                    {
                        piday = am.AddDaystoDate(piday, 1);
                        TrDaysToAdd++;
                        weekdayIndex = (short)(((weekdayIndex + 1) % 7));
                        searchDay = nextSunRiseDay;
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the sun's next 10 entries into 30° signs (OptNo 1) or 13°20' segments (any other
        /// value). Rows hold [0] the 1-based entered index and [1] its 0-based index, pEntryDate
        /// holds the entry date as a string, and pEnding holds the hour counted from the start of
        /// that date.
        /// </summary>
        public void CallSunRasi(DtType piday, byte OptNo, out short[][] pDayArr, out Double[] pEnding, out String[] pEntryDate)
        {

            Astronomy am = new Astronomy();
            double b = 0f;
            double xn = 0f;
            double xx = 0f;
            float trmult;
            short n;
            pEnding = new Double[10];
            pEntryDate = new String[10];
            pDayArr = new short[10][];
            for (ushort i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[2];

            }

            try
            {

                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType tx = default(TmType);
                tx.Hour = 12;
                tx.Minute = 0;
                tx.Second = 0;
                GlobalFunction.Lmt1 = 10964.0;
                xn = am.Days(piday, tx);
                searchDay = am.SunRise(xn);

                SunDeg = am.CalcDegreePanchang(1, searchDay);
                if (OptNo == 1)
                {
                    // xx is the current 0-based index; the loop increments it before searching, so
                    // the first row is the next boundary.
                    xx = (int)Math.Floor(SunDeg / 30.0);
                    trmult = 30.0f;
                    n = 12;
                }
                else
                {
                    xx = (int)Math.Floor(SunDeg * 3.0 / 40.0);
                    trmult = 13.333333f;
                    n = 27;
                }
                    
                for (ushort i = 0; i < 10; i++)
                {
                    // Wraps at n, so index 11 with n=12 goes to 0.
                    xx = (int)Astronomy.Modulo(xx + 1, n);
                    // Each search starts from the previous entry (the first from the noon day
                    // number) using sun mode 1.
                    xn = CalculateTransit(xn, xx * trmult, 1, 1);

                    searchDay = am.SunRise(xn);
                    // b is the sunrise's TimeNum plus the hours from that sunrise to the entry,
                    // and each whole 24 moves the date back one day. For example, sunrise at 6.0
                    // and an entry 20 hours later give b=26, so the date comes from xn-1 and
                    // pEnding is 26.
                    b = am.TimeNum(searchDay) + (xn - searchDay) * 24.0;
                    piday.NumToDateType(xn - Math.Floor(b / 24.0));

                    pDayArr[i][0] = (short)(xx + 1);
                    pDayArr[i][1] = (short)xx;
                    pEntryDate[i] = piday.DateToStr();
                    pEnding[i] = b;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
