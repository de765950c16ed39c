// Replacement of the EvvaVex library under test: a data object, a set of attributes keyed by tag.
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

    public interface IDataObject : IDataObjectReadAccess, IDataObjectWriteAccess
    {
    }
}
