using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using Xunit;

// Starts the README's start (fastcgi-mono-server4 behind nginx) from the repo's root.
public class ServerFixture : IDisposable
{
    readonly Process[] servers;

    public ServerFixture()
    {
        // Four levels up from the test binaries' folder is taken as the repository root, so src
        // and nginx.conf in the arguments resolve against it.
        string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        servers = new[]
        {
            Start(root, "fastcgi-mono-server4", "/applications=/:src /socket=tcp:127.0.0.1:9000"),
            Start(root, "nginx", "-p . -c nginx.conf")
        };
        // The first request compiles the pages.
        for (int i = 0; ; i++)
        {
            // Each WebException before the 120th retry waits one second, giving startup about two
            // minutes; after that the filter is false, the exception escapes and the fixture
            // fails.
            try { Get("Help/Help.aspx"); return; }
            catch (WebException) when (i < 120) { Thread.Sleep(1000); }
        }
    }

    static Process Start(string root, string file, string arguments)
    {
        // With UseShellExecute off, the process starts directly with root as its working
        // directory.
        return Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = root, UseShellExecute = false });
    }

    /// <summary>
    /// Passing a client lets the caller read its ResponseHeaders after the download; otherwise a
    /// fresh client is used.
    /// </summary>
    public static string Get(string path, WebClient client = null)
    {
        return (client ?? new WebClient()).DownloadString("http://127.0.0.1:8080/" + path);
    }

    public void Dispose()
    {
        foreach (Process server in servers)
        {
            // Stops both servers so neither keeps running after the tests.
            server.Kill();
        }
    }
}

public class ServerTests : IClassFixture<ServerFixture>
{
    [Fact]
    public void ServesSearchDescription()
    {
        WebClient client = new WebClient();
        // A leading byte order mark is trimmed so that parsing starts at the XML itself.
        XDocument doc = XDocument.Parse(ServerFixture.Get("GetTVProgramsSearchDescription.ashx", client).TrimStart('\uFEFF'));
        Assert.Equal("application/opensearchdescription+xml", client.ResponseHeaders["Content-Type"]);
        XNamespace ns = "http://a9.com/-/spec/opensearch/1.1/";
        Assert.Equal("TV programs", (string)doc.Root.Element(ns + "ShortName"));
        Assert.Equal("Search the TV programs of the TV guide.", (string)doc.Root.Element(ns + "Description"));
        string items = "http://127.0.0.1:8080/SearchTVPrograms.ashx?term={searchTerms}";
        // Order matters: the guide page first, then the search handler with no searchmode, then 1,
        // then 2.
        Assert.Equal(new[] { "http://127.0.0.1:8080/TVGuide.aspx?searchTerm={searchTerms}", items, items + "&searchmode=1", items + "&searchmode=2" },
            doc.Root.Elements(ns + "Url").Select(url => (string)url.Attribute("template")));
    }

    [Fact]
    public void ServesHelpPages()
    {
        Assert.Contains("<h1>Help</h1>", ServerFixture.Get("Help/Help.aspx"));
        Assert.Contains("<h1>Client help</h1>", ServerFixture.Get("Help/Client/Client.aspx"));
    }
}
