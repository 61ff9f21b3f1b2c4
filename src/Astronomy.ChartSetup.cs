/*
 * Builds the active chart in GlobalFunction.ActiveSet from the birth date, time and place.
 * CalcChartFromService gets planet longitudes, latitudes, distances and speeds from a web service.
 * Initialise takes its inputs as arguments and computes the same arrays locally through
 * CalcHouseCusps and CalcDegreeWithSpeed. Both derive local mean time, the ayanamsa in Dayan, and
 * signs, nakshatras and lords for indices 0 to 12, then finish with retrograde and combustion.
 * SetAstroData is the entry point: it runs the service path only while PlanetDegreeCalcFlag is
 * false, and it always recomputes the KP cusps.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Fills ActiveSet from a web-service reply instead of the local ephemeris. On success it
        /// sets PlanetDegreeCalcFlag, so SetAstroData will not call it again for the same chart.
        /// Any exception is passed on to the caller.
        /// </summary>
        private void CalcChartFromService()
        {
            double zg, zf;
            double x;
            // Ephemeris settings are initialised before the early-return check, so they are set
            // even when no chart is computed.
            InitEphemerisSettings();
            int num = 32611195;
            int maxdeg = 58510196;
            try
            {
                // When either flag is set the method leaves before any chart field changes, and
                // PlanetDegreeCalcFlag stays false.
                if (GlobalFunction.aif || GlobalFunction.aig)
                {
                    return;
                }
                GlobalFunction.Lmt = 12964;
                // Lmt1 ends up 2000 below the first Lmt value, giving the 10964 that Ayanamsa
                // compares against. Lmt itself is overwritten with local mean time further down.
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
                GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
                // Dividing a degree difference by 15 turns it into hours, at 15 degrees per hour.
                // Example: zone 82.5 and longitude 77.5 give (82.5 - 77.5) / 15 = 0.333, so TotCor
                // is TCor minus 20 minutes.
                GlobalFunction.ActiveSet.TotCor = GlobalFunction.ActiveSet.TCor - ((GlobalFunction.ActiveSet.dZone - GlobalFunction.ActiveSet.dLongitude) / 15);
                GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();
                zg = GlobalFunction.ActiveSet.TOB.Hour;
                zf = GlobalFunction.ActiveSet.TOB.Minute;
                x = GlobalFunction.ActiveSet.TOB.Second;
                // Local mean time in decimal hours is clock time plus the longitude-minus-zone
                // offset plus TCor. Example: 10:30:00 with longitude 77.5, zone 82.5 and TCor 0
                // gives 10.5 - 0.333 = 10.167.
                GlobalFunction.Lmt = (zg) + (zf / 60) + (x / 3600) + ((GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15) + GlobalFunction.ActiveSet.TCor;
                GlobalFunction.ActiveSet.DayNum = Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

                // A positive OptAyanamsaIndex selects a custom ayanamsa. Otherwise Dayan is the
                // default ayanamsa plus nutation, the same sum the conversion loop below adds
                // back.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    GlobalFunction.ActiveSet.Dayan = CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    GlobalFunction.ActiveSet.Dayan = CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum);
                }

                InitCombust();

                DallaRa.WebHoroMultiLangService1Test.Service mh = new WebHoroMultiLangService1Test.Service();
                int pct = 0;

                // pct passes the OptRahu choice to the service: 0 when it is set, 1 otherwise.
                if (GlobalFunction.OptRahu)
                {
                    pct = 0;
                }
                else
                {
                    pct = 1;
                }
                // The reply's first four elements are comma-separated lists in this order:
                // longitudes, latitudes, distances and speeds. Each list ends in one extra
                // character, which the Substring calls drop before splitting.
                string[] mypd = mh.CalDegreewebWithAstroOption(num, GlobalFunction.ActiveSet.DayNum, GlobalFunction.ActiveSet.Latitude.LatLongToStrFull(), GlobalFunction.ActiveSet.Longitude.LatLongToStrFull(), pct, GlobalFunction.WebUrl, maxdeg);
                int i = 0;

                #region CalcSignNRes
                string degreeText = mypd[0].Substring(0, mypd[0].Length - 1);
                char[] separator = new char[] { ',' };
                // Values are parsed with the invariant culture, so a '.' decimal point reads the
                // same under any system locale. A value's position in the list is its planet
                // index.
                foreach (string str_2 in degreeText.Split(separator))
                {
                    GlobalFunction.ActiveSet.PlanetDegree[i] = Convert.ToDouble(str_2, System.Globalization.CultureInfo.InvariantCulture);
                    i++;
                }

                i = 0;
                string latitudeText = mypd[1].Substring(0, mypd[1].Length - 1);
                separator = new char[] { ',' };
                foreach (string str_3 in latitudeText.Split(separator))
                {
                    GlobalFunction.ActiveSet.PlanetLat[i] = Convert.ToDouble(str_3, System.Globalization.CultureInfo.InvariantCulture);
                    i++;
                }

                i = 0;
                string distanceText = mypd[2].Substring(0, mypd[2].Length - 1);
                separator = new char[] { ',' };
                foreach (string str_4 in distanceText.Split(separator))
                {
                    GlobalFunction.ActiveSet.PlanetDistance[i] = Convert.ToDouble(str_4, System.Globalization.CultureInfo.InvariantCulture);
                    i++;
                }

                i = 0;
                string speedText = mypd[3].Substring(0, mypd[3].Length - 1);
                separator = new char[] { ',' };
                foreach (string str_5 in speedText.Split(separator))
                {
                    GlobalFunction.ActiveSet.PlanetSpeed[i] = Convert.ToDouble(str_5, System.Globalization.CultureInfo.InvariantCulture);
                    i++;
                }


                // The ascendant's speed is replaced by a finite difference. It takes the cusp
                // 0.001 day later minus the current index-0 degree, wraps the result into 0..360
                // and multiplies by 1000 to get degrees per day. Example: 120.000 moving to
                // 120.361 gives 0.361 * 1000 = 361. This runs before index 0 is shifted by the
                // loop below.
                GlobalFunction.ActiveSet.PlanetSpeed[0] = Modulo(CalcHouseCusps(GlobalFunction.ActiveSet.DayNum + 0.001) - GlobalFunction.ActiveSet.PlanetDegree[0], 360) * 1000;

                // Rlst is kept in the range 0..24 hours. Dividing by 365.2422 days and multiplying
                // by 24 turns the day count into hours, which are then offset by the constant and
                // currentValue.
                GlobalFunction.ActiveSet.Rlst = Modulo((GlobalFunction.ActiveSet.DayNum + 1) / 365.2422 * 24 - 17.401211 + currentValue, 24);

                DBModule.GetDBAyanamsaValue();

                // Indices 0 to 12 are converted to the chosen ayanamsa and wrapped into 0..360,
                // which the sign and nakshatra formulas below depend on.
                for (int index = 0; index <= 12; index++)
                {
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        GlobalFunction.ActiveSet.PlanetDegree[index] = (GlobalFunction.ActiveSet.PlanetDegree[index] + CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum) - CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex));
                    }
                    GlobalFunction.ActiveSet.PlanetDegree[index] = Modulo(GlobalFunction.ActiveSet.PlanetDegree[index], 360);

                }

                for (int index = 0; index <= 12; index++)
                {
                    // The sign 1..12 comes from 30-degree slices and the nakshatra 1..27 from
                    // 13.333-degree slices (deg * 3 / 40). Example: 125.4 gives floor(4.18) + 1 =
                    // 5 and floor(9.405) + 1 = 10.
                    GlobalFunction.ActiveSet.Rasi[index] = System.Convert.ToByte(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[index] / 30) + 1);

                    GlobalFunction.ActiveSet.Nakshatra[index] = System.Convert.ToByte(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[index] * 3 / 40) + 1);

                    // Nakshatra lords repeat in a cycle of nine, so nakshatra 10 gives (10 - 1)
                    // mod 9 + 1 = 1, the same as nakshatra 1. CalcDegreeLords then writes
                    // NakshatraLord again through its out argument.
                    GlobalFunction.ActiveSet.NakshatraLord[index] = nLord(System.Convert.ToInt32(Modulo(GlobalFunction.ActiveSet.Nakshatra[index] - 1, 9)) + 1);

                    CalcDegreeLords(GlobalFunction.ActiveSet.PlanetDegree[index], out GlobalFunction.ActiveSet.RasiLord[index], out GlobalFunction.ActiveSet.NakshatraLord[index], out GlobalFunction.ActiveSet.SubLord[index], out GlobalFunction.ActiveSet.SubSubLord[index]);


                }

                #endregion

                // Retrograde and combustion are computed only after every degree and speed is
                // final.
                CalcRetrograde(GlobalFunction.ActiveSet.DayNum);

                if (GlobalFunction.OptCombustionMode == 0)
                {
                    CalcCombustion();
                }
                else
                {
                    CalcCombustion();
                }

                // Marks the chart as computed; SetAstroData checks this flag to skip the service
                // call.
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Computes the same chart fields as CalcChartFromService, but from the arguments and the
        /// local ephemeris, and it also recomputes the KP cusps. It does not set
        /// PlanetDegreeCalcFlag, so a later SetAstroData still runs the service path while that
        /// flag is false.
        /// </summary>
        public void Initialise(DtType MyDOB, TmType MyTOB, LatLongType Mylatitude, LatLongType Mylongitude, LatLongType MyZone, double MyTimeCorrection, char AyanamsaType, bool TrueMeanRahu)
        {
            double zg, zf;
            double x;
            double[] d = new double[4];

            // Latitude and longitude are stored before InitEphemerisSettings and before the flag
            // check, so they change even when the method returns early.
            GlobalFunction.ActiveSet.Latitude = Mylatitude;
            GlobalFunction.ActiveSet.Longitude = Mylongitude;
            InitEphemerisSettings();
            try
            {

                if (GlobalFunction.aif || GlobalFunction.aig)
                {
                    return;
                }
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                GlobalFunction.ActiveSet.TCor = MyTimeCorrection;
                GlobalFunction.ActiveSet.dZone = MyZone.StrDeg();
                GlobalFunction.ActiveSet.dLongitude = Mylongitude.StrDeg();
                GlobalFunction.ActiveSet.TotCor = GlobalFunction.ActiveSet.TCor - ((GlobalFunction.ActiveSet.dZone - GlobalFunction.ActiveSet.dLongitude) / 15);
                GlobalFunction.ActiveSet.dLatitude = Mylatitude.StrDeg();
                zg = MyTOB.Hour;
                zf = MyTOB.Minute;
                x = MyTOB.Second;
                GlobalFunction.Lmt = zg + (zf / 60) + (x / 3600) + ((GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15) + GlobalFunction.ActiveSet.TCor;
                GlobalFunction.ActiveSet.DayNum = Days(MyDOB, MyTOB);

                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    GlobalFunction.ActiveSet.Dayan = CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    GlobalFunction.ActiveSet.Dayan = CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum);
                }

                InitCombust();

                // Index 0 is the ascendant from CalcHouseCusps, and unlike the other indices it
                // gets no latitude, distance or speed here.
                for (int planet = 0; planet <= 12; planet++)
                {
                    if (planet == 0)
                    {
                        GlobalFunction.ActiveSet.PlanetDegree[0] = CalcHouseCusps(GlobalFunction.ActiveSet.DayNum);

                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            GlobalFunction.ActiveSet.PlanetDegree[0] = GlobalFunction.ActiveSet.PlanetDegree[0] + CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum) - CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                        }

                        GlobalFunction.ActiveSet.PlanetDegree[0] = Modulo(GlobalFunction.ActiveSet.PlanetDegree[0], 360);
                    }
                    else
                    {
                        // Indices 8 and 9 are a pair 180 degrees apart. With OptRahu set both come
                        // from ephemeris body 8, otherwise both come from body 9. Example: a body
                        // at 100 gives index 8 = 100 and index 9 = Modulo(100 - 180, 360) = 280.
                        if ((planet == 8) || (planet == 9))
                        {                            
                            if (GlobalFunction.OptRahu)
                            {
                                if (planet == 8)
                                {
                                    GlobalFunction.ActiveSet.PlanetDegree[planet] = CalcDegreeWithSpeed(8, GlobalFunction.ActiveSet.DayNum, ref d);
                                }
                                else
                                {
                                    GlobalFunction.ActiveSet.PlanetDegree[planet] = Modulo(CalcDegreeWithSpeed(8, GlobalFunction.ActiveSet.DayNum, ref d) - 180, 360);
                                }
                            }
                            else
                            {
                                if (planet == 8)
                                {
                                    GlobalFunction.ActiveSet.PlanetDegree[planet] = CalcDegreeWithSpeed(9, GlobalFunction.ActiveSet.DayNum, ref d);
                                }
                                else
                                {
                                    GlobalFunction.ActiveSet.PlanetDegree[planet] = Modulo(CalcDegreeWithSpeed(9, GlobalFunction.ActiveSet.DayNum, ref d) - 180, 360);
                                }
                            }
                        }
                        else
                        {
                            GlobalFunction.ActiveSet.PlanetDegree[planet] = CalcDegreeWithSpeed((byte)(planet), GlobalFunction.ActiveSet.DayNum, ref d);
                        }

                        // This is the same conversion as in the service path: default ayanamsa
                        // plus nutation is added back, and the selected ayanamsa is subtracted.
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            GlobalFunction.ActiveSet.PlanetDegree[planet] = GlobalFunction.ActiveSet.PlanetDegree[planet] + CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum) - CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                        }

                        GlobalFunction.ActiveSet.PlanetDegree[planet] = Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet], 360);
                        // d holds what the last CalcDegreeWithSpeed call filled in, with latitude,
                        // distance and speed in elements 1 to 3.
                        GlobalFunction.ActiveSet.PlanetLat[planet] = d[1];
                        GlobalFunction.ActiveSet.PlanetDistance[planet] = d[2];
                        GlobalFunction.ActiveSet.PlanetSpeed[planet] = d[3];
                    }
                }

                GlobalFunction.ActiveSet.Rlst = Modulo((GlobalFunction.ActiveSet.DayNum + 1) / 365.2422 * 24 - 17.401211 + currentValue, 24);

                for (int index = 0; index <= 12; index++)
                {
                    GlobalFunction.ActiveSet.Rasi[index] = System.Convert.ToByte(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[index] / 30) + 1);

                    GlobalFunction.ActiveSet.Nakshatra[index] = System.Convert.ToByte(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[index] * 3 / 40) + 1);

                    CalcDegreeLords(GlobalFunction.ActiveSet.PlanetDegree[index], out GlobalFunction.ActiveSet.RasiLord[index], out GlobalFunction.ActiveSet.NakshatraLord[index], out GlobalFunction.ActiveSet.SubLord[index], out GlobalFunction.ActiveSet.SubSubLord[index]);


                }

                // The KP cusps use ActiveSet.KPNo only when gPackageType is 6, and 0 otherwise.
                new House_KP().CuspCal(GlobalFunction.gPackageType == 6 ? GlobalFunction.ActiveSet.KPNo : (short)0);

                CalcRetrograde(GlobalFunction.ActiveSet.DayNum);

                CalcCombustion();

            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Makes sure the chart has been computed once through the service, then recomputes the KP
        /// cusps and clears InitReq on every call. If CalcChartFromService leaves early,
        /// ForceCalcFlag is still cleared while PlanetDegreeCalcFlag stays false.
        /// </summary>
        public void SetAstroData()
        {
            try
            {
                if (GlobalFunction.ActiveSet.PlanetDegreeCalcFlag == false)
                {
                    CalcChartFromService();

                    GlobalFunction.ActiveSet.ForceCalcFlag = false;
                }
                House_KP k = new House_KP();
                if (GlobalFunction.gPackageType == 6)
                {
                    k.CuspCal(Convert.ToInt16(GlobalFunction.ActiveSet.KPNo));
                }
                else
                {
                    k.CuspCal(0);
                }


                GlobalFunction.ActiveSet.InitReq = false;
            }
            catch (Exception)
            {
                throw;
            }
        }


    }
}
