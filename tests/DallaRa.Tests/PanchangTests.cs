using System;
using System.Collections;
using System.Data;
using System.Linq;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // Reference values from swetest -sid1 (Lahiri) at 28:36N 77:12E (unless a test says otherwise), zone +5:30. The daily
    // panchang and the web-app entry read through the data service: stubs/start must be running.
    public class PanchangTests : IDisposable
    {
        // The SOAP client takes the process's configuration system: DataServiceTests gives it back.
        readonly DataServiceTests configuration = new DataServiceTests();

        public void Dispose()
        {
            configuration.Dispose();
        }

        private static string Row(DataTable table, string category, string name, string column)
        {
            return table.Select("Category='" + category + "' and Name='" + name + "'")[0][column].ToString();
        }

        [Fact]
        public void DailyPanchangGivesTheTithiNakshatraAndWeekdayAtSunrise()
        {
            AstronomyTests.Chart("01/01/2024");
            DataTable table = null;
            new Panchang().CallPanchDetailsForDailyPanchang(ref table);
            // Sunrise 01:44 UT: Sun 255.92, Moon 132.66: Krishna 5 (Moon - Sun 240 at 08:59 UT), Magha (until Moon
            // 133.33 at 03:06 UT), Monday.
            Assert.Equal(("2", "5", "14:29"), (Row(table, "Paksh", "Paksh", "Value"), Row(table, "Tithi", "Tithi", "Value"), Row(table, "Tithi", "Tithi", "Time")));
            Assert.Equal(("9", "08:36"), (Row(table, "Nakshatra", "Moon", "Value"), Row(table, "Nakshatra", "Moon", "Time")));
            Assert.Equal(("2", "07:13"), (Row(table, "Day", "Day", "Value"), Row(table, "SunRise", "SunRise", "Time")));
        }

        [Fact]
        public void DailyPanchangMarksAMonthWithoutASankrantiAsAdhik()
        {
            AstronomyTests.Chart("25/07/2023");
            DataTable table = null;
            new Panchang().CallPanchDetailsForDailyPanchang(ref table);
            // The new moons of 17 July (Sun 90.75) and 16 August 2023 (Sun 119.10) both fall in Cancer: adhik Shravana.
            Assert.Equal(("5", "1"), (Row(table, "Mah", "Mah", "Value"), Row(table, "Mah", "Mah", "Time")));
        }

        [Fact]
        public void GuruPushyaReportListsAThursdayWithTheMoonInPushyaOnly()
        {
            SetClass set = AstronomyTests.Chart("01/01/2024");
            new Panchang().CallGuruPushyaYogaReport(set.DOB, 1, out Hashtable days, out Hashtable start, out Hashtable end, out _, out _);
            // Thursdays: 18 January (Moon 2.1 at sunrise, Ashwini) is left out; on 25 January the Moon reaches Pushya
            // (93.33) at 02:46:34 UT and is still in it at the next sunrise.
            int[] listed = days.Values.Cast<DtType>().Select(d => d.Day).Distinct().ToArray();
            Assert.Equal(new[] { 25 }, listed);
            Assert.Equal(8 + 16 / 60.0 + 34 / 3600.0, (double)start.Values.Cast<object>().Single(), 2);
        }

        [Fact]
        public void IngressReportFindsTheSunEnteringCapricorn()
        {
            SetClass set = AstronomyTests.Chart("01/01/2024");
            new Panchang().CallPlanetRasiEntry(set.DOB, 1, false, 0, out Hashtable days, out Hashtable sign, out _, out _);
            // Sun 270.00 on 14 January 2024 at 21:13:45 UT, 02:43:45 on the 15th here.
            DtType date = default(DtType);
            TmType time = default(TmType);
            date.NumToDateType((double)days[0]);
            time.NumToTimeType((double)days[0]);
            Assert.Equal((15, 1, 2, 43, (byte)9), (date.Day, date.Month, time.Hour, time.Minute, (byte)sign[0]));
        }

        [Fact]
        public void IngressReportFindsARetrogradeCrossingOfAriesOnItsOwnDay()
        {
            SetClass set = AstronomyTests.Chart("15/03/2024");
            new Panchang().CallPlanetRasiEntry(set.DOB, 4, false, 0, out Hashtable days, out _, out Hashtable retro, out _);
            // Mercury reaches 0.00 going forward on 26 March 2024 and going back on 9 April at 16:11:17 UT.
            DtType date = default(DtType);
            date.NumToDateType((double)days[1]);
            Assert.Equal((9, 4, 0), (date.Day, date.Month, System.Convert.ToInt32(retro[1])));
            Assert.Equal(16 + 11 / 60.0 + 17 / 3600.0, ((double)days[1] - 8865) * 24, 2);
        }

        [Fact]
        public void AscendantTableHasTwelveRisingSignsAtThePlace()
        {
            SetClass set = AstronomyTests.Chart("31/01/2024");
            set.Latitude.StrToLatLongType("18:58:00N");
            set.Longitude.StrToLatLongType("72:50:00E");
            new Panchang().CallAscEndingReport(set.DOB, out Hashtable dates, out _, out Hashtable signs, out _, out _);
            double[] endings = (double[])signs[0];
            Assert.Equal(1, dates.Count);
            Assert.Equal(12, endings.Distinct().Count());
            // At 18:58N 72:50E the Ascendant reaches 30.00 (Aries ends) at 07:28:56 UT.
            Assert.Equal(12 + 58 / 60.0 + 56 / 3600.0, endings[0], 2);
        }

        [Fact]
        public void AscendantTableStartsAtSiderealTimeZeroInTheRightQuadrant()
        {
            SetClass set = AstronomyTests.Chart("01/01/2024");
            new Panchang().CallAscTable(set.DOB, out double[] siderealTimes, out double[] ascendants);
            // At 12:08:42 UT the ARMC is 0.03 and the Ascendant 78.07.
            Assert.Equal(0, siderealTimes[0]);
            Assert.InRange(ascendants[0], 77.97, 78.17);
        }

        [Fact]
        public void WebAppEntryWithAWrongVerificationCodeAnswersItsFixedDate()
        {
            string[] answer = new Panchang().CallPanchDetailsForWebApp(0, "15/07/2024", "12:00:00", "28:36:00N", "77:12:00E", "82:30:00E", 0, 'L', "wrong code", "", 0);
            // Refused: the panchang of 1 January 2015 (a Thursday, Shukla 11, Samvat 2071), not of the date asked.
            Assert.Contains("Day$5", answer);
            Assert.Contains("Chaitradi$Calendar@6;6,Samvat@6;2071", answer);
            Assert.StartsWith("Tithi$Tithi@11;", answer.Single(a => a.StartsWith("Tithi$")));
        }

        [Fact]
        public void CombustionOfJupiterSpansItsConjunctionWithTheSun()
        {
            SetClass set = AstronomyTests.Chart("01/01/2024");
            new Panchang().CallPlanetCombust(set.DOB, 5, out double[] days, out _);
            // Jupiter and the Sun meet on 18 May 2024 at 17h UT (day 8904.7); it sets into the Sun's glare before
            // and rises out of it after.
            Assert.InRange(days[0], 8904.7 - 30, 8904.7);
            Assert.InRange(days[1], 8904.7, 8904.7 + 30);
        }
    }
}
