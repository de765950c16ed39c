/*
 * Runs a data-driven round trip on one brokered component. Init pulls a component name and a value
 * string from the test data object. Execute creates the component in the "DEFAULT" context, writes
 * the value with SetCompValue, then reads it back with GetCompValueEquals. Both helpers pick the
 * same interface branch and parse the string the same way, so the comparison is like for like.
 * Init must run before the rest because it fills the fields they use, and CleanUp clears the
 * component and value after each test.
 */
using System;
using System.Text;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    [TestFixture]
    public class CompDataAttributeValueSetGetTestCase
    {
        /// <summary>
        /// Broker name of the component to create, taken from the first input element.
        /// </summary>
        private string compName;
        private string context = "DEFAULT";
        /// <summary>
        /// Raw value string from the second input element; it is parsed per component type in both
        /// helpers.
        /// </summary>
        private string data;
        private IDataAttributeValue comp;

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("PrimarySetGetTestCase");
            // Reads a string array from the data object under a fixed key; fewer than two elements
            // makes the indexing below throw IndexOutOfRangeException.
            string[] input = testInput.GetString(0x8001000Bu);
            if (input == null)
                throw new Exception("Test data input param null!!");
            compName = input[0];
            data = input[1];
            TestLog.LogInfo("Performing test on IDataAttributeValue Set Get Value");
            TestLog.LogInfo("Testing component of type " + compName);
        }


        /// <summary>
        /// Names two XML files as the source of the data objects passed in as testInput.
        /// </summary>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
															"Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            this.Init(testInput);

            bool result = false;
            try
            {
                TestLog.LogInfo(" Component SetGet Test");
                // The cast throws InvalidCastException if the brokered instance does not implement
                // IDataAttributeValue; the catch below wraps that like any other failure.
                comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
                SetCompValue(comp, data);
                TestLog.LogInfo(" Component is set with given data");
                result = GetCompValueEquals(comp, data);
                TestLog.LogInfo(" Component is read for the given data");
                if (result)
                {
                    TestLog.LogInfo("Component SetGet Test - Passed");
                }
                else
                {
                    // This exception is thrown inside the try, so the catch rewraps it, and the
                    // caller sees an outer "Component SetGet Test Failed" whose inner exception is
                    // this one.
                    throw new Exception("Component SetGet Test Failed");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Component SetGet Test Failed", e);
            }
        }

        [TearDown]
        public void CleanUp()
        {
            // Runs as NUnit teardown so state from one data object does not carry into the next
            // run.
            comp = null;
            data = null;
        }

        /// <summary>
        /// Null data leaves the component untouched. Otherwise the first interface the component
        /// matches decides the parse, in the order listed. Parse uses the current culture and
        /// throws on bad or out-of-range text, e.g. "40000" for IInt16 raises OverflowException.
        /// </summary>
        public void SetCompValue(IDataAttributeValue cmp, string data)
        {
            if (data != null)
            {
                if (cmp is IInt16)
                {
                    Int16 v = Int16.Parse(data);
                    (cmp as IInt16).Value = v;
                }
                else if (cmp is IInt32)
                {
                    Int32 v = Int32.Parse(data);
                    (cmp as IInt32).Value = v;
                }
                else if (cmp is IInt64)
                {
                    Int64 v = Int64.Parse(data);
                    (cmp as IInt64).Value = v;
                }
                else if (cmp is IString)
                {
                    string v = data;
                    (cmp as IString).Value = v;
                }
                else if (cmp is IUInt16)
                {
                    UInt16 v = UInt16.Parse(data);
                    (cmp as IUInt16).Value = v;
                }
                else if (cmp is IUInt32)
                {
                    UInt32 v = UInt32.Parse(data);
                    (cmp as IUInt32).Value = v;
                }
                else if (cmp is IDouble)
                {
                    double v = Double.Parse(data);
                    (cmp as IDouble).Value = v;
                }
                else if (cmp is IDataROID)
                {
                    (cmp as IDataROID).Value = data;
                }
                else if (cmp is ISingle)
                {
                    Single v = Single.Parse(data);
                    (cmp as ISingle).Value = v;
                }
                else
                {
                    // A component matching none of the listed interfaces makes the set step fail.
                    throw new Exception("Invalid Component Type");
                }
            }
        }

        /// <summary>
        /// Mirrors SetCompValue's branch order and parsing, then compares exactly. For example,
        /// "1.5" on an IDouble parses to 1.5 on both sides and returns true. Null data or an
        /// unlisted type returns false instead of throwing.
        /// </summary>
        public bool GetCompValueEquals(IDataAttributeValue cmp, string data)
        {
            if (data != null)
            {
                if (cmp is IInt16)
                {
                    Int16 v = Int16.Parse(data);
                    if ((cmp as IInt16).Value == v)
                    {
                        return true;
                    }
                    return false;

                }
                else if (cmp is IInt32)
                {
                    Int32 v = Int32.Parse(data);
                    if ((cmp as IInt32).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IInt64)
                {
                    Int64 v = Int64.Parse(data);
                    if ((cmp as IInt64).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IString)
                {
                    string v = data;
                    if ((cmp as IString).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IUInt16)
                {
                    UInt16 v = UInt16.Parse(data);
                    if ((cmp as IUInt16).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IUInt32)
                {
                    UInt32 v = UInt32.Parse(data);
                    if ((cmp as IUInt32).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IDouble)
                {
                    // Exact floating-point equality; it holds only if the component returns the
                    // same value it was given.
                    double v = Double.Parse(data);
                    if ((cmp as IDouble).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is IDataROID)
                {
                    if ((cmp as IDataROID).Value == data)
                    {
                        return true;
                    }
                    return false;
                }
                else if (cmp is ISingle)
                {
                    Single v = Single.Parse(data);
                    if ((cmp as ISingle).Value == v)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
    }
}
