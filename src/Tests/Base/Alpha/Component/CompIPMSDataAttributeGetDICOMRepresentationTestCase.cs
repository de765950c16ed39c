/*
 * Checks that a data attribute keeps the DICOM representation it is given. Init reads a group,
 * element and representation from the data row, packs group and element into one tag, and records
 * whether the row expects an exception. Execute creates an attribute through the DICOM broker,
 * initializes it with the tag, sets the representation through IPkgDataAttribute and reads it
 * back. An equal value passes a normal row, and a FailException passes a row whose expected output
 * is "Exception". Init runs first because Execute relies on tag, dicomRepresentation and exResult.
 */
using System;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Class for CompIPMSDataAttributeGetDICOMRepresentationTestCase testcase.
    /// </summary>
    [NUnit.Framework.TestFixture]
    public class CompIPMSDataAttributeGetDICOMRepresentationTestCase
    {
        /// <summary>
        /// Holds -1 until Init reads the row's value.
        /// </summary>
        internal int dicomRepresentation = -1;
        internal IDataAttribute cmp = null;
        internal int tag;
        /// <summary>
        /// Holds "Exception" when the row expects init, set or get to throw FailException; empty
        /// when the row has no expected output.
        /// </summary>
        internal string exResult;


        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompIPMSDataAttributeGetDICOMRepresentationSubTest");
            string[] readString = testInput.GetString(0x8001000B);
            if (readString == null)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }
            // The row gives group and element as bare hex, and base-16 conversion accepts the
            // added 0x prefix, so "0010" gives 16.
            int group = System.Convert.ToInt32("0x" + readString[0], 16);
            int element = System.Convert.ToInt32("0x" + readString[1], 16);
            dicomRepresentation = Int32.Parse(readString[2]);

            TestLog.LogInfo("Group = " + group + " , Element = " + element +
                " and dicomRepresentation = " + dicomRepresentation);
            // The group fills the upper 16 bits and the masked element is added below it; group
            // 0x0010 contributes 0x00100000.
            tag = ((group << 16) + (element & Constants.MASK_16LSB));
            TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);
            string[] expectedOutput =
                testInput.GetString(0x8001000C);
            if (expectedOutput != null)
            {
                exResult = expectedOutput[0];
                TestLog.LogInfo("Expected result is " + exResult);
            }
            else
            {
                // With no expected output, the set and get must succeed and agree.
                exResult = "";
            }
        }


        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Called outside the try, so failures inside Init reach the framework without being
            // wrapped.
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of theCompIPMSDataAttributeGetDICOMRepresentationSubTest");
                cmp = Broker.GetBroker("DICOM").CreateInstance("IDataAttribute") as IDataAttribute;
                try
                {
                    // The tag is passed as uint, and the attribute is set up for this tag before
                    // its representation is touched.
                    cmp.Init((uint)tag);
                    TestLog.LogInfo("'init' is called on comp 'C' ");
                    (cmp as IPkgDataAttribute).DICOMRepresentation = dicomRepresentation;
                    TestLog.LogInfo("'setDICOMRepresentation'is executed");
                    int result;
                    result = cmp.DICOMRepresentation;
                    TestLog.LogInfo("'getDICOMRepresentation is excuted and result = " + result);
                    // A matching read-back still fails when the row expected an exception, since
                    // reaching this point means none was thrown.
                    if (result == dicomRepresentation && exResult.CompareTo("Exception") != 0)
                    {
                        TestLog.LogInfo(" 'result == dicomRepresentation' is true");
                    }
                    else
                    {
                        TestLog.LogError("Test Failed,because the expectedresult is Exception");
                        // This throw is caught by the general catch below and wrapped twice more
                        // on its way out.
                        throw new Exception("TestFailed");
                    }
                }
                catch (FailException excep1)
                {
                    // Only FailException counts as the expected error; any other exception type
                    // fails the row.
                    if (exResult.CompareTo("Exception") == 0)
                    {
                        TestLog.LogInfo("Invalid DICOMRepresentation,TestPassed");
                    }
                    else
                        throw new Exception("TestFailed", excep1);
                }
                catch (Exception excep11)
                {
                    throw new Exception("TestFailed", excep11);
                }
            }
            catch (Exception excep)
            {
                TestLog.LogError(excep.Message);
                throw new Exception("Test Failed!!", excep);
            }
        }
        /// <summary>
        /// Drops the attribute held in the cmp field.
        /// </summary>
        public void CleanUp()
        {
            cmp = null;
        }

    }

}
