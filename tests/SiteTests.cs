using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Runs against the site that site.sh serves; the tests of this class run one after another.
public class SiteTests
{
    static string Src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src"));

    static HttpClient Client()
    {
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
        Match m = Regex.Match(Get(client, "Default.aspx"), @"Amount (\d+), Visitor (\d+)");
        return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) };
    }

    [Fact]
    public void CounterFollowsSessionsAndSurvivesRestart()
    {
        HttpClient watcher = SignedIn();
        int[] before = Counter(watcher);
        HttpClient visitor = SignedIn();
        int[] after = Counter(watcher);
        Assert.Equal(new[] { before[0] + 1, before[1] + 1 }, after);

        Get(visitor, "SignIn.axd?out=1");
        Assert.Equal(new[] { after[0], before[1] }, Counter(watcher));
        Assert.Equal(after[0].ToString(), File.ReadAllLines(Path.Combine(Src, "access.log"))[0]);

        File.SetLastWriteTime(Path.Combine(Src, "Web.config"), DateTime.Now);
        System.Threading.Thread.Sleep(1000);
        Assert.Equal(after[0] + 1, Counter(SignedIn())[0]);
    }

    [Fact]
    public void RightsDecideWhoSeesThePage()
    {
        HttpClient client = Client();
        Get(client, "Default.aspx", HttpStatusCode.Forbidden);
        Get(client, "SignIn.axd?rights=/Other.aspx,/DEFAULT.ASPX");
        Get(client, "Default.aspx?x=1");
        Get(client, "SignIn.axd?rights=/Other.aspx");
        Get(client, "Default.aspx", HttpStatusCode.Forbidden);
        Get(client, "SignIn.axd?super=1");
        Get(client, "Default.aspx");
    }
}
