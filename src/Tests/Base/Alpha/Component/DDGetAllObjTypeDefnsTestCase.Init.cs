/*
 * Turns the names given under tag 0x8001000B (DataParam.DA_Name) into a collection of object type
 * definitions, one for each name, in the order of the names.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public partial class DDGetAllObjTypeDefnsTestCase
	{
		/// <summary>
		/// Reads the names of the expected object type definitions.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] names = testInput.GetString(0x8001000Bu);
			if (names == null)
			{
				throw new Exception("Test data input param null!!");
			}
			ocInput = new OrderedCollection();
			foreach (string name in names)
			{
				// Each name is passed alone in a one-element array, together with a new definition
				// object from the broker.
				ocInput.Add(InitializeDOTD(new string[] { name }, (IDataObjectTypeDefinition) Broker.GetBroker(null).CreateInstance("DataObjectTypeDefinition")));
			}
		}
	}
}
