// Replacement of the EvvaVex library under test: a data object that keeps each attribute's values with its representations.
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    public class DataObject : IDataObject, IPkgDataObject
    {
        private readonly SortedDictionary<uint, Attribute> attributes = new SortedDictionary<uint, Attribute>();
        private string type;
        private IDataDictionary dictionary;

        private class Attribute
        {
            public int Representation;
            public int DICOMRepresentation;
            public object Values;
        }

        public void Init(string type, IDataDictionary dictionary)
        {
            this.type = type;
            this.dictionary = dictionary;
            attributes.Clear();
        }

        public string[] GetString(uint tag)
        {
            return (string[])Get(tag).Values;
        }

        public void SetString(uint tag, int representation, int dicomRepresentation, string[] values)
        {
            Set(tag, representation, dicomRepresentation, values);
        }

        private Attribute Get(uint tag)
        {
            Attribute attribute;
            if (!attributes.TryGetValue(tag, out attribute))
                throw new NotPresentException("No attribute " + tag.ToString("X8") + " in the data object");
            return attribute;
        }

        private void Set(uint tag, int representation, int dicomRepresentation, object values)
        {
            if (type == null)
                throw new FailException("The data object is not initialised");
            attributes[tag] = new Attribute { Representation = representation, DICOMRepresentation = dicomRepresentation, Values = values };
        }
    }
}
