using System;
using System.Collections;


namespace DallaRa
{

	public partial class Panchang 
	{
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
					atw = astronomy.SunRise(thisdate);
					atx = astronomy.SunRise(atw + 1.5f);
					weekDay = (short)(Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360d - 1f, 7));
					SunDeg = astronomy.CalcDegreePanchang(1, atw);
					MonDeg = astronomy.CalcDegreePanchang(2, atw);

					moonLong = Astronomy.abb(MonDeg, 360);

					//------- calculation for gand from start nakshatra 
					nakshatra = (short)(System.Math.Floor((moonLong * 3) / 40f));
					auf = (short)Astronomy.abb(nakshatra + 1, 27);
					
					if(auf == 0)
						auf = 27;
					aul = atw;
 
					nakIndex = Astronomy.abb(nakshatra + 1, 27);
 
					retVal = CalculateTransit(aul, nakIndex * 40 / 3, 2, 1);
					aul = ToLocalHours(ref retVal);
 
					while (retVal < atx)
					{
						AdjustAfterMidnight(ref aul);
 
						if (nakIndex == 26 | nakIndex == 8 | nakIndex == 17)
						{
							pDayArr.Add(j,piday);
							pYStart.Add(j, aul);
							pYStartDay.Add(j, weekDay);
							j =  j + 1;
						}

						if (auf == 1 | auf == 10 | auf == 19)
						{
							
							pDayArr.Add(j, piday);
							pYEnding.Add(j, aul);
							pYEndingDay.Add(j, weekDay);
							j =  j + 1;
						}
						aul = retVal;
						nakIndex = Astronomy.abb(nakIndex + 1, 27);

						auf = (short)nakIndex;
						if (auf == 0)
							auf = 27;
						retVal = CalculateTransit(aul, nakIndex * 40 / 3, 2, 1);
						aul = ToLocalHours(ref retVal);
						if (retVal < atx)
						{
							errMsg = 1;
						}
						else
						{
							break; 
						}
					}
					errMsg = 0;
					if (errMsg == 0)
					{
						piday =  astronomy.AddDaystoDate(piday, 1);
						atw =  atx;
						 j =  j +1;
					}
				}
			}
			catch (Exception)
			{
			}

			return j;
		}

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
				  
					atw = astronomy.SunRise(thisdate);
					atx = astronomy.SunRise(atw + 1.5f);
				 
					rahuStart = (short)(Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360d - 1d,7));
					  
					SunDeg = astronomy.CalcDegreePanchang(1, atw);
					MonDeg = astronomy.CalcDegreePanchang(2, atw);

					auw = (short)(System.Math.Floor(MonDeg/(360.0f/12)) + 1);

					auj = atw -1.0e-05;
					signIndex = Astronomy.abb(auw,12);

					
					retVal = CalculateTransit(auj, signIndex * 30, 2, 1);
					auj = ToLocalHours(ref retVal);
					MonDeg = astronomy.CalcDegreePanchang(2, atx);
					signAtNextRise = (short)(Math.Floor(MonDeg / 30) + 1);

					if (auw == 10 && signAtNextRise == 11)
					{
						AdjustAfterMidnight(ref auj);
						
						pDayArr.Add(j, piday);
						pYStart.Add(j, auj);
						pYStartDay.Add(j, rahuStart);
						 
						j = j + 1;
					}

					if (auw == 12 && signAtNextRise == 1)
					{
						AdjustAfterMidnight(ref auj);
			
						
						pDayArr.Add(j, piday);
						pYEnding.Add(j, auj);
						
						pYEndingDay.Add(j, rahuStart);
						 
						j = j + 1;
					}
					piday = astronomy.AddDaystoDate(piday, 1);
					atw = atx;
					 j = j+1;
				}
			}
			catch (Exception)
			{
			}
			return j;
		}

 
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
					atw = astronomy.SunRise(thisdate);
					atx = astronomy.SunRise(atw + 1.5f);
					weekDay = (short)(Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));

					SunDeg = astronomy.CalcDegreePanchang(1, atw);
					MonDeg = astronomy.CalcDegreePanchang(2, atw);

 
					karana = (short)(Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / 6));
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
						karana = (short)Astronomy.abb(karana - 1, 7);
					}
					auh = (short)(karana + 1);

					karana = (short)(Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / 6));

					karanaIndex = Astronomy.abb(karana + 1, 60);

					retVal = CalculateTransit(atw, karanaIndex * 6, 3, 1);

					aum = ToLocalHours(ref retVal);

					while (retVal < atx)
					{

						AdjustAfterMidnight(ref aum);
						if(karanaIndex % 7 == 0 & karanaIndex > 5)
						{
							 
							pYStart[j] = aum;
						 
							pDayArr.Add(j,piday);
							 
							pYStartDay.Add(j, weekDay); j = j + 1;
						}
						else if ( karanaIndex % 7 == 1 & karanaIndex > 5)
						{
						
							pYEnding.Add(j, aum);
							pDayArr.Add(j, piday);
							 
							pYEndingDay.Add(j, weekDay);j = j + 1;
						}

						 
						atw = retVal;

						karana = (short)(karanaIndex);
						karanaIndex = Astronomy.abb(karanaIndex + 1, 60);

						
						retVal = CalculateTransit(atw, karanaIndex * 6, 3, 1);
						 

						aum = ToLocalHours(ref retVal);
						if (retVal >= atx)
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
									karana = (short)Astronomy.abb(karana - 1,7);
							}
 
							auh = (short)(karana + 1);
						}
					}

					piday =  astronomy.AddDaystoDate(piday, 1);
					j =  j + 1;
				}
			}
			catch (Exception)
			{
			}
 
			return j;
		}
        
		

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
					atw = astronomy.SunRise(thisdate);
					dayStart = atw;
					avc = (short)(Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));
					atx =  astronomy.SunRise(atw + 1.5f);
					 

					MonDeg = astronomy.CalcDegreePanchang(2, atw);
					riseNakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));
					yogaEnd = 0;
					yogaStart = 0;

					if ((avc == 0) && (riseNakshatra == 12 || riseNakshatra == 18 || riseNakshatra == 11 || riseNakshatra == 20 || riseNakshatra == 25 || riseNakshatra == 7 || riseNakshatra == 0) || (avc == 1) && (riseNakshatra == 21 || riseNakshatra == 3 || riseNakshatra == 4 || riseNakshatra == 7 || riseNakshatra == 16) || (avc == 2) && (riseNakshatra == 0 || riseNakshatra == 25 || riseNakshatra == 2 || riseNakshatra == 8) || (avc == 3) && (riseNakshatra == 3 || riseNakshatra == 16 || riseNakshatra == 12 || riseNakshatra == 2 || riseNakshatra == 4) || (avc == 4) && (riseNakshatra == 26 || riseNakshatra == 16 || riseNakshatra == 0 || riseNakshatra == 6 || riseNakshatra == 7) || (avc == 5) && (riseNakshatra == 26 || riseNakshatra == 16 || riseNakshatra == 0 || riseNakshatra == 6 || riseNakshatra == 21) || (avc == 6) && (riseNakshatra == 21 || riseNakshatra == 3 || riseNakshatra == 14))
					{
						yogaStart = dayStart;
						skipsNext = (avc == 0) && (riseNakshatra == 11) || (avc == 1) && (riseNakshatra == 3) || (avc == 3) && (riseNakshatra == 2 || riseNakshatra == 3) || (avc == 4) && (riseNakshatra == 6 || riseNakshatra == 26) || (avc == 5) && (riseNakshatra == 26);

						if (skipsNext)
						{
							retVal = CalculateTransit(dayStart, (riseNakshatra + 2) * 40f / 3f, 2, 1);
						}
						else
						{
							retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
						}
						if ((retVal > atx))
						{
							yogaEnd = atx;
						}
						else
						{
							yogaEnd = retVal;
						}

						if (!skipsNext)
						{
							MonDeg = astronomy.CalcDegreePanchang(2, atx);
							nextNakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));

							if ((avc == 0) && (nextNakshatra == 12 || nextNakshatra == 18 || nextNakshatra == 11 || nextNakshatra == 20 || nextNakshatra == 25 || nextNakshatra == 7 || nextNakshatra == 0) || (avc == 1) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 4 || nextNakshatra == 7 || nextNakshatra == 16) || (avc == 2) && (nextNakshatra == 0 || nextNakshatra == 25 || nextNakshatra == 2 || nextNakshatra == 8) || (avc == 3) && (nextNakshatra == 3 || nextNakshatra == 16 || nextNakshatra == 12 || nextNakshatra == 2 || nextNakshatra == 4) || (avc == 4) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 7) || (avc == 5) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 21) || (avc == 6) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 14))
							{
								dayOffset = ToLocalHours(ref dayStart);

								if (yogaStart > 0)
								{
									yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

									pDayArr.Add(j, piday);
									pYStart.Add(j, yogaStart);
									pYStartDay.Add(j, avc);
									j = j + 1;
								}

								if (yogaEnd > 0)
								{
									yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

									pDayArr.Add(j, piday);
									pYEnding.Add(j, yogaEnd);
									pYEndingDay.Add(j, avc);
									j = j + 1;
								}

								yogaEnd = atx;
								retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
								yogaStart = retVal;
							}
						}
					}
					else
					{
						MonDeg = astronomy.CalcDegreePanchang(2, atx);
						nextNakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));

						if ((avc == 0) && (nextNakshatra == 12 || nextNakshatra == 18 || nextNakshatra == 11 || nextNakshatra == 20 || nextNakshatra == 25 || nextNakshatra == 7 || nextNakshatra == 0) || (avc == 1) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 4 || nextNakshatra == 7 || nextNakshatra == 16) || (avc == 2) && (nextNakshatra == 0 || nextNakshatra == 25 || nextNakshatra == 2 || nextNakshatra == 8) || (avc == 3) && (nextNakshatra == 3 || nextNakshatra == 16 || nextNakshatra == 12 || nextNakshatra == 2 || nextNakshatra == 4) || (avc == 4) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 7) || (avc == 5) && (nextNakshatra == 26 || nextNakshatra == 16 || nextNakshatra == 0 || nextNakshatra == 6 || nextNakshatra == 21) || (avc == 6) && (nextNakshatra == 21 || nextNakshatra == 3 || nextNakshatra == 14))
						{
							yogaEnd = atx;
							retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
							yogaStart = retVal;
						}
						else if ((nextNakshatra - riseNakshatra + 27) % 27 == 2 && ((avc == 0) && (nextNakshatra == 13 || nextNakshatra == 19 || nextNakshatra == 12 || nextNakshatra == 21 || nextNakshatra == 26 || nextNakshatra == 8 || nextNakshatra == 1) || (avc == 1) && (nextNakshatra == 22 || nextNakshatra == 4 || nextNakshatra == 5 || nextNakshatra == 8 || nextNakshatra == 17) || (avc == 2) && (nextNakshatra == 1 || nextNakshatra == 26 || nextNakshatra == 3 || nextNakshatra == 9) || (avc == 3) && (nextNakshatra == 4 || nextNakshatra == 17 || nextNakshatra == 13 || nextNakshatra == 3 || nextNakshatra == 5) || (avc == 4) && (nextNakshatra == 0 || nextNakshatra == 17 || nextNakshatra == 1 || nextNakshatra == 7 || nextNakshatra == 8) || (avc == 5) && (nextNakshatra == 0 || nextNakshatra == 17 || nextNakshatra == 1 || nextNakshatra == 7 || nextNakshatra == 22) || (avc == 6) && (nextNakshatra == 22 || nextNakshatra == 4 || nextNakshatra == 15)))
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

					if (yogaStart > yogaEnd)
					{
						yogaEnd = 0;
						yogaStart = 0;
					}
					dayOffset = ToLocalHours(ref dayStart);

					if (yogaStart > 0)
					{
						yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYStart.Add(j, yogaStart);
						 
						pYStartDay.Add(j, avc);
						j = j + 1;
					}

					if (yogaEnd > 0)
					{
						yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

						
						pDayArr.Add(j,piday);

						pYEnding.Add(j, yogaEnd);
						 
						pYEndingDay.Add(j, avc);
						j =j + 1;
					}
					piday = astronomy.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			return j;
		}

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
					atw = astronomy.SunRise(thisdate);
					dayStart = atw;
					avc = (short)(Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7));
					atx = astronomy.SunRise(atw + 1.5f);
					  

					MonDeg = astronomy.CalcDegreePanchang(2, atw);

					riseNakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));
					yogaEnd = 0;
					yogaStart = 0;
 

					if ((avc == 0) && (riseNakshatra == 12) || (avc == 1) && (riseNakshatra == 4) || (avc == 2) && (riseNakshatra == 0) || (avc == 3) && (riseNakshatra == 16) || (avc == 4) && (riseNakshatra == 7) || (avc == 5) && (riseNakshatra == 26) || (avc == 6) && (riseNakshatra == 3))
					{
						yogaStart = dayStart;
						retVal = CalculateTransit(dayStart, (riseNakshatra + 1) * 40f / 3f, 2, 1);
						if (retVal > atx)
						{
							yogaEnd = atx;
						}
						else
						{
							yogaEnd = retVal;
						}
					}
					else
					{
						MonDeg = astronomy.CalcDegreePanchang(2, atx);
						nextNakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));
						if ((avc == 0) && (nextNakshatra == 12) || (avc == 1) && (nextNakshatra == 4) || (avc == 2) && (nextNakshatra == 0) || (avc == 3) && (nextNakshatra == 16) || (avc == 4) && (nextNakshatra == 7) || (avc == 5) && (nextNakshatra == 26) || (avc == 6) && (nextNakshatra == 3))
						{
							yogaEnd = atx;
							retVal = CalculateTransit(dayStart, nextNakshatra * 40f / 3f, 2, 1);
							yogaStart = retVal;
						}
						else
						{ 
							if ((nextNakshatra - riseNakshatra + 27) % 27 == 2 && (avc == 0 && nextNakshatra == 13 || avc == 1 && nextNakshatra == 5 || avc == 2 && nextNakshatra == 1 || avc == 3 && nextNakshatra == 17 || avc == 4 && nextNakshatra == 8 || avc == 5 && nextNakshatra == 0 || avc == 6 && nextNakshatra == 4))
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

					dayOffset = ToLocalHours(ref dayStart);

					if (yogaStart > 0)
					{
						yogaStart = (yogaStart - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYStart.Add(j, yogaStart);
					 
						pYStartDay.Add(j, avc);
						j = j + 1;
					}

					if (yogaEnd > 0)
					{
						yogaEnd = (yogaEnd - dayStart) * 24 + dayOffset;

						pDayArr.Add(j, piday);
						pYEnding.Add(j, yogaEnd);
						 
						pYEndingDay.Add(j, avc);
						j = j + 1;
					}

					piday = astronomy.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			return j;
		}
	}

 
}
