using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


        namespace DallaRa
        {
            /// <summary>
            /// Class GlobalFunction
            /// </summary>
            partial class GlobalFunction
            {
                // Guards read before every ephemeris call; nothing in the library sets them.
                public static bool aif;
                public static bool aig;
                public static int aih;

                // Julian Day (UT) of day number 0: 2000-01-01 00:00 UT.
                public static double DayNumberOffset = 2451544.5;
                public static string[] aim = { "UT", "ET" };
                public static string[] ail = { "Placidus" };

                // Custom ayanamsa table: epoch date (year, month, day) of each row, its value then, and its change per day.
                public static short[] AyanamsaDates;
                public static double[] AyanamsaBase;
                public static double[] AyanamsaDayChange;
            }
        }
