/*
 * Checks that a hierarchical data object refuses to return an attribute through the wrong typed
 * getter. Execute first has Init parse six input strings into a bundle name, a data object type,
 * two numeric type codes and a 32-bit tag. It then builds a dictionary and an object through the
 * broker, initializes the object, loads mandatory attributes and calls
 * CheckExceptionTypeMismatchGetType. That check picks a getter by type2, reads the tag with it,
 * and passes only when the getter throws FailException. The fields carry state from Init into the
 * check, so Init must run first, and CleanUp drops the object reference after each test.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// The IHierarchicalDataObject TestCase4 Sub test class.
    /// testing :
    /// case	sub test
    /// =====	========
    /// 1	    setTypeGetType()
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOReadWriteAccessSetGetTypeTestCase4 : CompSubtest
    {
        /// <summary>
        /// Broker looked up by name in Init. Execute uses it both to build the dictionary and to
        /// create the hierarchical data object, so both come from the same broker.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// Bundle name from the first input string, passed to CompTestUtil.CreateDictionary; it is
        /// also put into the error text when that call throws InitializationException.
        /// </summary>
        private String dataObjectProperty;
        /// <summary>
        /// Data object type from the second input string, handed together with the dictionary to
        /// the IPkgDataObject Init call.
        /// </summary>
        private String dOType;
        /// <summary>
        /// type1 and type2 are numeric codes from the third and fourth input strings, compared
        /// against PkgDataTypeEnum values. Init rejects input where they are equal, and only type2
        /// selects the getter that the check calls.
        /// </summary>
        private int type1;
        private int type2;
        /// <summary>
        /// Tag read with the mismatching getter. Init builds it from two hex halves, and every
        /// getter call casts it to uint.
        /// </summary>
        private int tagM;
        /// <summary>
        /// Object under test: created and initialized in Execute, read in the check, and set to
        /// null in CleanUp.
        /// </summary>
        private IHierarchicalDataObject hDO;

        /// <summary>
        /// Function Name		: Init
        /// Function Category	: 
        /// Function Return		: Void
        /// Function Arguments  : 1. testInput
        /// </summary>
        /// <remarks>
        /// This function reads test data and initializes variables with this test data. 
        /// </remarks>
        public void Init(IDataObject testInput)
        {

            // The broker is fetched before the input is validated, so it is set even when Init
            // then throws on bad data.
            contextBroker = Broker.GetBroker("DICOM");

            // All test parameters arrive as one string array read from the input object. The
            // elements are used by position, so their order in the data file matters.
            string[] inputData = testInput.GetString(0x8001000B);

            // A null array means the input lacks the parameter. The test fails at once with a
            // logged message rather than with a NullReferenceException later.
            if (inputData == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            else
            {
                // Logs the raw strings joined by spaces, so a failing run shows which data row it
                // used. An array with fewer than six elements throws IndexOutOfRangeException
                // below, and nothing here catches it.
                TestLog.LogInfo("Input = " + string.Join(" ", inputData));
                // 1.
                dataObjectProperty = inputData[0];
                // 2.
                dOType = inputData[1];
                // 3.
                type1 = Int32.Parse(inputData[2]);
                // Int32.Parse throws FormatException for text that is not a decimal integer. That
                // exception propagates out of Init uncaught.
                type2 = Int32.Parse(inputData[3]);
                // 4.
                int h16 = Convert.ToInt32("0x" + inputData[4], 16);
                // Each half is parsed as hexadecimal. Convert.ToInt32 with base 16 accepts the
                // added "0x" prefix, so the data file holds bare digits such as "0010".
                int l16 = Convert.ToInt32("0x" + inputData[5], 16);
                // The high half is shifted into the upper 16 bits and the masked low half is
                // added. For "0010" and "0020", h16 is 16 and shifts to 0x00100000; if the mask
                // keeps 0x0020, the result is 0x00100020. A high half of 0x8000 or more sets the
                // sign bit and makes tagM negative, but the (uint) casts at the getter calls
                // recover the same 32-bit pattern.
                tagM = (h16 << 16) + (l16 & Constants.MASK_16LSB);
                // The check passes only when the getter chosen by type2 fails on the tag. Rows
                // with equal codes are rejected before any dictionary or object is built.
                if (type1 == type2)
                {
                    TestLog.LogInfo("Invalid test data type1 = type2!!");
                    throw new Exception("Invalid test data type1 = type2!!");
                }
            }
        }


        /// <summary>
        /// Function Name		: Execute
        /// Function Category	: 
        /// Function Return		: Void
        /// 
        /// Function Arguments  : No	arguments
        /// </summary>
        /// <remarks>
        /// This function executes IHierarchicalDataObject:: setTypeGetType()  and checks for valid exceptions.(first sub test)
        /// </remarks>
        [DataObjectTest(TargetXmlFiles = new String[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try below, so its exceptions reach NUnit without the "Test
            // Failed!!" log entry.
            Init(testInput);

            // Each setup step below wraps its expected failure in a plain Exception with a logged
            // message. The outer catch then adds one error line and rethrows.
            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDOReadWriteAccessSetGetTypeTestCase4...");

                IDataDictionary dataDictionaryObject;
                // create data dictionary object
                // Create an application dictionary
                try
                {
                    // Only InitializationException is translated here. Any other exception type
                    // from dictionary creation propagates unchanged to the outer catch.
                    dataDictionaryObject = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException initializationException)
                {
                    String exceptionMessage = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + initializationException.Message;
                    TestLog.LogInfo(exceptionMessage);
                    // The original exception is kept as InnerException, so its message and stack
                    // survive the wrap.
                    throw new Exception(exceptionMessage, initializationException);
                }
                TestLog.LogInfo("Data dictionary object created");
                TestLog.LogInfo("Data dictionary object initialized");

                // create HDO object
                try
                {
                    // The broker creates an object by interface name. If the returned object is
                    // not an IHierarchicalDataObject, the cast throws InvalidCastException, which
                    // is not caught here and reaches the outer catch.
                    hDO = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException brokerObjectCreationException)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", brokerObjectCreationException);
                }
                // Next, the object is initialized through its IPkgDataObject view with the type
                // and the dictionary; attributes are loaded only after that. A FailException from
                // that call is rethrown with its message plus "!!".
                TestLog.LogInfo("HDO object created");
                try
                {
                    ((IPkgDataObject)hDO).Init(dOType, dataDictionaryObject);
                }
                catch (FailException failException)
                {
                    TestLog.LogInfo("FailException in init method" + failException.Message + "!!");
                    throw new Exception(failException.Message + "!!", failException);
                }
                TestLog.LogInfo("HDO initialized");
                // Load the Mandatory attributes
                if (!LoadMandatoryAttributes(hDO, dataDictionaryObject))
                {
                    // LoadMandatoryAttributes is inherited and reports failure by returning false.
                    // This turns that into an exception, so the check only runs after the load has
                    // reported success.
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }

                TestLog.LogInfo("Check get<Type2>() method for exception on type mismatch");
                // Reached only when every setup step succeeded. The check signals failure by
                // throwing and returns normally on success.
                CheckExceptionTypeMismatchGetType();
            }
            catch (Exception)
            {
                // Logs a single error for any failure inside the try. The bare throw then passes
                // the original exception and its stack trace to NUnit unchanged.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }

        /// <summary>
        /// Function Name		: CheckExceptionTypeMismatchGetType
        /// Function Category	: 
        /// Function Return		: void
        /// 
        /// Function Arguments  :none.
        /// </summary>
        /// <remarks>
        /// This function checks for exceptions when the get<Type2>() method is invoked
        /// on a data attribute of a mismatching type
        /// </remarks>
        public virtual void CheckExceptionTypeMismatchGetType()
        {
            // Message buffer reused by every branch, both for the log entry and for the exception
            // text.
            String s;
            // Set true only when the selected getter throws FailException. Only one switch arm
            // runs per call, so the flag starts false for that arm.
            bool validType = false;

            // type2 picks which typed getter reads tagM. Each arm follows the same pattern: call
            // the getter and read its result's Length. FailException counts as a pass.
            // NotPresentException fails the test, and so does a normal return, because no mismatch
            // was reported.
            switch (type2)
            {
                case (int)PkgDataTypeEnum.tByte:
                    TestLog.LogInfo("Check getByte method for valid exception");
                    // getByte
                    try
                    {
                        // A null array from the byte getter is turned into NotPresentException. It
                        // then fails the test with the same message as a missing tag.
                        byte[] temp1 = hDO.GetByte((uint)tagM);
                        if (temp1 == null)
                        {
                            throw new NotPresentException();
                        }
                        // The length itself is discarded. Reaching this point without an exception
                        // leaves validType false, so the test fails below.
                        int length = temp1.Length;
                    }
                    catch (FailException failException)
                    {
                        // This is the passing path: the getter refused to return the attribute's
                        // value as bytes.
                        s = "Valid FailException, value of data attribute is not of type byte, getByte method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        // A missing attribute fails the test: the check needs tagM to be present
                        // after the mandatory attributes are loaded.
                        s = "Invalid NotPresentException, tagM, getByte method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    // No exception at all means the getter accepted the value as the requested
                    // type, and that fails the test.
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type byte, getByte method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tShort:
                    TestLog.LogInfo("Check getShort method for valid exception");
                    // getShort
                    try
                    {
                        // Unlike the byte arm, a null result here is not converted. Reading Length
                        // on null throws NullReferenceException, which no catch in this switch
                        // handles, so it reaches Execute's outer catch. The same holds for every
                        // arm after this one.
                        int length = (hDO.GetInt16((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type short, getShort method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getShort method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type short, getShort method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tUShort:
                    TestLog.LogInfo("Check getUnsignedShort method for valid exception");
                    // getUnsignedShort
                    try
                    {
                        int length = (hDO.GetUInt16((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type ushort, getUnsignedShort method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getUnsignedShort method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type ushort, getUnsignedShort method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tLong:
                    TestLog.LogInfo("Check getLong method for valid exception");
                    // getLong
                    try
                    {
                        // The enum code tLong maps to GetInt32, a 32-bit getter.
                        int length = (hDO.GetInt32((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type long, getLong method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getLong method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type long, getLong method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tULong:
                    TestLog.LogInfo("Check getUnsignedLong method for valid exception");
                    // getUnsignedLong
                    try
                    {
                        // The enum code tULong maps to GetUInt32, the unsigned 32-bit getter.
                        int length = (hDO.GetUInt32((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type ulong, getUnsignedLong method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getUnsignedLong method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type ulong, getUnsignedLong method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tHyper:
                    TestLog.LogInfo("Check getHyper method for valid exception");
                    // getHyper
                    try
                    {
                        // The enum code tHyper maps to GetInt64, the 64-bit getter.
                        int length = (hDO.GetInt64((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type hyper, getHyper method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getHyper method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type hyper, getHyper method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tSingle:
                    TestLog.LogInfo("Check getFloat method for valid exception");
                    // getFloat
                    try
                    {
                        // The enum code tSingle maps to GetSingle, which the log messages call
                        // getFloat.
                        int length = (hDO.GetSingle((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type float, getFloat method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getFloat method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type float, getFloat method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tDouble:
                    TestLog.LogInfo("Check getDouble method for valid exception");
                    // getDouble
                    try
                    {
                        int length = (hDO.GetDouble((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type double, getDouble method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getDouble method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type double, getDouble method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tString:
                    TestLog.LogInfo("Check getString method for valid exception");
                    // getString
                    try
                    {
                        // GetString's result is checked through its Length, like the array
                        // getters. As in the other arms, only FailException counts as a pass.
                        int length = (hDO.GetString((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type string, getString method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getString method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type string, getString method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tDataROID:
                    TestLog.LogInfo("Check getDataROID method for valid exception");
                    // getDataROID
                    try
                    {
                        // DataROID, data object and bulk data reads follow the same pattern. Any
                        // of these getters returning normally for tagM fails the test.
                        int length = (hDO.GetDataROID((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type dataROID, getDataROID method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getDataROID method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type dataROID, getDataROID method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tDataObject:
                    TestLog.LogInfo("Check getDataObject method for valid exception");
                    // getDataObject
                    try
                    {
                        int length = (hDO.GetDataObject((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type dataObject, getDataObject method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getDataObject method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type dataObject, getDataObject method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                case (int)PkgDataTypeEnum.tBulkData:
                    TestLog.LogInfo("Check getBulkData method for valid exception");
                    // getBulkData
                    try
                    {
                        int length = (hDO.GetBulkData((uint)tagM)).Length;
                    }
                    catch (FailException failException)
                    {
                        s = "Valid FailException, value of data attribute is not of type bulkData, getBulkData method, " + failException.Message;
                        TestLog.LogInfo(s);
                        validType = true;
                    }
                    catch (NotPresentException notPresentException)
                    {
                        s = "Invalid NotPresentException, tagM, getBulkData method, " + notPresentException.Message + "!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s, notPresentException);
                    }
                    if (!validType)
                    {
                        s = "Valid FailException not got when value of data attribute is not of type bulkData, getBulkData method!!";
                        TestLog.LogInfo(s);
                        throw new Exception(s);
                    }

                    break;
                // A type2 value outside the listed enum codes calls no getter and returns without
                // throwing, so such a row passes the check.
                default:
                    break;
            }
        }

        /// <summary>
        /// Function Name		: CleanUp
        /// Function Category	: 
        /// Function Return		: void
        /// Arguments			: none
        ///    
        /// </summary>
        /// <remarks>
        /// This function releases the HDO object.
        /// </remarks>
        [TearDown]
        public void CleanUp()
        {
            // Runs after each test and only clears the reference; no method is called on the
            // object. The broker and the parsed input fields keep their values until the next Init
            // overwrites them.
            hDO = null;
        }
    }
}
