/*
 * Drives MainForm through its own click and change handlers, with a fresh, shown form for each
 * test and a TestBoard in a using block wherever a COM port is needed. Settings live in the static
 * MeterClass.config, so K-curve grid edits are checked there rather than on the form. Board tests
 * call OpenPort first, which puts TestBoard.Port into the port list before opening it. Measure
 * wraps a whole start, pump and stop run, and deletes the result folder first so exactly one
 * result file can be read afterwards. Two tests switch the working directory to load a different
 * defaultSettings.xml and restore it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace drareria.Tests
{
    /// <summary>The jobs that live in MainForm, run through its own handlers.</summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// DebugStateShowsStreamedValuesWithoutCommands replaces this form, so Dispose reaches
        /// whichever form is current.
        /// </summary>
        MainForm form;

        public MainFormTests()
        {
            Ui.Boxes(() => form = new MainForm());
            // Tests read Visible and switch tabs, so the form has to be shown and not only
            // constructed.
            form.Show();
            Ui.Pump(200);
        }

        public void Dispose()
        {
            Ui.Boxes(() => form.Dispose());
        }

        /// <summary>
        /// Callers must already hold a live TestBoard. The port is added to the list by hand
        /// because ComboBox.SelectedItem ignores a value that is not among its items. Opening must
        /// then yield exactly "COM-port open".
        /// </summary>
        void OpenPort()
        {
            ComboBox ports = Ui.Get<ComboBox>(form, "cbbCOMport");
            ports.Items.Add(TestBoard.Port);
            ports.SelectedItem = TestBoard.Port;
            Assert.Equal(new[] { "COM-port open" }, Ui.Boxes(() => form.BtnOpenComClick(null, null)));
        }

        [Fact]
        public void StartShowsWizardSettingsAndCurves()
        {
            Assert.Equal("Do measurement type 1", form.uc_step1.Controls.Find("cbbSelection", true)[0].Text);
            Assert.Equal("defaultSettings.xml", Ui.Get<TextBox>(form, "tbComments").Text);
            // Each grid has one more row than its curve length (7, 12 and 8 in the next test)
            // because of the DataGridView new row.
            Assert.Equal(new[] { 8, 13, 9 }, form.dgvKcurve.Select(grid => grid.RowCount));
            Assert.IsType<FlowMeterClass>(Ui.Get<PropertyGrid>(form, "pgMeterSettings").SelectedObject);
        }

        [Fact]
        public void KcurveTabsKeepTheirRowsAndEditsFollowTheCurve()
        {
            TabControl tabs = Ui.Get<TabControl>(form, "tcKcurve");
            // Visiting tabs 1 to 3 in turn, with a pump after each, must leave every curve at its
            // loaded length.
            for (int i = 1; i <= 3; i++)
            {
                tabs.SelectedIndex = i;
                Ui.Pump(100);
            }
            Assert.Equal(new[] { 7, 12, 8 }, MeterClass.config.curve.Select(curve => (int)curve.L));

            DataGridView grid = form.dgvKcurve[2];
            // The cell text uses a comma, and the test expects it to land as 2.5 in curve 2's K
            // column at row 0.
            grid[1, 0].Value = "2,5";
            Assert.Equal(2.5, MeterClass.config.curve[2].colK[0]);

            // Deleting row 3 of the 8-row curve drops L to 7, shifts the later V values up so that
            // 0.4 sits at index 3, and clears index 7.
            grid.Rows.RemoveAt(3);
            Assert.Equal(7, MeterClass.config.curve[2].L);
            Assert.Equal(0.4, MeterClass.config.curve[2].colV[3]);
            Assert.Equal(0.0, MeterClass.config.curve[2].colV[7]);

            // Typing into the new row through the editing control, as a user would, appends at
            // index 7 and brings L back to 8.
            grid.CurrentCell = grid[0, grid.NewRowIndex];
            grid.BeginEdit(false);
            grid.EditingControl.Text = "1.2";
            grid.EndEdit();
            Ui.Pump(200);
            Assert.Equal(8, MeterClass.config.curve[2].L);
            Assert.Equal(1.2, MeterClass.config.curve[2].colV[7]);
            // Row 7 now exists, so its K cell edits the same slot.
            grid.CurrentCell = grid[1, 7];
            grid.BeginEdit(false);
            grid.EditingControl.Text = "1.5";
            grid.EndEdit();
            Assert.Equal(1.5, MeterClass.config.curve[2].colK[7]);
            // Only curve 2 changed; curves 0 and 1 keep lengths 7 and 12.
            Assert.Equal(new[] { 7, 12 }, MeterClass.config.curve.Take(2).Select(curve => (int)curve.L));

            // A V of 5 in row 1 breaks ascending order. The error appears only when the
            // measurement tab is entered, and the test first adds tabInfo to tabControl1 so that
            // index 1 exists.
            grid[0, 1].Value = "5";
            TabControl main = Ui.Get<TabControl>(form, "tabControl1");
            main.TabPages.Add(Ui.Get<TabPage>(form, "tabInfo"));
            Assert.StartsWith("Error in K-curve 2. \nValues in V-column has to be written in ascending order.",
                Ui.Boxes(() => main.SelectedIndex = 1).First());
        }

        [Fact]
        public void DebugStateShowsStreamedValuesWithoutCommands()
        {
            // Builds a temp folder holding the default settings with a debugstate element of 2
            // inserted after measurementMode. That folder then becomes the working directory, so a
            // new form loads the copy.
            string home = Directory.GetCurrentDirectory();
            string dir = Path.Combine(Path.GetTempPath(), "drareria-debugstate");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "defaultSettings.xml"), File.ReadAllText("defaultSettings.xml")
                .Replace("<measurementMode>1</measurementMode>", "<measurementMode>1</measurementMode><debugstate>2</debugstate>"));
            Directory.SetCurrentDirectory(dir);
            try
            {
                // The constructor's form has already loaded the normal settings, so it is replaced
                // with one that reads the copy.
                Ui.Boxes(() => form.Dispose());
                Ui.Boxes(() => form = new MainForm());
                form.Show();
                Assert.Equal(2, Ui.Get<TabControl>(form, "tabControl1").TabCount);
                Measure("--streaming calc --velocity 0.5", board =>
                {
                    Assert.Equal("500.00 mm/s", Text("lbVel"));
                    Assert.Equal("0.000039270 m3/s", Text("lbVol"));
                    // In this state the streamed values reach the labels while no command is sent
                    // to the board.
                    Assert.Empty(board.Commands);
                });
            }
            finally
            {
                // Restored in finally because the working directory is process-wide and other
                // tests read defaultSettings.xml relative to it.
                Directory.SetCurrentDirectory(home);
            }
        }

        [Fact]
        public void OpenPortProbesTheBoard()
        {
            using (TestBoard board = new TestBoard())
            {
                OpenPort();
                // Opening the port sends exactly one command, "2".
                Assert.Equal(new[] { "2" }, board.Commands);
            }
        }

        [Fact]
        public void WizardSendsTheMeasurementTypeAndOpensTheMeasurementTab()
        {
            using (TestBoard board = new TestBoard())
            {
                OpenPort();
                // The first Next only moves past step 1. The second sends the measurement type and
                // must show no box.
                form.BtnUcNextClick(null, null);
                Assert.Empty(Ui.Boxes(() => form.BtnUcNextClick(null, null)));
                Assert.Contains("6 20 1", board.Commands);
                // The last four commands must be exactly this sequence, in this order.
                Assert.Equal(new[] { "8", "8 12 65535", "8", "8 19 65535" }, board.Commands.Skip(board.Commands.Length - 4));
                // A third Next leaves the wizard and selects the measurement tab.
                form.BtnUcNextClick(null, null);
                Assert.Same(Ui.Get<TabPage>(form, "tabInfo"), Ui.Get<TabControl>(form, "tabControl1").SelectedTab);
            }
        }

        [Fact]
        public void WizardOnAStreamingBoardReportsCommunicationError()
        {
            using (TestBoard board = new TestBoard("--streaming raw"))
            {
                Ui.Boxes(() => form.BtnOpenComClick(null, null));
                form.BtnUcNextClick(null, null);
                // The second Next must yield exactly one box starting with "Communication error".
                // The panel still holds step 1, so the wizard did not advance.
                string box = Ui.Boxes(() => form.BtnUcNextClick(null, null)).Single();
                Assert.StartsWith("Communication error", box);
                Assert.Contains(form.uc_step1, Ui.Get<Panel>(form, "userControlPanel").Controls.Cast<Control>());
            }
        }

        /// <summary>
        /// Runs one measurement on a fresh board with the given options. It starts, pumps for 2.5 s
        /// so readings arrive, and runs the check while the board still streams. It then stops and
        /// requires the single box about breaking the power.
        /// </summary>
        void Measure(string options, Action<TestBoard> whileMeasuring)
        {
            using (TestBoard board = new TestBoard(options))
            {
                OpenPort();
                // Old results are removed so callers can read the run's file with
                // Directory.GetFiles("result").Single().
                if (Directory.Exists("result"))
                    Directory.Delete("result", true);
                // SelectedItem is set to the int 2, so the combo box items must be ints for this
                // to select anything.
                Ui.Get<ComboBox>(form, "tbSampleFreq").SelectedItem = 2;
                form.BtnStartMeasClick(null, null);
                Ui.Pump(2500);
                whileMeasuring(board);
                Assert.Equal(new[] { "Break the power to the electronics board" }, Ui.Boxes(() => form.BtnStopMeasClick(null, null)));
            }
        }

        string Text(string label)
        {
            return Ui.Get<Label>(form, label).Text;
        }

        [Fact]
        public void MeasurementShowsTheBoardsFlowAndWritesTheResultFile()
        {
            // Two comment lines; the result file is expected to hold the second one as its own
            // line prefixed with %.
            Ui.Get<TextBox>(form, "tbComments").Text = "first\nsecond";
            Measure("--velocity 0.5 --temperature 20", board =>
            {
                // Labels show the board's values rounded: times in us, velocity in mm/s (0.5 m/s
                // gives 500.00 mm/s) and volume flow in m3/s.
                Assert.Equal("79.576046 us", Text("lbTTUpValue"));
                Assert.Equal("79.629746 us", Text("lbTTDownValue"));
                Assert.Equal("500.00 mm/s", Text("lbVel"));
                Assert.Equal("0.000039270 m3/s", Text("lbVol"));
                Assert.Equal("20.000 °C", Text("lbTempValue"));
                Assert.StartsWith("0.0000", Text("lbAccVol"));
            });
            string[] lines = File.ReadAllLines(Directory.GetFiles("result").Single());
            // The first line of the result file records LEN from the settings.
            Assert.Equal("%LEN=0.118", lines[0]);
            Assert.Contains("%second", lines);
            string[] readings = lines.Where(line => line.Length > 0 && !line.StartsWith("%")).ToArray();
            // Lines without a % prefix are readings. The range allows for timing spread over the
            // 2.5 s run.
            Assert.InRange(readings.Length, 3, 7);
            // Column 8 of a tab-separated reading holds the unrounded velocity behind the 500.00
            // mm/s label.
            Assert.Equal("499.9992731334790", readings[0].Split('\t')[8]);

            // With the board gone each start fails with a box and opens no result file.
            Directory.Delete("result", true);
            // Directory.GetFiles throws on a missing folder, so the final assertion also requires
            // the failed starts to leave an empty result folder.
            for (int i = 0; i < 2; i++)
                Assert.StartsWith("Something wrong in startMeasurement", Ui.Boxes(() => form.BtnStartMeasClick(null, null)).Single());
            Assert.Empty(Directory.GetFiles("result"));
        }

        [Fact]
        public void UnitChangesRescaleValuesAndAreLogged()
        {
            Measure("--velocity 0.5 --temperature 20", board =>
            {
                // The range box (0.004) and the unit suffix change at once. The number in lbVol
                // rescales only on the next reading, hence the pump.
                Ui.Get<RadioButton>(form, "rbVel1").Checked = true;
                Ui.Get<RadioButton>(form, "rbVolFlow4").Checked = true;
                Assert.Equal(0.004m, Ui.Get<NumericUpDown>(form, "numVelRange").Value);
                Assert.Equal("0.000039270 lpm", Text("lbVol"));
                Ui.Pump(1200);
                Assert.Equal("0.5000 m/s", Text("lbVel"));
                // 0.000039270 m3/s × 1000 l/m3 × 60 s/min gives 2.356 l/min.
                Assert.Equal("2.356191065 lpmin", Text("lbVol"));
                Assert.EndsWith(" l", Text("lbAccVol"));
            });
            string result = File.ReadAllText(Directory.GetFiles("result").Single());
            // Each unit change is written to the result file as a note prefixed with %.
            Assert.Contains("%Velocity scale changed to m/s", result);
            Assert.Contains("%Volume flow scale changed to lpm", result);
        }

        [Fact]
        public void TroubleshootingTakesValuesFromTheBoard()
        {
            ComboBox agcPage = (ComboBox)form.uc_agc.Controls.Find("cbbAGCsetting", true)[0];
            // With no board, CheckDirection is expected to map AGC setting items 0, 1 and 2 to 0,
            // 4 and 8.
            Assert.Equal(new[] { 0, 4, 8 }, agcPage.Items.Cast<object>().Select((item, i) =>
            {
                agcPage.SelectedIndex = i;
                return form.uc_agc.CheckDirection();
            }));
            using (TestBoard board = new TestBoard())
            {
                OpenPort();
                ComboBox direction = Ui.Get<ComboBox>(form, "cbbAgcDirection");
                ComboBox selBp = Ui.Get<ComboBox>(form, "cbbSelBp");
                // Index 0 of the direction box counts as no choice and is refused with a prompt.
                direction.SelectedIndex = 0;
                Assert.Equal(new[] { "Choose direction for AGC" }, Ui.Boxes(() => form.BtnAGCClick(null, null)));
                direction.SelectedIndex = 1;
                Assert.Equal(new[] { "r1: 21\ngm1: 5" }, Ui.Boxes(() => form.BtnAGCClick(null, null)));
                Assert.Equal(new[] { "Hfconst: 1062000" }, Ui.Boxes(() => form.BtnHFCClick(null, null)));
                // The sel_bp handler reports index 0 as an error; index 2 succeeds, and its
                // command is the last one sent.
                selBp.SelectedIndex = 0;
                Assert.Equal(new[] { "Error when setting sel_bp" }, Ui.Boxes(() => form.BtnSelBpClick(null, null)));
                selBp.SelectedIndex = 2;
                Assert.Equal(new[] { "Sel_bp set" }, Ui.Boxes(() => form.BtnSelBpClick(null, null)));
                Assert.Equal("7 37 4", board.Commands.Last());
            }
        }

        [Fact]
        public void ZeroFlowCalibrationSetsDzcAndDsos()
        {
            using (TestBoard board = new TestBoard("--velocity 0.01 --temperature 25"))
            {
                OpenPort();
                form.BtnUcNextClick(null, null);
                // With time setting 1, the calibration is expected to finish within the 1.5 s
                // pump.
                Ui.Get<NumericUpDown>(form, "numTimeSetting").Value = 1;
                Ui.Boxes(() => form.ZeroFlowClick(null, null));
                Ui.Pump(1500);
                Assert.Contains("Zero flow calibration finished", form.uc_final.Controls.Cast<Control>().Select(label => label.Text));
                // Expected transit times over LEN 0.118 at c + 0.01 and c − 0.01. dzc is half
                // their difference, and dsos is their mean less the time at 1482.3583, checked to
                // 11 and 9 places.
                double c = 1496.7044, up = 0.118 / (c + 0.01), down = 0.118 / (c - 0.01);
                FlowMeterClass meter = Ui.Get<FlowMeterClass>(form, "flowMeterSettings");
                Assert.Equal((down - up) / 2, meter.mechanical_dzc, 11);
                Assert.Equal((down + up) / 2 - 0.118 / 1482.3583, meter.mechanical_dsos, 9);
            }
        }

        [Fact]
        public void MeterSizePresetThenEditedLengthSwitchesToCustom()
        {
            // Preset 1 writes its length 0.09 and diameter 0.03 into the shared config.
            form.uc_step1.SetFlowMeterIndex(1);
            Assert.Equal(0.09, MeterClass.config.mechanical._LEN);
            Assert.Equal(0.03, MeterClass.config.mechanical._DIA);
            PropertyGrid grid = Ui.Get<PropertyGrid>(form, "pgMeterSettings");
            GridItem len = grid.SelectedGridItem.Parent.GridItems["LEN"];
            // PropertyDescriptor.SetValue does not raise the grid's PropertyValueChanged event, so
            // the handler is called by hand with the old value 0.09.
            len.PropertyDescriptor.SetValue(grid.SelectedObject, 0.2);
            form.PropertyValueChanged(grid, new PropertyValueChangedEventArgs(len, 0.09));
            Assert.Equal(0.2, MeterClass.config.mechanical._LEN);
            // A hand-edited length no longer matches the preset, so the meter index moves to 2.
            Assert.Equal(2, form.uc_step1.GetFlowMeterIndex());
        }

        [Fact]
        public void MeasurementTabIsGuardedBeforeSetup()
        {
            TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
            tabs.TabPages.Add(Ui.Get<TabPage>(form, "tabInfo"));
            // With no connection, selecting the measurement tab is refused with one box, and the
            // selection stays on tab 0.
            Assert.Equal(new[] { "Configuration not ok: Check that the connection to the ASIC is open" },
                Ui.Boxes(() => tabs.SelectedIndex = 1));
            Assert.Equal(0, tabs.SelectedIndex);
        }

        [Fact]
        public void AboutShowsEachTime()
        {
            // The same about instance is shown again after Close, so closing must leave it usable
            // rather than disposed.
            Form about = Ui.Get<Form>(form, "about");
            form.aboutToolStripMenuItemClick(null, null);
            Assert.True(about.Visible);
            about.Close();
            Assert.False(about.Visible);
            form.aboutToolStripMenuItemClick(null, null);
            Assert.True(about.Visible);
            // Answering No to the exit question leaves the main form open.
            Assert.Equal(new[] { "Are you sure you want to exit?" }, Ui.Boxes(() => form.exitToolStripMenuItemClick(null, null), "No"));
            Assert.True(form.Visible);
        }
    }
}
