// Replacement of the EvvaVex library under test: one attribute of a data object, and its typed access.
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    /// <summary>Every member but Init and InitFrom throws FailException before Init.</summary>
    public interface IDataAttribute
    {
        /// <summary>FailException on a second Init.</summary>
        void Init(uint tag);
        /// <summary>Copies an initialised attribute into this uninitialised one; FailException otherwise.</summary>
        void InitFrom(IDataAttribute source);
        uint Tag { get; }
        /// <summary>The value, or null.</summary>
        IDataAttributeValue Value { get; }
        /// <summary>The one set, else the definition's; FailException if neither is there.</summary>
        int DICOMRepresentation { get; }
        /// <summary>The one set, else the definition's, else the value's kind; FailException if none is there.</summary>
        int DORLELIORepresentation { get; }
        int NrOfElements { get; }
        /// <summary>The size of the value in bytes.</summary>
        int Size { get; }
    }

    /// <summary>The values as typed arrays; FailException for another kind than the attribute holds.</summary>
    public interface IDataAttributeReadAccess
    {
        byte[] Byte { get; }
        short[] Int16 { get; }
        ushort[] UInt16 { get; }
        int[] Int32 { get; }
        uint[] UInt32 { get; }
        long[] Int64 { get; }
        float[] Single { get; }
        double[] Double { get; }
        string[] String { get; }
        string[] DataROID { get; }
        IDataObject[] DataObject { get; }
        IBulkData[] BulkData { get; }
    }

    /// <summary>Sets the values as typed arrays; FailException for another kind than the representation's,
    /// or for more values than the definition's maximum multiplicity.</summary>
    public interface IDataAttributeWriteAccess
    {
        byte[] Byte { set; }
        short[] Int16 { set; }
        ushort[] UInt16 { set; }
        int[] Int32 { set; }
        uint[] UInt32 { set; }
        long[] Int64 { set; }
        float[] Single { set; }
        double[] Double { set; }
        string[] String { set; }
        string[] DataROID { set; }
        IDataObject[] DataObject { set; }
        IBulkData[] BulkData { set; }
    }
}
