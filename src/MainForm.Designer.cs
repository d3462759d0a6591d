namespace PrivaTra
{
    using System.Windows.Forms;
    using Tekla.Structures.Dialog;
    using Tekla.Structures.Dialog.UIControls;

    public partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private StructuresExtender structuresExtender;

        // List items in the order the plug-in maps the indexes.
        private static readonly string[] PlanePositions = { "MIDDLE", "RIGHT", "LEFT" };
        private static readonly string[] DepthPositions = { "MIDDLE", "FRONT", "BEHIND" };
        private static readonly string[] Rotations = { "TOP", "BELOW" };
        private static readonly string[] FlangeHoles = { "none", "rectangular", "rounded" };
        private static readonly string[] BoltSizes = { "16", "12", "16", "20", "22", "24", "27", "30", "36" };
        private static readonly string[] BoltStandards = { "HV", "4.6", "5.6", "6.8", "8.8", "10.9", "12.9" };
        private static readonly string[] BoltTypes = { "site", "site", "workshop" };
        private static readonly string[] BoltThreads = { "no", "yes", "no" };
        private static readonly string[] HoleTypes = { "slotted", "slotted", "oversized" };
        private static readonly string[] SlotRotations = { "parallel", "odd", "even", "parallel" };
        private static readonly string[] AttributeSources = { "attribute file", "form" };

        private TabControl tabControl;
        private Button okButton;
        private Button applyButton;
        private Button cancelButton;
        private TextBox AngleBox;
        private ComboBox BoltTypeComboBox;
        private ComboBox BranchModeComboBox;
        private TextBox FirstSideTextBox;
        private TextBox GapBox;
        private ComboBox GradeComboBox;
        private ComboBox GroupBackEighthField;
        private TextBox GroupBackFifthField;
        private TextBox GroupBackFirstTextBox;
        private ComboBox GroupBackFourthField;
        private TextBox GroupBackSecondTextBox;
        private TextBox GroupBackSeventhField;
        private ComboBox GroupBackSixthField;
        private TextBox GroupBackThirdTextBox;
        private ComboBox GroupFrontEighthField;
        private TextBox GroupFrontFifthField;
        private TextBox GroupFrontFirstTextBox;
        private ComboBox GroupFrontFourthField;
        private TextBox GroupFrontSecondTextBox;
        private TextBox GroupFrontSeventhField;
        private ComboBox GroupFrontSixthField;
        private TextBox GroupFrontThirdTextBox;
        private ComboBox GroupSidesComboBox;
        private ComboBox LayoutModeComboBox;
        private TextBox LengthBox;
        private ComboBox MaterialComboBox;
        private ComboBox ModeComboBox;
        private TextBox NotesBox;
        private TextBox OffsetBox;
        private ComboBox PanelSidesComboBox;
        private TextBox PrimaryBranchAttributeControl;
        private ComponentCatalog PrimaryBranchComponentCatalog;
        private TextBox PrimaryBranchComponentTextBox;
        private ComboBox PrimaryBranchConnectionComboBox;
        private ComboBox PrimaryBranchExtraField;
        private TextBox PrimaryBranchFifthField;
        private TextBox PrimaryBranchFirstTextBox;
        private TextBox PrimaryBranchFourthField;
        private ComboBox PrimaryBranchOptionComboBox;
        private TextBox PrimaryBranchOptionField;
        private TextBox PrimaryBranchSecondTextBox;
        private TextBox PrimaryBranchSixthField;
        private ComboBox PrimaryBranchThirdField;
        private ComboBox PrimaryBranchTypeComboBox;
        private ComponentCatalog PrimaryComponentCatalog;
        private TextBox PrimaryComponentTextBox;
        private ComboBox PrimaryConnectionComboBox;
        private ComboBox PrimaryExtraField;
        private TextBox PrimaryFifthField;
        private TextBox PrimaryFirstTextBox;
        private TextBox PrimaryFourthField;
        private ComboBox PrimaryOptionComboBox;
        private TextBox PrimaryOptionField;
        private TextBox PrimarySecondTextBox;
        private TextBox PrimarySixthField;
        private ComboBox PrimaryThirdField;
        private ComboBox PrimaryTypeComboBox;
        private TextBox SecondSideTextBox;
        private TextBox SecondaryBranchAttributeControl;
        private ComponentCatalog SecondaryBranchComponentCatalog;
        private TextBox SecondaryBranchComponentTextBox;
        private ComboBox SecondaryBranchConnectionComboBox;
        private ComboBox SecondaryBranchExtraField;
        private TextBox SecondaryBranchFifthField;
        private TextBox SecondaryBranchFirstTextBox;
        private TextBox SecondaryBranchFourthField;
        private ComboBox SecondaryBranchOptionComboBox;
        private TextBox SecondaryBranchOptionField;
        private TextBox SecondaryBranchSecondTextBox;
        private TextBox SecondaryBranchSixthField;
        private ComboBox SecondaryBranchThirdField;
        private ComboBox SecondaryBranchTypeComboBox;
        private ComponentCatalog SecondaryComponentCatalog;
        private TextBox SecondaryComponentTextBox;
        private ComboBox SecondaryConnectionComboBox;
        private ComboBox SecondaryExtraField;
        private TextBox SecondaryFifthField;
        private TextBox SecondaryFirstTextBox;
        private TextBox SecondaryFourthField;
        private ComboBox SecondaryOptionComboBox;
        private TextBox SecondaryOptionField;
        private TextBox SecondarySecondTextBox;
        private TextBox SecondarySixthField;
        private ComboBox SecondaryThirdField;
        private ComboBox SecondaryTypeComboBox;
        private ComboBox ShapeComboBox;
        private ComboBox SideComboBox;
        private TextBox SpacingBox;
        private TextBox ThicknessBox;
        private TextBox ThirdSideTextBox;
        private Button profileButton;
        private TextBox profileTextBox;

        /// <summary>
        /// One tab a group of settings, each control labelled with and bound to its PluginData key.
        /// Mode combos start at 0; other lists start with no choice and text fields empty, so the
        /// plug-in's defaults apply until the user sets them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.structuresExtender = new StructuresExtender(this);
            this.tabControl = new TabControl();
            this.tabControl.Dock = DockStyle.Fill;
            TableLayoutPanel page;

            page = this.AddPage("Part");
            this.AddTextBox(page, "Name");
            this.AddTextBox(page, "Class");
            this.AddTextBox(page, "Material");
            this.profileTextBox = this.AddTextBox(page, "Profile");
            this.profileButton = this.AddField(page, null, new Button());
            this.profileButton.Text = "...";
            this.AddTextBox(page, "PartPrefix");
            this.AddTextBox(page, "PartStartNumber");
            this.AddTextBox(page, "AssemblyPrefix");
            this.AddTextBox(page, "AssemblyStartNumber");
            this.AddComboBox(page, "OnPlanePos", PlanePositions);
            this.AddTextBox(page, "OnPlanePosOffset");
            this.AddComboBox(page, "RotationPos", Rotations);
            this.AddComboBox(page, "AtDepthPos", DepthPositions);
            this.AddTextBox(page, "AtDepthPosOffset");
            this.AddTextBox(page, "BendRadius");

            page = this.AddPage("Flanges");
            this.AddComboBox(page, "FlangeDirectionStr", Numbers(3));
            this.AddTextBox(page, "BeamFlangeGapS");
            this.AddTextBox(page, "BoolHeightBottomS");
            this.AddTextBox(page, "BoolHeightTopS");
            this.AddTextBox(page, "BoolWidthBottomS");
            this.AddTextBox(page, "BoolWidthTopS");
            this.AddTextBox(page, "FlangeHeightS");
            this.AddTextBox(page, "FlangeWidthS");
            this.AddComboBox(page, "FlangeDirectionEnd", Numbers(3));
            this.AddTextBox(page, "BeamFlangeGapEnd");
            this.AddTextBox(page, "BoolHeightBottomEnd");
            this.AddTextBox(page, "BoolHeightTopEnd");
            this.AddTextBox(page, "BoolWidthBottomEnd");
            this.AddTextBox(page, "BoolWidthTopEnd");
            this.AddTextBox(page, "FlangeHeightEnd");
            this.AddTextBox(page, "FlangeWidthEnd");
            this.AddComboBox(page, "ImgListFlangeHole", FlangeHoles);
            this.AddTextBox(page, "FlangeHoleWidth");
            this.AddTextBox(page, "FlangeHoleHeight");
            this.AddTextBox(page, "FlangeHoleOverlap");
            this.AddTextBox(page, "FlangeHoleChamfer");

            page = this.AddPage("Bolts");
            this.AddComboBox(page, "BoltSize", BoltSizes);
            this.AddComboBox(page, "BoltStandard", BoltStandards);
            this.AddComboBox(page, "BoltType", BoltTypes);
            this.AddComboBox(page, "BoltThread", BoltThreads);
            this.AddTextBox(page, "BoltTolerance");
            this.AddTextBox(page, "BoltCutLength");
            this.AddTextBox(page, "ExtraLength");
            this.AddTextBox(page, "BoltCount");
            this.AddTextBox(page, "BoltDistX");
            this.AddComboBox(page, "ImgListBoltsPos", Numbers(4));
            this.AddTextBox(page, "BoltsPosDepthOff");
            this.AddComboBox(page, "ImgListBoltsRotate", Numbers(3));
            this.AddComboBox(page, "BoltsVertDist", Numbers(4));
            this.AddTextBox(page, "BoltsVertDistOff");
            this.AddComboBox(page, "HoleType", HoleTypes);
            this.AddComboBox(page, "HoleSlotsIn", Numbers(5));
            this.AddComboBox(page, "HoleRotateSlots", SlotRotations);
            this.AddTextBox(page, "BoltHoleSizeHeight");
            this.AddTextBox(page, "BoltHoleSizeWidth");
            this.AddField(page, "Bolt", new CheckBox()).Checked = true;
            this.AddField(page, "Washer1", new CheckBox());
            this.AddField(page, "Washer2", new CheckBox());
            this.AddField(page, "Washers", new CheckBox()).Checked = true;
            this.AddField(page, "Nut1", new CheckBox()).Checked = true;
            this.AddField(page, "Nut2", new CheckBox());

            page = this.AddPage("Start connections");
            this.LayoutModeComboBox = this.AddComboBox(page, "ImgLCCStart", Numbers(8));
            this.PrimaryComponentCatalog = this.AddField(page, null, new ComponentCatalog());
            this.PrimaryComponentTextBox = this.AddTextBox(page, "TxtConnStartTR");
            this.PrimaryConnectionComboBox = this.AddField(page, "TxtConnSFileTR", new ComboBox());
            this.PrimaryTypeComboBox = this.AddComboBox(page, "CbUseFromAttrSTR", AttributeSources);
            this.PrimaryFirstTextBox = this.AddTextBox(page, "CbCCAtDepthPosSTR");
            this.PrimarySecondTextBox = this.AddTextBox(page, "CbCCOnPlanePosSTR");
            this.PrimaryThirdField = this.AddComboBox(page, "CbCCRotatePosSTR", Numbers(3));
            this.PrimaryFourthField = this.AddTextBox(page, "TxtAtDepthPosOffSTR");
            this.PrimaryFifthField = this.AddTextBox(page, "TxtOnPlaneOffsetSTR");
            this.PrimarySixthField = this.AddTextBox(page, "TxtRotOffsetSTR");
            this.PrimaryOptionComboBox = this.AddComboBox(page, "CbOrientationSTR", Numbers(7));
            this.PrimaryOptionField = this.AddTextBox(page, "TxtOriDegSTR");
            this.PrimaryExtraField = this.AddComboBox(page, "CbSOriginPosTopR", Numbers(3));
            this.SecondaryComponentCatalog = this.AddField(page, null, new ComponentCatalog());
            this.SecondaryComponentTextBox = this.AddTextBox(page, "TxtConnStartBR");
            this.SecondaryConnectionComboBox = this.AddField(page, "TxtConnSFileBR", new ComboBox());
            this.SecondaryTypeComboBox = this.AddComboBox(page, "CbUseFromAttrSBR", AttributeSources);
            this.SecondaryFirstTextBox = this.AddTextBox(page, "CbCCAtDepthPosSBR");
            this.SecondarySecondTextBox = this.AddTextBox(page, "CbCCOnPlanePosSBR");
            this.SecondaryThirdField = this.AddComboBox(page, "CbCCRotatePosSBR", Numbers(3));
            this.SecondaryFourthField = this.AddTextBox(page, "TxtAtDepthPosOffSBR");
            this.SecondaryFifthField = this.AddTextBox(page, "TxtOnPlaneOffsetSBR");
            this.SecondarySixthField = this.AddTextBox(page, "TxtRotOffsetSBR");
            this.SecondaryOptionComboBox = this.AddComboBox(page, "CbOrientationSBR", Numbers(7));
            this.SecondaryOptionField = this.AddTextBox(page, "TxtOriDegSBR");
            this.SecondaryExtraField = this.AddComboBox(page, "CbSOriginPosBR", Numbers(3));

            page = this.AddPage("End connections");
            this.BranchModeComboBox = this.AddComboBox(page, "ImgLCCEnd", Numbers(8));
            this.AddComboBox(page, "ImgLCCEndBt", Numbers(8));
            this.PrimaryBranchComponentCatalog = this.AddField(page, null, new ComponentCatalog());
            this.PrimaryBranchComponentTextBox = this.AddTextBox(page, "TxtConnETR");
            this.PrimaryBranchConnectionComboBox = this.AddField(page, null, new ComboBox());
            this.PrimaryBranchAttributeControl = this.AddTextBox(page, "TxtConnEFileTR");
            this.PrimaryBranchAttributeControl.Visible = false;
            this.PrimaryBranchTypeComboBox = this.AddComboBox(page, "CbUseFromAttrETR", AttributeSources);
            this.PrimaryBranchFirstTextBox = this.AddTextBox(page, "CbCCAtDepthPosETR");
            this.PrimaryBranchSecondTextBox = this.AddTextBox(page, "CbCCOnPlanePosETR");
            this.PrimaryBranchThirdField = this.AddComboBox(page, "CbCCRotatePosETR", Numbers(3));
            this.PrimaryBranchFourthField = this.AddTextBox(page, "TxtAtDepthPosOffETR");
            this.PrimaryBranchFifthField = this.AddTextBox(page, "TxtOnPlaneOffsetETR");
            this.PrimaryBranchSixthField = this.AddTextBox(page, "TxtRotOffsetETR");
            this.PrimaryBranchOptionComboBox = this.AddComboBox(page, "CbOrientationETR", Numbers(7));
            this.PrimaryBranchOptionField = this.AddTextBox(page, "TxtOriDegETR");
            this.PrimaryBranchExtraField = this.AddComboBox(page, "CbEOriginPosTopR", Numbers(3));
            this.SecondaryBranchComponentCatalog = this.AddField(page, null, new ComponentCatalog());
            this.SecondaryBranchComponentTextBox = this.AddTextBox(page, "TxtConnEBR");
            this.SecondaryBranchConnectionComboBox = this.AddField(page, null, new ComboBox());
            this.SecondaryBranchAttributeControl = this.AddTextBox(page, "TxtConnEFileBR");
            this.SecondaryBranchAttributeControl.Visible = false;
            this.SecondaryBranchTypeComboBox = this.AddComboBox(page, "CbUseFromAttrEBR", AttributeSources);
            this.SecondaryBranchFirstTextBox = this.AddTextBox(page, "CbCCAtDepthPosEBR");
            this.SecondaryBranchSecondTextBox = this.AddTextBox(page, "CbCCOnPlanePosEBR");
            this.SecondaryBranchThirdField = this.AddComboBox(page, "CbCCRotatePosEBR", Numbers(3));
            this.SecondaryBranchFourthField = this.AddTextBox(page, "TxtAtDepthPosOffEBR");
            this.SecondaryBranchFifthField = this.AddTextBox(page, "TxtOnPlaneOffsetEBR");
            this.SecondaryBranchSixthField = this.AddTextBox(page, "TxtRotOffsetEBR");
            this.SecondaryBranchOptionComboBox = this.AddComboBox(page, "CbOrientationEBR", Numbers(7));
            this.SecondaryBranchOptionField = this.AddTextBox(page, "TxtOriDegEBR");
            this.SecondaryBranchExtraField = this.AddComboBox(page, "CbEOriginPosBR", Numbers(3));

            page = this.AddPage("Start cuts");
            this.GroupSidesComboBox = this.AddComboBox(page, "ImgLCutStart", Numbers(8));
            this.GroupFrontFirstTextBox = this.AddTextBox(page, "TxtCutLengthST");
            this.GroupFrontSecondTextBox = this.AddTextBox(page, "TxtCutHeightST");
            this.GroupFrontThirdTextBox = this.AddTextBox(page, "TxtCutWidthST");
            this.GroupFrontFourthField = this.AddComboBox(page, "CbCutOnPlanePosST", PlanePositions);
            this.GroupFrontFifthField = this.AddTextBox(page, "TxtCutOPOffST");
            this.GroupFrontSixthField = this.AddComboBox(page, "CbCutAtDepthPosST", DepthPositions);
            this.GroupFrontSeventhField = this.AddTextBox(page, "TxtCutADPOffST");
            this.GroupFrontEighthField = this.AddComboBox(page, "CbCutOriginPosST", Numbers(3));
            this.GroupBackFirstTextBox = this.AddTextBox(page, "TxtCutLengthSB");
            this.GroupBackSecondTextBox = this.AddTextBox(page, "TxtCutHeightSB");
            this.GroupBackThirdTextBox = this.AddTextBox(page, "TxtCutWidthSB");
            this.GroupBackFourthField = this.AddComboBox(page, "CbCutOnPlanePosSB", PlanePositions);
            this.GroupBackFifthField = this.AddTextBox(page, "TxtCutOPOffSB");
            this.GroupBackSixthField = this.AddComboBox(page, "CbCutAtDepthPosSB", DepthPositions);
            this.GroupBackSeventhField = this.AddTextBox(page, "TxtCutADPOffSB");
            this.GroupBackEighthField = this.AddComboBox(page, "CbCutOriginPosSB", Numbers(3));

            page = this.AddPage("End cuts");
            this.PanelSidesComboBox = this.AddComboBox(page, "ImgLCutEnd", Numbers(8));
            this.FirstSideTextBox = this.AddTextBox(page, "TxtCutLengthET");
            this.SecondSideTextBox = this.AddTextBox(page, "TxtCutHeightET");
            this.ThirdSideTextBox = this.AddTextBox(page, "TxtCutWidthET");
            this.MaterialComboBox = this.AddComboBox(page, "CbCutOnPlanePosET", PlanePositions);
            this.GapBox = this.AddTextBox(page, "TxtCutOPOffET");
            this.GradeComboBox = this.AddComboBox(page, "CbCutAtDepthPosET", DepthPositions);
            this.ThicknessBox = this.AddTextBox(page, "TxtCutADPOffET");
            this.ShapeComboBox = this.AddComboBox(page, "CbCutOriginPosET", Numbers(3));
            this.AngleBox = this.AddTextBox(page, "TxtCutLengthEB");
            this.SpacingBox = this.AddTextBox(page, "TxtCutHeightEB");
            this.OffsetBox = this.AddTextBox(page, "TxtCutWidthEB");
            this.SideComboBox = this.AddComboBox(page, "CbCutOnPlanePosEB", PlanePositions);
            this.LengthBox = this.AddTextBox(page, "TxtCutOPOffEB");
            this.ModeComboBox = this.AddComboBox(page, "CbCutAtDepthPosEB", DepthPositions);
            this.NotesBox = this.AddTextBox(page, "TxtCutADPOffEB");
            this.BoltTypeComboBox = this.AddComboBox(page, "CbCutOriginPosEB", Numbers(3));

            this.LayoutModeComboBox.SelectedIndex = 0;
            this.BranchModeComboBox.SelectedIndex = 0;
            this.GroupSidesComboBox.SelectedIndex = 0;
            this.PanelSidesComboBox.SelectedIndex = 0;
            this.ApplyCatalogModeLayout(this, System.EventArgs.Empty);
            this.ApplyBranchModeLayout(this, System.EventArgs.Empty);
            this.ApplyGroupALayout(this, System.EventArgs.Empty);
            this.ApplyGroupBLayout(this, System.EventArgs.Empty);

            this.LayoutModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyCatalogModeLayout);
            this.PrimaryTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyPrimaryLayoutState);
            this.SecondaryTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplySecondaryLayoutState);
            this.PrimaryOptionComboBox.SelectedIndexChanged += new System.EventHandler(this.RefreshPrimaryOptionEnabled);
            this.SecondaryOptionComboBox.SelectedIndexChanged += new System.EventHandler(this.RefreshSecondaryOptionEnabled);
            this.PrimaryComponentCatalog.SelectionDone += new System.EventHandler(this.HandleFirstSelectionChanged);
            this.SecondaryComponentCatalog.SelectionDone += new System.EventHandler(this.HandleComponentSelected);
            this.PrimaryComponentTextBox.TextChanged += new System.EventHandler(this.HandleFirstTextChanged);
            this.SecondaryComponentTextBox.TextChanged += new System.EventHandler(this.HandleSecondTextChanged);
            this.BranchModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyBranchModeLayout);
            this.PrimaryBranchTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyPrimaryBranchState);
            this.SecondaryBranchTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplySecondaryBranchState);
            this.PrimaryBranchOptionComboBox.SelectedIndexChanged += new System.EventHandler(this.RefreshPrimaryBranchOptionEnabled);
            this.SecondaryBranchOptionComboBox.SelectedIndexChanged += new System.EventHandler(this.RefreshSecondaryBranchOptionEnabled);
            this.PrimaryBranchComponentCatalog.SelectionDone += new System.EventHandler(this.HandleThirdSelectionChanged);
            this.SecondaryBranchComponentCatalog.SelectionDone += new System.EventHandler(this.HandleFourthSelectionChanged);
            this.PrimaryBranchComponentTextBox.TextChanged += new System.EventHandler(this.HandleBranchTextChanged);
            this.SecondaryBranchComponentTextBox.TextChanged += new System.EventHandler(this.HandleBranchSecondTextChanged);
            this.PrimaryBranchConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.SaveFirstAttribute);
            this.PrimaryBranchConnectionComboBox.TextChanged += new System.EventHandler(this.SaveFirstAttribute);
            this.SecondaryBranchConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.SaveSecondAttribute);
            this.SecondaryBranchConnectionComboBox.TextChanged += new System.EventHandler(this.SaveSecondAttribute);
            this.GroupSidesComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyGroupALayout);
            this.PanelSidesComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyGroupBLayout);
            this.profileButton.Click += new System.EventHandler(this.ChooseProfileClick);

            this.okButton = new Button();
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkClick);
            this.applyButton = new Button();
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.ApplyClick);
            this.cancelButton = new Button();
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelClick);
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 34;
            buttonPanel.Controls.AddRange(new Control[] { this.okButton, this.applyButton, this.cancelButton });

            this.Controls.Add(this.tabControl);
            this.Controls.Add(buttonPanel);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(520, 640);
            this.Text = "PrivaTra";
        }

        private TableLayoutPanel AddPage(string title)
        {
            TabPage tabPage = new TabPage(title);
            TableLayoutPanel page = new TableLayoutPanel();
            page.ColumnCount = 2;
            page.Dock = DockStyle.Fill;
            page.AutoScroll = true;
            tabPage.Controls.Add(page);
            this.tabControl.TabPages.Add(tabPage);
            return page;
        }

        /// <summary>Adds a row: a label with the key and the control, bound to the key when there is one.</summary>
        private T AddField<T>(TableLayoutPanel page, string key, T control) where T : Control
        {
            Label label = new Label();
            label.Text = key ?? control.GetType().Name;
            label.AutoSize = true;
            control.Width = 240;
            if (key != null)
            {
                control.Name = key;
                this.structuresExtender.SetAttributeName(control, key);
            }

            page.Controls.Add(label);
            page.Controls.Add(control);

            return control;
        }

        private TextBox AddTextBox(TableLayoutPanel page, string key)
        {
            return this.AddField(page, key, new TextBox());
        }

        private ComboBox AddComboBox(TableLayoutPanel page, string key, string[] items)
        {
            ComboBox comboBox = this.AddField(page, key, new ComboBox());
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(items);
            return comboBox;
        }

        private static string[] Numbers(int count)
        {
            string[] numbers = new string[count];
            for (int i = 0; i < count; i++)
            {
                numbers[i] = i.ToString();
            }

            return numbers;
        }
    }
}
