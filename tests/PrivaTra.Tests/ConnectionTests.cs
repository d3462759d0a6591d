/*
 * Drives the plug-in's private connection builder through Fixture.Build and inspects only the
 * objects that call added, which are those with identifiers above the highest one present before
 * it. Each case sets a few dialog keys through Fixture.Data, which always adds a PL10*200 profile.
 * The checks cover the fold beam's trimmed ends and offsets, the helper component's attributes,
 * the bent plates, the bolt arrays and the booleans cut into the last bent plate. Supports are
 * HEA300 beams along y at x = 0 and x = 4000 unless a case builds its own, and the fold line runs
 * along y = 3000. Every case clears the shared model first, either through Supports, Clear or the
 * one-argument Build.
 */
namespace PrivaTra.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Xunit;

    /// <summary>BuildConnection, the code behind the licence check, with PluginData as the host fills it.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void TwoSupportsGiveTheFoldBeamPlatesHelperComponentBentPlateAndBolts()
        {
            // Two supports at x = 0 and x = 4000; the fold line picked at y = 3000 runs from the
            // first one's axis to the second's.
            Beam[] supports = Fixture.Supports();
            Beam first = supports[0], second = supports[1];
            // Keys are the dialog's attribute names and every value is given as text, as in the
            // applied dialog values, so numbers such as BoltCount must be parsed on the way into
            // PluginData.
            List<ModelObject> added = Fixture.Build(
                Fixture.Data("Name", "FOLD", "Class", "5", "PartPrefix", "P", "PartStartNumber", "3", "AssemblyPrefix", "A", "AssemblyStartNumber", "4", "BendRadius", "20", "BoltCount", "3"),
                new Point(0, 3000, 0), new Point(4000, 3000, 0), first, second);

            // Exactly one beam is added, with its ends pulled 150 in from each support axis: 0 +
            // 150 = 150 and 4000 − 150 = 3850.
            Beam fold = added.OfType<Beam>().Single();
            Assert.Equal(150, fold.StartPoint.X, 6);
            Assert.Equal(3850, fold.EndPoint.X, 6);
            // The start offset moves the start further along the beam by more than 5, and the end
            // offset is its exact negative, so both ends are set back by the same amount.
            Assert.True(fold.StartPointOffset.Dx > 5);
            Assert.Equal(-fold.StartPointOffset.Dx, fold.EndPointOffset.Dx, 6);

            // One helper component, named Helppi with number −100000, carries the dialog's naming,
            // numbering and bend values under its own attribute names; for example PartStartNumber
            // 3 becomes STARTNUMBER 3 and BendRadius 20 becomes RADIUS 20.0.
            Component helper = added.OfType<Component>().Single();
            Assert.Equal("Helppi", helper.Name);
            Assert.Equal(-100000, helper.Number);
            Assert.Equal("FOLD", Fixture.Attribute<string>(helper, "NAME"));
            Assert.Equal("5", Fixture.Attribute<string>(helper, "CLASS"));
            Assert.Equal("P", Fixture.Attribute<string>(helper, "PREFIX"));
            Assert.Equal(3, Fixture.Attribute<int>(helper, "STARTNUMBER"));
            Assert.Equal("A", Fixture.Attribute<string>(helper, "ASSEMBLY_PREFIX"));
            Assert.Equal(4, Fixture.Attribute<int>(helper, "ASSEMBLY_STARTNUMBER"));
            Assert.Equal(20.0, Fixture.Attribute<double>(helper, "RADIUS"));

            // Each flange plate went into a bent plate: a 4-point contour, PL10 thick across the beam.
            List<BentPlate> plates = added.OfType<BentPlate>().ToList();
            Assert.Equal(2, plates.Count);
            foreach (BentPlate plate in plates)
            {
                Assert.Equal("PL10", plate.Profile.ProfileString);
                // Six faces, as a plate extruded from a four-point contour has two broad faces and
                // four edges.
                Assert.Equal(6, cs_net_lib.Intersect.GetPartFacesPoints(plate, Solid.SolidCreationTypeEnum.NORMAL).Count);
                Solid solid = plate.GetSolid();
                // The solid's extent in x is the plate's 10 thickness, which holds only while the
                // plate stands across the fold beam, whose axis runs along x.
                Assert.Equal(10, solid.MaximumPoint.X - solid.MinimumPoint.X, 6);
            }

            // Bolt arrays come out start side first: the first bolts the first support and the
            // second bolts the second support.
            List<BoltArray> bolts = added.OfType<BoltArray>().ToList();
            Assert.Equal(new[] { first.Identifier.ID, second.Identifier.ID }, bolts.Select(bolt => bolt.PartToBeBolted.Identifier.ID));
            // Both arrays bolt to the same plate, the second of the two bent plates added.
            Assert.All(bolts, bolt => Assert.Equal(plates[1].Identifier.ID, bolt.PartToBoltTo.Identifier.ID));
            // BoltCount 3 gives three positions in each array.
            Assert.All(bolts, bolt => Assert.Equal(3, Fixture.Positions(bolt).Count));
            // Each array's first bolt sits 5 further in than the fold beam's end: 150 + 5 = 155
            // and 3850 − 5 = 3845.
            Assert.Equal(155, Fixture.Positions(bolts[0])[0].X, 6);
            Assert.Equal(3845, Fixture.Positions(bolts[1])[0].X, 6);
        }

        [Fact]
        public void OneSupportTrimsThatEndAndBoltsThePlateToIt()
        {
            // A single support at x = 0; passing null as the second support makes Fixture.Build
            // hand over an empty Identifier.
            Fixture.Clear();
            Beam support = Fixture.Support(0, 0, 0, 6000);
            List<ModelObject> added = Fixture.Build(Fixture.Data(), new Point(0, 3000, 0), new Point(2000, 3000, 0), support, null);

            Beam fold = added.OfType<Beam>().Single();
            Assert.Equal(150, fold.StartPoint.X, 6);
            // Only the supported start is trimmed to 150; the free end stays at the picked 2000.
            Assert.Equal(2000, fold.EndPoint.X, 6);
            Assert.True(fold.StartPointOffset.Dx > 5);
            Assert.Equal("Helppi", added.OfType<Component>().Single().Name);
            BentPlate plate = added.OfType<BentPlate>().Single();
            BoltArray bolts = added.OfType<BoltArray>().Single();
            Assert.Equal(support.Identifier.ID, bolts.PartToBeBolted.Identifier.ID);
            Assert.Equal(plate.Identifier.ID, bolts.PartToBoltTo.Identifier.ID);
            // With BoltCount left unset, the single array still holds two positions.
            Assert.Equal(2, Fixture.Positions(bolts).Count);
        }

        [Fact]
        public void TheSupportNearerTheFirstPointIsTheStartSide()
        {
            Beam[] supports = Fixture.Supports();
            Beam near = supports[0], far = supports[1];
            // The supports are passed in reverse order, yet the bolt arrays still come out near
            // support first, so the start side follows distance to the first picked point, not
            // argument order.
            List<ModelObject> added = Fixture.Build(Fixture.Data(), new Point(0, 3000, 0), new Point(4000, 3000, 0), far, near);
            Assert.Equal(new[] { near.Identifier.ID, far.Identifier.ID }, added.OfType<BoltArray>().Select(bolt => bolt.PartToBeBolted.Identifier.ID));

            // With one support, the end of the fold beam nearer to it is trimmed.
            Fixture.Clear();
            Beam support = Fixture.Support(0, 0, 0, 6000);
            // The support now sits at the second point, so the end is trimmed back to −150, and a
            // negative end offset pulls it toward the start.
            Beam fold = Fixture.Build(Fixture.Data(), new Point(-2000, 3000, 0), new Point(0, 3000, 0), support, null).OfType<Beam>().Single();
            Assert.Equal(-2000, fold.StartPoint.X, 6);
            Assert.Equal(-150, fold.EndPoint.X, 6);
            Assert.True(fold.EndPointOffset.Dx < -5);
        }

        [Fact]
        public void EachEndIsSetBackByItsOwnFlangeGap()
        {
            // Only the two gaps differ between the builds. Swapping them swaps the set-backs
            // between the ends, and a start gap of 10 adds more than 10 to the start's set-back
            // compared with a start gap of 0.
            Beam startGap = Fixture.Fold(Fixture.Build(Fixture.Data("BeamFlangeGapS", "10", "BeamFlangeGapEnd", "0")));
            Beam endGap = Fixture.Fold(Fixture.Build(Fixture.Data("BeamFlangeGapS", "0", "BeamFlangeGapEnd", "10")));
            Assert.Equal(startGap.StartPointOffset.Dx, -endGap.EndPointOffset.Dx, 6);
            Assert.Equal(endGap.StartPointOffset.Dx, -startGap.EndPointOffset.Dx, 6);
            Assert.True(startGap.StartPointOffset.Dx > endGap.StartPointOffset.Dx + 10);
        }

        [Fact]
        public void BoltsAreCentredOnTheFlangeOrOffsetFromItsStart()
        {
            // Three bolts 15 apart, with the middle one as far from FirstPosition as from
            // SecondPosition, so the group is centred between the array's two points.
            BoltArray centredArray = Fixture.Build(Fixture.Data("BoltCount", "3", "BoltDistX", "15")).OfType<BoltArray>().First();
            List<Point> centred = Fixture.Positions(centredArray);
            Assert.Equal(3, centred.Count);
            Assert.Equal(15, Distance(centred[0], centred[1]), 6);
            Assert.Equal(15, Distance(centred[1], centred[2]), 6);
            Assert.Equal(Distance(centredArray.FirstPosition, centred[1]), Distance(centredArray.SecondPosition, centred[1]), 6);

            // Setting BoltsVertDist to 1 with BoltsVertDistOff 5 places the single bolt 5 from
            // FirstPosition instead of centring it.
            BoltArray offset = Fixture.Build(Fixture.Data("BoltCount", "1", "BoltsVertDist", "1", "BoltsVertDistOff", "5")).OfType<BoltArray>().First();
            List<Point> single = Fixture.Positions(offset);
            Assert.Single(single);
            Assert.Equal(5, Distance(offset.FirstPosition, single[0]), 6);
        }

        [Fact]
        public void FlangeDirectionTurnsTheBoltsAndPutsTheFlangeOnTheOtherSide()
        {
            List<ModelObject> standard = Fixture.Build(Fixture.Data());
            List<ModelObject> turned = Fixture.Build(Fixture.Data("FlangeDirectionStr", "1", "FlangeDirectionEnd", "1"));
            // By default the start array is rotated BACK and the end array FRONT; setting both
            // direction keys to 1 swaps each of them.
            Assert.Equal(new[] { Position.RotationEnum.BACK, Position.RotationEnum.FRONT }, standard.OfType<BoltArray>().Select(bolt => bolt.Position.Rotation).ToArray());
            Assert.Equal(new[] { Position.RotationEnum.FRONT, Position.RotationEnum.BACK }, turned.OfType<BoltArray>().Select(bolt => bolt.Position.Rotation).ToArray());
            // The fold beam's plate runs along y = 3000; each flange stands out to one side of it.
            Assert.All(standard.OfType<BentPlate>(), plate => Assert.True(plate.GetSolid().MaximumPoint.Y < 3000));
            // Standard plates lie wholly below y = 3000 and turned ones wholly above it.
            Assert.All(turned.OfType<BentPlate>(), plate => Assert.True(plate.GetSolid().MinimumPoint.Y > 3000));
        }

        [Theory]
        [InlineData(0, 0, 0)]
        [InlineData(2, 0, 2)]
        [InlineData(5, 1, 1)]
        [InlineData(7, 4, 0)]
        public void StartLayoutChoosesTheTopAndBottomSubConnections(int layout, int top, int bottom)
        {
            // Layout numbers map to counts of top (EndPlate) and bottom (ShearTab)
            // sub-connections: 0 gives none, 2 gives two bottom, 5 one of each and 7 four top. The
            // top attribute file heavy must reach every EndPlate.
            List<ModelObject> added = Fixture.Build(Fixture.Data("ImgLCCStart", layout.ToString(), "TxtConnStartTR", "EndPlate", "TxtConnStartBR", "ShearTab", "TxtConnSFileTR", "heavy"));
            Assert.Equal(top, added.OfType<Component>().Count(component => component.Name == "EndPlate"));
            Assert.Equal(bottom, added.OfType<Component>().Count(component => component.Name == "ShearTab"));
            Assert.All(added.OfType<Component>().Where(component => component.Name == "EndPlate"), component => Assert.Equal("heavy", component.AttributeFile));
        }

        [Theory]
        [InlineData(2, 0, 2)]
        [InlineData(3, 2, 2)]
        [InlineData(7, 4, 0)]
        public void EndLayoutChoosesTheTopAndBottomSubConnections(int layout, int top, int bottom)
        {
            // The end side reads its own keys; here 2 gives two bottom, 3 gives two top and two
            // bottom, and 7 gives four top.
            List<ModelObject> added = Fixture.Build(Fixture.Data("ImgLCCEnd", layout.ToString(), "TxtConnETR", "EndPlate", "TxtConnEBR", "ShearTab"));
            Assert.Equal(top, added.OfType<Component>().Count(component => component.Name == "EndPlate"));
            Assert.Equal(bottom, added.OfType<Component>().Count(component => component.Name == "ShearTab"));
        }

        [Fact]
        public void SubConnectionsSetFromTheFormTakeDefaultsForUnsetPositions()
        {
            // With CbUseFromAttrSBR set, the origin and clip positions are left unset and each
            // ShearTab reads 0 for them, while the on-plane offset of 12 still reaches it; only
            // its size is checked, not its sign.
            List<ModelObject> added = Fixture.Build(Fixture.Data("ImgLCCStart", "2", "TxtConnStartBR", "ShearTab", "CbUseFromAttrSBR", "1", "TxtOnPlaneOffsetSBR", "12"));
            List<Component> components = added.OfType<Component>().Where(component => component.Name == "ShearTab").ToList();
            Assert.Equal(2, components.Count);
            foreach (Component component in components)
            {
                Assert.Equal(0, Fixture.Attribute<int>(component, "Part_Origin_Vertical"));
                Assert.Equal(0, Fixture.Attribute<int>(component, "Part_Origin_Horizontal"));
                Assert.Equal(0, Fixture.Attribute<int>(component, "Part_Clipped"));
                Assert.Equal(12, System.Math.Abs(Fixture.Attribute<double>(component, "On_Plane_Offset")));
            }

            // Orientation 0 computes no clip points; the components still go in.
            added = Fixture.Build(Fixture.Data("ImgLCCStart", "2", "TxtConnStartBR", "ShearTab", "CbOrientationSBR", "0"));
            Assert.Equal(2, added.OfType<Component>().Count(component => component.Name == "ShearTab"));
        }

        [Theory]
        [InlineData("ImgLCutStart", "ST", "SB", 7, 4)]
        [InlineData("ImgLCutStart", "ST", "SB", 2, 2)]
        [InlineData("ImgLCutStart", "ST", "SB", 5, 2)]
        [InlineData("ImgLCutEnd", "ET", "EB", 3, 4)]
        [InlineData("ImgLCutEnd", "ET", "EB", 4, 2)]
        [InlineData("ImgLCutEnd", "ET", "EB", 0, 0)]
        public void CutLayoutChoosesTheCutsOnTheBentPlate(string layoutKey, string top, string bottom, int layout, int cuts)
        {
            // Top and bottom cut sizes are all given, so the layout alone decides the count. For
            // the start, 7 gives 4 and both 2 and 5 give 2; for the end, 3 gives 4, 4 gives 2 and
            // 0 gives none.
            PluginData data = Fixture.Data(layoutKey, layout.ToString(),
                "TxtCutLength" + top, "100", "TxtCutHeight" + top, "50", "TxtCutWidth" + top, "40",
                "TxtCutLength" + bottom, "100", "TxtCutHeight" + bottom, "50", "TxtCutWidth" + bottom, "40");
            // Cuts are counted as the booleans on the last bent plate added.
            Assert.Equal(cuts, Fixture.Cuts(Fixture.Build(data).OfType<BentPlate>().Last()));
        }

        [Fact]
        public void CutsAndFlangeHolesNeedTheirSizes()
        {
            // The width is left out, so layout 7 adds no cut at all.
            PluginData missingWidth = Fixture.Data("ImgLCutStart", "7", "TxtCutLengthST", "100", "TxtCutHeightST", "50");
            Assert.Equal(0, Fixture.Cuts(Fixture.Build(missingWidth).OfType<BentPlate>().Last()));

            // One hole a bolt on each flange when a hole shape is chosen.
            Assert.Equal(4, Fixture.Cuts(Fixture.Build(Fixture.Data("ImgListFlangeHole", "2", "FlangeHoleWidth", "30", "FlangeHoleHeight", "20")).OfType<BentPlate>().Last()));
            // The 4 above is two bolts on each of the two flanges; without a hole shape chosen in
            // ImgListFlangeHole, the same sizes add no holes.
            Assert.Equal(0, Fixture.Cuts(Fixture.Build(Fixture.Data("FlangeHoleWidth", "30", "FlangeHoleHeight", "20")).OfType<BentPlate>().Last()));
        }

        /// <summary>
        /// Straight-line distance between two points, used to check bolt spacing and offsets from
        /// the array's end points.
        /// </summary>
        private static double Distance(Point a, Point b)
        {
            return new Vector(b - a).GetLength();
        }
    }
}
