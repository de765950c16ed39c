// Replacement of the EvvaVex library under test: the writable side of the dictionary and its definitions.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels
{
    public interface IDataAttributeDefinitionModify : IDataAttributeDefinition
    {
        new string Name { get; set; }
        new uint Tag { get; set; }
        new int DICOMRepresentation { get; set; }
        new int Representation { get; set; }
        new int MinMultiplicity { get; set; }
        new int MaxMultiplicity { get; set; }
    }

    public interface IPkgDataObjectTypeDefinition : IDataObjectTypeDefinition
    {
        new string Name { get; set; }
    }

    public interface IDataDictionaryModify : IDataDictionary
    {
        /// <summary>Loads the index file (and any extra ones), looked up beside the program or under dir.</summary>
        void Init(string dir, string indexFile, string[] extraIndexFiles, bool supportTagGroupMapping);
    }
}
