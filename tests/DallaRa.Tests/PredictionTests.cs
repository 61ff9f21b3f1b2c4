using System;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // The chart jobs with the texts they read through the data service: stubs/start must be running.
    public class PredictionTests : IDisposable
    {
        // The SOAP client takes the process's configuration system: DataServiceTests gives it back.
        readonly DataServiceTests configuration = new DataServiceTests();

        public void Dispose()
        {
            configuration.Dispose();
        }

        [Fact]
        public void VesiYogaIsFormedAndRuchakaIsNot()
        {
            DashaTests.BirthChart();
            Yogas yogas = new Yogas();
            yogas.CallYogaCalc(out string[] names, 0, 0);
            // Mars (Scorpio) stands in the 12th from the Sun (Sagittarius), the Moon does not: Vesi (16). Mars is in its
            // own sign but in the 9th house, not a kendra: no Ruchaka (1).
            Assert.Contains("Yoga 16", names);
            Assert.DoesNotContain("Yoga 1", names);
            yogas.CallYogaPrediction(0, 0, out string probability, 0);
            Assert.Equal(("Details of yoga 16 (screen 0)", "Probability of yoga 16"), (GlobalFunction.gPredictionText, probability));
        }

        [Fact]
        public void VenusWithRahuFormsYoga336AndASerialNumberListsEveryYoga()
        {
            DashaTests.BirthChart();
            Yogas yogas = new Yogas();
            yogas.CallYogaCalc(out string[] names, 0, 1);
            // Venus and Rahu in the 11th: yoga 336, numbered 2336 in its group; yoga 16 stays first whatever the serial number.
            Assert.Equal(("Yoga 16", 25), (names[0], names.Length));
            Assert.Contains("Yoga 2336", names);
        }

        [Fact]
        public void NumerologyNumbersComeFromTheDateOfBirthAndTheName()
        {
            SetClass set = DashaTests.BirthChart();
            Numerology numerology = new Numerology();
            numerology.FillNumerology(set.DOB, "Ram", out short radical, out short lucky, out short naamank, out ushort[] years, out short[] ages, out short total, out string digits, out short best, out short worst, out string good, out string bad, out short nameRadical, out short nameLucky);
            // Day 1; 1+1+1+9+9+0 = 21 -> 3; R 2 + A 1 + M 4 = 7.
            Assert.Equal((1, 3, 7, 7, "214"), (radical, lucky, naamank, total, digits));
            numerology.FillNumerology(set.DOB, "", out radical, out lucky, out naamank, out years, out ages, out total, out digits, out best, out worst, out good, out bad, out nameRadical, out nameLucky);
            Assert.Equal((1, 3, 0, 0, ""), (radical, lucky, naamank, total, digits));
            numerology.CallNumerologyPrediction(2, 0);
            Assert.Equal("Numerology: destiny number 3", GlobalFunction.gPredictionText);
        }

        [Fact]
        public void LalKitabReadsThePlanetInItsHouseFromTheLagna()
        {
            DashaTests.BirthChart();
            LalKitab lalKitab = new LalKitab();
            lalKitab.CallLKPlanetPosition(out byte[] placement, out byte[] rasi);
            // Mars in Scorpio, its own sign (3); the Sun in Sagittarius, the 10th from the Pisces Lagna.
            Assert.Equal((3, 9), (placement[3], rasi[1]));
            lalKitab.CallGetLkReading(1, 0, 0, 0, 0);
            Assert.Equal("Lal Kitab: planet 1 in house 10", GlobalFunction.gPredictionText);
        }

        private static VarshPhal Varshphal(byte method)
        {
            SetClass birth = DashaTests.BirthChart();
            SetClass year = GlobalFunction.VarshPhalSet = new SetClass();
            year.Latitude = birth.Latitude;
            year.Longitude = birth.Longitude;
            year.Zone = birth.Zone;
            year.OptPredictionYear = 2020;
            year.OptVarshphalMethod = method;
            GlobalFunction.PrevVarshYear = 0;
            VarshPhal varshphal = new VarshPhal();
            varshphal.SetVarshphalDateTime();
            return varshphal;
        }

        [Fact]
        public void VarshphalYearStartsWhenTheSunReturnsAndMovesTheMunthaOneSignAYear()
        {
            VarshPhal varshphal = Varshphal(3);
            SetClass year = GlobalFunction.VarshPhalSet;
            Assert.Equal(GlobalFunction.MaleSet.PlanetDegree[1], year.PlanetDegree[1], 3);
            Assert.Equal((2, 1, 2020), (year.DOB.Day, year.DOB.Month, year.DOB.Year));
            // Muntha: the Pisces Lagna moved 30 signs, Virgo (6), the 11th from the year's Scorpio Lagna.
            Assert.Equal((6, 8), (year.Rasi[10], year.Rasi[0]));
            varshphal.CallVPReading(0, 0);
            Assert.Equal("Varshphal: Muntha in house 11, nature 0, sex 0", GlobalFunction.gPredictionText);
        }

        [Fact]
        public void VarshphalHaddaBalaTakesTheLordOfTheSunsHadda()
        {
            VarshPhal varshphal = Varshphal(3);
            varshphal.CallVarshPhalPanchvargeeyaBala(out float[][] bala);
            // The Sun at 16.86 Sagittarius is in Venus's hadda (12 to 17); Venus in Capricorn, the 2nd sign on, stands in
            // relation 2 to it: (4 - 2) * 3.75.
            Assert.Equal(7.5f, bala[2][1]);
        }

        [Fact]
        public void VarshphalOfAFixedYearLengthDoesNotWaitForTheSun()
        {
            Varshphal(0);
            // 30 years of 365.25875 days after the birth: 2 January 2020, 06:18, when the Sun has passed its place at the birth by 0.07 degrees.
            SetClass year = GlobalFunction.VarshPhalSet;
            Assert.Equal((2, 6, 18), (year.DOB.Day, year.TOB.Hour, year.TOB.Minute));
            Assert.Equal(0.07, year.PlanetDegree[1] - GlobalFunction.MaleSet.PlanetDegree[1], 2);
        }

        [Fact]
        public void TransitDegreesOfTheBirthMomentAreTheChartsOwn()
        {
            SetClass set = DashaTests.BirthChart();
            Transit transit = new Transit { cDOB = set.DOB, cTOB = set.TOB };
            transit.TransitGetBirthDegree(out double[] birth);
            transit.TransitGetCurrentDegree(out double[] current, out short weekday);
            Assert.Equal(set.PlanetDegree[2], birth[2], 6);
            Assert.Equal(set.PlanetDegree[2], current[2], 6);
            // 1 January 1990 was a Monday.
            Assert.Equal(1, weekday);
            AstroGraph graph = new AstroGraph();
            graph.SetAGraphCurrentDateTime();
            Assert.Equal(DateTime.Now.Hour, graph.cTOB.Hour);
        }
    }
}
