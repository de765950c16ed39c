/*
 * Checks that a dictionary built from the network bundle lists exactly the expected object type
 * definitions, matched by name. Execute calls Init with the test data and creates the dictionary.
 * It then compares the size of AllObjectTypeDefinitions with ocInput and searches the dictionary
 * list for each expected name. InitializeDOTD sets only the name of a definition, from the first
 * input field. Mismatches and other errors are rethrown wrapped in "Test Failed!!".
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
	public partial class DDGetAllObjTypeDefnsTestCase
	{
		/// <summary>
		/// Expected definitions; each item is cast to IDataObjectTypeDefinition and only its Name
		/// is read.
		/// </summary>
		private IList                 ocInput;
		private IList                 ocDOTD = null;
		IDataDictionary dd                    = null;
		
		
		
		/// <summary>
		/// Uses only inputData[0], so an empty array throws IndexOutOfRangeException. The cast
		/// requires dotd to also implement IPkgDataObjectTypeDefinition, otherwise an
		/// InvalidCastException is thrown.
		/// </summary>
		public virtual IDataObjectTypeDefinition InitializeDOTD(string[] inputData, IDataObjectTypeDefinition dotd)
		{
			int i = 0;
			((IPkgDataObjectTypeDefinition) dotd).Name = inputData[i++];
			
			return dotd;
		}
		
		
		
		[DataObjectTest(TargetXmlFiles = new string[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DDGetAllObjTypeDefnsTestCase...");
				string bdName = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";
				try
				{
					// A creation failure of type InitializationException is logged with the bundle
					// name; other exceptions go straight to the outer catch.
					dd = CompTestUtil.CreateDictionary((string)null, bdName);
				}
				catch (InitializationException initEx)
				{
					string msg = "Error creating dictionary from bundle " + bdName + ". Exception: " + initEx.Message;
					TestLog.LogInfo(msg);
					throw new Exception(msg, initEx);
				}
				
				
				int ocInputSize = ocInput.Count;
				ocDOTD = new OrderedCollection();
				ocDOTD = dd.AllObjectTypeDefinitions;
				TestLog.LogInfo("getAllObjectTypeDefinitions() returned  = " + ocDOTD);
				int ocDOTDSize = ocDOTD.Count;
				// Equal counts are required first, so a surplus entry on either side fails the
				// test even if all names match.
				if (ocInputSize != ocDOTDSize)
				{
					throw new Exception("Size of input is not equal to that of object type definition collection");
				}
				else
				{
					TestLog.LogInfo("Size of input is equal to that of object type definition collection" );
				}
				bool boolFlag = false;
				bool allSatisfied = true;
				// Stops after the first expected name that is not found in the dictionary list.
				for (int inputCount = 0; (inputCount < ocInputSize) && (allSatisfied != false); inputCount++)
				{
					
					{
						IDataObjectTypeDefinition objTypeDefn = (IDataObjectTypeDefinition) ocInput[inputCount];
						string inputName = objTypeDefn.Name;
						
						boolFlag = false;
						for (int outputCount = 0; outputCount < ocDOTDSize; outputCount++)
						{
							IDataObjectTypeDefinition outputObjTypeDefn = (IDataObjectTypeDefinition) ocDOTD[outputCount];
							
							// Ordinal, case-sensitive match; a null expected name would throw
							// NullReferenceException and fail the test.
							if (inputName.Equals(outputObjTypeDefn.Name))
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
					
					
					TestLog.LogInfo(" All the object type defns of DD have been verified");
					
				}
				else
				{
					
					TestLog.LogInfo("All object type defns not present in the DD object");
					throw (new Exception("All object type defns not present in the DD object"));
				}
				
			}
			catch (Exception ex)
			{
				// Logs and wraps every exception, including the mismatch exceptions above, keeping
				// the original as the inner exception.
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!", ex);
			}
		}
		
		
		[NUnit.Framework.TearDown]
		public void CleanUp()
		{
			// Clears the dictionary reference after each test.
			dd = null;
		}
	}
}
