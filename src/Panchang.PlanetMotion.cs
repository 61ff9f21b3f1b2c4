/*
 * Finds the days a planet reaches each successive degree step, along with its stations, then the
 * days it rises out of or sets into the Sun's glare, and then the daily yoga windows. ListStepsWithStations2 and ListStepsWithStations
 * walk a planet from one station to the next and record every step crossed on the way. They hand
 * planets numbered below 3 to ListDirectSteps, and planets 8 and 9 (when OptRahu is off) to ListRetrogradeSteps; these two
 * just step in one direction until the end day. All four fill Hashtables keyed 0, 1, 2… in time
 * order and return the row count. The two yoga reports scan day by day from sunrise to next
 * sunrise, narrowing first to a qualifying Moon part and then to a qualifying tithi, and they
 * rewrite shared GlobalFunction settings and the fields searchDay, nextSunRiseDay, weekdayIndex, MonDeg and SunDeg as they
 * go.
 */
using System;
namespace DallaRa
{
	public partial class Panchang
	{
		/// <summary>
		/// Returns how many rows it wrote; the three tables share keys 0 to count-1. A crossing row
		/// holds the step degree and its day, with the current direction (0 or 1) as flag. A
		/// station row holds the station degree and day, with flag 2 or 3. When withStations is set
		/// and step is above 2, only stations are listed.
		/// </summary>
		private int ListStepsWithStations2(byte planet, double endDay, double day, out System.Collections.Hashtable dayTable, out System.Collections.Hashtable degreeTable, out System.Collections.Hashtable flagTable, bool withStations, byte step)
		{
			int result;
			Astronomy astronomy = new Astronomy();
			byte planetNo = planet;
			double speed = 0.0;
			double transitDay = day;
			double stationDay = 0.0;
			double stationDegree = 0.0;
			double previousDegree = 0.0;
			degreeTable = new System.Collections.Hashtable();
			flagTable = new System.Collections.Hashtable();
			dayTable = new System.Collections.Hashtable();
			int mode = 1;
			int count = 0;
			// Planets numbered below 3 skip the station walk: ListDirectSteps lists every step in one
			// direction and each row is flagged 1.
			if (planetNo < 3)
			{
				count = this.ListDirectSteps(planetNo, endDay, day, ref dayTable, ref degreeTable, step);
				for (int i = 0; i < count; i++)
				{
					flagTable.Add(i, 1);
				}
				result = count;
				return result;
			}
			// With OptRahu off, planets 8 and 9 go to ListRetrogradeSteps, whose rows are all flagged 0; with it
			// on, they fall through to the station walk below.
			if (planetNo == 8 || planetNo == 9)
			{
				if (!GlobalFunction.OptRahu)
				{
					count = this.ListRetrogradeSteps(planetNo, endDay, day, ref dayTable, ref degreeTable, step);
					for (int i = 0; i < count; i++)
					{
						flagTable.Add(i, 0);
					}
					result = count;
					return result;
				}
			}
			// CalcPlanetDegreeRetro returns the degree and fills speed, whose sign decides on
			// which side the first target is placed.
			double targetDegree = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayNumberOffset, (int)planetNo, ref speed, mode, GlobalFunction.OptRahu);
			// A positive OptAyanamsaIndex adds CalcAyanamsa and CalcNutation for the day and subtracts CalcCustomAyanamsa for that
			// index, so every later degree sits on the same shifted scale; index 0 leaves the
			// degree as returned.
			if (GlobalFunction.OptAyanamsaIndex > 0)
			{
				targetDegree = targetDegree + astronomy.CalcAyanamsa(transitDay) + astronomy.CalcNutation(transitDay) - astronomy.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
			}
			byte direction = 0;
			// The loop searches from day+1, so stepping back one day makes the first station
			// search begin on the start day itself.
			day -= 1.0;
			previousDegree = targetDegree;
			// The seed target sits one degree behind the current degree against its motion: at
			// 123.4° a speed of 0.2 gives 122.4°, while a speed of −0.1 gives 124.4°.
			if (speed < 0.0)
			{
				targetDegree = Astronomy.Modulo(targetDegree + 1.0, 360.0);
			}
			else
			{
				targetDegree = Astronomy.Modulo(targetDegree - 1.0, 360.0);
			}
			// Each pass covers one stretch, from previousDegree at day to the next station CalcRetroLag2
			// reports from day+1, then moves day and previousDegree onto that station.
			while (day < endDay)
			{
				astronomy.CalcRetroLag2(planetNo, day + 1.0, ref direction, ref stationDay, ref stationDegree);
				// In stations-only mode direction is flipped before the flag is written, so a
				// station reached with direction 1 gets flag 2 and one with direction 0 gets flag
				// 3, matching the station flags of the other branch.
				if (withStations && step > 2)
				{
					if (!degreeTable.Contains(count))
					{
						degreeTable.Add(count, stationDegree);
					}
					else
					{
						degreeTable[count] = stationDegree;
					}
					if (!dayTable.Contains(count))
					{
						dayTable.Add(count, stationDay);
					}
					else
					{
						dayTable[count] = stationDay;
					}
					if (direction == 0)
					{
						direction = 1;
					}
					else
					{
						direction = 0;
					}
					if (!flagTable.Contains(count))
					{
						flagTable.Add(count, (int)(direction + 2));
					}
					else
					{
						flagTable[count] = (int)(direction + 2);
					}
					previousDegree = stationDegree;
					day = stationDay;
					count++;
				}
				else
				{
					// Direction 1 steps targets with DegUpNormalize; direction 0 steps them with DegNormalize.
					if (direction == 1)
					{
						targetDegree = astronomy.DegUpNormalize(targetDegree, step);
						// A target counts as crossed when it lies between previousDegree and
						// stationDegree going forward, judged by signed differences so the 360°
						// seam works: previous 350°, station 10°, target 0° gives station−target
						// 10 (inside 0..180) and previous−target 350 (above 180), so it is taken.
						// Planets 3 and 6 also keep stepping while stationDay is more than 90 days
						// past transitDay.
						while (day < endDay && (((((stationDegree - targetDegree > 0.0 && stationDegree - targetDegree < 180.0) || stationDegree - targetDegree < -180.0) && ((previousDegree - targetDegree < 0.0 && previousDegree - targetDegree > -180.0) || previousDegree - targetDegree > 180.0))) || (((int)planetNo == 3 || (int)planetNo == 6) && stationDay - transitDay > 90.0)))
						{
							// FindDegreeDay is given both end points of the stretch and the target, and
							// writes the crossing day into transitDay.
							astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
							if (!degreeTable.Contains(count))
							{
								degreeTable.Add(count, targetDegree);
							}
							else
							{
								degreeTable[count] = targetDegree;
							}
							if (!dayTable.Contains(count))
							{
								dayTable.Add(count, transitDay);
							}
							else
							{
								dayTable[count] = transitDay;
							}
							if (!flagTable.Contains(count))
							{
								flagTable.Add(count, direction);
							}
							else
							{
								flagTable[count] = direction;
							}
							// For planets 3 and 6 only, the search window moves up to each
							// crossing, so the next FindDegreeDay call starts there and the endDay check
							// below can stop mid-stretch; for other planets day is not changed
							// here and that check never fires.
							if ((int)planetNo == 3 || (int)planetNo == 6)
							{
								previousDegree = targetDegree;
								day = transitDay;
							}
							count++;
							targetDegree = astronomy.DegUpNormalize(targetDegree, step);
							if (day >= endDay)
							{
								break;
							}
						}
						// Once the crossings are done, the station closing this forward stretch is
						// listed with flag 2, but only while day is still before endDay.
						if (day < endDay && withStations)
						{
							if (!degreeTable.Contains(count))
							{
								degreeTable.Add(count, stationDegree);
							}
							else
							{
								degreeTable[count] = stationDegree;
							}
							if (!dayTable.Contains(count))
							{
								dayTable.Add(count, stationDay);
							}
							else
							{
								dayTable[count] = stationDay;
							}
							if (!flagTable.Contains(count))
							{
								flagTable.Add(count, 2);
							}
							else
							{
								flagTable[count] = 2;
							}
							count++;
						}
					}
					else
					{
						targetDegree = astronomy.DegNormalize(targetDegree, step);
						// This is the mirror of the forward test: the target must lie between the
						// two degrees going backward. For example, previous 5°, station 350°,
						// target 0° gives station−target 350 (above 180) and previous−target 5
						// (inside 0..180). This branch has no 90-day extension.
						while (day < endDay && (((stationDegree - targetDegree < 0.0 && stationDegree - targetDegree > -180.0) || stationDegree - targetDegree > 180.0) && ((previousDegree - targetDegree > 0.0 && previousDegree - targetDegree < 180.0) || previousDegree - targetDegree < -180.0)))
						{
							astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
							if (!degreeTable.Contains(count))
							{
								degreeTable.Add(count, targetDegree);
							}
							else
							{
								degreeTable[count] = targetDegree;
							}
							if (!dayTable.Contains(count))
							{
								dayTable.Add(count, transitDay);
							}
							else
							{
								dayTable[count] = transitDay;
							}
							if (!flagTable.Contains(count))
							{
								flagTable.Add(count, direction);
							}
							else
							{
								flagTable[count] = direction;
							}
							count++;
							targetDegree = astronomy.DegNormalize(targetDegree, step);
							if (day >= endDay)
							{
								break;
							}
						}
						// The station closing a backward stretch is flagged 3.
						if (day < endDay && withStations)
						{
							if (!degreeTable.Contains(count))
							{
								degreeTable.Add(count, stationDegree);
							}
							else
							{
								degreeTable[count] = stationDegree;
							}
							if (!dayTable.Contains(count))
							{
								dayTable.Add(count, stationDay);
							}
							else
							{
								dayTable[count] = stationDay;
							}
							if (!flagTable.Contains(count))
							{
								flagTable.Add(count, 3);
							}
							else
							{
								flagTable[count] = 3;
							}
							count++;
						}
					}
					previousDegree = stationDegree;
					day = stationDay;
				}
			}
			// With no rows, degreeTable still gets key 0 holding the last degree reached, while
			// dayTable and flagTable stay empty and 0 is returned.
			if (count == 0)
			{
				degreeTable.Add(count, previousDegree);
			}
			result = count;
			return result;
		}
		/// <summary>
		/// Same walk and flag scheme as ListStepsWithStations2, except that each next station comes from CalcRetroLag rather
		/// than CalcRetroLag2.
		/// </summary>
		private int ListStepsWithStations(byte planet, double endDay, double day, out System.Collections.Hashtable dayTable, out System.Collections.Hashtable degreeTable, out System.Collections.Hashtable flagTable, bool withStations, byte step)
		{
			Astronomy astronomy = new Astronomy();
			byte planetNo = planet;
			double speed = 0.0;
			double transitDay = day;
			double stationDay = 0.0;
			double stationDegree = 0.0;
			double previousDegree = 0.0;
			degreeTable = new System.Collections.Hashtable();
			flagTable = new System.Collections.Hashtable();
			dayTable = new System.Collections.Hashtable();
			int mode = 1;
			int count = 0;
			int result;
			if (planetNo < 3)
			{
				count = this.ListDirectSteps(planetNo, endDay, day, ref dayTable, ref degreeTable, step);
				for (int i = 0; i < count; i++)
				{
					flagTable.Add(i, 1);
				}
				result = count;
			}
			else
			{
				if (planetNo == 8 || planetNo == 9)
				{
					if (!GlobalFunction.OptRahu)
					{
						count = this.ListRetrogradeSteps(planetNo, endDay, day, ref dayTable, ref degreeTable, step);
						for (int i = 0; i < count; i++)
						{
							flagTable.Add(i, 0);
						}
						result = count;
						return result;
					}
				}
				double targetDegree = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayNumberOffset, (int)planetNo, ref speed, mode, GlobalFunction.OptRahu);
				if (GlobalFunction.OptAyanamsaIndex > 0)
				{
					targetDegree = targetDegree + astronomy.CalcAyanamsa(transitDay) + astronomy.CalcNutation(transitDay) - astronomy.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
				}
				byte direction = 0;
				day -= 1.0;
				previousDegree = targetDegree;
				if (speed < 0.0)
				{
					targetDegree = Astronomy.Modulo(targetDegree + 1.0, 360.0);
				}
				else
				{
					targetDegree = Astronomy.Modulo(targetDegree - 1.0, 360.0);
				}
				while (day < endDay)
				{
					// CalcRetroLag supplies the station day, degree and direction for the stretch starting
					// at day+1.
					astronomy.CalcRetroLag(planetNo, day + 1.0, ref direction, ref stationDay, ref stationDegree);
					if (withStations && step > 2)
					{
						if (!degreeTable.Contains(count))
						{
							degreeTable.Add(count, stationDegree);
						}
						else
						{
							degreeTable[count] = stationDegree;
						}
						if (!dayTable.Contains(count))
						{
							dayTable.Add(count, stationDay);
						}
						else
						{
							dayTable[count] = stationDay;
						}
						if (direction == 0)
						{
							direction = 1;
						}
						else
						{
							direction = 0;
						}
						if (!flagTable.Contains(count))
						{
							flagTable.Add(count, (int)(direction + 2));
						}
						else
						{
							flagTable[count] = (int)(direction + 2);
						}
						previousDegree = stationDegree;
						day = stationDay;
						count++;
					}
					else
					{
						if (direction == 1)
						{
							targetDegree = astronomy.DegUpNormalize(targetDegree, step);
							// As in ListStepsWithStations2, planets 3 and 6 keep stepping while stationDay is more
							// than 90 days past transitDay.
							while (day < endDay && (((((stationDegree - targetDegree > 0.0 && stationDegree - targetDegree < 180.0) || stationDegree - targetDegree < -180.0) && ((previousDegree - targetDegree < 0.0 && previousDegree - targetDegree > -180.0) || previousDegree - targetDegree > 180.0))) || (((int)planetNo == 3 || (int)planetNo == 6) && stationDay - transitDay > 90.0)))
							{
								astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
								if (!degreeTable.Contains(count))
								{
									degreeTable.Add(count, targetDegree);
								}
								else
								{
									degreeTable[count] = targetDegree;
								}
								if (!dayTable.Contains(count))
								{
									dayTable.Add(count, transitDay);
								}
								else
								{
									dayTable[count] = transitDay;
								}
								if (!flagTable.Contains(count))
								{
									flagTable.Add(count, direction);
								}
								else
								{
									flagTable[count] = direction;
								}
								if ((int)planetNo == 3 || (int)planetNo == 6)
								{
									previousDegree = targetDegree;
									day = transitDay;
								}
								count++;
								targetDegree = astronomy.DegUpNormalize(targetDegree, step);
								if (day >= endDay)
								{
									break;
								}
							}
							if (day < endDay && withStations)
							{
								if (!degreeTable.Contains(count))
								{
									degreeTable.Add(count, stationDegree);
								}
								else
								{
									degreeTable[count] = stationDegree;
								}
								if (!dayTable.Contains(count))
								{
									dayTable.Add(count, stationDay);
								}
								else
								{
									dayTable[count] = stationDay;
								}
								if (!flagTable.Contains(count))
								{
									flagTable.Add(count, 2);
								}
								else
								{
									flagTable[count] = 2;
								}
								count++;
							}
						}
						else
						{
							targetDegree = astronomy.DegNormalize(targetDegree, step);
							while (day < endDay && (((stationDegree - targetDegree < 0.0 && stationDegree - targetDegree > -180.0) || stationDegree - targetDegree > 180.0) && ((previousDegree - targetDegree > 0.0 && previousDegree - targetDegree < 180.0) || previousDegree - targetDegree < -180.0)))
							{
								astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
								if (!degreeTable.Contains(count))
								{
									degreeTable.Add(count, targetDegree);
								}
								else
								{
									degreeTable[count] = targetDegree;
								}
								if (!dayTable.Contains(count))
								{
									dayTable.Add(count, transitDay);
								}
								else
								{
									dayTable[count] = transitDay;
								}
								if (!flagTable.Contains(count))
								{
									flagTable.Add(count, direction);
								}
								else
								{
									flagTable[count] = direction;
								}
								count++;
								targetDegree = astronomy.DegNormalize(targetDegree, step);
								if (day >= endDay)
								{
									break;
								}
							}
							if (day < endDay && withStations)
							{
								if (!degreeTable.Contains(count))
								{
									degreeTable.Add(count, stationDegree);
								}
								else
								{
									degreeTable[count] = stationDegree;
								}
								if (!dayTable.Contains(count))
								{
									dayTable.Add(count, stationDay);
								}
								else
								{
									dayTable[count] = stationDay;
								}
								if (!flagTable.Contains(count))
								{
									flagTable.Add(count, 3);
								}
								else
								{
									flagTable[count] = 3;
								}
								count++;
							}
						}
						previousDegree = stationDegree;
						day = stationDay;
					}
				}
				// With nothing found, only degreeTable gets a key-0 entry.
				if (count == 0)
				{
					degreeTable.Add(count, previousDegree);
				}
				result = count;
			}
			return result;
		}
		/// <summary>
		/// Lists successive step degrees in one direction and the day each is reached, from day
		/// until endDay, and returns how many it wrote. The start degree comes from zz for planet 0
		/// and from CalcPlanetDegreeRetro otherwise, with the same ayanamsa shift as in ListStepsWithStations2.
		/// </summary>
		private int ListDirectSteps(byte planet, double endDay, double day, ref System.Collections.Hashtable dayTable, ref System.Collections.Hashtable degreeTable, byte step)
		{
			Astronomy astronomy = new Astronomy();
			byte planetNo = planet;
			double speed = 0.0;
			double transitDay = day;
			double stationDay = 0.0;
			double stationDegree = 0.0;
			double targetDegree = 0.0;
			int mode = 1;
			int result;
			double previousDegree;
			if (planet == 0)
			{
				previousDegree = astronomy.CalcHouseCusps(transitDay);
			}
			else
			{
				previousDegree = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayNumberOffset, (int)planetNo, ref speed, mode, GlobalFunction.OptRahu);
			}
			if (GlobalFunction.OptAyanamsaIndex > 0)
			{
				previousDegree = previousDegree + astronomy.CalcAyanamsa(transitDay) + astronomy.CalcNutation(transitDay) - astronomy.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
			}
			int count = 0;
			// The seed sits 0.1° behind the current degree before the first nextnum2 call: at 200.05°
			// the seed is 199.95°.
			targetDegree = Astronomy.Modulo(previousDegree - 0.1, 360.0);
			// The end test runs only after a row is added, so the last row is the first crossing
			// on or after endDay.
			while (day < endDay)
			{
				targetDegree = this.nextnum2(targetDegree, step);
				degreeTable.Add(count, targetDegree);
				// Zero station day and degree are passed to FindDegreeDay here, and each found day becomes
				// the start of the next search.
				astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
				dayTable.Add(count, transitDay);
				day = transitDay;
				previousDegree = targetDegree;
				count++;
			}
			result = count;
			return result;
		}
		/// <summary>
		/// Counterpart of ListDirectSteps that seeds 0.1° ahead, steps with nextnum1 and stops once a crossing falls
		/// after endDay.
		/// </summary>
		private int ListRetrogradeSteps(byte planet, double endDay, double day, ref System.Collections.Hashtable dayTable, ref System.Collections.Hashtable degreeTable, byte step)
		{
			Astronomy astronomy = new Astronomy();
			byte planetNo = planet;
			double speed = 0.0;
			double transitDay = day;
			double stationDay = 0.0;
			double stationDegree = 0.0;
			double targetDegree = 0.0;
			int mode = 1;
			double previousDegree = GlobalFunction.Ephemeris.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayNumberOffset, (int)planetNo, ref speed, mode, GlobalFunction.OptRahu);
			if (GlobalFunction.OptAyanamsaIndex > 0)
			{
				previousDegree = previousDegree + astronomy.CalcAyanamsa(transitDay) + astronomy.CalcNutation(transitDay) - astronomy.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
			}
			int count = 0;
			int result;
			targetDegree = Astronomy.Modulo(previousDegree + 0.1, 360.0);
			while (day < endDay)
			{
				targetDegree = this.nextnum1(targetDegree, step);
				degreeTable.Add(count, targetDegree);
				astronomy.FindDegreeDay(day, previousDegree, stationDay, stationDegree, ref transitDay, targetDegree, (int)planetNo);
				// The degree of a crossing past endDay is already written when the loop breaks, so
				// degreeTable can hold one more key than dayTable and the returned count.
				if (transitDay > endDay)
				{
					break;
				}
				dayTable.Add(count, transitDay);
				day = transitDay;
				previousDegree = targetDegree;
				count++;
			}
			result = count;
			return result;
		}
		/// <summary>
		/// Builds a sixteen-month list of event days found by NextRiseSet for one planet, storing
		/// zm's entry for that planet beside each day, and returns the row count.
		/// </summary>
		public int CallPlanetCombustReport(DtType piday, byte PlnNo, out System.Collections.Hashtable pdayNum, out System.Collections.Hashtable pRetroFlag)
		{
			pdayNum = new System.Collections.Hashtable();
			pRetroFlag = new System.Collections.Hashtable();
			Astronomy astronomy = new Astronomy();
			// InitCombust runs on this fresh instance before the other calls; Lmt1 is a shared
			// global that stays set after the method returns.
			astronomy.InitCombust();
			GlobalFunction.Lmt1 = (double)astronomy.LDays(1, 1, 10);
			double dayNumber = astronomy.Days(piday, GlobalFunction.ActiveSet.TOB);
			double degree = 0.0;
			double offset = 0.0;
			// CalcCombustionAt returns a flag and a degree for the start day; both are passed unchanged to
			// every NextRiseSet call.
			byte plnRet = astronomy.CalcCombustionAt(dayNumber, PlnNo, ref degree);
			// When CalcCombustionAt's flag is 1, the first approximation starts 25 days before the requested
			// day.
			if ((int)plnRet == 1)
			{
				offset = 25.0;
			}
			dayNumber = astronomy.FirstAproxDayNum(dayNumber - offset, PlnNo);
			// The end is sixteen calendar months after the start less one day, so a start on the
			// 15th ends on the 14th; both ends become day numbers at ActiveSet's TOB time.
			DateTime startDate = new DateTime(piday.Year, piday.Month, piday.Day);
			DateTime endDate = startDate.AddMonths(16);
			endDate = endDate.AddDays(-1.0);
			DtType pDay = default(DtType);
			pDay.Day = endDate.Day;
			pDay.Month = endDate.Month;
			pDay.Year = endDate.Year;
			double endDayNumber = astronomy.Days(pDay, GlobalFunction.ActiveSet.TOB);
			pDay.Day = startDate.Day;
			pDay.Month = startDate.Month;
			pDay.Year = startDate.Year;
			double startDayNumber = astronomy.Days(pDay, GlobalFunction.ActiveSet.TOB);
			int result = 0;
			// Each pass moves dayNumber to the next event and appends it, so the last row may fall
			// after the end day.
			while (Convert.ToDouble(dayNumber) < endDayNumber)
			{
				dayNumber = astronomy.NextRiseSet(dayNumber, PlnNo);
				pdayNum.Add((object)result, (object)dayNumber);
				pRetroFlag.Add((object)result, (object)astronomy.eveningPhase[(int)PlnNo]);
				result++;
				// A result more than 100 days before the start ends the scan even though the end
				// day was not reached.
				if (dayNumber < startDayNumber && startDayNumber - dayNumber > 100.0)
				{
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Scans each day of the period whose weekdayIndex index is 0, 2 or 6 for a window between sunrise
		/// and next sunrise, and writes start and end as hours. Starts and ends are separate rows
		/// under their own keys, so pYStart and pYEnding never share a key while pDayArr holds
		/// both. Keys start at 2, so the return value is two more than the number of rows.
		/// </summary>
		public int CallDwipushkarYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy astronomy = new Astronomy();
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber = 0.0;
			// These GlobalFunction writes change settings for every later caller as well.
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964.0;
			TmType time = default(TmType);
			time.Hour = 12;
			time.Minute = 0;
			time.Second = 0;
			int count = 2;
			double yogaStart = 0.0;
			double transit = 0.0;
			double yogaEnd = 0.0;
			double correction = 0.0;
			try
			{
				DateTime startDate = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime lastDate = startDate.AddMonths(AddMonths);
				lastDate = lastDate.AddDays(-1.0);
				// The day count is inclusive: from the 1st of a 30-day month with AddMonths 1, the
				// last date is the 30th, giving 30 days.
				int dayCount = lastDate.Subtract(startDate).Days + 1;
				for (int i = 0; i < dayCount; i++)
				{
					// The noon day number of piday is passed to SunRise; the result is kept in the
					// field searchDay, and a local copy in degree.
					dayNumber = astronomy.Days(piday, time);
					searchDay = astronomy.SunRise(dayNumber);
					double degree = searchDay;
					// weekdayIndex is the integer part of Modulo applied to the sunrise shifted by dZone/360
					// less one day, against 7.
					this.weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
					if ((int)this.weekdayIndex == 0 || (int)this.weekdayIndex == 2 || (int)this.weekdayIndex == 6)
					{
						// SunRise called a day and a half after this sunrise gives nextSunRiseDay, the end of
						// the day's window.
						this.nextSunRiseDay = astronomy.SunRise(searchDay + 1.5);
						this.MonDeg = astronomy.CalcDegreePanchang(2, searchDay);
						// Moon longitude times 3/40 splits the circle into 27 parts of 13⅓°: 100°
						// gives floor(7.5) = 7.
						short nakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
						yogaEnd = 0.0;
						yogaStart = 0.0;
						switch ((int)nakshatra)
						{
						// If the Moon is already in a qualifying part at sunrise, the window opens
						// at sunrise. It closes at whichever comes first: the Moon leaving that
						// part, at (index+1)·13⅓°, or nextSunRiseDay.
						case 4:
						case 13:
						case 22:
							yogaStart = degree;
							transit = this.CalculateTransit(degree, (nakshatra + 1) * 40f / 3f, 2, 1);
							if (transit > this.nextSunRiseDay)
							{
								yogaEnd = this.nextSunRiseDay;
							}
							else
							{
								yogaEnd = transit;
							}
							break;
						default:
						{
							// Otherwise the part at nextSunRiseDay decides: if the Moon enters a qualifying
							// part during the day, the window opens at that entry and runs to nextSunRiseDay.
							this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseDay);
							short nextNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
							if (nextNakshatra == 4 || nextNakshatra == 13 || nextNakshatra == 22)
							{
								yogaEnd = this.nextSunRiseDay;
								transit = this.CalculateTransit(degree, nextNakshatra * 40f / 3f, 2, 1);
								yogaStart = transit;
							}
							else
							{
								// A part passed through entirely shows up as one two parts on and
								// equal to a qualifying index plus one. For example, 3 at sunrise
								// and 5 at nextSunRiseDay means part 4 was entered at 53.33° and left at
								// 66.67°, and those times become the start and end.
								if ((nextNakshatra - nakshatra + 27) % 27 == 2 && (nextNakshatra == 5 || nextNakshatra == 14 || nextNakshatra == 23))
								{
									transit = this.CalculateTransit(degree, (nakshatra + 1) * 40f / 3f, 2, 1);
									yogaStart = transit;
									transit = this.CalculateTransit(degree, nextNakshatra % 27 * 40f / 3f, 2, 1);
									yogaEnd = transit;
								}
								else
								{
									yogaEnd = 0.0;
									yogaStart = 0.0;
								}
							}
							break;
						}
						}
						// The window is then narrowed by tithi: Moon minus Sun divided by 12°
						// gives 0..29, which splits into paksha 0 or 1 and an index 0..14. For
						// example, 200° gives 16, which is paksha 1, index 1.
						if (yogaStart != 0.0)
						{
							this.SunDeg = astronomy.CalcDegreePanchang(1, yogaStart);
							this.MonDeg = astronomy.CalcDegreePanchang(2, yogaStart);
							short tithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360.0) / 12.0);
							short paksha = (short)(tithi / 15);
							tithi = (short)(tithi % 15);
							// A qualifying tithi at the start cuts the end back to where that
							// tithi ends, at (index+1+paksha·15)·12°, if that comes sooner.
							switch ((int)tithi)
							{
							case 1:
							case 6:
							case 11:
							{
								transit = this.CalculateTransit(yogaStart, (tithi + 1 + paksha * 15) * 12, 3, 1);
								if (yogaEnd > transit)
								{
									yogaEnd = transit;
								}
								break;
							}
							default:
							{
								// Otherwise the tithi at the window's end is checked; if it
								// qualifies, the start moves forward to where it begins, at
								// (index+paksha·15)·12°.
								this.SunDeg = astronomy.CalcDegreePanchang(1, yogaEnd);
								this.MonDeg = astronomy.CalcDegreePanchang(2, yogaEnd);
								short endTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360.0) / 12.0);
								short endPaksha = (short)(endTithi / 15);
								endTithi = (short)(endTithi % 15);
								switch ((int)endTithi)
								{
								case 1:
								case 6:
								case 11:
								{
									transit = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
									if (yogaStart < transit)
									{
										yogaStart = transit;
									}
									break;
								}
								default:
									// A qualifying tithi lying wholly inside the window, two
									// indexes past the start one, becomes the new start and end; any
									// other gap or start tithi drops the window.
									if (endTithi - tithi == 2)
									{
										if (tithi == 0 || tithi == 5 || tithi == 10)
										{
											yogaStart = this.CalculateTransit(yogaStart, (tithi + 1 + paksha * 15) * 12, 3, 1);
											yogaEnd = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
										}
										else
										{
											yogaEnd = 0.0;
											yogaStart = 0.0;
										}
									}
									else
									{
										yogaEnd = 0.0;
										yogaStart = 0.0;
									}
									break;
								}
								break;
							}
							}
						}
						// ToLocalHours receives degree by ref, and whatever value it leaves there is the
						// base subtracted below.
						correction = this.ToLocalHours(ref degree);
						if (yogaStart > 0.0)
						{
							pDayArr.Add(count, piday);
							// Day fractions become hours after that base plus the correction: a
							// start 0.25 days after it with correction 0.5 gives 6.5.
							yogaStart = (yogaStart - degree) * 24.0 + correction;
							pYStart.Add(count, yogaStart);
							pYStartDay.Add(count, this.weekdayIndex);
							count++;
						}
						if (yogaEnd > 0.0)
						{
							pDayArr.Add(count, piday);
							yogaEnd = (yogaEnd - degree) * 24.0 + correction;
							pYEnding.Add(count, yogaEnd);
							pYEndingDay.Add(count, this.weekdayIndex);
							count++;
						}
					}
					// AddDaystoDate moves piday on by one day for the next pass.
					piday = astronomy.AddDaystoDate(piday, 1);
					searchDay = this.nextSunRiseDay;
					this.weekdayIndex = (short)((this.weekdayIndex + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			// Any exception ends the scan, and the count reached so far is returned with the
			// tables filled up to that point.
			return count;
		}
		/// <summary>
		/// Same day scan and narrowing as CallDwipushkarYogaReport, with qualifying Moon parts 2,
		/// 6, 11, 15, 20 and 24 in place of 4, 13 and 22, and the same tithi checks; keys again
		/// start at 2.
		/// </summary>
		public int CallTripushkarYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy astronomy = new Astronomy();
			TmType time = default(TmType);
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber = 0.0;
			int count = 2;
			double yogaStart = 0.0;
			double transit = 0.0;
			double yogaEnd = 0.0;
			double correction = 0.0;
			try
			{
				DateTime startDate = new DateTime(piday.Year, piday.Month, piday.Day);
				DateTime lastDate = startDate.AddMonths(AddMonths);
				lastDate = lastDate.AddDays(-1.0);
				int dayCount = lastDate.Subtract(startDate).Days + 1;
				// The shared settings are written inside the try, after the day count is computed,
				// and they persist for later callers.
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964.0;
				time.Hour = 12;
				time.Minute = 0;
				time.Second = 0;
				for (int i = 0; i < dayCount; i++)
				{
					dayNumber = astronomy.Days(piday, time);
					searchDay = astronomy.SunRise(dayNumber);
					double degree = this.searchDay;
					this.weekdayIndex = (short)Astronomy.Modulo(this.searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
					if ((int)this.weekdayIndex == 0 || (int)this.weekdayIndex == 2 || (int)this.weekdayIndex == 6)
					{
						this.nextSunRiseDay = astronomy.SunRise(this.searchDay + 1.5);
						this.MonDeg = astronomy.CalcDegreePanchang(2, this.searchDay);
						short nakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
						yogaEnd = 0.0;
						yogaStart = 0.0;
						switch ((int)nakshatra)
						{
						// If the Moon is in one of the six parts at sunrise, the window runs from
						// sunrise to the earlier of the Moon leaving that part or nextSunRiseDay.
						case 2:
						case 6:
						case 11:
						case 15:
						case 20:
						case 24:
							yogaStart = degree;
							transit = this.CalculateTransit(degree, (nakshatra + 1) * 40f / 3f, 2, 1);
							if (transit > this.nextSunRiseDay)
							{
								yogaEnd = this.nextSunRiseDay;
							}
							else
							{
								yogaEnd = transit;
							}
							break;
						default:
						{
							this.MonDeg = astronomy.CalcDegreePanchang(2, this.nextSunRiseDay);
							short nextNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360.0) * 3.0 / 40.0);
							if (nextNakshatra == 2 || nextNakshatra == 6 || nextNakshatra == 11 || nextNakshatra == 15 || nextNakshatra == 20 || nextNakshatra == 24)
							{
								yogaEnd = this.nextSunRiseDay;
								transit = this.CalculateTransit(degree, nextNakshatra * 40f / 3f, 2, 1);
								yogaStart = transit;
							}
							else
							{
								// Every accepted next part is a qualifying one plus one, so this
								// catches a qualifying part passed through between two sunrises:
								// 10 then 12 gives a start at 146.67° and an end at 160°.
								if ((nextNakshatra - nakshatra + 27) % 27 == 2 && (nextNakshatra == 3 || nextNakshatra == 7 || nextNakshatra == 12 || nextNakshatra == 16 || nextNakshatra == 21 || nextNakshatra == 25))
								{
									transit = this.CalculateTransit(degree, (nakshatra + 1) * 40f / 3f, 2, 1);
									yogaStart = transit;
									transit = this.CalculateTransit(degree, nextNakshatra % 27 * 40f / 3f, 2, 1);
									yogaEnd = transit;
								}
								else
								{
									yogaEnd = 0.0;
									yogaStart = 0.0;
								}
							}
							break;
						}
						}
						if (yogaStart != 0.0)
						{
							this.SunDeg = astronomy.CalcDegreePanchang(1, yogaStart);
							this.MonDeg = astronomy.CalcDegreePanchang(2, yogaStart);
							short tithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360.0) / 12.0);
							short paksha = (short)(tithi / 15);
							tithi = (short)(tithi % 15);
							switch ((int)tithi)
							{
							case 1:
							case 6:
							case 11:
							{
								transit = this.CalculateTransit(yogaStart, (tithi + 1 + paksha * 15) * 12, 3, 1);
								if (yogaEnd > transit)
								{
									yogaEnd = transit;
								}
								break;
							}
							default:
							{
								this.SunDeg = astronomy.CalcDegreePanchang(1, yogaEnd);
								this.MonDeg = astronomy.CalcDegreePanchang(2, yogaEnd);
								short endTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360.0) / 12.0);
								short endPaksha = (short)(endTithi / 15);
								endTithi = (short)(endTithi % 15);
								switch ((int)endTithi)
								{
								case 1:
								case 6:
								case 11:
								{
									transit = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
									if (yogaStart < transit)
									{
										yogaStart = transit;
									}
									break;
								}
								default:
									if (endTithi - tithi == 2)
									{
										if (tithi == 0 || tithi == 5 || tithi == 10)
										{
											yogaStart = this.CalculateTransit(yogaStart, (tithi + 1 + paksha * 15) * 12, 3, 1);
											yogaEnd = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
										}
										else
										{
											yogaEnd = 0.0;
											yogaStart = 0.0;
										}
									}
									else
									{
										yogaEnd = 0.0;
										yogaStart = 0.0;
									}
									break;
								}
								break;
							}
							}
						}
						// Times become hours after the base degree that ToLocalHours leaves, plus its
						// correction.
						correction = this.ToLocalHours(ref degree);
						if (yogaStart > 0.0)
						{
							pDayArr.Add(count, piday);
							yogaStart = (yogaStart - degree) * 24.0 + correction;
							pYStart.Add(count, yogaStart);
							pYStartDay.Add(count, this.weekdayIndex);
							count++;
						}
						if (yogaEnd > 0.0)
						{
							pDayArr.Add(count, piday);
							yogaEnd = (yogaEnd - degree) * 24.0 + correction;
							pYEnding.Add(count, yogaEnd);
							pYEndingDay.Add(count, this.weekdayIndex);
							count++;
						}
					}
					piday = astronomy.AddDaystoDate(piday, 1);
					searchDay = nextSunRiseDay;
					this.weekdayIndex = (short)((this.weekdayIndex + 1) % 7);
				}
			}
			catch (Exception)
			{
			}
			return count;
		}
	}
}
