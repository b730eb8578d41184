/*
 * Gathers exported files, plus the open model file when that format is ticked, and checks each one
 * by name against a REST API. It then sorts them into two tables on a "New Files" tab and an
 * "Existing Files" tab before upload. The constructor sets up the client and lists and then passes
 * every path through AddFile. AddFile asks checkFile for the server's record, wraps it in an
 * UploadFile and routes it by whether that record holds a file. A shared tag-all row writes file
 * numbers and a suitability code across upload_files, and RecheckAllFiles rebuilds both tables
 * from the same paths. getResponseContent turns each response into a dictionary, runs the login
 * dialog on a 401 and shows, then throws, on other error statuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Revit.SDK.Samples.ImportExport.CS.Export;
using Unit = Revit.SDK.Samples.ImportExport.CS.Unit;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : Form
    {
        public MainForm mainForm;
        public static DorlefenUploadForm UploadForm;
        RestClient api;

        string export_directory;
        List<string> export_files;
        /// <summary>
        /// Holds every file accepted by AddFile, whichever tab it landed on; the tag-all handlers
        /// and RecheckAllFiles both work from this list.
        /// </summary>
        List<UploadFile> upload_files;
        /// <summary>
        /// new_files and existing_files are counted by updateTabLabels for the tab headings and are
        /// cleared together with upload_files when the tables are rebuilt.
        /// </summary>
        List<UploadFile> new_files;
        List<UploadFile> existing_files;
        /// <summary>
        /// Counters shown by updateProgressLabel; this form never changes them itself, only through
        /// the public properties.
        /// </summary>
        int uploading_files;
        int uploaded_files;
        bool in_progress;

        public TableLayoutPanel NewFilesTable { get { return tableNewFiles; } }
        public TableLayoutPanel ExistingFilesTable { get { return tableExistingFiles; } }
        /// <summary>
        /// While true, the setter locks the upload button, the add-files button and the folder
        /// list. lblProgress is made visible on true but not hidden on false, so "Upload Complete."
        /// stays on screen after a run. Each set refreshes the label.
        /// </summary>
        public bool In_progress {
            get { return in_progress; }
            set {
                in_progress = value;
                if (in_progress)
                {
                    btnUpload.Enabled = false;
                    btnAddFiles.Enabled = false;
                    containerComboBox.Enabled = false;
                    lblProgress.Visible = true;
                }
                else
                {
                    btnUpload.Enabled = true;
                    btnAddFiles.Enabled = true;
                    containerComboBox.Enabled = true;
                }
                updateProgressLabel();
            }
        }
        public int Uploading_files { get { return uploading_files; } set { uploading_files = value; } }
        public int Uploaded_files { get { return uploaded_files; } set { uploaded_files = value; } }
        public JObject current_projects;
        public JArray current_folders;

        private Label lblFolder;
        private ComboBox containerComboBox;
        private Panel panel1;
        private Button btnUpload;
        private PictureBox pictureBox1;
        private TabControl uploadTabs;
        private TabPage tabNewFiles;
        private TabPage tabExistingFiles;
        private Label label11;
        private Panel panel2;
        private LinkLabel linkLabel1;
        private Button btnAddFiles;
        private Label lblProgress;

        public DorlefenUploadForm(string exportDirectory, List<string> exportedFilePaths, MainForm mainForm)
        {
            // The newest form holds the static UploadForm slot, so a login brings back the one
            // that getResponseContent hid.
            UploadForm = this;
            this.mainForm = mainForm;
            this.api = new RestClient(Constants.API_URL);
            this.export_directory = exportDirectory;
            this.export_files = exportedFilePaths;
            this.upload_files = new List<UploadFile>();
            this.new_files = new List<UploadFile>();
            this.existing_files = new List<UploadFile>();

            InitializeComponent();

            populateFoldersComboBox();

            foreach (string path in export_files)
            {
                AddFile(path);
            }

            // The open model's own path is queued after all exported files, so it goes through the
            // same server check and tab sorting.
            if (mainForm.chkFormatRVT.Checked)
            {
                AddFile(mainForm.MainData.CommandData.Application.ActiveUIDocument.Document.PathName);
            }

            // The buttons and lists in this row read upload_files when they fire rather than now,
            // so files added later by AddFile or RecheckAllFiles are covered too.
            initialiseTagAllFiles();
            updateTabLabels();
        }
        private void updateProgressLabel()
        {
            if (!in_progress)
            {
                lblProgress.Text = "Upload Complete.";
                return;
            }

            // With Uploaded_files = 3 and Uploading_files = 5, this reads "3 of 5 uploaded".
            lblProgress.Text = Uploaded_files.ToString() + " of " + Uploading_files.ToString() + " uploaded";
        }
        private void updateTabLabels()
        {
            uploadTabs.TabPages[0].Text = "New Files (" + new_files.Count().ToString() + ")";
            uploadTabs.TabPages[1].Text = "Existing Files (" + existing_files.Count().ToString() + ")";
        }
        public void RecheckAllFiles()
        {
            // A copy is taken first because upload_files is cleared on the next line and the loop
            // below needs the old paths.
            List<UploadFile> original_files = new List<UploadFile>(upload_files);
            upload_files.Clear();
            new_files.Clear();
            existing_files.Clear();

            // Clear file tables on each tab:
            tableNewFiles.Controls.Clear();
            tableNewFiles.RowStyles.Clear();
            tableNewFiles.ColumnStyles.Clear();
            // The same panels stay on their tabs and get their header rows back.
            InitializeNewFilesTable();

            tableExistingFiles.Controls.Clear();
            tableExistingFiles.RowStyles.Clear();
            tableExistingFiles.ColumnStyles.Clear();
            InitializeExistingFilesTable();

            // Re-initialise tag all files row:
            initialiseTagAllFiles();

            // Re-add original files to both tabs:
            foreach (UploadFile f in original_files)
            {
                // Each path is checked again against the server, so a file may move between tabs.
                // A file whose check now fails is dropped, with a message box.
                AddFile(f.full_path);
            }

            original_files.Clear();
        }
        public void AddFile(string file_path)
        {
            string fileName = Path.GetFileName(file_path);
            // Only the file name is sent for checking, not the folder, so two paths with the same
            // name get the same server record. A null result stops the file from being added.
            dynamic bim_file = checkFile(fileName);
            if (bim_file == null)
            {
                MessageBox.Show(fileName + " could not be checked - please try again later.");
                return;
            }

            UploadFile upload_file = new UploadFile(file_path, bim_file, this);
            // The duplicate test relies on UploadFile's equality; if that treats two wrappers of
            // one path as different, the same file can be listed twice.
            if (!upload_files.Contains(upload_file))
            {
                upload_files.Add(upload_file);

                // Check if the file exists on Dorlefen:
                if (bim_file.file == null)
                {
                    addNewFileForUpload(bim_file, upload_file);
                }
                else
                {
                    addExistingFileForUpload(bim_file, upload_file);
                }

                // Update tab headings with file counts:
                updateTabLabels();
            }
        }
        
        private void initialiseTagAllFiles()
        {
            tableTagAll.Controls.Clear();
            tableTagAll.RowStyles.Clear();
            // The row has a single auto-sized row, and every control below is placed in the last
            // row at RowCount - 1, in columns 0 to 6.
            tableTagAll.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            
            ComboBox cbOriginator = new ComboBox()
            {
                Name = "cbOriginator",
                Text = "Originators",
                DisplayMember = "Text",
                ValueMember = "Value"
            };
            populateSetAllTagComboBox(cbOriginator, "bim_originators");
            tableTagAll.Controls.Add(cbOriginator, 0, tableTagAll.RowCount - 1);

            ComboBox cbVolume = new ComboBox()
            {
                Name = "cbVolume",
                Text = "Volumes",
                DisplayMember = "Text",
                ValueMember = "Value",
            };
            populateSetAllTagComboBox(cbVolume, "bim_volumes");
            tableTagAll.Controls.Add(cbVolume, 1, tableTagAll.RowCount - 1);
            
            ComboBox cbLevel = new ComboBox()
            {
                Name = "cbLevel",
                Text = "Levels",
                DisplayMember = "Text",
                ValueMember = "Value"
            };
            populateSetAllTagComboBox(cbLevel, "bim_levels");
            tableTagAll.Controls.Add(cbLevel, 2, tableTagAll.RowCount - 1);

            ComboBox cbDoctype = new ComboBox()
            {
                Name = "cbDoctype",
                Text = "Doctypes",
                DisplayMember = "Text",
                ValueMember = "Value"
            };
            populateSetAllTagComboBox(cbDoctype, "bim_doctypes");
            tableTagAll.Controls.Add(cbDoctype, 3, tableTagAll.RowCount - 1);

            ComboBox cbRole = new ComboBox()
            {
                Name = "cbRole",
                Text = "Roles",
                DisplayMember = "Text",
                ValueMember = "Value"
            };
            populateSetAllTagComboBox(cbRole, "bim_roles");
            tableTagAll.Controls.Add(cbRole, 4, tableTagAll.RowCount - 1);

            Button btnFileNumber = new Button()
            {
                Name = "btnFileNumber",
                Text = "Number"
            };

            btnFileNumber.Click += delegate (object objSender, EventArgs eventArgs)
            {
                if (upload_files.Count == 0) { return; }
                // One number is requested per file, even for files that already have one. For
                // example, with 4 files of which 2 are numbered, 4 numbers come back, the first 2
                // are used, and the message reports 2.
                List<int> available_numbers = generateBIMFileNumbers(upload_files.Count);

                int files_updated = 0;
                foreach (UploadFile file in upload_files)
                {
                    // If the numbers run out, the handler returns before the feedback message, so
                    // the user sees nothing.
                    if (available_numbers.Count == 0) { return; }
                    // Only blank or null numbers are filled; numbers a file already has are kept.
                    if (file.Bim_file_number == "" || file.Bim_file_number == null)
                    {
                        int number = available_numbers.First();
                        file.Bim_file_number = number.ToString();
                        // Only the new-files table is searched for the text box, so a file on the
                        // existing-files tab gets the number on its UploadFile but not in a
                        // visible text box.
                        foreach (TextBox txtFileNumber in tableNewFiles.Controls.Find("txtFileNumber_" + file.originalName(), true))
                        {
                            txtFileNumber.Text = file.Bim_file_number;
                        }
                        available_numbers.RemoveAt(0);
                        files_updated++;
                    }
                }

                // Feedback:
                MessageBox.Show("File numbers have been assigned to " + files_updated.ToString() + " files.");

            };

            tableTagAll.Controls.Add(btnFileNumber, 5, tableTagAll.RowCount - 1);

            ComboBox cbSuitability = new ComboBox()
            {
                Name = "cbSuitability",
                Text = "Choose..."
            };
            cbSuitability.Items.Add("S0");
            cbSuitability.Items.Add("S1");
            cbSuitability.Items.Add("S2");
            cbSuitability.Items.Add("S3");
            cbSuitability.Items.Add("S4");
            cbSuitability.Items.Add("S5");
            cbSuitability.Items.Add("S6");
            cbSuitability.Items.Add("S7");
            // A choice here sets the suitability code on every file, overwriting any code picked
            // per row.
            cbSuitability.SelectedIndexChanged += delegate (object objSender, EventArgs eventArgs)
            {
                foreach (UploadFile file in upload_files)
                {
                    // The code is stored on every file and mirrored into its row on either tab.
                    file.Bim_suitability_code = (string)cbSuitability.SelectedItem;
                    var cbSuits = uploadTabs.Controls.Find(
                        "cbSuitability_" + file.originalName(), true
                    );
                    // The row's list is updated only when exactly one control of that name is
                    // found; with none or several, just the UploadFile value changes.
                    if (cbSuits.Count() == 1)
                    {
                        ((ComboBox)cbSuits.First()).SelectedItem = cbSuitability.SelectedItem;
                    }
                }
            };
            tableTagAll.Controls.Add(cbSuitability, 6, tableTagAll.RowCount - 1);
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        public Dictionary<string, dynamic> getResponseContent(IRestResponse response)
        {
            // The body is parsed before the status is checked, so every branch below works on the
            // parsed dictionary. An empty body, or an error status's body that is not JSON, gives
            // an empty one.
            Dictionary<string, dynamic> response_content = new Dictionary<string, dynamic>();
            // The ?? keeps an empty dictionary when the body deserialises to null. A non-JSON body
            // on a success status is not caught and throws from here.
            try { response_content = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(response.Content) ?? response_content; }
            catch (JsonException) when (!response.IsSuccessful) { }
            // 200, 201, 202 and 204 all return the parsed body unchanged; an empty 204 body gives
            // an empty dictionary.
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response_content;
                case HttpStatusCode.Created:
                    return response_content;
                case HttpStatusCode.Accepted:
                    return response_content;
                case HttpStatusCode.NoContent:
                    return response_content;
                // This form is hidden while the login dialog runs modally, and shown again even when
                // the login is cancelled. The caller gets an empty result, not the 401 body, and the
                // user repeats the action.
                case HttpStatusCode.Unauthorized:
                    this.Hide();
                    var loginForm = new LoginForm(mainForm.MainData);
                    loginForm.ShowDialog();
                    this.Show();
                    response_content = new Dictionary<string, dynamic>();
                    break;
                // For 403 the server's "message" is shown and also thrown, so callers must catch
                // the exception to keep the form running.
                case HttpStatusCode.Forbidden:
                    if (response_content.TryGetValue("message", out var msg))
                    {
                        MessageBox.Show(msg.ToString());
                        throw new Exception(msg.ToString());
                    }
                    else
                    {
                        MessageBox.Show("An error has occurred - please try again later.");
                        throw new Exception("An error has occurred - please try again later.");
                    }
                default:
                    // Other statuses read the message from "error_description" and fall back to a
                    // generic message when it is missing.
                    if (response_content.TryGetValue("error_description", out var errmsg))
                    {
                        MessageBox.Show(errmsg.ToString());
                        throw new Exception(errmsg.ToString());
                    }
                    else
                    {
                        MessageBox.Show("An error has occurred - please try again later.");
                        throw new Exception("An error has occurred - please try again later.");
                    }
            }

            // Only the Unauthorized branch reaches this line, returning the empty dictionary set
            // there.
            return response_content;
        }
    }
}
