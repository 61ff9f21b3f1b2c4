/*
 * Computes and tabulates house data for the chart held in the shared GlobalFunction.ActiveSet.
 * CuspCal fills ActiveSet.Cusp through the iterative solve in CalcCusps, then assigns each planet
 * to the cusp interval that contains it (ActiveSet.PlanetIncusp), and saves snapshots of both.
 * CalcCuspLords, CalcCuspRelations, CalcCuspLordNames and CalcSignificatorWeights each rerun
 * CuspCal and then derive 30-degree band numbers, lords, occupant tables and weighted significator
 * lists. FillBhava instead splits the arcs between Cusp[1] and Cusp[10] into start and middle
 * points, which the Chalit methods read. The public Call* methods are wrappers that run one of
 * these steps and hand back arrays, and most of them catch every exception, leaving their outputs
 * partly filled.
 */
using System;
using DallaRa;

namespace DallaRa
{
    public partial class House_KP
    {
        /// <summary>
        /// Arrays of 13 slots indexed by cusp 1 to 12; slot 0 holds the values CalcCuspLords
        /// derives from PlanetDegree[0] and Rasi[0]. CuspOwner stays null until CalcCuspRelations
        /// allocates it.
        /// </summary>
        internal byte[] CuspLord, CuspNakshatraLord, CuspSubSub, CuspSub, CuspRasi, ChalitRasi, ChalitCuspRasi, CuspOwner;
        /// <summary>
        /// Tables of [cusp, column] with 13 rows and 10 columns, allocated once and reused by every
        /// CalcCuspRelations call. Entries are planet numbers packed from column 1 upward, with 0
        /// in unused slots; row 0 stays 0.
        /// </summary>
        internal byte[,] CuspOccupants = new byte[13, 10], StarOfOwner = new byte[13, 10], StarOfOccupants = new byte[13, 10];

        /// <summary>
        /// Absolute start longitude of each Bhava 1 to 12 in [0, 360), replaced on every FillBhava
        /// call.
        /// </summary>
        internal double[] BhavaStart;

        /// <summary>
        /// Absolute middle longitude of each Bhava 1 to 12, replaced together with BhavaStart by
        /// FillBhava.
        /// </summary>
        public double[] BhavaMiddle;

        /// <summary>
        /// Indexed by planet 1 to 9; each entry is a comma-joined list of cusp numbers built by
        /// CalcCuspLordNames.
        /// </summary>
        internal string[] SignLordNames, StarLordNames;

        /// <summary>
        /// Allocates only the per-cusp byte arrays and the name arrays; BhavaStart, BhavaMiddle and
        /// CuspOwner remain null until FillBhava or CalcCuspRelations runs.
        /// </summary>
        public House_KP()
        {
            CuspRasi = new byte[13];
            CuspSub = new byte[13];
            CuspSubSub = new byte[13];
            CuspLord = new byte[13];
            CuspNakshatraLord = new byte[13];
            ChalitRasi = new byte[13];
            ChalitCuspRasi = new byte[13];
            SignLordNames = new string[10];
            StarLordNames = new string[10];
        }

        /// <summary>
        /// Rebuilds the Bhava points from the current Cusp[1] and Cusp[10], then reports each
        /// house's start and middle as a 0-based band index plus the degree inside that band.
        /// Example: BhavaStart 75.5 gives band 2 and degree 15.5.
        /// </summary>
        public void CallChalitDegreesCalc(out double[] pBhavaMiddle, out double[] pBhavaStart, out byte[] pBhavaStartRasi, out byte[] pBhavaMiddleRasi)
        {
            // Out parameters must be assigned before any exit, including the catch path, so they
            // start as null.
            pBhavaMiddle = pBhavaStart = null;
            pBhavaStartRasi = pBhavaMiddleRasi = null;

            try
            {
                pBhavaStartRasi = new byte[13];
                pBhavaMiddleRasi = new byte[13];
                pBhavaMiddle = new double[13];
                pBhavaStart = new double[13];

                // ActiveSet.Cusp must already hold computed cusps (for example via CuspCal);
                // FillBhava reads only cusps 1 and 10.
                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                for (int i = 1; i <= 12; i++)
                {

                    // The "+ 1 - 1" cancels out, so the stored band is Floor(degree / 30) in the
                    // range 0 to 11.
                    pBhavaStartRasi[i] = (byte)(Math.Floor((BhavaStart[i] / 30)) + 1 - 1);
                    pBhavaMiddleRasi[i] = (byte)(Math.Floor((BhavaMiddle[i] / 30)) + 1 - 1);
                    pBhavaStart[i] = Astronomy.Modulo(BhavaStart[i], 30);
                    pBhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i], 30);
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Same Bhava computation as CallChalitDegreesCalc, but the values are copied as absolute
        /// longitudes and are not reduced to a band and a degree.
        /// </summary>
        public void CallChalitDegreesCalc_ForTransit(out double[] pBhavaStart, out double[] pBhavaMiddle)
        {
            pBhavaStart = pBhavaMiddle = null;
            try
            {
                pBhavaMiddle = new double[13];
                pBhavaStart = new double[13];

                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                for (int i = 1; i <= 12; i++)
                {
                    pBhavaMiddle[i] = BhavaMiddle[i];
                    pBhavaStart[i] = BhavaStart[i];
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Places the twelve Bhava starts and middles. Middles 1 to 4 run from BHAVA1 to Bhava10 +
        /// 180 in six equal steps of (30 - d), where d is one sixth of the arc from Bhava10 forward
        /// to BHAVA1. Middles 4 to 7 continue in six steps of d. Houses 7 to 12 are the opposites
        /// of houses 1 to 6.
        /// </summary>
        public void FillBhava(double BHAVA1, double Bhava10)
        {
            double bhavaDifference = 0;
            short i = 0;
            try
            {
                BhavaMiddle = new double[13];
                BhavaStart = new double[13];

                // Example: BHAVA1 = 100 and Bhava10 = 10 give d = 15, so the starts are 85, 115,
                // 145, 175, 205, 235 and the middles are 100, 130, 160, 190, 220, 250.
                bhavaDifference = Astronomy.Modulo((BHAVA1 - Bhava10), 360) / 6;
                BhavaStart[1] = Astronomy.Modulo(BHAVA1 - bhavaDifference, 360);
                BhavaMiddle[1] = Astronomy.Modulo(BHAVA1, 360);

                BhavaStart[2] = Astronomy.Modulo((BHAVA1 + 30) - bhavaDifference, 360);
                BhavaMiddle[2] = Astronomy.Modulo((BhavaStart[2] + 30) - bhavaDifference, 360);

                BhavaStart[3] = Astronomy.Modulo((BhavaMiddle[2] + 30) - bhavaDifference, 360);
                BhavaMiddle[3] = Astronomy.Modulo((BhavaStart[3] + 30) - bhavaDifference, 360);

                BhavaStart[4] = Astronomy.Modulo((BhavaMiddle[3] + 30) - bhavaDifference, 360);
                // Middle 4 is pinned to the point opposite Bhava10. It equals Middle 3 plus (30 -
                // d) because BHAVA1 - 6d is Bhava10 modulo 360.
                BhavaMiddle[4] = Astronomy.Modulo(Bhava10 + 180, 360);

                // From house 4 onward the step is d itself, not 30 - d, so Start 7 (Start 1 + 180)
                // lines up with Middle 6 + d.
                BhavaStart[5] = Astronomy.Modulo((BhavaMiddle[4] + bhavaDifference), 360);
                BhavaMiddle[5] = Astronomy.Modulo((BhavaStart[5] + bhavaDifference), 360);

                BhavaStart[6] = Astronomy.Modulo((BhavaMiddle[5] + bhavaDifference), 360);
                BhavaMiddle[6] = Astronomy.Modulo((BhavaStart[6] + bhavaDifference), 360);

                // Houses 7 to 12 are houses 1 to 6 shifted by 180 degrees.
                for (i = 7; i <= 12; i++)
                {
                    BhavaStart[i] = Astronomy.Modulo(BhavaStart[i - 6] + 180, 360);
                    BhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i - 6] + 180, 360);
                }
            }
            catch (Exception exception)
            {
            }
        }


        /// <summary>
        /// For planets 1 to 12, finds the house counted from the first band tmpDyu, measures the
        /// planet's distance from that house's start and from the next house's start, and moves its
        /// band back or forward by one when either distance exceeds 120 degrees. A distance over
        /// 120 after the +360 wrap means the planet lies before its house start, or at or past the
        /// next start. ChalitCuspRasi converts each PlanetIncusp cusp number into a band number.
        /// </summary>
        internal void CalcChalitPlanets()
        {
            int i, j;
            double degdiff1, degdiff2;
            byte tmpDyu;
            int tmpHSE = 0;
            try
            {
                // FillBhava must run first because BhavaStart is read below.
                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0)
                {
                    // Band 1 to 12 of Cusp[1], which is used in place of Rasi[0] for package type
                    // 6 with a nonzero KPNo.
                    tmpDyu = ((byte)(Math.Floor((GlobalFunction.ActiveSet.Cusp[1] / 30) + 1)));
                }
                else
                {
                    tmpDyu = GlobalFunction.ActiveSet.Rasi[0];
                }

                ChalitRasi[0] = tmpDyu;

                for (i = 1; i <= (12); i++)
                {
                    // House number 1 to 12 counted from tmpDyu. Example: Rasi[i] = 7 and tmpDyu =
                    // 5 give house 3.
                    tmpHSE = (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[i] - tmpDyu, 12) + 1);
                    degdiff1 = GlobalFunction.ActiveSet.PlanetDegree[i] - BhavaStart[tmpHSE];
                    // The house after 12 is 1, so the next start wraps.
                    j = tmpHSE + 1;
                    if (j > 12)
                    {
                        j = 1;
                    }
                    degdiff2 = BhavaStart[j] - GlobalFunction.ActiveSet.PlanetDegree[i];
                    if (degdiff1 < 0)
                    {
                        degdiff1 += 360;
                    }
                    if (degdiff2 < 0)
                    {
                        degdiff2 += 360;
                    }
                    // Example: BhavaStart[3] = 145 and the planet at 140 give -5 + 360 = 355,
                    // which exceeds 120, so the band drops by one, and 0 wraps to 12.
                    if (degdiff1 > 120)
                    {
                        ChalitRasi[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
                        if (ChalitRasi[i] == 0)
                            ChalitRasi[i] = 12;
                    }
                    else if (degdiff2 > 120)
                    {
                        // Example: BhavaStart[4] = 175 and the planet at 176 give degdiff2 = 359,
                        // so the band rises by one, and 13 wraps to 1.
                        ChalitRasi[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] + 1);
                        if (ChalitRasi[i] > 12)
                            ChalitRasi[i] = 1;
                    }
                    else
                    {
                        ChalitRasi[i] = GlobalFunction.ActiveSet.Rasi[i];
                    }

                    // Turns cusp number c into band ((c + Rasi[0] - 2) mod 12) + 1, so cusp 1 maps
                    // to Rasi[0]. Example: Rasi[0] = 5 and cusp 3 give band 7.
                    ChalitCuspRasi[i] = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + GlobalFunction.ActiveSet.Rasi[0] - 2, 12) + 1);
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Reports BhavaMiddle[10], which FillBhava makes equal to Bhava10 modulo 360, as a 0-based
        /// band, a degree within the band, a 0-based index of a 40/3-degree segment, and the three
        /// lords from CalcDegreeLords.
        /// </summary>
        public void CallMidHeavenDegreesCalc(out double pBhavaMiddle, out byte pBhavaMiddleRasi, out byte pBhaveNakshatra, out byte pBhaveRasiLord, out byte pBhaveNakshatraLord, out byte pBhavaSubLord)
        {
            Astronomy astronomy;
            pBhavaMiddle = 0;
            pBhavaMiddleRasi = 0;
            pBhaveNakshatra = 0;
            pBhavaSubLord = 0;
            pBhaveNakshatraLord = 0;
            pBhaveRasiLord = 0;
            try
            {
                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                pBhavaMiddleRasi = (byte)((Math.Floor((BhavaMiddle[10] / 30))) + 1 - 1);
                pBhavaMiddle = Astronomy.Modulo(BhavaMiddle[10], 30);
                // Floor(degree × 3 / 40) counts 40/3-degree segments from 0 up to 26. Example: 100
                // gives 300 / 40 = 7.5, so 7.
                pBhaveNakshatra = (byte)(Math.Floor(((BhavaMiddle[10] * 3) / 40)) + 1 - 1);
                astronomy = new Astronomy();
                // The fourth output of CalcDegreeLords is discarded here.
                astronomy.CalcDegreeLords(BhavaMiddle[10], out pBhaveRasiLord, out pBhaveNakshatraLord, out pBhavaSubLord, out _);
            }
            catch (Exception exception)
            {

            }

        }

        /// <summary>
        /// Combines CallChalitDegreesCalc with per-point segment indexes and lords, computed for
        /// both the start and the middle of each house 1 to 12.
        /// </summary>
        public void CallChalitDegreesCalc1(out double[] pBhavaMiddle, out double[] pBhavaStart, out byte[] pBhavaStartRasi, out byte[] pBhavaMiddleRasi, out byte[] pBhaveStartNakshatra, out byte[] pBhaveStartNakshatraLord, out byte[] pBhavaStartRasiLord, out byte[] pBhavaStartSubLord, out byte[] pBhaveMiddleNakshatra, out byte[] pBhaveMiddleNakshatraLord, out byte[] pBhavaMiddleRasiLord, out byte[] pBhavaMiddleSubLord)
        {
            pBhavaMiddle = pBhavaStart = null;
            pBhavaStartRasi = pBhavaMiddleRasi = null;
            pBhaveStartNakshatra = pBhaveStartNakshatraLord = pBhavaStartRasiLord = pBhaveMiddleNakshatra = null;
            pBhaveMiddleNakshatraLord = pBhavaMiddleRasiLord = pBhavaStartSubLord = pBhavaMiddleSubLord = null;
            try
            {
                pBhavaStartRasi = new byte[13];
                pBhavaMiddleRasi = new byte[13];
                pBhavaMiddle = new double[13];
                pBhavaStart = new double[13];
                pBhaveStartNakshatra = new byte[13];
                pBhaveStartNakshatraLord = new byte[13];
                pBhavaStartRasiLord = new byte[13];
                pBhavaStartSubLord = new byte[13];
                pBhaveMiddleNakshatra = new byte[13];
                pBhaveMiddleNakshatraLord = new byte[13];
                pBhavaMiddleRasiLord = new byte[13];
                pBhavaMiddleSubLord = new byte[13];
                Astronomy obj = new Astronomy();
                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                for (int i = 1; i <= 12; i++)
                {
                    pBhavaStartRasi[i] = (byte)(Math.Floor((BhavaStart[i] / 30)) + 1 - 1);
                    pBhavaMiddleRasi[i] = (byte)(Math.Floor((BhavaMiddle[i] / 30)) + 1 - 1);
                    pBhavaStart[i] = Astronomy.Modulo(BhavaStart[i], 30);
                    pBhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i], 30);
                    pBhaveStartNakshatra[i] = (byte)(Math.Floor(((BhavaStart[i] * 3) / 40)) + 1 - 1);
                    byte bhaveStartRasiLord, bhaveNakshatraLord, bhaveSubLord;
                    obj.CalcDegreeLords(BhavaStart[i], out bhaveStartRasiLord, out bhaveNakshatraLord, out bhaveSubLord, out _);
                    pBhavaStartRasiLord[i] = bhaveStartRasiLord;
                    pBhaveStartNakshatraLord[i] = bhaveNakshatraLord;
                    pBhavaStartSubLord[i] = bhaveSubLord;
                    pBhaveMiddleNakshatra[i] = (byte)(Math.Floor(((BhavaMiddle[i] * 3) / 40)) + 1 - 1);
                    obj.CalcDegreeLords(BhavaMiddle[i], out bhaveStartRasiLord, out bhaveNakshatraLord, out bhaveSubLord, out _);
                    pBhavaMiddleRasiLord[i] = bhaveStartRasiLord;
                    pBhaveMiddleNakshatraLord[i] = bhaveNakshatraLord;
                    pBhavaMiddleSubLord[i] = bhaveSubLord;
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Refreshes cusps and lords through CalcCuspLords (which reruns CuspCal), then builds four
        /// tables per cusp. The owner is the lord of the cusp's band. Occupants are the planets 1
        /// to 9 whose PlanetIncusp equals the cusp. StarOfOwner lists the planets whose
        /// NakshatraLord is the owner, and StarOfOccupants lists the planets whose NakshatraLord
        /// matches an occupant column. Each list holds at most 9 entries, so it fits columns 1 to
        /// 9.
        /// </summary>
        internal void CalcCuspRelations()
        {
            int i, j;
            try
            {
                // A new CuspOwner array is created on every call, unlike the three tables, which
                // are cleared and refilled in place.
                CuspOwner = new byte[13];
                CalcCuspLords();
                for (i = 1; i <= 12; i++)
                    CuspOwner[i] = Astronomy.RLord(CuspRasi[i]);
                // The tables are reused fields, so they are cleared first; otherwise entries from
                // an earlier chart would remain beyond the new lists.
                for (i = 0; i <= 12; i++)
                    for (j = 0; j <= 9; j++)
                    {
                        CuspOccupants[i, j] = 0;
                    }
                i = 1;
                // Planets are appended in ascending order from column 1. Example: planets 2 and 7
                // in cusp 4 give CuspOccupants[4,1] = 2 and [4,2] = 7.
                for (; i <= 12; ++i)
                {
                    int row = 1;
                    for (j = 1; j <= 9; ++j)
                    {
                        if (GlobalFunction.ActiveSet.PlanetIncusp[j] == i)
                        {
                            CuspOccupants[i, row] = (byte)j;
                            ++row;
                        }
                    }
                }
                for (i = 0; i <= 12; i++)
                    for (j = 0; j <= 9; j++)
                    {
                        StarOfOwner[i, j] = 0;
                        StarOfOccupants[i, j] = 0;
                    }
                i = 1;
                for (; i <= 12; ++i)
                {
                    int row = 1;
                    for (j = 1; j <= 9; ++j)
                    {
                        if (GlobalFunction.ActiveSet.NakshatraLord[j] == CuspOwner[i])
                        {
                            StarOfOwner[i, row] = (byte)j;
                            ++row;
                        }
                    }
                }
                i = 1;
                for (; i <= 12; ++i)
                {
                    int row = 1;
                    for (j = 1; j <= 9; ++j)
                    {
                        // Compares planet j's NakshatraLord with columns 0 to 8 of row i, and the
                        // break adds j at most once per row.
                        for (int k = 0; k <= 8; ++k)
                        {
                            if (GlobalFunction.ActiveSet.NakshatraLord[j] == CuspOccupants[i, k])
                            {
                                StarOfOccupants[i, row] = (byte)j;
                                ++row;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Reruns CuspCal (with ActiveSet.KPNo for package type 6, otherwise 0) so that
        /// ActiveSet.Cusp and PlanetIncusp are current. It then stores the 1-based band and the
        /// lords of each cusp, with slot 0 taken from PlanetDegree[0] and Rasi[0].
        /// </summary>
        internal void CalcCuspLords()
        {
            byte j;
            Astronomy astronomy;
            byte[] b;
            try
            {
                astronomy = new Astronomy();
                b = new byte[13];
                if (GlobalFunction.gPackageType == 6)
                {
                    CuspCal(GlobalFunction.ActiveSet.KPNo);
                }
                else
                {
                    CuspCal(0);
                }

                CuspRasi[0] = GlobalFunction.ActiveSet.Rasi[0];
                astronomy.CalcDegreeLords(GlobalFunction.ActiveSet.PlanetDegree[0], out this.CuspLord[0], out this.CuspNakshatraLord[0], out this.CuspSub[0], out this.CuspSubSub[0]);
                for (j = 1; j <= 12; ++j)
                {
                    // The 1-based band of a longitude in [0, 360): 0 to 29.99 gives 1. Example: 75
                    // gives 3.
                    CuspRasi[j] = (byte)(Math.Floor((GlobalFunction.ActiveSet.Cusp[j] / 30)) + 1);
                    b[j] = (byte)(Math.Floor((GlobalFunction.ActiveSet.Cusp[j] * 3 / 40f)) + 1);
                    astronomy.CalcDegreeLords(GlobalFunction.ActiveSet.Cusp[j], out CuspLord[j], out CuspNakshatraLord[j], out CuspSub[j], out CuspSubSub[j]);
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Fills ActiveSet.Cusp from the start degree (PlanetDegree[0] when KPNo is 0, otherwise
        /// the degree for that KP number), snapshots it, and then assigns each planet 1 to 12 to
        /// the cusp interval [Cusp[j], Cusp[j + 1]] that holds its longitude.
        /// </summary>
        public void CuspCal(short KPNo)
        {
            int i, j, k;
            double pdeg;
            try
            {
                if (KPNo == 0)
                {
                    CalcCusps(GlobalFunction.ActiveSet.PlanetDegree[0], GlobalFunction.ActiveSet.DayNum, GlobalFunction.ActiveSet.dLatitude, GlobalFunction.ActiveSet.Dayan);
                    SaveCusp(0);
                }
                else
                {
                    CalcCusps(GetKPNumberDegree(KPNo), GlobalFunction.ActiveSet.DayNum, GlobalFunction.ActiveSet.dLatitude, GlobalFunction.ActiveSet.Dayan);
                    // The snapshot slot is chosen by whether ActiveSet.KPNo is zero, not by the
                    // KPNo argument.
                    SaveCusp(GlobalFunction.ActiveSet.KPNo);
                }
                for (i = 1; i <= 12; ++i)
                {
                    for (j = 1; j <= 12; ++j)
                    {
                        pdeg = GlobalFunction.ActiveSet.PlanetDegree[i];
                        // k is the next cusp, so 12 is followed by 1.
                        k = (int)Astronomy.Modulo(j, 12) + 1;
                        double dmax = GlobalFunction.ActiveSet.Cusp[j];
                        double dmin = GlobalFunction.ActiveSet.Cusp[k];
                        // For an interval that crosses 0 degrees, the upper bound is lifted by
                        // 360, and a planet below 180 is lifted as well. Example: Cusp[12] = 340
                        // and Cusp[1] = 10 give [340, 370], and a planet at 5 is tested as 365.
                        if (GlobalFunction.ActiveSet.Cusp[j] > GlobalFunction.ActiveSet.Cusp[k])
                        {
                            dmin += 360;
                            if (pdeg < 180)
                                pdeg += 360;
                        }
                        // Both bounds are inclusive, so a planet exactly on a cusp takes the
                        // earlier j.
                        if (pdeg >= dmax && pdeg <= dmin)
                        {
                            GlobalFunction.ActiveSet.PlanetIncusp[i] = (byte)Astronomy.Modulo(j - 1 + GlobalFunction.ActiveSet.Rasi[0], 12);
                            // Forces the j loop to end after the first matching interval.
                            j = 12;
                        }
                    }
                    GlobalFunction.ActiveSet.PlanetIncusp[i] = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                }
                SavePlanetIncusp(KPNo);
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Sets Cusp[1] from startDegree plus ayanamsa, then runs five steps in order. Step 0
        /// derives Cusp[10] and a target value from Cusp[1]. Steps 1 to 4 solve for cusps 11, 12, 2
        /// and 3, each by adjusting a longitude until its step expression matches the target within
        /// 0.001 degrees. Afterwards it removes ayanamsa from those six cusps and sets cusps 4 to 9
        /// as their opposites.
        /// </summary>
        internal void CalcCusps(double startDegree, double dayNumber, double latitude, double ayanamsa)
        {
            double computedDegree = 0.0, targetDegree = 0.0, previousDegree = 0.0, seedDegree;
            int cuspStep;
            try
            {
                GlobalFunction.ActiveSet.Cusp[1] = Astronomy.Modulo(startDegree + ayanamsa, 360);
                // Each step begins its search from seedDegree; step 0 uses Cusp[1] itself.
                seedDegree = GlobalFunction.ActiveSet.Cusp[1];
                cuspStep = 0;
                while (true)
                {
                    const double d2R = Math.PI / 180;
                    double latitudeRad = latitude * d2R;
                    // Recomputed from dayNumber at each step, and constant within the inner
                    // iterations.
                    double obliquity = (23.45229444 - 0.00000035626283 * (36524.5 + dayNumber)) * d2R;
                    double longitude = seedDegree;
                    double longitudeRad = longitude * d2R;
                    double iterations = 0.0;
                    while (true)
                    {
                        double sinValue = Math.Sin(longitudeRad) * Math.Sin(obliquity);
                        // Atan(x / Sqrt(1 - x²)) is Asin(x), so declination is asin(sin(longitude)
                        // × sin(obliquity)) expressed in degrees.
                        sinValue = Math.Atan(sinValue / Math.Sqrt(1.0 - sinValue * sinValue));
                        double declination = sinValue * 180 / Math.PI;
                        // Atan returns values in (-90, 90), so the branch below adds 180 for
                        // longitudes in (90, 270] to place rightAscension in the same half-circle.
                        double rightAscension = Math.Atan(Math.Cos(obliquity) * Math.Tan(longitudeRad)) * 180 / Math.PI;
                        if (longitudeRad > Math.PI / 2 && longitudeRad <= 3 * Math.PI / 2)
                        {
                            rightAscension += 180;
                            rightAscension = Astronomy.Modulo(rightAscension, 360);
                        }
                        sinValue = Math.Tan(latitudeRad) * Math.Tan(declination * Math.PI / 180);
                        sinValue = Math.Atan(sinValue / Math.Sqrt(1.0 - sinValue * sinValue));
                        double ascensionalDifference = sinValue * 180 / Math.PI;
                        // semiArc is 90 plus the ascensional difference asin(tan(latitude) ×
                        // tan(declination)).
                        double semiArc = ascensionalDifference + 90;
                        if (cuspStep == 0)
                        {
                            // Step 0 converts rightAscension - semiArc back to a longitude for
                            // Cusp[10]. At exactly 90 and 270 it uses fixed values in place of
                            // Math.Tan.
                            computedDegree = Astronomy.Modulo(rightAscension - semiArc, 360);
                            if (computedDegree == 90)
                                longitude = 22877331.4;
                            else if (computedDegree == 270)
                                longitude = -83858284;
                            else
                                longitude = Math.Tan(computedDegree * Math.PI / 180);
                            longitude = Math.Atan(longitude / Math.Cos(obliquity)) * 180 / Math.PI;
                            // Puts the atan result into the half-circle of computedDegree.
                            if (computedDegree > 90 && computedDegree < 270)
                                longitude += 180;
                            longitude = Astronomy.Modulo(longitude, 360);
                            // targetDegree is set only here and stays fixed for steps 1 to 4.
                            targetDegree = computedDegree;
                            GlobalFunction.ActiveSet.Cusp[10] = longitude;
                            break;
                        }

                        switch (cuspStep)
                        {
                            // Each step subtracts a different share of semiArc, plus 60 or 120
                            // degrees for steps 3 and 4.
                            case 1: computedDegree = rightAscension - semiArc / 3; break;
                            case 2: computedDegree = rightAscension - semiArc * 2 / 3; break;
                            case 3: computedDegree = rightAscension - semiArc * 2 / 3 - 60; break;
                            case 4: computedDegree = rightAscension - semiArc / 3 - 120; break;
                        }

                        computedDegree = Astronomy.Modulo(computedDegree, 360);
                        // Circular distance to the target. Example: 359.9 against 0.05 gives
                        // 359.85, which folds to 0.15.
                        double difference = Math.Abs(computedDegree - targetDegree);
                        if (difference > 180)
                            difference = 360 - difference;
                        if (difference > .001)
                        {
                            if (iterations == 0)
                            {
                                previousDegree = computedDegree;
                                iterations = 1;
                                // The first correction shifts longitude by the whole gap between
                                // the target and the computed value.
                                longitude = Astronomy.Modulo((longitude + targetDegree) - computedDegree, 360);
                                longitudeRad = longitude * d2R;
                            }
                            else
                            {
                                ++iterations;
                                double previousDifference = Math.Abs(previousDegree - targetDegree);
                                if (previousDifference > 180)
                                    previousDifference = 360 - previousDifference;
                                double stepDifference = Math.Abs(previousDegree - computedDegree);
                                if (stepDifference > 180)
                                    stepDifference = 360 - stepDifference;
                                // Later corrections scale the gap by previousDifference /
                                // stepDifference before shifting longitude.
                                longitude = Astronomy.Modulo(longitude + (targetDegree - computedDegree) * previousDifference / stepDifference, 360);
                                previousDegree = computedDegree;
                                longitudeRad = longitude * d2R;
                            }
                            continue;
                        }
                        break;
                    }

                    switch (cuspStep)
                    {
                        case 0:
                            // Each step seeds the next 30 degrees past a cusp already found: 11
                            // from 10, 12 from 11, 2 from 1 and 3 from 2.
                            seedDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[10] + 30, 360);
                            cuspStep = 1;
                            break;
                        case 1:
                            GlobalFunction.ActiveSet.Cusp[11] = longitude;
                            seedDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[11] + 30, 360);
                            cuspStep = 2;
                            break;
                        case 2:
                            GlobalFunction.ActiveSet.Cusp[12] = longitude;
                            seedDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[1] + 30, 360);
                            cuspStep = 3;
                            break;
                        case 3:
                            GlobalFunction.ActiveSet.Cusp[2] = longitude;
                            seedDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[2] + 30, 360);
                            cuspStep = 4;
                            break;
                        case 4:
                            GlobalFunction.ActiveSet.Cusp[3] = longitude;
                            for (int i = 1; i <= 6; ++i)
                            {
                                // For i = 1 to 6, ti runs 10, 11, 12, 1, 2, 3, which are exactly
                                // the cusps solved above.
                                var ti = (int)Astronomy.Modulo(i + 8, 12) + 1;
                                GlobalFunction.ActiveSet.Cusp[ti] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[ti] - ayanamsa, 360);
                            }
                            // Cusps 4 to 9 are set as opposites after ayanamsa has been removed,
                            // so they are not adjusted again.
                            GlobalFunction.ActiveSet.Cusp[4] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[10] + 180, 360);
                            GlobalFunction.ActiveSet.Cusp[5] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[11] + 180, 360);
                            GlobalFunction.ActiveSet.Cusp[6] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[12] + 180, 360);
                            GlobalFunction.ActiveSet.Cusp[7] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[1] + 180, 360);
                            GlobalFunction.ActiveSet.Cusp[8] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[2] + 180, 360);
                            GlobalFunction.ActiveSet.Cusp[9] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[3] + 180, 360);
                            return;
                    }
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Maps a KP number to a longitude. (pKPNo - 1) is split into a block of 83 numbers, adding
        /// 120 degrees per block, and a position 0 to 82. The three bytes at that position are
        /// combined as a + (b + c / 60) / 60 + 0.00001. Example: KPNo 85 gives block 1 and position
        /// 1, so bytes 3 to 5 are read and 120 is added.
        /// </summary>
        internal double GetKPNumberDegree(short pKPNo)
        {
            byte[] strbrth = new byte[] { 0, 0, 0, 0, 46, 40, 3, 0, 0, 3, 40, 0, 4, 46, 40, 5, 33, 20, 7, 33, 20, 9, 20, 0, 11, 26, 40, 13, 20, 0, 15, 33, 20, 16, 13, 20, 17, 20, 0, 18, 6, 40, 20, 6, 40, 21, 53, 20, 24, 0, 0, 25, 53, 20, 26, 40, 0, 27, 20, 0, 28, 26, 40, 29, 13, 20, 30, 0, 0, 31, 13, 20, 33, 0, 0, 35, 6, 40, 37, 0, 0, 37, 46, 40, 40, 0, 0, 41, 6, 40, 41, 53, 20, 43, 53, 20, 45, 40, 0, 47, 46, 40, 49, 40, 0, 50, 26, 40, 52, 40, 0, 53, 20, 0, 54, 6, 40, 56, 6, 40, 57, 53, 20, 60, 0, 0, 61, 53, 20, 62, 40, 0, 64, 53, 20, 65, 33, 20, 66, 40, 0, 68, 40, 0, 70, 26, 40, 72, 33, 20, 74, 26, 40, 75, 13, 20, 77, 26, 40, 78, 6, 40, 79, 13, 20, 80, 0, 0, 81, 46, 40, 83, 53, 20, 85, 46, 40, 86, 33, 20, 88, 46, 40, 89, 26, 40, 90, 0, 0, 90, 33, 20, 91, 20, 0, 93, 20, 0, 95, 26, 40, 97, 20, 0, 98, 6, 40, 100, 20, 0, 101, 0, 0, 102, 6, 40, 102, 53, 20, 104, 53, 20, 106, 40, 0, 108, 33, 20, 109, 20, 0, 111, 33, 20, 112, 13, 20, 113, 20, 0, 114, 6, 40, 116, 6, 40, 117, 53, 20 };
            double partial = 0;
            byte[] tarr = null;
            short direct_m = 0;
            try
            {
                tarr = strbrth;
                direct_m = (short)Math.Floor((pKPNo - 1) / 83d);
                short pdd;
                int pmm = (int)Astronomy.Modulo(pKPNo - 1, 83);
                pdd = tarr[pmm * 3];
                short ppm = tarr[pmm * 3 + 1];
                short pss = tarr[pmm * 3 + 2];
                partial = pdd + (ppm + pss / 60d) / 60d + .00001;
                partial += direct_m * 120;
                return partial;
            }
            catch (Exception exception)
            {
            }
            return partial;

        }
        /// <summary>
        /// Clone copies the byte array, so later writes to PlanetIncusp do not alter the snapshot.
        /// </summary>
        internal void SavePlanetIncusp(short KPNum)
        {
            if (KPNum == 0)
                GlobalFunction.ActiveSet.PlanetIncusp0 = (byte[])GlobalFunction.ActiveSet.PlanetIncusp.Clone();
            else
            {
                GlobalFunction.ActiveSet.PlanetIncusp249 = (byte[])GlobalFunction.ActiveSet.PlanetIncusp.Clone();
            }
        }

        /// <summary>
        /// Clone copies the double array, so the next CalcCusps run does not alter the saved cusps.
        /// </summary>
        internal void SaveCusp(short KPNum)
        {
            if (KPNum == 0)
                GlobalFunction.ActiveSet.Cusp0 = (double[])GlobalFunction.ActiveSet.Cusp.Clone();
            else
                GlobalFunction.ActiveSet.Cusp249 = (double[])GlobalFunction.ActiveSet.Cusp.Clone();
        }

        /// <summary>
        /// The outputs are allocated before the try, so they are never null. Bands are reported
        /// 0-based and degrees within the band, for cusps 1 to 12.
        /// </summary>
        public void CallCuspCalc(out byte[] pCUSPRASI, out double[] pCuspDeg, out byte[] pCuspLord, out byte[] pCuspNakshatraLord, out byte[] pCuspSub, out byte[] pCuspSubSub)
        {
            int i;
            pCUSPRASI = new byte[13];
            pCuspDeg = new double[13];
            pCuspLord = new byte[13];
            pCuspNakshatraLord = new byte[13];
            pCuspSub = new byte[13];
            pCuspSubSub = new byte[13];
            try
            {
                CalcCuspLords();
                for (i = 1; i <= 12; i++)
                {
                    pCUSPRASI[i] = (byte)(CuspRasi[i] - 1);
                    pCuspDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[i], 30);
                    pCuspLord[i] = CuspLord[i];
                    pCuspNakshatraLord[i] = CuspNakshatraLord[i];
                    pCuspSub[i] = CuspSub[i];
                    pCuspSubSub[i] = CuspSubSub[i];
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Returns the absolute cusp longitudes after CalcCuspLords has rerun CuspCal.
        /// </summary>
        public void CallCuspCalc_ForTransit(out double[] pCuspDeg)
        {
            int i;
            pCuspDeg = new double[13];
            try
            {
                CalcCuspLords();
                for (i = 1; i <= 12; i++)
                {
                    pCuspDeg[i] = GlobalFunction.ActiveSet.Cusp[i];
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Hands back the field array itself, so a later CalcCuspRelations call clears and refills
        /// what the caller holds.
        /// </summary>
        public void CallStarOccupntCalc(out byte[,] pStarOccupnt)
        {
            pStarOccupnt = null;
            try
            {
                CalcCuspRelations();
                pStarOccupnt = StarOfOccupants;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Returns the shared CuspOccupants field, which the next CalcCuspRelations call resets in
        /// place.
        /// </summary>
        public void CallOccupantsOfCuspCalc(out byte[,] pOccupant)
        {
            pOccupant = null;
            try
            {
                CalcCuspRelations();
                pOccupant = CuspOccupants;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Returns the shared StarOfOwner field, which the next CalcCuspRelations call resets in
        /// place.
        /// </summary>
        public void CallStarOwnerCalc(out byte[,] pStarOwner)
        {
            pStarOwner = null;
            try
            {
                CalcCuspRelations();
                pStarOwner = StarOfOwner;
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// CuspOwner is a new array on each CalcCuspRelations call, so the returned array keeps its
        /// values.
        /// </summary>
        public void CallOwnerCalc(out byte[] pOwner)
        {
            pOwner = null;
            try
            {
                CalcCuspRelations();
                pOwner = CuspOwner;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Returns the name arrays themselves; their entries are replaced on the next
        /// CalcCuspLordNames call.
        /// </summary>
        public void CallSignStarLordCalc(out string[] pCuspSignLord, out string[] pCuspStarLord)
        {
            pCuspSignLord = pCuspStarLord = null;
            try
            {
                CalcCuspLordNames();
                pCuspSignLord = SignLordNames;
                pCuspStarLord = StarLordNames;
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>For each planet 1 to 9, the cusps whose sign lord it is (SignLordNames) and those whose star lord it is (StarLordNames), as comma lists.</summary>
        internal void CalcCuspLordNames()
        {
            CalcCuspLords();
            for (byte planet = 1; planet <= 9; planet++)
            {
                // Both strings are reset before appending, and the Length check puts commas only
                // between entries. Example: a planet that is CuspLord of cusps 2 and 9 gets "2,9".
                SignLordNames[planet] = StarLordNames[planet] = string.Empty;
                for (int cusp = 1; cusp <= 12; cusp++)
                {
                    if (CuspLord[cusp] == planet) SignLordNames[planet] += (SignLordNames[planet].Length > 0 ? "," : "") + cusp;
                    if (CuspNakshatraLord[cusp] == planet) StarLordNames[planet] += (StarLordNames[planet].Length > 0 ? "," : "") + cusp;
                }
            }
        }

        /// <summary>Places the Ascendant (in cusp 1) and the planets in the KP cusps (ActiveSet.PlanetIncusp) for the chart's KP number.</summary>
        internal void KP_Cuspal_Chart()
        {
            // CuspCal fills only PlanetIncusp 1 to 12, so slot 0 is set to cusp 1 afterwards.
            CuspCal(GlobalFunction.gPackageType == 6 ? GlobalFunction.ActiveSet.KPNo : (short)0);
            GlobalFunction.ActiveSet.PlanetIncusp[0] = 1;
        }

        /// <summary>
        /// Copies the cusp number and the 0-based band of planets 1 to 9; slot 0 of both outputs
        /// stays 0.
        /// </summary>
        public void CallOccupantsCalc(out byte[] pCusp, out byte[] pSign)
        {
            pCusp = new byte[10];
            pSign = new byte[10];
            try
            {
                for (int i = 1; i <= 9; i++)
                {
                    pCusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[i];
                    pSign[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// For each planet i, looks up its NakshatraLord (a planet number) and reports the cusps
        /// that lord is SignLord and StarLord of, plus the cusp the lord occupies. Example:
        /// NakshatraLord[4] = 7 reads SignLordNames[7], StarLordNames[7] and PlanetIncusp[7].
        /// </summary>
        public void CallDepositedInStarCalc(out string[] pCuspSignLord, out string[] pCuspStarLord, out string[] pPlanetIncusp)
        {
            pCuspSignLord = new string[10];
            pCuspStarLord = new string[10];
            pPlanetIncusp = new string[10];
            try
            {
                CalcCuspLordNames();
                for (int i = 1; i <= 9; i++)
                {
                    pCuspSignLord[i] = SignLordNames[GlobalFunction.ActiveSet.NakshatraLord[i]];
                    pCuspStarLord[i] = StarLordNames[GlobalFunction.ActiveSet.NakshatraLord[i]];
                    pPlanetIncusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[GlobalFunction.ActiveSet.NakshatraLord[i]].ToString();
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// Same lookup as CallDepositedInStarCalc, keyed by each planet's SubLord instead of its
        /// NakshatraLord.
        /// </summary>
        public void DispDepositedInSub(out string[] pCuspSignLord, out string[] pCuspStarLord, out string[] pPlanetIncusp)
        {
            pCuspSignLord = new string[10];
            pCuspStarLord = new string[10];
            pPlanetIncusp = new string[10];
            try
            {
                CalcCuspLordNames();
                for (int i = 1; i <= 9; i++)
                {
                    pCuspSignLord[i] = SignLordNames[GlobalFunction.ActiveSet.SubLord[i]];
                    pCuspStarLord[i] = StarLordNames[GlobalFunction.ActiveSet.SubLord[i]];
                    pPlanetIncusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[GlobalFunction.ActiveSet.SubLord[i]].ToString();
                }

            }
            catch (Exception exception)
            {

            }
        }
        /// <summary>
        /// Rows 0 to 9 with 12 columns each, allocated by CallPlanetSignCalc; row 0 is never
        /// filled.
        /// </summary>
        sbyte[][] PlanetSignificators;
        /// <summary>
        /// For each planet 1 to 9, scans houses 0 to 11 in the weight table and classifies nonzero
        /// weights: above 1 is class 1, 0.75 to 1 is class 2, below 0.75 is class 3. Each hit is
        /// stored as the house number plus 0, 12 or 24, packed from column 0. Example: weight 0.75
        /// in house index 4 stores 5 + 12 = 17.
        /// </summary>
        internal void CalcPlanetSignificators(ref sbyte[][] prtplnsigs)
        {
            sbyte i;
            sbyte j, x;
            float[][] xplndeg;
            float sum;

            try
            {
                // 12 house rows by 10 planet columns, zero-filled because the weights are
                // accumulated by adding.
                xplndeg = new float[12][];
                for (i = 0; i < (xplndeg.Length); i++)
                    xplndeg[i] = new float[10];

                CalcSignificatorWeights(ref xplndeg);

                for (i = 1; i <= 9; i++)
                {
                    x = 0;
                    for (j = 0; j <= 11; j++)
                    {

                        sum = xplndeg[j][i];
                        sbyte xdm = 0;
                        if (sum != 0)
                        {
                            if (sum > 1)
                                xdm = 1;
                            else if (sum >= .75 && sum <= 1)
                                xdm = 2;
                            else if (sum < .75)
                                xdm = 3;

                        }
                        if (xdm != 0)
                        {
                            sbyte pxtVal = (sbyte)(j + 1);
                            if (xdm == 2)
                                pxtVal = (sbyte)(pxtVal + 12);
                            if (xdm == 3)
                                pxtVal = (sbyte)(pxtVal + 24);

                            prtplnsigs[i][x] = pxtVal;
                            x = (sbyte)(x + 1);
                        }
                    }
                }
            }
            catch (Exception exception)
            {

            }

        }


        /// <summary>
        /// Reruns CuspCal through a throwaway instance, which writes only ActiveSet, so cusps and
        /// PlanetIncusp are current. It then adds to pdeg[house][planet]: 0.75 for each planet in
        /// the cusp and 0.25 for the lord of the cusp's band. It also adds 1 for each planet whose
        /// NakshatraLord occupies the cusp, and 0.5 for each planet whose NakshatraLord is that
        /// band lord. Callers must pass zeroed arrays.
        /// </summary>
        internal void CalcSignificatorWeights(ref float[][] pdeg)
        {
            byte[] arxrasi;
            short i, j, k;

            try
            {
                if (GlobalFunction.gPackageType == 6)
                {
                    new House_KP() { }.CuspCal(GlobalFunction.ActiveSet.KPNo);
                }
                else
                {
                    new House_KP() { }.CuspCal(0);
                }

                arxrasi = new byte[12];
                for (i = 0; i <= 11; i++)
                {
                    // 1-based band of each cusp, indexed 0 to 11 for cusps 1 to 12.
                    arxrasi[i] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[i + 1] / 30) + 1);
                }
                for (j = 0; j <= 11; j++)
                {
                    k = -1;
                    for (i = 1; i <= 9; i++)
                    {
                        int xl;
                        if (j + 1 == GlobalFunction.ActiveSet.PlanetIncusp[i])
                            xl = i;
                        else
                            xl = -1;
                        if (xl != -1)
                            pdeg[j][i] = pdeg[j][i] + .75f;
                        // Runs once per house, because i takes the value 1 exactly once.
                        if (i == 1)
                        {
                            k = Astronomy.RLord(arxrasi[j]);
                            pdeg[j][k] = pdeg[j][k] + .25f;
                        }


                        for (int tmpPlnNo = 1; tmpPlnNo <= 9; tmpPlnNo++)
                        {
                            // xl is -1 for a non-occupant, and a byte NakshatraLord never equals
                            // -1, so only stars of occupants earn the +1. Example: planet 2 whose
                            // NakshatraLord is occupant 4 gets 1 and lands in class 2.
                            if (xl == GlobalFunction.ActiveSet.NakshatraLord[tmpPlnNo])
                            {
                                pdeg[j][tmpPlnNo] = pdeg[j][tmpPlnNo] + 1;
                            }
                            if (i == 1 && k == GlobalFunction.ActiveSet.NakshatraLord[tmpPlnNo])
                            {
                                pdeg[j][tmpPlnNo] = pdeg[j][tmpPlnNo] + .5f;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// 12 house rows with 10 columns, allocated by CallHouseSignCalc.
        /// </summary>
        sbyte[][] HouseSignificators;
        /// <summary>
        /// For each house 0 to 11, lists the planets 1 to 9 with nonzero weight, using the same
        /// three classes as CalcPlanetSignificators but encoded as the planet number plus 0, 9 or
        /// 18. Entries are packed from column 0 and the remaining columns stay 0. Example: planet 6
        /// with weight 0.25 stores 24.
        /// </summary>
        internal void CalcHouseSignificators(ref sbyte[][] prtsigs)
        {
            byte i, j;
            sbyte x;
            float[][] xplndeg;
            float sum;

            try
            {
                xplndeg = new float[12][];
                for (i = 0; i < 12; i++)
                    xplndeg[i] = new float[10];

                CalcSignificatorWeights(ref xplndeg);

                for (i = 0; i <= 11; i++)
                {
                    x = 0;
                    for (j = 1; j <= 9; j++)
                    {
                        sum = xplndeg[i][j];
                        sbyte xdm = 0;
                        if (sum != 0)
                        {
                            if (sum > 1)
                            {
                                xdm = 1;
                            }
                            else if (sum >= .75 && sum <= 1)
                            {
                                xdm = 2;
                            }
                            else if (sum < .75)
                            {
                                xdm = 3;
                            }
                        }
                        if (xdm != 0)
                        {
                            sbyte pxtVal = (sbyte)j;
                            if (xdm == 2)
                                pxtVal = (sbyte)(pxtVal + 9);

                            if (xdm == 3)
                                pxtVal = (sbyte)(pxtVal + 18);

                            prtsigs[i][x] = pxtVal;
                            x = (sbyte)(x + 1);
                        }
                    }

                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// A fresh array is built on every call and stored in the field, so arrays returned earlier
        /// are not overwritten.
        /// </summary>
        public void CallHouseSignCalc(out sbyte[][] pHouseSig)
        {
            byte i = 0;
            HouseSignificators = new sbyte[12][];
            for (i = 0; i < 12; i++)
                HouseSignificators[i] = new sbyte[10];
            CalcHouseSignificators(ref HouseSignificators);

            pHouseSig = HouseSignificators;
        }

        /// <summary>
        /// Allocates rows of 12 to hold up to one entry per house; row 0 stays empty because
        /// CalcPlanetSignificators starts at planet 1.
        /// </summary>
        public void CallPlanetSignCalc(out sbyte[][] pPlanetSig)
        {
            byte i = 0;
            PlanetSignificators = new sbyte[10][];
            for (i = 0; i < 10; i++)
                PlanetSignificators[i] = new sbyte[12];
            CalcPlanetSignificators(ref PlanetSignificators);
            pPlanetSig = PlanetSignificators;
        }

        /// <summary>
        /// For planets 1 to 12, gives the 0-based band, the degree within the band, and the lord of
        /// the 1-based band from RLord.
        /// </summary>
        public void CallPlanetsSubCalc(out double[] pPlnDeg, out byte[] pRasi, out byte[] pRasiLord)
        {
            int i;
            pPlnDeg = null;
            pRasi = pRasiLord = null;
            try
            {
                pPlnDeg = new double[13];
                pRasi = new byte[13];
                pRasiLord = new byte[13];
                for (i = 1; i <= 12; i++)
                {
                    pRasi[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
                    pPlnDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30);
                    pRasiLord[i] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[i]);
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Collects seven values in this order: the NakshatraLord and band lord of position 0, the
        /// same two for position 2, a day index, and the SubLord of positions 0 and 2.
        /// </summary>
        public void CallRulingPlanetsCalc(out byte[] pRulingPlanets)
        {
            Astronomy astronomy;
            pRulingPlanets = null;
            try
            {
                astronomy = new Astronomy();
                pRulingPlanets = new byte[7];
                pRulingPlanets[0] = GlobalFunction.ActiveSet.NakshatraLord[0];
                pRulingPlanets[1] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                pRulingPlanets[2] = GlobalFunction.ActiveSet.NakshatraLord[2];
                pRulingPlanets[3] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[2]);
                // Maps DayNumber(DOB) to 1 to 7 as ((n - 1) mod 7) + 1. Example: n = 10 gives 3.
                pRulingPlanets[4] = (byte)(Astronomy.Modulo(astronomy.DayNumber(GlobalFunction.ActiveSet.DOB) - 1, 7) + 1);
                pRulingPlanets[5] = GlobalFunction.ActiveSet.SubLord[0];
                pRulingPlanets[6] = GlobalFunction.ActiveSet.SubLord[2];
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Builds rows 1 to 249; slot 0 of each output is unused. Each row has a start and an end
        /// within a band, the band lord, and two pb entries. The row index splits into a block of
        /// 83 (adding 120 degrees) and a position. Positions 22 and 62 are fixed at 30 and 90
        /// degrees, and the rest are renumbered 0 to 80 and split as g = n / 9 and f = n mod 9.
        /// </summary>
        public void KPTables(out int[] pVal1, out int[] pVal2, out int[] pVal3, out byte[] pRasi, out double[] pFromDeg, out double[] pToDeg)
        {
            pVal1 = new int[250];
            pVal2 = new int[250];
            pVal3 = new int[250];
            pRasi = new byte[250];
            pFromDeg = new double[250];
            pToDeg = new double[250];

            // The nine pa entries sum to 120, so a full run of nine from any g spans 120 / 9 =
            // 40/3 degrees, matching the g step.
            ushort[] pa = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };

            ushort[] pb = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };

            ushort j;
            double i, e;
            double f = 0, g = 0;
            double d;
            for (j = 1; j <= 249; j++)
            {
                i = j;
                i = (i - 1) % 249;
                d = (int)(i / 83);
                i = i % 83;
                // Positions 22 and 62 do not recompute f or g, so pVal2 and pVal3 repeat the
                // values left by the previous computation of f and g.
                if (i == 22)
                {
                    e = 30;
                }
                else if (i == 62)
                {
                    e = 90;
                }
                else
                {
                    // Removes the two fixed positions from the count: 23 to 61 become 22 to 60 and
                    // 63 to 82 become 61 to 80.
                    if (i > 21)
                        i--;
                    if (i > 61)
                        i--;

                    f = i % 9;
                    g = (int)(i / 9);
                    i = 0;
                    for (int n = 0; n < f; n++)
                    {
                        i += pa[(int)((g + n) % 9)];
                    }
                    // Start = g × 40/3 plus the sum of f consecutive pa entries, beginning at g
                    // and wrapping modulo 9, divided by 9. Example: j = 2 gives g = 0, f = 1 and
                    // start pa[0] / 9.
                    e = (g * 40 / 3) + (i / 9);
                    // After this line f indexes pb for the third value, offset from g by the
                    // original f.
                    f = (g + f) % 9;

                }

                e = e + d * 120;
                i = (int)(e / 30);
                // The cast truncates e / 30 + 1 to a 1-based band for RLord, while pRasi keeps the
                // 0-based band.
                d = Astronomy.RLord((byte)(e / 30 + 1));
                e = Astronomy.Modulo(e, 30);
                pVal1[j] = (int)d;
                pVal2[j] = (int)pb[(int)g];
                pVal3[j] = (int)pb[(int)f];
                pRasi[j] = (byte)i;
                pFromDeg[j] = e;

                // Recomputes the same start for row j + 1 to give this row's end. For j = 249 the
                // index wraps to row 1, whose start is 0.
                i = (j + 1);
                i = (i - 1) % 249;
                d = (int)(i / 83);
                i = i % 83;
                if (i == 22)
                {
                    e = 30;
                }
                else if (i == 62)
                {
                    e = 90;
                }
                else
                {
                    if (i > 21)
                        i--;
                    if (i > 61)
                        i--;

                    f = i % 9;
                    g = (int)(i / 9);
                    i = 0;
                    for (int n = 0; n < f; n++)
                    {
                        i += pa[(int)((g + n) % 9)];
                    }
                    e = (g * 40 / 3) + (i / 9);
                    f = (g + f) % 9;

                }
                e = e + d * 120;
                i = (int)(e / 30);
                d = Astronomy.RLord((byte)(e / 30 + 1));
                e = Astronomy.Modulo(e, 30);
                pToDeg[j] = e;
            }
        }

        /// <summary>
        /// Computes (PlanetDegree[0] + PlanetDegree[2] - PlanetDegree[1]) mod 360 and returns the
        /// degree within the band and the 1-based band. Example: 100 + 200 - 50 = 250 gives degree
        /// 10 in band 9.
        /// </summary>
        public void CallFortuna(out double fortunaDeg, out byte fortunaRasi)
        {

            fortunaDeg = 0;
            fortunaRasi = 0;

            double FortunaATM = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[0] + GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360);
            fortunaDeg = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[0] + GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 30);
            fortunaRasi = (byte)(Math.Floor(FortunaATM / 30) + 1);
        }
    }
}
