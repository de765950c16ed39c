/*
 * A data-driven NUnit test that checks ranged writes and reads on a typed array component obtained
 * from the broker. Execute calls Init, which parses one string list from the test data object into
 * a component name, capacity, element count, offset and element values, plus an optional
 * expected-result flag. It then runs a fixed sequence of checks. Set and get on the fresh
 * component must throw FailException. After initialization, a set and get at the offset must
 * round-trip unless exResult is "Exception". Reversed and beyond-capacity ranges must throw
 * FailException. CompSetElementsRange and CheckGetElementsRange pick the branch by the component's
 * array interface and convert the strings to that element type.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;

    #region Using Directives

    using NUnit.Framework;

    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    #endregion

    /// <summary>
    /// This class contains the test implementation(s) for the CompArraySetGetElementRange.
    /// </summary>
    [TestFixture]
    public class CompArraySetGetElementRangeTestCase
    {
        #region Variables
        /// <summary>
        /// Component which is created from the broker
        /// </summary>
        private string compName;
        /// <summary>
        /// DataAttribute type to process.
        /// </summary>
        private IDataAttributeValue comp;
        /// <summary>
        /// Capacity to process.
        /// </summary>
        private int capacity;
        /// <summary>
        /// nrOfElements to proccess
        /// </summary>
        private int nrOfElements;
        /// <summary>
        /// offset to proccess.
        /// </summary>
        private int offset;
        /// <summary>
        /// Data string array to process.
        /// </summary>
        private string[] data;
        /// <summary>
        /// Expected data.
        /// </summary>
        private string exResult;
        /// <summary>
        /// initialization of the array util instance.
        /// </summary>
        private CompArrayUtil arrayUtil;
        /// <summary>
        /// Broker context used to create the component.
        /// </summary>
        private string context = "DEFAULT";

        #endregion
        /// <summary>
        /// This method initial the parameter from the data object input.
        /// </summary>
        /// <param name="testInput">Data object.</param>
        /// <example> This sample shows how to call the <see cref="Init"/> method.
        /// <code>
        /// this.Init(testInput);
        /// </code>
        /// </example>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("ArraySetGetElementRangeTestCase");
            arrayUtil = new CompArrayUtil();            
            // The list layout is [0] component name, [1] capacity, [2] element count, [3] offset,
            // then that many element strings starting at index 4. For example,
            // {"X","10","3","2","5","6","7"} gives capacity 10, nrOfElements 3, offset 2 and data
            // {"5","6","7"}.
            string[] inpTestInput = testInput.GetString(0x8001000Bu);
            // A missing list stops the test with a plain Exception before any of the parsed fields
            // are assigned.
            if (inpTestInput == null)
            {
                throw new Exception("Test data input param null!!");
            }

            compName = inpTestInput[0];
            // int.Parse throws FormatException for non-numeric text, so a malformed list fails
            // here rather than later in the component calls.
            capacity = int.Parse(inpTestInput[1]);
            nrOfElements = int.Parse(inpTestInput[2]);
            offset = int.Parse(inpTestInput[3]);

            TestLog.LogInfo(" capacity  = " + capacity + " and nrOfElements  = " + nrOfElements);
            TestLog.LogInfo(" offset  = " + offset);
            int count = 4;
            // data always has exactly nrOfElements entries; a negative count makes this allocation
            // throw OverflowException. If the list is shorter than 4 + nrOfElements, the loop
            // throws IndexOutOfRangeException.
            data = new string[nrOfElements];
            for (int i = 0; i < nrOfElements; i++)
            {
                data[i] = inpTestInput[count];
                count = count + 1;
            }
            // The expected output is optional, and only its first entry is used. When it is
            // absent, exResult is the empty string, which means the initialized set and get below
            // must succeed.
            string[] exOutput = testInput.GetString(0x8001000Cu);
            if (exOutput == null)
            {
                exResult = "";
            }
            else
            {
                exResult = exOutput[0];
            }
            TestLog.LogInfo("Performing test on SetGetElementRange");
            TestLog.LogInfo("Testing component of type " + compName);
        }

        #region All Tests

        /// <summary>       
        /// Test that verifies the setElementsRange and GetElementsRange method of an array.
        /// </summary>
        /// <param name="testInput">Test case input parameters.</param>
        [DataObjectTest(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init must run first because compName, the data and the indices used below are only
            // filled there.
            this.Init(testInput);
            TestLog.LogInfo("Starting execution of theArraySetGetElementRange");
            // The cast throws InvalidCastException if the created instance does not implement
            // IDataAttributeValue.
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);           
            TestLog.LogInfo("Checking for exception if the array is not initialized");
            // The component has not been given a capacity or values yet, so a ranged set over
            // 0..nrOfElements-1 must throw FailException. If it returns, the plain Exception
            // thrown next is not caught by the FailException clause and fails the test.
            try
            {
                TestLog.LogInfo("setElementsRange function is calledon component comp");
                this.CompSetElementsRange(comp, 0, nrOfElements - 1, data);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" setElementsRange of component without Initialization - Failed");
                throw new Exception("setElementsRange of component failed");
            }
            catch (FailException fEx)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(fEx.Message);
                TestLog.LogInfo(" setElementsRange of component without Initialization - passed");
            }            
            TestLog.LogInfo("Checking the functionality of getElementRange,if array is not initialized");
            // The same rule applies to reads on the uninitialized component; the boolean result is
            // ignored because only the exception matters here.
            try
            {
                TestLog.LogInfo("getElementsRange function is calledon component comp");
                this.CheckGetElementsRange(comp, 0, nrOfElements - 1, data);
                TestLog.LogInfo("Expected exception did not occur");
                TestLog.LogInfo(" getElementsRange of component without Initialization - Failed");
                throw new Exception("getElementsRange of component failed");
            }
            catch (FailException fEx)
            {
                TestLog.LogInfo("Expected Fail exception is thrown");
                TestLog.LogInfo(fEx.Message);
                TestLog.LogInfo(" getElementsRange of component without Initialization - passed");
            }           
            TestLog.LogInfo("Checking the functionality of setElementsRange after initializing");
            // arrayUtil first initializes the component with capacity and data. The write then
            // covers offset through offset + nrOfElements - 1; offset 2 with 3 elements writes
            // indices 2..4.
            try
            {
                this.arrayUtil.SetCompValue(comp, capacity, data);
                this.CompSetElementsRange(comp, offset, offset + nrOfElements - 1, data);
            }
            catch (FailException fEx)
            {
                // A FailException is accepted only when the data set flags "Exception"; otherwise
                // it is wrapped as TestFailed. An exception thrown inside this catch is not
                // handled by the sibling catch below.
                if (this.exResult == "Exception")
                {
                    TestLog.LogInfo("Expected Fail exception is thrown, testpassed");
                }
                else
                {
                    throw new Exception("TestFailed", fEx);
                }
            }
            catch (Exception ex)
            {
                // Any non-FailException, for example a parse or length error from
                // CompSetElementsRange, always fails the test.
                TestLog.LogError(ex.Message + "E_FAIL has expected but some other exception has thrown");
                throw new Exception("TestFailed", ex);
            }
            TestLog.LogInfo("Checking getElementRange within thelimit");
            try
            {
                // endIndex is used only for the log line; the call recomputes the same inclusive
                // range.
                int endIndex = offset + nrOfElements - 1;
                TestLog.LogInfo("getElementsRange method is calledon component'C' with BeginIndex = " + offset + ",EndIndex = " + endIndex);
                // The values read from offset onward are compared with data starting at index 0,
                // which is the same order in which they were written. This step also runs when the
                // set above threw an accepted FailException.
                bool res = this.CheckGetElementsRange(comp, offset, offset + nrOfElements - 1, data);
                if (res == false)
                {
                    // A value mismatch is raised inside the try, so it reaches the general catch
                    // below and is rewrapped as TestFailed with the E_FAIL log text.
                    throw new Exception("TestFailed");
                }
            }
            catch (FailException fEx)
            {
                if (this.exResult == "Exception")
                {
                    TestLog.LogInfo("Exception is thrown, testpassed");
                }
                else
                {
                    throw new Exception("TestFailed", fEx);
                }
            }
            catch (Exception ex)
            {
                TestLog.LogError(ex.Message + "E_FAIL has expected but some other exception has thrown");
                throw new Exception("TestFailed", ex);
            }
            TestLog.LogInfo("Checking setGetElementsRange methods iflowerIndex is larger than upperIndex");
            try
            {
                TestLog.LogInfo("GetElementsRange function iscalled on component 'C'");
                // The lower index is larger than the upper one, so FailException is expected. With
                // nrOfElements 3, the range 3..0 gives a count of 2 inside the helper.
                this.CheckGetElementsRange(comp, nrOfElements, 0, data);
                TestLog.LogInfo("Expected exception did not occur");
                // This plain Exception is caught by the general catch below, so it fails the test
                // only when nrOfElements is positive.
                throw new Exception("getElementsRange of component failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown - testpassed");
            }
            catch (Exception ex)
            {
                // When nrOfElements is 0, the range is 0..0 and not reversed, so any
                // non-FailException outcome is tolerated instead of failing.
                if (nrOfElements > 0)
                {
                    TestLog.LogInfo("Instead of 'E_FAIL' exceptionSome other exception thorwn,so TestFailed");
                    throw new Exception("TestFailed", ex);
                }
            }
            try
            {
                TestLog.LogInfo("SetElementsRange function iscalled on component 'C'");
                // With nrOfElements 0, the range 0..0 needs one value, but data is empty. The
                // helper therefore throws IndexOutOfRangeException, which the guard below
                // swallows.
                this.CompSetElementsRange(comp, nrOfElements, 0, data);
                TestLog.LogInfo("Expected exception did not occur");
                throw new Exception("SetElementsRange of component failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown - testpassed");
            }
            catch (Exception ex)
            {
                if (nrOfElements > 0)
                {
                    TestLog.LogInfo("Instead of 'E_FAIL' exceptionSome other exception thorwn,so TestFailed");
                    throw new Exception("TestFailed", ex);
                }
            }
            TestLog.LogInfo("Checking for Exception by accessing orsetting elements beyond the capacity");
            try
            {
                TestLog.LogInfo("GetElementsRange function iscalled on component 'C'");
                // The upper index equals capacity. Unlike the reversed-range checks, any
                // non-FailException here fails the test unconditionally, including the "did not
                // occur" Exception thrown inside the try.
                this.CheckGetElementsRange(comp, nrOfElements, capacity, data);
                TestLog.LogInfo("Expected exception did not occur");
                throw new Exception("GetElementsRange of component failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown - testpassed");
            }
            catch (Exception ex)
            {
                TestLog.LogInfo("Instead of 'E_FAIL' exceptionSome other exception thorwn,so TestFailed");
                throw new Exception("TestFailed", ex);
            }
            try
            {
                TestLog.LogInfo("SetElementsRange function iscalled on component 'C'");
                // The helper needs capacity - nrOfElements values, for example 10 - 3 = 7, but
                // data holds only nrOfElements. If it is shorter, the length check throws
                // IndexOutOfRangeException before the component is reached, and the catch below
                // reports TestFailed.
                this.CompSetElementsRange(comp, nrOfElements + 1, capacity, data);
                TestLog.LogInfo("Expected exception did not occur");
                throw new Exception("SetElementsRange of component failed");
            }
            catch (FailException)
            {
                TestLog.LogInfo("Expected Fail exception is thrown - testpassed");
            }
            catch (Exception ex)
            {
                TestLog.LogInfo("Instead of 'E_FAIL' exceptionSome other exception thorwn,so TestFailed");
                throw new Exception("TestFailed", ex);
            }                        
        }

        /// <summary>
        /// This method is used to clean the teardown.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // Only the component and the util are cleared after each test. The other fields keep
            // their values until Init overwrites them.
            comp = null;
            arrayUtil = null;            
        }

        /// <summary>
        /// This method sets the element range of component comp.
        /// </summary>
        /// <param name="cmp">DataObject attribute type</param>
        /// <param name="beginIndex">Start index to set</param>
        /// <param name="endIndex">End index to set</param>
        /// <param name="data">Data string to process</param>
        /// <example>This sample shows how to call the CompSetElementsRange method.
        /// <code>
        /// comp = (IDataAttributeValue) Broker.CreateInstance(compName, context);
        /// Init(testInput);
        /// arrayUtil.SetCompValue(comp, capacity, data);
        /// CompSetElementsRange(comp, 0, nrOfElements - 1, data);
        /// </code>        
        /// </example>
        public void CompSetElementsRange(IDataAttributeValue cmp, int beginIndex, int endIndex, string[] data)
        {
            // nr is the size of the inclusive range, made positive so reversed ranges still give a
            // count. For example, 2..4 gives 3, and 3..0 gives -2, which becomes 2.
            int nr = endIndex - beginIndex + 1;
            if (nr < 0)
            {
                nr = -nr;
            }
            // The check runs before any parsing or component call. The loops below read only the
            // first nr entries of data, whatever beginIndex is.
            if (data.Length < nr)
            {
                TestLog.LogInfo("Inputdata Length is less than the rangebe set");
                throw new IndexOutOfRangeException();
            }
            // The first interface that matches decides the branch. A component matching none of
            // them is left unchanged and no exception is raised.
            if (cmp is IByteArray)
            {
                byte[] values = new byte[nr];
                for (int i = 0; i < nr; i++)
                {
                    // byte.Parse throws FormatException or OverflowException for text that is not
                    // a value from 0 to 255. The numeric branches below behave the same way for
                    // their own types.
                    values[i] = byte.Parse(data[i]);
                }
                ((IByteArray)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IInt16Array)
            {
                short[] values = new short[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = short.Parse(data[i]);
                }
                ((IInt16Array)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IInt32Array)
            {
                int[] values = new int[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = int.Parse(data[i]);
                }
                ((IInt32Array)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IInt64Array)
            {
                long[] values = new long[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = long.Parse(data[i]);
                }
                ((IInt64Array)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IStringArray)
            {
                // String elements are copied without conversion; the ROID branch below does the
                // same.
                string[] values = new string[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = data[i];
                }
                ((IStringArray)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IUInt16Array)
            {
                ushort[] values = new ushort[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = ushort.Parse(data[i]);
                }
                ((IUInt16Array)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IUInt32Array)
            {
                uint[] values = new uint[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = uint.Parse(data[i]);
                }
                ((IUInt32Array)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is ISingleArray)
            {
                float[] values = new float[nr];
                for (int i = 0; i < nr; i++)
                {
                    // float.Parse and double.Parse below use the current culture, so the decimal
                    // separator in the test data must match it.
                    values[i] = float.Parse(data[i]);
                }
                ((ISingleArray)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IDoubleArray)
            {
                double[] values = new double[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = double.Parse(data[i]);
                }
                ((IDoubleArray)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
            else if (cmp is IDataROIDArray)
            {
                string[] values = new string[nr];
                for (int i = 0; i < nr; i++)
                {
                    values[i] = data[i];
                }
                ((IDataROIDArray)cmp).SetElementsRange(beginIndex, endIndex, values);
            }
        }

        /// <summary>
        /// This method gets the element ranges of component 'C'.
        /// </summary>
        /// <param name="cmp">IDataAttributeValue cmp.</param>
        /// <param name="beginIndex">Start index to get.</param>
        /// <param name="endIndex">End index to get.</param>
        /// <param name="exResult">Expected result</param>
        /// <returns>result true or else false.</returns>
        public bool CheckGetElementsRange(IDataAttributeValue cmp, int beginIndex, int endIndex, string[] exResult)
        {
            // result starts as true and is cleared only on a mismatch. An unmatched interface or
            // an empty returned array therefore yields true.
            bool result = true;
            int nr = endIndex - beginIndex + 1;
            if (nr < 0)
            {
                nr = -nr;
            }
            if (cmp is IByteArray)
            {
                byte[] newData = new byte[nr];
                // The preallocated array is replaced by the returned one, so the loop length
                // follows what the component returns, not nr. If it returns more elements than
                // exResult holds, indexing throws IndexOutOfRangeException.
                newData = ((IByteArray)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    // Position i of the returned range is compared with exResult[i] parsed to the
                    // element type, and the loop stops at the first difference.
                    if (newData[i] != byte.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IInt16Array)
            {
                short[] newData = new short[nr];
                newData = ((IInt16Array)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != short.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IInt32Array)
            {
                int[] newData = new int[nr];
                newData = ((IInt32Array)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != int.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IInt64Array)
            {
                long[] newData = new long[nr];
                newData = ((IInt64Array)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != long.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IStringArray)
            {
                string[] newData = new string[nr];
                newData = ((IStringArray)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    // For strings, != compares contents, not references.
                    if (newData[i] != exResult[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IUInt16Array)
            {
                ushort[] newData = new ushort[nr];
                newData = ((IUInt16Array)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != ushort.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IUInt32Array)
            {
                uint[] newData = new uint[nr];
                newData = ((IUInt32Array)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != uint.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is ISingleArray)
            {
                float[] newData = new float[nr];
                newData = ((ISingleArray)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    // The comparison is exact equality against the expected text parsed with the
                    // same method used when writing.
                    if (newData[i] != float.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IDoubleArray)
            {
                double[] newData = new double[nr];
                newData = ((IDoubleArray)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != double.Parse(exResult[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else if (cmp is IDataROIDArray)
            {
                string[] newData = new string[nr];
                newData = ((IDataROIDArray)cmp).GetElementsRange(beginIndex, endIndex);
                for (int i = 0; i < newData.Length; i++)
                {
                    if (newData[i] != exResult[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            // Only true or false reaches the caller; exceptions from the component or from parsing
            // propagate unchanged.
            return result;
        }
        #endregion
    }
}
