/*
 * Drives a flow meter over a serial link from a two-tab window. A wizard of user controls, shown
 * one at a time in userControlPanel by loadUserControl according to _currentUcIndex, writes
 * settings through flowMeterSettings. The Measurement tab can only be reached when commStatus and
 * configurationStatus are both true. Starting a measurement saves the settings, opens a result
 * file and subscribes DataReceived, whose handler runs handleReceivedData on the form's thread to
 * update means, rescale and plot the graphs on panel1 and append a line to the file. Stopping
 * reverses this. K-curve grids and a timer-driven zero-flow calibration also write into
 * flowMeterSettings.
 */
using System;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.IO;


namespace drareria
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Signature for handleReceivedData, so DataReceived can pass it to Invoke and run it on
		/// the form's thread.
		/// </summary>
		public delegate void dataReceivedDelegate();
		
		/// <summary>
		/// A single About window is created with the form, and aboutToolStripMenuItemClick shows
		/// that same instance each time.
		/// </summary>
		private AboutForm about = new AboutForm();
		
		/// <summary>
		/// Each wizard page exists once for the form's lifetime. Pages are added to and removed
		/// from userControlPanel as _currentUcIndex changes, so a page keeps the values typed into
		/// it between visits. uc_meas1 to uc_meas3 share one type but hold the parameters for
		/// measurement types 1, 2 and 3 separately.
		/// </summary>
		public UserControl_step1 uc_step1 = new UserControl_step1();
		public UserControl_meas uc_meas1 = new UserControl_meas();
		public UserControl_meas uc_meas2 = new UserControl_meas();
		public UserControl_meas uc_meas3 = new UserControl_meas();
		public UserControl_agc uc_agc = new UserControl_agc();
		public UserControl_hfc uc_hfc = new UserControl_hfc();
		public UserControl_zero uc_zero = new UserControl_zero();
		public UserControl_final uc_final = new UserControl_final();
		
		/// <summary>
		/// Index of the meter size last applied by Next or ZeroFlowClick. A preset is only applied
		/// when the chosen index differs from this one. Starting at 2, the custom entry, means
		/// choosing custom first applies nothing. LoadConfig and PropertyValueChanged set it back
		/// to 2, so values loaded or edited by hand are not overwritten by a preset on the next
		/// Next.
		/// </summary>
		private int oldMeterDimension = 2;
		
		/// <summary>
		/// These two flags gate the Measurement tab: both must be true in loadUserControl case 100
		/// and in tabControl1SelectedIndexChanged. A COM_ERROR result clears commStatus and a
		/// CONFIG_ERROR result clears configurationStatus. AGC and HFC runs also clear
		/// configurationStatus.
		/// </summary>
		private bool commStatus = false;
		private bool configurationStatus = false;
		/// <summary>
		/// Set by the rbVolFlowNChanged handlers. On the next sample, handleReceivedData calls
		/// CenterVol instead of updating the running averages, then clears the flag.
		/// </summary>
		private bool volFlowScaleChanged = false;
		/// <summary>
		/// One flag per K-curve. A grid edit or added row sets the flag. Opening the Measurement
		/// tab checks each flagged curve once with CheckKcurveValues and then clears the flag.
		/// </summary>
		private bool[] kcurveValueChanged = new bool[MeterClass.MAX_NR_OF_KCURVES];
		
		/// <summary>
		/// Starts at 1483 and is replaced by CalcSOS at each zero-flow calibration start.
		/// TmrZeroFlowTick divides mechanical_len by it when deriving mechanical_dsos.
		/// </summary>
		private double _SOS_REF = 1483;
		
		/// <summary>
		/// tickCounter counts samples since the start or the last rescale; it sets the x position
		/// and the divisor of the running means. overFlow turns true once the graph has wrapped or
		/// been rescaled by hand, which changes how the means are seeded and lets plotting start at
		/// tick 0.
		/// </summary>
		private int tickCounter = 0;
		private bool overFlow = false;
		
		/// <summary>
		/// Holds the configuration shown in pgMeterSettings and the latest sample values (ttup,
		/// ttdown, vel, vol, accVol, temp) that handleReceivedData reads on each DataReceived
		/// event.
		/// </summary>
		private FlowMeterClass flowMeterSettings = new FlowMeterClass();
		/// <summary>
		/// graphTTup draws both transit-time series. graphTTdown is only used to show and hide its
		/// error square.
		/// </summary>
		private GraphClass graphTTup = new GraphClass(GraphClass.typeOfGraph.TT);
		private GraphClass graphTTdown = new GraphClass(GraphClass.typeOfGraph.TT);
		private GraphClass graphVel = new GraphClass(GraphClass.typeOfGraph.Velocity);
		private GraphClass graphVol = new GraphClass(GraphClass.typeOfGraph.VolumeFlow);
		private GraphClass graphAccVol = new GraphClass(GraphClass.typeOfGraph.AccVol);
		
		/// <summary>
		/// One tab and one grid per K-curve. They sit in tcKcurve after tpSettings, so grid i is at
		/// tab index i + 1; the handlers use tcKcurve.SelectedIndex - 1 for that reason.
		/// </summary>
		public TabPage[] tabPage = new TabPage[MeterClass.MAX_NR_OF_KCURVES];
		public DataGridView[] dgvKcurve = new DataGridView[MeterClass.MAX_NR_OF_KCURVES];
		private int[] x = new int[2];
		private int[] y = new int[2];
		private int[] y2 = new int[2];
		private int[] y3 = new int[2];
		/// <summary>
		/// Two-point buffers: index 0 holds the previous sample and index 1 the newest. Each
		/// PlotGraph call draws the segment between them, and handleReceivedData shifts index 1
		/// into index 0 before reading a new sample.
		/// </summary>
		private double[] xDouble = new double[2];
		private double[] yTT1 = new double[2];
		private double[] yTT2 = new double[2];
		private double[] yVel = new double[2];
		private double[] yVol = new double[2];
		private double[] yVolRA = new double[2];
		private double[] yVelRA = new double[2];
		private double[] yAccVol = new double[2];
		/// <summary>
		/// xres first takes the s/div value from tbxRes; BtnStartMeasClick then replaces it with 40
		/// / xres. secs is the time spanned by the panel: xres * xsize / 40, so 1 s/div on an
		/// 800-pixel panel gives 20 s and a 20000 ms x-axis.
		/// </summary>
		private double xres = 0;
		private int xsize = 0;
		private double secs = 0;
		/// <summary>
		/// yAck* are running sums and y*Mean the means derived from them in handleReceivedData.
		/// yTTmeanUp and yTTmeanDown are also reused as sums and then averages by the zero-flow
		/// calibration.
		/// </summary>
		private double yTTmeanUp = 0;
		private double yAckTTup = 0;
		private double yAckTTdown = 0;
		private double yTTmeanDown = 0;
		private double yTTmean = 0;
		private double yAckVel = 0;
		private double yVelMean = 0;
		private double yAckVol = 0;
		private double yVolMean = 0;
		/// <summary>
		/// Sliding windows for the running averages. Each is capped at numInfoAverages values, and
		/// both are cleared on Stop.
		/// </summary>
		private List<double> volValues = new List<double>();
		private List<double> velValues = new List<double>();

		/// <summary>
		/// Index 0-5 of the volume-flow unit button most recently unchecked. Each rbVolFlowNChanged
		/// handler records its own index in its else branch and, when checked, converts from the
		/// unit stored here.
		/// </summary>
		private int rbLastChecked = 0;
		
		/// <summary>
		/// Plot switches, kept equal to both the Settings-tab and the Measurement-tab checkboxes by
		/// the two CheckedChanged handlers.
		/// </summary>
		private bool plotTT = false;
		private bool plotVelocity = false;
		private bool plotVolumeflow = false;
		private bool plotRA = false;
		private bool plotAccVol = false;
		
		/// <summary>
		/// Result file writer, opened by BtnStartMeasClick only after a successful start and closed
		/// by BtnStopMeasClick. The unit-change handlers wrap their writes in try blocks because no
		/// file may be open at that moment.
		/// </summary>
		private StreamWriter sw_result;
		/// <summary>
		/// Wizard step shown by loadUserControl. 0 is the start page, 1-3 the measurement-parameter
		/// pages, 4 AGC, 5 the result page after a measurement setup, 6 HFC, 7 the result page
		/// after AGC, HFC or zero flow, and 8 the zero page. 100 and 101 are passing states that
		/// loadUserControl turns back into 0.
		/// </summary>
		private int _currentUcIndex = 0;
		
		private int debugState; //1 = normal, 2 = debug
		
		/// <summary>
		/// timerCounter counts down the remaining zero-flow timer ticks. zeroCalibSamples starts at
		/// the same value and drops by one for each tick whose transit times contain a zero. pgbMax
		/// is the total tick count used for the progress bar.
		/// </summary>
		private int timerCounter = 0;
		private int zeroCalibSamples = 0;
		private int pgbMax = 0;

		/// <summary>
		/// Order matters: the default config must load before the K-curve grids are built, because
		/// the grids read MeterClass.config. The wizard is shown last.
		/// </summary>
		public MainForm()

		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			//Change culture as the application is used in the entire world
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			
			// If the defaults cannot be loaded, the message below is shown and the form still
			// opens with flowMeterSettings as constructed.
			try {
				//Load default parameters
				flowMeterSettings.LoadConfig();
				
				//Set version for the comments text box
				tbComments.Text = flowMeterSettings.version;
			} catch (Exception e1) {
				MessageBox.Show("'defaultSetting.xml' should be in same folder as D-Flow Demo Controller software. It is missing, find it and load the parameters to the software.","Load error");
			}
			// Edits in the property grid reach the meter through PropertyValueChanged.
			pgMeterSettings.SelectedObject = flowMeterSettings;


			// Read after the config load, so the debug mode comes from the default file.
			debugState = flowMeterSettings.debugState;

			Debug.WriteLine("Available Ports:");
			
			
			// Get serial port information
			try{
				// With no ports the list stays empty, and setting SelectedIndex to 0 then throws
				// ArgumentOutOfRangeException, which leads to the catch block and its placeholder
				// entry.
				foreach (String s in SerialPort.GetPortNames())
				{
					Debug.WriteLine(s);
					cbbCOMport.Items.Add(s);
				}
				cbbCOMport.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				cbbCOMport.Items.Add("No COM-port found");
				cbbCOMport.SelectedIndex = 0;
				MessageBox.Show("No COM-port found. Connect the serial connector to the PC and press 'Scan ports'-button.");
			}
			
			
			//Setting up baud rate available
			cbbBaud.Items.Add("2400");
			// Index 5 below selects 57600 as the default baud rate.
			cbbBaud.Items.Add("4800");
			cbbBaud.Items.Add("9600");
			cbbBaud.Items.Add("19200");
			cbbBaud.Items.Add("38400");
			cbbBaud.Items.Add("57600");
			cbbBaud.Items.Add("115200");
			cbbBaud.SelectedIndex = 5;
			
			//Setting up K-curve edit masks
			for (int i = 0; i < tabPage.Length; i++)
			{
				// Tabs are appended after tpSettings, so curve i ends up at tcKcurve index i + 1.
				tabPage[i] = new TabPage();
				tcKcurve.TabPages.Add(tabPage[i]);
				tabPage[i].Text = "K-curve " + i;
				dgvKcurve[i] = new DataGridView();
				dgvKcurve[i].RowTemplate.Height = 18;
				dgvKcurve[i].AllowUserToAddRows = true;
				dgvKcurve[i].AllowUserToDeleteRows = true;
				dgvKcurve[i].Dock = DockStyle.Fill;
				// The grid stays disabled while it is configured and filled. It is enabled again
				// once the handlers are attached, after the fill, so the initial values never
				// reach dgvKcurve_CellValueChanged.
				dgvKcurve[i].Enabled = false;
				dgvKcurve[i].CellBorderStyle = DataGridViewCellBorderStyle.Single;
				dgvKcurve[i].SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				dgvKcurve[i].MultiSelect = false;
				dgvKcurve[i].BackgroundColor = SystemColors.Control;
				dgvKcurve[i].AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
				dgvKcurve[i].Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				dgvKcurve[i].ColumnCount = 2;
				// L data rows plus the new-row placeholder that AllowUserToAddRows provides. The
				// loop fills RowCount - 1 = L rows, and the placeholder is shaded gray below as
				// the entry row.
				dgvKcurve[i].RowCount = MeterClass.config.curve[i].L + 1;
				dgvKcurve[i].RowHeadersWidth = 50;
				dgvKcurve[i].ColumnHeadersHeight = 22;
				dgvKcurve[i].Columns[0].Width = 88;
				dgvKcurve[i].Columns[1].Width = 88;
				dgvKcurve[i].Columns[0].HeaderText = "V";
				dgvKcurve[i].Columns[1].HeaderText = "K";
				dgvKcurve[i].Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
				dgvKcurve[i].Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
				for (int y = 0; y < dgvKcurve[i].RowCount - 1; y++) {
					dgvKcurve[i].Rows[y].HeaderCell.Value = y.ToString ();
					dgvKcurve[i].Rows[y].Cells[0].Value = MeterClass.config.curve[i].colV[y];
					dgvKcurve[i].Rows[y].Cells[1].Value = MeterClass.config.curve[i].colK[y];
				}
				dgvKcurve[i].Rows[dgvKcurve[i].RowCount - 1].DefaultCellStyle.BackColor = Color.LightGray;
				
				tabPage[i].Controls.Add (dgvKcurve[i]);
				dgvKcurve[i].UserAddedRow += new DataGridViewRowEventHandler (dgvKcurve_RowAdded);
				dgvKcurve[i].RowsRemoved += new DataGridViewRowsRemovedEventHandler (dgvKcurve_UserDeletedRow);
				dgvKcurve[i].CellValueChanged += new DataGridViewCellEventHandler(dgvKcurve_CellValueChanged);
				dgvKcurve[i].Enabled = true;
				
				
			}
			
			// In debug mode the Measurement tab is added at once. Otherwise it is added only by
			// loadUserControl case 100 once the meter is configured.
			if(debugState == 2) {
				tabControl1.TabPages.Add(tabInfo);
			}
			
			//Setting up bottom text
			lbTempText.Text = String.Empty;
			// The temperature caption and value stay blank until handleReceivedData fills them
			// with the first sample.
			lbTempValue.Text = String.Empty;
			
			//Setting up background pictures
			panel1.BackgroundImage = graphTTup.SetBackground();
			
			numFluidTemp.Value = 20m;
			
			//Flow meter size selection event handler
			uc_step1.FlowMeterSizeChanged += new EventHandler(CbbFlowMeterSizeChanged);
			
			//Measurement type
			uc_step1.SetSelectedIndex(flowMeterSettings.measurementType-1);
			
			//Starting text
			_currentUcIndex = 0;
			// The wizard starts on the first page; this loads uc_step1 into the panel.
			loadUserControl();
		}
	
		//Loads the active UserControl
		public void loadUserControl () {
			// Adds the page for the current step to userControlPanel. Callers remove the previous
			// page first, so only one page is hosted at a time. gbZeroFlow is shown only on the
			// measurement-parameter pages 1-3, because ZeroFlowClick reads its settings from those
			// pages.
			switch (_currentUcIndex) {
				case 0:
					// The progress bar is cleared whenever the wizard returns to its first page.
					pgProgress.Value = 0;
					uc_step1.SetPowerMode(flowMeterSettings);
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_step1);
					btnUcBack.Enabled = false;
					break;
				case 1:
					gbZeroFlow.Visible = true;
					userControlPanel.Controls.Add (uc_meas1);
					btnUcBack.Enabled = true;
					break;
				case 2:
					gbZeroFlow.Visible = true;
					userControlPanel.Controls.Add (uc_meas2);
					btnUcBack.Enabled = true;
					break;
				case 3:
					gbZeroFlow.Visible = true;
					userControlPanel.Controls.Add (uc_meas3);
					btnUcBack.Enabled = true;
					break;
				case 4:
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_agc);
					btnUcBack.Enabled = true;
					break;
				case 5:
					gbZeroFlow.Visible = false;
					uc_final.ToggleProgressBar();
					userControlPanel.Controls.Add (uc_final);
					btnUcBack.Enabled = true;
					break;
				case 6:
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_hfc);
					btnUcBack.Enabled = true;
					break;
				case 7:
					uc_final.ToggleProgressBar();
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_final);
					// On the zero-flow result page (whichMeas 8), Back is left as ZeroFlowCalib
					// set it, disabled. TmrZeroFlowTick enables it again when the calibration
					// ends.
					if(uc_final.whichMeas != 8)
						btnUcBack.Enabled = true;
					break;
				case 8:
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_zero);
					btnUcBack.Enabled = true;
					break;
				case 100:
					pgProgress.Value = 0;
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_step1);
					btnUcBack.Enabled = false;
					// The index goes back to 0 before the checks, so the next Next press acts on
					// the first page whether or not the Measurement tab opens.
					_currentUcIndex = 0;
					
					// A TabCount of 1 means only the Settings tab is present, so the Measurement
					// tab is added once. The range, resolution and frequency fields are then
					// loaded from the stored settings.
					if(configurationStatus && commStatus){
						if(tabControl1.TabCount == 1)
							tabControl1.TabPages.Add(tabInfo);
						
						//Setting up TT
						try{
							// A stored range outside the box's Minimum..Maximum throws
							// ArgumentOutOfRangeException, and the catch clamps it to the nearer
							// limit. The UpButton/DownButton pair steps one Increment up and back
							// down so the control commits the value.
							numTTrange.Value = (decimal)flowMeterSettings.yTTrange;
							//toget it to register the value, and not 0.0001:
							numTTrange.UpButton();
							numTTrange.DownButton();
						} catch (System.ArgumentOutOfRangeException){
							if((decimal)flowMeterSettings.yTTrange >= numTTrange.Maximum){
								numTTrange.Value = numTTrange.Maximum;
							}else{
								numTTrange.Value = numTTrange.Minimum;
							}
						}
						
						//Setting up Vel
						decimal tempVelDecimal = 0m;
						decimal tempVolDecimal = 0m;
						try{
							// Settings keep the velocity range in mm/s. With m/s selected it is
							// divided by 1000, so 4 mm/s shows as 0.004.
							if(rbVel0.Checked)
								tempVelDecimal = (decimal)flowMeterSettings.yVelRange;
							else
								tempVelDecimal = (decimal)(flowMeterSettings.yVelRange * 0.001);
							numVelRange.Value = tempVelDecimal;
							//toget it to register the value, and not 0.01
							numVelRange.UpButton();
							numVelRange.DownButton();
						} catch (System.ArgumentOutOfRangeException){
							// Both limits are tested separately. After clamping, the value is
							// nudged inward by one step and back, as in the try block.
							if(tempVelDecimal >= numVelRange.Maximum){
								numVelRange.Value = numVelRange.Maximum;
								numVelRange.DownButton();
								numVelRange.UpButton();
							}
							if(tempVelDecimal <= numVelRange.Minimum){
								numVelRange.Value = numVelRange.Minimum;
								numVelRange.UpButton();
								numVelRange.DownButton();
							}
						}
						
						//Setting up Volflow
						try{
							// Converts the stored m3/s range to the selected unit. For example,
							// 5e-7 m3/s with l/h selected is multiplied by 3,600,000 to give 1.8.
							tempVolDecimal = (decimal)flowMeterSettings.yVolRange * VolRangeFactor();
							numVolRange.Value = tempVolDecimal;
							//toget it to register the value, and not 0.0001
							numVolRange.UpButton();
							numVolRange.DownButton();
						} catch (System.ArgumentOutOfRangeException){
							if(tempVolDecimal >= numVolRange.Maximum){
								numVolRange.Value = numVolRange.Maximum;
								numVolRange.DownButton();
								numVolRange.UpButton();
							}else{
								numVolRange.Value = numVolRange.Minimum;
								numVolRange.UpButton();
								numVolRange.DownButton();
							}

						}
						
						//Setting up xres
						try{
							//toget it to register the value, and not 0
							tbxRes.UpButton();
							// tbxRes is not set from the settings here, only nudged by one 0.5
							// step each way so its current value is committed. LoadConfig is what
							// sets it from a file.
							tbxRes.DownButton();
						} catch (System.ArgumentOutOfRangeException){
							if(tbxRes.Value >= tbxRes.Maximum){
								tbxRes.Value = tbxRes.Maximum;
								tbxRes.DownButton();
								tbxRes.UpButton();
							}else{
								tbxRes.Value = tbxRes.Minimum;
								tbxRes.UpButton();
								tbxRes.DownButton();
							}
						}
						
						//Setting up Smpl
						tbSampleFreq.SelectedItem = flowMeterSettings.sampleFreq;
						
						//Set up AGC direction
						cbbAgcDirection.SelectedIndex = 0;
						
						//Set up sel_bp
						cbbSelBp.SelectedIndex = 0;
						
						//Set up tabpage
						tabControl1.SelectedTab = tabInfo;
					} else {
						// Only one of the two causes is reported; a missing configuration is
						// reported in preference to a missing connection.
						if(!configurationStatus)
							MessageBox.Show("config error");
						else
							MessageBox.Show("com error");
						
					}
					break;
				case 101:
					// Reached from the result page after AGC, HFC or zero flow. It returns to the
					// first page without touching the Measurement tab.
					pgProgress.Value = 0;
					gbZeroFlow.Visible = false;
					userControlPanel.Controls.Add (uc_step1);
					btnUcBack.Enabled = false;
					_currentUcIndex = 0;
					break;
			}
		}
		
		/// <summary>
		/// Rebuilds the port list from SerialPort.GetPortNames. If no port is found the list stays
		/// empty, no message is shown and nothing is selected.
		/// </summary>
		public void BtnScanPortsClick(Object sender, EventArgs e)
		{
			Debug.WriteLine("Available Ports:");
			
			//Need to clear. Otherwize the items become duplicated
			cbbCOMport.Items.Clear ();
			
			foreach (String s in SerialPort.GetPortNames())
			{
				Debug.WriteLine(s);
				cbbCOMport.Items.Add(s);
			}
			// Guarding on Count avoids the exception that the constructor relies on when no ports
			// exist.
			if(cbbCOMport.Items.Count > 0)
				cbbCOMport.SelectedIndex = 0;
		}

		/// <summary>
		/// A port and a baud rate must be selected, since both SelectedItem values are read
		/// directly. A status of 0 marks the link open. Any other status clears commStatus, but
		/// only status 2 is reported to the user.
		/// </summary>
		public void BtnOpenComClick(Object sender, EventArgs e)
		{
			
			String selectedComPort;
			String selectedBaudrate;
			
			// The port name and baud rate are passed to SetComConfig as the strings shown in the
			// boxes.
			selectedComPort = cbbCOMport.SelectedItem.ToString();
			
			selectedBaudrate = cbbBaud.SelectedItem.ToString();
			
			Debug.WriteLine("In BtnClick-handler");
			
			//Set COM port setting
			flowMeterSettings.SetComConfig(selectedComPort, selectedBaudrate);
			
			//OpenConnection
			int connectionStatus = -1;
			if(debugState == 2)
				connectionStatus = flowMeterSettings.OpenDebugSerialConnection();
			else
				connectionStatus = flowMeterSettings.OpenSerialConnection();
			if(connectionStatus == 0) {
				commStatus = true;
				MessageBox.Show ("COM-port open");	
			} else {
				commStatus = false;
				if(connectionStatus == 2)
					MessageBox.Show ("COM-port not open", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Debug.WriteLine("connectionStatus: " + connectionStatus);
		}
		
		public void BtnLoadConfigFileClick (Object sender, EventArgs e){
			LoadConfig();
		}
		
		/// <summary>
		/// The dialog's stream is opened only to check that the file can be read.
		/// LoadConfigFromFile reads the file again by name, and the finally block closes the stream
		/// on every path, including the early return.
		/// </summary>
		public void LoadConfig () {
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			// This path is relative to the process's working directory, not to the executable.
			openFileDialog1.InitialDirectory = "./configFiles" ;
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.Filter = "XML file | *.xml| All files | *.*" ;
			Stream fStream = null;

			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				try{
					if ((fStream = openFileDialog1.OpenFile()) != null){
						Debug.WriteLine("Filename: " + openFileDialog1.FileName);
						//Read configfile from custom file
						MeterClass.configStatus conStat = flowMeterSettings.LoadConfigFromFile(openFileDialog1.FileName);
						
						//Set up screen from loaded values
						if(conStat != MeterClass.configStatus.CONFIG_OK){
							// The message stays empty for any status other than COM_ERROR and
							// CONFIG_ERROR. The return exits the whole method, so the meter-size
							// reset below is skipped on this path.
							string errorMsg = string.Empty;
							switch(conStat){
								case MeterClass.configStatus.COM_ERROR:
									commStatus = false;
									errorMsg = "Communication error";
									break;
								case MeterClass.configStatus.CONFIG_ERROR:
									configurationStatus = false;
									errorMsg = "Configuration error: One or more of the values in the loaded file is incorrect.";
									break;
							}
							MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						
						tbComments.Text = flowMeterSettings.version;
						
						//Do not write to ASIC again
						commStatus = true;
						// Marking both flags true lets the Measurement tab open straight after a
						// load, without stepping through the wizard.
						configurationStatus = true;
						
						//Refresh the values of the K-curves
						for(int i = 0; i < tcKcurve.TabPages.Count-1; i++){
							//We do not want the event to be triggered when Rows are added and removed
							dgvKcurve[i].CellValueChanged -= dgvKcurve_CellValueChanged;
							dgvKcurve[i].RowsRemoved -= dgvKcurve_UserDeletedRow;
							// Setting RowCount can remove rows, which raises RowsRemoved; that
							// handler is detached above so the curve lengths are not decremented.
							// The loop bound, TabPages.Count - 1, leaves out tpSettings, so it
							// covers exactly the K-curve tabs.
							dgvKcurve[i].RowCount = MeterClass.config.curve[i].L + 1;
							for (int y = 0; y < dgvKcurve[i].RowCount - 1; y++) {
								dgvKcurve[i].Rows[y].HeaderCell.Value = y.ToString ();
								dgvKcurve[i].Rows[y].Cells[0].Value = MeterClass.config.curve[i].colV[y];
								dgvKcurve[i].Rows[y].Cells[1].Value = MeterClass.config.curve[i].colK[y];
								// Every data row is painted white again, because the old gray
								// placeholder may now be a data row. The new last row is then
								// shaded gray.
								dgvKcurve[i].Rows[y].DefaultCellStyle.BackColor = Color.White;
							}
							dgvKcurve[i].Rows[dgvKcurve[i].RowCount - 1].DefaultCellStyle.BackColor = Color.LightGray;
							// The handlers come back only after all rows have been written, so the
							// load itself does not count as a user edit.
							dgvKcurve[i].CellValueChanged += dgvKcurve_CellValueChanged;
							dgvKcurve[i].RowsRemoved += dgvKcurve_UserDeletedRow;
						}
						
						//Refresh measurement UC
						pgMeterSettings.Refresh();
						// The measurement pages reread the newly loaded values from
						// flowMeterSettings.
						uc_meas1.RefreshUC(flowMeterSettings);
						uc_meas2.RefreshUC(flowMeterSettings);
						uc_meas3.RefreshUC(flowMeterSettings);
						
						//Refresh values in Information tab
						numTTrange.Value = (decimal)flowMeterSettings.yTTrange;
						// These are the same unit conversions as in loadUserControl, but without
						// clamping. A value outside a box's limits throws
						// ArgumentOutOfRangeException, which ends up in the catch below.
						numVelRange.Value = (decimal)flowMeterSettings.yVelRange * (rbVel0.Checked ? 1 : 0.001m);
						numVolRange.Value = (decimal)flowMeterSettings.yVolRange * VolRangeFactor();
						numInfoAverages.Value = (decimal)flowMeterSettings.num_ra;
						tbxRes.Value = (decimal)flowMeterSettings.xres;
						
						uc_step1.SetPowerMode(flowMeterSettings);
						
						// measurementType is stored 1-based while the page's list is 0-based.
						uc_step1.SetSelectedIndex(flowMeterSettings.measurementType-1);
						
						
						// IndexOf returns -1 when the stored frequency is not among the listed
						// ints, and -1 clears the selection.
						tbSampleFreq.SelectedIndex = tbSampleFreq.Items.IndexOf(flowMeterSettings.sampleFreq);
						// The new debug mode affects later Open and Start clicks. A Measurement
						// tab that was already added stays in place.
						debugState = flowMeterSettings.debugState;
						MessageBox.Show("Parameters loaded");
					}
				}catch (Exception ex) {
					// GetBaseException reports the innermost exception, which is usually the one
					// that names the actual cause.
					MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.GetBaseException().ToString());
				}finally{
					if(fStream != null)
						fStream.Close();
				}
				
				// After a load attempt that did not return early, the size selection is forced to
				// custom so the loaded LEN and DIA stay in place; Next applies no preset while
				// both indices are 2.
				oldMeterDimension = 2;
				uc_step1.SetFlowMeterIndex(2);
			}
		}
		
		public void BtnSaveConfigFileClick(Object sender, EventArgs e){
			SaveConfig();
		}
		
		/// <summary>
		/// The page that matches the selected measurement type stores its fields first. AGC, HFC
		/// and other selections fall back to uc_meas1. The Measurement-tab fields are then
		/// converted back to storage units, the reverse of loadUserControl: for example, 1.8 l/h
		/// divided by 3,600,000 gives 5e-7 m3/s.
		/// </summary>
		public void SaveConfig () {
			switch(uc_step1.GetSelectedIndex()){
				case 0:
					uc_meas1.StoreSettings(flowMeterSettings);
					break;
				case 1:
					uc_meas2.StoreSettings(flowMeterSettings);
					break;
				case 2:
					uc_meas3.StoreSettings(flowMeterSettings);
					break;
				default:
					uc_meas1.StoreSettings(flowMeterSettings);
					break;
			}
			
			//Update settings from field-parameters
			flowMeterSettings.yTTrange = (double)numTTrange.Value;
			flowMeterSettings.yVelRange = (double)(rbVel0.Checked ? numVelRange.Value : numVelRange.Value * 1000);
			flowMeterSettings.yVolRange = (double)(numVolRange.Value / VolRangeFactor());
			flowMeterSettings.xres = (double)tbxRes.Value;

			flowMeterSettings.num_ra = (int) numInfoAverages.Value;
			flowMeterSettings.powerSave = uc_step1.UsePowerMode();
			// Stored 1-based, as LoadConfig and the constructor expect when they subtract 1.
			flowMeterSettings.measurementType = uc_step1.GetSelectedIndex()+1;			
			//Saved values from the file dialog is for the XML-file
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.InitialDirectory = "./configFiles" ;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.Filter = "XML file | *.xml| All files | *.*" ;

			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				try{
					Debug.WriteLine("Filename: " + saveFileDialog.FileName);

					// The version is set to the file name after the last backslash; with no
					// backslash, LastIndexOf returns -1 and the whole name is used. LoadConfig
					// later shows this version in tbComments.
					int fileNameIndex = saveFileDialog.FileName.LastIndexOf('\\');
					Debug.WriteLine("LastIndex: " + fileNameIndex);
					string tempVersion = saveFileDialog.FileName.Substring(fileNameIndex + 1);
					Debug.WriteLine("TempVersion: " + tempVersion);
					flowMeterSettings.version = tempVersion;
					flowMeterSettings.SaveConfigToFile(saveFileDialog.FileName);
				} catch (Exception ex) {
					MessageBox.Show("Error: " + ex.GetBaseException().ToString());
				}
			}
		}
		
		/// <summary>
		/// Each case removes the page being left, does that step's work and sets the next index.
		/// The loadUserControl call at the end then shows the new page, so an index left unchanged
		/// re-adds the same page.
		/// </summary>
		public void BtnUcNextClick(Object sender, EventArgs e)
		{
			switch (_currentUcIndex) {
				case 0:
					// The K-curve choice goes both to the settings and to the result page.
					int selectedIndex = uc_step1.GetSelectedIndex();
					int flowMeterIndex = uc_step1.GetFlowMeterIndex();
					flowMeterSettings.kcurvechoice = uc_step1.KcurveChoice();
					uc_final.whichKcurve = flowMeterSettings.kcurvechoice;
					
					//Mode 1-3 - Kan bara göra en meas runt åt gången
					switch(selectedIndex){
						case 0:
						case 1:
						case 2:
							// A preset size is applied only when the selection differs from the
							// last applied one. DN20 and DN100 overwrite the meter dimensions;
							// custom keeps them and shows a hint on the result page.
							if(!(oldMeterDimension == flowMeterIndex)){
								oldMeterDimension = flowMeterIndex;
								switch(flowMeterIndex){
									case 0:
										flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN20);
										uc_final.SetCustomMeterSizeLb(string.Empty);
										break;
									case 1:
										flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN100);
										uc_final.SetCustomMeterSizeLb(string.Empty);
										break;
									case 2:
										uc_final.SetCustomMeterSizeLb("A custom flow meter size has been chosen,  set LEN and DIA parameters to the right.");
										break;
								}
							}
							break;
					}
					
					flowMeterSettings.powerSave = uc_step1.UsePowerMode();
					
					// Choices 0-2 go to parameter pages 1-3, choice 3 to the AGC page 4 and choice
					// 4 to the HFC page 6. Any other value leaves the index at 0, and uc_step1 is
					// removed below and re-added by loadUserControl.
					switch(selectedIndex){
						case 0:
							Debug.WriteLine("Do meas 1");
							uc_meas1.SetTitle("Set parameters for a measurement type 1");
							_currentUcIndex = 1;
							uc_meas1.RefreshUC(flowMeterSettings);
							break;
						case 1:
							Debug.WriteLine("Do meas 2");
							uc_meas2.SetTitle("Set parameters for a measurement type 2");
							_currentUcIndex = 2;
							uc_meas2.RefreshUC(flowMeterSettings);
							break;
						case 2:
							Debug.WriteLine("Do meas 3");
							uc_meas3.SetTitle("Set parameters for a measurement type 3");
							_currentUcIndex = 3;
							uc_meas3.RefreshUC(flowMeterSettings);
							break;
						case 3:
							Debug.WriteLine("Do agc");
							_currentUcIndex = 4;
							break;
						case 4:
							Debug.WriteLine("Do hfc");
							_currentUcIndex = 6;
							break;
						default:
							Debug.WriteLine("No such choice");
							break;
					}
					pgMeterSettings.Refresh();
					userControlPanel.Controls.Remove (uc_step1);
					uc_step1.setVarning(string.Empty);
				break;
				
				case 1:
					// Settings are stored and written to the meter in two steps that both report
					// into pgProgress. The second step runs only if the first returned CONFIG_OK.
					// Any failure shows a message and returns to page 0; success moves to result
					// page 5.
					uc_meas1.StoreSettings(flowMeterSettings);
					
					userControlPanel.Controls.Remove(uc_meas1);
					gbZeroFlow.Visible = false;
					// Set before the writes, so a failure only has to override it with 0.
					_currentUcIndex = 5;
					
					pgProgress.Value = 0;
					MeterClass.configStatus ret = uc_meas1.UpdateMeterSettings(flowMeterSettings, pgProgress);
					if(ret == MeterClass.configStatus.CONFIG_OK)
						ret = flowMeterSettings.SetMeasSettings(FlowMeterClass.shiftType.TT, pgProgress);
					
					if(ret != MeterClass.configStatus.CONFIG_OK){
						string errorMsg = string.Empty;
						switch(ret){
							case MeterClass.configStatus.COM_ERROR:
								commStatus = false;
								errorMsg = "Communication error\nPossible cause: The power to the meter has not been broken since the last measurement of zero flow calibration.";
								break;
							case MeterClass.configStatus.CONFIG_ERROR:
								configurationStatus = false;
								errorMsg = "Configuration error";
								break;
						}
						MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						
						_currentUcIndex = 0;
					} else {
						// A successful write makes the Measurement tab reachable once case 5 leads
						// to loadUserControl case 100.
						configurationStatus = true;
						commStatus = true;
						
						// Back on the result page uses whichMeas to return to this parameter page.
						uc_final.whichMeas = 1;
						lbTTUpValue.Text = "0.0000 us";
						lbTTDownValue.Text = "0.0000 us";
						
						// The second SetMeasSettings overload applies AGC, output type and power
						// mode. Its result is not checked, and the progress bar is set to 100
						// either way.
						bool agcEn = uc_meas1.doAutoAGC();
						bool usePowerMode = uc_step1.UsePowerMode();
						UserControl_meas.OutputDataType value = uc_meas1.OutputType();
						flowMeterSettings.SetMeasSettings(agcEn, value, FlowMeterClass.shiftType.TT, usePowerMode);
						pgProgress.Value = 100;
						uc_final.UpdateUC();
					}
					break;
				
				// Same flow as case 1, using uc_meas2 and shiftPath. It also enables the TT-down
				// labels.
				case 2:
					uc_meas2.StoreSettings(flowMeterSettings);
					
					userControlPanel.Controls.Remove(uc_meas2);
					gbZeroFlow.Visible = false;
					_currentUcIndex = 5;
					
					pgProgress.Value = 0;
					
					MeterClass.configStatus ret2 = uc_meas2.UpdateMeterSettings(flowMeterSettings, pgProgress);
					if(ret2 == MeterClass.configStatus.CONFIG_OK)
						ret2 = flowMeterSettings.SetMeasSettings(FlowMeterClass.shiftType.shiftPath, pgProgress);
					
					if(ret2 != MeterClass.configStatus.CONFIG_OK){
						string errorMsg = string.Empty;
						switch(ret2){
							case MeterClass.configStatus.COM_ERROR:
								commStatus = false;
								errorMsg = "Communication error\nPossible cause: The power to the meter has not been broken since the last measurement of zero flow calibration.";
								break;
							case MeterClass.configStatus.CONFIG_ERROR:
								configurationStatus = false;
								errorMsg = "Configuration error";
								break;
						}
						MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						
						_currentUcIndex = 0;
					} else {
						commStatus = true;
						configurationStatus = true;
						
						uc_final.whichMeas = 2;
						lbTTDownValue.Enabled = true;
						lbTTdown.Enabled = true;
						lbTTUpValue.Text = "0.0000 us";
						lbTTDownValue.Text = "0.0000 us";
						bool agcEn = uc_meas2.doAutoAGC();
						bool usePowerMode = uc_step1.UsePowerMode();
						
						UserControl_meas.OutputDataType value = uc_meas2.OutputType();
						flowMeterSettings.SetMeasSettings(agcEn, value, FlowMeterClass.shiftType.shiftPath, usePowerMode);
						pgProgress.Value = 100;
						uc_final.UpdateUC();
					}
					break;
				
				// Same flow as case 1, using uc_meas3 and shiftPol.
				case 3:
					uc_meas3.StoreSettings(flowMeterSettings);
					
					userControlPanel.Controls.Remove(uc_meas3);
					gbZeroFlow.Visible = false;
					_currentUcIndex = 5;
					
					pgProgress.Value = 0;
					
					MeterClass.configStatus ret3 = uc_meas3.UpdateMeterSettings(flowMeterSettings, pgProgress);
					if(ret3 == MeterClass.configStatus.CONFIG_OK)
						ret3 = flowMeterSettings.SetMeasSettings(FlowMeterClass.shiftType.shiftPol, pgProgress);
					
					if(ret3 != MeterClass.configStatus.CONFIG_OK){
						string errorMsg = string.Empty;
						switch(ret3){
							case MeterClass.configStatus.COM_ERROR:
								commStatus = false;
								errorMsg = "Communication error\nPossible cause: The power to the meter has not been broken since the last measurement of zero flow calibration.";
								break;
							case MeterClass.configStatus.CONFIG_ERROR:
								configurationStatus = false;
								errorMsg = "Configuration error";
								break;
						}
						MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						
						_currentUcIndex = 0;
					} else {
						
						configurationStatus = true;
						commStatus = true;
						
						uc_final.whichMeas = 3;
						lbTTDownValue.Enabled = true;
						lbTTdown.Enabled = true;
						lbTTUpValue.Text = "0.0000 us";
						lbTTDownValue.Text = "0.0000 us";
						bool agcEn = uc_meas3.doAutoAGC();
						bool usePowerMode = uc_step1.UsePowerMode();
						
						UserControl_meas.OutputDataType value = uc_meas3.OutputType();
						flowMeterSettings.SetMeasSettings(agcEn, value, FlowMeterClass.shiftType.shiftPol, usePowerMode);
						pgProgress.Value = 100;
						uc_final.UpdateUC();
					}
					break;
						
				// A direction of 0 shows a warning and keeps index 4, so loadUserControl shows the
				// AGC page again. An up or down direction runs AGC and shows R1 and Gm1, or an
				// error, on result page 7. Whatever the outcome, configurationStatus is cleared,
				// so the meter has to be configured again before the Measurement tab opens.
				case 4:
					userControlPanel.Controls.Remove(uc_agc);
					int directionAGC = uc_agc.CheckDirection ();
					string stringToUC = string.Empty;
					if(directionAGC == 0){
						stringToUC = "No direction choosen";
						uc_agc.SetVarning (stringToUC);
						_currentUcIndex = 4;
					}
					if(directionAGC == rawdataClass.DATA_DIR_UP || directionAGC == rawdataClass.DATA_DIR_DOWN){
						//Configure ASIC
						MeterClass.configStatus agcStatus = flowMeterSettings.doAutoAGC(directionAGC);
						if(agcStatus != MeterClass.configStatus.CONFIG_OK){
							stringToUC = "Error when doing AGC";
						} else {
							stringToUC = "AGC done\n";
							stringToUC += "r1 = " + flowMeterSettings.R1 + "\n";
							stringToUC += "gm1 = " + flowMeterSettings.Gm1 + "\n";
						}
						uc_final.whichMeas = 4;
						uc_final.UpdateUC(stringToUC);
						_currentUcIndex = 7;
					}
					uc_final.SetCustomMeterSizeLb (String.Empty);
					configurationStatus = false;
					break;
				
				// Index 100 makes loadUserControl return to the first page and, if the meter is
				// configured, open the Measurement tab.
				case 5:
					userControlPanel.Controls.Remove(uc_final);
					_currentUcIndex = 100;
					break;
				
				// Runs HFC and shows the constant with four decimals, so 1.234567 appears as
				// 1.2346. configurationStatus is cleared here as after AGC.
				case 6:
					userControlPanel.Controls.Remove(uc_hfc);
					MeterClass.configStatus hfStatus = (flowMeterSettings.DoHFC());
					stringToUC = String.Empty;
					if(hfStatus != MeterClass.configStatus.CONFIG_OK){
						stringToUC = "Error when doing HFC";
					} else {
						
						stringToUC = "HFC done \n";
						double hfconst = (flowMeterSettings.GetHfConst());
						string roundhFconst = string.Format("{0:f4}", hfconst);
						stringToUC = stringToUC + "hfConst = " + roundhFconst + "\n";
					}
					
					uc_final.whichMeas = 5;
					uc_final.UpdateUC(stringToUC);
					uc_final.SetCustomMeterSizeLb (String.Empty);
					configurationStatus = false;
					_currentUcIndex = 7;
					break;
				
				case 7:
					// Index 101 returns to the first page without opening the Measurement tab.
					userControlPanel.Controls.Remove(uc_final);
					_currentUcIndex = 101;
					break;
				
				case 8:
					// Starts the calibration and switches to result page 7. ZeroFlowCalib's return
					// value is not checked on this path.
					uc_final.whichMeas = 8;
					userControlPanel.Controls.Remove(uc_zero);
					uc_final.clearLabels();
					ZeroFlowCalib();
					_currentUcIndex = 7;
					break;
			}
			Debug.WriteLine("Current index: " + _currentUcIndex);
			loadUserControl();
		}
		
		/// <summary>
		/// Each case removes the current page and picks the one to return to. Parameter pages store
		/// their fields first, so the edits survive. On result page 5, whichMeas (1-3) leads back
		/// to the parameter page it came from.
		/// </summary>
		public void BtnUcBackClick(Object sender, EventArgs e)
		{
			switch (_currentUcIndex) {
				case 0:
					//Nothing to do
					break;
				case 1:
					uc_meas1.StoreSettings(flowMeterSettings);
					userControlPanel.Controls.Remove(uc_meas1);
					gbZeroFlow.Visible = false;
					_currentUcIndex = 0;
					break;
				case 2:
					uc_meas2.StoreSettings(flowMeterSettings);
					userControlPanel.Controls.Remove(uc_meas2);
					gbZeroFlow.Visible = false;
					_currentUcIndex = 0;
					break;
				case 3:
					uc_meas3.StoreSettings(flowMeterSettings);
					userControlPanel.Controls.Remove(uc_meas3);
					gbZeroFlow.Visible = false;
					_currentUcIndex = 0;
					break;
				case 4:
					userControlPanel.Controls.Remove(uc_agc);
					_currentUcIndex = 0;
					break;
				case 5:
					userControlPanel.Controls.Remove(uc_final);
					//Remind me of where I was
					_currentUcIndex = uc_final.whichMeas;
					break;
				case 6:
					userControlPanel.Controls.Remove(uc_hfc);
					_currentUcIndex = 0;
					break;
				case 7:
					userControlPanel.Controls.Remove(uc_final);
					uc_agc.SetVarning(String.Empty);
					
					// A zero-flow result (whichMeas 8) returns to the first page. AGC results (4)
					// return to the AGC page, and HFC results (5) become index 5.
					if(uc_final.whichMeas == 8)
						uc_final.whichMeas = 0;
					
					_currentUcIndex = uc_final.whichMeas;
					break;
				case 8:
					userControlPanel.Controls.Remove(uc_zero);
					_currentUcIndex = 0;
					break;
				default:
					_currentUcIndex = 0;
					break;
			}
			loadUserControl();
		}
		
		/// <summary>
		/// whichMeas is set to 8 first, so the result page keeps Back disabled. The selected
		/// measurement type, plus 1, is cast to shiftType. Only TT, shiftPath and shiftPol have
		/// cases below; other selections leave startMeasString unchanged and skip storing page
		/// settings.
		/// </summary>
		public void ZeroFlowClick(Object sender, EventArgs e){
			uc_final.whichMeas = 8;
			//Configure the meter to zeroflow paramters
			FlowMeterClass.shiftType measType = (FlowMeterClass.shiftType) (uc_step1.GetSelectedIndex() + 1);
			
			gbZeroFlow.Visible = false;
			UserControl_meas.OutputDataType outputType = UserControl_meas.OutputDataType.RAWDATA;
			pgProgress.Value = 0;
			bool usePowerMode = uc_step1.UsePowerMode();
			// Each case stores and writes its parameter page and removes it. It then picks
			// startMeasString by three choices: "n" with power mode and "m" without, a number that
			// differs with auto AGC, and a final digit of 2, 4 or 8 for RAWDATA, UFODATA or
			// CALCDATA.
			switch(measType){
				case FlowMeterClass.shiftType.TT:
					uc_meas1.StoreSettings(flowMeterSettings);
					uc_meas1.UpdateMeterSettings(flowMeterSettings, pgProgress);
					userControlPanel.Controls.Remove(uc_meas1);
					outputType = uc_meas1.OutputType ();
					
					//Set up start measurement string
					if(uc_meas1.doAutoAGC())
					//AUTOAGC
					{
						if(usePowerMode){
							//POWER MODE - N
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 4208 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 4208 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 4208 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 6000 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 6000 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 6000 8\r";
						}
					} else {
						//NO AUTOAGC
						if(usePowerMode){
							//POWER MODE
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 4192 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 4192 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 4192 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 4460 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 4460 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 4460 8\r";
						}
					}
					
					break;
				
				case FlowMeterClass.shiftType.shiftPath:
					uc_meas2.StoreSettings(flowMeterSettings);
					uc_meas2.UpdateMeterSettings(flowMeterSettings, pgProgress);
					userControlPanel.Controls.Remove(uc_meas2);
					
					outputType = uc_meas2.OutputType ();
					
					if(uc_meas2.doAutoAGC())
					{
						//AUTOAGC
						if(usePowerMode){
							//POWER MODE
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 8304 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 8304 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 8304 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 10096 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 10096 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 10096 8\r";
						}
					} else {
						//NO AUTOAGC
						if(usePowerMode){
							//POWER MODE
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 8288 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 8288 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 8288 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 8556 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 8556 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 8556 8\r";
						}
					}
					break;
				
				case FlowMeterClass.shiftType.shiftPol:
					uc_meas3.StoreSettings(flowMeterSettings);
					uc_meas3.UpdateMeterSettings(flowMeterSettings, pgProgress);
					userControlPanel.Controls.Remove(uc_meas3);
					
					outputType = uc_meas3.OutputType ();
					
					if(uc_meas3.doAutoAGC())
					{
						//AUTOAGC
						if(usePowerMode){
							//POWER MODE
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 16496 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 16496 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 16496 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 18288 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 18288 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 18288 8\r";
						}
					} else {
						//NO AUTOAGC
						if(usePowerMode){
							//POWER MODE
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "n 16480 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "n 16480 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "n 16480 8\r";
						}
						else {
							if(outputType == UserControl_meas.OutputDataType.RAWDATA)
								flowMeterSettings.startMeasString = "m 16748 2\r";
							if(outputType == UserControl_meas.OutputDataType.UFODATA)
								flowMeterSettings.startMeasString = "m 16748 4\r";
							if(outputType == UserControl_meas.OutputDataType.CALCDATA)
								flowMeterSettings.startMeasString = "m 16748 8\r";
						}
					}
					break;
			}
			uc_step1.setVarning(String.Empty);
			uc_final.clearLabels();
			
			//Update custom flow meter size
			int flowMeterIndex = uc_step1.GetFlowMeterIndex();
			// Unlike BtnUcNextClick, the custom choice here also calls SetMeterSize, with
			// bodyType.custom.
			if(!(oldMeterDimension == flowMeterIndex)){
				oldMeterDimension = flowMeterIndex;
				switch(flowMeterIndex){
					case 0:
						flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN20);
						
						break;
					case 1:
						flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN100);
						
						break;
					case 2:
						flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.custom);
						break;
				}
				
			}
			// A result of 1 means the sample rate could not be set. The wizard then returns to the
			// first page with a warning, and Next is enabled again because ZeroFlowCalib disabled
			// it. Otherwise result page 7 shows the calibration's progress.
			int openConnection = ZeroFlowCalib();
			
			
			if(openConnection == 1){
				btnUcNext.Enabled = true;
				_currentUcIndex = 0;
				uc_step1.setVarning("COM-port not open");
			} else
				_currentUcIndex = 7;
			
			loadUserControl();

		}

		/// <summary>
		/// Resets the means and buffers, sets every graph's axes from the range boxes, writes the
		/// sample rate, saves a timestamped settings file and starts the meter. Only a successful
		/// start locks the controls, opens the result file and subscribes DataReceived.
		/// </summary>
		public void BtnStartMeasClick(Object sender, EventArgs e)
		{
			//Setting up variables
			try{
				xres = (double)tbxRes.Value;
			} catch(System.FormatException){
				MessageBox.Show ("Unable to parse x-resolution to a digit. It has to be a double");
				return;
			}
			
			// Panel width in pixels; used with xres to compute secs.
			xsize = graphTTup.GetPanelWidth ();
			
			Debug.WriteLine("yTTmean: " + yTTmean);

			// All means start at 0, so the transit-time axes set below are centered on 0 until
			// handleReceivedData centers them on measured values at tick 2.
			yVelMean = 0.0;
			yVolMean = 0.0;
			yTTmean = 0.0;
			yTTmean = 0.0;
			
			for (int i = 0; i < y.Length; i++){
				yTT1 [i] = yTTmean;
				yTT2 [i] = yTTmean;
				yVel [i] = 0;
				yVol [i] = 0;
			}
			yAckTTup = 0;
			yAckTTdown = 0;
			yAckVel = 0;
			yAckVol = 0;

			tickCounter = 0;
			
			// For example, 0.5 s/div on a 600-pixel panel gives 7.5 s, and the x-axes below run
			// 0-7500 ms.
			secs = (xres*xsize)/40.0;
			
			//Resolution
			//TT
			try{
				double rangeTT = (double)numTTrange.Value;
				
				// Each graph gets ± the box value around its mean. A zero range falls back to a
				// small fixed span so the y-axis never has zero height.
				if(rangeTT != 0){
					graphTTup.SetResolution(0.0,secs*1000,yTTmean-rangeTT,yTTmean+rangeTT,panel1);
				} else {
					graphTTup.SetResolution(0.0,secs*1000,yTTmean-0.0001,yTTmean+0.0001,panel1);
				}

				
				//Velocity
				double rangeVel = (double)numVelRange.Value;
				if(rangeVel != 0)
					graphVel.SetResolution(0.0,secs*1000,-rangeVel,rangeVel,panel1);
				else
					graphVel.SetResolution(0.0,secs*1000,-1,1,panel1);
				
				//Volume
				double rangeVol = (double)numVolRange.Value;



				if(rangeVol != 0){
					graphVol.SetResolution(0.0,secs*1000,-rangeVol,rangeVol,panel1);


					// The accumulated-volume axis starts at 0 and reaches ten times the
					// volume-flow range.
					graphAccVol.SetResolution(0.0, secs*1000, 0, rangeVol*10, panel1);
				}else{
				    graphVol.SetResolution(0.0,secs*1000,-0.0000005,0.0000005,panel1);

				    graphAccVol.SetResolution(0.0,secs*1000,0.0000000,0.000005,panel1);
				}
			}catch(FormatException xr)
			{
				MessageBox.Show("Error when setting resolution: " + xr.Message);
			}
			
			graphTTup.ResetBuffers ();
			graphVel.ResetBuffers ();
			graphVol.ResetBuffers ();
			
			// From here xres holds 40 divided by the s/div value, so 0.5 s/div gives 80.
			xres = 40/xres;
			
			panel1.Refresh();
			// Clearing overFlow restarts the two-sample warm-up of the means in
			// handleReceivedData.
			overFlow = false;

			//Acc vol
			flowMeterSettings.accVol = 0;
			
			//Disable troubleshooting
			gbTroubleshoot.Enabled = false;
			
			//setting up sample frequency
			
			bool usePowerSave = uc_step1.UsePowerMode();
			// A frequency must be selected, because SelectedItem is cast to int directly.
			flowMeterSettings.sampleFreq = (int) tbSampleFreq.SelectedItem;
			
			int smpl = 0;
			
			// Power-save mode sends a code that falls by one each time the frequency doubles: 1 Hz
			// gives 7 and 32 Hz gives 2. Normal mode sends 1000 / f truncated, so 16 Hz gives 62.
			// The 64 and 128 cases are not in the list; any other value falls back to the 2 Hz
			// entry.
			if(usePowerSave){
				switch((int) tbSampleFreq.SelectedItem){
					case 1:
						smpl = 7;
						break;
					case 2:
						smpl = 6;
						break;
					case 4:
						smpl = 5;
						break;
					case 8:
						smpl = 4;
						break;
					case 16:
						smpl = 3;
						break;
					case 32:
						smpl = 2;
						break;
					case 64:
						smpl = 1;
						break;
					case 128:
						smpl = 0;
						break;
					default:
						smpl = 6;
						break;
				}
				
			} else {
				switch((int) tbSampleFreq.SelectedItem){
					case 1:
						smpl = 1000;
						break;
					case 2:
						smpl = 500;
						break;
					case 4:
						smpl = 250;
						break;
					case 8:
						smpl = 125;
						break;
					case 16:
						smpl = 62;
						break;
					case 32:
						smpl = 31;
						break;
					case 64:
						smpl = 15;
						break;
					case 128:
						smpl = 7;
						break;
					default:
						smpl = 500;
						break;
				}
			}
			
			// Debug mode skips the write to the meter, and the returned status is not checked in
			// either mode.
			if(debugState!=2){
				MeterClass.configStatus status = flowMeterSettings.SetSampleRate((UInt32)smpl, usePowerSave);
			}
			
			//Update settings from field-parameters
			flowMeterSettings.yTTrange = (double)numTTrange.Value;
			flowMeterSettings.yVelRange = (double)(rbVel0.Checked ? numVelRange.Value : numVelRange.Value * 1000);
			flowMeterSettings.yVolRange = (double)(numVolRange.Value / VolRangeFactor());
			flowMeterSettings.sampleFreq = (int) tbSampleFreq.SelectedItem;
			flowMeterSettings.xres = (double)tbxRes.Value;
			flowMeterSettings.num_ra = (int) numInfoAverages.Value;
			flowMeterSettings.powerSave = uc_step1.UsePowerMode();
			
			// Minute resolution: the settings and result files of one start share this stamp. Two
			// starts in the same minute overwrite the settings file and append to the same result
			// file.
			var dt = DateTime.Now;
			var format = "{0:yyMMdd_HHmm}";
			string datetime = String.Format(format, dt);
			Directory.CreateDirectory("./configFiles");
			flowMeterSettings.SaveConfigToFile("./configFiles/settings_" + datetime + ".xml");
			
			//Start measurement
			int measResult = -1;
			// Debug mode uses the debug start. A result of 0 is treated as success.
			if(debugState == 2)
				measResult = flowMeterSettings.startDebugMeasurement();
			else
				measResult = flowMeterSettings.startMeasurement(usePowerSave);
			
			//Disable/enable buttons
			if(measResult == 0){
				// While a measurement runs, sampling, resolution, wizard navigation and unit
				// choices are locked; only Stop is enabled.
				btnStopMeas.Enabled = true;			
				gbSampleFreq.Enabled = false;
				gbXres.Enabled = false;
				btnStartMeas.Enabled = false;
				btnUcBack.Enabled = false;
				btnUcNext.Enabled = false;
				DisableRbScaling();	
			}
			Debug.WriteLine ("MeasStatus: " + measResult);
			// Only Stop closes the result file and removes the listener, and a failed start leaves
			// Stop disabled, so neither is opened nor added then.
			if(measResult != 0)
				return;
			//Open result file
			//Format the time stamp
			Directory.CreateDirectory("./result");
			// Opened in append mode, so reusing a name adds to the existing file.
			sw_result = new StreamWriter("./result/result_" + datetime + ".txt", true);
			
			// The header is written first; data lines follow from printToFile on each received
			// sample.
			sw_result.Write(resultFileHeader);
			//Register event listeners
			flowMeterSettings.DataReceivedEvent += DataReceived;
		}
		
		// The range boxes show the chosen units, while the settings keep the velocity range in
		// mm/s and the volume flow range in m3/s. This is the factor from m3/s to the chosen unit.
		private decimal VolRangeFactor()
		{
			// For example: m3/min gives 60, l/s 1000, l/min 60000 and l/h 3,600,000. m3/s, with no
			// other button checked, gives 1.
			if(rbVolFlow1.Checked)
				return 60;
			if(rbVolFlow2.Checked)
				return 3600;
			if(rbVolFlow3.Checked)
				return 1000;
			if(rbVolFlow4.Checked)
				return 1000 * 60;
			if(rbVolFlow5.Checked)
				return 1000 * 3600;
			return 1;
		}
		
		private void DisableRbScaling()
		{
			// Locks each unit and scaling radio button for the length of a run; EnableRbScaling
			// undoes every one of these lines on a successful stop.
			rbVolScalable.Enabled = false;
			rbVolFixed.Enabled = false;
			rbVelFixed.Enabled = false;
			rbVelScalable.Enabled = false;
			rbTTfixed.Enabled = false;
			rbTTScalable.Enabled = false;
			gbVelUnit.Enabled = false;
			gbVolUnit.Enabled = false;
		}
		
		private void EnableRbScaling()
		{
			rbVolScalable.Enabled = true;
			rbVolFixed.Enabled = true;
			rbVelFixed.Enabled = true;
			rbVelScalable.Enabled = true;
			rbTTfixed.Enabled = true;
			rbTTScalable.Enabled = true;
			gbVelUnit.Enabled = true;
			gbVolUnit.Enabled = true;
		}


		/// <summary>
		/// Resets the buffers, stops the meter, unsubscribes DataReceived, empties the
		/// running-average windows and closes the result file. The file close relies on Stop being
		/// enabled only after a successful start. The controls are unlocked only when the meter
		/// reports status 0.
		/// </summary>
		public void BtnStopMeasClick(Object sender, EventArgs e)
		{
			tmrMeasurement.Enabled = false;
			graphTTup.ResetBuffers ();
			graphVel.ResetBuffers ();
			graphVol.ResetBuffers ();
			
			int measStatus = flowMeterSettings.stopMeasurement();
			flowMeterSettings.DataReceivedEvent -= DataReceived;
			tickCounter = 0;
			
			volValues.Clear();
			velValues.Clear();
			sw_result.Close();
			
			overFlow = false;

			if (measStatus == 0) {
				gbTroubleshoot.Enabled = true;
				btnStopMeas.Enabled = false;
				gbSampleFreq.Enabled = true;
				gbXres.Enabled = true;
				btnStartMeas.Enabled = true;
				btnUcBack.Enabled = true;
				btnUcNext.Enabled = true;
				EnableRbScaling();
				// In power mode the Measurement tab is removed, so the wizard has to be run again
				// before measuring. The power message appears here only on a successful stop.
				if(uc_step1.UsePowerMode()){
					tabControl1.SelectedTab = tabSettings;
					tabControl1.TabPages.Remove(tabInfo);
					MessageBox.Show("Break the power to the electronics board");
				}
			}
			
			// Without power mode the message is shown even if the stop failed.
			if(!uc_step1.UsePowerMode())
				MessageBox.Show("Break the power to the electronics board");
				
		}

		/// <summary>
		/// Re-centers the transit-time axis on the current mean. The accumulators are seeded with
		/// the current means, and setting overFlow with tickCounter 0 makes the next sample reset
		/// each sum to its mean and divide by 1. The old mean therefore counts as one sample; at
		/// tick 1 it is averaged with the new sample.
		/// </summary>
		public void BtnCenterTT(Object sender, EventArgs e)
		{
			graphTTup.SetResolution (0.0,secs*1000,yTTmean-(double)numTTrange.Value,yTTmean+(double)numTTrange.Value, panel1);
			yAckTTup = yTTmeanUp;
			yAckTTdown = yTTmeanDown;
			tickCounter = 0;
			overFlow = true;
		}

		public void BtnCenterVel(Object sender, EventArgs e)
		{
			CenterVel ();
		}
		
		/// <summary>
		/// Same reseeding as BtnCenterTT, for velocity.
		/// </summary>
		public void CenterVel(){
			graphVel.SetResolution (0.0,secs*1000,yVelMean-(double)numVelRange.Value,yVelMean+(double)numVelRange.Value, panel1);
			yAckVel = yVelMean;
			tickCounter = 0;
			overFlow = true;
		}

		public void BtnCenterVol(Object sender, EventArgs e)
		{
			CenterVol();
		}
		
		/// <summary>
		/// The accumulated-volume axis is set to ±20 s of flow at the mean around the current
		/// total. scaleFactor turns per-minute and per-hour units into per-second: a mean of 3 m3/h
		/// gives 3 * 20 / 3600 ≈ 0.0167 around yAccVol[1]. The bounds are swapped for a negative
		/// mean so the lower one comes first. A zero mean changes nothing and leaves the counters
		/// as they are.
		/// </summary>
		public void CenterVol(){
			graphVol.SetResolution (0.0,secs*1000,yVolMean-(double)numVolRange.Value,yVolMean+(double)numVolRange.Value, panel1);

			double rangeVol1, rangeVol2;
			
			int scaleFactor = 1;
			// m3 and litre units share a factor, because the accumulated volume switches between
			// m3 and litres together with the flow unit.
			if(rbVolFlow0.Checked || rbVolFlow3.Checked){
				scaleFactor = 1;
			} else if(rbVolFlow1.Checked || rbVolFlow4.Checked){
				scaleFactor = 60;
			} else if(rbVolFlow2.Checked || rbVolFlow5.Checked){
				scaleFactor = 60*60;
			}
			
			Debug.WriteLine("YVolMean: " + yVolMean + ", scalefactor: " + scaleFactor);
			
				
			rangeVol1 = yAccVol[1] - (yVolMean * 20) / scaleFactor;
			rangeVol2 = yAccVol[1] + (yVolMean * 20) / scaleFactor;

		    if(yVolMean == 0)
		    {
		        
		    }
		    else
		    {
		        if (rangeVol1 < rangeVol2)
		            graphAccVol.SetResolution(0.0, secs*1000, yAccVol[1] - (yVolMean * 20) / scaleFactor, yAccVol[1] + (yVolMean * 20) / scaleFactor,panel1);
		            
		        else
		            graphAccVol.SetResolution(0.0, secs*1000, yAccVol[1] + (yVolMean * 20) / scaleFactor, yAccVol[1] - (yVolMean * 20) / scaleFactor, panel1);

		        yAckVol = yVolMean;
		        tickCounter = 0;
		        overFlow = true;
		    }
		}

		/// <summary>
		/// Index 0 is the prompt entry. With nothing selected (-1) no case matches, the status
		/// stays COM_ERROR and the error message is shown.
		/// </summary>
		public void BtnAGCClick(Object sender, EventArgs e)
		{
			MeterClass.configStatus agcStatus = MeterClass.configStatus.COM_ERROR;
			
			switch(cbbAgcDirection.SelectedIndex){
				case 0:
					MessageBox.Show("Choose direction for AGC");
					return;
				case 1:
					agcStatus = flowMeterSettings.doAutoAGC(rawdataClass.DATA_DIR_UP);	//(FORWARD)
					break;
				case 2:
					agcStatus = flowMeterSettings.doAutoAGC(rawdataClass.DATA_DIR_DOWN);	//(REVERSE)
					break;
			}
			
			if(agcStatus == MeterClass.configStatus.CONFIG_OK){
				String r1 = "r1: " + flowMeterSettings.R1;
				String gm1 = "gm1: " + flowMeterSettings.Gm1;
				MessageBox.Show(r1 + "\n" + gm1, "AGC result", MessageBoxButtons.OK);
			} else {
				MessageBox.Show("Error when doing AGC", "Error", MessageBoxButtons.OK);
			}
		}

		public void BtnHFCClick(Object sender, EventArgs e)
		{
			MeterClass.configStatus hfStatus = flowMeterSettings.DoHFC ();
			if(hfStatus == MeterClass.configStatus.CONFIG_OK){
				String r1 = "Hfconst: " + flowMeterSettings.GetHfConst();
				MessageBox.Show(r1, "HFC result", MessageBoxButtons.OK);
			} else {
				MessageBox.Show("Error when doing HFC", "Error", MessageBoxButtons.OK);
			}
		}
		
		/// <summary>
		/// A selection must exist, because SelectedItem is read directly; loadUserControl case 100
		/// sets it to the prompt. Only "0" and "4" send sel_bp to the chip. The prompt, and any
		/// other text, is reported as an error without sending anything.
		/// </summary>
		public void BtnSelBpClick(Object sender, EventArgs e)
		{
			string selection = cbbSelBp.SelectedItem.ToString();
			
			MeterClass.configStatus confStat = MeterClass.configStatus.CONFIG_ERROR;
			
			switch(selection){
				case "Sel bp":
					Debug.WriteLine("String = Sel_bp");
					confStat = MeterClass.configStatus.CONFIG_ERROR;
					break;
				case "0":
					Debug.WriteLine("String = 0");
					confStat = flowMeterSettings.ConfigAsic("sel_bp", 0);
					break;
				case "4":
					Debug.WriteLine("String = 4");
					confStat = flowMeterSettings.ConfigAsic("sel_bp", 4);
					break;
				default:
					Debug.WriteLine("Default");
					confStat = MeterClass.configStatus.CONFIG_ERROR;
					break;
			}
			
			string statStr = string.Empty;
			switch(confStat){
				case MeterClass.configStatus.CONFIG_OK:
					statStr = "Sel_bp set";
					break;
				case MeterClass.configStatus.CONFIG_ERROR:
					statStr = "Error when setting sel_bp";
					break;
				case MeterClass.configStatus.COM_ERROR:
					statStr = "Communication error";
					break;
			}
			
			MessageBox.Show(statStr, "Sel bp", MessageBoxButtons.OK);
			
			
		}
		
		/// <summary>
		/// Applies a preset as soon as the size selection changes, without updating
		/// oldMeterDimension. The custom choice keeps the current dimensions and only shows the
		/// hint.
		/// </summary>
		public void CbbFlowMeterSizeChanged(Object sender, EventArgs e){
			//Update custom flow meter size
			switch(uc_step1.GetFlowMeterIndex()){
				case 0:
					flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN20);
					uc_final.SetCustomMeterSizeLb (String.Empty);
					break;
				case 1:
					flowMeterSettings.SetMeterSize(FlowMeterClass.bodyType.DN100);
					uc_final.SetCustomMeterSizeLb (String.Empty);
					break;
				case 2:
					uc_final.SetCustomMeterSizeLb ("A custom flow meter size has been chosen,  set LEN and DIA parameters to the right.");
					break;
			}
			pgMeterSettings.Refresh();
		}

		/// <summary>
		/// Both values go through their strings and are parsed with the en-US culture set in the
		/// constructor, so every property edited in the grid must render as a number. The status
		/// from UpdateConfigSettings sets the two gating flags as in the wizard.
		/// </summary>
		public void PropertyValueChanged(Object sender, PropertyValueChangedEventArgs e)
		{
			Debug.WriteLine("Property Value Changed.");
			
			Debug.WriteLine( "GridItem: " + e.ChangedItem.Label );
			Debug.WriteLine( "Old Value: " + e.OldValue );

			//Need to parse the doubles, otherwize if one double and one int flowMeterSettings.UpdateConfigSettings will crash
			double tmpChanged = Double.Parse(e.ChangedItem.Value.ToString());
			double tmpOld = Double.Parse(e.OldValue.ToString());
			switch(flowMeterSettings.UpdateConfigSettings(e.ChangedItem.Label, tmpChanged, tmpOld)){
				case MeterClass.configStatus.CONFIG_OK:
					configurationStatus = true;
					commStatus = true;
					break;
				case MeterClass.configStatus.COM_ERROR:
					commStatus = false;
					break;
				case MeterClass.configStatus.CONFIG_ERROR:
					configurationStatus = false;
					break;
			}
			
			// Any property edit marks the meter size as custom, so a later Next does not overwrite
			// hand-edited dimensions with a preset.
			oldMeterDimension = 2;
			uc_step1.SetFlowMeterIndex(2);
		}

		//CHECKBOX TT
		public void cbSettingsCheckedChanged(Object sender, EventArgs e){
			if (cbTT.Checked) {
				cbInfoTT.Checked = true;
				plotTT = true;
				gbTTresolution.Enabled = true;
			} else {
				cbInfoTT.Checked = false;
				plotTT = false;
				gbTTresolution.Enabled = false;
			}
			Debug.WriteLine ("Settings: plotTT1: " + plotTT.ToString ());

			//CHECKBOX VELOCITY
			if(cbVelocity.Checked){
				cbInfoVel.Checked = true;
				gbVelResolution.Enabled = true;
				plotVelocity = true;
			} else {
				cbInfoVel.Checked = false;
				gbVelResolution.Enabled = false;
				plotVelocity = false;
			}
			Debug.WriteLine ("Settings: plotVel: " + plotVelocity.ToString());
			
			//CHECKBOX VOLUMETRIC FLOW
			if(cbVolumetricFlow.Checked){
				cbInfoVolFlow.Checked = true;
				gbVolFlowResolution.Enabled = true;
				plotVolumeflow = true;
			} else {
				cbInfoVolFlow.Checked = false;
				gbVolFlowResolution.Enabled = false;
				plotVolumeflow = false;
			}
			
			Debug.WriteLine ("Settings: plotVolFlow: " + plotVolumeflow.ToString ());
			
			//CHECKBOX RUNNINGAVERAGE
			if(cbRA.Checked){
				// The running-average count is copied from the Settings tab to the Measurement tab
				// when averaging is turned on.
				numInfoAverages.Value = numAverages.Value;
				cbInfoRA.Checked = true;
				plotRA = true;
			} else {
				cbInfoRA.Checked = false;
				plotRA = false;
			}

			//CHECKBOX ACCVOL
			if (cbAccVol.Checked) {
				cbInfoAccVol.Checked = true;
				plotAccVol = true;
				// Sets the accumulated-volume axis with the same ±20 s rule as CenterVol.
				int scaleFactor = 1;
				if(rbVolFlow0.Checked || rbVolFlow3.Checked){
					scaleFactor = 1;
				} else if(rbVolFlow1.Checked || rbVolFlow4.Checked){
					scaleFactor = 60;
				} else if(rbVolFlow2.Checked || rbVolFlow5.Checked){
					scaleFactor = 60*60;
				}
				double rangeVol1 = yAccVol[1] - (yVolMean * 20) / scaleFactor;
				double rangeVol2 = yAccVol[1] + (yVolMean * 20) / scaleFactor;
				if (rangeVol1 < rangeVol2)
					graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] - (yVolMean * 20) / scaleFactor, yAccVol[1] + (yVolMean * 20) / scaleFactor, panel1);
				else
					graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] + (yVolMean * 20) / scaleFactor, yAccVol[1] - (yVolMean * 20) / scaleFactor, panel1);
				
			} else {
				cbInfoAccVol.Checked = false;
				plotAccVol = false;
			}
		}
		
		/// <summary>
		/// Mirror of cbSettingsCheckedChanged for the Measurement tab. Setting a Settings-tab box
		/// raises that handler, which is what enables or disables the resolution group boxes. Here
		/// the averaging count flows the other way, from numInfoAverages to numAverages.
		/// </summary>
		public void cbInfoCheckedChanged(Object sender, EventArgs e){
			if (cbInfoTT.Checked) {
				cbTT.Checked = true;
				plotTT = true;
			} else {
				cbTT.Checked = false;
				plotTT = false;
			}
			
			if(cbInfoVel.Checked){
				cbVelocity.Checked = true;
				plotVelocity = true;
			} else {
				cbVelocity.Checked = false;
				plotVelocity = false;
			}
			
			if(cbInfoVolFlow.Checked){
				cbVolumetricFlow.Checked = true;
				plotVolumeflow = true;
			} else {
				cbVolumetricFlow.Checked = false;
				plotVolumeflow = false;
			}
			
			if(cbInfoRA.Checked){
				numAverages.Value = numInfoAverages.Value;
				cbRA.Checked = true;
				plotRA = true;
			} else {
				cbRA.Checked = false;
				plotRA = false;
			}
			if (cbInfoAccVol.Checked) {
				cbAccVol.Checked = true;
				plotAccVol = true;
				int scaleFactor = 1;
				if(rbVolFlow0.Checked || rbVolFlow3.Checked){
					scaleFactor = 1;
				} else if(rbVolFlow1.Checked || rbVolFlow4.Checked){
					scaleFactor = 60;
				} else if(rbVolFlow2.Checked || rbVolFlow5.Checked){
					scaleFactor = 60*60;
				}	
				double rangeVol1 = yAccVol[1] - (yVolMean * 20) / scaleFactor;
				double rangeVol2 = yAccVol[1] + (yVolMean * 20) / scaleFactor;
				if (rangeVol1 < rangeVol2)
					graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] - (yVolMean * 20) / scaleFactor, yAccVol[1] + (yVolMean * 20) / scaleFactor, panel1);
				else
					graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] + (yVolMean * 20) / scaleFactor, yAccVol[1] - (yVolMean * 20) / scaleFactor, panel1);
			} else {
				cbAccVol.Checked = false;
				plotAccVol = false;
			}
			
			Debug.WriteLine ("Info: plotTT: " + plotTT.ToString());
			Debug.WriteLine ("Info: plotVel: " + plotVelocity.ToString());
			Debug.WriteLine ("Info: plotVolFlow: " + plotVolumeflow.ToString());
		}
		
		/// <summary>
		/// Clicking a caption toggles its checkbox, so the label acts as part of it.
		/// </summary>
		public void lbTTClicked(Object sender, EventArgs e){
			if(cbInfoTT.Checked) cbInfoTT.Checked = false;
			else cbInfoTT.Checked = true;
		}
		
		public void lbVelocityClicked(Object sender, EventArgs e){
			if(cbInfoVel.Checked) cbInfoVel.Checked = false;
			else cbInfoVel.Checked = true;
		}
		public void lbVolClicked(Object sender, EventArgs e){
			if(cbInfoVolFlow.Checked) cbInfoVolFlow.Checked = false;
			else cbInfoVolFlow.Checked = true;
		}
		public void lbRAClicked(Object sender, EventArgs e){
			if(cbInfoRA.Checked) cbInfoRA.Checked = false;
			else cbInfoRA.Checked = true;
		}
		public void lbAccVolClicked(Object sender, EventArgs e){
			if(cbInfoAccVol.Checked) cbInfoAccVol.Checked = false;
			else cbInfoAccVol.Checked = true;
		}
		
		/// <summary>
		/// Attached only to rbVel0, so it runs both when mm/s is checked and when it is unchecked
		/// because m/s was chosen. The range box and the velocity mean are scaled by 1000 or 0.001
		/// (4 mm/s becomes 0.004 m/s), with clamping to the box limits. A "%" line is logged to the
		/// result file if one is open, and the graph is re-centered.
		/// </summary>
		public void rbVelocityScaleChanged(Object sender, EventArgs e){
			
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			
			String tempRes = datetime;
			if(rbVel0.Checked){
				flowMeterSettings.updateVelScale(0);
				try{
					numVelRange.Value = (numVelRange.Value*1000);
				} catch (System.ArgumentOutOfRangeException){
					if((numVelRange.Value*1000) >= numVelRange.Maximum){
						numVelRange.Value = numVelRange.Maximum;
					}else{
						numVelRange.Value = numVelRange.Minimum;
					}
				}

				yVelMean = (yVelMean * 1000);
				lbVelUnit.Text = rbVel0.Text;
				lbVel.Text = String.Format("{0:F2} {1}", flowMeterSettings.vel, rbVel0.Text);
				tempRes += "%Velocity scale changed to " + rbVel0.Text + "\r\n";
			}
			
			if(rbVel1.Checked){
				flowMeterSettings.updateVelScale(1);
				try{
					numVelRange.Value = numVelRange.Value*0.001m;
				} catch (System.ArgumentOutOfRangeException){
					if((numVelRange.Value*0.001m) >= numVelRange.Maximum){
						numVelRange.Value = numVelRange.Maximum;
					}else{
						numVelRange.Value = numVelRange.Minimum;
					}
				}
				
				yVelMean = yVelMean * 0.001;
				Debug.WriteLine("Yvelmean1: " + yVelMean);
				lbVelUnit.Text = rbVel1.Text;
				lbVel.Text = String.Format("{0:F4} {1}", flowMeterSettings.vel, rbVel1.Text);
				tempRes += "%Velocity scale changed to " + rbVel1.Text + "\r\n";
				double testY = (double)numVelRange.Value;
				Debug.WriteLine("Yvelmean2: " + yVelMean + ", Test: " + testY);
				
			}
			
			CenterVel ();
			try{
				sw_result.Write(tempRes);
			} catch (Exception ex){
			}
		}
		
		/// <summary>
		/// Pressing Enter in the box applies the typed range at once, with the same reseeding as
		/// BtnCenterTT.
		/// </summary>
		public void NumTTrange_keyUp(Object sender, KeyEventArgs e){
			if(e.KeyCode == Keys.Enter){
				Debug.WriteLine("NumValue: " + numTTrange.Value);
				graphTTup.SetResolution (0.0,secs*1000,yTTmean-(double)numTTrange.Value,yTTmean+(double)numTTrange.Value, panel1);
				yAckTTup = yTTmeanUp;
				yAckTTdown = yTTmeanDown;
				tickCounter = 0;
				overFlow = true;
			}
		}
		
		/// <summary>
		/// The Enter key applies the velocity range, as CenterVel does.
		/// </summary>
		public void NumVelRange_keyUp(Object sender, KeyEventArgs e){
			if(e.KeyCode == Keys.Enter){
				graphVel.SetResolution (0.0,secs*1000,yVelMean-(double)numVelRange.Value,yVelMean+(double)numVelRange.Value, panel1);
				yAckVel = yVelMean;
				tickCounter = 0;
				overFlow = true;
			}
		}
		
		public void NumVolRange_keyUp(Object sender, KeyEventArgs e){
			if(e.KeyCode == Keys.Enter){
				CenterVol();
			}
		}

		/// <summary>
		/// Only stores the frequency; it reaches the meter at the next Start.
		/// </summary>
		public void CbbSampleFreqChanged(Object sender, EventArgs e)
		{
			flowMeterSettings.sampleFreq = (int) tbSampleFreq.SelectedItem;
		}

		/// <summary>
		/// When checked, converts the range box and the mean from the unit in rbLastChecked to
		/// m3/s. Factors are rounded: 1/60 becomes 0.01667, so 120 m3/min turns into 2.0004. The
		/// accumulated volume is divided by 1000 when coming from a litre unit. volFlowScaleChanged
		/// makes the next sample re-center the graph. When unchecked, the handler only records
		/// index 0.
		/// </summary>
		public void rbVolFlow0Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			
			string tempRes = datetime;
			if(rbVolFlow0.Checked){
				flowMeterSettings.updateVolFlowScale(0);
				lbVolUnit.Text = rbVolFlow0.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow0.Text);
				lbAccVol.Text = "0.000 m3";
				tempRes += "%Volume flow scale changed to " + rbVolFlow0.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				// The accumulated-volume unit changes only when switching between the m3 group
				// (0-2) and the litre group (3-5), so only then is the extra line logged.
				if(rbLastChecked == 3 || rbLastChecked == 4 || rbLastChecked == 5){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to m3\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0: 
						tempDe = numVolRange.Value;
						break;
					case 1:
						yVolMean = yVolMean * 0.01667;
						tempDe = numVolRange.Value * 0.01667m; //m3/min -> m3/s
						break;
					case 2:
						yVolMean = yVolMean * 0.0002778;
						tempDe = numVolRange.Value * 0.0002778m; //m3/h -> m3/s
						break;
					case 3:
						yVolMean = yVolMean * 0.001;
						tempDe = numVolRange.Value * 0.001m; //l/s -> m3/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 4:
						yVolMean = yVolMean * 0.00001667;
						tempDe = numVolRange.Value * 0.00001667m; //l/min -> m3/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 5:
						yVolMean = yVolMean * 0.0000002778;
						tempDe = numVolRange.Value * 0.0000002778m; //l/h -> m3/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				// A converted range outside the box limits is clamped to the nearer limit.
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe >= numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else 	rbLastChecked = 0;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}

		/// <summary>
		/// Same pattern as rbVolFlow0Changed, converting to m3/min: for example, 2 m3/s becomes 120
		/// and 10 l/s becomes 0.6. When unchecked, it records index 1.
		/// </summary>
		public void rbVolFlow1Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			string tempRes = datetime;
			if(rbVolFlow1.Checked){
				flowMeterSettings.updateVolFlowScale(1);
				lbVolUnit.Text = rbVolFlow1.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow1.Text);
				lbAccVol.Text = "0.000 m3";
				tempRes += "%Volume flow scale changed to " + rbVolFlow1.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				if(rbLastChecked == 3 || rbLastChecked == 4 || rbLastChecked == 5){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to m3\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0:
						yVolMean = yVolMean * 60;
						tempDe = numVolRange.Value * 60;
						break;
					case 1: 
						tempDe = numVolRange.Value;
						break;
					case 2:
						yVolMean = yVolMean * 0.01667;
						tempDe = numVolRange.Value * 0.01667m; //m3/h -> m3/min
						break;
					case 3:
						yVolMean = yVolMean * 0.06;
						tempDe = numVolRange.Value * 0.06m; //l/s -> m3/min
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 4:
						yVolMean = yVolMean * 0.001;
						tempDe = numVolRange.Value * 0.001m; //l/min -> m3/min
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 5:
						yVolMean = yVolMean * 0.00001667;
						tempDe = numVolRange.Value * 0.00001667m; //l/h -> m3/min
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe >= numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else 	rbLastChecked = 1;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}

		/// <summary>
		/// Same pattern, converting to m3/h: for example, 1 l/s becomes 3.6 and 1 m3/min becomes
		/// 60. When unchecked, it records index 2.
		/// </summary>
		public void rbVolFlow2Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			string tempRes = datetime;
			if(rbVolFlow2.Checked){
				flowMeterSettings.updateVolFlowScale(2);
				lbVolUnit.Text = rbVolFlow2.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow2.Text);
				lbAccVol.Text = "0.000 m3";
				tempRes += "%Volume flow scale changed to " + rbVolFlow2.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				if(rbLastChecked == 3 || rbLastChecked == 4 || rbLastChecked == 5){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to m3\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0:
						yVolMean = yVolMean * 60 * 60;
						tempDe = numVolRange.Value * 60 * 60; //m3/s -> m3/h
						break;
					case 1:
						yVolMean = yVolMean * 60;
						tempDe = numVolRange.Value * 60; //m3/min -> m3/h
						break;
					case 2: 
						tempDe = numVolRange.Value;
						break;
					case 3:
						yVolMean = yVolMean * 3.6;
						tempDe = numVolRange.Value * 3.6m; //l/s -> m3/h
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 4:
						yVolMean = yVolMean * 0.06;
						tempDe = numVolRange.Value * 0.06m; //l/min -> m3/h
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					case 5:
						yVolMean = yVolMean * 0.001;
						tempDe = numVolRange.Value * 0.001m; //l/h -> m3/h
						flowMeterSettings.accVol = flowMeterSettings.accVol * 0.001;
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe >= numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else rbLastChecked = 2;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}
		
		/// <summary>
		/// Same pattern, converting to l/s. Coming from an m3 unit, the accumulated volume is
		/// multiplied by 1000 and an extra line is logged. When unchecked, it records index 3.
		/// </summary>
		public void rbVolFlow3Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			string tempRes = datetime;
			if(rbVolFlow3.Checked){
				flowMeterSettings.updateVolFlowScale(3);
				lbVolUnit.Text = rbVolFlow3.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow3.Text);
				lbAccVol.Text = "0.000 l";
				tempRes += "%Volume flow scale changed to " + rbVolFlow3.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				if(rbLastChecked == 0 || rbLastChecked == 1 || rbLastChecked == 2){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to l\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0:
						yVolMean = yVolMean * 1000;
						tempDe = numVolRange.Value * 1000; //m3/s -> l/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 1:
						yVolMean = yVolMean * 16.6667;
						tempDe = numVolRange.Value * 16.6667m; //m3/min -> l/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 2:
						yVolMean = yVolMean * 0.2778;
						tempDe = numVolRange.Value * 0.2778m; //m3/h -> l/s
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 3: 
						tempDe = numVolRange.Value;
						break;
					case 4:
						yVolMean = yVolMean * 0.01667;
						tempDe = numVolRange.Value * 0.01667m; //l/min -> l/s
						break;
					case 5:
						yVolMean = yVolMean * 0.0002778;
						tempDe = numVolRange.Value * 0.0002778m; //l/h -> l/s
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe > numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else rbLastChecked = 3;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}
		
		/// <summary>
		/// Same pattern, converting to l/min: for example, 0.001 m3/s becomes 60 and 2 l/s becomes
		/// 120. When unchecked, it records index 4.
		/// </summary>
		public void rbVolFlow4Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			string tempRes = datetime;
			if(rbVolFlow4.Checked){
				flowMeterSettings.updateVolFlowScale(4);
				lbVolUnit.Text = rbVolFlow4.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow4.Text);
				lbAccVol.Text = "0.000 l";
				tempRes += "%Volume flow scale changed to " + rbVolFlow4.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				if(rbLastChecked == 0 || rbLastChecked == 1 || rbLastChecked == 2){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to l\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0:
						yVolMean = yVolMean * 60 * 1000;
						tempDe = numVolRange.Value * 60 * 1000; //m3/s -> lpm
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 1:
						yVolMean = yVolMean * 1000;
						tempDe = numVolRange.Value * 1000; //m3/min -> lpm
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 2:
						yVolMean = yVolMean * 16.6667;
						tempDe = numVolRange.Value * 16.6667m; //m3/h -> lpm
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 3:
						yVolMean = yVolMean * 60;
						tempDe = numVolRange.Value * 60; //l/s -> lpm
						break;
					case 4: 
						tempDe = numVolRange.Value;
						break;
					case 5:
						yVolMean = yVolMean * 0.01667;
						tempDe = numVolRange.Value * 0.01667m; //l/h -> lpm
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe >= numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else rbLastChecked = 4;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}
		
		/// <summary>
		/// Same pattern, converting to l/h: for example, 1 m3/h becomes 1000 and 1 l/min becomes
		/// 60. When unchecked, it records index 5.
		/// </summary>
		public void rbVolFlow5Changed(Object sender, EventArgs e){
			var dt = DateTime.Now;
			var format = "{0:yyMMdd:HHmmss}";
			String datetime = "%" + String.Format(format, dt) + "\t";
			string tempRes = datetime;
			if(rbVolFlow5.Checked){
				flowMeterSettings.updateVolFlowScale(5);
				
				lbVolUnit.Text = rbVolFlow5.Text;
				lbVol.Text = String.Format("{0:F9} {1}", flowMeterSettings.vol, rbVolFlow5.Text);
				lbAccVol.Text = "0.000 l";
				tempRes += "%Volume flow scale changed to " + rbVolFlow5.Text + "\r\n";
				try{
					sw_result.Write(tempRes);
				} catch (Exception ex){
				}
				if(rbLastChecked == 0 || rbLastChecked == 1 || rbLastChecked == 2){
					tempRes = datetime;
					tempRes += "%Accumulated volume scale changed to l\r\n";
					try{
						sw_result.Write(tempRes);
					} catch (Exception ex){
					}
				}
				decimal tempDe = 0;
				switch (rbLastChecked){
					case 0:
						yVolMean = yVolMean * 60 * 60 * 1000;
						tempDe = numVolRange.Value * 60 * 60 * 1000; //m3/s -> lph
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 1:
						yVolMean = yVolMean * 60 * 1000;
						tempDe = numVolRange.Value * 60 * 1000; //m3/min -> lph
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 2:
						yVolMean = yVolMean * 1000;
						tempDe = numVolRange.Value * 1000; //m3/h -> lph
						flowMeterSettings.accVol = flowMeterSettings.accVol * 1000;
						break;
					case 3:
						yVolMean = yVolMean * 60 * 60;
						tempDe = numVolRange.Value * 60 * 60; //l/s -> lph
						break;
					case 4:
						yVolMean = yVolMean * 60;
						tempDe = numVolRange.Value * 60; //l/min -> lph
						break;
					case 5: 
						tempDe = numVolRange.Value;
						break;
					default:
						tempDe = numVolRange.Value;
						break;
				}
				try{
					numVolRange.Value = tempDe;
				} catch (System.ArgumentOutOfRangeException){
					if(tempDe > numVolRange.Maximum){
						numVolRange.Value = numVolRange.Maximum;
					}else{
						numVolRange.Value = numVolRange.Minimum;
					}
				}
				
				volFlowScaleChanged = true;
			} else rbLastChecked = 5;
			Debug.WriteLine("numVolRange: " +numVolRange.Value.ToString() );
		}
		
		

		/// <summary>
		/// One-way copy; numInfoAverages has no ValueChanged handler, so nothing copies back.
		/// </summary>
		public void numAverageChanged(Object sender, EventArgs e)
		{
			numInfoAverages.Value = numAverages.Value;
		}

		/// <summary>
		/// Uses the selected tab to find the curve, tabNo - 1, because tab 0 is tpSettings. The
		/// changed flag is set before the header check, so header edits also mark the curve for
		/// checking. The cell is parsed, written back in normalized form and stored with
		/// SetKurveValue; text that does not parse restores the stored value.
		/// </summary>
		void dgvKcurve_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
		{
			//Event triggers when values are changed
			int tabNo = tcKcurve.SelectedIndex;
			int colNo = e.ColumnIndex;
			int rowNo = e.RowIndex; 
			double val = 0;
			kcurveValueChanged[tabNo-1] = true;
			//In this case the header is changed. No need to save config
			if (colNo < 0)
				return;
			
			Debug.WriteLine ("MainForm: dgvKcurve_CellValueChanged");
			Debug.WriteLine ("tab " + tabNo);
			Debug.WriteLine ("col " + colNo);
			Debug.WriteLine ("row " + rowNo);
			// Mono raises this for a value typed into the new-row placeholder before the row is
			// committed, while the cell still reads null; it is handled once the edit has ended.
			if (rowNo == dgvKcurve[tabNo-1].NewRowIndex) {
				BeginInvoke(new DataGridViewCellEventHandler(dgvKcurve_CellValueChanged), sender, e);
				return;
			}
			// Mono raises this event again for the handler's own writes below, even of an equal
			// value, so the handler is detached until they are done.
			dgvKcurve[tabNo-1].CellValueChanged -= dgvKcurve_CellValueChanged;
			
			try {
				// Reading the value serves as a null check. A cleared cell is given "0", so the
				// parse below yields 0.
				Debug.WriteLine ("string value: " + dgvKcurve[tabNo-1].Rows [rowNo].Cells [colNo].Value.ToString());
			} catch(System.NullReferenceException) {
				dgvKcurve[tabNo-1].Rows[rowNo].Cells[colNo].Value = val.ToString();
			}
			
			try {
				// A comma is accepted as the decimal mark: "1,5" becomes "1.5" and parses as 1.5.
				val = System.Convert.ToDouble (dgvKcurve[tabNo-1].Rows[rowNo].Cells[colNo].Value.ToString().Replace (",", "."));
				dgvKcurve[tabNo-1].Rows[rowNo].HeaderCell.Value = rowNo.ToString ();
				if (colNo == 0) {
					// When one column of a row is entered and the other is still empty, the other
					// is set to 0 in both the grid and the curve, so each stored point always has
					// a V and a K. The 0 is a double, like the values the grid is filled with: Mono
					// parses a typed value into the type of the value the cell holds.
					try {
						dgvKcurve[tabNo-1].Rows[rowNo].Cells[1].Value.ToString();
					} catch(System.NullReferenceException) {
						dgvKcurve[tabNo-1].Rows[rowNo].Cells[1].Value = 0.0;
						flowMeterSettings.SetKurveValue (0.0, tabNo-1, 1, rowNo);
					}
					// The cell is rewritten from the parsed double, so "01.50" is shown as "1.5".
					dgvKcurve[tabNo-1].Rows[rowNo].Cells[colNo].Value = val.ToString ();
					flowMeterSettings.SetKurveValue (val, tabNo-1, colNo, rowNo);
				}
				if (colNo == 1) {
					try {
						dgvKcurve[tabNo-1].Rows[rowNo].Cells[0].Value.ToString();
					} catch(System.NullReferenceException) {
						dgvKcurve[tabNo-1].Rows[rowNo].Cells[0].Value = 0.0;
						flowMeterSettings.SetKurveValue (0.0, tabNo-1, 0, rowNo);
					}
					dgvKcurve[tabNo-1].Rows[rowNo].Cells[colNo].Value = val.ToString ();
					flowMeterSettings.SetKurveValue (val, tabNo-1, colNo, rowNo);
				}
			} catch (System.FormatException) {
				//The user has written a none double value in the cell. We need to reload the old values.
				Debug.WriteLine ("format exception");
				Debug.WriteLine ("reload old values");
				if (colNo == 0)
					dgvKcurve[tabNo-1].Rows [rowNo].Cells [colNo].Value = MeterClass.config.curve[tabNo-1].colV [rowNo];
				if (colNo == 1)
					dgvKcurve[tabNo-1].Rows [rowNo].Cells [colNo].Value = MeterClass.config.curve[tabNo-1].colK [rowNo];
			}
			dgvKcurve[tabNo-1].CellValueChanged += dgvKcurve_CellValueChanged;
		}
		
		/// <summary>
		/// Marks the selected tab's curve as changed. Once the new row's index reaches
		/// MAX_ROWS_IN_KCURVE, adding is turned off. Otherwise the row above is painted white as a
		/// data row and the new placeholder is shaded gray.
		/// </summary>
		void dgvKcurve_RowAdded(Object sender, DataGridViewRowEventArgs e)
		{
			Debug.WriteLine ("Row added");
			Debug.WriteLine ("Row index: " + e.Row);
			kcurveValueChanged[tcKcurve.SelectedIndex-1] = true;

			if (e.Row.Index == MeterClass.MAX_ROWS_IN_KCURVE){
				dgvKcurve[tcKcurve.SelectedIndex - 1].AllowUserToAddRows = false;
			} else {
				dgvKcurve[tcKcurve.SelectedIndex - 1].Rows[e.Row.Index - 1].DefaultCellStyle.BackColor = Color.White;
				dgvKcurve[tcKcurve.SelectedIndex - 1].Rows[e.Row.Index].DefaultCellStyle.BackColor = Color.LightGray;
			}
		}
		
		void dgvKcurve_UserDeletedRow(Object sender, DataGridViewRowsRemovedEventArgs e)
		{
			Debug.WriteLine("Row removed");
			Debug.WriteLine("Row index: " + e.RowIndex);
			// Mono also raises this when a grid binds and re-creates its new-row placeholder, which
			// stands at index L of the raising grid's curve, and when a grid being disposed drops its
			// columns and then its rows. Only a user's delete of a data row changes the curve.
			if(e.RowIndex >= MeterClass.config.curve[Array.IndexOf(dgvKcurve, sender)].L || ((DataGridView)sender).ColumnCount == 0)
				return;
			// Deleting a row frees a slot, so adding is allowed again below the maximum. The curve
			// length drops by one, the stored point is removed and the row headers from the
			// deleted index on are renumbered: deleting row 2 of 5 leaves L = 4 and relabels the
			// rows now at 2 and 3.
			if(dgvKcurve[tcKcurve.SelectedIndex-1].RowCount < MeterClass.MAX_ROWS_IN_KCURVE){
				dgvKcurve[tcKcurve.SelectedIndex-1].AllowUserToAddRows = true;
			}
			MeterClass.config.curve[tcKcurve.SelectedIndex - 1].L--;
			flowMeterSettings.RemoveKcurveValue(tcKcurve.SelectedIndex - 1, e.RowIndex);
			for (int i = e.RowIndex; i < MeterClass.config.curve[tcKcurve.SelectedIndex - 1].L; i++)
			{
				dgvKcurve[tcKcurve.SelectedIndex-1].Rows[i].HeaderCell.Value = i.ToString();
			}
		}

		/// <summary>
		/// Outside debug mode, entering the Measurement tab first checks each curve flagged as
		/// changed. A failed check is reported but does not block the switch, and the flag is
		/// cleared either way. The tab then stays open only if both gating flags are true;
		/// otherwise the Settings tab is selected again and the reason is shown.
		/// </summary>
		public void tabControl1SelectedIndexChanged(Object sender, EventArgs e)
		{
			//If we use the debug mode the controller will not communicate with the ASIC. We cannot then check if the settings have been setted.
			if(!(debugState == 2)) {
				//If we are going to the info-tab we need to make sure the ASIC has been configured correctly
				if (tabControl1.SelectedTab == tabInfo) {
					for(int j = 0; j < kcurveValueChanged.Length; j++){
						MeterClass.configStatus conf = MeterClass.configStatus.CONFIG_ERROR;
						if(kcurveValueChanged[j]){
							conf = flowMeterSettings.CheckKcurveValues(j);
							if(conf == MeterClass.configStatus.CONFIG_ERROR){
								MessageBox.Show("Error in K-curve " + j + ". \nValues in V-column has to be written in ascending order. \nCalculations of velocity and volume flow might have errors.");
							}
							kcurveValueChanged[j] = false;
						}
					}
					if (commStatus && configurationStatus) {
						tabControl1.SelectedTab = tabInfo;
						Debug.WriteLine("In infotab");
					} else {
						tabControl1.SelectedTab = tabSettings;
						string errorMsg;
						if(!commStatus) {
							errorMsg = "Check that the connection to the ASIC is open";
						} else {
							errorMsg = "The ASIC has not been set up correctly";
						}
						MessageBox.Show("Configuration not ok: " + errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}
		
		/// <summary>
		/// Invoke blocks the thread that raised the event until handleReceivedData has run on the
		/// form's thread, so samples are handled one at a time.
		/// </summary>
		private void DataReceived(Object sender, MeterClass.MyDataReceivedEventArgs e)
		{
			Debug.WriteLine(String.Format("Data received time is: {0:ss.fff}", DateTime.Now));
			this.Invoke (new dataReceivedDelegate(handleReceivedData));
		}


		/// <summary>
		/// Handles one sample. It shifts the two-point buffers, updates the running averages and
		/// means, re-centers the axes at tick 2, plots the enabled series, updates the labels and
		/// either advances tickCounter or, on wrap or overflow, rescales and restarts. Every sample
		/// ends with a line in the result file.
		/// </summary>
		public void handleReceivedData()
		{
			
			Debug.WriteLine(String.Format("{0:ffff}", DateTime.Now));
			int errorFlagTT1 = 0;
			int errorFlagTT2 = 0;
			int errorFlagVel = 0;
			int errorFlagVol = 0;
			int errorFlagAccvol = 0;
			
			// The x position is in ms, computed in integer arithmetic. At 4 Hz, tick 3 spans
			// 750-1000; at 32 Hz each step is truncated to 31 ms.
			xDouble [0] = tickCounter * 1000 / (int) tbSampleFreq.SelectedItem;
			xDouble[1] = xDouble[0] + 1000 / (int) tbSampleFreq.SelectedItem;
			
			yTT1 [0] = yTT1 [1];
			yTT1 [1] = flowMeterSettings.ttup;
			yTT2 [0] = yTT2 [1];
			yTT2 [1] = flowMeterSettings.ttdown;
			yVel [0] = yVel [1];
			yVel [1] = flowMeterSettings.vel;
			yVol [0] = yVol [1];
			yVol [1] = flowMeterSettings.vol;
			
			double sumVel = 0;
			double sumVol = 0;
			// Right after a unit change the graph is re-centered and this sample's running-average
			// update is skipped.
			if(volFlowScaleChanged){
				CenterVol();
				volFlowScaleChanged = false;
			} else {
				
				velValues.Add (flowMeterSettings.vel);
				// The window is capped at numInfoAverages: with 7, the eighth value drops the
				// oldest. Dividing by Count means the first samples average fewer values.
				if(velValues.Count > numInfoAverages.Value){
					velValues.RemoveAt(0);
				}
				foreach(double d in velValues){
					sumVel += d;
				}

				volValues.Add (flowMeterSettings.vol);
				if(volValues.Count > numInfoAverages.Value){
					volValues.RemoveAt(0);
				}
				foreach(double d in volValues){
					sumVol += d;
				}

				yVelRA[0] = yVelRA[1];
				yVelRA[1] = sumVel / velValues.Count;
				
				yVolRA[0] = yVolRA[1];
				yVolRA[1] = sumVol / volValues.Count;
			}
			yAccVol [0] = yAccVol [1];
			yAccVol [1] = flowMeterSettings.accVol;

			// Warm-up: for the first two samples of a run the means are simply the latest values.
			if(!overFlow && tickCounter<2)
			{
				yTTmean = (yTT1[1] + yTT2[1])/2;
				
				yVelMean = yVel[1];
				
				yVolMean = yVol[1];
			}
			else
			{
				
				int divCounter;
				// Starting after a plain start, the sums begin at tick 2, so tickCounter - 1 is
				// the number of samples summed (1 at tick 2). After a rescale, tickCounter + 1
				// counts the seeded mean as one sample.
				if(!overFlow)
					divCounter = tickCounter - 1;
				else
					divCounter = tickCounter + 1;
				// A zero transit time is treated as missing: the current mean is added in its
				// place, leaving the mean unchanged, and the error square is shown.
				if(yTT1 [1] != 0)
				{
					yAckTTup += yTT1 [1];
					graphTTup.unshowErrorSquare (panel1);
				}else{
					graphTTup.showErrorSquare(panel1, "Transit time is 0");
					
					yAckTTup += yTTmeanUp;
				}
				
				// The first sample after a rescale resets each sum to its current mean, so
				// divCounter 1 gives back the same mean.
				if(tickCounter == 0 && overFlow)
					yAckTTup = yTTmeanUp;
				
				yTTmeanUp = yAckTTup/(divCounter);
				
				if(yTT2 [1] != 0)
				{
					yAckTTdown += yTT2 [1];
					graphTTdown.unshowErrorSquare (panel1);
				}else{
					graphTTdown.showErrorSquare(panel1, "Transit time is 0");
					
					yAckTTdown += yTTmeanDown;
				}
				if(tickCounter == 0 && overFlow)
					yAckTTdown = yTTmeanDown;
				yTTmeanDown = yAckTTdown/(divCounter);
				
				yTTmean = (yTTmeanUp+yTTmeanDown)/2;


				if(yVel[1] != 0)
					yAckVel += yVel [1];
				else{
					yAckVel += yVelMean;
				}
				if(tickCounter == 0 && overFlow)
					yAckVel = yVelMean;
				yVelMean = (yAckVel)/(divCounter);
				
				if(yVol[1] != 0)
					yAckVol += yVol [1];
				else{
					yAckVol += yVolMean;
				}
				
				if(tickCounter == 0 && overFlow)
					yAckVol = yVolMean;
				yVolMean = (yAckVol)/(divCounter);
				
			}
			
			// At tick 2 all axes are re-centered on the new means. If the two transit-time means
			// differ by more than twice the range, the range is widened: up 100.0, down 100.4 and
			// range 0.1 give a center of 100.2 and a new range of (100.4 - 100.2) * 1.5 = 0.3.
			if (tickCounter == 2 && !overFlow) {
				if(Math.Abs(yTTmeanUp - yTTmeanDown) > (double) numTTrange.Value*2){
					numTTrange.Value = (decimal) ((Math.Max(yTTmeanUp, yTTmeanDown) - yTTmean)*1.5);
				}
				graphTTup.SetResolution (0.0,secs*1000,yTTmean-(double)numTTrange.Value,yTTmean+(double)numTTrange.Value, panel1);
				graphVel.SetResolution (0.0,secs*1000,yVelMean-(double)numVelRange.Value,yVelMean+(double)numVelRange.Value, panel1);
				graphVol.SetResolution (0.0,secs*1000,yVolMean-(double)numVolRange.Value,yVolMean+(double)numVolRange.Value, panel1);
				
				int scaleFactor = 1;
				if(rbVolFlow0.Checked || rbVolFlow3.Checked)
					scaleFactor = 1;
				if(rbVolFlow1.Checked || rbVolFlow4.Checked)
					scaleFactor = 60;
				if(rbVolFlow2.Checked || rbVolFlow5.Checked)
					scaleFactor = 60*60;
				// The same ±20 s rule as CenterVol. A total of zero uses a small fixed span above
				// 0.
				if(yAccVol[1] != 0){
					double rangeVol1 = yAccVol[1] - (yVolMean * 20) / scaleFactor;
					double rangeVol2 = yAccVol[1] + (yVolMean * 20) / scaleFactor;
					if (rangeVol1 < rangeVol2)
						graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] - (yVolMean * 20) / scaleFactor, yAccVol[1] + (yVolMean * 20) / scaleFactor, panel1);
					else
						graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] + (yVolMean * 20) / scaleFactor, yAccVol[1] - (yVolMean * 20) / scaleFactor, panel1);
				} else 
					graphAccVol.SetResolution (0.0, secs * 1000, 0.0, 0.000005, panel1);
			}
			
			if (!overFlow) {
				// In the first run the plotting waits for tick 2, so no segment is drawn from the
				// zeroed buffers. After a rescale it plots from tick 0. A PlotGraph return of 1
				// triggers the rescale further down.
				if (plotTT && tickCounter > 1) {
					errorFlagTT1 = graphTTup.PlotGraph (panel1, xDouble, yTT1, Color.Red, rbTTfixed.Checked);
					errorFlagTT2 = graphTTup.PlotGraph (panel1, xDouble, yTT2, Color.Blue, rbTTfixed.Checked);
				}
				
				if (plotVelocity && tickCounter > 1) {
					errorFlagVel = graphVel.PlotGraph (panel1, xDouble, yVel, Color.Orchid, rbVelFixed.Checked);
				}
				
				if (plotVolumeflow && tickCounter > 1) {
					errorFlagVol = graphVol.PlotGraph (panel1, xDouble, yVol, Color.Khaki, rbVolFixed.Checked);
				}
				
				if (plotRA && plotVelocity && tickCounter > 1) {
					graphVel.PlotGraph (panel1, xDouble, yVelRA, Color.Aquamarine, rbVelFixed.Checked);
				}
				if (plotRA && plotVolumeflow && tickCounter > 1) {
					graphVol.PlotGraph (panel1, xDouble, yVolRA, Color.DarkOrchid, rbVolFixed.Checked);
				}
				if (plotAccVol && tickCounter > 1) {
					errorFlagAccvol = graphAccVol.PlotGraph (panel1, xDouble, yAccVol, Color.PapayaWhip, false);
				}
			} else {
				if (plotTT) {
					errorFlagTT1 = graphTTup.PlotGraph (panel1, xDouble, yTT1, Color.Red, rbTTfixed.Checked);
					errorFlagTT2 = graphTTup.PlotGraph (panel1, xDouble, yTT2, Color.Blue, rbTTfixed.Checked);
				}
				if (plotVelocity) {
					errorFlagVel = graphVel.PlotGraph (panel1, xDouble, yVel, Color.Orchid, rbVelFixed.Checked);
				}
				if (plotVolumeflow) {
					errorFlagVol = graphVol.PlotGraph (panel1, xDouble, yVol, Color.Khaki, rbVolFixed.Checked);
				}
				
				if (plotRA && plotVelocity) {
					graphVel.PlotGraph (panel1, xDouble, yVelRA, Color.Aquamarine, rbVelFixed.Checked);
				}
				if (plotRA && plotVolumeflow) {
					graphVol.PlotGraph (panel1, xDouble, yVolRA, Color.DarkOrchid, rbVolFixed.Checked);
				}
				if (plotAccVol) {
					errorFlagAccvol = graphAccVol.PlotGraph (panel1, xDouble, yAccVol, Color.PapayaWhip, false);
				}
			}
		
			// Labels show the raw sample values in the selected units: two decimals for mm/s and
			// four for m/s.
			lbTTUpValue.Text = String.Format("{0:F6} us", flowMeterSettings.ttup);
			lbTTDownValue.Text = String.Format("{0:F6} us", flowMeterSettings.ttdown);
			if(rbVel0.Checked)
				lbVel.Text = String.Format("{0:F2} mm/s", flowMeterSettings.vel);
			if(rbVel1.Checked)
				lbVel.Text = String.Format("{0:F4} m/s", flowMeterSettings.vel);
			if (rbVolFlow0.Checked)
				lbVol.Text = String.Format("{0:F9} m3/s", flowMeterSettings.vol);
			else if (rbVolFlow1.Checked)
				lbVol.Text = String.Format("{0:F9} m3/min", flowMeterSettings.vol);
			else if (rbVolFlow2.Checked)
				lbVol.Text = String.Format("{0:F9} m3/h", flowMeterSettings.vol);
			else if (rbVolFlow3.Checked)
				lbVol.Text = String.Format("{0:F9} lps", flowMeterSettings.vol);
			else if (rbVolFlow4.Checked)
				lbVol.Text = String.Format("{0:F9} lpmin", flowMeterSettings.vol);
			else if (rbVolFlow5.Checked)
				lbVol.Text = String.Format("{0:F9} lph", flowMeterSettings.vol);
			
			// m3 units show the accumulated volume in m3 and litre units in l, matching the
			// conversions done by the unit handlers.
			if (rbVolFlow0.Checked || rbVolFlow1.Checked || rbVolFlow2.Checked)
				lbAccVol.Text = String.Format("{0:F6} m3", flowMeterSettings.accVol);
			else
				lbAccVol.Text = String.Format("{0:F6} l", flowMeterSettings.accVol);
			
			lbTempText.Text = "Fluid temperature";
			lbTempValue.Text = String.Format("{0:F3} °C", flowMeterSettings.temp);
			
			// When x passes the panel's end (secs * 1000 ms) or any plot reports 1, the panel is
			// cleared, tickCounter restarts and overFlow is set. A flagged series gets a new range
			// of half the span between its graph's GetYmin and GetYmax, and every axis is
			// re-centered on its mean.
			if(xDouble[1] > secs*1000 || (errorFlagTT1 == 1 || errorFlagTT2 == 1) || errorFlagVel == 1 || errorFlagVol == 1 || errorFlagAccvol ==1){
				
				if(errorFlagTT1 == 1 || errorFlagTT2 == 1){
					numTTrange.Value = (decimal)((graphTTup.GetYmax() - graphTTup.GetYmin())/2);
				}
				
				if(errorFlagVel == 1){
					numVelRange.Value = (decimal)((graphVel.GetYmax() - graphVel.GetYmin())/2);
				}

				if(errorFlagVol == 1){
					numVolRange.Value = (decimal)((graphVol.GetYmax() - graphVol.GetYmin())/2);
				}
				tickCounter = 0;
				panel1.Refresh ();
				overFlow = true;
				
				graphTTup.SetResolution (0.0, secs * 1000, yTTmean - (double)numTTrange.Value, yTTmean + (double)numTTrange.Value, panel1);
				graphVel.SetResolution (0.0, secs * 1000, yVelMean - (double)numVelRange.Value, yVelMean + (double)numVelRange.Value, panel1);
				graphVol.SetResolution (0.0, secs * 1000, yVolMean - (double)numVolRange.Value, yVolMean + (double)numVolRange.Value, panel1);
				
				if(errorFlagAccvol == 1){
					//Set the range to a value so that the running average will remain in the graph
					int scaleFactor = 1;
					if(rbVolFlow0.Checked || rbVolFlow3.Checked)
						scaleFactor = 1;
					if(rbVolFlow1.Checked || rbVolFlow4.Checked)
						scaleFactor = 60;
					if(rbVolFlow2.Checked || rbVolFlow5.Checked)
						scaleFactor = 60*60;
					
					double rangeVol1 = yAccVol[1] - (yVolMean * 20) / scaleFactor;
					double rangeVol2 = yAccVol[1] + (yVolMean * 20) / scaleFactor;
					if (rangeVol1 < rangeVol2)
						graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] - (yVolMean * 20) / scaleFactor, yAccVol[1] + (yVolMean * 20) / scaleFactor, panel1);
					else
						graphAccVol.SetResolution (0.0, secs * 1000, yAccVol[1] + (yVolMean * 20) / scaleFactor, yAccVol[1] - (yVolMean * 20) / scaleFactor, panel1);
				}
			} else {
				// Without a wrap or overflow, the next sample moves one step to the right.
				tickCounter++;
			}

			//--PRINT TO FILE--//
			printToFile ();
			// The error state is cleared only after printToFile has written it.
			flowMeterSettings.errorState = 0;
		}
		

		private void TmrMeasTick(Object sender, EventArgs e){}
		
		/// <summary>
		/// Runs every 500 ms, counting down from twice the calibration length: 60 s gives 120
		/// ticks. Every tick, including the last, either adds both transit times to the sums or, if
		/// either is 0, drops one from zeroCalibSamples. The last tick stops the meter and turns
		/// the averages into mechanical_dzc and mechanical_dsos.
		/// </summary>
		private void TmrZeroFlowTick(Object sender, EventArgs e){
			timerCounter--;
			
			if (timerCounter == 0) {
				//No more data should be sent to the zero-flow-window
				tmrZeroFlow.Enabled = false;
				//Stop measurement
				flowMeterSettings.stopMeasurement();
				
				uc_final.UpdateProgressBar(pgbMax);
				uc_final.UpdateUC("Zero flow calibration finished");
				
				//Sum up the values
				if (flowMeterSettings.ttup != 0 && flowMeterSettings.ttdown != 0) {
					yTTmeanUp += flowMeterSettings.ttup;
					yTTmeanDown += flowMeterSettings.ttdown;
				} else {
					zeroCalibSamples--;
				}
				
				Debug.WriteLine("Innan delning: TTupMean: " + yTTmeanUp + ", TTdownMean: " + yTTmeanDown);
				
				//Calculate the values
				if(zeroCalibSamples == 0){
					// With no valid samples nothing is divided and the settings keep their old
					// values; the navigation buttons are enabled again.
					uc_final.UpdateUC("No valid measurements");
					btnUcBack.Enabled = true;
					btnUcNext.Enabled = true;
				} else {
				
				yTTmeanUp = yTTmeanUp / zeroCalibSamples;
				yTTmeanDown = yTTmeanDown / zeroCalibSamples;
				Debug.WriteLine("TTupMean: " + yTTmeanUp + ", TTdownMean: " + yTTmeanDown);
				//Set up new parameters
				flowMeterSettings.mechanical_dzc = (yTTmeanDown - yTTmeanUp) * 0.5e-6;
				flowMeterSettings.mechanical_dsos = ((yTTmeanDown + yTTmeanUp) * 1.0e-6) * 0.5
					- (flowMeterSettings.mechanical_len / _SOS_REF);
				//Update propertygrid
				pgMeterSettings.Refresh();
				
				//Could not find event when something was changed in the propertygrid. Manually enable next-button
				btnUcBack.Enabled = true;
				// Both buttons were disabled by ZeroFlowCalib and are enabled here once the
				// results are in.
				btnUcNext.Enabled = true;
				}
			} else {
				Debug.WriteLine("TimerCounter: " + timerCounter + " yTTup: " + flowMeterSettings.ttup + " yTTdown: " + flowMeterSettings.ttdown);
				
				if (flowMeterSettings.ttup != 0 && flowMeterSettings.ttdown != 0) {
					yTTmeanUp += flowMeterSettings.ttup;
					yTTmeanDown += flowMeterSettings.ttdown;
				} else {
					zeroCalibSamples--;
				}

				uc_final.UpdateProgressBar(pgbMax - timerCounter);
				uc_final.UpdateUC("TTup: " + flowMeterSettings.ttup + "\nTTdown: " + flowMeterSettings.ttdown);
			}
		}
		
		public void loadFileToolStripMenuItemClick(Object sender, EventArgs e)
		{
			LoadConfig();
		}

		public void saveFileToolStripMenuItemClick(Object sender, EventArgs e)
		{
			SaveConfig();
		}

		public void exitToolStripMenuItemClick(Object sender, EventArgs e)
		{
			Close();
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Windows shutdown closes without asking. Otherwise answering No cancels the close.
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.WindowsShutDown) return;
			
			// Confirm user wants to close
			DialogResult dr = MessageBox.Show(this, "Are you sure you want to exit?","Closing", MessageBoxButtons.YesNo);
			switch(dr)
			{
				case DialogResult.No:
					e.Cancel = true;
					break;
				default:
					break;
			}
		}


		public void aboutToolStripMenuItemClick(Object sender, EventArgs e)
		{
			about.Show();
		}
		
		/// <summary>
		/// Clears the sums, disables navigation and sets the tick counters to twice the calibration
		/// length. The normal-mode sample rate of 500 matches the 2 Hz entry in BtnStartMeasClick
		/// and the 500 ms timer interval, so each tick sees one new sample. It returns 1 and clears
		/// both gating flags if the rate cannot be set, and 0 after starting the meter and the
		/// timer.
		/// </summary>
		private int ZeroFlowCalib(){
			yTTmeanUp = 0;
			yTTmeanDown = 0;
			
			btnUcNext.Enabled = false;
			btnUcBack.Enabled = false;
			
			timerCounter = (int)numTimeSetting.Value * 2;
			zeroCalibSamples = timerCounter;
			pgbMax = zeroCalibSamples;
			uc_final.SetPgbMax(pgbMax);
			uc_final.ResetProgressBar();
			
			//Calulate the speed of sound depending on temperature
			_SOS_REF = CalcSOS((double)numFluidTemp.Value);

			Debug.WriteLine("Speed of sound: " + _SOS_REF);
			
			// measType is only written to debug output here.
			FlowMeterClass.shiftType measType = (FlowMeterClass.shiftType) (uc_step1.GetSelectedIndex() + 1);
			Debug.WriteLine("MeasType: " + measType);

			pgProgress.Value = 100;
			MeterClass.configStatus conStat = flowMeterSettings.SetSampleRate(500u, false);
			if(conStat != MeterClass.configStatus.CONFIG_OK){
				configurationStatus = false;
				commStatus = false;
				return 1;
			} else {
				configurationStatus = true;
				commStatus = true;
				
			//Start measurements
			flowMeterSettings.startMeasurement(false);
			
			tmrZeroFlow.Interval = 500;
			tmrZeroFlow.Enabled = true;
			return 0;
			}
		}
		
		/// <summary>
		/// Fifth-order polynomial in °C. At 0 °C it gives 1402.39; at 20 °C about 1482.36, close to
		/// the 1483 that _SOS_REF starts with.
		/// </summary>
		private double CalcSOS(double temp){
			double SOS_Calc = 3.16081885E-9*Math.Pow(temp,5)-1.48150040E-6*Math.Pow(temp,4)+3.34558776E-4*
				Math.Pow(temp,3)-5.81142290E-2*Math.Pow(temp,2)+5.03835027*temp+1402.38744;

			return SOS_Calc;
		}
		
		/// <summary>
		/// Writes one tab-separated line per sample, in the column order of the header in
		/// resultFileHeader. Values are printed with thirteen decimals, and each line ends with a
		/// trailing tab. It needs sw_result to be open, which holds while DataReceived is
		/// subscribed.
		/// </summary>
		private void printToFile(){
			var dt = DateTime.Now;
			var formatDate = "{0:yyMMdd}";
			var formatTime = "{0:HHmmss}";
			
			String formattedDate = String.Format(formatDate, dt);
			String formattedTime = String.Format(formatTime, dt);
			
			String tempString = formattedDate + "\t";
			tempString += formattedTime + "\t";
			tempString += flowMeterSettings.errorState.ToString() + "\t";
			tempString += flowMeterSettings.currentPackage.ToString() + "\t";
			tempString += flowMeterSettings.GetAmp().ToString() + "\t";
			tempString += flowMeterSettings.GetHfConst().ToString() + "\t";
			
			tempString += String.Format("{0:F13}", flowMeterSettings.ttup) + "\t";
			tempString += String.Format("{0:F13}", flowMeterSettings.ttdown) + "\t";
			tempString += String.Format("{0:F13}", flowMeterSettings.vel) + "\t";
			tempString += String.Format("{0:F13}", yVelRA[1]) + "\t";
			tempString += String.Format("{0:F13}", flowMeterSettings.vol) + "\t";
			tempString += String.Format("{0:F13}", yVolRA[1]) + "\t";
			tempString += String.Format("{0:F13}", flowMeterSettings.accVol) + "\t";
			tempString += String.Format("{0:F13}", flowMeterSettings.temp) + "\t";
			
			sw_result.WriteLine(tempString);
		}
		
		/// <summary>
		/// Every header line starts with "%". The header records the meter dimensions, units, chip
		/// settings, comments and operator, followed by blank lines and the column names that
		/// printToFile's data lines follow.
		/// </summary>
		private string resultFileHeader{
			get{
				string tempString = string.Empty;
				tempString += "%LEN=" + flowMeterSettings.mechanical_len + "\r\n";
				tempString += "%DIA=" + flowMeterSettings.mechanical_dia + "\r\n";
				tempString += "%DSOS=" + flowMeterSettings.mechanical_dsos + "\r\n";
				tempString += "%DZC=" + flowMeterSettings.mechanical_dzc + "\r\n";
				tempString += "%Number of values in running average: " + numAverages.Value + "\r\n";
				
				if(rbVel0.Checked)
					tempString += "%Velocity unit: " + rbVel0.Text + "\r\n";
				if(rbVel1.Checked)
					tempString += "%Velocity unit: " + rbVel1.Text + "\r\n";
				
				if(rbVolFlow0.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow0.Text + "\r\n";
				if(rbVolFlow1.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow1.Text + "\r\n";
				if(rbVolFlow2.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow2.Text + "\r\n";
				if(rbVolFlow3.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow3.Text + "\r\n";
				if(rbVolFlow4.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow4.Text + "\r\n";
				if(rbVolFlow5.Checked)
					tempString += "%Volume flow unit: " + rbVolFlow5.Text + "\r\n";
				
				tempString += "%ASIC settings: " + "\r\n";
				tempString += "%LoopC: " + flowMeterSettings.LoopC +  ", SMark: " + flowMeterSettings.Smark + ", Sspace: " + flowMeterSettings.SSpace + "\r\n";
				tempString += "%PTRIG: " + flowMeterSettings.ptrig + ", PTRIG_LOW: " + flowMeterSettings.ptrigLow + ", PTRIG_HIGH: " + flowMeterSettings.ptrigHigh + "\r\n";
				
				
				// The comment box is split into its lines. The first line follows
				// "%Comments:" and each later line becomes its own "%" line, so every header line
				// stays marked with "%" ahead of the tab-separated data.
				if(tbComments.Text.Contains("\r") || tbComments.Text.Contains("\n")){
					// "\r\n" comes first in the list so Windows line breaks split once rather than
					// twice. "a\r\nb" yields "a" and "b".
					string[] delimiter = new string[] {"\r\n", "\r", "\n"};
					string[] resultstr = tbComments.Text.Split(delimiter, StringSplitOptions.None);
					
					tempString += "%Comments: " + resultstr[0] + "\r\n";
					if(resultstr.Length > 1){
						for(int i = 1; i < resultstr.Length; i++){
							tempString += "%" + resultstr[i] + "\r\n";
						}
					}
					
				} else {
					tempString += "%Comments: " + tbComments.Text.ToString() + "\r\n";
				}
				
				tempString += "%Operator: " + tbOperator.Text.ToString() + "\r\n";
				
				tempString += "\r\n\r\n\r\n\r\n\r\n";
				// time1 and time2 are the up and down transit times, in the same order printToFile
				// writes them.
				tempString += "%Date\tTime\tErrorstate\tPackage_nr\tAmp\thfconst\ttime1\ttime2\tVelocity\tRA_Velocity"
					+ "\tVolume_flow\tRA_Volume_flow\tAccumulated_volume\tFluid_temp" + "\r\n";
				
				return tempString;
			}
		}
	}
}
