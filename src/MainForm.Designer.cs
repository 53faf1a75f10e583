using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace drareria
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;
		private TabControl tabControl1;
		private TabPage tabSettings;
		private GroupBox groupBox3;
		private Label label7;
		private TextBox tbOperator;
		private TextBox tbComments;
		private TabPage tabInfo;
		private Label label4;
		private GroupBox gbSampleFreq;
		private RadioButton rbVelFixed;
		private RadioButton rbVelScalable;
		private RadioButton rbVolFixed;
		private RadioButton rbVolScalable;
		private GroupBox gbVolFlowResolution;
		private GroupBox gbVelResolution;
		private PictureBox pictureBox1;
		private System.Windows.Forms.Timer tmrMeasurement;
		private Label lbPlot;
		private CheckBox cbInfoTT;
		private CheckBox cbInfoVolFlow;
		private CheckBox cbInfoVel;
		private Button btnOpenCom;
		private Button btnStartMeas;
		private Button btnStopMeas;
		private Label lbTTdown;
		private Label lbVol;
		private Label lbVel_text;
		private Label lbVol_text;
		private Label lbVel;
		private Label lbTT_title;
		private Label lbTTup;
		private Label lbTTUpValue;
		private Label lbTTDownValue;
		private Label lbTempText;
		private Label lbTempValue;
		private RadioButton rbTTfixed;
		private RadioButton rbTTScalable;
		private Label label3;
		private GroupBox gbTTresolution;
		private NumericUpDown tbxRes;
		private Label label8;
		private GroupBox gbXres;
		private GroupBox gResultData;
		private Panel panel1;

		
		private CheckBox cbTT;
		
		private CheckBox cbVelocity;
		private RadioButton rbVel0;
		private RadioButton rbVel1;
		private GroupBox gbVelUnit;
		private CheckBox cbVolumetricFlow;
		private RadioButton rbVolFlow0;
		private RadioButton rbVolFlow3;
		private RadioButton rbVolFlow1;
		private RadioButton rbVolFlow4;
		private RadioButton rbVolFlow2;
		private RadioButton rbVolFlow5;
		private GroupBox gbVolUnit;
		private Button btnSaveFile;
		private GroupBox gbFile;
		private Button btnUcBack;
		private Button btnUcNext;
		private Button btnLoadFile;
		private PropertyGrid pgMeterSettings;
		private GroupBox gbSettings;
		private ComboBox cbbCOMport;
		private ComboBox cbbBaud;
		private Label label1;
		private Label lbBaud;
		private GroupBox gbCommunication;
		private StatusStrip statusStrip1;
		private Panel userControlPanel;
		private TabPage tpSettings;
		private Button btnScanPorts;
		
		private GroupBox groupBox4;
		private NumericUpDown numFluidTemp;
		private GroupBox gbFluidTemp;
		private ComboBox cbbAgcDirection;
		private Button btnAGC;
		private Button btnHFC;
		private GroupBox gbTroubleshoot;
		private NumericUpDown numTimeSetting;
		private Label label11;
		private Label label10;
		private Label label12;
		private Button btnZeroCalib;
		private GroupBox gbZeroFlow;
		private System.Windows.Forms.Timer tmrZeroFlow;
		private TabControl tcKcurve;
		private CheckBox cbAccVol;
		private NumericUpDown numAverages;
		private Label label2;
		private CheckBox cbRA;
		private Label lbAccVol_text;
		private CheckBox cbInfoAccVol;
		private Label lbAccVol;
		private Label lbRA_text;
		private CheckBox cbInfoRA;
		private NumericUpDown numInfoAverages;
		private Button btnCenterTT;
		private NumericUpDown numTTrange;
		private Button btnCenterVel;
		private NumericUpDown numVelRange;
		private Label label5;
		private Label lbVelUnit;
		private Button btnCenterVol;
		private NumericUpDown numVolRange;
		private Label label9;
		private Label lbVolUnit;
		private Label label6;
		private ComboBox tbSampleFreq;
		private GroupBox gbUC;
		private ProgressBar pgProgress;
		private ComboBox cbbSelBp;
		private Button btnSelBp;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem loadFileToolStripMenuItem;
		private ToolStripMenuItem saveFileToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.Timer timer1;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tbOperator = new System.Windows.Forms.TextBox();
			this.tbComments = new System.Windows.Forms.TextBox();
			this.userControlPanel = new System.Windows.Forms.Panel();
			this.tcKcurve = new System.Windows.Forms.TabControl();
			this.tpSettings = new System.Windows.Forms.TabPage();
			this.pgMeterSettings = new System.Windows.Forms.PropertyGrid();
			this.gbFile = new System.Windows.Forms.GroupBox();
			this.btnSaveFile = new System.Windows.Forms.Button();
			this.btnLoadFile = new System.Windows.Forms.Button();
			this.gbSettings = new System.Windows.Forms.GroupBox();
			this.cbAccVol = new System.Windows.Forms.CheckBox();
			this.numAverages = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.cbRA = new System.Windows.Forms.CheckBox();
			this.gbVolUnit = new System.Windows.Forms.GroupBox();
			this.rbVolFlow5 = new System.Windows.Forms.RadioButton();
			this.rbVolFlow2 = new System.Windows.Forms.RadioButton();
			this.rbVolFlow4 = new System.Windows.Forms.RadioButton();
			this.rbVolFlow1 = new System.Windows.Forms.RadioButton();
			this.rbVolFlow3 = new System.Windows.Forms.RadioButton();
			this.rbVolFlow0 = new System.Windows.Forms.RadioButton();
			this.cbVolumetricFlow = new System.Windows.Forms.CheckBox();
			this.gbVelUnit = new System.Windows.Forms.GroupBox();
			this.rbVel1 = new System.Windows.Forms.RadioButton();
			this.rbVel0 = new System.Windows.Forms.RadioButton();
			this.cbVelocity = new System.Windows.Forms.CheckBox();
			this.cbTT = new System.Windows.Forms.CheckBox();
			this.gbCommunication = new System.Windows.Forms.GroupBox();
			this.btnScanPorts = new System.Windows.Forms.Button();
			this.btnOpenCom = new System.Windows.Forms.Button();
			this.lbBaud = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbbBaud = new System.Windows.Forms.ComboBox();
			this.cbbCOMport = new System.Windows.Forms.ComboBox();
			this.gbUC = new System.Windows.Forms.GroupBox();
			this.pgProgress = new System.Windows.Forms.ProgressBar();
			this.btnUcNext = new System.Windows.Forms.Button();
			this.btnUcBack = new System.Windows.Forms.Button();
			this.gbZeroFlow = new System.Windows.Forms.GroupBox();
			this.gbFluidTemp = new System.Windows.Forms.GroupBox();
			this.numFluidTemp = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.numTimeSetting = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.btnZeroCalib = new System.Windows.Forms.Button();
			this.tabInfo = new System.Windows.Forms.TabPage();
			this.gbTroubleshoot = new System.Windows.Forms.GroupBox();
			this.btnSelBp = new System.Windows.Forms.Button();
			this.cbbSelBp = new System.Windows.Forms.ComboBox();
			this.btnHFC = new System.Windows.Forms.Button();
			this.btnAGC = new System.Windows.Forms.Button();
			this.cbbAgcDirection = new System.Windows.Forms.ComboBox();
			this.gbSampleFreq = new System.Windows.Forms.GroupBox();
			this.tbSampleFreq = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.gbVelResolution = new System.Windows.Forms.GroupBox();
			this.btnCenterVel = new System.Windows.Forms.Button();
			this.numVelRange = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.rbVelScalable = new System.Windows.Forms.RadioButton();
			this.rbVelFixed = new System.Windows.Forms.RadioButton();
			this.lbVelUnit = new System.Windows.Forms.Label();
			this.gbVolFlowResolution = new System.Windows.Forms.GroupBox();
			this.btnCenterVol = new System.Windows.Forms.Button();
			this.numVolRange = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.lbVolUnit = new System.Windows.Forms.Label();
			this.rbVolScalable = new System.Windows.Forms.RadioButton();
			this.rbVolFixed = new System.Windows.Forms.RadioButton();
			this.btnStopMeas = new System.Windows.Forms.Button();
			this.btnStartMeas = new System.Windows.Forms.Button();
			this.gbXres = new System.Windows.Forms.GroupBox();
			this.tbxRes = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.gbTTresolution = new System.Windows.Forms.GroupBox();
			this.btnCenterTT = new System.Windows.Forms.Button();
			this.numTTrange = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.rbTTScalable = new System.Windows.Forms.RadioButton();
			this.rbTTfixed = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.gResultData = new System.Windows.Forms.GroupBox();
			this.numInfoAverages = new System.Windows.Forms.NumericUpDown();
			this.lbAccVol_text = new System.Windows.Forms.Label();
			this.cbInfoAccVol = new System.Windows.Forms.CheckBox();
			this.lbAccVol = new System.Windows.Forms.Label();
			this.lbRA_text = new System.Windows.Forms.Label();
			this.cbInfoRA = new System.Windows.Forms.CheckBox();
			this.lbTT_title = new System.Windows.Forms.Label();
			this.lbTTup = new System.Windows.Forms.Label();
			this.lbTTdown = new System.Windows.Forms.Label();
			this.lbVel_text = new System.Windows.Forms.Label();
			this.lbVol_text = new System.Windows.Forms.Label();
			this.cbInfoVel = new System.Windows.Forms.CheckBox();
			this.cbInfoVolFlow = new System.Windows.Forms.CheckBox();
			this.cbInfoTT = new System.Windows.Forms.CheckBox();
			this.lbPlot = new System.Windows.Forms.Label();
			this.lbTempValue = new System.Windows.Forms.Label();
			this.lbVol = new System.Windows.Forms.Label();
			this.lbTempText = new System.Windows.Forms.Label();
			this.lbTTDownValue = new System.Windows.Forms.Label();
			this.lbTTUpValue = new System.Windows.Forms.Label();
			this.lbVel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tmrMeasurement = new System.Windows.Forms.Timer(this.components);
			this.tmrZeroFlow = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.tabControl1.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tcKcurve.SuspendLayout();
			this.tpSettings.SuspendLayout();
			this.gbFile.SuspendLayout();
			this.gbSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAverages)).BeginInit();
			this.gbVolUnit.SuspendLayout();
			this.gbVelUnit.SuspendLayout();
			this.gbCommunication.SuspendLayout();
			this.gbUC.SuspendLayout();
			this.gbZeroFlow.SuspendLayout();
			this.gbFluidTemp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFluidTemp)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTimeSetting)).BeginInit();
			this.tabInfo.SuspendLayout();
			this.gbTroubleshoot.SuspendLayout();
			this.gbSampleFreq.SuspendLayout();
			this.gbVelResolution.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numVelRange)).BeginInit();
			this.gbVolFlowResolution.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numVolRange)).BeginInit();
			this.gbXres.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbxRes)).BeginInit();
			this.gbTTresolution.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTTrange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.gResultData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numInfoAverages)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabSettings);
			this.tabControl1.Location = new System.Drawing.Point(13, 28);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(979, 557);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1SelectedIndexChanged);
			// 
			// tabSettings
			// 
			this.tabSettings.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabSettings.Controls.Add(this.groupBox3);
			this.tabSettings.Controls.Add(this.userControlPanel);
			this.tabSettings.Controls.Add(this.tcKcurve);
			this.tabSettings.Controls.Add(this.gbFile);
			this.tabSettings.Controls.Add(this.gbSettings);
			this.tabSettings.Controls.Add(this.gbCommunication);
			this.tabSettings.Controls.Add(this.gbUC);
			this.tabSettings.Location = new System.Drawing.Point(4, 22);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tabSettings.Size = new System.Drawing.Size(971, 531);
			this.tabSettings.TabIndex = 0;
			this.tabSettings.Text = "Settings";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.tbOperator);
			this.groupBox3.Controls.Add(this.tbComments);
			this.groupBox3.Location = new System.Drawing.Point(544, 422);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(334, 96);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Comments";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(46, 70);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 23);
			this.label7.TabIndex = 2;
			this.label7.Text = "Operator";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbOperator
			// 
			this.tbOperator.Location = new System.Drawing.Point(152, 67);
			this.tbOperator.Name = "tbOperator";
			this.tbOperator.Size = new System.Drawing.Size(173, 20);
			this.tbOperator.TabIndex = 1;
			// 
			// tbComments
			// 
			this.tbComments.Location = new System.Drawing.Point(10, 17);
			this.tbComments.Multiline = true;
			this.tbComments.Name = "tbComments";
			this.tbComments.Size = new System.Drawing.Size(315, 44);
			this.tbComments.TabIndex = 0;
			// 
			// userControlPanel
			// 
			this.userControlPanel.Location = new System.Drawing.Point(227, 37);
			this.userControlPanel.Name = "userControlPanel";
			this.userControlPanel.Size = new System.Drawing.Size(298, 357);
			this.userControlPanel.TabIndex = 2;
			// 
			// tcKcurve
			// 
			this.tcKcurve.Controls.Add(this.tpSettings);
			this.tcKcurve.Location = new System.Drawing.Point(544, 9);
			this.tcKcurve.Name = "tcKcurve";
			this.tcKcurve.SelectedIndex = 0;
			this.tcKcurve.Size = new System.Drawing.Size(338, 410);
			this.tcKcurve.TabIndex = 4;
			// 
			// tpSettings
			// 
			this.tpSettings.Controls.Add(this.pgMeterSettings);
			this.tpSettings.Location = new System.Drawing.Point(4, 22);
			this.tpSettings.Name = "tpSettings";
			this.tpSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tpSettings.Size = new System.Drawing.Size(330, 384);
			this.tpSettings.TabIndex = 0;
			this.tpSettings.Text = "Settings";
			this.tpSettings.UseVisualStyleBackColor = true;
			// 
			// pgMeterSettings
			// 
			this.pgMeterSettings.Location = new System.Drawing.Point(6, 6);
			this.pgMeterSettings.Name = "pgMeterSettings";
			this.pgMeterSettings.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.pgMeterSettings.Size = new System.Drawing.Size(315, 348);
			this.pgMeterSettings.TabIndex = 1;
			this.pgMeterSettings.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyValueChanged);
			// 
			// gbFile
			// 
			this.gbFile.Controls.Add(this.btnSaveFile);
			this.gbFile.Controls.Add(this.btnLoadFile);
			this.gbFile.Location = new System.Drawing.Point(8, 471);
			this.gbFile.Name = "gbFile";
			this.gbFile.Size = new System.Drawing.Size(207, 48);
			this.gbFile.TabIndex = 6;
			this.gbFile.TabStop = false;
			this.gbFile.Text = "File";
			// 
			// btnSaveFile
			// 
			this.btnSaveFile.Location = new System.Drawing.Point(103, 18);
			this.btnSaveFile.Name = "btnSaveFile";
			this.btnSaveFile.Size = new System.Drawing.Size(97, 24);
			this.btnSaveFile.TabIndex = 4;
			this.btnSaveFile.Text = "Save";
			this.btnSaveFile.UseVisualStyleBackColor = true;
			this.btnSaveFile.Click += new System.EventHandler(this.BtnSaveConfigFileClick);
			// 
			// btnLoadFile
			// 
			this.btnLoadFile.Location = new System.Drawing.Point(12, 18);
			this.btnLoadFile.Name = "btnLoadFile";
			this.btnLoadFile.Size = new System.Drawing.Size(85, 24);
			this.btnLoadFile.TabIndex = 3;
			this.btnLoadFile.Text = "Load ";
			this.btnLoadFile.UseVisualStyleBackColor = true;
			this.btnLoadFile.Click += new System.EventHandler(this.BtnLoadConfigFileClick);
			// 
			// gbSettings
			// 
			this.gbSettings.BackColor = System.Drawing.Color.Transparent;
			this.gbSettings.Controls.Add(this.cbAccVol);
			this.gbSettings.Controls.Add(this.numAverages);
			this.gbSettings.Controls.Add(this.label2);
			this.gbSettings.Controls.Add(this.cbRA);
			this.gbSettings.Controls.Add(this.gbVolUnit);
			this.gbSettings.Controls.Add(this.cbVolumetricFlow);
			this.gbSettings.Controls.Add(this.gbVelUnit);
			this.gbSettings.Controls.Add(this.cbVelocity);
			this.gbSettings.Controls.Add(this.cbTT);
			this.gbSettings.Location = new System.Drawing.Point(8, 137);
			this.gbSettings.Name = "gbSettings";
			this.gbSettings.Size = new System.Drawing.Size(206, 328);
			this.gbSettings.TabIndex = 6;
			this.gbSettings.TabStop = false;
			this.gbSettings.Text = "Graph settings";
			// 
			// cbAccVol
			// 
			this.cbAccVol.Location = new System.Drawing.Point(12, 298);
			this.cbAccVol.Name = "cbAccVol";
			this.cbAccVol.Size = new System.Drawing.Size(188, 24);
			this.cbAccVol.TabIndex = 11;
			this.cbAccVol.Text = "Show accumulated volume";
			this.cbAccVol.UseVisualStyleBackColor = true;
			this.cbAccVol.CheckedChanged += new System.EventHandler(this.cbSettingsCheckedChanged);
			// 
			// numAverages
			// 
			this.numAverages.Location = new System.Drawing.Point(121, 264);
			this.numAverages.Maximum = new decimal(new int[] {
									1000,
									0,
									0,
									0});
			this.numAverages.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.numAverages.Name = "numAverages";
			this.numAverages.Size = new System.Drawing.Size(79, 20);
			this.numAverages.TabIndex = 9;
			this.numAverages.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.numAverages.ValueChanged += new System.EventHandler(this.numAverageChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 266);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 23);
			this.label2.TabIndex = 10;
			this.label2.Text = "Number of averages";
			// 
			// cbRA
			// 
			this.cbRA.Location = new System.Drawing.Point(12, 234);
			this.cbRA.Name = "cbRA";
			this.cbRA.Size = new System.Drawing.Size(125, 24);
			this.cbRA.TabIndex = 8;
			this.cbRA.Text = "Use running average";
			this.cbRA.UseVisualStyleBackColor = true;
			this.cbRA.CheckedChanged += new System.EventHandler(this.cbSettingsCheckedChanged);
			// 
			// gbVolUnit
			// 
			this.gbVolUnit.Controls.Add(this.rbVolFlow5);
			this.gbVolUnit.Controls.Add(this.rbVolFlow2);
			this.gbVolUnit.Controls.Add(this.rbVolFlow4);
			this.gbVolUnit.Controls.Add(this.rbVolFlow1);
			this.gbVolUnit.Controls.Add(this.rbVolFlow3);
			this.gbVolUnit.Controls.Add(this.rbVolFlow0);
			this.gbVolUnit.Location = new System.Drawing.Point(6, 135);
			this.gbVolUnit.Name = "gbVolUnit";
			this.gbVolUnit.Size = new System.Drawing.Size(194, 93);
			this.gbVolUnit.TabIndex = 7;
			this.gbVolUnit.TabStop = false;
			// 
			// rbVolFlow5
			// 
			this.rbVolFlow5.Location = new System.Drawing.Point(90, 63);
			this.rbVolFlow5.Name = "rbVolFlow5";
			this.rbVolFlow5.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow5.TabIndex = 5;
			this.rbVolFlow5.Text = "lph";
			this.rbVolFlow5.UseVisualStyleBackColor = true;
			this.rbVolFlow5.CheckedChanged += new System.EventHandler(this.rbVolFlow5Changed);
			// 
			// rbVolFlow2
			// 
			this.rbVolFlow2.Location = new System.Drawing.Point(6, 63);
			this.rbVolFlow2.Name = "rbVolFlow2";
			this.rbVolFlow2.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow2.TabIndex = 4;
			this.rbVolFlow2.Text = "m3/h";
			this.rbVolFlow2.UseVisualStyleBackColor = true;
			this.rbVolFlow2.CheckedChanged += new System.EventHandler(this.rbVolFlow2Changed);
			// 
			// rbVolFlow4
			// 
			this.rbVolFlow4.Location = new System.Drawing.Point(90, 33);
			this.rbVolFlow4.Name = "rbVolFlow4";
			this.rbVolFlow4.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow4.TabIndex = 3;
			this.rbVolFlow4.Text = "lpm";
			this.rbVolFlow4.UseVisualStyleBackColor = true;
			this.rbVolFlow4.CheckedChanged += new System.EventHandler(this.rbVolFlow4Changed);
			// 
			// rbVolFlow1
			// 
			this.rbVolFlow1.Location = new System.Drawing.Point(6, 33);
			this.rbVolFlow1.Name = "rbVolFlow1";
			this.rbVolFlow1.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow1.TabIndex = 2;
			this.rbVolFlow1.Text = "m3/min";
			this.rbVolFlow1.UseVisualStyleBackColor = true;
			this.rbVolFlow1.CheckedChanged += new System.EventHandler(this.rbVolFlow1Changed);
			// 
			// rbVolFlow3
			// 
			this.rbVolFlow3.Location = new System.Drawing.Point(90, 8);
			this.rbVolFlow3.Name = "rbVolFlow3";
			this.rbVolFlow3.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow3.TabIndex = 1;
			this.rbVolFlow3.Text = "lps";
			this.rbVolFlow3.UseVisualStyleBackColor = true;
			this.rbVolFlow3.CheckedChanged += new System.EventHandler(this.rbVolFlow3Changed);
			// 
			// rbVolFlow0
			// 
			this.rbVolFlow0.Checked = true;
			this.rbVolFlow0.Location = new System.Drawing.Point(6, 8);
			this.rbVolFlow0.Name = "rbVolFlow0";
			this.rbVolFlow0.Size = new System.Drawing.Size(104, 24);
			this.rbVolFlow0.TabIndex = 0;
			this.rbVolFlow0.TabStop = true;
			this.rbVolFlow0.Text = "m3/s";
			this.rbVolFlow0.UseVisualStyleBackColor = true;
			this.rbVolFlow0.CheckedChanged += new System.EventHandler(this.rbVolFlow0Changed);
			// 
			// cbVolumetricFlow
			// 
			this.cbVolumetricFlow.Location = new System.Drawing.Point(12, 115);
			this.cbVolumetricFlow.Name = "cbVolumetricFlow";
			this.cbVolumetricFlow.Size = new System.Drawing.Size(137, 24);
			this.cbVolumetricFlow.TabIndex = 6;
			this.cbVolumetricFlow.Text = "Show Volumetric flow";
			this.cbVolumetricFlow.UseVisualStyleBackColor = true;
			this.cbVolumetricFlow.CheckedChanged += new System.EventHandler(this.cbSettingsCheckedChanged);
			// 
			// gbVelUnit
			// 
			this.gbVelUnit.Controls.Add(this.rbVel1);
			this.gbVelUnit.Controls.Add(this.rbVel0);
			this.gbVelUnit.Location = new System.Drawing.Point(6, 71);
			this.gbVelUnit.Name = "gbVelUnit";
			this.gbVelUnit.Size = new System.Drawing.Size(194, 38);
			this.gbVelUnit.TabIndex = 5;
			this.gbVelUnit.TabStop = false;
			// 
			// rbVel1
			// 
			this.rbVel1.Location = new System.Drawing.Point(90, 8);
			this.rbVel1.Name = "rbVel1";
			this.rbVel1.Size = new System.Drawing.Size(104, 24);
			this.rbVel1.TabIndex = 1;
			this.rbVel1.Text = "m/s";
			this.rbVel1.UseVisualStyleBackColor = true;
			// 
			// rbVel0
			// 
			this.rbVel0.Checked = true;
			this.rbVel0.Location = new System.Drawing.Point(6, 8);
			this.rbVel0.Name = "rbVel0";
			this.rbVel0.Size = new System.Drawing.Size(104, 24);
			this.rbVel0.TabIndex = 0;
			this.rbVel0.TabStop = true;
			this.rbVel0.Text = "mm/s";
			this.rbVel0.UseVisualStyleBackColor = true;
			this.rbVel0.CheckedChanged += new System.EventHandler(this.rbVelocityScaleChanged);
			// 
			// cbVelocity
			// 
			this.cbVelocity.Location = new System.Drawing.Point(12, 48);
			this.cbVelocity.Name = "cbVelocity";
			this.cbVelocity.Size = new System.Drawing.Size(104, 24);
			this.cbVelocity.TabIndex = 4;
			this.cbVelocity.Text = "Show velocity";
			this.cbVelocity.UseVisualStyleBackColor = true;
			this.cbVelocity.CheckedChanged += new System.EventHandler(this.cbSettingsCheckedChanged);
			// 
			// cbTT
			// 
			this.cbTT.Location = new System.Drawing.Point(12, 19);
			this.cbTT.Name = "cbTT";
			this.cbTT.Size = new System.Drawing.Size(153, 24);
			this.cbTT.TabIndex = 0;
			this.cbTT.Text = "Show transittimes";
			this.cbTT.UseVisualStyleBackColor = true;
			this.cbTT.CheckedChanged += new System.EventHandler(this.cbSettingsCheckedChanged);
			// 
			// gbCommunication
			// 
			this.gbCommunication.Controls.Add(this.btnScanPorts);
			this.gbCommunication.Controls.Add(this.btnOpenCom);
			this.gbCommunication.Controls.Add(this.lbBaud);
			this.gbCommunication.Controls.Add(this.label1);
			this.gbCommunication.Controls.Add(this.cbbBaud);
			this.gbCommunication.Controls.Add(this.cbbCOMport);
			this.gbCommunication.Location = new System.Drawing.Point(8, 13);
			this.gbCommunication.Name = "gbCommunication";
			this.gbCommunication.Size = new System.Drawing.Size(207, 118);
			this.gbCommunication.TabIndex = 1;
			this.gbCommunication.TabStop = false;
			this.gbCommunication.Text = "Communication";
			// 
			// btnScanPorts
			// 
			this.btnScanPorts.Location = new System.Drawing.Point(12, 82);
			this.btnScanPorts.Name = "btnScanPorts";
			this.btnScanPorts.Size = new System.Drawing.Size(85, 21);
			this.btnScanPorts.TabIndex = 5;
			this.btnScanPorts.Text = "Scan ports";
			this.btnScanPorts.UseVisualStyleBackColor = true;
			this.btnScanPorts.Click += new System.EventHandler(this.BtnScanPortsClick);
			// 
			// btnOpenCom
			// 
			this.btnOpenCom.Location = new System.Drawing.Point(103, 82);
			this.btnOpenCom.Name = "btnGetAsicParams";
			this.btnOpenCom.Size = new System.Drawing.Size(97, 21);
			this.btnOpenCom.TabIndex = 2;
			this.btnOpenCom.Text = "Open COM port";
			this.btnOpenCom.UseVisualStyleBackColor = true;
			this.btnOpenCom.Click += new System.EventHandler(this.BtnOpenComClick);
			// 
			// lbBaud
			// 
			this.lbBaud.Location = new System.Drawing.Point(12, 55);
			this.lbBaud.Name = "lbBaud";
			this.lbBaud.Size = new System.Drawing.Size(68, 23);
			this.lbBaud.TabIndex = 3;
			this.lbBaud.Text = "Baud rate";
			this.lbBaud.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "COM port";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbBaud
			// 
			this.cbbBaud.FormattingEnabled = true;
			this.cbbBaud.Location = new System.Drawing.Point(103, 55);
			this.cbbBaud.Name = "cbbBaud";
			this.cbbBaud.Size = new System.Drawing.Size(97, 21);
			this.cbbBaud.TabIndex = 1;
			// 
			// cbbCOMport
			// 
			this.cbbCOMport.FormattingEnabled = true;
			this.cbbCOMport.Location = new System.Drawing.Point(103, 28);
			this.cbbCOMport.Name = "cbbCOMport";
			this.cbbCOMport.Size = new System.Drawing.Size(97, 21);
			this.cbbCOMport.TabIndex = 0;
			// 
			// gbUC
			// 
			this.gbUC.Controls.Add(this.pgProgress);
			this.gbUC.Controls.Add(this.btnUcNext);
			this.gbUC.Controls.Add(this.btnUcBack);
			this.gbUC.Controls.Add(this.gbZeroFlow);
			this.gbUC.Location = new System.Drawing.Point(221, 13);
			this.gbUC.Name = "gbUC";
			this.gbUC.Size = new System.Drawing.Size(310, 506);
			this.gbUC.TabIndex = 3;
			this.gbUC.TabStop = false;
			// 
			// pgProgress
			// 
			this.pgProgress.Location = new System.Drawing.Point(6, 476);
			this.pgProgress.Name = "pgProgress";
			this.pgProgress.Size = new System.Drawing.Size(132, 23);
			this.pgProgress.TabIndex = 8;
			// 
			// btnUcNext
			// 
			this.btnUcNext.Location = new System.Drawing.Point(226, 476);
			this.btnUcNext.Name = "btnUcNext";
			this.btnUcNext.Size = new System.Drawing.Size(70, 24);
			this.btnUcNext.TabIndex = 0;
			this.btnUcNext.Text = "Next";
			this.btnUcNext.UseVisualStyleBackColor = true;
			this.btnUcNext.Click += new System.EventHandler(this.BtnUcNextClick);
			// 
			// btnUcBack
			// 
			this.btnUcBack.Location = new System.Drawing.Point(154, 476);
			this.btnUcBack.Name = "btnUcBack";
			this.btnUcBack.Size = new System.Drawing.Size(70, 24);
			this.btnUcBack.TabIndex = 6;
			this.btnUcBack.Text = "Back";
			this.btnUcBack.UseVisualStyleBackColor = true;
			this.btnUcBack.Click += new System.EventHandler(this.BtnUcBackClick);
			// 
			// gbZeroFlow
			// 
			this.gbZeroFlow.Controls.Add(this.gbFluidTemp);
			this.gbZeroFlow.Controls.Add(this.groupBox4);
			this.gbZeroFlow.Controls.Add(this.label10);
			this.gbZeroFlow.Controls.Add(this.btnZeroCalib);
			this.gbZeroFlow.Location = new System.Drawing.Point(6, 387);
			this.gbZeroFlow.Name = "gbZeroFlow";
			this.gbZeroFlow.Size = new System.Drawing.Size(297, 82);
			this.gbZeroFlow.TabIndex = 7;
			this.gbZeroFlow.TabStop = false;
			this.gbZeroFlow.Text = "Zero flow calibration";
			// 
			// gbFluidTemp
			// 
			this.gbFluidTemp.Controls.Add(this.numFluidTemp);
			this.gbFluidTemp.Controls.Add(this.label12);
			this.gbFluidTemp.Location = new System.Drawing.Point(114, 22);
			this.gbFluidTemp.Name = "gbFluidTemp";
			this.gbFluidTemp.Size = new System.Drawing.Size(104, 49);
			this.gbFluidTemp.TabIndex = 12;
			this.gbFluidTemp.TabStop = false;
			this.gbFluidTemp.Text = "Fluid temp";
			// 
			// numFluidTemp
			// 
			this.numFluidTemp.DecimalPlaces = 1;
			this.numFluidTemp.Increment = new decimal(new int[] {
									1,
									0,
									0,
									65536});
			this.numFluidTemp.Location = new System.Drawing.Point(6, 20);
			this.numFluidTemp.Name = "numFluidTemp";
			this.numFluidTemp.Size = new System.Drawing.Size(51, 20);
			this.numFluidTemp.TabIndex = 8;
			this.numFluidTemp.Value = new decimal(new int[] {
									20,
									0,
									0,
									0});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(65, 22);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(33, 15);
			this.label12.TabIndex = 9;
			this.label12.Text = "°C";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.numTimeSetting);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Location = new System.Drawing.Point(6, 22);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(104, 49);
			this.groupBox4.TabIndex = 11;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Calibration length";
			// 
			// numTimeSetting
			// 
			this.numTimeSetting.Increment = new decimal(new int[] {
									10,
									0,
									0,
									0});
			this.numTimeSetting.Location = new System.Drawing.Point(6, 20);
			this.numTimeSetting.Maximum = new decimal(new int[] {
									180,
									0,
									0,
									0});
			this.numTimeSetting.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.numTimeSetting.Name = "numTimeSetting";
			this.numTimeSetting.Size = new System.Drawing.Size(51, 20);
			this.numTimeSetting.TabIndex = 8;
			this.numTimeSetting.Value = new decimal(new int[] {
									60,
									0,
									0,
									0});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(65, 22);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(33, 15);
			this.label11.TabIndex = 9;
			this.label11.Text = "s";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(13, 88);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(261, 10);
			this.label10.TabIndex = 10;
			this.label10.Text = "Make sure two transducers are attached to channel 0 and 3.  Press next";
			// 
			// btnZeroCalib
			// 
			this.btnZeroCalib.Location = new System.Drawing.Point(220, 40);
			this.btnZeroCalib.Name = "btnZeroCalib";
			this.btnZeroCalib.Size = new System.Drawing.Size(70, 24);
			this.btnZeroCalib.TabIndex = 1;
			this.btnZeroCalib.Text = "Start";
			this.btnZeroCalib.UseVisualStyleBackColor = true;
			this.btnZeroCalib.Click += new System.EventHandler(this.ZeroFlowClick);
			// 
			// tabInfo
			// 
			this.tabInfo.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabInfo.Controls.Add(this.gbTroubleshoot);
			this.tabInfo.Controls.Add(this.gbSampleFreq);
			this.tabInfo.Controls.Add(this.gbVelResolution);
			this.tabInfo.Controls.Add(this.gbVolFlowResolution);
			this.tabInfo.Controls.Add(this.btnStopMeas);
			this.tabInfo.Controls.Add(this.btnStartMeas);
			this.tabInfo.Controls.Add(this.gbXres);
			this.tabInfo.Controls.Add(this.gbTTresolution);
			this.tabInfo.Controls.Add(this.pictureBox1);
			this.tabInfo.Controls.Add(this.gResultData);
			this.tabInfo.Controls.Add(this.panel1);
			this.tabInfo.Location = new System.Drawing.Point(4, 22);
			this.tabInfo.Name = "tabInfo";
			this.tabInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tabInfo.Size = new System.Drawing.Size(971, 531);
			this.tabInfo.TabIndex = 1;
			this.tabInfo.Text = "Measurement";
			// 
			// gbTroubleshoot
			// 
			this.gbTroubleshoot.Controls.Add(this.btnSelBp);
			this.gbTroubleshoot.Controls.Add(this.cbbSelBp);
			this.gbTroubleshoot.Controls.Add(this.btnHFC);
			this.gbTroubleshoot.Controls.Add(this.btnAGC);
			this.gbTroubleshoot.Controls.Add(this.cbbAgcDirection);
			this.gbTroubleshoot.Location = new System.Drawing.Point(827, 287);
			this.gbTroubleshoot.Name = "gbTroubleshoot";
			this.gbTroubleshoot.Size = new System.Drawing.Size(126, 127);
			this.gbTroubleshoot.TabIndex = 14;
			this.gbTroubleshoot.TabStop = false;
			this.gbTroubleshoot.Text = "Troubleshooting";
			// 
			// btnSelBp
			// 
			this.btnSelBp.Location = new System.Drawing.Point(73, 98);
			this.btnSelBp.Name = "btnSelBp";
			this.btnSelBp.Size = new System.Drawing.Size(47, 23);
			this.btnSelBp.TabIndex = 22;
			this.btnSelBp.Text = "OK";
			this.btnSelBp.UseVisualStyleBackColor = true;
			this.btnSelBp.Click += new System.EventHandler(this.BtnSelBpClick);
			// 
			// cbbSelBp
			// 
			this.cbbSelBp.FormattingEnabled = true;
			this.cbbSelBp.Items.AddRange(new object[] {
									"Sel bp",
									"0",
									"4"});
			this.cbbSelBp.Location = new System.Drawing.Point(6, 100);
			this.cbbSelBp.Name = "cbbSelBp";
			this.cbbSelBp.Size = new System.Drawing.Size(62, 21);
			this.cbbSelBp.TabIndex = 21;
			// 
			// btnHFC
			// 
			this.btnHFC.Location = new System.Drawing.Point(35, 70);
			this.btnHFC.Name = "btnHFC";
			this.btnHFC.Size = new System.Drawing.Size(85, 23);
			this.btnHFC.TabIndex = 20;
			this.btnHFC.Text = "Do HFC";
			this.btnHFC.UseVisualStyleBackColor = true;
			this.btnHFC.Click += new System.EventHandler(this.BtnHFCClick);
			// 
			// btnAGC
			// 
			this.btnAGC.Location = new System.Drawing.Point(35, 46);
			this.btnAGC.Name = "btnAGC";
			this.btnAGC.Size = new System.Drawing.Size(85, 23);
			this.btnAGC.TabIndex = 19;
			this.btnAGC.Text = "Do AGC";
			this.btnAGC.UseVisualStyleBackColor = true;
			this.btnAGC.Click += new System.EventHandler(this.BtnAGCClick);
			// 
			// cbbAgcDirection
			// 
			this.cbbAgcDirection.FormattingEnabled = true;
			this.cbbAgcDirection.Items.AddRange(new object[] {
									"Choose AGC direction",
									"Standard direction",
									"Reverse direction"});
			this.cbbAgcDirection.Location = new System.Drawing.Point(6, 22);
			this.cbbAgcDirection.Name = "cbbAgcDirection";
			this.cbbAgcDirection.Size = new System.Drawing.Size(114, 21);
			this.cbbAgcDirection.TabIndex = 0;
			// 
			// gbSampleFreq
			// 
			this.gbSampleFreq.Controls.Add(this.tbSampleFreq);
			this.gbSampleFreq.Controls.Add(this.label6);
			this.gbSampleFreq.Location = new System.Drawing.Point(263, 413);
			this.gbSampleFreq.Name = "gbSampleFreq";
			this.gbSampleFreq.Size = new System.Drawing.Size(120, 46);
			this.gbSampleFreq.TabIndex = 11;
			this.gbSampleFreq.TabStop = false;
			this.gbSampleFreq.Text = "Sampling frequency";
			// 
			// tbSampleFreq
			// 
			this.tbSampleFreq.FormattingEnabled = true;
			this.tbSampleFreq.Items.AddRange(new object[] {
									1,
									2,
									4,
									8,
									16,
									32});
			this.tbSampleFreq.Location = new System.Drawing.Point(6, 19);
			this.tbSampleFreq.Name = "tbSampleFreq";
			this.tbSampleFreq.Size = new System.Drawing.Size(62, 21);
			this.tbSampleFreq.TabIndex = 10;
			this.tbSampleFreq.SelectedIndexChanged += new System.EventHandler(this.CbbSampleFreqChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(94, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(20, 23);
			this.label6.TabIndex = 9;
			this.label6.Text = "Hz";
			// 
			// gbVelResolution
			// 
			this.gbVelResolution.Controls.Add(this.btnCenterVel);
			this.gbVelResolution.Controls.Add(this.numVelRange);
			this.gbVelResolution.Controls.Add(this.label5);
			this.gbVelResolution.Controls.Add(this.rbVelScalable);
			this.gbVelResolution.Controls.Add(this.rbVelFixed);
			this.gbVelResolution.Controls.Add(this.lbVelUnit);
			this.gbVelResolution.Enabled = false;
			this.gbVelResolution.Location = new System.Drawing.Point(433, 287);
			this.gbVelResolution.Name = "gbVelResolution";
			this.gbVelResolution.Size = new System.Drawing.Size(188, 102);
			this.gbVelResolution.TabIndex = 13;
			this.gbVelResolution.TabStop = false;
			this.gbVelResolution.Text = "Resolution, velocity ";
			// 
			// btnCenterVel
			// 
			this.btnCenterVel.Location = new System.Drawing.Point(53, 70);
			this.btnCenterVel.Name = "btnCenterVel";
			this.btnCenterVel.Size = new System.Drawing.Size(85, 23);
			this.btnCenterVel.TabIndex = 18;
			this.btnCenterVel.Text = "Rescale graph";
			this.btnCenterVel.UseVisualStyleBackColor = true;
			this.btnCenterVel.Click += new System.EventHandler(this.BtnCenterVel);
			// 
			// numVelRange
			// 
			this.numVelRange.DecimalPlaces = 8;
			this.numVelRange.Increment = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numVelRange.Location = new System.Drawing.Point(53, 44);
			this.numVelRange.Maximum = new decimal(new int[] {
									5000000,
									0,
									0,
									0});
			this.numVelRange.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numVelRange.Name = "numVelRange";
			this.numVelRange.Size = new System.Drawing.Size(85, 20);
			this.numVelRange.TabIndex = 15;
			this.numVelRange.Value = new decimal(new int[] {
									4,
									0,
									0,
									0});
			this.numVelRange.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumVelRange_keyUp);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 46);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 18);
			this.label5.TabIndex = 17;
			this.label5.Text = "Range ±";
			// 
			// rbVelScalable
			// 
			this.rbVelScalable.Location = new System.Drawing.Point(79, 19);
			this.rbVelScalable.Name = "rbVelScalable";
			this.rbVelScalable.Size = new System.Drawing.Size(75, 24);
			this.rbVelScalable.TabIndex = 3;
			this.rbVelScalable.TabStop = true;
			this.rbVelScalable.Text = "Scalable";
			this.rbVelScalable.UseVisualStyleBackColor = true;
			// 
			// rbVelFixed
			// 
			this.rbVelFixed.Checked = true;
			this.rbVelFixed.Location = new System.Drawing.Point(6, 19);
			this.rbVelFixed.Name = "rbVelFixed";
			this.rbVelFixed.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rbVelFixed.Size = new System.Drawing.Size(104, 24);
			this.rbVelFixed.TabIndex = 2;
			this.rbVelFixed.TabStop = true;
			this.rbVelFixed.Text = "Fixed";
			this.rbVelFixed.UseVisualStyleBackColor = true;
			// 
			// lbVelUnit
			// 
			this.lbVelUnit.Location = new System.Drawing.Point(141, 46);
			this.lbVelUnit.Name = "lbVelUnit";
			this.lbVelUnit.Size = new System.Drawing.Size(38, 23);
			this.lbVelUnit.TabIndex = 16;
			this.lbVelUnit.Text = "mm/s";
			// 
			// gbVolFlowResolution
			// 
			this.gbVolFlowResolution.Controls.Add(this.btnCenterVol);
			this.gbVolFlowResolution.Controls.Add(this.numVolRange);
			this.gbVolFlowResolution.Controls.Add(this.label9);
			this.gbVolFlowResolution.Controls.Add(this.lbVolUnit);
			this.gbVolFlowResolution.Controls.Add(this.rbVolScalable);
			this.gbVolFlowResolution.Controls.Add(this.rbVolFixed);
			this.gbVolFlowResolution.Enabled = false;
			this.gbVolFlowResolution.Location = new System.Drawing.Point(627, 287);
			this.gbVolFlowResolution.Name = "gbVolFlowResolution";
			this.gbVolFlowResolution.Size = new System.Drawing.Size(191, 102);
			this.gbVolFlowResolution.TabIndex = 10;
			this.gbVolFlowResolution.TabStop = false;
			this.gbVolFlowResolution.Text = "Resolution, volumetric flow ";
			// 
			// btnCenterVol
			// 
			this.btnCenterVol.Location = new System.Drawing.Point(57, 70);
			this.btnCenterVol.Name = "btnCenterVol";
			this.btnCenterVol.Size = new System.Drawing.Size(85, 23);
			this.btnCenterVol.TabIndex = 18;
			this.btnCenterVol.Text = "Rescale graph";
			this.btnCenterVol.UseVisualStyleBackColor = true;
			this.btnCenterVol.Click += new System.EventHandler(this.BtnCenterVol);
			// 
			// numVolRange
			// 
			this.numVolRange.DecimalPlaces = 8;
			this.numVolRange.Increment = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numVolRange.Location = new System.Drawing.Point(57, 44);
			this.numVolRange.Maximum = new decimal(new int[] {
									5000000,
									0,
									0,
									0});
			this.numVolRange.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numVolRange.Name = "numVolRange";
			this.numVolRange.Size = new System.Drawing.Size(85, 20);
			this.numVolRange.TabIndex = 15;
			this.numVolRange.Value = new decimal(new int[] {
									5,
									0,
									0,
									458752});
			this.numVolRange.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumVolRange_keyUp);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 46);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(52, 16);
			this.label9.TabIndex = 17;
			this.label9.Text = "Range ±";
			// 
			// lbVolUnit
			// 
			this.lbVolUnit.Location = new System.Drawing.Point(142, 46);
			this.lbVolUnit.Name = "lbVolUnit";
			this.lbVolUnit.Size = new System.Drawing.Size(43, 23);
			this.lbVolUnit.TabIndex = 16;
			this.lbVolUnit.Text = "m3/s";
			// 
			// rbVolScalable
			// 
			this.rbVolScalable.Location = new System.Drawing.Point(73, 19);
			this.rbVolScalable.Name = "rbVolScalable";
			this.rbVolScalable.Size = new System.Drawing.Size(81, 24);
			this.rbVolScalable.TabIndex = 3;
			this.rbVolScalable.TabStop = true;
			this.rbVolScalable.Text = "Scalable";
			this.rbVolScalable.UseVisualStyleBackColor = true;
			// 
			// rbVolFixed
			// 
			this.rbVolFixed.Checked = true;
			this.rbVolFixed.Location = new System.Drawing.Point(6, 19);
			this.rbVolFixed.Name = "rbVolFixed";
			this.rbVolFixed.Size = new System.Drawing.Size(104, 24);
			this.rbVolFixed.TabIndex = 2;
			this.rbVolFixed.TabStop = true;
			this.rbVolFixed.Text = "Fixed";
			this.rbVolFixed.UseVisualStyleBackColor = true;
			// 
			// btnStopMeas
			// 
			this.btnStopMeas.Enabled = false;
			this.btnStopMeas.Location = new System.Drawing.Point(522, 480);
			this.btnStopMeas.Name = "btnStopMeas";
			this.btnStopMeas.Size = new System.Drawing.Size(118, 31);
			this.btnStopMeas.TabIndex = 12;
			this.btnStopMeas.Text = "Stop measurement";
			this.btnStopMeas.UseVisualStyleBackColor = true;
			this.btnStopMeas.Click += new System.EventHandler(this.BtnStopMeasClick);
			// 
			// btnStartMeas
			// 
			this.btnStartMeas.Location = new System.Drawing.Point(389, 480);
			this.btnStartMeas.Name = "btnStartMeas";
			this.btnStartMeas.Size = new System.Drawing.Size(118, 31);
			this.btnStartMeas.TabIndex = 11;
			this.btnStartMeas.Text = "Start measurement";
			this.btnStartMeas.UseVisualStyleBackColor = true;
			this.btnStartMeas.Click += new System.EventHandler(this.BtnStartMeasClick);
			// 
			// gbXres
			// 
			this.gbXres.Controls.Add(this.tbxRes);
			this.gbXres.Controls.Add(this.label8);
			this.gbXres.Location = new System.Drawing.Point(263, 465);
			this.gbXres.Name = "gbXres";
			this.gbXres.Size = new System.Drawing.Size(120, 46);
			this.gbXres.TabIndex = 10;
			this.gbXres.TabStop = false;
			this.gbXres.Text = "Resolution, X-axis";
			// 
			// tbxRes
			// 
			this.tbxRes.DecimalPlaces = 1;
			this.tbxRes.Increment = new decimal(new int[] {
									5,
									0,
									0,
									65536});
			this.tbxRes.Location = new System.Drawing.Point(6, 18);
			this.tbxRes.Minimum = new decimal(new int[] {
									5,
									0,
									0,
									65536});
			this.tbxRes.Name = "tbxRes";
			this.tbxRes.Size = new System.Drawing.Size(62, 20);
			this.tbxRes.TabIndex = 15;
			this.tbxRes.Value = new decimal(new int[] {
									1,
									0,
									0,
									0});
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(72, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 23);
			this.label8.TabIndex = 9;
			this.label8.Text = "s/div";
			// 
			// gbTTresolution
			// 
			this.gbTTresolution.Controls.Add(this.btnCenterTT);
			this.gbTTresolution.Controls.Add(this.numTTrange);
			this.gbTTresolution.Controls.Add(this.label4);
			this.gbTTresolution.Controls.Add(this.label3);
			this.gbTTresolution.Controls.Add(this.rbTTScalable);
			this.gbTTresolution.Controls.Add(this.rbTTfixed);
			this.gbTTresolution.Enabled = false;
			this.gbTTresolution.Location = new System.Drawing.Point(263, 287);
			this.gbTTresolution.Name = "gbTTresolution";
			this.gbTTresolution.Size = new System.Drawing.Size(164, 102);
			this.gbTTresolution.TabIndex = 9;
			this.gbTTresolution.TabStop = false;
			this.gbTTresolution.Text = "Resolution, transit time";
			// 
			// btnCenterTT
			// 
			this.btnCenterTT.Location = new System.Drawing.Point(55, 70);
			this.btnCenterTT.Name = "btnCenterTT";
			this.btnCenterTT.Size = new System.Drawing.Size(85, 23);
			this.btnCenterTT.TabIndex = 14;
			this.btnCenterTT.Text = "Rescale graph";
			this.btnCenterTT.UseVisualStyleBackColor = true;
			this.btnCenterTT.Click += new System.EventHandler(this.BtnCenterTT);
			// 
			// numTTrange
			// 
			this.numTTrange.DecimalPlaces = 8;
			this.numTTrange.Increment = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numTTrange.Location = new System.Drawing.Point(55, 44);
			this.numTTrange.Maximum = new decimal(new int[] {
									5000000,
									0,
									0,
									0});
			this.numTTrange.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									524288});
			this.numTTrange.Name = "numTTrange";
			this.numTTrange.Size = new System.Drawing.Size(85, 20);
			this.numTTrange.TabIndex = 11;
			this.numTTrange.Value = new decimal(new int[] {
									5,
									0,
									0,
									262144});
			this.numTTrange.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumTTrange_keyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 46);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "Range ±";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(140, 46);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(18, 23);
			this.label3.TabIndex = 12;
			this.label3.Text = "us";
			// 
			// rbTTScalable
			// 
			this.rbTTScalable.Location = new System.Drawing.Point(72, 19);
			this.rbTTScalable.Name = "rbTTScalable";
			this.rbTTScalable.Size = new System.Drawing.Size(82, 24);
			this.rbTTScalable.TabIndex = 3;
			this.rbTTScalable.TabStop = true;
			this.rbTTScalable.Text = "Scalable";
			this.rbTTScalable.UseVisualStyleBackColor = true;
			// 
			// rbTTfixed
			// 
			this.rbTTfixed.AutoEllipsis = true;
			this.rbTTfixed.Checked = true;
			this.rbTTfixed.Location = new System.Drawing.Point(6, 19);
			this.rbTTfixed.Name = "rbTTfixed";
			this.rbTTfixed.Size = new System.Drawing.Size(104, 24);
			this.rbTTfixed.TabIndex = 2;
			this.rbTTfixed.TabStop = true;
			this.rbTTfixed.Text = "Fixed";
			this.rbTTfixed.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(678, 438);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(275, 73);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// gResultData
			// 
			this.gResultData.Controls.Add(this.numInfoAverages);
			this.gResultData.Controls.Add(this.lbAccVol_text);
			this.gResultData.Controls.Add(this.cbInfoAccVol);
			this.gResultData.Controls.Add(this.lbAccVol);
			this.gResultData.Controls.Add(this.lbRA_text);
			this.gResultData.Controls.Add(this.cbInfoRA);
			this.gResultData.Controls.Add(this.lbTT_title);
			this.gResultData.Controls.Add(this.lbTTup);
			this.gResultData.Controls.Add(this.lbTTdown);
			this.gResultData.Controls.Add(this.lbVel_text);
			this.gResultData.Controls.Add(this.lbVol_text);
			this.gResultData.Controls.Add(this.cbInfoVel);
			this.gResultData.Controls.Add(this.cbInfoVolFlow);
			this.gResultData.Controls.Add(this.cbInfoTT);
			this.gResultData.Controls.Add(this.lbPlot);
			this.gResultData.Controls.Add(this.lbTempValue);
			this.gResultData.Controls.Add(this.lbVol);
			this.gResultData.Controls.Add(this.lbTempText);
			this.gResultData.Controls.Add(this.lbTTDownValue);
			this.gResultData.Controls.Add(this.lbTTUpValue);
			this.gResultData.Controls.Add(this.lbVel);
			this.gResultData.Location = new System.Drawing.Point(17, 287);
			this.gResultData.Name = "gResultData";
			this.gResultData.Size = new System.Drawing.Size(230, 224);
			this.gResultData.TabIndex = 1;
			this.gResultData.TabStop = false;
			this.gResultData.Text = "Values";
			// 
			// numInfoAverages
			// 
			this.numInfoAverages.Location = new System.Drawing.Point(174, 158);
			this.numInfoAverages.Maximum = new decimal(new int[] {
									1000,
									0,
									0,
									0});
			this.numInfoAverages.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.numInfoAverages.Name = "numInfoAverages";
			this.numInfoAverages.Size = new System.Drawing.Size(50, 20);
			this.numInfoAverages.TabIndex = 24;
			this.numInfoAverages.Value = new decimal(new int[] {
									7,
									0,
									0,
									0});
			// 
			// lbAccVol_text
			// 
			this.lbAccVol_text.Location = new System.Drawing.Point(36, 138);
			this.lbAccVol_text.Name = "lbAccVol_text";
			this.lbAccVol_text.Size = new System.Drawing.Size(113, 20);
			this.lbAccVol_text.TabIndex = 22;
			this.lbAccVol_text.Text = "Accumulated Volume ";
			this.lbAccVol_text.Click += new System.EventHandler(this.lbAccVolClicked);
			// 
			// cbInfoAccVol
			// 
			this.cbInfoAccVol.Location = new System.Drawing.Point(16, 133);
			this.cbInfoAccVol.Name = "cbInfoAccVol";
			this.cbInfoAccVol.Size = new System.Drawing.Size(24, 24);
			this.cbInfoAccVol.TabIndex = 23;
			this.cbInfoAccVol.UseVisualStyleBackColor = true;
			this.cbInfoAccVol.CheckedChanged += new System.EventHandler(this.cbInfoCheckedChanged);
			// 
			// lbAccVol
			// 
			this.lbAccVol.Location = new System.Drawing.Point(140, 137);
			this.lbAccVol.Name = "lbAccVol";
			this.lbAccVol.Size = new System.Drawing.Size(84, 23);
			this.lbAccVol.TabIndex = 21;
			this.lbAccVol.Text = "0.000 m3";
			this.lbAccVol.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbRA_text
			// 
			this.lbRA_text.Location = new System.Drawing.Point(36, 160);
			this.lbRA_text.Name = "lbRA_text";
			this.lbRA_text.Size = new System.Drawing.Size(113, 20);
			this.lbRA_text.TabIndex = 19;
			this.lbRA_text.Text = "Use running average";
			this.lbRA_text.Click += new System.EventHandler(this.lbRAClicked);
			// 
			// cbInfoRA
			// 
			this.cbInfoRA.Location = new System.Drawing.Point(16, 155);
			this.cbInfoRA.Name = "cbInfoRA";
			this.cbInfoRA.Size = new System.Drawing.Size(24, 24);
			this.cbInfoRA.TabIndex = 20;
			this.cbInfoRA.UseVisualStyleBackColor = true;
			this.cbInfoRA.CheckedChanged += new System.EventHandler(this.cbInfoCheckedChanged);
			// 
			// lbTT_title
			// 
			this.lbTT_title.Location = new System.Drawing.Point(36, 35);
			this.lbTT_title.Name = "lbTT_title";
			this.lbTT_title.Size = new System.Drawing.Size(82, 20);
			this.lbTT_title.TabIndex = 6;
			this.lbTT_title.Text = "Transit times";
			this.lbTT_title.Click += new System.EventHandler(this.lbTTClicked);
			// 
			// lbTTup
			// 
			this.lbTTup.Location = new System.Drawing.Point(52, 58);
			this.lbTTup.Name = "lbTTup";
			this.lbTTup.Size = new System.Drawing.Size(60, 20);
			this.lbTTup.TabIndex = 8;
			this.lbTTup.Text = "TT up";
			// 
			// lbTTdown
			// 
			this.lbTTdown.Location = new System.Drawing.Point(52, 78);
			this.lbTTdown.Name = "lbTTdown";
			this.lbTTdown.Size = new System.Drawing.Size(60, 20);
			this.lbTTdown.TabIndex = 0;
			this.lbTTdown.Text = "TT down";
			// 
			// lbVel_text
			// 
			this.lbVel_text.Location = new System.Drawing.Point(36, 98);
			this.lbVel_text.Name = "lbVel_text";
			this.lbVel_text.Size = new System.Drawing.Size(72, 20);
			this.lbVel_text.TabIndex = 2;
			this.lbVel_text.Text = "Velocity";
			this.lbVel_text.Click += new System.EventHandler(this.lbVelocityClicked);
			// 
			// lbVol_text
			// 
			this.lbVol_text.Location = new System.Drawing.Point(36, 118);
			this.lbVol_text.Name = "lbVol_text";
			this.lbVol_text.Size = new System.Drawing.Size(82, 20);
			this.lbVol_text.TabIndex = 4;
			this.lbVol_text.Text = "Volumetric flow";
			this.lbVol_text.Click += new System.EventHandler(this.lbVolClicked);
			// 
			// cbInfoVel
			// 
			this.cbInfoVel.Location = new System.Drawing.Point(16, 93);
			this.cbInfoVel.Name = "cbInfoVel";
			this.cbInfoVel.Size = new System.Drawing.Size(24, 24);
			this.cbInfoVel.TabIndex = 17;
			this.cbInfoVel.UseVisualStyleBackColor = true;
			this.cbInfoVel.CheckedChanged += new System.EventHandler(this.cbInfoCheckedChanged);
			// 
			// cbInfoVolFlow
			// 
			this.cbInfoVolFlow.Location = new System.Drawing.Point(16, 113);
			this.cbInfoVolFlow.Name = "cbInfoVolFlow";
			this.cbInfoVolFlow.Size = new System.Drawing.Size(24, 24);
			this.cbInfoVolFlow.TabIndex = 16;
			this.cbInfoVolFlow.UseVisualStyleBackColor = true;
			this.cbInfoVolFlow.CheckedChanged += new System.EventHandler(this.cbInfoCheckedChanged);
			// 
			// cbInfoTT
			// 
			this.cbInfoTT.Location = new System.Drawing.Point(16, 31);
			this.cbInfoTT.Name = "cbInfoTT";
			this.cbInfoTT.Size = new System.Drawing.Size(24, 24);
			this.cbInfoTT.TabIndex = 15;
			this.cbInfoTT.UseVisualStyleBackColor = true;
			this.cbInfoTT.CheckedChanged += new System.EventHandler(this.cbInfoCheckedChanged);
			// 
			// lbPlot
			// 
			this.lbPlot.Location = new System.Drawing.Point(6, 19);
			this.lbPlot.Name = "lbPlot";
			this.lbPlot.Size = new System.Drawing.Size(34, 15);
			this.lbPlot.TabIndex = 14;
			this.lbPlot.Text = "Plot";
			this.lbPlot.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbTempValue
			// 
			this.lbTempValue.Location = new System.Drawing.Point(160, 198);
			this.lbTempValue.Name = "lbTempValue";
			this.lbTempValue.Size = new System.Drawing.Size(64, 23);
			this.lbTempValue.TabIndex = 13;
			this.lbTempValue.Text = "label24";
			this.lbTempValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbVol
			// 
			this.lbVol.Location = new System.Drawing.Point(124, 118);
			this.lbVol.Name = "lbVol";
			this.lbVol.Size = new System.Drawing.Size(100, 23);
			this.lbVol.TabIndex = 1;
			this.lbVol.Text = "0.000 m3/s";
			this.lbVol.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbTempText
			// 
			this.lbTempText.Location = new System.Drawing.Point(36, 197);
			this.lbTempText.Name = "lbTempText";
			this.lbTempText.Size = new System.Drawing.Size(98, 20);
			this.lbTempText.TabIndex = 12;
			this.lbTempText.Text = "Temperature";
			// 
			// lbTTDownValue
			// 
			this.lbTTDownValue.Location = new System.Drawing.Point(124, 78);
			this.lbTTDownValue.Name = "lbTTDownValue";
			this.lbTTDownValue.Size = new System.Drawing.Size(100, 16);
			this.lbTTDownValue.TabIndex = 11;
			this.lbTTDownValue.Text = "0.000 us";
			this.lbTTDownValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbTTUpValue
			// 
			this.lbTTUpValue.Location = new System.Drawing.Point(124, 58);
			this.lbTTUpValue.Name = "lbTTUpValue";
			this.lbTTUpValue.Size = new System.Drawing.Size(100, 23);
			this.lbTTUpValue.TabIndex = 9;
			this.lbTTUpValue.Text = "0.000 us";
			this.lbTTUpValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbVel
			// 
			this.lbVel.Location = new System.Drawing.Point(124, 98);
			this.lbVel.Name = "lbVel";
			this.lbVel.Size = new System.Drawing.Size(100, 23);
			this.lbVel.TabIndex = 5;
			this.lbVel.Text = "0.00 mm/s";
			this.lbVel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Location = new System.Drawing.Point(17, 11);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(936, 270);
			this.panel1.TabIndex = 0;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Location = new System.Drawing.Point(0, 588);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(1008, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// tmrZeroFlow
			// 
			this.tmrZeroFlow.Tick += new System.EventHandler(this.TmrZeroFlowTick);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.fileToolStripMenuItem,
									this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.loadFileToolStripMenuItem,
									this.saveFileToolStripMenuItem,
									this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// loadFileToolStripMenuItem
			// 
			this.loadFileToolStripMenuItem.Name = "loadFileToolStripMenuItem";
			this.loadFileToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.loadFileToolStripMenuItem.Text = "Load file";
			this.loadFileToolStripMenuItem.Click += new System.EventHandler(this.loadFileToolStripMenuItemClick);
			// 
			// saveFileToolStripMenuItem
			// 
			this.saveFileToolStripMenuItem.Name = "saveFileToolStripMenuItem";
			this.saveFileToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.saveFileToolStripMenuItem.Text = "Save file";
			this.saveFileToolStripMenuItem.Click += new System.EventHandler(this.saveFileToolStripMenuItemClick);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItemClick);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItemClick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 610);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "D-Flow Demonstration Controller";
			this.tabControl1.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tcKcurve.ResumeLayout(false);
			this.tpSettings.ResumeLayout(false);
			this.gbFile.ResumeLayout(false);
			this.gbSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numAverages)).EndInit();
			this.gbVolUnit.ResumeLayout(false);
			this.gbVelUnit.ResumeLayout(false);
			this.gbCommunication.ResumeLayout(false);
			this.gbUC.ResumeLayout(false);
			this.gbZeroFlow.ResumeLayout(false);
			this.gbFluidTemp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numFluidTemp)).EndInit();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTimeSetting)).EndInit();
			this.tabInfo.ResumeLayout(false);
			this.gbTroubleshoot.ResumeLayout(false);
			this.gbSampleFreq.ResumeLayout(false);
			this.gbVelResolution.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numVelRange)).EndInit();
			this.gbVolFlowResolution.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numVolRange)).EndInit();
			this.gbXres.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbxRes)).EndInit();
			this.gbTTresolution.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTTrange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.gResultData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numInfoAverages)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
	}
}
