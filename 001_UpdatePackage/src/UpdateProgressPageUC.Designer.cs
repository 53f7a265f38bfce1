namespace UpdatePackage {
    partial class UpdateProgressPageUC {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_lblUpdatingTheSoftware = new System.Windows.Forms.Label();
            this.m_lblCurrentFileInProgressLabel = new System.Windows.Forms.Label();
            this.m_lblCurrentFileInProgressValue = new System.Windows.Forms.Label();
            this.m_picCreatingBackup = new System.Windows.Forms.PictureBox();
            this.m_lblCreatingBackup = new System.Windows.Forms.Label();
            this.m_picCopyingNewFiles = new System.Windows.Forms.PictureBox();
            this.m_lblCopyingNewFiles = new System.Windows.Forms.Label();
            this.m_picFinalizingUpdate = new System.Windows.Forms.PictureBox();
            this.m_lblFinalizingUpdate = new System.Windows.Forms.Label();
            this.m_lblUpdateProgress = new System.Windows.Forms.Label();
            this.m_lblUpdateProgressPercentage = new System.Windows.Forms.Label();
            this.m_pbarUpdateProgress = new UpdatePackage.CustomProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_picCreatingBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picCopyingNewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picFinalizingUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblUpdatingTheSoftware
            // 
            this.m_lblUpdatingTheSoftware.AutoSize = true;
            this.m_lblUpdatingTheSoftware.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblUpdatingTheSoftware.Location = new System.Drawing.Point(25, 33);
            this.m_lblUpdatingTheSoftware.Name = "m_lblUpdatingTheSoftware";
            this.m_lblUpdatingTheSoftware.Size = new System.Drawing.Size(343, 17);
            this.m_lblUpdatingTheSoftware.TabIndex = 0;
            this.m_lblUpdatingTheSoftware.Text = "Please click \"Start Update\" to start updating the Software.";
            // 
            // m_lblCurrentFileInProgressLabel
            // 
            this.m_lblCurrentFileInProgressLabel.AutoSize = true;
            this.m_lblCurrentFileInProgressLabel.Location = new System.Drawing.Point(42, 145);
            this.m_lblCurrentFileInProgressLabel.Name = "m_lblCurrentFileInProgressLabel";
            this.m_lblCurrentFileInProgressLabel.Size = new System.Drawing.Size(129, 13);
            this.m_lblCurrentFileInProgressLabel.TabIndex = 4;
            this.m_lblCurrentFileInProgressLabel.Text = "Current file in progress:";
            // 
            // m_lblCurrentFileInProgressValue
            // 
            this.m_lblCurrentFileInProgressValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCurrentFileInProgressValue.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.m_lblCurrentFileInProgressValue.Location = new System.Drawing.Point(42, 162);
            this.m_lblCurrentFileInProgressValue.Name = "m_lblCurrentFileInProgressValue";
            this.m_lblCurrentFileInProgressValue.Size = new System.Drawing.Size(453, 40);
            this.m_lblCurrentFileInProgressValue.TabIndex = 5;
            this.m_lblCurrentFileInProgressValue.UseMnemonic = false;
            // 
            // m_picCreatingBackup
            // 
            this.m_picCreatingBackup.Location = new System.Drawing.Point(45, 66);
            this.m_picCreatingBackup.Name = "m_picCreatingBackup";
            this.m_picCreatingBackup.Size = new System.Drawing.Size(16, 16);
            this.m_picCreatingBackup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_picCreatingBackup.TabIndex = 5;
            this.m_picCreatingBackup.TabStop = false;
            // 
            // m_lblCreatingBackup
            // 
            this.m_lblCreatingBackup.AutoSize = true;
            this.m_lblCreatingBackup.Location = new System.Drawing.Point(67, 68);
            this.m_lblCreatingBackup.Name = "m_lblCreatingBackup";
            this.m_lblCreatingBackup.Size = new System.Drawing.Size(81, 13);
            this.m_lblCreatingBackup.TabIndex = 1;
            this.m_lblCreatingBackup.Text = "Create backup";
            // 
            // m_picCopyingNewFiles
            // 
            this.m_picCopyingNewFiles.Location = new System.Drawing.Point(45, 88);
            this.m_picCopyingNewFiles.Name = "m_picCopyingNewFiles";
            this.m_picCopyingNewFiles.Size = new System.Drawing.Size(16, 16);
            this.m_picCopyingNewFiles.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_picCopyingNewFiles.TabIndex = 7;
            this.m_picCopyingNewFiles.TabStop = false;
            // 
            // m_lblCopyingNewFiles
            // 
            this.m_lblCopyingNewFiles.AutoSize = true;
            this.m_lblCopyingNewFiles.Location = new System.Drawing.Point(67, 90);
            this.m_lblCopyingNewFiles.Name = "m_lblCopyingNewFiles";
            this.m_lblCopyingNewFiles.Size = new System.Drawing.Size(82, 13);
            this.m_lblCopyingNewFiles.TabIndex = 2;
            this.m_lblCopyingNewFiles.Text = "Copy new files";
            // 
            // m_picFinalizingUpdate
            // 
            this.m_picFinalizingUpdate.Location = new System.Drawing.Point(45, 110);
            this.m_picFinalizingUpdate.Name = "m_picFinalizingUpdate";
            this.m_picFinalizingUpdate.Size = new System.Drawing.Size(16, 16);
            this.m_picFinalizingUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_picFinalizingUpdate.TabIndex = 9;
            this.m_picFinalizingUpdate.TabStop = false;
            // 
            // m_lblFinalizingUpdate
            // 
            this.m_lblFinalizingUpdate.AutoSize = true;
            this.m_lblFinalizingUpdate.Location = new System.Drawing.Point(67, 112);
            this.m_lblFinalizingUpdate.Name = "m_lblFinalizingUpdate";
            this.m_lblFinalizingUpdate.Size = new System.Drawing.Size(86, 13);
            this.m_lblFinalizingUpdate.TabIndex = 3;
            this.m_lblFinalizingUpdate.Text = "Finalize update";
            // 
            // m_lblUpdateProgress
            // 
            this.m_lblUpdateProgress.AutoSize = true;
            this.m_lblUpdateProgress.Location = new System.Drawing.Point(42, 213);
            this.m_lblUpdateProgress.Name = "m_lblUpdateProgress";
            this.m_lblUpdateProgress.Size = new System.Drawing.Size(96, 13);
            this.m_lblUpdateProgress.TabIndex = 6;
            this.m_lblUpdateProgress.Text = "Update progress:";
            // 
            // m_lblUpdateProgressPercentage
            // 
            this.m_lblUpdateProgressPercentage.AutoSize = true;
            this.m_lblUpdateProgressPercentage.Location = new System.Drawing.Point(299, 234);
            this.m_lblUpdateProgressPercentage.Name = "m_lblUpdateProgressPercentage";
            this.m_lblUpdateProgressPercentage.Size = new System.Drawing.Size(25, 13);
            this.m_lblUpdateProgressPercentage.TabIndex = 8;
            this.m_lblUpdateProgressPercentage.Text = "0 %";
            // 
            // m_pbarUpdateProgress
            // 
            this.m_pbarUpdateProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pbarUpdateProgress.Location = new System.Drawing.Point(43, 230);
            this.m_pbarUpdateProgress.Margin = new System.Windows.Forms.Padding(0);
            this.m_pbarUpdateProgress.Name = "m_pbarUpdateProgress";
            this.m_pbarUpdateProgress.Size = new System.Drawing.Size(250, 20);
            this.m_pbarUpdateProgress.TabIndex = 7;
            this.m_pbarUpdateProgress.TabStop = false;
            // 
            // UpdateProgressPageUC
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_pbarUpdateProgress);
            this.Controls.Add(this.m_lblUpdateProgressPercentage);
            this.Controls.Add(this.m_lblUpdateProgress);
            this.Controls.Add(this.m_lblFinalizingUpdate);
            this.Controls.Add(this.m_picFinalizingUpdate);
            this.Controls.Add(this.m_lblCopyingNewFiles);
            this.Controls.Add(this.m_picCopyingNewFiles);
            this.Controls.Add(this.m_lblCreatingBackup);
            this.Controls.Add(this.m_picCreatingBackup);
            this.Controls.Add(this.m_lblCurrentFileInProgressValue);
            this.Controls.Add(this.m_lblCurrentFileInProgressLabel);
            this.Controls.Add(this.m_lblUpdatingTheSoftware);
            this.Name = "UpdateProgressPageUC";
            this.Size = new System.Drawing.Size(640, 300);
            ((System.ComponentModel.ISupportInitialize)(this.m_picCreatingBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picCopyingNewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picFinalizingUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label m_lblUpdatingTheSoftware;
        private System.Windows.Forms.Label m_lblCurrentFileInProgressLabel;
        public System.Windows.Forms.Label m_lblCurrentFileInProgressValue;
        public System.Windows.Forms.PictureBox m_picCreatingBackup;
        public System.Windows.Forms.PictureBox m_picCopyingNewFiles;
        public System.Windows.Forms.PictureBox m_picFinalizingUpdate;
        public System.Windows.Forms.Label m_lblUpdateProgressPercentage;
        public CustomProgressBar m_pbarUpdateProgress;
        public System.Windows.Forms.Label m_lblCopyingNewFiles;
        public System.Windows.Forms.Label m_lblFinalizingUpdate;
        public System.Windows.Forms.Label m_lblCreatingBackup;
        public System.Windows.Forms.Label m_lblUpdateProgress;
    }
}
