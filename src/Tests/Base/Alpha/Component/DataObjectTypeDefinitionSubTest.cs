/*
 * Abstract base for object type definition tests that holds one shared dictionary field.
 * CreateDataDictionary fills it from the network bundle, passing "DEFAULT" as the first argument,
 * and wraps any failure in an exception that names the bundle. The TearDown clears the field after
 * each test. Subclasses must call CreateDataDictionary before using dataDictionary.
 */
using System;
using NUnit.Framework;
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
	public abstract class DataObjectTypeDefinitionSubTest
	{
		
		protected internal const int timeOut = 30000;
		protected internal string[] tds;
		
		
		/// <summary>
		/// Null until CreateDataDictionary succeeds, and null again after CleanUp.
		/// </summary>
		protected internal IDataDictionary dataDictionary;
		
		public virtual void CreateDataDictionary()
		{
			string bdName = "Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component.DICOMNetworkDataDictionaryBundle";
			try
			{
				dataDictionary = CompTestUtil.CreateDictionary("DEFAULT",bdName);
			}
			catch (Exception ex)
			{
				// Any exception, not only an initialization error, is logged and wrapped with the
				// original as the inner exception.
				string msg = "Error creating dictionary from bundle " + bdName + ". Exception: " + ex.Message;
				TestLog.LogInfo(msg);
				throw new Exception(msg, ex);
			}
		}
		
		
		
		
		[TearDown]
		public void CleanUp()
		{
			// NUnit runs this TearDown for derived fixtures too, so each subclass test ends with
			// the field cleared.
			this.dataDictionary = null;
		}
	}
}
