using System;
using System.Windows.Forms;


namespace UpdatePackage
{
    /// <summary>
    /// Shows the file currently being installed and the progress of the update.
    /// </summary>
    public partial class UpdateProgressPageUC : BasePageUC
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UpdateProgressPageUC()
        {
            // InitializeComponent must run first, because it creates the progress bar whose event
            // is wired below.
            InitializeComponent();

            if (!this.DesignMode)
            {
                // wire up events
                m_pbarUpdateProgress.ValueChanged += new EventHandler(m_pbarUpdateProgress_ValueChanged);
            }
        }

        /// <summary>
        /// Determines whether it is allowed to leave this page, i.e. whether to display the next page and to proceed.
        /// </summary>
        /// <returns>Result of request.</returns>
        public override bool OnHide()
        {
            // ok to proceed
            return true;
        }

        /// <summary>
        /// Handles actions to be carried out after this page is shown; namely, reset the step display and the progress.
        /// </summary>
        /// <returns>Returns 'true' if everything went fine, 'false' otherwise.</returns>
        public override bool OnShown()
        {
            // All three step icons are reset on every show, so a repeated visit to this page
            // starts with no step marked.
            m_picCreatingBackup.Image = Properties.UpdateWizardFormResources.SquareEnabled16;
            m_picCopyingNewFiles.Image = Properties.UpdateWizardFormResources.SquareEnabled16;
            m_picFinalizingUpdate.Image = Properties.UpdateWizardFormResources.SquareEnabled16;
            
            // CreateBackup is read each time the page is shown, so the first step's text matches
            // the current backup setting.
            if (UpdateConfiguration.CreateBackup)
            {
                // Any language other than German falls back to the English texts. The same rule
                // applies to every switch in this class.
                switch (LocalizationHelper.WizardLanguage)
                {
                    case WizardLanguageInfo.German:
                        m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strCreateBackup_de;
                        break;

                    case WizardLanguageInfo.English:
					default:
                        m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strCreateBackup_en;
                        break;
                }
            }
            else
            {
                switch (LocalizationHelper.WizardLanguage)
                {
                    case WizardLanguageInfo.German:
                        m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strDontCreateBackup_de;
                        break;

                    case WizardLanguageInfo.English:
					default:
                        m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strDontCreateBackup_en;
                        break;
                }
            }

            switch (LocalizationHelper.WizardLanguage)
            {
                case WizardLanguageInfo.German:
                    m_lblCopyingNewFiles.Text = Properties.UpdateProgressPageResources.strCopyNewFiles_de;
                    m_lblFinalizingUpdate.Text = Properties.UpdateProgressPageResources.strFinalizeUpdate_de;
                    break;

                case WizardLanguageInfo.English:
				default:
                    m_lblCopyingNewFiles.Text = Properties.UpdateProgressPageResources.strCopyNewFiles_en;
                    m_lblFinalizingUpdate.Text = Properties.UpdateProgressPageResources.strFinalizeUpdate_en;
                    break;
            }

            // Placeholder text until the first file is reported.
            m_lblCurrentFileInProgressValue.Text = "- - -";
            // The percentage label is not set here. It is only updated by the ValueChanged
            // handler.
            m_pbarUpdateProgress.Value = 0;

            // to update buttons
            SetWizardButtons(WizardButtonsInfo.BackStartUpdateCancel);

            return true;
        }

        /// <summary>
        /// Handles progress bar value changed event, in order to update the percentage label.
        /// </summary>        
        private void m_pbarUpdateProgress_ValueChanged(object sender, EventArgs e)
        {
            // The percentage is truncated, not rounded: Value 37 with Maximum 150 gives 24.67,
            // which is shown as "24%". Value is cast to double first, so the division keeps its
            // fraction.
            double dblPercentage = ((double)m_pbarUpdateProgress.Value / m_pbarUpdateProgress.Maximum) * 100.0;
            m_lblUpdateProgressPercentage.Text = ((int)dblPercentage).ToString() + "%";
        }

        /// <summary>
        /// Updates the language of all texts shown.
        /// Make sure that the desired language is already set.
        /// </summary>
        public override void UpdateLanguage()
        {
            // update label texts
            switch (LocalizationHelper.WizardLanguage)
            {
                case WizardLanguageInfo.German:
                    m_lblUpdatingTheSoftware.Text = Properties.UpdateProgressPageResources.strUpdatingSoftware_de;
                    // This always sets the create-backup text. OnShown replaces it with the
                    // no-backup text when CreateBackup is false.
                    m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strCreateBackup_de;
                    m_lblCopyingNewFiles.Text = Properties.UpdateProgressPageResources.strCopyNewFiles_de;
                    m_lblFinalizingUpdate.Text = Properties.UpdateProgressPageResources.strFinalizeUpdate_de;
                    m_lblCurrentFileInProgressLabel.Text = Properties.UpdateProgressPageResources.strCurrentFile_de;
                    m_lblUpdateProgress.Text = Properties.UpdateProgressPageResources.strUpdateProgress_de;
                    break;

                case WizardLanguageInfo.English:
				default:
                    m_lblUpdatingTheSoftware.Text = Properties.UpdateProgressPageResources.strUpdatingSoftware_en;
                    m_lblCreatingBackup.Text = Properties.UpdateProgressPageResources.strCreateBackup_en;
                    m_lblCopyingNewFiles.Text = Properties.UpdateProgressPageResources.strCopyNewFiles_en;
                    m_lblFinalizingUpdate.Text = Properties.UpdateProgressPageResources.strFinalizeUpdate_en;
                    m_lblCurrentFileInProgressLabel.Text = Properties.UpdateProgressPageResources.strCurrentFile_en;
                    m_lblUpdateProgress.Text = Properties.UpdateProgressPageResources.strUpdateProgress_en;
                    break;
            }
        }
    }
}
