// Replacement of the EvvaVex library under test: single values.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.Values
{
    public abstract class ScalarValue<T> : IScalarValue<T>, IPkgDataAttributeValue, IValueElements
    {
        private T value;
        private bool isSet;

        public T Value
        {
            get
            {
                if (!isSet)
                    throw new FailException(GetType().Name + " has no value");
                return value;
            }
            set { this.value = value; isSet = true; }
        }

        public int NrOfElements { get { return isSet ? 1 : 0; } }

        public void InitFrom(IDataAttributeValue source)
        {
            ScalarValue<T> other = ValueOrder.SameKind(this, source, true);
            value = other == null ? default(T) : other.value;
            isSet = other != null && other.isSet;
        }

        /// <summary>The DICOM value field of the value in that VR; FailException if it is unset or does not fit the VR.</summary>
        public byte[] Encode(IDataDictionary dictionary, int offset, IDICOMTransferSyntax transferSyntax, int dicomVR)
        {
            return DicomValueCodec.Encode(((IValueElements)this).Elements(), offset, transferSyntax, dicomVR, dictionary);
        }

        /// <summary>Takes the value from the DICOM value field at data[offset]; FailException unless it holds exactly one value.</summary>
        public void Decode(byte[] data, IDataDictionary dictionary, int offset, IDICOMTransferSyntax transferSyntax, int dicomVR)
        {
            ((IValueElements)this).Fill(DicomValueCodec.Decode(data, offset, transferSyntax, dicomVR, typeof(T), true));
        }

        public int Size { get { return isSet ? Representations.Size(new T[] { value }) : 0; } }

        Array IValueElements.Elements()
        {
            return new T[] { Value };
        }

        void IValueElements.Fill(Array elements)
        {
            if (elements.Length != 1)
                throw new FailException(elements.Length + " values where " + GetType().Name + " takes one");
            Value = (T)elements.GetValue(0);
        }

        public CompareResult Compare(IDataAttributeValue other)
        {
            ScalarValue<T> that = ValueOrder.SameKind(this, other, false);
            int order = isSet.CompareTo(that.isSet);
            return ValueOrder.Result(order != 0 ? order : ValueOrder.Order(value, that.value));
        }
    }

    public class Int16Value : ScalarValue<short>, IInt16 { }
    public class UInt16Value : ScalarValue<ushort>, IUInt16 { }
    public class Int32Value : ScalarValue<int>, IInt32 { }
    public class UInt32Value : ScalarValue<uint>, IUInt32 { }
    public class Int64Value : ScalarValue<long>, IInt64 { }
    public class SingleValue : ScalarValue<float>, ISingle { }
    public class DoubleValue : ScalarValue<double>, IDouble { }
    public class StringValue : ScalarValue<string>, IString { }
    public class DataROIDValue : ScalarValue<string>, IDataROID { }

    /// <summary>The rules that all values share: which other values they accept, and how they order.</summary>
    internal static class ValueOrder
    {
        /// <summary>The other value as this one's class; FailException for another class, or for null unless allowed.</summary>
        public static TValue SameKind<TValue>(TValue self, IDataAttributeValue other, bool nullAllowed) where TValue : class
        {
            if (other == null && nullAllowed)
                return null;
            if (other == null || other.GetType() != self.GetType())
                throw new FailException(self.GetType().Name + " cannot take " + (other == null ? "null" : other.GetType().Name));
            return (TValue)(object)other;
        }

        public static int Order<T>(T a, T b)
        {
            if (a == null || b == null)
                return (a != null).CompareTo(b != null);
            if (a is string)
                return Math.Sign(string.CompareOrdinal((string)(object)a, (string)(object)b));
            if (a is IDataAttributeValue)
                return (int)((IDataAttributeValue)a).Compare((IDataAttributeValue)b) - 1;
            return Math.Sign(Comparer<T>.Default.Compare(a, b));
        }

        public static CompareResult Result(int order)
        {
            return order < 0 ? CompareResult.Less : order > 0 ? CompareResult.Greater : CompareResult.Equal;
        }
    }
}
