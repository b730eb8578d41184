namespace Revit.SDK.Samples.ImportExport.CS
{
    using System;
    using System.Windows.Forms;

    public partial class MainForm
    {
        private Label lblProject;
        private ComboBox cbProjects;
        private GroupBox grpFormats;
        public CheckBox chkFormatRVT;
        private CheckBox chkFormatIFC;
        private Button btnExport;

        private void InitializeComponent()
        {
            this.lblProject = new Label();
            this.cbProjects = new ComboBox();
            this.grpFormats = new GroupBox();
            this.chkFormatRVT = new CheckBox();
            this.chkFormatIFC = new CheckBox();
            this.btnExport = new Button();
            this.SuspendLayout();

            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(12, 15);
            this.lblProject.Text = "Project:";

            this.cbProjects.DisplayMember = "project_name";
            this.cbProjects.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbProjects.Location = new System.Drawing.Point(70, 12);
            this.cbProjects.Name = "cbProjects";
            this.cbProjects.Size = new System.Drawing.Size(250, 21);

            this.grpFormats.Controls.Add(this.chkFormatRVT);
            this.grpFormats.Controls.Add(this.chkFormatIFC);
            this.grpFormats.Location = new System.Drawing.Point(12, 45);
            this.grpFormats.Size = new System.Drawing.Size(308, 50);
            this.grpFormats.Text = "Formats";

            this.chkFormatRVT.Location = new System.Drawing.Point(10, 20);
            this.chkFormatRVT.Name = "chkFormatRVT";
            this.chkFormatRVT.Size = new System.Drawing.Size(60, 20);
            this.chkFormatRVT.Text = "RVT";

            this.chkFormatIFC.Checked = true;
            this.chkFormatIFC.Location = new System.Drawing.Point(80, 20);
            this.chkFormatIFC.Name = "chkFormatIFC";
            this.chkFormatIFC.Size = new System.Drawing.Size(60, 20);
            this.chkFormatIFC.Text = "IFC";

            this.btnExport.Location = new System.Drawing.Point(170, 105);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(150, 25);
            this.btnExport.Text = "Export and upload...";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);

            this.ClientSize = new System.Drawing.Size(334, 142);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.cbProjects);
            this.Controls.Add(this.grpFormats);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Dorlefen";
            this.Load += new EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
