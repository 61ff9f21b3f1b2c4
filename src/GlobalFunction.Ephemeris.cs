using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


        namespace DallaRa
        {
            /// <summary>
            /// Class GlobalFunction
            /// </summary>
            public partial class GlobalFunction
            {
                // Guards read before every ephemeris call; nothing in the library sets them.
                public static bool aif;
                public static bool aig;
                public static int aih;

                public static SwissEph Ephemeris = new SwissEph();
                public static SwissEph.Settings EphemerisSettings;
                public static SunCalculation SunCalculator = new SunCalculation();

                // Julian Day (UT) of day number 0: 2000-01-01 00:00 UT.
                public static double DayNumberOffset = 2451544.5;
                public static string[] TimeScaleNames = { "UT", "ET" };
                public static string[] HouseSystemNames = { "Placidus" };

                // Custom ayanamsa table: code letter of each row, its epoch date (year, month, day), its value then, and its change per day.
                public static string AyanamsaCodes;
                public static short[] AyanamsaDates;
                public static double[] AyanamsaBase;
                public static double[] AyanamsaDayChange;
            }
        }
