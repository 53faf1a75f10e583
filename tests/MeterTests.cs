/*
 * Exercises FlowMeterClass directly. Tests connect it in debug mode to TestBoard.Port, where a
 * TestBoard or FrameLink supplies serial data, and wait on a semaphore that DataReceivedEvent
 * releases once per parsed reading. Expected values are derived from LEN and SOS_20: a transit
 * time over LEN at SOS_20 ± v should read back as velocity v and 20 degrees. Further tests cover
 * raw count decoding, K-curve correction and editing, accumulated volume, settings files, command
 * range checks and the graph range. Settings sit in the static MeterClass.config, which the
 * constructor reloads from defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace drareria.Tests
{
    /// <summary>FlowMeterClass as MainForm uses it, and the rules its jobs rest on.</summary>
    public class MeterTests
    {
        const double LEN = 0.118;
        /// <summary>
        /// Transit times built from this sound speed are expected to read back as 20 degrees.
        /// </summary>
        const double SOS_20 = 1482.35829856432;
        readonly FlowMeterClass meter = new FlowMeterClass();
        /// <summary>
        /// Starts at 0 and gains one count per DataReceivedEvent, so each Wait consumes exactly one
        /// reading.
        /// </summary>
        readonly SemaphoreSlim readings = new SemaphoreSlim(0);

        public MeterTests()
        {
            // Reloads the defaults so each test starts from the same static, shared config.
            meter.LoadConfig();
            meter.DataReceivedEvent += delegate { readings.Release(); };
        }

        void StartDebugMeasurement()
        {
            // Open and start both return 0 on success, and every later wait depends on the
            // measurement running.
            meter.SetComConfig(TestBoard.Port, "57600");
            Assert.Equal(0, meter.OpenDebugSerialConnection());
            Assert.Equal(0, meter.startDebugMeasurement());
        }

        void AwaitReading()
        {
            // Five seconds bound each wait, so a missing reading fails the test instead of
            // hanging.
            Assert.True(readings.Wait(5000), "no reading");
        }

        [Fact]
        public void UfodataStreamGivesTheBoardsFlowAndTemperature()
        {
            using (TestBoard board = new TestBoard("--streaming ufo --velocity 0.5"))
            {
                StartDebugMeasurement();
                AwaitReading();
                meter.stopMeasurement();
                // Times are in microseconds: 1e6 × 0.118 / (SOS_20 + 0.5) upstream, and the same
                // with − 0.5 downstream.
                Assert.Equal(1e6 * LEN / (SOS_20 + 0.5), meter.ttup, 9);
                Assert.Equal(1e6 * LEN / (SOS_20 - 0.5), meter.ttdown, 9);
                // 0.5 m/s is reported as 500 mm/s. The volume flow is v × π × 0.005², about
                // 3.927e-5 m3/s, which matches the form's 0.000039270 m3/s label.
                Assert.Equal(500.0, meter.vel, 6);
                Assert.Equal(0.5 * Math.PI * 0.005 * 0.005, meter.vol, 12);
                Assert.Equal(20.0, meter.temp, 3);
                Assert.Equal(1062000, meter.GetHfConst());
                Assert.Equal(35.4, meter.GetAmp());
                // A debug stream needs no commands from the meter.
                Assert.Empty(board.Commands);
            }
        }

        [Fact]
        public void ParserDropsFramesWithWrongLengthOrCrcAndTakesTheNext()
        {
            // CRC-16/IBM's check value; the frames below carry the program's own CRC.
            Assert.Equal(0xBB3D, new Crc16().ComputeChecksum_ibm(System.Text.Encoding.ASCII.GetBytes("123456789"), 0, 9));
            using (FrameLink link = new FrameLink())
            {
                StartDebugMeasurement();
                // NR 0x10 is sent doubled.
                link.Send(FrameLink.Frame(FrameLink.Ufodata(0x10, 80e-6, 81e-6)));
                AwaitReading();
                Assert.Equal(80.0, meter.ttup, 9);
                Assert.Equal(0x10, meter.currentPackage);

                // Incrementing byte 2 spoils the length field; flipping a bit of byte 20 spoils
                // the CRC.
                byte[] wrongLength = FrameLink.Frame(FrameLink.Ufodata(0x11, 70e-6, 71e-6));
                wrongLength[2]++;
                byte[] wrongCrc = FrameLink.Frame(FrameLink.Ufodata(0x12, 60e-6, 61e-6));
                wrongCrc[20] ^= 0x01;
                link.Send(wrongLength, wrongCrc, FrameLink.Frame(FrameLink.Ufodata(0x13, 90e-6, 91e-6)));
                AwaitReading();
                // Only the third frame gave a reading, since no second release comes within 500
                // ms.
                Assert.False(readings.Wait(500));
                meter.stopMeasurement();
                // 90e-6 s reads back as 90 us from frame 0x13.
                Assert.Equal(90.0, meter.ttup, 9);
                Assert.Equal(0x13, meter.currentPackage);
            }
        }

        [Fact]
        public void VelocityIsCorrectedByTheChosenKcurve()
        {
            // Curve 0 runs K from 1.0 at V 0 to 2.0 at V 10000; curve 2 runs from 1.0 at V 0 to
            // 1.2 at V 1.
            MeterClass.config.curve[0].L = 2;
            MeterClass.config.curve[0].colV[0] = 0;
            MeterClass.config.curve[0].colK[0] = 1.0;
            MeterClass.config.curve[0].colV[1] = 10000;
            MeterClass.config.curve[0].colK[1] = 2.0;
            MeterClass.config.curve[2].L = 2;
            MeterClass.config.curve[2].colV[0] = 0;
            MeterClass.config.curve[2].colK[0] = 1.0;
            MeterClass.config.curve[2].colV[1] = 1;
            MeterClass.config.curve[2].colK[1] = 1.2;
            // Times here are given in seconds and describe 0.5 m/s at SOS_20.
            List<byte> flow = FrameLink.Ufodata(1, LEN / (SOS_20 + 0.5), LEN / (SOS_20 - 0.5));
            using (FrameLink link = new FrameLink())
            {
                StartDebugMeasurement();
                // Reynolds number 0.5 * DIA / 1.004e-6 (curve 1 at 20 degrees) = 4980, K 1.498.
                meter.kcurvechoice = 0;
                link.Send(FrameLink.Frame(flow));
                AwaitReading();
                // 500 mm/s × 1.498 gives 749.
                Assert.Equal(749.0, meter.vel, 1);
                // Choice 1 looks up curve 2 by velocity. 0.5 m/s lies halfway between V 0 and V 1,
                // so K is 1.1 and 500 mm/s becomes 550.
                meter.kcurvechoice = 1;
                link.Send(FrameLink.Frame(flow));
                AwaitReading();
                meter.stopMeasurement();
                Assert.Equal(550.0, meter.vel, 6);
            }
        }

        [Fact]
        public void RawdataCountsDecodeToTimesWithPhaseSteps()
        {
            // Counts are divided by the 16000000 argument, so 1000 counts make 62.5 us.
            rawdataClass raw = new rawdataClass(1, 16000000, "unused", 0, false);
            List<byte> frame = new List<byte> { 0x92, 1, 7, 0, 0, 0, 0x23, 0, 0, 0 };
            uint[] words = {
                100, 0x154, 102, 0x154,                 // calibration: 1800 and 1836, hfConst 36
                1000, 110, 0x152, 100, 0x154,           // 1982 - 1800 = 182 steps
                2000, 110, 0x054, 100, 0x154 };         // 1979 - 1800 = 179 steps (phase step -1)
            foreach (uint word in words)
                frame.AddRange(BitConverter.GetBytes(word));
            raw.Value = frame;
            Assert.Equal(36, raw.hfConst);
            // Each time is the coarse count plus 2 × phase steps / hfConst, divided by 16e6: (1000
            // + 2 × 182 / 36) / 16e6.
            Assert.Equal((1000 + 2.0 * 182 / 36) / 16e6, raw.ttud, 15);
            Assert.Equal((2000 + 2.0 * 179 / 36) / 16e6, raw.ttdu, 15);
            Assert.Equal(4.64, raw.amp);

            // Phase patterns that are not in the list give no time, or with calibration no hfConst.
            frame[10 + 4 * 13] = 0;
            raw.Value = frame;
            Assert.Equal((1000 + 2.0 * 182 / 36) / 16e6, raw.ttud, 15);
            Assert.Equal(0.0, raw.ttdu);
            // Zeroing the low byte of calibration word 1 removes hfConst, and without it the first
            // time also falls to 0.
            frame[10 + 4 * 1] = 0;
            raw.Value = frame;
            Assert.Equal(0, raw.hfConst);
            Assert.Equal(0.0, raw.ttud);
        }

        [Fact]
        public void AccumulatedVolumeFollowsTheUnitsTimeBase()
        {
            // Scale 4 is the one the form tests log as lpm. Each call's expected total is stated
            // as asserted, with sampleFreq fixed at 2.
            meter.sampleFreq = 2;
            meter.updateVolFlowScale(4);
            Assert.Equal(0.5, meter.calculateAccVol(0, 60, 1), 12);
            meter.updateVolFlowScale(2);
            Assert.Equal(1.0, meter.calculateAccVol(0, 3600, 2), 12);
            Assert.Equal(1.5, meter.calculateAccVol(1.0, 0, 1), 12);
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            string file = Path.GetTempFileName() + ".xml";
            meter.R1 = 12;
            meter.mechanical_len = 0.2;
            meter.sampleFreq = 4;
            meter.measurementType = 3;
            MeterClass.config.curve[0].L = 3;
            // Save, reload the defaults (R1 back to 31), then loading the file must restore every
            // changed value.
            meter.SaveConfigToFile(file);
            meter.LoadConfig();
            Assert.Equal(31, meter.R1);
            Assert.Equal(MeterClass.configStatus.CONFIG_OK, meter.LoadConfigFromFile(file));
            Assert.Equal(12, meter.R1);
            Assert.Equal(0.2, meter.mechanical_len);
            Assert.Equal(4, meter.sampleFreq);
            Assert.Equal(3, meter.measurementType);
            Assert.Equal(3, MeterClass.config.curve[0].L);
            // Entries beyond the saved length L = 3 come back as 0.
            Assert.Equal(0.0, MeterClass.config.curve[0].colV[3]);
        }

        [Fact]
        public void LoadRefusesAnOutOfRangeValueOrALongCurveAndKeepsTheSettings()
        {
            string settings = File.ReadAllText("defaultSettings.xml");
            string badR1 = Path.GetTempFileName() + ".xml";
            // This file carries R1 40 and LEN 0.3, and the loader must refuse it.
            File.WriteAllText(badR1, settings.Replace("<r1>31</r1>", "<r1>40</r1>").Replace("<len>0.118</len>", "<len>0.3</len>"));
            string longCurve = Path.GetTempFileName() + ".xml";
            // The replacement starts at <kcurve1>, so curve 0 keeps its length while curve 1 asks
            // for 30 rows.
            int curve1 = settings.IndexOf("<kcurve1>");
            File.WriteAllText(longCurve, settings.Substring(0, curve1) + settings.Substring(curve1).Replace("<L>12</L>", "<L>30</L>"));

            string notXml = Path.GetTempFileName() + ".xml";
            // Half of the file is not well-formed XML, which gives a box as well as an error.
            File.WriteAllText(notXml, settings.Substring(0, settings.Length / 2));

            Assert.Equal(MeterClass.configStatus.CONFIG_ERROR, meter.LoadConfigFromFile(badR1));
            Assert.Equal(MeterClass.configStatus.CONFIG_ERROR, meter.LoadConfigFromFile(longCurve));
            MeterClass.configStatus status = MeterClass.configStatus.CONFIG_OK;
            Assert.StartsWith("Could not read one or more of the values", Ui.Boxes(() => status = meter.LoadConfigFromFile(notXml)).Single());
            Assert.Equal(MeterClass.configStatus.CONFIG_ERROR, status);
            // After the three refusals the defaults are unchanged: R1 31, LEN 0.118, and curve 1
            // at length 12 with index 12 empty.
            Assert.Equal(31, meter.R1);
            Assert.Equal(LEN, meter.mechanical_len);
            Assert.Equal(12, MeterClass.config.curve[1].L);
            Assert.Equal(0.0, MeterClass.config.curve[1].colV[12]);

            // A refused defaultSettings.xml gives the built-in settings.
            string home = Directory.GetCurrentDirectory();
            string dir = Path.Combine(Path.GetTempPath(), "drareria-baddefaults");
            Directory.CreateDirectory(dir);
            File.Copy(badR1, Path.Combine(dir, "defaultSettings.xml"), true);
            Directory.SetCurrentDirectory(dir);
            try
            {
                // sampleFreq is cleared first, so reading 2 back proves the built-in value was
                // applied.
                meter.sampleFreq = 0;
                meter.LoadConfig();
                Assert.Equal(2, meter.sampleFreq);
            }
            finally
            {
                Directory.SetCurrentDirectory(home);
            }
        }

        [Fact]
        public void CommandsAreRefusedBeforeReachingTheBoard()
        {
            // Range checks come before the port check. Rate 8 is refused as a config error, while
            // rate 7 passes and fails only on the unopened port. Likewise a known register reaches
            // the port check and an unknown name does not.
            Assert.Equal(MeterClass.configStatus.CONFIG_ERROR, meter.SetSampleRate(8, true));
            Assert.Equal(MeterClass.configStatus.COM_ERROR, meter.SetSampleRate(7, true));
            Assert.Equal(MeterClass.configStatus.COM_ERROR, meter.ConfigAsic("loopc", 2));
            Assert.Equal(MeterClass.configStatus.CONFIG_ERROR, meter.ConfigAsic("no such register", 2));
        }

        [Fact]
        public void KcurveLengthGrowsWithAFarRowAndShrinksOverEmptyRows()
        {
            // Row 9 lies past the 7 default rows, so L grows to 10. Writing 0 there empties rows 7
            // to 9, and L falls back to 7.
            meter.SetKurveValue(9.0, 0, 0, 9);
            Assert.Equal(10, MeterClass.config.curve[0].L);
            meter.SetKurveValue(0.0, 0, 0, 9);
            Assert.Equal(7, MeterClass.config.curve[0].L);
            MeterClass.config.curve[0].L--;
            // Removing row 2 moves the later V values down one place and leaves 0 in the freed
            // slot.
            meter.RemoveKcurveValue(0, 2);
            Assert.Equal(new double[] { 1, 2, 4, 5, 6, 7, 0 }, new List<double>(MeterClass.config.curve[0].colV).GetRange(0, 7));
        }

        [Fact]
        public void GraphWidensItsRangeOnlyWhenScalable()
        {
            GraphClass graph = new GraphClass(GraphClass.typeOfGraph.Velocity);
            Panel panel = new Panel();
            // The range is x 0 to 1000 and y −1 to 1; PlotGraph returns 0 while all points fit.
            graph.SetResolution(0, 1000, -1, 1, panel);
            Assert.Equal(0, graph.PlotGraph(panel, new double[] { 0, 10 }, new double[] { 0.5, 0.6 }, Color.Orchid, false));
            double[] fixedY = { 0.6, 5.0 };
            // With the last argument true, y values are clipped into range in the caller's array
            // (5.0 becomes 1.0) and nothing rescales.
            Assert.Equal(0, graph.PlotGraph(panel, new double[] { 10, 20 }, fixedY, Color.Orchid, true));
            Assert.Equal(1.0, fixedY[1]);
            // With it false, an out-of-range point returns 1 and Ymax widens to that value times
            // 1.00001: 3.0 here, then 5.0.
            Assert.Equal(1, graph.PlotGraph(panel, new double[] { 10, 20 }, new double[] { 0.6, 3.0 }, Color.Orchid, false));
            Assert.Equal(3.0 * 1.00001, graph.GetYmax(), 12);
            Assert.Equal(1, graph.PlotGraph(panel, new double[] { 20, 30, 40 }, new double[] { 0.6, 0.6, 5.0 }, Color.Orchid, false));
            Assert.Equal(5.0 * 1.00001, graph.GetYmax(), 12);
        }
    }
}
