using System;
using System.Configuration;
using System.Reflection;
using DallaRa;

namespace DallaRa.Tests
{
    // Charts cast by Astronomy.SetAstroData through the data service (stubs/start must be running): 1 January 1990
    // at 28:36N 77:12E, zone +5:30, at noon unless a test gives another time. At noon the sidereal Ascendant is
    // 343.908 (Pisces), Sun 256.860 (Sagittarius), Moon 306.465 (Aquarius), Mars 226.118, Mercury 272.014, Jupiter
    // 71.459, Venus 282.530, Saturn 261.910, Rahu 294.726 (swetest -sid1); the Placidus MC is 251.193. A Monday.
    public abstract class BirthChart : IDisposable
    {
        // As in DataServiceTests: the SOAP client leaves System.Web's configuration system in the process's place.
        static readonly FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        static readonly object appConfig = configSystem?.GetValue(null);

        public void Dispose()
        {
            configSystem?.SetValue(null, appConfig);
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
