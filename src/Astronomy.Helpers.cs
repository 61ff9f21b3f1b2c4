/*
 * Provides astronomy helpers used around the chart. They cover a moonset-time search, ayanamsa
 * from a series, a linear formula or a dated table, and house and sign-lordship lookups. They also
 * search for the day a body's speed changes sign or it reaches a given longitude, and snap degrees
 * to sign, nakshatra or finer boundaries. Most of them read GlobalFunction.ActiveSet and the
 * global options, and Ayanamsa also writes ActiveSet.Dayan. When OptAyanamsaIndex is positive, the
 * speed and degree searches shift each ephemeris longitude from the default ayanamsa plus nutation
 * to the selected one, as the chart code does.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Returns the decimal hour of the last horizon crossing found during MyDate's day,
        /// ignoring crossings from below to above. It returns 0 if no crossing is found. The Moon
        /// is sampled three times half a day apart, the samples are interpolated hour by hour, and
        /// a crossing is where the altitude test changes sign.
        /// </summary>
        public double MoonSetInDouble(DtType MyDate)
        {
            double[,] EPSG = new double[4, 4];
            double GC = 0;
            double AZ1 = 0;
            double SRISE = 0;
            TmType rt = new TmType();

            try
            {
                bool leapsecond = false;
                double PI = 3.14159265358979323846264338327950288419716939937510582097494462307816406286208998;
                double twopi = PI * 2;
                double dtor = twopi / 360.0;
                double HourStep = 15 * dtor * 1.0027379;
                double Lx = GlobalFunction.ActiveSet.Latitude.Min;
                Lx = GlobalFunction.ActiveSet.Latitude.Deg + Lx / 100.0;
                double Ly = GlobalFunction.ActiveSet.Longitude.Min;
                Ly = GlobalFunction.ActiveSet.Longitude.Deg + Ly / 100.0;
                double tzone = -5.5;
                double rts;

                // Longitude becomes a fraction of a full turn and the fixed -5.5-hour zone becomes
                // a fraction of a day, the units the sidereal-time sum below uses.
                Ly = Ly / 360.0;
                rts = tzone / 24;

                double year = MyDate.Year;
                double month = MyDate.Month;
                double day = MyDate.Day;
                bool lns1582 = false;
                double V1, V2, DTT, B1, B2, B3, B4, B5, A2, U, W, lm, RAm, DECm;

                if (MyDate.Year >= 1582)
                {
                    lns1582 = true;
                }
                // B3 becomes a whole day number for MyDate from year, month and day, with the GC
                // correction applied only from year 1582 on. B1 is the day's fraction minus half a
                // day; when it is negative, one day is borrowed from B3, so B3 + B1 counts from
                // noon.
                B2 = Math.Floor(day);
                B1 = day - B2 - .5;
                B3 = -Math.Floor(7.0 * (Math.Floor((month + 9) / 12.0) + year) / 4.0);
                if (lns1582 == true)
                {
                    int arg_Sign;
                    if (month - 9 < 0)
                    {
                        arg_Sign = -1;
                    }
                    else if (month - 9 == 0)
                    {
                        arg_Sign = 0;
                    }
                    else
                    {
                        arg_Sign = +1;
                    }
                    V1 = Math.Abs(month - 9);
                    GC = Math.Floor((year + arg_Sign * Math.Floor(V1 / 7)));
                    GC = -Math.Floor((Math.Floor(GC / 100) + 1) * 3 / 4);
                }
                B3 = B3 + Math.Floor(275.0 * month / 9.0) + B2 + GC * (lns1582 == true ? 1 : 0);
                B3 = B3 + 1721027 + 2 * (lns1582 == true ? 1 : 0) + 367 * year;
                if (B1 < 0)
                {
                    B1 = B1 + 1;
                    B3 = B3 - 1;
                }
                // DTT is the number of days from day number 2451545, and B2 becomes the number of
                // 36525-day centuries.
                DTT = B3 - 2451545 + B1;
                B2 = DTT / 36525;
                // Sidereal time at the start of the local day is found as a fraction of a turn,
                // corrected for zone and longitude. It is then turned into radians in B2 for the
                // hourly hour-angle steps.
                V1 = 24110.5 + 8640184.813 * B2;
                V1 = V1 + 86636.6 * rts + 86400 * Ly;
                V1 = V1 / 86400;
                V1 -= Math.Floor(V1);
                B2 = V1 * 360 * dtor;
                DTT = DTT + rts;
                // Samples at DTT, DTT + 0.5 and DTT + 1 day fill EPSG rows 1 to 3. Each series
                // argument is reduced to a fraction of a turn before it is turned into radians.
                for (int X = 1; X <= 3; X++)
                {
                    B1 = .606434 + .03660110129 * DTT;
                    month = .374897 + .03629164709 * DTT;
                    B3 = .259091 + .0367481952 * DTT;
                    day = .827362 + .03386319198 * DTT;
                    B4 = .347343 - .00014709391 * DTT;
                    lm = .993126 + .0027377785 * DTT;
                    B1 -= Math.Floor(B1);
                    month -= Math.Floor(month);
                    B3 -= Math.Floor(B3);
                    day -= Math.Floor(day);
                    B4 -= Math.Floor(B4);
                    lm -= Math.Floor(lm);
                    //'
                    B1 *= 360 * dtor;
                    month *= 360 * dtor;
                    B3 *= 360 * dtor;
                    day *= 360 * dtor;
                    B4 *= 360 * dtor;
                    lm *= 360 * dtor;
                    //'
                    B5 = 0.39558 * Math.Sin(B3 + B4);
                    B5 += 0.082 * Math.Sin(B3);
                    B5 += 0.03257 * Math.Sin(month - B3 - B4);
                    B5 += 0.01092 * Math.Sin(month + B3 + B4);
                    B5 += 0.00666 * Math.Sin(month - B3);
                    B5 -= 0.00644 * Math.Sin(month + B3 - 2 * day + B4);
                    B5 -= 0.00331 * Math.Sin(B3 - 2 * day + B4);
                    B5 -= 0.00304 * Math.Sin(B3 - 2 * day);
                    B5 -= 0.0024 * Math.Sin(month - B3 - 2 * day - B4);
                    B5 += 0.00226 * Math.Sin(month + B3);
                    B5 -= 0.00108 * Math.Sin(month + B3 - 2 * day);
                    B5 -= 0.00079 * Math.Sin(B3 - B4);
                    B5 += 0.00078 * Math.Sin(B3 + 2 * day + B4);
                    //'
                    U = 1 - 0.10828 * Math.Cos(month);
                    U -= 0.0188 * Math.Cos(month - 2 * day);
                    U -= 0.01479 * Math.Cos(2 * day);
                    U += 0.00181 * Math.Cos(2 * month - 2 * day);
                    U -= 0.00147 * Math.Cos(2 * month);
                    U -= 0.00105 * Math.Cos(2 * day - lm);
                    U -= 0.00075 * Math.Cos(month - 2 * day + lm);
                    W = 0.10478 * Math.Sin(month);
                    W -= 0.04105 * Math.Sin(2 * B3 + 2 * B4);
                    W -= 0.0213 * Math.Sin(month - 2 * day);
                    W -= 0.01779 * Math.Sin(2 * B3 + B4);
                    W += 0.01774 * Math.Sin(B4);
                    W += 0.00987 * Math.Sin(2 * day);
                    W -= 0.00338 * Math.Sin(month - 2 * B3 - 2 * B4);
                    W -= 0.00309 * Math.Sin(lm);
                    W -= 0.0019 * Math.Sin(2 * B3);
                    W -= 0.00144 * Math.Sin(month + B4);
                    W -= 0.00144 * Math.Sin(month - 2 * B3 - B4);
                    W -= 0.00113 * Math.Sin(month + 2 * B3 + 2 * B4);
                    W -= 0.00094 * Math.Sin(month - 2 * day + lm);
                    W -= 0.00092 * Math.Sin(2 * month - 2 * day);
                    //'
                    V1 = W / Math.Sqrt(U - B5 * B5);
                    RAm = B1 + Math.Atan(V1 / Math.Sqrt(1 - V1 * V1));
                    V1 = B5 / Math.Sqrt(U);
                    DECm = Math.Atan(V1 / Math.Sqrt(1 - V1 * V1));
                    V2 = 60.40974 * Math.Sqrt(U);
                    //'
                    EPSG[X, 1] = RAm;
                    EPSG[X, 2] = DECm;
                    EPSG[X, 3] = V2;
                    DTT += .5;
                }
                // Right ascension can wrap past 2π between samples. Adding 2π keeps the three
                // values increasing, so the interpolation does not swing back across the wrap.
                if (EPSG[2, 1] <= EPSG[1, 1]) EPSG[2, 1] += 2 * PI;
                if (EPSG[3, 1] <= EPSG[2, 1]) EPSG[3, 1] += 2 * PI;
                double SGN, NOTscin, COScin, COSlis;
                // The test value below is sin(altitude) minus cos(SGN), which is zero at an
                // altitude of 90 degrees minus SGN. SGN depends on the middle sample's third
                // value.
                SGN = dtor * (90.567 - 41.685 / EPSG[2, 3]);
                NOTscin = Math.Sin(Lx * dtor);
                COScin = Math.Cos(Lx * dtor);
                COSlis = Math.Cos(SGN);
                double TA, RA, AS, DeclM, DPR;
                double ST0, ST1, HA0, HA1, HAM, DecMid;
                double AZ, AZ2, FR;
                double HR, MN, SC;
                double HAX, AZX, AZY, AZM;
                TA = EPSG[1, 1];
                RA = EPSG[1, 2];
                // Steps through 24 one-hour windows. Each window starts from the previous window's
                // end values (TA, RA, AZ1), so after the first hour only the end of the hour is
                // computed fresh.
                for (int K = 0; K <= 23; K++)
                {
                    DPR = (K + 1) / 24.0;
                    //' INTERPOLATE THE ASCENSION
                    V1 = EPSG[1, 1];
                    V2 = EPSG[2, 1];
                    B4 = EPSG[3, 1];
                    B5 = V2 - V1;
                    A2 = B4 - V2 - B5;
                    // A quadratic through the three samples at DPR = 0, 0.5 and 1 gives V1, V2 and
                    // B4 at those points. Example: V1 = 1, V2 = 2, B4 = 4 give B5 = 1 and A2 = 1,
                    // and at DPR 0.5, AS = 1 + 0.5 * 2 = 2.
                    AS = V1 + DPR * (2 * B5 + A2 * (2 * DPR - 1));
                    //'
                    V1 = EPSG[1, 2];
                    V2 = EPSG[2, 2];
                    B4 = EPSG[3, 2];
                    B5 = V2 - V1;
                    A2 = B4 - V2 - B5;
                    //'
                    //' INTERPOLATE THE DECLINATION
                    DeclM = V1 + DPR * (2.0 * B5 + A2 * (2 * DPR - 1));
                    //'
                    //' SIDEREAL TIME AT THE START AND END OF THE HOUR
                    ST0 = B2 + K * HourStep;
                    // Sidereal time advances by HourStep each hour: 15 degrees times the
                    // sidereal-to-solar rate.
                    ST1 = ST0 + HourStep;
                    //' FOR CORRECT ONTO 360 DEGREES:
                    if (AS < TA)
                    {
                        AS += 2 * PI;
                    }
                    //' HOUR ANGLES AT THE START, END AND MIDDLE OF THE HOUR
                    HA0 = ST0 - TA;
                    HA1 = ST1 - AS;
                    HAM = (HA1 + HA0) / 2;
                    DecMid = (DeclM + RA) / 2;
                    if (K <= 0)
                    {
                        AZ1 = NOTscin * Math.Sin(RA) + COScin * Math.Cos(RA) * Math.Cos(HA0) - COSlis;
                    }
                    AZ2 = NOTscin * Math.Sin(DeclM) + COScin * Math.Cos(DeclM) * Math.Cos(HA1) - COSlis;
                    //'
                    //' TEST FOR AN INSTANCE OF MOONRISE OR MOONSET
                    if (!(AZ1 < 0 && AZ2 < 0) && !(AZ1 == 0 && AZ2 == 0) && !(AZ1 > 0 && AZ2 > 0))
                    {
                        // Fits f(t) = B3 t² + B4 t + AZ1 through AZ1, AZ and AZ2 at t = 0, 0.5 and
                        // 1, with B5 as its discriminant. A negative discriminant means no
                        // crossing is reported for that hour.
                        AZ = NOTscin * Math.Sin(DecMid) + COScin * Math.Cos(DecMid) * Math.Cos(HAM) - COSlis;
                        //' OBTAIN THE EXACT CROSSING WITH A PARABOLIC FIT
                        //' TO THE THREE ALTITUDE VALUES.
                        B3 = 2 * AZ2 - 4 * AZ + 2 * AZ1;
                        B4 = 4 * AZ - 3 * AZ1 - AZ2;
                        B5 = B4 * B4 - 4 * B3 * AZ1;
                        //'
                        //' IF POSSIBLE OBTAIN THE EXACT RISE OR SET HOUR:
                        //'
                        if (!(B5 < 0))
                        {
                            B5 = Math.Sqrt(B5);
                            if (AZ1 < 0 && AZ2 > 0)
                            {
                                leapsecond = true;
                            }
                            // Takes the root that lies inside the hour, otherwise the other root.
                            // TEVENT adds half a minute (1/120 hour) before being split into
                            // hours, minutes and seconds. Example: K = 18 and FR = 0.25 give
                            // 18.2583, which is 18:15:30.
                            FR = (-B4 + B5) / (2.0 * B3);
                            if (FR > 1 || FR < 0)
                            {
                                FR = (-B4 - B5) / (2.0 * B3);
                            }
                            double TEVENT = K + FR + 1.0 / 120.0;
                            HR = Math.Floor(TEVENT);
                            MN = Math.Floor((TEVENT - HR) * 60);
                            SC = Math.Floor(((TEVENT - HR) * 60 - MN) * 60);
                            // leapsecond marks a crossing from negative to positive; such a
                            // crossing is skipped and the flag is cleared. SRISE and rt therefore
                            // keep only crossings in the other direction, and a later crossing
                            // overwrites an earlier one.
                            if (leapsecond == true)
                            {
                                leapsecond = false;
                            }
                            else
                            {
                                SRISE = TEVENT;
                                rt.Hour = (int)HR;
                                rt.Minute = (int)MN;
                                rt.Second = (int)SC;
                            }
                            //' AZIMUTH OF THE EVENT
                            HAX = HA0 + FR * (HA1 - HA0);
                            AZX = -Math.Cos(DecMid) * Math.Sin(HAX);
                            AZY = COScin * Math.Sin(DecMid) - NOTscin * Math.Cos(DecMid) * Math.Cos(HAX);
                            AZM = Math.Atan(AZX / AZY) / dtor;
                            if (AZY < 0)
                            {
                                AZM = AZM + 180.0;
                            }
                            if (AZM < 0)
                            {
                                AZM = AZM + 360.0;
                            }
                            if (AZM > 360.0)
                            {
                                AZM = AZM - 360.0;
                            }
                        }
                    }
                    TA = AS;
                    RA = DeclM;
                    AZ1 = AZ2;
                }
            }
            catch (Exception)
            {
            }
            return SRISE;
        }

        //==========================Ayanamsa calc
        public double Ayanamsa(double DayNum, char AType)
        {
            // Returns the ayanamsa for DayNum and also stores it in ActiveSet.Dayan. AType picks
            // the method: 'L' uses a series with periodic terms, '.' a linear formula, and any
            // other value a dated table entry. It returns 0 unless Lmt1 is 10964, the value the
            // chart setup methods derive from 12964. After an exception the previous Dayan is
            // returned.
            DtType[] MyDate = null;

            byte I;
            DtType PresentLonDate = new DtType();
            double T1 = 0;
            double Lmt2 = 0;

            try
            {
                MyDate = new DtType[GlobalFunction.AyanamsaDates.Length / 3];
                for (I = 0; I < GlobalFunction.AyanamsaDates.Length / 3; I++)
                {
                    MyDate[I].Year = GlobalFunction.AyanamsaDates[I * 3];
                    MyDate[I].Month = GlobalFunction.AyanamsaDates[I * 3 + 1];
                    MyDate[I].Day = GlobalFunction.AyanamsaDates[I * 3 + 2];
                }
                PresentLonDate.Day = 10;
                PresentLonDate.Month = 10;
                PresentLonDate.Year = 10;
                Lmt2 = 0;

                if (GlobalFunction.Lmt1 == 10964)
                {
                    if (AType == 'L')
                    {
                        double d;
                        double cd;
                        double ce;
                        double cf;
                        double cm;
                        double cs1;
                        double cs2;
                        double cs3;
                        double cs4;
                        // T is DayNum in centuries of 36525 days, plus one. Each angle is reduced
                        // modulo 360 before being turned into radians.
                        double T = DayNum / 36525 + (double)1;
                        d = Modulo(36000.768925 * T, 360);
                        cs4 = (double)279.01334444444444 + d + (double).0003025 * T * T;
                        cs2 = (double)281.00000 + (double)1.71917500 * T + (double)1.63 * T * T / 3600 + (double).012 * T * T * T / 3600;
                        d = Modulo(481267.88314166665 * T, 360);
                        cm = (double)270.0008305555556 + d - (double)4.08 * T * T / 3600 + (double).0068 * T * T * T / 3600;
                        d = (double)4069.0340333333334 * T - Math.Floor((double)4069.0340333333334 * T / 360) * 360;
                        cs3 = (double)334.0128888888889 + d - (double).010325 * T * T - (double).045 * T * T * T / (double)3600;
                        d = 1934.1420083333335 * T - Math.Floor(1934.1420083333335 * T / 360) * 360;
                        cs1 = (double)259.01660833333335 - d + (double)7.48 * T * T / (double)3600 + (double).008000001 * T * T * T / (double)3600;
                        cs4 = 0.0174532925199433 * cs4;
                        cm = 0.0174532925199433 * cm;
                        cs2 = 0.0174532925199433 * cs2;
                        cs3 = 0.0174532925199433 * cs3;
                        cs1 = 0.0174532925199433 * cs1;
                        // Dayan starts as a polynomial in T. Two groups of periodic terms in
                        // arcseconds are then added, each divided by 3600 to give degrees.
                        GlobalFunction.ActiveSet.Dayan = (double)22.460458333333333 + (double)1.3960416666666666 * T + (double)1.11 * T * T / (double)3600;
                        cd = (double)-(17.2327 + .01737 * T) * Math.Sin(cs1) + (double).2088 * Math.Sin(2 * cs1);
                        ce = (double)-1.2729 * Math.Sin(2 * cs4) + (double).1261 * Math.Sin(cs4 - cs2) - (double).0497 * Math.Sin(3 * cs4 - cs2);
                        cf = (double).0214 * Math.Sin(cs4 + cs2) + (double).0124 * Math.Sin(2 * cs4 - cs1);
                        d = (cd + ce + cf) / (double)3600;
                        cs2 = (double)-.2037 * Math.Sin(2 * cm) + (double).0675 * Math.Sin(cm - cs3) - (double).0342 * Math.Sin(2 * cm - cs1);
                        cs1 = (double).0261 * Math.Sin(3 * cm - cs3) + (double).0149 * Math.Sin(cm + cs3 - 2 * cs4);
                        cm = (double).0114 * Math.Sin(cm + cs3);
                        cs3 = (cs2 + cs1 + cm) / (double)3600;
                        GlobalFunction.ActiveSet.Dayan = cs3 + d + GlobalFunction.ActiveSet.Dayan;
                    }
                    else if (AType == '.')
                    {
                        GlobalFunction.ActiveSet.Dayan = 22.46045833 + (1.396041666) * (DayNum / 36525 + 1);
                    }
                    else
                    {
                        int Index = GetAyanamsaIndex(AType);
                        if (Index > 0)
                        {
                            // A positive table index gives the entry's base value plus the days
                            // since its date times its daily rate.
                            GlobalFunction.ActiveSet.Dayan = (DayNum - DayNumber(MyDate[Index])) * GlobalFunction.AyanamsaDayChange[Index] + GlobalFunction.AyanamsaBase[Index];
                        }
                        else
                        {
                            GlobalFunction.ActiveSet.Dayan = T1 + (DayNum - DayNumber(PresentLonDate)) * (Lmt2 / 1314900);
                        }
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
            }
            return GlobalFunction.ActiveSet.Dayan;
        }

        #region GetHousePosition

        public int GetHousePosition(byte pPlnNo, bool pIncrease)
        {
            // Gives the house of planet pPlnNo, counted from the index-0 sign in ActiveSet.Rasi;
            // see Mod for the effect of pIncrease.
            return Mod(GlobalFunction.ActiveSet.Rasi[pPlnNo], GlobalFunction.ActiveSet.Rasi[0], 12, pIncrease);
        }
        public int GetHousePosition(byte pPlnNo, byte[] pRasi, bool pIncrease)
        {
            // The same count using a caller-supplied sign array, whose element 0 is the reference
            // sign.
            return Mod(pRasi[pPlnNo], pRasi[0], 12, pIncrease);
        }

        public static int Modwrong(byte Forward, byte Backward, byte number, bool increase)
        {
            if (!increase)
            {
                return (Forward - Backward + (number - 1)) % number + 1;
            }
            else
            {
                return (Forward - Backward + number) % number + 1;
            }
        }
        //'=============
        public static int Mod(byte Forward, byte Backward, byte number, bool increase)
        {
            // Counts from Backward to Forward around a cycle of length number. Adding number
            // before % keeps the result non-negative for Forward - Backward >= -number. Without
            // increase the result is a 0-based distance, with it 1-based. Example: 3, 11 and 12
            // give (3 - 11 + 12) % 12 = 4, or 5 with increase.
            if (!increase)
            {
                return (Forward - Backward + number) % number;
            }
            else
            {
                return (Forward - Backward + number) % number + 1; // increment
            }
        }
        //'======

        #endregion

        /// <summary>
        /// Returns the signs ruled by the given planet.
        /// </summary>
        /// <returns></returns>
        public int[] Lord_of_Signs(int Planet)
        {
            // Any planet not in these seven cases leaves the result null, and Lord_of_House checks
            // for that.
            int[] tmpSignNum = null;

            switch (((int)Planet))
            {
                case (int)Planets.Sun:
                    tmpSignNum = new int[] { (int)Signs.LEO };
                    break;

                case (int)Planets.Moon:
                    tmpSignNum = new int[] { (int)Signs.CANCER };
                    break;

                case (int)Planets.Mars:
                    tmpSignNum = new int[] { (int)Signs.ARIES, (int)Signs.SCORPIO };
                    break;

                case (int)Planets.Mercury:
                    tmpSignNum = new int[] { (int)Signs.GEMINI, (int)Signs.VIRGO };
                    break;

                case (int)Planets.Jupiter:
                    tmpSignNum = new int[] { (int)Signs.SAGITTARIUS, (int)Signs.PISCES };
                    break;
                case (int)Planets.Venus:
                    tmpSignNum = new int[] { (int)Signs.TAURUS, (int)Signs.LIBRA };
                    break;

                case (int)Planets.Saturn:
                    tmpSignNum = new int[] { (int)Signs.CAPRICORN, (int)Signs.AQUARIUS };
                    break;

            }
            return tmpSignNum;
        }
        public int Lord_of_Planet(int Signs)
        {
            // A sign not matched returns 0.
            int tmpPlanetNum = 0;
            switch (Signs)
            {
                case (int)DallaRa.Signs.LEO:
                    tmpPlanetNum = (int)Planets.Sun;
                    break;

                case (int)DallaRa.Signs.CANCER:
                    tmpPlanetNum = (int)Planets.Moon;
                    break;

                case (int)DallaRa.Signs.ARIES:
                case (int)DallaRa.Signs.SCORPIO:
                    tmpPlanetNum = (int)Planets.Mars;
                    break;

                case (int)DallaRa.Signs.GEMINI:
                case (int)DallaRa.Signs.VIRGO:
                    tmpPlanetNum = (int)Planets.Mercury;
                    break;

                case (int)DallaRa.Signs.SAGITTARIUS:
                case (int)DallaRa.Signs.PISCES:
                    tmpPlanetNum = (int)Planets.Jupiter;
                    break;

                case (int)DallaRa.Signs.TAURUS:
                case (int)DallaRa.Signs.LIBRA:
                    tmpPlanetNum = (int)Planets.Venus;
                    break;
                case (int)DallaRa.Signs.CAPRICORN:
                case (int)DallaRa.Signs.AQUARIUS:
                    tmpPlanetNum = (int)Planets.Saturn;
                    break;

            }
            return tmpPlanetNum;
        }

        //Gets the houses ruled by the given planet
        public int[] Lord_of_House(int Planet, bool pIncrease)
        {
            // Turns each sign the planet rules into a house counted from the index-0 sign through
            // Mod, so Mars, for instance, yields two entries. The result is null when the planet
            // has no listed sign.
            int[] Lord_signs = Lord_of_Signs(Planet);
            int[] tmp_Lord_House = null;
            if (Lord_signs != null)
            {
                tmp_Lord_House = new int[Lord_signs.Length];
                for (int i = 0; i < Lord_signs.Length; i++)
                {
                    tmp_Lord_House[i] = Mod((byte)Lord_signs[i], GlobalFunction.ActiveSet.Rasi[0], 12, pIncrease);
                }
            }
            return tmp_Lord_House;
        }
        public int[] Lord_of_House(int Planet, byte[] pRasi, bool pIncrease)
        {
            // The same as the overload above, but counted from pRasi[0].
            int[] Lord_signs = Lord_of_Signs(Planet);
            int[] tmp_Lord_House = null;
            if (Lord_signs != null)
            {
                tmp_Lord_House = new int[Lord_signs.Length];
                for (int i = 0; i < Lord_signs.Length; i++)
                {
                    tmp_Lord_House[i] = Mod((byte)Lord_signs[i], pRasi[0], 12, pIncrease);
                }
            }
            return tmp_Lord_House;
        }

        #region Retrograde Finder

        internal void CalcRetroLag2(byte Body, double StartDay, ref byte FState, ref double OutDay, ref double OutLon)
        {
            // Searches forward from StartDay in steps of Frac days for the next sign change of the
            // body's speed, then narrows it by bisection to 0.0001 day. OutDay and OutLon get the
            // station day and longitude. FState is 0 if the speed before the station was negative,
            // 1 otherwise. It differs from CalcRetroLag only in its shorter steps.
            double Frac = 0;
            double Vlon1 = 0;
            double Vlon2 = 0;
            double Vlon3 = 0;
            double Lon2 = 0;
            double Lon3 = 0;
            double EndDay = 0;
            double MidDay = 0;
            OutDay = StartDay;
            // The step size in days depends on the body. If the speed changes sign twice within
            // one step, the product of the two speeds stays positive and both changes are missed.
            if (Body == 4)
            {
                Frac = 2;
            }
            else if (Body == 6)
            {
                Frac = 5;
            }
            else if (Body == 8 || Body == 9)
            {
                Frac = 3;
            }
            else if (Body == 3)
            {
                Frac = 10;
            }
            else
            {
                Frac = 20;
            }

            OutLon = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(OutDay + GlobalFunction.DayNumberOffset, Body, ref Vlon1, 0, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                OutLon = OutLon + CalcAyanamsa(OutDay) + CalcNutation(OutDay) - CalcCustomAyanamsa(OutDay, GlobalFunction.OptAyanamsaIndex);
            }
            // Vlon1 holds the speed at StartDay. Setting Vlon2 equal to it makes the product
            // non-negative, so the stepping loop runs at least once.
            Vlon2 = Vlon1;
            EndDay = OutDay;

            // step forward until the speed changes sign
            while (Vlon1 * Vlon2 >= 0)
            {
                // OutDay trails EndDay by one step. The loop ends when the speed at EndDay has the
                // opposite sign from Vlon1, so the sign change lies between the two days.
                OutDay = EndDay;
                EndDay = Frac + OutDay;
                Lon2 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(EndDay + GlobalFunction.DayNumberOffset, Body, ref Vlon2, 0, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    Lon2 = Lon2 + CalcAyanamsa(EndDay) + CalcNutation(EndDay) - CalcCustomAyanamsa(EndDay, GlobalFunction.OptAyanamsaIndex);
                }
            }

            // bisect the interval
            while (EndDay - OutDay > 0.0001)
            {
                // Bisection keeps OutDay on the side with Vlon1's sign and EndDay on the other
                // side. The 0.0001-day tolerance is about 8.6 seconds.
                MidDay = (OutDay + EndDay) / 2;
                Lon3 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(MidDay + GlobalFunction.DayNumberOffset, Body, ref Vlon3, 0, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    Lon3 = Lon3 + CalcAyanamsa(MidDay) + CalcNutation(MidDay) - CalcCustomAyanamsa(MidDay, GlobalFunction.OptAyanamsaIndex);
                }
                if (Vlon1 * Vlon3 >= 0)
                {
                    OutDay = MidDay;
                    OutLon = Lon3;
                    Vlon1 = Vlon3;
                }
                else
                {
                    EndDay = MidDay;
                    Lon2 = Lon3;
                    Vlon2 = Vlon3;
                }
            }

            if (Vlon1 < 0)
            {
                FState = 0;
            }
            else
            {
                FState = 1;
            }
            // Places the zero of speed by linear interpolation between the two ends. Example:
            // speeds 0.02 and -0.06 give 0.02 / 0.08 = 0.25, a quarter of the way from OutDay to
            // EndDay.
            double Frac2 = Math.Abs(Vlon1) / (Math.Abs(Vlon1) + Math.Abs(Vlon2));
            OutDay = OutDay + (EndDay - OutDay) * Frac2;
            OutLon = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(OutDay + GlobalFunction.DayNumberOffset, Body, ref Vlon1, 1, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                OutLon = OutLon + CalcAyanamsa(OutDay) + CalcNutation(OutDay) - CalcCustomAyanamsa(OutDay, GlobalFunction.OptAyanamsaIndex);
            }
        }
        internal void CalcRetroLag(byte Body, double StartDay, ref byte FState, ref double OutDay, ref double OutLon)
        {
            // The same station search as CalcRetroLag2 with longer steps of 15 to 90 days, or 3
            // days for bodies 8 and 9. Each step covers more days per ephemeris call, but a
            // shorter spell between two sign changes can fall inside one step.
            double Frac = 0;
            double Vlon1 = 0;
            double Vlon2 = 0;
            double Vlon3 = 0;
            double Lon2 = 0;
            double Lon3 = 0;
            double EndDay = 0;
            double MidDay = 0;
            OutDay = StartDay;
            if (Body == 4)
            {
                Frac = 15;
            }
            else if (Body == 6)
            {
                Frac = 30;
            }
            else if (Body == 8 || Body == 9)
            {
                Frac = 3;
            }
            else if (Body == 3)
            {
                Frac = 60;
            }
            else
            {
                Frac = 90;
            }

            OutLon = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(OutDay + GlobalFunction.DayNumberOffset, Body, ref Vlon1, 0, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                OutLon = OutLon + CalcAyanamsa(OutDay) + CalcNutation(OutDay) - CalcCustomAyanamsa(OutDay, GlobalFunction.OptAyanamsaIndex);
            }
            Vlon2 = Vlon1;
            EndDay = OutDay;

            // step forward until the speed changes sign
            while (Vlon1 * Vlon2 >= 0)
            {
                OutDay = EndDay;
                EndDay = Frac + OutDay;
                Lon2 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(EndDay + GlobalFunction.DayNumberOffset, Body, ref Vlon2, 0, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    Lon2 = Lon2 + CalcAyanamsa(EndDay) + CalcNutation(EndDay) - CalcCustomAyanamsa(EndDay, GlobalFunction.OptAyanamsaIndex);
                }
            }

            // bisect the interval
            while (EndDay - OutDay > 0.0001)
            {
                MidDay = (OutDay + EndDay) / 2;
                Lon3 = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(MidDay + GlobalFunction.DayNumberOffset, Body, ref Vlon3, 0, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    Lon3 = Lon3 + CalcAyanamsa(MidDay) + CalcNutation(MidDay) - CalcCustomAyanamsa(MidDay, GlobalFunction.OptAyanamsaIndex);
                }
                if (Vlon1 * Vlon3 >= 0)
                {
                    OutDay = MidDay;
                    OutLon = Lon3;
                    Vlon1 = Vlon3;
                }
                else
                {
                    EndDay = MidDay;
                    Lon2 = Lon3;
                    Vlon2 = Vlon3;
                }
            }

            if (Vlon1 < 0)
            {
                FState = 0;
            }
            else
            {
                FState = 1;
            }
            double frac2 = Math.Abs(Vlon1) / (Math.Abs(Vlon1) + Math.Abs(Vlon2));
            OutDay = OutDay + (EndDay - OutDay) * frac2;
            OutLon = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(OutDay + GlobalFunction.DayNumberOffset, Body, ref Vlon1, 1, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                OutLon = OutLon + CalcAyanamsa(OutDay) + CalcNutation(OutDay) - CalcCustomAyanamsa(OutDay, GlobalFunction.OptAyanamsaIndex);
            }
        }
        internal double DegNormalize(double Degrees, byte Nakshatra)
        {
            // Steps back one degree, then moves to the boundary below, so a value on a boundary or
            // less than a degree above it goes to the previous one. Mode 0 snaps to a 30-degree
            // sign start, 1 to a 13.333-degree nakshatra start, 2 to the later of those two, and 4
            // to a 3.333-degree step. Mode 3 rounds to a whole degree.
            if (Nakshatra == 3)
            {
                // Convert.ToInt32 rounds to the nearest whole number, and halves go to the even
                // one.
                Degrees = Convert.ToInt32(Modulo(Degrees - 1, 360));
            }
            else
            {
                Degrees = Modulo(Degrees - 1, 360);
                // The int cast acts as floor because Modulo has made the value non-negative.
                // Example: 45.5 becomes 44.5, giving NStart = 40 and Rstart = 30; mode 2 then
                // gives 40, and mode 4 gives 13 * 10 / 3 = 43.333.
                double NStart = Modulo((int)(Degrees * 3 / 40) * 40.0 / 3, 360);
                double Rstart = Modulo((int)(Degrees / 30) * 30, 360);

                if (Nakshatra == 0)
                {
                    Degrees = Rstart;
                }

                if (Nakshatra == 1)
                {
                    Degrees = NStart;
                }

                if (Nakshatra == 2)
                {
                    if (NStart > Rstart)
                        Degrees = NStart;
                    else
                        Degrees = Rstart;
                }

                if (Nakshatra == 4)
                {
                    Degrees = Modulo((int)(Degrees * 3 / 10) * 10.0 / 3, 360);
                }

            }

            return Degrees;
        }
        internal double DegUpNormalize(double Degrees, byte Nakshatra)
        {
            // Mirrors DegNormalize: it steps forward one degree, then moves to the next boundary
            // above, wrapping 360 to 0.
            if (Nakshatra == 3)
            {
                Degrees = Convert.ToInt32(Modulo(Degrees + 1, 360));
            }
            else
            {
                Degrees = Modulo(Degrees + 1, 360);
                double NStart = Modulo(((int)(Degrees * 3 / 40) + 1) * 40.0 / 3, 360);
                double Rstart = Modulo(((int)(Degrees / 30) + 1) * 30, 360);

                if (Nakshatra == 0)
                {
                    Degrees = Rstart;
                }

                if (Nakshatra == 1)
                {
                    Degrees = NStart;
                }
                if (Nakshatra == 2)
                {
                    // In mode 2 the difference decides which boundary comes first; a value above
                    // 180 means Rstart has wrapped to 0. Example: 340 becomes 341, NStart = 26 *
                    // 40 / 3 = 346.667 and Rstart wraps from 360 to 0, so 346.667 is returned.
                    Degrees = NStart - Rstart;
                    if (Degrees < 0 || Degrees > 180)
                    {
                        Degrees = NStart;
                    }
                    else
                    {
                        Degrees = Rstart;
                    }
                }

                if (Nakshatra == 4)
                {

                    Degrees = Modulo(((int)(Degrees * 3 / 10) + 1) * 10.0 / 3, 360);
                }

            }

            return Degrees;
        }
        #endregion

        /// <summary>
        /// Iterates the day at which the body reaches the given degree.
        /// </summary>
        /// <param name="StartDay"></param>
        /// <param name="Degree"></param>
        /// <param name="EndDay"></param>
        /// <param name="EndDeg"></param>
        /// <param name="Day"></param>
        /// <param name="offset">the degree to reach</param>
        /// <param name="Body"></param>
        internal void FindDegreeDay(double StartDay, double Degree, double EndDay, double EndDeg, ref double Day, double offset, int Body)
        {
            // Refines Day until the body's longitude reaches offset, using up to nine Newton-style
            // steps. Each step divides the shortest signed angle still to go by the speed estimate
            // Lok. Bodies 0 to 2 and bodies 8 and 9 start from the Day the caller passes in,
            // because only the other bodies reset Day to StartDay.
            Astronomy z = new Astronomy();
            double Dash = 0, si = 0;
            short V;
            double Lok = 0;
            double Speed = 0;

            // Lok is a starting speed in degrees per day. Bodies 0, 1 and 2 get fixed values and
            // bodies 8 and 9 get -0.053. Other bodies get the average rate between the two given
            // positions.
            if (Body < 3)
            {
                if (Body == 1)
                {
                    Lok = 1;
                }
                if (Body == 2)
                {
                    Lok = 13;
                }
                if (Body == 0)
                {
                    Lok = 360;
                }
            }
            else if (Body == 8 || Body == 9)
            {
                Lok = -0.053;
            }
            else
            {
                Day = StartDay;
                // The 360 correction takes the shorter way round when the two degrees straddle 0.
                // Example: 358 to 2 over 4 days gives -356 + 360 = 4, so Lok = 1.
                if (Math.Abs(EndDeg - Degree) < 180)
                {
                    Lok = ((EndDeg - Degree) / (EndDay - StartDay));
                }
                else
                {
                    Lok = ((EndDeg - Degree - 360 * Math.Sign(EndDeg - Degree)) / (EndDay - StartDay));
                }

                // Over long spans the average rate of bodies 3 and 6 is replaced by a fixed value.
                if (Body == 3 && EndDay - StartDay > 90)
                {
                    Lok = 0.5;
                }

                if (Body == 6 && EndDay - StartDay > 60)
                {
                    Lok = (double)1;
                }
            }

            for (V = 1; V < 10; V++)
            {
                // Dash is folded into -180..180, so each step goes the short way round. Example:
                // Degree 355 and offset 5 give -350 + 360 = 10, and with Lok 1 the day moves 10
                // days forward.
                Dash = (offset - Degree);
                if (Dash > 180)
                {
                    Dash -= 360;
                }
                else if (Dash < -180)
                {
                    Dash += 360;
                }
                si = Dash / Lok;

                // The loop stops once the step is 0.00001 day or less. Otherwise it ends after
                // nine steps and keeps the last Day.
                if (!(Math.Abs(si) > 0.00001)) break;

                Day = Day + si;

                // Body 0 is read through SunDegreeOffset on a separate Astronomy instance, and its
                // Lok stays fixed.
                if (Body == 0)
                {
                    Degree = z.SunDegreeOffset(Day);
                }
                else
                {
                    Degree = (double)GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(Day + GlobalFunction.DayNumberOffset, Body, ref Speed, 1, GlobalFunction.OptRahu);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        Degree = Degree + CalcAyanamsa(Day) + CalcNutation(Day) - CalcCustomAyanamsa(Day, GlobalFunction.OptAyanamsaIndex);
                    }

                    if (Body == 8 || Body == 9)
                    {
                        Lok = (double)-0.053;
                    }
                    else
                    {
                        // Averaging the old estimate with the new speed damps the step size, while
                        // bodies 8 and 9 keep their fixed rate.
                        Lok = (Lok + Speed) / 2;
                    }
                }
            }
        }
    }
}
