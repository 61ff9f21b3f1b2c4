/*
 * Turns panchang event data into display text and builds the date window for festival listings.
 * PrintVal loads an event template from the EventMaster table and picks one segment of it;
 * template segments are separated by "<,>". It fills placeholders in that segment with names from
 * lookup arrays and with times from TimeStr or TimeStrForYoga, then normalises the commas.
 * GetDateDetails reads a binary record and copies its fields into shared state fields, and
 * PrintVal reads stateKaran from them for event 2001. PanchangMonthWise checks the requested date
 * against the TransitHeader range, then calls FillSubEvents, FillBinaryData and CalcFestivals in
 * that order. Every method catches and discards its own exceptions.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// FVal is the base index for the names, FDays holds one day value per time to show, and
        /// FIndex picks the template segment or the number of entries. If a separator is missing,
        /// IndexOf returns -1 and Substring throws. The catch then discards the exception, and the
        /// method returns whatever DisplayString held at that point, often empty.
        /// </summary>
        public string PrintVal(byte FVal, double[] FDays, byte FIndex, int eventId, byte langcode)
        {
            string SQLStr = string.Empty, EventStr;
            string DisplayString = string.Empty;

            try
            {
                // A langcode of 1 reads the EventTextH column, and any other value reads
                // EventText. eventId is an int, so it is concatenated into the query as digits.
                if (langcode == 1)
                {
                    SQLStr = "Select EventTextH from EventMaster where EventID=" + eventId;
                }
                else
                {
                    SQLStr = "Select EventText from EventMaster where EventID=" + eventId;
                }

                // If the scalar comes back null, calling ToString on it throws, and the catch
                // turns this into an empty result.
                EventStr = (DBModule.GetExecuteScalar(SQLStr, "LeoMaster", true)).ToString();

                string strV1 = string.Empty, strV2, strV3;
                string strT1, strT2, strT3;
                // indexNo is used only by the 4021–4023 loop further down.
                byte indexNo = 0;

                // For a karan event, the sequence position wraps modulo 60, so FVal 59 gives
                // position 0 for the first value. GetKaranType then maps that position to an index
                // into karanNames.
                if (eventId == 1002)
                {
                    strV1 = karanNames[GetKaranType((byte)((FVal + 1) % 60))];
                    strT1 = TimeStr(FDays[0], 0);

                    // FIndex 1 takes the text before the first separator, and FIndex 2 takes the
                    // text between the first and second separators. Any other value, 0 included,
                    // takes the text after the last separator and needs three entries in FDays.
                    if (FIndex == 1)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1);
                    }
                    else
                    {
                        strV2 = karanNames[GetKaranType((byte)((FVal + 2) % 60))];
                        strT2 = TimeStr(FDays[1], 1);

                        if (FIndex == 2)
                        {
                            // For "A<,>B<,>C", skipping past the first separator leaves "B<,>C",
                            // and the next line cuts that down to "B".
                            DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                            DisplayString = DisplayString.Substring(0, DisplayString.IndexOf("<,>"));
                            DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1).Replace("<V2>", strV2).Replace("<T2>", strT2);
                        }
                        else
                        {
                            strV3 = karanNames[GetKaranType((byte)((FVal + 3) % 60))];
                            strT3 = TimeStr(FDays[2], 2);
                            DisplayString = EventStr.Substring(EventStr.LastIndexOf("<,>") + 3);
                            DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1).Replace("<V2>", strV2).Replace("<T2>", strT2).Replace("<V3>", strV3).Replace("<T3>", strT3);
                        }
                    }
                }
                else if (eventId == 1003)
                {
                    // Yoga names wrap modulo 27, so FVal 26 shows yogaNames[0] first. An FIndex
                    // other than 1 or 2 leaves DisplayString empty.
                    strV1 = yogaNames[(FVal + 1) % 27];
                    strT1 = TimeStr(FDays[0], 0);

                    if (FIndex == 1)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1);
                    }
                    else if (FIndex == 2)
                    {
                        strV2 = yogaNames[(FVal + 2) % 27];
                        strT2 = TimeStr(FDays[1], 1);
                        DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1).Replace("<V2>", strV2).Replace("<T2>", strT2);
                    }
                }
                else if (eventId == 1001)
                {
                    // The value shown is a number from 1 to 15. FVal 3 gives "4", FVal 14 gives
                    // "15" and FVal 15 gives "1".
                    strV1 = Convert.ToString((FVal % 15) + 1);
                    strT1 = TimeStr(FDays[0], 0);

                    if (FIndex == 1)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1);
                    }
                    else if (FIndex == 2)
                    {
                        // When FVal is 14, the second value repeats the first ("15"); for any
                        // other FVal it is the next number in the cycle. For example, FVal 3 gives
                        // "4" then "5", and FVal 29 gives "15" then "1".
                        if (FVal == 14)
                        {
                            strV2 = Convert.ToString((FVal % 15) + 1);
                        }
                        else
                        {
                            strV2 = Convert.ToString(((FVal + 1) % 15) + 1);
                        }

                        // FIndex is 2 on this path, so this reads FDays[1] with index 1.
                        strT2 = TimeStr(FDays[FIndex - 1], (byte)(FIndex - 1));
                        DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<V1>", strV1).Replace("<T1>", strT1).Replace("<V2>", strV2).Replace("<T2>", strT2);
                    }
                }
                else if (eventId == 2001)
                {
                    // With FIndex 1, the segment depends on the karan type of stateKaran: type 6
                    // takes the middle segment, and any other type takes the first. stateKaran is
                    // set by GetDateDetails.
                    strT1 = TimeStr(FDays[0], 0);

                    if (FIndex == 1)
                    {
                        if (GetKaranType(stateKaran) != 6)
                        {
                            DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                            DisplayString = DisplayString.Replace("<T1>", strT1);
                        }
                        else
                        {
                            DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                            DisplayString = DisplayString.Substring(0, DisplayString.IndexOf("<,>"));
                            DisplayString = DisplayString.Replace("<T1>", strT1);
                        }
                    }
                    else if (FIndex == 2)
                    {
                        strT2 = TimeStr(FDays[1], 1);
                        DisplayString = EventStr.Substring(EventStr.LastIndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<T1>", strT1).Replace("<T2>", strT2);
                    }
                }
                else if (eventId == 2002)
                {
                    // The time comes from FDays[FIndex], and FIndex is also passed as the TimeStr
                    // index, so FDays needs at least FIndex+1 entries. FVal 0 picks the first
                    // segment; any other value keeps all the text after the first separator
                    // without cutting it further.
                    strT1 = TimeStr(FDays[FIndex], FIndex);

                    if (FVal == 0)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = DisplayString.Replace("<T1>", strT1);
                    }
                    else
                    {
                        DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<T1>", strT1);
                    }
                }
                else if (eventId == 2003)
                {
                    strT1 = TimeStr(FDays[FIndex], FIndex);

                    if (FVal == 0)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = DisplayString.Replace("<T1>", strT1);
                    }
                    else
                    {
                        DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<T1>", strT1);
                    }
                }
                else if (eventId == 2004)
                {
                    strT1 = TimeStr(FDays[0], 0);

                    // The prefix is "Solar " for FVal 0 and "Lunar " for anything else. It is
                    // prepended to the filled segment, and its trailing space separates it from
                    // the template text.
                    if (FVal == 0)
                        strV1 = "Solar ";
                    else
                        strV1 = "Lunar ";

                    if (FIndex == 1)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = strV1 + DisplayString.Replace("<T1>", strT1);
                    }
                    else
                    {
                        strT2 = TimeStr(FDays[1], 1);

                        if (FIndex == 2)
                        {
                            DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                            DisplayString = DisplayString.Substring(0, DisplayString.IndexOf("<,>"));
                            DisplayString = strV1 + DisplayString.Replace("<T1>", strT1).Replace("<T2>", strT2);
                        }
                        else
                        {
                            strT3 = TimeStr(FDays[2], 2);
                            DisplayString = EventStr.Substring(EventStr.LastIndexOf("<,>") + 3);
                            DisplayString = strV1 + DisplayString.Replace("<T1>", strT1).Replace("<T2>", strT2).Replace("<T3>", strT3);
                        }
                    }
                }
                else if (eventId == 2005)
                {
                    strT1 = TimeStr(FDays[0], 0);

                    if (FVal == 0)
                        strV1 = "Solar ";
                    else
                        strV1 = "Lunar ";

                    if (FIndex == 1)
                    {
                        DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                        DisplayString = strV1 + DisplayString.Replace("<T1>", strT1);
                    }
                    else
                    {
                        strT2 = TimeStr(FDays[1], 1);
                        DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                        DisplayString = strV1 + DisplayString.Replace("<T1>", strT1).Replace("<T2>", strT2);
                    }
                }
                else if (eventId == 3011 || eventId == 3012 || eventId == 3013)
                {
                    DisplayString = "";
                    strT1 = TimeStr(FDays[0], 0);
                    // extvl is a position from 0 to 35 on a cycle of 36. A rasi starts at each
                    // multiple of 3, and indexvl = extvl / 3 gives the rasi index from 0 to 11;
                    // for example, extvl 9 gives rasi 3.
                    byte extvl = (byte)((FVal + 1) % 36), indexvl;
                    indexvl = (byte)(extvl / 3);

                    if (eventId == 3011 || eventId == 3012)
                    {
                        if (indexvl * 3 == extvl)
                        {
                            DisplayString = EventStr.Replace("<V>", rasiNames3[indexvl]).Replace("<T>", strT1) + ", ";
                        }
                    }

                    if (eventId == 3011 || eventId == 3013)
                    {
                        // The nakshatra index is extvl + extvl/12 − extvl/3, using integer
                        // division. extvl 4 gives 4+0−1 = 3, extvl 12 gives 12+1−4 = 9, and extvl
                        // 35 gives 35+2−11 = 26.
                        indexvl = (byte)(extvl + ((Convert.ToInt32(extvl / 12)) - (Convert.ToInt32(extvl / 3))));

                        // Nakshatras appear at positions that are not multiples of 3, plus 0, 12
                        // and 24. That makes 36−12+3 = 27 positions, one per name. At 0, 12 and 24
                        // both a rasi and a nakshatra entry are appended.
                        if (extvl % 3 != 0 || extvl % 12 == 0)
                        {
                            DisplayString += EventStr.Replace("<V>", nakshatraNames[indexvl]).Replace("<T>", strT1) + ", ";
                        }
                    }
                }
                else if (eventId == 4021 || eventId == 4022 || eventId == 4023)
                {
                    DisplayString = "";
                    byte extvl = 0;
                    // Each of the FIndex entries gets its own position (FVal+i+1) % 36 and its own
                    // time FDays[i]. The same rasi/nakshatra mapping as above applies, but with
                    // rasiNames rather than rasiNames3. Every entry ends in ", ", and the final
                    // comma is stripped after the try block.
                    for (int i = 0; i < FIndex; i++)
                    {
                        extvl = (byte)((FVal + i + 1) % 36);
                        strT1 = TimeStr(FDays[i], (byte)i);
                        indexNo = (byte)(extvl / 3);

                        if (eventId == 4021 || eventId == 4022)
                        {
                            if (indexNo * 3 == extvl)
                            {
                                DisplayString += EventStr.Replace("<V>", rasiNames[indexNo]).Replace("<T>", strT1) + ", ";
                            }
                        }
                        if (eventId == 4021 || eventId == 4023)
                        {
                            indexNo = (byte)(extvl + ((Convert.ToInt32(extvl / 12)) - (Convert.ToInt32(extvl / 3))));
                            if (extvl % 3 != 0 || extvl % 12 == 0)
                            {
                                DisplayString += EventStr.Replace("<V>", nakshatraNames[indexNo]).Replace("<T>", strT1) + ", ";
                            }
                        }
                    }
                }
                else if (eventId == 5034 || eventId == 5035 || eventId == 5036 || eventId == 5037 ||
                         eventId == 5044 || eventId == 5045 || eventId == 5046 || eventId == 5047 ||
                         eventId == 5054 || eventId == 5055 || eventId == 5056 || eventId == 5057 ||
                         eventId == 5064 || eventId == 5065 || eventId == 5066 || eventId == 5067 ||
                         eventId == 5074 || eventId == 5075 || eventId == 5076 || eventId == 5077)
                {
                    // These events show only a time, taken from FDays[FIndex], inside the whole
                    // template; no separator is involved.
                    strT1 = TimeStr(FDays[FIndex], FIndex);
                    DisplayString = EventStr.Replace("<T>", strT1);
                }
                else if (eventId == 5032 || eventId == 5042 || eventId == 5052 || eventId == 5062 || eventId == 5072)
                {
                    DisplayString = "";
                    strT1 = TimeStr(FDays[0], 0);
                    // FVal indexes rasiNames3 directly, with no wrap, so it must already be within
                    // that array's range.
                    DisplayString = EventStr.Replace("<V>", rasiNames3[FVal]).Replace("<T>", strT1) + ", ";
                }
                else if (eventId == 5033 || eventId == 5043 || eventId == 5053 || eventId == 5063 || eventId == 5073)
                {
                    DisplayString = "";
                    strT1 = TimeStr(FDays[0], 0);
                    DisplayString = EventStr.Replace("<V>", nakshatraNames[FVal]).Replace("<T>", strT1) + ", ";
                }
                else if (eventId == 5031 || eventId == 5041 || eventId == 5051 || eventId == 5061 || eventId == 5071)
                {
                    // FIndex 0 shows a rasi name and FIndex 1 shows a nakshatra name, both indexed
                    // directly by FVal. Any other FIndex leaves the result empty.
                    if (FIndex == 0)
                    {
                        DisplayString = "";
                        strT1 = TimeStr(FDays[0], 0);
                        DisplayString = EventStr.Replace("<V>", rasiNames3[FVal]).Replace("<T>", strT1) + ", ";
                    }
                    if (FIndex == 1)
                    {
                        DisplayString = "";
                        strT1 = TimeStr(FDays[0], 0);
                        DisplayString = EventStr.Replace("<V>", nakshatraNames[FVal]).Replace("<T>", strT1) + ", ";
                    }
                }
                else if ((eventId > 7000 && eventId < 8000) || eventId == 36239)
                {
                    strT1 = TimeStrForYoga(FDays[0]);

                    if (FIndex == 1)
                    {
                        if (FVal == 1)
                        {
                            DisplayString = EventStr.Substring(0, EventStr.IndexOf("<,>"));
                            DisplayString = DisplayString.Replace("<T>", strT1);
                        }
                        else
                        {
                            DisplayString = EventStr.Substring(EventStr.IndexOf("<,>") + 3);
                            DisplayString = DisplayString.Substring(0, DisplayString.IndexOf("<,>"));
                            DisplayString = DisplayString.Replace("<T>", strT1);
                        }
                    }
                    else if (FIndex == 2)
                    {
                        strT2 = TimeStrForYoga(FDays[1]);
                        DisplayString = EventStr.Substring(EventStr.LastIndexOf("<,>") + 3);
                        DisplayString = DisplayString.Replace("<T>", strT1).Replace("<T1>", strT2);
                    }
                }
            }
            catch (Exception)
            {
            }

            // This step also runs after a caught exception. Entries appended with ", " leave a
            // trailing comma once trimmed, and it is dropped here. The remaining commas then
            // become "*#*", so "A 10:00, B 11:00, " ends as "A 10:00*#* B 11:00".
            DisplayString = DisplayString.Trim();

            if (DisplayString.EndsWith(","))
            {
                DisplayString = DisplayString.Substring(0, DisplayString.Length - 1);
            }

            if (DisplayString.Contains(","))
            {
                DisplayString = DisplayString.Replace(",", "*#*");
            }

            return DisplayString;
        }

        /// <summary>
        /// Produces an "HH:MM" string from a day value and returns an empty string if anything
        /// throws. As a side effect it stores the sunrise after the next day in the shared
        /// nextSunRiseDay field.
        /// </summary>
        public string TimeStr(double Days, byte indexNo)
        {
            Astronomy Astro;
            double Tim;

            string Result = string.Empty;

            try
            {
                Astro = new Astronomy();
                // ToLocalHours takes Days by reference, so the sunrise lookups below use Days as
                // it stands after that call.
                double TmpDays = ToLocalHours(ref Days);
                double Day2 = Astro.SunRise(Days);

                // For indexes above 0, if Days falls exactly on its own sunrise, the sunrise of
                // the half day before is used instead.
                if (indexNo > 0)
                {
                    if (Day2 == Days)
                    {
                        Day2 = Astro.SunRise(Days - 0.5);
                    }
                }
                nextSunRiseDay = Astro.SunRise(Day2 + 1.5);

                // AdjustAfterMidnight also takes its value by reference and may change TmpDays
                // before it is split into hours and minutes.
                AdjustAfterMidnight(ref TmpDays);
                Tim = Math.Floor(TmpDays);
                double minutes = TmpDays - Tim;
                minutes *= 60;
                // Rounding can reach 60 minutes, which then carries into the hour. For example,
                // 9.995 hours gives 59.7 minutes, which rounds to 60 and becomes "10:00".
                double mins = Math.Round(minutes);
                if (mins > 59)
                {
                    Tim++;
                    mins -= 60;
                }
                Result = string.Format("{0:D2}:{1:D2}", (int)Tim, (int)(mins));
            }
            catch (Exception)
            {
            }

            return Result;
        }

        /// <summary>
        /// Returns HoursToText's text for a day value; if HoursToText throws before setting it, the
        /// result is an empty string.
        /// </summary>
        public string TimeStrForYoga(double Days)
        {
            string Result = string.Empty;
            try
            {
                HoursToText(Days, out Result);
            }
            catch (Exception)
            {
            }
            return Result;
        }

        /// <summary>
        /// Loads the day record for scanDaySunRise and copies its panchang values into the shared
        /// state fields that PrintVal and other members read.
        /// </summary>
        public void GetDateDetails()
        {
            Astronomy Astro;
            double LastDay;

            Astro = new Astronomy();
            // The reader is created, and its header read, only on the first call; later calls
            // reuse it and its position.
            if (binaryFileReader == null)
            {
                binaryFileReader = new AccessingBinaryFile();
                binaryFileReader.ReadFileHeader();
            }

            try
            {
                binaryFileReader.ReadForward((short)1, scanDaySunRise, scanDaySunRise + 1);
                // If scanDaySunRise lies past the date of the record just read, the reader
                // advances one more record so that the state describes the right day.
                if (scanDaySunRise > binaryFileReader.N1TD.Date) binaryFileReader.ReadForward((short)1);

                stateEndDays = binaryFileReader.N1TD.Date;

                LastDay = binaryFileReader.N1TD.Date;

                // Each tithi spans two karans, so the tithi number is Karan/2 + 1; for example,
                // Karan 5 gives tithi 3.
                stateTithi = (byte)((binaryFileReader.N1TD.Karan / 2) + 1);
                stateYoga = binaryFileReader.N1TD.Yoga;
                stateKaran = binaryFileReader.N1TD.Karan;

                // Mah values are folded into the range 0 to 11 by subtracting 12 or 24; for
                // example, Mah 27 becomes 3.
                if (binaryFileReader.N1TD.Mah < 12)
                    stateMah = binaryFileReader.N1TD.Mah;
                else if (binaryFileReader.N1TD.Mah < 24) stateMah = (byte)(binaryFileReader.N1TD.Mah - 12);
                else stateMah = (byte)(binaryFileReader.N1TD.Mah - 24);
                stateEclipse = binaryFileReader.N1TD.Eclipse;
                stateSunRasiNx = binaryFileReader.N1TD.SunRasiNx;
                stateMonRasiNx = binaryFileReader.N1TD.MonRasiNx;

                _ = binaryFileReader.CurrRec;

                // These two reads move the reader to records near the previous and the next
                // sunrise. The state fields keep the values copied from the first record.
                double now = Astro.SunRise(scanDaySunRise - 0.5);
                binaryFileReader.ReadForward((short)1, now, LastDay);
                LastDay = binaryFileReader.N1TD.Date;

                double now1 = Astro.SunRise(scanDaySunRise + 1.5);
                binaryFileReader.ReadForward((short)1, now1, now1 + 1);
                LastDay = binaryFileReader.N1TD.Date;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the count from CalcFestivals, or 0 when the date is outside the transit range or
        /// an exception occurs. The five hashtables are created first, so callers get empty,
        /// non-null tables on any early return. festivalTable is rebuilt with nine columns on every
        /// call.
        /// </summary>
        public int PanchangMonthWise(DtType piday, string PanchangFestivals, byte pMonthYearFlag, out System.Collections.Hashtable strFestival,
            out System.Collections.Hashtable strDate, out System.Collections.Hashtable strFestivalEventVal,
            out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
        {
            Astronomy Astro;
            double JD;
            double StartJD;
            int Index = 0;
            TmType Tm;
            DateTime dtStartDate = DateTime.Now, dtEndDate = DateTime.Now;

            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();

            festivalTable = new DataTable();
            DataColumnCollection dc = festivalTable.Columns;
            DataColumn[] dcc;
            dcc = new DataColumn[] {new DataColumn("GroupID",typeof(int)),
                                    new DataColumn("GroupName",typeof(string)),
                                    new DataColumn("Day",typeof(int)),
                                    new DataColumn("Month",typeof(int)),
                                    new DataColumn("Year",typeof(int)),
                                    new DataColumn("Vaar",typeof(int)),
                                    new DataColumn("FestName",typeof(string)),
                                    new DataColumn("Rule",typeof(string)),
                                    new DataColumn("Type",typeof(string))
                };

            dc.AddRange(dcc);

            int Msti = 0;

            try
            {
                Tm = new TmType();
                Tm.StrToTmType("12:00:00");

                Astro = new Astronomy();

                // The requested day is taken at 12:00, converted to the sunrise of that day, and
                // compared with the sunrise of the stored start date.
                JD = Astro.SunRise(Astro.Days(piday, Tm));
                string SQLString1 = "Select StartDate from TransitHeader";
                StartJD = Convert.ToDouble(DBModule.GetExecuteScalar(SQLString1, "LeoMaster", true));
                StartJD = Astro.SunRise(StartJD);

                if (JD < StartJD)
                {
                    Msti = Index;
                    return Index;
                }

                // Any date after the stored end date also returns 0, before sub-events or binary
                // data are loaded.
                SQLString1 = "Select EndDate from TransitHeader";
                double EndJD = Convert.ToDouble(DBModule.GetExecuteScalar(SQLString1, "LeoMaster", true));
                EndJD = Astro.SunRise(EndJD);

                if (JD > EndJD)
                {
                    Msti = Index;
                    return Index;
                }

                FillSubEvents(PanchangFestivals, langcode);

                DtType piday1, piday3;

                piday1 = new DtType();
                piday3 = new DtType();

                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                piday1.Day = piday.Day;
                // A flag of 1 or more starts at day 1 of the given month, and a flag of 0 keeps
                // the given day. Flag 1 covers one month, 2 one year and 3 sixteen months; flag 0
                // adds no span.
                if (pMonthYearFlag >= 1)
                {
                    piday1.Day = 1;
                }
                piday1.Month = piday.Month;
                piday1.Year = piday.Year;

                dtStartDate = new DateTime(piday1.Year, piday1.Month, piday1.Day);
                // The loaded data window is padded by two days on each side. For flag 1 it runs
                // from two days before the 1st to two days after the 1st of the next month.
                dtStartDate = dtStartDate.AddDays(-2);

                dtEndDate = new DateTime(piday1.Year, piday1.Month, piday1.Day);

                // The flag is kept in the monthYearFlag field for use by other members.
                monthYearFlag = pMonthYearFlag;

                if (pMonthYearFlag == 1)
                    dtEndDate = dtEndDate.AddMonths(1);
                else if (pMonthYearFlag == 2)
                    dtEndDate = dtEndDate.AddYears(1);
                else if (pMonthYearFlag == 3)
                    dtEndDate = dtEndDate.AddMonths(16);

                dtEndDate = dtEndDate.AddDays(2);

                // These give the reported range without padding, with the end made inclusive by
                // the −1 day. With flag 0, start and end are the same day.
                DateTime dtStartDate1 = new DateTime(piday1.Year, piday1.Month, piday1.Day);

                DateTime dtEndDate1 = new DateTime(piday1.Year, piday1.Month, piday1.Day);

                if (pMonthYearFlag == 1)
                {
                    dtEndDate1 = dtEndDate1.AddMonths(1);
                    dtEndDate1 = dtEndDate1.AddDays(-1);
                }
                else if (pMonthYearFlag == 2)
                {
                    dtEndDate1 = dtEndDate1.AddYears(1);
                    dtEndDate1 = dtEndDate1.AddDays(-1);
                }
                else if (pMonthYearFlag == 3)
                {
                    dtEndDate1 = dtEndDate1.AddMonths(16);
                    dtEndDate1 = dtEndDate1.AddDays(-1);
                }

                // piday1 is reused as the padded start date and is then passed both to
                // FillBinaryData and by reference to CalcFestivals.
                piday1.Day = dtStartDate.Day;
                piday1.Month = dtStartDate.Month;
                piday1.Year = dtStartDate.Year;

                piday3.Day = dtEndDate.Day;
                piday3.Month = dtEndDate.Month;
                piday3.Year = dtEndDate.Year;

                // The binary data must be filled over the padded window before CalcFestivals reads
                // it.
                FillBinaryData(piday1, piday3);

                Msti = CalcFestivals(ref piday, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref piday1, dtStartDate, dtEndDate, dtStartDate1, dtEndDate1);
            }
            catch (Exception)
            {
            }
            return Msti;
        }
    }
}
