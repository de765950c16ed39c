/*
 * A data-driven NUnit test that checks whether a data dictionary built from
 * DICOMNetworkDataDictionaryBundle has an object type definition for a given name. Init reads the
 * name and the expected boolean from the test input object. Execute builds the dictionary through
 * CompTestUtil, asks HasObjectTypeDefinition, and throws when the answer differs from the
 * expectation. The outer catch logs the exception type and message and rethrows it as "Test
 * Failed!!".
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using NUnit.Framework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels; 
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using Zentevik.EvvaVex.Public.Exceptions;

    [TestFixture]
    public class DDHasObjTypeDefnTestCase
	{
		/// <summary>
		/// Taken verbatim from the first string of the input array, with no trimming or parsing.
		/// </summary>
		private String name;

		/// <summary>
		/// Set by upper-casing the first expected-result string and comparing it to "TRUE"; any
		/// other text means false.
		/// </summary>
		private bool eResult;

		private IDataDictionary dd;

		/// <summary>
		/// A null array for either key throws at once; an empty array would throw when index 0 is
		/// read.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] retStr = testInput.GetString(0x8001000Bu);
			
			if (retStr == null)
			{
				throw new Exception("Test data input param null!!");
			}
			
			name = retStr[0];
			
			TestLog.LogInfo("Name value read = " + name);
			
			retStr = testInput.GetString(0x8001000Cu);
			
			if (retStr == null)
			{
				throw new Exception("ExpectedResult data param null!!");
			}
			
			eResult = retStr[0].ToUpper().Equals("TRUE");
			
			TestLog.LogInfo("Expected result = " + eResult);
		}

		[DataObjectTest (TargetXmlFiles=new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
		public void Execute(IDataObject testInput)
		{
			// Called outside the try, so input errors are not logged or wrapped by the catch
			// below.
			Init(testInput);
			try 
			{
				TestLog.LogInfo("Starting execution of DDHasObjTypeDefnTestCase...");
				String dataDictionaryBundle = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";

				/* Create a Dictionary */

				try
				{
					// A fresh dictionary for every data row; CleanUp clears the field afterwards.
					dd = CompTestUtil.CreateDictionary((string)null, dataDictionaryBundle); 
				}
				catch (InitializationException ex) 
				{
					String str = "Error creating dictionary from bundle "
						+ dataDictionaryBundle + ". Exception: " + ex.Message;
					
					TestLog.LogInfo(str);
					// Carries the InitializationException as inner exception; the outer catch
					// wraps it once more.
					throw new Exception(str, ex);
				}

				bool result = dd.HasObjectTypeDefinition(name);

				TestLog.LogInfo("Actual result = " + result);
				// An expectation of false with a missing definition also passes; only a mismatch
				// throws.
				if (eResult == result)
					TestLog.LogInfo("The object type definition corresponding to " + 
						"name is present in the data dictionary");
				else
					throw new Exception("The object type definition corresponding to " +
						"name is not present in the data dictionary");
			}

			catch (Exception ex)
			{				
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// Also catches the mismatch exception thrown just above, so every failure surfaces
				// as "Test Failed!!".
				throw new Exception("Test Failed!!",ex);
			}
		}
		
		[TearDown]

		public void CleanUp()
		{
			dd = null;
		}
	}
}
