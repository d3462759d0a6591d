/*
 * Turns the plugin's Inputs into Tekla bolt settings and cuts flange holes in a bent plate. Most
 * members are small lookups that map an integer form index or checkbox value in Inputs to a Tekla
 * enum, a bolt standard string, a diameter, an offset or a flag. Unlisted values fall back to a
 * default. CalculateCutPoints reads the face points of a beam's fitted solid and returns midpoints
 * of the point pairs nearest to two given points. CutStartFlangeHoles cuts one rectangular or
 * rounded hole per point into a BentPlate, and the profile helpers read width and thickness
 * parameters from the Tekla catalog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using cs_net_lib;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;


namespace PrivaTra
{
    public partial class TeklaModelPlugin : PluginBase
    {
        /// <summary>
        ///     Creates a ContourPlate to cut the selected BentPlate
        /// </summary>
        /// <param name="alPoints">
        ///     The array list with columns flanges faces points for cutting contour plate position
        /// </param>
        /// <param name="ptsToUse">
        ///     The points to use depending on the rotation
        /// </param>
        /// <param name="bentPlate">
        ///     The BentPlate to cut
        /// </param>
        private void CutStartFlangeHoles(ArrayList alPoints, List<Point> ptsToUse,
            BentPlate bentPlate)
        {
            // Each point in alPoints yields one separate cut, so N points give N boolean cuts on
            // the same bent plate; an empty list cuts nothing.
            foreach (Point point in alPoints)
            {
                // A copy is taken so the left edge can be moved without changing the original
                // point, which is still needed for the right edge.
                Point tmpPoint = new Point(point);

                // Finds the point on the segment between ptsToUse[1] and ptsToUse[2] nearest to
                // this point, so ptsToUse must hold at least three points.
                Point pointToProjectionOnLine = Geo.GetClosestPointBetweenPointAndLineSegment3D(tmpPoint,
                    ptsToUse[1], ptsToUse[2], false);
                // The distance is measured in 2D only, so any Z difference between the point and
                // the segment does not widen the hole.
                double distance = Geo.GetDistanceBeetveenTwoPoints2D(tmpPoint, pointToProjectionOnLine);
                // Moves the left edge back past the segment by the overlap; for example a point 12
                // from the segment with an overlap of 3 gets its left edge 15 to the left in X.
                tmpPoint.X -= (distance + Inputs.TxtFlangeHoleOverlap);

                // The right edge is measured from the original point, not from the shifted left
                // edge, so the total hole width is the flange hole width plus the distance plus
                // the overlap.
                Point pointT2DIST = new Point(point);
                pointT2DIST.X += Inputs.TxtFlangeHoleWidth;

                // The four corners split the hole height evenly above and below the point's Y;
                // with a height of 40, the corners sit 20 above and 20 below.
                Point point1 = new Point(tmpPoint);
                point1.Y += Inputs.TxtFlangeHoleHeight/2;

                Point point2 = new Point(tmpPoint);
                point2.Y -= Inputs.TxtFlangeHoleHeight/2;

                Point point3 = new Point(pointT2DIST);
                point3.Y += Inputs.TxtFlangeHoleHeight/2;

                Point point4 = new Point(pointT2DIST);
                point4.Y -= Inputs.TxtFlangeHoleHeight/2;

                // The contour is filled only for ImgListFlangeHole values 1 and 2; any other value
                // adds no contour points.
                ContourPlate contourPlate = new ContourPlate();

                // Corners are added in the order 1, 2, 4, 3, so the contour runs top-left,
                // bottom-left, bottom-right, top-right around the rectangle instead of crossing
                // itself.
                if (Inputs.ImgListFlangeHole == 1)
                {
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point1, null));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point2, null));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point4, null));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point3, null));
                }
                else if (Inputs.ImgListFlangeHole == 2)
                {
                    // Every corner gets the same rounding chamfer, whose size is the flange hole
                    // chamfer input.
                    Chamfer chamfer = new Chamfer();
                    chamfer.X = Inputs.TxtFlangeHoleChamfer;
                    chamfer.Type = Chamfer.ChamferTypeEnum.CHAMFER_ROUNDING;

                    // Each corner is pushed outward in both X and Y by the chamfer size, so the
                    // rounded hole still covers the rectangle; with a chamfer of 5 the hole grows
                    // by 10 in each direction.
                    point1.X = point1.X - Inputs.TxtFlangeHoleChamfer;
                    point1.Y = point1.Y + Inputs.TxtFlangeHoleChamfer;

                    point2.X = point2.X - Inputs.TxtFlangeHoleChamfer;
                    point2.Y = point2.Y - Inputs.TxtFlangeHoleChamfer;

                    point3.X = point3.X + Inputs.TxtFlangeHoleChamfer;
                    point3.Y = point3.Y + Inputs.TxtFlangeHoleChamfer;

                    point4.X = point4.X + Inputs.TxtFlangeHoleChamfer;
                    point4.Y = point4.Y - Inputs.TxtFlangeHoleChamfer;

                    // Same corner order as the rectangular case, with the rounding chamfer on
                    // every corner.
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point1, chamfer));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point2, chamfer));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point4, chamfer));
                    contourPlate.Contour.AddContourPoint(new ContourPoint(point3, chamfer));
                }

                // The cutting plate's thickness comes from the plateThickness2 field; a comma
                // decimal separator is swapped for a dot so the profile string is read correctly
                // under cultures that format decimals with a comma.
                contourPlate.Profile.ProfileString = "PL" +
                                                     plateThickness2.ToString().Replace(',', '.');
                // Middle depth centres the cutting plate on its contour plane, so the cut extends
                // half the thickness to each side.
                contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
                contourPlate.Class = "2";

                // The cutting plate must be inserted before the BooleanPart so that it exists in
                // the model as the operative part.
                contourPlate.Insert();

                // The BooleanPart, with the bent plate as father and the contour plate as
                // operative part, applies the cut to the bent plate.
                BooleanPart booleanPart = new BooleanPart();
                booleanPart.Father = bentPlate;
                booleanPart.OperativePart = contourPlate;
                booleanPart.Insert();

                // Removes the cutting plate once the boolean is inserted, leaving only the cut on
                // the bent plate.
                contourPlate.Delete();
            }
        }


        /// <summary>
        ///     Checks if the bolts are selected to be created
        /// </summary>
        /// <returns>If is true creates bolts</returns>
        private bool HasBolts()
        {
            bool createBolts = false;

            // Any non-zero checkbox value counts as selected, not just 1.
            if (Inputs.ChbBolt != 0)
            {
                createBolts = true;
            }

            return createBolts;
        }

        /// <summary>
        ///     Gets the in the main form setted the cut length
        /// </summary>
        /// <returns>The cut length</returns>
        private double GetBoltCutLength()
        {
            double cutLenth = 0;

            // A negative cut length input is replaced by 100; zero and positive values pass
            // through unchanged.
            if (Compare.LT(Inputs.TxtBoltCutLength, 0))
            {
                cutLenth = 100;
            }
            else
            {
                cutLenth = Inputs.TxtBoltCutLength;
            }

            return cutLenth;
        }

        /// <summary>
        ///     Checks the position that the user wants and adds the bolts positions
        /// </summary>
        /// <param name="pts">The points to check</param>
        /// <returns>The new points depending on the position selected</returns>
        private List<Point> GetBoltPositions(List<Point> pts)
        {
            // Expects pts to hold at least four points; each handled position returns exactly two
            // bolt points.
            List<Point> newPointsToCreateBolts = new List<Point>();

            switch (Inputs.ImgListBoltsPosition)
            {
                // Positions 0 and 2 place the bolts midway between points 0 and 1 and between
                // points 2 and 3.
                case 0:
                case 2:
                    newPointsToCreateBolts.Add(Geo.GetCenterPoint3D(pts[0], pts[1]));
                    newPointsToCreateBolts.Add(Geo.GetCenterPoint3D(pts[2], pts[3]));
                    break;
                // Position 1 uses the outer points 0 and 3 directly.
                case 1:
                    newPointsToCreateBolts.Add(pts[0]);
                    newPointsToCreateBolts.Add(pts[3]);
                    break;
                // Position 3 uses the inner points 1 and 2; any other position value leaves the
                // list empty.
                case 3:
                    newPointsToCreateBolts.Add(pts[1]);
                    newPointsToCreateBolts.Add(pts[2]);
                    break;
            }

            return newPointsToCreateBolts;
        }

        /// <summary>
        ///     Gets the check box slots state for the current bolt rotation
        /// </summary>
        /// <returns>
        ///     TRUE if check box slots IN is 3 or 4 and bolt rotation is 0 or 1,
        ///     or if check box slots IN is 2 or 4 and bolt rotation is 2
        /// </returns>
        private bool HasInnerSlots()
        {
            bool cbChecked = false;

            // Rotations 0 and 1 treat slot values 3 and 4 as inner slots, while rotation 2 uses 2
            // and 4, so values 2 and 3 swap meaning between rotations and value 4 always yields
            // slots.
            if (Inputs.ImgListBoltsRotation == 0 || Inputs.ImgListBoltsRotation == 1)
            {
                if (Inputs.CbHoleSlotsIn == 3 || Inputs.CbHoleSlotsIn == 4)
                {
                    cbChecked = true;
                }
            }
            else if (Inputs.ImgListBoltsRotation == 2)
            {
                // Any rotation other than 0, 1 or 2 returns false.
                if (Inputs.CbHoleSlotsIn == 2)
                {
                    cbChecked = true;
                }
                else if (Inputs.CbHoleSlotsIn == 4)
                {
                    cbChecked = true;
                }
            }

            return cbChecked;
        }

        /// <summary>
        ///     Gets the check box slots state for the current bolt rotation
        /// </summary>
        /// <returns>
        ///     TRUE if check box slots IN is 2 or 4 and bolt rotation is 0 or 1,
        ///     or if check box slots IN is 3 or 4 and bolt rotation is 2
        /// </returns>
        private bool HasOuterSlots()
        {
            bool cbChecked = false;

            // This is the mirror of HasInnerSlots: rotations 0 and 1 use values 2 and 4 here,
            // rotation 2 uses 3 and 4, so value 4 makes both inner and outer slots true.
            if (Inputs.ImgListBoltsRotation == 0 || Inputs.ImgListBoltsRotation == 1)
            {
                if (Inputs.CbHoleSlotsIn == 2 || Inputs.CbHoleSlotsIn == 4)
                {
                    cbChecked = true;
                }
            }
            else if (Inputs.ImgListBoltsRotation == 2)
            {
                if (Inputs.CbHoleSlotsIn == 3)
                {
                    cbChecked = true;
                }
                else if (Inputs.CbHoleSlotsIn == 4)
                {
                    cbChecked = true;
                }
            }

            return cbChecked;
        }

        /// <summary>
        ///     Gets the selected bolt hole type
        /// </summary>
        /// <returns>BoltHoleTypeEnum</returns>
        private BoltGroup.BoltHoleTypeEnum GetBoltHoleType()
        {
            // Index 2 and any unlisted value give an oversized hole; indexes 0 and 1 both give a
            // slotted hole.
            BoltGroup.BoltHoleTypeEnum boltHoleTypeEnum = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED;

            switch (Inputs.CbHoleType)
            {
                case 0:
                    boltHoleTypeEnum = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_SLOTTED;
                    break;
                case 1:
                    boltHoleTypeEnum = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_SLOTTED;
                    break;
                case 2:
                    boltHoleTypeEnum = BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED;
                    break;
            }

            return boltHoleTypeEnum;
        }

        /// <summary>
        ///     Gets the flange direction enum start
        /// </summary>
        /// <returns>RotationEnum</returns>
        private Position.RotationEnum GetFlangeRotationStart()
        {
            Position.RotationEnum rotationEnum = Position.RotationEnum.FRONT;

            // Direction values 0 and 2 resolve to the same result, BACK for bolt rotations 0 and 1
            // and FRONT for rotation 2; value 1 gives the opposite.
            if (Inputs.CbFlangeDirectionStart != 2)
            {
                if (Inputs.CbFlangeDirectionStart == 0)
                {
                    // Bolt rotation 2 flips the face, so changing rotation from 0 to 2 with
                    // direction 0 moves the flange from BACK to FRONT.
                    switch (Inputs.ImgListBoltsRotation)
                    {
                        case 0:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        case 1:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        case 2:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        // Unlisted bolt rotations behave like rotations 0 and 1.
                        default:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                    }
                }
                else
                {
                    switch (Inputs.ImgListBoltsRotation)
                    {
                        case 0:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        case 1:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        case 2:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        default:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                    }
                }
            }
            else
            {
                switch (Inputs.ImgListBoltsRotation)
                {
                    case 0:
                        rotationEnum = Position.RotationEnum.BACK;
                        break;
                    case 1:
                        rotationEnum = Position.RotationEnum.BACK;
                        break;
                    case 2:
                        rotationEnum = Position.RotationEnum.FRONT;
                        break;
                    default:
                        rotationEnum = Position.RotationEnum.BACK;
                        break;
                }
            }

            return rotationEnum;
        }

        /// <summary>
        ///     Gets the flange direction enum  end
        /// </summary>
        /// <returns>RotationEnum</returns>
        private Position.RotationEnum GetFlangeRotationEnd()
        {
            Position.RotationEnum rotationEnum = Position.RotationEnum.FRONT;

            // The end flange is the reverse of the start for each input: direction 0 or 2 gives
            // FRONT for rotations 0 and 1 and BACK for rotation 2, and direction 1 gives the
            // opposite, so start and end face opposite ways for the same settings.
            if (Inputs.CbFlangeDirectionEnd != 2)
            {
                if (Inputs.CbFlangeDirectionEnd == 0)
                {
                    switch (Inputs.ImgListBoltsRotation)
                    {
                        case 0:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        case 1:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        case 2:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        default:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                    }
                }
                else
                {
                    switch (Inputs.ImgListBoltsRotation)
                    {
                        case 0:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        case 1:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                        case 2:
                            rotationEnum = Position.RotationEnum.FRONT;
                            break;
                        default:
                            rotationEnum = Position.RotationEnum.BACK;
                            break;
                    }
                }
            }
            else
            {
                switch (Inputs.ImgListBoltsRotation)
                {
                    case 0:
                        rotationEnum = Position.RotationEnum.FRONT;
                        break;
                    case 1:
                        rotationEnum = Position.RotationEnum.FRONT;
                        break;
                    case 2:
                        rotationEnum = Position.RotationEnum.BACK;
                        break;
                    default:
                        rotationEnum = Position.RotationEnum.FRONT;
                        break;
                }
            }

            return rotationEnum;
        }

        /// <summary>
        ///     Gets the bolt size for the selected standard
        /// </summary>
        /// <returns>Bolt size</returns>
        private double GetBoltDiameter()
        {
            double boltSz = 0;

            // Maps the size index to a diameter; indexes 0 and 2 and unlisted values all give 16.
            switch (Inputs.CbBoltSize)
            {
                case 0:
                    boltSz = 16;
                    break;
                case 1:
                    boltSz = 12;
                    break;
                case 2:
                    boltSz = 16;
                    break;
                case 3:
                    boltSz = 20;
                    break;
                case 4:
                    boltSz = 22;
                    break;
                case 5:
                    boltSz = 24;
                    break;
                case 6:
                    boltSz = 27;
                    break;
                case 7:
                    boltSz = 30;
                    break;
                case 8:
                    boltSz = 36;
                    break;
                default:
                    boltSz = 16;
                    break;
            }

            return boltSz;
        }

        /// <summary>
        ///     Setup the BoltsVertDistOff if selected
        /// </summary>
        /// <param name="bolt">The bolt</param>
        /// <returns>New Offset</returns>
        private Offset GetBoltOffset(BoltArray bolt)
        {
            Offset offsetBoltsVertDist = new Offset();

            // Values 0 and 2 centre the bolt row along the line between FirstPosition and
            // SecondPosition, then add the user offset.
            switch (Inputs.CbBoltsVertDist)
            {
                case 0:
                case 2:
                    // Only the first X spacing is read, and the row length is taken as that
                    // spacing times the spacing count, so uneven spacings are treated as equal to
                    // the first.
                    int distCount0 = bolt.GetBoltDistXCount();
                    double xDist0 = bolt.GetBoltDistX(0);
                    double distLine =
                        Geo.GetDistanceBeetveenTwoPoints3D(bolt.FirstPosition, bolt.SecondPosition);

                    // Half the free length along the line plus the offset; for example a 300 line
                    // with two spacings of 80 gives 150 - 80 = 70, plus the offset.
                    offsetBoltsVertDist.Dx = (distLine/2) - ((xDist0*distCount0)/2) +
                                             Inputs.TxtBoltsVertDistOff;
                    break;
                case 1:
                    // Value 1 uses the user offset as the whole X offset.
                    offsetBoltsVertDist.Dx = Inputs.TxtBoltsVertDistOff;
                    break;
                case 3:
                    int distCount = bolt.GetBoltDistXCount();
                    double xDist = bolt.GetBoltDistX(0);
                    double dist = Geo.GetDistanceBeetveenTwoPoints3D(bolt.FirstPosition, bolt.SecondPosition);

                    // Value 3 shifts by the full free length minus the offset; with the same 300
                    // line and two spacings of 80 this gives (150 - 80) * 2 = 140, minus the
                    // offset.
                    offsetBoltsVertDist.Dx = (((dist/2) - ((xDist*distCount)/2))*2) +
                                             Inputs.TxtBoltsVertDistOff*-1;
                    break;
                default:
                    // Unlisted values give a zero X offset; the other Offset fields are never set
                    // here.
                    offsetBoltsVertDist.Dx = 0;
                    break;
            }

            return offsetBoltsVertDist;
        }

        /// <summary>
        ///     Gets the selected bolt standard
        /// </summary>
        /// <returns>Bolt standard</returns>
        private string GetBoltStandard()
        {
            string boltStd = string.Empty;

            // Index 0 and unlisted values give "HV"; the others give the strength class strings
            // shown.
            switch (Inputs.CbBoltStandard)
            {
                case 0:
                    boltStd = "HV";
                    break;
                case 1:
                    boltStd = "4.6";
                    break;
                case 2:
                    boltStd = "5.6";
                    break;
                case 3:
                    boltStd = "6.8";
                    break;
                case 4:
                    boltStd = "8.8";
                    break;
                case 5:
                    boltStd = "10.9";
                    break;
                case 6:
                    boltStd = "12.9";
                    break;
                default:
                    boltStd = "HV";
                    break;
            }

            return boltStd;
        }

        /// <summary>
        ///     Bolt thread location
        /// </summary>
        /// <returns>BoltThreadInMaterialEnum</returns>
        private BoltGroup.BoltThreadInMaterialEnum GetThreadInMaterial()
        {
            BoltGroup.BoltThreadInMaterialEnum boltThread = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;

            // Only index 1 puts the thread in the material; indexes 0, 2 and any other value keep
            // it out.
            switch (Inputs.CbBoltThread)
            {
                case 0:
                    boltThread = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_NO;
                    break;
                case 1:
                    boltThread = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;
                    break;
                case 2:
                    boltThread = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_NO;
                    break;
                default:
                    boltThread = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_NO;
                    break;
            }

            return boltThread;
        }

        /// <summary>
        ///     Bolt type
        /// </summary>
        private BoltGroup.BoltTypeEnum GetBoltType()
        {
            BoltGroup.BoltTypeEnum boltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;

            // Only index 2 makes a workshop bolt; every other index, listed or not, gives a site
            // bolt.
            switch (Inputs.CbBoltType)
            {
                case 0:
                    boltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;
                    break;
                case 1:
                    boltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;
                    break;
                case 2:
                    boltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_WORKSHOP;
                    break;
                default:
                    boltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE;
                    break;
            }

            return boltType;
        }

        /// <summary>
        ///     Checks to see if nut 1 is to be created
        /// </summary>
        /// <returns>If is true creates nut</returns>
        private bool HasNut1()
        {
            bool nut1 = false;

            // Any non-zero checkbox value counts as selected.
            if (Inputs.ChbNut1 != 0)
            {
                nut1 = true;
            }

            return nut1;
        }

        /// <summary>
        ///     Checks to see if nut 2 is to be created
        /// </summary>
        /// <returns>If is true creates nut</returns>
        private bool HasNut2()
        {
            bool nut2 = false;

            // Any non-zero checkbox value counts as selected.
            if (Inputs.ChbNut2 != 0)
            {
                nut2 = true;
            }

            return nut2;
        }

        /// <summary>
        ///     Slot rotation value
        /// </summary>
        private BoltGroup.BoltRotateSlotsEnum GetRotateSlots()
        {
            BoltGroup.BoltRotateSlotsEnum rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_ODD;

            // Index 1 gives odd and index 2 gives even slot rotation; 0, 3 and unlisted values
            // give parallel slots.
            switch (Inputs.CbHoleRotateSlots)
            {
                case 0:
                    rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL;
                    break;
                case 1:
                    rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_ODD;
                    break;
                case 2:
                    rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_EVEN;
                    break;
                case 3:
                    rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL;
                    break;
                default:
                    rotateSlots = BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL;
                    break;
            }

            return rotateSlots;
        }

        /// <summary>
        ///     Checks to see if washer1 is to be created
        /// </summary>
        /// <returns>If is true creates washer</returns>
        private bool HasWasher1()
        {
            bool washer1 = false;

            // Any non-zero checkbox value counts as selected.
            if (Inputs.ChbWasher1 != 0)
            {
                washer1 = true;
            }

            return washer1;
        }

        /// <summary>
        ///     Checks to see if washer2 is to be created
        /// </summary>
        /// <returns>If is true creates washer</returns>
        private bool HasWasher2()
        {
            bool washer2 = false;

            // Any non-zero checkbox value counts as selected.
            if (Inputs.ChbWasher2 != 0)
            {
                washer2 = true;
            }

            return washer2;
        }

        /// <summary>
        ///     Checks to see if washers are to be created
        /// </summary>
        /// <returns>If is true creates washers</returns>
        private bool HasWashers()
        {
            bool washers = false;

            // Any non-zero checkbox value counts as selected.
            if (Inputs.ChbWashers != 0)
            {
                washers = true;
            }

            return washers;
        }

        /// <summary>
        ///     Gets the size of the permanent width of the selected profile
        /// </summary>
        /// <param name="profile">The profile to use</param>
        /// <returns>The size of the permanent width</returns>
        private double GetProfileDimension(string profile)
        {
            // The width comes from parameter B if present; otherwise it is H plus HBT, and 0 if
            // the profile is found in neither catalog.
            double profileRollSize = 0;
            double height = 0;
            double hbtWeb = 0;

            ParametricProfileItem parametric = new ParametricProfileItem();

            // Parametric profiles are tried first, and the library catalog is searched only when
            // the profile string does not select a parametric item.
            if (parametric.Select(profile))
            {
                foreach (ProfileItemParameter pip in parametric.aProfileItemParameters)
                {
                    switch (pip.Symbol)
                    {
                        case "B":
                            profileRollSize = pip.Value;
                            break;
                        case "H":
                            height = pip.Value;
                            break;
                        case "HBT":
                            hbtWeb = pip.Value;
                            break;
                    }
                }
            }
            else
            {
                LibraryProfileItem library = new LibraryProfileItem();

                if (library.Select(profile))
                {
                    foreach (ProfileItemParameter param in library.aProfileItemParameters)
                    {
                        switch (param.Symbol)
                        {
                            case "B":
                                profileRollSize = param.Value;
                                break;
                            case "H":
                                height = param.Value;
                                break;
                            case "HBT":
                                hbtWeb = param.Value;
                                break;
                        }
                    }
                }
            }

            // A zero B is taken as missing, so the width falls back to H plus HBT; for example H
            // 200 and HBT 10 give 210, and if all three are absent the result stays 0.
            if (profileRollSize == 0)
            {
                profileRollSize = height + hbtWeb;
            }

            return profileRollSize;
        }

        /// <summary>
        ///     Gets the thicknes of the profile selected
        /// </summary>
        /// <param name="profile">The selected profile</param>
        /// <returns>The thickness of the profile</returns>
        private double GetProfileThickness(string profile)
        {
            // Reads parameter "s", checking the parametric catalog first and the library second; a
            // profile without "s" or not in either catalog gives 0.
            double tckness = 0;

            ParametricProfileItem parametric = new ParametricProfileItem();

            if (parametric.Select(profile))
            {
                foreach (ProfileItemParameter pip in parametric.aProfileItemParameters)
                {
                    if (pip.Symbol == "s")
                    {
                        tckness = pip.Value;
                    }
                }
            }
            else
            {
                LibraryProfileItem library = new LibraryProfileItem();

                if (library.Select(profile))
                {
                    foreach (ProfileItemParameter param in library.aProfileItemParameters)
                    {
                        if (param.Symbol == "s")
                        {
                            tckness = param.Value;
                        }
                    }
                }
            }

            return tckness;
        }

        /// <summary>
        ///     Gets the beam flange faces points
        /// </summary>
        /// <param name="bmColm">The selected beam</param>
        /// <param name="bmBeam">The point to find the first pair of closest face points to</param>
        /// <param name="bmProf">The point to find the second pair of closest face points to</param>
        /// <param name="boltsRotation">The bolts rotation that selects the plane coordinate system</param>
        /// <returns>The center points of both pairs and the center point between them</returns>
        private List<Point> CalculateCutPoints(Beam bmColm, Point bmBeam, Point bmProf,
            int boltsRotation)
        {
            List<Point> points = new List<Point>();

            List<Point> solidPoints = new List<Point>();

            // Gathers the face points of the beam's fitted solid into one flat list so both
            // nearest-point searches scan the same set.
            List<List<Point>> checkSolid = Intersect.GetPartFacesPoints(bmColm, Solid.SolidCreationTypeEnum.FITTED);

            foreach (List<Point> list in checkSolid)
            {
                foreach (Point point in list)
                {
                    solidPoints.Add(point);
                }
            }

            // Distinct removes repeated corners shared by adjacent faces, as judged by Point
            // equality, so the second-nearest search is less likely to return the same corner
            // again.
            List<Point> selectedClosestPoints = solidPoints.Distinct().ToList<Point>();

            double distance = 0;
            // The 1000 start value caps the search: a point farther than 1000 from the reference
            // is never picked, and if none is closer the result stays at the default origin point.
            double closestDistance1 = 1000;
            double closestDistance2 = 1000;
            Point point1 = new Point();
            Point point2 = new Point();

            // First pass takes the face point nearest to bmBeam.
            for (int i = 0; i < selectedClosestPoints.Count; i++)
            {
                distance = Geo.GetDistanceBeetveenTwoPoints3D(bmBeam, selectedClosestPoints[i]);

                if (Compare.LT(distance, closestDistance1))
                {
                    closestDistance1 = distance;
                    point1 = selectedClosestPoints[i];
                }
            }

            // Second pass takes the nearest point to bmBeam that differs from point1, giving the
            // second-nearest corner; it needs the first pass to finish because it compares against
            // point1.
            for (int i = 0; i < selectedClosestPoints.Count; i++)
            {
                distance = Geo.GetDistanceBeetveenTwoPoints3D(bmBeam, selectedClosestPoints[i]);

                if (Compare.LT(distance, closestDistance2))
                {
                    if (selectedClosestPoints[i] != point1)
                    {
                        closestDistance2 = distance;
                        point2 = selectedClosestPoints[i];
                    }
                }
            }

            // The limits are reset so the search around bmProf starts fresh, repeating the same
            // two passes to get pp1 and pp2.
            closestDistance1 = 1000;
            closestDistance2 = 1000;
            Point pp1 = new Point();
            Point pp2 = new Point();

            for (int i = 0; i < selectedClosestPoints.Count; i++)
            {
                distance = Geo.GetDistanceBeetveenTwoPoints3D(bmProf, selectedClosestPoints[i]);

                if (Compare.LT(distance, closestDistance1))
                {
                    closestDistance1 = distance;
                    pp1 = selectedClosestPoints[i];
                }
            }

            for (int i = 0; i < selectedClosestPoints.Count; i++)
            {
                distance = Geo.GetDistanceBeetveenTwoPoints3D(bmProf, selectedClosestPoints[i]);

                if (Compare.LT(distance, closestDistance2))
                {
                    if (selectedClosestPoints[i] != pp1)
                    {
                        closestDistance2 = distance;
                        pp2 = selectedClosestPoints[i];
                    }
                }
            }

            // The four nearest points are registered with the SetPlane block before Begin, and the
            // results are added with AddList, so all seven points are handled by the same block
            // until End.
            SetPlane flangeFacesPlane = new SetPlane(new Model());
            flangeFacesPlane.AddPoints(new[] {point1, point2, pp1, pp2});

            // Rotation 1 uses a coordinate system built from BasePoints and rotation 2 from
            // PlanePoints; any other rotation calls no Begin, so the points keep the current
            // plane.
            if (boltsRotation == 1)
            {
                flangeFacesPlane.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]),
                    new Vector(BasePoints[2] - BasePoints[0])));
            }
            else if (boltsRotation == 2)
            {
                flangeFacesPlane.Begin(new CoordinateSystem(PlanePoints[0], new Vector(PlanePoints[1] - PlanePoints[0]),
                    new Vector(PlanePoints[2] - PlanePoints[0])));
            }


            // Z is aligned while the SetPlane block is active, so each pair's second point shares
            // the first point's Z in that plane before the midpoints are taken.
            point2.Z = point1.Z;
            pp2.Z = pp1.Z;


            // Each pair's midpoint lies between two corners on the face; the third point is the
            // centre between both midpoints.
            Point midPoint1 = Geo.GetCenterPoint3D(point1, point2);
            Point midPoint2 = Geo.GetCenterPoint3D(pp1, pp2);

            Point midPoint = Geo.GetCenterPoint3D(midPoint1, midPoint2);

            // The returned order is fixed: index 0 is the bmBeam pair midpoint, index 1 the bmProf
            // pair midpoint, index 2 their centre.
            points.Add(midPoint1);
            points.Add(midPoint2);
            points.Add(midPoint);

            flangeFacesPlane.AddList(points);

            // End closes the plane block opened above, so it runs after the results are added and
            // before they are returned.
            flangeFacesPlane.End();

            return points;
        }
    }
}
