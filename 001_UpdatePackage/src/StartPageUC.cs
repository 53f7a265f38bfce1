using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace UpdatePackage
{
    using UpdatePackage.Properties;

    /// <summary>
    /// Defines user interface components and code for start wizard page.
    /// </summary>
    public class StartPageUC : BasePageUC
    {
        /// <summary>Event handler for the wizard's language change event.</summary>
        public LanguageChangedDelegate                  LanguageChanged;

        private RichTextBoxPrintCtrl                    m_rtbPrint;
        private Int32                                   m_LastPrintedChar;
        /// <summary>
        /// Attribut specifies whether the event handler method is called (true).
        /// </summary>
        private bool                                    m_ProceedEventHandler;
        private Label                                   m_lblUpdateWarning;
        private Label                                   m_lblWelcome;
        private Button                                  m_btnPrint;
        private Label                                   m_lblAboutUpdate;
        private PrintDialog                             m_PrintDialog;
        private PrintDocument                           m_PrintDocument;
        private ComboBox                                m_cboLanguage;
        private Label                                   m_lblLanguage;
        private TextBox                                 m_txtUpdateInfo;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageUC"/> class.
        /// </summary>
        public StartPageUC()
        {
          // This call is required by the Windows Form Designer.
          InitializeComponent();

          // The entries are added here in a fixed order, German then English, because
          // m_cboLanguage_SelectedIndexChanged maps index 0 to German and every other index to
          // English.
          if(false == DesignMode)
          {
            // This control is never placed on the page. It holds a copy of the update description
            // and does the page splitting when printing.
            m_rtbPrint = new RichTextBoxPrintCtrl();

            m_cboLanguage.Items.Clear();
            m_cboLanguage.Items.Add(global::UpdatePackage.Properties.StartPageResources.strGerman);
            m_cboLanguage.Items.Add(global::UpdatePackage.Properties.StartPageResources.strEnglish);
          }
        }

        #endregion Constructor

        #region Overridable Methods and Event Handler

        /// <summary>
        /// Called when this page is going to hide.
        /// </summary>
        /// <returns>Is "true" if this page can be hidden otherwise "false".</returns>
        public override bool OnHide()
        {
            // The start page never blocks leaving it.
            return (true);
        }

        /// <summary>
        /// Called when this page is shown.
        /// </summary>
        /// <returns>Is "true" if user interface control can get the focus otherwise "false".</returns>
        public override bool OnShown()
        {
            // The start page offers only Next and Cancel, with no Back.
            SetWizardButtons(WizardButtonsInfo.NextCancel);

            ParentForm.SelectNextControl(this, true, true, true, true);

            return(true);
        }

        /// <summary>
        /// Is called when the wizard's language has changed.
        /// </summary>
        public override void UpdateLanguage()
        {
          if(WizardLanguageInfo.German == LocalizationHelper.WizardLanguage)
          {
            m_lblWelcome.Text = global::UpdatePackage.Properties.StartPageResources.strWelcome_de;
            m_lblLanguage.Text = global::UpdatePackage.Properties.StartPageResources.strLblLanguage_de;
            // Setting Text selects the matching combo entry and may raise SelectedIndexChanged.
            // That handler does nothing until Load has set m_ProceedEventHandler.
            m_cboLanguage.Text = global::UpdatePackage.Properties.StartPageResources.strGerman;
            m_lblUpdateWarning.Text = global::UpdatePackage.Properties.StartPageResources.strUpdateWarning_de;
            m_lblAboutUpdate.Text = global::UpdatePackage.Properties.StartPageResources.strAboutUpdate_de;
            m_txtUpdateInfo.Text = UpdateConfiguration.UpdateDescription_de;
            m_btnPrint.Text = global::UpdatePackage.Properties.StartPageResources.strBtnPrint_de;
          }
          else
          {
            m_lblWelcome.Text = global::UpdatePackage.Properties.StartPageResources.strWelcome_en;
            m_lblLanguage.Text = global::UpdatePackage.Properties.StartPageResources.strLblLanguage_en;
            m_cboLanguage.Text = global::UpdatePackage.Properties.StartPageResources.strEnglish;
            m_lblUpdateWarning.Text = global::UpdatePackage.Properties.StartPageResources.strUpdateWarning_en;
            m_lblAboutUpdate.Text = global::UpdatePackage.Properties.StartPageResources.strAboutUpdate_en;
            m_txtUpdateInfo.Text = UpdateConfiguration.UpdateDescription_en;
            m_btnPrint.Text = global::UpdatePackage.Properties.StartPageResources.strBtnPrint_en;
          }

          // Printing reads m_rtbPrint, not the text box, so the copy has to be refreshed after
          // every language switch.
          m_rtbPrint.Text = m_txtUpdateInfo.Text;
        }

        /// <summary>
        /// Is called when this page is loaded.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Instance of an event args object.</param>
        private void StartPageUC_Load(object sender, EventArgs e)
        {
          // Checked once per load, so a printer installed while the page is open leaves the button
          // disabled.
          m_btnPrint.Enabled = IsPrinterAvailable();

          // From here on a combo selection changes the wizard language. Programmatic selections
          // made before Load were ignored.
          m_ProceedEventHandler = true;
        }

        /// <summary>
        /// Is called when the user clicks the Print-Button to print update information.
        /// </summary>
        /// <param name="sender">Object reference of "Print" Button.</param>
        /// <param name="e">Event argument.</param>
        private void m_btnPrint_Click(object sender, EventArgs e)
        {
          if(DialogResult.OK == m_PrintDialog.ShowDialog())
          {
            try
            {
              m_PrintDocument.Print();
            }
            catch(Exception ex)
            {
              String    strMessageBoxCaption = Program.MsgBoxCaption;

              // The printer name is added to the caption so the error message shows which printer
              // failed.
              if(null != m_PrintDocument.PrinterSettings)
              {
                strMessageBoxCaption = strMessageBoxCaption + " - " + m_PrintDocument.PrinterSettings.PrinterName;
              }

              MessageBox.Show(ex.Message,
                              strMessageBoxCaption,
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
            }
          }
        }

        /// <summary>
        /// Is called when the user selects another language.
        /// </summary>
        /// <param name="sender">Is an object reference of the language combo box.</param>
        /// <param name="e">The event argument.</param>
        private void m_cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
          if(m_ProceedEventHandler)
          {
            switch(m_cboLanguage.SelectedIndex)
            {
              // Index 0 is German because of the order in the constructor. Any other index,
              // including -1, falls to English.
              case 0:
                LocalizationHelper.WizardLanguage = WizardLanguageInfo.German;
                break;

              default:
                LocalizationHelper.WizardLanguage = WizardLanguageInfo.English;
                break;
            }

            // No call is made when no handler is attached.
            if(null != LanguageChanged)
            {
              LanguageChanged();
            }
          }
        }

        /// <summary>
        /// Is invoked when PrintDocument.Print() is called.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Instance of an event args object.</param>
        private void m_PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
          // Resets the position so that every print job starts at the first character. Without
          // this, a second job would start where the last one ended.
          m_LastPrintedChar = 0;
        }

        /// <summary>
        /// Occurs for each page of the update information that is printed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Instance of an event args object.</param>
        private void m_PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
          // Print returns the index of the first character that did not fit on this page. For
          // example, with 5000 characters and 2100 fitting per page, the calls return 2100, 4200
          // and 5000, and the next page starts at that index.
          m_LastPrintedChar = m_rtbPrint.Print(m_LastPrintedChar,
                                                 m_rtbPrint.TextLength,
                                                 e);

          // While characters remain, HasMorePages makes the PrintDocument raise PrintPage again
          // for another page.
          if(m_LastPrintedChar < m_rtbPrint.TextLength)
          {
            e.HasMorePages = true;
          }
          else
          {
            e.HasMorePages = false;
          }
        }

        #endregion Overridable Methods and Event Handler

        #region Private Methods

        /// <summary>
        /// Checks if a printer is installed or not.
        /// </summary>
        private bool IsPrinterAvailable()
        {
          // Errors while listing the printers are swallowed, so a failing print spooler counts as
          // no printer installed.
          Collection<String>      coll = new Collection<string>();

          try
          {
            if(null != PrinterSettings.InstalledPrinters)
            {
              foreach(String strPrinter in PrinterSettings.InstalledPrinters)
              {
                coll.Add(strPrinter);
              }
            }
          }
          catch
          {

          }

          return(0 < coll.Count);
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True, if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
          if(disposing && (null != components))
          {
            components.Dispose();
          }

          // The print control is not on the page, so the page's controls do not dispose it.
          if(disposing && (null != m_rtbPrint))
          {
            m_rtbPrint.Dispose();
          }

          base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          this.m_lblUpdateWarning = new System.Windows.Forms.Label();
          this.m_lblWelcome = new System.Windows.Forms.Label();
          this.m_btnPrint = new System.Windows.Forms.Button();
          this.m_lblAboutUpdate = new System.Windows.Forms.Label();
          this.m_PrintDialog = new System.Windows.Forms.PrintDialog();
          this.m_PrintDocument = new System.Drawing.Printing.PrintDocument();
          this.m_cboLanguage = new System.Windows.Forms.ComboBox();
          this.m_lblLanguage = new System.Windows.Forms.Label();
          this.m_txtUpdateInfo = new System.Windows.Forms.TextBox();
          this.SuspendLayout();
          // 
          // m_lblUpdateWarning
          // 
          this.m_lblUpdateWarning.ForeColor = System.Drawing.Color.Blue;
          this.m_lblUpdateWarning.Location = new System.Drawing.Point(27, 68);
          this.m_lblUpdateWarning.Name = "m_lblUpdateWarning";
          this.m_lblUpdateWarning.Size = new System.Drawing.Size(577, 46);
          this.m_lblUpdateWarning.TabIndex = 3;
          this.m_lblUpdateWarning.Text = "This package contains an update for a previous installation of LanteRa 6.1.\r\nIt is not a full LanteRa 6.1 setup. Please close all other running programs before you continue.";
          // 
          // m_lblWelcome
          // 
          this.m_lblWelcome.AutoSize = true;
          this.m_lblWelcome.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.m_lblWelcome.Location = new System.Drawing.Point(25, 33);
          this.m_lblWelcome.Name = "m_lblWelcome";
          this.m_lblWelcome.Size = new System.Drawing.Size(340, 17);
          this.m_lblWelcome.TabIndex = 2;
          this.m_lblWelcome.Text = "Welcome to the LanteRa 6.1 software update wizard.";
          // 
          // m_btnPrint
          // 
          this.m_btnPrint.Location = new System.Drawing.Point(519, 255);
          this.m_btnPrint.Name = "m_btnPrint";
          this.m_btnPrint.Size = new System.Drawing.Size(85, 23);
          this.m_btnPrint.TabIndex = 7;
          this.m_btnPrint.Text = "&Print...";
          this.m_btnPrint.UseVisualStyleBackColor = true;
          this.m_btnPrint.Click += new System.EventHandler(this.m_btnPrint_Click);
          // 
          // m_lblAboutUpdate
          // 
          this.m_lblAboutUpdate.AutoSize = true;
          this.m_lblAboutUpdate.Location = new System.Drawing.Point(27, 136);
          this.m_lblAboutUpdate.Name = "m_lblAboutUpdate";
          this.m_lblAboutUpdate.Size = new System.Drawing.Size(170, 13);
          this.m_lblAboutUpdate.TabIndex = 5;
          this.m_lblAboutUpdate.Text = "About this LanteRa update:";
          // 
          // m_PrintDialog
          // 
          this.m_PrintDialog.Document = this.m_PrintDocument;
          this.m_PrintDialog.UseEXDialog = true;
          // 
          // m_PrintDocument
          // 
          this.m_PrintDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.m_PrintDocument_BeginPrint);
          this.m_PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.m_PrintDocument_PrintPage);
          // 
          // m_cboLanguage
          // 
          this.m_cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.m_cboLanguage.DropDownWidth = 80;
          this.m_cboLanguage.ForeColor = System.Drawing.Color.Black;
          this.m_cboLanguage.FormattingEnabled = true;
          this.m_cboLanguage.Location = new System.Drawing.Point(530, 14);
          this.m_cboLanguage.Name = "m_cboLanguage";
          this.m_cboLanguage.Size = new System.Drawing.Size(74, 21);
          this.m_cboLanguage.TabIndex = 1;
          this.m_cboLanguage.SelectedIndexChanged += new System.EventHandler(this.m_cboLanguage_SelectedIndexChanged);
          // 
          // m_lblLanguage
          // 
          this.m_lblLanguage.AutoSize = true;
          this.m_lblLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
          this.m_lblLanguage.Location = new System.Drawing.Point(463, 17);
          this.m_lblLanguage.Name = "m_lblLanguage";
          this.m_lblLanguage.Size = new System.Drawing.Size(61, 13);
          this.m_lblLanguage.TabIndex = 0;
          this.m_lblLanguage.Text = "&Language:";
          // 
          // m_txtUpdateInfo
          // 
          this.m_txtUpdateInfo.BackColor = System.Drawing.SystemColors.Window;
          this.m_txtUpdateInfo.Location = new System.Drawing.Point(27, 152);
          this.m_txtUpdateInfo.Multiline = true;
          this.m_txtUpdateInfo.Name = "m_txtUpdateInfo";
          this.m_txtUpdateInfo.ReadOnly = true;
          this.m_txtUpdateInfo.Size = new System.Drawing.Size(577, 97);
          this.m_txtUpdateInfo.TabIndex = 6;
          // 
          // StartPageUC
          // 
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
          this.Controls.Add(this.m_txtUpdateInfo);
          this.Controls.Add(this.m_cboLanguage);
          this.Controls.Add(this.m_lblLanguage);
          this.Controls.Add(this.m_lblAboutUpdate);
          this.Controls.Add(this.m_btnPrint);
          this.Controls.Add(this.m_lblWelcome);
          this.Controls.Add(this.m_lblUpdateWarning);
          this.Name = "StartPageUC";
          this.Load += new System.EventHandler(this.StartPageUC_Load);
          this.ResumeLayout(false);
          this.PerformLayout();

        }
        #endregion
    }
}
