/*
 * Serves a one-line ASP.NET page that calls SharedConfig.RedirectToSSLServer, and checks the
 * status and Location it produces as the settings file changes. The constructor builds a temporary
 * application folder holding the page and the needed assemblies in bin, and makes it the current
 * directory; Dispose undoes both. PageHost runs inside the hosted application, and each Get pushes
 * one request through HttpRuntime and reports its status and redirect target.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    /// <summary>
    /// Runs a page of the application in an ASP.NET host in this process.
    /// </summary>
    public class PageHost : MarshalByRefObject
    {
        /// <summary>
        /// The request captures only the status code and the Location header; the body goes to
        /// TextWriter.Null.
        /// </summary>
        class Request : SimpleWorkerRequest
        {
            public int Status;
            public string Location;
            public ManualResetEvent Ended = new ManualResetEvent(false);

            public Request(string page, string query) : base(page, query, TextWriter.Null) { }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderLocation) Location = value;
            }

            /// <summary>
            /// ProcessRequest can return before the request finishes, so completion is signalled
            /// here for Get to wait on.
            /// </summary>
            public override void EndOfRequest()
            {
                Ended.Set();
            }
        }

        public string Get(string page, string query)
        {
            Request request = new Request(page, query);
            HttpRuntime.ProcessRequest(request);
            // Get waits at most 60 seconds; a request that doesn't end by then reports whatever
            // was captured so far.
            request.Ended.WaitOne(60000);
            return string.Format("{0} {1}", request.Status, request.Location);
        }
    }

    public class RedirectToSSLServerTests : IDisposable
    {
        const string ConfigFile = @"C:\Inetpub\wwwroot\Licensing\XMLConfig\SharedConfig.xml";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder.
        /// </summary>
        string previousDirectory = Environment.CurrentDirectory;
        string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public RedirectToSSLServerTests()
        {
            Directory.CreateDirectory(Path.Combine(directory, "bin"));
            // The assemblies are copied into bin so the hosted application can load PageHost and
            // SharedConfig.
            foreach (string assembly in new string[] { typeof(PageHost).Assembly.Location, typeof(SharedConfig).Assembly.Location })
            {
                File.Copy(assembly, Path.Combine(directory, "bin", Path.GetFileName(assembly)));
            }
            File.WriteAllText(Path.Combine(directory, "secure.aspx"),
                "<%@ Page Language=\"C#\" %><% DrariVan.Lic.SharedConfig.RedirectToSSLServer(this); %>");
            Environment.CurrentDirectory = directory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(directory, true);
        }

        [Fact]
        public void RedirectsPlainRequestsWhenSSLIsOn()
        {
            // The host is created once, yet each rewrite of the settings file changes the next
            // response, so the settings are read on each call.
            PageHost host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", directory);

            File.WriteAllText(ConfigFile, "<SharedConfigDeplData><UseSSL>true</UseSSL><SSLServer>https://secure.example</SSLServer></SharedConfigDeplData>");
            // With UseSSL on, a plain request is answered with 302 to SSLServer plus the page path
            // and query.
            Assert.Equal("302 https://secure.example/secure.aspx?user=1", host.Get("secure.aspx", "user=1"));

            File.WriteAllText(ConfigFile, "<SharedConfigDeplData><UseSSL>false</UseSSL></SharedConfigDeplData>");
            // With UseSSL off the page runs normally and no Location is set.
            Assert.Equal("200 ", host.Get("secure.aspx", "user=1"));

            File.WriteAllText(ConfigFile, "<SharedConfigDeplData><UseSSL>");
            // A malformed settings file makes the call throw InvalidOperationException, even
            // though the page passed in is null.
            Assert.Throws<InvalidOperationException>(() => SharedConfig.RedirectToSSLServer(null));
        }
    }
}
