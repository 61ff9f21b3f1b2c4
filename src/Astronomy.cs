/*
 * Computes planet longitudes, the Ascendant, ayanamsa, retrograde and combust flags, and rise, set
 * and time-of-day values for the chart held in GlobalFunction.ActiveSet. Each calculation goes
 * either to GlobalFunction.Ephemeris or, when ModernCalculationFlag is set, to
 * GlobalFunction.SunCalculator, and most return 0 when GlobalFunction.aif or aig is set. Day
 * numbers count days from 2000-01-01 00:00 UT; DayNumberOffset is added on the way into the
 * ephemeris and removed from its results. InitEphemerisSettings fills the shared EphemerisSettings
 * and InitCombust fills the static observer fields that the combustion code reads. The per-planet
 * arrays RiseSet, riseSetStarted and eveningPhase carry state from FirstAproxDayNum into
 * successive NextRiseSet calls.
 */
using System;

namespace DallaRa
{
    /// <summary>
    /// Values 0 to 12 match the 13-slot per-body arrays used throughout, such as planetValues,
    /// RiseSet and ActiveSet.Combust.
    /// </summary>
    public enum Planets : int { Ascendant = 0, Sun = 1, Moon = 2, Mars = 3, Mercury = 4, Jupiter = 5, Venus = 6, Saturn = 7, Rahu = 8, Ketu = 9, Uranus = 10, Neptune = 11, Pluto = 12 }

    /// <summary>
    /// Numbering starts at 1, which is the value rasi calculations produce with Math.Floor(degree /
    /// 30) + 1.
    /// </summary>
    public enum Signs : int { ARIES = 1, TAURUS, GEMINI, CANCER, LEO, VIRGO, LIBRA, SCORPIO, SAGITTARIUS, CAPRICORN, AQUARIUS, PISCES }

    public partial class Astronomy
    {
        /// <summary>
        /// Degrees-to-radians and radians-to-degrees factors (pi/180 and 180/pi); every
        /// trigonometric helper converts in and out with them.
        /// </summary>
        private const double DegToRad = 0.0174532925199433;
        private const double RadToDeg = 57.2957795130824;

        private short statusCode;
        /// <summary>
        /// Local mean time in hours, written by Days; for example 11.5 for 12:00 at longitude 75
        /// with zone 82.5.
        /// </summary>
        internal double currentValue;
        /// <summary>
        /// Filled by CalcPlanetValues with 13 longitudes, the Ascendant at index 0, each reduced to
        /// [0, 360).
        /// </summary>
        internal double[] planetValues;
        private string statusText;
        /// <summary>
        /// Shared by all instances; InitCombust sets all three, and only observerLatitude is read
        /// by the combustion and azimuth code shown here.
        /// </summary>
        internal static double observerLongitude;
        internal static double observerLatitude;
        internal static double observerZone;
        private double workValue1;
        private double workValue2;
        private double workValue3;
        private double workValue4;
        private double workValue5;
        private double workValue6;
        /// <summary>
        /// While true, InitCombust ignores the chart latitude and uses its fixed latitude; the
        /// constructor sets it to true.
        /// </summary>
        private bool useDefaultLatitude;
        /// <summary>
        /// Per planet, flipped on each NextRiseSet call, so consecutive calls alternate between the
        /// two kinds of event; FirstAproxDayNum clears it.
        /// </summary>
        public bool[] RiseSet;
        /// <summary>
        /// False until NextRiseSet has run once for a planet; while false, NextRiseSet searches
        /// from the given day without stepping ahead.
        /// </summary>
        private bool[] riseSetStarted;
        /// <summary>
        /// Used only for planets 4 and 6: FirstAproxDayNum decides it from the first elongation and
        /// NextRiseSet flips it after each second event.
        /// </summary>
        internal bool[] eveningPhase;
        /// <summary>
        /// Target altitude per planet for NextRiseSet; entry 0 is also the alternate target for
        /// planet 4 in its evening phase. Entries 3 to 7 are the same limits GetCombustFlag tests.
        /// </summary>
        private double[] visibilityArc;
        /// <summary>
        /// Indexed by month 1 to 12, with slot 0 as padding; GregorianCalendar changes only
        /// February.
        /// </summary>
        internal int[] daysInMonth;

        public Astronomy()
        {
            planetValues = new double[13];
            statusText = string.Empty;
            useDefaultLatitude = true;
            RiseSet = new bool[13];
            riseSetStarted = new bool[13];
            eveningPhase = new bool[13];
            this.visibilityArc = new double[] { 11d, 6d, 12d, 14d, 10d, 8.5d, 6d, 12d, 15d, 15d, 15d, 15d, 15d };
            daysInMonth = new int[] { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        }

        /// <summary>
        /// Copies ActiveSet's longitude and latitude parts and directions into the shared
        /// EphemerisSettings, together with fixed option names. An exception stops the copy partway
        /// and is swallowed, so fields assigned before the failing one keep their new values.
        /// </summary>
        internal void InitEphemerisSettings()
        {
            try
            {
                GlobalFunction.EphemerisSettings.lon_deg = GlobalFunction.ActiveSet.Longitude.Deg;
                GlobalFunction.EphemerisSettings.lon_min = GlobalFunction.ActiveSet.Longitude.Min;
                GlobalFunction.EphemerisSettings.lon_sec = GlobalFunction.ActiveSet.Longitude.Sec;
                GlobalFunction.EphemerisSettings.lat_deg = GlobalFunction.ActiveSet.Latitude.Deg;
                GlobalFunction.EphemerisSettings.lat_min = GlobalFunction.ActiveSet.Latitude.Min;
                GlobalFunction.EphemerisSettings.lat_sec = GlobalFunction.ActiveSet.Latitude.Sec;
                GlobalFunction.EphemerisSettings.ephe = "Swiss Ephemeris";
                GlobalFunction.EphemerisSettings.plansel = "main planets";
                GlobalFunction.EphemerisSettings.ctr = "sidereal Lahiri";
                GlobalFunction.EphemerisSettings.etut = GlobalFunction.TimeScaleNames[0];
                GlobalFunction.EphemerisSettings.lon_e_w = GlobalFunction.ActiveSet.Longitude.Direction.ToString();
                GlobalFunction.EphemerisSettings.lat_n_s = GlobalFunction.ActiveSet.Latitude.Direction.ToString();
                GlobalFunction.EphemerisSettings.hsysname = GlobalFunction.HouseSystemNames[0];
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With flag 0, takes the ephemeris longitude and, when a custom ayanamsa is chosen
        /// (OptAyanamsaIndex &gt; 0), adds back CalcAyanamsa plus nutation and subtracts the custom
        /// value. For example, with ayanamsa 24.1, nutation 0.004 and custom 23.9, the degree rises
        /// by 0.204. The result is not reduced to [0, 360). An exception returns whatever was
        /// assigned before it, which is 0 when the first call fails.
        /// </summary>
        public double CalcDegree(byte Plno, double tjd_ut)
        {
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double degree = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        degree = GlobalFunction.Ephemeris.swisseph(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 3, ref GlobalFunction.EphemerisSettings);
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            degree += this.CalcAyanamsa(tjd_ut) + this.CalcNutation(tjd_ut) - this.CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.SunCalculator.GetAhargan(tjd_ut);
                        degree = GlobalFunction.SunCalculator.CalPlanetDegree(ahargan, Plno);
                    }
                }
                catch (Exception)
                {
                }
                return degree;
            }
            return 0d;
        }

        /// <summary>
        /// Runs the same steps as CalcDegree, including the custom ayanamsa shift and the
        /// SunCalculator branch.
        /// </summary>
        public double CalcDegreePanchang(byte Plno, double tjd_ut)
        {
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double degree = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        degree = GlobalFunction.Ephemeris.swisseph(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 3, ref GlobalFunction.EphemerisSettings);
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            degree += this.CalcAyanamsa(tjd_ut) + this.CalcNutation(tjd_ut) - this.CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.SunCalculator.GetAhargan(tjd_ut);
                        degree = GlobalFunction.SunCalculator.CalPlanetDegree(ahargan, Plno);
                    }
                }
                catch (Exception)
                {
                }
                return degree;
            }
            return 0d;
        }

        /// <summary>
        /// Passes mode 2 instead of 3 and applies neither the custom ayanamsa nor the SunCalculator
        /// path; FirstAproxDayNum builds its elongations from this value. Returns 0 on any
        /// exception.
        /// </summary>
        internal double CalcDegreeRaw(byte planetNo, double julianDay)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    degree = GlobalFunction.Ephemeris.swisseph(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 2, ref GlobalFunction.EphemerisSettings);
                }
                catch (Exception)
                {
                    return 0;
                }
                return degree;
            }
            return 0d;
        }

        /// <summary>
        /// The ephemeris array replaces values. With ModernCalculationFlag 1, only element 0 is
        /// overwritten by the SunCalculator degree, and the remaining elements still come from the
        /// ephemeris. If the call throws, values stays the caller's array and its element 0 is
        /// returned.
        /// </summary>
        internal double CalcDegreeWithSpeed(byte planetNo, double julianDay, ref double[] values)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    values = GlobalFunction.Ephemeris.swissephOther(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 3, ref GlobalFunction.EphemerisSettings);
                    if (GlobalFunction.ModernCalculationFlag == 1)
                    {
                        double ahargan = GlobalFunction.SunCalculator.GetAhargan(julianDay);
                        values[0] = GlobalFunction.SunCalculator.CalPlanetDegree(ahargan, planetNo);
                    }
                }
                catch (Exception)
                {
                }
                degree = values[0];
            }
            else
            {
                degree = 0;
            }
            return degree;
        }

        /// <summary>
        /// Mode 0 call; CalcCombustionAt reads element 1 of the returned array as latitude and
        /// element 3 as speed.
        /// </summary>
        internal double CalcTropicalDegree(byte planetNo, double julianDay, ref double[] values)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    values = GlobalFunction.Ephemeris.swissephOther(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 0, ref GlobalFunction.EphemerisSettings);
                }
                catch (Exception)
                {
                }
                degree = values[0];
            }
            else
            {
                degree = 0;
            }
            return degree;
        }

        /// <summary>
        /// Mode 0 call, with no ayanamsa shift and no SunCalculator branch.
        /// </summary>
        public double CalcDegSayan(byte Plno, double tjd_ut)
        {
            double[] aString = null;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    aString = GlobalFunction.Ephemeris.swissephOther(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 0, ref GlobalFunction.EphemerisSettings);
                }
                catch (Exception)
                {
                }
                return aString[0];
            }
            return 0d;
        }

        /// <summary>
        /// With flag 0, swe_houses_ex fills ActiveSet.Cusp with house system "P" and the points
        /// array. Otherwise only element 0 is set, from CalcAscendant. In both cases
        /// House_KP.CuspCal then runs, with ActiveSet.KPNo when gPackageType is 6 and with 0
        /// otherwise. Element 0 is returned and used as the Ascendant by SunDegreeOffset.
        /// Exceptions are swallowed, leaving 0 in unset slots.
        /// </summary>
        internal double CalcHouseCusps(double julianDay)
        {
            double[] aString = new double[10];
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        GlobalFunction.Ephemeris.swe_houses_ex(ref GlobalFunction.EphemerisSettings, julianDay + GlobalFunction.DayNumberOffset, "P", ref GlobalFunction.ActiveSet.Cusp, ref aString, 3);
                    }
                    else
                    {
                        aString[0] = GlobalFunction.SunCalculator.CalcAscendant(julianDay);
                    }
                    if (GlobalFunction.gPackageType == 6)
                    {
                        House_KP house_KP = new House_KP();
                        house_KP.CuspCal(GlobalFunction.ActiveSet.KPNo);
                    }
                    else
                    {
                        House_KP house_KP = new House_KP();
                        house_KP.CuspCal(0);
                    }
                }
                catch (Exception)
                {
                }
                return aString[0];
            }
            return 0d;
        }

        /// <summary>
        /// An ephemeris value above 180 is moved down by 360, so this branch returns values in
        /// (-180, 180]; for example 359.9 becomes -0.1. Any exception returns 0.
        /// </summary>
        internal double CalcAyanamsa(double julianDay)
        {
            double result;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double ayanamsa;
                double fallback = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        ayanamsa = GlobalFunction.Ephemeris.GetAyanamsa(1, julianDay + GlobalFunction.DayNumberOffset);
                        if (ayanamsa > 180d)
                        {
                            ayanamsa -= 360d;
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.SunCalculator.GetAhargan(julianDay);
                        ayanamsa = GlobalFunction.SunCalculator.CalcAyanamsa(ahargan);
                    }
                }
                catch (Exception)
                {
                    result = fallback;
                    return result;
                }
                result = ayanamsa;
                return result;
            }
            result = 0d;
            return result;
        }

        /// <summary>
        /// Loads the ayanamsa tables from the database on first use. AyanamsaDates is a flat list
        /// of year, month, day triples, one per ayanamsa. The value grows linearly from an epoch:
        /// (day - DayNumber(epoch)) x daily change + base. For example, 365.25 days after the epoch
        /// with a change of 0.00004 and a base of 23.85 gives 23.8646. An index past the tables
        /// throws, and the catch returns 0.
        /// </summary>
        internal double CalcCustomAyanamsa(double julianDay, byte index)
        {
            DtType[] dtTypes;
            byte i;
            double ayanamsa = 0;
            try
            {
                if (GlobalFunction.AyanamsaDates == null)
                {
                    DBModule.GetDBAyanamsaValue();
                }
                dtTypes = new DtType[GlobalFunction.AyanamsaDates.Length / 3];
                for (i = 0; i < GlobalFunction.AyanamsaDates.Length / 3; i = (byte)(i + 1))
                {
                    dtTypes[i].Year = GlobalFunction.AyanamsaDates[i * 3];
                    dtTypes[i].Month = GlobalFunction.AyanamsaDates[i * 3 + 1];
                    dtTypes[i].Day = GlobalFunction.AyanamsaDates[i * 3 + 2];
                }
                // DayNumber gives whole days, so the epoch counts from its date's 00:00 UT.
                ayanamsa = ((julianDay - this.DayNumber(dtTypes[index])) * GlobalFunction.AyanamsaDayChange[index]) + GlobalFunction.AyanamsaBase[index];
            }
            catch (Exception)
            {
            }
            return ayanamsa;
        }

        /// <summary>
        /// Returns the epoch date, daily change and base for an ayanamsa without evaluating them.
        /// Unlike CalcCustomAyanamsa, it does not load the tables first; if they are null, the
        /// exception leaves speed and offset at 0 and the date at its default.
        /// </summary>
        public void CalcAyanamsaOther(double tjd_ut, byte tIndex, out double tSpeed, out double tOffset, out DtType tDateParam)
        {
            DtType[] dtTypes;
            byte i;
            double offset = 0;
            double speed = 0;
            DtType dt;
            tDateParam = default(DtType);
            try
            {
                dtTypes = new DtType[GlobalFunction.AyanamsaDates.Length / 3];
                for (i = 0; i < GlobalFunction.AyanamsaDates.Length / 3; i = (byte)(i + 1))
                {
                    dtTypes[i].Year = GlobalFunction.AyanamsaDates[i * 3];
                    dtTypes[i].Month = GlobalFunction.AyanamsaDates[i * 3 + 1];
                    dtTypes[i].Day = GlobalFunction.AyanamsaDates[i * 3 + 2];
                }
                dt = dtTypes[tIndex];
                tDateParam = dt;
                speed = GlobalFunction.AyanamsaDayChange[tIndex];
                offset = GlobalFunction.AyanamsaBase[tIndex];
            }
            catch (Exception)
            {
            }
            tSpeed = speed;
            tOffset = offset;
        }

        /// <summary>
        /// Returns 0 when the ephemeris call throws.
        /// </summary>
        internal double CalcNutation(double julianDay)
        {
            double nutation = 0;
            try
            {
                nutation = GlobalFunction.Ephemeris.GetNutation(julianDay + GlobalFunction.DayNumberOffset);
            }
            catch (Exception)
            {
            }
            return nutation;
        }

        /// <summary>
        /// Needs ActiveSet.PlanetSpeed filled first, and copies it into RetroDegree. With flag 0, a
        /// body is marked retrograde (Retro 1) exactly when its speed is negative. Otherwise
        /// SunCalculator.CalRetro decides, and the day is used only to get the ahargan. An
        /// exception part way leaves the earlier bodies updated.
        /// </summary>
        internal void CalcRetrograde(double julianDay)
        {
            byte i;
            double[][] aTempSpeed;
            try
            {
                aTempSpeed = new double[3][];
                for (i = 0; i < 3; i = (byte)(i + 1))
                {
                    aTempSpeed[i] = new double[13];
                }
                double ahargan = GlobalFunction.SunCalculator.GetAhargan(julianDay);
                for (i = 0; i < 13; i = (byte)(i + 1))
                {
                    GlobalFunction.ActiveSet.RetroDegree[i] = GlobalFunction.ActiveSet.PlanetSpeed[i];
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        if (GlobalFunction.ActiveSet.RetroDegree[i] < 0d)
                        {
                            GlobalFunction.ActiveSet.Retro[i] = 1;
                        }
                        else
                        {
                            GlobalFunction.ActiveSet.Retro[i] = 0;
                        }
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.Retro[i] = GlobalFunction.SunCalculator.CalRetro(ahargan, i);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Formats a longitude as degrees within its sign, minutes and seconds, keeping the sign of
        /// the input. For example, 45.5 reduces to 15.5 and gives "15:30:00", and -45.5 gives
        /// "-15:30:00".
        /// </summary>
        internal string FormatDegree(double degree)
        {
            string planetSetDetail;
            double seconds;
            double minutes = 0;
            double degrees = 0;
            int sign = 0;
            if (degree >= 0)
            {
                sign = 1;
            }
            else
            {
                sign = -1;
                degree = -degree;
            }
            // The input is already non-negative here, so % 30 keeps the position inside the
            // 30-degree sign.
            degree %= 30d;
            degrees = Convert.ToInt32(Math.Floor(degree));
            degree -= degrees;
            degree *= 60d;
            minutes = Convert.ToInt32(Math.Floor(degree));
            degree -= minutes;
            degree *= 60d;
            seconds = Math.Round(degree);
            // Rounding can reach 60 seconds and carry upward. For example, 10.99999 gives 10
            // degrees, 59 minutes and 59.96 seconds, which rounds to 60; the carries then give
            // "11:00:00".
            if (seconds > 59d)
            {
                minutes++;
                if (minutes > 59d)
                {
                    degrees++;
                    minutes -= 60d;
                }
                seconds -= 60d;
            }
            planetSetDetail = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)degrees, (int)minutes, (int)seconds);
            if (sign < 0)
            {
                GlobalFunction.Ephemeris.strpbrk(planetSetDetail, "0123456789");
                planetSetDetail = string.Concat("-", planetSetDetail);
            }
            return planetSetDetail;
        }

        /// <summary>
        /// Must run before CalcCombustion or CalcCombustionAt, since they read observerLatitude and
        /// the ActiveSet values these fields come from.
        /// </summary>
        public void InitCombust()
        {
            Astronomy.observerLongitude = (double)GlobalFunction.ActiveSet.dLongitude;
            Astronomy.observerZone = GlobalFunction.ActiveSet.dZone;
            Astronomy.observerLatitude = 23.183333333333334;
            if (!this.useDefaultLatitude)
            {
                Astronomy.observerLatitude = GlobalFunction.ActiveSet.dLatitude;
            }
        }

        /// <summary>
        /// Estimates, by repeated correction, the day on which a planet's elongation from the point
        /// opposite the Sun reaches its limit. The input day is returned unchanged for bodies 0 to
        /// 2, 8 and 9. Each pass converts the excess elongation into days with synodicPeriod / 360
        /// days per degree. It stops once a correction is at most one day, or after 10 passes. For
        /// example, planet 5 with elongation 100 moves 399 x (100 - 10) / 360 = 99.75 days. It also
        /// clears the three per-planet flags.
        /// </summary>
        public double FirstAproxDayNum(double DayNum, byte PlNo)
        {
            if (PlNo <= 2 || PlNo == 8 || PlNo == 9)
            {
                return DayNum;
            }
            double[] synodicPeriod = new double[] { 0, 0, 29.5d, 780d, 116d, 399d, 584d, 378d, 346d, 346d, 369d, 367d, 366d };
            double[] elongationLimit = new double[] { 18d, 2.3d, 12d, 23d, 40d, 10d, 14.3d, 13.2d, 15d, 15d, 15d, 15d, 15d };
            int iteration = 0;
            double sunOpposite = 0;
            double planetDegree = 0;
            double correction = 0;
            double elongation = 0;
            double limit = 0;
            this.eveningPhase[PlNo] = false;
            this.riseSetStarted[PlNo] = false;
            this.RiseSet[PlNo] = false;
            do
            {
                // Body 1 is the Sun; the elongation is measured from the point 180 degrees away
                // from it.
                sunOpposite = Modulo(this.CalcDegreeRaw(1, DayNum) + 180, 360);
                planetDegree = this.CalcDegreeRaw(PlNo, DayNum);
                elongation = Modulo(planetDegree - sunOpposite, 360);
                // Planets 4 and 6 get their own handling: the first pass picks a phase and a
                // limit, and the limit is kept in the local variable for the later passes.
                if (PlNo == 4 || PlNo == 6)
                {
                    if (iteration > 0)
                    {
                        elongation = -elongation;
                        if (this.eveningPhase[PlNo])
                        {
                            elongation += 180;
                        }
                        else if (elongation < -180)
                        {
                            elongation += 360;
                        }
                    }
                    if (iteration == 0)
                    {
                        // Below 180 means evening phase, with the limit taken from entry 0 (planet
                        // 4) or entry 1 (planet 6) of elongationLimit. The elongation is restated
                        // as 180 minus itself; for example, 170 becomes 10.
                        if (elongation < 180)
                        {
                            this.eveningPhase[PlNo] = true;
                            if (PlNo == 4)
                            {
                                limit = elongationLimit[0];
                            }
                            else
                            {
                                limit = elongationLimit[1];
                            }
                            elongation = 180 - elongation;
                        }
                        else
                        {
                            this.eveningPhase[PlNo] = false;
                            elongation = 360 - elongation;
                            limit = elongationLimit[PlNo];
                        }
                    }
                    correction = synodicPeriod[PlNo] * (elongation - limit) / 360;
                }
                else
                {
                    correction = synodicPeriod[PlNo] * (elongation - elongationLimit[PlNo]) / 360;
                }
                DayNum += correction;
                iteration++;
            }
            while (Math.Abs(correction) > 1d && iteration < 10);
            return DayNum;
        }

        /// <summary>
        /// Returns the day on which the planet's value from CalcCombustionAt reaches the target
        /// arc, starting from DayNum. After the first call for a planet, DayNum is first moved
        /// ahead: by riseStep when the previous call set RiseSet, otherwise by setStep. Planets 4
        /// and 6 take their evening entries from slot 0 or 1 of these tables. Callers pass the day
        /// the previous call returned, so the per-planet flags stay in step with it.
        /// </summary>
        public double NextRiseSet(double DayNum, byte PlNo)
        {
            double nextAltitude = 0;
            double altitude = 0;
            double targetArc = 0;
            double[] riseStep = new double[] { 15, 10, 1, 90, 30, 30, 50, 30, 28, 28, 30, 30, 30 };
            double[] setStep = new double[] { 30, 0, 28, 690, 35, 369, 260, 348, 318, 318, 340, 337, 336 };
            targetArc = this.visibilityArc[PlNo];
            if (this.riseSetStarted[PlNo])
            {
                if (this.RiseSet[PlNo])
                {
                    if (PlNo == 4 && this.eveningPhase[PlNo])
                    {
                        DayNum += riseStep[0];
                        targetArc = this.visibilityArc[0];
                    }
                    else if (PlNo != 6 || !this.eveningPhase[PlNo])
                    {
                        DayNum += riseStep[PlNo];
                    }
                    else
                    {
                        DayNum += riseStep[1];
                    }
                }
                else
                {
                    // After a setStep jump, the inner planets switch between morning and evening
                    // phase.
                    if (PlNo == 4 || PlNo == 6)
                    {
                        this.eveningPhase[PlNo] = !this.eveningPhase[PlNo];
                    }
                    if (PlNo != 4 || !this.eveningPhase[PlNo])
                    {
                        DayNum += setStep[PlNo];
                    }
                    else
                    {
                        targetArc = this.visibilityArc[0];
                        DayNum += setStep[0];
                    }
                    // FirstAproxDayNum clears RiseSet, riseSetStarted and eveningPhase and sets
                    // eveningPhase again, so for planet 4 the toggle below always sets RiseSet to
                    // true after this step.
                    if (PlNo == 4)
                    {
                        DayNum = this.FirstAproxDayNum(DayNum, PlNo);
                    }
                }
            }
            this.RiseSet[PlNo] = !this.RiseSet[PlNo];
            this.riseSetStarted[PlNo] = true;
            this.CalcCombustionAt(DayNum, PlNo, ref altitude);
            this.CalcCombustionAt(DayNum + 1, PlNo, ref nextAltitude);
            double previousDay = DayNum;
            // The slope is the drop in value over one day, so (altitude - target) / slope is a
            // Newton step. For example, values 9 and 10 with target 11 give slope -1 and move the
            // day forward by 2.
            double slope = altitude - nextAltitude;
            // Secant refinement: each pass re-evaluates at the new day and uses the change since
            // the previous day as the slope. It stops within 0.0001 degree of the target or after
            // 10 passes.
            for (int i = 0; Math.Abs(altitude - targetArc) > 0.0001 && i < 10; i++)
            {
                DayNum += (altitude - targetArc) / slope;
                this.CalcCombustionAt(DayNum, PlNo, ref nextAltitude);
                slope = (altitude - nextAltitude) / (DayNum - previousDay);
                altitude = nextAltitude;
                previousDay = DayNum;
            }
            return DayNum;
        }

        /// <summary>
        /// Works from ActiveSet: each longitude is PlanetDegree plus ActiveSet.Dayan, with a fixed
        /// obliquity. Each body 1 to 12 gets a combust flag from GetCombustFlag, and its signed
        /// value from CalcSunAltitudeAtSetting goes into plnZen. ActiveSet.Rlst and
        /// observerLatitude must be set first. Slot 0 is only cleared; the loop overwrites slot 1.
        /// </summary>
        internal void CalcCombustion()
        {
            GlobalFunction.ActiveSet.Combust[0] = 0;
            GlobalFunction.ActiveSet.Combust[1] = 0;
            double longitude = 0;
            double latitude = 0;
            double obliquity = 23.439281d;
            double declination = 0;
            double rightAscension = 0;
            double azimuth = 0;
            double altitude = 0;
            double distance = 0;
            double sunAzimuth = 0;
            double sunDeclination = 0;
            double sunRightAscension = 0;
            latitude = GlobalFunction.ActiveSet.PlanetLat[1];
            longitude = GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan;
            sunDeclination = this.CalcDeclination(obliquity, longitude, latitude);
            sunRightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            sunAzimuth = this.CalcAzimuth(Astronomy.observerLatitude, sunDeclination, sunRightAscension);
            for (byte i = 1; i < 13; i = (byte)(i + 1))
            {
                GlobalFunction.ActiveSet.Combust[i] = 0;
                latitude = GlobalFunction.ActiveSet.PlanetLat[i];
                longitude = GlobalFunction.ActiveSet.PlanetDegree[i] + GlobalFunction.ActiveSet.Dayan;
                declination = this.CalcDeclination(obliquity, longitude, latitude);
                rightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
                this.CalcZenithDistance(Astronomy.observerLatitude, declination, rightAscension);
                azimuth = this.CalcAzimuth(Astronomy.observerLatitude, declination, rightAscension);
                altitude = this.CalcSunAltitudeAtSetting(Astronomy.observerLatitude, declination, sunDeclination, rightAscension, sunRightAscension);
                distance = Math.Abs(altitude);
                GlobalFunction.ActiveSet.Combust[i] = this.GetCombustFlag(i, distance, GlobalFunction.ActiveSet.PlanetSpeed[i], azimuth, sunAzimuth);
                GlobalFunction.ActiveSet.plnZen[i] = altitude;
            }
        }

        /// <summary>
        /// Performs the same steps as CalcCombustion, but at any day and from the ephemeris's
        /// tropical positions rather than the chart's. It uses the speed in element 3 of the
        /// ephemeris array. The value from CalcSunAltitudeAtSetting goes back through sunAltitude,
        /// and NextRiseSet iterates on it.
        /// </summary>
        internal byte CalcCombustionAt(double julianDay, byte planetNo, ref double sunAltitude)
        {
            byte flag = 0;
            double longitude = 0;
            double latitude = 0;
            double obliquity = 23.439281d;
            double declination = 0;
            double rightAscension = 0;
            double azimuth = 0;
            double altitude = 0;
            double sunAzimuth = 0;
            double sunDeclination = 0;
            double sunRightAscension = 0;
            double distance = 0;
            double[] values = new double[4];
            longitude = this.CalcTropicalDegree(1, julianDay, ref values);
            latitude = values[1];
            sunDeclination = this.CalcDeclination(obliquity, longitude, latitude);
            sunRightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            sunAzimuth = this.CalcAzimuth(Astronomy.observerLatitude, sunDeclination, sunRightAscension);
            longitude = this.CalcTropicalDegree(planetNo, julianDay, ref values);
            latitude = values[1];
            declination = this.CalcDeclination(obliquity, longitude, latitude);
            rightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            this.CalcZenithDistance(Astronomy.observerLatitude, declination, rightAscension);
            azimuth = this.CalcAzimuth(Astronomy.observerLatitude, declination, rightAscension);
            altitude = this.CalcSunAltitudeAtSetting(Astronomy.observerLatitude, declination, sunDeclination, rightAscension, sunRightAscension);
            distance = Math.Abs(altitude);
            flag = this.GetCombustFlag(planetNo, distance, values[3], azimuth, sunAzimuth);
            sunAltitude = altitude;
            return flag;
        }

        /// <summary>
        /// Converts ecliptic longitude and latitude to declination with sin(dec) = sin(eps)
        /// sin(lon) cos(lat) + cos(eps) sin(lat). For example, longitude 90 and latitude 0 return
        /// the obliquity, 23.439281.
        /// </summary>
        internal double CalcDeclination(double obliquity, double longitude, double latitude)
        {
            return Math.Asin((Math.Sin(obliquity * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)) + (Math.Cos(obliquity * DegToRad) * Math.Sin(latitude * DegToRad))) * RadToDeg;
        }

        internal double CalcRightAscension(double obliquity, double longitude, double latitude)
        {
            // The arctangent alone gives only -90 to 90, so the two checks below restore the
            // quadrant. For example, longitude 120 and latitude 0 give atan(-1.589) = -57.8;
            // cos(120) < 0 adds 180, which gives 122.2.
            double tanValue = (Math.Atan((((Math.Cos(obliquity * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)) - (Math.Sin(obliquity * DegToRad) * Math.Sin(latitude * DegToRad))) / (Math.Cos(longitude * DegToRad) * Math.Cos(latitude * DegToRad)))) * RadToDeg);
            if (Math.Cos(longitude * DegToRad) < 0)
            {
                tanValue = 180 + tanValue;
            }
            if (tanValue < 0)
            {
                tanValue = 360 + tanValue;
            }
            return tanValue;
        }

        internal double CalcZenithDistance(double latitude, double declination, double rightAscension)
        {
            double result;
            // Hour angle in degrees: ActiveSet.Rlst is taken as hours (times 15), minus the right
            // ascension, reduced to [0, 360).
            double hourAngle = Modulo((GlobalFunction.ActiveSet.Rlst * 15) - rightAscension, 360);
            result = (Math.Acos(Math.Sin(latitude * DegToRad) * Math.Sin(declination * DegToRad) + Math.Cos(latitude * DegToRad) * Math.Cos(declination * DegToRad) * Math.Cos(hourAngle * DegToRad)) * RadToDeg);
            return result;
        }

        /// <summary>
        /// Uses tan A = sin H / (cos H sin lat - tan dec cos lat). A negative denominator adds 180
        /// and a negative result adds 360, so the azimuth lies in [0, 360); GetCombustFlag compares
        /// only differences of these values.
        /// </summary>
        internal double CalcAzimuth(double latitude, double declination, double rightAscension)
        {
            double hourAngle = Modulo((GlobalFunction.ActiveSet.Rlst * 15) - rightAscension, 360);
            double sinValue = Math.Sin(hourAngle * DegToRad);
            double denominator = (Math.Cos(hourAngle * DegToRad) * Math.Sin(latitude * DegToRad)) - (Math.Tan(declination * DegToRad) * Math.Cos(latitude * DegToRad));
            double tanValue = (Math.Atan(sinValue / denominator) * RadToDeg);
            if (denominator < 0)
            {
                tanValue = tanValue + 180;
            }
            if (tanValue < 0)
            {
                tanValue = tanValue + 360;
            }
            return tanValue;
        }

        internal double CalcSunAltitudeAtSetting(double latitude, double declination, double sunDeclination, double rightAscension, double sunRightAscension)
        {
            // The body's semi-diurnal arc, acos(-tan lat tan dec). When the product of the
            // tangents exceeds 1 in size, acos gives NaN, and every distance test in
            // GetCombustFlag is then false.
            double hourAngle = (Math.Acos(-Math.Tan(latitude * DegToRad) * Math.Tan(declination * DegToRad)) * RadToDeg);
            // The difference in right ascension is folded to at most 180 degrees and carries no
            // sign, so the body east or west of the Sun gives the same result.
            double raDifference = Math.Abs(rightAscension - sunRightAscension);
            if (raDifference > 180)
            {
                raDifference = 360 - raDifference;
            }
            hourAngle = hourAngle + raDifference;
            double zenith = (Math.Acos((Math.Sin(latitude * DegToRad) * Math.Sin(sunDeclination * DegToRad)) + (Math.Cos(latitude * DegToRad) * Math.Cos(sunDeclination * DegToRad) * Math.Cos(hourAngle * DegToRad))) * RadToDeg);
            // The Sun's zenith distance minus 90 degrees: positive when the Sun is below the
            // horizon at the hour angle where the body sets. For example, a zenith distance of 100
            // returns 10.
            return zenith - 90;
        }

        /// <summary>
        /// Returns 1 only when the body's azimuth lies within 60 degrees of the Sun's and the
        /// distance is under the body's limit: 14 for 3, 10 for 4 (11 when its speed is negative),
        /// 8.5 for 5, 6 for 6 and 12 for 7. Any other body always gets 0. For example, planet 5 at
        /// distance 7.2, with azimuths 250 and 280, has difference 330 and gets 1.
        /// </summary>
        internal byte GetCombustFlag(int planetNo, double distance, double speed, double azimuth, double sunAzimuth)
        {
            byte flag = 0;
            double azimuthDifference = Modulo(azimuth - sunAzimuth, 360);
            if (azimuthDifference < 60 || azimuthDifference > 300)
            {
                if (planetNo == 1)
                {
                    flag = 0;
                }
                else if (planetNo == 2)
                {
                    flag = 0;
                }
                else if (planetNo == 3)
                {
                    if (distance < 14)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 4)
                {
                    if (distance < 10)
                    {
                        flag = 1;
                    }
                    if (distance < 11 && speed < 0)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 5)
                {
                    if (distance < 8.5)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 6)
                {
                    if (distance < 6)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 7 && distance < 12)
                {
                    flag = 1;
                }
            }
            return flag;
        }

        /// <summary>Positive remainder of x by m, in [0, m).</summary>
        public static double Modulo(double x, double m)
        {
            // For example, Modulo(-30, 360) = -30 - 360 x (-1) = 330, where the % operator would
            // give -30.
            return x - m * Math.Floor(x / m);
        }

        /// <summary>Whole part of x.</summary>
        internal double IntegerPart(double x)
        {
            return Math.Floor(x);
        }

        /// <summary>Lord of sign 1 to 12.</summary>
        public static byte RLord(int sign)
        {
            // Makes a new Astronomy on every call, with all its constructor arrays, only to reach
            // the instance method Lord_of_Planet.
            return (byte)new Astronomy().Lord_of_Planet(sign);
        }

        /// <summary>Vimshottari lord of nakshatra n (1 Ketu, 2 Venus, 3 Sun, ...).</summary>
        public static byte nLord(int n)
        {
            // Numbers repeat every 9, so nakshatra 10 and 19 share the lord of 1. For example,
            // nLord(27) uses Modulo(26, 9) = 8 and returns 4. The table order matches
            // vimshottariYears.
            return new byte[] { 9, 6, 1, 2, 3, 8, 5, 7, 4 }[(int)Modulo(n - 1, 9)];
        }

        /// <summary>
        /// Period lengths in years in nLord's order; they sum to 120.
        /// </summary>
        private static readonly double[] vimshottariYears = { 7d, 20d, 6d, 10d, 7d, 18d, 16d, 19d, 17d };

        /// <summary>Lord (0 Ketu ... 8 Mercury) of the period that a point, in years of the 120-year cycle from the start of lord first's period, falls in; part keeps the rest.</summary>
        private static int VimshottariPart(ref double part, int first)
        {
            // Takes at most 8 steps, so a part of 120 or more leaves the excess with the last
            // lord. For example, first 2 and part 30: 30 - 6 = 24, 24 - 10 = 14, 14 - 7 = 7, and 7
            // < 18 stops at lord 5 with 7 left.
            int lord = first;
            for (int k = 0; k < 8 && part >= vimshottariYears[lord]; k++)
            {
                part -= vimshottariYears[lord];
                lord = (lord + 1) % 9;
            }
            return lord;
        }

        /// <summary>Sign lord, nakshatra lord, sub lord and sub-sub lord of a degree; sub and sub-sub split the nakshatra in the Vimshottari years.</summary>
        internal void CalcDegreeLords(double degree, out byte rasiLord, out byte nakshatraLord, out byte subLord, out byte subSubLord)
        {
            degree = Modulo(degree, 360);
            rasiLord = RLord((int)Math.Floor(degree / 30) + 1);
            // Each nakshatra spans 40/3 degrees (13 degrees 20 minutes), and nakshatra lords
            // repeat every 9 spans.
            int lord = (int)Modulo(Math.Floor(degree * 3 / 40), 9);
            nakshatraLord = nLord(lord + 1);
            // Position inside the nakshatra times 9 maps its 40/3 degrees onto the 120-year cycle.
            // For example, 50 degrees lies 10 degrees into nakshatra index 3, which gives 90
            // years.
            double part = Modulo(degree, 40d / 3) * 9;
            int sub = VimshottariPart(ref part, lord);
            subLord = nLord(sub + 1);
            // Rescales what is left of the sub period to a full 120 years. Continuing 50 degrees:
            // 90 years from lord 3 ends in index 0 with 3 left, which scales to 3 x 120 / 7 =
            // 51.43 and ends in index 5. The result is sub lord 9 and sub-sub lord 8, with sign 2
            // and nakshatra lord 2.
            part = part * 120 / vimshottariYears[sub];
            subSubLord = nLord(VimshottariPart(ref part, sub) + 1);
        }

        /// <summary>Days since 2000-01-01 of a date, Julian calendar before 1582-10-15.</summary>
        internal double DayNumber(DtType date)
        {
            // monthCorr is 1 for January and February and 0 otherwise, so those months count as
            // months 13 and 14 of the year before. For example, 2000-01-01 gives 2451558 here, the
            // Gregorian step removes 13, and the result is 2451545 - 2451545 = 0.
            double monthCorr = Math.Floor((14 - date.Month) / 12.0);
            double days = date.Day + Math.Floor(367.0 * (date.Month + monthCorr * 12.0 - 2.0) / 12.0) + Math.Floor(1461.0 * (date.Year + 4800 - monthCorr) / 4.0) - 32113.0;
            // Dates past this count get the Gregorian correction; earlier dates stay on the Julian
            // calendar.
            if (days > 2299170.0)
            {
                days -= Math.Floor(3.0 * Math.Floor((date.Year + 100 - monthCorr) / 100.0) / 4.0) - 2.0;
            }
            return days - 2451545.0;
        }

        /// <summary>Day number of a local date and clock time at the place of ActiveSet; keeps the local mean time in hours in currentValue.</summary>
        public double Days(DtType MyDate, TmType MyTime)
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (set.dLongitude == 0 && set.dZone == 0)
            {
                // A place whose decimal longitude and zone are both 0 has them parsed again from
                // the strings on every call.
                set.dZone = set.Zone.StrDeg();
                set.dLongitude = set.Longitude.StrDeg();
                set.dLatitude = set.Latitude.StrDeg();
            }
            double clock = MyTime.Hour + MyTime.Minute / 60.0 + MyTime.Second / 3600.0;
            // A clock time of 24:00:00 is moved just under 24 hours, so the date does not roll
            // over.
            if (clock == 24.0)
            {
                clock = 23.999997222222223;
            }
            // Converts clock time to local mean time using (longitude - zone) / 15 hours plus
            // TCor. For example, 12:00 at longitude 75 with zone 82.5 gives 11.5.
            currentValue = clock + (set.dLongitude - set.dZone) / 15 + set.TCor;
            // Continuing that example on 2000-01-01: 11.5 / 24 - 75 / 360 = 0.27083 day, that is
            // 06:30 UT.
            return DayNumber(MyDate) + currentValue / 24.0 - set.dLongitude / 360.0;
        }

        /// <summary>Days from UT to the local clock time of ActiveSet's place.</summary>
        private static double LocalOffset => GlobalFunction.ActiveSet.dZone / 360 - GlobalFunction.ActiveSet.TCor / 24;

        /// <summary>Local clock time, in hours, of a day number.</summary>
        public double TimeNum(double dayNum)
        {
            // For example, day number 0.27083 with that offset gives 24 x 0.5 = 12 hours.
            return 24 * Modulo(dayNum + LocalOffset, 1);
        }

        /// <summary>Day number of the local midnight that begins the civil date of a day number; a local midnight
        /// that rounding leaves a hair short of the whole day counts as that day.</summary>
        private double LocalMidnight(double dayNum)
        {
            // Takes the floor in local time and converts back. The 1e-9 day nudge (under a
            // millisecond) keeps a midnight computed as x.9999999999 on its own date.
            return Math.Floor(dayNum + LocalOffset + 1e-9) - LocalOffset;
        }

        /// <summary>Day number of the first rising (or setting) of the Sun or the Moon after a day number at a place; 0 when there is none.</summary>
        private double RiseSetAfter(double dayNum, byte body, bool rise, double longitude, double latitude)
        {
            double jd = GlobalFunction.Ephemeris.RiseSet(dayNum + GlobalFunction.DayNumberOffset, body, rise, longitude, latitude);
            // A 0 from the ephemeris means no event and passes through unchanged; any other result
            // is shifted back to this class's day numbers.
            return jd == 0 ? 0 : jd - GlobalFunction.DayNumberOffset;
        }

        /// <summary>Day number of sunrise (upper limb, with refraction) on the local date of a day number.</summary>
        public double SunRise(double dayNum)
        {
            double midnight = LocalMidnight(dayNum);
            double rise = RiseSetAfter(midnight, 1, true, GlobalFunction.ActiveSet.dLongitude, GlobalFunction.ActiveSet.dLatitude);
            // When the date has no sunrise, local midnight is returned.
            return rise == 0 ? midnight : rise;
        }

        /// <summary>Day number of sunset on the local date of a day number.</summary>
        public double SunSet(double dayNum)
        {
            double midnight = LocalMidnight(dayNum);
            double set = RiseSetAfter(midnight, 1, false, GlobalFunction.ActiveSet.dLongitude, GlobalFunction.ActiveSet.dLatitude);
            // When the date has no sunset, local noon is returned.
            return set == 0 ? midnight + 0.5 : set;
        }

        /// <summary>Day number whose sunrise, sunset and weekday a birth's day and night parts count from: the birth's own, or the day before when it falls before sunrise.</summary>
        internal double DayFromSunrise()
        {
            SetClass set = GlobalFunction.ActiveSet;
            // Compares the time of birth, as decimal hours, with the local clock time of that
            // date's sunrise.
            return set.TOB.StrToDec() < TimeNum(SunRise(set.DayNum)) ? set.DayNum - 1 : set.DayNum;
        }

        /// <summary>Clock time of the first moonrise (or moonset) from the local midnight of a date; past 24 hours when it falls on the next date.</summary>
        private TmType MoonRiseSet(DtType date, bool rise, double longitude, double latitude)
        {
            TmType time = new TmType();
            // The search starts at local midnight of the date. When there is no event, the time
            // stays 00:00:00.
            double midnight = DayNumber(date) - LocalOffset;
            double eventDay = RiseSetAfter(midnight, 2, rise, longitude, latitude);
            if (eventDay != 0)
            {
                // The time is counted from that midnight, so an event on the next date yields Hour
                // 24 or more; for example, 25.5 hours gives 25:30:00.
                double seconds = Math.Round((eventDay - midnight) * 86400);
                time.Hour = (int)(seconds / 3600);
                time.Minute = (int)(seconds % 3600 / 60);
                time.Second = (int)(seconds % 60);
            }
            return time;
        }

        public TmType MoonRise(DtType date)
        {
            return MoonRiseSet(date, true, GlobalFunction.ActiveSet.dLongitude, GlobalFunction.ActiveSet.dLatitude);
        }

        public TmType MoonSet(DtType date)
        {
            return MoonRiseSet(date, false, GlobalFunction.ActiveSet.dLongitude, GlobalFunction.ActiveSet.dLatitude);
        }

        /// <summary>Moonrise and moonset on a date at a place, as clock times, or "----" when the date has none.</summary>
        public void CalcMoonRiseSet(LatLongType lat, LatLongType lon, DtType date, ref string moonRise, ref string moonSet)
        {
            TmType rise = MoonRiseSet(date, true, lon.StrDeg(), lat.StrDeg());
            TmType set = MoonRiseSet(date, false, lon.StrDeg(), lat.StrDeg());
            // Shows "----" for times of 24 hours or more and for 00:00:00, which is also what
            // MoonRiseSet returns when there is no event.
            moonRise = rise.Hour < 24 && rise.Hour + rise.Minute + rise.Second > 0 ? rise.TimeToStr() : "----";
            moonSet = set.Hour < 24 && set.Hour + set.Minute + set.Second > 0 ? set.TimeToStr() : "----";
        }

        /// <summary>Ghatis (1/60 day) from the sunrise before a local date and time.</summary>
        public double TimeToGhati(DtType date, TmType time)
        {
            // Days sets currentValue as a side effect. A moment before that date's sunrise is
            // counted from the previous date's sunrise.
            double day = Days(date, time);
            double rise = SunRise(day);
            if (day < rise)
            {
                rise = SunRise(day - 1);
            }
            // Sixty ghatis per day; for example, 0.25 day after sunrise gives 15.
            return (day - rise) * 60;
        }

        /// <summary>Equation of time in hours (apparent less mean solar time).</summary>
        public double EquTime(double dayNum)
        {
            // The ephemeris value is in days; times 24 gives hours.
            return GlobalFunction.Ephemeris.EquationOfTime(dayNum + GlobalFunction.DayNumberOffset) * 24;
        }

        public void GregorianCalendar(int year)
        {
            // Only February changes; callers must call this for each new year before reading
            // daysInMonth.
            daysInMonth[2] = GlobalFunction.LeapYear(year) ? 29 : 28;
        }

        public DtType AddDaystoDate(DtType date, int days)
        {
            // DateTime uses the Gregorian calendar for all years, unlike DayNumber, and throws for
            // an invalid date or a result outside years 1 to 9999.
            DateTime next = new DateTime(date.Year, date.Month, date.Day).AddDays(days);
            return new DtType { Day = next.Day, Month = next.Month, Year = next.Year };
        }

        /// <summary>Whole-day count (as DayNumber) of a day, month and year.</summary>
        public double LDays(int day, int month, int year)
        {
            return DayNumber(new DtType { Day = day, Month = month, Year = year });
        }

        /// <summary>Row of an ayanamsa code in the ayanamsa table; 0 (Lahiri) for a code it does not hold.</summary>
        public ushort GetAyanamsaIndex(char code)
        {
            if (GlobalFunction.AyanamsaCodes == null)
            {
                DBModule.GetDBAyanamsaValue();
            }
            // The position of the code in the AyanamsaCodes string is the ayanamsa's row in the
            // tables that CalcCustomAyanamsa reads.
            int index = (GlobalFunction.AyanamsaCodes ?? string.Empty).IndexOf(code);
            return (ushort)(index < 0 ? 0 : index);
        }

        public static char GetAyanamsaChar(int index)
        {
            string codes = GlobalFunction.AyanamsaCodes ?? string.Empty;
            // Indices past the end of the code string give 'L'.
            return index < codes.Length ? codes[index] : 'L';
        }

        /// <summary>Sidereal Ascendant, shifted to the chosen custom ayanamsa.</summary>
        internal double SunDegreeOffset(double day)
        {
            // CalcHouseCusps also refreshes ActiveSet.Cusp and reruns House_KP.CuspCal as side
            // effects.
            double degree = CalcHouseCusps(day);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                // The same custom ayanamsa swap as in CalcDegree, after which the Modulo keeps the
                // result in [0, 360).
                degree += CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
            }
            return Modulo(degree, 360);
        }

        /// <summary>
        /// Tropical longitudes of the Ascendant (0) and bodies 1 to 12 seen from the Earth's centre (geoFlag 0), the
        /// place (1) or the Sun (2); Rahu from the true or mean node as OptRahu says, Ketu opposite; -1 where a body
        /// has no place (the nodes seen from the Sun).
        /// </summary>
        public double[] CalcPlnDegreeSayan(double day, int geoFlag)
        {
            double[] degrees = new double[13];
            double[] cusps = new double[13];
            double[] points = new double[10];
            double julianDay = day + GlobalFunction.DayNumberOffset;
            // Mode 0 house call; only the Ascendant in points[0] is used.
            GlobalFunction.Ephemeris.swe_houses_ex(ref GlobalFunction.EphemerisSettings, julianDay, "P", ref cusps, ref points, 0);
            degrees[0] = points[0];
            for (int body = 1; body <= 12; body++)
            {
                // Bodies 8 and 9 both ask for the node picked by OptRahu (8 when true, 9 when
                // false), and slot 9 is then replaced.
                degrees[body] = GlobalFunction.Ephemeris.swissephCentre(julianDay, body == 8 || body == 9 ? (GlobalFunction.OptRahu ? 8 : 9) : body, geoFlag, ref GlobalFunction.EphemerisSettings)[0];
            }
            // For example, Rahu at 100 puts Ketu at 280.
            degrees[9] = Modulo(degrees[8] + 180, 360);
            if (geoFlag == 2)
            {
                degrees[8] = degrees[9] = -1;
            }
            return degrees;
        }

        /// <summary>Tropical longitudes as CalcPlnDegreeSayan, with the sign, nakshatra (both 1-based) and nakshatra lord of each, and the chart's retrograde and combust flags.</summary>
        internal double[] CalcPlnDetailsSayan(double day, int geoFlag, ref byte[] rasi, ref byte[] nakshatra, ref byte[] nakshatraLord, ref byte[] retro, ref byte[] combust)
        {
            double[] degrees = CalcPlnDegreeSayan(day, geoFlag);
            for (int body = 0; body <= 12; body++)
            {
                // Skipped bodies (the nodes when geoFlag is 2) keep whatever the caller's arrays
                // held. Every array must have at least 13 slots.
                if (degrees[body] < 0)
                {
                    continue;
                }
                // For example, 100 degrees gives sign 4, nakshatra floor(7.5) + 1 = 8 and lord
                // nLord(8) = 7.
                rasi[body] = (byte)(Math.Floor(degrees[body] / 30) + 1);
                nakshatra[body] = (byte)(Math.Floor(degrees[body] * 3 / 40) + 1);
                nakshatraLord[body] = nLord(nakshatra[body]);
                // Retrograde and combust come from ActiveSet as already computed, not from the day
                // passed in.
                retro[body] = GlobalFunction.ActiveSet.Retro[body];
                combust[body] = GlobalFunction.ActiveSet.Combust[body];
            }
            return degrees;
        }

        /// <summary>Longitudes of the Ascendant and bodies 1 to 12 at a day number, less the given ayanamsa, into planetValues.</summary>
        internal void CalcPlanetValues(TmType time, double day, double ayanamsa)
        {
            double[] degrees = CalcPlnDegreeSayan(day, 0);
            for (int body = 0; body <= 12; body++)
            {
                // For example, a longitude of 10 with ayanamsa 24 gives Modulo(-14, 360) = 346.
                planetValues[body] = Modulo(degrees[body] - ayanamsa, 360);
            }
        }

        /// <summary>Sign, nakshatra, sub and sub-sub lords of every body of ActiveSet from its degree.</summary>
        internal void CalcActiveSetLords()
        {
            SetClass set = GlobalFunction.ActiveSet;
            for (int body = 0; body <= 12; body++)
            {
                // ActiveSet.PlanetDegree must already hold all 13 degrees.
                CalcDegreeLords(set.PlanetDegree[body], out set.RasiLord[body], out set.NakshatraLord[body], out set.SubLord[body], out set.SubSubLord[body]);
            }
        }

        /// <summary>Local clock time, in hours, at which the Ascendant at the place of ActiveSet leaves sign rasi (reaches rasi x 30 degrees) after the local midnight of a date.</summary>
        internal double AscendantSignEndTime(DtType date, ushort rasi)
        {
            InitEphemerisSettings();
            double[] cusps = new double[13];
            double[] points = new double[10];
            double target = Modulo(rasi * 30.0, 360);
            // Signed distance of the Ascendant past the target, in [-180, 180). It is shifted by
            // the custom ayanamsa as in CalcDegree. The lambda reuses the cusps and points arrays
            // on every call.
            Func<double, double> distance = day =>
            {
                GlobalFunction.Ephemeris.swe_houses_ex(ref GlobalFunction.EphemerisSettings, day + GlobalFunction.DayNumberOffset, "P", ref cusps, ref points, 3);
                double degree = points[0];
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    degree += CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
                }
                return Modulo(degree - target + 180, 360) - 180;
            };
            // The search starts at local midnight of the date.
            double start = DayNumber(date) - LocalOffset;
            double step = 1.0 / 96;
            double end = start;
            // Scans forward in steps of 1/96 day (15 minutes) for a change from negative to
            // non-negative. The wrap at target + 180 jumps from positive to negative, so this test
            // does not match it. For example, with target 30, Ascendant values of 29.5 then 33
            // give -0.5 then 3. If nothing matches within the day, the scan stops at the next
            // midnight.
            while (end < start + 1 && !(distance(end) < 0 && distance(end + step) >= 0))
            {
                end += step;
            }
            start = end;
            end += step;
            // Thirty halvings narrow the 15-minute bracket to under a millisecond, and the upper
            // end, just past the crossing, is returned as a clock time.
            for (int i = 0; i < 30; i++)
            {
                double middle = (start + end) / 2;
                if (distance(middle) < 0)
                {
                    start = middle;
                }
                else
                {
                    end = middle;
                }
            }
            return TimeNum(end);
        }
    }
}
