/*
 * Runs once, when the step is first activated. It loads each assembly of the current mappings that
 * is marked Code into the current database. Database log messages are shown in the label while
 * loading, and the bar advances once per assembly, whether it was loaded or skipped, so it ends at
 * its maximum. After success, or when the mappings or the database is null, the step marks itself
 * done, refreshes the buttons and moves to the next step by itself. On an exception it shows the
 * error and stays, with Next and Previous both disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// The step that loads the code assemblies' types, members and code into the database.
	/// </summary>
	internal class CollectInformationStep : WizardStep
	{
		private bool mblnIsCollectInformationStepDone = false;
		private Label mobjProgressLabel;
		private ProgressBar mobjProgressBar;

		public CollectInformationStep()
		{
			InitializeComponent();
		}

		public CollectInformationStep(WizardForm objWizardForm) : base(objWizardForm)
		{
			InitializeComponent();
		}

		public override bool CanDoNext
		{
			get { return mblnIsCollectInformationStepDone; }
		}

		public override bool CanDoPrevious
		{
			get { return false; }
		}

		protected override void OnActivateStep()
		{
			base.OnActivateStep();
			// Returning here keeps a later activation from loading the assemblies into the
			// database a second time.
			if (mblnIsCollectInformationStepDone)
			{
				return;
			}
			ILMappings objMappings = this.CurrentMappings;
			DOMDatabase objDatabase = this.CurrentDatabase;
			if (objMappings != null && objDatabase != null)
			{
				objDatabase.Log += new DOMDatabaseLogHandler(OnDatabaseLog);
				try
				{
					DOMAssembly[] arrAssemblies = objMappings.Assemblies;
					mobjProgressBar.Maximum = arrAssemblies.Length;
					foreach (DOMAssembly objAssembly in arrAssemblies)
					{
						// Only the assemblies left Open in the types step are collected.
						if (objAssembly.AssemblyType == DOMAssemblyType.Code)
						{
							mobjProgressLabel.Text = string.Format("Collecting {0}...", objAssembly.ShortName);
							// DoEvents lets the label repaint before the long load blocks the UI
							// thread.
							Application.DoEvents();
							// LoadTypes commits what it wrote.
							objDatabase.LoadTypes(objAssembly);
						}
						mobjProgressBar.Value++;
					}
				}
				catch (Exception objException)
				{
					MessageBox.Show(objException.ToString());
					return;
				}
				finally
				{
					// The handler is removed in finally, so it is detached on success and on error
					// alike.
					objDatabase.Log -= new DOMDatabaseLogHandler(OnDatabaseLog);
				}
			}
			mobjProgressLabel.Text = "Done.";
			mblnIsCollectInformationStepDone = true;
			UpdateButtonStates();
			LoadNextStep();
		}

		private void OnDatabaseLog(object sender, DOMDatabaseLogEventArgs args)
		{
			mobjProgressLabel.Text = args.Message;
			Application.DoEvents();
		}

		private void InitializeComponent()
		{
			this.mobjProgressLabel = new Label();
			this.mobjProgressBar = new ProgressBar();
			this.SuspendLayout();
			this.mobjSubtitleLabel.Text = "This step collects the types, members and code of your application.";
			this.mobjTitleLabel.Text = "Collect Information Step";
			this.mobjProgressLabel.Font = new Font("Arial", 9F);
			this.mobjProgressLabel.Location = new Point(9, 135);
			this.mobjProgressLabel.Size = new Size(566, 22);
			this.mobjProgressLabel.Name = "mobjProgressLabel";
			this.mobjProgressBar.Location = new Point(12, 160);
			this.mobjProgressBar.Size = new Size(563, 23);
			this.mobjProgressBar.Name = "mobjProgressBar";
			this.Controls.Add(this.mobjProgressLabel);
			this.Controls.Add(this.mobjProgressBar);
			this.Name = "CollectInformationStep";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ResumeLayout(false);
		}
	}
}
