/*
 * Checks that an attribute of a data object keeps a value written with one value type after a
 * write with a different typed setter is rejected. Init parses the test-data vector into the
 * shared fields, so it must run before anything else in Execute. Execute then builds a dictionary
 * and a data object and looks up the attribute definition for the tag. It runs three switches:
 * write the value with type1, attempt a write with type2 that must raise FailException, and read
 * back through the type1 getter and compare. CleanUp clears the vector after each test.
 */
using MR=Zentevik.EvvaVex.Private.Base.Utilities.Brokering.Broker;
using DA=Zentevik.EvvaVex.Public.Interfaces.DataAccess;
using DataObject = Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using IM=Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using misc=Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using exception=Zentevik.EvvaVex.Public.Exceptions;
using util=Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using pkgDataObject=Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using ddt=Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using NUnit.Framework;
using System;
using System.Xml.XPath;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// NUnit fixture; the tests are driven by data objects loaded from XML rather than by NUnit
	/// test cases, and the state is kept in instance fields shared between Init and Execute.
	/// </summary>
	[TestFixture]
	public class DOIPMSDOReadWriteAccessSetGetTypeTestCase2 : CompSubtest
	{
		//class variables
		private misc.IBroker contextBroker;
		/// <summary>
		/// Name of the dictionary bundle passed to CompTestUtil.CreateDictionary, taken from
		/// element 0 of the input vector.
		/// </summary>
		private string dataObjectProperty;
		/// <summary>
		/// Data object type name passed to the package-level Init together with the dictionary;
		/// taken from element 1.
		/// </summary>
		private string dOType;
		/// <summary>
		/// Type code of the value that is written and later read back: 1 short, 2 ushort, 3 int, 4
		/// uint, 5 long, 6 float, 7 double, 8 string, 9 DataROID. The write and read switches have
		/// no case for other codes, and those codes do nothing there.
		/// </summary>
		private int type1;
		/// <summary>
		/// Type code of the mismatched setter, using the same numbering as type1 plus 0 for byte;
		/// any code outside 0..9 matches no case and ends in the final "not got" exception.
		/// </summary>
		private int type2;
		/// <summary>
		/// Full 32-bit attribute tag built from two hex fields; it is cast to uint for every
		/// dictionary and data object call.
		/// </summary>
		private int tagM;
		/// <summary>
		/// Raw string vector from the test input. Elements 0..5 are read in Init, element 6 (the
		/// type1 value) in the write switch and element 7 (the type2 value) in the mismatched-write
		/// switch, so the vector needs at least eight entries.
		/// </summary>
		private string[] inputDataVector;

		#region Private Methods
		/// <summary>
		/// Fills the fields from the test input and rejects unusable data by throwing before any
		/// object is created. A non-numeric type field makes Int32.Parse throw FormatException, and
		/// a non-hex tag field makes Convert.ToInt32 throw as well.
		/// </summary>
		public void Init(DA.DataObject.IDataObject testInput)
		{
			//get the broker object
			contextBroker=MR.GetBroker("DICOM");
			
			//Retrieve the input parameters from the xml test file
			inputDataVector=testInput.GetString(0x8001000B);
			// A null vector means the input object had no entry for the requested field; the test
			// stops here rather than failing later with a NullReferenceException on indexing.
			if (inputDataVector == null)
			{
				throw new Exception("Test data input param null!!");
			}
			// Logs the whole vector space-separated, so a failing data row can be identified from
			// the log.
			util.TestLog.LogInfo("Input = " + string.Join(" ", inputDataVector));
			dataObjectProperty=inputDataVector[0];
			dOType=inputDataVector[1];
			// type1 and type2 are plain decimal integers, while the two tag halves that follow are
			// hex strings without a prefix.
			type1=Int32.Parse(inputDataVector[2]);
			type2=Int32.Parse(inputDataVector[3]);
			// Adds the "0x" prefix that Convert.ToInt32 with base 16 accepts, so a field such as
			// "0010" parses to 16.
			int tagMsd=Convert.ToInt32("0x"+inputDataVector[4],16);
			int tagMld=Convert.ToInt32("0x"+inputDataVector[5],16);
			// Places the first hex field in the upper 16 bits and adds the masked second field.
			// For "0010" and "0020", tagMsd is 16 and 16<<16 is 0x00100000, to which the masked
			// 0x20 is added. An upper field of 0x8000 or more makes the int negative, and the
			// later (uint) casts keep the same bit pattern.
			tagM=(tagMsd<<16)+(tagMld & Constants.MASK_16LSB);
			//Check whether the types for setting and getting the value are not same!!
			if(type1 == type2)
			{
				// This check keeps the mismatched write from landing in the same case as the
				// original write. A type1 equal to type2 would make the second setter legitimate,
				// so the expected FailException would no longer prove anything.
				util.TestLog.LogInfo("Invalid test data, type1 = type2!!");
				throw new Exception("Invalid test data, type1 = type2!!");
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The data-driven framework calls Execute once for each input object it builds from these
		/// XML files; Init reads only the vector stored under the fixed field id.
		/// </summary>
		[ddt.DataObjectTest(TargetXmlFiles = new String[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(DA.DataObject.IDataObject testInput)
		{
			//get input parameters
			Init(testInput);

			// Any failure anywhere below, including the wrapped ones, passes through the outer
			// catch, which logs "Test Failed!!" and rethrows.
			try
			{
				// Order of the steps that follow: create the dictionary, create the data object
				// and initialise it, and resolve the attribute definition. Then write the type1
				// value, attempt the type2 write, and read back.
				util.TestLog.LogInfo("Starting execution of DOIPMSDOReadWriteAccessSetGetTypeTestCase2...");
				//create dictionary
				IM.IDataDictionary dDict;
				// The dictionary is needed both to initialise the data object and to look up the
				// tag's representations, so it is created first.
				try
				{
					dDict = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
				}
				catch (exception.InitializationException ie)
				{
					// The bundle name is included so that a bad entry in element 0 of the test
					// data is visible in the message.
					string msg = "Error creating dictionary from bundle " + dataObjectProperty + ". Exception: " + ie.Message;
					util.TestLog.LogInfo(msg);
					// Rewrapped as a plain Exception with the original as inner exception; the
					// outer catch then logs and rethrows it.
					throw new Exception(msg, ie);
				}
				
				//create data object
				DataObject.IDataObject dataObj;
				try
				{
					// The broker creates instances by interface name string, and the result is
					// cast to the public IDataObject interface.
					dataObj = (DataObject.IDataObject) this.contextBroker.CreateInstance("IDataObject");
				}
				catch (exception.BrokerObjectCreationException bce)
				{
					util.TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
					throw new Exception("BrokerObjectCreationException!!",bce);
				}
				// The next step calls Init through the private package interface IPkgDataObject,
				// passing the type name and the dictionary. Set and get calls below assume this
				// initialisation has succeeded, and a FailException from it is rewrapped.
				util.TestLog.LogInfo("DataObject object created");
				
				//Call init method
				try
				{
					((pkgDataObject.IPkgDataObject)dataObj).Init(dOType, dDict);
				}
				catch (exception.FailException fe)
				{
					// The init FailException's message is logged and reused, with "!!" appended,
					// as the message of the rethrown exception.
					util.TestLog.LogInfo("FailException in init method "+fe.Message+"!!");
					throw new Exception(fe.Message+"!!",fe);
				}
				util.TestLog.LogInfo("DataObject object initialized");

				//Get attribute definition
				int representation,dicomRepresentation;
				// The definition is read once; its two representation values are passed unchanged
				// to every setter below, so the setters use the dictionary's declared
				// representation for tagM whatever type they are called with.
				IM.IDataAttributeDefinition attributeDef;
				// A null result is handled the same way as a NotPresentException thrown by the
				// lookup, so both kinds of missing tag end in the same wrapped failure.
				try
				{
					// The lookup uses the same (uint) tag value as all the data object calls, so a
					// tag missing from the chosen bundle stops the test here.
					attributeDef = dDict.get_AttributeDefinition((uint)tagM);
					if(attributeDef == null)
					{
						// Throwing inside the try sends the null case to the catch just below.
						throw new exception.NotPresentException();
					}
				}
				catch (exception.NotPresentException npe)
				{
					util.TestLog.LogInfo("Invalid NotPresentException, "+npe.Message+"!!");
					throw new Exception(npe.Message+"!!",npe);
				}
				// Both values must be read after the null check; attributeDef is guaranteed
				// non-null only from this point.
				dicomRepresentation = attributeDef.DICOMRepresentation;
				representation = attributeDef.Representation;
				
				//declare generic variables
				string message;
				// These locals carry the written value from the write switch to the read switch.
				// The mismatched switch reassigns only the variable that belongs to type2, and
				// Init makes type2 differ from type1, so the type1 variable still holds the
				// written value at comparison time.
				short objShort					= 0;				
				short objUshort					= 0;				
				int objLong						= 0;				
				int objUlong					= 0;				
				long objHyper					= 0;				
				float objFloat					= 0;				
				double objDouble				= 0;
				// The string and DataROID variables start as empty strings and are set from
				// element 6 only when type1 is 8 or 9.
				string objString				= "";
				string objDataROID				= "";
				// Expected number of elements returned by a getter, since exactly one value is
				// written.
				int sizeOf1						= 1;
				
				//declare data attribute values
				DataObject.IInt16							objShortAttrVal;
				DataObject.IUInt16						objUshortAttrVal;
				DataObject.IInt32								objLongAttrVal;
				DataObject.IUInt32							objUlongAttrVal;
				DataObject.IInt64								objHyperAttrVal;
				DataObject.ISingle							objFloatAttrVal;
				DataObject.IDouble							objDoubleAttrVal;
				DataObject.IString							objStringAttrVal;
				DataObject.IDataROID					objDataROIDAttrVal;
				// Write phase: create a broker value object of the type1 kind, fill it from
				// element 6 and store it with SetAttributeValue. A FailException here is a test
				// failure, because this first write must be accepted.
				switch(type1)
				{
					// Short: element 6 is parsed with Int16.Parse, so it must lie in
					// -32768..32767.
					case 1:
						//create an instance of ShortAttributeValue class
						objShortAttrVal=null;
						try
						{
							// Each value wrapper is created through the broker by interface name,
							// the same way as the data object.
							objShortAttrVal = (DataObject.IInt16) this.contextBroker.CreateInstance("IInt16");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objShortAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("ShortAttributeValue object created");
						//setValue
						objShort = Int16.Parse(inputDataVector[6]);
						objShortAttrVal.Value = objShort;
						util.TestLog.LogInfo("setValue of objShortAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objShortAttrVal");
						try
						{
							// Stores the wrapper under tagM using the dictionary representations;
							// success leaves one short value on the attribute for the read-back.
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objShortAttrVal);
						}
						catch (exception.FailException fe)
						{
							// The message names the type in its text so that the log shows which
							// branch rejected the write.
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, short, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// Unsigned short: the source is parsed as a signed short and cast, so the
					// input must be in -32768..32767, and negatives wrap (for example "-1" stores
					// 65535).
					case 2:
						//create an instance of UnsignedShortAttributeValue class
						objUshortAttrVal=null;
						try
						{
							objUshortAttrVal = (DataObject.IUInt16) this.contextBroker.CreateInstance("IUInt16");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objUshortAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type UnsignedShortAttributeValue created");
						//setValue
						objUshort = Int16.Parse(inputDataVector[6]);
						// The (ushort) cast reinterprets the 16 bits; the read-back comparison
						// applies the same cast to objUshort, so the wrapped value compares equal.
						objUshortAttrVal.Value = (ushort)objUshort;
						util.TestLog.LogInfo("setValue of objUshortAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objUshortAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objUshortAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, Ushort, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// Int32: element 6 must fit a 32-bit signed integer.
					case 3:
						//create an instance of LongAttributeValue class
						objLongAttrVal=null;
						try
						{
							objLongAttrVal = (DataObject.IInt32) this.contextBroker.CreateInstance("IInt32");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objLongAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type longAttributeValue created");
						//setValue
						objLong = Int32.Parse(inputDataVector[6]);
						objLongAttrVal.Value = objLong;
						util.TestLog.LogInfo("setValue of objLongAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objLongAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objLongAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, long, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// Unsigned 32-bit: parsed as a signed int and cast, so "-1" is stored as
					// 4294967295 and values above 2147483647 fail to parse.
					case 4:
						//create an instance of UnsignedLongAttributeValue class
						objUlongAttrVal=null;
						try
						{
							objUlongAttrVal = (DataObject.IUInt32) this.contextBroker.CreateInstance("IUInt32");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objULongAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type UnsignedLongAttributeValue created");
						//setValue
						objUlong = Int32.Parse(inputDataVector[6]);
						// The read-back converts the returned uint back to int before comparing
						// with objUlong, reversing this cast.
						objUlongAttrVal.Value = (uint)objUlong;
						util.TestLog.LogInfo("setValue of objULongAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objULongAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objUlongAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, Ulong, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// 64-bit integer: element 6 is parsed with Int64.Parse.
					case 5:
						//create an instance of HyperAttributeValue class
						objHyperAttrVal=null;
						try
						{
							objHyperAttrVal = (DataObject.IInt64) this.contextBroker.CreateInstance("IInt64");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objHyperAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type HyperAttributeValue created");
						//setValue
						objHyper = Int64.Parse(inputDataVector[6]);
						objHyperAttrVal.Value = objHyper;
						util.TestLog.LogInfo("setValue of objHyperAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objHyperAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objHyperAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, Hyper, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// Float: Single.Parse uses the current culture, so the decimal separator in
					// the test data must match the machine's culture.
					case 6:
						//create an instance of FloatAttributeValue class
						objFloatAttrVal=null;
						try
						{
							objFloatAttrVal = (DataObject.ISingle) this.contextBroker.CreateInstance("ISingle");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objFloatAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type FloatAttributeValue created");
						//setValue
						objFloat = Single.Parse(inputDataVector[6]);
						// The same float value is later compared with exact equality, so the
						// stored value must come back bit-for-bit equal.
						objFloatAttrVal.Value = objFloat;
						util.TestLog.LogInfo("setValue of objFloatAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objFloatAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objFloatAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, Float, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// Double: parsed with Double.Parse under the current culture, like the float
					// case.
					case 7:
						//create an instance of DoubleAttributeValue class
						objDoubleAttrVal=null;
						try
						{
							objDoubleAttrVal = (DataObject.IDouble) this.contextBroker.CreateInstance("IDouble");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objDoubleAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type DoubleAttributeValue created");
						//setValue
						objDouble = Double.Parse(inputDataVector[6]);
						objDoubleAttrVal.Value = objDouble;
						util.TestLog.LogInfo("setValue of objDoubleAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objDoubleAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objDoubleAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, Double, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// String: element 6 is stored as is without parsing, so an empty entry writes
					// an empty string.
					case 8:
						//create an instance of StringAttributeValue class
						objStringAttrVal=null;
						try
						{
							objStringAttrVal = (DataObject.IString) this.contextBroker.CreateInstance("IString");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objStringAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type StringAttributeValue created");
						//setValue
						objString = inputDataVector[6];
						objStringAttrVal.Value = objString;
						util.TestLog.LogInfo("setValue of objStringAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objStringAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objStringAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, String, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
					// DataROID values are carried as strings, both in the wrapper and in the array
					// getter used later.
					case 9:
						//create an instance of DataROIDAttributeValue class
						objDataROIDAttrVal=null;
						try
						{
							objDataROIDAttrVal = (DataObject.IDataROID) this.contextBroker.CreateInstance("IDataROID");
						}
						catch (exception.BrokerObjectCreationException bce)
						{
							util.TestLog.LogInfo("BrokerObjectCreationException for objDataROIDAttrVal object!!");
							throw new Exception("BrokerObjectCreationException!!",bce);
						}
						util.TestLog.LogInfo("Object of type DataROIDAttributeValue created");
						//setValue
						objDataROID = inputDataVector[6];
						// Like the string case, the raw element 6 text is the value written and
						// later compared.
						objDataROIDAttrVal.Value = objDataROID;
						util.TestLog.LogInfo("setValue of objDataROIDAttrVal");
						//setAttributeValue
						util.TestLog.LogInfo("setAttributeValue of data object to objDataROIDAttrVal");
						try
						{
							dataObj.SetAttributeValue((uint)tagM, representation, dicomRepresentation, objDataROIDAttrVal);
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, attribute value does not conform to the data attribute representation of the data attribute associated with tag, setAttributeValue method, DataROID, "+fe.Message;
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						break;
				}
				
				//declare
				bool validExceptionFlag = false;
				// Each setter in the next switch takes an array, so one-element arrays are built;
				// the getters later return arrays too.
				byte[] byteVal1						= null;				
				short[] shortVal1					= null;				
				ushort[] ushortVal1					= null;				
				int[] intVal1						= null;				
				uint[] uintVal1						= null;				
				long[] longVal1						= null;				
				float[] floatVal1					= null;				
				double[] doubleVal1					= null;				
				string[] stringVal					= null;
				string[] dataROIDVal				= null;
				sbyte objByte;
				// Mismatched-write phase. The type2 setter is called on the same tag and
				// representations, and only FailException counts as the expected rejection. Any
				// other exception escapes to the outer catch and fails the test.
				switch(type2)
				{
					// Byte exists only here, as a wrong-type setter; no write or read case uses
					// code 0.
					case 0:
						util.TestLog.LogInfo("Check setByte method for valid exception");
						byteVal1 = new byte[1];
						// Byte.Parse accepts 0..255. The sbyte round trip keeps the bits, so "200"
						// becomes sbyte -56 and then byte 200 again.
						objByte = (sbyte)Byte.Parse(inputDataVector[7]);
						byteVal1[0] = (byte)objByte;
						try
						{
							dataObj.SetByte((uint)tagM, representation, dicomRepresentation, byteVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type byte, setByte method "+fe.Message);
							// The flag records that the expected rejection happened; the test
							// decides on it only after the switch.
							validExceptionFlag = true;
						}
						// The per-case check only logs; the test fails through the single check
						// after the switch, which also covers an unmatched type2.
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type byte, setByte method!!");
						}
						break;
					case 1:
						util.TestLog.LogInfo("Check setShort method for valid exception");
						shortVal1 = new short[1];
						// Reassigning objShort here is harmless: this case runs only when type2 is
						// 1, which Init forbids when type1 is 1.
						objShort = Int16.Parse(inputDataVector[7]);
						shortVal1[0] = objShort;
						try
						{
							dataObj.SetInt16((uint)tagM, representation, dicomRepresentation, shortVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type short, setShort method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type short, setShort method!!");
						}
						break;
					case 2:
						util.TestLog.LogInfo("Check setUnsignedShort method for valid exception");
						ushortVal1 = new ushort[1];
						// Parsed and cast the same way as the unsigned short write case, so the
						// same input range and wrapping apply.
						objUshort = Int16.Parse(inputDataVector[7]);
						ushortVal1[0] = (ushort)objUshort;
						try
						{
							dataObj.SetUInt16((uint)tagM, representation, dicomRepresentation, ushortVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type ushort, setUnsignedShort method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type ushort, setUnsignedShort method!!");
						}
						break;
					case 3:
						util.TestLog.LogInfo("Check setLong method for valid exception");
						intVal1 = new int[1];
						objLong = Int32.Parse(inputDataVector[7]);
						intVal1[0] = objLong;
						try
						{
							dataObj.SetInt32((uint)tagM, representation, dicomRepresentation, intVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type long, setLong method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type long, setLong method!!");
						}
						break;
					case 4:
						util.TestLog.LogInfo("Check setUnsignedLong method for valid exception");
						uintVal1 = new uint[1];
						// Parsed as signed int and cast to uint, like the uint write case.
						objUlong = Int32.Parse(inputDataVector[7]);
						uintVal1[0] = (uint)objUlong;
						try
						{
							dataObj.SetUInt32((uint)tagM, representation, dicomRepresentation, uintVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type ulong, setUnsignedLong method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type ulong, setUnsignedLong method!!");
						}
						break;
					case 5:
						util.TestLog.LogInfo("Check setHyper method for valid exception");
						longVal1 = new long[1];
						objHyper = Int64.Parse(inputDataVector[7]);
						longVal1[0] = objHyper;
						try
						{
							dataObj.SetInt64((uint)tagM, representation, dicomRepresentation, longVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type hyper, setHyper method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type hyper, setHyper method!!");
						}
						break;
					case 6:
						util.TestLog.LogInfo("Check setFloat method for valid exception");
						floatVal1 = new float[1];
						// Float input is culture-dependent here as well; a parse failure throws
						// FormatException instead of the FailException the test expects.
						objFloat = Single.Parse(inputDataVector[7]);
						floatVal1[0] = objFloat;
						try
						{
							dataObj.SetSingle((uint)tagM, representation, dicomRepresentation, floatVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type float, setFloat method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type float, setFloat method!!");
						}
						break;
					case 7:
						util.TestLog.LogInfo("Check setDouble method for valid exception");
						doubleVal1 = new double[1];
						objDouble = Double.Parse(inputDataVector[7]);
						doubleVal1[0] = objDouble;
						try
						{
							dataObj.SetDouble((uint)tagM, representation, dicomRepresentation, doubleVal1);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type double, setDouble method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type double, setDouble method!!");
						}
						break;
					case 8:
						util.TestLog.LogInfo("Check setString method for valid exception");
						stringVal = new string[1];
						// No parsing is done for string input, so this case never fails before the
						// setter is called.
						objString = inputDataVector[7];
						stringVal[0] = objString;
						try
						{
							dataObj.SetString((uint)tagM, representation, dicomRepresentation, stringVal);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type string, setString method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type string, setString method!!");
						}
						break;
					case 9:
						util.TestLog.LogInfo("Check setDataROID method for valid exception.");
						dataROIDVal = new string[1];
						// DataROID text from element 7 is passed unchanged to SetDataROID.
						objDataROID = inputDataVector[7];
						dataROIDVal[0] = objDataROID;
						try
						{
							dataObj.SetDataROID((uint)tagM, representation, dicomRepresentation, dataROIDVal);
						}
						catch (exception.FailException fe)
						{
							util.TestLog.LogInfo("Valid FailException, the value of data attribute associated with tag is not of type dataROID, setDataROID method "+fe.Message);
							validExceptionFlag = true;
						}
						if(!validExceptionFlag)
						{
							util.TestLog.LogInfo("Valid FailException not got when the value of data attribute associated with tag is not of type dataROID, setDataROID method!!");
						}
						break;
				}
				// Reached with the flag false when the setter accepted the mismatched value or
				// when type2 matched no case; either way the test fails here.
				if(!validExceptionFlag)
				{
					throw new Exception("Valid FailException not got when the value of data attribute associated with tag is not of type type2!!");
				}
				
				//get
				int length=0;
				short[] shortVal					= null;			
				ushort[] ushortVal					= null;			
				int[] intVal						= null;			
				uint[] uintVal						= null;			
				long[] longVal						= null;			
				float[] floatVal					= null;			
				double[] doubleVal					= null;			
				string[] getStringVal				= null;
				string[] getDataROIDVal				= null;
				// Read-back phase: fetch by tag with the type1 getter and check both the first
				// element and the element count. A FailException or NotPresentException here is
				// wrapped as a test failure.
				switch(type1)
				{
					case 1:
						// The array allocated here is replaced by the getter's result before it is
						// read.
						shortVal = new short[5];
						try
						{
							// Getters take only the tag, unlike the setters, which also receive
							// both representations.
							shortVal = dataObj.GetInt16((uint)tagM);
							length = shortVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getShort method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getShort method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getShort executed");
						// The value is checked before the length, so an empty result array throws
						// IndexOutOfRangeException here before the count check can report it.
						if(shortVal[0] != objShort)
						{
							message = "short value read is not equal to short value written, setgetShort methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("short value read is equal to short value written");
						}
						// Exactly one element must come back, matching the single value written in
						// the write phase.
						if(length != sizeOf1)
						{
							message = "number of short values read is not equal to number of short values written, setgetByte methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 2:
						ushortVal = new ushort[5];
						try
						{
							ushortVal = dataObj.GetUInt16((uint)tagM);
							length = ushortVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getUnsignedShort method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getUnsignedShort method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getUnsignedShort executed");
						// The same (ushort) cast as in the write phase makes negative inputs
						// compare correctly after wrapping.
						if(ushortVal[0] != (ushort)objUshort)
						{
							message = "ushort value read is not equal to ushort value written, setgetUnsignedShort methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("ushort value read is equal to ushort value written");
						}
						if(length != sizeOf1)
						{
							message = "number of ushort values read is not equal to number of ushort values written, setgetUnsignedShort methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 3:
						intVal = new int[5];
						try
						{
							intVal = dataObj.GetInt32((uint)tagM);
							length = intVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getLong method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getLong method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getLong executed");
						if(intVal[0] != objLong)
						{
							message = "int value read is not equal to int value written, setgetLong methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("long value read is equal to long value written");
						}
						if(length != sizeOf1)
						{
							message = "number of int values read is not equal to number of int values written, setgetLong methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 4:
						uintVal = new uint[5];
						try
						{
							uintVal = dataObj.GetUInt32((uint)tagM);
							length = uintVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getUnsignedLong method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getUnsignedLong method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getUnsignedLong executed");
						// Casting the returned uint to int gives back the signed value that was
						// parsed, for example 4294967295 becomes -1.
						if((int)uintVal[0] != objUlong)
						{
							message = "int value read is not equal to int value written, setgetUnsignedLong methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("ulong value read is equal to ulong value written");
						}
						if(length != sizeOf1)
						{
							message = "number of int values read is not equal to number of int values written, setgetUnsignedLong methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 5:
						longVal = new long[5];
						try
						{
							longVal = dataObj.GetInt64((uint)tagM);
							length = longVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getHyper method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getHyper method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getHyper executed");
						// Compared as 64-bit values, with no narrowing between write and read.
						if(longVal[0] != objHyper)
						{
							message = "long value read is not equal to long value written, setgetHyper methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("hyper value read is equal to hyper value written");
						}
						if(length != sizeOf1)
						{
							message = "number of long values read is not equal to number of long values written, setgetHyper methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 6:
						floatVal = new float[5];
						try
						{
							floatVal = dataObj.GetSingle((uint)tagM);
							length = floatVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getFloat method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getFloat method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getFloat executed");
						// Exact float equality; it holds only if the value comes back with the
						// same bits that were written.
						if(floatVal[0] != objFloat)
						{
							message = "float value read is not equal to float value written, setgetFloat methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("float value read is equal to float value written");
						}
						if(length != sizeOf1)
						{
							message = "number of float values read is not equal to number of float values written, setgetFloat methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 7:
						doubleVal = new double[5];
						try
						{
							doubleVal = dataObj.GetDouble((uint)tagM);
							length = doubleVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getDouble method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getDouble method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getDouble executed");
						// Exact double equality, as with float.
						if(doubleVal[0] != objDouble)
						{
							message = "double value read is not equal to double value written, setgetDouble methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("double value read is equal to double value written");
						}
						if(length != sizeOf1)
						{
							message = "number of double values read is not equal to number of double values written, setgetDouble methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 8:
						getStringVal = new string[5];
						try
						{
							getStringVal = dataObj.GetString((uint)tagM);
							length = getStringVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getString method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getString method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getString executed");
						// string.Equals compares ordinally, so case and whitespace differences
						// count as a mismatch; Equals is called on the returned element, which
						// therefore must not be null.
						if(getStringVal[0].Equals(objString))
						{
							util.TestLog.LogInfo("string value read is equal to string value written");
						}
						else
						{
							message = "string value read is not equal to string value written, setgetString methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						if(length != sizeOf1)
						{
							message = "number of string values read is not equal to number of string values written, setgetString methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
					case 9:
						getDataROIDVal = new string[5];
						try
						{
							getDataROIDVal = dataObj.GetDataROID((uint)tagM);
							length = getDataROIDVal.Length;
						}
						catch (exception.FailException fe)
						{
							message = "Invalid FailException, data object already initialized, getDataROID method!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,fe);
						}
						catch (exception.NotPresentException npe)
						{
							message = "Invalid NotPresentException, tagM, getDataROID method, "+npe.Message+"!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message,npe);
						}
						util.TestLog.LogInfo("getDataROID executed");
						// The same ordinal string comparison is applied to the DataROID text.
						if(getDataROIDVal[0].Equals(objDataROID))
						{
							message = "dataROID value read is equal to dataROID value written, setgetDataROID methods";
							util.TestLog.LogInfo(message);
						}
						else
						{
							message = "dataROID value read is not equal to dataROID value written, setgetDataROID methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						if(length != sizeOf1)
						{
							message = "number of dataROID values read is not equal to number of dataROID values written, setgetDataROID methods!!";
							util.TestLog.LogInfo(message);
							throw new Exception(message);
						}
						else
						{
							util.TestLog.LogInfo("Number of values read and written are equal");
						}
						break;
				}
			}
			catch (Exception)
			{
				// Logged as an error, then the rethrow keeps the original exception and stack
				// trace for NUnit.
				util.TestLog.LogError("Test Failed!!");
				throw;
			}
		}
		
		[TearDown]
		public void CleanUp()
		{
			// Only the vector is cleared after each test; the other fields keep their values until
			// the next Init overwrites them.
			inputDataVector = null;
		}
		#endregion
	}
}
