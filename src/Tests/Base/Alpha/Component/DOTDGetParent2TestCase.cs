/*
 * Checks that a named object type definition has no parent. Init reads only the child type name.
 * Execute builds the dictionary, reads Parent, and passes only when it is null. Anything else is
 * logged and rethrown wrapped.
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
	/// Test <b>getParent()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class.
	/// </summary>

	[TestFixture]
	public class DOTDGetParent2TestCase : DataObjectTypeDefinitionSubTest
	{
		private string childObjectType;

		/// <summary>
		/// No expected output is read, because the expected parent is always null.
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

			childObjectType = temp[0];
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetParent2TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotDef = dataDictionary.GetObjectTypeDefinition(childObjectType);
				// A null definition for an unknown type makes this access throw
				// NullReferenceException, so an unknown type fails instead of passing as a root.
				IDataObjectTypeDefinition parent = dotDef.Parent;
				TestLog.LogInfo("Check if parent is equal to null");
				if (parent == null)
				{
					TestLog.LogInfo("Parent of DOTD is equal to null");
				}
				else
				{
					string errMsg = "Parent DOTD is not equal to null";
					throw new Exception(errMsg);
				}
			}
			catch (Exception ex)
			{
				TestLog.LogInfo(ex.GetType().Name);
				TestLog.LogError(ex.Message);
				// Both a non-null parent and a lookup error end here as "Test Failed!!".
				throw new Exception("Test Failed!!", ex);
			}
		}

	}
}
