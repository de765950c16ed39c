/*
 * An NUnit data-driven component test that checks setting and reading back one attribute value on
 * a data object created through a broker. Init reads six strings from the test input and turns
 * them into a property name, a type name and two packed tags, which it stores in fields for
 * Execute. Execute first requires SetAttributeValue and GetAttributeValue on the freshly created,
 * uninitialised object to throw FailException. It then initialises the object with a dictionary
 * built from the property, stores a string value under tagNPN, reads it back and requires Compare
 * to return 1. Every failure is logged and raised as an exception, and the outer catch logs a
 * final error and rethrows.
 */
using NUnit.Framework;
using System;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>Tests DOAttribute Modify SetGetAttributeValue</summary>
	[TestFixture]
	public class DOIPMSDOAttributeModifySetGetAttributeValueTestCase : CompSubtest
	{
		/// <summary>
		/// Broker that creates the dictionary, the data object and the value objects; Init assigns
		/// it, so Init must run before anything in Execute uses it.
		/// </summary>
		IBroker				contextBroker = null;
		/// <summary>
		/// Property name passed to CompTestUtil.CreateDictionary, taken from the first input
		/// string.
		/// </summary>
		string                  	dataObjectProperty = null;
		/// <summary>
		/// Type name passed to the data object's Init, taken from the second input string.
		/// </summary>
		string	                dOType = null;
		/// <summary>
		/// Tag built from the third and fourth input strings, with the group in the upper 16 bits
		/// and the masked element added below it.
		/// </summary>
		int	                tagMPid = 0;
		/// <summary>
		/// Tag built from the fifth and sixth input strings; Execute casts it to uint and uses it
		/// as the attribute key for every set and get.
		/// </summary>
		int	                tagNPN = 0;

		/// <summary>
		/// Fills all fields from the input strings. A null array raises a plain Exception, fewer
		/// than six entries raise IndexOutOfRangeException, and non-hex text raises
		/// FormatException, so any of these stops the test before Execute does any work.
		/// </summary>
		public void
		Init(
			IDataObject                                     testInput)
		{
                    // The broker is looked up by the name "DICOM", so every object created later
                    // comes from that broker.
                    contextBroker = Broker.GetBroker("DICOM");
                    // Reads the string array stored under a fixed tag of the test input; a null
                    // result means the entry is absent.
                    string[] inputTestdata = testInput.GetString(0x8001000Bu);
                    if (inputTestdata == null)
                    {
                        throw new System.Exception("Test data input param null!!");
                    }
                    // Logs all input strings joined by commas, so a failing run shows which data
                    // row it used.
                    TestLog.LogInfo("Input = " + string.Join(", ", inputTestdata));
                    dataObjectProperty = inputTestdata[0];
                    dOType = inputTestdata[1];
                    // Convert.ToInt32 with base 16 accepts an optional "0x" prefix, so the input
                    // strings can be plain hex digits; for example "0010" becomes 16.
                    int mpidGroupNumber = Convert.ToInt32("0x" + inputTestdata[2], 16);
                    int mpidElementNumber = Convert.ToInt32("0x" + inputTestdata[3], 16);
                    // Example: group "0010" and element "0020" give (0x10 << 16) + 0x20 =
                    // 0x00100020, provided the mask leaves 0x20 unchanged.
                    tagMPid = (mpidGroupNumber << 16) + (mpidElementNumber & Constants.MASK_16LSB);
                    int npnGroupNumber = Convert.ToInt32("0x" + inputTestdata[4], 16);
                    int npnElementNumber = Convert.ToInt32("0x" + inputTestdata[5], 16);
                    // Built the same way as tagMPid; a group above 0x7FFF makes this int negative,
                    // and the later (uint) cast reinterprets the same bits.
                    tagNPN = (npnGroupNumber << 16) + (npnElementNumber & Constants.MASK_16LSB);
		}

		/// <summary>
		/// The attribute names two XML files as data sources for this test, and each input reaches
		/// Execute as an IDataObject.
		/// </summary>
		[DataObjectTest(TargetXmlFiles = new string[] {
		  "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
		 "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void
		Execute(
			IDataObject	testInput)
		{
                    // Init
                    Init(testInput);
                    // Used only to build the start log message.
                    string testCaseName = "DOIPMSDOAttributeModifySetGetAttributeValueTestCase";
                    try
                    {
                        TestLog.LogInfo("Starting execution of " + testCaseName + "...");
                        IDataDictionary dataDictionary = null;
                        // create dataDictionary from bundle property
                        try
                        {
                            // An InitializationException is logged and wrapped with the property
                            // name, so the failure message shows which bundle property could not
                            // be loaded.
                            dataDictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                        }
                        catch (InitializationException ex)
                        {
                            string message = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + ex.Message;
                            TestLog.LogInfo(message);
                            throw new System.Exception(message, ex);
                        }
                        //create a dataObject object
                        IDataObject dO = null;
                        try
                        {
                            // The broker creates the object by interface name and the cast fixes
                            // its type. The object is not yet initialised, and the next two checks
                            // depend on that.
                            dO = (IDataObject)contextBroker.CreateInstance("IDataObject");
                        }
                        catch (BrokerObjectCreationException ex)
                        {
                            TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                            throw new System.Exception("BrokerObjectCreationException!!", ex);
                        }
                        TestLog.LogInfo("DataObject object created");
                        // Check for valid exception
                        TestLog.LogInfo("Check setAttributeValue method for valid exception when the DataObject object is not yet initialised.");
                        // The flag is set only inside the catch. If SetAttributeValue returns
                        // normally, the flag stays false and the test fails below.
                        bool gotValidExceptionSetAttVal = false;
                        IDataAttributeValue nAV = null;
                        try
                        {
                            // Called with a null value and the same two numeric arguments used
                            // later. Only FailException is caught here, so any other exception
                            // passes straight to the outer catch and fails the test.
                            dO.SetAttributeValue((uint)tagNPN, 0x000f, 0x000e, nAV);
                        }
                        catch (FailException)
                        {
                            TestLog.LogInfo("Valid FailException, data object not yet initialised, setAttributeValue method");
                            gotValidExceptionSetAttVal = true;
                        }
                        if (!gotValidExceptionSetAttVal)
                        {
                            TestLog.LogInfo("Valid FailException not got when data object is not yet initialised, setAttributeValue method!!");
                            throw new System.Exception("Valid FailException not got when data object is not yet initialised, setAttributeValue method!!");
                        }
                        TestLog.LogInfo("Check getAttributeValue method for valid exception when the DataObject object is not yet initialised.");
                        bool gotValidExceptionGetAttValNPN = false;
                        IDataAttributeValue gNAV;
                        try
                        {
                            // A null return is converted to NotPresentException, so that outcome
                            // fails the test through the same branch as a thrown
                            // NotPresentException.
                            gNAV = dO.GetAttributeValue((uint)tagNPN);
                            if (gNAV == null)
                                throw new NotPresentException();
                        }
                        catch (FailException)
                        {
                            TestLog.LogInfo("Valid FailException, data object not yet initialised, getAttributeValue method");
                            gotValidExceptionGetAttValNPN = true;
                        }
                        catch (NotPresentException ex)
                        {
                            TestLog.LogInfo("Invalid NotPresentException got for tagNPN, getAttributeValue method, data object not yet initialized!!");
                            throw new System.Exception("Invalid NotPresentException got for tagNPN, getAttributeValue method, data object not yet initialized!!", ex);
                        }
                        // Reached only when GetAttributeValue neither threw FailException nor
                        // failed through the NotPresentException branch, which means the
                        // uninitialised object returned a non-null value.
                        if (!gotValidExceptionGetAttValNPN)
                        {
                            TestLog.LogInfo("Valid FailException not got when data object is not yet initialised, getAttributeValue method!!");
                            throw new System.Exception("Valid FailException not got when data object is not yet initialised, getAttributeValue method!!");
                        }
                        //Initialize dO property
                        try
                        {
                            ((IPkgDataObject)dO).Init(dOType, dataDictionary);
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("FailException in init method " + ex.Message.ToString() + "!!");
                            throw new System.Exception(ex.Message.ToString() + "!!", ex);
                        }
                        // The object is initialised only from this point on, so the two
                        // uninitialised checks above must stay before the Init call or they would
                        // no longer test that state.
                        TestLog.LogInfo("Data Object initialized");

                        IInt16 shortPatientName = null;
                        try
                        {
                            shortPatientName = (IInt16)contextBroker.CreateInstance("IInt16");
                        }
                        catch (BrokerObjectCreationException ex)
                        {
                            TestLog.LogInfo("BrokerObjectCreationException for shortPatientName object!!");
                            throw new System.Exception("BrokerObjectCreationException!!", ex);
                        }
                        TestLog.LogInfo("ShortAttributeValue Object (shortPatientName) created");
                        TestLog.LogInfo("setValue of shortPatientName");
                        shortPatientName.Value = 10;
                        IStringArray stringArrayPatientName = null;
                        try
                        {
                            stringArrayPatientName = (IStringArray)contextBroker.CreateInstance("IStringArray");
                        }
                        catch (BrokerObjectCreationException ex)
                        {
                            TestLog.LogInfo("BrokerObjectCreationException for stringArrayPatientName object!!");
                            throw new System.Exception("BrokerObjectCreationException!!", ex);
                        }
                        TestLog.LogInfo("Create object of type StringArrayAttributeValue (stringArrayPatientName)");
                        try
                        {
                            stringArrayPatientName.Init(2);
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("Invalid FailException, array not yet initialized, init method of StringArrayAttributeValue");
                            throw new System.Exception("Invalid FailException", ex);
                        }
                        TestLog.LogInfo("stringArrayPatientName initialised");
                        try
                        {
                            stringArrayPatientName[0] = "XXX";
                            stringArrayPatientName[1] = "YYY";
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("Invalid FailException, trying to setElement");
                            throw new System.Exception("Invalid FailException", ex);
                        }
                        IString stringPatientName = null;
                        try
                        {
                            stringPatientName = (IString)contextBroker.CreateInstance("IString");
                        }
                        catch (BrokerObjectCreationException ex)
                        {
                            TestLog.LogInfo("BrokerObjectCreationException for stringPatientName object!!");
                            throw new System.Exception("BrokerObjectCreationException!!", ex);
                        }
                        TestLog.LogInfo("StringAttributeValue Object (stringPatientName) created");
                        TestLog.LogInfo("setValue of stringPatientName");
                        // This is the value that must come back unchanged through
                        // GetAttributeValue.
                        stringPatientName.Value = "Testerian";
                        try
                        {
                            // Uses the same tag and numeric arguments as the pre-init call, now
                            // with a real string value; a FailException here fails the test.
                            dO.SetAttributeValue((uint)tagNPN, 0x000f, 0x000e, stringPatientName);
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("Invalid FailException got when trying to setAttributeValue stringPatientName!!");
                            throw new System.Exception("Invalid FailException got when trying to setAttributeValue stringPatientName!!", ex);
                        }
                        TestLog.LogInfo("setAttributeValue to stringPatientName");

                        TestLog.LogInfo("get Attribute Value and check it is the same which was set.");
                        IDataAttributeValue patientName;
                        try
                        {
                            // Reads the value back by tag alone. Either FailException or
                            // NotPresentException fails the test, because the value was stored
                            // just above.
                            patientName = dO.GetAttributeValue((uint)tagNPN);
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("Invalid FailException got when trying to getAttributeValue corresponding to tagNPN!!");
                            throw new System.Exception("Invalid FailException got when trying to getAttributeValue corresponding to tagNPN!!", ex);
                        }
                        catch (NotPresentException ex)
                        {
                            TestLog.LogInfo("Invalid NotPresentException got for tagNPN, getAttributeValue method");
                            throw new System.Exception("Invalid NotPresentException got for tagNPN, getAttributeValue method", ex);
                        }
                        TestLog.LogInfo("dO.GetAttributeValue(tagNPN) executed");
                        TestLog.LogInfo("compare stringPatientName, patientName");
                        int outputFlag;
                        try
                        {
                            // Compares the object that was set against the value read back, and
                            // casts the result to int for the check below.
                            outputFlag = (int)stringPatientName.Compare(patientName);
                        }
                        catch (FailException ex)
                        {
                            TestLog.LogInfo("Invalid FailException got when trying to compare two IDataAttributeValues of same type!!");
                            throw new System.Exception("Invalid FailException got when trying to compare two IDataAttributeValues of same type!!", ex);
                        }
                        TestLog.LogInfo("Check result of comparison");
                        // Only a result of 1 counts as a match; any other value fails the test.
                        if (outputFlag == 1)
                        {
                            TestLog.LogInfo("set/get Attribute Value testing successful");
                        }
                        else
                        {
                            TestLog.LogInfo("Attribute Value got is different from Attribute Value set!!");
                            throw new System.Exception("Attribute Value got is different from Attribute Value set!!");
                        }
                    }
                    catch (System.Exception)
                    {
                        // Logs a final error for every failure path above, and throw; rethrows the
                        // original exception with its stack trace so the test runner reports the
                        // first failure.
                        TestLog.LogError("Test Failed!!");
                        throw;
                    }
		}

		/// <summary>Cleanup</summary>
		[TearDown]
		public void
		CleanUp()
		{
		}
	}
}
