using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// A wizard step with a title band; the step's own controls start below it.
	/// </summary>
	internal class WizardStep : WizardStepBase
	{
		protected Label mobjTitleLabel;
		protected Label mobjSubtitleLabel;

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardStep"/> class.
		/// </summary>
		public WizardStep()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardStep"/> class.
		/// </summary>
		/// <param name="objWizardForm">The wizard form.</param>
		public WizardStep(WizardForm objWizardForm) : base(objWizardForm)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the step's title and subtitle.
		/// </summary>
		internal void ShowHelp()
		{
			MessageBox.Show(this, mobjSubtitleLabel.Text, mobjTitleLabel.Text);
		}

		private void InitializeComponent()
		{
			Panel objTitlePanel = new Panel();
			this.mobjTitleLabel = new Label();
			this.mobjSubtitleLabel = new Label();
			this.SuspendLayout();
			objTitlePanel.BackColor = Color.White;
			objTitlePanel.Dock = DockStyle.Top;
			objTitlePanel.Height = 65;
			this.mobjTitleLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
			this.mobjTitleLabel.Location = new Point(12, 10);
			this.mobjTitleLabel.Size = new Size(570, 22);
			this.mobjTitleLabel.Name = "mobjTitleLabel";
			this.mobjSubtitleLabel.Font = new Font("Arial", 9F);
			this.mobjSubtitleLabel.Location = new Point(24, 36);
			this.mobjSubtitleLabel.Size = new Size(558, 22);
			this.mobjSubtitleLabel.Name = "mobjSubtitleLabel";
			objTitlePanel.Controls.Add(this.mobjTitleLabel);
			objTitlePanel.Controls.Add(this.mobjSubtitleLabel);
			this.Controls.Add(objTitlePanel);
			this.Size = new Size(600, 410);
			this.ResumeLayout(false);
		}
	}
}
