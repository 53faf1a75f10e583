/*
 * Shows a page that asks for the time span of a zero flow calibration and reminds the user to
 * attach transducers to channels 0 and 3. The only value it exposes is the span from
 * numTimeSetting. The designer limits that span to 0 to 180 seconds, in steps of 10, starting at
 * 60.
 */
using System.Drawing;
using System.Windows.Forms;

namespace drareria
{
    public class UserControl_zero : System.Windows.Forms.UserControl
    {
        private Label label3;
        private Label label2;
        private NumericUpDown numTimeSetting;
        private Label label1;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        public UserControl_zero()
        {
            InitializeComponent();
        }

        public int GetTimeSpan()
        {
            // The decimal is cast to int, dropping any fraction.
            return (int)numTimeSetting.Value;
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
            this.label1 = new System.Windows.Forms.Label();
            this.numTimeSetting = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(249, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Choose time span for zero flow calibration:";
            // 
            // numTimeSetting
            // 
            this.numTimeSetting.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numTimeSetting.Location = new System.Drawing.Point(16, 93);
            this.numTimeSetting.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numTimeSetting.Name = "numTimeSetting";
            this.numTimeSetting.Size = new System.Drawing.Size(51, 20);
            this.numTimeSetting.TabIndex = 3;
            this.numTimeSetting.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(73, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "s";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(261, 40);
            this.label3.TabIndex = 6;
            this.label3.Text = "Make sure two transducers are attached to channel 0 and 3.  Press next";
            // 
            // UserControl_zero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numTimeSetting);
            this.Controls.Add(this.label1);
            this.Name = "UserControl_zero";
            this.Size = new System.Drawing.Size(298, 357);
            ((System.ComponentModel.ISupportInitialize)(this.numTimeSetting)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
