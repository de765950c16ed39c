// Replacement of the EvvaVex library under test: the data dictionary, loaded from an index file.
using System.Collections;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.DataDictionaryIndexCollections;
using Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels
{
    public class DataDictionary : IDataDictionaryModify
    {
        internal readonly Dictionary<uint, DataAttributeDefinition> attributes = new Dictionary<uint, DataAttributeDefinition>();
        internal readonly Dictionary<string, DataObjectTypeDefinition> objectTypes = new Dictionary<string, DataObjectTypeDefinition>();
        internal readonly OrderedCollection allAttributes = new OrderedCollection();
        internal readonly OrderedCollection allObjectTypes = new OrderedCollection();
        protected IDataDictionary baseDictionary;

        public string DataDictionaryIdVersion { get; internal set; }
        public string DataDictionaryIdIssuer { get; internal set; }
        public string DataDictionaryIdModality { get; internal set; }

        public IList AllAttributeDefinitions { get { return allAttributes; } }
        public IList AllObjectTypeDefinitions { get { return allObjectTypes; } }

        public void Init(string dir, string indexFile, string[] extraIndexFiles, bool supportTagGroupMapping)
        {
            DataDictionaryIndex.Load(FileLocator.Find(dir, indexFile), this);
            foreach (string extra in extraIndexFiles ?? new string[0])
                DataDictionaryIndex.Load(FileLocator.Find(dir, extra), this);
        }

        public IDataAttributeDefinition get_AttributeDefinition(uint tag)
        {
            DataAttributeDefinition definition;
            if (attributes.TryGetValue(tag, out definition))
                return definition;
            return baseDictionary == null ? null : baseDictionary.get_AttributeDefinition(tag);
        }

        public IDataObjectTypeDefinition GetObjectTypeDefinition(string name)
        {
            DataObjectTypeDefinition definition;
            if (objectTypes.TryGetValue(name, out definition))
                return definition;
            return baseDictionary == null ? null : baseDictionary.GetObjectTypeDefinition(name);
        }

        public bool HasAttributeDefinition(uint tag)
        {
            return get_AttributeDefinition(tag) != null;
        }

        public bool HasObjectTypeDefinition(string name)
        {
            return GetObjectTypeDefinition(name) != null;
        }
    }
}
