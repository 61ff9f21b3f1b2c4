/*
 * Turns positions from an Astronomy helper into Panchang tables: per-body longitudes split into a
 * zero-based sign, a 1-based nakshatra, a quarter and two levels of lords; ten-date runs for one
 * body or for the ayanamsa; lists of future boundary crossings; rise/set event days; daily Rahu,
 * Gulik, hora and chaugharia segments; and a day number for a lunar-calendar date. Every
 * calculation reads shared GlobalFunction state (ActiveSet time and zone, OptAyanamsaIndex,
 * OptRahu, Lmt1). Several methods write Panchang fields that later calls read, such as MyDaysBkp
 * and bakDOB between crossing lists, and SunDeg, MonDeg and skipTransitFirstStep. In the longitude
 * tables, indices 8 and 9 are 180 degrees apart. Public methods with a try block swallow any
 * exception and leave their outputs partly filled.
 */
using System;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Fills 13-slot arrays, one slot per body index, for the single moment piday plus
        /// ActiveSet.TOB. All outputs are allocated before the try, so on an exception the caller
        /// still gets arrays, with any entries not yet written left at zero.
        /// </summary>
        public void CallEphemeries(DtType piday, out double[] pPlnDeg, out byte[] Nakshatra, out byte[] pSubLord, out byte[] Combust, out byte[] Retro, out int[] Charan, out byte[] Rasi)
        {
            double[] xx;
            Astronomy calc = new Astronomy();
            double days;
            double MonDeg = 0;
            ushort i = 0;
            double[] degree = new double[13];
            Nakshatra = new byte[13];
            byte[] subLord = new byte[13];
            pSubLord = new byte[13];
            byte[] subsubLord = new byte[13];
            Combust = new byte[13];
            Retro = new byte[13];
            pPlnDeg = new double[13];
            Rasi = new byte[13];
            Charan = new int[13];
            try
            {
                // Shared global read by the Astronomy calls; every calculation in this class sets
                // it to this same value first.
                GlobalFunction.Lmt1 = 10964;
                xx = new double[4];
                for (i = 0; i < 13; i++)
                {
                    // piday and TOB do not change inside the loop, so days is the same for every
                    // body.
                    days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (i == 0)
                    {
                        degree[0] = calc.CalcHouseCusps(days);
                        // A nonzero OptAyanamsaIndex shifts the value by CalcAyanamsa plus
                        // CalcNutation minus CalcCustomAyanamsa at the same day number. The same
                        // shift recurs below wherever CalcHouseCusps, CalcDegreeWithSpeed or
                        // CalcPlanetDegreeRetro supplies a longitude.
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            degree[0] = degree[0] + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        // Slots 8 and 9 both come from one source body, 8 when OptRahu is set and
                        // 9 otherwise, with slot 9 placed opposite: a source value of 30 gives 30
                        // in slot 8 and 210 in slot 9.
                        if (i == 8 || i == 9)
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if (i == 8)
                                    degree[i] = calc.CalcDegreeWithSpeed(8, days, ref xx);
                                else
                                    degree[i] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(8, days, ref xx) - 180, 360);
                            }
                            else
                                if (i == 8)
                                    degree[i] = calc.CalcDegreeWithSpeed(9, days, ref xx);
                                else
                                    degree[i] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(9, days, ref xx) - 180, 360);
                        }
                        else
                            degree[i] = calc.CalcDegreeWithSpeed((byte)i, days, ref xx);
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            degree[i] = degree[i] + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    }
                    // Each nakshatra spans 40/3 degrees, 27 to the circle, numbered from 1: a
                    // longitude of 100 gives floor(7.5) + 1 = 8.
                    Nakshatra[i] = (byte)(Math.Floor(degree[i] * 3.0d / 40.0d) + 1);
                    // The lord position repeats every 9 nakshatras: nakshatra 8 gives ((8 - 1) mod
                    // 9) + 1 = 8, and nakshatra 10 gives 1, before nLord maps the position.
                    subLord[i] = (Astronomy.nLord((int)(Astronomy.Modulo(Nakshatra[i] - 1, 9) + 1)));
                    Combust[i] = calc.CalcCombustionAt(days, (byte)i, ref MonDeg);
                    // secslp rewrites all 13 lord entries on every pass, so only the last pass,
                    // with every degree set, decides what reaches pSubLord. calcSpeed gives the
                    // same Retro flags on each pass because days does not change.
                    secslp(degree, Nakshatra, ref pSubLord, ref subsubLord);
                    calcSpeed(days, ref Retro);
                    // The sign is zero-based because the +1 - 1 cancels: 100 degrees gives 3, and
                    // pPlnDeg keeps the 10 degrees within that sign.
                    Rasi[i] = (byte)(Math.Floor(degree[i] / 30.0d) + 1 - 1);
                    pPlnDeg[i] = Astronomy.Modulo(degree[i], 30);
                    // Quarters are 10/3 degrees wide, numbered 1 to 4 within each nakshatra: 100
                    // degrees gives floor(30) = 30, and 30 mod 4 = 2, so quarter 3.
                    Charan[i] = (int)(Astronomy.Modulo(Math.Floor(degree[i] * 3.0d / 10.0d), 4) + 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Follows one body, chosen by OptSub, over ten consecutive dates from piday, storing one
        /// entry per date at index x. The arrays have 13 slots but only the first 10 are written.
        /// OptSub 14 skips the body and only fills pAyanDeg, pDate and pDay.
        /// </summary>
        public void CallEphemeriesOthers(DtType piday, byte OptSub, out int pAyanIndex, out double pAyanDeg, out byte[] pDate, out double[] pPlnDeg, out byte[] pNakshatra, out byte[] pSubLord,
            out int[] Charan, out byte[] Rasi, out byte[] pDay)
        {
            Astronomy calc = new Astronomy();
            double days;
            ushort x;
            ushort DayNum = 10;
            ushort plnSubIndex;
            double[] degree = new double[13];
            byte[] nak = new byte[13];
            byte[] nakSublord = new byte[13];
            byte[] subLord = new byte[13];
            byte[] subsubLord = new byte[13];
            pSubLord = new byte[13];
            pAyanIndex = 0;
            pAyanDeg = 0;
            pPlnDeg = new double[13];
            Rasi = new byte[13];
            Charan = new int[13];
            pDay = new byte[13];
            pDate = new byte[13];
            pNakshatra = new byte[13];
            pAyanIndex = 0;
            // OptSub 1 to 13 selects body index 0 to 12, and 14 gives 13, which fails every
            // plnSubIndex < 13 test. OptSub 0 makes OptSub - 1 equal -1, so Convert.ToUInt16
            // throws an OverflowException here, outside the try.
            plnSubIndex = Convert.ToUInt16(OptSub - 1);
            try
            {
                GlobalFunction.Lmt1 = 10964;
                double[] xx = new double[4];
                pAyanIndex = calc.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
                x = 0;
                for (; x < DayNum; x++)
                {
                    days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (plnSubIndex < 13)
                    {
                        if (plnSubIndex == 0)
                        {
                            degree[0] = calc.CalcHouseCusps(days);
                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                degree[0] = degree[0] + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                        }
                        else
                        {
                            if (plnSubIndex == 8 || plnSubIndex == 9)
                            {
                                if (GlobalFunction.OptRahu)
                                {
                                    if (plnSubIndex == 8)
                                        degree[plnSubIndex] = calc.CalcDegreeWithSpeed(8, days, ref xx);
                                    else
                                        degree[plnSubIndex] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(8, days, ref xx) - 180, 360);
                                }
                                else
                                    if (plnSubIndex == 8)
                                        degree[plnSubIndex] = calc.CalcDegreeWithSpeed(9, days, ref xx);
                                    else
                                        degree[plnSubIndex] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(9, days, ref xx) - 180, 360);
                            }
                            else
                                degree[plnSubIndex] = calc.CalcDegreeWithSpeed((byte)plnSubIndex, days, ref xx);
                            if (GlobalFunction.OptAyanamsaIndex > 0)
                                degree[plnSubIndex] = degree[plnSubIndex] + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                        }
                        nak[plnSubIndex] = (byte)(Math.Floor(degree[plnSubIndex] * 3.0d / 40.0d) + 1);
                        nakSublord[plnSubIndex] = (Astronomy.nLord((int)(Astronomy.Modulo(nak[plnSubIndex] - 1, 9) + 1)));
                    }
                    // Only entry plnSubIndex of degree and nak is ever set; secslp still walks all
                    // 13 entries, and just subLord[plnSubIndex] is read back.
                    secslp(degree, nak, ref subLord, ref subsubLord);
                    // For a single body, the ayanamsa is taken on the first date only. For OptSub
                    // 14 it is recomputed on each date, so the value left is the tenth date's.
                    // OptSub above 14 leaves it at 0.
                    if ((OptSub > 0 && OptSub < 14 && x == 0) || OptSub == 14)
                    {
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                            pAyanDeg = calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                        else
                            pAyanDeg = calc.CalcAyanamsa(days) + calc.CalcNutation(days);
                    }

                    pDate[x] = (byte)piday.Day;
                    // Weekday index 0 to 6: dZone/360 is added to the day number, then ((v - 1)
                    // mod 7) + 1 - 1 is truncated. With days + dZone/360 equal to 10.4, this is
                    // 9.4 mod 7 = 2.4, stored as 2.
                    pDay[x] = (byte)((Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1) - 1);
                    if (plnSubIndex < 13)
                    {
                        Rasi[x] = (byte)(Math.Floor(degree[plnSubIndex] / 30.0d) + 1 - 1);
                        pPlnDeg[x] = Astronomy.Modulo(degree[plnSubIndex], 30);
                        pNakshatra[x] = nak[plnSubIndex];
                        Charan[x] = (int)(Astronomy.Modulo(Math.Floor(degree[plnSubIndex] * 3.0d / 10.0d), 4) + 1);
                        pSubLord[x] = subLord[plnSubIndex];
                    }
                    // piday advances one date per pass, so days is recomputed for each date while
                    // TOB stays fixed.
                    piday = calc.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Builds a ten-date table of the ayanamsa value starting at piday. It uses the custom
        /// value when OptAyanamsaIndex is nonzero and CalcAyanamsa plus CalcNutation otherwise.
        /// Slots 10 to 12 stay zero.
        /// </summary>
        public void CallEphemeriesAyanamsa(DtType piday, out int pAyanIndex, out double[] pAyanDeg, out byte[] pDate, out byte[] pDay)
        {
            ushort x;
            Astronomy calc = new Astronomy();
            double days = 0;
            pAyanDeg = new double[13];
            pDay = new byte[13];
            pDate = new byte[13];
            pAyanIndex = 0;
            try
            {
                pAyanIndex = calc.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
                x = 0;
                for (; x < 10; x++)
                {
                    days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                        pAyanDeg[x] = calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    else
                        pAyanDeg[x] = calc.CalcAyanamsa(days) + calc.CalcNutation(days);
                    pDate[x] = (byte)piday.Day;
                    pDay[x] = (byte)((Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1) - 1);
                    piday = calc.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Lists the next cnt - 2 = 10 boundary crossings for body PlnNo through nextpln. Each
        /// crossing longitude is then split into a zero-based sign, a zero-based nakshatra and
        /// degrees within the sign. There is no try block, so exceptions reach the caller.
        /// </summary>
        public void CallNextRasiNakshatra(DtType piday, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out byte[] RetroArr, out double[] DegArr, out double[] MyDaysArr, out byte[] pSign, out byte[] pNak, out double pAyanDeg, out int pAyanIndex)
        {
            Astronomy calc = new Astronomy();
            TmType tm = GlobalFunction.ActiveSet.TOB;
            // A nonzero MyDaysBkp, written at the end of the previous call, replaces the time of
            // day in tm before days is computed.
            if (MyDaysBkp != 0)
                tm.NumToTimeType(MyDaysBkp);
            // Lmt is raised, and Lmt1 ends at 12964 - 2000 = 10964, the value the other methods
            // set.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            double days = calc.Days(piday, tm);
            int cnt = 12;
            pAyanIndex = 0;
            pAyanDeg = 0;
            MyDaysArr = new double[cnt - 2];
            DegArr = new double[cnt - 2]; RetroArr = new byte[cnt - 2]; pSign = new byte[cnt - 2]; pNak = new byte[cnt - 2];
            pAyanIndex = calc.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                pAyanDeg = calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
            else
                pAyanDeg = calc.CalcAyanamsa(days) + calc.CalcNutation(days);
            nextpln(PlnNo, Convert.ToInt16(cnt - 2), days, ref MyDaysArr, ref DegArr, ref RetroArr, RetroFlag, RasiNakFlag);
            for (int i = 0; i < cnt - 2; i++)
            {
                // Entries with flag 0 are pulled back by 0.0001, so a crossing exactly on a
                // boundary falls into the sign or nakshatra below it: 30.0 becomes 29.9999, giving
                // sign 0 and 29.9999 degrees. Flags 1, 2 and 3 keep their value.
                if (RetroArr[i] == 0)
                    DegArr[i] = Astronomy.Modulo(DegArr[i] - 0.0001, 360);
                // Unlike CallEphemeries, both indices here are zero-based: 100 degrees gives sign
                // 3 and nakshatra 7.
                pSign[i] = Convert.ToByte(Math.Floor(DegArr[i] / 30));
                pNak[i] = Convert.ToByte(Math.Floor(DegArr[i] * 3 / 40));
                DegArr[i] = Astronomy.Modulo(DegArr[i], 30);
            }
            // The tenth crossing's day number goes into bakDOB, one day later when PlnNo is above
            // 0, and into MyDaysBkp for the next call.
            if (PlnNo > 0)
                bakDOB.NumToDateType(MyDaysArr[cnt - 3] + 1);
            else
                bakDOB.NumToDateType(MyDaysArr[cnt - 3]);
            MyDaysBkp = MyDaysArr[cnt - 3];
        }

        /// <summary>
        /// For each of the 13 longitudes, finds two nested lords inside its nakshatra MyNak,
        /// writing the first level into nak and the second into sublord; callers pass their
        /// sub-lord array as nak. The nine shares in dir sum to 120, so each level's shares exactly
        /// fill the span above it.
        /// </summary>
        private void secslp(double[] ddeg, byte[] MyNak, ref byte[] nak, ref byte[] sublord)
        {
            int i, j;
            int no = 0;
            int tmp = 0;
            double xx, deg;
            double[] dir = new double[] { 7.0d, 20.0d, 6.0d, 10.0d, 7.0d, 18.0d, 16.0d, 19.0d, 17.0d };
            try
            {
                for (i = 0; i < 13; i++)
                {
                    // Position inside the nakshatra, whose 40/3-degree width appears here as
                    // 13.3333333.
                    deg = Astronomy.Modulo(ddeg[i], 13.3333333d);
                    // Walks the nine shares from (MyNak - 1) mod 9, each dir[tmp]/9 degrees wide,
                    // subtracting each until deg fits; setting j to 8 ends the loop with tmp on
                    // the matching share, and if none fits, tmp ends on the ninth. Example: deg
                    // 2.0 in nakshatra 1 passes share 0 (0.778), leaving 1.222, which fits share 1
                    // (2.222), so nak gets nLord(2).
                    for (j = 0; j <= 8; j++)
                    {
                        tmp = (int)Astronomy.Modulo(MyNak[i] - 1 + j, 9);
                        if (deg <= dir[tmp] / 9) { j = 8; }
                        else { deg = deg - (dir[tmp]) / 9; }
                    }
                    nak[i] = Astronomy.nLord(tmp + 1);
                    // The second level starts at tmp and splits that share into nine parts of
                    // dir[tmp]*dir[no]/1080 degrees each. Continuing the example, 1.222 passes the
                    // parts for no = 1 to 5 (0.370, 0.111, 0.185, 0.130, 0.333), leaving 0.093,
                    // which fits no = 6, so sublord gets nLord(7).
                    for (j = 0; j <= 8; j++)
                    {
                        no = (int)Astronomy.Modulo(tmp + j, 9);
                        xx = (dir[tmp] * dir[no] / 9.0d) / 120.0d;
                        if (deg <= (xx)) { j = 8; }
                        else { deg = deg - (xx); }
                    }
                    sublord[i] = Astronomy.nLord(no + 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Sets Retro[n] to 1 for each body whose value in row 2 of the swisseph_CalcSpeed result
        /// is negative. Bodies 8 and 9 always get 0, whatever the sign.
        /// </summary>
        private void calcSpeed(double days, ref byte[] Retro)
        {
            byte PlnNo;
            double[][] xx;
            try
            {
                xx = new double[3][];
                for (PlnNo = 0; PlnNo < 3; PlnNo++) { xx[PlnNo] = new double[13]; }
                double[] Speed = new double[13];
                // days is shifted by DayNumberOffset before every call into
                // GlobalFunction.Ephemeris in this class.
                GlobalFunction.Ephemeris.swisseph_CalcSpeed(days + GlobalFunction.DayNumberOffset, ref xx);
                for (PlnNo = 0; PlnNo < 13; PlnNo++)
                {
                    Speed[PlnNo] = xx[2][PlnNo];
                    if (Speed[PlnNo] < 0 && (PlnNo != 8 && PlnNo != 9))
                        Retro[PlnNo] = 1;
                    else
                        Retro[PlnNo] = 0;
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Fills ctr crossing entries from day number start: ResDeg gets the longitude, ResEr the
        /// day number and Retro a flag. Indices 0 to 2 go to nextday (flag 1), and 8 and 9 without
        /// OptRahu go to nextgk (flag 0). Other bodies walk motion segments from CalcRetroLag,
        /// recording crossings with flag EndType and, with RetroFlag, each segment end with flag 2
        /// or 3.
        /// </summary>
        private void nextpln(byte PlnNo, short ctr, double start, ref double[] ResEr, ref double[] ResDeg, ref byte[] Retro, bool RetroFlag, byte RasiNakFlag)
        {
            Astronomy calc = new Astronomy();
            byte plnnext = PlnNo;
            double dhere = 0;
            double days = start;
            double deg = 0;
            double foo = 0;
            int plus = 1;
            int i;
            double tend = 0;
            if (plnnext < 3)
            {
                nextday(plnnext, ctr, start, ref ResEr, ref ResDeg, RasiNakFlag);
                for (i = 0; i < ctr; i++)
                    Retro[i] = 1;
                return;
            }
            if (plnnext == 8 || plnnext == 9)
            {
                if (GlobalFunction.OptRahu == false)
                {
                    nextgk(plnnext, ctr, start, ref ResEr, ref ResDeg, RasiNakFlag);
                    for (i = 0; i < ctr; i++)
                        Retro[i] = 0;
                    return;
                }
            }

            short resultCount = 0;
            // tend is filled by this call, and its sign picks the direction of the one-degree
            // offset applied to the starting target below.
            double MonDeg1 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(start + GlobalFunction.DayNumberOffset, plnnext, ref tend, plus, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                MonDeg1 = MonDeg1 + calc.CalcAyanamsa(start) + calc.CalcNutation(start) - calc.CalcCustomAyanamsa(start, GlobalFunction.OptAyanamsaIndex);
            byte EndType = 0;
            // days starts one day early because CalcRetroLag is called with days + 1.
            days = days - 1;
            dhere = MonDeg1;
            // Shifts the target by +1 when tend is negative and by -1 otherwise, mod 360; for
            // example, 359.5 with tend >= 0 becomes 358.5, before DegUpNormalize or DegNormalize
            // moves it to a boundary.
            if (tend < 0)
                MonDeg1 = Astronomy.Modulo(MonDeg1 + 1, 360);
            else
                MonDeg1 = Astronomy.Modulo(MonDeg1 - 1, 360);
            while (resultCount < ctr)
            {
                // Each call yields one motion segment ending after days + 1. deg receives the
                // end's day number and foo the longitude there, as their storage into ResEr and
                // ResDeg shows. EndType selects the forward test (1) or the backward test (any
                // other value).
                calc.CalcRetroLag(plnnext, days + 1, ref EndType, ref deg, ref foo);
                // With RetroFlag set and RasiNakFlag above 2, only segment ends are listed.
                // EndType is flipped before storing, so each entry's flag is 2 or 3, and the walk
                // jumps straight to the next segment.
                if (RetroFlag && RasiNakFlag > 2)
                {
                    ResDeg[resultCount] = foo; ResEr[resultCount] = deg;
                    if (EndType == 0) EndType = 1;
                    else EndType = 0;
                    Retro[resultCount] = (byte)(EndType + 2);
                    dhere = foo; days = deg; resultCount++;
                    continue;
                }
                // In the forward test, a target counts as crossed when it lies less than 180
                // degrees ahead of dhere and less than 180 behind foo. With dhere 28, foo 33 and
                // target 30, both tests hold, and FindDegreeDay puts the crossing day in start.
                // With dhere 359, foo 2 and target 0, the wrap terms (> 180, < -180) give the same
                // match.
                if (EndType == 1)
                {
                    MonDeg1 = calc.DegUpNormalize(MonDeg1, RasiNakFlag);
                    // && binds before ||, so for bodies 3 and 6 the loop also continues while the
                    // segment end deg is more than 90 days past start, whatever the angles. For
                    // those bodies, dhere and days also move to each crossing found.
                    while ((((foo - MonDeg1) > 0 && (foo - MonDeg1) < 180) || ((foo - MonDeg1) < -180)) && (((dhere - MonDeg1) < 0 && (dhere - MonDeg1) > -180) || ((dhere - MonDeg1) > 180)) || (((plnnext == 3) || (plnnext == 6)) && (deg - start) > 90))
                    {
                        calc.FindDegreeDay(days, dhere, deg, foo, ref start, MonDeg1, plnnext);
                        ResDeg[resultCount] = MonDeg1; ResEr[resultCount] = start;
                        if ((plnnext == 3) || (plnnext == 6)) { dhere = MonDeg1; days = start; }
                        Retro[resultCount] = (byte)EndType; resultCount++;
                        MonDeg1 = calc.DegUpNormalize(MonDeg1, RasiNakFlag);
                        if (resultCount >= ctr) break;
                    }
                    // If room remains and RetroFlag is set, the segment end is also listed with
                    // flag 2.
                    if (resultCount < ctr)
                        if (RetroFlag)
                        {
                            ResDeg[resultCount] = foo; ResEr[resultCount] = deg; Retro[resultCount] = 2;
                            resultCount++;
                        }
                }
                else
                {
                    // The backward test mirrors the forward one: the target must lie less than 180
                    // degrees behind dhere and ahead of foo, using DegNormalize. Crossings get
                    // flag EndType, and with RetroFlag the segment end gets flag 3.
                    MonDeg1 = calc.DegNormalize(MonDeg1, RasiNakFlag);
                    while ((((foo - MonDeg1) < 0 && (foo - MonDeg1) > -180) || ((foo - MonDeg1) > 180)) && (((dhere - MonDeg1) > 0 && (dhere - MonDeg1) < 180) || ((dhere - MonDeg1) < -180)))
                    {
                        calc.FindDegreeDay(days, dhere, deg, foo, ref start, MonDeg1, plnnext);
                        ResDeg[resultCount] = MonDeg1; ResEr[resultCount] = start; Retro[resultCount] = (byte)EndType;
                        resultCount++;
                        MonDeg1 = calc.DegNormalize(MonDeg1, RasiNakFlag);
                        if (resultCount >= ctr) break;
                    }
                    if (resultCount < ctr)
                        if (RetroFlag)
                        {
                            ResDeg[resultCount] = foo; ResEr[resultCount] = deg; Retro[resultCount] = 3;
                            resultCount++;
                        }
                }
                // The next segment search starts from this segment's end longitude and day.
                dhere = foo;
                days = deg;
            }
        }

        /// <summary>
        /// Handles bodies 0 to 2 (body 0 from CalcHouseCusps) by chaining ctr targets from
        /// nextnum2, each found with FindDegreeDay from the previous crossing's day and longitude.
        /// </summary>
        private void nextday(byte PlnNo, short ctr, double start, ref double[] ResEr, ref double[] ResDeg, byte RasiNakFlag)
        {
            Astronomy calc = new Astronomy();
            byte plnnext = PlnNo;
            double dhere = 0;
            double days = start;
            double foo = 0;
            double MonDeg1 = 0; // Longi degree
            int plus = 1;
            double tmp = 0;
            short resultCount = 0;
            if (plnnext == 0)
                MonDeg1 = calc.CalcHouseCusps(days);
            else
                MonDeg1 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(days + GlobalFunction.DayNumberOffset, plnnext, ref tmp, plus, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                MonDeg1 = MonDeg1 + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
            // nextnum2 adds 0.1 before rounding up, so taking 0.1 off first makes the first target
            // the boundary just above the current longitude, even within 0.1 below it: for
            // RasiNakFlag 0, both 45.3 and 59.95 give 60.
            double prn = Astronomy.Modulo(MonDeg1 - 0.1, 360);
            for (; resultCount < ctr; resultCount++)
            {
                prn = nextnum2(prn, RasiNakFlag);
                ResDeg[resultCount] = prn;
                calc.FindDegreeDay(start, MonDeg1, dhere, foo, ref days, prn, plnnext);
                ResEr[resultCount] = days;
                start = days;
                MonDeg1 = prn;
            }
        }

        /// <summary>
        /// Steps down to the boundary at or below mydeg - 0.1 by truncation: flag 0 uses signs
        /// (30), 1 nakshatras (40/3), 2 the higher of those two, 4 quarters (10/3), and 3 one whole
        /// degree, rounded. Other flags return mydeg - 0.1. Example: 45.3 becomes 45.2, giving sign
        /// 30 and nakshatra 40, so flag 2 picks 40.
        /// </summary>
        private double nextnum1(double mydeg, byte RasiNakFlag)
        {
            if (RasiNakFlag == 3)
            { mydeg = Convert.ToInt32(Astronomy.Modulo(mydeg - 1, 360)); }
            else
            {
                mydeg = Astronomy.Modulo(mydeg - 0.1, 360);
                double Nak = Astronomy.Modulo((((Int16)((mydeg) * 3 / 40)) * 40.0 / 3), 360);
                double Rasi = Astronomy.Modulo((((Int16)((mydeg) / 30)) * 30), 360);

                if (RasiNakFlag == 0) { mydeg = Rasi; }
                if (RasiNakFlag == 1) { mydeg = Nak; }
                if (RasiNakFlag == 2)
                {
                    if (Nak > Rasi) { mydeg = Nak; }
                    else { mydeg = Rasi; }
                }

                if (RasiNakFlag == 4) { mydeg = Astronomy.Modulo((((Int16)((mydeg) * 3 / 10)) * 10.0 / 3), 360); }
            }
            return mydeg;
        }

        /// <summary>
        /// Handles bodies 8 and 9 when OptRahu is off, walking downward the same way nextday walks
        /// upward but using nextnum1; nextpln gives these results Retro flag 0.
        /// </summary>
        private void nextgk(byte PlnNo, short ctr, double start, ref double[] ResEr, ref double[] ResDeg, byte RasiNakFlag)
        {
            Astronomy calc = new Astronomy();
            byte plnnext = PlnNo;
            double dhere = 0;
            double days = start;
            double foo = 0;
            double MonDeg1 = 0; // Longi degree
            int plus = 1;
            double tmp = 0;
            short resultCount = 0;
            MonDeg1 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(days + GlobalFunction.DayNumberOffset, plnnext, ref tmp, plus, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
                MonDeg1 = MonDeg1 + calc.CalcAyanamsa(days) + calc.CalcNutation(days) - calc.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
            // Adds back the 0.1 that nextnum1 removes, so for RasiNakFlag 0 a longitude of 45.3
            // first targets 30, and 30.05 targets 30 itself.
            double prn = Astronomy.Modulo(MonDeg1 + 0.1, 360);
            for (; resultCount < ctr; resultCount++)
            {
                prn = nextnum1(prn, RasiNakFlag);
                ResDeg[resultCount] = prn;
                calc.FindDegreeDay(start, MonDeg1, dhere, foo, ref days, prn, plnnext);
                ResEr[resultCount] = days;
                start = days;
                MonDeg1 = prn;
            }
        }

        /// <summary>
        /// The upward counterpart of nextnum1: it adds 0.1, then returns the next boundary strictly
        /// above (floor + 1), wrapped into 0 to 360. Flag 3 gives the rounded degree plus one, so
        /// 45.6 gives 47. Other flags return mydeg + 0.1.
        /// </summary>
        private double nextnum2(double mydeg, byte RasiNakFlag)
        {
            if (RasiNakFlag == 3)
            { mydeg = Astronomy.Modulo(Convert.ToInt32(mydeg) + 1, 360); }
            else
            {
                mydeg = Astronomy.Modulo(mydeg + 0.1, 360);
                double Nak = Astronomy.Modulo((Math.Floor((mydeg) * 3 / 40) + 1) * 40 / 3, 360);
                double Rasi = Astronomy.Modulo((Math.Floor((mydeg) / 30) + 1) * 30, 360);
                if (RasiNakFlag == 0) { mydeg = Rasi; }
                if (RasiNakFlag == 1) { mydeg = Nak; }
                // Flag 2 takes the nearer of the next nakshatra and sign boundaries. At 45.3, Nak
                // is 53.33 and Rasi is 60, so the negative difference picks 53.33. The > 180 test
                // covers Rasi having wrapped to 0 while Nak has not: at 331, Nak 333.33 beats Rasi
                // 0.
                if (RasiNakFlag == 2)
                {
                    double tmp;
                    tmp = Nak - Rasi;
                    if (tmp < 0 || tmp > 180) { mydeg = Nak; }
                    else { mydeg = Rasi; }
                }

                if (RasiNakFlag == 4) { mydeg = Astronomy.Modulo((Math.Floor((mydeg) * 3 / 10) + 1) * 10 / 3, 360); }
            }
            return mydeg;
        }

        /// <summary>
        /// Returns a fixed byte for planet indices 0 to 7 and 0 for any other index.
        /// </summary>
        byte GetCombustSetting(byte PlanetNo)
        {
            byte CombSetting = 0;
            if (PlanetNo == 0)
                CombSetting = 4;
            else if (PlanetNo == 1)
                CombSetting = 6;
            else if (PlanetNo == 2)
                CombSetting = 3;
            else if (PlanetNo == 3)
                CombSetting = 5;
            else if (PlanetNo == 4)
                CombSetting = 7;
            else if (PlanetNo == 5)
                CombSetting = 10;
            else if (PlanetNo == 6)
                CombSetting = 11;
            else if (PlanetNo == 7)
                CombSetting = 12;
            return CombSetting;
        }

        /// <summary>
        /// Lists twelve successive NextRiseSet day numbers for body PlnNo from the moment piday
        /// plus TOB, recording eveningPhase[PlnNo] after each. Slot 12 stays 0 and false.
        /// InitCombust runs before any other call on calc.
        /// </summary>
        public void CallPlanetCombust(DtType piday, byte PlnNo, out double[] pdayNum, out bool[] pRetroFlag)
        {
            Astronomy calc = new Astronomy();
            calc.InitCombust();
            GlobalFunction.Lmt1 = 10964;
            double Mercdeg;
            double X10;
            double days = 0;
            days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
            Mercdeg = 0;
            X10 = 0;
            byte retro = calc.CalcCombustionAt(days, PlnNo, ref Mercdeg);
            // When CalcCombustionAt returns 1, the first-approximation search starts 25 days
            // earlier.
            if (retro == 1)
                X10 = 25;
            days = calc.FirstAproxDayNum(days - X10, PlnNo);

            pdayNum = new double[13]; pRetroFlag = new bool[13];
            // Each search starts from the previous event's day number.
            for (int i = 0; i < 12; i++)
            {
                days = calc.NextRiseSet(days, PlnNo);
                pdayNum[i] = days;
                pRetroFlag[i] = calc.eveningPhase[PlnNo];
            }
        }

        /// <summary>
        /// For ten dates from piday, divides the time from SunRise to SunSet into eight equal parts
        /// and picks one for Rahu and one for Gulik by weekday. Times are in TimeNum units.
        /// </summary>
        public void CallPanchRahuKaal(DtType piday, out byte[] pDate, out byte[] pDay,
            out double[] RahuKalStart, out double[] RahuKalEnd, out double[] GulikKalStart, out double[] GulikKalEnd)
        {
            byte DayOfMonth;
            Astronomy calc = new Astronomy();
            // Indexed by the weekday number j (1 to 7), giving which eighth of daylight Rahu
            // takes.
            short[] dRahu = new short[8] { 2, 7, 1, 6, 4, 5, 3, 2 };
            RahuKalStart = new double[10]; RahuKalEnd = new double[10]; GulikKalStart = new double[10]; GulikKalEnd = new double[10];
            pDate = new byte[10]; pDay = new byte[10];
            try
            {
                SetClass sc = GlobalFunction.ActiveSet;
                sc.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                for (DayOfMonth = 0; DayOfMonth < 10; DayOfMonth++)
                {
                    double days = 0;
                    days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                    double day = calc.SunRise(days);
                    double max = calc.SunSet(days);
                    // Example: with fr 12, each part is 1.5. Weekday j = 1 gives dRahu[1] = 7, so
                    // Rahu runs from sunrise + 10.5 to sunrise + 12. Gulik uses part 7 - 1 = 6,
                    // from sunrise + 9 to sunrise + 10.5.
                    double fr = calc.TimeNum(max) - calc.TimeNum(day);
                    // Same weekday formula as elsewhere, but kept in the range 1 to 7 here; pDay
                    // stores j - 1.
                    short j = (Int16)(Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1);
                    RahuKalStart[DayOfMonth] = fr / 8 * (dRahu[j]) + calc.TimeNum(calc.SunRise(days));
                    RahuKalEnd[DayOfMonth] = RahuKalStart[DayOfMonth] + fr / 8;
                    GulikKalStart[DayOfMonth] = fr / 8 * (7 - j) + calc.TimeNum(calc.SunRise(days));
                    GulikKalEnd[DayOfMonth] = GulikKalStart[DayOfMonth] + fr / 8;
                    pDate[DayOfMonth] = (byte)piday.Day;
                    pDay[DayOfMonth] = (byte)(j - 1);
                    piday = calc.AddDaystoDate(piday, 1);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Builds 24 hora entries from the day's SunRise in pHoraNo[h] and pSunRise[h] for h from 1
        /// to 24; slot 0 is never written.
        /// </summary>
        public void CallPanchHora(DtType piday, out byte[] pHoraNo, out double[] pSunRise)
        {
            Astronomy calc = new Astronomy();
            short horaNo;
            double days = 0, start, spani, t;

            pHoraNo = new byte[25];
            pSunRise = new double[25];
            try
            {
                SetClass sc = GlobalFunction.ActiveSet;
                sc.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                start = calc.TimeNum(calc.SunRise(days));
                t = start;
                int day = (Int32)(Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1);
                // t equals start here, so spani is always 24 / 24 = 1 time unit per hora.
                spani = (t + 24 - start) / 24;
                for (horaNo = 1; horaNo <= 24; horaNo++)
                {
                    short ii = horaNo;
                    // Each hora's number steps by 5 mod 7 from the weekday, with 0 shown as 7:
                    // weekday 1 gives 1, 6, 4, 2, 7, 5 and so on.
                    ii = (Int16)Astronomy.Modulo(day + 5 * (ii - 1), 7);

                    if (ii == 0) ii = 7;
                    pHoraNo[horaNo] = (byte)ii;
                    // start is advanced before storing, so pSunRise[h] holds the end of hora h.
                    start = (start + spani);
                    pSunRise[horaNo] = start;
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Splits the day (SunRise to SunSet) and the night (SunSet to the same date's SunRise plus
        /// 24) into eight equal slots each, filling 16 entries in order. pSunRise holds each slot's
        /// end time, and pChaugharia holds a number from 0 to 6.
        /// </summary>
        public void CallPanchChaugharia(DtType piday, out byte[] pChaugharia, out double[] pSunRise)
        {
            Astronomy calc = new Astronomy();
            short i, j, k;
            double days = 0, spani, start, max, v;
            byte upmar = 0;

            pChaugharia = new byte[16];
            pSunRise = new double[16];
            try
            {
                SetClass sc = GlobalFunction.ActiveSet;
                sc.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                days = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
                start = calc.TimeNum(calc.SunRise(days));
                max = calc.TimeNum(calc.SunSet(days));
                v = start;
                // The weekday here runs 0 to 6, without the +1 used in the other methods.
                int day = (Int32)Astronomy.Modulo(days + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                int inc = 0;
                for (k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        spani = (max - start) / 8;
                        upmar = 5;
                    }
                    else
                    {
                        // Night slots: for example, sunrise 6 and sunset 18 give (6 + 24 - 18) / 8
                        // = 1.5 units each.
                        spani = (v + 24 - max) / 8;
                        start = max;
                        upmar = 4;
                        // The night sequence starts three places back, with 0 moved to 7: day 5
                        // becomes 2, and day 3 becomes 7.
                        day = (Int32)Astronomy.Modulo(day - 3, 7);
                        if (day == 0) day = 7;
                    }
                    for (i = 1; i <= 8; i++)
                    {
                        j = i;
                        start = (start + spani);
                        if (j == 0) j = 7;
                        // Slot numbers step by upmar (5 by day, 4 by night) mod 7; day 2 in
                        // daytime gives 2, 0, 5, 3 and so on.
                        j = (Int16)Astronomy.Modulo(day + upmar * (j - 1), 7);
                        pChaugharia[inc] = (byte)j;
                        pSunRise[inc] = start;
                        inc++;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Converts a lunar date (Samvat year, month Mah, Adhik, Paksh and Tithi, all zero-based on
        /// entry) into a day number. It refines guesses against CalcDegreePanchang bodies 1 and 2,
        /// and leaves SunDeg and MonDeg set on the instance. On an exception it returns the day
        /// number reached so far.
        /// </summary>
        public double ChaitradiToGregorian(ushort Samvat, ushort Mah, ushort Adhik, ushort Paksh, ushort Tithi)
        {
            double days = 0;
            double fino;
            double mnDeg;
            double mxDeg;
            ushort i;
            Astronomy calc = new Astronomy();
            double startpd = 0;
            try
            {
                Mah = (ushort)(Mah + 1); Paksh = (ushort)(Paksh + 1); Tithi = (ushort)(Tithi + 1);
                // Rough first guess: 365.2564 days per year counted from Samvat 2057, plus 104,
                // plus 30.5 days per month counted from Mah 2; month 5 adds 30.5 * 3 = 91.5.
                days = (Samvat - 2057) * 365.2564 + 104 + 30.5 * Astronomy.Modulo(Mah - 2, 12);
                // For Mah 1 in Paksh 1, the guess moves one year back.
                if (Mah == 1 && Paksh == 1)
                    days = days - 365.256;
                // Target longitude for body 1 is 30 degrees per month from Mah 2, such as 90 for
                // Mah 5.
                fino = 30 * Astronomy.Modulo(Mah - 2, 12);
                SunDeg = calc.CalcDegreePanchang(1, days);
                mxDeg = SunDeg - fino;
                // Makes up to ten corrections, each converting the longitude error, folded into
                // -180 to 180, to days at 365.2564 days per 360 degrees. An error under 0.0001
                // sets i to 99, which ends the loop.
                for (i = 1; i <= 10; i++)
                {
                    days = days - (mxDeg * 365.2564 / (360));
                    SunDeg = calc.CalcDegreePanchang(1, days);
                    mxDeg = SunDeg - fino;
                    if (mxDeg > 180)
                        mxDeg = mxDeg - 360;
                    else
                        if (mxDeg < -180)
                            mxDeg = mxDeg + 360;
                    if (Math.Abs(mxDeg) < .0001)
                        i = 99;
                }
                MonDeg = calc.CalcDegreePanchang(2, days);
                mnDeg = Astronomy.Modulo(SunDeg - MonDeg, 360);
                startpd = days;
                // When Adhik is 0 and mnDeg (body 1 minus body 2, mod 360) is under 30, looks one
                // month further on: the target becomes fino + 30, and the first step, from mxDeg
                // -30, moves about 30.4 days ahead. Adhik is marked 1 if body 2 is then less than
                // 60 degrees past body 1.
                if (Adhik == 0 && mnDeg < 30)
                {
                    fino = Astronomy.Modulo(fino + 30, 360); mxDeg = -30;
                    for (i = 1; i <= 10; i++)
                    {
                        days = days - (mxDeg * 365.2564 / (360));
                        SunDeg = calc.CalcDegreePanchang(1, days);
                        mxDeg = SunDeg - fino;
                        if (mxDeg > 180)
                            mxDeg = mxDeg - 360;
                        else
                            if (mxDeg < -180)
                                mxDeg = mxDeg + 360;
                        if (Math.Abs(mxDeg) < .0001)
                            i = 99;
                    }
                    MonDeg = calc.CalcDegreePanchang(2, days);
                    mxDeg = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    if (mxDeg < 60) Adhik = 1;
                }
                // The tithi target is 12 degrees per tithi, less 180 for the second paksha: Tithi
                // 5 with Paksh 2 (inputs 4 and 1) gives 48 - 180 = -132.
                fino = (Tithi - 1) * 12 - (Paksh - 1) * (180);
                mxDeg = -mnDeg * 1.083 - fino;
                // Adhik 2 subtracts a full circle, which moves the search one cycle, about 29.53
                // days, later.
                if (Adhik == 2) mxDeg = mxDeg - 360;
                days = startpd;
                for (i = 1; i <= 10; i++)
                {
                    // Each of up to ten steps converts the error to days at 29.53 days per 360
                    // degrees and recomputes both bodies. days restarts from startpd, not from
                    // where the Adhik search ended.
                    days = days - (mxDeg * (29.53) / (360));
                    SunDeg = calc.CalcDegreePanchang(1, days);
                    MonDeg = calc.CalcDegreePanchang(2, days);
                    mxDeg = -Astronomy.Modulo(SunDeg - MonDeg, 360) - fino;
                    if (mxDeg > 180)
                        mxDeg = 360 - mxDeg;
                    else
                        if (mxDeg < -180)
                            mxDeg = mxDeg + 360;
                    if (Math.Abs(mxDeg) < .0001)
                        i = 99;
                }
                // skipTransitFirstStep is set only when no exception occurred.
                skipTransitFirstStep = (byte)1;
            }
            catch (Exception e)
            {
            }
            return days;
        }
    }
}
