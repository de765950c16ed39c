// Replacement of the EvvaVex library under test: a data dictionary that also knows the DICOM recognition codes.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess
{
    public interface IDICOMDataDictionary : IDataDictionary
    {
    }

    public interface IDICOMDataDictionaryModify : IDICOMDataDictionary
    {
        /// <summary>Loads the index as Init does, then the recognition-code files; lookups fall back on baseDictionary.</summary>
        void InitDICOM(string dir, string indexFile, string[] recognitionCodeFiles, string[] extraIndexFiles, IDataDictionary baseDictionary);
    }
}
