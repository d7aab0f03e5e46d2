using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sellania.Vna.Data
{
    using Sellania.Vna.Data.Debug;
    using Sellania.Vna.Data.FileIO;

    /// <summary>
    /// This class provides the functionality to translate the embedded UncIds into human understandable texts.
    /// The translation table can be either maintained manually (XML editing) or automatically (if AutoSave is on).
    /// The automatic strategy depends on available data in the specified path (PathLookUpTable). In case of an
    /// empty lut table UncIds are added on demand. Having data available only the known UncIds are translated,
    /// all new ones are added automaticallly by saving the new data to the specified path. A save operation is 
    /// only taking place if at least one UncId has been added.
    /// </summary>
    public static class UncIdLookUpTable
    {
        private static UncIdLookUpTableItems table;
        private static string pathLookUpTable;
        private static bool autoSave;


        /// <summary>
        /// Hooks LookUpId into UncIdDefs so decoded ids show readable names. Until a path is set
        /// the table is empty and AutoSave is on.
        /// </summary>
        static UncIdLookUpTable()
        {
            UncIdLookUpTable.table = new UncIdLookUpTableItems();
            UncIdLookUpTable.pathLookUpTable = null;
            UncIdLookUpTable.autoSave = true;

            UncIdDefs.decodePrimaryCalibrationStandard = LookUpId;
        }

        /// <summary>
        /// Path to an XML file with UncId translation data. If empty (null) the look-up-table is not used at all.
        /// </summary>
        public static string PathLookUpTable
        {
            get
            {
                return pathLookUpTable;
            }

            set
            {
                // Setting the path to a new value reloads the table from that file. A missing file
                // or null gives an empty table.
                if (pathLookUpTable != value)
                {
                    pathLookUpTable = value;
                    Load();
                }
            }
        }

        public static bool AutoSave
        {
            get
            {
                return autoSave;
            }
            set
            {
                if (autoSave != value)
                {
                    autoSave = value;
                    // Switching AutoSave on writes the current table at once. Switching it off
                    // does not write anything.
                    if (autoSave) Save();
                }
            }
        }

        public static bool IsEmpty
        {
            get
            {
                return table.IsEmpty;
            }
        }
        public static void AddId(Guid id, string identification, Stream fs)
        {
            // An id is recorded only when it comes from a file stream whose name starts with the
            // table's directory, compared without regard to case. A save happens only if AutoSave
            // is on and an entry was added or changed.
            if (fs is FileStream && PathLookUpTable != null)
            {
                string calFileName = (fs as FileStream).Name;
                string tableDirectory = new FileInfo(PathLookUpTable).DirectoryName;
                if (calFileName.StartsWith(tableDirectory, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (table.AddId(id, identification) && autoSave)
                        Save();
                }
            }
        }

        public static string LookUpId(Guid id)
        {
            return table.LookUpId(id);
        }

        public static void Clear()
        {
            UncIdLookUpTable.table = new UncIdLookUpTableItems();

            // Clearing with AutoSave on overwrites the file with an empty table.
            if (autoSave) Save();
        }

        private static void Load()
        {
            if (UncIdLookUpTable.pathLookUpTable != null)
            {
                FileInfo pathToLut = new FileInfo(UncIdLookUpTable.pathLookUpTable);
                if (pathToLut.Exists)
                {
                    Stream fs = File.Open(UncIdLookUpTable.pathLookUpTable, FileMode.Open, FileAccess.Read);
                    UncIdLookUpTable.table = Xml.XmlDeserialize<UncIdLookUpTableItems>(fs);
                }
                else
                {
                    UncIdLookUpTable.table = new UncIdLookUpTableItems();
                }
            }
            else
            {
                UncIdLookUpTable.table = new UncIdLookUpTableItems();
            }
        }

        private static void Save()
        {
            // Does nothing when no path is set.
            if (UncIdLookUpTable.pathLookUpTable != null)
            {
                Stream fs = File.Create(UncIdLookUpTable.pathLookUpTable);
                Xml.XmlSerialize<UncIdLookUpTableItems>(fs, table);
            }
        }

    }

    [Serializable()]
    public class UncIdLookUpTableItems
    {
        private Dictionary<Guid, string> LookUpTable = new Dictionary<Guid, string>();

        public bool IsEmpty
        {
            get
            {
                return LookUpTable.Count == 0;
            }
        }

        public UncIdLookUpTableItem[] Items
        {
            get
            {
                int cnt = LookUpTable.Count;
                var result = new UncIdLookUpTableItem[cnt];
                var keys = new Guid[cnt];
                LookUpTable.Keys.CopyTo(keys, 0);
                for (int i = 0; i < cnt; i++)
                {
                    result[i] = new UncIdLookUpTableItem() { IdNumber = keys[i], Identification = LookUpTable[keys[i]] };
                }
                return result;
            }

            set
            {
                // On duplicate ids the later item wins.
                int len = value.Length;
                LookUpTable = new Dictionary<Guid, string>(len);
                for (int i = 0; i < len; i++)
                {
                    LookUpTable[value[i].IdNumber] = value[i].Identification;
                }
            }
        }

        /// <summary>
        /// Returns true only when the id is new or its text changed, which tells the caller whether
        /// a save is needed.
        /// </summary>
        public bool AddId(Guid id, string identification)
        {
            if (LookUpTable.ContainsKey(id))
            {
                if (LookUpTable[id] != identification)
                {
                    LookUpTable[id] = identification;
                    return true;
                }
                else
                    return false;
            }
            else
            {
                LookUpTable[id] = identification;
                return true;
            }
        }

        public string LookUpId(Guid id)
        {
            if (LookUpTable.ContainsKey(id))
                return LookUpTable[id];
            else
                return id.ToString();
        }
    }

}
