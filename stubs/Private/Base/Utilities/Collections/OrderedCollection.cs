// Replacement of the EvvaVex library under test: a list that keeps insertion order.
using System.Collections;

namespace Zentevik.EvvaVex.Private.Base.Utilities.Collections
{
    public class OrderedCollection : ArrayList
    {
    }
}
