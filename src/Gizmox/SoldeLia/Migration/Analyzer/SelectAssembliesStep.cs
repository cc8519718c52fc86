/*
 * Lets the user pick .exe and .dll files and lists them as the code to assess. The first add
 * creates the run's mappings in the wizard's data folder, and later steps read those mappings
 * through CurrentMappings. CurrentSelectedAssemblies copies the list in display order. Next is
 * enabled only while the list holds an item. A removed item goes back to Source but stays loaded.
 * The mappings are disposed and cleared when the step is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Common;
using Gizmox.SoldeLia.Migration.Common.Providers;

namespace Gizmox.SoldeLia.Migration.Analyzer
{
	/// <summary>
	/// The step that chooses the assemblies to assess and loads them into the run's mappings.
	/// </summary>
	internal class SelectAssembliesStep : WizardStep
	{
		private ILMappings mobjMappings;
		private ListBox mobjAssemblyList;
		private Button mobjAddButton;
		private Button mobjRemoveButton;
		private OpenFileDialog mobjOpenFileDialog;

		public SelectAssembliesStep()
		{
			InitializeComponent();
		}

		public SelectAssembliesStep(WizardForm objWizardForm) : base(objWizardForm)
		{
			InitializeComponent();
		}

		public override ILMappings CurrentMappings
		{
			get { return mobjMappings; }
		}

		public override DOMAssembly[] CurrentSelectedAssemblies
		{
			get
			{
				List<DOMAssembly> objAssemblies = new List<DOMAssembly>();
				foreach (DOMAssembly objAssembly in mobjAssemblyList.Items)
				{
					objAssemblies.Add(objAssembly);
				}
				return objAssemblies.ToArray();
			}
		}

		public override bool CanDoNext
		{
			get { return mobjAssemblyList.Items.Count > 0; }
		}

		/// <summary>
		/// Loads the files as code assemblies; a file that is not a .NET assembly is named in a message.
		/// </summary>
		internal void AddAssemblies(string[] arrFileNames)
		{
			// The mappings are created lazily on the first add, and every later add reuses them.
			if (mobjMappings == null)
			{
				mobjMappings = new ILMappings(this.MigrationDataDir, "Assessment", true, true);
			}
			foreach (string strFileName in arrFileNames)
			{
				try
				{
					DOMAssembly objAssembly = mobjMappings.LoadAssemblyByPath(strFileName);
					// By path an assembly comes in as Source; the chosen ones are the code to assess.
					objAssembly.AssemblyType = DOMAssemblyType.Code;
					// Contains uses the item's equality, so an equal assembly that is already
					// listed is not added again, although its type is still set to Code.
					if (!mobjAssemblyList.Items.Contains(objAssembly))
					{
						mobjAssemblyList.Items.Add(objAssembly);
					}
				}
				catch (Exception)
				{
					// Any exception from loading or marking the file is reported this way, and the
					// loop goes on with the remaining files.
					MessageBox.Show(string.Format("The file '{0}' is not a .NET assembly.", strFileName));
				}
			}
			UpdateButtonStates();
		}

		private void OnAddButtonClick(object sender, EventArgs e)
		{
			if (mobjOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				AddAssemblies(mobjOpenFileDialog.FileNames);
			}
		}

		private void OnRemoveButtonClick(object sender, EventArgs e)
		{
			DOMAssembly objAssembly = mobjAssemblyList.SelectedItem as DOMAssembly;
			if (objAssembly != null)
			{
				// It stays loaded in the mappings, back in the role it has by path.
				objAssembly.AssemblyType = DOMAssemblyType.Source;
				mobjAssemblyList.Items.Remove(objAssembly);
				UpdateButtonStates();
			}
		}

		protected override void OnStepDispose()
		{
			base.OnStepDispose();
			if (mobjMappings != null)
			{
				((IDisposable)mobjMappings).Dispose();
				mobjMappings = null;
			}
		}

		private void InitializeComponent()
		{
			this.mobjAssemblyList = new ListBox();
			this.mobjAddButton = new Button();
			this.mobjRemoveButton = new Button();
			this.mobjOpenFileDialog = new OpenFileDialog();
			this.SuspendLayout();
			this.mobjSubtitleLabel.Text = "This step allows you to choose the assemblies of your application.";
			this.mobjTitleLabel.Text = "Select Assemblies Step";
			this.mobjAssemblyList.Location = new Point(12, 80);
			this.mobjAssemblyList.Size = new Size(490, 290);
			this.mobjAssemblyList.DisplayMember = "AssemblyFile";
			this.mobjAssemblyList.Name = "mobjAssemblyList";
			this.mobjAddButton.Location = new Point(508, 80);
			this.mobjAddButton.Size = new Size(75, 23);
			this.mobjAddButton.Name = "mobjAddButton";
			this.mobjAddButton.Text = "Add...";
			this.mobjAddButton.Click += new EventHandler(this.OnAddButtonClick);
			this.mobjRemoveButton.Location = new Point(508, 109);
			this.mobjRemoveButton.Size = new Size(75, 23);
			this.mobjRemoveButton.Name = "mobjRemoveButton";
			this.mobjRemoveButton.Text = "Remove";
			this.mobjRemoveButton.Click += new EventHandler(this.OnRemoveButtonClick);
			this.mobjOpenFileDialog.Filter = "Assemblies (*.exe;*.dll)|*.exe;*.dll";
			this.mobjOpenFileDialog.Multiselect = true;
			this.Controls.Add(this.mobjAssemblyList);
			this.Controls.Add(this.mobjAddButton);
			this.Controls.Add(this.mobjRemoveButton);
			this.Name = "SelectAssembliesStep";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ResumeLayout(false);
		}
	}
}
