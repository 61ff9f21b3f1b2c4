/*
 * Tests of reads made through the data service and the database layer: a scalar query, charts cast
 * by SetAstroData, the ayanamsa table, encoded and compressed text, and prediction and yoga texts.
 * The class is also a disposable guard for other test classes. Its static fields capture
 * ConfigurationManager's private configSystem, and Dispose writes it back, so a user creates an
 * instance before its SOAP calls and disposes it after them. Tests that change static
 * GlobalFunction settings or the service URL put them back in finally blocks, because every test
 * in the assembly shares those statics.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Threading;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // These read through the data service at the URL setting: stubs/start must be running.
    public class DataServiceTests : IDisposable
    {
        // On Mono the SOAP client's first read of its settings puts System.Web's configuration system in the place of
        // the process's, which has no appSettings outside a web site; the other tests read the test's App.config.
        static readonly FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Captured during type initialisation, no later than the creation of the first instance.
        /// If the private field is not found, configSystem is null, and both this read and the
        /// restore in Dispose are skipped.
        /// </summary>
        static readonly object appConfig = configSystem?.GetValue(null);

        public void Dispose()
        {
            // This writes the captured object back whether or not a SOAP call replaced it.
            configSystem?.SetValue(null, appConfig);
        }

        [Fact]
        public void EventTextIsReadFromTheMasterDatabase()
        {
            object text = DBModule.GetExecuteScalar("Select EventText from EventMaster where EventID=101", "LeoMaster", true);
            Assert.Equal("Event on 14 January", text);
        }

        [Fact]
        public void ChartIsReadAlikeUnderACommaCultureAndAnUnreachableServiceIsReported()
        {
            // The chart is first cast under the thread's own culture, to get a reference Moon
            // longitude.
            SetClass chart = AstronomyTests.Chart("15/08/1990", "10:30:00");
            new Astronomy().SetAstroData();
            double moon = chart.PlanetDegree[2];
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            string url = DallaRa.Properties.Settings.Default.DallaRa_WebHoroMultiLangService1_Service;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // The flag is cleared so that the second SetAstroData casts again under a
                // comma-decimal culture. The Moon must then match to 9 decimals.
                chart.PlanetDegreeCalcFlag = false;
                new Astronomy().SetAstroData();
                Assert.Equal(moon, chart.PlanetDegree[2], 9);

                // Nothing listens on port 1 of the loopback address, so the read fails with a
                // WebException. The flag then stays false, and the chart is not marked as cast.
                DallaRa.Properties.Settings.Default["DallaRa_WebHoroMultiLangService1_Service"] = "http://127.0.0.1:1/Service.asmx";
                chart.PlanetDegreeCalcFlag = false;
                Assert.ThrowsAny<WebException>(() => new Astronomy().SetAstroData());
                Assert.False(chart.PlanetDegreeCalcFlag);
            }
            finally
            {
                // Culture and URL go back even when an assert fails, so later tests reach the real
                // service.
                Thread.CurrentThread.CurrentCulture = culture;
                DallaRa.Properties.Settings.Default["DallaRa_WebHoroMultiLangService1_Service"] = url;
            }
        }

        [Fact]
        public void TextOfALanguageWithoutACompressionTableIsOnlyEncoded()
        {
            string language = GlobalFunction.TableLangName;
            GlobalFunction.TableLangName = "Kannada";
            GlobalFunction.connLocal = new SqlConnection(ConfigurationManager.AppSettings["OnlineDBConnectionString"]);
            try
            {
                // The first result is cloned so that the comparison still holds if both calls hand
                // back the same array.
                byte[] encoded = (byte[])DBModule.GetEncodedBytes("the planet").Clone();
                Assert.Equal(encoded, DBModule.GetCompressedBytes("the planet"));
            }
            finally
            {
                GlobalFunction.TableLangName = language;
                GlobalFunction.connLocal = null;
            }
        }

        [Fact]
        public void AyanamsaTableFillsTheCustomAyanamsasAndTheirCodes()
        {
            // Cleared first, so the codes asserted are the ones this call fills in.
            GlobalFunction.AyanamsaCodes = null;
            DBModule.GetDBAyanamsaValue();
            Assert.Equal("LRKFYZ", GlobalFunction.AyanamsaCodes);
            Assert.Equal(new short[] { 2000, 1, 1 }, new[] { GlobalFunction.AyanamsaDates[3], GlobalFunction.AyanamsaDates[4], GlobalFunction.AyanamsaDates[5] });
            // Lahiri on 1 January 2000 is 23 deg 51.4 min and grows by about 50.3 seconds a year; the tropical row has none.
            Assert.Equal(23.857, GlobalFunction.AyanamsaBase[0], 3);
            // 50.3 arcseconds a year is 50.3 / 3600 = 0.013972 degrees a year, or about 0.00003825
            // degrees a day over 365.25 days. It is checked to 7 decimals.
            Assert.Equal(50.3 / 3600 / 365.25, GlobalFunction.AyanamsaDayChange[0], 7);
            Assert.Equal((0d, 0d), (GlobalFunction.AyanamsaBase[5], GlobalFunction.AyanamsaDayChange[5]));
            // 'K' is the third letter of "LRKFYZ", so its index is 2.
            Assert.Equal(2, new Astronomy().GetAyanamsaIndex('K'));
        }

        [Fact]
        public void ChartFromTheDataServiceHasTheLongitudesThatInitialiseComputes()
        {
            SetClass chart = AstronomyTests.Chart("15/08/1990", "10:30:00");
            Astronomy astronomy = new Astronomy();
            astronomy.Initialise(chart.DOB, chart.TOB, chart.Latitude, chart.Longitude, chart.Zone, 0, 'L', false);
            // The cloned values are the reference for the service's result, which is written into
            // a fresh array below.
            double[] local = (double[])chart.PlanetDegree.Clone();

            // A new 32-element array and a cleared flag ensure that what is compared next came
            // from SetAstroData.
            chart.PlanetDegree = new double[32];
            chart.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();
            Assert.True(chart.PlanetDegreeCalcFlag);
            for (int body = 0; body <= 12; body++)
            {
                Assert.Equal(local[body], chart.PlanetDegree[body], 9);
            }
            // Entries 8 and 9 must lie exactly opposite each other: for example, 294.7264 -
            // 114.7264 gives 180.
            Assert.Equal(180, Astronomy.Modulo(chart.PlanetDegree[8] - chart.PlanetDegree[9], 360), 9);
        }

        [Fact]
        public void PredictionTextOfALanguageWithoutTextsComesInEnglish()
        {
            GlobalFunction.SetLanguageChanges(1);
            GlobalFunction.PredictionFontFamily = 0;
            string text = GlobalFunction.PredictionDB.fillJoinPredictionText("Lalkitab", 0, 5, 3, 0, 0, 0, 0, 0, 0);
            Assert.Equal("Lal Kitab: planet 3 in house 5", text);
            // The read comes back in English under language 1. Afterwards PredictionFontFamily
            // reads 1, although it was set to 0 before the call.
            Assert.Equal(("Hindi", "English", 2, 1), (GlobalFunction.LanguageName, GlobalFunction.TableLangName, (int)GlobalFunction.LanguageFontCode, (int)GlobalFunction.PredictionFontFamily));
        }

        [Fact]
        public void YogaNamesComeInTheOrderOfTheirNumbers()
        {
            List<string> names = new List<string> { "left from before" };
            // The expected list shows that the earlier entry is dropped and that the names follow
            // the comma list, 3022 before 5, not numeric order.
            GlobalFunction.PredictionDB.fillYogaNameList("3022,5", ref names);
            Assert.Equal(new[] { "Yoga 3022", "Yoga 5" }, names);
        }

        [Fact]
        public void YogaDetailsComeWithTheirProbabilityAndAYogaWithoutARowGivesEmptyTexts()
        {
            string text = GlobalFunction.PredictionDB.fillYogaDetails(1, 3022, 0, out string probability);
            Assert.Equal(("Details of yoga 3022 (screen 1)", "Probability of yoga 3022"), (text, probability));
            // Yoga 6001 has no row, so both the text and the probability come back as empty
            // strings, not null.
            text = GlobalFunction.PredictionDB.fillYogaDetails(1, 6001, 0, out probability);
            Assert.Equal(("", ""), (text, probability));
        }

        [Fact]
        public void CompressedEnglishTextIsExpandedWithTheFontTable()
        {
            GlobalFunction.SetLanguageChanges(0);
            GlobalFunction.TableLangName = "English";
            GlobalFunction.LanguageFontCode = 2;
            // LoadedLangName is cleared so that the expansion does not rest on a table that an
            // earlier test loaded.
            GlobalFunction.LoadedLangName = null;
            // The stored form is built with GetEncodedBytes. DecompressEngString must expand its
            // codes through the English font table into the expected words.
            byte[] stored = DBModule.GetEncodedBytes("In \u000e\"first \u000e!");
            Assert.Equal("In the first house ", Compression.DecompressEngString(stored));
        }
    }
}
