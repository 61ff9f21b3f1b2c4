using System;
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
                public static byte LanguageCode;
                public static string LanguageName;
                public static string TableLangName;
                public static byte LanguageFontCode;
                public static string LoadedLangName;
                public static byte LoadedFontCode;
                public static ushort[] FontIndexArray;
                public static string FontString;
                public static string TranslateFontCode;
                public static byte PredictionFontFamily;
                public static string gPredictionText;
                public static bool PredictionFromDBFlag;
                public static byte[] byteArr;
                public static ushort[] ushortPos;
                public static string AppDataLeoPrint = AppDomain.CurrentDomain.BaseDirectory;
                public static string SetDBPath;
                public static string WebUrl;
                public static string PredictionUpdateQueryStr;
            }
        }
