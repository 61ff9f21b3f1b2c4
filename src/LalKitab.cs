/*
 * Computes house placements and yes/no flags for nine planets from the active chart, and fetches
 * reading text keyed by them. Birth houses come from GlobalFunction.ActiveSet.Rasi, counted from
 * index 0. Yearly houses come from looking those birth houses up in GlobalFunction.Lk by age, and
 * most public methods start from one of these two arrays. Per-planet arrays hold ten slots with
 * planets at 1 to 9, and per-house arrays hold thirteen slots with houses at 1 to 12. The text
 * methods set the language first, then write GlobalFunction.gPredictionText from PredictionDB.
 */
using System;

namespace DallaRa
{
    /// <summary>
    /// The class's only state is the friendship table. Every other input is read from
    /// GlobalFunction.ActiveSet and GlobalFunction.Lk, and results go back through out or ref
    /// arrays or into GlobalFunction.gPredictionText.
    /// </summary>
    public class LalKitab
    {
        //Start for Friendship Table
        private byte[][] friendshipTable = new byte[9][];

        //End for Friendship Table
        public LalKitab()
        {
            //Start for Friendship Table
            friendshipTable[0] = new byte[] { 0, 3, 3, 1, 3, 2, 2, 2, 1 };
            friendshipTable[1] = new byte[] { 3, 0, 1, 3, 1, 1, 1, 1, 2 };
            friendshipTable[2] = new byte[] { 3, 3, 0, 2, 3, 1, 1, 1, 2 };
            friendshipTable[3] = new byte[] { 3, 2, 1, 0, 1, 3, 1, 3, 1 };
            friendshipTable[4] = new byte[] { 3, 3, 3, 2, 0, 2, 1, 1, 1 };
            friendshipTable[5] = new byte[] { 2, 2, 1, 3, 1, 0, 3, 2, 3 };
            friendshipTable[6] = new byte[] { 2, 2, 2, 3, 1, 3, 0, 3, 1 };
            friendshipTable[7] = new byte[] { 2, 1, 2, 3, 1, 2, 3, 0, 3 };
            friendshipTable[8] = new byte[] { 1, 2, 2, 1, 1, 3, 1, 3, 0 };
            //End for Friendship Table
        }
        //Start for Calculation of LK Planet Position

        internal void GetBirthHouses(ref byte[] houses)
        {
            byte planet = default(byte);
            try
            {
                for (planet = 0; planet <= 9; planet++)
                {
                    // The house is the sign distance from Rasi[0] plus one. A planet in the same
                    // sign as index 0 gets house 1, so index 0 itself is always 1. With Rasi[0]=3
                    // and Rasi[planet]=5, Modulo gives 2, so the house is 3. The caller's array
                    // must hold at least ten entries.
                    houses[planet] = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[planet] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                } // Next
            }
            catch (Exception ex)
            {
            }
        }

        internal void GetLkPlacement(ref byte[] rasi, ref byte[] placement)
        {
            double[] degrees = default(double[]);
            byte planet = default(byte), tableIndex = default(byte);
            byte[] houseRow = default(byte[]), placementTable = default(byte[]);
            try
            {
                double[] degreeValues = new double[10];

                byte[] row = new byte[12];

                // 108 entries: twelve per planet for planets 1 to 9 in order, one per sign column.
                // The loop below walks the table sequentially, so the row order must match planet
                // order.
                byte[] table = { 1, 6, 5, 4, 3, 5, 7, 4, 4, 6, 6, 4, 5, 1, 4, 3, 4, 4, 5, 7, 5, 5, 5, 5, 3, 5, 6, 7, 4, 6, 5, 3, 4, 1, 5, 4, 5, 4, 3, 6, 4, 1, 4, 5, 5, 5, 5, 7, 4, 6, 6, 1, 4, 6, 6, 4, 3, 7, 5, 3, 5, 3, 4, 6, 6, 7, 3, 5, 5, 4, 4, 1, 7, 4, 4, 6, 6, 4, 1, 6, 5, 3, 3, 5, 6, 4, 1, 6, 6, 2, 4, 6, 7, 4, 4, 5, 4, 5, 7, 4, 6, 6, 5, 4, 1, 6, 6, 2 };


                degrees = degreeValues;
                houseRow = row;
                placementTable = table;
                for (planet = 0; planet <= 9; planet++)
                {
                    // Keeps only the position within the sign, so 47.5 becomes 17.5; these in-sign
                    // degrees drive the overrides below.
                    degrees[planet] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet], 30);
                } // Next

                tableIndex = 0;
                for (planet = 1; planet <= 9; planet++)
                {
                    for (byte column = 0; column <= 11; column++)
                    {
                        // tableIndex is never reset, so planet p reads entries (p-1)*12 through
                        // (p-1)*12+11. Then rasi[planet]-1 picks a column, which assumes rasi
                        // values run 1 to 12. For planet 2 with rasi 3, the row is entries 12 to
                        // 23 and the pick is entry 14.
                        houseRow[column] = placementTable[tableIndex];
                        tableIndex++;
                    } // Next
                    placement[planet] = houseRow[rasi[planet] - 1];
                } // Next

                // Each override replaces the table value for one planet, and only when that planet
                // is in one given sign within a degree band.
                if (rasi[1] == 5 && degrees[1] < 20)
                {
                    placement[1] = 2;
                }
                if (rasi[2] == 2 && degrees[2] >= 3)
                {
                    placement[2] = 2;
                }
                if (rasi[3] == 1 && degrees[3] < 12)
                {
                    placement[3] = 2;
                }
                // The two checks for planet 4 must stay in this order. At 22 degrees the first
                // sets 2 and the second replaces it with 3; at 17 degrees only the first applies;
                // below 15 the table value stays.
                if (rasi[4] == 6 && degrees[4] >= 15)
                {
                    placement[4] = 2;
                }
                if (rasi[4] == 6 && degrees[4] >= 20)
                {
                    placement[4] = 3;
                }
                if (rasi[5] == 9 && degrees[5] < 5)
                {
                    placement[5] = 2;
                }
                if (rasi[6] == 7 && degrees[6] < 20)
                {
                    placement[6] = 2;
                }
                if (rasi[7] == 11 && degrees[7] < 20)
                {
                    placement[7] = 2;
                }

                // Index 0 is cleared last, since both loops above start at planet 1 and never
                // write it.
                placement[0] = 0;
            }
            catch (Exception ex)
            {
            }
        }

        public void CallLKPlanetPosition(out byte[] pLkPlacement, out byte[] pLkRasi)
        {
            // Receives one placement per planet slot 0 to 9 from GetLkPlacement.
            byte[] placementBuffer = new byte[10];

            byte[] rasiBuffer = new byte[10];

            byte[] placement = placementBuffer;

            byte[] rasi = rasiBuffer;
            // Reassigning rasi drops rasiBuffer, so GetLkPlacement reads sign numbers straight
            // from ActiveSet.Rasi. pLkRasi is that same array, not a copy, so writing into it
            // changes the active set.
            rasi = GlobalFunction.ActiveSet.Rasi;
            GetLkPlacement(ref rasi, ref placement);
            pLkPlacement = placement;
            pLkRasi = rasi;
        }

        //End for Calculation of LK Planet Position
        //Start for Calculation of LK Full Year 

        internal void GetVarshHouses(byte[] varshHouses, short varshYear)
        {
            byte planet = default(byte);
            byte[] birthHouses = default(byte[]);

            try
            {
                byte[] houses = new byte[10];
                birthHouses = houses;
                for (planet = 0; planet <= 9; planet++)
                {
                    // Birth houses are computed as in GetBirthHouses into a local array. They
                    // serve only as the column lookups into Lk and are not returned.
                    birthHouses[planet] = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[planet] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                } // Next

                // When BCFlag is true the method returns before writing varshHouses, so the caller
                // sees whatever the array held. Every caller in this class passes a freshly
                // allocated, zeroed array.
                if (GlobalFunction.ActiveSet.BCFlag == true)
                {
                    return;
                }

                // Age counts the birth year as 1, so a varshYear ten past DOB.Year gives 11. In
                // the default unchecked context, a difference outside 0 to 255 wraps when cast to
                // byte.
                byte age = (byte)(varshYear - GlobalFunction.ActiveSet.DOB.Year + 1);

                // Planet slot 0 is fixed to house 1 for every year.
                varshHouses[0] = 1;
                for (planet = 1; planet <= 9; planet++)
                {
                    // Lk is read as rows of twelve per age, with one column per birth house. For
                    // age 11 and birth house 3 the index is 10*12+2=122. An index past the end of
                    // Lk skips that planet and leaves its entry unchanged.
                    if ((((age - 1) * 12 + birthHouses[planet] - 1) < GlobalFunction.Lk.Length))
                    {
                        varshHouses[planet] = GlobalFunction.Lk[(age - 1) * 12 + birthHouses[planet] - 1];
                    }
                } // Next
            }
            catch (Exception ex)
            {
                // Unlike GetBirthHouses, failures here propagate to the caller.
                throw;
            }
        }

        /// <summary>
        /// Fills four flag arrays of ten slots, slot 0 unused, from a single set of houses. RepNo 1
        /// uses birth houses; any other value uses the yearly houses for pLkVarshYear.
        /// </summary>
        public void CallLKPlanetAndhaSoya(byte RepNo, out byte[] pNekManda, out byte[] pAndhe, out byte[] pDharmi, out byte[] pSoya, short pLkVarshYear)
        {
            pNekManda = new byte[10];
            pAndhe = new byte[10];
            pDharmi = new byte[10];
            pSoya = new byte[10];
            byte[] planetBuffer = new byte[10];

            byte[] countBuffer = new byte[10];

            byte[] tenthBuffer = new byte[10];

            byte[] pLkPlanet = planetBuffer;

            byte[] badCount = countBuffer;

            byte[] tenthPlanets = tenthBuffer;

            if (RepNo == 1)
            {
                GetBirthHouses(ref pLkPlanet);
            }
            else
            {
                GetVarshHouses(pLkPlanet, pLkVarshYear);
            }

            byte tenthCount = 0; byte isBlind = 0;
            byte distance = 0;

            for (byte planet = 1; planet <= 9; planet++)
            {
                // Collects planets sitting in house 10, in ascending planet order. tenthCount can
                // reach 9, which the ten-slot buffer holds.
                if (pLkPlanet[planet] == 10)
                {
                    tenthPlanets[tenthCount] = planet;
                    tenthCount++;
                }
            } // Next

            if (tenthCount > 1)
            {
                // Compares each tenth-house planet only with those listed before it, because the
                // inner loop breaks on reaching first itself. For planets 3 and 5, only row 4
                // column 2 is read. A value of 2 sets isBlind, and the outer condition then stops
                // the search.
                for (byte first = 0; first <= (tenthCount - 1) && isBlind == 0; first++)
                {
                    for (byte second = 0; second <= (tenthCount - 1); second++)
                    {
                        if (second == first)
                        {
                            break;
                        }
                        if (friendshipTable[tenthPlanets[first] - 1][tenthPlanets[second] - 1] == 2)
                        {
                            isBlind = 1;
                            break;
                        }
                    } // Next
                } // Next
            }


            // Blindness is all or nothing: once any pair qualifies, every planet in house 10 is
            // marked. With fewer than two planets there, pAndhe stays all zero.
            if (isBlind == 1)
            {
                for (byte planet = 0; planet <= (tenthCount - 1); planet++)
                {
                    pAndhe[tenthPlanets[planet]] = 1;
                } // Next
            }

            // Planets 8 and 9 are marked when in house 4 or when sharing a house with planet 2;
            // planet 7 is marked when in house 11 or sharing with planet 5. The else branches
            // write 0 before the shared-house checks, so those checks can only raise the flag. All
            // other slots stay 0.
            if (pLkPlanet[8] == 4)
            {
                pDharmi[8] = 1;
            }
            else
            {
                pDharmi[8] = 0;
            }

            if (pLkPlanet[9] == 4)
            {
                pDharmi[9] = 1;
            }
            else
            {
                pDharmi[9] = 0;
            }

            if (pLkPlanet[8] == pLkPlanet[2])
            {
                pDharmi[8] = 1;
            }
            if (pLkPlanet[9] == pLkPlanet[2])
            {
                pDharmi[9] = 1;
            }

            if (pLkPlanet[7] == 11)
            {
                pDharmi[7] = 1;
            }
            else
            {
                pDharmi[7] = 0;
            }

            if (pLkPlanet[7] == pLkPlanet[5])
            {
                pDharmi[7] = 1;
            }

            for (byte planet = 1; planet <= 9; planet++)
            {
                // && binds tighter than ||, so this selects houses 1 to 6 or house 8. A planet in
                // house 0, as left when GetVarshHouses returns early, is never considered.
                if (pLkPlanet[planet] >= 1 && pLkPlanet[planet] <= 6 || pLkPlanet[planet] == 8)//Include all Benefic Planet
                {
                    pSoya[planet] = 1;
                    for (byte other = 1; other <= 9; other++)
                    {
                        if (planet != other)
                        {
                            // Counts inclusively from this planet's house to the other's, so the
                            // same house gives 1. From house 3 to house 11, Modulo(8,12)+1 gives
                            // 9.
                            distance = (byte)(Astronomy.Modulo(pLkPlanet[other] - pLkPlanet[planet], 12) + 1);


                            // A planet starts at 1 and loses the flag if any other planet sits at
                            // the listed distance for its house: 7 for houses 1, 4 and 8; 7 or 9
                            // for house 3; 5 for houses 2, 5 and 8. House 6 has no rule, so a
                            // planet there always keeps 1.
                            if (pLkPlanet[planet] == 1 && distance == 7)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 4 && distance == 7)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 3 && distance == 7)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 3 && distance == 9)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 5 && distance == 5)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 2 && distance == 5)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 8 && distance == 5)
                            {
                                pSoya[planet] = 0;
                            }
                            else if (pLkPlanet[planet] == 8 && distance == 7)
                            {
                                pSoya[planet] = 0;
                            }

                        }
                    } // Next
                }
            } // Next

            // badCount starts as a fresh zero array here, and only pNekManda is returned from this
            // step.
            GetNekManda(pLkPlanet, pNekManda, badCount);
        }

        internal void GetNekManda(byte[] houses, byte[] nekManda, byte[] badCount)
        {
            byte planet = default(byte);
            try
            {
                for (planet = 0; planet <= 9; planet++)
                {
                    // Every slot, including 0, starts at 1. Each rule below can only clear one
                    // planet's flag and add its weight, 1 or 2, to badCount.
                    nekManda[planet] = 1;
                } // Next

                if (houses[5] == 7 || houses[5] == 10 || houses[5] == 11)
                {
                    nekManda[5] = 0;
                    // badCount is only added to, never reset, so callers must pass zeroed arrays
                    // for the totals to reflect one pass. Planet 5 in house 10 with planet 4 also
                    // there adds 1 here and 2 below, giving 3.
                    badCount[5] += 1;
                }
                if (houses[5] == houses[6] || houses[5] == houses[8])
                {
                    nekManda[5] = 0;
                    badCount[5] += 1;
                }

                if (houses[5] == houses[4])
                {
                    nekManda[5] = 0;
                    badCount[5] += 2;
                }

                if (houses[1] == houses[8] || houses[1] == houses[9])
                {
                    nekManda[1] = 0;
                    badCount[1] += 1;
                }

                if (houses[1] == 10 || houses[1] == 11)
                {
                    nekManda[1] = 0;
                    badCount[1] += 1;
                }

                // The offset is 7 when planet 7 is six houses past planet 1, as with planet 1 in
                // house 2 and planet 7 in house 8; this rule weighs 2.
                if (Astronomy.Modulo((houses[7] - houses[1]), 12) + 1 == 7)
                {
                    nekManda[1] = 0;
                    badCount[1] += 2;
                }

                if (houses[2] == houses[8] || houses[2] == houses[9] || houses[2] == houses[7])
                {
                    nekManda[2] = 0;
                    badCount[2] += 1;
                }

                if (houses[2] == 10 || houses[2] == 11 || houses[2] == 12)
                {
                    nekManda[2] = 0;
                    badCount[2] += 1;
                }

                if (houses[2] == 6 || houses[2] == 8)
                {
                    nekManda[2] = 0;
                    badCount[2] += 2;
                }

                if (houses[7] == houses[1])
                {
                    nekManda[7] = 0;
                    badCount[7] += 2;
                }

                // The single | evaluates both sides, but on bools it gives the same result as ||.
                if ((houses[8] == 12 && houses[2] == 12) | (houses[7] == 5 || houses[7] == 6))
                {
                    nekManda[7] = 0;
                    badCount[7]++;
                }

                if (houses[6] == houses[8])
                {
                    nekManda[6] = 0;
                    badCount[6] += 1;
                }
                // Reads nekManda[7], so planet 7's rules above must run first; moving them after
                // this line would change planet 6's result.
                if (nekManda[7] == 0 || (Astronomy.Modulo((houses[7] - houses[1]), 12) + 1) == 7)
                {
                    nekManda[6] = 0;
                    badCount[6] += 1;
                }
                if (houses[6] == 8 || houses[6] == 9)
                {
                    nekManda[6] = 0;
                    badCount[6] += 1;
                }

                // This condition also counts planet 1 sharing a house with planet 7 against planet
                // 3.
                if (houses[3] == houses[9] || houses[1] == houses[7])
                {
                    nekManda[3] = 0;
                    badCount[3] += 1;
                }
                if (houses[3] == houses[4])
                {
                    nekManda[3] = 0;
                    badCount[3] += 2;
                }
                if (houses[3] == 8)
                {
                    nekManda[3] = 0;
                    badCount[3] += 1;
                }


                if (houses[4] == houses[9])
                {
                    nekManda[4] = 0;
                    badCount[4] += 2;
                }
                // Sharing a house with planet 5 counts against planet 4 only outside houses 2 and
                // 4.
                if (houses[4] == houses[5] && houses[4] != 2 && houses[4] != 4)
                {
                    nekManda[4] = 0;
                    badCount[4] += 1;
                }
                if (houses[4] == 3 || houses[4] == 8 || houses[4] == 9 || houses[4] == 12)
                {
                    nekManda[4] = 0;
                    badCount[4] += 1;
                }


                if (houses[8] == houses[1] || houses[8] == houses[5])
                {
                    nekManda[8] = 0;
                    badCount[8] += 1;
                }
                if (houses[8] == 5 || houses[8] == 7 || houses[8] == 8 || houses[8] == 9 || houses[8] == 11)
                {
                    nekManda[8] = 0;
                    badCount[8] += 1;
                }


                if (houses[9] == houses[3] || houses[9] == houses[2] || houses[9] == houses[4] || houses[9] == 3 || houses[9] == 4)
                {
                    nekManda[9] = 0;
                    badCount[9] += 1;
                }
                if (houses[9] == 6 || houses[9] == 8)
                {
                    nekManda[9] = 0;
                    badCount[9] += 1;
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void CallLkHouseStatus(out byte[] pSoyaHouse)
        {
            // Thirteen slots let houses 1 to 12 be indexed directly; slot 0 is never written.
            pSoyaHouse = new byte[13];
            try
            {
                byte[] houseBuffer = new byte[10];

                byte[] houses = houseBuffer;

                GetBirthHouses(ref houses);

                // A house starts at 1 only when no planet 1 to 9 occupies it.
                for (byte house = 1; house <= 12; house++)
                {
                    pSoyaHouse[house] = 1;
                    for (byte planet = 1; planet <= 9; planet++)
                    {
                        if (houses[planet] == house)
                        {
                            pSoyaHouse[house] = 0;
                            break;
                        }
                    } // Next
                } // Next

                // A planet in certain houses also clears others: house 1 clears 7, 2 clears 6, 3
                // clears 9 and 11, 4 clears 10, 5 clears 9, and 8 clears 12 and 2. The body does
                // not depend on other beyond the inequality, so the result matches one pass per
                // planet.
                for (byte planet = 1; planet <= 9; planet++)
                {
                    for (byte other = 1; other <= 9; other++)
                    {
                        if (planet != other)
                        {
                            if (houses[planet] == 1)
                            {
                                pSoyaHouse[7] = 0;
                            }
                            if (houses[planet] == 4)
                            {
                                pSoyaHouse[10] = 0;
                            }
                            if (houses[planet] == 3)
                            {
                                pSoyaHouse[9] = 0;
                                pSoyaHouse[11] = 0;

                            }
                            if (houses[planet] == 5)
                            {
                                pSoyaHouse[9] = 0;

                            }
                            if (houses[planet] == 2)
                            {
                                pSoyaHouse[6] = 0;

                            }
                            if (houses[planet] == 8)
                            {
                                pSoyaHouse[12] = 0;
                                pSoyaHouse[2] = 0;
                            }
                        }
                    } // Next
                } // Next
            }
            catch (Exception ex)
            {
            }

        }

        public void CallLkFriendShipTable(out byte[][] pLKFriendship)
        {
            // Returns the instance's own array, not a copy, so caller changes alter later blind
            // checks in CallLKPlanetAndhaSoya.
            pLKFriendship = friendshipTable;
        }

        public void CallGrahaRashiPhal(out byte[] pPhala, out byte[] pLkRasi)
        {
            byte[][] ownTable = new byte[2][];

            byte[][] goodTable = new byte[4][];

            pLkRasi = new byte[10];
            pPhala = new byte[10];
            try
            {
                byte[][] ownRows = new byte[2][];
                ownTable = ownRows;
                // Each column is a house number minus one and each entry is a planet number. A 0
                // entry matches no planet, since planets run 1 to 9.
                ownTable[0] = new byte[] { 3, 8, 7, 2, 5, 4, 6, 3, 5, 7, 5, 8 };
                ownTable[1] = new byte[] { 0, 9, 0, 0, 1, 9, 0, 0, 0, 0, 7, 0 };
                byte[][] goodRows = new byte[4][];
                goodTable = goodRows;


                goodTable[0] = new byte[] { 8, 0, 7, 3, 0, 1, 1, 0, 7, 4, 0, 4 };
                goodTable[1] = new byte[] { 0, 0, 0, 6, 0, 3, 5, 0, 0, 9, 0, 0 };
                goodTable[2] = new byte[] { 0, 0, 0, 9, 0, 5, 8, 0, 0, 0, 0, 0 };
                byte[][] goodTableRef = goodTable;
                byte[] lastRowBuffer = new byte[12];

                byte[] lastRow = lastRowBuffer;

                // The fourth good row is zero except at column 5.
                lastRow[5] = 7;
                goodTableRef[3] = lastRow;

                // pLkRasi receives birth houses from GetBirthHouses, and these houses pick the
                // table column below.
                GetBirthHouses(ref pLkRasi);


                byte planet = 0;
                for (planet = 1; planet <= 9; planet++)
                {
                    pPhala[planet] = 0;

                    // Scores 2 when the planet is listed in either own row for its house, else 1
                    // when listed in any good row, else 0. For house 3, the own rows give 7 and 0,
                    // so planet 7 there scores 2.
                    if (planet == ownTable[0][pLkRasi[planet] - 1] || planet == ownTable[1][pLkRasi[planet] - 1])
                    {
                        pPhala[planet] = 2;
                    }
                    else if (planet == goodTable[0][pLkRasi[planet] - 1] || planet == goodTable[1][pLkRasi[planet] - 1] || planet == goodTable[2][pLkRasi[planet] - 1] || planet == goodTable[3][pLkRasi[planet] - 1])
                    {
                        pPhala[planet] = 1;
                    }
                } // Next
            }
            catch (Exception ex)
            {
            }
        }

        public void CallGetLkTeva(out byte[] pLkTeva)
        {
            // Three flags where 0 means the tested arrangement holds and 1 means it does not.
            pLkTeva = new byte[3];

            byte[] houses = new byte[10];

            GetBirthHouses(ref houses);
            // First flag: planet 1 in house 4 together with planet 7 in house 7.
            if (houses[1] == 4 && houses[7] == 7)
            {
                pLkTeva[0] = 0;
            }
            else
            {
                pLkTeva[0] = 1;
            }
            // Second flag: planets 5 and 7 share a house.
            if (houses[5] == houses[7])
            {
                pLkTeva[1] = 0;
            }
            else
            {
                pLkTeva[1] = 1;
            }

            byte inKendra = 0;
            byte fourthInKendra;
            byte planet = 4;
            // Houses 1, 4, 7 and 10 form the tested set. Planet 4's result is saved in
            // fourthInKendra before the loop reuses inKendra for the other planets.
            if (houses[planet] == 1 || houses[planet] == 4 || houses[planet] == 7 || houses[planet] == 10)
            {
                inKendra = 1;
            }
            fourthInKendra = inKendra;
            inKendra = 0;
            for (planet = 1; planet <= 9; planet++)
            {
                if (planet != 4)
                {
                    if (houses[planet] == 1 || houses[planet] == 4 || houses[planet] == 7 || houses[planet] == 10)
                    {
                        inKendra = 1;
                    }
                    // A hit among planets 1 to 6, or any hit while planet 4 is in the set, ends
                    // the loop with inKendra reset to 0. Otherwise inKendra is set back to
                    // fourthInKendra before the next planet.
                    if (planet < 7 && inKendra == 1)
                    {
                        inKendra = 0;
                        break;
                    }
                    else if (fourthInKendra == 1 && inKendra == 1)
                    {
                        inKendra = 0;
                        break;
                    }
                    else
                    {
                        inKendra = fourthInKendra;
                    }
                }
            } // Next
            if (inKendra == 1)
            {
                pLkTeva[2] = 0;
            }
            else
            {
                pLkTeva[2] = 1;
            }
        }

        public byte CallGetLkRina(byte tRinaNo)
        {
            byte[] houses = new byte[10];
            byte result = 0;
            try
            {
                GetBirthHouses(ref houses);
                byte rinaNo = tRinaNo;
                // Each rina number tests fixed planets against fixed houses in priority order and
                // returns the house of the first match. No match, or a number above 8, leaves 0.
                // For number 5 with planet 1 in house 3 and planet 8 in house 7, the result is 7.
                switch (rinaNo)
                {
                    case 0:
                        // Cases 0 and 1 return a constant equal to the house being tested.
                        if (houses[6] == 5)
                        {
                            result = 5;
                        }
                        else if (houses[7] == 5)
                        {
                            result = 5;
                        }
                        else if (houses[8] == 5)
                        {
                            result = 5;
                        }
                        break;
                    case 1:
                        if (houses[9] == 4)
                        {
                            result = 4;
                        }
                        break;
                    case 2:
                        if (houses[4] == 1 || houses[4] == 8)
                        {
                            result = houses[4];
                        }
                        else if (houses[9] == 1 || houses[9] == 8)
                        {
                            result = houses[9];
                        }
                        break;
                    case 3:
                        if (houses[2] == 3 || houses[2] == 6)
                        {
                            result = houses[2];
                        }
                        break;
                    case 4:
                        if (houses[6] == 2 || houses[6] == 5 || houses[6] == 9 || houses[6] == 12)
                        {
                            result = houses[6];
                        }
                        else if (houses[4] == 2 || houses[4] == 5 || houses[4] == 9 || houses[4] == 12)
                        {
                            result = houses[4];
                        }
                        else if (houses[8] == 2 || houses[8] == 5 || houses[8] == 9 || houses[8] == 12)
                        {
                            result = houses[8];
                        }
                        break;
                    case 5:
                        if (houses[1] == 2 || houses[1] == 7)
                        {
                            result = houses[1];
                        }
                        else if (houses[8] == 2 || houses[8] == 7)
                        {
                            result = houses[8];
                        }
                        else if (houses[2] == 2 || houses[2] == 7)
                        {
                            result = houses[2];
                        }
                        break;
                    case 6:
                        if (houses[1] == 10 || houses[1] == 11)
                        {
                            result = houses[1];
                        }
                        else if (houses[3] == 10 || houses[3] == 11)
                        {
                            result = houses[3];
                        }
                        else if (houses[2] == 10 || houses[2] == 11)
                        {
                            result = houses[2];
                        }
                        break;
                    case 7:
                        if (houses[1] == 12)
                        {
                            result = houses[1];
                        }
                        else if (houses[6] == 12)
                        {
                            result = houses[6];
                        }
                        else if (houses[3] == 12)
                        {
                            result = houses[3];
                        }
                        break;
                    case 8:
                        if (houses[2] == 6)
                        {
                            result = houses[2];
                        }
                        else if (houses[3] == 6)
                        {
                            result = houses[3];
                        }
                        break;

                } // End Select

            }
            catch (Exception ex)
            {
            }
            return result;
        }

        internal byte GetWorstPlanet(short varshYear)
        {
            byte[] houses = new byte[10];

            byte[] badCount = new byte[10];

            byte[] nekManda = new byte[10];

            byte maxCount = 0; byte worstPlanet = 0;
            try
            {
                GetVarshHouses(houses, varshYear);
                GetNekManda(houses, nekManda, badCount);
                maxCount = 0;
                // Picks the planet with the largest badCount. The strict comparison keeps the
                // lowest-numbered planet on ties, so counts of 3 for planets 2 and 5 return 2, and
                // all zeros return 0.
                for (byte planet = 1; planet <= 9; planet++)
                {
                    if (maxCount < badCount[planet])
                    {
                        worstPlanet = planet;
                        maxCount = badCount[planet];
                    }
                } // Next
            }
            catch (Exception ex)
            {
            }
            return worstPlanet;
        }

        public void CallGetLkReading(short ReadingType, byte optSub, byte optSubSub, byte currentLangCode, short pLkVarshYear)
        {
            byte[] houses = new byte[10];

            byte[] badCount = new byte[10];

            byte[] nekManda = new byte[10];

            try
            {
                // The language is set before any text is fetched, so the query below runs under
                // it.
                GlobalFunction.SetLanguageChanges(currentLangCode);
                houses = new byte[10];
                badCount = new byte[10];
                nekManda = new byte[10];
                string tableName = string.Empty;
                byte planetNo = 0;
                byte houseNo = 0;
                byte nekFlag = 0;
                switch (ReadingType)
                {
                    case 1:
                        GetBirthHouses(ref houses);
                        tableName = "Lalkitab";
                        // optSub is zero-based, so optSub 0 selects planet 1 and its birth house.
                        planetNo = (byte)(optSub + 1);
                        houseNo = houses[optSub + 1];
                        nekFlag = 0;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        break;

                    case 2:
                        GetVarshHouses(houses, pLkVarshYear);
                        if (optSubSub == 0)
                        {
                            // GetWorstPlanet recomputes the yearly houses itself. If it returns 0,
                            // the house used is houses[0], which GetVarshHouses sets to 1 unless
                            // it returned early.
                            byte worstPlanet = GetWorstPlanet(pLkVarshYear);
                            tableName = "LkVarshRemedies";
                            planetNo = worstPlanet;
                            houseNo = houses[worstPlanet];
                            nekFlag = 0;

                            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);

                        }
                        else
                        {
                            GetNekManda(houses, nekManda, badCount);
                            tableName = "LkVarshPred";
                            planetNo = optSubSub;
                            houseNo = houses[optSubSub];

                            // The flag passed to the query is inverted: 1 when GetNekManda cleared
                            // the planet, 0 when it kept it.
                            nekFlag = nekManda[optSubSub];
                            if (nekFlag == 0)
                            {
                                nekFlag = 1;
                            }
                            else
                            {
                                nekFlag = 0;
                            }

                            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, nekFlag, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        }

                        break;

                }// End Select
                // Set even when ReadingType is neither 1 nor 2 and no text was fetched.
                GlobalFunction.PredictionFromDBFlag = true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void CallGetLkVarshReadingSpl(short ReadingType, byte currentLangCode, byte optSubSub, short pLkVarshYear)
        {
            byte[] houses = new byte[10];

            byte[] badCount = new byte[10];

            byte[] nekManda = new byte[10];
            try
            {
                GlobalFunction.SetLanguageChanges(currentLangCode);
                houses = new byte[10];
                badCount = new byte[10];
                nekManda = new byte[10];

                string tableName = string.Empty;
                byte planetNo = 0;
                byte houseNo = 0;

                // Every case queries the same table with planet optSubSub and differs only in the
                // house argument. Types 1 and 3 pass 0, type 2 passes the planet's yearly house,
                // and type 4 passes 1.
                switch (ReadingType)
                {
                    case 1:
                        tableName = "LkVarshPredictSpecial";
                        planetNo = optSubSub;
                        houseNo = 0;

                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        break;

                    case 2:
                        GetVarshHouses(houses, pLkVarshYear);
                        GetNekManda(houses, nekManda, badCount);
                        tableName = "LkVarshPredictSpecial";
                        planetNo = optSubSub;
                        houseNo = houses[optSubSub];

                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        break;
                    case 3:

                        tableName = "LkVarshPredictSpecial";
                        planetNo = optSubSub;
                        houseNo = 0;

                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        break;
                    case 4:
                        tableName = "LkVarshPredictSpecial";
                        planetNo = optSubSub;
                        houseNo = 1;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(tableName, 0, houseNo, planetNo, 0, 0, 0, 0, 0, 0);
                        break;

                }// End Select
                GlobalFunction.PredictionFromDBFlag = true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void CallLkVarshHouseStatus(out byte[] pSoyaHouse, short pLkVarshYear)
        {
            pSoyaHouse = new byte[13];
            try
            {
                byte[] houseBuffer = new byte[10];

                byte[] houses = houseBuffer;

                // Applies the same rules as CallLkHouseStatus, but to yearly houses, and here
                // exceptions propagate.
                GetVarshHouses(houses, pLkVarshYear);

                for (byte house = 1; house <= 12; house++)
                {
                    pSoyaHouse[house] = 1;
                    for (byte planet = 1; planet <= 9; planet++)
                    {
                        if (houses[planet] == house)
                        {
                            pSoyaHouse[house] = 0;
                            break;
                        }
                    } // Next
                } // Next

                for (byte planet = 1; planet <= 9; planet++)
                {
                    for (byte other = 1; other <= 9; other++)
                    {
                        if (planet != other)
                        {
                            if (houses[planet] == 1)
                            {
                                pSoyaHouse[7] = 0;
                            }
                            if (houses[planet] == 4)
                            {
                                pSoyaHouse[10] = 0;
                            }
                            if (houses[planet] == 3)
                            {
                                pSoyaHouse[9] = 0;
                                pSoyaHouse[11] = 0;

                            }
                            if (houses[planet] == 5)
                            {
                                pSoyaHouse[9] = 0;

                            }
                            if (houses[planet] == 2)
                            {
                                pSoyaHouse[6] = 0;

                            }
                            if (houses[planet] == 8)
                            {
                                pSoyaHouse[12] = 0;
                                pSoyaHouse[2] = 0;
                            }
                        }
                    } // Next
                } // Next

            }
            catch (Exception ex)
            {
                throw;
            }

        }

        public void CallGetLKDebtsPrediction(byte debtNo, byte tCase, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);

            // debtNo and tCase go in as the second and third query arguments, with the rest 0.
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText("LKDebts", debtNo, tCase, 0, 0, 0, 0, 0, 0, 0);
        }
    }
}
