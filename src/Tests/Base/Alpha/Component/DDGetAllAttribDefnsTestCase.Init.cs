/*
 * Turns the names given under tag 0x8001000B (DataParam.DA_Name) into a collection of attribute
 * definitions, one for each name, in the order of the names.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public partial class DDGetAllAttribDefnsTestCase
	{
		/// <summary>
		/// Reads the names of the expected attribute definitions and builds each from its DADTestcase.xml record.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] names = testInput.GetString(0x8001000Bu);
			if (names == null)
			{
				throw new Exception("Test data input param null!!");
			}
			// A new collection on each call, so a repeated Init keeps no definitions from an
			// earlier input.
			ocInput = new OrderedCollection();
			foreach (string name in names)
			{
				// Each name gets its own new definition object from the broker.
				ocInput.Add(InitializeDAD(LoadDadXml.Dad[name, 0], (IDataAttributeDefinition) Broker.GetBroker(null).CreateInstance("DataAttributeDefinition")));
			}
		}
	}
}
