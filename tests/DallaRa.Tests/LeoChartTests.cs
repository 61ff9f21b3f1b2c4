using System.Linq;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class LeoChartTests : ChartJobTests
    {
        static byte[] Show(byte chart)
        {
            new LeoChart().ShowChart(chart, out byte[] signs, out _, out _);
            return signs;
        }

        [Fact]
        public void DivisionalChartsPlaceEachBodyByItsDegree()
        {
            Cast();
            // Navamsa: Ascendant 343.908 and Moon 306.465 in Scorpio, Sun 256.860 in Virgo; the Sun's 2nd decanate of
            // Sagittarius is Aries, its 16.9 deg in an odd sign Jupiter's trimsamsa, Sagittarius.
            byte[] navamsa = Show(9);
            Assert.Equal((8, 6, 8), (navamsa[0], navamsa[1], navamsa[2]));
            Assert.Equal((1, 9), (Show(3)[1], Show(17)[1]));
        }

        [Fact]
        public void AshtakavargaOfTheSevenPlanetsHolds337Bindus()
        {
            SetClass set = Cast();
            // The Sun's bindus in Aries come from the Moon (3rd) and Jupiter (11th).
            Assert.Equal(2, Show(71)[1]);
            Assert.Equal(337, Enumerable.Range(1, 7).Sum(planet => set.SarvAshtak[planet][13]));
            // The combined chart adds the Ascendant's own 49 unless the option leaves it out.
            Assert.Equal(386, Show(70).Skip(1).Sum(bindus => bindus));
            set.OptAshtakVarga = true;
            set.AshtakVargaCalcFlag = false;
            Assert.Equal(337, Show(70).Skip(1).Sum(bindus => bindus));
        }

        [Fact]
        public void AshtakavargaChartIsFilledFromTheGivenTables()
        {
            SetClass set = Cast();
            int[][] points = Enumerable.Range(0, 9).Select(row => Enumerable.Range(0, 13).Select(sign => row * 10 + sign).ToArray()).ToArray();
            Assert.True(new LeoChart().FillAshtakvargaChart(70, null, points, out byte[] chart));
            Assert.Equal(new[] { set.Rasi[0] }.Concat(Enumerable.Range(1, 12).Select(sign => (byte)(80 + sign))), chart);
        }

        [Fact]
        public void KpCuspalChartPutsTheAscendantInTheSignOfCusp1()
        {
            Cast();
            // Mars at 226.118 is in cusp 8, which counts 7 signs on from Pisces.
            byte[] cuspal = Show(62);
            Assert.Equal((12, 7), (cuspal[0], cuspal[3]));
        }

        [Fact]
        public void ShadbalaReadsTheVargasInTheOrderThatUnitStateCalcFillsThem()
        {
            SetClass set = Cast();
            new Jamini().CallRashmiCalc(out _, out _);
            // Rows D1, D2, D3, D4, D7, D9: row 5 is the navamsa.
            Assert.Equal(Show(9), set.ChartMatrix[5]);
            // The Sun's uchcha bala is a third of its distance from 190: 22.287.
            Assert.Equal(22.287, set.SHAD[0][1], 3);
        }

        [Fact]
        public void AChartNumberThatNoCaseDrawsIsReportedNotLeftNull()
        {
            Cast();
            Assert.ThrowsAny<System.Exception>(() => Show(99));
        }

        [Fact]
        public void LalKitabAnnualChartMovesEachNatalHouseByTheYearsRow()
        {
            // At 10:30 the Ascendant is in Aquarius with the Moon (natal house 1); Venus in Capricorn is in house 12.
            Cast("10:30:00");
            GlobalFunction.LKVarshYear = 2005;
            Assert.Equal(3, Show(33)[2]);
            GlobalFunction.LKVarshYear = 1991;
            Assert.Equal(11, Show(33)[6]);
        }
    }
}
