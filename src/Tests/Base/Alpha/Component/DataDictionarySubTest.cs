using System.Xml.XPath;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Marshalling;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Sub tests with any of the DORLELIO 2.0 Base Alpha component, this class represents a generic
	/// data dictionary sub test level of bundling testcases.
    /// </summary>
    public abstract class DataDictionarySubTest
    {
        #region Test Attributes
        /// <summary>
        /// Neither member is read or set in this class, so tds stays null until a derived fixture
        /// assigns it.
        /// </summary>
        protected internal const int timeOut = 30000;
        protected internal string[] tds;

        #endregion
    }
}
