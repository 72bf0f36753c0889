/*
 * Checks that a DB01 form 01 file is refused until the form 00 file with the same sequence has
 * been converted. The sequence is written both as "01" and as "1".
 */
using System.IO;
using Xunit;

namespace solmetix.Tests
{
    public class FormOrderTests : ConvertRun
    {
        [Theory]
        [InlineData("01")]
        [InlineData("1")]
        public void Db01Form01_IsRefusedUntilForm00OfTheSameSequenceConverted(string sequence)
        {
            string form00 = "DB01_0105551234567_000000_2026_01_00_" + sequence;
            string form01 = "DB01_0105551234567_000000_2026_01_01_" + sequence;
            string[] lines = {
                "H|R0001|0105551234567|000000|DB01|0105551234567|000000|1|01|2026|00|1|50000.00|100.00|15.00",
                "D|000000|3100100000001|123-4-56789-0|นาย|สมชาย|ใจดี|50000.00|100.00|15.00",
            };
            // Both files get identical lines, so only the form type in the name tells them apart.
            Transform(form00 + ".txt", lines);
            Transform(form01 + ".txt", lines);

            // The first attempt fails with ERR008 in both the file's own log and the shared
            // ErrorLog.txt.
            ConvertOffline(form01 + ".txt", "R2026000009");
            Assert.Contains("ERR008:Form_Type is incorrect", Log(form01));
            Assert.Contains("|ERR008|", File.ReadAllText("../log/ErrorLog.txt"));
            Assert.Equal("Convert|Error", Status(form01));

            ConvertOffline(form00 + ".txt", "R2026000009");
            Assert.Equal(new[] {
                "R2026000009,H,R0001,0105551234567,000000,DB01,0105551234567,000000,1,01,2026,00,1,50000.00,100.00,15.00",
                "D,000000,3100100000001,123-4-56789-0,นาย,สมชาย,ใจดี,50000.00,100.00,15.00",
            }, Csv(form00));

            // The same form 01 file that was refused before now completes, because its form 00 has
            // been converted.
            ConvertOffline(form01 + ".txt", "R2026000009");
            Assert.Equal("Convert_Offline|Complete", Status(form01));
        }
    }
}
