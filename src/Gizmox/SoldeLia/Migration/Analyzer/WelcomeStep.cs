/*
 * The wizard's opening page shows fixed welcome text under the title band, with Previous disabled.
 * It owns one AdStore for the run and hands it out through CurrentAdStore. Only the constructor
 * that takes the form registers the two centred label ads, so a step built with the parameterless
 * constructor has an empty store.
 */
using System.Drawing;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common.Controls;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// The first step: welcomes the user and holds the ads shown while the report is generated.
	/// </summary>
	internal class WelcomeStep : WizardStep
	{
		/// <summary>
		/// Because this field is readonly and set at construction, every read of CurrentAdStore
		/// returns this same store.
		/// </summary>
		private readonly AdStore mobjAdStore = new AdStore();
		private Label mobjWelcomeLabel;

		public WelcomeStep()
		{
			InitializeComponent();
		}

		public WelcomeStep(WizardForm objWizardForm) : base(objWizardForm)
		{
			InitializeComponent();
			// Stand-in for the ad service's content, which is not here: two plain placeholder ads.
			mobjAdStore.RegisterAd(CreatePlaceholderAd("Placeholder ad 1"));
			mobjAdStore.RegisterAd(CreatePlaceholderAd("Placeholder ad 2"));
		}

		private static Control CreatePlaceholderAd(string strText)
		{
			Label objAdLabel = new Label();
			objAdLabel.Text = strText;
			objAdLabel.TextAlign = ContentAlignment.MiddleCenter;
			return objAdLabel;
		}

		public override AdStore CurrentAdStore
		{
			get { return mobjAdStore; }
		}

		public override bool CanDoPrevious
		{
			get { return false; }
		}

		private void InitializeComponent()
		{
			this.mobjWelcomeLabel = new Label();
			this.SuspendLayout();
			this.mobjSubtitleLabel.Text = "This wizard assesses your compiled application and reports on its migration.";
			this.mobjTitleLabel.Text = "Welcome";
			this.mobjWelcomeLabel.Font = new Font("Arial", 9F);
			this.mobjWelcomeLabel.Location = new Point(12, 80);
			this.mobjWelcomeLabel.Size = new Size(570, 120);
			this.mobjWelcomeLabel.Name = "mobjWelcomeLabel";
			this.mobjWelcomeLabel.Text = "Choose the assemblies of your application, set the role of each assembly it references, and the wizard collects their types, members and code into a database. It then generates a report that you can show, save or send.\r\n\r\nClick Next to begin.";
			this.Controls.Add(this.mobjWelcomeLabel);
			this.Name = "WelcomeStep";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ResumeLayout(false);
		}
	}
}
