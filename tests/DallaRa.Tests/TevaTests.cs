using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class TevaTests : ChartJobTests
    {
        [Fact]
        public void AvakhadaRahuKaalAndFriendshipsOfTheChart()
        {
            Cast();
            Teva teva = new Teva();
            // Moon 306.465: Aquarius, Dhanishta (Mars's star) in its 4th pada; Ascendant in Pisces; Sun and Moon 49.6
            // apart, so the 9th half tithi, Bava karana.
            teva.CallAvakhadaCalc(out byte[] avakhada);
            Assert.Equal(new byte[] { 11, 5, 10, 7, 22, 4, 3 }, new[] { avakhada[0], avakhada[1], avakhada[2], avakhada[3], avakhada[4], avakhada[5], avakhada[6] });
            Assert.Equal(0, avakhada[8]);
            // A Monday: Rahu Kaal is the 2nd eighth of the day; noon falls in the 5th hora, the Sun's.
            teva.CallRahuKaalCalc(out double rahuStart, out _, out _, out _, out _, out _, out double sunrise, out _, out double dayLength, out byte hora, out _, out byte day);
            Assert.Equal((2, 1), (day, hora));
            Assert.Equal(new Astronomy().TimeNum(sunrise) + dayLength / 8, rahuStart, 6);
            // [a][b] is how b takes a: Saturn takes the Sun for an enemy, the Moon for a friend, and with the Sun in its 11th
            // sign for a great friend.
            teva.CallFriendShipCalc('P', out byte[][] natural);
            teva.CallFriendShipCalc('F', out byte[][] fiveFold);
            Assert.Equal((1, 3, 5), (natural[1][7], natural[1][2], fiveFold[1][2]));
        }

        [Fact]
        public void HoraAndChaughariaBeforeSunriseCountFromTheDayBefore()
        {
            // 06:00 on Monday is before its sunrise (07:14): the 23rd hora from Sunday's sunrise, Venus's, and the last
            // chaugharia of Sunday's night, Jupiter's (Shubh, 4 counted from 0).
            Cast("06:00:00");
            new Teva().CallRahuKaalCalc(out _, out _, out _, out _, out _, out _, out _, out _, out _, out byte hora, out byte chaugharia, out _);
            Assert.Equal((6, 4), (hora, chaugharia));
        }

        [Fact]
        public void RahuKaalTakesTheWeekdayOfTheClocksDate()
        {
            // 23:30 on Monday with a time correction of an hour is 00:30 on Tuesday by the zone alone: Monday's Rahu
            // Kaal, the 2nd eighth of its day.
            Cast("23:30:00", set => set.TCor = 1);
            new Teva().CallRahuKaalCalc(out double rahuStart, out _, out _, out _, out _, out _, out double sunrise, out _, out double dayLength, out _, out _, out byte day);
            Assert.Equal(2, day);
            Assert.Equal(new Astronomy().TimeNum(sunrise) + dayLength / 8, rahuStart, 6);
        }

        [Fact]
        public void AspectsOnCuspsCountThePlanetOfTheSameNumber()
        {
            // The Sun, Mars and Saturn aspect the cusp of their own number, as both overloads find.
            Cast();
            Teva teva = new Teva();
            teva.CallAspectsCalc(3, out short[][] aspects);
            teva.CallAspectsCalc(3, out short[][] withStrengths, out _, out _);
            Assert.Equal((4, 2, 16), (withStrengths[1][1], withStrengths[3][3], withStrengths[7][7]));
            Assert.Equal(aspects, withStrengths);
        }
    }
}
