// Example host: does the host's part for the plug-in and no more. It reads a file of beams into
// the stand-in model, opens the plug-in's dialog, makes PluginData from the applied values,
// creates the plug-in, asks it for its input (typed on standard input) and runs it.
namespace PrivaTra.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Tekla.Structures.Dialog;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Plugins;

    /// <summary>
    /// Runs the host's steps in order: build the model from the beam file, show the plug-in's
    /// dialog, turn its applied values into the plug-in's data object, then create and run the
    /// plug-in and list the model.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the modal dialog shown later.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Model model = new Model();
            // With no argument the file "beams.txt" is read from the working directory.
            foreach (string line in File.ReadAllLines(args.Length > 0 ? args[0] : "beams.txt"))
            {
                string[] values = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Only lines of exactly seven tokens are read, for example "0 0 0 6000 0 0
                // HEA300", which gives a beam from (0,0,0) to (6000,0,0) with profile HEA300; a
                // '#' counts only as the first character.
                if (values.Length == 7 && !line.StartsWith("#"))
                {
                    // Invariant culture makes '.' the decimal separator, and a token that is not a
                    // number throws and ends the run.
                    double[] numbers = values.Take(6).Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
                    Beam beam = new Beam { StartPoint = new Point(numbers[0], numbers[1], numbers[2]), EndPoint = new Point(numbers[3], numbers[4], numbers[5]) };
                    beam.Profile.ProfileString = values[6];
                    beam.Insert();
                    // The printed ID is read after Insert.
                    Console.WriteLine("Beam {0}: {1} {2} {3}", beam.Identifier.ID, beam.StartPoint, beam.EndPoint, values[6]);
                }
            }

            Assembly pluginAssembly = Assembly.Load("PrivaTra");
            // First throws if no type in the assembly carries PluginAttribute.
            Type pluginType = pluginAssembly.GetTypes().First(type => type.GetCustomAttributes(typeof(PluginAttribute), false).Length > 0);
            // The attribute's Description is used as the full name of the dialog type in the same
            // assembly.
            PluginUserInterfaceAttribute userInterface = (PluginUserInterfaceAttribute)pluginType.GetCustomAttributes(typeof(PluginUserInterfaceAttribute), false)[0];
            PluginFormBase form = (PluginFormBase)Activator.CreateInstance(pluginAssembly.GetType(userInterface.Description));
            // Any result other than OK exits with code 1 before a plug-in is created.
            if (form.ShowDialog() != DialogResult.OK)
            {
                Console.WriteLine("Dialog cancelled");
                return 1;
            }

            // The data type is taken from the first parameter of the plug-in's first constructor.
            object data = MakePluginData(pluginType.GetConstructors()[0].GetParameters()[0].ParameterType, form.AppliedValues);
            PluginBase plugin = (PluginBase)Activator.CreateInstance(pluginType, data);
            List<InputDefinition> input = plugin.DefineInput();
            // DefineInput may give null, which is printed as "none".
            Console.WriteLine("Input: {0}", input == null ? "none" : input.Count + " items");
            Console.WriteLine("Run: {0}", plugin.Run(input));
            // Lists every object in the model after Run, so objects Run created appear too.
            for (ModelObjectEnumerator objects = model.GetObjects(); objects.MoveNext();)
            {
                Part part = objects.Current as Part;
                Component component = objects.Current as Component;
                // Parts print their profile, components their name, other objects an empty text.
                Console.WriteLine("{0} {1} {2}", objects.Current.Identifier.ID, objects.Current.GetType().Name, part != null ? part.Profile.ProfileString : component != null ? component.Name : string.Empty);
            }

            return 0;
        }

        /// <summary>
        /// Fills each [StructuresField] of the data class from the applied value of its key; what
        /// was not applied, or does not read as the field's type, is an int or double int.MinValue
        /// or an empty string.
        /// </summary>
        public static object MakePluginData(Type dataType, IDictionary<string, string> values)
        {
            object data = Activator.CreateInstance(dataType);
            foreach (FieldInfo field in dataType.GetFields())
            {
                // Fields without StructuresField are skipped by the check below.
                StructuresFieldAttribute key = (StructuresFieldAttribute)field.GetCustomAttributes(typeof(StructuresFieldAttribute), false).FirstOrDefault();
                string text;
                int number;
                double real;
                if (key == null)
                {
                    continue;
                }

                // A missing key leaves text null; TryParse then fails and the fallback is used.
                values.TryGetValue(key.AttributeName, out text);
                if (field.FieldType == typeof(int))
                {
                    // For example "12" gives 12, while "12.5" or a missing key gives int.MinValue.
                    field.SetValue(data, int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : int.MinValue);
                }
                else if (field.FieldType == typeof(double))
                {
                    // The int fallback is widened, so a failed double becomes -2147483648.0.
                    field.SetValue(data, double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real) ? real : int.MinValue);
                }
                else
                {
                    // A missing string value is stored as an empty string, not null.
                    field.SetValue(data, text ?? string.Empty);
                }
            }

            return data;
        }
    }
}
