using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class AstronomyTests
    {
        // 1 January 1990, 12:00 at zone +5:30 (06:30 UT), 28:36N 77:12E, unless a test gives another date, time or place.
        internal static SetClass Chart(string date = "01/01/1990", string time = "12:00:00", string latitude = "28:36:00N", string longitude = "77:12:00E", string zone = "82:30:00E")
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType(time);
            set.Latitude.StrToLatLongType(latitude);
            set.Longitude.StrToLatLongType(longitude);
            set.Zone.StrToLatLongType(zone);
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
        public void InitialiseCastsTheCuspsAtThePlaceItIsGiven()
        {
            SetClass set = Chart();
            LatLongType latitude = new LatLongType(), longitude = new LatLongType();
            latitude.StrToLatLongType("19:04:00N");
            longitude.StrToLatLongType("72:52:00E");
            new Astronomy().Initialise(new DtType { Day = 14, Month = 3, Year = 1978 }, new TmType { Hour = 6, Minute = 20 }, latitude, longitude, set.Zone, 0, 'L', false);
            // libswe, Placidus and Lahiri, for 14 March 1978 06:20 at +5:30 in Mumbai.
            Assert.Equal(319.458, set.Cusp[1], 2);
            Assert.Equal(234.172, set.Cusp[10], 2);
        }

        [Fact]
        public void SaturnNineDegreesFromTheSunIsCombust()
        {
            SetClass set = Chart("17/11/1956", "15:37:07", "35:00:00N", "128:14:24E", "135:00:00E");
            new Astronomy().Initialise(set.DOB, set.TOB, set.Latitude, set.Longitude, set.Zone, 0, 'L', false);
            // Saturn 9.2 deg from the Sun, which stands 8.5 deg below the horizon when Saturn sets.
            Assert.Equal(1, set.Combust[7]);
        }

        [Fact]
        public void HeliocentricSunRowIsTheEarth()
        {
            Chart();
            new Astrology().CallLatDistSpeedCalc(2, out double[] latitude, out double[] distance, out double[] speed);
            // libswe: the Earth seen from the Sun, 0.98333 AU away and moving 1.0195 deg a day.
            Assert.Equal((0d, 0.98333, 1.0195), (System.Math.Round(latitude[1], 4), System.Math.Round(distance[1], 5), System.Math.Round(speed[1], 4)));
        }

        [Fact]
        public void PositiveRemainderOfANegativeNumber()
        {
            Assert.Equal(6, Astronomy.Modulo(-1, 7));
            Assert.Equal(350, Astronomy.Modulo(-370, 360), 9);
        }
    }

    // Charts that read the ayanamsa table or the data service.
    public class AstronomyChartTests : ChartJobTests
    {
        [Fact]
        public void FirstChartWithACustomAyanamsaReadsItsTable()
        {
            SetClass set = AstronomyTests.Chart("27/02/1995", "14:05:00", "26:12:00S", "28:03:00E", "30:00:00E");
            // Raman (index 1) in a process that has not read the table yet; libswe gives the MC at 344.359.
            GlobalFunction.OptAyanamsaIndex = 1;
            GlobalFunction.AyanamsaCodes = null;
            GlobalFunction.AyanamsaDates = null;
            new Astronomy().SetAstroData();
            Assert.Equal(344.36, set.Cusp[10], 2);
            GlobalFunction.AyanamsaCodes = null;
            GlobalFunction.AyanamsaDates = null;
            new Astronomy().Initialise(set.DOB, set.TOB, set.Latitude, set.Longitude, set.Zone, 0, 'L', false);
            GlobalFunction.OptAyanamsaIndex = 0;
            Assert.Equal(344.36, set.Cusp[10], 2);
        }

        [Fact]
        public void AriesIngressChartIsCastAtOrAfterTheCrossing()
        {
            GlobalFunction.gPackageType = 13;
            SetClass set = AstronomyTests.Chart("01/01/2004");
            new LeoChart().ShowChart(1, out byte[] signs, out _, out _);
            // libswe: the sidereal Sun enters Aries on 13 April 2004 at 12:32:20.4 UT, 18:02:20.4 at +5:30.
            Assert.Equal((13, 4, 18, 2, 21), (set.DOB.Day, set.DOB.Month, set.TOB.Hour, set.TOB.Minute, set.TOB.Second));
            Assert.Equal((1, 0d), ((int)signs[1], System.Math.Round(set.PlanetDegree[1], 3)));
        }

        [Fact]
        public void CheshtaBalaTakesTheMeanPlanetsOfTheDate()
        {
            SetClass set = Cast();
            new Jamini().CallRashmiCalc(out _, out _);
            // Mean Sun 256.94 and mean Mars 217.83 (Meeus' mean elements less libswe's Lahiri 23.72), true Mars
            // 226.118: a third of the mean Sun's distance from the middle of mean and true Mars.
            Assert.Equal((256.94 - (217.83 + 226.118) / 2) / 3, set.SHAD[15][3], 1.0);
        }

        [Fact]
        public void MoonSetOfADayWhenTheMoonRisesAgainInTheEvening()
        {
            // 12 January 1990, the day after the full Moon: it sets at 08:05 (libswe) and rises after sunset.
            Cast();
            DtType day = new DtType();
            day.StrToDtType("12/01/1990");
            Assert.InRange(new Astronomy().MoonSetInDouble(day), 8.0, 8.2);
        }

        [Fact]
        public void TraditionalAscendantOfAnAfternoonKeepsItsDegreeInTheSign()
        {
            // SunCalculation's Ascendant at 16:00 stays within 2 degrees of libswe's 56.11.
            SetClass set = Cast("16:00:00");
            Assert.InRange(GlobalFunction.SunCalculator.CalcAscendant(set.DayNum), 54.1, 58.1);
        }
    }
}
