namespace PrivaTra.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Xunit;

    public class ConnectionTests
    {
        static void Dump(List<ModelObject> added)
        {
            foreach (ModelObject o in added)
            {
                string extra = "";
                if (o is Beam) extra = ((Beam)o).StartPoint + " " + ((Beam)o).EndPoint + " " + ((Beam)o).StartPointOffset.Dx + " " + ((Beam)o).EndPointOffset.Dx;
                if (o is Component) { var c = (Component)o; double r = 0; c.GetAttribute("RADIUS", ref r); extra = c.Name + " " + c.Number + " " + c.AttributeFile + " r=" + r; }
                if (o is BoltArray) { var b = (BoltArray)o; b.Select(); extra = string.Join(" ", b.BoltPositions.Cast<Point>()) + " to " + b.PartToBoltTo.Identifier.ID + " bolted " + b.PartToBeBolted.Identifier.ID; }
                if (o is Part) { int n = 0; var e = ((Part)o).GetBooleans(); while (e.MoveNext()) n++; extra += " cuts=" + n + " faces=" + Intersect(o as Part); }
                if (o is BooleanPart) extra = "father " + ((BooleanPart)o).Father.Identifier.ID;
                Console.WriteLine(o.Identifier.ID + " " + o.GetType().Name + " " + ((o as Part) != null ? ((Part)o).Profile.ProfileString : "") + " " + extra);
            }
        }
        static int Intersect(Part p) { return cs_net_lib.Intersect.GetPartFacesPoints(p, Solid.SolidCreationTypeEnum.NORMAL).Count; }

        [Fact]
        public void TwoSupportsBuildTheBentPlateWithItsParts()
        {
            Beam first = Fixture.Support(0, 0, 0, 6000);
            Beam second = Fixture.Support(4000, 0, 4000, 6000);
            List<ModelObject> added = Fixture.Build(Fixture.Data("ImgListFlangeHole", "1", "FlangeHoleWidth", "30", "FlangeHoleHeight", "20", "TxtConnStartTR", "EndPlate", "TxtConnStartBR", "EndPlate", "ImgLCCStart", "3", "TxtConnETR", "ShearTab", "ImgLCCEnd", "7",
              "ImgLCutStart", "3", "TxtCutLengthST", "100", "TxtCutHeightST", "50", "TxtCutWidthST", "40", "TxtCutLengthSB", "100", "TxtCutHeightSB", "50", "TxtCutWidthSB", "40"), new Point(0, 3000, 0), new Point(4000, 3000, 0), first, second);
            Dump(added);
            Console.WriteLine("----");
            Beam third = Fixture.Support(10000, 0, 10000, 6000);
            added = Fixture.Build(Fixture.Data(), new Point(10000, 3000, 0), new Point(12000, 3000, 0), third, null);
            Dump(added);
            Assert.NotEmpty(added);
        }
    }
}
