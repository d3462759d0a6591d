/*
 * Fixes which input controls on the plugin form can be edited, and releases the form's components
 * when it is disposed.
 */
namespace PrivaTra
{
    public partial class MainForm : Tekla.Structures.Dialog.PluginFormBase
    {
        private void ApplyControlStates() {
            FirstSideTextBox.Enabled = true;
            SecondSideTextBox.Enabled = true;
            ThirdSideTextBox.Enabled = true;
            MaterialComboBox.Enabled = true;
            GradeComboBox.Enabled = true;
            GapBox.Enabled = true;
            ShapeComboBox.Enabled = true;
            ThicknessBox.Enabled = true;
            // The first eight controls are enabled and the rest disabled with no condition, so
            // each call gives the same layout.
            AngleBox.Enabled = false;
            SpacingBox.Enabled = false;
            OffsetBox.Enabled = false;
            SideComboBox.Enabled = false;
            ModeComboBox.Enabled = false;
            LengthBox.Enabled = false;
            BoltTypeComboBox.Enabled = false;
            NotesBox.Enabled = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Skips disposal if components was never assigned.
                if (components != null)
                    components.Dispose();
            }

            // Runs whether or not disposing is true, so the base form always releases its own
            // resources.
            base.Dispose(disposing);
        }
    }
}
