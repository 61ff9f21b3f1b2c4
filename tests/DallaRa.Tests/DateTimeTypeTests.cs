/*
 * Tests of the date, time and place value types: day numbers turned into local date and clock
 * time, AM/PM parsing, seconds kept from fractional values, latitude and longitude parsing, and
 * date strings round-tripped. The assembly attribute turns off parallel runs across the whole test
 * assembly, which the static GlobalFunction settings shared by all these tests need.
 */
using DallaRa;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DallaRa.Tests
{
    public class DateTimeTypeTests
    {
        [Fact]
        public void DayNumberTurnsIntoTheLocalDateAndClockTime()
        {
            // The conversion takes its zone from the active set: 82.5 degrees / 15 gives 5.5
            // hours.
            GlobalFunction.ActiveSet = new SetClass { dZone = 82.5 };
            GlobalFunction.OptCalculationMode = true;
            // Day 0.8 is 2000-01-01 19:12 UT, which is already 00:42 on the 2nd at zone +5:30.
            DtType date = default(DtType);
            TmType time = default(TmType);
            date.NumToDateType(0.8);
            time.NumToTimeType(0.8);
            Assert.Equal((2, 1, 2000), (date.Day, date.Month, date.Year));
            Assert.Equal((0, 42, 0), (time.Hour, time.Minute, time.Second));
        }

        [Fact]
        public void TwelveAmIsTheHourAfterMidnightAndTwelvePmNoon()
        {
            TmType time = default(TmType);
            time.StrToTmTypeAMPM("12:30 AM");
            Assert.Equal((0, 30), (time.Hour, time.Minute));
            time.StrToTmTypeAMPM("12:30 PM");
            Assert.Equal((12, 30), (time.Hour, time.Minute));
        }

        [Fact]
        public void AMomentKeepsItsSecondsWhenTheyAreNotShown()
        {
            GlobalFunction.ActiveSet = new SetClass { dZone = 82.5 };
            GlobalFunction.OptCalculationMode = false;
            TmType time = default(TmType);
            // 40.5 seconds come back as 40: the seconds are truncated, not rounded up.
            time.NumToTmType(13 + 14 / 60.0 + 40.5 / 3600);
            Assert.Equal((13, 14, 40), (time.Hour, time.Minute, time.Second));
            // Day 0.8 plus 40.5 seconds is 19:12:40.5 UT, which is 00:42:40 at +5:30, also with
            // OptCalculationMode off.
            time.NumToTimeType(0.8 + 40.5 / 86400);
            Assert.Equal((0, 42, 40), (time.Hour, time.Minute, time.Second));
        }

        [Fact]
        public void LatLongStringIsParsedAndAMalformedOneRefused()
        {
            LatLongType place = default(LatLongType);
            place.StrToLatLongType("28:36:30N");
            Assert.Equal((28, 36, 30, 'N'), (place.Deg, place.Min, place.Sec, place.Direction));
            // 28 + 36/60 + 30/3600 = 28.6083. A W direction gives a negative value.
            Assert.Equal(28.6083, place.StrDeg(), 4);

            LatLongType west = default(LatLongType);
            west.StrToLatLongType("74:00:00W");
            Assert.Equal(-74.0, west.StrDeg(), 6);

            LatLongType broken = default(LatLongType);
            // Non-numeric fields throw FormatException instead of leaving zeros.
            Assert.Throws<System.FormatException>(() => broken.StrToLatLongType("ab:cd:efN"));
        }

        [Fact]
        public void DateStringsRoundTripAcrossEraAndSeparators()
        {
            // A negative year must survive DateToStr and StrToDtType.
            DtType date = new DtType { Day = 15, Month = 3, Year = -500 };
            date.StrToDtType(date.DateToStr());
            Assert.Equal((15, 3, -500), (date.Day, date.Month, date.Year));
            date.StrToDtType("05-06-2024");
            Assert.Equal((5, 6, 2024), (date.Day, date.Month, date.Year));
            // A malformed year leaves the previous date, 5/6/2024, unchanged.
            date.StrToDtType("07/08/20x4");
            Assert.Equal((5, 6, 2024), (date.Day, date.Month, date.Year));
        }
    }
}
