/*
 * Runs the web site under fastcgi-mono-server4 and nginx and checks it against the comet server
 * fixture. One test loads each page, then submits the CallComet.aspx form and expects three parked
 * CometProxy.aspx requests to receive the typed banner. Another runs WebCometClient in its own
 * AppDomain and then calls SendToCometServer from the site folder. A separate class checks that
 * the proxy answers 502 when no comet server listens. StartSite must be called by each test that
 * needs the site, and Dispose stops both processes only if StartSite ran.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.UI;
using Galmevia.Web;
using Xunit;

namespace Tests
{
    public class WebSiteTests : IClassFixture<CometServerFixture>, IDisposable
    {
        /// <summary>
        /// Four levels above the test binaries' folder; the site path and nginx's -p prefix are
        /// resolved from here.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private static readonly string Site = Path.Combine(Root, "GalmeviaWeb/src");
        internal const string SiteUrl = "http://127.0.0.1:8080/";

        private readonly CometServerFixture _cometServer;
        private Process _fastCgi;

        public WebSiteTests(CometServerFixture cometServer)
        {
            _cometServer = cometServer;
        }

        private static Process Run(string program, string arguments)
        {
            // Shell execution is off so the program starts directly, with Root as the working
            // directory so relative paths resolve from there.
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = Root });
        }

        // Starts the site as the README does: fastcgi-mono-server4 behind nginx.
        internal void StartSite()
        {
            // Before the site's first request, which fixes the limit of its connections.
            ServicePointManager.DefaultConnectionLimit = 10;
            // Serves the site folder as the root application over FastCGI on TCP port 9000.
            _fastCgi = Run("fastcgi-mono-server4", "/applications=/:" + Site + " /socket=tcp:127.0.0.1:9000");
            Run("nginx", "-p GalmeviaWeb -c nginx.conf").WaitForExit();
            // Retries every 500 ms. Once tries reaches 60, the filter no longer matches, so the
            // next failure propagates and fails the test.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new WebClient().DownloadString(SiteUrl + "CallDuplexService.aspx");
                    return;
                }
                catch (WebException) when (tries < 60)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public void Dispose()
        {
            // _fastCgi is null when StartSite never ran, so there is nothing to stop.
            if (_fastCgi != null)
            {
                // Stops nginx with the same prefix and config it was started with.
                Run("nginx", "-p GalmeviaWeb -c nginx.conf -s stop").WaitForExit();
                _fastCgi.Kill();
                _fastCgi.WaitForExit();
            }
        }

        [Fact]
        public async Task TypedBannerReachesAWaitingProxyRequest()
        {
            StartSite();
            WebClient browser = new WebClient();
            string[][] labels =
            {
                new[] { "ShowComet", "_receivedMsgLabel" },
                new[] { "ShowCometJQuery", "_receiveCometMsg" },
                new[] { "ShowComet2", "_jsCometClient__receivedMsgLabel" },
                new[] { "ShowComet3", "_jsonCometClient__receivedMsgLabel" },
                new[] { "ShowComet4", "_jqueryjsonCometClient__receivedMsgLabel" },
                new[] { "CallDuplexService", "form1" },
            };
            foreach (string[] label in labels)
            {
                // Each page must render an element with the listed id.
                Assert.Contains("id=\"" + label[1] + "\"", browser.DownloadString(SiteUrl + label[0] + ".aspx"));
            }

            // More waiting pages than Mono's two connections a host, one of them asking for JSON.
            Task<string> proxy = CometServerFixture.Post(SiteUrl + "CometProxy.aspx", "", "text/plain;charset=UTF-8");
            Task<string> jsonProxy = CometServerFixture.Post(SiteUrl + "CometProxy.aspx", "", "application/json");
            Task<string> thirdProxy = CometServerFixture.Post(SiteUrl + "CometProxy.aspx", "", "text/plain;charset=UTF-8");
            // Proceeds only once all three proxied requests are parked at the comet server, so
            // none of them misses the banner.
            _cometServer.AwaitClients(3);

            string form = browser.DownloadString(SiteUrl + "CallComet.aspx");
            NameValueCollection fields = new NameValueCollection();
            // Copies ASP.NET's hidden postback fields, such as the view state, so the form post is
            // handled as a postback.
            foreach (Match hidden in Regex.Matches(form, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                fields[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            }
            // The non-ASCII text checks that UTF-8 survives the form, the queue, the comet server
            // and the proxy.
            fields["_sendCometMsgTextBox"] = "typed bännér";
            fields["_sendMsgButton"] = "Send";
            string page = Encoding.UTF8.GetString(browser.UploadValues(SiteUrl + "CallComet.aspx", fields));

            // An ASP.NET error page would contain "Exception".
            Assert.DoesNotContain("Exception", page);
            Assert.Equal("typed bännér", await proxy);
            Assert.Equal("typed bännér", await thirdProxy);
            Assert.StartsWith("{\"Message\":\"typed bännér\"", await jsonProxy);
        }

        // Loads the control on a page in an AppDomain of its own: a Page made outside ASP.NET
        // leaves Mono reading the domain's settings from a missing Web.config.
        public class CometClientPage : MarshalByRefObject
        {
            private class LoadedCometClient : WebCometClient
            {
                public void LoadPage() { Page_Load(this, EventArgs.Empty); }
            }

            public string Load(string cometUrl, string message)
            {
                LoadedCometClient client = new LoadedCometClient { CometUrl = cometUrl, MessageToSend = message };
                // Gives the control a Page as its parent before Page_Load runs.
                new Page().Controls.Add(client);
                client.LoadPage();
                return client.MessageReceived;
            }
        }

        [Fact]
        public async Task WebCometClientPostsItsMessageAndDataXml()
        {
            // Reuses the current setup information, so the new domain has the same base directory
            // and configuration file.
            AppDomain domain = AppDomain.CreateDomain("page", null, AppDomain.CurrentDomain.SetupInformation);
            // CometClientPage is MarshalByRefObject, so this returns a proxy, and Load runs inside
            // the new domain.
            CometClientPage page = (CometClientPage)domain.CreateInstanceAndUnwrap(typeof(CometClientPage).Assembly.FullName, typeof(CometClientPage).FullName);
            // MessageReceived is expected to equal the message the control was given.
            Assert.Equal("typed banner", page.Load("http://localhost:1802/", "typed banner"));
            AppDomain.Unload(domain);

            Task<string> waiting = CometServerFixture.Post("http://localhost:1802/", "", "text/plain");
            string current = Environment.CurrentDirectory;
            // SendToCometServer runs from the site folder, and the reply is expected to hold the
            // Data.xml banner. The finally block restores the directory for the tests that follow.
            Environment.CurrentDirectory = Site;
            try
            {
                new WebCometClient().SendToCometServer();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            Assert.Contains("<message>Banner from Data.xml</message>", await waiting);
            // Awaiting the completed task again returns the same reply.
            Assert.StartsWith("<?xml", await waiting);
        }
    }

    // No comet server listens while this class runs.
    public class CometProxyWithoutServerTests
    {
        [Fact]
        public async Task UnreachableCometServerGivesBadGateway()
        {
            // No fixture is passed. The using block still stops nginx and FastCGI through Dispose.
            using (WebSiteTests site = new WebSiteTests(null))
            {
                site.StartSite();
                // Post's task faults with the WebException, which ThrowsAsync captures.
                WebException error = await Assert.ThrowsAsync<WebException>(() => CometServerFixture.Post(WebSiteTests.SiteUrl + "CometProxy.aspx", "", "text/plain"));
                Assert.Equal(HttpStatusCode.BadGateway, ((HttpWebResponse)error.Response).StatusCode);
            }
        }
    }
}
