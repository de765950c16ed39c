/*
 * Checks that a data dictionary built from a named network bundle exposes exactly the expected set
 * of attribute definitions. Execute first calls Init with the test data object, then creates the
 * dictionary and reads its AllAttributeDefinitions list. It compares that list with the ocInput
 * list, requiring equal counts and requiring every input tag to appear somewhere in the
 * dictionary's list. InitializeDAD turns one row of string fields into an attribute definition
 * whose tag is built from hex group and element numbers. Any failure along the way surfaces as an
 * exception wrapped in "Test Failed!!".
 */
using System;
using System.Collections;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.DataDictionaryIndexCollections;
using Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.MessageEncoding;
using DorlelioBD = Zentevik.EvvaVex.Private.Base.Utilities.BuildDetails;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	[TestFixture()]
	public partial class DDGetAllAttribDefnsTestCase : DataDictionarySubTest
	{
		/// <summary>
		/// Expected definitions; Execute casts each item to IDataAttributeDefinition and reads only
		/// its Tag.
		/// </summary>
		private IList                 ocInput;
		private IList                 ocDAD = null;
		IDataDictionary dd                  = null;
		
		
		
		/// <summary>
		/// Fills dad from inputData in a fixed order: name, group and element in hex, DICOM
		/// representation, representation, then minimum and maximum multiplicity. At least seven
		/// entries are needed, or an IndexOutOfRangeException follows. Returns the same object it
		/// was given.
		/// </summary>
		public virtual IDataAttributeDefinition InitializeDAD(string[] inputData, IDataAttributeDefinition dad)
		{
			int i = 0;
			((IDataAttributeDefinitionModify) dad).Name = inputData[i++];
			// Base 16 parse: "0010" gives 16, and any non-hex text throws FormatException.
			int groupID = Convert.ToInt32(inputData[i++], 16);
			int elementID = Convert.ToInt32(inputData[i++], 16);
			// The group goes into the upper 16 bits and the masked element is added below it, so
			// group "0010" and element "0020" give 0x00100000 + 0x0020 = 0x00100020. For groups at
			// 0x8000 or above the shifted int is negative, and the (uint) cast below keeps the
			// same bit pattern.
			int tag = (groupID << 16) + (elementID & Constants.MASK_16LSB);
			((IDataAttributeDefinitionModify) dad).Tag = (uint) tag;
			((IDataAttributeDefinitionModify) dad).DICOMRepresentation = Int32.Parse(inputData[i++]);
			((IDataAttributeDefinitionModify) dad).Representation = Int32.Parse(inputData[i++]);
			((IDataAttributeDefinitionModify) dad).MinMultiplicity = Int32.Parse(inputData[i++]);
			((IDataAttributeDefinitionModify) dad).MaxMultiplicity = Int32.Parse(inputData[i++]);
			
			return dad;
		}
		
		
		
		
		[DataObjectTest(TargetXmlFiles = new string[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DDGetAllAttribDefnsTestCase...");
				string bdName = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";
				try
				{
					// The first argument is null here; the bundle is named by its full type name.
					dd = CompTestUtil.CreateDictionary((string)null, bdName);
				}
				catch (InitializationException initEx)
				{
					// Only an InitializationException gets this message naming the bundle; the
					// outer catch then wraps it a second time.
					string msg = "Error creating dictionary from bundle " + bdName + ". Exception: " + initEx.Message;
					TestLog.LogInfo(msg);
					throw new Exception(msg, initEx);
				}
				
				
				int ocInputSize = ocInput.Count;
				ocDAD = new OrderedCollection();
				ocDAD = dd.AllAttributeDefinitions;
				TestLog.LogInfo("getAllAttributeDefinitions() returned = " + ocDAD);
				int ocDADSize = ocDAD.Count;
				// A count mismatch fails the test before any tag is compared.
				if (ocInputSize != ocDADSize)
				{
					throw new Exception("Size of input is not equal to that of attribute collection");
				}
				else
				{
					TestLog.LogInfo("Size of input is equal to that of attribute collection" );
				}
				bool boolFlag = false;
				bool allSatisfied = true;
				// The outer loop stops at the first input tag with no match. Each search is a
				// linear scan of the dictionary list, so the work grows with the product of both
				// sizes.
				for (int inputCount = 0; (inputCount < ocInputSize) && (allSatisfied != false); inputCount++)
				{
					
					{
						IDataAttributeDefinition attrDefn = (IDataAttributeDefinition) ocInput[inputCount];
						int inputDADTag = (int) attrDefn.Tag;
						
						boolFlag = false;
						for (int outputCount = 0; outputCount < ocDADSize; outputCount++)
						{
							IDataAttributeDefinition outputAttrDefn = (IDataAttributeDefinition) ocDAD[outputCount];
							
							// Only tags are compared; names, representations and multiplicities
							// set by InitializeDAD play no part.
							if (inputDADTag == (int) outputAttrDefn.Tag)
							{
								boolFlag = true;
							}
							
						}
						if (boolFlag == false)
						{
							allSatisfied = false;
						}
						
						
					}
				}
				if (allSatisfied == true)
				{
					
					TestLog.LogInfo(" All the attribute defns of DD have been verified");
					
				}
				else
				{
					
					TestLog.LogInfo("All attribute defns not present in the DD object");
					throw (new Exception("All attribute defns not present in the DD object"));
				}
				
			}
			catch (Exception ex)
			{
				// Every exception, including the ones thrown above for mismatches, is logged by
				// type and message and then rethrown with the original as the inner exception.
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!", ex);
			}
		}
		
		
		[NUnit.Framework.TearDown]
		public void CleanUp()
		{
			// Releases the dictionary reference after each test; Execute always creates a new one.
			dd = null;
		}
	}
}
