/*
 * Data-driven NUnit test of IDataAttributeValue.InitFrom. Execute reads one component name to test
 * and a second, different one, then checks three cases on fresh broker instances. InitFrom from
 * another instance of the same type, and from null, must return without throwing; InitFrom from an
 * instance of the other type must throw FailException. Any other exception, or no exception in
 * that last case, fails the row.
 */
using System;
using System.Text;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    [TestFixture]
    public class CompDataAttributeValueInitFromTestCase
    {

        private String compName, diffCompName;
        private IDataAttributeValue comp, similarComp, differentComp;
        private String context = "DEFAULT";

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("ArrayInitFromTestCase");

            String[] testParam = testInput.GetString(0x8001000B);
            if (testParam == null)
            {
                throw new Exception("Test data input param null!!");
            }

            // [0] is the type under test; [1] supplies the mismatching type for the last case.
            compName = testParam[0];
            diffCompName = testParam[1];

            TestLog.LogInfo("Performing test on IDataAttributeValue.InitFrom()");
            TestLog.LogInfo("Testing component of type " + compName);
        }

        [DataObjectTest(TargetXmlFiles = new string[]{"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", 
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            TestLog.LogInfo(" Component InitFrom with similar type of component");
            // comp is recreated before each case, so state left by an earlier InitFrom does not
            // carry into the next case.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            similarComp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            TestLog.LogInfo(" Component InitFrom with same type of component");
            comp.InitFrom(similarComp);

            TestLog.LogInfo(" Component InitFrom with different type of component - passed");

            TestLog.LogInfo(" Component InitFrom with null");
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            // Nothing catches here, so any exception from InitFrom(null) fails the test.
            comp.InitFrom(null);
            TestLog.LogInfo(" Component InitFrom with null - passed");

            TestLog.LogInfo(" Component InitFrom with different type of component");

            differentComp = (IDataAttributeValue)Broker.CreateInstance(diffCompName, context);
            try
            {
                comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
                comp.InitFrom(differentComp);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" Component InitFrom with different type of component - Failed");
                // Only FailException is caught, so this generic exception escapes the try and
                // fails the row when the mismatched InitFrom is accepted.
                throw new Exception("InitFrom with different type failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(" Component InitFrom with different type of component - passed");
            }

            TestLog.LogInfo(" Component InitFrom test cases - passed");

        } // end of Execute()

        /// <summary>
        /// Only comp, diffCompName and similarComp are cleared; the next run replaces the rest.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            comp = null;
            diffCompName = null;
            similarComp = null;
        }
    }
}
