/*
 * Two NUnit data-driven tests read an object type name and a decimal tag from a test data object,
 * build the data dictionary through the inherited CreateDataDictionary, and look up that type's
 * definition. The first test passes only when GetQueryable throws NotPresentException for the tag.
 * The second passes when HasAttributeDefinition returns the expected boolean taken from the data.
 * Each Execute calls Init before its try block, so missing or unparsable input escapes as a raw
 * exception, while failures inside the try are logged and rethrown wrapped in a new Exception.
 */
using System;
using System.Text;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using NUnit.Framework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /*
	 * Test Case Number: ALIM2.ARM - TC_Base.Component.001.027
	 * Test Case Description: Test that GetQueryable() method returns an a valid queryable object.
	*/

    /// <summary>
    /// Test cases for DataObjectTypeDefinition
    /// </summary>
    [TestFixture()]
    public class DOTDGetQueryable2TestCase : DataObjectTypeDefinitionSubTest
    {
        /// <summary>
        /// Filled by Init and read by Execute, so Execute depends on Init having run on the same
        /// instance.
        /// </summary>
        private String objectType;
        private int tag;

        public void Init(IDataObject testInput)
        {
            // Init throws when the string array at this key is absent; an array with fewer than
            // two entries fails later with IndexOutOfRangeException.
            String[] input = testInput.GetString(0x8001000Bu);
            if (input == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            objectType = input[0];
            // Parsed as decimal: "42" gives 42, while hex text such as "0x10" throws
            // FormatException, which is not caught because Init runs before the try.
            tag = int.Parse(input[1]);
            TestLog.LogInfo("Tag value read = " + tag);
        }

        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of DOTDGetQueryable2TestCase...");
                CreateDataDictionary();
                IDataObjectTypeDefinition Dotd = dataDictionary.GetObjectTypeDefinition(objectType);
                try
                {
                    TestLog.LogInfo("call the GetQueryable() method");
                    // The returned value is discarded; the cast is unchecked, so a negative tag
                    // such as -1 becomes 4294967295.
                    Dotd.GetQueryable((UInt32)tag);
                }
                catch (NotPresentException nexp)
                {
                    TestLog.LogInfo("Exception thrown for invalid value of tag");
                    TestLog.LogInfo(nexp.Message);
                    // Returning here is the only passing path, and it skips the outer catch.
                    return;
                }
                // Reached only when GetQueryable returns normally; the outer catch then wraps this
                // exception as the inner cause of "Test Failed!!".
                throw new Exception("Tag not present exception is not thrown.");
            }
            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
    }

	/*
	 * Test Case Number:   ALIM2.ARM - TC_Base.Component.001.029
	 * Test Case Description: Test that method returns true when the given tag is present in the dictionary 
	*/
	
	/// <summary>
	/// Test cases for DataObjectTypeDefinition
	/// </summary>
	[TestFixture()]
	public class DOTDHasAttribDefnTestCase: DataObjectTypeDefinitionSubTest
	{
		

		private String objectType;
		
		private int tag;
		
		/// <summary>
		/// Expected outcome of HasAttributeDefinition, taken by Init from the second string array.
		/// </summary>
		private bool eResult;

		//Input to the test case "DOTDHasAttribDefnTestCase"
		public void Init(IDataObject testInput)
		{
			String[] input = testInput.GetString(0x8001000Bu);
			if (input == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}
			TestLog.LogInfo("Input = " + string.Join(" ", input));
			objectType = input[0];
			tag = int.Parse(input[1]);
			TestLog.LogInfo("Tag value read = " + tag);

			String[] output = testInput.GetString(0x8001000Cu);
			if (output == null)
			{
				TestLog.LogInfo("Test data Output param null!!");
				throw new Exception("Test data Output param null!!");
			}
			// Only the text "true" in any letter case gives true; every other value gives false.
			eResult = output[0].ToUpper().Equals("TRUE");
            TestLog.LogInfo("Expected result = " + eResult);
		}

		[DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDHasAttribDefnTestCase...");
                CreateDataDictionary(); 
                    IDataObjectTypeDefinition dotd = dataDictionary.GetObjectTypeDefinition(objectType);
                    bool actual_result = dotd.HasAttributeDefinition((UInt32)tag);
                    TestLog.LogInfo("Actual result = " + actual_result);
                    // The test passes whenever the actual and expected values match, whether both
                    // are true or both are false, and it logs the same message in either case.
                    if (actual_result == eResult)
                        TestLog.LogInfo("The DAD corresponding to the tag is present in the dotd");
                    else
                        throw new Exception("The DAD corresponding to the tag is not present in the dotd");
			}
			catch(Exception e)
			{
				TestLog.LogInfo(e.GetType().Name);
				TestLog.LogError(e.Message);
				throw new Exception("Test failed.", e);
			}
		}
	}
}
