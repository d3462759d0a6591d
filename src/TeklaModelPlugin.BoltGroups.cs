/*
 * Places connection components, bolt groups and flange cut-outs for a plugin that works on a beam
 * and a bent main plate, and builds a point list for an arc. The Apply*Connection methods copy the
 * start and end points, optionally shift them with OffsetConnectionPoints, then call
 * InsertComponentAtPoint once per component that the layout in options[0] asks for. The
 * Insert*BoltGroupAndHoles methods read a contour plate's corners and begin a local plane on them.
 * They then create and insert a BoltArray from the Inputs values, re-read the bolt positions and
 * pass them to a hole cutter such as CutEndFlangeHoles, which subtracts helper plates from the
 * main plate. Inputs, PlateThickness and plateThickness2 are class state shared by these steps.
 */
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using cs_net_lib;

namespace PrivaTra {
    public partial class TeklaModelPlugin : PluginBase {
        /// <summary>
        /// Returns pPoint1 followed by points derived from a second point placed 1000 units away
        /// along an axis chosen by i. With a positive effective angle the list has four points:
        /// pPoint1, the rotated point, the axis point and a reference point. Otherwise it has two:
        /// pPoint1 and the axis point. Example: i = 3, angle = 90, zero360 false puts the axis
        /// point 1000 along +X from pPoint1, and the rotated point comes from RotatePointAround.
        /// </summary>
        private List<Point> BuildArcPoints(Point pPoint1, Point pPoint2, int i, double angle, bool zero360) {
            Point sndPoint = new Point(pPoint1);
            // With zero360 the Y direction is mirrored, so 5 becomes 6 and 6 becomes 5, together
            // with the angle being taken as 360 - angle below. The swap does not affect the
            // vector2 choice, which looks only at 1 and 2.
            if (zero360) {
              if (i == 5) {
                i = 6;
              } else if (i == 6) {
                i = 5;
              };
            };
            // 1 and 2 move along +Z and -Z, 3 and 4 along +X and -X, 5 and 6 along +Y and -Y; any
            // other i leaves sndPoint equal to pPoint1.
            switch (i) {
                case 1:
                sndPoint.Z += 1000;
                break;
                case 2:
                sndPoint.Z -= 1000;
                break;
                case 3:
                sndPoint.X += 1000;
                break;
                case 4:
                sndPoint.X -= 1000;
                break;
                case 5:
                sndPoint.Y += 1000;
                break;
                case 6:
                sndPoint.Y -= 1000;
                break;
              };
            List<Point> arcPoints = new List<Point>();
            arcPoints.Add(pPoint1);
            // Example: angle 90 with zero360 becomes 270, while angle 360 becomes 0 and takes the
            // two-point branch.
            if (zero360) {
              angle = 360 - angle;
            };
            if (angle > 0) {
              Vector vector1 = new Vector(sndPoint - pPoint1);
              vector1.Normalize();
              Vector vector2;
              // zeroPoint stays at the origin unless i is 1 or 2, where it sits 1000 above or
              // below the origin on Z.
              Point zeroPoint = new Point(0, 0, 0);
              // vector2 is the second axis given to BeginZ. For the Z directions it lies along X
              // (-X for up, +X for down) so it is not parallel to vector1, and for the X and Y
              // directions +Z is used.
              if (i == 1) {
                zeroPoint.Z = 1000;
                vector2 = new Vector(-1000, 0, 0);
                vector2.Normalize();
              } else if (i == 2) {
                zeroPoint.Z = -1000;
                vector2 = new Vector(1000, 0, 0);
                vector2.Normalize();
              } else {
                vector2 = new Vector(0, 0, 1000);
                vector2.Normalize();
              };
              // pPoint1 and sndPoint are registered with sp1 before BeginZ, and zp1 is registered
              // once it is made, so all three are handled by sp1 before End; arcPoints holds these
              // same Point objects.
              SetPlane sp1 = new SetPlane(new Model());
              sp1.AddPoints(new Point[] {pPoint1, sndPoint});
              sp1.BeginZ(pPoint1, vector1, vector2);
              Point zp1 = RotatePointAround(pPoint1, sndPoint, angle);
              sp1.AddPoints(new Point[] {zp1});
              sp1.End();
              // The list order is start point, rotated point, axis point, reference point.
              arcPoints.Add(zp1);
              arcPoints.Add(sndPoint);
              arcPoints.Add(zeroPoint);
            } else {
              // A zero or negative effective angle yields only the start point and the axis point.
              arcPoints.Add(sndPoint);
            };
            return arcPoints;
        }

        /// <summary>
        /// Places the end-side bottom components for layouts 2, 3, 5 and 6. Compared with
        /// ApplyStartBottomConnection, the final argument values 1 and 2 trade places in every
        /// call, mirroring the start layout.
        /// </summary>
        private void ApplyEndBottomConnection(Point startPoint, Point endPoint, Point startReference, Point endReference, Beam beam, ArrayList inputPoints, Point origin, int[] positions, double[] offsets, string[] names, int[] options) {
            // The end connections pass the second point first and the reference pair reversed,
            // while the start connections keep the given order; this swap sets which side the
            // plate is built on.
            Point first = new Point(endPoint);
            Point second = new Point(startPoint);
            // A zero in options[1] skips the offset, and the component is then placed at the raw
            // input points.
            if (options[1] != 0) {
              OffsetConnectionPoints(ref first, ref second, endReference, startReference, PlateThickness, options[1], beam, origin);
            };

            // options[0] selects the layout; values with no case here insert nothing. The last two
            // arguments of each insert call differ per case, and the order of the calls sets which
            // component is inserted first.
            switch(options[0]) {
              // Layouts 3, 5 and 6 also have cases in ApplyEndTopConnection, so a caller running
              // both methods gets bottom and top components for those layouts.
              case 2:
              case 3:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                return;
              case 5:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 0);
                return;
              case 6:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                return;
            };
        }

        /// <summary>
        /// Top-side counterpart of ApplyEndBottomConnection for layouts 1, 3, 4, 5, 6 and 7, with
        /// the same reversed point and reference order. Layout 7 inserts four components, one for
        /// each pairing of 1 or 0 with 2 or 1 in the last two arguments.
        /// </summary>
        private void ApplyEndTopConnection(Point startPoint, Point endPoint, Point startReference, Point endReference, Beam beam, ArrayList inputPoints, Point origin, int[] positions, double[] offsets, string[] names, int[] options) {
            Point first = new Point(endPoint);
            Point second = new Point(startPoint);
            if (options[1] != 0) {
              OffsetConnectionPoints(ref first, ref second, endReference, startReference, PlateThickness, options[1], beam, origin);
            };

            switch(options[0]) {
              case 1:
              case 3:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                return;
              // Layout 4 uses a final value of 0 in both calls, the same value as the single call
              // of layout 5.
              case 4:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 0);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 0);
                return;
              case 5:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 0);
                return;
              case 6:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                return;
              case 7:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                return;
            };
        }

        /// <summary>
        /// Handles the same layouts as ApplyEndBottomConnection, with final argument 2 wherever the
        /// end side passes 1, and the reverse. Case 6 also inserts them in the opposite order.
        /// </summary>
        private void ApplyStartBottomConnection(Point startPoint, Point endPoint, Point startReference, Point endReference, Beam beam, ArrayList inputPoints, Point origin, int[] positions, double[] offsets, string[] names, int[] options) {
            Point first = new Point(startPoint);
            Point second = new Point(endPoint);
            if (options[1] != 0) {
              OffsetConnectionPoints(ref first, ref second, startReference, endReference, PlateThickness, options[1], beam, origin);
            };

            switch(options[0]) {
              case 2:
              case 3:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                return;
              case 5:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 0);
                return;
              case 6:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                return;
            };
        }

        /// <summary>
        /// Start-side top placement for layouts 1, 3, 4, 5, 6 and 7. In layout 7 the two calls with
        /// 1 come first, then the two with 0, and each pair uses the reverse final-value order of
        /// ApplyEndTopConnection.
        /// </summary>
        private void ApplyStartTopConnection(Point startPoint, Point endPoint, Point startReference, Point endReference, Beam beam, ArrayList inputPoints, Point origin, int[] positions, double[] offsets, string[] names, int[] options) {
            Point first = new Point(startPoint);
            Point second = new Point(endPoint);
            if (options[1] != 0) {
              OffsetConnectionPoints(ref first, ref second, startReference, endReference, PlateThickness, options[1], beam, origin);
            };

            switch(options[0]) {
              case 1:
              case 3:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                return;
              case 4:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 0);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 0);
                return;
              case 5:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 0);
                return;
              case 6:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                return;
              case 7:
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 1);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 1, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 2);
                InsertComponentAtPoint(first, second, inputPoints, positions, offsets, names, options, 0, 1);
                return;
            };
        }

        /// <summary>
        /// Builds one bolt row joining pBeam to pMainPlate on the contour plate pPlate, then
        /// optionally cuts flange holes at each bolt. GetContourPoints must return at least three
        /// points, because the local frame reads points 0 to 2.
        /// </summary>
        private void InsertEndBoltGroupAndHoles(ContourPlate pPlate, Beam pBeam, BentPlate pMainPlate) {
            List<Point> pPoints = GetContourPoints(pPlate);
            // Local frame: origin at contour point 1, X toward point 0, second axis toward point
            // 2.
            CoordinateSystem plateSystem = new CoordinateSystem(pPoints[1], new Vector(pPoints[0] - pPoints[1]), new Vector(pPoints[2] - pPoints[1]));
            SetPlane plane = new SetPlane(new Model());
            plane.AddList(pPoints);
            // The bolt insert and the hole cutting both run while this plane is begun. The cutter
            // shifts bolt positions along X and Y, so it is called before plane.End.
            plane.Begin(plateSystem);

            BoltArray bolts = new BoltArray();
            bolts.PartToBeBolted = pBeam;
            bolts.PartToBoltTo = pMainPlate;
            List<Point> boltPoints = GetBoltPositions(pPoints);
            bolts.FirstPosition = boltPoints[0];
            bolts.SecondPosition = boltPoints[1];
            bolts.BoltSize = GetBoltDiameter();
            bolts.Tolerance = Inputs.TxtBoltTolerance;
            bolts.BoltStandard = GetBoltStandard();
            bolts.BoltType = GetBoltType();
            bolts.CutLength = GetBoltCutLength();
            bolts.Length = 100;
            bolts.ExtraLength = Inputs.TxtExtraLength;
            bolts.ThreadInMaterial = GetThreadInMaterial();
            bolts.Position.Depth = Position.DepthEnum.MIDDLE;
            bolts.Position.Plane = Position.PlaneEnum.MIDDLE;
            bolts.Position.Rotation = GetFlangeRotationEnd();
            // Bolt position 3 flips the sign of the depth offset, so an offset of 20 becomes -20.
            bolts.Position.PlaneOffset = Inputs.ImgListBoltsPosition == 3 ? -Inputs.TxtBoltsPosDepthOff : Inputs.TxtBoltsPosDepthOff;
            bolts.Bolt = HasBolts();
            bolts.Washer1 = HasWasher1();
            bolts.Washer2 = HasWasher2();
            bolts.Washer3 = HasWashers();
            bolts.Nut1 = HasNut1();
            bolts.Nut2 = HasNut2();
            bolts.Hole1 = HasInnerSlots();
            bolts.Hole2 = HasOuterSlots();
            // Only the first two hole flags follow the inputs; holes 3 to 5 are always off.
            bolts.Hole3 = false;
            bolts.Hole4 = false;
            bolts.Hole5 = false;
            bolts.HoleType = GetBoltHoleType();
            bolts.SlottedHoleX = Inputs.TxtBoltHoleSizeHeight;
            bolts.SlottedHoleY = Inputs.TxtBoltHoleSizeWidth;
            bolts.RotateSlots = GetRotateSlots();

            // TxtBoltCount - 1 X spacings make a single row. A count of 4 with spacing 80 adds 80
            // three times, giving bolts at 0, 80, 160 and 240 along X. The single Y spacing of 0
            // keeps one row. A count of 1 or less gives one bolt through the zero X and Y
            // spacings.
            if (Inputs.TxtBoltCount > 1) {
              for (int i = 1; i < Inputs.TxtBoltCount; i++) {
                bolts.AddBoltDistX(Inputs.TxtBoltDistX);
              };
              bolts.AddBoltDistY(0);
            } else {
              bolts.AddBoltDistX(0);
              bolts.AddBoltDistY(0);
            };

            // The offset is computed from the inserted group, so it is set and applied with Modify
            // only after a successful Insert. If Insert fails, no offset or holes are made, and
            // the plane is still ended below.
            if (bolts.Insert()) {
              bolts.StartPointOffset = GetBoltOffset(bolts);
              bolts.Modify();
              if (Inputs.ImgListFlangeHole != 0) {
                // Select reloads the group so that BoltPositions reflects the modified offset
                // before holes are cut at those positions.
                bolts.Select();
                CutEndFlangeHoles(bolts.BoltPositions, pPoints, pMainPlate);
              };
            };
            plane.End();
        }

        /// <summary>
        /// Same as InsertEndBoltGroupAndHoles, except that it uses the start rotation and the start
        /// hole cutter.
        /// </summary>
        private void InsertStartBoltGroupAndHoles(ContourPlate pPlate, Beam pBeam, BentPlate pMainPlate) {
            List<Point> pPoints = GetContourPoints(pPlate);
            CoordinateSystem plateSystem = new CoordinateSystem(pPoints[1], new Vector(pPoints[0] - pPoints[1]), new Vector(pPoints[2] - pPoints[1]));
            SetPlane plane = new SetPlane(new Model());
            plane.AddList(pPoints);
            plane.Begin(plateSystem);

            BoltArray bolts = new BoltArray();
            bolts.PartToBeBolted = pBeam;
            bolts.PartToBoltTo = pMainPlate;
            List<Point> boltPoints = GetBoltPositions(pPoints);
            bolts.FirstPosition = boltPoints[0];
            bolts.SecondPosition = boltPoints[1];
            bolts.BoltSize = GetBoltDiameter();
            bolts.Tolerance = Inputs.TxtBoltTolerance;
            bolts.BoltStandard = GetBoltStandard();
            bolts.BoltType = GetBoltType();
            bolts.CutLength = GetBoltCutLength();
            bolts.Length = 100;
            bolts.ExtraLength = Inputs.TxtExtraLength;
            bolts.ThreadInMaterial = GetThreadInMaterial();
            bolts.Position.Depth = Position.DepthEnum.MIDDLE;
            bolts.Position.Plane = Position.PlaneEnum.MIDDLE;
            bolts.Position.Rotation = GetFlangeRotationStart();
            bolts.Position.PlaneOffset = Inputs.ImgListBoltsPosition == 3 ? -Inputs.TxtBoltsPosDepthOff : Inputs.TxtBoltsPosDepthOff;
            bolts.Bolt = HasBolts();
            bolts.Washer1 = HasWasher1();
            bolts.Washer2 = HasWasher2();
            bolts.Washer3 = HasWashers();
            bolts.Nut1 = HasNut1();
            bolts.Nut2 = HasNut2();
            bolts.Hole1 = HasInnerSlots();
            bolts.Hole2 = HasOuterSlots();
            bolts.Hole3 = false;
            bolts.Hole4 = false;
            bolts.Hole5 = false;
            bolts.HoleType = GetBoltHoleType();
            bolts.SlottedHoleX = Inputs.TxtBoltHoleSizeHeight;
            bolts.SlottedHoleY = Inputs.TxtBoltHoleSizeWidth;
            bolts.RotateSlots = GetRotateSlots();

            if (Inputs.TxtBoltCount > 1) {
              for (int i = 1; i < Inputs.TxtBoltCount; i++) {
                bolts.AddBoltDistX(Inputs.TxtBoltDistX);
              };
              bolts.AddBoltDistY(0);
            } else {
              bolts.AddBoltDistX(0);
              bolts.AddBoltDistY(0);
            };

            if (bolts.Insert()) {
              bolts.StartPointOffset = GetBoltOffset(bolts);
              bolts.Modify();
              if (Inputs.ImgListFlangeHole != 0) {
                bolts.Select();
                CutStartFlangeHoles(bolts.BoltPositions, pPoints, pMainPlate);
              };
            };
            plane.End();
        }

		/// <summary>
		/// For each bolt position, cuts a hole from pMainPlate that starts past the contour edge
		/// between pPoints[1] and pPoints[2] and reaches TxtFlangeHoleWidth beyond the bolt. The
		/// hole is TxtFlangeHoleHeight tall and centred on the bolt in Y. Each hole is made as a
		/// temporary contour plate used as the operative part of a boolean cut.
		/// </summary>
		private void CutEndFlangeHoles(ArrayList boltPositions, List<Point> pPoints, BentPlate pMainPlate) {
		  foreach(Point pPoint in boltPositions) {
			Point pPoint1 = new Point(pPoint);
		    // dist is how far the bolt lies from that edge. Subtracting it plus the overlap moves
		    // the hole's near side onto the edge and then TxtFlangeHoleOverlap past it. Example: a
		    // bolt at X = 50 with dist 50 and overlap 10 gives a near side at X = -10, and with
		    // width 30 the far side is at X = 80.
		    Point closestPoint = Geo.GetClosestPointBetweenPointAndLineSegment3D(pPoint1, pPoints[1], pPoints[2], false);
			double dist = Geo.GetDistanceBeetveenTwoPoints2D(pPoint1, closestPoint);
		    pPoint1.X = pPoint1.X - (dist + Inputs.TxtFlangeHoleOverlap);
			Point pPoint2 = new Point(pPoint);
		    pPoint2.X += Inputs.TxtFlangeHoleWidth;
		    // Corners 3 and 4 are on the near side and 6 and 5 on the far side, each offset by
		    // half the height; a height of 40 puts them at the bolt's Y + 20 and Y - 20.
		    Point pPoint3 = new Point(pPoint1);
		    pPoint3.Y += Inputs.TxtFlangeHoleHeight / 2.0;
		    Point pPoint4 = new Point(pPoint1);
		    pPoint4.Y -= Inputs.TxtFlangeHoleHeight / 2.0;
		    Point pPoint6 = new Point(pPoint2);
		    pPoint6.Y += Inputs.TxtFlangeHoleHeight / 2.0;
		    Point pPoint5 = new Point(pPoint2);
		    pPoint5.Y -= Inputs.TxtFlangeHoleHeight / 2.0;
		    ContourPlate contourPlate = new ContourPlate();
		    // Value 1 adds the four corners with no chamfer. Value 2 first pushes every corner out
		    // by TxtFlangeHoleChamfer in X and Y and then rounds each with that chamfer size, so a
		    // chamfer of 5 widens the outline by 10 in both directions before rounding. Other
		    // values add no contour points.
		    switch (Inputs.ImgListFlangeHole) {
			  case 1:
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint3, null));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint4, null));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint5, null));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint6, null));
			    break;
			  case 2:
			    Chamfer chamfer1 = new Chamfer();
			    chamfer1.X = Inputs.TxtFlangeHoleChamfer;
			    chamfer1.Type = Chamfer.ChamferTypeEnum.CHAMFER_ROUNDING;
			    pPoint3.X -= Inputs.TxtFlangeHoleChamfer;
			    pPoint3.Y += Inputs.TxtFlangeHoleChamfer;
			    pPoint4.X -= Inputs.TxtFlangeHoleChamfer;
			    pPoint4.Y -= Inputs.TxtFlangeHoleChamfer;
			    pPoint6.X += Inputs.TxtFlangeHoleChamfer;
			    pPoint6.Y += Inputs.TxtFlangeHoleChamfer;
			    pPoint5.X += Inputs.TxtFlangeHoleChamfer;
			    pPoint5.Y -= Inputs.TxtFlangeHoleChamfer;
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint3, chamfer1));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint4, chamfer1));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint5, chamfer1));
			    contourPlate.Contour.AddContourPoint(new ContourPoint(pPoint6, chamfer1));
				break;
		    };
		    // Replacing ',' with '.' keeps the thickness in dot-decimal form when the current
		    // culture writes a decimal comma, so 12,5 becomes 12.5.
		    contourPlate.Profile.ProfileString = TextLookup.brc(110473) + plateThickness2.ToString().Replace(',', '.');
		    contourPlate.Position.Depth = Position.DepthEnum.MIDDLE;
		    contourPlate.Class = TextLookup.brc(92907);
		    contourPlate.Insert();
		    // The helper plate is inserted first so the boolean part has an operative part in the
		    // model. It is deleted once the cut has been inserted into pMainPlate, and this
		    // repeats once per bolt.
		    BooleanPart booleanPart = new BooleanPart();
		    booleanPart.Father = pMainPlate;
		    booleanPart.OperativePart = contourPlate;
		    booleanPart.Insert();
			contourPlate.Delete();
		  };
		}
    }
}
