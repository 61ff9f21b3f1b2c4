using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class JaminiTests : ChartJobTests
    {
        [Fact]
        public void KarakasFollowTheDegreesAndUpagrahasTheSun()
        {
            Cast();
            Jamini jamini = new Jamini();
            // Degrees within the signs: Saturn 21.9, Sun 16.9, Mars 16.1, Venus 12.5, Jupiter 11.5, Moon 6.5, Mercury 2.0.
            jamini.CallKarakCalc(out short[] karakas);
            Assert.Equal(new short[] { 0, 2, 6, 3, 7, 5, 4, 1, 8, 9 }, karakas);
            // Dhuma is the Sun plus 133 deg 20 min: 30.193, Taurus.
            jamini.CallUpagrahaCalc(out double[] degrees, out byte[] signs, out _, out _);
            Assert.Equal((1, 0.193), (signs[6], System.Math.Round(degrees[6], 3)));
        }

        [Fact]
        public void BaladiAvasthasRunBackwardsInEvenSigns()
        {
            Cast();
            // Sun 16.9 in odd Sagittarius is Yuva (2), Moon 6.5 in odd Aquarius Kumara (1), Mercury 2.0 in even Capricorn Mrita (4).
            new Jamini().CallAvasthaCalc(out sbyte[] baladi, out _, out _);
            Assert.Equal((2, 1, 4), (baladi[1], baladi[2], baladi[4]));
        }

        [Fact]
        public void RashmiCountsAPlanetInTheLaterHalfOfTheTwelfthHouse()
        {
            // At 10:45 the Ascendant is 317.28: Rahu at 294.73 lies between the middle of the 12th house and the 1st.
            Cast("10:45:00");
            new Jamini().CallRashmiCalc(out _, out float[] istr);
            Assert.Equal(62, istr[8]);
        }
    }
}
