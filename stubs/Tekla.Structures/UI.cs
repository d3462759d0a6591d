// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model.UI and .Operations): the user
// picks by typing on standard input; the view's selection is one list; prompts and macros are
// written to standard output. Not the vendor's code.
namespace Tekla.Structures.Model.UI
{
    using System;
    using System.Collections;
    using System.Globalization;
    using Tekla.Structures.Geometry3d;

    public class Picker
    {
        public enum PickPointEnum
        {
            PICK_ONE_POINT,
            PICK_TWO_POINTS
        }

        public enum PickObjectEnum
        {
            PICK_ONE_OBJECT,
            PICK_ONE_PART
        }

        /// <summary>Reads a line "x y z" for each point; an empty line or the end of input interrupts.</summary>
        public ArrayList PickPoints(PickPointEnum type, string prompt)
        {
            Console.WriteLine(prompt);
            ArrayList points = new ArrayList();
            for (int i = type == PickPointEnum.PICK_TWO_POINTS ? 2 : 1; i > 0; i--)
            {
                string[] values = ReadPick().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                double x, y, z;
                if (values.Length != 3 || !Parse(values[0], out x) || !Parse(values[1], out y) || !Parse(values[2], out z))
                {
                    throw new ApplicationException("User interrupt");
                }

                points.Add(new Point(x, y, z));
            }

            return points;
        }

        /// <summary>Reads an object ID; an empty line, the end of input or an unknown ID interrupts.</summary>
        public ModelObject PickObject(PickObjectEnum type, string prompt)
        {
            Console.WriteLine(prompt);
            int id;
            ModelObject picked = int.TryParse(ReadPick(), out id) ? new Model().SelectModelObject(new Identifier(id)) : null;
            if (picked == null || (type == PickObjectEnum.PICK_ONE_PART && !(picked is Part)))
            {
                throw new ApplicationException("User interrupt");
            }

            return picked;
        }

        private static string ReadPick()
        {
            string line = Console.ReadLine();
            if (string.IsNullOrWhiteSpace(line))
            {
                throw new ApplicationException("User interrupt");
            }

            return line.Trim();
        }

        private static bool Parse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }

    public class ModelObjectSelector
    {
        private static ArrayList selected = new ArrayList();

        public ModelObjectEnumerator GetSelectedObjects()
        {
            lock (selected)
            {
                return new ModelObjectEnumerator(new ArrayList(selected));
            }
        }

        public bool Select(ArrayList objects)
        {
            lock (selected)
            {
                selected = new ArrayList(objects);
            }

            return true;
        }
    }
}

namespace Tekla.Structures.Model.Operations
{
    using System;

    public static class Operation
    {
        /// <summary>
        /// Makes a bent plate of those of the two parts that are in the model and removes them;
        /// null when neither is in the model.
        /// </summary>
        public static BentPlate CreateBentPlateByParts(Part part1, Part part2, double radius)
        {
            BentPlate bentPlate = new BentPlate();
            bentPlate.Radius = radius;
            foreach (Part part in new[] { part1, part2 })
            {
                Part record = part == null ? null : part.Record() as Part;
                if (record != null)
                {
                    bentPlate.Parts.Add(record);
                    bentPlate.Profile.ProfileString = record.Profile.ProfileString;
                    bentPlate.Material.MaterialString = record.Material.MaterialString;
                    bentPlate.Class = record.Class;
                    part.Delete();
                }
            }

            // The parts' records are global already; inserting maps only the plate's own points.
            return bentPlate.Parts.Count > 0 && bentPlate.Insert() ? bentPlate : null;
        }

        public static void DisplayPrompt(string message)
        {
            Console.WriteLine(message);
        }

        public static bool RunMacro(string fileName)
        {
            Console.WriteLine(fileName);
            return true;
        }
    }
}
