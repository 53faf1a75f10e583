/*
 * Displays a fixed heading for the HFC step and has no inputs, state or public methods of its own;
 * its owner only needs to create and host it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace drareria
{
    public class UserControl_hfc : System.Windows.Forms.UserControl
    {
        #region Member Declaration.
        private System.ComponentModel.ComponentResourceManager resources;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor.
        public UserControl_hfc()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_hfc));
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
        /// Lays out the single heading label; the 298 by 357 size matches the other step panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Prepare for  HFC";
            // 
            // UserControl_hfc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "UserControl_hfc";
            this.Size = new System.Drawing.Size(298, 357);
            this.ResumeLayout(false);
        }
        #endregion

    }

}
