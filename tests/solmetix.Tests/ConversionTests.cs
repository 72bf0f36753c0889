/*
 * Runs offline conversions from start to finish. Each test writes a transform file, converts it
 * with a registration number, and then checks the CSV, the status and the log. Together the tests
 * show that the number is put in front of the header row only, that pipes become commas with CSV
 * quoting, that short lines and bad amount signs are refused, and that a badly formed file name is
 * rejected.
 */
using System.Linq;
using System.Text;
using Xunit;

namespace solmetix.Tests
{
    public class ConversionTests : ConvertRun
    {
        /// <summary>
        /// It is internal so OnlineTests can reuse it, and the "Dept, HQ" field has a comma so that
        /// the expected row shows it quoted.
        /// </summary>
        internal const string Pnd1Header = "H|S001|0105551234567|000000|1|PND1|0105551234567|000000|Dept, HQ|0|01|2026|1|00|2|30000.00|1500.00|0.00|1500.00|0.00|U1|0";
        /// <summary>
        /// It has 26 fields, one fewer than NewDetail. The expected CSV adds an empty column after
        /// "สุขุมวิท 1", so both detail shapes come out 27 columns wide.
        /// </summary>
        const string OldDetail = "D|1|000000|3100100000001||นาย|สมชาย|ใจดี|31/01/2026|5|10000.00|500.00|1|1|||||12|3|สุขุมวิท 1|สุขุมวิท|คลองเตย|คลองเตย|กรุงเทพ|10110";
        /// <summary>
        /// The embedded quotes are expected back doubled, with the whole field wrapped in quotes.
        /// </summary>
        const string NewDetail = "D|2|000000|3100100000002||นาง|สมศรี|\"มี\" สุข|31/01/2026|5|20000.00|1000.00|1|1|||||5||ลาดพร้าว|แยก 2|ลาดพร้าว|จอมพล|จตุจักร|กรุงเทพ|10900";
        const string Pnd3Detail = "D|1|0105559876543|000000|Co|Example Trading|-|Bangkok|10110|31/01/2026|1000.00|30.00|3|Transport|31/01/2026|1|2000.00|60.00|3|Service|31/01/2026|1|3000.00|90.00";

        /// <summary>
        /// It swaps only the paid and tax amounts, so ("-100.00", "5.00") gives a detail line whose
        /// amounts read "-100.00|5.00".
        /// </summary>
        static string Pnd1Detail(string paid, string tax)
        {
            return OldDetail.Replace("10000.00|500.00", paid + "|" + tax);
        }

        [Fact]
        public void Pnd1OldAndNewDetailLines_BecomeCsvRowsLedByTheRegistration()
        {
            string name = "PND1_0105551234567_000000_2026_01_00_01";
            Transform(name + ".txt", Pnd1Header, OldDetail, NewDetail);

            ConvertOffline(name + ".txt", "R2026000009");

            // Only the header row gets the registration number and an extra leading column; the
            // detail rows keep their own fields.
            Assert.Equal(new[] {
                "R2026000009,H,S001,0105551234567,000000,1,PND1,0105551234567,000000,\"Dept, HQ\",0,01,2026,1,00,2,30000.00,1500.00,0.00,1500.00,0.00,U1,0",
                "D,1,000000,3100100000001,,นาย,สมชาย,ใจดี,31/01/2026,5,10000.00,500.00,1,1,,,,,12,3,สุขุมวิท 1,,สุขุมวิท,คลองเตย,คลองเตย,กรุงเทพ,10110",
                "D,2,000000,3100100000002,,นาง,สมศรี,\"\"\"มี\"\" สุข\",31/01/2026,5,20000.00,1000.00,1,1,,,,,5,,ลาดพร้าว,แยก 2,ลาดพร้าว,จอมพล,จตุจักร,กรุงเทพ,10900",
            }, Csv(name));
            Assert.Equal("Convert_Offline|Complete", Status(name));
            // TrimEnd drops the trailing newline, so Last() is the final log line and not an empty
            // string.
            string[] log = Log(name).TrimEnd().Split('\n');
            Assert.Contains("Start Process Convert", log.First());
            Assert.Contains(">>> Create CSV", log);
            Assert.Contains("End Process Convert", log.Last());
        }

        [Fact]
        public void Pnd3_PassesItsTrimmedFieldsThrough_InTheFilesThaiEncoding()
        {
            string name = "PND3_0105551234567_000000_2026_01_00_01";
            // Code page 874 is the Windows Thai code page. The input is written with it and the
            // CSV is read back with it.
            Encoding thai = Encoding.GetEncoding(874);
            Transform(name + ".txt", thai, "H|PND3| บริษัท ทดสอบ |2026", Pnd3Detail);

            ConvertOffline(name + ".txt", "R2026000009");

            // The spaces around the header's company field are expected to be trimmed, while the
            // detail line only has its pipes turned into commas.
            Assert.Equal(new[] { "R2026000009,H,PND3,บริษัท ทดสอบ,2026", Pnd3Detail.Replace('|', ',') }, Csv(name, thai));
            Assert.Equal("Convert_Offline|Complete", Status(name));
        }

        [Fact]
        public void ADetailLineTooShortForItsLayout_IsRefusedWithItsLineNumber()
        {
            string name = "PND1_0105551234567_000000_2026_01_00_02";
            Transform(name + ".txt", Pnd1Header, "D|1|000000|3100100000001||นาย|สมชาย|ใจดี|31/01/2026|5|10000.00|500.00");

            ConvertOffline(name + ".txt", "R2026000009");

            Assert.Contains(">>> Error : line 2:", Log(name));
            Assert.Equal("Convert|Error", Status(name));
            Assert.Null(Csv(name));
        }

        [Fact]
        public void AmountRules_Form00RefusesNegatives_OtherFormsRefuseMixedSigns()
        {
            string negative00 = "PND1_0105551234567_000000_2026_01_00_03";
            // The sixth part of the name is the form type, so these files are form 01 while
            // negative00 is form 00.
            string mixed01 = "PND1_0105551234567_000000_2026_01_01_03";
            string allNegative01 = "PND1_0105551234567_000000_2026_01_01_04";
            Transform(negative00 + ".txt", Pnd1Header, Pnd1Detail("-100.00", "5.00"));
            Transform(mixed01 + ".txt", Pnd1Header, Pnd1Detail("100.00", "5.00"), Pnd1Detail("-100.00", "-5.00"));
            Transform(allNegative01 + ".txt", Pnd1Header, Pnd1Detail("-100.00", "-5.00"));

            // Each file is converted separately; a refusal of one does not stop the others.
            foreach (string name in new[] { negative00, mixed01, allNegative01 }) ConvertOffline(name + ".txt", "R2026000009");

            Assert.Contains("ยอดเงินเป็นลบ", Log(negative00));
            Assert.Equal("Convert|Error", Status(negative00));
            Assert.Contains("ยอดเงินเป็นลบ", Log(mixed01));
            Assert.Equal("Convert|Error", Status(mixed01));
            Assert.Null(Csv(mixed01));
            // Form 01 accepts amounts that are all negative, and the CSV keeps both the header and
            // the detail row.
            Assert.Equal("Convert_Offline|Complete", Status(allNegative01));
            Assert.Equal(2, Csv(allNegative01).Length);
        }

        [Fact]
        public void ANameOfMoreThanSevenParts_IsRecordedAsAnError()
        {
            // Eight underscore-separated parts. This test calls the online Convert, yet the file
            // name check still records the error.
            string name = "PND1_0105551234567_000000_2026_01_00_01_x";
            Transform(name + ".txt", Pnd1Header, OldDetail);

            Convert(name + ".txt");

            Assert.Contains("Pattern Command: File name \"" + name + "\" is incorrect", Log(name));
            Assert.Equal("Convert|Error", Status(name));
        }
    }
}
