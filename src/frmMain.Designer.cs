namespace SaveFolderWindows
{
    partial class frmMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.btnOpenFolders = new System.Windows.Forms.Button();
            this.btnSaveFolder = new System.Windows.Forms.Button();
            this.btnCloseFolder = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSaveFilename = new System.Windows.Forms.TextBox();
            this.btnReferFile = new System.Windows.Forms.Button();
            this.btnDispFileData = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblSelected = new System.Windows.Forms.Label();
            this.checkRestoreMinMax = new System.Windows.Forms.CheckBox();
            this.checkRestorePosSize = new System.Windows.Forms.CheckBox();
            this.btnCloseFolderWithoutSelected = new System.Windows.Forms.Button();
            this.checkRestoreReverseOrder = new System.Windows.Forms.CheckBox();
            this.btnStopLoadFolder = new System.Windows.Forms.Button();
            this.btnRestoreWindow = new System.Windows.Forms.Button();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.btnMinimizeWindow = new System.Windows.Forms.Button();
            this.btnMaxmizeWindow = new System.Windows.Forms.Button();
            this.gridFolders = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(380, 387);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(97, 56);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "再読込";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblCount
            // 
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCount.Location = new System.Drawing.Point(10, 349);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(165, 24);
            this.lblCount.TabIndex = 2;
            this.lblCount.Text = "Count = 0";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOpenFolders
            // 
            this.btnOpenFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpenFolders.Location = new System.Drawing.Point(12, 409);
            this.btnOpenFolders.Name = "btnOpenFolders";
            this.btnOpenFolders.Size = new System.Drawing.Size(97, 56);
            this.btnOpenFolders.TabIndex = 2;
            this.btnOpenFolders.Text = "開く";
            this.btnOpenFolders.UseVisualStyleBackColor = true;
            this.btnOpenFolders.Click += new System.EventHandler(this.btnOpenFolders_Click);
            // 
            // btnSaveFolder
            // 
            this.btnSaveFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveFolder.Location = new System.Drawing.Point(555, 387);
            this.btnSaveFolder.Name = "btnSaveFolder";
            this.btnSaveFolder.Size = new System.Drawing.Size(97, 56);
            this.btnSaveFolder.TabIndex = 10;
            this.btnSaveFolder.Text = "保存";
            this.btnSaveFolder.UseVisualStyleBackColor = true;
            this.btnSaveFolder.Click += new System.EventHandler(this.btnSaveFolder_Click);
            // 
            // btnCloseFolder
            // 
            this.btnCloseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloseFolder.Location = new System.Drawing.Point(226, 474);
            this.btnCloseFolder.Name = "btnCloseFolder";
            this.btnCloseFolder.Size = new System.Drawing.Size(97, 56);
            this.btnCloseFolder.TabIndex = 11;
            this.btnCloseFolder.Text = "選択を閉じる";
            this.btnCloseFolder.UseVisualStyleBackColor = true;
            this.btnCloseFolder.Click += new System.EventHandler(this.btnCloseFolder_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnd.Location = new System.Drawing.Point(668, 387);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(97, 56);
            this.btnEnd.TabIndex = 1;
            this.btnEnd.Text = "終了";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(26, 565);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "保存ファイル名";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSaveFilename
            // 
            this.txtSaveFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSaveFilename.Location = new System.Drawing.Point(144, 567);
            this.txtSaveFilename.Name = "txtSaveFilename";
            this.txtSaveFilename.Size = new System.Drawing.Size(550, 19);
            this.txtSaveFilename.TabIndex = 6;
            // 
            // btnReferFile
            // 
            this.btnReferFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReferFile.Location = new System.Drawing.Point(700, 565);
            this.btnReferFile.Name = "btnReferFile";
            this.btnReferFile.Size = new System.Drawing.Size(65, 23);
            this.btnReferFile.TabIndex = 7;
            this.btnReferFile.Text = "参照...";
            this.btnReferFile.UseVisualStyleBackColor = true;
            this.btnReferFile.Click += new System.EventHandler(this.btnReferFile_Click);
            // 
            // btnDispFileData
            // 
            this.btnDispFileData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDispFileData.Location = new System.Drawing.Point(668, 526);
            this.btnDispFileData.Name = "btnDispFileData";
            this.btnDispFileData.Size = new System.Drawing.Size(97, 33);
            this.btnDispFileData.TabIndex = 8;
            this.btnDispFileData.Text = "表示...";
            this.btnDispFileData.UseVisualStyleBackColor = true;
            this.btnDispFileData.Click += new System.EventHandler(this.btnDispFileData_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lblSelected
            // 
            this.lblSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelected.Location = new System.Drawing.Point(10, 373);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(165, 24);
            this.lblSelected.TabIndex = 9;
            this.lblSelected.Text = "Selected = 0";
            this.lblSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkRestoreMinMax
            // 
            this.checkRestoreMinMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkRestoreMinMax.Checked = true;
            this.checkRestoreMinMax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkRestoreMinMax.Location = new System.Drawing.Point(12, 498);
            this.checkRestoreMinMax.Name = "checkRestoreMinMax";
            this.checkRestoreMinMax.Size = new System.Drawing.Size(162, 24);
            this.checkRestoreMinMax.TabIndex = 4;
            this.checkRestoreMinMax.Text = "最小化・最大化も設定する";
            this.checkRestoreMinMax.UseVisualStyleBackColor = true;
            // 
            // checkRestorePosSize
            // 
            this.checkRestorePosSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkRestorePosSize.Checked = true;
            this.checkRestorePosSize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkRestorePosSize.Location = new System.Drawing.Point(12, 471);
            this.checkRestorePosSize.Name = "checkRestorePosSize";
            this.checkRestorePosSize.Size = new System.Drawing.Size(162, 24);
            this.checkRestorePosSize.TabIndex = 3;
            this.checkRestorePosSize.Text = "位置・サイズを設定する";
            this.checkRestorePosSize.UseVisualStyleBackColor = true;
            this.checkRestorePosSize.CheckedChanged += new System.EventHandler(this.checkRestorePosSize_CheckedChanged);
            // 
            // btnCloseFolderWithoutSelected
            // 
            this.btnCloseFolderWithoutSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloseFolderWithoutSelected.Location = new System.Drawing.Point(329, 474);
            this.btnCloseFolderWithoutSelected.Name = "btnCloseFolderWithoutSelected";
            this.btnCloseFolderWithoutSelected.Size = new System.Drawing.Size(117, 56);
            this.btnCloseFolderWithoutSelected.TabIndex = 12;
            this.btnCloseFolderWithoutSelected.Text = "選択以外を閉じる";
            this.btnCloseFolderWithoutSelected.UseVisualStyleBackColor = true;
            this.btnCloseFolderWithoutSelected.Click += new System.EventHandler(this.btnCloseFolderWithoutSelected_Click);
            // 
            // checkRestoreReverseOrder
            // 
            this.checkRestoreReverseOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkRestoreReverseOrder.Location = new System.Drawing.Point(12, 526);
            this.checkRestoreReverseOrder.Name = "checkRestoreReverseOrder";
            this.checkRestoreReverseOrder.Size = new System.Drawing.Size(162, 24);
            this.checkRestoreReverseOrder.TabIndex = 5;
            this.checkRestoreReverseOrder.Text = "逆順";
            this.checkRestoreReverseOrder.UseVisualStyleBackColor = true;
            // 
            // btnStopLoadFolder
            // 
            this.btnStopLoadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStopLoadFolder.Location = new System.Drawing.Point(12, 409);
            this.btnStopLoadFolder.Name = "btnStopLoadFolder";
            this.btnStopLoadFolder.Size = new System.Drawing.Size(97, 56);
            this.btnStopLoadFolder.TabIndex = 2;
            this.btnStopLoadFolder.Text = "中止";
            this.btnStopLoadFolder.UseVisualStyleBackColor = true;
            this.btnStopLoadFolder.Visible = false;
            this.btnStopLoadFolder.Click += new System.EventHandler(this.btnStopLoadFolder_Click);
            // 
            // btnRestoreWindow
            // 
            this.btnRestoreWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRestoreWindow.Location = new System.Drawing.Point(465, 474);
            this.btnRestoreWindow.Name = "btnRestoreWindow";
            this.btnRestoreWindow.Size = new System.Drawing.Size(97, 56);
            this.btnRestoreWindow.TabIndex = 13;
            this.btnRestoreWindow.Text = "元のサイズに戻す";
            this.btnRestoreWindow.UseVisualStyleBackColor = true;
            this.btnRestoreWindow.Click += new System.EventHandler(this.btnRestoreWindow_Click);
            // 
            // lblCurrent
            // 
            this.lblCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrent.Location = new System.Drawing.Point(181, 349);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(584, 24);
            this.lblCurrent.TabIndex = 16;
            this.lblCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMinimizeWindow
            // 
            this.btnMinimizeWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMinimizeWindow.Location = new System.Drawing.Point(572, 506);
            this.btnMinimizeWindow.Name = "btnMinimizeWindow";
            this.btnMinimizeWindow.Size = new System.Drawing.Size(58, 29);
            this.btnMinimizeWindow.TabIndex = 15;
            this.btnMinimizeWindow.Text = "最小化";
            this.btnMinimizeWindow.UseVisualStyleBackColor = true;
            this.btnMinimizeWindow.Click += new System.EventHandler(this.btnMinimizeWindow_Click);
            // 
            // btnMaxmizeWindow
            // 
            this.btnMaxmizeWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMaxmizeWindow.Location = new System.Drawing.Point(572, 471);
            this.btnMaxmizeWindow.Name = "btnMaxmizeWindow";
            this.btnMaxmizeWindow.Size = new System.Drawing.Size(58, 29);
            this.btnMaxmizeWindow.TabIndex = 14;
            this.btnMaxmizeWindow.Text = "最大化";
            this.btnMaxmizeWindow.UseVisualStyleBackColor = true;
            this.btnMaxmizeWindow.Click += new System.EventHandler(this.btnMaxmizeWindow_Click);
            // 
            // gridFolders
            // 
            this.gridFolders.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFolders.AllowEditing = false;
            this.gridFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridFolders.ColumnInfo = "3,0,0,0,0,-1,Columns:0{Name:\"colWindowHandle\";Caption:\"WindowHandle\";}\t1{Name:\"coClass\"" +
                ";Caption:\"Class\";}\t2{Name:\"colName\";Caption:\"Name\";}\t";
            this.gridFolders.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.gridFolders.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.gridFolders.ColumnPickerInfo.ShowToolButton = false;
            this.gridFolders.Location = new System.Drawing.Point(12, 12);
            this.gridFolders.Name = "gridFolders";
            this.gridFolders.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.gridFolders.Size = new System.Drawing.Size(753, 334);
            this.gridFolders.TabIndex = 0;
            this.gridFolders.SelChange += new System.EventHandler(this.gridFolders_SelChange);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 600);
            this.Controls.Add(this.gridFolders);
            this.Controls.Add(this.btnMaxmizeWindow);
            this.Controls.Add(this.btnMinimizeWindow);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.btnRestoreWindow);
            this.Controls.Add(this.btnStopLoadFolder);
            this.Controls.Add(this.checkRestoreReverseOrder);
            this.Controls.Add(this.btnCloseFolderWithoutSelected);
            this.Controls.Add(this.checkRestorePosSize);
            this.Controls.Add(this.checkRestoreMinMax);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.btnDispFileData);
            this.Controls.Add(this.btnReferFile);
            this.Controls.Add(this.txtSaveFilename);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnCloseFolder);
            this.Controls.Add(this.btnSaveFolder);
            this.Controls.Add(this.btnOpenFolders);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnRefresh);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.Text = "Save Folder Windows";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.DoubleClick += new System.EventHandler(this.frmMain_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private C1.Win.C1FlexGrid.C1FlexGrid gridFolders;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button btnOpenFolders;
        private System.Windows.Forms.Button btnSaveFolder;
        private System.Windows.Forms.Button btnCloseFolder;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSaveFilename;
        private System.Windows.Forms.Button btnReferFile;
        private System.Windows.Forms.Button btnDispFileData;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblSelected;
        private System.Windows.Forms.CheckBox checkRestoreMinMax;
        private System.Windows.Forms.CheckBox checkRestorePosSize;
        private System.Windows.Forms.Button btnCloseFolderWithoutSelected;
        private System.Windows.Forms.CheckBox checkRestoreReverseOrder;
        private System.Windows.Forms.Button btnStopLoadFolder;
        private System.Windows.Forms.Button btnRestoreWindow;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.Button btnMinimizeWindow;
        private System.Windows.Forms.Button btnMaxmizeWindow;
        #endregion
    }
}
