/*
 * Computes period tables for the active chart from its Moon degree (PlanetDegree[2]) and birth day
 * number, locating the period that contains a target day under one of thirteen period systems. The
 * public CallDashaCalc and CallDashaPredictionCalc overloads store nextSet, dashaLevel and
 * dashaSystem, fix targetDay, then call CalculateDasha. CalculateDasha overwrites the shared
 * fields dashaValues, periodStarts and periodCount. Several overloads take their target from
 * periodStarts of the previous run, so row and page browsing needs an earlier full calculation on
 * the same instance. FillPeriodDates renders the start slots as text, and the worker methods
 * discard any exception they catch.
 */
using System;
using Microsoft.VisualBasic;


namespace DallaRa
{
	/// <summary>
	/// Holds the inputs and results of the last calculation in instance fields, so one instance
	/// must be reused for follow-up calls that page or drill into rows.
	/// </summary>
	public class Dashas
	{
		/// <summary>
		/// Chooses the branch of CalculateDasha's switch (0 to 12). CalculateForDashaDate and
		/// CalculateForSetting both set it to 0 before calculating.
		/// </summary>
		internal int dashaSystem;
		/// <summary>
		/// Count of whole listings to step past the target. CalculateDasha raises its magnitude by
		/// one and then moves the target a full listing per pass until it reaches zero. Clamping
		/// the target to the birth or end day also resets it to zero.
		/// </summary>
		internal int pageOffset;
		/// <summary>
		/// Number of periods in one cycle of the current system. It serves both as the modulus for
		/// wrapping lord indices and as the slot of periodStarts that holds the end of the listing.
		/// </summary>
		internal int periodCount;
		/// <summary>
		/// Day number whose containing period is sought. CalculateDasha replaces it with the paged
		/// target before searching.
		/// </summary>
		internal double targetDay;
		/// <summary>
		/// Day number of birth, read from DOB and TOB. No period start is reported before it.
		/// </summary>
		private double birthDay;
		private double moonDegree;

		/// <summary>
		/// When set, CalculateDasha moves the target to the start of the period running at birth,
		/// so the listing begins at birth.
		/// </summary>
		public static bool FlagPrint;

		/// <summary>
		/// Depth of subdivision. Levels 1 to dashaLevel-1 each narrow the listing to sub-periods of
		/// the period found at the level above.
		/// </summary>
		internal byte dashaLevel = 2;
		/// <summary>
		/// Result layout: [0..4] length of the found period in days, years, months, days and hours;
		/// [5..9] the balance at birth split the same way; [10] cycle years; [11],[12] Moon segment
		/// and quarter; [13] forward flag; [15..] the lord at each level; [19+2i] and [20+2i] the
		/// lord and start of listed period i; [43],[44] the last lord and the end; [48],[49] the
		/// first and last sign.
		/// </summary>
		internal double[] dashaValues = new double[50];
		/// <summary>
		/// Boundaries of the current listing. Slot 0 is the start of the first listed period, and
		/// slot k is the end of period k, with slot periodCount ending the listing. Slots above
		/// periodCount are zeroed after each run.
		/// </summary>
		internal double[] periodStarts = new double[14];
		/// <summary>
		/// Paging request: +1 moves to the listing after the previous one, -1 to the one before it,
		/// and 0 uses targetDay. CalculateDasha resets it to 0 after reading it.
		/// </summary>
		internal sbyte nextSet;

		/// <summary>
		/// Date read by SetTargetDay(2). Only the CallDashaCalc overload with a DDate parameter
		/// assigns it.
		/// </summary>
		private DtType dashaDate;

		/// <summary>
		/// Receives the time text of each start that FillPeriodDates formats. Ten of its thirteen
		/// slots are written.
		/// </summary>
		private string[] periodTimes = new string[13];
		public Dashas()
		{
		}

		/// <summary>
		/// Copies values over the front of target and leaves later slots unchanged. Array.Copy
		/// throws if target is shorter than values.
		/// </summary>
		private static void SetValues(int[] target, params int[] values)
		{
			Array.Copy(values, target, values.Length);
		}

		private static void SetValues(double[] target, params double[] values)
		{
			Array.Copy(values, target, values.Length);
		}

		/// <summary>
		/// Builds d from the even slots 20 to 38 (period starts 0 to 9) and e from the odd slots 21
		/// to 37 (lords of periods 1 to 9). Because periodLords[k] rules from periodStarts[k-1] to
		/// periodStarts[k], e[x] is the lord whose period begins at d[x]. If an exception is
		/// thrown, the outputs stay partly filled.
		/// </summary>
		private void FillPeriodDates(out string[] d, out short[] e)
		{
			short n = default, x = default;

			d = new string[10];
			e = new short[9];

			try {
				x = 0;

                for (n = 20; n <= 38; n += 2) {
                    FormatDayNumber(dashaValues[n], out d[x], out periodTimes[x]);
                    x++;
                }
				x = 0;

                for (n = 21; n <= 37; n += 2) {
                    e[x] = (short) dashaValues[n];
                    x++;
                }
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Turns a day number into date and time text. The marker value -9.999999999E+09, which
		/// CalculateDasha writes for starts outside the cycle, becomes a zero date whose separator
		/// follows the BCFlag setting, with time "00:00".
		/// </summary>
		internal void FormatDayNumber(double d, out string e, out string n)
		{
			double x = d;

			if (x == -9.999999999E+09d)
			{
				if (GlobalFunction.ActiveSet.BCFlag)
				{
					e = "00.00.0000";
				}
				else
				{
					e = "00/00/0000";
				}
				n = "00:00";
			}
			else
			{
				DayNumberToText(d, out e, out n);
			}
		}

		/// <summary>
		/// Splits one day number into its calendar date and its clock time through the DtType and
		/// TmType conversions.
		/// </summary>
		private void DayNumberToText(double d, out string e, out string n)
		{
			DtType x = default(DtType);
			TmType y = default(TmType);

            x.NumToDateType(d);
            y.NumToTimeType(d);
            e = x.DateToStr();
            n = y.TimeToStr();
		}

		/// <summary>
		/// Loads the Moon degree and the birth day number that CalculateDasha reads. It must run
		/// before any calculation on a new chart.
		/// </summary>
		internal void LoadBirthPosition(ref Astronomy d)
		{
			try {
				moonDegree = GlobalFunction.ActiveSet.PlanetDegree[2];

				birthDay = d.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Sets the target from a date with no time part: the DOB date when BCFlag is set,
		/// otherwise OptDashaDate. It then calculates system 0 at the first page and returns the
		/// formatted listing.
		/// </summary>
		internal void CalculateForDashaDate(out string[] d, out short[] e)
		{
			Astronomy y = default;
			DtType x = default(DtType);
			string[] dates;
			short[] planets;

			d = default;
			e = default;

			try {
                y = new Astronomy();

                dashaSystem = 0;
				pageOffset = 0;
                LoadBirthPosition(ref y);

                if (GlobalFunction.ActiveSet.BCFlag) {
                    x.Year = GlobalFunction.ActiveSet.DOB.Year;
                    x.Month = GlobalFunction.ActiveSet.DOB.Month;
                    x.Day = GlobalFunction.ActiveSet.DOB.Day;
                }
                else {
                    x.Year = GlobalFunction.ActiveSet.OptDashaDate.Year;
                    x.Month = GlobalFunction.ActiveSet.OptDashaDate.Month;
                    x.Day = GlobalFunction.ActiveSet.OptDashaDate.Day;
                }

                targetDay = y.DayNumber(x);

                CalculateDasha();

                FillPeriodDates(out dates, out planets);
				d = dates;
				e = planets;
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Like CalculateForDashaDate, but the target includes a time: the birth date and time when
		/// BCFlag is set, otherwise the current clock.
		/// </summary>
		internal void CalculateForSetting(out string[] d, out short[] e, short n)
		{
			Astronomy x = default;
			DtType y = default(DtType);
			TmType by = default(TmType);
			string[] dates;
			short[] planets;

			d = default;
			e = default;

			try {
                x = new Astronomy();
                dashaSystem = 0;
				pageOffset = 0;

                LoadBirthPosition(ref x);
				DateTime @as = DateTime.Now;
                if (GlobalFunction.ActiveSet.BCFlag) {
                    y.Year = GlobalFunction.ActiveSet.DOB.Year;
                    y.Month = GlobalFunction.ActiveSet.DOB.Month;
                    y.Day = GlobalFunction.ActiveSet.DOB.Day;
                    by.Hour = GlobalFunction.ActiveSet.TOB.Hour;
                    by.Minute = GlobalFunction.ActiveSet.TOB.Minute;
                    by.Second = GlobalFunction.ActiveSet.TOB.Second;
                }
                else {
                    y.Day = @as.Day;
                    y.Month = @as.Month;
                    y.Year = @as.Year;
                    by.Hour = @as.Hour;
                    by.Minute = @as.Minute;
                    by.Second = @as.Second;
                }

                targetDay = x.Days(y, by);

                CalculateDasha();

                FillPeriodDates(out dates, out planets);
				d = dates;
				e = planets;
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Finds the period containing the target and lists its neighbours. Each switch case sets
		/// lords and years (slot 0 mirrors slot periodCount), totalYears, cycleDays, the starting
		/// index and balanceDays, which is the time left at birth in the starting period. The
		/// do-loop lays out cycles from birth until the target is covered, then subdivides for each
		/// extra level. Results go to dashaValues and periodStarts.
		/// </summary>
		internal void CalculateDasha()
		{
			try {
				int[] lords = new int[13];
				int[] subLordTable = new int[] {1, 2, 3, 5, 1, 2, 3, 7, 6, 2, 3, 5, 9, 5, 1, 3, 6, 4, 8, 4, 7, 3, 9, 8, 7, 8, 9};
				int[] signYears = new int[] {7, 16, 9, 21, 5, 9, 16, 7, 10, 4, 4, 10};
				int[] signLords = new int[] {5, 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5};
				int[] rotatedYears = new int[] {12, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12};
				double[] ashtottariSpans = new double[] {53.333333333333336d, 40d, 53.333333333333336d, 40d, 40d, 40d, 53.333333333333336d, 40d};
				double[] ashtottariAltSpans = new double[] {40d, 53.333333333333336d, 40d, 53.333333333333336d, 40d, 40d, 40d, 53.333333333333336d};
				double[] years = new double[13];
				long[] periodLords = new long[] {4L, 9L, 472176292L, 0L, 43760L, 472176308L, 3588736L, 1185628L, 1L, 3560904L, 472176068L, 1L, 298720L};
				double[] degrees = new double[9];
				byte[] forwardSigns;
				byte[] backwardSigns;
				byte[] sequenceSigns;

				long index = 1L;
				long startIndex = 0L;
				long subLord = 0L;
				long quarter = 0L;
				int pada = 0;
				long totalYears = 120L;
				double periodYears = 0d;
				long i = 0L;
				long k = 0L;
				long forward = 0L;
				long firstSign = 0L;
				long lastSign = 0L;
				long level = 0L;
				long direction = 0L;
				long signIndex = 0L;
				long signStep = 0L;
				long firstRuler = 0L;
				long secondRuler = 0L;
				long firstRulerSign = 0L;
				long secondRulerSign = 0L;
				long firstCount = 0L;
				long secondCount = 0L;
				long signOffset = 0L;
				long baseSign = 0L;
				long previousDirection = 0L;
				long temp = 0L;
				double daysPerYear = 365.25d;
				double remainder = 0d;
				double cycleDays = 43830d;
				double position = 0d;
				double remaining = 0d;
				double balanceDays = 1432.9508292798278d;
				double ashtottariOffset = 0d;
				double fraction = 1d;
				double firstLevelDays = 1d;
				double signYearsValue = 0d;
				double swap = 0d;
				double ascendantSign = 0d;
				double target = 0d;
				int sequenceNo = 0;
				int sign = 0;
				int signPos = 0;
				int stepDirection = 0;
				bool planetWithAscendant = false;
				bool endMarked = false;
				bool firstPass = false;
				bool replace = false;

				// Clears every result slot so nothing from an earlier system survives in slots
				// this run leaves unwritten.
				for (i = 0L; i < 50L; i++)
				{
					dashaValues[i] = 0d;
				}

                // Paging steps 0.001 day past the end, or before the start, of the previous
                // listing. The search then lands in the next or previous period at the same level.
                if (nextSet != 0)
				{
					if (nextSet > 0)
					{
						target = periodStarts[periodCount] + 0.001d;
					}
					else if (nextSet < 0)
					{
						target = periodStarts[0] - 0.001d;
					}
				}
				else
				{
					target = targetDay;
				}

				targetDay = target;

				nextSet = 0;

				switch (dashaSystem)
				{
					case 0:
						totalYears = 120L;
						periodCount = 9;
						SetValues(lords, 4, 9, 6, 1, 2, 3, 8, 5, 7, 4);
						SetValues(years, 17d, 7d, 20d, 6d, 10d, 7d, 18d, 16d, 19d, 17d);
						// Each system whose years are not derived in its branch follows this
						// pattern. position is the Moon's offset inside a repeating arc, index =
						// floor(position / (40/3)) + 1, and the balance is the unused share of
						// that 40/3-degree segment times the lord's years. Example: Moon 125 gives
						// position 5, index 1, remaining 8.333, so 0.625 * 7 * 365.25 = 1597.97
						// days.
						cycleDays = totalYears * daysPerYear;
						position = Astronomy.Modulo(moonDegree, 120d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 1:
						totalYears = 116L;
						periodCount = 8;
						SetValues(lords, 6, 1, 3, 5, 7, 9, 2, 4, 6);
						SetValues(years, 18d, 11d, 12d, 13d, 14d, 15d, 16d, 17d, 18d);
						cycleDays = totalYears * daysPerYear;
						position = Astronomy.Modulo(moonDegree - 93.333333d, 106.666667d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 2:
						totalYears = 112L;
						periodCount = 8;
						SetValues(lords, 2, 1, 5, 9, 4, 8, 3, 7, 2);
						SetValues(years, 21d, 7d, 9d, 11d, 13d, 15d, 17d, 19d, 21d);
						cycleDays = totalYears * daysPerYear;
						// Counts the arc in the reverse direction from 360, so the balance uses
						// the degrees already covered in the segment rather than those left.
						position = Astronomy.Modulo(360d - moonDegree, 106.66666666666667d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = position - (index - 1L) * 40d / 3d;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 3:
                        #region Ashtottari
						totalYears = 108L;
						periodCount = 8;
						SetValues(lords, 6, 1, 2, 3, 4, 7, 5, 8, 6);
						SetValues(years, 21d, 6d, 15d, 8d, 17d, 10d, 19d, 12d, 21d);

                        // Marks whether any of PlanetDegree[1..9] falls in the same 30-degree sign
                        // as PlanetDegree[0]. Mode 2 uses this flag to pick the offset.
                        ascendantSign = Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[0] / 30d);

                        planetWithAscendant = false;

                        for (i = 1L; i <= 9L; i++)
                        {
                            if (ascendantSign == Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[i] / 30d))
                            {
                                planetWithAscendant = true;
                            }
                        }

						cycleDays = totalYears * daysPerYear;
						ashtottariOffset = 0d;

						if (GlobalFunction.OptAshtottariMode == 0)
						{
							ashtottariOffset = 66.66666666666667d;
						}

						if (GlobalFunction.OptAshtottariMode == 1)
						{
							ashtottariOffset = 26.666666666666668d;
						}

						if (GlobalFunction.OptAshtottariMode == 2)
						{
							if (planetWithAscendant)
							{
								ashtottariOffset = 66.66666666666667d;
							}
							else
							{
								ashtottariOffset = 26.666666666666668d;
							}
						}

                        // Mode 0 uses offset 66.667 and mode 1 uses 26.667. Any other mode value
                        // leaves the offset at 0 and selects the alternate spans.
                        position = Astronomy.Modulo(moonDegree - ashtottariOffset, 360d);

                        if (ashtottariOffset != 66.66666666666667d)
                        {
                            ashtottariSpans = ashtottariAltSpans;
                        }

                        // Both span tables sum to 360, so subtracting spans stops inside the
                        // table. The test uses >, so a position exactly on a boundary stays in the
                        // earlier span. Example: offset 66.667 and Moon 100 give position 33.33, i
                        // = 0, and a balance of 20/53.33 * 21 * 365.25 = 2876 days.
                        for (i = 0L; position > ashtottariSpans[i]; position -= ashtottariSpans[i], i++)
                        {
                        }

                        index = i + 1L;
                        balanceDays = (ashtottariSpans[i] - position) / ashtottariSpans[i] * years[index] * daysPerYear;

                        break;
                        #endregion
                    case 4:
						totalYears = 105L;
						periodCount = 7;
						SetValues(lords, 5, 1, 4, 7, 3, 6, 2, 5);
						SetValues(years, 18d, 12d, 13d, 14d, 15d, 16d, 17d, 18d);
						cycleDays = totalYears * daysPerYear;
						position = Astronomy.Modulo(moonDegree - 213.33333333333334d, 93.33333333333333d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 5:
						totalYears = 100L;
						periodCount = 7;
						SetValues(lords, 7, 1, 2, 6, 4, 5, 3, 7);
						SetValues(years, 30d, 5d, 5d, 10d, 10d, 20d, 20d, 30d);
						cycleDays = totalYears * daysPerYear;
						position = Astronomy.Modulo(moonDegree + 40d / 3d, 93.33333333333333d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 6:
						totalYears = 80L;
						periodCount = 9;
						SetValues(lords, 4, 9, 6, 1, 2, 3, 8, 5, 7, 4);
						SetValues(years, 11.333333333333334d, 4.666666666666667d, 13.333333333333334d, 4d, 6.666666666666667d, 4.666666666666667d, 12d, 10.666666666666666d, 12.666666666666666d, 11.333333333333334d);
						cycleDays = totalYears * daysPerYear;
						position = Astronomy.Modulo(moonDegree, 120d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 7:
						totalYears = 36L;
						periodCount = 8;
						SetValues(lords, 8, 1, 2, 3, 4, 5, 6, 7, 8);
						SetValues(years, 8d, 1d, 2d, 3d, 4d, 5d, 6d, 7d, 8d);
						cycleDays = totalYears * daysPerYear * 3d;
						position = Astronomy.Modulo(moonDegree, 360d);
						index = (long) (position * 3d / 40d) + 1L;
						remaining = index * 40d / 3d - position;
						// Shifts the 27-segment number onto the eight-lord ring. A result of 0
						// uses slot 0, which mirrors slot 8. Example: Moon 0 gives segment 1 and
						// index 4.
						index = (3L + index) % periodCount;
						balanceDays = remaining * 3d / 40d * years[index] * daysPerYear;
						break;
					case 8:
                        #region BirthSystem
						SetValues(lords, 12, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
						SetValues(years, 12d, 1d, 2d, 3d, 4d, 5d, 6d, 7d, 8d, 9d, 10d, 11d, 12d);
						periodCount = 12;
						// sign is 0-based. direction is +1 for signs 0, 4, 5, 6, 10 and 11, and -1
						// otherwise. Example: sign 0 gives ((5%6)/3) = 1, so +1; sign 1 gives 0,
						// so -1.
						sign = GlobalFunction.ActiveSet.Rasi[0] - 1;
						totalYears = 0L;
						direction = (long) Math.Floor((sign + 5) % 6 / 3d) * 2L - 1L;

						for (i = 1L; i <= 12L; i++)
						{
							signStep = 1L - (long) Math.Floor(sign % 6 / 3d) * 2L;
							// Counts from the sign to its lord's sign, forward or backward
							// according to signStep, as a value from 1 to 12. A lord in the same
							// sign gives 12. Example: sign 0 with its lord in sign 4 gives (4 +
							// 11) % 12 + 1 = 4.
							signYearsValue = ((GlobalFunction.ActiveSet.Rasi[signLords[sign + 1]] - 1 - sign) * signStep + 11L) % 12L + 1L;
							totalYears = (long) Math.Floor(totalYears + signYearsValue);
							years[i] = signYearsValue;
							sign = (int) (sign + direction + 12L) % 12;
						}

						// After twelve steps sign is back at the birth sign, so this is the slot
						// of sign 7 in the traversal order. Example: birth sign 0 going forward
						// gives slot 8.
						signIndex = (7 - sign + 12) % 12 + 1;

						if (direction == -1L)
						{
							signIndex = (sign - 7 + 12) % 12 + 1;
						}

						signStep = 1L;
						sign = 7;
						firstRuler = 3L;
						secondRuler = 9L;
						firstPass = true;

						// Runs exactly twice: first sign 7 with rulers 3 and 9 counting forward,
						// then sign 10 with rulers 7 and 8 counting backward. The slot's years
						// switch to the count toward the second ruler unless the first ruler wins.
						// It wins with more planets in its sign, or on a tie with the greater
						// degree within its sign. totalYears follows the change.
						while (true)
						{
							firstRulerSign = GlobalFunction.ActiveSet.Rasi[firstRuler] - 1L;
							secondRulerSign = GlobalFunction.ActiveSet.Rasi[secondRuler] - 1L;

							if (secondRulerSign != sign)
							{
								replace = true;

								if (firstRulerSign == sign)
								{
									signYearsValue = Convert.ToDouble(((GlobalFunction.ActiveSet.Rasi[secondRuler] - 1 - sign) * signStep + 11L) % 12L + 1L);
								}
								else
								{
									firstCount = 0L;
									secondCount = 0L;

									for (i = 1L; i <= 9L; i++)
									{
										if (GlobalFunction.ActiveSet.Rasi[i] - 1 == (int) firstRulerSign)
										{
											firstCount++;
										}

										if (GlobalFunction.ActiveSet.Rasi[i] - 1 == (int) secondRulerSign)
										{
											secondCount++;
										}
									}

									if (firstCount > secondCount || firstCount == secondCount && Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[firstRuler], 30d) > Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[secondRuler], 30d))
									{
										replace = false;
									}
									else
									{
										signYearsValue = Convert.ToDouble(((GlobalFunction.ActiveSet.Rasi[secondRuler] - 1 - sign) * signStep + 11L) % 12L + 1L);
									}
								}

								if (replace)
								{
									totalYears += Convert.ToInt64(signYearsValue - years[signIndex]);
									years[signIndex] = signYearsValue;
								}
							}

							if (!firstPass)
							{
								break;
							}

							firstPass = false;

							// Moves signIndex from the slot of sign 7 to that of sign 10: three
							// slots on when going forward, nine on (three back) when going in
							// reverse.
							if (direction == -1L)
							{
								signIndex = (signIndex + 8L) % 12L + 1L;
							}
							else
							{
								signIndex = (signIndex + 2L) % 12L + 1L;
							}

							signStep = -1L;
							sign = 10;
							firstRuler = 7L;
							secondRuler = 8L;
						}

						years[0] = years[12];
						cycleDays = totalYears * daysPerYear;
						sign = GlobalFunction.ActiveSet.Rasi[0] - 1;

						if (direction == 1L)
						{
							signOffset = 0L;
						}
						else
						{
							signOffset = 2L;
						}

						for (i = 0L; i <= 12L; i++)
						{
							// Lists the signs in travel order from the birth sign, with slot 1
							// holding the birth sign and slot 0 the sign before it. The offset of
							// 2 in reverse keeps the numerator non-negative.
							lords[i] = (int) (signOffset + i * direction + sign + 11L) % 12 + 1;
						}

						index = 1L;
						// This system starts at birth with a full first period, so no balance is
						// deducted.
						balanceDays = years[index] * daysPerYear;
						#endregion

					break;
					case 9:
						periodCount = 9;
						SetValues(years, 10d, 7d, 16d, 9d, 21d, 5d, 9d, 16d, 7d, 10d);
						position = Astronomy.Modulo(moonDegree, 80d);
						// quarter is 0 to 5 within the 80-degree arc, and pada is 1 to 4.
						// sequenceNo combines a quarter group with the quarter inside the
						// 13.333-degree segment to pick one of sixteen lord rows.
						quarter = (long) (position * 3d / 40d);
						pada = (int) (Astronomy.Modulo(position * 3d / 10d, 4d) + 1d);

						if (quarter == 0L || quarter == 2L)
						{
							sequenceNo = 0;
						}
						else if (quarter == 1L)
						{
							sequenceNo = 1;
						}
						else if (quarter == 3L)
						{
							sequenceNo = 2;
						}
						else
						{
							sequenceNo = 3;
						}

						sequenceNo = sequenceNo * 4 + (int) Math.Floor(Astronomy.Modulo(moonDegree, 13.333333333333334d) * 3d / 10d) + 1;

						switch (sequenceNo)
						{
							case 1:
								SetValues(lords, 9, 1, 2, 3, 4, 5, 6, 7, 8, 9);
								break;
							case 2:
								SetValues(lords, 3, 10, 11, 12, 8, 7, 6, 4, 5, 3);
								break;
							case 3:
								SetValues(lords, 3, 2, 1, 12, 11, 10, 9, 1, 2, 3);
								break;
							case 4:
								SetValues(lords, 12, 4, 5, 6, 7, 8, 9, 10, 11, 12);
								break;
							case 5:
								SetValues(lords, 12, 8, 7, 6, 4, 5, 3, 2, 1, 12);
								break;
							case 6:
								SetValues(lords, 6, 11, 10, 9, 1, 2, 3, 4, 5, 6);
								break;
							case 7:
								SetValues(lords, 6, 7, 8, 9, 10, 11, 12, 8, 7, 6);
								break;
							case 8:
								SetValues(lords, 9, 4, 5, 3, 2, 1, 12, 11, 10, 9);
								break;
							case 9:
								SetValues(lords, 4, 9, 10, 11, 12, 1, 2, 3, 5, 4);
								break;
							case 10:
								SetValues(lords, 7, 6, 7, 8, 12, 11, 10, 9, 8, 7);
								break;
							case 11:
								SetValues(lords, 11, 6, 5, 4, 3, 2, 1, 9, 10, 11);
								break;
							case 12:
								SetValues(lords, 8, 12, 1, 2, 3, 5, 4, 6, 7, 8);
								break;
							case 13:
								SetValues(lords, 4, 12, 11, 10, 9, 8, 7, 6, 5, 4);
								break;
							case 14:
								SetValues(lords, 2, 3, 2, 1, 9, 10, 11, 12, 1, 2);
								break;
							case 15:
								SetValues(lords, 10, 3, 5, 4, 6, 7, 8, 12, 11, 10);
								break;
							case 16:
								SetValues(lords, 1, 9, 8, 7, 6, 5, 4, 3, 2, 1);
								break;
						}

						totalYears = 0L;

						for (i = 1L; i <= 9L; i++)
						{
							// Each year length comes from signYears, looked up by the lord's
							// number. The total is the sum of the nine lengths.
							years[i] = signYears[lords[i] - 1];
							totalYears += (long) years[i];
						}

						years[0] = years[9];
						cycleDays = totalYears * daysPerYear;
						remaining = Astronomy.Modulo(moonDegree, 3.3333333333333335d);
						// The Moon's share of its 3.333-degree quarter, scaled to cycle years. The
						// loop then walks whole periods off this value and converts what is left
						// of the current period into days. Example: halfway through the quarter
						// puts the point at totalYears/2.
						balanceDays = remaining * totalYears * 3d / 10d;

						for (index = 1L; years[index] < balanceDays; balanceDays -= years[index], index++)
						{
						}

						balanceDays = (years[index] - balanceDays) * daysPerYear;

						forwardSigns = new byte[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 7, 6, 5, 3, 4, 2, 1, 0, 11, 10, 9, 8, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
						backwardSigns = new byte[] {7, 6, 5, 3, 4, 2, 1, 0, 11, 10, 9, 8, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 7, 6, 5, 3, 4, 2, 1, 0, 11, 10, 9, 8};
						sequenceSigns = new byte[9];
						// Nine signs are read from a 36-entry table, starting at a pada-dependent
						// offset and stepping forward. The reverse branches below start from 35,
						// 26, 17 or 8 and step back.
						signPos = 9 * (pada - 1);
						stepDirection = 0;
						forward = 0L;

						if (quarter == 0L || quarter == 2L || quarter == 6L || quarter == 8L || quarter == 12L || quarter == 14L || quarter == 18L || quarter == 20L || quarter == 24L || quarter == 26L)
						{
							forward = 1L;
							stepDirection = 1;
							for (i = 0L; i <= 8L; i++)
							{
								if (stepDirection < 0)
								{
									sequenceSigns[i] = backwardSigns[signPos];
								}
								else
								{
									sequenceSigns[i] = forwardSigns[signPos];
								}

								signPos += stepDirection;
							}
						}

						if (quarter == 1L || quarter == 7L || quarter == 13L || quarter == 19L || quarter == 25L)
						{
							forward = 1L;
							stepDirection = 1;
							for (i = 0L; i <= 8L; i++)
							{
								if (stepDirection < 0)
								{
									sequenceSigns[i] = backwardSigns[signPos];
								}
								else
								{
									sequenceSigns[i] = forwardSigns[signPos];
								}

								signPos += stepDirection;
							}
						}

						if (pada == 1)
						{
							signPos = 35;
						}
						else if (pada == 2)
						{
							signPos = 26;
						}
						else if (pada == 3)
						{
							signPos = 17;
						}
						else
						{
							signPos = 8;
						}

						if (quarter == 4L || quarter == 5L || quarter == 10L || quarter == 11L || quarter == 16L || quarter == 17L || quarter == 22L || quarter == 23L)
						{
							stepDirection = -1;
							for (i = 0L; i <= 8L; i++)
							{
								if (stepDirection < 0)
								{
									sequenceSigns[i] = backwardSigns[signPos];
								}
								else
								{
									sequenceSigns[i] = forwardSigns[signPos];
								}

								signPos += stepDirection;
							}
						}
						
						if (quarter == 3L || quarter == 9L || quarter == 15L || quarter == 21L)
						{
							stepDirection = -1;
							for (i = 0L; i <= 8L; i++)
							{
								if (stepDirection < 0)
								{
									sequenceSigns[i] = backwardSigns[signPos];
								}
								else
								{	
									sequenceSigns[i] = forwardSigns[signPos];
								}

								signPos += stepDirection;
							}
						}

						// Stores the first and last sign as 1-based values, swapped when the
						// sequence did not run forward.
						firstSign = sequenceSigns[0] + 1;
						lastSign = sequenceSigns[8] + 1;

						if (forward != 1L)
						{
							temp = firstSign;
							firstSign = lastSign;
							lastSign = temp;
						}
						break;
					case 10:
						totalYears = 1L;
						periodCount = 9;
						SetValues(lords, 4, 9, 6, 1, 2, 3, 8, 5, 7, 4);
						SetValues(years, 0.14166666666666666d, 0.058333333333333334d, 0.16666666666666666d, 0.05d, 0.08333333333333333d, 0.058333333333333334d, 0.15d, 0.13333333333333333d, 0.15833333333333333d, 0.14166666666666666d);
						cycleDays = totalYears * daysPerYear;
						// Starts from the segment of MaleSet's Moon, advanced one lord per year
						// between MaleSet's and VarshPhalSet's DOB years. A result of 0 uses slot
						// 0, which mirrors slot 9.
						index = (long) (Math.Floor(GlobalFunction.MaleSet.PlanetDegree[2] * 3d / 40d) + (GlobalFunction.VarshPhalSet.DOB.Year - GlobalFunction.MaleSet.DOB.Year) + 1d) % periodCount;
						balanceDays = years[index] * daysPerYear;
						break;
					case 11:
						totalYears = 35L;
						periodCount = 9;
						SetValues(lords, 4, 7, 8, 9, 5, 1, 2, 6, 3, 4);
						SetValues(years, 2d, 6d, 6d, 3d, 6d, 2d, 1d, 3d, 6d, 2d);
						cycleDays = totalYears * daysPerYear * 3d;
						index = 1L;
						balanceDays = years[index] * daysPerYear;
						break;
					case 12:
						totalYears = 1L;
						periodCount = 8;
						SetValues(lords, 7, 0, 1, 2, 3, 4, 5, 6, 7);
						SetValues(years, 7d, 0d, 1d, 2d, 3d, 4d, 5d, 6d, 7d);
					
						// Places each planet's degree within its sign in degrees[1..8], with
						// lords[k] = k-1 naming its planet. The sort below orders them ascending
						// and carries each lord along.
						for (i = 0L; i <= 7L; i++)
						{
							degrees[i + 1L] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30d);
						}
					
						for (i = 1L; i <= 7L; i++)
						{
							for (signIndex = i + 1L; signIndex <= 8L; signIndex++)
							{
								if (degrees[i] > degrees[signIndex])
								{
									swap = degrees[signIndex];
									degrees[signIndex] = degrees[i];
									degrees[i] = swap;
						
									swap = lords[signIndex];
									lords[signIndex] = lords[i];
									lords[i] = (int) swap;
								}
							}
						}
					
						degrees[0] = 0d;
					
						// Each period is the gap to the previous sorted degree, divided by the
						// largest degree, so the eight lengths sum to one year. Example: a largest
						// degree of 25 and a gap of 5 give 0.2 year, or 73.05 days.
						for (i = 1L; i <= 8L; i++)
						{
							years[i] = (degrees[i] - degrees[i - 1L]) / degrees[8];
						}
						
						years[0] = years[8];
						lords[0] = lords[8];
						cycleDays = totalYears * daysPerYear;
						index = 1L;
						balanceDays = years[index] * daysPerYear;
						break;
				}
                
				// Splits the balance into whole years, months of 365.25/12 days, days and hours.
				// Example: 1597.97 days gives 4 years and 136.97 days, then 4 months and 15.22
				// days, so 15 days and 5.25 hours.
				dashaValues[5] = balanceDays;
				dashaValues[6] = (long) (balanceDays / 365.25d);

				remainder = (long) (balanceDays / 365.25d);
				remainder = balanceDays - remainder * 365.25d;

				dashaValues[7] = (long) (remainder * 12d / 365.25d);
				remainder -= (long) (remainder * 12d / 365.25d) * 365.25d / 12d;
				dashaValues[8] = (long) remainder;
				dashaValues[9] = (remainder - (long) remainder) * 24d;
				dashaValues[10] = totalYears;
				// Segment number (1 to 27) and quarter (1 to 4) of the Moon degree, the same for
				// every system.
				dashaValues[11] = (long) (moonDegree * 3d / 40d) + 1L;
				dashaValues[12] = (long) (moonDegree * 3d / 10d) % 4L + 1L;
				dashaValues[13] = forward;
				dashaValues[14] = lords[index];
				dashaValues[15] = 0d;
				dashaValues[16] = 0d;
				dashaValues[17] = 0d;
				dashaValues[18] = 0d;
				dashaValues[48] = firstSign;
				dashaValues[49] = lastSign;

				startIndex = index;

				if (pageOffset > 0)
				{
					pageOffset += 1;
				}

				if (pageOffset < 0)
				{
					pageOffset -= 1;
				}

				do
				{
					index = startIndex;

					// Clamps the target to the span from birth to the end of the cycle. This also
					// cancels any paging still pending.
					if (target < birthDay)
					{
						target = birthDay;
						pageOffset = 0;
					}

					if (target > birthDay + cycleDays)
					{
						target = birthDay + cycleDays;
						pageOffset = 0;
					}

					if (FlagPrint)
					{
						target = birthDay - years[index] * daysPerYear + balanceDays;
					}

					// The starting period began before birth: birth minus its full length plus the
					// balance. Example: in system 0 with Moon 125, it began 2556.75 - 1597.97 days
					// before birth.
					periodStarts[0] = birthDay - years[index] * daysPerYear + balanceDays;
					periodStarts[1] = birthDay + balanceDays;
					periodLords[0] = lords[(index - 1L + periodCount) % periodCount];
					periodLords[1] = lords[index];

					// Advances the index through the range 1 to periodCount. Slot periodCount+1 is
					// one step past the listing, and only the first 13 lords fit in periodLords.
					for (i = 2L; i <= periodCount + 1; i++)
					{
						index = index % periodCount + 1L;

						periodStarts[i] = periodStarts[i - 1L] + years[index] * daysPerYear;

						if (i < 13L)
						{
							periodLords[i] = lords[index];
						}
					}

					// Because the slot-0 mirror covers it, reducing periodCount to 0 leaves the
					// same lord to start the next cycle.
					index %= periodCount;
					periodYears = totalYears;

					// Lays out further whole cycles until the listing reaches the target. For
					// system 8 each new cycle is re-rooted at the current sign, reversing the lord
					// and year order when the direction changes.
					while (target > periodStarts[periodCount])
					{
						periodStarts[0] = periodStarts[periodCount];

						if (dashaSystem == 8)
						{
							baseSign = lords[index] - 1;
							previousDirection = direction;
							direction = (long) Math.Floor((baseSign + 5L) % 6L / 3d) * 2L - 1L;

							for (signIndex = 0L; signIndex <= 11L; signIndex++)
							{
								lords[signIndex] = (int) (signIndex * direction + baseSign + 12L) % 12 + 1;
								rotatedYears[signIndex + 1L] = (int) years[(12L + index + signIndex * previousDirection * direction + direction * previousDirection) % 12L];
							}

							lords[12] = lords[0];
							rotatedYears[0] = rotatedYears[12];
							index = 1L;
						
							for (signIndex = 0L; signIndex <= 12L; signIndex++)
							{
								years[signIndex] = rotatedYears[signIndex];
							}

							for (i = 1L; i <= periodCount; i++)
							{
								periodStarts[i] = periodStarts[i - 1L] + years[index] * daysPerYear;
								index = index % periodCount + 1L;
							}
						
							index %= periodCount;
						}

						for (i = 1L; i <= periodCount; i++)
						{
							periodStarts[i] = periodStarts[i - 1L] + years[index] * daysPerYear;
							index = index % periodCount + 1L;
						}
						
						index %= periodCount;
					}

					level = 1L;
					fraction = 1d;
					dashaValues[15] = lords[index];

					for (; level < dashaLevel; level++)
					{
						// Finds the first listed period whose end is at or after the target,
						// stopping at periodCount+1. The period's lord sits i-1 steps after index;
						// for example, the third period after index 1 gives index 3.
						for (i = 1L; target > periodStarts[i] && i < periodCount + 1; i++)
						{
						}

						index = (index + i - 1L) % periodCount;
						dashaValues[14L + level] = lords[index];
						// Length of the found period in years. It feeds the length split at the
						// end and, unless paging continues, reflects the deepest level searched.
						periodYears = years[index] * fraction;

						if (dashaSystem == 8)
						{
							if (level == 1L)
							{
								// For this system every sub-period has the same length: the
								// first-level period divided by 12 per level.
								firstLevelDays = years[index] * daysPerYear;
							}

							fraction /= 12d;
							baseSign = lords[index] - 1;
							previousDirection = direction;
							direction = (long) Math.Floor((baseSign + 5L) % 6L / 3d) * 2L - 1L;

							for (signIndex = 0L; signIndex <= 11L; signIndex++)
							{
								lords[signIndex] = (int) (signIndex * direction + baseSign + 12L) % 12 + 1;
								rotatedYears[signIndex + 1L] = (int) years[(12L + index + signIndex * previousDirection * direction + direction * previousDirection) % 12L];
							}

							lords[12] = lords[0];
							rotatedYears[0] = rotatedYears[12];
							index = 1L;

							for (signIndex = 0L; signIndex <= 12L; signIndex++)
							{
								years[signIndex] = rotatedYears[signIndex];
							}
						}
						else if (dashaSystem == 11)
						{
							// This system keeps the index fixed, so its sub-periods at a level are
							// equal thirds. Their lords come from subLordTable, three entries per
							// lord number.
							fraction /= 3d;
						
							if (level > 1L)
							{
								subLord = periodLords[i];

								for (k = 1L; subLord != lords[k]; k++)
								{
								}
						
								index = k;
								dashaValues[14L + level] = subLord;
						
								periodYears /= 3L;
							}
						}
						else
						{
							// Sub-periods scale each lord's years by the parent's share of the
							// cycle. Example: in system 0, a 20-year lord inside a 7-year period
							// lasts 20 * 7 / 120 years.
							fraction = years[index] / totalYears * fraction;
						}

						// The sub-listing starts where the found period starts, and the found lord
						// comes first.
						periodStarts[0] = periodStarts[i - 1L];
						periodLords[0] = periodLords[i - 1L];
						
						for (i = 1L; i <= periodCount; i++)
						{
							if (dashaSystem == 8)
							{
								periodStarts[i] = periodStarts[i - 1L] + firstLevelDays * fraction;
							}
							else
							{
								periodStarts[i] = periodStarts[i - 1L] + years[index] * daysPerYear * fraction;
							}
						
							if (dashaSystem == 11)
							{
								if (lords[index] * 3 - 4 + i < 27L)
								{
									periodLords[i] = subLordTable[lords[index] * 3 - 4 + i];
								}
						
								if (i == 3L)
								{
									periodStarts[periodCount] = periodStarts[i];
								}
							}
							else
							{
								periodLords[i] = lords[index];
								index = index % periodCount + 1L;
							}
						}
					}

					// Moves the target 0.001 day outside the listing just built, one page per
					// pass, until pageOffset returns to 0.
					if (pageOffset < 0)
					{
						target = periodStarts[0] - 0.001d;
						pageOffset += 1;
					}

					if (pageOffset > 0)
					{
						target = periodStarts[periodCount] + 0.001d;
						pageOffset -= 1;
					}
				} while (pageOffset != 0);

				// If dashaLevel is 1 or less, no subdivision runs and periodYears is still
				// totalYears, so slots 0 to 4 describe the whole cycle.
				remainder = periodYears * daysPerYear;

				dashaValues[0] = remainder;
				dashaValues[1] = (long) (remainder / daysPerYear);

				remainder -= (long) (remainder / daysPerYear) * daysPerYear;

				dashaValues[2] = (long) (remainder * 12d / daysPerYear);
				remainder -= (long) (remainder * 12d / daysPerYear) * daysPerYear / 12d;
				dashaValues[3] = (long) remainder;
				dashaValues[4] = (remainder - (long) remainder) * 24d;

				endMarked = false;

				for (i = 0L; i <= 12L; i++)
				{
					dashaValues[19L + i * 2L] = periodLords[i];
					dashaValues[20L + i * 2L] = periodStarts[i];

					// Starts before birth get the marker value. The first start past the cycle end
					// is clamped to that end, and later ones get the marker.
					if (periodStarts[i] < birthDay)
					{
						dashaValues[20L + i * 2L] = -9.999999999E+09d;
					}

					if (periodStarts[i] > birthDay + cycleDays)
					{
						if (endMarked)
						{
							dashaValues[20L + i * 2L] = -9.999999999E+09d;
						}
						else
						{
							dashaValues[20L + i * 2L] = birthDay + cycleDays;
							endMarked = true;
						}
					}
				}

				// When the listing begins before birth, the scan finds the first real start. The
				// slot before it and slot 20 are both set to birth, so the period running at birth
				// is shown beginning at birth.
				if (dashaValues[20] == -9.999999999E+09d)
				{
					i = 20L;
					
					do
					{
						i += 2L;
					} while (dashaValues[i] == -9.999999999E+09d);

					dashaValues[i - 2L] = birthDay;
					dashaValues[20] = birthDay;
				}

				if (dashaSystem == 11 && dashaLevel > 1)
				{
					periodStarts[9] = periodStarts[3];
				}

				// Lord of the last listed period, and the end of the listing; the cycle end
				// replaces the marker value.
				dashaValues[43] = dashaValues[19 + 2 * periodCount];

				if (dashaValues[20 + 2 * periodCount] != -9.999999999E+09d)
				{
					dashaValues[44] = dashaValues[20 + 2 * periodCount];
				}
				else
				{
					dashaValues[44] = birthDay + cycleDays;
				}

				// Zeroes the boundaries beyond this system's count so a later row or page call
				// cannot read values left by a longer system.
				for (i = periodCount + 1; i < 14L; i++)
				{
					periodStarts[i] = 0d;
				}
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Reloads the Moon degree and birth day, then sets targetDay. Option 0 uses OptDashaDate
		/// with the birth time. Option 1 uses GlobalFunction.Dashadate and option 2 uses the
		/// dashaDate field, both with the current clock time. Options 1 and 2 clear nextSet and
		/// pageOffset, so a paging request passed with them has no effect. Other values leave
		/// targetDay unchanged.
		/// </summary>
		internal void SetTargetDay(short d)
		{
			System.DateTime x = default;
			Astronomy y = default;

			try {
				x = System.DateTime.Now;

                y = new Astronomy();
                moonDegree = GlobalFunction.ActiveSet.PlanetDegree[2];
                birthDay = y.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

				if (d == 0)
				{
					DtType e = GlobalFunction.ActiveSet.OptDashaDate;
					targetDay = y.Days(e, GlobalFunction.ActiveSet.TOB);
				}
				else if (d == 1)
				{
					DtType e = default(DtType);
					e.Day = GlobalFunction.Dashadate.Day;
					e.Month = GlobalFunction.Dashadate.Month;
					e.Year = GlobalFunction.Dashadate.Year;

					TmType n = default(TmType);
					n.Hour = x.Hour;
					n.Minute = x.Minute;
					n.Second = x.Second;

					nextSet = 0;
					pageOffset = 0;
					targetDay = y.Days(e, n);
				}
				else if (d == 2)
				{
					TmType n = default(TmType);

					n.Hour = x.Hour;
					n.Minute = x.Minute;
					n.Second = x.Second;

					nextSet = 0;
					pageOffset = 0;
					targetDay = y.Days(dashaDate, n);
				}
			}
			catch (Exception ) {
			}
		}

		/// <summary>
		/// Reloads the chart inputs and targets the given date and time. It clears nextSet, so the
		/// pNextSet passed to the overload that calls it is discarded.
		/// </summary>
		internal void SetTargetDay(DtType d, TmType e)
		{
			Astronomy y;

			try {
				y = new Astronomy();

				moonDegree = GlobalFunction.ActiveSet.PlanetDegree[2];
				birthDay = y.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

				DtType n = default(DtType);
                n.Day = d.Day;
				n.Month = d.Month;
				n.Year = d.Year;

				TmType x = default(TmType);
                x.Hour = e.Hour;
				x.Minute = e.Minute;
				x.Second = e.Second;

				nextSet = 0;
				pageOffset = 0;
				targetDay = y.Days(n, x);
			}
			catch (Exception ) {
			}
		}



		public void CallDashaCalc(short pSettingType, sbyte pNextSet, byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN)
		{
			nextSet = pNextSet;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			SetTargetDay(pSettingType);
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public void CallDashaCalc(DtType DDate, short pSettingType, sbyte pNextSet, byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN)
		{
			nextSet = pNextSet;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			dashaDate = DDate;
			SetTargetDay(pSettingType);
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		/// <summary>
		/// Keeps the targetDay left by the previous run, which CalculateDasha set to the paged
		/// target, so a nonzero pNextSet steps from the last listing.
		/// </summary>
		public void CallDashaCalc(sbyte pNextSet, byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN)
		{
			nextSet = pNextSet;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public void CallDashaCalc(byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN)	
		{
			nextSet = 0;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			// Targets just inside the first listed period of the previous run, so a deeper
			// dashaLevel lists that period's sub-periods.
			targetDay = periodStarts[1] - 0.001d;
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public void CallDashaCalc(byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN, int pRowClicked)
		{
			nextSet = 0;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			// Targets just before periodStarts[pRowClicked], inside the period that ends there.
			// Row 0 lands in the period before the listing.
			targetDay = periodStarts[pRowClicked] - 0.001d;
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public void CallDashaPredictionCalc(byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN, out string[] pMyDashaDate, out short[] pMyDashaPlanet)
		{
			string[] d;
			short[] e;
			nextSet = 0;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			CalculateForDashaDate(out d, out e);
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
			pMyDashaDate = d;
			pMyDashaPlanet = e;
		}

		public void CallDashaPredictionCalc(byte pDashaLevel, Int32 pDashaName, out double[] pDashaFillValue, out int pTotN, out string[] pMyDashaDate, out short[] pMyDashaPlanet, short SettingType)
		{
			string[] d;
			short[] e;
			nextSet = 0;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			CalculateForSetting(out d, out e, SettingType);
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
			pMyDashaDate = d;
			pMyDashaPlanet = e;
		}

		public void CallDashaCalc(byte pDashaLevel, Int32 pDashaName, byte RowNo, out double[] pDashaFillValue, out int pTotN, out string[] DateArr, out short[] DashaPlanet)
		{
			string[] d;
			short[] e;
			nextSet = 0;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			// Same row targeting as the pRowClicked overload, and also returns the listing as
			// text.
			targetDay = periodStarts[(int) RowNo] - 0.001d;
			CalculateDasha();
			FillPeriodDates(out d, out e);
			DateArr = d;
			DashaPlanet = e;
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public void CallDashaCalc(byte pDashaLevel, Int32 pDashaName, sbyte pNextSet, DtType myDate, TmType myTime, out double[] pDashaFillValue, out int pTotN)
		{
			nextSet = pNextSet;
			dashaLevel = pDashaLevel;
			dashaSystem = Convert.ToInt32(pDashaName);
			SetTargetDay(myDate, myTime);
			CalculateDasha();
			pDashaFillValue = dashaValues;
			pTotN = periodCount;
		}

		public double[] GetBhayatBhabhogBalanceDasha(DtType piday, double year) 
		{
			Panchang pvalue = new Panchang();
			double[] n = new double[3];
			int[] pn = new int[] {7, 20, 6, 10, 7, 18, 16, 19, 17};
			double DegTMoon = GlobalFunction.ActiveSet.PlanetDegree[2];
			// naxNo is the 0-based 40/3-degree segment of the Moon, and start and end are its
			// boundary degrees, with the end wrapping after segment 26.
			short naxNo = (short) Math.Floor(Astronomy.Modulo(DegTMoon, 360.0d) * 3d / 40d);
			double start = naxNo * 40 / 3d;
			double end = Astronomy.Modulo(naxNo + 1, 27d) * 40d / 3d;
			double cntTransitDayNum = GlobalFunction.ActiveSet.DayNum - 2.0d;
			// Searches from two days before the chart's day number for the Moon's transits of the
			// segment's start and end. The remaining fraction of the segment is the time left
			// divided by the total time; the factor 60 cancels in that ratio.
			cntTransitDayNum = pvalue.CalculateTransit(cntTransitDayNum, start, 2, 1);
			double cntJalmahaTransitDayNum = cntTransitDayNum;
			cntJalmahaTransitDayNum = pvalue.CalculateTransit(cntJalmahaTransitDayNum, end, 2, 1);
			double bhuxTransitDayNum = (GlobalFunction.ActiveSet.DayNum - cntTransitDayNum) * 60d;
			double bhoxTransitDayNum = (cntJalmahaTransitDayNum - cntTransitDayNum) * 60d;
			// Remaining fraction times the lord's years from pn. Example: 45 of 60 units left with
			// 7 years gives 5.25, so 5 years, 3 months and 0 days, using months of 30 days rounded
			// to the nearest day.
			double longTransitDayNum = (bhoxTransitDayNum - bhuxTransitDayNum) * pn[(int) Astronomy.Modulo(naxNo, 9d)] / bhoxTransitDayNum;
			n[0] = (int) (longTransitDayNum);
			double nmt = (longTransitDayNum - n[0]) * 12;
			n[1] = (int) nmt;
			n[2] = (int) ((nmt - n[1]) * 30 + 0.50);
			return n;
		}

		public double[] GetKPBalanceDasha()
		{
			int[] pn3 = new int[13];
			double[] pv4 = new double[13];
			int maxser = 9;
			pn3[0] = 4;
			pn3[1] = 9;
			pn3[2] = 6;
			pn3[3] = 1;
			pn3[4] = 2;
			pn3[5] = 3;
			pn3[6] = 8;
			pn3[7] = 5;
			pn3[8] = 7;
			pn3[9] = 4;
			pv4[0] = 17;
			pv4[1] = 7;
			pv4[2] = 20;
			pv4[3] = 6;
			pv4[4] = 10;
			pv4[5] = 7;
			pv4[6] = 18;
			pv4[7] = 16;
			pv4[8] = 19;
			pv4[9] = 17;
			double moonCycleDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2], 120);
			// dblidx is the 1-based segment (1 to 9) within the 120-degree arc, the same as system
			// 0 of CalculateDasha.
			long dblidx = (long) (moonCycleDegree * 3 / 40) + 1 % maxser;
			double anlmn = dblidx * 40.0d / 3 - moonCycleDegree;
			// Example: Moon 125 gives dblidx 1 and 0.625 * 7 * 365.25 = 1597.97 days. The result
			// is then 4 years, 4 months and 15 days, with lord pn3[1] = 9 in slot 3.
			double entrdashavalue = anlmn * 3 / 40 * pv4[dblidx] * 365.25d;

			double[] retval;
			retval = new double[4];
		
			retval[0] = (long) (entrdashavalue / 365.25);
			double ymt = (long) (entrdashavalue / 365.25);
			ymt = entrdashavalue - (ymt * 365.25);
			retval[1] = (long) (ymt * 12 / 365.25);
			ymt -= (long) (ymt * 12 / 365.25) * 365.25d / 12;
			retval[2] = (long) ymt;
			retval[3] = pn3[dblidx];
			
			return retval;
		}
	}
}
