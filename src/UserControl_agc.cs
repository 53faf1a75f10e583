/*
 * Offers a drop-down for choosing the AGC direction and a label for warnings. CheckDirection turns
 * the current choice into a direction code from rawdataClass, returning 0 when no direction is
 * chosen, and SetVarning lets the caller show a message above the box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace drareria
{
    public class UserControl_agc : System.Windows.Forms.UserControl
    {
        #region Member Declaration.
        private System.ComponentModel.ComponentResourceManager resources;

        private System.Windows.Forms.Label lbVarning;
        private System.Windows.Forms.ComboBox cbbAGCsetting;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor.
        public UserControl_agc()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_agc));

            // These three items replace the three the designer put in the list, so the box holds
            // the three entries that CheckDirection knows.
            cbbAGCsetting.Items.Clear();
            cbbAGCsetting.Items.Add("Choose direction for AGC");
            cbbAGCsetting.Items.Add("Standard direction");
            cbbAGCsetting.Items.Add("Reversed direction");
            // Starting on index 0 means CheckDirection returns 0 until the user picks one of the
            // two directions.
            cbbAGCsetting.SelectedIndex = 0;
            // The designer text is blanked so no warning shows until SetVarning puts one there.
            lbVarning.Text = string.Empty;
        }
        #endregion
        #region Public Methods.
        /// <summary>
        /// Maps the selection to a direction code: 0 means skip AGC, 4 standard, 8 reversed. Any
        /// other index, such as -1, returns 0.
        /// </summary>
        public int CheckDirection()
        {
            switch (cbbAGCsetting.SelectedIndex)
            {
                case 0:			// Have not chosen any direction. Will not perform AGC.
                    return 0;
                case 1:			// Standard should be 4.
                    return rawdataClass.DATA_DIR_UP;
                case 2:			// Reverse should be 8.
                    return rawdataClass.DATA_DIR_DOWN;
            }
            return 0;
        }

        /// <summary>
        /// Sets the warning text as given; passing an empty string clears the warning again.
        /// </summary>
        public void SetVarning(string message)
        {
            this.lbVarning.Text = message;
        }
        #endregion
        #region Private Methods.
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
        /// Lays out the title, the combo box and the warning label; the constructor overwrites the
        /// item list and the warning text right after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbbAGCsetting = new System.Windows.Forms.ComboBox();
            this.lbVarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(249, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Prepare for AGC";
            // 
            // cbbAGCsetting
            // 
            this.cbbAGCsetting.FormattingEnabled = true;
            this.cbbAGCsetting.Location = new System.Drawing.Point(16, 93);
            this.cbbAGCsetting.Name = "cbbAGCsetting";
            this.cbbAGCsetting.Size = new System.Drawing.Size(121, 21);
            this.cbbAGCsetting.TabIndex = 1;
            this.cbbAGCsetting.Items.AddRange(new object[] {
            "Choose AGC direction",
            "Standard direction",
            "Reverse direction"});
            this.cbbAGCsetting.SelectedIndex = 0;
            // 
            // lbVarning
            // 
            this.lbVarning.Location = new System.Drawing.Point(16, 47);
            this.lbVarning.Name = "lbVarning";
            this.lbVarning.Size = new System.Drawing.Size(187, 23);
            this.lbVarning.TabIndex = 2;
            this.lbVarning.Text = "No direction choosen";
            // 
            // UserControl_agc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbVarning);
            this.Controls.Add(this.cbbAGCsetting);
            this.Controls.Add(this.label1);
            this.Name = "UserControl_agc";
            this.Size = new System.Drawing.Size(298, 357);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
