// Replacement of the EvvaVex library under test: a data attribute: its tag, definition, representations,
// value (a value object or typed values) and transfer syntax.
using System;
using Zentevik.EvvaVex.Private.Base.DataAccess.Values;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    public class DataAttribute : IPkgDataAttribute, IDataAttributeModifyValue, IDataAttributeReadAccess, IDataAttributeWriteAccess, IDICOMDataAttribute
    {
        private bool initialised;
        private uint tag;
        private int? dicomRepresentation;
        private int? dorlelioRepresentation;
        private IDataAttributeDefinition definition;
        private IDICOMTransferSyntax transferSyntax;
        /// <summary>The typed-access family of typed values, or -1 when the value is a value object (or null).</summary>
        private int family = -1;

        /// <summary>A value object, an array of typed values, or null.</summary>
        internal object Stored { get; private set; }

        public void Init(uint tag)
        {
            if (initialised)
                throw new FailException("The data attribute is initialised already");
            this.tag = tag;
            initialised = true;
        }

        /// <summary>An initialised attribute with those representations, which are taken as they are.</summary>
        internal static DataAttribute Create(uint tag, int representation, int dicomRepresentation)
        {
            DataAttribute attribute = new DataAttribute();
            attribute.Init(tag);
            attribute.dorlelioRepresentation = representation;
            attribute.dicomRepresentation = dicomRepresentation;
            return attribute;
        }

        public void InitFrom(IDataAttribute source)
        {
            DataAttribute other = source as DataAttribute;
            if (other == null || !other.initialised)
                throw new FailException("The source attribute is not initialised");
            if (initialised)
                throw new FailException("The data attribute is initialised already");
            initialised = true;
            tag = other.tag;
            dicomRepresentation = other.dicomRepresentation;
            dorlelioRepresentation = other.dorlelioRepresentation;
            definition = other.definition;
            transferSyntax = other.transferSyntax;
            family = other.family;
            Stored = other.Stored is Array ? ((Array)other.Stored).Clone() : other.Stored;
        }

        public uint Tag { get { Ready(); return tag; } }

        public IDataAttributeDefinition AttributeDefinition
        {
            get { Ready(); return definition; }
            set { Ready(); definition = value; }
        }

        public int DICOMRepresentation
        {
            get
            {
                Ready();
                if (dicomRepresentation == null && definition == null)
                    throw new FailException("The DICOM representation of the attribute is unknown");
                return dicomRepresentation ?? definition.DICOMRepresentation;
            }
            set
            {
                Ready();
                if (value < 0 || value >= DicomValueRepresentationStrings.dicomVRStrings.Length)
                    throw new FailException("No DICOM representation " + value);
                dicomRepresentation = value;
            }
        }

        public int DORLELIORepresentation
        {
            get
            {
                int representation = KnownRepresentation();
                if (representation < 0)
                    throw new FailException("The representation of the attribute is unknown");
                return representation;
            }
            set
            {
                Ready();
                if (value < 0 || value >= DORLELIOValueRepresentationStrings.dorlelioVRInterfaceStrings.Length)
                    throw new FailException("No representation " + value);
                dorlelioRepresentation = value;
            }
        }

        public IDataAttributeValue Value
        {
            get
            {
                Ready();
                if (family < 0)
                    return (IDataAttributeValue)Stored;
                int representation = KnownRepresentation();
                return representation < 0 || representation == 21 ? null : Representations.ToValue(representation, (Array)Stored);
            }
            set
            {
                Ready();
                Stored = value;
                family = -1;
            }
        }

        public int NrOfElements
        {
            get { Ready(); return Stored == null ? 0 : family >= 0 ? ((Array)Stored).Length : ((IDataAttributeValue)Stored).NrOfElements; }
        }

        public int Size
        {
            get { Ready(); return Stored == null ? 0 : family >= 0 ? Representations.Size((Array)Stored) : ((IPkgDataAttributeValue)Stored).Size; }
        }

        public IDICOMTransferSyntax TransferSyntax
        {
            get { Ready(); return transferSyntax; }
            set { Ready(); transferSyntax = value; }
        }

        public byte[] Byte { get { return (byte[])Get(0); } set { Set(0, value); } }
        public short[] Int16 { get { return (short[])Get(1); } set { Set(1, value); } }
        public ushort[] UInt16 { get { return (ushort[])Get(2); } set { Set(2, value); } }
        public int[] Int32 { get { return (int[])Get(3); } set { Set(3, value); } }
        public uint[] UInt32 { get { return (uint[])Get(4); } set { Set(4, value); } }
        public long[] Int64 { get { return (long[])Get(5); } set { Set(5, value); } }
        public float[] Single { get { return (float[])Get(6); } set { Set(6, value); } }
        public double[] Double { get { return (double[])Get(7); } set { Set(7, value); } }
        public string[] String { get { return (string[])Get(8); } set { Set(8, value); } }
        public string[] DataROID { get { return (string[])Get(9); } set { Set(9, value); } }
        public IDataObject[] DataObject { get { return (IDataObject[])Get(10); } set { Set(10, value); } }
        public IBulkData[] BulkData { get { return (IBulkData[])Get(11); } set { Set(11, value); } }

        /// <summary>Sets typed values of a family; FailException for another family than the representation's,
        /// for other than one value of a single-value representation, or for more single values than the
        /// definition allows.</summary>
        internal void Set(int valueFamily, Array values)
        {
            Ready();
            int representation = KnownRepresentation();
            if (values == null || (representation >= 0 && Representations.Family(representation) != valueFamily)
                || (representation % 2 == 1 && representation <= 19 && values.Length != 1))
                throw new FailException("These values do not fit representation " + representation);
            if (definition != null && definition.MaxMultiplicity > 0 && valueFamily >= 1 && valueFamily <= 9 && values.Length > definition.MaxMultiplicity)
                throw new FailException(values.Length + " values, where at most " + definition.MaxMultiplicity + " are allowed");
            Stored = values.Clone();
            family = valueFamily;
        }

        /// <summary>The values as an array of the family's type (empty for no value); FailException for another family.</summary>
        internal Array Get(int valueFamily)
        {
            int representation = KnownRepresentation();
            int held = family >= 0 ? family : Stored != null ? Representations.Family(Representations.Of((IDataAttributeValue)Stored))
                : representation >= 0 ? Representations.Family(representation) : -1;
            if (held != valueFamily)
                throw new FailException("The attribute holds no values of that kind");
            Type elementType = Representations.FamilyElementTypes[valueFamily];
            Array elements = Stored == null ? Array.CreateInstance(elementType, 0) : DicomValueCodec.Elements(Stored);
            Array typed = Array.CreateInstance(elementType, elements.Length);
            Array.Copy(elements, typed, elements.Length);
            return typed;
        }

        /// <summary>The representation set, else the definition's, else the value object's kind, else -1.</summary>
        private int KnownRepresentation()
        {
            Ready();
            return dorlelioRepresentation ?? (definition != null ? definition.Representation
                : Stored is IDataAttributeValue ? Representations.Of((IDataAttributeValue)Stored) : -1);
        }

        private void Ready()
        {
            if (!initialised)
                throw new FailException("The data attribute is not initialised");
        }
    }
}
