/*
 * Builds the Ashtakavarga tables in ActiveSet from the sign positions of the planets. A rule table
 * lists, for each planet and each of its eight contributors, the sign offsets that get a bindu,
 * and these are marked into PPOS. Per-planet and per-sign totals then feed SarvAshtak. The trikona
 * step removes the smallest value of each sign triangle, and the ekadhipatya step reduces paired
 * signs according to which signs hold planets. The reduced points are weighted into RASHIPINDA,
 * GRAHAPINDA and SHODYAPINDA; each stage reads the one before it through ActiveSet, so the loops
 * must stay in this order.
 */
using System;
using static DallaRa.GlobalFunction;

namespace DallaRa
{
public partial class Astronomy
    {
        #region  Ashtak Varga

        //ASHTAK VARGA CALC
        internal bool CalcAshtakVarga()
        {
            #region Ashtak Varga tables
            // 0 = Parashara table, otherwise Jaimini table

            SByte[] E = null;
            SByte[] N = null;
            // Holds the sign (1 to 12) of each contributor, read at indices 0 to 7 when marking
            // bindus; in the rasi mode it is replaced by the ActiveSet.Rasi array itself instead
            // of being filled.
            byte[] x=new byte[13];
            byte i; 
            byte j;
            byte k;
            int iKBhava;
            int di;

            // Any exception inside this block is caught and ignored, and the method still sets the
            // completion flag and returns true afterwards.
            try
            {
                // All output tables are cleared first because later stages add with +=
                // (Ekadhipatya column 13 and the three pinda arrays) and only some cells are
                // rewritten, so values from a previous chart would otherwise remain.
                for (i = 0; i < ActiveSet.PPOS.Length; i++)
                {
                    for (j = 0; j < ActiveSet.PPOS[i].Length; j++)
                    {
                        for (k = 0; k < ActiveSet.PPOS[i][j].Length; k++)
                        {
                            ActiveSet.PPOS[i][j][k] = 0;
                        }
                    }
                }

                for (iKBhava = 0; iKBhava < ActiveSet.SarvAshtak.Length; iKBhava++)
                {
                    for (di = 0; di < ActiveSet.SarvAshtak[iKBhava].Length; di++)
                    {
                        ActiveSet.SarvAshtak[iKBhava][di] = 0;
                    }
                }

                // Rows 0 to 7 are planets and row 8 holds the sums across planets; column 13 holds
                // each row's total, so columns 0 to 13 are all cleared.
                for (k = 0; k < 10; k++)
                {
                    for (i = 0; i < 14; i++)
                    {
                        ActiveSet.Trikona[k, i] = 0;
                        ActiveSet.Ekadhipatya[k, i] = 0;
                    }
                }

                for (k = 0; k < 10; k++)
                {
                    ActiveSet.RASHIPINDA[k] = 0;
                    ActiveSet.GRAHAPINDA[k] = 0;
                    ActiveSet.SHODYAPINDA[k] = 0;
                }



                /* Database for Ashtak Varga construction
                 *   Each group holds the offsets (0-11) from the contributor's rasi where a bindu is marked.
                 */
                if (ActiveSet.OptAstPaddhatiType == 0)
                {               //Parasara classical
                    // Groups are read strictly in order, eight contributors for each of planets 0
                    // to 7, so exactly 64 groups ended by -1 are consumed; an extra or missing -1
                    // shifts the rules of every later planet.
                    E = new SByte[]{ 2, 5, 9, 10, -1, 2, 3, 5, 9, 10, 11,
                                    -1, 2, 5, 9, 10, -1, 0, 2, 5, 9, 10, -1,
                                     0, 1, 3, 5, 7, 9, 10, -1,0,1,3,4,5,6,8,
                                     9, 10, -1,0,1,2,3,4,7,8,10,-1,0, 2, 3,
                                    5, 9, 10, -1, 2, 3, 5, 9, 10, 11, -1, 0, 1,
                                     3, 6, 7, 8, 9, 10, -1, 2, 5, 9, 10, -1, 0, 1,
                                     3, 6, 7, 8, 9, 10, -1, 2, 4, 5, 8, 9, 10, 11, -1,
                                     4, 5, 8, 10, -1, 5, 6, 11, -1, 0, 1, 3, 6, 7, 8, 9,10,-1,
                                     2, 5, 9, 10, -1,2, 5, 6, 7, 9, 10, -1, 0, 2, 5, 6, 9, 10,
                                    -1, 1,2,4,5,8,9,10,-1, 0, 2, 3,4,6,7,9,10,-1,0,3,6,7,
                                    9, 10, 11,-1,2,3,4,6,8,9,10,-1, 2,4,5,10,-1,0,2,5,
                                    9, 10,-1,2,4,5,9,10,-1, 2,5,10,-1,0,1,3,6,7,9,10,-1,2,
                                    4,5,10,-1,5,9,10,11,-1,5,7,10,11,-1,0,3,6,7,8,9,10,-1,0,1,
                                    3,5,7,9,10,-1, 4,5,8,10,11,-1,1,3,5,7,9,10,-1,0,1,3,6,7,8,9,10,
                                    -1,0,2,4,5,8,9,10,11,-1,5,7,10,11,-1,0,1,2,3,4,7,8,10,-1,0,1,
                                    3,6,7,8,9,10,-1,0,1,3,4,5,6,8,9,10,-1,0,1,2,3,
                                    6,7,8,9,10,-1,1,4,6,8,10,-1,0,1,3,6,7,9,10,-1,0,
                                    1,3,4,5,8,9,10,-1,0,1,2,3,6,7,9,10,-1,1,4,5,8,
                                    9,10,-1,2,4,5,11,-1,0,1,2,3,4,7,8,10,-1,7,10,11,-1,0,1,2,
                                    3,4,7,8,10,11,-1,2,4,5,8,10,11,-1,2,4,5,8,10,-1,4,7,8,9,
                                    10,-1,0,1,2,3,4,7,8,9,10,-1, 2,3,4,7,8,9,10,-1,0,2,3,
                                    5,9,10,-1,0,1,3,6,7,9,10,-1,2,5,10,-1,2,4,5,9,
                                    10,11,-1,5,7,8,9,10,11,-1,4,5,10,11,-1,5,10,11,-1,
                                    2,4,5,10,-1};
                }
                else
                {                                     //Jaimini
                    // Read by the same walk as the classical table, so it must keep the same
                    // 64-group, planet-then-contributor layout.
                    N = new SByte[]{ 2, 5, 9, 10, -1, 2, 3, 5, 9, 10, 11, -1,
                             2, 5, 9, 10, 11, -1, 0, 2, 5, 9, 10, -1, 0, 1, 3, 5, 7, 9, 10, -1, 0, 1, 3, 4, 5, 6, 8, 9, 10, -1,
                             0, 1, 2, 3, 4, 7, 8, -1, 0, 2, 3, 5, 9, 10, -1, 2, 3, 5, 9, 10, 11, -1, 0, 1, 3, 6, 7, 8, 9, 10, -1,
                             2, 5, 9, 10, -1, 0, 1, 3, 6, 7, 8, 9, 10, -1, 2, 4, 5, 8, 9, 10, 11, -1, 4, 5, 8, 10, -1, 5, 6, 11, -1,
                             0, 1, 3, 6, 7, 8, 9, 10, -1, 2, 5, 9, 10, -1, 2, 5, 6, 7, 9, 10, -1, 0, 2, 5, 6, 8, 9, 10, -1, 1, 2, 4, 5, 9, 10, -1,
                             0, 2, 3, 4, 6, 7, 9, 10, -1, 0, 1, 3, 6, 7, 9, 10, -1, 2, 3, 4, 6, 8, 9, 10, -1, 2, 4, 5, 10, -1,
                             0, 2, 5, 9, 10, -1, 2, 4, 5, 9, 10, -1, 2, 5, 10, -1, 0, 1, 3, 6, 7, 9, 10, -1, 2, 4, 5, 10, -1, 5, 9, 10, 11, -1,
                             5, 7, 10, 11, -1, 0, 3, 6, 7, 8, 9, 10, -1, 0, 1, 3, 5, 7, 9, 10, -1, 4, 5, 8, 10, 11, -1, 1, 3, 5, 7, 9, 10, -1,
                             0, 1, 3, 6, 7, 8, 9, 10, -1, 0, 2, 4, 5, 8, 9, 10, 11, -1, 5, 7, 10, 11, -1,
                            0, 1, 2, 3, 4, 7, 8, 10, -1, 0, 1, 3, 6, 7, 8, 9, 10, -1, 0, 1, 3, 4, 5, 6, 8, 9, 10, -1, 0, 1, 2, 3, 6, 7, 8, 9, 10, -1,
                            1, 4, 6, 8, 10, -1, 0, 1, 3, 6, 7, 9, 10, -1, 0, 1, 3, 4, 5, 8, 9, 10, -1, 0, 1, 2, 3, 6, 7, 9, 10, -1, 1, 4, 5, 8, 9, 10, -1,
                            2, 4, 5, 11, -1, 0, 1, 2, 3, 4, 7, 8, 10, -1, 7, 10, 11, -1, 0, 1, 2, 3, 4, 7, 8, 10, 11, -1,
                            2, 3, 5, 8, 10, 11, -1, 2, 4, 5, 8, 10, -1, 4, 7, 8, 9, 10, -1, 0, 1, 2, 3, 4, 7, 8, 9, 10, -1,
                            2, 3, 4, 7, 8, 9, 10, -1, 0, 2, 3, 5, 9, 10, -1, 0, 1, 3, 6, 7, 9, 10, -1, 2, 5, 10, -1, 2, 4, 5, 9, 10, 11, -1,
                            5, 7, 8, 9, 10, 11, -1, 4, 5, 10, 11, -1, 5, 10, 11, -1, 2, 4, 5, 10, -1};
                }

                // Read two at a time as sign pairs: (1,8), (2,7), (3,6), (9,12) and (10,11).
                byte[] counter = new byte[] { 1, 8, 2, 7, 3, 6, 9, 12, 10, 11 };    /*for ekadhipatya*/
                // Indexed by sign 1 to 12; entry 0 is never read.
                byte[] MP = new byte[] { 0, 7, 10, 8, 4, 10, 5, 7, 8, 9, 5, 11, 12 }; /* Multiplier for rashi pinda */
                // Indexed by planet number 1 to 7 in the graha pinda loop; entry 0 is never read.
                byte[] PD = new byte[] { 0, 5, 5, 8, 5, 10, 7, 5 };                 /*multiplier for planet pinda*/
                #endregion
                /* The above database table entries mean:
                 *  For Ashtak Varga of each planet we take bindus from 
                 * 8 contributors, one group per contributor,
                 * each group ended by -1.
                 */

                bool AshtakVargaDateFlag = ActiveSet.OptAshtakVarga;
                #region PIN 
                short hIdx;// loop index
                int i3;//bindu count
                short hs;//sign index
                                               
                int Pno;//planet number
                short Sno;//contributor number
                int itr;//table index

                int Scount;//total count for calc
                int Pcount;//total count for sarvashtak
                bool Pind3;//flag
                bool Pind8;//skip first planet
                int Pidx; //bindu total
                House_KP House_KP_Obj = new House_KP();
                #endregion

                // OptAstHouse chooses the contributor signs: 0 takes the planets' rasi signs, 1
                // takes the chalit signs that CalcChalitPlanets fills, and any other value derives
                // signs from the KP cusp placement.
                if (ActiveSet.OptAstHouse == 0)
                { 
                    x = ActiveSet.Rasi;
                }
                else
                {
                    if (ActiveSet.OptAstHouse == 1)
                    {
                        House_KP_Obj.CalcChalitPlanets();

                        for (hIdx = 0; hIdx < 13; hIdx++)
                        {
                            x[hIdx] = House_KP_Obj.ChalitRasi[(int)hIdx];
                        }
                    }
                    else
                    {
                        House_KP_Obj.KP_Cuspal_Chart();
                        
                        for (hIdx = 0; hIdx < 13; hIdx++)
                        {
                            // Adds the planet's cusp placement to the sign of cusp 1 (its
                            // longitude divided by 30, floored), reduces with MOD against 12, and
                            // a result of 0 is mapped to 12. Example: placement 4 with cusp 1 at
                            // 95 degrees gives 4 + 3 = 7.
                            x[hIdx] = (byte)Modulo(ActiveSet.PlanetIncusp[hIdx] + System.Math.Floor(ActiveSet.Cusp[1] / 30d), 12d);
                            if (x[hIdx] == 0)
                                x[hIdx] = 12;
                        }
                    }
                }                
                // Scount is the possible bindu total of one planet over 12 signs (8 × 12 = 96, or
                // 7 × 12 = 84), and Pcount is the possible total of one sign over all planets (8 ×
                // 8 = 64, or 7 × 8 = 56). With the option on, Pind8 drops planet 0 from every sum
                // from SarvAshtak onward.
                if (AshtakVargaDateFlag == false)
                {
                    Scount = 96; Pcount = 64;
                    Pind3 = false; Pind8 = false;
                }
                else
                {
                    Scount = 84;
                    Pcount = 56;
                    Pind3 = true;
                    Pind8 = true; 
                }
                // itr walks the whole table once across both loops and is never reset, so table
                // group k belongs to planet k / 8 and contributor k % 8. All eight planets are
                // marked even when Pind8 is set.
                itr = 0;
                for (Pno = 0; Pno <= 7; Pno++)
                {
                    Pidx = 0;
                    for (Sno = 0; Sno <= 7; Sno++)
                    {
                        i3 = 0;
                        if (ActiveSet.OptAstPaddhatiType == 0)
                        {  //classical parasara
                            
                            while (E[itr] != -1)
                            {
                                // Offset 0 is the contributor's own sign. Example: a contributor
                                // in sign 5 with offset 9 gives (9 + 5 - 1) % 12 + 1 = 2, wrapping
                                // past 12.
                                hs = System.Convert.ToInt16( (E[itr++] + x[Sno] - 1) % 12 + 1);
                                ActiveSet.PPOS[Pno][Sno][hs] = 1;
                                i3++;
                            }
                        }
                        else
                        {
                            while (N[itr] != -1)
                            {                                
                                // Uses the same wrap-around as the classical branch.
                                hs = System.Convert.ToInt16( (N[itr++] + x[Sno] - 1) % 12 + 1);//Jaimini
                                ActiveSet.PPOS[Pno][Sno][hs] = 1;
                                i3++;
                            }
                        }
                        // Steps over the -1 terminator so that the next contributor starts at its
                        // first offset.
                        itr++;
                        // Columns 1 to 12 of a contributor row hold 0/1 marks, and column 13 holds
                        // its bindu count.
                        ActiveSet.PPOS[Pno][Sno][13] = (short)i3; /* PPOS by Ashtakvarga for invidual planets */
                        Pidx += i3;
                    }
                    // Rows 8 and 9 of each planet hold totals; column 13 gets the planet's bindus
                    // and the shortfall from Scount. Example: 48 bindus with Scount 96 leaves 48
                    // in row 9.
                    ActiveSet.PPOS[Pno][8][13] = (short)Pidx;
                    ActiveSet.PPOS[Pno][9][13] = (short)(Scount - Pidx);
                }
                for (Pno = 0; Pno <= 7; Pno++)
                {
                    /*PPOS total of positive points, total of negative points*/
                    for (hs = 1; hs <= 12; hs++)
                    {
                        i3 = 0;
                        for (Sno = 0; Sno <= 7; Sno++)
                        {
                            i3 += ActiveSet.PPOS[Pno][Sno][hs];
                        }
                        // For each sign, row 8 counts the contributors that gave a bindu and row 9
                        // the rest of the eight; five marks give 5 and 3.
                        ActiveSet.PPOS[Pno][8][hs] = (short)i3;
                        ActiveSet.PPOS[Pno][9][hs] = (short)(8 - i3);
                    }
                } 
                // Copies each planet's per-sign totals, including column 13, into SarvAshtak;
                // planet 0's row stays zero when Pind8 is set.
                for (Pno=Pind8 ? 1 : 0; Pno <= 7; Pno++)
                {
                    for (hs = 1; hs <= 13; hs++)
                    {
                        ActiveSet.SarvAshtak[Pno][hs] = ActiveSet.PPOS[Pno][8][hs];
                    }
                }
                for (hs = 1; hs <= 13; hs++)
                {
                    i3 = 0;
                    for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                    {
                        i3 += ActiveSet.SarvAshtak[Pno][hs];
                    }
                    // Row 8 is the combined chart for each sign; row 9 is the shortfall from
                    // Pcount.
                    ActiveSet.SarvAshtak[8][hs] = i3;
                    ActiveSet.SarvAshtak[9][hs] = Pcount - i3;
                }
                // Column 13 of row 9 is recomputed against the capacity of the whole chart,
                // because the loop above wrote Pcount minus the grand total there. Example: Pcount
                // 64 and a total of 337 give 768 - 337 = 431.
                ActiveSet.SarvAshtak[9][13] = Pcount * 12 - ActiveSet.SarvAshtak[8][13];
                // Trikona reduction: signs Sno, Sno + 4 and Sno + 8 form one triangle, and the
                // smallest of the three is subtracted from each, so at least one of them becomes
                // 0. Example: 4, 6 and 3 become 1, 3 and 0. Scount is reused here to hold the
                // minimum.
                for ( Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                {
                    i3 = 0;
                    for (Sno = 1; Sno <= 4; Sno++)
                    {
                        Scount = ActiveSet.SarvAshtak[Pno][Sno];
                        if (ActiveSet.SarvAshtak[Pno][Sno + 4] < Scount) Scount = ActiveSet.SarvAshtak[Pno][Sno + 4];
                        if (ActiveSet.SarvAshtak[Pno][Sno + 8] < Scount) Scount = ActiveSet.SarvAshtak[Pno][Sno + 8];
                        for (hs = Sno; hs <= 12; hs += 4)
                        {
                            ActiveSet.Trikona[Pno, hs] = ActiveSet.SarvAshtak[Pno][hs] - Scount;
                            i3 += ActiveSet.Trikona[Pno, hs];
                        }
                    }
                    // Column 13 keeps the planet's total after reduction.
                    ActiveSet.Trikona[Pno, 13] = i3;
                }
                for ( Sno = 1; Sno <= 13; Sno++)
                {
                    i3 = 0;
                    for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                    {
                        i3 += ActiveSet.Trikona[Pno, Sno];
                    }
                    // Row 8 sums the reduced values of the included planets, with column 13
                    // included.
                    ActiveSet.Trikona[8, Sno] = i3;
                }
                // Ekadhipatya starts from the trikona values of signs 1 to 12; column 13 is not
                // copied and is summed again below.
                for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                {
                    i3 = 0;
                    for (hs = 1; hs <= 12; hs++)
                    {
                        ActiveSet.Ekadhipatya[Pno, hs] = ActiveSet.Trikona[Pno, hs]; /*Ekadhipatya Sodhana*/
                    }
                    for (Sno = 1; Sno <= 5; Sno++) /*pairs of rasis with the same lord*/
                    {
                        // itr and Scount are reused here as the two sign numbers of the current
                        // pair.
                        itr = counter[Sno * 2 - 2];
                        Scount = counter[Sno * 2 - 1];
                        // A pair is changed only when both of its signs still have points after
                        // the trikona step.
                        if (ActiveSet.Ekadhipatya[Pno, itr] != 0 && ActiveSet.Ekadhipatya[Pno, Scount] != 0)
                        {
                            // AshtakVargaDateFlag and Pind3 are reused to mean that the first or
                            // the second sign is occupied, checked against the signs of planets 1
                            // to 7 in ActiveSet.Rasi whatever OptAstHouse chose; their option
                            // meanings are lost from here on. When both signs are occupied,
                            // nothing changes.
                            AshtakVargaDateFlag = false;
                            Pind3 = false;
                            for (hs = 1; hs <= 7; hs++)
                            {
                                if (ActiveSet.Rasi[hs] == itr) AshtakVargaDateFlag = true;
                                if (ActiveSet.Rasi[hs] == Scount) Pind3 = true;
                            }
                            if (AshtakVargaDateFlag == false || Pind3 == false)
                            {
                                if ((AshtakVargaDateFlag == false) && (Pind3 == false)) 
                                {
                                    // Neither sign occupied: equal values both become 0. Otherwise
                                    // the larger one is reduced, by subtracting the smaller under
                                    // the Jaimini table (type 1) or by setting it to the smaller
                                    // otherwise. Example: 2 and 5 become 2 and 3 under Jaimini, or
                                    // 2 and 2 under classical.
                                    if (ActiveSet.Ekadhipatya[Pno, itr] == ActiveSet.Ekadhipatya[Pno, Scount])
                                    {
                                        ActiveSet.Ekadhipatya[Pno, itr] = 0;
                                        ActiveSet.Ekadhipatya[Pno, Scount] = 0;
                                    }
                                    else
                                    {
                                        if (ActiveSet.Ekadhipatya[Pno, itr] < ActiveSet.Ekadhipatya[Pno, Scount])
                                        {
                                            if (ActiveSet.OptAstPaddhatiType == 1) /*for jaimani*/
                                                ActiveSet.Ekadhipatya[Pno, Scount] -= ActiveSet.Ekadhipatya[Pno, itr];
                                            else
                                                ActiveSet.Ekadhipatya[Pno, Scount] = ActiveSet.Ekadhipatya[Pno, itr];
                                        }
                                        else
                                        {
                                            if (ActiveSet.OptAstPaddhatiType == 1) /*for jaimani*/
                                                ActiveSet.Ekadhipatya[Pno, itr] -= ActiveSet.Ekadhipatya[Pno, Scount];
                                            else
                                                ActiveSet.Ekadhipatya[Pno, itr] = ActiveSet.Ekadhipatya[Pno, Scount];
                                        }
                                    }
                                }
                                else
                                {
                                    // Only the first sign occupied: the second sign is reduced the
                                    // same way when it is the larger, else set to 0, and the
                                    // occupied sign keeps its value. Example: 4 occupied and 3
                                    // empty give 4 and 0.
                                    if (AshtakVargaDateFlag == true) 
                                    {
                                        if (ActiveSet.Ekadhipatya[Pno, itr] < ActiveSet.Ekadhipatya[Pno, Scount])
                                        {
                                            if (ActiveSet.OptAstPaddhatiType == 1) /*for jaimani*/
                                                ActiveSet.Ekadhipatya[Pno, Scount] -= ActiveSet.Ekadhipatya[Pno, itr];
                                            else
                                                ActiveSet.Ekadhipatya[Pno, Scount] = ActiveSet.Ekadhipatya[Pno, itr];
                                        }
                                        else
                                            ActiveSet.Ekadhipatya[Pno, Scount] = 0;
                                    }
                                    else
                                    {
                                        // Mirror case with only the second sign occupied, so the
                                        // first sign is the one reduced or set to 0.
                                        if (ActiveSet.Ekadhipatya[Pno, Scount] < ActiveSet.Ekadhipatya[Pno, itr])
                                        {
                                            if (ActiveSet.OptAstPaddhatiType == 1) /*for jaimani*/
                                                ActiveSet.Ekadhipatya[Pno, itr] -= ActiveSet.Ekadhipatya[Pno, Scount];
                                            else
                                                ActiveSet.Ekadhipatya[Pno, itr] = ActiveSet.Ekadhipatya[Pno, Scount];
                                        }
                                        else
                                            ActiveSet.Ekadhipatya[Pno, itr] = 0;
                                    }
                                }

                            }
                        }
                    }
                    // Adds onto column 13, which depends on the clearing at the top of the method.
                    for (hs = 1; hs <= 12; hs++)
                    {
                        ActiveSet.Ekadhipatya[Pno, 13] += ActiveSet.Ekadhipatya[Pno, hs];
                    }
                }
                for (hs = 1; hs <= 13; hs++)
                {
                    i3 = 0;
                    for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                    {
                        i3 += ActiveSet.Ekadhipatya[Pno, hs];
                    }
                    // Row 8 is the per-sign sum of the included planets.
                    ActiveSet.Ekadhipatya[8, hs] = i3;
                }

                for (hs = 1; hs <= 12; hs++)
                {
                    for (Pno =Pind8 ? 1 : 0; Pno <= 7; Pno++)
                    {
                        // Rashi pinda weights each sign's reduced points by MP for that sign.
                        // Example: 3 points in sign 1 add 3 × 7 = 21.
                        ActiveSet.RASHIPINDA[Pno] += ActiveSet.Ekadhipatya[Pno, hs] * MP[hs];
                    }
                }
                for (hs = 1; hs <= 7; hs++)
                {
                    for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                    {
                        // Graha pinda takes the reduced points in the sign held by planet hs and
                        // weights them by PD[hs]. Example: planet 3 in sign 4 with 2 points adds 2
                        // × 8 = 16. Rasi values serve as column indices here.
                        ActiveSet.GRAHAPINDA[Pno] += ActiveSet.Ekadhipatya[Pno, ActiveSet.Rasi[hs]] * PD[hs];
                    }
                }
                for (Pno = Pind8 ? 1 : 0; Pno <= 7; Pno++)
                {
                    ActiveSet.SHODYAPINDA[Pno] = ActiveSet.RASHIPINDA[Pno] + ActiveSet.GRAHAPINDA[Pno];/* shodhya pinda = rashi pinda + graha pinda */
                }
            }

            catch (Exception)
            {                
            }

            // Set even when an exception was caught above.
            ActiveSet.AshtakVargaCalcFlag = true;   /*marks the calculation as done*/
            return true;
        }
        #endregion
    }
}
