/*
 * Detects yoga combinations in the active chart and records each match as a numeric id plus a
 * comma-separated list of planet numbers. CallYogaCalc runs CalcGeneralYogas, CalcHouseYogas and
 * CalcHouseYogasFurther in that order. The first pass builds the per-chart tables that the other
 * two read: housePos, placement, navamsaSign, panchamsaSign, navamsaDignity and the bhavas, so the
 * later passes must not run on their own before it. Each rule loads the shared scratch arrays
 * listA to listD, houseSet and houseSet2, narrows them with filter helpers that move matches to
 * the front and return a count, and passes a hit to AddYoga, which offsets the id by the current
 * yogaGroup. The collected ids then go to the prediction database for display names, and
 * CallYogaPrediction fetches the details of one entry by its index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DallaRa;

/// <summary>
/// Holds one chart's derived tables and the scratch arrays that every rule overwrites, so two calls
/// running at once on one instance would interleave writes to the same arrays.
/// </summary>
public class Yogas
{
	/// <summary>
	/// House of each chart point, counted from the ascendant's sign, 1 to 12. Index 0 is the
	/// ascendant and always comes out as 1; indices 1 to 9 are the planets. Every house-based
	/// helper indexes this array directly by planet number, so CalcGeneralYogas must fill it before
	/// any rule runs.
	/// </summary>
	internal sbyte[] housePos;

	/// <summary>
	/// Dignity code for each planet, written by Teva.GetPlacement. The helpers treat the codes only
	/// as numbers: IsExalted tests 1, IsOwnSign tests 3, IsFriendly tests 4, AllInEnemySign tests 6
	/// and IsDebilitated tests 7. The Dignified filters also accept 2.
	/// </summary>
	private byte[] placement;

	/// <summary>
	/// Navamsa sign, 1 to 12, of each point, with index 0 for the ascendant. It is derived from
	/// longitude × 9 / 30. FillNavamsaDignity, FilterVargottama, NavamsaLord and the navamsa-house
	/// helpers read it.
	/// </summary>
	private sbyte[] navamsaSign;

	/// <summary>
	/// Panchamsa sign of each point; the general rule with id 97 compares it with the rasi sign.
	/// </summary>
	private sbyte[] panchamsaSign;

	/// <summary>
	/// Per-planet value that FillNavamsaDignity picks from its table. Rules compare it with 3, test
	/// it above 5 or test it below 5.
	/// </summary>
	private sbyte[] navamsaDignity;

	/// <summary>
	/// Group number that AddYoga reads to offset each id. Every pass sets it before its rules;
	/// CalcGeneralYogas sets it to 1, which adds nothing.
	/// </summary>
	private sbyte yogaGroup;

	/// <summary>
	/// First scratch planet list, shared by all rules and reloaded before each one. The filters
	/// compact it in place, so only the first count entries a filter returns are meaningful; the
	/// tail keeps older values.
	/// </summary>
	private sbyte[] listA;

	/// <summary>
	/// Second scratch list. CollectStrongPlanets and StrongestPlanet also write their results here,
	/// replacing whatever a rule had stored.
	/// </summary>
	private sbyte[] listB;

	/// <summary>
	/// Third scratch list. CollectAspects resets it to 1..9 and writes its hits here.
	/// CheckLordExchange replaces it with a new 12-entry array, which stays in place for the rules
	/// that follow.
	/// </summary>
	private sbyte[] listC;

	/// <summary>
	/// Fourth scratch list, read only in CalcHouseYogasFurther. That pass reallocates all four
	/// lists at nine entries, and the shorter arrays remain for any later call on the same
	/// instance.
	/// </summary>
	private sbyte[] listD;

	/// <summary>
	/// Scratch list of houses or signs for the current rule. ShiftHouses rebases it in place, so a
	/// rule that has shifted it must reload it before using it again.
	/// </summary>
	private sbyte[] houseSet;

	/// <summary>
	/// Second house list, for rules that need two house sets at the same time.
	/// </summary>
	private sbyte[] houseSet2;

	/// <summary>
	/// Fixed rows of planets, houses and signs, indexed by rule. No rule here reads a null row, and
	/// rules copy rows out with CopyTo before the filters change the copies.
	/// </summary>
	private readonly sbyte[][] groupTable;

	/// <summary>
	/// The four angular houses; rules pass them with a count of 4.
	/// </summary>
	private readonly sbyte[] kendraHouses;

	/// <summary>
	/// Houses 1, 5 and 9, passed with a count of 3.
	/// </summary>
	private readonly sbyte[] trikonaHouses;

	/// <summary>
	/// Houses 6, 8 and 12, which the kendra and lord rules keep lords out of or look for.
	/// </summary>
	private readonly sbyte[] dusthanaHouses;

	/// <summary>
	/// Every house except 6, 8 and 12, passed with a count of 9 when a lord must stand outside
	/// those three.
	/// </summary>
	private readonly sbyte[] nonDusthanaHouses;

	/// <summary>
	/// Sun, Mars, Saturn, Rahu and Ketu as planet numbers. The same array instance is row 49 of
	/// groupTable. It is only read through CopyTo, so no rule changes it.
	/// </summary>
	private readonly sbyte[] malefics;

	/// <summary>
	/// Moon, Mercury, Jupiter and Venus: the same four planets that IsNaturalBenefic and
	/// ConjunctBenefic build locally.
	/// </summary>
	private readonly sbyte[] benefics;

	/// <summary>
	/// Planet numbers used to index housePos, placement and the ActiveSet arrays. Many rules use
	/// the same numbers as bare literals, so the two must stay in step.
	/// </summary>
	private readonly sbyte sun;

	private readonly sbyte moon;

	private readonly sbyte mars;

	private readonly sbyte mercury;

	private readonly sbyte jupiter;

	private readonly sbyte venus;

	private readonly sbyte saturn;

	private readonly sbyte rahu;

	private readonly sbyte ketu;

	/// <summary>
	/// Sign numbers, compared with ActiveSet.Rasi values.
	/// </summary>
	private readonly sbyte aries;

	private readonly sbyte taurus;

	private readonly sbyte gemini;

	private readonly sbyte cancer;

	private readonly sbyte leo;

	private readonly sbyte virgo;

	private readonly sbyte libra;

	private readonly sbyte scorpio;

	private readonly sbyte sagittarius;

	private readonly sbyte capricorn;

	private readonly sbyte aquarius;

	private readonly sbyte pisces;

	/// <summary>
	/// Supplies the bhava middles. CalcGeneralYogas fills it from the 1st and 10th cusps, and
	/// IsInBhavaNavamsa reads it later in CalcHouseYogasFurther.
	/// </summary>
	private House_KP houseKp;

	/// <summary>
	/// Ids of the yogas found, after the group offset, in the order they were detected. Index i
	/// here matches index i of YogaPlanetArr and is the serial number that CallYogaPrediction
	/// takes.
	/// </summary>
	internal List<ushort> yogaIds;

	/// <summary>
	/// Comma-separated planet numbers for each yoga found; AddYoga keeps this list parallel to
	/// yogaIds.
	/// </summary>
	public List<string> YogaPlanetArr;

	/// <summary>
	/// Display names returned by the prediction database for the current id list.
	/// </summary>
	internal List<string> yogaNames;

	/// <summary>
	/// The ids in yogaIds joined with commas; CallYogaCalc rebuilds it on each call.
	/// </summary>
	internal string yogaIdList;

	/// <summary>
	/// Static, so the id chosen by the latest CallYogaPrediction is shared by every instance.
	/// </summary>
	internal static short selectedYogaId;

	// Planets 1 Sun .. 9 Ketu, signs 1 Aries .. 12 Pisces. groupTable's rows are the planet, house or sign sets that
	// the rules below copy, each as long as the count its rule passes; where a rule names its planets (13, 14, 19, 20)
	// or its kind is plain (10, 11, 25, 33-41, 58), the row follows it, and the other rows are inferred from their rules.
	public Yogas()
	{
		sun = 1; moon = 2; mars = 3; mercury = 4; jupiter = 5; venus = 6; saturn = 7; rahu = 8; ketu = 9;
		aries = 1; taurus = 2; gemini = 3; cancer = 4; leo = 5; virgo = 6; libra = 7; scorpio = 8; sagittarius = 9; capricorn = 10; aquarius = 11; pisces = 12;
		kendraHouses = new sbyte[] { 1, 4, 7, 10 };
		trikonaHouses = new sbyte[] { 1, 5, 9 };
		dusthanaHouses = new sbyte[] { 6, 8, 12 };
		nonDusthanaHouses = new sbyte[] { 1, 2, 3, 4, 5, 7, 9, 10, 11 };
		malefics = new sbyte[] { 1, 3, 7, 8, 9 };
		benefics = new sbyte[] { 2, 4, 5, 6 };
		// One array instance referenced by rows 8, 46, 47 and 50. Rules only copy these rows out,
		// so the shared array is never written.
		sbyte[] kendraTrikona = { 1, 4, 7, 10, 5, 9 };
		groupTable = new sbyte[][]
		{
			// 0-9: houses holding all planets (yogas 6-15): five or six signs in a row from the 1st, 4th, 7th, 10th, 2nd, 5th, 8th, 11th, then the kendras with the trikonas and the dusthanas with the 3rd, 2nd and 11th
			new sbyte[] { 1, 2, 3, 4, 5 }, new sbyte[] { 4, 5, 6, 7, 8 }, new sbyte[] { 7, 8, 9, 10, 11 }, new sbyte[] { 10, 11, 12, 1, 2 },
			new sbyte[] { 2, 3, 4, 5, 6 }, new sbyte[] { 5, 6, 7, 8, 9 }, new sbyte[] { 8, 9, 10, 11, 12 }, new sbyte[] { 11, 12, 1, 2, 3 },
			kendraTrikona, new sbyte[] { 2, 3, 6, 8, 11, 12 },
			new sbyte[] { 3, 4, 5, 6, 7, 8, 9 },    // 10: the planets but the Sun and the Moon
			new sbyte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 },    // 11: all planets
			null,
			new sbyte[] { 2, 7, 1, 5 },    // 13: yoga 23's planets
			new sbyte[] { 7, 2, 3, 4, 5 },    // 14: yoga 24's
			new sbyte[] { 3, 6, 10, 11, 1, 7 },    // 15: houses of the malefics in yoga 56
			new sbyte[] { 1, 4, 7 },    // 16: houses of the other planets in yoga 57
			new sbyte[] { 5, 2, 6 },    // 17: Jupiter, Moon, Venus in the 3rd, 9th and 5th from Mars (yoga 75)
			new sbyte[] { 3, 5, 2 },    // 18: yoga 75's planets
			new sbyte[] { 5, 1, 7, 2, 3, 4 },    // 19: yoga 80's planets
			new sbyte[] { 7, 1, 6, 3, 2, 4 },    // 20: yoga 88's
			new sbyte[] { 3, 6, 10, 11 },    // 21: upachaya houses (yoga 132)
			null,
			new sbyte[] { 1, 5, 9, 10 },    // 23: houses of yoga 134
			null,
			new sbyte[] { 1, 3, 5, 7, 9, 11 },    // 25: odd signs
			new sbyte[] { 4, 7, 10 },    // 26: kendras from the Moon
			new sbyte[] { 6, 7, 8, 1 },    // 27: houses of the benefics from the Lagna or the Moon
			new sbyte[] { 6, 8, 12 }, new sbyte[] { 8, 6, 12 },    // 28, 29: dusthanas
			null, null, null,
			new sbyte[] { 1, 2, 3, 4, 5, 6, 7 },    // 33: Sun to Saturn, and houses 1 to 7
			new sbyte[] { 1, 2, 3, 4, 5, 6, 7 },    // 34
			new sbyte[] { 1, 2, 3, 4 }, new sbyte[] { 4, 5, 6, 7 }, new sbyte[] { 7, 8, 9, 10 },    // 35-37: four houses in a row
			new sbyte[] { 4, 7, 10 }, new sbyte[] { 7, 10, 1 }, new sbyte[] { 10, 1, 4 },    // 38-40: three kendras in a row
			new sbyte[] { 3, 4, 5, 6, 7 },    // 41: Mars to Saturn
			null, null,
			new sbyte[] { 1, 2, 4, 6 },    // 44: yoga 675's planets
			null,
			kendraTrikona, kendraTrikona,    // 46, 47
			null,
			malefics,    // 49
			kendraTrikona,    // 50
			new sbyte[] { 1, 4, 7, 10, 5 },    // 51: houses no malefic holds (yoga 65)
			null, null,
			new sbyte[] { 6, 8, 12, 3 }, new sbyte[] { 6, 8, 12 },    // 54, 55
			null, null,
			new sbyte[] { 2, 3, 4, 5, 6, 7, 8, 9 },    // 58: all planets but the Sun
			null,
			new sbyte[] { 2, 3, 4, 5, 6, 7, 8, 9 }    // 60
		};
		// Thirteen slots: index 0 holds the ascendant and 1 to 9 the planets, leaving room for the
		// extra indices that housePos is filled for.
		housePos = new sbyte[13];
		placement = new byte[13];
		navamsaSign = new sbyte[13];
		panchamsaSign = new sbyte[13];
		navamsaDignity = new sbyte[13];
		// Twenty slots, more than the nine planets or twelve houses any rule loads at once.
		listA = new sbyte[20];
		listB = new sbyte[20];
		listC = new sbyte[20];
		listD = new sbyte[20];
		houseSet = new sbyte[20];
		houseSet2 = new sbyte[20];
		houseKp = new House_KP();
		yogaIds = new List<ushort>();
		YogaPlanetArr = new List<string>();
		yogaNames = new List<string>();
	}

	/// <summary>
	/// For each planet 1 to 9, copies that planet's twelve-entry row of the table into row and
	/// stores the entry at the planet's navamsa sign minus one. index keeps running across planets,
	/// so planet p reads table[12·(p−1) + navamsaSign[p] − 1]; planet 3 with navamsa sign 5 reads
	/// table[28]. navamsaSign must already be filled. A navamsa sign of 0 makes row[-1] throw; the
	/// catch then ends the loop, and the later planets keep their earlier values.
	/// </summary>
	private void FillNavamsaDignity(ref sbyte[] dignity)
	{
		try
		{
			sbyte[] row = new sbyte[12];
			sbyte[] table = new sbyte[]
			{
				1, 6, 5, 4, 3, 5, 7, 4, 4, 6, 6, 4,
				5, 1, 4, 3, 4, 4, 5, 7, 5, 5, 5, 5,
				3, 5, 6, 7, 4, 6, 5, 3, 4, 1, 5, 4,
				5, 4, 3, 6, 4, 1, 4, 5, 5, 5, 5, 7,
				4, 6, 6, 1, 4, 6, 6, 4, 3, 7, 5, 3,
				5, 3, 4, 6, 6, 7, 3, 5, 5, 4, 4, 1,
				7, 4, 4, 6, 6, 4, 1, 6, 5, 3, 3, 5,
				6, 4, 1, 6, 6, 2, 4, 6, 7, 4, 4, 5,
				4, 5, 7, 4, 6, 6, 5, 4, 1, 6, 6, 2
			};
			int index = 0;
			for (sbyte planet = 1; planet <= 9; planet++)
			{
				dignity[planet] = 0;
				for (sbyte sign = 0; sign <= 11; sign++)
				{
					row[sign] = table[index];
					index++;
				}
				dignity[planet] = row[navamsaSign[planet] - 1];
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Decides whether a planet casts an aspect on a house the given distance from its own.
	/// distance is inclusive: 1 is the planet's own house and 7 the opposite house, and both count
	/// for every planet. Planet 3 adds 4 and 8, planets 5, 8 and 9 add 5 and 9, and planet 7 adds 3
	/// and 10. Callers compute distance as (target house − planet house) mod 12 + 1, so Saturn in
	/// house 2 looking at house 4 gives 3, which returns true.
	/// </summary>
	private static bool HasAspect(sbyte planet, sbyte distance)
	{
		if (distance == 7 || distance == 1)
		{
			return true;
		}
		if (planet == 3 && (distance == 4 || distance == 8))
		{
			return true;
		}
		if ((planet == 5 || planet == 8 || planet == 9) && (distance == 5 || distance == 9))
		{
			return true;
		}
		return planet == 7 && (distance == 3 || distance == 10);
	}

	/// <summary>
	/// True for placement code 1 or 3, the two values that IsExalted and IsOwnSign test.
	/// </summary>
	private bool IsExaltedOrOwn(sbyte planet)
	{
		if (placement[planet] == 3)
		{
			return true;
		}
		if (placement[planet] == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each planet counts at most once, because the inner loop stops at its first matching house.
	/// The result is therefore true exactly when every one of the first count planets sits in one
	/// of the first houseCount houses. A count of 0 returns true. planets holds planet numbers that
	/// index housePos directly.
	/// </summary>
	private bool AllInHouses(sbyte[] planets, sbyte count, sbyte[] houses, sbyte houseCount)
	{
		byte matched = 0;
		bool result = false;
		try
		{
			for (byte i = 0; i < count; i++)
			{
				for (byte j = 0; j < houseCount; j++)
				{
					if (housePos[planets[i]] == houses[j])
					{
						matched++;
						break;
					}
				}
			}
			if (matched == count)
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Rebases house numbers so they count from the planet's house instead of the ascendant: each
	/// entry h becomes (h + house − 2) mod 12 + 1. With the Moon in house 4, the 10th from it is
	/// (10 + 2) mod 12 + 1 = 1. It rewrites houses in place, so a list must be shifted only once
	/// per load.
	/// </summary>
	private void ShiftHouses(sbyte planet, ref sbyte[] houses, sbyte count)
	{
		short offset = housePos[planet];
		for (short i = 0; i < count; i++)
		{
			short house = houses[i];
			houses[i] = (sbyte)(Astronomy.Modulo(house + (offset - 2), 12.0) + 1.0);
		}
	}

	/// <summary>
	/// Keeps, in their original order, the planets that stand in any listed house, compacts them to
	/// the front of planets and returns how many there are. Entries after the count are left
	/// unchanged. If an exception is thrown, the count reached so far is returned.
	/// </summary>
	private sbyte FilterByHouses(ref sbyte[] planets, short count, sbyte[] houses, sbyte houseCount)
	{
		sbyte found = 0;
		try
		{
			for (sbyte i = 0; i < count; i++)
			{
				sbyte planet = planets[i];
				for (sbyte j = 0; j < houseCount; j++)
				{
					sbyte house = houses[j];
					if (housePos[planet] == house)
					{
						planets[found] = planet;
						found++;
						break;
					}
				}
			}
		}
		catch (Exception)
		{
		}
		return found;
	}

	/// <summary>
	/// Puts into target the union of target[0..count) and extra[0..extraCount), with duplicates
	/// dropped and target's entries first, and stores its length in total. extra is used as
	/// workspace: its first combined entries are overwritten, so callers lose what it held.
	/// Example: target {5,2} and extra {2,7} give missing {7}; extra becomes {5,2,7}, target
	/// {5,2,7}, total 3. The second pass also removes duplicates already inside target. If extra is
	/// too short for the combined list, the catch leaves total unchanged.
	/// </summary>
	private void MergeUnique(ref sbyte[] target, short count, sbyte[] extra, short extraCount, ref sbyte total)
	{
		try
		{
			sbyte[] missing = new sbyte[extraCount];
			sbyte missingCount = 0;
			for (sbyte j = 0; j < extraCount; j++)
			{
				sbyte present = 0;
				for (sbyte i = 0; i < count; i++)
				{
					if (extra[j] == target[i])
					{
						present = 1;
						break;
					}
				}
				if (present == 0)
				{
					missing[missingCount] = extra[j];
					missingCount++;
				}
			}
			sbyte combined = (sbyte)(count + missingCount);
			for (sbyte i = 0; i < count; i++)
			{
				extra[i] = target[i];
			}
			sbyte m = 0;
			for (sbyte k = (sbyte)count; k < combined; k++)
			{
				extra[k] = missing[m];
				m++;
			}
			bool duplicate = false;
			sbyte unique = 0;
			target[unique] = extra[0];
			unique++;
			for (sbyte i = 1; i < combined; i++)
			{
				duplicate = false;
				for (sbyte k = 0; k < unique; k++)
				{
					if (target[k] == extra[i])
					{
						duplicate = true;
					}
				}
				if (!duplicate)
				{
					target[unique] = extra[i];
					unique++;
				}
			}
			total = unique;
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// True when every listed planet and every planet in others stands in the house of planets[0].
	/// It reads planets[0] even when count is 0, so with no planets the others are compared against
	/// whatever that entry holds.
	/// </summary>
	private bool AllConjunct(ref sbyte[] planets, short count, sbyte[] others, short otherCount)
	{
		bool result = true;
		try
		{
			sbyte house = housePos[planets[0]];
			for (sbyte i = 1; i < count; i++)
			{
				if (housePos[planets[i]] != house)
				{
					result = false;
					break;
				}
			}
			if (!result)
			{
				return result;
			}
			for (sbyte j = 0; j < otherCount; j++)
			{
				if (housePos[others[j]] != house)
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Keeps planets with placement code 1, 2 or 3, compacted to the front, and returns their
	/// count.
	/// </summary>
	private sbyte FilterDignified(ref sbyte[] planets, sbyte count)
	{
		short found = 0;
		try
		{
			for (short i = 0; i < count; i++)
			{
				short planet = planets[i];
				if (placement[planet] == 2 || placement[planet] == 3 || placement[planet] == 1)
				{
					planets[found] = planets[i];
					found++;
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)found;
	}

	/// <summary>
	/// ActiveSet.Rasi[0] holds the ascendant's sign.
	/// </summary>
	private bool IsAscendantSign(sbyte sign)
	{
		return GlobalFunction.ActiveSet.Rasi[0] == sign;
	}

	private bool IsInSign(sbyte planet, sbyte sign)
	{
		return GlobalFunction.ActiveSet.Rasi[planet] == sign;
	}

	private bool IsExalted(sbyte planet)
	{
		return placement[planet] == 1;
	}

	/// <summary>
	/// Grades strength from 0 to 4. Planets below 8 use the ratio in ActiveSet.SHAD[21]: under 0.8
	/// gives 0, 0.8 to 0.9 gives 1, above 0.9 up to 1.0 gives 2, above 1.0 up to 1.2 gives 3, and
	/// above 1.2 gives 4, so a ratio of 1.1 gives 3. Planets 8 and 9 are graded by house instead,
	/// and their five house groups cover all twelve houses. Rules test for a grade above 2, which
	/// means a ratio above 1.0, or a node in house 2, 3, 6, 10 or 11.
	/// </summary>
	private sbyte StrengthGrade(sbyte planet)
	{
		sbyte result = 0;
		try
		{
			if (planet < 8)
			{
				if (GlobalFunction.ActiveSet.SHAD[21][planet] < 0.8)
				{
					result = 0;
				}
				if (GlobalFunction.ActiveSet.SHAD[21][planet] >= 0.8 && GlobalFunction.ActiveSet.SHAD[21][planet] <= 0.9)
				{
					result = 1;
				}
				if (GlobalFunction.ActiveSet.SHAD[21][planet] > 0.9 && GlobalFunction.ActiveSet.SHAD[21][planet] <= 1.0)
				{
					result = 2;
				}
				if (GlobalFunction.ActiveSet.SHAD[21][planet] > 1.0 && GlobalFunction.ActiveSet.SHAD[21][planet] <= 1.2)
				{
					result = 3;
				}
				if (GlobalFunction.ActiveSet.SHAD[21][planet] > 1.2)
				{
					result = 4;
				}
			}
			if (planet > 7)
			{
				sbyte house = housePos[planet];
				if (house == 8 || house == 9 || house == 12)
				{
					result = 0;
				}
				if (house == 4 || house == 5)
				{
					result = 1;
				}
				if (house == 1 || house == 7)
				{
					result = 2;
				}
				if (house == 10 || house == 11)
				{
					result = 3;
				}
				if (house == 2 || house == 3 || house == 6)
				{
					result = 4;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Drops every planet that appears in removed[0..removedCount), keeps the rest in order at the
	/// front and returns how many remain. matched is reset after each dropped planet so the next
	/// planet is judged afresh.
	/// </summary>
	private sbyte Exclude(ref sbyte[] planets, sbyte count, sbyte[] removed, sbyte removedCount)
	{
		short kept = 0;
		int matched = 0;
		try
		{
			for (int i = 0; i < count; i++)
			{
				sbyte planet = planets[i];
				for (int j = 0; j < removedCount; j++)
				{
					if (planet == removed[j])
					{
						matched = 1;
					}
				}
				if (matched == 0)
				{
					planets[kept] = planet;
					kept++;
				}
				else
				{
					matched = 0;
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)kept;
	}

	private bool IsOwnSign(sbyte planet)
	{
		return placement[planet] == 3;
	}

	private bool IsInHouse(sbyte planet, sbyte house)
	{
		return housePos[planet] == house;
	}

	/// <summary>
	/// Takes the Sun's longitude minus the Moon's, reduced modulo 360 and truncated to whole
	/// degrees, and accepts 168 to 192 inclusive, which is within 12° of opposition. Sun at 280°
	/// and Moon at 100° give 180, which returns true.
	/// </summary>
	private bool IsFullMoon()
	{
		int num = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] - GlobalFunction.ActiveSet.PlanetDegree[2], 360.0);
		if (num >= 168 && num <= 192)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps planets with code 3, compacted to the front.
	/// </summary>
	private sbyte FilterOwnSign(ref sbyte[] planets, sbyte count)
	{
		short num = 0;
		for (sbyte b = 0; b < count; b++)
		{
			if (placement[planets[b]] == 3)
			{
				planets[num] = planets[b];
				num++;
			}
		}
		return (sbyte)num;
	}

	/// <summary>
	/// Keeps planets whose rasi sign equals their navamsa sign, compacted to the front.
	/// </summary>
	private sbyte FilterVargottama(ref sbyte[] planets, sbyte count)
	{
		short num = 0;
		for (sbyte b = 0; b < count; b++)
		{
			sbyte planet = planets[b];
			if (GlobalFunction.ActiveSet.Rasi[planet] == navamsaSign[planet])
			{
				planets[num] = planet;
				num++;
			}
		}
		return (sbyte)num;
	}

	/// <summary>
	/// Counts every planet–sign match across all pairs and returns true when that count equals
	/// count. With distinct signs this means every planet lies in one of the listed signs. A count
	/// of 0 returns true.
	/// </summary>
	private bool AllInSigns(sbyte[] planets, sbyte count, sbyte[] signs, sbyte signCount)
	{
		int matched = 0;
		bool result = false;
		try
		{
			for (int i = 0; i < count; i++)
			{
				for (int j = 0; j < signCount; j++)
				{
					if (GlobalFunction.ActiveSet.Rasi[planets[i]] == signs[j])
					{
						matched++;
					}
				}
			}
			if (matched == count)
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Writes into listC the planets of others that aspect any planet in planets, and returns how
	/// many there are. listC is first reset to 1..9, so entries past the count read as those
	/// numbers. For each pair, the distance runs from the other planet's house to the planet's
	/// house, and HasAspect is asked about the other planet. An inner pass ends when it reaches the
	/// planet itself in others, and an other that aspects two planets is recorded twice. Collection
	/// stops at eight hits.
	/// </summary>
	private sbyte CollectAspects(sbyte[] planets, short count, sbyte[] others, short otherCount)
	{
		short found = 0;
		try
		{
			groupTable[11].CopyTo(listC, 0);
			for (sbyte i = 0; i < count; i++)
			{
				sbyte planet = planets[i];
				for (sbyte j = 0; j < otherCount; j++)
				{
					sbyte other = others[j];
					if (planet == other)
					{
						break;
					}
					sbyte distance = System.Convert.ToSByte(Astronomy.Modulo(housePos[planet] - housePos[other], 12.0) + 1.0);
					if (HasAspect(other, distance))
					{
						listC[found] = other;
						found++;
					}
					if (found >= 8)
					{
						break;
					}
				}
				if (found >= 8)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)found;
	}

	/// <summary>
	/// True only when every planet has code 1, 2, 3 or 4; the loop stops at the first failure. With
	/// a count of 0 the loop never runs and the result is false, unlike AllStronglyPlaced.
	/// </summary>
	private bool AllDignified(sbyte[] planets, sbyte count)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 2 || placement[planets[b]] == 3 || placement[planets[b]] == 1 || placement[planets[b]] == 4)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Counts planets with code 1, 2 or 3 and returns true when all count of them qualify; a count
	/// of 0 returns true.
	/// </summary>
	private bool AllStronglyPlaced(sbyte[] planets, sbyte count)
	{
		sbyte matched = 0;
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 2 || placement[planets[b]] == 3 || placement[planets[b]] == 1)
				{
					matched++;
				}
			}
			if (matched == count)
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Finds the sign on the house by counting on from the ascendant's sign, maps 0 to 12, and
	/// returns that sign's lord from Astronomy.RLord. With the ascendant in sign 11, house 3 gives
	/// (11 + 2) mod 12 = 1, so the lord of sign 1.
	/// </summary>
	private sbyte HouseLord(sbyte house)
	{
		byte sign = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + (house - 1), 12.0);
		if (sign == 0)
		{
			sign = 12;
		}
		return (sbyte)Astronomy.RLord(sign);
	}

	/// <summary>
	/// Keeps the planets that aspect the given house, compacted to the front; the distance runs
	/// from the planet's house to the target house. Mars in house 2 looking at house 5 gives
	/// distance 4, which Mars's aspects accept. Stops after nine hits.
	/// </summary>
	private sbyte FilterAspectingHouse(sbyte house, ref sbyte[] planets, sbyte count)
	{
		sbyte found = 0;
		try
		{
			for (sbyte i = 0; i < count; i++)
			{
				sbyte planet = planets[i];
				sbyte distance = System.Convert.ToSByte(Astronomy.Modulo(house - housePos[planet], 12.0) + 1.0);
				if (HasAspect(planet, distance))
				{
					planets[found] = planet;
					found++;
				}
				if (found == 9)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return found;
	}

	/// <summary>
	/// Returns the lord of the sign the planet occupies.
	/// </summary>
	private sbyte Dispositor(sbyte planet)
	{
		return (sbyte)Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[planet]);
	}

	/// <summary>
	/// Compares each listed planet with the planets from 1 to 6 numbered before it, stopping the
	/// inner pass at the planet itself, so for the list 1..7 every pair is checked once. Returns
	/// false as soon as two of them share a sign.
	/// </summary>
	private bool NoMutualConjunction(sbyte[] planets, sbyte count)
	{
		sbyte limit = 7;
		bool result = true;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte other = 1; other < limit; other++)
				{
					if (planets[b] == other)
					{
						break;
					}
					if (GlobalFunction.ActiveSet.Rasi[planets[b]] == GlobalFunction.ActiveSet.Rasi[other])
					{
						result = false;
						return result;
					}
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Collects the distinct occupied signs in ascending order, then counts how many of the later
	/// ones equal the first sign plus their position, wrapping 12 to 1. The expected sign advances
	/// every step whether or not it matched. Signs {2,3,4,7}: 3 and 4 match, 7 does not (5 was
	/// expected), so the result is 2. Seven planets in seven consecutive signs give 6. With no
	/// planets, reading element 0 throws and 0 is returned.
	/// </summary>
	private sbyte CountConsecutiveSigns(sbyte[] planets, sbyte count)
	{
		ArrayList arrayList = new ArrayList();
		sbyte result = 0;
		try
		{
			for (int i = 1; i <= 12; i++)
			{
				for (int j = 0; j < count; j++)
				{
					if (i == GlobalFunction.ActiveSet.Rasi[planets[j]])
					{
						arrayList.Add(i);
						break;
					}
				}
			}
			arrayList.Sort();
			int num = System.Convert.ToInt32(Astronomy.Modulo(System.Convert.ToInt32(arrayList[0]), 12.0) + 1.0);
			for (int k = 1; k < arrayList.Count; k++)
			{
				if (System.Convert.ToInt32(arrayList[k]) == num)
				{
					result++;
				}
				num = System.Convert.ToInt32(Astronomy.Modulo(num, 12.0) + 1.0);
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// A positive ActiveSet.Combust entry counts as combust.
	/// </summary>
	private bool IsNotCombust(sbyte planet)
	{
		if (GlobalFunction.ActiveSet.Combust[planet] > 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keeps planets with code 7, compacted to the front.
	/// </summary>
	private sbyte FilterDebilitated(ref sbyte[] planets, sbyte count)
	{
		short num = 0;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 7)
				{
					planets[num] = planets[b];
					num++;
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)num;
	}

	/// <summary>
	/// Keeps planets whose sign, counted from the Moon's sign, falls in one of the listed houses.
	/// </summary>
	private sbyte FilterByHouseFromMoon(ref sbyte[] planets, sbyte count, sbyte[] houses, sbyte houseCount)
	{
		short num = 0;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < houseCount; b2++)
				{
					if (HouseFromMoon(planets[b]) == houses[b2])
					{
						planets[num] = planets[b];
						num++;
						break;
					}
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)num;
	}

	/// <summary>
	/// Sign distance from the Moon, where the Moon's own sign is 1: the Moon in sign 2 and a planet
	/// in sign 5 give 4.
	/// </summary>
	private sbyte HouseFromMoon(sbyte planet)
	{
		return System.Convert.ToSByte(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[planet] - GlobalFunction.ActiveSet.Rasi[2], 12.0) + 1.0);
	}

	/// <summary>
	/// Looks up a sign in a fixed ten-entry table indexed by planet number, with index 0 unused,
	/// and returns that sign's lord.
	/// </summary>
	private sbyte ExaltationSignLord(sbyte planet)
	{
		byte[] signs = new byte[10] { 0, 1, 2, 10, 6, 4, 12, 7, 3, 9 };
		return (sbyte)Astronomy.RLord(signs[planet]);
	}

	/// <summary>
	/// True when any planet in others aspects any planet in planets. It uses the same distance
	/// direction and the same early end of the inner pass as CollectAspects, and it does not stop
	/// at the first hit.
	/// </summary>
	private bool AnyAspect(sbyte[] planets, sbyte count, sbyte[] others, sbyte otherCount)
	{
		bool result = false;
		try
		{
			for (sbyte i = 0; i < count; i++)
			{
				sbyte planet = planets[i];
				for (sbyte j = 0; j < otherCount; j++)
				{
					sbyte other = others[j];
					if (planet == other)
					{
						break;
					}
					sbyte distance = System.Convert.ToSByte(Astronomy.Modulo(housePos[planet] - housePos[other], 12.0) + 1.0);
					if (HasAspect(other, distance))
					{
						result = true;
					}
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Returns false as soon as one listed planet aspects the house; otherwise true, including for
	/// a count of 0.
	/// </summary>
	private bool NoAspectOnHouse(sbyte house, sbyte[] planets, sbyte count)
	{
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				sbyte planet = planets[b];
				sbyte distance = System.Convert.ToSByte(Astronomy.Modulo(house - housePos[planet], 12.0) + 1.0);
				if (HasAspect(planet, distance))
				{
					return false;
				}
			}
		}
		catch (Exception)
		{
		}
		return true;
	}

	/// <summary>
	/// True only when every planet sits in the house. The loop stops at the first planet that does
	/// not, and a count of 0 returns false.
	/// </summary>
	private bool AllInHouse(sbyte[] planets, short count, sbyte house)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (housePos[planets[b]] == house)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// True when at least one of the planets sits in the house.
	/// </summary>
	private bool AnyInHouse(sbyte[] planets, short count, sbyte house)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (housePos[planets[b]] == house)
				{
					result = true;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Keeps planets with code 1. It returns a short, which callers cast down to sbyte.
	/// </summary>
	private short FilterExalted(ref sbyte[] planets, sbyte count)
	{
		short result = 0;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				sbyte planet = planets[b];
				if (placement[planet] == 1)
				{
					planets[result] = planet;
					result++;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// True only when every planet has code 4; a count of 0 returns false.
	/// </summary>
	private bool AllFriendly(sbyte[] planets, sbyte count)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 4)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Resets listB to 1..9, writes into it the planets counted as strong, and returns how many
	/// there are. Nodes qualify by standing in house 2, 3, 6, 10 or 11, the houses StrengthGrade
	/// rates 3 or 4. Other planets need a SHAD[21] ratio above 1.0.
	/// </summary>
	private sbyte CollectStrongPlanets(sbyte[] planets, sbyte count)
	{
		short found = 0;
		try
		{
			groupTable[11].CopyTo(listB, 0);
			for (sbyte b = 0; b < count; b++)
			{
				sbyte planet = planets[b];
				if (planet == 8 || planet == 9)
				{
					sbyte house = housePos[planet];
					if (house == 10 || house == 11 || house == 2 || house == 3 || house == 6)
					{
						listB[found] = planet;
						found++;
					}
				}
				else if (GlobalFunction.ActiveSet.SHAD[21][planet] > 1.0)
				{
					listB[found] = planet;
					found++;
				}
			}
		}
		catch (Exception)
		{
		}
		return (sbyte)found;
	}

	/// <summary>
	/// Returns the planet with the highest SHAD[21] ratio, starting from planets[0] and skipping
	/// nodes among the rest. The winner is also left in listB[0], and listB is reset to 1..9 before
	/// planets is read.
	/// </summary>
	private sbyte StrongestPlanet(sbyte[] planets, sbyte count)
	{
		try
		{
			groupTable[11].CopyTo(listB, 0);
			double best = GlobalFunction.ActiveSet.SHAD[21][planets[0]];
			listB[0] = planets[0];
			for (sbyte b = 1; b < count; b++)
			{
				sbyte planet = planets[b];
				if (planet != 8 && planet != 9 && GlobalFunction.ActiveSet.SHAD[21][planet] > best)
				{
					best = GlobalFunction.ActiveSet.SHAD[21][planet];
					listB[0] = planet;
				}
			}
		}
		catch (Exception)
		{
		}
		return listB[0];
	}

	/// <summary>
	/// True when every planet lies in one of the listed houses counted from the Moon. The loop
	/// stops at the first planet that does not, and a count of 0 returns false.
	/// </summary>
	private bool AllInHousesFromMoon(sbyte[] planets, sbyte count, sbyte[] houses, sbyte houseCount)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < houseCount; b2++)
				{
					if (HouseFromMoon(planets[b]) == houses[b2])
					{
						result = true;
						break;
					}
					result = false;
				}
				if (!result)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Takes the middle longitude of the house, divides it into 3°20′ parts (× 3 / 10), wraps the
	/// result to 1..12, and compares it with the planet's navamsa sign. Convert.ToSByte rounds to
	/// the nearest integer, ties to even: a middle of 45° gives 13.5, then 1.5 + 1 = 2.5, which
	/// becomes 2.
	/// </summary>
	private bool IsInBhavaNavamsa(sbyte house, sbyte planet)
	{
		bool result = false;
		try
		{
			double middle = houseKp.BhavaMiddle[house];
			sbyte sign = System.Convert.ToSByte(Astronomy.Modulo(middle * 3.0 / 10.0, 12.0) + 1.0);
			if (sign == navamsaSign[planet])
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Returns the lord of the planet's navamsa sign.
	/// </summary>
	private sbyte NavamsaLord(sbyte planet)
	{
		return (sbyte)Astronomy.RLord((byte)navamsaSign[planet]);
	}

	private bool IsFriendly(sbyte planet)
	{
		return placement[planet] == 4;
	}

	/// <summary>
	/// Returns the sign on a house, like HouseLord without the lord lookup; 0 is mapped to 12.
	/// </summary>
	private sbyte HouseSign(sbyte house)
	{
		sbyte sign = (sbyte)Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[0] + (house - 1), 12.0);
		if (sign == 0)
		{
			sign = 12;
		}
		return sign;
	}

	/// <summary>
	/// Sets result on the first match and ends the scan at the first planet not in the list. With
	/// the single planet every caller passes, the result is true exactly when that planet is 2, 4,
	/// 5 or 6.
	/// </summary>
	private bool IsNaturalBenefic(sbyte[] planets, sbyte count)
	{
		bool result = false;
		sbyte[] naturalBenefics = new sbyte[4] { 2, 4, 5, 6 };
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				sbyte matched = 0;
				for (sbyte b2 = 0; b2 < 4; b2++)
				{
					if (planets[b] == naturalBenefics[b2])
					{
						result = true;
						matched = 1;
					}
				}
				if (matched == 0)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// True when any listed planet shares a sign with one of 2, 4, 5 or 6. A benefic in the list
	/// matches itself.
	/// </summary>
	private bool ConjunctBenefic(sbyte[] planets, sbyte count)
	{
		sbyte matched = 0;
		bool result = false;
		sbyte[] naturalBenefics = new sbyte[4] { 2, 4, 5, 6 };
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < 4; b2++)
				{
					if (GlobalFunction.ActiveSet.Rasi[planets[b]] == GlobalFunction.ActiveSet.Rasi[naturalBenefics[b2]])
					{
						result = true;
						matched = 1;
						break;
					}
				}
				if (matched == 1)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Counts planets whose sign is in the fixed seven-sign list and returns true when all count of
	/// them match; a count of 0 returns true.
	/// </summary>
	private bool AllInFavourableSigns(sbyte[] planets, sbyte count)
	{
		sbyte matched = 0;
		bool result = false;
		sbyte[] signs = new sbyte[7] { 2, 3, 4, 6, 7, 9, 12 };
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < signs.Length; b2++)
				{
					if (GlobalFunction.ActiveSet.Rasi[planets[b]] == signs[b2])
					{
						matched++;
					}
				}
			}
			if (matched == count)
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	private bool IsDebilitated(sbyte planet)
	{
		return placement[planet] == 7;
	}

	/// <summary>
	/// True for odd sign numbers.
	/// </summary>
	private bool IsInOddSign(sbyte planet)
	{
		return Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[planet], 2.0) == 1.0;
	}

	private bool IsInEvenSign(sbyte planet)
	{
		return Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[planet], 2.0) == 0.0;
	}

	/// <summary>
	/// Returns true as soon as one planet aspects the house.
	/// </summary>
	private bool AnyAspectOnHouse(sbyte house, sbyte[] planets, sbyte count)
	{
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				sbyte planet = planets[b];
				sbyte distance = System.Convert.ToSByte(Astronomy.Modulo(house - housePos[planet], 12.0) + 1.0);
				if (HasAspect(planet, distance))
				{
					return true;
				}
			}
		}
		catch (Exception)
		{
		}
		return false;
	}

	/// <summary>
	/// Same pattern as IsNaturalBenefic, over 1, 3, 7, 8 and 9. For its single-planet callers it is
	/// true exactly when the planet is in that list.
	/// </summary>
	private bool IsNaturalMalefic(sbyte[] planets, sbyte count)
	{
		sbyte[] naturalMalefics = new sbyte[5] { 1, 3, 7, 8, 9 };
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				sbyte matched = 0;
				for (sbyte b2 = 0; b2 < naturalMalefics.Length; b2++)
				{
					if (planets[b] == naturalMalefics[b2])
					{
						result = true;
						matched = 1;
					}
				}
				if (matched == 0)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// True when any listed planet shares a sign with one of the five malefics.
	/// </summary>
	private bool ConjunctMalefic(sbyte[] planets, sbyte count)
	{
		sbyte matched = 0;
		sbyte[] naturalMalefics = new sbyte[5] { 1, 3, 7, 8, 9 };
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < 5; b2++)
				{
					if (GlobalFunction.ActiveSet.Rasi[planets[b]] == GlobalFunction.ActiveSet.Rasi[naturalMalefics[b2]])
					{
						result = true;
						matched = 1;
						break;
					}
				}
				if (matched == 1)
				{
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Returns the sign's position within its run of four: signs 1, 5 and 9 give 0, and the next
	/// runs give 1, 2 and 3, the same as (sign − 1) mod 4. Any value outside 1 to 12 gives 0.
	/// </summary>
	private sbyte SignModality(sbyte sign)
	{
		sbyte result = 0;
		if (sign == 1 || sign == 5 || sign == 9)
		{
			result = 0;
		}
		if (sign == 2 || sign == 6 || sign == 10)
		{
			result = 1;
		}
		if (sign == 3 || sign == 7 || sign == 11)
		{
			result = 2;
		}
		if (sign == 4 || sign == 8 || sign == 12)
		{
			result = 3;
		}
		return result;
	}

	/// <summary>
	/// Counts navamsa houses from the ascendant's navamsa sign and returns true when the number of
	/// matches equals count.
	/// </summary>
	private bool AllInNavamsaHouses(sbyte[] planets, sbyte count, sbyte[] houses, sbyte houseCount)
	{
		sbyte matched = 0;
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				for (sbyte b2 = 0; b2 < houseCount; b2++)
				{
					sbyte house = System.Convert.ToSByte(Astronomy.Modulo(navamsaSign[planets[b]] - navamsaSign[0], 12.0) + 1.0);
					if (house == houses[b2])
					{
						matched++;
					}
				}
			}
			if (matched == count)
			{
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// True only when every planet has code 6; a count of 0 returns false.
	/// </summary>
	private bool AllInEnemySign(sbyte[] planets, sbyte count)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 6)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Returns the sign on a house of the navamsa chart, counted from the ascendant's navamsa sign,
	/// with 0 mapped to 12.
	/// </summary>
	private sbyte NavamsaHouseSign(sbyte house)
	{
		sbyte sign = 0;
		try
		{
			sign = (sbyte)Astronomy.Modulo(navamsaSign[0] + (house - 1), 12.0);
			if (sign == 0)
			{
				sign = 12;
			}
		}
		catch (Exception)
		{
		}
		return sign;
	}

	/// <summary>
	/// True only when every planet has code 1, 3 or 4; a count of 0 returns false.
	/// </summary>
	private bool AllStrongOrFriendly(sbyte[] planets, sbyte count)
	{
		bool result = false;
		try
		{
			for (sbyte b = 0; b < count; b++)
			{
				if (placement[planets[b]] == 3 || placement[planets[b]] == 1 || placement[planets[b]] == 4)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// For each planet 1 to 9, counts how many of the ten ChartMatrix rows named by vargas place
	/// the planet in a sign that equals its entry in either table plus one (the tables are
	/// zero-based) or in a sign it rules according to Astronomy.RLord. Each count is 0 to 10. The
	/// matrix is computed first when its flag is unset. counts[0] is cleared and stays 0.
	/// </summary>
	private void CountVargaDignities(ref sbyte[] counts)
	{
		sbyte[] vargas = new sbyte[10] { 0, 1, 2, 4, 5, 6, 7, 8, 12, 15 };
		sbyte[] exaltationSigns = new sbyte[9] { 0, 1, 9, 5, 3, 11, 6, 2, 8 };
		sbyte[] moolatrikonaSigns = new sbyte[9] { 4, 1, 0, 5, 8, 6, 10, 5, 11 };
		try
		{
			Astronomy astronomy = new Astronomy();
			if (!GlobalFunction.ActiveSet.ChartMatrixCalcFlag)
			{
				astronomy.UnitStateCalc();
			}
			for (sbyte i = 0; i <= 9; i++)
			{
				counts[i] = 0;
			}
			for (sbyte planet = 1; planet <= 9; planet++)
			{
				for (sbyte k = 0; k <= 9; k++)
				{
					if (GlobalFunction.ActiveSet.ChartMatrix[vargas[k]][planet] == exaltationSigns[planet - 1] + 1 || GlobalFunction.ActiveSet.ChartMatrix[vargas[k]][planet] == moolatrikonaSigns[planet - 1] + 1 || Astronomy.RLord(GlobalFunction.ActiveSet.ChartMatrix[vargas[k]][planet]) == planet)
					{
						counts[planet]++;
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Writes the signs a planet rules into signs and returns how many: one for planets 1 and 2,
	/// two for planets 3 to 7. Any other value returns 0 and leaves signs unchanged.
	/// </summary>
	private sbyte OwnSigns(sbyte planet, ref sbyte[] signs)
	{
		sbyte result = 0;
		try
		{
			switch (planet)
			{
			case 1:
				signs[0] = 5;
				result = 1;
				break;
			case 2:
				signs[0] = 4;
				result = 1;
				break;
			case 3:
				signs[0] = 1;
				signs[1] = 8;
				result = 2;
				break;
			case 4:
				signs[0] = 3;
				signs[1] = 6;
				result = 2;
				break;
			case 5:
				signs[0] = 9;
				signs[1] = 12;
				result = 2;
				break;
			case 6:
				signs[0] = 2;
				signs[1] = 7;
				result = 2;
				break;
			case 7:
				signs[0] = 10;
				signs[1] = 11;
				result = 2;
				break;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Joins the first count planets with commas and appends the text and the id to the two
	/// parallel lists. The id is raised by the yogaGroup offset: 800, 1000, 1300, 1700, 2000, 2400
	/// or 2900 for groups 3 to 8 and 12, and nothing for any other group. Id 14 in group 5 is
	/// stored as 1314. planets[0] is written even when count is 0.
	/// </summary>
	private void AddYoga(sbyte screen, ushort yogaId, sbyte[] planets, sbyte count)
	{
		try
		{
			string text = planets[0].ToString();
			for (byte i = 1; i < count; i++)
			{
				text = text + "," + planets[i].ToString();
			}
			switch (yogaGroup)
			{
			case 3:
				yogaId += 800;
				break;
			case 4:
				yogaId += 1000;
				break;
			case 5:
				yogaId += 1300;
				break;
			case 6:
				yogaId += 1700;
				break;
			case 7:
				yogaId += 2000;
				break;
			case 8:
				yogaId += 2400;
				break;
			case 12:
				yogaId += 2900;
				break;
			}
			YogaPlanetArr.Add(text);
			yogaIds.Add(yogaId);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Tests one pair of houses. listA holds the lord of house, listB the lord of otherHouse, and
	/// listC the lords of houses 1 to 5, remainingHouse, 7, 9, 10 and 11. The yoga needs listB's
	/// planet in house; listA in one of the signs OwnSigns returns for otherHouse, or aspected by
	/// listB; and no planet of the merged lord list aspecting listA.
	/// </summary>
	private void CheckLordExchange(sbyte house, sbyte otherHouse, sbyte remainingHouse, ushort yogaId, ref sbyte total)
	{
		listA[0] = HouseLord(house);
		listB[0] = HouseLord(otherHouse);
		// A new array replaces the shared listC here; all later rules and later calls see this
		// 12-entry array.
		listC = new sbyte[12];
		listC[0] = HouseLord(1);
		listC[1] = HouseLord(2);
		listC[2] = HouseLord(3);
		listC[3] = HouseLord(4);
		listC[4] = HouseLord(5);
		listC[5] = HouseLord(remainingHouse);
		listC[6] = HouseLord(7);
		listC[7] = HouseLord(9);
		listC[8] = HouseLord(10);
		listC[9] = HouseLord(11);
		// MergeUnique uses listA as its workspace, so after this call listA holds the start of the
		// merged lord list, and the tests below read that.
		MergeUnique(ref listC, 10, listA, 1, ref total);
		sbyte signCount = OwnSigns(otherHouse, ref houseSet);
		if (AllInHouse(listB, 1, house) && (AllInSigns(listA, 1, houseSet, signCount) || AnyAspect(listA, 1, listB, 1)) && !AnyAspect(listA, 1, listC, total))
		{
			AddYoga(0, yogaId, listB, 1);
		}
	}

	/// <summary>
	/// First pass. Derives every per-chart table (houses, dignity codes, navamsa and panchamsa
	/// signs, navamsa dignity, bhavas), clears the result lists, then checks the general rules in a
	/// fixed order with yogaGroup 1. The other two passes rely on the tables it leaves, so it must
	/// run first. Any exception ends the pass quietly and keeps the yogas found so far.
	/// </summary>
	internal void CalcGeneralYogas()
	{
		sbyte total = 0;
		sbyte total2 = 0;
		sbyte found;
		sbyte found2;
		sbyte idx;
		try
		{
			sbyte[] single = new sbyte[1];
			sbyte[] probe = new sbyte[1];
			sbyte[] signs = new sbyte[6];
			sbyte[] allPlanets = groupTable[11];
			// Bhavas built from the 1st and 10th cusps; IsInBhavaNavamsa needs them later.
			houseKp.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
			for (idx = 0; idx <= 12; idx++)
			{
				// House is the inclusive sign distance from the ascendant: the ascendant in sign 3
				// and a planet in sign 7 give house 5.
				housePos[idx] = System.Convert.ToSByte(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[idx] - GlobalFunction.ActiveSet.Rasi[0], 12.0) + 1.0);
			}
			Teva teva = new Teva();
			// Dignity codes derived from signs and longitudes.
			teva.GetPlacement(ref placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
			Astronomy astronomy = new Astronomy();
			// SHAD must be ready before StrengthGrade and the strong-planet helpers read it.
			if (!GlobalFunction.ActiveSet.ShadBalaCalcFlag)
			{
				astronomy.Shadvarga();
			}
			for (idx = 0; idx <= 9; idx++)
			{
				// Navamsa sign: longitude × 9 / 30, truncated (at most 108, so it fits in an
				// sbyte), then mod 12 + 1. A longitude of 100° gives 30, then 6 + 1 = 7.
				navamsaSign[idx] = System.Convert.ToSByte(Astronomy.Modulo((sbyte)(GlobalFunction.ActiveSet.PlanetDegree[idx] * 9.0 / 30.0), 12.0) + 1.0);
			}
			for (idx = 0; idx <= 9; idx++)
			{
				// Panchamsa sign: the degree within the sign × 5 / 30 gives a part from 0 to 4.
				// Odd signs ((Rasi − 1) even) add 6 and even signs add 1, then the total is taken
				// mod 12 + 1. Sign 1 at 12° within it gives part 2, then 2 + 6 = 8, so sign 9.
				panchamsaSign[idx] = System.Convert.ToSByte(Astronomy.Modulo((sbyte)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[idx], 30.0) * 5.0 / 30.0) + ((GlobalFunction.ActiveSet.Rasi[idx] - 1) % 2 == 0 ? 6 : 1), 12.0) + 1.0);
			}
			// Needs navamsaSign from the loop above.
			FillNavamsaDignity(ref navamsaDignity);
			// Only this pass clears the lists. The other two passes append to them, so the three
			// together form one result set.
			yogaNames.Clear();
			yogaIds.Clear();
			YogaPlanetArr.Clear();
			yogaGroup = 1;
			// Ids 1 to 5: planets 3 to 7, each in a kendra with code 1 or 3.
			listA[0] = 3;
			if (IsExaltedOrOwn(mars) && AllInHouses(listA, 1, kendraHouses, 4))
			{
				AddYoga(0, 1, listA, 1);
			}
			listA[0] = 4;
			if (IsExaltedOrOwn(mercury) && AllInHouses(listA, 1, kendraHouses, 4))
			{
				AddYoga(0, 2, listA, 1);
			}
			listA[0] = 5;
			if (IsExaltedOrOwn(jupiter) && AllInHouses(listA, 1, kendraHouses, 4))
			{
				AddYoga(0, 3, listA, 1);
			}
			listA[0] = venus;
			if (IsExaltedOrOwn(venus) && AllInHouses(listA, 1, kendraHouses, 4))
			{
				AddYoga(0, 4, listA, 1);
			}
			listA[0] = 7;
			if (IsExaltedOrOwn(saturn) && AllInHouses(listA, 1, kendraHouses, 4))
			{
				AddYoga(0, 5, listA, 1);
			}
			// Ids 6 to 15: all nine planets inside the houses of row group. Rows 0 to 7 hold five
			// houses and rows 8 and 9 hold six; row 8 gives id 14.
			for (int group = 0; group < 10; group++)
			{
				allPlanets.CopyTo(listA, 0);
				groupTable[group].CopyTo(houseSet, 0);
				if (AllInHouses(listA, 9, houseSet, (sbyte)(group < 8 ? 5 : 6)))
				{
					AddYoga(0, (ushort)(6 + group), listA, 9);
				}
			}
			// Id 16: planets 3 to 9 in the 12th house from the Sun while the Moon is not there;
			// the Sun is added to the report. With the Sun in house 5, the 12th from it is (12 +
			// 3) mod 12 + 1 = 4.
			houseSet[0] = 12;
			ShiftHouses(sun, ref houseSet, 1);
			groupTable[10].CopyTo(listA, 0);
			listB[0] = 1;
			found = FilterByHouses(ref listA, 7, houseSet, 1);
			if (found > 0 && !IsInHouse(moon, houseSet[0]))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 16, listA, total);
			}
			// Ids 17 and 18 count planets with codes 1 to 3: three or more gives 17, and five or
			// more also gives 18.
			allPlanets.CopyTo(listA, 0);
			found = FilterDignified(ref listA, 9);
			if (found >= 3)
			{
				AddYoga(0, 17, listA, found);
			}
			allPlanets.CopyTo(listA, 0);
			found = FilterDignified(ref listA, 9);
			if (found >= 5)
			{
				AddYoga(6, 18, listA, found);
			}
			// Ids 23 and 24 need fixed signs for the ascendant and for each listed planet.
			groupTable[13].CopyTo(listA, 0);
			if (IsAscendantSign(taurus) && IsInSign(moon, taurus) && IsInSign(saturn, aquarius) && IsInSign(sun, leo) && IsInSign(jupiter, scorpio))
			{
				AddYoga(1, 23, listA, 4);
			}
			groupTable[14].CopyTo(listA, 0);
			if (IsAscendantSign(capricorn) && IsInSign(saturn, capricorn) && IsInSign(moon, pisces) && IsInSign(mars, gemini) && IsInSign(mercury, virgo) && IsInSign(jupiter, sagittarius))
			{
				AddYoga(0, 24, listA, 5);
			}
			// Id 45: only the Moon (count 1) is tested for house 3 or 10, together with an exalted
			// Jupiter; both planets are reported.
			listA[0] = 2;
			listA[1] = 5;
			houseSet[0] = 3;
			houseSet[1] = 10;
			if (AllInHouses(listA, 1, houseSet, 2) && IsExalted(jupiter))
			{
				AddYoga(1, 45, listA, 2);
			}
			// Id 56: exactly one benefic in house 1 with a grade above 2, the other three benefics
			// in house 9, and every non-benefic inside row 15's houses.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 1;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found == 1 && StrengthGrade(listA[0]) > 2)
			{
				benefics.CopyTo(listB, 0);
				total = Exclude(ref listB, 4, listA, found);
				houseSet[0] = 9;
				if (FilterByHouses(ref listB, total, houseSet, 1) == 3)
				{
					benefics.CopyTo(listB, 0);
					allPlanets.CopyTo(listA, 0);
					groupTable[15].CopyTo(houseSet, 0);
					total = Exclude(ref listA, 9, listB, 4);
					if (AllInHouses(listA, total, houseSet, 6))
					{
						AddYoga(1, 56, listA, 9);
					}
				}
			}
			// Id 57: Venus in its own sign in house 4, a full Moon in house 9, and the seven other
			// planets in houses 1, 4 or 7.
			groupTable[16].CopyTo(houseSet, 0);
			listB[0] = 2;
			listB[1] = 6;
			allPlanets.CopyTo(listA, 0);
			found = Exclude(ref listA, 9, listB, 2);
			listA.CopyTo(listC, 0);
			if (IsOwnSign(venus) && IsInHouse(venus, 4) && IsFullMoon() && IsInHouse(moon, 9) && AllInHouses(listC, found, houseSet, 3))
			{
				allPlanets.CopyTo(listA, 0);
				AddYoga(1, 57, listA, 9);
			}
			// Id 75: Jupiter, Moon and Venus in the 3rd, 9th and 5th from Mars. ShiftHouses turns
			// these into ascendant houses, so with Mars in house 2 the 3rd from it is house 4.
			groupTable[17].CopyTo(listA, 0);
			houseSet[0] = 3;
			houseSet[1] = 9;
			houseSet[2] = 5;
			ShiftHouses(mars, ref houseSet, 3);
			if (IsInHouse(listA[0], houseSet[0]) && IsInHouse(listA[1], houseSet[1]) && IsInHouse(listA[2], houseSet[2]))
			{
				groupTable[18].CopyTo(listA, 0);
				AddYoga(1, 75, listA, 3);
			}
			groupTable[19].CopyTo(listA, 0);
			if (IsAscendantSign(aries) && IsInSign(jupiter, leo) && IsInSign(sun, leo) && IsInSign(saturn, aquarius) && IsInSign(moon, taurus) && IsInSign(mars, scorpio) && IsInSign(mercury, gemini))
			{
				AddYoga(0, 80, listA, 6);
			}
			groupTable[20].CopyTo(listA, 0);
			// total is reused to hold Saturn's whole degrees within its sign; id 88 needs more
			// than 15, plus fixed signs.
			total = (sbyte)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[saturn], 30.0);
			if (total > 15 && IsInSign(saturn, capricorn) && IsInSign(sun, leo) && IsInSign(venus, libra) && IsInSign(mars, aries) && IsInSign(moon, cancer) && IsInSign(mercury, virgo))
			{
				AddYoga(0, 88, listA, 6);
			}
			// Id 89: all nine planets in their own sign and vargottama. Two copies are needed
			// because each filter compacts its own list.
			allPlanets.CopyTo(listA, 0);
			allPlanets.CopyTo(listB, 0);
			if (FilterOwnSign(ref listA, 9) == 9 && FilterVargottama(ref listB, 9) == 9)
			{
				allPlanets.CopyTo(listA, 0);
				AddYoga(0, 89, listA, 9);
			}
			allPlanets.CopyTo(listA, 0);
			// Id 97: planets in the same rasi and panchamsa sign with a grade above 2, compacted
			// into listA.
			sbyte kept = 0;
			for (idx = 0; idx < 9; idx++)
			{
				if (GlobalFunction.ActiveSet.Rasi[listA[idx]] == panchamsaSign[listA[idx]] && StrengthGrade(listA[idx]) > 2)
				{
					listA[kept] = listA[idx];
					kept++;
				}
			}
			if (kept > 0)
			{
				AddYoga(0, 97, listA, kept);
			}
			// Ids 132 to 135 test Sun to Saturn, or all nine planets, against fixed house sets;
			// 133 needs all five malefics in house 8 and all four benefics in house 1.
			groupTable[33].CopyTo(listA, 0);
			groupTable[21].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 7, houseSet, 4))
			{
				AddYoga(0, 132, listA, 7);
			}
			malefics.CopyTo(listA, 0);
			houseSet[0] = 8;
			bool flag = AllInHouses(listA, 5, houseSet, 1);
			houseSet[0] = 1;
			benefics.CopyTo(listB, 0);
			if (flag && AllInHouses(listB, 4, houseSet, 1))
			{
				AddYoga(0, 133, listA, 3);
			}
			allPlanets.CopyTo(listA, 0);
			groupTable[23].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 9, houseSet, 4))
			{
				AddYoga(0, 134, listA, 9);
			}
			groupTable[33].CopyTo(listA, 0);
			houseSet[0] = 10;
			houseSet[1] = 11;
			probe[0] = 1;
			if (AllInHouses(listA, 7, houseSet, 2) || AllInHouse(listA, 7, probe[0]))
			{
				AddYoga(0, 135, listA, 7);
			}
			// Id 136 measures the run of consecutive occupied houses. If house 1 is empty, idx
			// walks back from 12 to the first occupied house. Otherwise it walks forward to the
			// first empty house and steps back, ending on the last occupied house of the run that
			// holds house 1. The loop below then counts back from idx while houses stay occupied.
			// Nine planets leave at least three houses empty, so every walk ends. Example: houses
			// 11, 12 and 1 to 5 occupied: walk forward to 6, step back to 5, count 5 down to 11,
			// giving 7, which qualifies.
			allPlanets.CopyTo(listA, 0);
			bool done = false;
			idx = 1;
			probe[0] = idx;
			if (!AnyInHouse(listA, 9, probe[0]))
			{
				idx = (sbyte)(Astronomy.Modulo(idx - 2, 12.0) + 1.0);
				while (!done)
				{
					probe[0] = idx;
					if (!AnyInHouse(listA, 9, probe[0]))
					{
						idx = (sbyte)(Astronomy.Modulo(idx - 2, 12.0) + 1.0);
					}
					else
					{
						done = true;
					}
				}
			}
			else
			{
				while (!done)
				{
					probe[0] = idx;
					if (AnyInHouse(listA, 9, probe[0]))
					{
						idx = (sbyte)(Astronomy.Modulo(idx, 12.0) + 1.0);
					}
					else
					{
						done = true;
					}
				}
				idx = (sbyte)(Astronomy.Modulo(idx - 2, 12.0) + 1.0);
			}
			found = 0;
			done = false;
			while (!done)
			{
				probe[0] = idx;
				if (AnyInHouse(listA, 9, probe[0]))
				{
					idx = (sbyte)(Astronomy.Modulo(idx - 2, 12.0) + 1.0);
					found++;
				}
				else
				{
					done = true;
				}
			}
			if (found >= 7)
			{
				allPlanets.CopyTo(listA, 0);
				AddYoga(0, 136, listA, 9);
			}
			// Id 137: all planets in kendras. Id 138: all malefics in kendras, otherwise all
			// benefics in kendras.
			allPlanets.CopyTo(listA, 0);
			if (AllInHouses(listA, 9, kendraHouses, 4))
			{
				AddYoga(0, 137, listA, 9);
			}
			malefics.CopyTo(listA, 0);
			benefics.CopyTo(listB, 0);
			if (AllInHouses(listA, 5, kendraHouses, 4))
			{
				AddYoga(0, 138, listA, 5);
			}
			else if (AllInHouses(listB, 4, kendraHouses, 4))
			{
				AddYoga(0, 138, listB, 4);
			}
			// Id 144: Sun to Saturn all in odd signs (row 25).
			groupTable[33].CopyTo(listA, 0);
			groupTable[25].CopyTo(signs, 0);
			if (AllInSigns(listA, 7, signs, 6))
			{
				AddYoga(0, 144, listA, 7);
			}
			// Id 151: Jupiter in the 4th, 7th or 10th from the Moon.
			groupTable[26].CopyTo(houseSet, 0);
			ShiftHouses(moon, ref houseSet, 3);
			listA[0] = 5;
			flag = AllInHouses(listA, 1, houseSet, 3);
			if (flag)
			{
				listA[0] = 2;
				listA[1] = 5;
				AddYoga(0, 151, listA, 2);
			}
			// Id 152: benefics in row 27's houses counted from the ascendant; otherwise the same
			// houses shifted to count from the Moon.
			benefics.CopyTo(listA, 0);
			groupTable[27].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 4, houseSet, 4))
			{
				AddYoga(0, 152, listA, 4);
			}
			else
			{
				ShiftHouses(moon, ref houseSet, 4);
				if (AllInHouses(listA, 4, houseSet, 4))
				{
					AddYoga(0, 152, listA, 4);
				}
			}
			// Id 153: benefics in the 10th from the Moon, with the Moon added to the report;
			// otherwise benefics in the 10th house.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 10;
			ShiftHouses(moon, ref houseSet, 1);
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found > 0)
			{
				listB[0] = 2;
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 153, listA, total);
			}
			else
			{
				benefics.CopyTo(listA, 0);
				houseSet[0] = 10;
				found = FilterByHouses(ref listA, 4, houseSet, 1);
				if (found > 0)
				{
					AddYoga(0, 153, listA, found);
				}
			}
			// Id 154: the lords of the ascendant's sign and the Moon's sign, merged, must all be
			// in kendras. Then the planets in house 1 and the planets aspecting them are gathered,
			// and one aspecting planet with a grade above 2 is enough.
			total = (sbyte)Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
			listA[0] = total;
			total = (sbyte)Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[2]);
			listC[0] = total;
			MergeUnique(ref listA, 1, listC, 1, ref total);
			if (AllInHouses(listA, total, kendraHouses, 4))
			{
				houseSet[0] = 1;
				allPlanets.CopyTo(listB, 0);
				allPlanets.CopyTo(listA, 0);
				total = FilterByHouses(ref listA, 9, houseSet, 1);
				found2 = Exclude(ref listB, 9, listA, total);
				// CollectAspects leaves the aspecting planets in listC, which the loop below
				// reads.
				found = CollectAspects(listA, total, listB, found2);
				if (found > 0)
				{
					for (idx = 0; idx < found; idx++)
					{
						if (StrengthGrade(listC[idx]) > 2)
						{
							MergeUnique(ref listA, total, listC, found, ref total);
							AddYoga(0, 154, listA, total);
							break;
						}
					}
				}
			}
			groupTable[33].CopyTo(listA, 0);
			houseSet[0] = 5;
			houseSet[1] = 6;
			houseSet[2] = 7;
			if (AllInHouses(listA, 7, houseSet, 3))
			{
				AddYoga(0, 155, listA, 7);
			}
			// Id 158: the Moon with code 1 or 3, in a kendra or trikona, and aspected by Jupiter;
			// AnyAspect asks whether listB aspects listA.
			listA[0] = 2;
			listB[0] = 5;
			if (IsExaltedOrOwn(moon) && (AllInHouses(listA, 1, kendraHouses, 4) || AllInHouses(listA, 1, trikonaHouses, 3)) && AnyAspect(listA, 1, listB, 1))
			{
				AddYoga(0, 158, listA, 1);
			}
			// Id 159: the 5th lord, Jupiter and Saturn, merged, all with codes 1 to 4 and either
			// all in kendras or all in trikonas.
			total = HouseLord(5);
			listA[0] = total;
			listB[0] = 5;
			listB[1] = 7;
			MergeUnique(ref listA, 1, listB, 2, ref total);
			if (AllDignified(listA, total) && (AllInHouses(listA, total, kendraHouses, 4) || AllInHouses(listA, total, trikonaHouses, 3)))
			{
				AddYoga(0, 159, listA, total);
			}
			// Id 165: a malefic aspecting house 6 or aspecting the 6th lord, with the 6th lord in
			// house 6, 8 or 12.
			malefics.CopyTo(listA, 0);
			total = HouseLord(6);
			listB[0] = total;
			groupTable[28].CopyTo(houseSet, 0);
			found = FilterAspectingHouse(6, ref listA, 5);
			malefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 5, listB, 1);
			if ((found > 0 || AnyAspect(listB, 1, listA, total)) && AllInHouses(listB, 1, houseSet, 3))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 165, listA, total);
			}
			// Id 167: like 165 for house 8, except that only the first malefic is tested for an
			// aspect on house 8.
			malefics.CopyTo(listA, 0);
			total = HouseLord(8);
			listB[0] = total;
			groupTable[29].CopyTo(houseSet, 0);
			found = FilterAspectingHouse(8, ref listA, 1);
			malefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 5, listB, 1);
			if (AllInHouses(listB, 1, houseSet, 3) && (found > 0 || AnyAspect(listB, 1, listA, total)))
			{
				AddYoga(0, 167, listA, 1);
			}
			// Id 171: the 12th lord in a dusthana and aspected by a malefic other than itself.
			listB[0] = HouseLord(12);
			malefics.CopyTo(listA, 0);
			dusthanaHouses.CopyTo(houseSet, 0);
			total = Exclude(ref listA, 5, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
			if (AllInHouses(listB, 1, houseSet, 3) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 171, listA, total);
			}
			// Id 239: the ascendant lord in a kendra or trikona, with its dispositor coded 1 or 3.
			total = HouseLord(1);
			found = Dispositor(total);
			listA[0] = total;
			if (IsExaltedOrOwn(found) && (AllInHouses(listA, 1, kendraHouses, 4) || AllInHouses(listA, 1, trikonaHouses, 3)))
			{
				AddYoga(0, 239, listA, 1);
			}
			// Id 241: the trikona lords (5th and 9th) that are not also kendra lords (1st, 4th,
			// 7th, 10th) must share one house with the kendra lords, and one of the two groups
			// must stand outside houses 6, 8 and 12.
			total = HouseLord(5);
			listA[0] = total;
			total = HouseLord(9);
			listB[0] = total;
			found = Exclude(ref listA, 1, listB, 1);
			MergeUnique(ref listA, found, listB, 1, ref total);
			listB[0] = HouseLord(1);
			listB[1] = HouseLord(4);
			listB[2] = HouseLord(7);
			listC[0] = HouseLord(10);
			found2 = Exclude(ref listB, 3, listC, 1);
			MergeUnique(ref listB, found2, listC, 1, ref total2);
			found2 = Exclude(ref listA, total, listB, total2);
			if (AllConjunct(ref listA, found2, listB, total2) && (AllInHouses(listA, found2, nonDusthanaHouses, 9) || AllInHouses(listB, total2, nonDusthanaHouses, 9)))
			{
				AddYoga(0, 241, listB, total);
			}
			// Id 242: no two of Sun to Saturn share a sign.
			groupTable[33].CopyTo(listA, 0);
			if (NoMutualConjunction(listA, 7))
			{
				AddYoga(0, 242, listA, 7);
			}
			// Ids 243 to 245 correspond to CountConsecutiveSigns results of 6, 5 and 4.
			for (int k = 0; k < 3; k++)
			{
				groupTable[33].CopyTo(listA, 0);
				if (CountConsecutiveSigns(listA, 7) == 6 - k)
				{
					AddYoga(0, (ushort)(243 + k), listA, 7);
				}
			}
			// Ids 249 to 254 for houses 1 to 6: a benefic in or aspecting the house, and the house
			// lord not combust, coded 1 or 3, and outside the dusthanas. FilterAspectingHouse runs
			// only when the occupancy filter found nothing, and that filter leaves listA untouched
			// when it finds nothing. House 3 gives id 251.
			for (sbyte house = 1; house <= 6; house++)
			{
				benefics.CopyTo(listA, 0);
				houseSet[0] = house;
				if ((found = FilterByHouses(ref listA, 4, houseSet, 1)) > 0 || (found = FilterAspectingHouse(house, ref listA, 4)) > 0)
				{
					nonDusthanaHouses.CopyTo(houseSet, 0);
					total = HouseLord(house);
					listB[0] = total;
					if (IsNotCombust(total) && IsExaltedOrOwn(total) && AllInHouses(listB, 1, houseSet, 9))
					{
						MergeUnique(ref listA, found, listB, 1, ref total);
						AddYoga(0, (ushort)(248 + house), listA, total);
					}
				}
			}
			// Id 255: the same test for house 7, reporting occupants in preference to aspecting
			// benefics.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 7;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			benefics.CopyTo(listC, 0);
			found2 = FilterAspectingHouse(7, ref listC, 4);
			if (found > 0 || found2 > 0)
			{
				nonDusthanaHouses.CopyTo(houseSet, 0);
				total = HouseLord(7);
				listB[0] = total;
				if (IsNotCombust(total) && IsExaltedOrOwn(total) && AllInHouses(listB, 1, houseSet, 9))
				{
					if (found > 0)
					{
						MergeUnique(ref listA, found, listB, 1, ref total);
						AddYoga(0, 255, listA, total);
					}
					else if (found2 > 0)
					{
						MergeUnique(ref listC, found2, listB, 1, ref total);
						AddYoga(0, 255, listC, total);
					}
				}
			}
			// Ids 259 and 260 for houses 10 and 11 need all four benefics in the house, which also
			// makes them aspect it.
			for (sbyte house = 10; house <= 11; house++)
			{
				benefics.CopyTo(listA, 0);
				houseSet[0] = house;
				if (AllInHouse(listA, 4, house) && (found = FilterAspectingHouse(house, ref listA, 4)) > 0)
				{
					nonDusthanaHouses.CopyTo(houseSet, 0);
					total = HouseLord(house);
					listB[0] = total;
					if (IsNotCombust(total) && IsExaltedOrOwn(total) && AllInHouses(listB, 1, houseSet, 9))
					{
						MergeUnique(ref listA, found, listB, 1, ref total);
						AddYoga(0, (ushort)(249 + house), listA, total);
					}
				}
			}
			// Id 262: debilitated planets whose dispositors, and then whose table lords from
			// ExaltationSignLord, stand in kendras from the Moon.
			allPlanets.CopyTo(listA, 0);
			found = FilterDebilitated(ref listA, 9);
			if (found > 0)
			{
				for (int k = 0; k < found; k++)
				{
					listB[k] = Dispositor(listA[k]);
				}
				found2 = FilterByHouseFromMoon(ref listB, found, kendraHouses, 4);
				if (found2 > 0)
				{
					listB.CopyTo(listC, 0);
					for (int k = 0; k < found; k++)
					{
						listB[k] = ExaltationSignLord(listA[k]);
					}
					total2 = FilterByHouseFromMoon(ref listB, found2, kendraHouses, 4);
					if (total2 > 0)
					{
						MergeUnique(ref listA, found, listC, found2, ref total);
						MergeUnique(ref listA, found, listB, total2, ref total);
						AddYoga(0, 262, listA, total);
					}
				}
			}
			// Id 324: the 9th lord in a kendra or trikona and aspecting either the ascendant lord
			// or house 1. Excluding the ascendant lord leaves listB empty when both lords are the
			// same planet.
			listA[0] = HouseLord(9);
			listB[0] = listA[0];
			listC[0] = HouseLord(1);
			total = Exclude(ref listB, 1, listC, 1);
			if ((AnyAspect(listC, 1, listB, total) || !NoAspectOnHouse(1, listA, 1)) && (AllInHouses(listA, 1, kendraHouses, 4) || AllInHouses(listA, 1, trikonaHouses, 3)))
			{
				MergeUnique(ref listA, 1, listC, 1, ref total);
				AddYoga(0, 324, listA, total);
			}
			// Id 326: the 9th lord in house 4, the 10th lord in a kendra, and Jupiter aspecting
			// the 12th lord; Jupiter is left out if it is the 12th lord itself.
			total = HouseLord(9);
			listA[0] = total;
			total2 = HouseLord(10);
			listB[0] = total2;
			listC[0] = HouseLord(12);
			single[0] = 5;
			total = Exclude(ref single, 1, listC, 1);
			if (AllInHouse(listA, 1, 4) && AllInHouses(listB, 1, kendraHouses, 4) && AnyAspect(listC, 1, single, total))
			{
				listA[0] = HouseLord(9);
				listA[1] = total2;
				MergeUnique(ref listA, 1, listC, 1, ref total);
				AddYoga(0, 326, listA, total);
			}
			// Id 327: Mercury exalted and aspected by the 9th lord, with the 11th lord in a
			// kendra.
			total = HouseLord(9);
			listA[0] = total;
			total2 = HouseLord(11);
			listB[0] = total2;
			listC[0] = 4;
			total = Exclude(ref listA, 1, listC, 1);
			if (IsExalted(mercury) && AnyAspect(listC, 1, listA, total) && AllInHouses(listB, 1, kendraHouses, 4))
			{
				listA[0] = HouseLord(9);
				listA[1] = total2;
				MergeUnique(ref listA, 1, listC, 1, ref total);
				AddYoga(0, 327, listA, total);
			}
			// Id 379: exalted planets in house 9 plus benefics aspecting house 9.
			allPlanets.CopyTo(listA, 0);
			found = (sbyte)FilterExalted(ref listA, 9);
			if (found > 0)
			{
				houseSet[0] = 9;
				found2 = FilterByHouses(ref listA, found, houseSet, 1);
				if (found2 > 0)
				{
					listA.CopyTo(listB, 0);
					benefics.CopyTo(listA, 0);
					found = FilterAspectingHouse(9, ref listA, 9);
					if (found > 0)
					{
						MergeUnique(ref listA, found, listB, found2, ref total);
						AddYoga(0, 379, listA, total);
					}
				}
			}
			// Id 450: the 2nd lord aspected by the Sun, Mars or Jupiter other than itself, and
			// either in the fixed sign set or exalted. The aspecting planets come from listC.
			total = HouseLord(2);
			listA[0] = total;
			listB[0] = 1;
			listB[1] = 3;
			listB[2] = 5;
			total = Exclude(ref listB, 3, listA, 1);
			found = CollectAspects(listA, 1, listB, total);
			if (found > 0 && (AllInFavourableSigns(listA, 1) || IsExalted(listA[0])))
			{
				MergeUnique(ref listC, found, listA, 1, ref total);
				AddYoga(0, 450, listC, total);
			}
			// Ids 478 to 485: Sun to Saturn confined to fixed house spans: houses 1 to 7, runs of
			// four houses, houses 10 and 1, and then three kendras in a row.
			groupTable[33].CopyTo(listA, 0);
			groupTable[33].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 7, houseSet, 7))
			{
				AddYoga(0, 478, listA, 7);
			}
			groupTable[34].CopyTo(listA, 0);
			groupTable[35].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 7, houseSet, 4))
			{
				AddYoga(0, 479, listA, 7);
			}
			groupTable[33].CopyTo(listA, 0);
			groupTable[36].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 7, houseSet, 4))
			{
				AddYoga(0, 480, listA, 7);
			}
			groupTable[33].CopyTo(listA, 0);
			groupTable[37].CopyTo(houseSet, 0);
			if (AllInHouses(listA, 7, houseSet, 4))
			{
				AddYoga(0, 481, listA, 7);
			}
			groupTable[33].CopyTo(listA, 0);
			houseSet[0] = 10;
			houseSet[1] = 1;
			if (AllInHouses(listA, 7, houseSet, 2))
			{
				AddYoga(0, 482, listA, 7);
			}
			for (int k = 0; k < 3; k++)
			{
				groupTable[33].CopyTo(listA, 0);
				groupTable[38 + k].CopyTo(houseSet, 0);
				if (AllInHouses(listA, 7, houseSet, 3))
				{
					AddYoga(100, (ushort)(483 + k), listA, 7);
				}
			}
			// Ids 486 and 487: planets Mars to Saturn in the 2nd or the 12th from the Moon,
			// reported together with the Moon.
			houseSet[0] = 2;
			ShiftHouses(moon, ref houseSet, 1);
			groupTable[41].CopyTo(listA, 0);
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				listB[0] = 2;
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 486, listA, total);
			}
			houseSet[0] = 12;
			ShiftHouses(moon, ref houseSet, 1);
			groupTable[41].CopyTo(listA, 0);
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				listB[0] = 2;
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 487, listA, total);
			}
			// Id 488 needs planets 3 to 9 in the 2nd and 12th signs from the Moon, with found +
			// found2 equal to 7. listB keeps the first set before listA is filtered again.
			groupTable[10].CopyTo(listA, 0);
			houseSet[0] = 2;
			found = FilterByHouseFromMoon(ref listA, 7, houseSet, 1);
			if (found > 0)
			{
				listA.CopyTo(listB, 0);
				houseSet[0] = 12;
				found2 = FilterByHouseFromMoon(ref listA, found, houseSet, 1);
				if (found2 > 0 && found + found2 == 7)
				{
					MergeUnique(ref listB, found, listA, found2, ref total);
					listA[0] = moon;
					MergeUnique(ref listB, total, listA, 1, ref total);
					AddYoga(0, 488, listB, total);
				}
			}
			// Id 525: the Moon in house 10, the 10th lord in house 2 or 6, and the ascendant lord
			// in a kendra.
			total = HouseLord(10);
			listA[0] = total;
			total2 = HouseLord(1);
			listB[0] = total2;
			houseSet[0] = 2;
			houseSet[1] = 6;
			listC[0] = moon;
			if (IsInHouse(moon, 10) && AllInHouses(listA, 1, houseSet, 2) && AllInHouses(listB, 1, kendraHouses, 4))
			{
				listB[0] = total;
				listB[1] = total2;
				MergeUnique(ref listB, 2, listC, 1, ref total);
				AddYoga(0, 525, listB, total);
			}
			// Id 526: the 10th lord with a grade above 2 and aspected by Jupiter (unless Jupiter
			// is that lord), with the 11th lord in house 10.
			total = HouseLord(10);
			listA[0] = total;
			total2 = HouseLord(11);
			listB[0] = total2;
			houseSet[0] = 2;
			houseSet[1] = 6;
			listC[0] = 5;
			found = Exclude(ref listC, 1, listA, 1);
			if (StrengthGrade(total) > 2 && AnyAspect(listA, 1, listC, found) && AllInHouse(listB, 1, 10))
			{
				listB[0] = total;
				listB[1] = total2;
				MergeUnique(ref listB, 2, listC, 1, ref total);
				AddYoga(0, 526, listB, total);
			}
			// Candidates and ids pair by index: the Sun gives 554, Saturn 555, Venus 557, the Moon
			// 559 and Mercury 560. Each needs more than three strong planets, all in one of houses
			// 1, 4, 5, 7, 9 or 10, with the strongest of them being the candidate.
			sbyte[] candidates = new sbyte[5] { sun, saturn, venus, moon, mercury };
			ushort[] candidateIds = new ushort[5] { 554, 555, 557, 559, 560 };
			houseSet[0] = 5;
			houseSet[1] = 9;
			for (int k = 0; k < candidates.Length; k++)
			{
				allPlanets.CopyTo(listA, 0);
				found = CollectStrongPlanets(listA, 9);
				if (found > 3 && (AllInHouse(listB, found, 1) || AllInHouse(listB, found, 4) || AllInHouse(listB, found, 5) || AllInHouse(listB, found, 7) || AllInHouse(listB, found, 9) || AllInHouse(listB, found, 10)) && StrongestPlanet(listB, found) == candidates[k])
				{
					listA[0] = candidates[k];
					AddYoga(0, candidateIds[k], listA, 1);
				}
			}
			// Id 561: more than two strong planets with codes 1 to 3, more than two of them in
			// house 10, and the 10th lord graded above 2.
			allPlanets.CopyTo(listA, 0);
			found = CollectStrongPlanets(listA, 9);
			listC[0] = HouseLord(10);
			if (found > 2 && AllStronglyPlaced(listB, found))
			{
				houseSet[0] = 10;
				found = FilterByHouses(ref listB, found, houseSet, 1);
				if (found > 2 && StrengthGrade(listC[0]) > 2)
				{
					MergeUnique(ref listB, found, listC, 1, ref total);
					AddYoga(0, 561, listB, total);
				}
			}
			// Id 562: the 10th lord in house 7 with a grade below 3.
			listA[0] = HouseLord(10);
			if (IsInHouse(listA[0], 7) && StrengthGrade(listA[0]) < 3)
			{
				AddYoga(0, 562, listA, 1);
			}
			// Id 631: ascendant in sign 1, Jupiter in house 9, and distinct 12th and 9th lords
			// both in house 1.
			listA[0] = HouseLord(12);
			listA[1] = HouseLord(9);
			if (listA[0] != listA[1] && IsAscendantSign(aries) && IsInHouse(jupiter, 9) && AllInHouse(listA, 2, 1))
			{
				MergeUnique(ref listB, 1, listA, 1, ref total);
				AddYoga(0, 631, listB, total);
			}
			// Id 675: Sun, Moon, Mercury and Venus (row 44) all in sign 6.
			groupTable[44].CopyTo(listA, 0);
			signs[0] = virgo;
			if (AllInSigns(listA, 4, signs, 1))
			{
				AddYoga(1, 675, listA, 4);
			}
			// Id 679: the Moon in the same house as Mars.
			listA[0] = moon;
			listA[1] = mars;
			if (IsInHouse(moon, housePos[mars]))
			{
				AddYoga(1, 679, listA, 2);
			}
			// Id 680: fixed signs for Jupiter, Venus and Mercury, plus another benefic aspecting
			// Mercury.
			listA[0] = mercury;
			listA[1] = jupiter;
			listA[2] = venus;
			benefics.CopyTo(listB, 0);
			listC[0] = mercury;
			found = Exclude(ref listB, 4, listC, 1);
			if ((IsInSign(jupiter, virgo) || IsInSign(jupiter, libra)) && (IsInSign(venus, aries) || IsInSign(venus, taurus)) && IsInSign(mercury, scorpio) && CollectAspects(listC, 1, listB, found) > 0)
			{
				MergeUnique(ref listB, found, listA, 3, ref total);
				AddYoga(1, 680, listB, total);
			}
			// Id 773: Mercury and Jupiter both in the 10th from the Moon.
			listA[0] = mercury;
			listA[1] = jupiter;
			houseSet[0] = 10;
			if (AllInHousesFromMoon(listA, 2, houseSet, 1))
			{
				AddYoga(100, 773, listA, 2);
			}
			// Ids 776 to 779 run CheckLordExchange over pairs drawn from houses 6, 8 and 12,
			// passing the house left over as remainingHouse.
			CheckLordExchange(12, 8, 6, 776, ref total);
			CheckLordExchange(6, 8, 12, 777, ref total);
			CheckLordExchange(8, 6, 12, 778, ref total);
			CheckLordExchange(12, 6, 8, 779, ref total);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Second pass. Appends the house-based rules with yogaGroup 3 (ids + 800) and then 4 (ids +
	/// 1000). It reads housePos, placement, navamsaSign and SHAD as CalcGeneralYogas left them and
	/// does not clear the lists, so it must follow that pass.
	/// </summary>
	internal void CalcHouseYogas()
	{
		sbyte found = 0;
		sbyte found2 = 0;
		sbyte lord = 0;
		sbyte total = 0;
		try
		{
			yogaGroup = 3;
			// Stored as 814: benefics aspecting house 3 and benefics aspecting Mars's house, with
			// Mars above grade 2. Mars enters the report from listC.
			benefics.CopyTo(listA, 0);
			listC[0] = mars;
			found = FilterAspectingHouse(3, ref listA, 4);
			if (found > 0 && StrengthGrade(mars) > 2)
			{
				listA.CopyTo(listB, 0);
				benefics.CopyTo(listA, 0);
				found2 = FilterAspectingHouse(housePos[mars], ref listA, 4);
				if (found2 > 0)
				{
					MergeUnique(ref listA, found2, listB, found, ref total);
					MergeUnique(ref listA, total, listC, 1, ref total);
					AddYoga(13, 14, listA, total);
				}
			}
			// Stored as 829: the 3rd lord's dispositor in its own sign.
			total = HouseLord(3);
			lord = Dispositor(total);
			if (IsOwnSign(lord))
			{
				listB[0] = total;
				listB[1] = lord;
				listC[0] = lord;
				MergeUnique(ref listB, 2, listC, 1, ref total);
				AddYoga(100, 29, listB, total);
			}
			// Stored as 839, and as 840 below for Jupiter: the 3rd lord in the same house as
			// Mercury.
			listB[0] = HouseLord(3);
			if (IsInHouse(listB[0], housePos[mercury]))
			{
				listA[0] = mercury;
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(19, 39, listA, total);
			}
			listB[0] = HouseLord(3);
			if (IsInHouse(listB[0], housePos[jupiter]))
			{
				listA[0] = jupiter;
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(40, 40, listA, total);
			}
			// Stored as 848: the 3rd lord and Mercury both in house 1, with Mercury not being that
			// lord.
			listB[0] = HouseLord(3);
			if (mercury != listB[0] && IsInHouse(listB[0], 1) && IsInHouse(mercury, 1))
			{
				listA[0] = mercury;
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(21, 48, listA, total);
			}
			// Stored as 850: malefics in house 3. The next rule, 854, needs malefics other than
			// the 3rd lord aspecting the 3rd lord's house.
			malefics.CopyTo(listA, 0);
			houseSet[0] = 3;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				AddYoga(21, 50, listA, found);
			}
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(3);
			total = Exclude(ref listA, 5, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
			if (found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(21, 54, listA, total);
			}
			// Stored as 891: benefics in house 3.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 3;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found > 0)
			{
				AddYoga(13, 91, listA, found);
			}
			// Stored as 906 and 907: the 3rd lord in Ketu's house, or in Rahu's house. Rahu in
			// house 1 on its own also gives 907.
			listB[0] = HouseLord(3);
			listA[0] = ketu;
			if (IsInHouse(listB[0], housePos[ketu]))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(21, 106, listA, total);
			}
			listB[0] = HouseLord(3);
			listA[0] = rahu;
			if (IsInHouse(listB[0], housePos[rahu]))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(20, 107, listA, total);
			}
			else
			{
				listA[0] = rahu;
				if (IsInHouse(listA[0], 1))
				{
					AddYoga(0, 107, listA, 1);
				}
			}
			// Group 4 adds 1000. Id 1006: exalted planets in house 4, the 9th lord in a kendra,
			// and the 4th lord coded 1 or 4.
			yogaGroup = 4;
			groupTable[11].CopyTo(listA, 0);
			listB[0] = HouseLord(9);
			listC[0] = HouseLord(4);
			houseSet[0] = 4;
			found = FilterByHouses(ref listA, 9, houseSet, 1);
			if (found > 0)
			{
				found2 = (sbyte)FilterExalted(ref listA, found);
				if (found2 > 0 && AllInHouses(listB, 1, kendraHouses, 4) && (IsExalted(listC[0]) || AllFriendly(listC, 1)))
				{
					MergeUnique(ref listA, found2, listB, 1, ref total);
					MergeUnique(ref listA, total, listC, 1, ref total);
					AddYoga(9, 6, listA, total);
				}
			}
			// Stored as 1007: benefics in house 3, with the 3rd and 4th lords both above grade 2.
			benefics.CopyTo(listA, 0);
			total = HouseLord(3);
			lord = HouseLord(4);
			houseSet[0] = 3;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found > 0 && StrengthGrade(total) > 2 && StrengthGrade(lord) > 2)
			{
				AddYoga(9, 7, listA, found);
			}
			// Stored as 1010: the 10th and 4th lords, with Saturn removed, sharing Saturn's house,
			// in a kendra.
			listA[0] = HouseLord(10);
			listA[1] = HouseLord(4);
			listB[0] = saturn;
			found = Exclude(ref listA, 2, listB, 1);
			if (AllConjunct(ref listA, found, listB, 1) && AllInHouses(listA, found, kendraHouses, 4))
			{
				AddYoga(9, 10, listA, total);
			}
			// Stored as 1011: one of the first four malefics in house 12, with the 4th lord also
			// in house 12.
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(4);
			houseSet[0] = 12;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (IsInHouse(listB[0], 12) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(10, 11, listA, total);
			}
			// Stored as 1012: the navamsa lord of the 4th lord in house 12.
			listB[0] = HouseLord(4);
			listA[0] = NavamsaLord(listB[0]);
			if (IsInHouse(listA[0], 12))
			{
				AddYoga(10, 12, listA, 1);
			}
			// Stored as 1088: the 10th lord in house 4, with a malefic other than itself aspecting
			// house 4.
			listB[0] = HouseLord(10);
			malefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 5, listB, 1);
			found = FilterAspectingHouse(4, ref listA, total);
			if (IsInHouse(listB[0], 4) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 88, listA, total);
			}
			// Stored as 1089: all malefics other than the 8th lord in one house with it, and the
			// 8th lord in house 4.
			listB[0] = HouseLord(8);
			malefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 5, listB, 1);
			if (AllConjunct(ref listA, total, listB, 1) && IsInHouse(listB[0], 4))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 89, listA, total);
			}
			// Stored as 1090: the Sun or the Moon in house 4, with the Moon below grade 3.
			listA[0] = sun;
			listA[1] = moon;
			houseSet[0] = 4;
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (found > 0 && StrengthGrade(moon) < 3)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 90, listA, total);
			}
			// Stored as 1091: benefics in house 4. If all of them are in the signs listed in
			// listB, all are reported; otherwise the first one coded 1 or 4 is reported alone.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 4;
			listB[0] = 1;
			listB[1] = 2;
			listB[2] = 4;
			listB[3] = 6;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found > 0)
			{
				if (AllInSigns(listA, found, listB, 4))
				{
					AddYoga(0, 91, listA, found);
				}
				else
				{
					for (sbyte k = 0; k < found; k++)
					{
						if (IsExalted(listA[k]) || IsFriendly(listA[k]))
						{
							listA[0] = listA[k];
							AddYoga(0, 91, listA, 1);
							break;
						}
					}
				}
			}
			listA[0] = jupiter;
			listA[1] = venus;
			if (AllInHouse(listA, 2, 1))
			{
				AddYoga(0, 94, listA, 2);
			}
			// Stored as 1097: FriendPermanent equal to 1 in both directions (value + 2 == 3)
			// between the 1st and 4th lords, and a benefic other than those two aspecting either
			// of them.
			benefics.CopyTo(listA, 0);
			listB[0] = HouseLord(1);
			listB[1] = HouseLord(4);
			total = Exclude(ref listA, 4, listB, 2);
			if (GlobalFunction.ActiveSet.FriendPermanent[listB[0]][listB[1]] + 2 == 3 && GlobalFunction.ActiveSet.FriendPermanent[listB[1]][listB[0]] + 2 == 3 && AnyAspect(listB, 2, listA, total))
			{
				listA[0] = listB[1];
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(0, 97, listA, total);
			}
			// Stored as 1098: distinct 1st and 4th lords, the 4th lord in a kendra, aspected by
			// the 1st lord and by another benefic.
			listC[0] = HouseLord(1);
			listB[0] = HouseLord(4);
			if (listC[0] != listB[0])
			{
				benefics.CopyTo(listA, 0);
				if (AllInHouses(listB, 1, kendraHouses, 4) && AnyAspect(listB, 1, listC, 1))
				{
					total = Exclude(ref listA, 4, listB, 1);
					if (AnyAspect(listB, 1, listA, total))
					{
						listB[1] = listC[0];
						found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
						MergeUnique(ref listA, found, listB, 2, ref total);
						AddYoga(0, 98, listA, total);
					}
				}
			}
			// Stored as 1102: the 4th lord in house 4 above grade 2, with another benefic
			// aspecting house 4.
			listB[0] = HouseLord(4);
			benefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 4, listB, 1);
			found = FilterAspectingHouse(4, ref listA, total);
			if (StrengthGrade(listB[0]) > 2 && IsInHouse(listB[0], 4) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(11, 102, listA, total);
			}
			// Stored as 1108: benefics in house 3, with the 1st and 4th lords both above grade 2.
			listB[0] = HouseLord(1);
			listC[0] = HouseLord(4);
			benefics.CopyTo(listA, 0);
			houseSet[0] = 3;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (found > 0 && StrengthGrade(listB[0]) > 2 && StrengthGrade(listC[0]) > 2)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				MergeUnique(ref listA, total, listC, 1, ref total);
				AddYoga(9, 108, listA, total);
			}
			// Stored as 1114: the 4th lord is a natural benefic and shares a house with a distinct
			// 9th lord.
			listB[0] = HouseLord(4);
			listC[0] = HouseLord(9);
			benefics.CopyTo(listA, 0);
			if (listB[0] != listC[0] && IsInHouse(listB[0], housePos[listC[0]]) && IsNaturalBenefic(listB, 1))
			{
				listB[1] = listC[0];
				MergeUnique(ref listA, found, listB, 2, ref total);
				AddYoga(11, 114, listA, total);
			}
			// Stored as 1115: the 4th lord in house 9 and the ascendant lord in the 11th from the
			// 9th lord.
			listB[0] = HouseLord(1);
			listC[0] = HouseLord(9);
			houseSet[0] = 11;
			ShiftHouses(listC[0], ref houseSet, 1);
			listA[0] = HouseLord(4);
			if (IsInHouse(listA[0], 9) && AllInHouse(listB, 1, houseSet[0]))
			{
				listB[1] = listC[0];
				MergeUnique(ref listA, 1, listB, 2, ref total);
				AddYoga(11, 115, listA, total);
			}
			// Stored as 1117: the 4th lord in a kendra, with its dispositor in house 1.
			listA[0] = HouseLord(4);
			listB[0] = Dispositor(listA[0]);
			if (AllInHouses(listA, 1, kendraHouses, 4) && IsInHouse(listB[0], 1))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(11, 117, listA, total);
			}
			// Stored as 1132: more than two exalted planets, and an exalted 9th lord in a kendra.
			listB[0] = HouseLord(9);
			groupTable[11].CopyTo(listA, 0);
			found = (sbyte)FilterExalted(ref listA, 9);
			if (found > 2 && AllInHouses(listB, 1, kendraHouses, 4) && IsExalted(listB[0]))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(11, 132, listA, total);
			}
			// Stored as 1133: an exalted 12th lord in the 2nd lord's house, aspected by the 9th
			// lord.
			listB[0] = HouseLord(12);
			listC[0] = HouseLord(2);
			listA[0] = HouseLord(9);
			if (IsExalted(listB[0]) && IsInHouse(listB[0], housePos[listC[0]]) && AnyAspect(listB, 1, listA, 1))
			{
				listB[1] = listC[0];
				MergeUnique(ref listA, 1, listB, 2, ref total);
				AddYoga(11, 133, listA, total);
			}
			// Stored as 1134: the 10th lord in house 4, joined there by the 11th or 9th lord.
			listB[0] = HouseLord(10);
			listA[0] = HouseLord(11);
			listA[1] = HouseLord(9);
			houseSet[0] = 4;
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (AllInHouses(listB, 1, houseSet, 1) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(11, 134, listA, total);
			}
			// Stored as 1135: exalted planets in house 10, with the 1st or 9th lord aspecting
			// house 10.
			groupTable[11].CopyTo(listA, 0);
			found = (sbyte)FilterExalted(ref listA, 9);
			if (found > 0)
			{
				houseSet[0] = 10;
				found = FilterByHouses(ref listA, found, houseSet, 1);
				if (found > 0)
				{
					listA.CopyTo(listB, 0);
					listA[0] = HouseLord(1);
					listA[1] = HouseLord(9);
					found2 = FilterAspectingHouse(10, ref listA, 2);
					if (found2 > 0)
					{
						MergeUnique(ref listA, found2, listB, found, ref total);
						AddYoga(11, 135, listA, total);
					}
				}
			}
			// Stored as 1137: the 9th, 10th and 11th lords each in house 3, 4 or 11.
			houseSet[0] = 3;
			houseSet[1] = 4;
			houseSet[2] = 11;
			listA[0] = HouseLord(9);
			listA[1] = HouseLord(10);
			listA[2] = HouseLord(11);
			if (AllInHouses(listA, 3, houseSet, 3))
			{
				listB[0] = HouseLord(10);
				MergeUnique(ref listA, 3, listB, 1, ref total);
				AddYoga(11, 137, listA, total);
			}
			// Stored as 1146: the 10th and 11th lords in house 4, with a benefic aspecting house
			// 1.
			benefics.CopyTo(listA, 0);
			listB[0] = HouseLord(10);
			listB[1] = HouseLord(11);
			found = FilterAspectingHouse(1, ref listA, 4);
			if (AllInHouse(listB, 2, 4) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 2, ref total);
				AddYoga(11, 146, listA, total);
			}
			// Stored as 1157: the 4th lord and Venus in kendras, with Mercury exalted.
			listA[0] = HouseLord(4);
			listA[1] = venus;
			listB[0] = mercury;
			if (AllInHouses(listA, 2, kendraHouses, 4) && IsExalted(listB[0]))
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 157, listA, total);
			}
			// Stored as 1163: sign 1, 4, 7 or 10 on house 4, the 4th lord in house 6, and Mars in
			// house 12.
			listA[0] = HouseLord(4);
			listB[0] = mars;
			total = HouseSign(4);
			if ((total == 1 || total == 4 || total == 7 || total == 10) && IsInHouse(listA[0], 6) && IsInHouse(listB[0], 12))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(100, 163, listA, total);
			}
			// Stored as 1222: an exalted Mercury in a kendra or trikona (row 46).
			listA[0] = mercury;
			groupTable[46].CopyTo(listB, 0);
			if (AllInHouses(listA, 1, listB, 6) && IsExalted(listA[0]))
			{
				AddYoga(0, 222, listA, 1);
			}
			// Stored as 1259: the 4th and 2nd lords in house 9 with another benefic there, and the
			// 9th lord in the fixed sign set.
			listB[0] = HouseLord(4);
			listB[1] = HouseLord(2);
			benefics.CopyTo(listA, 0);
			listC[0] = HouseLord(9);
			houseSet[0] = 9;
			found = Exclude(ref listA, 4, listB, 2);
			found = FilterByHouses(ref listA, found, houseSet, 1);
			if (AllInHouse(listB, 2, 9) && found > 0 && AllInFavourableSigns(listC, 1))
			{
				MergeUnique(ref listA, 4, listB, 2, ref total);
				MergeUnique(ref listA, total, listC, 1, ref total);
				AddYoga(0, 259, listA, total);
			}
			// Stored as 1260: the 2nd and 11th lords in house 4, with the 4th lord coded 1 or 3.
			listA[0] = HouseLord(2);
			listA[1] = HouseLord(11);
			listB[0] = HouseLord(4);
			if (AllInHouse(listA, 2, 4) && IsExaltedOrOwn(listB[0]))
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 260, listA, total);
			}
			// Stored as 1261: the 11th lord in house 4 with another benefic there.
			listB[0] = HouseLord(11);
			benefics.CopyTo(listA, 0);
			houseSet[0] = 4;
			found = Exclude(ref listA, 4, listB, 1);
			found = FilterByHouses(ref listA, found, houseSet, 1);
			if (AllInHouse(listB, 1, 4) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 4, ref total);
				AddYoga(0, 261, listA, total);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Third pass, covering groups 5, 6, 7, 8 and 12 (offsets 1300 to 2900) and group 13, whose ids
	/// 3000 to 3022 are stored unchanged. It swaps listA to listD for nine-entry arrays, refreshes
	/// navamsaDignity and, like CalcHouseYogas, appends to the results using the tables from the
	/// first pass.
	/// </summary>
	internal void CalcHouseYogasFurther()
	{
		sbyte found2 = 0;
		sbyte found = 0;
		sbyte[] dignityCounts = new sbyte[10];
		sbyte found3;
		sbyte found4;
		sbyte total = 0;
		sbyte lord;
		sbyte planet;
		sbyte[] signGroup;
		bool flag = false;
		try
		{
			// These arrays replace the 20-entry ones for the rest of this instance's life.
			listA = new sbyte[9];
			listB = new sbyte[9];
			listC = new sbyte[9];
			listD = new sbyte[9];
			// Recomputed from the navamsaSign values the first pass left.
			FillNavamsaDignity(ref navamsaDignity);
			yogaGroup = 5;
			// Stored as 1314: malefics in house 5, and malefics in Jupiter's house. If no malefic
			// is in house 5, the rule instead looks for malefics other than the 5th lord in the
			// 5th lord's house, again together with malefics in Jupiter's house.
			malefics.CopyTo(listA, 0);
			listB[0] = jupiter;
			houseSet[0] = 5;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				listA.CopyTo(listC, 0);
				malefics.CopyTo(listA, 0);
				houseSet[0] = housePos[listB[0]];
				found2 = FilterByHouses(ref listA, 5, houseSet, 1);
				if (found2 > 0)
				{
					MergeUnique(ref listA, found2, listC, found, ref total);
					MergeUnique(ref listA, total, listB, 1, ref total);
					AddYoga(25, 14, listA, total);
				}
			}
			else
			{
				malefics.CopyTo(listA, 0);
				listB[0] = HouseLord(5);
				found = Exclude(ref listA, 5, listB, 1);
				houseSet[0] = housePos[HouseLord(5)];
				listB[0] = jupiter;
				found = FilterByHouses(ref listA, found, houseSet, 1);
				if (found > 0)
				{
					listA.CopyTo(listC, 0);
					malefics.CopyTo(listA, 0);
					houseSet[0] = housePos[listB[0]];
					found2 = FilterByHouses(ref listA, 5, houseSet, 1);
					if (found2 > 0)
					{
						MergeUnique(ref listA, found2, listC, found, ref total);
						MergeUnique(ref listA, total, listB, 1, ref total);
						AddYoga(25, 14, listA, total);
					}
				}
			}
			// Stored as 1316: the 5th lord with navamsaDignity above 5, debilitated or combust,
			// and either standing in one of the two listed houses (the ascendant lord's house or
			// its own) or aspected by a malefic.
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(5);
			houseSet[0] = housePos[HouseLord(1)];
			houseSet[1] = housePos[listB[0]];
			total = Exclude(ref listA, 5, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
			if (navamsaDignity[listB[0]] > 5 && (IsDebilitated(listB[0]) || GlobalFunction.ActiveSet.Combust[listB[0]] > 0) && (AllInHouses(listB, 1, houseSet, 2) || found > 0))
			{
				if (found > 0)
				{
					MergeUnique(ref listA, found, listB, 1, ref total);
				}
				else
				{
					listB.CopyTo(listA, 0);
					total = 1;
				}
				AddYoga(25, 16, listA, total);
			}
			// Stored as 1338: a naturally benefic 5th lord that is aspected by another benefic or
			// stands in the fixed sign set.
			benefics.CopyTo(listA, 0);
			listB[0] = HouseLord(5);
			if (IsNaturalBenefic(listB, 1))
			{
				total = Exclude(ref listA, 4, listB, 1);
				found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
				if (found > 0 || AllInFavourableSigns(listB, 1))
				{
					MergeUnique(ref listA, found, listB, 1, ref total);
					AddYoga(27, 38, listA, total);
				}
			}
			// Stored as 1341: a benefic aspecting the house of the 5th lord's navamsa lord.
			benefics.CopyTo(listA, 0);
			listB[0] = NavamsaLord(HouseLord(5));
			total = Exclude(ref listA, 4, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
			if (found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(27, 41, listA, total);
			}
			// Stored as 1342: Jupiter's navamsa lord in a kendra or trikona and aspected by the
			// 5th lord.
			listA[0] = HouseLord(5);
			listB[0] = NavamsaLord(jupiter);
			groupTable[47].CopyTo(listC, 0);
			if (AllInHouses(listB, 1, listC, 6) && AnyAspect(listB, 1, listA, 1))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(27, 42, listA, total);
			}
			// Stored as 1359: Venus in Mercury's house, with navamsaDignity of Jupiter equal to 3.
			listA[0] = mercury;
			listA[1] = jupiter;
			listA[2] = venus;
			if (IsInHouse(venus, housePos[mercury]) && navamsaDignity[jupiter] == 3)
			{
				AddYoga(0, 59, listA, 3);
			}
			// Stored as 1361: the 5th lord in an even sign with the Moon or Venus beside it, and
			// its navamsa lord being the Moon or Venus.
			listB[0] = HouseLord(5);
			listA[0] = moon;
			listA[1] = venus;
			listC[0] = NavamsaLord(listB[0]);
			houseSet[0] = housePos[listB[0]];
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (IsInEvenSign(listB[0]) && found > 0 && (listC[0] == moon || listC[0] == venus))
			{
				listB[1] = listC[0];
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 61, listA, total);
			}
			// Stored as 1392: Jupiter in house 5, Saturn in house 9 and Rahu in house 1.
			if (IsInHouse(jupiter, 5) && IsInHouse(saturn, 9) && IsInHouse(rahu, 1))
			{
				listA[0] = jupiter;
				listA[1] = saturn;
				listA[2] = rahu;
				AddYoga(24, 92, listA, 3);
			}
			// Stored as 1400: sign 4 on house 5, with Saturn there and no other planet.
			total = HouseSign(5);
			groupTable[11].CopyTo(listA, 0);
			listB[0] = saturn;
			found = Exclude(ref listA, 9, listB, 1);
			houseSet[0] = 5;
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			if (total == cancer && IsInHouse(saturn, 5) && found2 == 0)
			{
				listA[0] = saturn;
				AddYoga(24, 100, listA, 1);
			}
			// Stored as 1409: the Moon in house 5 in an odd sign, aspected by the Sun.
			listA[0] = moon;
			listB[0] = sun;
			if (IsInHouse(moon, 5) && IsInOddSign(listA[0]) && AnyAspect(listA, 1, listB, 1))
			{
				listA[0] = sun;
				listA[1] = moon;
				AddYoga(25, 109, listA, 2);
			}
			// Stored as 1410: sign 3, 6, 10 or 11 on house 5, with Saturn aspecting that house.
			total = HouseSign(5);
			listA[0] = saturn;
			if ((total == 3 || total == 6 || total == 10 || total == 11) && AnyAspectOnHouse(5, listA, 1))
			{
				AddYoga(25, 110, listA, 1);
			}
			// Stored as 1411: the 5th lord below grade 3, with no aspect in either direction
			// between it and the 1st and 7th lords.
			listB[0] = HouseLord(5);
			listA[0] = HouseLord(1);
			listA[1] = HouseLord(7);
			total = Exclude(ref listA, 2, listB, 1);
			if (StrengthGrade(listB[0]) < 3 && CollectAspects(listB, 1, listA, total) == 0 && CollectAspects(listA, total, listB, 1) == 0)
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(25, 111, listA, total);
			}
			// Stored as 1428: the 5th lord's navamsa lord is the Sun, Mars or Jupiter, and one of
			// these three other than the lord aspects the lord's house. If that fails, the same
			// test runs for the 9th lord.
			listB[0] = HouseLord(5);
			total = NavamsaLord(listB[0]);
			listA[0] = sun;
			listA[1] = mars;
			listA[2] = jupiter;
			found = Exclude(ref listA, 3, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, found);
			if ((total == sun || total == mars || total == jupiter) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(24, 128, listA, total);
			}
			else
			{
				listB[0] = HouseLord(9);
				total = NavamsaLord(listB[0]);
				listA[0] = sun;
				listA[1] = mars;
				listA[2] = jupiter;
				found = Exclude(ref listA, 3, listB, 1);
				found = FilterAspectingHouse(housePos[listB[0]], ref listA, found);
				if ((total == sun || total == mars || total == jupiter) && found > 0)
				{
					MergeUnique(ref listA, found, listB, 1, ref total);
					AddYoga(24, 128, listA, total);
				}
			}
			// Stored as 1430: the Moon or Venus linked to house 5 by aspect or as the 5th lord's
			// navamsa lord, with both Mars and Saturn aspecting house 5.
			listB[0] = HouseLord(5);
			total = NavamsaLord(listB[0]);
			listA[0] = moon;
			listA[1] = venus;
			found = FilterAspectingHouse(5, ref listA, 2);
			if (total == moon || total == venus || found > 0)
			{
				listB[0] = mars;
				listB[1] = saturn;
				found2 = FilterAspectingHouse(5, ref listB, 2);
				if (found2 == 2)
				{
					listC[0] = total;
					MergeUnique(ref listA, found, listC, 1, ref total);
					MergeUnique(ref listA, total, listB, found2, ref total);
					AddYoga(25, 130, listA, total);
				}
			}
			// Stored as 1433: navamsaDignity equal to 3 for the navamsa lord of the 5th lord.
			listA[0] = NavamsaLord(HouseLord(5));
			if (navamsaDignity[listA[0]] == 3)
			{
				AddYoga(24, 133, listA, 1);
			}
			// Stored as 1534: the Moon or Venus aspecting house 5, with sign 2, 4 or 7 on it.
			listA[0] = moon;
			listA[1] = venus;
			total = HouseSign(5);
			found = FilterAspectingHouse(5, ref listA, 2);
			if (found > 0 && (total == 2 || total == 4 || total == 7))
			{
				AddYoga(24, 234, listA, found);
			}
			// Stored as 1583: Rahu or Ketu in house 5.
			listA[0] = rahu;
			listA[1] = ketu;
			houseSet[0] = 5;
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (found > 0)
			{
				AddYoga(24, 283, listA, found);
			}
			// Stored as 1584: the Sun in house 5, aspected by the first benefic, the Moon, which
			// is the only benefic tested.
			listB[0] = sun;
			benefics.CopyTo(listA, 0);
			found = FilterAspectingHouse(5, ref listA, 1);
			if (found > 0 && IsInHouse(listB[0], 5))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(24, 284, listA, total);
			}
			// Stored as 1585: the Moon in an odd sign in house 5, with its navamsa lord Venus or
			// Venus also in house 5.
			listA[0] = moon;
			listB[0] = NavamsaLord(listA[0]);
			if (IsInOddSign(moon) && IsInHouse(listA[0], 5) && (listB[0] == venus || IsInHouse(venus, 5)))
			{
				listA[0] = moon;
				listA[1] = venus;
				AddYoga(24, 285, listA, 2);
			}
			// Stored as 1592: Saturn in sign 10 at under 6.67° within the sign; HouseSign of
			// Saturn's house is Saturn's own sign.
			listA[0] = saturn;
			total = HouseSign(housePos[saturn]);
			if (total == capricorn && Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[saturn], 30.0) < 6.67)
			{
				AddYoga(24, 292, listA, 1);
			}
			// Group 6 adds 1700. Id 1701: the 2nd lord and Rahu both in house 6; otherwise a 2nd
			// lord distinct from Rahu's dispositor standing in that dispositor's house.
			yogaGroup = 6;
			listA[0] = HouseLord(2);
			listA[1] = rahu;
			if (AllInHouse(listA, 2, 6))
			{
				AddYoga(100, 1, listA, 2);
			}
			else
			{
				listA[0] = Dispositor(rahu);
				listB[0] = HouseLord(2);
				if (listA[0] != listB[0] && IsInHouse(listB[0], housePos[listA[0]]))
				{
					MergeUnique(ref listA, 1, listB, 1, ref total);
					AddYoga(100, 1, listA, total);
				}
			}
			// Stored as 1703: the 2nd lord in house 6 with two or more of Mercury, Rahu and Ketu;
			// otherwise the same fallback as 1701.
			listB[0] = HouseLord(2);
			listA[0] = mercury;
			listA[1] = rahu;
			listA[2] = ketu;
			houseSet[0] = 6;
			found = FilterByHouses(ref listA, 3, houseSet, 1);
			if (IsInHouse(listB[0], 6) && found > 1)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 3, listA, total);
			}
			else
			{
				listA[0] = Dispositor(rahu);
				listB[0] = HouseLord(2);
				if (listA[0] != listB[0] && IsInHouse(listB[0], housePos[listA[0]]))
				{
					MergeUnique(ref listA, 1, listB, 1, ref total);
					AddYoga(100, 3, listA, total);
				}
			}
			// Stored as 1711: the ascendant lord in house 6 with three or more of the Moon,
			// Mercury, Rahu and Ketu, and Venus aspecting house 6.
			listA[0] = moon;
			listA[1] = mercury;
			listA[2] = rahu;
			listA[3] = ketu;
			listB[0] = HouseLord(1);
			houseSet[0] = 6;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (IsInHouse(listB[0], 6) && found > 2)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				listB[0] = venus;
				if (AnyAspectOnHouse(6, listB, 1))
				{
					MergeUnique(ref listA, total, listB, 1, ref total);
					AddYoga(100, 11, listA, total);
				}
			}
			// Stored as 1712: three or more of the same four planets in house 1, with the
			// ascendant lord elsewhere.
			listA[0] = moon;
			listA[1] = mercury;
			listA[2] = rahu;
			listA[3] = ketu;
			listB[0] = HouseLord(1);
			houseSet2[0] = 1;
			found = FilterByHouses(ref listA, 4, houseSet2, 1);
			if (!IsInHouse(listB[0], 1) && found > 2)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 12, listA, total);
			}
			// Stored as 1715: four or more malefics in house 1.
			groupTable[49].CopyTo(listA, 0);
			houseSet[0] = 1;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 3)
			{
				AddYoga(100, 15, listA, found);
			}
			// Stored as 1720: the 1st and 6th lords both in Jupiter's house.
			listA[0] = HouseLord(1);
			listA[1] = HouseLord(6);
			listB[0] = jupiter;
			if (AllInHouse(listA, 2, housePos[listB[0]]))
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 20, listA, total);
			}
			// Stored as 1740: Saturn in house 1 with Mercury in its own sign, or Mercury and
			// Saturn both in house 4.
			listA[0] = mercury;
			listA[1] = saturn;
			if ((IsInHouse(saturn, 1) && IsOwnSign(mercury)) || AllInHouse(listA, 2, 4))
			{
				AddYoga(100, 40, listA, 2);
			}
			// Stored as 1757: Saturn in house 6, with a malefic other than the 6th lord aspecting
			// the 6th lord's house.
			listB[0] = HouseLord(6);
			malefics.CopyTo(listA, 0);
			total = Exclude(ref listA, 5, listB, 1);
			found = FilterAspectingHouse(housePos[listB[0]], ref listA, total);
			if (IsInHouse(saturn, 6) && found > 0)
			{
				listB[0] = saturn;
				MergeUnique(ref listB, 1, listA, found, ref total);
				AddYoga(100, 57, listB, total);
			}
			// Stored as 1765: combines the Moon in house 6, Saturn in house 8, the Moon or Mercury
			// in house 12, and the ascendant lord's navamsa lord sharing a sign with a malefic.
			listA[0] = 2;
			listA[1] = 4;
			listC[0] = NavamsaLord(HouseLord(1));
			houseSet[0] = 12;
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (IsInHouse(moon, 6) && IsInHouse(saturn, 8) && found > 0 && ConjunctMalefic(listC, 1))
			{
				listA[0] = moon;
				listA[1] = saturn;
				listB[1] = listC[0];
				MergeUnique(ref listA, 2, listB, 2, ref total);
				AddYoga(100, 65, listA, total);
			}
			// Stored as 1766: the 6th lord in house 1 or below grade 3; otherwise Mars in house 1.
			listB[0] = HouseLord(6);
			if (IsInHouse(listB[0], 1) || StrengthGrade(listB[0]) < 3)
			{
				AddYoga(100, 66, listB, 1);
			}
			else if (IsInHouse(mars, 1))
			{
				AddYoga(100, 66, listB, 1);
			}
			// Stored as 1802: Saturn in house 6 or 8. The next rule, 1804, also needs the Moon in
			// Saturn's house.
			listA[0] = saturn;
			houseSet[0] = 6;
			houseSet[1] = 8;
			if (AllInHouses(listA, 1, houseSet, 2))
			{
				AddYoga(100, 102, listA, 1);
			}
			listA[0] = saturn;
			houseSet[0] = 6;
			houseSet[1] = 8;
			if (AllInHouses(listA, 1, houseSet, 2) && IsInHouse(listA[0], housePos[moon]))
			{
				listA[0] = moon;
				listA[1] = saturn;
				AddYoga(100, 104, listA, 2);
			}
			listB[0] = moon;
			houseSet[0] = 6;
			houseSet[1] = 8;
			malefics.CopyTo(listA, 0);
			houseSet2[0] = housePos[moon];
			found = FilterByHouses(ref listA, 5, houseSet2, 1);
			if (SignModality(listB[0]) == 3 && StrengthGrade(listB[0]) < 3 && AllInHouses(listB, 1, houseSet, 2) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 105, listA, total);
			}
			// Stored as 1806: a naturally malefic 8th lord with malefics in house 8.
			listB[0] = HouseLord(8);
			malefics.CopyTo(listA, 0);
			houseSet[0] = 8;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (IsNaturalMalefic(listB, 1) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 106, listA, total);
			}
			// Stored as 1808: the 12th lord in the fixed sign set, its navamsa lord sharing a sign
			// with a benefic, or another benefic in its house.
			listB[0] = HouseLord(12);
			listC[0] = Dispositor(listB[0]);
			benefics.CopyTo(listA, 0);
			found = Exclude(ref listA, 4, listB, 1);
			houseSet[0] = housePos[listB[0]];
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			listA[0] = NavamsaLord(listB[0]);
			if (AllInFavourableSigns(listB, 1) || ConjunctBenefic(listA, 1) || found2 > 0)
			{
				AddYoga(100, 108, listB, 1);
			}
			// Stored as 1809: a naturally benefic 12th lord with a benefic in house 12.
			listB[0] = HouseLord(12);
			benefics.CopyTo(listA, 0);
			houseSet[0] = 12;
			found = FilterByHouses(ref listA, 4, houseSet, 1);
			if (IsNaturalBenefic(listB, 1) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 109, listA, total);
			}
			// Ids 115 to 118 (stored as 1815 to 1818) tie Mars, Mercury, Jupiter and Venus to
			// house 12: the planet stands there, is the 12th lord, aspects the 12th lord, or has a
			// navamsa sign equal to house 12's bhava navamsa. When the aspect holds, the lord
			// joins the report.
			listA[0] = HouseLord(12);
			listC[0] = mars;
			if (IsInHouse(mars, 12) || AnyAspect(listA, 1, listC, 1) || listA[0] == mars || IsInBhavaNavamsa(12, mars))
			{
				total = 1;
				if (AnyAspect(listA, 1, listC, 1))
				{
					MergeUnique(ref listC, 1, listA, 1, ref total);
				}
				AddYoga(0, 115, listC, total);
			}
			listA[0] = mercury;
			listB[0] = HouseLord(12);
			if (IsInHouse(mercury, 12) || listB[0] == mercury || AnyAspect(listB, 1, listA, 1) || IsInBhavaNavamsa(12, mercury))
			{
				total = 1;
				if (AnyAspect(listB, 1, listA, 1))
				{
					MergeUnique(ref listA, 1, listB, 1, ref total);
				}
				AddYoga(0, 116, listA, total);
			}
			listB[0] = HouseLord(12);
			listC[0] = jupiter;
			if (IsInHouse(jupiter, 12) || listB[0] == jupiter || AnyAspect(listB, 1, listC, 1) || IsInBhavaNavamsa(12, jupiter))
			{
				total = 1;
				if (AnyAspect(listB, 1, listC, 1))
				{
					MergeUnique(ref listC, 1, listB, 1, ref total);
				}
				AddYoga(0, 117, listC, total);
			}
			listB[0] = HouseLord(12);
			listC[0] = venus;
			if (IsInHouse(venus, 12) || listB[0] == venus || AnyAspect(listB, 1, listC, 1) || IsInBhavaNavamsa(12, venus))
			{
				total = 1;
				if (AnyAspect(listB, 1, listC, 1))
				{
					MergeUnique(ref listC, 1, listB, 1, ref total);
				}
				AddYoga(36, 118, listC, total);
			}
			// Stored as 1896: Mars and Saturn both in house 12, with no benefic aspecting house
			// 12.
			listB[0] = mars;
			listB[1] = saturn;
			benefics.CopyTo(listA, 0);
			found = FilterAspectingHouse(12, ref listA, 4);
			if (AllInHouse(listB, 2, 12) && found == 0)
			{
				AddYoga(100, 196, listB, 2);
			}
			// Group 7 adds 2000. Id 2003: Jupiter in house 7; id 2007 below: the Sun in house 7.
			yogaGroup = 7;
			listA[0] = jupiter;
			if (IsInHouse(listA[0], 7))
			{
				AddYoga(44, 3, listA, 1);
			}
			listA[0] = sun;
			if (IsInHouse(listA[0], 7))
			{
				AddYoga(46, 7, listA, 1);
			}
			// Stored as 2014: the 5th and 7th lords both above grade 2 and either both in the 6th
			// lord's house or both aspected by it; CollectAspects counts one hit per lord, so 2
			// means both.
			listB[0] = HouseLord(5);
			lord = HouseLord(7);
			listA[0] = listB[0];
			listA[1] = lord;
			listD[0] = HouseLord(6);
			if (StrengthGrade(listB[0]) > 2 && StrengthGrade(lord) > 2)
			{
				if (AllInHouse(listA, 2, housePos[listD[0]]))
				{
					MergeUnique(ref listA, 2, listC, found, ref total);
					AddYoga(47, 14, listA, total);
				}
				else
				{
					total = Exclude(ref listD, 1, listA, 2);
					found = CollectAspects(listA, 2, listD, total);
					if (found == 2)
					{
						MergeUnique(ref listA, 2, listC, found, ref total);
						AddYoga(47, 14, listA, total);
					}
				}
			}
			// Stored as 2017: the 5th, 7th and 9th lords all in house 6 or 8 (count 2), no benefic
			// aspecting house 5, and all three lords below grade 3.
			listB[0] = HouseLord(5);
			listB[1] = HouseLord(7);
			listB[2] = HouseLord(9);
			houseSet[0] = 6;
			houseSet[1] = 8;
			houseSet[2] = 12;
			benefics.CopyTo(listA, 0);
			found = FilterAspectingHouse(5, ref listA, 4);
			if (AllInHouses(listB, 3, houseSet, 2) && found == 0 && StrengthGrade(HouseLord(5)) < 3 && StrengthGrade(HouseLord(7)) < 3 && StrengthGrade(HouseLord(9)) < 3)
			{
				MergeUnique(ref listA, found, listB, 3, ref total);
				AddYoga(47, 17, listA, total);
			}
			// Stored as 2024: the 2nd and 7th lords both in their own signs.
			listA[0] = HouseLord(2);
			listB[0] = HouseLord(7);
			if (IsOwnSign(listA[0]) && IsOwnSign(listB[0]))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(0, 24, listA, total);
			}
			// Stored as 2025: another planet beside the 2nd lord; otherwise another planet beside
			// the 7th lord.
			listB[0] = HouseLord(2);
			houseSet[0] = housePos[listB[0]];
			groupTable[11].CopyTo(listA, 0);
			total = Exclude(ref listA, 9, listB, 1);
			found = FilterByHouses(ref listA, total, houseSet, 1);
			if (found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(46, 25, listA, total);
			}
			else
			{
				listB[0] = HouseLord(7);
				houseSet[0] = housePos[listB[0]];
				groupTable[11].CopyTo(listA, 0);
				found = Exclude(ref listA, 9, listB, 1);
				found = FilterByHouses(ref listA, found, houseSet, 1);
				if (found > 0)
				{
					MergeUnique(ref listA, found, listB, 1, ref total);
					AddYoga(46, 25, listA, total);
				}
			}
			// Stored as 2027: the 7th lord exalted, retrograde (a positive Retro entry), or in
			// house 1.
			listA[0] = HouseLord(7);
			if (IsExalted(listA[0]) || GlobalFunction.ActiveSet.Retro[listA[0]] > 0 || IsInHouse(listA[0], 1))
			{
				AddYoga(46, 27, listA, 1);
			}
			// Stored as 2030: the 7th lord coded 6 or 7, aspected by another benefic, with a
			// malefic in house 7.
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(7);
			houseSet2[0] = 7;
			benefics.CopyTo(listC, 0);
			total = Exclude(ref listC, 4, listB, 1);
			found2 = CollectAspects(listB, 1, listC, total);
			found = FilterByHouses(ref listA, 5, houseSet2, 1);
			if ((AllInEnemySign(listB, 1) || IsDebilitated(listB[0])) && found2 > 0 && found > 0)
			{
				MergeUnique(ref listC, found2, listA, found, ref total);
				MergeUnique(ref listC, total, listB, 1, ref total);
				AddYoga(46, 30, listC, total);
			}
			// Stored as 2031: the Sun (the only malefic tested) in Venus's house, or Venus
			// debilitated and aspected by a malefic.
			listB[0] = venus;
			houseSet[0] = housePos[listB[0]];
			malefics.CopyTo(listA, 0);
			malefics.CopyTo(listD, 0);
			found = FilterByHouses(ref listA, 1, houseSet, 1);
			found2 = CollectAspects(listB, 1, listD, 5);
			if (found > 0 || (IsDebilitated(venus) && found2 > 0))
			{
				listA[0] = venus;
				MergeUnique(ref listA, 1, listC, found2, ref total);
				AddYoga(46, 31, listA, total);
			}
			// Stored as 2034: a malefic in house 7 or 8, Mars in house 12, and the 7th lord not
			// aspecting house 7.
			malefics.CopyTo(listA, 0);
			houseSet[0] = 7;
			houseSet[1] = 8;
			listB[0] = HouseLord(7);
			found = FilterByHouses(ref listA, 5, houseSet, 2);
			if (found > 0 && IsInHouse(mars, 12) && NoAspectOnHouse(7, listB, 1))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(100, 34, listA, total);
			}
			// Stored as 2041: Mercury in the 10th from the ascendant lord and above grade 2, with
			// the Moon in the 3rd from the 7th lord.
			listA[0] = HouseLord(1);
			listB[0] = mercury;
			houseSet[0] = 10;
			ShiftHouses(listA[0], ref houseSet, 1);
			if (IsInHouse(listB[0], houseSet[0]) && StrengthGrade(mercury) > 2)
			{
				listA[0] = HouseLord(7);
				houseSet[0] = 3;
				ShiftHouses(listA[0], ref houseSet, 1);
				listA[0] = moon;
				if (IsInHouse(listA[0], houseSet[0]))
				{
					listA[0] = moon;
					listA[1] = mercury;
					listA[2] = HouseLord(1);
					listA[3] = HouseLord(7);
					AddYoga(46, 41, listA, 4);
				}
			}
			// Stored as 2042: the 2nd and 12th lords in house 3, aspected by Jupiter or the 9th
			// lord.
			listA[0] = HouseLord(2);
			listB[0] = HouseLord(12);
			MergeUnique(ref listA, 1, listB, 1, ref total);
			listB[0] = jupiter;
			listB[1] = HouseLord(9);
			lord = Exclude(ref listB, 2, listA, total);
			found = CollectAspects(listA, total, listB, lord);
			if (AllInHouse(listA, total, 3) && found > 0)
			{
				MergeUnique(ref listC, found, listA, total, ref total);
				AddYoga(46, 42, listC, total);
			}
			// Stored as 2043: the 7th lord in a kendra or trikona, and either coded 1 or 4, with
			// navamsaDignity 3, or in a distinct 10th lord's house.
			listA[0] = HouseLord(7);
			listB[0] = HouseLord(10);
			if ((AllInHouses(listA, 1, kendraHouses, 4) || AllInHouses(listA, 1, trikonaHouses, 3)) && (IsExalted(listA[0]) || IsFriendly(listA[0]) || navamsaDignity[listA[0]] == 3 || (IsInHouse(listA[0], housePos[listB[0]]) && listB[0] != listA[0])))
			{
				AddYoga(46, 43, listA, 1);
			}
			// Stored as 2044: distinct 11th and 7th lords, with the 7th lord aspecting the 11th
			// lord, and the 11th lord either above grade 2 or in house 1.
			listA[0] = HouseLord(11);
			listB[0] = HouseLord(7);
			if (AnyAspect(listA, 1, listB, 1) && listB[0] != listA[0] && (StrengthGrade(listA[0]) > 2 || AllInHouses(listA, 1, trikonaHouses, 1)))
			{
				AddYoga(46, 44, listA, 1);
			}
			// Stored as 2045: the 9th lord in house 7, the 7th lord in house 4, and the 4th or
			// 11th lord in a kendra.
			lord = HouseLord(9);
			total = HouseLord(7);
			listA[0] = HouseLord(4);
			listA[1] = HouseLord(11);
			found = FilterByHouses(ref listA, 2, kendraHouses, 4);
			if (IsInHouse(lord, 7) && IsInHouse(total, 4) && found > 0)
			{
				AddYoga(46, 45, listA, 2);
			}
			// Stored as 2052: another benefic aspecting the 7th lord.
			listA[0] = HouseLord(7);
			benefics.CopyTo(listB, 0);
			total = Exclude(ref listB, 4, listA, 1);
			found = CollectAspects(listA, 1, listB, total);
			if (found > 0)
			{
				MergeUnique(ref listA, 1, listC, found, ref total);
				AddYoga(0, 52, listA, total);
			}
			// Stored as 2076: the ascendant lord or Venus in a kendra or trikona, aspected by
			// another benefic.
			listA[0] = HouseLord(1);
			listB[0] = venus;
			MergeUnique(ref listA, 1, listB, 1, ref total);
			benefics.CopyTo(listB, 0);
			groupTable[50].CopyTo(houseSet, 0);
			found = FilterByHouses(ref listA, total, houseSet, 6);
			total = Exclude(ref listB, 4, listA, found);
			found2 = CollectAspects(listA, found, listB, total);
			if (found > 0 && found2 > 0)
			{
				MergeUnique(ref listA, found, listC, found2, ref total);
				AddYoga(0, 76, listA, total);
			}
			listA[0] = HouseLord(7);
			if (IsInHouse(listA[0], 5))
			{
				AddYoga(100, 109, listA, 1);
			}
			// Stored as 2118: ascendant in sign 4, with Mars and Saturn both in house 7.
			listA[0] = mars;
			listA[1] = saturn;
			if (IsAscendantSign(cancer) && AllInHouse(listA, 2, 7))
			{
				AddYoga(45, 118, listA, 2);
			}
			// Stored as 2124: Mercury and Saturn in house 7, with two or more other planets in
			// house 11.
			groupTable[11].CopyTo(listA, 0);
			listB[0] = mercury;
			listB[1] = saturn;
			houseSet[0] = 11;
			total = Exclude(ref listA, 9, listB, 2);
			found = FilterByHouses(ref listA, total, houseSet, 1);
			if (found > 1 && AllInHouse(listB, 2, 7))
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(46, 124, listA, total);
			}
			// Stored as 2151: malefics other than the 6th lord in the 6th lord's house, and
			// malefics in the ascendant lord's house.
			listB[0] = HouseLord(6);
			malefics.CopyTo(listA, 0);
			found = Exclude(ref listA, 5, listB, 1);
			houseSet[0] = housePos[listB[0]];
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			if (found2 > 0)
			{
				MergeUnique(ref listA, found2, listB, 1, ref total);
				listA.CopyTo(listD, 0);
				listB[0] = HouseLord(1);
				malefics.CopyTo(listA, 0);
				found = Exclude(ref listA, total, listB, 1);
				houseSet[0] = housePos[listB[0]];
				found2 = FilterByHouses(ref listA, found, houseSet, 1);
				if (found2 > 0)
				{
					MergeUnique(ref listA, found2, listB, 1, ref lord);
					MergeUnique(ref listA, lord, listD, total, ref total);
					AddYoga(42, 151, listA, total);
				}
			}
			// Stored as 2155: Mercury and Jupiter both in house 7; otherwise the Moon and Venus
			// both there.
			listA[0] = mercury;
			listA[1] = jupiter;
			listB[0] = moon;
			listB[1] = venus;
			if (AllInHouse(listA, 2, 7))
			{
				AddYoga(46, 155, listA, 2);
			}
			else if (AllInHouse(listB, 2, 7))
			{
				AddYoga(46, 155, listB, 2);
			}
			listA[0] = rahu;
			listB[0] = mars;
			if (IsInHouse(listA[0], 2) && IsInHouse(listB[0], 7))
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(100, 298, listA, total);
			}
			// Stored as 2303: the 7th lord in house 12, with the ascendant lord and the lord of
			// the Moon's house both in house 7.
			listB[0] = HouseLord(7);
			listA[0] = HouseLord(1);
			listA[1] = HouseLord(housePos[moon]);
			if (IsInHouse(listB[0], 12) && AllInHouse(listA, 2, 7))
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(100, 303, listA, total);
			}
			// Stored as 2311: Venus and Mercury in house 7, aspected by the Moon or Jupiter.
			listB[0] = venus;
			listB[1] = mercury;
			listA[0] = moon;
			listA[1] = jupiter;
			found = CollectAspects(listB, 2, listA, 2);
			if (AllInHouse(listB, 2, 7) && found > 0)
			{
				MergeUnique(ref listB, 2, listC, found, ref total);
				AddYoga(100, 311, listB, total);
			}
			// Stored as 2330: the 1st and 7th lords together in house 1 or together in house 7.
			listA[0] = HouseLord(1);
			listB[0] = HouseLord(7);
			MergeUnique(ref listA, 1, listB, 1, ref total);
			if (AllInHouse(listA, total, 1) || AllInHouse(listA, total, 7))
			{
				AddYoga(46, 330, listA, total);
			}
			// Stored as 2331: the 2nd and 7th lords together in one dusthana, joined there by
			// Venus; otherwise by a malefic in the 2nd lord's house.
			listA[0] = HouseLord(2);
			listB[0] = HouseLord(7);
			MergeUnique(ref listA, 1, listB, 1, ref total);
			if (AllInHouse(listA, total, 6) || AllInHouse(listA, total, 8) || AllInHouse(listA, total, 12))
			{
				listB[0] = venus;
				if (AllInHouse(listA, total, housePos[venus]))
				{
					MergeUnique(ref listA, total, listB, 1, ref total);
					AddYoga(100, 331, listA, total);
				}
				else
				{
					listA.CopyTo(listC, 0);
					malefics.CopyTo(listA, 0);
					found = Exclude(ref listA, 5, listC, total);
					houseSet[0] = housePos[HouseLord(2)];
					found = FilterByHouses(ref listA, found, houseSet, 1);
					if (found > 0)
					{
						MergeUnique(ref listA, total, listC, found, ref total);
						AddYoga(100, 331, listA, total);
					}
				}
			}
			// Stored as 2334: the ascendant lord, the 7th lord and the Moon's dispositor each in
			// sign 3, 6, 9 or 12.
			listA[0] = HouseLord(1);
			listB[0] = HouseLord(7);
			listC[0] = Dispositor(moon);
			signGroup = new sbyte[4] { 3, 6, 9, 12 };
			if (AllInSigns(listA, 1, signGroup, 4) && AllInSigns(listB, 1, signGroup, 4) && AllInSigns(listC, 1, signGroup, 4))
			{
				listA[1] = listC[0];
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 334, listA, total);
			}
			// Stored as 2335: the ascendant lord in house 12, a malefic beside the 2nd lord, and a
			// malefic in house 7.
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(1);
			listC[0] = HouseLord(2);
			found = Exclude(ref listA, 5, listC, 1);
			houseSet[0] = housePos[listC[0]];
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			if (IsInHouse(listB[0], 12) && found2 > 0)
			{
				MergeUnique(ref listA, found2, listC, 1, ref total);
				MergeUnique(ref listA, total, listB, 1, ref total);
				listA.CopyTo(listB, 0);
				malefics.CopyTo(listA, 0);
				houseSet[0] = 7;
				found = FilterByHouses(ref listA, 5, houseSet, 1);
				if (found > 0)
				{
					MergeUnique(ref listA, found, listB, total, ref total);
					AddYoga(0, 335, listA, total);
				}
			}
			// Stored as 2336: Venus debilitated; otherwise a malefic in Venus's house.
			malefics.CopyTo(listA, 0);
			listB[0] = venus;
			if (IsDebilitated(listB[0]))
			{
				AddYoga(0, 336, listB, 1);
			}
			else
			{
				houseSet[0] = housePos[venus];
				found = FilterByHouses(ref listA, 5, houseSet, 1);
				if (found > 0)
				{
					MergeUnique(ref listA, found, listB, 1, ref total);
					AddYoga(0, 336, listA, total);
				}
			}
			listA[0] = HouseLord(1);
			if (IsInHouse(listA[0], 1))
			{
				AddYoga(46, 353, listA, 1);
			}
			// Stored as 2354: the 7th lord coded 6 or 7 with a benefic beside it, and a malefic in
			// house 7.
			listB[0] = HouseLord(7);
			benefics.CopyTo(listA, 0);
			found = Exclude(ref listA, 4, listB, 1);
			houseSet[0] = housePos[listB[0]];
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			if (found2 > 0 && (AllInEnemySign(listB, 1) || IsDebilitated(listB[0])))
			{
				listA.CopyTo(listB, 0);
				malefics.CopyTo(listA, 0);
				houseSet[0] = 7;
				found = FilterByHouses(ref listA, 5, houseSet, 1);
				if (found > 0)
				{
					MergeUnique(ref listA, found, listB, found2, ref total);
					listB[0] = HouseLord(7);
					MergeUnique(ref listA, total, listB, 1, ref total);
					AddYoga(46, 354, listA, total);
				}
			}
			// Stored as 2355 to 2359 in turn: the 8th lord in house 1 or 7, the ascendant lord in
			// house 6, the 2nd lord in house 6 with a malefic in house 7, and any malefic in house
			// 7.
			listA[0] = HouseLord(8);
			houseSet[0] = 1;
			houseSet[1] = 7;
			if (AllInHouses(listA, 1, houseSet, 2))
			{
				AddYoga(46, 355, listA, 1);
			}
			listA[0] = HouseLord(1);
			if (IsInHouse(listA[0], 6))
			{
				AddYoga(46, 356, listA, 1);
			}
			listB[0] = HouseLord(2);
			malefics.CopyTo(listA, 0);
			houseSet[0] = 7;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (IsInHouse(listB[0], 6) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(46, 357, listA, total);
			}
			malefics.CopyTo(listA, 0);
			houseSet[0] = 7;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				AddYoga(46, 359, listA, found);
			}
			// Group 8 adds 2400. Id 2463: Jupiter in a kendra, no malefic in house 8, and Venus in
			// house 1.
			yogaGroup = 8;
			malefics.CopyTo(listA, 0);
			listC[0] = jupiter;
			houseSet[0] = 8;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (AllInHouses(listC, 1, kendraHouses, 4) && found == 0 && IsInHouse(venus, 1))
			{
				listA[0] = jupiter;
				listA[1] = venus;
				AddYoga(7, 63, listA, 2);
			}
			// Stored as 2464: ascendant in sign 4, Jupiter and Venus in house 1, the Moon or Venus
			// there, and the malefics not all in house 8.
			listA[0] = moon;
			listA[1] = venus;
			listB[0] = jupiter;
			listB[1] = venus;
			houseSet[0] = 1;
			malefics.CopyTo(listC, 0);
			found = FilterByHouses(ref listA, 2, houseSet, 1);
			if (IsAscendantSign(cancer) && AllInHouse(listB, 2, 1) && found > 0 && !AllInHouse(listC, 5, 8))
			{
				MergeUnique(ref listA, found, listB, 2, ref total);
				AddYoga(7, 64, listA, total);
			}
			// Stored as 2465: none of the five malefics in houses 1, 4, 7, 10 or 5.
			groupTable[51].CopyTo(houseSet, 0);
			malefics.CopyTo(listA, 0);
			if (FilterByHouses(ref listA, 5, houseSet, 5) == 0)
			{
				malefics.CopyTo(listA, 0);
				AddYoga(7, 65, listA, 5);
			}
			// Stored as 2505: Jupiter retrograde in sign 10 or 11, with the Sun and Mercury in
			// house 7.
			listA[0] = sun;
			listA[1] = mercury;
			signGroup = new sbyte[2] { 10, 11 };
			listB[0] = jupiter;
			if (AllInSigns(listB, 1, signGroup, 2) && GlobalFunction.ActiveSet.Retro[jupiter] > 0 && AllInHouse(listA, 2, 7))
			{
				listA[0] = sun;
				listA[1] = mercury;
				listA[2] = jupiter;
				AddYoga(0, 105, listA, 3);
			}
			// Stored as 2525: Mars and Mercury together in house 1 or together in house 6. The
			// rules after it give 2531, 2532, 2545, 2687 and 2689.
			listA[0] = mars;
			listA[1] = mercury;
			if (AllInHouse(listA, 2, 1) || AllInHouse(listA, 2, 6))
			{
				AddYoga(100, 125, listA, 2);
			}
			listA[0] = moon;
			listA[1] = rahu;
			if (IsInHouse(rahu, 1) && IsInHouse(moon, 6))
			{
				AddYoga(100, 131, listA, 2);
			}
			listA[0] = moon;
			listA[1] = venus;
			if (AnyInHouse(listA, 2, 6) && AnyInHouse(listA, 2, 8))
			{
				AddYoga(100, 132, listA, 2);
			}
			listA[0] = mars;
			if (Dispositor(listA[0]) == moon)
			{
				AddYoga(100, 145, listA, 1);
			}
			listA[0] = sun;
			listA[1] = moon;
			if (AllInHouses(listA, 2, kendraHouses, 4))
			{
				AddYoga(100, 287, listA, 2);
			}
			listA[0] = moon;
			listA[1] = venus;
			listA[2] = saturn;
			if (IsDebilitated(listA[0]) && IsDebilitated(listA[1]) && IsDebilitated(listA[2]) && IsInSign(sun, aquarius))
			{
				AddYoga(100, 289, listA, 3);
			}
			// Stored as 2770: Rahu in house 8, with the Sun, Mars or Saturn aspecting house 8.
			listA[0] = sun;
			listA[1] = mars;
			listA[2] = saturn;
			listB[0] = rahu;
			if (AllInHouse(listB, 1, 8) && FilterAspectingHouse(8, ref listA, 3) > 0)
			{
				MergeUnique(ref listA, 3, listB, 1, ref total);
				AddYoga(51, 370, listA, total);
			}
			// Stored as 2807: the Moon below grade 3 in house 6 or 12, with Mars, Rahu or Saturn
			// in its house.
			listA[0] = mars;
			listA[1] = rahu;
			listA[2] = saturn;
			listB[0] = moon;
			houseSet[0] = 6;
			houseSet[1] = 12;
			houseSet2[0] = housePos[listB[0]];
			found = FilterByHouses(ref listA, 3, houseSet2, 1);
			if (StrengthGrade(listB[0]) < 3 && AllInHouses(listB, 1, houseSet, 2) && found > 0)
			{
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(51, 407, listA, total);
			}
			// Group 12 adds 2900. Id 2903: another benefic beside the 12th lord, with both the
			// lord of that house and the 12th lord's navamsa lord being natural benefics.
			yogaGroup = 12;
			benefics.CopyTo(listA, 0);
			listB[0] = HouseLord(12);
			listC[0] = NavamsaLord(listB[0]);
			listD[0] = HouseLord(housePos[listB[0]]);
			found = Exclude(ref listA, 4, listB, 1);
			houseSet[0] = housePos[listB[0]];
			found2 = FilterByHouses(ref listA, found, houseSet, 1);
			if (found2 > 0 && IsNaturalBenefic(listD, 1) && IsNaturalBenefic(listC, 1))
			{
				MergeUnique(ref listA, found2, listB, 1, ref total);
				AddYoga(34, 3, listA, total);
			}
			// Stored as 2907: a naturally benefic 10th lord aspecting the 12th lord, with
			// navamsaDignity below 5.
			listA[0] = HouseLord(10);
			listB[0] = HouseLord(12);
			if (IsNaturalBenefic(listA, 1) && AnyAspect(listB, 1, listA, 1) && navamsaDignity[listA[0]] < 5)
			{
				MergeUnique(ref listA, 1, listB, 1, ref total);
				AddYoga(34, 7, listA, total);
			}
			// Stored as 2930: the 12th lord is the Moon, and it is in house 6, 8 or 12, coded 1 or
			// 3, or in row 54's navamsa houses.
			listA[0] = HouseLord(12);
			groupTable[54].CopyTo(houseSet, 0);
			groupTable[55].CopyTo(houseSet2, 0);
			if (listA[0] == moon && (AllInHouses(listA, 1, houseSet2, 3) || IsExaltedOrOwn(listA[0]) || AllInNavamsaHouses(listA, 1, houseSet, 4)))
			{
				AddYoga(0, 30, listA, 1);
			}
			// Stored as 2933: Mercury in house 12 and an exalted 12th lord, with another benefic
			// aspecting the 12th lord's house.
			listB[0] = mercury;
			benefics.CopyTo(listA, 0);
			listC[0] = HouseLord(12);
			total = Exclude(ref listA, 4, listC, 1);
			found = FilterAspectingHouse(housePos[listC[0]], ref listA, total);
			if (IsInHouse(listB[0], 12) && IsExalted(listC[0]) && found > 0)
			{
				listB[1] = listC[0];
				MergeUnique(ref listA, 4, listB, 2, ref total);
				AddYoga(37, 33, listA, total);
			}
			// Stored as 2934: a malefic beside the 12th lord, a malefic aspecting house 12, and a
			// malefic in house 12.
			malefics.CopyTo(listA, 0);
			listB[0] = HouseLord(12);
			found = Exclude(ref listA, 5, listB, 1);
			houseSet[0] = housePos[listB[0]];
			total = FilterByHouses(ref listA, found, houseSet, 1);
			if (total > 0)
			{
				MergeUnique(ref listA, total, listB, 1, ref found);
				listA.CopyTo(listD, 0);
				malefics.CopyTo(listA, 0);
				malefics.CopyTo(listB, 0);
				houseSet[0] = 12;
				total = FilterAspectingHouse(12, ref listA, 5);
				found2 = FilterByHouses(ref listB, 5, houseSet, 1);
				if (total > 0 && found2 > 0)
				{
					MergeUnique(ref listA, total, listB, found2, ref total);
					MergeUnique(ref listA, total, listD, found, ref found2);
					AddYoga(38, 34, listA, found2);
				}
			}
			// Stored as 2937: the ascendant lord in house 12, with the 12th lord and Venus both in
			// house 1.
			listB[0] = HouseLord(1);
			listA[0] = HouseLord(12);
			listA[1] = venus;
			if (IsInHouse(listB[0], 12) && AllInHouse(listA, 2, 1))
			{
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 37, listA, total);
			}
			listA[0] = mars;
			listA[1] = mercury;
			if (AllInHouse(listA, 2, 12))
			{
				AddYoga(100, 66, listA, 2);
			}
			// Stored as 2969: a fixed pattern that includes a navamsa ascendant in sign 1.
			if (IsInHouse(jupiter, 1) && IsInHouse(venus, 7) && IsInSign(moon, virgo) && IsAscendantSign(sagittarius) && NavamsaHouseSign(1) == aries)
			{
				listA[0] = moon;
				listA[1] = jupiter;
				listA[2] = venus;
				AddYoga(37, 69, listA, 3);
			}
			// AddYoga has no case for group 13, so ids 3000 to 3022 are stored as passed.
			yogaGroup = 13;
			listA[0] = mercury;
			listA[1] = jupiter;
			listA[2] = venus;
			listB[0] = jupiter;
			// Id 3000: Jupiter in a kendra from the Moon, where house 1 is the Moon's own sign.
			// Otherwise Mercury, Jupiter or Venus aspecting the Moon's house, as long as the Moon
			// is not both debilitated and combust.
			if (AllInHousesFromMoon(listB, 1, kendraHouses, 4))
			{
				listA[0] = moon;
				listA[1] = jupiter;
				AddYoga(0, 3000, listA, 2);
			}
			else
			{
				found = FilterAspectingHouse(housePos[moon], ref listA, 3);
				if ((!IsDebilitated(moon) || GlobalFunction.ActiveSet.Combust[moon] == 0) && found > 0)
				{
					listB[0] = moon;
					MergeUnique(ref listA, found, listB, 1, ref total);
					AddYoga(0, 3000, listA, total);
				}
			}
			// Ids 3001 and 3002: benefics, or malefics, on both sides of the ascendant, in houses
			// 2 and 12. With a count of 4, only the first four malefics are checked.
			benefics.CopyTo(listA, 0);
			if (AnyInHouse(listA, 4, 2) && AnyInHouse(listA, 4, 12))
			{
				houseSet[0] = 2;
				houseSet[1] = 12;
				found = FilterByHouses(ref listA, 4, houseSet, 2);
				AddYoga(0, 3001, listA, found);
			}
			malefics.CopyTo(listA, 0);
			if (AnyInHouse(listA, 4, 2) && AnyInHouse(listA, 4, 12))
			{
				houseSet[0] = 2;
				houseSet[1] = 12;
				found = FilterByHouses(ref listA, 4, houseSet, 2);
				AddYoga(0, 3002, listA, found);
			}
			kendraHouses.CopyTo(houseSet, 0);
			ShiftHouses(housePos[jupiter], ref houseSet, 4);
			listB[0] = HouseLord(1);
			listA[0] = HouseLord(4);
			if (AllInHouses(listA, 1, houseSet, 4) && StrengthGrade(listB[0]) > 2)
			{
				listA[1] = jupiter;
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 3003, listA, total);
			}
			// Id 3004: the 7th lord in house 10, and an exalted 10th lord sharing a house with the
			// 9th lord.
			listB[0] = HouseLord(10);
			listC[0] = HouseLord(9);
			listA[0] = HouseLord(7);
			if (IsInHouse(listA[0], 10) && IsExalted(listB[0]) && IsInHouse(listB[0], housePos[listC[0]]))
			{
				listA[1] = listC[0];
				MergeUnique(ref listA, 2, listB, 1, ref total);
				AddYoga(0, 3004, listA, total);
			}
			// Id 3005: a four-stage chain: malefics in house 9, benefics in house 5, malefics in
			// house 5, and malefics in house 4 or 8. Every stage must find at least one planet.
			malefics.CopyTo(listA, 0);
			houseSet[0] = 9;
			found = FilterByHouses(ref listA, 5, houseSet, 1);
			if (found > 0)
			{
				listA.CopyTo(listB, 0);
				benefics.CopyTo(listA, 0);
				houseSet[0] = 5;
				found2 = FilterByHouses(ref listA, 5, houseSet, 1);
				if (found2 > 0)
				{
					listA.CopyTo(listC, 0);
					malefics.CopyTo(listA, 0);
					houseSet[0] = 5;
					found3 = FilterByHouses(ref listA, 5, houseSet, 1);
					if (found3 > 0)
					{
						listA.CopyTo(listD, 0);
						malefics.CopyTo(listA, 0);
						houseSet[0] = 4;
						houseSet[1] = 8;
						found4 = FilterByHouses(ref listA, 5, houseSet, 2);
						if (found4 > 0)
						{
							MergeUnique(ref listA, found4, listB, found, ref total);
							MergeUnique(ref listA, total, listC, found2, ref total);
							MergeUnique(ref listA, total, listD, found3, ref total);
							AddYoga(0, 3005, listA, total);
						}
					}
				}
			}
			// Id 3006: benefics in houses 5 to 7 and malefics in houses 1, 3 or 11, each group
			// coded 1, 3 or 4.
			benefics.CopyTo(listA, 0);
			houseSet[0] = 5;
			houseSet[1] = 6;
			houseSet[2] = 7;
			found = FilterByHouses(ref listA, 4, houseSet, 3);
			if (found > 0 && AllStrongOrFriendly(listA, found))
			{
				listA.CopyTo(listB, 0);
				malefics.CopyTo(listA, 0);
				houseSet[0] = 1;
				houseSet[1] = 3;
				houseSet[2] = 11;
				found2 = FilterByHouses(ref listA, 5, houseSet, 3);
				if (found2 > 0 && AllStrongOrFriendly(listA, found2))
				{
					MergeUnique(ref listA, found2, listB, found, ref total);
					AddYoga(0, 3006, listA, total);
				}
			}
			// Id 3007: ascendant in sign 2, 5, 8 or 11, Venus in a kendra, the Moon in a trikona,
			// and Saturn in house 10.
			listA[0] = venus;
			listB[0] = moon;
			if ((GlobalFunction.ActiveSet.Rasi[0] == 2 || GlobalFunction.ActiveSet.Rasi[0] == 5 || GlobalFunction.ActiveSet.Rasi[0] == 8 || GlobalFunction.ActiveSet.Rasi[0] == 11) && AllInHouses(listA, 1, kendraHouses, 4) && AllInHouses(listB, 1, trikonaHouses, 3) && IsInHouse(saturn, 10))
			{
				listA[0] = moon;
				listA[1] = venus;
				listA[2] = saturn;
				AddYoga(0, 3007, listA, 3);
			}
			// Ids 3008 to 3013: for levels 2 to 7, the planets 1 to 8 whose CountVargaDignities
			// total equals the level; level 2 gives 3008.
			CountVargaDignities(ref dignityCounts);
			for (sbyte level = 2; level <= 7; level++)
			{
				found = 0;
				groupTable[11].CopyTo(listA, 0);
				for (planet = 1; planet < 9; planet++)
				{
					if (dignityCounts[planet] == level)
					{
						listA[found] = planet;
						found++;
					}
				}
				if (found > 0)
				{
					AddYoga(0, (ushort)(3006 + level), listA, found);
				}
			}
			// Id 3014: no planet other than the Moon in the 2nd or 12th sign from the Moon.
			groupTable[11].CopyTo(listA, 0);
			listB[0] = moon;
			found = Exclude(ref listA, 9, listB, 1);
			houseSet[0] = 2;
			houseSet[1] = 12;
			found = FilterByHouseFromMoon(ref listA, found, houseSet, 2);
			if (found == 0)
			{
				listA[0] = moon;
				AddYoga(0, 3014, listA, 1);
			}
			// Ids 3015 and 3016: planets 2 to 9 in the 12th, or the 2nd, from the Sun, reported
			// together with the Sun.
			groupTable[58].CopyTo(listA, 0);
			houseSet[0] = 12;
			ShiftHouses(sun, ref houseSet, 1);
			found = FilterByHouses(ref listA, 8, houseSet, 1);
			if (found > 0)
			{
				listB[0] = sun;
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 3015, listA, total);
			}
			groupTable[58].CopyTo(listA, 0);
			houseSet[0] = 2;
			ShiftHouses(sun, ref houseSet, 1);
			found = FilterByHouses(ref listA, 8, houseSet, 1);
			if (found > 0)
			{
				listB[0] = sun;
				MergeUnique(ref listA, found, listB, 1, ref total);
				AddYoga(0, 3016, listA, total);
			}
			// Id 3017: planets from row 60 in both house 2 and house 12.
			groupTable[60].CopyTo(listA, 0);
			houseSet[0] = 2;
			houseSet[1] = 12;
			if (AnyInHouse(listA, 8, 2) && AnyInHouse(listA, 8, 12))
			{
				found = FilterByHouses(ref listA, 8, houseSet, 2);
				AddYoga(0, 3017, listA, found);
			}
			// Ids 3018 to 3020: the first eight planets all in signs first, first + 3, first + 6
			// and first + 9; first = 2 allows signs 2, 5, 8 and 11. flag is set on every pass
			// because the inner loop always runs at least once.
			for (int first = 1; first <= 3; first++)
			{
				groupTable[11].CopyTo(listA, 0);
				for (planet = 0; planet < 8; planet++)
				{
					byte sign = GlobalFunction.ActiveSet.Rasi[listA[planet]];
					if (sign == first || sign == first + 3 || sign == first + 6 || sign == first + 9)
					{
						flag = true;
						continue;
					}
					flag = false;
					break;
				}
				if (flag)
				{
					AddYoga(0, (ushort)(3017 + first), listA, 9);
				}
			}
			// Id 3021: all planets in trikonas. Id 3022 below: all planets in houses 4 and 10.
			groupTable[11].CopyTo(listA, 0);
			if (AllInHouses(listA, 9, trikonaHouses, 3))
			{
				AddYoga(0, 3021, listA, 9);
			}
			groupTable[11].CopyTo(listA, 0);
			houseSet[0] = 4;
			houseSet[1] = 10;
			if (AllInHouses(listA, 9, houseSet, 2))
			{
				AddYoga(0, 3022, listA, 9);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Runs the three passes in the order they depend on, with CalcGeneralYogas clearing the lists
	/// and filling the shared tables first. It then joins yogaIds with commas, asks the prediction
	/// database for the matching names and copies them out. With no yogas found, the id list is an
	/// empty string.
	/// </summary>
	public void CallYogaCalc(out string[] pYogaNameStr, byte currentLangCode, short YogaSerialNo)
	{
		GlobalFunction.SetLanguageChanges(currentLangCode);
		CalcGeneralYogas();
		CalcHouseYogas();
		CalcHouseYogasFurther();
		ushort firstId = yogaIds.Count > 0 ? yogaIds[0] : (ushort)0;
		yogaIdList = yogaIds.Count > 0 ? firstId.ToString() : string.Empty;
		for (int i = 1; i < yogaIds.Count; i++)
		{
			yogaIdList = yogaIdList + "," + yogaIds[i].ToString();
		}
		GlobalFunction.PredictionDB.fillYogaNameList(yogaIdList, ref yogaNames);
		pYogaNameStr = new string[yogaNames.Count];
		yogaNames.CopyTo(pYogaNameStr);
	}

	/// <summary>
	/// Maps a serial number, an index into yogaIds from the last CallYogaCalc, to its id and asks
	/// the prediction database for that yoga's text, which goes to GlobalFunction.gPredictionText.
	/// An index outside the list throws from the List indexer, since there is no catch here. Ids
	/// reach at most 3022, so the cast to short preserves them.
	/// </summary>
	public void CallYogaPrediction(short YogaSerialNo, byte ScrNo, out string tProbability, byte currentLangCode)
	{
		GlobalFunction.SetLanguageChanges(currentLangCode);
		selectedYogaId = (short)yogaIds[YogaSerialNo];
		GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillYogaDetails(ScrNo, (ushort)selectedYogaId, YogaSerialNo, out tProbability);
	}
}
