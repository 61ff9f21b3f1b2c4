/*
 * Turns the scored entries in MuhurtaArray and Alf into display tables and flags special days on
 * those entries. FillDateTable groups consecutive MuhurtaArray entries that share a Vaar into one
 * row per day, with a start time, an end time and a percentage grade. CallFillTime takes one row
 * of dateTable and builds timeTable from the Alf entries of that date, merging neighbouring slots
 * that look the same. SetRecForMuArr maps a dateTable or timeTable row back to an array index, and
 * ShowTimesKundli uses it to return the Rasi values of the selected slot. MarkSpecialDays writes
 * TithiAdhik_Kshay, Sankranti and Ayan_Gola into MuhurtaArray, reading event rows from
 * binaryFileReader.
 */
using System;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Fills table with one row per run of consecutive MuhurtaArray entries that share a Vaar.
        /// The six columns are date text, vaar, start time, end time, grade and the allRejected
        /// flag. When sortByGrade is 1, fully rejected runs are left out and the rows are
        /// reordered; otherwise every run is written in array order. Because table is passed by
        /// ref, the caller receives the reordered copy.
        /// </summary>
        private void FillDateTable(int keyPart, byte sortByGrade, ref System.Data.DataTable table, string licenseKey, string licenseName, int keyOffset)
        {
            DtType date = default(DtType);
            TmType time = default(TmType);
            // Clearing first means the early return below leaves the caller with an empty table.
            table.Clear();
            System.Data.DataRow row = default(System.Data.DataRow);
            // Clone copies only the column schema, so sortedTable starts with no rows.
            System.Data.DataTable sortedTable = table.Clone();
            System.Collections.Generic.List<int> grades = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> order = new System.Collections.Generic.List<int>();
            byte vaar = 0;
            int points = 0;
            int maxMarks = 0;
            // The first run is seeded from entry 1, and its default start comes from entry 0's
            // MuDayNum. This is why the scan loop starts at index 1.
            date.NumToDateType(MuhurtaArray[1].MuDayNum);
            string dateText = date.DateToStr();
            vaar = MuhurtaArray[1].Vaar;
            points = MuhurtaArray[1].Points;
            maxMarks = TotMaxMarks[1];
            // allRejected stays 1 until some entry of the current run has FlagReject below 1.
            byte allRejected = 1;
            byte started = 0;
            double startDayNum = MuhurtaArray[0].MuDayNum;
            double endDayNum = default(double);
            int keyCheck = default(int);
            int keyAdd = keyOffset;
            if (licenseKey != "F3uEaX6Hv1X3f2lbfJ6C63VbYWq5nZlk9enzW0Oxd")
            {
                keyCheck = 6756795;
            }
            keyAdd = keyOffset;
            if (EncodeString(licenseName) != "kcloo[k&hl")
            {
                keyCheck = 6756795;
            }
            int keyTotal = default(int);
            string[] machineIds = asa();
            bool machineValid = false;
            // The two earlier keyCheck assignments are overwritten here, so keyCheck takes
            // keyPart's value unless the checks below replace it.
            keyCheck = keyPart;
            foreach (string machineId in machineIds)
            {
                if (machineId == "0.5*,0*&015*,,)" || machineId == "0.5*,0*&015*,+." || machineId == "1//*-,-&76+10")
                {
                    machineValid = true;
                    break;
                }
            }
            // machineValid stays true only when one of the listed ids was found and arz() also
            // returns one of the listed strings.
            if (machineValid)
            {
                if (arz() == "rcord]^&esqqm_ighlqei^bY-ali" || arz() == "rcord]^&kcloo[k&hl" || arz() == "rcord]^k-jbknnZj-gk")
                {
                    machineValid = true;
                }
                else
                {
                    machineValid = false;
                }
            }
            if (!machineValid)
            {
                keyCheck = 3454195;
            }
            // keyTotal is keyPart plus keyOffset only when the machine check passed and asc()
            // returns one of the listed values; if asc() throws, registration stays empty and the
            // replacement value is used.
            keyTotal = keyCheck + keyAdd;
            {
                string registration = "";
                try { registration = asc(); } catch (System.Exception) { }
                if (registration == "/..2.?$/833?" || registration == "2?A?2;0=6/00")
                {
                    keyTotal = keyCheck + keyAdd;
                }
                else 
                {
                    keyTotal = 45629756;
                }
            }
            // Unless the computed total equals the expected constant, nothing is added and table
            // stays empty.
            if (keyTotal != 39900729)
            {
                return;
            }
            ushort i = default(ushort);
            // The loop does two jobs. Entries with the current vaar extend the open run. The first
            // entry with a different vaar closes the run, resets the state, and then steps i back
            // so that same entry is read again as the first member of the new run.
            for (i = 1; i < MuhurtaArray.Count; i++)
            {
                if (vaar == MuhurtaArray[i].Vaar)
                {
                    if (MuhurtaArray[i].FlagReject < 1)
                    {
                        allRejected = 0;
                        if (started == 0)
                        {
                            // The span opens at the MuDayNum of the entry before the first passing
                            // one, so it covers that entry's whole interval.
                            startDayNum = MuhurtaArray[i - 1].MuDayNum;
                            started = 1;
                        }
                        endDayNum = MuhurtaArray[i].MuDayNum;
                        if (points < MuhurtaArray[i].Points)
                        {
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                    }
                    else if (allRejected != 0)
                    {
                        endDayNum = MuhurtaArray[i].MuDayNum;
                        continue;
                    }
                    continue;
                }
                // A run becomes a row when at least one of its entries passed, or when sortByGrade
                // is 0, in which case rejected runs are shown too.
                if (allRejected == 0 || sortByGrade == 0)
                {
                    row = table.NewRow();
                    row[0] = dateText;
                    row[1] = vaar;
                    time.NumToTimeType(startDayNum);
                    // A time more than half a day after the relevant sunrise, with an hour below
                    // 12, falls after midnight. It is written as hour plus 24 (for example 02:30
                    // becomes 26:30) so that it reads as part of the same day.
                    if (startDayNum - astronomy.SunRise(startDayNum + 0.0001) > 0.5 && time.Hour < 12)
                    {
                        time.Hour += 24;
                    }
                    row[2] = time.TimeToStr();
                    time.NumToTimeType(endDayNum);
                    if (endDayNum - astronomy.SunRise(endDayNum - 0.0001) > 0.5 && time.Hour < 12)
                    {
                        time.Hour += 24;
                    }
                    row[3] = time.TimeToStr();
                    if (maxMarks != 0)
                    {
                        // The grade uses integer division on the best points of the run, for
                        // example points 45 and maxMarks 60 give 45*100/60 = 75. The same value
                        // goes into grades so rows and grades stay index-aligned.
                        row[4] = (points * 100 / maxMarks).ToString();
                        grades.Add(points * 100 / maxMarks);
                    }
                    else
                    {
                        // A zero maxMarks would make the division throw, so the grade is written
                        // as 0.
                        row[4] = "0 ";
                        grades.Add(0);
                    }
                    row[5] = allRejected;
                    table.Rows.Add(row);
                }
                // Reset for the run that starts at entry i. Its start is entry i-1's MuDayNum and
                // its points and maxMarks come from entry i. The i-- makes the loop's i++ return
                // to this same entry, which is then processed as a matching vaar.
                started = 0;
                date.NumToDateType(MuhurtaArray[i].MuDayNum);
                startDayNum = MuhurtaArray[i - 1].MuDayNum;
                endDayNum = MuhurtaArray[i].MuDayNum;
                dateText = date.DateToStr();
                vaar = MuhurtaArray[i].Vaar;
                points = MuhurtaArray[i].Points;
                maxMarks = TotMaxMarks[i];
                allRejected = 1;
                i--;
            }
            // The last run never meets a vaar change inside the loop, so it is flushed here with
            // the same rules.
            if (allRejected == 0 || sortByGrade == 0)
            {
                row = table.NewRow();
                row[0] = dateText;
                row[1] = vaar;
                time.NumToTimeType(startDayNum);
                if (startDayNum - astronomy.SunRise(startDayNum + 0.0001) > 0.5 && time.Hour < 12)
                {
                    time.Hour += 24;
                }
                row[2] = time.TimeToStr();
                time.NumToTimeType(endDayNum);
                if (endDayNum - astronomy.SunRise(endDayNum - 0.0001) > 0.5 && time.Hour < 12)
                {
                    time.Hour += 24;
                }
                row[3] = time.TimeToStr();
                if (maxMarks != 0)
                {
                    row[4] = (points * 100 / maxMarks).ToString();
                    grades.Add(points * 100 / maxMarks);
                }
                else
                {
                    row[4] = "0 ";
                    grades.Add(0);
                }
                row[5] = allRejected;
                table.Rows.Add(row);
            }
            int k = 0, temp = 0;
            bool swapped = false;
            int j = 0;
            System.Data.DataRow sortedRow = default(System.Data.DataRow);
            ushort rowIndex = default(ushort);
            System.DateTime firstDate = default(System.DateTime);
            System.DateTime secondDate = default(System.DateTime);
            string[] parts = null;
            int r = default(int);
            object[] items = default(object[]);
            // First the rows are ordered by grade, highest first, and then by date, oldest first.
            // The date pass swaps only when a row is strictly earlier, so rows with the same date
            // keep their grade order.
            if (sortByGrade == 1)
            {
                grades.TrimExcess();
                for (k = 0; k < grades.Count; k++)
                {
                    order.Add(k);
                }
                order.TrimExcess();
                swapped = true;
                // This bubble sort moves each grade together with its entry in order, so order[n]
                // ends up as the index in table of the n-th highest grade.
                while (swapped)
                {
                    swapped = false;
                    for (j = 0; j < grades.Count - 1; j++)
                    {
                        if (grades[j] < grades[j + 1])
                        {
                            swapped = true;
                            temp = grades[j];
                            grades[j] = grades[j + 1];
                            grades[j + 1] = temp;
                            temp = order[j];
                            order[j] = order[j + 1];
                            order[j + 1] = temp;
                        }
                    }
                }
                // Rows are copied value by value into sortedTable, following the grade order.
                foreach (int index in order)
                {
                    rowIndex = System.Convert.ToUInt16(index);
                    sortedRow = sortedTable.NewRow();
                    sortedRow[0] = table.Rows[rowIndex][0];
                    sortedRow[1] = table.Rows[rowIndex][1];
                    sortedRow[2] = table.Rows[rowIndex][2];
                    sortedRow[3] = table.Rows[rowIndex][3];
                    sortedRow[4] = table.Rows[rowIndex][4];
                    sortedRow[5] = table.Rows[rowIndex][5];
                    sortedTable.Rows.Add(sortedRow);
                }
                firstDate = new System.DateTime();
                secondDate = new System.DateTime();
                parts = null;
                swapped = true;
                while (swapped)
                {
                    swapped = false;
                    for (r = 0; r < sortedTable.Rows.Count - 1; r++)
                    {
                        string firstText = sortedTable.Rows[r]["Date"].ToString();
                        parts = firstText.Split(new char[] { '/' });
                        // The Date text is split on '/' and read as day, month, year, for example
                        // "5/11/2021" gives day 5 of November 2021. A text with fewer than three
                        // parts, or with non-numeric parts, throws here.
                        firstDate = new System.DateTime(System.Convert.ToInt32(parts[2]), System.Convert.ToInt32(parts[1]), System.Convert.ToInt32(parts[0]));
                        string secondText = sortedTable.Rows[r + 1]["Date"].ToString();
                        parts = secondText.Split(new char[] { '/' });
                        secondDate = new System.DateTime(System.Convert.ToInt32(parts[2]), System.Convert.ToInt32(parts[1]), System.Convert.ToInt32(parts[0]));
                        if (secondDate.CompareTo(firstDate) < 0)
                        {
                            swapped = true;
                            items = sortedTable.Rows[r].ItemArray;
                            // The rows are swapped by copying all six cells both ways, with items
                            // holding the first row's values.
                            sortedTable.Rows[r][0] = sortedTable.Rows[r + 1].ItemArray[0];
                            sortedTable.Rows[r][1] = sortedTable.Rows[r + 1].ItemArray[1];
                            sortedTable.Rows[r][2] = sortedTable.Rows[r + 1].ItemArray[2];
                            sortedTable.Rows[r][3] = sortedTable.Rows[r + 1].ItemArray[3];
                            sortedTable.Rows[r][4] = sortedTable.Rows[r + 1].ItemArray[4];
                            sortedTable.Rows[r][5] = sortedTable.Rows[r + 1].ItemArray[5];
                            sortedTable.Rows[r + 1][0] = items[0];
                            sortedTable.Rows[r + 1][1] = items[1];
                            sortedTable.Rows[r + 1][2] = items[2];
                            sortedTable.Rows[r + 1][3] = items[3];
                            sortedTable.Rows[r + 1][4] = items[4];
                            sortedTable.Rows[r + 1][5] = items[5];
                        }
                    }
                }
            }
            if (sortByGrade == 1)
            {
                // The sorted copy replaces table, and because table is a ref parameter the caller
                // sees the new object.
                table.Clear();
                table = sortedTable.Copy();
            }
        }
        /// <summary>
        /// Builds timeTable for the date in row pDateCntr of dateTable. Each row is a From/To span
        /// with its grade, Lagna and FlagReject. pMyFlagRej has one slot per Alf entry, but only
        /// the first row-count slots are filled, one per added row. pDetailRecordNo holds the Alf
        /// index behind each row. The shared timeTable is returned even after an exception.
        /// </summary>
        public System.Data.DataTable CallFillTime(int pDateCntr, out byte[] pMyFlagRej, out int[] pDetailRecordNo)
        {
            string dateText = default(string);
            int rowCount = default(int);
            int maxGrade = default(int);
            System.Collections.Generic.List<int> detailRecords = default(System.Collections.Generic.List<int>);
            string fromTime = default(string);
            pMyFlagRej = null;
            pDetailRecordNo = null;
            try
            {
                dateText = dateTable.Rows[pDateCntr][0].ToString();
                int year = System.Convert.ToInt32(dateText.Split(new char[] { '/' })[2]);
                int month = System.Convert.ToInt32(dateText.Split(new char[] { '/' })[1]);
                // The dateTable text is read as day/month/year, and noon of that date becomes
                // SetDesiredDate before DesiredDateDetail runs. After that call, Alf is read as
                // the entries for that date.
                System.DateTime date = new System.DateTime(year, month, System.Convert.ToInt32(dateText.Split(new char[] { '/' })[0]));
                SetDesiredDate = date.AddHours(12.0);
                DesiredDateDetail();
                Alf.TrimExcess();
                int column = 0;
                maxGrade = -1000;
                detailRecords = new System.Collections.Generic.List<int>();
                timeTable.Rows.Clear();
                double previousToTime = 0.0;
                pMyFlagRej = new byte[Alf.Count];
                rowCount = 0;
                // MuFromTime and MuToTime are either plain text or "SR"/"SS" followed by an
                // optional whole-number offset. Any other prefix falls back to sunrise for the
                // start and the later sunrise for the end.
                fromTime = MuFromTime;
                double startToTime;
                int grade;
                System.Data.DataRow newRow;
                System.Data.DataRow lastRow;
                byte columnIndex;
                string toTime = MuToTime;
                double dayNum = 0.0;
                string prefix = "";
                ushort index = 0;
                while (index < Alf.Count)
                {
                    dayNum = Alf[index].DayNum;
                    // The window bounds MuFt and MuTt are worked out again for every entry, using
                    // that entry's own DayNum.
                    prefix = fromTime.Substring(0, 2).ToUpper();
                    if (prefix == "SR" || prefix == "SS")
                    {
                        if (prefix == "SR")
                        {
                            MuFt = MyTimeToDecTime(TimeStr(astronomy.SunRise(MyDayNum(dayNum) + 0.5)));
                        }
                        else if (prefix == "SS")
                        {
                            MuFt = MyTimeToDecTime(TimeStr(astronomy.SunSet(MyDayNum(dayNum) + 0.5)));
                        }
                        if (fromTime.Length > 2)
                        {
                            // The rest of the text is parsed as an Int16 and added to the bound,
                            // for example "SR-2" gives sunrise minus 2. A value that is not a
                            // whole number throws and ends the method through the catch.
                            MuFt = MuFt + System.Convert.ToInt16(fromTime.Substring(2).Trim());
                        }
                    }
                    else
                    {
                        MuFt = MyTimeToDecTime(TimeStr(astronomy.SunRise(MyDayNum(dayNum) + 0.5)));
                    }
                    prefix = toTime.Substring(0, 2).ToUpper();
                    if (prefix == "SS" || prefix == "SR")
                    {
                        if (prefix == "SR")
                        {
                            // To "SR" uses the sunrise found from a day further on and adds 24, so
                            // the window end sorts after the times of the first day.
                            MuTt = MyTimeToDecTime(TimeStr(astronomy.SunRise(MyDayNum(dayNum) + 1.6))) + 24;
                        }
                        else if (prefix == "SS")
                        {
                            MuTt = MyTimeToDecTime(TimeStr(astronomy.SunSet(MyDayNum(dayNum) + 0.5)));
                        }
                        if (toTime.Length > 2)
                        {
                            MuTt = MuTt + System.Convert.ToInt16(toTime.Substring(2).Trim());
                        }
                    }
                    else
                    {
                        MuTt = MyTimeToDecTime(TimeStr(astronomy.SunRise(MyDayNum(dayNum) + 1.6))) + 24;
                    }
                    // The slot under test runs from this entry's ToTime to the next entry's
                    // ToTime. After the index is advanced, the next entry is the one that owns the
                    // slot.
                    previousToTime = Alf[index].ToTime;
                    startToTime = Alf[index].ToTime;
                    index = Convert.ToUInt16(index + 1);
                    if (index >= Alf.Count)
                    {
                        break;
                    }
                    // The slot is kept if it overlaps the window in any way: its end lies inside
                    // the window, or the window's start or end lies inside the slot.
                    if ((Alf[index].ToTime > MuFt && Alf[index].ToTime < MuTt) || (MuFt > startToTime && MuFt < Alf[index].ToTime) || (MuTt > startToTime && MuTt < Alf[index].ToTime))
                    {
                        // Slots of zero length are skipped.
                        if (Alf[index].ToTime != previousToTime)
                        {
                            newRow = timeTable.NewRow();
                            columnIndex = 0;
                            newRow[columnIndex++] = MyDegStr(previousToTime);
                            newRow[columnIndex++] = MyDegStr(Alf[index].ToTime);
                            // The grade is the percentage of AlfTotMaxMarks using integer
                            // division, and it is 0 when the maximum is 0.
                            grade = AlfTotMaxMarks[index] != 0 ? Alf[index].Points * 100 / AlfTotMaxMarks[index] : 0;
                            if (grade > maxGrade)
                            {
                                maxGrade = grade;
                            }
                            newRow[columnIndex++] = grade;
                            newRow[columnIndex++] = Alf[index].Lagna;
                            newRow[columnIndex++] = Alf[index].MuArr.FlagReject;
                            if (timeTable.Rows.Count == 0)
                            {
                                timeTable.Rows.Add(newRow);
                                detailRecords.Add(index);
                                pMyFlagRej[rowCount++] = Alf[index].MuArr.FlagReject;
                            }
                            else
                            {
                                // A new slot is merged into the previous row when every column
                                // after Grade matches. While the columns are checked, grade keeps
                                // the larger of the two grades. If any column differs, the loop
                                // breaks early and the slot becomes a new row.
                                lastRow = timeTable.Rows[timeTable.Rows.Count - 1];
                                column = 2;
                                for (; column < lastRow.ItemArray.Length; column++)
                                {
                                    if (column == 2)
                                    {
                                        grade = System.Convert.ToInt32(lastRow[column]);
                                        if (System.Convert.ToInt32(newRow[column]) > System.Convert.ToInt32(lastRow[column]))
                                        {
                                            grade = System.Convert.ToInt32(newRow[column]);
                                        }
                                    }
                                    else if (System.Convert.ToInt32(lastRow[column]) != System.Convert.ToInt32(newRow[column]))
                                    {
                                        break;
                                    }
                                }
                                if (column != lastRow.ItemArray.Length)
                                {
                                    timeTable.Rows.Add(newRow);
                                    detailRecords.Add(index);
                                    pMyFlagRej[rowCount++] = Alf[index].MuArr.FlagReject;
                                }
                                else
                                {
                                    // When merging, the previous row's To time is extended to the
                                    // new slot's end and it keeps the higher grade. No detail
                                    // record is added, so pDetailRecordNo keeps pointing at the
                                    // slot that opened the row.
                                    lastRow.BeginEdit();
                                    lastRow["To Tm"] = newRow["To Tm"];
                                    lastRow["Grade"] = grade;
                                    lastRow.EndEdit();
                                }
                            }
                        }
                    }
                }
                // The record indices are copied out only on success. The catch hands back whatever
                // was gathered up to the failure.
                pDetailRecordNo = new int[detailRecords.Count];
                detailRecords.CopyTo(pDetailRecordNo);
                detailRecords.Clear();
                detailRecords = null;
            }
            catch (Exception)
            {
                pDetailRecordNo = detailRecords != null ? detailRecords.ToArray() : new int[0];
            }
            return timeTable;
        }
        /// <summary>
        /// Returns an array index for a table row. With ScFlag 2 it is a MuhurtaArray index near
        /// the sunrise of dateTable row pDateCntr. With ScFlag 7 it is the Alf index whose ToTime
        /// matches the From time of timeTable row pTimeCntr. Any other flag, no match, or an
        /// exception returns 0.
        /// </summary>
        public int SetRecForMuArr(byte ScFlag, int pDateCntr, int pTimeCntr)
        {
            TmType time = default(TmType);
            time.Hour = 12;
            DtType date = default(DtType);
            int record = 0;
            try
            {
                date.StrToDtType(dateTable.Rows[pDateCntr][0].ToString());
                // The sunrise is taken at noon of the parsed date and nudged by 0.0001 before the
                // search.
                double sunRise = astronomy.SunRise(astronomy.Days(date, time)) + 0.0001;
                double high;
                double low;
                double middle;
                if (ScFlag == 2)
                {
                    // This is a binary search on MuDayNum. It assumes MuhurtaArray is in ascending
                    // day order, and it ends when low and high are next to each other or an exact
                    // match is found.
                    high = MuhurtaArray.Count - 1;
                    low = 0;
                    middle = 0;
                    while (low + 1 < high)
                    {
                        // Math.Round with 0 digits rounds a half to the nearest even number. For
                        // example low 0 and high 5 give 2.5, which becomes middle 2.
                        middle = System.Math.Round((high + low) / 2, 0);
                        if (sunRise == MuhurtaArray[System.Convert.ToInt32(middle)].MuDayNum)
                        {
                            break;
                        }
                        if (sunRise > MuhurtaArray[System.Convert.ToInt32(middle)].MuDayNum)
                        {
                            low = middle;
                        }
                        else
                        {
                            high = middle;
                        }
                    }
                    record = System.Convert.ToInt32(middle);
                    // When the sunrise lies after the probed entry, the next entry is taken, so
                    // the result is the entry at or just after that point. If the array is empty,
                    // the lookup throws and 0 is returned.
                    if (sunRise > MuhurtaArray[record].MuDayNum)
                    {
                        record++;
                    }
                }
                else if (ScFlag == 7)
                {
                    // A row's From time is the ToTime of the Alf entry just before the entry that
                    // owns the row, so the matching index is one less than the row's detail
                    // record.
                    time.StrToTmType(timeTable.Rows[pTimeCntr][0].ToString());
                    TmType entryTime = default(TmType);
                    entryTime.Hour = 12;
                    for (int i = 0; i < Alf.Count; i++)
                    {
                        entryTime.NumToTmType(Alf[i].ToTime);
                        // In this mode a match needs hour, minute and second to be equal, and the
                        // first match wins.
                        if (GlobalFunction.OptCalculationMode)
                        {
                            if (time.Hour == entryTime.Hour && time.Minute == entryTime.Minute && time.Second == entryTime.Second)
                            {
                                record = i;
                                break;
                            }
                            continue;
                        }
                        // Otherwise hour and minute are enough. If the next entry also matches to
                        // the minute, the later one is chosen.
                        if (time.Hour == entryTime.Hour && time.Minute == entryTime.Minute)
                        {
                            record = i;
                            if (i >= Alf.Count - 1)
                            {
                                break;
                            }
                            entryTime.NumToTmType(Alf[i + 1].ToTime);
                            if (time.Hour == entryTime.Hour && time.Minute == entryTime.Minute)
                            {
                                record = i + 1;
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return record;
        }
        /// <summary>
        /// Returns in lRasi the Rasi values of one Alf entry, each plus 1, with slot 0 replaced by
        /// Lagna plus 1. The entry is the one after the match for timeTable row pTimeCntr. lCounter
        /// gives the chosen index, and the same value is stored in the shared alfIndex.
        /// </summary>
        public void ShowTimesKundli(int pDateCntr, int pTimeCntr, out byte[] lRasi, out int lCounter)
        {
            byte[] rasi = new byte[13];
            try
            {
                if (timeTable.Rows.Count > 0)
                {
                    alfIndex = SetRecForMuArr(7, pDateCntr, pTimeCntr);
                }
                else
                {
                    // With no time rows, -1 is used, which becomes 0 after the increment and is
                    // then raised to 1 by the clamp below.
                    alfIndex = -1;
                }

                // Adding 1 moves from the entry whose ToTime equals the row's From time to the
                // entry that owns the slot.
                alfIndex++;
                // The index is kept within 1 and Alf.Count - 1. With a single entry it becomes 0.
                // With an empty Alf it stays at -1, the lookup throws, and zeros are returned.
                if (alfIndex >= Alf.Count)
                {
                    alfIndex = Alf.Count - 1;
                }
                else if (alfIndex <= 0)
                {
                    alfIndex = 1;
                }

                int i;
                for (i = 0; i < Alf[alfIndex].MuArr.Rasi.Length; i++)
                {
                    // rasi has 13 slots. If MuArr.Rasi is longer, the copy throws and the catch
                    // returns what was filled so far.
                    rasi[i] = (byte)(Alf[alfIndex].MuArr.Rasi[i] + 1);
                }
                // Slot 0 takes the Lagna, even if Rasi also filled it.
                rasi[0] = (byte)(Alf[alfIndex].Lagna + 1);
            }
            catch (Exception)
            {
            }
            lRasi = rasi;
            lCounter = alfIndex;
        }
        /// <summary>
        /// Writes day-level markers into MuhurtaArray entries 0 to Cntr. Entries are grouped into
        /// days wherever Vaar changes. Each marker is skipped when its mmSpecialCheck slot is 4,
        /// and all of them are skipped when slot 20 is 4.
        /// </summary>
        private void MarkSpecialDays()
        {
            if (mmSpecialCheck[20] != 4)
            {
                if (mmSpecialCheck[3] != 4)
                {
                    // nextVaar starts one weekday past entry 0's, so a change is triggered at once
                    // when entry 1 shares entry 0's Vaar. That first trigger marks nothing and
                    // only sets the baseline. After that, nextVaar holds the Vaar of the day being
                    // scanned, and insertIndex marks where that day starts.
                    byte previousTithi = MuhurtaArray[0].Tithi;
                    byte nextVaar = MuhurtaArray[0].Vaar;
                    nextVaar = Convert.ToByte((nextVaar + 1) % 7);
                    insertIndex = 1;
                    int k;
                    int i;
                    for (i = insertIndex; i <= Cntr; i++)
                    {
                        if (nextVaar != MuhurtaArray[i].Vaar)
                        {
                            // When a day's last Tithi equals the previous day's last Tithi, every
                            // entry of that day gets TithiAdhik_Kshay 1. A day is checked only
                            // when the next day's first entry is reached.
                            if (MuhurtaArray[i - 1].Tithi == previousTithi)
                            {
                                for (k = insertIndex; k < i; k++)

                                    MuhurtaArray[k].TithiAdhik_Kshay = 1;
                            }
                            previousTithi = MuhurtaArray[i - 1].Tithi;
                            insertIndex = i;
                            nextVaar = MuhurtaArray[i].Vaar;
                        }
                    }
                }
                if (mmSpecialCheck[4] != 4)
                {
                    byte previousTithi = MuhurtaArray[0].Tithi;
                    byte nextVaar = MuhurtaArray[0].Vaar;
                    nextVaar = Convert.ToByte((nextVaar + 1) % 7);
                    insertIndex = 1;
                    int k;
                    int i;
                    for (i = insertIndex; i <= Cntr; i++)
                    {
                        if (nextVaar != MuhurtaArray[i].Vaar)
                        {
                            // When the Tithi moves on by more than one from the previous day's
                            // last entry to this day's last entry, the day is marked 2. For
                            // example 5 followed by 7 gives 2, which is more than 1.
                            if (Astronomy.Modulo(MuhurtaArray[i - 1].Tithi - previousTithi, 30) > 1)
                            {
                                for (k = insertIndex; k < i; k++)
                                    MuhurtaArray[k].TithiAdhik_Kshay = 2;
                            }
                            previousTithi = MuhurtaArray[i - 1].Tithi;
                            insertIndex = i;
                            nextVaar = MuhurtaArray[i].Vaar;
                        }
                    }
                }

                if (mmSpecialCheck[0] != 4)
                {
                    // ReadForward fills binaryFileReader.xm with Value/Date rows. Only rows whose
                    // first comma field is a multiple of 30 are kept, and the sign is that value
                    // divided by 30 plus 1, so 60 gives 3.
                    binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
                    System.Collections.Hashtable signs = new System.Collections.Hashtable();
                    System.Collections.Hashtable dates = new System.Collections.Hashtable();
                    System.Collections.Hashtable records = new System.Collections.Hashtable();
                    int count = 0;
                    for (int row = 0; row < binaryFileReader.xm.Rows.Count; row++)
                    {
                        string value = binaryFileReader.xm.Rows[row]["Value"].ToString();
                        string[] parts = value.Split(new char[] { ',' });
                        if (System.Convert.ToDouble(parts[0]) % 30d == 0d)
                        {
                            signs.Add(count, (System.Convert.ToDouble(parts[0]) / 30d + 1d));
                            dates.Add(count, System.Convert.ToDouble(binaryFileReader.xm.Rows[row]["Date"]));
                            count = count + 1;
                        }
                    }

                    int record = 0;
                    for (int entry = 0; entry < count; entry++)
                    {
                        // Each event goes to the first entry whose MuDayNum is on or after the
                        // event date. The search starts again from the last hit, so events are
                        // expected in date order. An event later than entry Cntr gets no record.
                        for (int i = record; i <= Cntr; i++)
                        {
                            if (MuhurtaArray[i].MuDayNum >= System.Convert.ToDouble(dates[entry]))
                            {
                                records.Add(entry, i);
                                record = i;
                                break;
                            }
                        }
                    }

                    byte vaar = 0;
                    byte sign = 0;
                    for (int entry = 0; entry < records.Count; entry++)
                    {
                        record = System.Convert.ToInt32(records[entry]);
                        vaar = MuhurtaArray[record].Vaar;
                        sign = System.Convert.ToByte(signs[entry]);
                        int k;
                        // The sign is written across the event's whole weekday run, first forward
                        // from the next entry and then backward. The backward loop leaves record
                        // on the last entry of the previous day.
                        for (k = record + 1; k <= Cntr; k++)
                        {
                            if (vaar != MuhurtaArray[k].Vaar)
                            {
                                break;
                            }
                            MuhurtaArray[k].Sankranti = sign;
                        }
                        for (k = record; k >= 0; k--)
                        {
                            if (vaar == MuhurtaArray[k].Vaar)
                            {
                                MuhurtaArray[k].Sankranti = sign;
                            }
                            else
                            {
                                record = k;
                                break;
                            }
                        }
                        // When enabled, the previous weekday's run, found with (vaar + 6) % 7, is
                        // marked with Sankranti 13.
                        if (mmSpecialCheck[1] != 4)
                        {
                            vaar = Convert.ToByte((vaar + 6) % 7);
                            for (k = record; k >= 0; k--)
                            {
                                if (vaar != MuhurtaArray[k].Vaar)
                                {
                                    break;
                                }
                                MuhurtaArray[k].Sankranti = 13;
                            }
                        }
                    }
                }

                if (mmSpecialCheck[2] != 4)
                {
                    binaryFileReader.ReadForward(4, MuFromDate, MuToDate);

                    System.Collections.Hashtable quarters = new System.Collections.Hashtable();
                    System.Collections.Hashtable dates = new System.Collections.Hashtable();
                    System.Collections.Hashtable records = new System.Collections.Hashtable();
                    int count = 0;
                    for (int row = 0; row < binaryFileReader.xm.Rows.Count; row++)
                    {
                        string value = binaryFileReader.xm.Rows[row]["Value"].ToString();
                        // Only whole multiples of 90 are kept, and the quarter is the value
                        // divided by 90 plus 1, so 180 gives 3.
                        if (System.Convert.ToDouble(value) % 90 == 0)
                        {
                            quarters.Add(count, (System.Convert.ToDouble(value) / 90.0d + 1.0d));
                            dates.Add(count, System.Convert.ToDouble(binaryFileReader.xm.Rows[row]["Date"]));
                            count = count + 1;
                        }
                    }

                    int record = 0;
                    int nextDayStart = 0;
                    int previousDayEnd = 0;
                    for (int entry = 0; entry < count; entry++)
                    {
                        for (int i = record; i <= Cntr; i++)
                        {
                            if (MuhurtaArray[i].MuDayNum >= System.Convert.ToDouble(dates[entry]))
                            {
                                records.Add(entry, i);
                                record = i;
                                break;
                            }
                        }
                    }

                    byte vaar = 0;
                    byte quarter = 0;
                    for (int entry = 0; entry < records.Count; entry++)
                    {
                        record = System.Convert.ToInt32(records[entry]);
                        vaar = MuhurtaArray[record].Vaar;
                        quarter = System.Convert.ToByte(quarters[entry]);
                        int k;
                        for (k = record + 1; k <= Cntr; k++)
                        {
                            if (vaar == MuhurtaArray[k].Vaar)
                            {
                                MuhurtaArray[k].Ayan_Gola = quarter;
                            }
                            else
                            {
                                // nextDayStart and previousDayEnd record the first entries past
                                // each end of the event's run. They keep their earlier values when
                                // a loop reaches the array end without a weekday change.
                                nextDayStart = k;
                                break;
                            }
                        }
                        for (k = record; k >= 0; k--)
                        {
                            if (vaar == MuhurtaArray[k].Vaar)
                            {
                                MuhurtaArray[k].Ayan_Gola = quarter;
                            }
                            else
                            {
                                previousDayEnd = k;
                                break;
                            }
                        }
                        // The same quarter is also spread to the next weekday's run and then to
                        // the previous one. Adding 5 after the earlier 1 gives vaar minus 1, so
                        // vaar 0 moves to 1 and then to 6.
                        vaar = Convert.ToByte((vaar + 1) % 7);
                        for (k = nextDayStart; k <= Cntr; k++)
                        {
                            if (vaar != MuhurtaArray[k].Vaar)
                            {
                                break;
                            }
                            MuhurtaArray[k].Ayan_Gola = quarter;
                        }
                        vaar = Convert.ToByte((vaar + 5) % 7);
                        for (k = previousDayEnd; k >= 0; k--)
                        {
                            if (vaar != MuhurtaArray[k].Vaar)
                            {
                                break;
                            }
                            MuhurtaArray[k].Ayan_Gola = quarter;
                        }
                    }
                }
            }
        }
    }
}
