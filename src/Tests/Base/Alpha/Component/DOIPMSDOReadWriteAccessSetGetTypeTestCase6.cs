/*
 * Runs one data-driven round trip against a broker-created IDataObject. A single value of a chosen
 * kind (integer, floating point, string, data ROID, nested data object or bulk data) is written
 * under one attribute tag and read back. The test fails unless the first value read matches the
 * value written and exactly one value comes back. Init reads a string array from the test input
 * and stores the dictionary bundle name, object type name, type selector and tag in fields.
 * Execute then builds a dictionary, creates and initializes the data object, loads its mandatory
 * attributes, looks up the tag and dispatches on the type selector. Failures caught at each step
 * are logged, wrapped in a plain Exception and rethrown, and CleanUp drops the object, dictionary
 * and input references after each test.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// The private fields carry state from Init into Execute, so Init has to run before anything in
    /// Execute reads them. After CleanUp, dO, dD and inputDataVector are null. contextBroker, the
    /// two name fields, type1 and tagM keep their last values until the next Init overwrites them.
    /// </summary>
    [TestFixture]
    public class DOIPMSDOReadWriteAccessSetGetTypeTestCase6 : CompSubtest
    {
        /// <summary>
        /// Handler for Broker
        /// </summary>
        private Zentevik.EvvaVex.Public.Interfaces.Miscellaneous.IBroker contextBroker;
        /// <summary>
        /// Name of DataObject Property to be tested
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Name of DataObject Type
        /// </summary>
        private string dOType;
        /// <summary>
        /// Type of field to create and query
        /// </summary>
        private int type1;
        /// <summary>
        /// Tag To Access
        /// </summary>
        private int tagM;			//accessKeyword
        /// <summary>
        /// Handler for DataObject
        /// </summary>
        private IDataObject dO;				// IDataObject object
        /// <summary>
        /// Handler for Dictionary
        /// </summary>
        private IDataDictionary dD;				// IDataDictionary object
        /// <summary>
        /// Handler for InputDataVector
        /// </summary>	
        private string[] inputDataVector;

        /// <summary>
        /// Test Case Initialization: reads input parameters
        /// and initializes the test case.
        /// </summary>
        /// <param name="testInput">
        /// Input Parameters:	0: DataObjectProperty{Data Dictonary Bundle}
        /// 					1: DOType{Object Type name}
        /// 					2: /Type of Tag to Set{int}
        /// 					3: /VR{2 bytes Hex}
        /// 					4: /VM{2 bytes Hex}
        /// 					(5: Value)
        /// </param>
        public void Init (IDataObject testInput)
        {
            //get broker
            contextBroker = Broker.GetBroker("DICOM");

            // Read input parameters
            inputDataVector = testInput.GetString(0x8001000Bu);

            // A null input array stops the case here. Init runs before the outer try in Execute,
            // so this exception reaches the caller without the "Test Failed!!" error entry. The
            // same is true of a FormatException or OverflowException from the int.Parse and
            // Convert.ToInt32 calls below, and of an IndexOutOfRangeException when the array has
            // fewer than five entries.
            if (inputDataVector == null)
                throw new Exception("Test data input param null!!");

            // Log input parameters
            TestLog.LogInfo( "Input = " + string.Join(" ", inputDataVector));

            //[0] dataDict
            dataObjectProperty = inputDataVector[0];

            // [1]Data Object Type 
            dOType = inputDataVector[1];

            //[2] Type of the value to be initialized
            type1 = int.Parse(inputDataVector[2]);

            //[3] Group of the tag
            Int32 group = Convert.ToInt32("0x" + inputDataVector[3], 16);

            //[4] Element of the tag
            Int32 element = Convert.ToInt32("0x" + inputDataVector[4], 16);

            // Tag to be accessed
            tagM = (group << 16) + (element & Constants.MASK_16LSB);
        }

        /// <summary>
        /// Tests whether:
        /// Can set properties of DataObject and query them.	
        /// 
        /// The test will pass if:
        /// a value of the given type is set and read from DataObject without exceptions, and in correct order
        /// </summary>
        /// <param name="testInput">
        /// IDataObject:	0: DataObjectProperty{Data Dictonary Bundle}
        /// 				1: Data Object Type
        /// 				2: /Type of value to create{int}
        /// 				3: /VR{2 bytes Hex}
        /// 				4: /VM{2 bytes Hex}
        /// 				5: Value
        /// </param>
        [DataObjectTest(TargetXmlFiles =
			new string[] {
				"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
				"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"
			})]
        public void Execute(IDataObject testInput)
        {
            // Init must come first because every later step reads the fields it fills. The tag is
            // the group shifted into the upper 16 bits plus the element masked by
            // Constants.MASK_16LSB. Convert.ToInt32 with base 16 accepts the prepended "0x". For
            // group "0010" and element "0020" it yields 16 and 32, so tagM is 0x00100020, or
            // 1048608, when the mask keeps the element's low bits. A group of 0x8000 or more sets
            // the sign bit, which makes tagM negative.
            Init (testInput);

            // Everything after Init runs inside this try, so any exception, whether wrapped by a
            // step below or raised directly by a Parse call or a failed cast, gets the error-level
            // failure entry before it propagates to the test framework.
            try
            {
                // Init has already logged the full input line, so the log for each case shows the
                // parameters first and then this start marker.
                TestLog.LogInfo("Starting execution of DOIPMSDOReadWriteAccessSetGetTypeTestCase6...");

                // [0] Create Dictionary
                try
                {
                    // The dictionary is built through the broker from the bundle name in input
                    // entry 0. The resulting dD is used to initialize dO and, for type 10, to
                    // build the nested object that gets written.
                    dD = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException e)
                {
                    // InitializationException is the only exception this step turns into a named
                    // failure. The message keeps the bundle name so the failing input row can be
                    // found in the log, and the caught exception is kept as the inner exception.
                    string logMsg = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + e.Message;
                    TestLog.LogInfo(logMsg);
                    throw new Exception(logMsg, e);
                }

                //[1]Create the DataObject object
                try
                {
                    // The broker creates the object by interface name and the explicit cast
                    // expects an IDataObject. An instance of another type would raise
                    // InvalidCastException, which this step does not catch, so it goes straight to
                    // the outer handler.
                    dO = (IDataObject)contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    // Neither this log entry nor the wrapping exception repeats the broker's
                    // message. That text is reachable only through the inner exception.
                    TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                // This entry appears only when creation succeeded, so a log ending at the previous
                // entry points to the broker call.
                TestLog.LogInfo("DataObject object created");

                //[2]Initialize the DataObject object
                try
                {
                    (dO as IPkgDataObject).Init(dOType, dD);
                }
                catch (FailException e)
                {
                    // Initialization binds the new object to the object type name from entry 1 and
                    // to dD through IPkgDataObject. A FailException is rethrown with its own
                    // message plus the "!!" marker that ends most failure texts in this test.
                    TestLog.LogInfo("FailException in init method " + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                // From here on dO is initialized and can receive the mandatory attributes and the
                // tag lookup.
                TestLog.LogInfo("DataObject initialized");

                //[3]Load mandatory attributes for each Data Object Type
                if (CompSubtest.LoadMandatoryAttributes(dO, dD) == false)
                {
                    // LoadMandatoryAttributes reports trouble by returning false rather than by
                    // throwing, so its result is tested explicitly. The tag lookup below runs only
                    // after it returns true.
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }			

                //[6]Get dataAttribute
                IDataAttribute dA = null;

                // This try gives a null result from GetAttribute and a thrown NotPresentException
                // the same outcome, with one log format for both.
                try
                {
                    // tagM passes through an unchecked cast to UInt32 here and in every setter and
                    // getter call below. A negative tagM therefore keeps its bit pattern: group
                    // 0x8001 gives -2147418112 as an int and 0x80010000 after the cast.
                    dA = dO.GetAttribute((UInt32)tagM);
                    if(dA == null)
                    {
                        // Throwing here sends a null attribute into the catch just below, instead
                        // of letting the representation reads further down fail with
                        // NullReferenceException.
                        throw new NotPresentException();
                    }
                }
                catch (NotPresentException e)
                {
                    // The tag must already exist as an attribute of the initialized object,
                    // because the representation values passed to the setter are read from it.
                    // Without the attribute the case ends here.
                    TestLog.LogInfo("Invalid NotPresentException, " + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                //[7]Get DORLELIO and Dicom protection flags
                int dataAttributeSecurityPMSW = dA.DORLELIORepresentation;
                // The two representation values come from the existing attribute. They are passed
                // unchanged as the second and third arguments of whichever setter the type
                // selector picks, so the write reuses the values the attribute already carries and
                // only the value array is new.
                int dataAttributeSecurityDicomW = dA.DICOMRepresentation;

                //[8]Number of values expected
                int n = 1;

                //[9]number of values initialised
                int noVals = 0;	//the number of values placed into the value array

                //[10]Initialise data set for writing
                byte[] dataAttributeValuesByteW = null;
                // There is one write array per supported kind. Only the array for the selected
                // type1 is allocated, and each case fills exactly one element, which matches the
                // expected count n of 1.
                short[] dataAttributeValuesShortW = null;
                System.UInt16[] dataAttributeValuesUnsignedShortW = null;
                System.Int32[] dataAttributeValuesLongW = null;
                uint[] dataAttributeValuesUnsignedLongW = null;
                Int64[] dataAttributeValuesHyperW = null;
                float[] dataAttributeValuesFloatW = null;
                double[] dataAttributeValuesDoubleW = null;
                string[] dataAttributeValuesStringW = null;
                string[] dataAttributeValuesDataRoidW = null;
                IDataObject[] dataAttributeValuesDataObjectW = null;
                IBulkData[] dataAttributeValuesBulkDataW = null;
			
                //[11]Initialise data set for reading
                byte[] dataAttributeValuesByteR = null;
                // Each case replaces its read array with the array the getter returns. That
                // array's Length becomes noVals, which is then compared with n; n is 1 because
                // every case writes a single value.
                short[] dataAttributeValuesShortR = null;
                System.UInt16[] dataAttributeValuesUnsignedShortR = null;
                int[] dataAttributeValuesLongR = null;
                uint[] dataAttributeValuesUnsignedLongR = null;
                Int64[] dataAttributeValuesHyperR = null;
                float[] dataAttributeValuesFloatR = null;
                double[] dataAttributeValuesDoubleR = null;
                string[] dataAttributeValuesStringR = null;
                string[] dataAttributeValuesDataRoidR = null;
                IDataObject[] dataAttributeValuesDataObjectR = null;
                IBulkData[] dataAttributeValuesBulkDataR = null;

                // Each failure path builds its text here once and uses it for both the info log
                // entry and the thrown exception, so the logged reason and the exception message
                // match.
                string errorMessage;

                // type1 selects the kind: 0 byte, 1 short, 2 ushort, 3 int, 4 uint, 5 long, 6
                // float, 7 double, 8 string, 9 data ROID, 10 nested data object, 11 bulk data. Any
                // other number matches no case, so the method returns without writing or reading.
                // Each case reads entry 5, which is an IndexOutOfRangeException when the input has
                // only five entries.
                switch(type1) 
                {
                    // Byte case. Entry 5 is parsed as decimal text and must lie between 0 and 255.
                    // For example, "256" or "-1" makes byte.Parse throw OverflowException, which
                    // bypasses the local handlers and reaches only the outer catch.
                    case 0:	//byte
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesByteW = new byte[noValsToWrite];
                        //need to cast due to CTS/CLS differences

                        sbyte sByte = (sbyte)byte.Parse(inputDataVector[5]);
                        // In the default unchecked context the sbyte round trip leaves the bits
                        // unchanged. "200" parses to 200, becomes sbyte -56 and converts back to
                        // byte 200, so the written byte equals the parsed number.
                        dataAttributeValuesByteW[0]				= (byte)(sByte);

                        // [0] setByte method
                        try
                        {
                            // The write stores a one-element array under tagM with the two
                            // representation values. A FailException means the object refused the
                            // write, and the case fails with the setter named in the message.
                            dO.SetByte((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesByteW);
                        }
                        catch (FailException e)
                        {
                            // The setter failure text names the method so that a set failure and a
                            // get failure can be told apart in the log.
                            errorMessage = "Invalid FailException, setByte method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setByte executed");
					
                        //[2]Set up the array for correct size
                        dataAttributeValuesByteR = new byte [5];

                        //[3]Read
                        try
                        {
                            // The array returned by GetByte becomes the read array. If the getter
                            // returned null, reading Length on the next line would throw
                            // NullReferenceException, and only the outer catch would handle it.
                            dataAttributeValuesByteR = dO.GetByte((UInt32)tagM);
                            // noVals is taken from the returned array, so the count check below
                            // tests how many values the getter produced, not how many were
                            // written.
                            noVals = dataAttributeValuesByteR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getByte method " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            // NotPresentException on the read is handled apart from FailException,
                            // so the log shows which of the two the getter raised.
                            errorMessage = "Invalid NotPresentException, tagM, getByte method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getByte executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesByteR[0] != dataAttributeValuesByteW[0])
                        {
                            // Only element 0 is compared, and this check runs before the count
                            // check. An empty result array therefore throws
                            // IndexOutOfRangeException when it is indexed and fails through the
                            // outer catch without reaching the count message.
                            errorMessage = "byte value read is not equal to byte value written, setgetByte methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("byte value read is equal to byte value written");
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            // The count check rejects a result that carries extra values. A
                            // two-element array whose first byte matches still fails here because
                            // noVals is 2 while n is 1.
                            errorMessage = "number of bytes read is not equal to number of bytes written, setgetByte methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Short case, using SetInt16 and GetInt16 in the same sequence as the byte
                    // case. Entry 5 must lie between -32768 and 32767. For example, "-5" writes
                    // {-5}, and the checks expect exactly {-5} back.
                    case 1:	//short
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesShortW = new short[noValsToWrite];
                        // With its default integer style, short.Parse accepts surrounding
                        // whitespace and a leading sign but no group separators, so "1,000" throws
                        // FormatException before anything is written.
                        short s = short.Parse(inputDataVector[5]);
                        dataAttributeValuesShortW[0]			= s;

                        // [0] setShort method
                        try
                        {
                            // SetInt16 takes the same tag and representation arguments as every
                            // other setter in the switch; only the array's element type differs
                            // between cases.
                            dO.SetInt16((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesShortW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setShort method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setShort executed");

                        //[3]Read
                        try
                        {
                            // As in the byte case, the returned array replaces the local one, and
                            // its Length is read right after.
                            dataAttributeValuesShortR = dO.GetInt16((UInt32)tagM);
                            noVals = dataAttributeValuesShortR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getShort method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            // This message names the getter and says the value was not present,
                            // keeping it separate from the FailException text above it.
                            errorMessage = "Invalid NotPresentException, tagM, getShort method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getShort executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesShortR[0] != dataAttributeValuesShortW[0])
                        {
                            // The two shorts are compared with != after both are promoted to int,
                            // which does not change their values, so a signed value such as -5
                            // compares correctly.
                            errorMessage = "short value read is not equal to short value written, setgetShort methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("short value read is equal to short value written");
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of short values read is not equal to number of short values written, setgetByte methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Unsigned 16-bit case. Entry 5 must be between 0 and 65535, and both "-1" and
                    // "65536" make ushort.Parse throw OverflowException before any write takes
                    // place.
                    case 2:	//unsigned short
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesUnsignedShortW = new System.UInt16[noValsToWrite];
                        // The parsed ushort is stored directly; no sign reinterpretation is needed
                        // here, unlike in the byte case.
                        ushort uS = ushort.Parse(inputDataVector[5]);
                        dataAttributeValuesUnsignedShortW[0]	= uS;

                        // [0] setUnsignedShort method
                        try
                        {
                            // SetUInt16 receives the one-element array. A rejected write surfaces
                            // as FailException and is rethrown with the setter named.
                            dO.SetUInt16((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesUnsignedShortW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setUnsignedShort method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setUnsignedShort executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesUnsignedShortR = new System.UInt16[5];

                        //[3]Read
                        try
                        {
                            // GetUInt16 supplies the read array, and its length becomes noVals for
                            // the count check.
                            dataAttributeValuesUnsignedShortR = dO.GetUInt16((UInt32)tagM);
                            noVals = dataAttributeValuesUnsignedShortR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getUnsignedShort method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getUnsignedShort method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getUnsignedShort executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesUnsignedShortR[0] != dataAttributeValuesUnsignedShortW[0])
                        {
                            // The comparison is between two ushort values. For example, writing
                            // 65535 passes only if 65535 comes back as the first element.
                            errorMessage = "ushort value read is not equal to ushort value written, setgetUnsignedShort methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("ushort value read is equal to ushort value written");
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            // As in every case, the count check follows the value check, so a
                            // result that matches in its first value but has a wrong length fails
                            // here.
                            errorMessage = "number of ushort values read is not equal to number of ushort values written, setgetUnsignedShort methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // This case uses 32-bit int throughout, through SetInt32 and GetInt32, despite
                    // the "long" wording in the labels and log texts. Entry 5 must lie between
                    // -2147483648 and 2147483647.
                    case 3: //int, long is 32-bit
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesLongW = new int[noValsToWrite];
                        // For example, "123456" parses to 123456 and is written as {123456}. The
                        // check then expects GetInt32 to return exactly {123456}.
                        int l = int.Parse(inputDataVector[5]);
                        dataAttributeValuesLongW[0] = l;

                        // [0] setLong method
                        try
                        {
                            // The int array goes out with the tag and representation values taken
                            // from the attribute before the switch.
                            dO.SetInt32((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesLongW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setLong method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setLong executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesLongR = new int[5];

                        //[3]Read
                        try
                        {
                            // The result of GetInt32 replaces the local array, and noVals records
                            // its length.
                            dataAttributeValuesLongR = dO.GetInt32((UInt32)tagM);
                            noVals = dataAttributeValuesLongR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getLong method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getLong method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getLong executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesLongR[0] != dataAttributeValuesLongW[0])
                        {
                            errorMessage = "int value read is not equal to int value written, setgetLong methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        // errorMessage also carries this success text, but every failure path
                        // assigns new text before throwing, so this message never ends up in an
                        // exception.
                        errorMessage = "int value read is equal to int value written, setgetLong methods";
                        TestLog.LogInfo(errorMessage);
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of int values read is not equal to number of int values written, setgetLong methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Unsigned 32-bit case using SetUInt32 and GetUInt32. Entry 5 must lie between
                    // 0 and 4294967295; the upper end is accepted by uint.Parse even though it
                    // exceeds the int range used for tagM.
                    case 4: //unsigned int, unsigned long is 32-bit
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesUnsignedLongW = new uint[noValsToWrite];
                        // uint.Parse throws OverflowException for "-1" or "4294967296", and that
                        // exception reaches only the outer catch.
                        uint uL = uint.Parse(inputDataVector[5]);
                        dataAttributeValuesUnsignedLongW[0] = uL;
		
                        // [0] setUnsignedLong method
                        try
                        {
                            // The write mirrors the other cases: one element, the tag and the two
                            // representation values.
                            dO.SetUInt32((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesUnsignedLongW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setUnsignedLong method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setUnsignedLong executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesUnsignedLongR = new uint[5];

                        //[3]Read
                        try
                        {
                            // GetUInt32 supplies the read array, and its Length feeds the count
                            // check.
                            dataAttributeValuesUnsignedLongR = dO.GetUInt32((UInt32)tagM);
                            noVals = dataAttributeValuesUnsignedLongR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getUnsignedLong method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getUnsignedLong method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getUnsignedLong executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesUnsignedLongR[0] != dataAttributeValuesUnsignedLongW[0])
                        {
                            errorMessage = "int value read is not equal to int value written, setgetUnsignedLong methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        errorMessage = "int value read is equal to int value written, setgetUnsignedLong methods";
                        TestLog.LogInfo(errorMessage);
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of int values read is not equal to number of int values written, setgetUnsignedLong methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // 64-bit case using SetInt64 and GetInt64. Entry 5 may span the full long
                    // range, for example "-9223372036854775808".
                    case 5: //Int64, hyper is 64-bit
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesHyperW = new Int64[noValsToWrite];
                        // long.Parse with its default integer style rejects decimals such as "1.5"
                        // with a FormatException.
                        long h = long.Parse(inputDataVector[5]);
                        dataAttributeValuesHyperW[0]			= h;

                        // [0] setHyper method
                        try
                        {
                            // The one-element long array is written under tagM.
                            dO.SetInt64((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesHyperW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setHyper method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setHyper executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesHyperR = new Int64[5];

                        //[3]Read
                        try
                        {
                            // The array from GetInt64 becomes the read array, and noVals is its
                            // length.
                            dataAttributeValuesHyperR = dO.GetInt64((UInt32)tagM);
                            noVals = dataAttributeValuesHyperR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getHyper method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getHyper method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getHyper executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesHyperR[0] != dataAttributeValuesHyperW[0])
                        {
                            // The compare uses exact 64-bit equality, so every bit of the value
                            // has to survive the round trip.
                            errorMessage = "long value read is not equal to long value written, setgetHyper methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        errorMessage = "long value read is equal to long value written, setgetHyper methods";
                        TestLog.LogInfo(errorMessage);
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of long values read is not equal to number of long values written, setgetHyper methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Single-precision case. float.Parse uses the current culture, so "1.5" is
                    // read as one and a half only where "." is the decimal separator. The exact !=
                    // check passes for any value stored and returned unchanged, but "NaN" as input
                    // fails because NaN never equals itself.
                    case 6:	//float
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesFloatW = new float[noValsToWrite];
                        // Rounding to single precision already happens in float.Parse. "0.1"
                        // becomes the nearest float, about 0.100000001, and the read value is
                        // compared against that rounded number, not against the text.
                        float f = (float)float.Parse(inputDataVector[5]);
                        dataAttributeValuesFloatW[0]			= f;

                        // [0] setFloat method
                        try
                        {
                            // SetSingle receives the rounded float, so the object is asked to
                            // store exactly what will later be compared.
                            dO.SetSingle((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesFloatW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setFloat method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setFloat executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesFloatR = new float[5];

                        //[3]Read
                        try
                        {
                            // GetSingle supplies the read array, and its length becomes noVals.
                            dataAttributeValuesFloatR = dO.GetSingle((UInt32)tagM);
                            noVals = dataAttributeValuesFloatR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getFloat method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getFloat method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getFloat executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesFloatR[0] != dataAttributeValuesFloatW[0])
                        {
                            // A change in the last bit of the float, such as a pass through double
                            // and back that does not reproduce the same value, fails this check,
                            // because no tolerance is applied.
                            errorMessage = "float value read is not equal to float value written, setgetFloat methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        errorMessage = "float value read is equal to float value written, setgetFloat methods";
                        TestLog.LogInfo(errorMessage);
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of float values read is not equal to number of float values written, setgetFloat methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Double-precision case with the same culture-dependent parsing and exact
                    // comparison as the float case. "NaN" fails the value check here too, while
                    // "1E308" parses and is expected back unchanged.
                    case 7:	//double is 64-bit
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesDoubleW = new double[noValsToWrite];
                        // double.Parse rounds entry 5 to the nearest double before writing, so the
                        // comparison is against that rounded value.
                        double d = double.Parse(inputDataVector[5]);
                        dataAttributeValuesDoubleW[0] = d;

                        // [0] setDouble method
                        try
                        {
                            // SetDouble writes the one-element array under tagM.
                            dO.SetDouble((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesDoubleW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setDouble method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setDouble executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesDoubleR = new double[5];

                        //[3]Read
                        try
                        {
                            // The array returned by GetDouble replaces the local one, and its
                            // Length is taken right after.
                            dataAttributeValuesDoubleR = dO.GetDouble((UInt32)tagM);
                            noVals = dataAttributeValuesDoubleR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getDouble method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getDouble method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getDouble executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesDoubleR[0] != dataAttributeValuesDoubleW[0])
                        {
                            // The compare uses exact equality on the two doubles with no
                            // tolerance.
                            errorMessage = "double value read is not equal to double value written, setgetDouble methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        errorMessage = "double value read is equal to double value written, setgetDouble methods";
                        TestLog.LogInfo(errorMessage);
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of double values read is not equal to number of double values written, setgetDouble methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // String case. Entry 5 is written as-is with no parsing, so no format or
                    // overflow errors can come from the input in this case.
                    case 8:	//string
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesStringW = new string[noValsToWrite];
                        // The string is taken verbatim from the input array, including any
                        // surrounding whitespace.
                        string str = inputDataVector[5];
                        dataAttributeValuesStringW[0]			= str;

                        // [0] setString method
                        try
                        {
                            // SetString writes the one-element string array with the same tag and
                            // representation arguments as the numeric cases.
                            dO.SetString((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesStringW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setString method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setString executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesStringR = new string[5];

                        //[3]Read
                        try
                        {
                            // GetString supplies the read array, and its length becomes noVals.
                            dataAttributeValuesStringR = dO.GetString((UInt32)tagM);
                            noVals = dataAttributeValuesStringR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getString method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getString method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getString executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesStringR [0].Equals(dataAttributeValuesStringW[0]))
                        {
                            // String.Equals on strings is ordinal and case-sensitive, so "abc"
                            // read back as "ABC" or with added padding fails. A null element 0 in
                            // the read array makes the Equals call itself throw
                            // NullReferenceException.
                            errorMessage = "string value read is equal to string value written, setgetString methods";
                            TestLog.LogInfo(errorMessage);
                        }
                        else
                        {
                            // The failure branch sits in the else, the reverse of the numeric
                            // cases, but it still throws before the count check.
                            errorMessage = "string value read is not equal to string value written, setgetString methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            // A matching first string followed by more elements still fails here
                            // because noVals exceeds n.
                            errorMessage = "number of string values read is not equal to number of string values written, setgetString methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Data ROID case. The value travels as a string, as in case 8, but through
                    // SetDataROID and GetDataROID, and it uses the same ordinal string comparison.
                    case 9:	//dataroid
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesDataRoidW = new string[noValsToWrite];
                        // The ROID text is taken from entry 5 without any validation before it is
                        // written.
                        string dr = inputDataVector[5];
                        dataAttributeValuesDataRoidW[0]		= dr;

                        // [0] setDataROID method
                        try
                        {
                            // SetDataROID writes the one-element string array under tagM.
                            dO.SetDataROID((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesDataRoidW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setDataROID method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setDataROID executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesDataRoidR = new string[5];

                        //[3]Read
                        try
                        {
                            // GetDataROID supplies the read array, and its Length becomes noVals.
                            dataAttributeValuesDataRoidR = dO.GetDataROID((UInt32)tagM);
                            noVals = dataAttributeValuesDataRoidR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getDataROID method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getDataROID method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getDataROID executed");

                        //[4]Check values
                        //the read and write values must match
                        if(dataAttributeValuesDataRoidR[0].Equals(dataAttributeValuesDataRoidW[0]))
                        {
                            // Equality here means the same characters in the same case, because
                            // string.Equals is ordinal.
                            errorMessage = "dataROID value read is equal to dataROID value written, setgetDataROID methods";
                            TestLog.LogInfo(errorMessage);
                        }
                        else
                        {
                            errorMessage = "dataROID value read is not equal to dataROID value written, setgetDataROID methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            errorMessage = "number of dataROID values read is not equal to number of dataROID values written, setgetDataROID methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Nested object case. Entry 5 is text that DataObjectHelper.CreateDataObject
                    // turns into an IDataObject using the same dictionary dD. Whether read and
                    // written values match is whatever DataObjectHelper.CompareDataObjects
                    // reports, not reference identity of the two array elements.
                    case 10:
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesDataObjectW = new IDataObject[noValsToWrite];
                        // The input text is passed through unchanged, and its interpretation is
                        // left to DataObjectHelper.
                        string dataObject				= inputDataVector[5];
                        dataAttributeValuesDataObjectW[0] = DataObjectHelper.CreateDataObject(dataObject, dD);

                        // A null result from the helper stops the case before SetDataObject is
                        // called, so the setter never receives an array holding null.
                        if(dataAttributeValuesDataObjectW[0] == null)
                        {
                            errorMessage = "dataObjectValuesW[0] is equal to null!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }

                        // [0] setDataObject method
                        try
                        {
                            // SetDataObject stores the nested object under tagM with the
                            // attribute's representation values.
                            dO.SetDataObject((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesDataObjectW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setDataObject method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setDataObject executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesDataObjectR = new IDataObject[5];;

                        //[3]Read
                        try
                        {
                            // GetDataObject supplies the read array, and noVals records its
                            // length.
                            dataAttributeValuesDataObjectR = dO.GetDataObject((UInt32)tagM);
                            noVals = dataAttributeValuesDataObjectR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getDataObject method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getDataObject method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getDataObject executed");

                        //[4]Check values
                        //the read and write values must match
                        if(DataObjectHelper.CompareDataObjects(dataAttributeValuesDataObjectW [0], dataAttributeValuesDataObjectR[0]))
                        {
                            // This branch is reached only when CompareDataObjects returns true for
                            // the written object and the first object read.
                            errorMessage = "dataObject value read is equal to dataObject value written, setgetDataObject methods";
                            TestLog.LogInfo(errorMessage);
                        }
                        else
                        {
                            errorMessage = "dataObject value read is not equal to dataObject value written, setgetDataObject methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            // The count check applies to nested objects as well: a single expected
                            // object must come back as a one-element array.
                            errorMessage = "number of dataObject values read is not equal  to number of dataObject values written, setgetDataObject methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                    // Bulk data case. Entry 5 is text that BulkDataHelper.CreateBulkData turns
                    // into an IBulkData without using the dictionary, and
                    // BulkDataHelper.CompareBulkData decides whether the written and read values
                    // match.
                    case 11: //bulk data
                    {
                        //[0]No. of values to write
                        int noValsToWrite = 1;

                        //[1]Initialise values to write
                        dataAttributeValuesBulkDataW = new IBulkData[noValsToWrite];
                        string bulkData					= inputDataVector[5];
                        // Only the input text reaches the helper. Unlike case 10, dD plays no part
                        // in building the value.
                        dataAttributeValuesBulkDataW[0] = BulkDataHelper.CreateBulkData(bulkData);

                        // A null bulk value stops the case before SetBulkData is called, with its
                        // own message.
                        if(dataAttributeValuesBulkDataW[0] == null)
                        {
                            errorMessage = "bulkDataValuesW[0] is equal to null!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }

                        // [0] setBulkData method
                        try
                        {
                            // SetBulkData writes the one-element bulk array under tagM.
                            dO.SetBulkData((UInt32)tagM, dataAttributeSecurityPMSW, dataAttributeSecurityDicomW, dataAttributeValuesBulkDataW);
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, setBulkData method, " + e.Message;
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("setBulkData executed");

                        //[2]Set up the array for correct size
                        dataAttributeValuesBulkDataR = new IBulkData[5];

                        //[3]Read
                        try
                        {
                            // GetBulkData supplies the read array, and its Length becomes noVals.
                            dataAttributeValuesBulkDataR = dO.GetBulkData((UInt32)tagM);
                            noVals = dataAttributeValuesBulkDataR.Length;
                        }
                        catch (FailException e)
                        {
                            errorMessage = "Invalid FailException, getBulkData method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        catch (NotPresentException e)
                        {
                            errorMessage = "Invalid NotPresentException, tagM, getBulkData method, " + e.Message + "!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage, e);
                        }
                        TestLog.LogInfo("getBulkData executed");

                        //[4]Check values
                        //the read and write values must match
                        if(BulkDataHelper.CompareBulkData(dataAttributeValuesBulkDataW [0], dataAttributeValuesBulkDataR[0]))
                        {
                            // This branch means CompareBulkData returned true for the first
                            // written and first read elements.
                            errorMessage = "bulkData value read is equal to bulkData value written, setgetBulkData methods";
                            TestLog.LogInfo(errorMessage);
                        }
                        else
                        {
                            errorMessage = "bulkData value read is not equal to bulkData value written, setgetBulkData methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        //the number of values read and written must match
                        if(noVals != n)
                        {
                            // Even when the content matches, a result with more than one bulk
                            // element fails this count check.
                            errorMessage = "number of bulkData values read is not equal  to number of bulkData values written, setgetBulkData methods!!";
                            TestLog.LogInfo(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        TestLog.LogInfo("number of values read and written are equal");

                        break;
                    }
                }
            }
            catch(Exception)
            {
                // Every exception from the try, whether wrapped or raw, gets one error-level entry
                // here. The info-level entry written just before the throw holds the specific
                // reason.
                TestLog.LogError("Test Failed!!");
                // The bare throw rethrows the same exception object with its stack trace intact,
                // so the framework records the message and inner exception built at the failing
                // step.
                throw;
            }
        }

        /// <summary>
        /// NUnit runs this after each test method. The data object, dictionary and input array
        /// references are cleared, while the broker, names, type selector and tag stay set until
        /// the next Init replaces them.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            dO = null;
            dD = null;
            inputDataVector = null;
        }
    }
}
