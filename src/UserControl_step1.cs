/*
 * Presents a page where the user picks a flowmeter size, a measurement type, power-save mode and a
 * calibration type. Getters and setters expose those choices as integer codes. Choosing a size in
 * cbbFlowMeterChoice runs CbbFlowMeterChanged, which rebuilds the measurement-type list and, for
 * the two fixed sizes, raises FlowMeterSizeChanged. Measurement codes are read from item text
 * rather than list position, because the DN20 list leaves out type 2. A red label at the top shows
 * whatever message setVarning is given.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace drareria
{
    public class UserControl_step1 : System.Windows.Forms.UserControl
    {
        System.ComponentModel.ComponentResourceManager resources;

        // delegate for event
        EventHandler flowMeterSizeChanged;

        private RadioButton rbKcurveRe;
        private RadioButton rbKcurveVel;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbKcurve;
        private Label lbVarning;
        private GroupBox gbMeasType;
        private ComboBox cbbFlowMeterChoice;
        private GroupBox gbFlowmeterSize;
        private CheckBox cbPowerSave;
        private ComboBox cbbSelection;

        public UserControl_step1()
        {
            InitializeComponent();

            resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_step1));

            LoadUserControl();
        }

        public void setVarning(string message)
        {
            lbVarning.Text = message;
        }

        public void LoadUserControl()
        {
            // Index 2 is Custom size. Moving from no selection fires CbbFlowMeterChanged, which
            // already fills cbbSelection, and the lines below then replace that list with the same
            // three items.
            cbbFlowMeterChoice.SelectedIndex = 2;

            cbbSelection.Items.Clear();
            cbbSelection.Items.Add("Do measurement type 1");
            cbbSelection.Items.Add("Do measurement type 2");
            cbbSelection.Items.Add("Do measurement type 3");
            cbbSelection.SelectedIndex = 0;
        }

        public int GetSelectedIndex()
        {
            // Maps by item text, not position: with the DN20 list [type 1, type 3], picking the
            // second item returns 2. Unknown text gives 100. With no selection, SelectedItem is
            // null and ToString throws.
            switch (cbbSelection.SelectedItem.ToString())
            {
                case "Do measurement type 1":
                    return 0;
                case "Do measurement type 2":
                    return 1;
                case "Do measurement type 3":
                    return 2;
                default:
                    return 100;
            }
        }

        public void SetSelectedIndex(int i)
        {
            // Takes a position in the current list, not a code from GetSelectedIndex; under the
            // DN20 list only 0 and 1 are in range.
            cbbSelection.SelectedIndex = i;
        }
        
        public int GetFlowMeterIndex()
        {
            // Any text other than the two named sizes falls back to 2, the same code as Custom
            // size.
            switch (cbbFlowMeterChoice.SelectedItem.ToString())
            {
                case "D-Flow DN20 Flowmeter":
                    return 0;
                case "D-Flow DN100 Flowmeter":
                    return 1;
                case "Custom size":
                    return 2;
                default:
                    return 2;
            }
        }

        public void SetFlowMeterIndex(int i)
        {
            cbbFlowMeterChoice.SelectedIndex = i;
        }

        public void SetPowerMode(FlowMeterClass flowMeter)
        {
            cbPowerSave.Checked = flowMeter.powerSave;
        }

        public bool UsePowerMode()
        {
            return cbPowerSave.Checked;
        }

        public int KcurveChoice()
        {
            // Returns 0 for Reynolds, 1 for velocity and -1 when neither is checked; Reynolds
            // starts checked in InitializeComponent.
            if (rbKcurveRe.Checked)
                return 0;
            else
                if (rbKcurveVel.Checked)
                    return 1;
            return -1;
        }

        public event EventHandler FlowMeterSizeChanged
        {
            // Synchronized accessors lock on this control instance while a handler is added or
            // removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { flowMeterSizeChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { flowMeterSizeChanged -= value; }
        }

        public void CbbFlowMeterChanged(object sender, EventArgs e)
        {
            // Each branch rebuilds cbbSelection and resets it to its first item, so the previous
            // measurement choice is discarded. Only the DN20 and DN100 branches raise
            // FlowMeterSizeChanged, and they pass a new object rather than this control as sender.
            switch (cbbFlowMeterChoice.SelectedItem.ToString())
            {
                case "D-Flow DN20 Flowmeter":
                    // The DN20 list offers no measurement type 2, so positions and codes differ
                    // from here on.
                    cbbSelection.Items.Clear();
                    cbbSelection.Items.Add("Do measurement type 1");
                    cbbSelection.Items.Add("Do measurement type 3");
                    cbbSelection.SelectedIndex = 0;
                    if (flowMeterSizeChanged != null)
                        flowMeterSizeChanged(new Object(), new EventArgs());
                    break;
                case "D-Flow DN100 Flowmeter":
                    cbbSelection.Items.Clear();
                    cbbSelection.Items.Add("Do measurement type 1");
                    cbbSelection.Items.Add("Do measurement type 2");
                    cbbSelection.Items.Add("Do measurement type 3");
                    cbbSelection.SelectedIndex = 0;
                    if (flowMeterSizeChanged != null)
                        flowMeterSizeChanged(new Object(), new EventArgs());
                    break;
                case "Custom size":
                    cbbSelection.Items.Clear();
                    cbbSelection.Items.Add("Do measurement type 1");
                    cbbSelection.Items.Add("Do measurement type 2");
                    cbbSelection.Items.Add("Do measurement type 3");
                    cbbSelection.SelectedIndex = 0;
                    break;
                default:
                    cbbSelection.Items.Clear();
                    cbbSelection.Items.Add("Do measurement type 1");
                    cbbSelection.Items.Add("Do measurement type 2");
                    cbbSelection.Items.Add("Do measurement type 3");
                    cbbSelection.SelectedIndex = 0;
                    break;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbbSelection = new System.Windows.Forms.ComboBox();
            this.cbPowerSave = new System.Windows.Forms.CheckBox();
            this.gbFlowmeterSize = new System.Windows.Forms.GroupBox();
            this.cbbFlowMeterChoice = new System.Windows.Forms.ComboBox();
            this.gbMeasType = new System.Windows.Forms.GroupBox();
            this.lbVarning = new System.Windows.Forms.Label();
            this.gbKcurve = new System.Windows.Forms.GroupBox();
            this.rbKcurveVel = new System.Windows.Forms.RadioButton();
            this.rbKcurveRe = new System.Windows.Forms.RadioButton();
            this.gbFlowmeterSize.SuspendLayout();
            this.gbMeasType.SuspendLayout();
            this.gbKcurve.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbbSelection
            // 
            this.cbbSelection.FormattingEnabled = true;
            this.cbbSelection.Location = new System.Drawing.Point(6, 28);
            this.cbbSelection.Name = "cbbSelection";
            this.cbbSelection.Size = new System.Drawing.Size(258, 21);
            this.cbbSelection.TabIndex = 0;
            // 
            // cbPowerSave
            // 
            this.cbPowerSave.Location = new System.Drawing.Point(7, 108);
            this.cbPowerSave.Name = "cbPowerSave";
            this.cbPowerSave.Size = new System.Drawing.Size(196, 24);
            this.cbPowerSave.TabIndex = 2;
            this.cbPowerSave.Text = "Use powersave mode";
            this.cbPowerSave.UseVisualStyleBackColor = true;
            // 
            // gbFlowmeterSize
            // 
            this.gbFlowmeterSize.Controls.Add(this.cbbFlowMeterChoice);
            this.gbFlowmeterSize.Location = new System.Drawing.Point(10, 39);
            this.gbFlowmeterSize.Name = "gbFlowmeterSize";
            this.gbFlowmeterSize.Size = new System.Drawing.Size(270, 91);
            this.gbFlowmeterSize.TabIndex = 12;
            this.gbFlowmeterSize.TabStop = false;
            this.gbFlowmeterSize.Text = "Set flowmeter size";
            // 
            // cbbFlowMeterChoice
            // 
            this.cbbFlowMeterChoice.FormattingEnabled = true;
            this.cbbFlowMeterChoice.Items.AddRange(new object[] {
            "D-Flow DN20 Flowmeter",
            "D-Flow DN100 Flowmeter",
            "Custom size"});
            this.cbbFlowMeterChoice.Location = new System.Drawing.Point(6, 19);
            this.cbbFlowMeterChoice.Name = "cbbFlowMeterChoice";
            this.cbbFlowMeterChoice.Size = new System.Drawing.Size(258, 21);
            this.cbbFlowMeterChoice.TabIndex = 0;
            this.cbbFlowMeterChoice.SelectedIndexChanged += new System.EventHandler(this.CbbFlowMeterChanged);
            // 
            // gbMeasType
            // 
            this.gbMeasType.Controls.Add(this.cbbSelection);
            this.gbMeasType.Controls.Add(this.cbPowerSave);
            this.gbMeasType.Location = new System.Drawing.Point(10, 136);
            this.gbMeasType.Name = "gbMeasType";
            this.gbMeasType.Size = new System.Drawing.Size(270, 138);
            this.gbMeasType.TabIndex = 13;
            this.gbMeasType.TabStop = false;
            this.gbMeasType.Text = "Select measurement type";
            // 
            // lbVarning
            // 
            this.lbVarning.ForeColor = System.Drawing.Color.Red;
            this.lbVarning.Location = new System.Drawing.Point(13, 15);
            this.lbVarning.Name = "lbVarning";
            this.lbVarning.Size = new System.Drawing.Size(266, 21);
            this.lbVarning.TabIndex = 14;
            // 
            // gbKcurve
            // 
            this.gbKcurve.Controls.Add(this.rbKcurveVel);
            this.gbKcurve.Controls.Add(this.rbKcurveRe);
            this.gbKcurve.Location = new System.Drawing.Point(11, 280);
            this.gbKcurve.Name = "gbKcurve";
            this.gbKcurve.Size = new System.Drawing.Size(269, 57);
            this.gbKcurve.TabIndex = 15;
            this.gbKcurve.TabStop = false;
            this.gbKcurve.Text = "Choose calibration type";
            // 
            // rbKcurveVel
            // 
            this.rbKcurveVel.Location = new System.Drawing.Point(148, 20);
            this.rbKcurveVel.Name = "rbKcurveVel";
            this.rbKcurveVel.Size = new System.Drawing.Size(115, 24);
            this.rbKcurveVel.TabIndex = 1;
            this.rbKcurveVel.TabStop = true;
            this.rbKcurveVel.Text = "Velocity calibration";
            this.rbKcurveVel.UseVisualStyleBackColor = true;
            // 
            // rbKcurveRe
            // 
            this.rbKcurveRe.Checked = true;
            this.rbKcurveRe.Location = new System.Drawing.Point(6, 16);
            this.rbKcurveRe.Name = "rbKcurveRe";
            this.rbKcurveRe.Size = new System.Drawing.Size(136, 33);
            this.rbKcurveRe.TabIndex = 0;
            this.rbKcurveRe.TabStop = true;
            this.rbKcurveRe.Text = "Reynolds number calibration";
            this.rbKcurveRe.UseVisualStyleBackColor = true;
            // 
            // UserControl_step1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbKcurve);
            this.Controls.Add(this.lbVarning);
            this.Controls.Add(this.gbMeasType);
            this.Controls.Add(this.gbFlowmeterSize);
            this.Name = "UserControl_step1";
            this.Size = new System.Drawing.Size(298, 357);
            this.gbFlowmeterSize.ResumeLayout(false);
            this.gbMeasType.ResumeLayout(false);
            this.gbKcurve.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
