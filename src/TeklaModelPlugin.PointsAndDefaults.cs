/*
 * Sorts a bent plate's face points into right and left sets, derives centre, reference and offset
 * points from corner contours, fills unset plugin inputs with defaults, and builds the connection
 * plates at whichever end of a beam lies nearer another beam. CreateContourPlatesForBeam picks the
 * start or end path. That path creates the plate and the bend component, then the bolt group and
 * holes, and finally the connections and cuts. The Inputs values, the bentPlate field and the
 * EndCornerPoints and ExtraPoints arrays are class state read here and set elsewhere. The point
 * collectors only read their thresholds and append to the lists the caller passes in.
 */
namespace PrivaTra
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.Linq;
	using Tekla.Structures.Model;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Plugins;
    using Compare = cs_net_lib.Compare;



    public partial class TeklaModelPlugin : PluginBase
    {
        #region GetLeftAndRightPoints
        /// <summary>
        /// Selects points with negative Y and adds them to rightPoints or leftPoints by their X and
        /// Z relative to the threshold points. A point is never added to both lists, because the
        /// right test needs Z above corner.Z and the left test needs Z below it. Points whose Y
        /// compares equal to zero go into neither list.
        /// </summary>
        void CollectPointsBelowMidY(List<Point> sp, Point points2, Point points3, Point corner, ref List<Point> rightPoints, ref List<Point> leftPoints)
        {
            foreach (Point item in sp)
            {
                Point SP = item;

                // Right band: X below points2.X and corner.Z < Z <= points2.Z. With corner.Z = 0
                // and points2.Z = 10, a point at Z = 10 is kept, while points at Z = 0 or Z = 11
                // are not.
                if (Compare.LT(SP.X, points2.X) && Compare.LT(SP.Y, 0) && Compare.LE(SP.Z, points2.Z) && Compare.GT(SP.Z, corner.Z))
                {
                    rightPoints.Add(SP);
                }
                // Left band: X below points3.X and points3.Z <= Z, with the upper bound Z <
                // corner.Z checked in the nested test.
                if (Compare.LT(SP.X, points3.X) && Compare.LT(SP.Y, 0) && Compare.GE(SP.Z, points3.Z))
                {
                    if (Compare.LT(SP.Z, corner.Z))
                    {
                        leftPoints.Add(SP);

                    }
                }
            }
        }
        /// <summary>
        /// Applies the same negative-Y, right-band and left-band tests as CollectPointsBelowMidY.
        /// SplitContourPoints reaches it through a different branch.
        /// </summary>
        void CollectPointsBelowMidYAlt(List<Point> sp, Point points2, Point points3, Point corner, ref List<Point> rightPoints, ref List<Point> leftPoints)
        {
            foreach (Point item in sp)
            {
                Point SP = item;

                if (Compare.LT(SP.X, points2.X) && Compare.LT(SP.Y, 0) && Compare.LE(SP.Z, points2.Z) && Compare.GT(SP.Z, corner.Z))
                {
                    rightPoints.Add(SP);
                }
                if (Compare.LT(SP.X, points3.X) && Compare.LT(SP.Y, 0) && Compare.GE(SP.Z, points3.Z))
                {
                    if (Compare.LT(SP.Z, corner.Z))
                    {
                        leftPoints.Add(SP);

                    }
                }
            }
        }

        /// <summary>
        /// Works like the negative-Y collectors but only keeps points with Y greater than zero, so
        /// the side of the plate that is searched flips.
        /// </summary>
        void CollectPointsAboveMidY(List<Point> sp, Point points2, Point points3, Point corner, ref List<Point> rightPoints, ref List<Point> leftPoints)
        {
            foreach (Point item in sp)
            {
                Point SP = item;

                if (Compare.LT(SP.X, points2.X) && Compare.GT(SP.Y, 0) && Compare.LE(SP.Z, points2.Z) && Compare.GT(SP.Z, corner.Z))
                {
                    rightPoints.Add(SP);
                }
                if (Compare.LT(SP.X, points3.X) && Compare.GT(SP.Y, 0) && Compare.GE(SP.Z, points3.Z))
                {
                    if (Compare.LT(SP.Z, corner.Z))
                    {
                        leftPoints.Add(SP);

                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Flattens every face's point list from the plate's solid into one list and replaces the
        /// caller's list with the points left after Distinct. Repeats are judged by Point's own
        /// equality and hash, so corners shared by several faces appear once.
        /// </summary>
        void GetDistinctPartFacePoints(ref List<Point> points, BentPlate p)
        {
            List<Point> create = new List<Point>();
            foreach (List<Point> face in cs_net_lib.Intersect.GetPartFacesPoints(p, Solid.SolidCreationTypeEnum.NORMAL))
            {

                foreach (Point item in face)
                {
                    create.Add(item);
                }
            }
            points = create.Distinct().ToList();
        }
        /// <summary>
        /// Orders the four corners, then takes the midpoint of corners 0 and 3 as the left-layer
        /// centre and of corners 1 and 2 as the right-layer centre. point2 and point3 are copies of
        /// those centres moved 1 along X.
        /// </summary>
        void ComputeCenterAndOffsetPoints(ref Point Corner_LeftLayer, ref Point Corner_RightLayer, ref Point point2, ref Point point3, List<Point> corners, ref double gap)
        {
            // NormalizeContourPoints zeroes the original Point objects it takes from the list, so
            // any other holder of those corner objects sees them changed. It must yield at least
            // four points, because indexes up to 3 are read next.
            NormalizeContourPoints(ref corners);
            // After ordering, corners 0 and 1 share one Z and corners 2 and 3 share another, so
            // this is the vertical spacing of the two levels. For example, corners at Z = 40 and Z
            // = 10 give a gap of 30.
            gap = Math.Abs(corners[0].Z - corners[3].Z);
            (Corner_LeftLayer) = cs_net_lib.Geo.GetCenterPoint3D(corners[0], corners[3]);
            (Corner_RightLayer) = cs_net_lib.Geo.GetCenterPoint3D(corners[1], corners[2]);

            // New Point copies keep the X shift below from moving the centre points that are
            // returned.
            point2 = new Point(Corner_LeftLayer);
            point3 = new Point(Corner_RightLayer);

            point2.X += 1;
            point3.X += 1;
        }
        /// <summary>
        /// Picks one of four collectors from the rotation string and Inputs.CbRotation, fills fresh
        /// right and left lists, then hands each list to CollectSortedPoints to produce SPRight and
        /// SPLeft.
        /// </summary>
        void SplitContourPoints(List<Point> points, ref List<Point> SPRight, ref List<Point> SPLeft, Point corner2, Point corner3, Point corner, string rotation)
        {
            List<Point> rightPoints = new List<Point>(); List<Point> leftPoints = new List<Point>();
            // The rotation argument is compared with the text that TextLookup.brc(110451) returns.
            // The same lookup selects the start branch in ComputeBeamReferencePoints.
            bool flag = rotation == TextLookup.brc(110451);
            if (flag)
            {
                if (Inputs.CbRotation != 0)
                {
                    CollectPointsAboveMidY(points, corner2, corner3, corner, ref rightPoints, ref leftPoints);
                }
                else
                {
                    CollectPointsBelowMidYAlt(points, corner2, corner3, corner, ref rightPoints, ref leftPoints);
                }
            }
            else if (Inputs.CbRotation == 0)
            {
                // When the rotation text does not match and CbRotation is 0, the zone filter is
                // used instead of a Y-sign collector.
                FilterPointsByZone(points, corner2, corner3, corner, ref rightPoints, ref leftPoints);
            }
            else
            {
                CollectPointsBelowMidY(points, corner2, corner3, corner, ref rightPoints, ref leftPoints);
            }
            // Both outputs are filled the same way after the branch, so every path ends with
            // SPRight and SPLeft set from the collected lists.
            CollectSortedPoints(ref SPRight, rightPoints);
            CollectSortedPoints(ref SPLeft, leftPoints);
        }


        /// <summary>
        /// Sets p3, p1, p2, the beam direction and a global up vector for either the beam start or
        /// the beam end, chosen by the SPEpBe text. If that text matches neither lookup, every ref
        /// argument is left as passed.
        /// </summary>
        void ComputeBeamReferencePoints(ref Point p1, ref Point p2, ref Point p3, ref Vector vector, ref Vector upVector, string SPEpBe, Beam beam, Point SPp1, Point SPp2)
        {
            if (SPEpBe == TextLookup.brc(110451))
            {
                // p3 starts at the beam start. A 10-unit segment from it along global X then
                // serves only as a direction, and p3 is replaced by the first point of the closest
                // pair between that line and the SPp1–SPp2 helper line.
                p3 = beam.StartPoint;

                var helpLine = new LineSegment(SPp1, SPp2);

                var endLine = new LineSegment(p3, new Point(p3.X + 10, p3.Y, p3.Z));

                var closestPoints = cs_net_lib.Geo.GetClosestPointsBetweenTwoLineSegments3D(
                    endLine.Point1, endLine.Point2, helpLine.Point1, helpLine.Point2, true, true);

                p3 = closestPoints[0];

                // Copies are taken, so changes to p1 and p2 do not touch the EndCornerPoints
                // array.
                p1 = new Point(EndCornerPoints[6]);
                p2 = new Point(EndCornerPoints[2]);

                // The direction points from start to end here and is reversed in the end branch,
                // so the vector always points away from the chosen end. The up vector is global Z
                // with length 1000.
                vector = new Vector(beam.EndPoint - beam.StartPoint);
                upVector = new Vector(0, 0, 1000);
                return;
            }
            // Mirrors the start branch, using the beam end point and the ExtraPoints array
            // instead.
            if (SPEpBe == TextLookup.brc(110477))
            {
                p3 = beam.EndPoint;


                var helpLine = new LineSegment(SPp1, SPp2);

                var endLine = new LineSegment(p3, new Point(p3.X + 10, p3.Y, p3.Z));

                var closestPoints = cs_net_lib.Geo.GetClosestPointsBetweenTwoLineSegments3D(
                    endLine.Point1, endLine.Point2, helpLine.Point1, helpLine.Point2, true, true);

                p3 = closestPoints[0];

                p1 = new Point(ExtraPoints[6]);
                p2 = new Point(ExtraPoints[2]);

                vector = new Vector(beam.StartPoint - beam.EndPoint);
                upVector = new Vector(0, 0, 1000);
            }
        }

        #region ordenate lists
        /// <summary>
        /// Reorders a contour into a chain: a first point, then a point at the same Z, then one
        /// above or below it with the same X and Y, then one at that point's Z. For A(1,2,10),
        /// B(1,2,0), C(4,2,10), D(4,2,0) the result is A, C, D, B. The list must be non-empty.
        /// </summary>
        void NormalizeContourPoints(ref List<Point> sp)
        {
            List<Point> retval = new List<Point>();
            bool flag = false;
            // sp[0] is kept as the anchor without any test.
            retval.Add(sp[0]);
            int num = 1;
            while (!flag)
            {
                for (int j = 1; j < sp.Count; j++)
                {
                    if (num == 1)
                    {
                        // Every point that matches in a pass is appended, not just the first one,
                        // so later passes compare against retval[1] and retval[2] wherever those
                        // landed.
                        if (Compare.EQ(retval[0].Z, sp[j].Z) && sp[j] != new Point(0.0, 0.0, 0.0))
                        {
                            retval.Add(new Point(sp[j]));
                            // Zeroing marks the point as used so later passes skip it. This also
                            // changes the caller's Point object, and any point lying at the origin
                            // is likewise treated as already used.
                            sp[j].Zero();
                        }
                    }
                    else if (num == 2)
                    {
                        // The second pass looks for the vertical partner, which has the same X and
                        // Y as the second point.
                        if (Compare.EQ(retval[1].X, sp[j].X) && Compare.EQ(retval[1].Y, sp[j].Y) && sp[j] != new Point(0.0, 0.0, 0.0))
                        {
                            retval.Add(new Point(sp[j]));
                            sp[j].Zero();
                        }
                    }
                    else if (num == 3 && Compare.EQ(retval[2].Z, sp[j].Z) && sp[j] != new Point(0.0, 0.0, 0.0))
                    {
                        retval.Add(new Point(sp[j]));
                        sp[j].Zero();
                    }
                }
                // The loop runs exactly three passes, for num values 1, 2 and 3, and then sets
                // flag.
                num++;

                if (num == 4)
                {
                    flag = true;
                }
            }
            sp = retval;
        }
        #endregion

        #region ASSIGN_DEFAULT_VALUES

        /// <summary>
        /// Fills each input that IsDefaultValue reports as unset. Inputs that are already set keep
        /// their values.
        /// </summary>
        void ApplyDefaultValues()
        {
			#region Label Left
			SetDefaultDoubleValue(ref Inputs.TxtAtDepth, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOnPlane, 0);
            SetDefaultIntValue(ref Inputs.TxtPartStartNumber, 16);
            #endregion
            #region Label Right
            SetDefaultIntValue(ref Inputs.TxtAssemblyStartNumber, 17);
            SetDefaultDoubleValue(ref Inputs.TxtBendRadius, 7);
            #endregion
            SetDefaultIntValue(ref Inputs.CbOnPlane, 0);
            SetDefaultIntValue(ref Inputs.CbRotation, 0);
            SetDefaultIntValue(ref Inputs.CbAtDepth, 0);

            // Start values are filled first, copying from the matching end value when that one is
            // set. For example, if the start is unset and the end is 80, the start becomes 80.
            SetPairedDoubleDefault(ref Inputs.TxtBoolHeightBottomStart, Inputs.TxtBoolHeightBottomEnd, 65);
            SetPairedDoubleDefault(ref Inputs.TxtBoolHeightTopStart, Inputs.TxtBoolHeightTopEnd, 65);
            SetPairedDoubleDefault(ref Inputs.TxtBoolWidthTopStart, Inputs.TxtBoolWidthTopEnd, 100);
            SetPairedDoubleDefault(ref Inputs.TxtBoolWidthBottomStart, Inputs.TxtBoolWidthBottomEnd, 100);
            SetPairedDoubleDefault(ref Inputs.TxtFlangeWidthStart, Inputs.TxtFlangeWidthEnd, 50);
            SetPairedDoubleDefault(ref Inputs.TxtBeamFlangeGapStart, Inputs.TxtBeamFlangeGapEnd, 0);
            SetPairedIntDefault(ref Inputs.CbFlangeDirectionStart, Inputs.CbFlangeDirectionEnd, 0);
            SetPairedDoubleDefault(ref Inputs.TxtFlangeHeightStart, Inputs.TxtFlangeHeightEnd, 50);

            // This second block fills the end values, which now find their start partner filled.
            // If only the start was 70, the end copies 70. If both were unset, both end at 65
            // whichever branch is taken.
            SetPairedDoubleDefault(ref Inputs.TxtBoolHeightBottomEnd, Inputs.TxtBoolHeightBottomStart, 65);
            SetPairedDoubleDefault(ref Inputs.TxtBoolHeightTopEnd, Inputs.TxtBoolHeightTopStart, 65);
            SetPairedDoubleDefault(ref Inputs.TxtBoolWidthTopEnd, Inputs.TxtBoolWidthTopStart, 100);
            SetPairedDoubleDefault(ref Inputs.TxtBoolWidthBottomEnd, Inputs.TxtBoolWidthBottomStart, 100);
            SetPairedDoubleDefault(ref Inputs.TxtFlangeWidthEnd, Inputs.TxtFlangeWidthStart, 50);
            SetPairedDoubleDefault(ref Inputs.TxtBeamFlangeGapEnd, Inputs.TxtBeamFlangeGapStart, 0);
            SetPairedIntDefault(ref Inputs.CbFlangeDirectionEnd, Inputs.CbFlangeDirectionStart, 0);
            SetPairedDoubleDefault(ref Inputs.TxtFlangeHeightEnd, Inputs.TxtFlangeHeightStart, 50);
            SetDefaultDoubleValue(ref Inputs.TxtBoltTolerance,2);


            #region ComboBoxes Bolts
            SetDefaultIntValue(ref Inputs.CbBoltStandard, 0);
            SetDefaultIntValue(ref Inputs.CbBoltType, 0);
            SetDefaultDoubleValue(ref Inputs.TxtBoltCutLength, 50);
            SetDefaultIntValue(ref Inputs.CbBoltThread, 0);
            SetDefaultDoubleValue(ref Inputs.TxtExtraLength, 0);
            SetDefaultIntValue(ref Inputs.ImgListBoltsPosition, 0);
            SetDefaultDoubleValue(ref Inputs.TxtBoltsPosDepthOff, 0);
            SetDefaultIntValue(ref Inputs.ChbWasher1, 0);
            SetDefaultIntValue(ref Inputs.ChbWasher2, 0);
            SetDefaultIntValue(ref Inputs.ChbWashers, 1);
            SetDefaultIntValue(ref Inputs.ChbNut1, 1);
            SetDefaultIntValue(ref Inputs.ChbNut2, 0);
            SetDefaultIntValue(ref Inputs.ChbBolt, 1);
            SetDefaultIntValue(ref Inputs.ImgListBoltsRotation, 0);
            SetDefaultIntValue(ref Inputs.CbBoltsVertDist, 0);
            SetDefaultDoubleValue(ref Inputs.TxtBoltsVertDistOff, 0);
            SetDefaultIntValue(ref Inputs.TxtBoltCount, 2);
            SetDefaultDoubleValue(ref Inputs.TxtBoltDistX, 20);
            #endregion

            #region Hole Options
            SetDefaultIntValue(ref Inputs.CbHoleSlotsIn, 0);
            SetDefaultIntValue(ref Inputs.CbHoleRotateSlots, 0);
            SetDefaultIntValue(ref Inputs.CbHoleType, 0);
            SetDefaultDoubleValue(ref Inputs.TxtBoltHoleSizeWidth, 0);
            SetDefaultDoubleValue(ref Inputs.TxtBoltHoleSizeHeight, 0);
            SetDefaultDoubleValue(ref Inputs.TxtFlangeHoleWidth, 0);
            SetDefaultDoubleValue(ref Inputs.TxtFlangeHoleHeight, 0);
            SetDefaultDoubleValue(ref Inputs.TxtFlangeHoleOverlap, 0);
            SetDefaultDoubleValue(ref Inputs.TxtFlangeHoleChamfer, 0);
            SetDefaultIntValue(ref Inputs.ImgListFlangeHole, 0);
            #endregion

            #region BOLT_STANDARD_#16
            SetDefaultIntValue(ref Inputs.CbBoltSize, 0);
            #endregion

            #region Right_Start_Top

            SetDefaultIntValue(ref Inputs.CbUseFromAttrStTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtAtDepthPosOffsetStTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtRotationOffsetStTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOnPlaneOffsetStTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCAtDepthPosStTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCRotatePosStTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCOnPlanePosStTR, 0);
            SetDefaultIntValue(ref Inputs.CbOrientationStartTR, 3);
            SetDefaultDoubleValue(ref Inputs.TxtOriDegStTR, 0);
            SetDefaultIntValue(ref Inputs.CbStOriginPosTopR, 0);
            SetDefaultIntValue(ref Inputs.ImgListCCStart, 0);



            #endregion




            #region Right_Start_Bottom
            SetDefaultDoubleValue(ref Inputs.TxtRotationOffsetStBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOriDegStBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOnPlaneOffsetStBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtAtDepthPosOffsetStBR, 0);
            SetDefaultIntValue(ref Inputs.CbUseFromAttrStBR, 0);
            SetDefaultIntValue(ref Inputs.CbStOriginPosBottomR, 0);
            SetDefaultIntValue(ref Inputs.CbOrientationStartBR, 3);
            SetDefaultIntValue(ref Inputs.CbCCRotatePosStBR, 0);
            SetDefaultIntValue(ref Inputs.CbCCOnPlanePosStBR, 0);
            SetDefaultIntValue(ref Inputs.CbCCAtDepthPosStBR, 0);

            #endregion


            #region Right_End_Top
            SetDefaultIntValue(ref Inputs.CbUseFromAttrEndTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtAtDepthPosOffsetEndTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtRotationOffsetEndTR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOnPlaneOffsetEndTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCAtDepthPosEndTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCRotatePosEndTR, 0);
            SetDefaultIntValue(ref Inputs.CbCCOnPlanePosEndTR, 0);
            SetDefaultIntValue(ref Inputs.CbOrientationEndTR, 3);
            SetDefaultDoubleValue(ref Inputs.TxtOriDegEndTR, 0);
            SetDefaultIntValue(ref Inputs.CbEndOriginPosTopR, 0);
            SetDefaultIntValue(ref Inputs.ImgListCCEnd, 0);




            #endregion

            #region Right_End_Bottom
            SetDefaultIntValue(ref Inputs.CbUseFromAttrEndBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtAtDepthPosOffsetEndBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtRotationOffsetEndBR, 0);
            SetDefaultDoubleValue(ref Inputs.TxtOnPlaneOffsetEndBR, 0);
            SetDefaultIntValue(ref Inputs.CbCCAtDepthPosEndBR, 0);
            SetDefaultIntValue(ref Inputs.CbCCRotatePosEndBR, 0);
            SetDefaultIntValue(ref Inputs.CbCCOnPlanePosEndBR, 0);
            SetDefaultIntValue(ref Inputs.CbOrientationEndBR, 3);
            SetDefaultDoubleValue(ref Inputs.TxtOriDegEndBR, 0);
            SetDefaultIntValue(ref Inputs.CbEndOriginPosBottomR, 0);
            SetDefaultIntValue(ref Inputs.ImgListCCEndBt, 0);
            SetDefaultIntValue(ref Inputs.ImgLCutStart, 0);
            SetDefaultIntValue(ref Inputs.ImgLCutEnd, 0);
            #endregion

            #region StartCut
            SetDefaultIntValue(ref Inputs.CbCutAtDepthPosST, 0);
            SetDefaultIntValue(ref Inputs.CbCutOnPlanePosST, 0);
            SetDefaultIntValue(ref Inputs.CbCutOriginPosST, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutADPOffST, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutHeightST, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutLengthST, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutOPOffST, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutWidthST, 0);
            #endregion
            #region StartCutSlant
            SetDefaultIntValue(ref Inputs.CbCutAtDepthPosSB, 0);
            SetDefaultIntValue(ref Inputs.CbCutOnPlanePosSB, 0);
            SetDefaultIntValue(ref Inputs.CbCutOriginPosSB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutADPOffSB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutHeightSB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutLengthSB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutOPOffSB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutWidthSB, 0);
            #endregion
            #region EndCut
            SetDefaultIntValue(ref Inputs.CbCutAtDepthPosET, 0);
            SetDefaultIntValue(ref Inputs.CbCutOnPlanePosET, 0);
            SetDefaultIntValue(ref Inputs.CbCutOriginPosET, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutADPOffET, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutHeightET, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutLengthET, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutOPOffET, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutWidthET, 0);
            #endregion
            #region EndCutSlant
            SetDefaultIntValue(ref Inputs.CbCutAtDepthPosEB, 0);
            SetDefaultIntValue(ref Inputs.CbCutOnPlanePosEB, 0);
            SetDefaultIntValue(ref Inputs.CbCutOriginPosEB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutADPOffEB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutHeightEB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutLengthEB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutOPOffEB, 0);
            SetDefaultDoubleValue(ref Inputs.TxtCutWidthEB, 0);
            #endregion
        }

        //Default Values
        void SetDefaultDoubleValue(ref double value, double defaultValue)
        {
            // IsDefaultValue decides what counts as unset, so a value it reports as unset is
            // always overwritten.
            if (IsDefaultValue(value))
                value = defaultValue;
        }
        //Default Values
        void SetDefaultIntValue(ref int value, int defaultValue)
        {
            if (IsDefaultValue(value))
                value = defaultValue;
        }

        /// <summary>
        /// When value is unset, it takes valueOther if that is set, and falls back to defaultValue
        /// only when both are unset.
        /// </summary>
        void SetPairedDoubleDefault(ref double value, double valueOther, double defaultValue)
        {
            if (IsDefaultValue(value))
                if (IsDefaultValue(valueOther))
                    value = defaultValue;
                else
                    value = valueOther;
        }
        void SetPairedIntDefault(ref int value, int valueOther, int defaultValue)
        {
            if (IsDefaultValue(value))
                if (IsDefaultValue(valueOther))
                    value = defaultValue;
                else
                    value = valueOther;
        }
        #endregion

        #region SCREW ON THE METAL PLATE PARAL0 Y


        /// <summary>
        /// Builds the end-side plate and bend component, adds the bolts, then adds the connections
        /// and cuts relative to an origin. The origin stays at (0,0,0) unless some end origin
        /// option equals 2.
        /// </summary>
        void CreateEndContourPlate(ContourPlate cp1, ContourPlate cp2, Beam beam1, Beam beam2, double height, Point cp1Dims, Point cp2Dims)
        {
            Point pointTmp;
            // The plate returned by CutBeamEnd is held only in the local cp2, because cp2 is a
            // by-value parameter. pointTmp is filled by the call and passed on to the connection
            // and cut steps.
            cp2 = CutBeamEnd(beam1, beam2, height, out pointTmp);

            Point eP2 = new Point(cp1Dims);

            // The centre-line points come back in an ArrayList, so each one is cast to Point where
            // it is used.
            ArrayList originalPoints = beam1.GetCenterLine(false);

            // The bend component must exist before bolts are placed, because
            // InsertEndBoltGroupAndHoles reads the bentPlate field it leaves behind.
            CreateBendComponent(beam1, height, cp2, cp1, true, 1);
            InsertEndBoltGroupAndHoles(cp2, beam2, bentPlate);

            Point origin = new Point();

            // The value 2 in any of the end top, end bottom or both end-cut origin options asks
            // for the origin where the beam1 centre line, running from point 1 toward point 0,
            // meets beam2's plane.
            if (Inputs.CbEndOriginPosTopR == 2 || Inputs.CbEndOriginPosBottomR == 2 || Inputs.CbCutOriginPosET == 2 || Inputs.CbCutOriginPosEB == 2)
            {
                var helpLine = new LineSegment((Point)originalPoints[1], (Point)originalPoints[0]);
                IntersectLineWithBeamPlane(beam2, (Point)originalPoints[1], helpLine, ref origin);
            }

            // Connections are inserted before the cuts, and both steps receive the same points and
            // origin.
            InsertEndConnections(cp1Dims, cp2Dims, eP2, pointTmp, beam2, originalPoints, origin);
            ApplyEndCuts(cp1Dims, cp2Dims, eP2, pointTmp, beam2, originalPoints, origin);
        }

        /// <summary>
        /// Mirrors CreateEndContourPlate for the start. It uses CreateFlangePlate, reverses the
        /// cp1/cp2 order and flag in the bend call, and runs the helper line from point 0 toward
        /// point 1.
        /// </summary>
        void CreateStartContourPlate(ContourPlate cp1, ContourPlate cp2, Beam beam1, Beam beam2, double height, Point cp1Dims, Point cp2Dims)
        {
            Point pointTmp;
            // As on the end side, the new plate is held only in the local cp1, and pointTmp is set
            // by the call.
            cp1 = CreateFlangePlate(beam1, beam2, height, out pointTmp);

            Point CP1O = new Point(cp2Dims);

            ArrayList originalPoints = beam1.GetCenterLine(false);

            // The bend component is created before the bolts, because InsertStartBoltGroupAndHoles
            // receives the bentPlate field.
            CreateBendComponent(beam1, height, cp1, cp2, true, 0);
            InsertStartBoltGroupAndHoles(cp1, beam2, bentPlate);

            Point origin = new Point();

            // The origin is only computed when one of the start or start-cut origin options is 2.
            // Otherwise it stays at (0,0,0).
            if (Inputs.CbStOriginPosTopR == 2 || Inputs.CbStOriginPosBottomR == 2 || Inputs.CbCutOriginPosST == 2 || Inputs.CbCutOriginPosSB == 2)
            {
                var helpLine = new LineSegment((Point)originalPoints[0], (Point)originalPoints[1]);
                IntersectLineWithBeamPlane(beam2, (Point)originalPoints[0], helpLine, ref origin);
            }

            InsertStartConnections(cp1Dims, cp2Dims, pointTmp, CP1O, beam2, originalPoints, origin);
            ApplyStartCuts(cp1Dims, cp2Dims, pointTmp, CP1O, beam2, originalPoints, origin);
        }

        /// <summary>
        /// Chooses which end of beam2 to connect by projecting beam2's start and end points onto
        /// beam1's centre line and comparing their distances. For example, distances of 100 and
        /// 2000 lead to the start path.
        /// </summary>
        void CreateContourPlatesForBeam(Beam beam1, Beam beam2, double height, Point cp1Dims, Point cp2Dims)
        {
            ContourPlate cut1 = new ContourPlate();
            ContourPlate cut2 = new ContourPlate();

            Beam mainBeam = beam1;
            var originalPoints = beam1.GetCenterLine(true);
            // The centre line here is read with GetCenterLine(true), while the plate builders read
            // it with false.
            Point projection = cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(beam2.StartPoint, (Point)originalPoints[0], (Point)originalPoints[1], false);
            Point projection1 = cs_net_lib.Geo.GetClosestPointBetweenPointAndLineSegment3D(beam2.EndPoint, (Point)originalPoints[0], (Point)originalPoints[1], false);
            double dist1 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(projection, beam2.StartPoint);
            double dist2 = cs_net_lib.Geo.GetDistanceBeetveenTwoPoints3D(projection1, beam2.EndPoint);

            // A tie goes to the start path. Note the argument swap: beam2 is passed in the beam1
            // slot and beam1 in the beam2 slot.
            if (Compare.LE(dist1, dist2))
            {
                CreateStartContourPlate(cut1, cut2, beam2, mainBeam, height, cp1Dims, cp2Dims);
                return;
            }

            // This is reached only when beam2's end point lies strictly closer to beam1's centre
            // line than its start point.
            CreateEndContourPlate(cut1, cut2, beam2, mainBeam, height, cp1Dims, cp2Dims);
        }



        #endregion
    }
}
