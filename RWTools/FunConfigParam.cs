/*
 * Holds one shared copy of the device configuration and parameter workbook for the application.
 * Create builds the single instance, and its constructor loads the channel name list.
 * readConfigXML then loads the common settings through XmlOperator and parses the .xls workbook
 * with NPOI. The parse splits the workbook into the function list, the function with index 665 and
 * the fault list, and then passes the function type to CommuncateManager. Most getters and edit
 * methods use m_ConfigParam or m_Functions, so readConfigXML (or openConfigFile) must succeed
 * first. Edits stay in memory until SaveFunctions writes the workbook back in the layout
 * analyzeExcel reads, or saveFunctions writes XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuaraVo.data;
using QuaraVo;
using System.IO;
using NPOI.HSSF.UserModel;
using DriveData;
using NPOI.SS.UserModel;
using NPOI.HPSF;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace RWTools
{
    /// <summary>
    /// Singleton: the constructor is private, so Create is the only way to get an instance.
    /// </summary>
    public class FunConfigParam
    {
        /// <summary>
        /// Created on the first Create call and kept for the life of the process.
        /// </summary>
        private static FunConfigParam SingleControl = null;
        /// <summary>
        /// Guards only the creation of SingleControl.
        /// </summary>
        private static Object lockControl = new Object();

        /// <summary>
        /// Parsed workbook model. It is set by analyzeExcel or setFunctions and stays null until
        /// one of them runs.
        /// </summary>
        private Functions m_Functions;
        private ConfigParam m_ConfigParam;
        private string m_ProPath;
        private List<TCodeComment> m_CodeComment;
        /// <summary>
        /// Filled from the "Fault" sheet, and cleared just before that sheet is read again.
        /// SaveFunctions writes it back to the Fault sheet.
        /// </summary>
        private List<TFaultComment> m_FaultComment = new List<TFaultComment>();
        private TDefaultCodes m_DefaultCodes;
        /// <summary>
        /// The sheet whose index is 665. It is kept here instead of in m_Functions.Function, and
        /// addFunButton writes it as its own sheet on save.
        /// </summary>
        private Function m_RealFunctions;
        /// <summary>
        /// One entry per line of the channel file chosen at construction.
        /// </summary>
        private List<string> m_channelNames=new List<string>();
        public ShowMessage DelegateShowMsg;
        /// <summary>
        /// Callers pass index 0 for normal messages and 1 for errors; frmRW prefixes nonzero ones
        /// with "[Error] ".
        /// </summary>
        public delegate void ShowMessage(string message,int index);
        /// <summary>
        /// 创建实例
        /// </summary>
        public static FunConfigParam Create()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each building an instance.
            if (SingleControl==null)
            {
                lock (lockControl)
                {
                    if (SingleControl==null)
                    {
                        SingleControl = new FunConfigParam();
                    }
                }
            }
            return SingleControl;
        }

        public List<string> getChannels()
        {
            return m_channelNames;
        }

        /// <summary>
        /// Replaces the channel list with the file's lines, read as UTF-8. If the file is missing,
        /// the list is left empty. FileShare.ReadWrite lets the file be read while another process
        /// has it open for writing.
        /// </summary>
        public void readChannels(string cfg)
        {
            m_channelNames.Clear();
            if (File.Exists(cfg))
            {
                using (FileStream fileStream = new FileStream(cfg, FileMode.Open, FileAccess.Read,FileShare.ReadWrite))
                {
                    Encoding encoding = Encoding.UTF8;
                    StreamReader streamReader = new StreamReader(fileStream, encoding);
                    string line = "";
                    while ((line = streamReader.ReadLine())!=null)
                    {
                        // Reading stops at the first blank line, so any lines after it are not
                        // loaded.
                        if (string.IsNullOrEmpty(line))
                        {
                            break;
                        }
                        m_channelNames.Add(line);
                    }

                    streamReader.Close();
                    streamReader.Dispose();
                    fileStream.Close();
                    fileStream.Dispose();
                }

            }
        }

        /// <summary>
        /// Runs once, through Create, so the channel file is chosen and read only at first use.
        /// </summary>
        private FunConfigParam()
        {
            string fileName=readFile();
            readChannels(fileName);
        }

        /// <summary>
        /// Returns the channel file path. config\chcfg.txt may hold that path; otherwise the
        /// default config\channel.txt under the application base is used.
        /// </summary>
        private string readFile()
        {
            string cfg = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config\\chcfg.txt";
            if (!File.Exists(cfg))
            {
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config\\channel.txt";
            }
            FileStream fileStream = new FileStream(cfg, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                Encoding encoding = Encoding.UTF8;
                StreamReader streamReader = new StreamReader(fileStream, encoding);
                string line = "";
                string filePath = "";
                // Each line overwrites filePath, so the last non-empty line before a blank line or
                // the end wins. For lines A then B, B is returned if that file exists.
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(line))
                    {
                        break;
                    }
                    filePath = line;
                }
                streamReader.Close();
                streamReader.Dispose();
                fileStream.Close();
                fileStream.Dispose();
                // An empty chcfg.txt leaves filePath empty. In that case, and whenever the named
                // file is absent, the default channel.txt is returned.
                if (!File.Exists(filePath))
                {
                    return AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config\\channel.txt";
                }
                return filePath;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Dispose();
            }
        }

        /// <summary>
        /// Writes path, with no line break, as the whole content of chcfg.txt, which readFile reads
        /// back as one line. Because the singleton is built once, the new path only takes effect in
        /// a later process.
        /// </summary>
        public void saveFile(string path)
        {
            string cfg = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config\\chcfg.txt";
            if (File.Exists(cfg))
            {
                // FileMode.OpenOrCreate does not truncate, so deleting first stops a shorter path
                // from keeping the tail bytes of a longer old one.
                File.Delete(cfg);
            }
            using (FileStream fileStream = new FileStream(cfg, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                Encoding encoding = Encoding.UTF8;
                StreamWriter DataFile = new StreamWriter(fileStream, encoding);
                DataFile.Write(path);
                DataFile.Close();
                DataFile.Dispose();
                fileStream.Close();
                fileStream.Dispose();
            }
        }

        /// <summary>
        /// Loads the common config, repairs the project workbook path, parses the workbook and then
        /// configures communication. The call to setCommAdress needs m_Functions, which only a
        /// successful analyzeExcel sets.
        /// </summary>
        public void readConfigXML()
        {
            XmlOperator xmlOper = new XmlOperator();
            ConfigParam configParam = xmlOper.ReadCommonCofig();
            m_ConfigParam = configParam;
            // If the stored workbook path does not exist, the default config\parameter.xls is
            // saved through SavePath. The in-memory path is only changed when that save returns a
            // positive result.
            if (!File.Exists(configParam.Project.Path))//路径不存在时，默认为当前路径下
            {
                string file = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config\\parameter.xls";
                int res = xmlOper.SavePath(file);
                if (res>0)
                {
                    configParam.Project.Path = file;
                }
            }
            // analyzeExcel has already reported the cause through DelegateShowMsg. The exception
            // stops startup, because every later call needs the parsed model.
            if (analyzeExcel(configParam.Project.Path) == null)//参数表读取失败时，无法启动
            {
                throw new Exception("Failed to read the parameter file " + configParam.Project.Path);
            }
            CommuncateManager communicateManager = CommuncateManager.Create();
            // The type comes from the "rw-" sheet name read just above. For example, a sheet named
            // "rw-12" gives type 12.
            communicateManager.setCommAdress(m_Functions.type, configParam.beat);
        }

        public List<TCodeComment> getCodeComments()
        {
            return m_CodeComment;
        }

        /// <summary>
        /// These changes are kept in memory only; nothing here writes them to disk.
        /// </summary>
        internal void setChannels(List<SelectedChannels> m_SelectCHs, int time)
        {
            m_ConfigParam.ChannelSelecteds = m_SelectCHs;
            m_ConfigParam.SpanTime = time;
        }

        public ChartData getChartData()
        {
            return m_ConfigParam.ChartData;
        }

        public List<SelectedChannels> getSelectedChannels()
        {
            return m_ConfigParam.ChannelSelecteds;
        }

        public string getCurrentConfigPath()
        {
            return m_ProPath;
        }

        /// <summary>
        /// Parses the comma-separated timeout text. Empty pieces are dropped, so "100,,200" gives
        /// {100, 200}, and any non-integer piece makes int.Parse throw FormatException.
        /// </summary>
        public int[] getTimeOut()
        {
            string timeouts = m_ConfigParam.timeout;//超时时间
            string[] touts = timeouts.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] ToutTimes = new int[touts.Length];
            for (int i = 0; i < touts.Length; i++)
            {
                ToutTimes[i] = int.Parse(touts[i]);
            }
            return ToutTimes;
        }

        public Function getRealFunctions()
        {
            return m_RealFunctions;
        }

        public int getSpanTime()
        {
            return m_ConfigParam.SpanTime;
        }

        /// <summary>
        /// Sends each sheet by name to one of three readers: names containing "rw-" give the type,
        /// "Fault" gives the fault list, and any other name must be "name;index" and becomes a
        /// Function. On success a new Functions replaces m_Functions. On failure null is returned
        /// and m_Functions is kept, though m_FaultComment and m_RealFunctions may already have
        /// changed.
        /// </summary>
        public Functions analyzeExcel(string pathfile)
        {
            // pathfile must not be null, since Trim is called before the try.
            if (string.IsNullOrEmpty(pathfile.Trim()))
            {
                return null;
            }
            // Tracks the sheet, and the row name within it, that is being read, so an error
            // message can point to where parsing stopped.
            string groupName = "";
            Functions fun = new Functions();
            try
            {
                using (FileStream fstream = File.OpenRead(pathfile.Trim()))
                {
                    var workbook = new HSSFWorkbook(fstream);
                    for (int i = 0; i < workbook.NumberOfSheets; i++)
                    {
                        var sheet = (HSSFSheet)workbook.GetSheetAt(i);
                        string sheetName = sheet.SheetName;
                        // Contains is used rather than a prefix test, and any text left after
                        // removing "rw-" must parse as an integer. If it does not, int.Parse
                        // throws and the whole load fails through the catch.
                        if (sheet.SheetName.Contains("rw-"))
                        { fun.type = int.Parse(sheet.SheetName.Replace("rw-", "")); }
                        else
                        {
                            groupName = "Group：" + sheet.SheetName;
                            // The comparison is exact and case-sensitive: only a sheet named
                            // exactly "Fault" is read as faults.
                            if (sheet.SheetName.CompareTo("Fault") == 0)
                            {//故障
                                m_FaultComment.Clear();
                                for (int row = sheet.FirstRowNum; row < sheet.LastRowNum + 1; row++)
                                {
                                    TFaultComment faultComment = new TFaultComment();
                                    // Row 0 is the header row that addFault writes. The object
                                    // created above is discarded for it.
                                    if (row < 1)
                                    {
                                        continue;
                                    }
                                    // If GetRow returns null for a row with no cells, the GetCell
                                    // call throws and the whole load is abandoned through the
                                    // catch.
                                    var eachRow = (HSSFRow)sheet.GetRow(row);
                                    int col = 0;
                                    // Columns in order: id, code, name, cause, handling. The id
                                    // must be integer text, or Convert.ToInt32 throws.
                                    faultComment.FaultId = Convert.ToInt32(getCellString(eachRow.GetCell(col++)));
                                    faultComment.FaultCode = getCellString(eachRow.GetCell(col++));
                                    faultComment.FaultName = getCellString(eachRow.GetCell(col++));
                                    faultComment.FaultCause = getCellString(eachRow.GetCell(col++));
                                    faultComment.FaultHandle = getCellString(eachRow.GetCell(col++));
                                    groupName = "Group：" + sheet.SheetName + "---" + faultComment.FaultName;
                                    m_FaultComment.Add(faultComment);
                                }
                            }
                            else
                            {
                                // For example, "Speed;3" gives name "Speed" and index 3. A name
                                // with no ';' part makes names[1] throw, which fails the load.
                                var names = sheetName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                Function function = new Function();
                                function.index = int.Parse(names[1]);
                                function.name = names[0];
                                for (int row = sheet.FirstRowNum; row < sheet.LastRowNum + 1; row++)
                                {
                                    if (row < 1)
                                    {
                                        continue;
                                    }
                                    var eachRow = (HSSFRow)sheet.GetRow(row);
                                    Param param = new Param();
                                    int j = 0;
                                    // Column order matches export: index, name, address, ratio,
                                    // read, data mode, unit, current value, default, min, max,
                                    // options, address prefix, remark.
                                    param.index = Convert.ToInt32(getCellString(eachRow.GetCell(j++)));
                                    param.name = getCellString(eachRow.GetCell(j++));
                                    groupName = "Group：" + sheet.SheetName + "---" + param.name;
                                    param.address = getCellString(eachRow.GetCell(j++));
                                    // Empty cells come back as "", which Convert.ToDecimal and
                                    // Convert.ToInt32 reject. So the index, ratio, read and
                                    // data-mode columns must be filled on every data row.
                                    param.ratio = Convert.ToDecimal(getCellString(eachRow.GetCell(j++)));
                                    param.read = Convert.ToInt32(getCellString(eachRow.GetCell(j++)));
                                    param.hex = Convert.ToInt32(getCellString(eachRow.GetCell(j++)));
                                    param.unit = getCellString(eachRow.GetCell(j++));
                                    param.select = getCellString(eachRow.GetCell(j++));
                                    param.init = getCellString(eachRow.GetCell(j++));
                                    param.min = getCellString(eachRow.GetCell(j++));
                                    param.max = getCellString(eachRow.GetCell(j++));
                                    string Textcodes = getCellString(eachRow.GetCell(j++));
                                    // Every parameter loaded from the workbook gets the same image
                                    // value.
                                    param.image = "ini";
                                    // Data mode 100 means options, as the legend in addHeader
                                    // states. For example, "Off;On" becomes options {0,"Off"} and
                                    // {1,"On"}. Empty pieces are dropped, so option indexes stay
                                    // consecutive.
                                    if (param.hex == 100)
                                    {
                                        string[] codes = Textcodes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int k = 0; k < codes.Length; k++)
                                        {
                                            Mselect mselect = new Mselect();
                                            mselect.index = k;
                                            mselect.text = codes[k];
                                            param.Mselect.Add(mselect);
                                        }
                                    }
                                    // The column after options holds the value that export labels
                                    // "Address prefix".
                                    param.EEPROM = getCellString(eachRow.GetCell(j++));
                                    param.remark = getCellString(eachRow.GetCell(j++));
                                    function.Param.Add(param);
                                }
                                // If several sheets have index 665, the last one read is kept. If
                                // none does, m_RealFunctions keeps its earlier value.
                                if (function.index == 665)
                                {
                                    m_RealFunctions = function;
                                }
                                else
                                {
                                    fun.Function.Add(function);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // For example, a failure on a row named "Speed" in sheet "Main;3" reports
                // "Group：Main;3---Speed" followed by the error text.
                showmessage(groupName + "Return data exception:" + ex.Message, 1);
                return null;
            }

            // These display settings and FixedCode are fixed values; they are not read from the
            // workbook.
            Mproperty mproperty = new Mproperty();
            mproperty.SetColumnName = "No.,Param Name,Ct. Value,Unit,Default Value,Mini. Value,Max. Value,Decimal Point,Attrib.,Remark";
            mproperty.SetColumnSize = "80,350,80,70,80,80,80,80,120,260";
            mproperty.Micon = "Always allow settings,Always allow settings,Read only at runtime,Read only at runtime,Read only";
            fun.Mproperty = mproperty;
            fun.FixedCode = "1000,3002,3003";
            m_Functions = fun;
            return m_Functions;
        }

        /// <summary>
        /// Forces the cell to string type so numeric cells are read as text, for example 12 as
        /// "12". This changes the cell in the loaded workbook, not the file. A missing cell gives
        /// "".
        /// </summary>
        private string getCellString(ICell cell)
        {
            if (cell != null)
            {
                cell.SetCellType(CellType.String);
                return cell.StringCellValue.Trim();
            }
            return "";
        }

        public QuaraVo.Functions getFunctions()
        {
            return m_Functions;
        }

        /// <summary>
        /// A new workbook is built on each SaveFunctions call by initializeWorkbook.
        /// </summary>
        private HSSFWorkbook hssfworkbook;
        private void initializeWorkbook()
        {
            hssfworkbook = new HSSFWorkbook();
            // Add DocumentSummaryInformation
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "Test";
            hssfworkbook.DocumentSummaryInformation = dsi;
            //Add SummaryInformation 
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "data";
            hssfworkbook.SummaryInformation = si;
        }

        /// <summary>
        /// Builds a new workbook from m_Functions, serializes it to memory and writes the bytes to
        /// path. It returns 1 when no exception is thrown; any exception reaches the caller.
        /// </summary>
        public int SaveFunctions(string path,bool bDel)
        {
            if (bDel)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            initializeWorkbook();
            export(m_Functions);
            MemoryStream file = new MemoryStream();
            hssfworkbook.Write(file);
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                byte[] bytes = file.ToArray();
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                bytes = null;
            }
            return 1;
        }

        /// <summary>
        /// Sheets are written in this order: the "rw-" type sheet, Fault, the 665 function, then
        /// each listed function. That is the layout analyzeExcel reads back.
        /// </summary>
        private void export(Functions functions)
        {
            addHeader(functions.type.ToString());
            addFault(m_FaultComment);
            addFunButton();
            string[] rowValues ={ "No.","Param Name","Address","Decimal point",
                "R/W","Data mode","Unit","Ct. Value","Default Value","Mini. Value",
                "Max. Value","Writing options","Address prefix","Remark"};
            foreach (Function function in functions.Function)
            {
                // The sheet name uses the "name;index" form that analyzeExcel splits on ';'. A
                // name that itself contains ';' would not read back as the same name and index.
                string sheetName = string.Format("{0};{1}", function.name, function.index);
                var Newsheet = hssfworkbook.CreateSheet(sheetName);
                //表头
                var headerRow = Newsheet.CreateRow(0);
                for (int i = 0; i < rowValues.Length; i++)
                {
                    var cell = headerRow.CreateCell(i);
                    cell.SetCellValue(rowValues[i]);
                }
                int index = 1;
                foreach (Param param in function.Param)
                {
                    // Cells are created left to right in the same column order that analyzeExcel
                    // reads.
                    int j = 0;
                    var eachRow = Newsheet.CreateRow(index);
                    var RowOrder = eachRow.CreateCell(j++);
                    var RowName = eachRow.CreateCell(j++);
                    var RowAddress = eachRow.CreateCell(j++);
                    var RowRatio = eachRow.CreateCell(j++);
                    var RowRead = eachRow.CreateCell(j++);
                    var RowHex = eachRow.CreateCell(j++);
                    var RowUnit = eachRow.CreateCell(j++);
                    var RowSelect = eachRow.CreateCell(j++);
                    var RowDefault = eachRow.CreateCell(j++);
                    var RowMinVal = eachRow.CreateCell(j++);
                    var RowMaxVal = eachRow.CreateCell(j++);
                    var RowOptions = eachRow.CreateCell(j++);
                    var RowEeprom = eachRow.CreateCell(j++);
                    var RowRemark = eachRow.CreateCell(j++);
                    RowOrder.SetCellValue(param.index);
                    RowName.SetCellValue(param.name);
                    RowAddress.SetCellValue(param.address);
                    // Ratio is written as text; on reload, analyzeExcel turns it back into a
                    // decimal with Convert.ToDecimal.
                    RowRatio.SetCellValue(param.ratio.ToString());
                    RowRead.SetCellValue(param.read);
                    RowHex.SetCellValue(param.hex);
                    RowUnit.SetCellValue(param.unit);
                    RowSelect.SetCellValue(param.select);
                    RowDefault.SetCellValue(param.init);
                    RowMinVal.SetCellValue(param.min.ToString());
                    RowMaxVal.SetCellValue(param.max.ToString());
                    StringBuilder sb = new StringBuilder();
                    // Options are joined with ';' and the trailing separator is trimmed, so
                    // {"Off","On"} gives "Off;On". Other data modes write an empty options cell.
                    if (param.hex == 100)
                    {
                        foreach (Mselect item in param.Mselect)
                        {
                            sb.Append(item.text).Append(";");
                        }
                    }
                    RowOptions.SetCellValue(sb.ToString().Trim(';'));
                    RowEeprom.SetCellValue(param.EEPROM);
                    RowRemark.SetCellValue(param.remark);
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes the 665 function sheet with the same header and columns as export, so
        /// m_RealFunctions must be set.
        /// </summary>
        private void addFunButton()
        {
            string[] rowValues ={ "No.","Param Name","Address","Decimal point",
                "R/W","Data mode","Unit","Ct. Value","Default Value","Mini. Value",
                "Max. Value","Writing options","Address prefix","Remark"};
            string sheetName = string.Format("{0};{1}", m_RealFunctions.name, m_RealFunctions.index);
            var Newsheet = hssfworkbook.CreateSheet(sheetName);
            //表头
            var headerRow = Newsheet.CreateRow(0);
            for (int i = 0; i < rowValues.Length; i++)
            {
                var cell = headerRow.CreateCell(i);
                cell.SetCellValue(rowValues[i]);
            }
            int index = 1;
            foreach (Param param in m_RealFunctions.Param)
            {
                int j = 0;
                var eachRow = Newsheet.CreateRow(index);
                var RowOrder = eachRow.CreateCell(j++);
                var RowName = eachRow.CreateCell(j++);
                var RowAddress = eachRow.CreateCell(j++);
                var RowRatio = eachRow.CreateCell(j++);
                var RowRead = eachRow.CreateCell(j++);
                var RowHex = eachRow.CreateCell(j++);
                var RowUnit = eachRow.CreateCell(j++);
                var RowSelect = eachRow.CreateCell(j++);
                var RowDefault = eachRow.CreateCell(j++);
                var RowMinVal = eachRow.CreateCell(j++);
                var RowMaxVal = eachRow.CreateCell(j++);
                var RowOptions = eachRow.CreateCell(j++);
                var RowEeprom = eachRow.CreateCell(j++);
                var RowRemark = eachRow.CreateCell(j++);
                RowOrder.SetCellValue(param.index);
                RowName.SetCellValue(param.name);
                RowAddress.SetCellValue(param.address);
                RowRatio.SetCellValue(param.ratio.ToString());
                RowRead.SetCellValue(param.read);
                RowHex.SetCellValue(param.hex);
                RowUnit.SetCellValue(param.unit);
                RowSelect.SetCellValue(param.select);
                RowDefault.SetCellValue(param.init);
                RowMinVal.SetCellValue(param.min.ToString());
                RowMaxVal.SetCellValue(param.max.ToString());
                StringBuilder sb = new StringBuilder();
                if (param.hex == 100)
                {
                    foreach (Mselect item in param.Mselect)
                    {
                        sb.Append(item.text).Append(";");
                    }
                }
                RowOptions.SetCellValue(sb.ToString().Trim(';'));
                RowEeprom.SetCellValue(param.EEPROM);
                RowRemark.SetCellValue(param.remark);
                index++;
            }
        }

        /// <summary>
        /// Writes the Fault sheet: a header row, then one row per comment, in the column order
        /// analyzeExcel reads.
        /// </summary>
        private void addFault(List<TFaultComment> m_FaultComment)
        {
            var sheet = hssfworkbook.CreateSheet("Fault");
            string[] rowValues ={ "FAULT ID", "Fault Code", "Fault Content", "Fault Reason", "Failure Measures" };
            var headerRow = sheet.CreateRow(0);
            for (int i = 0; i < rowValues.Length; i++)
            {
                var cell = headerRow.CreateCell(i);
                cell.SetCellValue(rowValues[i]);
            }
            int index = 1;
            foreach (TFaultComment item in m_FaultComment)
            {
                int j = 0;
                var eachRow = sheet.CreateRow(index);
                var FaultId = eachRow.CreateCell(j++);
                var FaultCode = eachRow.CreateCell(j++);
                var FaultName = eachRow.CreateCell(j++);
                var FaultCause = eachRow.CreateCell(j++);
                var FaultHandle = eachRow.CreateCell(j++);
                FaultId.SetCellValue(item.FaultId);
                FaultCode.SetCellValue(item.FaultCode);
                FaultName.SetCellValue(item.FaultName);
                FaultCause.SetCellValue(item.FaultCause);
                FaultHandle.SetCellValue(item.FaultHandle);
                index++;
            }
        }

        /// <summary>
        /// When the workbook is read back, only this sheet's name is used, to recover the type; the
        /// legend rows are for a person editing the file.
        /// </summary>
        private void addHeader(string type)
        {
            var sheet = hssfworkbook.CreateSheet(string.Format("rw-{0}", type));
            addRow(sheet, 0, "Instructions", "");
            addRow(sheet, 1, "Decimal point:", "Input1-No point；0.1－1 decimal point；0.01－2decimal points；0.001－3decimal points，0.0001－4decimal points");
            addRow(sheet, 2, "R/W:", "Input0-R/W；1－Read");
            addRow(sheet, 3, "Data mode:", "Input0-The decimal 16-bit unsigned number；10－The decimal 16-bit signed number；2－Hexadecimal；1－Binary；100－options");
        }

        /// <summary>
        /// Writes a label into column 0 and its value into column 1 of the given row.
        /// </summary>
        private void addRow(ISheet sheet, int row, string txt, string value)
        {
            var Row = sheet.CreateRow(row);
            var RowCell = Row.CreateCell(0);
            RowCell.SetCellValue(txt);
            var RowCell1 = Row.CreateCell(1);
            RowCell1.SetCellValue(value);
        }

        /// <summary>
        /// Later getters and saves use the supplied model in place of the parsed one.
        /// </summary>
        public void setFunctions(Functions funs)
        {
            m_Functions = funs;
        }

        /// <summary>
        /// Builds a one-function view named name/index. Its parameters are taken from functions
        /// whose index is above 0 and are matched by the comma-separated codes, in code order. A
        /// code with no match adds nothing, and a non-numeric code makes int.Parse throw.
        /// </summary>
        public Functions getFunctions(string codeList,string name,int index)
        {
            string[] codes = codeList.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
            Functions newFun = new Functions();
            newFun.InOutput = m_Functions.InOutput;
            newFun.Mproperty = m_Functions.Mproperty;
            newFun.type = m_Functions.type;
            newFun.FaultHeader = m_Functions.FaultHeader;
            Function function = new Function();
            function.index = index;
            function.name = name;
            // Functions built here are marked with read = 1.
            function.read = 1;
            foreach (string item in codes)
            {
                bool bFind=false;
                foreach (Function fun in m_Functions.Function)
                {
                    if (fun.index>0)
                    {
                        foreach (Param param in fun.Param)
                        {
                            if (param.index==int.Parse(item))
                            {
                                function.Param.Add(param);
                                break;
                            }
                        }
                        if (bFind)
                        {
                            break;
                        }
                    }
                }
            }
            newFun.Function.Add(function);
            return newFun;
        }

        /// <summary>
        /// Gathers every parameter of each function whose index equals index, under the given name,
        /// into a new Functions that carries the shared settings.
        /// </summary>
        public Functions getFunctions(string name,int index)
        {
            Functions newFun = new Functions();
            newFun.InOutput = m_Functions.InOutput;
            newFun.Mproperty = m_Functions.Mproperty;
            newFun.type = m_Functions.type;
            newFun.FaultHeader = m_Functions.FaultHeader;
            Function function = new Function();
            function.index = index;
            function.name = name;
            function.read = 1;
            foreach (Function fun in m_Functions.Function)
            {
                if (fun.index==index)
                {
                    foreach (Param param in fun.Param)
                    {
                        function.Param.Add(param);
                    }
                }
            }
            newFun.Function.Add(function);
            return newFun;
        }

        /// <summary>
        /// ParamterRW rebuilds the common-parameter function in memory and returns 1 without
        /// saving. RealMonitor and zj_can save their code list under "real" or "can", and update
        /// the in-memory copy only if the save returns a positive result. Other types change
        /// nothing in memory.
        /// </summary>
        public int setFunCodes(FrmTypeEnum type, string value)
        {
            string key = "";
            switch (type)
            {
                case FrmTypeEnum.ParamterRW:
                    updateFunction(value);
                    return 1;
                case FrmTypeEnum.RealMonitor:
                    key = "real";
                    break;
                case FrmTypeEnum.zj_can:
                    key = "can";
                    break;
                default:
                    break;
            }
            XmlOperator xmlOper = new XmlOperator();
            int res = xmlOper.SaveParamterCodes(key, value, m_Functions.type);
            if (res > 0)
            {
                switch (type)
                {
                    case FrmTypeEnum.ParamterRW:
                        m_ConfigParam.CommonCode = value;
                        break;
                    case FrmTypeEnum.RealMonitor:
                        m_ConfigParam.RealCode = value;
                        break;
                    case FrmTypeEnum.zj_can:
                        m_ConfigParam.can = value;
                        break;
                    default:
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// value is a comma-separated list of parameter indexes. For "5,2" the common-parameter
        /// function's list becomes [param 5, param 2], each taken from the first function in list
        /// order that has it.
        /// </summary>
        private void updateFunction(string value)
        {
            // An empty value clears that function's list. The split below then yields nothing, so
            // the list is also replaced with an empty one.
            if (string.IsNullOrEmpty(value))
            {
                for (int i = 0; i < m_Functions.Function.Count; i++)
                {
                    if (m_Functions.Function[i].index==CommonValues.CommonParam)
                    { 
                        m_Functions.Function[i].Param.Clear();
                        break;
                    }
                }
            }
            List<Param> newParam = new List<Param>();
            string[] indexs = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string index in indexs)
            {
                // The search stops at the first function that holds the index, so when an index
                // appears in several functions, the one earliest in m_Functions.Function wins.
                for (int i = 0; i < m_Functions.Function.Count; i++)
                {
                    bool bFind = false;
                    for (int j = 0; j < m_Functions.Function[i].Param.Count; j++)
                    {
                        Param param = m_Functions.Function[i].Param[j];
                        if (param.index==int.Parse(index))
                        {
                            bFind = true;
                            newParam.Add(param);
                            break;
                        }
                    }
                    if (bFind)
                    {
                        break;
                    }
                }
            }

            for (int i = 0; i < m_Functions.Function.Count; i++)
            {
                if (m_Functions.Function[i].index==CommonValues.CommonParam)
                {
                    // The list is replaced, not merged, so parameters not named in value are
                    // dropped from the common function.
                    m_Functions.Function[i].Param = newParam;
                }
            }
        }

        /// <summary>
        /// Returns the list object that analyzeExcel refills on each load.
        /// </summary>
        public List<TFaultComment> getFaultComments()
        {
            return m_FaultComment;
        }

        /// <summary>
        /// Reads the same in-memory fields that setFunCodes updates. Any other type gets an empty
        /// string.
        /// </summary>
        public string getFunCodes(FrmTypeEnum type)
        {
            switch (type)
            {
                case FrmTypeEnum.ParamterRW:
                    return m_ConfigParam.CommonCode;
                case FrmTypeEnum.RealMonitor:
                    return m_ConfigParam.RealCode;
                case FrmTypeEnum.zj_can:
                    return m_ConfigParam.can;
                default:
                    break;
            }
            return "";
        }

        public string getFixedCode()
        {
            return m_Functions.FixedCode;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool updateFunParamValue(int index, string value)
        {
            // Sets select (the current value) on the first parameter with a matching index across
            // the listed functions, and returns whether one was found. m_RealFunctions is not
            // searched.
            foreach (Function fun in m_Functions.Function)
            {
                foreach (Param param in fun.Param)
                {
                    if (index==param.index)
                    {
                        param.select = value;
                        return true;
                    }
                }
            }
            return false;
        }

        public CommParamter getCommParamter()
        {
            // Change is called on the stored parameters before each return.
            m_ConfigParam.CParamter.Change();
            return m_ConfigParam.CParamter;
        }

        public ProjectInfo getProjectInfo()
        {
            return m_ConfigParam.Project;
        }

        /// <summary>
        /// Saves the parameters through XmlOperator, keyed by the function type. Only when that
        /// save returns a positive result is the in-memory copy replaced and success reported.
        /// </summary>
        public int setConfigParam(CommParamter param, bool bNew)
        {
            int res = 0;
            XmlOperator xmlOper = new XmlOperator();
            res = xmlOper.SaveCommParam(param, m_Functions.type);
            if (res>0)
            {
                m_ConfigParam.CParamter = param;
                showmessage(string.Format("Update configuration successful"),0);
            }
            return res;
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void showmessage(string msg,int index)
        {
            if (DelegateShowMsg!=null)
            {
                DelegateShowMsg(msg,index);
            }
        }

        /// <summary>
        /// The workbook is loaded from the project path in the common config, and readConfigXML may
        /// throw. fileName is only stored, for getCurrentConfigPath.
        /// </summary>
        public int openConfigFile(string fileName)
        {
            readConfigXML();
            m_ProPath = fileName;
            return 1;
        }

        /// <summary>
        /// Writes the model as XML. When bDefault is true, a copy is written whose default values
        /// are the current values (see convertFunctions). It returns true when no exception is
        /// thrown.
        /// </summary>
        internal bool saveFunctions(string path, bool bDefault)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            Functions funs = m_Functions;
            if (bDefault)
            {
                funs = convertFunctions();
            }
            string result = getXMLFromObj(funs);
            // The file was deleted above, so OpenOrCreate starts from an empty file.
            FileStream file = new FileStream(path, FileMode.OpenOrCreate);
            StreamWriter sw = new StreamWriter(file);
            sw.Write(result);
            sw.Flush();
            sw.Close();
            file.Close();
            return true;
        }

        /// <summary>
        /// Serializes to memory as indented UTF-8 without a byte-order mark, then decodes it back
        /// to a string.
        /// </summary>
        private string getXMLFromObj(Functions funs)
        {
            var xmldes = new XmlSerializer(typeof(Functions));
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Encoding = new UTF8Encoding(false);
            setting.Indent = true;
            // The writer must be disposed before ToArray so its buffered output reaches the
            // stream.
            using (XmlWriter writer = XmlWriter.Create(stream, setting))
            {
                xmldes.Serialize(writer, funs);
            }
            string strxml = UTF8Encoding.UTF8.GetString(stream.ToArray());
            return strxml;
        }

        /// <summary>
        /// Copies the model for saving as defaults. The function whose index equals
        /// CommonValues.RealParam is added unchanged. For every other function, each parameter is
        /// copied with init set to its current select value.
        /// </summary>
        private Functions convertFunctions()
        {
            Functions funs = new Functions();
            funs.InOutput = m_Functions.InOutput;
            funs.type = m_Functions.type;
            funs.Mproperty = m_Functions.Mproperty;
            funs.FixedCode = m_Functions.FixedCode;
            funs.FaultHeader = m_Functions.FaultHeader;
            List<Function> newFuns = new List<Function>();
            foreach (Function fun in m_Functions.Function)
            {
                if (fun.index==CommonValues.RealParam)
                {
                    newFuns.Add(fun);
                }
                else
                {
                    Function newFun = new Function();
                    newFun.index = fun.index;
                    newFun.name = fun.name;
                    newFun.read = fun.read;
                    List<Param> newParams = new List<Param>();
                    foreach (Param param in fun.Param)
                    {
                        Param newParam = new Param();
                        newParam.address = param.address;
                        newParam.hex = param.hex;
                        newParam.image = param.image;
                        newParam.index = param.index;
                        newParam.init = param.select;
                        newParam.max = param.max;
                        newParam.min = param.min;
                        // The option list is assigned by reference, so the copy and the original
                        // share the same Mselect list.
                        newParam.Mselect = param.Mselect;
                        newParam.name = param.name;
                        newParam.ratio = param.ratio;
                        newParam.read = param.read;
                        newParam.remark = param.remark;
                        newParam.run = param.run;
                        newParam.select = param.select;
                        newParam.unit = param.unit;
                        newParam.EEPROM = param.EEPROM;
                        newParams.Add(newParam);
                    }
                    newFun.Param = newParams;
                    newFuns.Add(newFun);
                }
            }
            funs.Function = newFuns;
            return funs;
        }
        /// <summary>
        /// Saves the workbook path only through XmlOperator. m_ConfigParam.Project.Path is not
        /// changed here.
        /// </summary>
        internal int setPath(string file)
        {
            XmlOperator xmlOper = new XmlOperator();
            int res = xmlOper.SavePath(file);
            return res;
        }
    }
}
