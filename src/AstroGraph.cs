/*
 * Builds a series of score points for a chart graph: for each date or time step it computes planet
 * positions, finds the current dasha lords, and adds weighted table lookups into a score of at
 * most 100. CalculateGraph is the entry point. It first loads the weight tables chosen by
 * GraphCategory and graphType, along with reference signs and nakshatras from
 * GlobalFunction.ActiveSet.PlanetDegree. FillGraphValues then steps from the cDOB date and, per
 * point, runs CalculatePlanetPositions, which fills astronomy.planetValues, and then
 * CalculateScore, which reads them. The shared score field is only ever added to by
 * CalculateScore, so it is reset before each point.
 */
using System;

namespace DallaRa
{
	
	public class AstroGraph
	{
		/// <summary>
		/// Share of the score given to the maha, antar and pratyantar dasha periods.
		/// LoadWeightTables sets 20/30/50, or 40/60/0 when graphType is 5, so the three add up to
		/// 100 either way.
		/// </summary>
		private float firstPeriodWeight;
		private float secondPeriodWeight;
		private float thirdPeriodWeight;
		
		/// <summary>
		/// Sign (1 to 12) and nakshatra (1 to 27) of each of the ten ActiveSet positions, indexed 0
		/// to 9. CalculateScore counts houses from planetSigns[0] and planetSigns[2], and
		/// nakshatras from planetNakshatras[2].
		/// </summary>
		private byte[] planetSigns;
		private byte[] planetNakshatras;
		private byte[] auxiliaryValues;
		/// <summary>
		/// Index 0 holds how many points were filled and indexes 1 onward hold the rounded scores.
		/// 32 slots leave room for at most 31 points.
		/// </summary>
		private byte[] graphValues;
		private DallaRa.DtType graphDate;
		private DallaRa.TmType graphTime;
		/// <summary>
		/// Per-planet switches and weights for indexes 1 to 9, copied from one row of the tables in
		/// LoadWeightTables.
		/// </summary>
		private byte[] planetEnabled;
		private float[] planetWeights;
		/// <summary>
		/// Lookups indexed by house 1 to 12, with slot 0 not read. They hold a signed adjustment
		/// that is multiplied by 10, and the scores for houses counted from planetSigns[0] and from
		/// planetSigns[2].
		/// </summary>
		private sbyte[] houseAdjustments;
		private byte[] lagnaHouseScores;
		private byte[] moonHouseScores;
		/// <summary>
		/// Indexed by nakshatra distance 1 to 9, with slot 0 not read.
		/// </summary>
		private byte[] nakshatraScores;
		
		/// <summary>
		/// Lords of the three dasha levels for the current graph date, taken from dashaValues[21]
		/// after each CalculateDasha call.
		/// </summary>
		private int mahaDashaLord;
		private int antarDashaLord;
		private int pratyantarDashaLord;
		
		
		
		public int GraphCategory;
		
		/// <summary>
		/// Running total built up by CalculateScore; FillGraphValues zeroes it before each point.
		/// </summary>
		private float score;
		private float previousScore;
		private int nakshatraDistance;
		
		/// <summary>
		/// Pairs of signs for planets 1 to 7, starting at index 1: planet p reads indexes 2p-1 and
		/// 2p, and a 0 in the second place means a single sign. For example, planet 3 reads 1 and
		/// 8, and planet 1 reads 5 only.
		/// </summary>
		private byte[] lordSigns = new byte[]{0, 5, 0, 4, 0, 1, 8, 3, 6, 9, 12, 2, 7, 10, 11};
		/// <summary>
		/// Point count and day step used when graphType is 3. The defaults give 15 points on days
		/// 1, 3, ..., 29.
		/// </summary>
		private int monthlyGraphNoOfDays = 15;
		private int addNoOfDaysInMonth = 2;
		
		
		
		/// <summary>
		/// Only the day, month and year of cDOB are read, as the starting date of every graph
		/// series.
		/// </summary>
		public DallaRa.DtType cDOB;
		public DallaRa.TmType cTOB;
		private Astronomy astronomy;
		private byte graphType;
		
		
		
		public AstroGraph()
		{
			this.planetSigns = new byte[10];
			this.planetNakshatras = new byte[10];
			this.auxiliaryValues = new byte[10];
			this.graphValues = new byte[32];
			
			this.planetEnabled = new byte[10];
			this.planetWeights = new float[10];
			this.houseAdjustments = new sbyte[13];
			this.lagnaHouseScores = new byte[13];
			this.moonHouseScores = new byte[13];
			this.nakshatraScores = new byte[10];
			this.cDOB = default(DallaRa.DtType);
			this.cTOB = default(DallaRa.TmType);
			this.astronomy = new Astronomy();
		}
		
		/// <summary>
		/// Parses the current local time into cTOB. The "HH:m:s" pattern gives a two-digit hour but
		/// minutes and seconds without leading zeros, e.g. 09:5:7. On any failure cTOB keeps its
		/// previous value.
		/// </summary>
		public void SetAGraphCurrentDateTime()
		{
			try
			{
				DateTime now = DateTime.Now;
				this.cTOB.StrToTmType(now.ToString("HH:m:s"));
				return;
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Fills astronomy.planetValues for the given date and time, which CalculateScore reads
		/// next. A positive OptAyanamsaIndex selects a custom ayanamsa computed from
		/// ActiveSet.DayNum rather than from this date's day count; otherwise ayanamsa plus
		/// nutation for the date is used. Errors are ignored, leaving earlier values in place.
		/// </summary>
		private void CalculatePlanetPositions(DallaRa.DtType date, DallaRa.TmType time)
		{
			try
			{
				double days = this.astronomy.Days(date, time);
				double ayanamsa;
				if (GlobalFunction.OptAyanamsaIndex > 0)
				{
					ayanamsa = this.astronomy.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
				}
				else
				{
					ayanamsa = this.astronomy.CalcAyanamsa(days) + this.astronomy.CalcNutation(days);
				}
				this.astronomy.CalcPlanetValues(time, days, ayanamsa);
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// SetPlanetSigns must run first, because it loads the tables and reference signs that
		/// every score in FillGraphValues depends on.
		/// </summary>
		internal void CalculateGraph()
		{
			this.SetPlanetSigns();
			this.FillGraphValues();
		}
		
		private void SetPlanetSigns()
		{
			try
			{
				this.LoadWeightTables();
				for (byte planet = 0; planet <= 9; planet += 1)
				{
					// A degree of 45 gives sign floor(1.5)+1 = 2 and nakshatra floor(3.375)+1 = 4,
					// since a nakshatra spans 40/3 degrees.
					this.planetSigns[(int)planet] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[(int)planet] / 30.0) + 1.0);
					this.planetNakshatras[(int)planet] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[(int)planet] * 3.0 / 40.0) + 1.0);
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Picks one row of each table and copies it into the fields read by CalculateScore. Planet
		/// rows are chosen by GraphCategory (1 to 3) and graphType (4, 5 or anything else), giving
		/// row 3*(category-1) plus 0, 1 or 2. House and nakshatra rows are chosen by category
		/// alone. A category outside 1 to 3 leaves row 0 for all of them.
		/// </summary>
		private void LoadWeightTables()
		{
			int tableIndex;
			try
			{
				tableIndex = 0;
				// In every row, a planet is enabled exactly where its weight in the matching row
				// of weightTable is nonzero, and each weight row adds up to 100.
				byte[][] enabledTable = new byte[][]
				{
				new byte[]
				{
					0,
					1,
					0,
					1,
					0,
					1,
					0,
					1,
					1,
					1
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					1,
					0,
					1,
					1,
					1
				},
				new byte[]
				{
					0,
					1,
					1,
					1,
					0,
					1,
					0,
					1,
					1,
					1
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					1,
					1,
					0,
					1,
					1,
					0
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					1,
					0,
					1,
					1,
					0
				},
				new byte[]
				{
					0,
					0,
					1,
					0,
					1,
					1,
					1,
					0,
					1,
					0
				},
				new byte[]
				{
					0,
					1,
					0,
					0,
					0,
					0,
					0,
					1,
					1,
					0
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					1,
					1,
					0
				},
				new byte[]
				{
					0,
					0,
					1,
					0,
					0,
					0,
					0,
					1,
					1,
					0
				}
				};
				byte[][] weightTable = new byte[][]
				{
				new byte[]
				{
					0,
					20,
					0,
					20,
					0,
					15,
					0,
					20,
					15,
					10
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					20,
					0,
					50,
					20,
					10
				},
				new byte[]
				{
					0,
					25,
					25,
					10,
					0,
					10,
					0,
					10,
					10,
					10
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					30,
					30,
					0,
					20,
					20,
					0
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					50,
					0,
					35,
					15,
					0
				},
				new byte[]
				{
					0,
					0,
					25,
					0,
					30,
					15,
					20,
					0,
					10,
					0
				},
				new byte[]
				{
					0,
					40,
					0,
					0,
					0,
					0,
					0,
					30,
					30,
					0
				},
				new byte[]
				{
					0,
					0,
					0,
					0,
					0,
					0,
					0,
					60,
					40,
					0
				},
				new byte[]
				{
					0,
					0,
					40,
					0,
					0,
					0,
					0,
					35,
					25,
					0
				}
				};
				// Signed house adjustments, one row per category. CalculateScore multiplies them
				// by 10, so each enabled planet moves the total by -20 to +20 before the final
				// division.
				sbyte[][] adjustmentTable = new sbyte[][]
				{
				new sbyte[]
				{
					0,
					2,
					0,
					-1,
					0,
					0,
					-2,
					0,
					-2,
					0,
					0,
					0,
					-2
				},
				new sbyte[]
				{
					0,
					0,
					2,
					0,
					0,
					0,
					0,
					0,
					-1,
					0,
					0,
					2,
					-2
				},
				new sbyte[]
				{
					0,
					2,
					0,
					0,
					2,
					2,
					0,
					-2,
					0,
					2,
					0,
					0,
					0
				}
				};
				byte[][] lagnaScoreTable = new byte[][]
				{
				new byte[]
				{
					0,
					10,
					8,
					2,
					5,
					10,
					1,
					5,
					0,
					10,
					10,
					10,
					3
				},
				new byte[]
				{
					0,
					5,
					10,
					5,
					10,
					8,
					3,
					5,
					3,
					8,
					8,
					10,
					0
				},
				new byte[]
				{
					0,
					8,
					8,
					5,
					10,
					10,
					3,
					5,
					0,
					10,
					7,
					8,
					3
				}
				};
				byte[][] moonScoreTable = new byte[][]
				{
				new byte[]
				{
					0,
					5,
					5,
					8,
					5,
					10,
					3,
					4,
					0,
					10,
					5,
					10,
					3
				},
				new byte[]
				{
					0,
					5,
					10,
					7,
					8,
					10,
					5,
					6,
					2,
					8,
					8,
					10,
					0
				},
				new byte[]
				{
					0,
					0,
					5,
					8,
					3,
					8,
					5,
					5,
					0,
					10,
					8,
					10,
					2
				}
				};
				byte[][] nakshatraScoreTable = new byte[][]
				{
				new byte[]
				{
					0,
					5,
					3,
					1,
					3,
					1,
					4,
					0,
					3,
					4
				},
				new byte[]
				{
					0,
					2,
					5,
					2,
					4,
					2,
					4,
					0,
					4,
					5
				},
				new byte[]
				{
					0,
					4,
					5,
					0,
					4,
					1,
					5,
					0,
					3,
					5
				}
				};
				if (this.GraphCategory == 1)
				{
					if (this.graphType == 4)
					{
						tableIndex = 0;
					}
					else if (this.graphType == 5)
					{
						tableIndex = 1;
					}
					else
					{
						tableIndex = 2;
					}
				}
				else if (this.GraphCategory == 2)
				{
					if (this.graphType == 4)
					{
						tableIndex = 3;
					}
					else if (this.graphType == 5)
					{
						tableIndex = 4;
					}
					else
					{
						tableIndex = 5;
					}
				}
				else if (this.GraphCategory == 3)
				{
					if (this.graphType == 4)
					{
						tableIndex = 6;
					}
					else if (this.graphType == 5)
					{
						tableIndex = 7;
					}
					else
					{
						tableIndex = 8;
					}
				}
				for (int i = 0; i <= 9; i++)
				{
					this.planetEnabled[i] = enabledTable[tableIndex][i];
					this.planetWeights[i] = (float)weightTable[tableIndex][i];
				}
				// When the category is none of these, tableIndex keeps its earlier value, which is
				// 0 from the first selection.
				if (this.GraphCategory == 1)
				{
					tableIndex = 0;
				}
				else if (this.GraphCategory == 2)
				{
					tableIndex = 1;
				}
				else if (this.GraphCategory == 3)
				{
					tableIndex = 2;
				}
				for (int i = 0; i <= 12; i++)
				{
					this.houseAdjustments[i] = adjustmentTable[tableIndex][i];
					this.lagnaHouseScores[i] = lagnaScoreTable[tableIndex][i];
					this.moonHouseScores[i] = moonScoreTable[tableIndex][i];
				}
				for (int i = 0; i <= 9; i++)
				{
					this.nakshatraScores[i] = nakshatraScoreTable[tableIndex][i];
				}
				if (this.graphType == 5)
				{
					this.firstPeriodWeight = 40f;
					this.secondPeriodWeight = 60f;
					this.thirdPeriodWeight = 0f;
				}
				else
				{
					this.firstPeriodWeight = 20f;
					this.secondPeriodWeight = 30f;
					this.thirdPeriodWeight = 50f;
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Adds this point's contributions to score: three dasha periods, transit house and
		/// nakshatra lookups for the enabled planets, and house adjustments. It then divides by 3
		/// and caps the result at 100. Positions come from astronomy.planetValues, while houses are
		/// counted from the planetSigns set by SetPlanetSigns.
		/// </summary>
		private void CalculateScore()
		{
			try
			{
				Dashas dashas = new Dashas();
				int savedWeight = 0;
				double[] degrees = new double[10];
				short[] signs = new short[10];
				short[] nakshatras = new short[10];
				int planet;
				// Positions for the current graph date and time, split into sign 1 to 12 and
				// nakshatra 1 to 27 the same way as in SetPlanetSigns.
				for (planet = 0; planet <= 9; planet++)
				{
					degrees[planet] = this.astronomy.planetValues[planet];
					signs[planet] = (short)(Math.Floor(degrees[planet] / 30.0) + 1.0);
					nakshatras[planet] = (short)(Math.Floor(degrees[planet] * 3.0 / 40.0) + 1.0);
				}
				// The same Dashas object runs three times, at levels 2, 3 and 4, and the lord of
				// each level is read from dashaValues[21]. targetDay uses graphDate with the
				// ActiveSet time.
				dashas.LoadBirthPosition(ref this.astronomy);
				dashas.dashaSystem = 0;
				dashas.pageOffset = 0;
				dashas.dashaLevel = 2;
				dashas.targetDay = this.astronomy.Days(this.graphDate, GlobalFunction.ActiveSet.TOB);
				dashas.CalculateDasha();
				this.mahaDashaLord = (int)dashas.dashaValues[21];
				dashas.dashaLevel = 3;
				dashas.CalculateDasha();
				this.antarDashaLord = (int)dashas.dashaValues[21];
				dashas.dashaLevel = 4;
				dashas.CalculateDasha();
				this.pratyantarDashaLord = (int)dashas.dashaValues[21];
				float divisor;
				float slot;
				int distance;
				int house;
				// A lord from 1 to 7 earns the lord-sign part below at weight/20 plus its
				// placement at weight/20. Other lords get only the placement, at weight/10, so
				// each period adds on the same scale. Example with category 1, firstPeriodWeight
				// 20, planetSigns[0] = 1 and lord 3: its signs 1 and 8 are houses 1 and 8, adding
				// 10*0.5 + 0*0.5 = 5.
				if (this.mahaDashaLord <= 7)
				{
					divisor = 20f;
					this.previousScore = this.score;
					for (planet = 1; planet <= 7; planet++)
					{
						if (this.mahaDashaLord == planet)
						{
							// slot is the first index of this planet's pair in lordSigns.
							slot = (float)(1 + (planet - 1) * 2);
							distance = (int)this.lordSigns[(int)slot] - (int)this.planetSigns[0];
							// Houses count from planetSigns[0] as house 1, so a distance of d
							// signs maps to house (d mod 12) + 1.
							house = (int)Astronomy.Modulo((double)distance, 12.0) + 1;
							if (this.lordSigns[(int)slot + 1] == 0)
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.firstPeriodWeight / 20f);
							}
							else
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.firstPeriodWeight / 40f);
								distance = (int)this.lordSigns[(int)slot + 1] - (int)this.planetSigns[0];
								distance = (int)Astronomy.Modulo((double)distance, 12.0);
								this.score += (float)this.lagnaHouseScores[distance + 1] * (this.firstPeriodWeight / 40f);
							}
							break;
						}
					}
				}
				else
				{
					divisor = 10f;
				}
				this.previousScore = this.score;
				// Placement of the lord itself: the house of its own planetSigns entry.
				distance = (int)this.planetSigns[this.mahaDashaLord] - (int)this.planetSigns[0];
				this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)distance, 12.0) + 1] * this.firstPeriodWeight / divisor;
				// The antar period repeats the maha steps using secondPeriodWeight.
				if (this.antarDashaLord <= 7)
				{
					divisor = 20f;
					this.previousScore = this.score;
					for (planet = 1; planet <= 7; planet++)
					{
						if (this.antarDashaLord == planet)
						{
							slot = (float)(1 + (planet - 1) * 2);
							distance = (int)this.lordSigns[(int)slot] - (int)this.planetSigns[0];
							house = (int)Astronomy.Modulo((double)distance, 12.0) + 1;
							if (this.lordSigns[(int)slot + 1] == 0)
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.secondPeriodWeight / 20f);
							}
							else
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.secondPeriodWeight / 40f);
								distance = (int)this.lordSigns[(int)slot + 1] - (int)this.planetSigns[0];
								this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)distance, 12.0) + 1] * (this.secondPeriodWeight / 40f);
							}
							break;
						}
					}
				}
				else
				{
					divisor = 10f;
				}
				this.previousScore = this.score;
				this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)(this.planetSigns[this.antarDashaLord] - (int)this.planetSigns[0]), 12.0) + 1] * this.secondPeriodWeight / divisor;
				// The pratyantar period uses thirdPeriodWeight, which is 0 when graphType is 5, so
				// this level then adds nothing.
				if (this.pratyantarDashaLord <= 7)
				{
					divisor = 20f;
					this.previousScore = this.score;
					for (planet = 1; planet <= 7; planet++)
					{
						if (this.pratyantarDashaLord == planet)
						{
							slot = (float)(1 + (planet - 1) * 2);
							distance = (int)this.lordSigns[(int)slot] - (int)this.planetSigns[0];
							house = (int)(Astronomy.Modulo((double)distance, 12.0) + 1.0);
							if (this.lordSigns[(int)slot + 1] == 0)
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.thirdPeriodWeight / 20f);
							}
							else
							{
								this.score += (float)this.lagnaHouseScores[house] * (this.thirdPeriodWeight / 40f);
								this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)((int)this.lordSigns[(int)slot + 1] - (int)this.planetSigns[0]), 12.0) + 1] * (this.thirdPeriodWeight / 40f);
							}
							break;
						}
					}
				}
				else
				{
					divisor = 10f;
				}
				this.previousScore = this.score;
				distance = (int)this.planetSigns[this.pratyantarDashaLord] - (int)this.planetSigns[0];
				this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)distance, 12.0) + 1] * this.thirdPeriodWeight / divisor;
				// Each enabled planet adds its lagna house score at weight/10 and its house score
				// from planetSigns[2] at weight/20. When graphType is 1, the lord that
				// Astronomy.RLord gives for the current sign of position 0 is scored with weight
				// 50, even if it is disabled.
				int weightReplaced = 0;
				for (planet = 1; planet <= 9; planet++)
				{
					if (planet == (int)Astronomy.RLord((byte)signs[0]) && this.graphType == 1)
					{
						savedWeight = (int)this.planetWeights[planet];
						this.planetWeights[planet] = 50f;
						weightReplaced = 1;
					}
					else if (this.planetEnabled[planet] == 0)
					{
						continue;
					}
					this.previousScore = this.score;
					this.score += (float)this.lagnaHouseScores[(int)Astronomy.Modulo((double)(signs[planet] - (int)this.planetSigns[0]), 12.0) + 1] * this.planetWeights[planet] / 10f;
					this.previousScore = this.score;
					this.score += (float)this.moonHouseScores[(int)Astronomy.Modulo((double)(signs[planet] - (int)this.planetSigns[2]), 12.0) + 1] * this.planetWeights[planet] / 20f;
				}
				// planetWeights persists across points, so the temporary 50 is put back here;
				// otherwise later points would keep it.
				if (weightReplaced == 1)
				{
					this.planetWeights[(int)Astronomy.RLord((byte)signs[0])] = savedWeight;
					weightReplaced = 0;
				}
				weightReplaced = 0;
				for (planet = 1; planet <= 9; planet++)
				{
					if (planet == (int)Astronomy.RLord((byte)signs[0]) && this.graphType == 1)
					{
						savedWeight = (int)this.planetWeights[planet];
						this.planetWeights[planet] = 50f;
						weightReplaced = 1;
					}
					else if (this.planetEnabled[planet] == 0)
					{
						continue;
					}
					// Distance in nakshatras from planetNakshatras[2], folded into 1 to 9. For
					// example, nakshatra 12 against 5 gives 7 mod 9 + 1 = 8, and row 0 then adds
					// 3*weight/10.
					this.nakshatraDistance = (int)(Astronomy.Modulo((double)(nakshatras[planet] - (int)this.planetNakshatras[2]), 9.0) + 1.0);
					this.previousScore = this.score;
					this.score += (float)this.nakshatraScores[this.nakshatraDistance] * this.planetWeights[planet] / 10f;
				}
				if (weightReplaced == 1)
				{
					this.planetWeights[(int)Astronomy.RLord((byte)signs[0])] = savedWeight;
					weightReplaced = 0;
				}
				// Disabled planets are skipped here, with no weight override.
				for (planet = 1; planet <= 9; planet++)
				{
					if (this.planetEnabled[planet] != 0)
					{
						this.previousScore = this.score;
						this.score += (float)(this.houseAdjustments[(int)Astronomy.Modulo((double)(signs[planet] - (int)this.planetSigns[0]), 12.0) + 1] * 10);
					}
				}
				// The cap at 100 comes before the reduction of 10 for category 2 with graphType 5,
				// so the score can end up negative; FillGraphValues raises negatives to 0.
				this.score /= 3f;
				if ((double)this.score > 100.0)
				{
					this.score = 100f;
				}
				if (this.GraphCategory == 2 && this.graphType == 5)
				{
					this.score -= 10f;
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Number of points for graphType 3. graphValues has room for 31 points after the count in
		/// index 0.
		/// </summary>
		public int SetMonthlyGraphNoOfDays
		{
			get
			{
				return this.monthlyGraphNoOfDays;
			}
			set
			{
				this.monthlyGraphNoOfDays = value;
			}
		}
		
		/// <summary>
		/// Day step between points for graphType 3.
		/// </summary>
		public int SetAddNoOfDaysInMonth
		{
			get
			{
				return this.addNoOfDaysInMonth;
			}
			set
			{
				this.addNoOfDaysInMonth = value;
			}
		}
		
		/// <summary>
		/// Fills graphValues for the series chosen by graphType, starting from cDOB's date at
		/// 12:00:00. Each point zeroes score, computes positions, scores them, raises negatives to
		/// 0 and stores the ceiling, so 42.1 is stored as 43. An exception ends filling and keeps
		/// any entries already written.
		/// </summary>
		private void FillGraphValues()
		{
			try
			{
				this.graphTime.Hour = 12;
				this.graphTime.Minute = 0;
				this.graphTime.Second = 0;
				this.graphDate.Day = this.cDOB.Day;
				this.graphDate.Month = this.cDOB.Month;
				this.graphDate.Year = this.cDOB.Year;
				// graphType 1: 12 points on the same date, starting at hour 6 and adding 2 hours
				// per point.
				if (this.graphType == 1)
				{
					this.graphTime.Hour = 6;
					this.graphValues[0] = 12;
					for (int i = 1; i <= 12; i++)
					{
						this.score = 0f;
						this.CalculatePlanetPositions(this.graphDate, this.graphTime);
						this.CalculateScore();
						if ((double)this.score < 0.0)
						{
							this.score = 0f;
						}
						this.graphValues[i] = (byte)Math.Ceiling((double)this.score);
						this.graphTime.Hour = this.graphTime.Hour + 2;
					}
				}
				// graphType 2: 7 consecutive days.
				if (this.graphType == 2)
				{
					this.graphValues[0] = 7;
					for (int i = 1; i <= 7; i++)
					{
						this.score = 0f;
						this.CalculatePlanetPositions(this.graphDate, this.graphTime);
						this.CalculateScore();
						if ((double)this.score < 0.0)
						{
							this.score = 0f;
						}
						this.graphValues[i] = (byte)Math.Ceiling((double)this.score);
						this.graphDate = this.astronomy.AddDaystoDate(this.graphDate, 1);
					}
				}
				// graphType 3: from day 1 of the month, monthlyGraphNoOfDays points spaced
				// addNoOfDaysInMonth days apart.
				if (this.graphType == 3)
				{
					this.graphDate.Day = 1;
					this.graphValues[0] = (byte)this.monthlyGraphNoOfDays;
					for (int i = 1; i <= this.monthlyGraphNoOfDays; i++)
					{
						this.score = 0f;
						this.CalculatePlanetPositions(this.graphDate, this.graphTime);
						this.CalculateScore();
						if ((double)this.score < 0.0)
						{
							this.score = 0f;
						}
						this.graphValues[i] = (byte)Math.Ceiling((double)this.score);
						this.graphDate = this.astronomy.AddDaystoDate(this.graphDate, this.addNoOfDaysInMonth);
					}
				}
				// graphType 4: 12 monthly points on day 15. Adding the current month's length,
				// from the daysInMonth table that GregorianCalendar fills for the year, moves to
				// day 15 of the next month; e.g. 15 January plus 31 days is 15 February.
				if (this.graphType == 4)
				{
					this.graphDate.Day = 15;
					this.graphValues[0] = 12;
					for (int i = 1; i <= 12; i++)
					{
						this.score = 0f;
						this.CalculatePlanetPositions(this.graphDate, this.graphTime);
						this.CalculateScore();
						if ((double)this.score < 0.0)
						{
							this.score = 0f;
						}
						this.graphValues[i] = (byte)Math.Ceiling((double)this.score);
						this.astronomy.GregorianCalendar(this.graphDate.Year);
						int daysInMonth = this.astronomy.daysInMonth[this.graphDate.Month];
						this.graphDate = this.astronomy.AddDaystoDate(this.graphDate, daysInMonth);
					}
				}
				// graphType 5: 10 yearly points on 1 July, starting in cDOB's year.
				if (this.graphType == 5)
				{
					this.graphDate.Day = 1;
					this.graphDate.Month = 7;
					this.graphValues[0] = 10;
					for (int i = 1; i <= 10; i++)
					{
						this.score = 0f;
						this.CalculatePlanetPositions(this.graphDate, this.graphTime);
						this.CalculateScore();
						if ((double)this.score < 0.0)
						{
							this.score = 0f;
						}
						this.graphValues[i] = (byte)Math.Ceiling((double)this.score);
						this.graphDate.Year++;
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
