/*
 * Computes several derived chart values from the shared GlobalFunction.ActiveSet: a 1-to-7 ranking
 * of planets by degree within their sign, three per-planet state codes, two per-planet strength
 * figures, six derived sign-and-degree points, and eleven derived longitudes with dignity flags.
 * Every method reads its inputs from ActiveSet instead of from parameters, returns its results
 * only through out arrays, and allocates those arrays before its try block. Any exception is
 * swallowed, so a caller may get arrays that are only partly filled. The upagraha methods also
 * overwrite GlobalFunction.EphemerisSettings and GlobalFunction.Lmt and set ActiveSet.OptSunRise
 * to false while they work.
 */
using System;

namespace DallaRa
{
    /// <summary>
    /// Has no fields: every result comes from ActiveSet, so the order and timing of calls matter
    /// only through that shared state.
    /// </summary>
    public class Jamini
    {
        //       Charakaraka
        public void CallKarakCalc(out short[] pKaraka)
        {
            // Fills pKaraka so that pKaraka[planet] is that planet's rank from 1 to 7, where 1
            // goes to the planet with the highest degree within its sign; slots 8 and 9 are set to
            // 8 and 9, and slot 0 stays 0.
            double[] WDKaraka;
            short n;
            // Allocated before the try so the caller always receives a 10-element array, even if a
            // later step throws.
            pKaraka = new short[10];

            try
            {
                WDKaraka = new double[8];

                //        KARAKA CALCULATION
                for (n = 1; n <= 7; n++)
                {
                    // Only the position within the sign counts, so 95° and 5° both sort as 5°;
                    // index 0 of WDKaraka is never used.
                    WDKaraka[n] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n], 30.0D);
                }
                // Selection sort, highest first: pass n finds the largest remaining value and
                // gives that planet rank n. Example with in-sign degrees 12.5, 28, 5, 17, 28, 3, 9
                // for planets 1 to 7: planet 2 gets 1, planet 5 gets 2, planet 4 gets 3, planet 1
                // gets 4, planet 7 gets 5, planet 3 gets 6 and planet 6 gets 7.
                for (n = 1; n <= 7; n++)
                {
                    // The scan always starts from planet 1, even after planet 1 has been ranked;
                    // its -1 then loses to any remaining value, which is at least 0. Because the
                    // test is a strict >, a tie goes to the lower planet number.
                    double i = WDKaraka[1];
                    short m, j = 1;
                    for (m = 2; m <= 7; m++)
                    {
                        if (WDKaraka[m] > i)
                        {
                            j = m; i = WDKaraka[m];
                        }
                    }
                    pKaraka[j] = n;
                    // -1 removes the ranked planet from later passes, since every unranked value
                    // is at least 0.
                    WDKaraka[j] = -1;
                } //end of sorting the planets by degree

                //end of KARAKA CALCULATION

                pKaraka[8] = 8; pKaraka[9] = 9;

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; pKaraka keeps whatever ranks were written before the
                // failure.
                return;
            }

        }
        //       Avasthas
        public void CallAvasthaCalc(out System.SByte[] pBaladi,
                    out System.SByte[] pDeeptadi, out System.SByte[] pSayanadi)
        {
            // Produces three code arrays indexed by planet 1 to 9, with index 0 left at 0. The
            // blocks must run in this order because the last block reuses wdDegPla from the first.
            byte[] DignityPlanets;
            double[] wdDegPla;

            System.SByte j, m, k;
            System.SByte sbteMiti;

            // All three outputs exist before the try, so a caller still receives 10-element arrays
            // if a calculation throws.
            pBaladi = new System.SByte[10];
            pDeeptadi = new System.SByte[10];
            pSayanadi = new System.SByte[10];

            try
            {
                DignityPlanets = new byte[10];
                wdDegPla = new double[10];
                Teva tTeva = new Teva();

                //    BALADI CALCULATION
                for (k = 1; k <= 9; k++)
                {
                    // wdDegPla holds each planet's degree within its sign and is read again by the
                    // final block of this method.
                    wdDegPla[k] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[k], 30.0D);
                }

                for (k = 1; k <= 9; k++)
                {
                    // Splits the sign into five 6° parts, giving 0 to 4; for example, 13° gives 2
                    // and 25° gives 4.
                    sbteMiti = (System.SByte)System.Math.Floor(wdDegPla[k] / 6);
                    m = (System.SByte)(GlobalFunction.ActiveSet.Rasi[k] % 2);

                    // An even Rasi value reverses the count, so 25° becomes 0 instead of 4, while
                    // 13° stays 2 in either case.
                    if (m == 0)
                    {
                        sbteMiti = (System.SByte)(4 - sbteMiti);
                    }
                    pBaladi[k] = sbteMiti;
                } //end of BALADI CALCULATION

                //       DEEPTADI CALCULATION
                tTeva.GetPlacement(ref DignityPlanets, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
                for (k = 1; k <= 9; k++)
                {
                    // The tests run in priority order: combustion first, then dignity codes 1, 2
                    // or 3, 4, 6 and 7, which map to 0, 1, 2, 7 and 6. Any other code falls
                    // through to a count of signs from Rasi[0].
                    m = 0;

                    // A positive Combust value forces 8, whatever dignity code GetPlacement
                    // returned.
                    if (GlobalFunction.ActiveSet.Combust[k] > 0)
                    {
                        m = 8;
                    }
                    else if (DignityPlanets[k] == 1)
                    {
                        m = 0;
                    }
                    else if (DignityPlanets[k] == 3 || DignityPlanets[k] == 2)
                    {
                        m = 1;
                    }
                    else if (DignityPlanets[k] == 4)
                    {
                        m = 2;
                    }
                    else if (DignityPlanets[k] == 6)
                    {
                        m = 7;
                    }
                    else if (DignityPlanets[k] == 7)
                    {
                        m = 6;
                    }
                    else
                    {
                        // Counts signs from Rasi[0] to the planet's Rasi, so j is 1 when they are
                        // equal; for example, Rasi[k]=5 and Rasi[0]=2 give 3+1=4.
                        j = (System.SByte)(Astronomy.Modulo((GlobalFunction.ActiveSet.Rasi[k] - GlobalFunction.ActiveSet.Rasi[0]), 12.0D) + 1.0D);

                        // Counts 1, 8, 10 and 11 give 5; counts 2, 7, 9 and 12 give 3; counts 3 to
                        // 6 give 4.
                        switch (j)
                        {
                            case 1:
                            case 8:
                            case 10:
                            case 11:
                                m = 5;
                                break;
                            case 2:
                            case 7:
                            case 9:
                            case 12:
                                m = 3;
                                break;
                            default:
                                m = 4;
                                break;
                        } //end select
                    } //end if

                    pDeeptadi[k] = m;
                }
                //end of DEEPTADI CALCULATION

                //        SAYANADI CALCULATION
                System.SByte n, p;
                double wdTime;

                // This block combines each planet's Nakshatra value, planet number and one-ninth
                // segment of its sign with Nakshatra[2], the TimeToGhati value of the birth time
                // and the Rasi[0] value.
                Astronomy oTime = new Astronomy();

                //       Nak(1) = meelanam
                m = (System.SByte)GlobalFunction.ActiveSet.Nakshatra[2];
                // wdTime can be fractional, so the sum below is a double until it is reduced
                // modulo 12.
                wdTime = oTime.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

                //       rasi(0) = lagna
                sbteMiti = (System.SByte)GlobalFunction.ActiveSet.Rasi[0];

                for (k = 1; k <= 9; k++)
                {
                    n = (System.SByte)GlobalFunction.ActiveSet.Nakshatra[k];
                    j = k;
                    // Divides the sign into nine parts of about 3.33° each, numbered 1 to 9; 8°
                    // gives floor(2.4+1)=3.
                    p = (System.SByte)System.Math.Floor((wdDegPla[k] / 3.333333) + 1);
                    // Example: Nakshatra[k]=4, k=3, p=3, m=5, wdTime=20.5 and Rasi[0]=2 give
                    // 36+5+20.5+2-1=62.5; 62.5 modulo 12 is 2.5, and the cast to SByte truncates
                    // it to 2.
                    n = (System.SByte)Astronomy.Modulo((n * j * p + m + wdTime + sbteMiti - 1), 12);
                    pSayanadi[k] = n;
                }
                //end of SAYANADI CALCULATION

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; entries not yet computed remain 0.
                return;
            }

        }
        //       Rashmi
        public void CallRashmiCalc(out float[] pKIRAN, out float[] pISTR)
        {
            // Produces two values per planet: pKIRAN for planets 1 to 7, scaled by dignity and set
            // to zero by combustion, and pISTR, which averages a SHAD[19] score with the planet's
            // position inside its bhava; slot 0 stays 0.
            Teva o_teva = new Teva();
            Astronomy oAstro = new Astronomy();
            House_KP tKPBhav = new House_KP();

            // Multipliers indexed by fCol4, so every fCol4 value must lie between 0 and 8; index 0
            // yields a zero result.
            float[] fCol1 = { 0, 3, 2, 1.5F, (float)1.333333,
			1.2F, 1, (float)0.5, (float)0.4 };
            // Per-planet reference longitudes; only entries 1 to 7 are read.
            int[] fCol2 = { 0, 10, 33, 298, 165, 95, 357, 200, 75, 255 };
            // Per-planet maximum for pKIRAN, which is reached when the planet sits exactly on its
            // fCol2 longitude.
            byte[] fCol3 = { 0, 10, 9, 5, 5, 7, 8, 5 };
            byte[] fCol4 = new byte[8];
            byte[] fCol5 = new byte[13];
            double[] fCol6 = new double[7];
            double[] fCol7 = new double[10];

            byte n, j, k;
            double wdDist, wdDegGha, wdCal;
            // Despite the name, this array receives the dignity codes from GetPlacement, not
            // signs.
            byte[] sbteRasi = new byte[10];

            pKIRAN = new float[10];
            pISTR = new float[10];

            try
            {
                oAstro.SetAstroData();
                o_teva.GetPlacement(ref sbteRasi, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);

                //start main calculation
                if (!GlobalFunction.ActiveSet.ShadBalaCalcFlag)
                {
                    // Shadvarga runs only when ShadBalaCalcFlag is not set, before SHAD[19] is
                    // read below.
                    oAstro.Shadvarga();
                }
                // FillBhava fills tKPBhav.BhavaStart and BhavaMiddle from Cusp[1] and Cusp[10];
                // the fCol7 loop reads both arrays.
                tKPBhav.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);

                for (k = 0; k < 7; k++)
                {
                    // Shifts SHAD[19] entries 1 to 7 to zero-based fCol6[0..6], so planet n reads
                    // fCol6[n - 1] later.
                    fCol6[k] = GlobalFunction.ActiveSet.SHAD[19][k + 1];
                }

                for (n = 0; n <= 12; n++)
                {
                    // Converts all 13 Rasi entries to 0-based sign numbers; the +1 at 231 turns
                    // them back for RLord.
                    fCol5[n] = (byte)(GlobalFunction.ActiveSet.Rasi[n] - 1);
                }

                for (n = 1; n <= 7; n++)
                {
                    // Dignity codes 0 to 3 index fCol1 directly; higher codes are replaced by 6
                    // minus the FriendTemporary entry between the lord of the planet's sign and
                    // the planet.
                    if (sbteRasi[n] <= 3)
                    {
                        fCol4[n] = sbteRasi[n];
                    }
                    else
                    {
                        fCol4[n] = (byte)(6 - GlobalFunction.ActiveSet.FriendTemporary[Astronomy.RLord((byte)(fCol5[n] + 1))][n]);
                    }
                }

                for (n = 1; n <= 7; n++)
                {
                    // Distance from the reference longitude, folded into 0 to 180 so that both
                    // sides count the same.
                    wdDist = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n] - fCol2[n], 360D);
                    if (wdDist > 180)
                    {
                        wdDist = 360 - wdDist;
                    }

                    // Linear falloff: planet 1 at 100° is 90° from its reference of 10°, so the
                    // value is 10*(180-90)/180 = 5; with dignity code 1 it is then scaled by 3 to
                    // 15.
                    pKIRAN[n] = (float)(fCol3[n] * (180 - wdDist)
                                / 180);

                    // Planets 6 and 7 are always scaled and never set to zero, whatever their
                    // Combust value.
                    if (n != 7 && n != 6)
                    {
                        if (GlobalFunction.ActiveSet.Combust[n] <= 0)
                        {
                            pKIRAN[n] = fCol1[fCol4[n]] * pKIRAN[n];
                        }
                        else
                        {
                            pKIRAN[n] = 0;
                        }
                    }
                    else
                    {
                        pKIRAN[n] = fCol1[fCol4[n]] * pKIRAN[n];
                    }
                }

                // Planets 8 and 9 have no table entries and are fixed at 0.
                pKIRAN[8] = 0;
                pKIRAN[9] = 0;

                // For each planet the loop looks for the half-bhava that contains it and records,
                // as a floored percentage, how much of that half still lies ahead of it; if no
                // half matches, fCol7 stays 0.
                for (n = 1; n <= 9; n++)
                {
                    for (j = 0; j <= 11; j++)
                    {
                        wdDist = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n] - tKPBhav.BhavaStart[j + 1], 360D);
                        wdDegGha = Astronomy.Modulo(tKPBhav.BhavaMiddle[j + 1] - GlobalFunction.ActiveSet.PlanetDegree[n], 360D);

                        // First half, from BhavaStart to BhavaMiddle: with start 40, middle 55 and
                        // the planet at 50, the distances are 10 and 5, so floor(5*100/15) = 33.
                        if (wdDist <= 30 && wdDegGha <= 30)
                        {
                            fCol7[n] = Math.Floor((wdDegGha * 100) /
                                       Astronomy.Modulo(tKPBhav.BhavaMiddle[j + 1] -
                                       tKPBhav.BhavaStart[j + 1], 360.0D));
                            break;
                        }
                        else
                        {
                            wdDist = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n] - tKPBhav.BhavaMiddle[j + 1], 360D);
                            // k wraps 11 to 0, so the twelfth bhava's second half ends at
                            // BhavaStart[1].
                            k = (byte)(Astronomy.Modulo(j + 1, 12.0D));

                            if (k < 12)
                            {
                                wdDegGha = Astronomy.Modulo(tKPBhav.BhavaStart[k + 1] - GlobalFunction.ActiveSet.PlanetDegree[n], 360D);

                                if (wdDist <= 30 && wdDegGha <= 30)
                                {
                                    // Second half, from BhavaMiddle to the next BhavaStart: with
                                    // middle 55, next start 70 and the planet at 60, the result is
                                    // floor(10*100/15) = 66.
                                    fCol7[n] = Math.Floor((wdDegGha * 100) /
                                    Astronomy.Modulo(tKPBhav.BhavaStart[k + 1] - tKPBhav.BhavaMiddle[j + 1], 360.0D));
                                    break;
                                }
                            }
                        }
                    }
                }

                for (n = 1; n <= 9; n++)
                {
                    if (n <= 7)
                    {
                        // Maps the SHAD[19] value onto a percentage scale: 7 gives floor(3*100/6)
                        // = 50, which is then averaged with fCol7; with fCol7 = 33 the result is
                        // floor(83/2) = 41.
                        pISTR[n] = (float)Math.Floor((fCol6[n - 1] - 4) * 100 / 6);
                        pISTR[n] = (float)Math.Floor((pISTR[n] + fCol7[n]) / 2);
                    }
                    else
                    {
                        // Planets 8 and 9 have no SHAD[19] entry, so only the position percentage
                        // is used.
                        pISTR[n] = Convert.ToSingle(fCol7[n]);
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; both arrays keep whatever was written before the
                // failure.
                return;
            }

        }

        //      Panchapadhis
        public void CallPranpadaCalc(out byte[] pHLRasi, out double[] pHLDeg)
        {
            // Computes six derived points, each stored as a 0-based sign in pHLRasi and a degree
            // within that sign in pHLDeg, all built from the TimeToGhati value of the birth time
            // plus chart longitudes. Slot 5 depends on slot 4, so slot 4 must be computed first.
            Astronomy ast = new Astronomy();
            byte n;
            byte[] rasi;
            double wdTime, wdHighLong, wdDeg;

            pHLRasi = new byte[6];
            pHLDeg = new double[6];

            try
            {
                rasi = new byte[13];

                // wdTime is multiplied by a different rate for each point: 12, 6, 30 and 120.
                wdTime = ast.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

                for (n = 0; n <= 12; n++)
                {
                    // Zero-based signs; only rasi[0] and rasi[1] are read below.
                    rasi[n] = (byte)(GlobalFunction.ActiveSet.Rasi[n] - 1);
                }

                wdHighLong = wdTime * 12;

                // The parity of rasi[0] selects the base longitude: an even rasi[0] picks
                // PlanetDegree[1] and an odd one picks PlanetDegree[0]. With wdTime 10, rasi[0]=1
                // and PlanetDegree[0]=45, the point is 165°, giving sign 5 at 15°.
                wdHighLong = Astronomy.Modulo(wdHighLong + GlobalFunction.ActiveSet.PlanetDegree[(short)Astronomy.Modulo(rasi[0] + 1, 2.0D)], 360.0D);

                pHLRasi[4] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[4] = Astronomy.Modulo(wdHighLong, 30.0D);

                // Slot 5 starts from slot 4's longitude, mirrored as 360 minus the value when slot
                // 4's sign is odd; pHLRasi[4] must already be set for this test.
                if (Astronomy.Modulo(pHLRasi[4], 2.0D) == 1)
                {
                    wdHighLong = 360 - wdHighLong;
                }
                // The PlanetDegree[0] value is mirrored in the same way when rasi[0] is odd.
                if (Astronomy.Modulo(rasi[0], 2.0D) == 1)
                {
                    wdDeg = 360 - GlobalFunction.ActiveSet.PlanetDegree[0];
                }
                else
                {
                    wdDeg = GlobalFunction.ActiveSet.PlanetDegree[0];
                }

                // Subtracts when exactly one of the two signs is odd and adds otherwise.
                // Continuing the example at 346: 195 and 315 are added to give 150°, which lies in
                // odd sign 5 and so is mirrored to 210, giving sign 7 at 0°.
                if (Astronomy.Modulo(pHLRasi[4], 2.0D) + Astronomy.Modulo(rasi[0], 2.0D) == 1)
                {
                    wdHighLong = Astronomy.Modulo(wdHighLong - wdDeg, 360.0D);
                }
                else
                {
                    wdHighLong = Astronomy.Modulo(wdHighLong + wdDeg, 360.0D);
                }

                // A final mirror is applied when the combined result lands in an odd sign.
                if (Astronomy.Modulo(System.Math.Floor(wdHighLong / 30), 2.0D) == 1)
                {
                    wdHighLong = 360 - wdHighLong;
                }

                pHLRasi[5] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[5] = Astronomy.Modulo(wdHighLong, 30.0D);

                //      bhrigu+++++++++++++++++
                wdHighLong = wdTime * 6;
                // Same base choice as slot 4, but with half the time rate.
                wdHighLong = Astronomy.Modulo(wdHighLong + GlobalFunction.ActiveSet.PlanetDegree[(short)Astronomy.Modulo(rasi[0] + 1, 2.0D)], 360.0D);

                pHLRasi[1] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[1] = Astronomy.Modulo(wdHighLong, 30.0D);

                //      trisphuta++++++++++++++
                wdHighLong = wdTime * 30;
                // Always uses PlanetDegree[1], regardless of the parity of rasi[0].
                wdHighLong = Astronomy.Modulo(wdHighLong + GlobalFunction.ActiveSet.PlanetDegree[1], 360.0D);

                pHLRasi[2] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[2] = Astronomy.Modulo(wdHighLong, 30.0D);

                //      chatusphuta+++++++++++++
                wdHighLong = Astronomy.Modulo((wdTime * 120) + GlobalFunction.ActiveSet.PlanetDegree[1] + 120 *
                             (3 - Astronomy.Modulo(rasi[1], 3.0D)), 360.0D);

                // The offset adds 120° times (3 minus rasi[1] modulo 3); with wdTime 10,
                // PlanetDegree[1]=100 and rasi[1]=4 this gives 1200+100+240 = 1540, which is 100°
                // modulo 360, so sign 3 at 10°.
                pHLRasi[0] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[0] = Astronomy.Modulo(wdHighLong, 30.0D);

                wdHighLong = 0;

                // Picks, among planets 1 to 8, the one with the largest degree within its sign;
                // the first such planet wins a tie. If every value is exactly 0, wdDeg keeps the
                // value set during the slot 5 calculation.
                for (n = 1; n <= 8; n++)
                {
                    if (Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n], 30.0D) > wdHighLong)
                    {
                        wdHighLong = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[n], 30.0D);
                        wdDeg = GlobalFunction.ActiveSet.PlanetDegree[n];
                    }
                }

                // Multiplies that planet's full longitude by 9: 95° gives 855, which is 135°
                // modulo 360, so sign 4 at 15°.
                wdHighLong = Astronomy.Modulo(wdDeg * 9, 360.0D);

                pHLRasi[3] = (byte)System.Math.Floor(wdHighLong / 30);
                pHLDeg[3] = Astronomy.Modulo(wdHighLong, 30.0D);

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; unfinished slots stay at 0.
                return;
            }

        }
        //         Upagraha
        public void CallUpagrahaCalc(
          out double[] UPDEGREE,
          out byte[] UPPlnrashi,
          out byte[] Exal, out byte[] Plac)
        {
            // Builds up to 12 derived longitudes in UPdegree. Slot 0 copies PlanetDegree[0], slots
            // 6 to 10 are fixed offsets from PlanetDegree[1], slots 1 to 5 and 11 come from
            // house-cusp values computed at times inside the day or night, and slot 12 is 0. Each
            // is returned as a degree within its sign and a 0-based sign, with exaltation,
            // debilitation and placement flags for slots 0 to 10.
            double[] UPdegree;
            byte[] exaltPosn, debilPosn, plac_Posn, dayLord, upRasi;
            double DinLgn, dinSet, cfact;
            byte k;
            double dinDeg, dinPart, dinStart, upTime;
            TmType upTm = new TmType();
            short dwk;
            short wkday;
            short jd;
            double wdPas;
            Astronomy ast = new Astronomy();

            // The outputs are allocated before the try; Exal and Plac entries 11 and 12 are never
            // written and stay 0.
            UPDEGREE = new double[13];
            UPPlnrashi = new byte[13];
            Exal = new byte[13];
            Plac = new byte[13];

            try
            {
                UPdegree = new double[13];
                exaltPosn = new byte[11];
                debilPosn = new byte[11];
                plac_Posn = new byte[11];
                dayLord = new byte[8];
                upRasi = new byte[13];

                // Sets this ActiveSet flag to false before DayFromSunrise is called, and leaves it
                // false after the method returns.
                GlobalFunction.ActiveSet.OptSunRise = false;

                // day and the sunrise and sunset times of that day anchor every time computed
                // below.
                double day = ast.DayFromSunrise();
                DinLgn = ast.TimeNum(ast.SunRise(day));
                dinSet = ast.TimeNum(ast.SunSet(day));

                cfact = ast.DayNumber(GlobalFunction.ActiveSet.DOB) + 7306.0D;
                cfact += ((GlobalFunction.ActiveSet.TOB.Hour +
                       (GlobalFunction.ActiveSet.TOB.Minute +
                       GlobalFunction.ActiveSet.TOB.Second / 60.0D) / 60.0D +
                       (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D +
                       GlobalFunction.ActiveSet.dTCor) / 24);

                for (k = 0; k <= 12; k++)
                {
                    upRasi[k] = (byte)(GlobalFunction.ActiveSet.Rasi[k] - 1);
                }

                UPdegree[0] = GlobalFunction.ActiveSet.PlanetDegree[0];
                // Chained offsets: with PlanetDegree[1]=100, slot 6 is 233.333, slot 7 is 126.667,
                // slot 8 is 306.667, slot 9 is 53.333 and slot 10 is 70.
                UPdegree[6] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] +
                                            133.33333333, 360);
                UPdegree[7] = Astronomy.Modulo(360 - UPdegree[6], 360);
                UPdegree[8] = Astronomy.Modulo(180 + UPdegree[7], 360);
                UPdegree[9] = Astronomy.Modulo(360 - UPdegree[8], 360);
                UPdegree[10] = Astronomy.Modulo(16.66666666 + UPdegree[9], 360);

                for (k = 0; k <= 5; k++)
                {
                    // 99 is outside the 0 to 11 sign range, so slots 0 to 5 are never flagged as
                    // exalted or debilitated.
                    exaltPosn[k] = 99;
                    debilPosn[k] = 99;
                }

                exaltPosn[6] = 4; exaltPosn[7] = 7; exaltPosn[8] = 2;
                exaltPosn[9] = 8; exaltPosn[10] = 10;
                debilPosn[6] = 10; debilPosn[7] = 1; debilPosn[8] = 8;
                debilPosn[9] = 2; debilPosn[10] = 4;
                // plac_Posn[0] is also 99, so slot 0 never receives a placement flag.
                plac_Posn[0] = 99;
                plac_Posn[1] = 10;
                plac_Posn[2] = 9;
                plac_Posn[3] = 7;
                plac_Posn[4] = 8;
                plac_Posn[5] = 2;
                plac_Posn[6] = 9;
                plac_Posn[7] = 2;
                plac_Posn[8] = 8;
                plac_Posn[9] = 3;
                plac_Posn[10] = 3;

                // Local time in hours from the birth time, the longitude minus zone difference
                // divided by 15, and TCor; the result is also left in the global
                // GlobalFunction.Lmt.
                GlobalFunction.Lmt = (GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / (double)60F +
                     GlobalFunction.ActiveSet.TOB.Second / (double)3600F + (GlobalFunction.ActiveSet.dLongitude -
                     GlobalFunction.ActiveSet.dZone) / (double)15F + GlobalFunction.ActiveSet.TCor);

                // jd is 0 when Lmt falls between corrected sunrise and corrected sunset, and 1
                // otherwise.
                if (GlobalFunction.Lmt >= DinLgn + GlobalFunction.ActiveSet.TotCor && GlobalFunction.Lmt < dinSet + GlobalFunction.ActiveSet.TotCor)
                {
                    jd = 0;
                }
                else
                {
                    jd = 1;
                }

                // The span to divide is the daylight length, or 24 minus it at night.
                dinDeg = dinSet - DinLgn;
                if (jd == 1)
                {
                    dinDeg = 24.0D - dinDeg;
                }
                dinPart = dinDeg / 8.0D;
                // dwk is a weekday number in 0 to 6 derived from day, dZone and TCor; at night it
                // is shifted by 4.
                dwk = (short)(Astronomy.Modulo(day +
                       (GlobalFunction.ActiveSet.dZone / 360.0D) - GlobalFunction.ActiveSet.TCor / 24 - 1, 7));
                wkday = dwk;
                if (jd == 1)
                {
                    wkday = (short)Astronomy.Modulo(dwk + 4, 7);
                }

                // Times are counted from sunrise by day and from sunset by night.
                dinStart = DinLgn;
                if (jd == 1)
                {
                    dinStart = dinSet;
                }

                // dayLord entries 1 to 6 pair each slot with a weekday number; index 0 and index 7
                // are unused.
                dayLord[1] = 6;
                dayLord[2] = 0;
                dayLord[3] = 2;
                dayLord[4] = 4;
                dayLord[5] = 3;
                dayLord[6] = 6;

                for (k = 1; k <= 5; k++)
                {
                    // Takes the end of one eighth of the span. With a 12-hour span, dinPart is
                    // 1.5; wkday=2 and dayLord[1]=6 give ((6-2) mod 7 + 1) = 5, so the time is 7.5
                    // hours after dinStart.
                    upTime = (Astronomy.Modulo(dayLord[k] - wkday, 7) + 1) * dinPart + dinStart;
                    upTm.NumToTmType(upTime);
                    // Day count for the DOB at upTm, adjusted by day minus ActiveSet.DayNum.
                    wdPas = ast.Days(GlobalFunction.ActiveSet.DOB, upTm) + day - GlobalFunction.ActiveSet.DayNum;

                    // The global EphemerisSettings time is set to upTm before CalcHouseCusps runs
                    // for this instant; the reset at the end restores it.
                    GlobalFunction.EphemerisSettings.hour = upTm.Hour;
                    GlobalFunction.EphemerisSettings.min = upTm.Minute;
                    GlobalFunction.EphemerisSettings.sec = upTm.Second;

                    // A positive OptAyanamsaIndex adds CalcAyanamsa and CalcNutation and subtracts
                    // CalcCustomAyanamsa; otherwise the CalcHouseCusps value is used as it is.
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        UPdegree[k] = ast.CalcHouseCusps(wdPas) + ast.CalcAyanamsa(wdPas) + ast.CalcNutation(wdPas) - ast.CalcCustomAyanamsa(wdPas, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        UPdegree[k] = ast.CalcHouseCusps(wdPas);
                    }
                }

                dinPart = dinDeg / 30.0D;
                // After the loop k equals 6, so dayLord[6] is used here. With thirtieths of a
                // 12-hour span, dinPart is 0.4 and wkday=2 gives 4*4+2 = 18, so the time is 7.2
                // hours after dinStart.
                upTime = (Astronomy.Modulo(dayLord[k] - wkday, 7) * 4 + 2) * dinPart + dinStart;
                upTm.NumToTmType(upTime);
                wdPas = ast.Days(GlobalFunction.ActiveSet.DOB, upTm) + day - GlobalFunction.ActiveSet.DayNum;

                GlobalFunction.EphemerisSettings.hour = upTm.Hour;
                GlobalFunction.EphemerisSettings.min = upTm.Minute;
                GlobalFunction.EphemerisSettings.sec = upTm.Second;

                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    UPdegree[11] = ast.CalcHouseCusps(wdPas) + ast.CalcAyanamsa(wdPas) + ast.CalcNutation(wdPas) - ast.CalcCustomAyanamsa(wdPas, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    UPdegree[11] = ast.CalcHouseCusps(wdPas);
                }
                // Slot 12 is fixed at 0, so it always reports sign 0 at 0°.
                UPdegree[12] = 0;

                for (k = 0; k <= 12; k++)
                {
                    // Splits each longitude into a degree within its sign and a 0-based sign; for
                    // example, 70° gives sign 2 at 10°.
                    UPDEGREE[k] = Astronomy.Modulo(UPdegree[k], 30);
                    UPPlnrashi[k] = (byte)Math.Floor(UPdegree[k] / 30);
                }


                // Exaltation is tested before debilitation, so Exal is 1, 7 or 0; Plac is 2 on a
                // match and 0 otherwise.
                for (k = 0; k <= 10; k++)
                {
                    if (UPPlnrashi[k] == exaltPosn[k])
                    {
                        Exal[k] = 1;
                    }
                    else if (UPPlnrashi[k] == debilPosn[k])
                    {
                        Exal[k] = 7;
                    }
                    else
                    {
                        Exal[k] = 0;
                    }
                    if (UPPlnrashi[k] == plac_Posn[k])
                    {
                        Plac[k] = 2;
                    }
                    else
                    {
                        Plac[k] = 0;
                    }
                }

                //Re-set global hour values
                GlobalFunction.EphemerisSettings.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.EphemerisSettings.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.EphemerisSettings.sec = GlobalFunction.ActiveSet.TOB.Second;
                // Restores EphemerisSettings to the birth time and recomputes house cusps for the
                // birth moment. An exception earlier in the try skips this step, leaving the
                // settings at the last computed time.
                ast.CalcHouseCusps(ast.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; outputs keep whatever values were written before the
                // failure.
                return;
            }

        }

        //               UPNao UP_plnrashi
        internal void CalcUpagrahaRasi(out byte[] d)
        {
            // Returns 1-based signs for the 13 slots produced by the four-output CallUpagrahaCalc,
            // including its global side effects.
            double[] UPdegree = new double[13];
            byte[] upplnrashi = new byte[13];
            byte[] exalted = new byte[13];
            byte[] planitaa = new byte[13];

            // The out call replaces the arrays allocated above.
            CallUpagrahaCalc(out UPdegree, out upplnrashi, out exalted, out planitaa);

            d = new byte[13];
            // Adds 1 to make each sign 1-based; a slot left at 0 by a failed calculation therefore
            // reads 1.
            for (int i = 0; i <= 12; i++)
                d[i] = (byte)(upplnrashi[i] + 1);

            // Slot 12 would otherwise read 1, because its longitude is fixed at 0; 0 marks it as
            // having no sign.
            d[12] = 0;
        }

        //overloaded method, also returns nakshatra and charan
        public void CallUpagrahaCalc(
          out double[] UPDEGREE,
          out byte[] UPPlnrashi,
          out byte[] Exal, out byte[] Plac,
          out byte[] UPNak, out int[] UPCharan)
        {
            // Follows the four-output overload step for step and also returns a 1-based nakshatra
            // and a quarter from 1 to 4 for each slot, so a change made to one overload has to be
            // repeated in the other.
            double[] UPdegree;
            byte[] exaltPosn, debilPosn, plac_Posn, dayLord, upRasi;
            double DinLgn, dinSet, cfact;
            byte k;
            double dinDeg, dinPart, dinStart, upTime;
            TmType upTm = new TmType();
            short dwk;
            short wkday;
            short jd;
            double wdPas;
            Astronomy ast = new Astronomy();

            UPDEGREE = new double[13];
            UPPlnrashi = new byte[13];
            Exal = new byte[13];
            Plac = new byte[13];
            // UPNak and UPCharan are allocated with the other outputs before the try, so they
            // exist even if the calculation fails.
            UPNak = new byte[13];
            UPCharan = new int[13];

            try
            {
                UPdegree = new double[13];
                exaltPosn = new byte[11];
                debilPosn = new byte[11];
                plac_Posn = new byte[11];
                dayLord = new byte[8];
                upRasi = new byte[13];

                // Same global side effect as in the other overload: OptSunRise stays false after
                // the call.
                GlobalFunction.ActiveSet.OptSunRise = false;

                double day = ast.DayFromSunrise();
                DinLgn = ast.TimeNum(ast.SunRise(day));
                dinSet = ast.TimeNum(ast.SunSet(day));

                cfact = ast.DayNumber(GlobalFunction.ActiveSet.DOB) + 7306.0D;
                cfact += ((GlobalFunction.ActiveSet.TOB.Hour +
                       (GlobalFunction.ActiveSet.TOB.Minute +
                       GlobalFunction.ActiveSet.TOB.Second / 60.0D) / 60.0D +
                       (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D +
                       GlobalFunction.ActiveSet.dTCor) / 24);

                for (k = 0; k <= 12; k++)
                {
                    upRasi[k] = (byte)(GlobalFunction.ActiveSet.Rasi[k] - 1);
                }

                UPdegree[0] = GlobalFunction.ActiveSet.PlanetDegree[0];
                UPdegree[6] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + 133.33333333, 360);
                UPdegree[7] = Astronomy.Modulo(360 - UPdegree[6], 360);
                UPdegree[8] = Astronomy.Modulo(180 + UPdegree[7], 360);
                UPdegree[9] = Astronomy.Modulo(360 - UPdegree[8], 360);
                UPdegree[10] = Astronomy.Modulo(16.66666666 + UPdegree[9], 360);

                for (k = 0; k <= 5; k++)
                {
                    exaltPosn[k] = 99;
                    debilPosn[k] = 99;
                }

                exaltPosn[6] = 4; exaltPosn[7] = 7; exaltPosn[8] = 2;
                exaltPosn[9] = 8; exaltPosn[10] = 10;
                debilPosn[6] = 10; debilPosn[7] = 1; debilPosn[8] = 8;
                debilPosn[9] = 2; debilPosn[10] = 4;
                plac_Posn[0] = 99;
                plac_Posn[1] = 10;
                plac_Posn[2] = 9;
                plac_Posn[3] = 7;
                plac_Posn[4] = 8;
                plac_Posn[5] = 2;
                plac_Posn[6] = 9;
                plac_Posn[7] = 2;
                plac_Posn[8] = 8;
                plac_Posn[9] = 3;
                plac_Posn[10] = 3;

                GlobalFunction.Lmt = (GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / (double)60F +
                     GlobalFunction.ActiveSet.TOB.Second / (double)3600F + (GlobalFunction.ActiveSet.dLongitude -
                     GlobalFunction.ActiveSet.dZone) / (double)15F + GlobalFunction.ActiveSet.TCor);

                if (GlobalFunction.Lmt >= DinLgn + GlobalFunction.ActiveSet.TotCor && GlobalFunction.Lmt < dinSet + GlobalFunction.ActiveSet.TotCor)
                {
                    jd = 0;
                }
                else
                {
                    jd = 1;
                }

                dinDeg = dinSet - DinLgn;
                if (jd == 1)
                {
                    dinDeg = 24.0D - dinDeg;
                }
                dinPart = dinDeg / 8.0D;
                dwk = (short)(Astronomy.Modulo(day +
                       (GlobalFunction.ActiveSet.dZone / 360.0D) - GlobalFunction.ActiveSet.TCor / 24 - 1, 7));
                wkday = dwk;
                if (jd == 1)
                {
                    wkday = (short)Astronomy.Modulo(dwk + 4, 7);
                }

                dinStart = DinLgn;
                if (jd == 1)
                {
                    dinStart = dinSet;
                }

                dayLord[1] = 6;
                dayLord[2] = 0;
                dayLord[3] = 2;
                dayLord[4] = 4;
                dayLord[5] = 3;
                dayLord[6] = 6;

                for (k = 1; k <= 5; k++)
                {
                    upTime = (Astronomy.Modulo(dayLord[k] - wkday, 7) + 1) * dinPart + dinStart;
                    upTm.NumToTmType(upTime);
                    wdPas = ast.Days(GlobalFunction.ActiveSet.DOB, upTm) + day - GlobalFunction.ActiveSet.DayNum;

                    GlobalFunction.EphemerisSettings.hour = upTm.Hour;
                    GlobalFunction.EphemerisSettings.min = upTm.Minute;
                    GlobalFunction.EphemerisSettings.sec = upTm.Second;

                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        UPdegree[k] = ast.CalcHouseCusps(wdPas) + ast.CalcAyanamsa(wdPas) + ast.CalcNutation(wdPas) - ast.CalcCustomAyanamsa(wdPas, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        UPdegree[k] = ast.CalcHouseCusps(wdPas);
                    }
                }

                dinPart = dinDeg / 30.0D;
                // k is 6 here, as in the other overload, so dayLord[6] sets this time.
                upTime = (Astronomy.Modulo(dayLord[k] - wkday, 7) * 4 + 2) * dinPart + dinStart;
                upTm.NumToTmType(upTime);
                wdPas = ast.Days(GlobalFunction.ActiveSet.DOB, upTm) + day - GlobalFunction.ActiveSet.DayNum;

                GlobalFunction.EphemerisSettings.hour = upTm.Hour;
                GlobalFunction.EphemerisSettings.min = upTm.Minute;
                GlobalFunction.EphemerisSettings.sec = upTm.Second;

                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    UPdegree[11] = ast.CalcHouseCusps(wdPas) + ast.CalcAyanamsa(wdPas) + ast.CalcNutation(wdPas) - ast.CalcCustomAyanamsa(wdPas, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    UPdegree[11] = ast.CalcHouseCusps(wdPas);
                }
                UPdegree[12] = 0;

                for (k = 0; k <= 12; k++)
                {
                    UPDEGREE[k] = Astronomy.Modulo(UPdegree[k], 30);
                    UPPlnrashi[k] = (byte)Math.Floor(UPdegree[k] / 30);
                    // 40/3° parts numbered from 1: 70° gives floor(5.25)+1 = 6.
                    UPNak[k] = (byte)(Math.Floor(UPdegree[k] * 3 / 40) + 1);
                    // Quarter of each 40/3° part, from 1 to 4: 70° gives floor(21) mod 4 + 1 = 2.
                    UPCharan[k] = (int)Astronomy.Modulo(Math.Floor(UPdegree[k] * 3 / 10), 4) + 1;
                }

                for (k = 0; k <= 10; k++)
                {
                    if (UPPlnrashi[k] == exaltPosn[k])
                    {
                        Exal[k] = 1;
                    }
                    else if (UPPlnrashi[k] == debilPosn[k])
                    {
                        Exal[k] = 7;
                    }
                    else
                    {
                        Exal[k] = 0;
                    }
                    if (UPPlnrashi[k] == plac_Posn[k])
                    {
                        Plac[k] = 2;
                    }
                    else
                    {
                        Plac[k] = 0;
                    }
                }

                //Re-set global hour values
                GlobalFunction.EphemerisSettings.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.EphemerisSettings.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.EphemerisSettings.sec = GlobalFunction.ActiveSet.TOB.Second;
                // Restores the birth-time EphemerisSettings and house cusps, as at the end of the
                // other overload.
                ast.CalcHouseCusps(ast.Days(GlobalFunction.ActiveSet.DOB,
                                   GlobalFunction.ActiveSet.TOB));

                return;
            }
            catch (Exception ex)
            {
                // The exception is discarded; unfinished entries stay 0.
                return;
            }

        }
    }
}
