/*
 * Scans a run of days, sunrise to next sunrise, and records the times when the MonDeg longitude is
 * in the 40/3-degree segment that a report pairs with the day's weekday index. Each report works
 * the same way: it finds the day count from piday and AddMonths, then finds sunrise, the weekday
 * index and the next sunrise. It reads the segment at both sunrises and uses CalculateTransit to
 * find when that segment is entered and left. Each window found is written to five Hashtables
 * under a running key that starts at 2, and the next free key is returned. Along the way the
 * methods overwrite shared Panchang fields (searchDay, nextSunRiseDay, weekdayIndex, MonDeg) and
 * the global OptSunRise and Lmt1 settings.
 */
using System;
using System.Collections;
namespace DallaRa
{
	public partial class Panchang
	{
		/// <summary>
		/// Records windows where the segment index matches this report's pair for the day's weekday
		/// index: 0 with 18, 1 with 21, 2 with 25, 3 with 2, 4 with 6, 5 with 10, 6 with 14. The
		/// return value is one past the last key used, so a span with no windows returns 2.
		/// </summary>
		public int CallSiddhiNakshatraYogaReport(DtType piday, int AddMonths,
		                                         out Hashtable pDayArr, out Hashtable pYStart,
		                                         out Hashtable pYEnding, out Hashtable pYStartDay,
		                                         out Hashtable pYEndingDay)
		{
			// The tables are created before the try, so every out parameter is assigned even when
			// the scan throws and the catch below swallows the exception.
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			// This is the row key shared by all five tables. A window normally takes two keys in a
			// row: its start, then its end. The first window therefore fills keys 2 and 3.
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				// An impossible piday date throws here, so the method returns 2 with empty tables.
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				// AddMonths clamps to the month's last day. For 31 Jan plus one month it gives 28
				// Feb in a common year, then one day earlier is 27 Feb.
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				// The span runs from piday through the day before the same date AddMonths later,
				// counting both ends. 15 Jan with AddMonths 1 gives 14 Feb, a 30-day TimeSpan, so
				// 31 days. AddMonths 0 gives -1 + 1 = 0, and the loop does not run.
				int L_Siddha_Days = ts.Days + 1;
				// These global settings are written before the loop and left in place after the
				// method returns.
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				// Noon of each date is the probe time, and its day number is passed to SunRise to
				// get that date's sunrise.
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++)
				{
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					// The weekday index 0 to 6 comes from the sunrise day number shifted by
					// dZone/360 and reduced modulo 7. The cast to short drops the fraction.
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					// The next sunrise is found from a probe 1.5 days after this sunrise. It
					// closes the day: windows are clipped to it, and segment K2 is read there.
					nextSunRiseDay = ast.SunRise(searchDay + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, searchDay);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
					// Zero marks "no window". The recording block below only adds entries for
					// values above zero.
					double BTime = 0;
					double ATime = 0;
					// Case 1: the matching segment already holds at sunrise. The window opens at
					// sunrise and closes at the segment's upper edge or at the next sunrise,
					// whichever comes first.
					if ((((((weekdayIndex == 0 && K1 == 18) || (weekdayIndex == 1 && K1 == 21)) || (weekdayIndex == 2 && K1 == 25)) || (weekdayIndex == 3 && K1 == 2)) || (weekdayIndex == 4 && K1 == 6)) || (weekdayIndex == 5 && K1 == 10)
					    || (weekdayIndex == 6 && K1 == 14))
					{
						ATime = yd1;
						// (K1 + 1)*40/3f is the upper edge of the segment. For K1 = 18 it is
						// 19*40/3 = 253.33 degrees.
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > nextSunRiseDay)
							BTime = nextSunRiseDay;
						else
							BTime = DeciTime;
					}
					else
					{
						// From here on, MonDeg holds the value at the next sunrise, and K2 is the
						// segment in force then.
						MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
						int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						// Case 2: the matching segment holds at the next sunrise. The window opens
						// when MonDeg reaches the segment's lower edge K2*40/3 and runs to the
						// next sunrise.
						if ((((((weekdayIndex == 0 && K2 == 18) || (weekdayIndex == 1 && K2 == 21)) || (weekdayIndex == 2 && K2 == 25)) || (weekdayIndex == 3 && K2 == 2)) || (weekdayIndex == 4 && K2 == 6)) || (weekdayIndex == 5 && K2 == 10)
						    || (weekdayIndex == 6 && K2 == 14))
						{
							BTime = nextSunRiseDay;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							// This is reached when K2 is exactly two segments past K1, modulo 27
							// (K1 = 25, K2 = 0 gives (0 - 25 + 27) % 27 = 2), so segment K1 + 1
							// lay wholly between the two sunrises. Each value tested here is the
							// paired segment plus one, so the test asks whether that middle
							// segment is the matching one.
							if ((((((weekdayIndex == 0 && K2 == 19) || (weekdayIndex == 1 && K2 == 22)) || (weekdayIndex == 2 && K2 == 26)) || (weekdayIndex == 3 && K2 == 3)) || (weekdayIndex == 4 && K2 == 7)) || (weekdayIndex == 5 && K2 == 11)
							    || (weekdayIndex == 6 && K2 == 15))
							{
								// The window runs from the end of segment K1 to the start of
								// segment K2, both searched from sunrise. K2 % 27 leaves K2
								// unchanged because it is already 0 to 26.
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						else
						{
							// Any other step leaves the day without a window, including K2 equal
							// to K1 or more than two segments ahead.
							BTime = 0;
							ATime = 0;
						}
					}
					// ToLocalHours takes yd1 by ref. The hour it returns, together with yd1 as it
					// is left, is the base for converting both window times.
					hour = ToLocalHours(ref yd1);
					if (ATime > 0)
					{
						// The date is stored under the same key as the time, so pDayArr has an
						// entry for every key used in pYStart and pYEnding.
						pDayArr.Add(JAyu, piday);
						// The offset from yd1 in day numbers is multiplied by 24 and added to the
						// base hour. A start 0.25 day after yd1 with base hour 6 becomes 0.25*24 +
						// 6 = 12. Values above 24 fall after midnight.
						ATime = (ATime - yd1)*24 + hour;
						pYStart.Add(JAyu, ATime);
						pYStartDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					// The end goes under the next key: the start sits in pYStart and pYStartDay,
					// the end in pYEnding and pYEndingDay.
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					// searchDay and weekdayIndex are recomputed at the top of the next pass, so
					// these assignments only decide what the shared fields hold after the loop
					// ends.
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			// This is also reached after a swallowed exception, in which case it returns the key
			// count reached up to the failure.
			return JAyu;
		}
		/// <summary>
		/// Same scan as CallSiddhiNakshatraYogaReport with a different pairing: weekday 0 with
		/// segment 26, 1 with 12, 2 with 7, 3 with 3, 4 with 14, 5 with 11, 6 with 18.
		/// </summary>
		public int CallPrashastYogaReport(DtType piday, int AddMonths,
		                                  out Hashtable pDayArr, out Hashtable pYStart,
		                                  out Hashtable pYEnding, out Hashtable pYStartDay,
		                                  out Hashtable pYEndingDay)
		{
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				// The day count follows the same rule as above: AddMonths 0 or less gives an empty
				// scan and a return value of 2.
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					nextSunRiseDay = ast.SunRise(searchDay + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, searchDay);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((weekdayIndex == 0 && K1 == 26) || (weekdayIndex == 1 && K1 == 12)) || (weekdayIndex == 2 && K1 == 7)) || (weekdayIndex == 3 && K1 == 3)) || (weekdayIndex == 4 && K1 == 14)) || (weekdayIndex == 5 && K1 == 11)
					    || (weekdayIndex == 6 && K1 == 18))
					{
						ATime = yd1;
						// When weekday 0 meets segment 26, the upper edge is 27*40/3 = 360
						// degrees, the same point as 0.
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > nextSunRiseDay)
							BTime = nextSunRiseDay;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
						int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						if ((((((weekdayIndex == 0 && K2 == 26) || (weekdayIndex == 1 && K2 == 12)) || (weekdayIndex == 2 && K2 == 7)) || (weekdayIndex == 3 && K2 == 3)) || (weekdayIndex == 4 && K2 == 14)) || (weekdayIndex == 5 && K2 == 11)
						    || (weekdayIndex == 6 && K2 == 18))
						{
							BTime = nextSunRiseDay;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							// These are the successors of the pairs above. Segment 26, paired with
							// weekday 0, wraps to successor 0.
							if ((((((weekdayIndex == 0 && K2 == 0) || (weekdayIndex == 1 && K2 == 13)) || (weekdayIndex == 2 && K2 == 8)) || (weekdayIndex == 3 && K2 == 4)) || (weekdayIndex == 4 && K2 == 15)) || (weekdayIndex == 5 && K2 == 12)
							    || (weekdayIndex == 6 && K2 == 19))
							{
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						else
						{
							BTime = 0;
							ATime = 0;
						}
					}
					hour = ToLocalHours(ref yd1);
					if (ATime > 0)
					{
						pDayArr.Add(JAyu, piday);
						ATime = (ATime - yd1)*24 + hour;
						pYStart.Add(JAyu, ATime);
						pYStartDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
		/// <summary>
		/// Only days with weekday index 0 are classified, and only segment 7 counts. All other days
		/// just advance piday and add nothing.
		/// </summary>
		public int CallRaviPushyaYogaReport(DtType piday, int AddMonths,
		                                    out Hashtable pDayArr, out Hashtable pYStart,
		                                    out Hashtable pYEnding, out Hashtable pYStartDay,
		                                    out Hashtable pYEndingDay)
		{
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					if (weekdayIndex == 0)
					{
						// The next sunrise and both segment readings are computed only on
						// qualifying days.
						nextSunRiseDay = ast.SunRise(searchDay + 1.5);
						MonDeg = ast.CalcDegreePanchang(2, searchDay);
						// 'Now find which part(40/3 deg) of entire N
						int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						double BTime = 0;
						double ATime = 0;
						if (K1 == 7)
						{
							ATime = yd1;
							DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
							if (DeciTime > nextSunRiseDay)
								BTime = nextSunRiseDay;
							else
								BTime = DeciTime;
						}
						else
						{
							MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
							int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
							if (K2 == 7)
							{
								BTime = nextSunRiseDay;
								DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
								ATime = DeciTime;
							}
							else if ((K2 - K1 + 27)%27 == 2 && K2 == 8)
							{
								// Segment 7 lay wholly between the sunrises: K2 must be 8 and two
								// steps past K1, so K1 is 6.
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						// The conversion to hours matches the other reports, with both keys
						// stamped with weekday index 0.
						hour = ToLocalHours(ref yd1);
						if (ATime > 0)
						{
							pDayArr.Add(JAyu, piday);
							ATime = (ATime - yd1)*24 + hour;
							pYStart.Add(JAyu, ATime);
							pYStartDay.Add(JAyu, weekdayIndex);
							JAyu++;
						}
						if (BTime > 0)
						{
							pDayArr.Add(JAyu, piday);
							BTime = (BTime - yd1)*24 + hour;
							pYEnding.Add(JAyu, BTime);
							pYEndingDay.Add(JAyu, weekdayIndex);
							JAyu++;
						}
					}
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
		/// <summary>
		/// Same logic as CallRaviPushyaYogaReport, but it qualifies days with weekday index 4
		/// instead of 0.
		/// </summary>
		public int CallGuruPushyaYogaReport(DtType piday, int AddMonths,
		                                    out Hashtable pDayArr, out Hashtable pYStart,
		                                    out Hashtable pYEnding, out Hashtable pYStartDay,
		                                    out Hashtable pYEndingDay)
		{
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					// Days with any other weekday index skip straight to the date advance at the
					// loop's end.
					if (weekdayIndex == 4)
					{
						nextSunRiseDay = ast.SunRise(searchDay + 1.5);
						MonDeg = ast.CalcDegreePanchang(2, searchDay);
						// 'Now find which part(40/3 deg) of entire N
						int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						double BTime = 0;
						double ATime = 0;
						if (K1 == 7)
						{
							ATime = yd1;
							DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
							if (DeciTime > nextSunRiseDay)
								BTime = nextSunRiseDay;
							else
								BTime = DeciTime;
						}
						else
						{
							MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
							int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
							if (K2 == 7)
							{
								BTime = nextSunRiseDay;
								DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
								ATime = DeciTime;
							}
							else if ((K2 - K1 + 27)%27 == 2 && K2 == 8)
							{
								// The window runs from the end of segment 6 to the start of
								// segment 8, which is exactly segment 7's span.
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						hour = ToLocalHours(ref yd1);
						if (ATime > 0)
						{
							pDayArr.Add(JAyu, piday);
							ATime = (ATime - yd1)*24 + hour;
							pYStart.Add(JAyu, ATime);
							pYStartDay.Add(JAyu, weekdayIndex);
							JAyu++;
						}
						if (BTime > 0)
						{
							pDayArr.Add(JAyu, piday);
							BTime = (BTime - yd1)*24 + hour;
							pYEnding.Add(JAyu, BTime);
							pYEndingDay.Add(JAyu, weekdayIndex);
							JAyu++;
						}
					}
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
		/// <summary>
		/// Pairing for this report: weekday 0 with segment 1, 1 with 5, 2 with 9, 3 with 13, 4 with
		/// 17, 6 with 24. There is no pair for weekday 5, so those days never produce a window.
		/// </summary>
		public int CallKaalYogaReport(DtType piday, int AddMonths,
		                              out Hashtable pDayArr, out Hashtable pYStart,
		                              out Hashtable pYEnding, out Hashtable pYStartDay,
		                              out Hashtable pYEndingDay)
		{
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					nextSunRiseDay = ast.SunRise(searchDay + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, searchDay);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((weekdayIndex == 0 && K1 == 1) || (weekdayIndex == 1 && K1 == 5)) || (weekdayIndex == 2 && K1 == 9)) || (weekdayIndex == 3 && K1 == 13)) || (weekdayIndex == 4 && K1 == 17)) || (weekdayIndex == 6 && K1 == 24))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > nextSunRiseDay)
							BTime = nextSunRiseDay;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
						int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						if ((((((weekdayIndex == 0 && K2 == 1) || (weekdayIndex == 1 && K2 == 5)) || (weekdayIndex == 2 && K2 == 9)) || (weekdayIndex == 3 && K2 == 13)) || (weekdayIndex == 4 && K2 == 17)) || (weekdayIndex == 6 && K2 == 24))
						{
							BTime = nextSunRiseDay;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							// These are the successors of the pairs above, again with no entry for
							// weekday 5.
							if ((((((weekdayIndex == 0 && K2 == 2) || (weekdayIndex == 1 && K2 == 6)) || (weekdayIndex == 2 && K2 == 10)) || (weekdayIndex == 3 && K2 == 14)) || (weekdayIndex == 4 && K2 == 18)) || (weekdayIndex == 6 && K2 == 25))
							{
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						else
						{
							BTime = 0;
							ATime = 0;
						}
					}
					hour = ToLocalHours(ref yd1);
					if (ATime > 0)
					{
						pDayArr.Add(JAyu, piday);
						ATime = (ATime - yd1)*24 + hour;
						pYStart.Add(JAyu, ATime);
						pYStartDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
		/// <summary>
		/// Pairing for this report: weekday 0 with segment 9, 1 with 15, 2 with 5, 3 with 18, 4
		/// with 2, 5 with 3, 6 with 12.
		/// </summary>
		public int CallYamghantYogaReport(DtType piday, int AddMonths,
		                                  out Hashtable pDayArr, out Hashtable pYStart,
		                                  out Hashtable pYEnding, out Hashtable pYStartDay,
		                                  out Hashtable pYEndingDay)
		{
			pDayArr = new Hashtable();
			pYStart = new Hashtable();
			pYEnding = new Hashtable();
			pYStartDay = new Hashtable();
			pYEndingDay = new Hashtable();
			double dAyu;
			int JAyu = 2;
			double yd1;
			double DeciTime;
			double hour;
			Astronomy ast = new Astronomy();
			try {
				var mydt = new DateTime(piday.Year, piday.Month, piday.Day);
				var mydt1 = mydt.AddMonths(AddMonths);
				mydt1 = mydt1.AddDays(-1);
				TimeSpan ts;
				ts = mydt1 - mydt;
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					searchDay = ast.SunRise(dAyu);
					yd1 = searchDay;
					weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					nextSunRiseDay = ast.SunRise(searchDay + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, searchDay);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((weekdayIndex == 0 && K1 == 9) || (weekdayIndex == 1 && K1 == 15)) || (weekdayIndex == 2 && K1 == 5)) || (weekdayIndex == 3 && K1 == 18)) || (weekdayIndex == 4 && K1 == 2)) || (weekdayIndex == 5 && K1 == 3) || (weekdayIndex == 6 && K1 == 12))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > nextSunRiseDay)
							BTime = nextSunRiseDay;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, nextSunRiseDay);
						int K2 = (int)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3 / 40);
						if ((((((weekdayIndex == 0 && K2 == 9) || (weekdayIndex == 1 && K2 == 15)) || (weekdayIndex == 2 && K2 == 5)) || (weekdayIndex == 3 && K2 == 18)) || (weekdayIndex == 4 && K2 == 2)) || (weekdayIndex == 5 && K2 == 3) || (weekdayIndex == 6 && K2 == 12))
						{
							BTime = nextSunRiseDay;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							// These are the successors of the pairs above: 10, 16, 6, 19, 3, 4 and
							// 13.
							if ((((((weekdayIndex == 0 && K2 == 10) || (weekdayIndex == 1 && K2 == 16)) || (weekdayIndex == 2 && K2 == 6)) || (weekdayIndex == 3 && K2 == 19)) || (weekdayIndex == 4 && K2 == 3)) || (weekdayIndex == 5 && K2 == 4) || (weekdayIndex == 6 && K2 == 13))
							{
								DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
								ATime = DeciTime;
								DeciTime = CalculateTransit(yd1, (K2 % 27)*40/3f, 2, 1);
								BTime = DeciTime;
							}
							else
							{
								BTime = 0;
								ATime = 0;
							}
						}
						else
						{
							BTime = 0;
							ATime = 0;
						}
					}
					hour = ToLocalHours(ref yd1);
					if (ATime > 0)
					{
						pDayArr.Add(JAyu, piday);
						ATime = (ATime - yd1)*24 + hour;
						pYStart.Add(JAyu, ATime);
						pYStartDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, weekdayIndex);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					weekdayIndex = (short)((weekdayIndex + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			// As in the other reports, the return value is one past the last key used, so 2 means
			// no window was found.
			return JAyu;
		}
	}
}
