/*
 * Computes body longitudes, retrograde flags, an ayanamsa angle, a sunrise offset and an ascendant
 * from a day count. GetAhargan turns a day number into the ahargan that every other method takes.
 * The position methods also take a correction derived from the active set's longitude. They reduce
 * mean motions to degrees and add epicycle-style equations. CalPlanetDegree and CalRetro dispatch
 * on a body number to the same per-body methods, and CalcAscendant chains sun longitudes, ayanamsa
 * and sunrise into CalcAscendantDegree, which spends the elapsed time on sign rising times.
 */
using System;

namespace DallaRa
{
    /// <summary>
    /// Apart from the Astronomy helper the class keeps no state. Every public method reads latitude
    /// and longitude from GlobalFunction.ActiveSet at call time, so results follow any change to
    /// the active set between calls.
    /// </summary>
    public class SunCalculation
    {
        /// <summary>
        /// Instance helper used for IntegerPart and SunRise; it is created once in the constructor
        /// and never replaced.
        /// </summary>
        private Astronomy astronomy;

        public SunCalculation()
        {
            astronomy = new Astronomy();
        }

        /// <summary>
        /// Turns a day number into an ahargan by adding a fixed reference count and a fixed
        /// fractional-day offset. Example: DayNum 100 gives 1863079 + 100 + 0.2291666… =
        /// 1863179.2291666…. Fractional and negative day numbers pass straight through and nothing
        /// is rounded.
        /// </summary>
        public double GetAhargan(double DayNum)
        {
            double Ahargan = 0;
            double RefAhargan = 1863079;
            Ahargan = RefAhargan + DayNum + 0.22916666666666666;

            return Ahargan;
        }

        /// <summary>
        /// Returns the longitude in degrees of body PNo at the given ahargan, following the methods
        /// called: 1 sun (true longitude), 2 moon, 3 Mars, 4 Mercury, 5 Jupiter, 6 Venus, 7 Saturn,
        /// 8 opposite node, 9 node. Any other PNo leaves the initial 0. An exception thrown inside
        /// is caught and the value held at that point is returned. The retro flag computed on the
        /// way is dropped; CalRetro repeats the same dispatch to return it.
        /// </summary>
        public double CalPlanetDegree(double Ahargan, byte PNo)
        {
            double dLongitude;
            double dSunMeanDegree;
            double dPlanetDegree = 0;

            try
            {
                // Correction passed to each Calc method: the active set's longitude less a fixed
                // reference value. Each method divides it by 360 and multiplies by its own
                // body-specific factor before shifting its mean positions.
                dLongitude = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
                // The sun's mean longitude is the reference that the Mars, Mercury, Jupiter, Venus
                // and Saturn methods measure their sighra anomaly and commutation against. It is
                // therefore derived first, with the same correction.
                dSunMeanDegree = CalcSunMeanLongitude(Ahargan, dLongitude);
                byte bRetro = 0;
                double dAnomaly = 0;

                if (PNo == 1)
                {
                    CalcSunTrueLongitude(Ahargan, dLongitude, ref dPlanetDegree, ref dAnomaly);
                }
                else if (PNo == 2)
                {
                    CalcMoonLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
                else if (PNo == 3)
                {
                    CalcMarsLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 4)
                {
                    CalcMercuryLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 5)
                {
                    CalcJupiterLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 6)
                {
                    CalcVenusLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 7)
                {
                    CalcSaturnLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 8)
                {
                    CalcOppositeNodeLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
                else if (PNo == 9)
                {
                    CalcNodeLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
            }
            catch (Exception)
            {
            }

            return dPlanetDegree;
        }

        /// <summary>
        /// Returns 1 when body PNo falls inside its retrograde window and 0 otherwise, using the
        /// same dispatch as CalPlanetDegree. Only the Mars, Mercury, Jupiter, Venus and Saturn
        /// methods (PNo 3–7) assign the flag. PNo 1, 2, 8 and 9, any other value, and an exception
        /// caught before a flag is set all return 0.
        /// </summary>
        public byte CalRetro(double Ahargan, byte PNo)
        {
            double dLongitude;
            double dSunMeanDegree;
            byte bRetro = 0;

            try
            {
                dLongitude = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
                dSunMeanDegree = CalcSunMeanLongitude(Ahargan, dLongitude);
                double dPlanetDegree = 0;
                double dAnomaly = 0;

                if (PNo == 1)
                {
                    CalcSunTrueLongitude(Ahargan, dLongitude, ref dPlanetDegree, ref dAnomaly);
                }
                else if (PNo == 2)
                {
                    CalcMoonLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
                else if (PNo == 3)
                {
                    CalcMarsLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 4)
                {
                    CalcMercuryLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 5)
                {
                    CalcJupiterLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 6)
                {
                    CalcVenusLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 7)
                {
                    CalcSaturnLongitude(Ahargan, dLongitude, dSunMeanDegree, ref dPlanetDegree, ref bRetro);
                }
                else if (PNo == 8)
                {
                    CalcOppositeNodeLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
                else if (PNo == 9)
                {
                    CalcNodeLongitude(Ahargan, dLongitude, ref dPlanetDegree);
                }
            }
            catch (Exception)
            {
            }

            return bRetro;
        }

        /// <summary>
        /// Produces a signed angle in degrees within −27 to 27 that rises and falls with the
        /// ahargan. The ahargan is divided by a fixed cycle count, and the part left after
        /// IntegerPart is scaled by 108. That value is then folded like a triangle wave.
        /// </summary>
        internal double CalcAyanamsa(double ahargan)
        {
            double ayanamsa = 0;

            ayanamsa = ahargan / 365.258756481482 / 7200;
            // Worked values of the scaled number: 10.8 becomes −10.8, 40 becomes 40 − 54 = −14, 54
            // becomes 0, and 97.2 becomes 108 − 97.2 = 10.8. Exactly 0 falls through to the else
            // branch and stays 0.
            ayanamsa = (ayanamsa - astronomy.IntegerPart(ayanamsa)) * 108;
            if (ayanamsa > 0 & ayanamsa <= 27)
            {
                ayanamsa = -ayanamsa;
            }
            else if (ayanamsa > 27 & ayanamsa <= 81)
            {
                ayanamsa -= 54;
            }
            else
            {
                // The negative-range checks matter only if the scaled number comes out negative,
                // which depends on how IntegerPart treats a negative quotient. Each negative range
                // maps to the mirror image of the matching positive case: −10.8 → 10.8, −40 → 14,
                // −97.2 → −10.8. A value turned positive by the first test matches none of the
                // later ones.
                if (ayanamsa > 81 & ayanamsa <= 108)
                {
                    ayanamsa = 108 - ayanamsa;
                }
                if (ayanamsa < 0 & ayanamsa >= -27)
                {
                    ayanamsa = System.Math.Abs(ayanamsa);
                }
                if (ayanamsa < -27 & ayanamsa >= -81)
                {
                    ayanamsa = 54 + ayanamsa;
                }
                if (ayanamsa < -81 & ayanamsa >= -108)
                {
                    ayanamsa = -(108 + ayanamsa);
                }
            }
            return ayanamsa;
        }

        /// <summary>
        /// Sunrise offset for the active set's latitude, using the same longitude correction as the
        /// position methods. The value returned is CalcSunRise's offset, not a clock time.
        /// </summary>
        public double SunRise(double Ahargan)
        {
            double dd = 0;
            double dg = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
            dd = CalcSunRise(Ahargan, GlobalFunction.ActiveSet.dLatitude, dg);
            return dd;
        }

        /// <summary>
        /// Ascendant in degrees for a day number. It converts the day number to an ahargan and
        /// finds the sun's longitude both at that moment and at the sunrise ahargan. It then passes
        /// the time since sunrise to CalcAscendantDegree, which measures from the sunrise longitude
        /// and adds the sun's motion up to the current moment.
        /// </summary>
        public double CalcAscendant(double DayNum)
        {
            double Ahargan;
            double AyanaDegree;
            double PlanetDegree1;
            double PlanetDegree2;
            double PlanetAyanaDegree1;
            double PlanetAyanaDegree2;
            double SunSecToRise;
            double PlanetSecFromSunrise;
            double Ascendant;
            Ahargan = GetAhargan(DayNum);

            AyanaDegree = CalcAyanamsa(Ahargan);
            // astronomy.SunRise is given the raw DayNum, not the ahargan, and its result is
            // subtracted from DayNum below, so both values are on the day-number scale.
            SunSecToRise = astronomy.SunRise(DayNum);
            PlanetDegree1 = Ahargan;
            // Ahargan at sunrise: the current ahargan moved back by the time elapsed since
            // sunrise. Both PlanetDegree variables hold ahargan values, not degrees, until
            // CalPlanetDegree turns them into sun longitudes.
            PlanetDegree2 = Ahargan - (DayNum - SunSecToRise);
            PlanetAyanaDegree1 = CalPlanetDegree(PlanetDegree1, 1);
            PlanetAyanaDegree2 = CalPlanetDegree(PlanetDegree2, 1);
            // Elapsed time since sunrise times 60. CalcAscendantDegree multiplies by another 24,
            // so one day-number unit becomes 1440 rising-time units there.
            PlanetSecFromSunrise = (DayNum - SunSecToRise) * 60;
            // Argument order matters: sun longitude now, then at sunrise. These fill
            // CalcAscendantDegree's sunLongitude and sunriseLongitude parameters in that order.
            Ascendant = CalcAscendantDegree(PlanetSecFromSunrise, GlobalFunction.ActiveSet.dLatitude, PlanetAyanaDegree1, PlanetAyanaDegree2, AyanaDegree);

            return Ascendant;
        }

        /// <summary>
        /// Returns a time correction in minutes from the sun's longitude (mean plus ayanamsa,
        /// wrapped once) and its anomaly. It uses a fixed obliquity of 24 degrees and a fixed
        /// eccentricity.
        /// </summary>
        internal double CalcEquationOfTime(double ahargan, double sunMeanLongitude, double ayanamsa, double anomaly)
        {
            double minutes = 0;
            double rad = 57.2957795130823;
            double obliquity = 24;
            double eccentricity = 0.018984000805087;
            double longitude = sunMeanLongitude + ayanamsa;
            if (longitude >= 360)
            {
                longitude -= 360;
            }
            // tan² of half the obliquity in radians; for 24 degrees this is tan²(12°) ≈ 0.0452,
            // the coefficient of the double- and quadruple-longitude terms.
            double obliquityFactor = System.Math.Pow(System.Math.Tan(obliquity / rad / 2), 2);
            double cosDoubleLongitude = System.Math.Cos(2 * (longitude / rad));
            double sinDoubleLongitude = System.Math.Sin(2 * (longitude / rad));
            double sinQuadLongitude = System.Math.Sin(4 * (longitude / rad));
            double sinAnomaly = System.Math.Sin(anomaly / rad);
            double sinDoubleAnomaly = System.Math.Sin(2 * (anomaly / rad));
            // Series in radians: sin 2L and sin 4L terms from the obliquity factor, sin M and sin
            // 2M terms from the eccentricity, and a mixed sin M·cos 2L term. With L = 45 and M = 0
            // every term but the first vanishes, leaving about 0.0452.
            double equation = obliquityFactor * sinDoubleLongitude - 0.5 * obliquityFactor * obliquityFactor * sinQuadLongitude - 2 * eccentricity * sinAnomaly - 1.25 * eccentricity * eccentricity * sinDoubleAnomaly + 4 * obliquityFactor * eccentricity * sinAnomaly * cosDoubleLongitude;
            // Radians to degrees, then 4 minutes per degree of rotation. The L = 45, M = 0 example
            // gives about 0.0452 × 57.30 × 4 ≈ 10.4 minutes.
            minutes = equation * rad * 4;
            return minutes;

        }

        /// <summary>
        /// Sun's true longitude: the mean longitude from CalcSunMeanLongitude plus an equation
        /// driven by the angle between a slowly moving apogee and that mean. The anomaly output
        /// receives that angle in 0–360 before it is folded, so callers get both values from one
        /// pass. The incoming values of both ref parameters are ignored.
        /// </summary>
        internal void CalcSunTrueLongitude(double ahargan, double longitudeCorrection, ref double sunLongitude, ref double anomaly)
        {
            double meanLongitude = CalcSunMeanLongitude(ahargan, longitudeCorrection);
            double apogee;
            double angle;
            int sign = 0;
            // Apogee: the offset year count over a long cycle, times 387 revolutions. The part
            // past IntegerPart is scaled to degrees, and the while loops bring it into [0, 360)
            // whatever IntegerPart returned.
            apogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 387;
            apogee = (apogee - astronomy.IntegerPart(apogee)) * 360;
            while (apogee >= 360)
            {
                apogee -= 360;
            }
            while (apogee < 0)
            {
                apogee += 360;
            }
            // One addition of 360 suffices because apogee and mean longitude are both already in
            // [0, 360), so their difference is above −360.
            do
            {
                angle = apogee - meanLongitude;
                if (angle < 0)
                {
                    angle += 360;
                }
            } while (angle < 0);
            anomaly = angle;
            // Folds the angle into 0–90 and records the sign of the correction: 120 → 60 with +1,
            // 200 → 20 with −1, 300 → 60 with −1. The first half-turn gives a positive sign and
            // the second a negative one.
            if (angle <= 90)
            {
                sign = 1;
            }
            if (angle > 90 & angle <= 180)
            {
                angle = 180 - angle;
                sign = 1;
            }
            if (angle > 180 & angle <= 270)
            {
                angle -= 180;
                sign = -1;
            }
            if (angle > 270 & angle <= 360)
            {
                angle = 360 - angle;
                sign = -1;
            }
            double sine;
            // The 6383.396… multiply and divide cancel, so factor = 1 / (1 − 0.886·cos angle),
            // where 0.886 = 1 − 9/(8π²). At angle 90 the factor is 1; at angle 0 it is about 8.77.
            double factor = 6383.39600310841 / (1 - (1 - 1 / (8 * System.Math.Pow(3.14159265358979, 2) / 9)) * System.Math.Cos(angle / 57.2957795130823)) / 6383.39600310841;
            // Size of the correction, growing with the folded angle. At angle 90: 4904.054 + 2.049
            // + (13.963 − 0.299) × 1 ≈ 4919.77.
            double arcSeconds = 4904.05431317952 + angle * 2.04862282821986 / 90 + (13.9626340159546 - 0.00332582160003707 * angle) * factor;
            // Dividing by 129600 gives the sine of the equation. Continuing the angle-90 example,
            // 4919.77 / 129600 ≈ 0.03796. At angle 0 the sine is 0, so the equation vanishes.
            sine = arcSeconds * System.Math.Sin(angle / 57.2957795130823) / 129600;
            // atan(x / √(1 − x²)) is arcsin x, so the example gives about 2.18 degrees, signed by
            // the quadrant. Across 0–90, x stays below about 0.04, so the square root always has a
            // positive argument.
            double equation = System.Math.Atan(sine / System.Math.Sqrt(-sine * sine + 1)) * 57.2957795130823 * sign;
            // Applies the signed equation to the mean longitude and wraps once. The mean is in [0,
            // 360) and the equation is a few degrees, so one wrap is enough.
            sunLongitude = meanLongitude + equation;
            if (sunLongitude < 0)
            {
                sunLongitude = sunLongitude + 360;
            }
            if (sunLongitude >= 360)
            {
                sunLongitude = sunLongitude - 360;
            }


        }

        /// <summary>
        /// Mean longitude in degrees. The ahargan is divided by the period the code uses for one
        /// revolution, and the part past IntegerPart is times 360. The result is then shifted by
        /// the longitude correction divided by 360, so a correction of 36 moves it by 0.1 degree.
        /// </summary>
        internal double CalcSunMeanLongitude(double ahargan, double longitudeCorrection)
        {
            double meanLongitude;
            meanLongitude = ahargan / 365.2587564814815 - astronomy.IntegerPart(ahargan / 365.2587564814815);
            meanLongitude = meanLongitude * 360;
            while (meanLongitude < 0)
            {
                meanLongitude = meanLongitude + 360;
            }
            // The single wraps below are enough only while correction/360 is smaller than a full
            // turn.
            meanLongitude -= longitudeCorrection / 360;
            if (meanLongitude < 0)
            {
                meanLongitude = meanLongitude + 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude = meanLongitude - 360;
            }
            return meanLongitude;

        }

        /// <summary>
        /// Moon's longitude: a mean longitude and an apogee, each shifted by the longitude
        /// correction with its own factor, then one epicycle-style equation on the angle between
        /// them. Only moonLongitude is written, wrapped once into [0, 360).
        /// </summary>
        internal void CalcMoonLongitude(double ahargan, double longitudeCorrection, ref double moonLongitude)
        {
            double drift;
            double apogee;
            double meanLongitude;
            // Apogee revolutions over the long cycle count, reduced to degrees through IntegerPart
            // like the sun's apogee.
            apogee = 488203000.0 * ((1955880000.0 + ahargan / 365.258756481482) / 4320000000.0);
            apogee = (apogee - astronomy.IntegerPart(apogee)) * 360;
            // Mean longitude from the ahargan over the period the code uses for this body, reduced
            // to degrees through IntegerPart.
            meanLongitude = ahargan / 27.321674162683866;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            // Small negative drift proportional to the offset year count; it is added to the
            // apogee below, together with the scaled longitude correction.
            drift = -(780.380064202824 * (1955880000.0 + ahargan / 365.2587564814815)) / 1E+12;
            meanLongitude -= longitudeCorrection / 360 * 13.368827777777778;
            apogee = apogee - longitudeCorrection / 360 * 0.1130099537037037 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (apogee < 0)
            {
                apogee += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            if (apogee >= 360)
            {
                apogee -= 360;
            }
            double angle;
            double sign = 0;
            // Same quadrant folding as the sun. Example: apogee 10 and mean 300 give −290 + 360 =
            // 70, which stays 70 with sign +1.
            angle = apogee - meanLongitude;
            if (angle < 0)
            {
                angle += 360;
            }
            if (angle <= 90)
            {
                sign = 1;
            }
            if (angle > 90 & angle <= 180)
            {
                angle = 180 - angle;
                sign = 1;
            }
            if (angle > 180 & angle <= 270)
            {
                angle -= 180;
                sign = -1;
            }
            if (angle > 270)
            {
                angle = 360 - angle;
                sign = -1;
            }
            double equation;
            double rad = 57.2957795130823;
            // An angle of exactly 0 is replaced by a tiny positive value before the formula; the
            // equation is then effectively 0.
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            // Epicycle formula with R = 3437.746…, which equals 60 × 57.2958. The radius is r =
            // (32 − 0.3335·sin θ)/360 × R, the shifted angle is θ′ = θ + 5.046·sin θ, and equation
            // = atan(r·sin θ′ / (R + r·cos θ′)). At θ = 90: r ≈ 302.4 and θ′ ≈ 95.05, which gives
            // about 5.05 degrees.
            equation = rad * System.Math.Atan((32 - 0.3335309975909 * System.Math.Sin(angle / rad)) / 360 * 3437.74677078494 * System.Math.Sin((angle + 5.046428631 * System.Math.Sin(angle / rad)) / rad) / (3437.74677078494 + (32 - 0.3335309975909 * System.Math.Sin(angle / rad)) / 360 * 3437.74677078494 * System.Math.Cos((angle + 5.046428631 * System.Math.Sin(angle / rad)) / rad)));
            moonLongitude = meanLongitude + equation * sign;
            if (moonLongitude < 0)
            {
                moonLongitude = moonLongitude + 360;
            }
            if (moonLongitude >= 360)
            {
                moonLongitude = moonLongitude - 360;
            }

        }

        /// <summary>
        /// Mars longitude and retrograde flag in four passes. The passes apply half the sighra
        /// equation, half the manda equation, the full manda equation to the mean (giving
        /// trueLongitude), then the full sighra equation from the commutation with the sun's mean
        /// longitude. Each pass measures its angle from the previous pass's result, so the order
        /// cannot change. retro becomes 1 when the folded commutation lies in the window checked
        /// below.
        /// </summary>
        internal void CalcMarsLongitude(double ahargan, double longitudeCorrection, double sunMeanLongitude, ref double longitude, ref byte retro)
        {
            double meanLongitude;
            double drift;
            double yearFraction;
            double mandaApogee;
            double sighraAnomaly;
            double sighraEquation;
            double mandaEquation;
            double trueLongitude;
            double maxSize;
            double minSize;
            double shift;
            double angle;
            int sign = 0;
            // Mean longitude from the ahargan over the period the code uses for this body, reduced
            // to degrees through IntegerPart.
            meanLongitude = ahargan / 686.9974939394784;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            // yearFraction is the year count less 3179 and less its Convert.ToInt64 rounding (to
            // nearest, ties to even). Added in the next line, the drift multiplier works out to
            // 1955880000 plus the year count. The integer and fractional parts are summed
            // separately to keep the large integer exact.
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            drift = 7.1151017357437E-10 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            // Shifts the mean longitude by the longitude correction with this body's factor, adds
            // the drift, then wraps once.
            meanLongitude = meanLongitude - longitudeCorrection / 360 * 0.5316740740740741 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            // Manda apogee: 204 revolutions over the long cycle count, reduced to [0, 360).
            mandaApogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 204;
            mandaApogee = (mandaApogee - astronomy.IntegerPart(mandaApogee)) * 360;
            if (mandaApogee >= 360)
            {
                mandaApogee -= 360;
            }
            if (mandaApogee < 0)
            {
                mandaApogee += 360;
            }
            // For Mars the sighra anomaly is sun mean minus body mean. It is folded to 0–180, with
            // sign +1 for the first half-turn and −1 for the second; for example, 250 becomes 110
            // with sign −1.
            sighraAnomaly = sunMeanLongitude - meanLongitude;
            if (sighraAnomaly < 0)
            {
                sighraAnomaly += 360;
            }
            if (sighraAnomaly <= 180)
            {
                sign = 1;
            }

            if (sighraAnomaly > 180 & sighraAnomaly <= 360)
            {
                sighraAnomaly = 360 - sighraAnomaly;
                sign = -1;
            }

            double rad = 57.2957795130823;
            // maxSize, minSize and shift parametrise the shared epicycle formula: radius =
            // (maxSize − (maxSize − minSize)·sin θ)/360 × 60·rad, and argument θ + shift·sin θ.
            // Each pass sets them before use.
            maxSize = 235;
            minSize = 232;
            shift = 0;

            angle = sighraAnomaly;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            // Equation = atan(r·sin θ′ / (60·rad + r·cos θ′)) in degrees. Example at θ = 90 with
            // sizes 235/232 and shift 0: r = 232/360 × 3437.75 ≈ 2215.4, sin 90 = 1 and cos 90 =
            // 0, so atan(0.644) ≈ 32.8 degrees.
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // First pass: half the sighra equation is applied to the mean longitude.
            longitude = meanLongitude + sighraEquation / 2 * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            // halfCorrected is kept because the second pass adds to it rather than to the mean
            // longitude.
            double halfCorrected = longitude;
            // Manda angle from the manda apogee to the half-corrected position, folded to 0–180
            // with sign −1 past 180. After the wrap the value is below 360, so the strict < 360
            // test covers every value above 180.
            longitude = mandaApogee - longitude;
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            maxSize = 75;
            minSize = 72;
            shift = 5.769713121;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // Second pass: half the manda equation is added to halfCorrected, and the third pass
            // measures its angle from this value.
            double doubleCorrected = halfCorrected + mandaEquation * sign / 2;
            longitude = mandaApogee - doubleCorrected;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            shift = 5.769713121;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // Third pass: the full manda equation is applied to the original mean longitude, not
            // to the half-corrected values; the result becomes trueLongitude.
            longitude = meanLongitude + mandaEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            trueLongitude = longitude;

            // Commutation is sun mean minus true longitude, folded to 0–180 with a sign. The same
            // folded value decides the retrograde flag and feeds the last sighra pass.
            double commutation = sunMeanLongitude - trueLongitude;
            if (commutation < 0)
            {
                commutation = commutation + 360;
            }

            if (commutation <= 180)
            {
                sign = 1;
            }

            if (commutation > 180 & commutation < 360)
            {
                sign = -1;
            }

            if (commutation > 180)
            {
                commutation = 360 - commutation;
            }

            // retro is reset to 0 first, so any value passed in is replaced. Example: a folded
            // commutation of 175 is at least 169.39 and sets retro to 1, while 160 leaves it 0.
            double retroStart = 169.392457108346;
            double retroEnd = 190.607542891654;
            retro = 0;
            if (commutation >= retroStart & commutation < retroEnd)
            {
                retro = 1;
            }
            maxSize = 235;
            minSize = 232;
            shift = 0;

            angle = commutation;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // Fourth pass: the full sighra equation added to trueLongitude gives the returned
            // longitude.
            longitude = trueLongitude + sighraEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

        }

        /// <summary>
        /// Same four-pass scheme as CalcMarsLongitude, but the sun's mean longitude is the base
        /// position: the half-sighra and full manda passes start from sunMeanLongitude. The sighra
        /// anomaly and commutation also subtract the other way (body mean minus sun mean or true
        /// position). Epicycle sizes, apogee revolutions and the retrograde window are this body's
        /// own.
        /// </summary>
        internal void CalcMercuryLongitude(double ahargan, double longitudeCorrection, double sunMeanLongitude, ref double longitude, ref byte retro)
        {
            double meanLongitude;
            double drift;
            double yearFraction;
            double mandaApogee;
            double sighraAnomaly;
            double sighraEquation;
            double mandaEquation;
            double trueLongitude;
            double maxSize;
            double minSize;
            double shift;
            double angle;
            int sign = 0;
            meanLongitude = ahargan / 87.96970228119882;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            drift = 3.1215202568113E-09 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            meanLongitude = meanLongitude - longitudeCorrection / 360 * 4.152097222222222 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            mandaApogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 368;
            mandaApogee = (mandaApogee - astronomy.IntegerPart(mandaApogee)) * 360;
            if (mandaApogee >= 360)
            {
                mandaApogee -= 360;
            }
            if (mandaApogee < 0)
            {
                mandaApogee += 360;
            }
            // Body mean minus sun mean, the reverse of Mars, Jupiter and Saturn. Example: mean 100
            // and sun 300 give −200 → 160, with sign +1.
            sighraAnomaly = meanLongitude - sunMeanLongitude;
            if (sighraAnomaly < 0)
            {
                sighraAnomaly += 360;
            }
            if (sighraAnomaly <= 180)
            {
                sign = 1;
            }

            if (sighraAnomaly > 180 & sighraAnomaly <= 360)
            {
                sighraAnomaly = 360 - sighraAnomaly;
                sign = -1;
            }

            double rad = 57.2957795130823;
            maxSize = 133;
            minSize = 132;
            shift = 0;

            angle = sighraAnomaly;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // First pass starts from the sun's mean longitude rather than from the body's own
            // mean.
            longitude = sunMeanLongitude + sighraEquation / 2 * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            double halfCorrected = longitude;
            longitude = mandaApogee - longitude;
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            maxSize = 30;
            minSize = 28;
            shift = 2.229731213;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            double doubleCorrected = halfCorrected + mandaEquation * sign / 2;
            longitude = mandaApogee - doubleCorrected;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            shift = 2.229731213;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            // The full manda equation is applied to sunMeanLongitude to give trueLongitude.
            longitude = sunMeanLongitude + mandaEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            trueLongitude = longitude;

            // Commutation is the body's mean longitude minus trueLongitude, folded and then tested
            // against this body's own retrograde window.
            double commutation = meanLongitude - trueLongitude;
            if (commutation < 0)
            {
                commutation = commutation + 360;
            }

            if (commutation <= 180)
            {
                sign = 1;
            }

            if (commutation > 180 & commutation < 360)
            {
                sign = -1;
            }

            if (commutation > 180)
            {
                commutation = 360 - commutation;
            }

            double retroStart = 145.003089170517;
            double retroEnd = 214.996910829483;
            retro = 0;
            if (commutation >= retroStart & commutation < retroEnd)
            {
                retro = 1;
            }
            maxSize = 133;
            minSize = 132;
            shift = 0;

            angle = commutation;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = trueLongitude + sighraEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

        }

        /// <summary>
        /// Same four-pass scheme as CalcMarsLongitude, with this body's period, a negative drift
        /// factor, 900 apogee revolutions, its own epicycle sizes and its retrograde window. In the
        /// sighra passes maxSize is below minSize, so the radius grows with sin θ instead of
        /// shrinking.
        /// </summary>
        internal void CalcJupiterLongitude(double ahargan, double longitudeCorrection, double sunMeanLongitude, ref double longitude, ref byte retro)
        {
            double meanLongitude;
            double drift;
            double yearFraction;
            double mandaApogee;
            double sighraAnomaly;
            double sighraEquation;
            double mandaEquation;
            double trueLongitude;
            double maxSize;
            double minSize;
            double shift;
            double angle;
            int sign = 0;
            meanLongitude = ahargan / 4332.320652352973;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            drift = -1.56076012840565E-09 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            meanLongitude = meanLongitude - longitudeCorrection / 360 * 0.08431018518518518 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            mandaApogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 900;
            mandaApogee = (mandaApogee - astronomy.IntegerPart(mandaApogee)) * 360;
            if (mandaApogee >= 360)
            {
                mandaApogee -= 360;
            }
            if (mandaApogee < 0)
            {
                mandaApogee += 360;
            }
            sighraAnomaly = sunMeanLongitude - meanLongitude;
            if (sighraAnomaly < 0)
            {
                sighraAnomaly += 360;
            }
            if (sighraAnomaly <= 180)
            {
                sign = 1;
            }

            if (sighraAnomaly > 180 & sighraAnomaly <= 360)
            {
                sighraAnomaly = 360 - sighraAnomaly;
                sign = -1;
            }

            double rad = 57.2957795130823;
            maxSize = 70;
            minSize = 72;
            shift = 0;

            angle = sighraAnomaly;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = meanLongitude + sighraEquation / 2 * sign;
            // These loops repeat until the value is in range, where other methods use single
            // checks. The mean is in [0, 360) and half the equation is under 45 degrees, so one
            // step suffices.
            do
            {
                if (longitude >= 360)
                {
                    longitude = longitude - 360;
                }
            } while (longitude >= 360);
            do
            {
                if (longitude < 0)
                {
                    longitude = longitude + 360;
                }
            } while (longitude < 0);
            double halfCorrected = longitude;
            longitude = mandaApogee - longitude;
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            maxSize = 33;
            minSize = 32;
            shift = 2.547318183;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            double doubleCorrected = halfCorrected + mandaEquation * sign / 2;
            longitude = mandaApogee - doubleCorrected;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            maxSize = 33;
            minSize = 32;
            shift = 2.547318183;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = meanLongitude + mandaEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            trueLongitude = longitude;

            double commutation = sunMeanLongitude - trueLongitude;
            if (commutation < 0)
            {
                commutation = commutation + 360;
            }

            if (commutation <= 180)
            {
                sign = 1;
            }

            if (commutation > 180 & commutation < 360)
            {
                sign = -1;
            }

            if (commutation > 180)
            {
                commutation = 360 - commutation;
            }

            double retroStart = 123.999650368356;
            double retroEnd = 236.000349631644;
            retro = 0;
            if (commutation >= retroStart & commutation < retroEnd)
            {
                retro = 1;
            }
            maxSize = 70;
            minSize = 72;
            shift = 0;

            angle = commutation;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = trueLongitude + sighraEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

        }

        /// <summary>
        /// Same scheme as CalcMercuryLongitude: sunMeanLongitude is the base position and the
        /// commutation is the body's mean minus trueLongitude. With a window of 167–193 and the
        /// commutation folded to 0–180, a commutation of 170 sets retro and 165 does not.
        /// </summary>
        internal void CalcVenusLongitude(double ahargan, double longitudeCorrection, double sunMeanLongitude, ref double longitude, ref byte retro)
        {
            double meanLongitude;
            double drift;
            double yearFraction;
            double mandaApogee;
            double sighraAnomaly;
            double sighraEquation;
            double mandaEquation;
            double trueLongitude;
            double maxSize;
            double minSize;
            double shift;
            double angle;
            int sign = 0;
            meanLongitude = ahargan / 224.6985675503562;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            drift = -2.34114019260847E-09 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            meanLongitude = meanLongitude - longitudeCorrection / 360 * 1.62555 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            mandaApogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 535;
            mandaApogee = (mandaApogee - astronomy.IntegerPart(mandaApogee)) * 360;
            if (mandaApogee >= 360)
            {
                mandaApogee -= 360;
            }
            if (mandaApogee < 0)
            {
                mandaApogee += 360;
            }
            // As for Mercury, the sighra anomaly is body mean minus sun mean.
            sighraAnomaly = meanLongitude - sunMeanLongitude;
            if (sighraAnomaly < 0)
            {
                sighraAnomaly += 360;
            }
            if (sighraAnomaly <= 180)
            {
                sign = 1;
            }

            if (sighraAnomaly > 180 & sighraAnomaly <= 360)
            {
                sighraAnomaly = 360 - sighraAnomaly;
                sign = -1;
            }

            double rad = 57.2957795130823;
            maxSize = 262;
            minSize = 260;
            shift = 0;

            angle = sighraAnomaly;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = sunMeanLongitude + sighraEquation / 2 * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            double halfCorrected = longitude;
            longitude = mandaApogee - longitude;
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            maxSize = 12;
            minSize = 11;
            shift = 0.8753862433;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            double doubleCorrected = halfCorrected + mandaEquation * sign / 2;
            longitude = mandaApogee - doubleCorrected;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }
            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }
            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }
            shift = 0.8753862433;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = sunMeanLongitude + mandaEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            trueLongitude = longitude;

            double commutation = meanLongitude - trueLongitude;
            if (commutation < 0)
            {
                commutation = commutation + 360;
            }

            if (commutation <= 180)
            {
                sign = 1;
            }

            if (commutation > 180 & commutation < 360)
            {
                sign = -1;
            }

            if (commutation > 180)
            {
                commutation = 360 - commutation;
            }

            double retroStart = 167;
            double retroEnd = 193;
            retro = 0;
            if (commutation >= retroStart & commutation < retroEnd)
            {
                retro = 1;
            }
            maxSize = 262;
            minSize = 260;
            shift = 0;

            angle = commutation;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = trueLongitude + sighraEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

        }

        /// <summary>
        /// Same scheme as CalcMarsLongitude, with this body's period, a positive drift factor, 39
        /// apogee revolutions, its own epicycle sizes and a retrograde window starting at 114.8. As
        /// for Jupiter, the sighra passes have maxSize below minSize.
        /// </summary>
        internal void CalcSaturnLongitude(double ahargan, double longitudeCorrection, double sunMeanLongitude, ref double longitude, ref byte retro)
        {
            double meanLongitude;
            double mandaApogee;
            double yearFraction;
            double drift;
            double sighraAnomaly;
            double doubleCorrected;
            double trueLongitude;
            int sign = 0;
            meanLongitude = ahargan / 10765.773074613831;
            meanLongitude = (meanLongitude - astronomy.IntegerPart(meanLongitude)) * 360;
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            drift = 2.34114019260847E-09 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            meanLongitude = meanLongitude - longitudeCorrection / 360 * 0.03392777777777778 + drift;
            if (meanLongitude < 0)
            {
                meanLongitude += 360;
            }
            if (meanLongitude >= 360)
            {
                meanLongitude -= 360;
            }
            mandaApogee = (1955880000.0 + ahargan / 365.2587564814815) / 4320000000.0 * 39;
            mandaApogee = (mandaApogee - astronomy.IntegerPart(mandaApogee)) * 360;
            if (mandaApogee >= 360)
            {
                mandaApogee -= 360;
            }
            if (mandaApogee < 0)
            {
                mandaApogee += 360;
            }
            sighraAnomaly = sunMeanLongitude - meanLongitude;
            if (sighraAnomaly < 0)
            {
                sighraAnomaly += 360;
            }
            if (sighraAnomaly <= 180)
            {
                sign = 1;
            }

            if (sighraAnomaly > 180 & sighraAnomaly <= 360)
            {
                sighraAnomaly = 360 - sighraAnomaly;
                sign = -1;
            }

            double sighraEquation;
            double mandaEquation;
            double maxSize;
            double minSize;
            double shift;
            double angle;

            double rad = 57.2957795130823;
            maxSize = 39;
            minSize = 40;
            shift = 0;
            angle = sighraAnomaly;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = meanLongitude + sighraEquation / 2 * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            double halfCorrected = longitude;
            longitude = mandaApogee - longitude;
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

            if (longitude <= 180)
            {
                sign = 1;
            }

            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }

            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }

            maxSize = 49;
            minSize = 48;
            shift = 3.822553729;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            doubleCorrected = halfCorrected + mandaEquation * sign / 2;
            longitude = mandaApogee - doubleCorrected;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            if (longitude <= 180)
            {
                sign = 1;
            }

            if (longitude > 180 & longitude < 360)
            {
                sign = -1;
            }

            if (longitude > 180)
            {
                longitude = 360 - longitude;
            }

            shift = 3.822553729;
            angle = longitude;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            mandaEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = meanLongitude + mandaEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }
            trueLongitude = longitude;
            double commutation = sunMeanLongitude - trueLongitude;
            if (commutation < 0)
            {
                commutation += 360;
            }

            if (commutation <= 180)
            {
                sign = 1;
            }

            if (commutation > 180 & commutation < 360)
            {
                sign = -1;
            }

            if (commutation > 180)
            {
                commutation = 360 - commutation;
            }

            double retroStart = 114.8;
            double retroEnd = 245.2;
            retro = 0;
            if (commutation >= retroStart & commutation < retroEnd)
            {
                retro = 1;
            }
            maxSize = 39;
            minSize = 40;
            shift = 0;
            angle = commutation;
            if (angle == 0)
            {
                angle = 0.00000000001;
            }
            sighraEquation = rad * System.Math.Atan((maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Sin((angle + shift * System.Math.Sin(angle / rad)) / rad) / (rad * 60 + (maxSize - (maxSize - minSize) * System.Math.Sin(angle / rad)) / 360 * (rad * 60) * System.Math.Cos((angle + shift * System.Math.Sin(angle / rad)) / rad)));
            longitude = trueLongitude + sighraEquation * sign;
            if (longitude >= 360)
            {
                longitude = longitude - 360;
            }
            if (longitude < 0)
            {
                longitude = longitude + 360;
            }

        }

        /// <summary>
        /// Node longitude. The ahargan divided by a negative period makes the position decrease as
        /// time advances, and then the scaled longitude correction and a drift are applied. Each
        /// wrap check appears twice, so a value up to two turns outside [0, 360) is brought back.
        /// </summary>
        internal void CalcNodeLongitude(double ahargan, double longitudeCorrection, ref double nodeLongitude)
        {
            double yearFraction;
            // The negative divisor makes the quotient negative, so the scaled result can be
            // negative depending on IntegerPart; the repeated checks below handle that.
            nodeLongitude = ahargan / -6794.39983120764;
            nodeLongitude = (nodeLongitude - astronomy.IntegerPart(nodeLongitude)) * 360;
            yearFraction = ahargan / 365.2587564814815 - (3179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0));
            double drift = -7.80380064202824E-10 * (1955883179.0 + Convert.ToInt64(ahargan / 365.258756481482 - 3179.0) + yearFraction);
            // The correction factor is negative, so subtracting it moves the node forward for a
            // positive correction. The drift uses the same year-count multiplier as the planet
            // methods.
            nodeLongitude = nodeLongitude - longitudeCorrection / 360 * -0.0537587962962963 + drift;
            if (nodeLongitude < 0)
            {
                nodeLongitude = nodeLongitude + 360;
            }
            if (nodeLongitude < 0)
            {
                nodeLongitude = nodeLongitude + 360;
            }
            if (nodeLongitude >= 360)
            {
                nodeLongitude = nodeLongitude - 360;
            }
            if (nodeLongitude >= 360)
            {
                nodeLongitude = nodeLongitude - 360;
            }
        }

        /// <summary>
        /// Point opposite the node: the node's longitude minus 180, reduced with Astronomy.Modulo
        /// against 360. For example, a node at 30 gives −150 before the reduction.
        /// </summary>
        internal void CalcOppositeNodeLongitude(double ahargan, double longitudeCorrection, ref double nodeLongitude)
        {
            double node = 0;
            CalcNodeLongitude(ahargan, longitudeCorrection, ref node);
            nodeLongitude = Astronomy.Modulo(node - 180, 360);
        }

        /// <summary>
        /// Estimates a sunrise offset by five rounds of refinement. Each round evaluates the sun at
        /// the whole day plus the previous offset and turns the sun's position and the latitude
        /// into an ascensional difference. That difference gives the next offset, and the method
        /// returns the final offset divided by 2.5.
        /// </summary>
        internal double CalcSunRise(double ahargan, double latitude, double longitudeCorrection)
        {
            double rad = 57.29577951308232;
            double offset = 0;
            double arc;
            double remainder;
            double ascensionDifference;
            double longitude;
            double foldedLongitude = 0;
            double sunLongitude = 0;
            double anomaly = 0;
            int sign = 0;
            int count = 0;

            double startAhargan = ahargan;
            do
            {
                // Round one uses offset 0 and so evaluates at IntegerPart(ahargan); later rounds
                // add offset/60 to it.
                ahargan = astronomy.IntegerPart(ahargan) + offset / 60;
                // Keeps the evaluated moment at or before the incoming ahargan by stepping back
                // one whole unit when the offset pushes it past.
                if (ahargan > startAhargan)
                {
                    ahargan -= 1;
                }
                double ayanamsa = CalcAyanamsa(ahargan);
                CalcSunTrueLongitude(ahargan, longitudeCorrection, ref sunLongitude, ref anomaly);

                // Ayanamsa is added to the sun's longitude, and only values above 360 are wrapped.
                // The fold below reduces the result to 0–90 for the declination step, with sign +1
                // up to 180 and −1 beyond.
                longitude = ayanamsa + sunLongitude;
                if (longitude > 360)
                {
                    longitude -= 360;
                }
                if (longitude <= 90)
                {
                    foldedLongitude = longitude;
                }
                if (longitude > 90 & longitude <= 180)
                {
                    foldedLongitude = 180 - longitude;
                }
                if (longitude > 180 & longitude <= 270)
                {
                    foldedLongitude = longitude - 180;
                }
                if (longitude > 270 & longitude <= 360)
                {
                    foldedLongitude = 360 - longitude;
                }
                if (longitude <= 180)
                {
                    sign = 1;
                }
                if (longitude > 180)
                {
                    sign = -1;
                }

                // sin(declination) = sin(folded longitude) · sin 24; the next line takes the
                // arcsin in degrees through atan(x/√(1−x²)).
                arc = System.Math.Sin(foldedLongitude / rad) * System.Math.Sin(24 / rad);
                arc = rad * System.Math.Atan(arc / System.Math.Sqrt(-arc * arc + 1));
                // tan(declination) · tan(latitude), clamped just below 1 so that the arcsin form
                // keeps a positive square root at high latitudes.
                ascensionDifference = System.Math.Tan(arc / rad) * System.Math.Tan(latitude / rad);
                if (ascensionDifference >= 1)
                {
                    ascensionDifference = 0.99999999999999;
                }
                // Arcsin in degrees, times 10; at latitude 0 the result is 0.
                ascensionDifference = 10 * rad * System.Math.Atan(ascensionDifference / System.Math.Sqrt(-ascensionDifference * ascensionDifference + 1));
                // Equator example: an ascensionDifference of 0 gives remainder 45 and offset 15,
                // so the method returns 15 / 2.5 = 6. A difference of 600 with sign +1 gives
                // remainder 55, offset 5 and a result of 2.
                remainder = 45 + ascensionDifference / 60 * sign;
                offset = 60 - remainder;
                // Exactly five rounds run with no convergence test, and the value returned comes
                // from the fifth.
                count += 1;
            } while (count != 5);

            return offset / 2.5;
        }

        /// <summary>
        /// Ascensional differences for longitudes 30, 60 and 90 at the given latitude. Each is 4 ×
        /// arcsin(tan δ · tan φ) in degrees, with δ = arcsin(sin λ · sin 24). first is the value at
        /// 30, while second and third are the increments from 30 to 60 and from 60 to 90.
        /// CalcAscendantDegree adds these to, or subtracts them from, fixed rising durations.
        /// </summary>
        private void CalcAscensionDifferences(double latitude, double rad, ref double first, ref double second, ref double third)
        {
            double sine = System.Math.Sin(30 / rad) * System.Math.Sin(24 / rad);
            double declination = rad * System.Math.Atan(sine / System.Math.Sqrt(-sine * sine + 1));
            double firstTangent = System.Math.Tan(declination / rad) * System.Math.Tan(latitude / rad);
            // Clamping just below 1 keeps √(1 − x²) positive for the arcsin form.
            if (firstTangent >= 1)
            {
                firstTangent = 0.999999999999999;
            }
            first = 4 * rad * System.Math.Atan(firstTangent / System.Math.Sqrt(-firstTangent * firstTangent + 1));
            sine = System.Math.Sin(60 / rad) * System.Math.Sin(24 / rad);
            declination = rad * System.Math.Atan(sine / System.Math.Sqrt(-sine * sine + 1));
            double secondTangent = System.Math.Tan(declination / rad) * System.Math.Tan(latitude / rad);
            if (secondTangent >= 1)
            {
                secondTangent = 0.999999999999999;
            }
            // Subtracting first turns second into an increment; third subtracts both, so first +
            // second + third is the full value at 90.
            second = 4 * rad * System.Math.Atan(secondTangent / System.Math.Sqrt(-secondTangent * secondTangent + 1)) - first;
            sine = System.Math.Sin(90 / rad) * System.Math.Sin(24 / rad);
            declination = rad * System.Math.Atan(sine / System.Math.Sqrt(-sine * sine + 1));
            double thirdTangent = System.Math.Tan(declination / rad) * System.Math.Tan(latitude / rad);
            if (thirdTangent >= 1)
            {
                thirdTangent = 0.999999999999999;
            }
            third = 4 * rad * System.Math.Atan(thirdTangent / System.Math.Sqrt(-thirdTangent * thirdTangent + 1)) - first - second;
        }

        /// <summary>
        /// Rising time of longitude λ at the latitude, in four units per degree. Right ascension is
        /// 4 × arcsin(sin λ · cos 24 / cos(24·sin λ degrees)), plus direction times the ascensional
        /// difference. Example at latitude 0 and λ = 30: ratio ≈ 0.4568/0.9781 ≈ 0.467 and arcsin ≈
        /// 27.84, so the result is about 111.4 because the difference is 0.
        /// </summary>
        private double CalcRisingTime(double latitude, double rad, double longitude, double direction)
        {
            double rightAscension = 0;
            double risingTime = 0;
            double sine = System.Math.Sin(24 / rad) * System.Math.Sin(longitude / rad);
            double declination = rad * System.Math.Atan(sine / System.Math.Sqrt(-sine * sine + 1));
            double tangent = System.Math.Tan(latitude / rad) * System.Math.Tan(declination / rad);
            double ascensionDifference = direction * (4 * rad * System.Math.Atan(tangent / System.Math.Sqrt(-tangent * tangent + 1)));
            // The denominator uses 24·sin λ degrees in place of the declination computed above.
            double ratio = System.Math.Sin(longitude / rad) * System.Math.Cos(24 / rad) / System.Math.Cos(24 * System.Math.Sin(longitude / rad) / rad);
            // At a ratio of exactly ±1 the arcsin form would divide by zero, so ±360 is used
            // instead.
            if (ratio == 1)
            {
                rightAscension = 360;
            }
            if (ratio == -1)
            {
                rightAscension = -360;
            }
            if (ratio != 1 & ratio != -1)
            {
                rightAscension = 4 * rad * System.Math.Atan(ratio / System.Math.Sqrt(-ratio * ratio + 1));
            }
            // Callers pass direction −1 for longitudes below 90 or from 270 on, so the difference
            // is subtracted there and added in between.
            risingTime = rightAscension + ascensionDifference;
            return risingTime;
        }
        /// <summary>
        /// Refines an ascendant inside a sign, starting from the rising time at signNumber × 30. It
        /// moves a trial longitude until the time elapsed since that start equals remaining,
        /// scaling each correction by step/remaining. The incoming risingTime is overwritten at
        /// once. The method returns the converged longitude less ayanamsa, wrapped to [0, 360).
        /// </summary>
        private double FindAscendant(double latitude, double rad, double risingTime, double signNumber, double degreeInSign, double remaining, double ayanamsa)
        {
            double direction = 0;
            double step = degreeInSign;
            double correction = 0;
            double longitude = signNumber * 30;
            // Direction for the start point: −1 when signNumber × 30 is below 90 or at least 270,
            // otherwise +1. The loop recomputes it as the trial longitude moves.
            if (longitude < 90 | longitude >= 270)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }
            risingTime = CalcRisingTime(latitude, rad, longitude, direction);
            double startTime = risingTime;
            // The first trial is the caller's degree estimate, measured from signNumber × 30.
            longitude = signNumber * 30 + step;
            double currentTime;
            double elapsed;
            double difference;
            do
            {
                longitude += correction;
                if (longitude < 90 | longitude >= 270)
                {
                    direction = -1;
                }
                else
                {
                    direction = 1;
                }
                risingTime = CalcRisingTime(latitude, rad, longitude, direction);
                currentTime = risingTime;
                elapsed = System.Math.Abs(currentTime - startTime);
                difference = remaining - elapsed;
                // Proportional step: with step 15 and remaining 60, a time shortfall of 4 gives a
                // 1-degree correction. The iteration stops once a correction is no larger than
                // 0.000138 in size.
                correction = difference * step / remaining;
            } while (System.Math.Abs(correction) > 0.000138);
            // The last correction is applied once more when forming the result, and then ayanamsa
            // is removed.
            double ascendant = longitude + correction - ayanamsa;
            if (ascendant < 0)
            {
                ascendant += 360;
            }
            if (ascendant >= 360)
            {
                ascendant -= 360;
            }
            return ascendant;
        }
        /// <summary>
        /// Ascendant from time since sunrise. The sun's longitude at sunrise plus ayanamsa is the
        /// ascendant at that moment, and the elapsed time is spent on rising times. If the time
        /// fits in the rest of the sun's sign it interpolates with two proportional corrections;
        /// otherwise it walks whole signs with tabulated durations and refines the final sign with
        /// FindAscendant. The sun's motion since sunrise is added at the end.
        /// </summary>
        internal double CalcAscendantDegree(double timeFromSunrise, double latitude, double sunLongitude, double sunriseLongitude, double ayanamsa)
        {
            double ascendant = 0;
            double direction = 0;
            double rad = 57.29577951308232;
            double tropicalSun = sunriseLongitude + ayanamsa;
            if (tropicalSun >= 360)
            {
                tropicalSun -= 360;
            }
            // 1-based sign of the sun at sunrise; for example, 75 degrees gives 1 + 2 = 3, whose
            // end lies at 3 × 30 = 90.
            double signNumber = 1 + astronomy.IntegerPart(tropicalSun / 30);
            // Scales the time by 24 into rising-time units; with CalcAscendant's factor of 60 this
            // makes 1440 units per day-number unit.
            double elapsed = timeFromSunrise * 24;
            // Signs 1–3 and 10–12 use direction −1, matching FindAscendant's test on longitudes
            // below 90 or from 270 on.
            if (signNumber <= 3 | signNumber > 9)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }
            double longitude = tropicalSun;
            double risingTime = CalcRisingTime(latitude, rad, longitude, direction);
            double sunRisingTime = risingTime;
            longitude = signNumber * 30;
            risingTime = CalcRisingTime(latitude, rad, longitude, direction);
            double signEndTime = risingTime;
            // Time for the rest of the sun's sign to rise, from the sun's position to the end of
            // the sign; both rising times use the direction chosen for the sun's sign.
            double remainingInSign = System.Math.Abs(signEndTime - sunRisingTime);
            // Same value as tropicalSun, computed again for the branches below.
            double startLongitude = sunriseLongitude + ayanamsa;
            if (startLongitude >= 360)
            {
                startLongitude -= 360;
            }
            double startSign = 1 + astronomy.IntegerPart(startLongitude / 30);
            if (startSign <= 3 | startSign > 9)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }

            if (elapsed <= remainingInSign)
            {
                // Linear first guess: the share of remainingInSign already used, times the degrees
                // left in the sign. Example: start 75, end 90 and elapsed equal to half of
                // remainingInSign give an advance of 7.5 degrees.
                double advance = elapsed / remainingInSign * (startSign * 30 - startLongitude);
                double offset = 0;
                double passed;
                double left;
                double firstCorrection;
                double secondCorrection;
                longitude = startLongitude + advance + offset;
                risingTime = CalcRisingTime(latitude, rad, longitude, direction);
                passed = System.Math.Abs(sunRisingTime - risingTime);
                left = elapsed - passed;
                if (elapsed == 0)
                {
                    firstCorrection = advance;
                }
                else
                {
                    // Correction proportional to the time still unaccounted for at the guessed
                    // longitude. At elapsed 0 the division is avoided and the correction equals
                    // advance, which is itself 0 then.
                    firstCorrection = advance * (left / elapsed);
                }
                longitude = startLongitude + advance + offset + firstCorrection;
                risingTime = CalcRisingTime(latitude, rad, longitude, direction);
                passed = System.Math.Abs(sunRisingTime - risingTime);
                left = elapsed - passed;
                if (elapsed == 0)
                {
                    secondCorrection = advance;
                }
                else
                {
                    secondCorrection = advance * (left / elapsed);
                }
                // Start plus advance and both corrections, returned to the frame without ayanamsa.
                // Only the negative wrap happens here; the wrap at the end handles values of 360
                // or more.
                ascendant = startLongitude + advance + offset + firstCorrection + secondCorrection - ayanamsa;

                if (ascendant < 0)
                {
                    ascendant += 360;
                }
            }
            else
            {
                // Both arrays have 13 slots so positions 1–12 can be indexed directly.
                double[] signs = new double[13];
                double[] durations = new double[13];
                // signs[1..12] list the twelve signs in order, starting from the sun's sign and
                // wrapping past 12; for example, a start of 11 gives 11, 12, 1, 2, …, 10.
                signs[1] = 1 + astronomy.IntegerPart(startLongitude / 30);
                if (signs[1] > 12)
                {
                    signs[1] = signs[1] - 12;
                }
                signs[2] = 1 + signs[1];
                if (signs[2] > 12)
                {
                    signs[2] = signs[2] - 12;
                }
                signs[3] = 1 + signs[2];
                if (signs[3] > 12)
                {
                    signs[3] = signs[3] - 12;
                }
                signs[4] = 1 + signs[3];
                if (signs[4] > 12)
                {
                    signs[4] = signs[4] - 12;
                }
                signs[5] = 1 + signs[4];
                if (signs[5] > 12)
                {
                    signs[5] = signs[5] - 12;
                }
                signs[6] = 1 + signs[5];
                if (signs[6] > 12)
                {
                    signs[6] = signs[6] - 12;
                }
                signs[7] = 1 + signs[6];
                if (signs[7] > 12)
                {
                    signs[7] = signs[7] - 12;
                }
                signs[8] = 1 + signs[7];
                if (signs[8] > 12)
                {
                    signs[8] = signs[8] - 12;
                }
                signs[9] = 1 + signs[8];
                if (signs[9] > 12)
                {
                    signs[9] = signs[9] - 12;
                }
                signs[10] = 1 + signs[9];
                if (signs[10] > 12)
                {
                    signs[10] = signs[10] - 12;
                }
                signs[11] = 1 + signs[10];
                if (signs[11] > 12)
                {
                    signs[11] = signs[11] - 12;
                }
                signs[12] = 1 + signs[11];
                if (signs[12] > 12)
                {
                    signs[12] = signs[12] - 12;
                }
                double firstDifference = 0;
                double secondDifference = 0;
                double thirdDifference = 0;
                double remaining = 0;
                double signNo = 0;
                CalcAscensionDifferences(latitude, rad, ref firstDifference, ref secondDifference, ref thirdDifference);
                double firstRising = 111.35305984450467;
                double secondRising = 119.86064432039869;
                double thirdRising = 128.78629583509664;
                // Durations are symmetric pairs. Signs 1 and 12 use firstRising − first and 6 and
                // 7 use firstRising + first; 2/11 and 5/8 use the second pair, and 3/10 and 4/9
                // the third. durations[i] belongs to signs[i], not to sign number i.
                for (int i = 1; i <= 12; i++)
                {
                    if (signs[i] == 1 | signs[i] == 12)
                    {
                        durations[i] = firstRising - firstDifference;
                    }
                    if (signs[i] == 2 | signs[i] == 11)
                    {
                        durations[i] = secondRising - secondDifference;
                    }
                    if (signs[i] == 3 | signs[i] == 10)
                    {
                        durations[i] = thirdRising - thirdDifference;
                    }
                    if (signs[i] == 4 | signs[i] == 9)
                    {
                        durations[i] = thirdRising + thirdDifference;
                    }
                    if (signs[i] == 5 | signs[i] == 8)
                    {
                        durations[i] = secondRising + secondDifference;
                    }
                    if (signs[i] == 6 | signs[i] == 7)
                    {
                        durations[i] = firstRising + firstDifference;
                    }
                }
                // Time left after the sun's own sign has risen; in this branch elapsed exceeds
                // remainingInSign, so it is positive.
                if (elapsed > remainingInSign)
                {
                    remaining = elapsed - remainingInSign;
                }
                // Walks forward through the list, with next and afterNext wrapped into 1–12 (index
                // 12 gives next 1 and afterNext 2). When the time left fits in the next duration,
                // that share of 30 degrees goes to FindAscendant. Otherwise one duration is
                // consumed and the one after it is tried. A result of exactly 0 counts as not
                // found and the walk continues.
                for (int index = 1; index <= 12; index++)
                {
                    int next = index + 1;
                    int afterNext = index + 2;
                    if (next == 13)
                    {
                        next = 1;
                    }
                    if (afterNext == 13)
                    {
                        afterNext = 1;
                    }
                    if (afterNext == 14)
                    {
                        afterNext = 2;
                    }
                    if (remaining <= durations[next])
                    {
                        // Example: a remaining time of 40 against a duration of 120 gives 10
                        // degrees.
                        double degree = remaining * 30 / durations[next];
                        signNo = signs[index];
                        ascendant = FindAscendant(latitude, rad, risingTime, signNo, degree, remaining, ayanamsa);
                        if (ascendant != 0)
                        {
                            break;
                        }
                    }
                    if (remaining >= durations[next])
                    {
                        remaining -= durations[next];
                    }
                    if (remaining < durations[afterNext])
                    {
                        double degree = remaining * 30 / durations[afterNext];
                        signNo = signs[next];
                        ascendant = FindAscendant(latitude, rad, risingTime, signNo, degree, remaining, ayanamsa);
                        if (ascendant != 0)
                        {
                            break;
                        }
                    }
                }
            }
            // The sun's motion from sunrise to the requested moment, wrapped to be non-negative,
            // is added so that the ascendant refers to the current moment.
            double sunMotion = sunLongitude - sunriseLongitude;
            if (sunMotion < 0)
            {
                sunMotion += 360;
            }
            ascendant += sunMotion;
            if (ascendant >= 360)
            {
                ascendant -= 360;
            }
            if (ascendant < 0)
            {
                ascendant += 360;
            }
            return ascendant;
        }

    }
}
