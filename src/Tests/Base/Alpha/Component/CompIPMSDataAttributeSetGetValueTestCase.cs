/*
 * Runs a data-driven NUnit check of the whole-value accessor of a data attribute component. Init
 * parses a test row into a tag, a rep key, a type code and value strings, and builds the attribute
 * definition. Execute first expects FailException when setting or reading Value on an
 * uninitialised component. It then initialises the component, sets a value built by CreateSetType
 * and reads it back for comparison. Last, the component's element count and size must match those
 * of that value.
 */
using System;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	[NUnit.Framework.TestFixture]
	public class CompIPMSDataAttributeSetGetValueTestCase : CompDataAttributeSubTest
	{
		internal IDataAttribute cmp = null;
		internal int tag=0;
		internal int type = -1;
		internal IDataAttributeDefinition definition=null;
		internal string[] data=null;
		/// <summary>
		/// Unlike the typed test, the rep key is entry 2, and every entry from index 4 onward is
		/// data, with no separate length.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			
			TestLog.LogInfo("CompIPMSDataAttributeSetGetValueSubTest");
			string[] InTagCode = testInput.GetString(Tags.TAG_DORLELIO_DATA_ATTRIBUTE_TYPE);
			if (InTagCode == null)
			{
				TestLog.LogError("Input param is null");
				throw new Exception("TestFailed");
			}
			int grp1 = System.Convert.ToInt32("0x" + InTagCode[0], 16);
			int elm1 = System.Convert.ToInt32("0x" + InTagCode[1], 16);
			TestLog.LogInfo("Group = " + grp1 + " , Element = " + elm1);
			// Same packing as the typed test: the hex group is shifted into the upper 16 bits and
			// the masked element is added below.
			tag = (grp1 << 16) + (elm1 & Constants.MASK_16LSB);
			TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + tag);

			string rep = InTagCode[2];

			try
			{
				definition = (IDataAttributeDefinition)Broker.GetBroker("DEFAULT").CreateInstance("DataAttributeDefinition");
				((IDataAttributeDefinitionModify)definition).Tag = (uint)tag;
			}
			catch (BrokerObjectCreationException e)
			{
				TestLog.LogInfo(e.Message);
				throw new Exception("Creation Exception", e);
			}

			string[] dadData = LoadDadXml.Dad[rep, 0];
			if (dadData == null)
			{
				TestLog.LogInfo("TestData Item is null");
				throw new Exception("TestDataItem is null");
			}

			definition = CompDataAttributeSubTest.CreateAttributeDef(dadData, rep, definition);

			type = int.Parse(InTagCode[3]);

			// For example, a row of 7 entries yields 3 data strings, which are passed unchanged to
			// CreateSetType.
			int length = InTagCode.Length - 4;

			int t = 4;
			data = new string[length];
			string d = "[";

			for (int i = 0; i < length; i++)
			{
				data[i] = InTagCode[t++];
				d = d + data[i];
				if (i != length - 1)
				{
					d = d + ",";
				}
			}
			d = d + "]";

			TestLog.LogInfo("attributedefinition = " + definition + " ,type = " + type + "data = " + d);
		}
		
		[Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of theSetGetValue subtest");
				IDataAttributeValue attributeValue = null;
				
				// There is no creation catch here, so a broker failure ends in the outer catch as
				// "Test Failed!!".
				cmp = (IDataAttribute)Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
				
				TestLog.LogInfo("check for exception if the component is not initialized");
				bool testCompleted = false;
				TestLog.LogInfo("'testCompleted' is set to false");
				// Either the null assignment or the read may raise FailException. Both count as
				// the expected outcome.
				try
				{
					((IDataAttributeModifyValue)cmp).Value = null;
					TestLog.LogInfo("'C.Value =(null)' is executed");
					TestLog.LogInfo("getValue is called on Component 'C'");
					IDataAttributeValue temp=cmp.Value;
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

				IDataAttributeValue result = null;
				try
				{
					// The tag and definition must be set before Value is assigned, because the
					// same calls raised FailException when they were not.
					cmp.Init((uint)tag);
					((IPkgDataAttribute)cmp).AttributeDefinition = definition;

					attributeValue = (CompDataAttributeSubTest.CreateSetType(type, data));

					((IDataAttributeModifyValue)cmp).Value = attributeValue;
					result = cmp.Value;

					// 16- and 32-bit integer arrays are compared through CompareArrComp. Every
					// other value must report CompareResult.Equal.
					if (result is IInt16Array || result is IUInt16Array || result is IInt32Array || result is IUInt32Array )
					{
						if (CompDataAttributeSubTest.CompareArrComp(result, attributeValue))
						{
							TestLog.LogInfo(" 'result == attributeValue' is true");
						}
						else
						{
							TestLog.LogError(" 'result == attributeValue' is  false");
							throw new Exception("TestFailed");
						}
					}
					else if ((result.Compare(attributeValue) == CompareResult.Equal))
					{
						TestLog.LogInfo(" 'result == attributeValue' is true");
					}
					else
					{
						TestLog.LogError(" 'result == attributeValue'is false");
						throw new Exception("TestFailed");
					}
				}
				catch (Exception e3)
				{
					throw new Exception("TestFailed", e3);
				}
				try
				{
					// This relies on attributeValue from the previous block, which is still set
					// here because any failure above has already thrown.
					int nrElements = cmp.NrOfElements;
					TestLog.LogInfo("'C.getNrOfElements' is executed");
					if ((nrElements == attributeValue.NrOfElements))
					{
						TestLog.LogInfo("'nrOfElements == attributeValue.NrOfElements' is true");
					}
					else
					{
						TestLog.LogError("'nrOfElements == attributeValue.NrOfElements' is false");
						throw new Exception("TestFailed");
					}

					int sze = cmp.Size;
					TestLog.LogInfo("'C.getSize' is executed");
					// The value is cast to IPkgDataAttributeValue to read its Size for comparison.
					if ((sze == ((IPkgDataAttributeValue)attributeValue).Size))
					{
						TestLog.LogInfo("'size == attributeValue.GetSize()' is true");
					}
					else
					{
						TestLog.LogError("'size == attributeValue.GetSize()' is false");
						throw new Exception("TestFailed");
					}
				}
				catch (Exception)
				{
					throw;
				}
			}
			catch (Exception h)
				
			{
				// Every failure, including those already wrapped as "TestFailed", is logged and
				// wrapped again here.
				TestLog.LogError(h.Message);
				throw new Exception("Test Failed!!",h);
			}
		}
		public void CleanUp()
		{
			cmp = null;
		}
	}
}
