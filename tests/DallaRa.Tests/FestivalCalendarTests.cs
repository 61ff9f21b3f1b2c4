using System;
using System.Collections;
using System.Linq;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // These read the festival rules and the transit span through the data service: stubs/start must be running.
    // Place: 28:36N 77:12E, zone +5:30. Reference values from swetest -sid1 (Lahiri) at that place's sunrise or sunset.
    public class FestivalCalendarTests : IClassFixture<FestivalCalendarTests.Festivals2024>, IDisposable
    {
        static DtType Date(int day, int month, int year) => new DtType { Day = day, Month = month, Year = year };

        static Panchang NewPanchang(byte calendarMode = 6)
        {
            AstronomyTests.Chart("01/01/2024");
            new Astronomy().SetAstroData();   // as a program casts it: the sunrises read its longitude and latitude
            GlobalFunction.OptCalanderMode = calendarMode;
            return new Panchang();
        }

        // The festival report of 2024 from db/NorlelioMaster.sql's set "Festivals": "text dd/mm/yyyy weekday" lines.
        public class Festivals2024
        {
            public readonly string[] Lines;

            public Festivals2024()
            {
                // DataServiceTests keeps the process's configuration system before the first SOAP call swaps it.
                new DataServiceTests().Dispose();
                int count = NewPanchang().PanchangYearlyFestivalReport(Date(1, 1, 2024), "Festivals", 2, out Hashtable names, out Hashtable dates, out _, out _, out Hashtable weekdays, 0);
                Lines = Enumerable.Range(0, count).Select(i => names[i] + " " + dates[i] + " " + weekdays[i]).ToArray();
            }
        }

        readonly string[] festivals;
        readonly DataServiceTests configuration = new DataServiceTests();

        public FestivalCalendarTests(Festivals2024 year)
        {
            festivals = year.Lines;
        }

        public void Dispose()
        {
            configuration.Dispose();
        }

        string[] DatesOf(string festival) => festivals.Where(l => l.StartsWith(festival + " ")).Select(l => l.Substring(festival.Length + 1)).ToArray();

        [Fact]
        public void TithiFestivalFallsOnTheDayWhoseSunriseHasTheTithi()
        {
            // Moon - Sun at sunrise: 92.46 deg (tithi 8) on 16 April, 103.68 (tithi 9) on 17 April, a Wednesday.
            Assert.Equal(new[] { "17/04/2024 3" }, DatesOf("Event on tithi 9 of lunar month 1"));
        }

        [Fact]
        public void SolarIngressFestivalFallsOnTheFirstDayWhoseSunriseFollowsIt()
        {
            // The Sun at sunrise: 269.17 deg on 14 January, 270.19 on 15 January; 359.38 on 13 April, 0.36 on 14 April.
            Assert.Equal(new[] { "15/01/2024 1" }, DatesOf("Event on the Sun's entry into sign 10"));
            Assert.Equal(new[] { "14/04/2024 0" }, DatesOf("Event on the Sun's entry into sign 1"));
        }

        [Fact]
        public void DayReportFindsTheSolarIngressBeforeItsSunrise()
        {
            // The Sun enters sign 10 before sunrise on 15 January (see above); the day report searches from before it.
            int count = NewPanchang().PanchangMonthWise(Date(15, 1, 2024), "Festivals", 0, out Hashtable names, out Hashtable dates, out _, out _, out _, 0);
            Assert.Equal(1, count);
            Assert.Equal(("Event on the Sun's entry into sign 10", "15/01/2024"), (names[0], dates[0]));
        }

        [Fact]
        public void SixteenMonthReportReachesTheNextYearsFestival()
        {
            // Moon - Sun at sunrise on 5 and 6 April 2025: 89.15 and 101.37 deg.
            int count = NewPanchang().PanchangYearlyFestivalReport(Date(1, 1, 2024), "Festivals", 3, out Hashtable names, out Hashtable dates, out _, out _, out _, 0);
            Assert.Equal(new[] { "17/04/2024", "06/04/2025" }, Enumerable.Range(0, count).Where(i => (string)names[i] == "Event on tithi 9 of lunar month 1").Select(i => dates[i]));
        }

        [Fact]
        public void SixteenMonthReportLeavesTheProgramsAyanamsaAsItWas()
        {
            Panchang panchang = NewPanchang();
            char name = GlobalFunction.OptAyanamsaName;
            GlobalFunction.OptAyanamsaIndex = 2;
            try
            {
                panchang.PanchangYearlyFestivalReport(Date(1, 1, 2024), "Festivals", 3, out _, out _, out _, out _, out _, 0);
                Assert.Equal(2, GlobalFunction.OptAyanamsaIndex);
            }
            finally
            {
                GlobalFunction.OptAyanamsaIndex = 0;
                GlobalFunction.OptAyanamsaName = name;
            }
        }

        [Fact]
        public void HijriDateFestivalIsFoundFromTheStartOfTheReport()
        {
            // Moon - Sun reaches 8 deg at 20:20 IST on 6 July 2024, after sunset; on 7 July the Moon sets 87 minutes after
            // the Sun, more than 45, so day 1 of Hijri month 1 of 1446 is listed on 7 July, whose evening begins it.
            // The report starts on 1 July.
            int count = NewPanchang().PanchangYearlyFestivalReport(Date(15, 7, 2024), "Muslim calendar", 2, out Hashtable names, out Hashtable dates, out Hashtable years, out _, out _, 0);
            Assert.Equal(1, count);
            Assert.Equal(("07/07/2024", "1446"), (dates[0], years[0]));
        }

        static string[] HijriNewYearsFromJune2024(string set)
        {
            int count = new Panchang().PanchangYearlyFestivalReport(Date(1, 6, 2024), set, 3, out Hashtable names, out Hashtable dates, out _, out _, out _, 0);
            return Enumerable.Range(0, count).Where(i => ((string)names[i]).StartsWith("Event on day 1 of Hijri month 1")).Select(i => (string)dates[i]).ToArray();
        }

        [Fact]
        public void FestivalOfAPlaceIsFoundThereInEachYearOfTheReport()
        {
            // The events of the set "Events at Tokyo" (a Hijri date and a solar ingress) name Tokyo as their place. The
            // program's place is Delhi, where the Hijri rule gives 07/07/2024 and 26/06/2025; it is Delhi again after.
            NewPanchang();
            string[] atItsPlace = HijriNewYearsFromJune2024("Events at Tokyo");
            Assert.Equal(77.2, GlobalFunction.ActiveSet.dLongitude, 6);
            AstronomyTests.Chart("01/01/2024", "12:00:00", "35:41:00N", "139:41:00E", "135:00:00E");
            new Astronomy().SetAstroData();
            Assert.Equal(new[] { "08/07/2024", "27/06/2025" }, HijriNewYearsFromJune2024("Muslim calendar"));
            Assert.Equal(new[] { "08/07/2024", "27/06/2025" }, atItsPlace);
        }

        [Fact]
        public void WeekdayFestivalMovesToItsWeekdayInTheWeekOfItsTithi()
        {
            // Tithi 8 first holds at sunrise on Sunday 14 July (90.56 deg); tithi 14 on Wednesday 16 October (159.55 deg).
            Assert.Equal(new[] { "15/07/2024 1" }, DatesOf("Event on the Monday of the week of the first tithi 8 from 1 July"));
            Assert.Equal(new[] { "13/10/2024 0" }, DatesOf("Event on the Sunday of the week of the first tithi 14 from 1 October"));
        }

        [Fact]
        public void NakshatraFestivalFallsOnEachDayWhoseSunsetHasTheMoonInRohini()
        {
            // Rohini is 40 to 53.33 deg. The Moon at sunset: 34.91 on 20 January, 47.94 on 21 January; 31.94 on
            // 16 February, 45.15 on 17 February.
            string[] dates = DatesOf("Event on the day whose sunset has the Moon in Rohini");
            Assert.Equal(new[] { "21/01/2024 0", "17/02/2024 6" }, dates.Take(2));
            Assert.Equal(13, dates.Length);
        }

        [Fact]
        public void GroupReportListsTheFestivalsOfItsGroupOnly()
        {
            int count = NewPanchang().PanchangGroupWise(Date(1, 1, 2024), "Festivals", 2, 3, out Hashtable names, out Hashtable dates, out _, out _, out _, 0);
            Assert.Equal(new[] { "15/01/2024", "14/04/2024" }, Enumerable.Range(0, count).Select(i => dates[i]));
            Assert.Equal("Event on the Sun's entry into sign 1", names[1]);
        }

        [Fact]
        public void YearOutsideTheTransitSpanHasNoFestivals()
        {
            int count = NewPanchang().PanchangYearlyFestivalReport(Date(1, 1, 2040), "Festivals", 2, out Hashtable names, out _, out _, out _, out _, 0);
            Assert.Equal(0, count);
            Assert.Empty(names);
        }

        [Fact]
        public void TwentyNinthOfFebruaryFallsInTheLeapYearOfTheRangeAndTheThirtiethIsReported()
        {
            // A fixed-date event (category 1) on 29 February: the year from 1 March 2023 holds 29 February 2024.
            int count = NewPanchang().PanchangFestivalWise_Jain(Date(1, 3, 2023), 229, 1, 101, "", out Hashtable dates);
            Assert.Equal((1, "29/02/2024"), (count, dates[0]));
            Assert.Throws<ArgumentOutOfRangeException>(() => NewPanchang().PanchangFestivalWise_Jain(Date(1, 3, 2023), 230, 1, 101, "", out _));
            Assert.Throws<ArgumentOutOfRangeException>(() => NewPanchang().PanchangFestivalWise(Date(1, 3, 2023), 230, 1, 101, "", out _));
        }

        [Fact]
        public void MonthOfATithiIsMinusOneWhenTheRangeLacksIt()
        {
            // Tithi 9 of Chaitra (Mah 0) is 17 April 2024 (see above); Moon - Sun is 263.94 deg at sunrise on 1 May 2024
            // and 276.89 on 2 May: tithis 22 to 24.
            Panchang panchang = NewPanchang();
            Assert.Equal(0, panchang.GetMahOnTithi(Date(1, 4, 2024), Date(23, 4, 2024), 9));
            Assert.Equal(-1, panchang.GetMahOnTithi(Date(1, 5, 2024), Date(2, 5, 2024), 9));
        }

        [Fact]
        public void LunarDateConvertsToTheGregorianDayAndBack()
        {
            Panchang panchang = NewPanchang();
            // 26 March 2024 is Chaitra Krishna 1 (188.07 deg at sunrise). Its tithi in the next month, Vaishakha, begins
            // at the full moon before sunrise on 24 April: 169.08 deg at sunrise on 23 April, 180.21 on 24 April.
            DtType date = panchang.CalendarLunarToGregorian(Date(26, 3, 2024), 2, 0);
            Assert.Equal("24/04/2024", date.DateToStr());
            panchang.GetMah(date, out int month, out int adhik, out int tithi, out int paksh);
            panchang.GetSamvat(date, out int samvat, out _);
            Assert.Equal((2, 0, 1, 2, 2081), (month, adhik, tithi, paksh, samvat));
            // Samvat 2082 begins with the first sunrise after the new moon: 354.00 deg on 29 March 2025, 8.10 on 30 March.
            Assert.Equal("30/03/2025", panchang.GetStartDateOfSamvat(date, 2082).DateToStr());
        }

        [Fact]
        public void LunarMonthListingSpansTheMonthFromKrishna1ToPurnima()
        {
            // Chaitra of Samvat 2080/2081: Krishna 1 at sunrise on 26 March (188.07 deg), Purnima on 23 April (169.08).
            int count = NewPanchang().PanchangMahWise(Date(1, 4, 2024), "Festivals", out Hashtable names, out Hashtable dates, out _, out _, out _, out DtType start, out DtType end, 1, 0);
            Assert.Equal(("26/03/2024", "23/04/2024"), (start.DateToStr(), end.DateToStr()));
            Assert.Contains(Enumerable.Range(0, count), i => (string)names[i] == "Event on tithi 9 of lunar month 1" && (string)dates[i] == "17/04/2024");
        }

        [Fact]
        public void MuslimCalendarListsTwelveMonthsOfAYear()
        {
            int count = NewPanchang().PanchangMuslimCalendar_1(Date(1, 1, 2024), "Muslim calendar", 2, out Hashtable months, out Hashtable dates, out Hashtable years, out _, out _, 0);
            Assert.Equal(12, count);
            Assert.Equal(Enumerable.Range(0, 12).Select(i => i.ToString()), Enumerable.Range(0, 12).Select(i => months[i].ToString()));
            Assert.All(Enumerable.Range(0, 12), i => Assert.Equal("1446", years[i]));
            // The month begins on the first day whose sunrise has Moon - Sun past 24 deg: 12.52 on 7 July, 24.24 on 8 July.
            Assert.Equal("08/07/2024", dates[0]);
        }

        [Fact]
        public void SamvatStartAndListingFollowTheChaitraSamvatOfTheSolarMode()
        {
            // Mode 0 numbers the samvat from Chaitra. 2081 begins on 9 April 2024 (new moon 23:51 IST on 8 April), 2080 on
            // 22 March 2023 (new moon 22:53 IST on 21 March); 2080 ends with Phalguna, after 8 March 2024.
            Panchang panchang = NewPanchang(0);
            panchang.GetSamvat(Date(9, 4, 2024), out int samvat, out _);
            Assert.Equal((2081, "09/04/2024"), (samvat, panchang.GetStartDateOfSamvat(Date(9, 4, 2024), samvat).DateToStr()));
            NewPanchang(0).PanchangSamvatWise("Festivals", out Hashtable names, out Hashtable dates, out _, out _, out _, out DtType start, 2080, 0);
            Assert.Equal("22/03/2023", start.DateToStr());
            Assert.Contains(dates.Keys.Cast<int>(), i => (string)names[i] == "Event on tithi 29 of lunar month 11 at midnight" && (string)dates[i] == "08/03/2024");
        }

        [Fact]
        public void LunarMonthOverloadsTakeTheMonthGiven()
        {
            // Shukla 1 of month 5 of samvat 2081: new moon 16:43 IST on 4 August 2024, 6.21 deg at sunrise on 5 August. Of
            // month 9: new moon 11:51 IST on 1 December 2024; the day overload gives that instant plus one day.
            Panchang panchang = NewPanchang();
            panchang.GetSamvat(Date(9, 4, 2024), out int samvat, out _);
            panchang.GetStartDateOfSamvat(Date(9, 4, 2024), samvat);
            Assert.Equal("05/08/2024", panchang.CalendarLunarToGregorian(5).DateToStr());
            panchang.CalendarLunarToGregorian(9, out double days);
            DtType newMoon = default;
            newMoon.NumToDateType(days - 1);
            Assert.Equal("01/12/2024", newMoon.DateToStr());
        }

        [Fact]
        public void TithiThatHoldsAtNoSunriseFallsOnTheDayItRuns()
        {
            // Chaitra shukla 1 of samvat 2083 runs from 06:53 on 19 March 2026 (sunrise 06:27) to 04:52 on 20 March
            // (sunrise 06:26, 12.86 deg).
            Panchang panchang = NewPanchang();
            panchang.GetSamvat(Date(20, 3, 2026), out int samvat, out _);
            Assert.Equal((2083, "19/03/2026"), (samvat, panchang.GetStartDateOfSamvat(Date(20, 3, 2026), samvat).DateToStr()));
        }

        [Fact]
        public void AdhikFlagOfADarkHalfDayIsThatOfTheAmantaMonthHoldingIt()
        {
            // The amanta month from the new moon of 18 July 2023 (Sun 90.75 deg) to that of 16 August (119.10) has no
            // sankranti: adhik. 10 July (tithi 23) lies in the month before it, 5 August (tithi 19) in it.
            Panchang panchang = NewPanchang();
            panchang.GetMah(Date(10, 7, 2023), out int month, out int adhik, out _, out _);
            Assert.Equal((5, 0), (month, adhik));
            panchang.GetMah(Date(5, 8, 2023), out month, out adhik, out _, out _);
            Assert.Equal((5, 1), (month, adhik));
        }

        static string[] MuslimMonthStarts(DtType from)
        {
            byte month = 0;
            Panchang panchang = NewPanchang();
            panchang.PanchangMuslimCalendar(new Astronomy().Days(from, new TmType { Hour = 12 }), "Muslim calendar", ref month, true, out Hashtable months, out Hashtable dates, out _, out _, out _, 0);
            return Enumerable.Range(0, dates.Count).Select(i => months[i] + " " + dates[i]).ToArray();
        }

        [Fact]
        public void MuslimMonthStartsTheDayAfterTheCrescentUnlessTheMoonSetsWithin45MinutesOfTheSun()
        {
            // Moon - Sun reaches 8 deg at 03:59 IST on 11 March 2024; that evening the Moon sets 73 minutes after the Sun.
            Assert.Equal("8 12/03/2024", MuslimMonthStarts(Date(1, 3, 2024))[0]);
        }

        [Fact]
        public void MuslimCalendarLabelsItsFirstRowWithTheMonthFound()
        {
            // Rajab (6): 8 deg on the evening of 31 December 2024, so it starts on 2 January; Sha'ban (7): 8 deg at 08:51 IST on
            // 30 January.
            Assert.Equal(new[] { "6 02/01/2025", "7 31/01/2025" }, MuslimMonthStarts(Date(1, 1, 2025)).Take(2));
        }

        [Fact]
        public void MuslimCalendarOfAMonthListsTheMonthStartInIt()
        {
            int count = NewPanchang().PanchangMuslimCalendar_1(Date(1, 3, 2024), "Muslim calendar", 1, out Hashtable months, out Hashtable dates, out _, out _, out _, 0);
            Assert.Equal((1, "8", "12/03/2024"), (count, months[0], dates[0]));
        }
    }
}
