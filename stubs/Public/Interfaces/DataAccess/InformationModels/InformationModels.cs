// Replacement of the EvvaVex library under test: the data dictionary and its definitions, as the suite reads them.
using System.Collections;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    public interface IDataDictionary
    {
        /// <summary>The definition of the tag, or null if the dictionary has none.</summary>
        IDataAttributeDefinition get_AttributeDefinition(uint tag);

        /// <summary>The object type of that name, or null if the dictionary has none.</summary>
        IDataObjectTypeDefinition GetObjectTypeDefinition(string name);

        bool HasAttributeDefinition(uint tag);
        bool HasObjectTypeDefinition(string name);
        IList AllAttributeDefinitions { get; }
        IList AllObjectTypeDefinitions { get; }
        string DataDictionaryIdVersion { get; }
        string DataDictionaryIdIssuer { get; }
        string DataDictionaryIdModality { get; }
    }

    public interface IDataAttributeDefinition
    {
        string Name { get; }
        uint Tag { get; }
        /// <summary>Index in DicomValueRepresentationStrings.dicomVRStrings.</summary>
        int DICOMRepresentation { get; }
        /// <summary>Index in DORLELIOValueRepresentationStrings.dorlelioVRInterfaceStrings.</summary>
        int Representation { get; }
        int MinMultiplicity { get; }
        /// <summary>-1 for no upper bound.</summary>
        int MaxMultiplicity { get; }
    }

    public interface IDataObjectTypeDefinition
    {
        string Name { get; }
        /// <summary>The definitions of the type's own attributes.</summary>
        IList AttributeDefinitions { get; }
        /// <summary>The types whose parent this is; empty for a leaf.</summary>
        IList Children { get; }
        /// <summary>null for a root type.</summary>
        IDataObjectTypeDefinition Parent { get; }
        /// <summary>A MandatorinessType; NotPresentException for a tag that is not the type's.</summary>
        int GetMandatoriness(uint tag);
        /// <summary>NotPresentException for a tag that is not the type's.</summary>
        bool GetQueryable(uint tag);
        bool HasAttributeDefinition(uint tag);
    }
}

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    /// <summary>How an object type needs one of its attributes.</summary>
    public enum MandatorinessType
    {
        ObjectKey,
        Mandatory,
        Conditional,
        Optional,
    }
}
