/*
 * Wizard step that lists the selected assemblies and their direct references, each with an Open,
 * Common or Closed role, and lets the user change the role of the selected rows. OnActivateStep
 * rebuilds the list view and tags each row with its DOMAssembly. Each selection change runs
 * UpdateRadioButtonStates, which checks the radio button matching the role the selected rows
 * share. Checking a radio button writes the matching DOMAssemblyType to every selected assembly,
 * and RefreshItem redraws that row's type column, so the DOMAssembly objects themselves carry the
 * user's choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Analyzer {
	/// <summary>
	/// Wizard step class for choosing assembly types.
	/// </summary>
	partial class AssemblyTypesStep : WizardStep {
		#region CTor
		/// <summary>
		/// Default ctor.
		/// </summary>
		public AssemblyTypesStep() {
			InitializeComponent();
		}

		/// <summary>
		/// Ctor with the owning wizard form.
		/// </summary>
		public AssemblyTypesStep(WizardForm objWizardForm)
			: base(objWizardForm) {
			InitializeComponent();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Begin step.
		/// </summary>
		protected override void OnActivateStep() {
			try {
				base.OnActivateStep();

				// Cleared first so each activation rebuilds the rows rather than appending to rows
				// from an earlier activation.
				this.mobjAssemblyList.Items.Clear();

				// A separate list is filled so references can be appended while
				// CurrentSelectedAssemblies is being enumerated; the selected assemblies come
				// first, then references in the order they are found.
				List<Gizmox.SoldeLia.Migration.Common.DOMAssembly> objDOMAssemblies = new List<Gizmox.SoldeLia.Migration.Common.DOMAssembly>();
				objDOMAssemblies.AddRange(this.CurrentSelectedAssemblies);

				foreach (Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly in this.CurrentSelectedAssemblies) {
					// Only direct references are added, not the references of those references.
					this.LoadReferencedAssemblies(objDOMAssemblies, objDOMAssembly);
				}

				foreach (Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly in objDOMAssemblies) {
					ListViewItem objListItem = this.mobjAssemblyList.Items.Add(objDOMAssembly.FullName);

					// The second column holds the role text; the Tag lets the radio handlers reach
					// the DOMAssembly behind a row.
					objListItem.SubItems.Add(this.GetAssemblyType(objDOMAssembly.AssemblyType));
					objListItem.Tag = objDOMAssembly;
				}
				// The rows were just rebuilt and none is selected, so this unchecks and disables
				// all three radio buttons.
				this.UpdateRadioButtonStates();
			}
			catch(System.Exception ex) {
				// Any failure while loading is shown with its full text in a message box, and the
				// list keeps whatever rows were added before it.
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Loads the direct referenced assemblies of a given assembly.
		/// </summary>
		private void LoadReferencedAssemblies(List<Gizmox.SoldeLia.Migration.Common.DOMAssembly> objDOMAssemblies, Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly) {
			// A null assembly contributes no references.
			if(objDOMAssembly != null) {
				foreach(Gizmox.SoldeLia.Migration.Common.DOMAssembly objAssemblyReference in objDOMAssembly.AssemblyReferences) {
					// Keeps each assembly once, even when several selected assemblies reference it
					// or it is itself selected.
					if(!objDOMAssemblies.Contains(objAssemblyReference)) {
						objDOMAssemblies.Add(objAssemblyReference);
					}
				}
			}
		}

		/// <summary>
		/// Gets assembly type as a string.
		/// </summary>
		private string GetAssemblyType(Gizmox.SoldeLia.Migration.Common.DOMAssemblyType enmAssemblyType) {
			// Code shows as Open and Common as Common; every other value, including Source, shows
			// as Closed.
			if(enmAssemblyType == Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Code) {
				return "Open";
			}
			else if(enmAssemblyType == Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Common) {
				return "Common";
			}
			return "Closed";
		}

		private void mobjAssemblyList_SelectedIndexChanged(object sender, EventArgs e) {
			this.UpdateRadioButtonStates();
		}

		private void UpdateRadioButtonStates() {
			if(this.mobjAssemblyList.SelectedItems.Count > 0) {
				this.mobjClosedRadioButton.Enabled = true;
				this.mobjOpenRadioButton.Enabled = true;
				this.mobjCommonRadioButton.Enabled = true;

				// None means no tagged row has been seen yet, and Unknown means the selected rows
				// disagree. Example: rows Open then Common give Open after the first row, then
				// Unknown, and the loop stops.
				AssemblyType enmAssemblyType = AssemblyTypesStep.AssemblyType.None;
				foreach(ListViewItem objItem in this.mobjAssemblyList.SelectedItems) {
					Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly = objItem.Tag as Gizmox.SoldeLia.Migration.Common.DOMAssembly;
					if(objDOMAssembly != null) {
						AssemblyType enmCurrentAssemblyType;
						if(objDOMAssembly.AssemblyType == Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Code) {
							enmCurrentAssemblyType = AssemblyType.Open;
						}
						else if(objDOMAssembly.AssemblyType == Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Common) {
							enmCurrentAssemblyType = AssemblyType.Common;
						}
						else {
							enmCurrentAssemblyType = AssemblyType.Closed;
						}
						if(enmAssemblyType != AssemblyTypesStep.AssemblyType.Unknown) {
							if(enmAssemblyType == AssemblyTypesStep.AssemblyType.None) {
								enmAssemblyType = enmCurrentAssemblyType;
							}
							else if(enmAssemblyType != enmCurrentAssemblyType) {
								enmAssemblyType = AssemblyTypesStep.AssemblyType.Unknown;
								break;
							}
						}
					}
				}
				// If no selected row carried a DOMAssembly, the type stays None and the current
				// checks are left as they were.
				if(enmAssemblyType != AssemblyTypesStep.AssemblyType.None) {
					if(enmAssemblyType != AssemblyTypesStep.AssemblyType.Unknown) {
						// Checking a button here raises its CheckedChanged handler, which writes
						// the same type back to every selected assembly and refreshes its row.
						this.mobjClosedRadioButton.Checked = enmAssemblyType == AssemblyTypesStep.AssemblyType.Closed;
						this.mobjOpenRadioButton.Checked = enmAssemblyType == AssemblyTypesStep.AssemblyType.Open;
						this.mobjCommonRadioButton.Checked = enmAssemblyType == AssemblyTypesStep.AssemblyType.Common;
					}
					else {
						// For a mixed selection no button is checked, so picking one applies that
						// role to all selected rows.
						this.mobjClosedRadioButton.Checked = false;
						this.mobjOpenRadioButton.Checked = false;
						this.mobjCommonRadioButton.Checked = false;
					}
				}
			}
			else {
				this.mobjClosedRadioButton.Checked = false;
				this.mobjOpenRadioButton.Checked = false;
				this.mobjCommonRadioButton.Checked = false;

				this.mobjClosedRadioButton.Enabled = false;
				this.mobjOpenRadioButton.Enabled = false;
				this.mobjCommonRadioButton.Enabled = false;
			}
		}

		/// <summary>
		/// Only the button that becomes checked acts; the button being unchecked also raises
		/// CheckedChanged, and this test makes it do nothing.
		/// </summary>
		private void mobjClosedRadioButton_CheckedChanged(object sender, EventArgs e) {
			if(this.mobjClosedRadioButton.Checked) {
				foreach(ListViewItem objItem in this.mobjAssemblyList.SelectedItems) {
					Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly = objItem.Tag as Gizmox.SoldeLia.Migration.Common.DOMAssembly;
					if(objDOMAssembly != null) {
						// Closed is stored as DOMAssemblyType.Source, which GetAssemblyType
						// displays as Closed.
						objDOMAssembly.AssemblyType = Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Source;

						this.RefreshItem(objDOMAssembly, objItem);
					}
				}
			}
		}

		private void mobjOpenRadioButton_CheckedChanged(object sender, EventArgs e) {
			if(this.mobjOpenRadioButton.Checked) {
				foreach(ListViewItem objItem in this.mobjAssemblyList.SelectedItems) {
					Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly = objItem.Tag as Gizmox.SoldeLia.Migration.Common.DOMAssembly;
					if(objDOMAssembly != null) {
						objDOMAssembly.AssemblyType = Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Code;

						this.RefreshItem(objDOMAssembly, objItem);
					}
				}
			}
		}

		private void mobjCommonRadioButton_CheckedChanged(object sender, EventArgs e) {
			if(this.mobjCommonRadioButton.Checked) {
				foreach(ListViewItem objItem in this.mobjAssemblyList.SelectedItems) {
					Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly = objItem.Tag as Gizmox.SoldeLia.Migration.Common.DOMAssembly;
					if(objDOMAssembly != null) {
						objDOMAssembly.AssemblyType = Gizmox.SoldeLia.Migration.Common.DOMAssemblyType.Common;

						this.RefreshItem(objDOMAssembly, objItem);
					}
				}
			}
		}

		private void RefreshItem(Gizmox.SoldeLia.Migration.Common.DOMAssembly objDOMAssembly, ListViewItem objItem) {
			// SubItems[1] is the Assembly Type column added in OnActivateStep.
			objItem.SubItems[1].Text = this.GetAssemblyType(objDOMAssembly.AssemblyType);
		}
		#endregion

		#region Events
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Role of the current selection as worked out by UpdateRadioButtonStates; None and Unknown
		/// never become a DOMAssemblyType.
		/// </summary>
		private enum AssemblyType {
			Unknown,
			Common,
			Open,
			Closed,
			None
		}

		#endregion
	}
}
