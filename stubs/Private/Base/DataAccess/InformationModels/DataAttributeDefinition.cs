// Replacement of the EvvaVex library under test: the definition of one data attribute.
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels
{
    public class DataAttributeDefinition : IDataAttributeDefinitionModify
    {
        public string Name { get; set; }
        public uint Tag { get; set; }
        public int DICOMRepresentation { get; set; }
        public int Representation { get; set; }
        public int MinMultiplicity { get; set; }
        public int MaxMultiplicity { get; set; }
    }
}
