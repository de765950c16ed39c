/*
 * Runs a data-driven NUnit check of the typed array accessors on a data attribute component. Init
 * parses one test row into a tag, a type code, the number of values and the input strings, and
 * builds an attribute definition. Execute needs those fields. It first expects FailException from
 * a set and from a get on a component that has not been initialised. It then initialises the
 * component and expects FailException from a get of the wrong type. Last, it sets the values,
 * reads them back through the matching accessor and compares them with the input, unless the row
 * expects "Exception". SetCompData and GetCompData map each type code to one array property.
 */
using System;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Utilities.NativeUtilities;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Init fills the fields below and Execute reads them, so each run must call Init first, and
	/// Execute already does this.
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class CompIPMSDataAttributeReadWriteAccessSetGetTypeTestCase : CompDataAttributeSubTest
	{
		/// <summary>
		/// Created in Execute and left uninitialised for the first two checks, which depend on
		/// that.
		/// </summary>
		IDataAttributeReadAccess cmp = null;
		/// <summary>
		/// Never null after Init, because the later CompareTo("Exception") calls on it would throw
		/// on null.
		/// </summary>
		internal string exResult = null;
		/// <summary>
		/// Group in the upper 16 bits, element in the lower bits. Set by Init and reused for
		/// component and nested-attribute initialisation.
		/// </summary>
		internal int tag =0;
		/// <summary>
		/// Type code that picks the accessor pair in SetCompData and GetCompData. It stays -1 until
		/// Init parses it.
		/// </summary>
		internal int type = -1;
		internal IDataAttributeDefinition definition = null;
		/// <summary>
		/// Input strings. For types 19 and 20 they hold pairs of (init string, attribute count);
		/// otherwise they hold one value per element.
		/// </summary>
		internal string[] data =null;
		/// <summary>
		/// Expected element count. Also the number of items written and read back.
		/// </summary>
		internal int maxLen;
		/// <summary>
		/// Filled by SetCompData for types 19 and 20, then used as the expected values in the final
		/// comparison of Execute.
		/// </summary>
		internal IDataObject[] dataObjs;
		/// <summary>
		/// Filled by SetCompData for type 21 and compared against what the component returns.
		/// </summary>
		internal IBulkData[] bulkObjs;

		/// <summary>
		/// The row is read as group, element, type, length, data and rep, in that order, with the
		/// rep key always taken from the last entry.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			TestLog.LogInfo("CompIPMSDataAttributeReadWriteAccessSetGetTypeSubTest");
			string[] InTagCode = testInput.GetString(Tags.TAG_DORLELIO_DATA_ATTRIBUTE_TYPE);
			if (InTagCode == null )
			{
				TestLog.LogError("Input param is null");
				throw new Exception("TestFailed");
			}
			// Both codes are read as hexadecimal, so "0010" gives 16, not 10.
			int grp1 = System.Convert.ToInt32("0x" + InTagCode[0], 16);
			int elm1 = System.Convert.ToInt32("0x" + InTagCode[1], 16);
			TestLog.LogInfo("Group = " + grp1 + " , Element = " + elm1);
			// For example, group "0010" contributes 0x00100000, and the masked element is added
			// into the low bits.
			tag = (grp1 << 16) + (elm1 & Constants.MASK_16LSB);
			TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);

			type = int.Parse(InTagCode[2]);
			maxLen = int.Parse(InTagCode[3]);
			TestLog.LogInfo("MaximumLength 'm' = " + maxLen);

			string d = "[";
			// For types 19 and 20, the data is every entry between index 4 and the last one. With
			// maxLen 2 the row needs 2 pairs, as in ..., "2", "a", "1", "b", "3", "rep", giving
			// data ["a","1","b","3"].
			if ((type == 19)||(type == 20))
			{
				int j = 0;
				data = new string[InTagCode.Length-5];
				// The loop stops before the last entry because that entry is the rep key, not
				// data.
				for (int i = 4; i < InTagCode.Length-1; i++)
				{
					data[j] = InTagCode[i];
					d = d + data[j];
					j++;
					if (i != InTagCode.Length - 2)
					{
						d = d + ",";
					}
				}
			}
			else {
				// For other types, exactly maxLen entries are taken from index 4. For example,
				// ["0010","0020","5","2","7","8","rep"] gives data ["7","8"].
				data = new string[maxLen];
				int i = 4;
				for (int j = 0; j < maxLen; j++)
				{
					data[j] = InTagCode[i++];
					d = d + data[j];
					if (j != maxLen - 1)
					{
						d = d + ",";
					}
				}
			}
			d = d + "]";
			TestLog.LogInfo("InputData 'd' = " + d);
			string rep = InTagCode[InTagCode.Length - 1];
			try {
				// The definition is created with this tag first, and then passed into
				// CreateAttributeDef, whose result replaces it.
				definition = (IDataAttributeDefinition)Broker.GetBroker("DEFAULT").CreateInstance("DataAttributeDefinition");
				((IDataAttributeDefinitionModify)definition).Tag = (uint)tag;
			}
			catch (BrokerObjectCreationException e)
			{
				TestLog.LogInfo(e.Message);
				throw new Exception("Creation Exception", e);
			}

			// The rep key selects the definition data. A missing entry stops the run before any
			// component is built.
			string[] dadData = LoadDadXml.Dad[rep, 0];
			if (dadData == null)
			{
				TestLog.LogInfo("TestData Item is null");
				throw new Exception("TestDataItem is null");
			}

			definition = CompDataAttributeSubTest.CreateAttributeDef(dadData, rep, definition);

			// The first entry under this tag is the expected outcome, and only the value
			// "Exception" changes how Execute judges the last check.
			string[] expectedResult = testInput.GetString(0x800e000c);

			if (expectedResult != null)
			{
				exResult = expectedResult[0];
				TestLog.LogInfo("Expected result is " + exResult);
			}
			else
			{
				exResult = "";
			}
		}

		[Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void Execute(IDataObject testInput)
		{
			// Init throws on bad input, and the outer catch below does not wrap that exception.
			Init(testInput);
			try{
				int maxVal;
				TestLog.LogInfo("Starting execution of theReadWrireAccessSetGet<Type> subtest");

				try
				{
					cmp = (IDataAttributeReadAccess)Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
					TestLog.LogInfo("Component 'C' is created");
				}
				catch (BrokerObjectCreationException e)
				{
					TestLog.LogInfo("Unable to create component 'C'");
					throw new Exception("BrokerObjectCreationException",e);
				}

				// Check 1: the component has no tag or definition yet, so setting values must
				// raise FailException. Any other outcome fails the run.
				TestLog.LogInfo("Checking for Exception if the Component not intialized for set"+"<Type>");
				bool testCompleted = false;
				TestLog.LogInfo("'testCompleted' is set to false");
				try
				{
					SetCompData(cmp,maxLen, data,type);
				}
				catch (FailException)
				{
					testCompleted = true;
				}

				if (testCompleted == true)
				{
					TestLog.LogInfo("'testCompleted == true' is true");
				}
				else
				{
					TestLog.LogError("'testCompleted == true' is false");
					throw new Exception("TestFailed");
				}

				// Check 2: reading from the uninitialised component must also raise FailException.
				TestLog.LogInfo("Checking for Exception if the Component not intialized for get"+"<Type>");
				testCompleted = false;
				TestLog.LogInfo("'testCompleted' is set to false");
				try
				{
					// Types 19, 20 and 21 use their object properties directly, because
					// GetCompData has no case for them.
					if ((type == 19) || (type == 20))
					{
						IDataObject[] tmpVal = cmp.DataObject;
					}
					else if (type == 21)
					{
						IBulkData[] tmpVal = cmp.BulkData;
					}
					else
					{
						string[] tmpVal = new string[maxLen];
						GetCompData(cmp, maxLen, tmpVal, type);
					}
				}
				catch (FailException)
				{
					testCompleted = true;
				}
				if (testCompleted == true)
				{
					TestLog.LogInfo("'testCompleted == true' is true");
				}
				else
				{
					TestLog.LogError("'testCompleted == true' is false");
					throw new Exception("TestFailed");
				}

				// Check 3: the component is initialised with the tag and definition and the values
				// are written. Reading them back as another type must then raise FailException.
				TestLog.LogInfo("Checking for exception if two types are not equal");
				bool testCompleted2 = false;
				TestLog.LogInfo("'testCompleted2 is set to false");
				try
				{
					((IDataAttribute)cmp).Init((uint)tag);
					((IPkgDataAttribute)cmp).AttributeDefinition = definition;
					SetCompData(cmp,maxLen,data,type);
					int tp;
					// The mismatched type is Int16 (code 1) when the real type is Int32 (5 or 6),
					// and Int32 (code 5) for every other type.
					if (type == 5 || type == 6)
					{
						tp = 1;
					}
					else
					{
						tp = 5;
					}
					string[] val = new string[maxLen];
					GetCompData(cmp, maxLen, val ,tp);
				} 
				catch (FailException)
				{
					testCompleted2 = true;
				}

				if (testCompleted2 == true)
				{
					TestLog.LogInfo("'testCompleted2 == true' is true");
				}
				else
				{
					TestLog.LogError("'testCompleted2 == true' is false");
					throw new Exception("TestFailed");
				}

				// Check 4: the values are written again and read back with the matching type. For
				// 19, 20 and 21, the dataObjs and bulkObjs fields are rebuilt by this call before
				// they are compared.
				TestLog.LogInfo("Checking the functionality of "+"set<Type>"+"get<Type>");
				try
				{
					SetCompData(cmp,maxLen,data,type);

					if ((type == 19) || (type == 20))
					{
						IDataObject[] tmpVal = new IDataObject[maxLen];
						tmpVal = cmp.DataObject;

						maxVal = tmpVal.Length;
						if (maxVal == maxLen)
						{
							TestLog.LogInfo("'maxVal == m' is true");
						}
						else
						{
							TestLog.LogError("'maxVal == m' is false");
							throw new Exception("TestFailed");
						}

						for (int i = 0; i < maxVal; i++)
						{
							if (!DataObjectHelper.CompareDataObjects(tmpVal[i], dataObjs[i]))
							{
								TestLog.LogError("DataObjects are not equal");
								throw new Exception("TestFailed");
							}
						}
					}
					else if (type == 21)
						{
						IBulkData[] retVal = new IBulkData[maxLen];
						retVal  = cmp.BulkData ;

						maxVal = retVal.Length;
						if (maxVal == maxLen)
						{
							TestLog.LogInfo("'maxVal == m' is true");
						}
						else
						{
							TestLog.LogError("'maxVal == m' is false");
							throw new Exception("TestFailed");
						}

						for (int i = 0; i < maxVal; i++)
						{

							if (!BulkDataHelper.CompareBulkData(retVal[i], bulkObjs[i]))
							{
								TestLog.LogError("BulkDataObjects are notequal");
								throw new Exception("TestFailed");
							}
						}
					}
					else
					{
						string[] val = new string[maxLen];
						// The returned length is the length of the array the component produced,
						// not the number of strings copied.
						maxVal = GetCompData(cmp,maxLen,val,type);
						if (maxVal == maxLen)
						{
							TestLog.LogInfo("'maxVal == m' is true");
						}
						else
						{
							TestLog.LogError("'maxVal == m' is false");
							throw new Exception("TestFailed");
						}
						for (int i = 0; i < maxLen; i++)
						{

							TestLog.LogInfo("data[i]" + data[i]);
							TestLog.LogInfo("val[i]" + val[i]);
							// This is an exact string comparison, so input must match the ToString
							// form. For example, "07" read back as short 7 becomes "7" and fails.
							if (data[i].CompareTo(val[i]) != 0)
							{
								TestLog.LogError(" 'data[" + i + "] is not equal to  Val[" + i + "]");
								throw new Exception("TestFailed");
							}
						}
						// A clean round trip still fails when the row expected an exception.
						if (exResult.CompareTo("Exception") == 0)
						{
							TestLog.LogError("The expected result is a Exception, but exception is not thrown");
							throw new Exception("TestFailed");
						}
					}
				}
				catch (FailException ff)
				{
					// FailException in check 4 passes only when the row expected "Exception".
					// Otherwise it becomes a failure.
					if (exResult.CompareTo("Exception") == 0)
					{
						TestLog.LogInfo("Exception is thrown so,TestPassed");
					}
					else
					{
						throw new Exception("TestFailed", ff);
					}
				}
				catch (Exception)
				{
					// Other exceptions pass unchanged to the outer catch, which logs them and
					// wraps them as "TestFailed".
					throw;
				}
			}

			catch (Exception e1)
			{
				TestLog.LogError("TestFailed");
				throw new Exception("TestFailed",e1);
			}
		}

		/// <summary>
		/// Parses the first maxLen strings into the array type for the code and writes them through
		/// one write property. Codes with no case write nothing.
		/// </summary>
		private void SetCompData(IDataAttributeReadAccess cmp, int maxLen, string[] data, int type)
		{

			switch (type)
			{

				case 1:
				case 2:
						short[] shortData = new short[maxLen];

						for (int i = 0; i < maxLen; i++)
						{
							shortData[i] = short.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).Int16 = shortData;
						break;
				case 5:
				case 6:
						int[] intData = new int[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
							intData[i] = int.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).Int32 = intData;
						break;
				case 9:
				case 10:
						long[] longData = new long[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
						longData[i] = long.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).Int64 = longData;
						break;

				case 11:
				case 12:
						float[] floatData = new float[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
						floatData[i] = float.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).Single = floatData;
						break;

				case 13:
				case 14:
						double[] doubleData = new double[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
						doubleData[i] = double.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).Double = doubleData;
						break;

				case 15:
				case 16:
						string[] stringData = new string[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
							stringData[i] = data[i];
						}
						((IDataAttributeWriteAccess)cmp).String = stringData;
						break;
				// Each string is parsed as an unsigned byte, so "200" becomes byte 200 and then
				// sbyte -56. It is converted back into a byte array before it is written.
				case 0:
						sbyte[] sbyteData = new sbyte[maxLen];
						for (int k = 0; k < maxLen; k++)
						{
							sbyteData[k] = (sbyte)byte.Parse(data[k]);
						}
						byte[] byteData = new byte[maxLen];
						Copy.SBytesToBytes(sbyteData, byteData);
						((IDataAttributeWriteAccess)cmp).Byte = byteData;
						break;

				case 17:
				case 18:
						string[] roidData = new string[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
							roidData[i] = data[i];
						}
						((IDataAttributeWriteAccess)cmp).DataROID = roidData;
						break;

				case 19:
				case 20:
						// The data is consumed two strings per object through count: the init
						// string first, then the number of attributes to add.
						dataObjs = new IDataObject[maxLen];
						int count = 0;
						for (int a = 0; a < maxLen; a++)
						{
							try
							{
								dataObjs[a] = (IDataObject)Broker.GetBroker("DEFAULT").CreateInstance("IDataObject");
							}
							catch (BrokerObjectCreationException)
							{
								TestLog.LogInfo("Broker creation exception in 'getCompData' method");
							}
							dataObjs[a].Init(data[count++]);
							int nrOfElements = int.Parse(data[count++]);
							for (int b = 0; b < nrOfElements; b++)
							{
								IDataAttribute attInCompObj = null;
								try
								{
									attInCompObj = (IDataAttribute)Broker.GetBroker("DEFAULT").CreateInstance("IDataAttribute");
								}
								catch (BrokerObjectCreationException)
								{
									TestLog.LogInfo("Broker creation exception in 'getCompData' method");
								}

								// Every nested attribute gets the same tag as the component under
								// test.
								attInCompObj.Init((uint)tag);
								((IDataObjectModify)dataObjs[a]).AddAttribute(attInCompObj);
							}
						}
						((IDataAttributeWriteAccess)cmp).DataObject = dataObjs;
						break;

				case 21:
						// Each bulk object is built from one data string through BulkDataHelper,
						// which replaces the broker-created instance.
						bulkObjs = new IBulkData[maxLen];
						for (int e = 0; e < maxLen; e++)
						{
							try
							{
								bulkObjs[e] = (IBulkData)Broker.GetBroker("DEFAULT").CreateInstance("IBulkData");
								bulkObjs[e] = BulkDataHelper.CreateBulkData(data[e]);
							}
							catch (BrokerObjectCreationException)
							{
								TestLog.LogInfo("Broker creation exception in 'getCompData' method");
							}
						}
						((IDataAttributeWriteAccess)cmp).BulkData = bulkObjs;
						break;
				case 3:
				case 4:
						ushort[] ushortData = new ushort[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
							ushortData[i] = ushort.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).UInt16 = ushortData;
						break;
				case 7:
				case 8:
						uint[] uintData = new uint[maxLen];
						for (int i = 0; i < maxLen; i++)
						{
							uintData[i] = uint.Parse(data[i]);
						}
						((IDataAttributeWriteAccess)cmp).UInt32 = uintData;
						break;
			}
		}

		/// <summary>
		/// Reads the array property for the code and copies its first maxLen elements as strings
		/// into outVal. It returns the length of the array read. Types 19 to 21 and unknown codes
		/// return 0 and leave outVal unchanged.
		/// </summary>
		private int GetCompData(IDataAttributeReadAccess cmp, int maxLen, string[] outVal, int type)
		{
						int[] val = new int[maxLen];
						int maxVal = 0;
						val[0] = 0;
						switch (type)
						{

							case 1:
							case 2:
									{
											short[] shortData = new short[maxLen];
											shortData = cmp.Int16;
											// If the component returns fewer than maxLen elements,
											// the copy loop below throws IndexOutOfRangeException,
											// not FailException.
											maxVal = shortData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = shortData[i].ToString();
											}
									}
								break;
							case 5:
							case 6:
									{
											int[] intData = new int[maxLen];

											intData = cmp.Int32;
											maxVal = intData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = intData[i].ToString();
											}
									}
								break;
							case 9:
							case 10:
									{

											long[] longData = new long[maxLen];
											longData = cmp.Int64;
											maxVal = longData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = longData[i].ToString();
											}
									}
								break;

							case 11:
							case 12:
									{
											float[] floatData = new float[maxLen];

											floatData = cmp.Single;
											maxVal = floatData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = floatData[i].ToString();
											}
									}
								break;

							case 13:
							case 14:
									{
											double[] doubleData = new double[maxLen];
											doubleData = cmp.Double;
											maxVal = doubleData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = doubleData[i].ToString();
											}
									}
								break;

							case 15:
							case 16:
									{

											string[] stringData = new string[maxLen];


											stringData = cmp.String;
											maxVal = stringData.Length;
											for (int i = 0; i < maxLen; i++)
											{
												outVal[i] = stringData[i];
											}
									}
								break;
							case 0:
								{
										byte[] byteData = new byte[maxLen];

										byteData = cmp.Byte;
										maxVal = byteData.Length;
										sbyte[] sbyteData = new sbyte[maxLen];
										// Mirrors the write path. Each sbyte is cast back to byte,
										// so the strings are in the 0 to 255 form, the same form
										// the input uses.
										Copy.BytesToSBytes(byteData, sbyteData);
										for (int i = 0; i < maxLen; i++)
										{
											outVal[i] = ((byte)sbyteData[i]).ToString();
										}
								}
								break;

							case 17:
							case 18:
									{
											string[] roidData = new string[maxLen];

											roidData = cmp.DataROID;
											maxVal = roidData.Length;
											for (int i = 0; i < maxLen; i++)
											{
												outVal[i] = roidData[i];
											}
									}
								break;

							case 3:
							case 4:
									{
											ushort[] ushortData = new ushort[maxLen];
											ushortData = cmp.UInt16;
											maxVal = ushortData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = ushortData[i].ToString();
											}
									}
								break;
							case 7:
							case 8:
									{

											uint[] uintData = new uint[maxLen];
											uintData = cmp.UInt32;
											maxVal = uintData.Length;
											for (int i = 0; i < maxLen; i++)
											{
											outVal[i] = uintData[i].ToString();
											}
									}
								break;
						}
						return maxVal;
		}

		public void CleanUp()
		{
			// Only the component and tag are reset. Init overwrites the other fields on the next
			// run.
			this.cmp = null;
			this.tag = 0;
		}
	}
}
