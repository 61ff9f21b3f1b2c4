/*
 * Marks unfavourable spans on a shared timeline, MuhurtaArray, whose entries stay in ascending
 * MuDayNum order, with Cntr holding the index of the last entry. Each entry's flags describe the
 * span that ends at its MuDayNum. To split a span, a method inserts a copy of the entry that ends
 * it, gives the copy the new boundary time and raises Cntr by one, then flags the entries covering
 * the affected stretch. CalcVedhPaaya sets PaadVedh from transit times it computes,
 * CalcKrantiSamya sets KrantiSamya from periods held in the TransitKrantiSamya table, and the five
 * Baan methods set their flags from Sun records read through the shared binaryFileReader. The fields insertIndex
 * and astronomy are reused across methods as a working index and an Astronomy instance.
 */
using System;
using System.Linq;
using System.Data;
using System.Globalization;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Sets PaadVedh on each quarter of the transiting body's passage through nakshatra
        /// PlanetNak during which planet PlanetNum sits in the paired quarter of UnwantedNakshatra;
        /// Indx picks the timeline entry whose day the search starts near.
        /// </summary>
        private void CalcVedhPaaya(byte PlanetNum, byte UnwantedNakshatra, byte PlanetNak, int Indx)
        {
            double d, p, p1, p2, p3, p4, p5;
            DtType dt = new DtType();
            TmType tm = new TmType();
            string md = "";

            // d is the day number of entry Indx; the first transit search begins two units before
            // it so that a passage that has already started is still found.
            d = MuhurtaArray[Indx].MuDayNum;

            // A nakshatra spans 40/3 degrees and a quarter 10/3, so rd is the start of nakshatra
            // PlanetNak; for example, PlanetNak 3 gives rd = 40 and quarter starts at 40, 43.33,
            // 46.67 and 50.
            double rd = PlanetNak * 40 / 3.0;
            Panchang pan = new Panchang();
            // Replaces the shared astronomy field, which CalcKrantiSamya also uses for its sunrise
            // times.
            astronomy = new Astronomy();
            // Each CalculateTransit call starts from the previous result, so p, p2, p4, p6l and p7
            // come out in time order; after each time, the planet's degree at that moment is
            // taken.
            p = pan.CalculateTransit(d - 2, rd, (byte)2, 1);
            p1 = astronomy.CalcDegreePanchang(PlanetNum, p);
            // deg * 3 / 10 counts 10/3-degree quarters from zero, and mod 4 gives the quarter
            // within its nakshatra (0 to 3). For example, deg 50 gives 15 % 4 = 3, and 50 * 3 / 40
            // = 3.75 gives nakshatra 3, so 50 is the start of nakshatra 3's fourth quarter.
            int Nak1 = (System.Convert.ToInt32(Math.Floor(p1 * 3 / 10)) % 4);

            p2 = pan.CalculateTransit(p, rd + 10.0 / 3.0, (byte)2, 1);
            p3 = astronomy.CalcDegreePanchang(PlanetNum, p2);
            int Nak2 = (System.Convert.ToInt32(Math.Floor(p3 * 3 / 10)) % 4);

            p4 = pan.CalculateTransit(p2, rd + 10.0 / 3.0 * 2, (byte)2, 1);
            p5 = astronomy.CalcDegreePanchang(PlanetNum, p4);
            int Nak3 = (System.Convert.ToInt32(Math.Floor(p5 * 3 / 10)) % 4);

            // p6l is the crossing into the fourth quarter and p7 (at rd + 40/3) the end of the
            // nakshatra, so the four quarters run over (p, p2], (p2, p4], (p4, p6l] and (p6l, p7].
            double p6l = pan.CalculateTransit(p4, rd + 10.0, (byte)2, 1);
            double aal = astronomy.CalcDegreePanchang(PlanetNum, p6l);
            int Nak4 = (System.Convert.ToInt32(Math.Floor(aal * 3 / 10)) % 4);

            double p7 = pan.CalculateTransit(p6l, rd + 10.0 / 3.0 * 4, (byte)2, 1);
            double aa = astronomy.CalcDegreePanchang(PlanetNum, p7);
            int Nak5 = (System.Convert.ToInt32(Math.Floor(aa * 3 / 10)) % 4);

            md = "";
            // insertIndex starts at Indx and carries over from block to block, so later blocks start their
            // search from where the earlier one stopped; the four blocks must therefore stay in
            // time order.
            insertIndex = Indx;
            // The first quarter (p to p2) is paired with the planet in quarter index 3 of
            // UnwantedNakshatra at either end of it. The later blocks pair the second quarter with
            // index 2, the third with index 1 and the fourth with index 0.
            if ((Nak1 == 3 && System.Convert.ToByte(Math.Floor(p1 * 3 / 40)) == UnwantedNakshatra) || (Nak2 == 3 && System.Convert.ToByte(Math.Floor(p3 * 3 / 40)) == UnwantedNakshatra))
            {
                // The walk back stops at the first entry not after p, or at index 0. The walk
                // forward then stops on the first entry that is at or past p, or within 0.0002
                // below it. Both walks stay short of Cntr - 1.
                while (MuhurtaArray[insertIndex].MuDayNum > p && insertIndex < Cntr - 1 && insertIndex > 0)
                {
                    insertIndex--;
                }
                while (MuhurtaArray[insertIndex].MuDayNum < p && insertIndex < Cntr - 1 && (p - MuhurtaArray[insertIndex].MuDayNum) > 0.0002)
                {
                    insertIndex++;
                }
                if (insertIndex > 0)
                {
                    // A boundary is inserted only when p falls strictly inside a span and lies
                    // more than 0.0002 from both of its ends; otherwise the existing nearby entry
                    // serves as the boundary, so no sliver spans are created.
                    if (MuhurtaArray[insertIndex].MuDayNum > p && MuhurtaArray[insertIndex - 1].MuDayNum < p && (MuhurtaArray[insertIndex].MuDayNum - p) > 0.0002 && (p - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        // The copy of the span's closing entry goes in at insertIndex and is given time p,
                        // so both halves keep the span's flags; the original entry moves to insertIndex +
                        // 1.
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p;
                        Cntr += 1;
                    }
                }
                else if (MuhurtaArray[insertIndex].MuDayNum > p && (MuhurtaArray[insertIndex].MuDayNum - p) > 0.0002)
                {
                    // At index 0 there is no earlier entry, so only the gap to the first entry is
                    // checked before inserting.
                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                    MuhurtaArray[insertIndex].MuDayNum = p;
                    Cntr += 1;
                }
                if (insertIndex < Cntr - 1)
                {
                    // Steps past the p boundary. Because an entry's flag covers the span ending at
                    // it, flagging from here up to p2 marks exactly the stretch after p.
                    insertIndex = insertIndex + 1;
                    MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                    while (MuhurtaArray[insertIndex].MuDayNum < p2 && insertIndex < Cntr - 1)
                    {
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                        insertIndex++;
                    }
                    // Splits at p2 in the same way. The copy ends the flagged piece, so it gets
                    // PaadVedh. insertIndex then moves past it, leaving the original entry, which now
                    // covers only the part after p2, with its own flags.
                    if (MuhurtaArray[insertIndex].MuDayNum > p2 && MuhurtaArray[insertIndex - 1].MuDayNum < p2 && (MuhurtaArray[insertIndex].MuDayNum - p2) > 0.0002 && (p2 - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p2;
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum; Cntr += 1; insertIndex = insertIndex + 1;
                    }
                }

                // md holds the flagged stretch's start and end as date;time text, followed by the
                // planet number, its degree, PlanetNak and the planet's nakshatra index.
                dt.NumToDateType(p);
                tm.NumToTimeType(p);
                md = ("Days1 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",");

                dt.NumToDateType(p2);
                tm.NumToTimeType(p2);
                md += "\tDays2 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",\tPlanet : " + PlanetNum.ToString() + ",  Deg : " + p1.ToString() + ", MoonNak : " + PlanetNak.ToString() + ", PlnNak : " + System.Convert.ToInt32(Math.Floor(p1 * 3 / 40));
            }

            if ((Nak2 == 2 && System.Convert.ToByte(Math.Floor(p3 * 3 / 40)) == UnwantedNakshatra) || (Nak3 == 2 && System.Convert.ToByte(Math.Floor(p5 * 3 / 40)) == UnwantedNakshatra))
            {
                // Like the first block, this one walks back to the first entry not after p2, or to
                // index 0, before walking forward.
                while (MuhurtaArray[insertIndex].MuDayNum > p2 && insertIndex > 0)
                {
                    insertIndex--;
                }
                while (MuhurtaArray[insertIndex].MuDayNum < p2 && insertIndex < Cntr - 1)
                {
                    insertIndex++;
                }
                if (insertIndex > 0)
                {
                    if (MuhurtaArray[insertIndex].MuDayNum > p2 && MuhurtaArray[insertIndex - 1].MuDayNum < p2 && (MuhurtaArray[insertIndex].MuDayNum - p2) > 0.0002 && (p2 - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p2;
                        Cntr += 1;
                    }
                }
                else if (MuhurtaArray[insertIndex].MuDayNum > p2 && (MuhurtaArray[insertIndex].MuDayNum - p2) > 0.0002)
                {
                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                    MuhurtaArray[insertIndex].MuDayNum = p2;
                    Cntr += 1;
                }
                if (insertIndex < Cntr - 1)
                {
                    insertIndex = insertIndex + 1;
                    MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                    while (MuhurtaArray[insertIndex].MuDayNum < p4 && insertIndex < Cntr - 1)
                    {
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                        insertIndex++;
                    }
                    if (MuhurtaArray[insertIndex].MuDayNum > p4 && MuhurtaArray[insertIndex - 1].MuDayNum < p4 && (MuhurtaArray[insertIndex].MuDayNum - p4) > 0.0002 && (p4 - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p4;
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                        Cntr += 1;
                        insertIndex++;
                    }
                }

                dt.NumToDateType(p2);
                tm.NumToTimeType(p2);
                md = "Days2 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",";

                dt.NumToDateType(p4);
                tm.NumToTimeType(p4);
                md += "\tDays3 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",\tPlanet : " + PlanetNum.ToString() + ",  Deg : " + p3.ToString() + ", MoonNak : " + PlanetNak.ToString() + ", PlnNak : " + System.Convert.ToInt32(Math.Floor(p3 * 3 / 40));
            }

            // Third quarter (p4 to p6l) paired with the planet in quarter index 1.
            if ((Nak3 == 1 && System.Convert.ToByte(Math.Floor(p5 * 3 / 40)) == UnwantedNakshatra) || (Nak4 == 1 && System.Convert.ToByte(Math.Floor(aal * 3 / 40)) == UnwantedNakshatra))
            {
                while (MuhurtaArray[insertIndex].MuDayNum > p4 && insertIndex > 0)
                {
                    insertIndex--;
                }
                while (MuhurtaArray[insertIndex].MuDayNum < p4 && insertIndex < Cntr - 1)
                {
                    insertIndex++;
                }
                if (insertIndex > 0)
                {
                    if (MuhurtaArray[insertIndex].MuDayNum > p4 && MuhurtaArray[insertIndex - 1].MuDayNum < p4 && (MuhurtaArray[insertIndex].MuDayNum - p4) > 0.0002 && (p4 - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p4;
                        Cntr += 1;
                    }
                }
                else if (MuhurtaArray[insertIndex].MuDayNum > p4 && (MuhurtaArray[insertIndex].MuDayNum - p4) > 0.0002)
                {
                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                    MuhurtaArray[insertIndex].MuDayNum = p4;
                    Cntr += 1;
                }
                if (insertIndex < Cntr - 1)
                {
                    insertIndex = insertIndex + 1;
                    MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                    while (MuhurtaArray[insertIndex].MuDayNum < p6l && insertIndex < Cntr - 1)
                    {
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum; insertIndex++;
                    }
                    if (MuhurtaArray[insertIndex].MuDayNum > p6l && MuhurtaArray[insertIndex - 1].MuDayNum < p6l && (MuhurtaArray[insertIndex].MuDayNum - p6l) > 0.0002 && (p6l - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p6l;
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum; Cntr += 1; insertIndex++;
                    }
                }

                dt.NumToDateType(p4);
                tm.NumToTimeType(p4);
                md = "Days3 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",";

                dt.NumToDateType(p6l);
                tm.NumToTimeType(p6l);
                md += "\tDays4 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",\tPlanet : " + PlanetNum.ToString() + ",  Deg : " + p5.ToString() + ", MoonNak : " + PlanetNak.ToString() + ", PlnNak : " + System.Convert.ToInt32(Math.Floor(p5 * 3 / 40));
            }

            // Fourth quarter (p6l to p7) paired with the planet in quarter index 0.
            if ((Nak4 == 0 && System.Convert.ToByte(Math.Floor(aal * 3 / 40)) == UnwantedNakshatra) || (Nak5 == 0 && System.Convert.ToByte(Math.Floor(aa * 3 / 40)) == UnwantedNakshatra))
            {
                while (MuhurtaArray[insertIndex].MuDayNum > p6l && insertIndex > 0)
                {
                    insertIndex--;
                }
                while (MuhurtaArray[insertIndex].MuDayNum < p6l && insertIndex < Cntr - 1)
                {
                    insertIndex++;
                }
                if (insertIndex > 0)
                {
                    if (MuhurtaArray[insertIndex].MuDayNum > p6l && MuhurtaArray[insertIndex - 1].MuDayNum < p6l && (MuhurtaArray[insertIndex].MuDayNum - p6l) > 0.0002 && (p6l - MuhurtaArray[insertIndex - 1].MuDayNum) > 0.0002)
                    {
                        MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                        MuhurtaArray[insertIndex].MuDayNum = p6l;
                        Cntr += 1;
                    }
                }
                else if (MuhurtaArray[insertIndex].MuDayNum > p6l && (MuhurtaArray[insertIndex].MuDayNum - p6l) > 0.0002)
                {
                    MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                    MuhurtaArray[insertIndex].MuDayNum = p6l;
                    Cntr += 1;
                }
                if (insertIndex < Cntr - 1)
                {
                    insertIndex++;
                    MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                    // This block uses <= p7 and inserts no boundary at p7, so an entry lying
                    // exactly on p7 is flagged as part of the stretch.
                    while (MuhurtaArray[insertIndex].MuDayNum <= p7 && insertIndex < Cntr - 1)
                    {
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                        insertIndex++;
                    }
                    // The entry just after p7 is also flagged when it lies no more than 0.0002
                    // past p7, so it is treated as if it ended at p7.
                    if (MuhurtaArray[insertIndex].MuDayNum > p7 && MuhurtaArray[insertIndex - 1].MuDayNum < p7 && (MuhurtaArray[insertIndex].MuDayNum - p7) <= 0.0002)
                    {
                        MuhurtaArray[insertIndex].PaadVedh = PlanetNum;
                        insertIndex += 1;
                    }
                }

                dt.NumToDateType(p6l);
                tm.NumToTimeType(p6l);
                md = "Days4 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",";

                dt.NumToDateType(p7);
                tm.NumToTimeType(p7);
                md += "\tDays5 : " + dt.DateToStr() + ";" + tm.TimeToStrFull() + ",\tPlanet : " + PlanetNum.ToString() + ",  Deg : " + aal.ToString() + ", MoonNak : " + PlanetNak.ToString() + ", PlnNak : " + System.Convert.ToInt32(Math.Floor(aal * 3 / 40));
            }
        }

        /// <summary>
        /// Sets KrantiSamya on every span that falls inside a period [StartDate, EndDate] from
        /// TransitKrantiSamya, first splitting spans at both ends of each period.
        /// </summary>
        private void CalcKrantiSamya()
        {
            double d1, d2;
            // Uses the sunrise of the first and last entries' days as the range to cover, which
            // requires entry Cntr to exist.
            d1 = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
            d2 = astronomy.SunRise(MuhurtaArray[Cntr].MuDayNum);

            string Sqlst = "";
            // InvariantCulture keeps a '.' decimal point in the SQL text whatever the machine's
            // locale. The lowest-Sno period ending after d2 sets the upper bound.
            Sqlst = "Select top 1 * from TransitKrantiSamya  where EndDate>" + d2.ToString(CultureInfo.InvariantCulture) + " Order By Sno";
            DataTable dttd = DBModule.GetDataTable(Sqlst, "LeoMaster", true);
            // The 1e-9 widening lets the <= test below still include this bounding row despite
            // rounding in the text round trip. The table must hold such a row, or Rows[0] throws
            // IndexOutOfRangeException.
            double eDate = (System.Convert.ToDouble(dttd.Rows[0]["EndDate"]) + 0.000000001);

            // The highest-Sno period starting before d1 sets the lower bound, widened the same way
            // for the >= test.
            Sqlst = "Select top 1 * from TransitKrantiSamya  where StartDate<" + d1.ToString(CultureInfo.InvariantCulture) + " Order By Sno desc";
            dttd = DBModule.GetDataTable(Sqlst, "LeoMaster", true);
            double sDate = (System.Convert.ToDouble(dttd.Rows[0]["StartDate"])) - 0.000000001;
            Sqlst = "Select * from TransitKrantiSamya  where StartDate>=" + sDate.ToString(CultureInfo.InvariantCulture) + "  and EndDate<=" + eDate.ToString(CultureInfo.InvariantCulture) + " Order By Sno";
            DataTable dt4;
            dt4 = DBModule.GetDataTable(Sqlst, "LeoMaster", true);
            double SD, ED;
            int Cnt, k;
            for (int RowNo = 0; RowNo < dt4.Rows.Count; RowNo++)
            {
                SD = System.Convert.ToDouble(dt4.Rows[RowNo]["StartDate"]);
                ED = System.Convert.ToDouble(dt4.Rows[RowNo]["EndDate"]);
                // For each period, k scans for the first entry at or after SD.
                for (k = 0; k <= Cntr; k++)
                {
                    Cnt = 0;
                    if (MuhurtaArray[k].MuDayNum >= SD)
                    {
                        insertIndex = k;
                        // SD is inserted only when it falls strictly inside a span that is neither
                        // the first nor the last and whose end is still before ED. After the
                        // insert, insertIndex moves back onto the original entry.
                        if (ED > MuhurtaArray[insertIndex].MuDayNum && insertIndex < Cntr && SD < MuhurtaArray[insertIndex].MuDayNum && insertIndex > 0 && SD > MuhurtaArray[insertIndex - 1].MuDayNum)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = SD;
                            Cntr += 1;
                            insertIndex++;
                        }

                        // Walks to the first entry not before ED. Cnt counts the entries stepped
                        // over. Reaching the last entry flags the entries from k + 1 to it, sets k
                        // to Cntr and leaves the walk, which ends the scan.
                        while (ED > MuhurtaArray[insertIndex].MuDayNum)
                        {
                            if (insertIndex == Cntr)
                            {
                                while (insertIndex > k)
                                {
                                    MuhurtaArray[insertIndex].KrantiSamya = 1;
                                    insertIndex--;
                                }
                                k = Cntr;
                                break;
                            }
                            insertIndex = insertIndex + 1;
                            Cnt = insertIndex - k;
                        }

                        // Splits at ED unless an entry already sits exactly on it; the inserted
                        // copy ends at ED and is flagged by the loop below.
                        if (ED != MuhurtaArray[insertIndex].MuDayNum && insertIndex > k)
                        {
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = ED;
                            Cntr += 1;
                        }
                        // Flags the entries from k + 1 to insertIndex. Entry k's span starts before SD, so
                        // it stays unflagged. For example, entries 10, 20, 30 with period 15 to 25
                        // become 10, 15, 20, 25, 30, with the entries at 20 and 25 flagged.
                        while (insertIndex > k)
                        {
                            MuhurtaArray[insertIndex].KrantiSamya = 1;
                            insertIndex--;
                        }
                        // Skips k past the entries just handled. In the example above, Cnt is 2,
                        // so the scan resumes at index 4.
                        k += Cnt;
                    }
                }
            }
        }


        /// <summary>
        /// Sets MrityuBaan on the spans during which (SunDeg % 30) % 9 equals 2. The code treats
        /// each reader record's Date as the end of the stretch in which that record's SunDeg holds.
        /// </summary>
        private void CalcMrityuBaan()
        {
            // Positions reader 2 on the date range, and saves the record number so the reader can
            // be put back there at the end.
            binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
            long nn = binaryFileReader.CurrRec;
            int i;
            double s;
            i = 0;
            // s is the time of the last entry. Records are read only while they are dated before
            // it, so the boundaries inserted below stay inside the timeline.
            s = MuhurtaArray[Cntr].MuDayNum;
            // For example, SunDeg 41 gives 41 % 30 = 11 and 11 % 9 = 2. A first record already at
            // 2 means the range opens inside a flagged stretch, so every entry before that
            // record's Date is flagged.
            if ((binaryFileReader.N2TD.SunDeg % 30) % 9 == 2)
            {
                while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                {
                    MuhurtaArray[i].MrityuBaan = 1;
                    i++;
                    // The break keeps i within the list when the record's Date lies beyond the
                    // last entry; in that case no boundary is inserted.
                    if (i > Cntr) break;
                }
                if (i < (Cntr + 1))
                {
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    MuhurtaArray[i].MrityuBaan = 1;
                    i++; Cntr++;
                }
            }

            while (binaryFileReader.N2TD.Date < s)
            {
                // A record with value 1 closes the stretch before the flagged one. Its Date gets
                // an unflagged boundary, and the next record's Date closes the flagged stretch.
                if (binaryFileReader.N2TD.SunDeg % 30 % 9 == 1)
                {
                    // Needs no bound check, because the loop condition keeps this Date below s.
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                        i++;
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    i++;
                    Cntr++;
                    // When the reader has no further record, the method stops after the opening
                    // boundary with nothing flagged.
                    if (!binaryFileReader.ReadForward(2))
                        break;
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                    {
                        MuhurtaArray[i].MrityuBaan = 1;
                        i++;
                        if (i > Cntr) break;
                    }
                    if (i < (Cntr + 1))
                    {
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        MuhurtaArray[i].MrityuBaan = 1;
                        i++; Cntr++;
                    }
                }

                if (!binaryFileReader.ReadForward(2))
                    break;
            }

            // Returns reader 2 to the saved record so the next Baan method starts from the same
            // place.
            binaryFileReader.SetPosToRecordNo(nn, 2);
        }

        /// <summary>
        /// The same scheme as CalcMrityuBaan, flagging AgniBaan where (SunDeg % 30) % 9 equals 3,
        /// with 2 marking the record that opens each stretch.
        /// </summary>
        private void CalcAgniBaan()
        {
            // Skipped entirely, leaving AgniBaan untouched, when mmVastuSpecial[3] or
            // mmVastuSpecial[4] equals 4.
            if (mmVastuSpecial[4] != 4 && mmVastuSpecial[3] != 4)
            {
                binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
                long nn = binaryFileReader.CurrRec;
                int i;
                double s;
                i = 0;
                s = MuhurtaArray[Cntr].MuDayNum;
                if ((binaryFileReader.N2TD.SunDeg % 30) % 9 == 3)
                {
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                    {
                        MuhurtaArray[i].AgniBaan = 1;
                        i++;
                        if (i > Cntr) break;
                    }
                    if (i < (Cntr + 1))
                    {
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        MuhurtaArray[i].AgniBaan = 1;
                        i++; Cntr++;
                    }
                }

                while (binaryFileReader.N2TD.Date < s)
                {
                    if (binaryFileReader.N2TD.SunDeg % 30 % 9 == 2)
                    {
                        while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                            i++;
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        i++;
                        Cntr++;
                        if (!binaryFileReader.ReadForward(2))
                            break;
                        while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                        {
                            MuhurtaArray[i].AgniBaan = 1;
                            i++;
                            if (i > Cntr) break;
                        }
                        if (i < (Cntr + 1))
                        {
                            MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                            MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                            MuhurtaArray[i].AgniBaan = 1;
                            i++; Cntr++;
                        }
                    }

                    if (!binaryFileReader.ReadForward(2))
                        break;
                }

                binaryFileReader.SetPosToRecordNo(nn, 2);
            }
        }

        /// <summary>
        /// The same scheme, flagging NripBaan where (SunDeg % 30) % 9 equals 5, with 4 marking the
        /// record that opens each stretch.
        /// </summary>
        private void CalcNripBaan()
        {
            binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
            long nn = binaryFileReader.CurrRec;
            int i;
            double s;
            i = 0;
            s = MuhurtaArray[Cntr].MuDayNum;
            if ((binaryFileReader.N2TD.SunDeg % 30) % 9 == 5)
            {
                while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                {
                    MuhurtaArray[i].NripBaan = 1;
                    i++;
                    if (i > Cntr) break;
                }
                if (i < (Cntr + 1))
                {
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    MuhurtaArray[i].NripBaan = 1;
                    i++; Cntr++;
                }
            }

            while (binaryFileReader.N2TD.Date < s)
            {
                if (binaryFileReader.N2TD.SunDeg % 30 % 9 == 4)
                {
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                        i++;
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    i++;
                    Cntr++;
                    if (!binaryFileReader.ReadForward(2))
                        break;
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                    {
                        MuhurtaArray[i].NripBaan = 1;
                        i++;
                        if (i > Cntr) break;
                    }
                    if (i < (Cntr + 1))
                    {
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        MuhurtaArray[i].NripBaan = 1;
                        i++; Cntr++;
                    }
                }

                if (!binaryFileReader.ReadForward(2))
                    break;
            }

            binaryFileReader.SetPosToRecordNo(nn, 2);
        }

        /// <summary>
        /// The same scheme, flagging ChorBaan where (SunDeg % 30) % 9 equals 7, with 6 marking the
        /// record that opens each stretch.
        /// </summary>
        private void CalcChorBaan()
        {
            // Skipped entirely, leaving ChorBaan untouched, when mmYatra[5] or mmYatra[6] equals
            // 4.
            if (mmYatra[6] != 4 && mmYatra[5] != 4)
            {
                binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
                long nn = binaryFileReader.CurrRec;
                int i;
                double s;
                i = 0;
                s = MuhurtaArray[Cntr].MuDayNum;
                if ((binaryFileReader.N2TD.SunDeg % 30) % 9 == 7)
                {
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                    {
                        MuhurtaArray[i].ChorBaan = 1;
                        i++;
                        if (i > Cntr) break;
                    }
                    if (i < (Cntr + 1))
                    {
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        MuhurtaArray[i].ChorBaan = 1;
                        i++; Cntr++;
                    }
                }

                while (binaryFileReader.N2TD.Date < s)
                {
                    if (binaryFileReader.N2TD.SunDeg % 30 % 9 == 6)
                    {
                        while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                            i++;
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        i++;
                        Cntr++;
                        if (!binaryFileReader.ReadForward(2))
                            break;
                        while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                        {
                            MuhurtaArray[i].ChorBaan = 1;
                            i++;
                            if (i > Cntr) break;
                        }
                        if (i < (Cntr + 1))
                        {
                            MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                            MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                            MuhurtaArray[i].ChorBaan = 1;
                            i++; Cntr++;
                        }
                    }

                    if (!binaryFileReader.ReadForward(2))
                        break;
                }

                binaryFileReader.SetPosToRecordNo(nn, 2);
            }
        }

        /// <summary>
        /// The same scheme for RogaBaan. In the loop, a record with (SunDeg % 30) % 9 equal to 8
        /// opens each flagged stretch, and the next record's Date closes it.
        /// </summary>
        private void CalcRogaBaan()
        {
            binaryFileReader.ReadForward(2, MuFromDate, MuToDate);
            long nn = binaryFileReader.CurrRec;
            int i;
            double s;
            i = 0;
            s = MuhurtaArray[Cntr].MuDayNum;
            if ((binaryFileReader.N2TD.SunDeg % 30) % 9 == 0)
            {
                while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                {
                    MuhurtaArray[i].RogaBaan = 1;
                    i++;
                    if (i > Cntr) break;
                }
                if (i < (Cntr + 1))
                {
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    MuhurtaArray[i].RogaBaan = 1;
                    i++; Cntr++;
                }
            }

            while (binaryFileReader.N2TD.Date < s)
            {
                // Each value-8 record triggers the same insert, read and flag sequence as the
                // other Baan methods, and also restores the reader afterwards.
                if (binaryFileReader.N2TD.SunDeg % 30 % 9 == 8)
                {
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                        i++;
                    MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                    MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                    i++;
                    Cntr++;
                    if (!binaryFileReader.ReadForward(2))
                        break;
                    while (binaryFileReader.N2TD.Date > MuhurtaArray[i].MuDayNum)
                    {
                        MuhurtaArray[i].RogaBaan = 1;
                        i++;
                        if (i > Cntr) break;
                    }
                    if (i < (Cntr + 1))
                    {
                        MuhurtaArray.Insert(i, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[i]));
                        MuhurtaArray[i].MuDayNum = binaryFileReader.N2TD.Date;
                        MuhurtaArray[i].RogaBaan = 1;
                        i++; Cntr++;
                    }
                }

                if (!binaryFileReader.ReadForward(2))
                    break;
            }

            binaryFileReader.SetPosToRecordNo(nn, 2);
        }
    }
}
