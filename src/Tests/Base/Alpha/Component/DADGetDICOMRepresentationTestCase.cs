/*
 * Checks that an attribute definition built from a test data row reports the expected DICOM
 * representation. Init uses the first input string as a key into LoadDadXml.Dad to get the input
 * row (column 0) and the expected row (column 1). Execute has the broker create a definition and
 * fills it through the inherited InitializeDAD. It then maps the integer DICOM representation to
 * text and compares that text with the expected value.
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
    /// Test case class for execution DADGetDICOMRepresentation
    /// </summary>
    [TestFixture]         
    public class DADGetDICOMRepresentationTestCase : DataAttributeDefinitionSubTest
    {
        #region Local Attributes
        /// <summary>
        /// Expected DICOM representation as text, taken from position 3 of the expected row and
        /// compared by exact, case-sensitive string equality.
        /// </summary>
        private string eRDICOMRepn;
        /// <summary>
        /// Input row in the order InitializeDAD reads it: name, hex group, hex element, then
        /// decimal DICOM representation, representation, min and max multiplicity.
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
            // A null result stops the test below; an empty array would make eRList[0] throw
            // IndexOutOfRangeException, and only the first element is used as the key.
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
            // Using local test data format
            // this has to be a Collection On the TDS 
            inputDAD   = LoadDadXml.Dad[eRString, 0];

            // The expected row uses the same positions as the input row, except that position 3
            // holds the representation as text where the input row holds a number.
            string[] expectedValues = LoadDadXml.Dad[eRString, 1];
            eRDICOMRepn             = expectedValues[3];
            TestLog.LogInfo("Expected DICOM representation value = " + eRDICOMRepn);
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
            // Init runs outside the try, so its exceptions reach the runner unwrapped, not as
            // "Test Failed!!".
            Init(testInput);
            try
            {
                #region Get IDataAttributeDefinition object and Check DICOM representation
                TestLog.LogInfo("Starting execution of DADGetDICOMRepresentationTestCase...");
                #region Create DataAttributedefinition
                dad = (IDataAttributeDefinition)Broker.GetBroker(null).CreateInstance("DataAttributeDefinition");
                TestLog.LogInfo("DataAttributedefinition object created");
                #endregion
                dad = InitializeDAD(inputDAD, dad);
                TestLog.LogInfo("DataAttributedefinition object initialized");
                #region Get DICOM representation of DataAttributedefinition
                int dicomRepn = dad.DICOMRepresentation;
                // The integer indexes the string table; a value outside the table throws
                // IndexOutOfRangeException, which the catch below wraps.
                TestLog.LogInfo("DICOMRepresentation value of DataAttributedefinition = " + DicomValueRepresentationStrings.dicomVRStrings[dicomRepn]);
                if (eRDICOMRepn.Equals(DicomValueRepresentationStrings.dicomVRStrings[dicomRepn]))
                    TestLog.LogInfo("DICOM representation of DAD is equal to eR");
                else
                    throw new Exception("DICOM representation of DAD is not equal to eR");
                #endregion
                #endregion
            }
            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                // The mismatch exception thrown above is caught here too, so every failure inside
                // the try surfaces as "Test Failed!!" with the original as InnerException.
                throw new Exception("Test Failed!!", e);
            }
        }
        /// <summary>
        /// Test clean up function
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // Drops the definition after each test so the fixture keeps no reference to it between
            // runs.
            dad = null;
        }
    }
}
