/*
 * Builds day-by-day or step-by-step tables for the month of a start date. These cover planet
 * positions with sign index, mansion lord and sub lord; three sidereal times a day; sun and moon
 * rise and set; lunar-day and mansion rows with ending times; and midheaven and ascendant
 * longitudes across one day of sidereal time. The monthly reports set their day count with GregorianCalendar and
 * zo, then move the date forward with AddDaystoDate, taking each day's positions from a jd value returned by
 * calc.Days. Most methods first write shared GlobalFunction settings such as Lmt, Lmt1, OptSunRise
 * and OptCalculationMode, and they leave results in instance fields such as weekdayIndex, searchDay and
 * SidTmBack, so one call can change what a later call sees. CallAscTableReport stores each row's
 * sidereal time in SidTmBack, and both it and CallMidHevenTimeReport start their next table from
 * that value.
 */
using System;
namespace DallaRa
{
	
	public partial class Panchang
	{
		/// <summary>
		/// Fills one entry per day under keys 0, 1, 2 and so on. Each value in pPlanetDegArr,
		/// pRashiArr, pNakLordArr and pSubLordArr is a 13-slot array: slot 0 stays zero and slots 1
		/// to 12 hold the bodies read through zx. The ayanamsa choice comes from
		/// GlobalFunction.OptAyanamsaIndex.
		/// </summary>
		public void CallNakSubLordReport(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out System.Collections.Hashtable pNakLordArr, out System.Collections.Hashtable pSubLordArr, out double pAyanDeg)
		{
			Astronomy calc = new Astronomy();
			pDay = new System.Collections.Hashtable();
			pDayArr = new System.Collections.Hashtable();
			pPlanetDegArr = new System.Collections.Hashtable();
			pRashiArr = new System.Collections.Hashtable();
			pNakLordArr = new System.Collections.Hashtable();
			pSubLordArr = new System.Collections.Hashtable();
			
			double[] p = new double[13];
			byte[] xNak = new byte[13];
			byte[] xAns = new byte[13];
			byte[] xNL = new byte[13];
			double[] planetDeg = new double[13];
			
			byte[] SubLord = new byte[13];
			byte[] SubLord1 = new byte[13];
			
			int i = 0;
			double jd = 0;
			calc.GregorianCalendar(piday.Year);
			int temp = calc.daysInMonth[piday.Month];
			
			// Mdays counts the start day itself: a start day of 10 and a value of 31 read from zo
			// give 22 passes.
			int Mdays = temp - piday.Day + 1;
			// These global settings stay changed after the call; only OptCalculationMode is put
			// back.
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			// bakTOB is an instance field and is set to noon here, while the positions below are
			// taken at ActiveSet.TOB.
			bakTOB.Hour = 12;
			bakTOB.Minute = 0;
			bakTOB.Second = 0;
			
			
			// The mode is switched off for the position work and restored after the loop, so
			// callers see their own setting again.
			bool OldMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = false;

			// pAyanDeg is taken once, at the start date's jd, and is not updated for later days.
			jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
			
			// A positive index picks CalcCustomAyanamsa's value for that index, and zero picks the sum CalcAyanamsa + CalcNutation;
			// the per-planet correction below switches between the same two choices.
			if (GlobalFunction.OptAyanamsaIndex > 0)
				pAyanDeg = calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
			else
				pAyanDeg = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
			
			double[] PAry = new double[4];
			
			for (i = 0; i < Mdays; i++)
			{
				jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
				
				// weekdayIndex is an instance field; the stored value is jd shifted by dZone / 360 minus
				// one, reduced by Modulo with 7 and truncated to short.
				weekdayIndex = (short) (Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
				pDayArr.Add(i, piday.Day);
				pDay.Add(i, weekdayIndex);

                // New arrays are needed every day because the Hashtables hold references; reusing
                // one array would make every day's entry show the last day's values.
                p = new double[13];
                xNak = new byte[13];
                xAns = new byte[13];
                xNL = new byte[13];
                SubLord = new byte[13];
                SubLord1 = new byte[13];
                planetDeg = new double[13];
                for (int j = 1; j < 13; j++)
				{

					// Slots 8 and 9 form a pair. With OptRahu both come from zx body 8, otherwise
					// both come from zx body 9, and slot 9 is slot 8's value moved by 180 degrees
					// and reduced by Modulo with 360.
					if (j == 8 || j == 9)
					{
						if (GlobalFunction.OptRahu)
						{
                            if (j == 8)
                                p[j] = calc.CalcDegreeWithSpeed(8, jd, ref PAry);
                            else
                                p[j] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(8, jd, ref PAry) - 180, 360);
						}
						else if (j == 8)
                            p[j] = calc.CalcDegreeWithSpeed(9, jd, ref PAry);
                        else
                            p[j] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(9, jd, ref PAry) - 180, 360);
					}
					else
                        p[j] = calc.CalcDegreeWithSpeed((byte)j, jd, ref PAry);

					// With a chosen index, CalcAyanamsa + CalcNutation is added back to the position and CalcCustomAyanamsa for
					// that index is taken off, swapping one correction for the other.
					if (GlobalFunction.OptAyanamsaIndex > 0)
						p[j] = p[j] + calc.CalcAyanamsa(jd) + calc.CalcNutation(jd) - calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
					
					// xNak is the 0-based 30-degree sign and xAns the 1-based segment of 40/3
					// degrees: p = 75.5 gives sign 2 and segment floor(5.6625) + 1 = 6. xNL sends
					// that segment through Modulo by 9 to nLord, and planetDeg keeps the position
					// within its sign.
					xNak[j] = (byte)(System.Math.Floor(p[j] / 30.0) + 1 - 1);
					xAns[j] = (byte) (System.Math.Floor(p[j] * 3 / 40.0) + 1);
					xNL[j] = Astronomy.nLord((int)(Astronomy.Modulo((double) xAns[j] - 1, 9) + 1));
					planetDeg[j] = Astronomy.Modulo(p[j], 30.0);
				}
				
                // calcPartLord fills SubLord and SubLord1 from the full positions and segments,
                // but only SubLord is kept in the results.
                secslp(p, xAns, ref SubLord, ref SubLord1);
				
				pPlanetDegArr.Add(i, planetDeg);
				pRashiArr.Add(i, xNak);
				pNakLordArr.Add(i, xNL);
				pSubLordArr.Add(i, SubLord);
				
				// AddDaystoDate(piday, 1) moves to the next date, and the next pass recomputes jd from it.
				piday = calc.AddDaystoDate(piday, 1);
			}
			GlobalFunction.OptCalculationMode = OldMode;
		}
		
		/// <summary>
		/// Builds the same day-by-day table as the other overload, but the ayanamsa index comes
		/// from pOptAyanamsaName through GetAyanamsaIndex and stays local. It is used both for
		/// pAyanDeg and for the per-planet correction, and GlobalFunction.OptAyanamsaIndex is
		/// neither read nor changed.
		/// </summary>
		public void CallNakSubLordReport(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pPlanetDegArr, out System.Collections.Hashtable pRashiArr, out System.Collections.Hashtable pNakLordArr, out System.Collections.Hashtable pSubLordArr, out double pAyanDeg, char pOptAyanamsaName)
		{
			Astronomy calc = new Astronomy();
			pDay = new System.Collections.Hashtable();
			pDayArr = new System.Collections.Hashtable();
			pPlanetDegArr = new System.Collections.Hashtable();
			pRashiArr = new System.Collections.Hashtable();
			pNakLordArr = new System.Collections.Hashtable();
			pSubLordArr = new System.Collections.Hashtable();
			
			double[] p = new double[13];
			byte[] xNak = new byte[13];
			byte[] xAns = new byte[13];
			byte[] xNL = new byte[13];
			double[] planetDeg = new double[13];
			
			byte[] SubLord = new byte[13];
			byte[] SubLord1 = new byte[13];
			
			int i = 0;
			double jd = 0;
			calc.GregorianCalendar(piday.Year);
			int temp = calc.daysInMonth[piday.Month];
			
			int Mdays = temp - piday.Day + 1;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			bakTOB.Hour = 12;
			bakTOB.Minute = 0;
			bakTOB.Second = 0;
			
			
			bool OldMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = false;
			jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);

            byte OptAyanamsaIndex = (byte)calc.GetAyanamsaIndex(pOptAyanamsaName);
			if (OptAyanamsaIndex > 0)
				pAyanDeg = calc.CalcCustomAyanamsa(jd, OptAyanamsaIndex);
			else
				pAyanDeg = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
			
			double[] PAry = new double[4];
			
			for (i = 0; i < Mdays; i++)
			{
				jd = calc.Days(piday, GlobalFunction.ActiveSet.TOB);
				
				weekdayIndex = (short) (Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
				pDayArr.Add(i, piday.Day);
				pDay.Add(i, weekdayIndex);

                p = new double[13];
                xNak = new byte[13];
                xAns = new byte[13];
                xNL = new byte[13];
                SubLord = new byte[13];
                SubLord1 = new byte[13];
                planetDeg = new double[13];
				for (int j = 1; j < 13; j++)
				{

					if (j == 8 || j == 9)
					{
						if (GlobalFunction.OptRahu)
						{
                            if (j == 8)
                                p[j] = calc.CalcDegreeWithSpeed(8, jd, ref PAry);
                            else
                                p[j] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(8, jd, ref PAry) - 180, 360);
						}
						else if (j == 8)
                            p[j] = calc.CalcDegreeWithSpeed(9, jd, ref PAry);
                        else
                            p[j] = Astronomy.Modulo(calc.CalcDegreeWithSpeed(9, jd, ref PAry) - 180, 360);
					}
					else
                        p[j] = calc.CalcDegreeWithSpeed((byte)j, jd, ref PAry);

					// Uses the local index from the name instead of the global one.
					if (OptAyanamsaIndex > 0)
						p[j] = p[j] + calc.CalcAyanamsa(jd) + calc.CalcNutation(jd) - calc.CalcCustomAyanamsa(jd, OptAyanamsaIndex);
					
					xNak[j] = (byte) (System.Math.Floor((double) p[j] / 30) + 1 - 1);
					xAns[j] = (byte) (System.Math.Floor((double) p[j] * 3 / 40) + 1);
					xNL[j] = Astronomy.nLord((int) (Astronomy.Modulo((double) xAns[j] - 1, 9) + 1));
					planetDeg[j] = Astronomy.Modulo(p[j], 30);
				}
				
                secslp(p, xAns, ref SubLord, ref SubLord1);
				
				pPlanetDegArr.Add(i, planetDeg);
				pRashiArr.Add(i, xNak);
				pNakLordArr.Add(i, xNL);
				pSubLordArr.Add(i, SubLord);
				
				piday = calc.AddDaystoDate(piday, 1);
			}
			GlobalFunction.OptCalculationMode = OldMode;
		}
		
		/// <summary>
		/// For each day from the start date, returns the day number as text and three times in
		/// hours, each reduced by Modulo with 24. The first is tied to jd with TOB's hours removed,
		/// the second to half a day later, and the third to TOB's clock time. The values advance
		/// through the loop index i added to the day numbers; piday only labels the rows.
		/// </summary>
		public void CallSiderialTimeReport(DtType piday, out string[] pDates, out double[] pVal1, out double[] pVal2, out double[] pVal3)
		{
			Astronomy calc = new Astronomy();
			
			double jd = 0, jd0 = 0, jd2 = 0;
			TmType tm = GlobalFunction.ActiveSet.TOB;
			calc.GregorianCalendar(piday.Year);
			
			byte i = 0;
			double temp;
			int temp2 = calc.daysInMonth[piday.Month];
			int Mdays = temp2 - piday.Day + 1;
			pDates = new string[Mdays];
			pVal1 = new double[Mdays];
			pVal2 = new double[Mdays];
			pVal3 = new double[Mdays];
			
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
			
			jd = calc.Days(piday, tm);
			// jd0 takes tm.StrToDec() hours, divided by 24, off jd, and jd2 adds half a day back.
			jd0 = jd - tm.StrToDec() / 24;
			jd2 = jd0 + 0.5;
			
			for (i = 0; i < Mdays; i++)
			{
				pDates[i] = piday.Day.ToString();
				// The correction turns the longitude-to-zone difference into hours at 15 degrees
				// an hour and adds TCor: longitude 77.2 with zone 82.5 gives -5.3 / 15 = -0.353
				// hours, about -21 minutes.
				temp = (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;

                // Each further day adds 24 / 365.2422 = 0.0657 hours, close to 3 minutes 57
                // seconds, before the reduction by 24.
                pVal1[i] = Astronomy.Modulo((jd0 + i + 1) / 365.2422 * 24 - 17.401211 + temp, 24);
                
                
                // Twelve hours go into the offset here, while jd2 is already half a day past jd0,
                // so both shifts enter pVal2.
                temp = 12 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                pVal2[i] = Astronomy.Modulo((jd2 + i + 1) / 365.2422 * 24 - 17.401211 + temp, 24);
				
				// Uses TOB's own hour, minute and second together with jd, which already includes
				// that time.
				temp = tm.Hour + tm.Minute / 60.0 + tm.Second / 3600.0 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
				pVal3[i] = Astronomy.Modulo((jd + i + 1) / 365.2422 * 24 - 17.401211 + temp, 24);
				
				piday = calc.AddDaystoDate(piday, 1);
			}
		}
		
		
		/// <summary>
		/// Builds one day's midheaven table. Each row holds a sidereal time in hours, starting from
		/// the instance field SidTmBack and stepping MinNextSet minutes, and the ecliptic longitude
		/// for that time less the ayanamsa. jd is taken at a default TmType, so T, E and Ayan are
		/// the same for every row.
		/// </summary>
		public void CallMidHevenTimeReport(DtType piday, out double[] pSidTime, out double[] pDeg)
		{
			// 1440 minutes divided by MinNextSet gives the row count: 4 gives 360 rows, any
			// remainder is dropped, and zero throws DivideByZeroException.
			int iNum = 1440 / MinNextSet;
			pSidTime = new double[iNum];
			pDeg = new double[iNum];
			Astronomy calc = new Astronomy();
			
			double jd = 0;
              
			double LonMH = 0, x1 = 0, x2 = 0,x3 = 0;
			
			TmType tm;
			
			tm = new TmType();
			
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
			
			jd = calc.Days(piday, tm);
			// Starting from SidTmBack lets this table follow on from where CallAscTableReport last
			// stopped; this method reads the field but never writes it.
			x2 = this.SidTmBack;
			
            
			for (int i = 0; i < iNum; i++)
			{
				x2 = Astronomy.Modulo(x2, 24);
				pSidTime[i] = x2;
				// x1 turns hours into degrees at 15 per hour, and x3 turns those degrees into
				// radians.
				x1 = x2 * 15;
				x3 = x1 * 0.0174532925199433;
				double T = jd / 36525 + 1;
				double E = 23.4522944 - 0.0130125 * T;
				double B = GlobalFunction.ActiveSet.dLatitude;
				// Solves tan(L) = tan(x1) / cos(E). Atan returns -90 to 90, so x1 between 90 and
				// 270 gets 180 added: x1 = 120 gives atan(-1.732 / 0.9175) = -62.1, then 117.9.
				LonMH = System.Math.Atan(System.Math.Tan(x3) / System.Math.Cos(E * 0.0174532925199433)) * 57.2957795130824;
				if (x1 > 90 && x1 < 270)
					LonMH += 180;
				
				double Ayan = 0;
				if (GlobalFunction.OptAyanamsaIndex > 0)
					Ayan = calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
				else
					Ayan = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
				
				pDeg[i] = Astronomy.Modulo(LonMH - Ayan, 360);
				
				// x2 grows by MinNextSet / 60 hours, and the reduction by 24 at the top of the
				// next pass keeps rows within one day.
				x2 = x2 + (1 / 60.0) * MinNextSet;
			}
		}
		
		/// <summary>
		/// Steps through the day the same way as CallMidHevenTimeReport, but each row holds an
		/// ascendant longitude built from the angle x1 + 90, E and the latitude B, less the
		/// ayanamsa. Each row's time is written to SidTmBack, so the next table from either method
		/// starts at the last row's time and repeats it as its first row.
		/// </summary>
		public void CallAscTableReport(DtType piday, out double[] pSidTime, out double[] pDeg)
		{
			int iNum = 1440 / MinNextSet;
			pSidTime = new double[iNum];
			pDeg = new double[iNum];
			Astronomy calc = new Astronomy();
			
			double jd = 0;
			double LonMH = 0, x1 = 0, x2 = 0;
			
			TmType tm = new TmType();
			
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
			
			jd = calc.Days(piday, tm);
			x2 = this.SidTmBack;
			
			
			for (int i = 0; i < iNum; i++)
			{
				x2 = Astronomy.Modulo(x2, 24);
				pSidTime[i] = x2;
				x1 = x2 * 15;
				
				double T = jd / 36525 + 1;
				double E = 23.4522944 - 0.0130125 * T;
				double B = GlobalFunction.ActiveSet.dLatitude * 0.0174532925199433;
				LonMH = x1 + 90;
				// LonMH runs from 90 to under 450. Only 90 to 270 gets pi added, since tan repeats
				// every 180 degrees and the range from 360 to 450 already reads like 0 to 90.
				double MHS = System.Math.Atan(System.Math.Tan(LonMH * 0.0174532925199433) * System.Math.Cos(E * 0.0174532925199433));
				if (LonMH >= 90 && LonMH < 270)
					MHS = MHS + System.Math.PI;
					
				double SnxDn = System.Math.Sin(LonMH * 0.0174532925199433) * System.Math.Sin(E * 0.0174532925199433);
				// Atan(x / Sqrt(1 - x * x)) is the arcsine of x. SnxDn and CosFM are both bounded
				// by sin(E), so the square root never reaches zero.
				double DnAS = System.Math.Atan(SnxDn / System.Math.Sqrt(1 - SnxDn * SnxDn));
				double CosFM = System.Math.Sin(E * 0.0174532925199433) * System.Math.Cos(MHS);
				double FM = System.Math.Atan(CosFM / System.Math.Sqrt(1 - CosFM * CosFM));
				double LatCos = System.Math.Atan(System.Math.Sin(DnAS) * System.Math.Tan(FM + B));
				
				double Ayan = 0;
				if (GlobalFunction.OptAyanamsaIndex > 0)
					Ayan = calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
				else
					Ayan = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
				
				// Worked case: a sidereal time of 6 hours gives x1 = 90 and LonMH = 180, so MHS is
				// pi and SnxDn and LatCos are about zero. The row then reads 180 degrees before
				// Ayan is taken off, whatever the latitude.
				pDeg[i] = Astronomy.Modulo((MHS + LatCos) * 57.2957795130824 - Ayan, 360);
				SidTmBack = x2;
				x2 = x2 + (1 / 60.0) * MinNextSet;
			}
		}
		
		/// <summary>
		/// Print version of CallAscTableReport: 144 rows ten minutes apart starting at sidereal
		/// time 0 instead of SidTmBack, still leaving the last row's time in SidTmBack.
		/// </summary>
		public void CallAscTableReportForPrint(DtType piday, out double[] pSidTime, out double[] pDeg)
		{
			int iNum = 1440 / 10;
			pSidTime = new double[iNum];
			pDeg = new double[iNum];
			Astronomy calc = new Astronomy();
			
			double jd = 0;
			double LonMH = 0, x1 = 0, x2 = 0;
			
			TmType tm = new TmType();
			
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
			
			jd = calc.Days(piday, tm);
			
			for (int i = 0; i < pSidTime.Length; i++)
			{
				x2 = Astronomy.Modulo(x2, 24);
				pSidTime[i] = x2;
				x1 = x2 * 15;

				double T = jd / 36525 + 1;
				double E = 23.4522944 - 0.0130125 * T;
				double B = GlobalFunction.ActiveSet.dLatitude * 0.0174532925199433;
				LonMH = x1 + 90;
				double MHS = System.Math.Atan(System.Math.Tan(LonMH * 0.0174532925199433) * System.Math.Cos(E * 0.0174532925199433));
				if (LonMH >= 90 && LonMH < 270)
					MHS = MHS + System.Math.PI;
					
				double SnxDn = System.Math.Sin(LonMH * 0.0174532925199433) * System.Math.Sin(E * 0.0174532925199433);
				double DnAS = System.Math.Atan(SnxDn / System.Math.Sqrt(1 - SnxDn * SnxDn));
				double CosFM = System.Math.Sin(E * 0.0174532925199433) * System.Math.Cos(MHS);
				double FM = System.Math.Atan(CosFM / System.Math.Sqrt(1 - CosFM * CosFM));
				double LatCos = System.Math.Atan(System.Math.Sin(DnAS) * System.Math.Tan(FM + B));
				
				double Ayan = 0;
				if (GlobalFunction.OptAyanamsaIndex > 0)
					Ayan = calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
				else
					Ayan = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
				
				pDeg[i] = Astronomy.Modulo((MHS + LatCos) * 57.2957795130824 - Ayan, 360);
				SidTmBack = x2;
				x2 = x2 + (1 / 60.0) * 10;
			}
		}
		
		/// <summary>
		/// Print version of CallMidHevenTimeReport: 144 rows ten minutes apart from sidereal time
		/// 0, independent of MinNextSet and SidTmBack.
		/// </summary>
		public void CallMidHevenTimeReportForPrint(DtType piday, out double[] pSidTime, out double[] pDeg)
		{
			int iNum = 1440 / 10;
			pSidTime = new double[iNum];
			pDeg = new double[iNum];
			Astronomy calc = new Astronomy();
			
			double jd = 0;
			double LonMH = 0, x1 = 0, x2 = 0, x3 = 0;
			
			TmType tm = new TmType();
			
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

			jd = calc.Days(piday, tm);
			for (int i = 0; i < pSidTime.Length; i++)
			{
				x2 = Astronomy.Modulo(x2, 24);
				pSidTime[i] = x2;
				x1 = x2 * 15;
				x3 = x1 * 0.0174532925199433;
				double T = jd / 36525 + 1;
				double E = 23.4522944 - 0.0130125 * T;
				double B = GlobalFunction.ActiveSet.dLatitude;
				LonMH = System.Math.Atan(System.Math.Tan(x3) / System.Math.Cos(E * 0.0174532925199433)) * 57.2957795130824;
				if (x1 > 90 && x1 < 270)
					LonMH += 180;
				
				double Ayan = 0;
				if (GlobalFunction.OptAyanamsaIndex > 0)
					Ayan = calc.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
				else
					Ayan = calc.CalcAyanamsa(jd) + calc.CalcNutation(jd);
				
				pDeg[i] = Astronomy.Modulo(LonMH - Ayan, 360);
				x2 = x2 + (1 / 60.0) * 10;
			}
		}
		
		/// <summary>
		/// For each day from the start date, pDayArr[i] holds the day number and the value reduced
		/// by Modulo with 7, and pRiseSet[i] holds SunRise and SunSet for the noon jd. All rows are
		/// allocated before the try, so if a step throws, the loop stops and later rows keep zeros.
		/// </summary>
		public void CallSunRiseReport(DtType piday, byte PlnNo, out short[][] pDayArr, out double[][] pRiseSet)
		{
			TmType Dmmy = new TmType();
			
			Astronomy calc = new Astronomy();
			string RiseStr = string.Empty;
			string SetStr = string.Empty;
			short i = 0;
			
			calc.GregorianCalendar(piday.Year);
			int temp = calc.daysInMonth[piday.Month];
			int Mdays = temp - piday.Day + 1;
			
			pDayArr = new short[Mdays][];
			pRiseSet = new double[Mdays][];

			for (i = 0; i < Mdays; i++)
			{
				pDayArr[i] = new short[2];
				pRiseSet[i] = new double[2];
			}
			try
			{
				double jd = 0;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				Dmmy.Hour = 12;
				Dmmy.Minute = 0;
				Dmmy.Second = 0;
				
				for (i = 0; i < Mdays; i++)
				{
					jd = calc.Days(piday, Dmmy);
					pDayArr[i][0] = (short) piday.Day;

                    pDayArr[i][1] = (short)Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
					
					pRiseSet[i][0] = calc.SunRise(jd);
					pRiseSet[i][1] = calc.SunSet(jd);
					piday = calc.AddDaystoDate(piday, 1);
				}
				
			}
			catch (System.Exception ex)
			{ }
		}
		
		/// <summary>
		/// Works like CallSunRiseReport, except rise and set come as strings from CalcMoonRiseSet for the
		/// site's Latitude and Longitude and the date itself; jd only feeds the day value. Rows
		/// left unfilled after an exception hold nulls.
		/// </summary>
		public void CallMoonRiseReport(DtType piday, byte PlnNo, out short[][] pDayArr, out string[][] pRiseSet)
		{
			short i;
			Astronomy calc = new Astronomy();
			string RiseStr = string.Empty;
			string SetStr = string.Empty;
			TmType Dmmy = new TmType();
			
			
			calc.GregorianCalendar(piday.Year);
			int temp = calc.daysInMonth[piday.Month];
			int Mdays = temp - piday.Day + 1;
			
			pDayArr = new short[Mdays][];
			pRiseSet = new string[Mdays][];
			for (i = 0; i < Mdays; i++)
			{
				pDayArr[i] = new short[2];
				pRiseSet[i] = new string[2];
			}
			try
			{
				double jd = 0;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				Dmmy.Hour = 12;
				Dmmy.Minute = 0;
				Dmmy.Second = 0;
				
				for (i = 0; i < Mdays; i++)
				{
					jd = calc.Days(piday, Dmmy);
					pDayArr[i][0] = (short) piday.Day;

                    pDayArr[i][1] = (short)Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
					
					// RiseStr and SetStr are passed by ref and reused from one day to the next.
					calc.CalcMoonRiseSet(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref RiseStr, ref SetStr);
					
					pRiseSet[i][0] = RiseStr;
					pRiseSet[i][1] = SetStr;
					
					piday = calc.AddDaystoDate(piday, 1);
				}
				
			}
			catch (System.Exception ex)
			{}
		}
		
		/// <summary>
		/// Lists lunar days from the start date, one row per key from 0. A date's first row is the
		/// lunar day at sunrise, and further rows are lunar days that begin and end before the next
		/// sunrise. Rows of one date share the same pDayArr and pDay values. The return value is
		/// the next unused key, which equals the row count when no exception stops the loop.
		/// </summary>
		public int CallTithiReport(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pPaksh, out System.Collections.Hashtable pTithi, out System.Collections.Hashtable pTithiEnding, out System.Collections.Hashtable pChMah)
		{
			Astronomy calc = new Astronomy();
			string RiseStr = string.Empty;
			string SetStr = string.Empty;
			int i, j;
			TmType tm;
			tm = new TmType();
			
			pDayArr = new System.Collections.Hashtable();
			pDay = new System.Collections.Hashtable();
			pPaksh = new System.Collections.Hashtable();
			pTithi = new System.Collections.Hashtable();
			pTithiEnding = new System.Collections.Hashtable();
			pChMah = new System.Collections.Hashtable();
			
			double xR, xR1, xR2, xDiff;
			short Lmhora;
			double MaasDate = 0;
			
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			
			tm.Hour = 12;
			tm.Minute = 0;
			tm.Second = 0;
			bool OldMode = GlobalFunction.OptCalculationMode;
			// Switched on for the whole report and set back only when the loop finishes without an
			// exception.
			GlobalFunction.OptCalculationMode = true;
			GlobalFunction.ActiveSet.OptSunRise = false;
			
			int tithiPointer = 0;
			int tithiPointer1 = 0, temptithiPointer = 0;
			try
			{
				calc.GregorianCalendar(piday.Year);
                int temp = calc.daysInMonth[piday.Month];
				int Mdays = temp - piday.Day + 1;
				
				for (i = 0; i < Mdays; i++)
				{
					// searchDay is this date's sunrise found from noon, and nextSunRiseDay is the sunrise found 1.5
					// days later, which closes the window for the date's rows.
					MaasDate = calc.Days(piday, tm);
                    searchDay = calc.SunRise(MaasDate);
					xR = searchDay;
                    nextSunRiseDay = calc.SunRise(searchDay + 1.5);
					xR1 = calc.SunSet(searchDay);
					calc.TimeNum(xR1);
					calc.TimeNum(xR);
                    SunDeg = calc.CalcDegreePanchang(1, searchDay);
                    MonDeg = calc.CalcDegreePanchang(2, searchDay);
					
					// Moon minus Sun, reduced by Modulo with 360, taken in 12-degree steps gives
					// Lmhora from 0 to 29. curTithi is the 1-to-15 count within a half: an elongation
					// of 200 gives Lmhora 16, curTithi 2 and a stored half of 1.
					Lmhora = (short) (System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0));
					
					curTithi = (short) ((Lmhora % 15) + 1);
					// Folding into -180 to 180 makes the search below move toward the nearer
					// Sun-Moon conjunction.
					double arr = Astronomy.Modulo(MonDeg - SunDeg, 360);
					if (arr > 180)
						arr = arr - 360;
					
                    double xTime = searchDay;
					// Each pass moves the time by arr at 360 degrees per 29.5 days and re-reads
					// both positions, stopping after 10 passes or once within 0.0001 degree.
					for (j = 1; j <= 10; j++)
					{
						xTime = xTime - arr * 29.5 / 360;
                        SunDeg = calc.CalcDegreePanchang(1, xTime);
                        MonDeg = calc.CalcDegreePanchang(2, xTime);
						arr = MonDeg - SunDeg;
						if (arr > 180)
							arr = arr - 360;
						else if (arr < - 180)
							arr = arr + 360;
						if (System.Math.Abs(arr) < 0.0001)
							break;
					}
					// arr now holds the Sun's 0-based sign at that conjunction, and xR2 holds its
					// degree within the sign.
					arr = System.Math.Floor(SunDeg / 30);
					adhikFlag = 0;
					xR2 = SunDeg - arr * 30;
					// Past 27 degrees, a second search starts a full 29.5 days earlier, because
					// xDiff starts at 360. adhikFlag becomes 1 only when that earlier conjunction finds
					// the Sun in the same sign.
					if (xR2 > 27)
					{
						xDiff = 360;
						for (j = 1; j <= 10; j++)
						{
							xTime = xTime - xDiff * 29.5 / 360;
                            SunDeg = calc.CalcDegreePanchang(1, xTime);
                            MonDeg = calc.CalcDegreePanchang(2, xTime);
							
							xDiff = MonDeg - SunDeg;
							
							if (xDiff > 180)
								xDiff = xDiff - 360;
							else if (xDiff < - 180)
								xDiff = xDiff + 360;
							if (System.Math.Abs(xDiff) < 0.0001)
								break;
						}
						xDiff = System.Math.Floor(SunDeg / 30);
						if (arr == xDiff)
							adhikFlag = 1;
					}


					
					curPaksh = (short) (System.Math.Floor(Lmhora / 15.0));
					// chaitradiMah is the sign after the conjunction's sign, wrapping 11 to 0, plus one.
					// pChMah stores it less one, so Sun sign 11 at the conjunction stores 0.
					chaitradiMah = (short) ((arr + 1) % 12);
					CallForSamvat(piday, out chaitradiSamvat);
					chaitradiMah = (short) (chaitradiMah + 1);
					curPaksh = (short) (curPaksh + 1);
                    chaitradiSaka = chaitradiSamvat - 135;
					weekdayIndex = (short) (Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
					
					pChMah.Add(tithiPointer, (chaitradiMah - 1)	);
					pTithi.Add(tithiPointer, curTithi);
					pDayArr.Add(tithiPointer, piday.Day);
					pDay.Add(tithiPointer, weekdayIndex);
					
					tithiEndTime = searchDay;
					// xTime is the index of the next 12-degree boundary: Lmhora 5 gives 6, so
					// CalculateTransit looks for an elongation of 72 degrees after tithiEndTime.
					xTime = Astronomy.Modulo(Lmhora + 1, 30);
                    xR2 = CalculateTransit(tithiEndTime, xTime * 12, 3, 1);
                    tithiEndTime = ToLocalHours(ref xR2);
					pPaksh.Add(tithiPointer, (curPaksh - 1));
					
					// Keeps this date's first key so the key step after the loop can find the next
					// free one.
					temptithiPointer = tithiPointer;
					
					// Each pass records when the current lunar day ends, then finds when the
					// following one ends. The following one gets its own row only if it also ends
					// before nextSunRiseDay; otherwise the loop stops, and it becomes the sunrise row of a
					// later date.
					while (xR2 < nextSunRiseDay)
					{
						AdjustAfterMidnight(ref tithiEndTime);
						
						pTithiEnding.Add(tithiPointer, tithiEndTime);
						
                        searchDay = xR2;
						arr = xTime;
						xTime = Astronomy.Modulo(xTime + 1, 30);
                        xR2 = CalculateTransit(searchDay, xTime * 12, 3, 1);
                        tithiEndTime = ToLocalHours(ref xR2);
						if (xR2 < nextSunRiseDay)
						{
							tithiPointer1 = tithiPointer + 1;
							tithiPointer = tithiPointer + 1;
							// Hashtable.Add throws on a duplicate key, and the empty catch would
							// then end the report early; the Contains checks prevent that.
							if (pDayArr.Contains(tithiPointer) == false)
							{
								pDayArr.Add(tithiPointer, piday.Day);
								pDay.Add(tithiPointer, weekdayIndex);
							}
							
							
							// The new row's number comes from the boundary it began at: arr 16
							// gives lunar day 2 in half 1.
							xDiff = (short) ((arr % 15) + 1);
							curPaksh = (short) (System.Math.Floor(arr / 15));
							curPaksh = (short) (curPaksh + 1);
							
							pTithi.Add(tithiPointer, xDiff);
							pPaksh.Add(tithiPointer, (curPaksh - 1));
						}
						else
							break;
					}
					// Zero marks a sunrise lunar day that runs past the next sunrise.
					if (pTithiEnding.Contains(tithiPointer) == false)
						pTithiEnding.Add(tithiPointer, 0);
					
					tithiPointer = temptithiPointer;
					
					piday = calc.AddDaystoDate(piday, 1);
					
					// tithiPointer1 is never reset, so it only wins when this date added extra
					// rows. Adding one then gives the next free key: keys 0 and 1 used today make
					// tomorrow start at 2.
					if (tithiPointer1 > tithiPointer)
						tithiPointer = tithiPointer1;
					tithiPointer = tithiPointer + 1;
				}
				
				GlobalFunction.OptCalculationMode = OldMode;
			}
			catch (System.Exception ex)
			{}
			return tithiPointer;
		}
		
		/// <summary>
		/// Uses the same row scheme as CallTithiReport, applied to the Moon's 27 segments of 40/3
		/// degrees. A date's first row is the segment at sunrise, later rows are segments that
		/// start and end before the next sunrise, and pNEnding holds each row's formatted end time,
		/// or zero when the segment runs past. Returns the next unused key.
		/// </summary>
		public int CallNakshatraReport(DtType piday, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pDay, out System.Collections.Hashtable pNakshatra, out System.Collections.Hashtable pNEnding)
		{
			Astronomy calc = new Astronomy();
			int i, j;
			TmType tm;
			tm = new TmType();
			
			pDayArr = new System.Collections.Hashtable();
			pDay = new System.Collections.Hashtable();
			pNakshatra = new System.Collections.Hashtable();
			pNEnding = new System.Collections.Hashtable();
			
			double xR, xR1, xR2;
			short Lmhora;
			double MaasDate = 0;
			
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			
			tm.Hour = 12;
			tm.Minute = 0;
			tm.Second = 0;
			bool OldMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = true;
			GlobalFunction.ActiveSet.OptSunRise = false;
			
			int tithiPointer = 0;
			int tithiPointer1 = 0, temptithiPointer = 0;
			try
			{
				calc.GregorianCalendar(piday.Year);
				int temp = calc.daysInMonth[piday.Month];
				int Mdays = temp - piday.Day + 1;
				
				for (i = 0; i < Mdays; i++)
				{
					MaasDate = calc.Days(piday, tm);
                    searchDay = calc.SunRise(MaasDate);
					xR = searchDay;
                    nextSunRiseDay = calc.SunRise(searchDay + 1.5);
					xR1 = calc.SunSet(searchDay);
					calc.TimeNum(xR1);
					calc.TimeNum(xR);
					
                    SunDeg = calc.CalcDegreePanchang(1, searchDay);
                    MonDeg = calc.CalcDegreePanchang(2, searchDay);
					
					// Moon at 100 degrees gives floor(7.5) = 7, so curNakshatra is 8 and pNakshatra stores
					// 7; a zero from Modulo with 27 is shown as 27.
					Lmhora = (short) (System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40.0));
					curNakshatra = (short) (Astronomy.Modulo(Lmhora + 1, 27));
					if (curNakshatra == 0)
						curNakshatra = 27;
					
					weekdayIndex = (short) (Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));
					
					pDayArr.Add(tithiPointer, piday.Day);
					pDay.Add(tithiPointer, weekdayIndex);
					
					nakshatraEndTime = searchDay;
					pNakshatra.Add(tithiPointer, (curNakshatra - 1));
					
					// arr is the next segment index and arr * 40 / 3 its starting longitude: 8
					// gives 106.67 degrees as the target for CalculateTransit.
					double arr = Astronomy.Modulo(Lmhora + 1, 27);
                    xR2 = CalculateTransit(nakshatraEndTime, arr * 40 / 3, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref xR2);
					
					temptithiPointer = tithiPointer;
					
					while (xR2 < nextSunRiseDay)
					{
						AdjustAfterMidnight(ref nakshatraEndTime);
						
						pNEnding.Add(tithiPointer, nakshatraEndTime);
                        searchDay = xR2;
						// Once boundary arr is passed, arr moves on one, and curNakshatra takes the index
						// of the segment just entered under the same zero-to-27 rule; arr 9 stores
						// 8.
						arr = Astronomy.Modulo(arr + 1, 27);
						curNakshatra = (short) arr;
						if (curNakshatra == 0)
							curNakshatra = 27;
                        xR2 = CalculateTransit(searchDay, arr * 40 / 3, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref xR2);
						
						if (xR2 < nextSunRiseDay)
						{
							tithiPointer1 = tithiPointer + 1;
							tithiPointer = tithiPointer + 1;
							if (pDayArr.Contains(tithiPointer) == false)
							{
								pDayArr.Add(tithiPointer, piday.Day);
								pDay.Add(tithiPointer, weekdayIndex);
							}
							pNakshatra.Add(tithiPointer, (curNakshatra - 1));
						}
						else
							break;
					}
					// Zero marks a segment still running at the next sunrise.
					if (pNEnding.Contains(tithiPointer) == false)
						pNEnding.Add(tithiPointer, 0);
					
					tithiPointer = temptithiPointer;
					
					piday = calc.AddDaystoDate(piday, 1);
					
					// Same next-free-key rule as in CallTithiReport.
					if (tithiPointer1 > tithiPointer)
						tithiPointer = tithiPointer1;
					
					tithiPointer = tithiPointer + 1;
				}
				
				GlobalFunction.OptCalculationMode = OldMode;
			}
			catch (System.Exception ex)
			{}
			return tithiPointer;
		}
	}
}
