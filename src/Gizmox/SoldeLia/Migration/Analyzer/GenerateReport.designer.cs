using Gizmox.SoldeLia.Migration.Common;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common.Controls;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	partial class GenerateReport
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar mobjProgressBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label mobjProgressLabel;
		private Gizmox.SoldeLia.Migration.Common.Controls.AdView mobjAdView;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mobjProgressBar = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.mobjProgressLabel = new System.Windows.Forms.Label();
			this.mobjAdView = new Gizmox.SoldeLia.Migration.Common.Controls.AdView();
			this.SuspendLayout();
			// 
			// mobjSubtitleLabel
			// 
			this.mobjSubtitleLabel.Text = "This step generated the report for transposing your application.";
			// 
			// mobjTitleLabel
			// 
			this.mobjTitleLabel.Text = "Generating Report Step";
			// 
			// mobjProgressBar
			// 
			this.mobjProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjProgressBar.Location = new System.Drawing.Point(12, 160);
			this.mobjProgressBar.Name = "mobjProgressBar";
			this.mobjProgressBar.Size = new System.Drawing.Size(563, 23);
			this.mobjProgressBar.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(9, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(349, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Please wait while we are generating report for your application:";
			// 
			// mobjProgressLabel
			// 
			this.mobjProgressLabel.BackColor = System.Drawing.Color.Transparent;
			this.mobjProgressLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mobjProgressLabel.Location = new System.Drawing.Point(9, 135);
			this.mobjProgressLabel.Name = "mobjProgressLabel";
			this.mobjProgressLabel.Size = new System.Drawing.Size(475, 22);
			this.mobjProgressLabel.TabIndex = 3;
			this.mobjProgressLabel.Text = "[Progress Label]";
			// 
			// mobjAdView
			// 
			this.mobjAdView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjAdView.BackColor = System.Drawing.Color.Transparent;
			this.mobjAdView.Location = new System.Drawing.Point(12, 189);
			this.mobjAdView.Name = "mobjAdView";
			this.mobjAdView.Size = new System.Drawing.Size(563, 202);
			this.mobjAdView.TabIndex = 5;
			// 
			// GenerateReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mobjAdView);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mobjProgressBar);
			this.Controls.Add(this.mobjProgressLabel);
			this.Name = "GenerateReport";
			this.Controls.SetChildIndex(this.mobjProgressLabel, 0);
			this.Controls.SetChildIndex(this.mobjProgressBar, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.mobjAdView, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
