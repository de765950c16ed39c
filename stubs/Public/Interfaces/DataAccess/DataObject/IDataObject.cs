// Replacement of the EvvaVex library under test: a data object, a set of attributes keyed by tag.
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    /// <summary>The values of an attribute as a typed array; NotPresentException if the object has no such attribute,
    /// FailException if it holds values of another kind.</summary>
    public interface IDataObjectReadAccess
    {
        byte[] GetByte(uint tag);
        short[] GetInt16(uint tag);
        ushort[] GetUInt16(uint tag);
        int[] GetInt32(uint tag);
        uint[] GetUInt32(uint tag);
        long[] GetInt64(uint tag);
        float[] GetSingle(uint tag);
        double[] GetDouble(uint tag);
        string[] GetString(uint tag);
        string[] GetDataROID(uint tag);
        IDataObject[] GetDataObject(uint tag);
        IBulkData[] GetBulkData(uint tag);
    }

    /// <summary>Sets an attribute to typed values; FailException if the representation is not of that kind.</summary>
    public interface IDataObjectWriteAccess
    {
        void SetByte(uint tag, int representation, int dicomRepresentation, byte[] values);
        void SetInt16(uint tag, int representation, int dicomRepresentation, short[] values);
        void SetUInt16(uint tag, int representation, int dicomRepresentation, ushort[] values);
        void SetInt32(uint tag, int representation, int dicomRepresentation, int[] values);
        void SetUInt32(uint tag, int representation, int dicomRepresentation, uint[] values);
        void SetInt64(uint tag, int representation, int dicomRepresentation, long[] values);
        void SetSingle(uint tag, int representation, int dicomRepresentation, float[] values);
        void SetDouble(uint tag, int representation, int dicomRepresentation, double[] values);
        void SetString(uint tag, int representation, int dicomRepresentation, string[] values);
        void SetDataROID(uint tag, int representation, int dicomRepresentation, string[] values);
        void SetDataObject(uint tag, int representation, int dicomRepresentation, IDataObject[] values);
        void SetBulkData(uint tag, int representation, int dicomRepresentation, IBulkData[] values);
    }

    public interface IDataObjectAttributeModify
    {
        /// <summary>Sets the attribute to the value (null allowed), which must be of the representation's kind.</summary>
        void SetAttributeValue(uint tag, int representation, int dicomRepresentation, IDataAttributeValue value);
    }

    /// <summary>Every member but Init throws FailException before the object is initialised.</summary>
    public interface IDataObjectModify
    {
        /// <summary>FailException for an uninitialised attribute or a tag the object has already.</summary>
        void AddAttribute(IDataAttribute attribute);
        /// <summary>FailException for null or an attribute the object type needs.</summary>
        void RemoveAttribute(IDataAttribute attribute);
    }

    public interface IDataObject : IDataObjectReadAccess, IDataObjectWriteAccess, IDataObjectAttributeModify
    {
        /// <summary>Makes the object one of that type, with no dictionary; FailException on a second Init.</summary>
        void Init(string type);
        /// <summary>Copies an initialised object into this uninitialised one; FailException otherwise.</summary>
        void InitFrom(IDataObject source);
        string Type { get; }
        int NumberOfAttributes { get; }
        /// <summary>The tags in ascending order.</summary>
        uint[] AttributeTags { get; }
        /// <summary>The IDataAttribute objects in ascending tag order.</summary>
        IList Attributes { get; }
        bool HasAttribute(uint tag);
        /// <summary>NotPresentException if the object has no such attribute.</summary>
        IDataAttribute GetAttribute(uint tag);
        /// <summary>The value set, or null; NotPresentException if the object has no such attribute.</summary>
        IDataAttributeValue GetAttributeValue(uint tag);
    }
}

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    /// <summary>A data object in a tree. Every member throws FailException before the object is initialised.</summary>
    public interface IHierarchicalDataObject : IDataObject
    {
        /// <summary>null for a root.</summary>
        IHierarchicalDataObject Parent { get; }
        /// <summary>The children in the order they were added.</summary>
        IList Children { get; }
        int NumberOfChildren { get; }
        /// <summary>FailException for a type the dictionary lacks.</summary>
        IList GetChildrenOfType(string doType);
        int GetNumberOfChildrenOfType(string doType);
    }

    public interface IHierarchicalDataObjectModify
    {
        IHierarchicalDataObject Parent { set; }
        void AddChild(IHierarchicalDataObject child);
    }
}
