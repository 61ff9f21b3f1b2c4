using System.Collections.Generic;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // These read through the data service at the URL setting: stubs/start must be running.
    public class DataServiceTests
    {
        [Fact]
        public void EventTextIsReadFromTheMasterDatabase()
        {
            object text = DBModule.GetExecuteScalar("Select EventText from EventMaster where EventID=101", "LeoMaster", true);
            Assert.Equal("Event on 14 January", text);
        }

        [Fact]
        public void PredictionTextOfALanguageWithoutTextsComesInEnglish()
        {
            GlobalFunction.SetLanguageChanges(1);
            GlobalFunction.PredictionFontFamily = 0;
            string text = GlobalFunction.air.fillJoinPredictionText("Lalkitab", 0, 5, 3, 0, 0, 0, 0, 0, 0);
            Assert.Equal("Lal Kitab: planet 3 in house 5", text);
            Assert.Equal(("Hindi", "English", 2, 1), (GlobalFunction.LanguageName, GlobalFunction.TableLangName, (int)GlobalFunction.LanguageFontCode, (int)GlobalFunction.PredictionFontFamily));
        }

        [Fact]
        public void YogaNamesComeInTheOrderOfTheirNumbers()
        {
            List<string> names = new List<string> { "left from before" };
            GlobalFunction.air.fillYogaNameList("3022,5", ref names);
            Assert.Equal(new[] { "Yoga 3022", "Yoga 5" }, names);
        }

        [Fact]
        public void YogaWithoutARowGivesEmptyTexts()
        {
            string text = GlobalFunction.air.fillYogaDetails(0, 6001, 0, out string probability);
            Assert.Equal(("", ""), (text, probability));
        }

        [Fact]
        public void CompressedEnglishTextIsExpandedWithTheFontTable()
        {
            GlobalFunction.SetLanguageChanges(0);
            GlobalFunction.TableLangName = "English";
            GlobalFunction.LanguageFontCode = 2;
            GlobalFunction.LoadedLangName = null;
            byte[] stored = DBModule.GetEncodedBytes("In \u000e\"first \u000e!");
            Assert.Equal("In the first house ", Compression.DecompressEngString(stored));
        }
    }
}
