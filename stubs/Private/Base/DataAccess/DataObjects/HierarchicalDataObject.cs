// Replacement of the EvvaVex library under test: a data object in a tree: a parent and an ordered list of children.
// A read of an absent tag gives null here, not NotPresentException.
using System.Collections;
using System.Linq;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects
{
    public class HierarchicalDataObject : DataObject, IHierarchicalDataObject, IHierarchicalDataObjectModify
    {
        private readonly OrderedCollection children = new OrderedCollection();
        private IHierarchicalDataObject parent;

        /// <summary>Setting it only sets the link; AddChild puts a child in the list.</summary>
        public IHierarchicalDataObject Parent
        {
            get { Held(); return parent; }
            set { Held(); parent = value; }
        }

        public IList Children
        {
            get { Held(); return (IList)children.Clone(); }
        }

        public int NumberOfChildren { get { Held(); return children.Count; } }

        /// <summary>Appends the child, once, and makes this its parent.</summary>
        public void AddChild(IHierarchicalDataObject child)
        {
            Held();
            if (child == null)
                throw new FailException("No child to add");
            if (!children.Contains(child))
                children.Add(child);
            IHierarchicalDataObjectModify linked = child as IHierarchicalDataObjectModify;
            if (linked != null)
                linked.Parent = this;
        }

        /// <summary>The children of that type, in order; FailException for a type the dictionary lacks.</summary>
        public IList GetChildrenOfType(string doType)
        {
            Held();
            if (dictionary != null && !dictionary.HasObjectTypeDefinition(doType))
                throw new FailException("No object type " + doType + " in the data dictionary");
            OrderedCollection ofType = new OrderedCollection();
            ofType.AddRange(children.Cast<IHierarchicalDataObject>().Where(child => child.Type == doType).ToList());
            return ofType;
        }

        public int GetNumberOfChildrenOfType(string doType)
        {
            return GetChildrenOfType(doType).Count;
        }

        protected override DataAttribute Absent(uint tag)
        {
            return null;
        }
    }
}
