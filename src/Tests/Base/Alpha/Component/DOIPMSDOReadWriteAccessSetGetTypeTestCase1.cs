/*
 * Checks that a newly created data object, before any initialization, rejects each of its typed
 * set and get methods with FailException. Init reads 24 hex strings from the test input and packs
 * each consecutive pair into one 32-bit tag, one tag per value type, and looks up the broker.
 * Execute calls Init first, creates the object through that broker, then makes twelve Set calls
 * and twelve Get calls with those tags, raising a separate flag each time FailException is thrown.
 * After all 24 calls every unraised flag is logged and the test throws if any remains false. Any
 * other exception ends the run at once through the outer handler, which logs an error and
 * rethrows.
 */
using System;
using NUnit.Framework;

using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;

using Zentevik.EvvaVex.Private.Tests.Base;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Tests the IPMSDataObject read write access for different sets and gets ( all combinations ) for invalid data object
    /// </summary>
    [TestFixture]
    public class DOIPMSDOReadWriteAccessSetGetTypeTestCase1 : CompSubtest
    {
        /// <summary>
        /// Broker looked up in Init and used by Execute to create the data object under test; it is
        /// null until Init has run, so Execute depends on Init being called first.
        /// </summary>
        private IBroker contextBroker;

        /// <summary>
        /// Packed tag for SetByte and GetByte, built in Init from input entries 0 and 1; every tag
        /// field follows the same scheme with the next pair of entries and is cast to uint at each
        /// call site.
        /// </summary>
        private int tagMByte;
        /// <summary>
        /// Tag for SetInt16 and GetInt16, from input entries 2 and 3.
        /// </summary>
        private int tagMShort;
        /// <summary>
        /// Tag for SetUInt16 and GetUInt16, from input entries 4 and 5.
        /// </summary>
        private int tagMUShort;

        /// <summary>
        /// Tag for SetInt32 and GetInt32, from input entries 6 and 7.
        /// </summary>
        private int tagMLong;
        /// <summary>
        /// Tag for SetUInt32 and GetUInt32, from input entries 8 and 9.
        /// </summary>
        private int tagMULong;
        /// <summary>
        /// Tag for SetInt64 and GetInt64, from input entries 10 and 11.
        /// </summary>
        private int tagMHyper;

        /// <summary>
        /// Tag for SetSingle and GetSingle, from input entries 12 and 13.
        /// </summary>
        private int tagMFloat;
        /// <summary>
        /// Tag for SetDouble and GetDouble, from input entries 14 and 15.
        /// </summary>
        private int tagMDouble;
        /// <summary>
        /// Tag for SetString and GetString, from input entries 16 and 17.
        /// </summary>
        private int tagMString;

        /// <summary>
        /// Tag for SetDataROID and GetDataROID, from input entries 18 and 19.
        /// </summary>
        private int tagMDataROID;
        /// <summary>
        /// Tag for SetDataObject and GetDataObject, from input entries 20 and 21.
        /// </summary>
        private int tagMDataObject;

        /// <summary>
        /// Tag for SetBulkData and GetBulkData, from input entries 22 and 23, the last pair Init
        /// reads.
        /// </summary>
        private int tagMBulkData;

        /// <summary>
        /// Test Initialization 
        /// </summary>
        public void Init(IDataObject testInput)
        {
            // Looks up the broker by the name shown and keeps it in a field; Execute's
            // CreateInstance call uses it, so this must happen before the data object is created.
            contextBroker = Broker.GetBroker("DICOM");

            // Reads a string array from the test input under the fixed key shown; it must hold at
            // least 24 entries, two per tag, or indexing past the end throws
            // IndexOutOfRangeException partway through and leaves later tags at zero.
            string[] strInputParams = testInput.GetString(
                0x8001000B);
            // A null array stops the test at once with a plain exception; because Execute calls
            // Init outside its try block, this and any parse failure below propagate without the
            // "Test Failed!!" error log.
            if (strInputParams == null)
            {
                throw new System.Exception("Test data input param null!!");
            }
            else
            {
                // Logs the raw entries joined by spaces, so a failing run shows which tag strings
                // it was given.
                TestLog.LogInfo("Input = " + string.Join(" ", strInputParams));
            }

            // Entries are hex text without a prefix; "0x" is prepended and Convert.ToInt32 with
            // base 16 accepts that prefix, throwing FormatException for text that is not hex and
            // OverflowException for more than eight hex digits.
            int tagMByteL0 = Convert.ToInt32(("0x" + strInputParams[0]), 16);
            int tagMByteL1 = Convert.ToInt32(("0x" + strInputParams[1]), 16);
            // The first value of the pair fills the upper half through a 16-bit left shift and the
            // second, masked with Constants.MASK_16LSB, is added below it. Example: entries "0010"
            // and "0020" give 0x10 << 16 = 0x00100000, plus the masked 0x20. Bits of the first
            // value above the sixteenth are shifted out, and a first value of 0x8000 or more lands
            // in the sign bit and makes the int negative.
            tagMByte = (tagMByteL0 << 16) + (tagMByteL1 & Constants.MASK_16LSB);

            int tagMShortL0 = Convert.ToInt32(("0x" + strInputParams[2]), 16);
            int tagMShortL1 = Convert.ToInt32(("0x" + strInputParams[3]), 16);
            // Same packing for the Int16 tag; a bad entry 2 or 3 only affects the short calls,
            // since each tag is built from its own pair.
            tagMShort = (tagMShortL0 << 16) + (tagMShortL1 & Constants.MASK_16LSB);

            int tagMUShortL0 = Convert.ToInt32(("0x" + strInputParams[4]), 16);
            int tagMUShortL1 = Convert.ToInt32(("0x" + strInputParams[5]), 16);
            tagMUShort = (tagMUShortL0 << 16) + (tagMUShortL1 & Constants.MASK_16LSB);

            int tagMLongL0 = Convert.ToInt32(("0x" + strInputParams[6]), 16);
            int tagMLongL1 = Convert.ToInt32(("0x" + strInputParams[7]), 16);
            tagMLong = (tagMLongL0 << 16) + (tagMLongL1 & Constants.MASK_16LSB);

            int tagMULongL0 = Convert.ToInt32(("0x" + strInputParams[8]), 16);
            int tagMULongL1 = Convert.ToInt32(("0x" + strInputParams[9]), 16);
            tagMULong = (tagMULongL0 << 16) + (tagMULongL1 & Constants.MASK_16LSB);

            int tagMHyperL0 = Convert.ToInt32(("0x" + strInputParams[10]), 16);
            int tagMHyperL1 = Convert.ToInt32(("0x" + strInputParams[11]), 16);
            // The Int64 tag is packed into a 32-bit int like all others; only the value arrays
            // passed later differ in element type.
            tagMHyper = (tagMHyperL0 << 16) + (tagMHyperL1 & Constants.MASK_16LSB);

            int tagMFloatL0 = Convert.ToInt32(("0x" + strInputParams[12]), 16);
            int tagMFloatL1 = Convert.ToInt32(("0x" + strInputParams[13]), 16);
            tagMFloat = (tagMFloatL0 << 16) + (tagMFloatL1 & Constants.MASK_16LSB);

            int tagMDoubleL0 = Convert.ToInt32(("0x" + strInputParams[14]), 16);
            int tagMDoubleL1 = Convert.ToInt32(("0x" + strInputParams[15]), 16);
            tagMDouble = (tagMDoubleL0 << 16) + (tagMDoubleL1 & Constants.MASK_16LSB);

            int tagMStringL0 = Convert.ToInt32(("0x" + strInputParams[16]), 16);
            int tagMStringL1 = Convert.ToInt32(("0x" + strInputParams[17]), 16);
            tagMString = (tagMStringL0 << 16) + (tagMStringL1 & Constants.MASK_16LSB);

            int tagMDataROIDL0 = Convert.ToInt32(("0x" + strInputParams[18]), 16);
            int tagMDataROIDL1 = Convert.ToInt32(("0x" + strInputParams[19]), 16);
            tagMDataROID = (tagMDataROIDL0 << 16) + (tagMDataROIDL1 & Constants.MASK_16LSB);

            int tagMDataObjectL0 = Convert.ToInt32(("0x" + strInputParams[20]), 16);
            int tagMDataObjectL1 = Convert.ToInt32(("0x" + strInputParams[21]), 16);
            tagMDataObject = (tagMDataObjectL0 << 16) + (tagMDataObjectL1 & Constants.MASK_16LSB);

            int tagMBulkDataL0 = Convert.ToInt32(("0x" + strInputParams[22]), 16);
            int tagMBulkDataL1 = Convert.ToInt32(("0x" + strInputParams[23]), 16);
            // This last pair sets the minimum input length of 24 entries noted above.
            tagMBulkData = (tagMBulkDataL0 << 16) + (tagMBulkDataL1 & Constants.MASK_16LSB);
        }

        /// <summary>
        /// Test Execution 
        /// </summary>
        [DataObjectTest(TargetXmlFiles=
            new[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" }
        )]
        public void Execute(IDataObject testInput)
        {
            // Init runs before the try, so every tag field and the broker are set before first
            // use, but failures while reading the input skip the error log in the outer catch.
            Init(testInput);

            // Everything from object creation to the final verdict sits inside this try, so any
            // exception, including the closing one raised when a flag is false, is logged as a
            // test failure before it is rethrown.
            try
            {
                TestLog.LogInfo("Starting execution of DOIPMSDOReadWriteAccessSetGetTypeTestCase1...");

                // Create Data  Object
                IDataObject testDataObject;
                try
                {
                    // Creates the object by interface name through the broker and casts it;
                    // nothing initializes it afterwards, and that uninitialized state is what
                    // every following set and get call runs against.
                    testDataObject = (IDataObject)contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException defect)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                    // Wraps the broker failure, keeping the original as the inner exception; it
                    // then reaches the outer handler and fails the test before any set or get
                    // call.
                    throw new System.Exception("BrokerObjectCreationException!!", defect);
                }
                TestLog.LogInfo("DataObject created");

                // Check setXXX and getXXX methods for exception before initialisation of Data Object
                TestLog.LogInfo("Check usage of all set and get methods for valid exception before initialization of Data Object");

                // Check setByte method for exception
                TestLog.LogInfo("Check setByte method for exception");
                // Each set step follows one pattern: a flag starts false, the call is made inside
                // a try, and only a FailException sets the flag to true. Any other exception type
                // is not caught here and goes straight to the outer handler, which skips all
                // remaining calls.
                bool checkEx = false;
                byte[] inputDataByte = new byte[0x00000001];
                // One-element array holding the character code of 'a'; its content is never
                // checked, only whether the call throws FailException.
                inputDataByte[0] = Convert.ToByte('a');
                try
                {
                    // If this call returns normally, checkEx stays false and the miss is reported
                    // only after all 24 calls have run.
                    testDataObject.SetByte((uint)tagMByte, 0, 12, inputDataByte);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setByte method " + exFlow.Message);
                    checkEx = true;
                }

                // Check setShort method for exception
                TestLog.LogInfo("Check setShort method for exception");
                bool checkEx1 = false;
                // The value arrays differ per type but play the same role: the flag depends only
                // on the exception, not on the data passed.
                Int16[] inputDataShort = new Int16[] { 0x0001 };
                try
                {
                    testDataObject.SetInt16((uint)tagMShort, 1, 18, inputDataShort);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setShort method " + exFlow.Message);
                    checkEx1 = true;
                }

                // Check setUnsignedShort method for exception
                TestLog.LogInfo("Check setUnsignedShort method for exception");
                // Left at its default, so the single element is zero.
                UInt16[] inputDataUShort = new UInt16[1];
                bool checkEx2 = false;
                try
                {
                    // A FailException here sets checkEx2; the two numeric arguments differ per
                    // setter and take no part in deciding the flag.
                    testDataObject.SetUInt16((uint)tagMUShort, 3, 24, inputDataUShort);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setUnsignedShort method " + exFlow.Message);
                    checkEx2 = true;
                }

                // Check setLong method for exception
                TestLog.LogInfo("Check setLong method for exception");
                bool checkEx3 = false;
                Int32[] inputDataLong = new Int32[] { 0x00000001 };
                try
                {
                    // Same pattern for the Int32 setter; its outcome is recorded in checkEx3.
                    testDataObject.SetInt32((uint)tagMLong, 5, 16, inputDataLong);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setLong method " + exFlow.Message);
                    checkEx3 = true;
                }

                // Check setUnsignedLong method for exception
                TestLog.LogInfo("Check setUnsignedLong method for exception");
                bool checkEx4 = false;
                // Single default element, zero, like the UInt16 array above.
                UInt32[] inputDataULong = new UInt32[1];
                try
                {
                    testDataObject.SetUInt32((uint)tagMULong, 7, 22, inputDataULong);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setUnsignedLong method " + exFlow.Message);
                    checkEx4 = true;
                }

                // Check setHyper method for exception
                TestLog.LogInfo("Check setHyper method for exception");
                bool checkEx5 = false;
                Int64[] inputDataHyper = new Int64[] { 0x00000001 };
                try
                {
                    // The Int64 setter gets a one-element array holding 1; the outcome is recorded
                    // in checkEx5.
                    testDataObject.SetInt64((uint)tagMHyper, 9, 5, inputDataHyper);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setHyper method " + exFlow.Message);
                    checkEx5 = true;
                }

                // Check setFloat method for exception
                TestLog.LogInfo("Check setFloat method for exception");
                bool checkEx6 = false;
                float[] inputDataFloat = new float[] { 1.1F };
                try
                {
                    // Float and double setters each receive one element of value 1.1; outcomes go
                    // to checkEx6 and checkEx7.
                    testDataObject.SetSingle((uint)tagMFloat, 11, 7, inputDataFloat);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setFloat method " + exFlow.Message);
                    checkEx6 = true;
                }

                // Check setDouble method for exception
                TestLog.LogInfo("Check setDouble method for exception");
                bool checkEx7 = false;
                double[] inputDataDouble = new double[] { 1.1 };
                try
                {
                    testDataObject.SetDouble((uint)tagMDouble, 13, 8, inputDataDouble);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setDouble method " + exFlow.Message);
                    checkEx7 = true;
                }

                // Check setString method for exception
                TestLog.LogInfo("Check setString method for exception");
                bool checkEx8 = false;
                // One three-character string; only the exception type is tested.
                string[] inputDataString = new string[] { "psc" };
                try
                {
                    testDataObject.SetString((uint)tagMString, 15, 3, inputDataString);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setString method " + exFlow.Message);
                    checkEx8 = true;
                }

                // Check setDataROID method for exception
                TestLog.LogInfo("Check setDataROID method for exception");
                bool checkEx9 = false;
                // Five elements, all null, since the array is created without values.
                string[] inputDataROID = new string[5];
                try
                {
                    // The ROID setter receives those nulls; a FailException sets checkEx9, any
                    // other exception ends the run.
                    testDataObject.SetDataROID((uint)tagMDataROID, 17, 21, inputDataROID);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setDataROID method " + exFlow.Message);
                    checkEx9 = true;
                }

                // Check setDataObject method for exception
                TestLog.LogInfo("Check setDataObject method for exception");
                bool checkEx10 = false;
                // Five null references; no data object is created for the contents.
                IDataObject[] inputDataObject = new IDataObject[5];
                try
                {
                    testDataObject.SetDataObject((uint)tagMDataObject, 20, 17, inputDataObject);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setDataObject method " + exFlow.Message);
                    checkEx10 = true;
                }

                // Check setBulkData method for exception
                TestLog.LogInfo("Check setBulkData method for exception");
                bool checkEx11 = false;
                // Five null bulk-data references, passed as the last setter input.
                IBulkData[] inputBulkData = new IBulkData[5];
                try
                {
                    // Last setter call; after this, checkEx through checkEx11 hold the twelve
                    // setter outcomes.
                    testDataObject.SetBulkData((uint)tagMBulkData, 21, 13, inputBulkData);
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, setBulkData method " + exFlow.Message);
                    checkEx11 = true;
                }

                // Check getByte method for exception
                TestLog.LogInfo("Check getByte method for exception");
                // Getter steps use the same flag pattern but add a second catch: a
                // NotPresentException is logged as invalid and leaves the flag false, so the final
                // check fails the test.
                bool checkEx12 = false;
                // The preset array is replaced by the result if the call returns; otherwise it is
                // not read again.
                byte[] outputDataByte = new byte[5];
                try
                {
                    outputDataByte = testDataObject.GetByte((uint)tagMByte);
                    // Only the byte getter turns a null result into NotPresentException, which
                    // lands in the catch below and leaves checkEx12 false.
                    if (outputDataByte == null)
                    {
                        throw (new NotPresentException());
                    }
                    // Reached only when the getter returned a non-null array without throwing, in
                    // which case checkEx12 stays false.
                    int numTest = outputDataByte.Length;
                }
                catch (FailException exFlow)
                {
                    // Unlike the setter logs, the getter logs leave out the exception message.
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getByte method");
                    checkEx12 = true;
                }
                catch (NotPresentException exFlow)
                {
                    // The message is logged with a trailing "!!" to mark it as wrong here; the
                    // flag is left unset.
                    TestLog.LogInfo("Invalid NotPresentException, tagMByte, getByte method, " +
                        exFlow.Message + "!!");
                }

                // Check getShort method for exception
                TestLog.LogInfo("Check getShort method for exception");
                bool checkEx13 = false;
                Int16[] outputDataShort = new Int16[5];
                try
                {
                    outputDataShort = testDataObject.GetInt16((uint)tagMShort);
                    // For this and the later getters a null result is not converted; reading
                    // Length on null throws NullReferenceException, which no inner catch handles,
                    // so the outer handler ends the run.
                    int numTest = outputDataShort.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getShort method");
                    checkEx13 = true;
                }
                catch (NotPresentException exFlow)
                {
                    // A NotPresentException for the short tag is logged as invalid; checkEx13
                    // stays false.
                    TestLog.LogInfo("Invalid NotPresentException, tagMShort, getShort method, " +
                        exFlow.Message + "!!");
                }

                // Check getUnsignedShort method for exception
                TestLog.LogInfo("Check getUnsignedShort method for exception");
                bool checkEx14 = false;
                UInt16[] outputDataUShort = new UInt16[5];
                try
                {
                    // Same getter pattern for unsigned shorts, recorded in checkEx14.
                    outputDataUShort = testDataObject.GetUInt16((uint)tagMUShort);
                    int numTest = outputDataUShort.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getUnsignedShort method");
                    checkEx14 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMUShort, getUnsignedShort method, " +
                        exFlow.Message + "!!");
                }

                // Check getLong method for exception
                TestLog.LogInfo("Check getLong method for exception");
                bool checkEx15 = false;
                Int32[] outputDataLong = new Int32[5];
                try
                {
                    outputDataLong = testDataObject.GetInt32((uint)tagMLong);
                    int numTest = outputDataLong.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getLong method");
                    checkEx15 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMLong, getLong method, " +
                        exFlow.Message + "!!");
                }

                // Check getUnsignedLong method for exception
                TestLog.LogInfo("Check getUnsignedLong method for exception");
                bool checkEx16 = false;
                UInt32[] outputDataULong = new UInt32[5];
                try
                {
                    outputDataULong = testDataObject.GetUInt32((uint)tagMULong);
                    int numTest = outputDataULong.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getUnsignedLong method");
                    checkEx16 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMULong, getUnsignedLong method, " +
                        exFlow.Message + "!!");
                }

                // Check getHyper method for exception
                TestLog.LogInfo("Check getHyper method for exception");
                bool checkEx17 = false;
                Int64[] outputDataHyper = new Int64[5];
                try
                {
                    // The Int64 getter outcome is recorded in checkEx17.
                    outputDataHyper = testDataObject.GetInt64((uint)tagMHyper);
                    int numTest = outputDataHyper.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getHyper method");
                    checkEx17 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMHyper, getHyper method, " +
                        exFlow.Message + "!!");
                }

                // Check getFloat method for exception
                TestLog.LogInfo("Check getFloat method for exception");
                bool checkEx18 = false;
                float[] outputDataFloat = new float[5];
                try
                {
                    outputDataFloat = testDataObject.GetSingle((uint)tagMFloat);
                    int numTest = outputDataFloat.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getFloat method");
                    checkEx18 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMFloat, getFloat method, " +
                        exFlow.Message + "!!");
                }

                // Check getDouble method for exception
                TestLog.LogInfo("Check getDouble method for exception");
                bool checkEx19 = false;
                double[] outputDataDouble = new double[5];
                try
                {
                    outputDataDouble = testDataObject.GetDouble((uint)tagMDouble);
                    int numTest = outputDataDouble.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getDouble method");
                    checkEx19 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDouble, getDouble method, " +
                        exFlow.Message + "!!");
                }

                // Check getString method for exception
                TestLog.LogInfo("Check getString method for exception");
                bool checkEx20 = false;
                string[] outputDataString = new string[5];
                try
                {
                    // String getter outcome recorded in checkEx20.
                    outputDataString = testDataObject.GetString((uint)tagMString);
                    int numTest = outputDataString.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getString method");
                    checkEx20 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMString, getString method, " +
                        exFlow.Message + "!!");
                }

                // Check getDataROID method for exception
                TestLog.LogInfo("Check getDataROID method for exception");
                bool checkEx21 = false;
                string[] outputDataROID = new string[5];
                try
                {
                    // The ROID getter returns a string array like GetString; its outcome goes to
                    // checkEx21.
                    outputDataROID = testDataObject.GetDataROID((uint)tagMDataROID);
                    int numTest = outputDataROID.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getDataROID method");
                    checkEx21 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDataROID, getDataROID method, " +
                        exFlow.Message + "!!");
                }

                // Check getDataObject method for exception
                TestLog.LogInfo("Check getDataObject method for exception");
                bool checkEx22 = false;
                IDataObject[] outputDataObject = new IDataObject[5];
                try
                {
                    // The data object getter outcome is recorded in checkEx22.
                    outputDataObject = testDataObject.GetDataObject((uint)tagMDataObject);
                    int numTest = outputDataObject.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getDataObject method");
                    checkEx22 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDataObject, getDataObject method, " +
                        exFlow.Message + "!!");
                }

                // Check getBulkData method for exception
                TestLog.LogInfo("Check getBulkData method for exception");
                bool checkEx23 = false;
                IBulkData[] outputBulkData = new IBulkData[5];
                try
                {
                    // Last of the 24 calls; checkEx12 through checkEx23 now hold the twelve getter
                    // outcomes.
                    outputBulkData = testDataObject.GetBulkData((uint)tagMBulkData);
                    int numTest = outputBulkData.Length;
                }
                catch (FailException exFlow)
                {
                    TestLog.LogInfo("Valid FailException, data object not yet " +
                        "initialised, getBulkData method");
                    checkEx23 = true;
                }
                catch (NotPresentException exFlow)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMBulkData, getBulkData method, " +
                        exFlow.Message + "!!");
                }

                // The per-flag logs run before the combined check so that every call that did not
                // throw FailException is listed, not only the first one found.
                if (!checkEx)
                {
                    TestLog.LogInfo("Valid FailException not got for setByte method!!");
                }
                if (!checkEx1)
                {
                    TestLog.LogInfo("Valid FailException not got for setShort method!!");
                }
                if (!checkEx2)
                {
                    TestLog.LogInfo("Valid FailException not got for setUnsignedShort method!!");
                }
                if (!checkEx3)
                {
                    TestLog.LogInfo("Valid FailException not got for setLong method!!");
                }
                if (!checkEx4)
                {
                    TestLog.LogInfo("Valid FailException not got for setUnsignedLong method!!");
                }
                if (!checkEx5)
                {
                    TestLog.LogInfo("Valid FailException not got for setHyper method!!");
                }
                if (!checkEx6)
                {
                    TestLog.LogInfo("Valid FailException not got for setFloat method!!");
                }
                if (!checkEx7)
                {
                    TestLog.LogInfo("Valid FailException not got for setDouble method!!");
                }
                if (!checkEx8)
                {
                    TestLog.LogInfo("Valid FailException not got for setString method!!");
                }
                if (!checkEx9)
                {
                    TestLog.LogInfo("Valid FailException not got for setDataROID method!!");
                }
                if (!checkEx10)
                {
                    TestLog.LogInfo("Valid FailException not got for setDataObject method!!");
                }
                if (!checkEx11)
                {
                    TestLog.LogInfo("Valid FailException not got for setBulkData method!!");
                }
                // From here the same reports cover the getter flags, checkEx12 to checkEx23.
                if (!checkEx12)
                {
                    TestLog.LogInfo("Valid FailException not got for getByte method!!");
                }
                if (!checkEx13)
                {
                    TestLog.LogInfo("Valid FailException not got for getShort method!!");
                }
                if (!checkEx14)
                {
                    TestLog.LogInfo("Valid FailException not got for getUnsignedShort method!!");
                }
                if (!checkEx15)
                {
                    TestLog.LogInfo("Valid FailException not got for getLong method!!");
                }
                if (!checkEx16)
                {
                    TestLog.LogInfo("Valid FailException not got for getUnsignedLong method!!");
                }
                if (!checkEx17)
                {
                    TestLog.LogInfo("Valid FailException not got for getHyper method!!");
                }
                if (!checkEx18)
                {
                    TestLog.LogInfo("Valid FailException not got for getFloat method!!");
                }
                if (!checkEx19)
                {
                    TestLog.LogInfo("Valid FailException not got for getDouble method!!");
                }
                if (!checkEx20)
                {
                    TestLog.LogInfo("Valid FailException not got for getString method!!");
                }
                if (!checkEx21)
                {
                    TestLog.LogInfo("Valid FailException not got for getDataROID method!!");
                }
                if (!checkEx22)
                {
                    TestLog.LogInfo("Valid FailException not got for getDataObject method!!");
                }
                if (!checkEx23)
                {
                    TestLog.LogInfo("Valid FailException not got for getBulkData method!!");
                }

                // The non-short-circuit | operator evaluates all 24 negated flags; with plain
                // bools the result equals ||, true when at least one flag is false. Example: if
                // only GetBulkData returned normally, checkEx23 is false and the whole expression
                // is true.
                if (!checkEx |
                    !checkEx1 |
                    !checkEx2 |
                    !checkEx3 |
                    !checkEx4 |
                    !checkEx5 |
                    !checkEx6 |
                    !checkEx7 |
                    !checkEx8 |
                    !checkEx9 |
                    !checkEx10 |
                    !checkEx11 |
                    !checkEx12 |
                    !checkEx13 |
                    !checkEx14 |
                    !checkEx15 |
                    !checkEx16 |
                    !checkEx17 |
                    !checkEx18 |
                    !checkEx19 |
                    !checkEx20 |
                    !checkEx21 |
                    !checkEx22 |
                    !checkEx23
                    )
                {
                    // This plain exception is raised inside the outer try, so it also passes
                    // through the handler below and receives the error log.
                    throw new System.Exception("Valid FailException not got!!");
                }
            }
            catch (System.Exception exFlow)
            {
                // The failure is logged as an error, while all other messages use LogInfo.
                TestLog.LogError("Test Failed!!");
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // caller sees the real cause: the wrapped broker failure, the missing
                // FailException, or any unexpected exception from a set or get call.
                throw;
            }
        }
    }
}
