/*
 * Checks that a named object type definition reports the expected parent. Init reads the child
 * type name and the expected parent name. Execute builds the dictionary, follows Parent from the
 * child's definition, and compares the parent's name with the expected one. Errors and mismatches
 * are logged and rethrown wrapped.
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
	/// Test <b>getParent()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class.
	/// </summary>

	[TestFixture]
	public class DOTDGetParent1TestCase : DataObjectTypeDefinitionSubTest
	{

		private string childObjectType;
		private string eParentObjectType;

		public void Init(IDataObject testInput)
		{
			string[] temp = testInput.GetString(0x8001000B);
			if (temp == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo("Input = " + string.Join(" ", temp));

			childObjectType = temp[0];

			temp = testInput.GetString(0x8001000C);

			if (temp == null)
			{
				TestLog.LogInfo("Test data Output param null!!");
				throw new Exception("Test data Output param null!!");
			}

			TestLog.LogInfo("Expected Result = " + string.Join(" ", temp));

			eParentObjectType = temp[0];
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetParent1TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotDef = dataDictionary.GetObjectTypeDefinition(childObjectType);
				// For a type with no parent, reading Name on a null parent throws
				// NullReferenceException, so root types always fail here; DOTDGetParent2TestCase
				// checks root types.
				IDataObjectTypeDefinition parent = dotDef.Parent;
				string actParentName = parent.Name;
				TestLog.LogInfo("Actual name of parent= " + actParentName);
				// The names are compared with case-sensitive string Equals.
				if (actParentName.Equals(eParentObjectType))
				{
					TestLog.LogInfo("Name of parent of the dotd object is equal to eR");
				}
				else
				{
					string errMsg = "Name of parent of the dotd object is not equal to eR";
					throw new Exception(errMsg);
				}
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// A failed lookup or a null parent arrives here as well and is wrapped the same
				// way as a name mismatch.
				throw new Exception("Test failed.", ex);
			}
		}
	}
}
