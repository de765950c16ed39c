/*
 * Runs a data-driven NUnit check of single-argument Init on a data object. Init reads the expected
 * type from the test input. Execute creates a data object through the "DICOM" broker, initializes
 * it with that type and checks that Type reports the same string. It then requires a second Init
 * on the same object to throw FailException. Failures after input reading are logged as "Test
 * Failed!!" and rethrown.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using NUnit.Framework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Public.Exceptions;

    /// <summary>
    /// This class checks the behavior of IPMSDataObject.IPMSDataObjectInit method to verify the functionality.
    /// </summary>
    [NUnit.Framework.TestFixtureAttribute]
    public class DOIPMSDOInitTestCase : CompSubtest
    {
        /// <summary>
        /// Fetched by name in Init and used only to create the data object under test.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// First input string: passed to both Init calls and the value Type must equal afterwards.
        /// </summary>
        private string dOType;

        /// <summary>
        /// Set up method for getting and setting input.
        /// </summary>
        /// <param name="testInput">apInput</param>
        public void Init(IDataObject testInput)
        {
            this.contextBroker = Broker.GetBroker("DICOM");

            // Only a null input is rejected; an empty array fails at input[0] with
            // IndexOutOfRangeException.
            string[] input = testInput.GetString(0x8001000B); // private tag of test data input param.
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            dOType = input[0];
        }

        /// <summary>
        ///  This test method executes the test case.
        /// </summary>
        /// <param name="testInput">apInput</param>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", 
        "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init is called outside the try, so input errors skip the "Test Failed!!" log.
            this.Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of DataObjectIPMSDataObjectInitTestCase...");

                // create a data object
                IDataObject dO;
                try
                {
                    dO = (IDataObject)this.contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }
                TestLog.LogInfo("Data Object created");

                // call init on data object
                try
                {
                    // The first Init on a fresh object must succeed; FailException is rewrapped
                    // with its message and kept as the inner exception.
                    dO.Init(dOType);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method!!" + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("Data Object initialized with " + dOType);

                // call the getType method
                string dOTypeValue;
                try
                {
                    dOTypeValue = dO.Type;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in getType method!!" + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("getType() method executed");

                // compare type from dO (erValue) with expected type
                int diff22 = this.dOType.CompareTo(dOTypeValue);
                // CompareTo gives 0 only for identical strings; a null Type compares as positive
                // and fails.
                if (diff22 == 0)
                {
                    TestLog.LogInfo("dOType is equal to erDOType");
                }
                else
                {
                    TestLog.LogInfo("dOType is not equal to erDOType!!");
                    throw new Exception("dOType is not equal to erDOType!!");
                }

                // Negative case: the object is already initialized, so calling Init again with the
                // same type must raise FailException.
                TestLog.LogInfo("Call init again");
                bool exceptionFlag = false;
                try
                {
                    // call init on data object 
                    dO.Init(dOType);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Valid FailException in init method!! " + e.Message + "!!");
                    exceptionFlag = true;
                }

                // fail if FailException is not thrown
                if (exceptionFlag == false)
                {
                    // exceptionFlag is set only in the catch, so reaching here means the repeated
                    // Init returned normally.
                    string errorMsg = "Valid FailException not got when calling init after init!!";
                    TestLog.LogInfo(errorMsg);
                    throw new Exception(errorMsg);
                }
            }
            catch (Exception)
            {
                // Logs the failure and rethrows with throw, keeping the original stack trace for
                // the test runner.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }

        /// <summary>
        /// This test method cleans the test input.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
        }
    }
}
