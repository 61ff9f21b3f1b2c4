/*
 * Scores and filters the rows of MuhurtaArray, each row being one time slice of a muhurta search.
 * Eval walks the rows from 0 to Cntr and, for each rule table (mmNakshatra, mmTithi, mmTara,
 * mmAuspicious, mmInAuspicious and others), passes the row's nakshatra, tithi, yoga, karan, signs,
 * lunar month and flags to apu, apv or apx together with a fixed slot number for that rule. A
 * table is skipped when its gate cell holds 4. RejectOutsideWindow flags rows that fall outside a
 * daily window built from sunrise and sunset. SignRiseTime, MyDegStr and TimeToFloat are helpers
 * for hour and degree values.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace DallaRa
{
    public partial class MuhurtaProcess

    {
        /// <summary>
        /// Writes the mark triple for one rule slot of one row: Marks is always 0, and the rule
        /// code picks the other two values. Rule 1 gives FlagRej 2 with MaxMarks 1. Rule 0 gives
        /// FlagRej 1 with MaxMarks 2. Any other code gives FlagRej 5 with MaxMarks 0.
        /// </summary>
        private void SetRuleFlag(byte rule, short index, ushort row)
        {
            if (rule == 1)
            {
                MuhurtaArray[row].FlagRej[index] = 2;
                MuhurtaArray[row].Marks[index] = 0;
                MuhurtaArray[row].MaxMarks[index] = 1;
                return;
            }
            // Rule 0 sets the same fields as rule 1 but in a different order; the order does not
            // matter because each field is written only once.
            if (rule == 0)
            {
                MuhurtaArray[row].Marks[index] = 0;
                MuhurtaArray[row].MaxMarks[index] = 2;
                MuhurtaArray[row].FlagRej[index] = 1;
                return;
            }
            // Any rule value other than 0 or 1 ends up here.
            MuhurtaArray[row].Marks[index] = 0;
            MuhurtaArray[row].MaxMarks[index] = 0;
            MuhurtaArray[row].FlagRej[index] = 5;
        }

        /// <summary>
        /// Applies every enabled rule table to every row. The results of a row depend only on that
        /// row's own fields, except that MuhurtaArray is walked in index order. aqg is called once,
        /// after the loop.
        /// </summary>
        private void Eval()
        {
            int MyTarabala, MyChandrabala;

            // The bound is inclusive, so Cntr is the index of the last row, not the number of
            // rows.
            for (ushort Dntr = 0; Dntr <= Cntr; Dntr++)
            {
                // In each table, the cell just past the per-value cells is passed first: index 27
                // after the 27 nakshatra cells 0 to 26. Nakshatra[2] is the column used for the
                // row's nakshatra. Slot 0 identifies this rule.
                apu(mmNakshatra[27], mmNakshatra[MuhurtaArray[Dntr].Nakshatra[2]], MuhurtaArray[Dntr].Nakshatra[2], 0,
                    Dntr);

                // Tithi is counted from 1, so it is lowered by one to index mmTithi. Yoga and
                // Karan index their tables directly.
                apu(mmTithi[30], mmTithi[MuhurtaArray[Dntr].Tithi - 1], MuhurtaArray[Dntr].Tithi, 1, Dntr);
                apu(mmYoga[27], mmYoga[MuhurtaArray[Dntr].Yoga], MuhurtaArray[Dntr].Yoga, 2, Dntr);

                apu(mmKaran[11], mmKaran[MuhurtaArray[Dntr].Karan], MuhurtaArray[Dntr].Karan, 4, Dntr);

                // mmTara[10] picks which birth nakshatra to use: 1 is the first, 2 is the second
                // and 3 is both. A negative birth value means it was not given, and that check is
                // skipped.
                if (mmTara[10] == 1 || mmTara[10] == 3)

                {
                    if (Input.BirthNak1 >= 0)

                    {
                        // The distance from the birth nakshatra is taken modulo 9 to pick one of
                        // the cells 0 to 8. For example, row nakshatra 14 and birth nakshatra 3
                        // give 11 mod 9 = 2, so mmTara[2] is used and the shared cell mmTara[9] is
                        // passed with it.
                        MyTarabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Nakshatra[2] - Input.BirthNak1, 9.0);
                        apu(mmTara[9], mmTara[MyTarabala], (byte) MyTarabala, 5, Dntr);
                    }
                }
                if (mmTara[10] == 2 || mmTara[10] == 3)

                {
                    if (Input.BirthNak2 >= 0)

                    {
                        MyTarabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Nakshatra[2] - Input.BirthNak2, 9.0);
                        apu(mmTara[9], mmTara[MyTarabala], (byte) MyTarabala, 6, Dntr);
                    }
                }
                // This works like the tara check but counts in signs: the row's moon sign Rasi[2]
                // minus the birth sign, modulo 12, selects one of the cells 0 to 11. Cell 13
                // chooses the birth sign, and cell 12 is passed as the shared cell.
                if (mmMoonfromMoon[13] == 1 || mmMoonfromMoon[13] == 3)

                {
                    if (Input.BirthRasi1 >= 0)

                    {
                        MyChandrabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Rasi[2] - Input.BirthRasi1, 12.0);
                        apu(mmMoonfromMoon[12], mmMoonfromMoon[MyChandrabala], (byte) MyChandrabala, 7, Dntr);
                    }
                }
                if (mmMoonfromMoon[13] == 2 || mmMoonfromMoon[13] == 3)

                {
                    if (Input.BirthRasi2 >= 0)

                    {
                        MyChandrabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Rasi[2] - Input.BirthRasi2, 12.0);
                        apu(mmMoonfromMoon[12], mmMoonfromMoon[MyChandrabala], (byte) MyChandrabala, 8, Dntr);
                    }
                }
                // This check counts from the row's sun sign Rasi[1] instead of the moon sign. It
                // reuses the MyTarabala variable, which affects nothing else.
                if (mmSunfromMoon[13] == 1 || mmSunfromMoon[13] == 3)

                {
                    if (Input.BirthRasi1 >= 0)

                    {
                        MyTarabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Rasi[1] - Input.BirthRasi1, 12.0);
                        apu(mmSunfromMoon[12], mmSunfromMoon[MyTarabala], (byte) MyTarabala, 9, Dntr);
                    }
                }
                if (mmSunfromMoon[13] == 2 || mmSunfromMoon[13] == 3)

                {
                    if (Input.BirthRasi2 >= 0)

                    {
                        MyTarabala = (int) Astronomy.Modulo(MuhurtaArray[Dntr].Rasi[1] - Input.BirthRasi2, 12.0);
                        apu(mmSunfromMoon[12], mmSunfromMoon[MyTarabala], (byte) MyTarabala, 10, Dntr);
                    }
                }
                // The sun sign is checked twice, in slot 11 and in slot 107 with the Rasi_Sayan
                // column. The moon sign uses slot 51.
                apu(mmSuninSign[12], mmSuninSign[MuhurtaArray[Dntr].Rasi[1]], MuhurtaArray[Dntr].Rasi[1], 11, Dntr);
                apu(mmSuninSign_Sayan[12], mmSuninSign_Sayan[MuhurtaArray[Dntr].Rasi_Sayan[1]],
                    MuhurtaArray[Dntr].Rasi_Sayan[1], 107, Dntr);
                apu(mmMoninSign[12], mmMoninSign[MuhurtaArray[Dntr].Rasi[2]], MuhurtaArray[Dntr].Rasi[2], 51, Dntr);

                // Cell 31 switches off the whole auspicious group. In every table here, 4 in a
                // gate cell means disabled.
                if (mmAuspicious[31] != 4)

                {
                    // The six fixed month and tithi pairs form an else-if chain, so a row can
                    // match at most one of them. They use slots 45 to 50.
                    if (MuhurtaArray[Dntr].Mah == 10 && MuhurtaArray[Dntr].Tithi == 5)
                        apv(mmAuspicious[0], 45, Dntr);
                    else if (MuhurtaArray[Dntr].Mah == 11 && MuhurtaArray[Dntr].Tithi == 2)
                        apv(mmAuspicious[1], 46, Dntr);
                    else if (MuhurtaArray[Dntr].Mah == 1 && MuhurtaArray[Dntr].Tithi == 3)
                        apv(mmAuspicious[2], 47, Dntr);
                    else if (MuhurtaArray[Dntr].Mah == 3 && MuhurtaArray[Dntr].Tithi == 9)
                        apv(mmAuspicious[3], 48, Dntr);
                    else if (MuhurtaArray[Dntr].Mah == 3 && MuhurtaArray[Dntr].Tithi == 11)
                        apv(mmAuspicious[4], 49, Dntr);
                    else if (MuhurtaArray[Dntr].Mah == 7 && MuhurtaArray[Dntr].Tithi == 11)
                        apv(mmAuspicious[5], 50, Dntr);

                    // There are six user-defined auspicious days, laid out in groups of four cells
                    // starting at 6, 10, 14, 18, 22 and 26: enable mark, month, a flag and tithi.
                    // Cell 30 applies to all six groups.
                    if (mmAuspicious[6] != 4)

                    {
                        int month = mmAuspicious[7];
                        var tithi = mmAuspicious[9];

                        // When cell 30 is 0 and the group's flag is 1, the month moves back by one
                        // and the tithi moves forward by 15. For example, month 3, flag 1 and
                        // tithi 5 match a row with Mah 2 and Tithi 20. When cell 30 is not 0, only
                        // the tithi shift applies.
                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[8] == 1)

                            {
                                month--;

                                // Months run from 0 to 11, so stepping back from month 0 wraps to
                                // 11.
                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[8] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }
                        // A row matches only if both its month and its tithi are equal; slot 101
                        // belongs to this first group.
                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[6], 101, Dntr);
                    }


                    // This is the same procedure for the second group (cells 10 to 13, slot 102).
                    // The groups below repeat it with slots 103 to 106.
                    if (mmAuspicious[10] != 4)

                    {
                        int month = mmAuspicious[11];
                        var tithi = mmAuspicious[13];

                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[12] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[12] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[10], 102, Dntr);
                    }


                    if (mmAuspicious[14] != 4)

                    {
                        int month = mmAuspicious[15];
                        var tithi = mmAuspicious[17];

                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[16] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[16] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[14], 103, Dntr);
                    }

                    if (mmAuspicious[18] != 4)

                    {
                        int month = mmAuspicious[19];
                        var tithi = mmAuspicious[21];

                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[20] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[20] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[18], 104, Dntr);
                    }


                    if (mmAuspicious[22] != 4)

                    {
                        int month = mmAuspicious[23];
                        var tithi = mmAuspicious[25];

                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[24] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[24] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[22], 105, Dntr);
                    }


                    if (mmAuspicious[26] != 4)

                    {
                        int month = mmAuspicious[27];
                        var tithi = mmAuspicious[29];

                        if (mmAuspicious[30] == 0)

                        {
                            if (mmAuspicious[28] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmAuspicious[28] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)
                            apv(mmAuspicious[26], 106, Dntr);
                    }
                }


                // InAuspicious


                if (mmInAuspicious[26] != 4)

                {
                    // The first two inauspicious spans form an else-if chain: Mah 11 with tithi 8
                    // to 16 (slot 12), or else Mah 5 with tithi 15 or more (slot 13).
                    if (MuhurtaArray[Dntr].Mah == 11 && MuhurtaArray[Dntr].Tithi >= 8 &&
                        MuhurtaArray[Dntr].Tithi <= 16)

                        apx(mmInAuspicious[0], 12, Dntr);

                    else if (MuhurtaArray[Dntr].Mah == 5 && MuhurtaArray[Dntr].Tithi >= 15)
                        apx(mmInAuspicious[1], 13, Dntr);


                    // && binds tighter than ||, so the row matches when it is Mah 3 after tithi
                    // 11, Mah 7 before tithi 11, or any tithi of Mah 4, 5 or 6.
                    if (mmInAuspicious[2] != 4)

                        if (MuhurtaArray[Dntr].Mah == 3 && MuhurtaArray[Dntr].Tithi > 11 ||
                            MuhurtaArray[Dntr].Mah == 7 && MuhurtaArray[Dntr].Tithi < 11 ||
                            MuhurtaArray[Dntr].Mah == 4 || MuhurtaArray[Dntr].Mah == 5 ||
                            MuhurtaArray[Dntr].Mah == 6)

                            apx(mmInAuspicious[2], 14, Dntr);


                    // Both Adhik cases report to slot 15. The mark comes from cell 3 when Adhik is
                    // 1 and from cell 4 when Adhik is greater than 1.
                    if (MuhurtaArray[Dntr].Adhik == 1)

                        apx(mmInAuspicious[3], 15, Dntr);

                    else if (MuhurtaArray[Dntr].Adhik > 1)

                        apx(mmInAuspicious[4], 15, Dntr);


                    // There are five user-defined inauspicious days, in groups of four cells
                    // starting at 5, 9, 13, 17 and 21, using slots 96 to 100. They follow the
                    // auspicious layout, with cell 25 in the role of cell 30.
                    if (mmInAuspicious[5] != 4)

                    {
                        int month = mmInAuspicious[6];
                        var tithi = mmInAuspicious[8];

                        if (mmInAuspicious[25] == 0)

                        {
                            if (mmInAuspicious[7] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmInAuspicious[7] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)

                            apx(mmInAuspicious[5], 96, Dntr);
                    }

                    if (mmInAuspicious[9] != 4)

                    {
                        int month = mmInAuspicious[10];
                        var tithi = mmInAuspicious[12];

                        if (mmInAuspicious[25] == 0)

                        {
                            if (mmInAuspicious[11] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmInAuspicious[11] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)

                            apx(mmInAuspicious[9], 97, Dntr);
                    }

                    if (mmInAuspicious[13] != 4)

                    {
                        int month = mmInAuspicious[14];
                        var tithi = mmInAuspicious[16];

                        if (mmInAuspicious[25] == 0)

                        {
                            if (mmInAuspicious[15] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmInAuspicious[15] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)

                            apx(mmInAuspicious[13], 98, Dntr);
                    }

                    if (mmInAuspicious[17] != 4)

                    {
                        int month = mmInAuspicious[18];
                        var tithi = mmInAuspicious[20];

                        if (mmInAuspicious[25] == 0)

                        {
                            if (mmInAuspicious[19] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmInAuspicious[19] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)

                            apx(mmInAuspicious[17], 99, Dntr);
                    }

                    if (mmInAuspicious[21] != 4)

                    {
                        int month = mmInAuspicious[22];
                        var tithi = mmInAuspicious[24];

                        if (mmInAuspicious[25] == 0)

                        {
                            if (mmInAuspicious[23] == 1)

                            {
                                month--;

                                if (month < 0) month = 11;

                                tithi = (byte) (tithi + 15);
                            }
                        }
                        else if (mmInAuspicious[23] == 1)

                        {
                            tithi = (byte) (tithi + 15);
                        }

                        if (MuhurtaArray[Dntr].Mah == month && MuhurtaArray[Dntr].Tithi == tithi)

                            apx(mmInAuspicious[21], 100, Dntr);
                    }
                }

                // vastu special

                if (mmVastuSpecial[4] != 4)

                {
                    // Each of aqr, aqs and aqt receives both nakshatra columns, 1 and 2, of the
                    // row. Each test has its own enable cell and its own slot (22, 23 and 24).
                    if (mmVastuSpecial[0] != 4)

                        if (aqr(MuhurtaArray[Dntr].Nakshatra[1], MuhurtaArray[Dntr].Nakshatra[2]))

                            apx(mmVastuSpecial[0], 22, Dntr);

                    if (mmVastuSpecial[1] != 4)

                        if (aqs(MuhurtaArray[Dntr].Nakshatra[1], MuhurtaArray[Dntr].Nakshatra[2]))

                            apx(mmVastuSpecial[1], 23, Dntr);

                    if (mmVastuSpecial[2] != 4)

                        if (aqt(MuhurtaArray[Dntr].Nakshatra[1], MuhurtaArray[Dntr].Nakshatra[2]))

                            apx(mmVastuSpecial[2], 24, Dntr);

                    // Within the vastu group, the AgniBaan flag reports to slot 114.
                    if (mmVastuSpecial[3] != 4)

                        if (MuhurtaArray[Dntr].AgniBaan == 1)

                            apx(mmVastuSpecial[3], 114, Dntr);
                }

                // The MrityuBaan flag needs both the vivah group gate (cell 4) and its own cell 3
                // to be enabled before it reports to slot 113.
                if (mmVivahSpecial[4] != 4)

                    if (mmVivahSpecial[3] != 4)

                        if (MuhurtaArray[Dntr].MrityuBaan == 1)

                            apx(mmVivahSpecial[3], 113, Dntr);
            }

            // This call runs once after all rows are scored, and only when vivah cells 0 and 4 are
            // both enabled.
            if (mmVivahSpecial[0] != 4)

                if (mmVivahSpecial[4] != 4)

                    aqg();
        }

        /// <summary>
        /// Converts "H:M" or "H:M:S" text into decimal hours; for example, "06:30:36" gives 6 + 0.5
        /// + 0.01 = 6.51. Parsing follows the current culture, and text without a colon throws at
        /// index 1.
        /// </summary>
        private double TimeToFloat(string timeHms)
        {
            string[] mtimearr;


            mtimearr = timeHms.Split(':');


            if (mtimearr.Length == 2)

                return System.Convert.ToDouble(mtimearr[0]) + System.Convert.ToDouble(mtimearr[1]) / 60;

            return System.Convert.ToDouble(mtimearr[0]) + System.Convert.ToDouble(mtimearr[1]) / 60 +
                   System.Convert.ToDouble(mtimearr[2]) / 3600;
        }

        /// <summary>
        /// Sets FlagReject to 3 on rows 1 to count whose span does not overlap a daily window. A
        /// row's span runs from the previous row's clock time to its own. A row that already has
        /// FlagReject 1 keeps it. The window bounds go into the shared fields MuFt and MuTt, both
        /// in hours.
        /// </summary>
        private void RejectOutsideWindow(int count, string fromSpec, string toSpec)
        {
            double mFromTime, mToTime = 0;
            // Row 0 only supplies the start of row 1's span; it is never tested.
            mFromTime = TimeToFloat(TimeStr(MuhurtaArray[0].MuDayNum));

            for (ushort gg = 1; gg <= count; gg++)

            {
                double gmd = MuhurtaArray[gg].MuDayNum;
                // Both specs need at least two characters, because Substring(0, 2) throws on
                // shorter text.
                var strmd = fromSpec.Substring(0, 2).ToUpper();
                string stmdd;


                if (strmd == "SR" || strmd == "SS")

                {
                    if (strmd == "SR")
                    {
                        MuFt = TimeToFloat(TimeStr(astronomy.SunRise((IntegerPart(gmd) + 0.5))));
                        // Any text after "SR" or "SS" is read as a whole number of hours. For
                        // example, "SR+2" puts the window start two hours after sunrise.
                        if (fromSpec.Length > 2)
                            MuFt = MuFt + System.Convert.ToInt16(fromSpec.Substring(2).Trim());
                    }
                    else if (strmd == "SS")
                    {
                        MuFt = TimeToFloat(TimeStr(astronomy.SunSet((IntegerPart(gmd) + 0.5))));
                        if (fromSpec.Length > 2)
                            MuFt = MuFt + System.Convert.ToInt16(fromSpec.Substring(2).Trim());
                    }
                }
                else
                {
                    // A from spec that is not SR or SS falls back to sunrise, with no offset.
                    MuFt = TimeToFloat(TimeStr(astronomy.SunRise((IntegerPart(gmd) + 0.5))));
                }


                stmdd = toSpec.Substring(0, 2).ToUpper();


                if (stmdd == "SS" || stmdd == "SR")

                {
                    if (stmdd == "SR")
                    {
                        // An SR end uses the next day's sunrise (1.6 days on from the day number)
                        // and adds 24 hours, so the window runs past midnight.
                        MuTt = TimeToFloat(TimeStr(astronomy.SunRise((IntegerPart(gmd) + 1.6)))) + 24;
                        if (toSpec.Length > 2)
                            MuTt = MuTt + System.Convert.ToInt16(toSpec.Substring(2).Trim());
                    }
                    else if (stmdd == "SS")
                    {
                        MuTt = TimeToFloat(TimeStr(astronomy.SunSet((IntegerPart(gmd) + 0.5))));
                        if (toSpec.Length > 2)
                            MuTt = MuTt + System.Convert.ToInt16(toSpec.Substring(2).Trim());
                    }
                }
                else
                {
                    // A to spec that is not SR or SS falls back to the next sunrise, in the same
                    // way as an SR end.
                    MuTt = TimeToFloat(TimeStr(astronomy.SunRise((IntegerPart(gmd) + 1.6)))) + 24;
                }


                mToTime = TimeToFloat(TimeStr(MuhurtaArray[gg].MuDayNum));

                // If a row's clock time is lower than the previous one on the same weekday, 24
                // hours are added to it. If the weekday has changed, the start is instead reduced
                // to modulo 24.
                if (MuhurtaArray[gg].Vaar == MuhurtaArray[gg - 1].Vaar && mToTime < mFromTime)
                    mToTime = mToTime + 24;
                else if (MuhurtaArray[gg].Vaar != MuhurtaArray[gg - 1].Vaar && mToTime < mFromTime)
                    mFromTime = Astronomy.Modulo(mFromTime, 24);


                // A row is rejected only if all three overlap tests fail. For example, with a
                // window from 6.0 to 18.2 and a span from 19.0 to 20.5, the span end is outside
                // the window and neither window bound lies inside the span, so FlagReject becomes
                // 3.
                if (!(mToTime > MuFt && mToTime < MuTt))
                    if (!(MuFt > mFromTime && MuFt < mToTime))
                        if (!(MuTt > mFromTime && MuTt < mToTime))
                            if (MuhurtaArray[gg].FlagReject != 1)
                                MuhurtaArray[gg].FlagReject = 3;

                // The end of this row's span becomes the start of the next row's span.
                mFromTime = mToTime;
            }
        }


        /// <summary>
        /// Returns a time of day in hours, from 0 up to 24, computed from the sign's start degree
        /// shifted by ActiveSet.Dayan, the latitude Mlat and the longitude Mlongi. The final step
        /// subtracts the offset between the longitude (in hours) and Zone, and also subtracts
        /// Input.TCor.
        /// </summary>
        private double SignRiseTime(DateTime mtime, int sign)
        {
            var mday = mtime.Day;
            var mmonth = mtime.Month;
            var myear = mtime.Year;
            var signDeg = sign * 30.0;

            var d1 = 0.0;
            var dayNum1 = 0.0;

            // A DateTime always has a month from 1 to 12 and a day from 1 to 31, so this branch
            // always runs.
            if (mmonth > 0 && mmonth < 13 && mday > 0 && mday < 32)

            {
                var da = mmonth - 1;

                // The day count from 1980 adds a leap day for every four years. Years before 1980
                // use the truncated quotient, and years up to 1900 get one extra day.
                var mof = myear - 1980;

                double LpDay = System.Convert.ToInt32(IntegerPart((mof + 3) / 4.0));

                if (mof < 0)

                    LpDay = System.Convert.ToInt32(IntegerPart(mof / 4.0));


                if (myear <= 1900)

                    LpDay = LpDay + 1;


                var gab = 365.0 * mof + LpDay;


                d1 = System.Convert.ToInt32(mday);

                // d1 becomes the day of the year by adding the lengths of the months before
                // mtime's month to the day.
                for (var ic = 1; ic <= da; ic++)

                    d1 = d1 + DateTime.DaysInMonth(myear, ic);


                dayNum1 = d1 + gab;
            }


            var c1 = (29218.5 + dayNum1) / 36525.0;

            double c4 = mtime.Year;

            // These two factors convert degrees to radians and radians to degrees.
            var lpara = 0.01745329277777778;
            var mPara = 57.29577866666166;

            var c2 = Astronomy.Modulo(signDeg + GlobalFunction.ActiveSet.Dayan, 360.0);
            var c6 = 23.4522944 - 0.0130125 * c1;
            var bet2 = Mlat.StrDeg() * lpara;
            // Right ascension, using the obliquity c6. The atan result is only valid in one
            // half-circle, so longitudes between 90 and 270 degrees get π added.
            var c31 = System.Math.Atan(System.Math.Tan(c2 * lpara) * System.Math.Cos(c6 * lpara));


            if (c2 > 90 && c2 < 270)

                c31 = c31 + System.Math.PI;

            // d10 is the sine of the declination. di turns it into a tangent, and di2 multiplies
            // that by the tangent of the latitude. A product with an absolute value of 1 or more
            // makes a square root here return NaN.
            var d10 = System.Math.Sin(c2 * lpara) * System.Math.Sin(c6 * lpara);
            var di = d10 / System.Math.Sqrt(1 - d10 * d10);

            var di2 = di * System.Math.Tan(bet2);

            var di3 = System.Math.Atan(di2 / System.Math.Sqrt(1 - di2 * di2));

            // GC3 is the right ascension minus the ascensional difference, less 90 degrees,
            // expressed in hours. GC4 is the longitude in hours.
            var GC3 = ((c31 - di3) * mPara - 90.0) / 15.0;

            var GC4 = Mlongi.StrDeg() / 15.0;

            // This repeats the day count from 1980 for the year alone, so that the sidereal base
            // for the year can be worked out independently of the day.
            var c3 = c4 - 1980.0;

            double di8 = IntegerPart((c3 + 3.0) / 4.0);

            if (c3 < 0)

                di8 = IntegerPart(c3 / 4.0);


            if (c4 <= 1900)

                di8 = di8 + 1;

            var di9 = 365.0 * c3 + di8;

            var mh1 = 17.411472 - di9 / 365.2422 * 24.0;

            var mh10 = Astronomy.Modulo(mh1, 24);

            var stime = (GC3 + GC4 * 0.002738 + mh10 - d1 * 0.0657098) / 1.002738;

            // The fraction of whole days in stime is corrected and the local offset is removed.
            // Modulo 24 then keeps the returned hour on the clock.
            var stime1 = Astronomy.Modulo(
                System.Math.Floor(stime / 24) * 0.0657098 / 1.002738 + stime -
                ((Mlongi.StrDeg() - Zone) / 15.0 + Input.TCor), 24);

            return stime1;
        }


        /// <summary>
        /// Formats the absolute value of an angle, so a negative angle prints like a positive one.
        /// For example, 12.759 gives 12 degrees, 45 minutes and 32 seconds: "12:45:32" when
        /// OptCalculationMode is on, otherwise "12:46".
        /// </summary>
        public string MyDegStr(double mDeg)
        {
            var md = System.Math.Abs(mDeg);
            var ad1 = astronomy.IntegerPart(md);
            var md1 = md - ad1;
            md1 = (md1 + 0.0) * 60;
            var sd = astronomy.IntegerPart(md1);

            var sd1 = md1 - sd;

            sd1 = sd1 * 60.0;

            var sd2 = astronomy.IntegerPart(sd1);

            // In this mode, seconds above 59 carry into minutes, and minutes above 59 carry into
            // degrees.
            if (GlobalFunction.OptCalculationMode)

            {
                if (sd2 > 59)

                {
                    sd += 1;
                    if (sd > 59)
                    {
                        ad1 += 1;
                        sd -= 60;
                    }

                    sd2 -= 60;
                }


                // The 00 format pads each part to two digits; a value of 100 or more prints in
                // full.
                return $"{(int) ad1:00}:{(int) sd:00}:{(int) sd2:00}";
            }

            // In the short form, more than 30 seconds rounds the minutes up, carrying into degrees
            // when needed.
            if (sd2 > 30)

            {
                sd += 1;
                if (sd > 59)
                {
                    ad1 += 1;
                    sd -= 60;
                }
            }


            return $"{(int) ad1:00}:{(int) sd:00}";
        }
    }
}
