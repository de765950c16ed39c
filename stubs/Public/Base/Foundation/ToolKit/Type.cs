// Replacement of the EvvaVex library under test: the DORLELIO value types, numbered as their representations
// (odd numbers single values, even numbers arrays).
namespace Zentevik.EvvaVex.Public.Base.Foundation.ToolKit
{
    public enum Type
    {
        BYTEARRY, INT16, INT16ARRAY, UINT16, UINT16ARRAY, INT32, INT32ARRAY, UINT32, UINT32ARRAY, INT64, INT64ARRAY,
        SINGLE, SINGLEARRAY, DOUBLE, DOUBLEARRAY, STRING, STRINGARRAY, DATAROID, DATAROIDARRAY, DATAOBJECT, DATAOBJECTARRAY,
    }
}
