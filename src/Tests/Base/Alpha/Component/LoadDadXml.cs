/*
 * Reads a test-data XML resource into two tables keyed by each DAD element's DADName attribute.
 * Each table holds the comma-separated Input or Output text as a string array with spaces removed.
 * The static Dad property creates the only instance and parses the file on first access. The
 * two-key indexer then returns the input arrays for selector 0 and the output arrays for selector
 * 1. It returns null for an unknown key or any other selector.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public class LoadDadXml
	{
		#region Constructors
		private LoadDadXml() {}
		#endregion

		#region Static Fields
		private const string dataAttrDefIndexFileName = "Tests/Base/Alpha/Component/Properties/DADTestcase.xml";
		private static LoadDadXml dad;
 		#endregion

 		#region Instance Fields
		private Hashtable dadInput;
		private Hashtable dadOutput;
 		#endregion

		#region Properties
		public static LoadDadXml Dad {
			get {
				if (dad == null) {
					dad = new LoadDadXml();
					dad.LoadDADDefnFromXml();
				}
				return dad;
			}
		}
		#endregion
		
		/// <summary>
		/// Reads the XML one node at a time. A DAD start tag records the name and resets the
		/// pending arrays, and Input and Output take their element text. The DAD end tag stores
		/// both arrays, so a DAD without Input or Output stores null for it. A repeated DADName
		/// makes Hashtable.Add throw.
		/// </summary>
		private void LoadDADDefnFromXml() {
			dadInput = new Hashtable();
			dadOutput = new Hashtable();

			Stream inStream = ResourceUtil.GetResourceAsStream(dataAttrDefIndexFileName, Assembly.GetExecutingAssembly());
			if (inStream == null) {
				throw new InitializationException("File DADTestcase.xml could not be opened.");
			}

			XmlTextReader xtr = new XmlTextReader(inStream);
			// With no resolver, external resources referenced by the document are not fetched.
			xtr.XmlResolver = null;
			xtr.WhitespaceHandling = WhitespaceHandling.Significant;
			
			String dadName = null;
			String[] inputData = null;
			String[] outputData = null;
			char[] separator = {','};
			String str;
			String nodeName;

			try {
				while (xtr.Read()) {
					nodeName = xtr.Name;
					if (xtr.NodeType == XmlNodeType.Element) {
						if (nodeName.Equals("DAD")) {
							dadName = xtr.GetAttribute ("DADName");
							inputData = null;
							outputData = null;
						}
						else if (nodeName == "Input") {
							str = xtr.ReadString();
							// For example, the text "a, b,c" becomes {"a","b","c"}.
							inputData = str.Replace(" ", "").Split(separator);
						}
						else if (nodeName == "Output") {
							str = xtr.ReadString();
							outputData = str.Replace(" ", "").Split(separator);
						}

					}
					else if (xtr.NodeType == XmlNodeType.EndElement) {
						if (xtr.Name.Equals("DAD")) {
							dadInput.Add(dadName, inputData);
							dadOutput.Add(dadName, outputData);
						}
					}
				}
			} finally {
				xtr.Close();
			}
		}

		#region Indexers
		public string[] this[string key, int inOrOut] {
			get {
				if (inOrOut == 0) {
					try {
						if (dadInput.Contains(key)) {
							return (dadInput[key] as String[]);
						}
						return null;
					}
					catch (Exception) {
						throw;
					}
				}
				else if (inOrOut == 1) {
					try {
						if (dadOutput.Contains (key)) {
							return (dadOutput[key] as String[]);
						}
						return null;
					}
					catch (Exception) {
						throw;
					}
				}
				else {
					return null;
				} 
			}
		}
		#endregion
    }//LoadDadXml
}//namespace
