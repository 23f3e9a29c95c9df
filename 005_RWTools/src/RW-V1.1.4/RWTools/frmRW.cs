using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RWTools
{
    public class frmRW : Form
    {
        #region --------构造函数------------
        private System.ComponentModel.IContainer components = null;
        public frmRW()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ---------------------初始化------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmRW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 484);
            this.Name = "frmRW";
            this.Text = "frmRW";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
