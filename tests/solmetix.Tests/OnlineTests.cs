/*
 * Runs the online Convert against the registration service set in config.xml. It checks that the
 * CSV header row is led by the number the service answers, and that a rejected number or an
 * unreachable service leaves an error status and no CSV.
 */
using System;
using System.IO;
using Xunit;

namespace solmetix.Tests
{
    /// <summary>
    /// Needs the registration stand-in (stubs/register_service.py) at the address in config.xml.
    /// </summary>
    public class OnlineTests : ConvertRun
    {
        const string Name = "PND1_0105551234567_000000_2026_01_00_01";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a freshly written
        /// header-only file.
        /// </summary>
        public OnlineTests()
        {
            Transform(Name + ".txt", ConversionTests.Pnd1Header);
        }

        [Fact]
        public void WithTheServiceRunning_TheCsvIsLedByTheNumberItAnswered()
        {
            Convert(Name + ".txt");

            Assert.StartsWith("R2026000001,H,S001,", Csv(Name)[0]);
            Assert.Equal("Convert|Complete", Status(Name));
        }

        [Fact]
        public void AnUnknownNumberOrNoService_IsRecordedAsAnError()
        {
            // The original config is kept and written back in finally, so a failed assertion
            // cannot leave a broken config for later tests.
            string config = File.ReadAllText("config.xml");
            try
            {
                File.WriteAllText("config.xml", config.Replace("R2026000001", "R1999999999"));
                Convert(Name + ".txt");
                Assert.Contains("RegisterInfo failed: 404", Log(Name));
                Assert.Equal("Convert|Error", Status(Name));

                // This replaces from the original text, so the number is valid again and only the
                // port changes. An unreachable port gives status 0 instead of an HTTP code.
                File.WriteAllText("config.xml", config.Replace("localhost:8765", "localhost:1"));
                Convert(Name + ".txt");
                Assert.Contains("RegisterInfo failed: 0", Log(Name));
                Assert.Equal("Convert|Error", Status(Name));
                Assert.Null(Csv(Name));
            }
            finally
            {
                File.WriteAllText("config.xml", config);
            }
        }
    }
}
