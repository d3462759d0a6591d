/*
 * Builds a beam's end plate and trims the beam to fit a supporting member. CutBeamEnd drives the
 * end side: FindCutPoint trims the beam to the support's face, CreateEndPlanePoints fills
 * PlanePoints and ExtraPoints and returns two end heights, SelectFlangePoints (through
 * BuildFlangePoints) picks four outline corners, and CreateContourPlate2 inserts the plate. Each
 * geometric step wraps its work in a cs_net_lib.SetPlane Begin/End pair and registers the points
 * and parts it reads, so they are measured in a local frame and converted back when End runs.
 * PlanePoints must hold the frame from CreateEndPlanePoints before BuildFlangePoints or
 * CreateContourPlate2 read its first three entries. ApplyStartOffset and ComputeStartPoint measure
 * in the frame given by BasePoints instead.
 */
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;

namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        /// <summary>
        /// Uses the bend arc from GetBendArcPoints with Inputs.TxtBendRadius to get two distances.
        /// startDistance moves the four flangePoints in the caller's list, and endDistance sets the
        /// beam's start offset, which beam.Modify writes to the model. flangePoints must hold at
        /// least four points.
        /// </summary>
        private void ApplyStartOffset(Beam beam, Point startPoint, Point cornerPoint, Point planePoint, Point endPoint, Point crossPoint, List<Point> flangePoints)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            // The five reference points are registered so they are measured in the same frame as
            // the arc computed from them.
            plane.AddPoints(new Point[] { startPoint, cornerPoint, planePoint, endPoint, crossPoint });
            // The plane is switched to the local system built from BasePoints before any
            // measurement, so the 2D distances below are taken in that plane; End restores the
            // previous plane, which is why it must run before flangePoints and the beam offset are
            // changed.
            plane.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));

            List<Point> orderedPoints = new List<Point>();
            LineSegment lineSeg1 = new LineSegment(crossPoint, cornerPoint);
            LineSegment lineSeg2 = new LineSegment(startPoint, planePoint);
            // Only arcPoints[0] and arcPoints[3] are read, so the arc list must have at least four
            // entries; the code compares these two as the candidate ends.
            List<Point> arcPoints = GetBendArcPoints(startPoint, cornerPoint, planePoint, Inputs.TxtBendRadius);
            // Each candidate end is projected onto the opposite straight leg: arcPoints[3] onto
            // startPoint–planePoint and arcPoints[0] onto crossPoint–cornerPoint.
            Point closestOnSeg2 = new Point(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(arcPoints[3], lineSeg2.Point1, lineSeg2.Point2, false));
            Point closestOnSeg1 = new Point(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(arcPoints[0], lineSeg1.Point1, lineSeg1.Point2, false));
            double distance2 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(closestOnSeg1, arcPoints[3]);
            double distance1 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(closestOnSeg2, arcPoints[3]);
            // Whichever arc end lies nearer the web line goes first, so orderedPoints[0] is
            // measured against startPoint and orderedPoints[1] against endPoint regardless of how
            // the arc points come back.
            if (cs_net_lib.Compare.LT(distance1, distance2))
            {
                orderedPoints.Add(arcPoints[0]);
                orderedPoints.Add(arcPoints[3]);
            }
            else
            {
                orderedPoints.Add(arcPoints[3]);
                orderedPoints.Add(arcPoints[0]);
            }
            // Example: if orderedPoints[0] is 15 from startPoint and orderedPoints[1] is 12 from
            // endPoint, the plate edges move by 15 and the beam offset below starts from 12.
            double startDistance = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(orderedPoints[0], startPoint);
            double endDistance = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(orderedPoints[1], endPoint);
            plane.End();

            Vector firstShift = new Vector(flangePoints[1] - flangePoints[0]);
            // Both pairs of plate points are pushed by the same startDistance, but in opposite
            // directions along their own edges, so the plate contour moves inward from both sides
            // by one bend allowance.
            firstShift.Normalize(startDistance);
            // Point plus Vector yields a new Point, so the list entries are replaced; the caller
            // sees the new points through the same list object.
            flangePoints[0] = flangePoints[0] + firstShift;
            flangePoints[1] = flangePoints[1] + firstShift;
            Vector secondShift = new Vector(flangePoints[2] - flangePoints[3]);
            secondShift.Normalize(startDistance);
            flangePoints[2] = flangePoints[2] + secondShift;
            flangePoints[3] = flangePoints[3] + secondShift;
            Offset startOffset = new Offset();
            // Example: endDistance 12, TxtBeamFlangeGapStart 5 and plateThickness2 10 give Dx = 12
            // + 5 + 10/2 = 22.
            startOffset.Dx = (endDistance + Inputs.TxtBeamFlangeGapStart + plateThickness2 / 2);
            // A new Offset replaces any existing start offset, so its Dy and Dz are zero.
            beam.StartPointOffset = startOffset;
            beam.Modify();
        }
        /// <summary>
        /// Returns a point on the beam line, displaced from its start point by the distance between
        /// the reference point and the first face hit on otherPart.
        /// </summary>
        private Point ComputeStartPoint(Beam beam, Beam otherPart, Point point)
        {
            cs_net_lib.SetPlane setPlane = new cs_net_lib.SetPlane(new Model());
            setPlane.AddPoints(new Point[] { point });
            setPlane.AddModelObjects(new ModelObject[] { beam, otherPart });
            setPlane.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));
            double distance = 0;
            // direction runs from end to start in the local frame, and backPoint lies one full
            // beam length from point toward the end side, so the test segment spans the beam's
            // length.
            Vector direction = new Vector(beam.StartPoint - beam.EndPoint);
            Point backPoint = new Point(point - direction);
            cs_net_lib.Intersect.LineSolidIntersect intersect = new cs_net_lib.Intersect.LineSolidIntersect(ActiveModel);
            // Only the first intersection is used; if the line misses the solid the list is empty
            // and intersections[0] throws.
            List<Point> intersections = intersect.LineIntersect(cs_net_lib.Intersect.GetPartFacesPoints(otherPart, Solid.SolidCreationTypeEnum.FITTED), backPoint, point);
            // Example: if the first hit lies 40 from point, direction is rescaled to length 40 and
            // the result sits 40 from beam.StartPoint.
            distance = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(intersections[0], point);
            direction.Normalize(distance);
            Point offsetPoint = new Point();
            // The sign of Y in the local plane picks which side of the beam the point is placed
            // on; Y equal to zero is treated as the negative side.
            if (cs_net_lib.Compare.LE(point.Y, 0))
            {
                // Subtracting direction moves from the start toward the end; the other branch
                // moves past the start by the same distance.
                offsetPoint = new Point(beam.StartPoint - direction);
            }
            else
            {
                offsetPoint = new Point(beam.StartPoint - direction * -1);
            }
            // The result is registered before End so it leaves in the caller's coordinates rather
            // than in the local frame.
            setPlane.AddPoints(new Point[] { offsetPoint });
            setPlane.End();
            return offsetPoint;
        }
        /// <summary>
        /// Builds six candidate corners around topPoint and bottomPoint in the PlanePoints frame.
        /// Each is shifted by TxtBeamFlangeGapEnd along local Y; p2 and p3 lie TxtFlangeWidthEnd
        /// toward +X, p5 and p6 the same distance toward −X. Example: topPoint (0,100,0), gap 10
        /// and width 80 give p1 (0,110,0), p2 (80,110,0) and p5 (−80,110,0).
        /// </summary>
        private List<Point> BuildFlangePoints(Point topPoint, Point bottomPoint)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddPoints(new Point[] { topPoint, bottomPoint });
            plane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            List<Point> points = new List<Point>();
            double gap = Inputs.TxtBeamFlangeGapEnd;
            Point p1 = new Point(topPoint.X, topPoint.Y + gap, topPoint.Z);                                 //(1)
            Point p2 = new Point(topPoint.X + Inputs.TxtFlangeWidthEnd, topPoint.Y + gap, topPoint.Z);         //(2)
            Point p3 = new Point(bottomPoint.X + Inputs.TxtFlangeWidthEnd, bottomPoint.Y + gap, bottomPoint.Z);   //(3)
            Point p4 = new Point(bottomPoint.X, bottomPoint.Y + gap, bottomPoint.Z);     //(4)
            Point p5 = new Point(topPoint.X - Inputs.TxtFlangeWidthEnd, topPoint.Y + gap, topPoint.Z);         //(5)
            Point p6 = new Point(bottomPoint.X - Inputs.TxtFlangeWidthEnd, bottomPoint.Y + gap, bottomPoint.Z);   //(6)

            // This order fixes the indices SelectFlangePoints relies on: 1 and 4 are the two
            // widened forms of the top point, 2 and 5 of the bottom point.
            points.AddRange(new List<Point>(){
            p1,
            p2,
            p3,
            p4,
            p5,
            p6});

            // The new points are registered before End so they leave in the caller's coordinates,
            // not the PlanePoints frame.
            plane.AddList(points);
            plane.End();
            return points;
        }
        /// <summary>
        /// Sets up the end-plate frame from the support beam and appends it to PlanePoints, appends
        /// eight points to ExtraPoints, and returns two points at the beam end shifted by half of
        /// height and by the bool heights. Both member lists grow on every call.
        /// </summary>
        private List<Point> CreateEndPlanePoints(ArrayList beamCenterLine, double height, Beam supportBeam, Point directionPoint)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddArrayList(beamCenterLine);
            plane.AddPoints(new Point[] { directionPoint });
            plane.Begin(WorkPlane);
            CoordinateSystem cos = new CoordinateSystem();
            // The centre line is read after Begin(WorkPlane), so it and the Z comparison below are
            // in WorkPlane coordinates.
            ArrayList centerLine = supportBeam.GetCenterLine(true);

            Point p1 = new Point((Point)centerLine[0]);
            Point p2 = new Point((Point)centerLine[1]);
            Point pMid = cs_net_lib.Geo.GetCenterPoint3D((Point)centerLine[0], (Point)centerLine[1]);

            // The support end with the larger Z becomes the origin, with X toward the support's
            // midpoint; equal Z picks p2. The Y axis aims at directionPoint with its Y component
            // dropped.
            if (cs_net_lib.Compare.GT(p1.Z, p2.Z))
            {
                cos = new CoordinateSystem(p1, new Vector(pMid - p1), new Vector(directionPoint.X - p1.X, 0, directionPoint.Z - p1.Z));
            }
            else
            {
                cos = new CoordinateSystem(p2, new Vector(pMid - p2), new Vector(directionPoint.X - p2.X, 0, directionPoint.Z - p2.Z));
            }
            Point originP = cos.Origin;
            Point xP = new Point(cos.Origin + cos.AxisX);
            Point yP = new Point(cos.Origin + cos.AxisY);
            // BuildFlangePoints and CreateContourPlate2 rebuild the frame from PlanePoints[0], [1]
            // and [2].
            PlanePoints.Add(originP);
            PlanePoints.Add(xP);
            PlanePoints.Add(yP);

            // A second plane is begun inside the first so the centre line is re-expressed in cos;
            // plane2 ends before plane so each End undoes its own Begin.
            cs_net_lib.SetPlane plane2 = new cs_net_lib.SetPlane(new Model());
            plane2.AddArrayList(beamCenterLine);
            plane2.Begin(cos);
            List<Point> points = new List<Point>();
            Point upperPoint = new Point((Point)beamCenterLine[1]);
            Point lowerPoint = new Point((Point)beamCenterLine[1]);
            // Example: height 300, end Z 0, TxtBoolHeightTopEnd 20 and TxtBoolHeightBottomEnd 30
            // give upperPoint Z −130 and lowerPoint Z 120 for rotation 0, and 130 and −120 for any
            // other rotation.
            if (Inputs.CbRotation == 0)
            {
                upperPoint.Z -= height / 2;
                upperPoint.Z += Inputs.TxtBoolHeightTopEnd;
                lowerPoint.Z += height / 2;
                lowerPoint.Z -= Inputs.TxtBoolHeightBottomEnd;
            }
            else
            {
                upperPoint.Z += height / 2;
                upperPoint.Z -= Inputs.TxtBoolHeightTopEnd;
                lowerPoint.Z -= height / 2;
                lowerPoint.Z += Inputs.TxtBoolHeightBottomEnd;
            }
            points.Add(upperPoint);
            points.Add(lowerPoint);
            Point bottomEdge = new Point((Point)beamCenterLine[1]);
            Point topEdge = new Point((Point)beamCenterLine[1]);
            Point p10 = new Point();
            Point p11 = new Point();
            Point p12 = new Point();
            Point p13 = new Point();
            Point p20 = new Point();
            Point p21 = new Point();
            Point p22 = new Point();
            Point p23 = new Point();

            // Each group of four points outlines a rectangle in the local Y–Z plane at one flange
            // edge: Y from 50 below the end point to the bool width above it, Z from 10 outside
            // the edge to the bool height toward the centre line. Rotation 0 puts the bottom-edge
            // rectangle in p10–p13; otherwise the groups swap.
            if (Inputs.CbRotation == 0)
            {
                bottomEdge.Z -= height / 2;
                topEdge.Z += height / 2;
                p10 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z - 10);
                p11 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z + Inputs.TxtBoolHeightBottomEnd);
                p12 = new Point(bottomEdge.X, bottomEdge.Y + Inputs.TxtBoolWidthBottomEnd, bottomEdge.Z + Inputs.TxtBoolHeightBottomEnd);
                p13 = new Point(bottomEdge.X, bottomEdge.Y + Inputs.TxtBoolWidthBottomEnd, bottomEdge.Z - 10);
                p20 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z + 10);
                p21 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z - Inputs.TxtBoolHeightTopEnd);
                p22 = new Point(topEdge.X, topEdge.Y + Inputs.TxtBoolWidthTopEnd, topEdge.Z - Inputs.TxtBoolHeightTopEnd);
                p23 = new Point(topEdge.X, topEdge.Y + Inputs.TxtBoolWidthTopEnd, topEdge.Z + 10);
            }
            else
            {
                bottomEdge.Z -= height / 2;
                topEdge.Z += height / 2;
                p20 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z - 10);
                p21 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z + Inputs.TxtBoolHeightBottomEnd);
                p22 = new Point(bottomEdge.X, bottomEdge.Y + Inputs.TxtBoolWidthBottomEnd, bottomEdge.Z + Inputs.TxtBoolHeightBottomEnd);
                p23 = new Point(bottomEdge.X, bottomEdge.Y + Inputs.TxtBoolWidthBottomEnd, bottomEdge.Z - 10);
                p10 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z + 10);
                p11 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z - Inputs.TxtBoolHeightTopEnd);
                p12 = new Point(topEdge.X, topEdge.Y + Inputs.TxtBoolWidthTopEnd, topEdge.Z - Inputs.TxtBoolHeightTopEnd);
                p13 = new Point(topEdge.X, topEdge.Y + Inputs.TxtBoolWidthTopEnd, topEdge.Z + 10);
            }
            // ExtraPoints is appended to, not cleared, and the whole list is registered with both
            // planes below.
            ExtraPoints.Add(p10);
            ExtraPoints.Add(p11);
            ExtraPoints.Add(p12);
            ExtraPoints.Add(p13);
            ExtraPoints.Add(p20);
            ExtraPoints.Add(p21);
            ExtraPoints.Add(p22);
            ExtraPoints.Add(p23);
            plane2.AddList(points);
            plane2.AddList(ExtraPoints);
            plane2.End();

            // PlanePoints, built in WorkPlane coordinates, is registered only with the outer
            // plane, while ExtraPoints and points, built in cos, pass through both Ends.
            plane.AddList(PlanePoints);
            plane.AddList(ExtraPoints);
            plane.AddList(points);
            plane.End();
            return points;
        }
        /// <summary>
        /// The beam is modified twice: first to the face found by FindCutPoint, whose position also
        /// goes out through endPnt, then to the result of ComputeOffsetEndPoint.
        /// </summary>
        private ContourPlate CutBeamEnd(Beam beam, Beam supportBeam, double height, out Point endPnt)
        {
            Point edgePoint = FindCutPoint(beam, supportBeam);
            beam.EndPoint = edgePoint;
            beam.Modify();
            endPnt = beam.EndPoint;
            ArrayList centerLine = beam.GetCenterLine(true);
            // The start of the trimmed centre line is the point that the end-plate frame's Y axis
            // is aimed at.
            Point directionPoint = new Point((Point)centerLine[0]);
            List<Point> points = CreateEndPlanePoints(centerLine, height, supportBeam, directionPoint);
            Point upperPoint = new Point(points[0]);
            Point lowerPoint = new Point(points[1]);

            // Only element 2 of each CalculateCutPoints result is used.
            List<Point> cutPoints = CalculateCutPoints(beam, upperPoint, lowerPoint, 2);
            Point cutPoint = cutPoints[2];
            cutPoints.Clear();
            // webPoints needs at least three entries: 0 and 1 bound the flange outline and 2 is
            // passed to ApplyEndOffset.
            List<Point> webPoints = GetFlangeCutPoints(supportBeam, beam, cutPoint, height);
            Vector vector = new Vector(beam.EndPoint - beam.StartPoint);
            // offsetPoint is taken before the end point is moved again, so it uses the beam
            // direction of the first trim.
            Point offsetPoint = new Point(cutPoint - vector);
            beam.EndPoint = ComputeOffsetEndPoint(beam, supportBeam, cutPoint);
            beam.Modify();
            List<Point> outlinePoints = SelectFlangePoints(webPoints[0], webPoints[1], beam);

            // Select reloads the beam after the second Modify, before cut points are computed from
            // it again.
            beam.Select();
            Point flangeCutPoint = CalculateCutPoints(beam, webPoints[0], webPoints[1], 2)[2];
            Point webPoint = webPoints[2];
            Point centerPoint3D = new Point(cs_net_lib.Geo.GetCenterPoint3D(webPoints[0], webPoints[1]));
            Point outlineCenter = new Point(cs_net_lib.Geo.GetCenterPoint3D(outlinePoints[1], outlinePoints[2]));
            // The same outlinePoints list goes to ApplyEndOffset and then to CreateContourPlate2,
            // so the plate is built from whatever the list holds after that call.
            ApplyEndOffset(beam, webPoint, outlineCenter, offsetPoint, flangeCutPoint, centerPoint3D, outlinePoints);
            return CreateContourPlate2(outlinePoints);
        }
        /// <summary>
        /// Inserts a plate with four corners from points[0..3] in the PlanePoints frame; extra
        /// entries are ignored and fewer than four throw.
        /// </summary>
        private ContourPlate CreateContourPlate2(List<Point> points)
        {
            cs_net_lib.SetPlane setPlane = new cs_net_lib.SetPlane(new Model());
            setPlane.AddList(points);
            setPlane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            ContourPlate contourPlate = new ContourPlate();
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[0], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[1], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[2], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[3], null));
            // Example: a thickness of 12.5 formatted as "12,5" under a comma culture becomes
            // "PL12.5".
            contourPlate.Profile.ProfileString = "PL" + plateThickness2.ToString().Replace(',', '.');
            contourPlate.Material.MaterialString = Inputs.TxtMaterial;
            // MIDDLE centres the plate's thickness on the contour.
            contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            contourPlate.Class = Inputs.TxtClass;
            contourPlate.Insert();
            // The inserted plate is registered with setPlane alongside the contour points before
            // End.
            setPlane.AddModelObjects(new ModelObject[] { contourPlate });
            setPlane.End();
            return contourPlate;
        }
        /// <summary>
        /// Returns the beam end moved along the beam axis to where the centre line first meets the
        /// support's fitted solid.
        /// </summary>
        private Point FindCutPoint(Beam beam, Beam supportBeam)
        {
            ArrayList centerLine = beam.GetCenterLine(true);
            cs_net_lib.SetPlane setPlane = new cs_net_lib.SetPlane(new Model());
            setPlane.AddArrayList(centerLine);
            setPlane.AddModelObjects(new ModelObject[] { beam, supportBeam });
            // The origin is at the centre-line end and X points toward the start, so the beam axis
            // is local X and only X needs to change.
            setPlane.Begin((Point)centerLine[1], new Vector((Point)centerLine[0] - (Point)centerLine[1]), new Vector(0, 0, 10));
            Point endPoint = new Point(beam.EndPoint);
            cs_net_lib.Intersect.LineSolidIntersect lineSolidIntersect = new cs_net_lib.Intersect.LineSolidIntersect(ActiveModel);
            // As in ComputeStartPoint, an empty intersection list makes points[0] throw.
            List<Point> points = lineSolidIntersect.LineIntersect(cs_net_lib.Intersect.GetPartFacesPoints(supportBeam, Solid.SolidCreationTypeEnum.FITTED), (Point)centerLine[0], (Point)centerLine[1]);
            // Only X is taken from the hit, so endPoint keeps its local Y and Z offsets across the
            // axis.
            endPoint.X = points[0].X;
            // The point is registered before End so the caller gets it outside the local frame.
            setPlane.AddPoints(new Point[] { endPoint });
            setPlane.End();
            return endPoint;
        }
        /// <summary>
        /// Reduces the six candidates from BuildFlangePoints to four corners in the order p1, a top
        /// corner, a bottom corner, p4.
        /// </summary>
        private List<Point> SelectFlangePoints(Point startPoint, Point endPoint, Beam beamObj)
        {
            List<Point> targetList = BuildFlangePoints(startPoint, endPoint);
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddList(targetList);
            // Z is compared in the beam's own frame, so the side chosen depends on the beam's
            // orientation, not on model Z.
            plane.Begin(beamObj.GetCoordinateSystem());
            List<Point> trycutPoints = new List<Point>();
            // Directions 0 and 2 keep the higher of each pair of widened points in the beam's
            // coordinate system, direction 1 the lower. Any other value returns an empty list, and
            // CreateContourPlate2 then fails on points[0].
            if (Inputs.CbFlangeDirectionEnd == 0 || Inputs.CbFlangeDirectionEnd == 2)
            {
                trycutPoints.Add(targetList[0]);
                // Example: targetList[1].Z 40 and targetList[4].Z −40 keep targetList[1]; equal Z
                // keeps targetList[4].
                if (cs_net_lib.Compare.GT(targetList[1].Z, targetList[4].Z))
                {
                    trycutPoints.Add(targetList[1]);
                }
                else
                {
                    trycutPoints.Add(targetList[4]);
                }
                if (cs_net_lib.Compare.GT(targetList[2].Z, targetList[5].Z))
                {
                    trycutPoints.Add(targetList[2]);
                }
                else
                {
                    trycutPoints.Add(targetList[5]);
                }
                trycutPoints.Add(targetList[3]);
            }
            else if (Inputs.CbFlangeDirectionEnd == 1)
            {
                trycutPoints.Add(targetList[0]);
                if (cs_net_lib.Compare.LT(targetList[1].Z, targetList[4].Z))
                {
                    trycutPoints.Add(targetList[1]);
                }
                else
                {
                    trycutPoints.Add(targetList[4]);
                }
                if (cs_net_lib.Compare.LT(targetList[2].Z, targetList[5].Z))
                {
                    trycutPoints.Add(targetList[2]);
                }
                else
                {
                    trycutPoints.Add(targetList[5]);
                }
                trycutPoints.Add(targetList[3]);
            }
            // The kept points are the same objects as in targetList, so End brings them back out
            // of the beam frame.
            plane.End();
            return trycutPoints;
        }
    }
}
