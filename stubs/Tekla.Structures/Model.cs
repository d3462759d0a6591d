// Stand-in for the Tekla Structures Open API (Tekla.Structures, Tekla.Structures.Model): one
// in-memory model per process with work planes. Objects are stored in global coordinates; an
// instance shows its values in the plane that was current when it was inserted, modified or last
// selected, while a part's centre line, coordinate system and solid are read in the current plane,
// as the plug-in's calls expect. Not the vendor's code.
namespace Tekla.Structures
{
    using System;

    /// <summary>
    /// Objects live in a process-wide sorted table guarded by one lock and keyed by numbers that a
    /// counter hands out from 1 upward, so ids restart with each run and a repeated Insert on one
    /// instance adds a new object. Insert and Modify store a reflection-made deep copy with every
    /// point mapped to global coordinates; Select and SelectModelObject copy it back, mapped into
    /// the current plane. A model object held in another object's field is neither copied nor
    /// mapped, so a stored cut or bolt group keeps the very instance that was given to it.
    /// </summary>
    public class Identifier
    {
        public int ID;

        public Identifier()
        {
        }

        public Identifier(int id)
        {
            this.ID = id;
        }
    }

    public static class TeklaStructuresSettings
    {
        /// <summary>Reads the advanced option from the environment variable of that name.</summary>
        public static bool GetAdvancedOption(string name, ref string value)
        {
            string found = Environment.GetEnvironmentVariable(name);
            if (found == null)
            {
                return false;
            }

            value = found;
            return true;
        }
    }
}

namespace Tekla.Structures.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using Tekla.Structures.Geometry3d;

    public class TransformationPlane
    {
        private readonly Point origin;
        private readonly Vector axisX;
        private readonly Vector axisY;
        private readonly Vector axisZ;

        public TransformationPlane() : this(new CoordinateSystem())
        {
        }

        public TransformationPlane(Point origin, Vector axisX, Vector axisY) : this(new CoordinateSystem(origin, axisX, axisY))
        {
        }

        /// <summary>
        /// The system is given in global coordinates. X and Y that are not at right angles give
        /// Z = X x Y and then Y = Z x X, all normalised.
        /// </summary>
        public TransformationPlane(CoordinateSystem system)
        {
            this.origin = new Point(system.Origin);
            this.axisX = new Vector(system.AxisX);
            this.axisZ = this.axisX.Cross(system.AxisY);
            this.axisY = this.axisZ.Cross(this.axisX);
            this.axisX.Normalize();
            this.axisY.Normalize();
            this.axisZ.Normalize();
        }

        public Point ToGlobal(Point local)
        {
            return this.origin + this.VectorToGlobal(local);
        }

        public Vector VectorToGlobal(Point local)
        {
            return new Vector(this.axisX * local.X + this.axisY * local.Y + this.axisZ * local.Z);
        }

        public Point ToLocal(Point global)
        {
            return new Point(this.VectorToLocal(global - this.origin));
        }

        public Vector VectorToLocal(Point global)
        {
            return new Vector(Vector.Dot(global, this.axisX), Vector.Dot(global, this.axisY), Vector.Dot(global, this.axisZ));
        }
    }

    public class WorkPlaneHandler
    {
        public TransformationPlane GetCurrentTransformationPlane()
        {
            return Model.CurrentPlane;
        }

        public bool SetCurrentTransformationPlane(TransformationPlane plane)
        {
            Model.CurrentPlane = plane;
            return true;
        }
    }

    public class Model
    {
        internal static readonly object Sync = new object();
        internal static readonly SortedDictionary<int, ModelObject> Stored = new SortedDictionary<int, ModelObject>();
        internal static TransformationPlane CurrentPlane = new TransformationPlane();
        private static int lastId;

        public WorkPlaneHandler GetWorkPlaneHandler()
        {
            return new WorkPlaneHandler();
        }

        /// <summary>The stored object as seen in the current plane, or null.</summary>
        public ModelObject SelectModelObject(Identifier id)
        {
            ModelObject record = Find(id);
            if (record == null)
            {
                return null;
            }

            ModelObject shown = (ModelObject)Records.Copy(record, true);
            shown.Select();
            return shown;
        }

        /// <summary>Every object in the model, as seen in the current plane, in the order inserted.</summary>
        public ModelObjectEnumerator GetObjects()
        {
            List<ModelObject> all = new List<ModelObject>();
            lock (Sync)
            {
                foreach (ModelObject record in Stored.Values)
                {
                    all.Add(record);
                }
            }

            ArrayList shown = new ArrayList();
            foreach (ModelObject record in all)
            {
                shown.Add(this.SelectModelObject(record.Identifier));
            }

            return new ModelObjectEnumerator(shown);
        }

        internal static ModelObject Find(Identifier id)
        {
            lock (Sync)
            {
                ModelObject record;
                return id != null && Stored.TryGetValue(id.ID, out record) ? record : null;
            }
        }

        internal static int NextId()
        {
            lock (Sync)
            {
                return ++lastId;
            }
        }
    }

    /// <summary>Deep copies and point mapping of the stand-in's own objects, by reflection.</summary>
    internal static class Records
    {
        private static readonly MethodInfo Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static object Copy(object value, bool root)
        {
            if (value == null || value is string || value.GetType().IsValueType || (value is ModelObject && !root))
            {
                return value;
            }

            if (value is Point)
            {
                return ((Point)value).Copy();
            }

            if (value is Hashtable)
            {
                return ((Hashtable)value).Clone();
            }

            if (value is IList)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, false));
                }

                return copy;
            }

            if (value.GetType().Assembly != typeof(Records).Assembly)
            {
                return value;
            }

            object clone = Clone.Invoke(value, null);
            foreach (FieldInfo field in Fields(value.GetType()))
            {
                field.SetValue(clone, Copy(field.GetValue(value), false));
            }

            return clone;
        }

        /// <summary>Moves every point the object holds, in place.</summary>
        internal static void Map(object value, Func<Point, Point> map, bool root)
        {
            if (value == null || value is string || value.GetType().IsValueType || (value is ModelObject && !root))
            {
                return;
            }

            if (value is Point)
            {
                Point point = (Point)value;
                Point moved = map(point);
                point.X = moved.X;
                point.Y = moved.Y;
                point.Z = moved.Z;
            }
            else if (value is IList)
            {
                foreach (object item in (IList)value)
                {
                    Map(item, map, false);
                }
            }
            else if (value.GetType().Assembly == typeof(Records).Assembly)
            {
                foreach (FieldInfo field in Fields(value.GetType()))
                {
                    Map(field.GetValue(value), map, false);
                }
            }
        }

        internal static void CopyFields(object from, object to)
        {
            foreach (FieldInfo field in Fields(to.GetType()))
            {
                field.SetValue(to, field.GetValue(from));
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                    {
                        yield return field;
                    }
                }
            }
        }
    }

    public abstract class ModelObject
    {
        public Identifier Identifier = new Identifier();

        [NonSerialized]
        internal TransformationPlane ShownIn = Model.CurrentPlane;

        public virtual bool Insert()
        {
            this.Identifier = new Identifier(Model.NextId());
            this.Store();
            return true;
        }

        public virtual bool Modify()
        {
            if (Model.Find(this.Identifier) == null)
            {
                return false;
            }

            this.Store();
            return true;
        }

        public virtual bool Delete()
        {
            lock (Model.Sync)
            {
                return Model.Stored.Remove(this.Identifier.ID);
            }
        }

        /// <summary>Reloads the stored object into this instance, as seen in the current plane.</summary>
        public virtual bool Select()
        {
            ModelObject record = Model.Find(this.Identifier);
            if (record == null)
            {
                return false;
            }

            TransformationPlane plane = Model.CurrentPlane;
            object shown = Records.Copy(record, true);
            Records.Map(shown, plane.ToLocal, true);
            Records.CopyFields(shown, this);
            this.ShownIn = plane;
            return true;
        }

        /// <summary>
        /// Objects without their own override, contour plates and bolt groups among them, get fixed
        /// values here: origin (0,0,0), X axis (1,0,0) and Y axis (0,1,0), whatever their geometry.
        /// Tekla instead returns the object's own system.
        /// </summary>
        public virtual CoordinateSystem GetCoordinateSystem()
        {
            return new CoordinateSystem();
        }

        internal ModelObject Record()
        {
            return Model.Find(this.Identifier);
        }

        private void Store()
        {
            TransformationPlane plane = Model.CurrentPlane;
            ModelObject record = (ModelObject)Records.Copy(this, true);
            Records.Map(record, plane.ToGlobal, true);
            record.Identifier = new Identifier(this.Identifier.ID);
            lock (Model.Sync)
            {
                Model.Stored[this.Identifier.ID] = record;
            }

            this.ShownIn = plane;
        }
    }

    public class ModelObjectEnumerator : IEnumerator
    {
        private readonly ArrayList items;
        private int index = -1;

        internal ModelObjectEnumerator(ArrayList items)
        {
            this.items = items;
        }

        public ModelObject Current
        {
            get
            {
                return (ModelObject)this.items[this.index];
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }

        public int GetSize()
        {
            return this.items.Count;
        }

        public bool MoveNext()
        {
            return ++this.index < this.items.Count;
        }

        public void Reset()
        {
            this.index = -1;
        }
    }
}
