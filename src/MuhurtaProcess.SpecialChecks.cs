/*
 * Flags rows of MuhurtaArray, the time-ordered list indexed 0 to Cntr and keyed by MuDayNum, for
 * tithi and nakshatra end windows, gandaant windows, eclipses, thirteen-day pakshas and a set of
 * nakshatra comparisons. Several passes insert a copy of an existing row at a computed window
 * edge, which shifts the later rows and increments Cntr. Other passes only set byte flags on rows
 * that already exist. The shared field insertIndex serves as a scratch cursor for the inserting
 * passes. Each pass is gated by an option array, mmSpecialCheck, mmEclipse or mmVivahSpecial, and
 * a setting of 4 skips it. The eclipse passes first read date ranges from database tables and then
 * map those ranges onto row indices.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Runs the end-window passes, which insert rows, before the flag passes, so the flag
        /// passes also see the inserted boundary rows. Slot 20 of mmSpecialCheck gates every check
        /// in this method.
        /// </summary>
        private void Gans()
        {
            if (mmSpecialCheck[20] != 4)
            {
                if (mmSpecialCheck[7] != 4)
                {
                    // Marks the rows in the last 1/30 day (48 minutes) before each tithi change
                    // with the tithi that is ending.
                    byte tithi = MuhurtaArray[0].Tithi;
                    double d = 0;
                    insertIndex = 1;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (tithi != MuhurtaArray[i].Tithi)
                        {
                            // d is 1/30 day before the last row of the old tithi. For example, a
                            // last row at 100.50 gives d = 100.4667.
                            d = MuhurtaArray[i - 1].MuDayNum - 1d / 30d;
                            insertIndex = i - 1;
                            // Walks back to the last row at or before d. Index 0 is never passed,
                            // so after the increment the insertion point is at least 1.
                            while (d < MuhurtaArray[insertIndex].MuDayNum && insertIndex > 0)
                                insertIndex--;

                            insertIndex++;
                            // Inserting a copy of the first row later than d gives the window an
                            // exact starting row at time d. Every later row shifts up by one.
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = d;

                            // After the shift, the old rows from insertIndex to i-1 now sit at
                            // insertIndex+1 to i. Only these rows get TithiEnd, not the inserted
                            // start row.
                            while (insertIndex < i)
                            {
                                insertIndex++;
                                MuhurtaArray[insertIndex].TithiEnd = tithi;
                            }
                            // Cntr grows with the insertion. The extra i++ steps past the shifted
                            // rows, so i lands on the first row of the new tithi, whose value
                            // becomes the one to compare against next.
                            Cntr++;
                            i++;
                            tithi = MuhurtaArray[i].Tithi;
                        }
                    }
                }

                if (mmSpecialCheck[6] != 4)
                {
                    // Same scheme as the tithi block, driven by changes in Nakshatra[2].
                    byte nakDeti = MuhurtaArray[0].Nakshatra[2];
                    double d = 0;
                    insertIndex = 1;
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (nakDeti != MuhurtaArray[i].Nakshatra[2])
                        {
                            // 3/4/15 = 0.05 day, a 72-minute window before the nakshatra change.
                            d = MuhurtaArray[i - 1].MuDayNum - 3d / 4d / 15d;
                            insertIndex = i - 1;
                            while (d < MuhurtaArray[insertIndex].MuDayNum && insertIndex > 0)
                                insertIndex--;

                            insertIndex++;
                            MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                            MuhurtaArray[insertIndex].MuDayNum = d;

                            while (insertIndex < i)
                            {
                                insertIndex++;
                                // The stored value is Nakshatra[2] plus one.
                                MuhurtaArray[insertIndex].NakshatraEnd = (byte)(nakDeti + 1);
                            }
                            Cntr++;
                            i++;
                            nakDeti = MuhurtaArray[i].Nakshatra[2];
                        }
                    }
                }

                if (mmSpecialCheck[8] != 4)
                {
                    // A row qualifies when Nakshatra[1] plus Nakshatra[2], taken modulo 27, equals
                    // 8. From that row, Paat is set on the following rows until Nakshatra[2]
                    // changes or the index reaches Cntr.
                    byte nb = 0;
                    for (int i = 0; i <= Cntr; i++)
                        if (Astronomy.Modulo(MuhurtaArray[i].Nakshatra[1] + (MuhurtaArray[i].Nakshatra[2]), 27d) == 8)
                        {
                            nb = MuhurtaArray[i].Nakshatra[2];
                            for (; nb == MuhurtaArray[i].Nakshatra[2] && i < Cntr; i++)
                                MuhurtaArray[i].Paat = 1;
                        }
                }

                if (mmSpecialCheck[9] != 4)
                {
                    // Passes Nakshatra[3], [7], [8] and [9] as the mars, sat, rahu and ketu
                    // arguments, Nakshatra[2] as mooon, and Rasi[2] as sun.
                    for (int i = 0; i <= Cntr; i++)
                        CheckValues(MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7], MuhurtaArray[i].Nakshatra[8], MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], MuhurtaArray[i].Rasi[2], i);
                }

                if (mmSpecialCheck[10] != 4)
                {
                    // Passes Nakshatra[1] as moon and Nakshatra[2] as sun, with the same four
                    // indices as the previous check.
                    for (int i = 0; i <= Cntr; i++)
                        CheckValues2(MuhurtaArray[i].Nakshatra[1], MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7], MuhurtaArray[i].Nakshatra[8], MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], i);
                }

                if (mmSpecialCheck[11] != 4)
                {
                    Check11();
                }

                if (mmSpecialCheck[12] != 4)
                {
                    Check12();
                }

                if (mmSpecialCheck[18] != 4)
                {
                    byte deti = 0;
                    byte part = 0;
                    // Scans parts 4, 5 and 6 in turn. deti and part carry over from the last row
                    // of one part to the first row of the next, because they are not reset between
                    // parts.
                    for (int j = 4; j < 7; j++)
                    {
                        for (int i = 0; i <= Cntr; i++)
                        {
                            // Calls checkGV only when the part or the deti differs from the
                            // previous row, so a run of identical rows is tested once.
                            if (part != MuhurtaArray[i].Nakshatra[j] || deti != MuhurtaArray[i].Nakshatra[2])
                                checkGV(MuhurtaArray[i].Nakshatra[j], MuhurtaArray[i].Nakshatra[2], (byte)j, i);

                            deti = MuhurtaArray[i].Nakshatra[2];
                            part = MuhurtaArray[i].Nakshatra[j];
                        }
                    }
                }

                if (mmSpecialCheck[19] != 4)
                {
                    CheckParidhavi();
                }
            }
        }

        /// <summary>
        /// Gandaant pass around nakshatra changes. It flags rows from 1/30 day before to 1/30 day
        /// after the last row of a nakshatra whose Nakshatra[2] plus one is a multiple of 9.
        /// </summary>
        private void GantsMulantaBackToFront()
        {
            if (mmSpecialCheck[20] != 4 && mmSpecialCheck[15] != 4)
            {
                byte nakDeti = MuhurtaArray[0].Nakshatra[2];
                double d = 0;
                double h = 0;
                insertIndex = 1;
                for (int i = 1; i <= Cntr; i++)
                {
                    if (nakDeti != MuhurtaArray[i].Nakshatra[2])
                    {
                        // Only Nakshatra[2] values 8, 17 and 26 pass this test. For example, 8
                        // gives (8+1)%9 = 0, and the rows are then tagged with 9.
                        if ((nakDeti + 1) % 9 == 0)
                        {
                            d = MuhurtaArray[i - 1].MuDayNum - 1d / 30d;
                            h = MuhurtaArray[i - 1].MuDayNum + 1d / 30d;
                            insertIndex = i - 1;
                            while (d < MuhurtaArray[insertIndex].MuDayNum && insertIndex > 0)
                                insertIndex--;

                            insertIndex++;
                            // A start row is inserted at d only when the first row inside the
                            // window lies strictly after d and is not the last row.
                            if (MuhurtaArray[insertIndex].MuDayNum > d && insertIndex < Cntr)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = d;
                                Cntr++;
                                insertIndex++;
                            }

                            // Tags rows up to h = last row + 1/30 day. This stops at Cntr, so the
                            // final row is never tagged by this loop.
                            while (MuhurtaArray[insertIndex].MuDayNum < h && insertIndex < Cntr)
                            {
                                MuhurtaArray[insertIndex].NakshatraGandaant = (byte)(nakDeti + 1);
                                insertIndex++;
                            }

                            // If h falls between two existing rows, a copy is inserted at h and
                            // tagged, so the window has an explicit closing row.
                            if (MuhurtaArray[insertIndex].MuDayNum > h && MuhurtaArray[insertIndex - 1].MuDayNum < h)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = h;
                                MuhurtaArray[insertIndex].NakshatraGandaant = (byte)(nakDeti + 1);
                                Cntr++;
                            }

                            i++;
                        }

                        // nakDeti is refreshed at every nakshatra change, not only at the ones
                        // that qualify.
                        nakDeti = MuhurtaArray[i].Nakshatra[2];
                    }
                }
            }
        }

        /// <summary>
        /// Gandaant pass around tithi changes. It uses a window of ±1/60 day (24 minutes) around
        /// the last row of the tithi.
        /// </summary>
        private void GantsMulantaFrontToBack()
        {
            if (mmSpecialCheck[20] != 4 && mmSpecialCheck[16] != 4)
            {
                byte tithi = MuhurtaArray[0].Tithi;
                double d = 0;
                double h = 0;
                insertIndex = 1;
                for (int i = 1; i <= Cntr; i++)
                {
                    if (tithi != MuhurtaArray[i].Tithi)
                    {
                        // Qualifying tithis are multiples of 5, such as 5, 15 or 30. The rows are
                        // tagged with that ending tithi.
                        if (tithi % 5 == 0)
                        {
                            d = MuhurtaArray[i - 1].MuDayNum - 1d / 60d;
                            h = MuhurtaArray[i - 1].MuDayNum + 1d / 60d;
                            insertIndex = i - 1;
                            while (d < MuhurtaArray[insertIndex].MuDayNum && insertIndex > 0)
                                insertIndex--;

                            insertIndex++;
                            // Unlike the nakshatra pass, this start-row insertion has no check
                            // against Cntr.
                            if (MuhurtaArray[insertIndex].MuDayNum > d)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = d;
                                Cntr++;
                                insertIndex++;
                            }

                            while (MuhurtaArray[insertIndex].MuDayNum < h && insertIndex < Cntr)
                            {
                                MuhurtaArray[insertIndex].TithiGandaant = tithi;
                                insertIndex++;
                            }

                            if (MuhurtaArray[insertIndex].MuDayNum > h && MuhurtaArray[insertIndex - 1].MuDayNum < h)
                            {
                                MuhurtaArray.Insert(insertIndex, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[insertIndex]));
                                MuhurtaArray[insertIndex].MuDayNum = h;
                                MuhurtaArray[insertIndex].TithiGandaant = tithi;
                                Cntr++;
                            }

                            i++;
                        }

                        tithi = MuhurtaArray[i].Tithi;
                    }
                }
            }
        }

        #region Eclipse

        /// <summary>
        /// Flags eclipse days, plus a configurable number of neighbouring weekdays, in
        /// Full_PartialEclipse. Slot 0 of mmEclipse enables the pass, slot 1 sets the extent when
        /// the eclipse is visible in India, and slot 2 sets it when it is not.
        /// </summary>
        private void Eclipse()
        {
            if(this.mmEclipse[4] != 4 && mmEclipse[0] != 4)
            {
                // Reads eclipses that lie wholly within MuFromDate to MuToDate and have a Percent
                // above 10.
                string sQuery = "Select * from TransitMasterEclipse " +
                " where StartDate>=" + MuFromDate + " and EndDate<=" + MuToDate +
                " and [Percent]>10 Order By Sno";
                DataTable dtt = DBModule.GetDataTable(sQuery,"LeoMaster",true);
                Hashtable htIndex = new Hashtable();
                Hashtable htPercent = new Hashtable();
                Hashtable htVisibleIndia = new Hashtable();
                int Cnt = 0;
          int Ctr=0;
          byte Istart = 0;
                int Iend = 0;
                int Ibegin = 0;
                int Dhi = 0;
                byte MyOption;
                int IIii;
                MyOption=1;

                // For each eclipse, records the first row at or after StartDate and then the first
                // row at or after EndDate. Both go under consecutive keys, so even keys hold start
                // rows and odd keys hold end rows. Cnt advances only when a matching row is found.
                for (int i = 0; i < dtt.Rows.Count; i++)
                {
                    for (int i1 = Dhi; i1 <= Cntr; i1++)
                    {
                        if (MuhurtaArray[i1].MuDayNum >= Convert.ToDouble(dtt.Rows[i]["StartDate"]))
                        {
                            htIndex.Add(Cnt,i1);
                            htPercent.Add(Cnt, Convert.ToInt32(dtt.Rows[i]["Percent"]));
                            htVisibleIndia.Add(Cnt, Convert.ToInt32(dtt.Rows[i]["VisibleInIndia"]));
                            Cnt++;
                            Dhi = i1;
                            break;
                        }
                    }

                    // The end search resumes from the start row just found, and Dhi carries across
                    // eclipses, so each search never goes back before a previous match.
                    for (int j = Dhi; j <= Cntr; j++)
                    {
                        if (MuhurtaArray[j].MuDayNum >= Convert.ToDouble(dtt.Rows[i]["EndDate"]))
                        {
                            htIndex.Add(Cnt,j);
                            htPercent.Add(Cnt, Convert.ToInt32(dtt.Rows[i]["Percent"]));
                            htVisibleIndia.Add(Cnt, Convert.ToInt32(dtt.Rows[i]["VisibleInIndia"]));
                            Cnt++;
                            Dhi = j;
                            break;
                        }
                    }
                }

                // For every recorded row, Istart is its weekday (Vaar) and Ctr is reused to hold
                // the VisibleInIndia flag.
                for (IIii = 0; IIii < Cnt; IIii++)
                {
                    Dhi = Convert.ToInt32(htIndex[IIii]);
                    Istart = MuhurtaArray[Dhi].Vaar;
                    Convert.ToByte(htPercent[IIii]);
                    Ctr = Convert.ToInt32(htVisibleIndia[IIii]);

                    {
                        // Spreads forward and then backward over the rows sharing that weekday.
                        // They are marked only for a visible eclipse. Iend and Ibegin become the
                        // first rows of the next and previous day, and they keep their old values
                        // if no other day is reached.
                        for (int i = Dhi + 1; i <= Cntr; i++)
                        {
                            if (Istart == MuhurtaArray[i].Vaar)
                            {
                                if (Ctr == 1) MuhurtaArray[i].Full_PartialEclipse = 1;
                            }
                            else
                            {
                                Iend = i;
                                break;
                            }
                        }

                        for (int i = Dhi; i >= 0; i--)
                        {
                            if (Istart == MuhurtaArray[i].Vaar)
                            {
                                if (Ctr == 1) MuhurtaArray[i].Full_PartialEclipse = 1;
                            }
                            else
                            {
                                Ibegin = i;
                                break;
                            }
                        }
                    }

                    // Odd keys are end rows and extend forward. Settings 1, 2, 3 and 4 give 0, 1,
                    // 3 and 3 extra days. Any other value leaves MyOption as it was, starting at
                    // 1.
                    if (IIii > 0 && IIii % 2 > 0)
                    {
                        if (Ctr == 1)
                        {
                            if (mmEclipse[1] == 1) MyOption = 0;
                            if (mmEclipse[1] == 2) MyOption = 1;
                            if (mmEclipse[1] == 3 || mmEclipse[1] == 4) MyOption = 3;
                        }
                        else
                        {
                            if (mmEclipse[2] == 1) MyOption = 0;
                            if (mmEclipse[2] == 2) MyOption = 1;
                            if (mmEclipse[2] == 3 || mmEclipse[2] == 4) MyOption = 3;
                        }

                        Istart = MuhurtaArray[Dhi].Vaar;
                        // Each extra day advances the weekday by one modulo 7 and marks the rows
                        // from Iend that fall on it. Iend then moves to the first row of the
                        // following day. The extra days are marked whether or not the eclipse is
                        // visible.
                        for (int i = 0; i < MyOption; i++)
                        {
                            Istart = (byte)((Istart + 1) % 7);

                            for (int ii = Iend; ii <= Cntr; ii++)
                            {
                                if (Istart == MuhurtaArray[ii].Vaar)
                                    MuhurtaArray[ii].Full_PartialEclipse = 1;
                                else
                                {
                                    Iend = ii;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Start rows extend backward instead, with 0, 1, 1 and 3 days for settings
                        // 1 to 4. Combined with the forward rule, setting 3 means one day before
                        // and three after, and setting 4 means three days each side.
                        if (Ctr == 1)
                        {
                            if (mmEclipse[1] == 1) MyOption = 0;
                            if (mmEclipse[1] == 2 || mmEclipse[1] == 3) MyOption = 1;
                            if (mmEclipse[1] == 4) MyOption = 3;
                        }
                        else
                        {
                            if (mmEclipse[2] == 1) MyOption = 0;
                            if (mmEclipse[2] == 2 || mmEclipse[2] == 3) MyOption = 1;
                            if (mmEclipse[2] == 4) MyOption = 3;
                        }

                        Istart = MuhurtaArray[Dhi].Vaar;
                        for (int i = 0; i < MyOption; i++)
                        {
                            // Adding 6 modulo 7 steps back one weekday, so 0 becomes 6.
                            Istart = (byte)((Istart + 6) % 7);
                            for (int ii = Ibegin; ii >= 0; ii--)
                            {
                                if (Istart == MuhurtaArray[ii].Vaar)
                                    MuhurtaArray[ii].Full_PartialEclipse = 1;
                                else
                                {
                                    Ibegin = ii;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags EclipseNakshatra on rows that follow a recorded eclipse-nakshatra boundary. Slot 3
        /// of mmEclipse enables it and slot 4 gates both eclipse passes.
        /// </summary>
        private void CheckGCN()
        {
            if(this.mmEclipse[4] != 4 && this.mmEclipse[3] != 4)
            {
                string sQuery = "Select * from TransitEclipseNakshatra " +
                " where StartDate>=" + MuFromDate + "  and EndDate<=" + MuToDate +
                " Order By StartDate";
                DataTable dtt = DBModule.GetDataTable(sQuery,"LeoMaster",true);
                Hashtable htIndex = new Hashtable();
                Hashtable htNak = new Hashtable();
                int Cnt = 0;
          int Ctr=0;

          // Pairs start and end rows exactly as in Eclipse, using Ctr as the search cursor that
          // carries across records.
          for (int i = 0; i < dtt.Rows.Count; i++)
                {
          for(int i1=Ctr;i1<=Cntr;i1++)
          {
              if(MuhurtaArray[i1].MuDayNum>=
              Convert.ToDouble(dtt.Rows[i]["StartDate"]))
              {
                  htIndex.Add(Cnt,i1);
                  htNak.Add(Cnt,Convert.ToInt32(dtt.Rows[i]["Nakshatra"]));
                  Cnt++;
                  Ctr=i1;
                  break;
              }
          }

          for(int j=Ctr;j<=Cntr;j++)
          {
              if(MuhurtaArray[j].MuDayNum>=Convert.ToDouble(dtt.Rows[i]["EndDate"]))
              {
                  htIndex.Add(Cnt,j);
                  htNak.Add(Cnt,Convert.ToInt32(dtt.Rows[i]["Nakshatra"]));
                  Cnt++;
                  Ctr=j;
                  break;
              }
            }
          }

          for(int i1=0;i1<Cnt;i1++)
          {
              Ctr=Convert.ToInt32(htIndex[i1]);
              byte YY=Convert.ToByte(htNak[i1]);

                    // Marking starts after the recorded row and stops at the first row whose
                    // Nakshatra[2] differs from the stored Nakshatra. If that row already differs,
                    // nothing is marked.
                    for (int i = Ctr + 1; i <= Cntr; i++)
                    {
                        if (YY != MuhurtaArray[i].Nakshatra[2])
                            break;

                        MuhurtaArray[i].EclipseNakshatra = 1;
                    }
          }
            }
        }
        #endregion

        /// <summary>
        /// Sets Paksh13Day on rows inside a paksha whose two bounding sunrises are 13 days apart.
        /// </summary>
        private void Check13Paksh()
        {
            if(this.mmSpecialCheck[20] != 4 && mmSpecialCheck[5] != 4)
            {
          byte Stho = MuhurtaArray[0].Mah;
          Hashtable htDeti = new Hashtable();
          Hashtable htMonth = new Hashtable();
          Hashtable htDay = new Hashtable();

                double SunSet1 = astronomy.SunRise(MuhurtaArray[0].MuDayNum);
                double SunSet2 = astronomy.SunRise(MuhurtaArray[Cntr].MuDayNum);
                // dt must have at least two rows, since Rows[1] is read. Each row supplies Vaar,
                // SRDays and Tithi.
                DataTable dt = MonthDayVaarListCreate(
                    SunSet1, SunSet2, MuhurtaArray[0].Tithi);

                byte jYavVaar = Convert.ToByte(dt.Rows[1]["Vaar"]);
                double d1 = 0;
                double d2 = 0;
                double d3 = 0;

                // The first interval starts at the sunrise computed from dt's first row, not at a
                // paksha boundary.
                d1 = astronomy.SunRise(Convert.ToDouble(dt.Rows[0]["SRDays"]) + 1.5d);
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    // A boundary is a row whose tithi leaves remainder 1 modulo 15 following a row
                    // whose tithi is divisible by 15.
                    if ((Convert.ToInt32(dt.Rows[i]["Tithi"]) % 15) == 1 &&
                    (Convert.ToInt32(dt.Rows[(i - 1)]["Tithi"]) % 15) == 0)
                    {
                        d2 = astronomy.SunRise(Convert.ToDouble(dt.Rows[(i - 1)]["SRDays"]) + 1.5d);
                        // Rounding absorbs fractional sunrise times. For example, d1 = 100.25 and
                        // d2 = 113.27 give 13.02, which rounds to 13, so the rows with d1 <
                        // MuDayNum ≤ d2 are flagged.
                        d3 = Math.Round(d2 - d1);
                        if (d3 == 13d)
                        {
                            int SS;
                            for (SS = 0; SS <= this.Cntr; SS++)
                            {
                                if (MuhurtaArray[SS].MuDayNum <= d1)
                                    continue;

                                if (d1 < MuhurtaArray[SS].MuDayNum && MuhurtaArray[SS].MuDayNum <= d2)
                                    this.MuhurtaArray[SS].Paksh13Day = 1;
                            }
                        }

                        // d1 moves to the boundary after every paksha, flagged or not, so the
                        // intervals chain without gaps.
                        d1 = d2;
                    }
                }
            }
        }

        /// <summary>
        /// For sun (Rasi[2] at the call site) values 1 to 5 the method returns early. Otherwise
        /// each of the four planet values that equals mooon sets its Yuti flag.
        /// </summary>
        private void CheckValues(byte mars, byte sat, byte rahu, byte ketu, byte mooon, byte sun, int myPosition)
        {
            sun = (byte)(sun + 1);
            if (sun == 2 || sun == 4 || sun == 5 || sun == 3 || sun == 6) return;
            if (mars == mooon) MuhurtaArray[myPosition].MarsYuti = 1;
            if (sat == mooon) MuhurtaArray[myPosition].SatYuti = 1;
            if (rahu == mooon) MuhurtaArray[myPosition].RahuYuti = 1;
            if (ketu == mooon) MuhurtaArray[myPosition].KetuYuti = 1;
        }

        /// <summary>
        /// Slot 4 of mmVivahSpecial gates both checks, slot 2 enables the per-row table comparison
        /// and slot 3 enables CheckSunMoon.
        /// </summary>
        private void CheckPStalka()
        {
            if (this.mmVivahSpecial[4] != 4)
            {
                if (this.mmVivahSpecial[2] != 4)
                    for (int i = 0; i <= this.Cntr; i++)
                        CheckPStalka2(MuhurtaArray[i].Nakshatra[1], MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7], MuhurtaArray[i].Nakshatra[8], MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], i);

                if (this.mmVivahSpecial[3] != 4)
                    CheckSunMoon();
            }
        }

        private void CheckPStalka2(byte moon, byte mars, byte sat, byte rahu, byte ketu, byte sun, int myPosition)
        {
            // The table has 28 entries, so sun must be at most 26. The looked-up entry minus one
            // is the target that each body's value is compared against.
            byte[] arr1 = { 0, 11, 17, 16, 0, 21, 20, 19, 18, 23, 22, 1, 27, 26, 25, 24, 3, 2, 8, 7, 6, 5, 10, 9, 15, 14, 13, 12 };
            byte nakP = (byte)(arr1[sun + 1] - 1);
            if (moon == nakP) MuhurtaArray[myPosition].PanchShalaka_SunVedh = 1;
            if (mars == nakP) MuhurtaArray[myPosition].PanchShalaka_MarsVedh = 1;
            if (sat == nakP) MuhurtaArray[myPosition].PanchShalaka_SatVedh = 1;
            if (rahu == nakP) MuhurtaArray[myPosition].PanchShalaka_RahuVedh = 1;
            if (ketu == nakP) MuhurtaArray[myPosition].PanchShalaka_KetuVedh = 1;
        }

        private void CheckValues2(byte moon, byte mars, byte sat, byte rahu, byte ketu, byte sun, int myPosition)
        {
            byte[] arr1 = { 0, 11, 10, 22, 0, 21, 20, 19, 18, 17, 2, 1, 27, 26, 25, 24, 23, 9, 8, 7, 6, 5, 3, 16, 15, 14, 13, 12 };
            // Same lookup pattern as CheckPStalka2 with a different table. Each matching argument
            // sets its own Vedh flag on the row.
            byte nakP = (byte)(arr1[sun + 1] - 1);
            if (moon == nakP) MuhurtaArray[myPosition].SunVedh = 1;
            if (mars == nakP) MuhurtaArray[myPosition].MarsVedh = 1;
            if (sat == nakP) MuhurtaArray[myPosition].SatVedh = 1;
            if (rahu == nakP) MuhurtaArray[myPosition].RahuVedh = 1;
            if (ketu == nakP) MuhurtaArray[myPosition].KetuVedh = 1;
        }

        private void checkGV(byte part, byte deti, byte partType, int myPosition)
        {
            byte[] arr1 = { 0, 11, 17, 16, 0, 21, 20, 19, 18, 23, 22, 1, 27, 26, 25, 24, 3, 2, 8, 7, 6, 5, 10, 9, 15, 14, 13, 12 };
            // Uses the same table as CheckPStalka2, indexed by deti. Only when the part equals the
            // looked-up value does it pass partType, part, deti and the row to CheckParidhavi2.
            byte pd = (byte)(arr1[deti + 1] - 1);
            if (part == pd)
                CheckParidhavi2(partType, part, deti, myPosition);
        }
    }
}
