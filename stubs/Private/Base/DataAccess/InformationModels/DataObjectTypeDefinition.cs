// Replacement of the EvvaVex library under test: the definition of one object type: its attributes and its place in the type tree.
using System.Collections;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels
{
    public class DataObjectTypeDefinition : IPkgDataObjectTypeDefinition
    {
        internal readonly OrderedCollection attributeDefinitions = new OrderedCollection();
        internal readonly OrderedCollection children = new OrderedCollection();
        internal readonly Dictionary<uint, Member> members = new Dictionary<uint, Member>();
        internal string parentName;
        internal DataObjectTypeDefinition parent;

        internal struct Member
        {
            public MandatorinessType Mandatoriness;
            public bool Queryable;
        }

        public string Name { get; set; }
        public IList AttributeDefinitions { get { return attributeDefinitions; } }
        public IList Children { get { return children; } }
        public IDataObjectTypeDefinition Parent { get { return parent; } }

        public int GetMandatoriness(uint tag)
        {
            return (int)GetMember(tag).Mandatoriness;
        }

        public bool GetQueryable(uint tag)
        {
            return GetMember(tag).Queryable;
        }

        public bool HasAttributeDefinition(uint tag)
        {
            return members.ContainsKey(tag);
        }

        private Member GetMember(uint tag)
        {
            Member member;
            if (!members.TryGetValue(tag, out member))
                throw new NotPresentException("No attribute " + tag.ToString("X8") + " in object type " + Name);
            return member;
        }
    }
}
