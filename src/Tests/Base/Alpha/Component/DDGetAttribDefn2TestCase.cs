/*
 * Negative lookup test: reads a tag from the test data, creates the dictionary from the network
 * bundle, and passes only when the lookup for that tag yields null. Init must run before the
 * lookup because it sets the tag field.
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
	public class DDGetAttribDefn2TestCase
	{
		private int                   tag;
		IDataDictionary dd                    = null;
		
		/// <summary>
		/// Takes the first value under key 0x8001000Bu and parses it as a decimal integer; a
		/// missing value throws.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] tagStr = testInput.GetString(0x8001000Bu);
			if (tagStr == null)
			{
				throw new Exception("Test data input param null!!");
			}
			tag = Int32.Parse(tagStr[0]);
			TestLog.LogInfo("Tag value read is = " + tag);
		}
		
		
		[DataObjectTest(TargetXmlFiles = new string[] {"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			
			TestLog.LogInfo("Starting execution of DDGetAttribDefn2TestCase...");
			string bdName = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";
			// There is no try/catch here, so an exception from dictionary creation or from the
			// lookup reaches the test framework unwrapped and fails the test.
			dd = CompTestUtil.CreateDictionary((string)null, bdName);
			IDataAttributeDefinition dad = dd.get_AttributeDefinition((uint) this.tag);
			
			// A non-null definition means the tag was found, which this test treats as a failure.
			if (dad != null)
			{
				throw new FailException("A valid E_NOT_PRESENT exception is not thrown");
			}
			
		}
		
		
		[NUnit.Framework.TearDown]
		public void CleanUp()
		{
			// Clears the dictionary after each test.
			dd = null;
		}
	}
}
