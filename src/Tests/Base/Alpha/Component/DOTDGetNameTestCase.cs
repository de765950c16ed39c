/*
 * Checks whether the data dictionary holds a definition for a named object type, matching the
 * outcome against an expected TRUE or FALSE. Init reads the type name and that flag. Execute
 * treats a NotPresentException, or a null lookup result, as absent, and any readable definition as
 * present. It fails when the observed presence differs from the expected flag.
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
	/// Test <b>getName()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class.
	/// </summary>

	[TestFixture]
	public class DOTDGetNameTestCase:DataObjectTypeDefinitionSubTest
	{
		private string objectType;
		/// <summary>
		/// Expected presence, read by Init from the first output entry.
		/// </summary>
		private bool objectTypeDefPresent;
		public void Init(IDataObject testInput)
		{
			string[] temp = testInput.GetString(0x8001000B);
			if (temp == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo("Input = " + string.Join(" ", temp));

			objectType = temp[0];

			temp = testInput.GetString(0x8001000C);

			if (temp == null)
			{
				TestLog.LogInfo("Test data Output param null!!");
				throw new Exception("Test data Output param null!!");
			}

			TestLog.LogInfo("Expected result = " + string.Join(" ", temp));

			// The comparison ignores case, so "True" counts as true; any other text, including
			// "yes", means the definition is expected to be absent.
			objectTypeDefPresent = temp[0].ToUpper().Equals("TRUE");
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetNameTestCase...");
				CreateDataDictionary();

				bool actRslt = true;
				try
				{
					// The lookup sits in the inner try so that NotPresentException, whether thrown
					// by the call or raised below for null, records absence instead of failing the
					// test.
					IDataObjectTypeDefinition dotDef = dataDictionary.GetObjectTypeDefinition(objectType);
					if (dotDef == null)
					{
						throw new NotPresentException();
					}
					string name = dotDef.Name;
					TestLog.LogInfo("Object type definition present in Dictionary for Object type=" + objectType);
				}
				catch (NotPresentException)
				{
					TestLog.LogInfo("Object type definition not present in Dictionary for Object type=" + objectType);
					objectType = null;
					actRslt = false;
				}
				// Expected TRUE with the definition absent fails the test; expected FALSE with it
				// absent passes.
				if (actRslt != objectTypeDefPresent)
				{
					string errMsg = "actual result not matching with expected result";
					throw new Exception(errMsg);
				}
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!", ex);
			}
		}
	}
}
