/*
 * Computes a set of numeric strength components for planets 1 to 7 into rows 0 to 17 of the shared
 * ActiveSet.SHAD table, and three components for the twelve houses into rows 0 to 2 of
 * ActiveSet.Bhava. Birth time, place, degrees and charts are read from GlobalFunction.ActiveSet,
 * and house middles come from a House_KP filled from the cusps. SHAD rows 0 to 17 are summed into
 * row 18, then scaled into rows 19 and 21 and ranked into row 22. Rows 23 and 24 combine row 0
 * with row 15. Bhava rows 0 to 2 are summed into row 3, scaled into row 4 and ranked into row 5.
 * ActiveSet.ShadBalaCalcFlag is set only after every step finishes, because any exception is caught and the
 * method returns with no further effect.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Writes only into ActiveSet, and relies on ActiveSet.Rasi, Nakshatra, PlanetDegree,
        /// ChartMatrix, FriendTemporary, Cusp and Dayan already holding the birth chart. All
        /// per-planet tables below use index 0 as an unused slot, so the planets are indexed 1 to
        /// 7.
        /// </summary>
        internal void Shadvarga()
        {
            // Row 0 is one third of a planet's angular distance from its entry here, folded to
            // 0–180, so it runs from 0 to 60. Example: a planet at 10° against 190 is 180° away
            // and scores 60.
            short[] debilitationPoint = new short[8]
            {
            (short)0,
            (short)190,
            (short)213,
            (short)118,
            (short)345,
            (short)275,
            (short)177,
            (short)20
            };
            // Maps varga numbers 1 to 7 of the row 1 loop to ChartMatrix rows. Varga 1 uses chart
            // 0, which is the only chart where the moolatrikona override applies.
            byte[] vargaIndex = new byte[8]
            {
            (byte)0,
            (byte)0,
            (byte)1,
            (byte)2,
            (byte)4,
            (byte)5,
            (byte)7,
            (byte)12
            };
            // Indexed by a FriendTemporary value plus 3, so a relation value of 0 reads 7.5, 1
            // reads 15.0 and −1 reads 3.75.
            double[] relationPoints = new double[8]
            {
            0.0,
            1.875,
            3.75,
            7.5,
            15.0,
            22.5,
            30.0,
            45.0
            };
            // Zero-based house per planet. Row 5 measures from BhavaMiddle[entry + 1], so an entry
            // of 3 uses house 4 and an entry of 0 uses house 1.
            byte[] weakestHouse = new byte[8]
            {
            (byte)0,
            (byte)3,
            (byte)9,
            (byte)3,
            (byte)6,
            (byte)6,
            (byte)9,
            (byte)0
            };
            // Local flags that change the signs in rows 7 and 17 and in Bhava row 2. Entries 2 and
            // 4 are overwritten further down before they are read.
            byte[] malefic = new byte[8]
            {
            (byte)0,
            (byte)1,
            (byte)0,
            (byte)1,
            (byte)1,
            (byte)0,
            (byte)0,
            (byte)1
            };
            // Indexed by the part number computed for row 8. The planet it names gets 60 in that
            // row.
            byte[] tribhagaLord = new byte[8]
            {
            (byte)0,
            (byte)4,
            (byte)1,
            (byte)7,
            (byte)2,
            (byte)6,
            (byte)3,
            (byte)5
            };
            // Used only in the row 14 step, where it divides the gap between two planets' totals.
            double[] discDiameter = new double[8]
            {
            0.0,
            0.0,
            0.0,
            9.399999,
            6.6,
            190.4,
            16.6,
            158.0
            };
            // Used with epochLongitude for row 15: mean longitude = epochLongitude + meanMotion ×
            // temp / 100, wrapped to 0–360. The entries for indexes 1 and 3 to 7 are read.
            double[] meanMotion = new double[8]
            {
            0.0,
            98.56021,
            0.0,
            52.4,
            409.23,
            8.310001,
            160.21,
            3.3439
            };
            double[] epochLongitude = new double[8]
            {
            0.0,
            257.4568,
            0.0,
            270.22,
            170.67,
            216.4,
            323.46,
            241.8
            };
            // Gives a house number for each zero-based sign index 0 to 11. Bhava row 1 measures
            // each house against this number.
            byte[] signHouse = new byte[12]
            {
            (byte)4,
            (byte)4,
            (byte)7,
            (byte)10,
            (byte)4,
            (byte)7,
            (byte)7,
            (byte)1,
            (byte)7,
            (byte)10,
            (byte)7,
            (byte)10
            };
            // Zero-based sign per planet. It is compared with rasi[planet] only in varga 1.
            byte[] moolatrikona = new byte[8]
            {
            (byte)0,
            (byte)4,
            (byte)1,
            (byte)0,
            (byte)5,
            (byte)8,
            (byte)6,
            (byte)10
            };
            try
            {
                // totals first holds each planet's sum of rows 0 to 13 for the row 14 step. After
                // that it is reused for mean longitudes. ranking has 12 slots so it can serve both
                // the 7-planet ranking and the 12-house ranking.
                double[] totals = new double[8];
                double[] longitudes = new double[8];
                byte[] rasi = new byte[13];
                byte[] nakshatra = new byte[13];
                byte[] houseSign = new byte[12];
                double[] ranking = new double[12];
                double dLongitude = GlobalFunction.ActiveSet.dLongitude;
                double dLatitude = GlobalFunction.ActiveSet.dLatitude;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // Sunrise and sunset are in decimal hours on the same scale as localTime, and both
                // are shifted by TotCor. They bound the day and night parts in row 8 and set the
                // start of the day for rows 9 to 12.
                double sunrise = TimeNum(SunRise(GlobalFunction.ActiveSet.DayNum)) + GlobalFunction.ActiveSet.TotCor;
                double sunset = TimeNum(SunSet(GlobalFunction.ActiveSet.DayNum)) + GlobalFunction.ActiveSet.TotCor;
                double equationOfTime = EquTime(GlobalFunction.ActiveSet.DayNum);
                double hour = GlobalFunction.ActiveSet.TOB.Hour;
                double minute = GlobalFunction.ActiveSet.TOB.Minute;
                double second = GlobalFunction.ActiveSet.TOB.Second;
                // Converts clock time to decimal hours, then adds (longitude − zone) / 15 so that
                // each 15° of difference moves the time by one hour, then adds TCor. Example:
                // 10:30:00 with longitude equal to zone gives 10.5 + TCor.
                double localTime = hour + minute / 60.0 + second / 3600.0 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0 + GlobalFunction.ActiveSet.TCor;
                // Adds the same corrected time as a fraction of a day. Example: 12:00 with no
                // corrections adds 0.5 to DayNumber(DOB) + 7306.
                double dayNumber = DayNumber(GlobalFunction.ActiveSet.DOB) + 7306.0;
                dayNumber += (hour + (minute + second / 60.0) / 60.0 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0 + GlobalFunction.ActiveSet.TCor) / 24.0;
                // UnitStateCalc and BhavaCalc run only when their flags ChartMatrixCalcFlag and FriendshipCalcFlag are false.
                // Otherwise the values already held in ActiveSet are used as they stand.
                if (!GlobalFunction.ActiveSet.ChartMatrixCalcFlag)
                {
                    UnitStateCalc();
                }
                if (!GlobalFunction.ActiveSet.FriendshipCalcFlag)
                {
                    BhavaCalc();
                }
                // BhavaMiddle is read with indexes 1 to 12. Index 0 is never used in this method.
                House_KP house_KP = new House_KP();
                house_KP.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                // The SHAD table must be cleared first, because rows 1, 2, 3, 14, 17 and 18 are
                // built with += and would otherwise keep values from an earlier call.
                for (byte row = 0; row < 26; row++)
                {
                    for (byte column = 0; column < 8; column++)
                    {
                        GlobalFunction.ActiveSet.SHAD[row][column] = 0.0;
                    }
                }
                // Converts the 1-based Rasi and Nakshatra values to 0-based for indexes 0 to 12.
                // rasi[0] is the reference sign for row 3.
                for (byte index = 0; index <= 12; index++)
                {
                    rasi[index] = (byte)(GlobalFunction.ActiveSet.Rasi[index] - 1);
                    nakshatra[index] = (byte)(GlobalFunction.ActiveSet.Nakshatra[index] - 1);
                }
                // Row 20 holds a fixed divisor for each planet. Row 21 is row 19 divided by this
                // divisor.
                GlobalFunction.ActiveSet.SHAD[20][1] = 5.0;
                GlobalFunction.ActiveSet.SHAD[20][2] = 6.0;
                GlobalFunction.ActiveSet.SHAD[20][3] = 5.0;
                GlobalFunction.ActiveSet.SHAD[20][4] = 7.0;
                GlobalFunction.ActiveSet.SHAD[20][5] = 6.5;
                GlobalFunction.ActiveSet.SHAD[20][6] = 5.5;
                GlobalFunction.ActiveSet.SHAD[20][7] = 5.0;
                double value;
                for (byte planet = 1; planet <= 7; planet++)
                {
                    value = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[planet] - debilitationPoint[planet]);
                    if (value > 180.0)
                    {
                        value = 360.0 - value;
                    }
                    value /= 3.0;
                    GlobalFunction.ActiveSet.SHAD[0][planet] = value;
                    // Row 1 adds up seven varga scores. Each score comes from the relation between
                    // the lord of the planet's sign in that chart and the planet itself. In chart
                    // 0 only, a planet whose rasi matches its moolatrikona entry gets a flat 45
                    // instead.
                    for (byte varga = 1; varga <= 7; varga++)
                    {
                        int chart = vargaIndex[varga];
                        double lord = RLord(GlobalFunction.ActiveSet.ChartMatrix[chart][planet]);
                        value = relationPoints[GlobalFunction.ActiveSet.FriendTemporary[(int)lord][planet] + 3];
                        if (varga == 1 && moolatrikona[planet] == rasi[planet])
                        {
                            value = 45.0;
                        }
                        GlobalFunction.ActiveSet.SHAD[1][planet] += value;
                    }
                    // Row 2 gives 15 per chart (0 and 5) for planets 2 and 6 when the 1-based sign
                    // number is even, since (n − 1) mod 2 is nonzero for even n. Example: sign 4
                    // gives 3 mod 2 = 1, which scores.
                    if (planet == 2 || planet == 6)
                    {
                        if (Modulo(GlobalFunction.ActiveSet.ChartMatrix[0][planet] - 1, 2.0) != 0.0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][planet] += 15.0;
                        }
                    }
                    if (planet == 2 || planet == 6)
                    {
                        if (Modulo(GlobalFunction.ActiveSet.ChartMatrix[5][planet] - 1, 2.0) != 0.0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][planet] += 15.0;
                        }
                    }
                    // Every other planet gets 15 per chart when the sign number is odd. Example:
                    // sign 3 gives 2 mod 2 = 0, so planet 1 scores 15.
                    switch (planet)
                    {
                    case 2:
                    case 6:
                        break;
                    default:
                        if (Modulo(GlobalFunction.ActiveSet.ChartMatrix[0][planet] - 1, 2.0) == 0.0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][planet] += 15.0;
                        }
                        break;
                    }
                    switch (planet)
                    {
                    case 2:
                    case 6:
                        break;
                    default:
                        if (Modulo(GlobalFunction.ActiveSet.ChartMatrix[5][planet] - 1, 2.0) == 0.0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][planet] += 15.0;
                        }
                        break;
                    }
                    // Row 3 uses the sign offset from rasi[0], taken modulo 3: 0 gives 60, 1 gives
                    // 30, 2 gives 15, and any other value adds nothing. Example: rasi 4 against
                    // rasi[0] = 0 gives 1, so 30.
                    double position = (byte)Modulo((double)rasi[planet] - (double)rasi[0], 3.0);
                    if (position == 0.0)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][planet] += 60.0;
                    }
                    else if (position == 1.0)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][planet] += 30.0;
                    }
                    else if (position == 2.0)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][planet] += 15.0;
                    }
                    // Finds which 10° third of its sign the planet is in. Example: 47° gives 17 /
                    // 10, truncated to 1, so planets 4 and 7 would get 15 in row 4.
                    position = (byte)(Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet], 30.0) / 10.0);
                    if (position == 0.0)
                    {
                        if (planet == 1 || planet == 3 || planet == 5)
                        {
                            GlobalFunction.ActiveSet.SHAD[4][planet] = 15.0;
                        }
                    }
                    if (position == 1.0)
                    {
                        if (planet == 4 || planet == 7)
                        {
                            GlobalFunction.ActiveSet.SHAD[4][planet] = 15.0;
                        }
                    }
                    if (position == 2.0)
                    {
                        if (planet == 2 || planet == 6)
                        {
                            GlobalFunction.ActiveSet.SHAD[4][planet] = 15.0;
                        }
                    }
                    // Row 5 is the distance from the chosen house middle, folded to 0–180 and
                    // divided by 3, so it runs from 0 to 60.
                    value = Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet] - house_KP.BhavaMiddle[weakestHouse[planet] + 1], 360.0);
                    if (value > 180.0)
                    {
                        value = 360.0 - value;
                    }
                    GlobalFunction.ActiveSet.SHAD[5][planet] = value / 3.0;
                }
                // Measured from midnight, 0 h and 24 h give angle 0 and 12 h gives 180. The day
                // value is therefore 60 at midday and 0 at midnight, and the night value is its
                // complement. Example: 18 h gives 270, folded to 90, so both values are 30.
                double angle = Modulo(localTime + equationOfTime, 24.0) * 15.0;
                if (angle > 180.0)
                {
                    angle = 360.0 - angle;
                }
                double dayStrength = angle / 3.0;
                double nightStrength = 60.0 - dayStrength;
                // Row 6 always gives planet 4 the full 60. Planets 1, 5 and 6 take the day value
                // and planets 2, 3 and 7 take the night value.
                GlobalFunction.ActiveSet.SHAD[6][4] = 60.0;
                GlobalFunction.ActiveSet.SHAD[6][1] = dayStrength;
                GlobalFunction.ActiveSet.SHAD[6][5] = dayStrength;
                GlobalFunction.ActiveSet.SHAD[6][6] = dayStrength;
                GlobalFunction.ActiveSet.SHAD[6][2] = nightStrength;
                GlobalFunction.ActiveSet.SHAD[6][3] = nightStrength;
                GlobalFunction.ActiveSet.SHAD[6][7] = nightStrength;
                // Sets malefic[2] from the Sun–Moon separation. It is 0 when 90 ≤ span < 270 and 1
                // otherwise, and must be set before the planet 4 check below, which reads it.
                double span = Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] - GlobalFunction.ActiveSet.PlanetDegree[2], 360.0);
                malefic[2] = 1;
                if (span >= 90.0 && span < 270.0)
                {
                    malefic[2] = 0;
                }
                // malefic[4] is cleared first so that planet 4 is not counted against itself. It
                // becomes 1 if any malefic planet shares its sign.
                malefic[4] = 0;
                span = rasi[4];
                for (byte planet = 1; planet <= 7; planet++)
                {
                    if (malefic[planet] != 0 && span == rasi[planet])
                    {
                        malefic[4] = 1;
                    }
                }
                // Moon minus Sun, divided by 3, falls in 0–120 and is folded to 0–60. Example: a
                // gap of 150° gives 50, and a gap of 300° gives 100, folded to 20.
                value = Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360.0) / 3.0;
                if (value > 60.0)
                {
                    value = 120.0 - value;
                }
                double paksha = 60.0 - value;
                GlobalFunction.ActiveSet.SHAD[7][1] = paksha;
                GlobalFunction.ActiveSet.SHAD[7][3] = paksha;
                GlobalFunction.ActiveSet.SHAD[7][7] = paksha;
                GlobalFunction.ActiveSet.SHAD[7][5] = value;
                GlobalFunction.ActiveSet.SHAD[7][6] = value;
                // Planet 2 takes double the value that matches its malefic flag. Planet 4 takes
                // either value undoubled.
                if (malefic[2] == 0)
                {
                    GlobalFunction.ActiveSet.SHAD[7][2] = 2.0 * value;
                }
                else
                {
                    GlobalFunction.ActiveSet.SHAD[7][2] = 2.0 * paksha;
                }
                if (malefic[4] == 0)
                {
                    GlobalFunction.ActiveSet.SHAD[7][4] = value;
                }
                else
                {
                    GlobalFunction.ActiveSet.SHAD[7][4] = paksha;
                }
                GlobalFunction.ActiveSet.SHAD[8][5] = 60.0;
                // span is one third of the daylight hours. A time before sunrise gets 24 added so
                // that hours after midnight count as the night that followed sunset.
                span = (sunset - sunrise) / 3.0;
                double temp = localTime;
                if (localTime < sunrise)
                {
                    temp += 24.0;
                }
                // Example: sunrise 6, sunset 18, span 4. At 10 h, part is floor(4 / 4 + 1) = 2. At
                // 20 h, part is floor(2 / 4 + 4) = 4. Each part then selects a planet through
                // tribhagaLord.
                byte part = 0;
                if (temp < sunset)
                {
                    part = (byte)Math.Floor((temp - sunrise) / span + 1.0);
                }
                if (temp >= sunset)
                {
                    part = (byte)Math.Floor((temp - sunset) / (8.0 - span) + 4.0);
                }
                GlobalFunction.ActiveSet.SHAD[8][tribhagaLord[part]] = 60.0;
                // Subtracting sunrise / 24 makes each day begin at sunrise rather than at
                // midnight. Rows 9, 10 and 11 then mark one planet each, with 15, 30 and 45, from
                // counts of 360-day, 30-day and 1-day periods.
                temp = Math.Floor((dayNumber - sunrise / 24.0 + 321.0) / 360.0);
                temp = Modulo(temp * 3.0 + 3.0, 7.0);
                GlobalFunction.ActiveSet.SHAD[9][(int)temp + 1] = 15.0;
                temp = Math.Floor((dayNumber - sunrise / 24.0 + 21.0) / 30.0);
                temp = Modulo(temp * 2.0 + 2.0, 7.0);
                GlobalFunction.ActiveSet.SHAD[10][(int)temp + 1] = 30.0;
                temp = Modulo(Math.Floor(dayNumber - sunrise / 24.0) + 1.0, 7.0);
                GlobalFunction.ActiveSet.SHAD[11][(int)temp + 1] = 45.0;
                // Row 12 counts whole hours since sunrise, and each hour moves the chosen index on
                // by 5, modulo 7. Example: 2 hours after sunrise adds 10 to the day count before
                // the mod.
                span = Math.Floor(Modulo(localTime - sunrise, 24.0));
                span = Math.Floor(dayNumber - sunrise / 24.0 + span * 5.0);
                span = Modulo(span + 1.0, 7.0) + 1.0;
                GlobalFunction.ActiveSet.SHAD[12][(int)span] = 60.0;
                for (byte planet = 1; planet <= 7; planet++)
                {
                    // Row 13 is 30 × (1 + sin) of the planet's degree plus Dayan, so it runs from
                    // 0 to 60. Planets 2 and 7 use 1 − sin. Planet 4 uses 1 + |sin|, which gives
                    // 30 to 60. Planet 1 is doubled, which gives 0 to 120. Example: at 90°, planet
                    // 1 scores 120.
                    value = (GlobalFunction.ActiveSet.PlanetDegree[planet] + GlobalFunction.ActiveSet.Dayan) * 3.1415927 / 180.0;
                    value = Math.Sin(value);
                    GlobalFunction.ActiveSet.SHAD[13][planet] = (1.0 + value) * 30.0;
                    if (planet == 2 || planet == 7)
                    {
                        GlobalFunction.ActiveSet.SHAD[13][planet] = (1.0 - value) * 30.0;
                    }
                    if (planet == 4)
                    {
                        GlobalFunction.ActiveSet.SHAD[13][planet] = (1.0 + Math.Abs(value)) * 30.0;
                    }
                    if (planet == 1)
                    {
                        GlobalFunction.ActiveSet.SHAD[13][planet] = 2.0 * GlobalFunction.ActiveSet.SHAD[13][planet];
                    }
                }
                // These sums of rows 0 to 13 are used only by the row 14 step below.
                for (byte planet = 1; planet <= 7; planet++)
                {
                    totals[planet] = 0.0;
                    for (byte row = 0; row <= 13; row++)
                    {
                        totals[planet] = GlobalFunction.ActiveSet.SHAD[row][planet] + totals[planet];
                    }
                }
                double diff;
                // Row 14 applies only to pairs among planets 3 to 7 that lie within 1° of each
                // other, including pairs across the 0/360 boundary. The share is the gap between
                // their row 0–13 totals divided by the gap between their discDiameter entries.
                for (byte planet = 3; planet <= 6; planet++)
                {
                    for (byte other = (byte)(planet + 1); other <= 7; other++)
                    {
                        temp = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[planet] - GlobalFunction.ActiveSet.PlanetDegree[other]);
                        if (temp < 1.0 || temp > 359.0)
                        {
                            temp = Math.Abs(totals[planet] - totals[other]);
                            diff = Math.Abs(discDiameter[planet] - discDiameter[other]);
                            double share = temp / diff;
                            if (GlobalFunction.ActiveSet.PlanetDegree[other] < GlobalFunction.ActiveSet.PlanetDegree[planet])
                            {
                                GlobalFunction.ActiveSet.SHAD[14][planet] = GlobalFunction.ActiveSet.SHAD[14][planet] - share;
                                GlobalFunction.ActiveSet.SHAD[14][other] = GlobalFunction.ActiveSet.SHAD[14][other] + share;
                            }
                            else
                            {
                                GlobalFunction.ActiveSet.SHAD[14][planet] = GlobalFunction.ActiveSet.SHAD[14][planet] + share;
                                GlobalFunction.ActiveSet.SHAD[14][other] = GlobalFunction.ActiveSet.SHAD[14][other] - share;
                            }
                        }
                    }
                }
                // temp is the time count fed into the mean-motion formula, adjusted by the birth
                // longitude. Example: epoch 257.4568 and motion 98.56021 at temp = 100 give
                // 356.01701.
                temp = dayNumber + 29218.0;
                diff = (dLongitude + 76.0) / 360.0;
                temp += diff;
                for (byte planet = 1; planet <= 7; planet += 2)
                {
                    totals[planet] = Modulo(epochLongitude[planet] + meanMotion[planet] * temp / 100.0, 360.0);
                }
                // Planets 3, 5 and 7 compare planet 1's mean longitude with the average of their
                // own mean and their true degree. Planets 4 and 6 compare their own mean with the
                // average of planet 1's mean and their true degree.
                totals[4] = totals[1];
                totals[6] = totals[1];
                longitudes[3] = totals[1];
                longitudes[5] = totals[1];
                longitudes[7] = totals[1];
                longitudes[4] = Modulo(epochLongitude[4] + meanMotion[4] * temp / 100.0, 360.0);
                longitudes[6] = Modulo(epochLongitude[6] + meanMotion[6] * temp / 100.0, 360.0);
                for (byte planet = 3; planet <= 7; planet++)
                {
                    // The difference is divided by 3, wrapped into 0–120 and folded to 0–60. Row
                    // 15 stays 0 for planets 1 and 2, which get sunValue and moonValue in its
                    // place in rows 23 and 24.
                    GlobalFunction.ActiveSet.SHAD[15][planet] = Modulo((longitudes[planet] - (totals[planet] + GlobalFunction.ActiveSet.PlanetDegree[planet]) / 2.0) / 3.0, 120.0);
                    if (GlobalFunction.ActiveSet.SHAD[15][planet] > 60.0)
                    {
                        GlobalFunction.ActiveSet.SHAD[15][planet] = 120.0 - GlobalFunction.ActiveSet.SHAD[15][planet];
                    }
                }
                GlobalFunction.ActiveSet.SHAD[16][1] = 60.0;
                GlobalFunction.ActiveSet.SHAD[16][2] = 51.43;
                GlobalFunction.ActiveSet.SHAD[16][3] = 17.14;
                GlobalFunction.ActiveSet.SHAD[16][4] = 25.7;
                GlobalFunction.ActiveSet.SHAD[16][5] = 34.28;
                GlobalFunction.ActiveSet.SHAD[16][6] = 42.85;
                GlobalFunction.ActiveSet.SHAD[16][7] = 8.57;
                // Row 17 scores every ordered pair, including a planet with itself, where span 0
                // scores 0. The span bands give 0–15, 15–45, 45–30, 30–0, 0–60 and 60–0, and
                // anything else gives 0. Bonuses of 45, 30 and 15 apply for other = 7, 5 and 3.
                // The sign is flipped when other is malefic, and a quarter is added. Example: span
                // 100 with other 3 gives 40 + 15 = 55, so 13.75.
                for (byte planet = 1; planet <= 7; planet++)
                {
                    for (byte other = 1; other <= 7; other++)
                    {
                        span = Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet] - GlobalFunction.ActiveSet.PlanetDegree[other], 360.0);
                        temp = 0.0;
                        if (span > 30.0 && span <= 60.0)
                        {
                            temp = (span - 30.0) / 2.0;
                        }
                        if (span > 60.0 && span <= 90.0)
                        {
                            temp = span - 60.0 + 15.0;
                        }
                        if (span > 90.0 && span <= 120.0)
                        {
                            temp = (120.0 - span) / 2.0 + 30.0;
                        }
                        if (span > 120.0 && span <= 150.0)
                        {
                            temp = 150.0 - span;
                        }
                        if (span > 150.0 && span <= 180.0)
                        {
                            temp = (span - 150.0) * 2.0;
                        }
                        if (span > 180.0 && span <= 300.0)
                        {
                            temp = (300.0 - span) / 2.0;
                        }
                        if (other == 7)
                        {
                            if ((span > 60.0 && span <= 90.0) || (span > 270.0 && span <= 300.0))
                            {
                                temp += 45.0;
                            }
                        }
                        if (other == 5)
                        {
                            if ((span > 120.0 && span <= 150.0) || (span > 240.0 && span <= 270.0))
                            {
                                temp += 30.0;
                            }
                        }
                        if (other == 3)
                        {
                            if ((span > 90.0 && span <= 120.0) || (span > 210.0 && span <= 240.0))
                            {
                                temp += 15.0;
                            }
                        }
                        if (malefic[other] == 1)
                        {
                            temp = 0.0 - temp;
                        }
                        GlobalFunction.ActiveSet.SHAD[17][planet] += temp / 4.0;
                    }
                }
                // Row 18 is the grand total of rows 0 to 17. It relies on the clearing step, since
                // it accumulates.
                for (byte planet = 1; planet <= 7; planet++)
                {
                    for (byte row = 0; row <= 17; row++)
                    {
                        GlobalFunction.ActiveSet.SHAD[18][planet] = GlobalFunction.ActiveSet.SHAD[row][planet] + GlobalFunction.ActiveSet.SHAD[18][planet];
                    }
                }
                // Example: a row 18 total of 390 gives row 19 = 6.5. For planet 1 with divisor 5,
                // row 21 is 1.3.
                for (byte planet = 1; planet <= 7; planet++)
                {
                    GlobalFunction.ActiveSet.SHAD[19][planet] = GlobalFunction.ActiveSet.SHAD[18][planet] / 60.0;
                    GlobalFunction.ActiveSet.SHAD[21][planet] = GlobalFunction.ActiveSet.SHAD[19][planet] / GlobalFunction.ActiveSet.SHAD[20][planet];
                }
                // houseSign is the zero-based sign that holds each house middle. Bhava row 0 takes
                // the row 18 total of that sign's lord, with RLord given the 1-based sign.
                for (byte house = 0; house <= 11; house++)
                {
                    houseSign[house] = (byte)(house_KP.BhavaMiddle[house + 1] / 30.0);
                    GlobalFunction.ActiveSet.Bhava[0][house] = GlobalFunction.ActiveSet.SHAD[18][(int)RLord((byte)(houseSign[house] + 1))];
                }
                // Bhava row 1 is the distance, folded to 0–6, between house number house + 1 and
                // its signHouse entry, times 10. Middles in [255, 285) use 4 instead. Example:
                // house 1 against entry 7 gives 6, so 60, and against entry 10 gives 9, folded to
                // 3, so 30.
                for (byte house = 0; house <= 11; house++)
                {
                    span = signHouse[houseSign[house]];
                    if (house_KP.BhavaMiddle[house + 1] >= 255.0 && house_KP.BhavaMiddle[house + 1] < 285.0)
                    {
                        span = 4.0;
                    }
                    temp = Math.Floor(Modulo(span - house - 1.0, 12.0));
                    if (temp > 6.0)
                    {
                        temp = 12.0 - temp;
                    }
                    GlobalFunction.ActiveSet.Bhava[1][house] = temp * 10.0;
                }
                // Bhava row 2 uses the same span bands and bonuses as row 17, but measures from
                // each planet to the house middle. Planet 4's score is made positive, and only
                // planets 4 and 5 skip the division by 4. Bhava row 3 is zeroed here because it is
                // summed later.
                for (byte house = 0; house <= 11; house++)
                {
                    GlobalFunction.ActiveSet.Bhava[2][house] = 0.0;
                    GlobalFunction.ActiveSet.Bhava[3][house] = 0.0;
                    for (byte planet = 1; planet <= 7; planet++)
                    {
                        span = Modulo(house_KP.BhavaMiddle[house + 1] - GlobalFunction.ActiveSet.PlanetDegree[planet], 360.0);
                        temp = 0.0;
                        if (span > 30.0 && span <= 60.0)
                        {
                            temp = (span - 30.0) / 2.0;
                        }
                        if (span > 60.0 && span <= 90.0)
                        {
                            temp = span - 60.0 + 15.0;
                        }
                        if (span > 90.0 && span <= 120.0)
                        {
                            temp = (120.0 - span) / 2.0 + 30.0;
                        }
                        if (span > 120.0 && span <= 150.0)
                        {
                            temp = 150.0 - span;
                        }
                        if (span > 150.0 && span <= 180.0)
                        {
                            temp = (span - 150.0) * 2.0;
                        }
                        if (span > 180.0 && span <= 300.0)
                        {
                            temp = (300.0 - span) / 2.0;
                        }
                        if (planet == 7)
                        {
                            if ((span > 60.0 && span <= 90.0) || (span > 270.0 && span <= 300.0))
                            {
                                temp += 45.0;
                            }
                        }
                        if (planet == 5)
                        {
                            if ((span > 120.0 && span <= 150.0) || (span > 240.0 && span <= 270.0))
                            {
                                temp += 30.0;
                            }
                        }
                        if (planet == 3)
                        {
                            if ((span > 90.0 && span <= 120.0) || (span > 210.0 && span <= 240.0))
                            {
                                temp += 15.0;
                            }
                        }
                        if (malefic[planet] == 1)
                        {
                            temp = 0.0 - temp;
                        }
                        if (planet == 4)
                        {
                            temp = Math.Abs(temp);
                        }
                        if (planet < 4 || planet > 5)
                        {
                            temp /= 4.0;
                        }
                        GlobalFunction.ActiveSet.Bhava[2][house] = GlobalFunction.ActiveSet.Bhava[2][house] + temp;
                    }
                }
                for (byte planet = 1; planet <= 7; planet++)
                {
                    GlobalFunction.ActiveSet.SHAD[19][planet] = GlobalFunction.ActiveSet.SHAD[18][planet] / 60.0;
                }
                double swap;
                // Copies row 21 and sorts it in descending order with pairwise swaps. Each
                // planet's rank in row 22 is then the 1-based position of its value.
                for (byte index = 0; index < 7; index++)
                {
                    ranking[index] = GlobalFunction.ActiveSet.SHAD[21][index + 1];
                }
                for (byte index = 0; index < 7; index++)
                {
                    for (byte next = (byte)(index + 1); next < 7; next++)
                    {
                        if (ranking[index] < ranking[next])
                        {
                            swap = ranking[index];
                            ranking[index] = ranking[next];
                            ranking[next] = swap;
                        }
                    }
                }
                // Later matches overwrite earlier ones, so tied values all get the largest
                // matching rank. Example: two planets tied at sorted positions 2 and 3 both get
                // rank 4.
                for (byte index = 0; index < 7; index++)
                {
                    for (byte rank = 0; rank < 7; rank++)
                    {
                        if (GlobalFunction.ActiveSet.SHAD[21][index + 1] == ranking[rank])
                        {
                            GlobalFunction.ActiveSet.SHAD[22][index + 1] = rank + 1;
                        }
                    }
                }
                // sunValue is (90 + Sun degree + Dayan), folded to 0–180 and divided by 3.
                // moonValue is the Moon–Sun separation, folded the same way and divided by 3.
                // These stand in for row 15 for planets 1 and 2.
                value = Modulo(90.0 + GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360.0);
                if (value > 180.0)
                {
                    value = 360.0 - value;
                }
                double sunValue = value / 3.0;
                value = Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360.0);
                if (value > 180.0)
                {
                    value = 360.0 - value;
                }
                double moonValue = value / 3.0;
                for (byte planet = 1; planet <= 7; planet++)
                {
                    swap = GlobalFunction.ActiveSet.SHAD[15][planet];
                    if (planet == 1)
                    {
                        swap = sunValue;
                    }
                    else if (planet == 2)
                    {
                        swap = moonValue;
                    }
                    // Row 23 is the geometric mean of row 0 and swap. Row 24 is the geometric mean
                    // of their shortfalls from 60, with the sign removed before the square root.
                    // Example: row 0 = 48 and swap = 27 give 36 and √396 ≈ 19.9.
                    value = Math.Sqrt(GlobalFunction.ActiveSet.SHAD[0][planet] * swap);
                    GlobalFunction.ActiveSet.SHAD[23][planet] = value;
                    value = (60.0 - GlobalFunction.ActiveSet.SHAD[0][planet]) * (60.0 - swap);
                    if (value < 0.0)
                    {
                        value = 0.0 - value;
                    }
                    GlobalFunction.ActiveSet.SHAD[24][planet] = Math.Sqrt(value);
                }
                // Bhava row 3 sums rows 0 to 2 and relies on the zeroing done in the row 2 loop.
                // Row 4 scales it by 1/60.
                for (byte house = 0; house <= 11; house++)
                {
                    for (byte row = 0; row <= 2; row++)
                    {
                        GlobalFunction.ActiveSet.Bhava[3][house] = GlobalFunction.ActiveSet.Bhava[row][house] + GlobalFunction.ActiveSet.Bhava[3][house];
                    }
                }
                for (byte house = 0; house <= 11; house++)
                {
                    GlobalFunction.ActiveSet.Bhava[4][house] = GlobalFunction.ActiveSet.Bhava[3][house] / 60.0;
                }
                // Houses are ranked the same way as the planets, and ties again take the largest
                // matching rank.
                for (byte house = 0; house < 12; house++)
                {
                    ranking[house] = GlobalFunction.ActiveSet.Bhava[3][house];
                }
                for (byte house = 0; house < 12; house++)
                {
                    for (byte next = (byte)(house + 1); next < 12; next++)
                    {
                        if (ranking[house] < ranking[next])
                        {
                            swap = ranking[house];
                            ranking[house] = ranking[next];
                            ranking[next] = swap;
                        }
                    }
                }
                for (byte house = 0; house < 12; house++)
                {
                    for (byte rank = 0; rank < 12; rank++)
                    {
                        if (GlobalFunction.ActiveSet.Bhava[3][house] == ranking[rank])
                        {
                            GlobalFunction.ActiveSet.Bhava[5][house] = rank + 1;
                        }
                    }
                }
                // Reached only if every step above completed without an exception.
                GlobalFunction.ActiveSet.ShadBalaCalcFlag = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills ActiveSet.ChartMatrix with the signs (1 to 12) of the Ascendant and bodies 1 to 12 in the sixteen
        /// vargas D1, D2, D3, D4, D7, D9, D10, D12, D16, D20, D24, D27, D30, D40, D45 and D60, as LeoChart draws them.
        /// </summary>
        internal void UnitStateCalc()
        {
            byte[] vargaCharts = { 0, 2, 3, 4, 7, 9, 10, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
            LeoChart leoChart = new LeoChart();
            // The Mundane package draws other charts under these numbers: the vargas are the natal ones.
            byte packageType = GlobalFunction.gPackageType;
            GlobalFunction.gPackageType = packageType == 13 ? (byte)0 : packageType;
            for (int row = 0; row < vargaCharts.Length; row++)
            {
                leoChart.ShowChart(vargaCharts[row], out byte[] chart, out _, out _);
                Array.Copy(chart, GlobalFunction.ActiveSet.ChartMatrix[row], 13);
            }
            GlobalFunction.gPackageType = packageType;
            GlobalFunction.ActiveSet.ChartMatrixCalcFlag = true;
        }

        /// <summary>
        /// Friendship of the planets Sun (1) to Ketu (9); [a][b] is how planet b regards planet a.
        /// FriendPermanent: natural, -1 enemy, 0 neutral, 1 friend. ttklk: temporary, 3 friend (a in the 2nd, 3rd,
        /// 4th, 10th, 11th or 12th sign from b), 1 enemy. FriendTemporary: compound of the two, -2 to 2, and 3 for
        /// a planet with itself (own sign). FriendFiveFold: the compound from 0 (great enemy) to 4 (great friend).
        /// </summary>
        internal void BhavaCalc()
        {
            // Natural friendship: row is the planet whose view it is, column the other planet.
            int[,] natural =
            {
                { 0, 1, 1, 0, 1, -1, -1, -1, -1 },
                { 1, 0, 0, 1, 0, 0, 0, -1, -1 },
                { 1, 1, 0, -1, 1, 0, 0, -1, 0 },
                { 1, -1, 0, 0, 0, 1, 0, 0, 0 },
                { 1, 1, 1, -1, 0, -1, 0, 0, 0 },
                { -1, -1, 0, 1, 0, 0, 1, 1, 0 },
                { -1, -1, -1, 1, 0, 1, 0, 1, 0 },
                { -1, -1, -1, 1, 0, 1, 1, 0, 0 },
                { -1, -1, 1, 0, 0, 1, 1, 0, 0 }
            };
            SetClass set = GlobalFunction.ActiveSet;
            for (int a = 1; a <= 9; a++)
            {
                for (int b = 1; b <= 9; b++)
                {
                    int distance = (int)Modulo(set.Rasi[a] - set.Rasi[b], 12) + 1;
                    int temporary = (distance >= 2 && distance <= 4) || distance >= 10 ? 1 : -1;
                    set.FriendPermanent[a][b] = natural[b - 1, a - 1];
                    set.ttklk[a][b] = temporary + 2;
                    set.FriendTemporary[a][b] = a == b ? 3 : natural[b - 1, a - 1] + temporary;
                    set.FriendFiveFold[a][b] = a == b ? 4 : natural[b - 1, a - 1] + temporary + 2;
                }
            }
            set.FriendshipCalcFlag = true;
        }
    }
}
