/*
 * Keeps the form's controls enabled or disabled to match the current choices in its combo boxes.
 * Four mode combo boxes (LayoutModeComboBox, BranchModeComboBox, GroupSidesComboBox,
 * PanelSidesComboBox) each drive a switch on SelectedIndex that picks one routine: switch off the
 * controls of both sides, one side, the other side, or both. Per-side handlers for the type and
 * option combo boxes then adjust single fields, and most of them read the mode combo box again
 * before enabling anything. The class keeps no fields of its own, so all state is the controls'
 * Enabled and SelectedIndex values. Text and catalog handlers only pick the matching controls and
 * pass them on to the shared helpers UpdateConnectionFromText, ApplyCatalogSelection and
 * SetAttributeValue.
 */
using System;
using System.Windows.Forms;
using Tekla.Structures.Dialog;

namespace PrivaTra
{
	public partial class MainForm : PluginFormBase
	{
		/// <summary>
		/// Turns the primary option field on only when both the primary option and the layout mode
		/// have a nonzero index.
		/// </summary>
		private void RefreshPrimaryOptionEnabled(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.PrimaryOptionComboBox.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, and -1 passes the != 0 test. For
			// example, option -1 with mode 3 enables the field, option 2 with mode 0 disables it,
			// and option 0 disables it in any mode.
			if (selectedIndex != 0 && this.LayoutModeComboBox.SelectedIndex != 0)
			{
				this.PrimaryOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryOptionField.Enabled = false;
			}
		}

		/// <summary>
		/// Mirrors RefreshPrimaryOptionEnabled for the secondary option field. It uses the same
		/// layout-mode gate, so mode 0 always leaves the field disabled.
		/// </summary>
		private void RefreshSecondaryOptionEnabled(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.SecondaryOptionComboBox.SelectedIndex;
			if (selectedIndex != 0 && this.LayoutModeComboBox.SelectedIndex != 0)
			{
				this.SecondaryOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryOptionField.Enabled = false;
			}
		}

		/// <summary>
		/// Reacts to a change of the primary type. Type 0 hands input to the connection combo box
		/// and disables the six detail fields. Any other type does the reverse, but only when the
		/// layout mode has a positive index.
		/// </summary>
		private void ApplyPrimaryLayoutState(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.PrimaryTypeComboBox.SelectedIndex;
			// This branch runs before the mode is checked, so it applies in every mode. With mode
			// 0 and type 0, the connection combo box is enabled even though ClearAllLayout
			// disabled it.
			if (selectedIndex == 0)
			{
				this.PrimaryFirstTextBox.Enabled = false;
				this.PrimarySecondTextBox.Enabled = false;
				this.PrimaryThirdField.Enabled = false;
				this.PrimaryFourthField.Enabled = false;
				this.PrimaryFifthField.Enabled = false;
				this.PrimarySixthField.Enabled = false;
				this.PrimaryConnectionComboBox.Enabled = true;
				return;
			}
			// Only mode indices of 0 or below stop the enabling here. In that case the method
			// returns and every control keeps its current state. For example, with mode 2 and type
			// 1 the six primary fields still get enabled.
			if (this.LayoutModeComboBox.SelectedIndex == 0 || this.LayoutModeComboBox.SelectedIndex <= 0)
			{
				return;
			}
			// The six detail fields and the connection combo box are always set opposite to each
			// other. For a nonzero type the fields take the input and the connection choice is
			// locked.
			this.PrimaryFirstTextBox.Enabled = true;
			this.PrimarySecondTextBox.Enabled = true;
			this.PrimaryThirdField.Enabled = true;
			this.PrimaryFourthField.Enabled = true;
			this.PrimaryFifthField.Enabled = true;
			this.PrimarySixthField.Enabled = true;
			this.PrimaryConnectionComboBox.Enabled = false;
		}

		/// <summary>
		/// Reacts to a change of the secondary type with the same split as ApplyPrimaryLayoutState.
		/// It refuses to enable anything in more layout modes than the primary version does.
		/// </summary>
		private void ApplySecondaryLayoutState(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.SecondaryTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.SecondaryFirstTextBox.Enabled = false;
				this.SecondarySecondTextBox.Enabled = false;
				this.SecondaryThirdField.Enabled = false;
				this.SecondaryFourthField.Enabled = false;
				this.SecondaryFifthField.Enabled = false;
				this.SecondarySixthField.Enabled = false;
				this.SecondaryConnectionComboBox.Enabled = true;
				return;
			}
			// The excluded indices 0, 1, 4 and 7 (and any negative index) are exactly the modes in
			// which ApplyCatalogModeLayout disables the whole secondary side. So this handler does
			// not re-enable secondary fields under those modes. Mode 2, 3, 5, 6 or higher lets it
			// through.
			if (this.LayoutModeComboBox.SelectedIndex == 0 || this.LayoutModeComboBox.SelectedIndex <= 0 || this.LayoutModeComboBox.SelectedIndex == 1 || this.LayoutModeComboBox.SelectedIndex == 4 || this.LayoutModeComboBox.SelectedIndex == 7)
			{
				return;
			}
			this.SecondaryFirstTextBox.Enabled = true;
			this.SecondarySecondTextBox.Enabled = true;
			this.SecondaryThirdField.Enabled = true;
			this.SecondaryFourthField.Enabled = true;
			this.SecondaryFifthField.Enabled = true;
			this.SecondarySixthField.Enabled = true;
			this.SecondaryConnectionComboBox.Enabled = false;
		}

		/// <summary>
		/// Serves the secondary side; HandleFirstSelectionChanged is the primary counterpart.
		/// </summary>
		private void HandleComponentSelected(object sender, EventArgs e)
		{
			this.ApplyCatalogSelection(this.SecondaryComponentCatalog, this.SecondaryComponentTextBox);
		}

		private void HandleFirstSelectionChanged(object sender, EventArgs e)
		{
			this.ApplyCatalogSelection(this.PrimaryComponentCatalog, this.PrimaryComponentTextBox);
		}

		/// <summary>
		/// Maps the layout mode index to one of four routines: 0 turns everything off; 1, 4 and 7
		/// keep only the primary side; 2 keeps only the secondary side; 3, 5 and 6 turn both sides
		/// on. Adding a new mode index means adding a case here. Otherwise it falls through to the
		/// full layout.
		/// </summary>
		private void ApplyCatalogModeLayout(object sender, EventArgs e)
		{
			switch (this.LayoutModeComboBox.SelectedIndex)
			{
				case 0:
					this.ClearAllLayout();
					return;
				case 1:
					this.ApplyFirstPageLayout();
					return;
				case 2:
					this.ApplyReducedLayout();
					return;
				case 3:
					this.ApplyFullLayout();
					return;
				case 4:
					this.ApplyFirstPageLayout();
					return;
				case 5:
					this.ApplyFullLayout();
					return;
				case 6:
					this.ApplyFullLayout();
					return;
				case 7:
					this.ApplyFirstPageLayout();
					return;
				// The default branch also catches -1 (no selection) and any index above 7. For
				// example, if nothing is selected, both sides are enabled.
				default:
					this.ApplyFullLayout();
					return;
			}
		}

		/// <summary>
		/// Enables the primary side and disables the whole secondary side. Each of the 26 controls
		/// on the two sides is assigned, so the result depends only on the current type and option
		/// selections, not on the previous layout.
		/// </summary>
		private void ApplyFirstPageLayout()
		{
			int selectedIndex;
			selectedIndex = this.PrimaryTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.PrimaryConnectionComboBox.Enabled = true;
			}
			else
			{
				this.PrimaryConnectionComboBox.Enabled = false;
			}
			this.PrimaryComponentTextBox.Enabled = true;
			this.PrimaryTypeComboBox.Enabled = true;
			this.PrimaryOptionComboBox.Enabled = true;
			((Control)this.PrimaryComponentCatalog).Enabled = true;
			this.PrimaryExtraField.Enabled = true;
			if (this.PrimaryOptionComboBox.SelectedIndex != 0)
			{
				this.PrimaryOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryOptionField.Enabled = false;
			}
			// Here only type index 1 enables the six detail fields, while ApplyPrimaryLayoutState
			// enables them for any nonzero type. For example, with type 2 this routine disables
			// both the six fields and the connection combo box.
			if (this.PrimaryTypeComboBox.SelectedIndex == 1)
			{
				this.PrimaryFirstTextBox.Enabled = true;
				this.PrimarySecondTextBox.Enabled = true;
				this.PrimaryThirdField.Enabled = true;
				this.PrimaryFourthField.Enabled = true;
				this.PrimaryFifthField.Enabled = true;
				this.PrimarySixthField.Enabled = true;
			}
			else
			{
				this.PrimaryFirstTextBox.Enabled = false;
				this.PrimarySecondTextBox.Enabled = false;
				this.PrimaryThirdField.Enabled = false;
				this.PrimaryFourthField.Enabled = false;
				this.PrimaryFifthField.Enabled = false;
				this.PrimarySixthField.Enabled = false;
			}
			// The secondary side is switched off as a block, whatever its type and option
			// selections are.
			this.SecondaryComponentTextBox.Enabled = false;
			((Control)this.SecondaryComponentCatalog).Enabled = false;
			this.SecondaryTypeComboBox.Enabled = false;
			this.SecondaryConnectionComboBox.Enabled = false;
			this.SecondaryFirstTextBox.Enabled = false;
			this.SecondarySecondTextBox.Enabled = false;
			this.SecondaryThirdField.Enabled = false;
			this.SecondaryFourthField.Enabled = false;
			this.SecondaryFifthField.Enabled = false;
			this.SecondarySixthField.Enabled = false;
			this.SecondaryOptionComboBox.Enabled = false;
			this.SecondaryOptionField.Enabled = false;
			this.SecondaryExtraField.Enabled = false;
		}

		/// <summary>
		/// Enables both sides. Within each side, the connection combo box, the option field and the
		/// six detail fields still follow that side's type and option selections.
		/// </summary>
		private void ApplyFullLayout()
		{
			this.SecondaryComponentTextBox.Enabled = true;
			((Control)this.SecondaryComponentCatalog).Enabled = true;
			this.SecondaryTypeComboBox.Enabled = true;
			// Type index 0 means the connection combo box is used; any other index, including -1,
			// locks it.
			if (this.SecondaryTypeComboBox.SelectedIndex == 0)
			{
				this.SecondaryConnectionComboBox.Enabled = true;
			}
			else
			{
				this.SecondaryConnectionComboBox.Enabled = false;
			}
			this.SecondaryOptionComboBox.Enabled = true;
			if (this.SecondaryOptionComboBox.SelectedIndex != 0)
			{
				this.SecondaryOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryOptionField.Enabled = false;
			}
			this.SecondaryExtraField.Enabled = true;
			// As on the primary side, only type index 1 opens the six secondary detail fields.
			if (this.SecondaryTypeComboBox.SelectedIndex == 1)
			{
				this.SecondaryFirstTextBox.Enabled = true;
				this.SecondarySecondTextBox.Enabled = true;
				this.SecondaryThirdField.Enabled = true;
				this.SecondaryFourthField.Enabled = true;
				this.SecondaryFifthField.Enabled = true;
				this.SecondarySixthField.Enabled = true;
			}
			else
			{
				this.SecondaryFirstTextBox.Enabled = false;
				this.SecondarySecondTextBox.Enabled = false;
				this.SecondaryThirdField.Enabled = false;
				this.SecondaryFourthField.Enabled = false;
				this.SecondaryFifthField.Enabled = false;
				this.SecondarySixthField.Enabled = false;
			}
			this.PrimaryComponentTextBox.Enabled = true;
			((Control)this.PrimaryComponentCatalog).Enabled = true;
			this.PrimaryTypeComboBox.Enabled = true;
			if (this.PrimaryTypeComboBox.SelectedIndex == 0)
			{
				this.PrimaryConnectionComboBox.Enabled = true;
			}
			else
			{
				this.PrimaryConnectionComboBox.Enabled = false;
			}
			this.PrimaryOptionComboBox.Enabled = true;
			if (this.PrimaryOptionComboBox.SelectedIndex != 0)
			{
				this.PrimaryOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryOptionField.Enabled = false;
			}
			this.PrimaryExtraField.Enabled = true;
			if (this.PrimaryTypeComboBox.SelectedIndex == 1)
			{
				this.PrimaryFirstTextBox.Enabled = true;
				this.PrimarySecondTextBox.Enabled = true;
				this.PrimaryThirdField.Enabled = true;
				this.PrimaryFourthField.Enabled = true;
				this.PrimaryFifthField.Enabled = true;
				this.PrimarySixthField.Enabled = true;
				// Returning here skips the six assignments below, which switch the fields off for
				// every type other than 1.
				return;
			}
			this.PrimaryFirstTextBox.Enabled = false;
			this.PrimarySecondTextBox.Enabled = false;
			this.PrimaryThirdField.Enabled = false;
			this.PrimaryFourthField.Enabled = false;
			this.PrimaryFifthField.Enabled = false;
			this.PrimarySixthField.Enabled = false;
		}

		/// <summary>
		/// Mirror image of ApplyFirstPageLayout. The secondary side is enabled using its own type
		/// and option rules, and all thirteen primary controls are disabled.
		/// </summary>
		private void ApplyReducedLayout()
		{
			int selectedIndex;
			selectedIndex = this.SecondaryTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.SecondaryConnectionComboBox.Enabled = true;
			}
			else
			{
				this.SecondaryConnectionComboBox.Enabled = false;
			}
			this.SecondaryComponentTextBox.Enabled = true;
			this.SecondaryTypeComboBox.Enabled = true;
			this.SecondaryOptionComboBox.Enabled = true;
			((Control)this.SecondaryComponentCatalog).Enabled = true;
			this.SecondaryExtraField.Enabled = true;
			if (this.SecondaryOptionComboBox.SelectedIndex != 0)
			{
				this.SecondaryOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryOptionField.Enabled = false;
			}
			if (this.SecondaryTypeComboBox.SelectedIndex == 1)
			{
				this.SecondaryFirstTextBox.Enabled = true;
				this.SecondarySecondTextBox.Enabled = true;
				this.SecondaryThirdField.Enabled = true;
				this.SecondaryFourthField.Enabled = true;
				this.SecondaryFifthField.Enabled = true;
				this.SecondarySixthField.Enabled = true;
			}
			else
			{
				this.SecondaryFirstTextBox.Enabled = false;
				this.SecondarySecondTextBox.Enabled = false;
				this.SecondaryThirdField.Enabled = false;
				this.SecondaryFourthField.Enabled = false;
				this.SecondaryFifthField.Enabled = false;
				this.SecondarySixthField.Enabled = false;
			}
			// The primary side is switched off as a block, whatever its selections are.
			this.PrimaryComponentTextBox.Enabled = false;
			((Control)this.PrimaryComponentCatalog).Enabled = false;
			this.PrimaryTypeComboBox.Enabled = false;
			this.PrimaryConnectionComboBox.Enabled = false;
			this.PrimaryFirstTextBox.Enabled = false;
			this.PrimarySecondTextBox.Enabled = false;
			this.PrimaryThirdField.Enabled = false;
			this.PrimaryFourthField.Enabled = false;
			this.PrimaryFifthField.Enabled = false;
			this.PrimarySixthField.Enabled = false;
			this.PrimaryOptionComboBox.Enabled = false;
			this.PrimaryOptionField.Enabled = false;
			this.PrimaryExtraField.Enabled = false;
		}

		/// <summary>
		/// Disables all 26 controls of both sides, ignoring every type and option selection. It is
		/// used for layout mode 0.
		/// </summary>
		private void ClearAllLayout()
		{
			this.SecondaryComponentTextBox.Enabled = false;
			((Control)this.SecondaryComponentCatalog).Enabled = false;
			this.SecondaryTypeComboBox.Enabled = false;
			this.SecondaryConnectionComboBox.Enabled = false;
			this.SecondaryFirstTextBox.Enabled = false;
			this.SecondarySecondTextBox.Enabled = false;
			this.SecondaryThirdField.Enabled = false;
			this.SecondaryFourthField.Enabled = false;
			this.SecondaryFifthField.Enabled = false;
			this.SecondarySixthField.Enabled = false;
			this.SecondaryOptionComboBox.Enabled = false;
			this.SecondaryOptionField.Enabled = false;
			this.SecondaryExtraField.Enabled = false;
			this.PrimaryComponentTextBox.Enabled = false;
			((Control)this.PrimaryComponentCatalog).Enabled = false;
			this.PrimaryTypeComboBox.Enabled = false;
			this.PrimaryConnectionComboBox.Enabled = false;
			this.PrimaryFirstTextBox.Enabled = false;
			this.PrimarySecondTextBox.Enabled = false;
			this.PrimaryThirdField.Enabled = false;
			this.PrimaryFourthField.Enabled = false;
			this.PrimaryFifthField.Enabled = false;
			this.PrimarySixthField.Enabled = false;
			this.PrimaryOptionComboBox.Enabled = false;
			this.PrimaryOptionField.Enabled = false;
			this.PrimaryExtraField.Enabled = false;
		}

		/// <summary>
		/// The sender is cast to TextBox, so this handler must only be attached to TextBox events.
		/// Any other sender throws InvalidCastException. The typed text is paired with the primary
		/// connection combo box.
		/// </summary>
		private void HandleFirstTextChanged(object sender, EventArgs e)
		{
			this.UpdateConnectionFromText(((TextBox)sender).Text, this.PrimaryConnectionComboBox);
		}

		/// <summary>
		/// Same as HandleFirstTextChanged, but the text is paired with the secondary connection
		/// combo box.
		/// </summary>
		private void HandleSecondTextChanged(object sender, EventArgs e)
		{
			this.UpdateConnectionFromText(((TextBox)sender).Text, this.SecondaryConnectionComboBox);
		}

		/// <summary>
		/// Writes the primary branch connection text through SetAttributeValue into the primary
		/// branch attribute control.
		/// </summary>
		private void SaveFirstAttribute(object sender, EventArgs e)
		{
			// When no branch component is entered, nothing is written, so the attribute control
			// keeps whatever value it already held.
			if (this.PrimaryBranchComponentTextBox.Text != string.Empty)
			{
				this.SetAttributeValue(this.PrimaryBranchAttributeControl, this.PrimaryBranchConnectionComboBox.Text);
			}
		}

		/// <summary>
		/// Secondary branch counterpart of SaveFirstAttribute, with the same empty-text guard.
		/// </summary>
		private void SaveSecondAttribute(object sender, EventArgs e)
		{
			// An empty secondary branch component text box skips the write entirely.
			if (this.SecondaryBranchComponentTextBox.Text != string.Empty)
			{
				this.SetAttributeValue(this.SecondaryBranchAttributeControl, this.SecondaryBranchConnectionComboBox.Text);
			}
		}

		/// <summary>
		/// Same two-condition rule as RefreshPrimaryOptionEnabled, but it is gated by the branch mode.
		/// </summary>
		private void RefreshPrimaryBranchOptionEnabled(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.PrimaryBranchOptionComboBox.SelectedIndex;
			// For example, branch option 1 with branch mode 0 disables the field. An unselected
			// option (-1) with branch mode 2 enables it.
			if (selectedIndex != 0 && this.BranchModeComboBox.SelectedIndex != 0)
			{
				this.PrimaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryBranchOptionField.Enabled = false;
			}
		}

		/// <summary>
		/// Secondary branch version of the option rule. It reads the same BranchModeComboBox, so
		/// branch mode 0 disables both branch option fields.
		/// </summary>
		private void RefreshSecondaryBranchOptionEnabled(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.SecondaryBranchOptionComboBox.SelectedIndex;
			// Both conditions must hold; a zero index in either combo box disables the field.
			if (selectedIndex != 0 && this.BranchModeComboBox.SelectedIndex != 0)
			{
				this.SecondaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryBranchOptionField.Enabled = false;
			}
		}

		/// <summary>
		/// Branch counterpart of ApplyPrimaryLayoutState. Type 0 enables the connection combo box
		/// and disables the six detail fields. Any other type reverses that, but only when the
		/// branch mode has a positive index.
		/// </summary>
		private void ApplyPrimaryBranchState(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.PrimaryBranchTypeComboBox.SelectedIndex;
			// This check comes before the mode check, so type 0 takes effect in every branch mode,
			// including 0.
			if (selectedIndex == 0)
			{
				this.PrimaryBranchFirstTextBox.Enabled = false;
				this.PrimaryBranchSecondTextBox.Enabled = false;
				this.PrimaryBranchThirdField.Enabled = false;
				this.PrimaryBranchFourthField.Enabled = false;
				this.PrimaryBranchFifthField.Enabled = false;
				this.PrimaryBranchSixthField.Enabled = false;
				this.PrimaryBranchConnectionComboBox.Enabled = true;
				return;
			}
			// For non-positive branch modes the method returns without touching any control, so
			// earlier states stay as they were.
			if (this.BranchModeComboBox.SelectedIndex == 0 || this.BranchModeComboBox.SelectedIndex <= 0)
			{
				return;
			}
			this.PrimaryBranchFirstTextBox.Enabled = true;
			this.PrimaryBranchSecondTextBox.Enabled = true;
			this.PrimaryBranchThirdField.Enabled = true;
			this.PrimaryBranchFourthField.Enabled = true;
			this.PrimaryBranchFifthField.Enabled = true;
			this.PrimaryBranchSixthField.Enabled = true;
			this.PrimaryBranchConnectionComboBox.Enabled = false;
		}

		/// <summary>
		/// Secondary branch counterpart of ApplySecondaryLayoutState, gated by BranchModeComboBox
		/// instead of LayoutModeComboBox.
		/// </summary>
		private void ApplySecondaryBranchState(object sender, EventArgs e)
		{
			int selectedIndex;
			selectedIndex = this.SecondaryBranchTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.SecondaryBranchFirstTextBox.Enabled = false;
				this.SecondaryBranchSecondTextBox.Enabled = false;
				this.SecondaryBranchThirdField.Enabled = false;
				this.SecondaryBranchFourthField.Enabled = false;
				this.SecondaryBranchFifthField.Enabled = false;
				this.SecondaryBranchSixthField.Enabled = false;
				this.SecondaryBranchConnectionComboBox.Enabled = true;
				return;
			}
			// Branch modes 0, 1, 4, 7 and negative indices are the ones in which
			// ApplyBranchModeLayout switches the secondary branch side off. So this handler leaves
			// that side alone in those modes.
			if (this.BranchModeComboBox.SelectedIndex == 0 || this.BranchModeComboBox.SelectedIndex <= 0 || this.BranchModeComboBox.SelectedIndex == 1 || this.BranchModeComboBox.SelectedIndex == 4 || this.BranchModeComboBox.SelectedIndex == 7)
			{
				return;
			}
			this.SecondaryBranchFirstTextBox.Enabled = true;
			this.SecondaryBranchSecondTextBox.Enabled = true;
			this.SecondaryBranchThirdField.Enabled = true;
			this.SecondaryBranchFourthField.Enabled = true;
			this.SecondaryBranchFifthField.Enabled = true;
			this.SecondaryBranchSixthField.Enabled = true;
			this.SecondaryBranchConnectionComboBox.Enabled = false;
		}

		/// <summary>
		/// Pairs the primary branch catalog with the primary branch component text box.
		/// </summary>
		private void HandleThirdSelectionChanged(object sender, EventArgs e)
		{
			this.ApplyCatalogSelection(this.PrimaryBranchComponentCatalog, this.PrimaryBranchComponentTextBox);
		}

		/// <summary>
		/// Pairs the secondary branch catalog with the secondary branch component text box.
		/// </summary>
		private void HandleFourthSelectionChanged(object sender, EventArgs e)
		{
			this.ApplyCatalogSelection(this.SecondaryBranchComponentCatalog, this.SecondaryBranchComponentTextBox);
		}

		/// <summary>
		/// Same index-to-routine table as ApplyCatalogModeLayout, applied to the branch controls: 0
		/// clears; 1, 4 and 7 keep only the primary branch; 2 keeps only the secondary branch; 3,
		/// 5, 6 and anything else, including -1, enable both.
		/// </summary>
		private void ApplyBranchModeLayout(object sender, EventArgs e)
		{
			switch (this.BranchModeComboBox.SelectedIndex)
			{
				case 0:
					this.ClearBranchLayout();
					return;
				case 1:
					this.ApplyBranchOneLayout();
					return;
				case 2:
					this.ApplyBranchTwoLayout();
					return;
				case 3:
					this.ApplyFullBranchLayout();
					return;
				case 4:
					this.ApplyBranchOneLayout();
					return;
				case 5:
					this.ApplyFullBranchLayout();
					return;
				case 6:
					this.ApplyFullBranchLayout();
					return;
				case 7:
					this.ApplyBranchOneLayout();
					return;
				default:
					this.ApplyFullBranchLayout();
					return;
			}
		}

		/// <summary>
		/// Enables both branch sides. The connection combo box, option field and six detail fields
		/// on each side follow that side's type and option indices, exactly as in ApplyFullLayout.
		/// </summary>
		private void ApplyFullBranchLayout()
		{
			this.SecondaryBranchComponentTextBox.Enabled = true;
			((Control)this.SecondaryBranchComponentCatalog).Enabled = true;
			this.SecondaryBranchTypeComboBox.Enabled = true;
			if (this.SecondaryBranchTypeComboBox.SelectedIndex == 0)
			{
				this.SecondaryBranchConnectionComboBox.Enabled = true;
			}
			else
			{
				this.SecondaryBranchConnectionComboBox.Enabled = false;
			}
			this.SecondaryBranchOptionComboBox.Enabled = true;
			if (this.SecondaryBranchOptionComboBox.SelectedIndex != 0)
			{
				this.SecondaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryBranchOptionField.Enabled = false;
			}
			this.SecondaryBranchExtraField.Enabled = true;
			if (this.SecondaryBranchTypeComboBox.SelectedIndex == 1)
			{
				this.SecondaryBranchFirstTextBox.Enabled = true;
				this.SecondaryBranchSecondTextBox.Enabled = true;
				this.SecondaryBranchThirdField.Enabled = true;
				this.SecondaryBranchFourthField.Enabled = true;
				this.SecondaryBranchFifthField.Enabled = true;
				this.SecondaryBranchSixthField.Enabled = true;
			}
			else
			{
				this.SecondaryBranchFirstTextBox.Enabled = false;
				this.SecondaryBranchSecondTextBox.Enabled = false;
				this.SecondaryBranchThirdField.Enabled = false;
				this.SecondaryBranchFourthField.Enabled = false;
				this.SecondaryBranchFifthField.Enabled = false;
				this.SecondaryBranchSixthField.Enabled = false;
			}
			this.PrimaryBranchComponentTextBox.Enabled = true;
			((Control)this.PrimaryBranchComponentCatalog).Enabled = true;
			this.PrimaryBranchTypeComboBox.Enabled = true;
			if (this.PrimaryBranchTypeComboBox.SelectedIndex == 0)
			{
				this.PrimaryBranchConnectionComboBox.Enabled = true;
			}
			else
			{
				this.PrimaryBranchConnectionComboBox.Enabled = false;
			}
			this.PrimaryBranchOptionComboBox.Enabled = true;
			if (this.PrimaryBranchOptionComboBox.SelectedIndex != 0)
			{
				this.PrimaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryBranchOptionField.Enabled = false;
			}
			this.PrimaryBranchExtraField.Enabled = true;
			if (this.PrimaryBranchTypeComboBox.SelectedIndex == 1)
			{
				this.PrimaryBranchFirstTextBox.Enabled = true;
				this.PrimaryBranchSecondTextBox.Enabled = true;
				this.PrimaryBranchThirdField.Enabled = true;
				this.PrimaryBranchFourthField.Enabled = true;
				this.PrimaryBranchFifthField.Enabled = true;
				this.PrimaryBranchSixthField.Enabled = true;
				// Returning here keeps the six primary branch fields enabled for type 1. Every
				// other type falls through to the disabling block.
				return;
			}
			this.PrimaryBranchFirstTextBox.Enabled = false;
			this.PrimaryBranchSecondTextBox.Enabled = false;
			this.PrimaryBranchThirdField.Enabled = false;
			this.PrimaryBranchFourthField.Enabled = false;
			this.PrimaryBranchFifthField.Enabled = false;
			this.PrimaryBranchSixthField.Enabled = false;
		}

		/// <summary>
		/// Enables only the primary branch side and disables all thirteen secondary branch
		/// controls. Only type index 1 opens the six primary branch detail fields.
		/// </summary>
		private void ApplyBranchOneLayout()
		{
			int selectedIndex;
			selectedIndex = this.PrimaryBranchTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.PrimaryBranchConnectionComboBox.Enabled = true;
			}
			else
			{
				this.PrimaryBranchConnectionComboBox.Enabled = false;
			}
			this.PrimaryBranchComponentTextBox.Enabled = true;
			this.PrimaryBranchTypeComboBox.Enabled = true;
			this.PrimaryBranchOptionComboBox.Enabled = true;
			((Control)this.PrimaryBranchComponentCatalog).Enabled = true;
			this.PrimaryBranchExtraField.Enabled = true;
			if (this.PrimaryBranchOptionComboBox.SelectedIndex != 0)
			{
				this.PrimaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.PrimaryBranchOptionField.Enabled = false;
			}
			// For example, a primary branch type of 2 disables the six fields here, even though
			// ApplyPrimaryBranchState would enable them for that type.
			if (this.PrimaryBranchTypeComboBox.SelectedIndex == 1)
			{
				this.PrimaryBranchFirstTextBox.Enabled = true;
				this.PrimaryBranchSecondTextBox.Enabled = true;
				this.PrimaryBranchThirdField.Enabled = true;
				this.PrimaryBranchFourthField.Enabled = true;
				this.PrimaryBranchFifthField.Enabled = true;
				this.PrimaryBranchSixthField.Enabled = true;
			}
			else
			{
				this.PrimaryBranchFirstTextBox.Enabled = false;
				this.PrimaryBranchSecondTextBox.Enabled = false;
				this.PrimaryBranchThirdField.Enabled = false;
				this.PrimaryBranchFourthField.Enabled = false;
				this.PrimaryBranchFifthField.Enabled = false;
				this.PrimaryBranchSixthField.Enabled = false;
			}
			this.SecondaryBranchComponentTextBox.Enabled = false;
			((Control)this.SecondaryBranchComponentCatalog).Enabled = false;
			this.SecondaryBranchTypeComboBox.Enabled = false;
			this.SecondaryBranchConnectionComboBox.Enabled = false;
			this.SecondaryBranchFirstTextBox.Enabled = false;
			this.SecondaryBranchSecondTextBox.Enabled = false;
			this.SecondaryBranchThirdField.Enabled = false;
			this.SecondaryBranchFourthField.Enabled = false;
			this.SecondaryBranchFifthField.Enabled = false;
			this.SecondaryBranchSixthField.Enabled = false;
			this.SecondaryBranchOptionComboBox.Enabled = false;
			this.SecondaryBranchOptionField.Enabled = false;
			this.SecondaryBranchExtraField.Enabled = false;
		}

		/// <summary>
		/// Enables only the secondary branch side and disables all thirteen primary branch
		/// controls. The secondary branch fields follow the same type and option rules as in
		/// ApplyFullBranchLayout.
		/// </summary>
		private void ApplyBranchTwoLayout()
		{
			int selectedIndex;
			selectedIndex = this.SecondaryBranchTypeComboBox.SelectedIndex;
			if (selectedIndex == 0)
			{
				this.SecondaryBranchConnectionComboBox.Enabled = true;
			}
			else
			{
				this.SecondaryBranchConnectionComboBox.Enabled = false;
			}
			this.SecondaryBranchComponentTextBox.Enabled = true;
			this.SecondaryBranchTypeComboBox.Enabled = true;
			this.SecondaryBranchOptionComboBox.Enabled = true;
			((Control)this.SecondaryBranchComponentCatalog).Enabled = true;
			this.SecondaryBranchExtraField.Enabled = true;
			if (this.SecondaryBranchOptionComboBox.SelectedIndex != 0)
			{
				this.SecondaryBranchOptionField.Enabled = true;
			}
			else
			{
				this.SecondaryBranchOptionField.Enabled = false;
			}
			if (this.SecondaryBranchTypeComboBox.SelectedIndex == 1)
			{
				this.SecondaryBranchFirstTextBox.Enabled = true;
				this.SecondaryBranchSecondTextBox.Enabled = true;
				this.SecondaryBranchThirdField.Enabled = true;
				this.SecondaryBranchFourthField.Enabled = true;
				this.SecondaryBranchFifthField.Enabled = true;
				this.SecondaryBranchSixthField.Enabled = true;
			}
			else
			{
				this.SecondaryBranchFirstTextBox.Enabled = false;
				this.SecondaryBranchSecondTextBox.Enabled = false;
				this.SecondaryBranchThirdField.Enabled = false;
				this.SecondaryBranchFourthField.Enabled = false;
				this.SecondaryBranchFifthField.Enabled = false;
				this.SecondaryBranchSixthField.Enabled = false;
			}
			this.PrimaryBranchComponentTextBox.Enabled = false;
			((Control)this.PrimaryBranchComponentCatalog).Enabled = false;
			this.PrimaryBranchTypeComboBox.Enabled = false;
			this.PrimaryBranchConnectionComboBox.Enabled = false;
			this.PrimaryBranchFirstTextBox.Enabled = false;
			this.PrimaryBranchSecondTextBox.Enabled = false;
			this.PrimaryBranchThirdField.Enabled = false;
			this.PrimaryBranchFourthField.Enabled = false;
			this.PrimaryBranchFifthField.Enabled = false;
			this.PrimaryBranchSixthField.Enabled = false;
			this.PrimaryBranchOptionComboBox.Enabled = false;
			this.PrimaryBranchOptionField.Enabled = false;
			this.PrimaryBranchExtraField.Enabled = false;
		}

		/// <summary>
		/// Disables all 26 branch controls regardless of their selections. It is used for branch
		/// mode 0.
		/// </summary>
		private void ClearBranchLayout()
		{
			this.SecondaryBranchComponentTextBox.Enabled = false;
			((Control)this.SecondaryBranchComponentCatalog).Enabled = false;
			this.SecondaryBranchTypeComboBox.Enabled = false;
			this.SecondaryBranchConnectionComboBox.Enabled = false;
			this.SecondaryBranchFirstTextBox.Enabled = false;
			this.SecondaryBranchSecondTextBox.Enabled = false;
			this.SecondaryBranchThirdField.Enabled = false;
			this.SecondaryBranchFourthField.Enabled = false;
			this.SecondaryBranchFifthField.Enabled = false;
			this.SecondaryBranchSixthField.Enabled = false;
			this.SecondaryBranchOptionComboBox.Enabled = false;
			this.SecondaryBranchOptionField.Enabled = false;
			this.SecondaryBranchExtraField.Enabled = false;
			this.PrimaryBranchComponentTextBox.Enabled = false;
			((Control)this.PrimaryBranchComponentCatalog).Enabled = false;
			this.PrimaryBranchTypeComboBox.Enabled = false;
			this.PrimaryBranchConnectionComboBox.Enabled = false;
			this.PrimaryBranchFirstTextBox.Enabled = false;
			this.PrimaryBranchSecondTextBox.Enabled = false;
			this.PrimaryBranchThirdField.Enabled = false;
			this.PrimaryBranchFourthField.Enabled = false;
			this.PrimaryBranchFifthField.Enabled = false;
			this.PrimaryBranchSixthField.Enabled = false;
			this.PrimaryBranchOptionComboBox.Enabled = false;
			this.PrimaryBranchOptionField.Enabled = false;
			this.PrimaryBranchExtraField.Enabled = false;
		}

		/// <summary>
		/// Casts the sender to TextBox, so it must only be wired to TextBox events. The text is
		/// paired with the primary branch connection combo box.
		/// </summary>
		private void HandleBranchTextChanged(object sender, EventArgs e)
		{
			this.UpdateConnectionFromText(((TextBox)sender).Text, this.PrimaryBranchConnectionComboBox);
		}

		/// <summary>
		/// Same cast rule; the text is paired with the secondary branch connection combo box.
		/// </summary>
		private void HandleBranchSecondTextChanged(object sender, EventArgs e)
		{
			this.UpdateConnectionFromText(((TextBox)sender).Text, this.SecondaryBranchConnectionComboBox);
		}

		/// <summary>
		/// Uses the same index table as the other mode switches: 0 disables all sixteen group
		/// controls; 1, 4 and 7 enable only the front eight; 2 enables only the back eight; 3, 5, 6
		/// and any other index, including -1, enable all sixteen.
		/// </summary>
		private void ApplyGroupALayout(object sender, EventArgs e)
		{
			switch (this.GroupSidesComboBox.SelectedIndex)
			{
				case 0:
					this.HideGroupAll();
					return;
				case 1:
					this.ShowGroupAlternate();
					return;
				case 2:
					this.ShowGroupPartial();
					return;
				case 3:
					this.ShowGroupFull();
					return;
				case 4:
					this.ShowGroupAlternate();
					return;
				case 5:
					this.ShowGroupFull();
					return;
				case 6:
					this.ShowGroupFull();
					return;
				case 7:
					this.ShowGroupAlternate();
					return;
				default:
					this.ShowGroupFull();
					return;
			}
		}

		/// <summary>
		/// Same index table for the panel controls, except that indices 1, 4 and 7 call
		/// ApplyControlStates instead of a panel routine. Index 0 disables all sixteen, index 2
		/// enables the first eight, and the remaining indices enable all sixteen.
		/// </summary>
		private void ApplyGroupBLayout(object sender, EventArgs e)
		{
			switch (this.PanelSidesComboBox.SelectedIndex)
			{
				case 0:
					this.HidePanelAll();
					return;
				case 1:
					// Indices 1, 4 and 7 all end here, so a change to ApplyControlStates affects
					// those three panel modes together.
					this.ApplyControlStates();
					return;
				case 2:
					this.ShowPanelPartial();
					return;
				case 3:
					this.ShowPanelFull();
					return;
				case 4:
					this.ApplyControlStates();
					return;
				case 5:
					this.ShowPanelFull();
					return;
				case 6:
					this.ShowPanelFull();
					return;
				case 7:
					this.ApplyControlStates();
					return;
				default:
					this.ShowPanelFull();
					return;
			}
		}

		/// <summary>
		/// Enables all eight back and all eight front group controls, so indices 3, 5 and 6 all
		/// look the same.
		/// </summary>
		private void ShowGroupFull()
		{
			this.GroupBackFirstTextBox.Enabled = true;
			this.GroupBackSecondTextBox.Enabled = true;
			this.GroupBackThirdTextBox.Enabled = true;
			this.GroupBackFourthField.Enabled = true;
			this.GroupBackFifthField.Enabled = true;
			this.GroupBackSixthField.Enabled = true;
			this.GroupBackSeventhField.Enabled = true;
			this.GroupBackEighthField.Enabled = true;
			this.GroupFrontFirstTextBox.Enabled = true;
			this.GroupFrontSecondTextBox.Enabled = true;
			this.GroupFrontThirdTextBox.Enabled = true;
			this.GroupFrontFourthField.Enabled = true;
			this.GroupFrontFifthField.Enabled = true;
			this.GroupFrontSixthField.Enabled = true;
			this.GroupFrontSeventhField.Enabled = true;
			this.GroupFrontEighthField.Enabled = true;
		}

		/// <summary>
		/// Back eight on, front eight off. Every one of the sixteen is assigned, so switching from
		/// the alternate layout leaves no front control enabled.
		/// </summary>
		private void ShowGroupPartial()
		{
			this.GroupBackFirstTextBox.Enabled = true;
			this.GroupBackSecondTextBox.Enabled = true;
			this.GroupBackThirdTextBox.Enabled = true;
			this.GroupBackFourthField.Enabled = true;
			this.GroupBackFifthField.Enabled = true;
			this.GroupBackSixthField.Enabled = true;
			this.GroupBackSeventhField.Enabled = true;
			this.GroupBackEighthField.Enabled = true;
			this.GroupFrontFirstTextBox.Enabled = false;
			this.GroupFrontSecondTextBox.Enabled = false;
			this.GroupFrontThirdTextBox.Enabled = false;
			this.GroupFrontFourthField.Enabled = false;
			this.GroupFrontFifthField.Enabled = false;
			this.GroupFrontSixthField.Enabled = false;
			this.GroupFrontSeventhField.Enabled = false;
			this.GroupFrontEighthField.Enabled = false;
		}

		/// <summary>
		/// Disables all sixteen group controls. The front-then-back order has no effect on the
		/// final state.
		/// </summary>
		private void HideGroupAll()
		{
			this.GroupFrontFirstTextBox.Enabled = false;
			this.GroupFrontSecondTextBox.Enabled = false;
			this.GroupFrontThirdTextBox.Enabled = false;
			this.GroupFrontFourthField.Enabled = false;
			this.GroupFrontFifthField.Enabled = false;
			this.GroupFrontSixthField.Enabled = false;
			this.GroupFrontSeventhField.Enabled = false;
			this.GroupFrontEighthField.Enabled = false;
			this.GroupBackFirstTextBox.Enabled = false;
			this.GroupBackSecondTextBox.Enabled = false;
			this.GroupBackThirdTextBox.Enabled = false;
			this.GroupBackFourthField.Enabled = false;
			this.GroupBackFifthField.Enabled = false;
			this.GroupBackSixthField.Enabled = false;
			this.GroupBackSeventhField.Enabled = false;
			this.GroupBackEighthField.Enabled = false;
		}

		/// <summary>
		/// The reverse of ShowGroupPartial: front eight on, back eight off. Every one of the
		/// sixteen controls is assigned, so the previous layout does not leak through.
		/// </summary>
		private void ShowGroupAlternate()
		{
			this.GroupFrontFirstTextBox.Enabled = true;
			this.GroupFrontSecondTextBox.Enabled = true;
			this.GroupFrontThirdTextBox.Enabled = true;
			this.GroupFrontFourthField.Enabled = true;
			this.GroupFrontFifthField.Enabled = true;
			this.GroupFrontSixthField.Enabled = true;
			this.GroupFrontSeventhField.Enabled = true;
			this.GroupFrontEighthField.Enabled = true;
			this.GroupBackFirstTextBox.Enabled = false;
			this.GroupBackSecondTextBox.Enabled = false;
			this.GroupBackThirdTextBox.Enabled = false;
			this.GroupBackFourthField.Enabled = false;
			this.GroupBackFifthField.Enabled = false;
			this.GroupBackSixthField.Enabled = false;
			this.GroupBackSeventhField.Enabled = false;
			this.GroupBackEighthField.Enabled = false;
		}

		/// <summary>
		/// Enables all sixteen panel controls, both the first group of eight (AngleBox through
		/// NotesBox) and the second (FirstSideTextBox through ThicknessBox).
		/// </summary>
		private void ShowPanelFull()
		{
			this.AngleBox.Enabled = true;
			this.SpacingBox.Enabled = true;
			this.OffsetBox.Enabled = true;
			this.SideComboBox.Enabled = true;
			this.ModeComboBox.Enabled = true;
			this.LengthBox.Enabled = true;
			this.BoltTypeComboBox.Enabled = true;
			this.NotesBox.Enabled = true;
			this.FirstSideTextBox.Enabled = true;
			this.SecondSideTextBox.Enabled = true;
			this.ThirdSideTextBox.Enabled = true;
			this.MaterialComboBox.Enabled = true;
			this.GradeComboBox.Enabled = true;
			this.GapBox.Enabled = true;
			this.ShapeComboBox.Enabled = true;
			this.ThicknessBox.Enabled = true;
		}

		/// <summary>
		/// The first eight panel controls stay usable and the second eight are disabled. All
		/// sixteen are assigned, so moving here from ShowPanelFull switches the second group off.
		/// </summary>
		private void ShowPanelPartial()
		{
			this.AngleBox.Enabled = true;
			this.SpacingBox.Enabled = true;
			this.OffsetBox.Enabled = true;
			this.SideComboBox.Enabled = true;
			this.ModeComboBox.Enabled = true;
			this.LengthBox.Enabled = true;
			this.BoltTypeComboBox.Enabled = true;
			this.NotesBox.Enabled = true;
			this.FirstSideTextBox.Enabled = false;
			this.SecondSideTextBox.Enabled = false;
			this.ThirdSideTextBox.Enabled = false;
			this.MaterialComboBox.Enabled = false;
			this.GradeComboBox.Enabled = false;
			this.GapBox.Enabled = false;
			this.ShapeComboBox.Enabled = false;
			this.ThicknessBox.Enabled = false;
		}

		/// <summary>
		/// Disables the same sixteen panel controls that ShowPanelFull enables. It lists the second
		/// group first, which does not change the result.
		/// </summary>
		private void HidePanelAll()
		{
			this.FirstSideTextBox.Enabled = false;
			this.SecondSideTextBox.Enabled = false;
			this.ThirdSideTextBox.Enabled = false;
			this.MaterialComboBox.Enabled = false;
			this.GradeComboBox.Enabled = false;
			this.GapBox.Enabled = false;
			this.ShapeComboBox.Enabled = false;
			this.ThicknessBox.Enabled = false;
			this.AngleBox.Enabled = false;
			this.SpacingBox.Enabled = false;
			this.OffsetBox.Enabled = false;
			this.SideComboBox.Enabled = false;
			this.ModeComboBox.Enabled = false;
			this.LengthBox.Enabled = false;
			this.BoltTypeComboBox.Enabled = false;
			this.NotesBox.Enabled = false;
		}
	}
}
