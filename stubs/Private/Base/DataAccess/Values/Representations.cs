// Replacement of the EvvaVex library under test: the value kind of each DORLELIO representation number.
using System;
using Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.Values
{
    public static class Representations
    {
        /// <summary>Indexed by representation number: the value interface and a maker of a new value (21, bulk data, has none).</summary>
        public static readonly Tuple<Type, Func<IDataAttributeValue>>[] Kinds =
        {
            Kind<IByteArray>(() => new ByteArrayValue()),
            Kind<IInt16>(() => new Int16Value()), Kind<IInt16Array>(() => new Int16ArrayValue()),
            Kind<IUInt16>(() => new UInt16Value()), Kind<IUInt16Array>(() => new UInt16ArrayValue()),
            Kind<IInt32>(() => new Int32Value()), Kind<IInt32Array>(() => new Int32ArrayValue()),
            Kind<IUInt32>(() => new UInt32Value()), Kind<IUInt32Array>(() => new UInt32ArrayValue()),
            Kind<IInt64>(() => new Int64Value()), Kind<IInt64Array>(() => new Int64ArrayValue()),
            Kind<ISingle>(() => new SingleValue()), Kind<ISingleArray>(() => new SingleArrayValue()),
            Kind<IDouble>(() => new DoubleValue()), Kind<IDoubleArray>(() => new DoubleArrayValue()),
            Kind<IString>(() => new StringValue()), Kind<IStringArray>(() => new StringArrayValue()),
            Kind<IDataROID>(() => new DataROIDValue()), Kind<IDataROIDArray>(() => new DataROIDArrayValue()),
            Kind<IDataObject>(() => new DataObject()), Kind<IDataObjectArray>(() => new DataObjectArrayValue()),
        };

        /// <summary>Whether the value is of the kind of that representation.</summary>
        public static bool Holds(int representation, IDataAttributeValue value)
        {
            return representation >= 0 && representation < Kinds.Length && Kinds[representation].Item1.IsInstanceOfType(value);
        }

        private static Tuple<Type, Func<IDataAttributeValue>> Kind<T>(Func<IDataAttributeValue> create)
        {
            return Tuple.Create(typeof(T), create);
        }
    }
}
