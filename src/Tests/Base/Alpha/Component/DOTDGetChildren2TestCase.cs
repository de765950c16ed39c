/*
 * Checks that a named object type definition has no children. Init reads only the parent type
 * name; Execute builds the dictionary, looks up that definition, and passes only if its Children
 * list is empty. Any other outcome is logged and rethrown wrapped.
 */
using System;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Test <b>getChildren()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class
	/// for valid input.
	/// </summary>

	[TestFixture]
	public class DOTDGetChildren2TestCase : DataObjectTypeDefinitionSubTest
	{
		private string nameOfParent;
		/// <summary>
		/// No expected output is read, because the expected result is always an empty list.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] temp = testInput.GetString(0x8001000B);
			if (temp == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo("Input = " + string.Join(" ", temp));

			nameOfParent = temp[0];
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetChildren2TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotdef = dataDictionary.GetObjectTypeDefinition(nameOfParent);
				System.Collections.IList oc = dotdef.Children;
				TestLog.LogInfo("check whether the OC size is equal to 0");
				// A null definition for an unknown name makes the Children access throw
				// NullReferenceException, which is also reported as a failure.
				if (oc.Count == 0)
				{
					TestLog.LogInfo("getChildren() method returned an empty ordered collection");
				}
				else
				{
					throw new Exception("getChildren() method did not return an empty ordered collection");
				}

			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// Both the non-empty result and any lookup error end here and are wrapped as "Test
				// failed.".
				throw new Exception("Test failed.", ex);
			}
		}
	}
}
