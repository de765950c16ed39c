// Replacement of the EvvaVex library under test: the DICOM data dictionary, which also reads the recognition
// codes (private-creator strings) of the private tag groups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels
{
    public class DICOMDataDictionary : DataDictionary, IDICOMDataDictionaryModify
    {
        internal readonly Dictionary<ushort, string> recognitionCodes = new Dictionary<ushort, string>();

        public void InitDICOM(string dir, string indexFile, string[] recognitionCodeFiles, string[] extraIndexFiles, IDataDictionary baseDictionary)
        {
            this.baseDictionary = baseDictionary;
            Init(dir, indexFile, extraIndexFiles, false);
            foreach (string name in recognitionCodeFiles)
            {
                string path = FileLocator.Find(dir, name);
                string[] lines = File.ReadAllLines(path);
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    string[] fields = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    ushort group;
                    if (fields.Length != 2 || !ushort.TryParse(fields[0], NumberStyles.HexNumber, null, out group))
                        throw new InitializationException(path + ":" + (i + 1) + ": expected <group hex> <recognition code>");
                    recognitionCodes[group] = fields[1].Trim();
                }
            }
        }
    }
}
