/*
 * Runs each test marked OwnProcessFact in a separate mono process instead of inside the xunit
 * host. xunit reaches the discoverer through the names given in XunitTestCaseDiscoverer, and it
 * yields one OwnProcessTestCase per method. That case's RunAsync goes through CaseRunner to
 * ChildRunner, which replaces the base invoker and passes only the class and method name to
 * RunChild. The child's result comes back solely as its exit code and captured output, and a
 * failure becomes an OwnProcessException that the aggregator records against the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// A test of the game in this process's boot scene (BattleBoot) that runs in a child process of its own
/// (TestChild.exe: constructor, method, Dispose): the game's static singletons start clean for each such test,
/// whatever ran before it, as they do for the host runs of HostRun.
/// </summary>
[XunitTestCaseDiscoverer("OwnProcessFactDiscoverer", "Game.Tests")]
public class OwnProcessFactAttribute : FactAttribute
{
}

public class OwnProcessFactDiscoverer : IXunitTestCaseDiscoverer
{
    private readonly IMessageSink mb_vSink;

    public OwnProcessFactDiscoverer(IMessageSink vSink)
    {
        mb_vSink = vSink;
    }

    public IEnumerable<IXunitTestCase> Discover(ITestFrameworkDiscoveryOptions vOptions, ITestMethod vMethod, IAttributeInfo vFact)
    {
        // One case per method, with no data rows; the display settings come from the discovery
        // options.
        yield return new OwnProcessTestCase(mb_vSink, vOptions.MethodDisplayOrDefault(), vOptions.MethodDisplayOptionsOrDefault(), vMethod);
    }
}

public class OwnProcessTestCase : XunitTestCase
{
    /// <summary>A child that runs longer than this is killed and the test fails.</summary>
    public const int TIMEOUT_MS = 15 * 60 * 1000;

    [Obsolete("Called by the de-serializer; should only be called by deriving classes for de-serialization purposes")]
    public OwnProcessTestCase()
    {
    }

    public OwnProcessTestCase(IMessageSink vSink, TestMethodDisplay eDisplay, TestMethodDisplayOptions eOptions, ITestMethod vMethod)
        : base(vSink, eDisplay, eOptions, vMethod)
    {
    }

    public override Task<RunSummary> RunAsync(IMessageSink vSink, IMessageBus vBus, object[] vCtorArgs, ExceptionAggregator vAggregator, CancellationTokenSource vCancel)
    {
        // Swaps in CaseRunner, so the runner chain ends in ChildRunner instead of xunit's default
        // test runner.
        return new CaseRunner(this, DisplayName, SkipReason, vCtorArgs, TestMethodArguments, vBus, vAggregator, vCancel).RunAsync();
    }

    private class CaseRunner : XunitTestCaseRunner
    {
        public CaseRunner(IXunitTestCase vCase, string sName, string sSkip, object[] vCtorArgs, object[] vArgs, IMessageBus vBus, ExceptionAggregator vAggregator, CancellationTokenSource vCancel)
            : base(vCase, sName, sSkip, vCtorArgs, vArgs, vBus, vAggregator, vCancel)
        {
        }

        protected override XunitTestRunner CreateTestRunner(ITest vTest, IMessageBus vBus, Type vClass, object[] vCtorArgs, MethodInfo vMethod, object[] vArgs, string sSkip,
            IReadOnlyList<BeforeAfterTestAttribute> vBeforeAfter, ExceptionAggregator vAggregator, CancellationTokenSource vCancel)
        {
            // The single point where the child-process runner takes the place of xunit's own.
            return new ChildRunner(vTest, vBus, vClass, vCtorArgs, vMethod, vArgs, sSkip, vBeforeAfter, vAggregator, vCancel);
        }
    }

    /// <summary>Runs the test in TestChild.exe in place of making the class here.</summary>
    private class ChildRunner : XunitTestRunner
    {
        public ChildRunner(ITest vTest, IMessageBus vBus, Type vClass, object[] vCtorArgs, MethodInfo vMethod, object[] vArgs, string sSkip,
            IReadOnlyList<BeforeAfterTestAttribute> vBeforeAfter, ExceptionAggregator vAggregator, CancellationTokenSource vCancel)
            : base(vTest, vBus, vClass, vCtorArgs, vMethod, vArgs, sSkip, vBeforeAfter, vAggregator, vCancel)
        {
        }

        protected override Task<decimal> InvokeTestMethodAsync(ExceptionAggregator vAggregator)
        {
            Stopwatch vClock = Stopwatch.StartNew();
            // An exception from RunChild lands in the aggregator and is reported as the test's
            // failure. The elapsed time covers the whole child run, process start included.
            vAggregator.Run(() => RunChild(TestClass, TestMethod.Name));
            return Task.FromResult((decimal)vClock.Elapsed.TotalSeconds);
        }
    }

    /// <summary>Runs the class's method in TestChild.exe; throws with the child's report if it failed.</summary>
    public static void RunChild(Type vClass, string sMethod)
    {
        string sDir = Path.GetDirectoryName(vClass.Assembly.Location);
        // TestChild.exe receives the test assembly's path, the class's full name and the method
        // name, and runs with the assembly's folder as its working directory.
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(sDir, "TestChild.exe") + "\" \"" + vClass.Assembly.Location + "\" " + vClass.FullName + " " + sMethod)
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8, WorkingDirectory = sDir,
        };
        StringBuilder vOut = new StringBuilder(), vErr = new StringBuilder();
        using (Process p = Process.Start(psi))
        {
            // These events fire on other threads, hence the locks; a null Data marks the end of a
            // stream.
            p.OutputDataReceived += (o, e) => { if (e.Data != null) lock (vOut) vOut.AppendLine(e.Data); };
            p.ErrorDataReceived += (o, e) => { if (e.Data != null) lock (vErr) vErr.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            // A child still running at the timeout is killed. The second, unbounded WaitForExit
            // also waits until the redirected streams are read to their end, so both builders are
            // complete before use.
            bool bDone = p.WaitForExit(TIMEOUT_MS);
            if (!bDone)
                p.Kill();
            p.WaitForExit();
            // Success needs both an exit within the timeout and exit code 0.
            if (bDone && p.ExitCode == 0)
                return;
            string sOut;
            lock (vOut) sOut = vOut.ToString();
            // Keeps only the last 8000 characters behind a leading "...", so the end of the
            // child's report survives.
            if (sOut.Length > 8000)
                sOut = "..." + sOut.Substring(sOut.Length - 8000);
            lock (vErr)
                throw new OwnProcessException((bDone ? "" : "killed after " + TIMEOUT_MS / 1000 + " s\n") + vErr + "--- child's output ---\n" + sOut);
        }
    }
}

/// <summary>
/// Carries the child's report as its message.
/// </summary>
public class OwnProcessException : Exception
{
    public OwnProcessException(string sMessage) : base(sMessage)
    {
    }
}
