// Replacement of the EvvaVex library under test: a data object, which keeps its attributes in ascending tag order.
// It is also the value of a data object attribute (an item of a sequence).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentevik.EvvaVex.Private.Base.DataAccess.Values;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    public class DataObject : IDataObject, IPkgDataObject, IDataObjectModify, IDataAttributeValue, IPkgDataAttributeValue
    {
        private SortedDictionary<uint, DataAttribute> attributes;
        private string type;
        private IDataDictionary dictionary;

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

        public IDataAttribute GetAttribute(uint tag)
        {
            DataAttribute attribute;
            if (!Held().TryGetValue(tag, out attribute))
                throw new NotPresentException("No attribute " + tag.ToString("X8") + " in the data object");
            return attribute;
        }

        public IDataAttributeValue GetAttributeValue(uint tag)
        {
            return GetAttribute(tag).Value;
        }

        public void SetAttributeValue(uint tag, int representation, int dicomRepresentation, IDataAttributeValue value)
        {
            if (value != null && !Representations.Holds(representation, value))
                throw new FailException(value.GetType().Name + " is no value of representation " + representation);
            Set(tag, representation, dicomRepresentation).Value = value;
        }

        public string[] GetString(uint tag)
        {
            return (string[])((DataAttribute)GetAttribute(tag)).Get(8);
        }

        public void SetString(uint tag, int representation, int dicomRepresentation, string[] values)
        {
            Set(tag, representation, dicomRepresentation).Set(8, values);
        }

        /// <summary>A new attribute of the tag with those representations, in place of any old one.</summary>
        private DataAttribute Set(uint tag, int representation, int dicomRepresentation)
        {
            DataAttribute attribute = DataAttribute.Create(tag, representation, dicomRepresentation);
            Held()[tag] = attribute;
            return attribute;
        }

        private SortedDictionary<uint, DataAttribute> Held()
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
            DataObject other = ValueOrder.SameKind(this, source, true);
            type = other == null ? null : other.type;
            dictionary = other == null ? null : other.dictionary;
            attributes = other == null || other.attributes == null ? null : new SortedDictionary<uint, DataAttribute>(other.attributes);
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
