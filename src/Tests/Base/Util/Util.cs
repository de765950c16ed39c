// The suite's utility namespace: DOIPMSDOReadWriteAccessSetGetTypeTestCase3.cs imports it; nothing of the suite lives in it yet.
namespace Zentevik.EvvaVex.Private.Tests.Base.Util
{
}
