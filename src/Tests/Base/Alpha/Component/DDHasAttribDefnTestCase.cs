/*
 * A data-driven NUnit test that checks whether a data dictionary built from
 * DICOMNetworkDataDictionaryBundle has an attribute definition for a tag. Init reads the tag and
 * the expected answer from the test input object, and Execute runs once per data row from the two
 * XML files. Execute builds the dictionary through CompTestUtil, asks it about the tag, and fails
 * when the answer differs from the expected one. Any failure is logged and rethrown wrapped as
 * "Test Failed!!".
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
    public class DDHasAttribDefnTestCase
	{
		/// <summary>
		/// True only when the first expected-result string, once upper-cased, equals "TRUE"; "true"
		/// gives true, while "yes" or "1" give false.
		/// </summary>
		private bool eResult;

		/// <summary>
		/// Held as int but passed to HasAttributeDefinition cast to UInt32.
		/// </summary>
		private int tag;

		private IDataDictionary dd;

		/// <summary>
		/// Only the first element of each string array is used; a null array throws, and an empty
		/// one would fail on index 0.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] arry = testInput.GetString(0x8001000Bu);

			if ( arry == null )
			{
				throw new Exception("Test data input param null!!");
			}

			// Int32.Parse with default style, so the text must be a decimal integer; "0x..." text
			// throws FormatException.
			tag = Int32.Parse(arry[0]);

			TestLog.LogInfo("Tag value read = " + tag);

			arry = testInput.GetString(0x8001000Cu);

			if ( arry == null )
			{
				throw new Exception("ExpectedResult data param null!!");
			}

			eResult = arry[0].ToUpper().Equals("TRUE");

			TestLog.LogInfo("Expected result = " + eResult);
		}

		[DataObjectTest (TargetXmlFiles=new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			// Init runs before the try, so its exceptions reach NUnit without the "Test Failed!!"
			// wrapper.
			Init(testInput);
			try 
			{
				TestLog.LogInfo("Starting execution of DDHasAttribDefnTestCase...");
				// The fully qualified name of the bundle class; CreateDictionary gets it with a
				// null first argument.
				String dataDictionaryBundle = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";

				try 
				{
					dd = CompTestUtil.CreateDictionary((string)null, dataDictionaryBundle);
				}
				catch (InitializationException ex) 
				{
					String str = "Error creating dictionary from bundle "
						+ dataDictionaryBundle + ". Exception: " + ex.Message;
					
					TestLog.LogInfo(str);
					// The outer catch wraps this again, so dictionary errors arrive nested twice.
					throw new Exception(str, ex);
				}

				bool result = dd.HasAttributeDefinition((UInt32)tag);

				TestLog.LogInfo("Actual result = " + result);
				// The test passes whenever actual equals expected, so an expected-false row with
				// an absent tag passes even though the log says "present".
				if (result == eResult)
					TestLog.LogInfo("The attribute definition corresponding to " + 
						"tag is present in the data dictionary");
				else
					throw new Exception("The attribute definition corresponding to" +
						" tag is not present in the data dictionary");
			}

			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!",ex);
			}

		}
		
		[TearDown]

		public void CleanUp()
		{
			// Drops the dictionary after each test so the next data row builds its own.
			dd = null;
		}
	}
}
