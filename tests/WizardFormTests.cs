/*
 * Walks the compiled assessment wizard through its first two steps by clicking Next and Previous,
 * checking which step is current and which buttons are enabled. FindButton, which the other test
 * classes also use, finds a button by control name anywhere in the form. The assembly-level
 * attribute makes every test in this assembly run one after another.
 */
using System.Windows.Forms;
using Gizmox.SoldeLia.Migration.Analyzer;
using Gizmox.SoldeLia.Migration.Common.Wizards.Assesment;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssessmentTool.Tests
{
	public class WizardFormTests
	{
		internal static Button FindButton(Form objForm, string strName)
		{
			// Indexing throws if no control has that name, and the cast throws if the control is
			// not a button.
			return (Button)objForm.Controls.Find(strName, true)[0];
		}

		[Fact]
		public void NextAndPreviousWalkTheStepsWithButtonsAsEachStepSays()
		{
			using (CompiledAssessmentForm objForm = new CompiledAssessmentForm())
			{
				objForm.Show();
				Button objNext = FindButton(objForm, "mobjNextButton");
				Button objPrevious = FindButton(objForm, "mobjPreviousButton");

				Assert.IsType<WelcomeStep>(objForm.CurrentStep);
				Assert.True(objNext.Enabled);
				Assert.False(objPrevious.Enabled);

				objNext.PerformClick();
				Assert.IsType<SelectAssembliesStep>(objForm.CurrentStep);
				// No assembly is chosen yet, so the step holds Next back.
				Assert.False(objNext.Enabled);
				Assert.True(objPrevious.Enabled);
				// The current step is the control hosted in the form under its type's name.
				Assert.Same(objForm.CurrentStep, objForm.Controls.Find("SelectAssembliesStep", true)[0]);

				objPrevious.PerformClick();
				Assert.IsType<WelcomeStep>(objForm.CurrentStep);
				Assert.False(objPrevious.Enabled);
				objForm.Close();
			}
		}
	}
}
