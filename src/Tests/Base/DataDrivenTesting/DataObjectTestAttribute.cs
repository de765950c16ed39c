using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NUnit.Framework;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Builders;

namespace Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting
{
    /// <summary>
    /// Runs the marked Execute(IDataObject) method once for each case of its class in the target XML files:
    /// <code>
    /// &lt;TestCases&gt;
    ///   &lt;TestCase Fixture="ClassName" Name="CaseName"&gt;
    ///     &lt;Attribute Tag="8001000B"&gt;&lt;Value&gt;first&lt;/Value&gt;&lt;Value&gt;second&lt;/Value&gt;&lt;/Attribute&gt;
    ///   &lt;/TestCase&gt;
    /// &lt;/TestCases&gt;
    /// </code>
    /// Each case is handed over as a data object holding each tag's values as a string array.
    /// The paths are relative to the folder of the test assembly. A class with no case is shown as not runnable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class DataObjectTestAttribute : NUnitAttribute, ITestBuilder, IImplyFixture
    {
        public string[] TargetXmlFiles { get; set; }

        public IEnumerable<TestMethod> BuildFrom(IMethodInfo method, Test suite)
        {
            List<TestCaseParameters> cases = new List<TestCaseParameters>();
            try
            {
                string dir = Path.GetDirectoryName(method.TypeInfo.Assembly.Location);
                foreach (string target in TargetXmlFiles)
                {
                    string path = Path.Combine(dir, target.Replace('\\', '/'));
                    XmlDocument doc = new XmlDocument { XmlResolver = null };
                    doc.Load(path);
                    int number = 0;
                    foreach (XmlElement testCase in doc.SelectNodes("/TestCases/TestCase"))
                    {
                        number++;
                        if (testCase.GetAttribute("Fixture") != method.TypeInfo.Name)
                            continue;
                        TestCaseParameters parameters = new TestCaseParameters(new object[] { TestInputFactory.Create(testCase) });
                        string name = testCase.GetAttribute("Name");
                        parameters.TestName = method.Name + "(" + (name.Length > 0 ? name : Path.GetFileNameWithoutExtension(path) + "#" + number) + ")";
                        cases.Add(parameters);
                    }
                }
                if (cases.Count == 0)
                    throw new InvalidOperationException("No <TestCase Fixture=\"" + method.TypeInfo.Name + "\"> in " + string.Join(", ", TargetXmlFiles));
            }
            catch (Exception ex)
            {
                cases.Clear();
                cases.Add(new TestCaseParameters(ex));
            }
            NUnitTestCaseBuilder builder = new NUnitTestCaseBuilder();
            foreach (TestCaseParameters parameters in cases)
                yield return builder.BuildTestMethod(method, suite, parameters);
        }
    }
}
