using System;
using System.Collections;
using System.Data;
using System.Linq;

namespace DallaRa
{
    public partial class Panchang
    {
        private int CalcFestivals(ref DtType startDate, out Hashtable festivalNames, out Hashtable festivalDates, out Hashtable festivalRules, out Hashtable festivalTypes, out Hashtable festivalWeekdays, byte language, ref DtType workDate, DateTime baseDate, DateTime referenceDate, DateTime fromDate, DateTime toDate)
        {
            var count = 0;
            festivalNames = new Hashtable();
            festivalDates = new Hashtable();
            festivalRules = new Hashtable();
            festivalTypes = new Hashtable();
            festivalWeekdays = new Hashtable();

            var noonTime = new TmType();
            var eventTime = new TmType();
            noonTime.StrToTmType("12:00:00");
            var astro = new Astronomy();

            DataRow newRow;

            var festName = string.Empty;

            DataRow[] eventRows = null;
            DataRow[] tithiRows = null;
            DataRow[] srRows = null;
            var groupIds = eventGroupIds.Split(',');
            var masam = 0;
            var tithi = 0;
            var calcDate = DateTime.MinValue;
            var tempDate = new DtType();
            var dayMuhurta = default(double);
            var nextDayMuhurta = default(double);
            var todaySunSet = default(double);
            var nightMuhurta = default(double);
            var nextNightMuhurta = default(double);
            var leftGap = default(double);
            var rightGap = default(double);
            var sunRise = default(double);
            var nextSunRise = default(double);
            var sunSet = default(double);
            var nextSunSet = default(double);
            var moonSet = default(double);
            var nextTithiStart = default(double);
            var nextTithiEnd = default(double);
            var dayNumber = default(double);
            var windowStart = default(double);
            var windowEnd = default(double);
            var tithiEnd = default(double);
            var tithiStart = default(double);
            var moonDegree = default(double);
            var nextMoonDegree = default(double);
            var nakshatra = default(byte);
            var nextNakshatra = default(byte);
            var ruleParts = new string[1];
            var ruleTokens = new string[1];
            var placeParts = new string[1];
            var placeSeparator = "*#*";
            var serialNo = 0;
            var dayOffset = 0;
            var leftChoice = 0;
            var rightChoice = 0;
            var shift = 0;
            var weekday = 0;
            var lastIndex = 0;
            var runLength = 0;
            var eventValue = default(double);
            var ayanamsaChar = 'L';
            var savedAyanamsaIndex = default(byte);
            binaryRowIndex = 0;
            festName = "";
            var transitDegree = default(double);
            var tithiDegree = default(double);
            var nakshatraDegree = default(double);
            var extraMinutes = default(double);
            var monthIndex = 0;
            var lunarMonthCount = default(int);
            var repeatFlag = 0;
            var masamIndex = 0;
            try
            {
                var yearDate = new DtType();
                yearDate.Day = startDate.Day;
                yearDate.Month = startDate.Month;
                yearDate.Year = startDate.Year;
                for (var groupIndex = 0; groupIndex < groupIds.Length; groupIndex++)
                {
                    eventRows = subEventTable.Select($"GroupID={groupIds[groupIndex]}", "EventVal ASC");
                    for (var eventIndex = 0; eventIndex < eventRows.Length; eventIndex++)
                    {
                        eventValue = Convert.ToDouble(eventRows[eventIndex].ItemArray[4]);
                        masam = Convert.ToInt32(Math.Floor(eventValue / 100.0));
                        tithi = Convert.ToInt32(eventValue % 100.0);
                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 1)
                        {
                            yearDate.Day = startDate.Day;
                            yearDate.Month = startDate.Month;
                            yearDate.Year = startDate.Year;
                            while (yearDate.Year <= toDate.Year)
                            {
                                workDate.Month = Convert.ToInt32(Math.Floor(eventValue / 100.0));
                                workDate.Day = Convert.ToInt32(eventValue % 100.0);
                                workDate.Year = yearDate.Year;
                                if (workDate.Month == 2 && workDate.Day == 29 && !DateTime.IsLeapYear(workDate.Year))
                                {
                                    calcDate = fromDate.AddDays(-1);
                                }
                                else
                                {
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                }
                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                {
                                    newRow = festivalTable.NewRow();
                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                    newRow["Day"] = workDate.Day;
                                    newRow["Month"] = workDate.Month;
                                    newRow["Year"] = workDate.Year;
                                    if (language == 1)
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                    }
                                    else
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                    }

                                    newRow["Rule"] = eventValue;
                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                    festivalTable.Rows.Add(newRow);
                                }

                                yearDate.Year += 1;
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 2)
                        {
                            repeatFlag = 0;
                            ruleParts = new[] { "" };
                            placeParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            DataRow[] masamRows;
                            if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                            {
                                if (tithi < 16)
                                {
                                    // 1to15 tithi
                                    masamRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                }
                                else
                                {
                                    // 16to30 tithi
                                    masamRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                }
                            }
                            else
                            {
                                masamRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            }

                            repeatFlag = 1;
                            if (masamRows.Length > 0)
                            {
                                for (var rowIndex = 0; rowIndex < masamRows.Length; rowIndex++)
                                {
                                    leftChoice = 0;
                                    rightChoice = 0;
                                    dayOffset = 0;
                                    serialNo = Convert.ToInt32(masamRows[rowIndex]["SrNo"]) - 1;
                                    srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                    if (srRows.Length > 0)
                                    {
                                        tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                        workDate.NumToDateType(tithiStart);
                                        lastIndex = 0;
                                        runLength = 0;
                                        for (var runIndex = rowIndex; runIndex < masamRows.Length; runIndex++)
                                        {
                                            runLength += 1;
                                            if (Convert.ToInt32(masamRows[runIndex]["SrNo"]) != serialNo + runLength)
                                            {
                                                break;
                                            }

                                            lastIndex = runIndex;
                                        }

                                        serialNo = Convert.ToInt32(masamRows[lastIndex]["SrNo"]);
                                        rowIndex = lastIndex;
                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                        if (srRows.Length > 0)
                                        {
                                            tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                            while (true)
                                            {
                                                scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                sunRise = scanDaySunRise;
                                                nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                                todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                sunSet = todaySunSet;
                                                nextSunSet = astro.SunSet(todaySunSet + 1d);
                                                dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                                nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                                nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                                windowStart = scanDaySunRise;
                                                if (ruleParts.Length > 0 && ruleParts[0] != "" && ruleParts[0] != "Eka" && ruleParts[0] != "Vid" && ruleParts[0] != "PVid" && ruleParts[0] != "Holika" && ruleParts[0] != "Nav" && ruleParts[0] != "Dash" && ruleParts[0] != "Janma" && ruleParts[0] != "Krish" && ruleParts[0] != "Vaman" && ruleParts[0] != "Rath" && ruleParts[0] != "SDurga" && ruleParts[0] != "SPuja" && ruleParts[0] != "SAva" && ruleParts[0] != "SBali" && ruleParts[0] != "SVisar")
                                                {
                                                    switch (ruleParts[0])
                                                    {
                                                        case "SR":
                                                            {
                                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                                                break;
                                                            }

                                                        case "SS":
                                                            {
                                                                windowStart = sunSet;
                                                                windowEnd = astro.SunSet(windowStart + 1d);
                                                                break;
                                                            }

                                                        case "N":
                                                            {
                                                                windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                windowEnd = windowStart + 1d;
                                                                break;
                                                            }

                                                        case "Mid":
                                                            {
                                                                windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                windowEnd = windowStart + 1d;
                                                                break;
                                                            }

                                                        case "MR":
                                                            {
                                                                eventTime = astro.MoonRise(workDate);
                                                                windowStart = astro.Days(workDate, eventTime);
                                                                tempDate.NumToDateType(windowStart + 1d);
                                                                eventTime = astro.MoonRise(tempDate);
                                                                windowEnd = astro.Days(tempDate, eventTime);
                                                                break;
                                                            }

                                                        case "MS":
                                                            {
                                                                eventTime = astro.MoonSet(workDate);
                                                                windowStart = astro.Days(workDate, eventTime);
                                                                tempDate.NumToDateType(windowStart + 1d);
                                                                eventTime = astro.MoonSet(tempDate);
                                                                windowEnd = astro.Days(tempDate, eventTime);
                                                                break;
                                                            }

                                                        case "D1":
                                                            {
                                                                windowStart = sunRise + 3d * dayMuhurta;
                                                                windowEnd = nextSunRise;
                                                                break;
                                                            }

                                                        case "D2":
                                                            {
                                                                windowStart = sunRise + 6d * dayMuhurta;
                                                                windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D3":
                                                            {
                                                                windowStart = sunRise + 9d * dayMuhurta;
                                                                windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D4":
                                                            {
                                                                windowStart = sunRise + 12d * dayMuhurta;
                                                                windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D5":
                                                            {
                                                                windowStart = sunRise + 15d * dayMuhurta;
                                                                windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "N1":
                                                            {
                                                                windowStart = sunSet + 3d * nightMuhurta;
                                                                windowEnd = nextSunSet;
                                                                break;
                                                            }

                                                        case "N2":
                                                            {
                                                                windowStart = sunSet + 6d * nightMuhurta;
                                                                windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N3":
                                                            {
                                                                windowStart = sunSet + 9d * nightMuhurta;
                                                                windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N4":
                                                            {
                                                                windowStart = sunSet + 12d * nightMuhurta;
                                                                windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N5":
                                                            {
                                                                windowStart = sunSet + 15d * nightMuhurta;
                                                                windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N Mu":
                                                            {
                                                                windowStart = sunRise + 8d * dayMuhurta;
                                                                windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "Mid Mu":
                                                            {
                                                                windowStart = sunSet + 8d * nightMuhurta;
                                                                windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        default:
                                                            {
                                                                if (ruleParts[0].Contains('+'))
                                                                {
                                                                    if (!ruleParts[0].EndsWith("Mu"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                                        windowEnd = windowStart + 1d;
                                                                    }
                                                                    else if (ruleParts[0].StartsWith("SR+"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                                        windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                                    }
                                                                    else if (ruleParts[0].StartsWith("SS+"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                                        windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                                    }
                                                                }

                                                                break;
                                                            }
                                                    }
                                                }
                                                else if (ruleParts[0] == "Janma")
                                                {
                                                    windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                    windowEnd = windowStart + 1d;
                                                }
                                                else if (ruleParts[0] == "Krish")
                                                {
                                                    windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                    windowEnd = windowStart + 1d;
                                                }
                                                else if (ruleParts[0] == "Holika")
                                                {
                                                    windowStart = sunSet + 3d * nightMuhurta;
                                                    windowEnd = nextSunSet;
                                                }
                                                else if (ruleParts[0] == "Dash")
                                                {
                                                    windowStart = sunRise + 12d * dayMuhurta;
                                                    windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                }
                                                else if (ruleParts[0] == "Vaman")
                                                {
                                                    windowStart = sunRise + 9d * dayMuhurta;
                                                    windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                }
                                                else
                                                {
                                                    windowStart = scanDaySunRise;
                                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                                }

                                                if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                                {
                                                    leftChoice = Convert.ToInt32(ruleParts[1]);
                                                }

                                                if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                                {
                                                    rightChoice = Convert.ToInt32(ruleParts[2]);
                                                }

                                                if (ruleParts.Length >= 4 && ruleParts[3] != "")
                                                {
                                                    dayOffset = Convert.ToInt32(ruleParts[3]);
                                                }

                                                if (tithiStart < windowStart && tithiEnd < windowEnd)
                                                {
                                                    if (ruleParts[0] == "Holika")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi + 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            lastIndex = 0;
                                                            for (var holikaIndex = 0; holikaIndex < tithiRows.Length; holikaIndex++)
                                                            {
                                                                if (Convert.ToInt32(tithiRows[holikaIndex]["SrNo"]) != serialNo + 1 + holikaIndex)
                                                                {
                                                                    break;
                                                                }

                                                                lastIndex = holikaIndex;
                                                            }

                                                            serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            if (tithiEnd > astro.SunRise(astro.SunRise(astro.Days(workDate, noonTime)) + 1.5d) + 0.4375d && nextTithiEnd - nextTithiStart > tithiEnd - tithiStart)
                                                            {
                                                                dayOffset += 1;
                                                            }
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Vaman")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi - 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                            calcDate = calcDate.AddDays(-3.0);
                                                            var vamanDate = new DtType();
                                                            vamanDate.Day = calcDate.Day;
                                                            vamanDate.Month = calcDate.Month;
                                                            vamanDate.Year = calcDate.Year;
                                                            sunRise = astro.SunRise(astro.Days(vamanDate, noonTime));
                                                            nakshatra = 22;
                                                            var vamanTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                            vamanTransit = CalculateTransit(sunRise, vamanTransit * 40.0 / 3.0, 2, 1);
                                                            shift = 0;
                                                            if (vamanTransit < tithiStart && vamanTransit > nextTithiStart)
                                                            {
                                                                shift = -1;
                                                                if (vamanTransit < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                                {
                                                                    sunRise = astro.SunRise(tithiStart);
                                                                    workDate.NumToDateType(sunRise);
                                                                    shift = -1;
                                                                }

                                                                dayOffset += shift;
                                                            }
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Nav")
                                                    {
                                                        if (tithiEnd < astro.SunRise(astro.Days(workDate, noonTime)) + dayMuhurta)
                                                        {
                                                            dayOffset += -1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Eka")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi + 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            lastIndex = 0;
                                                            for (var ekadashiIndex = 0; ekadashiIndex < tithiRows.Length; ekadashiIndex++)
                                                            {
                                                                if (Convert.ToInt32(tithiRows[ekadashiIndex]["SrNo"]) != serialNo + 1 + ekadashiIndex)
                                                                {
                                                                    break;
                                                                }

                                                                lastIndex = ekadashiIndex;
                                                            }

                                                            serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            var ekaSunRise = astro.SunRise(nextTithiStart);
                                                            var ekaNextSunRise = astro.SunRise(ekaSunRise + 1.5d);
                                                            if (nextTithiStart > ekaSunRise && nextTithiEnd < ekaNextSunRise)
                                                            {
                                                                dayOffset += -1;
                                                            }
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Dash")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (tithiStart < windowStart && tithiEnd > astro.SunRise(astro.SunRise(astro.Days(workDate, noonTime)) + 1.5d) + 3.0 * nextDayMuhurta && nextNakshatra == 22 && nakshatra != nextNakshatra)
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Vid")
                                                    {
                                                        if (tithiEnd < windowStart + 3.0 * dayMuhurta)
                                                        {
                                                            dayOffset += -1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "PVid")
                                                    {
                                                        if (tithiEnd < windowStart + 12.0 * dayMuhurta)
                                                        {
                                                            dayOffset += -1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Rath")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nakshatra == 8 && nakshatra != nextNakshatra)
                                                        {
                                                            // Leave as is
                                                        }
                                                        else if (nextNakshatra == 8 && nakshatra != nextNakshatra || nakshatra == 8 && nextNakshatra == 8)
                                                        {
                                                            // Change
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Krish")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nakshatra == 4 || nextNakshatra == 4)
                                                        {
                                                            calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                            calcDate = calcDate.AddDays(-3.0);
                                                            workDate.Day = calcDate.Day;
                                                            workDate.Month = calcDate.Month;
                                                            workDate.Year = calcDate.Year;
                                                            sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                            nakshatra = 3;
                                                            var krishTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                            krishTransit = CalculateTransit(sunRise, krishTransit * 40.0 / 3.0, 2, 1);
                                                            if (krishTransit > tithiStart && krishTransit < tithiEnd)
                                                            {
                                                                sunRise = astro.SunRise(krishTransit);
                                                            }
                                                            else if (tithiStart > krishTransit)
                                                            {
                                                                sunRise = astro.SunRise(tithiStart);
                                                            }

                                                            workDate.NumToDateType(sunRise);
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SDurga")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi + 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            lastIndex = 0;
                                                            for (var durgaIndex = 0; durgaIndex < tithiRows.Length; durgaIndex++)
                                                            {
                                                                if (Convert.ToInt32(tithiRows[durgaIndex]["SrNo"]) != serialNo + 1 + durgaIndex)
                                                                {
                                                                    break;
                                                                }

                                                                lastIndex = durgaIndex;
                                                            }

                                                            serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            var durgaSunRise = astro.SunRise(nextTithiStart);
                                                            var durgaNextSunRise = astro.SunRise(durgaSunRise + 1.5d);
                                                            if (tithiEnd < windowStart + 1.0 / 60.0 || nextTithiEnd < durgaNextSunRise)
                                                            {
                                                                dayOffset += -1;
                                                            }
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SAva")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 18;
                                                        var avaTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        avaTransit = CalculateTransit(sunRise, avaTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(avaTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(avaTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SPuja")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 19;
                                                        var pujaTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        pujaTransit = CalculateTransit(sunRise, pujaTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(pujaTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(pujaTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SBali")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 20;
                                                        var baliTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        baliTransit = CalculateTransit(sunRise, baliTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(baliTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(baliTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SVisar")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 21;
                                                        var visarTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        visarTransit = CalculateTransit(sunRise, visarTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(visarTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(visarTransit < sunSet + 0.375d))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }

                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(dayOffset);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                    {
                                                        goto NextLoop;
                                                    }

                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    newRow["Rule"] = masam - 1;
                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);

                                                    // event found - get out of loop..
                                                    goto NextLoop;
                                                }

                                                if (tithiStart < windowStart && tithiEnd > windowEnd)
                                                {
                                                    leftGap = windowStart - tithiStart;
                                                    rightGap = tithiEnd - windowEnd;
                                                    if (leftChoice == 0)
                                                    {
                                                        leftChoice = 1;
                                                    }

                                                    if (leftChoice > 2)
                                                    {
                                                        if (leftChoice == 3)
                                                        {
                                                            // nearest left
                                                            if (windowStart - 3.0 * dayMuhurta > tithiStart && windowEnd + 3.0 * nextDayMuhurta < tithiEnd)
                                                            {
                                                                leftChoice = 2; // if both sunsets are 90 mins apart use previous vaara
                                                            }
                                                            else if (leftGap > rightGap)
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                        }
                                                        else if (leftChoice == 4)
                                                        {
                                                            // nearest right
                                                            if (windowStart - 3.0 * dayMuhurta > tithiStart && windowEnd + 3.0 * nextDayMuhurta < tithiEnd)
                                                            {
                                                                leftChoice = 1; // if both sunsets are 90 mins apart get current vaara
                                                            }
                                                            else if (leftGap < rightGap)
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                        }
                                                        else if (leftChoice == 5)
                                                        {
                                                            if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                            {
                                                                if (windowStart - 3.0 * dayMuhurta > tithiStart)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                            {
                                                                if (windowStart - 3.0 * nightMuhurta > tithiStart)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                            {
                                                                if (windowStart - dayMuhurta > tithiStart)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                            {
                                                                if (windowStart - nightMuhurta > tithiStart)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                        }
                                                        else if (leftChoice == 6)
                                                        {
                                                            if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                            {
                                                                if (windowEnd + 3.0 * nextDayMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                            {
                                                                if (windowEnd + 3.0 * nextNightMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                            {
                                                                if (windowEnd + nextDayMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                            {
                                                                if (windowEnd + nextNightMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    if (ruleParts[0] == "Eka")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi + 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            lastIndex = 0;
                                                            for (var ekaIndex = 0; ekaIndex < tithiRows.Length; ekaIndex++)
                                                            {
                                                                if (Convert.ToInt32(tithiRows[ekaIndex]["SrNo"]) != serialNo + 1 + ekaIndex)
                                                                {
                                                                    break;
                                                                }

                                                                lastIndex = ekaIndex;
                                                            }

                                                            serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            var ekaLeftSunRise = astro.SunRise(nextTithiStart);
                                                            var ekaLeftNextSunRise = astro.SunRise(ekaLeftSunRise + 1.5d);
                                                            if (nextTithiStart < ekaLeftSunRise && nextTithiEnd < ekaLeftNextSunRise || nextTithiStart > ekaLeftSunRise && nextTithiEnd > ekaLeftNextSunRise)
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Vaman")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi - 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        var vamanLeftDate = new DtType();
                                                        var vamanLeftTransit = 0.0;
                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                            calcDate = calcDate.AddDays(-3.0);
                                                            vamanLeftDate.Day = calcDate.Day;
                                                            vamanLeftDate.Month = calcDate.Month;
                                                            vamanLeftDate.Year = calcDate.Year;
                                                            sunRise = astro.SunRise(astro.Days(vamanLeftDate, noonTime));
                                                            nakshatra = 22;
                                                            vamanLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                            vamanLeftTransit = CalculateTransit(sunRise, vamanLeftTransit * 40.0 / 3.0, 2, 1);
                                                            shift = 0;
                                                            if (vamanLeftTransit < tithiStart && vamanLeftTransit > nextTithiStart)
                                                            {
                                                                shift = -1;
                                                                if (vamanLeftTransit < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                                {
                                                                    sunRise = astro.SunRise(tithiStart);
                                                                    workDate.NumToDateType(sunRise);
                                                                    shift = -1;
                                                                }

                                                                dayOffset += shift;
                                                            }
                                                        }

                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        vamanLeftDate.Day = calcDate.Day;
                                                        vamanLeftDate.Month = calcDate.Month;
                                                        vamanLeftDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(vamanLeftDate, noonTime));
                                                        nakshatra = 21;
                                                        vamanLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        vamanLeftTransit = CalculateTransit(sunRise, vamanLeftTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(tithiStart);
                                                        sunRise = astro.SunRise(sunRise + 1.5d);
                                                        if (vamanLeftTransit > sunRise && vamanLeftTransit < tithiEnd)
                                                        {
                                                            workDate.NumToDateType(sunRise);
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Janma")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nakshatra == 4 && nakshatra != nextNakshatra)
                                                        {
                                                            leftChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            leftChoice = 2;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Krish")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nakshatra != 4 && nextNakshatra != 4)
                                                        {
                                                            moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                            nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                            nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                            nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                            if (nakshatra == 4 && nakshatra != nextNakshatra)
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                        }
                                                        else if (nakshatra == 4 || nextNakshatra == 4)
                                                        {
                                                            calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                            calcDate = calcDate.AddDays(-3.0);
                                                            workDate.Day = calcDate.Day;
                                                            workDate.Month = calcDate.Month;
                                                            workDate.Year = calcDate.Year;
                                                            sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                            nakshatra = 3;
                                                            var krishLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                            krishLeftTransit = CalculateTransit(sunRise, krishLeftTransit * 40.0 / 3.0, 2, 1);
                                                            if (krishLeftTransit > tithiStart && krishLeftTransit < tithiEnd)
                                                            {
                                                                sunRise = astro.SunRise(krishLeftTransit);
                                                            }
                                                            else if (tithiStart > krishLeftTransit)
                                                            {
                                                                sunRise = astro.SunRise(tithiStart);
                                                            }

                                                            workDate.NumToDateType(sunRise);
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "Dash")
                                                    {
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        nextMoonDegree = astro.CalcDegreePanchang(2, windowEnd);
                                                        nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nextNakshatra == 22 && nakshatra != nextNakshatra)
                                                        {
                                                            leftChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            leftChoice = 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SAva")
                                                    {
                                                        leftChoice = 1;
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 18;
                                                        var avaLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        avaLeftTransit = CalculateTransit(sunRise, avaLeftTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(avaLeftTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(avaLeftTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SPuja")
                                                    {
                                                        leftChoice = 1;
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 19;
                                                        var pujaLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        pujaLeftTransit = CalculateTransit(sunRise, pujaLeftTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(pujaLeftTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(pujaLeftTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SBali")
                                                    {
                                                        leftChoice = 1;
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 20;
                                                        var baliLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        baliLeftTransit = CalculateTransit(sunRise, baliLeftTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(baliLeftTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(baliLeftTransit < sunSet - 3.0 * dayMuhurta))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }
                                                    else if (ruleParts[0] == "SVisar")
                                                    {
                                                        leftChoice = 1;
                                                        moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nakshatra = 21;
                                                        var visarLeftTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        visarLeftTransit = CalculateTransit(sunRise, visarLeftTransit * 40.0 / 3.0, 2, 1);
                                                        sunRise = astro.SunRise(visarLeftTransit);
                                                        sunSet = astro.SunSet(sunRise);
                                                        workDate.NumToDateType(sunRise);
                                                        if (!(visarLeftTransit < sunSet + 0.375d))
                                                        {
                                                            dayOffset += 1;
                                                        }
                                                    }

                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(leftChoice - 1);
                                                    calcDate = calcDate.AddDays(dayOffset);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                    {
                                                        goto NextLoop;
                                                    }

                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    newRow["Rule"] = masam - 1;
                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);

                                                    // event found - get out of loop..
                                                    goto NextLoop;
                                                }

                                                if (tithiStart > windowStart && tithiEnd > windowEnd)
                                                {
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(1.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }

                                            if (tithiStart > windowStart && tithiEnd < windowEnd)
                                            {
                                                // get closer Sun Rise - max of two sunrises
                                                if (rightChoice == 0)
                                                {
                                                    rightChoice = 1;
                                                }

                                                if (ruleParts[0] == "Eka")
                                                {
                                                    if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                    {
                                                        if (tithi + 1 < 16)
                                                        {
                                                            // 1to15 tithi
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            // 16to30 tithi
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }

                                                    if (tithiRows.Length > 0)
                                                    {
                                                        serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }

                                                        lastIndex = 0;
                                                        for (var ekaRightIndex = 0; ekaRightIndex < tithiRows.Length; ekaRightIndex++)
                                                        {
                                                            if (Convert.ToInt32(tithiRows[ekaRightIndex]["SrNo"]) != serialNo + 1 + ekaRightIndex)
                                                            {
                                                                break;
                                                            }

                                                            lastIndex = ekaRightIndex;
                                                        }

                                                        serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }

                                                        var ekaRightSunRise = astro.SunRise(nextTithiStart);
                                                        var ekaRightNextSunRise = astro.SunRise(ekaRightSunRise + 1.5d);
                                                        if (nextTithiStart < ekaRightSunRise && nextTithiEnd > ekaRightNextSunRise)
                                                        {
                                                            rightChoice = 2;
                                                        }
                                                    }
                                                }
                                                else if (ruleParts[0] == "Vaman")
                                                {
                                                    if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                    {
                                                        if (tithi - 1 < 16)
                                                        {
                                                            // 1to15 tithi
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                        else
                                                        {
                                                            // 16to30 tithi
                                                            tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                    }

                                                    if (tithiRows.Length > 0)
                                                    {
                                                        serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                        if (srRows.Length > 0)
                                                        {
                                                            nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                        }

                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        var vamanRightDate = new DtType();
                                                        vamanRightDate.Day = calcDate.Day;
                                                        vamanRightDate.Month = calcDate.Month;
                                                        vamanRightDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(vamanRightDate, noonTime));
                                                        nakshatra = 22;
                                                        var vamanRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        vamanRightTransit = CalculateTransit(sunRise, vamanRightTransit * 40.0 / 3.0, 2, 1);
                                                        shift = 0;
                                                        if (vamanRightTransit < tithiStart && vamanRightTransit > nextTithiStart)
                                                        {
                                                            shift = -1;
                                                            if (vamanRightTransit < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                                                            {
                                                                sunRise = astro.SunRise(tithiStart);
                                                                workDate.NumToDateType(sunRise);
                                                                shift = -1;
                                                            }

                                                            dayOffset += shift;
                                                        }
                                                    }
                                                }
                                                else if (ruleParts[0] == "Krish")
                                                {
                                                    moonDegree = astro.CalcDegreePanchang(2, tithiStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    nextMoonDegree = astro.CalcDegreePanchang(2, tithiEnd);
                                                    nextNakshatra = (byte)(Math.Floor(Astronomy.Modulo(nextMoonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (nakshatra == 4 || nextNakshatra == 4)
                                                    {
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(-3.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        nakshatra = 3;
                                                        var krishRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                        krishRightTransit = CalculateTransit(sunRise, krishRightTransit * 40.0 / 3.0, 2, 1);
                                                        if (krishRightTransit > tithiStart && krishRightTransit < tithiEnd)
                                                        {
                                                            sunRise = astro.SunRise(krishRightTransit);
                                                        }
                                                        else if (tithiStart > krishRightTransit)
                                                        {
                                                            sunRise = astro.SunRise(tithiStart);
                                                        }

                                                        workDate.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (ruleParts[0] == "SAva")
                                                {
                                                    rightChoice = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(-3.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 18;
                                                    var avaRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                    avaRightTransit = CalculateTransit(sunRise, avaRightTransit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astro.SunRise(avaRightTransit);
                                                    sunSet = astro.SunSet(sunRise);
                                                    workDate.NumToDateType(sunRise);
                                                    if (!(avaRightTransit < sunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (ruleParts[0] == "SPuja")
                                                {
                                                    rightChoice = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(-3.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 19;
                                                    var pujaRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                    pujaRightTransit = CalculateTransit(sunRise, pujaRightTransit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astro.SunRise(pujaRightTransit);
                                                    sunSet = astro.SunSet(sunRise);
                                                    workDate.NumToDateType(sunRise);
                                                    if (!(pujaRightTransit < sunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (ruleParts[0] == "SBali")
                                                {
                                                    rightChoice = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(-3.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 20;
                                                    var baliRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                    baliRightTransit = CalculateTransit(sunRise, baliRightTransit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astro.SunRise(baliRightTransit);
                                                    sunSet = astro.SunSet(sunRise);
                                                    workDate.NumToDateType(sunRise);
                                                    if (!(baliRightTransit < sunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }
                                                else if (ruleParts[0] == "SVisar")
                                                {
                                                    rightChoice = 1;
                                                    moonDegree = astro.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(-3.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 21;
                                                    var visarRightTransit = Astronomy.Modulo(nakshatra, 27.0);
                                                    visarRightTransit = CalculateTransit(sunRise, visarRightTransit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astro.SunRise(visarRightTransit);
                                                    sunSet = astro.SunSet(sunRise);
                                                    workDate.NumToDateType(sunRise);
                                                    if (!(visarRightTransit < sunSet + 0.375d))
                                                    {
                                                        dayOffset += 1;
                                                    }
                                                }

                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                calcDate = calcDate.AddDays(rightChoice - 1);
                                                calcDate = calcDate.AddDays(dayOffset);
                                                workDate.Day = calcDate.Day;
                                                workDate.Month = calcDate.Month;
                                                workDate.Year = calcDate.Year;
                                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                                {
                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    newRow["Rule"] = masam - 1;
                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);
                                                }
                                            }

                                        NextLoop:
                                            ;
                                            if (repeatFlag == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 3)
                        {
                            ruleParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            tithiRows = DTBinaryFile.Select("Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            if (tithiRows.Length > 0)
                            {
                                for (var tithiIndex = 0; tithiIndex < tithiRows.Length; tithiIndex++)
                                {
                                    leftChoice = 0;
                                    rightChoice = 0;
                                    dayOffset = 0;
                                    serialNo = Convert.ToInt32(tithiRows[tithiIndex]["SrNo"]) - 1;
                                    srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                    if (srRows.Length > 0)
                                    {
                                        tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                        workDate.NumToDateType(tithiStart);
                                        lastIndex = 0;
                                        runLength = 0;
                                        for (var tithiRunIndex = tithiIndex; tithiRunIndex < tithiRows.Length; tithiRunIndex++)
                                        {
                                            runLength += 1;
                                            if (Convert.ToInt32(tithiRows[tithiRunIndex]["SrNo"]) != serialNo + runLength)
                                            {
                                                break;
                                            }

                                            lastIndex = tithiRunIndex;
                                        }

                                        serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                        tithiIndex = lastIndex;
                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                        if (srRows.Length > 0)
                                        {
                                            tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                            while (true)
                                            {
                                                if (ruleParts.Length > 0 && ruleParts[0] != "")
                                                {
                                                    scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                    sunRise = scanDaySunRise;
                                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                                    todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                    sunSet = todaySunSet;
                                                    nextSunSet = astro.SunSet(todaySunSet + 1d);
                                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                                    nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                                    nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                                    windowStart = scanDaySunRise;
                                                    switch (ruleParts[0])
                                                    {
                                                        case "SR":
                                                            {
                                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                                                break;
                                                            }

                                                        case "SS":
                                                            {
                                                                windowStart = sunSet;
                                                                windowEnd = astro.SunSet(windowStart + 1d);
                                                                break;
                                                            }

                                                        case "N":
                                                            {
                                                                windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                windowEnd = windowStart + 1d;
                                                                break;
                                                            }

                                                        case "Mid":
                                                            {
                                                                windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                windowEnd = windowStart + 1d;
                                                                break;
                                                            }

                                                        case "MR":
                                                            {
                                                                eventTime = astro.MoonRise(workDate);
                                                                windowStart = astro.Days(workDate, eventTime);
                                                                tempDate.NumToDateType(windowStart + 1d);
                                                                eventTime = astro.MoonRise(tempDate);
                                                                windowEnd = astro.Days(tempDate, eventTime);
                                                                break;
                                                            }

                                                        case "MS":
                                                            {
                                                                eventTime = astro.MoonSet(workDate);
                                                                windowStart = astro.Days(workDate, eventTime);
                                                                tempDate.NumToDateType(windowStart + 1d);
                                                                eventTime = astro.MoonSet(tempDate);
                                                                windowEnd = astro.Days(tempDate, eventTime);
                                                                break;
                                                            }

                                                        case "D1":
                                                            {
                                                                windowStart = sunRise + 3d * dayMuhurta;
                                                                windowEnd = nextSunRise;
                                                                break;
                                                            }

                                                        case "D2":
                                                            {
                                                                windowStart = sunRise + 6d * dayMuhurta;
                                                                windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D3":
                                                            {
                                                                windowStart = sunRise + 9d * dayMuhurta;
                                                                windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D4":
                                                            {
                                                                windowStart = sunRise + 12d * dayMuhurta;
                                                                windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "D5":
                                                            {
                                                                windowStart = sunRise + 15d * dayMuhurta;
                                                                windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "N1":
                                                            {
                                                                windowStart = sunSet + 3d * nightMuhurta;
                                                                windowEnd = nextSunSet;
                                                                break;
                                                            }

                                                        case "N2":
                                                            {
                                                                windowStart = sunSet + 6d * nightMuhurta;
                                                                windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N3":
                                                            {
                                                                windowStart = sunSet + 9d * nightMuhurta;
                                                                windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N4":
                                                            {
                                                                windowStart = sunSet + 12d * nightMuhurta;
                                                                windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N5":
                                                            {
                                                                windowStart = sunSet + 15d * nightMuhurta;
                                                                windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        case "N Mu":
                                                            {
                                                                windowStart = sunRise + 8d * dayMuhurta;
                                                                windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                                break;
                                                            }

                                                        case "Mid Mu":
                                                            {
                                                                windowStart = sunSet + 8d * nightMuhurta;
                                                                windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                                break;
                                                            }

                                                        default:
                                                            {
                                                                if (ruleParts[0].Contains('+'))
                                                                {
                                                                    if (!ruleParts[0].EndsWith("Mu"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                                        windowEnd = windowStart + 1d;
                                                                    }
                                                                    else if (ruleParts[0].StartsWith("SR+"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                                        windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                                    }
                                                                    else if (ruleParts[0].StartsWith("SS+"))
                                                                    {
                                                                        ruleTokens = ruleParts[0].Split('+');
                                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                                        windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                                    }
                                                                }

                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    windowStart = astro.SunRise(astro.Days(workDate, noonTime));
                                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                                }

                                                if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                                {
                                                    leftChoice = Convert.ToInt32(ruleParts[1]);
                                                }

                                                if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                                {
                                                    rightChoice = Convert.ToInt32(ruleParts[2]);
                                                }

                                                if (ruleParts.Length >= 4 && ruleParts[3] != "")
                                                {
                                                    dayOffset = Convert.ToInt32(ruleParts[3]);
                                                }

                                                if (tithiStart < windowStart && tithiEnd < windowEnd)
                                                {
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(dayOffset);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                    {
                                                        goto NextTithi;
                                                    }

                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) < 12)
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]);
                                                    }
                                                    else
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) - 12;
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Tithi"]) > 15)
                                                    {
                                                        newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                                    }
                                                    else
                                                    {
                                                        newRow["Rule"] = masamIndex;
                                                    }

                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);
                                                    goto NextTithi;
                                                }

                                                if (tithiStart < windowStart && tithiEnd > windowEnd)
                                                {
                                                    leftGap = windowStart - tithiStart;
                                                    rightGap = tithiEnd - windowEnd;
                                                    if (leftChoice == 0)
                                                    {
                                                        leftChoice = 1;
                                                    }

                                                    if (leftChoice > 2)
                                                    {
                                                        if (leftChoice == 3)
                                                        {
                                                            // nearest left
                                                            if (leftGap > rightGap)
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                        }
                                                        else if (leftChoice == 4)
                                                        {
                                                            // nearest right
                                                            if (leftGap < rightGap)
                                                            {
                                                                leftChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                leftChoice = 1;
                                                            }
                                                        }
                                                        else if (leftChoice == 5)
                                                        {
                                                            if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                            {
                                                                if (windowStart - 3.0 * dayMuhurta > tithiStart && windowEnd + 3.0 * nextDayMuhurta > tithiEnd)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                            {
                                                                if (windowStart - 3.0 * nightMuhurta > tithiStart && windowEnd + 3.0 * nextNightMuhurta > tithiEnd)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                            {
                                                                if (windowStart - dayMuhurta > tithiStart && windowEnd + nextDayMuhurta > tithiEnd)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                            {
                                                                if (windowStart - nightMuhurta > tithiStart && windowEnd + nextNightMuhurta > tithiEnd)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                        }
                                                        else if (leftChoice == 6)
                                                        {
                                                            if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                            {
                                                                if (windowStart - 3.0 * dayMuhurta < tithiStart && windowEnd + 3.0 * nextDayMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                            {
                                                                if (windowStart - 3.0 * nightMuhurta < tithiStart && windowEnd + 3.0 * nextNightMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                            {
                                                                if (windowStart - dayMuhurta < tithiStart && windowEnd + nextDayMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                            {
                                                                if (windowStart - nightMuhurta < tithiStart && windowEnd + nextNightMuhurta < tithiEnd)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(leftChoice - 1);
                                                    calcDate = calcDate.AddDays(dayOffset);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                    if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                    {
                                                        goto NextTithi;
                                                    }

                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) < 12)
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]);
                                                    }
                                                    else
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) - 12;
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Tithi"]) > 15)
                                                    {
                                                        newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                                    }
                                                    else
                                                    {
                                                        newRow["Rule"] = masamIndex;
                                                    }

                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);
                                                    goto NextTithi;
                                                }

                                                if (tithiStart > windowStart && tithiEnd > windowEnd)
                                                {
                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(1.0);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }

                                            if (tithiStart > windowStart && tithiEnd < windowEnd)
                                            {
                                                if (rightChoice == 0)
                                                {
                                                    rightChoice = 1;
                                                }

                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                calcDate = calcDate.AddDays(rightChoice - 1);
                                                calcDate = calcDate.AddDays(dayOffset);
                                                workDate.Day = calcDate.Day;
                                                workDate.Month = calcDate.Month;
                                                workDate.Year = calcDate.Year;
                                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                                {
                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) < 12)
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]);
                                                    }
                                                    else
                                                    {
                                                        masamIndex = Convert.ToInt32(tithiRows[tithiIndex]["Mah"]) - 12;
                                                    }

                                                    if (Convert.ToInt32(tithiRows[tithiIndex]["Tithi"]) > 15)
                                                    {
                                                        newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                                    }
                                                    else
                                                    {
                                                        newRow["Rule"] = masamIndex;
                                                    }

                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);
                                                }
                                            }
                                        }
                                    }

                                NextTithi:
                                    ;
                                }
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 5)
                        {
                            var foundDate = new DtType();
                            tithi = 14;
                            ruleParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            if (ruleParts.Length > 1)
                            {
                                tithi = Convert.ToInt32(ruleParts[1]);
                            }

                            if (ruleParts.Length > 2)
                            {
                                weekday = Convert.ToInt32(ruleParts[2]);
                            }

                            if (ruleParts.Length > 3)
                            {
                                dayOffset = Convert.ToInt32(ruleParts[3]);
                            }

                            yearDate.Day = startDate.Day;
                            yearDate.Month = startDate.Month;
                            yearDate.Year = startDate.Year;
                            while (yearDate.Year <= toDate.Year)
                            {
                                workDate.Month = Convert.ToInt32(Math.Floor(eventValue / 100.0));
                                workDate.Day = Convert.ToInt32(eventValue % 100.0);
                                workDate.Year = yearDate.Year;
                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                if (fromDate.CompareTo(calcDate) > 0)
                                {
                                    workDate.Year = yearDate.Year + 1;
                                }

                                scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                tithiRows = DTBinaryFile.Select("SRDays>=" + scanDaySunRise, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                if (tithiRows.Length > 0)
                                {
                                    tithiRows = DTBinaryFile.Select("Tithi=" + tithi + " and SRDays>=" + scanDaySunRise, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                    if (tithiRows.Length > 0)
                                    {
                                        serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                        if (srRows.Length <= 0)
                                        {
                                            yearDate.Year += 1;
                                            continue;
                                        }

                                        tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                        workDate.NumToDateType(tithiStart);
                                        lastIndex = 0;
                                        for (var diffIndex = 0; diffIndex < tithiRows.Length; diffIndex++)
                                        {
                                            if (Convert.ToInt32(tithiRows[diffIndex]["SrNo"]) != serialNo + 1 + diffIndex)
                                            {
                                                break;
                                            }

                                            lastIndex = diffIndex;
                                        }

                                        serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                        if (srRows.Length <= 0)
                                        {
                                            yearDate.Year += 1;
                                            continue;
                                        }

                                        tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                        while (true)
                                        {
                                            if (ruleParts.Length > 0 && ruleParts[0] != "")
                                            {
                                                scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                sunRise = scanDaySunRise;
                                                nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                                todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                sunSet = todaySunSet;
                                                nextSunSet = astro.SunSet(todaySunSet + 1d);
                                                dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                                nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                                nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                                windowStart = scanDaySunRise;
                                                switch (ruleParts[0])
                                                {
                                                    case "SR":
                                                        {
                                                            windowEnd = astro.SunRise(windowStart + 1.5d);
                                                            break;
                                                        }

                                                    case "SS":
                                                        {
                                                            windowStart = sunSet;
                                                            windowEnd = astro.SunSet(windowStart + 1d);
                                                            break;
                                                        }

                                                    case "N":
                                                        {
                                                            windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                            windowEnd = windowStart + 1d;
                                                            break;
                                                        }

                                                    case "Mid":
                                                        {
                                                            windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                            windowEnd = windowStart + 1d;
                                                            break;
                                                        }

                                                    case "MR":
                                                        {
                                                            eventTime = astro.MoonRise(workDate);
                                                            windowStart = astro.Days(workDate, eventTime);
                                                            tempDate.NumToDateType(windowStart + 1d);
                                                            eventTime = astro.MoonRise(tempDate);
                                                            windowEnd = astro.Days(tempDate, eventTime);
                                                            break;
                                                        }

                                                    case "MS":
                                                        {
                                                            eventTime = astro.MoonSet(workDate);
                                                            windowStart = astro.Days(workDate, eventTime);
                                                            tempDate.NumToDateType(windowStart + 1d);
                                                            eventTime = astro.MoonSet(tempDate);
                                                            windowEnd = astro.Days(tempDate, eventTime);
                                                            break;
                                                        }

                                                    case "D1":
                                                        {
                                                            windowStart = sunRise + 3d * dayMuhurta;
                                                            windowEnd = nextSunRise;
                                                            break;
                                                        }

                                                    case "D2":
                                                        {
                                                            windowStart = sunRise + 6d * dayMuhurta;
                                                            windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                            break;
                                                        }

                                                    case "D3":
                                                        {
                                                            windowStart = sunRise + 9d * dayMuhurta;
                                                            windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                            break;
                                                        }

                                                    case "D4":
                                                        {
                                                            windowStart = sunRise + 12d * dayMuhurta;
                                                            windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                            break;
                                                        }

                                                    case "D5":
                                                        {
                                                            windowStart = sunRise + 15d * dayMuhurta;
                                                            windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                            break;
                                                        }

                                                    case "N1":
                                                        {
                                                            windowStart = sunSet + 3d * nightMuhurta;
                                                            windowEnd = nextSunSet;
                                                            break;
                                                        }

                                                    case "N2":
                                                        {
                                                            windowStart = sunSet + 6d * nightMuhurta;
                                                            windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                            break;
                                                        }

                                                    case "N3":
                                                        {
                                                            windowStart = sunSet + 9d * nightMuhurta;
                                                            windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                            break;
                                                        }

                                                    case "N4":
                                                        {
                                                            windowStart = sunSet + 12d * nightMuhurta;
                                                            windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                            break;
                                                        }

                                                    case "N5":
                                                        {
                                                            windowStart = sunSet + 15d * nightMuhurta;
                                                            windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                            break;
                                                        }

                                                    case "N Mu":
                                                        {
                                                            windowStart = sunRise + 8d * dayMuhurta;
                                                            windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                            break;
                                                        }

                                                    case "Mid Mu":
                                                        {
                                                            windowStart = sunSet + 8d * nightMuhurta;
                                                            windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                            break;
                                                        }

                                                    default:
                                                        {
                                                            if (ruleParts[0].Contains('+'))
                                                            {
                                                                if (!ruleParts[0].EndsWith("Mu"))
                                                                {
                                                                    ruleTokens = ruleParts[0].Split('+');
                                                                    windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                                    windowEnd = windowStart + 1d;
                                                                }
                                                                else if (ruleParts[0].StartsWith("SR+"))
                                                                {
                                                                    ruleTokens = ruleParts[0].Split('+');
                                                                    ruleTokens = ruleTokens[1].Split(' ');
                                                                    windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                                    windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                                }
                                                                else if (ruleParts[0].StartsWith("SS+"))
                                                                {
                                                                    ruleTokens = ruleParts[0].Split('+');
                                                                    ruleTokens = ruleTokens[1].Split(' ');
                                                                    windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                                    windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                                }
                                                            }

                                                            break;
                                                        }
                                                }
                                            }
                                            else
                                            {
                                                windowStart = astro.SunRise(astro.Days(workDate, noonTime));
                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                            }

                                            if (tithiStart < windowStart && tithiEnd < windowEnd)
                                            {
                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                workDate.Day = calcDate.Day;
                                                workDate.Month = calcDate.Month;
                                                workDate.Year = calcDate.Year;
                                                if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                {
                                                    goto CheckFound;
                                                }

                                                foundDate = workDate;
                                                goto CheckFound;
                                            }

                                            if (tithiStart < windowStart && tithiEnd > windowEnd)
                                            {
                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                workDate.Day = calcDate.Day;
                                                workDate.Month = calcDate.Month;
                                                workDate.Year = calcDate.Year;
                                                if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                                {
                                                    goto CheckFound;
                                                }

                                                foundDate = workDate;
                                                goto CheckFound;
                                            }

                                            if (tithiStart > windowStart && tithiEnd > windowEnd)
                                            {
                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                calcDate = calcDate.AddDays(1.0);
                                                workDate.Day = calcDate.Day;
                                                workDate.Month = calcDate.Month;
                                                workDate.Year = calcDate.Year;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }

                                        if (tithiStart > windowStart && tithiEnd < windowEnd)
                                        {
                                            calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                            workDate.Day = calcDate.Day;
                                            workDate.Month = calcDate.Month;
                                            workDate.Year = calcDate.Year;
                                            if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                            {
                                                foundDate = workDate;
                                            }
                                        }

                                    CheckFound:
                                        ;
                                        if (foundDate.Day != 0 || foundDate.Month != 0 || foundDate.Year != 0)
                                        {
                                            calcDate = new DateTime(foundDate.Year, foundDate.Month, foundDate.Day);
                                            shift = 0;
                                            if (calcDate.DayOfWeek == DayOfWeek.Monday)
                                            {
                                                shift = weekday - 1;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Tuesday)
                                            {
                                                shift = weekday - 2;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Wednesday)
                                            {
                                                shift = weekday - 3;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Thursday)
                                            {
                                                shift = weekday - 4;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Friday)
                                            {
                                                shift = weekday - 5;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Saturday)
                                            {
                                                shift = weekday - 6;
                                            }

                                            if (calcDate.DayOfWeek == DayOfWeek.Sunday)
                                            {
                                                shift = weekday;
                                            }

                                            calcDate = calcDate.AddDays(shift);
                                            calcDate = calcDate.AddDays(dayOffset);
                                            workDate.Day = calcDate.Day;
                                            workDate.Month = calcDate.Month;
                                            workDate.Year = calcDate.Year;
                                            if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                            {
                                                newRow = festivalTable.NewRow();
                                                newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                newRow["Day"] = workDate.Day;
                                                newRow["Month"] = workDate.Month;
                                                newRow["Year"] = workDate.Year;
                                                if (language == 1)
                                                {
                                                    newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                }
                                                else
                                                {
                                                    newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                }

                                                newRow["Rule"] = eventValue;
                                                newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                festivalTable.Rows.Add(newRow);
                                            }
                                        }
                                    }
                                }

                                yearDate.Year += 1;
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 6)
                        {
                            yearDate.Day = baseDate.Day;
                            yearDate.Month = baseDate.Month;
                            yearDate.Year = baseDate.Year;
                            savedAyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            while (yearDate.Year <= toDate.Year)
                            {
                                calcDate = new DateTime(yearDate.Year, yearDate.Month, yearDate.Day);
                                workDate.Day = calcDate.Day;
                                workDate.Month = calcDate.Month;
                                workDate.Year = calcDate.Year;
                                ruleParts = new[] { "" };
                                dayOffset = 0;
                                ayanamsaChar = 'L';
                                if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                                {
                                    ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                                }

                                if (ruleParts.Length > 0 && ruleParts[0] != "")
                                {
                                    if (ruleParts.Length > 3 && ruleParts[3] != "")
                                    {
                                        dayOffset = Convert.ToInt32(ruleParts[3]);
                                    }

                                    if (ruleParts.Length > 4 && ruleParts[4] != "")
                                    {
                                        ayanamsaChar = Convert.ToChar(ruleParts[4]);
                                    }
                                }

                                // Update Ayanamsa
                                GlobalFunction.OptAyanamsaIndex = Convert.ToByte(astro.GetAyanamsaIndex(ayanamsaChar));
                                GlobalFunction.OptAyanamsaName = ayanamsaChar;
                                var eventDays = Convert.ToDouble(findDate(calcDate, toDate, Convert.ToInt32(eventRows[eventIndex]["EventVal"])));
                                scanDaySunRise = astro.SunRise(eventDays);
                                workDate.NumToDateType(scanDaySunRise);
                                if (ruleParts.Length > 0 && ruleParts[0] != "")
                                {
                                    scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                    sunRise = scanDaySunRise;
                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                    todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                    sunSet = todaySunSet;
                                    nextSunSet = astro.SunSet(todaySunSet + 1d);
                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                    nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                    nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                    nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                    windowStart = scanDaySunRise;
                                    switch (ruleParts[0])
                                    {
                                        case "SR":
                                            {
                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                                break;
                                            }

                                        case "SS":
                                            {
                                                windowStart = sunSet;
                                                windowEnd = astro.SunSet(windowStart + 1d);
                                                break;
                                            }

                                        case "N":
                                            {
                                                windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "Mid":
                                            {
                                                windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "MR":
                                            {
                                                eventTime = astro.MoonRise(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonRise(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "MS":
                                            {
                                                eventTime = astro.MoonSet(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonSet(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "NSR":
                                            {
                                                windowStart = astro.SunRise(scanDaySunRise + 1.5d);
                                                break;
                                            }

                                        case "D1":
                                            {
                                                windowStart = sunRise + 3d * dayMuhurta;
                                                windowEnd = nextSunRise;
                                                break;
                                            }

                                        case "D2":
                                            {
                                                windowStart = sunRise + 6d * dayMuhurta;
                                                windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D3":
                                            {
                                                windowStart = sunRise + 9d * dayMuhurta;
                                                windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D4":
                                            {
                                                windowStart = sunRise + 12d * dayMuhurta;
                                                windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D5":
                                            {
                                                windowStart = sunRise + 15d * dayMuhurta;
                                                windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                break;
                                            }

                                        case "N1":
                                            {
                                                windowStart = sunSet + 3d * nightMuhurta;
                                                windowEnd = nextSunSet;
                                                break;
                                            }

                                        case "N2":
                                            {
                                                windowStart = sunSet + 6d * nightMuhurta;
                                                windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N3":
                                            {
                                                windowStart = sunSet + 9d * nightMuhurta;
                                                windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N4":
                                            {
                                                windowStart = sunSet + 12d * nightMuhurta;
                                                windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N5":
                                            {
                                                windowStart = sunSet + 15d * nightMuhurta;
                                                windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N Mu":
                                            {
                                                windowStart = sunRise + 8d * dayMuhurta;
                                                windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                break;
                                            }

                                        case "Mid Mu":
                                            {
                                                windowStart = sunSet + 8d * nightMuhurta;
                                                windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                break;
                                            }

                                        default:
                                            {
                                                if (ruleParts[0].Contains('+'))
                                                {
                                                    if (!ruleParts[0].EndsWith("Mu"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                        windowEnd = windowStart + 1d;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SR+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SS+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                    }
                                                }

                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    windowStart = astro.SunRise(astro.Days(workDate, noonTime));
                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                }

                                if (windowStart > eventDays)
                                {
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(dayOffset);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                    {
                                        newRow = festivalTable.NewRow();
                                        newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                        newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                        newRow["Day"] = workDate.Day;
                                        newRow["Month"] = workDate.Month;
                                        newRow["Year"] = workDate.Year;
                                        if (language == 1)
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                        }
                                        else
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                        }

                                        newRow["Rule"] = eventValue;
                                        newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                        festivalTable.Rows.Add(newRow);
                                    }
                                }
                                else
                                {
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    calcDate = calcDate.AddDays(dayOffset);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                    {
                                        newRow = festivalTable.NewRow();
                                        newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                        newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                        newRow["Day"] = workDate.Day;
                                        newRow["Month"] = workDate.Month;
                                        newRow["Year"] = workDate.Year;
                                        if (language == 1)
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                        }
                                        else
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                        }

                                        newRow["Rule"] = eventValue;
                                        newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                        festivalTable.Rows.Add(newRow);
                                    }
                                }

                                yearDate.Year += 1;
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }

                            // Restore Ayanamsa
                            GlobalFunction.OptAyanamsaIndex = savedAyanamsaIndex;
                            GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 7)
                        {
                            repeatFlag = 0;
                            eventValue = Convert.ToDouble(eventRows[eventIndex].ItemArray[4]);
                            masam = Convert.ToInt32(Math.Floor(eventValue / 100.0));
                            tithi = Convert.ToInt32(eventValue % 100.0);
                            if (tithi > 0)
                            {
                                tithi -= 1;
                            }

                            ruleParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            transitDegree = 0.0;
                            lunarMonthCount = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            if (Convert.ToInt32(eventRows[eventIndex]["MasikFestivalFlag"]) == 1)
                            {
                                repeatFlag = 1;
                            }

                            transitDegree = 8.0;
                            leftChoice = 0;
                            rightChoice = 0;
                            dayOffset = 0;
                            yearDate.Day = baseDate.Day;
                            yearDate.Month = baseDate.Month;
                            yearDate.Year = baseDate.Year;
                            while (yearDate.Year <= toDate.Year)
                            {
                                dayNumber = astro.Days(yearDate, noonTime);
                                tithiStart = CalculateTransit(dayNumber, transitDegree, 3, 1);
                                dayNumber = tithiStart;
                                workDate.NumToDateType(tithiStart);
                                if (ruleParts.Length > 0 && ruleParts[0] != "")
                                {
                                    scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                    sunRise = scanDaySunRise;
                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                    todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                    sunSet = todaySunSet;
                                    nextSunSet = astro.SunSet(todaySunSet + 1d);
                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                    nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                    nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                    nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                    windowStart = scanDaySunRise;
                                    switch (ruleParts[0])
                                    {
                                        case "SR":
                                            {
                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                                break;
                                            }

                                        case "SS":
                                            {
                                                windowStart = sunSet;
                                                windowEnd = astro.SunSet(windowStart + 1d);
                                                break;
                                            }

                                        case "N":
                                            {
                                                windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "Mid":
                                            {
                                                windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "MR":
                                            {
                                                eventTime = astro.MoonRise(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonRise(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "MS":
                                            {
                                                eventTime = astro.MoonSet(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonSet(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "D1":
                                            {
                                                windowStart = sunRise + 3d * dayMuhurta;
                                                windowEnd = nextSunRise;
                                                break;
                                            }

                                        case "D2":
                                            {
                                                windowStart = sunRise + 6d * dayMuhurta;
                                                windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D3":
                                            {
                                                windowStart = sunRise + 9d * dayMuhurta;
                                                windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D4":
                                            {
                                                windowStart = sunRise + 12d * dayMuhurta;
                                                windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D5":
                                            {
                                                windowStart = sunRise + 15d * dayMuhurta;
                                                windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                break;
                                            }

                                        case "N1":
                                            {
                                                windowStart = sunSet + 3d * nightMuhurta;
                                                windowEnd = nextSunSet;
                                                break;
                                            }

                                        case "N2":
                                            {
                                                windowStart = sunSet + 6d * nightMuhurta;
                                                windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N3":
                                            {
                                                windowStart = sunSet + 9d * nightMuhurta;
                                                windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N4":
                                            {
                                                windowStart = sunSet + 12d * nightMuhurta;
                                                windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N5":
                                            {
                                                windowStart = sunSet + 15d * nightMuhurta;
                                                windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N Mu":
                                            {
                                                windowStart = sunRise + 8d * dayMuhurta;
                                                windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                break;
                                            }

                                        case "Mid Mu":
                                            {
                                                windowStart = sunSet + 8d * nightMuhurta;
                                                windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                break;
                                            }

                                        default:
                                            {
                                                if (ruleParts[0].Contains('+'))
                                                {
                                                    if (!ruleParts[0].EndsWith("Mu"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                        windowEnd = windowStart + 1d;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SR+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SS+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                    }
                                                }

                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    windowStart = astro.SunRise(astro.Days(workDate, noonTime));
                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                }

                                if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                {
                                    leftChoice = Convert.ToInt32(ruleParts[1]);
                                }

                                if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                {
                                    rightChoice = Convert.ToInt32(ruleParts[2]);
                                }

                                if (ruleParts.Length >= 4 && ruleParts[3] != "")
                                {
                                    dayOffset = Convert.ToInt32(ruleParts[3]);
                                }

                                dayNumber = astro.Days(workDate, noonTime);
                                lunarMonthCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
                                monthIndex = Convert.ToInt32(Astronomy.Modulo(lunarMonthCount, 12.0)) + 1;
                                dayNumber = dayNumber + (Astronomy.Modulo(masam - monthIndex, 12.0) - 1.0) * 29.531 + 10.0;
                                tithiStart = CalculateTransit(dayNumber, transitDegree, 3, 1);
                                workDate.NumToDateType(tithiStart);
                                sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                if (tithiStart > sunSet)
                                {
                                    // The Sun transits on the selected day after sunset
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                }

                                tithiDegree = astro.CalcDegreePanchang(1, sunSet);
                                nakshatraDegree = astro.CalcDegreePanchang(2, sunSet);
                                extraMinutes = 0.0;
                                if ((int)Astronomy.Modulo(nakshatraDegree - tithiDegree, 360.0) < 12)
                                {
                                    extraMinutes = 12 - Convert.ToInt32(Astronomy.Modulo(nakshatraDegree - tithiDegree, 360.0)) * 15;
                                }

                                moonSet = astro.MoonSetInDouble(workDate);
                                sunSet = ToLocalHours(ref sunSet);
                                if (moonSet - sunSet < (45.0 + extraMinutes) / 60.0)
                                {
                                    // The Moon does not set along the night
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                }

                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                calcDate = calcDate.AddDays(tithi);
                                calcDate = calcDate.AddDays(dayOffset);
                                workDate.Day = calcDate.Day;
                                workDate.Month = calcDate.Month;
                                workDate.Year = calcDate.Year;
                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                {
                                    newRow = festivalTable.NewRow();
                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                    newRow["Day"] = workDate.Day;
                                    newRow["Month"] = workDate.Month;
                                    newRow["Year"] = workDate.Year;
                                    if (language == 1)
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                    }
                                    else
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                    }

                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(-tithi);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    dayNumber = astro.Days(workDate, noonTime);
                                    lunarMonthCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
                                    newRow["Rule"] = Convert.ToInt32(Math.Floor(lunarMonthCount / 12.0));
                                    newRow["Type"] = eventValue;
                                    festivalTable.Rows.Add(newRow);
                                }

                                yearDate.Year += 1;
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 8)
                        {
                            repeatFlag = 0;
                            ruleParts = new[] { "" };
                            placeParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            var passCount = 0;
                            var firstDate = DateTime.MinValue;
                            var secondDate = DateTime.MinValue;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                        RecalculateDate:
                            while (true)
                            {
                                DataRow[] specialRows;
                                if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                {
                                    if (tithi < 16)
                                    {
                                        // 1to15 tithi
                                        specialRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                    }
                                    else
                                    {
                                        // 16to30 tithi
                                        specialRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                    }
                                }
                                else
                                {
                                    specialRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + tithi, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                }

                                repeatFlag = 1;
                                if (specialRows.Length > 0)
                                {
                                    for (var specialIndex = 0; specialIndex < specialRows.Length; specialIndex++)
                                    {
                                        leftChoice = 0;
                                        rightChoice = 0;
                                        dayOffset = 0;
                                        serialNo = Convert.ToInt32(specialRows[specialIndex]["SrNo"]) - 1;
                                        srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                        if (srRows.Length > 0)
                                        {
                                            tithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                            workDate.NumToDateType(tithiStart);
                                            lastIndex = 0;
                                            runLength = 0;
                                            for (var specialRunIndex = specialIndex; specialRunIndex < specialRows.Length; specialRunIndex++)
                                            {
                                                runLength += 1;
                                                if (Convert.ToInt32(specialRows[specialRunIndex]["SrNo"]) != serialNo + runLength)
                                                {
                                                    break;
                                                }

                                                lastIndex = specialRunIndex;
                                            }

                                            serialNo = Convert.ToInt32(specialRows[lastIndex]["SrNo"]);
                                            specialIndex = lastIndex;
                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                            if (srRows.Length > 0)
                                            {
                                                tithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                while (true)
                                                {
                                                    if (ruleParts.Length > 0 && ruleParts[0] != "" && ruleParts[0] != "Eka" && ruleParts[0] != "Vid")
                                                    {
                                                        scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunRise = scanDaySunRise;
                                                        nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                                        todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        sunSet = todaySunSet;
                                                        nextSunSet = astro.SunSet(todaySunSet + 1d);
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                                        nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                                        nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                                        windowStart = scanDaySunRise;
                                                        switch (ruleParts[0])
                                                        {
                                                            case "SR":
                                                                {
                                                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                                                    break;
                                                                }

                                                            case "SS":
                                                                {
                                                                    windowStart = sunSet;
                                                                    windowEnd = astro.SunSet(windowStart + 1d);
                                                                    break;
                                                                }

                                                            case "N":
                                                                {
                                                                    windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                    windowEnd = windowStart + 1d;
                                                                    break;
                                                                }

                                                            case "Mid":
                                                                {
                                                                    windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                                    windowEnd = windowStart + 1d;
                                                                    break;
                                                                }

                                                            case "MR":
                                                                {
                                                                    eventTime = astro.MoonRise(workDate);
                                                                    windowStart = astro.Days(workDate, eventTime);
                                                                    tempDate.NumToDateType(windowStart + 1d);
                                                                    eventTime = astro.MoonRise(tempDate);
                                                                    windowEnd = astro.Days(tempDate, eventTime);
                                                                    break;
                                                                }

                                                            case "MS":
                                                                {
                                                                    eventTime = astro.MoonSet(workDate);
                                                                    windowStart = astro.Days(workDate, eventTime);
                                                                    tempDate.NumToDateType(windowStart + 1d);
                                                                    eventTime = astro.MoonSet(tempDate);
                                                                    windowEnd = astro.Days(tempDate, eventTime);
                                                                    break;
                                                                }

                                                            case "D1":
                                                                {
                                                                    windowStart = sunRise + 3d * dayMuhurta;
                                                                    windowEnd = nextSunRise;
                                                                    break;
                                                                }

                                                            case "D2":
                                                                {
                                                                    windowStart = sunRise + 6d * dayMuhurta;
                                                                    windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                                    break;
                                                                }

                                                            case "D3":
                                                                {
                                                                    windowStart = sunRise + 9d * dayMuhurta;
                                                                    windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                                    break;
                                                                }

                                                            case "D4":
                                                                {
                                                                    windowStart = sunRise + 12d * dayMuhurta;
                                                                    windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                                    break;
                                                                }

                                                            case "D5":
                                                                {
                                                                    windowStart = sunRise + 15d * dayMuhurta;
                                                                    windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                                    break;
                                                                }

                                                            case "N1":
                                                                {
                                                                    windowStart = sunSet + 3d * nightMuhurta;
                                                                    windowEnd = nextSunSet;
                                                                    break;
                                                                }

                                                            case "N2":
                                                                {
                                                                    windowStart = sunSet + 6d * nightMuhurta;
                                                                    windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                                    break;
                                                                }

                                                            case "N3":
                                                                {
                                                                    windowStart = sunSet + 9d * nightMuhurta;
                                                                    windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                                    break;
                                                                }

                                                            case "N4":
                                                                {
                                                                    windowStart = sunSet + 12d * nightMuhurta;
                                                                    windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                                    break;
                                                                }

                                                            case "N5":
                                                                {
                                                                    windowStart = sunSet + 15d * nightMuhurta;
                                                                    windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                                    break;
                                                                }

                                                            case "N Mu":
                                                                {
                                                                    windowStart = sunRise + 8d * dayMuhurta;
                                                                    windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                                    break;
                                                                }

                                                            case "Mid Mu":
                                                                {
                                                                    windowStart = sunSet + 8d * nightMuhurta;
                                                                    windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                                    break;
                                                                }

                                                            default:
                                                                {
                                                                    if (ruleParts[0].Contains('+'))
                                                                    {
                                                                        if (!ruleParts[0].EndsWith("Mu"))
                                                                        {
                                                                            ruleTokens = ruleParts[0].Split('+');
                                                                            windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                                            windowEnd = windowStart + 1d;
                                                                        }
                                                                        else if (ruleParts[0].StartsWith("SR+"))
                                                                        {
                                                                            ruleTokens = ruleParts[0].Split('+');
                                                                            ruleTokens = ruleTokens[1].Split(' ');
                                                                            windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                                            windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                                        }
                                                                        else if (ruleParts[0].StartsWith("SS+"))
                                                                        {
                                                                            ruleTokens = ruleParts[0].Split('+');
                                                                            ruleTokens = ruleTokens[1].Split(' ');
                                                                            windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                                            windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                                        }
                                                                    }

                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                                        sunRise = scanDaySunRise;
                                                        nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                                        todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                                        sunSet = todaySunSet;
                                                        nextSunSet = astro.SunSet(todaySunSet + 1d);
                                                        dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                                        nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                                        nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                                        nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                                        windowStart = scanDaySunRise;
                                                        windowEnd = astro.SunRise(windowStart + 1.5d);
                                                    }

                                                    if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                                    {
                                                        leftChoice = Convert.ToInt32(ruleParts[1]);
                                                    }

                                                    if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                                    {
                                                        rightChoice = Convert.ToInt32(ruleParts[2]);
                                                    }

                                                    if (ruleParts.Length >= 4 && ruleParts[3] != "")
                                                    {
                                                        dayOffset = Convert.ToInt32(ruleParts[3]);
                                                    }

                                                    if (tithiStart < windowStart && tithiEnd < windowEnd)
                                                    {
                                                        if (ruleParts[0] == "Eka")
                                                        {
                                                            if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                            {
                                                                if (tithi + 1 < 16)
                                                                {
                                                                    // 1to15 tithi
                                                                    tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                                }
                                                                else
                                                                {
                                                                    // 16to30 tithi
                                                                    tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }

                                                            if (tithiRows.Length > 0)
                                                            {
                                                                serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                                srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                                if (srRows.Length > 0)
                                                                {
                                                                    nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                                }

                                                                lastIndex = 0;
                                                                for (var specialEkaIndex = 0; specialEkaIndex < tithiRows.Length; specialEkaIndex++)
                                                                {
                                                                    if (Convert.ToInt32(tithiRows[specialEkaIndex]["SrNo"]) != serialNo + 1 + specialEkaIndex)
                                                                    {
                                                                        break;
                                                                    }

                                                                    lastIndex = specialEkaIndex;
                                                                }

                                                                serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                                srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                                if (srRows.Length > 0)
                                                                {
                                                                    nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                                }

                                                                var specialSunRise = astro.SunRise(nextTithiStart);
                                                                var specialNextSunRise = astro.SunRise(specialSunRise + 1.5d);
                                                                if (nextTithiStart > specialSunRise && nextTithiEnd < specialNextSunRise)
                                                                {
                                                                    dayOffset += -1;
                                                                }
                                                            }
                                                        }
                                                        else if (ruleParts[0] == "Vid")
                                                        {
                                                            if (tithiEnd < windowStart + 3.0 * dayMuhurta)
                                                            {
                                                                dayOffset += -1;
                                                            }
                                                        }

                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        goto ApplyOffset;
                                                    }

                                                    if (tithiStart < windowStart && tithiEnd > windowEnd)
                                                    {
                                                        leftGap = windowStart - tithiStart;
                                                        rightGap = tithiEnd - windowEnd;
                                                        if (leftChoice == 0)
                                                        {
                                                            leftChoice = 1;
                                                        }

                                                        if (leftChoice > 2)
                                                        {
                                                            if (leftChoice == 3)
                                                            {
                                                                // nearest left
                                                                if (leftGap > rightGap)
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                            }
                                                            else if (leftChoice == 4)
                                                            {
                                                                // nearest right
                                                                if (leftGap < rightGap)
                                                                {
                                                                    leftChoice = 2;
                                                                }
                                                                else
                                                                {
                                                                    leftChoice = 1;
                                                                }
                                                            }
                                                            else if (leftChoice == 5)
                                                            {
                                                                if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                                {
                                                                    if (windowStart - 3.0 * dayMuhurta > tithiStart && windowEnd + 3.0 * nextDayMuhurta > tithiEnd)
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                                {
                                                                    if (windowStart - 3.0 * nightMuhurta > tithiStart && windowEnd + 3.0 * nextNightMuhurta > tithiEnd)
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                                {
                                                                    if (windowStart - dayMuhurta > tithiStart && windowEnd + nextDayMuhurta > tithiEnd)
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                                {
                                                                    if (windowStart - nightMuhurta > tithiStart && windowEnd + nextNightMuhurta > tithiEnd)
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                }
                                                            }
                                                            else if (leftChoice == 6)
                                                            {
                                                                if (ruleParts[0] == ("D1") || ruleParts[0] == ("D2") || ruleParts[0] == ("D3") || ruleParts[0] == ("D4") || ruleParts[0] == ("D5"))
                                                                {
                                                                    if (windowStart - 3.0 * dayMuhurta < tithiStart && windowEnd + 3.0 * nextDayMuhurta < tithiEnd)
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == ("N1") || ruleParts[0] == ("N2") || ruleParts[0] == ("N3") || ruleParts[0] == ("N4") || ruleParts[0] == ("N5"))
                                                                {
                                                                    if (windowStart - 3.0 * nightMuhurta < tithiStart && windowEnd + 3.0 * nextNightMuhurta < tithiEnd)
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == "N Mu" || ruleParts[0].StartsWith("SR+"))
                                                                {
                                                                    if (windowStart - dayMuhurta < tithiStart && windowEnd + nextDayMuhurta < tithiEnd)
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                }
                                                                else if (ruleParts[0] == "Mid Mu" || ruleParts[0].StartsWith("SS+"))
                                                                {
                                                                    if (windowStart - nightMuhurta < tithiStart && windowEnd + nextNightMuhurta < tithiEnd)
                                                                    {
                                                                        leftChoice = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        leftChoice = 1;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        if (ruleParts[0] == "Eka")
                                                        {
                                                            if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                            {
                                                                if (tithi + 1 < 16)
                                                                {
                                                                    // 1to15 tithi
                                                                    tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                                }
                                                                else
                                                                {
                                                                    // 16to30 tithi
                                                                    tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }

                                                            if (tithiRows.Length > 0)
                                                            {
                                                                serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                                srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                                if (srRows.Length > 0)
                                                                {
                                                                    nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                                }

                                                                lastIndex = 0;
                                                                for (var specialEkaLeftIndex = 0; specialEkaLeftIndex < tithiRows.Length; specialEkaLeftIndex++)
                                                                {
                                                                    if (Convert.ToInt32(tithiRows[specialEkaLeftIndex]["SrNo"]) != serialNo + 1 + specialEkaLeftIndex)
                                                                    {
                                                                        break;
                                                                    }

                                                                    lastIndex = specialEkaLeftIndex;
                                                                }

                                                                serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                                srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                                if (srRows.Length > 0)
                                                                {
                                                                    nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                                }

                                                                var specialLeftSunRise = astro.SunRise(nextTithiStart);
                                                                var specialLeftNextSunRise = astro.SunRise(specialLeftSunRise + 1.5d);
                                                                if (nextTithiStart < specialLeftSunRise && nextTithiEnd < specialLeftNextSunRise || nextTithiStart > specialLeftSunRise && nextTithiEnd > specialLeftNextSunRise)
                                                                {
                                                                    leftChoice += 2;
                                                                }
                                                            }
                                                        }

                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(leftChoice - 1);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                        goto ApplyOffset;
                                                    }

                                                    if (tithiStart > windowStart && tithiEnd > windowEnd)
                                                    {
                                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        calcDate = calcDate.AddDays(1.0);
                                                        workDate.Day = calcDate.Day;
                                                        workDate.Month = calcDate.Month;
                                                        workDate.Year = calcDate.Year;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }

                                                if (tithiStart > windowStart && tithiEnd < windowEnd)
                                                {
                                                    // get closer Sun Rise - max of two sunrises
                                                    if (rightChoice == 0)
                                                    {
                                                        rightChoice = 1;
                                                    }

                                                    if (ruleParts[0] == "Eka")
                                                    {
                                                        if (Convert.ToInt32(eventRows[eventIndex]["AdhikMahRule"]) == 1)
                                                        {
                                                            if (tithi + 1 < 16)
                                                            {
                                                                // 1to15 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12 - 1) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                            else
                                                            {
                                                                // 16to30 tithi
                                                                tithiRows = DTBinaryFile.Select("(Mah=" + (masam - 1) + " or Mah=" + (masam + 12) + ") and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tithiRows = DTBinaryFile.Select("Mah=" + (masam - 1) + " and Tithi=" + (tithi + 1) + " and SrNo>=" + (serialNo - 1), "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                                        }

                                                        if (tithiRows.Length > 0)
                                                        {
                                                            serialNo = Convert.ToInt32(tithiRows[0]["SrNo"]) - 1;
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiStart = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            lastIndex = 0;
                                                            for (var specialEkaRightIndex = 0; specialEkaRightIndex < tithiRows.Length; specialEkaRightIndex++)
                                                            {
                                                                if (Convert.ToInt32(tithiRows[specialEkaRightIndex]["SrNo"]) != serialNo + 1 + specialEkaRightIndex)
                                                                {
                                                                    break;
                                                                }

                                                                lastIndex = specialEkaRightIndex;
                                                            }

                                                            serialNo = Convert.ToInt32(tithiRows[lastIndex]["SrNo"]);
                                                            srRows = DTBinaryFile.Select("SrNo=" + serialNo);
                                                            if (srRows.Length > 0)
                                                            {
                                                                nextTithiEnd = Convert.ToDouble(srRows[0]["SRDays"]);
                                                            }

                                                            var specialRightSunRise = astro.SunRise(nextTithiStart);
                                                            var specialRightNextSunRise = astro.SunRise(specialRightSunRise + 1.5d);
                                                            if (nextTithiStart < specialRightSunRise && nextTithiEnd > specialRightNextSunRise)
                                                            {
                                                                rightChoice += 2;
                                                            }
                                                        }
                                                    }

                                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    calcDate = calcDate.AddDays(rightChoice - 1);
                                                    workDate.Day = calcDate.Day;
                                                    workDate.Month = calcDate.Month;
                                                    workDate.Year = calcDate.Year;
                                                }

                                            ApplyOffset:
                                                ;
                                                if (dayOffset > 0)
                                                {
                                                    var extraDays = dayOffset - 1;
                                                    if (passCount == 0)
                                                    {
                                                        tithi += extraDays;
                                                        if (tithi > 30)
                                                        {
                                                            masam = Convert.ToInt32(Astronomy.Modulo(masam + 1, 12.0));
                                                            tithi = Convert.ToInt32(Astronomy.Modulo(tithi, 30.0));
                                                        }

                                                        firstDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                        passCount += 1;
                                                        goto RecalculateDate;
                                                    }

                                                    secondDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                    if (secondDate.AddDays(-extraDays).CompareTo(firstDate) < 0)
                                                    {
                                                        firstDate = firstDate.AddDays(-1.0);
                                                    }

                                                    workDate.Day = firstDate.Day;
                                                    workDate.Month = firstDate.Month;
                                                    workDate.Year = firstDate.Year;
                                                }

                                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                                {
                                                    newRow = festivalTable.NewRow();
                                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                                    newRow["Day"] = workDate.Day;
                                                    newRow["Month"] = workDate.Month;
                                                    newRow["Year"] = workDate.Year;
                                                    if (language == 1)
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                                    }
                                                    else
                                                    {
                                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                                    }

                                                    newRow["Rule"] = masam - 1;
                                                    newRow["Type"] = Convert.ToInt32(eventRows[eventIndex].ItemArray[6]);
                                                    festivalTable.Rows.Add(newRow);
                                                }

                                                if (repeatFlag == 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (eventRows[eventIndex]["Place"].ToString() != "")
                                    {
                                        RestoreLocation();
                                    }
                                }

                                break;
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 9)
                        {
                            workDate.Day = fromDate.Day;
                            workDate.Month = fromDate.Month;
                            workDate.Year = fromDate.Year;
                            // THIRUKARTHIGAI special rule
                            tempDate.Day = toDate.Day;
                            tempDate.Month = toDate.Month;
                            tempDate.Year = toDate.Year;
                            var endDays = astro.Days(tempDate, noonTime);
                            repeatFlag = 0;
                            ruleParts = new[] { "" };
                            placeParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            repeatFlag = 1;
                            while (true)
                            {
                                sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                moonDegree = astro.CalcDegreePanchang(2, sunRise);
                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                if (nakshatra == 4)
                                {
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(-3.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                }

                                sunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                nakshatra = 3;
                                var nakStart = Astronomy.Modulo(nakshatra, 27.0);
                                nakStart = CalculateTransit(sunRise, nakStart * 40.0 / 3.0, 2, 1);
                                var nakEnd = Astronomy.Modulo(nakshatra + 1, 27.0);
                                nakEnd = CalculateTransit(sunRise, nakEnd * 40.0 / 3.0, 2, 1);
                                scanDaySunRise = astro.SunRise(nakStart);
                                DataRow[] transitRows = null;
                                while (true)
                                {
                                    transitRows = DTBinaryFile.Select("SRDays>=" + scanDaySunRise, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                                    sunRise = scanDaySunRise;
                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                    todaySunSet = astro.SunSet(scanDaySunRise);
                                    sunSet = todaySunSet;
                                    nextSunSet = astro.SunSet(todaySunSet + 1d);
                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                    nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                    nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                    nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                    windowStart = scanDaySunRise;
                                    if (ruleParts.Length > 0 && ruleParts[0] != "")
                                    {
                                        switch (ruleParts[0])
                                        {
                                            case "SR":
                                                {
                                                    windowStart = astro.SunRise(scanDaySunRise + 1.5d);
                                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                                    break;
                                                }

                                            case "SS":
                                                {
                                                    windowStart = sunSet;
                                                    windowEnd = astro.SunSet(windowStart + 1d);
                                                    break;
                                                }

                                            case "N":
                                                {
                                                    windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                    windowEnd = windowStart + 1d;
                                                    break;
                                                }

                                            case "Mid":
                                                {
                                                    windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                    windowEnd = windowStart + 1d;
                                                    break;
                                                }

                                            case "MR":
                                                {
                                                    eventTime = astro.MoonRise(workDate);
                                                    windowStart = astro.Days(workDate, eventTime);
                                                    tempDate.NumToDateType(windowStart + 1d);
                                                    eventTime = astro.MoonRise(tempDate);
                                                    windowEnd = astro.Days(tempDate, eventTime);
                                                    break;
                                                }

                                            case "MS":
                                                {
                                                    eventTime = astro.MoonSet(workDate);
                                                    windowStart = astro.Days(workDate, eventTime);
                                                    tempDate.NumToDateType(windowStart + 1d);
                                                    eventTime = astro.MoonSet(tempDate);
                                                    windowEnd = astro.Days(tempDate, eventTime);
                                                    break;
                                                }

                                            case "D1":
                                                {
                                                    windowStart = sunRise + 3d * dayMuhurta;
                                                    windowEnd = nextSunRise;
                                                    break;
                                                }

                                            case "D2":
                                                {
                                                    windowStart = sunRise + 6d * dayMuhurta;
                                                    windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                    break;
                                                }

                                            case "D3":
                                                {
                                                    windowStart = sunRise + 9d * dayMuhurta;
                                                    windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                    break;
                                                }

                                            case "D4":
                                                {
                                                    windowStart = sunRise + 12d * dayMuhurta;
                                                    windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                    break;
                                                }

                                            case "D5":
                                                {
                                                    windowStart = sunRise + 15d * dayMuhurta;
                                                    windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                    break;
                                                }

                                            case "N1":
                                                {
                                                    windowStart = sunSet + 3d * nightMuhurta;
                                                    windowEnd = nextSunSet;
                                                    break;
                                                }

                                            case "N2":
                                                {
                                                    windowStart = sunSet + 6d * nightMuhurta;
                                                    windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                    break;
                                                }

                                            case "N3":
                                                {
                                                    windowStart = sunSet + 9d * nightMuhurta;
                                                    windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                    break;
                                                }

                                            case "N4":
                                                {
                                                    windowStart = sunSet + 12d * nightMuhurta;
                                                    windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                    break;
                                                }

                                            case "N5":
                                                {
                                                    windowStart = sunSet + 15d * nightMuhurta;
                                                    windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                    break;
                                                }

                                            case "N Mu":
                                                {
                                                    windowStart = sunRise + 8d * dayMuhurta;
                                                    windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                    break;
                                                }

                                            case "Mid Mu":
                                                {
                                                    windowStart = sunSet + 8d * nightMuhurta;
                                                    windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                    break;
                                                }

                                            default:
                                                {
                                                    if (ruleParts[0].Contains('+'))
                                                    {
                                                        if (!ruleParts[0].EndsWith("Mu"))
                                                        {
                                                            ruleTokens = ruleParts[0].Split('+');
                                                            windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                            windowEnd = windowStart + 1d;
                                                        }
                                                        else if (ruleParts[0].StartsWith("SR+"))
                                                        {
                                                            ruleTokens = ruleParts[0].Split('+');
                                                            ruleTokens = ruleTokens[1].Split(' ');
                                                            windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                            windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                        }
                                                        else if (ruleParts[0].StartsWith("SS+"))
                                                        {
                                                            ruleTokens = ruleParts[0].Split('+');
                                                            ruleTokens = ruleTokens[1].Split(' ');
                                                            windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                            windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                        }
                                                    }

                                                    break;
                                                }
                                        }
                                    }

                                    if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                    {
                                        leftChoice = Convert.ToInt32(ruleParts[1]);
                                    }

                                    if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                    {
                                        rightChoice = Convert.ToInt32(ruleParts[2]);
                                    }

                                    if (ruleParts.Length >= 4 && ruleParts[3] != "")
                                    {
                                        dayOffset = Convert.ToInt32(ruleParts[3]);
                                    }

                                    if (nakStart < windowStart && nakEnd < windowEnd)
                                    {
                                        workDate.NumToDateType(windowStart);
                                        calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                        calcDate = calcDate.AddDays(dayOffset);
                                        workDate.Day = calcDate.Day;
                                        workDate.Month = calcDate.Month;
                                        workDate.Year = calcDate.Year;
                                        if (fromDate.CompareTo(calcDate) > 0 || toDate.CompareTo(calcDate) < 0)
                                        {
                                            goto NextTransit;
                                        }

                                        newRow = festivalTable.NewRow();
                                        newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                        newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                        newRow["Day"] = workDate.Day;
                                        newRow["Month"] = workDate.Month;
                                        newRow["Year"] = workDate.Year;
                                        if (language == 1)
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                        }
                                        else
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Mah"]) < 12)
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]);
                                        }
                                        else
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]) - 12;
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Tithi"]) > 15)
                                        {
                                            newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                        }
                                        else
                                        {
                                            newRow["Rule"] = masamIndex;
                                        }

                                        newRow["Type"] = 3;
                                        festivalTable.Rows.Add(newRow);
                                        // event found - get out of loop..
                                        goto NextTransit;
                                    }

                                    if (!(nakStart > windowStart && nakEnd > windowEnd))
                                    {
                                        break;
                                    }

                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                }

                                if (nakStart > windowStart && nakEnd < windowEnd)
                                {
                                    // get closer Sun Rise - max of two sunrises
                                    if (rightChoice == 0)
                                    {
                                        rightChoice = 1;
                                    }

                                    sunRise = astro.SunRise(nakStart);
                                    workDate.NumToDateType(sunRise);
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(rightChoice - 1);
                                    calcDate = calcDate.AddDays(dayOffset);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                    {
                                        newRow = festivalTable.NewRow();
                                        newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                        newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                        newRow["Day"] = workDate.Day;
                                        newRow["Month"] = workDate.Month;
                                        newRow["Year"] = workDate.Year;
                                        if (language == 1)
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                        }
                                        else
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Mah"]) < 12)
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]);
                                        }
                                        else
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]) - 12;
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Tithi"]) > 15)
                                        {
                                            newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                        }
                                        else
                                        {
                                            newRow["Rule"] = masamIndex;
                                        }

                                        newRow["Type"] = 3;
                                        festivalTable.Rows.Add(newRow);
                                    }
                                }
                                else if (nakStart < windowStart && nakEnd > windowEnd)
                                {
                                    if (leftChoice == 0)
                                    {
                                        leftChoice = 1;
                                    }

                                    sunRise = astro.SunRise(nakStart);
                                    workDate.NumToDateType(sunRise);
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(leftChoice - 1);
                                    calcDate = calcDate.AddDays(dayOffset);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                    {
                                        newRow = festivalTable.NewRow();
                                        newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                        newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                        newRow["Day"] = workDate.Day;
                                        newRow["Month"] = workDate.Month;
                                        newRow["Year"] = workDate.Year;
                                        if (language == 1)
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                        }
                                        else
                                        {
                                            newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Mah"]) < 12)
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]);
                                        }
                                        else
                                        {
                                            masamIndex = Convert.ToInt32(transitRows[0]["Mah"]) - 12;
                                        }

                                        if (Convert.ToInt32(transitRows[0]["Tithi"]) > 15)
                                        {
                                            newRow["Rule"] = Convert.ToInt32(Astronomy.Modulo(masamIndex + 1, 12.0));
                                        }
                                        else
                                        {
                                            newRow["Rule"] = masamIndex;
                                        }

                                        newRow["Type"] = 3;
                                        festivalTable.Rows.Add(newRow);
                                    }
                                }

                            NextTransit:
                                ;
                                if (!(nakStart < endDays))
                                {
                                    break;
                                }

                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                calcDate = calcDate.AddDays(20.0);
                                workDate.Day = calcDate.Day;
                                workDate.Month = calcDate.Month;
                                workDate.Year = calcDate.Year;
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }

                        if (Convert.ToInt32(eventRows[eventIndex].ItemArray[6]) == 10)
                        {
                            repeatFlag = 0;
                            eventValue = Convert.ToDouble(eventRows[eventIndex].ItemArray[4]);
                            masam = Convert.ToInt32(Math.Floor(eventValue / 100.0));
                            masam = Convert.ToInt32(Astronomy.Modulo(masam, 12.0)) + 1;
                            tithi = Convert.ToInt32(eventValue % 100.0);
                            ruleParts = new[] { "" };
                            dayOffset = 0;
                            leftChoice = 0;
                            rightChoice = 0;
                            transitDegree = 0.0;
                            lunarMonthCount = 0;
                            var weekdayRule = 0;
                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                placeParts = eventRows[eventIndex]["Place"].ToString().Split(new[] { placeSeparator }, StringSplitOptions.None);
                                SetTemporaryLocation(placeParts[2], placeParts[3], placeParts[4]);
                            }

                            if (eventRows[eventIndex]["SpecialRule"].ToString() != "")
                            {
                                ruleParts = eventRows[eventIndex]["SpecialRule"].ToString().Split(',');
                            }

                            repeatFlag = 1;
                            transitDegree = 8.0;
                            leftChoice = 0;
                            rightChoice = 0;
                            dayOffset = 1;
                            yearDate.Day = startDate.Day;
                            yearDate.Month = startDate.Month;
                            yearDate.Year = startDate.Year;
                            while (yearDate.Year <= toDate.Year)
                            {
                                dayNumber = astro.Days(yearDate, noonTime);
                                tithiStart = CalculateTransit(dayNumber, transitDegree, 3, 1);
                                dayNumber = tithiStart;
                                workDate.NumToDateType(tithiStart);
                                if (ruleParts.Length > 0 && ruleParts[0] != "")
                                {
                                    scanDaySunRise = astro.SunRise(astro.Days(workDate, noonTime));
                                    sunRise = scanDaySunRise;
                                    nextSunRise = astro.SunRise(scanDaySunRise + 1.5d);
                                    todaySunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                    sunSet = todaySunSet;
                                    nextSunSet = astro.SunSet(todaySunSet + 1d);
                                    dayMuhurta = (astro.TimeNum(sunSet) - astro.TimeNum(sunRise)) / 15.0 / 24.0;
                                    nightMuhurta = (astro.TimeNum(sunRise) - astro.TimeNum(sunSet) + 24.0) / 15.0 / 24.0;
                                    nextDayMuhurta = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                    nextNightMuhurta = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                    windowStart = scanDaySunRise;
                                    switch (ruleParts[0])
                                    {
                                        case "SR":
                                            {
                                                windowEnd = astro.SunRise(windowStart + 1.5d);
                                                break;
                                            }

                                        case "SS":
                                            {
                                                windowStart = sunSet;
                                                windowEnd = astro.SunSet(windowStart + 1d);
                                                break;
                                            }

                                        case "N":
                                            {
                                                windowStart = scanDaySunRise + 0.5d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "Mid":
                                            {
                                                windowStart = scanDaySunRise + 1d - noonTime.NumToHours(scanDaySunRise) / 24.0;
                                                windowEnd = windowStart + 1d;
                                                break;
                                            }

                                        case "MR":
                                            {
                                                eventTime = astro.MoonRise(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonRise(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "MS":
                                            {
                                                eventTime = astro.MoonSet(workDate);
                                                windowStart = astro.Days(workDate, eventTime);
                                                tempDate.NumToDateType(windowStart + 1d);
                                                eventTime = astro.MoonSet(tempDate);
                                                windowEnd = astro.Days(tempDate, eventTime);
                                                break;
                                            }

                                        case "D1":
                                            {
                                                windowStart = sunRise + 3d * dayMuhurta;
                                                windowEnd = nextSunRise;
                                                break;
                                            }

                                        case "D2":
                                            {
                                                windowStart = sunRise + 6d * dayMuhurta;
                                                windowEnd = nextSunRise + 3d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D3":
                                            {
                                                windowStart = sunRise + 9d * dayMuhurta;
                                                windowEnd = nextSunRise + 6d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D4":
                                            {
                                                windowStart = sunRise + 12d * dayMuhurta;
                                                windowEnd = nextSunRise + 9d * nextDayMuhurta;
                                                break;
                                            }

                                        case "D5":
                                            {
                                                windowStart = sunRise + 15d * dayMuhurta;
                                                windowEnd = nextSunRise + 12d * nextDayMuhurta;
                                                break;
                                            }

                                        case "N1":
                                            {
                                                windowStart = sunSet + 3d * nightMuhurta;
                                                windowEnd = nextSunSet;
                                                break;
                                            }

                                        case "N2":
                                            {
                                                windowStart = sunSet + 6d * nightMuhurta;
                                                windowEnd = nextSunSet + 3d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N3":
                                            {
                                                windowStart = sunSet + 9d * nightMuhurta;
                                                windowEnd = nextSunSet + 6d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N4":
                                            {
                                                windowStart = sunSet + 12d * nightMuhurta;
                                                windowEnd = nextSunSet + 9d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N5":
                                            {
                                                windowStart = sunSet + 15d * nightMuhurta;
                                                windowEnd = nextSunSet + 12d * nextNightMuhurta;
                                                break;
                                            }

                                        case "N Mu":
                                            {
                                                windowStart = sunRise + 8d * dayMuhurta;
                                                windowEnd = nextSunRise + 7d * nextDayMuhurta;
                                                break;
                                            }

                                        case "Mid Mu":
                                            {
                                                windowStart = sunSet + 8d * nightMuhurta;
                                                windowEnd = nextSunSet + 7d * nextNightMuhurta;
                                                break;
                                            }

                                        default:
                                            {
                                                if (ruleParts[0].Contains('+'))
                                                {
                                                    if (!ruleParts[0].EndsWith("Mu"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        windowStart = scanDaySunRise + Convert.ToDouble(Convert.ToDouble(ruleTokens[1]) * 0.4d) / 24.0;
                                                        windowEnd = windowStart + 1d;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SR+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(ruleTokens[0]) * dayMuhurta;
                                                        windowEnd = nextSunRise + Convert.ToDouble(ruleTokens[0]) * nextDayMuhurta;
                                                    }
                                                    else if (ruleParts[0].StartsWith("SS+"))
                                                    {
                                                        ruleTokens = ruleParts[0].Split('+');
                                                        ruleTokens = ruleTokens[1].Split(' ');
                                                        windowStart = sunSet + Convert.ToDouble(ruleTokens[0]) * nightMuhurta;
                                                        windowEnd = nextSunSet + Convert.ToDouble(ruleTokens[0]) * nextNightMuhurta;
                                                    }
                                                }

                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    windowStart = astro.SunRise(astro.Days(workDate, noonTime));
                                    windowEnd = astro.SunRise(windowStart + 1.5d);
                                }

                                if (ruleParts.Length >= 2 && ruleParts[1] != "")
                                {
                                    weekdayRule = Convert.ToInt32(ruleParts[1]);
                                }

                                if (ruleParts.Length >= 3 && ruleParts[2] != "")
                                {
                                    Convert.ToInt32(ruleParts[2]);
                                }

                                dayNumber = astro.Days(workDate, noonTime);
                                lunarMonthCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
                                monthIndex = Convert.ToInt32(Astronomy.Modulo(lunarMonthCount, 12.0)) + 1;
                                dayNumber = dayNumber + (Astronomy.Modulo(masam - monthIndex, 12.0) - 1.0) * 29.531 + 10.0;
                                tithiStart = CalculateTransit(dayNumber, transitDegree, 3, 1);
                                workDate.NumToDateType(tithiStart);
                                sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                if (tithiStart > sunSet)
                                {
                                    // The Sun transits on the selected day after sunset
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                    sunSet = astro.SunSet(astro.Days(workDate, noonTime));
                                }

                                moonSet = astro.MoonSetInDouble(workDate);
                                sunSet = ToLocalHours(ref sunSet);
                                if (moonSet - sunSet < 0.75d)
                                {
                                    calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                    calcDate = calcDate.AddDays(1.0);
                                    workDate.Day = calcDate.Day;
                                    workDate.Month = calcDate.Month;
                                    workDate.Year = calcDate.Year;
                                }

                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                calcDate = calcDate.AddDays(dayOffset);
                                shift = 0;
                                if (calcDate.DayOfWeek == DayOfWeek.Monday)
                                {
                                    weekday = 1;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Tuesday)
                                {
                                    weekday = 2;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Wednesday)
                                {
                                    weekday = 3;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Thursday)
                                {
                                    weekday = 4;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Friday)
                                {
                                    weekday = 5;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Saturday)
                                {
                                    weekday = 6;
                                }

                                if (calcDate.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    weekday = 7;
                                }

                                shift = Convert.ToInt32(Astronomy.Modulo(weekday - weekdayRule, 7.0));
                                if (shift == 0)
                                {
                                    shift = 7;
                                }

                                calcDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
                                calcDate = calcDate.AddDays(-shift);
                                workDate.Day = calcDate.Day;
                                workDate.Month = calcDate.Month;
                                workDate.Year = calcDate.Year;
                                if (fromDate.CompareTo(calcDate) <= 0 && toDate.CompareTo(calcDate) >= 0)
                                {
                                    newRow = festivalTable.NewRow();
                                    newRow["GroupID"] = eventRows[eventIndex].ItemArray[0];
                                    newRow["Vaar"] = (int)Astronomy.Modulo(astro.SunRise(astro.Days(workDate, noonTime)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                                    newRow["Day"] = workDate.Day;
                                    newRow["Month"] = workDate.Month;
                                    newRow["Year"] = workDate.Year;
                                    if (language == 1)
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventTextH"];
                                    }
                                    else
                                    {
                                        newRow["FestName"] = eventRows[eventIndex]["EventText"];
                                    }

                                    dayNumber = astro.Days(workDate, noonTime);
                                    lunarMonthCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
                                    newRow["Rule"] = Convert.ToInt32(Math.Floor(lunarMonthCount / 12.0));
                                    newRow["Type"] = 100;
                                    festivalTable.Rows.Add(newRow);
                                }

                                yearDate.Year += 1;
                            }

                            if (eventRows[eventIndex]["Place"].ToString() != "")
                            {
                                RestoreLocation();
                            }
                        }
                    }
                }

                // need this sorting for binary searches using UseOptimization
                // sort hashtables...
                count = 0;
                festName = string.Empty;
                var sortedRows = festivalTable.Select("Year>=" + (startDate.Year - 1), "Year ASC,Month ASC,Day ASC");
                var dateText = string.Empty;
                for (var rowNo = 0; rowNo < sortedRows.Length; rowNo++)
                {
                    festName = sortedRows[rowNo]["FestName"].ToString();
                    dateText = $"{Convert.ToInt32(sortedRows[rowNo]["Day"]):D2}/{Convert.ToInt32(sortedRows[rowNo]["Month"]):D2}/{Convert.ToInt32(sortedRows[rowNo]["Year"]):D4}";
                    // make sure that festival with same date is entered only once.
                    var duplicate = false;
                    if (festivalNames.ContainsValue(festName))
                    {
                        for (var existingIndex = 0; existingIndex < festivalNames.Count; existingIndex++)
                        {
                            if (festivalNames[existingIndex].ToString() == festName && festivalDates[existingIndex].ToString() == dateText)
                            {
                                duplicate = true;
                            }
                        }
                    }

                    if (!duplicate)
                    {
                        festivalNames.Add(count, festName);
                        festivalDates.Add(count, dateText);
                        festivalRules.Add(count, sortedRows[rowNo]["Rule"].ToString());
                        festivalTypes.Add(count, sortedRows[rowNo]["Type"].ToString());
                        festivalWeekdays.Add(count, sortedRows[rowNo]["Vaar"].ToString());
                        count++;
                    }
                }
            }
            catch (Exception)
            {
            }

            return count;
        }
    }
}
