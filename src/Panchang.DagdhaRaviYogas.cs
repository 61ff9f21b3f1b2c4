/*
 * Scans a run of days from a given date and, for each day from one sunrise to the next, finds the
 * span in which a day-specific astronomical condition holds, reporting its start and end as local
 * hours. Three methods test the 12° step of the Moon-minus-Sun angle against a per-weekday table.
 * The Ravi method instead tests the distance between the Moon's and the Sun's divisions when the
 * circle is cut into 27 equal parts. Every method sets shared global options and uses the class
 * fields searchDay, nextSunRiseDay, weekdayIndex, SunDeg and MonDeg as scratch state, relying on
 * CalculateTransit and ToLocalHours from the same class. Results go into five Hashtables keyed by
 * a running index that starts at 2, and the return value is the next unused key.
 */
using System;
using System.Collections;

namespace DallaRa
{
	public partial class Panchang
	{
		//---------------------------------------
		// Dagdha Yoga Calculation
		//---------------------------------------
		public int CallDagdhaYogaReport(DtType piday,int AddMonths,out Hashtable pDayArr,
			out Hashtable pYStart,out Hashtable pYEnding,out Hashtable pYStartDay,out Hashtable pYEndingDay)
		{
		
			// The return value is the next free key, so entries found sit under keys 2 up to the
			// return value minus 1, and a result of 2 means no window was found. Example: if a
			// single day yields both a start and an end, they fill keys 2 and 3 and the method
			// returns 4.
			Astronomy mAstro = new Astronomy();
			int mCounter = 1;
			int mIndex;
			TmType  mIntervalTm = new TmType();
			double mDaysNo;
			double mYStart = 0;
			short Trash;
			short BuildingIndex;
			short BuildRemains;
			short NextBuildingIndex;
			double Saray1;
			double Saray;
			// This one counter serves all five tables and grows by one per start entry and one per
			// end entry. pYStart and pYEnding therefore never share a key, while pDayArr holds the
			// date under both.
			int PArrIdx = 2;
		
			double mYEnding = 0;
			double pFrktm = 0;
		
			
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			
			mDaysNo = 0;
 			
			try
			{
				// The day count covers the requested months inclusively. Starting on 15 Jan with
				// AddMonths 1 gives 31 days to 15 Feb, so mCounter is 32 and both end dates are
				// scanned. The DateTime constructor throws on a date it cannot represent.
				System.DateTime dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime dt2 = dt1.AddMonths(AddMonths);
				System.TimeSpan ts = dt2.Subtract(dt1);
				mCounter = ts.Days + 1;
				// These global settings are changed before any sunrise or degree call and are left
				// changed after the method returns.
				GlobalFunction.ActiveSet.OptSunRise = false;
			
				GlobalFunction.Lmt1 = 10964;
				// Noon of the civil date is the moment passed to Days, and the resulting day
				// number is the input to SunRise.
				mIntervalTm.Hour = 12;
				mIntervalTm.Minute = 0;
				mIntervalTm.Second = 0;
				for (mIndex = 0;mIndex<mCounter;mIndex++)
				{
					mDaysNo = mAstro.Days(piday,mIntervalTm);
					mYStart=0;
					mYEnding=0;
					// searchDay, weekdayIndex, nextSunRiseDay, SunDeg and MonDeg are class fields,
					// not locals, so every call overwrites them.
					searchDay = mAstro.SunRise(mDaysNo);
				
					Saray1 = searchDay;
					// The weekday comes from the sunrise day number shifted by dZone/360 and by 1,
					// reduced mod 7 and truncated to a short. The tables below compare it with 0
					// to 6.
					weekdayIndex = (short) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360 - 1,7);
					// The next sunrise is the end of this day's window, and every window found is
					// clipped to it.
					nextSunRiseDay = mAstro.SunRise(searchDay+1.5);//Sunrise Next
					//Calculate Moon and Sun Degree
					SunDeg = mAstro.CalcDegreePanchang(1,searchDay);
					MonDeg = mAstro.CalcDegreePanchang(2,searchDay);
				
					// Dividing the Moon-minus-Sun angle into 12° steps gives an index from 0 to
					// 29. BuildingIndex marks the half (0–14 or 15–29) and Trash keeps the
					// position within that half. Example: an angle of 315° gives floor 26, so
					// BuildingIndex is 1 and Trash is 11.
					Trash = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
					BuildingIndex = (short) (Trash/15);
					Trash %= 15;
				
					mYStart = 0;
					// The condition holds at sunrise when Trash equals the weekday's entry: 11,
					// 10, 4, 2, 5, 7, 8 for weekdayIndex 0 to 6. The window then opens at sunrise
					// and closes at the earlier of two times: when the angle leaves the current
					// step, or the next sunrise.
					if ((((((((weekdayIndex == 0) && (Trash == 11)) || ((weekdayIndex == 1) && (Trash == 10))) || ((weekdayIndex == 2) && (Trash == 4))) || ((weekdayIndex == 3) && (Trash == 2))) || ((weekdayIndex == 4) && (Trash == 5))) || ((weekdayIndex == 5) && (Trash == 7))) || ((weekdayIndex == 6) && (Trash == 8)))
					{
						mYStart = Saray1;
			
						// The target is the upper edge of the current step: with Trash 11 and
						// BuildingIndex 1 it is (11 + 1 + 15) × 12 = 324°. The result is compared
						// with sunrise day numbers, so it is used as a day number.
						pFrktm = CalculateTransit(mYStart,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
			
						if (pFrktm > nextSunRiseDay)
						{
							mYEnding = nextSunRiseDay;
			
						}
						else
						{
							mYEnding = pFrktm;
							}
			
						
					}
					else
					{
						// The condition is not active at sunrise, so the same index is taken at
						// the next sunrise. This shows whether the condition begins, or begins and
						// ends, within the day.
						SunDeg = mAstro.CalcDegreePanchang(1,nextSunRiseDay);
						MonDeg = mAstro.CalcDegreePanchang(2,nextSunRiseDay);
						BuildRemains = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
						NextBuildingIndex = (short) (BuildRemains/15);
						BuildRemains %= 15;
						// The step current at the next sunrise matches the table. The window opens
						// when the angle reaches that step's lower edge and runs to the next
						// sunrise. mYStart is still 0 here, so any positive transit time is taken.
						if ((((((((weekdayIndex == 0) && (BuildRemains == 11)) || ((weekdayIndex == 1) && (BuildRemains == 10))) || ((weekdayIndex == 2) && (BuildRemains == 4))) || ((weekdayIndex == 3) && (BuildRemains == 2))) || ((weekdayIndex == 4) && (BuildRemains == 5))) || ((weekdayIndex == 5) && (BuildRemains == 7))) || ((weekdayIndex == 6) && (BuildRemains == 8)))
						{
							pFrktm = CalculateTransit(Saray1,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
			
							if (mYStart < pFrktm)
							{
								mYStart = pFrktm;
							}
							mYEnding = nextSunRiseDay;
			
						}
						else if ((BuildRemains - Trash) == 2)
						{
			
							// This branch is reached when the index at the next sunrise is two
							// above the sunrise index, so one whole step began and ended during
							// the day. That middle step (Trash + 1) is tested against a table
							// whose entries are each one less than the sunrise table. The
							// difference is taken on the values after the mod 15, so only
							// positions within a half are compared.
							if ((((((((weekdayIndex == 0) && (Trash == 10)) || ((weekdayIndex == 1) && (Trash == 9))) || ((weekdayIndex == 2) && (Trash == 3))) || ((weekdayIndex == 3) && (Trash == 1))) || ((weekdayIndex == 4) && (Trash == 4))) || ((weekdayIndex == 5) && (Trash == 6))) || ((weekdayIndex == 6) && (Trash == 7)))
							{
								// The middle step's window runs from the transit into it to the
								// transit into the following step; the second search starts from
								// the first result.
								mYStart = CalculateTransit(Saray1,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
								mYEnding = CalculateTransit(mYStart,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
							}
							else
							{
								// No window today; the zeros suppress both entries below.
								mYEnding = 0;
								mYStart = 0;
							}
						}
						else
						{
							mYEnding = 0;
							mYStart = 0;
						}
					}
					// ToLocalHours receives Saray1 by reference and returns the sunrise as a local
					// hour. Each window time is converted as its offset from Saray1 in days times
					// 24, plus that hour. Example: a time 0.25 day after a sunrise at hour 6.0
					// becomes 12.0.
					Saray = ToLocalHours(ref Saray1);
					// A zero means "no boundary", so the start and the end are stored
					// independently, and a day can add a start, an end, both or nothing.
					if (mYStart > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYStart = ((mYStart - Saray1) * 24) + Saray;
						pYStart.Add(PArrIdx,mYStart);
						pYStartDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					if (mYEnding > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYEnding = ((mYEnding - Saray1) * 24) + Saray;
						pYEnding.Add(PArrIdx,mYEnding);
						pYEndingDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
			
					// The date advances one day. searchDay and weekdayIndex are recomputed at the
					// top of the loop, so these two assignments only set the field values left
					// after the last day.
					piday = mAstro.AddDaystoDate(piday,1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short) ((weekdayIndex + 1) % 7);
				}
			
			}
			catch(Exception)
			{
				throw;
			}
			return PArrIdx;
		}
		
		//------------------------------------
		// Vishti Yoga
		//------------------------------------
		public int CallVishYogaReport(DtType piday,int AddMonths,out Hashtable pDayArr,
			out Hashtable pYStart,out Hashtable pYEnding,out Hashtable pYStartDay,out Hashtable pYEndingDay)
		{
			// The scan matches the Dagdha method; only the tables differ. Here the sunrise table
			// is Trash = weekdayIndex + 4, giving 4 to 10 for weekdays 0 to 6.
			Astronomy mAstro = new Astronomy();
			int mCounter = 1;
			int mIndex;
			TmType  mIntervalTm = new TmType();
			double mDaysNo;
			double mYStart = 0;
			short Trash;
			short BuildingIndex;
			short BuildRemains;
			short NextBuildingIndex;
			double SRise1;
			double Saray;
			int PArrIdx = 2;
			double mYEnding = 0;
			double TmpVar = 0;
			
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			
			mDaysNo = 0;
 			
			try
			{
				System.DateTime dt1 = new DateTime(piday.Year,piday.Month,piday.Day);
				System.DateTime dt2 = dt1.AddMonths(AddMonths);
				System.TimeSpan ts = dt2.Subtract(dt1);
				mCounter = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				
				GlobalFunction.Lmt1 = 10964;
				mIntervalTm.Hour = 12;
				mIntervalTm.Minute = 0;
				mIntervalTm.Second = 0;
				for (mIndex = 0;mIndex<mCounter;mIndex++)
				{
					mDaysNo = mAstro.Days(piday,mIntervalTm);
					mYStart=0;
					mYEnding=0;
					searchDay = mAstro.SunRise(mDaysNo);
					
					SRise1 = searchDay;
					weekdayIndex = (short) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360 - 1,7);
					nextSunRiseDay = mAstro.SunRise(searchDay+1.5);//Sunrise Next
					//Calculate Moon and Sun Degree
					SunDeg = mAstro.CalcDegreePanchang(1,searchDay);
					MonDeg = mAstro.CalcDegreePanchang(2,searchDay);
					
					Trash = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
					BuildingIndex = (short) (Trash/15);
					Trash %= 15;
					
					mYStart = 0;
					// Example: on weekdayIndex 3 the condition holds when Trash is 7, which is a
					// raw step index of 7 or 22.
					if ((((((((weekdayIndex == 0) && (Trash == 4)) || ((weekdayIndex == 1) && (Trash == 5))) || ((weekdayIndex == 2) && (Trash == 6))) || ((weekdayIndex == 3) && (Trash == 7))) || ((weekdayIndex == 4) && (Trash == 8))) || ((weekdayIndex == 5) && (Trash == 9))) || ((weekdayIndex == 6) && (Trash == 10)))
					{
						mYStart = SRise1;
						
						TmpVar = CalculateTransit(mYStart,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
						
						if (TmpVar > nextSunRiseDay)
						{
							mYEnding = nextSunRiseDay;
							
						}
						else
						{
							mYEnding = TmpVar;
						}
						
						
					}
					else
					{
						SunDeg = mAstro.CalcDegreePanchang(1,nextSunRiseDay);
						MonDeg = mAstro.CalcDegreePanchang(2,nextSunRiseDay);
						BuildRemains = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
						NextBuildingIndex = (short) (BuildRemains/15);
						BuildRemains %= 15;
						if ((((((((weekdayIndex == 0) && (BuildRemains == 4)) || ((weekdayIndex == 1) && (BuildRemains == 5))) || ((weekdayIndex == 2) && (BuildRemains == 6))) || ((weekdayIndex == 3) && (BuildRemains == 7))) || ((weekdayIndex == 4) && (BuildRemains == 8))) || ((weekdayIndex == 5) && (BuildRemains == 9))) || ((weekdayIndex == 6) && (BuildRemains == 10)))
						{
							// This is the transit into the step current at the next sunrise,
							// targeting its lower edge. For example, BuildRemains 9 with
							// NextBuildingIndex 0 gives 108°.
							TmpVar = CalculateTransit(SRise1,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
							
							if (mYStart < TmpVar)
							{
								mYStart = TmpVar;
							}
							mYEnding = nextSunRiseDay;
							
						}
						else if ((BuildRemains - Trash) == 2)
						{
							
							// In the middle-step table Trash = weekdayIndex + 3, so the middle
							// step Trash + 1 equals the main table's entry for that weekday.
							if ((((((((weekdayIndex == 0) && (Trash == 3)) || ((weekdayIndex == 1) && (Trash == 4))) || ((weekdayIndex == 2) && (Trash == 5))) || ((weekdayIndex == 3) && (Trash == 6))) || ((weekdayIndex == 4) && (Trash == 7))) || ((weekdayIndex == 5) && (Trash == 8))) || ((weekdayIndex == 6) && (Trash == 9)))
							{
								mYStart = CalculateTransit(SRise1,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
								mYEnding = CalculateTransit(mYStart,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
							}
							else
							{
								mYEnding = 0;
								mYStart = 0;
							}
						}
						else
						{
							mYEnding = 0;
							mYStart = 0;
						}
					}
					// The conversion to local hours matches the Dagdha method, using SRise1 after
					// ToLocalHours may have changed it.
					Saray = ToLocalHours(ref SRise1);
					if (mYStart > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYStart = ((mYStart - SRise1) * 24) + Saray;
						pYStart.Add(PArrIdx,mYStart);
						pYStartDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					if (mYEnding > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYEnding = ((mYEnding - SRise1) * 24) + Saray;
						pYEnding.Add(PArrIdx,mYEnding);
						pYEndingDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					
					piday = mAstro.AddDaystoDate(piday,1);
					searchDay = nextSunRiseDay;
					// Only the field values left after the last day depend on these two
					// assignments.
					weekdayIndex = (short) ((weekdayIndex + 1) % 7);
				}
			}
			catch(Exception)
			{
				throw;
			}
			return  PArrIdx;
		}
		//------------------------------------
		// Hutashan YOga
		//------------------------------------
		
		public int CallHutashanYogaReport(DtType piday,int AddMonths,out Hashtable pDayArr,
			out Hashtable pYStart,out Hashtable pYEnding,out Hashtable pYStartDay,out Hashtable pYEndingDay)
		{
			// The scan is the same again, with a third table: Trash 11 for weekdayIndex 0, and
			// weekdayIndex + 4 (5 to 10) for weekdays 1 to 6. The middle-step table is again one
			// less: 10, then 4 to 9.
			Astronomy mAstro = new Astronomy();
			int mCounter = 1;
			int mIndex;
			TmType  mIntervalTm = new TmType();
			double mDaysNo;
			double mYStart = 0;
			short Trash;
			short BuildingIndex;
			short BuildRemains;
			short NextBuildingIndex;
			double SRise1;
			double Saray;
			int PArrIdx = 2;
			double mYEnding = 0;
			double TmpVar = 0;
			
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			
			mDaysNo = 0;
			
			// Here the globals are set before the try block, but still before any astronomy call.
			GlobalFunction.ActiveSet.OptSunRise = false;
			
			GlobalFunction.Lmt1 = 10964;
			mIntervalTm.Hour = 12;
			mIntervalTm.Minute = 0;
			mIntervalTm.Second = 0;
			
			try
			{
				System.DateTime dt1 = new DateTime(piday.Year,piday.Month,piday.Day);
				System.DateTime dt2 = dt1.AddMonths(AddMonths);
				System.TimeSpan ts = dt2.Subtract(dt1);
				mCounter = ts.Days + 1;
				for (mIndex = 0;mIndex<mCounter;mIndex++)
				{
					mDaysNo = mAstro.Days(piday,mIntervalTm);
					mYStart=0;
					mYEnding=0;
					searchDay = mAstro.SunRise(mDaysNo);
					
					SRise1 = searchDay;
					weekdayIndex = (short) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360 - 1,7);
					nextSunRiseDay = mAstro.SunRise(searchDay+1.5);//Sunrise Next
					//Calculate Moon and Sun Degree
					SunDeg = mAstro.CalcDegreePanchang(1,searchDay);
					MonDeg = mAstro.CalcDegreePanchang(2,searchDay);
					
					Trash = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
					BuildingIndex = (short) (Trash/15);
					Trash %= 15;
					
					mYStart = 0;
					// Example: on weekdayIndex 0 the condition holds when Trash is 11, which is a
					// raw step index of 11 or 26.
					if ((((((((weekdayIndex == 0) && (Trash == 11)) || ((weekdayIndex == 1) && (Trash == 5))) || ((weekdayIndex == 2) && (Trash == 6))) || ((weekdayIndex == 3) && (Trash == 7))) || ((weekdayIndex == 4) && (Trash == 8))) || ((weekdayIndex == 5) && (Trash == 9))) || ((weekdayIndex == 6) && (Trash == 10)))
					{
						mYStart = SRise1;
						
						TmpVar = CalculateTransit(mYStart,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
						
						if (TmpVar > nextSunRiseDay)
						{
							mYEnding = nextSunRiseDay;
							
						}
						else
						{
							mYEnding = TmpVar;
						}
						
						
					}
					else
					{
						SunDeg = mAstro.CalcDegreePanchang(1,nextSunRiseDay);
						MonDeg = mAstro.CalcDegreePanchang(2,nextSunRiseDay);
						BuildRemains = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360)/12);
						NextBuildingIndex = (short) (BuildRemains/15);
						BuildRemains %= 15;
						if ((((((((weekdayIndex == 0) && (BuildRemains == 11)) || ((weekdayIndex == 1) && (BuildRemains == 5))) || ((weekdayIndex == 2) && (BuildRemains == 6))) || ((weekdayIndex == 3) && (BuildRemains == 7))) || ((weekdayIndex == 4) && (BuildRemains == 8))) || ((weekdayIndex == 5) && (BuildRemains == 9))) || ((weekdayIndex == 6) && (BuildRemains == 10)))
						{
							TmpVar = CalculateTransit(SRise1,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
							
							if (mYStart < TmpVar)
							{
								mYStart = TmpVar;
							}
							mYEnding = nextSunRiseDay;
							
						}
						else if ((BuildRemains - Trash) == 2)
						{
							
							// For weekdayIndex 0 the middle step qualifies when Trash is 10, so
							// the step passed during the day is 11.
							if ((((((((weekdayIndex == 0) && (Trash == 10)) || ((weekdayIndex == 1) && (Trash == 4))) || ((weekdayIndex == 2) && (Trash == 5))) || ((weekdayIndex == 3) && (Trash == 6))) || ((weekdayIndex == 4) && (Trash == 7))) || ((weekdayIndex == 5) && (Trash == 8))) || ((weekdayIndex == 6) && (Trash == 9)))
							{
								 mYStart = CalculateTransit(SRise1,((Trash + 1 + BuildingIndex * 15) * 12),3,1);
								mYEnding = CalculateTransit(mYStart,((BuildRemains + NextBuildingIndex * 15) * 12),3,1);
							}
							else
							{
								mYEnding = 0;
								mYStart = 0;
							}
						}
						else
						{
							mYEnding = 0;
							mYStart = 0;
						}
					}
					// Sunrise in local hours anchors both conversions below.
					Saray = ToLocalHours(ref SRise1);
					
					if (mYStart > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYStart = ((mYStart - SRise1) * 24) + Saray;
						pYStart.Add(PArrIdx,mYStart);
						pYStartDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					if (mYEnding > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						mYEnding = ((mYEnding - SRise1) * 24) + Saray;
						pYEnding.Add(PArrIdx,mYEnding);
						pYEndingDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					
					// Only the date carries over to the next pass; the other values are recomputed
					// from it.
					piday = mAstro.AddDaystoDate(piday,1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short) ((weekdayIndex + 1) % 7);
				}
			}
			catch (Exception)
			{
				throw;
			}
			return  PArrIdx;
			
		}
		//--------------------
		//Ravi Yoga
		//--------------------
		public int CallRaviYogaReport(DtType piday,int AddMonths,out Hashtable pDayArr,
			out Hashtable pYStart,out Hashtable pYEnding,out Hashtable pYStartDay,out Hashtable pYEndingDay)
		{
			// This method uses 27 divisions of 40/3 degrees (13°20′) each rather than 12° steps,
			// and compares the Moon's division with the Sun's. The test at sunrise qualifies when
			// (Moon division − Sun division) mod 27 is 3, 5, 8, 9, 12 or 19. weekdayIndex is
			// stored with each entry but takes no part in any test.
			Astronomy mAstro = new Astronomy();
			int mCounter = 1;
			int mIndex;
			TmType  mIntervalTm = new TmType();
			double mDaysNo;
			double fnTmp;
			
			// Day1 names refer to the Moon and Day2 names to the Sun. The Builds values hold
			// divisions at sunrise and the Trash values hold divisions at the next sunrise. The
			// BuildsDays values hold a Moon-minus-Sun distance mod 27, and some branches later
			// reuse them for cross distances.
			short Day1Trash = -1;
			short Day2Trash = -1;
			short Day1Builds = -1;
			short Day2Builds = -1;
			short Day1BuildsDays = -1;
			short Day2BuildsDays = -1;
			short SunMove;
			short MoonMove;
			
			
			
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			
			mDaysNo = 0;
			double mYStart =0;
			int PArrIdx = 2;
			double RetVal = 0;
			double mYEnding = 0;
			double TmpVar = 0;
			
			try
			{
				System.DateTime dt1 = new DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime dt2 = dt1.AddMonths(AddMonths);
				System.TimeSpan ts = dt2.Subtract(dt1);
				mCounter = ts.Days + 1;
				
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				mIntervalTm.Hour = 12;
				mIntervalTm.Minute = 0;
				mIntervalTm.Second = 0;
				for (mIndex = 0;mIndex<mCounter;mIndex++)
				{
					mDaysNo = mAstro.Days(piday,mIntervalTm);
					searchDay = mAstro.SunRise(mDaysNo);
					
					mYStart = searchDay;
					nextSunRiseDay = mAstro.SunRise(searchDay + 1.5);//Sunrise Next
					
					//Calculate Moon and Sun Degree
					SunDeg = mAstro.CalcDegreePanchang(1,searchDay);
					MonDeg = mAstro.CalcDegreePanchang(2,searchDay);
					
					// A division index is floor(degrees × 3/40), from 0 to 26; for example, 100°
					// gives floor(7.5) = 7.
					Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
					Day1Builds = (short) System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3d / 40d);
					
					weekdayIndex = (short) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360 - 1,7);
					
					// Example: the Moon in division 22 and the Sun in division 10 give 12, a
					// qualifying distance.
					Day1BuildsDays = (short) Astronomy.Modulo(Day1Builds - Day2Builds, 27);
					
					//Start  Moon phases
					TmpVar = 0;
					// RetVal holds the window start and TmpVar the end, both as day numbers. Both
					// restart at 0 each day, and a 0 suppresses that entry.
					RetVal = 0;
					switch (Day1BuildsDays)
					{
						case   3:
						case   5:
						case   8:
						case  12:
						case  19:
						case   9:
							RetVal =mYStart;
							
							// For distance 8 the Moon's end target is two divisions ahead;
							// otherwise it is the end of its current division. Example: Day1Builds
							// 5 gives 93.33° for distance 8 and 80° otherwise.
							if (Day1BuildsDays == 8)
							{
								mYEnding = CalculateTransit(mYStart, (Day1Builds + 2) * 40f / 3f, 2, 1);
							}
							else
							{
								mYEnding = CalculateTransit(mYStart,(Day1Builds + 1) * 40f / 3f,2,1);
							}
							
							if (mYEnding > nextSunRiseDay)
							{
								TmpVar = nextSunRiseDay;
							}
							else
							{
								TmpVar = mYEnding;
							}
							
							//Sun Phases
							SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
							Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360)* 3d / 40d);
							mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
							
							if (TmpVar > mYEnding)
							{
								TmpVar = mYEnding;
							}
							//End Phases
							
							if ((TmpVar > 0) && (TmpVar < nextSunRiseDay))
							{
								SunDeg = mAstro.CalcDegreePanchang(1,nextSunRiseDay);
								MonDeg = mAstro.CalcDegreePanchang(2,nextSunRiseDay);
								Day2Trash = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
								Day1Trash = (short) System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3d / 40d);
								
								Day2BuildsDays = (short) Astronomy.Modulo(Day1Trash - Day2Trash, 27);
								
								switch (Day2BuildsDays)
								{
									case   3:
									case   5:
									case   8:
									case  12:
									case  19:
									case   9:
										
										// The first window is written here with its own
										// conversion, so that the shared tail below can record the
										// second window.
										if (RetVal > TmpVar)
										{
											RetVal = 0;
											TmpVar = 0;
										}
										
										fnTmp = ToLocalHours(ref mYStart);
										
										if (RetVal > 0)
										{
											pDayArr.Add(PArrIdx,piday);
											 RetVal = ((RetVal - mYStart)* 24) +  fnTmp;
											pYStart.Add(PArrIdx,RetVal);
											pYStartDay.Add(PArrIdx,weekdayIndex);
											PArrIdx = PArrIdx + 1;
										}
										
										if (TmpVar > 0)
										{
											pDayArr.Add(PArrIdx,piday);
											 TmpVar = ((TmpVar - mYStart) *24) + fnTmp;
											pYEnding.Add(PArrIdx,TmpVar);
											pYEndingDay.Add(PArrIdx,weekdayIndex);
											PArrIdx = PArrIdx + 1;
										}
										
										
										//next SRise period
										
										TmpVar = nextSunRiseDay;
										
										// The second window opens when the Moon enters its
										// next-sunrise division, if that falls strictly inside the
										// day, and ends at the next sunrise. The Sun leaving its
										// division can push the opening later.
										mYEnding = CalculateTransit(mYStart,Day1Trash * 40f / 3f,2,1);
										if (mYEnding < TmpVar)
										{
											if (mYEnding > mYStart)
											{
												RetVal = mYEnding;
											}
										}
										
										//Sun Phases
										SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
										Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
										mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
										
										if ((RetVal < mYEnding) && (nextSunRiseDay > mYEnding))
										{
											RetVal = mYEnding;
										}
										//End Phases
										
										break;
								}
							}
							
							break;
						default:
							// The condition is not active at sunrise, so the indices at the next
							// sunrise decide. SunMove and MoonMove count the divisions each body
							// advanced during the day; adding 27 before % 27 keeps them from 0 to
							// 26, so the Sun going from 26 to 0 gives 1.
							SunDeg = mAstro.CalcDegreePanchang(1,nextSunRiseDay);
							MonDeg = mAstro.CalcDegreePanchang(2,nextSunRiseDay);
							Day2Trash = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
							Day1Trash = (short) System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3d / 40d);
							
							Day2BuildsDays = (short) Astronomy.Modulo(Day1Trash - Day2Trash, 27);
							
							SunMove = (short) ((Day2Trash - Day2Builds + 27) % 27);
							MoonMove = (short) ((Day1Trash - Day1Builds + 27) % 27);
							
							switch (Day2BuildsDays)
							{
								case   3:
								case   5:
								case   8:
								case  12:
								case  19:
								case   9:
									// Active only at the next sunrise: the window runs to the next
									// sunrise. It opens at the later of two times: the Moon's
									// entry into its new division (or sunrise if that is not
									// inside the day), and the Sun leaving its sunrise division.
									TmpVar = nextSunRiseDay;
									mYEnding = CalculateTransit(mYStart,Day1Trash * 40f / 3f,2,1);
									if ((mYEnding < TmpVar) && (mYEnding > mYStart))
									{
										RetVal = mYEnding;
									}
									else
									{
										RetVal = mYStart;
									}
									
									//Sun Phases
									SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
									Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
									mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
									
									if ((RetVal < mYEnding) && (nextSunRiseDay > mYEnding))
									{
										RetVal = mYEnding;
									}
									//End Phases
									break;
									
								default:
									// The Sun moved one division and the next-sunrise distance is
									// one more than a qualifying value (4, 6, 9, 10, 13, 20). The
									// window opens at sunrise and ends when the Moon enters its
									// next-sunrise division, clipped to the next sunrise.
									if ((SunMove == 1) && ((Day2BuildsDays == 4) || (Day2BuildsDays == 6) || (Day2BuildsDays == 9) || (Day2BuildsDays == 10) || (Day2BuildsDays == 13) || (Day2BuildsDays == 20)))
									{
										RetVal = mYStart;
										mYEnding = CalculateTransit(mYStart,Day1Trash % 27 * 40f / 3f,2,1);
										if (mYEnding > nextSunRiseDay)
										{
											TmpVar = nextSunRiseDay;
										}
										else
										{
											TmpVar = mYEnding;
										}
										//Sun Phases
										Day1BuildsDays = (short) Astronomy.Modulo(Day1Builds - Day2Trash, 27);
										Day2BuildsDays = (short) Astronomy.Modulo(Day1Trash - Day2Builds, 27);
										switch (Day1BuildsDays)
										{
											case   3:
											case   5:
											case   8:
											case  12:
											case  19:
											case   9:
												SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
												Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
												mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
												
												if ((RetVal < mYEnding) && (nextSunRiseDay > mYEnding))
												{
													RetVal = mYEnding;
												}
												break;
												
												
											default:
												switch (Day2BuildsDays)
												{
													case   3:
													case   5:
													case   8:
													case  12:
													case  19:
													case   9:
														
														SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
														Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
														mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
														
														if ((TmpVar > mYEnding) && (nextSunRiseDay > mYEnding))
														{
															TmpVar = mYEnding;
														}
														break;
													default:
														RetVal = 0;
														TmpVar = 0;
														break;
												}
												break;

										}
									}
									else if ((SunMove == 1) && ((Day2BuildsDays == 2) || (Day2BuildsDays == 5) || (Day2BuildsDays == 7) || (Day2BuildsDays == 8) || (Day2BuildsDays == 11) || (Day2BuildsDays == 14) || (Day2BuildsDays == 18) || (Day2BuildsDays == 21)))
									{
										// The Sun moved one division and the next-sunrise distance
										// is 2, 5, 7, 8, 11, 14, 18 or 21. The window opens at
										// sunrise, or at the Moon's entry into its next-sunrise
										// division if that is inside the day, and ends at the next
										// sunrise. The same cross-distance checks follow.
										RetVal = mYStart;
										mYEnding = CalculateTransit(mYStart, Day1Trash %27 * 40f / 3f, 2,1);
										if ((mYEnding < nextSunRiseDay) && (mYStart < mYEnding))
										{
											RetVal = mYEnding;
										}
										
										TmpVar = nextSunRiseDay;
										Day1BuildsDays = (short) Astronomy.Modulo(Day1Builds - Day2Trash, 27);
										Day2BuildsDays = (short) Astronomy.Modulo(Day1Trash - Day2Builds, 27);
										
										switch (Day1BuildsDays)
										{
											case   3:
											case   5:
											case   8:
											case  12:
											case  19:
											case   9:
												
												SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
												Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
												mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
												
												if ((RetVal < mYEnding) && (nextSunRiseDay > mYEnding))
												{
													RetVal = mYEnding;
												}
												
												break;
												
											default:
												
												switch (Day2BuildsDays)
												{
													case   3:
													case   5:
													case   8:
													case  12:
													case  19:
													case   9:
														SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
														Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
														mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
														
														if ((TmpVar > mYEnding) && (nextSunRiseDay > mYEnding))
														{
															TmpVar = mYEnding;
														}
														break;
													default:
														RetVal = 0;
														TmpVar = 0;
														break;
												}
												break;
										}
									}
									else if (MoonMove == 2)
									{
										// The Moon advanced two divisions. For the listed
										// distances the window opens when the Moon leaves its
										// sunrise division; the target is (Day1Builds + 1) mod 27
										// × 40/3, so division 26 wraps to 0°. It ends when the
										// Moon enters its next-sunrise division, clipped to the
										// next sunrise.
										switch (Day2BuildsDays)
										{
											case   4:
											case   6:
											case   9:
											case  13:
											case  20:
											case  10:
												
												mYEnding = CalculateTransit(mYStart, (Day1Builds + 1) %27 * 40f / 3f,2,1);
												
												if (mYEnding < nextSunRiseDay)
												{
													RetVal = mYEnding;
												}
												
												mYEnding = CalculateTransit(mYStart, (Day1Trash %27) * 40f / 3f,2,1);
												if (mYEnding > nextSunRiseDay)
												{
													TmpVar = nextSunRiseDay;
												}
												else
												{
													TmpVar = mYEnding;
												}
												Day1BuildsDays = (short) Astronomy.Modulo(Day1Builds - Day2Trash, 27);
												Day2BuildsDays = (short) Astronomy.Modulo(Day1Trash - Day2Builds, 27);
												
												switch (Day1BuildsDays)
												{
													case   3:
													case   5:
													case   8:
													case  12:
													case  19:
													case   9:
														
														SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
														Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
														mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
														
														if ((RetVal < mYEnding) && (nextSunRiseDay > mYEnding))
														{
															RetVal = mYEnding;
														}
														break;
													default:
														// This switch has no default, so when neither cross
														// distance qualifies the window found above is kept.
														switch (Day2BuildsDays)
														{
															case   3:
															case   5:
															case   8:
															case  12:
															case  19:
															case   9:
																
																SunDeg = mAstro.CalcDegreePanchang(1,mYStart);
																Day2Builds = (short) System.Math.Floor(Astronomy.Modulo(SunDeg, 360) * 3d / 40d);
																mYEnding = CalculateTransit(mYStart,(Day2Builds + 1) * 40f / 3f,1,1);
																
																if ((TmpVar > mYEnding) && (nextSunRiseDay > mYEnding))
																{
																	TmpVar = mYEnding;
																}
																break;
														}
														break;
												}
												
												break;
											default:
												TmpVar = 0;
												RetVal = 0;
												break;
										}
									}
									else
									{
										// No pattern matched, so nothing is recorded for this day.
										TmpVar =0;
										RetVal = 0;
									}
									break;
							}
							break;
					}
					// A start later than the end is discarded together with the end, and a missing
					// start also drops the end. This shared tail therefore records both boundaries
					// or neither.
					if (RetVal > TmpVar)
					{
						RetVal = 0;
						TmpVar = 0;
					}
					if (RetVal == 0)
					{
						TmpVar = 0;
						RetVal = 0;
					}
					// mYStart holds this day's sunrise and goes to ToLocalHours by reference, as
					// in the other methods.
					fnTmp = ToLocalHours(ref mYStart);
					
					if (RetVal > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						RetVal = ((RetVal - mYStart) * 24) + fnTmp;
						pYStart.Add(PArrIdx,RetVal);
						pYStartDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					if (TmpVar > 0)
					{
						pDayArr.Add(PArrIdx,piday);
						TmpVar = ((TmpVar - mYStart) * 24) + fnTmp;
						pYEnding.Add(PArrIdx,TmpVar);
						pYEndingDay.Add(PArrIdx,weekdayIndex);
						PArrIdx = PArrIdx + 1;
					}
					
					// The date advances; the other values are recomputed from it on the next pass.
					piday = mAstro.AddDaystoDate(piday,1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short) ((weekdayIndex + 1) % 7);
				}
			
			}
			catch (Exception)
			{
				throw;
			}
			return  PArrIdx;
			
		}
	}
}
