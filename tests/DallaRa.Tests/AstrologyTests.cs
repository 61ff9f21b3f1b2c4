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
    }
}
