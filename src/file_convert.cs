/*
 * Converts one pipe-delimited tax text file, named by the first argument, into CSV output.
 * convertFile runs the steps in order: create the csv folders, pre-check the file's amount signs
 * with chkTextFileData, and parse the seven-part file name. It then gets registration data from
 * the web service or from a Base64 JSON argument in offline mode, checks DB01 form ordering, picks
 * the CSVCreator subclass for the tax type, validates, and writes the CSV. Outcomes are recorded
 * through LogUtils.InsertConvertProcess as Complete or Error, and the per-file log gets start and
 * end lines in a finally block. The static fileNamePattern and resource fields are shared by all
 * calls.
 */
using Newtonsoft.Json;
using swc_utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using log4net;
using System.Text.RegularExpressions;
using System.Globalization;

namespace solmetix
{
    public static partial class file_convert
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Split parts of the current file name; being static, it keeps the last call's values
        /// between calls.
        /// </summary>
        private static String[] fileNamePattern = null;
        /// <summary>
        /// Built once, when the class is first used, from Program.ConfigXMLPath; it supplies the
        /// register reference logged below and is handed to CallWS.
        /// </summary>
        private static ResourcesFactory resource = new ResourcesFactory(Program.ConfigXMLPath);

        /// <summary>
        /// Expects args[0] to be a transform file name with its .txt extension, in the form
        /// TAXTYPE_NID_BRANCH_YEAR_MONTH_FORM_SEQ.txt. Exactly four arguments, with "offline" and
        /// the GUI mode token in args[1] and args[2], switch to offline registration read from
        /// args[3]. Exceptions inside the try are caught and logged rather than thrown; the setup
        /// lines before it are outside that handling.
        /// </summary>
        public static void convertFile(string[] args)
        {
            String appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // With the executable in C:\app\bin, Parent below resolves to C:\app, so the csv
            // folders are created under C:\app\csv.
            if (!appPath.EndsWith("\\")) appPath = appPath + "\\";
            DirectoryInfo dirInfo = new DirectoryInfo(appPath);

            createMasterFolder(dirInfo.Parent.FullName);//appPath parentPath
            String transformFileName = obj2str(args[0]);

            // Fixes the thread culture to en-US before any parsing, so the plain decimal.TryParse
            // in obj2dec reads '.' as the decimal point and ',' as a thousands separator on every
            // machine.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Both are declared outside the try so the handlers can use them: the E00MD handler
            // calls removeCSV on the creator, and the FileNotFoundException handler logs the path.
            CSVCreator objTargetCSV = null;
            String var_transformFilePath = null;
            try
            {
                FileUtil.startWriteLog(transformFileName, "----------------- [" + Program.ProductVersion + "] Start Process Convert --------------------");
                FileUtil.WriteLog(transformFileName, "# Start Time:" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss tt"));

                if (transformFileName.Length > 0)
                {
                    // Rejects the file before any name parsing when it is missing from
                    // ..\transform\<type>\ or its detail amounts fail the sign rules; that branch
                    // records Convert|Error under the name without extension.
                    if (chkTextFileData(transformFileName))
                    {
                        fileNamePattern = transformFileName.Split('_');
                        fileNamePattern[6] = fileNamePattern[6].Replace(".txt", "");
                        
                        // A name must split into exactly seven parts on '_'; an underscore inside
                        // any part pushes the count past seven and sends the file to the pattern
                        // error below.
                        if (fileNamePattern.Length == 7)
                        {
                            // From here on the name has no extension, and it keys both the
                            // per-file log and the convert-process records.
                            transformFileName = transformFileName.Replace(".txt", "");

                            FileUtil.WriteLog(transformFileName, ">>> Call WebService RegisterInfo:" + resource.getRegRefNo());

                            CallWS callWs = new CallWS(resource, transformFileName);
                            dynamic regInfo = null;
                            // Exactly four arguments select offline mode; if args[1] and args[2]
                            // are not the expected pair, regInfo stays null and conversion goes on
                            // without registration data. Any other argument count calls the web
                            // service.
                            if (args.Length == 4)
                            {
                                if (args[1] == "offline" && args[2] == "swc_gui_select_offiline_mode") {
                                    // args[3] holds Base64-encoded JSON, deserialized into a
                                    // dynamic object that is passed to createCSV in place of the
                                    // web-service result.
                                    String jsonDec = ThaiUtil.Base64Decode(args[3]);
                                    FileUtil.WriteLog(transformFileName, "Response offlineRegInfo : " + jsonDec);
                                    regInfo = JsonConvert.DeserializeObject<object>(jsonDec);
                                }
                            }
                            else 
                            {
                                regInfo = callWs.registerInfo("config");
                            }
                            
                            // For PND3_<nid>_000000_<year>_<month>_01_07, TAX_TYPE is PND3,
                            // BRANCH_NO is 000000, FORM_TYPE is 01 and sequence is 07.
                            String[] pattern = transformFileName.Split('_');

                            String TAX_TYPE = pattern[0];
                            String NID = pattern[1];
                            String BRANCH_NO = pattern[2];
                            String TAX_YEAR = pattern[3];
                            String TAX_MONTH = pattern[4];
                            String FORM_TYPE = pattern[5];
                            String sequence = pattern[6];
                            // Stays true unless the DB01 ordering check below fails.
                            Boolean chk = true;

                            // A sequence below 10 loses its leading zero: "07" becomes "7", "7"
                            // stays.
                            if (int.Parse(sequence) < 10) {
                                sequence = int.Parse(sequence).ToString();
                            }

                            // A DB01 filing with a form type other than 00 goes ahead only if
                            // LogUtils.getFile does not return "0" for the previous form type with
                            // the same NID, branch, year, month and sequence.
                            if (TAX_TYPE == "DB01" && FORM_TYPE != "00")
                            {
                                String previousFormType = "";
                                // Two-digit form types are expected: "03" drops its first
                                // character, and 3 - 1 = 2 gives "02"; "01" gives "00"; "11" gives
                                // "10"; "10" gives 9, which the next branch pads to "09".
                                if (int.Parse(FORM_TYPE) < 10)
                                {
                                    previousFormType = "0" + (int.Parse(FORM_TYPE.Remove(0, 1)) - 1).ToString();
                                }
                                else {
                                    previousFormType = (int.Parse(FORM_TYPE) - 1).ToString();
                                    // Only 9 can come out as one digit here, because this branch
                                    // handles form types from 10 up.
                                    previousFormType = (previousFormType != "9") ? previousFormType : "0" + previousFormType;
                                }

                                String previousFormCount = LogUtils.getFile(TAX_TYPE, NID, BRANCH_NO, TAX_YEAR, TAX_MONTH, previousFormType, sequence);
                                
                                if (previousFormCount == "0")
                                {
                                    chk = false;
                                }
                            }

                            if (!chk)
                            {
                                // ERR008 is logged by the SWCException handler below, which also
                                // records Convert|Error.
                                throw new SWCException("ERR008", "Form_Type is incorrect. Please set Form_Type = 00 before, or set Form_type in order");
                            }


                            if (chk)
                            {


                                // These transform and csv paths are relative to the process's
                                // working directory, while createMasterFolder builds absolute ones
                                // under the executable's parent folder.
                                var_transformFilePath = "..\\transform\\" + TAX_TYPE + "\\";
                                String var_csvFolderPath = "..\\csv\\" + TAX_TYPE + "\\";

                                var_transformFilePath = var_transformFilePath + transformFileName + ".txt";

                                FileUtil.WriteLog(transformFileName, ">>> Checking UTF8");
                                // The detected encoding is used both to validate the file and to
                                // write the CSV.
                                Encoding var_fileEncoding = FileUtil.checkUTF8(var_transformFilePath);
                                if (Directory.Exists(var_transformFilePath))
                                {
                                    Directory.CreateDirectory(var_transformFilePath);
                                }

                                // Each tax type maps to its own CSVCreator subclass, and all of
                                // them get the same name parts. A type outside these nine leaves
                                // objTargetCSV null, so the validateData call below throws and the
                                // generic catch records the error.
                                if (TAX_TYPE == "PND1")
                                {
                                    objTargetCSV = new CSVCreatorPND1(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);

                                }
                                else if (TAX_TYPE == "PND1A")
                                {
                                    objTargetCSV = new CSVCreatorPND1A(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND1AS")
                                {
                                    objTargetCSV = new CSVCreatorPND1AS(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND2")
                                {
                                    objTargetCSV = new CSVCreatorPND2(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND2A")
                                {
                                    objTargetCSV = new CSVCreatorPND2A(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND3")
                                {
                                    objTargetCSV = new CSVCreatorPND3(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND3A")
                                {
                                    objTargetCSV = new CSVCreatorPND3A(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "PND53")
                                {
                                    objTargetCSV = new CSVCreatorPND53(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }
                                else if (TAX_TYPE == "DB01")
                                {
                                    objTargetCSV = new CSVCreatorDB01(transformFileName, var_transformFilePath, var_csvFolderPath, TAX_TYPE, FORM_TYPE, sequence, TAX_MONTH, TAX_YEAR, NID, BRANCH_NO);
                                }




                                FileUtil.WriteLog(transformFileName, ">>> Validate Format");
                                // validateData answers with the string "true" on success; any
                                // other value records Convert|Error without calling createCSV.
                                if (objTargetCSV.validateData(var_fileEncoding) == "true")
                                {
                                    FileUtil.WriteLog(transformFileName, ">>> Create CSV");
                                    createCSV(objTargetCSV, var_fileEncoding, regInfo);
									
                                    // The offline argument pair is recorded as
                                    // Convert_Offline|Complete, and a run without four arguments
                                    // as Convert|Complete.
                                    if (args.Length == 4)
                                    {
                                        if (args[1] == "offline" && args[2] == "swc_gui_select_offiline_mode") {
                                            LogUtils.InsertConvertProcess(transformFileName, "Convert_Offline|Complete");
                                        }
                                    }
                                    else {
                                        LogUtils.InsertConvertProcess(transformFileName, "Convert|Complete");
                                    }
                                    
                                }
                                else {
                                    LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");
                                }

                            }
                        }//if (fileNamePattern.Length == 7)
                        else if (fileNamePattern.Length != 7)
                        {
                            // Reached when the name does not split into seven parts; logs the
                            // expected naming pattern and records the error.
                            transformFileName = transformFileName.Replace(".txt", "");
                            FileUtil.WriteLog(transformFileName, "Pattern Command: File name \"" + transformFileName + "\" is incorrect.It must be this pattern " +
                                "\n\t> [TAX_TYPE]_[NID]_[BRANCH_NO(6)]_[TAX_YEAR(4)]_[TAX_MONTH(2)_[FORM_TYPE(2)]_[0-99].txt");
                            LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");
                        }

                    }//if (chkTextFileData(transformFileName)) {
                    else //if (chkTextFileData(transformFileName)) {
                    {
                        // chkTextFileData failed, so the name still carries its extension; it is
                        // stripped before the error is recorded.
                        String ext = Path.GetExtension(transformFileName);
                        LogUtils.InsertConvertProcess(transformFileName.Replace(ext, ""), "Convert|Error");
                    }
                }//if (transformFileName.Length > 0) {

            }
            catch (ArgumentException argEx)
            {
                Log.Error(argEx);
                // This handler and the next log the expected command form; transformFileName still
                // carries .txt if the failure came before the extension was stripped.
                FileUtil.WriteLog(transformFileName, "Pattern Command: solmetix XXXXX.txt");
                LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");

            }
            catch (IndexOutOfRangeException ex)
            {
                Log.Error(ex);
                FileUtil.WriteLog(transformFileName, "Pattern Command: solmetix XXXXX.txt");
                LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");

            }
            catch (FileNotFoundException ex)
            {
                Log.Error(ex);
                // var_transformFilePath is still null if the failure happened before the path was
                // built.
                FileUtil.WriteLog(transformFileName, "File Not Found:" + var_transformFilePath);
                LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");
            }
            catch (SWCException ex)
            {
                // Every SWCException ends with a Convert|Error record. Codes E0023 and E00D1 are
                // checked in their own if statements and the remaining codes in one else-if chain,
                // so an unlisted code gets only that final record.
                Log.Error(ex);
                //Error Message
                String log_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"));
                if (ex.errorCode == "E0023")
                {
                    LogUtils.InsertLog(log_date, "E0023", null, "log/Convert..");
                    FileUtil.WriteLog(transformFileName, ex.errorCode + ":" + ex.Message);
                }

                if (ex.errorCode == "E00D1")
                {
                    LogUtils.InsertLog(log_date, "E00D1", null, "log/Convert..");
                    FileUtil.WriteLog(transformFileName, ex.errorCode + ":" + ex.Message);
                }

                if (ex.errorCode == "E00MD")
                {
                    LogUtils.InsertLog(log_date, "E00MD", null, "log/Convert..");
                    FileUtil.WriteLog(transformFileName, ex.Message);
                    // E00MD is the one code whose handler also calls removeCSV on the creator.
                    objTargetCSV.removeCSV();
                }
                else if (ex.errorCode == "E00E1")
                {
                    FileUtil.WriteLog(transformFileName, ex.Message);
                    LogUtils.InsertLog(log_date, "E00E1", null, null);
                }
                else if (ex.errorCode == "E0036")
                {
                    FileUtil.WriteLog(transformFileName, ex.Message);
                    LogUtils.InsertLog(log_date, "E0036", null, null);
                }
                else if (ex.errorCode == "EV01")
                {
                    FileUtil.WriteLog(transformFileName, ex.errorCode + ":" + ex.Message);
                    // EV01, I0001 and ERR008 pass the message as both extra InsertLog arguments,
                    // while E00E1 and E0036 pass null for both.
                    LogUtils.InsertLog(log_date, "EV01", ex.Message, ex.Message);

                }
                else if (ex.errorCode == "I0001")
                {
                    FileUtil.WriteLog(transformFileName, ex.errorCode + ":" + ex.Message);
                    LogUtils.InsertLog(log_date, "I0001", ex.Message, ex.Message);
                }
                else if (ex.errorCode == "ERR008")
                {
                    FileUtil.WriteLog(transformFileName, ex.errorCode + ":" + ex.Message);
                    LogUtils.InsertLog(log_date, "ERR008", ex.Message, ex.Message);
                }
                
                LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");
            }
            catch (Exception ex)
            {
                //Error Message
                FileUtil.WriteLog(transformFileName, "System Error. please contact Administrator");
                // Unexpected exceptions, such as a FormatException from int.Parse on a non-numeric
                // name part, are logged by message only.
                FileUtil.WriteLog(transformFileName, ex.Message);
                LogUtils.InsertConvertProcess(transformFileName, "Convert|Error");
            }
            finally
            {
                // Runs after success and after every handled failure, closing the per-file log
                // with the end time and version.
                FileUtil.WriteLog(transformFileName, "# End Time:" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss tt"));
                FileUtil.WriteLog(transformFileName, "----------------- [" + Program.ProductVersion + "] End Process Convert --------------------");
            }
        }

        /// <summary>
        /// Hands the registration, parsed from the web service's or the offline JSON, on to the
        /// creator, which writes the CSV in fileEnc.
        /// </summary>
        static void createCSV(CSVCreator objTargetCSV, Encoding fileEnc, Object regInfo)
        {
            objTargetCSV.createCSV(fileEnc, regInfo);
        }

        /// <summary>
        /// Creates the csv root and one subfolder per tax type under rootFolderApp; the root comes
        /// first in the list, though CreateDirectory would also create it on the way to a
        /// subfolder.
        /// </summary>
        static void createMasterFolder(String rootFolderApp) 
        {
            List<String> folders = getListMasterFolder();

            foreach (String folder in folders) { 
                createIfMissing(rootFolderApp + folder);
            }
        }

        /// <summary>
        /// Nine tax-type folders, matching the nine types that convertFile dispatches on.
        /// </summary>
        static List<String> getListMasterFolder() {
            return new List<String>() 
            {
                "\\csv",
                "\\csv\\DB01",
                "\\csv\\PND1",
                "\\csv\\PND1A",
                "\\csv\\PND1AS",
                "\\csv\\PND2",
                "\\csv\\PND2A",
                "\\csv\\PND3",
                "\\csv\\PND3A",
                "\\csv\\PND53"
            };
        }

        /// <summary>
        /// Checks first, so an existing folder is left as it is.
        /// </summary>
        static void createIfMissing(String path) 
        {

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Returns 0 for null, blank or non-integer input, so a real 0 cannot be told apart from a
        /// failed parse; " 42 " gives 42.
        /// </summary>
        static int obj2int(object obj)
        {
            if (Int32.TryParse(obj2str(obj), out int i))
            {
                return i;
            }
            return 0;
        }

        /// <summary>
        /// Null becomes an empty string, and any other value becomes its ToString text with
        /// surrounding whitespace trimmed.
        /// </summary>
        static string obj2str(object obj)
        {
            if (obj != null)
            {
                return obj.ToString().Trim();
            }

            return String.Empty;
        }

        /// <summary>
        /// Parses an amount under two number conventions and keeps the smaller result, returning 0
        /// when neither parses.
        /// </summary>
        static Decimal obj2dec(object obj)
        {
            string resultToMatch = obj2str(obj);

            // tr-TR uses ',' as the decimal separator and '.' for thousands, the reverse of the
            // en-US culture that convertFile sets on the thread.
            CultureInfo provider = new CultureInfo("tr-TR");

            // Removes whitespace, ASCII letters and '|', which the class [a-z|A-Z] includes. "THB
            // 1,200.00" becomes "1,200.00", which fails under tr-TR and parses to 1200.00 below.
            String amountText = Regex.Replace(resultToMatch, @"\s+|[a-z|A-Z]", "");
            decimal commaValue;
            // No AllowLeadingSign here, so a value such as "-50" fails this parse, and only the
            // thread-culture parse below can yield a negative number.
            bool commaParsed = decimal.TryParse(amountText, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, provider, out commaValue);
            decimal pointValue;
            // Uses the thread culture with NumberStyles.Number, which allows a sign, '.' decimals
            // and ',' groups under en-US.
            bool pointParsed = decimal.TryParse(amountText, out pointValue);

            // When both parse, the smaller value wins: "1.500" is 1500 under tr-TR and 1.5 under
            // en-US, so 1.5 is returned; "1,5" is 1.5 under tr-TR and 15 under en-US, so 1.5
            // again.
            if (commaParsed && pointParsed)
            {
                if (commaValue > pointValue) return pointValue;
                return commaValue;
            }
            else if (commaParsed && !pointParsed)
            {
                return commaValue;
            }
            else if (!commaParsed && pointParsed)
            {
                return pointValue;
            }
            else
            {
                return Decimal.Zero;
            }
        }
        
        /// <summary>
        /// Strips trailing '/' and '\' so the first step removes the last folder rather than just
        /// the separator, then climbs noOfLevels parents: "C:\a\b\c\" with 2 gives "C:\a". Going
        /// past the root makes GetParent return null, and ToString then throws.
        /// </summary>
        static String MoveUp(String path, int noOfLevels)
        {
            String tmpPath = path.TrimEnd('/', '\\');
            for (int i = 0; i < noOfLevels; i++)
            {
                tmpPath = Directory.GetParent(tmpPath).ToString();
            }
            return tmpPath;
        }

        /// <summary>
        /// Returns false if ..\transform\&lt;first name part&gt;\fileName does not exist, if
        /// reading or indexing throws, or if the paid and tax amounts on its "D" lines break the
        /// sign rules. fileName still carries its extension here. A tax type without column pairs
        /// in getTypeIndex, such as DB01, passes whenever the file exists.
        /// </summary>
        static Boolean chkTextFileData(String fileName) 
        {
            String[] patt = fileName.Split('_');
            String type = patt[0];

            String var_transformFilePath = "..\\transform\\" + type + "\\";
            var_transformFilePath = var_transformFilePath + fileName;

            if (File.Exists(var_transformFilePath))
            {
                try
                {
                    var nameParts = Path.GetFileNameWithoutExtension(var_transformFilePath).Split('_');
                    // Position 5 of the extension-free name is the form type; a name with fewer
                    // parts throws here, and the catch turns that into false.
                    String form_type = obj2str(nameParts[5]);
                    String v_type = obj2str(nameParts.First());

                    // Form type 00: no paid or tax amount on any D line may be negative, so paid
                    // 100 with tax 5 passes and paid -100 fails.
                    if (form_type.Equals("00"))
                    {
                        List<PNDValidateModel> idxs = getTypeIndex(v_type);

                        string[] readText = File.ReadAllLines(var_transformFilePath);
                        Boolean ret = true;
                        foreach (string s in readText)
                        {
                            string[] fields = s.Split('|');
                            //D
                            if (obj2str(fields.First()).Equals("D"))
                            {
                                foreach (PNDValidateModel idx in idxs)
                                {
                                    // A pair is checked only when both columns are non-empty; a
                                    // line too short for a column throws IndexOutOfRangeException
                                    // and fails the whole check through the catch.
                                    if (!String.IsNullOrEmpty(fields[idx.PAID]) && !string.IsNullOrEmpty(fields[idx.TAX]))
                                    {
                                        Decimal paid = obj2dec(fields[idx.PAID]);
                                        Decimal tax = obj2dec(fields[idx.TAX]);
                                        if (paid < 0 || tax < 0)
                                        {
                                            ret = false;
                                            FileUtil.WriteLog(fileName, ">>> Error : ไม่สามารถบันทึกยอดเงินเป็นบวกและยอดเงินเป็นลบในการยื่นแบบฯ ฉบับเดียวกัน ในกรณีต้องการยื่นแบบปรับปรุง(ติดลบ) ให้ยื่นค.10 เพื่อขอคืนภาษี ณ สำนักงานสรรพากรพื้นที่ตามภูมิลำเนา จากนั้นเจ้าหน้าที่จะแนะนำให้ยื่นแบบปรับปรุงตามจำนวนที่อนุมัติคืนต่อไป");
                                        }
                                    }

                                }
                            }
                            // Stops at the first failing line, but every pair on that line has
                            // already been checked and logged.
                            if (!ret) { break; }
                        }

                        return ret;
                    }
                    else
                    {
                        // Any other form type: the signs of every pair across all D lines are
                        // collected, and the file may not mix positive and negative amounts. Zero
                        // counts as neither sign, so paid 100 with tax 0 passes, paid 100 with tax
                        // -5 fails, and a file whose amounts are all negative passes.
                        List<PNDValidateModel> signs = new List<PNDValidateModel>();

                        List<PNDValidateModel> idxs = getTypeIndex(v_type);
                        string[] readText = File.ReadAllLines(var_transformFilePath);

                        // The outer loop runs over column pairs and the inner over lines, so the
                        // file is scanned once per pair; only the collected signs matter, so the
                        // order has no effect on the result.
                        foreach(PNDValidateModel idx in idxs) 
                        {

                            foreach(String s in readText)
                            {
                                string[] fields = s.Split('|');
                                //D
                                if (obj2str(fields.First()).Equals("D"))
                                {
                                    if (!String.IsNullOrEmpty(fields[idx.PAID]) && !string.IsNullOrEmpty(fields[idx.TAX]))
                                    {
                                        Decimal paid = obj2dec(fields[idx.PAID]);
                                        Decimal tax = obj2dec(fields[idx.TAX]);
                                        signs.Add(new PNDValidateModel() 
                                        {
                                            PAID = dec2sign(paid),
                                            TAX = dec2sign(tax)
                                        });
                                    }
                                
                                
                                }
                            }
                        }

                        Boolean ret = true;

                        Boolean hasPositivePaid = signs.Any(x => x.PAID > 0);
                        Boolean hasNegativePaid = signs.Any(x => x.PAID < 0);
                        Boolean hasPositiveTax = signs.Any(x => x.TAX > 0);
                        Boolean hasNegativeTax = signs.Any(x => x.TAX < 0);

                        String errMsg = ">>> Error : ไม่สามารถบันทึกยอดเงินเป็นบวกและยอดเงินเป็นลบในการยื่นแบบฯ ฉบับเดียวกัน ในกรณีต้องการยื่นแบบปรับปรุง(ติดลบ) ให้ยื่นค.10 เพื่อขอคืนภาษี ณ สำนักงานสรรพากรพื้นที่ตามภูมิลำเนา จากนั้นเจ้าหน้าที่จะแนะนำให้ยื่นแบบปรับปรุงตามจำนวนที่อนุมัติคืนต่อไป";
                        // The four checks cover every mix of positive and negative across paid and
                        // tax; the first match sets false and logs the message once.
                        if (hasPositivePaid && hasNegativePaid)
                        {
                            ret = false;
                            FileUtil.WriteLog(fileName, errMsg);
                        }
                        else if (hasPositiveTax && hasNegativeTax)
                        {
                            ret = false;
                            FileUtil.WriteLog(fileName, errMsg);
                        }
                        else if (hasPositivePaid && hasNegativeTax)
                        {
                            ret = false;
                            FileUtil.WriteLog(fileName, errMsg);
                        }
                        else if (hasNegativePaid && hasPositiveTax)
                        {
                            ret = false;
                            FileUtil.WriteLog(fileName, errMsg);
                        }

                        

                        return ret;
                    }
                }
                catch (Exception) 
                {
                    return false;
                }
                
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Maps a tax type to the '|'-split column positions of its paid and tax amounts on D
        /// lines, and PND3, PND3A and PND53 carry three pairs. Any other type gets an empty list,
        /// which makes both sign checks pass.
        /// </summary>
        static List<PNDValidateModel> getTypeIndex(String type) 
        {
            List<PNDValidateModel> idxs = new List<PNDValidateModel>();
            switch (type) 
            {
                case "PND1":
                case "PND1A":
                case "PND1AS":
                    idxs.Add(new PNDValidateModel() { PAID = 10, TAX = 11 });
                break;
                case "PND2":
                case "PND2A":
                    idxs.Add(new PNDValidateModel() { PAID = 11, TAX = 12 });
                break;
                case "PND3":
                case "PND3A":
                    idxs.Add(new PNDValidateModel() { PAID = 10, TAX = 11 });
                    idxs.Add(new PNDValidateModel() { PAID = 16, TAX = 17 });
                    idxs.Add(new PNDValidateModel() { PAID = 22, TAX = 23 });
                break;
                case "PND53":
                    idxs.Add(new PNDValidateModel() { PAID = 10, TAX = 11 });
                    idxs.Add(new PNDValidateModel() { PAID = 16, TAX = 17 });
                    idxs.Add(new PNDValidateModel() { PAID = 22, TAX = 23 });
                break;
            }

            return idxs;
        }

        /// <summary>
        /// Reduces an amount to 1, -1 or 0, so only signs are stored in PNDValidateModel's PAID and
        /// TAX, and 0 counts as neither positive nor negative in the later checks.
        /// </summary>
        static int dec2sign(Decimal val) 
        {
            if (val > 0)
            {
                return 1;
            }
            else if (val < 0)
            {
                return -1;
            }
            else 
            {
                return 0;
            }
        }
    }
}
