/*
 * Drives an electronics board over a single serial port and turns its binary measurement stream
 * into flow values. Setup runs in order: SetComConfig stores the port and rate, and
 * OpenSerialConnection opens the port and probes the board. After that, ConfigAsic,
 * SetMeasSettings with a ProgressBar, doAutoAGC, DoHFC and SetSampleRate send text commands and
 * read the board's reply lines. SetMeasSettings with booleans sends nothing itself; it only picks
 * the command strings that startMeasurement, doAutoAGC and DoHFC later send. Once started,
 * DataReceivedMeter gathers bytes, cuts out DLE-framed packets and checks their length and CRC. It
 * then derives transit times, speed of sound, temperature, velocity, volume flow and accumulated
 * volume before raising DataReceivedEvent, while all settings live in the static config, filled by
 * the constructor, LoadConfig or LoadConfigFromFile and saved by SaveConfigToFile.
 */
using System;

using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Timers;
using System.IO.Ports;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections.Generic;
using System.Text;




namespace drareria
{
    /// <summary>
    /// Class handling communication with electronics board. 
    /// </summary>
    public class MeterClass
    {
        /// <summary>
        /// Number of k-curves held in config.curve. The constructor, LoadConfigFromFile and
        /// SaveConfigToFile all loop over this many, and the SizeConst of 3 on configType.curve has
        /// to stay equal to it for the marshalled layout to match.
        /// </summary>
        public const byte MAX_NR_OF_KCURVES = 3;
        /// <summary>
        /// Fixed row capacity of every k-curve. colV and colK are allocated with this length, and
        /// SizeConst 28 in curveType must agree; the used part is given by curveType.L, and rows
        /// from L up to this limit hold zeros.
        /// </summary>
        public const byte MAX_ROWS_IN_KCURVE = 28; 

        /// <summary>
        /// Framing bytes of the board's binary stream. A packet starts with DLE STX and ends with
        /// DLE ETX, and a DLE inside the packet arrives doubled, which DataReceivedMeter collapses
        /// back to one byte.
        /// </summary>
        const byte ASCII_STX = 0x2;
        const byte ASCII_ETX = 0x3;
        const byte ASCII_DLE = 0x10;

        /// <summary>
        /// Index into velocityScale (0 = mmPerS, 1 = mPerS), set by updateVelScale.
        /// calculateVelocity uses it to pick the unit, and DataReceivedMeter uses it to divide a
        /// mm/s velocity by 1000 before the volume calculation, which expects m/s.
        /// </summary>
        private int velocityScaleIndex = 0;
        /// <summary>
        /// Index into volFlowScale (0 = m3perS up to 5 = lph), set by updateVolFlowScale. It picks
        /// the multiplier in calculateVolumetric and the matching per-second divisor in
        /// calculateAccVol, so both switches must keep the same case order.
        /// </summary>
        private int volumeFlowScaleIndex = 0;

        /// <summary>
        /// Decoder for raw packets. startMeasurement and startDebugMeasurement create a new one
        /// with output paths under ./result, DataReceivedMeter feeds it payloads, and
        /// stopMeasurement closes it; it is null until the first start.
        /// </summary>
        private rawdataClass rawdata;
        /// <summary>
        /// Decoder for packets of type 0x9D and 0x9E, created alongside rawdata on each start.
        /// DataReceivedMeter reads its dst and val fields.
        /// </summary>
        private calcdataClass calcdata;



        #region classvariables
        /// <summary>
        /// The single port that every method shares. Command methods Write and ReadLine on it, and
        /// during a measurement DataReceivedMeter reads raw bytes from it, so command replies and
        /// packets arrive through the same input buffer.
        /// </summary>
        SerialPort serialPort1 = new SerialPort();

        /// <summary>
        /// Global variable with all relevant config-settings 
        /// </summary>
        static public configType config; // this variable is used through the entire application!

        /// <summary>
        /// Port name and baud rate stored by SetComConfig. Both open methods show a message and
        /// return 1 while the name is empty or the rate is 0.
        /// </summary>
        public string comPort = string.Empty;
        public int baudRate = 0;
        /// <summary>
        /// Selects the velocity correction in calculateVelocity. A value of 0 looks up curve 0 by
        /// Reynolds number, 1 looks up curve 2 by the uncorrected velocity, and any other value
        /// applies no K factor.
        /// </summary>
        public int kcurvechoice = 0;
        /// <summary>
        /// Written as configFileVersion by SaveConfigToFile and replaced by LoadConfigFromFile only
        /// when that element exists.
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// Written as measurementMode, and LoadConfigFromFile replaces it only when that element
        /// exists. The measurementType property reads and writes the same field.
        /// </summary>
        public int measType = 0;        
        /// <summary>
        /// Watchdog for the packet stream. Each decoded packet restarts it, and when it elapses
        /// timeOutTimer_Elapsed sets _ERRORSTATE to 0x02; the start methods set its interval from
        /// config.graph._SAMPLEFREQ.
        /// </summary>
        public System.Timers.Timer timeOutTimer = new System.Timers.Timer();

        /// <summary>
        /// Command written by startMeasurement to start streaming. SetMeasSettings with booleans
        /// replaces it through the startMeasString property, so this initial value is sent only
        /// when that method has not run.
        /// </summary>
        private string _startMeasString = "m 4976 2\r"; 
        /// <summary>
        /// AGC step commands sent by doAutoAGC and the HFC command sent by DoHFC. SetMeasSettings
        /// rewrites all three from the shift type alone, and these initial values equal the ones it
        /// sets for shiftType.TT.
        /// </summary>
        private string doAGCup    = "1 4100\r";
        private string doAGCdown  = "1 4104\r";
        private string doHFCstring = "2 4096\r";

        /// <summary>
        /// Becomes true only after one of the open methods has opened the port. ConfigAsic,
        /// SetMeasSettings with a ProgressBar, doAutoAGC, DoHFC and SetSampleRate return COM_ERROR
        /// while it is false. Nothing here sets it back to false, so after stopMeasurement closes
        /// the port these methods reopen it themselves.
        /// </summary>
        private bool portSetupOK=false;

        /// <summary>
        /// Latest up and down transit times in microseconds. Packets deliver seconds, which are
        /// scaled by 1e6 when stored and by 1e-6 again before every formula.
        /// </summary>
        private double _TTUP = 0;
        private double _TTDOWN = 0;
        /// <summary>
        /// Derived results of the last packet: _VEL is in the unit of velocityScaleIndex, _VOL in
        /// the unit of volumeFlowScaleIndex, and _ACCVOL is the running sum built by
        /// calculateAccVol.
        /// </summary>
        private double _VEL = 0;
        private double _VOL = 0;
        private double _AMP = 0;        
        private double _ACCVOL = 0;
        /// <summary>
        /// Speed of sound from the transit times, and the temperature getTemp interpolates from it.
        /// _TEMP has to be updated before calculateVelocity runs, because that method reads it.
        /// </summary>
        private double _SOS=0;
        private double _TEMP = 0;
        /// <summary>
        /// Packet counters of the raw stream, which wrap from 255 to 0. _CURRENTPACKAGE starts at
        /// 255 and _LASTPACKAGE at 0; together with _ACCVOL being 0, this makes the first raw
        /// packet count as in sequence.
        /// </summary>
        private byte _LASTPACKAGE = 0;
        private byte _CURRENTPACKAGE = 255;
        /// <summary>
        /// Stream status: 0 is normal, 0x01 is set when a raw packet arrives out of sequence, 0x02
        /// is set by the watchdog timeout, and 0x03 means a gap followed a timeout.
        /// </summary>
        private ushort _ERRORSTATE =0;

        /// <summary>
        /// Default table for curve 0. The constructor copies these seven x values and K factors
        /// into config.curve[0], and with every K at 1 the Reynolds correction leaves the velocity
        /// unchanged.
        /// </summary>
        double[] curve0_Revalues = new double[7] { 1, 2, 3, 4, 5, 6, 7 };
        double[] curve0_Kvalues = new double[7] { 1.000, 1.000, 1.000, 1.000, 1.000, 1.000, 1.000 };

        /// <summary>
        /// Default table for curve 1, copied into config.curve[1] with the first array as x and the
        /// second as the K column. calculateVelocity looks this curve up at _TEMP and divides by
        /// the result when forming the Reynolds number.
        /// </summary>
        double[] curve1_Tvalues = new double[12] { 0, 5, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }; 
        double[] curve1_Vvalues = new double[12] { 0.00000179200, 
                                            0.00000151900, 0.00000130800, 0.00000100400, 0.00000080500, 
                                            0.00000066100, 0.00000055600, 0.00000047700, 0.00000041700,
                                            0.00000036700, 0.00000032800, 0.00000029600 };
        
        /// <summary>
        /// Default table for curve 2, copied into config.curve[2]. calculateVelocity looks it up by
        /// velocity when kcurvechoice is 1, and with every K at 1 it changes nothing.
        /// </summary>
        double[] curve2_Vvalues = new double[8]{-0.4, -0.2, 0, 0.2, 0.4, 0.6, 0.8, 1 };
        double[] curve2_KValues = new double[8]{1, 1, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Fixed table used only by getTemp and not stored in config. The speed-of-sound values
        /// serve as x and rise strictly, as the interpolation search needs, against the temperature
        /// column below.
        /// </summary>
        double[] curve3_sosValues = new double[16] { 1402.387, 1426.167, 1447.279, 1465.943, 1482.358, 1496.704, 1509.144, 1519.826, 1528.88, 1536.425, 1542.565, 1547.395, 1550.996, 1553.443, 1554.803,1555.147 };
        double[] curve3_tempValues = new double[16] { 0,5,10,15,20,25,30,35,40,45,50,55,60,65,70,74.2 };



        /// <summary>
        /// startMeasurement and startDebugMeasurement do their setup only while this is false;
        /// otherwise they return 0 without touching the port.
        /// </summary>
        bool masterStartIssued = false;
        /// <summary>
        /// Struct containing the ASIC UFO UL settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1,CharSet=CharSet.Auto)]
        public struct ConfigUfoULType
        {
            //UFO_REG_CONFIG(001)
            public ushort _CONFIG;
            //UFO_REG_START(002)
            public ushort _START; 
            //UFO_REG_LOOPC(010)
            public ushort _LOOPC;  
            /// <summary>
            /// Each Config* struct is marshalled sequentially with Pack=1, so field order and types
            /// define the unmanaged byte layout. Moving or resizing a field shifts every later
            /// field.
            /// </summary>
            public ushort _SMARK;
            //UFO_REG_SSPACE(040)
            public ushort _SSPACE;
            //UFO_REG_MEAS_SPC(043)
            public ushort _ASAMPLE;
            //UFO_REG_M(060)
            public ushort _PRE_MEAS_DELAY_0;
            //UFO_REG_K(061)
            public ushort _PRE_MEAS_DELAY_1;
            //UFO_REG_XCNT(030)
            public ushort _INIT_PULSE_DELAY;
            //UFO_REG_L(070)
            public ushort _LAST_PULSE_DELAY;
            //UFO_REG_CONFIG_HF_OSC(0x0C)
            public ushort _HFOSC_SEL;
            //UFO_REG_RES(0x7F)
            public ushort _REF_CONFIG;   
        }

        /// <summary>
        /// Struct containing the ASIC UFO AG settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1,CharSet=CharSet.Auto)]
        public struct ConfigUfoAGType
        {
            //UFO_REG_STATIC(003)
            public ushort _STAGE1_STATIC;                     
            //UFO_REG_RESISTORS, UFO_REG_CAPACITOR_SWITCHES(004)
            public byte _STAGE1_R1; 
            /// <summary>
            /// Gain code that LoadConfigFromFile limits to 0..15. doAutoAGC overwrites it from the
            /// board's reply after each step, as it does _STAGE1_R1.
            /// </summary>
            public byte _STAGE1_GM1;
            public byte _STAGE1_C1;
            //UFO_REG_CONFIG(005)
            public ushort _STAGE1_CONFIG;
            //UFO_REG_BANDWIDTH(006)
            public ushort _STAGE1_BANDWIDTH;
            //UFO_REG_RESISTORS, UFO_REG_CAPACITOR_SWITCHES(007)
            public byte _STAGE2_I2;
            //UFO_REG_RESISTORS, UFO_REG_CAPACITOR_SWITCHES(007)
            public byte _STAGE2_A2 ;
            /// <summary>
            /// On file load _STAGE2_R2 accepts 0..31 and _STAGE2_A2 accepts 0..7. ConfigAsic keeps
            /// only the low 8 bits of its ushort argument when storing them.
            /// </summary>
            public byte _STAGE2_R2 ;
            public byte _STAGE2_C2 ;
            //UFO_REG_OTHER(009)
            public ushort _OTHER  ;                     
            //UFO_REG_POWER(010)
            public ushort _POWER   ;                      
            //UFO_TRIGGER_POINT(0x15)
            public ushort _PTRIG;  
            //UFO_TRIGGER_POINT_LOW(0x51)
            public ushort _PTRIG_LOW;  
            //UFO_TRIGGER_POINT_HIGH(0x52)
            public ushort _PTRIG_HIGH;  
        }

        /// <summary>
        /// Struct containing the ASIC UFO TX settings 
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1,CharSet=CharSet.Auto)]
        public struct ConfigUfoTXType
        {
            //UFO_REG_TX_EXC_LEN(0x10)
            public ushort _P_STRENGTH;                       
            //UFO_REG_TX_EXC_LEN(0x13)
            public ushort _N_STRENGTH;                        
            //UFO_REG_TX_EXC_LEN(0x16)
            public ushort _EXC_LENGTH;                        
            //UFO_REG_TX_EXC_CFG(0x18)
            public ushort _EXC_CONFIG;                        
            //UFO_REG_TX_SEQ_CTRL(0x30)
            public ushort _MSEQ_POL_ENABLE;                   
            //UFO_REG_TX_SEQ_POL(0x31)
            public ushort _MSEQ_POL_SELECT;                  
            //UFO_REG_TX_SEQ_LEVEL2(0x32)
            public ushort _MSEQ_EXCLEVEL;                    
            //UFO_REG_TX_SEQ_ENA_N(0x34)
            public ushort _MSEQ_OUTPUTENABLE;                
            //UFO_REG_TX_SEQ_DISABLE_PIN_0(0x38)
            public ushort _MSEQ_STRONG_PD_DISABLE_0;         
            //UFO_REG_TX_SEQ_DISABLE_PIN_1(0x39)
            public ushort _MSEQ_STRONG_PD_DISABLE_1;         
            //UFO_REG_TX_SEQ_STRONG_PD(0x3A)
            public ushort _MSEQ_STRONG_SEND_PD;              
            //UFO_REG_TX_SEQ_REG0(0x50)
            public ushort _SENDREG_0;               
            //UFO_REG_TX_SEQ_REG1(0x51)
            public ushort _SENDREG_1;
            //UFO_REG_TX_SEQ_REG2(0x52)
            public ushort _SENDREG_2;              
            //UFO_REG_TX_SEQ_REG3(0x53)
            public ushort _SENDREG_3;              
            //UFO_REG_TX_SEQ_REG4(0x54)
            public ushort _RECEIVEREG_0;            
            //UFO_REG_TX_SEQ_REG5(0x55)
            public ushort _RECEIVEREG_1;              
            //UFO_REG_TX_SEQ_REG6(0x56)
            public ushort _RECEIVEREG_2;             
            //UFO_REG_TX_SEQ_REG7(0x57)
            public ushort _RECEIVEREG_3;             
            //UFO_REG_TX_SEQ_POL0(0x5A)
            public ushort _POL_SEND;                 
            //UFO_REG_TX_SEQ_POL1(0x5B)
            public ushort _POL_RECEIVE;              
        }

        
        /// <summary>
        /// Configuration status
        /// </summary>
        public enum configStatus
        {
            /// <summary>
            /// Returned by the configuration and command methods. COM_ERROR covers an unopened
            /// port, timeouts, access errors and an unexpected reply line, and LoadConfigFromFile
            /// also returns it for a file name without the .xml ending. CONFIG_ERROR covers unknown
            /// parameter names and bad or out-of-range values.
            /// </summary>
            CONFIG_OK,
            COM_ERROR,
            CONFIG_ERROR
        }
        #endregion

        /// <summary>
        /// One k-curve: colV holds the x values, which must rise strictly for getCurveValue, and
        /// colK the factor at each x. L counts the rows in use, at most MAX_ROWS_IN_KCURVE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct curveType
        {
            // the values array
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            public double[] colV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            public double[] colK;
            /// <summary>
            /// Rows in use. SetKurveValue grows and shrinks it, LoadConfigFromFile rejects files
            /// where it exceeds 28, and getCurveValue returns 1 when it is 0.
            /// </summary>
            public ushort L;
        }


        /// <summary>
        /// Struct with calc settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct ConfigCalcSettingsType
        {
            ///<summary>UFO_OP_OP_SRATE</summary>
            public byte _SRATE;                         //UFO_OP_OP_SRATE
            ///<summary>UFO_OP_HF_CLK</summary>
            public byte _DUMMY3;                       //UFO_OP_HF_CLK
            ///<summary>UFO_OP_TEMPERATURE</summary>
            public double _DUMMY4;                 //UFO_OP_TEMPERATURE
            ///<summary>UFO_OP_MAX_FLOW</summary>
            public double _MAXVEL;                 //UFO_OP_MAX_FLOW
            ///<summary>UFO_OP_PWM_PER_CNT</summary>
            public ushort _PWM_PER_CNT;                   //UFO_OP_PWM_PER_CNT
            ///<summary>UFO_OP_PWM_CNT_10V</summary>
            public ushort _PWM_CNT_10V;                   //UFO_OP_PWM_CNT_10V
            public ushort _DUMMY5;                //UFO_OP_PWM_CNT_4V
            public ushort _DUMMY6;                //UFO_OP_PWM_CNT_0V
            ///<summary>UFO_OP_TT_LENGTH</summary>
            public ushort _LEN_SENSOR1;                  //UFO_OP_TT_LENGTH
            /// <summary>
            /// LoadConfig sets _LEN_SENSOR1 and _LEN_SENSOR2 to 0 in its defaults. calcSettings is
            /// neither read from nor written to the XML file, so these fields hold only those
            /// defaults or values callers assign.
            /// </summary>
            public ushort _LEN_SENSOR2;                  //UFO_OP_TT_LENGTH
            ///<summary>SENSOR_CONFIG</summary>
            public byte _CONFIGURATION;           //SENSOR_CONFIG
            ///<summary>UFO_OP_GLYCOL_FACTOR</summary>
            public byte _SET_GLYCOL_CONC;          //UFO_OP_GLYCOL_FACTOR
            ///<summary>UFO_OP_DELAY</summary>
            public byte _FILTER_DELAY;             //UFO_OP_DELAY
            public byte _DUMMY7;              //UFO_OP_OFFSET
        }

        /// <summary>
        /// Struct with mechanical settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct ConfigMechanicalType
        {
            ///<summary>UFO_OP_TT_LENGTH</summary>
            public double _LEN;                  //UFO_OP_TT_LENGTH
            ///<summary>UFO_OP_PIPE_DIAMETER</summary>
            public double _DIA;        //UFO_OP_PIPE_DIAMETER
            ///<summary>UFO_OP_DELAY_SOS</summary>
            public double _DSOS;              //UFO_OP_DELAY_SOS
            ///<summary>UFO_OP_DELAY_ZC</summary>
            public double _DZC;               //UFO_OP_DELAY_ZC
            ///<summary>UFO_OP_T_MIN</summary>
            public double _MIN_TT;              //UFO_OP_T_MIN
            ///<summary>UFO_OP_T_MAx</summary>
            public double _MAX_TT;              //UFO_OP_T_MAx
        }

        /// <summary>
        /// Struct with production data
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct ConfigProductionType
        {
            /// <summary>
            /// Production data is carried in configType, but none of LoadConfig, LoadConfigFromFile
            /// or SaveConfigToFile sets or writes these fields.
            /// </summary>
            public byte _ELECTRONICTYPE;           //UFO_OP_ELEC_TYPE
            public byte _FLOWBODYTYPE;              //UFO_OP_FB_TYPE
            public ushort _PRODUCTIONYEAR;                //UFO_OP_PROD_YEAR
            public byte _PRODUCTIONMONTH;          //UFO_OP_PROD_MONTH
            public byte _PRODUCTIONDAY;            //UFO_OP_PROD_DAY
            public uint _PRODUCTIONORDER;                //UFO_OP_PROD_ORDER_NR
            public uint _RUNNINGNUMBER;                    //UFO_OP_UNIT_NR
        }

        /// <summary>
        /// Struct with graph settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct ConfigGraphSettings
        {
            /// <summary>
            /// Y-axis ranges for the plots. LoadConfig gives them defaults, the graphSettings
            /// element of the XML file persists them, and the yTTrange, yVelRange and yVolRange
            /// properties expose them.
            /// </summary>
            public double _YTTRANGE;               
            public double _YVOLRANGE;
            public double _YVELRANGE;
            /// <summary>
            /// Samples per second. The start methods set the watchdog to 1000 + 1000 / _SAMPLEFREQ
            /// milliseconds in integer arithmetic (2 gives 1500 ms), and calculateAccVol uses 1 /
            /// _SAMPLEFREQ seconds per packet. A value of 0 makes the start methods throw and
            /// return 1.
            /// </summary>
            public int _SAMPLEFREQ;
            public double _XRES;
            /// <summary>
            /// _XRES, _NUM_RA and _POWERSAVE are persisted in graphSettings and exposed as
            /// properties, but LoadConfig's defaults leave them at their previous values.
            /// </summary>
            public int _NUM_RA;
            public bool _POWERSAVE;
        }

        /// <summary>
        /// Struct with complete meter configuration
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
        public struct configType
        {
            /// <summary>
            /// The whole configuration, held in the static config field. curve is an array
            /// reference that stays null until the constructor allocates it, so a MeterClass must
            /// be constructed before any k-curve access.
            /// </summary>
            public ConfigUfoULType ufoUL;
            public ConfigUfoAGType ufoAG;
            public ConfigUfoTXType ufoTX;
            public ConfigCalcSettingsType calcSettings;
            public ConfigMechanicalType mechanical;
            public ConfigProductionType production;
            /// <summary>
            /// SizeConst 3 must equal MAX_NR_OF_KCURVES for the marshalled layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public curveType[] curve;
            public ConfigGraphSettings graph;
        }


        /// <summary>
        /// Allocates the three k-curves in the shared static config and fills them from the default
        /// tables. L is set to each table's length (7, 12 and 8 rows), and the rows beyond it are
        /// zeroed. Because config is static, each new instance replaces the curves that every other
        /// user of config sees.
        /// </summary>
        public MeterClass()
        {
            System.Diagnostics.Debug.WriteLine("MeterClass: Constructor");

            config.curve = new curveType[MAX_NR_OF_KCURVES];
            for (int i = 0; i < MAX_NR_OF_KCURVES; i++)
            {
                config.curve[i].colV = new double[MAX_ROWS_IN_KCURVE];
                config.curve[i].colK = new double[MAX_ROWS_IN_KCURVE];
            }

            // Any exception while filling the curves is shown in a message box, and the
            // constructor then carries on; rows not yet filled keep their allocated zeros.
            try
            {
                for (int curveNr = 0; curveNr < MAX_NR_OF_KCURVES; curveNr++)
                {
                    ushort kcurveRowLength=3;
                    switch(curveNr)
                    {
                        case 0:
                            kcurveRowLength = (ushort)curve0_Revalues.Length;
                            break;
                        case 1:
                            kcurveRowLength = (ushort)curve1_Tvalues.Length;
                            break;
                        case 2:
                            kcurveRowLength = (ushort)curve2_Vvalues.Length;
                            break;                    
                        default:
                            break;
                    }
                    config.curve[curveNr].L = kcurveRowLength;

                    // All 28 rows are written, not just L of them, so rows past the table hold 0.0
                    // in both columns. This is the padding LoadConfigFromFile and SetKurveValue
                    // also keep.
                    for (int i = 0; i < MAX_ROWS_IN_KCURVE; i++)
                    {
                        double rawval;
                        double kval;
                        if (i < kcurveRowLength)
                        {
                            switch (curveNr)
                            {
                                case 0:
                                    rawval = curve0_Revalues[i];
                                    kval = curve0_Kvalues[i];
                                    break;
                                case 1:
                                    rawval = curve1_Tvalues[i];
                                    kval = curve1_Vvalues[i];
                                    break;
                                case 2:
                                    rawval = curve2_Vvalues[i];
                                    kval = curve2_KValues[i];
                                    break;
                                default:
                                    rawval = 0;
                                    kval = 1;
                                    break;
                            }
                            
                            config.curve[curveNr].colK[i] = kval;
                            config.curve[curveNr].colV[i] = rawval;
                        }
                        else
                        {
                            config.curve[curveNr].colV[i] = 0.0;
                            config.curve[curveNr].colK[i] = 0.0;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
            
            
            
            // The measured values start at zero, so the getters report 0 until the first packet
            // arrives.
            _TTDOWN = 0;
            _TTUP = 0;
            _AMP = 0;
            hfconst = 0;
        } // end constructor 





        #region public_methods
        /// <summary>
        /// If defaultSettings.xml exists in the working directory and loads, its contents win and
        /// nothing below runs. Otherwise hard-coded defaults are written field by field. Curves
        /// keep whatever the constructor put there.
        /// </summary>
        public void LoadConfig()
        {
            // A file that fails to load leaves config unchanged, since LoadConfigFromFile commits
            // only on success, though it may first show an error message. The defaults below then
            // apply.
            if(File.Exists("defaultSettings.xml") && LoadConfigFromFile("defaultSettings.xml") == configStatus.CONFIG_OK)
            {
                return;
            }
            else
            {
                // Only the fields listed here get defaults. Others, such as _XRES, _NUM_RA,
                // _POWERSAVE, _STAGE1_C1, version and measType, keep whatever they held before,
                // which is zero or empty on the first call.
                config.ufoUL._LOOPC = 1;
                config.ufoUL._SMARK = 320;
                config.ufoUL._SSPACE = 480;
                config.ufoAG._STAGE1_STATIC = 0;
                config.ufoAG._STAGE1_R1 = 31;
                config.ufoAG._STAGE1_GM1 = 11;
                config.ufoAG._STAGE2_A2 = 3;
                config.ufoAG._STAGE2_R2 = 2;
                config.ufoAG._PTRIG = 10;
                config.ufoAG._PTRIG_LOW = 31;
                config.ufoAG._PTRIG_HIGH = 31;
                config.ufoTX._P_STRENGTH = 65535;
                config.calcSettings._SRATE = 0;
                config.calcSettings._MAXVEL = 0;
                config.calcSettings._LEN_SENSOR1 = 0;
                config.calcSettings._LEN_SENSOR2 = 0;
                config.calcSettings._CONFIGURATION = 0;
                config.calcSettings._FILTER_DELAY = 0;
                config.mechanical._LEN = 0.118;
                config.mechanical._DIA = 0.010;
                config.mechanical._DSOS = 0.0;
                config.mechanical._DZC = 0.0;
                config.mechanical._MIN_TT = 0.0;
                config.mechanical._MAX_TT = 0.0;
                config.graph._SAMPLEFREQ = 2;
                config.graph._YTTRANGE = 500e-6;
                config.graph._YVELRANGE = 4;
                config.graph._YVOLRANGE = 500e-9;

                // With no usable file the debug state is cleared, as LoadConfigFromFile also does
                // when the debugstate element is absent.
                _DEBUGSTATE = 0;
            }
        }

            


        // load settings from xmlfile
        public configStatus LoadConfigFromFile(string fileName)
        {
            // is it a xmlfile?
            if (!fileName.ToLower().EndsWith(".xml"))
            {
                // The extension check ignores case, so "Settings.XML" passes. Any other ending
                // shows a message and returns COM_ERROR before the file is opened.
                MessageBox.Show("Filename not ok");
                return configStatus.COM_ERROR;
            }

            // Works all-or-nothing. Every value is first read into a local seeded from the current
            // config, and config, version, measType and _DEBUGSTATE are written only after all
            // parsing and range checks pass, so a failure at any step leaves them untouched.
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as a DTD the file
            // refers to.
            doc.XmlResolver = null;



            ushort new_LOOPC = config.ufoUL._LOOPC;
            ushort new_SMARK = config.ufoUL._SMARK;
            ushort new_SSPACE = config.ufoUL._SSPACE;
            
            byte new_ag_r1 = config.ufoAG._STAGE1_R1;
            byte new_ag_gm1 = config.ufoAG._STAGE1_GM1;
            byte new_ag_a2 = config.ufoAG._STAGE2_A2;
            byte new_ag_r2 = config.ufoAG._STAGE2_R2;

            ushort new_ptrig = config.ufoAG._PTRIG;
            ushort new_ptrigLow = config.ufoAG._PTRIG_LOW;
            ushort new_ptrigHigh = config.ufoAG._PTRIG_HIGH;

            ushort new_P_STRENGTH = config.ufoTX._P_STRENGTH;

            double new_LEN = config.mechanical._LEN;
            double new_DIA = config.mechanical._DIA;
            double new_DSOS = config.mechanical._DSOS;
            double new_DZC = config.mechanical._DZC;

            //graph settings
            double new_YTTRANGE = config.graph._YTTRANGE;
            double new_YVELRANGE = config.graph._YVELRANGE;
            double new_YVOLRANGE = config.graph._YVOLRANGE;
            int new_SAMPLEFREQ = config.graph._SAMPLEFREQ;
            double new_XRES = config.graph._XRES;
            int new_NUM_RA = config.graph._NUM_RA;
            bool new_POWERSAVE = config.graph._POWERSAVE;

            //kcurves
            MeterClass.curveType[] curves = (MeterClass.curveType[])config.curve.Clone();
            // Array.Clone above copies the curveType structs, but their colV and colK fields still
            // point to the arrays in config. This loop clones those arrays too, so filling
            // curves[i] during parsing cannot change config.curve before the commit.
            for (int i = 0; i < MAX_NR_OF_KCURVES; i++)
            {
                curves[i].colV = (double[])curves[i].colV.Clone();
                curves[i].colK = (double[])curves[i].colK.Clone();
            }

            string new_version = version;
            int new_measType = measType;
            int new_debugstate = _DEBUGSTATE;
            
            
            // File.OpenRead sits outside the try, so a missing or locked file throws to the caller
            // instead of returning a status; LoadConfig checks File.Exists first. The using block
            // closes the stream on every return path.
            using (Stream s = File.OpenRead(fileName))
            {
                try
                {
                    // Each required element is read through SelectSingleNode, and a missing one
                    // returns null, which throws on InnerText. That error, like any Parse failure
                    // or overflow, ends in the catch below with a message and CONFIG_ERROR.
                    doc.Load(s);
                    //ufo_UL
                    new_LOOPC = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ul/loopc").InnerText);
                    if (new_LOOPC < 0 || new_LOOPC > 65535)
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    new_SMARK = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ul/smark").InnerText);
                    if (new_SMARK < 0 || new_SMARK > 65535)  
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    new_SSPACE = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ul/sspace").InnerText);
                    if (new_SSPACE < 0 || new_SSPACE > 65535)  
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    
                    //ref: r1 [4:0]
                    new_ag_r1 = byte.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/r1").InnerText);
                    // A value outside the field width given in the comment above (r1 is 0..31)
                    // returns CONFIG_ERROR at once, without a message, and the using block still
                    // closes the file.
                    if (new_ag_r1 < 0 || new_ag_r1 > 31)   
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    //ref: g1 [3:0]
                    new_ag_gm1 = byte.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/gm1").InnerText);
                    // gm1 must fit in 4 bits, so 0..15.
                    if (new_ag_gm1 < 0 || new_ag_gm1 > 15)  
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }

                    //ref: a2 [2:0]
                    new_ag_a2 = byte.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/a2").InnerText);
                    // a2 must fit in 3 bits, so 0..7.
                    if (new_ag_a2 < 0 || new_ag_a2 > 7)   
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    //ref: r2 [4:0]
                    new_ag_r2 = byte.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/r2").InnerText);
                    if (new_ag_r2 < 0 || new_ag_r2 > 31)  
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }

                    //ref: ptrig
                    new_ptrig = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/ptrig").InnerText);
                    // ptrig, ptrigLow and ptrigHigh all accept 0..31, the same range as r1 and r2.
                    if (new_ptrig < 0 || new_ptrig > 31)   
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    new_ptrigLow = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/ptrigLow").InnerText);
                    if (new_ptrigLow < 0 || new_ptrigLow > 31)   
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    new_ptrigHigh = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/ag/ptrigHigh").InnerText);
                    if (new_ptrigHigh < 0 || new_ptrigHigh > 31)  
                    { 
                        return configStatus.CONFIG_ERROR; 
                    }
                    

                    //mechanical params
                    new_LEN = double.Parse(doc.SelectSingleNode("Parameters/configParams/mechanical/len").InnerText);
                    // The mechanical and graph values are parsed with the current culture,
                    // matching SaveConfigToFile, which writes them with ToString in the current
                    // culture. A file written under a culture with a comma decimal separator
                    // therefore loads only under such a culture.
                    new_DIA = double.Parse(doc.SelectSingleNode("Parameters/configParams/mechanical/dia").InnerText);
                    new_DSOS = double.Parse(doc.SelectSingleNode("Parameters/configParams/mechanical/dsos").InnerText);
                    new_DZC = double.Parse(doc.SelectSingleNode("Parameters/configParams/mechanical/dzc").InnerText);

                    //graph settings
                    new_YTTRANGE = double.Parse(doc.SelectSingleNode("Parameters/graphSettings/yTTrange").InnerText);
                    new_YVELRANGE = double.Parse(doc.SelectSingleNode("Parameters/graphSettings/yVelRange").InnerText);
                    new_YVOLRANGE = double.Parse(doc.SelectSingleNode("Parameters/graphSettings/yVolRange").InnerText);
                    new_SAMPLEFREQ = int.Parse(doc.SelectSingleNode("Parameters/graphSettings/sampleFreq").InnerText);
                    new_XRES = double.Parse(doc.SelectSingleNode("Parameters/graphSettings/xres").InnerText);
                    new_NUM_RA = int.Parse(doc.SelectSingleNode("Parameters/graphSettings/num_ra").InnerText);
                    // bool.Parse accepts True or False in any letter case, which covers the "True"
                    // and "False" that SaveConfigToFile writes.
                    new_POWERSAVE = bool.Parse(doc.SelectSingleNode("Parameters/graphSettings/powersave").InnerText);

                    // Optional elements: when absent, the TX strength, version and measurement
                    // mode keep their current values, while a missing debugstate resets the debug
                    // state to 0.
                    if (doc.SelectSingleNode("Parameters/asicParams/tx/pconfig") != null)
                    {
                        new_P_STRENGTH = ushort.Parse(doc.SelectSingleNode("Parameters/asicParams/tx/pconfig").InnerText);
                    }
                    if (doc.SelectSingleNode("Parameters/configFileVersion") != null)
                    {
                        new_version = doc.SelectSingleNode("Parameters/configFileVersion").InnerText;
                    }
                    if (doc.SelectSingleNode("Parameters/measurementMode") != null)
                    {
                        new_measType = int.Parse(doc.SelectSingleNode("Parameters/measurementMode").InnerText);
                    }
                    if (doc.SelectSingleNode("Parameters/debugstate") != null)
                    {
                        new_debugstate = int.Parse(doc.SelectSingleNode("Parameters/debugstate").InnerText);
                    }
                    else
                    {
                        new_debugstate = 0;
                    }
                    
                    
                    
                    //kcurves
                    for (int i = 0; i < MAX_NR_OF_KCURVES; i++)
                    {
                        // The kcurveN element itself is required. Its child count is the L element
                        // plus the V and K rows, so m, the number of complete V/K pairs, is
                        // floor((count - 1) / 2). A file from SaveConfigToFile has 1 + 28 + 28 =
                        // 57 children, giving m = 28.
                        XmlNodeList nl = doc.SelectSingleNode("Parameters/kcurves/kcurve" + i).ChildNodes;
                        System.Diagnostics.Debug.WriteLine("Antal noder: " + (nl.Count));

                        curves[i].L = ushort.Parse(doc.SelectSingleNode("Parameters/kcurves/kcurve" + i + "/L").InnerText);

                        int m = (int)Math.Floor((nl.Count - 1) / 2.0);
                        // L above 28 is rejected, as is an L larger than the number of row pairs
                        // present. Example: L = 7 with only V0..V5 and K0..K5 gives 13 children,
                        // so m = 6 and the result is CONFIG_ERROR.
                        if (curves[i].L <= MAX_ROWS_IN_KCURVE)
                        {
                            if (m < curves[i].L)
                            {
                                return configStatus.CONFIG_ERROR;
                            }
                            // Rows are read by element name, V0..V(L-1) and K0..K(L-1), whatever
                            // their order in the file. Rows from L to 27 are cleared so the
                            // padding stays zero.
                            for (int j = 0; j < curves[i].L; j++)
                            {
                                curves[i].colV[j] = double.Parse(doc.SelectSingleNode("Parameters/kcurves/kcurve" + i + "/V" + j).InnerText);
                                curves[i].colK[j] = double.Parse(doc.SelectSingleNode("Parameters/kcurves/kcurve" + i + "/K" + j).InnerText);
                            }
                            for (int j = curves[i].L; j < MAX_ROWS_IN_KCURVE; j++)
                            {
                                curves[i].colV[j] = 0.0;
                                curves[i].colK[j] = 0.0;
                            }
                        }
                        else
                        {
                            return configStatus.CONFIG_ERROR;
                        }
                    }
                    
                }
                catch (Exception exp)
                {
                    System.Windows.Forms.MessageBox.Show("Could not read one or more of the values " +
                        "in the config-file. Values not updated.\n Error mess: " + exp.Message,
                        "Values not read", System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Hand);

                    return configStatus.CONFIG_ERROR;
                }

                // Commit phase, reached only when every read above succeeded. The two
                // pre-measurement delays are cleared on each successful load, whatever they held.
                config.ufoUL._LOOPC = new_LOOPC;
                config.ufoUL._SMARK = new_SMARK;
                config.ufoUL._SSPACE = new_SSPACE;
                config.ufoUL._PRE_MEAS_DELAY_0 = 0;  //not global any more
                config.ufoUL._PRE_MEAS_DELAY_1 = 0;  //not global any more

                config.ufoAG._STAGE1_R1 = new_ag_r1;
                config.ufoAG._STAGE1_GM1 = new_ag_gm1;
                config.ufoAG._STAGE2_A2 = new_ag_a2;
                config.ufoAG._STAGE2_R2 = new_ag_r2;
                config.ufoAG._PTRIG = new_ptrig;
                config.ufoAG._PTRIG_LOW = new_ptrigLow;
                config.ufoAG._PTRIG_HIGH = new_ptrigHigh;

                config.ufoTX._P_STRENGTH = new_P_STRENGTH;

                config.mechanical._LEN = new_LEN;
                config.mechanical._DIA = new_DIA;
                config.mechanical._DSOS = new_DSOS;
                config.mechanical._DZC = new_DZC;

                config.graph._YTTRANGE = new_YTTRANGE;
                config.graph._YVELRANGE = new_YVELRANGE;
                config.graph._YVOLRANGE = new_YVOLRANGE;
                config.graph._SAMPLEFREQ = new_SAMPLEFREQ;
                config.graph._XRES = new_XRES;
                config.graph._NUM_RA = new_NUM_RA;
                config.graph._POWERSAVE = new_POWERSAVE;

                version = new_version;
                measType = new_measType;
                _DEBUGSTATE = new_debugstate;

                // Curve values are copied element by element into the existing arrays, so
                // config.curve[i].colV and colK keep the same array references.
                for (int i = 0; i < MAX_NR_OF_KCURVES; i++)
                {
                    config.curve[i].L = curves[i].L;
                    for (int j = 0; j < MAX_ROWS_IN_KCURVE; j++)
                    {
                        config.curve[i].colV[j] = curves[i].colV[j];
                        config.curve[i].colK[j] = curves[i].colK[j];
                    }
                }
                
                s.Close();
                
                return configStatus.CONFIG_OK;
            }
        } // end public configStatus LoadConfigFromFile





        // Save settings from currently config-structure to file.
        public void SaveConfigToFile(string fileName)
        {

            // Writes the layout LoadConfigFromFile reads. Under Parameters come configFileVersion
            // and measurementMode, then asicParams (ul, ag, tx), configParams/mechanical, kcurves
            // and graphSettings. An existing file is overwritten, and since no debugstate element
            // is written, loading the file back sets the debug state to 0.
            XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("Parameters");

            writer.WriteStartElement("configFileVersion");
            writer.WriteString(this.version);
            writer.WriteEndElement();

            writer.WriteStartElement("measurementMode");
            writer.WriteString(this.measType.ToString());
            writer.WriteEndElement();

            // Write asic parameters
            writer.WriteStartElement("asicParams");
            
            writer.WriteStartElement("ul");
            writer.WriteStartElement("loopc");
            writer.WriteString(config.ufoUL._LOOPC.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("smark");
            writer.WriteString(config.ufoUL._SMARK.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("sspace");
            writer.WriteString(config.ufoUL._SSPACE.ToString());
            writer.WriteEndElement();
            // Each WriteEndElement closes the most recently opened element. This one closes ul,
            // and the sequences below close ag, tx and then asicParams.
            writer.WriteEndElement();

            writer.WriteStartElement("ag");
            writer.WriteStartElement("r1");
            writer.WriteString(config.ufoAG._STAGE1_R1.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("gm1");
            writer.WriteString(config.ufoAG._STAGE1_GM1.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("a2");
            writer.WriteString(config.ufoAG._STAGE2_A2.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("r2");
            writer.WriteString(config.ufoAG._STAGE2_R2.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ptrig");
            writer.WriteString(config.ufoAG._PTRIG.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ptrigLow");
            writer.WriteString(config.ufoAG._PTRIG_LOW.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ptrigHigh");
            writer.WriteString(config.ufoAG._PTRIG_HIGH.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();



            writer.WriteStartElement("tx");
            writer.WriteStartElement("pconfig");
            writer.WriteString(config.ufoTX._P_STRENGTH.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();

            //configParams
            writer.WriteStartElement("configParams");
            //mechanical params
            writer.WriteStartElement("mechanical");
            // Only len, dia, dsos and dzc are saved; _MIN_TT and _MAX_TT stay in memory only.
            writer.WriteStartElement("len");
            writer.WriteString(config.mechanical._LEN.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("dia");
            writer.WriteString(config.mechanical._DIA.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("dsos");
            writer.WriteString(config.mechanical._DSOS.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("dzc");
            writer.WriteString(config.mechanical._DZC.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            
            writer.WriteEndElement();

            //kcurves
            writer.WriteStartElement("kcurves");
            for(int i=0;i<MAX_NR_OF_KCURVES;i++)
            {
                // All 28 V and K rows are written whatever L is, so a saved file always holds
                // enough row pairs to pass the load check m >= L.
                writer.WriteStartElement("kcurve"+i);
                writer.WriteStartElement("L");
                writer.WriteString(config.curve[i].L.ToString());
                writer.WriteEndElement();

                for (int j = 0; j < MAX_ROWS_IN_KCURVE; j++)
                {
                    writer.WriteStartElement("V" + j);
                    // Numbers are written with the current culture, the same culture
                    // LoadConfigFromFile parses with.
                    writer.WriteString(config.curve[i].colV[j].ToString());
                    writer.WriteEndElement();
                }
                for (int j = 0; j < MAX_ROWS_IN_KCURVE; j++)
                {
                    writer.WriteStartElement("K" + j);
                    writer.WriteString(config.curve[i].colK[j].ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                

            }
            writer.WriteEndElement();
            
            //graph settings
            writer.WriteStartElement("graphSettings");
            writer.WriteStartElement("yTTrange");
            writer.WriteString( config.graph._YTTRANGE.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("yVelRange");
            writer.WriteString( config.graph._YVELRANGE.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("yVolRange");
            writer.WriteString( config.graph._YVOLRANGE.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("sampleFreq");
            writer.WriteString(config.graph._SAMPLEFREQ.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("xres");
            writer.WriteString( config.graph._XRES.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("num_ra");
            writer.WriteString(config.graph._NUM_RA.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("powersave");
            writer.WriteString(config.graph._POWERSAVE.ToString());
            writer.WriteEndElement();

            
            // Closes graphSettings, and the next call closes Parameters.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            
            writer.Close();
        }


        // config asic according to newValue parameter. 
        public configStatus ConfigAsic(string paramName, ushort newValue)
        {
            
            // Two-step exchange. The first character of the command plus CR selects a register
            // group, and the board must answer with a line starting with "Set UL", "Set AG" or
            // "Set TX" for groups 6, 7 and 8; only then is the full command written. Example:
            // "smark" with 320 writes "6" plus CR, expects "Set UL...", then writes "6 21 320"
            // plus CR.
            string configString = string.Empty;

            switch (paramName)
            {
                // The value goes into config before the port check, so config holds the new value
                // even when the method then returns COM_ERROR or the board rejects the group.
                case "loopc":
                    config.ufoUL._LOOPC = newValue;
                    configString = "6 20 " + config.ufoUL._LOOPC.ToString() + "\r";
                    break;
                case "smark":
                    config.ufoUL._SMARK = newValue;
                    configString = "6 21 " + config.ufoUL._SMARK.ToString() + "\r";
                    break;
                case "sspace":
                    config.ufoUL._SSPACE = newValue;
                    configString = "6 22 " + config.ufoUL._SSPACE.ToString() + "\r";
                    break;
                case "ptrig":
                    config.ufoAG._PTRIG = newValue;
                    configString = "7 30 " + config.ufoAG._PTRIG.ToString() + "\r";
                    break;
                case "ptrigLow":
                    config.ufoAG._PTRIG_LOW = newValue;
                    configString = "7 31 " + config.ufoAG._PTRIG_LOW.ToString() + "\r";
                    break;
                case "ptrigHigh":
                    config.ufoAG._PTRIG_HIGH = newValue;
                    configString = "7 32 " + config.ufoAG._PTRIG_HIGH.ToString() + "\r";
                    break;
                case "ag_r1":
                    // The byte fields take the low 8 bits of newValue.
                    config.ufoAG._STAGE1_R1 = (byte)newValue;
                    configString = "7 33 " + config.ufoAG._STAGE1_R1.ToString() + "\r";
                    break;
                case "ag_gm1": 
                    System.Diagnostics.Debug.WriteLine("ag_gm1 changed");
                    config.ufoAG._STAGE1_GM1 = (byte)newValue;
                    configString = "7 34 " + config.ufoAG._STAGE1_GM1.ToString() + "\r";
                    break;
                case "ag_a2":
                    config.ufoAG._STAGE2_A2 = (byte)newValue;
                    configString = "7 35 " + config.ufoAG._STAGE2_A2.ToString() + "\r";
                    break;
                case "ag_r2":
                    config.ufoAG._STAGE2_R2 = (byte)newValue;
                    configString = "7 36 " + config.ufoAG._STAGE2_R2.ToString() + "\r";
                    break;
                // sel_bp is sent without being stored in config.
                case "sel_bp":
                    configString = "7 37 " + newValue.ToString() + "\r";
                    break;
                // pstrength sends the current config._P_STRENGTH and ignores newValue.
                case "pstrength":
                    configString = "8 40 " + config.ufoTX._P_STRENGTH.ToString() + "\r";
                    break;
                // An unknown name returns CONFIG_ERROR before the port state is checked.
                default:
                    configString = string.Empty;
                    System.Diagnostics.Debug.WriteLine("Config error: empty string in configasic()");
                    return configStatus.CONFIG_ERROR;

            }
            if(!portSetupOK)
            {
                return configStatus.COM_ERROR;
            }

            if (configString == string.Empty)
            {
                System.Diagnostics.Debug.WriteLine("Config error: empty string in configasic()");
                return configStatus.CONFIG_ERROR;
            }


            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                // Old input is discarded so that the ReadLine below reads the board's answer to
                // this group selection.
                serialPort1.BaseStream.Flush();
                serialPort1.DiscardInBuffer();
                serialPort1.Write(configString.Substring(0, 1) + "\r");
                // After a 500 ms wait, ReadLine blocks for up to the ReadTimeout set when opening
                // (500 ms). If no full line arrives it throws TimeoutException, which is returned
                // as COM_ERROR.
                Thread.Sleep(500);
                string readDataStr = serialPort1.ReadLine();
                System.Diagnostics.Debug.WriteLine("StartString: " + configString.Substring(0, 1));
                System.Diagnostics.Debug.WriteLine("ReturnData: " + readDataStr);   
                // UFO UL:
                if (configString.StartsWith("6"))
                {
                    if (!readDataStr.StartsWith("Set UL"))
                        return configStatus.COM_ERROR;
                }


                if (configString.StartsWith("7"))
                {
                    if (!readDataStr.StartsWith("Set AG"))
                        return configStatus.COM_ERROR;
                }

                if (configString.StartsWith("8"))
                {
                    if (!readDataStr.StartsWith("Set TX"))
                        return configStatus.COM_ERROR;
                }
                // No reply to the full command is read here; the 100 ms pause is the only gap
                // before the caller's next command. Exceptions other than the two caught below
                // reach the caller.
                serialPort1.Write(configString);
                System.Diagnostics.Debug.WriteLine("configString: " + configString); 
                Thread.Sleep(100);

                return configStatus.CONFIG_OK;
                
            }
            catch (TimeoutException)
            {
                System.Diagnostics.Debug.WriteLine("Timeout exception when configuring ASIC: is electronics connected to PC and powered up? ");
                return configStatus.COM_ERROR;
            }
            catch (UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine("UnauthorizedAccessException when configuring ASIC");
                return configStatus.COM_ERROR;
            }


        } // end public configStatus ConfigAsic


        //Update settings params. Note that kcurves are updated elsewhere since we always want to update entire table.
        // (valuesUpdated event does not spit out row number etc...)
        public configStatus UpdateConfigSettings(string paramName, double newValue, double oldValue)
        {

            // Changes only the in-memory mechanical settings, which the speed-of-sound and
            // velocity formulas read on the next packet; nothing is sent to the board. An unknown
            // name leaves config unchanged and returns CONFIG_ERROR.
            switch (paramName)
            {
                case "DIA":
                    config.mechanical._DIA = newValue;
                    break;
                case "DSOS":
                    config.mechanical._DSOS = newValue;
                    break;
                case "DZC":
                    config.mechanical._DZC = newValue;
                    break;
                case "LEN":
                    config.mechanical._LEN = newValue;
                    break;
                case "MAX_TT":
                    config.mechanical._MAX_TT = newValue;
                    break;
                case "MIN_TT":
                    config.mechanical._MIN_TT = newValue;
                    break;
                default:
                    return configStatus.CONFIG_ERROR;
                
            }


            System.Diagnostics.Debug.WriteLine("DSOS: " + config.mechanical._DSOS.ToString());


            return configStatus.CONFIG_OK;
        } // end public configStatus UpdateConfigSettings




        /// <summary>
        /// Function to setup the ufo system
        /// </summary>
        /// <param name="type">Meas setup type</param>
        /// <returns>COM_ERROR if serialport is not setup correct, else returns CONFIG_OK</returns>
        
        public configStatus SetMeasSettings(FlowMeterClass.shiftType type, ProgressBar pbProgress)
        {
            // Builds the group-8 commands for the chosen shift type: two for TT and four for the
            // other types. Each goes through the same select-then-send exchange as ConfigAsic, but
            // here one reply line is also read after each full command.
            string[] configString;

            switch (type)
            {
                case FlowMeterClass.shiftType.TT:
                    configString = new string[2];
                    configString[0] = "8 12 65535\r";
                    configString[1] = "8 19 65535\r";
                    break;
                case FlowMeterClass.shiftType.shiftPath:
                    configString = new string[4];
                    configString[0] = "8 12 52428\r";
                    configString[1] = "8 13 13107\r";
                    configString[2] = "8 18 13107\r";
                    configString[3] = "8 19 52428\r";
                    break;
                case FlowMeterClass.shiftType.shiftPol:
                    configString = new string[4];
                    configString[0] = "8 12 8666\r";
                    configString[1] = "8 13 56869\r";
                    configString[2] = "8 18 8666\r";
                    configString[3] = "8 19 56869\r";
                    break;
                default:
                    configString = new string[1];
                    configString[0] = string.Empty;
                    break;
            }
            // The port is checked before the command list, so an unknown type reports COM_ERROR
            // when the port is not set up and CONFIG_ERROR otherwise.
            if (!portSetupOK)
            {
                return configStatus.COM_ERROR;
            }

            if (configString[0] == string.Empty)
            {
                System.Diagnostics.Debug.WriteLine("Config error: empty string in configasic()");
                return configStatus.CONFIG_ERROR;
            }


            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                int i = 1;
                foreach (string cstring in configString)
                {
                    // Progress runs 55, 60, 65, 70 for four commands. The bar's range must include
                    // these, because setting Value outside Minimum..Maximum throws
                    // ArgumentOutOfRangeException, which is not caught here.
                    pbProgress.Value = 50+5*i;
                    i++;

                    
                    serialPort1.DiscardInBuffer();
                    serialPort1.Write(cstring.Substring(0, 1) + "\r");
                    serialPort1.BaseStream.Flush();
                    System.Diagnostics.Debug.WriteLine("configString: " + cstring.Substring(0, 1) + "\r"); 
                    Thread.Sleep(500);

                    string readDataStr = serialPort1.ReadLine();
                    System.Diagnostics.Debug.WriteLine("returnData: " + readDataStr);


                    // UFO AG
                    if (cstring.StartsWith("7"))
                    {
                        if (!readDataStr.StartsWith("Set AG"))
                            return configStatus.COM_ERROR;
                    }

                    if (cstring.StartsWith("8"))
                    {
                        if (!readDataStr.StartsWith("Set TX"))
                            return configStatus.COM_ERROR;
                    }

                    serialPort1.Write(cstring);
                    serialPort1.BaseStream.Flush();
                    System.Diagnostics.Debug.WriteLine("configString: " + cstring + "\r");
                    // The reply to the full command is read and discarded. A timeout here returns
                    // COM_ERROR and leaves the remaining commands unsent.
                    readDataStr = serialPort1.ReadLine();
                    Thread.Sleep(500);
                }
                return configStatus.CONFIG_OK;

            }
            catch (TimeoutException)
            {
                System.Diagnostics.Debug.WriteLine("Timeout exception when configuring ASIC: is electronics connected to PC and powered up? ");
                return configStatus.COM_ERROR;
            }
            catch (UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine("UnauthorizedAccessException when configuring ASIC");
                return configStatus.COM_ERROR;
            }
        } // end public configStatus SetMeasSettings





        // Update config settings for current measurement (based on active tab)
        /// <summary>
        /// Function to set UFO flowmeter to measure a given measurement type
        /// </summary>
        /// <param name="autoAGC">True for autogain, false for fixed/manual gain</param>
        /// <param name="outputType">Select what should be reported from the UFO: Only TT of flowrate and filtered TT</param>
        /// <param name="measType">The measurement type: TT (2-path), shiftPath (2-path) or shiftPol (4-path)</param>
        /// <param name="usePowerSave">Should power save be used or not</param>
        public void SetMeasSettings(bool autoAGC, UserControl_meas.OutputDataType outputType, FlowMeterClass.shiftType measType, bool usePowerSave)
        {
            // Only chooses command strings; nothing is sent. Calc packets carry no amplitude or HF
            // constant, so for CALCDATA both are zeroed, and GetAmp and GetHfConst report 0
            // instead of values kept from an earlier raw stream.
            if (outputType == UserControl_meas.OutputDataType.CALCDATA)
            {
                _AMP = 0;
                hfconst = 0;
            }
            // The start string depends on all four inputs. The leading letter is n with power save
            // and m without, the trailing digit is 2, 4 or 8 for RAWDATA, UFODATA and CALCDATA,
            // and the middle number depends on the shift type and autoAGC. An outputType outside
            // these three leaves the start string unchanged, and a shift type outside the three
            // cases leaves every string unchanged.
            switch (measType)
            {
                case FlowMeterClass.shiftType.TT:
                    if (autoAGC)
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 4208 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 4208 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "n 4208 8\r"; }
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 6000 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 6000 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 6000 8\r"; }
                        }
                    }
                    else
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 4192 2\r"; }
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 4192 4\r"; }
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) {startMeasString = "n 4192 8\r"; }
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 4460 2\r"; }
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 4460 4\r"; }
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 4460 8\r"; }
                        }
                    }
                    //AGC same for all states
                    doAGCup = "1 4100\r";//set U2
                    doAGCdown = "1 4104\r"; //clear U1;
                    //HFC same for all states
                    doHFCstring = "2 4096\r";
                    break;

                case FlowMeterClass.shiftType.shiftPath:
                    if (autoAGC)
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 8304 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 8304 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) {startMeasString = "n 8304 8\r";}
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 10096 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 10096 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 10096 8\r"; }
                        }
                    }
                    else
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 8288 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 8288 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "n 8288 8\r"; }
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 8556 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 8556 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 8556 8\r";}
                        }
                    }
                    //AGC same for all states
                    doAGCup = "1 8196\r"; //clear u2 & set u1
                    doAGCdown = "1 8200\r"; //clear u1 & clear u2
                    //HFC same for all states
                    doHFCstring = "2 8192\r";
                    break;

                case FlowMeterClass.shiftType.shiftPol:
                    if (autoAGC)
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 16496 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 16496 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) {startMeasString = "n 16496 8\r";}
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 18288 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 18288 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 18288 8\r"; }
                        }
                    }
                    else
                    {
                        if (usePowerSave)
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "n 16480 2\r";}
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "n 16480 4\r";}
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "n 16480 8\r"; }
                        }
                        else
                        {
                            if (outputType == UserControl_meas.OutputDataType.RAWDATA) { startMeasString = "m 16748 2\r"; }
                            if (outputType == UserControl_meas.OutputDataType.UFODATA) { startMeasString = "m 16748 4\r"; }
                            if (outputType == UserControl_meas.OutputDataType.CALCDATA) { startMeasString = "m 16748 8\r"; }
                        }
                    }
                    //AGC same for all states
                    doAGCup = "1 16388\r"; //clear u2 a1/2 & set u1
                    doAGCdown = "1 16396\r"; //clear u1 a3/4 & clear u2
                    //HFC same for all states
                    doHFCstring = "2 16384\r";
                    break;

            }



        } // end public setMeasSettings



        // Sets com port and baudrate
        public int SetComConfig(string cPort, string bRate)
        {
            // Only stores the settings; OpenSerialConnection opens the port later. The rate is
            // assigned after the name, so a non-numeric rate throws FormatException to the caller
            // with comPort already changed.
            comPort = cPort;
            baudRate = int.Parse(bRate);
            return 0;

        } // end public setCommConfig





        // Opens serial port
        public int OpenSerialConnection()
        {

            // Returns 0 when the board answered the probe and 1, with a message, when settings are
            // missing or any exception occurs. It returns 2 when a line arrived that does not
            // start with HFC; in that case the port stays open and portSetupOK is not set.
            if (comPort == string.Empty)
            {
                MessageBox.Show("ComPort not set");
                return 1;
            }
            if (baudRate == 0)
            {
                MessageBox.Show("BaudRate not set");
                return 1;
            }




            try
            {
                // An open port is closed first, because SerialPort does not allow PortName to
                // change while the port is open.
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
                serialPort1.PortName = comPort;
                serialPort1.BaudRate = baudRate;
                serialPort1.Parity = Parity.None;
                serialPort1.DataBits = 8;
                serialPort1.StopBits = StopBits.One;
                serialPort1.Handshake = Handshake.None;
                serialPort1.DtrEnable = true;
                serialPort1.RtsEnable = true;
                // DataReceived fires as soon as one byte is waiting.
                serialPort1.ReceivedBytesThreshold = 1;
                // These 500 ms timeouts govern every later ReadLine and Write in the command
                // methods.
                serialPort1.ReadTimeout = 500;
                serialPort1.WriteTimeout = 500;
                // ASCII applies to the string Write and ReadLine calls; DataReceivedMeter reads
                // raw bytes and is not affected by it.
                serialPort1.Encoding = Encoding.ASCII;
                serialPort1.Open();
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();

                // Probe command: "2" plus CR, which must be answered by a line starting with HFC.
                serialPort1.Write("2\r");
                serialPort1.BaseStream.Flush();

                string portRead =  serialPort1.ReadLine();
                if (!portRead.StartsWith("HFC"))
                {
                    return 2;
                }
                    

                Thread.Sleep(100);

               

                portSetupOK=true;
            }
            catch (TimeoutException)
            {
                MessageBox.Show("Error when connecting to electronics board.\n - Is electronics boards powered up?\n - Is the correct COM-port used? ", "Timeout exception");
                return 1;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Error when connecting to electronics board.\n - Is electronics boards powered up?\n - Is the correct COM-port used? ", "Timeout exception");
                return 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show("Connection error: " + exp.ToString());
                return 1;
            }



            return 0;
        } // end public int openSerialConnection


        public int OpenDebugSerialConnection()
        {

            // Same port setup as OpenSerialConnection, but with no probe: portSetupOK becomes true
            // as soon as the port opens, whether or not a board answers.
            if (comPort == string.Empty)
            {
                MessageBox.Show("ComPort not set");
                return 1;
            }
            if (baudRate == 0)
            {
                MessageBox.Show("BaudRate not set");
                return 1;
            }




            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
                serialPort1.PortName = comPort;
                serialPort1.BaudRate = baudRate;
                serialPort1.Parity = Parity.None;
                serialPort1.DataBits = 8;
                serialPort1.StopBits = StopBits.One;
                serialPort1.Handshake = Handshake.None;
                serialPort1.DtrEnable = true;
                serialPort1.RtsEnable = true;
                serialPort1.ReceivedBytesThreshold = 1;
                serialPort1.ReadTimeout = 500;
                serialPort1.WriteTimeout = 500;
                serialPort1.Encoding = Encoding.ASCII;
                serialPort1.Open();
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                Thread.Sleep(100);

                
                portSetupOK=true;
            }
            catch (TimeoutException)
            {
                MessageBox.Show("Error when connecting to electronics board.\n - Is electronics boards powered up?\n - Is the correct COM-port used? ", "Timeout exception");
                return 1;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Error when connecting to electronics board.\n - Is electronics boards powered up?\n - Is the correct COM-port used? ", "Timeout exception");
                return 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show("Connection error: " + exp.ToString());
                return 1;
            }



            return 0;
        } // end public int OpenDebugSerialConnection


        // do AGC by one increment in given direction. Up=4, down=8. 
        public configStatus doAutoAGC(int direction)
        {
            // Sends one AGC step, chosen by comparing direction with rawdataClass.DATA_DIR_UP and
            // DATA_DIR_DOWN. The full command goes out without a group-select step, then the
            // board's reply line is read and the current r1 and gm1 settings are taken from it
            // into config.
            string configString = string.Empty;

            

            switch (direction)
            {
                case rawdataClass.DATA_DIR_UP: //direction up
                    configString = doAGCup;
                    break;

                case rawdataClass.DATA_DIR_DOWN: //direction down
                    configString = doAGCdown;
                    break;

                default:
                    configString = string.Empty;
                    break;
            }
            // Unlike the other command methods, this one shows a message box when the port is not
            // set up. An unknown direction gives CONFIG_ERROR only after that check.
            if (!portSetupOK)
            {
                MessageBox.Show("Com port not setup ok");
                return configStatus.COM_ERROR;
            }

            if (configString == string.Empty)
            {
                return configStatus.CONFIG_ERROR;
            }

         

            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.DiscardInBuffer();
                serialPort1.Write(configString);
                serialPort1.BaseStream.Flush();
                System.Diagnostics.Debug.WriteLine("configString: " + configString); //ok

                string readDataStr = serialPort1.ReadLine();
                char[] charSeparators = new char[] { ' ', '(' };

                string[] result;
                // The reply is split on spaces and '('. A token such as r1=12, gives 12 once the
                // comma is trimmed, and gm1=5) gives 5 once the parenthesis is trimmed. A value
                // that byte.Parse rejects throws an exception that is not caught here.
                result = readDataStr.Split(charSeparators);
                foreach (string s in result)
                {
                    System.Diagnostics.Debug.WriteLine("ReadString: "+s);
                    if (s.StartsWith("r1"))
                    {
                        string[] substrings = s.Split('=');
                        config.ufoAG._STAGE1_R1 = byte.Parse(substrings[1].TrimEnd(','));
                    }
                    if (s.StartsWith("gm1"))
                    {
                        string[] substrings = s.Split('=');
                        config.ufoAG._STAGE1_GM1 = byte.Parse(substrings[1].TrimEnd(')'));
                    }
                }

                Thread.Sleep(100);

                return configStatus.CONFIG_OK;

            }
            catch (TimeoutException)
            {
                MessageBox.Show("Timeout exception when doing AGC: is electronics connected to PC and powered up? ");
                return configStatus.COM_ERROR;
            }
            catch (UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine("UnauthorizedAccessException when configuring ASIC");
                return configStatus.COM_ERROR;
            }
            
        } // end public doAutoAGC()





        // do HFC and read back the hf constant
        double hfconst = 0;

        /// <summary>
        /// Sends the HFC command chosen by SetMeasSettings, reads one reply line and stores the
        /// parsed HF constant in hfconst, which GetHfConst returns. Raw packets also overwrite
        /// hfconst, so whichever comes last wins.
        /// </summary>
        public configStatus DoHFC()
        {

            if (!portSetupOK)
            {
                return configStatus.COM_ERROR;
            }

           

            try
            {
                if (!serialPort1.IsOpen)
                {
                    serialPort1.Open();
                }
                serialPort1.DiscardInBuffer();
                serialPort1.Write(doHFCstring);
                serialPort1.BaseStream.Flush();
                    
                string readDataStr = serialPort1.ReadLine();
                string[] result;
                //string output from unit
                //can be both: "max (64)  hfConst = 106200\r" and "max (64)  hfConst = 106200"
                //soi removed the "\r" from the split-string to avoid failed conversion to double
                char[] charSeparators = new char[] { '\t' };

                
                // The line is split on tabs, and a field beginning with hfConst is split on spaces
                // and '='. Example: "hfConst = 106200" gives hfConst, two empty strings and
                // 106200, so index 3 holds the number. With no such field hfconst keeps its value
                // and the result is still CONFIG_OK; a parse failure returns CONFIG_ERROR.
                result = readDataStr.Split(charSeparators);
                foreach (string s in result)
                {
                    if(s.StartsWith("hfConst"))
                    {
                        char[] charSeparators2 = new char[] { ' ', '=' };
                        string[] substrings = s.Split(charSeparators2);
                        hfconst = double.Parse(substrings[3].TrimEnd('\r'));
                    }
                }

                
                

                return configStatus.CONFIG_OK;

            }
            catch (TimeoutException)
            {
                return configStatus.COM_ERROR;
            }
            catch (UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine("UnauthorizedAccessException when configuring ASIC");
                return configStatus.COM_ERROR;
            }
            catch (Exception exp)
            {
                System.Diagnostics.Debug.WriteLine("Exception when doing HFC: " + exp.Message);
                return configStatus.CONFIG_ERROR;
            }

        } // end public doHFC()




        // set new samplerate. Note that the power save -option is used in cmd structure.
        public configStatus SetSampleRate(uint sampleRate, bool powerSave)
        {
            // Builds "9 2 N" with power save and "9 1 N" without, each ending in CR; for example,
            // rate 5 with power save gives "9 2 5". Power save allows rates 0..7 only, and a
            // higher rate is rejected before the port is checked. config.graph._SAMPLEFREQ is not
            // changed here.
            string configString = "9 ";
            if (powerSave)
            {
                if (sampleRate > 7)
                {
                    System.Diagnostics.Debug.WriteLine("PowerSave selected, samplerate>7");
                    return configStatus.CONFIG_ERROR;
                }

                configString += "2 " + sampleRate.ToString() + "\r";
            }
            else
            {
                configString += "1 " + sampleRate.ToString() + "\r";
            }

            if (!portSetupOK)
            {
                return configStatus.COM_ERROR;
            }
            else
            {
                try
                {
                    if (!serialPort1.IsOpen)
                    {
                        serialPort1.Open();
                    }

                    serialPort1.Write(configString);
                    serialPort1.BaseStream.Flush();
                    System.Diagnostics.Debug.WriteLine("configString: " + configString);
                    // The reply line is read and discarded; a timeout returns COM_ERROR.
                    serialPort1.ReadLine();

                    return configStatus.CONFIG_OK;

                }
                catch (TimeoutException)
                {
                    return configStatus.COM_ERROR;
                }
                catch (UnauthorizedAccessException)
                {
                    System.Diagnostics.Debug.WriteLine("UnauthorizedAccessException when configuring ASIC");
                    return configStatus.COM_ERROR;
                }
                catch (IOException)
                {
                    return configStatus.COM_ERROR;
                }
            }


        } // end public setSampleRate



        /// <summary>
        /// Prepares the output decoders, reopens the port, hooks up DataReceivedMeter and the
        /// watchdog, and sends the start string chosen by SetMeasSettings. Returns 1 with a message
        /// on any exception and 0 otherwise, including when masterStartIssued skips all of it.
        /// </summary>
        public int startMeasurement(bool powerSave)
        {
            string dir = "./result";

            System.Diagnostics.Debug.WriteLine("In startMeasurement- method");
            try
            {

                
                if (!masterStartIssued)
                {
                    // rawdataClass gets LOOPC from config and a cclk value of 16000000.
                    int loopc = config.ufoUL._LOOPC;
                    int cclk = 16000000;

                    string datetime;


                    // Folder names use a two-digit year, month and day, then hour and minute, so
                    // two starts in the same minute share the same raw_ and calc_ paths.
                    datetime = string.Format("{0:yyMMdd_HHmm}", DateTime.Now);
                    // directory
                    Directory.CreateDirectory(dir);
                    this.rawdata = new rawdataClass(loopc, cclk, dir + Path.DirectorySeparatorChar + "raw_" + datetime + Path.DirectorySeparatorChar + "rawdata", 0,false);
                    this.calcdata = new calcdataClass(dir + Path.DirectorySeparatorChar + "calc_" + datetime + Path.DirectorySeparatorChar + "rawdata", 0);

                    // Closing and reopening discards whatever the port still held before the
                    // stream starts. If the port was never configured, Open throws and the method
                    // returns 1.
                    serialPort1.Close();
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // Each start adds one DataReceived and one Elapsed subscription, and
                    // stopMeasurement removes one of each. Starts and stops therefore have to be
                    // paired to keep each handler attached only once.
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(DataReceivedMeter);


                    Thread.Sleep(100);
                    
                        serialPort1.Write(_startMeasString);
                        serialPort1.BaseStream.Flush();
                        for (int i = 0; i < _startMeasString.Length; i++)
                        {
                            System.Diagnostics.Debug.WriteLine("startTT[" + i + "]: " + _startMeasString[i]);
                        }

                    _ERRORSTATE = 0;
                    timeOutTimer.Elapsed += new ElapsedEventHandler(timeOutTimer_Elapsed);
                    // Integer arithmetic: SAMPLEFREQ 2 gives 1500 ms and 4 gives 1250 ms. This
                    // runs after the start string was written, so a SAMPLEFREQ of 0 throws here
                    // while the board is already streaming.
                    timeOutTimer.Interval = 1000 + 1000 / config.graph._SAMPLEFREQ;
                    timeOutTimer.Start();
                    System.Diagnostics.Debug.WriteLine("timeInterval: " + timeOutTimer.Interval.ToString());

                    

                    System.Diagnostics.Debug.WriteLine("comport: " + serialPort1.PortName + ", baud rate: " + serialPort1.BaudRate);
                    
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Something wrong in startMeasurement \n Ex: " + exp);
                return 1;
            }
            return 0;
        } // end public int startMeasurement(

        public int startDebugMeasurement()
        {
            // Sets up the same listening as startMeasurement, with LOOPC fixed at 1, but writes
            // nothing to the board.
            string dir = "./result";

            System.Diagnostics.Debug.WriteLine("In startMeasurement- method");
            try
            {


                if (!masterStartIssued)
                {
                    int loopc = 1;
                    int cclk = 16000000;

                    string datetime;


                    datetime = string.Format("{0:yyMMdd_HHmm}", DateTime.Now);
                    // directory
                    Directory.CreateDirectory(dir);
                    this.rawdata = new rawdataClass(loopc, cclk, dir + Path.DirectorySeparatorChar + "raw_" + datetime + Path.DirectorySeparatorChar + "rawdata", 0,false);
                    this.calcdata = new calcdataClass(dir + Path.DirectorySeparatorChar + "calc_" + datetime + Path.DirectorySeparatorChar + "rawdata", 0);

                    serialPort1.Close();
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(DataReceivedMeter);


                    Thread.Sleep(100);

                    _ERRORSTATE = 0;
                    timeOutTimer.Elapsed += new ElapsedEventHandler(timeOutTimer_Elapsed);
                    timeOutTimer.Interval = 1000 + 1000 / config.graph._SAMPLEFREQ;
                    timeOutTimer.Start();
                    System.Diagnostics.Debug.WriteLine("timeInterval: " + timeOutTimer.Interval.ToString());



                    System.Diagnostics.Debug.WriteLine("comport: " + serialPort1.PortName + ", baud rate: " + serialPort1.BaudRate);

                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Something wrong in startMeasurement \n Ex: " + exp);
                return 1;
            }
            return 0;
        } // end public int startDebugMeasurement(







        /// <summary>
        /// Timeout function for communication with UFO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timeOutTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread after each interval without a packet, since the timer
            // repeats by default. It overwrites any other state with 0x02, which stays until
            // errorState is assigned or a later out-of-sequence raw packet turns it into 0x03.
            System.Diagnostics.Debug.WriteLine("timeout");
            _ERRORSTATE = 0x02;
        } // end void timeOutTimer_Elapsed


  

        /// <summary>
        /// Received bytes not yet consumed by the parser. The list persists across events, so a
        /// packet split over several reads is still assembled.
        /// </summary>
        List<byte> byteList = new List<byte>();
        // The bytes of an unfinished frame before this index were scanned, and their doubled DLEs
        // collapsed, by an earlier call.
        int scanIndex = 0;
        /// <summary>
        /// Payloads cut from complete, checked frames, waiting to be decoded in the second half of
        /// DataReceivedMeter.
        /// </summary>
        Queue<byte[]> parsedQueue = new Queue<byte[]>();

        /// <summary>
        /// Last non-zero volume flow passed to calculateAccVol, which uses it in place of a reading
        /// of exactly 0.
        /// </summary>
        double lastVol = 0;


        enum parserStateEnum { IDLE, STX_missing, STX_found }

        /// <summary>
        /// Parser state kept between events: IDLE while looking for DLE STX, and STX_found while
        /// collecting the body up to DLE ETX.
        /// </summary>
        parserStateEnum parserState = parserStateEnum.IDLE;

        

        /// <summary>
        /// main thread for communication with UFO
        /// </summary>
        /// <param name="sender">Object from which the function is called</param>
        /// <param name="e"></param>
        private void DataReceivedMeter(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the SerialPort's secondary thread for each DataReceived event, so
            // DataReceivedEvent subscribers are called on that thread too. It appends the waiting
            // bytes to byteList, cuts out as many frames as are complete, then decodes each queued
            // payload and updates the measured values.
            byte[] buf;
            buf = new byte[serialPort1.ReadBufferSize + 1];
            int len=0;
            System.Diagnostics.Debug.WriteLine("In DataReceivedMeter");

            //read all avaliable bytes
            try
            {

                // A read error shows a message and returns before parsing, leaving earlier bytes
                // and the parser state for the next event.
                len = serialPort1.Read(buf, 0, serialPort1.BytesToRead);
                for (int i = 0; i < len; i++)
                {
                    byteList.Add(buf[i]);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error when reading from meter: " + exp.ToString());
                return;

            }

            //parser
            try
            {
                bool parseCompleted = false;

                while(!parseCompleted)
                {
                    // Fewer than two bytes cannot hold a DLE pair, so parsing waits for more data.
                    if (byteList.Count < 2)
                    {
                        parseCompleted = true;
                    }
                    else if(parserState == parserStateEnum.IDLE)
                    {
                        // Looks for DLE STX with at least one byte after it, since i stops at
                        // Count - 3. The pair and everything before it are removed; when no pair
                        // is found, the bytes stay and are searched again from the start on the
                        // next event.
                        for (int i = 0; i < byteList.Count - 2; i++)
                        {
                            if (byteList[i] == ASCII_DLE && byteList[i + 1] == ASCII_STX)
                            {
                                byteList.RemoveRange(0, i + 2);
                                parserState = parserStateEnum.STX_found;
                                break;
                            }
                        }
                        if(parserState != parserStateEnum.STX_found)
                        {
                            parserState = parserStateEnum.IDLE;
                            parseCompleted = true;
                        }
                    }
                    else if(parserState == parserStateEnum.STX_found)
                    {
                        // Resumes at scanIndex, so bytes already scanned and DLEs already
                        // collapsed are not processed again. i stops before the last byte, so a
                        // trailing DLE waits for the byte that follows it.
                        for (int i = scanIndex; i < byteList.Count - 1; i++)
                        {
                            scanIndex = i + 1;
                            if (byteList[i] == ASCII_DLE && byteList[i + 1] == ASCII_DLE)
                            {
                                System.Diagnostics.Debug.WriteLine("info: (parse), double DLE found");
                                // Removing the first DLE leaves the second one at index i as data,
                                // and the next pass starts at i + 1, so that DLE cannot pair with
                                // the byte after it. Example: 05 10 10 03 becomes 05 10 03, and
                                // the 10 03 is not taken as the end.
                                byteList.RemoveRange(i, 1);
                            }
                            else if (byteList[i] == ASCII_DLE && byteList[i + 1] == ASCII_ETX)
                            {
                                parserState = parserStateEnum.IDLE;
                                scanIndex = 0;

                                // The first byte after DLE STX must equal the index of the closing
                                // DLE, which is the number of bytes before it. Example: a frame
                                // whose DLE ETX starts at index 9 needs 9 as its first byte. A
                                // mismatch drops the frame up to and including DLE ETX.
                                if (i != byteList[0])
                                {
                                    System.Diagnostics.Debug.WriteLine("ERROR: parse, len not correct");
                                    byteList.RemoveRange(0, i + 2);
                                    break;
                                }

                                Crc16 checker = new Crc16();
                                // The frame is dropped unless the Crc16 check over the bytes
                                // before the DLE ETX returns 0.
                                if (checker.ComputeChecksum_ibm(byteList.ToArray(), 0, i) != 0)
                                {
                                    byteList.RemoveRange(0, i + 2);
                                    break;
                                }

                                // The first two bytes are left out, and the i - 2 bytes from index
                                // 2 up to just before the DLE form the payload; for i = 9 that is
                                // 7 bytes. Once the frame is removed the state is IDLE, so the
                                // while loop looks for another frame in the remaining bytes.
                                byte[] tempBuf = new byte[i - 2];
                                Array.Copy(byteList.ToArray(), 2, tempBuf, 0, i-2);

                                parsedQueue.Enqueue(tempBuf);

                                byteList.RemoveRange(0, i + 2);
                                break;
                                
                            }

                        }
                        // No DLE ETX yet, so the parser stays in STX_found and waits for more
                        // bytes.
                        if(parserState != parserStateEnum.IDLE)
                        {
                            parseCompleted = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Parser exceptions are only logged; decoding below still runs on frames already
                // queued.
                System.Diagnostics.Debug.WriteLine("ERROR: parser: " + exp.ToString());
            }

            try
            {
                if (parsedQueue.Count == 0)
                {
                    return;
                }
                else
                {
                    while(parsedQueue.Count>0)
                    {
                        List<byte> msg = new List<byte>(100);
                        // msg[0] is the packet type byte that chooses the decoder.
                        msg.AddRange(parsedQueue.Dequeue());



                        //parse message
                        switch (msg[0])
                        {
                            // Raw packets are decoded by rawdata. If no start method has run,
                            // rawdata is null and the exception ends this loop; frames still
                            // queued are decoded on the next event.
                            case 0:     // raw only
                            case rawdataClass.DATA_TYPE_UFODATA:  // raw with filtered flow
                            case rawdataClass.DATA_TYPE_RAWDATA:  // raw with flow
                                rawdata.Value = msg;

                                _CURRENTPACKAGE = rawdata.NR;
                                _TTUP = 1e6 * rawdata.ttud;
                                _TTDOWN = 1e6 * rawdata.ttdu;
                                // Speed of sound c = 2 LEN / (tup + tdown - 2 DSOS), with times in
                                // seconds. Example: LEN 0.118 m, both times 79.5 us and DSOS 0
                                // give 0.236 / 159e-6, about 1484.3 m/s.
                                _SOS = 2.0 * config.mechanical._LEN / (_TTUP * 1e-6 + _TTDOWN * 1e-6 - 2.0 * config.mechanical._DSOS);
                                // Temperature is set before calculateVelocity, which reads _TEMP
                                // to look up curve 1.
                                _TEMP = getTemp(_SOS);
                                _VEL = calculateVelocity(_TTUP*1e-6,_TTDOWN*1e-6);
                                // In mm/s mode _VEL is divided by 1000, so calculateVolumetric
                                // always multiplies the area in square metres by a velocity in
                                // m/s.
                                if (velocityScaleIndex == (int)velocityScale.mmPerS)
                                {
                                    _VOL = calculateVolumetric(_VEL/1000);
                                }
                                else
                                {
                                    _VOL = calculateVolumetric(_VEL);
                                }


                                _AMP = rawdata.amp;
                                hfconst = rawdata.hfConst;
                                
                                // A packet counts as in sequence when the counter rose by exactly
                                // 1, wrapped from 255 to 0, or nothing has been accumulated yet.
                                // The byte difference is computed as an int, so 0 - 255 gives
                                // -255, which is why the wrap needs its own test.
                                if( (_CURRENTPACKAGE - _LASTPACKAGE) == 1 ||     
                                    (_LASTPACKAGE == 255 && _CURRENTPACKAGE == 0)||
                                    (_ACCVOL == 0))
                                {
                                    // One sample period of flow is added. A watchdog state of 0x02
                                    // is kept, while 0x01 and 0x03 are cleared.
                                    _ACCVOL = calculateAccVol(_ACCVOL, _VOL, 1);
                                    if (_ERRORSTATE != 0x02)
                                    {
                                        _ERRORSTATE = 0x00;
                                    }
                                }
                                else
                                {
                                    // Out of sequence, the missed periods are counted with
                                    // wrap-around. Example: last 250 and current 3 give (255 -
                                    // 250) + 3 + 1 = 9 periods. A repeated counter gives 0, so
                                    // nothing is added, but the state is still flagged.
                                    int deltaPackages = 0;
                                    if (_CURRENTPACKAGE < _LASTPACKAGE)
                                    {
                                        deltaPackages = (255 - _LASTPACKAGE) + _CURRENTPACKAGE + 1;
                                    }
                                    else if (_CURRENTPACKAGE == _LASTPACKAGE)
                                    {
                                    }
                                    else
                                    {
                                        deltaPackages = _CURRENTPACKAGE - _LASTPACKAGE;

                                    }

                                    if (deltaPackages != 0)
                                    {
                                        _ACCVOL = calculateAccVol(_ACCVOL, _VOL, deltaPackages);
                                    }

                                    // 0x03 marks a gap after a timeout, and 0x01 a gap on its own.
                                    if (_ERRORSTATE == 0x02)
                                    {
                                        _ERRORSTATE = 0x03;
                                    }
                                    else
                                    {
                                        _ERRORSTATE = 0x01;
                                    }
                                }
                                
                                _LASTPACKAGE = _CURRENTPACKAGE;


                                // Stop followed by Start restarts the countdown, so the watchdog
                                // fires only after a full interval with no raw or calc packet.
                                timeOutTimer.Stop();
                                timeOutTimer.Start();

                                // Raised once per decoded packet. The event args carry no data, so
                                // subscribers read the values through the properties.
                                OnDataReceivedEvent(new MyDataReceivedEventArgs());

                                break;

                            // Calc packets: dst 6 carries the up time and dst 7 the down time.
                            // Derived values are computed only on dst 7, using the up time from
                            // the latest dst 6. The accumulated volume, counters, amplitude and HF
                            // constant are not updated here, and the event is raised for every
                            // calc packet, whatever its dst.
                            case 0x9D: 
                            case 0x9E:
                                calcdata.Value = msg;
                                byte temp_dest = calcdata.dst;
                                
                                System.Diagnostics.Debug.WriteLine("CALCVAR in packet (id = " + calcdata.id + " ) ");

                                if (temp_dest == 6)
                                {
                                    _TTUP = calcdata.val*1e6;

                                                             
                                }
                                else if( temp_dest == 7)
                                {
                                    
                                    _TTDOWN = calcdata.val*1e6;
                                    _SOS = 2.0 * config.mechanical._LEN / (_TTUP * 1e-6 + _TTDOWN * 1e-6 - 2.0 * config.mechanical._DSOS);
                                    _TEMP = getTemp(_SOS);
                                    _VEL = calculateVelocity(_TTUP * 1e-6, _TTDOWN * 1e-6);
                                    // As in the raw branch, _VEL is scaled back to m/s in mm/s
                                    // mode before the volume conversion.
                                    _VOL = calculateVolumetric(velocityScaleIndex == (int)velocityScale.mmPerS ? _VEL / 1000 : _VEL);
                                }

                                timeOutTimer.Stop();
                                timeOutTimer.Start();

                                OnDataReceivedEvent(new MyDataReceivedEventArgs());

                                break;

                            default:

                                // Unknown types are logged and skipped without restarting the
                                // watchdog or raising the event.
                                System.Diagnostics.Debug.WriteLine("parse: unknown [" + msg[0].ToString() + "]"); 
                                break;
                        }

                    }
                    

                }
            }
            catch (Exception exp)
            {
                // A decoding error loses the current payload, and the remaining payloads stay in
                // the queue for the next event.
                System.Diagnostics.Debug.WriteLine("parsequeue error: " + exp.ToString());
            }

        } // end private void DataReceivedMeter(





        /// <summary>
        /// Stops measurement and closes serial connection.
        /// </summary>
        /// <returns></returns>
        public int stopMeasurement()
        {
            // The timer is stopped and the handlers removed before the sleep, so no further packets
            // are parsed while the port closes. rawdata is closed only if the port was open.
            timeOutTimer.Stop();
            timeOutTimer.Elapsed -= new ElapsedEventHandler(timeOutTimer_Elapsed);
            serialPort1.DataReceived -= new SerialDataReceivedEventHandler(DataReceivedMeter);

            Thread.Sleep(500);
            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
                rawdata.Close();
            }
            

            // portSetupOK stays true, so later command methods reopen the port themselves.
            return 0;
        } //end public int stopMeasurement()
        #endregion



        #region propertyGets
                /// <summary>
                /// Browsable(false) keeps these properties out of a PropertyGrid. They read and
                /// write config directly, with no range check and nothing sent to the board,
                /// whereas ConfigAsic also sends the new value to the board.
                /// </summary>
                [BrowsableAttribute(false)]
        public ushort LoopC
        {
            get { return config.ufoUL._LOOPC; }
            set { config.ufoUL._LOOPC = value; }
        }

        [BrowsableAttribute(false)]
        public ushort Smark
        {
            get { return config.ufoUL._SMARK; }
            set { config.ufoUL._SMARK = value; }
        }


        [BrowsableAttribute(false)]
        public ushort SSpace
        {
            get { return config.ufoUL._SSPACE; }
            set { config.ufoUL._SSPACE = value; }
        }


        [BrowsableAttribute(false)]
        public ushort ptrig
        {
            get { return config.ufoAG._PTRIG; }
            set { config.ufoAG._PTRIG = value; }
        }


        [BrowsableAttribute(false)]
        public ushort ptrigLow
        {
            get { return config.ufoAG._PTRIG_LOW; }
            set { config.ufoAG._PTRIG_LOW = value; }
        }


        [BrowsableAttribute(false)]
        public ushort ptrigHigh
        {
            get { return config.ufoAG._PTRIG_HIGH; }
            set { config.ufoAG._PTRIG_HIGH = value; }
        }


        [BrowsableAttribute(false)]
        public byte R1
        {
            get { return config.ufoAG._STAGE1_R1; }
            set { config.ufoAG._STAGE1_R1 = value; }
        }


        [BrowsableAttribute(false)]
        public byte Gm1
        {
            get { return config.ufoAG._STAGE1_GM1; }
            set { config.ufoAG._STAGE1_GM1 = value; }
        }


        [BrowsableAttribute(false)]
        public byte A2
        {
            get { return config.ufoAG._STAGE2_A2; }
            set { config.ufoAG._STAGE2_A2 = value; }
        }


        [BrowsableAttribute(false)]
        public byte R2
        {
            get { return config.ufoAG._STAGE2_R2; }
            set { config.ufoAG._STAGE2_R2 = value; }
        }


        
        
        /// <summary>
        /// Stored with the graph settings in the XML file. The start command's power-save choice
        /// comes from the usePowerSave argument of SetMeasSettings, not from this value.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool powerSave
        {
            get { return config.graph._POWERSAVE; }
            set { config.graph._POWERSAVE = value; }
        }
        

        /// <summary>
        /// Temperature that getTemp interpolated from the last speed of sound.
        /// </summary>
        [BrowsableAttribute(false)]
        public double temp
        {
            get { return _TEMP; }
        }

        public double GetAmp()
        {
            return _AMP;
        }

        /// <summary>
        /// Holds the value from the last raw packet or DoHFC, whichever came last, and is zero
        /// after SetMeasSettings with CALCDATA.
        /// </summary>
        public double GetHfConst()
        {
            return hfconst;
        }

        /// <summary>
        /// Transit times in microseconds, as DataReceivedMeter stores them.
        /// </summary>
        [BrowsableAttribute(false)]
        public double ttup
        {
            get { return _TTUP; }
        }


        [BrowsableAttribute(false)]
        public double ttdown
        {
            get { return _TTDOWN; }
        }


        /// <summary>
        /// Velocity in the unit chosen by updateVelScale, after the K correction.
        /// </summary>
        [BrowsableAttribute(false)]
        public double vel
        {
            get { return _VEL; }
        }

        /// <summary>
        /// Volume flow in the unit chosen by updateVolFlowScale.
        /// </summary>
        [BrowsableAttribute(false)]
        public double vol
        {
            get { return _VOL; }
        }

        /// <summary>
        /// The setter lets callers reset the total. Setting 0 also makes the next raw packet count
        /// as in sequence and add a single period.
        /// </summary>
        [BrowsableAttribute(false)]
        public double accVol
        {
            get { return _ACCVOL; }
            set { _ACCVOL = value; }
        }



        /// <summary>
        /// Counter of the last raw packet, 255 before any has arrived.
        /// </summary>
        [BrowsableAttribute(false)]
        public byte currentPackage
        {
            get { return _CURRENTPACKAGE; }
        }


        /// <summary>
        /// The setter ignores value: any assignment clears the state to 0, as the start methods
        /// also do.
        /// </summary>
        [BrowsableAttribute(false)]
        public ushort errorState
        {
            get { return _ERRORSTATE; }
            set { _ERRORSTATE = 0; }
        }

        /// <summary>
        /// Read from the optional debugstate element, and 0 when that element is absent or
        /// LoadConfig used its defaults. It has no setter and is not saved.
        /// </summary>
        int _DEBUGSTATE = 0;
        [BrowsableAttribute(false)]
        public int debugState
        {
            get { return _DEBUGSTATE; }
        }

        #region graph settings



        /// <summary>
        /// Graph settings are stored in config and saved in graphSettings; they do not affect the
        /// board.
        /// </summary>
        [BrowsableAttribute(false)]
        public double yTTrange
        {
            get { return config.graph._YTTRANGE; }
            set { config.graph._YTTRANGE = value; }
        }



        [BrowsableAttribute(false)]
        public double yVelRange
        {
            get { return config.graph._YVELRANGE; }
            set { config.graph._YVELRANGE = value; }
        }

        [BrowsableAttribute(false)]
        public double yVolRange
        {
            get { return config.graph._YVOLRANGE; }
            set { config.graph._YVOLRANGE = value; }
        }

        /// <summary>
        /// Changing the rate here changes the accumulation step at once, but the watchdog interval
        /// only at the next start. It is not sent to the board; SetSampleRate does that separately.
        /// </summary>
        [BrowsableAttribute(false)]
        public int sampleFreq
        {
            get { return config.graph._SAMPLEFREQ; }
            set { config.graph._SAMPLEFREQ = value; }
        }

        [BrowsableAttribute(false)]
        public double xres
        {
            get { return config.graph._XRES; }
            set { config.graph._XRES = value; }
        }

        [BrowsableAttribute(false)]
        public int num_ra
        {
            get { return config.graph._NUM_RA; }
            set { config.graph._NUM_RA = value; }
        }
        #endregion

        /// <summary>
        /// Write-only: SetMeasSettings sets the start command through it, and startMeasurement
        /// sends it.
        /// </summary>
        [BrowsableAttribute(false)]
        public string startMeasString
        {            
            set { _startMeasString = value; }
        }


        [BrowsableAttribute(false)]
        public int measurementType
        {
            get { return measType; }
            set { measType = value; }
        }



        #endregion

        #region kurvevalues
        /// <summary>
        /// Stores one cell of a k-curve (colNr 0 for x, 1 for K) and grows L to cover that row. It
        /// shrinks L when the edit leaves a run of all-zero rows at the end. A tabNr above 2 or a
        /// rowNr above 27 throws IndexOutOfRangeException to the caller.
        /// </summary>
        public void SetKurveValue(double dblVal, int tabNr, int colNr, int rowNr)
        {
            System.Diagnostics.Debug.WriteLine("TabNr: " + tabNr);
            System.Diagnostics.Debug.WriteLine("ColNr: " + colNr);
            System.Diagnostics.Debug.WriteLine("RowNr: " + rowNr);
            // Example: writing row 9 while L is 7 makes L 10, leaving rows 7 and 8 as zero pairs
            // inside the curve. L grows even when colNr is neither 0 nor 1.
            if (rowNr >= config.curve[tabNr].L) config.curve[tabNr].L = (ushort)(rowNr + 1);
            switch (colNr)
            {
                case 0:
                    config.curve[tabNr].colV[rowNr] = dblVal;
                    break;
                case 1:
                    config.curve[tabNr].colK[rowNr] = dblVal;
                    break;
            }
            // Shrinking is tried only when a cell is set to exactly 0 and the other cell of that
            // row is 0 too.
            if (dblVal == 0.0)
            {
                double otherVal = 0;
                switch (colNr)
                {
                    case 0:
                        otherVal = config.curve[tabNr].colK[rowNr];
                        break;
                    case 1:
                        otherVal = config.curve[tabNr].colV[rowNr];
                        break;
                }
                if (otherVal == 0)
                {
                    System.Diagnostics.Debug.WriteLine("Tom rad");
                    bool allempty = false;
                    // The row counts as trailing only if every row from it up to L is a zero pair;
                    // a single non-zero row keeps L unchanged.
                    for (int rownr = rowNr; rownr < config.curve[tabNr].L; rownr++)
                    {

                        if (config.curve[tabNr].colV[rownr] == 0.0 && config.curve[tabNr].colK[rownr] == 0.0)
                        {
                            allempty = true;

                        }
                        else
                        {
                            allempty = false;
                            break;
                        }
                    }
                    if (allempty)
                    {

                        config.curve[tabNr].L = (ushort)rowNr;

                        // Walks back over earlier zero pairs too. Example: with L 5 and rows 2..4
                        // zero after an edit at row 4, L becomes 4, then 3, then 2, and row 1,
                        // which holds data, stops the walk.
                        for (int rownr = rowNr; rownr >= 0; rownr--)
                        {
                            if (config.curve[tabNr].colV[rownr] == 0.0 && config.curve[tabNr].colK[rownr] == 0.0)
                            {
                                config.curve[tabNr].L = (ushort)rownr;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            System.Diagnostics.Debug.Write("L: " + config.curve[tabNr].L);
        } // end public void setKurveValue



        /// <summary>
        /// Moves every row after rowNr up by one and clears row L, the first row past those in use.
        /// With L at 28 nothing changes, because the shift would read row L.
        /// </summary>
        public void RemoveKcurveValue(int tabNr, int rowNr)
        {
            System.Diagnostics.Debug.WriteLine("kcurve value removed");

            if (config.curve[tabNr].L < MAX_ROWS_IN_KCURVE)
            {

                for (int i = rowNr; i < config.curve[tabNr].L; i++)
                {
                    config.curve[tabNr].colV[i] = config.curve[tabNr].colV[i + 1];
                    config.curve[tabNr].colK[i] = config.curve[tabNr].colK[i + 1];
                }
                config.curve[tabNr].colV[config.curve[tabNr].L] = 0;
                config.curve[tabNr].colK[config.curve[tabNr].L] = 0;
            }
        } // end public void RemoveKcurveValue


        /// <summary>
        /// Check if kcurve x-axis is monotonically increasing. Must be to get valid K values in calculation
        /// </summary>
        /// <param name="curveNr">The kcurve number to check</param>
        /// <returns>CONFIG_OK if kcurve x-axis is monotonically increasing, otherwise CONFIG_ERROR</returns>
        public configStatus CheckKcurveValues(int curveNr)
        {

            // Requires strictly rising x values over rows 0..L-1, which getCurveValue's forward
            // search and its division by colV[j] - colV[j-1] rely on. Example: 1, 2, 2 fails at
            // row 1, while an L of 0 or 1 passes.
            for (int i = 0; i < config.curve[curveNr].L - 1; i++)
            {
                if (config.curve[curveNr].colV[i] >= config.curve[curveNr].colV[i + 1])
                    return configStatus.CONFIG_ERROR;
            }

            return configStatus.CONFIG_OK;
        }

        #endregion


        /// <summary>
        /// Updates the velocity scale based on given index
        /// </summary>
        /// <param name="index">Index of selection in combobox</param>
        public void updateVelScale(int index)
        {
            // The index is stored as given. One outside velocityScale makes calculateVelocity skip
            // both unit cases and return the uncorrected m/s value.
            this.velocityScaleIndex = index;
            System.Diagnostics.Debug.WriteLine("Velocity scale: " + Enum.GetName(typeof(velocityScale), this.velocityScaleIndex));
        }

        /// <summary>
        /// Update volume flow scale based on given index
        /// </summary>
        /// <param name="index">Index of selection in combobox</param>
        public void updateVolFlowScale(int index)
        {
            // The index is stored as given. One outside volFlowScale makes calculateVolumetric
            // return 0 and leaves calculateAccVol with a divisor of 0.
            this.volumeFlowScaleIndex = index;
            System.Diagnostics.Debug.WriteLine("Volume flow scale: " + Enum.GetName(typeof(volFlowScale), this.volumeFlowScaleIndex));
        }


        /// <summary>
        /// Uses linear interpolation to get k-value at given measured value
        /// </summary>
        /// <param name="measValue">Velocity, reynolds number or temperature</param>
        /// <param name="curveNr">The kcurve number to use</param>
        /// <returns>K-value at given velocity/reynolds number</returns>
        private double getCurveValue(double measValue, int curveNr)
        {
            // Piecewise-linear lookup. Values at or below the first x return the first K, values
            // above the last used x return the last K, and an L of 0 returns 1. Example: x 0 and
            // 10 with K 1 and 2, at value 2.5, gives j = 1 and K = 1 + (2 - 1) x 2.5 / 10 = 1.25.
            if (curveNr > MAX_NR_OF_KCURVES)
                return 0;

            double[] colV = config.curve[curveNr].colV;
            double[] colK = config.curve[curveNr].colK;
            int L = config.curve[curveNr].L;

            double kResult = 0;

            if (L > 0)
            {
                if (measValue <= colV[0])
                {
                    return colK[0];
                }
                else if (measValue > colV[L - 1])
                {
                    return colK[L - 1];
                }
                else
                {
                    // The search stops at the first x not below the value, which exists because
                    // the value is at most colV[L-1]. j is at least 1, because values at or below
                    // colV[0] have already returned.
                    int j = 0;
                    //find j
                    for (j = 0; (colV[j] < measValue); j++) { }
                    kResult = colK[j - 1] + (colK[j] - colK[j - 1]) * (measValue - colV[j - 1]) / (colV[j] - colV[j - 1]);

                    return kResult;
                }
            }

            return 1; // no K-table defined
        } // end private double getCurveValue




        /// <summary>
        /// Same interpolation as getCurveValue, over the fixed curve3 table. Example: 1484.3 m/s
        /// lies between 1482.358 and 1496.704, so the result is 20 + 5 x (1484.3 - 1482.358) /
        /// 14.346, about 20.68. Speeds below 1402.387 give 0, and speeds above 1555.147 give 74.2.
        /// </summary>
        private double getTemp( double sos)
        {
            double[] colV = curve3_sosValues;
            double[] colK = curve3_tempValues;
            int L = curve3_sosValues.Length;

            double kResult = 0;

            if (L > 0)
            {
                if (sos <= colV[0])
                {
                    return colK[0];
                }
                else if (sos > colV[L - 1])
                {
                    return colK[L - 1];
                }
                else
                {
                    int j = 0;
                    //find j
                    for (j = 0; (colV[j] < sos ); j++) { }
                    kResult = colK[j - 1] + (colK[j] - colK[j - 1]) * (sos - colV[j - 1]) / (colV[j] - colV[j - 1]);

                    return kResult;
                }
            }

            return 1; // no K-table defined

        } // end private double getTemp



        /// <summary>
        /// Calculate velocity based on measured tt-up, tt-down and settings of kcurve, mechanical settings and flow unit selection.
        /// </summary>
        /// <param name="dttup">tt up</param>
        /// <param name="dttdown">tt down</param>
        /// <returns>Flow velocity region</returns>
        private double calculateVelocity(double dttup, double dttdown)
        {
            // Velocity v = LEN / 2 x (1 / (tup - DSOS + DZC) - 1 / (tdown - DSOS - DZC)), positive
            // when the up time is shorter. Example: LEN 0.118 m, zero delays, tup 79.4 us and
            // tdown 79.6 us give 0.059 x (12594.46 - 12562.81), about 1.867 m/s. A zero time
            // returns 0 before any division.
            double flow = 0;
            double reynolds = 0;

            

            if (dttup == 0 || dttdown == 0)
            {
                return flow;
            }

            flow = (config.mechanical._LEN / 2.0) * ((1.0 / (dttup - config.mechanical._DSOS + config.mechanical._DZC)) -
                                                 (1.0 / (dttdown - config.mechanical._DSOS - config.mechanical._DZC)));

            // Reynolds number = v x DIA / the curve-1 value at the current temperature. Example
            // with the default tables at exactly 20 on curve 1: 1.867 x 0.010 / 1.004e-6, about
            // 18600.
            reynolds = flow * config.mechanical._DIA / getCurveValue(_TEMP, 1); // reynolds nr (1)

            // The K factor multiplies the m/s value, and mm/s mode then scales it by 1000. In the
            // kcurvechoice 1 lines, the curve-2 lookup reads flow before the assignment, so it
            // uses the uncorrected m/s velocity.
            switch(velocityScaleIndex)
            {
                case (int)velocityScale.mmPerS:
                    if (kcurvechoice == 0) flow = 1000 * flow * getCurveValue(reynolds, 0);
                    if (kcurvechoice == 1) flow = 1000 * flow * getCurveValue(flow, 2);
                    break;
                case (int)velocityScale.mPerS:
                    if (kcurvechoice == 0) flow = flow * getCurveValue(reynolds, 0);
                    if (kcurvechoice == 1) flow = flow * getCurveValue(flow, 2);
                    break;
            }



            return flow;
        } // end private double calculateVelocity


        /// <summary>
        /// Calculates the volumetric flow with unit specified by index 
        /// </summary>
        /// <param name="vel_re">The flow velocity</param>
        /// <returns>Volumetric flow</returns>
        private double calculateVolumetric(double vel_re)
        {
            // Flow = pipe area x velocity, scaled to the chosen unit, with the velocity in m/s.
            // Example: DIA 0.010 m gives an area of 7.854e-5 square metres, so 1 m/s is 7.854e-5
            // cubic metres per second, or about 4.712 l/min.
            double vol = 0 ;
            double area = (config.mechanical._DIA / 2) * (config.mechanical._DIA / 2) * Math.PI;
            switch(volumeFlowScaleIndex)
            {
                case (int)volFlowScale.m3perS:
                    vol = area * vel_re;
                    break;
                case (int)volFlowScale.m3perMin:
                    vol = area * vel_re * 60;
                    break;
                case (int)volFlowScale.m3perH:
                    vol = area * vel_re * 3600;
                    break;
                case (int)volFlowScale.lps:
                    vol = area * vel_re * 1000.0;
                    break;
                case (int)volFlowScale.lpm:
                    vol = area * vel_re * 1000.0 * 60;
                    break;
                case (int)volFlowScale.lph:
                    vol = area * vel_re * 1000.0 * 3600;
                    break;
            }
            return vol;
        } // end private double calculateVolumetric

        //calculates the accumulated volume
        public double calculateAccVol(double accvolIn, double vol, int timeScaleFactor)
        {
            // Adds one step of volume. divFactor converts the flow to per second, and it is
            // multiplied by dT = timeScaleFactor / SAMPLEFREQ seconds, so the total is in cubic
            // metres or litres to match the flow unit. Example: 4.712 l/min at SAMPLEFREQ 2 over
            // one step gives 4.712 x 0.5 / 60, about 0.0393 l.
            double divFactor = 0;
            switch(volumeFlowScaleIndex)
            {
                //from m3/s
                case (int)volFlowScale.m3perS:
                    divFactor = 1;
                    break;
                case (int)volFlowScale.m3perMin:
                    divFactor = 60;
                    break;
                case (int)volFlowScale.m3perH:
                    divFactor = 3600;
                    break;
                case (int)volFlowScale.lps:
                    divFactor = 1;
                    break;
                case (int)volFlowScale.lpm:
                    divFactor = 60;
                    break;
                case (int)volFlowScale.lph:
                    divFactor = 3600;
                    break;
            }
            double dT = timeScaleFactor * (1.0)/config.graph._SAMPLEFREQ;
            double accVolOut = 0;
            // A flow of exactly 0 reuses lastVol, so a zero reading continues the last non-zero
            // flow instead of adding nothing.
            if(vol==0)
            {
                accVolOut = accvolIn + lastVol * dT / divFactor;
            }
            else
            {
                accVolOut = accvolIn + vol * dT / divFactor;
                lastVol = vol;
            }

            return accVolOut;
        } // end public double calculateAccVol



        // raise the data received event
        protected virtual void OnDataReceivedEvent(MyDataReceivedEventArgs e)
        {
            // Copying the delegate first means the null check and the call use the same subscriber
            // list, even if a subscriber is removed on another thread in between.
            EventHandler<MyDataReceivedEventArgs> handler = DataReceivedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        } // end void OnDataReceivedEvent

        /// <summary>
        /// Carries no data; handlers read the values from the MeterClass that raised the event.
        /// </summary>
        public class MyDataReceivedEventArgs : EventArgs
        {
            public MyDataReceivedEventArgs()
            {
            }
        } // end class MyDataReceivedEventArgs


        public event EventHandler<MyDataReceivedEventArgs> DataReceivedEvent;

        /// <summary>
        /// The order must match the indexes passed to updateVelScale and updateVolFlowScale,
        /// because the stored indexes are compared against these values.
        /// </summary>
        enum velocityScale { mmPerS, mPerS };
        enum volFlowScale { m3perS, m3perMin, m3perH, lps, lpm, lph };
        #region prop_getsets

        /// <summary>
        /// These properties appear in a PropertyGrid under Mechanical settings, except MIN_TT and
        /// MAX_TT, which Browsable(false) hides. They write config.mechanical directly, and the
        /// next packet uses the new values.
        /// </summary>
        [CategoryAttribute("Mechanical settings"),
        BrowsableAttribute(true), 
        DescriptionAttribute("Sets LENGTH [m], double"),
        DisplayName("LEN")]
        public double mechanical_len
        {
            get { return config.mechanical._LEN; }
            set { config.mechanical._LEN = value; }
        }


        [CategoryAttribute("Mechanical settings"), 
        DisplayName("DIA"),
        DescriptionAttribute("Sets DIA [m], double")]
        public double mechanical_dia
        {
            get { return config.mechanical._DIA; }
            set { config.mechanical._DIA = value; }
        }


        [DescriptionAttribute("Sets Delay SOS [s], double"),
        CategoryAttribute("Mechanical settings"),
        DisplayName("DSOS")]
        public double mechanical_dsos
        {
            get { return config.mechanical._DSOS; }
            set { config.mechanical._DSOS = value; }
        }


        [CategoryAttribute("Mechanical settings"), 
        DisplayName("DZC"),
        DescriptionAttribute("Sets Delay ZC [s], double")]
        public double mechanical_dzc
        {
            get { return config.mechanical._DZC; }
            set { config.mechanical._DZC = value; }
        }


        [DescriptionAttribute("Sets MIN_TT [s], double"),
        DisplayName("MIN_TT"),
        CategoryAttribute("Mechanical settings"), 
        BrowsableAttribute(false)]
        public double mechanical_min_tt
        {
            get { return config.mechanical._MIN_TT; }
            set { config.mechanical._MIN_TT = value; }
        }


        [DisplayName("MAX_TT"),
        DescriptionAttribute("Sets MAX_TT [s], double"),
        CategoryAttribute("Mechanical settings"), 
        BrowsableAttribute(false)]
        public double mechanical_max_tt
        {
            get { return config.mechanical._MAX_TT; }
            set { config.mechanical._MAX_TT = value; }
        }

        #endregion



        
    } // end public class MeterClass
} // end namespace drareria
