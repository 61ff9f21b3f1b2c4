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
        public void IngressReportGivesTheSignEnteredOnABackwardCrossing()
        {
            // Bengaluru, 2031: Jupiter goes back over 240.00 on 14 June (03:27 here), mean Rahu over 210.00 on 31 July.
            SetClass set = AstronomyTests.Chart("01/01/2031", "12:00:00", "12:58:00N", "77:35:00E", "82:30:00E");
            new Panchang().CallPlanetRasiEntry(set.DOB, 5, false, 0, out _, out Hashtable jupiter, out _, out _);
            new Panchang().CallPlanetRasiEntry(set.DOB, 8, false, 0, out _, out Hashtable rahu, out _, out _);
            Assert.Equal(((byte)7, (byte)6), ((byte)jupiter[1], (byte)rahu[0]));
        }

        [Fact]
        public void CharanReportGivesTheQuarterOfEachStation()
        {
            // Mercury stands still at 3.02 on 2 April 2024 (Ashwini, quarter 0 of 0-3) and at 351.79 on 25 April (Revati
            // from 346.67, quarter 1).
            SetClass set = AstronomyTests.Chart("15/03/2024");
            new Panchang().CallPlanetCharanEntry(set.DOB, 4, true, 4, out _, out _, out _, out Hashtable nakshatra, out Hashtable charan);
            Assert.Equal(((byte)0, 0, (byte)26, 1), ((byte)nakshatra[0], (int)charan[0], (byte)nakshatra[1], (int)charan[1]));
        }

        [Fact]
        public void TithiTableStartsOnTheDateAsked()
        {
            // Chennai, Friday 12 February 2027: Shukla 6 at sunrise until Moon - Sun 72.00 at 21:29:49 UT (26:59:49 here).
            SetClass set = AstronomyTests.Chart("12/02/2027", "12:00:00", "13:05:00N", "80:17:00E", "82:30:00E");
            new Panchang().CallPanchTithi(set.DOB, out short[][] days, out double[] endings);
            Assert.Equal((12, 5, 6), (days[0][0], days[0][1], days[0][4]));
            Assert.Equal(26 + 59 / 60.0 + 49 / 3600.0, endings[0], 2);
        }

        [Fact]
        public void CompleteCalendarKeepsADaysSolarValuesOnItsOwnRowAfterASkippedTithi()
        {
            // Chennai, February 2027: a tithi is skipped on the 21st; its extra row, dated the 20th, has no solar values.
            SetClass set = AstronomyTests.Chart("01/02/2027", "12:00:00", "13:05:00N", "80:17:00E", "82:30:00E");
            DataRow[] rows = new Panchang().CallPanchCompleteCalendar(set.DOB).Select("Date=20 or Date=21");
            Assert.Equal(DBNull.Value, rows[1]["NatMah"]);
            Assert.Equal((12, 2), ((int)rows[2]["NatMah"], (int)rows[2]["NatTithi"]));
        }

        [Fact]
        public void CompleteCalendarCountsTheDarkHalfOnceAfterASkippedTithi()
        {
            // New York, 25 September 2019: Moon - Sun 313.20 at sunrise (10:46 UT), tithi 27, after a skipped one.
            SetClass set = AstronomyTests.Chart("01/09/2019", "12:00:00", "40:43:00N", "74:00:00W", "75:00:00W");
            DataRow row = new Panchang().CallPanchCompleteCalendar(set.DOB).Select("Date=25").Last();
            Assert.Equal((27, 27), ((int)row["ChTithi"], (int)row["KrTithi"]));
        }

        [Fact]
        public void NewMoonBeforeSunriseIsListedOnItsOwnDateAndHour()
        {
            // Bengaluru: Moon - Sun 0.00 on 19 June 2031 at 22:24 UT, 03:54 on the 20th here.
            SetClass set = AstronomyTests.Chart("01/01/2031", "12:00:00", "12:58:00N", "77:35:00E", "82:30:00E");
            new Panchang().CallFullMoonNewMoonReport(set.DOB, out Hashtable newMoons, out _, out Hashtable days);
            int june = newMoons.Keys.Cast<int>().Single(k => ((DtType)days[k]).Month == 6);
            Assert.Equal(20, ((DtType)days[june]).Day);
            Assert.Equal(3 + 54 / 60.0, (double)newMoons[june], 1);
        }

        [Fact]
        public void PlanetEntryReportCoversTheWholeYear()
        {
            SetClass set = AstronomyTests.Chart("01/01/2031");
            new Panchang().CallPlanetentryReport(set.DOB, out _, out _, out _, out _, out _, out _, out _, out _, out DateTime[] dates);
            Assert.Equal(new DateTime(2031, 12, 31), dates.Last());
        }

        [Fact]
        public void AscendantEndingsRunToTheLastDayOfAShortFebruary()
        {
            SetClass set = AstronomyTests.Chart("15/02/2029");
            new Panchang().CallAscEnding1Report(set.DOB, out Hashtable days, out _, out _, out _, out _);
            Assert.Equal((14, "28/02/2029"), (days.Count, days[13]));
        }

        [Fact]
        public void AscendantTableHasTwelveRisingSignsAtThePlace()
        {
            SetClass set = AstronomyTests.Chart("31/01/2024", "12:00:00", "18:58:00N", "72:50:00E");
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

        [Fact]
        public void SiddhiNakshatraReportOfAMonthEndsOnItsLastDay()
        {
            // Tuesday 1 February 2028: the Moon is in Uttara Bhadrapada (346.67) until 02:13 UT, a day after January.
            SetClass set = AstronomyTests.Chart("01/01/2028");
            new Panchang().CallSiddhiNakshatraYogaReport(set.DOB, 1, out Hashtable days, out _, out _, out _, out _);
            Assert.Equal(new[] { 1 }, days.Values.Cast<DtType>().Select(d => d.Month).Distinct());
        }

        [Fact]
        public void AmritYogaReportsSeeATithiSkippedAcrossThePakshaBoundary()
        {
            // Saturday 22 June 2024: Purnima at sunrise ends at 01:08 UT (06:38 here), Krishna 1 at 23:45 UT, before the
            // next sunrise.
            SetClass set = AstronomyTests.Chart("01/06/2024");
            new Panchang().CallAmritYogaReport(set.DOB, 1, out Hashtable days, out Hashtable start, out _, out _, out _);
            DtType day = AstronomyTests.Chart("22/06/2024").DOB;
            new Panchang().CallAmritYogaReport_FP(day, day, out Hashtable days1, out Hashtable start1, out _, out _, out _);
            Assert.Equal(6 + 38 / 60.0, (double)start[days.Keys.Cast<int>().Single(k => ((DtType)days[k]).Day == 22 && start.Contains(k))], 1);
            Assert.Equal(6 + 38 / 60.0, (double)start1.Values.Cast<object>().Single(), 1);
        }

        [Fact]
        public void TripushkarYogaNeedsABhadraTithiInItsWindow()
        {
            // Tuesday 29 March 2033, Moon in Purva Bhadrapada from 00:55 UT: Krishna 13 to Amavasya, no Bhadra tithi, run then.
            DtType day = AstronomyTests.Chart("29/03/2033").DOB;
            new Panchang().CallTripushkarYogaReport_FP(day, day, out Hashtable days, out _, out _, out _, out _);
            Assert.Empty(days);
        }

        [Fact]
        public void MonthlyEphemeridesRunTwelveMonthsFromAnyDay()
        {
            SetClass set = AstronomyTests.Chart("31/03/2024");
            Panchang panchang = new Panchang();
            panchang.CallEphemeriesReportTamilKerala(set.DOB, out _, out _, out _, out _, out _, out _, out _, out _, out DateTime[] tamil, out _, out _);
            panchang.CallEphemeriesReportBen(set.DOB, out _, out _, out _, out _, out _, out _, out _, out _, out DateTime[] bengali);
            DateTime[] months = Enumerable.Range(0, 12).Select(i => new DateTime(2024, 3, 31).AddMonths(i)).ToArray();
            Assert.Equal(months, tamil);
            Assert.Equal(months, bengali);
        }

        [Fact]
        public void EphemerisOfTheAyanamsaAloneListsItsTenDays()
        {
            SetClass set = AstronomyTests.Chart("01/01/2024");
            new Panchang().CallEphemeriesOthers(set.DOB, 14, out _, out _, out byte[] dates, out _, out _, out _, out _, out _, out byte[] weekdays);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, dates.Take(10));
            Assert.Equal((byte)3, weekdays[9]);
        }
    }
}
