/*
 * Checks that a data attribute copied with InitFrom matches its source. Init parses the test input
 * row into a tag, an attribute definition, a representation type and value strings, and stores
 * them in fields that Execute uses. Execute first expects InitFrom from an uninitialized source to
 * throw FailException. It then fills the source with the tag, definition and value, copies it into
 * a second attribute, and compares tag, value, both representations, element count and size. A
 * final InitFrom on the already filled copy must throw FailException again.
 */
using System;

using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Brokering = Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Exceptions = Zentevik.EvvaVex.Public.Exceptions;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    [NUnit.Framework.TestFixture]
    public class CompIPMSDataAttributeInitFromTestCase : CompDataAttributeSubTest
    {
        /// <summary>
        /// Source attribute for every InitFrom call; created in Execute and released only by
        /// CleanUp.
        /// </summary>
        private IDataAttribute cmp = null;
        /// <summary>
        /// Packed tag built in Init from group and element, kept as int and reinterpreted as uint
        /// when handed to the attribute's Init.
        /// </summary>
        internal int tag;
        internal IDataAttributeDefinition definition = null;
        /// <summary>
        /// Value strings taken from input entry 4 onward, passed with type to CreateSetType.
        /// </summary>
        internal string[] data;
        /// <summary>
        /// Representation type read from input entry 3; stays -1 until Init runs.
        /// </summary>
        internal int type = -1;

        /// <summary>
        /// Input layout: entry 0 is the group in hex, entry 1 the element in hex, entry 2 the
        /// dictionary file ID, entry 3 the representation type, and entries 4 and up the values. At
        /// least four entries are needed because index 3 is read unconditionally; a null array
        /// stops the test at once.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompIPMSDataAttributeInitFromSubTest");
            string[] iGrp_Ele = testInput.GetString(Tags.TAG_DORLELIO_DATA_ATTRIBUTE_TYPE);

            if (null == iGrp_Ele)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }
            // Convert.ToInt32 with base 16 accepts the added "0x" prefix, so "0010" parses to 16.
            int iG = Convert.ToInt32("0x" + iGrp_Ele[0], 16);
            int iE = Convert.ToInt32("0x" + iGrp_Ele[1], 16);
            TestLog.LogInfo("Group = " + iG + " , Element = " + iE);

            // The group goes into the upper 16 bits and the masked element is added below it;
            // group "0010" shifts to 1048576 before the element is added. A group of 8000 hex or
            // more sets the sign bit, so tag goes negative here and only regains its unsigned
            // value through the uint cast.
            tag = (iG << 16) + (iE & Constants.MASK_16LSB);
            TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);
            //dictionary file ID
            string iDictionaryFile = iGrp_Ele[2];
            try
            {
                // A plain definition is created from the DEFAULT broker and given the tag through
                // the modify interface, before the dictionary entry is applied to it.
                definition = (IDataAttributeDefinition)Brokering.Broker.GetBroker("DEFAULT").CreateInstance("DataAttributeDefinition");
                ((IDataAttributeDefinitionModify)definition).Tag = (uint)tag;
            }
            catch (Exceptions.BrokerObjectCreationException ex)
            {
                TestLog.LogInfo(ex.Message);
                throw new Exception("Creation Exception", ex);
            }

            //Reading from Dad.xml file
            string[] iname = LoadDadXml.Dad[iDictionaryFile, 0];

            // A missing dictionary entry for this file ID aborts Init before the definition is
            // replaced.
            if (null == iname)
            {
                TestLog.LogInfo("TestData Item is null");
                throw new Exception("TestDataItem is null");
            }
            //create Datadefinition
            definition = CreateAttributeDef(iname, iDictionaryFile, definition);

            //finally get the data representation type
            type = int.Parse(iGrp_Ele[3]);
            // Everything after the first four entries is value data. A six-entry input gives
            // length 2 and copies entries 4 and 5; exactly four entries give an empty array and
            // the log text "[]".
            int length = iGrp_Ele.Length - 4;
            int j = 4;
            data = new string[length];
            // b is only a bracketed, comma-separated copy of data for the log line.
            string b = "[";
            for (int i = 0; i < length; i++)
            {
                data[i] = iGrp_Ele[j++];
                b = b + data[i];
                if (i != length - 1)
                    b = b + ",";
            }
            b = b + "]";
            TestLog.LogInfo("attributedefinition = " + definition + " ,type = " + type + "data = " + b);
        } //End of init
        /// <summary>
        /// Init runs outside the outer try, so input errors escape without the TestFailed wrapper.
        /// Every later check throws on a mismatch, and the outer catch wraps whatever escapes.
        /// </summary>
        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of theInitFrom subtest");
                try
                {
                    // The source comes from the DICOM broker and is left uninitialized, so the
                    // first InitFrom has nothing to copy.
                    cmp = (IDataAttribute)Brokering.Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
                    TestLog.LogInfo("Component 'C' is created");
                }
                catch (Exceptions.BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("Unable to create component 'C'");
                    throw new Exception("BrokerObjectCreationException", ex);
                }

                // cmp2 and attValue are declared outside the next try because later steps reuse
                // both.
                IDataAttribute cmp2 = null;
                IDataAttributeValue attValue = null;
                // Becomes true only when a FailException leaves the block below; other exceptions
                // propagate instead.
                bool testCompleted = false;
                TestLog.LogInfo("'testCompleted1' is set to false");
                //creating the second component and calling InitFrom with an uninitialized component
                try
                {
                    cmp2 = (IDataAttribute)Brokering.Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
                    TestLog.LogInfo("Component 'C2' is created");

                    // The value is built now so it is ready once cmp has its tag and definition.
                    attValue = CreateSetType(type, data);

                    //Call the InitFrom method with the uninitialized component
                    cmp2.InitFrom(cmp);
                }

                catch (Exceptions.FailException)
                {
                    //supressing the exception
                    testCompleted = true;
                }
                catch (Exceptions.BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("Unable to create component 'C'");
                    throw new Exception("BrokerObjectCreationException", ex);
                }
                //testCompleted is true when InitFrom failed
                if (testCompleted)
                {
                    TestLog.LogInfo("'testCompleted1 == true' is true");
                }
                else
                {
                    TestLog.LogError("'testCompleted1 == true' is false");
                    throw new Exception("TestFailed");
                }

                //Check for tag not Initialization
                try
                {
                    // The source is filled in this order: tag through Init, then definition, then
                    // value. cmp2 is still uninitialized, so this InitFrom is expected to succeed.
                    cmp.Init((uint)tag);
                    TestLog.LogInfo("'init' method is called on cmp 'C'");
                    ((IPkgDataAttribute)cmp).AttributeDefinition = definition;
                    TestLog.LogInfo("AttributeDefinition is set");
                    ((IDataAttributeModifyValue)cmp).Value = attValue;
                    TestLog.LogInfo("'C.Value =(attValue)' is executed");
                    //call the initfrom method 
                    cmp2.InitFrom(cmp);

                    //check cmp and cmp2 tag values comparison
                    if (cmp2.Tag == cmp.Tag)
                    {
                        TestLog.LogInfo("Two Component tags are equal");
                    }
                    else
                    {
                        TestLog.LogError("Two Comp tags are not equal");
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception)
                {
                    // A bare throw rethrows unchanged and leaves the wrapping to the outer catch;
                    // the similar blocks below behave the same way.
                    throw;
                }
                //cmp and omp2 data values comparison 
                TestLog.LogInfo("Checking the both component values");

                IDataAttributeValue result = null;
                IDataAttributeValue attributeValue;
                try
                {
                    result = cmp.Value;
                    attributeValue = cmp2.Value;
                    // Signed and unsigned 16- and 32-bit integer arrays are compared with
                    // CompareArrComp; any other value type must report CompareResult.Equal from
                    // its own Compare.
                    if ((result is IInt16Array) || (result is IUInt16Array) || (result is IInt32Array) || (result is IUInt32Array))
                    {
                        if (CompareArrComp(result, attributeValue))
                        {
                            TestLog.LogInfo(" 'result == attributeValue' is true");
                        }
                        else
                        {
                            TestLog.LogError(" 'result == attributeValue' is  false");
                            throw new Exception("TestFailed");
                        }
                    }
                    else
                    {
                        if (result.Compare(attributeValue) == CompareResult.Equal)
                        {
                            TestLog.LogInfo("Both attribute values are same");
                        }
                        else
                        {
                            TestLog.LogError("Both attributevalues are not same");
                            throw new Exception("TestFailed");
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                //comparison of both components DORLELIORepresentation
                TestLog.LogInfo("checking DORLELIORepresentations of both the components");

                // The DORLELIO and DICOM representations, the element count and the size are each
                // read from both attributes and must match exactly.
                try
                {
                    int dorlelio1 = cmp.DORLELIORepresentation;
                    TestLog.LogInfo("'dorlelio1 = C.DORLELIORepresentation' is executed and dorlelio1 = " + dorlelio1);
                    int dorlelio2 = cmp2.DORLELIORepresentation;
                    TestLog.LogInfo("'dorlelio2 = C2.DORLELIORepresentation' is executed and dorlelio2 = " + dorlelio2);
                    if (dorlelio1 == dorlelio2)
                    {
                        TestLog.LogInfo(" dorlelio1 is equal to the dorlelio2");
                    }
                    else
                    {
                        TestLog.LogError(" dorlelio1 is not equal to the dorlelio2");
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                //comparison of both components DICOMRepresentation 
                TestLog.LogInfo("checking DICOMRepresentations of both the components");

                try
                {
                    int dicom1 = cmp.DICOMRepresentation;
                    TestLog.LogInfo("'dicom1 = C.getDICOMRepresentation' is executed and dicom1 = " + dicom1);
                    int dicom2 = cmp2.DICOMRepresentation;
                    TestLog.LogInfo("'dicom2 = C2.getDICOMRepresentation' is executed and dicom2 = " + dicom2);

                    if (dicom1 == dicom2)
                    {
                        TestLog.LogInfo(" dicom1 is equal to the dicom2");
                    }
                    else
                    {
                        TestLog.LogError(" dicom1 is not equal to the dicom2");
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                // Comparison of Multiplicity of both the components

                TestLog.LogInfo("checking the nrOfElements of both the components");

                try
                {
                    int nrOfElements1 = cmp.Value.NrOfElements;
                    TestLog.LogInfo("'nrOfElements1 = C.getNrOfElements' is executed and mutiplicity1 = " + nrOfElements1);
                    int nrOfElements2 = cmp2.Value.NrOfElements;
                    TestLog.LogInfo("'nrOfElements2 = C2.getNrOfElements' is executed and mutiplicity2 = " + nrOfElements2);
                    if (nrOfElements1 == nrOfElements2)
                    {
                        TestLog.LogInfo("Both components nrOfElements are equal");
                    }
                    else
                    {
                        TestLog.LogError("Both components nrOfElements  are not equal");
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                //Comparison of both components Size

                TestLog.LogInfo("checking the sizes of both the components");

                try
                {
                    int size1 = cmp.Size;
                    TestLog.LogInfo("'size1 = C.getSize' is executed and size1 = " + size1);
                    int size2 = cmp2.Size;
                    TestLog.LogInfo("'size2 = C2.getSize' is executed and size2 = " + size2);
                    if (size1 == size2)
                    {
                        TestLog.LogInfo("Both components sizes are equal");
                    }
                    else
                    {
                        TestLog.LogError("Both components sizes are not equal");
                        throw new Exception("TestFailed");
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                //Check for exception if the component is already initialized

                TestLog.LogInfo("Check for exception if the component is already initialized");

                // cmp2 now holds a copy, so a second InitFrom must be refused with FailException.
                // Any other exception goes to the outer catch and fails the test.
                bool testCompleted1 = false;
                TestLog.LogInfo("'testcompleted2' is set to false");
                try
                {
                    cmp2.InitFrom(cmp);
                }

                catch (Exceptions.FailException)
                {
                    testCompleted1 = true;
                }
                if (testCompleted1)
                {
                    TestLog.LogInfo(" 'testCompleted2 == true ' is true");
                }
                else
                {
                    TestLog.LogError(" 'testCompleted2 == true ' is false");
                    throw new Exception("TestFailed");
                }

            }
            catch (Exception ex)
            {

                // Every failure after Init ends here and is rethrown as TestFailed, with the
                // original as inner exception.
                TestLog.LogError("TestFailed");
                throw new Exception("TestFailed", ex);
            }
        }
        /// <summary>
        /// Only the source reference is cleared; definition, data, type and tag keep their values
        /// until the next Init overwrites them.
        /// </summary>
        public void CleanUp()
        {
            cmp = null;
        }
    }//end of cClass
}
