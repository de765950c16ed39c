/*
 * Checks that a hierarchical data object obtained from the "DICOM" broker, used before any
 * initialisation, answers every typed set and get call with FailException. Init reads 24 hex
 * strings from tag 0x8001000B of the test input and packs each group/element pair into one of
 * twelve tag fields. Execute must call Init first, because every later call addresses the object
 * through those fields. Execute then tries twelve setters and twelve getters, each in its own try
 * block, and records in a local flag whether FailException arrived. Only after all 24 attempts
 * does it log each missing exception and throw one failure, so a run that reaches the end reports
 * every method that did not fail as required.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using NUnit.Framework;
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{


    /// <summary>
    /// NUnit fixture whose data-driven entry point is Execute. The fields hold state that Init
    /// fills from the current input and Execute reads, so an instance is not ready for the probes
    /// until Init has run.
    /// </summary>
    [TestFixture()]
    public class HDOIPMSDOReadWriteAccessSetGetTypeTestCase1 : CompSubtest
    {
        /// <summary>
        /// Reassigned on every Init call and read by Execute only to create the object under test.
        /// </summary>
        private IBroker contextBroker;//Required to hold the broker object reference
        /// <summary>
        /// Packed 32-bit tags with the group in the upper 16 bits and the element below, one per
        /// value type probed. The setter and getter for the same type use the same tag. They stay 0
        /// until Init assigns them.
        /// </summary>
        private int tagMByte, tagMShort, tagMUShort, tagMLong, tagMULong, tagMHyper, tagMFloat, tagMDouble;
        private int tagMString, tagMDataROID, tagMDataObject, tagMBulkData;
        /// <summary>
        /// Resolves the broker and turns the input string list into tags. Pairs are read in a fixed
        /// order: indexes 0/1 byte, 2/3 short, 4/5 unsigned short, 6/7 long, 8/9 unsigned long,
        /// 10/11 hyper, 12/13 float, 14/15 double, 16/17 string, 18/19 data ROID, 20/21 data
        /// object, 22/23 bulk data. An array shorter than 24 entries throws
        /// IndexOutOfRangeException partway, which leaves the later tags at their earlier values.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            //Get the broker into the testcase context for use by all testcase methods
            contextBroker = Broker.GetBroker("DICOM");

            // All tag pairs arrive as one string array under this single tag. Each entry must be
            // bare hex digits, because "0x" is prepended below and a doubled prefix makes
            // Convert.ToInt32 throw FormatException.
            String[] tagArr = testInput.GetString(0x8001000B); //Tag 8001,000B
            // A missing value is logged and raised as a plain Exception. An empty array passes
            // this check and then fails at tagArr[0] instead.
            if (tagArr == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", tagArr));
            // Convert.ToInt32 with base 16 accepts the "0x" prefix, so "0x" + "0010" parses to 16.
            // The group and element locals are reused for every pair below.
            int group = System.Convert.ToInt32("0x" + tagArr[0], 16);
            int element = System.Convert.ToInt32("0x" + tagArr[1], 16);
            // Packs group and element. For example, group 0x0010 shifted gives 0x00100000, and the
            // masked element is ORed into the low half. A group of 0x8000 or above sets the sign
            // bit, so the int is negative. The (uint) casts in Execute turn it back into the same
            // bit pattern in the default unchecked context.
            tagMByte = ((group << 16) | (element & Constants.MASK_16LSB));

            group = System.Convert.ToInt32("0x" + tagArr[2], 16);
            element = System.Convert.ToInt32("0x" + tagArr[3], 16);
            tagMShort = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[4], 16);
            element = System.Convert.ToInt32("0x" + tagArr[5], 16);
            tagMUShort = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[6], 16);
            element = System.Convert.ToInt32("0x" + tagArr[7], 16);
            tagMLong = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[8], 16);
            element = System.Convert.ToInt32("0x" + tagArr[9], 16);
            tagMULong = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[10], 16);
            element = System.Convert.ToInt32("0x" + tagArr[11], 16);
            tagMHyper = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[12], 16);
            element = System.Convert.ToInt32("0x" + tagArr[13], 16);
            tagMFloat = (group << 16) | (element & Constants.MASK_16LSB);
            group = System.Convert.ToInt32("0x" + tagArr[14], 16);
            element = System.Convert.ToInt32("0x" + tagArr[15], 16);
            tagMDouble = (group << 16) | (element & Constants.MASK_16LSB);
            group = System.Convert.ToInt32("0x" + tagArr[16], 16);
            element = System.Convert.ToInt32("0x" + tagArr[17], 16);
            tagMString = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[18], 16);
            element = System.Convert.ToInt32("0x" + tagArr[19], 16);
            tagMDataROID = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[20], 16);
            element = System.Convert.ToInt32("0x" + tagArr[21], 16);
            tagMDataObject = ((group << 16) | (element & Constants.MASK_16LSB));
            group = System.Convert.ToInt32("0x" + tagArr[22], 16);
            element = System.Convert.ToInt32("0x" + tagArr[23], 16);
            // Last pair read; any entries after index 23 are ignored.
            tagMBulkData = ((group << 16) | (element & Constants.MASK_16LSB));
        }
        //This is the entry point for the testcase class during the test run
        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
                                                       @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml",
                                                        
                                                        })]
        public void Execute(IDataObject testInput)
        {
            // Init runs outside the try below, so a parsing or lookup failure in it propagates
            // without the "Test Failed!!" log.
            Init(testInput);
            // Everything from here is wrapped, so any exception, including the final verdict, is
            // logged as a failure and rethrown.
            try
            {
                TestLog.LogInfo("Starting execution of HDOIPMSDOReadWriteAccessSetGetTypeTestCase1...");

                //Its important to try and get all required objects as early in the testcase as possible
                IHierarchicalDataObject hdo;
                // The object is requested by interface name and then cast. A
                // BrokerObjectCreationException is rewrapped below. Any other exception, such as
                // InvalidCastException if the instance does not implement IHierarchicalDataObject,
                // goes straight to the outer catch.
                try
                {
                    hdo = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch (BrokerObjectCreationException ex)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for HDO object!!");
                    // The inner exception keeps the broker's details. This throw is caught by the
                    // outer catch, logged as a failure and rethrown.
                    throw new Exception("BrokerObjectCreationException!!", ex);
                }
                TestLog.LogInfo("HDO created");

                // No initialisation call is made on hdo before these probes. Each probe passes
                // only when FailException is thrown, so a call that succeeds leaves its flag
                // false.
                TestLog.LogInfo("Check usage of all set and get methods for valid exception before initialization of HDO");
                //SET methods
                TestLog.LogInfo("Check setByte method for exception");
                // Flag pattern used by all 24 probes: the flag becomes true only inside the
                // FailException catch. Any other exception type is not caught here and ends the
                // whole test through the outer catch, which skips the remaining probes.
                bool fE_SetByte = false;
                byte[] b = new byte[] {(0x61)};
                try
                {
                    // The stored int tag is cast to uint for the call. The two integer arguments
                    // and the one-element array are arbitrary, since only the exception is
                    // examined.
                    hdo.SetByte(((uint)tagMByte),0, 12,b);
                }
                catch (FailException ex)
                {
                    // The caught message is appended so the log shows what the object reported.
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setByte method " +ex.Message);
                    fE_SetByte = true;
                }
               
                TestLog.LogInfo("Check setShort method for exception");
                bool fE_SetShort = false;
                short[] s = new short[]{ 0x01 };
                try
                {
                    hdo.SetInt16(((uint)tagMShort), (1), 18, s);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setShort method " + ex.Message);
                    fE_SetShort = true;
                }
               
                TestLog.LogInfo("Check setUnsignedShort method for exception");
                // The array contents are never examined, so default zeros serve as well as set
                // values.
                ushort[] us = new ushort[1];
                bool fE_SetUnsignedShort = false;
                try
                {
                    hdo.SetUInt16(((uint)tagMUShort), (3), 24, us);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setUnsignedShort method " + ex.Message);
                    fE_SetUnsignedShort = true;
                }
               
                TestLog.LogInfo("Check setLong method for exception");
                bool fE_SetLong = false;
                int[] l = new int[]{(0x01) };
                try
                {
                    hdo.SetInt32(((uint)tagMLong),5, 16, l);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setLong method " + ex.Message);
                    fE_SetLong = true;
                }
               
                TestLog.LogInfo("Check setUnsignedLong method for exception");
                uint[] ul = new uint[1];
                bool fE_SetUnsignedLong = false;
                try
                {
                    hdo.SetUInt32(((uint)tagMULong),7, 22, ul);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setUnsignedLong method " + ex.Message);
                    fE_SetUnsignedLong = true;
                }
               
                TestLog.LogInfo("Check setHyper method for exception");
                bool fE_SetHyper = false;
                long[] h = new long[]{ 0x01 };
                try
                {
                    hdo.SetInt64(((uint)tagMHyper),9,5,h);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setHyper method " + ex.Message);
                    fE_SetHyper = true;
                }
                
                TestLog.LogInfo("Check setFloat method for exception");
                float[] fl = new float[]{ 1.1f };
                bool fE_SetFloat = false;
                try
                {
                    hdo.SetSingle(((uint)tagMFloat),11,7, fl);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setFloat method " + ex.Message);
                    fE_SetFloat = true;
                }
                
                TestLog.LogInfo("Check setDouble method for exception");
                double[] d = new double[]{ 1.1 };
                bool fE_SetDouble = false;
                try
                {
                    hdo.SetDouble(((uint)tagMDouble), 13, 8, d);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setDouble method " + ex.Message);
                    fE_SetDouble = true;
                }
                
                TestLog.LogInfo("Check setString method for exception");
                String[] str = new String[]{"psc", };
                bool fE_SetString = false;
                try
                {
                    hdo.SetString(((uint)tagMString), 15,3,str);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setString method " + ex.Message);
                    fE_SetString = true;
                }
               
                TestLog.LogInfo("Check setDataROID method for exception");
                // Five null references are passed as they are. The test only looks at whether
                // FailException is thrown, not at what the call did with the elements.
                String[] d_ROID = new String[5];
                bool fE_SetDataROID = false;
                try
                {
                    hdo.SetDataROID(((uint)tagMDataROID), 17, 21, d_ROID);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setDataROID method " + ex.Message);
                    fE_SetDataROID = true;
                }
                
                TestLog.LogInfo("Check setDataObject method for exception");
                // Same as above: five null entries, with only the thrown exception checked.
                IDataObject[] dataObj = new IDataObject[5];
                bool fE_SetDataObject = false;
                try
                {
                    hdo.SetDataObject(((uint)tagMDataObject), 20, 17, dataObj);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setDataObject method " + ex.Message);
                    fE_SetDataObject = true;
                }
               
                TestLog.LogInfo("Check setBulkData method for exception");
                IBulkData [] bulkObj = new IBulkData[5];
               
                bool fE_SetBulkData = false;
                try
                {
                    hdo.SetBulkData(((uint)tagMBulkData), 21, 13, bulkObj);
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, setBulkData method " + ex.Message);
                    fE_SetBulkData = true;
                }
                // GET methods
                TestLog.LogInfo("Check getByte method for exception");
                // The getter probes use the same flag pattern, plus a second catch.
                // NotPresentException is logged as the wrong exception and leaves the flag false,
                // so the final check still fails.
                bool fE_GetByte= false;
                // The preallocated array is replaced by the getter's return value, so its length
                // of 5 plays no part.
                byte [] gb = new byte[5];
                try 
                {
                    gb = hdo.GetByte(((uint)tagMByte));
                    // Only the byte getter turns a null result into NotPresentException, which the
                    // catch below logs as invalid. That counts as a missing FailException.
                    if(gb == null)
                       throw new NotPresentException();
                    int len = gb.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getByte method");
                    fE_GetByte= true;
                }
                catch (NotPresentException ex)
                {
                    // Nothing is rethrown here. The probe moves on, and the false flag is handled
                    // in the checks at the end.
                    TestLog.LogInfo("Invalid NotPresentException, tagMByte, getByte method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getShort method for exception");
                bool fE_GetShort= false;
                short [] gs = new short[5];
                try 
                {
                    gs = hdo.GetInt16(((uint)tagMShort));
                    // Unlike the byte probe, a null return is not converted here. Reading Length
                    // throws NullReferenceException, which neither catch handles, so it reaches
                    // the outer catch and ends the test. The same holds for every getter probe
                    // below.
                    int len = gs.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getShort method");
                    fE_GetShort= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMShort, getShort method, "+ ex.Message+ "!!");
                }
                TestLog.LogInfo("Check getUnsignedShort method for exception");
                bool fE_GetUnsignedShort= false;
                ushort [] guns = new ushort[5];
                try 
                {
                    guns = hdo.GetUInt16(((uint)tagMUShort));
                    int len = guns.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getUnsignedShort method");
                    fE_GetUnsignedShort= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMUShort, getUnsignedShort method, "+ex.Message + "!!" );
                }
                TestLog.LogInfo("Check getLong method for exception");
                bool fE_GetLong= false;
                int [] gl = new int[5];
                try 
                {
                    gl = hdo.GetInt32(((uint)tagMLong));
                    int len = gl.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getLong method");
                    fE_GetLong= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMLong, getLong method, " + ex.Message + "!!");
                }
                TestLog.LogInfo("Check getUnsignedLong method for exception");
                bool fE_GetUnsignedLong= false;
                uint [] gul = new uint[5];
                try 
                {
                    gul = hdo.GetUInt32(((uint)tagMULong));
                    int len = gul.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getUnsignedLong method");
                    fE_GetUnsignedLong= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMULong, getUnsignedLong method, "+ ex.Message + "!!");
                }

                TestLog.LogInfo("Check getHyper method for exception");
                bool fE_GetHyper= false;
                long [] gh = new long[5];
                try 
                {
                    gh = hdo.GetInt64(((uint)tagMHyper));
                    int len = gh.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getHyper method");
                    fE_GetHyper= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMHyper, getHyper method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getFloat method for exception");
                bool fE_GetFloat= false;
                float [] gf = new float[5];
                try 
                {
                    gf = hdo.GetSingle(((uint)tagMFloat));
                    int len = gf.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getFloat method");
                    fE_GetFloat= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMFloat, getFloat method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getDouble method for exception");
                bool fE_GetDouble= false;
                double [] gd = new double[5];
                try 
                {
                    gd = hdo.GetDouble(((uint)tagMDouble));
                    int len = gd.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getDouble method");
                    fE_GetDouble= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDouble, getDouble method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getString method for exception");
                bool fE_GetString= false;
                String [] gst = new String[5];
                try 
                {
                    gst = hdo.GetString(((uint)tagMString));
                    int len = gst.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getString method");
                    fE_GetString= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMString, getString method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getDataROID method for exception");
                bool fE_GetDataROID= false;
                String [] gd_ROID = new String[5];
                try 
                {
                    gd_ROID = hdo.GetDataROID(((uint)tagMDataROID));
                    int len = gd_ROID.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getDataROID method");
                    fE_GetDataROID= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDataROID, getDataROID method, "+ ex.Message + "!!");
                }
                TestLog.LogInfo("Check getDataObject method for exception");
                bool fE_GetDataObject= false;
                IDataObject[] gdataObj = new IDataObject[5];
                try 
                {
                    // As with the other array getters after byte, a null result surfaces as
                    // NullReferenceException in the outer catch rather than as
                    // NotPresentException.
                    gdataObj = hdo.GetDataObject(((uint)tagMDataObject));
                    int len = gdataObj.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getDataObject method");
                    fE_GetDataObject= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMDataObject, getDataObject method, "+ ex.Message + "!!");
                }

                TestLog.LogInfo("Check getBulkData method for exception");
                bool fE_GetBulkData= false;
                IBulkData[] gbulkObj = new IBulkData[5];
                try 
                {
                    // Last probe; after it, all 24 flags are settled and nothing more is called on
                    // hdo.
                    gbulkObj = hdo.GetBulkData(((uint)tagMBulkData));
                    int len = gbulkObj.Length;
                }
                catch (FailException ex)
                {
                    TestLog.LogInfo("Valid FailException, HDO not yet initialised, getBulkData method");
                    fE_GetBulkData= true;
                }
                catch (NotPresentException ex)
                {
                    TestLog.LogInfo("Invalid NotPresentException, tagMBulkData, getBulkData method, "+ ex.Message + "!!");
                }
                
                // Each missing exception is logged separately before the combined check, so the
                // log names every method that did not throw FailException, not just the first.
                if(!fE_SetByte)
                    TestLog.LogInfo("Valid FailException not got for setByte method!!");
                if(!fE_SetShort)
                    TestLog.LogInfo("Valid FailException not got for setShort method!!");
                if(!fE_SetUnsignedShort)
                    TestLog.LogInfo("Valid FailException not got for setUnsignedShort method!!");
                if(!fE_SetLong)
                    TestLog.LogInfo("Valid FailException not got for setLong method!!");
                if(!fE_SetUnsignedLong)
                    TestLog.LogInfo("Valid FailException not got for setUnsignedLong method!!");
                if(!fE_SetHyper)
                    TestLog.LogInfo("Valid FailException not got for setHyper method!!");
                if(!fE_SetFloat)
                    TestLog.LogInfo("Valid FailException not got for setFloat method!!");
                if(!fE_SetDouble)
                    TestLog.LogInfo("Valid FailException not got for setDouble method!!");
                if(!fE_SetString)
                    TestLog.LogInfo("Valid FailException not got for setString method!!");
                if(!fE_SetDataROID)
                    TestLog.LogInfo("Valid FailException not got for setDataROID method!!");
                if(!fE_SetDataObject)
                    TestLog.LogInfo("Valid FailException not got for setDataObject method!!");
                if(!fE_SetBulkData)
                    TestLog.LogInfo("Valid FailException not got for setBulkData method!!");
                if(!fE_GetByte)
                    TestLog.LogInfo("Valid FailException not got for getByte method!!");
                if(!fE_GetShort)
                    TestLog.LogInfo("Valid FailException not got for getShort method!!");
                if(!fE_GetUnsignedShort)
                    TestLog.LogInfo("Valid FailException not got for getUnsignedShort method!!");
                if(!fE_GetLong)
                    TestLog.LogInfo("Valid FailException not got for getLong method!!");
                if(!fE_GetUnsignedLong)
                    TestLog.LogInfo("Valid FailException not got for getUnsignedLong method!!");
                if(!fE_GetHyper)
                    TestLog.LogInfo("Valid FailException not got for getHyper method!!");
                if(!fE_GetFloat)
                    TestLog.LogInfo("Valid FailException not got for getFloat method!!");
                if(!fE_GetDouble)
                    TestLog.LogInfo("Valid FailException not got for getDouble method!!");
                if(!fE_GetString)
                    TestLog.LogInfo("Valid FailException not got for getString method!!");
                if(!fE_GetDataROID)
                    TestLog.LogInfo("Valid FailException not got for getDataROID method!!");
                if(!fE_GetDataObject)
                    TestLog.LogInfo("Valid FailException not got for getDataObject method!!");
                if(!fE_GetBulkData)
                    TestLog.LogInfo("Valid FailException not got for getBulkData method!!");
               // Fails the test if any of the 24 flags is still false. With all flags true, the
               // try block ends normally and Execute returns without an exception.
               if(!fE_SetByte || !fE_SetShort || !fE_SetUnsignedShort || !fE_SetLong  || !fE_SetUnsignedLong  || !fE_SetHyper ||
                    !fE_SetFloat || !fE_SetDouble || !fE_SetString   || !fE_SetDataROID || !fE_SetDataObject || !fE_SetBulkData    ||
                    !fE_GetByte  || !fE_GetShort  || !fE_GetUnsignedShort || !fE_GetLong  || !fE_GetUnsignedLong  || !fE_GetHyper ||
		    !fE_GetFloat || !fE_GetDouble || !fE_GetString || !fE_GetDataROID || !fE_GetDataObject || !fE_GetBulkData)
                   throw new Exception("Valid FailException not got!!");
            }
            catch (Exception ex)
            {
                // Catches the verdict exception, wrapped creation failures and any unexpected
                // exception alike. The logged message does not say which one occurred.
                TestLog.LogError("Test Failed!!");
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the test framework still sees the failure and its cause.
                throw;
            }
        }
    }
}
