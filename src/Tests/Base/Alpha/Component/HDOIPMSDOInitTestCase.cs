using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Exceptions;
using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Verifies if the data is properly inited into DataObject.
    /// Step 1: Fetch data object by setting values and types for attributes and tags using TestLogger.
    /// Step 2: Initialize and validate data to HierarchicalDataObject.Init(Type, IDataDictionary).
    /// Verify
    /// 1) An invalid FailException is not returned.2) The Type is properly inited
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOInitTestCase : CompSubtest
    {
        private IBroker contextBroker;
        private string dOType;

        /// <summary>
        /// This method will be run for each data object test case. 
        /// The input data object contains all test specific parameters.
        /// </summary>
        /// <param name="testInput">Represents all the test specific parameters</param>
        public void Init(IDataObject testInput)
        {
            //Get the test input params
            contextBroker = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Broker.GetBroker("DICOM");
            // Only the first entry, the data object type, is used. A null input throws and an
            // empty one throws IndexOutOfRangeException. The broker is fetched before this check.
            string[] testParams = testInput.GetString(0x8001000B);

            if (null == testParams)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new System.Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(", ", testParams));
            dOType = testParams[0];
        }


        /// <summary>
        /// This method is run for each data object test case
        /// </summary>
        /// <param name="testInput">Represents all the test specific parameters</param>
        [DataObjectTest(TargetXmlFiles = new string[] { 
			"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
			"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            //Call initializing method
            Init(testInput);

            // Init runs before this try, so bad input skips the "Test Failed!!" log. Every failure
            // inside is logged once and rethrown unchanged.
            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDataObjectInitTestCase...");

                IHierarchicalDataObject hDO;

                //Create Hierarchical data object
                try
                {
                    hDO = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }

                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new System.Exception("BrokerObjectCreationException!!", ex);
                }

                TestLog.LogInfo("HDO Object created");


                //Initialize the DataObject with the Type
                try
                {
                    // The hDO is initialized with the type alone; no dictionary is passed here.
                    hDO.Init(dOType);
                }
                catch (FailException fe)
                {
                    TestLog.LogInfo("FailException in init method!!" + fe.Message + "!!");
                    throw new System.Exception(fe.Message + "!!", fe);
                }


                TestLog.LogInfo("HDO initialized with " + dOType);

                //Get the type of the data object and verify

                string dOType2;
                try
                {
                    // The type read back must match the one passed to Init, or the test fails.
                    dOType2 = hDO.Type;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("FailException in getType method!!" + ex.Message + "!!");
                    throw new System.Exception(ex.Message + "!!", ex);
                }

                TestLog.LogInfo("getType() method executed");

                if (dOType.CompareTo(dOType2) == 0)
                {
                    TestLog.LogInfo("dOType is equal to erDOType");
                }

                else
                {
                    TestLog.LogInfo("dOType is not equal to erDOType!!");
                    throw new System.Exception("dOType is not equal to erDOType!!");
                }

                //Call init again without calling clean up and verify for exception
                TestLog.LogInfo("Call init again");

                // A second Init on the same hDO, with no cleanup in between, must throw
                // FailException. Only that type sets the flag; any other exception goes to the
                // outer catch and fails the test.
                bool exceptionFlag = false;

                try
                {
                    hDO.Init(dOType);
                }

                catch (FailException fe)
                {
                    TestLog.LogInfo("Valid FailException in init method!! " + fe.Message + "!!");
                    exceptionFlag = true;
                }

                if (!exceptionFlag)
                {
                    string message = "Valid FailException not got when calling init after init!!";
                    TestLog.LogInfo(message);
                    throw new System.Exception(message);
                }
            }

            catch (System.Exception)
            {
                TestLog.LogError("Test Failed!!");
                // Rethrows the original exception with its stack after logging.
                throw;
            }

        }

    }
}
