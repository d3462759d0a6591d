/*
 * Builds the connection work at the start and end of the member: cut beams picked by a cut-type
 * code, and custom components whose generated parts become boolean cuts on bentPlate.
 * InsertStartConnections and InsertEndConnections read the plugin inputs into fixed-layout
 * positions, offsets, names and options arrays and hand each set to an Apply method.
 * InsertComponentAtPoint forwards to InsertConnectionComponent, which runs these steps in order:
 * it shifts the two edge points for depth, opens clip and arc work planes, configures and inserts
 * the component, then turns its parts into cuts. Each cs_net_lib.SetPlane opened here is closed
 * with End in the same method or its caller, and nested planes are closed in reverse order. Shared
 * state read here includes Model, Inputs, PlateThickness, LateralOffset and bentPlate.
 */
using System;
using System.Collections.Generic;

namespace PrivaTra {
  public partial class TeklaModelPlugin : Tekla.Structures.Plugins.PluginBase {

    /// <summary>
    /// Adds the cut beams for the top connection at the end of the member. options[0] is the
    /// cut-type code that picks the side and position pairs sent to CreateCutBeam, and options[1]
    /// is the offset mode for OffsetConnectionPoints. Every cut takes inputPoints[0] as its
    /// reference, so inputPoints must hold a Point at index 0. Code 2, and any code outside 1 and 3
    /// to 7, adds no cut but still opens and closes the plane.
    /// </summary>
    private void CreateEndTopCuts(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, Tekla.Structures.Geometry3d.Point startReference, Tekla.Structures.Geometry3d.Point endReference, Tekla.Structures.Model.Beam beam, System.Collections.ArrayList inputPoints, Tekla.Structures.Geometry3d.Point origin,int[] positions , double[] offsets, double[] dimensions, int[] options) {
      // Side is 1 for the first side and 0 for the second; position is 0 for none, 1 for the first
      // and 2 for the second, and both are passed straight to CreateCutBeam.
      int firstSide = 1, secondSide = 0, noPosition = 0;
      int firstPosition = 1; int secondPosition = 2;
      // The end top cuts run from endPoint to startPoint, the reverse of the start cuts. The
      // reference points are passed in the same reversed order below.
      Tekla.Structures.Geometry3d.Point first = new Tekla.Structures.Geometry3d.Point(endPoint);Tekla.Structures.Geometry3d.Point second = new Tekla.Structures.Geometry3d.Point(startPoint);
      // A nonzero mode replaces the copied points. Mode 2 rebuilds them from origin; any other
      // nonzero mode sets them to copies of the two reference points.
      if(options[1] != 0) { OffsetConnectionPoints(ref first, ref second, endReference, startReference, PlateThickness, options[1], beam, origin);}
      // The two points are added to the plane before it begins, and BeginZ gets first, second and
      // a point 100 straight above first; the plane stays open until plane.End below.
      cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(Model); plane.AddPoints(new Tekla.Structures.Geometry3d.Point[]{first,second}); plane.BeginZ(first, second, new Tekla.Structures.Geometry3d.Point(first.X, first.Y, first.Z + 100));

      // Codes 1 and 3 give the same two cuts here, one per side at position 2, while code 7 adds
      // all four side and position pairs.
      switch (options[0]) {
        case 1:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        case 3:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        case 4:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, noPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, noPosition);
          break;
        case 5:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, noPosition);
          break;
        // In case 6 the end top cuts use only the first side, while the start bottom cuts handle
        // the second side.
        case 6:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          break;
        case 7:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, firstPosition);
          break;
        default:
          break;
      }
      // Ending the plane after the switch means every CreateCutBeam call runs inside it, whichever
      // case was taken.
      plane.End();
    }
    /// <summary>
    /// Adds the cut beams for the bottom connection at the start, keeping start-to-end point order.
    /// Its cases favour side 0: for example, code 5 cuts only side 0 with no position, where both
    /// top methods cut side 1.
    /// </summary>
    private void CreateStartBottomCuts(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, Tekla.Structures.Geometry3d.Point startReference, Tekla.Structures.Geometry3d.Point endReference, Tekla.Structures.Model.Beam beam, System.Collections.ArrayList inputPoints, Tekla.Structures.Geometry3d.Point origin,int[] positions , double[] offsets, double[] dimensions, int[] options) {
      int firstSide = 1, secondSide = 0, noPosition = 0;
      int firstPosition = 1; int secondPosition = 2;
      Tekla.Structures.Geometry3d.Point first = new Tekla.Structures.Geometry3d.Point(startPoint);Tekla.Structures.Geometry3d.Point second = new Tekla.Structures.Geometry3d.Point(endPoint);
      // Same offset rule as the top cuts; startReference comes first, matching the forward point
      // order.
      if(options[1] != 0) { OffsetConnectionPoints(ref first, ref second, startReference, endReference, PlateThickness, options[1], beam, origin);}
      cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(Model); plane.AddPoints(new Tekla.Structures.Geometry3d.Point[]{first,second}); plane.BeginZ(first, second, new Tekla.Structures.Geometry3d.Point(first.X, first.Y, first.Z + 100));

      // Codes 2 and 3 both give one cut on each side at position 2, and code 6 gives both
      // positions on side 0.
      switch (options[0]) {
        // The start bottom cuts react to case 2, which the top cuts ignore. They have no case 4 or 7.
        case 2:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        case 3:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        case 5:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, noPosition);
          break;
        case 6:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        default:
          break;
      }
      plane.End();
    }
    /// <summary>
    /// Adds the cut beams for the top connection at the start. The cases mirror CreateEndTopCuts
    /// but use position 1 where the end uses position 2, and in codes 6 and 7 the position-1 cut is
    /// made first.
    /// </summary>
    private void CreateStartTopCuts(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, Tekla.Structures.Geometry3d.Point startReference, Tekla.Structures.Geometry3d.Point endReference, Tekla.Structures.Model.Beam beam, System.Collections.ArrayList inputPoints, Tekla.Structures.Geometry3d.Point origin,int[] positions , double[] offsets, double[] dimensions, int[] options) {
      int firstSide = 1, secondSide = 0, noPosition = 0;
      int firstPosition = 1; int secondPosition = 2;
      Tekla.Structures.Geometry3d.Point first = new Tekla.Structures.Geometry3d.Point(startPoint);Tekla.Structures.Geometry3d.Point second = new Tekla.Structures.Geometry3d.Point(endPoint);
      if(options[1] != 0) { OffsetConnectionPoints(ref first, ref second, startReference, endReference, PlateThickness, options[1], beam, origin);}
      cs_net_lib.SetPlane plane = new cs_net_lib.SetPlane(Model); plane.AddPoints(new Tekla.Structures.Geometry3d.Point[]{first,second}); plane.BeginZ(first, second, new Tekla.Structures.Geometry3d.Point(first.X, first.Y, first.Z + 100));

      // Example: code 6 adds two cuts on side 1, at position 1 and then at position 2.
      switch (options[0]) {
        case 1:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, firstPosition);
          break;
        case 3:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, firstPosition);
          break;
        case 4:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, noPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, noPosition);
          break;
        case 5:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, noPosition);
          break;
        case 6:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          break;
        case 7:
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, firstSide, secondPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, firstPosition);
          CreateCutBeam(first,second, (Tekla.Structures.Geometry3d.Point)inputPoints[0], positions, offsets, dimensions, secondSide, secondPosition);
          break;
        default:
          break;
      }
      plane.End();
    }
    /// <summary>
    /// Inserts one custom component along the edge from startPoint to endPoint and turns its parts
    /// into cuts. The order of steps matters. AdjustPointsForDepth moves the copied points and may
    /// open a depth plane. ComputeClippingPlanes then works from the moved points and may open clip
    /// and arc planes. ConfigureComponent reads the clip points that step produced. referencePoint
    /// only decides the depth shift, and depthMode 1 opens no depth plane.
    /// </summary>
    private void InsertConnectionComponent(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, string componentName, string attributeFile, int[] positions,double[] offsets, int useFromAttributes, Tekla.Structures.Geometry3d.Point referencePoint, int depthMode, int lateralSide) {
      // Stays true unless Insert fails, so the boolean cut step is skipped for a component that
      // did not go into the model.
      bool inserted = true;
      bool clipPlaneSet = false, arcPlaneSet = false;
      bool depthPlaneSet = false;
      cs_net_lib.SetPlane depthPlane=null, arcPlane=null, clipPlane=null;
      List<Tekla.Structures.Geometry3d.Point> clipPoints = new List<Tekla.Structures.Geometry3d.Point>();
      Tekla.Structures.Geometry3d.Point first = new Tekla.Structures.Geometry3d.Point(startPoint);Tekla.Structures.Geometry3d.Point second = new Tekla.Structures.Geometry3d.Point(endPoint);
      // Only the copies first and second are moved, so startPoint and endPoint keep their Z and
      // still serve as the depth plane's origin and direction.
      depthPlaneSet = AdjustPointsForDepth(ref depthPlane, startPoint,endPoint,referencePoint, ref first, ref second, depthMode);
      // positions[3] is the orientation code and offsets[3] its angle. clipPoints is replaced by
      // ref with the arc points, and ConfigureComponent takes the second input from that list.
      ComputeClippingPlanes(positions[3], offsets[3], ref clipPlaneSet,ref arcPlaneSet, first, second, ref clipPlane, ref arcPlane, ref clipPoints, depthPlaneSet); 
      Tekla.Structures.Model.Component component= new Tekla.Structures.Model.Component();
      ConfigureComponent(ref component, componentName, attributeFile, first, clipPoints, useFromAttributes,positions, offsets, depthPlaneSet, lateralSide);
      // A failed insert only shows a prompt with the localized text followed by the component
      // name; the method still goes on to close the planes.
      if (!component.Insert()) { inserted = false; Tekla.Structures.Model.Operations.Operation.DisplayPrompt(Localization.GetText("Failed to insert") + component.Name); }
      if (inserted) { CreateBooleanCut(component); }
      // Planes close in reverse of the order they were opened: arc, then clip, then depth. Each
      // End runs only when its flag shows the plane was created, since the variable stays null
      // otherwise.
      if (arcPlaneSet) { arcPlane.End(); }
      if (clipPlaneSet) { clipPlane.End(); }
      if (depthPlaneSet) { depthPlane.End(); } // đóng sketchplane
    }
    /// <summary>
    /// Sets the component's name, input points and attributes ahead of Insert. inputPoint is the
    /// depth-adjusted first point, and the second input comes from the clip points when there are
    /// at least two. Attributes are loaded from attributeFile when useFromAttributes is 0.
    /// Otherwise they come from the first three positions and offsets entries. Index 3 of each
    /// array feeds only the clipping and is never written as an attribute.
    /// </summary>
    private void ConfigureComponent(ref Tekla.Structures.Model.Component component, string componentName, string attributeFile, Tekla.Structures.Geometry3d.Point inputPoint, List<Tekla.Structures.Geometry3d.Point> points, int useFromAttributes, int[] positions, double[] offsets, bool depthPlaneSet, int lateralSide) {
      // With orientation 0 no clip points are computed; the second input is then not added.
      Tekla.Structures.Geometry3d.Point secondInput = new Tekla.Structures.Geometry3d.Point(points.Count > 1 ? points[1] : inputPoint);
      // Both inputs move sideways in Y by LateralOffset unless lateralSide is 0; inputPoint is the
      // same object as the caller's first point, so that object moves too.
      ShiftPointsLaterally(ref inputPoint, ref secondInput,lateralSide);
      Tekla.Structures.Model.ComponentInput input = new Tekla.Structures.Model.ComponentInput(); // tạo input 
      input.AddOneInputPosition(inputPoint);
      // Only a positive orientation code adds the second point; a negative code still builds clip
      // planes in ComputeClippingPlanes but leaves the component with a single input.
      if (positions[3] > 0) { input.AddOneInputPosition(secondInput); }
      component.Name = componentName; component.Number = -1; component.SetComponentInput( input);
      if (useFromAttributes == 0) { component.LoadAttributesFromFile(attributeFile); } // load from file
      else { // set từ bên form
        int []orientationValues = new int[4];
        double[] offsetValues = new double[4];
        // Without a depth plane (depthMode 1), the horizontal origin values 1 and 2 are swapped
        // and the on-plane and rotation offsets change sign. Example: positions {1, 2, 0, 1} and
        // offsets {5, 10, 15, 30} are written as 1, 1, 0 and 5, -10, -15. With a depth plane, the
        // form values go through unchanged.
        if (!depthPlaneSet) { orientationValues = ToggleOrientation(positions); offsetValues = NegateLateralOffsets(offsets); }
        else { orientationValues = positions; offsetValues = offsets; }
        component.SetAttribute("Part_Origin_Vertical", orientationValues[0]);
        component.SetAttribute("Part_Origin_Horizontal", orientationValues[1]);
        component.SetAttribute("Part_Clipped", orientationValues[2]);
        component.SetAttribute("At_Depth_Position_Offset", offsetValues[0]);
        component.SetAttribute("On_Plane_Offset", offsetValues[1]);
        component.SetAttribute("Rotation_Offset", offsetValues[2]); 
      }
    }
    /// <summary>
    /// Turns each part the inserted component generated into a cut on bentPlate. Select reads the
    /// component back from the model before its children are listed. The parts are gathered into a
    /// list first, so the deletions below do not happen while the enumerator is still walking the
    /// children.
    /// </summary>
    private void CreateBooleanCut(Tekla.Structures.Model.Component component) {
      component.Select();
      Tekla.Structures.Model.ModelObjectEnumerator children = component.GetChildren();
      List<Tekla.Structures.Model.Part> parts = new List<Tekla.Structures.Model.Part>();
      // Only Part children are collected; any other child objects are left as they are.
      while (children.MoveNext()) { if (children.Current is Tekla.Structures.Model.Part) { parts.Add(children.Current as Tekla.Structures.Model.Part); } }
      // Each generated part is reclassed and used as the operative part of its own cut on
      // bentPlate, then deleted from the model.
      foreach (Tekla.Structures.Model.Part part in parts) { Tekla.Structures.Model.BooleanPart cut = new Tekla.Structures.Model.BooleanPart(); part.Class = "101010";cut.Father = bentPlate;cut.OperativePart = part;cut.Insert();part.Delete();}
    }
   
    /// <summary>
    /// Reads the end inputs for the top (TR) and bottom (BR) components and passes each set to its
    /// Apply method. Each set runs only when its component name is non-empty and the end cut-type
    /// code ImgListCCEnd is not 0. Unlike the start, no other code is filtered out.
    /// </summary>
    private void InsertEndConnections(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, Tekla.Structures.Geometry3d.Point startReference, Tekla.Structures.Geometry3d.Point endReference, Tekla.Structures.Model.Beam beam, System.Collections.ArrayList inputPoints, Tekla.Structures.Geometry3d.Point origin) {
      if (this.Inputs.TxtConnEndTR != string.Empty) { // TR
        if (this.Inputs.ImgListCCEnd != 0) {
          // Order is fixed. Indexes 0 to 2 hold the at-depth, on-plane and rotation choices, and
          // index 3 holds the orientation code that ComputeClippingPlanes and ConfigureComponent
          // read by position.
          int[] positions = new int[] {
                        this.Inputs.CbCCAtDepthPosEndTR,
                        this.Inputs.CbCCOnPlanePosEndTR,
                        this.Inputs.CbCCRotatePosEndTR,
                        this.Inputs.CbOrientationEndTR };
          // Offsets follow the same layout, with the orientation angle at index 3.
          double[] offsets = new double[] {
                        this.Inputs.TxtAtDepthPosOffsetEndTR,
                        this.Inputs.TxtOnPlaneOffsetEndTR,
                        this.Inputs.TxtRotationOffsetEndTR,
                        this.Inputs.TxtOriDegEndTR };
          // names[0] is the component name and names[1] its attribute file, in the order
          // InsertComponentAtPoint forwards them.
          string[] names = new string[] {
                        this.Inputs.TxtConnEndTR,
                        this.Inputs.TxtConnEndFileTR };
          // options[0] is the cut-type code the cut methods switch on, options[1] the offset mode
          // for OffsetConnectionPoints, and options[2] the flag that picks file or form
          // attributes.
          int[] options = new int[] {
                        this.Inputs.ImgListCCEnd,
                        this.Inputs.CbEndOriginPosTopR,
                        this.Inputs.CbUseFromAttrEndTR }; // array with inputs values for the plugin
          this.ApplyEndTopConnection(startPoint, endPoint, startReference, endReference, beam, inputPoints, origin, positions, offsets, names, options);
        }
      }
      if (this.Inputs.TxtConnEndBR != string.Empty) { // BR
        if (this.Inputs.ImgListCCEnd != 0) {
          // The bottom set uses the same layouts filled from the BR fields; the cut-type code is
          // shared with the top set.
          int[] positions = new int[] {
                        this.Inputs.CbCCAtDepthPosEndBR,
                        this.Inputs.CbCCOnPlanePosEndBR,
                        this.Inputs.CbCCRotatePosEndBR,
                        this.Inputs.CbOrientationEndBR };
          double[] offsets = new double[] {
                        this.Inputs.TxtAtDepthPosOffsetEndBR,
                        this.Inputs.TxtOnPlaneOffsetEndBR,
                        this.Inputs.TxtRotationOffsetEndBR,
                        this.Inputs.TxtOriDegEndBR };
          string[] names = new string[] {
                        this.Inputs.TxtConnEndBR,
                        this.Inputs.TxtConnEndFileBR };
          int[] options = new int[] {
                        this.Inputs.ImgListCCEnd,
                        this.Inputs.CbEndOriginPosBottomR,
                        this.Inputs.CbUseFromAttrEndBR };
          this.ApplyEndBottomConnection(startPoint, endPoint, startReference, endReference, beam, inputPoints, origin, positions, offsets, names, options);
        }
      }
    }
    /// <summary>
    /// Reads the start inputs for the top and bottom components in the same array layouts as
    /// InsertEndConnections and passes them to the start Apply methods. Here each side filters the
    /// start cut-type code, so only codes that have start cuts on that side get through.
    /// </summary>
    private void InsertStartConnections(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, Tekla.Structures.Geometry3d.Point startReference, Tekla.Structures.Geometry3d.Point endReference, Tekla.Structures.Model.Beam beam, System.Collections.ArrayList inputPoints, Tekla.Structures.Geometry3d.Point origin) {
      if (this.Inputs.TxtConnStartTR != string.Empty) { // TR
        // Codes 0 and 2 are skipped for the top, matching CreateStartTopCuts, which has no case 2.
        if (this.Inputs.ImgListCCStart != 0 && this.Inputs.ImgListCCStart != 2) {
          int[] positions = new int[] {
                        this.Inputs.CbCCAtDepthPosStTR,
                        this.Inputs.CbCCOnPlanePosStTR,
                        this.Inputs.CbCCRotatePosStTR,
                        this.Inputs.CbOrientationStartTR };
          double[] offsets = new double[] {
                        this.Inputs.TxtAtDepthPosOffsetStTR,
                        this.Inputs.TxtOnPlaneOffsetStTR,
                        this.Inputs.TxtRotationOffsetStTR,
                        this.Inputs.TxtOriDegStTR };
          string[] names = new string[] {
                        this.Inputs.TxtConnStartTR,
                        this.Inputs.TxtConnStartFileTR };
          int[] options = new int[] {
                        this.Inputs.ImgListCCStart,
                        this.Inputs.CbStOriginPosTopR,
                        this.Inputs.CbUseFromAttrStTR }; // array of TR inputs
          this.ApplyStartTopConnection(startPoint, endPoint, startReference, endReference, beam, inputPoints, origin, positions, offsets, names, options);
        }
      }
      if (this.Inputs.TxtConnStartBR != string.Empty) { // BR
        // The bottom skips 0, 1, 4 and 7, the codes CreateStartBottomCuts has no case for; 2, 3,
        // 5, 6 and any code above 7 pass.
        if (this.Inputs.ImgListCCStart != 0 && this.Inputs.ImgListCCStart != 1 && this.Inputs.ImgListCCStart != 4 && this.Inputs.ImgListCCStart != 7) {
          int[] positions = new int[] {
                        this.Inputs.CbCCAtDepthPosStBR,
                        this.Inputs.CbCCOnPlanePosStBR,
                        this.Inputs.CbCCRotatePosStBR,
                        this.Inputs.CbOrientationStartBR };
          double[] offsets = new double[] {
                        this.Inputs.TxtAtDepthPosOffsetStBR,
                        this.Inputs.TxtOnPlaneOffsetStBR,
                        this.Inputs.TxtRotationOffsetStBR,
                        this.Inputs.TxtOriDegStBR };
          string[] names = new string[] {
                        this.Inputs.TxtConnStartBR,
                        this.Inputs.TxtConnStartFileBR };
          int[] options = new int[] {
                        this.Inputs.ImgListCCStart,
                        this.Inputs.CbStOriginPosBottomR,
                        this.Inputs.CbUseFromAttrStBR }; // BR inputs array
          this.ApplyStartBottomConnection(startPoint, endPoint, startReference, endReference, beam, inputPoints, origin, positions, offsets, names, options);
        }
      }
    }
    /// <summary>
    /// Passes names[0] as the component, names[1] as the attribute file, options[2] as the
    /// attribute-source flag and inputPoints[0] as the depth reference; the cast throws if
    /// inputPoints[0] is not a Point.
    /// </summary>
    private void InsertComponentAtPoint(Tekla.Structures.Geometry3d.Point startPoint, Tekla.Structures.Geometry3d.Point endPoint, System.Collections.ArrayList inputPoints, int[] positions, double[] offsets, string[] names, int[] options, int depthMode, int lateralSide) {
      InsertConnectionComponent(startPoint, endPoint, names[0], names[1], positions, offsets, options[2], (Tekla.Structures.Geometry3d.Point)inputPoints[0], depthMode, lateralSide );
    }
    /// <summary>
    /// Opens the work planes a nonzero orientation code needs. The clip plane gets the two points
    /// and bentPlate and begins at start, with the normalized start-to-end direction and a vertical
    /// vector. BuildArcPoints then supplies the arc points, which replace the caller's list. An arc
    /// plane is opened only when the fourth arc point has a Z of exactly 1000 or -1000. Both flags
    /// tell the caller which planes to end.
    /// </summary>
    private void ComputeClippingPlanes(int orientation, double degrees, ref bool clipPlaneSet, ref bool arcPlaneSet, Tekla.Structures.Geometry3d.Point start, Tekla.Structures.Geometry3d.Point end, ref cs_net_lib.SetPlane clipPlane, ref cs_net_lib.SetPlane arcPlane, ref List<Tekla.Structures.Geometry3d.Point> arcPoints, bool depthPlaneSet) {
      if (orientation != 0) { // clip begin
        clipPlaneSet = true;
        Tekla.Structures.Geometry3d.Vector direction = new Tekla.Structures.Geometry3d.Vector(end - start); direction.Normalize(); // normalize direction
        clipPlane = new cs_net_lib.SetPlane(Model);
        clipPlane.AddPoints(  new Tekla.Structures.Geometry3d.Point[] { start, end  });
        clipPlane.AddModelObjects(new Tekla.Structures.Model.ModelObject[] {bentPlate});
        clipPlane.BeginZ(start, direction, new Tekla.Structures.Geometry3d.Vector(0, 0, 1000));
        arcPoints = BuildArcPoints( start,  end, orientation, degrees, depthPlaneSet);
        if (arcPoints.Count > 2 && (arcPoints[3].Z == -1000 || arcPoints[3].Z == 1000)) {
          arcPlaneSet = true;
          arcPlane = new cs_net_lib.SetPlane(Model);
          arcPlane.AddList(arcPoints);
          arcPlane.AddModelObjects(new Tekla.Structures.Model.ModelObject[] { bentPlate });
          // The arc plane is aimed from start toward the third arc point.
          Tekla.Structures.Geometry3d.Vector arcDirection = new Tekla.Structures.Geometry3d.Vector(arcPoints[2] - start);
          arcDirection.Normalize();
          // The sign of that Z picks the third vector: Z 1000 gives (-1000, 0, 0) and Z -1000
          // gives (1000, 0, 0).
          if (arcPoints[3].Z == 1000) { arcPlane.BeginZ(start, arcDirection, new Tekla.Structures.Geometry3d.Vector(-1000, 0, 0)); }
          else{ arcPlane.BeginZ(start, arcDirection, new Tekla.Structures.Geometry3d.Vector(1000, 0, 0)); }
        }
      }
    }
    /// <summary>
    /// Moves first and second in Z relative to the reference point. For any depthMode other than 1,
    /// it also opens a depth work plane; the return value says whether a plane was opened and must
    /// be ended. Both points shift by the same amount, worked out from first alone.
    /// </summary>
    private bool AdjustPointsForDepth(ref cs_net_lib.SetPlane plane, Tekla.Structures.Geometry3d.Point start, Tekla.Structures.Geometry3d.Point end, Tekla.Structures.Geometry3d.Point reference, ref Tekla.Structures.Geometry3d.Point first, ref Tekla.Structures.Geometry3d.Point second, int depthMode) {
      bool planeSet = false;
      // The gap is taken before any change. Example: reference Z 80 and first Z 50 give a distance
      // of 30.
      double distance = Math.Abs(reference.Z- first.Z);
      // Mode 1 only moves the points up. When level with the reference, they rise by half the
      // plate thickness. When the reference is higher, they rise by twice the gap, which mirrors
      // them about it (50 becomes 110 with the reference at 80). A lower reference leaves them as
      // they are.
      if (depthMode == 1) { // orientation
        if (cs_net_lib.Compare.EQ(reference.Z, first.Z)) {
          first.Z= first.Z+ PlateThickness / 2;
          second.Z= second.Z+ PlateThickness / 2;
        } else if ( cs_net_lib.Compare.GT(reference.Z, first.Z)) {
          first.Z= first.Z+ (distance * 2);
          second.Z= second.Z+ (distance * 2);
        }
      } else {
        // Other modes move the points down in the same way. A reference below first mirrors them
        // beneath it (Z 50 with reference 0 becomes -50), a level one lowers them by half the
        // thickness, and a higher one leaves them.
        planeSet = true;
        if (cs_net_lib.Compare.LT(reference.Z, first.Z)) {
          first.Z = first.Z - (distance * 2);
          second.Z =  second.Z- (distance * 2);
        } else if (cs_net_lib.Compare.EQ(reference.Z, first.Z)) {
          first.Z =first.Z - PlateThickness / 2;
          second.Z = second.Z- PlateThickness / 2; 
        }
        plane= new cs_net_lib.SetPlane(Model);
        plane.AddPoints(   new Tekla.Structures.Geometry3d.Point[] { first,  second });
        // The shifted points are added to the plane, but it begins from the unshifted start and
        // the start-to-end vector, with a downward third vector.
        plane.BeginZ(start, new Tekla.Structures.Geometry3d.Vector(end - start), new Tekla.Structures.Geometry3d.Vector(0, 0, -1000) );
      }
      return planeSet;
    }
    /// <summary>
    /// Replaces first and second with new points and never reads their incoming values. Mode 2 puts
    /// first at origin and second at origin plus the end-minus-start vector, so the edge keeps its
    /// length and direction but starts at origin. Any other mode returns copies of start and end.
    /// </summary>
    private void OffsetConnectionPoints(ref Tekla.Structures.Geometry3d.Point first, ref Tekla.Structures.Geometry3d.Point second, Tekla.Structures.Geometry3d.Point start, Tekla.Structures.Geometry3d.Point end, double thickness, int mode ,Tekla.Structures.Model.Beam beam, Tekla.Structures.Geometry3d.Point origin) {
      Tekla.Structures.Geometry3d.Point newFirst, newSecond;
      if (mode == 2) {
        Tekla.Structures.Geometry3d.Vector direction = new Tekla.Structures.Geometry3d.Vector(end - start);
        newFirst = new Tekla.Structures.Geometry3d.Point(origin); newSecond = new Tekla.Structures.Geometry3d.Point(origin);newSecond = newSecond+ direction;
        // CbAtDepth 2 raises both points and 1 lowers them by half the thickness (5 for a
        // thickness of 10); any other value keeps origin's Z.
        if (Inputs.CbAtDepth == 2) {  newFirst.Z = newFirst.Z+ (thickness / 2);  newSecond.Z = newSecond.Z+ (thickness / 2); }
        else if (Inputs.CbAtDepth == 1) { newFirst.Z = newFirst.Z- (thickness / 2); newSecond.Z = newSecond.Z- (thickness / 2); }
      }
      else { newFirst = new Tekla.Structures.Geometry3d.Point(start);  newSecond = new Tekla.Structures.Geometry3d.Point(end);}
      first = newFirst;
      second =newSecond;
    }
    /// <summary>
    /// Returns a new array and leaves the caller's positions as they were. Only index 1 changes,
    /// swapping 1 and 2; any other value there, such as 0, is kept.
    /// </summary>
    private int[] ToggleOrientation(int[]values) { // orientation. Flip horizontal and solve the clipping issue
      int[] result = new int[4];
      result[0]=values[0];
      result[1]=values[1];
      result[2]=values[2]; result[3]=values[3]; // dont flip the hortizontal clip
      if (result[1] == 1){ result[1] = 2;} // horizontal flip
      else if (result[1] == 2) { result[1] = 1; }
      return result;
    }
    /// <summary>
    /// Returns a copy; index 0 and the orientation angle at index 3 keep their sign. Example: {5,
    /// 10, 15, 30} gives {5, -10, -15, 30}.
    /// </summary>
    private double[] NegateLateralOffsets(double[]values) { // rotation clip fix
      double[] result = new double[] { values[0], values[1], values[2], values[3] };
      result[1] = result[1] * -1; result[2] = result[2] * -1; // Horizontal and Rotation = *-1
      return result;
    }
    /// <summary>
    /// Side 0 leaves the points alone, side 1 moves both by -LateralOffset in Y, and any other
    /// value moves them by +LateralOffset. With LateralOffset 20 and Y 100, side 1 gives 80 and
    /// side 2 gives 120. The point objects are changed in place.
    /// </summary>
    private void ShiftPointsLaterally(ref Tekla.Structures.Geometry3d.Point first, ref Tekla.Structures.Geometry3d.Point second,int side) { // gets the start and end points and their respective origins with compensation
      if (side != 0) {
        if (side == 1) { first.Y = first.Y- LateralOffset; second.Y = second.Y- LateralOffset; }
        else { first.Y = first.Y+ LateralOffset; second.Y = second.Y+ LateralOffset; }
      }
    }
  }  
}
