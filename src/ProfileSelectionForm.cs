/*
 * Builds a modal picker from two catalog lists, library profile names first and then parametric
 * prefixes. The list and the text field are linked one way: a list pick overwrites the text, while
 * typed text never changes the list selection. The text field, not the list, is the dialog's
 * result.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Tekla.Structures.Catalogs;

namespace PrivaTra
{
    /// <summary>
    /// Modal list of the catalog's profiles: library profiles by name and parametric types by
    /// prefix. Picking one puts it in the text field, where a parametric prefix gets its values;
    /// OK returns the field as SelectedProfile.
    /// </summary>
    public class ProfileSelectionForm : Form
    {
        private readonly ListBox profileList = new ListBox();
        private readonly TextBox profileTextBox = new TextBox();

        public ProfileSelectionForm(List<LibraryProfileItem> libraryProfiles, List<ParametricProfileItem> parametricProfiles, string currentProfile)
        {
            this.Text = "Profile";
            this.Width = 320;
            this.Height = 420;
            this.StartPosition = FormStartPosition.CenterParent;
            // Null entries are skipped; duplicate names are not filtered.
            foreach (LibraryProfileItem libraryProfile in libraryProfiles)
            {
                if (libraryProfile != null)
                {
                    this.profileList.Items.Add(libraryProfile.ProfileName);
                }
            }

            foreach (ParametricProfileItem parametricProfile in parametricProfiles)
            {
                if (parametricProfile != null)
                {
                    this.profileList.Items.Add(parametricProfile.ProfilePrefix);
                }
            }

            this.profileList.SelectedIndexChanged += (sender, e) => this.profileTextBox.Text = (string)this.profileList.SelectedItem;
            this.profileList.SelectedItem = this.profileList.Items.Contains(currentProfile) ? currentProfile : null;
            this.profileTextBox.Text = currentProfile;
            this.profileTextBox.Dock = DockStyle.Top;
            this.profileList.Dock = DockStyle.Fill;

            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Left };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttonPanel = new Panel { Height = 30, Dock = DockStyle.Bottom };
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            // Docked controls are laid out from the back of the z-order, so the list, added first,
            // fills the space left by the text field and button panel.
            this.Controls.Add(this.profileList);
            this.Controls.Add(this.profileTextBox);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        public string SelectedProfile
        {
            get
            {
                // This returns whatever the field holds even after Cancel, so callers must check
                // DialogResult.
                return this.profileTextBox.Text;
            }
        }
    }
}
