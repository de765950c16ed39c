using System.Collections;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using NUnit.Framework;
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Verifies if the data of one data object is properly inited into HierarchcalDataObject.
	/// Step 1: Fetch data object by setting values and types for attributes and tags using TestLogger.
	/// Step 2: Initialize and validate data to HierarchicalDataObject.InitFrom(IDataObject).
	///Verify
	/// 1) An invalid FailException is not returned. 2) The HierarchicalDataObject is properly inited
	/// </summary>
    [TestFixture]
    public class HDOIPMSDOInitFromTestCase : CompSubtest
    {
        /*contextBroker is the IBroker through which objects are created.
         * dataObjectProperty is dataDictionary on which construction of data object depends.
         * dOType is the DataObject type name.
        */
        private IBroker contextBroker;
        private string dataObjectProperty;
        private string dOType;

        /// <summary>
        /// This method will be run for each data object test case. 
        /// The input data object contains all test specific parameters.
        /// dataObjectProperty contains the name of the dictionary file having the settings of the attribute and tag of the data object.
        /// dOType contains the name of the DataObject
         /// </summary>
        /// <param name="testInput">Represents all the test specific parameters</param>
        public void Init(IDataObject testInput)
        {
            //Get the test input params
            contextBroker = Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Broker.GetBroker("DICOM");
            // The broker is fetched before the input is checked. The input needs at least two
            // entries, the dictionary bundle name and then the data object type, or indexing
            // throws IndexOutOfRangeException.
            string[] testParams = testInput.GetString(0x8001000B);

            if (null == testParams)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new System.Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(", ", testParams));
            dataObjectProperty = testParams[0];
            dOType = testParams[1];
        }


        /// <summary>
        /// This method is run for each data object test case
        /// </summary>
        /// <param name="testInput">Represents all the test specific parameters</param>
        [DataObjectTest(TargetXmlFiles = new string[] { 
			"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
			"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            //Call initializing method
            Init(testInput);

            // Init runs before this try, so bad input skips the "Test Failed!!" log. Every failure
            // below reaches the outer catch, which logs and rethrows with the original exception
            // and stack intact.
            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDataObjectInitFromTestCase...");

                //Create information model and set the attributes and tags
                IDataDictionary dictionary;

                try
                {
                    // Only InitializationException is wrapped with the bundle name. Any other
                    // exception from dictionary creation goes straight to the outer catch.
                    dictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException e)
                {
                    string errorMsg = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + e.Message;
                    TestLog.LogInfo(errorMsg);
                    throw new System.Exception(errorMsg, e);
                }

                //Create data object through broker
                IDataObject dO;

                try
                {
                    // dO has to stay uninitialized until the first InitFrom check, which relies on
                    // InitFrom rejecting an uninitialized source.
                    dO = (IDataObject)contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for data object!!");
                    throw new System.Exception("BrokerObjectCreationException!!", ex);
                }

                TestLog.LogInfo("data object created");

                //Create HierarchicalDataObject
                IHierarchicalDataObject hDO2;
                try
                {
                    hDO2 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for hDO2 object!!");
                    throw new System.Exception("BrokerObjectCreationException!!", ex);
                }

                TestLog.LogInfo("An instance of HDO object created");

                // Try to Init from DataObject before initialization of data object. Verify FailException is issued.
                bool exceptionFlag = false;
                // This step must come before dO.Init, because once dO is initialized the call is
                // expected to succeed. Only FailException sets the flag; any other exception
                // escapes and fails the test. Later steps rely on hDO2 still accepting InitFrom
                // after this rejected call.
                TestLog.LogInfo("Initialize hDO2 from dO before initialization of dO, check for exception");
                try
                {
                    hDO2.InitFrom(dO);
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, initFrom method");
                    exceptionFlag = true;
                }

                if (!exceptionFlag)
                {
                    TestLog.LogInfo("Valid FailException not got for initFrom method!!");
                    throw new System.Exception("Valid FailException not got!!");
                }

                //Try to initialize Data Object with Type and dictionary
                try
                {
                    ((IPkgDataObject)dO).Init(dOType, dictionary);
                }
                catch (FailException fe)
                {
                    TestLog.LogInfo("FailException in init method" + fe.Message + "!!");
                    throw new System.Exception(fe.Message + "!!", fe);
                }

                TestLog.LogInfo("dO initialized with dataobject type and data dictionary");

                //Try to initialize hDO from dataObject
                try
                {
                    // Here a FailException is a failure, since dO now has a type and a dictionary.
                    hDO2.InitFrom(dO);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got for initFrom method!!");
                    throw new System.Exception("Invalid FailException got!!", e);
                }

                TestLog.LogInfo("Initialization of hDO2 from dO successful");

                //Get the type of the hierarchical DO and verify
                string dOType2;
                try
                {
                    dOType2 = hDO2.Type;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("FailException in getType method of hDO2 " + ex.Message + "!!");
                    throw new System.Exception("FailException in getType method!!", ex);
                }

                TestLog.LogInfo("hDO2.Type executed");

                // The type read back from hDO2 must equal the one dO was initialized with, so
                // InitFrom has to carry the type across.
                if (dOType.CompareTo(dOType2) == 0)
                {
                    TestLog.LogInfo("dOType is equal to erDOTypeOfdO2");
                }

                else
                {
                    TestLog.LogInfo("dOType is not equal to erDOTypeOfdO2!!");
                    throw new System.Exception("dOType is not equal to erDOTypeOfdO2!!");
                }

                //Get the number of attributes in dO and hDO2 and verify
                int noOfAttributes = 0;
                int noOfAttributes2 = 0;

                try
                {
                    // The counts are compared first so that the tag arrays read afterwards can be
                    // matched index by index.
                    noOfAttributes = dO.NumberOfAttributes;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method of dO!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("dO.GetNumberOfAttributes() executed");

                try
                {
                    noOfAttributes2 = hDO2.NumberOfAttributes;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method of hDO2!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("hDO2.GetNumberOfAttributes() executed");

                if (noOfAttributes == noOfAttributes2)
                {
                    TestLog.LogInfo("noOfAttributes is equal to noOfAttributes2");
                }

                else
                {
                    TestLog.LogInfo("noOfAttributes is not equal to noOfAttributes2!!");
                    throw new System.Exception("noOfAttributes is not equal to noOfAttributes2!!");
                }

                // Each one-element array holds one count. The checks against element 0 compare the
                // returned tag array length with that count.
                int[] maxPossibleValuesOfTags = new int[] { noOfAttributes };
                int[] maxPossibleValuesOfTags2 = new int[] { noOfAttributes2 };
                uint[] attrTags = new uint[noOfAttributes];
                uint[] attrTags2 = new uint[noOfAttributes2];
                int actualNumberOfTagsReturned;
                int actualNumberOfTagsReturned2;

                //Get the attribute tags of attributes in dO and hDO and verify.
                try
                {
                    // attrTags now refers to the array the property returns, and its Length is
                    // what the following checks test.
                    attrTags = dO.AttributeTags;
                    actualNumberOfTagsReturned = attrTags.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributeTags method of dO!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("dO.GetAttributeTags() executed");

                if (noOfAttributes != actualNumberOfTagsReturned)
                {
                    TestLog.LogInfo("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                    throw new System.Exception("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                }

                if (actualNumberOfTagsReturned != maxPossibleValuesOfTags[0])
                {
                    TestLog.LogInfo("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                    throw new System.Exception("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                }

                try
                {
                    attrTags2 = hDO2.AttributeTags;
                    actualNumberOfTagsReturned2 = attrTags2.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributeTags method of hDO2!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("hDO2.GetAttributeTags() executed");

                if (noOfAttributes2 != actualNumberOfTagsReturned2)
                {
                    TestLog.LogInfo("noOfAttributes2 is not equal to actualNumberOfTagsReturned2!!");
                    throw new System.Exception("noOfAttributes2 is not equal to actualNumberOfTagsReturned2!!");
                }

                if (actualNumberOfTagsReturned2 != maxPossibleValuesOfTags2[0])
                {
                    TestLog.LogInfo("actualNumberOfTagsReturned2 is not equal to maxPossibleValuesOfTags2!!");
                    throw new System.Exception("actualNumberOfTagsReturned2 is not equal to maxPossibleValuesOfTags2!!");
                }

                // Equal lengths keep attrTags2[i] in range in the loop below, so this check must
                // stay ahead of it.
                if (actualNumberOfTagsReturned != actualNumberOfTagsReturned2)
                {
                    TestLog.LogInfo("Number of tags mismatch in dO and hDO2, (getAttributeTags method)!!");
                    throw new System.Exception("Number of tags mismatch in dO and hDO2!!");
                }

                TestLog.LogInfo("Number of tags of dO and hDO2 are equal");

                //Compare the tags in the tag lists of dO and hDO

                for (int i = 0; i < attrTags.Length; i++)
                {
                    // Tags are matched by position, so dO and hDO2 must report their tags in the
                    // same order, not just the same set.
                    if (attrTags[i] == attrTags2[i])
                    {
                        TestLog.LogInfo("Tag " + attrTags[i] + " equal to " + attrTags2[i]);
                    }

                    else
                    {
                        TestLog.LogInfo("Tag" + attrTags[i] + " not equal to " + attrTags2[i] + " (getAttributeTags method)!!");
                        throw new System.Exception("Tag " + attrTags[i] + " not equal to " + attrTags2[i] + "!!");
                    }

                    //Compare the attribute values of each tag for HDO and dO

                    TestLog.LogInfo("Compare getAttributeValue of hDO2 and dO for equality for all tags");

                    try
                    {
                        IDataAttributeValue dataAttrVal;
                        IDataAttributeValue dataAttrVal2;

                        dataAttrVal = dO.GetAttributeValue(attrTags[i]);
                        dataAttrVal2 = hDO2.GetAttributeValue(attrTags2[i]);
                        // Two null values count as equal. A null value in dO with a non-null one
                        // in hDO2 falls to the else branch and fails.
                        if (dataAttrVal == null && dataAttrVal2 == null)
                        {
                            TestLog.LogInfo("Attribute values corresponding to" + attrTags[i] + " and " + attrTags2[i] + " are equal, both equal to null");
                        }
                        else if (dataAttrVal != null && dataAttrVal.Compare(dataAttrVal2) == CompareResult.Equal)
                        {
                            TestLog.LogInfo("Attribute values corresponding to" + attrTags[i] + " and " + attrTags2[i] + " are equal");
                        }

                        else
                        {
                            TestLog.LogInfo("Attribute values corresponding to" + attrTags[i] + "and" + attrTags2[i] + " are not equal");
                            throw new System.Exception("Attribute values are not equal");
                        }
                    }

                    catch (NotPresentException e)
                    {
                        // A NotPresentException for a tag that AttributeTags just listed is
                        // treated as a failure.
                        TestLog.LogInfo("Invalid NotPresentException");
                        throw new System.Exception("Invalid NotPresentException", e);
                    }

                    catch (FailException e)
                    {
                        TestLog.LogInfo("Invalid FailException");
                        throw new System.Exception("Invalid FailException", e);
                    }

                }



                //Verify at last level that the attributes in dO and hDO are the same. This is redundant but since client may use getAttributes, it is important that the
                //attributes list should be the same for dO and hDO.

                //Get the list of attributes(IDataAttribute(tag and dataAttrVal info) list) of dO and hDO
                IList dataAttributesOC, dataAttributesOC2;
                try
                {
                    dataAttributesOC = dO.Attributes;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributes method of dO!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("dO.GetAttributes() executed");

                try
                {
                    dataAttributesOC2 = hDO2.Attributes;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributes method of hDO2!!");
                    throw new System.Exception("Invalid FailException!!", ex);
                }

                TestLog.LogInfo("hDO2.GetAttributes() executed");

                //Get the sizes of the attribute lists of dO and hDO
                int dataAttrOCsize = dataAttributesOC.Count;

                TestLog.LogInfo("dataAttributesOC.GetSize() executed");

                int dataAttrOCsize2 = dataAttributesOC2.Count;

                TestLog.LogInfo("dataAttributesOC2.GetSize() executed");

                //Compare the sizes, they should be same
                if (dataAttrOCsize != dataAttrOCsize2)
                {
                    TestLog.LogInfo("dataAttrOCsize is not equal to dataAttrOCsize2!!");
                    throw new System.Exception("oredered collection sizes of data attributes not equal");
                }

                TestLog.LogInfo("oredered collection sizes of data attributes are equal");

                /*From each element in the list of attributes of dO, extract the "tag" and compare with the "tag"
                 * of the corresponding element of the list of attributes of hDO
                */

                TestLog.LogInfo("From ordered collection, get IDataAttribute.");
                TestLog.LogInfo("From IDataAttribute, get Tag.");
                TestLog.LogInfo("Iterate through all elements of OC and OC2 and compare tags for equality");


                IDataAttribute dataAttr = null;
                IDataAttribute dataAttr2 = null;

                // Indexing dataAttributesOC2 stays in range only because the sizes were found
                // equal above. An element that is not an IDataAttribute throws
                // InvalidCastException, which the outer catch reports.
                for (int i = 0; i < dataAttrOCsize; i++)
                {
                    dataAttr = (IDataAttribute)dataAttributesOC[i];
                    dataAttr2 = (IDataAttribute)dataAttributesOC2[i];


                    // Compared by position, so both attribute lists must keep the same order.
                    if (dataAttr.Tag != dataAttr2.Tag)
                    {
                        TestLog.LogInfo("tags not equal, getAttributes method!!");
                        throw new System.Exception("tags not equal, getAttributes method!!");
                    }

                    TestLog.LogInfo("tags are equal, getAttributes method");

                }

                // Try to re-init hDO2 from dO
                TestLog.LogInfo("Call initFrom after initFrom, check for exception as the HDO has already been initialised.");
                // The flag is reused from the first InitFrom check and must be reset here, or its
                // leftover true would pass this check with no exception.
                exceptionFlag = false;
                try
                {
                    // A second InitFrom on an already initialized hDO2 must throw FailException. A
                    // call that succeeds fails the test.
                    hDO2.InitFrom(dO);
                }
                catch (FailException)
                {
                    exceptionFlag = true;
                    TestLog.LogInfo("Valid FailException got for initFrom method");
                }

                if (!exceptionFlag)
                {
                    TestLog.LogInfo("Valid FailException not got for initFrom method!!");
                    throw new System.Exception("Valid FailException not got for initFrom method!!");
                }

            }

            catch (System.Exception)
            {
                TestLog.LogError("Test Failed!!");
                // Rethrows the same exception with its stack after the failure is logged.
                throw;
            }

        }
    }
}
