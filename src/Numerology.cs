/*
 * Computes numerology results from a birth date and a name, and turns them into keys for looking
 * up prediction text. FillNumerology reduces the day and the full date to single digits from 1 to
 * 9 and scores a name by letter values. It relates these numbers through a fixed table and ranks
 * the digits 1 to 9 by score. The prediction methods pass such numbers, with a prediction name, to
 * GlobalFunction.PredictionDB.fillJoinPredictionText and store the result in the shared
 * GlobalFunction.gPredictionText; all except CallLoshuPrediction then set PredictionFromDBFlag.
 * GraphNumerologyLife builds a score for each age from 1 to 100 from the active birth date, and
 * CallLoshuPrediction picks a text key from which digits appear in a Lo Shu list.
 */
using System;
namespace DallaRa
{
	
	/// <summary>
	/// Numerological Logics Calculations
	/// </summary>
	public class Numerology
	{
		/// <summary>
		/// Calculates the Numerological
		/// </summary>
		public void FillNumerology(DtType mDOB, string mName, out short radicalno, out short luckyno, out short naamank, out ushort[] ShubhYears, out short[] ShubhAge, out short NaamankTotal, out string NaamankNumber, out short nBest, out short nWorst, out string nGood, out string nBad, out short NaamankRadical, out short NaamankLucky)
		{
			// Every out parameter gets a default first, so callers receive zeros, empty strings
			// and two zero-filled arrays of eight if the body throws early. The catch at the end
			// swallows the exception and keeps whatever was computed up to that point.
			radicalno = 0;
			luckyno = 0;
			naamank = 0;
			NaamankTotal = 0;
			nBest = 0;
			nWorst = 0;
			NaamankRadical = 0;
			NaamankLucky = 0;
			NaamankNumber = string.Empty;
			nGood = string.Empty;
			nBad = string.Empty;
			ShubhYears = new ushort[8];
			ShubhAge = new short[8];
			try
			{
				
				// Scores for the digits 1 to 9, so index 0 is never read; t is the swap temporary
				// for the sort further down.
				float[] lpoints = new float[10];
				float t;
				
				
				// Nine rows of eight digits, one row per digit 1 to 9: the loop below copies each
				// row's first two entries into L1, the next two into L2 and the last four into L3.
				short[] relations = {4, 8, 5, 6, 2, 3, 7, 9, 7, 9, 5, 8, 1, 3, 4, 6, 6, 9, 4, 8, 1, 2, 5, 7, 1, 8, 3, 5, 2, 6, 7, 9, 3, 9, 2, 4, 1, 6, 7, 8, 3, 9, 1, 8, 2, 4, 5, 7, 2, 6, 1, 9, 3, 4, 5, 8, 1, 4, 3, 6, 2, 5, 7, 9, 3, 6, 1, 7, 2, 4, 5, 8};
		        
				ushort y, s;
		        
				// values and letterValues are parallel: the entry at the same index in
				// letterValues is what a matching upper-case letter or digit 1 to 9 adds to the
				// name total. Characters absent from values, such as spaces, punctuation or the
				// digit 0, add nothing.
				string[] values = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "1", "2", "3", "4", "5", "6", "7", "8", "9"};
		        
				short[] letterValues = {1, 2, 3, 4, 5, 8, 3, 5, 1, 1, 2, 3, 4, 5, 7, 8, 1, 2, 3, 4, 6, 6, 6, 5, 1, 7, 1, 2, 3, 4, 5, 6, 7, 8, 9};
		        
				// After the inner search, j is nonzero only when the current character matched
				// nothing; it is later reused as the swap temporary in the sort.
				short j = 0;
		        
				string arg = mName;
				
				
				// L1, L2 and L3 are indexed directly by digit, so row 0 is allocated but left at
				// zero.
				short[][] L1 = new short[10][];
				//jagged
				for (int i = 0; i <= L1.Length - 1; i++)
					L1[i] = new short[2];
				short[][] L2 = new short[10][];
				//jagged
				for (int i = 0; i <= L2.Length - 1; i++)
					L2[i] = new short[2];
				short[][] L3 = new short[10][];
				//jagged
				for (long i = 0; i <= L3.Length - 1; i++)
					L3[i] = new short[4];
				//jagged
				
				short num;
				
				////update advance array
				for (num = 1; num <= 9; num++)
				{
					// Row num starts at relations[(num - 1) * 8]; for num 2 that is index 8.
					L1[num][0] = relations[(num - 1) * 8];
					L1[num][1] = relations[1 + (num - 1) * 8];
					L2[num][0] = relations[2 + (num - 1) * 8];
					L2[num][1] = relations[3 + (num - 1) * 8];
					L3[num][0] = relations[4 + (num - 1) * 8];
					L3[num][1] = relations[5 + (num - 1) * 8];
					L3[num][2] = relations[6 + (num - 1) * 8];
					L3[num][3] = relations[7 + (num - 1) * 8];
				}
				// Digit sum of the day, reduced to 1 to 9: day 28 gives 2 + 8 = 10 and 10 % 9 = 1.
				// Day 18 gives 9 % 9 = 0, which becomes 9.
				y = (ushort) Math.Floor(mDOB.Day / 10.0);
				radicalno = (short) (y + (mDOB.Day - y * 10));
				radicalno = (short) (radicalno % 9);
				if (radicalno == 0)
					radicalno = 9;
		        
				// luckyno adds every digit of the day, the month and a four-digit year, then
				// reduces the same way: 28/07/1985 gives 2+8+0+7+1+9+8+5 = 40, and 40 % 9 = 4.
				y = (ushort) Math.Floor(mDOB.Day / 10.0);
				luckyno = (short) (y + (mDOB.Day - y * 10));
				y = (ushort) Math.Floor(mDOB.Month / 10.0);
				luckyno = (short) (luckyno + (y + (mDOB.Month - y * 10)));
				y = (ushort) Math.Floor(mDOB.Year / 1000.0);
				luckyno = (short) (luckyno + y);
				s = (ushort) (mDOB.Year - y * 1000);
				y = (ushort) Math.Floor(s / 100.0);
				luckyno = (short) (luckyno + y);
				s = (ushort) (s - y * 100);
				y = (ushort) Math.Floor(s / 10.0);
				luckyno = (short) (luckyno + y);
				s = (ushort) (s - y * 10);
				luckyno = (short) (luckyno + s);
				luckyno = (short) (luckyno % 9);
				if (luckyno == 0)
					luckyno = 9;
				y = (ushort) (mDOB.Year % 9);
				if (y == 0)
					y = 9;
				// (9 - y) + radicalno lies between 1 and 17, so after the modulo by 9 and the
				// added 9 the first favourable age falls between 9 and 17.
				y = (ushort) (Astronomy.Modulo((9 - y) + radicalno, 9) + 9);
				s = (ushort) (mDOB.Year + y);
				// For 1985, 1985 % 9 = 5; with radical 1, (9 - 5) + 1 = 5 stays 5 and 9 is added,
				// giving age 14. ShubhYears then runs 1999, 2008, … and ShubhAge 14, 23, …, eight
				// entries each, 9 apart.
				for (num = 0; num <= 7; num++)
					ShubhYears[num] = (ushort) (s + num * 9);
				for (num = 0; num <= 7; num++)
					ShubhAge[num] = (short) (y + num * 9);
				//calculate namank
				
				naamank = 0;
				NaamankNumber = string.Empty;
				// Upper-casing lets lower-case letters match values. Each matched character adds
				// its letter value to naamank and appends that single digit to NaamankNumber,
				// while any other character appends a space: "ab c" gives total 6 and the string
				// "12 3".
				char[] nameChars = mName.ToUpper().ToCharArray();
				for (int idx = 0; idx <= nameChars.GetUpperBound(0); idx++)
				{
					j++;
					// When no entry matches, this loop leaves num at 35 and j unchanged, so the
					// checks below must test j before indexing letterValues with num.
					for (num = 0; num <= 35 - 1; num++)
					{
						if (values[num] == nameChars[idx].ToString())
						{
							j = 0;
							break;
						}
					}
					
					//name's digit value
					if (j == 0)
						naamank += letterValues[num];
					//display numerics not digits of name
					if (j != 0)
						NaamankNumber += " ";
					else
						NaamankNumber = NaamankNumber + letterValues[num];
				}
				
				//get totalname value
				NaamankTotal = naamank;
				
				//update totals and get namank
				naamank = (short) (naamank % 9);
				
				
				// A name with no matching characters totals 0, which becomes 9 here and is set
				// back to 0 at the end. The relation codes that follow compare radicalno, then
				// luckyno, with naamank: 1 when equal, 2 when listed in L1[naamank], 4 when listed
				// in L2[naamank], otherwise 3. Equality is tested first.
				if (naamank == 0)
					naamank = 9;
				
				//radical
				if (radicalno == naamank)
					NaamankRadical = 1;
				else if (radicalno == L1[naamank][0] | radicalno == L1[naamank][1])
					NaamankRadical = 2;
				else if (radicalno == L2[naamank][0] | radicalno == L2[naamank][1])
					NaamankRadical = 4;
				else
					NaamankRadical = 3;
				
		        
				//Lucky no
				if (luckyno == naamank)
					NaamankLucky = 1;
				else if ((luckyno == L1[naamank][0]) | (luckyno == L1[naamank][1]))
					NaamankLucky = 2;
				else if ((luckyno == L2[naamank][0]) | (luckyno == L2[naamank][1]))
					NaamankLucky = 4;
				else
					NaamankLucky = 3;
		        
				//first stage calculations
				for (num = 1; num <= 9; num++)
				{
					// Each digit's score starts at 0 and gains 2 if it is the radical number and
					// 1.5 if it is the lucky number. It gains 1 for each of L1[radicalno] and
					// L1[luckyno] that lists it, and loses 2 for each of L2[radicalno] and
					// L2[luckyno] that lists it. With radical and lucky both 1, digit 1 starts
					// from 2 + 1.5 = 3.5 before any table match.
					lpoints[num] = 0;
					if (num == radicalno)
						lpoints[num] = lpoints[num] + 2;
					if (num == luckyno)
						lpoints[num] = (float) (lpoints[num] + 1.5);
					if (num == L1[radicalno][0] | num == L1[radicalno][1])
						lpoints[num] = lpoints[num] + 1;
					if (num == L2[radicalno][0] | num == L2[radicalno][1])
						lpoints[num] = lpoints[num] - 2;
					if (num == L2[luckyno][0] | num == L2[luckyno][1])
						lpoints[num] = lpoints[num] - 2;
					if (num == L1[luckyno][0] | num == L1[luckyno][1])
						lpoints[num] = lpoints[num] + 1;
				}
		        
				//second stage calculations
				short[] reverse = new short[10];
				////initial value of reverse
				for (num = 1; num <= 9; num++)
					reverse[num] = num;
				// Ascending sort of lpoints[1..9] that moves each digit in reverse together with
				// its score. After every swap the scan restarts from index 1, and the loop ends
				// only after a full pass with no swap. Only a strictly greater score is swapped,
				// so tied digits keep ascending order.
				bool swapped = true;
				while (swapped)
				{
					swapped = false;
					//sort array lpoints
					for (num = 1; num <= 8; num++)
					{
						if (lpoints[num] > lpoints[num + 1])
						{
							t = lpoints[num];
							j = reverse[num];
							lpoints[num] = lpoints[num + 1];
							lpoints[num + 1] = t;
							reverse[num] = reverse[num + 1];
							reverse[num + 1] = j;
							swapped = true;
							break;
						}
					}
				}
				// Highest score ends at index 9 and lowest at index 1; among ties, nBest is the
				// largest tied digit and nWorst the smallest.
				nBest = reverse[9];
				nWorst = reverse[1];
				string Avoid = string.Empty;
				nGood = string.Empty;
				nBad = string.Empty;
				// The seven middle positions, which exclude best and worst, are sorted by the sign
				// of their score into comma-separated lists in ascending score order: positive to
				// nGood, negative to nBad, zero to the local Avoid list.
				for (num = 2; num <= 8; num++)
				{
					if (lpoints[num] == 0)
					{
						if (Avoid.Length > 0)
							Avoid += ",";
						Avoid += reverse[num].ToString();
					}
					
					if (lpoints[num] > 0)
					{
						if (nGood.Length > 0)
							nGood += ",";
						nGood += reverse[num].ToString();
					}
					
					if (lpoints[num] < 0)
					{
						if (nBad.Length > 0)
							nBad += ",";
						nBad += reverse[num].ToString();
					}
				}
		        
				
				mName = arg;
		        
				// Reports a name that scored nothing as 0 instead of the 9 produced by the
				// reduction above.
				if (NaamankTotal == 0)
					naamank = 0;
			}
			catch (Exception)
			{
				
			}
		}
		
		#region Call Predctions
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="optSub">
		/// 0 : Radical
		/// 1 : Name
		/// 2 : Bhagyank
		/// 3 : Lucky
		/// 4 : By Name
		/// </param>
		/// <param name="currentLangCode"></param>
		public void CallNumerologyPrediction(byte optSub, byte currentLangCode)
		{
			
			//variables
			short radicalno = 0;
			short luckyno = 0;
			short naamank = 0;
			string NaamankTotal2 = string.Empty;
			ushort[] ShubhYears = new ushort[8];
			short NaamankTotal = 0;
			short nBest = 0;
			short nWorst = 0;
			string nGood = string.Empty;
			string nBad = string.Empty;
			short[] ShubhAge = new short[8];
			
			short nynamankn = 0;
			short nynamanky = 0;
			
			
			
			// Both inputs come from the shared GlobalFunction.ActiveSet. FillNumerology must run
			// before the switch because cases 1 to 4 read its results.
			DtType mDOB = GlobalFunction.ActiveSet.DOB;
			string mName = GlobalFunction.ActiveSet.Name;
			
			FillNumerology(mDOB, mName, out radicalno, out luckyno, out naamank, out ShubhYears, out ShubhAge, out NaamankTotal, out NaamankTotal2, out nBest, out nWorst, out nGood, out nBad, out nynamankn, out nynamanky);
			
			// Language is switched before any lookup below.
			GlobalFunction.SetLanguageChanges(currentLangCode);
			string varpredictionName = string.Empty;
			switch (optSub)
			{
					
					
				// Case 0 keys on the raw day of the month, not on the reduced radical number.
				case 0: 
					// Radical 
					varpredictionName = "Num_Redical";
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) GlobalFunction.ActiveSet.DOB.Day, 0, 0, 0, 0, 0, 0, 0, 0);
					break;
				case 1: 
					varpredictionName = "Num_Name";
					// The key is the unreduced name total, for "ab c" 6, not the digit naamank.
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) NaamankTotal, 0, 0, 0, 0, 0, 0, 0, 0);
					break;
				case 2: 
					varpredictionName = "Num_Bhagyank";
					// This case keys on luckyno alone, while case 3 passes radicalno and luckyno
					// as two keys.
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) luckyno, 0, 0, 0, 0, 0, 0, 0, 0);
					break;
				case 3: 
					varpredictionName = "Num_Lucky";
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) radicalno, (byte) luckyno, 0, 0, 0, 0, 0, 0, 0);
					break;
					
				case 4: 
					
					
					//Prediction by name
					
					varpredictionName = "Num_NameChange";
					
					// Reuses the two locals to hold the name's relation codes, 1 to 4, to the
					// radical and lucky numbers, and these become the two keys.
					radicalno = nynamankn;
					luckyno = nynamanky;
					
					
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) radicalno, (byte) luckyno, 0, 0, 0, 0, 0, 0, 0);
					break;
			}
			
			// Set even when optSub matches no case; gPredictionText then keeps its previous value.
			GlobalFunction.PredictionFromDBFlag = true;
		}
		
		
		/// <summary>
		/// Looks up name-based text from values the caller supplies instead of reading the active
		/// record. optSub 1 keys on NaamankTotal, and optSub 4 keys on radicalno and luckyno in the
		/// positions where case 4 of CallNumerologyPrediction places the name's relation codes.
		/// Other optSub values leave gPredictionText unchanged but still set the flag.
		/// </summary>
		public void CallNumNamePrediction(byte optSub, short radicalno, short luckyno, short NaamankTotal, byte currentLangCode)
		{
			GlobalFunction.SetLanguageChanges(currentLangCode);
			string varpredictionName = string.Empty;
			switch (optSub)
			{
				case 1: 
					varpredictionName = "Num_Name";
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) NaamankTotal, 0, 0, 0, 0, 0, 0, 0, 0);
					break;
					
				case 4: 
					//Prediction by name
					
					varpredictionName = "Num_NameChange";
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) radicalno, (byte) luckyno, 0, 0, 0, 0, 0, 0, 0);
					break;
			}
			
			GlobalFunction.PredictionFromDBFlag = true;
		}
		
		/// <summary>
		/// Looks up remedy text keyed first by radicalno and second by optSub, both passed through
		/// as bytes.
		/// </summary>
		public void CallNumRemediesPrediction(byte optSub, short radicalno, byte currentLangCode)
		{
			GlobalFunction.SetLanguageChanges(currentLangCode);
			string varpredictionName = string.Empty;
			varpredictionName = "Num_Remedies";
			GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) radicalno, (byte) optSub, 0, 0, 0, 0, 0, 0, 0);
			
			GlobalFunction.PredictionFromDBFlag = true;
		}
		#endregion
		/// <summary>
		/// Numerology Life Graph of current Dt
		/// </summary>
		public void GraphNumerologyLife(out int[] AstroPoints)
		{
			int k;
			int px;
			int py;
			int quo;
			int r;
			int j;
			// lpts is a 9-by-9 table read as lpts[row * 9 + column], with row px or py and a
			// column from 0 to 8.
			int[] lpts = {3, 1, 1, 2, 0, 0, 1, 2, 1, 1, 3, 1, 1, 0, 1, 2, 0, 2, 1, 1, 3, 0, 1, 2, 1, 0, 2, 2, 1, 0, 3, 0, 1, 1, 2, 1, 1, 0, 2, 0, 3, 1, 1, 1, 2, 0, 1, 2, 1, 1, 3, 1, 0, 2, 0, 2, 1, 1, 1, 2, 3, 1, 0, 2, 1, 0, 2, 1, 0, 1, 3, 1, 0, 1, 2, 1, 1, 2, 0, 1, 3};
			int csuml2;
			int psl2;
			int csuml1;
			int atri;
			int point;
			int psl1;
			int digit;
			int count;

			AstroPoints = new int[101]; // spare one position as '0' so age=index
			
			// px is the row chosen from the day and py the row chosen from the sum of day, month
			// and year, each reduced with Astronomy.Modulo by 9.
			px = (int) Astronomy.Modulo(GlobalFunction.ActiveSet.DOB.Day, 9);
			py = (int) Astronomy.Modulo(GlobalFunction.ActiveSet.DOB.Day + GlobalFunction.ActiveSet.DOB.Month + GlobalFunction.ActiveSet.DOB.Year, 9);

			// j is a column that starts from the birth year and, for births before July, one step
			// earlier, since j + 8 wraps like j - 1. Inside the loop j advances one step for each
			// age after the first, while quo cycles 0 to 8 with the age itself.
			j = (int) Astronomy.Modulo(GlobalFunction.ActiveSet.DOB.Year, 9);
			if (GlobalFunction.ActiveSet.DOB.Month < 7)
				j = (int) Astronomy.Modulo(j + 8, 9);
			
			for (r = 1; r <= 100; r ++)
			{
				quo = (int) Astronomy.Modulo(r - 1, 9);
				j = (int) Astronomy.Modulo(j + (r > 1 ? 1 : 0), 9);
				
				// psl1 and psl2 read row px at the two columns; csuml1 and csuml2 read row py at
				// the same columns.
				psl1 = lpts[px * 9 + quo];
				psl2 = lpts[px * 9 + j];
				
				csuml1 = lpts[py * 9 + quo];
				csuml2 = lpts[py * 9 + j];
				
				
				// Each of the four loops averages table values over the decimal digits of a
				// number. Zero digits add nothing but still count toward the divisor, and the
				// division is integer: for age 10, digits 0 and 1 give lpts[px * 9] / 2.
				atri = 0;
				k = r;
				count = 0;
				
				do 
				{
					digit = (int) Astronomy.Modulo(k, 10);
					if (digit != 0)
						atri += lpts[px * 9 + digit - 1];
					
					k = Convert.ToInt32(k / 10);
					count++;
				} while (k != 0);
				
				atri /= count;
				
				point = 0;
				count = 0;
				// The second and fourth averages use the calendar year at that age, so age 1 is
				// the birth year itself.
				k = GlobalFunction.ActiveSet.DOB.Year + r - 1;
				
				do 
				{
					digit = (int) Astronomy.Modulo(k, 10);
					if (digit != 0)
						point += lpts[px * 9 + digit - 1];
					
					k = Convert.ToInt32(k / 10);
					count++;
				} while (k != 0);
				
				point /= count;
				
				int psum = 0;
				count = 0;
				// The last two averages repeat the first two on row py.
				k = r;
				
				do 
				{
					digit = (int) Astronomy.Modulo(k, 10);
					if (digit != 0)
						psum += lpts[py * 9 + digit - 1];
					
					k = Convert.ToInt32(k / 10);
					count++;
				} while (k != 0);
				
				psum /= count;
				
				
				int ppoint = 0;
				count = 0;
				k = GlobalFunction.ActiveSet.DOB.Year + r - 1;
				
				do 
				{
					digit = (int) Astronomy.Modulo(k, 10);
					if (digit != 0)
						ppoint += lpts[py * 9 + digit - 1];
					
					k = Convert.ToInt32(k / 10);
					count++;
				} while (k != 0);
				
				
				ppoint /= count;
				
				// In integer arithmetic, S = psl1 + psl2 + (csuml1 + csuml2) / 2 + (atri + point +
				// psum + ppoint) / 2, and the result is S * 100 / 18 + 15. S = 9 gives 900 / 18 =
				// 50, plus 15 = 65; all zeros give 15.
				AstroPoints[r] = Twice((((psl1 + psl2 + (csuml1 + csuml2) / 2) + (atri + point + (psum + ppoint)) / 2) * 100 / 18) + 15);
			}
		}
		
		//Check & Treat for 100		
		public int Twice(int Marks)
		{
			// Caps the score at 100; smaller values return unchanged, with no lower bound.
			if (Marks > 100)
				Marks = 100;
			
			return Marks;
		}
		//Loshu Prediction		
		
		/// <summary>
		/// 0 - Index
		/// 1 - Left Side
		/// 2 - Right Side
		/// 3 - Vertical Side
		/// 4 - Horizontal Side
		/// 5 - Cross Side
		/// 6 - Mid
		/// 7 - Rahyogame
		/// 8 - Thrtiyagame
		/// 9 - Shukryogame
		/// 10 - Shaniyogame
		/// </summary>
		/// <param name="mDOB"></param>
		/// <param name="lLoshu"></param>
		/// <param name="CaseType"></param>
		/// <param name="_index"></param>
		/// <param name="currentLangCode"></param>
		public void CallLoshuPrediction(DtType mDOB, string[] lLoshu, int CaseType, int _index, byte currentLangCode)
		{

			// variables

			string varpredictionName = "Loshu";
			GlobalFunction.SetLanguageChanges(currentLangCode);
		
			// Every lookup uses the prediction name Loshu with a single numeric key, and the
			// branches differ only in how that key is chosen.
			int varpredictionValue = 0;
		
			int Count = 0;
			
		
			
			// L2 holds the three rows of the grid 4 9 2 / 3 5 7 / 8 1 6, L3 its three columns, L4
			// its two diagonals and L5 its four corners and four edge centres. _index picks one
			// group, so it must be 0 to 2 for L2 and L3 and 0 or 1 for L4 and L5, or the indexing
			// throws.
			string[] L2 = new string[3];
			 L2[0] = "4,9,2";
			L2[1] = "3,5,7";
			L2[2] = "8,1,6";
			
			string[] L3 = new string[3];
			L3[0] = "4,3,8";
			L3[1] = "9,5,1";
			L3[2] = "2,7,6";
			
		
			string[] L4 = {"4,5,6", "2,5,8"};
			
			string[] L5 = {"4,8,6,2", "3,9,7,1"};
			
		
			// str1 to str5 are the digit groups tested by CaseType 6 to 10.
			string str1 = "1";
			string str2 = "2,5,8";

			
			string str3 = "3,4";
			
			string str4 = "6,7";
			string str5 = "9";

			// strArr[n] is the digit n + 1 as text, used only by CaseType 1.
			string[] strArr = new string[9];
			
			strArr[0] = "1";
			strArr[1] = "2";
			strArr[2] = "3";
			strArr[3] = "4";
			strArr[4] = "5";
			strArr[5] = "6";
			strArr[6] = "7";
			strArr[7] = "8";
			strArr[8] = "9";
		
			bool isAvail = false;
			
		
		  string[] arr;
			
			int cnt = 0;
			int num1;
			int j;
			int k;
		
			// CaseType 0 reads no input and uses key 0.
			if (CaseType == 0)
			{
				//index
				varpredictionValue = 0;
				GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				return;
			}
			else if (CaseType == 1)
			{
				
				//Left,Right,Mid Side
				
				num1 = _index;
				// Each digit owns six consecutive keys starting at _index * 6 + 1: the base when
				// the digit is absent, plus 1 to 5 for how many comma fields its entry has, capped
				// at 5. For _index 2, digit 3, an entry "3,3" gives 13 + 2 = 15.
				cnt = num1 * 6 + 1;
				Count = 0;
				isAvail = false;
				for (j = 0; j <= lLoshu.Length - 1; j++)
				{
					// Only the first entry whose first field is the digit counts; blank entries
					// are not skipped here, but their first field can never equal a digit.
					arr = lLoshu[j].Split(',');
					if ((arr.Length > 0) && (arr[0] == strArr[num1])) // setting the condition
					{
						isAvail = true;
						Count = arr.Length;
						break;
					}
				}
				
				
				//do not exit from function above this condition becz count may be 0 and we need value 
				
				
				if (isAvail)
				{
					//getting value
					if (Count < 5)
						varpredictionValue = cnt + Count;
					else
						varpredictionValue = cnt + 5;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
					return;
				}
				else
				{
					
					varpredictionValue = cnt;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
					return;
				}
				
				//Cross Side
			}
			else if (CaseType == 2)
			{
				// Counts how many of the group's digits appear as the first field of some
				// non-blank entry; each digit counts at most once because the inner loop stops at
				// its first match.
				arr = L5[_index].Split(',');
				
				cnt = 0;
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								cnt++;
								break;
							}
						}
					}
				}
				
				// All four present gives 63 + _index and none gives 73 + _index; a partial count
				// sets no text and leaves gPredictionText as it was.
				if (cnt == 4)
				{
					varpredictionValue = 63 + _index;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else if (cnt == 0)
				{
					varpredictionValue = 73 + _index;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				
				//Horizontal Side
			}
			else if (CaseType == 3)
			{
				arr = L2[_index].Split(',');
				
				cnt = 0;
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								cnt++;
								break;
							}
						}
					}
				}
				
				// A full row gives 55 + _index and an empty row 65 + _index; any other count
				// changes nothing.
				if (cnt == 3)
				{
					varpredictionValue = 55 + _index;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else if (cnt == 0)
				{
					varpredictionValue = 65 + _index;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				
				//vertical side
			}
			else if (CaseType == 4)
			{
				arr = L3[_index].Split(',');
				
				cnt = 0;
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								cnt++;
								break;
							}
						}
					}
				}
				
				// A full column gives 58 + _index and an empty column 68 + _index.
				if (cnt == 3)
				{
					varpredictionValue = 58 + _index;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else if (cnt == 0)
				{
					varpredictionValue = 68 + _index;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
			}
			else if (CaseType == 5)
			{
				arr = L4[_index].Split(',');
				
				cnt = 0;
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								
								cnt++;
								break;
							}
						}
					}
				}
				
				// A full diagonal gives 61 + _index and an empty one 71 + _index.
				if (cnt == 3)
				{
					varpredictionValue = 61 + _index;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else if (cnt == 0)
				{
					varpredictionValue = 71 + _index;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				//Raghu Tithi
			}
			else if (CaseType == 6)
			{
				// Cases 6 to 10 only ask whether any digit of their group is present: present
				// gives 75 to 79 and absent gives 80 to 84, one pair per case.
				isAvail = false;
				for (j = 0; j <= lLoshu.Length - 1; j++)
				{
					if (lLoshu[j].Trim().Length != 0)
					{
						if (str1 == lLoshu[j].Split(',')[0])
						{
							isAvail = true;
							break;
						}
					}
				}
				
				if (isAvail)
				{
					varpredictionValue = 75;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else
				{
					varpredictionValue = 80;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				//Thirthyaga tithi
			}
			else if (CaseType == 7)
			{
				isAvail = false;
				arr = str2.Split(',');
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								// The break ends only the inner loop, so the outer loop keeps
								// checking the remaining digits, but isAvail can only stay true.
								isAvail = true;
								break;
							}
						}
					}
				}
				
				if (isAvail)
				{
					varpredictionValue = 76;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else
				{
					varpredictionValue = 81;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
			}
			else if (CaseType == 8)
			{
				isAvail = false;
				arr = str3.Split(',');
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								isAvail = true;
								break;
							}
						}
					}
				}
				
				if (isAvail)
				{
					varpredictionValue = 77;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
					
				}
				else
				{
					varpredictionValue = 82;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				
			}
			else if (CaseType == 9)
			{
				
				isAvail = false;
				arr = str4.Split(',');
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								isAvail = true;
								break;
							}
						}
					}
				}
				
				if (isAvail)
				{
					varpredictionValue = 78;
					
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
					
				}
				else
				{
					varpredictionValue = 83;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				
			}
			else if (CaseType == 10)
			{
				isAvail = false;
				arr = str5.Split(',');
				for (k = 0; k <= arr.Length - 1; k++)
				{
					for (j = 0; j <= lLoshu.Length - 1; j++)
					{
						if (lLoshu[j].Trim().Length != 0)
						{
							if (arr[k] == lLoshu[j].Split(',')[0])
							{
								isAvail = true;
								break;
							}
						}
					}
				}
				
				if (isAvail)
				{
					varpredictionValue = 79;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
				else
				{
					varpredictionValue = 84;
					GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(varpredictionName, (byte) varpredictionValue, 0, 0, 0, 0, 0, 0, 0, 0);
				}
			}
		}
	}
}
