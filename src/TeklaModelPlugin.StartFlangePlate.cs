/*
 * Trims a beam against a support beam in a Tekla model and inserts a four-point contour plate
 * where they meet. CreateFlangePlate drives the work: it snaps the beam start onto the support's
 * solid and has BuildBeamCutContour record a local frame in BasePoints and eight cut corners in
 * EndCornerPoints. It then intersects the support solid to get web cut points, moves the beam
 * start again, picks an outline from BuildFlangeCutPoints and hands it to CreateContourPlate.
 * BasePoints is shared state: BuildFlangeCutPoints, BuildWebCutPoints and CreateContourPlate build
 * a frame from its first three entries, so BuildBeamCutContour must run before them. Each
 * geometric step brackets its arithmetic between SetPlane Begin and End calls over a chosen
 * coordinate system.
 */
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Catalogs;
using cs_net_lib;


namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        #region PrivateFunctions
        /// <summary>
        /// Tries profileName as a parametric profile first and as a library profile only if that
        /// fails. A later B/b or D/d parameter overwrites an earlier one. Returns 0 when width and
        /// depth are both nonzero and differ, otherwise depth if nonzero, otherwise width.
        /// Examples: B=200, D=200 gives 200; B=150, D=300 gives 0; only D=300 gives 300; only B=150
        /// gives 150; a name found in neither catalog gives 0.
        /// </summary>
        private double GetProfileDimension2(string profileName)
        {
            double width = 0;
            double depth = 0;
            ParametricProfileItem parametricProfileItem = new ParametricProfileItem();
            LibraryProfileItem libraryProfileItem = new LibraryProfileItem();

            if (parametricProfileItem.Select(profileName))
            {
                foreach (ProfileItemParameter parameter in parametricProfileItem.aProfileItemParameters)
                {
                    string symbol = parameter.Symbol;

                    if (symbol != null)
                    {
                        if (symbol == "B" || symbol == "b")
                        {
                            width = parameter.Value;
                        }
                        else if (symbol == "D" || symbol == "d")
                        {
                            depth = parameter.Value;
                        }
                    }
                }
            }
            else if (libraryProfileItem.Select(profileName))
            {
                foreach (ProfileItemParameter parameter in libraryProfileItem.aProfileItemParameters)
                {
                    string symbol = parameter.Symbol;

                    if (symbol != null)
                    {
                        if (symbol == "B" || symbol == "b")
                        {
                            width = parameter.Value;
                        }
                        else if (symbol == "D" || symbol == "d")
                        {
                            depth = parameter.Value;
                        }
                    }
                }
            }

            // Differing width and depth give no single dimension, so 0 is returned instead of
            // either one.
            if (Compare.NE(depth, 0.0) && Compare.NE(width, 0.0) && Compare.NE(width, depth))
                return 0;

            if (Compare.NE(depth, 0.0))
                return depth;

            return width;
        }
        /// <summary>
        /// Copies the plate's contour points into a new list, in contour order, casting each entry
        /// to Point.
        /// </summary>
        private List<Point> GetContourPoints(ContourPlate plate)
        {
            List<Point> list = new List<Point>();

            foreach (Point point in plate.Contour.ContourPoints)
            {
                list.Add(point);
            }

            return list;
        }
        /// <summary>
        /// Needs BasePoints to hold at least three entries, because the frame is built from them.
        /// Returns six points, all shifted by the start gap along Y. Index 0 is firstPoint and
        /// index 3 is secondPoint. Indices 1 and 2 sit one flange width along +X from those two,
        /// and indices 4 and 5 one width along −X. Example: gap 10, width 150, firstPoint (0,0,100)
        /// gives (0,10,100), (150,10,100) and (−150,10,100). GetFlangeOutlinePoints depends on this
        /// index layout.
        /// </summary>
        private List<Point> BuildFlangeCutPoints(Point firstPoint, Point secondPoint)
        {
            SetPlane setPlane = new SetPlane(new Model());
            // The inputs are registered before Begin so the X/Y/Z offsets below are applied in the
            // BasePoints frame.
            setPlane.AddPoints(new Point[] { firstPoint, secondPoint });

            setPlane.Begin(new CoordinateSystem(this.BasePoints[0],
                new Vector(this.BasePoints[1] - this.BasePoints[0]), new Vector(this.BasePoints[2] - this.BasePoints[0])));

            List<Point> points = new List<Point>();
            double gap = this.Inputs.TxtBeamFlangeGapStart;

            Point point = new Point(firstPoint.X, firstPoint.Y + gap, firstPoint.Z);
            Point point1 = new Point(firstPoint.X + this.Inputs.TxtFlangeWidthStart, firstPoint.Y + gap, firstPoint.Z);
            Point point2 = new Point(secondPoint.X + this.Inputs.TxtFlangeWidthStart, secondPoint.Y + gap, secondPoint.Z);
            Point point3 = new Point(secondPoint.X, secondPoint.Y + gap, secondPoint.Z);
            Point point4 = new Point(firstPoint.X - this.Inputs.TxtFlangeWidthStart, firstPoint.Y + gap, firstPoint.Z);
            Point point5 = new Point(secondPoint.X - this.Inputs.TxtFlangeWidthStart, secondPoint.Y + gap, secondPoint.Z);

            points.Add(point);
            points.Add(point1);
            points.Add(point2);
            points.Add(point3);
            points.Add(point4);
            points.Add(point5);

            // The results are added before End so they leave the frame together with the inputs.
            setPlane.AddList(points);
            setPlane.End();

            return points;
        }
        /// <summary>
        /// Builds a local frame at the support beam's lower end and appends it to BasePoints.
        /// Appends eight cut corner points to EndCornerPoints. Returns two points on the beam's
        /// start section: index 0 is the upper point and index 1 the lower point, each inset from
        /// the section edges by the top and bottom heights. Two SetPlane scopes are nested: the
        /// outer one over WorkPlane and the inner one over the support frame. The inner one is
        /// closed first.
        /// </summary>
        private List<Point> BuildBeamCutContour(ArrayList beamCenterLine, double height, Beam supportBeam, Point directionPoint)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddArrayList(beamCenterLine);
            setPlane.AddPoints(new Point[] { directionPoint });
            setPlane.Begin(this.WorkPlane);

            CoordinateSystem coordinateSystem = new CoordinateSystem();
            ArrayList centerLine = supportBeam.GetCenterLine(true);

            Point startPoint = new Point((Point)centerLine[0]);
            Point endPoint = new Point((Point)centerLine[1]);
            Point centerPoint3D = Geo.GetCenterPoint3D((Point)centerLine[0], (Point)centerLine[1]);

            // The origin is the support end with the smaller Z, or the end point when the two are
            // equal. X points toward the support's midpoint. Y points toward directionPoint with
            // its Y component set to 0.
            if (Compare.LT(startPoint.Z, endPoint.Z))
            {
                coordinateSystem = new CoordinateSystem(startPoint, new Vector(centerPoint3D - startPoint),
                    new Vector(directionPoint.X - startPoint.X, 0, directionPoint.Z - startPoint.Z));
            }
            else
            {
                coordinateSystem = new CoordinateSystem(endPoint, new Vector(centerPoint3D - endPoint),
                    new Vector(directionPoint.X - endPoint.X, 0, directionPoint.Z - endPoint.Z));
            }

            Point origin = coordinateSystem.Origin;
            Point axisXPoint = new Point(coordinateSystem.Origin + coordinateSystem.AxisX);
            Point axisYPoint = new Point(coordinateSystem.Origin + coordinateSystem.AxisY);

            // The frame is stored as origin, origin+X and origin+Y. The points are appended and
            // never cleared here, so readers of BasePoints[0..2] see the first three ever added.
            this.BasePoints.Add(origin);
            this.BasePoints.Add(axisXPoint);
            this.BasePoints.Add(axisYPoint);

            // The beam center line is registered again so its coordinates below are read in the
            // support frame.
            SetPlane localPlane = new SetPlane(new Model());
            localPlane.AddArrayList(beamCenterLine);
            localPlane.Begin(coordinateSystem);

            List<Point> points = new List<Point>();
            Point upperPoint = new Point((Point)beamCenterLine[0]);
            Point lowerPoint = new Point((Point)beamCenterLine[0]);

            // Rotation 0 places the upper point below the top edge and the lower point above the
            // bottom edge; any other value mirrors this. Example: height 300, top 20, bottom 30,
            // rotation 0 gives upper z+130 and lower z−120. Otherwise it gives z−130 and z+120.
            if (this.Inputs.CbRotation == 0)
            {
                upperPoint.Z = upperPoint.Z + (height / 2);
                upperPoint.Z = upperPoint.Z - this.Inputs.TxtBoolHeightTopStart;
                lowerPoint.Z = lowerPoint.Z - (height / 2);
                lowerPoint.Z = lowerPoint.Z + this.Inputs.TxtBoolHeightBottomStart;
            }
            else
            {
                upperPoint.Z = upperPoint.Z - (height / 2);
                upperPoint.Z = upperPoint.Z + this.Inputs.TxtBoolHeightTopStart;
                lowerPoint.Z = lowerPoint.Z + (height / 2);
                lowerPoint.Z = lowerPoint.Z - this.Inputs.TxtBoolHeightBottomStart;
            }

            points.Add(upperPoint);
            points.Add(lowerPoint);

            Point bottomEdge = new Point((Point)beamCenterLine[0]);
            Point topEdge = new Point((Point)beamCenterLine[0]);

            Point firstCorner1 = new Point();
            Point firstCorner2 = new Point();
            Point firstCorner3 = new Point();
            Point firstCorner4 = new Point();
            Point secondCorner1 = new Point();
            Point secondCorner2 = new Point();
            Point secondCorner3 = new Point();
            Point secondCorner4 = new Point();

            // Each group of four corners is a rectangle in the section's Y–Z plane, taken at the
            // start's X. It runs from 50 below to the bool width beyond in Y, and from 10 outside
            // the edge to the bool height inside it in Z. Rotation only swaps which rectangle,
            // bottom or top, fills the first four entries.
            if (this.Inputs.CbRotation == 0)
            {
                bottomEdge.Z = bottomEdge.Z - (height / 2);
                topEdge.Z = topEdge.Z + (height / 2);

                firstCorner1 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z - 10);
                firstCorner2 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z + this.Inputs.TxtBoolHeightBottomStart);
                firstCorner3 = new Point(bottomEdge.X, bottomEdge.Y + this.Inputs.TxtBoolWidthBottomStart,
                    bottomEdge.Z + this.Inputs.TxtBoolHeightBottomStart);
                firstCorner4 = new Point(bottomEdge.X, bottomEdge.Y + this.Inputs.TxtBoolWidthBottomStart, bottomEdge.Z - 10);

                secondCorner1 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z + 10);
                secondCorner2 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z - this.Inputs.TxtBoolHeightTopStart);
                secondCorner3 = new Point(topEdge.X, topEdge.Y + this.Inputs.TxtBoolWidthTopStart,
                    topEdge.Z - this.Inputs.TxtBoolHeightTopStart);
                secondCorner4 = new Point(topEdge.X, topEdge.Y + this.Inputs.TxtBoolWidthTopStart, topEdge.Z + 10);
            }
            else
            {
                bottomEdge.Z = bottomEdge.Z - (height / 2);
                topEdge.Z = topEdge.Z + (height / 2);

                secondCorner1 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z - 10);
                secondCorner2 = new Point(bottomEdge.X, bottomEdge.Y - 50, bottomEdge.Z + this.Inputs.TxtBoolHeightBottomStart);
                secondCorner3 = new Point(bottomEdge.X, bottomEdge.Y + this.Inputs.TxtBoolWidthBottomStart,
                    bottomEdge.Z + this.Inputs.TxtBoolHeightBottomStart);
                secondCorner4 = new Point(bottomEdge.X, bottomEdge.Y + this.Inputs.TxtBoolWidthBottomStart, bottomEdge.Z - 10);

                firstCorner1 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z + 10);
                firstCorner2 = new Point(topEdge.X, topEdge.Y - 50, topEdge.Z - this.Inputs.TxtBoolHeightTopStart);
                firstCorner3 = new Point(topEdge.X, topEdge.Y + this.Inputs.TxtBoolWidthTopStart,
                    topEdge.Z - this.Inputs.TxtBoolHeightTopStart);
                firstCorner4 = new Point(topEdge.X, topEdge.Y + this.Inputs.TxtBoolWidthTopStart, topEdge.Z + 10);
            }


            this.EndCornerPoints.Add(firstCorner1);
            this.EndCornerPoints.Add(firstCorner2);
            this.EndCornerPoints.Add(firstCorner3);
            this.EndCornerPoints.Add(firstCorner4);
            this.EndCornerPoints.Add(secondCorner1);
            this.EndCornerPoints.Add(secondCorner2);
            this.EndCornerPoints.Add(secondCorner3);
            this.EndCornerPoints.Add(secondCorner4);

            // The local plane is closed before the outer one, so every point passes through both
            // End calls in reverse order of Begin.
            localPlane.AddList(points);
            localPlane.AddList(this.EndCornerPoints);
            localPlane.End();

            setPlane.AddList(this.BasePoints);
            setPlane.AddList(this.EndCornerPoints);
            setPlane.AddList(points);
            setPlane.End();

            return points;
        }
        /// <summary>
        /// The order matters. The beam start is snapped to the support surface and saved first, and
        /// the frame is built next. The web cut points are then taken against the unmoved beam
        /// before the start is moved again. Finally the outline is built from the reloaded beam.
        /// The plate is returned, and originalStartPoint holds the start read right after the first
        /// Modify.
        /// </summary>
        private ContourPlate CreateFlangePlate(Beam beam, Beam supportBeam, double height, out Point originalStartPoint)
        {
            Point edgePoint = this.FindBeamEdgePoint(beam, supportBeam);

            beam.StartPoint = edgePoint;
            // Modify writes the snapped start to the model before GetCenterLine reads it back.
            beam.Modify();

            originalStartPoint = beam.StartPoint;

            ArrayList centerLine = beam.GetCenterLine(true);
            Point directionPoint = new Point((Point)centerLine[1]);

            List<Point> points = this.BuildBeamCutContour(centerLine, height, supportBeam, directionPoint);
            Point upperPoint = new Point(points[0]);
            Point lowerPoint = new Point(points[1]);
            List<Point> cutPoints = this.CalculateCutPoints(beam, upperPoint, lowerPoint, 1);
            // Only the third entry of CalculateCutPoints is used, so that result must hold at
            // least three points.
            Point cutPoint = cutPoints[2];

            cutPoints.Clear();

            List<Point> webPoints = this.BuildWebCutPoints(supportBeam, beam, cutPoint, height);
            // The beam vector is taken before ComputeStartPoint moves the start. This makes
            // offsetPoint equal cutPoint + (end − start) for the pre-move beam.
            Vector vector = new Vector(beam.StartPoint - beam.EndPoint);
            Point offsetPoint = new Point(cutPoint - vector);
            beam.StartPoint = this.ComputeStartPoint(beam, supportBeam, cutPoint);

            beam.Modify();

            List<Point> outlinePoints = this.GetFlangeOutlinePoints(webPoints[0], webPoints[1], beam);
            // Select reloads the beam after Modify, so the next CalculateCutPoints call sees the
            // new start.
            beam.Select();

            Point flangeCutPoint = this.CalculateCutPoints(beam, webPoints[0], webPoints[1], 1)[2];
            Point webPoint = webPoints[2];

            Point centerPoint3D = new Point(Geo.GetCenterPoint3D(webPoints[0], webPoints[1]));
            Point outlineCenter = new Point(Geo.GetCenterPoint3D(outlinePoints[1], outlinePoints[2]));
            this.ApplyStartOffset(beam, webPoint, outlineCenter, offsetPoint, flangeCutPoint, centerPoint3D, outlinePoints);

            return this.CreateContourPlate(outlinePoints);
        }
        /// <summary>
        /// Uses only points[0..3], so fewer than four points throws and any extra points are
        /// ignored. The plate is built inside the BasePoints frame.
        /// </summary>
        private ContourPlate CreateContourPlate(List<Point> points)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddList(points);

            setPlane.Begin(new CoordinateSystem(this.BasePoints[0],
                new Vector(this.BasePoints[1] - this.BasePoints[0]), new Vector(this.BasePoints[2] - this.BasePoints[0])));
            ContourPlate contourPlate = new ContourPlate();
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[0], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[1], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[2], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(points[3], null));

            // The thickness is formatted with the current culture and any comma is turned into a
            // dot. Example: 12.5 printed as "12,5" becomes "PL12.5".
            contourPlate.Profile.ProfileString = "PL" + this.plateThickness2.ToString().Replace(',', '.');
            contourPlate.Material.MaterialString = this.Inputs.TxtMaterial;
            contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            contourPlate.Class = this.Inputs.TxtClass;
            contourPlate.Insert();

            // The plate is registered after Insert, so it is among the objects End processes.
            setPlane.AddModelObjects(new ModelObject[] { contourPlate });
            setPlane.End();

            return contourPlate;
        }
        /// <summary>
        /// Places a plane at the center line end, with X pointing back to the start and Y along
        /// global Z. It intersects the support's fitted solid along the center line, running from
        /// the end toward the start. The returned point keeps the beam start's Y and Z and takes X
        /// from the first intersection. If the line misses the solid, points[0] throws.
        /// </summary>
        private Point FindBeamEdgePoint(Beam beam, Beam supportBeam)
        {
            ArrayList centerLine = beam.GetCenterLine(true);
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddArrayList(centerLine);
            setPlane.AddModelObjects(new ModelObject[] { beam, supportBeam });

            setPlane.Begin((Point)centerLine[1],
                new Vector((Point)centerLine[0] - (Point)centerLine[1]),
                new Vector(0, 0, 100));

            Point startPoint = new Point(beam.StartPoint);
            Intersect.LineSolidIntersect lineSolidIntersect = new Intersect.LineSolidIntersect(ActiveModel);
            List<Point> points = lineSolidIntersect.LineIntersect(
                Intersect.GetPartFacesPoints(supportBeam, Solid.SolidCreationTypeEnum.FITTED),
                (Point)centerLine[1], (Point)centerLine[0]);

            startPoint.X = points[0].X;

            setPlane.AddPoints(new Point[] { startPoint });
            setPlane.End();

            return startPoint;
        }
        /// <summary>
        /// Builds six candidates and keeps four in order: 0, one of 1/4, one of 2/5, and 3. The
        /// choice is made by Z in the beam's own coordinate system. Directions 0 and 2 keep the
        /// higher point and direction 1 keeps the lower one; ties pick 4 or 5 either way. Any other
        /// direction returns an empty list.
        /// </summary>
        private List<Point> GetFlangeOutlinePoints(Point firstPoint, Point secondPoint, Beam beam)
        {
            List<Point> points = this.BuildFlangeCutPoints(firstPoint, secondPoint);

            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddList(points);
            setPlane.Begin(beam.GetCoordinateSystem());

            List<Point> points1 = new List<Point>();

            if (this.Inputs.CbFlangeDirectionStart == 0 || this.Inputs.CbFlangeDirectionStart == 2)
            {
                points1.Add(points[0]);

                // Example: points[1].Z = 40 and points[4].Z = −40. Direction 0 keeps points[1] and
                // direction 1 keeps points[4].
                if (Compare.GT(points[1].Z, points[4].Z))
                {
                    points1.Add(points[1]);
                }
                else
                {
                    points1.Add(points[4]);
                }

                if (Compare.GT(points[2].Z, points[5].Z))
                {
                    points1.Add(points[2]);
                }
                else
                {
                    points1.Add(points[5]);
                }

                points1.Add(points[3]);
            }
            else if (this.Inputs.CbFlangeDirectionStart == 1)
            {
                points1.Add(points[0]);

                if (Compare.LT(points[1].Z, points[4].Z))
                {
                    points1.Add(points[1]);
                }
                else
                {
                    points1.Add(points[4]);
                }

                if (Compare.LT(points[2].Z, points[5].Z))
                {
                    points1.Add(points[2]);
                }
                else
                {
                    points1.Add(points[5]);
                }

                points1.Add(points[3]);
            }

            setPlane.End();
            return points1;
        }
        /// <summary>
        /// Shoots a line from cutPoint along start − end, one beam length long, through the
        /// support's fitted solid. Of the first two hits it keeps the one nearer the beam end. It
        /// then returns three points: top, bottom and centre. The centre is offset by half the
        /// plate thickness in Y, and top and bottom lie half the flange height above and below it.
        /// </summary>
        private List<Point> BuildWebCutPoints(Beam supportBeam, Beam beam, Point cutPoint, double height)
        {
            SetPlane setPlane = new SetPlane(new Model());
            setPlane.AddPoints(new Point[] { cutPoint });
            setPlane.AddModelObjects(new ModelObject[] { supportBeam, beam });

            setPlane.Begin(new CoordinateSystem(BasePoints[0],
                new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));

            List<Point> list = new List<Point>();
            Vector vector = new Vector(beam.StartPoint - beam.EndPoint);
            Point point = new Point(cutPoint + vector);
            Intersect.LineSolidIntersect lineSolidIntersect = new Intersect.LineSolidIntersect(ActiveModel);
            List<Point> points = lineSolidIntersect.LineIntersect(
                Intersect.GetPartFacesPoints(supportBeam, Solid.SolidCreationTypeEnum.FITTED), cutPoint, point);

            double firstDistance = Geo.GetDistanceBeetveenTwoPoints3D(points[0], beam.EndPoint);
            double secondDistance = Geo.GetDistanceBeetveenTwoPoints3D(points[1], beam.EndPoint);
            Point point1 = new Point();
            Point point2 = new Point();
            Point point3 = new Point();
            LineSegment lineSegment = new LineSegment();

            // On equal distances the second hit is used. Fewer than two hits throws.
            if (Compare.LT(firstDistance, secondDistance))
            {
                point3 = new Point(points[0]);
            }
            else
            {
                point3 = new Point(points[1]);
            }

            // The beam-axis line goes through the chosen hit. The second line runs along −X at Y
            // raised by half the plate thickness. LineToLine's Point1 is taken on the first line,
            // where the two come closest.
            Line line = new Line(point3, new Point(point3 - vector));

            point3.Y = point3.Y + (plateThickness2 / 2);
            Line line1 = new Line(point3, new Point((point3.X - 100), point3.Y, point3.Z));
            lineSegment = Intersection.LineToLine(line, line1);
            point1 = new Point(lineSegment.Point1);
            // Example: flange height 200 places point1 100 above and point2 100 below the centre
            // point.
            point1.Z = point1.Z + (Inputs.TxtFlangeHeightStart / 2);

            point2 = new Point(lineSegment.Point1);
            point2.Z = point2.Z - (Inputs.TxtFlangeHeightStart / 2);

            list.Add(point1);
            list.Add(point2);
            list.Add(lineSegment.Point1);

            setPlane.AddList(list);
            setPlane.End();

            return list;
        }
        #endregion PrivateFunctions
    }
}
