using System.Windows.Forms;
namespace DataGridCtrl
{
    partial class UserDataGridView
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDataGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labErrorCount = new System.Windows.Forms.Label();
            this.lbErrorName = new System.Windows.Forms.Label();
            this.lbDiff = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbTotal = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemReadRows = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemReadAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemReset = new System.Windows.Forms.ToolStripMenuItem();
            this.tsipMenuItemIniRows = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemIniAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemCommon = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDelRows = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.dataGridView1 = new DataGridCtrl.DoubleBufferDataGridView();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.labErrorCount);
            this.panel1.Controls.Add(this.lbErrorName);
            this.panel1.Controls.Add(this.lbDiff);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lbTotal);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 441);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(817, 10);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(817, 4);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // labErrorCount
            // 
            this.labErrorCount.AutoSize = true;
            this.labErrorCount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labErrorCount.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labErrorCount.ForeColor = System.Drawing.Color.Red;
            this.labErrorCount.Location = new System.Drawing.Point(270, 11);
            this.labErrorCount.Name = "labErrorCount";
            this.labErrorCount.Size = new System.Drawing.Size(26, 12);
            this.labErrorCount.TabIndex = 1;
            this.labErrorCount.Text = "lab";
            this.labErrorCount.Click += new System.EventHandler(this.labErrorCount_Click);
            // 
            // lbErrorName
            // 
            this.lbErrorName.AutoSize = true;
            this.lbErrorName.Location = new System.Drawing.Point(203, 11);
            this.lbErrorName.Name = "lbErrorName";
            this.lbErrorName.Size = new System.Drawing.Size(65, 12);
            this.lbErrorName.TabIndex = 0;
            this.lbErrorName.Text = "Communication exception：";
            // 
            // lbDiff
            // 
            this.lbDiff.AutoSize = true;
            this.lbDiff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbDiff.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDiff.ForeColor = System.Drawing.Color.Red;
            this.lbDiff.Location = new System.Drawing.Point(170, 11);
            this.lbDiff.Name = "lbDiff";
            this.lbDiff.Size = new System.Drawing.Size(26, 12);
            this.lbDiff.TabIndex = 1;
            this.lbDiff.Text = "lab";
            this.lbDiff.Click += new System.EventHandler(this.lbDiff_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(103, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "Variance total：";
            // 
            // lbTotal
            // 
            this.lbTotal.AutoSize = true;
            this.lbTotal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbTotal.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTotal.Location = new System.Drawing.Point(70, 11);
            this.lbTotal.Name = "lbTotal";
            this.lbTotal.Size = new System.Drawing.Size(26, 12);
            this.lbTotal.TabIndex = 1;
            this.lbTotal.Text = "lab";
            this.lbTotal.Click += new System.EventHandler(this.lbTotal_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current total：";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemRead,
            this.tsMenuItemReset,
            this.tsMenuItemCommon,
            this.tsMenuItemDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
            // 
            // tsMenuItemRead
            // 
            this.tsMenuItemRead.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemReadRows,
            this.tsMenuItemReadAll});
            this.tsMenuItemRead.Name = "tsMenuItemRead";
            this.tsMenuItemRead.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemRead.Text = "Read";
            this.tsMenuItemRead.Visible = false;
            // 
            // tsMenuItemReadRows
            // 
            this.tsMenuItemReadRows.Name = "tsMenuItemReadRows";
            this.tsMenuItemReadRows.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemReadRows.Text = "Select the row";
            this.tsMenuItemReadRows.Click += new System.EventHandler(this.tsMenuItemReadRows_Click);
            // 
            // tsMenuItemReadAll
            // 
            this.tsMenuItemReadAll.Name = "tsMenuItemReadAll";
            this.tsMenuItemReadAll.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemReadAll.Text = "All";
            this.tsMenuItemReadAll.Click += new System.EventHandler(this.tsMenuItemReadAll_Click);
            // 
            // tsMenuItemReset
            // 
            this.tsMenuItemReset.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsipMenuItemIniRows,
            this.tsMenuItemIniAll});
            this.tsMenuItemReset.Name = "tsMenuItemReset";
            this.tsMenuItemReset.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemReset.Text = "Restore the default values";
            this.tsMenuItemReset.Visible = false;
            // 
            // tsipMenuItemIniRows
            // 
            this.tsipMenuItemIniRows.Name = "tsipMenuItemIniRows";
            this.tsipMenuItemIniRows.Size = new System.Drawing.Size(152, 22);
            this.tsipMenuItemIniRows.Text = "Rows are selected";
            this.tsipMenuItemIniRows.Click += new System.EventHandler(this.tsipMenuItemIniRows_Click);
            // 
            // tsMenuItemIniAll
            // 
            this.tsMenuItemIniAll.Name = "tsMenuItemIniAll";
            this.tsMenuItemIniAll.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemIniAll.Text = "All";
            this.tsMenuItemIniAll.Click += new System.EventHandler(this.tsMenuItemIniAll_Click);
            // 
            // tsMenuItemCommon
            // 
            this.tsMenuItemCommon.Name = "tsMenuItemCommon";
            this.tsMenuItemCommon.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemCommon.Text = "Added to Common";
            this.tsMenuItemCommon.Click += new System.EventHandler(this.tsMenuItemCommon_Click);
            // 
            // tsMenuItemDelete
            // 
            this.tsMenuItemDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemDelRows,
            this.tsMenuItemDelAll});
            this.tsMenuItemDelete.Name = "tsMenuItemDelete";
            this.tsMenuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemDelete.Text = "Remove from Common";
            // 
            // tsMenuItemDelRows
            // 
            this.tsMenuItemDelRows.Name = "tsMenuItemDelRows";
            this.tsMenuItemDelRows.Size = new System.Drawing.Size(112, 22);
            this.tsMenuItemDelRows.Text = "Select the row";
            this.tsMenuItemDelRows.Click += new System.EventHandler(this.tsMenuItemDelRows_Click);
            // 
            // tsMenuItemDelAll
            // 
            this.tsMenuItemDelAll.Name = "tsMenuItemDelAll";
            this.tsMenuItemDelAll.Size = new System.Drawing.Size(112, 22);
            this.tsMenuItemDelAll.Text = "All";
            this.tsMenuItemDelAll.Click += new System.EventHandler(this.tsMenuItemDelAll_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cancel");
            this.imageList1.Images.SetKeyName(1, "success");
            this.imageList1.Images.SetKeyName(2, "fail");
            this.imageList1.Images.SetKeyName(3, "ini");
            this.imageList1.Images.SetKeyName(4, "error");
            this.imageList1.Images.SetKeyName(5, "down");
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(234)))), ((int)(((byte)(219)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(817, 441);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView1_Paint);
            // 
            // UserDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "UserDataGridView";
            this.Size = new System.Drawing.Size(817, 451);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DoubleBufferDataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsMenuItemRead;
        private ToolStripMenuItem tsMenuItemReadRows;
        private ToolStripMenuItem tsMenuItemReadAll;
        private ToolStripMenuItem tsMenuItemCommon;
        private ToolStripMenuItem tsMenuItemReset;
        private ToolStripMenuItem tsipMenuItemIniRows;
        private ToolStripMenuItem tsMenuItemIniAll;
        private ToolStripMenuItem tsMenuItemDelete;
        private ToolStripMenuItem tsMenuItemDelRows;
        private ToolStripMenuItem tsMenuItemDelAll;
        private System.Windows.Forms.Label lbDiff;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbTotal;
        private System.Windows.Forms.Label labErrorCount;
        private System.Windows.Forms.Label lbErrorName;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
