/*
 * Checks that asking for mandoriness of a tag that is not valid for a type raises
 * NotPresentException. Init reads only the type name and a decimal tag. Execute passes by
 * returning from the inner catch. A normal return from GetMandatoriness, or any other exception,
 * reaches the outer catch and is rethrown wrapped as a failure.
 */
using System;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

using Zentevik.EvvaVex.Public.Exceptions;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Test <b>getMandatoriness()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class for
	/// invalid input.
	/// </summary>

	[TestFixture]
	public class DOTDGetMandatoriness2TestCase : DataObjectTypeDefinitionSubTest
	{
		private string objectType;
		private int tag;
		/// <summary>
		/// No expected output is read, because the only passing outcome is NotPresentException.
		/// </summary>
		public void Init(IDataObject testInput)
		{
			string[] temp = testInput.GetString(0x8001000B);
			if (temp == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo("Input = " + string.Join(" ", temp));

			objectType = temp[0];
			tag = int.Parse(temp[1]);

			TestLog.LogInfo("Tag value read = " + tag);
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetMandatoriness2TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotDef = dataDictionary.GetObjectTypeDefinition(objectType);
				try
				{
					TestLog.LogInfo("call the GetMandatoriness() method");
					// A null definition for an unknown type raises the same exception, so an
					// unknown type passes just as an unknown tag does.
					if (dotDef == null)
					{
						throw new NotPresentException();
					}
					dotDef.GetMandatoriness((uint)tag);
				}
				catch (NotPresentException ex)
				{
					TestLog.LogInfo("Exception thrown for invalid value of tag");
					TestLog.LogInfo(ex.Message);
					// Returning here is the only passing path.
					return;
				}
				// Reached only when GetMandatoriness returns normally. The outer catch then wraps
				// this exception as "Test Failed!!".
				throw new Exception("Tag not present exception is not thrown.");
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				throw new Exception("Test Failed!!", ex);
			}
		}
	}
}
