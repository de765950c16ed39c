// Replacement of the EvvaVex library under test: encodes values into DICOM value fields and decodes them back
// (PS3.5: binary VRs in the transfer syntax's byte order, text VRs with '\' between values in the transfer
// syntax's character sets, even lengths, sequences of items with defined lengths).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Zentevik.EvvaVex.Private.Base.DataAccess.DataObjects;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.DataAccess.Values
{
    internal static class DicomValueCodec
    {
        /// <summary>The element types that each binary VR holds.</summary>
        private static readonly Dictionary<string, Type[]> binaryVRs = new Dictionary<string, Type[]>
        {
            { "SS", new[] { typeof(short) } }, { "US", new[] { typeof(ushort) } },
            { "SL", new[] { typeof(int) } }, { "UL", new[] { typeof(uint) } },
            { "FL", new[] { typeof(float) } }, { "FD", new[] { typeof(double) } },
            { "OB", new[] { typeof(byte) } }, { "UN", new[] { typeof(byte) } },
            { "OW", new[] { typeof(short), typeof(ushort) } }, { "OF", new[] { typeof(float) } },
            { "OL", new[] { typeof(int), typeof(uint) } },
        };

        private static readonly string[] textVRs = { "AE", "AS", "CS", "DA", "DS", "DT", "IS", "LO", "LT", "PN", "SH", "ST", "TM", "UI", "UT" };
        private static readonly Type[] integers = { typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long) };
        private static readonly string[] characterSetVRs = { "SH", "LO", "ST", "LT", "PN", "UT" };
        private static readonly string[] longLengthVRs = { "OB", "OW", "OF", "OL", "SQ", "UT", "UN" };
        private static readonly Encoding defaultRepertoire = Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);

        /// <summary>The value field of the elements in that VR, after offset leading zero bytes.</summary>
        public static byte[] Encode(Array elements, int offset, IDICOMTransferSyntax syntax, int dicomVR, IDataDictionary dictionary)
        {
            byte[] field = Field(elements, syntax, dicomVR, dictionary);
            byte[] result = new byte[offset + field.Length];
            field.CopyTo(result, offset);
            return result;
        }

        /// <summary>The elements of type elementType in the value field that starts at data[offset]; the text of a single
        /// string value is kept whole.</summary>
        public static Array Decode(byte[] data, int offset, IDICOMTransferSyntax syntax, int dicomVR, Type elementType, bool single)
        {
            string vr = VRName(dicomVR);
            byte[] field = data.Skip(offset).ToArray();
            Type[] binaryTypes;
            if (binaryVRs.TryGetValue(vr, out binaryTypes) && binaryTypes.Contains(elementType))
            {
                int size = ElementSize(elementType);
                if (field.Length % size != 0)
                    throw new FailException(field.Length + " bytes are no whole number of " + vr + " values");
                Array elements = Array.CreateInstance(elementType, field.Length / size);
                for (int i = 0; i < elements.Length; i++)
                    elements.SetValue(Read(field.AsSpan(i * size, size), elementType, BigEndian(syntax)), i);
                return elements;
            }
            if (TextFits(vr, elementType))
            {
                IDICOMUnicodeCodec unicode = UnicodeCodec(vr, elementType, syntax);
                string text = (unicode != null ? unicode.Decode(field, vr == "PN") : DefaultRepertoire(vr, ascii => ascii.GetString(field))).TrimEnd(' ', '\0');
                string[] values = single && elementType == typeof(string) ? new[] { text }
                    : text.Length == 0 ? new string[0] : text.Split('\\').Select(v => elementType == typeof(string) ? v : v.Trim()).ToArray();
                Array elements = Array.CreateInstance(elementType, values.Length);
                try
                {
                    for (int i = 0; i < elements.Length; i++)
                        elements.SetValue(elementType == typeof(string) ? values[i] : Convert.ChangeType(values[i], elementType, CultureInfo.InvariantCulture), i);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    throw new FailException("'" + text + "' is no " + vr + " value of type " + elementType.Name, ex);
                }
                return elements;
            }
            throw new FailException(vr + " cannot be decoded into " + elementType.Name);
        }

        private static byte[] Field(Array elements, IDICOMTransferSyntax syntax, int dicomVR, IDataDictionary dictionary)
        {
            string vr = VRName(dicomVR);
            Type elementType = elements.GetType().GetElementType();
            Type[] binaryTypes;
            if (vr == "SQ" && elementType == typeof(IDataObject))
                return Sequence(elements.Cast<IDataObject>(), syntax, dictionary);
            if (binaryVRs.TryGetValue(vr, out binaryTypes) && binaryTypes.Contains(elementType))
            {
                int size = ElementSize(elementType);
                byte[] field = new byte[elements.Length * size + (elements.Length * size) % 2];
                for (int i = 0; i < elements.Length; i++)
                    Write(field.AsSpan(i * size, size), elements.GetValue(i), BigEndian(syntax));
                return field;
            }
            if (TextFits(vr, elementType))
            {
                string text = string.Join("\\", elements.Cast<object>().Select(e => Convert.ToString(e, CultureInfo.InvariantCulture)));
                IDICOMUnicodeCodec unicode = UnicodeCodec(vr, elementType, syntax);
                byte[] bytes = unicode != null ? unicode.Encode(text, vr == "PN") : DefaultRepertoire(vr, ascii => ascii.GetBytes(text));
                return bytes.Length % 2 == 0 ? bytes : bytes.Concat(new[] { vr == "UI" ? (byte)0 : (byte)' ' }).ToArray();
            }
            throw new FailException(elementType.Name + " values cannot be encoded as " + vr);
        }

        /// <summary>Each data object as an item (FFFE,E000) of defined length holding its elements in tag order.</summary>
        private static byte[] Sequence(IEnumerable<IDataObject> items, IDICOMTransferSyntax syntax, IDataDictionary dictionary)
        {
            MemoryStream sequence = new MemoryStream();
            foreach (IDataObject item in items)
            {
                MemoryStream content = new MemoryStream();
                foreach (uint tag in item.AttributeTags)
                {
                    IDataAttribute attribute = item.GetAttribute(tag);
                    int dicomVR = attribute.DICOMRepresentation;
                    IDataAttributeDefinition definition = dictionary == null ? null : dictionary.get_AttributeDefinition(tag);
                    if ((dicomVR < 0 || dicomVR >= DicomValueRepresentationStrings.dicomVRStrings.Length) && definition != null)
                        dicomVR = definition.DICOMRepresentation;
                    object value = ((DataAttribute)attribute).Stored;
                    byte[] field = value == null ? new byte[0] : Field(Elements(value), syntax, dicomVR, dictionary);
                    WriteTag(content, tag, BigEndian(syntax));
                    string vr = VRName(dicomVR);
                    if (syntax.UseExplicitVR || syntax.CompressFormat != 0)
                    {
                        content.Write(Encoding.ASCII.GetBytes(vr));
                        if (longLengthVRs.Contains(vr))
                            content.Write(new byte[2]);
                        else
                        {
                            WriteNumber(content, (ushort)field.Length, BigEndian(syntax));
                            content.Write(field);
                            continue;
                        }
                    }
                    WriteNumber(content, (uint)field.Length, BigEndian(syntax));
                    content.Write(field);
                }
                WriteTag(sequence, 0xFFFEE000, BigEndian(syntax));
                WriteNumber(sequence, (uint)content.Length, BigEndian(syntax));
                content.WriteTo(sequence);
            }
            return sequence.ToArray();
        }

        /// <summary>The elements of a value: a value object's, or a typed array as it is.</summary>
        public static Array Elements(object value)
        {
            if (value is IValueElements)
                return ((IValueElements)value).Elements();
            if (value is IDataObject)
                return new[] { (IDataObject)value };
            return (Array)value;
        }

        /// <summary>The transfer syntax's codec for the text of the VRs in the specific character sets, else null (ASCII).</summary>
        private static IDICOMUnicodeCodec UnicodeCodec(string vr, Type elementType, IDICOMTransferSyntax syntax)
        {
            return elementType == typeof(string) && characterSetVRs.Contains(vr) ? syntax.DICOMUnicodeCodec : null;
        }

        /// <summary>Converts the text of a VR that takes the default repertoire (ISO-IR 6) only: any other character or byte fails.</summary>
        private static T DefaultRepertoire<T>(string vr, Func<Encoding, T> convert)
        {
            try
            {
                return convert(defaultRepertoire);
            }
            catch (Exception ex) when (ex is EncoderFallbackException || ex is DecoderFallbackException)
            {
                throw new FailException(vr + " values take only the default character repertoire (ISO-IR 6)", ex);
            }
        }

        /// <summary>Compressed transfer syntaxes are all explicit VR little endian.</summary>
        private static bool BigEndian(IDICOMTransferSyntax syntax)
        {
            return syntax.UseBigEndian && syntax.CompressFormat == 0;
        }

        private static bool TextFits(string vr, Type elementType)
        {
            return textVRs.Contains(vr) && (elementType == typeof(string)
                || ((vr == "IS" || vr == "DS") && integers.Contains(elementType))
                || (vr == "DS" && (elementType == typeof(float) || elementType == typeof(double))));
        }

        private static string VRName(int dicomVR)
        {
            if (dicomVR < 0 || dicomVR >= DicomValueRepresentationStrings.dicomVRStrings.Length)
                throw new FailException("No DICOM VR number " + dicomVR);
            return DicomValueRepresentationStrings.dicomVRStrings[dicomVR];
        }

        private static int ElementSize(Type type)
        {
            return type == typeof(byte) ? 1 : type == typeof(short) || type == typeof(ushort) ? 2 : type == typeof(double) ? 8 : 4;
        }

        private static void WriteTag(MemoryStream stream, uint tag, bool bigEndian)
        {
            WriteNumber(stream, (ushort)(tag >> 16), bigEndian);
            WriteNumber(stream, (ushort)tag, bigEndian);
        }

        private static void WriteNumber(MemoryStream stream, object number, bool bigEndian)
        {
            byte[] bytes = new byte[ElementSize(number.GetType())];
            Write(bytes, number, bigEndian);
            stream.Write(bytes);
        }

        private static void Write(Span<byte> to, object value, bool bigEndian)
        {
            switch (value)
            {
                case byte b: to[0] = b; break;
                case short s: if (bigEndian) BinaryPrimitives.WriteInt16BigEndian(to, s); else BinaryPrimitives.WriteInt16LittleEndian(to, s); break;
                case ushort u: if (bigEndian) BinaryPrimitives.WriteUInt16BigEndian(to, u); else BinaryPrimitives.WriteUInt16LittleEndian(to, u); break;
                case int i: if (bigEndian) BinaryPrimitives.WriteInt32BigEndian(to, i); else BinaryPrimitives.WriteInt32LittleEndian(to, i); break;
                case uint u: if (bigEndian) BinaryPrimitives.WriteUInt32BigEndian(to, u); else BinaryPrimitives.WriteUInt32LittleEndian(to, u); break;
                case float f: if (bigEndian) BinaryPrimitives.WriteSingleBigEndian(to, f); else BinaryPrimitives.WriteSingleLittleEndian(to, f); break;
                case double d: if (bigEndian) BinaryPrimitives.WriteDoubleBigEndian(to, d); else BinaryPrimitives.WriteDoubleLittleEndian(to, d); break;
            }
        }

        private static object Read(ReadOnlySpan<byte> from, Type type, bool bigEndian)
        {
            if (type == typeof(byte)) return from[0];
            if (type == typeof(short)) return bigEndian ? BinaryPrimitives.ReadInt16BigEndian(from) : BinaryPrimitives.ReadInt16LittleEndian(from);
            if (type == typeof(ushort)) return bigEndian ? BinaryPrimitives.ReadUInt16BigEndian(from) : BinaryPrimitives.ReadUInt16LittleEndian(from);
            if (type == typeof(int)) return bigEndian ? BinaryPrimitives.ReadInt32BigEndian(from) : BinaryPrimitives.ReadInt32LittleEndian(from);
            if (type == typeof(uint)) return bigEndian ? BinaryPrimitives.ReadUInt32BigEndian(from) : BinaryPrimitives.ReadUInt32LittleEndian(from);
            if (type == typeof(float)) return bigEndian ? BinaryPrimitives.ReadSingleBigEndian(from) : BinaryPrimitives.ReadSingleLittleEndian(from);
            return bigEndian ? BinaryPrimitives.ReadDoubleBigEndian(from) : BinaryPrimitives.ReadDoubleLittleEndian(from);
        }
    }

    /// <summary>A value whose elements the codec reads: a single value gives one.</summary>
    internal interface IValueElements
    {
        Array Elements();

        /// <summary>Makes the value hold just these elements.</summary>
        void Fill(Array elements);
    }
}
