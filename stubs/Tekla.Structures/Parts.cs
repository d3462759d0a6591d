// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model): parts with solids made
// from their profiles, boolean cuts, components and bolt arrays. Not the vendor's code.
namespace Tekla.Structures.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using Tekla.Structures.Catalogs;
    using Tekla.Structures.Geometry3d;

    /// <summary>
    /// Part solids are worked out from the stored record alone, from its profile, points and
    /// contour, with neither Position nor boolean cuts taken into account, unlike Tekla, which
    /// returns the modelled shape; a bent plate just gathers its pieces' faces. Components and bolt
    /// groups only keep their inputs and settings, and bolt arrays lay out their bolt positions
    /// when selected. Insert on a cut or bolt group fails unless the parts it refers to are already
    /// in the model.
    /// </summary>
    public class Profile
    {
        public string ProfileString = string.Empty;
    }

    public class Material
    {
        public string MaterialString = string.Empty;
    }

    public class Offset
    {
        public double Dx;
    }

    public class Position
    {
        public PlaneEnum Plane;
        public DepthEnum Depth;
        public RotationEnum Rotation;
        public double PlaneOffset;
        public double DepthOffset;
        public double RotationOffset;

        public enum PlaneEnum
        {
            MIDDLE,
            LEFT,
            RIGHT
        }

        public enum DepthEnum
        {
            MIDDLE,
            FRONT,
            BEHIND
        }

        public enum RotationEnum
        {
            FRONT,
            TOP,
            BACK,
            BELOW
        }
    }

    public class Solid
    {
        public Point MinimumPoint;
        public Point MaximumPoint;
        private readonly List<List<Point>> faces;

        /// <summary>Faces given in global coordinates are shown in the current plane.</summary>
        internal Solid(List<List<Point>> globalFaces)
        {
            TransformationPlane plane = Model.CurrentPlane;
            this.faces = new List<List<Point>>();
            this.MinimumPoint = new Point(double.MaxValue, double.MaxValue, double.MaxValue);
            this.MaximumPoint = new Point(double.MinValue, double.MinValue, double.MinValue);
            foreach (List<Point> globalFace in globalFaces)
            {
                List<Point> face = globalFace.ConvertAll(plane.ToLocal);
                foreach (Point vertex in face)
                {
                    this.MinimumPoint = new Point(Math.Min(this.MinimumPoint.X, vertex.X), Math.Min(this.MinimumPoint.Y, vertex.Y), Math.Min(this.MinimumPoint.Z, vertex.Z));
                    this.MaximumPoint = new Point(Math.Max(this.MaximumPoint.X, vertex.X), Math.Max(this.MaximumPoint.Y, vertex.Y), Math.Max(this.MaximumPoint.Z, vertex.Z));
                }

                this.faces.Add(face);
            }

            if (this.faces.Count == 0)
            {
                this.MinimumPoint = new Point();
                this.MaximumPoint = new Point();
            }
        }

        public enum SolidCreationTypeEnum
        {
            NORMAL,
            FITTED,
            RAW
        }

        /// <summary>Each face has one loop, the polygon of its vertices.</summary>
        public IEnumerator GetFaceEnumerator()
        {
            return this.faces.ConvertAll(face => new Face(face)).GetEnumerator();
        }
    }

    public class Face
    {
        private readonly List<Point> vertices;

        internal Face(List<Point> vertices)
        {
            this.vertices = vertices;
        }

        public IEnumerator GetLoopEnumerator()
        {
            return new[] { new Loop(this.vertices) }.GetEnumerator();
        }
    }

    public class Loop
    {
        private readonly List<Point> vertices;

        internal Loop(List<Point> vertices)
        {
            this.vertices = vertices;
        }

        public IEnumerator GetVertexEnumerator()
        {
            return this.vertices.GetEnumerator();
        }
    }

    public abstract class Part : ModelObject
    {
        public string Name = string.Empty;
        public string Class = string.Empty;
        public Profile Profile = new Profile();
        public Material Material = new Material();
        public Position Position = new Position();

        /// <summary>The stored part's solid in the current plane; no faces when it is not in the model.</summary>
        public Solid GetSolid()
        {
            Part record = this.Record() as Part;
            // Cuts recorded against this part through BooleanPart are not subtracted, so the faces
            // are those of the uncut profile, whereas Tekla's solid shows the cuts.
            return new Solid(record == null ? new List<List<Point>>() : record.GlobalFaces());
        }

        /// <summary>The boolean cuts made on this part, as seen in the current plane.</summary>
        public ModelObjectEnumerator GetBooleans()
        {
            ArrayList cuts = new ArrayList();
            List<int> ids = new List<int>();
            lock (Model.Sync)
            {
                foreach (ModelObject record in Model.Stored.Values)
                {
                    BooleanPart cut = record as BooleanPart;
                    if (cut != null && cut.Father != null && cut.Father.Identifier.ID == this.Identifier.ID)
                    {
                        ids.Add(cut.Identifier.ID);
                    }
                }
            }

            foreach (int id in ids)
            {
                cuts.Add(new Model().SelectModelObject(new Identifier(id)));
            }

            return new ModelObjectEnumerator(cuts);
        }

        internal abstract List<List<Point>> GlobalFaces();

        /// <summary>A prism: the polygon moved by half the thickness either way along its normal.</summary>
        internal static List<List<Point>> Prism(List<Point> polygon, Vector normal, double thickness)
        {
            List<List<Point>> faces = new List<List<Point>>();
            if (polygon.Count < 3 || !(thickness > 0.0) || normal.Normalize(thickness / 2.0) == 0.0)
            {
                return faces;
            }

            List<Point> bottom = polygon.ConvertAll(point => point - normal);
            List<Point> top = polygon.ConvertAll(point => point + normal);
            faces.Add(bottom);
            faces.Add(top);
            for (int i = 0; i < polygon.Count; i++)
            {
                int next = (i + 1) % polygon.Count;
                faces.Add(new List<Point> { bottom[i], bottom[next], top[next], top[i] });
            }

            return faces;
        }
    }

    public class Beam : Part
    {
        public Point StartPoint = new Point();
        public Point EndPoint = new Point();
        public Offset StartPointOffset = new Offset();
        public Offset EndPointOffset = new Offset();

        /// <summary>
        /// Start and end points with the end offsets applied along the beam, in the current plane
        /// (from the stored beam when it is in the model).
        /// </summary>
        public ArrayList GetCenterLine(bool withCutsFittings)
        {
            // withCutsFittings is ignored, so the line always runs between the offset end points,
            // whereas Tekla, given true, shortens it to the cuts and fittings.
            return new ArrayList(this.Global().GlobalCenterLine().ConvertAll(Model.CurrentPlane.ToLocal));
        }

        /// <summary>
        /// Origin at the start point, X toward the end, Y upward at right angles to X (for a
        /// vertical beam, global X), in the current plane.
        /// </summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            Beam global = this.Global();
            Vector[] axes = Axes(global.StartPoint, global.EndPoint);
            TransformationPlane plane = Model.CurrentPlane;
            return new CoordinateSystem(plane.ToLocal(global.StartPoint), plane.VectorToLocal(axes[0]), plane.VectorToLocal(axes[1]));
        }

        /// <summary>
        /// Where Tekla draws the real cross-section placed by Position, this gives a box of h by b
        /// (or d) centred on the centre line, with Position ignored. For example, a beam from
        /// (0,0,0) to (1000,0,0) with h 200 and b 100 spans x 0 to 1000, y -50 to 50 and z -100 to
        /// 100.
        /// </summary>
        internal override List<List<Point>> GlobalFaces()
        {
            double height, width;
            if (!ProfileCatalog.Section(this.Profile.ProfileString, out height, out width))
            {
                return new List<List<Point>>();
            }

            Vector[] axes = Axes(this.StartPoint, this.EndPoint);
            List<Point> centerLine = this.GlobalCenterLine();
            Vector up = axes[1] * (height / 2.0);
            Vector side = axes[0].Cross(axes[1]) * (width / 2.0);
            List<Point> section = new List<Point> { centerLine[0] - up - side, centerLine[0] + up - side, centerLine[0] + up + side, centerLine[0] - up + side };
            Vector length = new Vector(centerLine[1] - centerLine[0]);
            section = section.ConvertAll(point => point + length * 0.5);
            return Prism(section, length, length.GetLength());
        }

        /// <summary>The beam in global coordinates: the stored one, or this one when it is not in the model.</summary>
        private Beam Global()
        {
            Beam global = this.Record() as Beam;
            if (global == null)
            {
                global = (Beam)Records.Copy(this, true);
                Records.Map(global, this.ShownIn.ToGlobal, true);
            }

            return global;
        }

        private List<Point> GlobalCenterLine()
        {
            Vector axisX = Axes(this.StartPoint, this.EndPoint)[0];
            return new List<Point> { this.StartPoint + axisX * this.StartPointOffset.Dx, this.EndPoint + axisX * this.EndPointOffset.Dx };
        }

        private static Vector[] Axes(Point start, Point end)
        {
            Vector axisX = new Vector(end - start);
            axisX.Normalize();
            Vector up = new Vector(0, 0, 1);
            Vector axisY = new Vector(up - axisX * Vector.Dot(up, axisX));
            if (axisY.GetLength() < 1e-9)
            {
                axisY = new Vector(1, 0, 0);
            }

            axisY.Normalize();
            return new[] { axisX, axisY };
        }
    }

    public class Chamfer
    {
        public double X;
        public ChamferTypeEnum Type;

        public enum ChamferTypeEnum
        {
            CHAMFER_NONE,
            CHAMFER_LINE,
            CHAMFER_ROUNDING
        }
    }

    public class ContourPoint : Point
    {
        public Chamfer Chamfer;

        public ContourPoint(Point point, Chamfer chamfer) : base(point)
        {
            this.Chamfer = chamfer;
        }

        internal override Point Copy()
        {
            return new ContourPoint(this, this.Chamfer);
        }
    }

    public class Contour
    {
        public ArrayList ContourPoints = new ArrayList();

        public void AddContourPoint(ContourPoint point)
        {
            this.ContourPoints.Add(point);
        }
    }

    public class ContourPlate : Part
    {
        public Contour Contour = new Contour();

        /// <summary>The contour extruded by the PL thickness along its normal, centred on it.</summary>
        internal override List<List<Point>> GlobalFaces()
        {
            // Only a profile of PL followed by a number gives a solid here. The thickness is
            // centred on the contour, with Position.Depth and the points' chamfers ignored, so
            // corners stay sharp.
            double thickness;
            string profile = this.Profile.ProfileString;
            if (!profile.StartsWith("PL") || !double.TryParse(profile.Substring(2), NumberStyles.Float, CultureInfo.InvariantCulture, out thickness))
            {
                return new List<List<Point>>();
            }

            List<Point> polygon = new List<Point>();
            Vector normal = new Vector();
            foreach (Point point in this.Contour.ContourPoints)
            {
                polygon.Add(new Point(point));
            }

            for (int i = 0; i < polygon.Count; i++)
            {
                Point current = polygon[i], next = polygon[(i + 1) % polygon.Count];
                normal = new Vector(normal + new Point((current.Y - next.Y) * (current.Z + next.Z), (current.Z - next.Z) * (current.X + next.X), (current.X - next.X) * (current.Y + next.Y)));
            }

            return Prism(polygon, normal, thickness);
        }
    }

    public class BentPlate : Part
    {
        internal ArrayList Parts = new ArrayList();
        internal double Radius;

        internal override List<List<Point>> GlobalFaces()
        {
            List<List<Point>> faces = new List<List<Point>>();
            foreach (Part part in this.Parts)
            {
                faces.AddRange(part.GlobalFaces());
            }

            return faces;
        }
    }

    public class BooleanPart : ModelObject
    {
        public ModelObject Father;
        public Part OperativePart;

        /// <summary>Records the cut on the father; false when either part is not in the model.</summary>
        public override bool Insert()
        {
            if (this.Father == null || this.OperativePart == null || this.Father.Record() == null || this.OperativePart.Record() == null)
            {
                return false;
            }

            return base.Insert();
        }
    }

    public class ComponentInput
    {
        internal ArrayList Items = new ArrayList();

        public bool AddOneInputPosition(Point point)
        {
            this.Items.Add(new Point(point));
            return true;
        }

        public bool AddInputObject(ModelObject modelObject)
        {
            this.Items.Add(modelObject);
            return true;
        }
    }

    /// <summary>No component definitions exist on this host, so a component makes no children.</summary>
    public class Component : ModelObject
    {
        public string Name = string.Empty;
        public int Number;
        public string AttributeFile = string.Empty;
        internal ComponentInput Input = new ComponentInput();
        internal Hashtable Attributes = new Hashtable();

        public bool SetComponentInput(ComponentInput input)
        {
            this.Input = input;
            return true;
        }

        public bool LoadAttributesFromFile(string fileName)
        {
            // Only the file name is kept and no values are read from the file, whereas Tekla loads
            // the attributes saved in it into the component.
            this.AttributeFile = fileName;
            return true;
        }

        public bool SetAttribute(string name, int value)
        {
            this.Attributes[name] = value;
            return true;
        }

        public bool SetAttribute(string name, double value)
        {
            this.Attributes[name] = value;
            return true;
        }

        public bool SetAttribute(string name, string value)
        {
            this.Attributes[name] = value;
            return true;
        }

        public bool GetAttribute(string name, ref int value)
        {
            return this.Read(name, ref value);
        }

        public bool GetAttribute(string name, ref double value)
        {
            return this.Read(name, ref value);
        }

        public bool GetAttribute(string name, ref string value)
        {
            return this.Read(name, ref value);
        }

        public ModelObjectEnumerator GetChildren()
        {
            return new ModelObjectEnumerator(new ArrayList());
        }

        private bool Read<T>(string name, ref T value)
        {
            if (!(this.Attributes[name] is T))
            {
                return false;
            }

            value = (T)this.Attributes[name];
            return true;
        }
    }

    public abstract class BoltGroup : ModelObject
    {
        public Part PartToBeBolted;
        public Part PartToBoltTo;
        public Point FirstPosition = new Point();
        public Point SecondPosition = new Point();
        public Offset StartPointOffset = new Offset();
        public Position Position = new Position();
        public double BoltSize;
        public double Tolerance;
        public string BoltStandard = string.Empty;
        public BoltTypeEnum BoltType;
        public double CutLength;
        public double Length;
        public double ExtraLength;
        public BoltThreadInMaterialEnum ThreadInMaterial;
        public bool Bolt;
        public bool Washer1;
        public bool Washer2;
        public bool Washer3;
        public bool Nut1;
        public bool Nut2;
        public bool Hole1;
        public bool Hole2;
        public bool Hole3;
        public bool Hole4;
        public bool Hole5;
        public BoltHoleTypeEnum HoleType;
        public double SlottedHoleX;
        public double SlottedHoleY;
        public BoltRotateSlotsEnum RotateSlots;
        public ArrayList BoltPositions = new ArrayList();

        public enum BoltTypeEnum
        {
            BOLT_TYPE_SITE,
            BOLT_TYPE_WORKSHOP
        }

        public enum BoltThreadInMaterialEnum
        {
            THREAD_IN_MATERIAL_YES,
            THREAD_IN_MATERIAL_NO
        }

        public enum BoltHoleTypeEnum
        {
            HOLE_TYPE_OVERSIZED,
            HOLE_TYPE_SLOTTED
        }

        public enum BoltRotateSlotsEnum
        {
            ROTATE_SLOTS_ODD,
            ROTATE_SLOTS_EVEN,
            ROTATE_SLOTS_PARALLEL
        }

        /// <summary>False unless both parts are in the model.</summary>
        public override bool Insert()
        {
            return this.PartToBeBolted != null && this.PartToBoltTo != null && this.PartToBeBolted.Record() != null && this.PartToBoltTo.Record() != null && base.Insert();
        }
    }

    public class BoltArray : BoltGroup
    {
        private ArrayList boltDistX = new ArrayList();
        private ArrayList boltDistY = new ArrayList();

        public void AddBoltDistX(double distance)
        {
            this.boltDistX.Add(distance);
        }

        public void AddBoltDistY(double distance)
        {
            this.boltDistY.Add(distance);
        }

        public int GetBoltDistXCount()
        {
            return this.boltDistX.Count;
        }

        public double GetBoltDistX(int index)
        {
            return (double)this.boltDistX[index];
        }

        /// <summary>A single zero distance means one bolt (or row); otherwise each distance adds one.</summary>
        private static int Gaps(ArrayList distances)
        {
            return distances.Count == 1 && (double)distances[0] == 0.0 ? 0 : distances.Count;
        }

        /// <summary>
        /// Also fills BoltPositions: a row along first to second position starting at the start
        /// offset, then each X distance in turn; each further Y distance adds a row beside it.
        /// </summary>
        public override bool Select()
        {
            if (!base.Select())
            {
                return false;
            }

            // Position is not read here, and rows go sideways within the current plane's XY. With
            // X distances 70 and 70 and a single Y distance of 0, the array gives three bolts: one
            // at the start offset, one 70 past it and one 140 past it.
            Vector along = new Vector(this.SecondPosition - this.FirstPosition);
            along.Normalize();
            Vector across = new Vector(-along.Y, along.X, 0.0);
            across.Normalize();
            this.BoltPositions = new ArrayList();
            double rowOffset = 0.0;
            for (int row = 0; row <= Gaps(this.boltDistY); row++)
            {
                rowOffset += row > 0 ? (double)this.boltDistY[row - 1] : 0.0;
                double position = this.StartPointOffset.Dx;
                for (int bolt = 0; bolt <= Gaps(this.boltDistX); bolt++)
                {
                    position += bolt > 0 ? (double)this.boltDistX[bolt - 1] : 0.0;
                    this.BoltPositions.Add(this.FirstPosition + along * position + across * rowOffset);
                }
            }

            return true;
        }
    }
}
