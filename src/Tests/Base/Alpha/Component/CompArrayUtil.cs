/*
 * Builds and checks array and scalar attribute values for component tests by turning string test
 * data into typed values. SetCompValue sizes an array component through DefaultInit and then
 * parses each test string into the element type it finds. CreateSetType maps a type code to a
 * value created by the "DICOM" broker, or by "DEFAULT" for Int64 arrays. CreateDataObjectArray
 * reads a flat string list into data objects, calling CreateSetType for each attribute.
 * CreateSetType calls back into CreateDataObjectArray for object arrays, so the two can nest.
 * CheckCompNrOfElements and CheckCompCapacity compare a component's size against the expected
 * numbers.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Type = Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Type;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Utilities for Foundation Component array
    /// </summary>
    public class CompArrayUtil
    {
        /// <summary>
        /// Dictionary most recently created by CreateDataObjectArray. It is static, so every
        /// instance and every nested call shares it and overwrites it. If a dictionary fails to
        /// load, the value from the previous successful call stays in place, or null if none has
        /// succeeded yet.
        /// </summary>
        private static IDataDictionary dataDict;

        /// <summary>
        /// Set the state of the component
        /// </summary>
        /// <param name="cmp">Component to be set</param>
        /// <param name="capacity">Capacity</param>
        /// <param name="data">Testdata</param>
        public void SetCompValue(IDataAttributeValue cmp, int capacity, string[] data)
        {
            // Init array
            DefaultInit(cmp, capacity);

            // Stays null unless the component is a data object array and test data is given. In
            // that case data holds an encoded description of the objects, not one value per
            // element.
            IDataObject[] dataObjArray = null;
            if (cmp is IDataObjectArray && data != null)
            {
                // When testing IDataObject, pregenerate the array of IDataObject 
                // that will be used by the test, since the dictionary can 
                // only be loaded once at the time!
                dataObjArray = CreateDataObjectArray(capacity, data);
            }
                                    
            // With null data the component is only sized by DefaultInit and no element is set.
            if (data != null)
            {
                // Each string goes to the same index in the component. The type tests run in a
                // fixed order and only the first interface that matches is used, so a component
                // that implements two array interfaces is filled as the earlier one.
                for (int index = 0; index < data.Length; index++)
                {
                    // Set element value
                    if (cmp is IByteArray) // Byte
                    {
                        // Parse throws FormatException for text that is not a number and
                        // OverflowException when the number is out of range. For example, "256"
                        // fails for byte, whose range is 0 to 255.
                        byte tmp = byte.Parse(data[index]);
                        ((IByteArray)cmp)[index] = tmp;
                    }
                    else if (cmp is IInt16Array) // Int16
                    {
                        short tmp = short.Parse(data[index]);
                        ((IInt16Array)cmp)[index] = tmp;
                    }
                    else if (cmp is IInt32Array) // Int32
                    {
                        int tmp = int.Parse(data[index]);
                        ((IInt32Array)cmp)[index] = tmp;
                    }
                    else if (cmp is IInt64Array) // Int64
                    {
                        long tmp = long.Parse(data[index]);
                        ((IInt64Array)cmp)[index] = tmp;
                    }
                    else if (cmp is IStringArray) // String
                    {
                        string tmp = data[index];
                        ((IStringArray)cmp)[index] = tmp;
                    }
                    else if (cmp is IUInt16Array) // UInt16
                    {
                        ushort tmp = ushort.Parse(data[index]);
                        ((IUInt16Array)cmp)[index] = tmp;
                    }
                    else if (cmp is IUInt32Array) // UInt32
                    {
                        uint tmp = uint.Parse(data[index]);
                        ((IUInt32Array)cmp)[index] = tmp;
                    }
                    else if (cmp is ISingleArray) // Single
                    {
                        // float.Parse and double.Parse below use the current culture when no
                        // format provider is given, so the decimal separator expected in the test
                        // strings depends on that culture.
                        float tmp = float.Parse(data[index]);
                        ((ISingleArray)cmp)[index] = tmp;
                    }
                    else if (cmp is IDoubleArray) //Double
                    {
                        double tmp = double.Parse(data[index]);
                        ((IDoubleArray)cmp)[index] = tmp;
                    }
                    else if (cmp is IDataROIDArray) // DataROID
                    {
                        ((IDataROIDArray)cmp)[index] = data[index];
                    }
                    else if (cmp is IDataObjectArray && index < dataObjArray.Length) // DataObject
                    {
                        ((IDataObjectArray)cmp)[index] = dataObjArray[index];
                    }
                }
            }
        }

        /// <summary>
        /// Special creation code for a data object array (composite), which has a dictionary passed along.
        /// </summary>
        /// <param name="capacity">Number of data objects to create</param>
        /// <param name="data">Testdata describing the data objects</param>
        /// <returns>The created data objects; throws when an attribute could not be set</returns>
        public static IDataObject[] CreateDataObjectArray(int capacity, string[] data)
        {
            // index is one read cursor through the whole flat data list, shared by all objects and
            // attributes. The list layout per object is: type, dictionary argument, attribute
            // count, then for each attribute a g string, an e string, a value count and that many
            // values.
            int index = 0, compAttrLen = 0;           
            
            // Create array of data objects
            IDataObject[] dataObj = new IDataObject[capacity];

            // Create the array of data objects
            for (int count = 0; count < capacity; count++)
            {
                // Determine the type of the data object
                string type = data[index++];

                // Create a dictionary
                try
                {
                    // The dictionary is built from the next string, and the created object is
                    // handed whatever dataDict holds. When creation throws
                    // InitializationException, the message is only logged and the previous
                    // dictionary is reused.
                    dataDict = CompTestUtil.CreateDictionary("DICOM", data[index++]);
                }
                catch (InitializationException ex)
                {
                    TestLog.LogInfo(ex.Message);
                }

                // Create the data object
                dataObj[count] = DICOMDataObjectHelper.CreateDataObject(type, dataDict, "DICOM");                

                // Get the number of data attributes to store in the object
                compAttrLen = int.Parse(data[index++]);
                // The attribute count is parsed before any attribute is read, so a non-numeric
                // string here stops the whole array with a FormatException.
                TestLog.LogInfo("After getting no.of attributes" + compAttrLen);
                
                int g; 
                int e;
                int tag;
                // The -1 start values are replaced before use, because a failed lookup in the loop
                // below rethrows rather than continuing.
                int valRep =-1;
                int dicRep = -1;
                                
                // Set all data attributes, it gets the set type of each data attribute for each data object
                for (int compAttr = 0; compAttr < compAttrLen; compAttr++)
                {
                    // Create the tag
                    g = Convert.ToInt32("0x" + data[index++], 16);
                    e = Convert.ToInt32("0x" + data[index++], 16);
                    // g and e are read as hexadecimal and combined, with g shifted into the upper
                    // 16 bits. For example, "0010" and "0020" give g = 16 and e = 32, and 16 << 16
                    // = 1048576 (0x00100000), which is then ORed with e after masking with
                    // Constants.MASK_16LSB.
                    tag = (g << 16) | (e & Constants.MASK_16LSB);
                    TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);

                    try
                    {                        
                        // Both representations come from the attribute the object already has for
                        // this tag. The test data therefore names only the tag and its values, not
                        // their types.
                        valRep = dataObj[count].GetAttribute((uint)tag).DORLELIORepresentation;
                        dicRep = dataObj[count].GetAttribute((uint)tag).DICOMRepresentation;
                    }
                    catch (NotPresentException)
                    {
                        TestLog.LogInfo("No attribute is foundfor that tag");
                        // A tag the object does not have fails the whole array creation. The
                        // exception is logged and rethrown, not skipped.
                        throw;
                    }
                    
                    // The value count says how many following strings belong to this attribute.
                    // Example: "2","7","9" gives arrayData {"7","9"} and moves the cursor past all
                    // three strings.
                    int noOfArrays = int.Parse(data[index++]);
                    string[] arrayData = new string[noOfArrays];
                    
                    int i;
                    for (i = 0; i < noOfArrays; i++)                        
                    {
                        arrayData[i] = data[index++];
                    }

                    // Set the attribute on the data object
                    IDataAttributeValue specificObject = null;
                    try
                    {
                        // valRep picks the value type, so the representation the object reports
                        // decides how the strings in arrayData are parsed.
                        specificObject = CreateSetType(valRep, arrayData);
                    }
                    catch (Exception)
                    {
                        TestLog.LogInfo("TestFailed while creating Object");
                        throw;
                    }
                    // The attribute is set with the same tag and representations that were read
                    // back from the object.
                    dataObj[count].SetAttributeValue((uint)tag, valRep, dicRep, specificObject);
                }
            }

            // The returned array always has capacity slots, and the loop assigns every slot.
            return dataObj;
        }

        /// <summary>
        /// Set the DataAttributeValue
        /// </summary>
        /// <param name="type">Type of array</param>
        /// <param name="data">Data to store in array</param>
        /// <returns>The created DataAttributeValue</returns>
        public static IDataAttributeValue CreateSetType(int type, string[] data)
        {
            // A type code that matches no case leaves dAV null, and that null is returned.
            IDataAttributeValue dAV = null;

            // Scalar cases create one value from data[0]. Array cases size the array to
            // data.Length and parse every entry. The two data object cases read their own encoded
            // layouts.
            switch (type)
            {
                // Int16
                case (int)Type.INT16:
                    try
                    {
                        // Each case asks the broker by interface name. A
                        // BrokerObjectCreationException is only logged, so execution continues
                        // with dAV still null.
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt16");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    // Only the first string is used for a scalar, and any further entries are
                    // ignored.
                    if (data != null)
                    {
                        ((IInt16)dAV).Value = short.Parse(data[0]);
                    }
                    break;
                // UInt16
                case (int)Type.UINT16:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt16");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IUInt16)dAV).Value = ushort.Parse(data[0]);
                    }
                    break;
                // Int32
                case (int)Type.INT32:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt32");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IInt32)dAV).Value = int.Parse(data[0]);
                    }
                    break;
                // UInt32
                case (int)Type.UINT32:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt32");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IUInt32)dAV).Value = uint.Parse(data[0]);
                    }
                    break;
                // Int64
                case (int)Type.INT64:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt64");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IInt64)dAV).Value = long.Parse(data[0]);
                    }
                    break;
                // Single
                case (int)Type.SINGLE:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("ISingle");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((ISingle)dAV).Value = float.Parse(data[0]);
                    }
                    break;
                // Double
                case (int)Type.DOUBLE:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDouble");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IDouble)dAV).Value = double.Parse(data[0]);
                    }
                    break;
                // String
                case (int)Type.STRING:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IString");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IString)dAV).Value = data[0];
                    }
                    break;
                // DataROID
                case (int)Type.DATAROID:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataROID");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        ((IDataROID)dAV).Value = data[0];
                    }
                    break;
                // Int16Array
                case (int)Type.INT16ARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt16Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt16Array)dAV).Init(data.Length);
                    // The array is sized with Init(data.Length) before the loop. Example:
                    // {"1","2","3"} gives three elements at indices 0 to 2, parsed in order.
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IInt16Array)dAV)[i] = short.Parse(data[i]);
                        }
                    }
                    break;
                // UInt16Array
                case (int)Type.UINT16ARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt16Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IUInt16Array)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IUInt16Array)dAV)[i] = ushort.Parse(data[i]);
                        }
                    }
                    break;
                // Int32Array
                case (int)Type.INT32ARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IInt32Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt32Array)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IInt32Array)dAV)[i] = int.Parse(data[i]);
                        }
                    }
                    break;
                // UInt32Array
                case (int)Type.UINT32ARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IUInt32Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IUInt32Array)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IUInt32Array)dAV)[i] = uint.Parse(data[i]);
                        }
                    }

                    break;
                // Int64Array
                case (int)Type.INT64ARRAY:
                    try
                    {
                        // This case takes its instance from the broker named "DEFAULT", while the
                        // other cases use "DICOM".
                        dAV = (IDataAttributeValue)Broker.GetBroker("DEFAULT").CreateInstance("IInt64Array");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IInt64Array)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IInt64Array)dAV)[i] = long.Parse(data[i]);
                        }
                    }
                    break;
                // SingleArray
                case (int)Type.SINGLEARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("ISingleArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((ISingleArray)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((ISingleArray)dAV)[i] = float.Parse(data[i]);
                        }
                    }
                    break;
                // DoubleArray
                case (int)Type.DOUBLEARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDoubleArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IDoubleArray)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IDoubleArray)dAV)[i] = double.Parse(data[i]);
                        }
                    }
                    break;
                // StringArray
                case (int)Type.STRINGARRAY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IStringArray");
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    ((IStringArray)dAV).Init(data.Length);
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IStringArray)dAV)[i] = data[i];
                        }
                    }

                    break;
                // DataROIDArray
                case (int)Type.DATAROIDARRAY:
                    try
                    {
                        // Here Init and the fill loop are inside the try, so a creation failure
                        // skips both steps together.
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataROIDArray");
                        ((IDataROIDArray)dAV).Init(data.Length);

                        if (data != null)
                        {
                            for (int i = 0; i < data.Length; i++)
                            {
                                ((IDataROIDArray)dAV)[i] = data[i];
                            }
                        }
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    break;
                // ByteArray
                case (int)Type.BYTEARRY:
                    try
                    {
                        dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IByteArray");
                        ((IByteArray)dAV).Init(data.Length);
                    }
                    catch (BrokerObjectCreationException e)
                    {
                        TestLog.LogInfo(e.Message);
                    }
                    if (data != null)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            ((IByteArray)dAV)[i] = byte.Parse(data[i]);
                        }
                    }
                    break;
                // DataObject
                case (int)Type.DATAOBJECT:
                    // Layout for a single data object: object type, dictionary argument, then for
                    // each attribute a value count followed by that many values. The attribute
                    // tags are not in the data; they come from the created object.
                    int index = 0;
                    // Determine the DataObject type to create
                    string dataObjectType = data[index++];
                    IDataDictionary tempDataDict = null;

                    // Create a dictionary
                    try
                    {
                        // Unlike CreateDataObjectArray, a dictionary failure here is wrapped in a
                        // new Exception and stops creation.
                        tempDataDict = CompTestUtil.CreateDictionary("DICOM", data[index++]);
                    }
                    catch (InitializationException e)
                    {
                        TestLog.LogInfo(e.Message);
                        throw new Exception("Invalid InitializationException!!", e);
                    }

                    // Create the DataObject
                    dAV = (IDataAttributeValue)DICOMDataObjectHelper.CreateDataObject(dataObjectType, tempDataDict, "DICOM");

                    // Get number of attributes in the created DataObject
                    int noOfAttributes = ((IDataObject)dAV).NumberOfAttributes;
                    // This array is only a placeholder. It is replaced by the AttributeTags result
                    // in the try below.
                    uint[] actualTagsReturned = new uint[noOfAttributes];
                    uint[] maxPossibleValuesOfTags = new uint[] { 1 };
                    int actualNumberOfTagsReturned = 0;
                    try
                    {
                        actualTagsReturned = ((IDataObject)dAV).AttributeTags;
                        actualNumberOfTagsReturned = actualTagsReturned.Length;
                    }
                    catch (FailException e)
                    {
                        TestLog.LogInfo("Invalid FailException, getAttributeTags method!!");
                        throw new Exception("Invalid FailException!!", e);
                    }

                    TestLog.LogInfo("dO.GetAttributeTags() executed");

                    // The count reported by NumberOfAttributes must agree with the number of tags
                    // AttributeTags returns, or the method throws.
                    if (noOfAttributes != actualNumberOfTagsReturned)
                    {
                        TestLog.LogInfo("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                        throw new Exception("noOfAttributes is not equal to actualNumberOfTagsReturned!!");
                    }

                    // The created object must report exactly one attribute, because
                    // maxPossibleValuesOfTags holds the single value 1. Any other count throws.
                    if (actualNumberOfTagsReturned != maxPossibleValuesOfTags[0])
                    {
                        TestLog.LogInfo("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                        throw new Exception("actualNumberOfTagsReturned is not equal to maxPossibleValuesOfTags!!");
                    }

                    // Loop through
                    for (int attrId = 0; attrId < noOfAttributes; attrId++)
                    {
                        // Values are matched to attributes by position in the tag order the object
                        // returns, since the data carries no tags of its own.
                        int noOfArrayElements = int.Parse(data[index++]);
                        string[] localData = new string[noOfArrayElements];

                        for (int j = 0; j < noOfArrayElements; j++)
                        {
                            localData[j] = data[index++];
                        }

                        // If the tag lookup throws NotPresentException, the exception is only
                        // logged and t stays -1. CreateSetType(-1, ...) then matches no case and
                        // returns null, and that null is what gets set.
                        int t = -1;
                        int d = -1;
                        try
                        {
                            t = ((IDataObject)dAV).GetAttribute(actualTagsReturned[attrId]).DORLELIORepresentation;
                            d = ((IDataObject)dAV).GetAttribute(actualTagsReturned[attrId]).DICOMRepresentation;
                        }
                        catch (NotPresentException)
                        {
                            TestLog.LogInfo("No attribute is foundfor that tag");
                        }

                        // A recursive call builds the attribute's value, so the type the object
                        // reports for the attribute decides how localData is parsed.
                        IDataAttributeValue specificObject = CreateSetType(t, localData);
                        ((IDataObjectAttributeModify)dAV).SetAttributeValue(actualTagsReturned[attrId], t, d, specificObject);
                    }
                    break;
                // DataObjectArray
                case (int)Type.DATAOBJECTARRAY:
                    // Layout for an object array: data[0] is the element count, and the rest is
                    // the flat description that CreateDataObjectArray reads.
                    int size = int.Parse(data[0]);
                    dAV = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance("IDataObjectArray");
                    ((IDataObjectArray)dAV).Init(size);

                    // This copies everything after the count. Example: {"2", a, b, c} gives
                    // tmpObjArr {a, b, c}.
                    string[] tmpObjArr = new string[data.Length - 1]; 

                    int j2 = 0;
                    for (int i = 1; i < data.Length; i++)
                    {
                        tmpObjArr[j2++] = data[i];
                    }

                    // This call overwrites the shared static dataDict, including any value a
                    // caller of SetCompValue set up earlier.
                    IDataObject[] dataObjArray = CreateDataObjectArray(size, tmpObjArr);
                                        
                    if (dataObjArray != null)
                    {
                        for (int i = 0; i < dataObjArray.Length; i++)
                        {
                            ((IDataObjectArray)dAV)[i] = dataObjArray[i];
                        }
                    }
                    break;
            }

            return dAV;
        }

        /// <summary>
        /// Initialise the array with "null" values
        /// </summary>
        /// <param name="cmp">Component</param>
        /// <param name="capacity">Capacity</param>
        public void DefaultInit(IDataAttributeValue cmp, int capacity)
        {
            // Only the first matching array interface is initialised. A component that matches
            // none of them, such as a scalar, is left unchanged.
            if (cmp is IByteArray)
            {
                ((IByteArray)cmp).Init(capacity);
            }
            else if (cmp is IInt16Array)
            {
                ((IInt16Array)cmp).Init(capacity);
            }
            else if (cmp is IInt32Array)
            {
                ((IInt32Array)cmp).Init(capacity);
            }
            else if (cmp is IInt64Array)
            {
                ((IInt64Array)cmp).Init(capacity);
            }
            else if (cmp is IStringArray)
            {
                ((IStringArray)cmp).Init(capacity);
            }
            else if (cmp is IUInt16Array)
            {
                ((IUInt16Array)cmp).Init(capacity);
            }
            else if (cmp is IUInt32Array)
            {
                ((IUInt32Array)cmp).Init(capacity);
            }
            else if (cmp is ISingleArray)
            {
                ((ISingleArray)cmp).Init(capacity);
            }
            else if (cmp is IDoubleArray)
            {
                ((IDoubleArray)cmp).Init(capacity);
            }
            else if (cmp is IDataROIDArray)
            {
                ((IDataROIDArray)cmp).Init(capacity);
            }
            else if (cmp is IDataObjectArray)
            {
                ((IDataObjectArray)cmp).Init(capacity);
            }

        }

        /// <summary>
        /// Check if number of array elements corresponds with test parameter.
        /// </summary>
        /// <param name="cmp">Component to be checked</param>
        /// <param name="nrOfElements">Number of elements</param>
        /// <returns>True when the number of elements matches</returns>
        public bool CheckCompNrOfElements(IDataAttributeValue cmp, int nrOfElements)
        {
            bool success = false;

            // The actual element count is logged before the comparison, so a failed check can be
            // read from the test log.
            TestLog.LogInfo("Component.NrOfElements is executed and " + " nrOfElements = " + cmp.NrOfElements);
            // This compares NrOfElements, not Capacity. CheckCompCapacity checks capacity
            // separately.
            if (cmp.NrOfElements == nrOfElements)
            {
                success = true;
            }

            return success;
        }
        /// <summary>
        /// Check if capacity corresponds with test parameter.
        /// </summary>
        /// <param name="cmp">Component to check</param>
        /// <param name="n">Capacity</param>
        /// <returns>True when the capacity matches</returns>
        public virtual bool CheckCompCapacity(IDataAttributeValue cmp, int n)
        {
            bool success = false;
            // Each branch needs both a type match and an equal capacity. When the type matches but
            // the capacity differs, the later branches are still tried, so a component with
            // another matching array interface and capacity n still passes.
            if ((cmp is IByteArray) && ((IByteArray)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IInt16Array) && ((IInt16Array)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IInt32Array) && ((IInt32Array)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IInt64Array) && ((IInt64Array)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IStringArray) && ((IStringArray)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IUInt16Array) && ((IUInt16Array)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IUInt32Array) && ((IUInt32Array)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is ISingleArray) && ((ISingleArray)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IDoubleArray) && ((IDoubleArray)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IDataROIDArray) && ((IDataROIDArray)cmp).Capacity == n)
            {
                success = true;
            }
            else if ((cmp is IDataObjectArray) && ((IDataObjectArray)cmp).Capacity == n)
            {
                success = true;
            }

            // The result is false when no array interface matches or when no matching interface
            // has capacity n. The method is virtual, so a derived class can replace this check.
            return success;
        }
    }
}
