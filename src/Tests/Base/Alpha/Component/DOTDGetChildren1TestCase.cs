/*
 * Checks that an object type definition returns the expected named children. Init reads the parent
 * type name and a decimal count followed by that many child names. Execute builds the dictionary,
 * looks up the parent, first requires the child count to match, and then requires every expected
 * name to appear among the children. Any failure inside Execute is logged and rethrown wrapped.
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
	/// Test <b>getChildren()</b> method in the <b>DataObjectTypeDefinition_Impl</b> class for valid input.
	/// </summary>
	[TestFixture]
	public class DOTDGetChildren1TestCase : DataObjectTypeDefinitionSubTest
	{
		private string nameOfParent;
		private string[] eNameOfChildren;
		private int eNoOfChildren;

		public void Init(IDataObject testInput)
		{
			string[] temp = testInput.GetString(0x8001000B);
			if (temp == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo("Input Data = " + string.Join(" ", temp));

			nameOfParent = temp[0];

			temp = testInput.GetString(0x8001000C);

			if (temp == null)
			{
				TestLog.LogInfo("Test data Output param null!!");
				throw new Exception("Test data Output param null!!");
			}

			TestLog.LogInfo("Expected Result = " + string.Join(" ", temp));

			// The count is decimal here, unlike the hex counts used for tags; zero or a negative
			// count is rejected, because this test expects at least one child.
			eNoOfChildren = int.Parse(temp[0]);

			if (eNoOfChildren <= 0)
			{
				TestLog.LogInfo("Invalid Expected Results!!");
				throw new Exception("Test not completed.");
			}

			eNameOfChildren = new string[eNoOfChildren];
			// Entries 1 through the count are names, so the output "2 A B" gives the names A and
			// B; missing entries throw IndexOutOfRangeException.
			for (int i = 1; i <= eNoOfChildren; i++)
			{
				eNameOfChildren[i - 1] = temp[i];
			}
		}

		[DataObjectTest(TargetXmlFiles =
			 new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
							"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			Init(testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DOTDGetChildren1TestCase...");
				CreateDataDictionary();
				IDataObjectTypeDefinition dotdef = dataDictionary.GetObjectTypeDefinition(nameOfParent);
				System.Collections.IList oc = dotdef.Children;
				int size = oc.Count;
				bool flag = true;

				bool childNameFound = false;

				// The count is checked first, so an extra or missing child fails the test before
				// any names are compared.
				if (eNoOfChildren != size)
				{
					throw new Exception("Number of children not equal to the expected result");
				}
				else
				{
					TestLog.LogInfo("Number of children equal to the expected result");
				}

				// Names are matched with case-sensitive string Equals and by membership only, so
				// children may come back in any order.
				for (int i = 0; (i < eNoOfChildren) && (flag != false); i++)
				{
					childNameFound = false;
					string name = eNameOfChildren[i];
					for (int j = 0; j < size; j++)
					{
						// An element that is not an IDataObjectTypeDefinition throws
						// InvalidCastException, which the catch below wraps as a failure.
						IDataObjectTypeDefinition obj = (IDataObjectTypeDefinition)oc[j];
						string refName = obj.Name;
						if (name.Equals(refName))
						{
							childNameFound = true;
						}
					}
					if (childNameFound == false)
					{
						flag = false;
					}
				}

				if (flag)
				{
					TestLog.LogInfo(" All the children of DOTD have been verified");
				}
				else
				{
					TestLog.LogInfo("All children not present in the dotd object");
					throw new Exception("All children not present in the dotd object");
				}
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
