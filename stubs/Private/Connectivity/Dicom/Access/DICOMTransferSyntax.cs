// Replacement of the EvvaVex library under test: the DICOM transfer syntax (byte order, explicit or implicit VR, compression).
using Zentevik.EvvaVex.Private.Connectivity.Utilities;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;

namespace Zentevik.EvvaVex.Private.Connectivity.Dicom.Access
{
    public class DICOMTransferSyntax : IDICOMTransferSyntax
    {
        private const string Root = "1.2.840.10008.1.2";

        private string compressionType;

        public bool UseExplicitVR { get; private set; }
        public bool UseBigEndian { get; private set; }
        public int CompressFormat { get; private set; }

        public IDICOMUnicodeCodec DICOMUnicodeCodec { get; set; } = new DICOMUnicodeCodec();

        public void Init(bool useExplicitVR, bool useBigEndian)
        {
            Init(useExplicitVR, useBigEndian, 0, null);
        }

        public void Init(bool useExplicitVR, bool useBigEndian, int compressFormat, string compressionType)
        {
            UseExplicitVR = useExplicitVR;
            UseBigEndian = useBigEndian;
            CompressFormat = compressFormat;
            this.compressionType = compressionType;
        }

        public string TransferSyntaxUID
        {
            get
            {
                if (compressionType != null)
                    return compressionType == "JPEG_LOSSY_BASELINE" ? Root + ".4.50" : compressionType;
                if (!UseExplicitVR)
                    return UseBigEndian ? null : Root;
                return UseBigEndian ? Root + ".2" : Root + ".1";
            }
        }
    }
}
