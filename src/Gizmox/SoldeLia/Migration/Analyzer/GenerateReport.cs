/*
 * Builds a database report when this wizard step becomes active, then moves the wizard on. On
 * activation it starts the ad view and asks the current database to create a report, passing
 * itself as the IDOMDatabaseReportClient whose Log, SetProgressRange and SetProgress methods drive
 * the progress label and bar. If disposal has not begun by then, it marks the step done, refreshes
 * the buttons and loads the next step. OnStepDispose sets the disposing flag, which makes the
 * callbacks and the finishing path leave the controls untouched.
 */
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common.Controls;
using Gizmox.SoldeLia.Migration.Common;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	internal partial class GenerateReport : WizardStep, IDOMDatabaseReportClient
	{
		private bool mblnIsGenerateReportStepDone = false;
		private DOMDatabaseReport mobjDOMDatabaseReport = null;
		private bool mblnIsDisposing = false;

		public GenerateReport()
		{
			InitializeComponent();
		}

		public GenerateReport(WizardForm objWizardForm) : base(objWizardForm)
		{
			InitializeComponent();
		}

		protected override void OnDeactivateStep()
		{
			base.OnDeactivateStep();

			this.mobjAdView.Stop();
		}

		protected override void OnActivateStep()
		{
			base.OnActivateStep();
			// The ad view runs only while the step is active; OnDeactivateStep stops it.
			this.mobjAdView.Start(CurrentAdStore);

			DOMDatabase objDatabase = this.CurrentDatabase;

			// With no current database no report is made and CurrentReport stays null, yet the
			// step still finishes below.
			if (objDatabase != null)
			{			
				this.mobjDOMDatabaseReport = objDatabase.CreateReport(this);
		    }

		    // If Log ran during CreateReport, its DoEvents may have let OnStepDispose run, so the
		    // controls must not be used.
		    if (this.mblnIsDisposing)
		    {
		        return;
		    }

		    this.mobjProgressLabel.Text = "Done.";
		    // Set before UpdateButtonStates so CanDoNext already returns true when the buttons
		    // refresh.
		    this.mblnIsGenerateReportStepDone = true;

		    UpdateButtonStates();
    
		    LoadNextStep();
		}

		public override DOMDatabaseReport CurrentReport
		{
			get
			{
				return mobjDOMDatabaseReport;
			}
		}

		public override bool CanDoHelp
		{
			get
			{
				return false;
			}
		}

		public override bool CanDoPrevious
		{
			get
			{
				return false;
			}
		}

		public override bool CanDoNext
		{
			get
			{
				return mblnIsGenerateReportStepDone;
			}
		}

		public override bool CanDoClose
		{
			get
			{
				return true;
			}
		}

		protected override void OnStepDispose()
		{
			base.OnStepDispose();
			// Read by the three client callbacks and by OnActivateStep.
			this.mblnIsDisposing = true;
		}

		#region IDOMDatabaseReportClient Members
		void IDOMDatabaseReportClient.Log(string strMessage)
		{
			if (this.mblnIsDisposing)
			{
				return;
			}
			this.mobjProgressLabel.Text = strMessage;
			// Pumps pending messages so the new label text can repaint while the report is still
			// being built.
			Application.DoEvents();
		}

		void IDOMDatabaseReportClient.SetProgressRange(int intMinimumValue, int intMaximumValue)
		{
			if (this.mblnIsDisposing)
			{
				return;
			}
			this.mobjProgressBar.Minimum = intMinimumValue;
			this.mobjProgressBar.Maximum = intMaximumValue;
		}

		void IDOMDatabaseReportClient.SetProgress(int intProgress)
		{
			if (this.mblnIsDisposing)
			{
				return;
			}
			this.mobjProgressBar.Value = intProgress;
		}

		#endregion
	}
}
