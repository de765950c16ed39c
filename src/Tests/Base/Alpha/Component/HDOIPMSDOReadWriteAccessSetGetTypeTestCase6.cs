/*
 * Runs one data-driven round-trip check on a hierarchical data object. The test input supplies a
 * dictionary bundle, an object type, a value-type selector, a two-part attribute tag and a value.
 * Execute first calls Init to parse these into fields, then builds the dictionary and the object
 * through the "DICOM" broker, initializes the object, loads its mandatory attributes and looks up
 * the target attribute to learn its two representation codes. A switch on the selector writes a
 * one-element array of the chosen type with the matching Set method, reads it back with the
 * matching Get method and compares element 0. Each failure is logged and raised as an Exception,
 * which the outer handler logs again and rethrows, and CleanUp clears the per-run object,
 * dictionary and inputs after each test.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataRepresentations;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Defines test class that performs testing use cases on
    /// HierarchicalDataObject class.
    /// Verifies that the read and write attributes access level is supported.
    /// Testing of the HierarchicalDataObject Interface. Attributes of type array 
    /// of datatypes defined by DICOM VR are used.
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOReadWriteAccessSetGetTypeTestCase6:CompSubtest
    {
        /// <summary>
        /// Broker obtained in Init for the "DICOM" context. Execute uses it both to build the
        /// dictionary and to create the object instance, so Init must run before either.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// First input entry, the bundle name handed to CompTestUtil.CreateDictionary. It is also
        /// put into the error message if that call fails.
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Second input entry, passed as the type argument when the object is initialized against
        /// the dictionary.
        /// </summary>
        private string dOType;
        /// <summary>
        /// Selector parsed from the third input entry. Values 0 through 11 pick a branch of the
        /// switch in Execute. Any other value matches no case, so no set or get is done and Execute
        /// returns without error.
        /// </summary>
        private int type1;
        /// <summary>
        /// Full attribute tag built in Init from the fourth and fifth entries. It is stored as int
        /// but cast to uint at every call on the object.
        /// </summary>
        private int tagM;
        /// <summary>
        /// Object under test. It is created by the broker in Execute and cleared in CleanUp.
        /// </summary>
        private IHierarchicalDataObject hDO;
        /// <summary>
        /// Dictionary built from dataObjectProperty. It is used to initialize hDO and, in the data
        /// object case, to build the value that gets written.
        /// </summary>
        private IDataDictionary dD;
        /// <summary>
        /// Raw string entries read from the input. Indices 0 to 4 feed Init, and index 5 holds the
        /// value for whichever switch branch runs.
        /// </summary>
        private string[] inputDataVector;

        /// <summary>
        /// Initializes parameters, needed for the test execution, by reading the data from the testInput XML file.
        /// </summary>
        /// <param name="testInput">
        /// <para>A DataObject that contains the testInput data organized as 
        /// key/value pairs. This DataObject gets populated by Harness
        /// by supplying the specified XML file(s) through the Startup task.
        /// </para>
        /// </param>
        public void Init(IDataObject testInput)
        {
            // This comes first because the dictionary and object creation in Execute both go
            // through this broker.
            contextBroker = Broker.GetBroker("DICOM");/// Create instance of Broker to access component
            // The key is fixed, and the returned array is the whole parameter set for this run. A
            // null result stops the run before any parsing.
            inputDataVector = testInput.GetString(0x8001000B);
            // Null is the only check done here. An array of any length passes, and a short array
            // fails later when it is indexed.
            if(inputDataVector == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            // Logs the entries space-separated, so a failing run shows exactly which input row it
            // used.
            TestLog.LogInfo("Input = " + string.Join(" ", inputDataVector));

            // Inputs with fewer than five entries throw IndexOutOfRangeException on the lines
            // below, and Init has no handler for that.
            dataObjectProperty = inputDataVector[0]; // The data dictionary
            dOType = inputDataVector[1]; // The DO type
            // int.Parse throws FormatException on non-numeric text. No range check is done here;
            // the switch simply ignores values that have no case.
            type1 = int.Parse(inputDataVector[2]); // The type that will be used for test
            // The two tag halves are hex text without a prefix. "0x" is prepended, which
            // Convert.ToInt32 with base 16 accepts, so "0010" parses to 16.
            int firstHalf = Convert.ToInt32("0x" + inputDataVector[3], 16);
            int secondHalf = Convert.ToInt32("0x" + inputDataVector[4], 16);
            // The first half is shifted into the upper 16 bits and the masked second half is added
            // below it. For entries "0010" and "0020", with the low half kept intact by the mask,
            // the tag is 0x00100020. A first half of 0x8000 or more makes the int negative, but
            // the later (uint) cast restores the same bit pattern.
            tagM = (firstHalf << 16) + (secondHalf & Constants.MASK_16LSB); // The attribute tag
        }
        /// <summary>
        /// This method executes the the actual test.
        /// </summary>
        /// <param name="testInput">
        /// <para>A DataObject that contains the testInput data organized as 
        /// key/value pairs. This DataObject gets populated by Harness
        /// by supplying the specified XML file(s) through the Startup task.
        /// </para>
        /// </param>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
                    "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try, so its failures (null input, parse errors, short arrays)
            // propagate without the "Test Failed!!" log written by the outer handler.
            Init(testInput);
            // Anything thrown inside this block reaches the catch at the end, which logs a failure
            // and rethrows the same exception.
            try
            {
                TestLog.LogInfo("Starting execution of " + "HDOIPMSDOReadWriteAccessSetGetTypeTestCase6" + "...");
                
                /**** Create DORLELIO Dictionary ****************************************************/
                string exMsg;
                try
                {
                    // Only InitializationException is converted into a plain Exception that
                    // carries the bundle name. Other exception types pass straight to the outer
                    // handler.
                    dD = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch(InitializationException exc)
                {
                    // The bundle name goes into the message, so a wrong dictionary name shows in
                    // the log without digging into the inner exception.
                    exMsg = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + exc.Message;
                    TestLog.LogInfo(exMsg);
                    throw new Exception(exMsg, exc);
                }
                /**** Create a HDO instance ****************************************************/
                try
                {
                    // The broker creates the object by interface name. If the returned object is
                    // of another type, the cast throws InvalidCastException, which is not caught
                    // here but by the outer handler.
                    hDO = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException exc)
                {
                    // The broker exception is logged, then wrapped, and the new exception keeps it
                    // as its inner exception.
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", exc);
                }
                // The object is then initialized through its IPkgDataObject view with the type and
                // dictionary, ahead of every attribute operation below. A FailException there is
                // wrapped with its message.
                TestLog.LogInfo("HDO object created");
                // Initialize the object instance
                try
                {
                    ((IPkgDataObject)hDO).Init(dOType, dD);
                }
                catch (FailException exc)
                {
                    TestLog.LogInfo("FailException in init method " + exc.Message + "!!");
                    throw new Exception(exc.Message + "!!", exc);
                }
                TestLog.LogInfo("HDO initialized");

                // LoadMandatoryAttributes reports failure through its return value rather than an
                // exception, so false is turned into an exception here to stop the run.
                if(!LoadMandatoryAttributes(hDO, dD))
                {
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }

                IDataAttribute iDAtr;
                try
                {
                    // The target attribute must already exist once mandatory attributes are
                    // loaded. A null result is turned into NotPresentException, so that case and a
                    // thrown NotPresentException share one handler and one message.
                    iDAtr = hDO.GetAttribute((uint)tagM);
                    if(iDAtr == null)
                    {
                        throw new NotPresentException();
                    }
                }
                catch(NotPresentException exc)
                {
                    // An absent attribute fails the run here, before any write is attempted.
                    TestLog.LogInfo("Invalid NotPresentException, " + exc.Message + "!!");
                    throw new Exception(exc.Message + "!!", exc);
                }
                // The attribute's two representation codes are read once and passed unchanged to
                // whichever Set method runs, so the write uses the representations the attribute
                // already has.
                int accessRespresentation = iDAtr.DORLELIORepresentation;
                int representation2 = iDAtr.DICOMRepresentation;

                // One write array and one read array per supported type are declared up front.
                // Only the pair that belongs to the selected case is ever assigned.
                byte[] byteValueW = null;

                short[] shortValueW = null;

                ushort[] unsignedShortValueW = null;

                int[] longValueW = null;

                uint[] unsignedLongValueW = null;

                long[] hyperValueW = null;

                float[] floatValueW = null;

                double[] doubleValueW = null;

                string[] stringValueW = null;

                string[] dataRoidValueW = null;

                IDataObject[] dataObjectValuesW = null;

                IBulkData[] bulkDataValuesW = null;

                // Each read array is replaced wholesale by the array that the matching Get method
                // returns.
                byte[] byteValueR = null;

                short[] shortValueR = null;

                ushort[] unsignedShortValueR = null;

                int[] longValueR = null;

                uint[] unsignedLongValueR = null;

                long[] hyperValueR = null;

                float[] floatValueR = null;

                double[] doubleValueR = null;

                string[] stringValueR = null;

                string[] dataRoidValueR = null;

                IDataObject[] dataObjectValueR = null;

                IBulkData[] bulkDataValueR = null;

                // Each case follows the same pattern: parse inputDataVector[5] into a one-element
                // array, write it, read the tag back, and compare element 0 of both arrays. An
                // exception from any step is logged with the method name and rethrown wrapped. A
                // mismatch throws with no inner exception.
                switch (type1)
                {
                    // Selector 0 uses the byte accessors.
                    case 0://byte
                        byteValueW = new byte[1];
                        // byte.Parse accepts only 0 to 255. The value passes through sbyte and
                        // back to byte without changing its bits, so the written byte equals the
                        // parsed one.
                        sbyte byteValue = (sbyte)byte.Parse(inputDataVector[5]);
                        byteValueW[0] = (byte)byteValue;
                        try
                        {
                            hDO.SetByte((uint)tagM, accessRespresentation, representation2, byteValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setByte method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setByte executed");
                        byteValueR = new byte[5];
                        try
                        {
                            // The read can throw FailException or NotPresentException. Each is
                            // wrapped with its own message, so the log shows which way the read
                            // failed.
                            byteValueR = hDO.GetByte((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getByte method " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getByte method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getByte executed");
                        // Only the first element is compared, and the written array has exactly
                        // one. An empty array returned by the read throws IndexOutOfRangeException
                        // here instead of reporting a mismatch, and the outer handler still logs
                        // it.
                        if (byteValueR[0] != byteValueW[0])
                        {
                            exMsg = "byte value read is not equal to byte value written, setgetByte methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        TestLog.LogInfo("byte value read is equal to byte value written");
                        break;
                    // Selector 1 uses the Int16 accessors. short.Parse throws OverflowException
                    // for text outside -32768 to 32767.
                    case 1://short
                        shortValueW = new short[1];
                        short shortValue = short.Parse(inputDataVector[5]);
                        shortValueW[0] = shortValue;
                        try
                        {
                            hDO.SetInt16((uint)tagM, accessRespresentation, representation2, shortValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setShort method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setShort executed");
                        shortValueR = new short[5];
                        try
                        {
                            shortValueR = hDO.GetInt16((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getShort method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getShort method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getShort executed");
                        // The comparison is on numeric values. Text such as "007" is parsed to 7
                        // before writing, so the check does not involve the original text.
                        if (shortValueR[0] != shortValueW[0])
                        {
                            exMsg = "short value read is not equal to short value written, setgetShort methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        TestLog.LogInfo("short value read is equal to short value written");
                        break;
                    // Selector 2 uses the UInt16 accessors. Text such as "-1" or "65536" makes
                    // ushort.Parse throw OverflowException.
                    case 2://unsigned short
                        unsignedShortValueW = new ushort[1];
                        ushort shortValue2 = ushort.Parse(inputDataVector[5]);
                        unsignedShortValueW[0] = shortValue2;
                        try
                        {
                            hDO.SetUInt16((uint)tagM, accessRespresentation, representation2, unsignedShortValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setUnsignedShort method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setUnsignedShort executed");
                        unsignedShortValueR = new ushort[5];
                        try
                        {
                            unsignedShortValueR = hDO.GetUInt16((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getUnsignedShort method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getUnsignedShort method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getUnsignedShort executed");
                        if (unsignedShortValueR[0] != unsignedShortValueW[0])
                        {
                            exMsg = "ushort value read is not equal to ushort value written, setgetUnsignedShort methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        TestLog.LogInfo("ushort value read is equal to ushort value written");
                        break;
                    // Selector 3 writes through SetInt32. The variable and message names say long,
                    // but the array is int[], so values must fit Int32.
                    case 3://long
                        longValueW = new int[1];
                        int intValue1 = int.Parse(inputDataVector[5]);
                        longValueW[0] = intValue1;
                        try
                        {
                            hDO.SetInt32((uint)tagM, accessRespresentation, representation2, longValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setLong method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setLong executed");
                        longValueR = new int[5];
                        try
                        {
                            longValueR = hDO.GetInt32((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getLong method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getLong method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getLong executed");
                        // A mismatch ends the case with an exception. On a match, the success text
                        // is built into exMsg and logged.
                        if (longValueR[0] != longValueW[0])
                        {
                            exMsg = "int value read is not equal to int value written, setgetLong methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        exMsg = "int value read is equal to int value written, setgetLong methods";
                        TestLog.LogInfo(exMsg);
                            break;
                    // Selector 4 uses the UInt32 accessors, with values from 0 to 4294967295
                    // parsed by uint.Parse.
                    case 4://unsigned long
                        unsignedLongValueW = new uint[1];
                        uint intValue2 = uint.Parse(inputDataVector[5]);
                        unsignedLongValueW[0] = intValue2;
                        try
                        {
                            hDO.SetUInt32((uint)tagM, accessRespresentation, representation2, unsignedLongValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setUnsignedLong method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setUnsignedLong executed");
                        unsignedLongValueR = new uint[5];
                        try
                        {
                            unsignedLongValueR = hDO.GetUInt32((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getUnsignedLong method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getUnsignedLong method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getUnsignedLong executed");
                        if (unsignedLongValueR[0] != unsignedLongValueW[0])
                        {
                            exMsg = "int value read is not equal to int value written, setgetUnsignedLong methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        exMsg = "int value read is equal to int value written, setgetUnsignedLong methods";
                        TestLog.LogInfo(exMsg);
                        break;
                    // Selector 5 writes a 64-bit signed value through SetInt64, parsed by
                    // long.Parse.
                    case 5://hyper
                        hyperValueW = new long[1];
                        long intValue3 = long.Parse(inputDataVector[5]);
                        hyperValueW[0] = intValue3;
                        try
                        {
                            hDO.SetInt64((uint)tagM, accessRespresentation, representation2, hyperValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setHyper method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setHyper executed");
                        hyperValueR = new long[5];
                        try
                        {
                            hyperValueR = hDO.GetInt64((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getHyper method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getHyper method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getHyper executed");
                        if (hyperValueR[0] != hyperValueW[0])
                        {
                            exMsg = "long value read is not equal to long value written, setgetHyper methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        exMsg = "long value read is equal to long value written, setgetHyper methods";
                        TestLog.LogInfo(exMsg);
                        break;
                    // Selector 6 writes a single-precision value. float.Parse uses the current
                    // culture, so the decimal separator in the input has to match it.
                    case 6://float
                        floatValueW = new float[1];
                        float floatValue = float.Parse(inputDataVector[5]);
                        floatValueW[0] = floatValue;
                        try
                        {
                            hDO.SetSingle((uint)tagM, accessRespresentation, representation2, floatValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setFloat method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setFloat executed");
                        floatValueR = new float[5];
                        try
                        {
                            floatValueR = hDO.GetSingle((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getFloat method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getFloat method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getFloat executed");
                        // Exact equality is used, so a value read back unchanged passes. NaN never
                        // equals itself and always reaches the mismatch branch.
                        if (floatValueR[0] != floatValueW[0])
                        {
                            exMsg = "float value read is not equal to float value written, setgetFloat methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        exMsg = "float value read is equal to float value written, setgetFloat methods";
                        TestLog.LogInfo(exMsg);
                        break;
                    // Selector 7 repeats the float pattern in double precision, with the same
                    // culture-dependent parsing.
                    case 7://double
                        doubleValueW = new double[1];
                        double doubleValue = double.Parse(inputDataVector[5]);
                        doubleValueW[0] = doubleValue;
                        try
                        {
                            hDO.SetDouble((uint)tagM, accessRespresentation, representation2, doubleValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setDouble method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setDouble executed");
                        doubleValueR = new double[5];
                        try
                        {
                            doubleValueR = hDO.GetDouble((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getDouble method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getDouble method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getDouble executed");
                        // As with float, the comparison is exact, and NaN input always fails it.
                        if (doubleValueR[0] != doubleValueW[0])
                        {
                            exMsg = "double value read is not equal to double value written, setgetDouble methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        exMsg = "double value read is equal to double value written, setgetDouble methods";
                        TestLog.LogInfo(exMsg);
                        break;
                    // Selector 8 writes the index-5 entry as it stands, with no parsing.
                    case 8://string
                        stringValueW = new string[1];
                        string stringValue = inputDataVector[5];
                        stringValueW[0] = stringValue;
                        try
                        {
                            hDO.SetString((uint)tagM, accessRespresentation, representation2, stringValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setString method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setString executed");
                        stringValueR = new string[5];
                        try
                        {
                            stringValueR = hDO.GetString((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getString method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getString method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getString executed");
                        // String.Equals compares ordinally and is case-sensitive. A null first
                        // element in the read array throws NullReferenceException, which the outer
                        // handler logs as a failure.
                        if (stringValueR[0].Equals(stringValueW[0]))
                        {
                            exMsg = "string value read is equal to string value written, setgetString methods";
                            TestLog.LogInfo(exMsg);
                        }
                        else
                        {
                            exMsg = "string value read is not equal to string value written, setgetString methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        break;
                    // Selector 9 writes the index-5 entry through SetDataROID. The value is a
                    // string as in case 8, but it goes through the separate DataROID accessors.
                    case 9://dataROID
                        dataRoidValueW = new string[1];
                        string dataRoidValue = inputDataVector[5];
                        dataRoidValueW[0] = dataRoidValue;
                        try
                        {
                            hDO.SetDataROID((uint)tagM, accessRespresentation, representation2, dataRoidValueW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setDataROID method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setDataROID executed");
                        dataRoidValueR = new string[5];
                        try
                        {
                            dataRoidValueR = hDO.GetDataROID((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getDataROID method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getDataROID method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getDataROID executed");
                        // Uses the same ordinal, case-sensitive string comparison as the string
                        // case, applied to the DataROID values.
                        if (dataRoidValueR[0].Equals(dataRoidValueW[0]))
                        {
                            exMsg = "dataROID value read is equal to dataROID value written, setgetDataROID methods";
                            TestLog.LogInfo(exMsg);
                        }
                        else
                        {
                            exMsg = "dataROID value read is not equal to dataROID value written, setgetDataROID methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        break;
                    // Selector 10 treats the index-5 entry as a name and builds a data object from
                    // it, rather than writing the text itself.
                    case 10://dataObject
                        dataObjectValuesW = new IDataObject[1];
                        string dataObjectValueName = inputDataVector[5];
                        // The helper gets the same dictionary that the object under test was
                        // initialized with.
                        dataObjectValuesW[0] = DataObjectHelper.CreateDataObject(dataObjectValueName, dD);
                        // A null from the helper stops the run before any write, so the set call
                        // never receives a null element.
                        if(dataObjectValuesW[0] == null)
                        {
                            exMsg = "dataObjectValuesW[0] is equal to null!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        try
                        {
                            hDO.SetDataObject((uint)tagM, accessRespresentation, representation2, dataObjectValuesW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setDataObject method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setDataObject executed");
                        dataObjectValueR = new IDataObject[5];
                        try
                        {
                            // GetDataObject returns an array, and only element 0 is checked below.
                            dataObjectValueR = hDO.GetDataObject((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getDataObject method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getDataObject method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getDataObject executed");
                        // Equality is decided by DataObjectHelper.CompareDataObjects on the
                        // written and read objects, not by reference comparison.
                        if(DataObjectHelper.CompareDataObjects(dataObjectValuesW[0], dataObjectValueR[0]))
                        {
                            exMsg = "dataObject value read is equal to dataObject value written, setgetDataObject methods";
                            TestLog.LogInfo(exMsg);
                        }
                        else
                        {
                            exMsg = "dataObject value read is not equal to dataObject value written, setgetDataObject methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        break;
                    // Selector 11 builds the value from the index-5 name with
                    // BulkDataHelper.CreateBulkData, which takes no dictionary.
                    case 11://bulkData
                        bulkDataValuesW = new IBulkData[1];
                        string bulkDataValueName = inputDataVector[5];
                        bulkDataValuesW[0] = BulkDataHelper.CreateBulkData(bulkDataValueName);
                        // Uses the same null guard as the data object case, so SetBulkData never
                        // receives a null element.
                        if(bulkDataValuesW[0] == null)
                        {
                            exMsg = "bulkDataValuesW[0] is equal to null!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        try
                        {
                            hDO.SetBulkData((uint)tagM, accessRespresentation, representation2, bulkDataValuesW);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, setBulkData method, " + exc.Message;
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("setBulkData executed");
                        bulkDataValueR = new IBulkData[5];
                        try
                        {
                            // GetBulkData returns an array, and only element 0 is compared below.
                            bulkDataValueR = hDO.GetBulkData((uint)tagM);
                        }
                        catch (FailException exc)
                        {
                            exMsg = "Invalid FailException, getBulkData method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        catch (NotPresentException exc)
                        {
                            exMsg = "Invalid NotPresentException, tagM, getBulkData method, " + exc.Message + "!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg, exc);
                        }
                        TestLog.LogInfo("getBulkData executed");
                        // Bulk data equality is left to BulkDataHelper.CompareBulkData, with the
                        // written value first and the read value second.
                        if(BulkDataHelper.CompareBulkData(bulkDataValuesW[0], bulkDataValueR[0]))
                        {
                            exMsg = "bulkData value read is equal to bulkData value written, setgetBulkData methods";
                            TestLog.LogInfo(exMsg);
                        }
                        else
                        {
                            exMsg = "bulkData value read is not equal to bulkData value written, setgetBulkData methods!!";
                            TestLog.LogInfo(exMsg);
                            throw new Exception(exMsg);
                        }
                        break;
                }

            }
            catch(Exception)
            {
                // Logs a generic failure marker on top of the specific message already logged. The
                // bare throw then rethrows the same exception, keeping its stack trace and inner
                // exception for the runner to report.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }
        /// <summary>
        /// Cleanup after execution of tests.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // NUnit runs this after each test. Clearing these fields keeps one data row's object,
            // dictionary and inputs from carrying over to the next, and contextBroker is
            // reassigned by Init on every run.
            hDO = null;
            dD = null;
            inputDataVector = null;
        }
    }
}
