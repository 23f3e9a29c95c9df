/*
 * Collects shared constants and plain data holders: integer codes, string keys, serial and CAN
 * option tables, error text tables and the application base path, plus classes that carry signal,
 * channel and chart settings. The constants are static, so callers read them without an instance.
 * MySignal objects are gathered in the Signals list of a DataSignal, which is the type
 * IProtocol.Decoder receives along with the raw bytes. SelectedChannels and ChartData only store
 * values through properties and run no logic, so any checking of those values happens in the code
 * that fills or reads them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace QuaraVo
{
    /*公用的标识和信息量*/
    public class CommonValues
    {          
        /// <summary>
        /// Integer codes for kinds of pages or operations; all thirteen values are distinct, so a
        /// single int can choose among them in a comparison or switch.
        /// </summary>
        public const int CommonParam = 0;
        public const int DifferParam = 1001;
        public const int RealParam = 666;
        public const int EepromTab = 10000;
        public const int DebugFuns = 1000;
        public const int BatchWrite = 9999;
        public const int FaultWrite = 9998;
        public const int FaultWriteEnd = 9994;
        public const int FaultReset = 9997;
        public const int FaultDelete = 9995;
        public const int ControlPanel = 9996;
        public const int AnyCmdPanel = 9993;
        public const int CheckDevice = 8888;

        /*曲线数据*/
        public const string Channels = "chs";
        /// <summary>
        /// String keys grouped by the settings they name. Values repeat across groups: ChannelName
        /// and ComName are both "name", so a key alone does not tell which group an entry belongs
        /// to.
        /// </summary>
        public const string Channel = "ch";
        public const string ChannelID = "id";
        public const string ChannelName = "name";
        public const string ChannelSign = "sign";
        public const string Ratio = "ratio";
        public const string Mininum = "min";
        public const string SelectChannels = "selectChannels";
        public const string SelectChannel = "selectChannel";
        public const string SelectChannelID = "selectChannelId";
        public const string ChannelColor = "color";
        public const string IsAddress = "bAddress";
        public const string SelectAddressValue = "addressValue";
        public const string ChannelMoveSize = "moveSize";
        public const string Bit32 = "bit32";

        //变量改变值
        public const string IsTrun = "bTrun";

        //曲线属性
        public const string ChartDataSet = "chartData";
        public const string TimeSpan = "timeSpan";
        public const string CellSize = "size";
        public const string Trigger = "trigger";
        public const string AllTime = "allTime";
        public const string Property = "chartAttr";
        public const string IsSave = "save";
        public const string CacheSize = "cache";
        public const string ComType = "comType";

        public const string Coms = "coms";
        public const string Com = "com";
        public const string CommParater = "commparater";
        public const string ComName = "name";
        public const string ComAddress = "address";
        public const string SerialPort = "serialPort";
        public const string Rate = "rate";
        public const string DataBit = "dataBit";
        public const string StopBit = "stopBit";
        public const string CheckBit = "checkBit";
        public const string ModelType = "modelType";
        public const string IsAuto = "isAuto";
        public const string RateBak = "rateBak";
        public const string TimeBoxs = "timeBoxs";
        public const string Value = "value";
        public const string OtherData = "other";

        /// <summary>
        /// Option lists for serial settings. The same index means a different rate in each baud
        /// list: index 0 is "4800" in BaudRate and BaudRateSD, "9600" in BaudRate1 and "19200" in
        /// BaudRateSD1. An index stored from one list must therefore be read back with that same
        /// list.
        /// </summary>
        public static readonly string[] BaudRate = { "4800", "9600", "19200", "38400", "57600", "115200" };
        /// <summary>
        /// Frame formats in the usual parity-data bits-stop bits notation, where N, E and O are
        /// none, even and odd parity; "E-8-1" is even parity, eight data bits, one stop bit.
        /// </summary>
        public static readonly string[] DataType = { "N-8-1", "E-8-1", "O-8-1", "N-8-2", "O-8-2", "E-8-2"};
        /// <summary>
        /// CAN bit rate names from fastest to slowest, fifteen entries.
        /// </summary>
        public static readonly string[] CanBaudRate = {"1000kbps","800kbps","666kbps","500kbps","400kbps","250kbps","200kbps"
                                         ,"125kbps","100kbps","80kbps","50kbps","40kbps","20kbps","10kbps","5kbps"};


        /// <summary>
        /// Fifteen two-byte entries, as many as CanBaudRate has names, so one index can address
        /// both tables; keep the two lists the same length when changing either.
        /// </summary>
        public static readonly byte[][] CanBTR = {
                                                     new byte[] { 0x00, 0x14 },
                                                     new byte[] { 0x00, 0x16 },
                                                     new byte[] { 0x80, 0xB6 },
                                                     new byte[] { 0x00, 0x1C },
                                                     new byte[] { 0x80, 0xFA },
                                                     new byte[] { 0x01, 0x1C },
                                                     new byte[] { 0x81, 0xFA },
                                                     new byte[] { 0x03, 0x1C },
                                                     new byte[] { 0x04, 0x1C },
                                                     new byte[] { 0x83, 0xFF },
                                                     new byte[] { 0x09, 0x1C },
                                                     new byte[] { 0x87, 0xFF },
                                                     new byte[] { 0x18, 0x1C },
                                                      new byte[] { 0x31, 0x1C },
                                                     new byte[] { 0xBF, 0xFF }
                                                 
                                                 };
        //comtype=1,232
        public static readonly string[] BaudRate1 = { "9600", "19200", "38400", "57600", "115200", "1200", "2400", "4800" };
        public static readonly string[] BaudRateSD1 = { "19200", "38400", "57600", "115200", "4800", "9600" };//驱动器特定波特率
        /// <summary>
        /// BaudRate70 stops at 38400 and so holds the first four of the six rates in BaudRateSD,
        /// which lists the same rates in the same order as BaudRate.
        /// </summary>
        public static readonly string[] BaudRate70 = { "4800", "9600", "19200", "38400" };//终端波特率有这些
        public static readonly string[] BaudRateSD = { "4800", "9600", "19200", "38400", "57600", "115200" };

        /// <summary>
        /// Legend text for the symbols that mark parameter attributes; each entry holds two legend
        /// lines joined by \r\n, so it shows as two lines only in a control that displays line
        /// breaks.
        /// </summary>
        public static readonly string[] AnalyPropery0 = {
            "(●)：运行状态，可更改\r\n(○)：运行状态不可更改",
                                                     "(×)：只能读，不可更改\r\n(－)：仅限厂家设置" };

        /// <summary>
        /// In the second legend, circle against square tells setting at any time from setting only
        /// when stopped, and hollow against filled tells taking effect at once from taking effect
        /// after power is cycled.
        /// </summary>
        public static readonly string[] AnalyPropery1 = {"(○)：随时设定、立即生效\r\n(●)：随时设定、重新上电生效",
                                                      "(□)：停机设定、立即生效\r\n(■)：停机设定、重新上电生效"
                                                     };
        /// <summary>
        /// Ten messages whose text begins with codes 01 to 10, so code n sits at index n - 1; for
        /// example code 05, the CRC16/LRC check error, is at index 4.
        /// </summary>
        public static readonly string[] ReturnErrorInfos = { "01 Illegal function code, is not the function received by SCI03 06",
                                                       "02 Illegal data address, SCI receive register address error",
                                                       "03 Illegal data, the value of the function code written exceeds the upper and lower limits",
                                                       "04 SCI writes the I2C busy flag",
                                                       "05 SCI receives a CRC16/LRC check error",
                                                       "06 The data received by the SCI is incorrect in length",
                                                       "07 SCI receives an error in the number of registers",
                                                       "08 The function code written is read-only",
                                                       "09 The code is reserved, and the function code attribute is reserved by the manufacturer and cannot be read or written",
                                                       "10 Shutdown settings"
                                                   };

        /// <summary>
        /// Ten descriptions in a different order from ReturnErrorInfos: index 0 here is the CRC/LRC
        /// mismatch, which is index 4 there, so the two arrays cannot share an index.
        /// </summary>
        public static readonly string[] ReturnErrorFrames = { "伺服计算接收到的数据帧的CRC或LRC校验码与数据帧内校验码不相同",
                                                        "命令码不是03、06",
                                                        "接收到的数据长度错误",
                                                        "上级装置访问的寄存器地址错误",
                                                        "上级装置访问的寄存器数量错误",
                                                        "上级装置的更写的数据未存储到EEPROM",
                                                        "写入功能码的值超出功能码上下限",
                                                        "写入的功能码属性为只读",
                                                        "功能码属性为厂家保留，不可读写",
                                                        "写入的功能码的属性为停机写入"
                                                   };

        //配置文件路径
	   public static readonly string BasePath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
    }
    /* 与协议之间的数据传输类型 */

    public class DataSignal
    {
        //得到数据块有几个数据
        public int getCHLen()
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Signals starts as an empty list, so a new DataSignal can take signals with Add straight
        /// away.
        /// </summary>
        public List<MySignal> Signals = new List<MySignal>();
    
    }
    /*信号类别*/
    public class MySignal{
        /// <summary>
        /// One signal description made of channel number, mark type, data type, scale ratio and
        /// model; the constructor sets all five, and the properties leave them changeable
        /// afterwards.
        /// </summary>
        private int chNumber;

        public int CHNumber
        {
            get { return chNumber; }
            set { chNumber = value; }
        }
        private MyMarkType markType;

        public MyMarkType MarkType
        {
            get { return markType; }
            set { markType = value; }
        }
        private MyDataType dataType;

        public MyDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        private ModelIndexEnum modelType;

        public ModelIndexEnum ModelType
        {
            get { return modelType; }
            set { modelType = value; }
        }
        /// <summary>
        /// Ratio is decimal here but float in SelectedChannels, so moving a ratio between the two
        /// types needs an explicit conversion.
        /// </summary>
        private decimal ratio;
        public decimal Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }
        public MySignal(int ch,MyMarkType mark,MyDataType data,decimal ratio,ModelIndexEnum model)
        {
            this.CHNumber = ch;
            this.MarkType = mark;
            this.DataType = data;
            this.Ratio = ratio;
            this.ModelType = model;
        }
    }

    /* 其他数据管理类，可扩展，用byte[]收发 */

    public class CmdError : IProtocol
    {
        #region IProtocol 成员

        /// <summary>
        /// Both IProtocol members throw NotSupportedException, so a CmdError used as an IProtocol
        /// fails as soon as anything is encoded or decoded with it.
        /// </summary>
        public byte[] Encoder()
        {
            throw new NotSupportedException();
        }

        public Object Decoder(byte[] data, DataSignal signal)
        {
            throw new NotSupportedException();
        }

        #endregion

    }

    //曲线测控属性和数据
    public class SelectedChannels
    {
        /// <summary>
        /// Settings for one plotted channel, each held in a plain field behind a property that
        /// stores values as given with no range or null check.
        /// </summary>
        private int channelId;

        public int ChannelId
        {
            get { return channelId; }
            set { channelId = value; }
        }
        private string channelName;

        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }
        private int channelSign;

        public int ChannelSign
        {
            get { return channelSign; }
            set { channelSign = value; }
        }
        private string channelCorlor;

        public string ChannelCorlor
        {
            get { return channelCorlor; }
            set { channelCorlor = value; }
        }
        /// <summary>
        /// CHCorlor holds a System.Drawing.Color, while ChannelCorlor holds the color as a string;
        /// the constructor fills only the string, so CHCorlor stays at default(Color), which is
        /// Color.Empty, until it is set separately.
        /// </summary>
        private Color channelCHCorlor;
        public Color CHCorlor
        {
            get { return channelCHCorlor; }
            set { channelCHCorlor = value; }
        }
        private int channelSelectedId;

        public int ChannelSelectedId
        {
            get { return channelSelectedId; }
            set { channelSelectedId = value; }
        }
        private float ratio;

        public float Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }
        private int isAddress;

        public int IsAddress
        {
            get { return isAddress; }
            set { isAddress = value; }
        }
        private string addressValue;

        public string AddressValue
        {
            get { return addressValue; }
            set { addressValue = value; }
        }
        private int size;

        public int Size
        {
            get { return size; }
            set { size = value; }
        }
        private int bits;

        public int Bits
        {
            get { return bits; }
            set { bits = value; }
        }
        private int moveSize;

        public int MoveSize
        {
            get { return moveSize; }
            set { moveSize = value; }
        }
        private double mininum;

        public double Mininum
        {
            get { return mininum; }
            set { mininum = value; }
        }
        //构造传参数
        public SelectedChannels(int id, string name, int sign, string corlor, bool selected, int selId, float ratio,
            int size,int address,string value,int bits,int movesize,double min)
        {
            // Each argument goes straight into its property, so whatever the caller passes,
            // including null strings or negative sizes, is stored unchanged.
            ChannelId=id;
            ChannelName = name;
            ChannelSign = sign;
            ChannelCorlor = corlor;
            ChannelSelectedId = selId;
            Ratio = ratio;
            Size = size;
            IsAddress = address;
            AddressValue = value;
            Bits = bits;
            MoveSize = movesize;
            Mininum = min;
        }

        /// <summary>
        /// Leaves every field at its default (0, 0.0, null or Color.Empty), so any values have to
        /// come through the property setters afterwards.
        /// </summary>
        public SelectedChannels()
        { }
    }

    /// <summary>
    /// Chart settings such as time span, cell size, trigger text and cache size; IsAll and IsSave
    /// are stored as ints, not bools.
    /// </summary>
    public class ChartData
    {
        private int timeSpan;

        public int TimeSpan
        {
            get { return timeSpan; }
            set { timeSpan = value; }
        }
        private int cellSize;

        public int CellSize
        {
            get { return cellSize; }
            set { cellSize = value; }
        }
        private string myChartProperty;

        public string MyChartProperty
        {
            get { return myChartProperty; }
            set { myChartProperty = value; }
        }
        private string trigger;

        public string Trigger
        {
            get { return trigger; }
            set { trigger = value; }
        }
        private int isAll;

        public int IsAll
        {
            get { return isAll; }
            set { isAll = value; }
        }
        private int isSave;

        public int IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }
        private int cacheSize;

        public int CacheSize
        {
            get { return cacheSize; }
            set { cacheSize = value; }
        }
        private string otherData;

        public string OtherData
        {
            get { return otherData; }
            set { otherData = value; }
        }

        //构造传参数
        public ChartData(int span,int size,string property
            ,string trigger,int isall,int save,int cache,string other)
        {
            // Each argument is assigned to its matching property with no checks.
            TimeSpan = span;
            CellSize = size;
            MyChartProperty = property;
            Trigger = trigger;
            IsAll = isall;
            IsSave = save;
            CacheSize = cache;
            OtherData = other;
        }
        /// <summary>
        /// Leaves all fields at their defaults, with 0 for the ints and null for the strings, so
        /// values are set through properties afterwards.
        /// </summary>
        public ChartData()
        { }
    }


}
