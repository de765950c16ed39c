// Replacement of the EvvaVex library under test: the value kind of each DORLELIO representation number.
using System;
using Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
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

        /// <summary>The element type of each family of typed access: Byte, Int16, UInt16, Int32, UInt32, Int64,
        /// Single, Double, String, DataROID, DataObject, BulkData.</summary>
        public static readonly Type[] FamilyElementTypes =
        {
            typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(float),
            typeof(double), typeof(string), typeof(string), typeof(IDataObject), typeof(IBulkData),
        };

        /// <summary>The typed-access family of a representation: its single value and its array share one.</summary>
        public static int Family(int representation)
        {
            return representation == 0 ? 0 : representation <= 18 ? (representation + 1) / 2 : representation <= 20 ? 10 : 11;
        }

        /// <summary>The representation number of a value's kind, or -1.</summary>
        public static int Of(IDataAttributeValue value)
        {
            return Array.FindIndex(Kinds, kind => kind.Item1.IsInstanceOfType(value));
        }

        /// <summary>A value of the representation's kind holding the elements (a data object stands for itself).</summary>
        public static IDataAttributeValue ToValue(int representation, Array elements)
        {
            if (representation == 19)
                return elements.Length == 1 ? (IDataAttributeValue)elements.GetValue(0) : null;
            IDataAttributeValue value = Kinds[representation].Item2();
            ((IValueElements)value).Fill(elements);
            return value;
        }

        /// <summary>The bytes the elements take: numbers their binary size, text its characters.</summary>
        public static int Size(Array elements)
        {
            int size = 0;
            foreach (object element in elements)
            {
                if (element is string)
                    size += ((string)element).Length;
                else if (element is IPkgDataAttributeValue)
                    size += ((IPkgDataAttributeValue)element).Size;
                else if (element is IBulkData)
                    size += (int)((IBulkData)element).Size;
                else if (element != null)
                    size += System.Runtime.InteropServices.Marshal.SizeOf(element);
            }
            return size;
        }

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
