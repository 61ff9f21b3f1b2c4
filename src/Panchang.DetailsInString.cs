/*
 * Computes a day's panchang for a given date, time and place and returns it as an array of
 * "Key$value" strings. Before any calculation, four checks each replace the date with 01/01/2015
 * and the time with 05:30:00 and record an error code if they fail. The inputs are parsed into a
 * SetClass, which becomes the shared GlobalFunction.ActiveSet that later Astronomy calls read.
 * Results from six regional calendar modes, two more panchang modes and the day's sun, moon and
 * panchang elements are added to a Hashtable in order, then copied out into the array.
 */
using System;
using System.Collections;


namespace DallaRa
{
    public partial class Panchang
    {



        #region Panchang





        /// <summary>
        /// AyanCode selects the ayanamsa and Zone and TCor are parsed or stored with the location.
        /// Only vCode and weburl are checked, and para1 and para2 are not read here.
        /// </summary>
        public string[] CallPanchDetailsInString(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            // n holds the last failed check's error code and is returned only from the catch
            // block. s and ms receive moonrise and moonset as strings, x builds each entry and y
            // holds its value part.
            string n = "", x = "", s = "", ms = "", y = "";
            // Entries are keyed by the running counter ic from 0, so reading keys 0..Count-1 at
            // the end gives them back in insertion order.
            Hashtable ht = new Hashtable();
            int ic = 0;
            Astronomy a = new Astronomy();
            int sr, sd, rt, at, jt, jtime;
            short ayan, gola, season, day;
            double t1, t5, t6, sunLongitude, sunDegree, moonDegree;
            // A failed check does not stop the method; it still runs on the fixed date and time.
            if (vCode != "YOUR_VALIDATION_CODE")
            {
                n = "Error-101";
                DOB = "01/01/2015";
                TOB = "05:30:00";

            }
            if (DBModule.EncodeString(weburl) != "kcloo[k&hl")
            {
                n = "Error-102";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }
            // fh becomes true if any string from callSupp1 matches one of the three accepted
            // values.
            string[] a1 = callSupp1();
            Boolean fh = false;
            foreach(string avx in a1)
            {
                if(avx == "0.5*,0*&015*,,)" || avx== "0.5*,0*&015*,+." || avx== "1//*-,-&76+10")
                {
                    fh = true;
                    break;
                }
            }
            if (fh== false)
            {
                n = "Error-103";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }
            string uo="";
            try
            {
                uo = GetPCName();
            }
            catch(Exception)
            {
            }
            if (uo != "/..2.?$/833?" && uo != "2?A?2;0=6/00")
            {
                n = "Error-104";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }
            // The ayanamsa option must be set before SetAstroData, which runs once ActiveSet holds
            // the parsed inputs.
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)a.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            SetClass pc = new SetClass();
            pc.DOB.StrToDtType(DOB);
            pc.TOB.StrToTmType(TOB);
            pc.Latitude.StrToLatLongType(Latitude);
            pc.Longitude.StrToLatLongType(Longitude);
            pc.Zone.StrToLatLongType(Zone);
            pc.TCor = TCor;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = pc;
            a.SetAstroData();

            GlobalFunction.OptCalculationMode = false;

            t5 = a.SunRise(GlobalFunction.ActiveSet.DayNum);
            t6 = a.SunSet(GlobalFunction.ActiveSet.DayNum);
            // t1 is the daylight span: TimeNum of sunset minus TimeNum of sunrise. It is later
            // formatted as Duration.
            t1 = a.TimeNum(t6) - a.TimeNum(t5);
            // Adding Dayan to PlanetDegree[1] and wrapping to 0..360 gives the sun's longitude
            // used for ayan, gola and season.
            sunLongitude = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360);
            // The casts to short truncate. For a longitude of 100, ayan is (190/180)+1 = 2, gola
            // is (100/180)+1 = 1 and season is (190/60)+1 = 4. Ayan and gola are each 1 or 2, and
            // season is 1 to 6.
            ayan = (short)(Astronomy.Modulo(sunLongitude + 90, 360) / 180 + 1);
            gola = (short)(sunLongitude / 180 + 1);
            season = (short)(Astronomy.Modulo(sunLongitude + 90, 360) / 60 + 1);
            // Wraps sunrise plus the zone correction into 0..7 and adds 1, so day ranges over 1 to
            // 7.
            day = (short)(Astronomy.Modulo(t5 + GlobalFunction.ActiveSet.dZone / 360 - 1, 7) + 1);
            a.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref s, ref ms);
            sunDegree = a.CalcDegreePanchang(1, t5);
            moonDegree = a.CalcDegreePanchang(2, t5);
            TmType tt; tt = new TmType();
            
            double[] rd;

            // Names for the calendar modes 0..7. Each name prefixes the keys produced under that
            // mode.
            string[] ml = new string[8];
            ml[0] = "National";
            ml[1] = "Punjabi";
            ml[2] = "Bengali";
            ml[3] = "Tamil";
            ml[4] = "Kerala";
            ml[5] = "Nepali";
            ml[6] = "Chaitradi";
            ml[7] = "Kartikadi";

            string[] k;

            try
            {
                // Modes 0 to 5 each add four entries: CalendarName, one year entry, MahName and
                // PravishteName. The year entry uses rt as SamvatName for modes 1, 3 and 5. It
                // uses at as SakaName for mode 0, SanName for mode 2 and KollamName for mode 4.
                for (int u1 = 0; u1 < 6; u1++)
                {
                    // CallAfterCalanderChange reads the mode from the global option, so the mode
                    // must be set first.
                    GlobalFunction.OptCalanderMode = (byte)u1;

                    CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out sr, out sd, out rt, out at, out jt, out jtime);
                    
                    x = ml[u1] + "CalendarName$" + u1;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                    if (GlobalFunction.OptCalanderMode == 1 || GlobalFunction.OptCalanderMode == 3 || GlobalFunction.OptCalanderMode == 5)
                    {
                        y = rt.ToString();
                        x = ml[u1] + "SamvatName$" + y;
                        ht.Add(ic, x);
                        ic++;
                        x = x + ",";
                    }
                    else if (GlobalFunction.OptCalanderMode == 0)
                    {
                        y = at.ToString();
                        x = ml[u1] + "SakaName$" + y;
                        ht.Add(ic, x);
                        ic++;
                        x = x + ",";
                    }
                    else if (GlobalFunction.OptCalanderMode == 2)
                    {
                        y = at.ToString();
                        x = ml[u1] + "SanName$" + y;
                        ht.Add(ic, x);
                        ic++;
                        x = x + ",";
                    }
                    else if (GlobalFunction.OptCalanderMode == 4)
                    {
                        y = at.ToString();
                        x = ml[u1] + "KollamName$" + y;
                        ht.Add(ic, x);
                        ic++;
                        x = x + ",";
                    }
                    y = jt.ToString();
                    x = ml[u1] + "MahName$" + y;
                    ht.Add(ic, x);
                    ic++;
                    y = sd.ToString();
                    x = ml[u1] + "PravishteName$" + y;
                    ht.Add(ic, x);
                    ic++;
                }
                // Modes 6 and 7 add five entries each: both years rt and at, the month and the
                // paksha from rd[3]. rd must be recomputed under each mode before it is read.
                for (int u1 = 6; u1 < 8; u1++)
                {
                    GlobalFunction.OptCalanderMode = (byte)u1;
                    CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out rd);
                    CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out sr, out sd, out rt, out at, out jt, out jtime);
                    
                    x = ml[u1] + "CalendarName$" + u1;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                    y = rt.ToString();
                    x = ml[u1] + "Year$" + y;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                    y = at.ToString();
                    x = ml[u1] + "Year1$" + y;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                    y = jt.ToString();
                    x = ml[u1] + "MahName$" + y;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                    y = rd[3].ToString();
                    x = ml[u1] + "PakshName$" + y;
                    ht.Add(ic, x);
                    ic++;
                    x = x + ",";
                }
                // Mode 6 is left active for the panchang computed below.
                GlobalFunction.OptCalanderMode = 6;
                y = day.ToString();
                x = "DayName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";


                y = tt.TimeStr(t5);
                x = "SR$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = tt.TimeStr(t6);
                x = "SS$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                HoursToText(t1, out y);
                x = "Duration$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                // tt is reused: the moonrise string is parsed, turned into a time number for the
                // date by Days and formatted back. The same steps then run for moonset.
                tt.StrToTmType(s);
                y = tt.TimeStr(a.Days(GlobalFunction.ActiveSet.DOB, tt));
                x = "MR$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";

                tt.StrToTmType(ms);
                y = tt.TimeStr(a.Days(GlobalFunction.ActiveSet.DOB, tt));
                x = "MS$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = ayan.ToString();
                x = "AyanName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = gola.ToString();
                x = "GolaName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = season.ToString();
                x = "SeasonName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                
                // Recomputes rd under mode 6 for tithi, nakshatra, yoga and karan. Each pairs a
                // value with an end time formatted by HoursToText.
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out rd);
                y = rd[4].ToString();
                x = "Tithi$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                HoursToText(rd[5], out y);
                x = "TithiEnd$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                // Nakshatra, yoga and karan are reported as one more than their rd values; tithi
                // is reported as it is.
                y = Convert.ToString(rd[9] + 1);
                x = "NakshatraName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                HoursToText(rd[10], out y);
                x = "NakshatraEnd$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = Convert.ToString(rd[12] + 1);
                x = "YogaName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                HoursToText(rd[13], out y);
                x = "YogaEnd$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                y = Convert.ToString(rd[15] + 1);
                x = "KaranName$" + y;
                ht.Add(ic, x);
                ic++;
                x = x + ",";
                HoursToText(rd[16], out y);
                x = "KaranEnd$" + y;
                ht.Add(ic, x);
                ic++;
                // Reducing modulo 30 keeps the degree within its 30-degree sign; for example, 95.5
                // becomes 5.5. It is formatted with the same helper as hours.
                sunDegree = Astronomy.Modulo(sunDegree, 30);
                HoursToText(sunDegree, out y);
                x = "SunDeg$" + y;
                ht.Add(ic, x);
                ic++;
                moonDegree = Astronomy.Modulo(moonDegree, 30);
                HoursToText(moonDegree, out y);
                x = "MoonDeg$" + y;
                ht.Add(ic, x);
                ic++;
                // On success the array holds 53 entries: 24 from modes 0 to 5, 10 from modes 6 and
                // 7, and 19 day-level entries.
                k = new string[ht.Count];
                for (int u1 = 0; u1 < k.Length; u1++)
                {
                    k[u1] = ht[u1].ToString();
                }
                return (k);
            }
            catch (Exception)
            {
                // Any exception in the loops or formatting returns only n. That is an empty string
                // unless a check failed.
                k = new string[1];
                k[0] = n;
                return (k);
            }
        }     

        #endregion Panchang
    }
}
