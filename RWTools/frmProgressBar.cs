/*
 * A fixed dialog with a label, a progress bar and a Cancel button. The constructor sets the bar's
 * maximum to the total. Callers move the bar forward with Increase and change the label with
 * setLBShowTxt. The form closes itself when the total is reached or when Cancel is pressed; Cancel
 * first runs DelegateCancel if one is set.
 */
using System;
using System.Windows.Forms;

namespace RWTools
{
    public class frmProgressBar : Form
    {
        #region --------构造函数------------
        private System.ComponentModel.IContainer components = null;
        public delegate void CancelShow();
        public CancelShow DelegateCancel = null;

        public frmProgressBar(int total)
        {
            InitializeComponent();
            progressBar1.Maximum = total;
        }

        /// <summary>
        /// 进度增加，到总数时关闭
        /// </summary>
        public bool Increase(int nValue)
        {
            // Example with a maximum of 10: from 8, Increase(1) gives 9 and returns true. From 9,
            // Increase(1) reaches 10, so the bar is set to 10, the form closes and false is
            // returned.
            if (progressBar1.Value + nValue < progressBar1.Maximum)
            {
                progressBar1.Value += nValue;
                return true;
            }
            progressBar1.Value = progressBar1.Maximum;
            this.Close();
            return false;
        }

        public void setLBShowTxt(string txt)
        {
            lbShow.Text = txt;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (DelegateCancel != null)
            {
                DelegateCancel();
            }
            this.Close();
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
        private Label lbShow;
        private ProgressBar progressBar1;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lbShow = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbShow
            // 
            this.lbShow.Location = new System.Drawing.Point(12, 12);
            this.lbShow.Name = "lbShow";
            this.lbShow.Size = new System.Drawing.Size(360, 20);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 38);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(297, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 105);
            this.Controls.Add(this.lbShow);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "frmProgressBar";
            this.Text = "frmProgressBar";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
