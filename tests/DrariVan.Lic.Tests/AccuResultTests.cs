/*
 * Covers how result codes map to their names, and how AccuResException records its code and the
 * method that raised it. It also checks that the exception keeps both through binary serialization
 * and how it prints nested inner exceptions, then how client messages are formatted.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class AccuResultTests
    {
        /// <summary>
        /// Raise is a separate method so that ClassName has a fixed expected value: the namespace,
        /// class and method of the code that raised the exception.
        /// </summary>
        static void Raise()
        {
            throw new AccuResException(AccuResult.ERR_LICS_EXHAUSTED);
        }

        [Fact]
        public void NamesResultCodes()
        {
            Assert.Equal("ERR_SOLUTION_NAME_INVALID", AccuResult.StringFromCode(-60));
            // A code with no name falls back to a fixed text instead of throwing.
            Assert.Equal("Unknown AccuResult Code", AccuResult.StringFromCode(12345));
        }

        [Fact]
        public void AnExceptionCarriesItsCodeAndWhereItWasRaised()
        {
            AccuResException e = Assert.Throws<AccuResException>(() => Raise());

            Assert.Equal(-76, e.AccuRes.Code);
            Assert.Equal("ERR_LICS_EXHAUSTED", e.Message);
            Assert.Equal("DrariVan.Lic.Tests.AccuResultTests.Raise", e.AccuRes.ClassName);

            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, e);
                stream.Position = 0;
                AccuResException copy = (AccuResException)new BinaryFormatter().Deserialize(stream);
                Assert.Equal(-76, copy.AccuRes.Code);
                Assert.Equal("DrariVan.Lic.Tests.AccuResultTests.Raise", copy.AccuRes.ClassName);
            }

            // Each inner exception is printed on its own line, one tab deeper than its parent, and
            // no line break is followed by a space.
            string text = new AccuResException(AccuResult.ERR_GEN_ERROR, new AccuResException(AccuResult.ERR_GEN_ERROR, e)).ToString();
            Assert.Contains("\tInner: ERR_GEN_ERROR\n\t\tInner: ERR_LICS_EXHAUSTED\n\t\t", text);
            Assert.DoesNotContain("\n ", text);
        }

        [Fact]
        public void FormatsClientMessages()
        {
            Assert.Equal(".NET permissions not granted (UI): please make sure you have administrative privileges.",
                ClientMsg.Format(ClientMsg.ERR_PERM_1, "UI"));
            // Formatting ERR_GEN_SL_3 with these two arguments gives an empty string rather than
            // an exception.
            Assert.Equal("", ClientMsg.Format(ClientMsg.ERR_GEN_SL_3, "object", "value1"));
            Assert.Equal("Operation canceled.", new AccuClientException(ClientMsg.DIAG_CANCEL_0).Text);
        }
    }
}
