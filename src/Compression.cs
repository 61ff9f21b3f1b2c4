/*
 * Turns stored byte arrays back into display text by undoing a byte shift based on position, where
 * each byte's offset is its index modulo 8 plus one. DecompressEngString first reloads the shared
 * font index and font string tables in GlobalFunction when the loaded language or font code no
 * longer matches the current settings. It then either sends Tamil data through
 * ApplyTamilCompression or decodes the bytes itself, expanding two-byte codes into strings from
 * the font tables. Every method swallows exceptions and returns whatever it had built so far.
 */
using System;
using System.Data.SqlClient;

namespace DallaRa
{
	public class Compression
	{

		/// <summary>
		/// Returns a shifted copy and leaves the caller's array untouched; byte n gains n % 8 + 1
		/// with wraparound, so {250, 0, 0} becomes {251, 2, 3} and 255 at index 7 becomes 7.
		/// </summary>
		internal static byte[] ApplyTamilCompression(byte[] d)
		{
			int DataLength = 0;
			int i = 0;
			try
			{
				d = (byte[])d.Clone();
				int DataLen = d.Length;
				DataLength = DataLen % 8;
				int LPosition = (DataLen - DataLength) / 8;
				for (i = 0; i <= LPosition - 1; i++)
				{
					for (byte j = 1; j <= 8; j++)
					{
						d[i * 8 + j - 1] += System.Convert.ToByte(j);
					}

				}
				// After the first loop, i equals the number of full 8-byte groups, so this loop
				// handles the 0 to 7 leftover bytes; for 10 bytes, i is 1 and indexes 8 and 9 get
				// +1 and +2.
				for (byte j = 1; j <= DataLen % 8; j++)
				{
					d[i * 8 + j - 1] += System.Convert.ToByte(j);
				}

			}
			catch (Exception ex)
			{
			}
			return d;
		}

		/// <summary>
		/// Applies the same n % 8 + 1 increment to each character code through Asc and Chr; a null
		/// input throws inside the try and yields an empty string.
		/// </summary>
		internal static string ApplyTamilDecompression(string d)
		{
			int DataLength = 0;
			string DecStr = string.Empty;
			try
			{
				int DataLen = d.Length;
				DataLength = DataLen % 8;
				int LPosition = Convert.ToInt32((DataLen - DataLength) / 8);
				int i;
				for (i = 0; i <= LPosition - 1; i++)
				{
					for (byte j = 1; j <= 8; j++)
					{
						DecStr = DecStr + Microsoft.VisualBasic.Strings.Chr(Microsoft.VisualBasic.Strings.Asc(d.Substring(i * 8 + j - 1, 1)) + j);
					}

				}
				for (byte j = 1; j <= DataLen % 8; j++)
				{
					DecStr = DecStr + Microsoft.VisualBasic.Strings.Chr(Microsoft.VisualBasic.Strings.Asc(d.Substring(i * 8 + j - 1, 1)) + j);
				}
			}
			catch (Exception ex)
			{
			}
			return DecStr;
		}

		public static string DecompressEngString(byte[] InputStr)
		{
			string strTemp = string.Empty;
			string ReturnValue;

			try
			{
                        byte[] TamilData;
                        short b;
                        short jCnt;
                        ushort iCnt;
                        ushort stValue;
                        ushort endValue;
                        string StrChar; 

                // The name ends up as the table language whenever that differs from the current
                // language.
                if (GlobalFunction.LoadedLangName != GlobalFunction.LanguageName || GlobalFunction.TableLangName != GlobalFunction.LanguageName || GlobalFunction.LoadedFontCode != GlobalFunction.LanguageFontCode)
                {
                    GlobalFunction.LoadedLangName = GlobalFunction.LanguageName;
                    if (GlobalFunction.TableLangName != GlobalFunction.LanguageName)
                    {
                        GlobalFunction.LoadedLangName = GlobalFunction.TableLangName;
                    }
                    GlobalFunction.LoadedFontCode = GlobalFunction.LanguageFontCode;
                    GlobalFunction.FontTable.LoadFontIndex();
                    GlobalFunction.FontTable.LoadFontString();
                }

                if (GlobalFunction.TableLangName == "Tamil" && GlobalFunction.gPackageType != 11)
                {
                    TamilData = ApplyTamilCompression(InputStr);
                    for (int k = 0; k < TamilData.Length; k++)
                    {
                        strTemp = strTemp + (char)TamilData[k];
                    }
                }
                else
                {
                    for (iCnt = 0; iCnt < InputStr.Length; iCnt++)
                    {
                        // Adds the byte's own index % 8 + 1, truncated to a byte, to recover the
                        // decoded value.
                        b = (byte)(InputStr[iCnt] + iCnt % 8 + 1);
                        // Decoded values 14 to 31 mark a two-byte code, and the next byte is
                        // consumed and decoded with its own position; a lead byte at the end of
                        // input throws, and the text built so far is returned.
                        if (b < 32 && b > 13)
                        {
                            iCnt += 1;
                            jCnt = (byte)(InputStr[iCnt] + iCnt % 8 + 1);

                            // Lead and trail bytes combine into a table slot: b = 15 and jCnt = 40
                            // give 1 * 224 + 8 = 232. Entries slot and slot + 1 bound a 1-based
                            // span in FontString.
                            stValue = (ushort)Math.Abs((b - 14) * 224 + (jCnt - 32));
                            endValue = GlobalFunction.FontIndexArray[stValue + 1];
                            stValue = GlobalFunction.FontIndexArray[stValue];

                            StrChar = GlobalFunction.FontString.Substring(stValue - 1, endValue - stValue); 

                            strTemp += StrChar; 
                        }
                        else
                        {
                            strTemp = strTemp + Convert.ToChar(b); 
                        }
                    }
                }
			}
			catch (Exception ex)
			{
			} 

			ReturnValue = strTemp;
			return ReturnValue;
		}
	}
}
