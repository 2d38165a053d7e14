/*
 * Drives the running site over HTTP. Each HttpClient keeps its own cookies, so each client is its
 * own session. SignIn.axd puts a user into that session. The tests check four things: which grid
 * page the focused row turns to, what the exports contain, how the Application counters follow
 * sessions and an application restart, and which rights let a user see Default.aspx.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Runs against the site that site.sh serves; the tests of this class run one after another.
public class SiteTests
{
    /// <summary>
    /// Four levels up from the test output folder is the project's parent; src there holds
    /// access.log and Web.config.
    /// </summary>
    static string Src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src"));

    static HttpClient Client()
    {
        // A new client per call means a new, empty cookie container, and so a new session.
        return new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + Environment.GetEnvironmentVariable("PORT") + "/") };
    }

    static string Get(HttpClient client, string url, HttpStatusCode status = HttpStatusCode.OK)
    {
        HttpResponseMessage response = client.GetAsync(url).Result;
        Assert.Equal(status, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }

    static HttpClient SignedIn()
    {
        HttpClient client = Client();
        Get(client, "SignIn.axd?super=1");
        return client;
    }

    // Amount and Visitor as the page shows them.
    static int[] Counter(HttpClient client)
    {
        // Reads only the first two numbers; LastUpdate is ignored.
        Match m = Regex.Match(Get(client, "Default.aspx"), @"Amount (\d+), Visitor (\d+)");
        return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) };
    }

    // The grid's keys in a page or an export, and those from first to last.
    static string Keys(string text)
    {
        // The lookahead keeps keys that end a grid cell in HTML (followed by "<") or a field in an
        // export (followed by a tab). For example, "<td>K17</td>" yields K17.
        return String.Join(" ", Regex.Matches(text, @"K\d\d(?=<|\t)").Cast<Match>().Select(m => m.Value));
    }

    static string Keys(int first, int last)
    {
        // Keys(11, 20) gives "K11 K12 … K20"; Range takes a count, here 20 − 11 + 1 = 10.
        return String.Join(" ", Enumerable.Range(first, last - first + 1).Select(i => "K" + i.ToString("00")));
    }

    [Fact]
    public void FocusTurnsToThePageOfTheRow()
    {
        HttpClient client = SignedIn();
        // K17 is row 17, so with 10-row pages it lies on the second page, K11 to K20, and its row
        // carries the focused class.
        string page = Get(client, "Default.aspx?key=K17");
        Assert.Equal(Keys(11, 20), Keys(page));
        Assert.Matches(@"<tr class=""focused"">\s*<td>K17<", page);

        // An unknown key leaves the grid on its first page with no row focused.
        page = Get(client, "Default.aspx?key=K99");
        Assert.Equal(Keys(1, 10), Keys(page));
        Assert.DoesNotContain("class=\"focused\"", page);
    }

    [Fact]
    public void ExportAnswersAnAttachmentOfEveryRow()
    {
        HttpClient client = SignedIn();
        string[][] types = { new[] { "Excel", "xls", "application/vnd.ms-excel" },
            new[] { "Word", "rtf", "application/rtf" }, new[] { "PDF", "pdf", "application/pdf" } };
        foreach (string[] type in types)
        {
            // Every format must carry all 25 keys, not just the 10 shown on a page.
            HttpContent content = client.GetAsync("Default.aspx?export=" + type[0]).Result.Content;
            Assert.Equal("attachment; filename=Names." + type[1], content.Headers.ContentDisposition.ToString());
            Assert.Equal(type[2], content.Headers.ContentType.MediaType);
            string body = content.ReadAsStringAsync().Result;
            Assert.StartsWith("List of names", body);
            Assert.Equal(Keys(1, 25), Keys(body));
        }
        // An unknown export name gives the ordinary first page.
        Assert.Equal(Keys(1, 10), Keys(Get(client, "Default.aspx?export=Text")));
    }

    [Fact]
    public void CounterFollowsSessionsAndSurvivesRestart()
    {
        HttpClient watcher = SignedIn();
        int[] before = Counter(watcher);
        HttpClient visitor = SignedIn();
        int[] after = Counter(watcher);
        // A second signed-in session raises both Amount and Visitor by 1.
        Assert.Equal(new[] { before[0] + 1, before[1] + 1 }, after);

        Get(visitor, "SignIn.axd?out=1");
        // Signing out lowers Visitor again but keeps Amount, and the log's first line holds that
        // Amount.
        Assert.Equal(new[] { after[0], before[1] }, Counter(watcher));
        Assert.Equal(after[0].ToString(), File.ReadAllLines(Path.Combine(Src, "access.log"))[0]);

        // Touching Web.config makes ASP.NET restart the application. The check then expects Amount
        // to go on from after[0] rather than start over.
        File.SetLastWriteTime(Path.Combine(Src, "Web.config"), DateTime.Now);
        System.Threading.Thread.Sleep(1000);
        Assert.Equal(after[0] + 1, Counter(SignedIn())[0]);
    }

    [Fact]
    public void RightsDecideWhoSeesThePage()
    {
        HttpClient client = Client();
        Get(client, "Default.aspx", HttpStatusCode.Forbidden);
        // Rights match the path without regard to case or query string.
        Get(client, "SignIn.axd?rights=/Other.aspx,/DEFAULT.ASPX");
        Get(client, "Default.aspx?x=1");
        // Signing in again replaces the session user, so the earlier right to /DEFAULT.ASPX no
        // longer applies.
        Get(client, "SignIn.axd?rights=/Other.aspx");
        Get(client, "Default.aspx", HttpStatusCode.Forbidden);
        Get(client, "SignIn.axd?super=1");
        Get(client, "Default.aspx");
    }
}
