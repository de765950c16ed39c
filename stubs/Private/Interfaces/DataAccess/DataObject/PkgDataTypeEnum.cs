// Replacement of the EvvaVex library under test: the kinds of typed access, in the order of the typed Get/Set methods.
namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject
{
    public enum PkgDataTypeEnum
    {
        tByte, tShort, tUShort, tLong, tULong, tHyper, tSingle, tDouble, tString, tDataROID, tDataObject, tBulkData,
    }
}
