/*
 * Runs a data-driven NUnit check that one data object can be copied from another with InitFrom.
 * Init reads a bundle name and a data object type from the test input. Execute builds a dictionary
 * from the bundle and creates two data objects through the "DICOM" broker. Copying from the
 * uninitialized first object must throw FailException; after the first object is initialized with
 * the type and dictionary, copying must succeed and both objects must agree on type, attribute
 * count, tag list, attribute values and attribute collection tags. A second copy into the already
 * initialized target must throw again.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using System.Collections;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using NUnit.Framework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;

    /// <summary>
    /// This class checks the behavior of IPMSDataObject.IPMSDataObjectInitFrom method to verify the functionality.
    /// </summary>
    [NUnit.Framework.TestFixtureAttribute]
    public class DOIPMSDOInitFromTestCase : CompSubtest
    {
        /// <summary>
        /// Fetched in Init. It creates both data objects and, cast to the concrete Broker, is
        /// passed to CompTestUtil.CreateDictionary.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// First input string: the bundle name used to build the data dictionary and quoted in the
        /// error message when that fails.
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Second input string: the type passed to the source object's Init, and the value the
        /// copied object's Type must equal.
        /// </summary>
        private string dOType;

        /// <summary>
        /// Set up method for getting and setting input.
        /// </summary>
        /// <param name="testInput">apInput</param>
        public void Init(IDataObject testInput)
        {
            // Looks up the broker by the name "DICOM" on every call, so Execute must call Init
            // before it uses the broker.
            this.contextBroker = Broker.GetBroker("DICOM");

            // The input must hold at least two strings; with fewer, the indexing below throws
            // IndexOutOfRangeException rather than the null message.
            string[] input = testInput.GetString(0x8001000B); // private tag of test data input param.
            // Only null is rejected here; an empty array passes this check and then fails at
            // input[0].
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            dataObjectProperty = input[0];
            dOType = input[1];
        }

        /// <summary>
        ///  This test method executes the test case.
        /// </summary>
        /// <param name="testInput">apInput</param>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", 
        "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs before the outer try, so its exceptions propagate without the "Test
            // Failed!!" error log.
            this.Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of DataObjectIPMSDataObjectInitFromTestCase...");

                // create data dictionary from bundle
                IDataDictionary dataDictionary;
                string errorMsg;
                try
                {
                    // InitializationException is rewrapped as a plain Exception whose message
                    // names the bundle, and the original is kept as the inner exception.
                    dataDictionary = CompTestUtil.CreateDictionary((Broker)this.contextBroker, this.dataObjectProperty);
                }
                catch (InitializationException e)
                {
                    errorMsg = "Error creating dictionary from bundle " + this.dataObjectProperty + ". Exception: " + e.Message;
                    TestLog.LogInfo(errorMsg);
                    throw new Exception(errorMsg, e);
                }

                // create a data object
                IDataObject dO;
                try
                {
                    // The instance is requested by the interface name as a string and cast; a
                    // creation failure is wrapped the same way as for the dictionary.
                    dO = (IDataObject)this.contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException forDataObject dO object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }
                TestLog.LogInfo("Data Object created");

                // create another instance of dataobject
                IDataObject dO2;
                try
                {
                    // A second, independent instance that serves as the target of every InitFrom
                    // call below.
                    dO2 = (IDataObject)this.contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException forDataObject dO2 object!!");
                    throw new Exception("BrokerObjectCreationException!!", e);
                }
                TestLog.LogInfo("Another instance of Data Object created");

                // set exception flag to false
                bool exceptionThrown = false;

                // Negative case: the source has not been given a type or dictionary yet, so
                // copying from it must raise FailException. Any other exception type escapes to
                // the outer catch.
                TestLog.LogInfo("Initialize dO2 from dO before initialization of dO, check for exception");
                try
                {
                    dO2.InitFrom(dO);  //  call the method
                }
                catch (FailException)
                {
                    TestLog.LogInfo("Valid FailException, initFrom method");
                    exceptionThrown = true;
                }

                // The flag is set only inside the catch, so an InitFrom that returns normally
                // fails the test here.
                if (!exceptionThrown)
                {
                    TestLog.LogInfo("Valid FailException not got for initFrom method!!");
                    throw new Exception("Valid FailException not got!!");
                }

                // call init on data object with the data type
                try
                {
                    ((IPkgDataObject)dO).Init(this.dOType, dataDictionary); //  call the method
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method" + e.Message + "!!");
                    throw new Exception(e.Message + "!!", e);
                }

                // The two-argument Init taking the type and dictionary is reached through the cast
                // to IPkgDataObject; from here on dO is the fully initialized source.
                TestLog.LogInfo("Data Object initialized with dataobject type and data dictionary");

                // initialize dO2
                try
                {
                    // This is the same call that had to fail above; now that dO is initialized it
                    // must succeed, and a FailException fails the test.
                    dO2.InitFrom(dO);  //  call the method
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException got for initFrom method!!");
                    throw new Exception("Invalid FailException got!!", e);
                }

                TestLog.LogInfo("Initialization of dO2 from dO successful");

                // call the getType method of initialized data object (dO2)
                string dOTypeFromdO2;
                try
                {
                    // The copied object's Type is read so it can be checked against the type the
                    // source was initialized with.
                    dOTypeFromdO2 = dO2.Type;  //  call the method
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in getType method of dO2" + e.Message + "!!");
                    throw new Exception("FailException in getType method!!", e);
                }

                TestLog.LogInfo("dO2.GetType() executed");

                // compare type from dO (erValue) and dO2
                int diff22 = this.dOType.CompareTo(dOTypeFromdO2);
                // string.CompareTo returns 0 only when the strings match. A null Type gives a
                // positive result and fails, because a non-null string compares greater than null.
                if (diff22 == 0)
                {
                    TestLog.LogInfo("dOType is equal to erDOTypeOfdO2");
                }
                else
                {
                    TestLog.LogInfo("dOType is not equal to erDOTypeOfdO2!!");
                    throw new Exception("dOType is not equal to erDOTypeOfdO2!!");
                }

                // Starting at 0 gives both counts a value before the guarded reads; each catch
                // throws, so the zeros never reach the comparison.
                int noOfAttributes = 0;
                int noOfAttributes2 = 0;
                
                // call the getNumberOfAttributes method of dO
                try
                {
                    noOfAttributes = dO.NumberOfAttributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method of dO!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO.GetNumberOfAttributes() executed");

                // call the getNumberOfAttributes method of dO2
                try
                {
                    noOfAttributes2 = dO2.NumberOfAttributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method of dO2!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO2.GetNumberOfAttributes() executed");

                // compare number of attributes from dO (erValue) and dO2
                if (noOfAttributes == noOfAttributes2)
                {
                    TestLog.LogInfo("noOfAttributes is equal to noOfAttributes2");
                }
                else
                {
                    TestLog.LogInfo("noOfAttributes is not equal to noOfAttributes2!!");
                    throw new Exception("noOfAttributes is not equal to noOfAttributes2!!");
                }

                // Single-element arrays holding each object's reported count; element 0 is the
                // bound that the returned tag arrays are checked against.
                int[] maxPossibleValuesOfTags = new int[] { noOfAttributes };
                int[] maxPossibleValuesOfTags2 = new int[] { noOfAttributes2 };

                // create instances of the array
                uint[] attributeTags = new uint[noOfAttributes];
                // These count-sized arrays are replaced by whatever AttributeTags returns, so the
                // checks use the returned array's length, not these sizes.
                uint[] attributeTags2 = new uint[noOfAttributes2];

                // all arrays are filled from first element onwards
                int noOfAttributeTagsReturned, noOfAttributeTags2Returned;

                // call the getAttributeTags method of dO
                try
                {
                    // The tag array's length must match NumberOfAttributes. For example, a count
                    // of 5 with 4 returned tags fails the check below.
                    attributeTags = dO.AttributeTags;
                    noOfAttributeTagsReturned = attributeTags.Length;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributeTags method of dO!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO.GetAttributeTags() executed");

                // compare number of attributes and number of tags
                if (noOfAttributes != noOfAttributeTagsReturned)
                {
                    TestLog.LogInfo("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                    throw new Exception("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                }

                // compare max number of tags and actual number of tags returned
                if (noOfAttributeTagsReturned != maxPossibleValuesOfTags[0])
                {
                    TestLog.LogInfo("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                    throw new Exception("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                }

                // call the getAttributeTags method of dO2
                try
                {
                    // The target object's tags get the same length checks against its own count
                    // before the two objects are compared with each other.
                    attributeTags2 = dO2.AttributeTags;
                    noOfAttributeTags2Returned = attributeTags2.Length;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributeTags method of dO2!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO2.GetAttributeTags() executed");

                // compare number of attributes and number of tags
                if (noOfAttributes2 != noOfAttributeTags2Returned)
                {
                    TestLog.LogInfo("noOfAttributes2 is not equal to actualNumberOfTagsReturned2!!");
                    throw new Exception("noOfAttributes2 is not equal to actualNumberOfTagsReturned2!!");
                }

                // compare max number of tags and actual number of tags returned
                if (noOfAttributeTags2Returned != maxPossibleValuesOfTags2[0])
                {
                    TestLog.LogInfo("actualNumberOfTagsReturned2 is not equal to maxPossibleValuesOfTags2!!");
                    throw new Exception("actualNumberOfTagsReturned2 is not equal to maxPossibleValuesOfTags2!!");
                }

                // compare number of tags from dO and dO2
                if (noOfAttributeTagsReturned != noOfAttributeTags2Returned)
                {
                    TestLog.LogInfo("Number of tags mismatch in dO and dO2, (getAttributeTags method)!!");
                    throw new Exception("Number of tags mismatch in dO and dO2!!");
                }

                TestLog.LogInfo("Number of tags of dO and dO2 are equal");

                // The lengths were checked equal just above, so indexing attributeTags2 with i
                // stays in range. The comparison is by position, so the same tags in a different
                // order fail.
                for (int i = 0; i < attributeTags.Length; i++)
                {
                    // compare tags from dO and dO2
                    if (attributeTags[i] != attributeTags2[i])
                    {
                        TestLog.LogInfo("Tag" + attributeTags[i] + " not equal to " + attributeTags2[i] + " (getAttributeTags method)!!");
                        throw new Exception("Tag " + attributeTags[i] + " not equal to " + attributeTags2[i] + "!!");
                    }

                    TestLog.LogInfo("Tag " + attributeTags[i] + " equal to " + attributeTags2[i]);

                    TestLog.LogInfo("Compare getAttributeValue of dO2 and dO for equality for all tags");

                    // get attribute values
                    try
                    {
                        // The names are crossed: dAVo2 holds the source object's value and dAVo
                        // holds the copied object's value for the same tag.
                        IDataAttributeValue dAVo2 = dO.GetAttributeValue(attributeTags[i]);
                        IDataAttributeValue dAVo = dO2.GetAttributeValue(attributeTags2[i]);

                        
                        // Both null counts as equal. If only the source value is null, control
                        // reaches the else branch and fails; otherwise the source value's Compare
                        // must return Equal against the copy's value, which may be null.
                        if (dAVo2 == null && dAVo == null)

                        {
                            TestLog.LogInfo("Attribute values corresponding to " + attributeTags[i] + 
                                " and " + attributeTags2[i] + " are equal, both equal to null");
                        }
                        else if (dAVo2 != null && dAVo2.Compare(dAVo) == CompareResult.Equal)
                        {
                            TestLog.LogInfo("Attribute values corresponding to " + attributeTags[i] + 
                                " and " + attributeTags2[i] + " are equal");
                        }
                        else
                        {
                            TestLog.LogInfo("Attribute values corresponding to " + attributeTags[i] +                        
                                "and" + attributeTags2[i] + " are not equal");
                            throw new Exception("Attribute values are not equal");
                        }
                    }
                    catch (NotPresentException e)
                    {
                        // Every tag came from AttributeTags, so a missing value or a FailException
                        // while reading one is treated as a test failure.
                        TestLog.LogInfo("Invalid NotPresentException");
                        throw new Exception("Invalid NotPresentException", e);
                    }
                    catch (FailException e)
                    {
                        TestLog.LogInfo("Invalid FailException");
                        throw new Exception("Invalid FailException", e);
                    }
                }

                // call the getAttributes method to get collection of IDataAttribute from dO
                IList dataAttributesOC;
                try
                {
                    // Attributes returns an IList whose elements are treated below as
                    // IDataAttribute; the target's list is fetched the same way for comparison.
                    dataAttributesOC = dO.Attributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributes method of dO!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO.GetAttributes() executed");

                // call the getAttributes method to get collection of IDataAttribute from dO2
                IList dataAttributesOC2;
                try
                {
                    dataAttributesOC2 = dO2.Attributes;
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("Invalid FailException, getAttributes method of dO2!!");
                    throw new Exception("Invalid FailException!!", e);
                }

                TestLog.LogInfo("dO2.GetAttributes() executed");

                // get the collection size  from dataAttributesOC
                int dataAttrOCsize = dataAttributesOC.Count;

                TestLog.LogInfo("dataAttributesOC.GetSize() executed");

                // get the collection size  from dataAttributesOC2
                int dataAttrOCsize2 = dataAttributesOC2.Count;

                TestLog.LogInfo("dataAttributesOC2.GetSize() executed");

                // compare ordered collection sizes (of IDataAttribute) to check equality
                if (dataAttrOCsize != dataAttrOCsize2)
                {
                    // The collection sizes must match before the index-based walk below, which
                    // reads both lists up to the first list's size.
                    TestLog.LogInfo("dataAttrOCsize is not equal to dataAttrOCsize2!!");
                    throw new Exception("oredered collection sizes of data attributes not equal");
                }

                TestLog.LogInfo("oredered collection sizes of data attributes are equal");

                TestLog.LogInfo("From ordered collection, get IDataAttribute.");
                TestLog.LogInfo("From IDataAttribute, get Tag.");

                // iterate through all elements and get the tags
                TestLog.LogInfo("Iterate through all elements of OC and OC2 and compare tags for equality");

                IDataAttribute dA = null;
                IDataAttribute dA2 = null;

                // Elements are compared by position on their Tag only, not on their values. An
                // element that is not an IDataAttribute throws InvalidCastException, which reaches
                // the outer catch.
                for (int i = 0; i < dataAttrOCsize; i++)
                {
                    // get element
                    dA = (IDataAttribute)dataAttributesOC[i];
                    dA2 = (IDataAttribute)dataAttributesOC2[i];

                    if (dA.Tag != dA2.Tag)
                    {
                        TestLog.LogInfo("tags not equal, getAttributes method!!");
                        throw new Exception("tags not equal, getAttributes method!!");
                    }

                    TestLog.LogInfo("tags are equal, getAttributes method");
                }

                // dO2 was already filled by the successful copy, so a second InitFrom into it must
                // throw FailException.
                TestLog.LogInfo("Call initFrom after initFrom, check for exception as the data object has already been initialised.");
                bool exceptionCaught3 = false;
                try
                {
                    dO2.InitFrom(dO);  //  call the method
                }
                catch (FailException)
                {
                    // The flag is set only when FailException is caught; a normal return leaves it
                    // false and fails the test below.
                    exceptionCaught3 = true;
                    TestLog.LogInfo("Valid FailException got for initFrom method");
                }

                if (!exceptionCaught3)
                {
                    TestLog.LogInfo("Valid FailException not got for initFrom method!!");
                    throw new Exception("Valid FailException not got for initFrom method!!");
                }
            }
            catch (Exception)
            {
                // Every failure after Init passes through here: the error is logged and the
                // exception is rethrown with throw, so the original stack trace is kept.
                TestLog.LogError("Test Failed!!");
                throw;
            }
        }

        /// <summary>
        /// This test method cleans the test input.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
        }
    }
}
