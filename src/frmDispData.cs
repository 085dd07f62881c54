/*
 * A dialog that lists the entries of an EnumWindows object in a grid, lets the user pick rows and
 * hands that selection to frmMain.OpenWindows. Before the call, the selected rows are copied into
 * the object's ValidData flags, and the grid and buttons are disabled until it returns. Two
 * checkboxes mirror restore settings owned by frmMain: they are loaded on every activation and
 * written back on each change. Helper methods marshal Text, Enabled and Visible changes onto the
 * UI thread so other threads can update the labels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SaveFolderWindows
{
	public class frmDispData : System.Windows.Forms.Form
	{
		// Thread 関連　パラメタ
		private delegate void DispTextCallback( Control cParent, Control cControl, string szMessage ) ;
		/// <summary>
		/// Each callback matches the signature of its helper, so the helper can post itself back to
		/// the UI thread.
		/// </summary>
		private delegate void EnabledControlCallback( Control cParent, Control cControl, bool blEnabled ) ;
		private delegate void SetVisibleCallback( Control cParent, Control cControl, bool blVisible ) ;

		frmMain						m_frmMain;
		/// <summary>
		/// Data shown in the grid; btnOpenFolders_Click overwrites its ValidData flags and needs it
		/// to be non-null.
		/// </summary>
		nsSELTALIAWin32API.EnumWindows	m_cEnumWindows = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnOpenFolders;
		private System.Windows.Forms.Button btnClose;
		public C1.Win.C1FlexGrid.C1FlexGrid gridFolders;
		private System.Windows.Forms.Label lblSelected;
		private System.Windows.Forms.CheckBox checkRestorePosSize;
		private System.Windows.Forms.CheckBox checkRestoreMinMax;

		nsSELTALIAWin32API.EnumWindows	m_cEnumWindowsNow = null;
		private System.Windows.Forms.Label lblCount;

		/// <summary>
		/// Leaves m_cEnumWindows null; it must be supplied through the EnumWindows property before
		/// the open button is used.
		/// </summary>
		public frmDispData( frmMain fMain )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_frmMain		= fMain;
		}	

		public frmDispData( frmMain fMain, ref nsSELTALIAWin32API.EnumWindows cEnumWindows )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_frmMain		= fMain;
			m_cEnumWindows = cEnumWindows;
		}	

		public nsSELTALIAWin32API.EnumWindows EnumWindows
		{
			set
			{
				m_cEnumWindows = value;
			}
			get
			{
				return( m_cEnumWindows );
			}
		}

		private void EnabledControl( Control cParent, Control cControl, bool blEnabled )
		{
			try
			{
				// Off the UI thread, the method re-posts itself through cParent.BeginInvoke and
				// returns at once, so the change happens later. If cParent is already disposed,
				// the change is dropped. Any exception is swallowed.
				if( cControl.InvokeRequired )
				{
					EnabledControlCallback cmdMethod = new EnabledControlCallback( this.EnabledControl );
					//Invokeメソッドを呼び出す
					if (!cParent.IsDisposed)
					{
						cParent.BeginInvoke( cmdMethod, new object[] { cParent, cControl, blEnabled } );
					}
				}
				else
				{
					//Invokeを使用する必要がない場合は、直接内容を指定する
					cControl.Enabled		= blEnabled;
				}
			}
			catch
			{
			}
		}

		private void DispText( Control cParent, Control cControl, string szMessage )
		{
			try
			{
				// Same marshalling rule as EnabledControl: an asynchronous post through cParent,
				// skipped once cParent is disposed.
				if( cControl.InvokeRequired )
				{
					DispTextCallback cmdMethod = new DispTextCallback( this.DispText );
					//Invokeメソッドを呼び出す
					if (!cParent.IsDisposed)
					{
						cParent.BeginInvoke( cmdMethod, new object[] { cParent, cControl, szMessage } );
					}
				}
				else
				{
					//Invokeを使用する必要がない場合は、直接内容を指定する
					cControl.Text		= szMessage;
				}
			}
			catch
			{
			}
		}

		private void SetVisible( Control cParent, Control cControl, bool blVisible )
		{
			try
			{
				// Same marshalling rule as EnabledControl.
				if( cControl.InvokeRequired )
				{
					SetVisibleCallback cmdMethod = new SetVisibleCallback( this.SetVisible );
					//Invokeメソッドを呼び出す
					if (!cParent.IsDisposed)
					{
						cParent.BeginInvoke( cmdMethod, new object[] { cParent, cControl, blVisible } );
					}
				}
				else
				{
					//Invokeを使用する必要がない場合は、直接内容を指定する
					cControl.Visible		= blVisible;
				}
			}
			catch
			{
			}
		}

		private void EnabledMain( bool blEnabled )
		{
			// The two checkboxes are not included and stay usable.
			this.EnabledControl( this, gridFolders, blEnabled );
			this.EnabledControl( this, btnOpenFolders, blEnabled );
			this.EnabledControl( this, btnClose, blEnabled );
		}

		public void DispDataCount( int iCount )
		{
			// For example, 5 displays "Count = 5"; this is safe to call from a worker thread.
			this.DispText( this, lblCount, "Count = " + iCount.ToString() );
		}

		private void DispSelectedCount( int iCount )
		{
			this.DispText( this, lblSelected, "Selected = " + iCount.ToString() );
		}


		private void frmDispData_Load(object sender, System.EventArgs e)
		{
			m_cEnumWindowsNow	= new nsSELTALIAWin32API.EnumWindows();
		}

		private void frmDispData_Activated(object sender, System.EventArgs e)
		{
			try
			{
				// Runs each time the form gains focus, so settings changed in frmMain appear here.
				// Setting Checked raises the CheckedChanged handlers, which write the same values
				// back to frmMain.
				checkRestoreMinMax.Checked		= m_frmMain.GetCheckRestoreMinMax();
				checkRestorePosSize.Checked		= m_frmMain.GetCheckRestorePosSize();
			}
			catch
			{
			}
		}

		private void btnOpenFolders_Click(object sender, System.EventArgs e)
		{
			this.EnabledMain( false );

			// Grid row 0 is the header, so data item ii maps to row ii+1; for example, item 0 is
			// row 1. The grid must hold at least DataCount + 1 rows.
			for( int ii = 0 ; ii < m_cEnumWindows.DataCount ; ii++ )
			{
				if( this.gridFolders.Rows[ii+1].Selected )
				{
					m_cEnumWindows.ValidData[ii]	= true;
				}
				else
				{
					m_cEnumWindows.ValidData[ii]	= false;
				}
			}

			// This runs synchronously on the UI thread, so the controls stay disabled for the
			// whole call.
			m_frmMain.OpenWindows( m_cEnumWindows );

			this.EnabledMain( true );
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hiding keeps the form and its fields alive for reuse; since ControlBox is off, this
			// button is the only way to close it.
			// DialogResult ends ShowDialog first: Mono leaves the owner disabled when a modal form is only hidden.
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		private void gridFolders_SelChange(object sender, System.EventArgs e)
		{
			int		iSelectedCount	= 0;

			// Scans every row, starting from row 0, and shows the total.
			for( int ii = 0 ; ii < this.gridFolders.Rows.Count ; ii++ )
			{
				if( this.gridFolders.Rows[ii].Selected )
				{
					iSelectedCount++;
				}
			}

			this.DispSelectedCount( iSelectedCount );
		}

		private void checkRestorePosSize_CheckedChanged(object sender, System.EventArgs e)
		{
			// The min/max option only matters when position and size are restored, so it is greyed
			// out otherwise, but its checked state is kept.
			if( ((CheckBox)sender).Checked )
			{
				checkRestoreMinMax.Enabled	= true;
			}
			else
			{
				checkRestoreMinMax.Enabled	= false;
			}

			m_frmMain.SetCheckRestorePosSize( ((CheckBox)sender).Checked );
		}

		private void checkRestoreMinMax_CheckedChanged(object sender, System.EventArgs e)
		{
			m_frmMain.SetCheckRestoreMinMax( ((CheckBox)sender).Checked );
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here; the controls are disposed by the base
			// class through Controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDispData));
			this.gridFolders = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnOpenFolders = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblSelected = new System.Windows.Forms.Label();
			this.checkRestorePosSize = new System.Windows.Forms.CheckBox();
			this.checkRestoreMinMax = new System.Windows.Forms.CheckBox();
			this.lblCount = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridFolders)).BeginInit();
			this.SuspendLayout();
			// 
			// gridFolders
			// 
			this.gridFolders.AllowEditing = false;
			this.gridFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridFolders.ColumnInfo = resources.GetString("gridFolders.ColumnInfo");
			this.gridFolders.Location = new System.Drawing.Point(12, 12);
			this.gridFolders.Name = "gridFolders";
			this.gridFolders.Rows.Count = 1;
			this.gridFolders.Rows.DefaultSize = 16;
			this.gridFolders.SelectionMode = ((C1.Win.C1FlexGrid.SelectionModeEnum)(((C1.Win.C1FlexGrid.SelectionModeEnum.Cell 
            | C1.Win.C1FlexGrid.SelectionModeEnum.Row) 
            | C1.Win.C1FlexGrid.SelectionModeEnum.RowRange)));
			this.gridFolders.Size = new System.Drawing.Size(532, 446);
			this.gridFolders.TabIndex = 0;
			this.gridFolders.SelChange += new System.EventHandler(this.gridFolders_SelChange);
			// 
			// btnOpenFolders
			// 
			this.btnOpenFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOpenFolders.Location = new System.Drawing.Point(12, 464);
			this.btnOpenFolders.Name = "btnOpenFolders";
			this.btnOpenFolders.Size = new System.Drawing.Size(143, 48);
			this.btnOpenFolders.TabIndex = 1;
			this.btnOpenFolders.Text = "開く";
			this.btnOpenFolders.UseVisualStyleBackColor = true;
			this.btnOpenFolders.Click += new System.EventHandler(this.btnOpenFolders_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(401, 516);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(143, 48);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblSelected
			// 
			this.lblSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSelected.Location = new System.Drawing.Point(161, 491);
			this.lblSelected.Name = "lblSelected";
			this.lblSelected.Size = new System.Drawing.Size(165, 24);
			this.lblSelected.TabIndex = 10;
			this.lblSelected.Text = "Selected = 0";
			this.lblSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkRestorePosSize
			// 
			this.checkRestorePosSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkRestorePosSize.Checked = true;
			this.checkRestorePosSize.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkRestorePosSize.Location = new System.Drawing.Point(12, 518);
			this.checkRestorePosSize.Name = "checkRestorePosSize";
			this.checkRestorePosSize.Size = new System.Drawing.Size(162, 24);
			this.checkRestorePosSize.TabIndex = 11;
			this.checkRestorePosSize.Text = "位置・サイズを設定する";
			this.checkRestorePosSize.UseVisualStyleBackColor = true;
			this.checkRestorePosSize.CheckedChanged += new System.EventHandler(this.checkRestorePosSize_CheckedChanged);
			// 
			// checkRestoreMinMax
			// 
			this.checkRestoreMinMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkRestoreMinMax.Checked = true;
			this.checkRestoreMinMax.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkRestoreMinMax.Location = new System.Drawing.Point(12, 545);
			this.checkRestoreMinMax.Name = "checkRestoreMinMax";
			this.checkRestoreMinMax.Size = new System.Drawing.Size(162, 24);
			this.checkRestoreMinMax.TabIndex = 12;
			this.checkRestoreMinMax.Text = "最小化・最大化も設定する";
			this.checkRestoreMinMax.UseVisualStyleBackColor = true;
			this.checkRestoreMinMax.CheckedChanged += new System.EventHandler(this.checkRestoreMinMax_CheckedChanged);
			// 
			// lblCount
			// 
			this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblCount.Location = new System.Drawing.Point(161, 464);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(165, 24);
			this.lblCount.TabIndex = 13;
			this.lblCount.Text = "Count = 0";
			this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmDispData
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(556, 576);
			this.ControlBox = false;
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.checkRestorePosSize);
			this.Controls.Add(this.checkRestoreMinMax);
			this.Controls.Add(this.lblSelected);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOpenFolders);
			this.Controls.Add(this.gridFolders);
			this.Name = "frmDispData";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "保存されたリスト";
			this.Activated += new System.EventHandler(this.frmDispData_Activated);
			this.Load += new System.EventHandler(this.frmDispData_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridFolders)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
