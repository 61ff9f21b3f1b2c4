/*
 * Computes figures for the chart held in GlobalFunction.ActiveSet: per-body sign, degree,
 * nakshatra and charan arrays; latitude, distance and speed from an ephemeris wrapper; two
 * time-based points found from sunrise and sunset; mass-weighted force vectors; and a family of
 * longevity (ayu) estimates. Inputs come from ActiveSet and other GlobalFunction members rather
 * than from parameters, and results leave through out parameters, though some methods also write
 * back to ActiveSet, GlobalFunction.Lmt or EphemerisSettings. Sign numbers in ActiveSet.Rasi run
 * 1..12 and are made 0-based where an output needs it. The ayu methods build raw per-body values,
 * may raise them with CalcNakshtrayuAddition, and reduce them with CalcPindayuLoss or
 * CalcMandalayuLoss, both of which change the array they are given; CalcLongivitySummary runs them
 * all and gathers 25 results. Several methods catch and discard every exception, so their outputs
 * stay as they stood when the failure happened.
 */
using System;
using System.Linq;
namespace DallaRa
{
    /// <summary>
    /// The class has no fields of its own. All state it reads and writes lives in GlobalFunction,
    /// so results depend on ActiveSet being filled for the current chart before any method here
    /// runs, and calls see each other's writes to that shared data.
    /// </summary>
    public class Astrology
    {
        /// <summary>
        /// Fills 13-entry per-body arrays (indices 0..12) from Astronomy.CalcPlnDetailsSayan for
        /// ActiveSet.DayNum. It turns sign and nakshatra numbers 0-based, reduces each longitude to
        /// its degree within the sign, derives a charan 1..4, and reports the ayanamsa index and
        /// value in use. The placement array is passed ActiveSet.Rasi and PlanetDegree, not the
        /// values computed here.
        /// </summary>
        public void CallPlanetDegreeSayanCalc(int geoFlag, out double[] pPlanetDeg, out byte[] pPlacement, out int[] pCharan, out int pAyanIndex, out double pAyanDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pNakshatraLord, out byte[] pRetro, out byte[] pCombust)
        {
            // Every out parameter gets a value before the try block because C# requires it on all
            // paths. The empty catch then returns whatever is assigned at the moment of failure:
            // nulls if a constructor throws, and allocated but partly filled arrays later on.
            pAyanIndex = 0;
            pAyanDeg = 0;
            //Initiate Variables
            pPlanetDeg = null;
            pPlacement = null;
            pCharan = null;
            pRasi = null;
            pNakshatra = null;
            pNakshatraLord = null;
            pRetro = null;
            pCombust = null;
            try
            {
                Astronomy Astro1 = new Astronomy();
                Teva Teva2 = new Teva();

                // PLACEMENT has 10 slots while the other arrays have 13. It is handed out as
                // pPlacement below and filled by ref afterwards; both names refer to the same
                // array object.
                byte[] PLACEMENT = new byte[10];
                pRasi = new byte[13];
                pNakshatra = new byte[13];
                pNakshatraLord = new byte[13];
                pRetro = new byte[13];
                pCombust = new byte[13];
                byte Num = 12;

                // Num is 12, so Num + 1 gives 13 slots and the loop below runs Q = 0..12
                // inclusive. PDaja therefore needs at least 13 entries, or the loop throws into
                // the catch.
                pPlanetDeg = new double[Num + 1];
                pCharan = new int[Num + 1];
                pPlacement = PLACEMENT;
                pAyanIndex = 0;
                pAyanDeg = 0;

                // PDaja holds full longitudes. The five detail arrays go in by ref, and the loop
                // below subtracts 1 from their sign and nakshatra values.
                double[] PDaja = Astro1.CalcPlnDetailsSayan(GlobalFunction.ActiveSet.DayNum, geoFlag, ref pRasi, ref pNakshatra, ref pNakshatraLord, ref pRetro, ref pCombust);
                Teva2.GetPlacement(ref PLACEMENT, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);

                for (int Q = 0; Q <= Num; Q++)
                {
                    // A negative PDaja entry is skipped entirely. Its pRasi and pNakshatra keep
                    // the unadjusted values from CalcPlnDetailsSayan, and its pPlanetDeg and
                    // pCharan stay 0.
                    if (PDaja[Q] < 0)
                    {
                        continue;
                    }
                    pRasi[Q] = (byte)(pRasi[Q] - 1);
                    pPlanetDeg[Q] = Astronomy.Modulo(PDaja[Q], 30);
                    pNakshatra[Q] = (byte)(pNakshatra[Q] - 1);
                    // Charan is floor(longitude × 0.3) mod 4 + 1, giving 1..4, with each step
                    // covering 10/3 degrees. For example, longitude 45 gives 13.5, floor 13, and
                    // 13 mod 4 = 1, so charan 2.
                    pCharan[Q] = (int)Astronomy.Modulo(Math.Floor(PDaja[Q] * 3.0 / 10), 4) + 1;
                }

                double ayaD;
                // The index is looked up by OptAyanamsaName, but the custom value is computed with
                // OptAyanamsaIndex. A positive index selects CalcCustomAyanamsa; 0 or less uses
                // CalcAyanamsa plus CalcNutation.
                var ayaN = Astro1.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
                if (ayaN > 0)
                    ayaD = Astro1.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                else
                    ayaD = Astro1.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + Astro1.CalcNutation(GlobalFunction.ActiveSet.DayNum);
                
                // The ayanamsa outputs are written last, so an exception anywhere earlier leaves
                // them at 0 even when the degree arrays were filled.
                pAyanIndex = ayaN;
                pAyanDeg=ayaD;
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Copies latitude, distance and speed (columns 0, 1 and 2 of each PlDeg2 row) for bodies
        /// 1..12 at the birth moment, taken from ActiveSet.DOB and TOB. Slot 0 of each output is
        /// never written and stays 0.
        /// </summary>
        public void CallLatDistSpeedCalc(int geoFlag, out double[] pLatitude, out double[] pDistance, out double[] pSpeed)
        {
            //Initiate Variables
            pLatitude = null;
            pDistance = null;
            pSpeed = null;
            try
            {
                Astronomy Astro2 = new Astronomy();
                pLatitude = new double[13];
                pDistance = new double[13];
                pSpeed = new double[13];

                double Day = Astro2.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                double[][] pSpeedT = PlDeg2(Day, geoFlag);
                for (int X = 1; X <= 12; X++)
                {
                    // With geoFlag 2, bodies 8 and 9 are skipped and their three outputs stay 0;
                    // every other flag copies all twelve bodies.
                    if (!((geoFlag == 2) && (X == 8 || X == 9)))
                    {
                        pLatitude[X] = pSpeedT[X][0];
                        pDistance[X] = pSpeedT[X][1];
                        pSpeed[X] = pSpeedT[X][2];
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Allocates a 13 × 3 jagged array and has GlobalFunction.Ephemeris fill it for day count
        /// pDay. Callers read column 0 as latitude, 1 as distance and 2 as speed.
        /// </summary>
        private double[][] PlDeg2(double pDay, int geoFlag)
        {
            byte i;

            double[][] pResult = new double[13][];          

            try
            {
                // Rows are created before the call, so a caller indexing pResult[m][0..2] never
                // meets a null row, even when the ephemeris call throws and zeros come back.
                for (i = 0; i < 13; i += 1)
                {
                    pResult[i] = new double[3];            
                }

                // GlobalFunction.DayNumberOffset is added here, so callers pass the same day count
                // they get from Astronomy.Days. EphemerisSettings goes by ref with the current
                // hour, minute and second.
                GlobalFunction.Ephemeris.swisseph_CalcSpeed(pDay + GlobalFunction.DayNumberOffset, ref pResult,geoFlag,ref GlobalFunction.EphemerisSettings);

            }
            catch (Exception)
            {

            }

            // Returned even after a failure, so callers receive zero-filled rows rather than null.
            return pResult;

        }

        /// <summary>
        /// Builds a 208-entry table in which only slots 100..207 are written: nine runs of 12
        /// values, three runs each from NPREM, PREM1 and PREM. Each run starts at a position
        /// derived from ActiveSet.Nakshatra[2], and slots 0..99 stay 0. This method has no
        /// exception handling.
        /// </summary>
        public void CallTripapa(out int[] pVal)
        {
            pVal = new int[208];
            byte G = 0;
            byte G1 = 0;

            int[] pT = new int[208];

            int[,] RAS = new int[13, 3];
            int[] Nakshatr = new int[13];
            for (G1 = 0; G1 < 13; G1++)
            {
                // Makes the values 0-based; the expressions below add 1 back to Nakshatr[2],
                // restoring the stored number.
                Nakshatr[G1] = GlobalFunction.ActiveSet.Nakshatra[G1] - 1;
            }
            int[] NPREM = new int[] {0, 1, 2, 3, 4, 7, 5, 8, 9, 6 };
            int[] PREM = new int[] {0, 1, 9, 4, 3, 9, 5, 2, 9, 6, 8, 9, 7 };
            int[] PREM1 = new int[]{0, 1, 3, 9, 2, 4, 5, 6, 7, 8};

            int[] YY = new int[]{26, 27, 1, 0, 2, 0, 3, 4, 5, 6, 7, 8, 0, 9, 0, 10, 11, 12, 13, 14, 15, 0, 16, 0, 17, 18, 19, 20, 21, 22, 0, 22, 0, 23, 24, 25};

            int k = 0;

            // YY is read three at a time into rows 1..12 of RAS, while row 0 stays zero. So row 1
            // holds 26, 27, 1; row 3 holds 3, 4, 5; and row 4 holds 6, 7, 8. This local RAS hides
            // the class method of the same name inside CallTripapa.
            for (G1 = 1; G1 < 13; G1++)
            {
                for (G = 0; G < 3; G++)
                {
                    RAS[G1, G] = YY[k];
                    k++;
                }
            }
            // Start of the NPREM runs: take the nakshatra number mod 9, subtract 3, and wrap mod 9
            // again. For nakshatra 8, 8 − 3 = 5, so the first increment makes X1 6 and slot 100
            // gets NPREM[6] = 5. X1 cycles through 1..9, so NPREM[0] and PREM1[0] are never read.
            int X1 = (int)(Astronomy.Modulo(Nakshatr[2] + 1, 9) - 3);
            X1 = (int)Astronomy.Modulo(X1, 9);
            for (G = 0; G < 3; G++)
            {
                for (G1 = 0; G1 < 12; G1++)
                {
                    X1++;
                    if (X1 > 9)
                        X1 = 1;
                    // Run G occupies slots 100 + 36G to 111 + 36G, that is 100..111, 136..147 and
                    // 172..183. The position in the 1..9 cycle carries on from one run to the next
                    // instead of restarting.
                    pT[0 + 100 + (36 * G) + G1] = NPREM[X1];
                }
            }
            // Same cycle for PREM1, offset by 8 instead of 3. For nakshatra 8, 8 − 8 = 0, so slot
            // 124 gets PREM1[1] = 1. The runs land in 124..135, 160..171 and 196..207, the last
            // reaching the final slot of pT.
            X1 = (int)(Astronomy.Modulo(Nakshatr[2] + 1, 9) - 8);
            X1 = (int)Astronomy.Modulo(X1, 9);
            for (G = 0; G < 3; G++)
            {
                for ( G1 = 0; G1 < 12; G1++)
                {
                    X1++;
                    if (X1 > 9)
                        X1 = 1;
                    pT[0 + 124 + (36 * G) + G1] = PREM1[X1];
                }
            }
            // Finds the RAS row that holds the nakshatra number and starts a 1..12 cycle through
            // PREM at that row. Nakshatra 8 is in row 4, so X1 starts at 3 and slot 112 gets
            // PREM[4] = 3. Runs land in 112..123, 148..159 and 184..195. The value 22 is in rows
            // 10 and 11, so row 11 overwrites row 10; if no row matches, these slots stay 0.
            for ( G1 = 1; G1 < 13; G1++)
            {
                if (Nakshatr[2] + 1 == RAS[G1, 0] || Nakshatr[2] + 1 == RAS[G1, 1] || Nakshatr[2] + 1 == RAS[G1, 2])
                {
                    X1 = G1 - 1;
                    for (int J4 = 0; J4 < 3; J4++)
                    {
                        for (G = 0; G < 12; G++)
                        {
                            X1++;
                            if (X1 > 12)
                                X1 = 1;
                            pT[0 + 112 + (36 * J4) + G] = PREM[X1];
                        }
                    }
                }
            }

            pVal = pT;

        }

        /// <summary>
        /// Returns six 0-based nakshatra numbers made from ActiveSet.Nakshatra[2], after it is
        /// shifted to 0-based, by adding 0, 9, 15, 24, 22 and 17 and wrapping mod 27. For example,
        /// 20 gives 20, 2, 8, 17, 15 and 10.
        /// </summary>
        public void CallShannadiChakra(out int[] pShannadi)
        {
            pShannadi = new int[6];
            int[] PP = new int[12];
            int[] SS = new int[6];

            for (byte k = 0; k < 12; k++)
            {
                PP[k] = GlobalFunction.ActiveSet.Nakshatra[k] - 1;
            }
            SS[0] = PP[2];
            SS[1] = (int)Astronomy.Modulo(PP[2] + 9, 27);
            SS[2] = (int)Astronomy.Modulo(PP[2] + 15, 27);
            SS[3] = (int)Astronomy.Modulo(PP[2] + 24, 27);
            SS[4] = (int)Astronomy.Modulo(PP[2] + 22, 27);
            SS[5] = (int)Astronomy.Modulo(PP[2] + 17, 27);

            pShannadi = SS;
        }

        /// <summary>
        /// Finds the clock time of a point a set fraction into the birth day or night. It then
        /// reports the CalcHouseCusps longitude at that time as a degree within sign and a 0-based
        /// sign. The span is cut into 30 equal parts, and the weekday index chooses the offset.
        /// GlobalFunction.Lmt and the EphemerisSettings time fields are written on the way; the
        /// settings are reset to the birth time at the end unless an exception skips the reset.
        /// </summary>
        public void CallMandi(out double MandiDeg, out byte MandiRasi)
        {
            double MSunRise, MSunSet, PrevDay, Growth;
            short cnt, ccnt;
            TmType SunRiseDayTime = new TmType();
            //Initiate Variables
            MandiDeg = 0;
            MandiRasi = 0;
            try
            {
                Astronomy Astro5 = new Astronomy();
                var _with5 = GlobalFunction.ActiveSet;
                // OptSunRise is cleared before DayFromSunrise, SunRise and SunSet are called, and
                // it is not restored afterwards.
                _with5.OptSunRise = false;

                double day = Astro5.DayFromSunrise();
                // TimeNum turns the sunrise and sunset results into decimal hours, the unit every
                // later comparison and sum uses.
                MSunRise = Astro5.TimeNum(Astro5.SunRise(day));
                MSunSet = Astro5.TimeNum(Astro5.SunSet(day));
                // Local mean birth time in decimal hours: clock time plus (longitude − zone) / 15
                // plus TCor. For example, 10:30:00 with longitude 80, zone 82.5 and TCor 0 gives
                // 10.5 − 2.5 / 15 ≈ 10.333.
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour + (GlobalFunction.ActiveSet.TOB.Minute / 60.0) + (GlobalFunction.ActiveSet.TOB.Second / 3600.0) +
                (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                // cnt 0 marks a daytime birth, with sunrise ≤ Lmt < sunset after both are shifted
                // by TotCor; cnt 1 marks a night birth. A birth exactly at the shifted sunset
                // counts as night.
                if (GlobalFunction.Lmt >= MSunRise + GlobalFunction.ActiveSet.TotCor && GlobalFunction.Lmt < MSunSet + GlobalFunction.ActiveSet.TotCor)
                {
                    cnt = 0;
                }
                else
                {
                    cnt = 1;
                }
                // Length of the span in hours: the day length for cnt 0, or 24 minus it at night,
                // so a 13-hour day gives an 11-hour night.
                PrevDay = MSunSet - MSunRise;
                if (cnt == 1)
                {
                    PrevDay = 24 - PrevDay;
                }
                Growth = PrevDay / 30.0;
                // Weekday index 0..6 from the sunrise-based day count, corrected by zone/360 and
                // TCor/24. At night it is moved on by 4 (mod 7), so the night sequence starts from
                // a different weekday than the day sequence.
                ccnt = (short)(Astronomy.Modulo(day + (GlobalFunction.ActiveSet.dZone / 360) - GlobalFunction.ActiveSet.TCor / 24 - 1, 7));
                if (cnt == 1)
                {
                    ccnt = (short)(Astronomy.Modulo(ccnt + 4, 7));
                }
                //Night Time Hr should start!
                double MandiHr = 0, HrNum = 0;
                MandiHr = MSunRise;
                if (cnt == 1)
                {
                    MandiHr = MSunSet;
                }
                // Offset from the start of the span, in thirtieths: ((6 − ccnt) mod 7) × 4 + 2
                // parts. With a 12-hour day Growth is 0.4 h, and ccnt 2 gives (16 + 2) × 0.4 = 7.2
                // hours after sunrise. At most 26 of the 30 parts are used.
                HrNum = ((Astronomy.Modulo(6 - ccnt, 7) * 4) + 2) * Growth + MandiHr;

                SunRiseDayTime.NumToTmType(HrNum);
                // Day count at the point's time: Days for the birth date at that clock time,
                // shifted by the difference between the sunrise-based day and ActiveSet.DayNum.
                double TempDayNum = Astro5.Days(GlobalFunction.ActiveSet.DOB,SunRiseDayTime) + day - GlobalFunction.ActiveSet.DayNum;

                // The shared settings are set to the point's time just before CalcHouseCusps runs,
                // and are put back to the birth time right after.
                GlobalFunction.EphemerisSettings.hour = SunRiseDayTime.Hour;
                GlobalFunction.EphemerisSettings.min = SunRiseDayTime.Minute;
                GlobalFunction.EphemerisSettings.sec = SunRiseDayTime.Second;
                double TempDeg;
                // With a custom ayanamsa selected, the default ayanamsa plus nutation is added
                // back and the custom value subtracted. With index 0, the CalcHouseCusps value is
                // used as it stands.
                if(GlobalFunction.OptAyanamsaIndex>0)
                    TempDeg = Astro5.CalcHouseCusps(TempDayNum)+Astro5.CalcAyanamsa(TempDayNum)+Astro5.CalcNutation(TempDayNum)-Astro5.CalcCustomAyanamsa(TempDayNum,GlobalFunction.OptAyanamsaIndex);
                else
                    TempDeg = Astro5.CalcHouseCusps(TempDayNum);
                // Both outputs come from the same longitude: 247.5 gives 7.5 degrees in 0-based
                // sign 8.
                MandiDeg =Astronomy.Modulo( TempDeg,30);
                MandiRasi = (byte)Math.Floor(TempDeg / 30);
                GlobalFunction.EphemerisSettings.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.EphemerisSettings.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.EphemerisSettings.sec = GlobalFunction.ActiveSet.TOB.Second;
                // Recomputes the cusps for the birth moment after the settings are restored. The
                // return value is discarded, so the call matters only for what it leaves behind
                // for later callers.
                Astro5.CalcHouseCusps(Astro5.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Same procedure as CallMandi, except the span is cut into 8 parts and the offset is ((6 −
        /// ccnt) mod 7) + 1 parts. The point therefore lies at the end of one of the first seven
        /// eighths.
        /// </summary>
        public void CallGulika(out double UPDEGREE, out byte UPPlnrashi)
        {
            double MSunRise, MSunSet, PrevDay, Growth;
            short cnt, ccnt;
            TmType SunRiseDayTime = new TmType();
            UPDEGREE = 0;
            UPPlnrashi = 0;
            //Initiate Variables
            try
            {
                var _with6 = GlobalFunction.ActiveSet;
                _with6.OptSunRise = false;
                Astronomy Astro6 = new Astronomy();

                double day = Astro6.DayFromSunrise();
                MSunRise = Astro6.TimeNum(Astro6.SunRise(day));
                MSunSet = Astro6.TimeNum(Astro6.SunSet(day));
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour + (GlobalFunction.ActiveSet.TOB.Minute / 60.0) + (GlobalFunction.ActiveSet.TOB.Second / 3600.0) +
                (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                if (GlobalFunction.Lmt >= MSunRise + GlobalFunction.ActiveSet.TotCor && GlobalFunction.Lmt < MSunSet + GlobalFunction.ActiveSet.TotCor)
                {
                    cnt = 0;
                }
                else
                {
                    cnt = 1;
                }
                PrevDay = MSunSet - MSunRise;
                if (cnt == 1)
                {
                    PrevDay = 24 - PrevDay;
                }
                // Growth is one eighth of the span, so a 12-hour day gives 1.5 hours.
                Growth = PrevDay / 8.0;
                ccnt = (short)(Astronomy.Modulo(day + (GlobalFunction.ActiveSet.dZone / 360) - GlobalFunction.ActiveSet.TCor / 24 - 1, 7));
                if (cnt == 1)
                {
                    ccnt = (short)(Astronomy.Modulo(ccnt + 4, 7));
                }
                //Night Time Hr should start!
                double MandiHr, HrNum;

                MandiHr = MSunRise;
                if (cnt == 1)
                {
                    MandiHr = MSunSet;
                }
                // With ccnt 2, (4 + 1) × 1.5 = 7.5 hours after sunrise. ccnt 6 gives 1 part (1.5
                // hours), and ccnt 0 gives 7 parts (10.5 hours).
                HrNum = (Astronomy.Modulo(6 - ccnt, 7) + 1) * Growth + MandiHr;

                SunRiseDayTime.NumToTmType(HrNum);
                double TempDayNum = Astro6.Days(GlobalFunction.ActiveSet.DOB,SunRiseDayTime) + day - GlobalFunction.ActiveSet.DayNum;

                GlobalFunction.EphemerisSettings.hour = SunRiseDayTime.Hour;
                GlobalFunction.EphemerisSettings.min = SunRiseDayTime.Minute;
                GlobalFunction.EphemerisSettings.sec = SunRiseDayTime.Second;
                double TempDeg;
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    TempDeg = Astro6.CalcHouseCusps(TempDayNum) + Astro6.CalcAyanamsa(TempDayNum) + Astro6.CalcNutation(TempDayNum) - Astro6.CalcCustomAyanamsa(TempDayNum, GlobalFunction.OptAyanamsaIndex);
                else
                    TempDeg = Astro6.CalcHouseCusps(TempDayNum);
                UPDEGREE = Astronomy.Modulo(TempDeg, 30);
                UPPlnrashi = (byte)Math.Floor(TempDeg / 30);
                GlobalFunction.EphemerisSettings.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.EphemerisSettings.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.EphemerisSettings.sec = GlobalFunction.ActiveSet.TOB.Second;
                Astro6.CalcHouseCusps(Astro6.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Computes mass-weighted direction vectors scaled by 1/distance² for bodies 1..7, plus two
        /// aggregates in slots 8 and 9. It stores X, Y, Z, the planar magnitude R and the angle
        /// Theeta in ActiveSet arrays. The result is cached: ForceCalcFlag is set at the end, and
        /// the work is skipped until DBMassOfPlanetChanged is raised.
        /// </summary>
        public void CallForceCalc()
        {
            try
            {
                // Work is skipped only when the cache flag is set and the masses are unchanged; a
                // clear ForceCalcFlag or a raised DBMassOfPlanetChanged each forces a recompute.
                if (GlobalFunction.ActiveSet.ForceCalcFlag && !GlobalFunction.DBMassOfPlanetChanged)
                    return;
                // Default masses for indices 1..7. Indices 0, 8 and 9 start at 0, and 8 and 9 are
                // overwritten below with sums.
                GlobalFunction.ActiveSet.PlanetMass = new double[]{ 0, 332950, 0.0123, 0.11, 0.06,317.8, 0.82, 95.2, 0, 0 };
                string txtStr = "Select * from MassOfPlanets";
                var dtTable = DBModule.GetDataTable(txtStr, "LeoMaster", true);
                // Only row 0 is read, and its seven mass columns replace the defaults only when
                // its SelectFlag column is 1. An empty table throws on Rows[0], and the catch then
                // leaves both flags untouched.
                if (Convert.ToInt32(dtTable.Rows[0]["SelectFlag"]) == 1)
                {
                    GlobalFunction.ActiveSet.PlanetMass[1] = Convert.ToDouble(dtTable.Rows[0]["Sun"]);
                    GlobalFunction.ActiveSet.PlanetMass[2] = Convert.ToDouble(dtTable.Rows[0]["Mon"]);
                    GlobalFunction.ActiveSet.PlanetMass[3] = Convert.ToDouble(dtTable.Rows[0]["Mar"]);
                    GlobalFunction.ActiveSet.PlanetMass[4] = Convert.ToDouble(dtTable.Rows[0]["Mer"]);
                    GlobalFunction.ActiveSet.PlanetMass[5] = Convert.ToDouble(dtTable.Rows[0]["Jup"]);
                    GlobalFunction.ActiveSet.PlanetMass[6] = Convert.ToDouble(dtTable.Rows[0]["Ven"]);
                    GlobalFunction.ActiveSet.PlanetMass[7] = Convert.ToDouble(dtTable.Rows[0]["Sat"]);
                }
                double TempSum = 0;
                // Index 9 ends as the sum of masses 1..7, and index 8 as that sum minus mass 2.
                // Both are rewritten on every pass, so only the last pass counts.
                for (int i = 1; i <= 7; i++)
                {
                    TempSum = TempSum + GlobalFunction.ActiveSet.PlanetMass[i];
                    GlobalFunction.ActiveSet.PlanetMass[9] = TempSum;
                    GlobalFunction.ActiveSet.PlanetMass[8] = TempSum - GlobalFunction.ActiveSet.PlanetMass[2];
                }
                Astronomy Astro16 = new Astronomy();

                byte m;
                double[] pLong, pBeta;
                pLong = new double[10];
                pBeta = new double[10];
                // The same birth day count feeds both the longitudes and the PlDeg2 rows, always
                // with geoFlag 0.
                double pTemp = Astro16.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                double[] PlnDegT = Astro16.CalcPlnDegreeSayan(pTemp, 0);

                for (m = 0; m <= 9; m += 1)
                {
                    // Negative longitudes are skipped, leaving pLong at 0 and the stored
                    // ForcePlanetLongitude unchanged.
                    if (PlnDegT[m] >= 0)
                    {
                        // 0.0174532925199433 is π/180, converting degrees to radians for Math.Cos
                        // and Math.Sin.
                        pLong[m] = PlnDegT[m] * 0.0174532925199433;
                        GlobalFunction.ActiveSet.ForcePlanetLongitude[m] = PlnDegT[m];
                    }
                }


                double[][] pR = PlDeg2(pTemp, 0);
                // Latitude (column 0) and distance (column 1) are stored for bodies 1..9; the
                // force loop below uses only 1..7.
                for (m = 1; m <= 9; m += 1)
                {
                    pBeta[m] = pR[m][0] * 0.0174532925199433;
                    GlobalFunction.ActiveSet.ForcePlanetLatitude[m] = pR[m][0];
                    GlobalFunction.ActiveSet.ForceDistance[m] = pR[m][1];
                }

                double Theeta = 0;
                for (m = 1; m <= 7; m++)
                {
                    // Spherical-to-Cartesian conversion scaled by mass / distance²: X = m cosβ
                    // cosλ / d², Y = m cosβ sinλ / d², and Z = m sinβ / d². The division is
                    // floating point, so a zero distance gives infinity or NaN rather than an
                    // exception.
                    GlobalFunction.ActiveSet.ForceX[m] = (GlobalFunction.ActiveSet.PlanetMass[m] * Math.Cos(pBeta[m]) * Math.Cos(pLong[m])) / Math.Pow(GlobalFunction.ActiveSet.ForceDistance[m], 2);
                    GlobalFunction.ActiveSet.ForceY[m] = (GlobalFunction.ActiveSet.PlanetMass[m] * Math.Cos(pBeta[m]) * Math.Sin(pLong[m])) / Math.Pow(GlobalFunction.ActiveSet.ForceDistance[m], 2);
                    GlobalFunction.ActiveSet.ForceZ[m] = (GlobalFunction.ActiveSet.PlanetMass[m] * Math.Sin(pBeta[m])) / Math.Pow(GlobalFunction.ActiveSet.ForceDistance[m], 2);



                    GlobalFunction.ActiveSet.ForceR[m] = Math.Sqrt(Math.Pow(GlobalFunction.ActiveSet.ForceX[m], 2) + Math.Pow(GlobalFunction.ActiveSet.ForceY[m], 2));
                    // Math.Atan returns −90..90 degrees, so the quadrant is restored from the
                    // signs. X < 0 adds 180 (X = −1, Y = 1 gives −45 + 180 = 135), and X ≥ 0 with
                    // Y < 0 adds 360 (X = 1, Y = −1 gives 315). Theeta thus ends in 0..360.
                    Theeta = Math.Atan(GlobalFunction.ActiveSet.ForceY[m] / GlobalFunction.ActiveSet.ForceX[m]) * 180.0 / Math.PI;
                    if (GlobalFunction.ActiveSet.ForceX[m] < 0 && GlobalFunction.ActiveSet.ForceY[m] < 0)
                    {
                        Theeta = Theeta + 180;
                    }
                    else if (GlobalFunction.ActiveSet.ForceX[m] < 0)
                    {
                        Theeta = 180 + Theeta;
                    }
                    else if (GlobalFunction.ActiveSet.ForceY[m] < 0)
                    {
                        Theeta = 360 + Theeta;
                    }
                    GlobalFunction.ActiveSet.ForceTheeta[m] = Theeta;

                }

                // Aggregate 9 sums each component over bodies 1..7, and aggregate 8 leaves out
                // body 2, matching the mass sums above.
                TempSum = 0;
                for (int i = 1; i <= 7; i++)
                {
                    TempSum = TempSum + GlobalFunction.ActiveSet.ForceX[i];
                }
                GlobalFunction.ActiveSet.ForceX[9] = TempSum;
                GlobalFunction.ActiveSet.ForceX[8] = TempSum - (GlobalFunction.ActiveSet.ForceX[2]);

                TempSum = 0;
                for (int i = 1; i <= 7; i++)
                {
                    TempSum = TempSum + GlobalFunction.ActiveSet.ForceY[i];
                }
                GlobalFunction.ActiveSet.ForceY[9] = TempSum;
                GlobalFunction.ActiveSet.ForceY[8] = TempSum - (GlobalFunction.ActiveSet.ForceY[2]);

                TempSum = 0;
                for (int i = 1; i <= 7; i++)
                {
                    TempSum = TempSum + GlobalFunction.ActiveSet.ForceZ[i];
                }
                GlobalFunction.ActiveSet.ForceZ[9] = TempSum;
                GlobalFunction.ActiveSet.ForceZ[8] = TempSum - GlobalFunction.ActiveSet.ForceZ[2];
                // Magnitude and angle for the two aggregates follow the same quadrant rule as the
                // per-body loop.
                for (byte k = 8; k <= 9; k++)
                {
                    GlobalFunction.ActiveSet.ForceR[k] = Math.Sqrt(Math.Pow(GlobalFunction.ActiveSet.ForceX[k], 2) + Math.Pow(GlobalFunction.ActiveSet.ForceY[k], 2));
                    Theeta = Math.Atan(GlobalFunction.ActiveSet.ForceY[k] / GlobalFunction.ActiveSet.ForceX[k]) * 180.0 / Math.PI;
                    if (GlobalFunction.ActiveSet.ForceX[k] < 0 && GlobalFunction.ActiveSet.ForceY[k] < 0)
                    {
                        Theeta = Theeta + 180;
                    }
                    else if (GlobalFunction.ActiveSet.ForceX[k] < 0)
                    {
                        Theeta = 180 + Theeta;
                    }
                    else if (GlobalFunction.ActiveSet.ForceY[k] < 0)
                    {
                        Theeta = 360 + Theeta;
                    }
                    GlobalFunction.ActiveSet.ForceTheeta[k] = Theeta;

                }
                // Both flags are set only after every step succeeds. After a failure the next call
                // recomputes, because ForceCalcFlag is still false or DBMassOfPlanetChanged is
                // still true.
                GlobalFunction.ActiveSet.ForceCalcFlag = true;
                GlobalFunction.DBMassOfPlanetChanged = false;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Returns full longitude, latitude and distance for bodies 1..9 at the birth moment; slots
        /// 0 and 10..12 stay 0.
        /// </summary>
        public void CallLatLongDistCalc(int geoFlag, out double[] pLatitude, out double[] pDistance, out double[] pLong)
        {
            //Initiate Variables
            pLatitude = null;
            pDistance = null;
            pLong = null;
            try
            {
                Astronomy Astro17 = new Astronomy();
                pLatitude = new double[13];
                pDistance = new double[13];
                pLong = new double[13];

                // SetAstroData runs before the day count and before the ephemeris and longitude
                // calls.
                Astro17.SetAstroData();
                double Day = Astro17.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                double[][] pTemp = PlDeg2(Day, geoFlag);
                double[] pTemp2 = Astro17.CalcPlnDegreeSayan(Day, geoFlag);

                // Longitudes come from CalcPlnDegreeSayan and are wrapped to 0..360 for every
                // flag. Latitude and distance from PlDeg2 are skipped for bodies 8 and 9 when
                // geoFlag is 2.
                for (int X = 1; X <= 9; X++)
                {
                    pLong[X] = Astronomy.Modulo(pTemp2[X], 360);
                    if (!((geoFlag == 2) && (X == 8 || X == 9)))
                    {
                        pLatitude[X] = pTemp[X][0];
                        pDistance[X] = pTemp[X][1];
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Derives three classes CH, R3 and R5 (each 0..2) from pairs of signs and combines them
        /// into a longevity class 0, 1 or 2, or 5 when no rule matches. RasiNature holds the RAS
        /// class of each of six signs, and LrSign holds those signs 0-based. The six signs are: the
        /// lord of Rasi[0]'s sign, the sign of the lord of the sign seven after Rasi[0], Rasi[0],
        /// Rasi[2], Rasi[0] again, and the sign from ADK.
        /// </summary>
        public void CalcJaimini(out int[] RasiNature, out int[] LrSign, out int Longevity)
        {
            //Initiate Variables
            LrSign = new int[6];
            RasiNature = new int[6];
            double D = 0;
            // LrSign[0] takes the lord's sign from Rasi, while RasiNature[0] recomputes it from
            // the lord's longitude as floor(degree / 30) + 1. The two agree only when Rasi and
            // PlanetDegree agree.
            LrSign[0] = GlobalFunction.ActiveSet.Rasi[(Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))] - 1;
            RasiNature[0] = RAS(((int)(GlobalFunction.ActiveSet.PlanetDegree[(Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))] / 30)) + 1);
            int x1, x2, LR1;
            int CH, NR3, R3, NR5, R5;
            x2 = RasiNature[0];
            // Sign number seven places after Rasi[0], wrapping within 1..12: Rasi[0] 1 gives 8,
            // and Rasi[0] 6 gives 1.
            short ccnt1 = (short)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1);
            LrSign[1] = GlobalFunction.ActiveSet.Rasi[(Astronomy.RLord((byte)(ccnt1)))] - 1;
            RasiNature[1] = RAS(((int)(GlobalFunction.ActiveSet.PlanetDegree[(Astronomy.RLord((byte)(ccnt1)))] / 30)) + 1);
            x1 = RasiNature[1];
            // CH combines the classes of the two lords' signs. R3 below combines Rasi[0] with
            // Rasi[2], and R5 combines Rasi[0] with the ADK sign.
            CH = PRM(x2, x1);
            RasiNature[2] = RAS(GlobalFunction.ActiveSet.Rasi[0]);
            LrSign[2] = GlobalFunction.ActiveSet.Rasi[0] - 1;
            LR1 = RasiNature[2];
            RasiNature[3] = RAS(GlobalFunction.ActiveSet.Rasi[2]);
            LrSign[3] = GlobalFunction.ActiveSet.Rasi[2] - 1;
            NR3 = RasiNature[3];
            R3 = PRM(LR1, NR3);
            RasiNature[4] = RAS(GlobalFunction.ActiveSet.Rasi[0]);
            LrSign[4] = GlobalFunction.ActiveSet.Rasi[0] - 1;
            x2 = RasiNature[4];
            // ADK returns a 0-based sign. It is made 1-based for RAS but kept 0-based in
            // LrSign[5], like the other entries; D receives ADK's degree within sign.
            byte zxc = 0;
            ADK(ref zxc, ref D);
            RasiNature[5] = RAS(zxc + 1);
            LrSign[5] = zxc;
            NR5 = RasiNature[5];
            R5 = PRM(x2, NR5);
            // When Rasi[2] is the seventh sign counted inclusively from Rasi[0] (for example
            // Rasi[0] 3 and Rasi[2] 9), the answer is R3 alone. Otherwise the cases below return
            // R5 when CH, R3 and R5 are all different, and otherwise the value shared by at least
            // two of them. Any 5 among them, from a sign outside 1..12, falls through to the
            // default of 5.
            if ((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1) == 7)
            {
                Longevity = (int)(R3);
                return;
            }
            else if ((CH == 1 && R3 == 2 && R5 == 0) || (CH == 2 && R3 == 0 && R5 == 1) || (CH == 0 && R3 == 1 && R5 == 2) || (CH == 1 && R3 == 0 && R5 == 2) || (CH == 2 && R3 == 1 && R5 == 0) || (CH == 0 && R3 == 2 && R5 == 1))
            {
                // The six orderings of 0, 1 and 2.
                Longevity = (int)(R5);
                return;
            }
            else if ((CH == 0 && R3 == 0 && R5 == 0) || (CH == 0 && R3 == 0 && R5 == 1) || (CH == 0 && R3 == 0 && R5 == 2) || (CH == 1 && R3 == 0 && R5 == 0) || (CH == 0 && R3 == 1 && R5 == 0) || (CH == 2 && R3 == 0 && R5 == 0) || (CH == 0 && R3 == 2 && R5 == 0))
            {
                // Every combination with at least two 0s; the next two blocks do the same for 1
                // and for 2.
                Longevity = (int)(0);
                return;
            }
            else if ((CH == 1 && R3 == 1 && R5 == 1) || (CH == 1 && R3 == 1 && R5 == 0) || (CH == 1 && R3 == 1 && R5 == 2) || (CH == 0 && R3 == 1 && R5 == 1) || (CH == 1 && R3 == 0 && R5 == 1) || (CH == 2 && R3 == 1 && R5 == 1) || (CH == 1 && R3 == 2 && R5 == 1))
            {
                Longevity = (int)(1);
                return;
            }
            else if ((CH == 2 && R3 == 2 && R5 == 2) || (CH == 2 && R3 == 2 && R5 == 0) || (CH == 2 && R3 == 2 && R5 == 1) || (CH == 0 && R3 == 2 && R5 == 2) || (CH == 2 && R3 == 0 && R5 == 2) || (CH == 1 && R3 == 2 && R5 == 2) || (CH == 2 && R3 == 1 && R5 == 2))
            {
                Longevity = (int)(2);
                return;
            }
            else
            {
                Longevity = 5;
            }


        }

        public void CalcJaimini_New(out double Aayu)
        {
            Aayu = 0;
            double Constel = 0, Lastreach = 0;
            byte L1, L2, L3, L4, L5, L6;
            L1 = L2 = L3 = L4 = L5 = L6 = 0;
            // Constel keeps index 0's longitude; its degree within sign joins the average when
            // CheckAy is set.
            Constel = GlobalFunction.ActiveSet.PlanetDegree[0];
            L1 = GlobalFunction.ActiveSet.Rasi[(0)];
            Lastreach = GlobalFunction.ActiveSet.PlanetDegree[(Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))];
            L2 = GlobalFunction.ActiveSet.Rasi[(Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))];
            Lastreach = GlobalFunction.ActiveSet.PlanetDegree[7];
            L3 = GlobalFunction.ActiveSet.Rasi[7];
            Lastreach = GlobalFunction.ActiveSet.PlanetDegree[2];
            L4 = GlobalFunction.ActiveSet.Rasi[2];
            // L5 is the sign of the lord of the sign seven after Rasi[0], the same sign
            // CalcJaimini uses.
            Lastreach = GlobalFunction.ActiveSet.PlanetDegree[(Astronomy.RLord((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1)))];
            L5 = GlobalFunction.ActiveSet.Rasi[(Astronomy.RLord((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1)))];
            double D = 0;
            // ADK1 returns a 1-based sign in L6 and the full longitude in D, matching the L − 1
            // indexing of the table below.
            ADK1(ref L6, ref D);
            // Builds a 12 × 12 table with ar[i][j] = (i + j) mod 3; each row starts one step
            // further round the 0, 1, 2 cycle. For example ar[0][0] = 0, ar[1][2] = 0 and ar[3][4]
            // = 1.
            byte rowStart = (byte)2;
            byte cellValue = 0;
            byte[][] ar = new byte[12][];
            for (int i = 0; i < 12; i++)
            {
                ar[i] = new byte[12];
                cellValue = rowStart;
                for (int j = 0; j < 12; j++)
                {
                    cellValue = (byte)Astronomy.Modulo(cellValue + 1, 3);
                    ar[i][j] = cellValue;
                }
                rowStart = (byte)Astronomy.Modulo(rowStart + 1, 3);
            }
            byte[] LL = new byte[3];
            // Each LL entry is (first sign + second sign − 2) mod 3; for example L1 4 with L6 9
            // gives (3 + 8) mod 3 = 2. A sign of 0 would give index −1 and throw.
            LL[0] = ar[L1 - 1][L6 - 1];
            LL[1] = ar[L2 - 1][L5 - 1];
            LL[2] = ar[L3 - 1][L4 - 1];
            byte Total = 0;
            byte[] ImpactPlanet = new byte[4];
            bool CheckAy = false;
            // Total is 9, 6 or 3 when all three LL values are equal (class 0, 1 or 2). It is 8, 5
            // or 2 when two are equal, taken from the repeated class. When none are equal it is 7,
            // 4 or 1, from LL[2] if Rasi[0] and Rasi[2] share a sign or are seven apart, otherwise
            // from LL[0].
            if (LL[0] == LL[1] && LL[0] == LL[2])
            {
                if (LL[0] == 0) Total = 9;
                else if (LL[0] == 1) Total = 6;
                else if (LL[0] == 2) Total = 3;

                ImpactPlanet = new byte[4];
                ImpactPlanet[0] = (Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]));
                ImpactPlanet[1] = (Astronomy.RLord((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1)));
                ImpactPlanet[2] = 2;
                ImpactPlanet[3] = 7;
                CheckAy = true;
            }
            else if (LL[0] == LL[1] || LL[0] == LL[2] || LL[1] == LL[2])
            {

                // Exactly one of LL[0] == LL[1] and LL[0] == LL[2] holds here, because both would
                // be the all-equal case above. In the LL[1] == LL[2] branch, CheckAy stays false
                // and four impact planets are used.
                if (LL[0] == LL[1] || LL[0] == LL[2])
                {
                    if (LL[0] == 0) Total = 8;
                    else if (LL[0] == 1) Total = 5;
                    else if (LL[0] == 2) Total = 2;
                    CheckAy = true;
                    ImpactPlanet = new byte[2];
                    if (LL[0] == LL[1])
                    {
                        ImpactPlanet[0] = (Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]));
                        ImpactPlanet[1] = (Astronomy.RLord((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1)));
                    }
                    if (LL[0] == LL[2])
                    {
                        ImpactPlanet[0] = 2;
                        ImpactPlanet[1] = 7;
                    }
                }
                else if (LL[1] == LL[2])
                {
                    if (LL[1] == 0) Total = 8;
                    else if (LL[1] == 1) Total = 5;
                    else if (LL[1] == 2) Total = 2;

                    ImpactPlanet = new byte[4];
                    ImpactPlanet[0] = (Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]));
                    ImpactPlanet[1] = (Astronomy.RLord((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 6, 12) + 1)));
                    ImpactPlanet[2] = 2;
                    ImpactPlanet[3] = 7;
                }
            }
            else if ((byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[2], 12) + 1) == 1 || (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[2], 12) + 1) == 7)
            {
                // Inclusive count from Rasi[2] to Rasi[0] equal to 1 or 7: Rasi[0] 8 with Rasi[2]
                // 2 gives (8 − 2) mod 12 + 1 = 7. CheckAy stays false here, so only the degrees at
                // indices 2 and 7 are averaged.
                if (LL[2] == 0) Total = 7;
                else if (LL[2] == 1) Total = 4;
                else if (LL[2] == 2) Total = 1;
                ImpactPlanet = new byte[2];
                ImpactPlanet[0] = 2;
                ImpactPlanet[1] = 7;
            }
            else
            {
                // Fallback branch: both impact entries are 0, so index 0's degree counts twice in
                // the average. D and Constel are added too, because CheckAy is true.
                if (LL[0] == 0) Total = (byte)7;
                else if (LL[0] == 1) Total = (byte)4;
                else if (LL[0] == 2) Total = (byte)1;
                CheckAy = true;
                ImpactPlanet = new byte[2];
                ImpactPlanet[0] = (byte)0;
                ImpactPlanet[1] = (byte)0;
            }
            int I = 0;
            int II = 0, II1 = 0;
            byte I1 = 0, JupRasi = 0;
            bool II2;
            // Correction I: an impact entry of 7 lowers Total by 1, once, if Rasi[7] is 1, 4, 5 or
            // 8. An entry of 5, which only RLord can produce, can raise Total by 1 once. The test
            // first looks for another planet in index 5's sign and then calls EvenChart; either
            // hit ends the loop early with no change.
            for (int i = 0; i < ImpactPlanet.Length; i += 1)
            {
                I1 = 0;
                JupRasi = 0;
                II2 = false;


                // II1 counts entries of 7, so a second 7 never subtracts again; II plays the same
                // role for entries of 5.
                if (ImpactPlanet[i] == 7)
                {
                    II1++;
                    if (II1 <= 1 && (GlobalFunction.ActiveSet.Rasi[7] == 1 || GlobalFunction.ActiveSet.Rasi[7] == 4 || GlobalFunction.ActiveSet.Rasi[7] == 5 || GlobalFunction.ActiveSet.Rasi[7] == 8))
                    {
                        I += (-1);
                    }
                }
                else if (ImpactPlanet[i] == 5)
                {
                    II++;
                    if (II <= 1)
                    {
                        // I1 is the inclusive count from Rasi[5] to Rasi[0]. A count of 1 or 7
                        // checks all planets 1..9 and calls EvenChart with TypeC false. Any other
                        // count checks only planets 1, 3, 7, 8 and 9 and uses TypeC true.
                        I1 = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[5], 12) + 1);
                        if (I1 == 1 || I1 == 7)
                        {


                            JupRasi = GlobalFunction.ActiveSet.Rasi[5];
                            for (byte j7 = 1; j7 < 10; j7 += 1)
                            {
                                if (JupRasi == GlobalFunction.ActiveSet.Rasi[j7] && j7 != 5)
                                {
                                    II2 = true;
                                    break;
                                }
                            }
                            if (II2)
                            {
                                I += 0;
                                // This break leaves the outer loop over ImpactPlanet, not just the
                                // search, so later impact entries are not examined.
                                break;
                            }
                            II2 = EvenChart(GlobalFunction.ActiveSet.Rasi[5], GlobalFunction.ActiveSet.Rasi, false);
                            if (!II2)
                                I += 1;
                            else
                            {
                                I += 0;
                                break;
                            }

                        }
                        else
                        {
                            JupRasi = GlobalFunction.ActiveSet.Rasi[5];
                            for (byte j10 = 1; j10 < 10; j10 += 1)
                            {
                                if (JupRasi == GlobalFunction.ActiveSet.Rasi[j10] && j10 != 5 && (j10 == 1 || j10 == 3 || j10 == 7 || j10 == 8 || j10 == 9))
                                {
                                    II2 = true;
                                    break;
                                }
                            }
                            if (II2)
                            {
                                I += 0;
                                break;
                            }
                            II2 = EvenChart(GlobalFunction.ActiveSet.Rasi[5], GlobalFunction.ActiveSet.Rasi, true);
                            if (!II2)
                                I += 1;
                            else
                            {
                                I += 0;
                                break;
                            }
                        }

                    }

                }
            }
            Total = (byte)(Total + I);
            double Vv = 0;
            // Vv averages the degrees within sign of the impact planets, plus those of D and
            // Constel when CheckAy is set, and then takes 30 minus that average. For example,
            // degrees 10, 20, 5 and 15, with D at 10 and Constel at 25, give (50 + 35) / 6 ≈
            // 14.17, so Vv ≈ 15.83.
            for (int i = 0; i < ImpactPlanet.Length; i += 1)
            {
                Vv = Vv + Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[ImpactPlanet[i]], 30);
            }
            if (CheckAy)
            {
                Vv = Vv + Astronomy.Modulo(D, 30);
                Vv = Vv + Astronomy.Modulo(Constel, 30);


            }
            int CtC = ImpactPlanet.Length;
            if (CheckAy)
                CtC += 2;
            Vv = 30 - Vv / (CtC);
            double S = 0;

            // Total 0..3 uses S 389.6, 4..6 uses 438.3, and 7..9 uses 487, each with its own base.
            // Total 5 with Vv 15.83 gives 438.3 × 15.83 ≈ 6939.8, plus 13149 ≈ 20088.8. Totals 0
            // and 1 match no base and keep S × Vv alone.
            if (Total < 4)
            {
                S = 389.6;
                Aayu = S * Vv;
                if (Total == 2)
                {
                    Aayu = Aayu + 1461;
                    return;
                }
                else if (Total == 3)
                {
                    Aayu = Aayu + 2922;
                    return;
                }
            }
            else if (Total > 3 && Total < 7)
            {
                S = 438.3;
                Aayu = S * Vv;
                if (Total == 4)
                {
                    Aayu = Aayu + 10227;
                    return;
                }
                else if (Total == 5)
                {
                    Aayu = Aayu + 13149;
                    return;
                }
                else if (Total == 6)
                {
                    Aayu = Aayu + 16071;
                    return;
                }
            }
            else if (Total > 6 && Total < 10)
            {
                S = 487;
                Aayu = S * Vv;
                if (Total == 7)
                {
                    Aayu = Aayu + 20454;
                    return;
                }
                else if (Total == 8)
                {
                    Aayu = Aayu + 24837;
                    return;
                }
                else if (Total == 9)
                {
                    Aayu = Aayu + 29220;
                    return;
                }
            }
            else
            {
                // Reached only for Total 10 or more.
                Aayu = 44195.25;
            }

        }

        /// <summary>
        /// Returns true when a checked planet sits in one of a set of signs chosen by LRasiNum's
        /// group, trying up to three passes. The checked planets are indices 1, 3, 7, 8 and 9 of
        /// RasiNum when TypeC is true, otherwise 1..9, so RasiNum needs at least 10 entries. The
        /// sign groups are {1,4,7,10}, {2,5,8,11} and {3,6,9,12}.
        /// </summary>
        private bool EvenChart(byte LRasiNum, byte[] RasiNum, bool TypeC)
        {
            bool Check = false;
            byte[] RA1 = new byte[] { 1, 4, 7, 10 };
            byte[] RA2 = new byte[] { 2, 5, 8, 11 };
            byte[] RA3 = new byte[] { 3, 6, 9, 12 };
            byte[] RAL = new byte[] { 1, 3, 7, 8, 9 };
            bool Check1 = false;
            // Pass 1 runs only when LRasiNum is in the first group. It is true if a checked planet
            // sits in any second-group sign except the one right after LRasiNum (LRasiNum 4
            // excludes 5). Each break ends only the innermost search.
            for (int i = 0; i < RA1.Length; i += 1)
            {
                if (LRasiNum == RA1[i])
                {
                    for (int j = 0; j < RA2.Length; j += 1)
                    {
                        if (RA2[j] - 1 != RA1[i])
                        {
                            if (TypeC)
                            {
                                for (int k = 0; k < RAL.Length; k += 1)
                                {
                                    if (RasiNum[RAL[k]] == RA2[j])
                                    {
                                        Check1 = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (byte k1 = 1; k1 < 10; k1 += 1)
                                {
                                    if (RasiNum[k1] == RA2[j])
                                    {
                                        Check1 = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (Check1)
                Check = true;
            else
                Check = false;
            if (!Check)
            {
                // Pass 2 runs only when pass 1 found nothing and LRasiNum is in the second group.
                // It is true if a checked planet sits in a first-group sign except the one right
                // before LRasiNum (LRasiNum 5 excludes 4).
                for (int i = 0; i < RA2.Length; i += 1)
                {
                    if (LRasiNum == RA2[i])
                    {
                        for (int j = 0; j < RA1.Length; j += 1)
                        {
                            if (RA2[i] - 1 != RA1[j])
                            {
                                if (TypeC)
                                {
                                    for (int k = 0; k < RAL.Length; k += 1)
                                    {
                                        if (RasiNum[RAL[k]] == RA1[j])
                                        {
                                            Check1 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (byte k1 = 1; k1 < 10; k1 += 1)
                                    {
                                        if (RasiNum[k1] == RA1[j])
                                        {
                                            Check1 = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (Check1)
                    Check = true;
                else
                    Check = false;
            }

            if (!Check)
            {
                // Pass 3 runs whenever both earlier passes failed, whatever LRasiNum's group. It
                // is true if a checked planet sits in any third-group sign other than LRasiNum
                // itself.
                for (int j = 0; j < RA3.Length; j += 1)
                {
                    if (LRasiNum != RA3[j])
                    {
                        if (TypeC)
                        {
                            for (int k = 0; k < RAL.Length; k += 1)
                            {
                                if (RasiNum[RAL[k]] == RA3[j])
                                {
                                    Check1 = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (byte k1 = 1; k1 < 10; k1 += 1)
                            {
                                if (RasiNum[k1] == RA3[j])
                                {
                                    Check1 = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (Check1)
                    Check = true;
                else
                    Check = false;
            }
            return Check;
        }

        /// <summary>
        /// Maps sign 1..12 to (sign − 1) mod 3: 1, 4, 7 and 10 give 0; 2, 5, 8 and 11 give 1; 3, 6,
        /// 9 and 12 give 2. Any other number, including 0, gives 5, which then makes PRM return 5
        /// as well.
        /// </summary>
        private int RAS(int RazNum)
        {
            int SPDD = 5;
            switch (RazNum)
            {
                case 1:
                    SPDD = 0;
                    break;
                case 2:
                    SPDD = 1;
                    break;
                case 3:
                    SPDD = 2;
                    break;
                case 4:
                    SPDD = 0;
                    break;
                case 5:
                    SPDD = 1;
                    break;
                case 6:
                    SPDD = 2;
                    break;
                case 7:
                    SPDD = 0;
                    break;
                case 8:
                    SPDD = 1;
                    break;
                case 9:
                    SPDD = 2;
                    break;
                case 10:
                    SPDD = 0;
                    break;
                case 11:
                    SPDD = 1;
                    break;
                case 12:
                    SPDD = 2;
                    break;
            }
            return SPDD;
        }

        /// <summary>
        /// Combines two classes in 0..2. Equal classes return that class, and different ones return
        /// the third class, so (0, 1) gives 2 and (1, 2) gives 0, the same as (−X − Y) mod 3. Any
        /// input outside 0..2 returns 5.
        /// </summary>
        private int PRM(int X, int Y)
        {

            int RR1=5;
            if (X == 0 && Y == 0)
            {
                RR1 = 0;
            }
            else if (X == 1 && Y == 1)
            {
                RR1 = 1;
            }
            else if (X == 2 && Y == 2)
            {
                RR1 = 2;
            }
            else if (X == 0 && Y == 1 || X == 1 && Y == 0)
            {
                RR1 = 2;
            }
            else if (X == 0 && Y == 2 || X == 2 && Y == 0)
            {
                RR1 = 1;
            }
            else if (X == 1 && Y == 2 || X == 2 && Y == 1)
            {
                RR1 = 0;
            }
            return RR1;
         
        }

        /// <summary>
        /// Adds twelve times the birth time in ghatis to the longitude at index 0 or 1 and reports
        /// the result as a 0-based sign and its degree within sign. Index 1 is used when Rasi[0] is
        /// odd and index 0 when it is even, since (Rasi[0] − 1 + 1) mod 2 equals Rasi[0] mod 2. For
        /// example, ghati 10 with a base of 50 gives 170: sign 5, 20 degrees.
        /// </summary>
        private void ADK(ref byte Rashi, ref double degs)
        {
            Astronomy Astro11 = new Astronomy();
            double Da = Astro11.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            byte i;
            byte[] P12R = new byte[13];
            for (i = 0; i <= 12; i += 1)
            {
                P12R[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
            }

            double ADD = Da * 12.0;
            ADD = Astronomy.Modulo(ADD + GlobalFunction.ActiveSet.PlanetDegree[(short)Astronomy.Modulo(P12R[0] + 1, 2)], 360);
            Rashi = ((byte)(Math.Floor(ADD / 30)));
            degs = ((Astronomy.Modulo(ADD, 30)));

        }

        /// <summary>
        /// Same sum as ADK, but the sign is returned 1-based and degs holds the full wrapped
        /// longitude, so the 170 example gives sign 6 and 170.
        /// </summary>
        private void ADK1(ref byte Rashi, ref double degs)
        {
            Astronomy Astro11 = new Astronomy();
            double Da = Astro11.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            byte i;
            byte[] P12R = new byte[13];
            for (i = 0; i <= 12; i += 1)
            {
                P12R[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
            }

            double ADD = Da * 12.0;
            ADD = Astronomy.Modulo(ADD + GlobalFunction.ActiveSet.PlanetDegree[(short)Astronomy.Modulo(P12R[0] + 1, 2)], 360);
            Rashi = (byte)(Math.Floor(ADD / 30) + 1);
            degs = ((ADD));

        }

        /// <summary>
        /// Computes per-body ages for bodies 1..7 from each body's folded distance past a fixed
        /// start degree, scaled by a weight table chosen by NextSet. It then reduces them with
        /// CalcPindayuLoss using Xn 3, so the index-0 loss step also runs. Lagnau is a separate
        /// term from index 0's degree within sign, which CalcLongivitySummary adds to
        /// TotAgeAftLoss. The output arrays have 8 slots, of which 0..6 are filled.
        /// </summary>
        public void CalcPindayu(out double TotalAge, out double TotAgeAftLoss, out double Lagnau, int NextSet, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] NetPlnAge)
        {


            string TempStr = "";
            string[] TempStr2;
            int k = 0;
            int[] AyuDays = new int[7];
            double[] RashiAge = new double[7];
            double[] Totals = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;
            // Only NextSet 3 and 5 load weights; any other value leaves every weight 0, and every
            // result except Lagnau comes out 0. Convert.ToInt32 accepts the spaces after the
            // commas.
            if (NextSet == 3)
            {
                TempStr = "19, 25, 15, 12, 15, 21, 20";
                TempStr2 = TempStr.Split(',');
                k = 0;
                for (k = 0; k < TempStr2.Length; k++)
                {
                    AyuDays[k] = Convert.ToInt32(TempStr2[k]);
                }
            }
            else if (NextSet == 5)
            {
                TempStr = "20, 1, 2, 9, 18, 20, 50";
                TempStr2 = TempStr.Split(',');
                k = 0;
                for (k = 0; k < TempStr2.Length; k++)
                {
                    AyuDays[k] = Convert.ToInt32(TempStr2[k]);
                }
            }

            // Start degrees for bodies 1..7, parsed on each call; the same seven numbers recur as
            // arrays in the other ayu methods.
            TempStr = "10,33,298,165,95,357,200";
            TempStr2 = TempStr.Split(',');
            int[] NKStart = new int[TempStr2.Length];
            for (k = 0; k < TempStr2.Length; k++)
            {
                NKStart[k] = Convert.ToInt32(TempStr2[k]);
            }
            double DD = 0;



            for (k = 0; k < 7; k++)
            {
                // DD is the distance past the start degree, wrapped to 0..360 and then folded into
                // 180..360. For example, longitude 100 with start 10 gives 90, folded to 270, and
                // weight 19 makes the age 19 × 270 / 360 = 14.25.
                DD = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[k + 1] - NKStart[k], 360);
                if (DD < 180)
                {
                    DD = 360.0 - DD;
                }
                Totals[k] = AyuDays[k] * DD / 360;
                PlAgBforCalc[k] = AyuDays[k] * DD / 360;
            }

            for (k = 0; k < Totals.Length; k++)
            {
                TotalAge = TotalAge + Totals[k];
            }
            // CalcPindayuLoss reduces Totals in place and returns the same array, so RashiAge and
            // Totals become one array. PlAgBforCalc keeps the pre-loss values, and TotalAge was
            // summed before the call.
            RashiAge = CalcPindayuLoss(Totals, 3);

            for (k = 0; k < Totals.Length; k++)
            {
                // PlnAgeLoss is the age before minus the age after. TotAgeAftLoss sums the
                // after-loss ages, not the losses.
                PlnAgeLoss[k] = PlAgBforCalc[k] - RashiAge[k];
                NetPlnAge[k] = RashiAge[k];
                TotAgeAftLoss = TotAgeAftLoss + RashiAge[k];
            }
            // Index 0's degree within sign times 60 / 200: 15 degrees gives 4.5.
            Lagnau = GlobalFunction.ActiveSet.PlanetDegree[0] % 30 * 60 / 200;

        }

        /// <summary>
        /// Age for each of indices 0..7 is 0.3 × longitude mod 12, raised by CalcNakshtrayuAddition
        /// and then reduced by CalcPindayuLoss with Xn 4. Both helpers change the array they
        /// receive and return it, so AyuDays, AyuDaysAftAdd and AyuDaysAftLoss are one array.
        /// PlAgBforCal and TempAyuDays keep the snapshots needed to report each step.
        /// </summary>
        public void CalcAnshayu(out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition, out double NetTotalAge, out double[] PlAgBforCal, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge)
        {
            double[] AyuDaysAftLoss = new double[8];
            double[] AyuDaysAftAdd = new double[8];
            double[] AyuDays = new double[8];
            double[] TempAyuDays = new double[8];
            PlAgBforCal = new double[8];
            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftAddition = 0;
            TotAgeAftLoss = 0;
            NetTotalAge = 0;
            int i = 0;
            for (i = 0; i <= 7; i++)
            {
                // Longitude 100 gives 100 × 60 / 200 = 30, and 30 % 12 = 6.
                AyuDays[i] = GlobalFunction.ActiveSet.PlanetDegree[i] * 60 / 200 % 12;
                PlAgBforCal[i] = GlobalFunction.ActiveSet.PlanetDegree[i] * 60 / 200 % 12;
            }
            for (i = 0; i < AyuDays.Length; i++)
            {
                TempAyuDays[i] = AyuDays[i];
                TotalAge = TotalAge + AyuDays[i];
            }
            // Slot 0 is left unchanged by the addition step, which touches only slots 1..7.
            AyuDaysAftAdd = CalcNakshtrayuAddition(AyuDays);
            for (i = 0; i < AyuDaysAftAdd.Length; i++)
            {
                PlnAgeAdd[i] = AyuDaysAftAdd[i] - PlAgBforCal[i];
                TempAyuDays[i] = AyuDaysAftAdd[i];
                // TotAgeAftAddition sums the increments, not the raised ages.
                TotAgeAftAddition = TotAgeAftAddition + PlnAgeAdd[i];
            }
            // With 8 entries, CalcPindayuLoss uses slot j for planet j, and Xn 4 skips its index-0
            // step.
            AyuDaysAftLoss = CalcPindayuLoss(AyuDaysAftAdd, 4);
            for (i = 0; i < AyuDaysAftLoss.Length; i++)
            {
                // TempAyuDays still holds the post-addition values, so each loss is measured from
                // the raised age. TotAgeAftLoss sums the losses, while NetTotalAge sums the final
                // ages.
                PlnAgeLoss[i] = TempAyuDays[i] - AyuDaysAftLoss[i];
                NetPlnAge[i] = AyuDaysAftLoss[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
            }
        }

        /// <summary>
        /// Same steps as CalcPindayu, but every weight is fixed at 17.14 instead of coming from a
        /// NextSet table.
        /// </summary>
        public void CalcJivayu(out double TotalAge, out double TotAgeAftLoss, out double Lagnau, int NextSet, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] NetPlnAge)
        {


            string TempStr = "";
            string[] TempStr2;
            int k = 0;
            double[] AyuDays = new double[7];
            double[] RashiAge = new double[7];
            double[] Totals = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;
            for (k = 0; k < 7; k++)
            {
                // With equal weights, a folded distance of 270 gives 17.14 × 270 / 360 = 12.855.
                AyuDays[k] = 17.14;
            }

            TempStr = "10,33,298,165,95,357,200";
            TempStr2 = TempStr.Split(',');
            int[] NKStart = new int[TempStr2.Length];
            for (k = 0; k < TempStr2.Length; k++)
            {
                NKStart[k] = Convert.ToInt32(TempStr2[k]);
            }
            double DD = 0;



            for (k = 0; k < 7; k++)
            {
                DD = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[k + 1] - NKStart[k], 360);
                if (DD < 180)
                {
                    DD = 360.0 - DD;
                }
                Totals[k] = AyuDays[k] * DD / 360;
                PlAgBforCalc[k] = AyuDays[k] * DD / 360;
            }

            for (k = 0; k < Totals.Length; k++)
            {
                TotalAge = TotalAge + Totals[k];
            }


            RashiAge = CalcPindayuLoss(Totals, 3);

            for (k = 0; k < Totals.Length; k++)
            {
                PlnAgeLoss[k] = PlAgBforCalc[k] - RashiAge[k];
                NetPlnAge[k] = RashiAge[k];
                TotAgeAftLoss = TotAgeAftLoss + RashiAge[k];
            }

            Lagnau = GlobalFunction.ActiveSet.PlanetDegree[0] % 30 * 60 / 200;

        }

        /// <summary>
        /// Charan 1..4 of index 2's longitude, by the same floor(longitude × 0.3) mod 4 + 1 rule as
        /// CallPlanetDegreeSayanCalc, plus index 2's nakshatra made 0-based.
        /// </summary>
        public void CalcGandmool(out byte pCharan, out byte pNakshatra)
        {
            pCharan = (byte)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10), 4) + 1);
            pNakshatra=(byte)(GlobalFunction.ActiveSet.Nakshatra[2]-1);

        }

        /// <summary>
        /// Collects 25 figures into pSummaryArray, one per slot: a weekday index, the 0-based sign
        /// of index 2, several sums over sign tables, the Jaimini class and figure, and the results
        /// of every ayu method here, one slot averaging three of them. The figures read PPOS, SHAD,
        /// SHODYAPINDA and the chart from ActiveSet. Any exception a called method does not catch
        /// reaches the caller.
        /// </summary>
        public void CalcLongivitySummary(out double[] pSummaryArray)
        {
            int i, j;
            TmType DateV;
            Astronomy Astro18 = new Astronomy();

            double nDay = Astro18.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            
            // Weekday index for the birth day count, with the same zone and TCor correction as
            // CallMandi.
            int BirthDayNum = (int)Astronomy.Modulo(nDay + GlobalFunction.ActiveSet.dZone / 360 - GlobalFunction.ActiveSet.TCor / 24 - 1, 7);
            double SRiseT = Astro18.SunRise(nDay);
            DateV = new TmType();
            DateV.TimeStrFull(SRiseT);
            // Compares the clock time of birth with sunrise field by field. A birth at 05:10:20
            // before a 05:42:00 sunrise steps the weekday index back one.
            if (GlobalFunction.ActiveSet.TOB.Hour < DateV.Hour || (GlobalFunction.ActiveSet.TOB.Hour == DateV.Hour &&
                GlobalFunction.ActiveSet.TOB.Minute < DateV.Minute) ||
                (GlobalFunction.ActiveSet.TOB.Hour == DateV.Hour && GlobalFunction.ActiveSet.TOB.Minute == DateV.Minute
                && GlobalFunction.ActiveSet.TOB.Second < DateV.Second))
            {
                BirthDayNum = (int)Astronomy.Modulo(BirthDayNum - 1, 7);
            }

            // pSummaryArray has 25 slots, each written at most once below. Slot 5 stays 0 when the
            // Jaimini class is 5.
            pSummaryArray = new double[(12 + 13)];

            pSummaryArray[0] = BirthDayNum;
            pSummaryArray[1] = GlobalFunction.ActiveSet.Rasi[(2)] - 1;

            ////Day's Ayu

            int[] PP = new int[(9)];
            int[] QQ = new int[(12)];
            // Weights indexed by sign − 1. Slot 2 sums the weight for the sign of each of bodies
            // 1..9, so nine bodies all in sign 1 give 90.
            string TempStr = "10, 06, 20, 05, 08, 02, 20, 06, 10, 14, 03, 04";
            string[] TempStr2 = TempStr.Split(',');
            for (i = 0; i < TempStr2.Length; i++)
            {
                QQ[i] = Convert.ToInt32(TempStr2[i]);
            }

            for (i = 1; i <= 9; i++)
            {
                PP[i - 1] = QQ[GlobalFunction.ActiveSet.Rasi[i] - 1];

            }


            int CalcDayAge = 0;
            for (i = 0; i < 9; i++)
            {
                CalcDayAge = CalcDayAge + PP[i];
            }
            pSummaryArray[2] = (CalcDayAge);


            int[] Fourrasis = new int[4];

            int[] Fourrasis1 = new int[4];

            int CalcDayAge4 = 0;
            TempStr = "1, 4, 7, 10";
            TempStr2 = TempStr.Split(',');
            for (i = 0; i < TempStr2.Length; i++)
            {
                Fourrasis1[i] = Convert.ToInt32(TempStr2[i]);

            }

            for (i = 0; i < 4; i++)
            {
                // Signs 1, 4, 7 and 10 counted inclusively from Rasi[0], with 0 turned into 12, so
                // Rasi[0] 2 gives 2, 5, 8 and 11. Slot 3 is three times their sum minus each such
                // sign held by index 3, 7 or 8; with index 3 in sign 5, 3 × 26 − 5 = 73. A sign is
                // subtracted once however many of the three occupy it.
                Fourrasis[i] = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[(0)] + Fourrasis1[i] - 1, 12);
                if (Fourrasis[i] == 0)
                    Fourrasis[i] = 12;

            }

            for (i = 0; i < 4; i++)
            {
                CalcDayAge4 += Fourrasis[i];
            }
            CalcDayAge4 = CalcDayAge4 * 3;
            for (i = 0; i < 4; i++)
            {
                if (GlobalFunction.ActiveSet.Rasi[(3)] == Fourrasis[i] || GlobalFunction.ActiveSet.Rasi[(7)] == Fourrasis[i] ||
                    GlobalFunction.ActiveSet.Rasi[(8)] == Fourrasis[i])
                {
                    CalcDayAge4 = CalcDayAge4 - Fourrasis[i];
                }
            }
            pSummaryArray[3] = (CalcDayAge4);

            ////Nakshatra

            TempStr = "3,6,8,10,15,17,18,19,21,27";

            int[] SameNak = new int[TempStr.Split(',').Length];
            TempStr2 = TempStr.Split(',');
            for (i = 0; i < TempStr2.Length; i++)
            {
                SameNak[i] = Convert.ToInt32(TempStr2[i]);
            }


            // Counts nakshatras inclusively from index 1's to index 2's, wrapping 27 to 1: 5 to 9
            // gives i = 5, and equal values give 1. The loop ends only when Nak1 reaches Nak2.
            int Nak1 = (int)(GlobalFunction.ActiveSet.Nakshatra[1]);
            int Nak2 = (int)(GlobalFunction.ActiveSet.Nakshatra[2]);
            i = 1;
            while (Nak1 != Nak2)
            {
                Nak1++;
                i = i + 1;
                if (Nak1 > 27)
                {
                    Nak1 = Nak1 - 27;
                }
            }

            // Slot 4 is the position of the first threshold not below i. For example, i = 5 stops
            // at 6 (position 1), i = 3 gives 0, and i = 27 gives 9.
            for (j = 0; j < SameNak.Length; j++)
            {
                if (i <= SameNak[(j)])
                    break;
            }

            pSummaryArray[4] = (j);
            TempStr = "1, 2, 5, 7";
            string[] planetNums = TempStr.Split(',');
            double x11 = 0;
            for (i = 0; i < planetNums.Length; i++)
            {
                // Sums the longitudes at indices 1, 2, 5 and 7 and wraps the total with %. It is
                // then measured from index 7's longitude and scaled to 0..29.46. For example, x11
                // 100 with index 7 at 40 gives 60 × 29.46 / 360 = 4.91, and x13 = 34.37 and x14 =
                // 63.83 follow one and two steps of 29.46 later.
                x11 = x11 + GlobalFunction.ActiveSet.PlanetDegree[(Convert.ToInt32(planetNums[i]))];
            }

            x11 = (x11 % 360);

            double x12 = Astronomy.Modulo(x11 - GlobalFunction.ActiveSet.PlanetDegree[(7)], 360) * 29.46 / 360;
            double x13 = x12 + 29.46;
            double x14 = x12 + 58.92;

            int[] Ch, Raa1;
            int Raa3;
            // CalcJaimini's out order is RasiNature, LrSign, Longevity, so Raa3 receives the
            // class. Class 0 takes x14, 1 takes x12, and 2 takes x13.
            CalcJaimini(out Ch, out Raa1, out Raa3);
            if (Raa3 == 0)
            {
                pSummaryArray[5] = (x14);

            }
            else if (Raa3 == 1)
            {
                pSummaryArray[5] = (x12);

            }
            else if (Raa3 == 2)
            {
                pSummaryArray[5] = (x13);
            }
            // x12 is reused to receive CalcJaimini_New's result for slot 6.
            CalcJaimini_New(out x12);
            pSummaryArray[6] = x12;


            double[] Result = new double[8 + 1];
            double TotAgeBforCalc = 0, TotAgeAftLoss = 0, Lagnau = 0;

            // Slot 7 is the table-3 Pindayu total after loss, plus Lagnau; the discards drop the
            // per-planet loss and net arrays.
            CalcPindayu(out TotAgeBforCalc, out TotAgeAftLoss, out Lagnau, 3, out Result, out _, out _);

            pSummaryArray[7] = (TotAgeAftLoss + Lagnau);

            Result = new double[8 + 1];
            double TotAgeAftAddition = 0;
            double NetTotalAge = 0;

            // Slot 8 takes the Anshayu net total. Slot 9 below repeats slot 7's steps with table
            // 5.
            CalcAnshayu(out TotAgeBforCalc, out TotAgeAftLoss, out TotAgeAftAddition, out NetTotalAge, out Result, out _, out _, out _);

            pSummaryArray[8] = (NetTotalAge);


            CalcPindayu(out TotAgeBforCalc, out TotAgeAftLoss, out Lagnau, 5, out Result, out _, out _);

            pSummaryArray[9] = (TotAgeAftLoss + Lagnau);

            int[] PP1 = new int[(6)];
            int[] QQ1 = new int[(6)];
            float CalcDayAge4a = 0;
            TempStr = "1, 4, 5, 7, 9, 10";
            TempStr2 = TempStr.Split(',');
            for (i = 0; i < TempStr2.Length; i++)
            {
                QQ1[i] = Convert.ToInt32(TempStr2[i]);
            }

            // Signs 1, 4, 5, 7, 9 and 10 counted inclusively from Rasi[0], with 0 turned into 12,
            // are summed. Each of bodies 1..9 in one of them adds that sign's number again, and
            // the total is scaled by 1.2. For example, Rasi[0] 1 gives 36, a body in sign 4 adds
            // 4, and 40 × 1.2 = 48.
            for (i = 0; i < 6; i++)
            {
                PP1[i] = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + QQ1[i] - 1, 12);
                if (PP1[i] == 0)
                    PP1[i] = 12;
                CalcDayAge4a += PP1[i];
            }

            for (i = 1; i <= 9; i++)
            {

                for (j = 0; j < 6; j++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[i] == PP1[j])
                    {
                        CalcDayAge4a += PP1[j];
                    }
                }

            }
            CalcDayAge4a = CalcDayAge4a * 1.2f;


            pSummaryArray[10] = (CalcDayAge4a);


            // Slot 11 uses what index 2's longitude × 3 / 40 still lacks to reach the next whole
            // number. Longitude 10 gives 0.75, lacking 0.25; then × 60 = 15, × 4/3 = 20, and + 40
            // = 60. Slot 12 below doubles the same 15 to get 30. A value that is already whole
            // lacks 0.
            double DD = GlobalFunction.ActiveSet.PlanetDegree[(2)] * 3.0 / 40;
            double SD = ((Math.Ceiling(DD) - DD) * 800 * 3.0 / 40) * 4.0 / 3.0;
            SD = SD + 40;
            pSummaryArray[11] = (SD);

            DD = GlobalFunction.ActiveSet.PlanetDegree[(2)] * 3.0 / 40;
            SD = ((Math.Ceiling(DD) - DD) * 800 * 3.0 / 40) * 2;

            pSummaryArray[12] = (SD);

            // Slots 13 and 14 take NetTotalAge, the fourth out parameter of CalcNavamsayu and of
            // PrakramanugatAyu.
            CalcNavamsayu(out Result, out _, out _, out NetTotalAge, out _, out _);

            pSummaryArray[13] = NetTotalAge;

            NetTotalAge = 0;
            PrakramanugatAyu(out Result, out _, out _, out NetTotalAge, out _, out _);

            pSummaryArray[14] = NetTotalAge;


            PP = new int[(7)];
            j = 0;
            for (i = 1; i <= 7; i++)
            {
                // Slot 15 sums, over bodies 1..7, floor(longitude × 9 / 30) mod 12 + 1. For
                // example, longitude 100 gives 30, 30 mod 12 = 6, so the body contributes 7.
                PP[i - 1] = (int)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 9.0 / 30), 12) + 1);
                j = j + PP[i - 1];

            }
            pSummaryArray[15] = j;

            Mandalayu(out Result, out _, out _, out NetTotalAge, out _, out _);

            pSummaryArray[16] = NetTotalAge;


            CalcJivayu(out TotAgeBforCalc, out TotAgeAftLoss, out Lagnau, 5, out Result, out _, out _);

            // Slot 17 is the Jivayu total after loss, plus Lagnau.
            double DD1 = TotAgeAftLoss + Lagnau;
            pSummaryArray[17] = DD1;


            // Slot 18 is the mean of three figures recomputed here: Pindayu table 3 plus Lagnau,
            // the Anshayu net total, and Pindayu table 5 plus Lagnau. With ActiveSet unchanged,
            // this equals (slot 7 + slot 8 + slot 9) / 3.
            Result = new double[8 + 1];
            CalcPindayu(out TotAgeBforCalc, out TotAgeAftLoss, out Lagnau, 3, out Result, out _, out _);

            DD1 = TotAgeAftLoss + Lagnau;

            Result = new double[8 + 1];
            TotAgeAftAddition = 0;
            NetTotalAge = 0;

            CalcAnshayu(out TotAgeBforCalc, out TotAgeAftLoss, out TotAgeAftAddition, out NetTotalAge, out Result, out _, out _, out _);

            DD1 = DD1 + NetTotalAge;

            Result = new double[8 + 1];
            CalcPindayu(out TotAgeBforCalc, out TotAgeAftLoss, out Lagnau, 5, out Result, out _, out _);
            DD1 = DD1 + TotAgeAftLoss + Lagnau;

            DD1 = DD1 / 3.0;
            pSummaryArray[18] = DD1;


            double RashmiAyu1 = 0, NetTotalAge1;

            // RashmiAyu's fifth out parameter is NetTotalAge, so slot 19 gets the after-loss
            // total. The sixth, TotalAge, lands in RashmiAyu1 and is not stored.
            RashmiAyu(out Result, out _, out _, out _, out NetTotalAge1, out RashmiAyu1, out _, out _);

            pSummaryArray[19] = NetTotalAge1;


            RashmiAyu1 = 0;

            // Nakshatrayu has the same parameter order, so slot 20 gets its after-loss total.
            Nakshatrayu(out Result, out _, out _, out _, out NetTotalAge1, out RashmiAyu1, out _, out _);

            pSummaryArray[20] = NetTotalAge1;


            // Bhinnayu's second out parameter is its summed age.
            Bhinnayu(out _, out NetTotalAge1);

            pSummaryArray[21] = NetTotalAge1;


            PP = new int[(8)];
            int D;
            j = 0;
            double AA = 0;
            NetTotalAge = 0;
            for (i = 0; i < 8; i++)
            {
                // Sign number seven after the sign of each of indices 0..7, with 0 turned into 12:
                // sign 5 gives 12 and sign 6 gives 1. That number selects the entry in row 8 of
                // PPOS[i], read with index 1..12.
                j = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[i] + 7, 12);
                if (j == 0)
                    j = 12;


                PP[i] = (byte)(GlobalFunction.ActiveSet.PPOS[i][8][j]);
                // Each entry is scaled by 2.153 and reduced by 1/61 of itself, that is × 60/61.
                // For example, 4 gives 8.612, then about 8.47.
                AA = PP[i] * 2.153;
                AA = AA - (AA / 61.0);
                NetTotalAge = NetTotalAge + AA;

            }


            pSummaryArray[22] = NetTotalAge;

            SD = 0;
            double[][] SP = new double[8][];
            double[][] SP3 = new double[8][];
            double[][] SP1 = new double[8][];
            double[][] SP2 = new double[8][];
            double[] SP4 = new double[8];
            // Each row-8 value c in PPOS selects SurpisingNum[c] and SurpisingNum1[8 − c], so c
            // must lie in 0..8 for both lookups; c = 5 adds 720 + 0.75. Slot 23 is half the sum
            // over eight bodies and twelve signs.
            double[] SurpisingNum = { 0, 1.5, 0.5, 0.5, 7.5, 720, 1440, 2160, 2880 };
            double[] SurpisingNum1 = { 0, 0.25, 0.5, 0.75, 7.5, 1.25, 1.5, 1.75, 2 };
            for (i = 0; i < 8; i++)
            {
                SP[i] = new double[12];
                SP3[i] = new double[12];
                SP1[i] = new double[12];
                SP2[i] = new double[12];
                for (j = 0; j < 12; j++)
                {
                    SP1[i][j] = (byte)GlobalFunction.ActiveSet.PPOS[i][8][j + 1];
                    SP2[i][j] = 8 - (byte)GlobalFunction.ActiveSet.PPOS[i][8][j + 1];
                    SP[i][j] = SurpisingNum[(int)SP1[i][j]];
                    SP3[i][j] = SurpisingNum1[(int)SP2[i][j]];
                    SP4[i] += SP[i][j] + SP3[i][j];
                }
                SD += SP4[i];
            }
            SD = SD / 2;
            pSummaryArray[23] = SD;

            j = 0;
            j = 0;
            D = 0;
            // PP is the 8-entry array from slot 22, reused for slots 0..6. Here bodies 1..7 read
            // PPOS[i], whereas slot 22 used 0..7. Slot 24 is the sum × 15 / 7, so a sum of 28
            // gives 60.
            for (i = 1; i <= 7; i++)
            {
                PP[i - 1] = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[i] + 7, 12);
                if (PP[i - 1] == 0)
                    PP[i - 1] = 12;
                D = D + (byte)GlobalFunction.ActiveSet.PPOS[i][8][PP[i - 1]];

            }
            SD = (double)D * 15.0 / 7;
            pSummaryArray[24] = SD;
        }

        /// <summary>
        /// Age per body 1..7 is SHODYAPINDA / 30, reduced once by 12 when above 12. It is doubled
        /// in the body's PRange sign, halved in its NPRange sign or when combust, and doubled again
        /// for body 3 when its Retro is 1. For example, SHODYAPINDA 420 gives 14, then 2; body 3
        /// with Retro 1 in its PRange sign gets × 4.
        /// </summary>
        public void Bhinnayu(out double[] AyuDays, out double TotalAge)
        {
            int i = 0;
            Astronomy Astro14 = new Astronomy();
            // CalcAshtakVarga runs first when AshtakVargaCalcFlag is false, before SHODYAPINDA is
            // read.
            if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag)
                Astro14.CalcAshtakVarga();
            AyuDays = new double[7];
            string[] PRange = new string[] { "1", "2", "10", "6", "4", "12", "7" };
            string[] NPRange = new string[] { "7", "8", "4", "12", "10", "6", "1" };
            TotalAge = 0;
            for (i = 0; i < 7; i += 1)
            {
                AyuDays[i] = (GlobalFunction.ActiveSet.SHODYAPINDA[i + 1] / 30.0);
                if (AyuDays[i] > 12)
                {
                    AyuDays[i] = AyuDays[i] - 12;
                }
                // The sign tables are strings parsed on each pass. PRange is tested first, so a
                // combust body in its PRange sign is doubled, not halved.
                if (GlobalFunction.ActiveSet.Rasi[i + 1] == Convert.ToInt32(PRange[i]))
                {
                    AyuDays[i] = AyuDays[i] * 2;
                }
                else if (GlobalFunction.ActiveSet.Rasi[i + 1] == Convert.ToInt32(NPRange[i]) || GlobalFunction.ActiveSet.Combust[i + 1] == 1)
                {
                    AyuDays[i] = AyuDays[i] / 2;
                }
                if (i + 1 == 3 && GlobalFunction.ActiveSet.Retro[i + 1] == 1)
                {
                    AyuDays[i] = AyuDays[i] * 2;
                }
                TotalAge = TotalAge + AyuDays[i];
            }

        }

        /// <summary>
        /// Per-body age for bodies 1..7 is the folded distance past each start degree times an
        /// NKRange weight, then reduced by CalcPindayuLoss with Xn 3. TotAgeAftAddition stays 0 and
        /// PlnAgeAdd stays all zeros. TotAgeAftLoss sums the losses, while NetTotalAge sums the
        /// final ages.
        /// </summary>
        public void CalcNakshatrayu(out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition, out double NetTotalAge, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge)
        {
            int i;

            double[] TotalBefore = new double[7];

            double[] TotalAfter = new double[7];
            double[] TotalBeforeLoss = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];
            NetPlnAge = new double[8];

            TotalAge = 0;
            TotAgeAftLoss = 0;
            TotAgeAftAddition = 0;
            NetTotalAge = 0;
            int[] NKRange = new int[] { 6, 10, 7, 17, 16, 20, 19 };
            int[] NKStart = new int[] { 10, 33, 298, 165, 95, 357, 200 };
            double DD;
            for (i = 0; i < 7; i++)
            {
                DD = (Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i + 1] - NKStart[i], 360));
                if (DD < 180)
                {
                    DD = 360.0 - DD;
                }
                // Weight 6 with a folded distance of 270 gives 4.5.
                TotalBefore[i] = NKRange[i] * DD / 360;

                TotalAge = TotalAge + TotalBefore[i];

                PlAgBforCalc[i] = NKRange[i] * DD / 360;
                TotalBeforeLoss[i] = TotalBefore[i];
            }

            // The loss step changes TotalBefore in place; TotalBeforeLoss is the copy kept to
            // measure each loss.
            TotalAfter = CalcPindayuLoss(TotalBefore, 3);
            for (i = 0; i < TotalBefore.Length; i++)
            {
                PlnAgeLoss[i] = TotalBeforeLoss[i] - TotalAfter[i];
                NetPlnAge[i] = TotalAfter[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];

                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
            }

        }

        /// <summary>
        /// Reorders CalcNakshatrayu's outputs: the arrays first (pre-loss ages, loss, addition,
        /// net), then NetTotalAge, TotalAge, TotAgeAftLoss and TotAgeAftAddition.
        /// </summary>
        public void Nakshatrayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition)
        {
            CalcNakshatrayu(out TotalAge, out TotAgeAftLoss, out TotAgeAftAddition, out NetTotalAge, out double[] AyuDays, out double[] PPlnAgeLoss, out double[] PPlnAgeAdd, out double[] PNetPlnAge);

            AyuDays1 = AyuDays;
            PlnAgeAdd = PPlnAgeAdd;
            PlnAgeLoss = PPlnAgeLoss;
            NetPlnAge = PNetPlnAge;
        }

        /// <summary>
        /// Same steps as CalcNakshatrayu with AyuPrk weights, in Nakshatrayu's parameter order.
        /// AyuDays1 has 8 slots, of which 0..6 hold the pre-loss ages; it stays a snapshot because
        /// the loss step changes AyuDays in place.
        /// </summary>
        public void RashmiAyu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition)
        {
            int i = 0;
            double PP1 = 0;
            double[] AyuDays = new double[7];

            double[] PNETPLNAGE = new double[7];
            AyuDays1 = new double[8];

            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];

            NetPlnAge = new double[8];

            TotalAge = 0;
            TotAgeAftLoss = 0;
            TotAgeAftAddition = 0;
            NetTotalAge = 0;
            int[] AyuPrk = new int[] { 16, 20, 1, 9, 8, 9, 25 };
            int[] NKStart = new int[] { 10, 33, 298, 165, 95, 357, 200 };
            for (i = 0; i < 7; i++)
            {
                PP1 = (Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i + 1] - NKStart[i], 360));
                if (PP1 < 180)
                {
                    PP1 = 360.0 - PP1;
                }
                AyuDays[i] = AyuPrk[i] * PP1 / 360;
                AyuDays1[i] = AyuDays[i];
            }
            for (i = 0; i < AyuDays.Length; i++)
            {
                TotalAge = TotalAge + AyuDays[i];
            }
            PNETPLNAGE = CalcPindayuLoss(AyuDays, 3);
            for (i = 0; i < AyuDays.Length; i++)
            {
                PlnAgeLoss[i] = AyuDays1[i] - PNETPLNAGE[i];
                NetPlnAge[i] = PNETPLNAGE[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
            }

        }

        /// <summary>
        /// Age per body 1..7 is SHODYAPINDA × 7 / 27, wrapped to 0..27, then reduced by
        /// CalcMandalayuLoss. AyuDays1 keeps the pre-loss values because the loss step changes
        /// AyuDays itself. NetPlnAge is pre-loss minus loss, that is the after-loss value.
        /// </summary>
        public void Mandalayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            Astronomy Astro15 = new Astronomy();
            if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag)
                Astro15.CalcAshtakVarga();
            int i = 0;
            double[] AyuDays = new double[7];

            AyuDays1 = new double[7];
            PlnAgeLoss = new double[7];

            NetPlnAge = new double[7];
            NetTotalAge = 0;
            TotalAge = 0;
            TotAgeAftLoss = 0;

            for (i = 0; i < 7; i++)
            {

                // SHODYAPINDA 135 gives 135 × 7 / 27 = 35, wrapped to 8.
                AyuDays[i] = (Astronomy.Modulo((GlobalFunction.ActiveSet.SHODYAPINDA[i + 1] * 7) / 27.0, 27));
                AyuDays1[i] = AyuDays[i];
                TotalAge = TotalAge + AyuDays1[i];
            }

            double[] PNETPLNAGE = CalcMandalayuLoss(AyuDays);
            for (i = 0; i < PNETPLNAGE.Length; i++)
            {

                PlnAgeLoss[i] = AyuDays1[i] - (PNETPLNAGE[i]);
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
                NetPlnAge[i] = AyuDays1[i] - PlnAgeLoss[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];

            }
        }

        /// <summary>
        /// Age per body 1..7 comes from its distance DD past a start degree. DD1 is the distance
        /// from the nearer of 0 and 180 (0..90), DD2 = 90 − DD1, and the base is DD2 × weight × 4.
        /// For DD in 90..270 the result is base + weight × 180; otherwise it is weight × 720 −
        /// base. CalcPindayuLoss with Xn 4 then applies.
        /// </summary>
        public void PrakramanugatAyu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            AyuDays1 = new double[7];
            PlnAgeLoss = new double[7];
            NetPlnAge = new double[7];

            int i = 0;
            string[] PR = new string[] { "5", "21", "7", "9", "10", "16", "4" };
            int[] PRM = new int[7];
            for (i = 0; i < PR.Length; i++)
            {
                PRM[i] = Convert.ToInt32(PR[i]);
            }
            string[] KR1 = new string[] { "10", "33", "298", "165", "95", "357", "200" };
            int[] KRM = new int[7];
            for (i = 0; i < KR1.Length; i++)
            {
                KRM[i] = Convert.ToInt32(KR1[i]);
            }
            double DD = 0, DD1 = 0, DD2 = 0;
            double[] AyuDays = new double[7];


            TotalAge = 0;
            for (i = 0; i < 7; i++)
            {
                DD = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i + 1] - KRM[i], 360);

                // 360 / 4 and 360 / 2 are int divisions giving exactly 90 and 180. With weight 5,
                // DD 30 gives DD1 30, DD2 60 and base 1200, and being outside 90..270 the result
                // is 3600 − 1200 = 2400. DD 120 gives DD1 60, DD2 30 and base 600, plus 900 =
                // 1500.
                if (DD <= (360) / 4)
                {
                    DD1 = DD;
                }
                else if (DD > (360) / 4 && DD <= (360) / 2)
                {
                    DD1 = (Astronomy.Modulo((360) / 2 - DD, 360));
                }
                else if (DD > (360) / 2 && DD <= ((360) / 2 + (360) / 4))
                {
                    DD1 = (Astronomy.Modulo(DD - (360) / 2, 360));
                }
                else if (DD > (360) / 2 + (360) / 4)
                {
                    DD1 = (Astronomy.Modulo((360) - DD, 360));
                }

                DD2 = (Astronomy.Modulo(90 - DD1, 360));
                AyuDays[i] = DD2 * PRM[i] * 4;

                if (DD > (360) / 4 && DD <= ((360) / 2 + (360) / 4))
                {
                    AyuDays[i] = AyuDays[i] + (PRM[i] * (360) / 2);
                }
                else
                {
                    AyuDays[i] = PRM[i] * 2 * (360) - AyuDays[i];
                }
                AyuDays1[i] = AyuDays[i];
                TotalAge = TotalAge + AyuDays1[i];
            }
            double[] PNetPlnAge = new double[7];
            // With 7 entries the loss step keeps planet i in slot i − 1; AyuDays1 keeps the
            // pre-loss values for the loss report.
            PNetPlnAge = CalcPindayuLoss(AyuDays, 4);
            TotAgeAftLoss = 0;
            NetTotalAge = 0;
            for (i = 0; i < PNetPlnAge.Length; i++)
            {
                PlnAgeLoss[i] = AyuDays1[i] - PNetPlnAge[i];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
                NetPlnAge[i] = AyuDays1[i] - PlnAgeLoss[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];
            }

        }

        /// <summary>
        /// Same as PrakramanugatAyu, except that outside 90..270 the base is subtracted from weight
        /// × 1080 instead of 720. With weight 5 and DD 30, that gives 5400 − 1200 = 4200.
        /// </summary>
        public void CalcNavamsayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            int i = 0;
            AyuDays1 = new double[7];

            PlnAgeLoss = new double[7];

            NetPlnAge = new double[7];
            TotalAge = 0;

            string[] PR = new string[] { "5", "21", "7", "9", "10", "16", "4" };
            int[] PRM = new int[7];
            for (i = 0; i < PR.Length; i++)
            {
                PRM[i] = Convert.ToInt32(PR[i]);
            }
            string[] KR1 = new string[] { "10", "33", "298", "165", "95", "357", "200" };
            int[] KRM = new int[7];
            for (i = 0; i < KR1.Length; i++)
            {
                KRM[i] = Convert.ToInt32(KR1[i]);
            }
            double DD = 0, DD1 = 0, DD2 = 0;
            double[] AyuDays = new double[7];


            for (i = 0; i < 7; i++)
            {
                DD = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i + 1] - KRM[i], 360);

                if (DD <= (360) / 4)
                {
                    DD1 = DD;
                }
                else if (DD > (360) / 4 && DD <= (360) / 2)
                {
                    DD1 = (Astronomy.Modulo((360) / 2 - DD, 360));
                }
                else if (DD > (360) / 2 && DD <= ((360) / 2 + (360) / 4))
                {
                    DD1 = (Astronomy.Modulo(DD - (360) / 2, 360));
                }
                else if (DD > (360) / 2 + (360) / 4)
                {
                    DD1 = (Astronomy.Modulo((360) - DD, 360));
                }

                DD2 = (Astronomy.Modulo(90 - DD1, 360));
                AyuDays[i] = DD2 * PRM[i] * 4;

                if (DD > (360) / 4 && DD <= ((360) / 2 + (360) / 4))
                {
                    AyuDays[i] = AyuDays[i] + (PRM[i] * (360) / 2);
                }
                else
                {
                    // The only difference from PrakramanugatAyu is the factor 3 here in place of
                    // 2.
                    AyuDays[i] = PRM[i] * 3 * (360) - AyuDays[i];
                }
                AyuDays1[i] = AyuDays[i];
                TotalAge = TotalAge + AyuDays1[i];
            }

            double[] PNETPLNAGE = new double[7];
            PNETPLNAGE = CalcPindayuLoss(AyuDays, 4);
            TotAgeAftLoss = 0;
            NetTotalAge = 0;
            for (i = 0; i < PNETPLNAGE.Length; i++)
            {
                PlnAgeLoss[i] = AyuDays1[i] - PNETPLNAGE[i];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[i];
                NetPlnAge[i] = AyuDays1[i] - PlnAgeLoss[i];
                NetTotalAge = NetTotalAge + NetPlnAge[i];
            }

        }

        // Xn == 4 skips the ascendant loss
        private double[] CalcPindayuLoss(double[] AyuDays, int Xn)
        {
            // Applies up to four reductions to AyuDays in place and returns the same array. First,
            // a house loss for the strongest planet in each of the seventh to twelfth signs from
            // Rasi[0]. Then halving for combust planets other than 6 and 7, and a one-third cut
            // for planets with Retro not 1 whose sign lord is in a listed set. Last, unless Xn is
            // 4, a loss on the planet nearest index 0's degree in the same sign. Callers wanting
            // pre-loss values must copy them first.
            int j;
            int k = 0;
            int[] Rasi = new int[13];
            int[] Rasi3 = new int[13];
            bool Check = false;

            double Total = 0;
            double TEMPP = 0;
            string TempStr = "";
            // k maps planet numbers to slots. With 7 entries, planet j is in slot j − 1 and index
            // 0 is left out. With 8 entries, slot j is used and index 0 joins the scans. Any other
            // length leaves k at 0.
            if (AyuDays.Length == 7)
            {
                k = 1;
            }
            else if (AyuDays.Length == 8)
            {
                k = 0;
            }
            TempStr = "";

            for (j = 7; j <= (12); j++)
            {
                // Sign j − 1 places after Rasi[0], with 0 turned into 12: Rasi[0] 5 gives 11 for j
                // 7 and 4 for j 12.
                Rasi3[j] = (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + j - 1, 12));
                if (Rasi3[j] == 0)
                    Rasi3[j] = 12;
                for (int j7 = k; j7 <= 7; j7++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[j7] == Rasi3[j])
                    {
                        if (TempStr == "")
                            TempStr = Convert.ToString(j7);
                        else
                            TempStr = TempStr + ',' + Convert.ToString(j7);
                    }
                }
                if (TempStr != "")
                {
                    string[] TempStr1 = TempStr.Split(',');
                    int[] Rasi1 = new int[TempStr1.Length];
                    for (int j7 = 0; j7 < TempStr1.Length; j7++)
                    {
                        Rasi1[j7] = Convert.ToInt32(TempStr1[j7]);
                    }
                    // Among several planets in the sign, the one with the largest SHAD[19] value
                    // takes the loss; on a tie the earlier one stays. Only that one planet is
                    // reduced for this sign.
                    if (Rasi1.Length > 1)
                    {
                        TEMPP = GlobalFunction.ActiveSet.SHAD[19][Rasi1[0]];
                        for (int j7 = 1; j7 < Rasi1.Length; j7++)
                        {
                            if (GlobalFunction.ActiveSet.SHAD[19][Rasi1[j7]] > TEMPP)
                            {
                                TEMPP = GlobalFunction.ActiveSet.SHAD[19][Rasi1[j7]];
                                Rasi1[0] = Rasi1[j7];
                            }
                        }
                    }
                    // Planets 2, 4, 5 and 6 lose 1/12, 1/10, 1/8, 1/6, 1/4 or 1/2 for the seventh
                    // through twelfth sign. Planets 1, 3 and 7 lose 1/6, 1/5, 1/4, 1/3, 1/2 or
                    // everything. For example, 12 for planet 2 in the ninth sign becomes 10.5.
                    // Index 0 is in neither list and is never reduced here.
                    if (Rasi1[0] == 2 || Rasi1[0] == 4 || Rasi1[0] == 5 || Rasi1[0] == 6)
                    {
                        switch (j)
                        {
                            case 7:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 12);
                                break;
                            case 8:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 10);
                                break;
                            case 9:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 8);
                                break;
                            case 10:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 6);
                                break;
                            case 11:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 4);
                                break;
                            case 12:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 2);
                                break;
                        }
                    }
                    else if (Rasi1[0] == 1 || Rasi1[0] == 3 || Rasi1[0] == 7)
                    {
                        switch (j)
                        {
                            case 7:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 6);
                                break;
                            case 8:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 5);
                                break;
                            case 9:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 4);
                                break;
                            case 10:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 3);
                                break;
                            case 11:
                                AyuDays[Rasi1[0] - k] = AyuDays[Rasi1[0] - k] - (AyuDays[Rasi1[0] - k] / 2);
                                break;
                            case 12:
                                AyuDays[Rasi1[0] - k] = 0;
                                break;
                        }
                    }
                }
                TempStr = "";
            }


            // Combust halving skips planets 6 and 7; with 8 entries, index 0 is checked as well.
            for (j = (k); j <= 7; j++)
            {
                if (GlobalFunction.ActiveSet.Combust[j] == 1 && j != 6 && j != 7)
                {
                    AyuDays[j - k] = AyuDays[j - k] / 2;
                }
            }
            // A planet whose Retro is not 1 loses a third when the lord of its sign is in its set:
            // 1 with 6 or 7, 4 with 2, 5 with 4 or 6, 6 with 1 or 2, and 7 with 1, 2 or 3. Indices
            // 0, 2 and 3 have no case here.
            for (j = (k); j <= 7; j++)
            {
                if (GlobalFunction.ActiveSet.Retro[j] != 1)
                {
                    Rasi[j] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[j]);
                    switch (j)
                    {
                        case 1:
                            if (Rasi[j] == 6 || Rasi[j] == 7)
                            {
                                Check = true;
                            }
                            break;
                        case 4:
                            if (Rasi[j] == 2)
                            {
                                Check = true;
                            }
                            break;
                        case 5:
                            if (Rasi[j] == 4 || Rasi[j] == 6)
                            {
                                Check = true;
                            }
                            break;
                        case 6:
                            if (Rasi[j] == 1 || Rasi[j] == 2)
                            {
                                Check = true;
                            }
                            break;
                        case 7:
                            if (Rasi[j] == 1 || Rasi[j] == 2 || Rasi[j] == 3)
                            {
                                Check = true;
                            }
                            break;
                    }
                    if (Check)
                    {
                        AyuDays[j - k] = AyuDays[j - k] - (AyuDays[j - k] / 3);
                        Check = false;
                    }
                }
            }
            // Index-0 step. Total is the sum after the earlier losses. Planets 1..7 in Rasi[0]'s
            // sign are scanned: 2, 4, 5 and 6 set CheckLagna, and any other sets CheckValidity.
            // Finding the lord of Rasi[0] there clears CheckValidity and stops the scan, so no
            // loss applies.
            if (Xn != 4)
            {
                TempStr = "";
                for (j = 0; j < AyuDays.Length; j++)
                {
                    Total = Total + AyuDays[j];
                }

                double TEMPDEGREE = 360;
                int TEMPPLANET = 0;
                int Rasi4 = 0;
                bool CheckLagna = false;

                bool CheckValidity = false;
                double LagnaLoss = 0;
                for (j = 1; j <= 7; j++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[0] == GlobalFunction.ActiveSet.Rasi[j])
                    {
                        if (j == 2 || j == 4 || j == 5 || j == 6)
                        {
                            CheckLagna = true;
                        }
                        else
                        {
                            CheckValidity = true;
                            if (j == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                            {
                                CheckValidity = false;
                                break;
                            }
                        }
                        // Shortest angular separation from index 0, so degrees 10 and 350 give
                        // 340, folded to 20. The nearest planet becomes TEMPPLANET.
                        TEMPP = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[j] - GlobalFunction.ActiveSet.PlanetDegree[0]);
                        if (TEMPP > 180)
                        {
                            TEMPP = 360 - TEMPP;
                        }
                        if (TEMPP < TEMPDEGREE)
                        {
                            TEMPDEGREE = TEMPP;
                            TEMPPLANET = j;
                        }
                    }
                }
                if (CheckValidity)
                {
                    if (TEMPPLANET == 2 || TEMPPLANET == 4 || TEMPPLANET == 5 || TEMPPLANET == 6)
                    {
                        LagnaLoss = 0;
                    }
                    else
                    {
                        // The loss is Total × (index 0's degree within sign) / 360, since the 60s
                        // cancel; Total 60 at 12 degrees gives 2. It is halved when CheckLagna is
                        // set. Otherwise it is halved when any of planets 2, 4, 5 or 6 sits six
                        // signs after Rasi[0], or planet 5 sits four or eight signs after it.
                        LagnaLoss = (Total * (GlobalFunction.ActiveSet.PlanetDegree[0] % 30) * 60) / (360 * 60);
                        if (CheckLagna)
                        {
                            LagnaLoss = LagnaLoss / 2;
                        }
                        else
                        {
                            Rasi4 = (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 5, 12) + 1);

                            if (Rasi4 == GlobalFunction.ActiveSet.Rasi[2] || Rasi4 == GlobalFunction.ActiveSet.Rasi[4] || Rasi4 == GlobalFunction.ActiveSet.Rasi[5] || Rasi4 == GlobalFunction.ActiveSet.Rasi[6] || GlobalFunction.ActiveSet.Rasi[5] == (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 3, 12) + 1) || GlobalFunction.ActiveSet.Rasi[5] == (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + 7, 12) + 1))
                            {
                                LagnaLoss = LagnaLoss / 2;
                            }
                        }
                    }
                }

                // The loss is applied to the nearest planet even when LagnaLoss stayed 0, which
                // changes nothing.
                if (TEMPPLANET > 0)
                    AyuDays[TEMPPLANET - k] = AyuDays[TEMPPLANET - k] - LagnaLoss;

            }
            return AyuDays;
        }

        /// <summary>
        /// Reduces each planet 1..7 (slot i − 1) by the largest of its candidate losses, not their
        /// sum, and changes d in place before returning it. The half applies when the planet is
        /// combust (except 6 and 7), shares its sign with another of 1..7, or sits in its listed
        /// sign. Otherwise a third applies when Retro is not 1 and the sign lord is in a listed
        /// set. A house fraction applies when Rasi[0] is seven to twelve signs on from the planet.
        /// </summary>
        private double[] CalcMandalayuLoss(double[] d)
        {
            int i;
            int n = 0;
            int Lord;
            int k = 1;
            int[] Rasi1;
            bool check = false;
            double TEMPP = 0;
            string TempStr = "";
            double Loss = 0;
            byte PlanetRasi = 0;
            byte House = 0;
            bool LossFlag = false;
            for (i = k; i <= 7; i++)
            {
                Loss = 0;
                TempStr = "";
                PlanetRasi = GlobalFunction.ActiveSet.Rasi[i];
                // Inclusive count from the planet's sign to Rasi[0]: Rasi[0] 10 with the planet in
                // sign 1 gives 10.
                House = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[i], 12) + 1);
                if (GlobalFunction.ActiveSet.Combust[i] == 1 && i != 6 && i != 7)
                {
                    LossFlag = true;
                }
                // TempStr collects every planet 1..7 in this sign, including the planet itself,
                // and LossFlag is raised as soon as a second one is found.
                for (int j = 1; j <= 7; j++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[j] == PlanetRasi)
                    {
                        if (TempStr == "")
                            TempStr = Convert.ToString(j);
                        else
                        {
                            TempStr = TempStr + ',' + Convert.ToString(j);
                            LossFlag = true;
                        }
                    }
                }
                // One sign per planet forces the half loss: 1 in 7, 2 in 8, 3 in 4, 4 in 12, 5 in
                // 10, 6 in 6, and 7 in 1.
                switch (i)
                {
                    case 1:
                        if (PlanetRasi == 7) LossFlag = true;
                        break;
                    case 2:
                        if (PlanetRasi == 8) LossFlag = true;
                        break;
                    case 3:
                        if (PlanetRasi == 4) LossFlag = true;
                        break;
                    case 4:
                        if (PlanetRasi == 12) LossFlag = true;
                        break;
                    case 5:
                        if (PlanetRasi == 10) LossFlag = true;
                        break;
                    case 6:
                        if (PlanetRasi == 6) LossFlag = true;
                        break;
                    case 7:
                        if (PlanetRasi == 1) LossFlag = true;
                        break;
                }
                // Loss only grows, because each candidate replaces it only when larger. d[i − 1] 9
                // under the half rule gives 4.5, and a later house fraction of 3 leaves 4.5.
                if (LossFlag)
                {
                    if (Loss < d[i - k] / 2)
                        Loss = d[i - k] / 2;
                    LossFlag = false;
                }
                else
                {
                    check = false;
                    if (GlobalFunction.ActiveSet.Retro[i] != 1)
                    {
                        Lord = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[i]);
                        switch (i)
                        {
                            case 1:
                                if (Lord == 6 || Lord == 7) check = true;
                                break;
                            case 4:
                                if (Lord == 2) check = true;
                                break;
                            case 5:
                                if (Lord == 4 || Lord == 6) check = true;
                                break;
                            case 6:
                                if (Lord == 1 || Lord == 2) check = true;
                                break;
                            case 7:
                                if (Lord == 1 || Lord == 2 || Lord == 3) check = true;
                                break;
                        }
                        if (check)
                        {
                            if (Loss < d[i - k] / 3)
                                Loss = d[i - k] / 3;
                            check = false;
                        }
                    }
                }
                // The house fraction is taken from the d value of the planet with the largest
                // SHAD[19] in the sign and subtracted from planet i. The fractions are the same as
                // in CalcPindayuLoss.
                if (House >= 7 && House <= 12)
                {
                    if (TempStr != "")
                    {
                        string[] TempStr1 = TempStr.Split(',');
                        Rasi1 = new int[TempStr1.Length];
                        for (n = 0; n < TempStr1.Length; n++)
                        {
                            Rasi1[n] = Convert.ToInt32(TempStr1[n]);
                        }
                        if (Rasi1.Length > 1)
                        {
                            TEMPP = GlobalFunction.ActiveSet.SHAD[19][Rasi1[0]];
                            for (n = 1; n < Rasi1.Length; n++)
                            {
                                if (GlobalFunction.ActiveSet.SHAD[19][Rasi1[n]] > TEMPP)
                                {
                                    TEMPP = GlobalFunction.ActiveSet.SHAD[19][Rasi1[n]];
                                    Rasi1[0] = Rasi1[n];
                                }
                            }
                        }
                        if (Rasi1[0] == 2 || Rasi1[0] == 4 || Rasi1[0] == 5 || Rasi1[0] == 6)
                        {
                            switch (House)
                            {
                                case 7:
                                    if (Loss < d[Rasi1[0] - k] / 12) Loss = d[Rasi1[0] - k] / 12;
                                    break;
                                case 8:
                                    if (Loss < d[Rasi1[0] - k] / 10) Loss = d[Rasi1[0] - k] / 10;
                                    break;
                                case 9:
                                    if (Loss < d[Rasi1[0] - k] / 8) Loss = d[Rasi1[0] - k] / 8;
                                    break;
                                case 10:
                                    if (Loss < d[Rasi1[0] - k] / 6) Loss = d[Rasi1[0] - k] / 6;
                                    break;
                                case 11:
                                    if (Loss < d[Rasi1[0] - k] / 4) Loss = d[Rasi1[0] - k] / 4;
                                    break;
                                case 12:
                                    if (Loss < d[Rasi1[0] - k] / 2) Loss = d[Rasi1[0] - k] / 2;
                                    break;
                            }
                        }
                        else if (Rasi1[0] == 1 || Rasi1[0] == 3 || Rasi1[0] == 7)
                        {
                            switch (House)
                            {
                                case 7:
                                    if (Loss < d[Rasi1[0] - k] / 6) Loss = d[Rasi1[0] - k] / 6;
                                    break;
                                case 8:
                                    if (Loss < d[Rasi1[0] - k] / 5) Loss = d[Rasi1[0] - k] / 5;
                                    break;
                                case 9:
                                    if (Loss < d[Rasi1[0] - k] / 4) Loss = d[Rasi1[0] - k] / 4;
                                    break;
                                case 10:
                                    if (Loss < d[Rasi1[0] - k] / 3) Loss = d[Rasi1[0] - k] / 3;
                                    break;
                                case 11:
                                    if (Loss < d[Rasi1[0] - k] / 2) Loss = d[Rasi1[0] - k] / 2;
                                    break;
                                case 12:
                                    if (Loss < d[Rasi1[0] - k]) Loss = d[Rasi1[0] - k];
                                    break;
                            }
                        }
                    }
                    TempStr = "";
                }
                // d changes as the loop runs, so a later planet's house fraction can read an
                // earlier planet's already reduced value.
                d[i - k] = d[i - k] - Loss;
            }
            return d;
        }

        /// <summary>
        /// Doubles each of d[0..6] (planet i + 1) once when any of these holds: the planet is lord
        /// of its own sign, its sign lord is in its MRange list, it sits in its PRange sign, or its
        /// Retro is 1. Changes d in place and returns it.
        /// </summary>
        private double[] CalcMandalayuAddition(double[] d)
        {
            int i;
            int k = 0;
            int j;
            bool check = false;
            string[] MRange = new string[] { "2,3,5", "1,4", "1,2,5", "1,6,8", "1,2,3", "4,7,8", "4,6,8" };
            string[] PRange = new string[] { "1", "2", "10", "6", "4", "12", "7" };
            for (i = 0; i < 7; i += 1)
            {
                // Here k is the sign lord from RLord, not a slot offset as in the loss methods.
                k = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[i + 1]);
                check = false;
                if (i + 1 == k)
                    check = true;
                else
                {

                    string[] TempStr2 = MRange[i].Split(',');
                    int[] Rasi11 = new int[TempStr2.Length];
                    for (j = 0; j < TempStr2.Length; j++)
                    {
                        Rasi11[j] = Convert.ToInt32(TempStr2[j]);
                        if (k == Rasi11[j])
                        {
                            check = true;
                        }
                    }
                }
                if (GlobalFunction.ActiveSet.Rasi[i + 1] == Convert.ToInt32(PRange[i]))
                    check = true;
                if (GlobalFunction.ActiveSet.Retro[i + 1] == 1)
                {
                    check = true;
                }
                if (check)
                {
                    d[i] = d[i] * 2;
                }

            }

            return d;
        }

        /// <summary>
        /// Raises d[1..7] in place for planets 1..7. A planet is tripled when it sits in its listed
        /// sign or its Retro is 1. Otherwise it is doubled when its sign equals its AAA value, or
        /// when its sign, AAA or AAA1 is in a second list. d[0] is never touched, and d needs at
        /// least 8 entries.
        /// </summary>
        private double[] CalcNakshtrayuAddition(double[] d)
        {
            int j1 = 0;
            byte[] AAA = new byte[13];
            byte[] AAA1 = new byte[13];
            for (j1 = 0; j1 <= 12; j1 += 1)
            {
                // AAA1 moves the sign on by 4 for each full 10 degrees inside it, so sign 3 at 25
                // degrees gives (2 + 8) mod 12 + 1 = 11.
                AAA1[j1] = (byte)(Astronomy.Modulo((GlobalFunction.ActiveSet.Rasi[j1] - 1) + (4 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[j1], 30) / 10)), 12) + 1);
            }

            for (j1 = 0; j1 <= 12; j1 += 1)
            {
                // AAA is floor(longitude × 9 / 30) mod 12 + 1, so longitude 100 gives 30 and sign
                // 7.
                AAA[j1] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[j1] * 9) / 30), 12) + 1);
            }

            int j7 = 0;
            for (j7 = 1; j7 <= 7; j7++)
            {
                j1 = j7;
                switch (j1)
                {
                    case 1:
                        // The × 3 test comes first, so a body meeting both tests is tripled, never
                        // multiplied by 6.
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 1 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 5 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 5 || AAA1[j1] == 5)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 2:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 2 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;

                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 4 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 4 || AAA1[j1] == 4)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 3:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 10 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 1 || GlobalFunction.ActiveSet.Rasi[j1] == 8 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 1 || AAA[j1] == 8 || AAA1[j1] == 1 || AAA1[j1] == 8)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 4:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 6 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 3 || GlobalFunction.ActiveSet.Rasi[j1] == 6 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 3 || AAA[j1] == 6 || AAA1[j1] == 3 || AAA1[j1] == 6)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 5:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 4 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 9 || GlobalFunction.ActiveSet.Rasi[j1] == 12 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 9 || AAA[j1] == 12 || AAA1[j1] == 9 || AAA1[j1] == 12)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 6:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 12 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 2 || GlobalFunction.ActiveSet.Rasi[j1] == 7 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 2 || AAA[j1] == 7 || AAA1[j1] == 7 || AAA1[j1] == 2)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                    case 7:
                        if (GlobalFunction.ActiveSet.Rasi[j1] == 7 || GlobalFunction.ActiveSet.Retro[j1] == 1)
                        {
                            d[j1] = d[j1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[j1] == 10 || GlobalFunction.ActiveSet.Rasi[j1] == 11 || GlobalFunction.ActiveSet.Rasi[j1] == AAA[j1] || AAA[j1] == 10 || AAA[j1] == 11 || AAA1[j1] == 10 || AAA1[j1] == 11)
                        {
                            d[j1] = d[j1] * 2;
                        }
                        break;
                }
            }
            return d;
        }
    }
}
