/*
 * Checks that an object type definition taken from the data dictionary exposes the expected
 * attribute definitions. Execute first calls Init, which reads the object type name and a
 * hex-encoded list of expected tags from the test data object. It then has the base class build
 * the dictionary, compares the number of returned definitions with the expected count, and checks
 * that each expected tag appears among them. Any failure is logged and rethrown inside one
 * wrapping exception.
 */
using System;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Test <b>getAttributeDefinitions()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class for
	/// valid input (non-empty attribute definition).
	/// </summary>

	[TestFixture]
	public class DOTDGetAttribDefnsTestCase : DataObjectTypeDefinitionSubTest
	{
		private string objectType;
		private int noOfAttribDefns;
		/// <summary>
		/// Expected tags parsed from hexadecimal; Init sizes this array to noOfAttribDefns.
		/// </summary>
		private int[] tags;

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

			TestLog.LogInfo("Expected Result = " + string.Join(" ", temp));

			// The first output entry is the expected count in hex, so "0A" gives 10, and entries 1
			// through that count are the tags; a count larger than the remaining entries makes the
			// loop throw IndexOutOfRangeException.
			noOfAttribDefns = Convert.ToInt32(temp[0], 16);
			tags = new int[noOfAttribDefns];
			for (int i = 1; i <= noOfAttribDefns; i++)
			{
				tags[i - 1] = Convert.ToInt32(temp[i], 16);
			}
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			// Init runs outside the try, so its missing-data exceptions reach the runner without
			// the "Test failed." wrapper.
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetAttribDefnsTestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotdef = dataDictionary.GetObjectTypeDefinition(objectType);
				System.Collections.IList oc = dotdef.AttributeDefinitions;
				TestLog.LogInfo("Orderedcollection returned = " + oc);
				int size = oc.Count;
				if (size != noOfAttribDefns)
				{
					TestLog.LogInfo("size of DAD is not equal to noOfAttribDefns");
					throw new Exception("size are not equal");
				}
				else
				{
					TestLog.LogInfo("size of DAD is equal to noOfAttribDefns");
				}
				bool tagValueFound = false;
				bool flag = true;
				// Each expected tag is searched for across the whole returned list, so order is
				// not checked; the outer loop stops at the first tag that is not found.
				for (int i = 0; (i < noOfAttribDefns) && (flag != false); i++)
				{
					tagValueFound = false;
					for (int j = 0; j < size; j++)
					{
						IDataAttributeDefinition obj = (IDataAttributeDefinition)oc[j];
						if (tags[i] == (int)obj.Tag)
						{
							tagValueFound = true;
						}
					}
					if (tagValueFound == false)
					{
						flag = false;
					}
				}
				if (flag)
				{
					TestLog.LogInfo("Result of GetAttributeDefinitions() has been verified");
				}
				else
				{
					throw new Exception("getAttributeDefinitions() did not return correct results");
				}
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// The caught exception is kept as the inner exception, including the count and tag
				// mismatches thrown inside this try.
				throw new Exception("Test failed.", ex);
			}
		}
	}
}
