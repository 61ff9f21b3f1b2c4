/*
 * Partial methods of Panchang that turn calendar dates into Astronomy day numbers and return
 * planetary sign and nakshatra changes, day windows, a 28-slot lunar table per day, combustion
 * rise/set events and festival rows, each in Hashtables or arrays keyed from 0. Most methods first
 * set GlobalFunction.Lmt and/or Lmt1 and then call a step-listing helper (ListDirectSteps,
 * ListStepsWithStations, ListStepsWithStations2, NextRiseSet), so those globals must be set before
 * the helper runs. Several methods also write instance fields such as bakTOB, nextSunRiseDay,
 * SunDeg, MonDeg, searchDay and weekdayIndex, which later calls in this class see. Sign indices
 * come from floor(degree/30) and nakshatra indices from floor(degree*3/40), which is degree
 * divided by 13⅓.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{ 
    public partial class Panchang  
    {
        /// <summary>
        /// Lists the sign and nakshatra steps of planet 2 from the given day up to sixteen months
        /// later, and returns how many steps were found.
        /// </summary>
        public int CallMoonRasiEntryForPrint(DtType piday, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {
            byte PlnNo = 2;
            Astronomy Oast = new Astronomy();
            TmType tob = GlobalFunction.ActiveSet.TOB;
            // Lmt1 is derived from Lmt, so Lmt must be assigned first.
            GlobalFunction.Lmt = 12964d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0d;

            double todayout = Oast.Days(piday, tob);

            DateTime MyDate = new DateTime(piday.Year, piday.Month, piday.Day);
            // The reference point is twelve months on, less one day: a 15th gives the 14th of the
            // same month a year later.
            DateTime ThreeTargetDatesAfter = MyDate.AddMonths(12);
            ThreeTargetDatesAfter = ThreeTargetDatesAfter.AddDays(-1);
            DtType planetpidayStart = (new DtType { Day = ThreeTargetDatesAfter.Day, Month = ThreeTargetDatesAfter.Month, Year = ThreeTargetDatesAfter.Year });
            double todayoutStart = Oast.Days(planetpidayStart, tob);


            MyDate = new DateTime(piday.Year, piday.Month, piday.Day);
            // The end of the search is sixteen months on, less one day, so the search covers the
            // reference point and four months beyond it.
            ThreeTargetDatesAfter = MyDate.AddMonths(16);
            ThreeTargetDatesAfter = ThreeTargetDatesAfter.AddDays(-1);
            DtType planetpidayEnd = (new DtType { Day = ThreeTargetDatesAfter.Day, Month = ThreeTargetDatesAfter.Month, Year = ThreeTargetDatesAfter.Year });
            double todayoutEnd = Oast.Days(planetpidayEnd, tob);


            int nNums = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable pDegArr = new Hashtable();
            // The end day number is passed before the start day number, which is the order
            // ListDirectSteps takes.
            nNums = this.ListDirectSteps(PlnNo, todayoutEnd, todayout, ref MyDaysArr, ref pDegArr, RasiNakFlag);

            // With no steps, the degree in pDegArr[0] gives the current position: 100° gives sign
            // 3 and nakshatra floor(7.5) = 7.
            if (nNums == 0)
            {
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[0]) / 30.0d));
                pNak[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[0]) * 3.0d / 40.0d));
            }
            else
            {
                // If the first step falls after the twelve-month point, the sign and nakshatra
                // before that step are reported instead of the step itself.
                if ((nNums > 0) && (Convert.ToDouble(MyDaysArr[0]) > todayoutStart))
                {
              
                    // One is taken from the sign and nakshatra reached at the step, and
                    // Astronomy.Modulo wraps the result into 12 signs and 27 nakshatras.
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDegArr[0]) / 30.0d) - 1.0d, 12.0d));
               
                    pNak[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDegArr[0]) * 3.0d / 40.0d) - 1.0d, 27.0d));
                    // Returning 0 tells the caller that only slot 0 of pSign and pNak holds data.
                    nNums = 0;

                }
                else
                {      
                    for (int i = 0; i < nNums; i++)
                    {
                        if (PlnNo < 8 && PlnNo > 9)
                        {
                            if ((Convert.ToInt32(RetroArr[i]) == 0)) // retrogression stopper
                                pDegArr[i] = Convert.ToDouble(pDegArr[i]) - 0.0001d;
                        }
                        // Each step gets its sign and nakshatra from its full 0–360° degree. Only
                        // after that is the degree reduced to its position within the sign.
                        pSign[i] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[i]) / 30.0d));
                        pNak[i] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[i]) * 3.0d / 40.0d));
                        pDegArr[i] = Astronomy.Modulo(Convert.ToDouble(pDegArr[i]),30.0d);
                    }

                }
            }
            // The return value is the number of filled keys, not the number of steps
            // ListDirectSteps returned.
            return nNums;
        }


        /// <summary>
        /// Returns a daytime window and a night window, each centred between two sun events and
        /// reaching 0.4 hour to either side.
        /// </summary>
        public void CallAbhijitMuhurat(DtType piday, out double startTM, out double endTM, out double startNightTM, out double endNightTM)
        {
            startTM = 0d;
            endTM = 0d;
            startNightTM = 0d;
            endNightTM = 0d;
            Astronomy Oast = new Astronomy();

            // This sets the shared bakTOB field to noon, so the day number falls well inside the
            // requested day.
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;

            double todayout = Oast.Days(piday,bakTOB);

            double AstSunRise = Oast.SunRise(todayout);
            double AstSunSet = Oast.SunSet(todayout);

            // Searching from 1.5 days after sunrise gives the following day's sunrise.
            double NextSunRise = Oast.SunRise(AstSunRise + 1.5d);

            AstSunRise = ToLocalHours(ref AstSunRise);
            AstSunSet = ToLocalHours(ref AstSunSet);

            // Sunrise 6.0 and sunset 18.0 give a midpoint of 12.0 and a window from 11.6 to 12.4.
            double mid = (AstSunRise + AstSunSet) / 2.0d;
            startTM = mid - 0.4d;
            endTM = mid + 0.4d;

            // Adding 24 puts the next sunrise on the same scale as tonight's sunset. Sunset 18.0
            // and next sunrise 6.0 + 24 give a midpoint of 24.0 and a window from 23.6 to 24.4.
            NextSunRise = ToLocalHours(ref NextSunRise);
            NextSunRise += 24.0d;

            mid = (NextSunRise + AstSunSet) / 2.0d;
            startNightTM = mid - 0.4d;
            endNightTM = mid + 0.4d;
        }

        /// <summary>
        /// Fills pTithiEnding and pAgnivaas with the end times of the 12° Moon–Sun intervals
        /// between this sunrise and the next, each with a 0–3 share value, and computes the share
        /// at birth. If an exception is thrown, the outputs stay as filled so far.
        /// </summary>
        public void CallAgnivaas(DtType piday, out Hashtable pTithiEnding, out Hashtable pAgnivaas, out short AgnivaasAtBirth)
        {
            int j;
            Astronomy Oast;
            double MyJD;
            pTithiEnding = new Hashtable();
            pAgnivaas = new Hashtable();
            AgnivaasAtBirth = 0;

            try
            {
                double sunRise;
                double tmpsuMo;
                double transSec;
                short AgnShare = -1;
                short IndeY = -1;

                j = 0;
                Oast = new Astronomy();
                bakTOB.Hour = 12;
                bakTOB.Minute = 0;
                bakTOB.Second = 0;
   
                double JD = Oast.Days(piday, bakTOB);
                sunRise = Oast.SunRise(JD);
                tmpsuMo = sunRise;
                // nextSunRiseDay is an instance field. The search loop below stops at it.
                nextSunRiseDay = Oast.SunRise(sunRise + 1.5d);

                this.SunDeg = Oast.CalcDegreePanchang(1, sunRise);
                this.MonDeg = Oast.CalcDegreePanchang(2, sunRise);

                // The Moon–Sun elongation is divided into 12° slots numbered 0–29. An elongation
                // of 100° gives slot 8.
                short result = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360) / 12.0d);

                // The weekday index is taken from the sunrise day number shifted by the time zone
                // offset in dZone/360 days, then wrapped into 0–6.
                short loc_tdow = (short)Astronomy.Modulo(sunRise + (GlobalFunction.ActiveSet.dZone / 360.0d) - 1.0d, 7);
                transSec = sunRise;
                
                // Slot 8 on weekday 2 gives (8+2+3) mod 4 = 1.
                AgnShare = (short)Astronomy.Modulo(result + loc_tdow + 3,4.0d);

                transSec = sunRise;
                // The next boundary is the following slot times 12°, and the 30-slot wrap makes
                // slot 29 return to 0°.
                double tt1 = Astronomy.Modulo(result + 1.0d,30.0d);  

                double newnewnewJD = CalculateTransit(transSec, tt1 * 12.0d, 3, 1);
                MyJD = ToLocalHours(ref newnewnewJD);
                
                if (newnewnewJD < nextSunRiseDay)
                {
                    // Each pass records the current interval's end and share, then finds the next
                    // boundary from that end time.
                    while ((newnewnewJD < nextSunRiseDay))
                    {
                        AdjustAfterMidnight(ref MyJD);

                        pTithiEnding.Add(j, MyJD);
                        pAgnivaas.Add(j, AgnShare);

                        sunRise = newnewnewJD;
                        transSec = tt1;
                        IndeY = (short)Astronomy.Modulo(transSec + loc_tdow + 3d, 4.0d);
                        tt1 = Astronomy.Modulo(transSec + 1.0d,30.0d);
                        newnewnewJD = CalculateTransit(sunRise, tt1 * 12.0d, 3, 1);
                        MyJD = ToLocalHours(ref newnewnewJD);

                        // An interval ending with share 3 that is followed by share 0 is removed,
                        // and j is not advanced. The next pass then adds its entry under the same
                        // key.
                        if (newnewnewJD < nextSunRiseDay)
                        {
                            if ((AgnShare == 3) && (IndeY == 0))
                            {
                                pTithiEnding.Remove(j);
                                pAgnivaas.Remove(j);
                            }
                            else
                            {
                                j++;
                            }
                        }
                        AgnShare = IndeY;
                    }            
                    AgnShare = IndeY;
                    // The last pass does not increment j, so this brings j up to the number of
                    // entries kept.
                    j++;
                }
       

                // When fewer than two entries exist, a final entry is added that runs until the
                // next sunrise.
                if (j < 2)
                {
                    // A trailing share of 0 replaces the entry before it, so that entry is removed
                    // first.
                    if ((AgnShare == 0) && (j > 0))
                    {
                        pTithiEnding.Remove(j - 1);
                        pAgnivaas.Remove(j - 1);
                        j -= 1;
                    }
                    double TMDiff = ToLocalHours(ref tmpsuMo);
                    // The gap to the next sunrise is converted from days to hours and added to the
                    // local sunrise hour, so the time lands past 24.
                    MyJD = ((nextSunRiseDay - tmpsuMo) * 24.0d)  + TMDiff; 
                    pTithiEnding.Add(j, MyJD);
                    pAgnivaas.Add(j, AgnShare);
                }

                // The birth share uses the stored birth degrees but the weekday of the requested
                // day.
                SunDeg = GlobalFunction.ActiveSet.PlanetDegree[1];
                MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                this.birthSunDeg = SunDeg;
                this.birthMonDeg = MonDeg;

                result = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0d);
                AgnivaasAtBirth = (short)Astronomy.Modulo(result + loc_tdow + 3, 4.0d);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds 10 rows, one per sunrise starting from the given day. Each row holds the day of
        /// month, weekday index, a 0–27 slot and the slot after it.
        /// </summary>
        public void CallPanchJainYoga(DtType piday, out short[][] pDayArr)
        {
            short j, k;
            Astronomy Oast = new Astronomy();

            // Every row is allocated before the work starts, so if an exception is thrown the rows
            // not reached stay all zero.
            pDayArr = new short[10][];
            for (int x = 0; x < 10; x++)
            {
                pDayArr[x] = new short[4];
            };

            try
            {
                this.TrDaysToAdd = (ushort)0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                TmType xtob;
                xtob = new TmType();
                xtob.Hour = 12;
                xtob.Minute = 0;
                xtob.Second = 0;
                GlobalFunction.Lmt1 = 10964d;


                searchDay = Oast.Days(piday, xtob);
                weekdayIndex = (short)Astronomy.Modulo(searchDay + (GlobalFunction.ActiveSet.dZone / 360.0d) - 1.0d, 7);
     

                // Each row is sampled at sunrise. The loop then steps from one sunrise to the
                // next.
                searchDay = Oast.SunRise(searchDay);

                int lpCount = 0;
                while (lpCount < 10)
                {
                    nextSunRiseDay = Oast.SunRise(searchDay + 1.5d);

                    MonDeg = Oast.CalcDegreePanchang(2, searchDay);
                    // A Moon degree of 300 gives floor(22.5) = 22.
                    k = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0d) * 3.0d / 40.0d);
                    j = k;
                    // Indices above 20 move up by one, so slot 21 is left free and the scale runs
                    // 0–27.
                    if (j > 20)
                        j++;

                    // A degree strictly inside this band becomes slot 21. At 277°, k is 20, and
                    // the band turns it into 21.
                    Double ikmn = 276.6666666666667;
                    Double ikmx = 280.88888888888886;
                    if ((MonDeg > ikmn) && (MonDeg < ikmx))
                        j = 21;

                    pDayArr[lpCount][0] = (short)(piday.Day);
                    pDayArr[lpCount][1] = weekdayIndex;
                    // Each weekday moves the slot back by 4 before wrapping into 28. For example,
                    // j 23 on weekday 2 gives 15.
                    k = (short)Astronomy.Modulo(j - (weekdayIndex * 4), 28);
                    pDayArr[lpCount][2] = k; //Janma Nadi
                    pDayArr[lpCount][3] = (short)(k + 1); //Madhya Nadi

                    piday = Oast.AddDaystoDate(piday, 1);
                    TrDaysToAdd++;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                    // The next row starts at this row's following sunrise, and the date and
                    // weekday advance with it.
                    searchDay = nextSunRiseDay;

                    lpCount++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the sign changes of a planet inside the selection range. The steps are searched
        /// over a wider range, and the sign in force at the start is also reported.
        /// </summary>
        public int CallPlanetRasiEntry_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign,out Hashtable RetroArr)
        {
            Astronomy Oast = new Astronomy();
            TmType tob;
            tob = new TmType();
            GlobalFunction.Lmt = 12964d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0d;
            // The selection bounds are midnight day numbers. The extended bounds run from the
            // first sunrise to the sunrise after the last day.
            tob.Hour = 0;
            tob.Minute = 0;
            tob.Second = 0;
            double todayoutStart = Oast.Days(pidayStart, tob);
            double todayoutEnd = Oast.Days(pidayEnd, tob);
            double todayoutExStart = Oast.Days(pidayExStart, tob);
            todayoutExStart = Oast.SunRise(todayoutExStart);
            double todayoutExEnd = Oast.Days(pidayExEnd, tob);
            todayoutExEnd = Oast.SunRise(todayoutExEnd + 1.5d);

            int nNums = 12;
            Hashtable pDays = new Hashtable();
            Hashtable pRetro = new Hashtable();
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
    
            Hashtable pDegArr = new Hashtable();
            // The step helper takes the end bound before the start bound.
            nNums = ListStepsWithStations(PlnNo, todayoutExEnd, todayoutExStart, out pDays, out pDegArr, out pRetro, RetroFlag, RasiNakFlag);//RASI

            int k = 0;
            // With no steps, slot 0 holds the sign of the current degree, and the method returns
            // 0.
            if (nNums == 0)
            {
                pSign[0] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[0]) / 30.0d));
            }
            // If the first step comes after the selection ends, only the sign before it is
            // reported. Planets 8 and 9 keep floor(degree/30) unchanged, and every other planet
            // steps back one sign.
            if ((nNums > 0) && (Convert.ToDouble(pDays[0]) > todayoutEnd))
            {
                MyDaysArr[0] = pDays[0];


                if (PlnNo == 8 || PlnNo == 9)
                {
                    //TODAY'S DEGREE DATA
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDegArr[0]) / 30.0d), 12.0d));
                }
                else
                {
                    pSign[0] = Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pDegArr[0]) / 30.0d) - 1.0d, 12.0d));
                }

                nNums = 0;
            }
            else
            {
                // Steps after todayoutEnd are skipped, and only steps inside the selection advance
                // k.
                for (int i = 0; i < nNums; i++)
                {
                    // While k is still 0, each earlier step overwrites pSign[0], so the latest
                    // sign before the start is kept. The first step inside the range then
                    // overwrites that same key.
                    if (Convert.ToDouble(pDays[i]) < todayoutStart)
                    {
                        //TODAY'S DEGREE DATA
                        pSign[k] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[i]) / 30.0d));
                    }
                    else if ((Convert.ToDouble(pDays[i]) >= todayoutStart) && (Convert.ToDouble(pDays[i]) <= todayoutEnd))
                    {
                        // When the step's pRetro value is 0, the degree is lowered by 0.0001° so
                        // that a degree sitting exactly on a boundary counts in the sign below:
                        // 60.0 becomes 59.9999, which is sign 1, not 2.
                        if ((Convert.ToInt32(pRetro[i]) == 0)) // retrogression stopper
                            pDegArr[i] = Astronomy.Modulo(Convert.ToDouble(pDegArr[i]) - 0.0001d, 360d);
                        RetroArr[k] = pRetro[i];
                        MyDaysArr[k] = pDays[i];
                        //TODAY'S DEGREE DATA
                        pSign[k] = Convert.ToByte(Math.Floor(Convert.ToDouble(pDegArr[i]) / 30.0d));
                        pDegArr[i] = Astronomy.Modulo(Convert.ToDouble(pDegArr[i]), 30.0d);

                        k++;                        
                    }
                }
 
            }
            return k;
        }



        /// <summary>
        /// Returns the times and flags of steps that fall between the start sunrise and the sunrise
        /// after the end day. The steps come from ListStepsWithStations2 over the extended range.
        /// </summary>
        public int CallPlanetRetro_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign,out Hashtable RetroArr)
        {
            Astronomy Oast = new Astronomy();
            TmType tob = GlobalFunction.ActiveSet.TOB;
            GlobalFunction.Lmt = 12964d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0d;

            // Both bounds are snapped to sunrise, so a step before the first sunrise of the start
            // day is excluded.
            double todayoutStart = Oast.Days(pidayStart, tob);
            todayoutStart = Oast.SunRise(todayoutStart);
            double todayoutEnd = Oast.Days(pidayEnd, tob);
            todayoutEnd = Oast.SunRise(todayoutEnd + 1.5d);

            double todayoutExStart = Oast.Days(pidayExStart, tob);
            todayoutExStart = Oast.SunRise(todayoutExStart);
            double todayoutExEnd = Oast.Days(pidayExEnd, tob);
            todayoutExEnd = Oast.SunRise(todayoutExEnd + 1.5d);

            int nNums = 12;
            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            Hashtable pRetro = new Hashtable();
            Hashtable pDegArr = new Hashtable();
            Hashtable pDays = new Hashtable();

            // The step helper takes the end bound before the start bound.
            nNums = ListStepsWithStations2(PlnNo, todayoutExEnd, todayoutExStart, out pDays, out pDegArr, out pRetro, RetroFlag, RasiNakFlag);

            int k = 0;
            for (int i = 0; i < nNums; i++)
            {
                if (!(Convert.ToDouble(pDays[i]) < todayoutStart))
                {
                    if ((Convert.ToDouble(pDays[i]) >= todayoutStart) && (Convert.ToDouble(pDays[i]) <= todayoutEnd))
                    {
                        MyDaysArr.Add(k, Convert.ToDouble(pDays[i]));
                        RetroArr.Add(k, Convert.ToInt32(pRetro[i]));
                        k++;
                    }
                }
            }
            // The count equals k, because each kept step adds exactly one key.
            return MyDaysArr.Count;
        }


        /// <summary>
        /// Walks through the planet's rise and set events. It records each event that falls inside
        /// the selection, together with the negated eveningPhase and RiseSet flags for that planet.
        /// </summary>
        public int CallPlanetCombust_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, out Hashtable pdayNum, out Hashtable pRetroFlag, out Hashtable pRiseSet)
        {
            pdayNum = new Hashtable();
            pRetroFlag = new Hashtable();
            pRiseSet = new Hashtable();

            Astronomy Oast = new Astronomy();

            // The combustion state is initialised before any other combustion call on this
            // Astronomy instance.
            Oast.InitCombust();

            GlobalFunction.Lmt1 = 10964d;

            // The search starts one month before the extended start, so the first event on or
            // after the selection is not missed.
            DateTime MyDate = new DateTime(pidayExStart.Year, pidayExStart.Month, pidayExStart.Day);
            DateTime oneMonthBefore = MyDate.AddMonths(-1);
            DtType pidayExStartOneMonthBefore = (new DtType { Day = oneMonthBefore.Day, Month = oneMonthBefore.Month, Year = oneMonthBefore.Year });
            double todayout = Oast.Days(pidayExStartOneMonthBefore, GlobalFunction.ActiveSet.TOB);

            double YDegOut = 0.0d;
            double dayoffset = 0.0d;

            byte RetroVal = Oast.CalcCombustionAt(todayout, PlnNo, ref YDegOut);

            // A return value of 1 moves the starting point back 25 more days.
            if (RetroVal == 1)
                dayoffset = 25.0d;

            todayout = Oast.FirstAproxDayNum(todayout - dayoffset, PlnNo);


            double tableStart = Oast.Days(pidayExStart, GlobalFunction.ActiveSet.TOB);
            double tableEnd = Oast.Days(pidayExEnd, GlobalFunction.ActiveSet.TOB);

            double selStart = Oast.Days(pidayStart, GlobalFunction.ActiveSet.TOB);
            double selEnd = Oast.Days(pidayEnd, GlobalFunction.ActiveSet.TOB);

            int k = 0;
            // The loop ends only once NextRiseSet returns a day number past tableEnd. Because the
            // check happens after each step, the last event taken can lie beyond tableEnd.
            while (todayout <= tableEnd)
            {
                todayout = Oast.NextRiseSet(todayout, PlnNo);
                if (todayout >= selStart && todayout <= selEnd)
                {
                    pdayNum.Add(k, todayout);
                    // Both flags are stored negated.
                    pRetroFlag.Add(k, !Oast.eveningPhase[PlnNo]);
                    pRiseSet.Add(k, !Oast.RiseSet[PlnNo]);
                    k++;

                    if ((todayout < selStart) && (selStart - todayout > 100))
                        break;
                }
            }

            return k;
        }


        //=========================================Ref to Astro FilterPanchang  
        public int PanchangYearlyFestivalReport_FP(DtType pidayFrom, DtType pidayTo, string PanchangFestivals, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
        {
            // Builds festival rows for a date range and returns their count. It returns 0 with
            // empty outputs when the start falls outside the stored transit span or when an
            // exception is thrown.
            int k = 0;

            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();


            // The instance festivalTable is replaced here with a fresh eight-column table.
            festivalTable = new DataTable();
            DataColumnCollection columns = festivalTable.Columns;

            columns.AddRange(new DataColumn[8] {
                new DataColumn("GroupID", typeof(int)), 
                new DataColumn("Vaar", typeof(int)), 
                new DataColumn("Day", typeof(int)),
                new DataColumn("Month", typeof(int)),
                new DataColumn("Year",typeof(int)), 
				new DataColumn("FestName",typeof(string)), 
				new DataColumn("Rule",typeof(string)),
                new DataColumn("Type",typeof(string))
            });
   
            try
            {
                double selStart;

                TmType xtob;
                xtob = new TmType();

                xtob.StrToTmType("12:00:00");
                Astronomy Oast = new Astronomy();
                // The start of the range is taken as the sunrise found from the first day at noon.
                selStart = Oast.SunRise(Oast.Days(pidayFrom, xtob));

                String query = "Select StartDate from TransitHeader";
                double TransStart = Convert.ToDouble(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                double TransitBASE_selStart = Oast.SunRise(TransStart);

                // Only the start sunrise is checked against the span read from TransitHeader. The
                // end date is not compared.
                if (selStart < TransitBASE_selStart)
                { 
                    return k; 
                }

                query = "Select EndDate from TransitHeader";
                double TransEnd = Convert.ToDouble(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                double TransitBASE_selEnd = Oast.SunRise(TransEnd);
                if (selStart > TransitBASE_selEnd)
                {
                    return k;
                }

                // FillSubEvents runs after the range checks, so a range outside the span never
                // loads events.
                FillSubEvents(PanchangFestivals,langcode);

                DtType tPrevDt = new DtType();

                DateTime varPrevDate;
                DateTime temp2, temp3;
                DtType exStartDate = new DtType();

                // AS TO MATCH FESTIVAL WITH BACK AND FRONT DAY LIMITS
                GlobalFunction.Lmt = 12964d;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0d;

                tPrevDt.Day = pidayFrom.Day;
                tPrevDt.Month = pidayFrom.Month;
                tPrevDt.Year = pidayFrom.Year;

                temp2 = new DateTime(tPrevDt.Year, tPrevDt.Month, tPrevDt.Day);
                // The data range is widened by one day on each side, with tPrevDt set to the day
                // before and exStartDate to the day after.
                varPrevDate = temp2.AddDays(-1.0d);

                temp3 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                DateTime temp3Ex = temp3.AddDays(1.0d);

                DateTime temp2Ex = new DateTime(tPrevDt.Year, tPrevDt.Month, tPrevDt.Day);
                DateTime temp3Ex2 = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);


                tPrevDt.Day = varPrevDate.Day;
                tPrevDt.Month = varPrevDate.Month;
                tPrevDt.Year = varPrevDate.Year;
                exStartDate.Day = temp3Ex.Day;
                exStartDate.Month = temp3Ex.Month;
                exStartDate.Year = temp3Ex.Year;

                // FillBinaryData runs before CalcFestivals, over the widened range.
                FillBinaryData(tPrevDt, exStartDate);

                // CalcFestivals receives both the widened bounds and the unwidened bounds, temp2Ex
                // and temp3Ex2.
                k = CalcFestivals(ref pidayFrom, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref tPrevDt, varPrevDate, temp3Ex, temp2Ex, temp3Ex2);

            }
            catch (Exception)
            {
            }

            return k;
        }

    }
}
