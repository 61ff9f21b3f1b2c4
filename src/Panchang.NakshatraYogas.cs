using System;
using System.Collections;
namespace DallaRa
{
	public partial class Panchang
	{
		public int CallSiddhiNakshatraYogaReport(DtType piday, int AddMonths,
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
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++)
				{
					dAyu = ast.Days(piday, objTm);
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					atx = ast.SunRise(atw + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, atw);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((avc == 0 && K1 == 18) || (avc == 1 && K1 == 21)) || (avc == 2 && K1 == 25)) || (avc == 3 && K1 == 2)) || (avc == 4 && K1 == 6)) || (avc == 5 && K1 == 10)
					    || (avc == 6 && K1 == 14))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > atx)
							BTime = atx;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, atx);
						int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						if ((((((avc == 0 && K2 == 18) || (avc == 1 && K2 == 21)) || (avc == 2 && K2 == 25)) || (avc == 3 && K2 == 2)) || (avc == 4 && K2 == 6)) || (avc == 5 && K2 == 10)
						    || (avc == 6 && K2 == 14))
						{
							BTime = atx;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							if ((((((avc == 0 && K2 == 19) || (avc == 1 && K2 == 22)) || (avc == 2 && K2 == 26)) || (avc == 3 && K2 == 3)) || (avc == 4 && K2 == 7)) || (avc == 5 && K2 == 11)
							    || (avc == 6 && K2 == 15))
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
						pYStartDay.Add(JAyu, avc);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, avc);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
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
				int L_Siddha_Days = ts.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				TmType objTm = default(TmType);
				objTm.Hour = 12;
				objTm.Minute = 0;
				objTm.Second = 0;
				for (var L_Day = 0; L_Day <= L_Siddha_Days - 1; L_Day++) {
					dAyu = ast.Days(piday, objTm);
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					atx = ast.SunRise(atw + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, atw);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((avc == 0 && K1 == 26) || (avc == 1 && K1 == 12)) || (avc == 2 && K1 == 7)) || (avc == 3 && K1 == 3)) || (avc == 4 && K1 == 14)) || (avc == 5 && K1 == 11)
					    || (avc == 6 && K1 == 18))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > atx)
							BTime = atx;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, atx);
						int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						if ((((((avc == 0 && K2 == 26) || (avc == 1 && K2 == 12)) || (avc == 2 && K2 == 7)) || (avc == 3 && K2 == 3)) || (avc == 4 && K2 == 14)) || (avc == 5 && K2 == 11)
						    || (avc == 6 && K2 == 18))
						{
							BTime = atx;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							if ((((((avc == 0 && K2 == 0) || (avc == 1 && K2 == 13)) || (avc == 2 && K2 == 8)) || (avc == 3 && K2 == 4)) || (avc == 4 && K2 == 15)) || (avc == 5 && K2 == 12)
							    || (avc == 6 && K2 == 19))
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
						pYStartDay.Add(JAyu, avc);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, avc);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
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
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					if (avc == 0)
					{
						atx = ast.SunRise(atw + 1.5);
						MonDeg = ast.CalcDegreePanchang(2, atw);
						// 'Now find which part(40/3 deg) of entire N
						int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						double BTime = 0;
						double ATime = 0;
						if (K1 == 7)
						{
							ATime = yd1;
							DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
							if (DeciTime > atx)
								BTime = atx;
							else
								BTime = DeciTime;
						}
						else
						{
							MonDeg = ast.CalcDegreePanchang(2, atx);
							int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
							if (K2 == 7)
							{
								BTime = atx;
								DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
								ATime = DeciTime;
							}
							else if ((K2 - K1 + 27)%27 == 2 && K2 == 8)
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
						hour = ToLocalHours(ref yd1);
						if (ATime > 0)
						{
							pDayArr.Add(JAyu, piday);
							ATime = (ATime - yd1)*24 + hour;
							pYStart.Add(JAyu, ATime);
							pYStartDay.Add(JAyu, avc);
							JAyu++;
						}
						if (BTime > 0)
						{
							pDayArr.Add(JAyu, piday);
							BTime = (BTime - yd1)*24 + hour;
							pYEnding.Add(JAyu, BTime);
							pYEndingDay.Add(JAyu, avc);
							JAyu++;
						}
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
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
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					if (avc == 4)
					{
						atx = ast.SunRise(atw + 1.5);
						MonDeg = ast.CalcDegreePanchang(2, atw);
						// 'Now find which part(40/3 deg) of entire N
						int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						double BTime = 0;
						double ATime = 0;
						if (K1 == 7)
						{
							ATime = yd1;
							DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
							if (DeciTime > atx)
								BTime = atx;
							else
								BTime = DeciTime;
						}
						else
						{
							MonDeg = ast.CalcDegreePanchang(2, atx);
							int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
							if (K2 == 7)
							{
								BTime = atx;
								DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
								ATime = DeciTime;
							}
							else if ((K2 - K1 + 27)%27 == 2 && K2 == 8)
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
						hour = ToLocalHours(ref yd1);
						if (ATime > 0)
						{
							pDayArr.Add(JAyu, piday);
							ATime = (ATime - yd1)*24 + hour;
							pYStart.Add(JAyu, ATime);
							pYStartDay.Add(JAyu, avc);
							JAyu++;
						}
						if (BTime > 0)
						{
							pDayArr.Add(JAyu, piday);
							BTime = (BTime - yd1)*24 + hour;
							pYEnding.Add(JAyu, BTime);
							pYEndingDay.Add(JAyu, avc);
							JAyu++;
						}
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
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
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					atx = ast.SunRise(atw + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, atw);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((avc == 0 && K1 == 1) || (avc == 1 && K1 == 5)) || (avc == 2 && K1 == 9)) || (avc == 3 && K1 == 13)) || (avc == 4 && K1 == 17)) || (avc == 6 && K1 == 24))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > atx)
							BTime = atx;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, atx);
						int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						if ((((((avc == 0 && K2 == 1) || (avc == 1 && K2 == 5)) || (avc == 2 && K2 == 9)) || (avc == 3 && K2 == 13)) || (avc == 4 && K2 == 17)) || (avc == 6 && K2 == 24))
						{
							BTime = atx;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							if ((((((avc == 0 && K2 == 2) || (avc == 1 && K2 == 6)) || (avc == 2 && K2 == 10)) || (avc == 3 && K2 == 14)) || (avc == 4 && K2 == 18)) || (avc == 6 && K2 == 25))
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
						pYStartDay.Add(JAyu, avc);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, avc);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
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
					atw = ast.SunRise(dAyu);
					yd1 = atw;
					avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone/360d - 1d, 7);
					atx = ast.SunRise(atw + 1.5);
					MonDeg = ast.CalcDegreePanchang(2, atw);
					// 'Now find which part(40/3 deg) of entire N
					int K1 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
					double BTime = 0;
					double ATime = 0;
					if ((((((avc == 0 && K1 == 9) || (avc == 1 && K1 == 15)) || (avc == 2 && K1 == 5)) || (avc == 3 && K1 == 18)) || (avc == 4 && K1 == 2)) || (avc == 5 && K1 == 3) || (avc == 6 && K1 == 12))
					{
						ATime = yd1;
						DeciTime = CalculateTransit(yd1, (K1 + 1)*40/3f, 2, 1);
						if (DeciTime > atx)
							BTime = atx;
						else
							BTime = DeciTime;
					}
					else
					{
						MonDeg = ast.CalcDegreePanchang(2, atx);
						int K2 = (int)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3 / 40);
						if ((((((avc == 0 && K2 == 9) || (avc == 1 && K2 == 15)) || (avc == 2 && K2 == 5)) || (avc == 3 && K2 == 18)) || (avc == 4 && K2 == 2)) || (avc == 5 && K2 == 3) || (avc == 6 && K2 == 12))
						{
							BTime = atx;
							DeciTime = CalculateTransit(yd1, K2*40/3f, 2, 1);
							ATime = DeciTime;
						}
						else if ((K2 - K1 + 27)%27 == 2)
						{
							if ((((((avc == 0 && K2 == 10) || (avc == 1 && K2 == 16)) || (avc == 2 && K2 == 6)) || (avc == 3 && K2 == 19)) || (avc == 4 && K2 == 3)) || (avc == 5 && K2 == 4) || (avc == 6 && K2 == 13))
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
						pYStartDay.Add(JAyu, avc);
						JAyu++;
					}
					if (BTime > 0)
					{
						pDayArr.Add(JAyu, piday);
						BTime = (BTime - yd1)*24 + hour;
						pYEnding.Add(JAyu, BTime);
						pYEndingDay.Add(JAyu, avc);
						JAyu++;
					}
					piday = ast.AddDaystoDate(piday, 1);
					atw = atx;
					avc = (short)((avc + 1)%7);
				} /* L_Day */
			}
			catch (Exception)
			{
			}
			return JAyu;
		}
	}
}
