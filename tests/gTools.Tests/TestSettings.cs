using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The tests share one display, one library folder and one database: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestFramework("gTools.Tests.UIThreadFramework", "gTools.Tests")]

namespace gTools.Tests
{
    /// <summary>
    /// Runs every test on one thread with a message loop, as the program runs on its UI thread.
    /// Mono's WinForms ties work to threads: a WinForms timer ticks only on the thread that started
    /// it (and does not start on a thread that has no message queue yet), and every
    /// WindowsFormsSynchronizationContext posts to one control made by the first thread that made a
    /// control. On this one thread the BackgroundWorker, WebClient and async completions of each
    /// test run.
    /// </summary>
    public class UIThreadFramework : XunitTestFramework
    {
        public UIThreadFramework(IMessageSink sink) : base(sink) { }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName name, ISourceInformationProvider source, IMessageSink sink) : base(name, source, sink) { }

            // The runner's awaits resume through the loop's context, so each test runs on this thread.
            protected override void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink sink, ITestFrameworkExecutionOptions options)
            {
                Thread ui = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    SynchronizationContext.Current.Post(async delegate
                    {
                        using (XunitTestAssemblyRunner runner = new XunitTestAssemblyRunner(TestAssembly, testCases, DiagnosticMessageSink, sink, options))
                            await runner.RunAsync();
                        Application.ExitThread();
                    }, null);
                    Application.Run();
                }) { IsBackground = true, Name = "UI" };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
            }
        }
    }
}
