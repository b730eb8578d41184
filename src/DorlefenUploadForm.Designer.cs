namespace Revit.SDK.Samples.ImportExport.CS
{
    using System;
    using System.Windows.Forms;

    public partial class DorlefenUploadForm : Form
    {
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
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

        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.tableSetAllExisting.Visible)
            {
                this.tableSetAllExisting.Visible = true;
                this.linkSetAllTags.Text = "[Hide batch options form]";
            }
            else
            {
                this.tableSetAllExisting.Visible = false;
                this.linkSetAllTags.Text = "[Set all options at once]";
            }
        }

        private void button1_Click(object sender, EventArgs e)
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
