// Stand-in for cs_net_lib, a library the plug-in's maker ships beside it and that cannot be had
// here. Written from the plug-in's calls: comparisons with one tolerance, point geometry, work
// planes that carry registered points and objects along, line-solid intersection, a licence check
// that always refuses, and text lookup without translations.
namespace cs_net_lib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;

    public static class Compare
    {
        private const double Tolerance = 1e-4;

        public static bool LT(double a, double b)
        {
            return a < b - Tolerance;
        }

        public static bool GT(double a, double b)
        {
            return a > b + Tolerance;
        }

        public static bool LE(double a, double b)
        {
            return !GT(a, b);
        }

        public static bool GE(double a, double b)
        {
            return !LT(a, b);
        }

        public static bool EQ(double a, double b)
        {
            return Math.Abs(a - b) <= Tolerance;
        }

        public static bool NE(double a, double b)
        {
            return !EQ(a, b);
        }

        public static bool ZR(double a)
        {
            return EQ(a, 0.0);
        }
    }

    public static class Geo
    {
        public static double GetDistanceBeetveenTwoPoints3D(Point a, Point b)
        {
            return new Vector(b - a).GetLength();
        }

        /// <summary>The distance in X and Y only.</summary>
        public static double GetDistanceBeetveenTwoPoints2D(Point a, Point b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        public static Point GetCenterPoint3D(Point a, Point b)
        {
            return new Point((a.X + b.X) / 2.0, (a.Y + b.Y) / 2.0, (a.Z + b.Z) / 2.0);
        }

        public static bool CompareTwoPoints2D(Point a, Point b)
        {
            return Compare.EQ(a.X, b.X) && Compare.EQ(a.Y, b.Y);
        }

        /// <summary>The point of the segment nearest to point; with onSegment false, of the infinite line.</summary>
        public static Point GetClosestPointBetweenPointAndLineSegment3D(Point point, Point start, Point end, bool onSegment)
        {
            Vector direction = new Vector(end - start);
            double lengthSquared = Vector.Dot(direction, direction);
            double t = lengthSquared > 0.0 ? Vector.Dot(point - start, direction) / lengthSquared : 0.0;
            if (onSegment)
            {
                t = Math.Max(0.0, Math.Min(1.0, t));
            }

            return start + direction * t;
        }

        /// <summary>
        /// The nearest points of two segments, the first on the first segment; a true flag takes
        /// that segment as an infinite line. Parallel lines pair the first segment's start.
        /// </summary>
        public static Point[] GetClosestPointsBetweenTwoLineSegments3D(Point start1, Point end1, Point start2, Point end2, bool infinite1, bool infinite2)
        {
            Vector u = new Vector(end1 - start1), v = new Vector(end2 - start2);
            Point w = start1 - start2;
            double a = Vector.Dot(u, u), b = Vector.Dot(u, v), c = Vector.Dot(v, v), d = Vector.Dot(u, w), e = Vector.Dot(v, w);
            double denominator = a * c - b * b;
            double s = denominator > 1e-12 * a * c ? (b * e - c * d) / denominator : 0.0;
            s = infinite1 ? s : Math.Max(0.0, Math.Min(1.0, s));
            double t = c > 0.0 ? (b * s + e) / c : 0.0;
            if (!infinite2 && (t < 0.0 || t > 1.0))
            {
                t = Math.Max(0.0, Math.Min(1.0, t));
                s = a > 0.0 ? (b * t - d) / a : 0.0;
                s = infinite1 ? s : Math.Max(0.0, Math.Min(1.0, s));
            }

            return new[] { start1 + u * s, start2 + v * t };
        }
    }

    /// <summary>
    /// Begin saves the current work plane, sets a new one given in it, moves the registered points
    /// into the new plane and reselects the registered objects. Points added after Begin are taken
    /// as in the new plane. End moves every registered point back, restores the saved plane and
    /// reselects the objects.
    /// </summary>
    public class SetPlane
    {
        private readonly WorkPlaneHandler handler;
        private readonly List<Point> points = new List<Point>();
        private readonly List<ModelObject> objects = new List<ModelObject>();
        private TransformationPlane saved;
        private TransformationPlane current;

        public SetPlane(Model model)
        {
            this.handler = model.GetWorkPlaneHandler();
        }

        public void AddPoints(Point[] added)
        {
            foreach (Point point in added)
            {
                if (!this.points.Any(registered => ReferenceEquals(registered, point)))
                {
                    this.points.Add(point);
                }
            }
        }

        public void AddList(List<Point> added)
        {
            this.AddPoints(added.ToArray());
        }

        public void AddArrayList(ArrayList added)
        {
            this.AddPoints(added.Cast<Point>().ToArray());
        }

        public void AddModelObjects(ModelObject[] added)
        {
            this.objects.AddRange(added);
        }

        public void Begin(CoordinateSystem system)
        {
            this.saved = this.handler.GetCurrentTransformationPlane();
            this.current = new TransformationPlane(this.saved.ToGlobal(system.Origin), this.saved.VectorToGlobal(system.AxisX), this.saved.VectorToGlobal(system.AxisY));
            this.Move(this.saved, this.current);
        }

        public void Begin(Point origin, Vector axisX, Vector axisY)
        {
            this.Begin(new CoordinateSystem(origin, axisX, axisY));
        }

        /// <summary>A plane from its X and Z axes: Y = Z x X.</summary>
        public void BeginZ(Point origin, Vector axisX, Vector axisZ)
        {
            this.Begin(new CoordinateSystem(origin, axisX, axisZ.Cross(axisX)));
        }

        public void BeginZ(Point origin, Point pointOnX, Point pointOnZ)
        {
            this.BeginZ(origin, new Vector(pointOnX - origin), new Vector(pointOnZ - origin));
        }

        public void End()
        {
            this.Move(this.current, this.saved);
        }

        private void Move(TransformationPlane from, TransformationPlane to)
        {
            foreach (Point point in this.points)
            {
                Point moved = to.ToLocal(from.ToGlobal(point));
                point.X = moved.X;
                point.Y = moved.Y;
                point.Z = moved.Z;
            }

            this.handler.SetCurrentTransformationPlane(to);
            foreach (ModelObject modelObject in this.objects)
            {
                modelObject.Select();
            }
        }
    }

    public class Intersect
    {
        /// <summary>The part's solid in the current plane: a list of faces, each the list of its vertices.</summary>
        public static List<List<Point>> GetPartFacesPoints(Part part, Solid.SolidCreationTypeEnum type)
        {
            List<List<Point>> faces = new List<List<Point>>();
            IEnumerator faceEnumerator = part.GetSolid().GetFaceEnumerator();
            while (faceEnumerator.MoveNext())
            {
                IEnumerator loops = ((Face)faceEnumerator.Current).GetLoopEnumerator();
                while (loops.MoveNext())
                {
                    List<Point> face = new List<Point>();
                    IEnumerator vertices = ((Loop)loops.Current).GetVertexEnumerator();
                    while (vertices.MoveNext())
                    {
                        face.Add(new Point((Point)vertices.Current));
                    }

                    faces.Add(face);
                }
            }

            return faces;
        }

        public class LineSolidIntersect
        {
            public LineSolidIntersect(Model model)
            {
            }

            /// <summary>
            /// Where the infinite line through point1 and point2 crosses the faces, nearest point1
            /// first, repeats dropped.
            /// </summary>
            public List<Point> LineIntersect(List<List<Point>> faces, Point point1, Point point2)
            {
                List<Point> hits = new List<Point>();
                Line line = new Line(point1, point2);
                foreach (List<Point> face in faces.Where(face => face.Count >= 3))
                {
                    Vector normal = Normal(face);
                    Vector edge = new Vector(face[1] - face[0]);
                    Point hit = Intersection.LineToPlane(line, new GeometricPlane(face[0], edge, normal.Cross(edge)));
                    if (hit != null && Inside(hit, face, normal) && !hits.Any(found => Geo.GetDistanceBeetveenTwoPoints3D(found, hit) <= 1e-4))
                    {
                        hits.Add(hit);
                    }
                }

                return hits.OrderBy(hit => Geo.GetDistanceBeetveenTwoPoints3D(hit, point1)).ToList();
            }

            private static Vector Normal(List<Point> face)
            {
                Vector normal = new Vector();
                for (int i = 0; i < face.Count; i++)
                {
                    normal = new Vector(normal + new Vector(face[i] - face[0]).Cross(new Vector(face[(i + 1) % face.Count] - face[0])));
                }

                normal.Normalize();
                return normal;
            }

            /// <summary>The point lies in the face polygon when it is on the inner side of every edge.</summary>
            private static bool Inside(Point point, List<Point> face, Vector normal)
            {
                bool allLeft = true, allRight = true;
                for (int i = 0; i < face.Count; i++)
                {
                    Vector edge = new Vector(face[(i + 1) % face.Count] - face[i]);
                    double side = Vector.Dot(edge.Cross(new Vector(point - face[i])), normal) / Math.Max(edge.GetLength(), 1e-12);
                    allLeft &= side >= -1e-6;
                    allRight &= side <= 1e-6;
                }

                return allLeft || allRight;
            }
        }
    }

    /// <summary>The licence check. On this host it always refuses, and nothing sets it otherwise.</summary>
    public class Security
    {
        private static readonly Security Instance = new Security();

        public string SecretProgramNameString { get; set; }

        public string SecretVersionNumberString { get; set; }

        public static Security GetInstance()
        {
            return Instance;
        }

        public bool ObtainPermission(bool showMessage)
        {
            return false;
        }
    }

    /// <summary>No translation files exist here, so every text is its own key.</summary>
    public class CSLocalization
    {
        public CSLocalization(string programPath)
        {
        }

        public string GetText(string key)
        {
            return key;
        }
    }
}
