/*
 * Tests the getters of a hierarchical data object created through a broker, first before it is
 * initialized against a data dictionary and then after. Init parses the string array from the test
 * input into a bundle name, a type, an expected attribute count and two tags built from hex group
 * and element strings: one expected present, one expected absent. Execute creates the dictionary
 * and object, requires every getter to throw FailException while uninitialized, then initializes
 * it, loads mandatory attributes and checks each getter against the inputs and the type
 * definition. Any failed check throws, is logged as a test failure and rethrown.
 */
using NUnit.Framework;

// ReSharper disable once CheckNamespace - Because of problems 
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;

    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

    /// <summary>
    /// Init must run before any other step of Execute, since every later check reads the fields it
    /// fills; hDO and dD are set inside Execute and cleared by CleanUp, which NUnit calls after
    /// each test because of the TearDown attribute.
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOgetXXXTestCase : CompSubtest
    {
        /// <summary>
        /// Used for storing/retrieving broker
        /// </summary>
        private IBroker contextBroker;

        /// <summary>
        /// Used for storing name of dictionary property
        /// </summary>
        private string dataObjectProperty;

        /// <summary>
        /// Type.
        /// </summary>
        private string dOType;

        /// <summary>
        /// Number of attributes.
        /// </summary>
        private int attrNo;

        /// <summary>
        /// Tag defined for given dictionary and DOType.
        /// </summary>
        private int tagP;

        /// <summary>
        /// Tag not defined for given dictionary and DOType.
        /// </summary>
        private int tagA;

        /// <summary>
        /// Hierarchical data object.
        /// </summary>
        private IHierarchicalDataObject hDO;

        /// <summary>
        /// Data Dictionary.
        /// </summary>
        private IDataDictionary dD;

        /// <summary>
        /// Used for initializing all the class variables which are used for various conditions
        /// in the test case.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            // Getting broker 
            contextBroker = Broker.GetBroker(Convert.ToString("DICOM"));

            // The array must hold at least seven strings in this order: bundle name, type,
            // attribute count, then group and element of the present tag, then group and element
            // of the absent tag; a shorter array throws IndexOutOfRangeException below.
            string[] inputData = testInput.GetString(0x8001000B);

            // A missing array is logged and turned into a plain exception, so the run stops before
            // any field is filled.
            if (inputData == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            // The whole array is logged joined by commas, so a failing run shows which data set it
            // used.
            TestLog.LogInfo("Input = " + string.Join(", ", inputData));

            dataObjectProperty = inputData[0];
            dOType = inputData[1];

            var numberOfAttributes = inputData[2];
            // int.Parse throws FormatException on a non-numeric count, before any object is
            // created.
            attrNo = int.Parse(numberOfAttributes);

            // Get tag
            var tempGroupP = "0x" + inputData[3];
            // Group and element arrive as bare hex digits; Convert.ToInt32 with base 16 accepts
            // the added "0x" prefix, so "0010" becomes 16, and invalid digits throw
            // FormatException.
            var groupP = Convert.ToInt32(tempGroupP, 16);
            var tempElementP = "0x" + inputData[4];
            var elementP = Convert.ToInt32(tempElementP, 16);

            // The group goes into the upper 16 bits and the masked element is added below it; for
            // group "0010" and element "0020", with a mask that keeps the element's low 16 bits,
            // tagP is 0x00100020 (1048608). A group of 0x8000 or more shifts into the sign bit and
            // gives a negative int, which the later (uint) casts turn back into the same bit
            // pattern.
            tagP = (groupP << 16) + (elementP & Constants.MASK_16LSB);

            var tempGroupA = "0x" + inputData[5];
            var groupA = Convert.ToInt32(tempGroupA, 16);
            var tempElementA = "0x" + inputData[6];
            var elementA = Convert.ToInt32(tempElementA, 16);

            // Same packing as tagP; this tag must not be defined for the type, so the absent
            // checks expect HasAttribute to return false and GetAttribute to return null or throw
            // NotPresentException.
            tagA = (groupA << 16) + (elementA & Constants.MASK_16LSB);
        }

        /// <summary>
        /// Injection point for data from XML file
        /// </summary>
        /// <param name="testInput">Marshal'ed copy of input to test case supplied through XML file</param>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Initializing parameters
            Init(testInput);

            // Every exception thrown inside this block, including those from casts and helper
            // calls, reaches the outer catch, which logs the failure and rethrows it.
            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDataObjectgetXXXTestCase...");

                string info = null;

                try
                {
                    // The dictionary is built from the bundle named in the input; an
                    // InitializationException is wrapped with the bundle name so the log shows
                    // which input failed.
                    dD = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException e)
                {
                    info = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + e.Message;
                    TestLog.LogInfo(info);
                    throw new Exception(info, e);
                }

                try
                {
                    // Creating HDO object
                    hDO = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    // Only BrokerObjectCreationException is caught here; an InvalidCastException
                    // from casting the created object goes straight to the outer catch.
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                TestLog.LogInfo("HDO object created");

                info = "Check get methods for exception before initialization of hierarchical data object";
                TestLog.LogInfo(info);

                // Each getter below is called on the uninitialized object and must throw
                // FailException; each flag records that, and a missing exception is only logged at
                // first so that all six getters are probed before the combined check fails the
                // test.
                TestLog.LogInfo("Check GetNumberOfAttributes() for exception");
                bool getNumberOfAttributesFailExc = false;
                try
                {
                    // Check GetNumberOfAttributes for exception
                    _ = hDO.NumberOfAttributes;
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, getNumberOfAttributes method");
                    getNumberOfAttributesFailExc = true;
                }

                TestLog.LogInfo("Check GetAttributes() for exception");
                bool getAttributesFailExc = false;
                try
                {
                    // Check getAttributes for exception
                    _ = hDO.Attributes;
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, getAttributes method");
                    getAttributesFailExc = true;
                }

                TestLog.LogInfo("Check HasAttribute() for exception");
                bool hasAttributeFailExc = false;
                try
                {
                    // Check hasAttribute for exception
                    hDO.HasAttribute((uint)tagP);
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, hasAttribute method");
                    hasAttributeFailExc = true;
                }

                TestLog.LogInfo("Check GetAttributeTags() for exception");
                bool getAttributeTagsFailExc = false;
                var tags = new uint[100];
                try
                {
                    // Check getAttributeTags for exception
                    tags = hDO.AttributeTags;
                    // Reading Length makes a null AttributeTags result throw
                    // NullReferenceException, which no catch here handles, so the test fails at
                    // the outer catch instead of through the flag.
                    var length = tags.Length;
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, getAttributeTags method");
                    getAttributeTagsFailExc = true;
                }

                TestLog.LogInfo("Check GetAttribute() for exception");
                bool getAttributeFailExc = false;
                IDataAttribute da = null;
                try
                {
                    // Check getAttribute for exception
                    da = hDO.GetAttribute((uint)tagP);
                    // A null result is turned into NotPresentException so it is logged as the
                    // wrong outcome; its flag stays false, so the combined check below fails the
                    // test.
                    if (da is null)
                    {
                        throw new NotPresentException();
                    }
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, getAttribute method");
                    getAttributeFailExc = true;
                }
                catch (NotPresentException)
                {
                    TestLog.LogInfo("Invalid NotPresentException got for getAttribute method!!");
                }

                TestLog.LogInfo("Check GetType() for exception");
                bool getTypeFailExc = false;
                try
                {
                    // Check GetType for exception
                    _ = hDO.Type;
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, getType method");
                    getTypeFailExc = true;
                }

                if (!getNumberOfAttributesFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for getNumberOfAttributes method!!");
                }

                if (!getAttributesFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for getAttributes method!!");
                }

                if (!hasAttributeFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for hasAttribute method!!");
                }

                if (!getAttributeTagsFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for getAttributeTags method!!");
                }

                if (!getAttributeFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for getAttribute method!!");
                }

                if (!getTypeFailExc)
                {
                    TestLog.LogInfo("Valid FailException not got for getType method!!");
                }

                // The non-short-circuit | evaluates every flag, but the result equals ||: one
                // missing FailException among the six fails the test after the individual messages
                // above were logged.
                if (!getNumberOfAttributesFailExc |
                    !getAttributesFailExc |
                    !hasAttributeFailExc |
                    !getAttributeTagsFailExc |
                    !getAttributeFailExc |
                    !getTypeFailExc)
                {
                    throw new Exception("Valid FailException not got!!");
                }

                // Initialization needs hDO to also implement IPkgDataObject; the type string and
                // dictionary passed here are the ones the later getters are checked against.
                try
                {
                    ((IPkgDataObject)hDO).Init(dOType, dD);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method" + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("HDO object initialized");

                // Load mandatory attributes
                if (!LoadMandatoryAttributes(hDO, dD))
                {
                    // Only the boolean result of LoadMandatoryAttributes is used; false stops the
                    // test before any getter is checked.
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }

                TestLog.LogInfo("Check functionality of getType method");
                string actualDOType;
                try
                {
                    actualDOType = hDO.Type;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in getType method " + e.Message + "!!");
                    throw new Exception("FailException in getType method!!", e);
                }

                TestLog.LogInfo("hDO.Type executed");
                // String.CompareTo compares culture-sensitively and returns 0 only when the
                // strings compare equal; a null Type gives a positive result and so fails the
                // check.
                var comparer = dOType.CompareTo(actualDOType);

                TestLog.LogInfo("check if dOType is equal to erDOType");
                if (comparer == 0)
                {
                    TestLog.LogInfo("dOType is equal to erDOType");
                }
                else
                {
                    TestLog.LogInfo("dOType is not equal to erDOType!!");
                    throw new Exception("dOType is not equal to erDOType!!");
                }

                TestLog.LogInfo("Check functionality of getNumberOfAttributes method");
                var noOfAttributes = 0;
                try
                {
                    noOfAttributes = hDO.NumberOfAttributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("hDO.GetNumberOfAttributes() executed");
                // The count must match the input exactly, so attrNo has to equal the number of
                // attributes present after the mandatory attributes were loaded.
                if (noOfAttributes == attrNo)
                {
                    TestLog.LogInfo("noOfAttributes is equal to attrNo");
                }
                else
                {
                    TestLog.LogInfo("noOfAttributes is not equal to attrNo!!");
                    throw new Exception("noOfAttributes is not equal to attrNo!!");
                }

                TestLog.LogInfo("Check functionality of getAttributes method");
                global::System.Collections.IList dataAttributesOC;
                int dataAttributesOCSize;
                try
                {
                    dataAttributesOC = hDO.Attributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributes method!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("hDO.GetAttributes() executed");

                IDataObjectTypeDefinition iDOTD;
                try
                {
                    // The type definition is looked up once and reused by both tag loops below; a
                    // type missing from the dictionary fails the test here.
                    iDOTD = dD.GetObjectTypeDefinition(dOType);
                }
                catch (NotPresentException e)
                {
                    TestLog.LogInfo("Invalid NotPresentException!!");
                    throw new Exception("Invalid NotPresentException!!", e);
                }

                TestLog.LogInfo("dD.GetObjectTypeDefinition(dOType) executed");

                // Every list element is cast to IDataAttribute, so any other element type throws
                // InvalidCastException; an empty list passes the loop with no checks.
                dataAttributesOCSize = dataAttributesOC.Count;

                TestLog.LogInfo("dataAttributesOC.GetSize() executed");

                TestLog.LogInfo("iDOTD.HasAttributeDefinition(tag) must be true for all elements of ordered collection");
                for (var i = 0; i < dataAttributesOCSize; i++)
                {
                    var dataAttr = (IDataAttribute)dataAttributesOC[i];
                    if (iDOTD.HasAttributeDefinition(dataAttr.Tag))
                    {
                        TestLog.LogInfo("Tag " + dataAttr.Tag + " present in HDO object");
                    }
                    else
                    {
                        TestLog.LogInfo("Tag " + dataAttr.Tag + " not present in HDO object!!");
                        throw new Exception("Tag not present in HDO object!!");
                    }
                }

                TestLog.LogInfo("Check functionality of hasAttribute method");
                // HasAttribute is called outside a try, so a FailException here propagates to the
                // outer catch and fails the test.
                var hasAttributeTagP = hDO.HasAttribute((uint)tagP);
                if (hasAttributeTagP)
                {
                    TestLog.LogInfo("Tag " + tagP + " present in HDO (hasAttribute method)");
                }
                else
                {
                    TestLog.LogInfo("Tag " + tagP + " absent in HDO (hasAttribute method)!!");
                    throw new Exception("Tag absent in HDO!!");
                }

                TestLog.LogInfo("check for attribute not defined in data dictionary for DOType");
                // For the tag not defined for the type, only a true result fails; false passes.
                var hasAttributeTagA = hDO.HasAttribute((uint)tagA);
                if (hasAttributeTagA)
                {
                    TestLog.LogInfo("Tag " + tagA + " present in HDO (hasAttribute method)!!");
                    throw new Exception("Tag present in HDO!!");
                }

                TestLog.LogInfo("Tag " + tagA + " absent in HDO (hasAttribute method)");

                TestLog.LogInfo("Check functionality of getAttributeTags method");
                uint[] actualTags = null;
                try
                {
                    actualTags = hDO.AttributeTags;
                    // A null array is converted to FailException so it takes the same failure path
                    // as a thrown one, which also keeps the Length access below from throwing
                    // NullReferenceException.
                    if (actualTags == null)
                    {
                        throw new FailException();
                    }
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributeTags method!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("hDO.GetAttributeTags() executed");

                // The tag array length must equal the NumberOfAttributes value read earlier, tying
                // AttributeTags to the count check.
                if (noOfAttributes != actualTags.Length)
                {
                    TestLog.LogInfo("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                    throw new Exception("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                }

                TestLog.LogInfo("Check for all tags IDOTD.HasAttributeDefinition(tags[i]) == true)");

                for (var i = 0; i < actualTags.Length; i++)
                {
                    if (iDOTD.HasAttributeDefinition(actualTags[i]))
                    {
                        TestLog.LogInfo("Tag " + actualTags[i] + " present in HDO getAttributeTags method.");
                    }
                    else
                    {
                        TestLog.LogInfo("Tag " + actualTags[i] + " not present in HDO getAttributeTags method!!");
                        throw new Exception("Tag not present in HDO!!");
                    }
                }

                TestLog.LogInfo("Check functionality of getAttribute method");
                IDataAttribute attr = null;
                try
                {
                    // Here both FailException and NotPresentException count as failures, because
                    // tagP is expected to be present after initialization.
                    attr = hDO.GetAttribute((uint)tagP);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttribute method!!");
                    throw new Exception("Invalid FailException, getAttribute method!!", e);
                }
                catch (NotPresentException e)
                {
                    TestLog.LogInfo("Invalid NotPresentException, getAttribute method!!");
                    throw new Exception("Invalid NotPresentException, getAttribute method!!", e);
                }

                TestLog.LogInfo("hDO.GetAttribute(tagP) executed");
                // Casting the returned tag to int keeps its bits, so the comparison matches tagP
                // even when tagP is negative from a high group value.
                if (attr != null && tagP == (int)attr.Tag)
                {
                    TestLog.LogInfo("Tag " + tagP + " present in HDO (getAttribute method)");
                }
                else
                {
                    TestLog.LogInfo("Tag " + tagP + " not present in HDO (getAttribute method)!!");
                    throw new Exception("Tag not present in HDO!!");
                }

                TestLog.LogInfo("Check NotPresentException for getAttribute method when a tag which is not present is passed");
                try
                {
                    // A null result counts as not present and is routed to the NotPresentException
                    // catch, which passes; a thrown NotPresentException passes the same way.
                    if (hDO.GetAttribute((uint)tagA) is null)
                    {
                        throw new NotPresentException();
                    }
                    TestLog.LogInfo("Valid NotPresentException not got, getAttribute method!!");
                    // This plain Exception is not caught by either handler below, so a returned
                    // attribute for the absent tag reaches the outer catch and fails the test.
                    throw new Exception("Valid NotPresentException not got!!");
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttribute method!!");
                    throw new Exception("Invalid FailException!!", e);
                }
                catch (NotPresentException)
                {
                    TestLog.LogInfo("Valid NotPresentException, getAttribute method");
                }
            }
            catch (Exception)
            {
                // throw; rethrows the original exception with its stack trace, so the runner sees
                // the specific failure after this generic log line.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }

        /// <summary>
        /// Test cleanup code.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // Only the object and dictionary are cleared; the other fields are overwritten by Init
            // at the start of the next run.
            hDO = null;
            dD = null;
        }
    }
}
