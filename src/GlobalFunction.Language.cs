using System;
using System.Data;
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

                // Reads the prediction, yoga and other texts for the Call*Prediction entry points.
                public static DBModule PredictionDB = new DBModule();

                // Language of the texts read next; its name is the language part of its database's name.
                public static void SetLanguageChanges(byte langCode)
                {
                    LanguageCode = langCode;
                    LanguageName = DBModule.GetLangDBName(langCode).Substring(DBModule.GetLangDBName(0).IndexOf("English"));
                }

                // Glyph table of the loaded language's font for Compression.DecompressEngString: the Find text of
                // each two-character Replace code of its FindRepCompress* table, laid end to end in code order.
                public static class FontTable
                {
                    static string[] glyphs;

                    public static void LoadFontIndex()
                    {
                        DataTable rows = DBModule.GetDataTable("Select * from [" + DBModule.GetCompressTableName() + "] Order by Length Desc", "LeoMaster", true);
                        glyphs = new string[18 * 224];
                        foreach (DataRow row in rows.Rows)
                        {
                            string code = row["Replace"].ToString();
                            glyphs[(code[0] - 14) * 224 + code[1] - 32] = row["Find"].ToString();
                        }
                        FontIndexArray = new ushort[glyphs.Length + 1];
                        FontIndexArray[0] = 1;
                        for (int i = 0; i < glyphs.Length; i++)
                        {
                            FontIndexArray[i + 1] = (ushort)(FontIndexArray[i] + (glyphs[i] ?? "").Length);
                        }
                    }

                    public static void LoadFontString()
                    {
                        FontString = string.Concat(glyphs);
                    }
                }
            }
        }
