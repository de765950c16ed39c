/*
 * Verifies the identity of a dictionary built from the network bundle: its version, issuer and
 * modality strings must each equal the expected values supplied by the test data. Init reads the
 * three expected strings. Execute creates the dictionary, reads the three identity properties and
 * compares them, wrapping any error in "Test Failed!!".
 */
using System;
using System.Text;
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
	public class DDGetDDIdTestCase
	{
		
		/// <summary>
		/// Expected identity parts, set by Init in version, issuer, modality order.
		/// </summary>
		private string                eRVersion    = null;
		private string                eRIssuer     = null;
		private string                eRModality   = null;
		IDataDictionary dd;
		public void Init(IDataObject testInput)
		{
			// The value array under key 0x8001000Cu must hold at least three strings; fewer throws
			// IndexOutOfRangeException before the test body runs.
			string[] data = testInput.GetString(0x8001000Cu);
			if (data == null)
			{
				throw new Exception("Test data input param null!!");
			}
			eRVersion = data[0];
			eRIssuer = data[1];
			eRModality = data[2];
			TestLog.LogInfo("expectedResult = [" +
				eRVersion + ", " +
				eRIssuer + ", " +
				eRModality +
				"]");
		}
		
		
		[DataObjectTest(TargetXmlFiles = new string[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DDGetDDIdTestCase...");
				string bdName = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";
				try
				{
					dd = CompTestUtil.CreateDictionary((string)null, bdName);
				}
				catch (InitializationException initEx)
				{
					string msg = "Error creating dictionary from bundle " + bdName + ". Exception: " + initEx.Message;
					TestLog.LogInfo(msg);
					throw new Exception(msg, initEx);
				}
						
				string resVersion = "";
				string resIssuer = "";
				string resModality = "";
				 
				 resVersion = dd.DataDictionaryIdVersion;
				 resIssuer = dd.DataDictionaryIdIssuer;
				 resModality = dd.DataDictionaryIdModality;
				
				TestLog.LogInfo("DataDictionaryId = [" +
					resVersion + ", " +
					resIssuer + ", " +
					resModality +
					"]");
				// All three must match under ordinal, case-sensitive equality. A null property
				// value throws NullReferenceException, which the catch below reports as a failure,
				// while a null expected value makes Equals return false.
				if (resVersion.Equals(eRVersion) &&
					resIssuer.Equals(eRIssuer) &&
					resModality.Equals(eRModality))
				{
					TestLog.LogInfo("DataDictionary ID is equal to eR");
				}
				else
				{
					throw new Exception("DataDictionary ID is not equal to eR");
				}
				
			}
			catch (Exception ex)
			{
				// Logs and wraps every exception, including the mismatch above, keeping the
				// original as the inner exception.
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
