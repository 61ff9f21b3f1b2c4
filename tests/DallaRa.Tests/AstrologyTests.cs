using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class AstrologyTests : ChartJobTests
    {
        [Fact]
        public void SayanaDegreesAndTheLongevitySummaryOfTheChart()
        {
            SetClass set = Cast();
            Astrology astrology = new Astrology();
            // The tropical Sun is the sidereal one plus the ayanamsa, 23.721: 280.581, Capricorn.
            astrology.CallPlanetDegreeSayanCalc(0, out double[] degrees, out _, out _, out _, out double ayanamsa, out byte[] signs, out _, out _, out _, out _);
            Assert.Equal(23.721, ayanamsa, 3);
            Assert.Equal((9, 10.581), (signs[1], System.Math.Round(degrees[1], 3)));
            astrology.CalcGandmool(out byte pada, out byte nakshatra);
            Assert.Equal((4, 22), (pada, nakshatra));
            // Monday, Moon in Aquarius.
            astrology.CalcLongivitySummary(out double[] summary);
            Assert.Equal((1d, 10d), (summary[0], summary[1]));
        }

        [Fact]
        public void MandiRisesAfter22OfMondaysThirtyGhatisAndGulikaAtTheEndOfSaturnsEighth()
        {
            // Sunrise 07:14, 10.37 hours of daylight: the Ascendant at 14:50 is 38.09 (Taurus), at 15:00 40.89 (swetest).
            Cast();
            Astrology astrology = new Astrology();
            astrology.CallMandi(out double mandi, out byte mandiSign);
            astrology.CallGulika(out double gulika, out byte gulikaSign);
            Assert.Equal((1, 1), (mandiSign, gulikaSign));
            Assert.InRange(mandi, 7.8, 8.6);
            Assert.InRange(gulika, 10.7, 11.1);
            new Jamini().CallUpagrahaCalc(out double[] upagrahas, out _, out _, out _);
            Assert.Equal((mandi, gulika), (upagrahas[11], upagrahas[1]));
        }

        // A birth at Mumbai (19:04N 72:52E, zone +5:30), its chart cast through SetAstroData.
        internal static SetClass Mumbai(string date, string time)
        {
            SetClass set = AstronomyTests.Chart(date, time, "19:04:00N", "72:52:00E");
            new Astronomy().SetAstroData();
            return set;
        }

        [Fact]
        public void MandiAndGulikaBeforeSunriseRiseInTheNightBefore()
        {
            // 04:20 on Friday 15/08/1975 belongs to Thursday night, from sunset at 19:07:32 on the 14th: Mandi after 22
            // of its 30 parts, Gulika at the end of its 6th eighth (libswe: Ascendant 77.02 and 79.53 then).
            Mumbai("15/08/1975", "04:20:00");
            Astrology astrology = new Astrology();
            astrology.CallMandi(out double mandi, out byte mandiSign);
            astrology.CallGulika(out double gulika, out byte gulikaSign);
            Assert.InRange(mandiSign * 30 + mandi, 77.0, 77.1);
            Assert.InRange(gulikaSign * 30 + gulika, 79.5, 79.6);
            new Jamini().CallUpagrahaCalc(out double[] upagrahas, out _, out _, out _);
            Assert.Equal((mandi, gulika), (upagrahas[11], upagrahas[1]));
        }

        [Fact]
        public void MandiAfterSunsetRisesInTheNight()
        {
            // 19:25 clock time is after sunset (19:06:53) though its local mean time (18:46) is not: Friday night's Mandi,
            // after 18 of its 30 parts (libswe: 57.32).
            Mumbai("15/08/1975", "19:25:00");
            new Astrology().CallMandi(out double mandi, out byte sign);
            Assert.InRange(sign * 30 + mandi, 57.3, 57.4);
            new Jamini().CallUpagrahaCalc(out double[] upagrahas, out _, out _, out _, out _, out _);
            Assert.Equal(mandi, upagrahas[11]);
        }

        [Fact]
        public void BirthBeforeSunriseBelongsToTheDayBefore()
        {
            Cast("06:00:00");
            new Astrology().CalcLongivitySummary(out double[] summary);
            Assert.Equal(0d, summary[0]);
        }

        [Fact]
        public void JaiminiLongevityTakesTheLordOfThe8thFromLeoToBeJupiter()
        {
            // At 22:00 the Ascendant is in Leo; the 8th is Pisces, whose lord Jupiter stands in Gemini.
            Cast("22:00:00");
            new Astrology().CalcJaimini(out int[] nature, out int[] signs, out _);
            Assert.Equal((2, 2), (signs[1], nature[1]));
        }

        [Fact]
        public void MandiAndGulikaOfATimeCorrectionTakeTheClocksWeekday()
        {
            // 23:30 on Monday with a time correction of an hour is the moment of 00:30 on Tuesday without one: Monday
            // night's Mandi and Gulika either way.
            AstronomyTests.Chart("02/01/1990", "00:30:00");
            new Astronomy().SetAstroData();
            Astrology astrology = new Astrology();
            astrology.CallMandi(out double mandi, out _);
            astrology.CallGulika(out double gulika, out _);
            Cast("23:30:00", set => set.TCor = 1);
            astrology.CallGulika(out double corrected, out _);
            Assert.Equal(gulika, corrected, 6);
            new Jamini().CallUpagrahaCalc(out double[] upagrahas, out _, out _, out _);
            Assert.Equal(mandi, upagrahas[11], 6);
            Assert.Equal(gulika, upagrahas[1], 6);
        }
    }
}
