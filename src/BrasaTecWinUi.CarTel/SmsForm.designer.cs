namespace Sms
{
    partial class frmSms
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
            this.btnToLeftAll = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gboBook = new System.Windows.Forms.GroupBox();
            this.btnTel2Cancel = new System.Windows.Forms.Button();
            this.btnTel1Cancel = new System.Windows.Forms.Button();
            this.dgvInfo = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tel1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tel2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phone1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phone2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bookEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnTel2 = new System.Windows.Forms.Button();
            this.btnTel1 = new System.Windows.Forms.Button();
            this.timerGetData = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.gboBook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnToLeftAll
            // 
            this.btnToLeftAll.Location = new System.Drawing.Point(401, 36);
            this.btnToLeftAll.Name = "btnToLeftAll";
            this.btnToLeftAll.Size = new System.Drawing.Size(50, 25);
            this.btnToLeftAll.TabIndex = 13;
            this.btnToLeftAll.Text = "<<-";
            this.btnToLeftAll.UseVisualStyleBackColor = true;
            this.btnToLeftAll.Click += new System.EventHandler(this.btnToLeftAll_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSend);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtMessage);
            this.groupBox1.Controls.Add(this.txtPhone);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(372, 459);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "信息发送区";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(273, 430);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 10;
            this.btnSend.Text = "发送";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "手机：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "内容：";
            // 
            // txtMessage
            // 
            this.txtMessage.BackColor = System.Drawing.SystemColors.Info;
            this.txtMessage.Location = new System.Drawing.Point(16, 106);
            this.txtMessage.MaxLength = 140;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(332, 310);
            this.txtMessage.TabIndex = 7;
            // 
            // txtPhone
            // 
            this.txtPhone.BackColor = System.Drawing.SystemColors.Info;
            this.txtPhone.Location = new System.Drawing.Point(61, 24);
            this.txtPhone.MaxLength = 300;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(287, 21);
            this.txtPhone.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(14, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "多个手机请用逗号“,”分割开";
            // 
            // gboBook
            // 
            this.gboBook.Controls.Add(this.btnTel2Cancel);
            this.gboBook.Controls.Add(this.btnTel1Cancel);
            this.gboBook.Controls.Add(this.dgvInfo);
            this.gboBook.Controls.Add(this.btnTel2);
            this.gboBook.Controls.Add(this.btnTel1);
            this.gboBook.Location = new System.Drawing.Point(467, 23);
            this.gboBook.Name = "gboBook";
            this.gboBook.Size = new System.Drawing.Size(376, 462);
            this.gboBook.TabIndex = 15;
            this.gboBook.TabStop = false;
            this.gboBook.Text = "会员通讯录";
            // 
            // btnTel2Cancel
            // 
            this.btnTel2Cancel.Location = new System.Drawing.Point(281, 427);
            this.btnTel2Cancel.Name = "btnTel2Cancel";
            this.btnTel2Cancel.Size = new System.Drawing.Size(80, 26);
            this.btnTel2Cancel.TabIndex = 34;
            this.btnTel2Cancel.Text = "手机2(全消)";
            this.btnTel2Cancel.UseVisualStyleBackColor = true;
            this.btnTel2Cancel.Click += new System.EventHandler(this.btnTel2Cancel_Click);
            // 
            // btnTel1Cancel
            // 
            this.btnTel1Cancel.Location = new System.Drawing.Point(193, 427);
            this.btnTel1Cancel.Name = "btnTel1Cancel";
            this.btnTel1Cancel.Size = new System.Drawing.Size(79, 26);
            this.btnTel1Cancel.TabIndex = 33;
            this.btnTel1Cancel.Text = "手机1(全消)";
            this.btnTel1Cancel.UseVisualStyleBackColor = true;
            this.btnTel1Cancel.Click += new System.EventHandler(this.btnTel1Cancel_Click);
            // 
            // dgvInfo
            // 
            this.dgvInfo.AllowUserToAddRows = false;
            this.dgvInfo.AllowUserToDeleteRows = false;
            this.dgvInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.name,
            this.ename,
            this.title,
            this.tel1,
            this.tel2,
            this.phone1,
            this.phone2,
            this.bookEmail,
            this.addr});
            this.dgvInfo.Location = new System.Drawing.Point(18, 19);
            this.dgvInfo.Name = "dgvInfo";
            this.dgvInfo.RowTemplate.Height = 23;
            this.dgvInfo.Size = new System.Drawing.Size(341, 405);
            this.dgvInfo.TabIndex = 2;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "手机1";
            this.Column1.Name = "Column1";
            this.Column1.Width = 50;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "手机2";
            this.Column2.Name = "Column2";
            this.Column2.Width = 50;
            // 
            // name
            // 
            this.name.HeaderText = "姓名";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // ename
            // 
            this.ename.HeaderText = "英文姓名";
            this.ename.Name = "ename";
            this.ename.ReadOnly = true;
            // 
            // title
            // 
            this.title.HeaderText = "称谓";
            this.title.Name = "title";
            this.title.ReadOnly = true;
            // 
            // tel1
            // 
            this.tel1.HeaderText = "手机1";
            this.tel1.Name = "tel1";
            this.tel1.ReadOnly = true;
            // 
            // tel2
            // 
            this.tel2.HeaderText = "手机2";
            this.tel2.Name = "tel2";
            this.tel2.ReadOnly = true;
            // 
            // phone1
            // 
            this.phone1.HeaderText = "电话1";
            this.phone1.Name = "phone1";
            this.phone1.ReadOnly = true;
            // 
            // phone2
            // 
            this.phone2.HeaderText = "电话2";
            this.phone2.Name = "phone2";
            this.phone2.ReadOnly = true;
            // 
            // bookEmail
            // 
            this.bookEmail.HeaderText = "电子邮件";
            this.bookEmail.Name = "bookEmail";
            this.bookEmail.ReadOnly = true;
            // 
            // addr
            // 
            this.addr.HeaderText = "联系地址";
            this.addr.Name = "addr";
            this.addr.ReadOnly = true;
            this.addr.Width = 200;
            // 
            // btnTel2
            // 
            this.btnTel2.Location = new System.Drawing.Point(104, 427);
            this.btnTel2.Name = "btnTel2";
            this.btnTel2.Size = new System.Drawing.Size(80, 26);
            this.btnTel2.TabIndex = 32;
            this.btnTel2.Text = "手机2(全选)";
            this.btnTel2.UseVisualStyleBackColor = true;
            this.btnTel2.Click += new System.EventHandler(this.btnTel2_Click);
            // 
            // btnTel1
            // 
            this.btnTel1.Location = new System.Drawing.Point(18, 427);
            this.btnTel1.Name = "btnTel1";
            this.btnTel1.Size = new System.Drawing.Size(79, 26);
            this.btnTel1.TabIndex = 30;
            this.btnTel1.Text = "手机1(全选)";
            this.btnTel1.UseVisualStyleBackColor = true;
            this.btnTel1.Click += new System.EventHandler(this.btnTel1_Click);
            // 
            // timerGetData
            // 
            this.timerGetData.Interval = 10;
            this.timerGetData.Tick += new System.EventHandler(this.timerGetData_Tick);
            // 
            // frmSms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 497);
            this.Controls.Add(this.gboBook);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnToLeftAll);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "frmSms";
            this.Text = "发送信息";
            this.Load += new System.EventHandler(this.frmSms_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gboBook.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnToLeftAll;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gboBook;
        private System.Windows.Forms.DataGridView dgvInfo;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timerGetData;
        private System.Windows.Forms.Button btnTel2;
        private System.Windows.Forms.Button btnTel1;
        private System.Windows.Forms.Button btnTel2Cancel;
        private System.Windows.Forms.Button btnTel1Cancel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn ename;
        private System.Windows.Forms.DataGridViewTextBoxColumn title;
        private System.Windows.Forms.DataGridViewTextBoxColumn tel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn phone1;
        private System.Windows.Forms.DataGridViewTextBoxColumn phone2;
        private System.Windows.Forms.DataGridViewTextBoxColumn bookEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn addr;
    }
}
