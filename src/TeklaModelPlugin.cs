/*
 * Builds a bent-plate connection in the modelling host. DefineInput asks the user for two points,
 * one part and an optional second part, and Run passes them to BuildConnection after a licence
 * check. CreateBendComponent inserts a helper component and takes the bent plate among its
 * children. It then trims that plate with temporary contour plates through boolean cuts and makes
 * the final bent plate from it and one or two given contour plates. The trimming methods read
 * point lists and thicknesses held in fields, so those must be filled before the plate sets are
 * built. Two static paths hold a log folder under the first project path and a one-line macro that
 * is written and run.
 */
namespace PrivaTra
{
    using cs_net_lib;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using Tekla.Structures;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Model.UI;
    using Tekla.Structures.Plugins;
    using Operation = Tekla.Structures.Model.Operations.Operation;

    [Plugin("PrivaTra")]
    [PluginUserInterface("PrivaTra.MainForm")]
    public partial class TeklaModelPlugin: PluginBase
    {
        #region Fields

        /// <summary>
        /// Public constant holding the script file name; nothing else in this class reads it.
        /// </summary>
        public const string ScriptName = "PrivaTra.cs";
        /// <summary>
        /// Static, so the log folder set by EnsureMacroDirectory is shared by every instance and
        /// must be set before WriteAndRunMacro.
        /// </summary>
        private static string workDirectory;
        private static string macroPath;
        /// <summary>
        /// Holds the model selection captured in CreateBendComponent just after the helper
        /// component is selected.
        /// </summary>
        private ModelObjectEnumerator selectedObjects;
        private LineSegment axisSegment;
        /// <summary>
        /// Two fields that differ only in case: plateThickness sets the helper plate profiles in
        /// the plate-set methods, and this one is not read in the code shown here.
        /// </summary>
        private double PlateThickness;
        private double plateThickness;
        private double LateralOffset;
        /// <summary>
        /// Result of the last CreateBentPlateByParts call in CreateBendComponent.
        /// </summary>
        private BentPlate bentPlate;
        private PluginData Inputs;
        private Model Model;
        /// <summary>
        /// Lower bound for the bend radius: CreateBendComponent uses whichever is larger, this or
        /// the radius the user entered.
        /// </summary>
        private double plateThickness2;
        private CSLocalization localizer;
        private CoordinateSystem WorkPlane = new CoordinateSystem();
        /// <summary>
        /// The plate-set methods read eight corner points from ExtraPoints and EndCornerPoints, and
        /// three plane points from PlanePoints and BasePoints, so these lists must be filled to
        /// those sizes first.
        /// </summary>
        private List<Point> ExtraPoints = new List<Point>();
        private List<Point> EndCornerPoints = new List<Point>();
        private List<Point> PlanePoints = new List<Point>();
        private List<Point> BasePoints = new List<Point>();

        #endregion

        #region Properties

        /// <summary>
        /// Two overloads of the Win32 key-state call, one taking the Keys enum and one a raw int
        /// key code; the high bit of the result is set while the key is down.
        /// </summary>
        [DllImport("USER32.DLL")]
        private static extern short GetAsyncKeyState(Keys vKey);

        [DllImport("USER32.DLL")]
        private static extern short GetAsyncKeyState(int nKeys);

        /// <summary>
        /// Text lookup used for the picker prompts in DefineInput; only the constructor sets it.
        /// </summary>
        public CSLocalization Localization
        {
            get
            {
                return this.localizer;
            }

            private set
            {
                this.localizer = value;
            }
        }

        private Model ActiveModel
        {
            get
            {
                return this.Model;
            }

            set
            {
                this.Model = value;
            }
        }

        private PluginData PluginInput
        {
            get
            {
                return this.Inputs;
            }

            set
            {
                this.Inputs = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Opens a Model connection, keeps the plugin data, and builds the localizer from the file
        /// name of the host process's main module.
        /// </summary>
        public TeklaModelPlugin(PluginData data)
        {
            this.ActiveModel = new Model();
            this.PluginInput = data;
            this.Localization = new CSLocalization(Process.GetCurrentProcess().MainModule.FileName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the inputs interactively and returns them in the order Run expects; InputPickState
        /// carries the picker and the shared flags between threads.
        /// </summary>
        public override List<InputDefinition> DefineInput()
        {
            InputPickState pickState = new InputPickState();
            pickState.plugin = this;
            List<InputDefinition> inputDefinitions = new List<InputDefinition>();
            pickState.picker = new Picker();
            try
            {
                ArrayList pickedPoints = pickState.picker.PickPoints(Picker.PickPointEnum.PICK_TWO_POINTS, this.Localization.GetText("SelectListofPoints3D"));
                ModelObject firstPart = pickState.picker.PickObject(Picker.PickObjectEnum.PICK_ONE_PART, this.Localization.GetText("SelectB1"));
                // The optional second part is picked on a worker thread while another thread runs
                // WaitForCancelKey; the loop below checks pickDone every 100 ms, so this call
                // blocks until that state object sets it.
                pickState.pickedObject = null;
                pickState.pickDone = false;
                pickState.pickThread = new Thread(new ThreadStart(pickState.PickObject));
                pickState.pickThread.Start();
                new Thread(new ThreadStart(pickState.WaitForCancelKey)).Start();

                while (!pickState.pickDone)
                {
                    Thread.Sleep(100);
                }

                // The order is fixed: point, point, first part, then the second part only when one
                // was picked, giving three or four definitions.
                inputDefinitions.Add(new InputDefinition(pickedPoints[0] as Point));
                inputDefinitions.Add(new InputDefinition(pickedPoints[1] as Point));
                inputDefinitions.Add(new InputDefinition(firstPart.Identifier));
                if (pickState.pickedObject != null)
                {
                    inputDefinitions.Add(new InputDefinition(pickState.pickedObject.Identifier));
                }

                return inputDefinitions;
            }
            catch
            {
                // Any exception while picking gives null rather than a partial list.
                return null;
            }
        }

        /// <summary>
        /// Nothing is built unless the licence check grants permission. The method returns false
        /// when building throws, and true otherwise.
        /// </summary>
        public override bool Run(List<InputDefinition> input)
        {
            // The program name and version are set on the Security singleton before
            // ObtainPermission is asked.
            Security s = Security.GetInstance();
            s.SecretProgramNameString = "PrivaTra";
            s.SecretVersionNumberString = "8.2";
            if (s.ObtainPermission(true) == true)
            {
                try
                {
                    if (input != null && input.Count > 1)
                    {
                        Identifier dummyIdentifier = new Identifier();
                        // With three inputs a new default Identifier is passed as the fourth
                        // argument; otherwise input[3] is read as the second part.
                        if (input.Count == 3)
                        {
                            BuildConnection((Point)input[0].GetInput(), (Point)input[1].GetInput(), (Identifier)input[2].GetInput(), dummyIdentifier);
                        }
                        else
                        {
                            BuildConnection((Point)input[0].GetInput(), (Point)input[1].GetInput(), (Identifier)input[2].GetInput(), (Identifier)input[3].GetInput());
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }

            // Also reached when permission is refused or the input is null or has one item, so
            // true does not mean anything was built.
            return true;
        }

        /// <summary>
        /// Sets workDirectory to a CS_Log folder under the plugins folder of the first XS_PROJECT
        /// entry and creates it if needed.
        /// </summary>
        private static void EnsureMacroDirectory()
        {
            string modelPath = string.Empty;
            TeklaStructuresSettings.GetAdvancedOption("XS_PROJECT", ref modelPath);
            // For "C:\A;C:\B" the first entry "C:\A" is used; when the first entry has one
            // character or none, the unsplit string is kept.
            string[] paths = modelPath.Split(';');
            if (paths != null && paths.Length > 0 && paths[0].Length > 1)
            {
                modelPath = paths[0];
            }

            workDirectory = modelPath + @"\plugins\CS_Log\"; 
            if (!Directory.Exists(workDirectory))
            {
                Directory.CreateDirectory(workDirectory);
            }
        }

        /// <summary>
        /// Does nothing unless workDirectory exists, so EnsureMacroDirectory must run first;
        /// Directory.Exists returns false for a null path.
        /// </summary>
        private static void WriteAndRunMacro()
        {
            bool bLogPath = Directory.Exists(workDirectory);

            if (bLogPath == true)
            {
                bool bMacro = File.Exists(@"\macros\modeling\CS Log.cs");

                if (bMacro == false)
                {
                    string sLogMac = "Tekla.Structures.Model.Operations.Operation.DisplayPrompt(e.Message);";

                    // The one-line macro is written into the log folder, then macroPath is set to
                    // the relative macros path that RunMacro is given.
                    macroPath = workDirectory + "CS Log.cs";
                    StreamWriter Log = new StreamWriter(macroPath);
                    Log.WriteLine(sLogMac);
                    Log.Close();
                    macroPath = @"\macros\modeling\CS Log.cs";
                }

                // When the file check succeeds, macroPath keeps whatever an earlier call stored in
                // the static field.
                Tekla.Structures.Model.Operations.Operation.RunMacro(macroPath);
            }
        }

        /// <summary>
        /// Builds and trims the bent plate. isBend 0 cuts with the second plate set, isBend 1 with
        /// the first, and any other value with both. cB false adds a second bend to mcp2 after the
        /// one to mcp.
        /// </summary>
        private void CreateBendComponent(Beam platformMainB, double PFsideoffset, ContourPlate mcp, ContourPlate mcp2, bool cB, int isBend)
        {
            ComponentSelector selector = new ComponentSelector();
            selector.beam = platformMainB;
            selector.plugin = this;
            var radius = 0.0;
            // Radius is the larger of plateThickness2 and the entered radius, e.g. thickness 10
            // and radius 8 give 10.
            if (Compare.GT(plateThickness2, PluginInput.TxtBendRadius))
            {
                radius = plateThickness2;
            }
            else
            {
                radius = PluginInput.TxtBendRadius;
            }
            
            // The first point of this centre line is the helper component's only input position,
            // together with the beam as its input object.
            System.Collections.ArrayList PMBcenterLine = selector.beam.GetCenterLine(true);
            ComponentInput Helpinput = new ComponentInput();
            Helpinput.AddOneInputPosition(PMBcenterLine[0] as Point);
            Helpinput.AddInputObject(selector.beam);
            selector.component = new Component();
            selector.component.Name = "Helppi";
            selector.component.Number = -100000;
            selector.component.SetComponentInput(Helpinput);
            // The "standard" attributes are loaded first, so the SetAttribute calls below override
            // them.
            selector.component.LoadAttributesFromFile("standard");
            selector.component.SetAttribute("Offset1", 0);
            selector.component.SetAttribute("Offset2", 0);
            selector.component.SetAttribute("Offset3", 0);
            selector.component.SetAttribute("RADIUS", radius);
            selector.component.SetAttribute("NAME", PluginInput.TxtName);
            selector.component.SetAttribute("CLASS", PluginInput.TxtClass);
            selector.component.SetAttribute("PREFIX", PluginInput.TxtPartPrefix);
            selector.component.SetAttribute("STARTNUMBER", PluginInput.TxtPartStartNumber);
            selector.component.SetAttribute("ASSEMBLY_PREFIX", PluginInput.TxtAssemblyPrefix);
            selector.component.SetAttribute("ASSEMBLY_STARTNUMBER", PluginInput.TxtAssemblyStartNumber);
            selector.component.Insert();
            selector.component.Select();
            // If several children are bent plates the last one wins; if none is, an empty
            // BentPlate stays in use.
            ModelObjectEnumerator componentChildren = selector.component.GetChildren();
            BentPlate components = new BentPlate();
            while (componentChildren.MoveNext())
            {
                if (componentChildren.Current is BentPlate)
                {
                    components = componentChildren.Current as BentPlate;
                }
            }

            // Records the current selection, then runs SelectNamedComponents on a separate thread
            // without waiting for it.
            selectedObjects = new ModelObjectSelector().GetSelectedObjects();
            new Thread(new ThreadStart(selector.SelectNamedComponents)).Start();

            List<Point> HelpPointList = new List<Point>();
            // Centre-line ends are passed in start-to-end order with "HelpPoint2" and reversed
            // with "HelpPoint1"; the two-sided branch does both cuts from one shared point list.
            System.Collections.ArrayList cLcenterLine = selector.beam.GetCenterLine(false);
            if (isBend == 0 || isBend == 1)
            {
                if (isBend == 0)
                {
                    BuildSecondPlateSet(components);
                    GetDistinctPartFacePoints(ref HelpPointList, components);
                    BuildPlateCut(components, selector.beam, PFsideoffset, HelpPointList, (cLcenterLine[0] as Point),
                             (cLcenterLine[1] as Point), "HelpPoint2");
                }
                else
                {
                    BuildFirstPlateSet(components);
                    GetDistinctPartFacePoints(ref HelpPointList, components);
                    BuildPlateCut(components, selector.beam, PFsideoffset, HelpPointList, (cLcenterLine[1] as Point),
                             (cLcenterLine[0] as Point), "HelpPoint1");
                }
            }
            else
            {
                BuildSecondPlateSet(components);
                BuildFirstPlateSet(components);
                GetDistinctPartFacePoints(ref HelpPointList, components);
                BuildPlateCut(components, selector.beam, PFsideoffset, HelpPointList, (cLcenterLine[0] as Point),
                             (cLcenterLine[1] as Point), "HelpPoint2");
                BuildPlateCut(components, selector.beam, PFsideoffset, HelpPointList, (cLcenterLine[1] as Point),
                             (cLcenterLine[0] as Point), "HelpPoint1");
            }

            bentPlate = new BentPlate();
            // The new BentPlate above is replaced by this result, and when cB is false it is
            // replaced again by the bend made with mcp2.
            bentPlate = Operation.CreateBentPlateByParts(components, mcp, PluginInput.TxtBendRadius);
            if (!cB)
            {
                bentPlate = Operation.CreateBentPlateByParts(components, mcp2, PluginInput.TxtBendRadius);
            }
        }

        /// <summary>
        /// Cuts a quadrilateral from the bent plate with corners p2 and p3, plus the points on
        /// lines p3-p5 and p2-p4 nearest a 10-unit line from p1 along global X. Its thickness is
        /// threshold rounded to a whole number, e.g. 12.4 gives "PL12".
        /// </summary>
        private void CutWithContourPlate(BentPlate components1, Point p1, Point p2, Point p3, Point p4, Point p5,
                                double threshold)
        {
            try
            {
                LineSegment rightBP = new LineSegment(p2, p4);
                LineSegment leftBP = new LineSegment(p3, p5);
                LineSegment wallPlateLS = new LineSegment(p1, new Point(p1.X + 10, p1.Y, p1.Z));
                Point[] PointsOfContact = Geo.GetClosestPointsBetweenTwoLineSegments3D(rightBP.Point1, rightBP.Point2,
                                                                                       wallPlateLS.Point1,
                                                                                       wallPlateLS.Point2, true, true);
                Point[] PointsOfContact2 = Geo.GetClosestPointsBetweenTwoLineSegments3D(leftBP.Point1, leftBP.Point2,
                                                                                        wallPlateLS.Point1,
                                                                                        wallPlateLS.Point2, true, true);
                // The contour order p2, p3, left contact, right contact walks the edge so the four
                // points form a quadrilateral rather than a crossed shape.
                ContourPlate cutterPlate = new ContourPlate();
                cutterPlate.Contour.AddContourPoint(new ContourPoint(p2, null));
                cutterPlate.Contour.AddContourPoint(new ContourPoint(p3, null));
                cutterPlate.Contour.AddContourPoint(new ContourPoint(PointsOfContact2[0], null));
                cutterPlate.Contour.AddContourPoint(new ContourPoint(PointsOfContact[0], null));
                cutterPlate.Profile.ProfileString = "PL" + threshold.ToString("F0").Replace(".", "_");
                cutterPlate.Class = "3";
                cutterPlate.Insert();
                BooleanPart boolFeet = new BooleanPart();
                boolFeet.Father = components1;
                boolFeet.OperativePart = cutterPlate;
                boolFeet.Insert();
                // The temporary cutter is deleted once the boolean has been inserted.
                cutterPlate.Delete();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cuts two helper plates from EndCornerPoints[0..3] and [4..7] out of the bent plate. The
        /// plane session uses BasePoints[0] as origin, with axes toward BasePoints[1] and
        /// BasePoints[2].
        /// </summary>
        private void BuildSecondPlateSet(BentPlate components)
        {
            SetPlane cSP = new SetPlane(new Model());
            cSP.AddList(EndCornerPoints);
            cSP.Begin(new CoordinateSystem(BasePoints[0], new Vector(BasePoints[1] - BasePoints[0]), new Vector(BasePoints[2] - BasePoints[0])));
            ContourPlate BendHelperPlate4 = new ContourPlate();
            BendHelperPlate4.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[0], null));
            BendHelperPlate4.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[1], null));
            BendHelperPlate4.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[2], null));
            BendHelperPlate4.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[3], null));
            // Unformatted thickness, so 12.5 gives "PL12.5" and 12 gives "PL12".
            BendHelperPlate4.Profile.ProfileString = "PL" + plateThickness.ToString();
            BendHelperPlate4.Class = "3";
            BendHelperPlate4.Insert();
            ContourPlate BendHelperPlate3 = new ContourPlate();
            BendHelperPlate3.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[4], null));
            BendHelperPlate3.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[5], null));
            BendHelperPlate3.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[6], null));
            BendHelperPlate3.Contour.AddContourPoint(new ContourPoint(EndCornerPoints[7], null));
            BendHelperPlate3.Profile.ProfileString = "PL" + plateThickness.ToString();
            BendHelperPlate3.Class = "3";
            BendHelperPlate3.Insert();
            // Both plates join the SetPlane session before End, so they are handled with the
            // corner points registered before Begin.
            cSP.AddModelObjects(new ModelObject[] {BendHelperPlate3, BendHelperPlate4});
            cSP.End();    
            // One BooleanPart object is reused, with its operative part swapped between the two
            // inserts.
            BooleanPart CutBendHelperPlate = new BooleanPart();
            CutBendHelperPlate.Father = components;
            CutBendHelperPlate.OperativePart = BendHelperPlate4;
            CutBendHelperPlate.Insert();
            CutBendHelperPlate.OperativePart = BendHelperPlate3;
            CutBendHelperPlate.Insert();
            BendHelperPlate4.Delete();
            BendHelperPlate3.Delete();
        }

        /// <summary>
        /// Does the same as BuildSecondPlateSet, but with ExtraPoints for the two plates and
        /// PlanePoints for the plane; it needs eight and three points.
        /// </summary>
        private void BuildFirstPlateSet(BentPlate components)
        {
            SetPlane cSP2 = new SetPlane(new Model());
            cSP2.AddList(ExtraPoints);
            cSP2.Begin(new CoordinateSystem(PlanePoints[0],new Vector(PlanePoints[1] - PlanePoints[0]), new Vector(PlanePoints[2]-PlanePoints[0])));
            ContourPlate MaxSectionFirst = new ContourPlate();
            MaxSectionFirst.Contour.AddContourPoint(new ContourPoint(ExtraPoints[0], null));
            MaxSectionFirst.Contour.AddContourPoint(new ContourPoint(ExtraPoints[1], null));
            MaxSectionFirst.Contour.AddContourPoint(new ContourPoint(ExtraPoints[2], null));
            MaxSectionFirst.Contour.AddContourPoint(new ContourPoint(ExtraPoints[3], null));
            MaxSectionFirst.Profile.ProfileString = "PL" + plateThickness.ToString();
            MaxSectionFirst.Class = "3";
            MaxSectionFirst.Insert();
            ContourPlate MaxSectionSecond = new ContourPlate();
            MaxSectionSecond.Contour.AddContourPoint(new ContourPoint(ExtraPoints[4], null));
            MaxSectionSecond.Contour.AddContourPoint(new ContourPoint(ExtraPoints[5], null));
            MaxSectionSecond.Contour.AddContourPoint(new ContourPoint(ExtraPoints[6], null));
            MaxSectionSecond.Contour.AddContourPoint(new ContourPoint(ExtraPoints[7], null));
            MaxSectionSecond.Profile.ProfileString = "PL" + plateThickness.ToString();
            MaxSectionSecond.Class = "3";
            MaxSectionSecond.Insert();
            cSP2.AddModelObjects(new ModelObject[] {MaxSectionSecond, MaxSectionFirst});
            cSP2.End();    
            BooleanPart MaxSectionRemovalBoolean = new BooleanPart();
            MaxSectionRemovalBoolean.Father = components;
            MaxSectionRemovalBoolean.OperativePart = MaxSectionFirst;
            MaxSectionRemovalBoolean.Insert();
            MaxSectionRemovalBoolean.OperativePart = MaxSectionSecond;
            MaxSectionRemovalBoolean.Insert();
            MaxSectionFirst.Delete();
            MaxSectionSecond.Delete();
        }

        /// <summary>
        /// With more than four points, sorts the caller's list in place and appends its first four
        /// to target. With four or fewer, target is replaced by the same list object, so later
        /// changes through either reference affect both.
        /// </summary>
        private void CollectSortedPoints(ref List<Point> target, List<Point> points)
        {
            int count = points.Count;
            if(count > 4)
            {
                points.Sort();
                target.Add(points[0]);
                target.Add(points[1]);
                target.Add(points[2]);
                target.Add(points[3]);
            }
            else
            {
                target = points;
            }
        }

        /// <summary>
        /// Sets up the beam reference points and a plane session whose Z axis is built from
        /// helpPointLast and the two vectors. It then splits the face points into two groups. Each
        /// group with exactly four points gets one cut, from helpPointFirst for the first group and
        /// helpPointMiddle for the second.
        /// </summary>
        private void BuildPlateCut(BentPlate components, Beam platformMainB, double PFsideoffset, List<Point> HelpPointList,
                                  Point THelp, Point THelp2, string aPoint)
        {
            try
            {
                Point helpPointFirst = new Point();
                Point helpPointMiddle = new Point();
                Point helpPointLast = new Point();
                Vector vectorFirst = new Vector();
                Vector vectorLast = new Vector();
                List<Point> csPCorners = new List<Point>();
                List<Point> hardPointList = new List<Point>();
                ComputeBeamReferencePoints(ref helpPointFirst, ref helpPointMiddle, ref helpPointLast, ref vectorFirst, ref vectorLast,
                           aPoint, platformMainB, THelp, THelp2);
                SetPlane cSP3 = new SetPlane(new Model());
                cSP3.AddList(HelpPointList);
                cSP3.AddPoints(new Point[] {helpPointFirst, helpPointMiddle, THelp});
                cSP3.BeginZ(helpPointLast, vectorFirst, vectorLast);
                // The split runs inside the plane session, after the face points and the three
                // reference points have been registered.
                SplitContourPoints(HelpPointList, ref csPCorners, ref hardPointList, helpPointFirst, helpPointMiddle, THelp,
                            aPoint);
                bool boolForPlate1 = false;
                double helpVarLocal = 0;
                Point p1Local = null;
                Point p2Local = null;
                Point p3Local = null;
                Point p4Local = null;
                bool boolForPlate2 = false;
                double helpVarLocal2 = 0;
                Point p1Local2 = null;
                Point p2Local2 = null;
                Point p3Local2 = null;
                Point p4Local2 = null;
                if (csPCorners.Count == 4)
                {
                    boolForPlate1 = true;
                    ComputeCenterAndOffsetPoints(ref p1Local, ref p2Local, ref p3Local, ref p4Local, csPCorners, ref helpVarLocal);
                    // Computed corner points join the session before End, and the cuts below run
                    // only after End.
                    cSP3.AddPoints(new Point[] {p1Local, p2Local, p3Local, p4Local});
                }

                if (hardPointList.Count == 4)
                {
                    boolForPlate2 = true;
                    ComputeCenterAndOffsetPoints(ref p1Local2, ref p2Local2, ref p3Local2, ref p4Local2, hardPointList, ref helpVarLocal2);
                    cSP3.AddPoints(new Point[] {p1Local2, p2Local2, p3Local2, p4Local2});
                }

                cSP3.End();

                if (boolForPlate1)
                {
                    CutWithContourPlate(components, helpPointFirst, p1Local, p2Local, p3Local, p4Local, helpVarLocal);
                }

                if (boolForPlate2)
                {
                    CutWithContourPlate(components, helpPointMiddle, p1Local2, p2Local2, p3Local2, p4Local2, helpVarLocal2);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends points to two lists. A point goes in the first when X &lt; tempHelpPoint.X, Y
        /// &gt; 0 and tempHelpPoint2.Z &lt; Z &lt;= tempHelpPoint.Z. It goes in the second when X
        /// &lt; tempHelpPoint3.X, Y &gt; 0 and tempHelpPoint3.Z &lt;= Z &lt; tempHelpPoint2.Z.
        /// </summary>
        private void FilterPointsByZone(List<Point> reducedEndCs, Point tempHelpPoint, Point tempHelpPoint3, Point tempHelpPoint2,
                                        ref List<Point> firstZoneList, ref List<Point> secondZoneList)
        {
            foreach (Point Current in reducedEndCs)
            {
                if (Compare.LT(Current.X, tempHelpPoint.X))
                {
                    if (Compare.GT(Current.Y, 0.0))
                    {
                        // With Z bounds 100, 50 and 0 for the three help points, Z = 50 fails both
                        // strict tests, so a point at tempHelpPoint2.Z lands in neither list and
                        // no point lands in both.
                        if (Compare.LE(Current.Z, tempHelpPoint.Z) && Compare.GT(Current.Z, tempHelpPoint2.Z))
                        {
                            // Lists are appended to and not cleared, so earlier contents are kept.
                            firstZoneList.Add(Current);
                        }
                    }
                }

                if (Compare.LT(Current.X, tempHelpPoint3.X) && Compare.GT(Current.Y, 0.0))
                {
                    if (Compare.GE(Current.Z, tempHelpPoint3.Z))
                    {
                        if (Compare.LT(Current.Z, tempHelpPoint2.Z))
                        {
                            secondZoneList.Add(Current);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
