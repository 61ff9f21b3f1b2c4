using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class AstronomyTests
    {
        // 1 January 1990, 12:00 at zone +5:30 (06:30 UT), 28:36N 77:12E.
        internal static SetClass Chart(string date = "01/01/1990", string time = "12:00:00")
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType(time);
            set.Latitude.StrToLatLongType("28:36:00N");
            set.Longitude.StrToLatLongType("77:12:00E");
            set.Zone.StrToLatLongType("82:30:00E");
            GlobalFunction.ActiveSet = set;
            GlobalFunction.OptAyanamsaIndex = 0;
            GlobalFunction.OptRahu = false;
            return set;
        }

        [Fact]
        public void InitialiseGivesTheSiderealLahiriChart()
        {
            SetClass set = Chart();
            new Astronomy().Initialise(set.DOB, set.TOB, set.Latitude, set.Longitude, set.Zone, 0, 'L', false);
            // Reference values from swetest -sid1 (Lahiri) for the same instant and place.
            Assert.Equal(256.8599, set.PlanetDegree[1], 2);
            Assert.Equal(306.4653, set.PlanetDegree[2], 2);
            Assert.Equal(343.9085, set.PlanetDegree[0], 2);
            Assert.Equal(294.7264, set.PlanetDegree[8], 2);
            Assert.Equal(114.7264, set.PlanetDegree[9], 2);
            Assert.Equal((9, 11, 12), (set.Rasi[1], set.Rasi[2], set.Rasi[0]));
        }

        [Fact]
        public void SunAndMoonRiseAndSetOnTheLocalDate()
        {
            SetClass set = Chart();
            Astronomy astronomy = new Astronomy();
            double day = astronomy.Days(set.DOB, set.TOB);
            // swetest -rise: Sun 01:43:56 and 12:05:24 UT, Moon rises 04:36:45 UT.
            Assert.Equal(7 + 13 / 60.0 + 56 / 3600.0, astronomy.TimeNum(astronomy.SunRise(day)), 2);
            Assert.Equal(17 + 35 / 60.0 + 24 / 3600.0, astronomy.TimeNum(astronomy.SunSet(day)), 2);
            TmType moonRise = astronomy.MoonRise(set.DOB);
            Assert.Equal((10, 6), (moonRise.Hour, moonRise.Minute));
            // Sunrise of the date, even for a moment before it.
            TmType early = new TmType { Hour = 3 };
            Assert.Equal(astronomy.SunRise(day), astronomy.SunRise(astronomy.Days(set.DOB, early)), 6);
        }

        [Fact]
        public void DaysRoundTripsThroughTheDateAndTimeTypes()
        {
            SetClass set = Chart("29/02/2000", "23:59:00");
            GlobalFunction.OptCalculationMode = true;
            Astronomy astronomy = new Astronomy();
            double day = astronomy.Days(set.DOB, set.TOB);
            // 23:59 at +5:30 is 18:29 UT on the 59th day after 1 January 2000.
            Assert.Equal(59 + (18 + 29 / 60.0) / 24, day, 6);
            DtType date = default(DtType);
            TmType time = default(TmType);
            date.NumToDateType(day);
            time.NumToTimeType(day);
            Assert.Equal((29, 2, 2000, 23, 59), (date.Day, date.Month, date.Year, time.Hour, time.Minute));
        }

        [Fact]
        public void PositiveRemainderOfANegativeNumber()
        {
            Assert.Equal(6, Astronomy.abb(-1, 7));
            Assert.Equal(350, Astronomy.abb(-370, 360), 9);
        }
    }
}
