/*
 * A Windows Forms panel for editing a flow meter's measurement parameters: RefreshUC loads them
 * from a FlowMeterClass into the numeric controls, UpdateMeterSettings sends the control values to
 * the device one key at a time through ConfigAsic, and StoreSettings copies them back into the
 * object. The Auto AGC checkbox locks the stage 1 inputs and makes UpdateMeterSettings skip
 * sending them. SMark and SSpace are also shown as the raw count divided by 16, with a "us"
 * suffix. The radio buttons are read back as an OutputDataType.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace drareria
{

	/// <summary>
	/// Description of UserControl_meas.
	/// </summary>
	public class UserControl_meas : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.ComponentResourceManager resources;
		System.ComponentModel.Container components;
		
		/// <summary>
		/// Returned by OutputType, one value per radio button in the ASIC output group.
		/// </summary>
		public enum OutputDataType {RAWDATA, UFODATA, CALCDATA};
		
		#region class declarations
		private System.Windows.Forms.RadioButton rbCalcData;
		private System.Windows.Forms.GroupBox gbStage1;
		private System.Windows.Forms.GroupBox gbStage2;
		private System.Windows.Forms.Label lbA2;
		private System.Windows.Forms.NumericUpDown numA2;
		private System.Windows.Forms.Label lbGm1;
		private System.Windows.Forms.NumericUpDown numGm1;
		private System.Windows.Forms.NumericUpDown numPtrig;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numPtrigLow;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown numPtrigHigh;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton rbRawdata;
		private System.Windows.Forms.RadioButton rbUfodata;
		private System.Windows.Forms.GroupBox gbAsicOutput;
		private System.Windows.Forms.Label lbSMarkUs;
		private System.Windows.Forms.Label lbSSpaceUS;
		private System.Windows.Forms.NumericUpDown numLoopC;
		private System.Windows.Forms.CheckBox cbAutoAGC;
		private System.Windows.Forms.NumericUpDown numR2;
		private System.Windows.Forms.Label lbR2;
		private System.Windows.Forms.NumericUpDown numR1;
		private System.Windows.Forms.Label lbR1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numSspace;
		private System.Windows.Forms.NumericUpDown numSmark;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lbUcMeasTitle;
		#endregion
		
		#region constants
		const int DIRECTIONUP   = 4;
		const int DIRECTIONDOWN = 8;
		#endregion
		
		public UserControl_meas()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_meas));
		}
		
		#region public methods
		/// <summary>
		/// Update the user control based on current meter settings.
		/// </summary>
		public void RefreshUC(FlowMeterClass flowmeter)
		{
			// The NumericUpDown.Value setter throws ArgumentOutOfRangeException for values outside
			// Minimum..Maximum, so meter values must fit the designer ranges: LoopC 1–65535, Smark
			// and SSpace 0–65535, the three ptrig values and R1/R2 0–31, Gm1 0–15, A2 0–7.
			numLoopC.Value = flowmeter.LoopC;
			numSmark.Value = flowmeter.Smark;
			// Setting numSmark.Value also raises ValueChanged, which runs updateLabel; for
			// example, Smark 40 gives 40/16 = 2.5, shown as "2.5 us".
			lbSMarkUs.Text = ((double)numSmark.Value/16.0).ToString() + " us";
			numSspace.Value = flowmeter.SSpace;
			lbSSpaceUS.Text = ((double)numSspace.Value/16.0).ToString() + " us";

			numPtrig.Value     = flowmeter.ptrig;
			numPtrigLow.Value  = flowmeter.ptrigLow;
			numPtrigHigh.Value = flowmeter.ptrigHigh;

			numR1.Value  = flowmeter.R1;
			numGm1.Value = flowmeter.Gm1;
			numA2.Value  = flowmeter.A2;
			numR2.Value  = flowmeter.R2;
		}
		
		/// <summary>
		/// Set the group box title
		/// </summary>
		/// <param name="title">Text of title.</param>
		public void SetTitle(string title)
		{
			lbUcMeasTitle.Text = title;
		}
		
		/// <summary>
		/// Sends the control values, not the flowmeter's stored properties, in this order: loopc,
		/// smark, sspace, ptrig, ptrigLow, ptrigHigh, optionally ag_r1 and ag_gm1, then ag_r2,
		/// ag_a2 and pstrength. The first status other than CONFIG_OK is returned at once, so the
		/// remaining keys are not sent and the progress bar stays where it got to. CONFIG_OK comes
		/// back only if every call succeeds.
		/// </summary>
		public MeterClass.configStatus UpdateMeterSettings(FlowMeterClass flowmeter, ProgressBar pbProgress)
		{
			System.Diagnostics.Debug.WriteLine("In UpdateMeterSettings method");
			pbProgress.Value = 5;
			ushort u16Buff = (ushort) numLoopC.Value;
			MeterClass.configStatus LoopcStatus = flowmeter.ConfigAsic("loopc", u16Buff);
			// Each ConfigAsic call is followed by a 100 ms sleep on the calling thread. A full run
			// therefore blocks for at least 1.1 s with 11 calls, or 0.9 s with 9 calls when auto
			// AGC is on.
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("LoopcStatus: " + LoopcStatus.ToString());
			if(!LoopcStatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return LoopcStatus;
			}
			pbProgress.Value = 10;
			u16Buff = (ushort) numSmark.Value;
			MeterClass.configStatus SmarkStatus = flowmeter.ConfigAsic("smark", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("SmarkStatus: " + SmarkStatus.ToString());
			if(!SmarkStatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return SmarkStatus;
			}
			pbProgress.Value = 15;
			u16Buff = (ushort) numSspace.Value;
			MeterClass.configStatus SSpaceStatus = flowmeter.ConfigAsic("sspace", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("SSpaceStatus: " + SSpaceStatus.ToString());
			if(!SSpaceStatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return SSpaceStatus;
			}
			pbProgress.Value = 20;
			u16Buff = (ushort) numPtrig.Value;
			MeterClass.configStatus PTRIGstatus = flowmeter.ConfigAsic("ptrig", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("PTRIGstatus: " + PTRIGstatus.ToString());
			if(!PTRIGstatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return PTRIGstatus;
			}
			pbProgress.Value = 25;
			u16Buff = (ushort) numPtrigLow.Value;
			MeterClass.configStatus PTRIG_LOWstatus = flowmeter.ConfigAsic("ptrigLow", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("PTRIG_LOW status: " + PTRIG_LOWstatus.ToString());
			if(!PTRIG_LOWstatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return PTRIG_LOWstatus;
			}
			pbProgress.Value = 30;
			u16Buff = (ushort) numPtrigHigh.Value;
			MeterClass.configStatus PTRIG_HIGHstatus = flowmeter.ConfigAsic("ptrigHigh", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("PTRIG_HIGH status: " + PTRIG_HIGHstatus.ToString());
			if(!PTRIG_HIGHstatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return PTRIG_HIGHstatus;
			}
			
			pbProgress.Value = 35;
			// With auto AGC checked, R1 and Gm1 are not sent, and the bar jumps from 35 straight
			// to 50.
			if(cbAutoAGC.Checked == false)
			{
				pbProgress.Value = 40;
				u16Buff = (ushort) numR1.Value;
				MeterClass.configStatus r1Status = flowmeter.ConfigAsic("ag_r1", u16Buff);
				System.Threading.Thread.Sleep(100);
				System.Diagnostics.Debug.WriteLine("r1Status: " + r1Status.ToString());
				if(!r1Status.Equals(MeterClass.configStatus.CONFIG_OK))
				{
					return r1Status;
				}
				pbProgress.Value = 45;
				u16Buff = (ushort) numGm1.Value;
				MeterClass.configStatus gm1Status = flowmeter.ConfigAsic("ag_gm1", u16Buff);
				System.Threading.Thread.Sleep(100);
				System.Diagnostics.Debug.WriteLine("gm1status: " + gm1Status.ToString());
				if(!gm1Status.Equals(MeterClass.configStatus.CONFIG_OK))
				{
					return gm1Status;
				}
			}
			pbProgress.Value = 50;
			u16Buff = (ushort) numR2.Value;
			MeterClass.configStatus r2Status = flowmeter.ConfigAsic("ag_r2", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("r2Status: " + r2Status.ToString());
			if(!r2Status.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return r2Status;
			}
			pbProgress.Value = 55;
			u16Buff = (ushort) numA2.Value;
			MeterClass.configStatus a2Status = flowmeter.ConfigAsic("ag_a2", u16Buff);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("a2status: " + a2Status.ToString());
			if(!a2Status.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return a2Status;
			}
			// pstrength sends the stored strength (pconfig in the settings file); the panel has no
			// control for it, so the 0 here is not used. The progress bar stays at 55 for this
			// step.
			MeterClass.configStatus pstrengthStatus = flowmeter.ConfigAsic("pstrength", 0);
			System.Threading.Thread.Sleep(100);
			System.Diagnostics.Debug.WriteLine("pstrengthStatus: " + pstrengthStatus.ToString());
			if(!pstrengthStatus.Equals(MeterClass.configStatus.CONFIG_OK))
			{
				return pstrengthStatus;
			}
			return MeterClass.configStatus.CONFIG_OK;
		}
		
		/// <summary>
		/// Only updates the object and does not contact the device. The byte casts cannot overflow
		/// because the R1, Gm1, R2 and A2 controls top out at 31 or below.
		/// </summary>
		public void StoreSettings(FlowMeterClass flowmeter)
		{
			flowmeter.LoopC = (ushort) numLoopC.Value;
			flowmeter.Smark = (ushort) numSmark.Value;
			flowmeter.SSpace = (ushort) numSspace.Value;
			flowmeter.ptrig = (ushort) numPtrig.Value;
			flowmeter.ptrigLow = (ushort) numPtrigLow.Value;
			flowmeter.ptrigHigh = (ushort) numPtrigHigh.Value;
			flowmeter.R1 = (byte) numR1.Value;
			flowmeter.Gm1 = (byte) numGm1.Value;
			flowmeter.R2 = (byte) numR2.Value;
			flowmeter.A2 = (byte) numA2.Value;
		}
		#endregion
		#region cb changed
		/// <summary>
		/// The designer starts this box checked with R1, Gm1 and their labels disabled, which
		/// matches the checked branch. Stage 2 (R2, A2) stays enabled in both branches, since
		/// UpdateMeterSettings always sends it.
		/// </summary>
		void cbAGCChanged(object sender, System.EventArgs e)
		{
			if(cbAutoAGC.Checked)
			{
				numR1.Enabled = false;
				numGm1.Enabled = false;
				numR2.Enabled = true;
				numA2.Enabled = true;
				lbR1.Enabled = false;
				lbGm1.Enabled = false;
				lbR2.Enabled = true;
				lbA2.Enabled = true;
			}
			else
			{
				numR1.Enabled = true;
				numGm1.Enabled = true;
				numR2.Enabled = true;
				numA2.Enabled = true;
				lbR1.Enabled = true;
				lbGm1.Enabled = true;
				lbR2.Enabled = true;
				lbA2.Enabled = true;
			}
		}
		#endregion
		#region num changed
		/// <summary>
		/// Wired to KeyUp on numSmark and numSspace, so pressing Return refreshes the microsecond
		/// labels alongside the ValueChanged path.
		/// </summary>
		void KeyUpEvent(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				updateLabel();
			}
		}
		void numBoxChanged(object sender, System.EventArgs e)
		{
			updateLabel();
		}
		#endregion
		/// <summary>
		/// Divides in decimal and then converts to double, so the labels read like RefreshUC's; for
		/// example, 65535 gives 4095.9375 us.
		/// </summary>
		void updateLabel()
		{
			lbSMarkUs.Text = (double) (numSmark.Value/(decimal)16.0) + " us";
			lbSSpaceUS.Text = (double) (numSspace.Value/(decimal)16.0) + " us";
		}
		
		/// <summary>
		/// Checks the buttons in order and falls back to RAWDATA if none is checked. rbCalcData
		/// starts disabled, but it is still read here if it becomes checked.
		/// </summary>
		public OutputDataType OutputType()
		{
			if(rbRawdata.Checked)
				return OutputDataType.RAWDATA;
			if(rbUfodata.Checked)
				return OutputDataType.UFODATA;
			if(rbCalcData.Checked)
				return OutputDataType.CALCDATA;
			return OutputDataType.RAWDATA;
		}
		
		public bool doAutoAGC()
		{
			return cbAutoAGC.Checked;
		}
		
		/// <summary>
		/// Disabling the group disables its three radio buttons, but OutputType still reads their
		/// Checked state.
		/// </summary>
		public void EnableDataGb(bool enabled)
		{
			gbAsicOutput.Enabled = enabled;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the designer container only when called from Dispose(), not from a
				// finalizer, and then lets the base class release the child controls.
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbUcMeasTitle = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numSmark = new System.Windows.Forms.NumericUpDown();
			this.numSspace = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbStage2 = new System.Windows.Forms.GroupBox();
			this.numA2 = new System.Windows.Forms.NumericUpDown();
			this.numR2 = new System.Windows.Forms.NumericUpDown();
			this.lbA2 = new System.Windows.Forms.Label();
			this.lbR2 = new System.Windows.Forms.Label();
			this.gbStage1 = new System.Windows.Forms.GroupBox();
			this.numGm1 = new System.Windows.Forms.NumericUpDown();
			this.numR1 = new System.Windows.Forms.NumericUpDown();
			this.lbGm1 = new System.Windows.Forms.Label();
			this.lbR1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.numPtrigHigh = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.numPtrigLow = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numPtrig = new System.Windows.Forms.NumericUpDown();
			this.lbSSpaceUS = new System.Windows.Forms.Label();
			this.cbAutoAGC = new System.Windows.Forms.CheckBox();
			this.lbSMarkUs = new System.Windows.Forms.Label();
			this.numLoopC = new System.Windows.Forms.NumericUpDown();
			this.gbAsicOutput = new System.Windows.Forms.GroupBox();
			this.rbCalcData = new System.Windows.Forms.RadioButton();
			this.rbUfodata = new System.Windows.Forms.RadioButton();
			this.rbRawdata = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.numSmark)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSspace)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.gbStage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numA2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numR2)).BeginInit();
			this.gbStage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGm1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numR1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrigHigh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrigLow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrig)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLoopC)).BeginInit();
			this.gbAsicOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbUcMeasTitle
			// 
			this.lbUcMeasTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbUcMeasTitle.Location = new System.Drawing.Point(9, 10);
			this.lbUcMeasTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lbUcMeasTitle.Name = "lbUcMeasTitle";
			this.lbUcMeasTitle.Size = new System.Drawing.Size(255, 21);
			this.lbUcMeasTitle.TabIndex = 0;
			this.lbUcMeasTitle.Text = "Set parameters for a measurement type 1";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(26, 21);
			this.label2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "LoopC";
			// 
			// numSmark
			// 
			this.numSmark.Location = new System.Drawing.Point(119, 41);
			this.numSmark.Margin = new System.Windows.Forms.Padding(1);
			this.numSmark.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.numSmark.Name = "numSmark";
			this.numSmark.Size = new System.Drawing.Size(53, 20);
			this.numSmark.TabIndex = 1;
			this.numSmark.ValueChanged += new System.EventHandler(this.numBoxChanged);
			this.numSmark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpEvent);
			// 
			// numSspace
			// 
			this.numSspace.Location = new System.Drawing.Point(119, 63);
			this.numSspace.Margin = new System.Windows.Forms.Padding(1);
			this.numSspace.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.numSspace.Name = "numSspace";
			this.numSspace.Size = new System.Drawing.Size(53, 20);
			this.numSspace.TabIndex = 2;
			this.numSspace.ValueChanged += new System.EventHandler(this.numBoxChanged);
			this.numSspace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUpEvent);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 66);
			this.label3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 18);
			this.label3.TabIndex = 5;
			this.label3.Text = "SSpace (us)";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 43);
			this.label4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 14);
			this.label4.TabIndex = 6;
			this.label4.Text = "SMark (us)";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gbStage2);
			this.groupBox1.Controls.Add(this.gbStage1);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.numPtrigHigh);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.numPtrigLow);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.numPtrig);
			this.groupBox1.Controls.Add(this.lbSSpaceUS);
			this.groupBox1.Controls.Add(this.cbAutoAGC);
			this.groupBox1.Controls.Add(this.lbSMarkUs);
			this.groupBox1.Controls.Add(this.numLoopC);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.numSspace);
			this.groupBox1.Controls.Add(this.numSmark);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(9, 25);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox1.Size = new System.Drawing.Size(276, 265);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "UL Params";
			// 
			// gbStage2
			// 
			this.gbStage2.Controls.Add(this.numA2);
			this.gbStage2.Controls.Add(this.numR2);
			this.gbStage2.Controls.Add(this.lbA2);
			this.gbStage2.Controls.Add(this.lbR2);
			this.gbStage2.Location = new System.Drawing.Point(145, 116);
			this.gbStage2.Name = "gbStage2";
			this.gbStage2.Size = new System.Drawing.Size(126, 67);
			this.gbStage2.TabIndex = 26;
			this.gbStage2.TabStop = false;
			this.gbStage2.Text = "Stage 2";
			// 
			// numA2
			// 
			this.numA2.Location = new System.Drawing.Point(63, 40);
			this.numA2.Margin = new System.Windows.Forms.Padding(1);
			this.numA2.Maximum = new decimal(new int[] {
			7,
			0,
			0,
			0});
			this.numA2.Name = "numA2";
			this.numA2.Size = new System.Drawing.Size(53, 20);
			this.numA2.TabIndex = 23;
			this.numA2.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			// 
			// numR2
			// 
			this.numR2.Location = new System.Drawing.Point(63, 18);
			this.numR2.Margin = new System.Windows.Forms.Padding(1);
			this.numR2.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.numR2.Name = "numR2";
			this.numR2.Size = new System.Drawing.Size(53, 20);
			this.numR2.TabIndex = 2;
			this.numR2.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			// 
			// lbA2
			// 
			this.lbA2.Location = new System.Drawing.Point(8, 42);
			this.lbA2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.lbA2.Name = "lbA2";
			this.lbA2.Size = new System.Drawing.Size(35, 18);
			this.lbA2.TabIndex = 24;
			this.lbA2.Text = "A2";
			// 
			// lbR2
			// 
			this.lbR2.Location = new System.Drawing.Point(8, 20);
			this.lbR2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.lbR2.Name = "lbR2";
			this.lbR2.Size = new System.Drawing.Size(35, 18);
			this.lbR2.TabIndex = 12;
			this.lbR2.Text = "R2";
			// 
			// gbStage1
			// 
			this.gbStage1.Controls.Add(this.numGm1);
			this.gbStage1.Controls.Add(this.numR1);
			this.gbStage1.Controls.Add(this.lbGm1);
			this.gbStage1.Controls.Add(this.lbR1);
			this.gbStage1.Location = new System.Drawing.Point(11, 116);
			this.gbStage1.Name = "gbStage1";
			this.gbStage1.Size = new System.Drawing.Size(128, 67);
			this.gbStage1.TabIndex = 25;
			this.gbStage1.TabStop = false;
			this.gbStage1.Text = "Stage 1";
			// 
			// numGm1
			// 
			this.numGm1.Enabled = false;
			this.numGm1.Location = new System.Drawing.Point(66, 40);
			this.numGm1.Margin = new System.Windows.Forms.Padding(1);
			this.numGm1.Maximum = new decimal(new int[] {
			15,
			0,
			0,
			0});
			this.numGm1.Name = "numGm1";
			this.numGm1.Size = new System.Drawing.Size(53, 20);
			this.numGm1.TabIndex = 21;
			// 
			// numR1
			// 
			this.numR1.Enabled = false;
			this.numR1.Location = new System.Drawing.Point(66, 18);
			this.numR1.Margin = new System.Windows.Forms.Padding(1);
			this.numR1.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.numR1.Name = "numR1";
			this.numR1.Size = new System.Drawing.Size(53, 20);
			this.numR1.TabIndex = 1;
			// 
			// lbGm1
			// 
			this.lbGm1.Enabled = false;
			this.lbGm1.Location = new System.Drawing.Point(13, 42);
			this.lbGm1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.lbGm1.Name = "lbGm1";
			this.lbGm1.Size = new System.Drawing.Size(32, 14);
			this.lbGm1.TabIndex = 22;
			this.lbGm1.Text = "Gm1";
			// 
			// lbR1
			// 
			this.lbR1.Enabled = false;
			this.lbR1.Location = new System.Drawing.Point(13, 20);
			this.lbR1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.lbR1.Name = "lbR1";
			this.lbR1.Size = new System.Drawing.Size(32, 14);
			this.lbR1.TabIndex = 14;
			this.lbR1.Text = "R1";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(26, 235);
			this.label6.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(75, 18);
			this.label6.TabIndex = 20;
			this.label6.Text = "PTRIG_HIGH";
			// 
			// numPtrigHigh
			// 
			this.numPtrigHigh.Location = new System.Drawing.Point(119, 231);
			this.numPtrigHigh.Margin = new System.Windows.Forms.Padding(1);
			this.numPtrigHigh.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.numPtrigHigh.Name = "numPtrigHigh";
			this.numPtrigHigh.Size = new System.Drawing.Size(53, 20);
			this.numPtrigHigh.TabIndex = 19;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(26, 213);
			this.label5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(75, 18);
			this.label5.TabIndex = 18;
			this.label5.Text = "PTRIG_LOW";
			// 
			// numPtrigLow
			// 
			this.numPtrigLow.Location = new System.Drawing.Point(119, 209);
			this.numPtrigLow.Margin = new System.Windows.Forms.Padding(1);
			this.numPtrigLow.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.numPtrigLow.Name = "numPtrigLow";
			this.numPtrigLow.Size = new System.Drawing.Size(53, 20);
			this.numPtrigLow.TabIndex = 17;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(26, 191);
			this.label1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 18);
			this.label1.TabIndex = 16;
			this.label1.Text = "PTRIG";
			// 
			// numPtrig
			// 
			this.numPtrig.Location = new System.Drawing.Point(119, 187);
			this.numPtrig.Margin = new System.Windows.Forms.Padding(1);
			this.numPtrig.Maximum = new decimal(new int[] {
			31,
			0,
			0,
			0});
			this.numPtrig.Name = "numPtrig";
			this.numPtrig.Size = new System.Drawing.Size(53, 20);
			this.numPtrig.TabIndex = 15;
			// 
			// lbSSpaceUS
			// 
			this.lbSSpaceUS.Location = new System.Drawing.Point(176, 65);
			this.lbSSpaceUS.Name = "lbSSpaceUS";
			this.lbSSpaceUS.Size = new System.Drawing.Size(95, 23);
			this.lbSSpaceUS.TabIndex = 8;
			this.lbSSpaceUS.Text = "us";
			// 
			// cbAutoAGC
			// 
			this.cbAutoAGC.Checked = true;
			this.cbAutoAGC.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAutoAGC.Location = new System.Drawing.Point(24, 91);
			this.cbAutoAGC.Name = "cbAutoAGC";
			this.cbAutoAGC.Size = new System.Drawing.Size(170, 24);
			this.cbAutoAGC.TabIndex = 0;
			this.cbAutoAGC.Text = "Set stage 1 AGC automatically";
			this.cbAutoAGC.UseVisualStyleBackColor = true;
			this.cbAutoAGC.CheckedChanged += new System.EventHandler(this.cbAGCChanged);
			// 
			// lbSMarkUs
			// 
			this.lbSMarkUs.Location = new System.Drawing.Point(176, 43);
			this.lbSMarkUs.Name = "lbSMarkUs";
			this.lbSMarkUs.Size = new System.Drawing.Size(95, 23);
			this.lbSMarkUs.TabIndex = 7;
			this.lbSMarkUs.Text = "us";
			// 
			// numLoopC
			// 
			this.numLoopC.Location = new System.Drawing.Point(119, 19);
			this.numLoopC.Margin = new System.Windows.Forms.Padding(1);
			this.numLoopC.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.numLoopC.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numLoopC.Name = "numLoopC";
			this.numLoopC.Size = new System.Drawing.Size(53, 20);
			this.numLoopC.TabIndex = 0;
			this.numLoopC.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// gbAsicOutput
			// 
			this.gbAsicOutput.Controls.Add(this.rbCalcData);
			this.gbAsicOutput.Controls.Add(this.rbUfodata);
			this.gbAsicOutput.Controls.Add(this.rbRawdata);
			this.gbAsicOutput.Location = new System.Drawing.Point(10, 295);
			this.gbAsicOutput.Name = "gbAsicOutput";
			this.gbAsicOutput.Size = new System.Drawing.Size(275, 47);
			this.gbAsicOutput.TabIndex = 2;
			this.gbAsicOutput.TabStop = false;
			this.gbAsicOutput.Text = "ASIC Output format";
			// 
			// rbCalcData
			// 
			this.rbCalcData.Enabled = false;
			this.rbCalcData.Location = new System.Drawing.Point(186, 17);
			this.rbCalcData.Name = "rbCalcData";
			this.rbCalcData.Size = new System.Drawing.Size(83, 24);
			this.rbCalcData.TabIndex = 2;
			this.rbCalcData.Text = "Calcdata";
			this.rbCalcData.UseVisualStyleBackColor = true;
			// 
			// rbUfodata
			// 
			this.rbUfodata.Location = new System.Drawing.Point(106, 17);
			this.rbUfodata.Name = "rbUfodata";
			this.rbUfodata.Size = new System.Drawing.Size(104, 24);
			this.rbUfodata.TabIndex = 1;
			this.rbUfodata.Text = "Ufodata";
			this.rbUfodata.UseVisualStyleBackColor = true;
			// 
			// rbRawdata
			// 
			this.rbRawdata.Checked = true;
			this.rbRawdata.Location = new System.Drawing.Point(25, 17);
			this.rbRawdata.Name = "rbRawdata";
			this.rbRawdata.Size = new System.Drawing.Size(104, 24);
			this.rbRawdata.TabIndex = 0;
			this.rbRawdata.TabStop = true;
			this.rbRawdata.Text = "Rawdata";
			this.rbRawdata.UseVisualStyleBackColor = true;
			// 
			// UserControl_meas
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbAsicOutput);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lbUcMeasTitle);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "UserControl_meas";
			this.Size = new System.Drawing.Size(300, 357);
			((System.ComponentModel.ISupportInitialize)(this.numSmark)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSspace)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.gbStage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numA2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numR2)).EndInit();
			this.gbStage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGm1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numR1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrigHigh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrigLow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPtrig)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLoopC)).EndInit();
			this.gbAsicOutput.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
