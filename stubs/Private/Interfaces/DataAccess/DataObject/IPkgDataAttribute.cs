// Replacement of the EvvaVex library under test: the package side of a data attribute and of its value.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject
{
    public interface IPkgDataAttribute : IDataAttribute
    {
        /// <summary>null until one is set.</summary>
        IDataAttributeDefinition AttributeDefinition { get; set; }
        /// <summary>FailException for a number that is no DICOM VR.</summary>
        new int DICOMRepresentation { get; set; }
        /// <summary>FailException for a number outside 0..21.</summary>
        new int DORLELIORepresentation { get; set; }
    }

    public interface IDataAttributeModifyValue : IDataAttribute
    {
        new IDataAttributeValue Value { get; set; }
    }

    public interface IPkgDataAttributeValue : IDataAttributeValue
    {
        /// <summary>The size of the value in bytes.</summary>
        int Size { get; }
    }
}
