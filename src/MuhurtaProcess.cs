/*
 * Scores every candidate day held in MuhurtaArray, from index 0 through Cntr, against a long
 * series of configurable checks. ProcessMarks walks the days once. For each rule that applies to a
 * day, it calls MarkVaar, MarkSpecial, MarkAuspicious or MarkInauspiciousYoga with a mode byte from one of the mm
 * settings arrays and a fixed slot number, and the Mark helpers write that slot's Marks, MaxMarks
 * and FlagRej. After all checks, the day's slots are summed into Points and TotMaxMarks, and any
 * slot holding FlagRej 1 rejects the whole day. The settings arrays, including mmDirection, and
 * VivahArray must be filled before ProcessMarks runs.
 */
using System.Resources;


namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Runs once over all days. Each rule group is skipped when its controlling setting equals
        /// 4, and within a group each rule's own setting picks how a hit is scored. Rules write
        /// their slot only on a hit, so an untouched slot keeps whatever value it held on entry.
        /// MuhurtaArray and VivahArray must hold at least Cntr + 1 entries. Every day's Marks,
        /// MaxMarks and FlagRej must be at least as long as day 0's Marks, because that length
        /// drives the final tally.
        /// </summary>
        private void ProcessMarks()
        {
            ushort s;
            ushort j;
            ushort limit;
            // One total per day, indexed like MuhurtaArray; Cntr + 1 entries match the inclusive
            // loop bound below.
            TotMaxMarks = new byte[Cntr + 1];
            // The slot count comes from day 0 only and is reused for every day in the tally loop.
            limit = (ushort)MuhurtaArray[0].Marks.Length;
            // x collects the day's reject flag during the tally: it stays 0 unless some slot holds
            // FlagRej 1.
            byte x;
            byte t = 1;
            // p and t are recomputed per day from Tithi before any tithi-based rule reads them, so
            // their starting values never reach a rule.
            byte p;
            // n is reused three times: as the star distance for mmYogaAusp[8], as an adjusted
            // weekday, and as a sign remainder. Each use sets it before reading it.
            short n = 0;
            // s runs inclusively up to Cntr, so Cntr is the last valid day index, not a count of
            // days.
            for (s = 0; s <= Cntr; s++)
            {
                // The weekday score always goes to slot 3, and unlike the other rules it is
                // written for every day. mmVaar[7] chooses the scoring mode and mmVaar[Vaar] is
                // the grade for this day's weekday. Vaar is therefore expected in 0 to 6, which
                // keeps it clear of the mode entry at index 7.
                MarkVaar(mmVaar[7], mmVaar[MuhurtaArray[s].Vaar], MuhurtaArray[s].Vaar, 3, s);


                // TF is the hit flag shared by the switch-based rules below. Each later rule
                // resets it to false before its switch, while the first star-weekday rule relies
                // on this initial value.
                bool TF = false;
                // When mmSpecialCheck[20] is 4, the whole reject-rule block is skipped. Each rule
                // passes its own mmSpecialCheck entry to MarkSpecial, where 0 rejects the day, 1
                // scores 0 of 5 without rejecting, and any other value only labels the slot.
                if (mmSpecialCheck[20] != 4)
                {
                    #region Special Reject Rules
                    // Sankranti values 1 to 12 share slot 66, while 13 goes to slot 67, so at most
                    // one of these two rules fires for a day.
                    if (MuhurtaArray[s].Sankranti > 0 && MuhurtaArray[s].Sankranti < 13) // Sankranti day, exact date in not checked
                    {
                        MarkSpecial(mmSpecialCheck[0], (short)(66), s);
                    }
                    if (MuhurtaArray[s].Sankranti == 13) // Sankranti of Kshaya month is a specially flagged rule
                    {
                        MarkSpecial(mmSpecialCheck[1], (short)(67), s);
                    }
                    // Any positive Ayan_Gola value counts as a hit; every nonzero code writes the
                    // same slot 68.
                    if (MuhurtaArray[s].Ayan_Gola > 0) // Reject days on which Ayan or Year changes
                    {
                        MarkSpecial(mmSpecialCheck[2], (short)(68), s);
                    }
                    // TithiAdhik_Kshay is a single code: 1 hits slot 69 and 2 hits slot 70, so at
                    // most one of the pair fires per day.
                    if (MuhurtaArray[s].TithiAdhik_Kshay == 1)   // Adhik Tithi (Repeated)
                    {
                        MarkSpecial(mmSpecialCheck[3], (short)(69), s);
                    }
                    if (MuhurtaArray[s].TithiAdhik_Kshay == 2)   // Kshay Tithi (Skipped)
                    {
                        MarkSpecial(mmSpecialCheck[4], (short)(70), s);
                    }
                    if (MuhurtaArray[s].Paksh13Day == 1)   // 13th day of Paksh
                    {
                        MarkSpecial(mmSpecialCheck[5], (short)(71), s);
                    }
                    // Positive NakshatraEnd and TithiEnd values hit slots 72 and 73 independently,
                    // so a day can carry both.
                    if (MuhurtaArray[s].NakshatraEnd > 0)   // Nakshatra falling in last pada
                    {
                        MarkSpecial(mmSpecialCheck[6], (short)(72), s);
                    }
                    if (MuhurtaArray[s].TithiEnd > 0)   // Tithi falling in last pada
                    {
                        MarkSpecial(mmSpecialCheck[7], (short)(73), s);
                    }
                    if (MuhurtaArray[s].Paat > 0)
                    {
                        MarkSpecial(mmSpecialCheck[8], (short)(74), s);
                    }
                    // Any one of the four conjunction flags equal to 1 is enough. All four share
                    // slot 75 and the setting mmSpecialCheck[9], so several flags on one day still
                    // count once.
                    if (MuhurtaArray[s].MarsYuti == 1 || MuhurtaArray[s].SatYuti == 1 ||
                        MuhurtaArray[s].RahuYuti == 1 || MuhurtaArray[s].KetuYuti == 1)
                    {
                        MarkSpecial(mmSpecialCheck[9], (short)(75), s);
                    }
                    // The five vedh flags follow the same pattern and share slot 76.
                    if (MuhurtaArray[s].SunVedh == 1 || MuhurtaArray[s].MarsVedh == 1 || MuhurtaArray[s].SatVedh == 1 ||
                        MuhurtaArray[s].RahuVedh == 1 || MuhurtaArray[s].KetuVedh == 1)
                    {
                        MarkSpecial(mmSpecialCheck[10], (short)(76), s);
                    }
                    if (MuhurtaArray[s].RogaBaan == 1)   // Roga-Baan
                    {
                        MarkSpecial(mmSpecialCheck[11], (short)(77), s);
                    }
                    if (MuhurtaArray[s].KrantiSamya == 1)   // Kranti-Samya
                    {
                        MarkSpecial(mmSpecialCheck[12], (short)(78), s);
                    }
                    // One field with two codes: 1 writes slot 79 and 2 writes slot 80.
                    if (MuhurtaArray[s].Parigh_VishkumbhYoga == 1)   // Parigh Yoga
                    {
                        MarkSpecial(mmSpecialCheck[13], (short)(79), s);
                    }
                    if (MuhurtaArray[s].Parigh_VishkumbhYoga == 2)   // Vishkumbh Yoga
                    {
                        MarkSpecial(mmSpecialCheck[14], (short)(80), s);
                    }
                    // The slot numbers jump from 80 to 108 here. Each number is a fixed position
                    // in the day's Marks, MaxMarks and FlagRej arrays, so each rule must keep its
                    // own number or two rules would overwrite each other's result.
                    if (MuhurtaArray[s].NakshatraGandaant > 0)
                    {
                        MarkSpecial(mmSpecialCheck[15], (short)(108), s);
                    }
                    if (MuhurtaArray[s].TithiGandaant > 0)
                    {
                        MarkSpecial(mmSpecialCheck[16], (short)(109), s);
                    }
                    if (MuhurtaArray[s].JupInLeo > 0)
                    {
                        MarkSpecial(mmSpecialCheck[17], (short)(110), s);
                    }
                    if (MuhurtaArray[s].PaadVedh > 0)
                    {
                        MarkSpecial(mmSpecialCheck[18], (short)(111), s);
                    }
                    // Nrip-Baan writes slot 115; the Chor-Baan rule in the travel group writes
                    // slot 116 right after it.
                    if (MuhurtaArray[s].NripBaan == 1)   // Nrip-Baan
                    {
                        MarkSpecial(mmSpecialCheck[19], (short)(115), s);
                    }
                    #endregion
                }

                #region VivahSpecial
                // Runs only if both mmVivahSpecial[4] and mmVivahSpecial[2] differ from 4.
                // mmVivahSpecial[2] then also serves as the MarkSpecial mode, so the mode passed
                // here is never 4.
                if (mmVivahSpecial[4] != 4 && mmVivahSpecial[2] != 4) // Planets should not be in pancha-shalaka for Rati-ShayaVipareet
                {
                    // Any of the five pancha-shalaka vedh flags set to 1 marks slot 112.
                    if (MuhurtaArray[s].PanchShalaka_SunVedh == 1 || MuhurtaArray[s].PanchShalaka_MarsVedh == 1 ||
                        MuhurtaArray[s].PanchShalaka_SatVedh == 1 || MuhurtaArray[s].PanchShalaka_RahuVedh == 1 ||
                        MuhurtaArray[s].PanchShalaka_KetuVedh == 1)
                    {
                        MarkSpecial(mmVivahSpecial[2], (short)(112), s);
                    }
                }
                #endregion

                #region Eclipse
                // mmEclipse[4] gates both eclipse rules, and entries 0 and 3 give the modes for
                // slots 82 and 83.
                if (mmEclipse[4] != 4) // Eclipse is not turned off
                {
                    if (MuhurtaArray[s].Full_PartialEclipse == 1) // Eclipse activation is on & on with certainty
                    {
                        MarkSpecial(mmEclipse[0], (short)(82), s);
                    }
                    if (MuhurtaArray[s].EclipseNakshatra == 1) // Eclipse Nakshatras
                    {
                        MarkSpecial(mmEclipse[3], (short)(83), s);
                    }
                }
                #endregion

                #region Maheshwar, Vivaha & Yatra
                // Runs only when the day carries the Maheshwar flag and mmMahPaksh[26] is not 4.
                // The setting used as the mode is picked per day rather than being fixed.
                if (mmMahPaksh[26] != 4 && MuhurtaArray[s].MahPakshFlag == 1) // Maheshwar Tithi check is not turned off & if Maheshwar flag for the day is active
                {
                    int qm = 0;
                    // The index starts at Mah * 2, which gives each Mah value a pair of adjacent
                    // settings.
                    qm = MuhurtaArray[s].Mah * 2; // Appropriate Maheshwar Tithi is selected
                    // Both branches apply the same Krishna-paksh step, so qm ends as Mah * 2 or
                    // Mah * 2 + 1 whatever mmMahPaksh[25] holds. Example: Mah 3 on Tithi 20 with
                    // Adhik 0 gives qm 7 and reads mmMahPaksh[7]. The same Mah on Tithi 10 reads
                    // mmMahPaksh[6].
                    if (mmMahPaksh[25] == 1) // Check if Paksh selection is on
                    {
                        if (MuhurtaArray[s].Tithi > 15 && MuhurtaArray[s].Adhik == 0) // Krishna paksh days, to check adhik of Mah
                        {
                            qm++;
                        }
                    }
                    else if (MuhurtaArray[s].Tithi > 15 && MuhurtaArray[s].Adhik == 0) // Krishna paksh days, to check adhik of Mah
                    {
                        qm++;
                    }
                    // Every Maheshwar hit writes the single slot 84, whichever entry of the pair
                    // supplied the mode.
                    MarkSpecial(mmMahPaksh[qm], (short)(84), s);
                }
                #endregion
               
                #region PlanetCombust
                // mmPlanetCombust[6] gates the combustion rules. Entries 0 and 3 are the modes for
                // slots 19 and 20, and the tests read CombustFromTable positions 5 and 6.
                if (mmPlanetCombust[6] != 4) // Planet Combust cross check not turned off
                {
                    if (MuhurtaArray[s].CombustFromTable[5] > 0) // If Venus is combust
                    {
                        MarkSpecial(mmPlanetCombust[0], (short)(19), s);
                    }
                    if (MuhurtaArray[s].CombustFromTable[6] > 0) // If Mer is combust
                    {
                        MarkSpecial(mmPlanetCombust[3], (short)(20), s);
                    }
                }
                #endregion

                #region Chaugharia, Hora & Subh ChogHora
                // mmChaugharia[10] gates this group. Entries 7, 8 and 9 are the modes for the
                // three kaal rules in slots 92 to 94, and lower entries are chosen by the day's
                // Chaughariya value.
                if (mmChaugharia[10] != 4) // Chaugharia check is not turned off
                {
                    if (MuhurtaArray[s].Chaughariya > 0) // If Choughariya is calculated
                    {
                        // Chaughariya is 1-based here, with 0 meaning not calculated, and it both
                        // picks the setting and offsets the slot. Example: Chaughariya 3 reads
                        // mmChaugharia[2] and writes slot 87, so these slots start just after the
                        // Maheshwar slot 84.
                        MarkSpecial(mmChaugharia[MuhurtaArray[s].Chaughariya - 1], (short)(MuhurtaArray[s].Chaughariya + 84), s);
                    }
                    // Rahu, Gulik and Yumghantak Kaal are tested independently, so a day may hit
                    // any combination of slots 92, 93 and 94.
                    if (MuhurtaArray[s].RahuKaal == 1) // If covered in Rahu Kaal // reject
                    {
                        MarkSpecial(mmChaugharia[7], (short)(92), s);
                    }
                    if (MuhurtaArray[s].GulikKaal == 1)  // If covered in Gulik Kaal // reject
                    {
                        MarkSpecial(mmChaugharia[8], (short)(93), s);
                    }
                    if (MuhurtaArray[s].YumghantakKaal == 1) // If covered in Yumghantak Kaal // Reject
                    {
                        MarkSpecial(mmChaugharia[9], (short)(94), s);
                    }
                }
                // Hora is also 1-based: Hora 2 reads mmHora[1], and the Hora > 0 test keeps the
                // index from reaching -1. Unlike Chaughariya, every Hora value writes the same
                // slot 95. The gate at mmHora[7] sits inside the same array as the per-Hora
                // settings.
                if (mmHora[7] != 4 && MuhurtaArray[s].Hora > 0) // If Subh Hora is calculated
                {
                    MarkSpecial(mmHora[MuhurtaArray[s].Hora - 1], (short)(95), s);
                }
                #endregion
                #region Tithi, AshtaMangal & Rikta Teetihi
                // p sorts the tithi into five classes that repeat every five tithis. The rules
                // below compare it against 0 to 4, using the Nanda, Bhadra, Jaya and Purna labels
                // in their comments. Example: Tithi 0 gives p 1, Tithi 2 gives p 3, Tithi 4 gives
                // p 0 and Tithi 5 gives p 1 again.
                p = (byte)((MuhurtaArray[s].Tithi + 1) % 5);
                // t is the 1-based tithi within its paksh, 1 to 15 for Tithi values 0 to 29.
                // Example: Tithi 3 and Tithi 18 both give t 4, so t-based rules fire in both
                // halves of the month.
                t = (byte)((MuhurtaArray[s].Tithi % 15) + 1);

                // mmYogaAusp[9] gates the whole auspicious-yoga group, and entries 0 to 8 are the
                // modes for slots 25 to 33 in order. MarkAuspicious awards 2 of 2 only for mode 2,
                // so these rules can raise Points but never reject a day.
                if (mmYogaAusp[9] != 4) // Yoga AshtaMangal check not turned off
                {
                    // First rule: a weekday paired with one of its listed Nakshatra[2] values.
                    // Nakshatra[2] is the star index every star rule in this method reads.
                    if (mmYogaAusp[0] != 4)
                    {
                        // Vaar values 0 to 6 select the weekday cases. Any other value matches no
                        // case and leaves TF false.
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (MuhurtaArray[s].Nakshatra[2] == 12 || MuhurtaArray[s].Nakshatra[2] == 18 ||
                                    MuhurtaArray[s].Nakshatra[2] == 11 || MuhurtaArray[s].Nakshatra[2] == 20 ||
                                    MuhurtaArray[s].Nakshatra[2] == 25 || MuhurtaArray[s].Nakshatra[2] == 7 ||
                                    MuhurtaArray[s].Nakshatra[2] == 0)
                                {
                                    // The case only sets TF; scoring happens once after the
                                    // switch, so each case stays a plain membership test.
                                    TF = true; // True
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (MuhurtaArray[s].Nakshatra[2] == 21 || MuhurtaArray[s].Nakshatra[2] == 3 ||
                                    MuhurtaArray[s].Nakshatra[2] == 4 || MuhurtaArray[s].Nakshatra[2] == 7 ||
                                    MuhurtaArray[s].Nakshatra[2] == 16)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (MuhurtaArray[s].Nakshatra[2] == 0 || MuhurtaArray[s].Nakshatra[2] == 25 ||
                                    MuhurtaArray[s].Nakshatra[2] == 2 || MuhurtaArray[s].Nakshatra[2] == 8)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (MuhurtaArray[s].Nakshatra[2] == 3 || MuhurtaArray[s].Nakshatra[2] == 16 ||
                                    MuhurtaArray[s].Nakshatra[2] == 12 || MuhurtaArray[s].Nakshatra[2] == 2 ||
                                    MuhurtaArray[s].Nakshatra[2] == 4)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (MuhurtaArray[s].Nakshatra[2] == 26 || MuhurtaArray[s].Nakshatra[2] == 16 ||
                                    MuhurtaArray[s].Nakshatra[2] == 0 || MuhurtaArray[s].Nakshatra[2] == 6 ||
                                    MuhurtaArray[s].Nakshatra[2] == 7)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (MuhurtaArray[s].Nakshatra[2] == 26 || MuhurtaArray[s].Nakshatra[2] == 16 ||
                                    MuhurtaArray[s].Nakshatra[2] == 0 || MuhurtaArray[s].Nakshatra[2] == 6 ||
                                    MuhurtaArray[s].Nakshatra[2] == 21)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (MuhurtaArray[s].Nakshatra[2] == 21 || MuhurtaArray[s].Nakshatra[2] == 3 ||
                                    MuhurtaArray[s].Nakshatra[2] == 14)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        // TF is either still false from its start-of-day reset or was set by the
                        // matching case above.
                        if (TF == true)
                        {
                            MarkAuspicious(mmYogaAusp[0], (short)(25), s);
                        }
                    }
                    // Second rule: each weekday paired with one tithi class p, scored in slot 26.
                    if (mmYogaAusp[1] != 4)
                    {
                        // The reset is required because TF may still be true from the star rule
                        // above, which would otherwise carry into this rule.
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (p == 3) // Purna
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (p == 1) // Bhadra
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (p == 3) // Purna
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (p == 2) // Jaya
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (p == 0) // Nanda
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (p == 1) // Bhadra
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                // For Sani the class is 4, the one class without a label comment.
                                // With p = (Tithi + 1) % 5, that matches Tithi 3, 8, 13 and every
                                // fifth tithi after.
                                if (p == 4)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkAuspicious(mmYogaAusp[1], (short)(26), s);
                        }
                    }
                    // Third rule: a second weekday-to-class table, scored in slot 27. For every
                    // weekday it names a different class from the previous table, so a day never
                    // hits both slot 26 and slot 27.
                    if (mmYogaAusp[2] != 4)
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (p == 0) // Nanda
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (p == 0) // Nanda
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (p == 2) // Jaya
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (p == 1) // Bhadra
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (p == 3) // Purna
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (p == 4)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (p == 1) // Bhadra
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkAuspicious(mmYogaAusp[2], (short)(27), s);
                        }
                    }
                    // The fourth and fifth rules share the weekday set and p == 2 but test
                    // different star lists, writing slots 28 and 29. The lists have no star in
                    // common, so at most one of the two fires.
                    if (mmYogaAusp[3] != 4)
                    {
                        if (MuhurtaArray[s].Vaar == 0 || MuhurtaArray[s].Vaar == 2 || MuhurtaArray[s].Vaar == 6) // Ravi, Mangal & Shani
                        {
                            if (p == 2)
                            {
                                if (MuhurtaArray[s].Nakshatra[2] == 2 || MuhurtaArray[s].Nakshatra[2] == 6 ||
                                    MuhurtaArray[s].Nakshatra[2] == 11 || MuhurtaArray[s].Nakshatra[2] == 15 ||
                                    MuhurtaArray[s].Nakshatra[2] == 20 || MuhurtaArray[s].Nakshatra[2] == 24)
                                {
                                    MarkAuspicious(mmYogaAusp[3], (short)(28), s);
                                }
                            }
                        }
                    }
                    if (mmYogaAusp[4] != 4)
                    {
                        if (MuhurtaArray[s].Vaar == 0 || MuhurtaArray[s].Vaar == 2 || MuhurtaArray[s].Vaar == 6) // Ravi, Mangal & Shani
                        {
                            if (p == 2)
                            {
                                if (MuhurtaArray[s].Nakshatra[2] == 4 || MuhurtaArray[s].Nakshatra[2] == 13 ||
                                    MuhurtaArray[s].Nakshatra[2] == 22)
                                {
                                    MarkAuspicious(mmYogaAusp[4], (short)(29), s);
                                }
                            }
                        }
                    }
                    // Weekday 0 with star 7 writes slot 30; weekday 4 with the same star writes
                    // slot 31 in the next rule.
                    if (mmYogaAusp[5] != 4)
                    {
                        if (MuhurtaArray[s].Vaar == 0 && MuhurtaArray[s].Nakshatra[2] == 7) // Ravi + Pushya
                        {
                            MarkAuspicious(mmYogaAusp[5], (short)(30), s);
                        }
                    }
                    if (mmYogaAusp[6] != 4)
                    {
                        if (MuhurtaArray[s].Vaar == 4 && MuhurtaArray[s].Nakshatra[2] == 7) // Guru+Pushya
                        {
                            MarkAuspicious(mmYogaAusp[6], (short)(31), s);
                        }
                    }
                    // Weekdays 2 and 6 on class 4 write slot 32. That class is Tithi 3, 8, 13 and
                    // so on.
                    if (mmYogaAusp[7] != 4)
                    {
                        if (MuhurtaArray[s].Vaar == 2 || MuhurtaArray[s].Vaar == 6) // Mangal & Shani
                        {
                            if (p == 4)
                            {
                                MarkAuspicious(mmYogaAusp[7], (short)(32), s);
                            }
                        }
                    }
                    // Distance from Nakshatra[1] forward to Nakshatra[2] on the 27-star cycle.
                    // Adding 27 before the modulo keeps the result in 0 to 26 when Nakshatra[2] is
                    // the smaller index. Example: Nakshatra[2] 2 and Nakshatra[1] 20 give (2 - 20
                    // + 27) % 27 = 9, one of the listed cases.
                    n = (short)((MuhurtaArray[s].Nakshatra[2] - MuhurtaArray[s].Nakshatra[1] + 27) % 27);
                    if (mmYogaAusp[8] != 4)
                    {
                        // Distances 3, 5, 8, 9, 12 and 19 award slot 33; any other distance leaves
                        // that slot untouched.
                        switch (n)
                        {
                            case 3:
                            case 5:
                            case 8:
                            case 9:
                            case 12:
                            case 19:
                                MarkAuspicious(mmYogaAusp[8], (short)(33), s);
                                break;
                        }
                    }
                }
                #endregion
                #region Tithi, Rikta Teetihi
                // mmYogaInausp[6] gates the inauspicious group, and entries 0 to 5 are passed to
                // MarkInauspiciousYoga together with slots 34 to 39. The group runs whatever the auspicious gate
                // holds, because p and t were computed outside that block.
                if (mmYogaInausp[6] != 4)
                {
                    #region Rikta Teetihi
                    // Weekday-to-class table whose hit goes to slot 34.
                    if (mmYogaInausp[0] != 4)
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                // Weekday 0 and weekday 2 both match class 1, and weekdays 1 and 5
                                // both match class 2; each day still hits slot 34 at most once.
                                if (p == 1)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (p == 2)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (p == 1)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (p == 3)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (p == 4)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (p == 2)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (p == 0)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[0], (short)(34), s);
                        }
                    }
                    #endregion

                    // Each weekday paired with a single Nakshatra[2] value. Weekday 5 has no case,
                    // so it never hits slot 35.
                    if (mmYogaInausp[1] != 4)
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (MuhurtaArray[s].Nakshatra[2] == 1)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (MuhurtaArray[s].Nakshatra[2] == 5)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (MuhurtaArray[s].Nakshatra[2] == 9)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (MuhurtaArray[s].Nakshatra[2] == 13)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (MuhurtaArray[s].Nakshatra[2] == 17)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (MuhurtaArray[s].Nakshatra[2] == 24)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[1], (short)(35), s);
                        }
                    }
                    // Each weekday paired with a single t value, so the rule fires in either
                    // paksh. Example: weekday 2 on Tithi 4 or Tithi 19 gives t 5 and hits slot 36.
                    if (mmYogaInausp[2] != 4)
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (t == 12)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (t == 11)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (t == 5)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (t == 3)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (t == 6)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (t == 8)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (t == 9)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[2], (short)(36), s);
                        }
                    }
                    // Fires when t equals the weekday plus 5, so weekday 0 needs t 5 and weekday 6
                    // needs t 11. Slot 37.
                    if (mmYogaInausp[3] != 4)
                    {
                        if (t == MuhurtaArray[s].Vaar + 5)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[3], (short)(37), s);
                        }
                    }
                    // Same test with weekday 0 moved to 7, so weekday 0 needs t 12 while weekday 1
                    // needs t 6 and weekday 6 needs t 11. Days on weekdays 1 to 6 therefore hit
                    // slots 37 and 38 together; only weekday 0 differs between the two rules.
                    if (mmYogaInausp[4] != 4)
                    {
                        // n reuses the variable from the star-distance rule, whose value is no
                        // longer needed at this point.
                        n = MuhurtaArray[s].Vaar;
                        if (n == 0)
                        {
                            n = 7;
                        }
                        if (t == n + 5)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[4], (short)(38), s);
                        }

                    }
                    // Another weekday-to-single-star table, scored in slot 39.
                    if (mmYogaInausp[5] != 4)
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (MuhurtaArray[s].Nakshatra[2] == 9)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (MuhurtaArray[s].Nakshatra[2] == 15)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (MuhurtaArray[s].Nakshatra[2] == 5)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (MuhurtaArray[s].Nakshatra[2] == 18)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (MuhurtaArray[s].Nakshatra[2] == 2)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (MuhurtaArray[s].Nakshatra[2] == 3)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (MuhurtaArray[s].Nakshatra[2] == 12)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkInauspiciousYoga(mmYogaInausp[5], (short)(39), s);
                        }

                    }
                }
                #endregion

                #region Yatra
                // moonSignDirection and dayDirection are read from mmDirection[0] and [1] on every day, so they hold the
                // same direction codes for every day in the run.
                moonSignDirection = mmDirection[0]; // Moon Sign Direction
                dayDirection = mmDirection[1]; // Sunrise's Day Direction

                // mmYatra[6] gates the travel group. Entries 0 to 5 are the MarkSpecial modes for
                // slots 40 to 44 and 116, so a mode of 0 in any of them rejects a day that hits
                // that rule.
                if (mmYatra[6] != 4)
                {
                    // Each weekday paired with a set of dayDirection codes, with the codes listed in the
                    // case comments. Slot 40.
                    if (mmYatra[0] != 4) // Suryadi Disha Shul
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (dayDirection == 8 || dayDirection == 4) // North or South
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (dayDirection == 2 || dayDirection == 6) // East or West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (dayDirection == 7 || dayDirection == 1) // South-East or North-West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (dayDirection == 5) // South-West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (dayDirection == 3 || dayDirection == 6) // North-East or West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (dayDirection == 8 || dayDirection == 4 || dayDirection == 5) // North, South or South-West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (dayDirection == 2) // East 
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkSpecial(mmYatra[0], (short)(40), s);
                        }
                    }
                    // A second weekday table against dayDirection, with one code per weekday. Slot 41.
                    if (mmYatra[1] != 4) // Som Rasi Disha Shul
                    {
                        TF = false;
                        switch (MuhurtaArray[s].Vaar)
                        {
                            #region Ravi
                            case 0:
                                if (dayDirection == 1) // North-West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Som
                            case 1:
                                if (dayDirection == 7) // South-East
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Mangal
                            case 2:
                                if (dayDirection == 4) // South
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Budh
                            case 3:
                                if (dayDirection == 8) // North
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Guru
                            case 4:
                                if (dayDirection == 3) // North-East
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Shukra
                            case 5:
                                if (dayDirection == 6) // West
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region Sani
                            case 6:
                                if (dayDirection == 2) // East
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkSpecial(mmYatra[1], (short)(41), s);
                        }
                    }
                    // Switches on moonSignDirection, not dayDirection. Codes 1 to 4 each list stars, and code 3 also
                    // accepts Rasi[2] 10 or 11; any other moonSignDirection code never hits slot 42.
                    if (mmYatra[2] != 4) // Rasi Shul
                    {
                        TF = false;
                        switch (moonSignDirection)
                        {
                            #region N-E
                            case 1:
                                if (MuhurtaArray[s].Nakshatra[2] == 10 || MuhurtaArray[s].Nakshatra[2] == 11 ||
                                    MuhurtaArray[s].Nakshatra[2] == 12 || MuhurtaArray[s].Nakshatra[2] == 15)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region S-E
                            case 2:
                                if (MuhurtaArray[s].Nakshatra[2] == 17 || MuhurtaArray[s].Nakshatra[2] == 19 ||
                                    MuhurtaArray[s].Nakshatra[2] == 20)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region S-W
                            case 3:
                                if (MuhurtaArray[s].Nakshatra[2] == 15 || MuhurtaArray[s].Nakshatra[2] == 21 ||
                                    MuhurtaArray[s].Nakshatra[2] == 24 || MuhurtaArray[s].Rasi[2] == 10 ||
                                    MuhurtaArray[s].Rasi[2] == 11)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region N-W
                            case 4:
                                if (MuhurtaArray[s].Nakshatra[2] == 3 || MuhurtaArray[s].Nakshatra[2] == 7 ||
                                    MuhurtaArray[s].Nakshatra[2] == 18)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkSpecial(mmYatra[2], (short)(42), s);
                        }
                    }
                    // Switches on dayDirection with codes 1 to 8, each matched to a pair of t values. Codes
                    // 5 and 7 test the raw Tithi for their second value, 29 and 14. Both of those
                    // give t 15, so using Tithi picks only one of the two halves of the month.
                    if (mmYatra[3] != 4) // Tithi Shul
                    {
                        TF = false;
                        switch (dayDirection)
                        {
                            #region North
                            case 1:
                                if (t == 2 || t == 10)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region South
                            case 2:
                                if (t == 1 || t == 9)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region East
                            case 3:
                                if (t == 5 || t == 13)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region West
                            case 4:
                                if (t == 6 || t == 14)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region South-West
                            case 5:
                                if (t == 8 || MuhurtaArray[s].Tithi == 29)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region North-East
                            case 6:
                                if (t == 3 || t == 11)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region South-East
                            case 7:
                                if (t == 7 || MuhurtaArray[s].Tithi == 14)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region North-West
                            case 8:
                                if (t == 4 || t == 12)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkSpecial(mmYatra[3], (short)(43), s);
                        }
                    }
                    // n is the remainder of Rasi[2] by 4, so signs four apart share a class.
                    // Example: Rasi[2] 5 gives 1, which hits when moonSignDirection is 1, and Rasi[2] 8 gives 0,
                    // which hits when moonSignDirection is 4. Slot 44.
                    if (mmYatra[4] != 4) // Paad Shul
                    {
                        n = (byte)(MuhurtaArray[s].Rasi[2] % 4);
                        TF = false;
                        switch (moonSignDirection)
                        {
                            #region North-East
                            case 1:
                                if (n == 1)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region South-East
                            case 2:
                                if (n == 2)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region South-West
                            case 3:
                                if (n == 3)
                                {
                                    TF = true;
                                }
                                break;
                            #endregion
                            #region North-West
                            case 4:
                                if (n == 0)
                                {
                                    TF = true;
                                }
                                break;
                                #endregion
                        }
                        if (TF == true)
                        {
                            MarkSpecial(mmYatra[4], (short)(44), s);
                        }
                    }
                    // The Chor-Baan flag writes slot 116 with mode mmYatra[5].
                    if (mmYatra[5] != 4)
                    {
                        if (MuhurtaArray[s].ChorBaan == 1)   // Chor-Baan
                        {
                            MarkSpecial(mmYatra[5], (short)(116), s);
                        }
                    }
                }
                #endregion
                // Tally step. Every rule for this day has written its slots by now, so the sums
                // below see the final values. x and the day's total start from 0 for each day.
                x = 0;
                TotMaxMarks[s] = 0;
                // j covers slots 0 to limit - 1, which includes every fixed slot used above only
                // if day 0's Marks is longer than 116.
                for (j = 0; j < limit; j++)
                {
                    // Points is added to rather than assigned, so the result includes whatever the
                    // day held on entry.
                    MuhurtaArray[s].Points += MuhurtaArray[s].Marks[j];
                    // Only FlagRej 1 counts as a reject; 2, 3, 4 and 5 leave the day eligible.
                    // Among the Mark helpers shown, FlagRej 1 comes only from MarkVaar in standard
                    // mode with grade 0 or from MarkSpecial with mode 0.
                    if (MuhurtaArray[s].FlagRej[j] == 1)
                    {
                        x = 1;
                    }
                    // The MaxMarks values add up to the day's possible total. Example: one
                    // rejecting MarkSpecial hit adds 20 here and 0 to Points, and one standard
                    // weekday grade of 2 adds 10 to both.
                    TotMaxMarks[s] += MuhurtaArray[s].MaxMarks[j];
                }
                // Assigned once after the loop, so the day's flag reflects every slot together.
                MuhurtaArray[s].FlagReject = x;

                #region Vivaha
                // This check comes after FlagReject is set, so a RekhaTotal below 5 rejects the
                // day even when no slot was flagged, and the tally cannot clear it. It needs
                // mmVivahSpecial[0] and [4] both not 4, and VivahArray is indexed by the same day
                // index s.
                if (mmVivahSpecial[0] != 4 && mmVivahSpecial[4] != 4 && VivahArray[s].RekhaTotal < 5)
                {
                    MuhurtaArray[s].FlagReject = 1;
                }
                #endregion
            }
        }
        #region File-No.-2
        /// <summary>
        /// Scores one slot from two settings: CheckVal picks the mode and CheckArr the grade within
        /// it. Special mode gives 0, 3 or 5 of 5 and always FlagRej 2, so it never rejects.
        /// Standard mode gives 0, 5 or 10 of 10 with FlagRej 1, 2 or 3, so only grade 0 rejects.
        /// Any other mode writes 0 of 0 with FlagRej 5. Example: standard mode with grade 2 gives
        /// 10 of 10 and FlagRej 3.
        /// </summary>
        private void MarkVaar(byte CheckVal, byte CheckArr, byte CalVal, short FromArr, ushort s)
        {
            switch (CheckVal)
            // 0 => Use standard marksheets,
            // 1 => Use Special Options,
            // else, Label only
            {
                case 1: // Use Special Options

                    switch (CheckArr)
                    // 0 => Marks 0
                    // 1 => Marks 3
                    // else, Marks 5
                    {
                        case 0:
                            MuhurtaArray[s].FlagRej[FromArr] = (byte)2;
                            MuhurtaArray[s].Marks[FromArr] = 0;
                            break;
                        case 1:
                            MuhurtaArray[s].FlagRej[FromArr] = (byte)2;
                            MuhurtaArray[s].Marks[FromArr] = 3;
                            break;
                        default:
                            MuhurtaArray[s].FlagRej[FromArr] = (byte)2;
                            MuhurtaArray[s].Marks[FromArr] = 5;
                            break;
                    }
                    // MaxMarks is set after the inner switch, once for all three grades.
                    MuhurtaArray[s].MaxMarks[FromArr] = 5;
                    break;

                case 0: // Use Standard Marksheets
                    if (CheckArr == 0)
                    {
                        // Grade 0 in standard mode is the only path in this helper to FlagRej 1,
                        // which makes ProcessMarks reject the day.
                        MuhurtaArray[s].FlagRej[FromArr] = (byte)1;
                        MuhurtaArray[s].Marks[FromArr] = 0;
                    }
                    else if (CheckArr == 1)
                    {
                        MuhurtaArray[s].FlagRej[FromArr] = (byte)2;
                        MuhurtaArray[s].Marks[FromArr] = 5;
                    }
                    else
                    {
                        MuhurtaArray[s].FlagRej[FromArr] = (byte)3;
                        MuhurtaArray[s].Marks[FromArr] = 10;
                    }
                    // The standard maximum is 10, twice the special-mode maximum, whatever grade
                    // was chosen.
                    MuhurtaArray[s].MaxMarks[FromArr] = 10;
                    break;

                // Any mode other than 0 or 1 zeroes both marks, so the slot adds nothing to Points
                // or TotMaxMarks.
                default: // Label Only
                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 0;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)5;
                    break; // Label only
            }
        }

        /// <summary>
        /// Awards a fixed score with no grade. Mode 2 gives 5 of 5 with FlagRej 3, mode 3 gives 10
        /// of 10 with FlagRej 4, and anything else labels the slot with 0 of 0 and FlagRej 5. It
        /// never writes FlagRej 1, so it cannot reject a day.
        /// </summary>
        private void MarkStandard(byte CheckVal, short FromArr, ushort s)
        {
            switch (CheckVal)
            // 2 => Use Special Options,
            // 3 => Standard Marksheet
            // else, Label only
            {
                case 2: // Use Special Options

                    MuhurtaArray[s].Marks[FromArr] = 5;
                    MuhurtaArray[s].MaxMarks[FromArr] = 5;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)3;
                    break;

                case 3: // Use Standard Marksheets
                    MuhurtaArray[s].Marks[FromArr] = 10;
                    MuhurtaArray[s].MaxMarks[FromArr] = 10;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)4;
                    break;

                default: // Label Only
                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 0;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)5;
                    break; // Label only
            }
        }

        /// <summary>
        /// Used by the auspicious-yoga rules. Only mode 2 counts, adding 2 to both Marks and
        /// MaxMarks with FlagRej 3. Every other mode, including 0 and 1, writes 0 of 0 with FlagRej
        /// 5, so a hit can raise a day's score but never reject it.
        /// </summary>
        private void MarkAuspicious(byte CheckVal, short FromArr, ushort s)
        {
            switch (CheckVal)
            // 2 => Use Special Options,
            // else, Label only
            {
                case 2: // Use Special Options

                    MuhurtaArray[s].Marks[FromArr] = 2;
                    MuhurtaArray[s].MaxMarks[FromArr] = 2;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)3;
                    break;

                default:
                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 0;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)5;
                    break; // Label only
            }
        }

        /// <summary>
        /// Used for rules that count against a day: every mode leaves Marks at 0, so a hit never
        /// adds points. Mode 0 sets FlagRej 1, which rejects the day, and raises the maximum by 20.
        /// Mode 1 raises the maximum by 5 with FlagRej 2, widening the gap between Points and
        /// TotMaxMarks without rejecting. Other modes label the slot with 0 of 0. Example: two
        /// mode-1 hits on one day add 10 to TotMaxMarks and nothing to Points.
        /// </summary>
        private void MarkSpecial(byte CheckVal, short FromArr, ushort s)
        {
            switch (CheckVal)
            // 0 => Reject,
            // 1 => Use Special Options,
            // else, Label only
            {
                // Marks stay 0 while MaxMarks becomes 5, so the hit costs the day five possible
                // points.
                case 1: // Use Special Options

                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 5;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)2;
                    break;

                // The 20-point maximum still counts toward TotMaxMarks even though the day is
                // rejected.
                case 0: // Reject
                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 20;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)1;
                    break;

                default: // Label Only
                    MuhurtaArray[s].Marks[FromArr] = 0;
                    MuhurtaArray[s].MaxMarks[FromArr] = 0;
                    MuhurtaArray[s].FlagRej[FromArr] = (byte)5;
                    break;
            }
        }
        #endregion
    }

}
