/*
 * Checks the life cycle of a freshly created data attribute under Init. Init turns the group and
 * element from the input into a packed tag. Execute creates an attribute from the DICOM broker and
 * initializes it with that tag. It then requires that the tag reads back unchanged, that no
 * attribute definition is set, and that the DICOM representation is not a defined
 * DicomValueRepresentation member. A second Init on the same attribute must throw FailException.
 */
using System;

using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Brokering = Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Exceptions = Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    [NUnit.Framework.TestFixture]
    public class CompIPMSDataAttributeInitTestCase
    {
        /// <summary>
        /// Attribute under test; created in Execute and released by CleanUp.
        /// </summary>
        internal IDataAttribute cmp = null;
        internal int tag;
        /// <summary>
        /// Only entries 0 and 1, the hex group and element, are read, so two entries suffice; a
        /// null array stops the test.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompIPMSDataAttributeInitSubTest");
            //Get the Input values
            string[] iGrp_Ele = testInput.GetString(Tags.TAG_DORLELIO_DATA_ATTRIBUTE_TYPE);

            if (null == iGrp_Ele)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }
            int iG = Convert.ToInt32("0x" + iGrp_Ele[0], 16);
            int iE = Convert.ToInt32("0x" + iGrp_Ele[1], 16);
            // The tag puts the group in the upper 16 bits with the masked element added below, so
            // the same input row yields the same tag as in the InitFrom test.
            TestLog.LogInfo("Group = " + iG + " and Element = " + iE);
            //calculate the Tag value
            tag = (iG << 16) + (iE & Constants.MASK_16LSB);
            TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);
        }

        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs before the outer try, so its failures are not wrapped as Test Failed.
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of theInit subtest");
                //Create the componenet
                cmp = (IDataAttribute)Brokering.Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
                //executing the init method
                try
                {
                    cmp.Init((uint)tag);
                    TestLog.LogInfo("'init' is executed on component'C'");
                    // Casting the uint tag back to int reverses the cast used for Init, so the
                    // comparison holds even when the group sets the sign bit.
                    int result = (int)cmp.Tag;
                    TestLog.LogInfo("'result = C.getTatg' is executed andresult = " + result);
                    //Checking the Test result
                    TestLog.LogInfo("Checking whether 'result == tag'");
                    if (result != tag)
                    {
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception ex)
                {
                    // The mismatch throw above is caught here too, so the logged failure carries a
                    // nested TestFailed.
                    throw new Exception("TestFailed", ex);
                }
                // executing the getAttributeDefinition method set to default
                try
                {
                    TestLog.LogInfo("Checking for attributedefinitionis set to default value or not");
                    Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition pDataDef = ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject.IPkgDataAttribute)cmp).AttributeDefinition;
                    TestLog.LogInfo("'definition=C.getAttributeDefinition'is executed");
                    // A null definition is the expected default right after Init, since none was
                    // assigned.
                    if (pDataDef != null)
                    {
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TestFailed", ex);
                }

                //Checking the DICOM representation of Data Value in the attribute
                TestLog.LogInfo("checking DICOMRepresentation");
                //comparion
                try
                {
                    int dicomRepresentation = cmp.DICOMRepresentation;
                    TestLog.LogInfo("'C.getDICOMRepresentation' isexecuted");
                    TestLog.LogInfo(" checking 'dicomRepresentation == VR_Unknown");
                    // The test passes only for a value outside DicomValueRepresentation. A
                    // FailException from reading the property also counts as a pass, while the
                    // TestFailed thrown here is not a FailException and reaches the outer catch.
                    if (Enum.IsDefined(typeof(Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess.DicomValueRepresentation), dicomRepresentation))
                    {
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exceptions.FailException)
                {
                    TestLog.LogInfo("Test passed in checking theDICOMRepresentation");
                }

                TestLog.LogInfo("checking for exception if the componentis already initialized");
                // Becomes true only when running Init again on an initialized attribute throws
                // FailException; a second Init that succeeds fails the test.
                bool testCompleted = false;
                TestLog.LogInfo("'testCompleted'is set to false");
                //trying to initialise the module once again
                try
                {
                    cmp.Init((uint)tag);
                    TestLog.LogInfo("'init' is called again on 'C'");
                }
                catch (Exceptions.FailException)
                {
                    //supressing the exception
                    testCompleted = true;
                }
                //Test is true
                if (testCompleted)
                {
                    TestLog.LogInfo("'testCompleted == true' is true");
                }
                else
                {
                    TestLog.LogError("'testCompleted == true' is false");
                    throw new Exception("TestFailed");
                }
            }
            catch (Exception ex)
            {
                // Logs the inner message and rethrows it wrapped as Test Failed.
                TestLog.LogError(ex.Message);
                throw new Exception("Test Failed!!", ex);
            }
        }
        /// <summary>
        /// Clears only the attribute; tag keeps its value until the next Init.
        /// </summary>
        public void CleanUp()
        {
            cmp = null;
        }
    }
}
