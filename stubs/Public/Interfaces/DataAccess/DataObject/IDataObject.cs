// Replacement of the EvvaVex library under test: a data object, a set of attributes keyed by tag.
using System.Collections;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    public interface IDataObjectReadAccess
    {
        /// <summary>The values of the attribute; NotPresentException if the object has no such attribute.</summary>
        string[] GetString(uint tag);
    }

    public interface IDataObjectWriteAccess
    {
        void SetString(uint tag, int representation, int dicomRepresentation, string[] values);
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
    }

    public interface IDataObject : IDataObjectReadAccess, IDataObjectWriteAccess, IDataObjectAttributeModify
    {
        /// <summary>Makes the object one of that type, with no dictionary; FailException on a second Init.</summary>
        void Init(string type);
        string Type { get; }
        int NumberOfAttributes { get; }
        /// <summary>The tags in ascending order.</summary>
        uint[] AttributeTags { get; }
        /// <summary>The IDataAttribute objects in ascending tag order.</summary>
        IList Attributes { get; }
        /// <summary>NotPresentException if the object has no such attribute.</summary>
        IDataAttribute GetAttribute(uint tag);
        /// <summary>The value set, or null; NotPresentException if the object has no such attribute.</summary>
        IDataAttributeValue GetAttributeValue(uint tag);
    }
}
