/*
 * A data-driven NUnit test builds a data dictionary and a hierarchical data object through the
 * "DICOM" broker. It first checks that setting or getting an attribute value before initialization
 * throws FailException. It then initializes the object with the dictionary and the type from the
 * test data, stores a broker-created string value under a tag assembled from two hexadecimal
 * words, reads it back and requires Compare to return 1. Init must run first because it fills the
 * broker and the fields Execute uses. Expected exceptions are recorded in flags that are checked
 * right after each call, and any failure is logged and rethrown.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/*
	* 
	* Test Case Number: ALIM2.ARM - TC_Base.Component.005.005
	* Test Case Description: Test that the local member set/get methods of the "HDO" 
	    object - "IPkgEvvaVexSingleDataObject" are able to set/get the AttributeValue.
	*/
	
	/// <summary>
	/// Test cases for "HDO" object - "IPkgEvvaVexSingleDataObject".
	/// </summary>	

	[TestFixture()]
	public class HDOIPMSDOAttributeModifySetGetAttributeValueTestCase: CompSubtest
	{
        /// <summary>
		/// To access contextBroker
		/// </summary>	
		private IBroker contextBroker;

		/// <summary>
		/// To hold the pointer to the DataObject Property.
		/// </summary>	
		private String dataObjectProperty;

		/// <summary>
		/// To hold the pointer to the DataObject Type.
		/// </summary>	
		private String dOType;

		/// <summary>
		/// To hold the 32 bit tag value.
		/// </summary>
		private int tagMPid;

		/// <summary>
		/// To hold the 32 bit tag value.
		/// </summary>
		private int tagNPN;

        public void Init(IDataObject testInput)
		{
			// The broker obtained here is reused for the dictionary and for every object that
			// Execute creates.
			contextBroker = Broker.GetBroker("DICOM");
			// Six entries are read: the bundle name, the data object type, then a high and a low
			// hexadecimal word for each of two tags; fewer entries fail with
			// IndexOutOfRangeException.
			String[] input = testInput.GetString(0x8001000Bu);
			if (input == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}
			TestLog.LogInfo("Input = " + string.Join(" ", input));
			dataObjectProperty = input[0];
			dOType = input[1];
			// Convert.ToInt32 with base 16 accepts the "0x" prefix, so "0010" becomes 16; non-hex
			// text throws FormatException before Execute's try block.
			int msWord = Convert.ToInt32("0x" + input[2], 16);
			int lsWord = Convert.ToInt32("0x" + input[3], 16);
			// The high word is shifted into the upper 16 bits and the masked low word is added:
			// "0010" becomes 0x00100000 before the addition. A high word of 0x8000 or more sets
			// the sign bit and makes the int negative; the later (uint) casts restore the same
			// 32-bit pattern.
			this.tagMPid = ((msWord << 16) + (lsWord & Constants.MASK_16LSB));
			msWord = Convert.ToInt32("0x" + input[4], 16);
			lsWord = Convert.ToInt32("0x" + input[5], 16);
			// Built the same way from entries 4 and 5; this is the tag that Execute sets and
			// reads.
			this.tagNPN = ((msWord << 16) + (lsWord & Constants.MASK_16LSB));
        }

        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			String testName = "HDOIPMSDOAttributeModifySetGetAttributeValueTestCase";
			try
			{
				TestLog.LogInfo("Starting execution of "+testName+"...");
				IDataDictionary dictionary;
				try
				{
					// The dictionary is created from the bundle named in the input, and the same
					// dictionary initializes the HDO later.
					dictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
				}
				catch (InitializationException initException)
				{
					String exceptionStr = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + initException.Message;
					TestLog.LogInfo(exceptionStr);
					throw new Exception(exceptionStr, initException);
				}

				IHierarchicalDataObject hDO;
				try
				{
					// The broker returns an object that is not yet initialized, and the next two
					// checks rely on that state.
					hDO = (IHierarchicalDataObject)(contextBroker.CreateInstance("IHierarchicalDataObject"));
				}
				catch (BrokerObjectCreationException bnfe)
				{
					TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
					throw new Exception("BrokerObjectCreationException!!", bnfe);
				}
				TestLog.LogInfo("HDO object created");

				TestLog.LogInfo("Check setAttributeValue method for valid exception when the HDO object is not yet initialised.");
				// fe stays false unless FailException is caught, so a normal return fails the test
				// below; other exception types go to the outer catch.
				bool fe = false;
				IDataAttributeValue attrVal = null;
				try
				{
                    // The value passed is null; FailException is expected from the uninitialized
                    // object regardless of the value.
                    hDO.SetAttributeValue((uint)this.tagNPN, 0x000F, 0X000E, attrVal);
				}
				catch (FailException)
				{
					TestLog.LogInfo("Valid FailException, HDO not yet initialised, setAttributeValue method");
					fe = true;
				}
				if (!fe)
				{
					TestLog.LogInfo("Valid FailException not got when HDO is not yet initialised, setAttributeValue method!!");
					throw new Exception("Valid FailException not got when HDO is not yet initialised, setAttributeValue method!!");
				}

				TestLog.LogInfo("Check getAttributeValue method for valid exception when the HDO object is not yet initialised.");
				bool fexp = false;
				IDataAttributeValue getAv;
				try
				{
					// A null result also counts as a failure: it is turned into
					// NotPresentException, which the handler below converts into a test failure,
					// so only FailException lets the test continue.
					getAv = hDO.GetAttributeValue((uint)this.tagNPN);
					if (null == getAv)
					{
						throw new NotPresentException();
					}
				}
				catch (FailException)
				{
					TestLog.LogInfo("Valid FailException, HDO not yet initialised, getAttributeValue method");
					fexp = true;
				}
				catch (NotPresentException npe1)
				{
					TestLog.LogInfo("Invalid NotPresentException got for tagNPN, getAttributeValue method, HDO not yet initialized!!");
					throw new Exception("Invalid NotPresentException got for tagNPN, getAttributeValue method, HDO not yet initialized!!", npe1);
				}
				if (!fexp)
				{
					TestLog.LogInfo("Valid FailException not got when HDO is not yet initialised, getAttributeValue method!!");
					throw new Exception("Valid FailException not got when HDO is not yet initialised, getAttributeValue method!!");
				}

				//Initialising the HDO object with the correct dictionary
				try
				{
					((IPkgDataObject)hDO).Init(dOType, dictionary);
				}
				catch (FailException feHDOInit)
				{
					TestLog.LogInfo("FailException in init method " + feHDOInit.Message + "!!");
					throw new Exception(feHDOInit.Message + "!!", feHDOInit);
				}
				// From here the object is initialized, so the same set and get calls that had to
				// fail above are expected to succeed.
				TestLog.LogInfo("HDO initialized");

				// Creating IDO of type IShortAttributeValue for shortPatientName
				IInt16 shortPatientName = null;
				try
				{
                    shortPatientName = (IInt16)contextBroker.CreateInstance("IInt16");
				}
				catch (BrokerObjectCreationException nfExp1)
				{
					TestLog.LogInfo("BrokerObjectCreationException for shortPatientName object!!");
					throw new Exception("BrokerObjectCreationException!!", nfExp1);
				}
				TestLog.LogInfo("ShortAttributeValue Object (shortPatientName) created");

				//set Value of shorPatientName
				TestLog.LogInfo("setValue of shortPatientName");
				shortPatientName.Value = 10;

				// Creating IDO of type IStringArrayAttributeValue for stringArrayPatientName
				IStringArray stringArrayPatientName = null;
				try
				{
                    stringArrayPatientName = (IStringArray)contextBroker.CreateInstance("IStringArray");
				}
				catch (BrokerObjectCreationException nfExp2)
				{
					TestLog.LogInfo("BrokerObjectCreationException for stringArrayPatientName object!!");
					throw new Exception("BrokerObjectCreationException!!", nfExp2);
				}
				TestLog.LogInfo("Create object of type StringArrayAttributeValue (stringArrayPatientName)");

				//Initialising the stringArrayPatientName for 2 elements
				try
				{
					// Sizing the array to two elements makes indices 0 and 1 valid for the
					// assignments below; Init must come before any element is assigned.
					stringArrayPatientName.Init(2);
				}
				catch (FailException feSAP)
				{
					TestLog.LogInfo("Invalid FailException, array not yet initialized, init method of StringArrayAttributeValue");
					throw new Exception("Invalid FailException", feSAP);
				}
				TestLog.LogInfo("stringArrayPatientName initialised");

                //Initialising the elements of stringArrayPatientName
				try
				{
					stringArrayPatientName[0] = "XXX";
					stringArrayPatientName[1] = "YYY";
				}
				catch (FailException feSAPNameSet)
				{
					TestLog.LogInfo("Invalid FailException, trying to setElement");
					throw new Exception("Invalid FailException", feSAPNameSet);
				}


				// Creating IDO of type IStringAttributeValue for stringPatientName
				IString stringPatientName = null;
				try
				{
                    stringPatientName = (IString)contextBroker.CreateInstance("IString");
				}
				catch (BrokerObjectCreationException nfExp3)
				{
					TestLog.LogInfo("BrokerObjectCreationException for stringPatientName object!!");
					throw new Exception("BrokerObjectCreationException!!", nfExp3);
				}
				TestLog.LogInfo("StringAttributeValue Object (stringPatientName) created");

				//set Value of stringPatientName
				TestLog.LogInfo("setValue of stringPatientName");
				stringPatientName.Value = "Sampleton";

				/*************
				 * set Attribute Value as stringPatientName
				 ************/
				try
				{
                    // The string value is stored under tagNPN; the cast reinterprets the tag's 32
                    // bits as unsigned, and the two numeric arguments are passed exactly as given.
                    hDO.SetAttributeValue((uint)this.tagNPN, 0x000F, 0X000E, stringPatientName);
				}
				catch (FailException feSetAV)
				{
					TestLog.LogInfo("Invalid FailException got when trying to setAttributeValue stringPatientName!!");
					throw new Exception("Invalid FailException got when trying to setAttributeValue stringPatientName!!", feSetAV);
				}
				TestLog.LogInfo("setAttributeValue to stringPatientName");

				/*******************
				* get Attribute Value and check it is the same which was set.
				********************/

				TestLog.LogInfo("get Attribute Value and check it is the same which was set.");
				IDataAttributeValue patientName;
				try
				{
					// Either FailException or NotPresentException here means the stored value
					// could not be read back, and both end the test as a failure.
					patientName = hDO.GetAttributeValue((uint)this.tagNPN);
				}
				catch (FailException feGetAV)
				{
					TestLog.LogInfo("Invalid FailException got when trying to getAttributeValue corresponding to tagNPN!!");
					throw new Exception("Invalid FailException got when trying to getAttributeValue corresponding to tagNPN!!", feGetAV);
				}
				catch (NotPresentException npe2)
				{
					TestLog.LogInfo("Invalid NotPresentException got for tagNPN, getAttributeValue method");
					throw new Exception("Invalid NotPresentException got for tagNPN, getAttributeValue method", npe2);
				}
				TestLog.LogInfo("hDO.GetAttributeValue(tagNPN) executed");

				//Comparing the value of the attribute.
				TestLog.LogInfo("compare stringPatientName, patientName");
				int result;
				try
				{
					// Compare is called on the value that was set, with the value read back as its
					// argument, and its result is cast to int for the check below.
					result = (int)stringPatientName.Compare(patientName);
				}
				catch (FailException exception)
				{
					TestLog.LogInfo("Invalid FailException got when trying to compare two IDataAttributeValues of same type!!");
					throw new Exception("Invalid FailException got when trying to compare two IDataAttributeValues of same type!!", exception);
				}
				TestLog.LogInfo("Check result of comparison");

				// Only a comparison result of exactly 1 passes; 0, -1 or any other value fails the
				// test.
				if (result == 1)
				{
					TestLog.LogInfo("set/get Attribute Value testing successful");
				}
				else
				{
					TestLog.LogInfo("Attribute Value got is different from Attribute Value set!!");
					throw new Exception("Attribute Value got is different from Attribute Value set!!");
				}
			}
			catch (Exception)
			{
				// A bare throw rethrows the caught exception with its original stack trace, so the
				// specific inner failure reaches NUnit unchanged.
				TestLog.LogError("Test Failed!!");
				throw;
			}
		}

		//Cleanup if any.
		[TearDown()]
		public void CleanUp()
		{
		}	
	}
}
