/*
 * Turns a profile name into a list of six dimension values and lets the user pick a profile from
 * the catalog. A name made of two numbers joined by '*' is read directly as height and width. Any
 * other name is looked up in the library catalog, and the second reader also falls back to the
 * parametric catalog; each parameter goes to a slot chosen by its symbol. Both readers then order
 * the six values by the part's rotation, so for front and back the first and fourth slots swap.
 * ChooseProfile loads the catalog into static lists the first time it is needed, shows a selection
 * dialog over them and returns either the chosen name or the unchanged input.
 */
using Tekla.Structures.Model;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Dialog;
using System.Collections.Generic;
using System.Windows.Forms;

#pragma warning disable CS3021,CS1591,CS0108

namespace PrivaTra
{
    public partial class MainForm : PluginFormBase
    {
        /// <summary>
        /// Its catalog lists are static, so all instances share one loaded catalog. The owner form
        /// belongs to each instance and only supplies the dialog icon.
        /// </summary>
        internal class ProfileCatalogHelper
        {
            /// <summary>
            /// Library profiles cached by LoadProfileCatalog. It is null until the first
            /// ChooseProfile call, and together with the parametric list it decides whether the
            /// catalog is loaded again.
            /// </summary>
            private static List<LibraryProfileItem> libraryProfiles;
            /// <summary>
            /// Parametric profiles, filled after the library list in the same load. ChooseProfile
            /// reloads both lists if either one is null.
            /// </summary>
            private static List<ParametricProfileItem> parametricProfiles;
            /// <summary>
            /// Read only to copy its icon onto the selection dialog.
            /// </summary>
            private Form ownerForm;

            public ProfileCatalogHelper(Form ownerForm)
            {
                this.ownerForm = ownerForm;
            }

            /// <summary>
            /// Returns six values. For FRONT or BACK the order is width, thickness, second
            /// thickness, height, fifth value, sixth value. For any other rotation, height and
            /// width trade places. Unlike ReadProfileDimensionsOrParametric, it never consults the
            /// parametric catalog, so a name the library does not know yields six zeros.
            /// </summary>
            public static List<double> ReadProfileDimensions(string profileName, Position.RotationEnum rotation)
            {
                var dimensions = new List<double>();
                // Each slot starts at 0, and that is what the caller receives for any slot no
                // parameter fills.
                var height = 0.0;
                var thickness = 0.0;
                var secondThickness = 0.0;
                var width = 0.0;
                var fifthValue = 0.0;
                var sixthValue = 0.0;
                // Splitting on '*' detects a name written as two numbers; for example, "200*100"
                // gives the parts "200" and "100".
                var parts = profileName.Split(new[]
                                       {
                                           '*'
                                       });
                var createFromParametricGeometry = false;
                // Exactly two parts are required. "A*B*C" gives three parts and goes straight to
                // the catalog lookup with the whole name.
                if (parts.Length == 2)
                    try
                    {
                        // For "200*100" height becomes 200 and width 100. The thickness, fifth and
                        // sixth slots stay 0 because no catalog is read on this path.
                        height = double.Parse(parts[0]);
                        width = double.Parse(parts[1]);
                        createFromParametricGeometry = true;
                    }
                    catch
                    {
                        // If either part is not a number, as in "HEA*x", Parse throws and both
                        // values reset to 0. The flag stays false, so the full name is looked up
                        // in the library instead.
                        height = 0.0;
                        width = 0.0;
                    }

                if (!createFromParametricGeometry)
                {
                    var libraryProfileItem = new LibraryProfileItem();
                    // Select fills the item's parameters only when the name exists in the library.
                    // Otherwise nothing is read and all six slots stay 0.
                    if (libraryProfileItem.Select(profileName))
                        foreach (ProfileItemParameter profileItemParameter in libraryProfileItem.aProfileItemParameters)
                        {
                            var symbol = profileItemParameter.Symbol;
                            // Parameters with a null symbol are skipped, because the hash and the
                            // comparison below need a string.
                            if (symbol != null)
                                switch (Fnv1aHasher.ComputeFnv1aHash(
                                    symbol))
                                {
                                    // Each case is picked by the FNV-1a hash of the symbol and
                                    // then confirmed by comparing the symbol with the string
                                    // TextLookup.brc returns for the given key. A different symbol
                                    // that happens to share the hash is therefore ignored, and
                                    // unmatched symbols fall through without effect.
                                    case 3977000791U:
                                        if (symbol != TextLookup.brc(
                                                92451))
                                            break;
                                        height = profileItemParameter.Value;
                                        break;
                                    case 3876335077U:
                                        if (symbol != TextLookup.brc(
                                                12859))
                                            break;
                                        width = profileItemParameter.Value;
                                        break;
                                    case 4127999362U:
                                        if (symbol != TextLookup.brc(
                                                107245))
                                            break;
                                        thickness = profileItemParameter.Value;
                                        break;
                                    // A second symbol also feeds thickness. If a profile carries
                                    // both, the parameter enumerated later overwrites the earlier
                                    // value.
                                    case 138734806U:
                                        if (symbol != TextLookup.brc(
                                                107243))
                                            break;
                                        thickness = profileItemParameter.Value;
                                        break;
                                    case 4044111267U:
                                        if (symbol != TextLookup.brc(
                                                12851))
                                            break;
                                        secondThickness = profileItemParameter.Value;
                                        break;
                                    // Likewise, two symbols write secondThickness, and the later
                                    // one in the parameter enumeration wins.
                                    case 121957187U:
                                        if (symbol != TextLookup.brc(
                                                107240))
                                            break;
                                        secondThickness = profileItemParameter.Value;
                                        break;
                                    // The fifth and sixth slots are never swapped by rotation;
                                    // they always stay at the end of the list.
                                    case 206831020U:
                                        if (symbol != TextLookup.brc(
                                                107237))
                                            break;
                                        fifthValue = profileItemParameter.Value;
                                        break;
                                    case 257163877U:
                                        if (symbol != TextLookup.brc(
                                                107234))
                                            break;
                                        sixthValue = profileItemParameter.Value;
                                        break;
                                }
                        }
                }

                // For FRONT or BACK, width comes first and height fourth; every other rotation
                // keeps height first. Example: "200*100" with FRONT gives [100,0,0,200,0,0], and
                // with TOP gives [200,0,0,100,0,0].
                if (rotation == Position.RotationEnum.FRONT ||
                    rotation == Position.RotationEnum.BACK)
                {
                    dimensions.Add(width);
                    dimensions.Add(thickness);
                    dimensions.Add(secondThickness);
                    dimensions.Add(height);
                    dimensions.Add(fifthValue);
                    dimensions.Add(sixthValue);
                }
                else
                {
                    dimensions.Add(height);
                    dimensions.Add(thickness);
                    dimensions.Add(secondThickness);
                    dimensions.Add(width);
                    dimensions.Add(fifthValue);
                    dimensions.Add(sixthValue);
                }

                return dimensions;
            }

            /// <summary>
            /// Parses names and orders output the same way as ReadProfileDimensions. The difference
            /// is that a name the library does not know is then tried as a parametric profile
            /// before the result falls back to zeros.
            /// </summary>
            public static List<double> ReadProfileDimensionsOrParametric(string profileName, Position.RotationEnum rotation)
            {
                var dimensions = new List<double>();
                var height = 0.0;
                var thickness = 0.0;
                var secondThickness = 0.0;
                var width = 0.0;
                var fifthValue = 0.0;
                var sixthValue = 0.0;
                var parts = profileName.Split(new[]
                                       {
                                           '*'
                                       });
                var createFromParametricGeometry = false;
                // The same two-number shortcut applies here: if it succeeds, neither catalog is
                // read, so the parametric fallback never runs.
                if (parts.Length == 2)
                    try
                    {
                        height = double.Parse(parts[0]);
                        width = double.Parse(parts[1]);
                        createFromParametricGeometry = true;
                    }
                    catch
                    {
                        height = 0.0;
                        width = 0.0;
                    }

                if (!createFromParametricGeometry)
                {
                    var libraryProfileItem = new LibraryProfileItem();
                    string symbol;
                    // The parametric catalog is tried only when the library Select fails. A
                    // library hit is used alone even if some of its slots remain 0.
                    if (libraryProfileItem.Select(profileName))
                    {
                        foreach (ProfileItemParameter profileItemParameter in
                            libraryProfileItem.aProfileItemParameters)
                            if ((symbol = profileItemParameter.Symbol) != null)
                                switch (Fnv1aHasher.ComputeFnv1aHash(
                                    symbol))
                                {
                                    case 3977000791U:
                                        if (symbol != TextLookup.brc(
                                                92451))
                                            break;
                                        height = profileItemParameter.Value;
                                        break;
                                    case 3876335077U:
                                        if (symbol != TextLookup.brc(
                                                12859))
                                            break;
                                        width = profileItemParameter
                                            .Value;
                                        break;
                                    case 4127999362U:
                                        if (symbol != TextLookup.brc(
                                                107245))
                                            break;
                                        thickness = profileItemParameter
                                            .Value;
                                        break;
                                    case 138734806U:
                                        if (symbol != TextLookup.brc(
                                                107243))
                                            break;
                                        thickness = profileItemParameter
                                            .Value;
                                        break;
                                    case 4044111267U:
                                        if (symbol != TextLookup.brc(
                                                12851))
                                            break;
                                        secondThickness = profileItemParameter
                                            .Value;
                                        break;
                                    case 121957187U:
                                        if (symbol != TextLookup.brc(
                                                107240))
                                            break;
                                        secondThickness = profileItemParameter
                                            .Value;
                                        break;
                                    case 206831020U:
                                        if (symbol != TextLookup.brc(
                                                107237))
                                            break;
                                        fifthValue = profileItemParameter
                                            .Value;
                                        break;
                                    case 257163877U:
                                        if (symbol != TextLookup.brc(
                                                107234))
                                            break;
                                        sixthValue = profileItemParameter
                                            .Value;
                                        break;
                                }
                    }
                    else
                    {
                        // Fallback path for names absent from the library. If this Select also
                        // fails, all six slots stay 0.
                        var parametricProfileItem = new ParametricProfileItem();
                        if (parametricProfileItem.Select(profileName))
                        {
                            foreach (ProfileItemParameter profileItemParameter in
                                parametricProfileItem.aProfileItemParameters)
                                if ((symbol = profileItemParameter.Symbol) != null)
                                    switch (Fnv1aHasher.ComputeFnv1aHash(
                                        symbol))
                                    {
                                        // This case appears only in the parametric branch. One
                                        // symbol sets height and width to the same value, so the
                                        // first and fourth output slots match. A later height or
                                        // width parameter in the enumeration would replace its
                                        // half of that pair.
                                        case 3775669363U:
                                            if (symbol == TextLookup.brc(
                                                    107263))
                                            {
                                                height = profileItemParameter.Value;
                                                width = profileItemParameter.Value;
                                            }

                                            break;
                                        // From here on the cases mirror the library branch, so a
                                        // parameter symbol maps to the same slot whichever catalog
                                        // supplied it.
                                        case 3977000791U:
                                            if (symbol != TextLookup.brc(
                                                    92451))
                                                break;
                                            height = profileItemParameter.Value;
                                            break;
                                        case 3876335077U:
                                            if (symbol != TextLookup.brc(
                                                    12859))
                                                break;
                                            width = profileItemParameter.Value;
                                            break;
                                        case 4127999362U:
                                            if (symbol != TextLookup.brc(
                                                    107245))
                                                break;
                                            thickness = profileItemParameter.Value;
                                            break;
                                        case 138734806U:
                                            if (symbol != TextLookup.brc(
                                                    107243))
                                                break;
                                            thickness = profileItemParameter.Value;
                                            break;
                                        case 4044111267U:
                                            if (symbol != TextLookup.brc(
                                                    12851))
                                                break;
                                            secondThickness = profileItemParameter.Value;
                                            break;
                                        case 121957187U:
                                            if (symbol != TextLookup.brc(
                                                    107240))
                                                break;
                                            secondThickness = profileItemParameter.Value;
                                            break;
                                        case 206831020U:
                                            if (symbol != TextLookup.brc(
                                                    107237))
                                                break;
                                            fifthValue = profileItemParameter.Value;
                                            break;
                                        case 257163877U:
                                            if (symbol != TextLookup.brc(
                                                    107234))
                                                break;
                                            sixthValue = profileItemParameter.Value;
                                            break;
                                    }
                        }
                    }
                }

                // The rotation ordering is identical to ReadProfileDimensions, so callers can
                // treat the two results the same way.
                if (rotation == Position.RotationEnum.FRONT ||
                    rotation == Position.RotationEnum.BACK)
                {
                    dimensions.Add(width);
                    dimensions.Add(thickness);
                    dimensions.Add(secondThickness);
                    dimensions.Add(height);
                    dimensions.Add(fifthValue);
                    dimensions.Add(sixthValue);
                }
                else
                {
                    dimensions.Add(height);
                    dimensions.Add(thickness);
                    dimensions.Add(secondThickness);
                    dimensions.Add(width);
                    dimensions.Add(fifthValue);
                    dimensions.Add(sixthValue);
                }

                return dimensions;
            }

            /// <summary>
            /// Returns the profile name picked in the dialog, or currentProfile unchanged when the
            /// dialog closes with any result other than OK.
            /// </summary>
            public string ChooseProfile(string currentProfile)
            {
                var text = currentProfile;
                // Loads the catalog only when it is missing. After one successful load, both lists
                // are non-null and later calls reuse them across all instances.
                if (libraryProfiles == null || parametricProfiles == null)
                {
                    LoadProfileCatalog();
                }

                // The dialog receives the shared cached lists themselves and the current profile
                // name.
                var profileSelectionForm = new ProfileSelectionForm(
                    libraryProfiles, parametricProfiles, currentProfile);
                profileSelectionForm.Icon = ownerForm.Icon;
                // ShowDialog blocks until the user closes the dialog, so DialogResult and
                // SelectedProfile are read only after it returns.
                profileSelectionForm.ShowDialog();
                if (profileSelectionForm.DialogResult ==
                    DialogResult.OK)
                    text = profileSelectionForm.SelectedProfile;
                // The dialog is disposed only after SelectedProfile has been copied into text.
                profileSelectionForm.Dispose();

                return text;
            }

            /// <summary>
            /// Replaces both static lists with fresh contents from a new CatalogHandler. It is
            /// called from ChooseProfile only when one of the lists is null.
            /// </summary>
            private void LoadProfileCatalog()
            {
                // The wait cursor stays on while both catalogs are enumerated and is set back at
                // the end.
                Cursor.Current = Cursors.WaitCursor;
                var catalogHandler = new CatalogHandler();
                var c = catalogHandler.GetLibraryProfileItems();
                // The library list is presized from the enumerator's reported size before the
                // items are read.
                libraryProfiles = new List<LibraryProfileItem>(c.GetSize());
                // Each item is read inside its own try, so an item that throws is skipped and
                // enumeration continues with the next one.
                while (c.MoveNext())
                    try
                    {
                        if (c.Current != null)
                            libraryProfiles.Add(c.Current as LibraryProfileItem);
                    }
                    catch
                    {
                    }

                // The parametric list starts empty with no presized capacity and is filled by the
                // same skip-on-error loop, reusing the variable c for the new enumerator.
                parametricProfiles = new List<ParametricProfileItem>();
                c = catalogHandler.GetParametricProfileItems();
                while (c.MoveNext())
                    try
                    {
                        if (c.Current != null)
                            parametricProfiles.Add(c.Current as ParametricProfileItem);
                    }
                    catch
                    {
                    }

                // Restores the default cursor once both lists are built.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
