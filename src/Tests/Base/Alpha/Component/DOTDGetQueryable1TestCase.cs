/*
 * Checks the queryable flag that an object type definition reports for one attribute tag. Init
 * reads the type name, a decimal tag, and an expected TRUE or FALSE. Execute builds the
 * dictionary, calls GetQueryable with the tag, and compares the returned flag with the expected
 * one. Mismatches and errors are logged and rethrown wrapped.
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
	/// Test <b>getQueryable()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class for
	/// valid input.
	/// </summary>

	[TestFixture]
	public class DOTDGetQueryable1TestCase : DataObjectTypeDefinitionSubTest
	{
		private string objectType;
		private int tag;
		private bool eResult;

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
			// The tag is parsed as decimal, unlike the hex tags in DOTDGetAttribDefnsTestCase.
			tag = int.Parse(temp[1]);
			TestLog.LogInfo("Tag value read = " + tag);

			temp = testInput.GetString(0x8001000C);
			if (temp == null)
			{
				TestLog.LogInfo("Test data Output param null!!");
				throw new Exception("Test data Output param null!!");
			}

			// Case is ignored, so "true" and "TRUE" both give true; any other text gives false.
			eResult = temp[0].ToUpper().Equals("TRUE");

			TestLog.LogInfo("Expected result = " + eResult);
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetQueryable1TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotDef = dataDictionary.GetObjectTypeDefinition(objectType);
				// The cast to uint reinterprets a negative tag, so -1 is passed as 4294967295.
				bool isQueryable = dotDef.GetQueryable((uint)tag);
				TestLog.LogInfo("Actual result = " + isQueryable);

				if (isQueryable == eResult)
				{
					TestLog.LogInfo("getQueryable() has returned a value equal to eR");
				}
				else
				{
					throw new Exception("getQueryable() has not returned a value equal to eR");
				}
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// A null definition for an unknown type throws NullReferenceException at
				// GetQueryable and is wrapped here the same way as a wrong flag.
				throw new Exception("Test failed.", ex);
			}
		}
	}
}
