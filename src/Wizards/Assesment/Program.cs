/*
 * Runs the assessment wizard form in a message loop on an STA thread, after turning on visual
 * styles and GDI text rendering.
 */
using System;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common.Wizards.Assesment
{
	/// <summary>
	/// Starts the assessment wizard.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new CompiledAssessmentForm());
		}
	}
}
