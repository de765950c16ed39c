/*
 * Supplies the data-object-array component to a shared component test framework. It creates empty
 * arrays through the "DICOM" broker, fills them from flat string token lists, and checks their
 * capacity, element count, contents and encoded bytes. CreateDataObjectArray reads the token list
 * left to right and builds one data object per slot. It creates each attribute value with
 * CreateSetType, which reads further tokens itself for nested object and object-array
 * representations and can call back into CreateDataObjectArray. SetCompValue and
 * GetCompValueEquals both use this same builder, so an array filled by one can be compared with an
 * array the other rebuilds from expected tokens.
 */
using System;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Type = Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Type;

using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Component adapter for IDataObjectArray values. The capacity check, the contents comparison
    /// and the setter cast their argument to IDataObjectArray, so passing another value type to
    /// them throws InvalidCastException.
    /// </summary>
    public class CompDataObjectArraySubTest : CompXXXSubTest
    {
        /// <summary>
        /// Static, so it is shared by every instance and by the static builders. Each object built
        /// in CreateDataObjectArray overwrites it, so after a build it holds the last object's
        /// dictionary. If creating a dictionary fails, the previous value stays and is used for
        /// that object.
        /// </summary>
        private static IDataDictionary dataDict;
        /// <summary>
        /// Each read asks the broker for a new, empty IDataObjectArray, so two reads never return
        /// the same instance. Any exception during creation is logged and null is returned instead.
        /// </summary>
        public IDataAttributeValue Comp
        {
            get
            {
                IDataObjectArray dataObjectArrayObject = null;
                try
                {
                    dataObjectArrayObject=(IDataObjectArray)Broker.GetBroker("DICOM").CreateInstance("IDataObjectArray");
                }
                catch (Exception e)
                {
                    TestLog.LogInfo(e.Message);
                }
                return dataObjectArrayObject;
            }
        }

        public bool ArrayComp
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// Exposes the shared static dictionary. It is null until CreateDataObjectArray has
        /// assigned a dictionary for at least one object.
        /// </summary>
        public IDataDictionary getDataDict
        {
            get
            {
                return dataDict;
            }
        }

        public void Execute()
        {
            TestLog.LogInfo("Starting tests in CompDataObjectArraySubTest");
        }

        public void CleanUp()
        {
            TestLog.LogInfo("CleanUp method of the CompDataObjectArray-SubTest called");
        }

        public void CompInit()
        {
            //do nothing
        }

        /// <summary>
        /// Builds an expected array from exResult and compares it slot by slot with cmp1.
        /// exResult[0] is the slot count, and the remaining tokens follow the per-object layout
        /// read by CreateDataObjectArray. A broker failure or an "Exception" first token gives
        /// false without any comparison.
        /// </summary>
        public bool GetCompValueEquals(IDataAttributeValue cmp1, String[] exResult)
        {
            bool retVal = true;
            IDataObjectArray dataObjectArrayObject1 = null;
            try
            {
                dataObjectArrayObject1 = (IDataObjectArray)Broker.GetBroker("DICOM").CreateInstance("IDataObjectArray");
            }
            catch (BrokerObjectCreationException)
            {
                TestLog.LogInfo("Broker object creation exceptionin 'GetCompValueEquals' method");
                return false;
            }

            // When the first token is "Exception", no expected array is built and the method
            // reports false.
            if (exResult[0].CompareTo("Exception") == 0)
            {
                return false;
            }

            // Int32.Parse throws FormatException when the first token is neither "Exception" nor a
            // number. Init then sizes the expected array to that count.
            int length = Int32.Parse(exResult[0]);
            dataObjectArrayObject1.Init(length);
            // Drops the count token. For exResult {"2", a, b, c} tempData is {a, b, c}, the object
            // tokens CreateDataObjectArray consumes for two slots.
            String[] tempData = new String[exResult.Length - 1];
            int i = 0, j = 0;
            for (j = 1; j < exResult.Length; j++)
            {
                tempData[i++] = exResult[j];
            }
            IDataObject[] expectedArray = CreateDataObjectArray(length, tempData);
            if (expectedArray != null)
                for (j = 0; j < expectedArray.Length; j++)
                {
                    dataObjectArrayObject1[j] = expectedArray[j];
                }
            // Loops up to the expected array's capacity and indexes cmp1 with the same j, so cmp1
            // must have at least that many slots. The first mismatch reported by
            // CompareDataObjects sets false and stops the loop.
            for (j = 0; j < dataObjectArrayObject1.Capacity; j++)
            {
                if (!DICOMDataObjectHelper.CompareDataObjects(dataObjectArrayObject1[j],((IDataObjectArray)cmp1)[j]))
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns a fresh IInt32Array from the broker whatever the arguments are, giving a value
        /// whose type differs from the data object array component. If the broker fails, the
        /// message is logged and null is returned.
        /// </summary>
        public IDataAttributeValue GetDiffTypeComp(Int32 capacity, String[] data)
        {
            IInt32Array oInt32 = null;
            try
            {
                oInt32 = (IInt32Array)Broker.GetBroker("DICOM").CreateInstance("IInt32Array");
            }
            catch (BrokerObjectCreationException e)
            {
                TestLog.LogInfo(e.Message);
            }
            return oInt32;
        }

        /// <summary>
        /// Reinitialises cmp to capacity slots, then builds exactly capacity data objects from data
        /// and stores them in order. The same instance is returned, so the caller's reference sees
        /// the new contents.
        /// </summary>
        public IDataAttributeValue SetCompValue(IDataAttributeValue cmp, Int32 capacity, String[] data)
        {
            ((IDataObjectArray)cmp).Init(capacity);
            IDataObject[] array = CreateDataObjectArray(capacity, data);
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    ((IDataObjectArray)cmp)[i] = array[i];
                }
            }
            return cmp;
        }

        public void CompCleanup()
        {
            //do nothing
        }

        /// <summary>
        /// Reads Capacity through an IDataObjectArray cast, so another value type throws
        /// InvalidCastException. The result is true only when Capacity equals n exactly.
        /// </summary>
        public bool CheckCompCapacity(IDataAttributeValue cmp, int n)
        {
            bool retVal = false;
            IDataObjectArray dataObjArray1 = (IDataObjectArray)cmp;
            TestLog.LogInfo("'getCapacity' is executed and capacity = " + dataObjArray1.Capacity);
            TestLog.LogInfo(" 'capacity == n' is executed");
            if (dataObjArray1.Capacity == n)
                retVal = true;
            else
                retVal = false;
            return retVal;
        }

        /// <summary>
        /// Uses NrOfElements from the base interface and makes no cast, so this check accepts any
        /// attribute value, unlike the capacity check.
        /// </summary>
        public bool CheckCompNrOfElements(IDataAttributeValue cmp, Int32 nrOfElements)
        {
            bool retVal = false;

            TestLog.LogInfo("'getNrOfElements' is executed and  nrOfElements = " + cmp.NrOfElements);
            if (cmp.NrOfElements == nrOfElements)
                retVal = true;
            else
                retVal = false;
            return retVal;
        }

        public bool CheckGetElement(IDataAttributeValue cmp, int index, String exResult)
        {
            return true;
        }

        public bool CheckGetElementsRange(IDataAttributeValue cmp, int beginIndex, int endIndex, String[] exResult)
        {
            return true;
        }

        public void CompSetElement(IDataAttributeValue cmp, int index, String data)
        {
            //do nothing
        }

        public void CompSetElementsRange(IDataAttributeValue cmp, Int32 beginIndex, Int32 endIndex, String[] data)
        {
        }

        /// <summary>
        /// Builds capacity data objects from a flat token list. For each object the list holds a
        /// type name, a dictionary token and an attribute count. Then, for each attribute, it holds
        /// a hex group, a hex element, a value count and that many value tokens. Each attribute
        /// value is created with CreateSetType and written into the object.
        /// </summary>
        public static IDataObject[] CreateDataObjectArray(Int32 capacity, String[] data)
        {
            // index is one cursor over data shared by all objects and attributes, so tokens are
            // consumed strictly in order. Too few tokens for the declared counts throws
            // IndexOutOfRangeException.
            int index = 0, attrCount = 0;

            IDataObject[] arr = new IDataObject[capacity];

            for (int j = 0; j < capacity; j++)
            {
                // The first token of each object is the data object type name passed to
                // CreateDataObject.
                String dataObjectType = data[index++];

                try
                {
                    // The cursor is advanced while evaluating the argument, before
                    // CreateDictionary runs, so a failed dictionary still leaves the token stream
                    // aligned for the next read.
                    dataDict = CompTestUtil.CreateDictionary("DICOM", data[index++]);

                }
                catch (InitializationException e)
                {
                    TestLog.LogInfo(e.Message);
                }

                arr[j] = DICOMDataObjectHelper.CreateDataObject(dataObjectType, dataDict, "DICOM");

                // The attribute count comes next. A count of 0 leaves the object with only what
                // the dictionary and CreateDataObject gave it.
                attrCount = Int32.Parse(data[index++]);
                TestLog.LogInfo("After getting no.of attributes" + attrCount);
                Int32 attrGroup, attrElem, attrTag, attrLen;
                Int32 representation = -1, dicomRepresentation = -1;

                for (int k = 0; k < attrCount; k++)
                {

                    attrGroup = Convert.ToInt32("0x" + data[index++], 16);
                    attrElem = Convert.ToInt32("0x" + data[index++], 16);
                    // The group fills the upper 16 bits and the masked element is added below it.
                    // For group token "0010" the group part is 0x0010 << 16 = 0x00100000, and the
                    // element's masked bits are added to that.
                    attrTag = ((attrGroup << 16) + (attrElem & Constants.MASK_16LSB));


                    TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + attrTag);
                    try
                    {

                        // Representation codes are read from the attribute already present in the
                        // created object, not from the tokens, so every listed tag must already
                        // exist. A missing tag is logged and the NotPresentException rethrown,
                        // which ends the whole build.
                        representation = arr[j].GetAttribute((uint)attrTag).DORLELIORepresentation;
                        dicomRepresentation = arr[j].GetAttribute((uint)attrTag).DICOMRepresentation;
                    }
                    catch (NotPresentException)
                    {
                        TestLog.LogInfo("No attribute is foundfor that tag");
                        throw;
                    }


                    // Value count followed by that many raw value tokens. All of them are consumed
                    // even when the representation is scalar and CreateSetType uses only the
                    // first.
                    attrLen = Int32.Parse(data[index++]);

                    string[] attrData = new String[attrLen];
                    for (int i = 0; i < attrLen; i++)
                    {
                        attrData[i] = data[index++];
                    }
                    IDataAttributeValue att = null;
                    try
                    {
                        // Any parse or creation failure for this attribute is logged and rethrown
                        // unchanged, so no partially built array is returned.
                        att = CreateSetType(representation, attrData);
                    }
                    catch (Exception)
                    {
                        TestLog.LogInfo("TestFailed while creating Object");
                        throw;
                    }

                    // Writes the value back with both representation codes read above, so the
                    // stored attribute keeps the dictionary's own typing.
                    arr[j].SetAttributeValue((uint)attrTag, representation, dicomRepresentation, att);
                }
            }
            return arr;
        }

        /// <summary>
        /// Maps a representation code from Type to a broker-created value filled from data. Scalar
        /// cases parse only data[0], and array cases size the array to data.Length and parse every
        /// entry. The two object cases read a nested token layout. An unknown code reaches default
        /// and returns null. The Parse calls use the current culture's number format.
        /// </summary>
        public static IDataAttributeValue CreateSetType(int type, string[] data)
        {
            IDataAttributeValue attr = null;

            switch (type)
            {
                case (int)Type.INT16:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt16");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    // Only data[0] is used, so {"-7"} gives -7 and any further tokens are ignored.
                    // With null data the value keeps whatever the broker created it with.
                    if (data != null) ((IInt16)attr).Value = Int16.Parse(data[0]);
                    break;

                case (int)Type.UINT16:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt16");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IUInt16)attr).Value = UInt16.Parse(data[0]);
                    break;

                case (int)Type.INT32:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt32");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IInt32)attr).Value = Int32.Parse(data[0]);
                    break;

                case (int)Type.UINT32:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt32");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IUInt32)attr).Value = UInt32.Parse(data[0]);
                    break;

                case (int)Type.INT64:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt64");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IInt64)attr).Value = Int64.Parse(data[0]);
                    break;

                case (int)Type.SINGLE:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("ISingle");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((ISingle)attr).Value = Single.Parse(data[0]);
                    break;

                case (int)Type.DOUBLE:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDouble");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IDouble)attr).Value = Double.Parse(data[0]);
                    break;

                case (int)Type.STRING:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IString");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IString)attr).Value = data[0];
                    break;

                case (int)Type.DATAROID:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataROID");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null) ((IDataROID)attr).Value = data[0];
                    break;

                // Array cases keep the token order. For {"1", "2", "3"} the array is initialised
                // to three slots holding 1, 2, 3.
                case (int)Type.INT16ARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt16Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt16Array)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IInt16Array)attr)[i] = Int16.Parse(data[i]);
                        }
                    }
                    break;

                case (int)Type.UINT16ARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt16Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }

                    ((IUInt16Array)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IUInt16Array)attr)[i] = UInt16.Parse(data[i]);
                        }
                    }
                    break;

                case (int)Type.INT32ARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt32Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt32Array)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                            ((IInt32Array)attr)[i] = Int32.Parse(data[i]);
                    }
                    break;

                case (int)Type.UINT32ARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt32Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IUInt32Array)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                            ((IUInt32Array)attr)[i] = UInt32.Parse(data[i]);
                    }
                    break;

                case (int)Type.INT64ARRAY:

                    try
                    {
                        // This case asks the "DEFAULT" broker, while the other cases in this
                        // switch ask "DICOM".
                        attr = (IDataAttributeValue)Broker.GetBroker("DEFAULT").CreateInstance("IInt64Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt64Array)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                            ((IInt64Array)attr)[i] = Int64.Parse(data[i]);
                    }
                    break;

                case (int)Type.SINGLEARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("ISingleArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((ISingleArray)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((ISingleArray)attr)[i] = Single.Parse(data[i]);
                        }
                    }
                    break;

                case (int)Type.DOUBLEARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDoubleArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IDoubleArray)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IDoubleArray)attr)[i] = Double.Parse(data[i]);
                        }
                    }
                    break;

                case (int)Type.STRINGARRAY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IStringArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IStringArray)attr).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IStringArray)attr)[i] = data[i];
                        }
                    }
                    break;
                case (int)Type.DATAROIDARRAY:
                    {
                        // Here Init and the fill loop are inside the try, so a broker creation
                        // failure skips both and null is returned.
                        try
                        {
                            attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataROIDArray");
                            ((IDataROIDArray)attr).Init(data.Length);
                            if (data != null)
                            {
                                for (int i = 0; i < data.Length; i++)
                                {
                                    ((IDataROIDArray)attr)[i] = data[i];
                                }
                            }
                        }
                        catch (BrokerObjectCreationException e)
                        {
                            TestLog.LogInfo(e.Message);
                        }
                        break;
                    }

                case (int)Type.BYTEARRY:

                    try
                    {
                        attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IByteArray");
                        ((IByteArray)attr).Init(data.Length);
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        // Byte tokens are parsed as decimal, so "255" is accepted and "FF" throws
                        // FormatException, unlike the hex bytes in CompareEncodedResult.
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IByteArray)attr)[i] = Byte.Parse(data[i]);
                        }
                    }
                    break;
                // Nested object layout: data[0] is the type name and data[1] the dictionary token.
                // Then, for each tag returned by AttributeTags, there is a value count followed by
                // that many values. A dictionary failure is wrapped and rethrown rather than only
                // logged.
                case (int)Type.DATAOBJECT:
                    {
                        //Creating type DataObject!!
                        Int32 index = 0;
                        String dataObjectType = data[index++];
                        IDataDictionary dict1 = null;
                        int attrsValTC = 0;
                        int[] max_attr = { 1 };
                        uint[] refTags;

                        try
                        {
                            dict1 = CompTestUtil.CreateDictionary("DICOM", data[index++]);
                        }
                        catch (InitializationException e)
                        {
                            TestLog.LogInfo(e.Message);
                            throw new Exception("Invalid InitializationException!!", e);
                        }

                        attr = (IDataAttributeValue)DICOMDataObjectHelper.CreateDataObject(dataObjectType, dict1, "DICOM");
                        int actualAttrsValue = ((IDataObject)attr).NumberOfAttributes;
                        refTags = new uint[actualAttrsValue];

                        int actualNumberOfTagsReturned = 0;

                        try
                        {
                            // AttributeTags replaces the array allocated just above. Its length is
                            // checked against NumberOfAttributes, and a disagreement throws.
                            refTags = ((IDataObject)attr).AttributeTags;
                            actualNumberOfTagsReturned = refTags.Length;
                        }
                        catch (FailException e)
                        {
                            TestLog.LogInfo("Invalid FailException, getAttributeTags method!!");
                            throw new Exception("Invalid FailException!!", e);
                        }
                        TestLog.LogInfo("dO.GetAttributeTags() executed");
                        if (actualAttrsValue != actualNumberOfTagsReturned)
                        {
                            TestLog.LogInfo("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                            throw new Exception("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                        }
                        // max_attr[0] is 1, so the nested object must carry exactly one attribute.
                        // Any other count throws and stops the build.
                        if (actualNumberOfTagsReturned != max_attr[0])
                        {
                            TestLog.LogInfo("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                            throw new Exception("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                        }

                        for (int i = 0; i < actualAttrsValue; i++)
                        {
                            // For each tag, a value count is read and then that many value tokens,
                            // advancing the same local cursor.
                            attrsValTC = Int32.Parse(data[index++]);
                            string[] refData = new string[attrsValTC];
                            for (int j = 0; j < attrsValTC; j++)
                            {
                                refData[j] = data[index++];
                            }
                            int dicomRepresentation = -1;

                            try
                            {
                                // The type parameter is reused to hold each attribute's
                                // representation. If the tag is missing, only a log line is
                                // written and type keeps its previous value, which on the first
                                // attribute is the DATAOBJECT code itself.
                                type = ((IDataObject)attr).GetAttribute(refTags[i]).DORLELIORepresentation;
                                dicomRepresentation = ((IDataObject)attr).GetAttribute(refTags[i]).DICOMRepresentation;
                            }
                            catch (NotPresentException)
                            {
                                TestLog.LogInfo("No attribute is foundfor that tag");
                            }

                            // Recursive call, so a nested attribute may itself be a scalar, an
                            // array, an object or an object array, each reading its own tokens
                            // from refData.
                            IDataAttributeValue att = CreateSetType(type, refData);
                            ((IDataObjectAttributeModify)attr).SetAttributeValue(refTags[i], type, dicomRepresentation, att);
                        }

                        break;
                    }
                case (int)Type.DATAOBJECTARRAY:
                {
                    // data[0] is the slot count and the rest are per-object tokens for
                    // CreateDataObjectArray. For example, {"1", type, dict, "0"} yields one slot
                    // holding an object with no attributes set from tokens.
                    Int32 arrayTc = Int32.Parse(data[0]);
                    attr = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataObjectArray");
                    ((IDataObjectArray)attr).Init(arrayTc);

                    String[] dlArray = new String[data.Length - 1];
                    int dlc = 0;
                    for (int k = 1; k < data.Length; k++)
                    {
                        dlArray[dlc++] = data[k];
                    }
                    IDataObject[] add = CreateDataObjectArray(arrayTc, dlArray);
                    if (add != null)
                    {
                        for (int i = 0; i < add.Length; i++)
                        {
                            ((IDataObjectArray)attr)[i] = add[i];
                        }
                    }

                    break;
                }

                // An unmatched code leaves attr null, so callers get null back.
                default:
                    break;
            }//end of switch

            return attr;
        }

        /// <summary>
        /// Rebuilds the expected bytes from token groups and compares them with result. Each group
        /// is a flag, a count and then that many byte tokens, parsed as hex when the flag is "TRUE"
        /// and as decimal otherwise. For {"TRUE", "2", "0A", "FF", "false", "1", "7"} the expected
        /// bytes are 10, 255, 7.
        /// </summary>
        public static bool CompareEncodedResult(string[] exResult, byte[] result)
        {
            int i = 0, j, val, k = 0;
            string str;
            // Sized to the token count, which is an upper bound, because each expected byte
            // consumes at least one token. k counts how many slots are actually filled.
            byte[] resultRef = new byte[exResult.Length];
            bool returnVal = true;

            while (i < exResult.Length)
            {
                // The flag is upper-cased before comparing, so "true" and "True" also select hex.
                // Any other flag selects decimal parsing.
                if (exResult[i++].ToUpper().Equals("TRUE"))
                {
                    val = Int32.Parse(exResult[i++]);
                    for (j = 0; j < val; j++)
                    {
                        str = "0x" + exResult[i++];
                        resultRef[k++] = Convert.ToByte(str, 16);
                    }
                }
                else
                {
                    val = Int32.Parse(exResult[i++]);
                    for (j = 0; j < val; j++)
                    {
                        resultRef[k++] = Byte.Parse(exResult[i++]);
                    }
                }
            }
            // A length mismatch fails before any byte is compared. It also keeps the loop below
            // within the filled part of resultRef, since result.Length then equals k.
            if (k != result.Length)
            {
                return false;
            }

            string expResult = "[", encResult = "[";
            for (int m = 0; m < result.Length; m++)
            {
                expResult = expResult + resultRef[m];
                encResult = encResult + result[m];
                if (m != result.Length - 1)
                {
                    encResult += ",";
                    expResult += ",";
                }
            }

            // Compares byte by byte and stops at the first difference. Equal lengths with all
            // bytes matching give true.
            for (i = 0; i < result.Length; i++)
            {
                if (result[i] != resultRef[i])
                {
                    returnVal = false;
                    break;
                }
            }

            return returnVal;

        }

    }
}
