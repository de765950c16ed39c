/*
 * Checks that a definition built from a test data row reports the expected name. Init uses the
 * first input string to fetch the input and expected rows from LoadDadXml.Dad and keeps position 0
 * of the expected row. Execute creates a definition through the broker, fills it with
 * InitializeDAD, which sets Name from position 0 of the input row, and compares the names.
 */
using System;
using System.Xml.XPath;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Marshalling;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Test case class for execution DADGetName
    /// </summary>
    [TestFixture]         
    public class DADGetNameTestCase : DataAttributeDefinitionSubTest
    {
        #region Local Attributes
        /// <summary>
        /// Expected name from position 0 of the expected row; compared with ordinal, case-sensitive
        /// equality.
        /// </summary>
        private string eRName;
        /// <summary>
        /// Input row for InitializeDAD; position 0 becomes dad.Name.
        /// </summary>
        private string[] inputDAD;

        #endregion

        IDataAttributeDefinition dad;

        /// <summary>
        /// Function to read input
        /// </summary>
        /// <param name="testInput"></param>
        public void Init(IDataObject testInput)
        {
            // Only the first string serves as the key; null is rejected below, and an empty array
            // throws at eRList[0].
            string[] eRList = testInput.GetString(0x8001000B);
            string eRString = null;
            if (eRList == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", eRList));
            // function like that used for string[] output
            
            eRString = eRList[0];
            #region Get Data from Test Data Collection
            // Fails inside Init, before the try in Execute, if the key is not in the loaded data.
            inputDAD = LoadDadXml.Dad[eRString, 0];

            string[] expectedValues = LoadDadXml.Dad[eRString, 1];
            eRName               = expectedValues[0];
            TestLog.LogInfo("Expected value of name = " + eRName);
            #endregion
        }
        /// <summary>
        /// Execution function for this test case
        /// </summary>
        /// <param name="testInput"></param>
        [DataObjectTestAttribute(TargetXmlFiles =
            new string[] {
                "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
                "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"
                          }
        )]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Convert to generic testing")]
        public void Execute(IDataObject testInput)
        {
            // Exceptions from Init are not caught below and reach the runner unwrapped.
            Init(testInput);
            try
            {
                #region Get IDataAttributeDefinition object and Check Name
                TestLog.LogInfo("Starting execution of DADGetNameTestCase...");
                #region Create DataAttributedefinition
                dad = (IDataAttributeDefinition)Broker.GetBroker(null).CreateInstance("DataAttributeDefinition");
                TestLog.LogInfo("DataAttributedefinition object created");
                #endregion
                // Parses the hex and decimal entries of the row too, so a bad entry elsewhere in
                // the row can fail this name test.
                dad = InitializeDAD(inputDAD, dad);
                TestLog.LogInfo("DataAttributedefinition object initialized");
                #region Get name of DAD
                String originalName  = dad.Name;
                TestLog.LogInfo("Name of dad = " + originalName);
                // Calls Equals on the stored name, so a null Name throws NullReferenceException,
                // which the catch wraps.
                if(originalName.Equals(eRName))
                    TestLog.LogInfo("Name of DAD is equal to eR");
                else
                    throw new Exception("Name of DAD is not equal to eR");

                #endregion
                #endregion
            }
            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                // Wraps the mismatch and any other error from the try, keeping the original as
                // InnerException.
                throw new Exception("Test Failed!!", e);
            }
        }
        /// <summary>
        /// Test clean up function
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // Clears the definition between tests so none is retained by the fixture.
            dad = null;
        }
    }
}
