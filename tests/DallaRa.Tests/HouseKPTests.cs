using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class HouseKPTests : ChartJobTests
    {
        [Fact]
        public void CuspsTheirLordsOccupantsAndRulingPlanetsComeFromTheChart()
        {
            Cast();
            House_KP kp = new House_KP();
            kp.CallCuspCalc(out byte[] signs, out double[] degrees, out byte[] lords, out byte[] starLords, out byte[] subLords, out _);
            // Placidus cusps from the Ascendant 343.908 (Pisces) and the MC 251.193 (Sagittarius), as swetest gives them.
            Assert.Equal(new byte[] { 0, 11, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, signs);
            Assert.Equal(13.908, degrees[1], 3);
            Assert.Equal(11.1933, degrees[10], 0.001);
            // Cusp 1 at 343.908: Jupiter's sign, Saturn's star (Uttara Bhadrapada), and 95.2 of its 120 years in Rahu's sub.
            Assert.Equal((5, 7, 8), (lords[1], starLords[1], subLords[1]));
            kp.CallOccupantsOfCuspCalc(out byte[,] occupants);
            Assert.Equal(new byte[] { 1, 4, 7 }, new[] { occupants[10, 1], occupants[10, 2], occupants[10, 3] });
            kp.CallSignStarLordCalc(out string[] ownedCusps, out _);
            Assert.Equal("2,9", ownedCusps[3]);
            // Ascendant's star and sign lords, the Moon's (Dhanishta, Aquarius), the day's (Monday), the subs.
            kp.CallRulingPlanetsCalc(out byte[] ruling);
            Assert.Equal(new byte[] { 7, 5, 3, 7, 2, 8, 2 }, ruling);
        }

        [Fact]
        public void KpNumberOneCastsTheCuspsFromTheStartOfAries()
        {
            GlobalFunction.gPackageType = 6;
            Cast(options: set => set.KPNo = 1);
            new House_KP().CallCuspCalc(out byte[] signs, out double[] degrees, out byte[] lords, out byte[] starLords, out byte[] subLords, out _);
            Assert.Equal(0, signs[1]);
            Assert.Equal(0, degrees[1], 3);
            Assert.Equal((3, 9, 9), (lords[1], starLords[1], subLords[1]));
        }

        [Fact]
        public void CuspsFarNorthTakeTheObliquityOfTheDate()
        {
            SetClass set = AstronomyTests.Chart("01/06/2010", "03:00:00", "60:00:00N");
            new Astronomy().SetAstroData();
            // libswe, Placidus and Lahiri: cusps 11 and 12 at 280.27968 and 312.39112.
            Assert.Equal(280.2797, set.Cusp[11], 0.005);
            Assert.Equal(312.3911, set.Cusp[12], 0.005);
        }
    }
}
