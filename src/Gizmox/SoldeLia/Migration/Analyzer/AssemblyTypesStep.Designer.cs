namespace Gizmox.SoldeLia.Migration.Analyzer {
	partial class AssemblyTypesStep {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.mobjAssemblyList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.mobjClosedRadioButton = new System.Windows.Forms.RadioButton();
			this.mobjOpenRadioButton = new System.Windows.Forms.RadioButton();
			this.mobjCommonRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// mobjSubtitleLabel
			// 
			this.mobjSubtitleLabel.Text = "This step allows you to define assembly types.";
			// 
			// mobjTitleLabel
			// 
			this.mobjTitleLabel.Text = "Assembly Types Definition Step";
			// 
			// mobjAssemblyList
			// 
			this.mobjAssemblyList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjAssemblyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.mobjAssemblyList.FullRowSelect = true;
			this.mobjAssemblyList.HideSelection = false;
			this.mobjAssemblyList.Location = new System.Drawing.Point(12, 98);
			this.mobjAssemblyList.Name = "mobjAssemblyList";
			this.mobjAssemblyList.Size = new System.Drawing.Size(572, 224);
			this.mobjAssemblyList.TabIndex = 1;
			this.mobjAssemblyList.UseCompatibleStateImageBehavior = false;
			this.mobjAssemblyList.View = System.Windows.Forms.View.Details;
			this.mobjAssemblyList.SelectedIndexChanged += new System.EventHandler(this.mobjAssemblyList_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Assembly Name";
			this.columnHeader1.Width = 288;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Assembly Type";
			this.columnHeader2.Width = 158;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 9F);
			this.label1.Location = new System.Drawing.Point(9, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(210, 14);
			this.label1.TabIndex = 2;
			this.label1.Text = "Please define your assembly roles:";
			// 
			// mobjClosedRadioButton
			// 
			this.mobjClosedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mobjClosedRadioButton.AutoSize = true;
			this.mobjClosedRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.mobjClosedRadioButton.Checked = true;
			this.mobjClosedRadioButton.Font = new System.Drawing.Font("Arial", 9F);
			this.mobjClosedRadioButton.Location = new System.Drawing.Point(12, 351);
			this.mobjClosedRadioButton.Name = "mobjClosedRadioButton";
			this.mobjClosedRadioButton.Size = new System.Drawing.Size(284, 19);
			this.mobjClosedRadioButton.TabIndex = 3;
			this.mobjClosedRadioButton.TabStop = true;
			this.mobjClosedRadioButton.Text = "Closed (I don\'t have the code for this assembly)";
			this.mobjClosedRadioButton.UseVisualStyleBackColor = false;
			this.mobjClosedRadioButton.CheckedChanged += new System.EventHandler(this.mobjClosedRadioButton_CheckedChanged);
			// 
			// mobjOpenRadioButton
			// 
			this.mobjOpenRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mobjOpenRadioButton.AutoSize = true;
			this.mobjOpenRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.mobjOpenRadioButton.Font = new System.Drawing.Font("Arial", 9F);
			this.mobjOpenRadioButton.Location = new System.Drawing.Point(12, 328);
			this.mobjOpenRadioButton.Name = "mobjOpenRadioButton";
			this.mobjOpenRadioButton.Size = new System.Drawing.Size(245, 19);
			this.mobjOpenRadioButton.TabIndex = 5;
			this.mobjOpenRadioButton.Text = "Open (I have the code for this assembly)";
			this.mobjOpenRadioButton.UseVisualStyleBackColor = false;
			this.mobjOpenRadioButton.CheckedChanged += new System.EventHandler(this.mobjOpenRadioButton_CheckedChanged);
			// 
			// mobjCommonRadioButton
			// 
			this.mobjCommonRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mobjCommonRadioButton.AutoSize = true;
			this.mobjCommonRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.mobjCommonRadioButton.Font = new System.Drawing.Font("Arial", 9F);
			this.mobjCommonRadioButton.Location = new System.Drawing.Point(12, 374);
			this.mobjCommonRadioButton.Name = "mobjCommonRadioButton";
			this.mobjCommonRadioButton.Size = new System.Drawing.Size(445, 19);
			this.mobjCommonRadioButton.TabIndex = 6;
			this.mobjCommonRadioButton.TabStop = true;
			this.mobjCommonRadioButton.Text = "Common (I don\'t have the code for this assembly, but it can run on web as is)";
			this.mobjCommonRadioButton.UseVisualStyleBackColor = false;
			this.mobjCommonRadioButton.CheckedChanged += new System.EventHandler(this.mobjCommonRadioButton_CheckedChanged);
			// 
			// AssemblyTypesStep
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mobjCommonRadioButton);
			this.Controls.Add(this.mobjOpenRadioButton);
			this.Controls.Add(this.mobjClosedRadioButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mobjAssemblyList);
			this.Name = "AssemblyTypesStep";
			this.Controls.SetChildIndex(this.mobjAssemblyList, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.mobjClosedRadioButton, 0);
			this.Controls.SetChildIndex(this.mobjOpenRadioButton, 0);
			this.Controls.SetChildIndex(this.mobjCommonRadioButton, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ListView mobjAssemblyList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton mobjClosedRadioButton;
		private System.Windows.Forms.RadioButton mobjOpenRadioButton;
		private System.Windows.Forms.RadioButton mobjCommonRadioButton;
	}
}
