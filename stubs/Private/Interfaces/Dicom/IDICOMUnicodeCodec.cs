// Replacement of the EvvaVex library under test: turns DICOM text bytes into Unicode and back, in the
// specific character sets (0008,0005) of a data set.
using Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom
{
    public interface IDICOMUnicodeCodec
    {
        /// <summary>A new codec for those defined terms (null or none: the default repertoire); the configuration
        /// wall (null: "CharacterSets") says whether decoding is strict. FailException for terms it cannot serve.</summary>
        IDICOMUnicodeCodec Create(string[] specificCharacterSets, Wall configuration);

        /// <summary>The text of the bytes; in strict decoding FailException for bytes or escapes the sets do not allow,
        /// else U+FFFD in their place.</summary>
        string Decode(byte[] data, bool personName);

        /// <summary>The bytes of the text, with escape sequences where the sets need them; FailException for a
        /// character none of the sets has.</summary>
        byte[] Encode(string value, bool personName);
    }
}
