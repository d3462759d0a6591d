using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;

namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        private void ApplyStartOffset(Beam beamToChangeWidth, Point ver1, Point ver2, Point ver3, Point ver4, Point ver5, List<Point> listOfPoints)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddPoints(new Point[] { ver1, ver2, ver3, ver4, ver5 });
            // The plane is switched to the local system built from BasePoints before any
            // measurement, so the 2D distances below are taken in that plane; End restores the
            // previous plane, which is why it must run before listOfPoints and the beam offset are
            // changed.
            plane.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));

            List<Point> lista23 = new List<Point>();
            LineSegment ls1 = new LineSegment(ver5, ver2);
            LineSegment lsBase = new LineSegment(ver1, ver3);
            List<Point> lista50 = GetBendArcPoints(ver1, ver2, ver3, Inputs.TxtBendRadius);
            Point pWeb = new Point(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(lista50[3], lsBase.Point1, lsBase.Point2, false));
            Point pFlange = new Point(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(lista50[0], ls1.Point1, ls1.Point2, false));
            double wek = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(pFlange, lista50[3]);
            double web = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(pWeb, lista50[3]);
            // Whichever arc end lies nearer the web line goes first, so lista23[0] is measured
            // against ver1 and lista23[1] against ver4 regardless of how the arc points come back.
            if (cs_net_lib.Compare.LT(web, wek))
            {
                lista23.Add(lista50[0]);
                lista23.Add(lista50[3]);
            }
            else
            {
                lista23.Add(lista50[3]);
                lista23.Add(lista50[0]);
            }
            double tweakValue = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(lista23[0], ver1);
            double tweakValue2 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints2D(lista23[1], ver4);
            plane.End();

            Vector deltaVector = new Vector(listOfPoints[1] - listOfPoints[0]);
            // Both pairs of plate points are pushed by the same tweakValue, but in opposite
            // directions along their own edges, so the plate contour moves inward from both sides
            // by one bend allowance.
            deltaVector.Normalize(tweakValue);
            listOfPoints[0] = listOfPoints[0] + deltaVector;
            listOfPoints[1] = listOfPoints[1] + deltaVector;
            Vector deltaVector2 = new Vector(listOfPoints[2] - listOfPoints[3]);
            deltaVector2.Normalize(tweakValue);
            listOfPoints[2] = listOfPoints[2] + deltaVector2;
            listOfPoints[3] = listOfPoints[3] + deltaVector2;
            Offset offset1 = new Offset();
            // The start offset adds the bend allowance, the flange gap and half the plate
            // thickness, because the plate is inserted with MIDDLE depth and only half of it lies
            // on the beam side. For example 12 + 5 + 8 / 2 gives Dx = 21.
            offset1.Dx = (tweakValue2 + Inputs.TxtBeamFlangeGapStart + plateThickness2 / 2);
            beamToChangeWidth.StartPointOffset = offset1;
            beamToChangeWidth.Modify();
        }
        /// <summary>
        /// Returns a point on the bolster beam line, displaced from its start point by the distance
        /// between the reference point and the first face hit on andulusBeam.
        /// </summary>
        private Point ComputeStartPoint(Beam bolsterBeam, Beam andulusBeam, Point refPointForVectorNormal)
        {
            cs_net_lib.SetPlane helpPlane = new cs_net_lib.SetPlane(new Model());
            helpPlane.AddPoints(new Point[] { refPointForVectorNormal });
            helpPlane.AddModelObjects(new ModelObject[] { bolsterBeam, andulusBeam });
            helpPlane.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));
            double dd = 0;
            Vector lineDelta = new Vector(bolsterBeam.StartPoint - bolsterBeam.EndPoint);
            Point lineToRideOn = new Point(refPointForVectorNormal - lineDelta);
            cs_net_lib.Intersect.LineSolidIntersect instersect = new cs_net_lib.Intersect.LineSolidIntersect(ActiveModel);
            // Only the first intersection is used; if the line misses the solid the list is empty
            // and lasd[0] throws.
            List<Point> lasd = instersect.LineIntersect(cs_net_lib.Intersect.GetPartFacesPoints(andulusBeam, Solid.SolidCreationTypeEnum.FITTED), lineToRideOn, refPointForVectorNormal);
            dd = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(lasd[0], refPointForVectorNormal);
            lineDelta.Normalize(dd);
            Point k = new Point();
            // The sign of Y in the local plane picks which side of the bolster the point is placed
            // on; Y equal to zero is treated as the negative side.
            if (cs_net_lib.Compare.LE(refPointForVectorNormal.Y, 0))
            {
                k = new Point(bolsterBeam.StartPoint - lineDelta);
            }
            else
            {
                k = new Point(bolsterBeam.StartPoint - lineDelta * -1);
            }
            helpPlane.AddPoints(new Point[] { k });
            helpPlane.End();
            return k;
        }
        /// <summary>
        /// Builds six candidate points: the flange widened to +X (p2, p3) and to -X (p5, p6) from
        /// both base points, all shifted by the end gap in Y. SelectFlangePoints later keeps one of
        /// each pair, so the order p1..p6 must not change.
        /// </summary>
        private List<Point> BuildFlangePoints(Point topPoint, Point bottonPointToDrawFrom)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddPoints(new Point[] { topPoint, bottonPointToDrawFrom });
            plane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            List<Point> contourPlate = new List<Point>();
            double gapOfStartAndEnd = Inputs.TxtBeamFlangeGapEnd;
            Point p1 = new Point(topPoint.X, topPoint.Y + gapOfStartAndEnd, topPoint.Z);                                 //(1)
            Point p2 = new Point(topPoint.X + Inputs.TxtFlangeWidthEnd, topPoint.Y + gapOfStartAndEnd, topPoint.Z);         //(2)
            Point p3 = new Point(bottonPointToDrawFrom.X + Inputs.TxtFlangeWidthEnd, bottonPointToDrawFrom.Y + gapOfStartAndEnd, bottonPointToDrawFrom.Z);   //(3)
            Point p4 = new Point(bottonPointToDrawFrom.X, bottonPointToDrawFrom.Y + gapOfStartAndEnd, bottonPointToDrawFrom.Z);     //(4)
            Point p5 = new Point(topPoint.X - Inputs.TxtFlangeWidthEnd, topPoint.Y + gapOfStartAndEnd, topPoint.Z);         //(5)
            Point p6 = new Point(bottonPointToDrawFrom.X - Inputs.TxtFlangeWidthEnd, bottonPointToDrawFrom.Y + gapOfStartAndEnd, bottonPointToDrawFrom.Z);   //(6)

            contourPlate.AddRange(new List<Point>(){
            p1,
            p2,
            p3,
            p4,
            p5,
            p6});

            plane.AddList(contourPlate);
            plane.End();
            return contourPlate;
        }
        /// <summary>
        /// Side effect: appends three points to PlanePoints and eight to ExtraPoints; later code
        /// reads PlanePoints[0..2], so this must run before BuildFlangePoints or
        /// CreateContourPlate2.
        /// </summary>
        private List<Point> CreateEndPlanePoints(ArrayList beamsList, double dokladna, Beam bolBeam, Point refPointForVectorNormal)
        {
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddArrayList(beamsList);
            plane.AddPoints(new Point[] { refPointForVectorNormal });
            plane.Begin(WorkPlane);
            CoordinateSystem cos = new CoordinateSystem();
            ArrayList centerLine = bolBeam.GetCenterLine(true);

            Point p1 = new Point((Point)centerLine[0]);
            Point p2 = new Point((Point)centerLine[1]);
            Point pMid = cs_net_lib.Geo.GetCenterPoint3D((Point)centerLine[0], (Point)centerLine[1]);

            // The higher end of the support centre line becomes the origin, and the Y axis is
            // aimed toward the reference point in XZ only, so the plane stays vertical.
            if (cs_net_lib.Compare.GT(p1.Z, p2.Z))
            {
                cos = new CoordinateSystem(p1, new Vector(pMid - p1), new Vector(refPointForVectorNormal.X - p1.X, 0, refPointForVectorNormal.Z - p1.Z));
            }
            else
            {
                cos = new CoordinateSystem(p2, new Vector(pMid - p2), new Vector(refPointForVectorNormal.X - p2.X, 0, refPointForVectorNormal.Z - p2.Z));
            }
            Point originP = cos.Origin;
            Point xP = new Point(cos.Origin + cos.AxisX);
            Point yP = new Point(cos.Origin + cos.AxisY);
            PlanePoints.Add(originP);
            PlanePoints.Add(xP);
            PlanePoints.Add(yP);

            cs_net_lib.SetPlane plane2 = new cs_net_lib.SetPlane(new Model());
            plane2.AddArrayList(beamsList);
            plane2.Begin(cos);
            List<Point> listToDwg = new List<Point>();
            Point flVectorTop = new Point((Point)beamsList[1]);
            Point flVectorBottom = new Point((Point)beamsList[1]);
            // With rotation 0 the top point drops by half the depth and rises by the top height;
            // the other rotation mirrors the signs. With depth 200 and top height 30 the top point
            // ends at Z = -70.
            if (Inputs.CbRotation == 0)
            {
                flVectorTop.Z -= dokladna / 2;
                flVectorTop.Z += Inputs.TxtBoolHeightTopEnd;
                flVectorBottom.Z += dokladna / 2;
                flVectorBottom.Z -= Inputs.TxtBoolHeightBottomEnd;
            }
            else
            {
                flVectorTop.Z += dokladna / 2;
                flVectorTop.Z -= Inputs.TxtBoolHeightTopEnd;
                flVectorBottom.Z -= dokladna / 2;
                flVectorBottom.Z += Inputs.TxtBoolHeightBottomEnd;
            }
            listToDwg.Add(flVectorTop);
            listToDwg.Add(flVectorBottom);
            Point ddd = new Point((Point)beamsList[1]);
            Point rrr = new Point((Point)beamsList[1]);
            Point p10 = new Point();
            Point p11 = new Point();
            Point p12 = new Point();
            Point p13 = new Point();
            Point p20 = new Point();
            Point p21 = new Point();
            Point p22 = new Point();
            Point p23 = new Point();

            if (Inputs.CbRotation == 0)
            {
                ddd.Z -= dokladna / 2;
                rrr.Z += dokladna / 2;
                // The fixed 50 and 10 extend the cut boxes past the edge so the boolean shapes
                // fully clear the section.
                p10 = new Point(ddd.X, ddd.Y - 50, ddd.Z - 10);
                p11 = new Point(ddd.X, ddd.Y - 50, ddd.Z + Inputs.TxtBoolHeightBottomEnd);
                p12 = new Point(ddd.X, ddd.Y + Inputs.TxtBoolWidthBottomEnd, ddd.Z + Inputs.TxtBoolHeightBottomEnd);
                p13 = new Point(ddd.X, ddd.Y + Inputs.TxtBoolWidthBottomEnd, ddd.Z - 10);
                p20 = new Point(rrr.X, rrr.Y - 50, rrr.Z + 10);
                p21 = new Point(rrr.X, rrr.Y - 50, rrr.Z - Inputs.TxtBoolHeightTopEnd);
                p22 = new Point(rrr.X, rrr.Y + Inputs.TxtBoolWidthTopEnd, rrr.Z - Inputs.TxtBoolHeightTopEnd);
                p23 = new Point(rrr.X, rrr.Y + Inputs.TxtBoolWidthTopEnd, rrr.Z + 10);
            }
            else
            {
                ddd.Z -= dokladna / 2;
                rrr.Z += dokladna / 2;
                p20 = new Point(ddd.X, ddd.Y - 50, ddd.Z - 10);
                p21 = new Point(ddd.X, ddd.Y - 50, ddd.Z + Inputs.TxtBoolHeightBottomEnd);
                p22 = new Point(ddd.X, ddd.Y + Inputs.TxtBoolWidthBottomEnd, ddd.Z + Inputs.TxtBoolHeightBottomEnd);
                p23 = new Point(ddd.X, ddd.Y + Inputs.TxtBoolWidthBottomEnd, ddd.Z - 10);
                p10 = new Point(rrr.X, rrr.Y - 50, rrr.Z + 10);
                p11 = new Point(rrr.X, rrr.Y - 50, rrr.Z - Inputs.TxtBoolHeightTopEnd);
                p12 = new Point(rrr.X, rrr.Y + Inputs.TxtBoolWidthTopEnd, rrr.Z - Inputs.TxtBoolHeightTopEnd);
                p13 = new Point(rrr.X, rrr.Y + Inputs.TxtBoolWidthTopEnd, rrr.Z + 10);
            }
            ExtraPoints.Add(p10);
            ExtraPoints.Add(p11);
            ExtraPoints.Add(p12);
            ExtraPoints.Add(p13);
            ExtraPoints.Add(p20);
            ExtraPoints.Add(p21);
            ExtraPoints.Add(p22);
            ExtraPoints.Add(p23);
            plane2.AddList(listToDwg);
            plane2.AddList(ExtraPoints);
            plane2.End();

            plane.AddList(PlanePoints);
            plane.AddList(ExtraPoints);
            plane.AddList(listToDwg);
            plane.End();
            return listToDwg;
        }
        private ContourPlate CutBeamEnd(Beam beamToChangeEndPointOn, Beam topBeam, double dokladna, out Point endPnt)
        {
            // The end point is first moved onto the support face so the later cut and offset
            // computations start from the trimmed length.
            Point endPointOfAndulus = FindCutPoint(beamToChangeEndPointOn, topBeam);
            beamToChangeEndPointOn.EndPoint = endPointOfAndulus;
            beamToChangeEndPointOn.Modify();
            endPnt = beamToChangeEndPointOn.EndPoint;
            ArrayList centerLineTemp = beamToChangeEndPointOn.GetCenterLine(true);
            Point uup = new Point((Point)centerLineTemp[0]);
            List<Point> czx = CreateEndPlanePoints(centerLineTemp, dokladna, topBeam, uup);
            Point p1 = new Point(czx[0]);
            Point p2 = new Point(czx[1]);

            // Only the third returned point is kept; it anchors both the flange cut and the new
            // end point.
            List<Point> boll = CalculateCutPoints(beamToChangeEndPointOn, p1, p2, 2);
            Point pkt = boll[2];
            boll.Clear();
            List<Point> contourPlatePoints = GetFlangeCutPoints(topBeam, beamToChangeEndPointOn, pkt, dokladna);
            Vector vec = new Vector(beamToChangeEndPointOn.EndPoint - beamToChangeEndPointOn.StartPoint);
            // p3 is taken before the end point is moved again, so it uses the beam direction of
            // the first trim.
            Point p3 = new Point(pkt - vec);
            beamToChangeEndPointOn.EndPoint = ComputeOffsetEndPoint(beamToChangeEndPointOn, topBeam, pkt);
            beamToChangeEndPointOn.Modify();
            List<Point> listOfSigmaPoints = SelectFlangePoints(contourPlatePoints[0], contourPlatePoints[1], beamToChangeEndPointOn);

            // Select reloads the beam after Modify so the next cut uses its current geometry.
            beamToChangeEndPointOn.Select();
            Point p4 = CalculateCutPoints(beamToChangeEndPointOn, contourPlatePoints[0], contourPlatePoints[1], 2)[2];
            Point p5 = contourPlatePoints[2];
            Point points11 = new Point(cs_net_lib.Geo.GetCenterPoint3D(contourPlatePoints[0], contourPlatePoints[1]));
            Point points12 = new Point(cs_net_lib.Geo.GetCenterPoint3D(listOfSigmaPoints[1], listOfSigmaPoints[2]));
            ApplyEndOffset(beamToChangeEndPointOn, p5, points12, p3, p4, points11, listOfSigmaPoints);
            return CreateContourPlate2(listOfSigmaPoints);
        }
        private ContourPlate CreateContourPlate2(List<Point> pl1)
        {
            cs_net_lib.SetPlane pl = new cs_net_lib.SetPlane(new Model());
            pl.AddList(pl1);
            pl.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2] - PlanePoints[0])));
            ContourPlate contourPlate = new ContourPlate();
            contourPlate.Contour.AddContourPoint(new ContourPoint(pl1[0], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(pl1[1], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(pl1[2], null));
            contourPlate.Contour.AddContourPoint(new ContourPoint(pl1[3], null));
            contourPlate.Profile.ProfileString = "PL" + plateThickness2.ToString().Replace(',', '.');
            contourPlate.Material.MaterialString = Inputs.TxtMaterial;
            contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            contourPlate.Class = Inputs.TxtClass;
            contourPlate.Insert();
            pl.AddModelObjects(new ModelObject[] { contourPlate });
            pl.End();
            return contourPlate;
        }
        private Point FindCutPoint(Beam one, Beam two)
        {
            ArrayList l = one.GetCenterLine(true);
            cs_net_lib.SetPlane dd = new cs_net_lib.SetPlane(new Model());
            dd.AddArrayList(l);
            dd.AddModelObjects(new ModelObject[] { one, two });
            // The local X axis runs along the beam centre line, so only X of the hit point is
            // copied; Y and Z keep the beam's own end point.
            dd.Begin((Point)l[1], new Vector((Point)l[0] - (Point)l[1]), new Vector(0, 0, 10));
            Point k = new Point(one.EndPoint);
            cs_net_lib.Intersect.LineSolidIntersect instersect = new cs_net_lib.Intersect.LineSolidIntersect(ActiveModel);
            // As in ComputeStartPoint, an empty intersection list makes lasd[0] throw.
            List<Point> lasd = instersect.LineIntersect(cs_net_lib.Intersect.GetPartFacesPoints(two, Solid.SolidCreationTypeEnum.FITTED), (Point)l[0], (Point)l[1]);
            k.X = lasd[0].X;
            dd.AddPoints(new Point[] { k });
            dd.End();
            return k;
        }
        private List<Point> SelectFlangePoints(Point startPoint, Point endPoint, Beam beamObj)
        {
            List<Point> targetList = BuildFlangePoints(startPoint, endPoint);
            cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(new Model());
            plane.AddList(targetList);
            plane.Begin(beamObj.GetCoordinateSystem());
            List<Point> trycutPoints = new List<Point>();
            // Directions 0 and 2 keep the higher of each pair of widened points in the beam's
            // coordinate system, direction 1 the lower. Any other value returns an empty list, and
            // CreateContourPlate2 then fails on pl1[0].
            if (Inputs.CbFlangeDirectionEnd == 0 || Inputs.CbFlangeDirectionEnd == 2)
            {
                trycutPoints.Add(targetList[0]);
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
            plane.End();
            return trycutPoints;
        }
    }
}
