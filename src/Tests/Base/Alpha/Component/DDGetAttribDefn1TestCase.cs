/*
 * Looks up one attribute definition by a tag taken from the test data and checks that the
 * dictionary returns a definition carrying that same tag. Init must run first because it sets the
 * tag field that Execute uses. Execute then creates the dictionary from the network bundle and
 * compares the tags, wrapping any error in "Test Failed!!".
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
	public class DDGetAttribDefn1TestCase
	{
		/// <summary>
		/// Tag parsed from the test data; set by Init and read by Execute.
		/// </summary>
		private int                   tag;
		IDataDictionary dd                    = null;
		
		/// <summary>
		/// Reads the string values stored under key 0x8001000Bu and uses only the first one. A
		/// missing value throws, and an empty array throws IndexOutOfRangeException.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] tagStr = testInput.GetString(0x8001000Bu);
			if (tagStr == null)
			{
				throw new Exception("Test data input param null!!");
			}
			// Parsed as decimal, so "1048608" means tag 0x00100020. Text in hex notation such as
			// "0x00100020" throws FormatException, and values above Int32.MaxValue throw
			// OverflowException.
			tag = Int32.Parse(tagStr[0]);
			TestLog.LogInfo("Tag value read is = " + tag);
		}
		
		
		[DataObjectTest(TargetXmlFiles = new string[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DDGetAttribDefn1TestCase...");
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
				
				// If the lookup yields null, reading dad.Tag throws NullReferenceException, which
				// the catch below turns into a test failure.
				IDataAttributeDefinition dad = dd.get_AttributeDefinition((uint) this.tag);
				int dadTag = (int) dad.Tag;
				TestLog.LogInfo("Tag value of dad object returned = " + dadTag);
				if (dadTag == tag)
				{
					TestLog.LogInfo("The attribute definition corresponding to tag is got from the data dictionary");
				}
				else
				{
					throw new Exception("The attribute definition corresponding to tag is not got from the data dictionary");
				}
			}
			catch (Exception ex)
			{
				// Logs the exception type and message, then wraps the exception so the test fails
				// with the original as the inner exception.
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!", ex);
			}
		}
		
		
		[NUnit.Framework.TearDown]
		public void CleanUp()
		{
			// Releases the dictionary after each test.
			dd = null;
		}
	}
}
