/*
 * Builds MainForm and checks four things: that its controls match the PluginData keys, that combo
 * box choices enable or disable dependent fields, that a picked component fills its name and
 * attribute file list, and that profile text is read into dimensions. Private fields are reached
 * by reflection through Field, so every field name used here must match the form's. Values leave
 * the form through the OK button or Apply into AppliedValues, and Program.MakePluginData turns
 * that dictionary into PluginData the same way Fixture.Data does. A last case checks the symbol
 * hash helper against fixed results.
 */
namespace PrivaTra.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using PrivaTra.Examples;
    using Tekla.Structures.Dialog.UIControls;
    using Tekla.Structures.Model;
    using Tekla.Structures.Plugins;
    using Xunit;

    /// <summary>The settings dialog in a real WinForms window (under Xvfb).</summary>
    public class DialogTests
    {
        [Fact]
        public void EveryKeyHasABoundControlAndOkHandsTheValuesToThePlugin()
        {
            MainForm form = new MainForm();
            // Each public PluginData field must carry exactly one StructuresField attribute, and
            // its name must find exactly one control searching the whole control tree.
            foreach (FieldInfo field in typeof(PluginData).GetFields())
            {
                string key = ((StructuresFieldAttribute)field.GetCustomAttributes(typeof(StructuresFieldAttribute), false).Single()).AttributeName;
                Assert.Single(form.Controls.Find(key, true));
            }

            form.Show();
            ((TextBox)form.Controls.Find("BoltCount", true)[0]).Text = "3";
            ((ComboBox)form.Controls.Find("BoltStandard", true)[0]).SelectedIndex = 4;
            // Clicking OK must set DialogResult.OK and leave the chosen values in AppliedValues.
            Field<Button>(form, "okButton").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // Control names differ from field names: BoltCount reaches TxtBoltCount and
            // BoltStandard index 4 reaches CbBoltStandard. Untouched checkboxes and image list
            // come through as 1, 0 and 0, unset numbers as int.MinValue, and an unset text as
            // empty.
            PluginData data = (PluginData)Program.MakePluginData(typeof(PluginData), form.AppliedValues);
            Assert.Equal(3, data.TxtBoltCount);
            Assert.Equal(4, data.CbBoltStandard);
            Assert.Equal(1, data.ChbBolt);
            Assert.Equal(0, data.ChbNut2);
            Assert.Equal(0, data.ImgListCCStart);
            Assert.Equal(int.MinValue, data.TxtBoltDistX);
            Assert.Equal(int.MinValue, data.CbBoltSize);
            Assert.Equal(string.Empty, data.TxtProfile);
        }

        [Fact]
        public void StartSubConnectionLayoutEnablesTheSidesItUses()
        {
            MainForm form = new MainForm();
            // Both component boxes start disabled; layout mode 2 enables only the secondary box
            // and mode 3 enables both.
            Assert.False(Field<TextBox>(form, "PrimaryComponentTextBox").Enabled);
            Field<ComboBox>(form, "LayoutModeComboBox").SelectedIndex = 2;
            Assert.False(Field<TextBox>(form, "PrimaryComponentTextBox").Enabled);
            Assert.True(Field<TextBox>(form, "SecondaryComponentTextBox").Enabled);

            // The type picks the attribute file or the detail fields; the option enables its angle.
            Field<ComboBox>(form, "SecondaryTypeComboBox").SelectedIndex = 1;
            // Type index 1 enables the detail field and disables the attribute file combo, and
            // index 0 turns them back.
            Assert.True(Field<TextBox>(form, "SecondaryFirstTextBox").Enabled);
            Assert.False(Field<ComboBox>(form, "SecondaryConnectionComboBox").Enabled);
            Field<ComboBox>(form, "SecondaryTypeComboBox").SelectedIndex = 0;
            Assert.False(Field<TextBox>(form, "SecondaryFirstTextBox").Enabled);
            Assert.True(Field<ComboBox>(form, "SecondaryConnectionComboBox").Enabled);
            Field<ComboBox>(form, "SecondaryOptionComboBox").SelectedIndex = 3;
            Assert.True(Field<TextBox>(form, "SecondaryOptionField").Enabled);
            Field<ComboBox>(form, "SecondaryOptionComboBox").SelectedIndex = 0;
            Assert.False(Field<TextBox>(form, "SecondaryOptionField").Enabled);

            Field<ComboBox>(form, "LayoutModeComboBox").SelectedIndex = 3;
            Assert.True(Field<TextBox>(form, "PrimaryComponentTextBox").Enabled);
            Assert.True(Field<TextBox>(form, "SecondaryComponentTextBox").Enabled);
        }

        [Fact]
        public void EndSubConnectionLayoutKeepsTheHiddenSideDisabled()
        {
            MainForm form = new MainForm();
            // Branch mode 1 uses only the primary side, so changing the secondary type leaves its
            // detail field disabled, while the same change on the primary side enables it.
            Field<ComboBox>(form, "BranchModeComboBox").SelectedIndex = 1;
            Assert.True(Field<TextBox>(form, "PrimaryBranchComponentTextBox").Enabled);
            Assert.False(Field<TextBox>(form, "SecondaryBranchComponentTextBox").Enabled);
            Field<ComboBox>(form, "SecondaryBranchTypeComboBox").SelectedIndex = 1;
            Assert.False(Field<TextBox>(form, "SecondaryBranchFirstTextBox").Enabled);
            Field<ComboBox>(form, "PrimaryBranchTypeComboBox").SelectedIndex = 1;
            Assert.True(Field<TextBox>(form, "PrimaryBranchFirstTextBox").Enabled);
        }

        [Fact]
        public void CutLayoutsEnableTheFrontOrBackFields()
        {
            MainForm form = new MainForm();
            // On the start side, index 2 enables the bottom (SB) cut fields and index 4 the top
            // (ST) ones, each disabling the other.
            Field<ComboBox>(form, "GroupSidesComboBox").SelectedIndex = 2;
            Assert.True(form.Controls.Find("TxtCutLengthSB", true)[0].Enabled);
            Assert.False(form.Controls.Find("TxtCutLengthST", true)[0].Enabled);
            Field<ComboBox>(form, "GroupSidesComboBox").SelectedIndex = 4;
            Assert.False(form.Controls.Find("TxtCutLengthSB", true)[0].Enabled);
            Assert.True(form.Controls.Find("TxtCutLengthST", true)[0].Enabled);

            // On the end side, 1 enables the ET fields, 2 the EB fields, and 0 turns EB back off.
            Field<ComboBox>(form, "PanelSidesComboBox").SelectedIndex = 1;
            Assert.True(form.Controls.Find("TxtCutLengthET", true)[0].Enabled);
            Assert.False(form.Controls.Find("TxtCutLengthEB", true)[0].Enabled);
            Field<ComboBox>(form, "PanelSidesComboBox").SelectedIndex = 2;
            Assert.False(form.Controls.Find("TxtCutLengthET", true)[0].Enabled);
            Assert.True(form.Controls.Find("TxtCutLengthEB", true)[0].Enabled);
            Field<ComboBox>(form, "PanelSidesComboBox").SelectedIndex = 0;
            Assert.False(form.Controls.Find("TxtCutLengthEB", true)[0].Enabled);
        }

        [Fact]
        public void AChosenComponentFillsItsNameAndAttributeFiles()
        {
            // Makes a throwaway model folder in the temp path holding attribute files named as
            // file base plus component extension. XS_PROJECT points the form at it, and both the
            // variable and the folder are cleared afterwards.
            string model = Path.Combine(Path.GetTempPath(), "privatra-model-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(model, "attributes"));
            File.WriteAllText(Path.Combine(model, "attributes", "heavy.EndPlate"), string.Empty);
            File.WriteAllText(Path.Combine(model, "attributes", "light.ShearTab"), string.Empty);
            Environment.SetEnvironmentVariable("XS_PROJECT", model);
            try
            {
                MainForm form = new MainForm();
                // Choosing EndPlate fills its text box and lists standard followed by heavy, the
                // base of the heavy.EndPlate file.
                Field<ComponentCatalog>(form, "PrimaryComponentCatalog").SelectedItem = "EndPlate";
                Assert.Equal("EndPlate", Field<TextBox>(form, "PrimaryComponentTextBox").Text);
                Assert.Equal(new object[] { "standard", "heavy" }, Field<ComboBox>(form, "PrimaryConnectionComboBox").Items.Cast<object>());

                // The end side's attribute file is stored through its attribute control, once a
                // component is named.
                Field<ComboBox>(form, "SecondaryBranchConnectionComboBox").Text = "light";
                form.Apply();
                // With no component named yet, the end bottom file key stays out of AppliedValues
                // even though its combo holds text.
                Assert.False(form.AppliedValues.ContainsKey("TxtConnEFileBR"));
                Field<ComponentCatalog>(form, "SecondaryBranchComponentCatalog").SelectedItem = "ShearTab";
                // Once ShearTab is chosen, index 1 holds light after standard, and Apply now
                // stores both the component name and its file.
                Field<ComboBox>(form, "SecondaryBranchConnectionComboBox").SelectedIndex = 1;
                form.Apply();
                Assert.Equal("ShearTab", form.AppliedValues["TxtConnEBR"]);
                Assert.Equal("light", form.AppliedValues["TxtConnEFileBR"]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XS_PROJECT", null);
                Directory.Delete(model, true);
            }
        }

        [Fact]
        public void TheProfileButtonPutsTheChosenCatalogProfileInTheField()
        {
            MainForm form = new MainForm();
            form.Show();
            // A timer polls every 50 ms for the profile chooser, then picks HEA300 and accepts it.
            // It is started before the click, so it is already polling when the button opens the
            // chooser.
            Timer chooser = new Timer { Interval = 50 };
            chooser.Tick += (sender, e) =>
            {
                ProfileSelectionForm selection = Application.OpenForms.OfType<ProfileSelectionForm>().FirstOrDefault();
                if (selection != null)
                {
                    chooser.Stop();
                    selection.Controls.OfType<ListBox>().Single().SelectedItem = "HEA300";
                    ((Button)selection.AcceptButton).PerformClick();
                }
            };
            chooser.Start();
            Field<Button>(form, "profileButton").PerformClick();
            // The accepted profile lands in the control named Profile.
            Assert.Equal("HEA300", form.Controls.Find("Profile", true)[0].Text);
            form.Close();
        }

        [Fact]
        public void DimensionsAreReadFromHeightTimesWidthInTheRotationsOrder()
        {
            // The text 200*100 is read as height then width: TOP puts 200 in the first slot and
            // 100 in the fourth, while BACK and FRONT swap them.
            Assert.Equal(new double[] { 200, 0, 0, 100, 0, 0 }, MainForm.ProfileCatalogHelper.ReadProfileDimensions("200*100", Position.RotationEnum.TOP));
            Assert.Equal(new double[] { 100, 0, 0, 200, 0, 0 }, MainForm.ProfileCatalogHelper.ReadProfileDimensions("200*100", Position.RotationEnum.BACK));
            Assert.Equal(new double[] { 100, 0, 0, 200, 0, 0 }, MainForm.ProfileCatalogHelper.ReadProfileDimensionsOrParametric("200*100", Position.RotationEnum.FRONT));

            // A text that does not read as two numbers is looked up by name; an unknown one gives zeros.
            Assert.Equal(new double[6], MainForm.ProfileCatalogHelper.ReadProfileDimensions("200*wide", Position.RotationEnum.TOP));
            Assert.Equal(new double[6], MainForm.ProfileCatalogHelper.ReadProfileDimensionsOrParametric("200*wide", Position.RotationEnum.TOP));
        }

        [Fact]
        public void SymbolsAreHashedWithFnv1a()
        {
            // Checks against fixed 32-bit FNV-1a results; with no characters to fold in, the empty
            // string hashes to the starting offset basis.
            Assert.Equal(2166136261u, Fnv1aHasher.ComputeFnv1aHash(string.Empty));
            Assert.Equal(0xe40c292cu, Fnv1aHasher.ComputeFnv1aHash("a"));
            Assert.Equal(0xbf9cf968u, Fnv1aHasher.ComputeFnv1aHash("foobar"));
        }

        private static T Field<T>(MainForm form, string name)
        {
            // Reads a private instance field by name; a wrong name gives a null FieldInfo, and the
            // GetValue call then throws.
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
