/*
 * Tests what launching MainActivity sets up. The static constructor creates the files folder and
 * then launches one activity, whose Application.Current every test reads. The tests cover the
 * window, thread pool and container, crashes reaching running.log, and how the resolved
 * ISaveAndLoad handles files.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Hello12306.Droid;
using Hello12306.Droid.Generic;
using Hello12306.Generic;
using Hello12306.Mobile;
using Xamarin.Forms;
using Xunit;

namespace Hello12306.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Read before Launch, so a test can check that launching left the minimum I/O thread count
        /// unchanged.
        /// </summary>
        static readonly int IoMinimum;
        static readonly string Documents;
        static readonly MainActivity Activity = new MainActivity();

        static JobTests()
        {
            ThreadPool.GetMinThreads(out _, out IoMinimum);
            // Android's files folder always exists; on Linux MyDocuments is "" until it does.
            Documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            // Runs after the folder exists; this one launch sets the Application.Current that all
            // tests use.
            Activity.Launch();
        }

        static string RunningLog() => File.ReadAllText(Path.Combine(Documents, "Hello12306", "running.log"));

        [Fact]
        public void StartLoadsTheSharedAppWithTheAndroidModule()
        {
            var app = Assert.IsType<Hello12306MobileApp>(Application.Current);
            Assert.True(Activity.Window.Flags.HasFlag(Android.Views.WindowManagerFlags.KeepScreenOn));
            ThreadPool.GetMinThreads(out int worker, out int io);
            Assert.Equal(20, worker);
            Assert.Equal(IoMinimum, io);
            Assert.IsType<SaveAndLoad>(app.Container.Resolve<ISaveAndLoad>());
        }

        [Fact]
        public void CrashesAreAppendedToRunningLog()
        {
            Exception raised;
            try
            {
                // Thrown rather than only constructed, so StackTrace is filled in for the log text
                // checked below.
                throw new InvalidOperationException("raised " + Guid.NewGuid());
            }
            catch (Exception ex)
            {
                raised = ex;
            }
            var recreated = new MainActivity();
            recreated.Launch();
            recreated.Destroy();
            Android.Runtime.AndroidEnvironment.Raise(raised);
            // Two parts from Split means the message and stack trace appear exactly once, with two
            // activities launched and one destroyed.
            Assert.Equal(2, RunningLog().Split(raised.Message + Environment.NewLine + raised.StackTrace).Length);

            string unobserved = "unobserved " + Guid.NewGuid();
            LeaveFaultedTask(unobserved);
            // The faulted task's unobserved exception is reported only when the task is finalized.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Contains(unobserved, RunningLog());
        }

        /// <summary>
        /// Kept out of the caller, so no local there still references the faulted task when
        /// GC.Collect runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LeaveFaultedTask(string message)
        {
            // Waits on the empty continuation, not the task, so its exception stays unobserved.
            Task.Run(() => throw new InvalidOperationException(message)).ContinueWith(_ => { }).Wait();
        }

        [Fact]
        public async Task StorageKeepsTextFilesInSubfolders()
        {
            var files = ((Hello12306MobileApp)Application.Current).Container.Resolve<ISaveAndLoad>();
            string name = "tests/" + Guid.NewGuid() + "/a.txt";

            // A missing file loads as an empty string, not an exception.
            Assert.Equal("", await files.LoadTextAsync(name));
            Assert.False(await files.ExistsAsync(name));

            await files.AppendTextAsync(name, "one");
            await files.AppendTextAsync(name, "two");
            Assert.Equal("onetwo", await files.LoadTextAsync(name));

            await files.SaveTextAsync(name, "three");
            Assert.Equal("three", await files.LoadTextAsync(name));
            Assert.True(await files.ExistsAsync(name));

            await files.DeleteAsync(name);
            Assert.False(await files.ExistsAsync(name));
            // Deleting a file that is already gone must not throw.
            await files.DeleteAsync(name);
        }
    }
}
