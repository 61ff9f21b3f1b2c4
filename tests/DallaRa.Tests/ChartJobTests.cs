using System;
using DallaRa;

namespace DallaRa.Tests
{
    // Charts cast by Astronomy.SetAstroData through the data service (stubs/start must be running): 1 January 1990
    // at 28:36N 77:12E, zone +5:30, at noon unless a test gives another time. At noon the sidereal Ascendant is
    // 343.908 (Pisces), Sun 256.860 (Sagittarius), Moon 306.465 (Aquarius), Mars 226.118, Mercury 272.014, Jupiter
    // 71.459, Venus 282.530, Saturn 261.910, Rahu 294.726 (swetest -sid1); the Placidus MC is 251.193. A Monday.
    public abstract class ChartJobTests : IDisposable
    {
        // The SOAP client takes the process's configuration system: DataServiceTests gives it back.
        readonly DataServiceTests configuration = new DataServiceTests();

        public void Dispose()
        {
            configuration.Dispose();
            GlobalFunction.gPackageType = 0;
        }

        protected static SetClass Cast(string time = "12:00:00", Action<SetClass> options = null)
        {
            SetClass set = AstronomyTests.Chart("01/01/1990", time);
            options?.Invoke(set);
            new Astronomy().SetAstroData();
            return set;
        }
    }
}
