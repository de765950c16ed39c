/*
 * Checks RemoveAttribute on a hierarchical data object in three cases: before initialisation, on a
 * mandatory attribute, and on an added non-mandatory attribute. Init reads the data object
 * property, the DO type and two tags, tagM and tagN, from a string array in the test input.
 * Execute builds a dictionary and an hDO through the "DICOM" broker and expects RemoveAttribute to
 * fail before the hDO's Init. After Init it loads the mandatory attributes, and it expects
 * removing the tagM attribute to fail and leave that attribute in place. It then adds a new
 * attribute with tagN, removes it, and confirms through HasAttribute that it is gone.
 */
using System;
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
    /// tests IDataObject RemoveAttribute(IDataAttribute aAttribute) method.
    /// </summary>
    [NUnit.Framework.TestFixture]
    public class HDOIPMSDOModifyRemoveAttributeTestCase : CompSubtest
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
        /// Mandatory attribute tag
        /// </summary>
        private int tagM;

        /// <summary>
        /// non-mandatory attribute tag
        /// </summary>
        private int tagN;

        /// <summary>
        /// Sets all four fields Execute reads. It throws on a null array, and the indexing below
        /// throws when the array holds fewer than six entries.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            // One broker context creates the hDO, the new attribute and the dictionary.
            contextBroker = Broker.GetBroker("DICOM");

            // Every parameter is taken by position from this one multi-valued string entry.
            String[] tmp = testInput.GetString(0x8001000B);

            // An empty array is not caught here. It fails at tmp[0] with an index error after
            // being logged.
            if (null == tmp)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(", ", tmp));

            // The layout is: 0 data object property, 1 DO type, 2 and 3 group and element of tagM,
            // 4 and 5 group and element of tagN.
            dataObjectProperty = tmp[0];
            dOType = tmp[1];

            // The parts must be bare hex digits, because the "0x" prefix is added here and a
            // doubled prefix makes Convert.ToInt32 throw a FormatException.
            int group = Convert.ToInt32("0x" + tmp[2], 16);
            int element = Convert.ToInt32("0x" + tmp[3], 16);

            // The group fills the high 16 bits and the masked element the low bits. For group
            // "0008" and an element "0016" that the mask leaves unchanged, tagM is 0x00080000 +
            // 0x16 = 0x00080016.
            tagM = (group << 16) + (element & Constants.MASK_16LSB);

            int group1 = Convert.ToInt32("0x" + tmp[4], 16);
            int element1 = Convert.ToInt32("0x" + tmp[5], 16);

            // tagN is built the same way. It must name an attribute that can be added and then
            // removed, while tagM must name one that LoadMandatoryAttributes puts into the hDO.
            tagN = (group1 << 16) + (element1 & Constants.MASK_16LSB);
        }

        [DataObjectTest(TargetXmlFiles = new String[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try block, so input errors are not logged as "Test Failed!!".
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDOModifyRemoveAttributeTestCase...");

                IDataDictionary dictionary;
                try
                {
                    // The hDO's Init below needs this dictionary, and LoadMandatoryAttributes
                    // receives it as well.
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
                    // The cast is explicit, so a broker object without this interface throws an
                    // InvalidCastException, which no inner catch handles.
                    hDO = (IHierarchicalDataObject)(contextBroker.CreateInstance("IHierarchicalDataObject"));
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                TestLog.LogInfo("HDO object created");

                TestLog.LogInfo("Check removeAttribute method for valid exception when the HDO object is not yet initialised.");
                // A null argument is passed here. The test passes this step only if
                // RemoveAttribute raises FailException on the uninitialised hDO, and any other
                // exception type goes to the outer catch.
                bool validExpHit = false;
                try
                {
                    ((IDataObjectModify)hDO).RemoveAttribute(null);
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised");
                    validExpHit = true;
                }

                if (!validExpHit)
                {
                    TestLog.LogInfo("Valid FailException not got when HDO is not yet initialised!!");
                    throw new Exception("Valid FailException not got when HDO is not yet initialised!!");
                }

                // Initialise the HDO
                try
                {
                    ((IPkgDataObject)hDO).Init(dOType, dictionary);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method" + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("HDO initialized");

                // Mandatory Attributes must be loaded in the HDO prior to their removal
                if (!LoadMandatoryAttributes(hDO, dictionary))
                {
                    TestLog.LogInfo("Could not load mandatory attributes!!");
                    throw new Exception("Could not load mandatory attributes!!");
                }

                // get attribute from HDO (Mandatory attribute)
                IDataAttribute attributeM = null;
                try
                {
                    // A null result is turned into NotPresentException, so both ways of reporting
                    // absence lead to the same failure message.
                    attributeM = hDO.GetAttribute((uint)tagM);
                    if (null == attributeM)
                    {
                        throw new NotPresentException();
                    }
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, tagM, getAttribute method!!");
                    throw new Exception("Invalid FailException, tagM, getAttribute method!!", e);
                }
                catch (NotPresentException e)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagM, getAttribute method!!");
                    throw new Exception("Invalid NotPresentException, tagM, getAttribute method!!", e);
                }

                TestLog.LogInfo("Mandatory attribute got from HDO");

                TestLog.LogInfo("Try removeAttribute on mandatory attribute and check for valid exception");
                // The flag is reset, because the earlier expected failure left it true and would
                // otherwise hide a RemoveAttribute call that does not throw.
                validExpHit = false;
                try
                {
                    ((IDataObjectModify)hDO).RemoveAttribute(attributeM);
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, mandatory attribute cannot be removed");
                    validExpHit = true;
                }

                if (!validExpHit)
                {
                    TestLog.LogInfo("Valid FailException not got when trying to remove a mandatory attribute!!");
                    throw new Exception("Valid FailException not got when trying to remove a mandatory attribute!!");
                }

                // Check whether attribute still present
                bool bHasAttribute = false;
                try
                {
                    // Even after the expected exception, the attribute must still be present. This
                    // catches a remove that throws but has already taken the attribute out.
                    bHasAttribute = hDO.HasAttribute((uint)tagM);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got, HDO is already initialised, tagM, hasAttribute method!!");
                    throw new Exception("Invalid FailException got, HDO is already initialised, tagM, hasAttribute method!!", e);
                }

                TestLog.LogInfo("hDO.HasAttribute(tagM) executed");

                if (bHasAttribute)
                {
                    TestLog.LogInfo("Mandatory attribute is present in HDO");
                }
                else
                {
                    TestLog.LogInfo("Mandatory attribute is removed from HDO!!");
                    throw new Exception("Mandatory attribute is removed from HDO!!");
                }

                // creation of IDataAttribute object (New DataAttribute (1) to be added)
                IDataAttribute nonMandAttr;
                try
                {
                    // The non-mandatory attribute is created fresh and added by the test itself,
                    // so the removal step does not depend on what LoadMandatoryAttributes loaded.
                    nonMandAttr = (IDataAttribute)(contextBroker.CreateInstance("IDataAttribute"));
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for nonMandAttr object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }

                TestLog.LogInfo("non mandatory attribute object created");

                // Initialise nonMandAttr with tagN
                try
                {
                    // The unchecked (uint) cast keeps tagN's bits, even when a high group made the
                    // int negative.
                    nonMandAttr.Init((uint)tagN);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("data attribute already initialised!!");
                    throw new Exception("data attribute already initialised!!", e);
                }

                TestLog.LogInfo("nonMandAttr initialized with tagN");

                // add nonMandAttr to HDO
                try
                {
                    ((IDataObjectModify)hDO).AddAttribute(nonMandAttr);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got, data attribute already initialised!!");
                    throw new Exception("Invalid FailException got data attribute already initialised!!", e);
                }

                TestLog.LogInfo("nonMandAttr added to HDO after initialisation");

                // get attribute corresponding to nonMandAttr(Non-Mandatory attribute)
                IDataAttribute attributeN = null;
                try
                {
                    // The attribute handed to RemoveAttribute is the one the hDO returns for tagN,
                    // not the nonMandAttr reference added above.
                    attributeN = hDO.GetAttribute((uint)tagN);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, tagN, getAttribute method!!");
                    throw new Exception("Invalid FailException, tagN, getAttribute method!!", e);
                }
                catch (NotPresentException e)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagN, getAttribute method!!");
                    throw new Exception("Invalid NotPresentException, tagN, getAttribute method!!", e);
                }

                TestLog.LogInfo("Non-mandatory attribute got from HDO");

                // remove attribute from HDO
                try
                {
                    ((IDataObjectModify)hDO).RemoveAttribute(attributeN);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, not able to remove non-mandatory attribute!!");
                    throw new Exception("not able to remove non-mandatory attribute!!", e);
                }

                TestLog.LogInfo("hDO.RemoveAttribute(attributeN) executed");

                // Check whether attribute still present
                bool bHasAttributeN = true;
                try
                {
                    bHasAttributeN = hDO.HasAttribute((uint)tagN);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got, HDO is already initialised, tagN, hasAttribute method!!");
                    throw new Exception("Invalid FailException got, HDO is already initialised, tagN, hasAttribute method!!", e);
                }

                TestLog.LogInfo("hDO.HasAttribute(tagN) executed");

                // The test succeeds only when HasAttribute reports tagN absent after the removal,
                // and this is the last check before Execute returns.
                if (!bHasAttributeN)
                {
                    TestLog.LogInfo("Non-Mandatory attribute removed from HDO");
                }
                else
                {
                    TestLog.LogInfo("Unable to remove Non-Mandatory attribute from HDO!!");
                    throw new Exception("Unable to remove Non-Mandatory attribute from HDO!!");
                }
            }
            catch (Exception)
            {
                // Every failure inside the try gets one error entry and is rethrown with its
                // original stack, so the framework records the failing step.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }
    }
}
