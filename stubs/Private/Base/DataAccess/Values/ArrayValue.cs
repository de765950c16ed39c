// Replacement of the EvvaVex library under test: array values of a fixed capacity, filled without gaps.
using System;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.Values
{
    public abstract class ArrayValue<T> : IArrayValue<T>, IPkgDataAttributeValue, IValueElements
    {
        private T[] elements;
        private int count;

        public void Init(int capacity)
        {
            if (elements != null)
                throw new FailException(GetType().Name + " is initialised already");
            if (capacity < 0)
                throw new FailException("Negative capacity " + capacity);
            elements = new T[capacity];
        }

        public int Capacity { get { return elements == null ? 0 : elements.Length; } }
        public int NrOfElements { get { return count; } }

        public T this[int index]
        {
            get
            {
                Ready();
                Require(index >= 0 && index < count, "No element " + index + " of " + count);
                return elements[index];
            }
            set
            {
                Ready();
                Require(index >= 0 && index < elements.Length && index <= count, "Cannot set element " + index + " of " + count + " in capacity " + elements.Length);
                elements[index] = value;
                count = Math.Max(count, index + 1);
            }
        }

        public T[] GetElementsRange(int beginIndex, int endIndex)
        {
            Ready();
            Require(beginIndex >= 0 && beginIndex <= endIndex && endIndex < count, "No elements " + beginIndex + ".." + endIndex + " of " + count);
            T[] range = new T[endIndex - beginIndex + 1];
            Array.Copy(elements, beginIndex, range, 0, range.Length);
            return range;
        }

        public void SetElementsRange(int beginIndex, int endIndex, T[] values)
        {
            Ready();
            Require(beginIndex >= 0 && beginIndex <= endIndex && endIndex < elements.Length && beginIndex <= count
                && values != null && values.Length == endIndex - beginIndex + 1,
                "Cannot set elements " + beginIndex + ".." + endIndex + " of " + count + " in capacity " + elements.Length);
            Array.Copy(values, 0, elements, beginIndex, values.Length);
            count = Math.Max(count, endIndex + 1);
        }

        public void InitFrom(IDataAttributeValue source)
        {
            ArrayValue<T> other = ValueOrder.SameKind(this, source, true);
            elements = other == null || other.elements == null ? null : (T[])other.elements.Clone();
            count = other == null ? 0 : other.count;
        }

        /// <summary>The DICOM value field of the elements in that VR; FailException before Init or if they do not fit the VR.</summary>
        public byte[] Encode(IDataDictionary dictionary, int offset, IDICOMTransferSyntax transferSyntax, int dicomVR)
        {
            return DicomValueCodec.Encode(((IValueElements)this).Elements(), offset, transferSyntax, dicomVR, dictionary);
        }

        /// <summary>Takes the elements from the DICOM value field at data[offset]; the array then holds just those.</summary>
        public void Decode(byte[] data, IDataDictionary dictionary, int offset, IDICOMTransferSyntax transferSyntax, int dicomVR)
        {
            ((IValueElements)this).Fill(DicomValueCodec.Decode(data, offset, transferSyntax, dicomVR, typeof(T), false));
        }

        public int Size { get { return elements == null ? 0 : Representations.Size(((IValueElements)this).Elements()); } }

        void IValueElements.Fill(Array values)
        {
            elements = (T[])values.Clone();
            count = elements.Length;
        }

        Array IValueElements.Elements()
        {
            Ready();
            T[] set = new T[count];
            Array.Copy(elements, set, count);
            return set;
        }

        public CompareResult Compare(IDataAttributeValue other)
        {
            ArrayValue<T> that = ValueOrder.SameKind(this, other, false);
            for (int i = 0; i < count && i < that.count; i++)
            {
                int order = ValueOrder.Order(elements[i], that.elements[i]);
                if (order != 0)
                    return ValueOrder.Result(order);
            }
            return ValueOrder.Result(count.CompareTo(that.count));
        }

        private void Ready()
        {
            if (elements == null)
                throw new FailException(GetType().Name + " is not initialised");
        }

        private static void Require(bool condition, string message)
        {
            if (!condition)
                throw new FailException(message);
        }
    }

    public class ByteArrayValue : ArrayValue<byte>, IByteArray { }
    public class Int16ArrayValue : ArrayValue<short>, IInt16Array { }
    public class UInt16ArrayValue : ArrayValue<ushort>, IUInt16Array { }
    public class Int32ArrayValue : ArrayValue<int>, IInt32Array { }
    public class UInt32ArrayValue : ArrayValue<uint>, IUInt32Array { }
    public class Int64ArrayValue : ArrayValue<long>, IInt64Array { }
    public class SingleArrayValue : ArrayValue<float>, ISingleArray { }
    public class DoubleArrayValue : ArrayValue<double>, IDoubleArray { }
    public class StringArrayValue : ArrayValue<string>, IStringArray { }
    public class DataROIDArrayValue : ArrayValue<string>, IDataROIDArray { }
    public class DataObjectArrayValue : ArrayValue<IDataObject>, IDataObjectArray { }
}
