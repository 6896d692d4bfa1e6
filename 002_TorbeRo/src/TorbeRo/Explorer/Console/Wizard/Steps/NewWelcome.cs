using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
	/// <summary>
	/// The first page of the Import/Export wizard: what it is about to do, for a new job or an
	/// update, import or export.
	/// </summary>
	public class NewWelcome : WizardStep
	{
		public NewWelcome(bool isExport, bool isUpdate)
		{
			string title = isUpdate
				? (isExport ? Resources.strImportExportWizard_Welcome_UpdateExportTitle : Resources.strImportExportWizard_Welcome_UpdateImportTitle)
				: (isExport ? Resources.strImportExportWizard_Welcome_CreateExportTitle : Resources.strImportExportWizard_Welcome_CreateImportTitle);
			string description = isUpdate ? Resources.strImportExportWizard_Welcome_UpdateDescription
				: (isExport ? Resources.strImportExportWizard_Welcome_CreateExportDescription : Resources.strImportExportWizard_Welcome_CreateImportDescription);
			Controls.Add(new Label { Name = "titleLabel", Text = title, Font = new Font(Font, FontStyle.Bold), Bounds = new Rectangle(16, 16, 600, 40) });
			Controls.Add(new Label { Name = "descriptionLabel", Text = description, Bounds = new Rectangle(16, 64, 600, 120) });
		}
	}
}
