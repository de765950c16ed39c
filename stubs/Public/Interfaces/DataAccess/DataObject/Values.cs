// Replacement of the EvvaVex library under test: the values of data attributes, single values and arrays.
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    public enum CompareResult
    {
        Less = 0,
        Equal = 1,
        Greater = 2,
    }

    public interface IDataAttributeValue
    {
        int NrOfElements { get; }

        /// <summary>Takes over the state of a value of the same kind, unset state included; null makes it unset.
        /// FailException for a value of another kind.</summary>
        void InitFrom(IDataAttributeValue source);

        /// <summary>Orders two values of the same kind; FailException for a value of another kind.</summary>
        CompareResult Compare(IDataAttributeValue other);
    }

    /// <summary>A single value; FailException on reading it before it is set.</summary>
    public interface IScalarValue<T> : IDataAttributeValue
    {
        T Value { get; set; }
    }

    public interface IInt16 : IScalarValue<short> { }
    public interface IUInt16 : IScalarValue<ushort> { }
    public interface IInt32 : IScalarValue<int> { }
    public interface IUInt32 : IScalarValue<uint> { }
    public interface IInt64 : IScalarValue<long> { }
    public interface ISingle : IScalarValue<float> { }
    public interface IDouble : IScalarValue<double> { }
    public interface IString : IScalarValue<string> { }
    /// <summary>A data reference object id (a UID).</summary>
    public interface IDataROID : IScalarValue<string> { }

    /// <summary>An array of a fixed capacity, filled from the start without gaps. Every member but Init and InitFrom
    /// throws FailException before Init; so do a second Init, a negative capacity, an index past the capacity or
    /// the element count, a gap and a reversed range.</summary>
    public interface IArrayValue<T> : IDataAttributeValue
    {
        void Init(int capacity);
        int Capacity { get; }
        T this[int index] { get; set; }
        T[] GetElementsRange(int beginIndex, int endIndex);
        void SetElementsRange(int beginIndex, int endIndex, T[] values);
    }

    public interface IByteArray : IArrayValue<byte> { }
    public interface IInt16Array : IArrayValue<short> { }
    public interface IUInt16Array : IArrayValue<ushort> { }
    public interface IInt32Array : IArrayValue<int> { }
    public interface IUInt32Array : IArrayValue<uint> { }
    public interface IInt64Array : IArrayValue<long> { }
    public interface ISingleArray : IArrayValue<float> { }
    public interface IDoubleArray : IArrayValue<double> { }
    public interface IStringArray : IArrayValue<string> { }
    public interface IDataROIDArray : IArrayValue<string> { }
    /// <summary>A sequence of data objects (items).</summary>
    public interface IDataObjectArray : IArrayValue<IDataObject> { }
}
