using System;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // Charts through Astronomy.SetAstroData: stubs/start must be running.
    public class DashaTests : IDisposable
    {
        // The SOAP client takes the process's configuration system: DataServiceTests gives it back.
        readonly DataServiceTests configuration = new DataServiceTests();

        public void Dispose()
        {
            configuration.Dispose();
        }

        // 1 January 1990, 12:00, Delhi: the Moon at 306.47 degrees, in Dhanishta (nakshatra 23), 0.20 degrees before its end.
        internal static SetClass BirthChart(string date = "01/01/1990")
        {
            SetClass set = AstronomyTests.Chart(date);
            GlobalFunction.MaleSet = set;
            new Astronomy().SetAstroData();
            return set;
        }

        [Fact]
        public void VimshottariDashaAtBirthIsOfTheMoonsNakshatraLord()
        {
            BirthChart();
            new Dashas().CallDashaCalc(0, 0, 3, 0, out double[] values, out int periods);
            // Dhanishta's lord is Mars (3); 0.2014 of its 13.33 degrees leave 7 x 0.0151 years: 1 month 8 days.
            Assert.Equal((9, 3, 3), (periods, (int)values[14], (int)values[15]));
            Assert.Equal((0, 1, 8), ((int)values[6], (int)values[7], (int)values[8]));
            // The last antardasha of Mars's dasha, the Moon's (7 x 10 / 120 years), runs at birth.
            Assert.Equal(2, (int)values[16]);
        }

        [Fact]
        public void AshtottariCountsFromArdraWithItsOwnLordsAndYears()
        {
            BirthChart();
            GlobalFunction.OptAshtottariMode = 0;
            new Dashas().CallDashaCalc(0, 0, 2, 3, out double[] values, out int periods);
            // 306.47 - 66.67 = 239.80 lies in Jupiter's 40 degrees (226.67 to 266.67): 26.87 / 40 of 19 years left.
            Assert.Equal((8, 5, 108), (periods, (int)values[14], (int)values[10]));
            Assert.Equal((12, 9), ((int)values[6], (int)values[7]));
        }

        // 15/08/1975 14:20, Mumbai: the Moon at 224.11451, in Anuradha, 2.552 of its 13.333 degrees still to run.
        private static (double[] dashas, double[] app) BalanceAtBirth(int dasha)
        {
            SetClass set = AstrologyTests.Mumbai("15/08/1975", "14:20:00");
            new Dashas().CallDashaCalc(0, 0, 2, dasha, out double[] values, out _);
            new DashasApp().CallDashaCalc(0, 0, 2, dasha, set.PlanetDegree, set.Rasi, set.DOB, set.TOB, set.DOB, 0, set.dLongitude, set.dZone, set.dLatitude, set.TCor, set.Zone, set.Longitude, set.Latitude, out double[] app, out _);
            return (values, app);
        }

        [Fact]
        public void ShatabdikaCountsFromRevatisStart()
        {
            // Revati begins at 346.67: Anuradha is the 4th of a 7-nakshatra round from it, Mercury's 10 years.
            var (dashas, app) = BalanceAtBirth(5);
            Assert.Equal((4, 699.13), (dashas[14], Math.Round(dashas[5], 2)));
            Assert.Equal((4, 699.13), (app[14], Math.Round(app[5], 2)));
        }

        [Fact]
        public void DwadashottariBalanceIsThePartOfTheNakshatraStillToRun()
        {
            // Counted back from Revati, Anuradha falls to Ketu (9), 11 years: 2.552 / 13.333 of them remain.
            var (dashas, app) = BalanceAtBirth(2);
            Assert.Equal((9, 769.05), (dashas[14], Math.Round(dashas[5], 2)));
            Assert.Equal((9, 769.05), (app[14], Math.Round(app[5], 2)));
        }

        [Fact]
        public void PredictionIsOfTheDashaSystemAskedFor()
        {
            // Shatabdika (5) runs Mercury's dasha at birth (see above); the default Vimshottari would run Saturn's (7).
            SetClass set = AstrologyTests.Mumbai("15/08/1975", "14:20:00");
            DashasApp app = new DashasApp();
            app.CallDashaPredictionCalc(2, 5, set.PlanetDegree, set.Rasi, set.DOB, set.TOB, set.DOB, 0, out double[] values, out _, out _, out _);
            Assert.Equal(4, values[14]);
            app.CallDashaPredictionCalc(2, 5, set.PlanetDegree, set.Rasi, set.DOB, set.TOB, set.DOB, 0, out values, out _, out _, out _, 0);
            Assert.Equal(4, values[14]);
        }

        [Fact]
        public void AntardashaLastsItsShareOfAYear()
        {
            // Mars's 7 years times the Moon's 10 / 120: 0.5833 years, 7 months.
            SetClass set = BirthChart();
            new Dashas().CallDashaCalc(0, 0, 3, 0, out double[] values, out _);
            new DashasApp().CallDashaCalc(0, 0, 3, 0, set.PlanetDegree, set.Rasi, set.DOB, set.TOB, set.DOB, 0, set.dLongitude, set.dZone, set.dLatitude, set.TCor, set.Zone, set.Longitude, set.Latitude, out double[] app, out _);
            Assert.Equal((213.06, 0, 7), (Math.Round(values[0], 2), (int)values[1], (int)values[2]));
            Assert.Equal((213.06, 0, 7), (Math.Round(app[0], 2), (int)app[1], (int)app[2]));
        }
    }
}
