/*
 * Works out bend and cut geometry for a beam and plate connection in a Tekla model. The three
 * model methods do their work between SetPlane.Begin, given a coordinate system built from
 * PlanePoints, and SetPlane.End. GetFlangeCutPoints intersects a line with a part's solid to give
 * three cut points, ApplyEndOffset uses a fillet arc to shift four flange points and set a beam's
 * end offset, and ComputeOffsetEndPoint moves a beam end by its distance to another part. The
 * private helpers work in X and Y only, and GetBendArcPoints uses the others to fit a fillet into
 * a corner.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using cs_net_lib;

namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        /// <summary>
        /// Returns three points: one above and one below, each by half of Inputs.TxtFlangeHeightEnd
        /// in Z, then the middle point, which comes from the crossing of cutPart nearest
        /// directionBeam's start, shifted by half plateThickness2 in Y.
        /// </summary>
        private List<Point> GetFlangeCutPoints(Beam cutPart, Beam directionBeam, Point startPoint, double flangeHeight)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddPoints(new Point[] { startPoint });
            setPlane.AddModelObjects(new ModelObject[] { cutPart, directionBeam });
            // PlanePoints needs at least three points: the origin, then points that give the X and
            // Y axes.
            setPlane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            List<Point> flangePoints = new List<Point>();

            Vector direction = new Vector(directionBeam.EndPoint - directionBeam.StartPoint);
            Point otherPoint = new Point(startPoint + direction);
            List<Point> result = new List<Point>();
            Intersect.LineSolidIntersect intersect = new Intersect.LineSolidIntersect(ActiveModel);
            // The line runs from startPoint to one full directionBeam length further along that
            // beam.
            var intersections = intersect.LineIntersect(Intersect.GetPartFacesPoints(cutPart, Solid.SolidCreationTypeEnum.NORMAL), otherPoint, startPoint);
            foreach (Point newPoint in intersections)
            {
                result.Add(newPoint);
            }
            // Reading result[1] requires the line to meet the solid at least twice.
            double firstDistance = Geo.GetDistanceBeetveenTwoPoints3D(result[0], directionBeam.StartPoint);
            double secondDistance = Geo.GetDistanceBeetveenTwoPoints3D(result[1], directionBeam.StartPoint);

            Point upperPoint = new Point();
            Point lowerPoint = new Point();
            Point nearPoint = new Point();
            LineSegment segment = new LineSegment();
            if (Compare.LT(firstDistance, secondDistance))
                nearPoint = new Point(result[0]);
            else
                nearPoint = new Point(result[1]);
            Line directionLine = new Line(nearPoint, new Point(nearPoint - direction));
            // Only the copy moves, so crossLine runs parallel to X at half the plate thickness
            // from directionLine's start, and segment.Point1 is where the two lines meet.
            nearPoint.Y += plateThickness2 / 2;
            Line crossLine = new Line(nearPoint, new Point(nearPoint.X - 100, nearPoint.Y, nearPoint.Z));
            segment = Intersection.LineToLine(directionLine, crossLine);
            upperPoint = new Point(segment.Point1);
            upperPoint.Z += Inputs.TxtFlangeHeightEnd / 2;
            lowerPoint = new Point(segment.Point1);
            lowerPoint.Z -= Inputs.TxtFlangeHeightEnd / 2;
            flangePoints.Add(upperPoint);
            flangePoints.Add(lowerPoint);
            flangePoints.Add(segment.Point1);
            setPlane.AddList(flangePoints);
            setPlane.End();
            return flangePoints;
        }
        /// <summary>
        /// Fits a fillet of Inputs.TxtBendRadius at startPoint, measures how far its tangent points
        /// lie from startPoint and endPoint, shifts flangePoints by the first distance and sets the
        /// beam's end offset from the second.
        /// </summary>
        private void ApplyEndOffset(Beam beam, Point startPoint, Point cornerPoint, Point planePoint, Point endPoint, Point crossPoint, List<Point> flangePoints)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddPoints(new Point[] { startPoint, cornerPoint, planePoint, endPoint, crossPoint });
            setPlane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            LineSegment lineSeg1 = new LineSegment(crossPoint, cornerPoint);
            LineSegment lineSeg2 = new LineSegment(startPoint, planePoint);
            List<Point> orderedPoints = new List<Point>();
            // startPoint is passed as the fillet's corner, with cornerPoint and planePoint as the
            // leg ends; indices 0 and 3 hold the two tangent points.
            List<Point> arcPoints = GetBendArcPoints(startPoint, cornerPoint, planePoint, Inputs.TxtBendRadius);

            Point closestOnSeg2 = new Point(Geo.GetClosestPointBetweenPointAndLineSegment3D(arcPoints[3], lineSeg2.Point1, lineSeg2.Point2, false));
            Point closestOnSeg1 = new Point(Geo.GetClosestPointBetweenPointAndLineSegment3D(arcPoints[0], lineSeg1.Point1, lineSeg1.Point2, false));
            double distance1 = Geo.GetDistanceBeetveenTwoPoints3D(closestOnSeg2, arcPoints[3]);
            double distance2 = Geo.GetDistanceBeetveenTwoPoints3D(closestOnSeg1, arcPoints[3]);
            // The comparison decides which tangent point pairs with startPoint and which with
            // endPoint.
            bool isCloser = Compare.LT(distance1, distance2);
            if (isCloser)
            {
                orderedPoints.Add(arcPoints[0]);
                orderedPoints.Add(arcPoints[3]);
            }
            else
            {
                orderedPoints.Add(arcPoints[3]);
                orderedPoints.Add(arcPoints[0]);
            }
            // These 2D distances ignore Z and are taken before End is called.
            double startDistance = Geo.GetDistanceBeetveenTwoPoints2D(orderedPoints[0], startPoint);
            double endDistance = Geo.GetDistanceBeetveenTwoPoints2D(orderedPoints[1], endPoint);
            setPlane.End();
            // flangePoints needs at least four entries; points 0 and 1 both move by startDistance
            // in the direction from 0 to 1, and points 2 and 3 in the direction from 3 to 2.
            Vector firstShift = new Vector(flangePoints[1] - flangePoints[0]);
            firstShift.Normalize(startDistance);
            flangePoints[0] += firstShift;
            flangePoints[1] += firstShift;
            Vector secondShift = new Vector(flangePoints[2] - flangePoints[3]);
            secondShift.Normalize(startDistance);
            flangePoints[2] += secondShift;
            flangePoints[3] += secondShift;
            Offset endOffset = new Offset();
            // Example: endDistance 30, TxtBeamFlangeGapEnd 10 and plateThickness2 12 give Dx =
            // -(30 + 10 + 6) = -46.
            endOffset.Dx = -(endDistance + Inputs.TxtBeamFlangeGapEnd + plateThickness2 / 2);
            beam.EndPointOffset = endOffset;
            // Modify writes the new offset to the model.
            beam.Modify();
        }

        /// <summary>
        /// Returns beam.EndPoint moved along the beam's axis by the distance from point back to the
        /// first face of otherPart that the beam's line meets.
        /// </summary>
        private Point ComputeOffsetEndPoint(Beam beam, Beam otherPart, Point point)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddPoints(new Point[] { point });
            setPlane.AddModelObjects(new ModelObject[] { beam, otherPart });
            setPlane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            Vector direction = new Vector(beam.EndPoint - beam.StartPoint);
            Point backPoint = new Point(point - direction);
            Intersect.LineSolidIntersect intersect = new Intersect.LineSolidIntersect(ActiveModel);
            var intersections = intersect.LineIntersect(Intersect.GetPartFacesPoints(otherPart, Solid.SolidCreationTypeEnum.NORMAL), backPoint, point);
            double distance = Geo.GetDistanceBeetveenTwoPoints3D(intersections[0], point);
            direction.Normalize(distance);
            Point offsetPoint = new Point();
            // The sign of point.Y picks the direction. Example: beam along +X, distance 25,
            // point.Y = -5 gives EndPoint minus 25 in X, and point.Y = 5 gives EndPoint plus 25.
            if (Compare.LE(point.Y, 0))
                offsetPoint = new Point(beam.EndPoint - direction);
            else
                offsetPoint = new Point(beam.EndPoint - (direction * -1));
            setPlane.AddPoints(new Point[] { offsetPoint });
            setPlane.End();
            return offsetPoint;

        }

        #region "Private methods"
        private double Hypotenuse(double x, double y)
        {
            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Returns 0 for points that coincide in XY. Because target is first rotated 90 degrees,
        /// the result is the direction from origin to target plus 90, in the range 0 to 360.
        /// </summary>
        private double GetAngleBetweenPoints(Point origin, Point target, bool inRadians = true)
        {
            if (Geo.CompareTwoPoints2D(origin, target) == true)
            {
                return 0;
            }
            Point rotated = RotatePointAround(origin, target, 90);
            double dx = rotated.X - origin.X;
            double dy = rotated.Y - origin.Y;
           
            // convert result from [-pi,pi] to [0,360]
            double angle = Math.Atan(dy / dx) / Math.PI * 180;
            // Trace by quadrant: dx<0, dy>0 gives 90 to 180; both negative give 180 to 270; dx>0,
            // dy<0 gets +180 then -180, and the later +360 gives 270 to 360.
            if (dx < 0 || dy < 0)
                angle += 180;
            if (dx > 0 && dy < 0)
                angle -= 180;
            if (angle < 0)
                angle += 360;
            double normalized = angle % 360;
            // With dx zero and dy negative, the atan result of -90 becomes 90 after the +180, so
            // this check moves it to 270.
            if (Compare.EQ(normalized, 90))
            {
                if (Compare.LT(rotated.Y, origin.Y))
                    normalized += 180;
            }
            return normalized * (inRadians ? Math.PI / 180 : 1);
        }

        /// <summary>
        /// Moves point against the vector (dx, dy) by distance, when length is that vector's
        /// length; the result has no Z.
        /// </summary>
        private Point MovePointAlongDirection(Point point, double distance, double length, double dx, double dy)
        {
            double ratio = distance / length;
            return new Point(point.X - dx * ratio, point.Y - dy * ratio);
        }

        private Point RotatePointAround(Point center, Point point, double angleDegrees)
        {
            double angle;
            // Angles of 360 and above become 0, so 450 gives no rotation rather than 90.
            if (Compare.GE(angleDegrees, 360))
                angle = 0;
            else
                angle = angleDegrees;
            double radians = angle * Math.PI / 180;
            double sin = Math.Sin(radians);
            double cos = Math.Cos(radians);

            Point relative = new Point(point.X - center.X, point.Y - center.Y);

            return new Point(relative.X * cos - relative.Y * sin + center.X, relative.X * sin + relative.Y * cos + center.Y);
        }

        /// <summary>
        /// Fits a fillet of the given radius into the corner between the legs to firstPoint and
        /// secondPoint, in XY. It returns six points on that circle: tangent points at indices 0
        /// and 3, and at 1 and 2 the points a quarter turn from the tangents that lie on the side
        /// chosen below.
        /// </summary>
        private List<Point> GetBendArcPoints(Point corner, Point firstPoint, Point secondPoint, double radius)
        {
            Point leg1 = new Point(corner - firstPoint);
            Point leg2 = new Point(corner - secondPoint);
            // This is the tangent of half the corner angle. Parallel legs give 0, so the tangent
            // distance becomes infinite, is clamped, and the radius becomes 0.
            double Theta = Math.Abs(Math.Tan((Math.Atan2(leg1.Y, leg1.X) - Math.Atan2(leg2.Y, leg2.X)) / 2));
            // Example: a right-angle corner gives tan 45 = 1, so a radius of 20 puts each tangent
            // point 20 from the corner.
            double DistanceFilletTangent = radius / Theta;
            double LegLength1 = Hypotenuse(leg1.X, leg1.Y);
            double LegLength2 = Hypotenuse(leg2.X, leg2.Y);
            double MaxCutBack = Math.Min(LegLength1, LegLength2);
            // The shorter leg caps the tangent distance, and the radius shrinks to fit.
            if (DistanceFilletTangent > MaxCutBack)
            {
                DistanceFilletTangent = MaxCutBack;
                radius = MaxCutBack * Theta;
            }
            Point tangent1 = MovePointAlongDirection(corner, DistanceFilletTangent, LegLength1, leg1.X, leg1.Y);
            Point tangent2 = MovePointAlongDirection(corner, DistanceFilletTangent, LegLength2, leg2.X, leg2.Y);
            // The sum of the two vectors from the tangent points to the corner points outward, so
            // moving the corner against it reaches the circle's centre.
            Point bisector = new Point(corner.X * 2 - tangent1.X - tangent2.X, corner.Y * 2 - tangent1.Y - tangent2.Y);
            double bisectorLength = Hypotenuse(bisector.X, bisector.Y);
            double Distance2 = Hypotenuse(DistanceFilletTangent, radius);
            // Right-angle example: corner (0,0), tangents (20,0) and (0,20), centre (20,20), about
            // 28.28 from the corner.
            Point center = MovePointAlongDirection(corner, Distance2, bisectorLength, bisector.X, bisector.Y);
            double minAngle = Math.Min(GetAngleBetweenPoints(center, tangent2, false), GetAngleBetweenPoints(center, tangent1, false));
            double maxAngle = Math.Max(GetAngleBetweenPoints(center, tangent2, false), GetAngleBetweenPoints(center, tangent1, false));
            List<Point> arcPoints = new List<Point>();
            List<double> angles = new List<double>();
            angles.Add(minAngle);
            angles.Add(minAngle - 90);
            angles.Add(maxAngle + 90);
            angles.Add(maxAngle);
            angles.Add(minAngle + 90);
            angles.Add(maxAngle - 90);
            foreach (double angle in angles)
            {
                // Subtracting 90 degrees undoes the offset that GetAngleBetweenPoints adds, so the
                // min and max angles land on the tangent points.
                double x = center.X + Math.Cos(angle * Math.PI / 180 - Math.PI / 2) * radius;
                double y = center.Y + Math.Sin(angle * Math.PI / 180 - Math.PI / 2) * radius;
                Point arcPoint = new Point(x, y);
                arcPoints.Add(arcPoint);
            }
            double distance1 = Geo.GetDistanceBeetveenTwoPoints2D(arcPoints[4], corner);
            double distance2 = Geo.GetDistanceBeetveenTwoPoints2D(arcPoints[1], corner);

            // Keeps whichever pair of quarter-turn points lies nearer the corner at indices 1 and
            // 2.
            if (Compare.LT(distance1, distance2))
            {
                arcPoints[1] = arcPoints[4];
                arcPoints[2] = arcPoints[5];
            }
            return arcPoints;
        }
        #endregion
    }
}
