// Replacement of the EvvaVex library under test: the package side of a data object.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject
{
    public interface IPkgDataObject
    {
        /// <summary>Makes the object one of that type; with no dictionary, any tag is accepted.</summary>
        void Init(string type, IDataDictionary dictionary);
    }
}
