/*
 * Runs a data-driven negative test on a data object's typed getters. Execute first has Init parse
 * one input row into fields. It then builds a dictionary from the named bundle, creates a data
 * object through the broker, initialises it with that dictionary and loads its mandatory
 * attributes. Last, it calls CheckExceptionTypeMismatchGetType, which reads the attribute at tagM
 * with the getter chosen by type2 and passes only when that getter throws FailException. The
 * fields are shared state: Init must run before anything else, Execute creates dO before the check
 * reads it, and CleanUp drops dO after each test.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataOperations;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataOperations;
using Zentevik.EvvaVex.Private.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Tests.Framework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// This class tests the get&lt;Type&gt;() method of data object interface
    /// If the type of the attribute does not match the get &lt;type&gt; method throws valid FailException
    /// </summary>
    [TestFixture]
    public class DOIPMSDOReadWriteAccessSetGetTypeTestCase4 : CompSubtest
    {
        /// <summary>
        /// Broker looked up by name in Init; Execute uses it both to build the dictionary and to
        /// create the data object, so both come from the same broker.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// Bundle name handed to CompTestUtil.CreateDictionary; it also goes into the error message
        /// when dictionary creation fails.
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Type name passed, together with the dictionary, to the package-level Init of the data
        /// object.
        /// </summary>
        private string dOType;
        /// <summary>
        /// Type code read from the input row; in the shown code it is used only to reject rows
        /// where it equals type2.
        /// </summary>
        private int type1;
        /// <summary>
        /// Selects which typed getter CheckExceptionTypeMismatchGetType calls; the codes 0 to 11
        /// each have a case.
        /// </summary>
        private int type2;
        /// <summary>
        /// Attribute tag built in Init with the group in the upper 16 bits and the element below;
        /// it is stored as int and cast to uint at every getter call.
        /// </summary>
        private int tagM;
        /// <summary>
        /// Data object under test; set in Execute, read by the check, cleared by CleanUp.
        /// </summary>
        private IDataObject dO;

        /// <summary>
        /// Parses one input row into the fields above, so it must run before any other step. A row
        /// with fewer than six entries makes the indexing throw IndexOutOfRangeException.
        /// Non-numeric type codes, or tag parts that are not hex, make int.Parse or Convert.ToInt32
        /// throw FormatException. None of these is caught here.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            contextBroker = Broker.GetBroker("DICOM");
            // The whole row arrives as one multi-valued string attribute of the input object; a
            // null result stops the test at once with a plain Exception.
            string[] testParams = testInput.GetString(0x8001000Bu);
            if (testParams == null)
            {
                throw new Exception("Test data input param null!!");
            }
            // The raw row is logged before any parsing, so a row that makes a later parse step
            // throw can still be identified in the log.
            TestLog.LogInfo("Input = " + string.Join(" ", testParams));
            //Test input is string array.
            //[0] - Data object properties
            //[1] - data object type 
            //[2] - data value type 1
            //[3] - data value type 2
            //[4] - data tag group - formated as "<group>"
            //[5] - data tag element - formated as "<element>"
            dataObjectProperty = testParams[0];
            dOType = testParams[1];
            type1 = int.Parse(testParams[2]);
            type2 = int.Parse(testParams[3]);
            // Convert.ToInt32 with base 16 accepts the prepended "0x", so input parts must be bare
            // hex digits; a part already written with "0x" would fail to parse. For example "0010"
            // gives 16 and "0020" gives 32.
            int tagGroup = Convert.ToInt32("0x" + testParams[4], 16);
            int tagElem = Convert.ToInt32("0x" + testParams[5], 16);

            // The group is shifted into the upper 16 bits and the masked element is added below
            // it. Example: group 0x0010 and element 0x0020 give 0x00100000 + 0x0020 = 0x00100020,
            // provided the mask keeps those element bits. A group of 0x8000 or more sets the sign
            // bit, so tagM is negative as an int. The later (uint) casts, in the default unchecked
            // context, give back the same bit pattern.
            tagM = (tagGroup << 16) + (tagElem & Constants.MASK_16LSB);
            // Rows where both codes are equal are rejected before any object is built, because the
            // check only makes sense when the getter type differs from type1.
            if (type1 == type2)
            {
                TestLog.LogInfo("Invalid test data type1 = type2!!");
                throw new Exception("Invalid test data type1 = type2!!");
            }
        }

        /// <summary>
        /// Test Case: DOIPMSDOReadWriteAccessSetGetTypeTestCase4
        /// This test case tests if proper valid Fail Exception is got when attribute does not match get&lt;type2&gt;()
        /// </summary>
        /// <param name="testInput">Contains test case input</param>
        [DataObjectTest(TargetXmlFiles = new string[]
        {
            @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
            @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"
        })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try, so an invalid input row throws without the "Test
            // Failed!!" error log written by the outer handler.
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of " + "DOIPMSDOReadWriteAccessSetGetTypeTestCase4" + "...");
                IDataDictionary dataDictionary;
                try
                {
                    // Only InitializationException is translated into a plain Exception that names
                    // the bundle; any other exception from dictionary creation goes straight to
                    // the outer catch.
                    dataDictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException ex)
                {
                    string msg = "Error creating dictionary from bundle " + dataObjectProperty +
                                 ". Exception: " + ex.Message;
                    TestLog.LogInfo(msg);
                    throw new Exception(msg, ex);
                }

                try
                {
                    // If the broker returns an object that does not implement IDataObject, the
                    // cast throws InvalidCastException, which the BrokerObjectCreationException
                    // handler does not catch.
                    dO = (IDataObject)(contextBroker.CreateInstance("IDataObject"));

                }
                catch (BrokerObjectCreationException ex)
                {
                    // The wrapped exception keeps the broker failure as its inner exception.
                    TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                    throw new Exception("BrokerObjectCreationException!!", ex);
                }

                TestLog.LogInfo("DataObject object created");
                // Order matters here: the dictionary is created first because this Init consumes
                // it, and initialisation comes before LoadMandatoryAttributes, which receives the
                // same dictionary. An object without IPkgDataObject raises InvalidCastException,
                // outside the FailException handler.
                try
                {
                    ((IPkgDataObject)dO).Init(dOType, dataDictionary);
                }
                catch (FailException ex)
                {
                    // A FailException from initialisation is logged and rethrown as a plain
                    // Exception carrying the same message, so it reaches the outer handler as a
                    // setup failure rather than as a test pass.
                    TestLog.LogInfo("FailException in init method" + ex.Message + "!!");
                    throw new Exception(ex.Message + "!!", ex);
                }


                TestLog.LogInfo("DataObject initialized");
                // LoadMandatoryAttributes comes from the base class and reports through its bool
                // result; false is turned into an exception so the test stops before the check.
                if (!(LoadMandatoryAttributes(dO, dataDictionary)))
                {
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }

                TestLog.LogInfo("Check get<Type2>() method for exception on type mismatch");
                // The mismatch is checked only after all setup has succeeded; any exception it
                // throws reaches the outer catch.
                CheckExceptionTypeMismatchGetType();
            }
            catch (Exception)
            {
                // Every failure inside the try is logged once as an error and then rethrown with a
                // bare throw, which keeps the original stack trace for NUnit.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }
    
        /// <summary>
        /// Calls the getter selected by type2 on the attribute at tagM and decides the outcome from
        /// how that call ends. FailException is the pass. NotPresentException becomes a failing
        /// Exception, since the attribute is expected to exist. A normal return leaves
        /// failExceptionOK false and also fails. Any other exception propagates unchanged. A type2
        /// outside 0 to 11 matches no case, so the method returns without calling a getter or
        /// throwing.
        /// </summary>
        public virtual void CheckExceptionTypeMismatchGetType()
        {
            byte[] tempByte = null;
            short[] tempShort = null;
            int[] tempint = null;
            long[] tempLong = null;
            float[] tempFloat = null;
            double[] tempDouble = null;
            string[] tempString = null;
            string[] tempDataROID = null;
            IDataObject[] tempDataObject = null;
            IBulkData[] tempBulkData = null;

            string msg;
            // Set only inside a FailException handler; each case tests it after its try block to
            // tell a pass apart from a getter that returned normally.
            bool failExceptionOK = false;

            // Codes map to getters as 0 GetByte, 1 GetInt16, 2 GetUInt16, 3 GetInt32, 4 GetUInt32,
            // 5 GetInt64, 6 GetSingle, 7 GetDouble, 8 GetString, 9 GetDataROID, 10 GetDataObject,
            // 11 GetBulkData. Log text in several cases uses other names, such as getLong for
            // GetInt32 and getHyper for GetInt64, so search logs by those names.
            switch (type2)
            {
                case 0:
                    TestLog.LogInfo("Check getByte method for valid exception");
                    tempByte = new byte[5];
                    try
                    {
                        // Only this case turns a null result into NotPresentException, which the
                        // handler below catches and reports as a failure.
                        tempByte = dO.GetByte((uint)tagM);
                        if (tempByte == null)
                            throw new NotPresentException();
                        int tempByteLen = tempByte.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type byte, getByte method, " +
                              ex.Message;
                        TestLog.LogInfo(msg);
                        // Reaching here is the expected result; the exception is logged and
                        // swallowed, and the flag records the pass.
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getByte method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        // The inner exception is kept so the getter's own message and stack stay
                        // visible.
                        throw new Exception(msg, ex);
                    }
                    // False here means GetByte returned a non-null array although the attribute is
                    // of another type.
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type byte," +
                                " getByte method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 1:

                    TestLog.LogInfo("Check getShort method for valid exception");
                    tempShort = new short[5];
                    try
                    {
                        tempShort = dO.GetInt16((uint)tagM);
                        // From this case on a null result is not converted. Reading Length on it
                        // throws NullReferenceException, which none of these handlers catch, so it
                        // fails the test through Execute's outer handler.
                        int tempShortLen = tempShort.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type short, getShort method, " +
                              ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getShort method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type short, " +
                              "getShort method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 2:

                    TestLog.LogInfo("Check getUnsignedShort method for valid exception");
                    ushort[] tempUShort = new ushort[5];
                    try
                    {
                        // Reads the attribute as unsigned 16-bit values; the messages call this
                        // getUnsignedShort.
                        tempUShort = dO.GetUInt16((uint)tagM);
                        int tempUShortLen = tempUShort.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type ushort, " +
                              "getUnsignedShort method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getUnsignedShort method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type " +
                              "ushort, getUnsignedShort method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;

                case 3:

                    TestLog.LogInfo("Check getLong method for valid exception");
                    tempint = new int[5];
                    try
                    {
                        // The call reads 32-bit ints, although the messages speak of long and
                        // getLong.
                        tempint = dO.GetInt32((uint)tagM);
                        int tempintLen = tempint.Length;
                    }
                    catch (FailException ex)
                    {
                        msg =
                            "Valid FailException, value of data attribute is not of type long, getLong method, " +
                            ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getLong method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type long, " +
                              "getLong method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 4:

                    TestLog.LogInfo("Check getUnsignedLong method for valid exception");
                    uint[] tempUint = new uint[5];
                    try
                    {
                        // Reads 32-bit unsigned values; the messages use ulong and
                        // getUnsignedLong.
                        tempUint = dO.GetUInt32((uint)tagM);
                        int tempUintLen = tempUint.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type ulong, " +
                              "getUnsignedLong method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getUnsignedLong method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type ulong, " +
                              "getUnsignedLong method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;

                case 5:
                    TestLog.LogInfo("Check getHyper method for valid exception");
                    tempLong = new long[5];
                    try
                    {
                        // Reads 64-bit values; the messages name this type hyper.
                        tempLong = dO.GetInt64((uint)tagM);
                        int tempLongLen = tempLong.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type hyper, getHyper method, " +
                              ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getHyper method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type hyper, " +
                                 "getHyper method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 6:

                    TestLog.LogInfo("Check getFloat method for valid exception");
                    tempFloat = new float[5];
                    try
                    {
                        // GetSingle returns float values; the messages use getFloat.
                        tempFloat = dO.GetSingle((uint)tagM);
                        int tempFloatLen = tempFloat.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type float, getFloat method, "
                              + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getFloat method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type float, " +
                                 "getFloat method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 7:
                    TestLog.LogInfo("Check getDouble method for valid exception");
                    tempDouble = new double[5];
                    try
                    {
                        tempDouble = dO.GetDouble((uint)tagM);
                        int tempDoubleLen = tempDouble.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type double, getDouble "
                              + "method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getDouble method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type double, "
                              + "getDouble method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 8:

                    TestLog.LogInfo("Check getString method for valid exception");
                    tempString = new string[5];
                    try
                    {
                        // Codes 8 and 9 both produce string arrays but go through different
                        // getters, so each has its own type code and its own expected
                        // FailException.
                        tempString = dO.GetString((uint)tagM);
                        int tempStringLen = tempString.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type string, getString "
                              + "method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getString method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type string, "
                              + "getString method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 9:

                    TestLog.LogInfo("Check getDataROID method for valid exception");
                    tempDataROID = new string[5];
                    try
                    {
                        tempDataROID = dO.GetDataROID((uint)tagM);
                        int tempDataROIDLen = tempDataROID.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type dataROID, "
                              + "getDataROID method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getDataROID method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type " +
                              "dataROID, getDataROID method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
                case 10:

                    TestLog.LogInfo("Check getDataObject method for valid exception");
                    tempDataObject = new IDataObject[5];
                    try
                    {
                        // Returns nested data objects; a FailException here means the attribute
                        // holds another kind of value.
                        tempDataObject = dO.GetDataObject((uint)tagM);
                        int tempDataObjectLen = tempDataObject.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type dataObject, "
                              + "getDataObject method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getDataObject method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type " +
                              "dataObject, getDataObject method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;


                case 11:

                    TestLog.LogInfo("Check getBulkData method for valid exception");
                    tempBulkData = new IBulkData[5];
                    try
                    {
                        // Code 11 is the last one handled; any larger code falls through the
                        // switch with no check.
                        tempBulkData = dO.GetBulkData((uint)tagM);
                        int tempBulkDataLen = tempBulkData.Length;
                    }
                    catch (FailException ex)
                    {
                        msg = "Valid FailException, value of data attribute is not of type bulkData, "
                              + "getBulkData method, " + ex.Message;
                        TestLog.LogInfo(msg);
                        failExceptionOK = true;
                    }
                    catch (NotPresentException ex)
                    {
                        msg = "Invalid NotPresentException, tagM, getBulkData method, " + ex.Message + "!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg, ex);
                    }
                    if (!failExceptionOK)
                    {
                        msg = "Valid FailException not got when value of data attribute is not of type bulkData, "
                              + "getBulkData method!!";
                        TestLog.LogInfo(msg);
                        throw new Exception(msg);
                    }
                    break;
            }
        }
    
        /// <summary>
        /// NUnit runs this after each test, failed ones included, so the next data row cannot reuse
        /// this row's data object; the other fields are overwritten by Init on the next run.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            dO = null;
        }
    }
}
