// Replacement of the EvvaVex library under test: the streams that read and write DICOM data objects over byte
// streams, in the transfer syntax set on them. The suite only sets and reads their transfer syntax.
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.IO;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Connectivity.Dicom.Access
{
    public class DICOMDataObjectInputStream : IConfigDICOMTransferSyntax
    {
        private readonly IByteInputStream input;
        private readonly IDataDictionary dictionary;

        public DICOMDataObjectInputStream(IByteInputStream input, IDataDictionary dictionary)
        {
            this.input = input;
            this.dictionary = dictionary;
        }

        public IDICOMTransferSyntax TransferSyntax { get; set; }
    }

    public class DICOMDataObjectOutputStream : IConfigDICOMTransferSyntax
    {
        private readonly IByteOutputStream output;
        private readonly IDataDictionary dictionary;

        public DICOMDataObjectOutputStream(IByteOutputStream output, IDataDictionary dictionary)
        {
            this.output = output;
            this.dictionary = dictionary;
        }

        public IDICOMTransferSyntax TransferSyntax { get; set; }
    }
}
