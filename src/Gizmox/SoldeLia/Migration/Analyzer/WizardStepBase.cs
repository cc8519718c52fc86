using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Controls;
using Gizmox.SoldeLia.Migration.Common.Providers;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// Defines a wizard step.
	/// </summary>
	internal class WizardStepBase : UserControl
	{
		private readonly WizardForm mobjWizardForm;
		private WizardStepBase mobjPreviousStep;
		private IContainer components;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="WizardStepBase"/> class.
		/// </summary>
		public WizardStepBase()
		{
			// A step built this way has no wizard form. UpdateButtonStates, LoadNextStep and
			// LoadPreviousStep then do nothing, but PreviousStep, MigrationGuid and
			// MigrationDataDir need the form.
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardStepBase"/> class.
		/// </summary>
		/// <param name="objWizardForm">The wizard form.</param>
		protected WizardStepBase(WizardForm objWizardForm)
		{
			mobjWizardForm = objWizardForm;
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Gets the wizard form.
		/// </summary>
		public WizardForm WizardForm
		{
			get
			{
				return mobjWizardForm;
			}
		}

		/// <summary>
		/// Updates the button states.
		/// </summary>
		/// <param name="objNextButton">The next button.</param>
		/// <param name="objPreviousButton">The previous button.</param>
		/// <param name="objCloseButton">The close button.</param>
		/// <param name="objHelpButton">The help button.</param>
		internal void UpdateButtonStates(Button objNextButton, Button objPreviousButton, Button objCloseButton, Button objHelpButton)
		{
			// Called by the form; each button follows the step's virtual Can* property, which
			// defaults to true.
			objNextButton.Enabled = CanDoNext;
			objPreviousButton.Enabled = CanDoPrevious;
			objCloseButton.Enabled = CanDoClose;
			objHelpButton.Enabled = CanDoHelp;
		}

		/// <summary>
		/// Gets a value indicating whether this instance can do Help.
		/// </summary>
		public virtual bool CanDoHelp
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance can do Next.
		/// </summary>
		public virtual bool CanDoNext
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance can do Previous.
		/// </summary>
		public virtual bool CanDoPrevious
		{
			get { return true; }
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance can do Close.
		/// </summary>
		public virtual bool CanDoClose
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the previous step.
		/// </summary>
		/// <value>The previous step.</value>
		public WizardStepBase PreviousStep
		{
			get
			{
				// Only a non-null result is cached. A null result is looked up again on the next
				// access, and a cached step is never refreshed.
				if (mobjPreviousStep == null)
				{
					mobjPreviousStep = WizardForm.GetPreviousStep(this);
				}
				return mobjPreviousStep;
			}
		}

		/// <summary>
		/// Updates the buttons states.
		/// </summary>
		protected void UpdateButtonStates()
		{
			if (mobjWizardForm != null)
			{
				mobjWizardForm.UpdateButtonStates();
			}
		}

		/// <summary>
		/// Loads the next step.
		/// </summary>
		protected void LoadNextStep()
		{
			if (mobjWizardForm != null)
			{
				mobjWizardForm.LoadNextStep();
			}
		}

		/// <summary>
		/// Loads the previous step.
		/// </summary>
		protected void LoadPreviousStep()
		{
			if (mobjWizardForm != null)
			{
				mobjWizardForm.LoadPreviousStep();
			}
		}

		/// <summary>
		/// Gets the current mappings.
		/// </summary>
		public virtual ILMappings CurrentMappings
		{
			get
			{
				// Walks back through the chain of steps until one overrides this property. The
				// first step, having no predecessor, yields null. The same pattern holds for the
				// ad store, report and selected assemblies.
				if (PreviousStep != null)
				{
					return PreviousStep.CurrentMappings;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the current ad store.
		/// </summary>
		public virtual AdStore CurrentAdStore
		{
			get
			{
				if (PreviousStep != null)
				{
					return PreviousStep.CurrentAdStore;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the current report.
		/// </summary>
		public virtual DOMDatabaseReport CurrentReport
		{
			get
			{
				if (PreviousStep != null)
				{
					return PreviousStep.CurrentReport;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the current database.
		/// </summary>
		public DOMDatabase CurrentDatabase
		{
			get
			{
				ILMappings objMappings = CurrentMappings;
				if (objMappings != null)
				{
					return objMappings.Database;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the current selected assemblies.
		/// </summary>
		public virtual DOMAssembly[] CurrentSelectedAssemblies
		{
			get
			{
				if (PreviousStep != null)
				{
					return PreviousStep.CurrentSelectedAssemblies;
				}
				// With no earlier step this is an empty array, never null.
				return new DOMAssembly[0];
			}
		}

		/// <summary>
		/// Gets the migration GUID.
		/// </summary>
		public Guid MigrationGuid
		{
			get { return mobjWizardForm.MigrationGuid; }
		}

		/// <summary>
		/// Gets the migration data directory.
		/// </summary>
		public string MigrationDataDir
		{
			get { return mobjWizardForm.MigrationDataDir; }
		}

		/// <summary>
		/// Activates the step.
		/// </summary>
		internal void ActivateStep()
		{
			OnActivateStep();
		}

		/// <summary>
		/// Deactivates the step.
		/// </summary>
		internal void DeactivateStep()
		{
			OnDeactivateStep();
		}

		/// <summary>
		/// When overridden in a derived class, occurs after the step is activated.
		/// </summary>
		protected virtual void OnActivateStep()
		{
		}

		/// <summary>
		/// When overridden in a derived class, occurs just before the step is deactivated.
		/// </summary>
		protected virtual void OnDeactivateStep()
		{
		}

		/// <summary>
		/// When overridden in a derived class, occurs when the step is disposing.
		/// </summary>
		protected virtual void OnStepDispose()
		{
		}

		/// <summary>
		/// Called when [wizard form key down].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		internal void OnWizardFormKeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Alt+D opens the database viewer and Ctrl+Alt+Q a new query's editor, but only
			// once mappings with a database are available.
			if (e.Alt && e.Control)
			{
				if (e.KeyCode == Keys.D)
				{
					DOMDatabase objDatabase = CurrentDatabase;
					if (objDatabase != null)
					{
						objDatabase.ShowViewer();
					}
				}
				else if (e.KeyCode == Keys.Q)
				{
					DOMDatabase objDatabase = CurrentDatabase;
					if (objDatabase != null)
					{
						objDatabase.CreateQuery().ShowEditor();
					}
				}
			}
		}


		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			// OnStepDispose runs after the components are disposed and before the base dispose,
			// and only on an explicit Dispose, never from the finalizer.
			if (disposing)
			{
				OnStepDispose();
			}

			base.Dispose(disposing);
		}

		#region Initialization

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WizardStepBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "WizardStepBase";
			this.Size = new System.Drawing.Size(496, 309);
			this.ResumeLayout(false);
		}
		#endregion
    }
}
