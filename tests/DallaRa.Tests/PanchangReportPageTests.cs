using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace DallaRa.Tests
{
    // These request the PanchangReport page from the site that stubs/start serves: it must be running.
    public class PanchangReportPageTests
    {
        static string Page(string query)
        {
            return new WebClient().DownloadString("http://127.0.0.1:8631/panchang/PanchangReport.aspx?" + query);
        }

        [Fact]
        public void PageListsTheMonthFromTheGivenDayWithSunriseAndSunset()
        {
            string page = Page("date=30/01/1990&latitude=28:36:00N&longitude=77:12:00E&zone=82:30:00E");
            // swetest -rise -at1013.25,0 at 77.2E 28.6N: the Sun rises at 01:40:24 UT and sets at 12:28:49 UT (+5:30).
            Assert.Contains("<td>30</td><td>Tuesday</td><td>07:10</td><td>17:59</td>", page);
            string[] days = Regex.Matches(page, @"<tr>\s*<td>(\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            Assert.Equal(new[] { "30", "31" }, days);
        }

        [Fact]
        public void PageWithAnEmptyDateShowsItsMessage()
        {
            string page = Page("date=&latitude=28:36:00N&longitude=77:12:00E&zone=82:30:00E");
            Assert.Contains("<span id=\"Message\">Give a date and a place", page);
            Assert.DoesNotContain("<td>", page);
        }
    }
}
