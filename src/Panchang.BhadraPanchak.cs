/*
 * Walks day by day from a start date over a span of months and, for each day, records when certain
 * Moon-based windows start and end between that day's sunrise and the next one. Each method gets
 * sunrise, next sunrise and Sun/Moon longitudes from Astronomy, finds the crossing moments with
 * CalculateTransit, converts them to local hours, and adds the day, the time and a weekday under
 * one shared key j to pDayArr and to either the start pair (pYStart, pYStartDay) or the ending
 * pair (pYEnding, pYEndingDay) of tables. The methods write instance members such as searchDay,
 * nextSunRiseDay, SunDeg and MonDeg, and also the globals GlobalFunction.Lmt1 and
 * ActiveSet.OptSunRise, so concurrent calls would overwrite each other's state. Any exception ends
 * the walk silently, and the method returns the key counter reached, not an entry count.
 */
using System;
using System.Collections;


namespace DallaRa
{

	public partial class Panchang 
	{
		/// <summary>
		/// Records each time the Moon enters the 0-based nakshatras 26, 8 or 17 (start tables) and
		/// each time it leaves the 1-based nakshatras 1, 10 or 19 (ending tables). Only crossings
		/// before the next sunrise count. j grows by one per entry and by one more per day, so the
		/// return value is entries plus days processed.
		/// </summary>
		public int CallGandMoolNakshatra(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
		{
 
			DateTime date1 = default(DateTime);
			TimeSpan dateDiff = default(TimeSpan);

			Astronomy astronomy = new Astronomy();
			int nCntDays = default;

			var noon = new TmType();
			double nakIndex;
			short nakshatra;
			double moonLong;
			short weekDay;
			double retVal;
			ushort errMsg = 0;

			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double thisdate = 0;
			int j = 0;
			try
			{
 
				DateTime dtCurrentGrg = new DateTime(piday.Year, piday.Month, piday.Day);
				// The span runs to the day before start plus AddMonths. With AddMonths 1 and a
				// start on day 1 of a 31-day month, the difference is 30 days, so 31 days are
				// processed. AddMonths 0 or below gives a count of 0 or less, and the loop does
				// not run.
				DateTime dtCalculDate = dtCurrentGrg.AddMonths(AddMonths);

				date1 = dtCalculDate.AddDays(-1);

				dateDiff = date1.Subtract(dtCurrentGrg);
				nCntDays = dateDiff.Days + 1;

				// These globals are set on every call and stay changed after it returns.
				GlobalFunction.Lmt1 = 10964d;
				noon.Hour = 12;
				noon.Minute = 0;
				noon.Second = 0;
				GlobalFunction.ActiveSet.OptSunRise = false;
				for (int i = 0; i < nCntDays; i++)
				{
					// The day number at noon of piday is the anchor for finding that day's
					// sunrise. The value SunRise returns for searchDay + 1.5 is treated as the end
					// of the day, and only crossings before it are recorded.
					thisdate = astronomy.Days(piday, noon);
					searchDay = astronomy.SunRise(thisdate);
					nextSunRiseDay = astronomy.SunRise(searchDay + 1.5f);
					// Gives a weekday 0..6 from the day number shifted by dZone/360 of a day. It
					// is stored with every entry of this day.
					weekDay = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1f, 7));
					SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
					MonDeg = astronomy.CalcDegreePanchang(2, searchDay);

					moonLong = Astronomy.Modulo(MonDeg, 360);

					//------- calculation for gand from start nakshatra 
					nakshatra = (short)(System.Math.Floor((moonLong * 3) / 40f));
					curNakshatra = (short)Astronomy.Modulo(nakshatra + 1, 27);
					
					// Modulo(26 + 1, 27) is 0, so this maps it to 27. curNakshatra is therefore
					// 1..27 and 1-based, while nakIndex stays 0-based 0..26 and names the next
					// nakshatra.
					if(curNakshatra == 0)
						curNakshatra = 27;
					nakshatraEndTime = searchDay;
 
					nakIndex = Astronomy.Modulo(nakshatra + 1, 27);
 
					// retVal is the raw day value of the crossing and is what gets compared with
					// nextSunRiseDay. nakshatraEndTime holds the same moment in local hours, which
					// is what gets stored.
					retVal = CalculateTransit(nakshatraEndTime, nakIndex * 40 / 3, 2, 1);
					nakshatraEndTime = ToLocalHours(ref retVal);
 
					// Each pass handles one nakshatra boundary that falls before the next sunrise.
					// If the first boundary is later, the day adds no entries.
					while (retVal < nextSunRiseDay)
					{
						AdjustAfterMidnight(ref nakshatraEndTime);
 
						// nakIndex is the nakshatra being entered at nakshatraEndTime. In the
						// example above, nakIndex 8 is in this set, so the crossing at 106.67
						// degrees is stored as a start.
						if (nakIndex == 26 | nakIndex == 8 | nakIndex == 17)
						{
							pDayArr.Add(j,piday);
							pYStart.Add(j, nakshatraEndTime);
							pYStartDay.Add(j, weekDay);
							j =  j + 1;
						}

						// curNakshatra is the nakshatra being left. A 1-based 1, 10 or 19 ending
						// before the next sunrise is stored as an ending. The matching start may
						// have been recorded on an earlier day.
						if (curNakshatra == 1 | curNakshatra == 10 | curNakshatra == 19)
						{
							
							pDayArr.Add(j, piday);
							pYEnding.Add(j, nakshatraEndTime);
							pYEndingDay.Add(j, weekDay);
							j =  j + 1;
						}
						// The next search starts from the raw crossing, not from the local-hours
						// value.
						nakshatraEndTime = retVal;
						nakIndex = Astronomy.Modulo(nakIndex + 1, 27);

						// After the advance, the new nakIndex, read as 1-based, is the nakshatra
						// now current. This keeps the two numbering schemes aligned, with 0 mapped
						// to 27 again.
						curNakshatra = (short)nakIndex;
						if (curNakshatra == 0)
							curNakshatra = 27;
						retVal = CalculateTransit(nakshatraEndTime, nakIndex * 40 / 3, 2, 1);
						nakshatraEndTime = ToLocalHours(ref retVal);
						// The loop leaves once the following crossing is at or after the next
						// sunrise.
						if (retVal < nextSunRiseDay)
						{
							errMsg = 1;
						}
						else
						{
							break; 
						}
					}
					// errMsg is set to 0 just before the test, so the block below runs on every
					// day.
					errMsg = 0;
					if (errMsg == 0)
					{
						piday =  astronomy.AddDaystoDate(piday, 1);
						searchDay =  nextSunRiseDay;
						 // This extra per-day increment leaves gaps between keys. Callers should
						 // iterate the tables' keys rather than assume 0..n-1.
						 j =  j +1;
					}
				}
			}
			catch (Exception)
			{
			}

			// After an exception the empty catch falls through to here, returning the counter and
			// the partly filled tables.
			return j;
		}

		/// <summary>
		/// Compares the Moon's 1-based sign at this sunrise and at the next one. A move from 10 to
		/// 11 stores the moment the Moon enters sign 11 as a start, and a move from 12 to 1 stores
		/// the moment it leaves sign 12 as an ending. The key and return-value scheme matches the
		/// Gand method: entries plus days.
		/// </summary>
		public int CallPanchak(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
		{
			DateTime date1 = default(DateTime);
			TimeSpan dateDiff = default;

			Astronomy astronomy = new Astronomy();
			int nCntDays = 0;
			var noon = new TmType();
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double retVal;
			double thisdate = 0;
			int j = 0;
			try
			{
				double signIndex;
				short rahuStart;
				short signAtNextRise;
 
				DateTime dtCurrentGrg = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime dtCalculDate = dtCurrentGrg.AddMonths(AddMonths);

				date1 = dtCalculDate.AddDays(-1);
				dateDiff = date1.Subtract(dtCurrentGrg);
				nCntDays = dateDiff.Days + 1;
                
				 
				GlobalFunction.Lmt1 = 10964d;
				noon.Hour = 12;
				noon.Minute = 0;
				noon.Second = 0;
				GlobalFunction.ActiveSet.OptSunRise = false;
				for (int i = 0; i < nCntDays; i++)
				{
					thisdate = astronomy.Days(piday, noon);
				  
					searchDay = astronomy.SunRise(thisdate);
					nextSunRiseDay = astronomy.SunRise(searchDay + 1.5f);
				 
					// rahuStart holds the same 0..6 weekday value the other methods compute, and
					// is stored with each entry.
					rahuStart = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d,7));
					  
					SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
					MonDeg = astronomy.CalcDegreePanchang(2, searchDay);

					// Gives a 1-based sign of 30 degrees. Example: MonDeg 295 gives floor(9.83) +
					// 1 = 10.
					moonRasiNo = (short)(System.Math.Floor(MonDeg/(360.0f/12)) + 1);

					// The search starts 1e-05 of a day before sunrise, so a crossing at sunrise
					// itself is not missed.
					moonRasiEndTime = searchDay -1.0e-05;
					// signIndex is the 0-based next sign, so signIndex*30 is the end of the
					// current sign. In the example, 10 gives a target of 300 degrees. For sign 12
					// it gives 0 degrees, the 12-to-1 boundary.
					signIndex = Astronomy.Modulo(moonRasiNo,12);

					
					retVal = CalculateTransit(moonRasiEndTime, signIndex * 30, 2, 1);
					moonRasiEndTime = ToLocalHours(ref retVal);
					// MonDeg is overwritten with the next-sunrise longitude, and that value is
					// what remains in the member afterwards.
					MonDeg = astronomy.CalcDegreePanchang(2, nextSunRiseDay);
					signAtNextRise = (short)(Math.Floor(MonDeg / 30) + 1);

					// In the example, a next-sunrise longitude of 308 gives sign 11, so the
					// 300-degree crossing is stored as a start.
					if (moonRasiNo == 10 && signAtNextRise == 11)
					{
						AdjustAfterMidnight(ref moonRasiEndTime);
						
						pDayArr.Add(j, piday);
						pYStart.Add(j, moonRasiEndTime);
						pYStartDay.Add(j, rahuStart);
						 
						j = j + 1;
					}

					if (moonRasiNo == 12 && signAtNextRise == 1)
					{
						AdjustAfterMidnight(ref moonRasiEndTime);
			
						
						pDayArr.Add(j, piday);
						pYEnding.Add(j, moonRasiEndTime);
						
						pYEndingDay.Add(j, rahuStart);
						 
						j = j + 1;
					}
					piday = astronomy.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					 j = j+1;
				}
			}
			catch (Exception)
			{
			}
			return j;
		}

 
		/// <summary>
		/// Splits the Moon–Sun difference into 60 steps of 6 degrees and stores the start and end
		/// of every step whose karana number, in the repeating 1..7 cycle, is 7. Only steps that
		/// begin or end before the next sunrise count.
		/// </summary>
		public int CallBhadra(DtType piday,int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
		{
			
			DateTime date1 = default(DateTime);
			TimeSpan dateDiff = default(TimeSpan);

			Astronomy astronomy = new Astronomy();
			int nCntDays = 0;

			TmType noon;
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();

			double retVal;
			double thisdate=0;
			int j = 0;
			double karanaIndex;
			short karana;
			short weekDay;

			try
			{
				DateTime dtCurrentGrg = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime dtCalculDate = dtCurrentGrg.AddMonths(AddMonths);

				date1 = dtCalculDate.AddDays(-1);

				dateDiff = date1.Subtract(dtCurrentGrg);
				nCntDays = dateDiff.Days + 1;

				GlobalFunction.Lmt1 = 10964d;
				noon = new TmType();
				noon.Hour = 12;
				noon.Minute = 0;
				noon.Second = 0;
				GlobalFunction.ActiveSet.OptSunRise = false;
				for (int i = 0; i < nCntDays; i++)
				{
					thisdate = astronomy.Days(piday, noon);
					searchDay = astronomy.SunRise(thisdate);
					nextSunRiseDay = astronomy.SunRise(searchDay + 1.5f);
					weekDay = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));

					SunDeg = astronomy.CalcDegreePanchang(1, searchDay);
					MonDeg = astronomy.CalcDegreePanchang(2, searchDay);

 
					// The mapping gives curKaran 1..11. Example: a difference of 45 degrees is
					// step 7, so Modulo(6, 7) + 1 gives 7. Step 0 maps through 60 to 10, giving
					// curKaran 11. Steps 57..59 become 7..9, giving 8..10.
					karana = (short)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6));
					if (karana == 0)
					{
						karana = 60;
					}
					if (karana == 60)
					{
						karana = 10;
					}
					else if (karana > 56)
					{
						karana = (short)(karana - 50);
					}
					else
					{
						karana = (short)Astronomy.Modulo(karana - 1, 7);
					}
					curKaran = (short)(karana + 1);

					// The raw step 0..59 is recomputed because the mapped value overwrote it.
					// karanaIndex is the step that begins at the next boundary, karanaIndex*6
					// degrees.
					karana = (short)(Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6));

					karanaIndex = Astronomy.Modulo(karana + 1, 60);

					// The argument 3 is used here where the nakshatra and sign searches pass 2.
					// The target is a Moon–Sun difference boundary.
					retVal = CalculateTransit(searchDay, karanaIndex * 6, 3, 1);

					karanEndTime = ToLocalHours(ref retVal);

					while (retVal < nextSunRiseDay)
					{

						AdjustAfterMidnight(ref karanEndTime);
						// karanaIndex is the step starting at karanEndTime. Steps 7, 14, ..., 56
						// map to cycle number 7, so they are stored as starts. Steps 8, 15, ...,
						// 57 follow one of those, so they are stored as endings. The test > 5
						// excludes steps 0 and 1, which do not belong to the 1..7 cycle.
						if(karanaIndex % 7 == 0 & karanaIndex > 5)
						{
							 
							// The indexer replaces a value on an existing key instead of throwing,
							// unlike the Add calls used elsewhere.
							pYStart[j] = karanEndTime;
						 
							pDayArr.Add(j,piday);
							 
							pYStartDay.Add(j, weekDay); j = j + 1;
						}
						else if ( karanaIndex % 7 == 1 & karanaIndex > 5)
						{
						
							pYEnding.Add(j, karanEndTime);
							pDayArr.Add(j, piday);
							 
							pYEndingDay.Add(j, weekDay);j = j + 1;
						}

						 
						// searchDay moves to the raw crossing so the next search starts there.
						// From this point it no longer holds sunrise.
						searchDay = retVal;

						// karana takes the step just begun and is mapped below to curKaran the
						// same way as before the loop.
						karana = (short)(karanaIndex);
						karanaIndex = Astronomy.Modulo(karanaIndex + 1, 60);

						
						retVal = CalculateTransit(searchDay, karanaIndex * 6, 3, 1);
						 

						karanEndTime = ToLocalHours(ref retVal);
						if (retVal >= nextSunRiseDay)
						{
							 
							break;
						}
						else
						{
							if(karana == 0)
							{
								karana = 60;
							}
							if(karana == 60)
							{
								karana = 10;
							}
							else 
							{ 
								if(karana > 56)
									karana = (short)(karana -50);
								else
									karana = (short)Astronomy.Modulo(karana - 1,7);
							}
 
							curKaran = (short)(karana + 1);
						}
					}

					piday =  astronomy.AddDaystoDate(piday, 1);
					// This is the same per-day key increment as in the other report methods.
					j =  j + 1;
				}
			}
			catch (Exception)
			{
			}
 
			return j;
		}
        
		

		/// <summary>
		/// Finds windows when the Moon, between sunrises, is in a nakshatra listed for the day's
		/// weekday. It stores each window's start and end in local hours, relative to this day's
		/// sunrise.
		/// </summary>
		public int CallSarvarthSiddhiYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
		{

			DateTime date1 = default(DateTime);
			TimeSpan dateDiff = default(TimeSpan);

			Astronomy astronomy = new Astronomy();
			int nCntDays = default;

			var noon = new TmType();
			double dayStart;
			short riseNakshatra;
			short nextNakshatra;
			bool skipsNext;
			double thisdate = 0;
			double retVal = 0;

			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();

			// Keys start at 2 and there is no per-day increment, so the return value is 2 plus the
			// number of entries.
			int j = 2;
			double yogaStart = 0;
			double yogaEnd = 0;
			double dayOffset = 0;

			try
			{
 
				DateTime dtCurrentGrg = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime dtCalculDate = dtCurrentGrg.AddMonths(AddMonths);

				date1 = dtCalculDate.AddDays(-1);

				dateDiff = date1.Subtract(dtCurrentGrg);
				nCntDays = dateDiff.Days + 1;

 
				GlobalFunction.ActiveSet.OptSunRise = false;

				GlobalFunction.Lmt1 = 10964d;
				noon.Hour = 12;
				noon.Minute = 0;
				noon.Second = 0;
 
				for (int i = 0; i < nCntDays; i++)
				{
				 
					thisdate = astronomy.Days(piday, noon);
					searchDay = astronomy.SunRise(thisdate);
					// dayStart keeps the sunrise value as the reference for turning crossing times
					// into hours.
					dayStart = searchDay;
					weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));
					nextSunRiseDay =  astronomy.SunRise(searchDay + 1.5f);
					 

					MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
					riseNakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));
					yogaEnd = 0;
					yogaStart = 0;

					// These are the weekday-to-nakshatra pairs, using 0-based nakshatras. If the
					// sunrise nakshatra is listed, the window opens at sunrise.
					if ((weekdayIndex == 0) && (riseNakshatra == 12 || riseNakshatra == 18 || riseNakshatra == 11 || riseNakshatra == 20 || riseNakshatra == 25 || riseNakshatra == 7 || riseNakshatra == 0) || (weekdayIndex == 1) && (riseNakshatra == 21 || riseNakshatra == 3 || riseNakshatra == 4 || riseNakshatra == 7 || riseNakshatra == 16) || (weekdayIndex == 2) && (riseNakshatra == 0 || riseNakshatra == 25 || riseNakshatra == 2 || riseNakshatra == 8) || (weekdayIndex == 3) && (riseNakshatra == 3 || riseNakshatra == 16 || riseNakshatra == 12 || riseNakshatra == 2 || riseNakshatra == 4) || (weekdayIndex == 4) && (riseNakshatra == 26 || riseNakshatra == 16 || riseNakshatra == 0 || riseNakshatra == 6 || riseNakshatra == 7) || (weekdayIndex == 5) && (riseNakshatra == 26 || riseNakshatra == 16 || riseNakshatra == 0 || riseNakshatra == 6 || riseNakshatra == 21) || (weekdayIndex == 6) && (riseNakshatra == 21 || riseNakshatra == 3 || riseNakshatra == 14))
					{
						yogaStart = dayStart;
						// These pairs are the cases where the following nakshatra is also listed
						// for the same weekday. Example: weekday 0 with 11, where 12 is also
						// listed, so the end is sought at (11+2)*40/3 = 173.33 degrees instead of
						// 160.
						skipsNext = (weekdayIndex == 0) && (riseNakshatra == 11) || (weekdayIndex == 1) && (riseNakshatra == 3) || (weekdayIndex == 3) && (riseNakshatra == 2 || riseNakshatra == 3) || (weekdayIndex == 4) && (riseNakshatra == 6 || riseNakshatra == 26) || (weekdayIndex == 5) && (riseNakshatra == 26);

						if (skipsNext)
						{
							retVal = CalculateTransit(dayStart, (riseNakshatra + 2) * 40f / 3f, 2, 1);
						}
						else
						{
							retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
						}
						// An end later than the next sunrise is cut back to the next sunrise.
						if ((retVal > nextSunRiseDay))
						{
							yogaEnd = nextSunRiseDay;
						}
						else
						{
							yogaEnd = retVal;
						}

						if (!skipsNext)
						{
							MonDeg = astronomy.CalcDegreePanchang(2, nextSunRiseDay);
							nextNakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));

							// If the nakshatra at the next sunrise also qualifies, the current
							// window is stored now. A second window then replaces it, running from
							// the Moon's entry into nextNakshatra to the next sunrise, and the
							// shared code below stores it. Such a day gets two start/end pairs.
							if ((weekdayIndex == 0) && (nextNakshatra == 12 || nextNakshatra == 18 || nextNakshatra == 11 || nextNakshatra == 20 || nextNakshatra == 25 || nextNakshatra == 7 || nextNakshatra == 0) || (weekdayIndex == 1) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 4 || nextNakshatra == 7 || nextNakshatra == 16) || (weekdayIndex == 2) && (nextNakshatra == 0 || nextNakshatra == 25 || nextNakshatra == 2 || nextNakshatra == 8) || (weekdayIndex == 3) && (nextNakshatra == 3 || nextNakshatra == 16 || nextNakshatra == 12 || nextNakshatra == 2 || nextNakshatra == 4) || (weekdayIndex == 4) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 7) || (weekdayIndex == 5) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 21) || (weekdayIndex == 6) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 14))
							{
								dayOffset = ToLocalHours(ref dayStart);

								if (yogaStart > 0)
								{
									// Converts a day value to local hours after midnight. Example:
									// sunrise at local 6.0 and a crossing 0.25 day after sunrise
									// give 6 + 6 = 12.0. Values can exceed 24.
									yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

									pDayArr.Add(j, piday);
									pYStart.Add(j, yogaStart);
									pYStartDay.Add(j, weekdayIndex);
									j = j + 1;
								}

								if (yogaEnd > 0)
								{
									yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

									pDayArr.Add(j, piday);
									pYEnding.Add(j, yogaEnd);
									pYEndingDay.Add(j, weekdayIndex);
									j = j + 1;
								}

								yogaEnd = nextSunRiseDay;
								retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
								yogaStart = retVal;
							}
						}
					}
					else
					{
						MonDeg = astronomy.CalcDegreePanchang(2, nextSunRiseDay);
						nextNakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));

						// The sunrise nakshatra does not qualify but the next-sunrise one does, so
						// the window runs from the Moon's entry into it until the next sunrise.
						if ((weekdayIndex == 0) && (nextNakshatra == 12 || nextNakshatra == 18 || nextNakshatra == 11 || nextNakshatra == 20 || nextNakshatra == 25 || nextNakshatra == 7 || nextNakshatra == 0) || (weekdayIndex == 1) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 4 || nextNakshatra == 7 || nextNakshatra == 16) || (weekdayIndex == 2) && (nextNakshatra == 0 || nextNakshatra == 25 || nextNakshatra == 2 || nextNakshatra == 8) || (weekdayIndex == 3) && (nextNakshatra == 3 || nextNakshatra == 16 || nextNakshatra == 12 || nextNakshatra == 2 || nextNakshatra == 4) || (weekdayIndex == 4) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 7) || (weekdayIndex == 5) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 21) || (weekdayIndex == 6) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 14))
						{
							yogaEnd = nextSunRiseDay;
							retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
							yogaStart = retVal;
						}
						else if ((nextNakshatra - riseNakshatra + 27) % 27 == 2 && ((weekdayIndex == 0) && (nextNakshatra == 13 || nextNakshatra == 19 || nextNakshatra == 12 || nextNakshatra == 21 || nextNakshatra == 26 || nextNakshatra == 8 || nextNakshatra == 1) || (weekdayIndex == 1) && (nextNakshatra == 22 || nextNakshatra == 4 || nextNakshatra == 5 || nextNakshatra == 8 || nextNakshatra == 17) || (weekdayIndex == 2) && (nextNakshatra == 1 || nextNakshatra == 26 || nextNakshatra == 3 || nextNakshatra == 9) || (weekdayIndex == 3) && (nextNakshatra == 4 || nextNakshatra == 17 || nextNakshatra == 13 || nextNakshatra == 3 || nextNakshatra == 5) || (weekdayIndex == 4) && (nextNakshatra == 0 || nextNakshatra == 17 || nextNakshatra == 1 || nextNakshatra == 7 || nextNakshatra == 8) || (weekdayIndex == 5) && (nextNakshatra == 0 || nextNakshatra == 17 || nextNakshatra == 1 || nextNakshatra == 7 || nextNakshatra == 22) || (weekdayIndex == 6) && (nextNakshatra == 22 || nextNakshatra == 4 || nextNakshatra == 15)))
						{
							retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
							yogaStart = retVal;

							retVal = CalculateTransit(dayStart, nextNakshatra % 27 * 40f / 3f, 2, 1);
							yogaEnd = retVal;
						}
						else
						{
							yogaEnd = 0;
							yogaStart = 0;
						}
					}

					// A window whose start lies after its end is dropped. Zero then marks that
					// there is nothing to store.
					if (yogaStart > yogaEnd)
					{
						yogaEnd = 0;
						yogaStart = 0;
					}
					// dayOffset is sunrise in local hours, the base for both conversions below.
					dayOffset = ToLocalHours(ref dayStart);

					// A value of zero is the no-window marker, so only positive times are stored.
					if (yogaStart > 0)
					{
						yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYStart.Add(j, yogaStart);
						 
						pYStartDay.Add(j, weekdayIndex);
						j = j + 1;
					}

					if (yogaEnd > 0)
					{
						yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

						
						pDayArr.Add(j,piday);

						pYEnding.Add(j, yogaEnd);
						 
						pYEndingDay.Add(j, weekdayIndex);
						j =j + 1;
					}
					piday = astronomy.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			return j;
		}

		/// <summary>
		/// Uses the same scheme as the Sarvarth method, but with one listed nakshatra per weekday
		/// and no extension into the following nakshatra. It also has no second window on the same
		/// day and no start-after-end check, so each day adds at most one start and one end.
		/// </summary>
		public int CallAmritSiddhiYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
		{
			DateTime date1 = default(DateTime);
			TimeSpan dateDiff = default(TimeSpan);

			Astronomy astronomy = new Astronomy();

			int nCntDays = default;

			var noon = new TmType();
			double dayStart;
			short riseNakshatra;
			short nextNakshatra;
 
			double thisdate = 0;
			double retVal = 0;

			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();

			int j = 2;
			double yogaStart = 0;
			double yogaEnd = 0;
			double dayOffset = 0;

			try
			{
				DateTime dtCurrentGrg = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime dtCalculDate = dtCurrentGrg.AddMonths(AddMonths);

				date1 = dtCalculDate.AddDays(-1);

				dateDiff = date1.Subtract(dtCurrentGrg);
				nCntDays = dateDiff.Days + 1;

				GlobalFunction.ActiveSet.OptSunRise = false;

				GlobalFunction.Lmt1 = 10964d;
				noon.Hour = 12;
				noon.Minute = 0;
				noon.Second = 0;

				for (int i = 0; i < nCntDays; i++)
				{
					thisdate = astronomy.Days(piday, noon);
					searchDay = astronomy.SunRise(thisdate);
					dayStart = searchDay;
					weekdayIndex = (short)(Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));
					nextSunRiseDay = astronomy.SunRise(searchDay + 1.5f);
					  

					MonDeg = astronomy.CalcDegreePanchang(2, searchDay);

					riseNakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));
					yogaEnd = 0;
					yogaStart = 0;
 

					// There is one 0-based nakshatra per weekday: 0 with 12, 1 with 4, 2 with 0, 3
					// with 16, 4 with 7, 5 with 26 and 6 with 3.
					if ((weekdayIndex == 0) && (riseNakshatra == 12) || (weekdayIndex == 1) && (riseNakshatra == 4) || (weekdayIndex == 2) && (riseNakshatra == 0) || (weekdayIndex == 3) && (riseNakshatra == 16) || (weekdayIndex == 4) && (riseNakshatra == 7) || (weekdayIndex == 5) && (riseNakshatra == 26) || (weekdayIndex == 6) && (riseNakshatra == 3))
					{
						yogaStart = dayStart;
						retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
						if (retVal > nextSunRiseDay)
						{
							yogaEnd = nextSunRiseDay;
						}
						else
						{
							yogaEnd = retVal;
						}
					}
					else
					{
						MonDeg = astronomy.CalcDegreePanchang(2, nextSunRiseDay);
						nextNakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));
						if ((weekdayIndex == 0) && (nextNakshatra == 12) || (weekdayIndex == 1) && (nextNakshatra == 4) || (weekdayIndex == 2) && (nextNakshatra == 0) || (weekdayIndex == 3) && (nextNakshatra == 16) || (weekdayIndex == 4) && (nextNakshatra == 7) || (weekdayIndex == 5) && (nextNakshatra == 26) || (weekdayIndex == 6) && (nextNakshatra == 3))
						{
							yogaEnd = nextSunRiseDay;
							retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
							yogaStart = retVal;
						}
						else
						{ 
							// The Moon skipped one nakshatra between sunrises, and the listed
							// nakshatra, one less than nextNakshatra, was the middle one. The
							// window runs from the end of riseNakshatra to the start of
							// nextNakshatra.
							if ((nextNakshatra - riseNakshatra + 27) % 27 == 2 && (weekdayIndex == 0 && nextNakshatra == 13 || weekdayIndex == 1 && nextNakshatra == 5 || weekdayIndex == 2 && nextNakshatra == 1 || weekdayIndex == 3 && nextNakshatra == 17 || weekdayIndex == 4 && nextNakshatra == 8 || weekdayIndex == 5 && nextNakshatra == 0 || weekdayIndex == 6 && nextNakshatra == 4))
							{
								retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
								yogaStart = retVal;

								retVal = CalculateTransit(dayStart, nextNakshatra % 27 * 40f / 3f, 2, 1); 
								yogaEnd = retVal;
							}
							else
							{
								yogaEnd = 0;
								yogaStart = 0;
							}
						}
					}

					// The same conversion applies: (time - dayStart)*24 plus sunrise in local
					// hours.
					dayOffset = ToLocalHours(ref dayStart);

					if (yogaStart > 0)
					{
						yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYStart.Add(j, yogaStart);
					 
						pYStartDay.Add(j, weekdayIndex);
						j = j + 1;
					}

					if (yogaEnd > 0)
					{
						yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYEnding.Add(j, yogaEnd);
						 
						pYEndingDay.Add(j, weekdayIndex);
						j = j + 1;
					}

					piday = astronomy.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			return j;
		}
	}

 
}
