/*
 * Fetches localized prediction text and lookup data, mostly through a web service proxy, and
 * writes encoded prediction text back over a direct SqlClient connection. Most text lookups return
 * a row holding the text, a language name and a font code. The method stores those two values in
 * GlobalFunction.TableLangName and GlobalFunction.LanguageFontCode and then calls
 * fillPredictionFontFamily. The same shared state later decides which find/replace table
 * GetCompressedBytes and the save methods use, so a save encodes text for the language of the text
 * read last. Saving replaces strings longest-first, shifts character codes with EncodeString,
 * turns each character into one byte in GlobalFunction.byteArr, and sends it as the @p1 parameter
 * of GlobalFunction.PredictionUpdateQueryStr on GlobalFunction.connLocal.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using Microsoft.VisualBasic;

namespace DallaRa
{
	/// <summary>
	/// Mixes static helpers with instance methods, but every instance method also works through
	/// static GlobalFunction state and the static dtExpert field, so separate instances do not
	/// isolate results from each other.
	/// </summary>
	public class DBModule
	{
		internal static SqlDataAdapter sqlAdapter;
		/// <summary>
		/// Shared by all instances; holds whichever table GetDBAyanamsaValue, fillYogaNameList or
		/// fillCategoryList loaded last, and both fillExpertTable overloads replace it with a new
		/// empty table.
		/// </summary>
		internal static DataTable dtExpert;
		internal string tempStr;

		/// <summary>
		/// Fills the four GlobalFunction ayanamsa arrays from the first column of each service row,
		/// read as semicolon-separated fields: code;date;base;daily change. For example,
		/// "A;01/02/2003;1.5;0.25" appends "A" to AyanamsaCodes, stores 2003, 2, 1 as three date
		/// entries, and stores 1.5 and 0.25 as the base and daily change.
		/// </summary>
		public static void GetDBAyanamsaValue()
		{
			// Any failure ends the method silently: a service error, a row with fewer than four
			// fields, a date with fewer than three '/' parts, or a value that does not convert.
			// Arrays that were already allocated stay, with the rows before the failing one filled
			// in.
			try {
				dtExpert = new DataTable();
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataTable getValueFromPrg = obj.GetDBAyanamsaValue().Tables[0];
				dtExpert = getValueFromPrg;
				string[] getAya;
				string[] getDt;
				int count = 0;
				// Each row takes three consecutive date slots, so row i occupies indices 3i to
				// 3i+2; count advances in step with that.
				GlobalFunction.AyanamsaDates = new Int16[dtExpert.Rows.Count * 3];
				GlobalFunction.AyanamsaBase = new double[dtExpert.Rows.Count];
				GlobalFunction.AyanamsaDayChange = new double[dtExpert.Rows.Count];
				// Codes are joined with no separator, so a reader of AyanamsaCodes must know the
				// width of each code to split them apart again.
				GlobalFunction.AyanamsaCodes = string.Empty;
				for (int i = 0; i <= dtExpert.Rows.Count - 1; i++) {
					getAya = dtExpert.Rows[i][0].ToString().Split(';');
					GlobalFunction.AyanamsaCodes += getAya[0];
					getDt = getAya[1].Split('/');
					// The '/'-separated parts are stored in reverse order: part 2 first, then part
					// 1, then part 0.
					GlobalFunction.AyanamsaDates[count] = Convert.ToInt16(getDt[2]);
					count += 1;
					GlobalFunction.AyanamsaDates[count] = Convert.ToInt16(getDt[1]);
					count += 1;
					GlobalFunction.AyanamsaDates[count] = Convert.ToInt16(getDt[0]);
					count += 1;
					GlobalFunction.AyanamsaBase[i] = Convert.ToDouble(getAya[2]);
					GlobalFunction.AyanamsaDayChange[i] = Convert.ToDouble(getAya[3]);
				}
			} catch (Exception ex) {

			}
		}


		/// <summary>
		/// Subtracts from each character code its 1-based position inside its block of eight. The
		/// first eight characters lose 1 to 8, the next eight lose 1 to 8 again, and so on.
		/// Strings.Asc and Strings.Chr work through the ANSI code page. A null input, or any
		/// exception while building, returns the characters produced so far (empty for null).
		/// </summary>
		public static string EncodeString(string InputStr)
		{
			int InputStrlen = 0;
			string TempStr = string.Empty;
			try {
				InputStrlen = InputStr.Length;

				int div = 0;
				// div counts the full eight-character blocks. For length 10, div is 1 and two
				// characters are left for the tail loop.
				div = InputStrlen / 8;
				int i = 0, j = 0;
				// For "ABCDEFGHIJ", this loop emits A-1, B-2 … H-8. The tail loop then emits I-1
				// and J-2.
				for (i = 0; i <= div - 1; i++) {
					for (j = 1; j <= 8; j++)
						TempStr += Strings.Chr(Strings.Asc(InputStr.Substring(i * 8 + j - 1, 1)) - j);
				}

				// After the block loop, i equals div, so the tail starts at offset div*8. When div
				// is 0, i keeps its initial 0 and the whole string is handled here.
				for (j = 1; j <= InputStrlen % 8; j++)
					TempStr += Strings.Chr(Strings.Asc(InputStr.Substring(i * 8 + j - 1, 1)) - j);
			} catch (Exception ex) {
			}
			return TempStr;
		}

		/// <summary>
		/// Returns the result of Compression.ApplyTamilDecompression unchanged; it does not reverse
		/// EncodeString's shifts itself.
		/// </summary>
		public static string DecodeString(string InputStr)
		{
			string TempStr = Compression.ApplyTamilDecompression(InputStr);

			return TempStr;
		}
		//=== for getting Font code values for each language
        internal void fillFontCode()
        {
            try
            {
                // LIKE '%code' matches any Language value that ends with the font code's digits,
                // so code 1 also matches a value ending in 11; the scalar is the first matching
                // row. If nothing matches, GetExecuteScalar returns null, ToString throws, the
                // exception is swallowed, and TranslateFontCode keeps its old value.
                string FontCode = GetExecuteScalar("Select Text from Translate where Language like '%" + GlobalFunction.LanguageFontCode + "'").ToString();
                GlobalFunction.TranslateFontCode = FontCode;
            }
            catch (Exception ex)
            {
            }
        }

		//==== for getting actual position in array
		internal void fillActualPos()
		{
			string bytePost = string.Empty;
			// Reads a comma-separated list of numbers from the Translate row for the current font
			// code into GlobalFunction.ushortPos. For example, "3,15,0" gives [3, 15, 0].
			try {
				//=====for getting 12 rasi, 27 nakshatra, 4 padas, 108 navamsa position
				string TextPos = GetExecuteScalar("Select Pos from Translate where Language like '%" + GlobalFunction.LanguageFontCode + "'").ToString();
				bytePost = TextPos;
				char[] posSeperator = { ',' };
				string[] Pos = bytePost.Split(posSeperator);
				int posCount = 0;
				// The array is allocated at full length before conversion. If an entry is not a
				// valid UInt16, the loop stops there and the later slots stay 0.
				GlobalFunction.ushortPos = new ushort[Pos.Length];
				for (posCount = 0; posCount <= Pos.Length - 1; posCount++) {
					GlobalFunction.ushortPos[posCount] = Convert.ToUInt16(Pos[posCount]);
				}
			} catch (Exception ex) {
			}
		}

		//==== for getting joint prediction text
		internal string fillJoinPredictionText(string TableName, ushort intBhava, ushort intBhavaSubIndex, ushort intGraha, ushort intGrahaSubIndex, ushort varSunSign, ushort varMoonSign, ushort varSunNak, ushort varMoonNak, ushort varLagnaNak)
		{
			// Has no try block, so a service failure, an empty result table or a non-numeric font
			// code is thrown to the caller before any global state changes.
			DataSet ds = new DataSet();
			string strJoinPre = "";

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			// The result row layout is: column 0 is the text, column 1 is the language name and
			// column 2 is the font code. The other single-text lookups below share this layout.
			ds = obj.GetPredictionText(TableName, intBhava, intBhavaSubIndex, intGraha, intGrahaSubIndex, varSunSign, varMoonSign, varSunNak, varMoonNak, varLagnaNak, GlobalFunction.ActiveSet.Sex, GlobalFunction.LanguageCode);
			
			strJoinPre = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			// Both globals must be set before fillPredictionFontFamily runs, because that method
			// reads them to pick the font family.
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			
			fillPredictionFontFamily();
			return strJoinPre;
		}

        //==== for getting Shloka text
        internal string fillShlokaText(string TableName, ushort Sno, ushort MantraNo)
		{
			// Same flow as fillJoinPredictionText, but uses the shloka lookup keyed by table,
			// serial number and mantra number.
			DataSet ds = new DataSet();
			string strText = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			ds = obj.GetShlokas(TableName, Sno, MantraNo, GlobalFunction.LanguageCode);

			strText = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			
			fillPredictionFontFamily();
			return strText;
		}

		//==== for getting Shloka meaning text
		internal string fillShlokaMeaningText(string TableName, ushort Sno, ushort MantraNo)
		{
			// Same flow as fillShlokaText, but reads the meaning text instead of the verse.
			DataSet ds = new DataSet();
			string strText = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			ds = obj.GetShlokasMeaning(TableName, Sno, MantraNo, GlobalFunction.LanguageCode);

			strText = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			
			fillPredictionFontFamily();
			return strText;
		}


		//==== for getting Yoga Nmae List
		internal void fillYogaNameList(string TableName, ref List<string> yogaNameList)
		{
			// Here the language name and font code come from a second result table (Tables[1]),
			// not from columns of the data rows.
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataSet ds = obj.GetYogaNameFromDb(TableName, GlobalFunction.LanguageCode);
				DataTable dt = ds.Tables[0];
				dtExpert = dt;
				string dtName = string.Empty;
				// The caller's list is cleared before Tables[1] is read. If that table is missing,
				// the method returns with an empty list.
				yogaNameList.Clear();

				GlobalFunction.TableLangName = ds.Tables[1].Rows[0][0].ToString();
				GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[1].Rows[0][1]);
				fillPredictionFontFamily();

				// Reads the "Text" column of every row in order; a missing column throws and
				// leaves only the names added so far.
				for (int i = 0; i <= dtExpert.Rows.Count - 1; i++) {
					dtName = dtExpert.Rows[i]["Text"].ToString();
					yogaNameList.Add(dtName);
				}
			} catch (Exception ex) {
			}
		}

		//==== For getting YogaDetails
		internal string fillYogaDetails(byte yogaIndex, ushort Snos, short tempVar, out string NewString)
		{
			// The row has four columns: text, second text, language, font code. The second text is
			// returned through NewString and the first as the result. On any failure both are
			// empty, because NewString is set before the try.
			string TempStr = string.Empty;
			string[] strText = null;
			NewString = string.Empty;
			try {
				strText = new string[2];
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataSet ds = obj.GetDetailsForYoga(yogaIndex, Snos, tempVar, GlobalFunction.LanguageCode);

				strText[0] = ds.Tables[0].Rows[0][0].ToString();
				strText[1] = ds.Tables[0].Rows[0][1].ToString();

				GlobalFunction.TableLangName = ds.Tables[0].Rows[0][2].ToString();
				GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][3]);

				NewString = strText[1];
				TempStr = strText[0];
				fillPredictionFontFamily();
			} catch (Exception ex) {
			}
			return TempStr;
		}


		/// <summary>
		/// Unlike fillYogaNameList, the list is cleared only after Tables[1] has been read. A
		/// failure while reading that table leaves the caller's previous entries in place.
		/// </summary>
		internal void fillCategoryList(ref ArrayList categoryList)
		{
			try {
				dtExpert = new DataTable();
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataSet ds = obj.GetCategoryFromHMaster(GlobalFunction.LanguageCode);
				dtExpert = ds.Tables[0];

				GlobalFunction.TableLangName = ds.Tables[1].Rows[0][0].ToString();
				GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[1].Rows[0][1]);
				fillPredictionFontFamily();
	
				string dtName = "";
				categoryList.Clear();
				for (int i = 0; i <= dtExpert.Rows.Count - 1; i++) {
					dtName = dtExpert.Rows[i]["Category"].ToString();
					categoryList.Add(dtName);
				}
			} catch (Exception ex) {
			}
		}


		/// <summary>
		/// dtValue must already have the columns Sno_Cat, Sno_Ques, category, Question, House and
		/// Planet. Rows are replaced by string copies of the matching service columns.
		/// </summary>
		internal void fillQuestionDataGridValue(int i, ref DataTable dtValue)
		{
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataSet ds = obj.GetQuestionsFromHMaster(i, GlobalFunction.LanguageCode);
				DataTable getValueFromPrg = ds.Tables[0];

				GlobalFunction.TableLangName = ds.Tables[1].Rows[0][0].ToString();
				GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[1].Rows[0][1]);
				fillPredictionFontFamily();
				
				
				// Clearing happens after the language lookup, so a failure there keeps the old
				// rows. A failure inside the loop leaves only the rows copied so far.
				dtValue.Rows.Clear();

				for (int j = 0; j <= getValueFromPrg.Rows.Count - 1; j++) {
					//=== For adding new row
					DataRow row = dtValue.NewRow();

					row["Sno_Cat"] = getValueFromPrg.Rows[j]["Sno_Cat"].ToString();
					row["Sno_Ques"] = getValueFromPrg.Rows[j]["Sno_Ques"].ToString();
					row["category"] = getValueFromPrg.Rows[j]["category"].ToString();
					row["Question"] = getValueFromPrg.Rows[j]["Question"].ToString();
					row["House"] = getValueFromPrg.Rows[j]["House"].ToString();
					row["Planet"] = getValueFromPrg.Rows[j]["Planet"].ToString();

					dtValue.Rows.Add(row);
				}
			} catch (Exception ex) {
			}
		}

		/// <summary>
		/// Returns the service's integer, or 0 if the call throws. A caller cannot tell a genuine 0
		/// apart from a failure.
		/// </summary>
		internal int saveIntoHMaster(ushort Sno_Cat, string Category, string Question, string House, string Planet, int chartHouse)
		{
			int getVal = 0;
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				getVal = obj.SaveDataToHoraryMaster(Sno_Cat, Category, Question, House, Planet, chartHouse, GlobalFunction.LanguageCode);
			} catch (Exception ex) {
			}
			return getVal;
		}

		internal void savePredictionUpdate(short Sno, byte planet, byte house, short chartHouse)
		{
		}

		//==== for getting user prediction
		internal string fillUserPrediction(string v1, string v2)
		{
			// Reuses the parameter v1 to hold the result. The caller's string is not changed,
			// because it is passed by value.
			DataSet ds = new DataSet();
			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			ds = obj.GetUserPrediction(v1, v2, GlobalFunction.LanguageCode);

			v1 = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return v1;
		}

		//==== for getting samvatsar string

		public string GetSamvatsarString(int indexVal, string TableName, string ColumnName, int CouncilNo)
		{
			// Same single-row pattern; the index, table, column and council number select the
			// text, and the language and font columns update the shared font state.
			string strVal = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = new DataSet();
			ds = obj.GetSamvatsarString(indexVal, TableName, ColumnName, CouncilNo, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;
			
		}

		//==== for getting cloud snake string

		public string GetCloudSnakeString(string TableName, string ColumnName, int indexVal)
		{
			// Same single-row pattern, with table and column names chosen by the caller and an
			// index selecting the entry.
			string strVal = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = new DataSet();
			ds = obj.GetCloudSnakeString(TableName, ColumnName, indexVal, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;
			
		}

        //==== for getting Saptanadi Predict 


        public string GetSaptnadiPrediction(int indexVal, int subIndex)
		{
			// Same single-row pattern, keyed by an index and a sub-index.
			string strVal = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = new DataSet();
			ds = obj.GetSaptnadiPrediction(indexVal, subIndex, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;

		}


		//==== for getting Rasi Prediction 

		public string GetPlanetOnRasiPrediction(byte PlnNo, byte rasiNo)
		{
			// Same single-row pattern, keyed by planet number and rasi number.
			string strVal = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = new DataSet();
			ds = obj.GetPlanetOnRasiPrediction(PlnNo, rasiNo, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;

		}

		//==== for getting Nakshatra Prediction 


		public string GetPlanetOnNakshatraPrediction(byte PlnNo, byte rasiNo)
		{
			// Same single-row pattern as GetPlanetOnRasiPrediction, but uses the service's
			// nakshatra lookup with the same two arguments.
			string strVal = string.Empty;
			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = obj.GetPlanetOnNakshatraPrediction(PlnNo, rasiNo, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;

		}

		//==== for getting Nakshatra Data 

		public string GetNakshatraData(int indexVal)
		{
			// Same single-row pattern, keyed only by an index.
			string strVal = string.Empty;

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = obj.GetNakshatraData(indexVal, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;
		}



		/// <summary>
		/// Maps language codes 0 to 13 to database names. Any other value, including every code
		/// above 13, falls back to the same name as code 0.
		/// </summary>
		public static string GetLangDBName(byte LangCode)
		{
			string DBName = "NorlelioEnglish";
			if (LangCode == 0) {
				DBName = "NorlelioEnglish";
			} else if (LangCode == 1) {
				DBName = "NorlelioHindi";
			} else if (LangCode == 2) {
				DBName = "NorlelioGujarati";
			} else if (LangCode == 3) {
				DBName = "NorlelioMarathi";
			} else if (LangCode == 4) {
				DBName = "NorlelioTamil";
			} else if (LangCode == 5) {
				DBName = "NorlelioTelugu";
			} else if (LangCode == 6) {
				DBName = "NorlelioAssamese";
			} else if (LangCode == 7) {
				DBName = "NorlelioBengali";
			} else if (LangCode == 8) {
				DBName = "NorlelioPunjabi";
			} else if (LangCode == 9) {
				DBName = "NorlelioNepali";
			} else if (LangCode == 10) {
				DBName = "NorlelioOriya";
			} else if (LangCode == 11) {
				DBName = "NorlelioSpanish";
			} else if (LangCode == 12) {
				DBName = "NorlelioMalayalam";
			} else if (LangCode == 13) {
				DBName = "NorlelioKannada";
			} else {
				DBName = "NorlelioEnglish";
			}

			return DBName;
		}

		/// <summary>
		/// Returns a new, empty table on every call.
		/// </summary>
		internal DataTable fillYogaList()
		{
			DataTable dValue = new DataTable();
			return dValue;
		}

		/// <summary>
		/// Neither argument is read; the call only replaces the shared dtExpert with an empty table
		/// and returns another empty table.
		/// </summary>
		internal DataTable fillExpertTable(byte varLang)
		{
			DataTable dValue = new DataTable();
			try {
				dtExpert = new DataTable();
			} catch (Exception ex) {
			}
			return dValue;
		}

		/// <summary>
		/// Behaves the same as the one-argument overload; both byte arguments are ignored.
		/// </summary>
		internal DataTable fillExpertTable(byte varLang, byte varTranslate)
		{
			DataTable dValue = new DataTable();
				try {
					dtExpert = new DataTable();
				} catch (Exception ex) {
				}
			return dValue;
		}

		//=== get Weekly Prediction String
		public string GetWeeklyPrediction(byte SunSign, byte MoonSign)
		{
			// Reuses the joint prediction lookup with a fixed table name. SunSign and MoonSign
			// fill the first two index slots, and every other numeric argument, including the sex
			// argument, is 0.
			string strVal = string.Empty;
			string TableName = "WeeklyPredictionText";

			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			DataSet ds = new DataSet();
			ds = obj.GetPredictionText(TableName, SunSign, MoonSign, 0, 0, 0, 0, 0, 0, 0, 0, GlobalFunction.LanguageCode);

			strVal = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return strVal;
		}

		//==== for getting prediction text
		internal string fillTable_Notes1(string TableName, string Col_Name, byte index, byte year)
		{
			// Unlike the lookups above, it reads only column 0 and does not touch TableLangName or
			// the font state, which stay as the previous lookup left them. On failure it returns
			// an empty string.
			string Text = string.Empty;

			try
            {
				DataSet dSet = new DataSet();

				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				dSet = obj.GetTable_Notes1(TableName, Col_Name, index, year);
				Text = dSet.Tables[0].Rows[0][0].ToString();
			} catch (Exception ex) {
			}

			return Text;
		}

		//==== for getting prediction text for PVN number
		internal string fillTable_Header(string Text, byte index, byte year)
		{

			// Passes Text as the first argument of the header lookup and returns column 0 of its
			// first row, or an empty string on failure; the font state is not updated.
			string strHeader = string.Empty;

			try {
				DataSet dSet = new DataSet();

				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				dSet = obj.GetTable_Header(Text, index, year);
				strHeader = dSet.Tables[0].Rows[0][0].ToString();
			} catch (Exception ex) {
			}
			return strHeader;
		}

		//==== for getting prediction text
		internal string fillTable_Notes1_Execephram(string TableName, string Col_Name, byte index, byte year)
		{

			// Calls the service's GetTable_Header1 and returns column 0 of the first row, or an
			// empty string on failure.
			string Text = string.Empty;

			try {
				DataSet dSet = new DataSet();

				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				dSet = obj.GetTable_Header1(TableName, Col_Name, index, year);
				Text = dSet.Tables[0].Rows[0][0].ToString();
			} catch (Exception ex) {
			}

			return Text;
		}

		//==== for getting Prediction for Khanda
		internal string fillKhandaPrediction(string tableName, byte khandaCount, byte khandaValue)
		{
			// Looks up khanda text through the service's GetTable_Notes using the count and value
			// as keys; on failure it returns an empty string.
			string Text = string.Empty;

			try {
				DataSet dSet = new DataSet();

				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				dSet = obj.GetTable_Notes(tableName, khandaCount, khandaValue);
				Text = dSet.Tables[0].Rows[0][0].ToString();
			} catch (Exception ex) {
			}
			return Text;
		}

		/// <summary>
		/// Sets GlobalFunction.PredictionFontFamily to 1 or 2 from the exact, case-sensitive
		/// language name and the font code. For example, Gujarati with code 3 gives 2 and with code
		/// 4 gives 1. A listed language whose code has no branch, such as Hindi with code 3 or
		/// English with any code but 2, leaves the previous value unchanged. Any unlisted name
		/// gives 1.
		/// </summary>
		void fillPredictionFontFamily()
		{
			
			if (GlobalFunction.TableLangName == "English") {
				if (GlobalFunction.LanguageFontCode == 2) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali") {
				if (GlobalFunction.LanguageFontCode==1) {
					GlobalFunction.PredictionFontFamily = 1;
				} else if (GlobalFunction.LanguageFontCode==2) {
					GlobalFunction.PredictionFontFamily = 2;
				}
			} else if (GlobalFunction.TableLangName == "Gujarati") {
				if (GlobalFunction.LanguageFontCode==3) {
					GlobalFunction.PredictionFontFamily = 2;
				} else if (GlobalFunction.LanguageFontCode==4) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Marathi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					GlobalFunction.PredictionFontFamily = 1;
				} else if (GlobalFunction.LanguageFontCode ==2) {
					GlobalFunction.PredictionFontFamily = 2;
				}
			} else if (GlobalFunction.TableLangName == "Punjabi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					GlobalFunction.PredictionFontFamily = 2;
				} else if (GlobalFunction.LanguageFontCode ==8) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Bengali") {
				if (GlobalFunction.LanguageFontCode==1) {
					GlobalFunction.PredictionFontFamily = 1;
				} else if (GlobalFunction.LanguageFontCode ==2) {
					GlobalFunction.PredictionFontFamily = 2;
				} else if (GlobalFunction.LanguageFontCode == 7) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Tamil") {
				if (GlobalFunction.LanguageFontCode == 2) {
					GlobalFunction.PredictionFontFamily = 1;
				} else if (GlobalFunction.LanguageFontCode == 5) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Telugu") {
				if (GlobalFunction.LanguageFontCode == 2) {
					GlobalFunction.PredictionFontFamily = 1;
				} else if (GlobalFunction.LanguageFontCode == 6) {
					GlobalFunction.PredictionFontFamily = 1;
				}
			} else if (GlobalFunction.TableLangName == "Oriya") {
				GlobalFunction.PredictionFontFamily = 1;
			} else if (GlobalFunction.TableLangName == "Spanish") {
				GlobalFunction.PredictionFontFamily = 1;
			} else if (GlobalFunction.TableLangName == "Malyalam") {
				GlobalFunction.PredictionFontFamily = 1;
			} else if (GlobalFunction.TableLangName == "Kannada") {
				GlobalFunction.PredictionFontFamily = 1;
			} else {
				GlobalFunction.PredictionFontFamily = 1;
			}
		}

		//=== for Sqlite DB
		public static void CreateSqLiteDB(string filename)
		{
		}


		/// <summary>
		/// Runs a scalar query through the service and converts the result to Int32; HasPassword is
		/// not used. A null result converts to 0, and a non-numeric result or a service error also
		/// returns 0.
		/// </summary>
		public static int CountRecord(string str, string DBName, bool HasPassword)
		{
			
			int curLang = 0;
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				 curLang = Convert.ToInt32(obj.GetExecuteScalar(str, DBName));
           
			} catch (Exception ex) {
			}
			return curLang;

		}


		public static void CreateTable(string TableName)
		{
		}

		//=== for creating table for Account section
		public static void CreateTableAccount(string TableName)
		{
			// Builds a file path under GlobalFunction.AppDataLeoPrint and calls CreateSqLiteDB
			// when that file is missing. It then sends the CREATE TABLE statement through the web
			// service, not through the local file.
			string curLang;
			curLang = "LeoAccounting";

			// Defines eleven columns: a numeric serial number and ten TEXT fields.
			string Column = "[SrNo] NUMERIC,[Name1] TEXT,[Name2] TEXT,[PrintPages] TEXT,[OtherInfo] TEXT,[PrintDate] TEXT,[Astrologer] TEXT,[Model] TEXT,[Language] TEXT,[User] TEXT,[FileType] TEXT";
			if (!File.Exists(GlobalFunction.AppDataLeoPrint + "\\" + curLang + ".db")) {
				CreateSqLiteDB(GlobalFunction.AppDataLeoPrint + "\\" + curLang + ".db");
			}

			// The table name is placed inside square brackets unchanged, so it must not itself
			// contain a closing bracket.
			string str = "Create Table if not exists [" + TableName + "](" + Column + ")";
			GetExecuteNonQuery(str, curLang, false);
		}



		internal void changeSpecialCharToRegularChar(string var)
		{
		}

		/// <summary>
		/// Opens GlobalFunction.connLocal if it is closed and runs the command up to three times: a
		/// null check, an empty-string check, then the fetch. A null result or DBNull, whose
		/// ToString is empty, gives null. The connection is closed afterwards even if it was open
		/// on entry. If a step throws, Close is skipped and null is returned.
		/// </summary>
		internal object GetExecuteScalar(string str)
		{
			SqlCommand SqlCmd = null;
			object ReturnValue = null;
			try {
				if (GlobalFunction.connLocal.State == ConnectionState.Closed) {
					GlobalFunction.connLocal.Open();
				}
				SqlCmd = new SqlCommand(str, GlobalFunction.connLocal);
				if (SqlCmd.ExecuteScalar() != null) {
					if (SqlCmd.ExecuteScalar().ToString() != "") {
						ReturnValue = SqlCmd.ExecuteScalar();
					}
				}
				GlobalFunction.connLocal.Close();
			} catch (Exception ex) {
			}
			return ReturnValue;
		}

		/// <summary>
		/// Same as the instance overload, but works on the connection passed in, which is closed
		/// afterwards whatever its state on entry.
		/// </summary>
		public static object GetExecuteScalar(string str, SqlConnection MyConn)
		{
			SqlCommand SqlCmd = null;
			object ReturnValue = null;
			try {
				if (MyConn.State == ConnectionState.Closed) {
					MyConn.Open();
				}
				SqlCmd = new SqlCommand(str, MyConn);
				if (SqlCmd.ExecuteScalar() != null) {
					if (SqlCmd.ExecuteScalar().ToString() != "") {
						ReturnValue = SqlCmd.ExecuteScalar();
					}
				}
				MyConn.Close();
			} catch (Exception ex) {
			}
			return ReturnValue;
		}

		/// <summary>
		/// Forwards the query to the web service for the named database; HasPassword is ignored and
		/// failures return null.
		/// </summary>
		public static object GetExecuteScalar(string str, string DBName, bool HasPassword)
		{
			object ReturnValue = null;
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				ReturnValue = obj.GetExecuteScalar(str, DBName);
			} catch (Exception ex) {
			}
			return ReturnValue;


		}

		//===Insert, Update, Create, Delete

		public static void GetExecuteNonQuery(string str, string DBName, bool HasPassword)
		{
			// Sends the statement to the service. Errors are swallowed, so the caller cannot tell
			// whether it ran.
			try {
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				obj.GetExecuteNonQuery(str, DBName);
			} catch (Exception ex) {
			}
		}

		public static void GetExecuteNonQuery(string str, string[] Param, object[] obj1, string DBName, bool HasPassword)
		{
			// Param and obj1 are not passed on; only the command text and the database name reach
			// the service.
			try {
				
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				obj.GetExecuteNonQuery(str, DBName);
			} catch (Exception ex) {
			}
		}

		//=== get Datatable

		public static DataTable GetDataTable(string CommandText, string DBName, bool HasPassword)
		{
			// Returns the first table of the service result, or an empty table if anything fails.
			// HasPassword is ignored.
			DataTable dTable = new DataTable();
			try {
				// One specific database name is replaced by another before the call, so both names
				// reach the same database.
				if (DBName == "LeoMaster") {
					DBName = "NorlelioMaster";
				}
				WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
				DataSet ds = obj.GetDataSet(CommandText, DBName);
				dTable = ds.Tables[0];
			} catch (Exception ex) {
			}
			return dTable;
		}

        /// <summary>
        /// Returns the service's whole DataSet, or an empty one if the call throws.
        /// </summary>
        internal static DataSet FillDS(string CommandText, string dbName, bool HasPassword)
        {
            DataSet dSetTemp = new DataSet();
            try
            {
                WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
                DataSet dSetTempVar = obj.GetDataSet(CommandText, dbName);
                dSetTemp = dSetTempVar;



            }
            catch (Exception ex)
            {
            }

            return dSetTemp;
        }

		/// <summary>
		/// Queries the given SqlConnection directly. SqlDataAdapter.Fill opens and closes a closed
		/// connection by itself, and on an error the set is returned as far as it was filled.
		/// </summary>
		public static DataSet GetDataSet(string CommandText, SqlConnection connLocal)
		{
			SqlDataAdapter sqlAdapter = null;
			DataSet dSet = new DataSet();
			try {
				sqlAdapter = new SqlDataAdapter(CommandText, connLocal);
				sqlAdapter.Fill(dSet);

			} catch (Exception ex) {
			}
			return dSet;

		}

		/// <summary>
		/// Returns a new, empty table; the arguments are not read.
		/// </summary>
		public static DataTable GetDataTableSchema(string CollectionName, string DBName, bool HasPassword)
		{
			
			DataTable dTable = new DataTable();

			return dTable;

		}

		// The FindRepCompress* table of the language and font of the text last read.
		internal static string GetCompressTableName()
		{
			// A listed language whose font code has no branch, and any unlisted language, gives an
			// empty name. Punjabi gets a table whatever its font code, while Oriya needs code 10.
			string lagSubStr = string.Empty;

			if (GlobalFunction.TableLangName == "English") {
				if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompress";
				}
			} else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";
				}
			} else if (GlobalFunction.TableLangName == "Gujarati") {
				if (GlobalFunction.LanguageFontCode == 3) {
					lagSubStr = "FindRepCompressLeoGuj1";
				} else if (GlobalFunction.LanguageFontCode == 4) {
					lagSubStr = "FindRepCompressLeoGuj";
				}
			} else if (GlobalFunction.TableLangName == "Marathi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";

				}
			} else if (GlobalFunction.TableLangName == "Punjabi") {
				lagSubStr = "FindRepCompressLeo98";
			} else if (GlobalFunction.TableLangName == "Bengali") {
				if (GlobalFunction.LanguageFontCode == 7) {
					lagSubStr = "FindRepCompressLeo98";
				}
			} else if (GlobalFunction.TableLangName == "Tamil") {
				if (GlobalFunction.LanguageFontCode == 5) {
					lagSubStr = "FindRepCompressTamil";
				}
			} else if (GlobalFunction.TableLangName == "Telugu") {
				if (GlobalFunction.LanguageFontCode == 6) {
					lagSubStr = "FindRepCompressTelugu";
				}
			} else if (GlobalFunction.TableLangName == "Oriya" && GlobalFunction.LanguageFontCode == 10) {
				lagSubStr = "FindRepCompressOriya";
			}
			return lagSubStr;
		}

		/// <summary>
		/// Uses the shared language and font state set by the last lookup to pick the table. It
		/// applies every Find/Replace pair, then EncodeString, then stores one byte per character
		/// in GlobalFunction.byteArr and returns that same shared array.
		/// </summary>
		public static byte[] GetCompressedBytes(string strText)
		{
			string lagSubStr = GetCompressTableName();
			SqlDataAdapter sqlCompress = null;
			DataTable dTableCompress = null;

			// Rows are sorted by the Length column, largest first, so longer Find strings are
			// replaced before shorter ones that may occur inside them.
			string strCompress = "Select * from [" + lagSubStr + "] Order by Length Desc";
			sqlCompress = new SqlDataAdapter(strCompress, GlobalFunction.connLocal);
			dTableCompress = new DataTable();
			// With an empty table name the query is never run, so no replacements happen and only
			// the encoding applies.
			if (lagSubStr != string.Empty) sqlCompress.Fill(dTableCompress);
			for (int i = 0; i <= dTableCompress.Rows.Count - 1; i++) {
				strText = strText.Replace(dTableCompress.Rows[i]["Find"].ToString(), dTableCompress.Rows[i]["Replace"].ToString());
			}

			strText = EncodeString(strText);
			GlobalFunction.byteArr = new byte[strText.Length];
			for (int j = 0; j <= strText.Length - 1; j++) {
				// Strings.Asc gives the ANSI code, and the byte cast keeps only its low eight
				// bits.
				GlobalFunction.byteArr[j] = (byte)Strings.Asc(strText.Substring(j, 1));
			}
			
			return GlobalFunction.byteArr;


		}

		/// <summary>
		/// Same as GetCompressedBytes without the find/replace step. It also overwrites and returns
		/// GlobalFunction.byteArr.
		/// </summary>
		public static byte[] GetEncodedBytes(string strText)
		{
			strText = EncodeString(strText);
			
			
			GlobalFunction.byteArr = new byte[strText.Length];
			for (int j = 0; j <= strText.Length - 1; j++) {
				GlobalFunction.byteArr[j] = (byte)Strings.Asc(strText.Substring(j, 1));
			}
			
			return GlobalFunction.byteArr;


		}

		internal void savePredictionUpdateText(string text)
		{

			string lagSubStr = string.Empty;

			if (GlobalFunction.TableLangName == "English") {
				if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompress";
				}
			} else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";
				}
			} else if (GlobalFunction.TableLangName == "Gujarati") {
				if (GlobalFunction.LanguageFontCode == 3) {
					lagSubStr = "FindRepCompressLeoGuj1";
				} else if (GlobalFunction.LanguageFontCode == 4) {
					lagSubStr = "FindRepCompressLeoGuj";
				}
			} else if (GlobalFunction.TableLangName == "Marathi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";


				}
			} else if (GlobalFunction.TableLangName == "Punjabi") {
				lagSubStr = "FindRepCompressLeo98";
			} else if (GlobalFunction.TableLangName == "Bengali") {
				if (GlobalFunction.LanguageFontCode == 7) {
					lagSubStr = "FindRepCompressLeo98";
				}
			} else if (GlobalFunction.TableLangName == "Tamil") {
				if (GlobalFunction.LanguageFontCode == 5) {
					lagSubStr = "FindRepCompressTamil";
				}
			} else if (GlobalFunction.TableLangName == "Telugu") {
				if (GlobalFunction.LanguageFontCode == 6) {
					lagSubStr = "FindRepCompressTelugu";
				}
			} else if (GlobalFunction.TableLangName == "Oriya" && GlobalFunction.LanguageFontCode == 10) {
				lagSubStr = "FindRepCompressOriya";
			}


			string strCompress = "Select * from [" + lagSubStr + "] Order by Length Desc";
			DataTable dTableCompress = null;
			SqlDataAdapter sqlCompress = new SqlDataAdapter(strCompress, GlobalFunction.connLocal);


			// For Sinhala, the string itself is written to the Binary parameter with no
			// replacement, encoding or byte conversion.
			if (GlobalFunction.TableLangName == "Sinhala") {
				SqlCommand cmd;
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = text;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
			} else {
				SqlCommand cmd;
				// Bengali skips the find/replace step but is still encoded and converted to bytes
				// below.
				if (GlobalFunction.TableLangName == "Bengali") {
					//'== For fixing Peshal font issue for Bengali language' for not compressing BLOB field.
				} else {
					dTableCompress = new DataTable();
					if (lagSubStr != string.Empty) sqlCompress.Fill(dTableCompress);
					for (int i = 0; i <= dTableCompress.Rows.Count - 1; i++) {
						text = text.Replace(dTableCompress.Rows[i]["Find"].ToString(), dTableCompress.Rows[i]["Replace"].ToString());
					}
				}


				text = EncodeString(text);
				GlobalFunction.byteArr = new byte[text.Length];
				for (int j = 0; j <= text.Length - 1; j++) {
					GlobalFunction.byteArr[j] = (byte)Strings.Asc(text.Substring(j, 1));
				}
				
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = GlobalFunction.byteArr;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
				
			}
			
		}

		/// <summary>
		/// Same as savePredictionUpdateText with two differences: Punjabi gets a replacement table
		/// only with font code 8, and Bengali text is not exempt from replacement.
		/// </summary>
		internal void SetSongPredictionAll(string text)
		{

			string lagSubStr = string.Empty;
			if (GlobalFunction.TableLangName == "English") {
				if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompress";
				}
			} else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";
				}
			} else if (GlobalFunction.TableLangName == "Gujarati") {
				if (GlobalFunction.LanguageFontCode == 3) {
					lagSubStr = "FindRepCompressLeoGuj1";
				} else if (GlobalFunction.LanguageFontCode == 4) {
					lagSubStr = "FindRepCompressLeoGuj";
				}
			} else if (GlobalFunction.TableLangName == "Marathi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";


				}
			} else if (GlobalFunction.TableLangName == "Punjabi") {
				if (GlobalFunction.LanguageFontCode == 8) {
					lagSubStr = "FindRepCompressLeo98";
				}
			} else if (GlobalFunction.TableLangName == "Bengali") {
				if (GlobalFunction.LanguageFontCode == 7) {
					lagSubStr = "FindRepCompressLeo98";
				}
			} else if (GlobalFunction.TableLangName == "Tamil") {
				if (GlobalFunction.LanguageFontCode == 5) {
					lagSubStr = "FindRepCompressTamil";
				}
			} else if (GlobalFunction.TableLangName == "Telugu") {
				if (GlobalFunction.LanguageFontCode == 6) {
					lagSubStr = "FindRepCompressTelugu";
				}
			} else if (GlobalFunction.TableLangName == "Oriya" && GlobalFunction.LanguageFontCode == 10) {
				lagSubStr = "FindRepCompressOriya";
			}


			string strCompress = "Select * from [" + lagSubStr + "] Order by Length Desc";
			DataTable dTableCompress = null;
			SqlDataAdapter sqlCompress = new SqlDataAdapter(strCompress, GlobalFunction.connLocal);


			if (GlobalFunction.TableLangName == "Sinhala") {
				SqlCommand cmd;
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = text;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
			} else {
				SqlCommand cmd;

				dTableCompress = new DataTable();
				if (lagSubStr != string.Empty) sqlCompress.Fill(dTableCompress);
				for (int i = 0; i <= dTableCompress.Rows.Count - 1; i++) {
					text = text.Replace(dTableCompress.Rows[i]["Find"].ToString(), dTableCompress.Rows[i]["Replace"].ToString());
				}



				text = EncodeString(text);
				GlobalFunction.byteArr = new byte[text.Length];
				for (int j = 0; j <= text.Length - 1; j++) {
					GlobalFunction.byteArr[j] = (byte)Strings.Asc(text.Substring(j, 1));
				}
				
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = GlobalFunction.byteArr;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
				
			}
		}


		/// <summary>
		/// Outside Sinhala, converts each character of the text straight to one byte, with no
		/// replacement and no EncodeString shift. connLocal must be closed on entry.
		/// </summary>
		internal void savePredictionUpdate(string text)
		{

			if (GlobalFunction.TableLangName == "Sinhala") {
				SqlCommand cmd;
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = text;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
			} else {
				GlobalFunction.byteArr = new byte[text.Length];
				for (int j = 0; j <= text.Length - 1; j++) {
					GlobalFunction.byteArr[j] = (byte)Strings.Asc(text.Substring(j, 1));
				}
				SqlCommand cmd;
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = GlobalFunction.byteArr;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
				
			}
		}

		internal void SaveBlobFile(string text)
		{
			SqlCommand cmd;
			cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
			cmd.Parameters.Add("@p1", SqlDbType.Text);
			cmd.Connection.Open();
			cmd.Parameters["@p1"].Value = text;
			cmd.ExecuteNonQuery();
			cmd.Connection.Close();
		}
		/// <summary>
		/// texts selects the processing: 1 applies EncodeString only, 2 applies the find/replace
		/// table and then EncodeString, and any other value leaves the text as it is. The result is
		/// then written as bytes, or as a string for Sinhala.
		/// </summary>
		internal void savePredictionUpdate(string text, byte texts)
		{

			string lagSubStr = string.Empty;

			if (GlobalFunction.TableLangName == "English") {
				if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompress";
				}
			} else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";
				}
			} else if (GlobalFunction.TableLangName == "Gujarati") {
				if (GlobalFunction.LanguageFontCode == 3) {
					lagSubStr = "FindRepCompressLeoGuj1";
				} else if (GlobalFunction.LanguageFontCode == 4) {
					lagSubStr = "FindRepCompressLeoGuj";
				}
			} else if (GlobalFunction.TableLangName == "Marathi") {
				if (GlobalFunction.LanguageFontCode == 1) {
					lagSubStr = "FindRepCompressLeo98";
				} else if (GlobalFunction.LanguageFontCode == 2) {
					lagSubStr = "FindRepCompressKrutiDev010";


				}
			} else if (GlobalFunction.TableLangName == "Punjabi") {
				lagSubStr = "FindRepCompressLeo98";
			} else if (GlobalFunction.TableLangName == "Bengali") {
				if (GlobalFunction.LanguageFontCode == 7) {
					lagSubStr = "FindRepCompressLeo98";
				}
			} else if (GlobalFunction.TableLangName == "Tamil") {
				if (GlobalFunction.LanguageFontCode == 5) {
					lagSubStr = "FindRepCompressTamil";
				}
			} else if (GlobalFunction.TableLangName == "Telugu") {
				if (GlobalFunction.LanguageFontCode == 6) {
					lagSubStr = "FindRepCompressTelugu";
				}
			} else if (GlobalFunction.TableLangName == "Oriya" && GlobalFunction.LanguageFontCode == 10) {
				lagSubStr = "FindRepCompressOriya";
			}


			string strCompress = "Select * from [" + lagSubStr + "] Order by Length Desc";
			DataTable dTableCompress = null;
			SqlDataAdapter sqlCompress = new SqlDataAdapter(strCompress, GlobalFunction.connLocal);

			// For example, texts 1 turns "AB" into characters 64 and 64 ('A'-1, 'B'-2), which
			// become the bytes 64 and 64.
			if (texts == 1) {
				text = EncodeString(text);
			} else if (texts == 2) {

				dTableCompress = new DataTable();
				if (lagSubStr != string.Empty) sqlCompress.Fill(dTableCompress);
				for (int i = 0; i <= dTableCompress.Rows.Count - 1; i++) {
					text = text.Replace(dTableCompress.Rows[i]["Find"].ToString(), dTableCompress.Rows[i]["Replace"].ToString());
				}
				text = EncodeString(text);

			}

			SqlCommand cmd;
			if (GlobalFunction.TableLangName == "Sinhala") {
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = text;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
			} else {
				GlobalFunction.byteArr = new byte[text.Length];
				for (int j = 0; j <= text.Length - 1; j++) {
					GlobalFunction.byteArr[j] = (byte)Strings.Asc(text.Substring(j, 1));
				}
				cmd = new SqlCommand(GlobalFunction.PredictionUpdateQueryStr, GlobalFunction.connLocal);
				cmd.Parameters.Add("@p1", SqlDbType.Binary);
				cmd.Connection.Open();
				cmd.Parameters["@p1"].Value = GlobalFunction.byteArr;
				cmd.ExecuteNonQuery();
				cmd.Connection.Close();
			}
			
		}

		/// <summary>
		/// Same as fillUserPrediction: v3 is not read and FullString is always returned empty.
		/// </summary>
		internal string fillTable_Notes1_Execephram(string v1, string v2, string v3, out string FullString)
		{
			FullString = string.Empty;
			DataSet ds = new DataSet();
			WebHoroMultiLangService1Test.Service obj = new WebHoroMultiLangService1Test.Service();
			ds = obj.GetUserPrediction(v1, v2, GlobalFunction.LanguageCode);

			string TempStr2 = ds.Tables[0].Rows[0][0].ToString();
			GlobalFunction.TableLangName = ds.Tables[0].Rows[0][1].ToString();
			GlobalFunction.LanguageFontCode = Convert.ToByte(ds.Tables[0].Rows[0][2]);
			fillPredictionFontFamily();

			return TempStr2;
		}

        //=== for getting data

        public static DataTable GetForecastDataTableFilled(string filename)
        {
            // Opens a workbook file through the OLE DB Jet provider. It takes the first sheet the
            // provider lists and the first column that schema reports, closes the connection, then
            // reads every row of that sheet sorted by that column in descending order. Any failure
            // returns the table as far as it was filled, which is often empty.
            DataTable table = new DataTable();
            try
            {
                string connectionString;
                connectionString = string.Format("Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + filename + ";Extended Properties=\"Excel 8.0;\"");
                OleDbConnection DataConnectionExcel = new OleDbConnection(connectionString);
                DataConnectionExcel.Open();
                DataTable sheetNames = DataConnectionExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string name = sheetNames.Rows[0]["TABLE_NAME"].ToString();

                DataTable schemaTable = DataConnectionExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new Object[] { null, null, name, null });
                string sheetFirstColumn = schemaTable.Rows[0]["Column_name"].ToString();

                DataConnectionExcel.Close();

                // The column name is inserted without brackets, so a first column whose name
                // contains spaces makes the query fail and an empty table is returned.
                String yy = "select * from [" + name + "] order by " + sheetFirstColumn + " desc";
                OleDbDataAdapter adapter = new OleDbDataAdapter(yy, connectionString);
                // Fill the DataTable.
                adapter.Fill(table);
            }
            catch
            {
            }
            return table;
        }

	}
}
