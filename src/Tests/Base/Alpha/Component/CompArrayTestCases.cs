/*
 * Three NUnit fixtures, fed by data objects, test components that the Broker creates by name in
 * the "DEFAULT" context. Each Execute first calls Init, which reads the input string list at tag
 * 0x8001000B and, where needed, the expected output at 0x8001000C. The encode fixture first calls
 * Encode through reflection on an uninitialized component, which must throw. It then fills the
 * component and compares the encoded bytes with the expected list. The InitFrom fixture copies
 * from a same-type component, from null and from a different-type component. The Init fixture
 * checks capacity and element count after initialization, and that a second initialization throws
 * FailException.
 */
using System;
using NUnit.Framework;
using System.Reflection;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    // The testcase of Test attribute will parse the dicom data and store into the Iarray
    [TestFixture]
    public class CompArrayEncodeTestCase
    {
        /// <summary>
        /// Component values kept as strings from the input; they are parsed into typed values only
        /// when SetCompValue or the object-array sub test writes them into the component.
        /// </summary>
        private String[] data;
        /// <summary>
        /// Parsed from input[1]. It is passed to the component's Init, and for components that are
        /// not object arrays it is also the number of values read from the input.
        /// </summary>
        private int capacity;
        private IDICOMTransferSyntax transferSyntax;
        /// <summary>
        /// Index into DicomValueRepresentationStrings.dicomVRStrings of the first entry the key
        /// ends with. It keeps its previous value, 0 on a fresh instance, when no entry matches.
        /// </summary>
        private int dicomRepresentation;
        /// <summary>
        /// Expected encoded bytes as strings. A first entry of "Exception" instead means Encode is
        /// expected to throw.
        /// </summary>
        private String[] exResult;

        private IDataAttributeValue comp;
        private String compName;

        private String context = "DEFAULT";
        // Here the Init methode will fetch the test data and initialize the iarray from the parsed test data.
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("PrimaryEncodeTestCase");

            // Input layout is name, capacity, the values, explicit-VR flag, big-endian flag,
            // compress flag and VR key. Only the number of values differs between the two branches
            // below.
            string[] input = testInput.GetString(0x8001000Bu);
            // parsing data
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            int i = 0;
            compName = input[0];
            // This instance only selects the parsing branch; Execute creates its own component to
            // encode.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            string[] sIn = input;
            capacity = Int32.Parse(sIn[1]);
            if (comp is IDataObjectArray)
            {
                // For object arrays the value count is derived from the list length, skipping the
                // name, the capacity and the four trailing fields. For example, 10 entries give 4
                // values at indexes 2 to 5, and the flags start at index 6.
                int dataLen = sIn.Length - 6;
                data = new String[dataLen];  // we need to skip comp name, desired capacity,nrOfElements,TransferSyntaxExplicitVR,BigEndian and CompressFormat
                i = 2;

                for (int j = 0; j < dataLen; j++)
                {
                    data[j] = sIn[i++];
                }
            }
            else
            {
                // Exactly capacity values are read here. With capacity 3, data takes sIn[2] to
                // sIn[4] and i ends at 5, the explicit-VR flag.
                data = new String[capacity];  // we need to skip comp name, desired capacity, TransferSyntaxExplicitVR,BigEndian and CompressFormat
                i = 2;
                // sData only builds a bracketed, comma-separated copy of the values for the log.
                string sData = "[";
                TestLog.LogInfo("Input data started");
                for (int j = 0; j < capacity; j++)
                {
                    data[j] = sIn[i++];
                    sData += data[j];

                    if (j != capacity - 1)
                    {
                        sData += ",";
                    }
                }

                sData += "]";
                TestLog.LogInfo("Input data 'd' = " + sData);
                TestLog.LogInfo("Input data end");

            }

            // Escape sequences are replaced only for string arrays, and only after logging, so the
            // log shows the raw input text.
            if (comp is IStringArray)
            {
                for (int j = 0; j < data.Length; j++)
                {
                    data[j] = CompXXXSubTest.ReplaceEscapeChars(data[j]);
                }
            }
            // Flags compare case-insensitively with "TRUE"; any other text, such as "yes", means
            // false. input and sIn are the same array.
            bool tsUseExplicitVR = sIn[i++].ToUpper().Equals("TRUE");
            bool tsUseBigEndian = input[i++].ToUpper().Equals("TRUE");
            int compress = 1;
            string jpegType = "JPEG_LOSSY_BASELINE";
            // Only the exact, case-sensitive text "no" turns compression off and clears the JPEG
            // type. Any other value keeps compress at 1 with "JPEG_LOSSY_BASELINE".
            if (input[i++].CompareTo("no") == 0)
            {
                compress = 0;
                jpegType = null;
            }

            transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
            transferSyntax.Init(tsUseExplicitVR, tsUseBigEndian, compress, jpegType);
            // The last field is the key whose suffix selects the DICOM value representation.
            String key = sIn[i++];
            // traversing for dicom representation
            for (int k = 0; k < DicomValueRepresentationStrings.dicomVRStrings.Length; k++)
            {
                // Matching is by suffix and the first hit in table order wins.
                if (key.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[k]))
                {
                    dicomRepresentation = k;
                    break;
                }
            }
            TestLog.LogInfo(" TransferSyntax 'tx'(UseExplicitVR,UseBigIndian,CompressFormat) = " + tsUseExplicitVR + "," + tsUseBigEndian + "," + compress + " DICOM rep 'dr' = " + dicomRepresentation);


            // get expected Result and put into exResult
            String[] ex = testInput.GetString(0x8001000Cu);
            // A missing expected output stops the test before anything is encoded.
            if (ex == null)
            {
                throw new Exception("Test data output param null!!");
            }
            int exSize = ex.Length;
            exResult = new String[exSize];
            // expRes is built only for the log.
            string expRes = "[";
            for (int k = 0; k < exSize; k++)
            {
                exResult[k] = ex[k];
                expRes += exResult[k];

                if (k != exSize - 1)
                {
                    expRes += ",";
                }
            }

            expRes += "]";

            TestLog.LogInfo("Expected Results 'r' = " + expRes);


        }



        [DataObjectTest(TargetXmlFiles = new string[] {
            "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"
        })]
        public void Execute(IDataObject testInput)
        {
            // Init must run first because it fills data, capacity, transferSyntax,
            // dicomRepresentation and exResult, which every step below reads.
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of the Encode subtest");
                IDataAttributeValue cmp = null;
                CompDataObjectArraySubTest cmpTest = new CompDataObjectArraySubTest();
                Byte[] result = null;
                TestLog.LogInfo("TransferSyntax object is created");

                // The exact name "IDataObjectArray" takes the component from the sub test. Any
                // other name is created through the "DICOM" broker, not the "DEFAULT" context that
                // Init uses.
                if (compName == "IDataObjectArray")
                {
                    cmp = cmpTest.Comp;
                }
                else
                {
                    cmp = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance(compName);
                }
                //Check the value of the comp while this is not initialized
                TestLog.LogInfo("Checking 'Encode method if the compis not initialized");
                bool teststatus = false;
                TestLog.LogInfo("testCompleted is set to false");
                try
                {
                    TestLog.LogInfo("Encode method is called on comp'C'");
                    // Encode is found by name through reflection and called with a null first
                    // argument, offset 0, the transfer syntax and the VR index.
                    MethodInfo m = cmp.GetType().GetMethod("Encode");
                    // On the uninitialized component this call must throw. Any exception counts,
                    // including the TargetInvocationException that Invoke wraps around one; a
                    // normal return fails the test.
                    result = (byte[])m.Invoke(cmp, new Object[] { null, 0, transferSyntax, dicomRepresentation });
                }
                catch (Exception)
                {
                    teststatus = true;
                }
                TestLog.LogInfo("testCompleted = " + teststatus);
                if (teststatus)
                {
                    TestLog.LogInfo("'testCompleted == true'is true");
                }
                else
                {
                    TestLog.LogError("'testCompleted == true'is false");
                    throw new Exception("Test Failed!!");
                }
                // Check the encode method after initalizing the component


                TestLog.LogInfo("Checking the 'Encode' with proper initialization");
                // Object arrays are filled by the sub test, which returns the component to encode.
                // Other components go through the local SetCompValue.
                if (cmp is IDataObjectArray)
                {
                    cmp = cmpTest.SetCompValue(cmp, capacity, data);
                }
                else
                {
                    SetCompValue(cmp, capacity, data);
                }
                TestLog.LogInfo("Inputdata 'd' is set to the component'C'by calling setValue method on component 'C','Init' method is also called in case of array components");
                TestLog.LogInfo("Checking the 'Encode' method");
                bool testCompleted = false;
                try
                {
                    // This preallocated array is replaced by whatever Encode returns.
                    result = new Byte[exResult.Length];
                    TestLog.LogInfo("Encode method is called on comp'C'");
                    MethodInfo m = cmp.GetType().GetMethod("Encode");
                    if (cmp is IDataObjectArray)
                    {
                        // Object arrays need the sub test's data dictionary as the first Encode
                        // argument; other components get null.
                        result = (byte[])m.Invoke(cmp, new Object[] { cmpTest.getDataDict, 0, transferSyntax, dicomRepresentation });
                    }
                    else
                    {
                        result = (byte[])m.Invoke(cmp, new Object[] { null, 0, transferSyntax, dicomRepresentation });
                    }
                    // res is only a decimal, comma-separated rendering of the encoded bytes for
                    // the log.
                    string res = "[";
                    for (int i = 0; i < result.Length; i++)
                    {
                        res += result[i];

                        if (i != result.Length - 1)
                        {
                            res += ",";
                        }
                    }
                    res += "]";
                    TestLog.LogInfo("result = " + res);
                }
                catch (FailException)
                {
                    // Either catch counts as a pass only when the first expected entry is
                    // "Exception". In the general catch any other exception is wrapped as
                    // "TestFailed".
                    if (exResult[0].CompareTo("Exception") == 0)
                    {
                        testCompleted = true;
                    }
                }
                catch (Exception e)
                {
                    if (exResult[0].CompareTo("Exception") == 0)
                    {
                        TestLog.LogInfo("Expected Exception,TestPassed");
                        testCompleted = true;
                    }
                    else
                    {
                        throw new Exception("TestFailed", e);
                    }
                }
                // The byte comparison runs only when no expected exception was already accepted.
                if (!testCompleted)
                {
                    if (cmp is IDataObjectArray)
                    {
                        // Object-array results are compared by the sub test's own routine.
                        testCompleted = CompDataObjectArraySubTest.CompareEncodedResult(exResult, result);
                    }
                    else if (result.Length == exResult.Length)
                    {
                        // A length mismatch skips both loops and leaves testCompleted false, so
                        // the test fails. These types and VRs give expected bytes in decimal; all
                        // others give them as hex without a prefix.
                        if (cmp is IByteArray || dicomRepresentation == (int)DicomValueRepresentation.OB || cmp is IInt64Array ||
                            cmp is IInt64 || dicomRepresentation == (int)DicomValueRepresentation.OL ||
                            cmp is IString || cmp is IStringArray || dicomRepresentation == (int)DicomValueRepresentation.UI)
                        {
                            // The loop stops at the first mismatch. With both arrays empty it
                            // never runs, testCompleted stays false and the test fails.
                            for (int i = 0; i < result.Length; i++)
                            {
                                Byte numvalue = Byte.Parse(exResult[i]);

                                if (numvalue == result[i])
                                {
                                    testCompleted = true;
                                }
                                else
                                {
                                    testCompleted = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < result.Length; i++)
                            {
                                // The hex text gets a "0x" prefix, which Convert.ToByte with base
                                // 16 accepts. For example, "1A" becomes "0x1A", which is 26.
                                String numhexvalue = "0x" + exResult[i];
                                Byte numvalue = Convert.ToByte(numhexvalue, 16);

                                if (numvalue == result[i])
                                {
                                    testCompleted = true;
                                }
                                else
                                {
                                    testCompleted = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (testCompleted)
                {
                    TestLog.LogInfo("Test Passed");
                }
                else
                {
                    throw new Exception("Test Failed!!");
                }


                // Reached only after a pass, so the pass is logged twice.
                TestLog.LogInfo("Test Passed");
            }
            catch (Exception ex)
            {
                // Every failure above, including the explicit "Test Failed!!" throws, is logged by
                // message and rethrown wrapped, so the inner exception is kept.
                TestLog.LogError(ex.Message);
                throw new Exception("Test Failed!!", ex);
            }
        }

        /// <summary>
        /// Runs after each test so arrays from one data row do not carry into the next.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            data = null;
            exResult = null;
        }

        /*********************
         * HELPER METHODS
         ***********************/
        void DefaultInit(IDataAttributeValue inVal, int capacity)
        {
            // Reflection finds a public method named "Init" and, if one exists, calls it with the
            // capacity as its only argument. Components without one are left as they are.
            MethodInfo m = inVal.GetType().GetMethod("Init");

            if (m == null)
            {
                return;
            }

            m.Invoke(inVal, new Object[] { capacity });
        }

        /// <summary>
        /// Initializes with capacity, then writes data[i] to index i, parsed by the first interface
        /// in this chain that the component implements. Null data means initialization only. An
        /// unmatched type throws only when there is at least one value.
        /// </summary>
        public void SetCompValue(IDataAttributeValue cmp, int capacity, String[] data)
        {
            DefaultInit(cmp, capacity);

            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    if (cmp is IByteArray)
                    {
                        Byte val = Byte.Parse(data[i]);

                        ((IByteArray)cmp)[i] = val;
                    }
                    else if (cmp is IInt16Array)
                    {
                        Int16 val = Int16.Parse(data[i]);

                        ((IInt16Array)cmp)[i] = val;
                    }
                    else if (cmp is IInt32Array)
                    {
                        Int32 val = Int32.Parse(data[i]);

                        ((IInt32Array)cmp)[i] = val;
                    }
                    else if (cmp is IInt64Array)
                    {
                        Int64 val = Int64.Parse(data[i]);

                        ((IInt64Array)cmp)[i] = val;
                    }
                    else if (cmp is IStringArray)
                    {

                        ((IStringArray)cmp)[i] = data[i];
                    }
                    else if (cmp is IUInt16Array)
                    {
                        // Parsed as Int32 and then cast, so out-of-range text wraps instead of
                        // raising an error: "65536" becomes 0 and "-1" becomes 65535.
                        UInt16 val = (UInt16)Int32.Parse(data[i]);

                        ((IUInt16Array)cmp)[i] = val;
                    }
                    else if (cmp is IUInt32Array)
                    {
                        UInt32 val = UInt32.Parse(data[i]);

                        ((IUInt32Array)cmp)[i] = val;
                    }
                    else if (cmp is IDoubleArray)
                    {
                        Double val = Double.Parse(data[i]);
                        ((IDoubleArray)cmp)[i] = val;

                    }
                    else if (cmp is ISingleArray)
                    {
                        float val = float.Parse(data[i]);

                        ((ISingleArray)cmp)[i] = val;
                    }
                    else
                    {
                        throw new Exception("Invalid Component Type");
                    }

                }
            }
        }

    }

    [TestFixture]
    public class CompArrayInitFromTestCase
    {
        /// <summary>
        /// Both names come from the input: input[0] is the component under test, input[1] a
        /// component of a different type.
        /// </summary>
        private string compName;
        private string diffCompName;
        private IDataAttributeValue comp;
        private IDataAttributeValue similarComp;
        private IDataAttributeValue differentComp;
        private CompArrayUtil arrayUtil;
        private String context = "DEFAULT";

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("ArrayInitFromTestCase");
            // A fresh helper is created on every Init call.
            arrayUtil = new CompArrayUtil();

            string[] input = testInput.GetString(0x8001000Bu);
            // parsing data
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            compName = input[0];
            diffCompName = input[1];

            TestLog.LogInfo("Performing test on IDataAttributeValue.InitFrom()");
            TestLog.LogInfo("Testing component of type " + compName);
        }


        [DataObjectTest(TargetXmlFiles = new string[] {
            "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"
        })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            TestLog.LogInfo(" Component InitFrom with similar type of component");
            // Copying from a same-type component that has been initialized with capacity 10 must
            // not throw; any exception propagates and fails the test.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            similarComp = (IDataAttributeValue)Broker.CreateInstance(compName, context);

            arrayUtil.DefaultInit(similarComp, 10);

            comp.InitFrom(similarComp);

            TestLog.LogInfo(" Component InitFrom with null");

            // A new component is created before each case, so state left by an earlier InitFrom
            // cannot affect the next one.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            // InitFrom(null) passes as long as it returns without an exception.
            comp.InitFrom(null);

            TestLog.LogInfo(" Component InitFrom with null - passed");


            TestLog.LogInfo(" Component InitFrom with different type of component");
            differentComp = (IDataAttributeValue)Broker.CreateInstance(diffCompName, context);
            arrayUtil.DefaultInit(differentComp, 10);
            try
            {
                comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
                // A different-type source must raise FailException. The plain Exception thrown
                // below when none occurs is not caught by that handler, so it fails the test.
                comp.InitFrom(differentComp);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" Component InitFrom with different type of component - Failed");

                throw new Exception("InitFrom with different type failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(" Component InitFrom with different type of component - passed");
            }

            TestLog.LogInfo(" Component InitFrom test cases - passed");

        }

        [TearDown]
        public void CleanUp()
        {
            comp = null;
            diffCompName = null;
            similarComp = null;
        }
    }

    #region CompArrayInitTestCase

    [TestFixture]
    public class CompArrayInitTestCase
    {
        /// <summary>
        /// Read from input[0]; the Broker uses it to create the component.
        /// </summary>
        private string compName;
        private IDataAttributeValue comp;
        /// <summary>
        /// Parsed from input[1]; it is both the capacity to initialize with and the value
        /// CheckCompCapacity must confirm.
        /// </summary>
        private int capacity;
        private string exResult;
        private CompArrayUtil arrayUtil;
        private String context = "DEFAULT";

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("ArrayInitTestCase");
            arrayUtil = new CompArrayUtil();

            string[] input = testInput.GetString(0x8001000Bu);
            // parsing data
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            compName = input[0];
            capacity = Int32.Parse(input[1]);

            // Missing output leaves exResult empty, meaning the first initialization must succeed.
            // "Exception" means it must raise FailException.
            string[] exOutput = testInput.GetString(0x8001000Cu);
            if (exOutput == null)
            {
                exResult = "";
            }
            else
            {
                exResult = exOutput[0];
            }

            TestLog.LogInfo("Performing test on IDataAttributeValue.Init");
            TestLog.LogInfo("Testing component of type " + compName);

        }

        [DataObjectTest(TargetXmlFiles = new string[] {
            "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"
        })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            TestLog.LogInfo("Starting execution of theArrayInitTestCase");
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);

            TestLog.LogInfo("checking Init functionality");
            try
            {
                // Called with null data, so the checks below expect the given capacity and zero
                // elements.
                arrayUtil.SetCompValue(comp, capacity, null);
                bool ret = arrayUtil.CheckCompCapacity(comp, capacity);
                if (!ret)
                {
                    TestLog.LogError("cmp.Capacity is not equal to expected value ");
                    throw new Exception("TestFailed");
                }
                ret = arrayUtil.CheckCompNrOfElements(comp, 0);
                if (!ret)
                {
                    TestLog.LogError("cmp.NrOfElements is not equal to 0 ");
                    throw new Exception("TestFailed");
                }
                // Reaching this line while "Exception" was expected means the FailException never
                // came.
                if (exResult == "Exception")
                {
                    TestLog.LogError(" Expected Fail exception not thrown");
                    throw new Exception("TestFailed");
                }
            }
            catch (FailException ex)
            {
                // Only FailException is caught. The plain "TestFailed" exceptions thrown inside
                // the try propagate and fail the test.
                if (exResult == "Exception")
                {
                    TestLog.LogInfo("Expected Fail exception is thrown");
                    TestLog.LogInfo(" InitTestCase of component  - passed");
                }
                else
                {
                    throw new Exception("InitTestCase of component failed", ex);
                }
            }

            try
            {
                // A second initialization of the same component must raise FailException. A normal
                // return reaches the throw below, which this catch does not handle.
                arrayUtil.SetCompValue(comp, capacity, null);
                TestLog.LogInfo(" Expected Fail exception not thrown");
                TestLog.LogError(" InitTestCase of component  - failed");
                throw new Exception("TestFailed");
            }
            catch (FailException ex)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(ex.Message);
                TestLog.LogInfo(" InitTestCase of component Test - passed");
            }
            TestLog.LogInfo(" InitTestCase of component Test - passed");

        }
        [TearDown]
        public void CleanUp()
        {
            // Drops the component and helper so the next data row starts with new instances from
            // Init and Execute.
            comp = null;
            arrayUtil = null;
        }
    }
    #endregion
}
