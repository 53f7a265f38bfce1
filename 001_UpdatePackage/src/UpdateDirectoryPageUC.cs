using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using UpdatePackage.Properties;
using System.Text.RegularExpressions;

namespace UpdatePackage
{
  /// <summary>
  /// First page of the wizard to specify the destination directory for the update procedure
  /// </summary>
  public class UpdateDirectoryPageUC : BasePageUC
  {
    /// <summary>
    /// This event is raised whenever the NC installation directory has changed
    /// </summary>
    public EventHandler NcInstallationDirectoryChanged;
    /// <summary>
    /// File version information about the NCExe file in the destination directory; this helper
    /// variable is needed for verification purposes only. The data from this variable will be copied
    /// into the update configuration object
    /// </summary>
    FileVersionInfo m_fviNcExe = null;
    /// <summary>
    /// Regular expression object for version numbers from the different configuration files
    /// </summary>
    Regex m_RegExVersionNumber;

    private Label m_lblSelectDirectory;
    private Button m_btnBrowse;
    private Label m_lblCurrentVersionLabel;
    private Label m_lblCurrentVersionVersion;
    private Label m_lblCurrentVersionDate;
    private Label m_lblUpdateVersionLabel;
    private Label m_lblUpdateVersionVersion;
    private Label m_lblUpdateVersionDate;
    private Label m_lblDirectoryLabel;
    private FolderBrowserDialog m_FolderBrowserDialog;
    private PictureBox m_picError;
    private Label m_lblError;
    private TextBox m_txtDirectoryValue;

    /// <summary>
    /// Required designer variable
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Constructor of the page
    /// </summary>
    public UpdateDirectoryPageUC()
    {
      // The controls must exist before the error image is assigned to them below.
      InitializeComponent();

      // In design mode we must avoid references to resources because resources are 
      // not available in design mode. Otherwise come error messages.
      if (false == DesignMode)
      {
        // Load wizard icons
        m_picError.Image = UpdateWizardFormResources.EventResultNokEnabled32;
        // Initalize variables
        m_RegExVersionNumber = new Regex(@"[0-9]+[.][0-9]+[.][0-9]+([.][0-9]+)?");
      }
    }

    /// <summary>
    /// Event handler for the "OnLoad" event
    /// </summary>
    private void UpdateDirectoryPageUC_Load(object sender, EventArgs e)
    {
      // Update version
      string strVersion = m_RegExVersionNumber.Match(UpdateConfiguration.UpdateVersion).Value;
      m_lblUpdateVersionVersion.Text = strVersion;
      // Update date
      m_lblUpdateVersionDate.Text = UpdateConfiguration.UpdateDate;

      // Preselect the default installation directory if it exists on the machine
      // The path is made absolute: where the Program Files folder is empty (Mono), the folder lies
      // below the working folder, and the backup page reads its drive's free space from it.
      string strInstallationDirectory = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "LanteRa 6.1"));
      // The dialog starts at the default path even if that directory does not exist.
      m_FolderBrowserDialog.SelectedPath = strInstallationDirectory;
      if (true == Directory.Exists(strInstallationDirectory))
      {
        // UpdateDirectory ends with a separator, while Tag keeps the path without it.
        UpdateConfiguration.UpdateDirectory = strInstallationDirectory + Path.DirectorySeparatorChar;
        // Fill in text box with default folder
        m_txtDirectoryValue.Tag = strInstallationDirectory;
        // MeasureText with ModifyString rewrites the string it is given in place, so it works on a
        // copy and leaves UpdateConfiguration.UpdateDirectory untouched.
        string strShortenedPath = string.Copy(UpdateConfiguration.UpdateDirectory);
        // The shortened path only has to fit inside the box, one pixel narrower than it. Tag keeps
        // the full path and Text shows the shortened one.
        TextRenderer.MeasureText(strShortenedPath, m_txtDirectoryValue.Font, new System.Drawing.Size(m_txtDirectoryValue.Width - 1, 0), TextFormatFlags.ModifyString | TextFormatFlags.PathEllipsis);
        m_txtDirectoryValue.Text = strShortenedPath;
        UpdateFileVersionInfo(false);

        // Subscribers are notified only when the default directory exists on this machine.
        NcInstallationDirectoryChanged.Invoke(null, null);
      }

      // Update the wizard navigation buttons
      UpdateWizardButtons();
    }

    /// <summary>
    /// Called when the page is hidden
    /// </summary>
    /// <returns>true if the page may be hidden</returns>
    public override bool OnHide()
    {
      return true;
    }

    /// <summary>
    /// Called when the page is shown
    /// </summary>
    /// <returns>true if the page may be shown</returns>
    public override bool OnShown()
    {
      // The directory may have changed while the page was hidden, so Next is re-evaluated each
      // time the page is shown.
      UpdateWizardButtons();
      // Focus the browse button if no directory has been selected yet
      if (0 == m_txtDirectoryValue.Text.Length)
        m_btnBrowse.Select();
      return true;
    }

    /// <summary>
    /// Sets the page's content language based on the "LocalizationHelper.WizardLanguage" property
    /// </summary>
    public override void UpdateLanguage()
    {
      switch (LocalizationHelper.WizardLanguage)
      {
        case WizardLanguageInfo.German:
          m_lblSelectDirectory.Text = UpdateDirectoryPageResources.strSelectDirectory_de;
          m_lblDirectoryLabel.Text = UpdateDirectoryPageResources.strDirectoryLabel_de;
          m_btnBrowse.Text = UpdateDirectoryPageResources.strBrowse_de;
          m_lblCurrentVersionLabel.Text = UpdateDirectoryPageResources.strCurrentVersionLabel_de;
          m_lblUpdateVersionLabel.Text = UpdateDirectoryPageResources.strUpdateVersionLabel_de;
          // IsConfigurationValid overwrites this text with a formatted message whenever it gets
          // past the file checks.
          m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateNotForSelectedVersion_de, UpdateConfiguration.MinimumVersion);
          m_FolderBrowserDialog.Description = UpdateDirectoryPageResources.strSelectDirectory_de;
          break;
        default:
          m_lblSelectDirectory.Text = UpdateDirectoryPageResources.strSelectDirectory_en;
          m_lblDirectoryLabel.Text = UpdateDirectoryPageResources.strDirectoryLabel_en;
          m_btnBrowse.Text = UpdateDirectoryPageResources.strBrowse_en;
          m_lblCurrentVersionLabel.Text = UpdateDirectoryPageResources.strCurrentVersionLabel_en;
          m_lblUpdateVersionLabel.Text = UpdateDirectoryPageResources.strUpdateVersionLabel_en;
          m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateNotForSelectedVersion_en, UpdateConfiguration.MinimumVersion);
          m_FolderBrowserDialog.Description = UpdateDirectoryPageResources.strSelectDirectory_en;
          break;
      }// switch
    }

    /// <summary>
    /// This method verifies the configuration depending on version information read from the 
    /// selected directory (m_fviNcExe and m_RegExVersionNumber).
    /// </summary>
    /// <returns>true if configuration is valid</returns>
    private bool IsConfigurationValid()
    {
      int MajorPart, MinorPart, BuildPart;
      // The full path is read from Tag, because Text may hold a shortened path.
      bool directorySelected = (null != m_txtDirectoryValue.Tag) && (0 < ((string)m_txtDirectoryValue.Tag).Length);
      if (false == directorySelected)
      {
        switch (LocalizationHelper.WizardLanguage)
        {
          case WizardLanguageInfo.German:
            m_lblError.Text = UpdateDirectoryPageResources.strNoDestinationDirDefined_de;
            m_picError.Visible = true;
            m_lblError.Visible = true;
            break;
          default:
            m_lblError.Text = UpdateDirectoryPageResources.strNoDestinationDirDefined_en;
            m_picError.Visible = true;
            m_lblError.Visible = true;
            break;
        }//switch
        return false;
      }
      else if (false == File.Exists(Path.Combine((string)m_txtDirectoryValue.Tag, "DorroLin.exe")))
      {
        switch (LocalizationHelper.WizardLanguage)
        {
          case WizardLanguageInfo.German:
            m_lblError.Text = UpdateDirectoryPageResources.strNoNcExeFileFound_de;
            m_picError.Visible = true;
            m_lblError.Visible = true;
            break;
          default:
            m_lblError.Text = UpdateDirectoryPageResources.strNoNcExeFileFound_en;
            m_picError.Visible = true;
            m_lblError.Visible = true;
            break;
        }//switch
        return false;
      }

      // No version information available, configuration is not valid
      if (null == m_fviNcExe)
        return false;

      // This is the default error text for every failure below. Only the "older" branch replaces
      // it.
      switch (LocalizationHelper.WizardLanguage)
      {
        case WizardLanguageInfo.German:
          m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateNotForSelectedVersion_de, UpdateConfiguration.MinimumVersion);
          break;
        default:
          m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateNotForSelectedVersion_en, UpdateConfiguration.MinimumVersion);
          break;
      }//switch

      // The checks below compare product version parts, while the major-mismatch message uses file
      // version parts.
      MajorPart = m_fviNcExe.ProductMajorPart;
      MinorPart = m_fviNcExe.ProductMinorPart;
      BuildPart = m_fviNcExe.ProductBuildPart;

      // Update version
      string strVersion = m_RegExVersionNumber.Match(UpdateConfiguration.UpdateVersion).Value;
      // The pattern needs three or four dotted numbers, for example "6.1.7" out of a longer text.
      // If nothing matches, Version cannot parse the result and throws.
      Version updateVersion = new Version(strVersion);

      // Both major versions must be identical
      if (updateVersion.Major != MajorPart)
      {
        // Check different version when major version number differ
        if (updateVersion < new Version(m_fviNcExe.FileMajorPart, m_fviNcExe.FileMinorPart, m_fviNcExe.FileBuildPart))
        {
          switch (LocalizationHelper.WizardLanguage)
          {
            case WizardLanguageInfo.German:
              m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateOlderThanSelectedVersion_de, UpdateConfiguration.MinimumVersion);
              break;
            default:
              m_lblError.Text = string.Format(UpdateDirectoryPageResources.strUpdateOlderThanSelectedVersion_en, UpdateConfiguration.MinimumVersion);
              break;
          }//switch
        }
        m_picError.Visible = true;
        m_lblError.Visible = true;
        return false;
      }
      // Minor version of NC installation must be less or equal the update version
      else if (updateVersion.Minor < MinorPart)
      {
        m_picError.Visible = true;
        m_lblError.Visible = true;
        return false;
      }
      // The installed version must not be older than the minimum version. With a minimum of
      // 6.1.4, an installed 6.1.3 fails here and an installed 6.2.0 passes.
      string strMinimumVersion = m_RegExVersionNumber.Match(UpdateConfiguration.MinimumVersion).Value;
      Version minimumVersion = new Version(strMinimumVersion);
      Version installedVersion = new Version(MajorPart, MinorPart, BuildPart);
      if(installedVersion < new Version(minimumVersion.Major, minimumVersion.Minor, minimumVersion.Build))
      {
        m_picError.Visible = true;
        m_lblError.Visible = true;
        return false;
      }
      // Version of NC installation must be less or equal the update version
      else if (updateVersion < installedVersion)
      {
        m_picError.Visible = true;
        m_lblError.Visible = true;
        return false;
      }
      else
      {
        // The error icon and label are hidden only when every check passes.
        m_picError.Visible = false;
        m_lblError.Visible = false;
      }
      return true;

    }

    /// <summary>
    /// This method updates the content of "m_fviNcExe" with new data from the new file path. 
    /// It also saves some of the version information in the update configuration for later use.
    /// </summary>
    /// <param name="showErrors">True if errors should be reported in a message box</param>
    private bool UpdateFileVersionInfo(bool showErrors)
    {
      // Cleared first so that any failure below leaves no version info from a previous directory.
      m_fviNcExe = null;
      string strPathToFile = Path.Combine(UpdateConfiguration.UpdateDirectory, "DorroLin.exe");
      if (false == File.Exists(strPathToFile))
      {
        if (true == showErrors)
        {
          string strMessage;
          switch (LocalizationHelper.WizardLanguage)
          {
            case WizardLanguageInfo.German:
              strMessage = UpdateDirectoryPageResources.strNoDestinationDirDefined_de;
              break;
            default:
              strMessage = UpdateDirectoryPageResources.strNoDestinationDirDefined_en;
              break;
          }//switch
          MessageBox.Show(strMessage, Program.MsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // The placeholders are restored so that no version from a previous directory stays
        // visible.
        m_lblCurrentVersionVersion.Text = "- - -";
        m_lblCurrentVersionDate.Text = "- - -";
        return false;
      }

      try
      {
        m_fviNcExe = FileVersionInfo.GetVersionInfo(strPathToFile);
        m_lblCurrentVersionVersion.Text = string.Format("{0}.{1}.{2}", m_fviNcExe.ProductMajorPart, m_fviNcExe.ProductMinorPart, m_fviNcExe.ProductBuildPart);
        m_lblCurrentVersionDate.Text = File.GetLastWriteTime(strPathToFile).ToString("yyyy-MM-dd");
        // Only the product major, minor and build parts are kept for later use.
        UpdateConfiguration.versionOldNcExe = new Version(m_fviNcExe.ProductMajorPart, m_fviNcExe.ProductMinorPart, m_fviNcExe.ProductBuildPart);
      }
      catch (Exception ex)
      {
        // Without showErrors the exception is swallowed and the method returns true. If
        // GetVersionInfo threw, m_fviNcExe stays null, so IsConfigurationValid still rejects the
        // directory.
        if (true == showErrors)
        {
          MessageBox.Show(ex.Message, Program.MsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
      }
      return true;
    }


    /// <summary>
    /// This method updates the visual state of the navigation buttons depending on the current configuration. The
    /// configuration includes getting the destination directory using a FolderBrowserDialog and reading version
    /// information from a file in this directory
    /// </summary>
    private void UpdateWizardButtons()
    {
      if (true == IsConfigurationValid())
        SetWizardButtons(WizardButtonsInfo.BackNextCancel);
      else
        SetWizardButtons(WizardButtonsInfo.BackNextDisabledCancel);
    }

    /// <summary>
    /// Event handler for the "BrowseButton.Click" event
    /// </summary>
    private void m_btnBrowse_Click(object sender, EventArgs e)
    {
      // The dialog opens at the directory currently configured.
      m_FolderBrowserDialog.SelectedPath = UpdateConfiguration.UpdateDirectory;
      if (DialogResult.OK == m_FolderBrowserDialog.ShowDialog())
      {
        if (UpdateConfiguration.UpdateDirectory != m_FolderBrowserDialog.SelectedPath)
        {
          // The trailing separator keeps UpdateDirectory in the same form that the Load handler
          // stores.
          if (false == m_FolderBrowserDialog.SelectedPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            m_FolderBrowserDialog.SelectedPath = m_FolderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar;

          UpdateConfiguration.UpdateDirectory = m_FolderBrowserDialog.SelectedPath;
          m_txtDirectoryValue.Tag = UpdateConfiguration.UpdateDirectory;
          // MeasureText with ModifyString rewrites the string in place, so the copy keeps the
          // stored directory whole.
          string strShortenedPath = string.Copy(UpdateConfiguration.UpdateDirectory);
          TextRenderer.MeasureText(strShortenedPath, m_txtDirectoryValue.Font, new System.Drawing.Size(m_txtDirectoryValue.Width - 1, 0), TextFormatFlags.ModifyString | TextFormatFlags.PathEllipsis);
          m_txtDirectoryValue.Text = strShortenedPath;
          bool updateSuccess = UpdateFileVersionInfo(true);
          // Subscribers are told about the new directory only when its version info could be read.
          if (true == updateSuccess)
            NcInstallationDirectoryChanged.Invoke(null, null);
        }
        // This also runs when the same folder was picked again, so the buttons and focus are
        // refreshed either way.
        UpdateWizardButtons();
        // Pass focus to the next control to highlight the next navigation button
        ParentForm.SelectNextControl(m_btnBrowse, true, true, true, true);
        // This moves focus one more control on from wherever the first call left it.
        ParentForm.SelectNextControl(ParentForm.ActiveControl, true, true, true, true);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support
    /// </summary>
    private void InitializeComponent()
    {
      this.m_lblSelectDirectory = new System.Windows.Forms.Label();
      this.m_btnBrowse = new System.Windows.Forms.Button();
      this.m_lblCurrentVersionLabel = new System.Windows.Forms.Label();
      this.m_lblCurrentVersionVersion = new System.Windows.Forms.Label();
      this.m_lblCurrentVersionDate = new System.Windows.Forms.Label();
      this.m_lblUpdateVersionLabel = new System.Windows.Forms.Label();
      this.m_lblUpdateVersionVersion = new System.Windows.Forms.Label();
      this.m_lblUpdateVersionDate = new System.Windows.Forms.Label();
      this.m_lblDirectoryLabel = new System.Windows.Forms.Label();
      this.m_FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.m_picError = new System.Windows.Forms.PictureBox();
      this.m_lblError = new System.Windows.Forms.Label();
      this.m_txtDirectoryValue = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this.m_picError)).BeginInit();
      this.SuspendLayout();
      // 
      // m_lblSelectDirectory
      // 
      this.m_lblSelectDirectory.AutoSize = true;
      this.m_lblSelectDirectory.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.m_lblSelectDirectory.Location = new System.Drawing.Point(25, 33);
      this.m_lblSelectDirectory.Name = "m_lblSelectDirectory";
      this.m_lblSelectDirectory.Size = new System.Drawing.Size(365, 17);
      this.m_lblSelectDirectory.TabIndex = 0;
      this.m_lblSelectDirectory.Text = "Please select the LanteRa installation you want to update.";
      // 
      // m_btnBrowse
      // 
      this.m_btnBrowse.BackColor = System.Drawing.Color.WhiteSmoke;
      this.m_btnBrowse.ForeColor = System.Drawing.Color.Black;
      this.m_btnBrowse.Location = new System.Drawing.Point(478, 85);
      this.m_btnBrowse.Name = "m_btnBrowse";
      this.m_btnBrowse.Size = new System.Drawing.Size(100, 25);
      this.m_btnBrowse.TabIndex = 3;
      this.m_btnBrowse.Text = "B&rowse...";
      this.m_btnBrowse.UseVisualStyleBackColor = false;
      this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
      // 
      // m_lblCurrentVersionLabel
      // 
      this.m_lblCurrentVersionLabel.AutoSize = true;
      this.m_lblCurrentVersionLabel.Location = new System.Drawing.Point(28, 130);
      this.m_lblCurrentVersionLabel.Name = "m_lblCurrentVersionLabel";
      this.m_lblCurrentVersionLabel.Size = new System.Drawing.Size(89, 13);
      this.m_lblCurrentVersionLabel.TabIndex = 4;
      this.m_lblCurrentVersionLabel.Text = "Current version:";
      // 
      // m_lblCurrentVersionVersion
      // 
      this.m_lblCurrentVersionVersion.AutoSize = true;
      this.m_lblCurrentVersionVersion.Location = new System.Drawing.Point(505, 130);
      this.m_lblCurrentVersionVersion.Name = "m_lblCurrentVersionVersion";
      this.m_lblCurrentVersionVersion.Size = new System.Drawing.Size(25, 13);
      this.m_lblCurrentVersionVersion.TabIndex = 5;
      this.m_lblCurrentVersionVersion.Text = "- - -";
      // 
      // m_lblCurrentVersionDate
      // 
      this.m_lblCurrentVersionDate.AutoSize = true;
      this.m_lblCurrentVersionDate.Location = new System.Drawing.Point(550, 130);
      this.m_lblCurrentVersionDate.Name = "m_lblCurrentVersionDate";
      this.m_lblCurrentVersionDate.Size = new System.Drawing.Size(25, 13);
      this.m_lblCurrentVersionDate.TabIndex = 6;
      this.m_lblCurrentVersionDate.Text = "- - -";
      // 
      // m_lblUpdateVersionLabel
      // 
      this.m_lblUpdateVersionLabel.AutoSize = true;
      this.m_lblUpdateVersionLabel.ForeColor = System.Drawing.Color.Blue;
      this.m_lblUpdateVersionLabel.Location = new System.Drawing.Point(28, 150);
      this.m_lblUpdateVersionLabel.Name = "m_lblUpdateVersionLabel";
      this.m_lblUpdateVersionLabel.Size = new System.Drawing.Size(88, 13);
      this.m_lblUpdateVersionLabel.TabIndex = 7;
      this.m_lblUpdateVersionLabel.Text = "Update version:";
      // 
      // m_lblUpdateVersionVersion
      // 
      this.m_lblUpdateVersionVersion.AutoSize = true;
      this.m_lblUpdateVersionVersion.ForeColor = System.Drawing.Color.Blue;
      this.m_lblUpdateVersionVersion.Location = new System.Drawing.Point(505, 150);
      this.m_lblUpdateVersionVersion.Name = "m_lblUpdateVersionVersion";
      this.m_lblUpdateVersionVersion.Size = new System.Drawing.Size(25, 13);
      this.m_lblUpdateVersionVersion.TabIndex = 8;
      this.m_lblUpdateVersionVersion.Text = "- - -";
      // 
      // m_lblUpdateVersionDate
      // 
      this.m_lblUpdateVersionDate.AutoSize = true;
      this.m_lblUpdateVersionDate.ForeColor = System.Drawing.Color.Blue;
      this.m_lblUpdateVersionDate.Location = new System.Drawing.Point(550, 150);
      this.m_lblUpdateVersionDate.Name = "m_lblUpdateVersionDate";
      this.m_lblUpdateVersionDate.Size = new System.Drawing.Size(25, 13);
      this.m_lblUpdateVersionDate.TabIndex = 9;
      this.m_lblUpdateVersionDate.Text = "- - -";
      // 
      // m_lblDirectoryLabel
      // 
      this.m_lblDirectoryLabel.AutoSize = true;
      this.m_lblDirectoryLabel.Location = new System.Drawing.Point(29, 68);
      this.m_lblDirectoryLabel.Name = "m_lblDirectoryLabel";
      this.m_lblDirectoryLabel.Size = new System.Drawing.Size(116, 13);
      this.m_lblDirectoryLabel.TabIndex = 1;
      this.m_lblDirectoryLabel.Text = "Installation directory:";
      // 
      // m_FolderBrowserDialog
      // 
      this.m_FolderBrowserDialog.ShowNewFolderButton = false;
      // 
      // m_picError
      // 
      this.m_picError.Location = new System.Drawing.Point(30, 196);
      this.m_picError.Name = "m_picError";
      this.m_picError.Size = new System.Drawing.Size(28, 28);
      this.m_picError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.m_picError.TabIndex = 10;
      this.m_picError.TabStop = false;
      // 
      // m_lblError
      // 
      this.m_lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.m_lblError.Location = new System.Drawing.Point(66, 196);
      this.m_lblError.Name = "m_lblError";
      this.m_lblError.Size = new System.Drawing.Size(446, 52);
      this.m_lblError.TabIndex = 10;
      this.m_lblError.Text = "This update is not suitable for the selected LanteRa installation,\r\nit requires at least LanteRa version 6.1.4.";
      // 
      // m_txtDirectoryValue
      // 
      this.m_txtDirectoryValue.BackColor = System.Drawing.Color.White;
      this.m_txtDirectoryValue.Location = new System.Drawing.Point(28, 88);
      this.m_txtDirectoryValue.Name = "m_txtDirectoryValue";
      this.m_txtDirectoryValue.ReadOnly = true;
      this.m_txtDirectoryValue.Size = new System.Drawing.Size(444, 22);
      this.m_txtDirectoryValue.TabIndex = 11;
      // 
      // UpdateDirectoryPageUC
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.m_txtDirectoryValue);
      this.Controls.Add(this.m_lblError);
      this.Controls.Add(this.m_picError);
      this.Controls.Add(this.m_lblDirectoryLabel);
      this.Controls.Add(this.m_lblUpdateVersionDate);
      this.Controls.Add(this.m_lblUpdateVersionVersion);
      this.Controls.Add(this.m_lblUpdateVersionLabel);
      this.Controls.Add(this.m_lblCurrentVersionDate);
      this.Controls.Add(this.m_lblCurrentVersionVersion);
      this.Controls.Add(this.m_lblCurrentVersionLabel);
      this.Controls.Add(this.m_lblSelectDirectory);
      this.Controls.Add(this.m_btnBrowse);
      this.Name = "UpdateDirectoryPageUC";
      this.Load += new System.EventHandler(this.UpdateDirectoryPageUC_Load);
      ((System.ComponentModel.ISupportInitialize)(this.m_picError)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
