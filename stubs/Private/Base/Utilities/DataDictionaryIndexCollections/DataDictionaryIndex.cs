// Replacement of the EvvaVex library under test: reads a data dictionary index file into a dictionary.
// One record a line, fields split by blanks; blank lines and lines starting with '#' are skipped:
//   DICTIONARY <version> <issuer> <modality>
//   ATTRIBUTE  <name> <group hex> <element hex> <DICOM VR> <representation> <min> <max | n>
//   OBJECTTYPE <name> <parent | ->
//   MEMBER     <group hex> <element hex> <ObjectKey | Mandatory | Conditional | Optional> <queryable true | false>
// A MEMBER belongs to the OBJECTTYPE above it. VR and representation are names from the ToolKit tables, or their numbers.
using System;
using System.Globalization;
using System.IO;
using Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Utilities.DataDictionaryIndexCollections
{
    public static class DataDictionaryIndex
    {
        private static readonly char[] blanks = { ' ', '\t' };

        public static void Load(string path, DataDictionary dictionary)
        {
            string[] lines = File.ReadAllLines(path);
            DataObjectTypeDefinition current = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string where = path + ":" + (i + 1) + ": ";
                string[] f = lines[i].Split(blanks, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                    continue;
                try
                {
                    switch (f[0] + "/" + f.Length)
                    {
                        case "DICTIONARY/4":
                            dictionary.DataDictionaryIdVersion = f[1];
                            dictionary.DataDictionaryIdIssuer = f[2];
                            dictionary.DataDictionaryIdModality = f[3];
                            break;
                        case "ATTRIBUTE/8":
                            DataAttributeDefinition attribute = new DataAttributeDefinition
                            {
                                Name = f[1],
                                Tag = Tag(f[2], f[3]),
                                DICOMRepresentation = Number(f[4], DicomValueRepresentationStrings.dicomVRStrings),
                                Representation = Number(f[5], DORLELIOValueRepresentationStrings.dorlelioVRInterfaceStrings),
                                MinMultiplicity = int.Parse(f[6]),
                                MaxMultiplicity = f[7] == "n" ? -1 : int.Parse(f[7]),
                            };
                            dictionary.attributes.Add(attribute.Tag, attribute);
                            dictionary.allAttributes.Add(attribute);
                            break;
                        case "OBJECTTYPE/3":
                            current = new DataObjectTypeDefinition { Name = f[1], parentName = f[2] == "-" ? null : f[2] };
                            dictionary.objectTypes.Add(current.Name, current);
                            dictionary.allObjectTypes.Add(current);
                            break;
                        case "MEMBER/5":
                            uint tag = Tag(f[1], f[2]);
                            if (current == null || !dictionary.attributes.ContainsKey(tag))
                                throw new FormatException("MEMBER needs an OBJECTTYPE above it and an ATTRIBUTE of its tag");
                            current.members.Add(tag, new DataObjectTypeDefinition.Member
                            {
                                Mandatoriness = (MandatorinessType)Enum.Parse(typeof(MandatorinessType), f[3]),
                                Queryable = bool.Parse(f[4]),
                            });
                            current.attributeDefinitions.Add(dictionary.attributes[tag]);
                            break;
                        default:
                            throw new FormatException("unknown record or wrong number of fields");
                    }
                }
                catch (Exception ex) when (!(ex is InitializationException))
                {
                    throw new InitializationException(where + ex.Message, ex);
                }
            }
            foreach (DataObjectTypeDefinition type in dictionary.objectTypes.Values)
            {
                if (type.parentName == null || type.parent != null)
                    continue;
                if (!dictionary.objectTypes.TryGetValue(type.parentName, out type.parent))
                    throw new InitializationException(path + ": unknown parent type " + type.parentName + " of " + type.Name);
                type.parent.children.Add(type);
            }
            if (dictionary.DataDictionaryIdVersion == null)
                throw new InitializationException(path + ": no DICTIONARY record");
        }

        private static uint Tag(string group, string element)
        {
            return (uint.Parse(group, NumberStyles.HexNumber) << 16) | uint.Parse(element, NumberStyles.HexNumber);
        }

        private static int Number(string field, string[] names)
        {
            int number = Array.IndexOf(names, field);
            return number >= 0 ? number : int.Parse(field);
        }
    }
}
