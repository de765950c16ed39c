/*
 * Checks that an attribute can be added to a hierarchical data object only after that object is
 * initialised, and that the added attribute keeps the tag and both representations it was given.
 * Init reads the data object property, the DO type, the tag parts and two representation numbers
 * from a string array in the test input and stores them in fields. Execute then builds a
 * dictionary and an hDO through the "DICOM" broker. It expects AddAttribute to fail before the
 * hDO's Init, initialises the hDO, builds and adds the attribute, then reads it back by tag and
 * compares each stored value.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Tests the method public void AddAttribute(IDataAttribute aAttribute)
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOModifyAddNewAttributeTestCase : CompSubtest
    {
        /// <summary>
        /// context broker
        /// </summary>
        private IBroker contextBroker;

        /// <summary>
        /// data object property
        /// </summary>
        private string dataObjectProperty;

        /// <summary>
        /// DO type
        /// </summary>
        private string dOType;

        /// <summary>
        /// tag of the attribute to add
        /// </summary>
        private int newTag;

        /// <summary>
        /// dorlelio representation of the attribute to add
        /// </summary>
        private int dorlelioRepn;

        /// <summary>
        /// dicom representation of the attribute to add
        /// </summary>
        private int dicomRepn;

        /// <summary>
        /// Fills every field Execute relies on, so it has to run before any other step. It throws
        /// on a null input array, and the indexing below throws when the array has fewer than six
        /// entries.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            // This broker creates the hDO, the attribute and the dictionary, so all three come
            // from the same broker context.
            contextBroker = Broker.GetBroker("DICOM");

            // All six test parameters come from this one multi-valued string entry, and their
            // position in the array decides their meaning.
            String[] tmp = testInput.GetString(0x8001000B);

            // Only null is rejected here. An empty array passes, is logged as "Input = ", and then
            // fails at tmp[0] with an index error.
            if (null == tmp)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(", ", tmp));

            // The layout is: 0 data object property, 1 DO type, 2 group, 3 element, 4 DICOM
            // representation, 5 dorlelio representation.
            dataObjectProperty = tmp[0];
            dOType = tmp[1];

            // Group and element must be bare hex digits, because the code adds the prefix itself.
            // An input that already starts with "0x" becomes "0x0x..." and Convert.ToInt32 throws
            // a FormatException.
            int group = Convert.ToInt32("0x" + tmp[2], 16);
            int element = Convert.ToInt32("0x" + tmp[3], 16);

            // The group goes in the high 16 bits and the masked element in the low bits. For group
            // "0010" and an element "0020" that the mask leaves unchanged, newTag is 0x00100000 +
            // 0x20 = 0x00100020. A group of 0x8000 or above sets the sign bit, so newTag turns
            // negative, but the later (uint) casts keep the same bits.
            newTag = (group << 16) + (element & Constants.MASK_16LSB);

            // Unlike the tag parts, both representations are parsed as decimal integers, and a
            // non-numeric value throws a FormatException.
            dicomRepn = int.Parse(tmp[4]);
            dorlelioRepn = int.Parse(tmp[5]);
        }

        [DataObjectTest(TargetXmlFiles = new String[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try block, so bad input fails the test without the "Test
            // Failed!!" error log.
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDOModifyAddNewAttributeTestCase...");

                IDataDictionary dictionary;
                try
                {
                    // The dictionary has to exist before the hDO's Init, which takes it together
                    // with the DO type.
                    dictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException e)
                {
                    string debugString = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + e.Message;
                    TestLog.LogInfo(debugString);
                    throw new Exception(debugString, e);
                }
                // creation of IHierarchicalDataObject object
                IHierarchicalDataObject hDO;
                try
                {
                    // The broker result is cast explicitly, so an object that does not implement
                    // the interface throws an InvalidCastException rather than a
                    // BrokerObjectCreationException.
                    hDO = (IHierarchicalDataObject)(contextBroker.CreateInstance("IHierarchicalDataObject"));
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                TestLog.LogInfo("HDO object created");

                // creation of IDataAttribute object (New DataAttribute (1) to be added)
                IDataAttribute newAttribute;
                try
                {
                    newAttribute = (IDataAttribute)(contextBroker.CreateInstance("IDataAttribute"));
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for newAttribute object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                TestLog.LogInfo("new attribute object created");

                // add new attribute before init of HDO, check for valid exception
                TestLog.LogInfo("Add newAttribute before init of HDO, check for valid exception.");
                // Only a FailException from AddAttribute on the uninitialised hDO sets the flag.
                // If the call returns normally the check below fails the test, and any other
                // exception type goes straight to the outer catch.
                bool validExpHit = false;
                try
                {
                    ((IDataObjectModify)hDO).AddAttribute(newAttribute);
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised");
                    validExpHit = true;
                }

                if (!validExpHit)
                {
                    TestLog.LogInfo("Valid FailException not got when HDO is not yet initialised!!");
                    throw new Exception("Valid FailException not got whenHDO is not yet initialised!!");
                }

                // Init the HDO
                try
                {
                    ((IPkgDataObject)hDO).Init(dOType, dictionary);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method " + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("HDO Initialized");

                // Initialise newAttribute with newTag
                try
                {
                    // The attribute's Init takes a uint, and the unchecked cast keeps the bit
                    // pattern of newTag, including a sign bit set by a high group.
                    newAttribute.Init((uint)newTag);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("data attribute already initialised!!");
                    throw new Exception("data attribute already initialised!!", e);
                }

                TestLog.LogInfo("newAttribute Initialized with newTag");

                // set DICOMRepresentation for newAttribute
                try
                {
                    ((IPkgDataAttribute)newAttribute).DICOMRepresentation = dicomRepn;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got when trying to set dicom representation, attribute already initialised!!");
                    throw new Exception("Invalid FailException got when trying to set dicom representation, data attribute already initialised!!", e);
                }

                TestLog.LogInfo("DICOMRepresentation of newAttribute set");

                // set DORLELIORepresentation for newAttribute
                try
                {
                    ((IPkgDataAttribute)newAttribute).DORLELIORepresentation = dorlelioRepn;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got when trying to set dorlelio representation, attribute already initialised!!");
                    throw new Exception("Invalid FailException got when trying to set dorlelio representation, data attribute already initialised!!", e);
                }

                TestLog.LogInfo("dorlelio value representation of newAttribute set");

                // add newAttribute to HDO
                try
                {
                    ((IDataObjectModify)hDO).AddAttribute(newAttribute);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got, data attribute already initialised!!");
                    throw new Exception("Invalid FailException got data attribute already initialised!!", e);
                }

                TestLog.LogInfo("newAttribute added after initialisation");

                // check the added attribute
                // check whether attribute got added: get the tag for added attribute
                TestLog.LogInfo("getAttribute corresponding to newTag");

                IDataAttribute attributeGot = null;
                try
                {
                    // The attribute is fetched by tag and not taken from the newAttribute
                    // reference, so the checks below read what the hDO actually stores.
                    attributeGot = hDO.GetAttribute((uint)newTag);
                    // A null result is turned into NotPresentException, so a missing attribute
                    // reported as null and one reported by a thrown exception end in the same
                    // failure.
                    if (null == attributeGot)
                    {
                        throw new NotPresentException();
                    }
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

                TestLog.LogInfo("check properties of attribute to ensure that the newAttribute has been added to the HDO.");

                // check for erTag
                int erTag;
                try
                {
                    // The uint tag is cast back to int, so it can be compared bit for bit with
                    // newTag, which was also built as an int.
                    erTag = (int)attributeGot.Tag;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, Data Attribute already initialised, getTag method!!");
                    throw new Exception("Invalid FailException, Data Attribute already initialised, getTag method!!", e);
                }

                TestLog.LogInfo("tag got from attribute");

                // A tag that comes back different from the one passed to the attribute's Init
                // fails the test. The two representation checks below follow the same pattern.
                if (erTag == newTag)
                {
                    TestLog.LogInfo("erTag is equal to newTag");
                }
                else
                {
                    TestLog.LogInfo("erTag is not equal to newTag!!");
                    throw new Exception("erTag is not equal to newTag!!");
                }

                // check for erDicomRepn
                int erDicomRepn;
                try
                {
                    erDicomRepn = attributeGot.DICOMRepresentation;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, Data Attribute already initialised, getDICOMRepresentation method!!");
                    throw new Exception("Invalid FailException, Data Attribute already initialised, getDICOMRepresentation method!!", e);
                }

                TestLog.LogInfo("dicom representation got from attribute");

                // The value must equal the one parsed from tmp[4] and set on the attribute before
                // it was added.
                if (erDicomRepn == dicomRepn)
                {
                    TestLog.LogInfo("erDicomRepn is equal to dicomRepn");
                }
                else
                {
                    TestLog.LogInfo("erDicomRepn is not equal to dicomRepn!!");
                    throw new Exception("erDicomRepn is not equal to dicomRepn!!");
                }

                // check for erDORLELIORepn
                int erDORLELIORepn;

                try
                {
                    erDORLELIORepn = attributeGot.DORLELIORepresentation;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, Data Attribute already initialised, getDORLELIORepresentation method!!");
                    throw new Exception("Invalid FailException, Data Attribute already initialised, getDORLELIORepresentation method!!", e);
                }
                TestLog.LogInfo("DORLELIO value representation got from attribute");

                // This is the last check, and reaching its equal branch is the only way Execute
                // returns without throwing.
                if (erDORLELIORepn == dorlelioRepn)
                {
                    TestLog.LogInfo("erDORLELIORepn is equal to dorlelioRepn");
                }
                else
                {
                    TestLog.LogInfo("erDORLELIORepn is not equal to dorlelioRepn!!");
                    throw new Exception("erDORLELIORepn is not equal to dorlelioRepn!!");
                }
            }
            catch (Exception)
            {
                // Every failure inside the try, whether wrapped or thrown directly, gets one error
                // entry and is then rethrown with its original stack, so the test framework still
                // sees it.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }
    }
}
