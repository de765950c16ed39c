/*
 * Checks that every typed getter of a newly initialized data object reports a missing tag through
 * NotPresentException. Init reads four strings from the test input: a dictionary bundle name, a
 * data object type, and hex group and element parts that it packs into tagZ. Execute builds a
 * dictionary and a data object through the "DICOM" broker and initializes the object with that
 * type and dictionary. It then calls CheckExceptionWhenTagNotPresent, which queries tagZ through
 * twelve getters and fails only after all twelve have been tried. CleanUp drops the data object
 * after each test.
 */
using System;
using System.Text;
using NUnit.Framework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.Util;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Inherits CompSubtest. State flows through the fields: Init fills them from test input,
    /// Execute creates dO, and CheckExceptionWhenTagNotPresent reads tagZ and dO, so Execute must
    /// run before the check.
    /// </summary>
    [TestFixture]
    public class DOIPMSDOReadWriteAccessSetGetTypeTestCase3 : CompSubtest
    {
        /// <summary>
        /// Broker used both to build the dictionary and to create the data object, so both come
        /// from the same "DICOM" context.
        /// </summary>
        private IBroker contextBroker;

        /// <summary>
        /// Bundle name handed to CompTestUtil.CreateDictionary. It also appears in the error
        /// message if dictionary creation fails.
        /// </summary>
        private String dataObjectProperty;
        /// <summary>
        /// Type string passed to IPkgDataObject.Init together with the dictionary.
        /// </summary>
        private String dOType;
        /// <summary>
        /// Packed tag with the group in the high 16 bits. It is cast to uint for every getter call,
        /// so a group of 0x8000 or above makes this int negative but keeps the same bit pattern.
        /// </summary>
        private int tagZ;
        /// <summary>
        /// Set in Execute and read by CheckExceptionWhenTagNotPresent. It stays null until Execute
        /// creates it and is cleared again in CleanUp.
        /// </summary>
        private IDataObject dO;

        /// <summary>
        /// Parses the test input into the fields above. A missing value array throws, and fewer
        /// than four entries throws IndexOutOfRangeException. Execute calls it outside its try, so
        /// these failures are not logged as "Test Failed!!".
        /// </summary>
        public void Init(IDataObject testInput)
        {
            contextBroker = Broker.GetBroker("DICOM");

            // The test parameters arrive as one multi-valued string attribute of the input object,
            // read under this fixed key.
            String[] inputValues = testInput.GetString(0x8001000B);
            if (inputValues == null)
            {
                throw new System.Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(" ", inputValues));

            // Positional layout: 0 is the bundle, 1 is the data object type, 2 is the tag group in
            // hex, 3 is the tag element in hex.
            dataObjectProperty = inputValues[0];
            dOType = inputValues[1];
            // The "0x" prefix is added here, so the input must hold bare hex digits. An entry that
            // already starts with "0x" becomes "0x0x..." and Convert throws FormatException.
            int groupTagZ = Convert.ToInt32("0x" + inputValues[2], 16);
            int elementTagZ = Convert.ToInt32("0x" + inputValues[3], 16);

            // Example: group "0010" and element "0020" parse to 0x10 and 0x20. The group shifted
            // by 16 gives 0x100000, and the masked element is added to it.
            tagZ = (groupTagZ << 16) + (elementTagZ & Constants.MASK_16LSB);
        }

        /// <summary>
        /// Data-driven entry point. The attribute names the two XML files that supply each
        /// testInput object.
        /// </summary>
        [DataObjectTest(TargetXmlFiles=new string[]{@"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",@"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            // Must run first, because every later step reads the fields that Init sets.
            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of DOIPMSDOReadWriteAccessSetGetTypeTestCase3...");
                
                // Declared outside the try so the initialized dictionary can still be used when
                // the object is set up below.
                IDataDictionary dictionary = null;
                try
                {
                    dictionary = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch (InitializationException initException)
                {
                    // Wraps the InitializationException in a plain Exception that carries the
                    // bundle name, keeping the original as the inner exception.
                    String toThrow="Error creating dictionary from bundle "+dataObjectProperty+". Exception: "+initException.Message;
                    TestLog.LogInfo(toThrow);
                    throw new System.Exception(toThrow,initException);
                }

                try
                {
                    // Creates the object by interface name through the broker and casts it to
                    // IDataObject. Only a BrokerObjectCreationException is translated here.
                    dO = (IDataObject)contextBroker.CreateInstance("IDataObject");
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("BrokerObjectCreationException forDataObject object!!");
                    throw new System.Exception("BrokerObjectCreationException!!", e);
                }
                TestLog.LogInfo("DataObject object created");

                // Init lives on the package-level interface, so dO is cast to IPkgDataObject. A
                // failed cast is not a FailException and falls through to the outer catch.
                try
                {
                    ((IPkgDataObject)dO).Init(dOType, dictionary);
                }
                catch (FailException e)
                {
                    TestLog.LogInfo("FailException in init method" + e.Message + "!!");
                    throw new System.Exception(e.Message + "!!", e);
                }

                TestLog.LogInfo("Data Object initialized");

                // The test assumes the freshly initialized object holds no value at tagZ, so every
                // getter should report absence.
                TestLog.LogInfo("Check all get methods for exception when tag 'tagZ' doesn't exist in data object");
                CheckExceptionWhenTagNotPresent();

            }
            catch (System.Exception)
            {
                // Logs the failure once, whichever step threw. The bare throw then rethrows the
                // exception with its original stack trace.
                TestLog.LogInfo("Test Failed!!");
                throw;
            }
        }

        /// <summary>
        /// Each block below follows one pattern. A NotPresentException, or a null return that is
        /// turned into one, sets that getter's flag. A FailException is only logged and leaves the
        /// flag false. Any other exception leaves this method at once and skips the remaining
        /// getters and the summary.
        /// </summary>
        public virtual void CheckExceptionWhenTagNotPresent()
        {
            TestLog.LogInfo("Check getByte method for valid exception");
            // Starts false and becomes true only in the NotPresentException catch, so a getter
            // that returns data also counts as a failure.
            bool boolGetByteExceptionGot = false;
            byte[] bytea = new byte[5];
            try
            {
                // Any value assigned here is never checked for content. Reaching the next line
                // with a non-null array means the tag was unexpectedly present.
                bytea = dO.GetByte((uint)tagZ);
                // A null return is treated the same as a thrown NotPresentException, so either way
                // of reporting absence passes.
                if (bytea == null)
                    throw new NotPresentException();
                int i = bytea.Length;
            }
            catch (FailException)
            {
                // This path does not rethrow. It is recorded only by the flag staying false, and
                // the final check reports it.
                TestLog.LogInfo("Invalid FailException, data objectalready initialised, getByte method!!");
            }
            catch (NotPresentException e)
            {
                // The exception message is added to the log to show which absence report the
                // getter gave.
                TestLog.LogInfo("Valid NotPresentException, tagZ, getByte method," + e.Message);
                boolGetByteExceptionGot = true;
            }

            TestLog.LogInfo("Check getShort method for valid exception");
            bool boolGetShortExceptionGot = false;
            short[] shorta = new short[5];
            try
            {
                shorta = dO.GetInt16((uint)tagZ);
                if (shorta == null)
                    throw new NotPresentException();
                int i = shorta.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getShort method!!");

            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getShort method," + e.Message);
                boolGetShortExceptionGot = true;
            }

            TestLog.LogInfo("Check getUnsignedShort method for valid exception");
            bool boolGetUnsignedShortExceptionGot = false;
            ushort[] ushorta = new ushort[5];
            try
            {
                ushorta = dO.GetUInt16((uint)tagZ);
                if (ushorta == null)
                    throw new NotPresentException();
                int i = ushorta.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getUnsignedShort method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ,getUnsignedShort method," + e.Message);
                boolGetUnsignedShortExceptionGot = true;
            }

            TestLog.LogInfo("Check getLong method for valid exception");
            bool boolGetLongExceptionGot = false;
            int[] longa = new int[5];
            try
            {
                longa = dO.GetInt32((uint)tagZ);
                if (longa == null)
                    throw new NotPresentException();
                int i = longa.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getLong method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getLong method," + e.Message);
                boolGetLongExceptionGot = true;
            }

            TestLog.LogInfo("Check getUnsignedLong method for valid exception");
            bool boolGetUnsignedLongExceptionGot = false;
            uint[] ulonga = new uint[5];
            try
            {
                ulonga = dO.GetUInt32((uint)tagZ);
                if (ulonga == null)
                    throw new NotPresentException();
                int i = ulonga.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getUnsignedLong method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ,getUnsignedLong method," + e.Message);
                boolGetUnsignedLongExceptionGot = true;
            }

            TestLog.LogInfo("Check getHyper method for valid exception");
            bool boolGetHyperExceptionGot = false;
            try
            {
                // The 64-bit getter is checked the same way as the others. Its result is held only
                // inside the try.
                long[] hypera = dO.GetInt64((uint)tagZ);
                if (hypera == null)
                    throw new NotPresentException();
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getHyper method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getHyper method," + e.Message);
                boolGetHyperExceptionGot = true;
            }

            TestLog.LogInfo("Check getFloat method for valid exception");
            bool boolGetFloatExceptionGot = false;
            float[] floata = new float[5];
            try
            {
                floata = dO.GetSingle((uint)tagZ);
                if (floata == null)
                    throw new NotPresentException();
                int i = floata.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getFloat method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getFloat method," + e.Message);
                boolGetFloatExceptionGot = true;
            }


            TestLog.LogInfo("Check getDouble method for valid exception");
            bool boolGetDoubleExceptionGot = false;
            double[] doublea = new double[5];
            try
            {
                doublea = dO.GetDouble((uint)tagZ);
                if (doublea == null)
                    throw new NotPresentException();
                int i = doublea.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getDouble method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getDouble method," + e.Message);
                boolGetDoubleExceptionGot = true;
            }

            TestLog.LogInfo("Check getString method for valid exception");
            bool boolGetStringExceptionGot = false;
            String[] stringa = new String[5];
            try
            {
                stringa = dO.GetString((uint)tagZ);
                if (stringa == null)
                    throw new NotPresentException();
                int i = stringa.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object not yet initialised,getString method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getString method," + e.Message);
                boolGetStringExceptionGot = true;
            }

            TestLog.LogInfo("Check getDataROID method for valid exception");
            bool boolGetDataROIDExceptionGot = false;
            String[] iMRMappingROIDa = new String[5];
            try
            {
                // GetDataROID returns strings, so its result is held in a String array like
                // GetString's.
                iMRMappingROIDa = dO.GetDataROID((uint)tagZ);
                if (iMRMappingROIDa == null)
                    throw new NotPresentException();
                int i = iMRMappingROIDa.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getDataROID method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getDataROID method," + e.Message);
                boolGetDataROIDExceptionGot = true;
            }

            TestLog.LogInfo("Check getDataObject method for valid exception");
            bool boolGetDataObjectExceptionGot = false;
            IDataObject[] dataObjecta = new IDataObject[5];
            try
            {

                dataObjecta = dO.GetDataObject((uint)tagZ);
                if (dataObjecta == null)
                    throw new NotPresentException();
                int i = dataObjecta.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getDataObject method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getDataObject method," + e.Message);
                boolGetDataObjectExceptionGot = true;
            }

            TestLog.LogInfo("Check getBulkData method for valid exception");
            bool boolGetBulkDataExceptionGot = false;
            IBulkData[] bulkDataa = new IBulkData[5];
            try
            {
                bulkDataa = dO.GetBulkData((uint)tagZ);
                if (bulkDataa == null)
                    throw new NotPresentException();
                int i = bulkDataa.Length;
            }
            catch (FailException)
            {
                TestLog.LogInfo("Invalid FailException, data object already initialised,getBulkData method!!");
            }
            catch (NotPresentException e)
            {
                TestLog.LogInfo("Valid NotPresentException, tagZ, getBulkData method," + e.Message);
                boolGetBulkDataExceptionGot = true;
            }

            // Names each getter that did not report absence before the single combined failure
            // below, because that failure does not say which getters failed.
            if (!boolGetByteExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getByte method!!");
            if (!boolGetShortExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getShort method!!");
            if (!boolGetUnsignedShortExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getUnsignedShort method!!");
            if (!boolGetLongExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getLong method!!");
            if (!boolGetUnsignedLongExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getUnsignedLong method!!");
            if (!boolGetHyperExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getHyper method!!");
            if (!boolGetFloatExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getFloat method!!");
            if (!boolGetDoubleExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getDouble method!!");
            if (!boolGetStringExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getString method!!");
            if (!boolGetDataROIDExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getDataROID method!!");
            if (!boolGetDataObjectExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getDataObject method!!");
            if (!boolGetBulkDataExceptionGot)
                TestLog.LogInfo("Valid NotPresentException not got for getBulkData method!!");

            // The non-short-circuit | evaluates all twelve flags. The outcome is the same as with
            // ||: the test throws if any getter did not report absence.
            if (!boolGetByteExceptionGot | !boolGetShortExceptionGot | !boolGetUnsignedShortExceptionGot | !boolGetLongExceptionGot |
                !boolGetUnsignedLongExceptionGot | !boolGetHyperExceptionGot | !boolGetFloatExceptionGot |
                !boolGetDoubleExceptionGot | !boolGetStringExceptionGot | !boolGetDataROIDExceptionGot |
                !boolGetDataObjectExceptionGot | !boolGetBulkDataExceptionGot)
                throw new System.Exception("Valid NotPresentException not got!!");

            // Reached only when all twelve getters reported the tag as absent.
            TestLog.LogInfo("Tag NotPresentException checking passed");
        }

        /// <summary>
        /// NUnit runs this after each test. Only dO is cleared; the other fields are overwritten by
        /// the next Init.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            dO = null;
        }
    }
}
