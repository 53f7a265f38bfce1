/*
 * Drives a four-page update wizard. The form builds the start, update-directory, backup and
 * progress pages, shows one page at a time through ShowPage, and switches all texts between German
 * and English. When Next is pressed on the last page while the buttons are in the start-update
 * state, StartUpdate runs on the UI thread: it unpacks the embedded update archive into a
 * temporary folder, lists the items to copy and precompile, and sizes the progress bar. A
 * BackgroundWorker then runs backup, copy and precompile in that order and reports each step
 * through one shared ProgressData object, which the ProgressChanged handler copies onto the
 * progress page. m_UpdateStarted and m_UpdateFinished decide whether the window may close, and the
 * system-menu Close item stays grayed over the same span.
 */
namespace UpdatePackage
{
	public class UpdateWizardForm : System.Windows.Forms.Form
	{
		#region Constants

		/// <summary>
		/// Win32 flags passed to EnableMenuItem. MF_BYCOMMAND and MF_ENABLED are both zero, so
		/// passing MF_ENABLED alone (0xF060 | 0) makes the index be read as a command id, and
		/// MF_GRAYED adds bit 1.
		/// </summary>
		const int MF_BYCOMMAND = 0x00000000;
		const int MF_ENABLED  = 0x00000000;
		const int MF_GRAYED   = 0x00000001;
		/// <summary>
		/// Command id of the Close entry in a window's system menu. Graying it also disables the
		/// caption close button.
		/// </summary>
		const int SC_CLOSE    = 0xF060;

		#endregion



		#region Variables

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Both page fields are only scratch references inside ShowPage. The page that is actually
		/// visible is tracked by m_CurrentPageIndex.
		/// </summary>
		private BasePageUC m_CurrentPage;
		private BasePageUC m_NextPage;

		/// <summary>
		/// m_UpdateStarted is set at the start of StartUpdate. m_UpdateFinished is set by every
		/// path that ends the update. While the first is true and the second is false, FormClosing
		/// refuses user and task-manager closes.
		/// </summary>
		private bool m_UpdateFinished;
		/// <summary>
		/// Holds the result of the last stage run by the worker thread. RunWorkerCompleted reads it
		/// to choose between the success view and the error view.
		/// </summary>
		private bool m_UpdateResult;
		private bool m_UpdateStarted;

		private CreateBackupPageUC m_CreateBackupPageUC;

		/// <summary>
		/// m_CurrentPageIndex is -1 until the first page is shown. m_CurrentProgressValue counts
		/// completed steps during the update. m_FilesAndFoldersToProceed accumulates the planned
		/// step count that becomes the progress bar maximum.
		/// </summary>
		private int m_CurrentPageIndex;
		private int m_CurrentProgressValue;
		private int m_FilesAndFoldersToProceed;

		/// <summary>
		/// One instance is mutated by the worker and passed as UserState on every report, so the UI
		/// handler reads the fields as they stand when it runs.
		/// </summary>
		private ProgressData m_ProgressData;

		private StartPageUC m_StartPageUC;

		private string m_TargetFileName;
		/// <summary>
		/// Set from the exception message by whichever stage fails. RunWorkerCompleted shows it in
		/// place of the current file name.
		/// </summary>
		private string m_ErrorMessage;

		private UpdateDirectoryPageUC m_UpdateDirectoryPageUC;

		private UpdateProgressPageUC m_UpdateProgressPageUC;

		/// <summary>
		/// Last state passed to SetWizardButtons. OnWizardNext checks it to decide whether Next on
		/// the last page starts the update.
		/// </summary>
		private WizardButtonsInfo m_WizardButtons;


		/// <summary>
		/// Public field that also backs the colWizardPages property. Its order defines the page
		/// indices used by ShowPage, OnWizardBack and OnWizardNext.
		/// </summary>
		public System.Collections.ObjectModel.Collection<BasePageUC> m_colWizardPages;


		private System.Windows.Forms.Panel m_pnlPages;

		private System.ComponentModel.BackgroundWorker m_backgroundWorker;

		private System.Windows.Forms.Button m_btnBack;
		private System.Windows.Forms.Button m_btnNext;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel m_pnlButtons;
		private System.Windows.Forms.Panel m_pnlBlackPiece;
		private System.Windows.Forms.Label m_lblVersion;
		private System.Windows.Forms.Panel m_pnlRedPiece;
		private System.Windows.Forms.Panel m_pnlLogo;
		private System.Windows.Forms.PictureBox m_picBetaLogo;
		private System.Windows.Forms.Label m_lblLanteRa;
		#endregion



		#region Functions

		/// <summary>
		/// With bRevert false this returns the handle of the window's own system menu, which
		/// EnableMenuItem then modifies.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern System.IntPtr GetSystemMenu(System.IntPtr hWnd, bool bRevert);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int EnableMenuItem(System.IntPtr hWnd, int nIndex, int enable);



		/// <summary>
		/// Repaints the whole form each time it becomes the active window.
		/// </summary>
		private void UpdateWizardForm_Activated(object sender, System.EventArgs e)
		{
			this.Refresh();
		}



		/// <summary>
		/// Decides which close attempts go through. An application exit call and a Windows shutdown
		/// always pass. A user or task-manager close passes except while an update is running. Any
		/// other close reason is cancelled.
		/// </summary>
		private void UpdateWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			switch(e.CloseReason)
			{
			case System.Windows.Forms.CloseReason.ApplicationExitCall :
				return;
			case System.Windows.Forms.CloseReason.UserClosing :
			case System.Windows.Forms.CloseReason.TaskManagerClosing :
				// Before StartUpdate, or after any path sets m_UpdateFinished, this condition is
				// false and the window closes normally.
				if(m_UpdateStarted && !m_UpdateFinished)
				{
					e.Cancel = true;
				}
				break;
			case System.Windows.Forms.CloseReason.WindowsShutDown :
				break;
			// Covers the remaining reasons, such as an owner form or MDI parent closing, which are
			// always refused.
			default :
				e.Cancel = true;
				break;
			}
		}



		/// <summary>
		/// Loads the update metadata from two embedded XML resources into UpdateConfiguration,
		/// applies the current language to form and pages, then shows the first page. A missing
		/// element makes SelectSingleNode return null, so the InnerText access throws and the
		/// exception leaves Load.
		/// </summary>
		private void UpdateWizard_Load(object sender, System.EventArgs e)
		{
			using(HourglassCursor hg = new HourglassCursor())
			{
				try
				{
					#region Get Update Settings

					System.Xml.XmlDocument xmldocAboutUpdateGerman;
					System.Xml.XmlDocument xmldocAboutUpdateEnglish;

					xmldocAboutUpdateGerman = new System.Xml.XmlDocument();
					xmldocAboutUpdateEnglish = new System.Xml.XmlDocument();

					xmldocAboutUpdateGerman.LoadXml(Properties.UpdateWizardFormResources.AboutUpdate_de);
					xmldocAboutUpdateEnglish.LoadXml(Properties.UpdateWizardFormResources.AboutUpdate_en);

					System.Xml.XmlNamespaceManager nsMgrGer = new System.Xml.XmlNamespaceManager(xmldocAboutUpdateGerman.NameTable);
					System.Xml.XmlNamespaceManager nsMgrEng = new System.Xml.XmlNamespaceManager(xmldocAboutUpdateEnglish.NameTable);

					// Elements are namespace-qualified, so XPath queries only match when the
					// prefix is bound to the document's namespace through the manager.
					string prefix = "nc";
					nsMgrGer.AddNamespace(prefix, "http://www.lantera.com/xml");
					nsMgrEng.AddNamespace(prefix, "http://www.lantera.com/xml");

					System.Xml.XmlNode xmlNodeContainerGerman = xmldocAboutUpdateGerman.SelectSingleNode(prefix + ":lantera_update", nsMgrGer);
					System.Xml.XmlNode xmlNodeContainerEnglish = xmldocAboutUpdateEnglish.SelectSingleNode(prefix + ":lantera_update", nsMgrEng);

					// Minimum version, update version and date are read only from the German
					// document. Only the description is taken from both languages.
					System.Xml.XmlNode xmlNode = xmlNodeContainerGerman.SelectSingleNode(prefix + ":minimum_version", nsMgrGer);
					UpdateConfiguration.MinimumVersion = xmlNode.InnerText;

					xmlNode = xmlNodeContainerGerman.SelectSingleNode(prefix + ":update_version", nsMgrGer);
					UpdateConfiguration.UpdateVersion = xmlNode.InnerText;

					xmlNode = xmlNodeContainerGerman.SelectSingleNode(prefix + ":update_date", nsMgrGer);
					UpdateConfiguration.UpdateDate = xmlNode.InnerText;

					System.Xml.XmlNode xmlNodeUpdateDescriptionGerman = xmlNodeContainerGerman.SelectSingleNode(prefix + ":update_description", nsMgrGer);
					System.Xml.XmlNode xmlNodeUpdateDescriptionEnglish = xmlNodeContainerEnglish.SelectSingleNode(prefix + ":update_description", nsMgrEng);

					UpdateConfiguration.UpdateDescription_de = xmlNodeUpdateDescriptionGerman.InnerText;
					UpdateConfiguration.UpdateDescription_en = xmlNodeUpdateDescriptionEnglish.InnerText;

					UpdateLanguage();

					#endregion
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}

			// Runs after the hourglass scope has ended. Because m_CurrentPageIndex is still -1,
			// ShowPage skips OnHide and only calls OnShown on page 0.
			ShowPage(0);
		}



		/// <summary>
		/// The designer sets TopMost so the wizard opens above other windows. Clearing it once the
		/// form is shown lets other windows overlap it again, and BringToFront keeps it in front
		/// for now.
		/// </summary>
		private void UpdateWizardForm_Shown(object sender, System.EventArgs e)
		{
			this.TopMost = false;
			this.BringToFront();
		}



		/// <summary>
		/// Worker-thread body that runs the three stages in order: backup (or skip), copy new
		/// files, finalize. Each stage first shows an arrow and a running text, then shows an OK or
		/// failure icon with its text. A failed backup or copy returns at once, so the later stages
		/// keep their initial square icon. m_UpdateResult carries the final outcome to
		/// RunWorkerCompleted.
		/// </summary>
		private void m_backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			#region Set Culture

			// The worker thread has its own culture settings, so culture is set here explicitly,
			// which affects any culture-dependent formatting done while the stages run.
			switch(LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE", false);
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE", false);
				break;
			default :
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US", false);
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
				break;
			}

			#endregion


			// Initial report: all three stages show the neutral square icon and their idle texts.
			m_ProgressData.imgPicCreatingBackup = Properties.UpdateWizardFormResources.SquareEnabled16;
			m_ProgressData.imgPicCopyingNewFiles = Properties.UpdateWizardFormResources.SquareEnabled16;
			m_ProgressData.imgPicFinalizingUpdate = Properties.UpdateWizardFormResources.SquareEnabled16;

			switch(LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				m_ProgressData.strLblCreatingBackup = Properties.UpdateProgressPageResources.strCreateBackup_de;
				m_ProgressData.strLblCopyingNewFiles = Properties.UpdateProgressPageResources.strCopyNewFiles_de;
				m_ProgressData.strLblFinalizingUpdate = Properties.UpdateProgressPageResources.strFinalizeUpdate_de;
				break;
			default :
				m_ProgressData.strLblCreatingBackup = Properties.UpdateProgressPageResources.strCreateBackup_en;
				m_ProgressData.strLblCopyingNewFiles = Properties.UpdateProgressPageResources.strCopyNewFiles_en;
				m_ProgressData.strLblFinalizingUpdate = Properties.UpdateProgressPageResources.strFinalizeUpdate_en;
				break;
			}

			// The percentage argument is always 0. The real position travels in
			// ProgressData.ProgressValue, and the handler writes that value straight into the
			// progress bar.
			m_backgroundWorker.ReportProgress(0, m_ProgressData);
			System.Threading.Thread.Sleep(50);


			
			// Copied from the backup page setting. When it is false, the backup row is shown as
			// done with a skipped text, and no backup steps are counted in StartUpdate.
			if(UpdateConfiguration.CreateBackup)
			{
				m_ProgressData.imgPicCreatingBackup = Properties.UpdateWizardFormResources.ArrowRightEnabled16;
				
				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackup_de;
					break;
				default :
					m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackup_en;
					break;
				}

				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);

				// CreateBackup reports its own per-entry progress while it runs.
				m_UpdateResult = this.CreateBackup();
				if (m_UpdateResult)
				{
					m_ProgressData.imgPicCreatingBackup = Properties.UpdateWizardFormResources.EventResultOkEnabled16;

					switch(LocalizationHelper.WizardLanguage)
					{
					case WizardLanguageInfo.German :
						m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupSuccess_de;
						break;
					default :
						m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupSuccess_en;
						break;
					}

					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);
				}
				else
				{
					m_ProgressData.imgPicCreatingBackup = Properties.UpdateWizardFormResources.EventResultNokEnabled16;

					switch(LocalizationHelper.WizardLanguage)
					{
					case WizardLanguageInfo.German :
						m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupFailed_de;
						break;
					default :
						m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupFailed_en;
						break;
					}

					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);

					// Ends the worker with m_UpdateResult false, so the copy and finalize stages
					// are never run.
					return;
				}
			}
			else
			{
				m_ProgressData.imgPicCreatingBackup = Properties.UpdateWizardFormResources.EventResultOkEnabled16;
				
				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupSkipped_de;
					break;
				default :
					m_ProgressData.strLblCreatingBackup = Properties.UpdateWizardFormResources.strCreatingBackupSkipped_en;
					break;
				}
				
				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);
			}


			
			m_ProgressData.imgPicCopyingNewFiles = Properties.UpdateWizardFormResources.ArrowRightEnabled16;

			switch(LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFiles_de;
				break;
			default :
				m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFiles_en;
				break;
			}

			m_backgroundWorker.ReportProgress(0, m_ProgressData);
			System.Threading.Thread.Sleep(50);

			// On failure, files already copied before the exception remain in the update
			// directory.
			m_UpdateResult = this.CopyNewFiles();
			if (m_UpdateResult)
			{
				m_ProgressData.imgPicCopyingNewFiles = Properties.UpdateWizardFormResources.EventResultOkEnabled16;
				
				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFilesSuccess_de;
					break;
				default :
					m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFilesSuccess_en;
					break;
				}
				
				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);
			}
			else
			{
				m_ProgressData.imgPicCopyingNewFiles = Properties.UpdateWizardFormResources.EventResultNokEnabled16;
				
				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFilesFailed_de;
					break;
				default :
					m_ProgressData.strLblCopyingNewFiles = Properties.UpdateWizardFormResources.strCopyingNewFilesFailed_en;
					break;
				}
				
				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);

				// Leaves the finalize row at its initial square icon.
				return;
			}


			
			m_ProgressData.imgPicFinalizingUpdate = Properties.UpdateWizardFormResources.ArrowRightEnabled16;

			switch (LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdate_de;
				break;
			default :
				m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdate_en;
				break;
			}

			m_backgroundWorker.ReportProgress(0, m_ProgressData);
			System.Threading.Thread.Sleep(50);

			// FinalizeUpdate is the last stage, so its failure needs no early return. The result
			// still reaches RunWorkerCompleted through m_UpdateResult.
			m_UpdateResult = this.FinalizeUpdate();
			if (m_UpdateResult)
			{
				m_ProgressData.imgPicFinalizingUpdate = Properties.UpdateWizardFormResources.EventResultOkEnabled16;
				
				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdateSuccess_de;
					break;
				default :
					m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdateSuccess_en;
					break;
				}
				
				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);

				// Raised only when all stages succeeded.
				Globals.m_AskForSystemRestart = true;
			}
			else
			{
				m_ProgressData.imgPicFinalizingUpdate = Properties.UpdateWizardFormResources.EventResultNokEnabled16;

				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdateFailed_de;
					break;
				default :
					m_ProgressData.strLblFinalizingUpdate = Properties.UpdateWizardFormResources.strFinalizingUpdateFailed_en;
					break;
				}

				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);
			}
		}



		/// <summary>
		/// BackgroundWorker raises ProgressChanged on the UI thread that called RunWorkerAsync, so
		/// the progress page controls can be set here directly. Every report rewrites all six stage
		/// controls plus the file label and the bar.
		/// </summary>
		private void m_backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			m_ProgressData = (ProgressData)e.UserState;

			m_UpdateProgressPageUC.m_picCreatingBackup.Image = m_ProgressData.imgPicCreatingBackup;
			m_UpdateProgressPageUC.m_lblCreatingBackup.Text = m_ProgressData.strLblCreatingBackup;

			m_UpdateProgressPageUC.m_picCopyingNewFiles.Image = m_ProgressData.imgPicCopyingNewFiles;
			m_UpdateProgressPageUC.m_lblCopyingNewFiles.Text = m_ProgressData.strLblCopyingNewFiles;

			m_UpdateProgressPageUC.m_picFinalizingUpdate.Image = m_ProgressData.imgPicFinalizingUpdate;
			m_UpdateProgressPageUC.m_lblFinalizingUpdate.Text = m_ProgressData.strLblFinalizingUpdate;

			m_UpdateProgressPageUC.m_lblCurrentFileInProgressValue.Text = m_ProgressData.CurrentFile;
			// ProgressValue has to stay within the Maximum set in StartUpdate, or the ProgressBar
			// throws.
			m_UpdateProgressPageUC.m_pbarUpdateProgress.Value = m_ProgressData.ProgressValue;
		}



		/// <summary>
		/// Runs on the UI thread when DoWork returns, on success or after an early return. Both
		/// branches leave only the Close button, set m_UpdateFinished so FormClosing allows
		/// closing, re-enable the system-menu Close, and delete the temporary folder. They differ
		/// only in the file label, the bar and the final message.
		/// </summary>
		private void m_backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;

			if (m_UpdateResult)
			{
				m_UpdateProgressPageUC.m_lblCurrentFileInProgressValue.Text = "- - -";
				// Fills the bar in case fewer steps were reported than the planned maximum.
				m_UpdateProgressPageUC.m_pbarUpdateProgress.Value = m_UpdateProgressPageUC.m_pbarUpdateProgress.Maximum;

				SetWizardButtons(WizardButtonsInfo.Close);
			
				m_UpdateFinished = true;

				System.IntPtr hMenu = GetSystemMenu(this.Handle, false);
				EnableMenuItem(hMenu, SC_CLOSE, MF_ENABLED);


				// Recursive delete of the extracted archive and unpacked files. Any error is
				// ignored, so a locked file leaves the folder behind without stopping the wizard.
				string strPathname = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, "_Temp_");
				try
				{
					if (System.IO.Directory.Exists(strPathname))
					{
						System.IO.Directory.Delete(strPathname, true);
					}
				}
				catch{}


				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateFinishedSuccess_de;
					break;
				default :
					m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateFinishedSuccess_en;
					break;
				}
			}
			else
			{
				// On failure the bar stays where the last report left it.
				m_UpdateProgressPageUC.m_lblCurrentFileInProgressValue.Text = m_ErrorMessage;

				SetWizardButtons(WizardButtonsInfo.Close);
			
				m_UpdateFinished = true;

				System.IntPtr hMenu = GetSystemMenu(this.Handle, false);
				EnableMenuItem(hMenu, SC_CLOSE, MF_ENABLED);


				string strPathname = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, "_Temp_");
				try
				{
					if (System.IO.Directory.Exists(strPathname))
					{
						System.IO.Directory.Delete(strPathname, true);
					}
				}
				catch{}


				switch(LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateFinishedError_de;
					break;
				default :
					m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateFinishedError_en;
					break;
				}
			}
		}



		/// <summary>
		/// Goes through FormClosing, which cancels the close while an update is running.
		/// </summary>
		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}



		private void m_btnNext_Click(object sender, System.EventArgs e)
		{
			OnWizardNext();
		}



		private void m_btnBack_Click(object sender, System.EventArgs e)
		{
			OnWizardBack();
		}


		/// <summary>
		/// DesignMode is false inside a constructor, so the runtime setup always runs there.
		/// Setting the index to -1 marks that no page is shown yet, which ShowPage depends on.
		/// </summary>
		public UpdateWizardForm()
		{
			InitializeComponent();
			if (!this.DesignMode)
			{
				this.Icon = Properties.UpdateWizardFormResources.icoLanteRa;

				Globals.DetectAllUsersNcDir();

				m_CurrentPageIndex = -1;
				this.CreateWizardPages();

				// Has to follow CreateWizardPages, because both pages are created there. It
				// assigns the backup page's NcInstallationDirectoryChanged member to the directory
				// page, so a directory change on page 1 reaches page 2.
				m_UpdateDirectoryPageUC.NcInstallationDirectoryChanged = m_CreateBackupPageUC.NcInstallationDirectoryChanged;
			}
		}



		public System.Collections.ObjectModel.Collection<BasePageUC> colWizardPages
		{
			get
			{
				return m_colWizardPages;
			}
			set
			{
				m_colWizardPages = value;
			}
		}



		/// <summary>
		/// Applies one of the named button layouts and records it in m_WizardButtons.
		/// BackStartUpdateCancel only turns Next into a centred, image-less start button and leaves
		/// Back as the earlier state set it. Close does not change the Cancel text, so the finish
		/// text set by CloseDisabled stays.
		/// </summary>
		public void SetWizardButtons(WizardButtonsInfo wizardButtons)
		{
			switch (wizardButtons)
			{
			case WizardButtonsInfo.NextCancel :
				m_btnBack.Visible = false;
				m_btnNext.Enabled = true;
				m_btnNext.Image = Properties.UpdateWizardFormResources.ArrowRightEnabled16;
				m_btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				break;
			// Back is shown but Next is disabled, so the page itself has to switch to another
			// state to let the user go on.
			case WizardButtonsInfo.BackNextDisabledCancel :
				m_btnBack.Visible = true;
				m_btnNext.Enabled = false;
				m_btnNext.Image = Properties.UpdateWizardFormResources.ArrowRightEnabled16;
				m_btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				break;
			case WizardButtonsInfo.BackNextCancel :
				m_btnBack.Visible = true;
				m_btnNext.Enabled = true;
				m_btnNext.Image = Properties.UpdateWizardFormResources.ArrowRightEnabled16;
				m_btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

				switch (LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnNext_de;
					break;
				default :
					m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnNext_en;
					break;
				}
				break;
			case WizardButtonsInfo.BackStartUpdateCancel :
				m_btnNext.Image = null;
				m_btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

				switch (LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnStartUpdate_de;
					break;
				default :
					m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnStartUpdate_en;
					break;
				}
				break;
			// Used at the end of an update and on every early exit. Cancel is the only button
			// left, and clicking it closes the form.
			case WizardButtonsInfo.Close :
				m_btnBack.Visible = false;
				m_btnNext.Visible = false;
				m_btnCancel.Enabled = true;
				break;
			// Set while the update starts. Nothing can be clicked until RunWorkerCompleted or an
			// early exit switches to Close.
			case WizardButtonsInfo.CloseDisabled :
				m_btnBack.Visible = false;
				m_btnNext.Visible = false;
				m_btnCancel.Enabled = false;

				switch (LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					m_btnCancel.Text = Properties.UpdateWizardFormResources.strBtnFinish_de;
					break;
				default :
					m_btnCancel.Text = Properties.UpdateWizardFormResources.strBtnFinish_en;
					break;
				}
				break;
			// Unknown values change no controls but are still stored below.
			default :
				break;
			}

			m_WizardButtons = wizardButtons;
		}



		/// <summary>
		/// Returns true only when the page changed. Example: from index 1 to 2, page 1's OnHide
		/// must return true before it is hidden, then page 2's OnShown must return true before it
		/// is made visible and the index becomes 2. Asking for the current index or one outside
		/// 0..Count-1 returns false without calling either hook.
		/// </summary>
		public bool ShowPage(int index)
		{
			bool bResult = false;

			if (m_CurrentPageIndex == index)
			{
				return bResult;
			}

			if (0 <= index && index < m_colWizardPages.Count)
			{
				// With -1 there is no page to hide, so the first call goes straight to OnShown.
				if (-1 != m_CurrentPageIndex)
				{
					m_CurrentPage = m_colWizardPages[m_CurrentPageIndex];
					bResult = m_CurrentPage.OnHide();
					if (bResult)
					{
						m_CurrentPage.Visible = false;
					}
				}
				else
				{
					bResult = true;
				}
				
				if (bResult)
				{
					m_NextPage = m_colWizardPages[index];
					bResult = m_NextPage.OnShown();
					if (bResult)
					{
						m_NextPage.Visible = true;
						m_CurrentPageIndex = index;
					}
				}
			}

			return bResult;
		}



		/// <summary>
		/// Copies a whole directory tree. Paths that are the same string return early, so the tree
		/// is never copied onto itself.
		/// </summary>
		private void Copy(string sourceDir, string targetDir)
		{
			if(targetDir == sourceDir){return;}

			System.IO.DirectoryInfo diSource = new System.IO.DirectoryInfo(sourceDir);
			System.IO.DirectoryInfo diTarget = new System.IO.DirectoryInfo(targetDir);

			CopyAll(diSource, diTarget);
		}



		/// <summary>
		/// Depth-first copy: the files of the current folder are copied first, then each subfolder
		/// is created under the target and copied recursively. Existing target files are
		/// overwritten. Each file adds one progress step and one report; folders add none.
		/// </summary>
		private void CopyAll(System.IO.DirectoryInfo sourceDir, System.IO.DirectoryInfo targetDir)
		{
			if(targetDir.FullName == sourceDir.FullName)
			{
				return;
			}

			if (!System.IO.Directory.Exists(targetDir.FullName))
			{
				System.IO.Directory.CreateDirectory(targetDir.FullName);
			}

			foreach(System.IO.FileInfo fi in sourceDir.GetFiles())
			{
				m_CurrentProgressValue++;
				m_ProgressData.CurrentFile = fi.FullName;
				m_ProgressData.ProgressValue = m_CurrentProgressValue;
				m_backgroundWorker.ReportProgress(0, m_ProgressData);
				System.Threading.Thread.Sleep(50);

				// Only the file name is kept, so a file ends up at the same relative place in the
				// target tree as in the source.
				m_TargetFileName = System.IO.Path.Combine(targetDir.ToString(), fi.Name);
				fi.CopyTo(m_TargetFileName, true);
			}


			foreach(System.IO.DirectoryInfo diSub in sourceDir.GetDirectories())
			{
				System.IO.DirectoryInfo nextTargetDir = targetDir.CreateSubdirectory(diSub.Name);
				CopyAll(diSub, nextTargetDir);
			}
		}



		/// <summary>
		/// Copies the unpacked update tree from _Temp_\UpdateFiles over the update directory. Any
		/// exception stops the copy and is turned into false plus m_ErrorMessage.
		/// </summary>
		private bool CopyNewFiles()
		{
			try
			{
				this.Copy(System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, "_Temp_", "UpdateFiles"), UpdateConfiguration.UpdateDirectory);
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				
				return false;
			}

			return true;
		}



		/// <summary>
		/// Creates the backup folder, then copies each listed install entry below its program
		/// subfolder and each listed configuration entry below its configurations subfolder,
		/// keeping their relative paths. Files are copied with overwrite, folders are only created,
		/// and an entry that no longer exists is skipped but still counts one progress step. Any
		/// exception ends the backup with false and the message in m_ErrorMessage.
		/// </summary>
		private bool CreateBackup()
		{
			try
			{
				// Only an absent backup folder gets its own progress step.
				if (!System.IO.Directory.Exists(UpdateConfiguration.BackupDirectory))
				{
					m_CurrentProgressValue++;
					m_ProgressData.CurrentFile = UpdateConfiguration.BackupDirectory;
					m_ProgressData.ProgressValue = m_CurrentProgressValue;
					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);

					System.IO.Directory.CreateDirectory(UpdateConfiguration.BackupDirectory);
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				
				return false;
			}

			string strBackupPathname = string.Empty;
			string strBackupFileDir = string.Empty;
			string strDestinationDir = string.Empty;

			try
			{
				strDestinationDir = System.IO.Path.Combine(UpdateConfiguration.BackupDirectory, Properties.UpdateWizardFormResources.strBackupDirProgram);
				System.IO.Directory.CreateDirectory(strDestinationDir);

				foreach (string strEntry in UpdateConfiguration.alFilesToBackupFromNcInstallDir)
				{
					if (System.IO.File.Exists(strEntry))
					{
						// The relative path is formed by removing the update directory text.
						// Example: with an update directory of C:\App\ and entry C:\App\bin\a.dll,
						// this gives bin\a.dll, which lands at <backup>\<program dir>\bin\a.dll.
						strBackupPathname = strEntry.Replace(UpdateConfiguration.UpdateDirectory, string.Empty);
						strBackupPathname = System.IO.Path.Combine(strDestinationDir, strBackupPathname);

						// File.Copy does not create missing folders, so the file's parent folder
						// is created first.
						strBackupFileDir = System.IO.Path.GetDirectoryName(strBackupPathname);
						if(!System.IO.Directory.Exists(strBackupFileDir))
						{
							System.IO.Directory.CreateDirectory(strBackupFileDir);
						}

						System.IO.File.Copy(strEntry, strBackupPathname, true);
					}
					else if (System.IO.Directory.Exists(strEntry))
					{
						strBackupPathname = strEntry.Replace(UpdateConfiguration.UpdateDirectory, string.Empty);
						strBackupPathname = System.IO.Path.Combine(strDestinationDir, strBackupPathname);
						System.IO.Directory.CreateDirectory(strBackupPathname);
					}

					m_CurrentProgressValue++;
					m_ProgressData.CurrentFile = strEntry;
					m_ProgressData.ProgressValue = m_CurrentProgressValue;
					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);
				}


				strDestinationDir = System.IO.Path.Combine(UpdateConfiguration.BackupDirectory, Properties.UpdateWizardFormResources.strBackupDirConfigurations);
				System.IO.Directory.CreateDirectory(strDestinationDir);

				foreach (string strEntry in UpdateConfiguration.alFilesToBackupFromNcConfigDir)
				{
					if (System.IO.File.Exists(strEntry))
					{
						// Configuration entries are made relative to the all-users profile
						// directory instead of the update directory.
						strBackupPathname = strEntry.Replace(Globals.m_AllUsersProfileDir, string.Empty);
						strBackupPathname = System.IO.Path.Combine(strDestinationDir, strBackupPathname);

						strBackupFileDir = System.IO.Path.GetDirectoryName(strBackupPathname);
						if(!System.IO.Directory.Exists(strBackupFileDir))
						{
							System.IO.Directory.CreateDirectory(strBackupFileDir);
						}

						System.IO.File.Copy(strEntry, strBackupPathname, true);
					}
					else if (System.IO.Directory.Exists(strEntry))
					{
						strBackupPathname = strEntry.Replace(Globals.m_AllUsersProfileDir, string.Empty);
						strBackupPathname = System.IO.Path.Combine(strDestinationDir, strBackupPathname);
						System.IO.Directory.CreateDirectory(strBackupPathname);
					}

					m_CurrentProgressValue++;
					m_ProgressData.CurrentFile = strEntry;
					m_ProgressData.ProgressValue = m_CurrentProgressValue;
					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				
				return false;
			}

			return true;
		}



		/// <summary>
		/// Builds the pages in wizard order, so start is index 0, update directory 1, backup 2 and
		/// progress 3. Each page fills the pages panel and starts hidden, and only ShowPage makes
		/// one visible.
		/// </summary>
		private void CreateWizardPages()
		{
			m_colWizardPages = new System.Collections.ObjectModel.Collection<BasePageUC>();

			m_StartPageUC = new StartPageUC();
			// Lets a language switch on the start page relabel the whole form and all pages
			// through UpdateLanguage.
			m_StartPageUC.LanguageChanged += new LanguageChangedDelegate(this.UpdateLanguage);
			m_StartPageUC.Dock = System.Windows.Forms.DockStyle.Fill;
			m_StartPageUC.Visible = false;
			
			m_colWizardPages.Add(m_StartPageUC);
			m_pnlPages.Controls.Add(m_StartPageUC);


			m_UpdateDirectoryPageUC = new UpdateDirectoryPageUC();
			m_UpdateDirectoryPageUC.Dock = System.Windows.Forms.DockStyle.Fill;
			m_UpdateDirectoryPageUC.Visible = false;

			m_colWizardPages.Add(m_UpdateDirectoryPageUC);
			m_pnlPages.Controls.Add(m_UpdateDirectoryPageUC);


			m_CreateBackupPageUC = new CreateBackupPageUC();
			m_CreateBackupPageUC.Dock = System.Windows.Forms.DockStyle.Fill;
			m_CreateBackupPageUC.Visible = false;

			m_colWizardPages.Add(m_CreateBackupPageUC);
			m_pnlPages.Controls.Add(m_CreateBackupPageUC);


			m_UpdateProgressPageUC = new UpdateProgressPageUC();
			m_UpdateProgressPageUC.Dock = System.Windows.Forms.DockStyle.Fill;
			m_UpdateProgressPageUC.Visible = false;

			m_colWizardPages.Add(m_UpdateProgressPageUC);
			m_pnlPages.Controls.Add(m_UpdateProgressPageUC);
		}



		/// <summary>
		/// Reuses one Process object to run the executable found by Globals.FindOutNgenExe once per
		/// collected item, hidden and without a shell. Each run is waited for before the next one
		/// starts, and each item adds one progress step before its run.
		/// </summary>
		private bool FinalizeUpdate()
		{
			System.Diagnostics.Process myProcess = null;

			try
			{
				myProcess = new System.Diagnostics.Process();

				myProcess.StartInfo.CreateNoWindow = true;
				myProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				myProcess.StartInfo.FileName = Globals.m_NGenFileLocation;
				myProcess.StartInfo.UseShellExecute = false;

				foreach(string strFilename in UpdateConfiguration.alNGenItems)
				{
					m_CurrentProgressValue++;
					m_ProgressData.CurrentFile = strFilename;
					m_ProgressData.ProgressValue = m_CurrentProgressValue;
					m_backgroundWorker.ReportProgress(0, m_ProgressData);
					System.Threading.Thread.Sleep(50);

					// Example: for C:\App\Tool.exe the arguments become install "C:\App\Tool.exe".
					// The quotes keep paths with spaces together as one argument.
					myProcess.StartInfo.Arguments = "install \""+strFilename+"\"";
					myProcess.Start();
					myProcess.WaitForExit();
				}

				myProcess.Close();
				myProcess.Dispose();
			}
			catch (System.Exception ex)
			{
				if (null != myProcess)
				{
					myProcess.Close();
					myProcess.Dispose();
				}

				m_ErrorMessage = ex.Message;
				
				return false;
			}

			if (null != myProcess)
			{
				myProcess.Close();
				myProcess.Dispose();
			}

			return true;
		}



		/// <summary>
		/// Steps back one page. Page 0 has no predecessor, so the call is ignored there.
		/// </summary>
		private void OnWizardBack()
		{
			if(0 < m_CurrentPageIndex)
			{
				ShowPage(m_CurrentPageIndex - 1);
			}
		}



		/// <summary>
		/// Moves forward one page until the last page. On the last page it starts the update only
		/// in the BackStartUpdateCancel state, and switching to CloseDisabled first keeps further
		/// clicks from starting it again.
		/// </summary>
		private void OnWizardNext()
		{
			if (m_CurrentPageIndex < m_colWizardPages.Count - 1)
			{
				ShowPage(m_CurrentPageIndex + 1);
			}
			else
			{
				if (WizardButtonsInfo.BackStartUpdateCancel == m_WizardButtons)
				{
					this.SetWizardButtons(WizardButtonsInfo.CloseDisabled);
					// The hourglass covers the synchronous part of StartUpdate. Once the worker
					// runs, StartUpdate sets the wait cursor itself, and RunWorkerCompleted resets
					// it.
					using(HourglassCursor hg = new HourglassCursor())
					{
						this.StartUpdate();
					}
				}
			}
		}



		/// <summary>
		/// Prepares and starts the update on the UI thread: checks for the precompile tool, unpacks
		/// the embedded archive, gathers the update and precompile item lists, sums the planned
		/// steps and starts the worker. Each preparation failure shows a message and ends with the
		/// same close-enabling steps as RunWorkerCompleted, so the user can leave.
		/// </summary>
		private void StartUpdate()
		{
			// From here on FormClosing refuses user closes until m_UpdateFinished is set.
			m_UpdateStarted = true;

			switch (LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateRunning_de;
				break;
			default :
				m_UpdateProgressPageUC.m_lblUpdatingTheSoftware.Text = Properties.UpdateWizardFormResources.strUpdateRunning_en;
				break;
			}

			
			System.IntPtr hMenu = GetSystemMenu(this.Handle, false);
			EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);


			// When the tool is missing the user may go on anyway. Answering Yes continues the
			// update, and FinalizeUpdate will then try to start the path held in
			// Globals.m_NGenFileLocation.
			if (!Globals.FindOutNgenExe())
			{
				string strText = string.Empty;

				switch (LocalizationHelper.WizardLanguage)
				{
				case WizardLanguageInfo.German :
					strText = string.Format(Properties.UpdateWizardFormResources.strNGenNotFound_de, Globals.m_NGenFileLocation);
					break;
				default :
					strText = string.Format(Properties.UpdateWizardFormResources.strNGenNotFound_en, Globals.m_NGenFileLocation);
					break;
				}

				System.Windows.Forms.DialogResult drRet = System.Windows.Forms.MessageBox.Show(strText,
																								Program.MsgBoxCaption,
																								System.Windows.Forms.MessageBoxButtons.YesNo,
																								System.Windows.Forms.MessageBoxIcon.Exclamation);

				if (System.Windows.Forms.DialogResult.No == drRet)
				{
					SetWizardButtons(WizardButtonsInfo.Close);
			
					m_UpdateFinished = true;

					System.IntPtr hMainMenu = GetSystemMenu(this.Handle, false);
					EnableMenuItem(hMainMenu, SC_CLOSE, MF_ENABLED);

					return;
				}
			}


			if (UpdateConfiguration.CreateBackup)
			{
				m_FilesAndFoldersToProceed += UpdateConfiguration.alFilesToBackupFromNcInstallDir.Count;
				m_FilesAndFoldersToProceed += UpdateConfiguration.alFilesToBackupFromNcConfigDir.Count;
				// CreateBackup also counts the creation of the backup folder.
				m_FilesAndFoldersToProceed++;
			}


			// Same path that CopyNewFiles uses as the copy source.
			string strTempUpdateFilesDir = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory,
					"_Temp_",
					"UpdateFiles");
				
			if (!System.IO.Directory.Exists(strTempUpdateFilesDir))
			{
				try
				{
					System.IO.Directory.CreateDirectory(strTempUpdateFilesDir);
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,
						Program.MsgBoxCaption,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);

					SetWizardButtons(WizardButtonsInfo.Close);
			
					m_UpdateFinished = true;

					System.IntPtr hMainMenu = GetSystemMenu(this.Handle, false);
					EnableMenuItem(hMainMenu, SC_CLOSE, MF_ENABLED);

					return;
				}
			}


			try
			{
				// FileMode.Create replaces any earlier archive file. The extracted tree goes into
				// _Temp_\UpdateFiles, the folder created above.
				string strZipFilePathname = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, "_Temp_\\UpdateFiles.zip");

				using (System.IO.FileStream fswrite = new System.IO.FileStream(strZipFilePathname, System.IO.FileMode.Create))
				{
					fswrite.Write(Properties.UpdateWizardFormResources.UpdateFiles, 0, Properties.UpdateWizardFormResources.UpdateFiles.Length);
					fswrite.Flush();
				}

				System.IO.Compression.ZipFile.ExtractToDirectory(strZipFilePathname, System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, "_Temp_", "UpdateFiles"));
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,
					Program.MsgBoxCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);

				SetWizardButtons(WizardButtonsInfo.Close);
			
				m_UpdateFinished = true;

				System.IntPtr hMainMenu = GetSystemMenu(this.Handle, false);
				EnableMenuItem(hMainMenu, SC_CLOSE, MF_ENABLED);

				return;
			}


			try
			{
				// Lists every file in the unpacked tree, plus each folder that is completely empty
				// so that it is still copied. Example: a.dll at the root plus an empty sub folder
				// gives the items a.dll and sub. A folder that holds only subfolders adds nothing
				// itself. The count adds to the planned steps.
				UpdateConfiguration.alUpdateItems.Clear();
				
				System.Collections.ArrayList alDirectories = new System.Collections.ArrayList();
				alDirectories.Add(strTempUpdateFilesDir);

				string[] strFolders = System.IO.Directory.GetDirectories(strTempUpdateFilesDir, "*.*", System.IO.SearchOption.AllDirectories);
				
				foreach (string strFolder in strFolders)
				{
					alDirectories.Add(strFolder);
				}

				string[] strFilenames = null;
				
				foreach (string strDirectory in alDirectories)
				{
					strFilenames = System.IO.Directory.GetFiles(strDirectory);
					
					if (0 == System.IO.Directory.GetFileSystemEntries(strDirectory).Length)
					{
						UpdateConfiguration.alUpdateItems.Add(strDirectory);
					}
					else
					{
						foreach (string strEntry in strFilenames)
						{
							UpdateConfiguration.alUpdateItems.Add(strEntry);
						}
					}
				}

				UpdateConfiguration.alUpdateItems.Sort();
				m_FilesAndFoldersToProceed += UpdateConfiguration.alUpdateItems.Count;
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,
					Program.MsgBoxCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
	
				SetWizardButtons(WizardButtonsInfo.Close);
			
				m_UpdateFinished = true;

				System.IntPtr hMainMenu = GetSystemMenu(this.Handle, false);
				EnableMenuItem(hMainMenu, SC_CLOSE, MF_ENABLED);

				return;
			}


			// Precompile list: every .exe and .dll already at the top level of the update
			// directory, plus each top-level archive file of those types mapped to the name it
			// will have in the update directory. Example: App.exe present and App.exe plus
			// Tool.exe in the archive give App.exe once and <update dir>\Tool.exe.
			UpdateConfiguration.alNGenItems.Clear();
			string strNGenFile = string.Empty;
			string strNGenFilename = string.Empty;
			try
			{
				strNGenFile = "*.exe";
				
				foreach(string strEntry in System.IO.Directory.GetFiles(UpdateConfiguration.UpdateDirectory, strNGenFile))
				{
					UpdateConfiguration.alNGenItems.Add(strEntry);
				}

				foreach (string strEntry in System.IO.Directory.GetFiles(strTempUpdateFilesDir, strNGenFile))
				{
					strNGenFilename = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, System.IO.Path.GetFileName(strEntry));
					// Contains compares whole strings, so a file present in both places is listed
					// only once.
					if (!UpdateConfiguration.alNGenItems.Contains(strNGenFilename))
					{
						UpdateConfiguration.alNGenItems.Add(strNGenFilename);
					}
				}


				strNGenFile = "*.dll";
				
				foreach(string strEntry in System.IO.Directory.GetFiles(UpdateConfiguration.UpdateDirectory, strNGenFile))
				{
					UpdateConfiguration.alNGenItems.Add(strEntry);
				}

				foreach (string strEntry in System.IO.Directory.GetFiles(strTempUpdateFilesDir, strNGenFile))
				{
					strNGenFilename = System.IO.Path.Combine(UpdateConfiguration.UpdateDirectory, System.IO.Path.GetFileName(strEntry));
					if (!UpdateConfiguration.alNGenItems.Contains(strNGenFilename))
					{
						UpdateConfiguration.alNGenItems.Add(strNGenFilename);
					}
				}

				UpdateConfiguration.alNGenItems.Sort();
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,
					Program.MsgBoxCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
	
				SetWizardButtons(WizardButtonsInfo.Close);
			
				m_UpdateFinished = true;

				System.IntPtr hMainMenu = GetSystemMenu(this.Handle, false);
				EnableMenuItem(hMainMenu, SC_CLOSE, MF_ENABLED);

				return;
			}


			// The progress bar maximum is the sum of the backup folder and backup entries, update
			// items and items to precompile. Example: 1 + 10 + 40 + 25 gives 76.
			m_FilesAndFoldersToProceed += UpdateConfiguration.alNGenItems.Count;
			// Set before any report, so every ProgressValue the worker sends is checked against
			// the full planned count.
			m_UpdateProgressPageUC.m_pbarUpdateProgress.Maximum = m_FilesAndFoldersToProceed;
			m_CurrentProgressValue = 0;

			// A fresh ProgressData clears the file name and the value left over from earlier.
			m_ProgressData = new ProgressData();
			m_backgroundWorker.RunWorkerAsync();
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}



		/// <summary>
		/// Sets the caption and the three button texts for the current language, then lets each
		/// page relabel itself. Called from Load and whenever the start page raises
		/// LanguageChanged.
		/// </summary>
		private void UpdateLanguage()
		{
			switch (LocalizationHelper.WizardLanguage)
			{
			case WizardLanguageInfo.German :
				this.Text = Properties.UpdateWizardFormResources.strWizardCaption_de;
				m_btnBack.Text = Properties.UpdateWizardFormResources.strBtnBack_de;
				m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnNext_de;
				m_btnCancel.Text = Properties.UpdateWizardFormResources.strBtnCancel_de;
				break;
			default :
				this.Text = Properties.UpdateWizardFormResources.strWizardCaption_en;
				m_btnBack.Text = Properties.UpdateWizardFormResources.strBtnBack_en;
				m_btnNext.Text = Properties.UpdateWizardFormResources.strBtnNext_en;
				m_btnCancel.Text = Properties.UpdateWizardFormResources.strBtnCancel_en;
				break;
			}

			m_StartPageUC.UpdateLanguage();
			m_UpdateDirectoryPageUC.UpdateLanguage();
			m_CreateBackupPageUC.UpdateLanguage();
			m_UpdateProgressPageUC.UpdateLanguage();
		}

		#endregion



		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only created when designer components need it, hence the null check
			// before disposing it.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateWizardForm));
			this.m_pnlPages = new System.Windows.Forms.Panel();
			this.m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.m_btnBack = new System.Windows.Forms.Button();
			this.m_btnNext = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_pnlButtons = new System.Windows.Forms.Panel();
			this.m_pnlBlackPiece = new System.Windows.Forms.Panel();
			this.m_lblVersion = new System.Windows.Forms.Label();
			this.m_pnlRedPiece = new System.Windows.Forms.Panel();
			this.m_pnlLogo = new System.Windows.Forms.Panel();
			this.m_picBetaLogo = new System.Windows.Forms.PictureBox();
			this.m_lblLanteRa = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.m_pnlButtons.SuspendLayout();
			this.m_pnlBlackPiece.SuspendLayout();
			this.m_pnlLogo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_picBetaLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// m_pnlPages
			// 
			resources.ApplyResources(this.m_pnlPages, "m_pnlPages");
			this.m_pnlPages.Name = "m_pnlPages";
			// 
			// m_backgroundWorker
			// 
			this.m_backgroundWorker.WorkerReportsProgress = true;
			this.m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.m_backgroundWorker_DoWork);
			this.m_backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.m_backgroundWorker_ProgressChanged);
			this.m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.m_backgroundWorker_RunWorkerCompleted);
			// 
			// m_btnBack
			// 
			resources.ApplyResources(this.m_btnBack, "m_btnBack");
			this.m_btnBack.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_btnBack.ForeColor = System.Drawing.Color.Black;
			this.m_btnBack.Image = global::UpdatePackage.Properties.UpdateWizardFormResources.ArrowLeftEnabled16;
			this.m_btnBack.Name = "m_btnBack";
			this.m_btnBack.UseVisualStyleBackColor = false;
			this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
			// 
			// m_btnNext
			// 
			resources.ApplyResources(this.m_btnNext, "m_btnNext");
			this.m_btnNext.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_btnNext.ForeColor = System.Drawing.Color.Black;
			this.m_btnNext.Image = global::UpdatePackage.Properties.UpdateWizardFormResources.ArrowRightEnabled16;
			this.m_btnNext.Name = "m_btnNext";
			this.m_btnNext.UseVisualStyleBackColor = false;
			this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_btnCancel.ForeColor = System.Drawing.Color.Black;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = false;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// m_pnlButtons
			// 
			this.m_pnlButtons.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_pnlButtons.Controls.Add(this.pictureBox1);
			this.m_pnlButtons.Controls.Add(this.m_btnCancel);
			this.m_pnlButtons.Controls.Add(this.m_btnNext);
			this.m_pnlButtons.Controls.Add(this.m_btnBack);
			resources.ApplyResources(this.m_pnlButtons, "m_pnlButtons");
			this.m_pnlButtons.Name = "m_pnlButtons";
			// 
			// m_pnlBlackPiece
			// 
			this.m_pnlBlackPiece.BackColor = System.Drawing.Color.Black;
			this.m_pnlBlackPiece.Controls.Add(this.m_lblVersion);
			this.m_pnlBlackPiece.Controls.Add(this.m_pnlRedPiece);
			resources.ApplyResources(this.m_pnlBlackPiece, "m_pnlBlackPiece");
			this.m_pnlBlackPiece.Name = "m_pnlBlackPiece";
			// 
			// m_lblVersion
			// 
			resources.ApplyResources(this.m_lblVersion, "m_lblVersion");
			this.m_lblVersion.ForeColor = System.Drawing.Color.White;
			this.m_lblVersion.Name = "m_lblVersion";
			// 
			// m_pnlRedPiece
			// 
			this.m_pnlRedPiece.BackColor = System.Drawing.Color.Red;
			resources.ApplyResources(this.m_pnlRedPiece, "m_pnlRedPiece");
			this.m_pnlRedPiece.Name = "m_pnlRedPiece";
			// 
			// m_pnlLogo
			// 
			this.m_pnlLogo.BackgroundImage = global::UpdatePackage.Properties.UpdateWizardFormResources.Intro;
			resources.ApplyResources(this.m_pnlLogo, "m_pnlLogo");
			this.m_pnlLogo.Controls.Add(this.m_picBetaLogo);
			this.m_pnlLogo.Controls.Add(this.m_lblLanteRa);
			this.m_pnlLogo.Name = "m_pnlLogo";
			// 
			// m_picBetaLogo
			// 
			this.m_picBetaLogo.BackColor = System.Drawing.Color.Transparent;
			this.m_picBetaLogo.Image = global::UpdatePackage.Properties.UpdateWizardFormResources.UpdateLogo;
			resources.ApplyResources(this.m_picBetaLogo, "m_picBetaLogo");
			this.m_picBetaLogo.Name = "m_picBetaLogo";
			this.m_picBetaLogo.TabStop = false;
			// 
			// m_lblLanteRa
			// 
			resources.ApplyResources(this.m_lblLanteRa, "m_lblLanteRa");
			this.m_lblLanteRa.BackColor = System.Drawing.Color.Transparent;
			this.m_lblLanteRa.ForeColor = System.Drawing.Color.White;
			this.m_lblLanteRa.Name = "m_lblLanteRa";
			// 
			// UpdateWizardForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_pnlBlackPiece);
			this.Controls.Add(this.m_pnlLogo);
			this.Controls.Add(this.m_pnlPages);
			this.Controls.Add(this.m_pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateWizardForm";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.UpdateWizardForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateWizard_FormClosing);
			this.Load += new System.EventHandler(this.UpdateWizard_Load);
			this.Shown += new System.EventHandler(this.UpdateWizardForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.m_pnlButtons.ResumeLayout(false);
			this.m_pnlBlackPiece.ResumeLayout(false);
			this.m_pnlBlackPiece.PerformLayout();
			this.m_pnlLogo.ResumeLayout(false);
			this.m_pnlLogo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_picBetaLogo)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
