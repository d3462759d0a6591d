// Stand-in for the Tekla Structures Open API (Tekla.Structures.Dialog and .Dialog.UIControls):
// a real WinForms form whose controls the designer binds to PluginData keys. Apply stores the
// bound controls' values as the plug-in's current attributes, which the host turns into
// PluginData. Not the vendor's code.
namespace Tekla.Structures.Dialog
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;

    public class PluginFormBase : Form
    {
        internal readonly Dictionary<Control, string> Bindings = new Dictionary<Control, string>();
        private readonly Dictionary<string, string> appliedValues = new Dictionary<string, string>();

        /// <summary>The applied attributes by key; a key missing here was not applied.</summary>
        public IDictionary<string, string> AppliedValues
        {
            get
            {
                return this.appliedValues;
            }
        }

        /// <summary>
        /// Stores each bound control's value: a check box as 1 or 0, a drop-down list as its index,
        /// any other control as its text. An empty text or no selection is not applied.
        /// </summary>
        public void Apply()
        {
            foreach (KeyValuePair<Control, string> binding in this.Bindings)
            {
                ComboBox comboBox = binding.Key as ComboBox;
                CheckBox checkBox = binding.Key as CheckBox;
                string value = checkBox != null ? (checkBox.Checked ? "1" : "0")
                    : comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? (comboBox.SelectedIndex < 0 ? string.Empty : comboBox.SelectedIndex.ToString(CultureInfo.InvariantCulture))
                    : binding.Key.Text;
                if (value.Length > 0)
                {
                    this.appliedValues[binding.Value] = value;
                }
                else
                {
                    this.appliedValues.Remove(binding.Value);
                }
            }
        }

        /// <summary>Sets a bound control's value, in the form Apply reads it back.</summary>
        public void SetAttributeValue(Control control, object value)
        {
            ComboBox comboBox = control as ComboBox;
            CheckBox checkBox = control as CheckBox;
            if (checkBox != null)
            {
                checkBox.Checked = Convert.ToInt32(value, CultureInfo.InvariantCulture) != 0;
            }
            else if (comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                comboBox.SelectedIndex = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            else
            {
                control.Text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class StructuresExtender
    {
        private readonly PluginFormBase form;

        public StructuresExtender(PluginFormBase form)
        {
            this.form = form;
        }

        /// <summary>Binds the control to the PluginData key.</summary>
        public void SetAttributeName(Control control, string attributeName)
        {
            this.form.Bindings[control] = attributeName;
        }
    }
}

namespace Tekla.Structures.Dialog.UIControls
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>A drop-down list of the components in components.txt beside this assembly.</summary>
    public class ComponentCatalog : ComboBox
    {
        public ComponentCatalog()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ComponentCatalog).Assembly.CodeBase).LocalPath), "components.txt")))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    this.Items.Add(line.Trim());
                }
            }

            this.SelectedIndexChanged += (sender, e) =>
            {
                if (this.SelectionDone != null)
                {
                    this.SelectionDone(this, e);
                }
            };
        }

        public event EventHandler SelectionDone;

        public string SelectedName
        {
            get
            {
                return this.SelectedIndex < 0 ? string.Empty : (string)this.SelectedItem;
            }
        }
    }
}
