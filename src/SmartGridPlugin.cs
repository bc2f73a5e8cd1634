using System.IO;
using System.Windows.Forms;
using Torritix.Toad.SmartGrid.Wizard;

namespace Torritix.Toad.SmartGrid
{
	/// <summary>
	/// The plug-in's start: the host calls NewQuerySet, which runs the wizard for a new query set
	/// and opens the result as a document. Sample templates are read from the Templates folder
	/// beside this assembly.
	/// </summary>
	public static class SmartGridPlugin
	{
		public static void NewQuerySet()
		{
			Global.TemplateDirectory = Path.Combine(Path.GetDirectoryName(typeof(SmartGridPlugin).Assembly.Location), "Templates");
			using (SmartGridWizardForm form = new SmartGridWizardForm(null)) {
				if (form.ShowDialog() == DialogResult.OK) {
					SmartGridControl.CreateDocument(form.GetModel());
				}
			}
		}
	}
}
