// Replacement of the EvvaVex library under test: the DICOM transfer syntax that values are encoded in.
using Zentevik.EvvaVex.Private.Interfaces.Dicom;

namespace Zentevik.EvvaVex.Private.Interfaces.Dicom.Access
{
    public interface IDICOMTransferSyntax
    {
        /// <summary>Keeps the flags as given; compressionType is a compression name such as "JPEG_LOSSY_BASELINE", a UID, or null.</summary>
        void Init(bool useExplicitVR, bool useBigEndian, int compressFormat, string compressionType);
        /// <summary>Uncompressed.</summary>
        void Init(bool useExplicitVR, bool useBigEndian);
        bool UseExplicitVR { get; }
        bool UseBigEndian { get; }
        int CompressFormat { get; }
        /// <summary>The transfer syntax UID, or null where the standard has none.</summary>
        string TransferSyntaxUID { get; }
        /// <summary>The codec of the text of values (SH, LO, ST, LT, PN, UT); the default repertoire to begin with.</summary>
        IDICOMUnicodeCodec DICOMUnicodeCodec { get; set; }
    }
}
