/*
 * Declares two test contracts for attribute values driven by string data: one for creating,
 * setting and comparing a whole value, with setup and cleanup hooks, and one for array values,
 * checking capacity, element count and element reads and writes.
 */
using Zentevik.EvvaVex.Private.Interfaces;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.StructuralDefinition;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public interface ICompSubTest
	{			
		#region Properties

		IDataAttributeValue Comp { get;}
		bool ArrayComp { get;}
		#endregion
		#region Functions

		void compInit();

		void compCleanup();

		bool GetCompValueEquals(IDataAttributeValue cmp1, string[] exResult);

		IDataAttributeValue GetDiffTypeComp(int capacity, string[] data);

		void SetCompValue(IDataAttributeValue cmp, int capacity, string[] data);
		#endregion
    }//ICompSubTest


	public interface ICompArraySubTest
	{			
		#region Functions

		bool CheckCompCapacity (IDataAttributeValue cmp, int capacity);

		bool CheckCompNrOfElements (IDataAttributeValue cmp, int nrOfElements);

		bool CheckGetElement (IDataAttributeValue cmp, int index, string exResult);

		void CompSetElement(IDataAttributeValue cmp, int index, string data);

		/// <summary>
		/// The range members take a begin and an end index together with an array of strings, where
		/// the single-element members take one index and one string.
		/// </summary>
		bool CheckGetElementsRange (IDataAttributeValue cmp, int beginIndex, int endIndex, string[] exResult);

		void CompSetElementsRange (IDataAttributeValue cmp, int beginIndex, int endIndex, string[] data);
		#endregion
    }//ICompArraySubTest
}//namespace
