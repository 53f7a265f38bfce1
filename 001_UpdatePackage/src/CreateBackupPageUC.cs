using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace UpdatePackage
{
    /// <summary>
    /// UserControl to create a backup of the existing LanteRa files
    /// before installing the new ones.
    /// </summary>
    public class CreateBackupPageUC :
        BasePageUC
    {
        #region Declarations
        //---------------------------------------------------
        // constants
        //---------------------------------------------------
        // divider factor for converting bytes to mega bytes
        private const double m_Divider = 1000000.0;

        //---------------------------------------------------
        // public members
        //---------------------------------------------------
        public System.EventHandler NcInstallationDirectoryChanged;

        //---------------------------------------------------
        // private members
        //---------------------------------------------------
        private System.Windows.Forms.Label m_lblCreateBackup;
        private System.Windows.Forms.RadioButton m_radBackupNo;
        private System.Windows.Forms.RadioButton m_radBackupYes;
        private System.Windows.Forms.Label m_lblAboutOptionLabel;
        private System.Windows.Forms.Label m_lblBackupDirectoryLabel;
        private System.Windows.Forms.Label m_lblBackupDirectoryValue;
        private System.Windows.Forms.Label m_lblSpaceNeededLabel;
        private System.Windows.Forms.Label m_lblSpaceAvailableLabel;
        private System.Windows.Forms.Label m_lblSpaceNeededValue;
        private System.Windows.Forms.Label m_lblSpaceAvailableValue;
        private System.Windows.Forms.Label m_lblAboutOptionValue;
        private System.Windows.Forms.ToolTip m_tipBackupDirectoryValue;
        private Double m_SpaceAvailable;
        private Double m_SpaceNeeded;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CreateBackupPageUC()
        {
            ////////////////////////////////////////////////
            //
            // This method is required by the Windows Form Designer.
            //
            // **********************************************
            InitializeComponent();

            // The tool tip and the handler that recalculates the backup information are set up
            // only outside the designer.
            if (!DesignMode)
            {
                // initialize tool tip
                m_tipBackupDirectoryValue = new ToolTip();

                // event handling
                NcInstallationDirectoryChanged +=
                    new EventHandler(CreateBackupPageUC_NcInstallationDirectoryChanged);

                // update member attributes
                m_SpaceAvailable = 0.0;
                m_SpaceNeeded = 0.0;
            }
        }
        #endregion

        #region Overrides of BasePageUC
        /// <summary>
        /// Is called as soon as this UserControl is about to be closed.
        /// </summary>
        /// <returns>"true" if UserControl is allowed to be closed</returns>
        public override bool OnHide()
        {
            // update configuration
            UpdateConfiguration.CreateBackup = this.m_radBackupYes.Checked;

            // The page never blocks leaving it. It only stores the chosen option for the update.
            return true;
        }

        /// <summary>
        /// Is called as soon as this UserControl is shown.
        /// </summary>
        /// <returns>"true" on sucess</returns>
        public override bool OnShown()
        {
            // update wizard buttons
            this.UpdateWizardButtons();

            // The buttons are re-evaluated every time the page is shown, because the space values
            // may have changed while it was hidden.
            return true;
        }

        /// <summary>
        /// Updates all text controls on this page with new language.
        /// </summary>
        public override void UpdateLanguage()
        {
            // Any language other than German falls through to the English texts.
            switch (LocalizationHelper.WizardLanguage)
            {
                case WizardLanguageInfo.German:
                    {
                        m_lblCreateBackup.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strCreateBackup_de;
                        m_radBackupNo.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strNo_de;
                        m_radBackupYes.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strYes_de;
                        m_lblBackupDirectoryLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strBackupDirectory_de;
                        m_lblSpaceNeededLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strSpaceNeeded_de;
                        m_lblSpaceAvailableLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strSpaceAvailable_de;
                        m_lblAboutOptionLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strAboutOption_de;
                    }
                    break;

                case WizardLanguageInfo.English:
                default:
                    {
                        m_lblCreateBackup.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strCreateBackup_en;
                        m_radBackupNo.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strNo_en;
                        m_radBackupYes.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strYes_en;
                        m_lblBackupDirectoryLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strBackupDirectory_en;
                        m_lblSpaceNeededLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strSpaceNeeded_en;
                        m_lblSpaceAvailableLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strSpaceAvailable_en;
                        m_lblAboutOptionLabel.Text =
                            UpdatePackage.Properties.CreateBackupPageResources.strAboutOption_en;
                    }
                    break;
            }

            // update controls with changing language
            UpdateDialogControlsState();
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Determines the size of a local directory on a hard drive.
        /// All subdirectories will be scanned too.
        /// </summary>
        /// <param name="directory">A fully qualified directory name.</param>
        /// <returns>The size of this directory in mega bytes.</returns>
        private double GetDirectorySize(string directory)
        {
            // initialization
            Double retval = 0;

            // retrieve files of all subdirectories
            string[] files =
                Directory.GetFiles(directory, "*.*",
                    SearchOption.AllDirectories);

            // process all files
            foreach (string file in files)
            {
                // add file size
                retval += GetFileSize(file);
            }

            // round number
            retval = System.Math.Round(retval, 3);

            // Each file is rounded before it is added, so many small files can add up to less than
            // their true size. For example, 1000 files of 400 bytes each give 0 instead of 0.4.
            return retval;
        }

        /// <summary>
        /// Determines the size of a file on a hard drive.
        /// </summary>
        /// <param name="fileName">A fully qualified file name.</param>
        /// <returns>The size of this file in mega bytes.</returns>
        private double
        GetFileSize(string fileName)
        {
            // get file size
            FileInfo fi = new FileInfo(fileName);
            // Sizes are in decimal megabytes (1,000,000 bytes), rounded to three places. For
            // example, 2,500,000 bytes gives 2.5, and any file under 500 bytes counts as 0.
            Double retval = fi.Length / m_Divider;

            // round number
            retval = System.Math.Round(retval, 3);

            return retval;
        }

        /// <summary>
        /// Is called to determine if it is allowed to switch to the next page.
        /// </summary>
        /// <returns>"true" if configuration is valid</returns>
        private bool IsConfigurationValid()
        {
            // Choosing "No" is always valid. Only a backup needs a path and enough space.
            if (m_radBackupYes.Checked)
            {
                // we do not like an empty path
                if (0 == UpdateConfiguration.BackupDirectory.Length)
                {
                    return false;
                }
                // backup directory must have enough space available
                if (m_SpaceAvailable < m_SpaceNeeded)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Re-calculates all new label texts, dependant on the current
        /// directory. This block of code is called from multiple places
        /// and is therefore put into this member method.
        /// </summary>
        private void UpdateBackupInfo()
        {
            // no space needed for backup as default, first
            m_SpaceNeeded = 0;

            // old version must be known to build the backup directory name
            if (null == UpdateConfiguration.versionOldNcExe)
            {
                // nothing detected, yet
                return;
            }

            // set backup directory label text
            string strBkUpDir =
                String.Format("{0}.{1}.{2}",
                UpdateConfiguration.versionOldNcExe.Major,
                UpdateConfiguration.versionOldNcExe.Minor,
                UpdateConfiguration.versionOldNcExe.Build
                );

            // append time stamp of wizard start
            strBkUpDir +=
                UpdateConfiguration.dtUpdateWizardWasCalled.
                ToString("_yyyy-MM-dd_HH-mm-ss");
            // The result is UpdateDirectory\prefix\Major.Minor.Build_yyyy-MM-dd_HH-mm-ss. The time
            // is taken from the wizard start rather than the current time, so repeated calls give
            // the same name.
            strBkUpDir =
                Path.Combine(UpdatePackage.Properties.UpdateWizardFormResources.strBackupDirPrefix, strBkUpDir);
            strBkUpDir =
                Path.Combine(UpdateConfiguration.UpdateDirectory, strBkUpDir);
            // IsConfigurationValid relies on this value, so it must be set before the buttons are
            // updated.
            UpdateConfiguration.BackupDirectory = strBkUpDir;

            // shorten path with ellipsis to fit into label
            string strLabelText = string.Copy (strBkUpDir);
            // With ModifyString, MeasureText writes the shortened text into the string it is
            // given. A copy is passed so that strBkUpDir keeps the full path and the comparison
            // below can notice the shortening. The width is one pixel less than the label, and a
            // height of 0 leaves the height unconstrained.
            TextRenderer.MeasureText(
                strLabelText,
                m_lblBackupDirectoryValue.Font,
                new System.Drawing.Size(m_lblBackupDirectoryValue.Width - 1, 0),
                TextFormatFlags.ModifyString | TextFormatFlags.PathEllipsis);

            // set path shortened
            m_lblBackupDirectoryValue.Text = strLabelText;

            // set tool tip if not equal
            if (strBkUpDir != strLabelText)
            {
                // The full path is shown as a tool tip only when the label text was shortened.
                m_tipBackupDirectoryValue.SetToolTip(
                    m_lblBackupDirectoryValue, strBkUpDir);
            }
            else
            {
                // RemoveAll clears every tool tip of this ToolTip instance. Only the directory
                // label uses it.
                m_tipBackupDirectoryValue.RemoveAll();
            }

            // update space available label text
            if (0 < UpdateConfiguration.BackupDirectory.Length)
            {
                // Only the drive of the path matters here, so the backup folder does not have to
                // exist yet. The free space is rounded to whole megabytes with Math.Round's
                // default to-even rule, so 2.5 gives 2.
                System.IO.DriveInfo driveInfo =
                    new System.IO.DriveInfo(UpdateConfiguration.BackupDirectory);
                m_SpaceAvailable =
                    System.Math.Round(driveInfo.AvailableFreeSpace / m_Divider);
                m_lblSpaceAvailableValue.Text =
                    string.Format("{0} MB", m_SpaceAvailable);
            }

            // update space needed label text
            Double megaBytesNeeded = 0;
            // Both file lists are cleared on every call, so a recalculation does not add entries
            // twice.
            UpdateConfiguration.alFilesToBackupFromNcInstallDir.Clear();
            // backup samples path always must be excluded
            ArrayList alBackupDirectories = new ArrayList();
            // Everything below UpdateDirectory\prefix is left out, so earlier backups are not
            // copied into the new one.
            string strExcludePath = Path.Combine(
                 UpdateConfiguration.UpdateDirectory,
                 UpdatePackage.Properties.UpdateWizardFormResources.strBackupDirPrefix);
            //  always include the update directory itself
            alBackupDirectories.Add(UpdateConfiguration.UpdateDirectory);
            string[] strDirectories = Directory.GetDirectories(
                UpdateConfiguration.UpdateDirectory, "*.*",
                System.IO.SearchOption.AllDirectories);
            foreach (string theDir in strDirectories)
            {
                // This is a plain text prefix test on the full path.
                if (!theDir.StartsWith (strExcludePath))
                    alBackupDirectories.Add (theDir);
            }

            string[] strFiles = null;
            foreach (string theDir in alBackupDirectories)
            {
                // Only the files directly in each directory are taken. Subdirectories are handled
                // through their own entries in alBackupDirectories, because the scan used
                // AllDirectories.
                strFiles = Directory.GetFiles(theDir);
                // A directory with no entries at all is listed itself so that it is recreated. A
                // directory holding only subdirectories adds nothing of its own.
                if (0 == System.IO.Directory.GetFileSystemEntries(theDir).Length)
                    // backup empty directories too
                    UpdateConfiguration.alFilesToBackupFromNcInstallDir.Add(theDir);
                else
                {
                    foreach (string theFile in strFiles)
                        UpdateConfiguration.alFilesToBackupFromNcInstallDir.Add(theFile);
                }
            }

            // sort files ascending
            UpdateConfiguration.alFilesToBackupFromNcInstallDir.Sort();

            // determine consuming space within LanteRa installation directory
            foreach (string strEntry in UpdateConfiguration.alFilesToBackupFromNcInstallDir)
            {
                // is a file ?
                if (File.Exists(strEntry))
                {
                    // The sum is in megabytes, as GetFileSize and GetDirectorySize return.
                    megaBytesNeeded += GetFileSize(strEntry);
                }
                else if (Directory.Exists(strEntry))
                {
                    // Directories reach this list only when they are empty, so this normally adds
                    // 0.
                    megaBytesNeeded += GetDirectorySize(strEntry);
                }
            }

            // reset
            UpdateConfiguration.alFilesToBackupFromNcConfigDir.Clear();
            // determine consuming space for all user's profile
            // configuration files of LanteRa
            string strAllUsersAppProfileDir = Globals.m_AllUsersProfileDir;
            // If the profile directory is missing, the configuration list stays empty and adds no
            // space.
            if (Directory.Exists(strAllUsersAppProfileDir))
            {
                // The resource name is used as a search pattern and is matched at any depth below
                // the profile directory.
                string[] dirs =
                    Directory.GetDirectories(strAllUsersAppProfileDir,
                        UpdatePackage.Properties.UpdateWizardFormResources.strDefaultNcConfigurationDirName,
                        SearchOption.AllDirectories);

                // especially default NC one
                foreach (string dir in dirs)
                {
                    // Only *.CFGX files directly inside each matching directory are backed up.
                    string[] files = Directory.GetFiles(dir, "*.CFGX");
                    // The emptiness test counts all entries, not only *.CFGX files. A directory
                    // holding other files but no *.CFGX adds nothing.
                    if (0 == System.IO.Directory.GetFileSystemEntries(dir).Length)
                        // backup empty directories too
                        UpdateConfiguration.alFilesToBackupFromNcConfigDir.Add(dir);
                    else
                    {
                        foreach (string file in files)
                            UpdateConfiguration.alFilesToBackupFromNcConfigDir.Add(file);
                    }
                }

                UpdateConfiguration.alFilesToBackupFromNcConfigDir.Sort();

                // determine consuming space within LanteRa configuration
                // directory
                foreach (string strEntry in
                UpdateConfiguration.alFilesToBackupFromNcConfigDir)
                {
                    // is a file ?
                    if (File.Exists(strEntry))
                    {
                        megaBytesNeeded += GetFileSize(strEntry);
                    }
                    else if (Directory.Exists(strEntry))
                    {
                        megaBytesNeeded += GetDirectorySize(strEntry);
                    }
                }
            }

            // update value
            m_SpaceNeeded =
                System.Math.Round(megaBytesNeeded, 0);
            // This test uses the unrounded sum, while m_SpaceNeeded is rounded. For example, 0.6
            // MB shows the "about one MB" text and still stores 1, while 0.4 stores 0.
            if (1 > megaBytesNeeded)
            {
                switch (LocalizationHelper.WizardLanguage)
                {
                    case WizardLanguageInfo.German:
                        {
                            m_lblSpaceNeededValue.Text =
                                UpdatePackage.Properties.CreateBackupPageResources.strAboutOneMB_de;
                        }
                        break;

                    case WizardLanguageInfo.English:
                    default:
                        {
                            m_lblSpaceNeededValue.Text =
                                UpdatePackage.Properties.CreateBackupPageResources.strAboutOneMB_en;
                        }
                        break;
                }
            }
            else
            {
                m_lblSpaceNeededValue.Text =
                    string.Format("{0} MB", m_SpaceNeeded);
            }
        }

        /// <summary>
        /// Enables or disables some page controls as a result of certain
        /// settings.
        /// </summary>
        private void UpdateDialogControlsState()
        {
            // update option description
            string strValue = string.Empty;
            if (m_radBackupYes.Checked)
            {
                switch (LocalizationHelper.WizardLanguage)
                {
                    case WizardLanguageInfo.German:
                        {
                            strValue =
                                UpdatePackage.Properties.CreateBackupPageResources.strBackupYes_de;
                        }
                        break;

                    case WizardLanguageInfo.English:
                    default:
                        {
                            strValue =
                                UpdatePackage.Properties.CreateBackupPageResources.strBackupYes_en;
                        }
                        break;
                }
            }
            else
            {
                switch (LocalizationHelper.WizardLanguage)
                {
                    case WizardLanguageInfo.German:
                        {
                            strValue =
                                UpdatePackage.Properties.CreateBackupPageResources.strBackupNo_de;
                        }
                        break;

                    case WizardLanguageInfo.English:
                    default:
                        {
                            strValue =
                                UpdatePackage.Properties.CreateBackupPageResources.strBackupNo_en;
                        }
                        break;
                }
            }

            // update respective radio button label
            m_lblAboutOptionValue.Text = strValue;

            // backup information is only enabled, if a backup is to be created
            m_lblBackupDirectoryLabel.Enabled = m_radBackupYes.Checked;
            m_lblBackupDirectoryValue.Enabled = m_radBackupYes.Checked;
            m_lblSpaceNeededLabel.Enabled = m_radBackupYes.Checked;
            m_lblSpaceNeededValue.Enabled = m_radBackupYes.Checked;
            m_lblSpaceAvailableLabel.Enabled = m_radBackupYes.Checked;
            m_lblSpaceAvailableValue.Enabled = m_radBackupYes.Checked;
        }

        /// <summary>
        /// Checks all controls settings on this page and disables or enables
        /// buttons at wizard form accordingly.
        /// </summary>
        private void UpdateWizardButtons()
        {
            // Only Next depends on validity. Back and Cancel stay available.
            if (IsConfigurationValid())
            {
                SetWizardButtons(WizardButtonsInfo.BackNextCancel);
            }
            else
            {
                SetWizardButtons(WizardButtonsInfo.BackNextDisabledCancel);
            }
        }
        #endregion

        #region Event Handling operations
        /// <summary>
        /// Is called as soon as this UserControl is loaded.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event data</param>
        private void
        CreateBackupPageUC_Load(object sender, EventArgs e)
        {
            // update dialog controls
            this.UpdateDialogControlsState();
        }

        /// <summary>
        /// Is called as soon as the installation directory has been changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event data</param>
        private void
        CreateBackupPageUC_NcInstallationDirectoryChanged(object sender, EventArgs e)
        {
            // update backup information
            this.UpdateBackupInfo();
        }
        #endregion

        #region User Interface
        /// <summary>
        /// Is called as soon as options have been changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event data</param>
        private void m_radBackupNo_CheckedChanged(object sender, EventArgs e)
        {
            // When the selection changes, both radio buttons raise CheckedChanged. The Checked
            // guard makes the update run once, from the button that became checked.
            if (m_radBackupNo.Checked)
            {
                // update text boxes
                UpdateDialogControlsState();

                // update wizard buttons
                UpdateWizardButtons();
            }
        }

        /// <summary>
        /// Is called as soon as options have been changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event data</param>
        private void m_radBackupYes_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radBackupYes.Checked)
            {
                // update text boxes
                UpdateDialogControlsState();

                // update wizard buttons
                UpdateWizardButtons();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblCreateBackup = new System.Windows.Forms.Label();
            this.m_radBackupNo = new System.Windows.Forms.RadioButton();
            this.m_radBackupYes = new System.Windows.Forms.RadioButton();
            this.m_lblAboutOptionLabel = new System.Windows.Forms.Label();
            this.m_lblBackupDirectoryLabel = new System.Windows.Forms.Label();
            this.m_lblBackupDirectoryValue = new System.Windows.Forms.Label();
            this.m_lblSpaceNeededLabel = new System.Windows.Forms.Label();
            this.m_lblSpaceAvailableLabel = new System.Windows.Forms.Label();
            this.m_lblSpaceNeededValue = new System.Windows.Forms.Label();
            this.m_lblSpaceAvailableValue = new System.Windows.Forms.Label();
            this.m_lblAboutOptionValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lblCreateBackup
            // 
            this.m_lblCreateBackup.AutoSize = true;
            this.m_lblCreateBackup.Font = new System.Drawing.Font("Segoe UI", 9.75F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCreateBackup.Location = new System.Drawing.Point(25, 33);
            this.m_lblCreateBackup.Name = "m_lblCreateBackup";
            this.m_lblCreateBackup.Size = new System.Drawing.Size(208, 17);
            this.m_lblCreateBackup.TabIndex = 0;
            this.m_lblCreateBackup.Text = "Create a backup before updating?";
            // 
            // m_radBackupNo
            // 
            this.m_radBackupNo.AutoSize = true;
            this.m_radBackupNo.Location = new System.Drawing.Point(30, 58);
            this.m_radBackupNo.Name = "m_radBackupNo";
            this.m_radBackupNo.Size = new System.Drawing.Size(40, 17);
            this.m_radBackupNo.TabIndex = 1;
            this.m_radBackupNo.Text = "N&o";
            this.m_radBackupNo.UseVisualStyleBackColor = true;
            this.m_radBackupNo.CheckedChanged += new
                System.EventHandler(this.m_radBackupNo_CheckedChanged);
            // 
            // m_radBackupYes
            // 
            this.m_radBackupYes.AutoSize = true;
            this.m_radBackupYes.Checked = true;
            this.m_radBackupYes.Location = new System.Drawing.Point(30, 81);
            this.m_radBackupYes.Name = "m_radBackupYes";
            this.m_radBackupYes.Size = new System.Drawing.Size(41, 17);
            this.m_radBackupYes.TabIndex = 2;
            this.m_radBackupYes.TabStop = true;
            this.m_radBackupYes.Text = "&Yes";
            this.m_radBackupYes.UseVisualStyleBackColor = true;
            this.m_radBackupYes.CheckedChanged += new
                System.EventHandler(this.m_radBackupYes_CheckedChanged);
            // 
            // m_lblAboutOptionLabel
            // 
            this.m_lblAboutOptionLabel.AutoSize = true;
            this.m_lblAboutOptionLabel.Location = new System.Drawing.Point(26, 183);
            this.m_lblAboutOptionLabel.Name = "m_lblAboutOptionLabel";
            this.m_lblAboutOptionLabel.Size = new System.Drawing.Size(140, 13);
            this.m_lblAboutOptionLabel.TabIndex = 9;
            this.m_lblAboutOptionLabel.Text = "About the chosen option:";
            // 
            // m_lblBackupDirectoryLabel
            // 
            this.m_lblBackupDirectoryLabel.AutoSize = true;
            this.m_lblBackupDirectoryLabel.Location = new System.Drawing.Point(45, 107);
            this.m_lblBackupDirectoryLabel.Name = "m_lblBackupDirectoryLabel";
            this.m_lblBackupDirectoryLabel.Size = new System.Drawing.Size(96, 13);
            this.m_lblBackupDirectoryLabel.TabIndex = 3;
            this.m_lblBackupDirectoryLabel.Text = "Backup directory:";
            // 
            // m_lblBackupDirectoryValue
            // 
            this.m_lblBackupDirectoryValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBackupDirectoryValue.Location = new System.Drawing.Point(179, 107);
            this.m_lblBackupDirectoryValue.Name = "m_lblBackupDirectoryValue";
            this.m_lblBackupDirectoryValue.Size = new System.Drawing.Size(425, 20);
            this.m_lblBackupDirectoryValue.TabIndex = 4;
            // 
            // m_lblSpaceNeededLabel
            // 
            this.m_lblSpaceNeededLabel.AutoSize = true;
            this.m_lblSpaceNeededLabel.Location = new System.Drawing.Point(45, 127);
            this.m_lblSpaceNeededLabel.Name = "m_lblSpaceNeededLabel";
            this.m_lblSpaceNeededLabel.Size = new System.Drawing.Size(82, 13);
            this.m_lblSpaceNeededLabel.TabIndex = 5;
            this.m_lblSpaceNeededLabel.Text = "Space needed:";
            // 
            // m_lblSpaceAvailableLabel
            // 
            this.m_lblSpaceAvailableLabel.AutoSize = true;
            this.m_lblSpaceAvailableLabel.Location = new System.Drawing.Point(45, 147);
            this.m_lblSpaceAvailableLabel.Name = "m_lblSpaceAvailableLabel";
            this.m_lblSpaceAvailableLabel.Size = new System.Drawing.Size(88, 13);
            this.m_lblSpaceAvailableLabel.TabIndex = 7;
            this.m_lblSpaceAvailableLabel.Text = "Space available:";
            // 
            // m_lblSpaceNeededValue
            // 
            this.m_lblSpaceNeededValue.AutoSize = true;
            this.m_lblSpaceNeededValue.Location = new System.Drawing.Point(179, 127);
            this.m_lblSpaceNeededValue.Name = "m_lblSpaceNeededValue";
            this.m_lblSpaceNeededValue.Size = new System.Drawing.Size(33, 13);
            this.m_lblSpaceNeededValue.TabIndex = 6;
            this.m_lblSpaceNeededValue.Text = "0 MB";
            // 
            // m_lblSpaceAvailableValue
            // 
            this.m_lblSpaceAvailableValue.AutoSize = true;
            this.m_lblSpaceAvailableValue.Location = new System.Drawing.Point(179, 147);
            this.m_lblSpaceAvailableValue.Name = "m_lblSpaceAvailableValue";
            this.m_lblSpaceAvailableValue.Size = new System.Drawing.Size(33, 13);
            this.m_lblSpaceAvailableValue.TabIndex = 8;
            this.m_lblSpaceAvailableValue.Text = "0 MB";
            // 
            // m_lblAboutOptionValue
            // 
            this.m_lblAboutOptionValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAboutOptionValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblAboutOptionValue.Location = new System.Drawing.Point(27, 200);
            this.m_lblAboutOptionValue.Name = "m_lblAboutOptionValue";
            this.m_lblAboutOptionValue.Size = new System.Drawing.Size(577, 68);
            this.m_lblAboutOptionValue.TabIndex = 10;
            // 
            // CreateBackupPageUC
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_lblAboutOptionValue);
            this.Controls.Add(this.m_lblSpaceAvailableValue);
            this.Controls.Add(this.m_lblSpaceNeededValue);
            this.Controls.Add(this.m_lblSpaceAvailableLabel);
            this.Controls.Add(this.m_lblSpaceNeededLabel);
            this.Controls.Add(this.m_lblBackupDirectoryValue);
            this.Controls.Add(this.m_lblBackupDirectoryLabel);
            this.Controls.Add(this.m_lblAboutOptionLabel);
            this.Controls.Add(this.m_lblCreateBackup);
            this.Controls.Add(this.m_radBackupNo);
            this.Controls.Add(this.m_radBackupYes);
            this.Name = "CreateBackupPageUC";
            this.Size = new System.Drawing.Size(640, 300);
            this.Load += new System.EventHandler(this.CreateBackupPageUC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
