using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// A form that shows its steps one at a time, with Previous, Next, Close and Help buttons.
	/// </summary>
	internal class WizardForm : Form
	{
		private readonly List<WizardStepBase> mobjSteps = new List<WizardStepBase>();
		private readonly Guid mobjMigrationGuid = Guid.NewGuid();
		private string mstrMigrationDataDir;
		private int mintCurrentStep = -1;
		private Panel mobjStepPanel;
		private Panel mobjButtonPanel;
		private Button mobjPreviousButton;
		private Button mobjNextButton;
		private Button mobjCloseButton;
		private Button mobjHelpButton;

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardForm"/> class.
		/// </summary>
		public WizardForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets the step that is shown, or null before the first is loaded.
		/// </summary>
		public WizardStepBase CurrentStep
		{
			get { return (mintCurrentStep >= 0 && mintCurrentStep < mobjSteps.Count) ? mobjSteps[mintCurrentStep] : null; }
		}

		/// <summary>
		/// Gets the GUID of this migration run.
		/// </summary>
		public Guid MigrationGuid
		{
			get { return mobjMigrationGuid; }
		}

		/// <summary>
		/// Gets the folder of this migration run, created on first use.
		/// </summary>
		public string MigrationDataDir
		{
			get
			{
				if (mstrMigrationDataDir == null)
				{
					string strDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AssessmentTool");
					mstrMigrationDataDir = Directory.CreateDirectory(Path.Combine(strDataDir, mobjMigrationGuid.ToString())).FullName;
				}
				return mstrMigrationDataDir;
			}
		}

		/// <summary>
		/// Adds a step after the steps added before it.
		/// </summary>
		public void AddStep(WizardStepBase objStep)
		{
			mobjSteps.Add(objStep);
		}

		/// <summary>
		/// Gets the step added before the given one, or null for the first.
		/// </summary>
		public WizardStepBase GetPreviousStep(WizardStepBase objStep)
		{
			int intIndex = mobjSteps.IndexOf(objStep);
			return intIndex > 0 ? mobjSteps[intIndex - 1] : null;
		}

		/// <summary>
		/// Sets the buttons as the current step says; the first step has no Previous, the last no Next.
		/// </summary>
		public void UpdateButtonStates()
		{
			WizardStepBase objStep = CurrentStep;
			if (objStep != null)
			{
				objStep.UpdateButtonStates(mobjNextButton, mobjPreviousButton, mobjCloseButton, mobjHelpButton);
				if (mintCurrentStep == 0)
				{
					mobjPreviousButton.Enabled = false;
				}
				if (mintCurrentStep == mobjSteps.Count - 1)
				{
					mobjNextButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Loads the next step.
		/// </summary>
		public void LoadNextStep()
		{
			LoadStep(mintCurrentStep + 1);
		}

		/// <summary>
		/// Loads the previous step.
		/// </summary>
		public void LoadPreviousStep()
		{
			LoadStep(mintCurrentStep - 1);
		}

		private void LoadStep(int intIndex)
		{
			if (intIndex < 0 || intIndex >= mobjSteps.Count)
			{
				return;
			}
			WizardStepBase objOldStep = CurrentStep;
			if (objOldStep != null)
			{
				objOldStep.DeactivateStep();
				mobjStepPanel.Controls.Remove(objOldStep);
			}
			WizardStepBase objStep = mobjSteps[intIndex];
			objStep.Dock = DockStyle.Fill;
			mobjStepPanel.Controls.Add(objStep);
			// Set before the activation: a step may load the next one from inside it.
			mintCurrentStep = intIndex;
			UpdateButtonStates();
			objStep.ActivateStep();
			UpdateButtonStates();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (CurrentStep == null)
			{
				LoadNextStep();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// Disposing a step runs its OnStepDispose; the step that made the mappings frees them there.
			foreach (WizardStepBase objStep in mobjSteps)
			{
				objStep.Dispose();
			}
		}

		private void OnWizardFormKeyDown(object sender, KeyEventArgs e)
		{
			WizardStepBase objStep = CurrentStep;
			if (objStep != null)
			{
				objStep.OnWizardFormKeyDown(sender, e);
			}
		}

		private void OnHelpButtonClick(object sender, EventArgs e)
		{
			WizardStep objStep = CurrentStep as WizardStep;
			if (objStep != null)
			{
				objStep.ShowHelp();
			}
		}

		private Button CreateButton(string strName, string strText, int intLeft, EventHandler objClickHandler)
		{
			Button objButton = new Button();
			objButton.Name = strName;
			objButton.Text = strText;
			objButton.Location = new Point(intLeft, 10);
			objButton.Size = new Size(75, 23);
			objButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			objButton.Click += objClickHandler;
			mobjButtonPanel.Controls.Add(objButton);
			return objButton;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.mobjStepPanel = new Panel();
			this.mobjStepPanel.Dock = DockStyle.Fill;
			this.mobjButtonPanel = new Panel();
			this.mobjButtonPanel.Dock = DockStyle.Bottom;
			this.mobjButtonPanel.Size = new Size(600, 45);
			this.mobjPreviousButton = CreateButton("mobjPreviousButton", "< Previous", 276, delegate { LoadPreviousStep(); });
			this.mobjNextButton = CreateButton("mobjNextButton", "Next >", 357, delegate { LoadNextStep(); });
			this.mobjCloseButton = CreateButton("mobjCloseButton", "Close", 438, delegate { Close(); });
			this.mobjHelpButton = CreateButton("mobjHelpButton", "Help", 519, new EventHandler(OnHelpButtonClick));
			this.Controls.Add(this.mobjStepPanel);
			this.Controls.Add(this.mobjButtonPanel);
			// Scaled with the font, as the steps are, so their designed layout fits.
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(600, 455);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.KeyPreview = true;
			this.KeyDown += new KeyEventHandler(OnWizardFormKeyDown);
			this.Name = "WizardForm";
			this.ResumeLayout(false);
		}
	}
}
