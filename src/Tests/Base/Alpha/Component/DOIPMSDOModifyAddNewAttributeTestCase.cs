/*
 * Checks, as a data-driven NUnit test, that a data object rejects a new attribute before it is
 * initialised and accepts one afterwards. Init reads six input strings into fields. Execute then
 * builds a dictionary, and gets a data object and an attribute from the broker. It expects
 * AddAttribute to throw FailException on the uninitialised object, then initialises both objects,
 * sets the two representations, adds the attribute and reads it back by tag. The read-back tag and
 * both representations must equal the input values, and each failed step is logged and rethrown as
 * an exception, failing the test.
 */
using System;

using NUnit.Framework;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Broker = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Broker;

using IPkgDataObject = Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject.IPkgDataObject;
using IPkgDataAttribute = Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject.IPkgDataAttribute;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component

{
	[TestFixture]
	public class DOIPMSDOModifyAddNewAttributeTestCase : CompSubtest
	{
		/// <summary>
		/// Broker obtained by name in Init; it creates the data object and the attribute, and is
		/// cast to the concrete Broker for CreateDictionary.
		/// </summary>
		private IBroker contextBroker;
		private string dataObjectProperty;
		private string dOType;
		/// <summary>
		/// Tag built from the third and fourth input strings; it is compared as an int with the
		/// read-back tag and passed as uint to Init and GetAttribute.
		/// </summary>
		private int newTag;
		/// <summary>
		/// Representation values parsed from the sixth and fifth input strings; they are set on the
		/// attribute and must read back unchanged.
		/// </summary>
		private int dorlelioRepn;
		private int dicomRepn;

		/// <summary>
		/// Must run before the test body, because Execute reads every field set here. Entries are
		/// read by position, so the input needs at least six strings; fewer raise
		/// IndexOutOfRangeException, and a missing array gets its own message.
		/// </summary>
		public void Init(
			IDataObject testInput)
		{
			contextBroker = Broker.GetBroker("DICOM");
			
			// The strings stored under this tag in the test input carry all parameters in a fixed
			// order.
			string[] strInput = testInput.GetString(0x8001000Bu);
			if (strInput == null)
				throw new Exception("Test data input param null!!");
			TestLog.LogInfo("Input = " + string.Join(" ", strInput));

			dataObjectProperty = strInput[0];
			dOType = strInput[1];
			// Convert.ToInt32 in base 16 accepts the added "0x" prefix, so the data holds bare hex
			// digits; a value that already carries the prefix would fail to parse.
			int high = Convert.ToInt32("0x" + strInput[2], 16);
			int low = Convert.ToInt32("0x" + strInput[3], 16);
			// The high half is shifted into the upper 16 bits and the masked low half added:
			// inputs "0010" and "0020" shift 0x10 to 0x00100000, to which the masked 0x20 is
			// added.
			newTag = ((high << 16) + (low & Constants.MASK_16LSB));
			// The representations are parsed as decimal, unlike the hex tag halves.
			dicomRepn = int.Parse(strInput[4]);
			dorlelioRepn = int.Parse(strInput[5]);
		}

		/// <summary>
		/// The test input objects are read from the two XML files named here.
		/// </summary>
		[DataObjectTest(
			TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]

		public void Execute(
			IDataObject testInput)
		{
			// Init runs outside the try below, so a parse or missing-input failure escapes without
			// the "Test Failed!!" log.
			Init(
				testInput);
			try
			{
				TestLog.LogInfo(
					"Starting execution of DataObjectIPMSDataObjectModifyAddNewAttributeTestCase...");

				IDataDictionary dataDictionary;

				try
				{
					// The dictionary is built from the bundle named by the first input string; an
					// InitializationException is logged and rewrapped with the bundle name so the
					// failure shows which data was used.
					dataDictionary = CompTestUtil.CreateDictionary((Broker)contextBroker, dataObjectProperty);
				}
				catch (InitializationException ex)
				{
					var logMsg = "Error creating dictionary from bundle " + dataObjectProperty +
					      ". Exception: " + ex.Message;
					TestLog.LogInfo(logMsg);
					
					throw new Exception(logMsg, ex);
				}

				IDataObject dO;
				try
				{
					// Both objects come from the broker by interface name; a creation failure is
					// wrapped in a plain Exception.
					dO = (IDataObject)contextBroker.CreateInstance("IDataObject");
				}
				catch (BrokerObjectCreationException ex)
				{
					TestLog.LogInfo(
						"BrokerObjectCreationException for DataObject object!!");
					throw new Exception("BrokerObjectCreationException!!"
						, ex);
				}
				TestLog.LogInfo("DataObject object created");

				IDataAttribute newAttribute;
				try
				{
					newAttribute = (IDataAttribute)contextBroker.CreateInstance("IDataAttribute");
				}
				catch (BrokerObjectCreationException ex)
				{
					TestLog.LogInfo(
						"BrokerObjectCreationException for newAttribute object!!");
					throw new Exception("BrokerObjectCreationException!!"
						, ex);
				}
				TestLog.LogInfo("new attribute object created");

				TestLog.LogInfo(
					"Add newAttribute before init of data object, check for valid exception.");
				// Negative check: Init has not run yet, so AddAttribute must throw FailException.
				// No exception at all fails the test, and any other exception type escapes to the
				// outer catch.
				bool validExceptionGot = false;

				try
				{
					((IDataObjectModify)dO).AddAttribute(newAttribute);
				}
				catch (FailException )
				{
					TestLog.LogInfo(
						"Valid FailException, data object not yet initialised");
					validExceptionGot = true;
				}
				if (!validExceptionGot)
				{
					TestLog.LogInfo(
						"Valid FailException not got when data object is not yet initialised!!");
					throw new Exception("Valid FailException not got when"
						+ "data object is not yet initialised!!");
				}

				// Init goes through IPkgDataObject, taking the type from the second input string
				// plus the dictionary; the same AddAttribute call that failed above must succeed
				// after this.
				try
				{
					((IPkgDataObject)dO).Init(
						dOType,
						dataDictionary);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"FailException in init method " + ex.Message + "!!");
					throw new Exception(ex.Message + "!!"
						, ex);
				}
				TestLog.LogInfo("Data Object Initialized");

				try
				{
					// The tag is given before the attribute is added, so GetAttribute can later
					// look it up by the same value.
					newAttribute.Init((uint)newTag);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"data attribute already initialised!!");
					throw new Exception(
						"data attribute already initialised!!", ex);
				}
				TestLog.LogInfo("newAttribute Initialized with newTag");

				// The representations are set through IPkgDataAttribute but read back below
				// through IDataAttribute, so the checks compare values across both interfaces.
				try
				{
					((IPkgDataAttribute)newAttribute).DICOMRepresentation = dicomRepn;
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got when trying to set dicom representation, attribute already initialised!!"
						);
					throw new Exception(
						"Invalid FailException got when trying to set dicom representation, data attribute already initialised!!",
						ex);
				}
				TestLog.LogInfo(
					"DICOMRepresentation of newAttribute set");

				try
				{
					((IPkgDataAttribute)newAttribute).DORLELIORepresentation = dorlelioRepn;
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got when trying to set dorlelio representation, attribute already initialised!!"
						);
					throw new Exception(
						"Invalid FailException got when trying to set dorlelio representation, data attribute already initialised!!",
						ex);
				}
				TestLog.LogInfo(
					"dorlelio value representation of newAttribute set");

				try
				{
					((IDataObjectModify)dO).AddAttribute(newAttribute);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got, data attribute already initialised!!");
					throw new Exception(
						"Invalid FailException got data attribute already initialised!!",
						ex);
				}
				TestLog.LogInfo("newAttribute added after initialisation");

				TestLog.LogInfo("getAttribute corresponding to newTag");
				IDataAttribute erAttribute = null;
				try
				{
					// A null result becomes NotPresentException so that a missing attribute takes
					// the same reporting path as a thrown one.
					erAttribute = dO.GetAttribute((uint)newTag);
					if (erAttribute == null)
					{
						throw new NotPresentException();
					}
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, getAttribute method!!");
					throw new Exception(
						"Invalid FailException, getAttribute method!!", ex);
				}
				catch (NotPresentException ex)
				{
					TestLog.LogInfo(
						"Invalid NotPresentException, getAttribute method!!");
					throw new Exception(
						"Invalid NotPresentException, getAttribute method!!", ex);
				}

				TestLog.LogInfo(
					"check properties of attribute to ensure that the newAttribute has been added to the DataObject.");
				int erTag;
				try
				{
					// The tag is cast to int to compare with newTag; in the default unchecked
					// context the uint and int round trip keeps the bit pattern, so a tag with the
					// top bit set still compares equal.
					erTag = (int)erAttribute.Tag;
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, Data Attribute already initialised, getTag method!!"
						);
					throw new Exception(
						"Invalid FailException, Data Attribute already initialised, getTag method!!"
						, ex);
				}
				TestLog.LogInfo("tag got from attribute");

				if (erTag == newTag)
				{
					TestLog.LogInfo("erTag is equal to newTag");
				}
				else
				{
					TestLog.LogInfo(
						"erTag is not equal to newTag!!");
					throw new Exception("erTag is not equal to newTag!!");
				}

				int erDicomRepn;
				try
				{
					// Each read-back value must equal what was set before AddAttribute.
					erDicomRepn = erAttribute.DICOMRepresentation;
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, Data Attribute already initialised, getDICOMRepresentation method!!"
						);
					throw new Exception(
						"Invalid FailException, Data Attribute already initialised, getDICOMRepresentation method!!"
						, ex);
				}
				TestLog.LogInfo("dicom representation got from attribute");

				if (erDicomRepn == dicomRepn)
				{
					TestLog.LogInfo("erDicomRepn is equal to dicomRepn");
				}
				else
				{
					TestLog.LogInfo(
						"erDicomRepn is not equal to dicomRepn!!");
					throw new Exception(
						"erDicomRepn is not equal to dicomRepn!!");
				}

				int erDORLELIORepn;
				try
				{
					erDORLELIORepn = erAttribute.DORLELIORepresentation;
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, Data Attribute already initialised, getDORLELIORepresentation method!!"
						);
					throw new Exception(
						"Invalid FailException, Data Attribute already initialised, getDORLELIORepresentation method!!"
						, ex);
				}
				TestLog.LogInfo(
					"DORLELIO value representation got from attribute");

				if (erDORLELIORepn == dorlelioRepn)
				{
					TestLog.LogInfo("erDORLELIORepn is equal to dorlelioRepn");
				}
				else
				{
					TestLog.LogInfo(
						"erDORLELIORepn is not equal to dorlelioRepn!!");
					throw new Exception(
						"erDORLELIORepn is not equal to dorlelioRepn!!");
				}
			} 
			catch (Exception)
			{
				// Any failure in the body is logged as an error and rethrown with throw; so NUnit
				// receives the original exception and stack trace.
				TestLog.LogError("Test Failed!!");
				throw;
			}

		}
	}
}
