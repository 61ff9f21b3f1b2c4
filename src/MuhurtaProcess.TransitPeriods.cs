/*
 * Reads planetary transit records and uses them, along with sunrise and sunset times, to mark
 * periods on the shared MuhurtaArray timeline. At each period boundary it may insert an entry,
 * then sets a flag field on the entries that fall inside the period. GetTransitRows queries
 * TransitMasterRec1_2000 in the LeoMaster database between two day numbers and decodes each
 * record's comma-separated Value into a DataTable; GetTransitRowsFromFortnightStart walks back to an earlier starting record
 * before calling GetTransitRows. MarkParighVishkumbhYoga and MarkMahPaksh look for runs of consecutive rows with chosen yoga or month and
 * fortnight values, and flag the matching timeline span. MarkKaalAndChaughariya computes eighth-of-day and
 * eighth-of-night segments from sunrise and sunset and sets RahuKaal, GulikKaal, YumghantakKaal
 * and Chaughariya. All of them share MuhurtaArray, its last index Cntr and the cursor insertIndex, and
 * every insertion must raise Cntr, or the loops, which run up to Cntr, would miss the last entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Calculation;
namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        #region "Work of MuhurtaProcess"
        #region "ChaugHaria"
        /// <summary>
        /// Returns one row per transit record whose Date lies from d to e + 1.5, in Sno order, with
        /// the Value fields split into typed columns. A record is dropped if an earlier row already
        /// matches it on SRDays, Mah, Tithi, Vaar, SunRasiNx, MoonRasiNx, Eclipse and Sansarp;
        /// Yoga, Karan and SrNo are not compared. Because of these drops, SrNo values in the result
        /// can have gaps. Callers that look up the row at SrNo - 1 must therefore allow for an
        /// empty result.
        /// </summary>
        private DataTable GetTransitRows(double d, double e)
        {
            DataTable tbl = new DataTable();

            tbl.Columns.AddRange(new DataColumn[]{
                new DataColumn("SRDays",typeof(Double)),
               new DataColumn("Mah",typeof(Int32)),
               new DataColumn("Tithi",typeof(Int32)),
                new DataColumn("Vaar",typeof(Int32)),
                new DataColumn("SunRasiNx",typeof(Int32)),
                new DataColumn("MoonRasiNx",typeof(Int32)),
                new DataColumn("Eclipse",typeof(Int32)),
                new DataColumn("Yoga",typeof(Int32)),
                new DataColumn("Karan",typeof(Int32)),
                new DataColumn("SrNo",typeof(Int64)),
               new DataColumn("Sansarp",typeof(Int32))});

            byte Yoga = 0;
            String[] recordValues;
            Boolean aa = false;
            byte Tithi = 0, Pksh = 0, Tithi_even = 0, Karan = 0;
            byte sunrasinx, moonrasinx, ecl, Sansarp;
            int Vaar;
            String dt;
            // The extra 1.5 days on the upper bound keep records that fall after e, up to a day
            // and a half beyond it, in the table.
            dt = "Select * from TransitMasterRec1_2000  where Date>=" + d + "  and Date<=" + (e + 1.5) + " Order By Sno";
            DataTable dyn_tbl = DBModule.GetDataTable(dt, "LeoMaster", true);

            for (int row = 0; row < dyn_tbl.Rows.Count; row++)
            {
                // Vaar is taken from the sunrise computed for the record's Date, passed to
                // Astronomy.Modulo with 7. It is not taken from the Date itself.
                double DSR = Convert.ToDouble(dyn_tbl.Rows[row]["Date"]);
                double temp = astronomy.SunRise(DSR);
                Vaar = Convert.ToInt32(Astronomy.Modulo(temp, 7));
                // Value is read by position: 0 sun index, 1 moon index, 2 karan, 3 yoga, 4 the
                // value stored as Mah, 5 eclipse, 6 Sansarp. Fewer than seven parts throws
                // IndexOutOfRangeException, and a part above 255 makes Convert.ToByte throw
                // OverflowException.
                recordValues = dyn_tbl.Rows[row]["Value"].ToString().Split(',');
                sunrasinx = Convert.ToByte(recordValues[0]);
                moonrasinx = Convert.ToByte(recordValues[1]);
                Karan = Convert.ToByte(recordValues[2]);
                // Integer division pairs karan values into one tithi number. For example, karan 6
                // and 7 both give 6 / 2 + 1 = 4 and 7 / 2 + 1 = 4, and karan 0 gives 1.
                Tithi_even = (byte)(Karan / 2 + 1);
                Yoga = Convert.ToByte(recordValues[3]);
                Tithi = Convert.ToByte(recordValues[4]);
                ecl = Convert.ToByte(recordValues[5]);
                Sansarp = Convert.ToByte(recordValues[6]);
                // The Mah column receives field 4, and the Tithi column receives the karan-derived
                // value. MarkMahPaksh filters on these two columns.
                Pksh = Tithi;
                DataRow dr;
                dr = tbl.NewRow();

                // SrNo is the row's index in the query result, not the database Sno. Adjacent SrNo
                // values therefore mean adjacent records in Sno order.
                dr["SrNo"] = row;
                dr["SRDays"] = DSR;
                dr["Mah"] = Pksh;
                dr["Tithi"] = Tithi_even;
                dr["Vaar"] = Vaar;
                dr["SunRasiNx"] = sunrasinx;
                dr["MoonRasiNx"] = moonrasinx;
                dr["Eclipse"] = ecl;
                dr["Yoga"] = Yoga;
                dr["Karan"] = Karan;
                dr["Sansarp"] = Sansarp;
                // Reset for every record so that a match found for an earlier record does not
                // suppress this one.
                aa = false;

                // Linear scan over every row kept so far, so the cost grows with the square of the
                // number of records.
                for (int s = 0; s < tbl.Rows.Count; s++)

                    if (Convert.ToDouble(tbl.Rows[s]["SRDays"]) == Convert.ToDouble(dr["SRDays"]) && Convert.ToByte(tbl.Rows[s]["Mah"]) == Convert.ToByte(dr["Mah"]) && Convert.ToByte(tbl.Rows[s]["Tithi"]) == Convert.ToByte(dr["Tithi"])
                         && Convert.ToInt32(tbl.Rows[s]["Vaar"]) == Convert.ToInt32(dr["Vaar"]) && Convert.ToInt32(tbl.Rows[s]["SunRasiNx"]) == Convert.ToInt32(dr["SunRasiNx"])
                         && Convert.ToInt32(tbl.Rows[s]["MoonRasiNx"]) == Convert.ToInt32(dr["MoonRasiNx"])
                         && Convert.ToInt32(tbl.Rows[s]["Eclipse"]) == Convert.ToInt32(dr["Eclipse"])
                        && Convert.ToInt32(tbl.Rows[s]["Sansarp"]) == Convert.ToInt32(dr["Sansarp"])
                         )
                    {
                        aa = true;
                        break;
                    }
                if (aa == false)
                    tbl.Rows.Add(dr);

            }
            return tbl;
        }
        /// <summary>
        /// Starts at the first record on or after d and steps back one Sno at a time until field 2
        /// / 2 + 1 is a multiple of 15. For example, field 2 values 28 or 29 give 15, and 58 or 59
        /// give 30. It then returns GetTransitRows's table from that record's Date to e. The loop has no other
        /// exit, so a query that returns no row throws at Rows[0].
        /// </summary>
        private DataTable GetTransitRowsFromFortnightStart(double d, double e, int n)
        {
            String dt;
            DataTable tbl = new DataTable();
            String[] recordValues;
            byte Pksh = 0, Tithi = 0;
            double SR;
            dt = "Select top 1 * from TransitMasterRec1_2000  where Date>=" + d + " Order By Sno";
            DataTable dyn_tbl = new DataTable();
            while (true)
            {
                dyn_tbl = DBModule.GetDataTable(dt, "LeoMaster", true);

                // SR keeps the Date of the row just read, so after the loop it holds the Date of
                // the record that ended the search.
                SR = Convert.ToDouble(dyn_tbl.Rows[0]["Date"]);
                recordValues = dyn_tbl.Rows[0]["Value"].ToString().Split(',');
                Tithi = Convert.ToByte(recordValues[2]);
                Pksh = (byte)(Tithi / 2 + 1);

                if (Pksh % 15 == 0)
                    break;

                // The next query selects the single record whose Sno is one below the current one,
                // moving the search one record earlier on each pass.
                dt = "Select * from TransitMasterRec1_2000  where Sno=" + (Convert.ToDouble(dyn_tbl.Rows[0]["SNo"]) - 1) + " Order By Sno";

            }
            tbl = GetTransitRows(SR, e);
            return tbl;
        }
        /// <summary>
        /// Flags MuhurtaArray entries that fall within runs of chosen yoga values. Yogas 16, 18 and
        /// 26 set Parigh_VishkumbhYoga to 1 and are gated by mmSpecialCheck[13]. Yogas 0, 5, 8, 9,
        /// 12 and 14 set it to 2 and are gated by mmSpecialCheck[14]. The whole method runs only
        /// when mmSpecialCheck[20] is not 4. Each run starts at the Date of the row just before it
        /// and ends at a point computed from the yoga.
        /// </summary>
        private void MarkParighVishkumbhYoga()
        {
            byte Yoga = 0;
            double toExtrapolate;
            int j, counter1 = 0, counter3 = 0;
            // Compulsary Muhurta Feature : Check for Paarighi-Visakumbha Yoga
            if (mmSpecialCheck[20] != 4)
            {
                    if (mmSpecialCheck[13] != 4)
                    {
                        Yoga = MuhurtaArray[0].Yoga;
                        double lDate, rDate;
                        // insertIndex is a shared field, so each section resets it before its own scan.
                        insertIndex = 1;
                        int counter4;
                        // The table spans from the sunrise of the first timeline day to the
                        // sunrise of the last, so every timeline entry has transit rows around it.
                        double temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                        double temp2 = astronomy.SunRise(MuhurtaArray[Cntr].MuDayNum);
                        DataTable tbl = this.GetTransitRows(temp, temp2);
                        Yoga = Convert.ToByte(tbl.Rows[0]["Yoga"]);
                        // When the first row already has yoga 16, 18 or 26, the table is rebuilt
                        // from one day earlier. The run in progress at the start then has a preceding row
                        // to supply its start date; without it, the SrNo - 1 lookup would fail and
                        // the run would be skipped.
                        if (Yoga == 16 || Yoga == 18 || Yoga == 26)
                        {
                            temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum - 1);
                            tbl = this.GetTransitRows(temp, temp2);
                        }
                        // Each yoga is handled on its own, with its rows sorted by date so that
                        // consecutive SrNo values form one run.
                        foreach (byte x in new byte[] { 16, 18, 26 })
                        {
                            Yoga = x;
                            DataRow[] rw = tbl.Select("Yoga=" + Yoga, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            DataRow[] drNew = null;
                            if (rw.Length > 0)
                            {
                                // Finding exact start and end of parigh-vishkumbh yoga
                                for (int i = 0; i < rw.Length; i++)
                                {
                                    // j is the SrNo just before the run. If that row is absent,
                                    // because it is the first row or a dropped duplicate, the
                                    // whole run is skipped.
                                    j = Convert.ToInt32(rw[i]["SrNo"]) - 1;
                                    drNew = tbl.Select("SrNo=" + j);
                                    if (drNew.Length > 0)
                                    {
                                        lDate = Convert.ToDouble(drNew[0]["SRDays"]);
                                        counter1 = counter3 = 0;
                                        // Extends the run while SrNo values stay consecutive. For
                                        // example, with rw SrNo 10, 11, 12, 15 and j = 9, k = 0 to
                                        // 2 match 10, 11 and 12, so counter3 = 2. At k = 3, 15 is
                                        // not 13, so the loop stops and the run ends at SrNo 12.
                                        for (int k = i; k < rw.Length; k++)
                                        {
                                            counter1++;
                                            if (Convert.ToInt32(rw[k]["SrNo"]) != j + counter1)
                                                break;
                                            counter3 = k;
                                        }
                                        j = Convert.ToInt32(rw[counter3]["SrNo"]);
                                        // Moving i to the end of the run makes the outer loop's
                                        // i++ continue with the next run, not the middle of this
                                        // one.
                                        i = counter3;
                                        drNew = tbl.Select("SrNo=" + j);
                                        if (drNew.Length > 0)
                                        {
                                            rDate = Convert.ToDouble(drNew[0]["SRDays"]);
                                            toExtrapolate = rDate - lDate;
                                            double chk = 0;
                                            // For yoga 18 the end point is the midpoint of the
                                            // run. For example, lDate 100.2 and rDate 101.0 give
                                            // chk 100.6. The other yogas use rDate.
                                            if (Yoga == 18)
                                                chk = lDate + toExtrapolate / 2;
                                            else
                                                chk = rDate;

                                            // The loops below assume MuhurtaArray is in ascending
                                            // MuDayNum order. The insertions keep that order by
                                            // placing each new day number just before the first
                                            // entry that is not below it.
                                            for (int i1 = 0; i1 <= Cntr; i1++)
                                            {

                                                counter4 = 0;
                                                if (MuhurtaArray[i1].MuDayNum >= lDate)
                                                {
                                                    insertIndex = i1;
                                                    // Advances insertIndex to the first entry at or past chk. If
                                                    // it reaches Cntr first, i1 is set to Cntr so that
                                                    // the outer loop ends after this pass.
                                                    while (chk > MuhurtaArray[insertIndex].MuDayNum)
                                                    {
                                                        if (insertIndex == Cntr)
                                                        {
                                                            i1 = Cntr;
                                                            break;
                                                        }
                                                        insertIndex++;
                                                        counter4 = insertIndex - i1;
                                                    }
                                                    // If chk falls strictly before entry insertIndex, a copy of
                                                    // that entry is inserted at insertIndex and given day number
                                                    // chk, so the flagged span ends exactly at chk. The
                                                    // copy carries the following entry's other fields.
                                                    if (chk < MuhurtaArray[insertIndex].MuDayNum && insertIndex > i1)
                                                    {
                                                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                                        MuhurtaArray[insertIndex].MuDayNum = chk;
                                                        Cntr++;
                                                    }
                                                    // Flags entries from insertIndex down to i1 + 1. Entry i1
                                                    // itself, the first at or after lDate, is left
                                                    // unflagged.
                                                    while (insertIndex > i1)
                                                    {
                                                        MuhurtaArray[insertIndex].Parigh_VishkumbhYoga = 1;
                                                        insertIndex--;
                                                    }

                                                    // Skips past the entries just flagged. Later entries
                                                    // pass the lDate test again, but chk is not beyond
                                                    // them, so they are left unchanged.
                                                    i1 = i1 + counter4;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (mmSpecialCheck[14] != 4)
                    {
                        // Same procedure as above for the second yoga group, which stores the flag
                        // value 2.
                        Yoga = MuhurtaArray[0].Yoga;
                        double lDate, rDate;
                        insertIndex = 1;
                        int counter4;
                        double temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                        double temp2 = astronomy.SunRise(MuhurtaArray[Cntr].MuDayNum);
                        DataTable tbl = this.GetTransitRows(temp, temp2);
                        Yoga = Convert.ToByte(tbl.Rows[0]["Yoga"]);
                        // If the first row's yoga belongs to this group, the table is rebuilt from
                        // a day earlier, for the same reason as for the first group above.
                        switch (Yoga)
                        {
                            case 5:
                            case 8:
                            case 9:
                            case 12:
                            case 14:
                            case 0:
                                temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum - 1);
                                tbl = this.GetTransitRows(temp, temp2);
                                break;
                            default:
                                break;
                        }
                        foreach (byte x in new byte[] { 0, 5, 8, 9, 12, 14 })
                        {
                            Yoga = x;
                            DataRow[] rw = tbl.Select("Yoga=" + Yoga, "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            DataRow[] drNew = null;
                            if (rw.Length > 0)
                            {
                                // Finding exact start and end of Vyatipat/Vaidhrit yoga
                                for (int i = 0; i < rw.Length; i++)
                                {
                                    j = Convert.ToInt32(rw[i]["SrNo"]) - 1;
                                    drNew = tbl.Select("SrNo=" + j);
                                    if (drNew.Length > 0)
                                    {
                                        lDate = Convert.ToDouble(drNew[0]["SRDays"]);
                                        counter1 = counter3 = 0;
                                        for (int k = i; k < rw.Length; k++)
                                        {
                                            counter1++;
                                            if (Convert.ToInt32(rw[k]["SrNo"]) != j + counter1)
                                                break;
                                            counter3 = k;
                                        }
                                        j = Convert.ToInt32(rw[counter3]["SrNo"]);
                                        i = counter3;
                                        drNew = tbl.Select("SrNo=" + j);
                                        if (drNew.Length > 0)
                                        {
                                            rDate = Convert.ToDouble(drNew[0]["SRDays"]);
                                            double chk = 0;
                                            // Here the end point is lDate plus a fixed offset
                                            // chosen by yoga, in the same day units as SRDays. For
                                            // example, yoga 12 with lDate 200.0 gives chk 200.15,
                                            // however long the run is.
                                            if (Yoga == 0 || Yoga == 14)
                                            {
                                                chk = (lDate + 0.05000000000000001);
                                            }
                                            if (Yoga == 5 || Yoga == 9)
                                            {
                                                chk = (lDate + 0.10000000000000002);
                                            }
                                            if (Yoga == 8)
                                            {
                                                chk = (lDate + 0.08333333333333333);
                                            }
                                            if (Yoga == 12)
                                            {
                                                chk = (lDate + 0.15);
                                            }
                                            for (int i1 = 0; i1 <= Cntr; i1++)
                                            {

                                                counter4 = 0;
                                                if (MuhurtaArray[i1].MuDayNum >= lDate)
                                                {
                                                    insertIndex = i1;
                                                    while (chk > MuhurtaArray[insertIndex].MuDayNum)
                                                    {
                                                        if (insertIndex == Cntr)
                                                        {
                                                            i1 = Cntr;
                                                            break;
                                                        }
                                                        insertIndex++;

                                                        counter4 = insertIndex - i1;
                                                    }
                                                    if (chk < MuhurtaArray[insertIndex].MuDayNum && insertIndex > i1)
                                                    {
                                                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                                        MuhurtaArray[insertIndex].MuDayNum = chk;
                                                        Cntr++;
                                                    }
                                                    while (insertIndex > i1)
                                                    {
                                                        MuhurtaArray[insertIndex].Parigh_VishkumbhYoga = 2;
                                                        insertIndex--;
                                                    }

                                                    i1 = i1 + counter4;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// For each month and fortnight slot of mmMahPaksh, except the last three elements, whose
        /// value is not 4, finds runs of table rows for that slot and sets MahPakshFlag to 1 on the
        /// matching timeline span. Slot MuhCounter gives Mah = MuhCounter / 2; even slots cover
        /// Tithi 1–15 and odd slots cover 16–30. mmMahPaksh[26] equal to 4 turns the whole method
        /// off.
        /// </summary>
        private void MarkMahPaksh()
        {
            // Compulsary Muhurta Feature : Check for MahaPaksha
            if (mmMahPaksh[26] != 4)
            {
                    double temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                    double temp2 = astronomy.SunRise(MuhurtaArray[Cntr].MuDayNum);
                    DataTable tbl = this.GetTransitRows(temp, temp2);
                    int j;
                    // The elements at indexes 24, 25 and 26 are read as settings elsewhere in this
                    // method.
                    for (int MuhCounter = 0; MuhCounter < mmMahPaksh.Length - 3; MuhCounter++)
                    {
                        byte Mah = 0, Tstart = 0, Tend = 0, Pksh = 0;
                        if (mmMahPaksh[MuhCounter] != 4)
                        {
                            // For example, MuhCounter 5 gives Mah 2, Pksh 14, and Tithi 16 to 30,
                            // so rows match when their Mah column is 2 or 14.
                            Mah = (byte)Math.Floor((double)(MuhCounter) / 2);
                            Pksh = (byte)(Mah + 12);
                            if (MuhCounter % 2 == 0)
                            {
                                Tstart = 1;
                                Tend = 15;
                            }
                            else
                            {
                                Tstart = 16;
                                Tend = 30;
                            }
                            // When mmMahPaksh[25] is 0, the second fortnight matches Mah + 13
                            // instead of Mah + 12. For example, slot 5 then uses Pksh 15.
                            if (mmMahPaksh[25] == 0 && Tstart > 15)
                            {
                                Pksh = (byte)(Mah + 1 + 12);
                            }
                            double lm, rm;
                            insertIndex = 1;
                            int counter4, counter5, counter6;
                            byte sunrasino1 = 0, sunrasino2 = 0;
                            // dt1 refers to the same table as tbl, not a copy.
                            DataTable dt1 = tbl;
                            DataRow[] drs = dt1.Select("(Mah=" + Mah + " or Mah=" + Pksh + ") and (Tithi>=" + Tstart + " and Tithi<=" + Tend + ")", "SRDays ASC,Mah ASC,Tithi ASC,Vaar ASC");
                            DataRow[] drNew = null;
                            if (drs.Length > 0)
                            {
                                for (int i = 0; i < drs.Length; i++)
                                {
                                    // As in MarkParighVishkumbhYoga, the row before the run supplies the start date
                                    // lm. A run whose preceding row is absent is skipped.
                                    j = Convert.ToInt32(drs[i]["SrNo"]) - 1;
                                    drNew = tbl.Select("SrNo=" + j);
                                    if (drNew.Length > 0)
                                    {
                                        lm = Convert.ToDouble(drNew[0]["SRDays"]);
                                        // The sun index is reduced by integer division. For
                                        // example, 10 / 3 + 1 = 4, and 2 / 3 + 1 = 1. sunrasino1
                                        // comes from the row before the run, and sunrasino2 from
                                        // the run's last row.
                                        sunrasino1 = (byte)(Convert.ToByte(drNew[0]["SunRasiNx"]) / 3 + 1);
                                        counter4 = counter6 = 0;
                                        for (int k = i; k < drs.Length; k++)
                                        {
                                            counter6++;
                                            if (Convert.ToInt32(drs[k]["SrNo"]) != j + counter6)
                                                break;
                                            counter4 = k;
                                        }
                                        j = Convert.ToInt32(drs[counter4]["SrNo"]);
                                        i = counter4;
                                        drNew = tbl.Select("SrNo=" + j);
                                        if (drNew.Length > 0)
                                        {
                                            rm = Convert.ToDouble(drNew[0]["SRDays"]);
                                            sunrasino2 = (byte)(Convert.ToByte(drNew[0]["SunRasiNx"]) / 3 + 1);

                                            // The span is flagged when mmMahPaksh[24] is 4.
                                            // Otherwise it is flagged unless one of these Mah and
                                            // sun pairs holds at either end: 0 with 1, 2 with 2, 3
                                            // with 4, 5 with 5, 6 with 7, or 9 with 10.
                                            if (mmMahPaksh[24] == 4 || !((Mah == 0 && (sunrasino1 == 1 || sunrasino2 == 1))
                                                || (Mah == 2 && (sunrasino1 == 2 || sunrasino2 == 2))
                                            || (Mah == 3 && (sunrasino1 == 4 || sunrasino2 == 4)) || (Mah == 5 && (sunrasino1 == 5 || sunrasino2 == 5)) || (Mah == 6 && (sunrasino1 == 7 || sunrasino2 == 7)) ||
                                            (Mah == 9 && (sunrasino1 == 10 || sunrasino2 == 10))))
                                            {
                                                // The span ends at rm, the Date of the run's last
                                                // row, and the same insert-and-flag walk as in MarkParighVishkumbhYoga
                                                // follows.
                                                double chk = rm;

                                                for (int i1 = 0; i1 <= Cntr; i1++)
                                                {
                                                    counter5 = 0;
                                                    if (MuhurtaArray[i1].MuDayNum >= lm)
                                                    {
                                                        insertIndex = i1;
                                                        while (chk > MuhurtaArray[insertIndex].MuDayNum)
                                                        {
                                                            if (insertIndex == Cntr)
                                                            {
                                                                i1 = Cntr;
                                                                break;
                                                            }
                                                            insertIndex++;
                                                            counter5 = insertIndex - i1;
                                                        }
                                                        if (chk < MuhurtaArray[insertIndex].MuDayNum && insertIndex > i1)
                                                        {
                                                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                                            MuhurtaArray[insertIndex].MuDayNum = chk;
                                                            Cntr++;
                                                        }
                                                        while (insertIndex > i1)
                                                        {
                                                            MuhurtaArray[insertIndex].MahPakshFlag = 1;
                                                            insertIndex--;
                                                        }

                                                        i1 = i1 + counter5;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// Has four independent parts, each gated by its own mmChaugharia element: [7] RahuKaal,
        /// [8] GulikKaal, [9] YumghantakKaal, and any of [0]–[6] Chaughariya. mmChaugharia[10]
        /// equal to 4 turns all four off. The first three take the sunrise-to-sunset span n, find
        /// one eighth-part given by a weekday-dependent slot, insert boundary entries and flag the
        /// entries inside. The last labels every daytime and nighttime eighth.
        /// </summary>
        private void MarkKaalAndChaughariya()
        {
            double kal, kalEnd;
            double n, i1;
            double chaughariaStartDayNum;
            byte VaarDayNum;
            double temp, temp3;

            if (mmChaugharia[10] != 4)
            {
                if (mmChaugharia[7] != 4)
                {
                    // The slot for each VaarDayNum is read from this table. For example,
                    // VaarDayNum 0 gives slot 2; with n = 12 the period starts at kal + 2 * 1.5 /
                    // 24 = kal + 0.125 and ends at kal + 0.1875. The eighth element covers index
                    // 7.
                    byte[] vaar = new byte[8] { 2, 7, 1, 6, 4, 5, 3, 2 };
                    kal = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                    // kalEnd is the sunrise computed from 1.5 days after kal, shifted by Zone /
                    // 360. Entries before it are skipped, so each day's period is handled once, at
                    // the first timeline index at or past kalEnd.
                    kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                    i1 = astronomy.SunSet(kal);
                    // The day length is taken as the difference of TimeNum values, and n / 8 / 24
                    // is the eighth-part that is added to day numbers.
                    n = astronomy.TimeNum(i1) - astronomy.TimeNum(kal);
                    VaarDayNum = (byte)(Astronomy.Modulo(kal + Zone / 360, 7));
                    chaughariaStartDayNum = (n / 8) * vaar[VaarDayNum] / 24 + kal;
                    double ed = chaughariaStartDayNum + (n / 8) / 24;
                    insertIndex = 0;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (kalEnd > MuhurtaArray[i].MuDayNum)
                            continue;

                        // insertIndex moves to the first entry not before the period start, but never past
                        // i.
                        while (chaughariaStartDayNum > MuhurtaArray[insertIndex].MuDayNum && insertIndex < i)
                        {
                            insertIndex++;
                        }
                        // Inserting at insertIndex moves the entry at i one place along, so i and insertIndex are
                        // both incremented to keep pointing at the same entries.
                        if (chaughariaStartDayNum < MuhurtaArray[insertIndex].MuDayNum)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = chaughariaStartDayNum;
                            Cntr++;
                            i++;
                            insertIndex++;
                        }

                        // Flags every entry from insertIndex whose day number is at most ed, the end of
                        // the period.
                        while (MuhurtaArray[insertIndex].MuDayNum <= ed)
                        {
                            MuhurtaArray[insertIndex].RahuKaal = 1;
                            insertIndex++;
                        }

                        // An extra entry at exactly ed is added only when ed lies strictly between
                        // entries insertIndex - 1 and insertIndex and within 0.000001 of both. When insertIndex is 0, only
                        // the upper side is checked; otherwise no entry is added at ed.
                        if (insertIndex > 0)
                        {

                            if (ed < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - ed < 0.000001 && ed > MuhurtaArray[insertIndex - 1].MuDayNum && ed - MuhurtaArray[insertIndex - 1].MuDayNum < 0.000001)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = ed;
                                MuhurtaArray[insertIndex].RahuKaal = 1;
                                Cntr++;
                                i++;

                            }
                        }
                        else if (ed < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - ed < 0.000001)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = ed;
                            MuhurtaArray[insertIndex].RahuKaal = 1;
                            Cntr++;
                            i++;
                        }

                        // The next day's values are computed from the sunrise found just after
                        // entry i. The 0.001 offset moves the lookup point past that entry's own
                        // day number.
                        insertIndex = i;
                        kal = astronomy.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                        i1 = astronomy.SunSet(kal);
                        n = astronomy.TimeNum(i1) - astronomy.TimeNum(kal);
                        VaarDayNum = (byte)(Astronomy.Modulo(kal + Zone / 360, 7));
                        chaughariaStartDayNum = (n / 8) * vaar[VaarDayNum] / 24 + kal;
                        ed = chaughariaStartDayNum + (n / 8) / 24;
                    }
                }
                if (mmChaugharia[8] != 4)
                {
                    kal = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                    kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                    i1 = astronomy.SunSet(kal);
                    n = astronomy.TimeNum(i1) - astronomy.TimeNum(kal);
                    // Gulik uses slot (7 - VaarDayNum - 1 + 7) % 7. For example, VaarDayNum 3 gives slot 3,
                    // and the period starts at kal + 3 * (n / 8) / 24.
                    VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(kal + Zone / 360) - 2, 7) + 1);
                    chaughariaStartDayNum = (n / 8) * ((7 - VaarDayNum - 1 + 7) % 7) / 24 + kal;

                    double ed = chaughariaStartDayNum + (n / 8) / 24;
                    insertIndex = 0;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (kalEnd > MuhurtaArray[i].MuDayNum)
                            continue;

                        while (chaughariaStartDayNum > MuhurtaArray[insertIndex].MuDayNum && insertIndex < i)
                        {
                            insertIndex++;
                        }
                        if (chaughariaStartDayNum < MuhurtaArray[insertIndex].MuDayNum)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = chaughariaStartDayNum;
                            Cntr++;
                            i++;
                            insertIndex++;
                        }

                        while (MuhurtaArray[insertIndex].MuDayNum <= ed)
                        {
                            MuhurtaArray[insertIndex].GulikKaal = 1;
                            insertIndex++;
                        }

                        if (insertIndex > 0)
                        {

                            if (ed < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - ed < 0.000001 && ed > MuhurtaArray[insertIndex - 1].MuDayNum && ed - MuhurtaArray[insertIndex - 1].MuDayNum < 0.000001)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = ed;
                                MuhurtaArray[insertIndex].GulikKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        else if (ed < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - ed < 0.000001)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = ed;
                            MuhurtaArray[insertIndex].GulikKaal = 1;
                            Cntr++;
                            i++;
                        }

                        insertIndex = i;
                        kal = astronomy.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                        i1 = astronomy.SunSet(kal);
                        n = astronomy.TimeNum(i1) - astronomy.TimeNum(kal);
                        VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(kal + Zone / 360) - 2, 7) + 1);
                        chaughariaStartDayNum = (n / 8) * ((7 - VaarDayNum - 1 + 7) % 7) / 24 + kal;
                        ed = chaughariaStartDayNum + (n / 8) / 24;
                    }
                }
                if (mmChaugharia[9] != 4)
                {
                    double dt1 = 0.0;
                    temp = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                    double temp2x = astronomy.SunRise(temp + Zone / 360 + 1.5);

                    temp3 = astronomy.SunSet(temp);
                    temp3 = astronomy.TimeNum(temp3) - astronomy.TimeNum(temp);
                    VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(temp + Zone / 360) - 2, 7) + 1);
                    double startTime1;

                    // Here the slot is (12 - VaarDayNum - 1) % 7. For example, VaarDayNum 3 gives
                    // 8 % 7 = 1. The end point dt1 + temp3 / 8 / 24 is recomputed wherever it is
                    // needed.
                    startTime1 = temp3 / 8 * ((12 - VaarDayNum - 1) % 7) / 24;
                    chaughariaStartDayNum = startTime1 + temp;
                    dt1 = chaughariaStartDayNum;
                    insertIndex = 0;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (temp2x > MuhurtaArray[i].MuDayNum)
                            continue;

                        while (dt1 > MuhurtaArray[insertIndex].MuDayNum && insertIndex < i)
                        {
                            insertIndex++;
                        }
                        if (dt1 < MuhurtaArray[insertIndex].MuDayNum)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = dt1;
                            Cntr++;
                            i++;
                            insertIndex++;
                        }

                        while (MuhurtaArray[insertIndex].MuDayNum <= dt1 + temp3 / 8 / 24)
                        {
                            MuhurtaArray[insertIndex].YumghantakKaal = 1;
                            insertIndex++;
                        }

                        if (insertIndex > 0)
                        {

                            if (dt1 + temp3 / 8 / 24 < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - (dt1 + temp3 / 8 / 24) < 0.000001 && (dt1 + temp3 / 8 / 24) > MuhurtaArray[insertIndex - 1].MuDayNum && (dt1 + temp3 / 8 / 24) - MuhurtaArray[insertIndex - 1].MuDayNum < 0.000001)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = dt1 + temp3 / 8 / 24;
                                MuhurtaArray[insertIndex].YumghantakKaal = 1;
                                Cntr++;
                                i++;

                            }
                        }
                        else
                            if (dt1 + temp3 / 8 / 24 < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - (dt1 + temp3 / 8 / 24) < 0.000001)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = dt1 + temp3 / 8 / 24;
                                MuhurtaArray[insertIndex].YumghantakKaal = 1;
                                Cntr++;
                                i++;
                            }
                        insertIndex = i;
                        temp = astronomy.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        temp2x = astronomy.SunRise(temp + Zone / 360 + 1.5);

                        temp3 = astronomy.SunSet(temp);
                        temp3 = astronomy.TimeNum(temp3) - astronomy.TimeNum(temp);
                        VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(temp + Zone / 360) - 2, 7) + 1);
                        startTime1 = temp3 / 8 * ((12 - VaarDayNum - 1) % 7) / 24;

                        chaughariaStartDayNum = startTime1 + temp;
                        dt1 = chaughariaStartDayNum;

                    }
                }
                // Runs when any of the seven Chaughariya settings is not 4. Each day is split into
                // eight daytime parts from kal to sunset and eight nighttime parts from sunset to
                // kal1 + 1, and every entry up to index i is labelled with its part's value.
                if (mmChaugharia[0] != 4 || mmChaugharia[1] != 4 || mmChaugharia[2] != 4 || mmChaugharia[3] != 4 || mmChaugharia[4] != 4 || mmChaugharia[5] != 4 || mmChaugharia[6] != 4)
                {
                    short ch = 0;
                    byte EndVar = 0;
                    byte chCounter;
                    double inc = 0;
                    kal = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                    i1 = astronomy.SunSet(kal);
                    VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(kal + Zone / 360) - 2, 7) + 1);
                    kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                    double kal1 = kal;
                    insertIndex = 0;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (MuhurtaArray[i].MuDayNum < kalEnd)

                            continue;
                        for (int z = 0; z < 2; z++)
                        {
                            // Daytime parts use step 5. Nighttime parts restart from sunset with
                            // step 4 and a VaarDayNum shifted through Astronomy.Modulo; a result of 0
                            // is replaced by 7.
                            if (z == 0)
                            {
                                // The part length here is the plain difference of the SunSet and
                                // SunRise values divided by 8, not a TimeNum difference divided by
                                // 24.
                                inc = (i1 - kal) / 8;
                                ch = 5;
                            }
                            else
                            {
                                inc = (kal1 + 1 - i1) / 8;
                                kal = i1;
                                ch = 4;
                                VaarDayNum = (byte)Astronomy.Modulo(VaarDayNum - 3, 7);
                                if (VaarDayNum == 0)
                                    VaarDayNum = 7;
                            }
                            for (chCounter = 1; chCounter <= 8; chCounter++)
                            {
                                EndVar = chCounter;
                                // kal moves forward one part on each pass, so
                                // chaughariaStartDayNum is the end of part chCounter. Its label is
                                // VaarDayNum + ch * (chCounter - 1) passed through Astronomy.Modulo
                                // with 7; for example, daytime part 3 uses VaarDayNum + 10.
                                chaughariaStartDayNum = kal + inc;
                                EndVar = (byte)Astronomy.Modulo(VaarDayNum + ch * (EndVar - 1), 7);
                                kal = chaughariaStartDayNum;
                                // Entries up to the part's end, and below index i, get the stored
                                // label EndVar + 1. Entries after i are left for the next day's
                                // pass.
                                while (chaughariaStartDayNum >= MuhurtaArray[insertIndex].MuDayNum && insertIndex < i)
                                {
                                    MuhurtaArray[insertIndex].Chaughariya = (byte)(EndVar + 1);
                                    insertIndex++;
                                }

                                if (insertIndex > 0)
                                {
                                    // As for the other periods, an entry at the part boundary is
                                    // added only when the boundary lies within 0.000001 of the
                                    // neighbouring entries. insertIndex then moves past the new entry.
                                    if (chaughariaStartDayNum < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - chaughariaStartDayNum < 0.000001 && chaughariaStartDayNum > MuhurtaArray[insertIndex - 1].MuDayNum && chaughariaStartDayNum - MuhurtaArray[insertIndex - 1].MuDayNum < 0.000001)
                                    {
                                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                        MuhurtaArray[insertIndex].MuDayNum = chaughariaStartDayNum;
                                        MuhurtaArray[insertIndex].Chaughariya = (byte)(EndVar + 1);

                                        Cntr++;
                                        i++;
                                        insertIndex++;
                                    }

                                }
                                else
                                {
                                    if (chaughariaStartDayNum < MuhurtaArray[insertIndex].MuDayNum && MuhurtaArray[insertIndex].MuDayNum - chaughariaStartDayNum < 0.000001)
                                    {
                                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                        MuhurtaArray[insertIndex].MuDayNum = chaughariaStartDayNum;
                                        MuhurtaArray[insertIndex].Chaughariya = (byte)(EndVar + 1);

                                        Cntr++;
                                        i++;
                                        insertIndex++;
                                    }

                                }
                            }
                        }
                        // Restarts the scan at i and recomputes the sunrise, sunset, weekday and
                        // kalEnd for the day after entry i. kal1 keeps this sunrise for the
                        // nighttime span.
                        insertIndex = i;
                        kal = astronomy.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        i1 = astronomy.SunSet(kal);
                        VaarDayNum = (byte)(Astronomy.Modulo(IntegerPart(kal + Zone / 360) - 2, 7) + 1);
                        kalEnd = astronomy.SunRise(kal + Zone / 360 + 1.5);
                        kal1 = kal;
                    }
                }
            }
        }
        #endregion
        #endregion

    }
}
