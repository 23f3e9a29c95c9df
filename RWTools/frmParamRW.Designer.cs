namespace RWTools
{
    partial class frmParamRW
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParamRW));
            this.splitterright = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReadAllParam = new DataGridCtrl.OurButton();
            this.btnImport = new DataGridCtrl.OurButton();
            this.btnExport = new DataGridCtrl.OurButton();
            this.btnSaveParam = new DataGridCtrl.OurButton();
            this.ourButton1 = new DataGridCtrl.OurButton();
            this.btnCurrentWrite = new DataGridCtrl.OurButton();
            this.btnCurrentRead = new DataGridCtrl.OurButton();
            this.tabControlParam = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.userDataGridViewCommon = new DataGridCtrl.UserDataGridView();
            this.panel1.SuspendLayout();
            this.tabControlParam.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitterright
            // 
            this.splitterright.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterright.Location = new System.Drawing.Point(1105, 0);
            this.splitterright.Name = "splitterright";
            this.splitterright.Size = new System.Drawing.Size(3, 508);
            this.splitterright.TabIndex = 2;
            this.splitterright.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnReadAllParam);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.btnSaveParam);
            this.panel1.Controls.Add(this.ourButton1);
            this.panel1.Controls.Add(this.btnCurrentWrite);
            this.panel1.Controls.Add(this.btnCurrentRead);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1105, 42);
            this.panel1.TabIndex = 4;
            // 
            // btnReadAllParam
            // 
            this.btnReadAllParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadAllParam.Location = new System.Drawing.Point(157, 10);
            this.btnReadAllParam.Name = "btnReadAllParam";
            this.btnReadAllParam.Size = new System.Drawing.Size(112, 23);
            this.btnReadAllParam.TabIndex = 1;
            this.btnReadAllParam.Text = "Read All";
            this.btnReadAllParam.UseVisualStyleBackColor = true;
            this.btnReadAllParam.Click += new System.EventHandler(this.btnReadAllParam_Click);
            // 
            // btnImport
            // 
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Location = new System.Drawing.Point(817, 10);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(95, 23);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import Param";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Location = new System.Drawing.Point(690, 10);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(95, 23);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export Param";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnSaveParam
            // 
            this.btnSaveParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveParam.Location = new System.Drawing.Point(563, 10);
            this.btnSaveParam.Name = "btnSaveParam";
            this.btnSaveParam.Size = new System.Drawing.Size(95, 23);
            this.btnSaveParam.TabIndex = 1;
            this.btnSaveParam.Text = "Param Save";
            this.btnSaveParam.UseVisualStyleBackColor = true;
            this.btnSaveParam.Click += new System.EventHandler(this.btnSaveParam_Click);
            // 
            // ourButton1
            // 
            this.ourButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ourButton1.Location = new System.Drawing.Point(428, 10);
            this.ourButton1.Name = "ourButton1";
            this.ourButton1.Size = new System.Drawing.Size(103, 23);
            this.ourButton1.TabIndex = 1;
            this.ourButton1.Text = "Write All";
            this.ourButton1.UseVisualStyleBackColor = true;
            this.ourButton1.Click += new System.EventHandler(this.ourButton1_Click);
            // 
            // btnCurrentWrite
            // 
            this.btnCurrentWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCurrentWrite.Location = new System.Drawing.Point(301, 10);
            this.btnCurrentWrite.Name = "btnCurrentWrite";
            this.btnCurrentWrite.Size = new System.Drawing.Size(95, 23);
            this.btnCurrentWrite.TabIndex = 1;
            this.btnCurrentWrite.Text = "Param Write";
            this.btnCurrentWrite.UseVisualStyleBackColor = true;
            this.btnCurrentWrite.Click += new System.EventHandler(this.btnCurrentWrite_Click);
            // 
            // btnCurrentRead
            // 
            this.btnCurrentRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCurrentRead.Location = new System.Drawing.Point(30, 10);
            this.btnCurrentRead.Name = "btnCurrentRead";
            this.btnCurrentRead.Size = new System.Drawing.Size(95, 23);
            this.btnCurrentRead.TabIndex = 1;
            this.btnCurrentRead.Text = "Param Read";
            this.btnCurrentRead.UseVisualStyleBackColor = true;
            this.btnCurrentRead.Click += new System.EventHandler(this.btnCurrentRead_Click);
            // 
            // tabControlParam
            // 
            this.tabControlParam.Controls.Add(this.tabPage1);
            this.tabControlParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlParam.Location = new System.Drawing.Point(0, 42);
            this.tabControlParam.Name = "tabControlParam";
            this.tabControlParam.SelectedIndex = 0;
            this.tabControlParam.Size = new System.Drawing.Size(1105, 466);
            this.tabControlParam.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.userDataGridViewCommon);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1097, 440);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Com Param";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // userDataGridViewCommon
            // 
            this.userDataGridViewCommon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(254)))), ((int)(((byte)(249)))));
            this.userDataGridViewCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userDataGridViewCommon.Location = new System.Drawing.Point(0, 0);
            this.userDataGridViewCommon.Name = "userDataGridViewCommon";
            this.userDataGridViewCommon.Size = new System.Drawing.Size(1097, 440);
            this.userDataGridViewCommon.TabIndex = 0;
            // 
            // frmParamRW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1108, 508);
            this.Controls.Add(this.tabControlParam);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitterright);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmParamRW";
            this.ShowInTaskbar = false;
            this.Text = "Param R/W";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmParamRW_FormClosed);
            this.panel1.ResumeLayout(false);
            this.tabControlParam.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Splitter splitterright;
        private System.Windows.Forms.Panel panel1;
        private DataGridCtrl.OurButton btnCurrentRead;
        private DataGridCtrl.OurButton btnReadAllParam;
        private DataGridCtrl.OurButton btnCurrentWrite;
        private DataGridCtrl.OurButton btnImport;
        private DataGridCtrl.OurButton btnExport;
        private DataGridCtrl.OurButton btnSaveParam;
        private System.Windows.Forms.TabControl tabControlParam;
        private System.Windows.Forms.TabPage tabPage1;
        private DataGridCtrl.UserDataGridView userDataGridViewCommon;
        private DataGridCtrl.OurButton ourButton1;
    }
}
