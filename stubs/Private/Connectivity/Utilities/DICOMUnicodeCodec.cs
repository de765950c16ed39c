// Replacement of the EvvaVex library under test: the DICOM character-set codec (PS3.5 6.1 and annexes H-K).
// Single-byte sets without code extensions ("ISO_IR 100" ...), the ISO 2022 sets switched by escape sequences
// ("ISO 2022 IR 6", "ISO 2022 IR 87", "ISO 2022 IR 149" ...), and UTF-8, GB18030 and GBK; the bytes are mapped
// through .NET's encodings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Connectivity.Utilities
{
    public class DICOMUnicodeCodec : IDICOMUnicodeCodec
    {
        /// <summary>One graphic character set: where ISO 2022 puts it (G0 or G1), how wide its codes are, and its mapping.</summary>
        private sealed class CharacterSet
        {
            public string Number;
            public byte[] Escape;
            public bool G1;
            public int Width;
            public Encoding Encoding;
        }

        private static readonly bool codePagesRegistered = RegisterCodePages();
        private static readonly CharacterSet ascii = Set("6", "(B", false, 1, 20127);
        private static readonly CharacterSet romaji = Set("13", "(J", false, 1, 20127);
        private static readonly CharacterSet katakana = Set("13", ")I", true, 1, 0);

        /// <summary>The ISO 2022 sets by IR number (IR 13 gives katakana in G1 and romaji in G0).</summary>
        private static readonly CharacterSet[] iso2022Sets =
        {
            ascii,
            Set("100", "-A", true, 1, 28591), Set("101", "-B", true, 1, 28592), Set("109", "-C", true, 1, 28593),
            Set("110", "-D", true, 1, 28594), Set("144", "-L", true, 1, 28595), Set("127", "-G", true, 1, 28596),
            Set("126", "-F", true, 1, 28597), Set("138", "-H", true, 1, 28598), Set("148", "-M", true, 1, 28599),
            Set("203", "-b", true, 1, 28605), Set("166", "-T", true, 1, 874), katakana, romaji,
            Set("87", "$B", false, 2, 20932), Set("149", "$)C", true, 2, 949), Set("58", "$)A", true, 2, 936),
        };

        /// <summary>The sets that take no code extensions: the whole text in one encoding.</summary>
        private static readonly Dictionary<string, int> wholeTextSets = new Dictionary<string, int>
        {
            { "ISO_IR 192", 65001 }, { "GB18030", 54936 }, { "GBK", 936 },
        };

        private readonly List<CharacterSet> sets = new List<CharacterSet>();
        private readonly bool codeExtensions;
        private readonly Encoding wholeText;
        private readonly CharacterSet initialG0 = ascii;
        private readonly CharacterSet initialG1;
        private readonly Wall configuration;

        /// <summary>The codec of the default repertoire (ISO-IR 6).</summary>
        public DICOMUnicodeCodec() : this(null, null) { }

        private DICOMUnicodeCodec(string[] terms, Wall configuration)
        {
            this.configuration = configuration ?? Wall.RootGetCreateWall("CharacterSets");
            terms = (terms ?? new string[0]).Select(term => term == null || term.Trim().Length == 0 ? "ISO 2022 IR 6" : term.Trim()).ToArray();
            if (terms.Length == 0)
                return;
            int codePage;
            if (wholeTextSets.TryGetValue(terms[0], out codePage))
            {
                if (terms.Length > 1)
                    throw new FailException(terms[0] + " cannot be combined with other character sets");
                wholeText = Encoding.GetEncoding(codePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                return;
            }
            // Value 1 may name its set without code extensions ("ISO_IR 100"); the others must be ISO 2022 terms.
            codeExtensions = terms.Any(term => term.StartsWith("ISO 2022 IR "));
            for (int i = 0; i < terms.Length; i++)
            {
                string number = terms[i].StartsWith("ISO 2022 IR ") ? terms[i].Substring("ISO 2022 IR ".Length)
                    : i == 0 && terms[i].StartsWith("ISO_IR ") ? terms[i].Substring("ISO_IR ".Length) : null;
                CharacterSet[] named = iso2022Sets.Where(set => set.Number == number && (codeExtensions || set.Width == 1)).ToArray();
                if (named.Length == 0 || terms[i] == "ISO_IR 6")
                    throw new FailException("Unknown or unsupported specific character set '" + terms[i] + "'");
                sets.AddRange(named);
                if (i == 0)
                {
                    initialG0 = named.FirstOrDefault(set => !set.G1) ?? ascii;
                    initialG1 = named.FirstOrDefault(set => set.G1);
                }
            }
        }

        public IDICOMUnicodeCodec Create(string[] specificCharacterSets, Wall configuration)
        {
            return new DICOMUnicodeCodec(specificCharacterSets, configuration);
        }

        public string Decode(byte[] data, bool personName)
        {
            bool strict = true.Equals(configuration.Get("strictIllegalStateDecode"));
            if (wholeText != null)
            {
                try
                {
                    if (strict && data.Contains((byte)0x1B))
                        throw new DecoderFallbackException("escape sequence");
                    return wholeText.GetString(data);
                }
                catch (DecoderFallbackException)
                {
                    if (strict)
                        throw new FailException("Illegal state in decoding: bytes that are no " + wholeText.WebName);
                    return Encoding.GetEncoding(wholeText.CodePage).GetString(data);
                }
            }
            StringBuilder text = new StringBuilder();
            CharacterSet g0 = initialG0, g1 = initialG1;
            for (int i = 0; i < data.Length;)
            {
                byte b = data[i];
                if (b == 0x1B)
                {
                    int end = i + 1;
                    while (end < data.Length && data[end] >= 0x20 && data[end] <= 0x2F)
                        end++;
                    byte[] escape = data.Skip(i + 1).Take(end + 1 - (i + 1)).ToArray();
                    CharacterSet designated = !codeExtensions ? null
                        : sets.Concat(new[] { ascii }).FirstOrDefault(set => set.Escape.SequenceEqual(escape));
                    if (designated == null)
                        Illegal(strict, text, "an escape sequence the character sets do not allow");
                    else if (designated.G1)
                        g1 = designated;
                    else
                        g0 = designated;
                    i = end + 1;
                }
                else if (b < 0x80 && !(g0.Width == 2 && b > 0x20 && b < 0x7F))
                {
                    text.Append((char)b);
                    i++;
                    if (IsDelimiter((char)b, personName))
                    {
                        g0 = initialG0;
                        g1 = initialG1;
                    }
                }
                else
                {
                    CharacterSet set = b < 0x80 ? g0 : g1;
                    byte[] code = data.Skip(i).Take(set == null ? 1 : set.Width).ToArray();
                    string decoded = set == null || code.Length < set.Width ? null : DecodeCode(set, code);
                    if (decoded == null)
                        Illegal(strict, text, "bytes that the active character sets do not define");
                    else
                        text.Append(decoded);
                    i += code.Length;
                }
            }
            return text.ToString();
        }

        public byte[] Encode(string value, bool personName)
        {
            if (wholeText != null)
            {
                try
                {
                    return wholeText.GetBytes(value);
                }
                catch (EncoderFallbackException ex)
                {
                    throw new FailException("'" + value + "' cannot be encoded in " + wholeText.WebName, ex);
                }
            }
            MemoryStream bytes = new MemoryStream();
            CharacterSet g0 = initialG0, g1 = initialG1;
            foreach (char c in value)
            {
                byte[] code;
                if (IsDelimiter(c, personName))
                {
                    if (g0 != initialG0)
                        Write(bytes, 0x1B, initialG0.Escape);
                    bytes.WriteByte((byte)c);
                    g0 = initialG0;
                    g1 = initialG1;
                }
                else if ((code = EncodeChar(g0, c) ?? EncodeChar(g1, c)) != null)
                    bytes.Write(code);
                else
                {
                    CharacterSet set = codeExtensions ? sets.FirstOrDefault(candidate => EncodeChar(candidate, c) != null) : null;
                    if (set == null)
                        throw new FailException("'" + c + "' is in none of the character sets");
                    Write(bytes, 0x1B, set.Escape);
                    if (set.G1)
                        g1 = set;
                    else
                        g0 = set;
                    bytes.Write(EncodeChar(set, c));
                }
            }
            if (g0 != initialG0)
                Write(bytes, 0x1B, initialG0.Escape);
            return bytes.ToArray();
        }

        /// <summary>Whether all of the text is in the character sets.</summary>
        public bool CanEncode(string value)
        {
            try
            {
                Encode(value, true);
                return true;
            }
            catch (FailException)
            {
                return false;
            }
        }

        /// <summary>The character of a code of the set, or null where the set defines none.</summary>
        private static string DecodeCode(CharacterSet set, byte[] code)
        {
            if (set == katakana)
                return code[0] >= 0xA1 && code[0] <= 0xDF ? ((char)(0xFF61 + code[0] - 0xA1)).ToString() : null;
            if (set.Width == 1 ? code[0] >= 0x80 && code[0] < 0xA0 : code.Any(b => b < (set.G1 ? 0xA1 : 0x21) || b > (set.G1 ? 0xFE : 0x7E)))
                return null;
            try
            {
                string decoded = set.Encoding.GetString(set.G1 ? code : code.Select(b => (byte)(b | 0x80)).ToArray());
                return decoded.Length == 1 && (decoded[0] < '\uE000' || decoded[0] > '\uF8FF') ? decoded : null;
            }
            catch (DecoderFallbackException)
            {
                return null;
            }
        }

        /// <summary>The code of the character in the set, or null where the set lacks it.</summary>
        private static byte[] EncodeChar(CharacterSet set, char c)
        {
            if (set == null)
                return null;
            if (set == katakana)
                return c >= '\uFF61' && c <= '\uFF9F' ? new[] { (byte)(c - 0xFF61 + 0xA1) } : null;
            if (!set.G1 && set.Width == 1)
                return c < 0x80 ? new[] { (byte)c } : null;
            try
            {
                byte[] code = set.Encoding.GetBytes(c.ToString());
                if (code.Length != set.Width || code.Any(b => b < (set.Width == 1 ? 0xA0 : 0xA1)))
                    return null;
                return set.G1 ? code : code.Select(b => (byte)(b & 0x7F)).ToArray();
            }
            catch (EncoderFallbackException)
            {
                return null;
            }
        }

        private static bool IsDelimiter(char c, bool personName)
        {
            return c == '\\' || c == '\r' || c == '\n' || c == '\f' || c == '\t' || (personName && (c == '^' || c == '='));
        }

        private static void Illegal(bool strict, StringBuilder text, string what)
        {
            if (strict)
                throw new FailException("Illegal state in decoding: " + what);
            text.Append('\uFFFD');
        }

        private static void Write(MemoryStream bytes, byte first, byte[] rest)
        {
            bytes.WriteByte(first);
            bytes.Write(rest);
        }

        private static bool RegisterCodePages()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return true;
        }

        private static CharacterSet Set(string number, string escape, bool g1, int width, int codePage)
        {
            return new CharacterSet
            {
                Number = number,
                Escape = Encoding.ASCII.GetBytes(escape),
                G1 = g1,
                Width = width,
                Encoding = codePage == 0 ? null : Encoding.GetEncoding(codePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback),
            };
        }
    }
}
