using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Framework.TestFrameworkAPI;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;



namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary> 
    /// Operations for Creating DataAttributeValue, DataAttributeDefinition
    /// and for comparing DAs (Dataattribute Definitions)
    /// </summary>
    public abstract class CompDataAttributeSubTest
    {
        public const int defaultTimeout = 5000;

        //**********************************************************************************
        //******************* API LEVEL 4.1 UTMD CLASS --  SETS ****************************
        #region Sets

        /// <summary>
        /// Function to create attribute value of a specific type
        /// with a given data
        /// </summary>
        /// <param name="type"> int parameter indicating the element type of the attribute value to be created </param>
        /// <param name="data"> string array specifing the input data with which attribute value has to be created </param>
        /// <returns> IDataAttributeValue the created attribute value </returns>
        public static IDataAttributeValue CreateSetType(int type, string[] data)
        {
            IDataAttributeValue v = null;

            switch (type)
            {
                #region Single array

            case (int)ElementType.INT16ARRAY:

                try
                {
                    v = (IInt16Array)Broker.GetBroker("DICOM").CreateInstance("IInt16Array");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt16Array)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IInt16Array)v)[i] = Int16.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.UINT16ARRAY:

                try
                {
                    v = (IUInt16Array)Broker.GetBroker("DICOM").CreateInstance("IUInt16Array");
                    //CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IUInt16Array)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IUInt16Array)v)[i] = (ushort)(Int16.Parse(data[i]));
                    }
                }
                break;

            case (int)ElementType.INT32ARRAY:

                try
                {
                    v = (IInt32Array)Broker.GetBroker("DICOM").CreateInstance("IInt32Array");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt32Array)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IInt32Array)v)[i] = Int32.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.UINT32ARRAY:

                try
                {
                    v = (IUInt32Array)Broker.GetBroker("DICOM").CreateInstance("IUInt32Array");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IUInt32Array)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IUInt32Array)v)[i] = UInt32.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.INT64ARRAY:

                try
                {
                    v = (IInt64Array)Broker.GetBroker("DEFAULT").CreateInstance("IInt64Array");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt64Array)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IInt64Array)v)[i] = Int64.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.SINGLEARRAY:

                try
                {
                    v = (ISingleArray)Broker.GetBroker("DEFAULT").CreateInstance("ISingleArray");
                    //CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((ISingleArray)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((ISingleArray)v)[i] = Single.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.DOUBLEARRAY:

                try
                {
                    v = (IDoubleArray)Broker.GetBroker("DEFAULT").CreateInstance("IDoubleArray");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IDoubleArray)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IDoubleArray)v)[i] = Double.Parse(data[i]);
                    }
                }
                break;

            case (int)ElementType.STRINGARRAY:
                try
                {
                    v = (IStringArray)Broker.GetBroker("DICOM").
                            CreateInstance("IStringArray");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IStringArray)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IStringArray)v)[i] = data[i];
                    }
                }
                break;

            case (int)ElementType.DATAROIDARRAY:
                try
                {
                    v = (IDataROIDArray)Broker.GetBroker("DICOM").CreateInstance("IDataROIDArray");

                    if (data != null)
                    {
                        ((IDataROIDArray)v).Init(data.Length);
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IDataROIDArray)v)[i] = data[i];
                        }
                    }
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                break;

            case (int)ElementType.BYTEARRAY:
                try
                {
                    v = (IByteArray)Broker.GetBroker("DICOM").CreateInstance("IByteArray");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IByteArray)v).Init(data.Length);
                    for (int i = 0; i < data.Length; i++)
                    {
                        ((IByteArray)v)[i] = unchecked((byte)(sbyte.Parse(data[i])));
                    }
                }
                break;

                #endregion

            #region Setype

            case (int)ElementType.INT16SET:

                try
                {
                    v = (IInt16)Broker.GetBroker("DICOM").CreateInstance("IInt16");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt16)v).Value = Int16.Parse(data[0]);
                }
                break;

            case (int)ElementType.UINT16SET:

                try
                {
                    v = (IUInt16)Broker.GetBroker("DICOM").CreateInstance("IUInt16");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IUInt16)v).Value = unchecked((UInt16)Int16.Parse(data[0]));
                }
                break;

            case (int)ElementType.INT32Set:

                try
                {
                    v = (IInt32)Broker.GetBroker("DICOM").CreateInstance("IInt32");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt32)v).Value = Int32.Parse(data[0]);
                }
                break;

            case (int)ElementType.UINT32Set:

                try
                {
                    v = (IUInt32)Broker.GetBroker("DICOM").CreateInstance("IUInt32");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IUInt32)v).Value = unchecked((UInt32)Int32.Parse(data[0]));
                }
                break;

            case (int)ElementType.INT64SET:

                try
                {
                    v = (IInt64)Broker.GetBroker("DICOM").CreateInstance("IInt64");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IInt64)v).Value = Int64.Parse(data[0]);
                }
                break;

            case (int)ElementType.SINGLESET:

                try
                {
                    v = (ISingle)Broker.GetBroker("DICOM").CreateInstance("ISingle");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((ISingle)v).Value = Single.Parse(data[0]);
                }
                break;

            case (int)ElementType.DOUBLESET:

                try
                {
                    v = (IDouble)Broker.GetBroker("DICOM").CreateInstance("IDouble");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IDouble)v).Value = Double.Parse(data[0]);
                }
                break;

            case (int)ElementType.STRINGSET:

                try
                {
                    v = (IString)Broker.GetBroker("DICOM").CreateInstance("IString");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }
                if (data != null)
                {
                    ((IString)v).Value = (data[0]);
                }
                break;

            case (int)ElementType.DATAROIDSET:

                try
                {
                    v = (IDataROID)Broker.GetBroker("DICOM").CreateInstance("IDataROID");
                    // CreateInstance will return the base type and should be casted to the specific type
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }

                if (data != null)
                {
                    ((IDataROID)v).Value = (data[0]);
                }
                break;

                #endregion

            }
            return v;
        }

        #endregion

        //*********************************************************************************
        //*******************  API LEVEL 4.1 UTMD CLASS --  GETS ****************************
        #region Gets

        //*********************Creating AttributeDef

        /// <summary>
        ///  fills in the basic properties of a given IDataAttributeDefinition
        /// </summary>
        /// <param name="inputArray"> string array specifying the input basic attribute properties</param>
        /// <param name="attDefID"> string representing the given attribute definition ID</param>
        /// <param name="definition"> attribute definition to be filled in</param>
        /// <returns>the filled in attribute definition </returns>
        public static IDataAttributeDefinition CreateAttributeDef(string[] inputArray,
                                                                  string attDefID,
                                                                  IDataAttributeDefinition definition)
        {
            string[] basicProperties = inputArray;

            int index = 0;
            ((IDataAttributeDefinitionModify)definition).Name = basicProperties[index++];

            string dicomRep = basicProperties[index++];
            int temp = 0;
            int dicomRepIndex = -1;
            for (; (temp < DicomValueRepresentationStrings.dicomVRStrings.Length); temp++)
            {
                if (dicomRep.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[temp]))
                {
                    dicomRepIndex = temp;
                    break;
                }
            }
            ((IDataAttributeDefinitionModify)definition).DICOMRepresentation = dicomRepIndex;

            ((IDataAttributeDefinitionModify)definition).Representation = int.Parse(basicProperties[index++]);
            ((IDataAttributeDefinitionModify)definition).MinMultiplicity = int.Parse(basicProperties[index++]);
            ((IDataAttributeDefinitionModify)definition).MaxMultiplicity = int.Parse(basicProperties[index++]);

            return definition;
        }


        #endregion

        #region Compare
        /// <summary>
        /// Compares the component values of a given array type
        /// </summary>
        /// <param name="value1">IDataAttributeValue value to be compared</param>
        /// <param name="value2">IDataAttributeValue value with which comparison is done</param>
        /// <returns>A bool indicating whether all the elements in the two arrays are same or not</returns>
        public static bool CompareArrComp(
            IDataAttributeValue value1,
            IDataAttributeValue value2)
        {
            Boolean result = false;

            if (value1 is IInt16Array)
            {
                if ((((IInt16Array)value1).Capacity == ((IInt16Array)value2).Capacity)
                    && (value1.NrOfElements == value2.NrOfElements))
                {
                    int nrOfElements = value1.NrOfElements;
                    result = true;

                    for (int i = 0; i < nrOfElements; i++)
                    {
                        if (((IInt16Array)value1)[i] != ((IInt16Array)value2)[i])
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }

            else if (value1 is IInt32Array)
            {
                if ((((IInt32Array)value1).Capacity == ((IInt32Array)value2).Capacity)
                    && (value1.NrOfElements == value2.NrOfElements))
                {
                    int nrOfElements = value1.NrOfElements;
                    result = true;
                    for (int i = 0; i < nrOfElements; i++)
                    {
                        if (((IInt32Array)value1)[i] != ((IInt32Array)value2)[i])
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }

            else if (value1 is IUInt32Array)
            {
                if ((((IUInt32Array)value1).Capacity == ((IUInt32Array)value2).Capacity)
                    && (value1.NrOfElements == value2.NrOfElements))
                {
                    int nrOfElements = value1.NrOfElements;
                    result = true;
                    for (int i = 0; i < nrOfElements; i++)
                    {
                        if (((IUInt32Array)value1)[i] != ((IUInt32Array)value2)[i])
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }

            else if (value1 is IUInt16Array)
            {
                if ((((IUInt16Array)value1).Capacity == ((IUInt16Array)value2).Capacity)
                    && (value1.NrOfElements == value2.NrOfElements))
                {
                    int nrOfElements = value1.NrOfElements;
                    result = true;
                    for (int i = 0; i < nrOfElements; i++)
                    {
                        if (((IUInt16Array)value1)[i] != ((IUInt16Array)value2)[i])
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }

    //----------------------- IDataAttributeValue.Compare() --------------------------------
    //--------------------- ID.4.5 Not_Same_Context(i.e. different type of component)------
    //--------------------- Input : different types of comps
    //------------------------ Expected result: FailException------------------------------
    //------------------------                  A CommonException should be thrown----------
    //--------------- TestCase : Three

    /// <summary>
    /// Test cases for DataAttributeValue's Compare method
    /// </summary>
    [TestFixture]
    public class CompDataAttributeValueCompareTestCase
    {
        // Type of component
        private string compName;
        // DifferentType of component
        private string diffCompName;
        // Data 1 to set the component value
        private string data1;
        // Data 2 to set the other similar type's component value
        private string data2;
        // result expected in this scenario
        private string exResult;
        // Component under test
        private IDataAttributeValue comp;
        // Component of the same type
        private IDataAttributeValue similarComp;
        // Component of a different type
        private IDataAttributeValue differentComp;


        /// <summary> 
        /// IDataAttributeValue.Compare() is testsed for different types of values
        /// Steps :
        /// 1.Obtain the dataattributevalue instance by either function generation
        ///   or reflection
        /// 2.Initializes the comp type,diffcomp type and expected result
        /// 3.Gets the expected result and calls the "Compare" function expecting 
        ///   an exception to be returned when different type of comps is given as input
        /// -i.e Returns(FailException)
        /// Inputs  :
        /// Different data attributeValues (with different types)
        /// Expected result :
        /// FailException
        /// </summary>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("PrimaryCompareTestCase");
            string[] comp = testInput.GetString((uint)TestParameters.DataParam.DA_Name);
            if (comp == null)
            {
                throw new Exception("Test data input param null!!");
            }
            compName = comp[0];
            diffCompName = comp[1];
            data1 = comp[2];
            data2 = comp[3];

            string[] compData = testInput.GetString((uint)TestParameters.DataParam.DA_OutputData);
            if (compData == null)
            {
                throw new Exception("Test data output param null!!");
            }
            exResult = compData[0];

            TestLog.LogInfo("Performing test on IDataAttributeValue.Compare()");
            TestLog.LogInfo("Testing component of type " + compName);
        }

        /// <summary>
        /// Test Execution Method.
        /// </summary>
        [DataObjectTest(TargetXmlFiles = new string[]{ 
	     "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
	     "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" } )]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);
            TestLog.LogInfo(" Component Compare Test");

            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);

            similarComp = (IDataAttributeValue)Broker.CreateInstance(compName, context);

            SetCompValue(comp, data1);
            TestLog.LogInfo(" Component is set with given data1");
            SetCompValue(similarComp, data2);
            TestLog.LogInfo(" Component is compared with similar type");
            try
            {
                int r = (int)comp.Compare(similarComp);
                TestLog.LogInfo("result = " + r);
                TestLog.LogInfo("result == r is checked");
                if (r.ToString().CompareTo(exResult) != 0)
                {
                    throw new Exception("Test Failed!!");
                }
                TestLog.LogInfo(" Component comparison with similar type test - passed");
            }
            catch (Exception e)
            {
                TestLog.LogInfo(" Component comparison with similar type test - failed");
                throw new Exception("Component comparison with similar type test - failed", e);
            }

            TestLog.LogInfo(" Component Compare with different type of component");
            differentComp = (IDataAttributeValue)Broker.CreateInstance(diffCompName, context);

            SetCompValue(differentComp, data2);

            try
            {
                comp.Compare(differentComp);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" Component Compare with different type of component - Failed");
                throw new Exception("Compare with different type failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");

                TestLog.LogInfo(" Component Compare with different type of component - passed");
            }
            TestLog.LogInfo(" Component Compare test cases - passed");
        }

        /// <summary>
        /// Cleans up the values initialized in previous tests
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            comp = null;
            diffCompName = null;
            similarComp = null;
            data1 = null;
            data2 = null;
        }

        private string context = "DEFAULT";
        /// <summary>
        /// sets the data to the given component
        /// </summary>
        /// <param name="cmp"> IDataAttributeValue to set </param>
        /// <param name="data"> data of the test case variation for input of set</param>
        /// I.E          property        |       input
        ///    IInt16			val					1
        ///    IString			val					abc
        ///    IUInt16			val					1
        ///    IInt32			val					1
        ///    IUInt32			val		    		1
        ///    IInt64			val		    		1
        ///    ISingle			val					10
        ///    IDouble			val					10
        ///    IDataROID		val		    		ID1
        public void SetCompValue(IDataAttributeValue cmp, string data)
        {
            if (data != null)
            {
                if (cmp is IInt16)
                {
                    short val = short.Parse((data));
                    ((IInt16)cmp).Value = val;
                    return;
                }

                if (cmp is IInt32)
                {
                    int val = int.Parse((data));
                    ((IInt32)cmp).Value = val;
                    return;
                }

                if (cmp is IInt64)
                {
                    Int64 val = Int64.Parse((data));
                    ((IInt64)cmp).Value = val;
                    return;
                }

                if (cmp is IString)
                {
                    string val = (data);
                    ((IString)cmp).Value = val;
                    return;
                }

                if (cmp is IUInt16)
                {
                    UInt16 val = UInt16.Parse(data);
                    ((IUInt16)cmp).Value = val;
                    return;
                }

                if (cmp is IUInt32)
                {
                    UInt32 val = UInt32.Parse(data);
                    ((IUInt32)cmp).Value = val;
                    return;
                }

                if (cmp is IDouble)
                {
                    double val = Double.Parse(data);
                    ((IDouble)cmp).Value = val;
                    return;
                }

                if (cmp is IDataROID)
                {
                    ((IDataROID)cmp).Value = data;
                    return;
                }

                if (cmp is ISingle)
                {
                    Single val = Single.Parse(data);
                    ((ISingle)cmp).Value = val;
                    return;
                }

                throw new Exception("Invalid Component Type");
            }
        }
    }
}
