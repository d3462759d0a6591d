/*
 * Builds a connection in a Tekla model from two picked points and one or two selected parts.
 * BuildConnection inserts a beam between the points and reads the plate sizes from the profile
 * into shared fields such as PlateThickness, plateThickness and LateralOffset. With no master part
 * it hands off to CreateContourPlatesForBeam. Otherwise ConnectBeamSides creates the end plates,
 * the bend component and the bolts. It then derives origin points from the bounding-box edges of
 * the parts and runs ProcessConnectionParts. Cuts are made by inserting temporary beams,
 * subtracting them from bentPlate through BooleanPart and deleting them again.
 */
using cs_net_lib;
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using Identifier = Tekla.Structures.Identifier;
using Plane = Tekla.Structures.Model.Position.PlaneEnum;
using Depth = Tekla.Structures.Model.Position.DepthEnum;
using Rotation = Tekla.Structures.Model.Position.RotationEnum;

namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        #region Methods

        /// <summary>
        /// Orders the two parts by how close each one's center line segment passes to the start
        /// point of mainBeam. The nearer part becomes beam1 and takes the start-side plate, bolts
        /// and cuts; the other becomes beam2 for the end side. On a tie obj2 becomes beam1, because
        /// LT is false for equal distances: distances 40 and 40 put obj2 first.
        /// </summary>
        private void ConnectBeamSides(Beam obj1, Beam obj2, Beam mainBeam, Point stPnt, Point enPnt)
        {
            Beam beam1 = new Beam();
            Beam beam2 = new Beam();
            ContourPlate ccSt = new ContourPlate();
            ContourPlate ccEn = new ContourPlate();
            ArrayList obj1CL = obj1.GetCenterLine(true);
            double distance1 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(mainBeam.StartPoint, (Point)obj1CL[0], (Point)obj1CL[1], false), mainBeam.StartPoint);
            ArrayList obj2CL = obj2.GetCenterLine(true);
            double distance2 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(mainBeam.StartPoint, (Point)obj2CL[0], (Point)obj2CL[1], false), mainBeam.StartPoint);
            if (cs_net_lib.Compare.LT(distance1, distance2))
            {
                beam1 = obj1;
                beam2 = obj2;
            }
            else
            {
                beam1 = obj2;
                beam2 = obj1;
            }

            Point pointSP = new Point();
            Point pointEP = new Point();

            // The plates are created first because CreateBendComponent and both bolt calls take
            // ccSt and ccEn as arguments; pointSP and pointEP are passed on to
            // ProcessConnectionParts.
            ccSt = CreateFlangePlate(mainBeam, beam1, PlateThickness, out pointSP);
            ccEn = CutBeamEnd(mainBeam, beam2, PlateThickness, out pointEP);

            ArrayList mainBeamLCL = mainBeam.GetCenterLine(false);
            CreateBendComponent(mainBeam, PlateThickness, ccSt, ccEn, false, 2);

            InsertStartBoltGroupAndHoles(ccSt, beam1, bentPlate);
            InsertEndBoltGroupAndHoles(ccEn, beam2, bentPlate);

            Point BP_MB = new Point();
            Point EP_MB = new Point();
            // If any start, end or cut origin option equals 2, both intersection points are
            // computed. Otherwise BP_MB and EP_MB stay at the default point (0,0,0) and only stPnt
            // and enPnt are aligned to the center line.
            if (Inputs.CbStOriginPosTopR == 2 ||
                Inputs.CbStOriginPosBottomR == 2 ||
                Inputs.CbEndOriginPosTopR == 2 ||
                Inputs.CbEndOriginPosBottomR == 2 ||
                Inputs.CbCutOriginPosST == 2 ||
                Inputs.CbCutOriginPosSB == 2 ||
                Inputs.CbCutOriginPosET == 2 ||
                Inputs.CbCutOriginPosEB == 2)
            {
                LineSegment msLine = new LineSegment((Point)mainBeamLCL[0], (Point)mainBeamLCL[1]);
                // meLine is msLine reversed, and both become the same infinite line inside
                // IntersectLineWithBeamPlane. The two calls therefore differ only in the part and
                // in the start point used to pick the nearest edge.
                LineSegment meLine = new LineSegment((Point)mainBeamLCL[1], (Point)mainBeamLCL[0]);

                IntersectLineWithBeamPlane(beam1, (Point)mainBeamLCL[0], msLine, ref BP_MB);
                IntersectLineWithBeamPlane(beam2, (Point)mainBeamLCL[1], meLine, ref EP_MB);
            }
            else
                AlignPointsToCenterLine(ref stPnt, ref enPnt, mainBeamLCL);

            ProcessConnectionParts(stPnt, enPnt, pointSP, pointEP, PlateThickness,
                                   beam1, beam2, mainBeamLCL, BP_MB, EP_MB);
        }
        /// <summary>
        /// ApplyDefaultValues runs before any Inputs value is read. A masterPart ID of 0 selects
        /// the single-part path; in that case obj2 stays an empty Beam that is never used.
        /// </summary>
        private void BuildConnection(Point stP, Point enP, Identifier compPart, Identifier masterPart)
        {
            ApplyDefaultValues();
            Beam obj1 = ActiveModel.SelectModelObject(compPart) as Beam;
            Beam obj2 = new Beam();
            if (masterPart.ID != 0)
                obj2 = ActiveModel.SelectModelObject(masterPart) as Beam;
            Beam beamUpFoldPlate = CreateBeam(stP, enP);
            ArrayList centerLine = beamUpFoldPlate.GetCenterLine(false);
            axisSegment = new LineSegment((Point)centerLine[0], (Point)centerLine[1]);
            // LateralOffset is taken from plateThickness before it is multiplied by 6. A dimension
            // of 12 gives LateralOffset 6 and plateThickness 72; multiplying first would give
            // LateralOffset 36.
            PlateThickness = GetProfileThickness(Inputs.TxtProfile);
            plateThickness2 = GetProfileDimension2(Inputs.TxtProfile);
            plateThickness = GetProfileDimension(Inputs.TxtProfile);
            LateralOffset = plateThickness / 2.0;
            plateThickness *= 6.0;
            // WorkPlane is a copy of the origin and X and Y axes of the inserted beam's coordinate
            // system, kept in a field.
            WorkPlane = new CoordinateSystem(beamUpFoldPlate.GetCoordinateSystem().Origin,
                                              beamUpFoldPlate.GetCoordinateSystem().AxisX,
                                              beamUpFoldPlate.GetCoordinateSystem().AxisY);
            // Without a master part, ConnectBeamSides is skipped and only compPart is used.
            if (masterPart.ID == 0)
            {
                CreateContourPlatesForBeam(obj1, beamUpFoldPlate, PlateThickness, stP, enP);
                return;
            }
            ConnectBeamSides(obj1, obj2, beamUpFoldPlate, stP, enP);
        }
        /// <summary>
        /// Only X changes: A takes the X of the first center line point and B the X of the second,
        /// while Y and Z are kept. A at (10,5,0) with a first point at (0,0,0) becomes (0,5,0).
        /// </summary>
        private void AlignPointsToCenterLine(ref Point A, ref Point B, ArrayList pointsL)
        {
            Point first = (Point)pointsL[0];
            Point second = (Point)pointsL[1];
            A.X = first.X;
            B.X = second.X;
        }
        /// <summary>
        /// Inserts a beam from pnt1 to pnt2 into the model, using class, material, profile,
        /// position and offsets from Inputs; the rotation offset is always 0.
        /// </summary>
        private Beam CreateBeam(Point pnt1, Point pnt2)
        {
            Beam beam = new Beam()
            {
                StartPoint = pnt1,
                EndPoint = pnt2
            };
            beam.Class = Inputs.TxtClass;
            beam.Material.MaterialString = Inputs.TxtMaterial;
            beam.Profile.ProfileString = Inputs.TxtProfile;
            beam.Position.Plane = ToPlaneEnum(Inputs.CbOnPlane);
            beam.Position.Rotation = ToRotationEnum(Inputs.CbRotation);
            beam.Position.Depth = ToDepthEnum(Inputs.CbAtDepth);
            beam.Position.DepthOffset = Inputs.TxtAtDepth;
            beam.Position.PlaneOffset = Inputs.TxtOnPlane;
            beam.Position.RotationOffset = 0;
            beam.Insert();
            return beam;
        }
        /// <summary>
        /// Runs in a fixed order: start connections, end connections, start cuts, then end cuts.
        /// The start side uses obj1 with BP_MB and the end side uses obj2 with EP_MB.
        /// </summary>
        private void ProcessConnectionParts(Point stP, Point enP, Point Sp, Point Ep, double thicknessOfMainBeam,
                               Beam obj1, Beam obj2, ArrayList mainBeamLCL, Point BP_MB, Point EP_MB)
        {
            InsertStartConnections(stP, enP, Sp, Ep, obj1, mainBeamLCL, BP_MB);
            InsertEndConnections(stP, enP, Sp, Ep, obj2, mainBeamLCL, EP_MB);
            ApplyStartCuts(stP, enP, Sp, Ep, obj1, mainBeamLCL, BP_MB);
            ApplyEndCuts(stP, enP, Sp, Ep, obj2, mainBeamLCL, EP_MB);
        }
        /// <summary>
        /// Intersects the infinite line through fixedLine with the vertical plane through the
        /// nearest bounding-box edge of beam. The result is written to point, and no
        /// intersection leaves point null.
        /// </summary>
        private void IntersectLineWithBeamPlane(Beam beam, Point startPoint, LineSegment fixedLine, ref Point point)
        {
            Tuple<LineSegment, Point> lineSegmentAndPointTuple = FindClosestEdge(startPoint, beam);
            // Both vectors start at the edge's first point. vector2 points straight up by 100 in
            // Z, so the plane contains the edge and the Z direction.
            Vector vector = new Vector(lineSegmentAndPointTuple.Item1.Point2 - lineSegmentAndPointTuple.Item1.Point1);
            Vector vector2 = new Vector(lineSegmentAndPointTuple.Item2 - lineSegmentAndPointTuple.Item1.Point1);
            point = Intersection.LineToPlane(new Line(fixedLine), new GeometricPlane(lineSegmentAndPointTuple.Item1.Point1, vector, vector2));
        }
        /// <summary>
        /// Returns the bounding-box edge of beam nearest to startPoint, plus a second point 100
        /// units above that edge's first point, so the pair spans a vertical plane through the
        /// edge.
        /// </summary>
        private Tuple<LineSegment, Point> FindClosestEdge(Point startPoint, Beam beam)
        {
            // Distances are measured to the infinite line through each edge, not to the segment
            // itself.
            LineSegment lineSegment = null;
            List<LineSegment> listOfLinesSegment = GetBoundingBoxEdges(beam);
            double[] array = new double[listOfLinesSegment.Count];
            foreach (LineSegment line in listOfLinesSegment)
                array[listOfLinesSegment.IndexOf(line)] = Tekla.Structures.Geometry3d.Distance.PointToLine(startPoint, new Line(line.Point1, line.Point2));
            int minIndex = 0;
            int minIndex2 = -1;
            // minIndex2 is set whenever an edge equals the current minimum, including right after
            // minIndex moves to i. It therefore ends as -1, as minIndex, or as a later edge tied
            // with the final minimum. Distances 5, 3, 3, 8 give minIndex 1 and minIndex2 2.
            for (int i = 1; i < listOfLinesSegment.Count; i++)
            {
                if (cs_net_lib.Compare.LT(array[i], array[minIndex]))
                    minIndex = i;
                if (cs_net_lib.Compare.EQ(array[i], array[minIndex]))
                    minIndex2 = i;
            }
            // On a real tie, the edge whose Point1 is higher in Z wins. Its direction is then
            // flipped so that Point1 has the larger X. Without a tie, Point1 stays at the solid's
            // minimum X.
            if (minIndex2 != -1 && minIndex != minIndex2 &&
                cs_net_lib.Compare.LT(listOfLinesSegment[minIndex].Point1.Z, listOfLinesSegment[minIndex2].Point1.Z))
            {
                minIndex = minIndex2;

                if (cs_net_lib.Compare.LT(listOfLinesSegment[minIndex].Point1.X, listOfLinesSegment[minIndex].Point2.X))
                    listOfLinesSegment[minIndex] = new LineSegment(listOfLinesSegment[minIndex].Point2, listOfLinesSegment[minIndex].Point1);
            }
            lineSegment = listOfLinesSegment[minIndex];
            // The second point lies 100 above the edge's first point; FindClosestEdge returns it
            // together with the edge so that both can span the intersection plane.
            Point point = new Point(lineSegment.Point1.X, lineSegment.Point1.Y, lineSegment.Point1.Z + 100.0);

            return new Tuple<LineSegment, Point>(lineSegment, point);
        }
        /// <summary>
        /// Any index other than 1 or 2 maps to MIDDLE.
        /// </summary>
        private Depth ToDepthEnum(int index)
        {
            switch(index)
            {
                case 0: return Depth.MIDDLE;
                case 1: return Depth.FRONT;
                case 2: return Depth.BEHIND;
                default: return Depth.MIDDLE;
            }
        }
        /// <summary>
        /// Any index other than 1 or 2 maps to MIDDLE.
        /// </summary>
        private Plane ToPlaneEnum(int index)
        {
            switch(index)
            {
                case 0: return Plane.MIDDLE;
                case 1: return Plane.RIGHT;
                case 2: return Plane.LEFT;
                default: return Plane.MIDDLE;
            }
        }
        /// <summary>
        /// Any index other than 1 maps to TOP.
        /// </summary>
        private Rotation ToRotationEnum(int index)
        {
            switch (index)
            {
                case 0: return Rotation.TOP;
                case 1: return Rotation.BELOW;
                default: return Rotation.TOP;
            }
        }
        /// <summary>
        /// Returns the four edges of the solid's bounding box that run along X, read while SetPlane
        /// is begun in the beam's coordinate system. The list order is (max Y, min Z), (max Y, max
        /// Z), (min Y, max Z), (min Y, min Z), and each edge's Point1 is at minimum X.
        /// FindClosestEdge relies on this order when it breaks ties.
        /// </summary>
        private List<LineSegment> GetBoundingBoxEdges(Beam beam)
        {
            SetPlane localSetPlane = new SetPlane(new Model());

            List<LineSegment> listLineSegment = new List<LineSegment>();

            localSetPlane.AddModelObjects(new ModelObject[]
            {
                beam
            });
            localSetPlane.Begin(beam.GetCoordinateSystem());
            // The solid is fetched after Begin, so its minimum and maximum points are read while
            // the beam's coordinate system is active. Each edge's points are added to the SetPlane
            // before End.
            Solid solid = beam.GetSolid();
            listLineSegment.Add(new LineSegment(new Point(solid.MinimumPoint.X, solid.MaximumPoint.Y, solid.MinimumPoint.Z), new Point(solid.MaximumPoint.X, solid.MaximumPoint.Y, solid.MinimumPoint.Z)));
            localSetPlane.AddPoints(new Point[2]
            {
                listLineSegment[listLineSegment.Count - 1].Point1,
                listLineSegment[listLineSegment.Count - 1].Point2
            });
            listLineSegment.Add(new LineSegment(new Point(solid.MinimumPoint.X, solid.MaximumPoint.Y, solid.MaximumPoint.Z), new Point(solid.MaximumPoint.X, solid.MaximumPoint.Y, solid.MaximumPoint.Z)));
            localSetPlane.AddPoints(new Point[2]
            {
                listLineSegment[listLineSegment.Count - 1].Point1,
                listLineSegment[listLineSegment.Count - 1].Point2
            });
            listLineSegment.Add(new LineSegment(new Point(solid.MinimumPoint.X, solid.MinimumPoint.Y, solid.MaximumPoint.Z), new Point(solid.MaximumPoint.X, solid.MinimumPoint.Y, solid.MaximumPoint.Z)));
            localSetPlane.AddPoints(new Point[2]
            {
                listLineSegment[listLineSegment.Count - 1].Point1,
                listLineSegment[listLineSegment.Count - 1].Point2
            });
            listLineSegment.Add(new LineSegment(new Point(solid.MinimumPoint.X, solid.MinimumPoint.Y, solid.MinimumPoint.Z), new Point(solid.MaximumPoint.X, solid.MinimumPoint.Y, solid.MinimumPoint.Z)));
            localSetPlane.AddPoints(new Point[2]
            {
                listLineSegment[listLineSegment.Count - 1].Point1,
                listLineSegment[listLineSegment.Count - 1].Point2
            });
            localSetPlane.End();

            return listLineSegment;
        }
        /// <summary>
        /// Builds a temporary beam sized by dimensions (length, then two profile dimensions) and
        /// runs along local X from the offset start point. It is subtracted from bentPlate and
        /// then deleted. Only the boolean cut remains in the model.
        /// </summary>
        private void CreateCutBeam(Point Sp, Point Ep, Point refPoint, int[] positions, double[] offsets, double[] dimensions, int depthSide, int lateralSide)
        {
            // The points are copied, so OffsetPointZ changes only these local points.
            // CreateEndBottomCuts passes the same newEnP to several cuts in a row, and each cut
            // must start from the unshifted point.
            Point PP1 = new Point(Sp);
            Point PP2 = new Point(Ep);
            OffsetPointZ(ref PP1, ref PP2, refPoint, depthSide, lateralSide);

            Beam cutBeam = new Beam();
            cutBeam.Name = TextLookup.brc(110470);
            // The profile joins dimensions[1] and dimensions[2] with a looked-up separator, while
            // dimensions[0] is used only as the length along X.
            cutBeam.Profile.ProfileString = dimensions[1].ToString() + TextLookup.brc(13348) + dimensions[2].ToString();
            cutBeam.Class = TextLookup.brc(92907);
            cutBeam.StartPoint = PP1;
            // The end point lies dimensions[0] along +X from the shifted start. PP1 at (0,0,50)
            // with a length of 200 gives an end at (200,0,50).
            cutBeam.EndPoint = new Point(PP1.X + dimensions[0], PP1.Y, PP1.Z);
            cutBeam.Position.Plane = ToPlaneEnum(positions[0]);
            cutBeam.Position.Depth = ToDepthEnum(positions[1]);
            cutBeam.Position.PlaneOffset = offsets[0];
            cutBeam.Position.DepthOffset = offsets[1];

            cutBeam.Insert();
            // The cut beam is inserted first, then the BooleanPart that uses it as operative part
            // on bentPlate, and only then is the cut beam deleted.
            BooleanPart booleanPart = new BooleanPart() { Father = bentPlate, OperativePart = cutBeam };
            booleanPart.Insert();
            cutBeam.Delete();
        }
        /// <summary>
        /// divisionValue 1 may move Sp up and 0 may move it down; any other value leaves Z
        /// unchanged. Ep is never moved in Z and is only passed on to ShiftPointsLaterally, which
        /// always runs last with lateralValue.
        /// </summary>
        private void OffsetPointZ(ref Point Sp, ref Point Ep, Point endP, int divisionValue, int lateralValue)
        {
            if (divisionValue == 1)
            {
                // Equal heights raise Sp by half of PlateThickness. A higher endP moves Sp up by
                // twice the gap: Sp.Z 100 with endP.Z 130 becomes 160. A lower endP leaves Sp
                // unchanged.
                if (cs_net_lib.Compare.EQ(endP.Z, Sp.Z))
                    Sp.Z += PlateThickness / 2;
                else if (cs_net_lib.Compare.GT(endP.Z, Sp.Z))
                    Sp.Z += Math.Abs(endP.Z - Sp.Z) * 2.0;
            }
            else if (divisionValue == 0)
            {
                // This mirrors the upper case. A lower endP moves Sp down by twice the gap, so
                // Sp.Z 100 with endP.Z 70 becomes 40. Equal heights lower Sp by half of
                // PlateThickness, and a higher endP leaves it unchanged.
                if (cs_net_lib.Compare.LT(endP.Z, Sp.Z))
                    Sp.Z -= Math.Abs(endP.Z - Sp.Z) * 2.0;
                else if (cs_net_lib.Compare.EQ(endP.Z, Sp.Z))
                    Sp.Z -= PlateThickness / 2;
            }
            ShiftPointsLaterally(ref Sp, ref Ep, lateralValue);
        }
        /// <summary>
        /// Top cuts need a type other than 0 or 2 and nonzero ET length, height and width. Bottom
        /// cuts need a type other than 0, 1 or 4 and nonzero EB sizes. So type 3 makes both, types
        /// 1 and 4 make top cuts only, and type 2 makes bottom cuts only. Each call gets options in
        /// the order {type, origin option}.
        /// </summary>
        private void ApplyEndCuts(Point stP, Point enP, Point Sp, Point Ep, Beam beam, ArrayList mainBeamLCL, Point BP_A)
        {
            if (Inputs.ImgLCutEnd != 0 && Inputs.ImgLCutEnd != 2 &&
                !cs_net_lib.Compare.ZR(Inputs.TxtCutLengthET) && !cs_net_lib.Compare.ZR(Inputs.TxtCutHeightET) && !cs_net_lib.Compare.ZR(Inputs.TxtCutWidthET))
                CreateEndTopCuts(stP, enP, Sp, Ep, beam, mainBeamLCL, BP_A,
                    new int[2] { Inputs.CbCutOnPlanePosET, Inputs.CbCutAtDepthPosET },
                    new double[2] { Inputs.TxtCutOPOffET, Inputs.TxtCutADPOffET },
                    new double[3] { Inputs.TxtCutLengthET, Inputs.TxtCutHeightET, Inputs.TxtCutWidthET },
                    new int[2] { Inputs.ImgLCutEnd, Inputs.CbCutOriginPosET });

            // This return skips only the bottom cuts, because the top cuts were already made
            // above.
            if (Inputs.ImgLCutEnd == 0 ||
                Inputs.ImgLCutEnd == 1 ||
                Inputs.ImgLCutEnd == 4 ||
                cs_net_lib.Compare.ZR(Inputs.TxtCutLengthEB) || cs_net_lib.Compare.ZR(Inputs.TxtCutHeightEB) || cs_net_lib.Compare.ZR(Inputs.TxtCutWidthEB))
                return;

            CreateEndBottomCuts(stP, enP, Sp, Ep, beam, mainBeamLCL, BP_A,
                new int[2] { Inputs.CbCutOnPlanePosEB, Inputs.CbCutAtDepthPosEB },
                new double[2] { Inputs.TxtCutOPOffEB, Inputs.TxtCutADPOffEB },
                new double[3] { Inputs.TxtCutLengthEB, Inputs.TxtCutHeightEB, Inputs.TxtCutWidthEB },
                new int[2] { Inputs.ImgLCutEnd, Inputs.CbCutOriginPosEB });
        }
        /// <summary>
        /// Applies the same type and size rules as the end side, using ImgLCutStart with the ST and
        /// SB inputs and the start-side top and bottom methods.
        /// </summary>
        private void ApplyStartCuts(Point stP, Point enP, Point Sp, Point Ep, Beam beam, ArrayList mainBeamLCL, Point BP_A)
        {
            if (Inputs.ImgLCutStart != 0 && Inputs.ImgLCutStart != 2 &&
                !cs_net_lib.Compare.ZR(Inputs.TxtCutLengthST) && !cs_net_lib.Compare.ZR(Inputs.TxtCutHeightST) && !cs_net_lib.Compare.ZR(Inputs.TxtCutWidthST))
                CreateStartTopCuts(stP, enP, Sp, Ep, beam, mainBeamLCL, BP_A,
                    new int[2] { Inputs.CbCutOnPlanePosST, Inputs.CbCutAtDepthPosST },
                    new double[2] { Inputs.TxtCutOPOffST, Inputs.TxtCutADPOffST },
                    new double[3] { Inputs.TxtCutLengthST, Inputs.TxtCutHeightST, Inputs.TxtCutWidthST },
                    new int[2] { Inputs.ImgLCutStart, Inputs.CbCutOriginPosST });

            if (Inputs.ImgLCutStart == 0 ||
                Inputs.ImgLCutStart == 1 ||
                Inputs.ImgLCutStart == 4 ||
                cs_net_lib.Compare.ZR(Inputs.TxtCutLengthSB) || cs_net_lib.Compare.ZR(Inputs.TxtCutHeightSB) || cs_net_lib.Compare.ZR(Inputs.TxtCutWidthSB))
                return;

            CreateStartBottomCuts(stP, enP, Sp, Ep, beam, mainBeamLCL, BP_A,
                new int[2] { Inputs.CbCutOnPlanePosSB, Inputs.CbCutAtDepthPosSB },
                new double[2] { Inputs.TxtCutOPOffSB, Inputs.TxtCutADPOffSB },
                new double[3] { Inputs.TxtCutLengthSB, Inputs.TxtCutHeightSB, Inputs.TxtCutWidthSB },
                new int[2] { Inputs.ImgLCutStart, Inputs.CbCutOriginPosSB });
        }
        /// <summary>
        /// Cuts are placed in a temporary plane whose X runs from newEnP to newStP and whose Z is
        /// kept vertical. options[0] is the cut type and options[1] is the origin option.
        /// Type 2 and type 3 make the same pair of cuts. Unlisted types make none.
        /// </summary>
        private void CreateEndBottomCuts(Point startPoint, Point endPoint, Point startReference,
            Point endReference, Beam beam, ArrayList inputPoints, Point origin, int[] positions, double[] offsets, double[] dimensions, int[] options)
        {
            // upper and lower are the divisionValue codes for OffsetPointZ (1 raises, 0 lowers).
            // The three positions are the lateralValue codes passed to ShiftPointsLaterally.
            int upper = 1;
            int lower = 0;
            int noPosition = 0;
            int firstPosition = 1;
            int secondPosition = 2;
            // Copies keep OffsetConnectionPoints, which takes its points by ref, from changing the
            // caller's endPoint and startPoint.
            Point newEnP = new Point(endPoint);
            Point newStP = new Point(startPoint);

            // An origin option of 0 leaves both points where they were passed in.
            if (options[1] != 0)
                OffsetConnectionPoints(ref newEnP, ref newStP, endReference, startReference, PlateThickness, options[1], beam, origin);

            SetPlane localSetPlane = new SetPlane(Model);
            localSetPlane.AddPoints(new Point[2] { newEnP, newStP });
            // The third point lies 100 above newEnP, which sets which way the temporary plane's Z
            // points.
            localSetPlane.BeginZ(newEnP, newStP, new Point(newEnP.X, newEnP.Y, newEnP.Z + 100.0));

            switch (options[0])
            {
                case 2:
                    // Every cut takes inputPoints[0], the first center line point of the main
                    // beam, as its Z reference. Types 2 and 3 each make one upper and one lower
                    // cut at lateral position 1.
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, upper, firstPosition);
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, lower, firstPosition);
                    break;
                case 3:
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, upper, firstPosition);
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, lower, firstPosition);
                    break;
                // Type 5 makes a single lower cut with no lateral shift. Type 6 makes two lower
                // cuts, at lateral position 2 and then at 1.
                case 5:
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, lower, noPosition);
                    break;
                case 6:
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, lower, secondPosition);
                    CreateCutBeam(newEnP, newStP, (Point)inputPoints[0], positions, offsets, dimensions, lower, firstPosition);
                    break;
            }
            // The plane is ended only after every cut of the chosen type has been inserted.
            localSetPlane.End();
        }
        #endregion Methods
    }
}
