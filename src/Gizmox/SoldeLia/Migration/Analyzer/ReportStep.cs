/*
 * Builds the report step of a wizard: it collects contact details, checks the required ones and
 * lets the user show, save or send the analysis report. Each button runs through EnsureReport,
 * which calls EnsureDetails to copy the form values into the current report's Details.
 * EnsureReport then saves the report once into a Report folder under MigrationDataDir and caches
 * the returned path in mstrReportFile. Editing any detail control clears that cache through
 * OnDetailsChanged, so the next action saves again. Save and Send also zip the Report folder into
 * Report.zip before copying or mailing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Utils;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
    internal class ReportStep : WizardStep
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider mobjErrorProvider;
        private System.Windows.Forms.Button mobjSaveReportButton;
        private System.Windows.Forms.Button mobjSendReportButton;
        private System.Windows.Forms.SaveFileDialog mobjSaveReportDialog;
        private System.Windows.Forms.Button mobjShowReport;
        private System.Windows.Forms.TextBox mobjCompanyTextBox;
        private System.Windows.Forms.TextBox mobjRemarksTextBox;
        private System.Windows.Forms.TextBox mobjTelephoneTextBox;
        private System.Windows.Forms.TextBox mobjEmailTextBox;
        private System.Windows.Forms.TextBox mobjFullNameTextBox;
        /// <summary>
        /// Path returned by the last successful Save. Null means the report was never saved or a
        /// detail changed since, and EnsureReport then saves again.
        /// </summary>
        private string mstrReportFile;
        private System.Windows.Forms.CheckedListBox mobjApplicationTypeList;
        private System.Windows.Forms.ComboBox mobjPositionCombo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox mobjContryCombo;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Every detail control's change event is wired to OnDetailsChanged. The crimson labels
        /// (Company, Full Name, Email, Country) mark the four fields that EnsureDetails requires.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mobjErrorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.mobjSaveReportButton = new System.Windows.Forms.Button();
            this.mobjSendReportButton = new System.Windows.Forms.Button();
            this.mobjSaveReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.mobjShowReport = new System.Windows.Forms.Button();
            this.mobjRemarksTextBox = new System.Windows.Forms.TextBox();
            this.mobjCompanyTextBox = new System.Windows.Forms.TextBox();
            this.mobjFullNameTextBox = new System.Windows.Forms.TextBox();
            this.mobjEmailTextBox = new System.Windows.Forms.TextBox();
            this.mobjTelephoneTextBox = new System.Windows.Forms.TextBox();
            this.mobjApplicationTypeList = new System.Windows.Forms.CheckedListBox();
            this.mobjPositionCombo = new System.Windows.Forms.ComboBox();
            this.mobjContryCombo = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mobjErrorProvider)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjSubtitleLabel
            // 
            this.mobjSubtitleLabel.Text = "This step allows you to see, save or send the report.";
            // 
            // mobjTitleLabel
            // 
            this.mobjTitleLabel.Text = "Report Step";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.ForeColor = System.Drawing.Color.Crimson;
            label1.Location = new System.Drawing.Point(7, 7);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(51, 13);
            label1.TabIndex = 12;
            label1.Text = "Company";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.ForeColor = System.Drawing.Color.Crimson;
            label2.Location = new System.Drawing.Point(7, 50);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(54, 13);
            label2.TabIndex = 14;
            label2.Text = "Full Name";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.ForeColor = System.Drawing.Color.Crimson;
            label4.Location = new System.Drawing.Point(7, 92);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(32, 13);
            label4.TabIndex = 17;
            label4.Text = "Email";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Location = new System.Drawing.Point(5, 172);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(52, 13);
            label6.TabIndex = 21;
            label6.Text = "Remarks:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Location = new System.Drawing.Point(241, 49);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(58, 13);
            label3.TabIndex = 22;
            label3.Text = "Telephone";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Location = new System.Drawing.Point(241, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(44, 13);
            label5.TabIndex = 24;
            label5.Text = "Position";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = System.Drawing.Color.Transparent;
            label7.ForeColor = System.Drawing.Color.Crimson;
            label7.Location = new System.Drawing.Point(5, 131);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(43, 13);
            label7.TabIndex = 26;
            label7.Text = "Country";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = System.Drawing.Color.Transparent;
            label8.Location = new System.Drawing.Point(241, 92);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(86, 13);
            label8.TabIndex = 27;
            label8.Text = "Application Type";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.BackColor = System.Drawing.Color.Transparent;
            label9.Location = new System.Drawing.Point(9, 71);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(460, 13);
            label9.TabIndex = 28;
            label9.Text = "Submit the report and let us analyze the findings so we can provide you with an e" +
                "stimated quote:";
            // 
            // mobjErrorProvider
            // 
            this.mobjErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.mobjErrorProvider.ContainerControl = this;
            // 
            // mobjSaveReportButton
            // 
            this.mobjSaveReportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjSaveReportButton.Location = new System.Drawing.Point(234, 373);
            this.mobjSaveReportButton.Name = "mobjSaveReportButton";
            this.mobjSaveReportButton.Size = new System.Drawing.Size(107, 23);
            this.mobjSaveReportButton.TabIndex = 8;
            this.mobjSaveReportButton.Text = "Save Report";
            this.mobjSaveReportButton.UseVisualStyleBackColor = true;
            this.mobjSaveReportButton.Click += new System.EventHandler(this.OnSaveReportButtonClick);
            // 
            // mobjSendReportButton
            // 
            this.mobjSendReportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjSendReportButton.Location = new System.Drawing.Point(347, 373);
            this.mobjSendReportButton.Name = "mobjSendReportButton";
            this.mobjSendReportButton.Size = new System.Drawing.Size(107, 23);
            this.mobjSendReportButton.TabIndex = 7;
            this.mobjSendReportButton.Text = "Send Report";
            this.mobjSendReportButton.UseVisualStyleBackColor = true;
            this.mobjSendReportButton.Click += new System.EventHandler(this.OnSendReportButtonClick);
            // 
            // mobjSaveReportDialog
            // 
            this.mobjSaveReportDialog.DefaultExt = "zip";
            this.mobjSaveReportDialog.FileName = "Report.zip";
            this.mobjSaveReportDialog.Title = "Save Report";
            // 
            // mobjShowReport
            // 
            this.mobjShowReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjShowReport.Location = new System.Drawing.Point(460, 373);
            this.mobjShowReport.Name = "mobjShowReport";
            this.mobjShowReport.Size = new System.Drawing.Size(121, 23);
            this.mobjShowReport.TabIndex = 9;
            this.mobjShowReport.Text = "Show Report";
            this.mobjShowReport.UseVisualStyleBackColor = true;
            this.mobjShowReport.Click += new System.EventHandler(this.OnShowReportClick);
            // 
            // mobjRemarksTextBox
            // 
            this.mobjRemarksTextBox.Location = new System.Drawing.Point(8, 188);
            this.mobjRemarksTextBox.Multiline = true;
            this.mobjRemarksTextBox.Name = "mobjRemarksTextBox";
            this.mobjRemarksTextBox.Size = new System.Drawing.Size(547, 68);
            this.mobjRemarksTextBox.TabIndex = 10;
            this.mobjRemarksTextBox.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjCompanyTextBox
            // 
            this.mobjCompanyTextBox.Location = new System.Drawing.Point(7, 23);
            this.mobjCompanyTextBox.Name = "mobjCompanyTextBox";
            this.mobjCompanyTextBox.Size = new System.Drawing.Size(201, 20);
            this.mobjCompanyTextBox.TabIndex = 11;
            this.mobjCompanyTextBox.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjFullNameTextBox
            // 
            this.mobjFullNameTextBox.Location = new System.Drawing.Point(7, 66);
            this.mobjFullNameTextBox.Name = "mobjFullNameTextBox";
            this.mobjFullNameTextBox.Size = new System.Drawing.Size(201, 20);
            this.mobjFullNameTextBox.TabIndex = 13;
            this.mobjFullNameTextBox.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjEmailTextBox
            // 
            this.mobjEmailTextBox.Location = new System.Drawing.Point(7, 108);
            this.mobjEmailTextBox.Name = "mobjEmailTextBox";
            this.mobjEmailTextBox.Size = new System.Drawing.Size(201, 20);
            this.mobjEmailTextBox.TabIndex = 16;
            this.mobjEmailTextBox.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjTelephoneTextBox
            // 
            this.mobjTelephoneTextBox.Location = new System.Drawing.Point(244, 65);
            this.mobjTelephoneTextBox.Name = "mobjTelephoneTextBox";
            this.mobjTelephoneTextBox.Size = new System.Drawing.Size(201, 20);
            this.mobjTelephoneTextBox.TabIndex = 18;
            this.mobjTelephoneTextBox.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjApplicationTypeList
            // 
            this.mobjApplicationTypeList.CheckOnClick = true;
            this.mobjApplicationTypeList.FormattingEnabled = true;
            this.mobjApplicationTypeList.Items.AddRange(new object[] {
            "Enterprise Content Management",
            "Business Process Management",
            "Customer Relation Managment",
            "Content Management",
            "Project Management"});
            this.mobjApplicationTypeList.Location = new System.Drawing.Point(244, 108);
            this.mobjApplicationTypeList.Name = "mobjApplicationTypeList";
            this.mobjApplicationTypeList.Size = new System.Drawing.Size(311, 64);
            this.mobjApplicationTypeList.TabIndex = 20;
            this.mobjApplicationTypeList.SelectedIndexChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjPositionCombo
            // 
            this.mobjPositionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mobjPositionCombo.FormattingEnabled = true;
            this.mobjPositionCombo.Items.AddRange(new object[] {
            "Management",
            "Chief Architect",
            "Team Leader",
            "Developer",
            "Other"});
            this.mobjPositionCombo.Location = new System.Drawing.Point(244, 22);
            this.mobjPositionCombo.Name = "mobjPositionCombo";
            this.mobjPositionCombo.Size = new System.Drawing.Size(201, 21);
            this.mobjPositionCombo.TabIndex = 23;
            this.mobjPositionCombo.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // mobjContryCombo
            // 
            this.mobjContryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mobjContryCombo.FormattingEnabled = true;
            this.mobjContryCombo.Items.AddRange(new object[] {
            "Afghanistan",
            "Albania",
            "Algeria",
            "Argentina",
            "Armenia",
            "Australia",
            "Austria",
            "Azerbaijan",
            "Bahrain",
            "Belarus",
            "Belgium",
            "Belize",
            "Bolivia",
            "Bosnia and Herzegovina",
            "Brazil",
            "Brunei Darussalam",
            "Bulgaria",
            "Canada",
            "Caribbean",
            "Chile",
            "Colombia",
            "Costa Rica",
            "Croatia",
            "Czech Republic",
            "Denmark",
            "Dominican Republic",
            "Ecuador",
            "Egypt",
            "El Salvador",
            "Estonia",
            "Faroe Islands",
            "Finland",
            "France",
            "Georgia",
            "Germany",
            "Greece",
            "Guatemala",
            "Honduras",
            "Hong Kong S.A.R.",
            "Hungary",
            "Iceland",
            "India",
            "Indonesia",
            "Iran",
            "Iraq",
            "Ireland",
            "Islamic Republic of Pakistan",
            "Israel",
            "Italy",
            "Jamaica",
            "Japan",
            "Jordan",
            "Kazakhstan",
            "Kenya",
            "Korea",
            "Kuwait",
            "Kyrgyzstan",
            "Latvia",
            "Lebanon",
            "Libya",
            "Liechtenstein",
            "Lithuania",
            "Luxembourg",
            "Macao S.A.R.",
            "Macedonia (FYROM)",
            "Malaysia",
            "Maldives",
            "Malta",
            "Mexico",
            "Mongolia",
            "Morocco",
            "Nepal",
            "Netherlands",
            "New Zealand",
            "Nicaragua",
            "Norway",
            "Oman",
            "Panama",
            "Paraguay",
            "People\'s Republic of China",
            "Peru",
            "Philippines",
            "Poland",
            "Portugal",
            "Principality of Monaco",
            "Puerto Rico",
            "Qatar",
            "Republic of the Philippines",
            "Romania",
            "Russia",
            "Saudi Arabia",
            "Serbia",
            "Singapore",
            "Slovakia",
            "Slovenia",
            "South Africa",
            "Spain",
            "Sweden",
            "Switzerland",
            "Syria",
            "Taiwan",
            "Thailand",
            "Trinidad and Tobago",
            "Tunisia",
            "Turkey",
            "U.A.E.",
            "Ukraine",
            "United Kingdom",
            "United States",
            "Uruguay",
            "Uzbekistan",
            "Venezuela",
            "Vietnam",
            "Yemen",
            "Zimbabwe"});
            this.mobjContryCombo.Location = new System.Drawing.Point(7, 147);
            this.mobjContryCombo.Name = "mobjContryCombo";
            this.mobjContryCombo.Size = new System.Drawing.Size(201, 21);
            this.mobjContryCombo.Sorted = true;
            this.mobjContryCombo.TabIndex = 25;
            this.mobjContryCombo.TextChanged += new System.EventHandler(this.OnDetailsChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(label1);
            this.panel3.Controls.Add(this.mobjRemarksTextBox);
            this.panel3.Controls.Add(label8);
            this.panel3.Controls.Add(this.mobjCompanyTextBox);
            this.panel3.Controls.Add(label7);
            this.panel3.Controls.Add(this.mobjFullNameTextBox);
            this.panel3.Controls.Add(this.mobjContryCombo);
            this.panel3.Controls.Add(label2);
            this.panel3.Controls.Add(label5);
            this.panel3.Controls.Add(this.mobjEmailTextBox);
            this.panel3.Controls.Add(this.mobjPositionCombo);
            this.panel3.Controls.Add(label4);
            this.panel3.Controls.Add(label3);
            this.panel3.Controls.Add(this.mobjTelephoneTextBox);
            this.panel3.Controls.Add(label6);
            this.panel3.Controls.Add(this.mobjApplicationTypeList);
            this.panel3.Location = new System.Drawing.Point(12, 97);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(569, 270);
            this.panel3.TabIndex = 29;
            // 
            // ReportStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(label9);
            this.Controls.Add(this.mobjShowReport);
            this.Controls.Add(this.mobjSaveReportButton);
            this.Controls.Add(this.mobjSendReportButton);
            this.Name = "ReportStep";
            this.Controls.SetChildIndex(this.mobjSendReportButton, 0);
            this.Controls.SetChildIndex(this.mobjSaveReportButton, 0);
            this.Controls.SetChildIndex(this.mobjShowReport, 0);
            this.Controls.SetChildIndex(label9, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mobjErrorProvider)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ReportStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the owning wizard form to the base step before building the controls.
        /// </summary>
        public ReportStep(WizardForm objWizardForm)
          : base(objWizardForm)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing is allowed from this step whether or not the report was shown, saved or sent.
        /// </summary>
        public override bool CanDoClose
        {
            get
            {
                return true;
            }
        }

        #region Send/Save/Show report (Step Specfic)

        /// <summary>
        /// Returns true only when the details are valid and a saved report path exists. A cached
        /// path is reused without saving again. If there is no current report, or Save returns
        /// null, the result is false and the cache stays null.
        /// </summary>
        private bool EnsureReport()
        {
            if (EnsureDetails())
            {
                if (mstrReportFile == null)
                {
                    DOMDatabaseReport objReport = this.CurrentReport;
                    if (objReport != null)
                    {
                        mstrReportFile = objReport.Save(this.GetReportDirectory());
                        if (mstrReportFile != null)
                            return true;
                    }
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks all four required fields instead of stopping at the first failure, so each empty
        /// one gets its own error icon. Setting an empty error string clears an earlier icon. A
        /// field that fails keeps whatever value Details already held. With no current report the
        /// result is false and nothing is copied.
        /// </summary>
        private bool EnsureDetails()
        {
            bool blnResult = true;
            DOMDatabaseReport objReport = this.CurrentReport;
            if (objReport != null)
            {
                if (string.IsNullOrEmpty(mobjCompanyTextBox.Text))
                {
                    blnResult = false;
                    mobjErrorProvider.SetError(mobjCompanyTextBox, "Please enter company name.");
                }
                else
                {
                    mobjErrorProvider.SetError(mobjCompanyTextBox, "");
                    objReport.Details.Company = mobjCompanyTextBox.Text;
                }

                if (string.IsNullOrEmpty(mobjFullNameTextBox.Text))
                {
                    blnResult = false;
                    mobjErrorProvider.SetError(mobjFullNameTextBox, "Please enter full name.");
                }
                else
                {
                    mobjErrorProvider.SetError(mobjFullNameTextBox, "");
                    objReport.Details.FullName = mobjFullNameTextBox.Text;
                }

                if (string.IsNullOrEmpty(mobjEmailTextBox.Text))
                {
                    blnResult = false;
                    mobjErrorProvider.SetError(mobjEmailTextBox, "Please enter email.");
                }
                else
                {
                    mobjErrorProvider.SetError(mobjEmailTextBox, "");
                    objReport.Details.Email = mobjEmailTextBox.Text;
                }

                if (string.IsNullOrEmpty(mobjContryCombo.Text))
                {
                    blnResult = false;
                    mobjErrorProvider.SetError(mobjContryCombo, "Please select country.");
                }
                else
                {
                    mobjErrorProvider.SetError(mobjContryCombo, "");
                    objReport.Details.Country = mobjContryCombo.Text;
                }

                // Telephone, application types, position and remarks are optional and are copied
                // even when a required field is missing.
                objReport.Details.Telephone = mobjTelephoneTextBox.Text;
                objReport.Details.ApplicationTypes = GetApplicationTypes();
                objReport.Details.Position = mobjPositionCombo.Text;
                objReport.Details.Remarks = mobjRemarksTextBox.Text;
            }
            else
                blnResult = false;

            return blnResult;
        }

        /// <summary>
        /// Joins the checked items, each followed by "; ". Checking Content Management and Project
        /// Management gives "Content Management; Project Management; " with a trailing separator.
        /// With nothing checked the result is an empty string.
        /// </summary>
        private string GetApplicationTypes()
        {
            StringBuilder objBuilder = new StringBuilder();
            foreach (object objItem in mobjApplicationTypeList.CheckedItems)
            {
                objBuilder.AppendFormat("{0}; ", objItem);
            }
            return objBuilder.ToString();
        }

        protected override void OnActivateStep()
        {
            base.OnActivateStep();
        }

        /// <summary>
        /// The archive sits beside the Report folder in MigrationDataDir, not inside it, so zipping
        /// the folder does not pull in the archive itself.
        /// </summary>
        private string GetReportArchiveFileName()
        {
            return Path.Combine(this.MigrationDataDir, "Report.zip");
        }

        private string GetReportDirectory()
        {
            return Path.Combine(this.MigrationDataDir, "Report");
        }

        /// <summary>
        /// Any exception raised while building the archive or sending the mail is reduced to one
        /// generic message. MailSender is given the migration data folder along with the archive
        /// path.
        /// </summary>
        private void OnSendReportButtonClick(object sender, EventArgs e)
        {
            try
            {
                string strReportArchive = this.GetReportArchive();
                MailSender objMailSender = new MailSender(this.MigrationDataDir);
                objMailSender.SendMail("sales@vendor.example", "Migration Analyzer Report", strReportArchive);
            }
            catch
            {
                MessageBox.Show("Failed to send report.");
            }

        }

        /// <summary>
        /// Returns null when the details are invalid or the report could not be saved. Otherwise it
        /// returns the path of the newly built archive.
        /// </summary>
        private string GetReportArchive()
        {
            if (EnsureReport())
            {
                string strReportArchive = GetReportArchiveFileName();
                // The archive is built again each time from the report as it is now; creating it
                // replaces any archive already at that path.
                ZipArchive objZipFile = ZipArchive.Create(strReportArchive);
                objZipFile.Open();
                objZipFile.AddDirecotory(this.GetReportDirectory());
                objZipFile.Close();
                return strReportArchive;
            }
            return null;
        }

        /// <summary>
        /// When EnsureReport fails nothing opens, and only the error icons set by EnsureDetails
        /// show why.
        /// </summary>
        private void OnShowReportClick(object sender, EventArgs e)
        {
            if (EnsureReport())
            {
                if (mstrReportFile != null)
                {
                    // Opens the saved report with the program associated with its file type;
                    // on Unix through xdg-open, since a shell execute of a document fails there.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", string.Format("\"{0}\"", mstrReportFile));
                    else
                        Process.Start(mstrReportFile);
                    return;
                }
                MessageBox.Show("Could not generate report.");
            }
        }

        /// <summary>
        /// The file dialog opens before any validation. If the details then turn out invalid, the
        /// user's choice is dropped and nothing is written. The copy overwrites an existing file at
        /// the chosen path.
        /// </summary>
        private void OnSaveReportButtonClick(object sender, EventArgs e)
        {
            if (mobjSaveReportDialog.ShowDialog() == DialogResult.OK)
            {
                string strReportArchive = GetReportArchive();
                if (strReportArchive != null)
                {
                    File.Copy(strReportArchive, mobjSaveReportDialog.FileName, true);
                }
            }
        }

        /// <summary>
        /// Dropping the cached path makes the next show, save or send copy the new values into
        /// Details and save the report again. Without this, an older report would be reused.
        /// </summary>
        private void OnDetailsChanged(object sender, EventArgs e)
        {
            mstrReportFile = null;
        }
        #endregion
    }
}
