/*
 * Checks that a hierarchical data object refuses a typed write whose type differs from the type
 * already stored under a tag, and that the refused write leaves the first value readable. Init
 * turns one row of string test input into fields: a dictionary name, a data object type, two type
 * codes, the two hex halves of the tag, and two values. Execute builds a dictionary and an object
 * through one broker and writes the type1 value as an attribute-value object. It then calls the
 * type2 setter, which must throw FailException, and reads the tag back with the type1 getter to
 * compare value and count.
 */
using System;
using NUnit.Framework;

using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Private.Tests.Base.Alpha.Component.HDOIPMSDOReadWriteAccessSetGetTypeTestCase2
    /// This tests the setXXX and getXXX where type1 != type2
    /// expects FailException on set when type1 != type2
    /// Methodology:
    /// 1. Creates data dictionary from the input dictionary name.
    /// 2. Creates hierarchical data object and initializes it.
    /// 3. Sets object of type type1, checks for FailException when written using a method of type type2, then reads the type1 value back and compares it.
    /// </summary>
    [TestFixture]
    public class HDOIPMSDOReadWriteAccessSetGetTypeTestCase2 : CompSubtest
    {
        /** @name Members
        */
        ///@{
        private IBroker contextBroker;
        /// <summary>
        /// Name passed to CompTestUtil.CreateDictionary in step 2. It is taken from entry 0 of the
        /// input row, and the error text in step 2 calls it a bundle.
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Data object type string from entry 1 of the input row. Step 4 passes it together with
        /// the dictionary to IPkgDataObject.Init, so it must name a type that this dictionary
        /// knows.
        /// </summary>
        private string dOType;
        /// <summary>
        /// Numeric code for the type that is written first and later read back. The switch cases
        /// use 1 short, 2 ushort, 3 int, 4 uint, 5 long, 6 float, 7 double, 8 string and 9
        /// DataROID. The read-back switch also accepts 0 together with 1.
        /// </summary>
        private int type1;
        /// <summary>
        /// Numeric code for the setter that must be refused. It uses the same codes as type1, plus
        /// 0 for SetByte. Init rejects a row whose type2 equals type1, because then the write would
        /// share the stored type and no FailException would be expected.
        /// </summary>
        private int type2;
        /// <summary>
        /// Full 32-bit tag built in Init from two hex input entries. Every dictionary lookup, set
        /// and get in Execute casts it to UInt32 before use.
        /// </summary>
        private int tagM;
        /// <summary>
        /// Whole input row kept after Init, because Execute reads entries 6 and 7 from it only once
        /// the type codes have chosen how to parse them.
        /// </summary>
        private string[] inputDataVector;
        ///@}

        /// <summary>
        /// Init method - Initializes member variables
        /// </summary>
        /// <param name="testInput"></param>
        public void Init(IDataObject testInput)
        {
            // All objects in this test, including the HDO and every typed attribute value, come
            // from this one broker. Init must therefore run before any step of Execute uses
            // contextBroker.
            contextBroker = Broker.GetBroker("DICOM");
            // Reads the string array stored in the test input under this key. Each entry is one
            // column of the test row, and the indexes used below fix the column order.
            inputDataVector = testInput.GetString(0x8001000B);
            // A missing row is logged and turned into a plain Exception, so the test stops before
            // any index is read.
            if (inputDataVector == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", inputDataVector));
            // The row layout is: 0 dictionary name, 1 data object type, 2 type1, 3 type2, 4 and 5
            // tag halves in hex, 6 value for type1, 7 value for type2. Init itself only reads up
            // to entry 5. A shorter row throws IndexOutOfRangeException here, and rows without
            // entries 6 or 7 fail later in Execute.
            dataObjectProperty = inputDataVector[0];
            dOType = inputDataVector[1];
            // Int32.Parse throws FormatException for text that is not a whole number. Init runs
            // before the try block in Execute, so such errors propagate without the "Test
            // Failed!!" log.
            type1 = Int32.Parse(inputDataVector[2]);
            type2 = Int32.Parse(inputDataVector[3]);
            // The "0x" prefix is added before a base-16 conversion, and Convert.ToInt32 accepts
            // that prefix for base 16. This lets the row hold bare hex digits such as "0010". A
            // digit outside 0-9 and A-F throws FormatException.
            int value1 = System.Convert.ToInt32(("0x" + inputDataVector[4]), 16);
            int value2 = System.Convert.ToInt32(("0x" + inputDataVector[5]), 16);
            // The first half is shifted into the upper 16 bits and the masked second half is added
            // below it. For example, inputs "0010" and "0020" give value1 = 16, shifted to
            // 0x00100000, plus 0x0020, so tagM = 0x00100020. When value1 is 0x8000 or more the
            // shift sets the sign bit and tagM is negative. The later (UInt32) casts keep the same
            // bit pattern.
            tagM = (value1 << 16) + (value2 & Constants.MASK_16LSB);
            // Equal codes are rejected because the test relies on the second setter having a
            // different type from the stored value. Note that the check runs after all parsing, so
            // a parse error is reported first.
            if (type1 == type2)
            {
                TestLog.LogInfo("Invalid test data, type1 = type2!!");
                throw new Exception("Invalid test data, type1 = type2!!");
            }
        }

        /// <summary>
        /// Execute method of HDOIPMSDOReadWriteAccessSetGetTypeTestCase2
        /// </summary>
        /// <param name="testInput"> input data for the testcase</param>

        [DataObjectTest(TargetXmlFiles = new string[] {
          @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
          @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            // Init sits outside the try below, so its exceptions skip the "Test Failed!!" error
            // log and reach the caller directly.
            Init(testInput);
            try
            {
#region Step 1 setup data for the test
                TestLog.LogInfo("Starting execution of HDOIPMSDOReadWriteAccessSetGetTypeTestCase2...");
#endregion
#region Step 2 Creates dictionary
                // The dictionary created here is used twice: to initialize the HDO in step 4, and
                // to look up the attribute definition for tagM in step 5.
                IDataDictionary objInfoDict;
                try
                {
                    // An InitializationException is wrapped in a plain Exception that carries the
                    // dictionary name. Other exception types are not caught here and go straight
                    // to the outer catch.
                    objInfoDict = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException ie)
                {
                    string exceptionString = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + ie.Message;
                    TestLog.LogInfo(exceptionString);
                    throw new Exception(exceptionString, ie);
                }
#endregion

#region Step 3 creates object of type HDO
                IHierarchicalDataObject thisHdo;

                try
                {
                    // The broker builds objects by interface name, and the result is cast to
                    // IHierarchicalDataObject. Creation failure is reported as a
                    // BrokerObjectCreationException, which this block wraps in a plain Exception.
                    thisHdo = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException rtce)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    throw new Exception("BrokerObjectCreationException!!", rtce);
                }
                TestLog.LogInfo("HDO object created");
#endregion

#region Step 4 Init data object
                // The HDO is initialized with the data object type and dictionary before any
                // attribute is set. A FailException from Init is wrapped in a plain Exception with
                // the original message.
                try
                {
                    ((IPkgDataObject)thisHdo).Init(dOType, objInfoDict);
                }
                catch (FailException fe)
                {
                    TestLog.LogInfo("FailException in init method " + fe.Message + "!!");
                    throw new Exception(fe.Message + "!!", fe);
                }
                TestLog.LogInfo("HDO object initialized");
#endregion

#region Step 5 Gets data attribute definition for tagM
                // The definition supplies the two representation values that every set call in
                // steps 6 and 7.1 passes alongside the tag.
                IDataAttributeDefinition oDataAttrDef;
                try
                {
                    // A null result is converted into a NotPresentException inside the same try.
                    // This lets both a missing definition and a thrown NotPresentException be
                    // reported through the one catch below.
                    oDataAttrDef = objInfoDict.get_AttributeDefinition((UInt32)tagM);
                    if (oDataAttrDef == null)
                    {
                        throw new NotPresentException(); // Unexpected!!, since all the tags in the attr dict would have a DA themselves
                    }
                }
                catch (NotPresentException np)
                {
                    TestLog.LogInfo("Invalid NotPresentException, " + np.Message + "!!");
                    throw new Exception(np.Message + "!!", np);
                }
                // Getting the representations of the data attribute
                int iDicomRepresentation = oDataAttrDef.DICOMRepresentation;
                // Both representation values are read once and passed unchanged to every
                // SetAttributeValue and typed setter call below. Only the getters in step 7.2 are
                // called with the tag alone.
                int iAttrRepresentation = oDataAttrDef.Representation;
#endregion

#region Step 6 Create object of type type1 and write it to HDO
                // The written values live outside the switch so that step 7.2 can compare the
                // read-back result with exactly the value stored here. Branches that do not run
                // leave their variable at zero or the empty string.
                String errormessage;
                short shortValue = 0;
                // ushortValue and ulongValue are held in signed types. Their branches cast to the
                // unsigned type when writing, and step 7.2 applies the same cast again before
                // comparing, so a negative input round-trips consistently.
                short ushortValue = 0;
                int longValue = 0;
                int ulongValue = 0;
                long hyperValue = 0;
                float floatValue = 0;
                double doubleValue = 0;
                string stringValue = "";
                string dataROIDValue = "";
                // Each write in step 6 and each setter in step 7.1 passes exactly one value, so a
                // correct read-back must return an array of length 1.
                int iNoOfValues = 1;
                // Each case follows the same three steps: create a typed attribute-value object
                // through the broker, set its Value from entry 6, then store it under tagM with
                // SetAttributeValue. Codes 1 to 9 are handled here.
                switch (type1)
                {
                    case 1:
                        {
#region Step 6.1.1 Create shortAttriVal object
                            IInt16 shortAttrVal = null;

                            try
                            {
                                // The broker is asked by interface name, and the result is cast to
                                // the matching interface. Creation failure aborts the test with
                                // the inner exception attached.
                                shortAttrVal = (IInt16)contextBroker.CreateInstance("IInt16");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objShortAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("ShortAttributeValue object created");
#endregion
#region Step 6.1.2 Setting the value for shortAttrVal
                            // Int16.Parse accepts -32768 to 32767 and throws OverflowException
                            // outside that range. The parsed value is kept in shortValue for the
                            // comparison in step 7.2.
                            shortValue = Int16.Parse(inputDataVector[6]);
                            shortAttrVal.Value = shortValue;
                            TestLog.LogInfo("setValue of objShortAttrVal");
#endregion

#region Step 6.1.3 Write Short value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objShortAttrVal");
                            try
                            {
                                // This first write should succeed, since it sets the value the
                                // later check reads back. A FailException here means the HDO
                                // rejected the type1 value itself, so it is logged and rethrown as
                                // a test failure.
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, shortAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, short, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 2:
                        {
#region Step 6.2.1 Create objUshortAttriVal object
                            IUInt16 objUshortAttrVal = null;
                            try
                            {
                                objUshortAttrVal = (IUInt16)contextBroker.CreateInstance("IUInt16");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objUshortAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type UnsignedShortAttributeValue created");
#endregion
#region Step 6.2.2 Setting the value for objUshortAttrVal
                            // The text is parsed as a signed 16-bit number and reinterpreted as
                            // unsigned. For example, "-1" becomes 65535 and "100" stays 100. Text
                            // above 32767 throws OverflowException even though it would fit a
                            // UInt16.
                            ushortValue = Int16.Parse(inputDataVector[6]);
                            objUshortAttrVal.Value = (UInt16)ushortValue;
                            TestLog.LogInfo("setValue of objUshortAttrVal");
#endregion

#region Step 6.2.3 Write UShort value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objUshortAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objUshortAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, Ushort, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 3:
                        {
#region Step 6.3.1  Create objLongAttriVal object
                            IInt32 objLongAttrVal = null;

                            try
                            {
                                objLongAttrVal = (IInt32)contextBroker.CreateInstance("IInt32");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objLongAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type longAttributeValue created");
#endregion
#region Step 6.3.2 Setting the value for objLongAttrVal
                            // Int32.Parse fixes the accepted range to the signed 32-bit range, and
                            // the result is stored for the comparison in step 7.2.
                            longValue = Int32.Parse(inputDataVector[6]);
                            objLongAttrVal.Value = longValue;
                            TestLog.LogInfo("setValue of objLongAttrVal");
#endregion

#region Step 6.3.3 Write Long value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objLongAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objLongAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, long, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 4:
                        {
#region Step 6.4.1 Create objULongAttriVal object
                            IUInt32 objULongAttrVal = null;

                            try
                            {
                                objULongAttrVal = (IUInt32)contextBroker.CreateInstance("IUInt32");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objULongAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type UnsignedLongAttributeValue created");
#endregion

#region Step 6.4.2 setting the value for objULongAttrVal
                            // The value is parsed as a signed 32-bit number and cast to uint. For
                            // example, "-1" is stored as 4294967295. Step 7.2 applies the same
                            // (uint) cast to ulongValue before comparing.
                            ulongValue = Int32.Parse(inputDataVector[6]);
                            objULongAttrVal.Value = (uint)ulongValue;
                            TestLog.LogInfo("setValue of objULongAttrVal");
#endregion

#region Step 6.4.3 Write ULong value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objULongAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objULongAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, Ulong, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 5:
                        {
#region Step 6.5.1 Create objHyperAttrVal object
                            IInt64 objHyperAttrVal = null;

                            try
                            {
                                objHyperAttrVal = (IInt64)contextBroker.CreateInstance("IInt64");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objHyperAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type HyperAttributeValue created");
#endregion
#region Step 6.5.2 Setting the value for objHyperAttrVal
                            // Int64.Parse takes the full signed 64-bit range. The parsed value is
                            // kept in hyperValue for the later exact comparison.
                            hyperValue = Int64.Parse(inputDataVector[6]);
                            objHyperAttrVal.Value = hyperValue;
                            TestLog.LogInfo("setValue of objHyperAttrVal");
#endregion

#region Step 6.5.3 Write Hyper value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objHyperAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objHyperAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, Hyper, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 6:
                        {
#region Step 6.6.1 Create objFloatAttrVal object
                            ISingle objFloatAttrVal = null;

                            try
                            {
                                objFloatAttrVal = (ISingle)contextBroker.CreateInstance("ISingle");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objFloatAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type FloatAttributeValue created");
#endregion
#region Step 6.6.2 Setting value for objFloatAttrVal
                            // float.Parse uses the current culture, so the decimal separator in
                            // entry 6 must match it. The value is kept in floatValue for the exact
                            // comparison in step 7.2.
                            floatValue = (float)float.Parse(inputDataVector[6]);
                            objFloatAttrVal.Value = floatValue;
                            TestLog.LogInfo("setValue of objFloatAttrVal");
#endregion

#region Step 6.6.3 Write Float value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objFloatAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objFloatAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, Float, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 7:
                        {
#region Step 6.7.1 Create objDoubleAttrVal object
                            IDouble objDoubleAttrVal = null;

                            try
                            {
                                objDoubleAttrVal = (IDouble)contextBroker.CreateInstance("IDouble");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objDoubleAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type DoubleAttributeValue created");
#endregion

#region Step 6.7.2 Setting value for objDoubleAttrVal
                            // double.Parse also follows the current culture. The parsed value is
                            // kept in doubleValue and compared exactly after the read-back.
                            doubleValue = double.Parse(inputDataVector[6]);
                            objDoubleAttrVal.Value = doubleValue;
                            TestLog.LogInfo("setValue of objDoubleAttrVal");
#endregion

#region Step 6.7.3 Write Double value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objDoubleAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objDoubleAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, Double, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 8:
                        {
#region Step 6.8.1 Create objStringAttrVal object
                            IString objStringAttrVal = null;

                            try
                            {
                                objStringAttrVal = (IString)contextBroker.CreateInstance("IString");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objStringAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);

                            }
                            TestLog.LogInfo("Object of type StringAttributeValue created");
#endregion
#region Step 6.8.2 Setting value for objStringAttrVal
                            // The string is stored as given, with no parsing. Step 7.2 checks it
                            // with Equals, so an exact, case-sensitive match is needed.
                            stringValue = inputDataVector[6];
                            objStringAttrVal.Value = stringValue;
                            TestLog.LogInfo("setValue of objStringAttrVal");
#endregion

#region Step 6.8.3 Write String value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objStringAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objStringAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, String, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                    case 9:
                        {
#region Step 6.9.1 Create objDataROIDAttrVal object
                            IDataROID objDataROIDAttrVal = null;

                            try
                            {
                                objDataROIDAttrVal = (IDataROID)contextBroker.CreateInstance("IDataROID");
                            }
                            catch (BrokerObjectCreationException rtce)
                            {
                                TestLog.LogInfo("BrokerObjectCreationException for objDataROIDAttrVal object!!");
                                throw new Exception("BrokerObjectCreationException!!", rtce);
                            }
                            TestLog.LogInfo("Object of type DataROIDAttributeValue created");
#endregion
#region Step 6.9.2 Setting the value for objDataROIDAttrVal
                            // The DataROID value is taken directly from entry 6 without parsing,
                            // and it is later compared with Equals against what GetDataROID
                            // returns.
                            dataROIDValue = inputDataVector[6];
                            objDataROIDAttrVal.Value = dataROIDValue;
                            TestLog.LogInfo("setValue of objDataROIDAttrVal");
#endregion

#region Step 6.9.3 Write DataROID value to HDO
                            TestLog.LogInfo("setAttributeValue of HDO to objDataROIDAttrVal");
                            try
                            {
                                thisHdo.SetAttributeValue((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, objDataROIDAttrVal);
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, "
                                + "setAttributeValue method, DataROID, " + fe.Message;
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
#endregion
                        }
                        break;
                }
#endregion

#region Step 7.1 Write value of type type2. Should raise FailException - checks one by one
                // Stays false unless the type2 setter throws FailException. Any other exception
                // type from a setter is not caught here and goes to the outer catch.
                bool FailExceptionFlag = false;

                // Each case parses entry 7 into a one-element array of the type2 type and calls
                // the matching typed setter with the same tag and representations. Code 0 is
                // handled only here, by SetByte.
                switch (type2)
                {
                    case 0: // set Byte
                        {
                            TestLog.LogInfo("Check setByte method for valid exception");
                            byte[] bValue1 = new byte[1];
                            // The text is parsed as an unsigned byte from 0 to 255, cast to sbyte,
                            // and then back to byte, which restores the original bits. For
                            // example, "200" becomes byte 200, sbyte -56, then byte 200 again.
                            // Text outside 0 to 255 throws OverflowException.
                            sbyte byteValue = (sbyte)(Byte.Parse(inputDataVector[7]));
                            bValue1[0] = (byte)byteValue;
                            try
                            {
                                // This call is expected to throw FailException, because the value
                                // stored under tagM in step 6 has a different type. A normal
                                // return leaves the flag false.
                                thisHdo.SetByte((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, bValue1);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type byte, "
                                + "setByte method " + fe.Message);
                                FailExceptionFlag = true;
                            }

                            // A missing exception is only logged at this point. The test fails at
                            // the shared check after the switch, so every case reaches that check.
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type byte, setByte method!!");
                            }
                        }
                        break;
                    case 1: // set Short
                        {
                            TestLog.LogInfo("Check setShort method for valid exception");
                            short[] sValue = new short[1];
                            short shortValue2 = Int16.Parse(inputDataVector[7]);
                            sValue[0] = shortValue2;
                            try
                            {
                                thisHdo.SetInt16((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, sValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type short, "
                                + "setShort method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type short, setShort method!!");
                            }
                        }
                        break;
                    case 2: // set UnsignedShort
                        {
                            TestLog.LogInfo("Check setUnsignedShort method for valid exception");
                            ushort[] usValue = new ushort[1];
                            // As in step 6, the text must fit Int16 and is reinterpreted as
                            // ushort. The value written here matters only for triggering the
                            // refusal, not for any later comparison.
                            short ushortValue2 = Int16.Parse(inputDataVector[7]);
                            usValue[0] = (ushort)ushortValue2;
                            try
                            {
                                thisHdo.SetUInt16((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, usValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type ushort, "
                                + "setUnsignedShort method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type ushort, setUnsignedShort method!!");
                            }
                        }
                        break;
                    case 3: // set Long
                        {
                            TestLog.LogInfo("Check setLong method for valid exception");
                            int[] lValue = new int[1];
                            int longValue2 = Int32.Parse(inputDataVector[7]);
                            lValue[0] = longValue2;
                            try
                            {
                                thisHdo.SetInt32((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, lValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type long, "
                                + "setLong method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type long, setLong method!!");
                            }
                        }
                        break;
                    case 4: // set UnsignedLong
                        {
                            TestLog.LogInfo("Check setUnsignedLong method for valid exception");
                            uint[] ulValue = new uint[1];
                            // Parsed as a signed 32-bit number and cast to uint, so "-1" becomes
                            // 4294967295. This value is not compared later.
                            int ulongValue2 = Int32.Parse(inputDataVector[7]);
                            ulValue[0] = (uint)ulongValue2;
                            try
                            {
                                thisHdo.SetUInt32((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, ulValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type ulong, "
                                + "setUnsignedLong method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type ulong, setUnsignedLong method!!");
                            }
                        }
                        break;
                    case 5: // set Hyper
                        {
                            TestLog.LogInfo("Check setHyper method for valid exception");
                            long[] hValue = new long[1];
                            long hyperValue2 = Int64.Parse(inputDataVector[7]);
                            hValue[0] = hyperValue2;
                            try
                            {
                                thisHdo.SetInt64((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, hValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type hyper, "
                                + "setHyper method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type hyper, setHyper method!!");
                            }
                        }
                        break;
                    case 6: // set float
                        {
                            TestLog.LogInfo("Check setFloat method for valid exception");
                            float[] fValue = new float[1];
                            // Parsed with the current culture. Only the type of the call matters
                            // to this check, since a refused write is expected to store nothing.
                            float floatValue2 = (float)float.Parse(inputDataVector[7]);
                            fValue[0] = floatValue2;
                            try
                            {
                                thisHdo.SetSingle((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, fValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type float, "
                                + "setFloat method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type float, setFloat method!!");
                            }
                        }
                        break;
                    case 7: // set double
                        {
                            TestLog.LogInfo("Check setDouble method for valid exception");
                            double[] dValue = new double[1];
                            double doubleValue2 = double.Parse(inputDataVector[7]);
                            dValue[0] = doubleValue2;
                            try
                            {
                                thisHdo.SetDouble((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, dValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type double, "
                                + "setDouble method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type double, setDouble method!!");
                            }
                        }
                        break;
                    case 8: // set String
                        {
                            TestLog.LogInfo("Check setString method for valid exception");
                            string[] strValue = new string[1];
                            string stringValue2 = inputDataVector[7];
                            strValue[0] = stringValue2;
                            try
                            {
                                // SetString takes an array, so the single string from entry 7 is
                                // wrapped in a one-element array before the call.
                                thisHdo.SetString((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, strValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type string, "
                                + "setString method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type string, setString method!!");
                            }
                        }
                        break;
                    case 9: // set dataROID
                        {
                            TestLog.LogInfo("Check setDataROID method for valid exception.");
                            string[] dRoidValue = new string[1];
                            string dataROIDValue2 = inputDataVector[7];
                            dRoidValue[0] = dataROIDValue2;
                            try
                            {
                                // SetDataROID also takes a string array, the same as SetString.
                                // The tag's stored type must differ for FailException to be the
                                // expected result.
                                thisHdo.SetDataROID((UInt32)tagM, iAttrRepresentation, iDicomRepresentation, dRoidValue);
                            }
                            catch (FailException fe)
                            {
                                TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type dataROID, "
                                + "setDataROID method " + fe.Message);
                                FailExceptionFlag = true;
                            }
                            if (!FailExceptionFlag)
                            {
                                TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type dataROID, setDataROID method!!");
                            }
                        }
                        break;
                }
                // This single check covers every case. It also fails the test when type2 is
                // outside 0 to 9, because then no case runs and the flag stays false.
                if (!FailExceptionFlag)
                {
                    throw new Exception("Valid FailException not got when the value of data attribute associated with tag is not of type type2!!");
                }
#endregion

#region Step 7.2 Get value of type type1 from HDO and compare it with the value set
                // Set from the length of the array each getter returns, then compared with
                // iNoOfValues to confirm that only one value is stored.
                int iSize = 0;
                // Reads the tag with the getter for type1, not type2. This shows that the refused
                // write in step 7.1 did not replace the value stored in step 6. Code 0 falls
                // through to the Int16 getter together with code 1.
                switch (type1)
                {

                    case 0:
                    case 1: // GetShort
                        {
                            // The five-element array is replaced by the getter's result, so its
                            // size does not affect iSize. An empty result would throw
                            // IndexOutOfRangeException at the index-0 comparison, which the outer
                            // catch reports as a failure.
                            short[] sValue = new short[5];
                            try
                            {
                                // The getter takes only the tag. Either FailException or
                                // NotPresentException here means the stored value could not be
                                // read back, and both are turned into a test failure.
                                sValue = thisHdo.GetInt16((UInt32)tagM);
                                iSize = sValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getShort method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getShort method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getShort executed");
                            // Compares against shortValue, the value parsed from entry 6 in step
                            // 6. It is not compared with entry 7, which went to the refused
                            // setter.
                            if (sValue[0] != shortValue)
                            {
                                errormessage = "short value read is not equal to short value written, setgetShort methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("short value read is equal to short value written");
                            // Count check: step 6 wrote one value, so a length other than 1 fails.
                            // For example, a getter returning two shorts would fail here even if
                            // the first one matched.
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of short values read is not equal to number of short values written, setgetByte methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 2: // GetUnsignedShort
                        {
                            ushort[] usValue = new ushort[5];
                            try
                            {
                                usValue = thisHdo.GetUInt16((UInt32)tagM);
                                iSize = usValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getUnsignedShort method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getUnsignedShort method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getUnsignedShort executed");
                            // Both sides are viewed as ushort, so an input of "-1" is compared as
                            // 65535 against 65535.
                            if (usValue[0] != (ushort)ushortValue)
                            {
                                errormessage = "ushort value read is not equal to ushort value written, setgetUnsignedShort methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("ushort value read is equal to ushort value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of ushort values read is not equal to number of ushort values written, setgetUnsignedShort methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 3: // GetLong
                        {
                            int[] lValue = new int[5];
                            try
                            {
                                lValue = thisHdo.GetInt32((UInt32)tagM);
                                iSize = lValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getLong method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getLong method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getLong executed");
                            // Compares with the int parsed in step 6. The value parsed from entry
                            // 7 in step 7.1 is never consulted here.
                            if (lValue[0] != longValue)
                            {
                                errormessage = "int value read is not equal to int value written, setgetLong methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("long value read is equal to long value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of int values read is not equal to number of int values written, setgetLong methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 4: // GetUnsignedLong
                        {
                            uint[] ulValue = new uint[5];
                            try
                            {
                                ulValue = thisHdo.GetUInt32((UInt32)tagM);
                                iSize = ulValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getUnsignedLong method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getUnsignedLong method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getUnsignedLong executed");
                            // The same (uint) cast as in step 6 keeps the comparison consistent
                            // for negative input text. For example, "-5" is compared as 4294967291
                            // on both sides.
                            if (ulValue[0] != (uint)ulongValue)
                            {
                                errormessage = "int value read is not equal to int value written, setgetUnsignedLong methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("ulong value read is equal to ulong value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of int values read is not equal to number of int values written, setgetUnsignedLong methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 5: // GetHyper
                        {
                            long[] hValue = new long[5];
                            try
                            {
                                hValue = thisHdo.GetInt64((UInt32)tagM);
                                iSize = hValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getHyper method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getHyper method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getHyper executed");
                            // Exact 64-bit equality with the value written in step 6.
                            if (hValue[0] != hyperValue)
                            {
                                errormessage = "long value read is not equal to long value written, setgetHyper methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("hyper value read is equal to hyper value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of long values read is not equal to number of long values written, setgetHyper methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 6: // GetFloat
                        {
                            float[] fValue = new float[5];
                            try
                            {
                                fValue = thisHdo.GetSingle((UInt32)tagM);
                                iSize = fValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getFloat method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getFloat method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getFloat executed");
                            // Exact float equality is used. It holds when the stored
                            // single-precision value is returned unchanged, since both sides come
                            // from the same parsed float.
                            if (fValue[0] != floatValue)
                            {
                                errormessage = "float value read is not equal to float value written, setgetFloat methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("float value read is equal to float value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of float values read is not equal to number of float values written, setgetFloat methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 7: // GetDouble
                        {
                            double[] dValue = new double[5];
                            try
                            {
                                dValue = thisHdo.GetDouble((UInt32)tagM);
                                iSize = dValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getDouble method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getDouble method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getDouble executed");
                            // Exact double equality with the value parsed from entry 6.
                            if (dValue[0] != doubleValue)
                            {
                                errormessage = "double value read is not equal to double value written, setgetDouble methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("double value read is equal to double value written");
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of double values read is not equal to number of double values written, setgetDouble methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 8: // GetString
                        {
                            string[] strValue = new string[5];
                            try
                            {
                                strValue = thisHdo.GetString((UInt32)tagM);
                                iSize = strValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getString method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getString method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getString executed");
                            // Equals is called on the first returned string, so a null first
                            // element would throw NullReferenceException and end up in the outer
                            // catch.
                            if (strValue[0].Equals(stringValue))
                            {
                                TestLog.LogInfo("string value read is equal to string value written");
                            }
                            else
                            {
                                errormessage = "string value read is not equal to string value written, setgetString methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            // A single string was written, so anything other than one returned
                            // string fails the test.
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of string values read is not equal to number of string values written, setgetString methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                        }
                        break;
                    case 9: // GetDataROID
                        {
                            string[] dRoidValue = new string[5];
                            try
                            {
                                dRoidValue = thisHdo.GetDataROID((UInt32)tagM);
                                iSize = dRoidValue.Length;
                            }
                            catch (FailException fe)
                            {
                                errormessage = "Invalid FailException, HDO already initialized, getDataROID method!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, fe);
                            }
                            catch (NotPresentException np)
                            {
                                errormessage = "Invalid NotPresentException, tagM, getDataROID method, " + np.Message + "!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage, np);
                            }
                            TestLog.LogInfo("getDataROID executed");
                            // Same rule as the string case: an exact Equals match on the first
                            // returned element, followed by the count check below.
                            if (dRoidValue[0].Equals(dataROIDValue))
                            {
                                errormessage = "dataROID value read is equal to dataROID value written, setgetDataROID methods";
                                TestLog.LogInfo(errormessage);
                            }
                            else
                            {
                                errormessage = "dataROID value read is not equal to dataROID value written, setgetDataROID methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            if (iSize != iNoOfValues)
                            {
                                errormessage = "number of dataROID values read is not equal to number of dataROID values written, setgetDataROID methods!!";
                                TestLog.LogInfo(errormessage);
                                throw new Exception(errormessage);
                            }
                            TestLog.LogInfo("Number of values read and written are equal");
                            // Here break sits inside the case block rather than after it. It ends
                            // the switch the same way as the other cases.
                            break;
                        }
                }
#endregion
            }
            catch (Exception)
            {
                // Every exception raised after Init, whether wrapped above or thrown directly, is
                // logged once here as an error.
                TestLog.LogError("Test Failed!!");
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the test framework sees the original failure rather than a new one.
                throw;
            } //end try catch
        } //end Execute
    } //end class HDOIPMSDOReadWriteAccessSetGetTypeTestCase2
} //end namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
