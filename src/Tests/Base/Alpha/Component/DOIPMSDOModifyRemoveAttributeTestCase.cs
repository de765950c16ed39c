/*
 * Checks, as a data-driven NUnit test, the rules for removing attributes from a data object. Init
 * reads a dictionary bundle, an object type and two tags from the test input. Execute expects
 * RemoveAttribute to throw FailException before the object is initialised. It then initialises the
 * object, loads its mandatory attributes, and expects removal of the attribute at the first tag to
 * throw while that attribute stays present. Finally it adds a new attribute at the second tag,
 * removes it, and requires HasAttribute to report it gone; each failed step is logged and
 * rethrown.
 */
using System;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Broker = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Broker;

using IPkgDataObject = Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject.IPkgDataObject;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component

{
	[NUnit.Framework.TestFixture]
	public class DOIPMSDOModifyRemoveAttributeTestCase : CompSubtest
	{
		/// <summary>
		/// Broker fetched by name in Init; it creates the data object and the added attribute, and
		/// is cast to Broker for CreateDictionary.
		/// </summary>
		private IBroker contextBroker;
		private string dataObjectProperty;
		private string dOType;
		/// <summary>
		/// tagM must name an attribute that LoadMandatoryAttributes puts in the object, since it is
		/// fetched and expected to resist removal; tagN must name one that can be added and then
		/// removed.
		/// </summary>
		private int tagM;
		private int tagN;

		/// <summary>
		/// Expects six input strings in fixed order: bundle, object type, then the high and low hex
		/// halves of tagM and of tagN; fewer entries raise IndexOutOfRangeException, and a missing
		/// array gets its own message.
		/// </summary>
		public void Init(
			IDataObject testInput)
		{
			contextBroker = Broker.GetBroker("DICOM");
			
			string[] strInput = testInput.GetString(0x8001000Bu);
			if (strInput == null)
				throw new Exception("Test data input param null!!");
			TestLog.LogInfo("Input = " + string.Join(" ", strInput));

			dataObjectProperty = strInput[0];
			dOType = strInput[1];
			// Hex digits are given without prefix; the added "0x" is accepted by base-16
			// Convert.ToInt32, but a value already carrying it would fail to parse.
			int high = Convert.ToInt32("0x" + strInput[2], 16);
			int low = Convert.ToInt32("0x" + strInput[3], 16);
			// Halves combine as the high value shifted left 16 plus the masked low value: "0010"
			// and "0020" give 0x00100000 plus the masked 0x20.
			tagM = ((high << 16) + (low & Constants.MASK_16LSB));

			int high2 = Convert.ToInt32("0x" + strInput[4], 16);
			int low2 = Convert.ToInt32("0x" + strInput[5], 16);
			tagN = ((high2 << 16) + (low2 & Constants.MASK_16LSB));

		}

		[DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void Execute(
			IDataObject testInput)
		{
			// Init runs outside the try, so input errors escape without the "Test Failed!!" log.
			Init(
				testInput);
			try
			{
				TestLog.LogInfo(
					"Starting execution of DataObjectIPMSDataObjectModifyRemoveAttributeTestCase...");

				IDataDictionary dataDictionary;

				try
				{
					// The bundle named by the first input string must load; an
					// InitializationException is rewrapped with the bundle name in its message.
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

				TestLog.LogInfo(
					"Check removeAttribute method for valid exception when the DataObject object is not yet initialised."
					);

				// The argument is null because the expected FailException concerns the
				// uninitialised object, so no real attribute is built yet; other exception types
				// escape to the outer catch.
				bool validExceptionGot = false;
				try
				{
					((IDataObjectModify)dO).RemoveAttribute(
						null);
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
						+ " data object is not yet initialised!!");
				}

				// Init must follow the check above, which needs an uninitialised object, and
				// precede LoadMandatoryAttributes and every later attribute call.
				try
				{
					((IPkgDataObject)dO).Init(
						dOType,
						dataDictionary);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"FailException in init method" + ex.Message + "!!");
					throw new Exception(ex.Message + "!!"
						, ex);
				}
				TestLog.LogInfo("Data Object initialized");

				// LoadMandatoryAttributes comes from the base class; a false result fails the test
				// before any mandatory attribute is looked up.
				if (!LoadMandatoryAttributes(dO, dataDictionary))
				{
					TestLog.LogInfo("Could not load mandatory attributes!!");
					throw new Exception("Could not load mandatory attributes!!");
				}

				IDataAttribute mandatoryAttr = null;
				try
				{
					// A null result becomes NotPresentException so a missing tagM attribute is
					// reported like a thrown one.
					mandatoryAttr = dO.GetAttribute((uint)tagM);
					if (mandatoryAttr == null)
					{
						throw new NotPresentException();
					}
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, tagM, getAttribute method!!");
					throw new Exception(
						"Invalid FailException, tagM, getAttribute method!!", ex);
				}
				catch (NotPresentException ex)
				{
					TestLog.LogInfo(
						"Invalid NotPresentException, tagM, getAttribute method!!");
					throw new Exception(
						"Invalid NotPresentException, tagM, getAttribute method!!", ex);
				}
				TestLog.LogInfo(
					"Mandatory attribute got from data object");

				TestLog.LogInfo(
					"Try removeAttribute on mandatory attribute and check for valid exception");

				// The flag is reused: removing a mandatory attribute must throw FailException.
				validExceptionGot = false;
				try
				{
					((IDataObjectModify)dO).RemoveAttribute(
						mandatoryAttr);
				}
				catch (FailException )
				{
					TestLog.LogInfo(
						"Valid FailException, mandatory attribute cannot be removed");
					validExceptionGot = true;
				}
				if (!validExceptionGot)
				{
					TestLog.LogInfo(
						"Valid FailException not got when trying to remove a mandatory attribute!!"
						);
					throw new Exception(
						"Valid FailException not got when trying to remove a mandatory attribute!!");
				}

				bool isRemoved = false;
				try
				{
					// isRemoved holds HasAttribute's result, so true means tagM is still in the
					// object, which is the passing case.
					isRemoved = dO.HasAttribute((uint)tagM);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got, data object is already initialised, tagM, hasAttribute method!!"
						);
					throw new Exception(
						"Invalid FailException got, data object is already initialised, tagM, hasAttribute method!!"
						, ex);
				}
				TestLog.LogInfo("dO.HasAttribute(tagM) executed");

				if (isRemoved)
				{
					TestLog.LogInfo(
						"Mandatory attribute is present in data object");
				}
				else
				{
					TestLog.LogInfo(
						"Mandatory attribute is removed from data object!!");
					throw new Exception(
						"Mandatory attribute is removed from data object!!");
				}

				IDataAttribute nonMandAttr;
				try
				{
					// A fresh attribute is created, given tagN and added, so the removal below
					// applies to an attribute the object accepted after Init.
					nonMandAttr = (IDataAttribute)contextBroker.CreateInstance("IDataAttribute");
				}
				catch (BrokerObjectCreationException ex)
				{
					TestLog.LogInfo(
						"BrokerObjectCreationException for nonMandAttr object!!");
					throw new Exception("BrokerObjectCreationException!!"
						, ex);
				}
				TestLog.LogInfo("non mandatory attribute object created");

				try
				{
					nonMandAttr.Init((uint)tagN);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"data attribute already initialised!!");
					throw new Exception(
						"data attribute already initialised!!", ex);
				}
				TestLog.LogInfo("nonMandAttr initialized with tagN");

				try
				{
					((IDataObjectModify)dO).AddAttribute(nonMandAttr);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got, data attribute already initialised!!");
					throw new Exception(
						"Invalid FailException got data attribute already initialised!!",
						ex);
				}
				TestLog.LogInfo(
					"nonMandAttr added to data object after initialisation");

				IDataAttribute nonMandatoryAttr = null;
				try
				{
					// The attribute is fetched back from the object, and this instance, not
					// nonMandAttr, is the one passed to RemoveAttribute.
					nonMandatoryAttr = dO.GetAttribute((uint)tagN);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, tagN, getAttribute method!!");
					throw new Exception(
						"Invalid FailException, tagN, getAttribute method!!", ex);
				}
				catch (NotPresentException ex)
				{
					TestLog.LogInfo(
						"Invalid NotPresentException, tagN, getAttribute method!!");
					throw new Exception(
						"Invalid NotPresentException, tagN, getAttribute method!!", ex);
				}
				TestLog.LogInfo(
					"Non-mandatory attribute got from data object");

				
				try
				{
					((IDataObjectModify)dO).RemoveAttribute(
						nonMandatoryAttr);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException, not able to remove non-mandatory attribute!!");
					throw new Exception(
						"not able to remove non-mandatory attribute!!", ex);
				}
				TestLog.LogInfo("dO.RemoveAttribute(attributeN) executed");
				// isFalse starts true and then holds HasAttribute's result; only false, meaning
				// tagN is gone, passes.
				bool isFalse = true;
				try
				{
					isFalse = dO.HasAttribute((uint)tagN);
				}
				catch (FailException ex)
				{
					TestLog.LogInfo(
						"Invalid FailException got, data object is already initialised, tagN, hasAttribute method!!"
						);
					throw new Exception(
						"Invalid FailException got, data object is already initialised, tagN, hasAttribute method!!"
						, ex);
				}
				TestLog.LogInfo("dO.HasAttribute(tagN) executed");

				if (!isFalse)
				{
					TestLog.LogInfo(
						"Non-Mandatory attribute removed from data object");
				}
				else
				{
					TestLog.LogInfo(
						"Unable to remove Non-Mandatory attribute from data object!!");
					throw new Exception(
						"Unable to remove Non-Mandatory attribute from data object!!");
				}
			}
			catch (Exception)
			{
				// Logs the failure and rethrows with throw; so NUnit receives the original
				// exception and stack trace.
				TestLog.LogError("Test Failed!!");
				throw;
			}

		}
	}
}
