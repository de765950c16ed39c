/*
 * Property bundle that points the dictionary at the array test index file and the DICOM
 * recognition code definitions. InitializeContents stores both entries under fixed keys on its
 * first call only, so later calls leave any changed entries alone.
 */
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.DataDictionaryIndexCollections;
using Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.MessageEncoding;
using DorlelioBD = Zentevik.EvvaVex.Private.Base.Utilities.BuildDetails;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public class DataObjectArrayTestBundle : PropertyBundle
	{
		private const string dataDictionaryIndexFile   = "Tests/Base/Alpha/Component/Properties/DOArrayDataDictionaryIndex.apf";
		/// <summary>
		/// Static and shared by every instance; each bundle stores this same array object, not a
		/// copy of it.
		/// </summary>
		private static readonly string[] recognitionCodeDefs = new string[] {"InformationModels/Dicom/DICOMRecognitionCodeDefinition.apf"};
		
		/// <summary>
		/// Per-instance guard, set after the first fill; a new bundle instance fills again.
		/// </summary>
		private bool initialized = false;
		public override void InitializeContents()
		{
			if (!initialized)
			{
				this["dataDictionaryIndexFile"] = dataDictionaryIndexFile;
				this["recognitionCodeDefinitionFile"] = recognitionCodeDefs;
				initialized = true;
			}
		}
	}
}
