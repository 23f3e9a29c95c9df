namespace RWTools
{
    partial class frmFault
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panellog = new System.Windows.Forms.Panel();
            this.btnFaultset = new DataGridCtrl.OurButton();
            this.btnRead = new DataGridCtrl.OurButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbFaultName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbFaultCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panellog.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panellog
            // 
            this.panellog.Controls.Add(this.btnFaultset);
            this.panellog.Controls.Add(this.btnRead);
            this.panellog.Dock = System.Windows.Forms.DockStyle.Top;
            this.panellog.Location = new System.Drawing.Point(0, 0);
            this.panellog.Name = "panellog";
            this.panellog.Size = new System.Drawing.Size(1075, 42);
            this.panellog.TabIndex = 1;
            // 
            // btnFaultset
            // 
            this.btnFaultset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFaultset.Location = new System.Drawing.Point(165, 10);
            this.btnFaultset.Name = "btnFaultset";
            this.btnFaultset.Size = new System.Drawing.Size(95, 23);
            this.btnFaultset.TabIndex = 0;
            this.btnFaultset.Text = "Reset";
            this.btnFaultset.UseVisualStyleBackColor = true;
            this.btnFaultset.Click += new System.EventHandler(this.btnFaultset_Click);
            // 
            // btnRead
            // 
            this.btnRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRead.Location = new System.Drawing.Point(30, 10);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(95, 23);
            this.btnRead.TabIndex = 0;
            this.btnRead.Text = "Read Fault";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.richTextBox2);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.tbFaultName);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.tbFaultCode);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1075, 515);
            this.panel1.TabIndex = 2;
            // 
            // richTextBox2
            // 
            this.richTextBox2.Location = new System.Drawing.Point(81, 268);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.Size = new System.Drawing.Size(681, 142);
            this.richTextBox2.TabIndex = 12;
            this.richTextBox2.Text = "";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(81, 108);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(681, 142);
            this.richTextBox1.TabIndex = 13;
            this.richTextBox1.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 268);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "Solution";
            // 
            // tbFaultName
            // 
            this.tbFaultName.Location = new System.Drawing.Point(81, 66);
            this.tbFaultName.Name = "tbFaultName";
            this.tbFaultName.Size = new System.Drawing.Size(681, 21);
            this.tbFaultName.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Reason";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "Name";
            // 
            // tbFaultCode
            // 
            this.tbFaultCode.Location = new System.Drawing.Point(81, 25);
            this.tbFaultCode.Name = "tbFaultCode";
            this.tbFaultCode.Size = new System.Drawing.Size(681, 21);
            this.tbFaultCode.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "code";
            // 
            // frmFault
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1075, 557);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panellog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmFault";
            this.Text = "frmFault";
            this.panellog.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panellog;
        private System.Windows.Forms.Panel panel1;
        private DataGridCtrl.OurButton btnFaultset;
        private DataGridCtrl.OurButton btnRead;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbFaultName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbFaultCode;
        private System.Windows.Forms.Label label2;
    }
}
