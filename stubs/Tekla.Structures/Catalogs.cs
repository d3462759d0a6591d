// Stand-in for the Tekla Structures Open API (Tekla.Structures.Catalogs): a small profile catalog
// read from profiles.txt beside this assembly. Not the vendor's code.
namespace Tekla.Structures.Catalogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Profiles come from the text file, read no later than the catalog's first use, instead of
    /// from the host's catalog. Each non-blank line not starting with '#' is split on blanks into
    /// kind, name and then symbol=value pairs, and a malformed library pair throws when that
    /// profile is selected. Library names match exactly. Parametric names match by prefix followed
    /// by one '*'-separated number per listed symbol, and the first entry that fits wins.
    /// </summary>
    public class ProfileItemParameter
    {
        public string Symbol;
        public double Value;
    }

    public abstract class ProfileItem
    {
        public ArrayList aProfileItemParameters = new ArrayList();
    }

    public class LibraryProfileItem : ProfileItem
    {
        public string ProfileName = string.Empty;

        public bool Select(string name)
        {
            foreach (string[] entry in ProfileCatalog.Entries)
            {
                if (entry[0] == "library" && entry[1] == name)
                {
                    this.ProfileName = name;
                    this.aProfileItemParameters = new ArrayList();
                    for (int i = 2; i < entry.Length; i++)
                    {
                        string[] pair = entry[i].Split('=');
                        this.aProfileItemParameters.Add(new ProfileItemParameter { Symbol = pair[0], Value = double.Parse(pair[1], CultureInfo.InvariantCulture) });
                    }

                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>A parametric type: a prefix followed by its values separated by '*', e.g. PL10*200.</summary>
    public class ParametricProfileItem : ProfileItem
    {
        public string ProfilePrefix = string.Empty;

        public bool Select(string name)
        {
            foreach (string[] entry in ProfileCatalog.Entries)
            {
                if (entry[0] != "parametric" || name == null || !name.StartsWith(entry[1]))
                {
                    continue;
                }

                string[] values = name.Substring(entry[1].Length).Split('*');
                ArrayList parameters = new ArrayList();
                double value;
                for (int i = 0; i < values.Length && values.Length == entry.Length - 2; i++)
                {
                    if (double.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        parameters.Add(new ProfileItemParameter { Symbol = entry[i + 2], Value = value });
                    }
                }

                if (parameters.Count == entry.Length - 2)
                {
                    this.ProfilePrefix = entry[1];
                    this.aProfileItemParameters = parameters;
                    return true;
                }
            }

            return false;
        }
    }

    public class ProfileItemEnumerator : IEnumerator
    {
        private readonly List<ProfileItem> items;
        private int index = -1;

        internal ProfileItemEnumerator(List<ProfileItem> items)
        {
            this.items = items;
        }

        public object Current
        {
            get
            {
                return this.items[this.index];
            }
        }

        public int GetSize()
        {
            return this.items.Count;
        }

        public bool MoveNext()
        {
            return ++this.index < this.items.Count;
        }

        public void Reset()
        {
            this.index = -1;
        }
    }

    public class CatalogHandler
    {
        public ProfileItemEnumerator GetLibraryProfileItems()
        {
            List<ProfileItem> items = new List<ProfileItem>();
            foreach (string[] entry in ProfileCatalog.Entries)
            {
                LibraryProfileItem item = new LibraryProfileItem();
                if (entry[0] == "library" && item.Select(entry[1]))
                {
                    items.Add(item);
                }
            }

            return new ProfileItemEnumerator(items);
        }

        public ProfileItemEnumerator GetParametricProfileItems()
        {
            List<ProfileItem> items = new List<ProfileItem>();
            foreach (string[] entry in ProfileCatalog.Entries)
            {
                if (entry[0] == "parametric")
                {
                    items.Add(new ParametricProfileItem { ProfilePrefix = entry[1] });
                }
            }

            return new ProfileItemEnumerator(items);
        }
    }

    internal static class ProfileCatalog
    {
        internal static readonly List<string[]> Entries = Load();

        /// <summary>Height from h, width from b or else d, in either catalog; false when unknown.</summary>
        internal static bool Section(string name, out double height, out double width)
        {
            Dictionary<string, double> values = new Dictionary<string, double>();
            ProfileItem item = new LibraryProfileItem();
            if (!((LibraryProfileItem)item).Select(name))
            {
                item = new ParametricProfileItem();
                ((ParametricProfileItem)item).Select(name);
            }

            foreach (ProfileItemParameter parameter in item.aProfileItemParameters)
            {
                values[parameter.Symbol] = parameter.Value;
            }

            height = values.ContainsKey("h") ? values["h"] : 0.0;
            width = values.ContainsKey("b") ? values["b"] : values.ContainsKey("d") ? values["d"] : 0.0;
            return height > 0.0 && width > 0.0;
        }

        private static List<string[]> Load()
        {
            List<string[]> entries = new List<string[]>();
            string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProfileCatalog).Assembly.CodeBase).LocalPath), "profiles.txt");
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    entries.Add(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                }
            }

            return entries;
        }
    }
}
