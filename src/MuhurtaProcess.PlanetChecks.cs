/*
 * Adds hour, planetary-period and transit markings to the rows of MuhurtaArray, and also produces
 * encoded strings that describe the host. MarkHora assigns a hora lord to each row.
 * MarkPlanetCombust widens marked runs in CombustFromTable to whole weekdays and extra days.
 * MarkJupiterInLeo flags rows inside transit spans read from the LeoMaster database. MarkHora and
 * MarkJupiterInLeo insert copied rows at boundaries and raise Cntr, which all these loops read as
 * the last index. arz, asa, asb and asc read the server name, IP addresses, a disk serial number
 * and a MAC address, and pass each through EncodeString.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Globalization;
using System.Net;
using System.Web;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// These values index the mm* rule tables, and the same names are used as cell numbers (for
        /// example mmPlanetCombust[(byte)Planets.Sat] is cell 6). CombustFromTable is indexed by
        /// Rah - 2 (5) and Ket - 2 (6).
        /// </summary>
        public enum Planets : int
        {
            Sun = 0,
            Mon = 1,
            Mar = 2,
            Mer = 3,
            Jup = 4,
            Ven = 5,
            Sat = 6,
            Rah = 7,
            Ket =8
        }

        /// <summary>
        /// Gives rows a Hora value from 1 to 7. Each sunrise-to-sunrise day is split into 24 equal
        /// horas, and a copied row is inserted where a hora boundary falls within 0.000001 of a day
        /// of existing rows. The shared fields insertIndex and Cntr move forward with each insert.
        /// </summary>
        private void MarkHora()
        {
            if (mmHora[7] != 4)
            {
                double sunRise = default;
                double nextSunRise = default;
                byte dayLord = default;
                byte horaLord = default;
                byte hour;
                double horaLength = default;
                double dayStart = default;

                sunRise = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                // dayLord is a weekday from 1 to 7, taken from the whole day number of sunrise
                // shifted by Zone / 360 of a day.
                dayLord = (byte)(Astronomy.Modulo(IntegerPart(sunRise + Zone / 360d) - 2d, 7d) + 1);

                // Searching from 1.5 days later gives the following sunrise. One twenty-fourth of
                // the gap between the two sunrises is the length of one hora.
                nextSunRise = astronomy.SunRise(sunRise + Zone / 360d + 1.5d);
                dayStart = sunRise;
                horaLength = (nextSunRise - sunRise) / 24d;
                insertIndex = 0;
                for (int index = 1; index <= Cntr; index++)
                {
                    // Horas are handed out only when a row reaches the next sunrise, which
                    // completes the previous day's 24 horas. Rows after the last sunrise crossing
                    // in the range keep whatever Hora they had.
                    if (MuhurtaArray[index].MuDayNum >= nextSunRise)
                    {
                        for (hour = 1; hour <= 24; hour++)
                        {
                            horaLord = hour;
                            sunRise = sunRise + horaLength;
                            // Each hora advances the lord by 5 modulo 7. For example, dayLord 1
                            // gives 1, 6, 4, 2 and 0 for the first five horas, and each is stored
                            // plus 1.
                            horaLord = (byte)Astronomy.Modulo(dayLord + 5 * (horaLord - 1), 7.0d);
                            // Every row up to and including the end of this hora, and before the
                            // current day's row, gets this hora's lord.
                            while (sunRise >= MuhurtaArray[insertIndex].MuDayNum && insertIndex < index)
                            {
                                MuhurtaArray[insertIndex].Hora = (byte)(horaLord + 1);
                                insertIndex++;
                            }

                            if (insertIndex > 0)
                            {
                                // A row is inserted only if the boundary lies between two rows and
                                // within 0.000001 of a day of both of them. The copy takes the
                                // boundary time and the new lord.
                                if (((sunRise < MuhurtaArray[insertIndex].MuDayNum) && ((MuhurtaArray[insertIndex].MuDayNum - sunRise) < 0.000001) && (sunRise > MuhurtaArray[insertIndex - 1].MuDayNum) && ((sunRise - MuhurtaArray[insertIndex - 1].MuDayNum) < 0.000001)))
                                {
                                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                    MuhurtaArray[insertIndex].MuDayNum = sunRise;
                                    MuhurtaArray[insertIndex].Hora = (byte)(horaLord + 1);
                                    // The inserted row moves the rest of the list up by one, so
                                    // Cntr, index and insertIndex are all raised to keep pointing
                                    // at the same rows.
                                    Cntr++;
                                    index++;
                                    insertIndex++;
                                }
                            }
                            else if (((sunRise < MuhurtaArray[insertIndex].MuDayNum) && ((MuhurtaArray[insertIndex].MuDayNum - sunRise) < 0.000001)))
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = sunRise;
                                MuhurtaArray[insertIndex].Hora = (byte)(horaLord + 1);
                                Cntr++;
                                index++;
                                insertIndex++;
                            }
                        }
                        // The next day starts at the row that triggered this pass. Its sunrise is
                        // found from just after that row's time.
                        insertIndex = index;
                        sunRise = astronomy.SunRise(MuhurtaArray[index].MuDayNum + 0.001d);
                        dayLord = (byte)(Astronomy.Modulo(IntegerPart(sunRise + Zone / 360d) - 2d, 7.0d) + 1);
                        nextSunRise = astronomy.SunRise(sunRise + Zone / 360d + 1.5d);
                        dayStart = sunRise;
                        horaLength = (nextSunRise - sunRise) / 24d;
                    }
                }
            }
        }

        /// <summary>
        /// Widens the runs in CombustFromTable columns 5 and 6 to whole weekdays. Inside a run,
        /// rows become 1. Rows on the start weekday before the run, and on the extra days before
        /// it, become 2. Rows on the end weekday after the run, and on the extra days after it,
        /// become 3.
        /// </summary>
        private void MarkPlanetCombust()
        {
            // Cell 6 gates both columns. Cell 0 enables column 5, and cell 3 enables column 6.
            if (mmPlanetCombust[(byte)Planets.Sat] != 4)
            {
                if (mmPlanetCombust[(byte)Planets.Sun] != 4)
                {
                    byte weekday = MuhurtaArray[0].Vaar;
                    byte extraDays = 1;
                    int count = 0;
                    int start = 0;
                    int backIndex = 0;
                    int forwardIndex = 0;
                    System.Collections.Hashtable boundaries = new System.Collections.Hashtable();
                    // First pass: each run of nonzero values adds its first row and its last row
                    // to boundaries, under consecutive keys. Even keys are run starts and odd keys
                    // are run ends.
                    for (int entry = 1; entry <= Cntr; entry++)
                    {
                        if (MuhurtaArray[entry].CombustFromTable[(byte)Planets.Rah - 2] != 0)
                        {
                            boundaries.Add(count, entry);
                            count++;
                            var rahIndex = (byte)Planets.Rah - 2;
                            // The scan stops two rows before Cntr. The row just before the one
                            // where the scan stopped is recorded as the run end.
                            while ((MuhurtaArray[entry].CombustFromTable[rahIndex] == 1) && entry < Cntr - 1)
                                entry++;
                            boundaries.Add(count, entry - 1);
                            count++;
                        }
                    }
                    for (int boundary = 0; boundary < count; boundary++)
                    {
                        start = Convert.ToInt32(boundaries[boundary]);
                        weekday = MuhurtaArray[start].Vaar;
                        // At a run start, rows on the same weekday become 1 going forward and 2
                        // going backward. The search then continues backward into earlier
                        // weekdays.
                        if (boundary % 2 == 0)
                        {
                            for (int fwd = start; fwd <= Cntr; fwd++)
                            {
                                if (weekday == MuhurtaArray[fwd].Vaar)
                                    MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Rah - 2] = 1;
                                else
                                {
                                    forwardIndex = fwd;
                                    break;
                                }
                            }
                            for (int back = start - 1; back >= 0; back--)
                            {
                                if (weekday == MuhurtaArray[back].Vaar)
                                    MuhurtaArray[back].CombustFromTable[(byte)Planets.Rah - 2] = 2;
                                else
                                {
                                    backIndex = back;
                                    break;
                                }
                            }
                            // Cell 1 minus one gives the number of extra earlier days; a value of
                            // 1 adds none. Each step goes back one weekday, since (w + 6) % 7
                            // equals w - 1 modulo 7.
                            extraDays = (byte)(mmPlanetCombust[(byte)Planets.Mon] - 1);
                            for (int day = 0; day < extraDays; day++)
                            {
                                weekday = (byte)((weekday + 6) % 7);
                                // Each extra day resumes from the first row of a different weekday
                                // found by the previous step, so the backward marking continues
                                // without gaps.
                                for (int back = backIndex; back >= 0; back--)
                                {
                                    if (weekday == MuhurtaArray[back].Vaar)
                                        MuhurtaArray[back].CombustFromTable[(byte)Planets.Rah - 2] = 2;
                                    else 
                                    {
                                        backIndex = back; 
                                        break;
                                    }
                                }
                            }
                        }
                        else if ((boundary % 2) != 0)
                        {
                            // At a run end, rows after the end on the same weekday become 3. The
                            // end itself and earlier rows on that weekday become 1.
                            for (int fwd = (start + 1); fwd <= Cntr; fwd++)
                            {
                                if (weekday == MuhurtaArray[fwd].Vaar)
                                    MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Rah - 2] = 3;
                                else
                                {
                                    forwardIndex = fwd;
                                    break;
                                }
                            }
                            for (int back = start; back >= 0; back--)
                            {
                                if (weekday == MuhurtaArray[back].Vaar)
                                    MuhurtaArray[back].CombustFromTable[(byte)Planets.Rah - 2] = 1;
                                else 
                                {
                                    backIndex = back;
                                    break; 
                                }
                            }
                            // Cell 2 minus one gives the number of extra later days. Each step
                            // goes forward one weekday and marks 3, starting from the row where
                            // the previous step stopped.
                            extraDays = (byte)(mmPlanetCombust[(byte)Planets.Mar] - 1);
                            for (int day = 0; day < extraDays; day++)
                            {
                                weekday = (byte)((weekday + 1) % 7);
                                for (int fwd = forwardIndex; fwd <= Cntr; fwd++)
                                {
                                    if (weekday == MuhurtaArray[fwd].Vaar)
                                        MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Rah - 2] = 3;
                                    else 
                                    {
                                        forwardIndex = fwd;
                                        break; 
                                    }
                                }
                            }
                        }
                    }
                }

                // Column 6 gets exactly the same treatment, enabled by cell 3. Its extra earlier
                // days come from cell 4 and its extra later days from cell 5.
                if (mmPlanetCombust[(byte)Planets.Mer] != 4)
                {
                    byte weekday = MuhurtaArray[0].Vaar;
                    byte extraDays = 1;
                    int count = 0;
                    int start = 0;
                    int backIndex = 0;
                    int forwardIndex = 0;

                    System.Collections.Hashtable boundaries = new System.Collections.Hashtable();
                    for (int entry = 1; entry <= Cntr; entry++)
                    {
                        if (MuhurtaArray[entry].CombustFromTable[(byte)Planets.Ket - 2] != 0)
                        {
                            boundaries.Add(count, entry);
                            count++;
                            var ketIndex = (byte)Planets.Ket - 2;
                            while ((MuhurtaArray[entry].CombustFromTable[ketIndex] == 1) && entry < Cntr - 1)
                                entry++;
                            boundaries.Add(count, entry - 1);
                            count++;
                        }
                    }
                    for (int boundary = 0; boundary < count; boundary++)
                    {
                        start = Convert.ToInt32(boundaries[boundary]);
                        weekday = MuhurtaArray[start].Vaar;
                        if (boundary % 2 == 0)
                        {
                            for (int fwd = start; fwd <= Cntr; fwd++)
                            {
                                if (weekday == MuhurtaArray[fwd].Vaar)
                                    MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Ket - 2] = 1;
                                else
                                {
                                    forwardIndex = fwd;
                                    break;
                                }
                            }
                            for (int back = start - 1; back >= 0; back--)
                            {
                                if (weekday == MuhurtaArray[back].Vaar)
                                    MuhurtaArray[back].CombustFromTable[(byte)Planets.Ket - 2] = 2;
                                else
                                {
                                    backIndex = back;
                                    break;
                                }
                            }
                            extraDays = (byte)(mmPlanetCombust[(byte)Planets.Jup] - 1);
                            for (int day = 0; day < extraDays; day++)
                            {
                                weekday = (byte)((weekday + 6) % 7);
                                for (int back = backIndex; back >= 0; back--)
                                {
                                    if (weekday == MuhurtaArray[back].Vaar)
                                        MuhurtaArray[back].CombustFromTable[(byte)Planets.Ket - 2] = 2;
                                    else
                                    {
                                        backIndex = back;
                                        break;
                                    }
                                }
                            }
                        }
                        else if ((boundary % 2) != 0)
                        {
                            for (int fwd = (start + 1); fwd <= Cntr; fwd++)
                            {
                                if (weekday == MuhurtaArray[fwd].Vaar)
                                    MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Ket - 2] = 3;
                                else
                                {
                                    forwardIndex = fwd;
                                    break;
                                }
                            }
                            for (int back = start; back >= 0; back--)
                            {
                                if (weekday == MuhurtaArray[back].Vaar)
                                    MuhurtaArray[back].CombustFromTable[(byte)Planets.Ket - 2] = 1;
                                else
                                {
                                    backIndex = back;
                                    break;
                                }
                            }
                            extraDays = (byte)(mmPlanetCombust[(byte)Planets.Ven] - 1);
                            for (int day = 0; day < extraDays; day++)
                            {
                                weekday = (byte)((weekday + 1) % 7);
                                for (int fwd = forwardIndex; fwd <= Cntr; fwd++)
                                {
                                    if (weekday == MuhurtaArray[fwd].Vaar)
                                        MuhurtaArray[fwd].CombustFromTable[(byte)Planets.Ket - 2] = 3;
                                    else
                                    {
                                        forwardIndex = fwd;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets JupInLeo to 1 on rows that fall inside each transit span. A copied row is inserted
        /// at the span's entry and at its exit when they fall between rows, so that the marked rows
        /// start and end at those times.
        /// </summary>
        private void MarkJupiterInLeo()
        {
            /// Jupiter Tranis In Leo
            if (mmSpecialCheck[20] != 4)
            {
                if (mmSpecialCheck[17] != 4)
                {
                    string sSQL = default;
                    DataTable dtbl = default;
                    double JupEnt, JupExt;
                    int entryIndex = default;
                    int rowIndex = default;
                    int stepCount = default;
                    // Rows are selected if they overlap MuFromDate to MuToDate. The invariant
                    // culture keeps a "." as the decimal point in the SQL text.
                    sSQL = "Select * from TransitJupiterInLeoSign " + " where StartDate<=" + MuToDate.ToString(CultureInfo.InvariantCulture) + "  and EndDate>=" + MuFromDate.ToString(CultureInfo.InvariantCulture) + " " + " Order By StartDate";
                    dtbl = DBModule.GetDataTable(sSQL, "LeoMaster", true);
                    JupEnt = 0d;
                    JupExt = 0d;
                    stepCount = 0;
                    for (rowIndex = 0; rowIndex <= (dtbl.Rows.Count - 1); rowIndex++)
                    {
                        JupEnt = Convert.ToDouble(dtbl.Rows[rowIndex]["StartDate"]);
                        JupExt = Convert.ToDouble(dtbl.Rows[rowIndex]["EndDate"]);

                        // For each transit, the scan looks for the first row at or after the entry
                        // time. After that row is handled, entryIndex jumps past the rows it
                        // covered.
                        for (entryIndex = 0; entryIndex <= Cntr; entryIndex++)
                        {
                            stepCount = 0;
                            if (MuhurtaArray[entryIndex].MuDayNum >= JupEnt)
                            {
                                insertIndex = entryIndex;
                                // An entry row is inserted only if the entry time lies strictly
                                // between two inner rows, is more than 0.0001 day (about 8.6
                                // seconds) before the later row, and comes before the exit.
                                if (JupExt > MuhurtaArray[insertIndex].MuDayNum && insertIndex < Cntr && insertIndex > 0 && JupEnt < MuhurtaArray[insertIndex].MuDayNum && JupEnt > MuhurtaArray[insertIndex - 1].MuDayNum && (MuhurtaArray[insertIndex].MuDayNum - JupEnt) > 0.0001d)
                                {
                                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                    MuhurtaArray[insertIndex].MuDayNum = JupEnt;
                                    Cntr += 1;
                                    insertIndex += 1;
                                }

                                // This moves insertIndex to the first row at or after the exit
                                // time. Reaching Cntr stops the scan and also ends the row loop
                                // for this transit.
                                while (JupExt > MuhurtaArray[insertIndex].MuDayNum)
                                {
                                    if (insertIndex == Cntr)
                                    {
                                        entryIndex = Cntr;
                                        break;
                                    }
                                    insertIndex += 1;
                                    stepCount = insertIndex - entryIndex;
                                }

                                // A row at the exit time is inserted only if the exit falls at
                                // least 0.0001 day before the row that was reached. Inserting it
                                // raises Cntr.
                                if (JupExt != MuhurtaArray[insertIndex].MuDayNum && insertIndex > entryIndex && (MuhurtaArray[insertIndex].MuDayNum - JupExt) > 0.0001d)
                                {
                                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                    MuhurtaArray[insertIndex].MuDayNum = JupExt;
                                    Cntr += 1;
                                }

                                // This loop marks rows from insertIndex down to entryIndex + 1;
                                // the row at entryIndex itself is left as it was.
                                while (insertIndex > entryIndex)
                                {
                                    MuhurtaArray[insertIndex].JupInLeo = 1;
                                    insertIndex -= 1;
                                }
                                entryIndex += stepCount;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SERVER_NAME of the current request, passed through EncodeString. Any failure
        /// to read it, such as having no HttpContext, leaves the result as an empty string.
        /// </summary>
        private string arz()
        {
            string domainName = "";
            try
            {
                string serverName = HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
                domainName = serverName;
            }
            catch (Exception ex)
            {

            }
            if (domainName.Length > 0)
            {
                domainName = EncodeString(domainName);
            }
            return domainName;
        }

        /// <summary>
        /// Returns every address that DNS resolves for the local host name, each passed through
        /// EncodeString, in the order of AddressList.
        /// </summary>
        private string[] asa()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            IPAddress[] list = host.AddressList;
            int n = list.Length;
            string[] IPaddressses = new string[n];

            for (int i = 0; i < n; i++)
            {
                IPaddressses[i] = EncodeString(list[i].ToString());
            }
            return IPaddressses;
        }

        /// <summary>
        /// Reads SerialNumber from each Win32_DiskDrive instance through WMI. Each read overwrites
        /// the previous one, so the last drive enumerated wins.
        /// </summary>
        private string asb()
        {
            System.Management.ManagementClass driveClass = default;
            System.Management.ManagementObjectCollection drives = default;

            driveClass = new System.Management.ManagementClass(new System.Management.ManagementPath("Win32_DiskDrive"));
            drives = driveClass.GetInstances();

            string sn = null;

            try
            {
                // If reading a serial number throws, for example because the value is null, the
                // result becomes "Error".
                foreach (System.Management.ManagementObject managementObject in drives)
                {
                    sn = managementObject["SerialNumber"].ToString();
                }
            }
            catch (Exception ex)
            {
                sn = "Error";
            }

            // With no drives, sn stays null. EncodeString then fails when it reads Length and
            // returns an empty string.
            sn = EncodeString(sn);

            return sn;
        }

        /// <summary>
        /// Returns the physical address of the first adapter that has a non-empty one, passed
        /// through EncodeString. If enumerating the adapters throws, the result is "Error".
        /// </summary>
        private string asc()
        {
            string macaddress = string.Empty;
            System.Net.NetworkInformation.NetworkInterface[] nics = default;
            System.Net.NetworkInformation.NetworkInterface[] adapters = default;

            try
            {
                nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                adapters = nics;
                foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
                {
                    if (macaddress == string.Empty)
                    {
                        // The result of this call is discarded; only the physical address is used.
                        adapter.GetIPProperties();
                        macaddress = adapter.GetPhysicalAddress().ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                macaddress = "Error";
            }
            if (macaddress.Length > 0)
            {
                macaddress = EncodeString(macaddress);
            }
            return macaddress;
        }

        public string EncodeString(string InputStr)
        {
            int n = default;
            int m = default;
            int i = default;
            byte j = default;
            string res = string.Empty;
            try
            {
                n = InputStr.Length;
                m = n / 8;
                for (i = 0; i <= m - 1; i++)
                {
                    for (j = 1; j <= 8; j++)
                        res += Strings.Chr(Strings.Asc(InputStr.Substring(i * 8 + j - 1, 1)) - j);
                }
                // After the loop above, i equals m, so the remaining n % 8 characters start at m *
                // 8 and are shifted by 1, 2 and so on.
                for (j = 1; j <= (n % 8); j++)
                    res += Strings.Chr(Strings.Asc(InputStr.Substring(i * 8 + j - 1, 1)) - j);
            }
            catch (Exception ex)
            {

            }
            return res;
        }
    }
}
