using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.TestFramework
{
    /// <summary>
    /// The test log: each line goes to the output of the running test.
    /// </summary>
    public static class TestLog
    {
        public static void LogInfo(string message)
        {
            TestContext.Out.WriteLine(message);
        }

        public static void LogError(string message)
        {
            TestContext.Out.WriteLine("ERROR: " + message);
        }
    }
}
