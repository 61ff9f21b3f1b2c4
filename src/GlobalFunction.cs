using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


        namespace DallaRa
        {
            /// <summary>
            /// Class GlobalFunction
            /// </summary>
            public partial class GlobalFunction
            {
                // The chart being calculated; callers swap in MaleSet, VarshPhalSet or a set of their own.
                public static SetClass MaleSet = new SetClass();
                public static SetClass FemaleSet = new SetClass();
                public static SetClass VarshPhalSet = new SetClass();
                public static SetClass ActiveSet = MaleSet;

                public static double Lmt;
                public static double Lmt1;
                public static byte OptAyanamsaIndex;
                public static char OptAyanamsaName;
                public static bool OptCalculationMode;
                public static byte OptCalanderMode;
                public static byte OptCombustionMode;
                public static byte OptAshtottariMode;
                public static bool OptRahu;
                public static byte ModernCalculationFlag;
                public static byte gPackageType;
                public static SqlConnection connLocal;

                // Package ids compared with gPackageType; only DICTIONARY is referenced.
                public enum IncludedCalculations { DICTIONARY = 1 }

                public static DateTime Dashadate = DateTime.Now;
                public static short LKVarshYear;
                // Lal Kitab's annual house table: row N is year of life N (1 to 120), column H natal house H (1 to 12),
                // the value the house that natal house H's planets occupy in that year.
                public static byte[] Lk =
                {
                    1, 9, 10, 3, 5, 2, 11, 7, 6, 12, 4, 8,
                    4, 1, 12, 9, 3, 7, 5, 6, 2, 8, 10, 11,
                    9, 4, 1, 2, 8, 3, 10, 5, 7, 11, 12, 6,
                    3, 8, 4, 1, 10, 9, 6, 11, 5, 7, 2, 12,
                    11, 3, 8, 4, 1, 5, 9, 2, 12, 6, 7, 10,
                    5, 12, 3, 8, 4, 11, 2, 9, 1, 10, 6, 7,
                    7, 6, 9, 5, 12, 4, 1, 10, 11, 2, 8, 3,
                    2, 7, 6, 12, 9, 10, 3, 1, 8, 5, 11, 4,
                    12, 2, 7, 6, 11, 1, 8, 4, 10, 3, 5, 9,
                    10, 11, 2, 7, 6, 12, 4, 8, 3, 1, 9, 5,
                    8, 5, 11, 10, 7, 6, 12, 3, 9, 4, 1, 2,
                    6, 10, 5, 11, 2, 8, 7, 12, 4, 9, 3, 1,
                    1, 5, 10, 8, 11, 6, 7, 2, 12, 3, 9, 4,
                    4, 1, 3, 2, 5, 7, 8, 11, 6, 12, 10, 9,
                    9, 4, 1, 6, 8, 5, 2, 7, 11, 10, 12, 3,
                    3, 9, 4, 1, 12, 8, 6, 5, 2, 7, 11, 10,
                    11, 3, 9, 4, 1, 10, 5, 6, 7, 8, 2, 12,
                    5, 11, 6, 9, 4, 1, 12, 8, 10, 2, 3, 7,
                    7, 10, 11, 3, 9, 4, 1, 12, 8, 5, 6, 2,
                    2, 7, 5, 12, 3, 9, 10, 1, 4, 6, 8, 11,
                    12, 2, 8, 5, 10, 3, 9, 4, 1, 11, 7, 6,
                    10, 12, 2, 7, 6, 11, 3, 9, 5, 1, 4, 8,
                    8, 6, 12, 10, 7, 2, 11, 3, 9, 4, 1, 5,
                    6, 8, 7, 11, 2, 12, 4, 10, 3, 9, 5, 1,
                    1, 6, 10, 3, 2, 8, 7, 4, 11, 5, 12, 9,
                    4, 1, 3, 8, 6, 7, 2, 11, 12, 9, 5, 10,
                    9, 4, 1, 5, 10, 11, 12, 7, 6, 8, 2, 3,
                    3, 9, 4, 1, 11, 5, 6, 8, 7, 2, 10, 12,
                    11, 3, 9, 4, 1, 6, 8, 2, 10, 12, 7, 5,
                    5, 11, 8, 9, 4, 1, 3, 12, 2, 10, 6, 7,
                    7, 5, 11, 12, 9, 4, 1, 10, 8, 6, 3, 2,
                    2, 7, 5, 11, 3, 12, 10, 6, 4, 1, 9, 8,
                    12, 2, 6, 10, 8, 3, 9, 1, 5, 7, 4, 11,
                    10, 12, 2, 7, 5, 9, 11, 3, 1, 4, 8, 6,
                    8, 10, 12, 6, 7, 2, 4, 5, 9, 3, 11, 1,
                    6, 8, 7, 2, 12, 10, 5, 9, 3, 11, 1, 4,
                    1, 3, 10, 6, 9, 12, 7, 5, 11, 2, 4, 8,
                    4, 1, 3, 8, 6, 5, 2, 7, 12, 10, 11, 9,
                    9, 4, 1, 12, 8, 2, 10, 11, 6, 3, 5, 7,
                    3, 9, 4, 1, 11, 8, 6, 12, 2, 5, 7, 10,
                    11, 7, 9, 4, 1, 6, 8, 2, 10, 12, 3, 5,
                    5, 11, 8, 9, 12, 1, 3, 4, 7, 6, 10, 2,
                    7, 5, 11, 2, 3, 4, 1, 10, 8, 9, 12, 6,
                    2, 10, 5, 3, 4, 9, 12, 8, 1, 7, 6, 11,
                    12, 2, 6, 5, 10, 7, 9, 1, 3, 11, 8, 4,
                    10, 12, 2, 7, 5, 3, 11, 6, 4, 8, 9, 1,
                    8, 6, 12, 10, 7, 11, 4, 9, 5, 1, 2, 3,
                    6, 8, 7, 11, 2, 10, 5, 3, 9, 4, 1, 12,
                    1, 7, 10, 6, 12, 2, 8, 4, 11, 9, 3, 5,
                    4, 1, 8, 3, 6, 12, 5, 11, 2, 7, 10, 9,
                    9, 4, 1, 2, 8, 3, 12, 6, 7, 10, 5, 11,
                    3, 9, 4, 1, 11, 7, 2, 12, 5, 8, 6, 10,
                    11, 10, 7, 4, 1, 6, 3, 9, 12, 5, 8, 2,
                    5, 11, 3, 9, 4, 1, 6, 2, 10, 12, 7, 8,
                    7, 5, 11, 8, 3, 9, 1, 10, 6, 4, 2, 12,
                    2, 3, 5, 11, 9, 4, 10, 1, 8, 6, 12, 7,
                    12, 2, 6, 5, 10, 8, 9, 7, 4, 11, 1, 3,
                    10, 12, 2, 7, 5, 11, 4, 8, 3, 1, 9, 6,
                    8, 6, 12, 10, 7, 5, 11, 3, 9, 2, 4, 1,
                    6, 8, 9, 12, 2, 10, 7, 5, 1, 3, 11, 4,
                    1, 11, 10, 6, 12, 2, 4, 7, 8, 9, 5, 3,
                    4, 1, 6, 8, 3, 12, 2, 10, 9, 5, 7, 11,
                    9, 4, 1, 2, 8, 6, 12, 11, 7, 3, 10, 5,
                    3, 9, 4, 1, 6, 8, 7, 12, 5, 2, 11, 10,
                    11, 2, 9, 4, 1, 5, 8, 3, 10, 12, 6, 7,
                    5, 10, 3, 9, 2, 1, 6, 8, 11, 7, 12, 4,
                    7, 5, 11, 3, 10, 4, 1, 9, 12, 6, 8, 2,
                    2, 3, 5, 11, 9, 7, 10, 1, 6, 8, 4, 12,
                    12, 8, 7, 5, 11, 3, 9, 4, 1, 10, 2, 6,
                    10, 12, 2, 7, 5, 11, 3, 6, 4, 1, 9, 8,
                    8, 6, 12, 10, 7, 9, 11, 5, 2, 4, 3, 1,
                    6, 7, 8, 12, 4, 10, 5, 2, 3, 11, 1, 9,
                    1, 4, 10, 6, 12, 11, 7, 8, 2, 5, 9, 3,
                    4, 2, 3, 8, 6, 12, 1, 11, 7, 10, 5, 9,
                    9, 10, 1, 3, 8, 6, 2, 7, 5, 4, 12, 11,
                    3, 9, 6, 1, 2, 8, 5, 12, 11, 7, 10, 4,
                    11, 3, 9, 4, 1, 2, 8, 10, 12, 6, 7, 5,
                    5, 11, 4, 9, 7, 1, 6, 2, 10, 12, 3, 8,
                    7, 5, 11, 2, 9, 4, 12, 6, 3, 1, 8, 10,
                    2, 8, 5, 11, 4, 7, 10, 3, 1, 9, 6, 12,
                    12, 1, 7, 5, 11, 10, 9, 4, 8, 3, 2, 6,
                    10, 12, 2, 7, 5, 3, 4, 9, 6, 8, 11, 1,
                    8, 6, 12, 10, 3, 5, 11, 1, 9, 2, 4, 7,
                    6, 7, 8, 12, 10, 9, 3, 5, 4, 11, 1, 2,
                    1, 3, 10, 6, 12, 2, 8, 11, 5, 4, 9, 7,
                    4, 1, 8, 3, 6, 12, 11, 2, 7, 9, 10, 5,
                    9, 4, 1, 7, 3, 8, 12, 5, 2, 6, 11, 10,
                    3, 9, 4, 1, 8, 10, 2, 7, 12, 5, 6, 11,
                    11, 10, 9, 4, 1, 6, 7, 12, 3, 8, 5, 2,
                    5, 11, 6, 9, 4, 1, 3, 8, 10, 2, 7, 12,
                    7, 5, 11, 2, 10, 4, 6, 9, 8, 3, 12, 1,
                    2, 7, 5, 11, 9, 3, 10, 4, 1, 12, 8, 6,
                    12, 8, 7, 5, 2, 11, 9, 1, 6, 10, 3, 4,
                    10, 12, 2, 8, 11, 5, 4, 6, 9, 7, 1, 3,
                    8, 6, 12, 10, 5, 7, 1, 3, 4, 11, 2, 9,
                    6, 2, 3, 12, 7, 9, 5, 10, 11, 1, 4, 8,
                    1, 9, 10, 6, 12, 2, 7, 5, 3, 4, 8, 11,
                    4, 1, 6, 8, 10, 12, 11, 2, 9, 7, 3, 5,
                    9, 4, 1, 2, 6, 8, 12, 11, 5, 3, 10, 7,
                    3, 10, 8, 1, 5, 7, 6, 12, 2, 9, 11, 4,
                    11, 3, 9, 4, 1, 6, 8, 10, 7, 5, 12, 2,
                    5, 11, 3, 9, 4, 1, 2, 6, 8, 12, 7, 10,
                    7, 5, 11, 3, 9, 4, 1, 8, 12, 10, 2, 6,
                    2, 7, 5, 11, 3, 9, 10, 1, 6, 8, 4, 12,
                    12, 2, 4, 5, 11, 3, 9, 7, 10, 6, 1, 8,
                    10, 12, 2, 7, 8, 5, 3, 9, 4, 11, 6, 1,
                    8, 6, 12, 10, 7, 11, 4, 3, 1, 2, 5, 9,
                    6, 8, 7, 12, 2, 10, 5, 4, 11, 1, 9, 3,
                    1, 9, 10, 6, 12, 2, 7, 11, 5, 3, 4, 8,
                    4, 1, 6, 8, 10, 12, 3, 5, 7, 2, 11, 9,
                    9, 4, 1, 2, 5, 8, 12, 10, 6, 7, 3, 11,
                    3, 10, 8, 9, 11, 7, 4, 1, 2, 12, 6, 5,
                    11, 3, 9, 4, 1, 6, 2, 7, 10, 5, 8, 12,
                    5, 11, 3, 1, 4, 10, 6, 8, 12, 9, 7, 2,
                    7, 5, 11, 3, 9, 4, 1, 12, 8, 10, 2, 6,
                    2, 7, 5, 11, 3, 9, 10, 6, 4, 8, 12, 1,
                    12, 2, 4, 5, 6, 1, 8, 9, 3, 11, 10, 7,
                    10, 12, 2, 7, 8, 11, 9, 3, 1, 6, 5, 4,
                    8, 6, 12, 10, 7, 5, 11, 2, 9, 4, 1, 3,
                    6, 8, 7, 12, 2, 3, 5, 4, 11, 1, 9, 10
                };
                public static short CurrentVarshYear => VarshPhalSet.OptPredictionYear;
                public static short PrevVarshYear;
                public static bool VarshPhalLocalDateFlag;
                public static int SahamYearOffset;
                public static bool DBMassOfPlanetChanged;

                public static int[] MonthDays = { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

                public static bool LeapYear(int year)
                {
                    return (year % 4 == 0 && year % 100 != 0) || year % 400 == 0;
                }

                public static void CalcMonthDays(int year)
                {
                    MonthDays[2] = LeapYear(year) ? 29 : 28;
                }

                // Brings a day that has run past either end of its month back into the calendar.
                public static void NormalDate(ref int day, ref int month, ref int year)
                {
                    DateTime date = new DateTime(year, month, 1).AddDays(day - 1);
                    day = date.Day;
                    month = date.Month;
                    year = date.Year;
                }
            }
        }
