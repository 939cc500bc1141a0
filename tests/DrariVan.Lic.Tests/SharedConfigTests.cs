/*
 * Runs each test in a fresh temporary current directory, so the settings files written here are
 * removed afterwards. The tests check how SharedConfig.DeplData and SharedText.DeplData read those
 * files.
 */
using System;
using System.IO;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class SharedConfigTests : IDisposable
    {
        // on Linux the path is the name of a file in the current directory
        const string ConfigFile = @"C:\Inetpub\wwwroot\Licensing\XMLConfig\SharedConfig.xml";
        const string TextFile = @"C:\Inetpub\wwwroot\Licensing\XMLText\SharedText.xml";

        string previousDirectory = Environment.CurrentDirectory;
        string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SharedConfigTests()
        {
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(directory, true);
        }

        [Fact]
        public void ReadsTheSettingsFileElseTheDefaults()
        {
            // With no file present, DeplData gives defaults: SSL is off and a preset server is
            // used.
            Assert.False(SharedConfig.DeplData.UseSSL);
            Assert.Equal("https://licensing.vendor.example", SharedConfig.DeplData.SSLServer);

            File.WriteAllText(ConfigFile, "<SharedConfigDeplData><UseSSL>true</UseSSL><SSLServer>https://secure.example</SSLServer></SharedConfigDeplData>");
            // The file is read again on this access, so the new values show. Elements missing from
            // the file keep their defaults, such as the timeout of 300.
            SharedConfigDeplData data = SharedConfig.DeplData;
            Assert.True(data.UseSSL);
            Assert.Equal("https://secure.example", data.SSLServer);
            Assert.Equal("300", data.LicSrv_Timeout_GetAccKeys);

            File.WriteAllText(ConfigFile, "<SharedConfigDeplData><UseSSL>");
            // Malformed XML gives null here, whereas RedirectToSSLServer throws
            // InvalidOperationException for the same text.
            Assert.Null(SharedConfig.DeplData);
        }

        [Fact]
        public void ReadsTheSharedTexts()
        {
            // The shared texts are read from their own file, separate from the settings file.
            File.WriteAllText(TextFile, "<SharedTextDeplData><strErrInvalidUserName>Unknown user</strErrInvalidUserName></SharedTextDeplData>");

            Assert.Equal("Unknown user", SharedText.DeplData.strErrInvalidUserName);
        }
    }
}
