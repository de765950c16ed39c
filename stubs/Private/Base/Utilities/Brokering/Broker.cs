// Replacement of the EvvaVex library under test: the broker that creates the library's objects by name,
// one broker per context (values by their interface names). The "DICOM" context has its own objects and falls back on the default ones.
using System;
using System.Collections.Generic;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Connectivity.Dicom.Access;
using Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects;
using Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.DataAccess.Values;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Brokering
{
    public class Broker : IBroker
    {
        public const string DefaultContext = "DEFAULT";

        private static readonly Dictionary<string, Func<object>> defaultObjects = new Dictionary<string, Func<object>>
        {
            { "DataDictionary", () => new DataDictionary() },
            { "DataAttributeDefinition", () => new DataAttributeDefinition() },
            { "DataObjectTypeDefinition", () => new DataObjectTypeDefinition() },
            { "IBulkData", () => new BulkData() },
            { "IDataAttribute", () => new DataAttribute() },
            { "IHierarchicalDataObject", () => new HierarchicalDataObject() },
        };

        static Broker()
        {
            foreach (Tuple<System.Type, Func<IDataAttributeValue>> kind in Representations.Kinds)
                defaultObjects[kind.Item1.Name] = kind.Item2;
        }

        private static readonly Dictionary<string, Dictionary<string, Func<object>>> contextObjects =
            new Dictionary<string, Dictionary<string, Func<object>>>
        {
            {
                "DICOM", new Dictionary<string, Func<object>>
                {
                    { "DataDictionary", () => new DICOMDataDictionary() },
                    { "IDICOMTransferSyntax", () => new DICOMTransferSyntax() },
                }
            },
        };

        private static readonly Dictionary<string, Broker> brokers = new Dictionary<string, Broker>();

        private readonly string context;

        private Broker(string context)
        {
            this.context = context;
        }

        public static IBroker GetBroker()
        {
            return GetBroker(null);
        }

        /// <summary>The broker of a context; null stands for the default context.</summary>
        public static IBroker GetBroker(string context)
        {
            context = context ?? DefaultContext;
            lock (brokers)
            {
                Broker broker;
                if (!brokers.TryGetValue(context, out broker))
                    brokers[context] = broker = new Broker(context);
                return broker;
            }
        }

        public static object CreateInstance(string name, string context)
        {
            return GetBroker(context).CreateInstance(name);
        }

        object IBroker.CreateInstance(string name)
        {
            Dictionary<string, Func<object>> objects;
            Func<object> create;
            if ((contextObjects.TryGetValue(context, out objects) && objects.TryGetValue(name, out create))
                || defaultObjects.TryGetValue(name, out create))
                return create();
            throw new BrokerObjectCreationException("No object " + name + " in broker context " + context);
        }
    }
}
