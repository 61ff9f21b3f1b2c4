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
                public static byte[] Lk;
                public static short CurrentVarshYear => VarshPhalSet.OptPredictionYear;
                public static short PrevVarshYear;
                public static bool VarshPhalLocalDateFlag;
                public static int aiy;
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
