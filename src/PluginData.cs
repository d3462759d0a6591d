/*
 * Holds the user-editable settings of a Tekla Structures plugin as public fields. Each field
 * carries a StructuresField attribute, and the plugin framework fills the field from the attribute
 * whose key matches that string. The class has no methods or logic, so values only arrive through
 * the framework and are read by other code. The fields form groups: part placement and numbering,
 * start and end flange geometry, bolts and holes, four connection sets and four cut sets. Until
 * the framework fills a field it keeps its C# default, which is zero for numbers and null for
 * strings.
 */
namespace PrivaTra
{
	using Tekla.Structures.Plugins;

	/// <summary>
	/// A field is linked to its stored value by the key string in its attribute, not by the field's
	/// own name, and the two often differ. For example, CbFlangeDirectionStart reads
	/// "FlangeDirectionStr" and ImgListCCStart reads "ImgLCCStart". A field can therefore be
	/// renamed freely, but changing a key cuts the field off from dialog values and saved settings
	/// that use the old key.
	/// </summary>
	public class PluginData
	{
		#region Fields

		/// <summary>
		/// The three placement fields are ints, and their two matching offsets, TxtAtDepth and
		/// TxtOnPlane, are doubles bound to "AtDepthPosOffset" and "OnPlanePosOffset". There is no
		/// offset field for rotation.
		/// </summary>
		[StructuresField("AtDepthPos")]
		public int CbAtDepth;

		[StructuresField("OnPlanePos")]
		public int CbOnPlane;

		[StructuresField("RotationPos")]
		public int CbRotation;

		[StructuresField("AssemblyPrefix")]
		public string TxtAssemblyPrefix;

		/// <summary>
		/// This field is an int despite its Txt prefix, as are TxtPartStartNumber and TxtBoltCount.
		/// A fractional value cannot be held here, while the other numeric Txt fields are doubles.
		/// </summary>
		[StructuresField("AssemblyStartNumber")]
		public int TxtAssemblyStartNumber;

		[StructuresField("AtDepthPosOffset")]
		public double TxtAtDepth;

		[StructuresField("BendRadius")]
		public double TxtBendRadius;

		[StructuresField("Class")]
		public string TxtClass;

		[StructuresField("Material")]
		public string TxtMaterial;

		[StructuresField("Name")]
		public string TxtName;

		[StructuresField("OnPlanePosOffset")]
		public double TxtOnPlane;

		[StructuresField("PartPrefix")]
		public string TxtPartPrefix;

		[StructuresField("PartStartNumber")]
		public int TxtPartStartNumber;

		[StructuresField("Profile")]
		public string TxtProfile;

		/// <summary>
		/// The flange settings come as two parallel sets of eight fields each: one int direction
		/// and seven doubles. The start set uses keys ending in "S", except the direction, which
		/// ends in "Str". The end set uses keys ending in "End".
		/// </summary>
		[StructuresField("FlangeDirectionStr")]
		public int CbFlangeDirectionStart;

		[StructuresField("BeamFlangeGapS")]
		public double TxtBeamFlangeGapStart;

		[StructuresField("BoolHeightBottomS")]
		public double TxtBoolHeightBottomStart;

		[StructuresField("BoolHeightTopS")]
		public double TxtBoolHeightTopStart;

		[StructuresField("BoolWidthBottomS")]
		public double TxtBoolWidthBottomStart;

		[StructuresField("BoolWidthTopS")]
		public double TxtBoolWidthTopStart;

		[StructuresField("FlangeHeightS")]
		public double TxtFlangeHeightStart;

		[StructuresField("FlangeWidthS")]
		public double TxtFlangeWidthStart;

		/// <summary>
		/// This is the end counterpart of CbFlangeDirectionStart. Its key, "FlangeDirectionEnd",
		/// follows the end-set pattern, while the start key does not.
		/// </summary>
		[StructuresField("FlangeDirectionEnd")]
		public int CbFlangeDirectionEnd;

		[StructuresField("BeamFlangeGapEnd")]
		public double TxtBeamFlangeGapEnd;

		[StructuresField("BoolHeightBottomEnd")]
		public double TxtBoolHeightBottomEnd;

		[StructuresField("BoolHeightTopEnd")]
		public double TxtBoolHeightTopEnd;

		[StructuresField("BoolWidthBottomEnd")]
		public double TxtBoolWidthBottomEnd;

		[StructuresField("BoolWidthTopEnd")]
		public double TxtBoolWidthTopEnd;

		[StructuresField("FlangeHeightEnd")]
		public double TxtFlangeHeightEnd;

		[StructuresField("FlangeWidthEnd")]
		public double TxtFlangeWidthEnd;

		/// <summary>
		/// The bolt and hole group holds eight Cb ints, six Chb ints, three ImgList ints and
		/// thirteen Txt fields. All thirteen Txt fields are doubles except TxtBoltCount.
		/// </summary>
		[StructuresField("BoltSize")]
		public int CbBoltSize;

		[StructuresField("BoltStandard")]
		public int CbBoltStandard;

		[StructuresField("BoltsVertDist")]
		public int CbBoltsVertDist;

		[StructuresField("BoltThread")]
		public int CbBoltThread;

		[StructuresField("BoltType")]
		public int CbBoltType;

		[StructuresField("HoleRotateSlots")]
		public int CbHoleRotateSlots;

		[StructuresField("HoleSlotsIn")]
		public int CbHoleSlotsIn;

		[StructuresField("HoleType")]
		public int CbHoleType;

		/// <summary>
		/// The six Chb fields are declared int, not bool. Whatever on or off meaning they have is
		/// decided by the code that reads them, because the framework stores only the number.
		/// </summary>
		[StructuresField("Bolt")]
		public int ChbBolt;

		[StructuresField("Nut1")]
		public int ChbNut1;

		[StructuresField("Nut2")]
		public int ChbNut2;

		[StructuresField("Washer1")]
		public int ChbWasher1;

		[StructuresField("Washer2")]
		public int ChbWasher2;

		[StructuresField("Washers")]
		public int ChbWashers;

		[StructuresField("ImgListBoltsPos")]
		public int ImgListBoltsPosition;

		[StructuresField("ImgListBoltsRotate")]
		public int ImgListBoltsRotation;

		[StructuresField("ImgListFlangeHole")]
		public int ImgListFlangeHole;

		/// <summary>
		/// This is the only bolt-group Txt field declared int, so a bolt count arrives as a whole
		/// number. The remaining bolt and flange-hole measures that follow are all doubles.
		/// </summary>
		[StructuresField("BoltCount")]
		public int TxtBoltCount;

		[StructuresField("BoltCutLength")]
		public double TxtBoltCutLength;

		[StructuresField("BoltDistX")]
		public double TxtBoltDistX;

		[StructuresField("BoltHoleSizeHeight")]
		public double TxtBoltHoleSizeHeight;

		[StructuresField("BoltHoleSizeWidth")]
		public double TxtBoltHoleSizeWidth;

		[StructuresField("BoltsPosDepthOff")]
		public double TxtBoltsPosDepthOff;

		[StructuresField("BoltsVertDistOff")]
		public double TxtBoltsVertDistOff;

		[StructuresField("BoltTolerance")]
		public double TxtBoltTolerance;

		[StructuresField("ExtraLength")]
		public double TxtExtraLength;

		[StructuresField("FlangeHoleHeight")]
		public double TxtFlangeHoleHeight;

		[StructuresField("FlangeHoleChamfer")]
		public double TxtFlangeHoleChamfer;

		[StructuresField("FlangeHoleOverlap")]
		public double TxtFlangeHoleOverlap;

		[StructuresField("FlangeHoleWidth")]
		public double TxtFlangeHoleWidth;

		/// <summary>
		/// The connection settings come in four sets with the same shape, keyed with the suffixes
		/// STR, SBR, ETR and EBR. Each set has six ints, four doubles and two strings. The origin
		/// keys break the suffix pattern: they read "CbSOriginPosTopR", "CbSOriginPosBR",
		/// "CbEOriginPosTopR" and "CbEOriginPosBR".
		/// </summary>
		[StructuresField("CbCCAtDepthPosSTR")]
		public int CbCCAtDepthPosStTR;

		[StructuresField("CbCCOnPlanePosSTR")]
		public int CbCCOnPlanePosStTR;

		[StructuresField("CbCCRotatePosSTR")]
		public int CbCCRotatePosStTR;

		[StructuresField("CbOrientationSTR")]
		public int CbOrientationStartTR;

		[StructuresField("CbSOriginPosTopR")]
		public int CbStOriginPosTopR;

		[StructuresField("CbUseFromAttrSTR")]
		public int CbUseFromAttrStTR;

		[StructuresField("ImgLCCStart")]
		public int ImgListCCStart;

		[StructuresField("TxtAtDepthPosOffSTR")]
		public double TxtAtDepthPosOffsetStTR;

		/// <summary>
		/// Within each set, the file string and the connection string have keys that differ only by
		/// "File". The SBR and EBR sets declare the two strings in the opposite order, which has no
		/// effect because binding goes by key, not by position.
		/// </summary>
		[StructuresField("TxtConnSFileTR")]
		public string TxtConnStartFileTR;

		[StructuresField("TxtConnStartTR")]
		public string TxtConnStartTR;

		[StructuresField("TxtOnPlaneOffsetSTR")]
		public double TxtOnPlaneOffsetStTR;

		[StructuresField("TxtOriDegSTR")]
		public double TxtOriDegStTR;

		[StructuresField("TxtRotOffsetSTR")]
		public double TxtRotationOffsetStTR;

		/// <summary>
		/// The SBR set has no image-list field. The other three connection sets each have one.
		/// </summary>
		[StructuresField("CbCCAtDepthPosSBR")]
		public int CbCCAtDepthPosStBR;

		[StructuresField("CbCCOnPlanePosSBR")]
		public int CbCCOnPlanePosStBR;

		[StructuresField("CbCCRotatePosSBR")]
		public int CbCCRotatePosStBR;

		[StructuresField("CbOrientationSBR")]
		public int CbOrientationStartBR;

		[StructuresField("CbSOriginPosBR")]
		public int CbStOriginPosBottomR;

		[StructuresField("CbUseFromAttrSBR")]
		public int CbUseFromAttrStBR;

		[StructuresField("TxtAtDepthPosOffSBR")]
		public double TxtAtDepthPosOffsetStBR;

		[StructuresField("TxtConnStartBR")]
		public string TxtConnStartBR;

		[StructuresField("TxtConnSFileBR")]
		public string TxtConnStartFileBR;

		[StructuresField("TxtOnPlaneOffsetSBR")]
		public double TxtOnPlaneOffsetStBR;

		[StructuresField("TxtOriDegSBR")]
		public double TxtOriDegStBR;

		[StructuresField("TxtRotOffsetSBR")]
		public double TxtRotationOffsetStBR;

		[StructuresField("CbCCAtDepthPosETR")]
		public int CbCCAtDepthPosEndTR;

		[StructuresField("CbCCOnPlanePosETR")]
		public int CbCCOnPlanePosEndTR;

		[StructuresField("CbCCRotatePosETR")]
		public int CbCCRotatePosEndTR;

		[StructuresField("CbEOriginPosTopR")]
		public int CbEndOriginPosTopR;

		[StructuresField("CbOrientationETR")]
		public int CbOrientationEndTR;

		[StructuresField("CbUseFromAttrETR")]
		public int CbUseFromAttrEndTR;

		/// <summary>
		/// ImgListCCEnd belongs to the ETR set through the key "ImgLCCEnd". The EBR set uses
		/// "ImgLCCEndBt" instead.
		/// </summary>
		[StructuresField("ImgLCCEnd")]
		public int ImgListCCEnd;

		[StructuresField("TxtAtDepthPosOffETR")]
		public double TxtAtDepthPosOffsetEndTR;

		[StructuresField("TxtConnEFileTR")]
		public string TxtConnEndFileTR;

		[StructuresField("TxtConnETR")]
		public string TxtConnEndTR;

		[StructuresField("TxtOnPlaneOffsetETR")]
		public double TxtOnPlaneOffsetEndTR;

		[StructuresField("TxtOriDegETR")]
		public double TxtOriDegEndTR;

		[StructuresField("TxtRotOffsetETR")]
		public double TxtRotationOffsetEndTR;

		[StructuresField("CbCCAtDepthPosEBR")]
		public int CbCCAtDepthPosEndBR;

		[StructuresField("CbCCOnPlanePosEBR")]
		public int CbCCOnPlanePosEndBR;

		[StructuresField("CbCCRotatePosEBR")]
		public int CbCCRotatePosEndBR;

		[StructuresField("CbEOriginPosBR")]
		public int CbEndOriginPosBottomR;

		[StructuresField("CbOrientationEBR")]
		public int CbOrientationEndBR;

		[StructuresField("CbUseFromAttrEBR")]
		public int CbUseFromAttrEndBR;

		[StructuresField("ImgLCCEndBt")]
		public int ImgListCCEndBt;

		[StructuresField("TxtAtDepthPosOffEBR")]
		public double TxtAtDepthPosOffsetEndBR;

		[StructuresField("TxtConnEBR")]
		public string TxtConnEndBR;

		[StructuresField("TxtConnEFileBR")]
		public string TxtConnEndFileBR;

		[StructuresField("TxtOnPlaneOffsetEBR")]
		public double TxtOnPlaneOffsetEndBR;

		[StructuresField("TxtOriDegEBR")]
		public double TxtOriDegEndBR;

		[StructuresField("TxtRotOffsetEBR")]
		public double TxtRotationOffsetEndBR;

		/// <summary>
		/// The cut settings come in four sets keyed ST, SB, ET and EB. Each set has three ints for
		/// at-depth, on-plane and origin position, plus five doubles for two offsets, height,
		/// length and width. Unlike the connection sets, these field names match their keys
		/// exactly.
		/// </summary>
		[StructuresField("CbCutAtDepthPosST")]
		public int CbCutAtDepthPosST;

		[StructuresField("CbCutOnPlanePosST")]
		public int CbCutOnPlanePosST;

		[StructuresField("CbCutOriginPosST")]
		public int CbCutOriginPosST;

		[StructuresField("ImgLCutStart")]
		public int ImgLCutStart;

		[StructuresField("TxtCutADPOffST")]
		public double TxtCutADPOffST;

		[StructuresField("TxtCutHeightST")]
		public double TxtCutHeightST;

		[StructuresField("TxtCutLengthST")]
		public double TxtCutLengthST;

		[StructuresField("TxtCutOPOffST")]
		public double TxtCutOPOffST;

		[StructuresField("TxtCutWidthST")]
		public double TxtCutWidthST;

		/// <summary>
		/// The SB set repeats the ST layout but has no ImgLCut field. Only the ST and ET sets carry
		/// an image-list int.
		/// </summary>
		[StructuresField("CbCutAtDepthPosSB")]
		public int CbCutAtDepthPosSB;

		[StructuresField("CbCutOnPlanePosSB")]
		public int CbCutOnPlanePosSB;

		[StructuresField("CbCutOriginPosSB")]
		public int CbCutOriginPosSB;

		[StructuresField("TxtCutADPOffSB")]
		public double TxtCutADPOffSB;

		[StructuresField("TxtCutHeightSB")]
		public double TxtCutHeightSB;

		[StructuresField("TxtCutLengthSB")]
		public double TxtCutLengthSB;

		[StructuresField("TxtCutOPOffSB")]
		public double TxtCutOPOffSB;

		[StructuresField("TxtCutWidthSB")]
		public double TxtCutWidthSB;

		/// <summary>
		/// The ET set mirrors the ST set field for field, with its image-list key "ImgLCutEnd"
		/// paired with "ImgLCutStart".
		/// </summary>
		[StructuresField("CbCutAtDepthPosET")]
		public int CbCutAtDepthPosET;

		[StructuresField("CbCutOnPlanePosET")]
		public int CbCutOnPlanePosET;

		[StructuresField("CbCutOriginPosET")]
		public int CbCutOriginPosET;

		[StructuresField("ImgLCutEnd")]
		public int ImgLCutEnd;

		[StructuresField("TxtCutADPOffET")]
		public double TxtCutADPOffET;

		[StructuresField("TxtCutHeightET")]
		public double TxtCutHeightET;

		[StructuresField("TxtCutLengthET")]
		public double TxtCutLengthET;

		[StructuresField("TxtCutOPOffET")]
		public double TxtCutOPOffET;

		[StructuresField("TxtCutWidthET")]
		public double TxtCutWidthET;

		/// <summary>
		/// The EB set mirrors the SB set and also has no image-list field.
		/// </summary>
		[StructuresField("CbCutAtDepthPosEB")]
		public int CbCutAtDepthPosEB;

		[StructuresField("CbCutOnPlanePosEB")]
		public int CbCutOnPlanePosEB;

		[StructuresField("CbCutOriginPosEB")]
		public int CbCutOriginPosEB;

		[StructuresField("TxtCutADPOffEB")]
		public double TxtCutADPOffEB;

		[StructuresField("TxtCutHeightEB")]
		public double TxtCutHeightEB;

		[StructuresField("TxtCutLengthEB")]
		public double TxtCutLengthEB;

		[StructuresField("TxtCutOPOffEB")]
		public double TxtCutOPOffEB;

		/// <summary>
		/// This is the final field. A new setting needs its own field here with a key that matches
		/// the attribute the framework supplies.
		/// </summary>
		[StructuresField("TxtCutWidthEB")]
		public double TxtCutWidthEB;

		#endregion
	}
}
