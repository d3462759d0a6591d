// Stand-in for the Tekla Structures Open API (Tekla.Structures.Geometry3d): the point, vector and
// line math that the plug-in calls, done for real. Not the vendor's code.
namespace Tekla.Structures.Geometry3d
{
    using System;

    /// <summary>
    /// Point and its subclass Vector are mutable, with public coordinates, and are compared
    /// exactly, with no tolerance. The internal Copy keeps each point's runtime type when the model
    /// clones objects. The intersection tests treat two lines, or a line and a plane, as parallel
    /// when the cross term falls below 1e-9 relative to the lengths involved, and then return null.
    /// A zero-length direction also gives null.
    /// </summary>
    public class Point : IComparable
    {
        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y, double z = 0.0)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public Point(Point point) : this(point.X, point.Y, point.Z)
        {
        }

        public void Zero()
        {
            this.X = this.Y = this.Z = 0.0;
        }

        public static Point operator +(Point a, Point b)
        {
            return new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point operator -(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static bool operator ==(Point a, Point b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }

            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }

        public override int GetHashCode()
        {
            return this.X.GetHashCode() ^ (this.Y.GetHashCode() * 31) ^ (this.Z.GetHashCode() * 961);
        }

        public int CompareTo(object obj)
        {
            Point other = (Point)obj;
            int result = this.X.CompareTo(other.X);
            if (result == 0)
            {
                result = this.Y.CompareTo(other.Y);
            }

            return result != 0 ? result : this.Z.CompareTo(other.Z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", this.X, this.Y, this.Z);
        }

        internal virtual Point Copy()
        {
            return new Point(this);
        }
    }

    public class Vector : Point
    {
        public Vector()
        {
        }

        public Vector(double x, double y, double z) : base(x, y, z)
        {
        }

        public Vector(Point point) : base(point)
        {
        }

        public double GetLength()
        {
            return Math.Sqrt(Dot(this, this));
        }

        public double Normalize()
        {
            return this.Normalize(1.0);
        }

        /// <summary>Scales the vector to the given length; a zero vector stays zero.</summary>
        public double Normalize(double length)
        {
            double current = this.GetLength();
            if (current > 0.0)
            {
                this.X *= length / current;
                this.Y *= length / current;
                this.Z *= length / current;
                return length;
            }

            return 0.0;
        }

        public Vector Cross(Vector other)
        {
            return new Vector(this.Y * other.Z - this.Z * other.Y, this.Z * other.X - this.X * other.Z, this.X * other.Y - this.Y * other.X);
        }

        public static double Dot(Point a, Point b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector operator *(Vector vector, double factor)
        {
            return new Vector(vector.X * factor, vector.Y * factor, vector.Z * factor);
        }

        internal override Point Copy()
        {
            return new Vector(this);
        }
    }

    public class CoordinateSystem
    {
        public Point Origin;
        public Vector AxisX;
        public Vector AxisY;

        public CoordinateSystem() : this(new Point(), new Vector(1, 0, 0), new Vector(0, 1, 0))
        {
        }

        public CoordinateSystem(Point origin, Vector axisX, Vector axisY)
        {
            this.Origin = origin;
            this.AxisX = axisX;
            this.AxisY = axisY;
        }
    }

    public class LineSegment
    {
        public Point Point1;
        public Point Point2;

        public LineSegment() : this(new Point(), new Point())
        {
        }

        public LineSegment(Point point1, Point point2)
        {
            this.Point1 = point1;
            this.Point2 = point2;
        }
    }

    public class Line
    {
        public Point Origin;
        public Vector Direction;

        public Line(Point point1, Point point2)
        {
            this.Origin = new Point(point1);
            this.Direction = new Vector(point2 - point1);
        }

        public Line(LineSegment segment) : this(segment.Point1, segment.Point2)
        {
        }
    }

    public class GeometricPlane
    {
        public Point Origin;
        public Vector Normal;

        public GeometricPlane(Point origin, Vector axisX, Vector axisY)
        {
            this.Origin = new Point(origin);
            this.Normal = axisX.Cross(axisY);
        }
    }

    public static class Intersection
    {
        private const double Epsilon = 1e-9;

        /// <summary>The shortest segment between two lines; null when they are parallel.</summary>
        public static LineSegment LineToLine(Line line1, Line line2)
        {
            Vector u = line1.Direction;
            Vector v = line2.Direction;
            Point w = line1.Origin - line2.Origin;
            double a = Vector.Dot(u, u), b = Vector.Dot(u, v), c = Vector.Dot(v, v);
            double d = Vector.Dot(u, w), e = Vector.Dot(v, w);
            double denominator = a * c - b * b;
            if (Math.Abs(denominator) <= Epsilon * a * c)
            {
                return null;
            }

            double s = (b * e - c * d) / denominator;
            double t = (a * e - b * d) / denominator;
            return new LineSegment(line1.Origin + u * s, line2.Origin + v * t);
        }

        /// <summary>Where the line crosses the plane; null when it runs parallel to it.</summary>
        public static Point LineToPlane(Line line, GeometricPlane plane)
        {
            double denominator = Vector.Dot(plane.Normal, line.Direction);
            if (Math.Abs(denominator) <= Epsilon * plane.Normal.GetLength() * line.Direction.GetLength())
            {
                return null;
            }

            double t = Vector.Dot(plane.Normal, plane.Origin - line.Origin) / denominator;
            return line.Origin + line.Direction * t;
        }
    }

    public static class Distance
    {
        public static double PointToLine(Point point, Line line)
        {
            Vector offset = new Vector(point - line.Origin);
            return offset.Cross(line.Direction).GetLength() / line.Direction.GetLength();
        }
    }
}
