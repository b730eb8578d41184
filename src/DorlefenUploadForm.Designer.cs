namespace Revit.SDK.Samples.ImportExport.CS
{
    using System;
    using System.Windows.Forms;

    public partial class DorlefenUploadForm : Form
    {
        private void linkSetAllTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.tableTagAll.Visible)
            { 
                this.tableTagAll.Visible = true;
                this.linkSetAllTags.Text = "[Hide tagging form]";
            }
            else
            {
                this.tableTagAll.Visible = false;
                this.linkSetAllTags.Text = "[Set all tags at once]";
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.tableSetAllExisting.Visible)
            {
                this.tableSetAllExisting.Visible = true;
                this.linkLabel1.Text = "[Hide batch options form]";
            }
            else
            {
                this.tableSetAllExisting.Visible = false;
                this.linkLabel1.Text = "[Set all options at once]";
            }
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Multiselect = true;
            dlgOpenFile.Title = "Please Select File(s) to upload";

            if(dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                foreach(string fileName in dlgOpenFile.FileNames)
                {
                    AddFile(fileName);
                }
            }
        }

        private void label9_Click(object sender, EventArgs e)
        {

        }

        private void DorlefenUploadForm_Load(object sender, EventArgs e)
        {

        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void tableTagAll_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tableExistingFiles_Paint(object sender, PaintEventArgs e)
        {

        }


        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableNewFiles;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private LinkLabel linkSetAllTags;
        private TableLayoutPanel tableTagAll;
        private TableLayoutPanel tableSetAllExisting;
        private TableLayoutPanel tableExistingFiles;
        private Label label16;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label21;
        private TableLayoutPanel tableLayoutPanel1;

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label11 = new Label();
            this.lblFolder = new Label();
            this.containerComboBox = new ComboBox();
            this.btnAddFiles = new Button();
            this.btnUpload = new Button();
            this.lblProgress = new Label();
            this.uploadTabs = new TabControl();
            this.tabNewFiles = new TabPage();
            this.linkSetAllTags = new LinkLabel();
            this.tableTagAll = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.tableNewFiles = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.tabExistingFiles = new TabPage();
            this.linkLabel1 = new LinkLabel();
            this.panel2 = new Panel();
            this.tableExistingFiles = new TableLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableSetAllExisting = new TableLayoutPanel();
            this.label16 = new Label();
            this.label18 = new Label();
            this.label19 = new Label();
            this.label20 = new Label();
            this.label21 = new Label();
            this.SuspendLayout();

            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);

            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(60, 22);
            this.label11.Name = "label11";
            this.label11.Text = "Upload to Dorlefen";

            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(12, 68);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "Folder:";

            this.containerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.containerComboBox.Location = new System.Drawing.Point(60, 65);
            this.containerComboBox.Name = "containerComboBox";
            this.containerComboBox.Size = new System.Drawing.Size(300, 21);
            this.containerComboBox.SelectedIndexChanged += new EventHandler(this.containerComboBox_SelectedIndexChanged);

            this.btnAddFiles.Location = new System.Drawing.Point(375, 63);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(90, 25);
            this.btnAddFiles.Text = "Add Files";
            this.btnAddFiles.Click += new EventHandler(this.btnAddFiles_Click);

            this.btnUpload.Location = new System.Drawing.Point(475, 63);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(90, 25);
            this.btnUpload.Text = "Upload";
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);

            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(580, 68);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Visible = false;

            this.uploadTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.uploadTabs.Controls.Add(this.tabNewFiles);
            this.uploadTabs.Controls.Add(this.tabExistingFiles);
            this.uploadTabs.Location = new System.Drawing.Point(12, 100);
            this.uploadTabs.Name = "uploadTabs";
            this.uploadTabs.Size = new System.Drawing.Size(1160, 400);

            this.tabNewFiles.Controls.Add(this.linkSetAllTags);
            this.tabNewFiles.Controls.Add(this.tableTagAll);
            this.tabNewFiles.Controls.Add(this.panel1);
            this.tabNewFiles.Name = "tabNewFiles";
            this.tabNewFiles.Text = "New Files";

            this.linkSetAllTags.AutoSize = true;
            this.linkSetAllTags.Location = new System.Drawing.Point(6, 6);
            this.linkSetAllTags.Name = "linkSetAllTags";
            this.linkSetAllTags.Text = "[Set all tags at once]";
            this.linkSetAllTags.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkSetAllTags_LinkClicked);

            this.tableTagAll.ColumnCount = 7;
            this.tableTagAll.Location = new System.Drawing.Point(3, 25);
            this.tableTagAll.Name = "tableTagAll";
            this.tableTagAll.RowCount = 1;
            this.tableTagAll.Size = new System.Drawing.Size(1140, 30);
            this.tableTagAll.Visible = false;
            this.tableTagAll.Paint += new PaintEventHandler(this.tableTagAll_Paint);

            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.tableNewFiles);
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1150, 340);

            this.label1.Text = "Originator";
            this.label2.Text = "Volume";
            this.label3.Text = "Level";
            this.label4.Text = "Doctype";
            this.label5.Text = "Role";
            this.label6.Text = "Number";
            this.label7.Text = "Suitability";
            this.label8.Text = "Description";
            this.InitializeNewFilesTable();

            this.tabExistingFiles.Controls.Add(this.linkLabel1);
            this.tabExistingFiles.Controls.Add(this.panel2);
            this.tabExistingFiles.Name = "tabExistingFiles";
            this.tabExistingFiles.Text = "Existing Files";

            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(6, 6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Text = "[Set all options at once]";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);

            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.tableExistingFiles);
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1150, 345);

            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(10, 10);
            this.tableLayoutPanel1.Paint += new PaintEventHandler(this.tableLayoutPanel1_Paint);
            this.tableSetAllExisting.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableSetAllExisting.Name = "tableSetAllExisting";
            this.tableSetAllExisting.Size = new System.Drawing.Size(150, 20);
            this.tableSetAllExisting.Visible = false;
            this.label16.Text = "Name";
            this.label18.Text = "Suitability";
            this.label19.Text = "Revision";
            this.label21.Text = "Change notes";
            this.label20.Text = "Keep checked out";
            this.InitializeExistingFilesTable();
            this.tableExistingFiles.Paint += new PaintEventHandler(this.tableExistingFiles_Paint);

            this.ClientSize = new System.Drawing.Size(1184, 512);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.containerComboBox);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.uploadTabs);
            this.Name = "DorlefenUploadForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload to Dorlefen";
            this.Load += new EventHandler(this.DorlefenUploadForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void InitializeNewFilesTable()
        {
            this.tableNewFiles.AutoSize = true;
            this.tableNewFiles.ColumnCount = 8;
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableNewFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));

            this.tableNewFiles.Controls.Add(this.label1, 0, 0);
            this.tableNewFiles.Controls.Add(this.label2, 1, 0);
            this.tableNewFiles.Controls.Add(this.label3, 2, 0);
            this.tableNewFiles.Controls.Add(this.label4, 3, 0);
            this.tableNewFiles.Controls.Add(this.label5, 4, 0);
            this.tableNewFiles.Controls.Add(this.label6, 5, 0);
            this.tableNewFiles.Controls.Add(this.label7, 6, 0);
            this.tableNewFiles.Controls.Add(this.label8, 7, 0);

            this.tableNewFiles.Location = new System.Drawing.Point(3, 33);
            this.tableNewFiles.Name = "tableNewFiles";
            this.tableNewFiles.RowCount = 1;
            this.tableNewFiles.RowStyles.Add(new RowStyle());
            this.tableNewFiles.Size = new System.Drawing.Size(614, 125);
            this.tableNewFiles.TabIndex = 0;
            this.tableNewFiles.Paint += new PaintEventHandler(tableLayoutPanel1_Paint);

        }

        protected void InitializeExistingFilesTable()
        {
            this.tableExistingFiles.AutoSize = true;
            this.tableExistingFiles.ColumnCount = 5;
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableExistingFiles.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));

            this.tableExistingFiles.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableExistingFiles.Controls.Add(this.tableSetAllExisting, 1, 1);
            this.tableExistingFiles.Controls.Add(this.label16, 0, 0);
            this.tableExistingFiles.Controls.Add(this.label19, 2, 0);
            this.tableExistingFiles.Controls.Add(this.label18, 1, 0);
            this.tableExistingFiles.Controls.Add(this.label21, 3, 0);
            this.tableExistingFiles.Controls.Add(this.label20, 4, 0);

            this.tableExistingFiles.Location = new System.Drawing.Point(4, 20);
            this.tableExistingFiles.Name = "tableExistingFiles";
            this.tableExistingFiles.RowCount = 2;
            this.tableExistingFiles.RowStyles.Add(new RowStyle());
            this.tableExistingFiles.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableExistingFiles.Size = new System.Drawing.Size(614, 125);
            this.tableExistingFiles.TabIndex = 0;
        }
    }
}
