/*
 * Shows the setup instructions for the final step of a measurement run, along with a progress bar
 * and a label for a custom meter size. The owner sets the public fields whichMeas and whichKcurve
 * and then calls one of the UpdateUC overloads. The parameterless overload writes fixed wiring
 * instructions for types 1 to 3, and the string overload shows a caller's message. Both overloads
 * first blank the labels through clearLabels. The progress bar is driven separately through
 * SetPgbMax, ResetProgressBar, UpdateProgressBar and ToggleProgressBar.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace drareria
{
    public class UserControl_final : System.Windows.Forms.UserControl
    {
        #region Member Declaration.
        private System.ComponentModel.ComponentResourceManager resources;

        /// <summary>
        /// Chooses which instruction set UpdateUC writes and whether ToggleProgressBar shows the
        /// bar; it is read only when those methods run, so change it before calling them.
        /// </summary>
        public int			whichMeas	  = 0;
        /// <summary>
        /// Picks the k-curve line in the parameterless UpdateUC: 0 names curves 0 and 1, 1 names
        /// curve 2, and any other value leaves lbKcurve unchanged.
        /// </summary>
        public int          whichKcurve   = 0;

        private System.Windows.Forms.Label lbKcurve;
        private System.Windows.Forms.ProgressBar pgbZeroCalibration;
        private System.Windows.Forms.Label lbCustomMeter;
        private System.Windows.Forms.Label lbMeasInstr;
        private System.Windows.Forms.Label lbNoOfPaths;
        private System.Windows.Forms.Label lbPath1;
        private System.Windows.Forms.Label lbPath2;
        private System.Windows.Forms.Label lbStart;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor.
        public UserControl_final()
        {
            InitializeComponent();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_final));
        }
        #endregion
        #region Public Methods.
        public void UpdateUC()
        {
            Debug.WriteLine("Which meas: " + whichMeas);
            clearLabels();
            // Any whichMeas other than 1, 2 or 3 leaves every label blank except lbKcurve.
            switch (whichMeas)
            {
                case 1:
                    this.lbMeasInstr.Text = "Change any parameters or k-curves if needed.";
                    switch (whichKcurve)
                    {
                        case 0:// k-curve 0 and 1 are NF zero curves
                            this.lbKcurve.Text = "Use Kcurves 0 and 1 for Reynold number calibration";
                            break;
                        case 1:// k-curve 2 is velocity
                            this.lbKcurve.Text = "Use Kcurves 2 for Velocity calibration";
                            break;
                    }
                    this.lbNoOfPaths.Text = "Use one path in flow meter.";
                    this.lbPath1.Text = "Attach upstream transducer from path 1 to channel 0.";
                    this.lbPath2.Text = "Attach downstream transducer from path 1 to channel 3.";
                    this.lbStart.Text = "When done with setup, press next to start doing measurement.";
                    break;
                case 2:
                    this.lbMeasInstr.Text = "Change any parameters or k-curves if needed.";
                    switch (whichKcurve)
                    {
                        case 0:// k-curve 0 and 1 are NF zero curves
                            this.lbKcurve.Text = "Use Kcurves 0 and 1 for Reynold number calibration";
                            break;
                        case 1:// k-curve 2 is velocity
                            this.lbKcurve.Text = "Use Kcurves 2 for Velocity calibration";
                            break;
                    }
                    this.lbNoOfPaths.Text = "Use two paths in flow meter.";
                    this.lbPath1.Text = "Attach upstream transducer from path 1 to channel 0 and downstream transducer to channel 3.";
                    this.lbPath2.Text = "Attach upstream transducer from path 2 to channel 1 and downstream transducer to channel 2.";
                    this.lbStart.Text = "When done with setup, press next to start doing measurement.";
                    break;
                case 3:
                    this.lbMeasInstr.Text = "Change any parameters  or k-curves if needed.";
                    switch (whichKcurve)
                    {
                        case 0:// k-curve 0 and 1 are NF zero curves
                            this.lbKcurve.Text = "Use Kcurves 0 and 1 for Reynold number calibration";
                            break;
                        case 1:// k-curve 2 is velocity
                            this.lbKcurve.Text = "Use Kcurves 2 for Velocity calibration";
                            break;
                    }
                    this.lbNoOfPaths.Text = "Use one path in flow meter.";
                    this.lbPath1.Text = "Attach upstream transducer to channels 0 (positive end) and 1 (negative end).";
                    this.lbPath2.Text = "Attach downstream transducer to channels 2 (positive end) and 3 (negative end).";
                    this.lbStart.Text = "When done with setup, press next to start doing measurement.";

                    break;
            }
        }

        /// <summary>
        /// Shows the caller's message as the only instruction for whichMeas 0, 4, 5 and 8; for 6, 7
        /// or any other value the message is dropped and the labels cleared by clearLabels stay
        /// empty.
        /// </summary>
        public void UpdateUC(string message)
        {
            clearLabels();
            switch (whichMeas)
            {
                // Cases 4 and 5 leave lbKcurve alone, so a k-curve hint from an earlier
                // parameterless UpdateUC stays visible beside the message; cases 8 and 0 blank it
                // as well.
                case 4:
                    this.lbMeasInstr.Text = message;
                    this.lbNoOfPaths.Text = string.Empty;
                    this.lbPath1.Text = string.Empty;
                    this.lbPath2.Text = string.Empty;
                    this.lbStart.Text = string.Empty;
                    break;
                case 5:
                    this.lbMeasInstr.Text = message;
                    this.lbNoOfPaths.Text = string.Empty;
                    this.lbPath1.Text = string.Empty;
                    this.lbPath2.Text = string.Empty;
                    this.lbStart.Text = string.Empty;
                    break;

                case 8:
                    this.lbMeasInstr.Text = message;
                    this.lbKcurve.Text = string.Empty;
                    this.lbNoOfPaths.Text = string.Empty;
                    this.lbPath1.Text = string.Empty;
                    this.lbPath2.Text = string.Empty;
                    this.lbStart.Text = string.Empty;
                    break;
                case 0:
                    this.lbMeasInstr.Text = message;
                    this.lbKcurve.Text = string.Empty;
                    this.lbNoOfPaths.Text = string.Empty;
                    this.lbPath1.Text = string.Empty;
                    this.lbPath2.Text = string.Empty;
                    this.lbStart.Text = string.Empty;
                    break;
                case 6:
                    break;
                case 7:
                    break;
            }

        }

        /// <summary>
        /// Call this after UpdateUC, since both overloads blank this label through clearLabels.
        /// </summary>
        public void SetCustomMeterSizeLb(string str)
        {
            lbCustomMeter.Text = str;
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, so i
        /// must lie between 0 and the value given to SetPgbMax; for example, with a maximum of 50,
        /// passing 51 throws.
        /// </summary>
        public void UpdateProgressBar(int i)
        {
            this.pgbZeroCalibration.Value = i;
        }

        /// <summary>
        /// Makes the bar visible again even if ToggleProgressBar hid it, and rewinds it to 0 for a
        /// new run.
        /// </summary>
        public void ResetProgressBar()
        {
            this.pgbZeroCalibration.Visible = true;
            this.pgbZeroCalibration.Value = 0;
        }

        /// <summary>
        /// Shows the bar only when whichMeas is 8 and hides it for every other type, so set
        /// whichMeas before calling this.
        /// </summary>
        public void ToggleProgressBar()
        {
            if (whichMeas != 8)
                this.pgbZeroCalibration.Visible = false;
            else
                this.pgbZeroCalibration.Visible = true;
        }

        /// <summary>
        /// Sets the upper bound that UpdateProgressBar values must stay within; call it before the
        /// first UpdateProgressBar of a run.
        /// </summary>
        public void SetPgbMax(int max)
        {
            pgbZeroCalibration.Maximum = max;
        }
        #endregion
        #region Private Methods.
        /// <summary>
        /// Blanks the five instruction labels and the custom meter label but leaves lbKcurve and
        /// the progress bar as they are, which is why each UpdateUC case decides for itself whether
        /// to clear lbKcurve.
        /// </summary>
        public void clearLabels()
        {
            this.lbMeasInstr.Text = string.Empty;
            this.lbNoOfPaths.Text = string.Empty;
            this.lbPath1.Text = string.Empty;
            this.lbPath2.Text = string.Empty;
            this.lbStart.Text = string.Empty;
            this.lbCustomMeter.Text = string.Empty;
        }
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
        /// Stacks the labels below the progress bar at the top; their placeholder texts stay only
        /// until an UpdateUC call overwrites them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMeasInstr = new System.Windows.Forms.Label();
            this.lbNoOfPaths = new System.Windows.Forms.Label();
            this.lbPath1 = new System.Windows.Forms.Label();
            this.lbPath2 = new System.Windows.Forms.Label();
            this.lbStart = new System.Windows.Forms.Label();
            this.lbCustomMeter = new System.Windows.Forms.Label();
            this.pgbZeroCalibration = new System.Windows.Forms.ProgressBar();
            this.lbKcurve = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbMeasInstr
            // 
            this.lbMeasInstr.Location = new System.Drawing.Point(41, 57);
            this.lbMeasInstr.Name = "lbMeasInstr";
            this.lbMeasInstr.Size = new System.Drawing.Size(204, 43);
            this.lbMeasInstr.TabIndex = 0;
            this.lbMeasInstr.Text = "Change any parameters  or k-curves if needed.";
            // 
            // lbNoOfPaths
            // 
            this.lbNoOfPaths.Location = new System.Drawing.Point(41, 133);
            this.lbNoOfPaths.Name = "lbNoOfPaths";
            this.lbNoOfPaths.Size = new System.Drawing.Size(176, 23);
            this.lbNoOfPaths.TabIndex = 1;
            this.lbNoOfPaths.Text = "Use one path in flow meter.";
            // 
            // lbPath1
            // 
            this.lbPath1.Location = new System.Drawing.Point(41, 156);
            this.lbPath1.Name = "lbPath1";
            this.lbPath1.Size = new System.Drawing.Size(204, 44);
            this.lbPath1.TabIndex = 2;
            this.lbPath1.Text = "Attach upstream transducer from path 1 to channel 0.";
            // 
            // lbPath2
            // 
            this.lbPath2.Location = new System.Drawing.Point(41, 200);
            this.lbPath2.Name = "lbPath2";
            this.lbPath2.Size = new System.Drawing.Size(204, 44);
            this.lbPath2.TabIndex = 3;
            this.lbPath2.Text = "Attach downstream transducer from path 1 to channel 3.";
            // 
            // lbStart
            // 
            this.lbStart.Location = new System.Drawing.Point(41, 306);
            this.lbStart.Name = "lbStart";
            this.lbStart.Size = new System.Drawing.Size(161, 40);
            this.lbStart.TabIndex = 4;
            this.lbStart.Text = "When done with setup, press next to start doing measurement.";
            // 
            // lbCustomMeter
            // 
            this.lbCustomMeter.Location = new System.Drawing.Point(41, 255);
            this.lbCustomMeter.Name = "lbCustomMeter";
            this.lbCustomMeter.Size = new System.Drawing.Size(161, 47);
            this.lbCustomMeter.TabIndex = 5;
            // 
            // pgbZeroCalibration
            // 
            this.pgbZeroCalibration.Location = new System.Drawing.Point(16, 18);
            this.pgbZeroCalibration.Name = "pgbZeroCalibration";
            this.pgbZeroCalibration.Size = new System.Drawing.Size(261, 23);
            this.pgbZeroCalibration.TabIndex = 6;
            // 
            // lbKcurve
            // 
            this.lbKcurve.Location = new System.Drawing.Point(41, 100);
            this.lbKcurve.Name = "lbKcurve";
            this.lbKcurve.Size = new System.Drawing.Size(173, 33);
            this.lbKcurve.TabIndex = 7;
            this.lbKcurve.Text = "Use Kcurves 0 and 1 for Reynold number calibration";
            // 
            // UserControl_final
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbKcurve);
            this.Controls.Add(this.pgbZeroCalibration);
            this.Controls.Add(this.lbCustomMeter);
            this.Controls.Add(this.lbStart);
            this.Controls.Add(this.lbPath2);
            this.Controls.Add(this.lbPath1);
            this.Controls.Add(this.lbNoOfPaths);
            this.Controls.Add(this.lbMeasInstr);
            this.Name = "UserControl_final";
            this.Size = new System.Drawing.Size(298, 357);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
