/*
 * Drives a data-driven NUnit test of the element indexers of a brokered array component. It reads
 * a component name, a capacity, an element count, the element values and an optional expected
 * outcome from the test input, then exercises set and get before and after the array is filled.
 * Init stores the parsed input in fields that Execute reads, so Execute calls Init first.
 * CompSetElement and CheckGetElement pick the component's array interface, parse the string value
 * into that element type and go through its indexer. Each step counts a FailException as the
 * expected outcome; any other exception escapes and fails the test, because only FailException is
 * caught.
 */
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using NUnit.Framework;
using System;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// The fields hold the values of one test input; CleanUp drops the component and helper after
    /// each test.
    /// </summary>
    [TestFixture]
    public class CompArraySetGetElementTestCase
    {
        /// <summary>
        /// This context name is passed to Broker.CreateInstance together with compName.
        /// </summary>
        private string context = "DEFAULT";

        private string compName;
        private IDataAttributeValue comp;
        private int capacity;
        /// <summary>
        /// This is the number of values read after the first three input entries, and also the
        /// count that CheckCompNrOfElements is checked against.
        /// </summary>
        private int nrOfElements;
        private string[] data;
        /// <summary>
        /// The value "Exception" marks a case where filling the array must fail. It is an empty
        /// string when the second input key is absent.
        /// </summary>
        private string exResult;
        private CompArrayUtil arrayUtil;

        /// <summary>
        /// The first string array holds, in order, the type name, the capacity, the element count
        /// and then that many values. For example, {"X","4","2","7","9"} gives capacity 4,
        /// nrOfElements 2 and data {"7","9"}. int.Parse throws FormatException on a non-number, and
        /// too few entries make input[count++] throw IndexOutOfRangeException.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("ArraySetGetElementTestCase");

            arrayUtil = new CompArrayUtil();

            string[] input = testInput.GetString(0x8001000Bu);
            if (input == null)
            {
                throw new Exception("Test data input param null!!");
            }
            compName = input[0];
            capacity = int.Parse(input[1]);
            nrOfElements = int.Parse(input[2]);

            TestLog.LogInfo(" capacity  = " + capacity + " and nrOfElements  = " + nrOfElements);

            // Element values start at index 3, after the name, the capacity and the count.
            int count = 3;

            data = new string[nrOfElements];
            for (int i = 0; i < nrOfElements; i++)
            {
                data[i] = input[count++];
            }
            // The second key is optional. Storing an empty string when it is absent keeps the
            // later comparisons with "Exception" false without null checks.
            string[] ex = testInput.GetString(0x8001000Cu);
            if (ex == null)
            {
                exResult = "";
            }
            else
            {
                exResult = ex[0];
            }

            TestLog.LogInfo("Performing test on SetGetElement");
            TestLog.LogInfo("Testing component of type " + compName);
        }

        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            TestLog.LogInfo("Starting execution of theArraySetGetElement");

            // The cast throws InvalidCastException if the created object does not implement
            // IDataAttributeValue.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);

            TestLog.LogInfo("1.Checking the functionality of SetElement method,if array is not initialized");

            // Before SetCompValue the array has no capacity, so setting index 0 must raise
            // FailException. If the call returns normally, the plain Exception thrown below is not
            // caught by the FailException handler and fails the test.
            try
            {
                CompSetElement(comp, 0, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" setElement of component without Initialization - Failed");
                throw new Exception("setElement of component failed");
            }
            catch (FailException ex)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(ex.Message);
                TestLog.LogInfo(" setElement of component without Initialization - passed");
            }
            TestLog.LogInfo("2.Checking the functionality of GetElement method ,if array is not initialized");

            try
            {
                // The boolean result is ignored, since only whether the read throws matters here.
                CheckGetElement(comp, 0, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" getElement of component without Initialization - Failed");
                throw new Exception("getElement of component failed");
            }
            catch (FailException ex)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(ex.Message);
                TestLog.LogInfo(" getElement of component without Initialization - passed");
            }
            TestLog.LogInfo("3.Checking the functionality of SetGetElement scenario after initializing the array");

            try
            {
                // The outcome works like a table: res true while "Exception" is expected fails,
                // res false while it is not expected fails, and the other two combinations pass.
                arrayUtil.SetCompValue(comp, capacity, data);
                bool res = arrayUtil.CheckCompNrOfElements(comp, nrOfElements);

                TestLog.LogInfo(" result is " + res);

                if (res == true && exResult == "Exception")
                {
                    TestLog.LogInfo("Expected exception did not occur when nrOfElements > capacity");
                    throw new Exception("setgetElement of component failed");
                }
                else if (res == false && exResult != "Exception")
                {
                    throw new Exception("setgetElement of component failed");
                }
            }
            catch (FailException ex)
            {
                // A FailException from filling passes only when the input marks "Exception" and
                // has more values than the capacity, for example capacity 2 with 3 values.
                // Otherwise it is rethrown as the inner exception of a new Exception.
                if (capacity < nrOfElements && exResult == "Exception")
                {
                    TestLog.LogInfo("Expected Fail exception is thrown");
                    TestLog.LogInfo(" setgetElement of component  - passed");
                }
                else
                {
                    throw new Exception("setgetElement of component failed", ex);
                }
            }
            try
            {
                bool res = false;

                TestLog.LogInfo("Getting each element and comparing that element with data[i]");
                // Each index is read back and compared with the value written there, and the first
                // mismatch fails the test. A FailException during the reads is accepted under the
                // same overflow condition as the fill step.
                for (int i = 0; i < nrOfElements; i++)
                {
                    res = CheckGetElement(comp, i, data[i]);
                    if (res == false)
                    {
                        throw new Exception("setgetElement of component failed");
                    }
                }
            }
            catch (FailException ex)
            {
                if (capacity < nrOfElements && exResult == "Exception")
                {
                    TestLog.LogInfo("Expected Fail exception is thrown");
                    TestLog.LogInfo(" getElement of component without Initialization - passed");
                }
                else
                {
                    throw new Exception("setgetElement of component failed", ex);
                }
            }
            TestLog.LogInfo("Check for Exception if the element is set beyond the capacity");

            try
            {

                // Valid indices run from 0 to capacity - 1, so capacity + 1 (5 for capacity 4)
                // lies outside the array and must raise FailException.
                CompSetElement(comp, capacity + 1, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" setElement of component - Failed");
                throw new Exception("setElement of component - failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(" setElement of component - passed");
            }
            TestLog.LogInfo("Check for Exception if the element is get beyond the capacity");

            try
            {
                // The read beyond capacity uses the same index as the write above and expects the
                // same FailException.
                CheckGetElement(comp, capacity + 1, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" getElement of component - Failed");
                throw new Exception("getElement of component - failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo("getElement of component - passed");
            }
            TestLog.LogInfo("Check for Exception if the element is get beyond the nrOfElements");

            try
            {

                // With 2 elements the index is 3, which still lies inside capacity 4. The
                // component must therefore reject reads past its element count, not only past its
                // capacity.
                CheckGetElement(comp, nrOfElements + 1, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" getElement of component - Failed");
                throw new Exception("getElement of component - failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo("getElement of component - passed");
            }
            TestLog.LogInfo("Check for Exception if the element is set beyond the nrOfElements");
            try
            {

                // This is the write counterpart of the check above: a set past the element count
                // must fail even when the index is within capacity.
                CompSetElement(comp, nrOfElements + 1, data[0]);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" setElement of component - Failed");
                throw new Exception("setElement of component - failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(" setElement of component - passed");
            }
            TestLog.LogInfo(" setgetElement of component test cases - passed");


        }

        /// <summary>
        /// This runs after each test, so every run starts with a fresh component created in
        /// Execute.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            comp = null;
            arrayUtil = null;
        }

        /// <summary>
        /// The interfaces are tested in a fixed order and the first match wins. The string is
        /// parsed with that type's Parse in the current culture, so "300" for an IByteArray throws
        /// OverflowException before the indexer is reached. Only IDataROIDArray takes the string
        /// unparsed. A component matching none of the listed interfaces is left unchanged and no
        /// exception is raised.
        /// </summary>
        public void CompSetElement(IDataAttributeValue cmp, int index, string data)
        {
            if (cmp is IByteArray)
            {
                byte set = byte.Parse(data);
                ((IByteArray)cmp)[index] = set;

            }
            else if (cmp is IInt16Array)
            {
                short set = short.Parse(data);
                ((IInt16Array)cmp)[index] = set;

            }
            else if (cmp is IInt32Array)
            {
                int set = int.Parse(data);
                ((IInt32Array)cmp)[index] = set;

            }
            else if (cmp is IInt64Array)
            {
                long set = long.Parse(data);
                ((IInt64Array)cmp)[index] = set;

            }
            else if (cmp is IStringArray)
            {
                string set = data;
                ((IStringArray)cmp)[index] = set;

            }
            else if (cmp is IUInt16Array)
            {
                ushort set = ushort.Parse(data);
                ((IUInt16Array)cmp)[index] = set;

            }
            else if (cmp is IUInt32Array)
            {
                uint set = uint.Parse(data);
                ((IUInt32Array)cmp)[index] = set;

            }
            else if (cmp is ISingleArray)
            {
                float set = float.Parse(data);
                ((ISingleArray)cmp)[index] = set;

            }
            else if (cmp is IDoubleArray)
            {
                double set = double.Parse(data);
                ((IDoubleArray)cmp)[index] = set;

            }
            else if (cmp is IDataROIDArray)
            {
                ((IDataROIDArray)cmp)[index] = data;

            }
        }

        /// <summary>
        /// The method returns true only when the element read through the indexer equals exResult
        /// parsed into the same type. An out-of-range index therefore raises whatever the indexer
        /// throws before any comparison happens. A component matching no branch yields false.
        /// </summary>
        public bool CheckGetElement(IDataAttributeValue cmp, int index, string exResult)
        {
            bool res = false;
            if (cmp is IByteArray)
            {
                byte result = ((IByteArray)cmp)[index];
                if (result == byte.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IInt16Array)
            {
                short result = ((IInt16Array)cmp)[index];
                if (result == short.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IInt32Array)
            {
                int result = ((IInt32Array)cmp)[index];
                if (result == int.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IInt64Array)
            {
                long result = ((IInt64Array)cmp)[index];
                if (result == long.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IStringArray)
            {
                // Strings are compared by value with ==, so the comparison is ordinal and
                // case-sensitive.
                string result = ((IStringArray)cmp)[index];
                if (result == exResult)
                {
                    res = true;
                }
            }
            else if (cmp is IUInt16Array)
            {
                ushort result = ((IUInt16Array)cmp)[index];
                if (result == ushort.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IUInt32Array)
            {
                uint result = ((IUInt32Array)cmp)[index];
                if (result == uint.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is ISingleArray)
            {
                // The comparison uses exact equality. A value written by CompSetElement from the
                // same string parses to the same float, so a correct round trip matches.
                float result = ((ISingleArray)cmp)[index];
                if (result == float.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IDoubleArray)
            {
                double result = ((IDoubleArray)cmp)[index];
                if (result == double.Parse(exResult))
                {
                    res = true;
                }
            }
            else if (cmp is IDataROIDArray)
            {
                string result = ((IDataROIDArray)cmp)[index];
                if (result == exResult)
                {
                    res = true;
                }
            }
            else if (cmp is IDataObjectArray)
            {
                // This branch reports success without reading any element, so an index out of
                // range does not throw here.
                res = true;
            }

            return res;

        }
    }
}
