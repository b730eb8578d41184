/*
 * Drives the add-in's forms through Harness against the document service, asserting on three
 * things: the files each upload form queues, its row controls and tab titles, and the messages the
 * user is shown, in order. Each test opens a form for a model file name. A name already stored
 * lands on the Existing Files tab and any other on New Files, while the rvt and ifc flags keep the
 * model or its IFC export out of the queue. The service keeps uploads in memory while it runs, so
 * a test that stores a file uses a fresh name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using RestSharp;
using Revit.SDK.Samples.ImportExport.CS.Properties;
using Xunit;

namespace Revit.SDK.Samples.ImportExport.CS.Tests
{
    /// <summary>
    /// The add-in's jobs, run through its forms against the document service stand-in. Its seed
    /// stores HBO-DAR-ZZ-01-M3-A-0001.rvt (revision P2.3) in project HBO.
    /// </summary>
    public class UploadFormTests
    {
        const string Stored = "HBO-DAR-ZZ-01-M3-A-0001.rvt";

        static string[] Names(DorlefenUploadForm form) => Harness.Files(form).Select(f => f.originalName()).ToArray();

        static string[] Tabs(DorlefenUploadForm form) => Harness.Find<TabControl>(form, "uploadTabs").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();

        [Fact]
        public void MainForm_asks_for_a_login_until_it_succeeds_and_lists_the_projects()
        {
            using (var ui = new Harness())
            {
                // The empty token makes MainForm ask for a login. The first password is refused
                // with the service's invalid_grant answer, whose error_description LoginForm
                // shows, and the second succeeds.
                Settings.Default.AuthToken = "";
                ui.Passwords = new Queue<string>(new[] { "wrong", "anna-pass" });
                MainForm mainForm = ui.Main("plain.rvt");
                Assert.Equal(new[] { "The user name or password is incorrect." }, ui.Messages);
                Assert.Equal(new[] { "Harbour Offices", "Riverside School" }, Harness.Find<ComboBox>(mainForm, "cbProjects").Items.Cast<JObject>().Select(p => (string)p["project_name"]));
                Assert.Equal("HBO", (string)mainForm.selectedProject()["project_code"]);
            }
        }

        [Fact]
        public void Opening_queues_the_IFC_export_and_the_model_on_the_tabs_that_check_file_picks()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored);
                // check-file finds the model stored, so it is EXISTING, while its IFC export, a
                // name the service has not stored, is NEW; each tab title counts its own files.
                Assert.Equal(new[] { "HBO-DAR-ZZ-01-M3-A-0001.ifc", Stored }, Names(form));
                Assert.Equal(new[] { "NEW", "EXISTING" }, Harness.Files(form).Select(f => f.upload_type.ToString()));
                Assert.Equal(new[] { "New Files (1)", "Existing Files (1)" }, Tabs(form));
            }
        }

        [Fact]
        public void The_folder_box_lists_writable_folders_under_writable_parents_one_dash_a_level()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload("plain.rvt", rvt: false);
                // Only folders this user may write, whose parents are writable too, are listed,
                // each prefixed with one dash per depth, so Models sits three levels down.
                Assert.Equal(new[] { "- Work in progress", "-- Architecture", "--- Models" },
                    Harness.Find<ComboBox>(form, "containerComboBox").Items.Cast<JObject>().Select(f => (string)f["folder_name"]));
            }
        }

        [Fact]
        public void Add_Files_queues_more_files_and_skips_a_queued_one()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload("plain.rvt", rvt: false);
                // The second path is the IFC export already queued, so only notes.pdf is added.
                ui.FilesToAdd = new[] { ui.File("notes.pdf"), Harness.Files(form)[0].full_path };
                Harness.Find<Button>(form, "btnAddFiles").PerformClick();
                Assert.Equal(new[] { "plain.ifc", "notes.pdf" }, Names(form));
                Assert.Equal("New Files (2)", Tabs(form)[0]);

                // After Harness.Offline the check of late.pdf fails, which is reported and leaves
                // the queue at two files.
                Harness.Offline(form);
                ui.FilesToAdd = new[] { ui.File("late.pdf") };
                Harness.Find<Button>(form, "btnAddFiles").PerformClick();
                Assert.Equal(("late.pdf could not be checked - please try again later.", 2), (ui.Messages.Last(), Names(form).Length));
            }
        }

        [Fact]
        public void A_new_files_row_is_prefilled_from_its_BIM_name_and_its_edits_reach_the_file()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored, rvt: false);
                UploadFile file = Harness.Files(form)[0];
                // A row's controls are named with the control prefix, then "_" and the file's
                // original name.
                string row = "_" + file.originalName();
                // DAR from the stored name is shown by its tag value in the originator box.
                Assert.Equal("Dorlefen Architects", Harness.Find<ComboBox>(form, "cbOriginator" + row).Text);
                Assert.Equal(("0001", "S0"), (Harness.Find<TextBox>(form, "txtFileNumber" + row).Text, file.Bim_suitability_code));
                // Level index 2 becomes 02 in the rebuilt name, and the typed number, suitability
                // and description go straight into the UploadFile.
                Harness.Find<ComboBox>(form, "cbLevel" + row).SelectedIndex = 2;
                Harness.Find<TextBox>(form, "txtFileNumber" + row).Text = "0042";
                Harness.Find<ComboBox>(form, "cbSuitability" + row).SelectedItem = "S4";
                Harness.Find<TextBox>(form, "txtDescription" + row).Text = "Facade study";
                Assert.Equal(("HBO-DAR-ZZ-02-M3-A-0042.ifc", "S4", "Facade study"), (file.bimName(), file.Bim_suitability_code, file.Bim_description));

                // Project 1's new files start at S3, where HBO's start at S0. The description
                // matches check-file's non_bim_name, which for an unstored file is the name
                // without extension.
                DorlefenUploadForm clientForm = ui.Upload("plain.rvt", rvt: false, project: 1);
                Assert.Equal(("S3", "plain"), (Harness.Files(clientForm)[0].Bim_suitability_code, Harness.Files(clientForm)[0].Bim_description));
            }
        }

        [Fact]
        public void An_existing_files_row_offers_the_next_numbers_and_its_edits_reach_the_file()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored, ifc: false);
                UploadFile file = Harness.Files(form)[0];
                string row = "_" + file.originalName();
                ComboBox revision = Harness.Find<ComboBox>(form, "cbRevision" + row);
                // With P2.3 stored, Version adds one to the version (P2.4), Revise adds one to the
                // revision and resets the version (P3.0), and Replace keeps P2.3. Their indexes 0,
                // 1 and 2 are the checkin_type the service's file-vault route acts on.
                Assert.Equal(new[] { "Version P2.4", "Revise P3.0", "Replace P2.3" }, revision.Items.Cast<object>().Select(revision.GetItemText));
                Assert.Equal(("Version P2.4", 0, "501"), (revision.Text, file.Checkin_type, file.file_id));
                revision.SelectedIndex = 2;
                Harness.Find<ComboBox>(form, "cbSuitability" + row).SelectedItem = "S2";
                Harness.Find<TextBox>(form, "txtChangeNotes" + row).Text = "Moved stairs";
                Harness.Find<CheckBox>(form, "chkKeepCheckedOut" + row).Checked = true;
                Assert.Equal((2, "S2", "Moved stairs", true), (file.Checkin_type, file.Bim_suitability_code, file.Change_notes, file.Keep_checked_out));
            }
        }

        [Fact]
        public void The_tag_all_row_sets_every_file_and_shows_in_their_rows()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored);
                Harness.ClickLink(form, "linkSetAllTags");
                TableLayoutPanel tagAll = Harness.Find<TableLayoutPanel>(form, "tableTagAll");
                Assert.True(tagAll.Visible);
                // Originator index 1 in the tag-all row is NST, shown as North Structures. Both
                // queued files, new and existing, take it and S5, and their own rows show the
                // change.
                Harness.Find<ComboBox>(tagAll, "cbOriginator").SelectedIndex = 1;
                Harness.Find<ComboBox>(tagAll, "cbSuitability").SelectedItem = "S5";
                List<UploadFile> files = Harness.Files(form);
                Assert.All(files, f => Assert.Equal(("NST", "S5"), (f.Bim_originator_code, f.Bim_suitability_code)));
                Assert.All(files, f => Assert.Equal("S5", Harness.Find<ComboBox>(form, "cbSuitability_" + f.originalName()).Text));
                Assert.Equal("North Structures", Harness.Find<ComboBox>(form, "cbOriginator_" + files[0].originalName()).Text);
            }
        }

        [Fact]
        public void Number_gives_unused_numbers_to_unnumbered_files_or_shows_the_refusal()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload("plain.rvt");
                Harness.ClickLink(form, "linkSetAllTags");
                // The service hands out numbers from 1 upward that no stored BIM name in the
                // project uses; with only 0001 stored, the two unnumbered files get 2 and 3.
                Harness.Find<Button>(form, "btnFileNumber").PerformClick();
                Assert.Equal("File numbers have been assigned to 2 files.", ui.Messages.Last());
                Assert.Equal(new[] { "2", "3" }, Harness.Files(form).Select(f => f.Bim_file_number));
                Assert.Equal("2", Harness.Find<TextBox>(form, "txtFileNumber_plain.ifc").Text);

                DorlefenUploadForm refused = ui.Upload("plain.rvt", project: 1);
                Harness.ClickLink(refused, "linkSetAllTags");
                // Project 1 gives this user no writable folder, so the service answers 403. The
                // form shows that message, and because getResponseContent throws after showing it,
                // the click throws too.
                Assert.Throws<Exception>(() => Harness.Find<Button>(refused, "btnFileNumber").PerformClick());
                Assert.Equal("You may not write to any folder of this project.", ui.Messages.Last());
            }
        }

        [Fact]
        public void X_takes_a_file_off_its_tab_the_list_and_the_counts()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored);
                Harness.Find<Button>(form, "btnDel_" + Stored).PerformClick();
                // The row is removed after the click returns, so the test waits for its button to
                // leave the form.
                ui.WaitFor(() => form.Controls.Find("btnDel_" + Stored, true).Length == 0);
                Assert.Equal(new[] { "HBO-DAR-ZZ-01-M3-A-0001.ifc" }, Names(form));
                Assert.Equal(new[] { "New Files (1)", "Existing Files (0)" }, Tabs(form));
            }
        }

        [Fact]
        public void Upload_asks_for_a_folder_then_stores_each_file_as_an_existing_document()
        {
            using (var ui = new Harness())
            {
                // A random five-digit number gives a name the service has not stored yet, since it
                // keeps earlier uploads while it runs; a stored name would be refused as already
                // stored.
                string model = "HBO-DAR-ZZ-01-M3-A-" + new Random().Next(10000, 99999) + ".rvt";
                DorlefenUploadForm form = ui.Upload(model, rvt: false);
                Label progress = Harness.Find<Label>(form, "lblProgress");
                Harness.Find<Button>(form, "btnUpload").PerformClick();
                // The first click, made without a folder, was turned away; index 2 is the writable
                // Models folder.
                Harness.Find<ComboBox>(form, "containerComboBox").SelectedIndex = 2;
                Harness.Find<Button>(form, "btnUpload").PerformClick();
                ui.WaitFor(() => form.IsDisposed && progress.Text == "Upload Complete.");
                Assert.Equal(new[] { "Please select a folder before uploading files!", "All files were successfully uploaded to Dorlefen.", "Are you finished uploading files?" }, ui.Messages);

                // Reopening the same model now finds its IFC export stored, so it comes back
                // EXISTING.
                Assert.Equal(UploadTypes.EXISTING, Harness.Files(ui.Upload(model, rvt: false))[0].upload_type);
            }
        }

        [Fact]
        public void A_refused_upload_shows_the_services_messages_and_keeps_the_file()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored, ifc: false);
                Harness.Find<ComboBox>(form, "containerComboBox").SelectedIndex = 0;
                // The existing row has no suitability the service accepts, so the service answers
                // 422, and its field message is shown under the "Upload Failed" heading.
                Harness.Find<Button>(form, "btnUpload").PerformClick();
                Assert.Equal("Upload Failed: \n - Choose a suitability code from S0 to S7.", ui.Messages.Last());

                // An unknown token gets the service's 401 message, and the file stays queued.
                Settings.Default.AuthToken = "expired";
                Harness.Find<Button>(form, "btnUpload").PerformClick();
                Assert.Equal("Upload failed: The access token is missing or has expired.", ui.Messages.Last());
                Assert.Equal(new[] { Stored }, Names(form));

                // After Harness.Offline the error text varies, so only its prefix is checked; the
                // file stays queued and the button is enabled again.
                Harness.Offline(form);
                ui.Messages.Clear();
                Harness.Find<Button>(form, "btnUpload").PerformClick();
                Assert.StartsWith("Upload failed: ", ui.Messages.Single());
                Assert.Equal((Stored, true), (Names(form).Single(), Harness.Find<Button>(form, "btnUpload").Enabled));
            }
        }

        [Fact]
        public void An_expired_session_on_Number_logs_in_again_and_brings_the_form_back_rechecked()
        {
            using (var ui = new Harness())
            {
                ui.Upload("plain.rvt").Close();
                DorlefenUploadForm form = ui.Upload(Stored);
                Func<Control[]> rows = () => new[] { Harness.Find<ComboBox>(form, "cbOriginator_HBO-DAR-ZZ-01-M3-A-0001.ifc"), Harness.Find<ComboBox>(form, "cbRevision_" + Stored) };
                Control[] before = rows();
                Settings.Default.AuthToken = "expired";
                // The first login, given null, ends without a new token and leaves the form shown;
                // the second Number click logs in with the right password.
                ui.Passwords = new Queue<string>(new[] { null, "anna-pass" });
                Harness.ClickLink(form, "linkSetAllTags");
                Harness.Find<Button>(form, "btnFileNumber").PerformClick();
                Assert.Equal((true, "expired"), (form.Visible, Settings.Default.AuthToken));
                Harness.Find<Button>(form, "btnFileNumber").PerformClick();
                Assert.True(form.Visible);
                Assert.NotEqual("expired", Settings.Default.AuthToken);
                // LoginForm calls RecheckAllFiles before showing the form again, and every row
                // comes back with new controls, so none of the old ones remain while the tab
                // counts stay the same.
                Assert.Empty(rows().Intersect(before));
                Assert.Equal(new[] { "New Files (1)", "Existing Files (1)" }, Tabs(form));
            }
        }

        [Fact]
        public void Set_all_options_shows_and_hides_its_panel()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload(Stored);
                Harness.Find<TabControl>(form, "uploadTabs").SelectedIndex = 1;
                // linkLabel1 toggles the existing-files batch panel and its own text, and leaves
                // the tag link's text alone.
                Harness.ClickLink(form, "linkLabel1");
                Assert.Equal((true, "[Hide batch options form]"), (Harness.Find<TableLayoutPanel>(form, "tableSetAllExisting").Visible, Harness.Find<LinkLabel>(form, "linkLabel1").Text));
                Harness.ClickLink(form, "linkLabel1");
                Assert.Equal((false, "[Set all options at once]"), (Harness.Find<TableLayoutPanel>(form, "tableSetAllExisting").Visible, Harness.Find<LinkLabel>(form, "linkLabel1").Text));
                Assert.Equal("[Set all tags at once]", Harness.Find<LinkLabel>(form, "linkSetAllTags").Text);
            }
        }

        [Fact]
        public void getResponseContent_shows_and_throws_the_services_error_or_a_general_one()
        {
            using (var ui = new Harness())
            {
                DorlefenUploadForm form = ui.Upload("plain.rvt", rvt: false);
                Func<HttpStatusCode, string, string> fail = (status, body) =>
                    Assert.Throws<Exception>(() => form.getResponseContent(new RestResponse { StatusCode = status, Content = body })).Message;
                string general = "An error has occurred - please try again later.";
                // Each case shows a message and throws an Exception with the same text. A 4xx body
                // gives its message or error_description, while 5xx answers and empty or non-JSON
                // bodies give the general text.
                Assert.Equal("No access", fail(HttpStatusCode.Forbidden, "{\"message\":\"No access\"}"));
                Assert.Equal(general, fail(HttpStatusCode.Forbidden, "{}"));
                Assert.Equal("Bad input", fail(HttpStatusCode.BadRequest, "{\"error_description\":\"Bad input\"}"));
                Assert.Equal(general, fail(HttpStatusCode.InternalServerError, "{\"message\":\"ignored\"}"));
                Assert.Equal(general, fail(HttpStatusCode.Forbidden, ""));
                Assert.Equal(general, fail(HttpStatusCode.BadGateway, "<html>Bad Gateway</html>"));
                Assert.Equal(new[] { "No access", general, "Bad input", general, general, general }, ui.Messages);
            }
        }
    }
}
