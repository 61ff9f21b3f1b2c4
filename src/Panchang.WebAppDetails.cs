/*
 * Builds a string array of panchang details for a date, place and zone, each entry shaped as
 * "Name$..." for a caller to split. The same four checks as the degree method replace DOB and TOB
 * on mismatch, and askey keeps the error code of the last failed check. That code becomes the sole
 * element returned if anything in the main block throws. The method sets GlobalFunction state
 * without the static lock and moves the time of birth to sunrise. It then derives sunrise, sunset,
 * day length and seasonal values, and scans the DTBinaryFile rows that FillBinaryData fills for a
 * window ending two days later. Changes found before SunJay are reported with their local end
 * time.
 */
using System;
using System.Linq;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        public string[] CallPanchDetailsForWebApp(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {

            string askey = "";
            string MoonRise = "";
            string MoonSet = "";
            Hashtable p = new Hashtable();
            int i = 0;
            Astronomy uno = new Astronomy();

            short Ayan, Month, Season, season1;
            double Phase;

            // As in the degree method, a failed check does not stop the calculation; it only swaps
            // in the fixed date and records its code.
            if (vCode != "<VERIFICATION_CODE>")
            {
                askey = "Error-101";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            if (DBModule.EncodeString(weburl) != "kcloo[k&hl")
            {
                askey = "Error-102";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            // callSupp1 is outside any try, so a host-name resolution failure propagates out of
            // this method instead of yielding askey.
            string[] getCS = callSupp1();
            bool checkIn = false;
            for (int i1 = 0; i1 < getCS.Length; i1++)
            {
                if (getCS[i1] == "0.5*,0*&015*,,)" || getCS[i1] == "0.5*,0*&015*,+." || getCS[i1] == "1//*-,-&76+10")
                {
                    checkIn = true;
                    break;
                }
            }
            if (!checkIn)
            {
                askey = "Error-103";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            string Host1 = "";
            try
            {
                Host1 = GetPCName();
            }
            catch (Exception)
            {

            }

            if (Host1 != "/..2.?$/833?" && Host1 != "2?A?2;0=6/00")
            {
                askey = "Error-104";
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            if (GlobalFunction.SetDBPath == null)
            {
                GlobalFunction.SetDBPath = "CyviTor";
            }

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)uno.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            SetClass GetSetClass = new SetClass();


            GetSetClass.DOB.StrToDtType(DOB);
            GetSetClass.TOB.StrToTmType(TOB);
            GetSetClass.Latitude.StrToLatLongType(Latitude);
            GetSetClass.Longitude.StrToLatLongType(Longitude);
            GetSetClass.Zone.StrToLatLongType(Zone);
            GetSetClass.TCor = TCor;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GetSetClass;

            // Phase is the sunrise for the given date and time, and TOB is then overwritten with
            // it, so every value below is taken at sunrise rather than at the supplied time.
            Phase = uno.SunRise(uno.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            GlobalFunction.ActiveSet.TOB.NumToTimeType(Phase);
            uno.SetAstroData();
            GlobalFunction.OptCalculationMode = false;
            // SunJay serves as the cut-off for every row scan and transit loop below; changes at
            // or after it are not reported with a time.
            double SunJay = uno.SunRise((Phase + 1.5));
            double SunSet = uno.SunSet(Phase);
            // Day length is the difference of the TimeNum values of sunset and sunrise.
            double SolarDay = uno.TimeNum(SunSet) - uno.TimeNum(Phase);

            // Ayanamsa 'Z' is used only for Degree and the three values derived from it; the
            // requested ayanamsa is restored right after.
            GlobalFunction.OptAyanamsaName = 'Z';
            GlobalFunction.OptAyanamsaIndex = (byte)uno.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            double Degree = uno.CalcDegreePanchang(1, Phase);
            Degree = Astronomy.Modulo(Degree, 360d);
            // Worked example: Degree 100 gives Modulo(190,360)/180+1 = 2.06, so Ayan 2; 100/180+1
            // = 1.56, so Month 1; 190/60+1 = 4.17, so Season 4. The casts truncate.
            Ayan = (short)((Astronomy.Modulo(Degree + 90d, 360d) / 180d) + 1d);
            Month = (short)((Degree / 180d) + 1d);
            Season = (short)((Astronomy.Modulo(Degree + 90d, 360d) / 60d) + 1d);

            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)uno.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            // For a Modulo result in [0,7) this yields 1 to 7; for example 10.3 reduces to 3.3,
            // which plus 1 truncates to 4.
            season1 = (short)(Astronomy.Modulo(Phase + (GlobalFunction.ActiveSet.dZone / 360d) - 1d, 7d) + 1d);

            uno.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref MoonRise, ref MoonSet);
            // Sun and moon degrees at sunrise under the requested ayanamsa; they are reduced to
            // within a sign further down and recomputed in full for Panchak.
            double SunDeg = Astronomy.Modulo(uno.CalcDegreePanchang(1, Phase), 360d);
            double MoonDeg = Astronomy.Modulo(uno.CalcDegreePanchang(2, Phase), 360d);
            TmType ToB = new TmType();

            #region National
            // Indexed by OptCalanderMode, of which only modes 7, 6 and 0 are used here.
            string[] CalanderName = { "National", "Punjabi", "Bengali", "Tamil", "Kerala", "Nepali", "Chaitradi", "Kartikadi" };
            string clType = "";
            string cl = "";
            string[] GetStrArray;
            try
            {

                // Each mode is set before CallPanchangCalc and CallAfterCalanderChange, since
                // those calls read it; the entry takes the form
                // "Kartikadi$Calendar@7;7,Samvat@7;<Samvathasar>".
                GlobalFunction.OptCalanderMode = 7;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out double[] uno1);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out int Paksh, out int fValue, out int Samvathasar, out int nHour, out int Mah, out int Adhik);
                cl = string.Concat(CalanderName[(int)GlobalFunction.OptCalanderMode], "$Calendar@", (int)GlobalFunction.OptCalanderMode, ";", (int)GlobalFunction.OptCalanderMode); ;
                cl = cl + ",";
                clType = Samvathasar.ToString();
                string cl2 = cl;
                cl = cl2 + "Samvat@" + (int)GlobalFunction.OptCalanderMode + ';' + clType;

                p.Add(i, cl);
                i = i + 1;

                GlobalFunction.OptCalanderMode = 6;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out uno1);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out Paksh, out fValue, out Samvathasar, out nHour, out Mah, out Adhik);
                cl = string.Concat(CalanderName[(int)GlobalFunction.OptCalanderMode], "$Calendar@", (int)GlobalFunction.OptCalanderMode, ";", (int)GlobalFunction.OptCalanderMode); ;
                cl = cl + ",";
                clType = (Samvathasar).ToString();
                string cl3 = cl;
                cl = cl3 + "Samvat@" + (int)GlobalFunction.OptCalanderMode + ';' + clType;

                p.Add(i, cl);
                i = i + 1;

                // No recalculation is done for mode 0: its Samvat value is nHour left over from
                // the mode 6 call.
                GlobalFunction.OptCalanderMode = 0;
                cl = string.Concat(CalanderName[(int)GlobalFunction.OptCalanderMode], "$Calendar@", (int)GlobalFunction.OptCalanderMode, ";", (int)GlobalFunction.OptCalanderMode); ;
                cl = cl + ",";
                clType = (nHour).ToString();
                string cl4 = cl;
                cl = cl4 + "Samvat@" + (int)GlobalFunction.OptCalanderMode + ';' + clType;

                p.Add(i, cl);
                i = i + 1;

                DtType dtype = new DtType();
                // The row window fed to FillBinaryData runs from DOB to two days later; the month
                // and day rollover comes from DateTime.AddDays.
                System.DateTime DT = new System.DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                DT = DT.AddDays(2);

                dtype.Day = DT.Day;
                dtype.Month = DT.Month;
                dtype.Year = DT.Year;

                FillBinaryData(GlobalFunction.ActiveSet.DOB, dtype);

                // Tithi, month, yoga and karan start from row 0. Because of that, the scans below
                // never find a change at row 0 and never read row -1. A tithi above 15 with Mah
                // below 13 advances the month with wrap: 5 becomes 6, 12 becomes 1.
                fValue = Convert.ToInt32(DTBinaryFile.Rows[0]["Tithi"]);
                Mah = Convert.ToInt32(DTBinaryFile.Rows[0]["Mah"]) + 1;
                if ((fValue > 15 && Mah < 13))
                {
                    Mah = (int)Astronomy.Modulo(Mah, 12d) + 1;
                }
                int Yog = Convert.ToInt32(DTBinaryFile.Rows[0]["Yoga"]);
                int Kar = Convert.ToInt32(DTBinaryFile.Rows[0]["Karan"]);
                string GolLdata = "";
                string StrDays = "";
                byte SunRasi, SunRasi1, MoonRasi, MoonRasi1, MoonRasi2, MoonRasi3, MoonN;
                // Only row 0 is used, since the body runs for i1 == 0 and then breaks.
                for (int i1 = 0; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    // SunRasiNx is split into rasi = value/3 and a nakshatra number value - rasi +
                    // rasi/4 in byte arithmetic: 30 gives rasi 10 and nakshatra 22, while 31 gives
                    // 10 and 23.
                    SunRasi = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["SunRasiNx"]) / 3);
                    SunRasi1 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["SunRasiNx"]) - SunRasi + (SunRasi / 4));
                    if (i1 == 0)
                    {
                        // MoonN is built from rasi*3 rather than the raw value, so it matches
                        // SunRasi1 only when SunRasiNx is a multiple of 3; the three Nak entries
                        // are MoonN, MoonN+1 and MoonN+2.
                        MoonN = (byte)((SunRasi * 3) - SunRasi + Convert.ToInt32(Math.Floor(SunRasi / 4d)));
                        GolLdata = "Nak1@" + MoonN + ";" + MoonN + ",Nak2@" + (MoonN + 1) + ";" + (MoonN + 1) + ",Nak3@" + (MoonN + 2) + ";" + (MoonN + 2);
                        cl3 = "SunRasiNiryan$Rasi@" + SunRasi + ";" + SunRasi + ",";
                        cl4 = cl3 + GolLdata;
                        p.Add(i, cl4);
                        i = i + 1;
                        cl = "SunNakshatra$" + SunRasi1;
                        p.Add(i, cl);
                        i = i + 1;
                        break;
                    }
                }
                // Degree is still the full 0 to 360 sayana value here, since it is reduced modulo
                // 30 further down; for example 100 gives rasi 3.
                SunRasi = (byte)Math.Floor((Degree / 30d));
                string cls3 = "SunRasiSayan$" + SunRasi;
                p.Add(i, cls3); i = i + 1;
                MoonRasi = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                MoonRasi1 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasi + (MoonRasi / 4));
                string cls4 = "MoonNakshatra$";
                // Each change of moon nakshatra between consecutive rows is reported with the
                // previous row's SRDays converted to local time, but only when that row lies
                // before SunJay. The tracked value then moves on to the new nakshatra.
                for (int i1 = 1; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    MoonRasi2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[i1]["MoonRasiNx"]) / 3);
                    MoonRasi3 = (byte)(Convert.ToByte(DTBinaryFile.Rows[i1]["MoonRasiNx"]) - MoonRasi2 + (MoonRasi2 / 4));
                    if (MoonRasi1 != MoonRasi3)
                    {
                        if (SunJay > Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]))
                        {
                            double Duration3 = Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]);
                            Duration3 = ToLocalHours(ref Duration3);
                            AdjustAfterMidnight(ref Duration3);
                            HoursToText(Duration3, out string CLType);
                            string cls4d = cls4;
                            cl = cls4d + "MoonNakshatra@" + MoonRasi1 + ";";
                            cls4 = cl + CLType + ",";
                        }

                        MoonRasi1 = MoonRasi3;
                    }

                }
                // A trailing comma means at least one timed entry was written; otherwise the entry
                // falls back to row 0's nakshatra with no time.
                if (cls4.EndsWith(","))
                {
                    cls4 = cls4.Substring(0, (cls4.Length - 1));
                }
                else
                {
                    MoonRasi = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                    MoonRasi1 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasi + (MoonRasi / 4));
                    string CLs3e = cls4;
                    cls4 = CLs3e + "MoonNakshatra@" + MoonRasi1 + ";";
                }
                p.Add(i, cls4);
                i = i + 1;
                MoonRasi = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                MoonRasi1 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) - MoonRasi + (MoonRasi / 4));
                cls4 = "MoonRasi$";
                StrDays = "";
                for (int i1 = 1; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    MoonRasi2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[i1]["MoonRasiNx"]) / 3);
                    MoonRasi3 = (byte)(Convert.ToByte(DTBinaryFile.Rows[i1]["MoonRasiNx"]) - MoonRasi2 + (MoonRasi2 / 4));
                    // Same scan as for the nakshatra, but on the rasi part (MoonRasiNx / 3).
                    if (MoonRasi != MoonRasi2)
                    {
                        if (SunJay > Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]))
                        {
                            double Duration3 = Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]);
                            Duration3 = ToLocalHours(ref Duration3);
                            AdjustAfterMidnight(ref Duration3);
                            HoursToText(Duration3, out string CLType);
                            string cls4d = cls4;
                            cl = cls4d + "MoonRasi@" + MoonRasi + ";";
                            cls4 = cl + CLType + ",";
                        }

                        MoonRasi = MoonRasi2;
                    }

                }
                if (cls4.EndsWith(","))
                {
                    cls4 = cls4.Substring(0, (cls4.Length - 1));
                }
                else
                {
                    MoonRasi = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MoonRasiNx"]) / 3);
                    string CLs3e = cls4;
                    cls4 = CLs3e + "MoonRasi@" + MoonRasi + ";";
                }
                p.Add(i, cls4);
                i = i + 1;
                // Tithi numbers above 15 mark the second paksha.
                if (fValue > 15)
                {
                    Paksh = 2;
                }
                else
                {
                    Paksh = 1;
                }
                cls3 = "Paksh$" + Paksh;
                p.Add(i, cls3);
                i = i + 1;
                // trueIpw stays true until a timed tithi entry is written. A first change at or
                // after SunJay is then written without a time and ends the scan. A later such
                // change after timed entries ends it without writing.
                bool trueIpw = true;
                cls4 = "Tithi$";
                for (int i1 = 0; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i1]["Tithi"]) != fValue)
                    {
                        if (SunJay > Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]))
                        {
                            trueIpw = false;
                            double durat3 = Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]);
                            durat3 = ToLocalHours(ref durat3);
                            AdjustAfterMidnight(ref durat3);
                            HoursToText(durat3, out string CLType);
                            // Tithis above 15 are folded into 1 to 15, with 30 kept as 30: 20
                            // becomes 5, 30 stays 30.
                            if (fValue > 15)
                            {
                                fValue = (int)Astronomy.Modulo(fValue, 15d);
                                if (fValue == 0)
                                {
                                    fValue = 30;
                                }
                            }
                            string cls4d = cls4;
                            cl = cls4d + "Tithi@" + fValue + ';' + CLType;
                            cls4 = cl + ",";
                        }
                        else if (!trueIpw)
                        {
                            break;
                        }
                        else
                        {
                            if (fValue > 15)
                            {
                                fValue = (int)Astronomy.Modulo(fValue, 15d);
                                if (fValue == 0)
                                {
                                    fValue = 30;
                                }
                            }
                            string cls4d = cls4;
                            cl = cls4d + "Tithi@" + fValue + ';';
                            cls4 = cl + ",";
                            break;
                        }
                        // fValue moves to the new tithi so the next entry reports the one that
                        // follows.
                        fValue = Convert.ToInt32(DTBinaryFile.Rows[i1]["Tithi"]);
                    }
                }
                if (cls4.EndsWith(","))
                {
                    cls4 = cls4.Substring(0, (cls4.Length - 1));
                }
                p.Add(i, cls4);
                i = i + 1;
                // Nakshatra spans are 40/3 degrees and charans a quarter of that. MoonDeg 25 gives
                // nakshatra floor(1.875) = 1 and remainder 11.67. Times 3/10 that is 3.5, so
                // charan 4.
                SunRasi = (byte)Math.Floor((MoonDeg * 3d / 40d));
                SunRasi1 = (byte)((Math.Floor(((MoonDeg - SunRasi * 40d / 3d) * 3d / 10d)) + 1d));
                cls3 = "Charan$" + SunRasi1;
                p.Add(i, cls3); i = i + 1;
                trueIpw = true;
                // Same scan rules as Tithi, without folding the yoga number.
                cls4 = "Yoga$";
                for (int i1 = 0; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i1]["Yoga"]) != Yog)
                    {
                        if (SunJay > Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]))
                        {
                            trueIpw = false;
                            double durat3 = Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]);
                            durat3 = ToLocalHours(ref durat3);
                            AdjustAfterMidnight(ref durat3);
                            HoursToText(durat3, out string CLType);
                            string cls4d = cls4;
                            cl = cls4d + "Yoga@" + Yog + ';' + CLType;
                            cls4 = cl + ",";
                        }
                        else if (!trueIpw)
                        {
                            break;
                        }
                        else
                        {
                            string cls4d = cls4;
                            cl = cls4d + "Yoga@" + Yog + ';';
                            cls4 = cl + ",";
                            break;
                        }
                        Yog = Convert.ToInt32(DTBinaryFile.Rows[i1]["Yoga"]);
                    }
                }
                if (cls4.EndsWith(","))
                {
                    cls4 = cls4.Substring(0, (cls4.Length - 1));
                }
                p.Add(i, cls4);
                i = i + 1;
                // Unlike Tithi and Yoga, there is no early break. Every karan change before SunJay
                // is written and later ones are skipped, so with none before SunJay the entry is
                // just "Karan$".
                cls4 = "Karan$";
                for (int i1 = 0; i1 < DTBinaryFile.Rows.Count; i1++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[i1]["Karan"]) != Kar)
                    {
                        if (SunJay > Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]))
                        {
                            double durat3 = Convert.ToDouble(DTBinaryFile.Rows[(i1 - 1)]["SRDays"]);
                            durat3 = ToLocalHours(ref durat3);
                            AdjustAfterMidnight(ref durat3);
                            HoursToText(durat3, out string CLType);
                            // durat3 is reused for the karan number after HoursToText has captured
                            // the time. Kar 0 gives 11, 57 and above give Kar-49 (57 gives 8), and
                            // 1 to 56 give (Kar-1)%7+1 (9 gives 2).
                            if (Kar == 0)
                            {
                                durat3 = 10d;
                            }
                            else if (Kar >= 57)
                            {
                                durat3 = (Kar - 50);
                            }
                            else if ((Kar > 0 && Kar < 57))
                            {
                                durat3 = ((Kar - 1) % 7);
                            }
                            string cls4d = cls4;
                            cl = cls4d + "Karan@" + (durat3 + 1) + ';' + CLType;
                            cls4 = cl + ",";
                        }
                        Kar = Convert.ToInt32(DTBinaryFile.Rows[i1]["Karan"]);
                    }
                }
                if (cls4.EndsWith(","))
                {
                    cls4 = cls4.Substring(0, (cls4.Length - 1));
                }
                p.Add(i, cls4);
                i = i + 1;
                // The flag after the month is 2 when Sansarp is positive. Otherwise it is 1 when
                // Mah exceeded 12, with Mah brought back into 1 to 12 (13 becomes 1), and 0
                // otherwise.
                if (Convert.ToInt32(DTBinaryFile.Rows[0]["Sansarp"]) > 0)
                {
                    SunRasi1 = (byte)(2);

                }
                else
                {
                    if (Mah > 12)
                    {
                        Mah = Mah - 12;
                        SunRasi1 = (byte)(1);
                    }
                    else
                    {
                        SunRasi1 = (byte)(0);
                    }

                }
                string wr = Mah.ToString();
                cls3 = "Mah$Mah@" + wr + ";" + SunRasi1;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                string x = season1.ToString();
                cls3 = "Day$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                x = ToB.TimeStr(Phase);
                cls3 = "SunRise$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                x = ToB.TimeStr(SunSet);
                cls3 = "SunSet$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                HoursToText(SolarDay, out x);
                cls3 = "Duration$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                // "----" is the value meaning no moonrise, passed through as is; otherwise the
                // time string is parsed and reformatted against DOB.
                if (MoonRise != "----")
                {
                    ToB.StrToTmType(MoonRise.ToString());
                    x = ToB.TimeStr(uno.Days(GlobalFunction.ActiveSet.DOB, ToB));
                }
                else
                {
                    x = MoonRise;
                }
                cls3 = "MoonRise$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                if (MoonSet != "----")
                {
                    ToB.StrToTmType(MoonSet.ToString());
                    x = ToB.TimeStr(uno.Days(GlobalFunction.ActiveSet.DOB, ToB));
                }
                else
                {
                    x = MoonSet;
                }
                cls3 = "MoonSet$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";

                x = Ayan.ToString();
                cls3 = "Ayan$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                x = Month.ToString();
                cls3 = "Gola$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                x = Season.ToString();
                cls3 = "Season$" + x;
                p.Add(i, cls3); i = i + 1;
                cls3 = cls3 + ",";
                // Only the degrees within the current sign are reported, each value reduced modulo
                // 30.
                SunDeg = Astronomy.Modulo(SunDeg, 30d);
                HoursToText(SunDeg, out x);
                cls3 = "SunDegNiryan$" + x;
                p.Add(i, cls3); i = i + 1;
                Degree = Astronomy.Modulo(Degree, 30d);
                HoursToText(Degree, out x);
                cls3 = "SunDegSayan$" + x;
                p.Add(i, cls3); i = i + 1;
                MoonDeg = Astronomy.Modulo(MoonDeg, 30d);
                HoursToText(MoonDeg, out x);
                cls3 = "MoonDeg$" + x;
                p.Add(i, cls3); i = i + 1;
                // Full unreduced degrees are needed again for the Panchak, Bhadra and Gandmool
                // sign and nakshatra indexes.
                SunDeg = uno.CalcDegreePanchang(1, Phase);
                MoonDeg = uno.CalcDegreePanchang(2, Phase);
                // s1 is the moon's sign 1 to 12 at sunrise, and s3*30 its next sign boundary: s1
                // 10 targets 300 degrees, s1 12 targets 0. fValue is the sign at SunJay.
                int s1 = (int)(Math.Floor(MoonDeg / 30) + 1);
                double durat = Phase - 0.00001d;
                double s3 = Astronomy.Modulo(s1, 12d);
                double duration3 = CalculateTransit(durat, s3 * 30d, 2, 1);
                durat = ToLocalHours(ref duration3);
                MonDeg = uno.CalcDegreePanchang(2, SunJay);
                cls3 = "Panchak$";
                fValue = (int)(Math.Floor(MonDeg / 30) + 1);
                // A move from sign 10 to 11 gives a start time, and from 12 to 1 an end time.
                // PanchakFull is added when both signs are 11 or more, or when the move is from 11
                // to 1.
                if (s1 == 10 && fValue == 11)
                {
                    AdjustAfterMidnight(ref durat);
                    HoursToText(durat, out x);
                    cls3 = cls3 + "PanchakStart@" + x;
                }
                if (s1 == 12 && fValue == 1)
                {
                    AdjustAfterMidnight(ref durat);
                    HoursToText(durat, out x);
                    cls3 = cls3 + "PanchakEnd@" + x;
                }

                if ((s1 >= 11 && fValue >= 11) || (s1 == 11 && fValue == 1))
                {
                    cls3 = cls3 + "PanchakFull@" + 100;
                }

                p.Add(i, cls3); i = i + 1;
                // BhadraNo counts 6-degree steps of moon-sun elongation (0 to 59), and s3 is the
                // next step boundary. Each crossing before SunJay is tested: s3 7 (42 degrees) is
                // a start and s3 8 (48 degrees) an end, as are later indexes with remainders 0 and
                // 1 modulo 7.
                int BhadraNo = (int)Math.Floor((Astronomy.Modulo((MoonDeg - SunDeg), 360) / 6));
                s3 = Astronomy.Modulo((BhadraNo + 1), 60);
                duration3 = CalculateTransit(Phase, s3 * 6, 3, 1);
                durat = ToLocalHours(ref duration3);
                cls3 = "Bhadra$";
                while (duration3 < SunJay)
                {
                    AdjustAfterMidnight(ref durat);
                    if (s3 % 7 == 0 && s3 > 5)
                    {
                        HoursToText(durat, out x);
                        cls3 = cls3 + "BhadraStart@" + x;

                    }
                    else if (s3 % 7 == 1 && s3 > 5)
                    {
                        HoursToText(durat, out x);
                        if (!cls3.Contains("@"))
                        {
                            cls3 = cls3 + "BhadraEnd@" + x;
                        }
                        else
                        {
                            cls3 = cls3 + ",BhadraEnd@" + x;
                        }
                    }
                    s3 = Astronomy.Modulo((s3 + 1), 60d);
                    duration3 = CalculateTransit(duration3, s3 * 6, 3, 1);
                    durat = ToLocalHours(ref duration3);
                    if (duration3 >= SunJay)
                    {
                        break;
                    }
                }
                p.Add(i, cls3); i = i + 1;
                // Nakshatra index 0 to 26 at sunrise; each following boundary at s3*40/3 degrees
                // is found with CalculateTransit. For example index 25 targets boundary 26 at
                // 346.67 degrees.
                SunRasi = (byte)Math.Floor((Astronomy.Modulo(MoonDeg, 360) * 3 / 40));
                durat = Phase;
                s3 = Astronomy.Modulo((SunRasi + 1), 27);
                duration3 = CalculateTransit(durat, s3 * 40 / 3, 2, 1);
                durat = ToLocalHours(ref duration3);
                cls3 = "Gandmool$";
                while (duration3 < SunJay)
                {
                    AdjustAfterMidnight(ref durat);
                    // Reaching boundary 26, 8 or 17 writes a start time, and reaching 1, 10 or 19
                    // an end time.
                    if (s3 == 26 || s3 == 8 || s3 == 17)
                    {
                        HoursToText(durat, out x);
                        cls3 = cls3 + "GandmoolStart@" + x;
                    }
                    if (s3 == 1 || s3 == 10 || s3 == 19)
                    {
                        HoursToText(durat, out x);
                        cls3 = cls3 + "GandmoolEnd@" + x;
                    }
                    durat = duration3;
                    s3 = Astronomy.Modulo((s3 + 1), 27);
                    duration3 = CalculateTransit(durat, s3 * 40 / 3, 2, 1);
                    durat = ToLocalHours(ref duration3);
                }
                p.Add(i, cls3); i = i + 1;

                // Keys were added as consecutive ints from 0, one per entry, so copying by index
                // keeps insertion order.
                GetStrArray = new string[p.Count];
                int s2;
                for (s2 = 0; s2 < GetStrArray.Length; s2++)
                {
                    GetStrArray[s2] = (p[s2]).ToString();
                }
            }
            catch (Exception)
            {
                GetStrArray = new string[1];
                GetStrArray[0] = askey;
            }
            #endregion

            return GetStrArray;
        }
    
        /// <summary>The addresses of this machine, each encoded as DBModule.EncodeString does.</summary>
        private string[] callSupp1()
        {
            // Resolves this machine's own host name through DNS and encodes every address
            // returned.
            return System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList.Select(address => DBModule.EncodeString(address.ToString())).ToArray();
        }

        /// <summary>The physical address of this machine's first network interface that has one (the loopback has none), encoded as DBModule.EncodeString does.</summary>
        private string GetPCName()
        {
            // Interfaces with an empty physical address are skipped; when none has one, the result
            // is the empty string.
            string address = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Select(nic => nic.GetPhysicalAddress().ToString()).FirstOrDefault(mac => mac.Length > 0) ?? string.Empty;
            // An empty address is returned unencoded, so it can never equal a non-empty encoded
            // value.
            return address.Length > 0 ? DBModule.EncodeString(address) : address;
        }
    }
}
