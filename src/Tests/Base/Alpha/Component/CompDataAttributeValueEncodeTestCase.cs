/*
 * Data-driven NUnit test that checks the bytes a component produces when encoding a single value.
 * Init reads the component name, one value string, the explicit-VR, big-endian and compression
 * flags and a VR name. From these it builds a transfer syntax and a VR index, and it collects
 * every output string as one expected byte, or "Exception" in the first position. Execute creates
 * a fresh component through the DICOM broker, sets its value with SetCompValue and calls Encode by
 * reflection. The row passes when an expected exception occurs, or when the returned bytes match
 * the expected list in length and order.
 */
using System;
using System.Text;
using System.Reflection;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    [TestFixture]
    public class CompDataAttributeValueEncodeTestCase
    {

        /// <summary>
        /// Holds exactly one value string, because capacity is fixed at 1.
        /// </summary>
        private string[] data;
        private int capacity;
        private IDICOMTransferSyntax transferSyntax;
        private int dicomRepresentation;
        /// <summary>
        /// Expected bytes as text, one per element, or "Exception" in the first element when Encode
        /// must fail.
        /// </summary>
        private String[] exResult;
        private IDataAttributeValue comp;
        private String compName;

        String context = "DEFAULT";

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("PrimaryEncodeTestCase");


            String[] testParam = testInput.GetString(0x8001000B);
            if (testParam == null)
            {
                throw new Exception("Test data input param null!!");
            }
            int j = 0;
            // Parameter layout: [0] component name, [1] value, [2] explicit-VR flag, [3]
            // big-endian flag, [4] compression flag, [5] VR name.
            compName = testParam[0];

            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            // There is only 1 component value
            capacity = 1;

            // j starts at 2 because index 1 holds the value, not a count as in the decode test.
            j = 2;
            data = new String[capacity];
            data[0] = testParam[1];

            TestLog.LogInfo("Input data 'd' = " + data[0]);

            // For IString components, escape sequences in the input are converted through
            // CompXXXSubTest before the value is set.
            if (comp is IString)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = CompXXXSubTest.ReplaceEscapeChars(data[i]);
                }
            }
            bool explicitVR = testParam[j++].ToUpper().Equals("TRUE");
            bool bigEndian = testParam[j++].ToUpper().Equals("TRUE");

            int compressFormat = 1;
            String transferSyntaxUID = "JPEG_LOSSY_BASELINE";

            // Only the exact lowercase text "no" selects format 0 with a null UID; any other text
            // keeps format 1 with "JPEG_LOSSY_BASELINE".
            if (testParam[j++].CompareTo("no") == 0)
            {
                compressFormat = 0;
                transferSyntaxUID = null;
            }

            transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
            transferSyntax.Init(explicitVR, bigEndian, compressFormat, transferSyntaxUID);

            String vrName = testParam[j++];

            // Uses the first entry that is a suffix of the VR name; with no match, the index keeps
            // its previous value, which is 0 on a new instance.
            for (int i = 0; i < DicomValueRepresentationStrings.dicomVRStrings.Length; i++)
            {
                if (vrName.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[i]))
                {
                    dicomRepresentation = i;
                    break;
                }
            }

            TestLog.LogInfo(" TransferSyntax 'tx'(UseExplicitVR,UseBigIndian,CompressFormat) = " + explicitVR + "," + bigEndian + "," + compressFormat + " DICOM rep 'dr' = " + dicomRepresentation);

            String[] exOutput = testInput.GetString(0x8001000C);
            if (exOutput == null)
            {
                throw new Exception("Test data output param null!!");
            }
            // Each output string becomes one expected byte, so the number of strings fixes the
            // length Encode must return.
            int n = exOutput.Length;
            exResult = new String[n];
            String str1 = "[";
            for (int i = 0; i < n; i++)
            {
                exResult[i] = exOutput[i];
                str1 += exResult[i];
                if (i != n - 1)
                {
                    str1 += ",";
                }
            }
            str1 += "]";
            TestLog.LogInfo("Expected Results 'r' = " + str1);
        }

        [DataObjectTest(TargetXmlFiles = new string[]{"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", 
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {

            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of the Encode subtest");

                // This local hides the field comp from Init, so the interface test in the byte
                // comparison below uses this DICOM-brokered instance.
                IDataAttributeValue comp = null;
                byte[] result = null;
                TestLog.LogInfo("TransferSyntax object is created");

                comp = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance(compName);

                // Calling 'Encode' method on the properly initialized 'C' with proper init parameters
                TestLog.LogInfo("Checking the 'Encode' with proper initialization");

                // set the data 'd' to the component 'C' through its value setter
                SetCompValue(comp, data[0]);

                TestLog.LogInfo("Inputdata 'd' is set to the component'C'by calling setValue method on component 'C','Init' method is also called in case of array components");


                TestLog.LogInfo("Checking the 'Encode' method");
                Boolean status = false;
                MethodInfo encodeMethodInfo = null;

                try
                {

                    // If Encode throws a FailException while bytes are expected, result keeps this
                    // zero-filled array of the expected length, and the comparison below runs
                    // against those zeros.
                    result = new byte[exResult.Length];
                    TestLog.LogInfo("Encode method is called on comp'C'");
                    // If GetMethod finds no public method named Encode, it returns null and Invoke
                    // throws. The general handler then passes the row only when "Exception" is
                    // expected.
                    encodeMethodInfo = comp.GetType().GetMethod("Encode");
                    // On success, the array Encode returns replaces the preallocated one.
                    result = (byte[])encodeMethodInfo.Invoke(comp, new object[] { null, 0, transferSyntax, dicomRepresentation });
                    String str = "[";
                    for (int i = 0; i < result.Length; i++)
                    {
                        str += result[i];
                        if (i != result.Length - 1)
                        {
                            str += ",";
                        }
                    }
                    str += "]";
                    TestLog.LogInfo("result = " + str);
                }
                catch (FailException)
                {
                    if (exResult[0].CompareTo("Exception") == 0)
                    {
                        status = true;
                    }
                }
                catch (Exception ex)
                {
                    if (exResult[0].CompareTo("Exception") == 0)
                    {
                        TestLog.LogInfo("Expected Exception,TestPassed");
                        status = true;
                    }
                    else
                    {
                        throw new Exception("TestFailed", ex);
                    }
                }

                // If the lengths differ, status stays false and the row fails without any byte
                // being compared.
                if (!status && result.Length == exResult.Length)
                {
                    // Uses the same decimal-or-hex rule as the decode test. For a non-string VR,
                    // ["0A","FF"] become 10 and 255; for IS, ["49","50"] are read as 49 and 50.
                    if (dicomRepresentation == (int)DicomValueRepresentation.IS || comp is IInt64 || dicomRepresentation == (int)DicomValueRepresentation.DS || comp is IString || dicomRepresentation == (int)DicomValueRepresentation.UI)
                    {
                        // Status ends true only if every position matches. The first mismatch sets
                        // it false and stops the loop, and an empty result leaves it false.
                        for (int i = 0; i < result.Length; i++)
                        {
                            Byte num = Byte.Parse(exResult[i]);
                            if (num == result[i])
                            {
                                status = true;
                            }
                            else
                            {
                                status = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < result.Length; i++)
                        {
                            String hexString = "0x" + exResult[i];
                            Byte num = Convert.ToByte(hexString, 16);
                            if (num == result[i])
                            {
                                status = true;
                            }
                            else
                            {
                                status = false;
                                break;
                            }
                        }
                    }
                }

                if (status)
                {
                    TestLog.LogInfo("Test Passed");
                }
                else
                {
                    throw new Exception("Test Failed!!");
                }
                TestLog.LogInfo("Test Passed");
            }

            catch (Exception ex)
            {
                TestLog.LogError(ex.Message);
                throw new Exception("Test Failed!!", ex);
            }
        }

        /// <summary>
        /// Only data and exResult are cleared; the other fields are overwritten by the next Init.
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            data = null;
            exResult = null;
        }

        /// <summary>
        /// Parses the text into the component's value type and assigns it to Value, using the first
        /// interface that matches. A null value does nothing, so the component keeps its default. A
        /// type outside the eight handled throws "Invalid Component Type". Parse failures also
        /// throw, and Execute's outer handler turns either case into a failed row.
        /// </summary>
        public void SetCompValue(IDataAttributeValue cmp, String data)
        {
            if (data != null)
            {
                if (cmp is IInt16)
                {
                    Int16 value = Int16.Parse(data);
                    ((IInt16)cmp).Value = value;
                    return;
                }
                else if (cmp is IInt32)
                {
                    Int32 value = Int32.Parse(data);
                    ((IInt32)cmp).Value = value;
                    return;

                }
                else if (cmp is IInt64)
                {
                    Int64 value = Int64.Parse(data);
                    ((IInt64)cmp).Value = value;
                    return;

                }
                else if (cmp is IString)
                {
                    String value = data;
                    ((IString)cmp).Value = value;
                    return;

                }
                else if (cmp is IUInt16)
                {
                    UInt16 value = UInt16.Parse(data);
                    ((IUInt16)cmp).Value = value;
                    return;
                }
                else if (cmp is IUInt32)
                {
                    UInt32 value = UInt32.Parse(data);
                    ((IUInt32)cmp).Value = value;
                    return;
                }
                else if (cmp is IDouble)
                {
                    Double value = Double.Parse(data);
                    ((IDouble)cmp).Value = value;
                    return;
                }
                else if (cmp is ISingle)
                {
                    Single value = Single.Parse(data);
                    ((ISingle)cmp).Value = value;
                    return;
                }
                else
                {
                    throw new Exception("Invalid Component Type");
                }
            }
        }
    }
}
