using System.ComponentModel;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Analyzer;

namespace Gizmox.SoldeLia.Migration.Common.Wizards.Assesment 
{
	/// <summary>
	/// The assessment wizard form.
	/// </summary>
	internal class CompiledAssessmentForm : WizardForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
		
		#region Windows Form Designer generated code

		/// <summary>
		/// Initializes the form's components.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Text = "CloudMove AssessmentTool (Beta 1.0) - Visual SoldeLia";
		}

		#endregion

		/// <summary>
		/// Ctor
		/// </summary>
		public CompiledAssessmentForm()
		{
			this.InitializeComponent();
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.WelcomeStep(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.SelectAssembliesStep(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.AssemblyTypesStep(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.CollectInformationStep(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.GenerateReport(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.ReportSummaryStep(this));
			this.AddStep(new Gizmox.SoldeLia.Migration.Analyzer.ReportStep(this));
		}
	}
}
