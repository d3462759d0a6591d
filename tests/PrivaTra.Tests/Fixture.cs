// The stand-in host keeps one model and one work plane per process, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrivaTra.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using PrivaTra.Examples;
    using Tekla.Structures;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Xunit;

    /// <summary>Builds supports in the one model and runs the plug-in as the host joins it.</summary>
    internal static class Fixture
    {
        internal static Beam Support(double x1, double y1, double x2, double y2, string profile = "HEA300")
        {
            Beam beam = new Beam { StartPoint = new Point(x1, y1, 0), EndPoint = new Point(x2, y2, 0) };
            beam.Profile.ProfileString = profile;
            Assert.True(beam.Insert());
            return beam;
        }

        /// <summary>PluginData as the host makes it from the applied dialog values.</summary>
        internal static PluginData Data(params string[] keyValues)
        {
            Dictionary<string, string> values = new Dictionary<string, string> { { "Profile", "PL10*200" } };
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                values[keyValues[i]] = keyValues[i + 1];
            }

            return (PluginData)Program.MakePluginData(typeof(PluginData), values);
        }

        /// <summary>Calls the private BuildConnection and returns what it added to the model.</summary>
        internal static List<ModelObject> Build(PluginData data, Point start, Point end, Beam first, Beam second)
        {
            int before = LastId();
            TeklaModelPlugin plugin = new TeklaModelPlugin(data);
            typeof(TeklaModelPlugin).GetMethod("BuildConnection", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(plugin, new object[] { start, end, first.Identifier, second == null ? new Identifier() : second.Identifier });
            return Objects().Where(modelObject => modelObject.Identifier.ID > before).ToList();
        }

        /// <summary>
        /// Builds across two supports. Each case starts from the origin, as the plug-in's angle math
        /// is not exact far from it.
        /// </summary>
        internal static List<ModelObject> Build(PluginData data)
        {
            Beam[] supports = Supports();
            return Build(data, new Point(0, 3000, 0), new Point(4000, 3000, 0), supports[0], supports[1]);
        }

        /// <summary>An empty model with two HEA300 supports along y, at x = 0 and x = 4000.</summary>
        internal static Beam[] Supports()
        {
            Clear();
            return new[] { Support(0, 0, 0, 6000), Support(4000, 0, 4000, 6000) };
        }

        internal static void Clear()
        {
            new Model().GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane());
            foreach (ModelObject modelObject in Objects())
            {
                modelObject.Delete();
            }
        }

        internal static Beam Fold(List<ModelObject> added)
        {
            return added.OfType<Beam>().Single();
        }

        internal static T Attribute<T>(Component component, string name)
        {
            object value = default(T);
            object[] arguments = { name, value };
            Assert.True((bool)typeof(Component).GetMethod("GetAttribute", new[] { typeof(string), typeof(T).MakeByRefType() }).Invoke(component, arguments));
            return (T)arguments[1];
        }

        internal static List<Point> Positions(BoltArray bolts)
        {
            Assert.True(bolts.Select());
            return bolts.BoltPositions.Cast<Point>().ToList();
        }

        internal static int Cuts(Part part)
        {
            int count = 0;
            for (ModelObjectEnumerator cuts = part.GetBooleans(); cuts.MoveNext();)
            {
                count++;
            }

            return count;
        }

        internal static List<ModelObject> Objects()
        {
            List<ModelObject> objects = new List<ModelObject>();
            for (ModelObjectEnumerator all = new Model().GetObjects(); all.MoveNext();)
            {
                objects.Add(all.Current);
            }

            return objects;
        }

        internal static int LastId()
        {
            return Objects().Select(modelObject => modelObject.Identifier.ID).DefaultIfEmpty(0).Max();
        }
    }
}
