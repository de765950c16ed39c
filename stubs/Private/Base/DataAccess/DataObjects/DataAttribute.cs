// Replacement of the EvvaVex library under test: one attribute of a data object: its tag, representations and value.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    public class DataAttribute : IDataAttribute
    {
        public uint Tag { get; set; }
        public int DICOMRepresentation { get; set; }
        public int DORLELIORepresentation { get; set; }
        /// <summary>An IDataAttributeValue, a typed array of values, or null.</summary>
        public object Value { get; set; }
    }
}
