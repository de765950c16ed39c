// Replacement of the EvvaVex library under test: a data object, which keeps its attributes in ascending tag order.
// It is also the value of a data object attribute (an item of a sequence).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Private.Base.DataAccess.Values;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    /// <summary>Every member but Init and InitFrom throws FailException before the object is initialised.</summary>
    public class DataObject : IDataObject, IPkgDataObject, IDataObjectModify, IDataAttributeValue, IPkgDataAttributeValue
    {
        private SortedDictionary<uint, DataAttribute> attributes;
        private string type;
        protected IDataDictionary dictionary;

        public void Init(string type)
        {
            Init(type, null);
        }

        public void Init(string type, IDataDictionary dictionary)
        {
            if (attributes != null)
                throw new FailException("The data object is initialised already");
            if (type == null || (dictionary != null && !dictionary.HasObjectTypeDefinition(type)))
                throw new FailException("No object type " + type + " in the data dictionary");
            this.type = type;
            this.dictionary = dictionary;
            attributes = new SortedDictionary<uint, DataAttribute>();
        }

        /// <summary>Takes over type, dictionary and copies of the attributes of an initialised object.</summary>
        public void InitFrom(IDataObject source)
        {
            DataObject other = source as DataObject;
            if (other == null || other.attributes == null)
                throw new FailException("The source data object is not initialised");
            if (attributes != null)
                throw new FailException("The data object is initialised already");
            CopyFrom(other);
        }

        /// <summary>Takes over type and dictionary and copies of the attributes; an uninitialised source leaves this uninitialised.</summary>
        private void CopyFrom(DataObject other)
        {
            type = other == null ? null : other.type;
            dictionary = other == null ? null : other.dictionary;
            attributes = other == null || other.attributes == null ? null : new SortedDictionary<uint, DataAttribute>();
            foreach (DataAttribute attribute in attributes == null ? new DataAttribute[0] : other.attributes.Values.ToArray())
            {
                DataAttribute copy = new DataAttribute();
                copy.InitFrom(attribute);
                attributes.Add(copy.Tag, copy);
            }
        }

        public string Type
        {
            get { Held(); return type; }
        }

        public int NumberOfAttributes { get { return Held().Count; } }
        public uint[] AttributeTags { get { return Held().Keys.ToArray(); } }

        public IList Attributes
        {
            get
            {
                OrderedCollection list = new OrderedCollection();
                list.AddRange(Held().Values);
                return list;
            }
        }

        /// <summary>Adds an initialised attribute of a tag the object lacks; where the attribute has no definition,
        /// it gets the dictionary's.</summary>
        public void AddAttribute(IDataAttribute attribute)
        {
            DataAttribute added = attribute as DataAttribute;
            if (added == null || Held().ContainsKey(added.Tag))
                throw new FailException("Cannot add that attribute to the data object");
            if (dictionary != null && added.AttributeDefinition == null)
                added.AttributeDefinition = dictionary.get_AttributeDefinition(added.Tag);
            attributes.Add(added.Tag, added);
        }

        /// <summary>Removes the attribute of that tag, unless the object type needs it (mandatory or object key).</summary>
        public void RemoveAttribute(IDataAttribute attribute)
        {
            Held();
            if (attribute == null)
                throw new FailException("No attribute to remove");
            IDataObjectTypeDefinition definition = dictionary == null ? null : dictionary.GetObjectTypeDefinition(type);
            if (definition != null && definition.HasAttributeDefinition(attribute.Tag)
                && definition.GetMandatoriness(attribute.Tag) <= (int)MandatorinessType.Mandatory)
                throw new FailException("The object type " + type + " needs attribute " + attribute.Tag.ToString("X8"));
            if (!attributes.Remove(attribute.Tag))
                throw new NotPresentException("No attribute " + attribute.Tag.ToString("X8") + " in the data object");
        }

        public bool HasAttribute(uint tag)
        {
            return Held().ContainsKey(tag);
        }

        public IDataAttribute GetAttribute(uint tag)
        {
            DataAttribute attribute;
            return Held().TryGetValue(tag, out attribute) ? attribute : Absent(tag);
        }

        /// <summary>What a read of an absent tag gives: a plain data object throws NotPresentException.</summary>
        protected virtual DataAttribute Absent(uint tag)
        {
            throw new NotPresentException("No attribute " + tag.ToString("X8") + " in the data object");
        }

        public IDataAttributeValue GetAttributeValue(uint tag)
        {
            IDataAttribute attribute = GetAttribute(tag);
            return attribute == null ? null : attribute.Value;
        }

        public void SetAttributeValue(uint tag, int representation, int dicomRepresentation, IDataAttributeValue value)
        {
            if (value != null && !Representations.Holds(representation, value))
                throw new FailException(value.GetType().Name + " is no value of representation " + representation);
            Held();
            DataAttribute attribute = DataAttribute.Create(tag, representation, dicomRepresentation);
            attribute.Value = value;
            attributes[tag] = attribute;
        }

        public byte[] GetByte(uint tag) { return (byte[])Get(tag, 0); }
        public short[] GetInt16(uint tag) { return (short[])Get(tag, 1); }
        public ushort[] GetUInt16(uint tag) { return (ushort[])Get(tag, 2); }
        public int[] GetInt32(uint tag) { return (int[])Get(tag, 3); }
        public uint[] GetUInt32(uint tag) { return (uint[])Get(tag, 4); }
        public long[] GetInt64(uint tag) { return (long[])Get(tag, 5); }
        public float[] GetSingle(uint tag) { return (float[])Get(tag, 6); }
        public double[] GetDouble(uint tag) { return (double[])Get(tag, 7); }
        public string[] GetString(uint tag) { return (string[])Get(tag, 8); }
        public string[] GetDataROID(uint tag) { return (string[])Get(tag, 9); }
        public IDataObject[] GetDataObject(uint tag) { return (IDataObject[])Get(tag, 10); }
        public IBulkData[] GetBulkData(uint tag) { return (IBulkData[])Get(tag, 11); }

        public void SetByte(uint tag, int representation, int dicomRepresentation, byte[] values) { Set(tag, representation, dicomRepresentation, 0, values); }
        public void SetInt16(uint tag, int representation, int dicomRepresentation, short[] values) { Set(tag, representation, dicomRepresentation, 1, values); }
        public void SetUInt16(uint tag, int representation, int dicomRepresentation, ushort[] values) { Set(tag, representation, dicomRepresentation, 2, values); }
        public void SetInt32(uint tag, int representation, int dicomRepresentation, int[] values) { Set(tag, representation, dicomRepresentation, 3, values); }
        public void SetUInt32(uint tag, int representation, int dicomRepresentation, uint[] values) { Set(tag, representation, dicomRepresentation, 4, values); }
        public void SetInt64(uint tag, int representation, int dicomRepresentation, long[] values) { Set(tag, representation, dicomRepresentation, 5, values); }
        public void SetSingle(uint tag, int representation, int dicomRepresentation, float[] values) { Set(tag, representation, dicomRepresentation, 6, values); }
        public void SetDouble(uint tag, int representation, int dicomRepresentation, double[] values) { Set(tag, representation, dicomRepresentation, 7, values); }
        public void SetString(uint tag, int representation, int dicomRepresentation, string[] values) { Set(tag, representation, dicomRepresentation, 8, values); }
        public void SetDataROID(uint tag, int representation, int dicomRepresentation, string[] values) { Set(tag, representation, dicomRepresentation, 9, values); }
        public void SetDataObject(uint tag, int representation, int dicomRepresentation, IDataObject[] values) { Set(tag, representation, dicomRepresentation, 10, values); }
        public void SetBulkData(uint tag, int representation, int dicomRepresentation, IBulkData[] values) { Set(tag, representation, dicomRepresentation, 11, values); }

        private System.Array Get(uint tag, int family)
        {
            DataAttribute attribute = (DataAttribute)GetAttribute(tag);
            return attribute == null ? null : attribute.Get(family);
        }

        /// <summary>Sets typed values of a family as a new attribute of the tag, in place of any old one.</summary>
        private void Set(uint tag, int representation, int dicomRepresentation, int family, System.Array values)
        {
            Held();
            DataAttribute attribute = DataAttribute.Create(tag, representation, dicomRepresentation);
            attribute.Set(family, values);
            attributes[tag] = attribute;
        }

        protected SortedDictionary<uint, DataAttribute> Held()
        {
            if (attributes == null)
                throw new FailException("The data object is not initialised");
            return attributes;
        }

        // As the value of a data object attribute: one item.
        int IPkgDataAttributeValue.Size
        {
            get { return Held().Values.Sum(attribute => attribute.Size); }
        }

        int IDataAttributeValue.NrOfElements { get { return attributes == null ? 0 : 1; } }

        void IDataAttributeValue.InitFrom(IDataAttributeValue source)
        {
            CopyFrom(ValueOrder.SameKind(this, source, true));
        }

        /// <summary>Orders by type name, then attribute by attribute: tag, then value.</summary>
        CompareResult IDataAttributeValue.Compare(IDataAttributeValue other)
        {
            DataObject that = ValueOrder.SameKind(this, other, false);
            int order = ValueOrder.Order(type, that.type);
            DataAttribute[] mine = Held().Values.ToArray(), theirs = that.Held().Values.ToArray();
            for (int i = 0; order == 0 && i < mine.Length && i < theirs.Length; i++)
            {
                order = mine[i].Tag.CompareTo(theirs[i].Tag);
                if (order == 0)
                    order = ValueOrder.Order(mine[i].Value, theirs[i].Value);
            }
            return ValueOrder.Result(order != 0 ? order : mine.Length.CompareTo(theirs.Length));
        }
    }
}
