using System;
using System.IO;
using System.Windows.Forms;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;

namespace PrivaTra
{
	public partial class MainForm : PluginFormBase
	{
		public MainForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Copies the component chosen in the catalog into its name box, whose change handler then
		/// fills the attribute files.
		/// </summary>
		private void ApplyCatalogSelection(ComponentCatalog catalog, TextBox textBox)
		{
			textBox.Text = catalog.SelectedName;
		}

		/// <summary>
		/// Lists the attribute files the model has for the named component: "standard" first, then
		/// every file named "file.component" in the attributes folder under XS_PROJECT, by name.
		/// </summary>
		private void UpdateConnectionFromText(string componentName, ComboBox comboBox)
		{
			comboBox.Items.Clear();
			comboBox.Items.Add("standard");
			string modelPath = string.Empty;
			TeklaStructuresSettings.GetAdvancedOption("XS_PROJECT", ref modelPath);
			string attributeFolder = Path.Combine(modelPath.Split(';')[0], "attributes");
			if (componentName != string.Empty && Directory.Exists(attributeFolder))
			{
				string[] files = Directory.GetFiles(attributeFolder, "*." + componentName);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					string attributeFile = Path.GetFileNameWithoutExtension(file);
					if (!comboBox.Items.Contains(attributeFile))
					{
						comboBox.Items.Add(attributeFile);
					}
				}
			}
		}

		private void ChooseProfileClick(object sender, EventArgs e)
		{
			this.profileTextBox.Text = new ProfileCatalogHelper(this).ChooseProfile(this.profileTextBox.Text);
		}

		private void OkClick(object sender, EventArgs e)
		{
			this.Apply();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ApplyClick(object sender, EventArgs e)
		{
			this.Apply();
		}

		private void CancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
