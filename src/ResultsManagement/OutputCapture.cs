using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Globalization;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;

namespace Microsoft.Test.DataDriven.ResultsManagement
{
    /// <summary>
    /// Output capture slot determines where a section of data will be captured to.
    /// </summary>
    public enum OutputCaptureSlot
    {
        /// <summary>
        /// The values index nothing; Log switches on them by name, so new slots also need a case
        /// there.
        /// </summary>
        Debug = 0,
        StdErr,
        StdOut,
    }

    /// <summary>
    /// The output capture object handles output coming from several potential sources, including STDERR, STDOUT,
    /// and the Debug TraceListener.  
    /// 
    /// In essence, when a DataDriven variation is being run, the output capture object will re-route one or more
    /// Debug listeners or special purpose listeners and send them to a bucket of data that is specific to a test
    /// result.
    /// </summary>
    public sealed class OutputCapture : IDisposable
    {
        // The sync lock object that guards creation and release of the singleton capture object
        static readonly object singletonSync = new Object();

        /// <summary>
        /// This key is never read in the shown code.
        /// </summary>
        private const string OutputCaptureKey = "OutputCapture key 3C905A55-5A58-4D56-8BCD-B2EBE8521246";

        // The dictionary of active output capture objects assigned to test results
        Dictionary<TestResult, OutputCaptureBuffer> capture;

        // A synchronization primitive that allows for many reads without blocking and
        // an exclusive lock for writes
        ReaderWriterLockSlim captureLock;

        // The trace listener that routes debug output into the capture
        TextWriterTraceListener debug;

        // The writer that backs the debug trace listener
        OutputCaptureWriter debugWriter;

        // The standard out and standard error writers that were active before capture began
        TextWriter oldStdOut;
        TextWriter oldStdErr;

        // The console writers installed by the capture
        TextWriter wrappedOut;
        TextWriter wrappedErr;

        // The capture writers for standard error and standard out
        OutputCaptureWriter stdErr;
        OutputCaptureWriter stdOut;

        /// <summary>
        /// Create a new output capture for a client.
        /// </summary>
        private OutputCapture()
        {
            // Keyed by TestResult, so each result has at most one buffer; AddResult throws on a
            // duplicate.
            capture = new Dictionary<TestResult, OutputCaptureBuffer>();
            captureLock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// A finalizer for an output capture that does not release managed resources.
        /// </summary>
        ~OutputCapture()
        {
            // Does nothing on the finalizer path, so the console streams and debug listener are
            // restored only by an explicit Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Get the capture provider for an application.
        /// </summary>
        public static OutputCapture Capture
        {
            get;
            private set;
        }

        /// <summary>
        /// Add a new test result that needs to be captured
        /// </summary>
        /// <param name="result"></param>
        public void AddResult(TestResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            AddResult(result, false);
        }

        /// <summary>
        /// Initialize the output capture controller and start capturing on the RootResult
        /// </summary>
        /// <param name="root"></param>
        public static void InitializeOutputCapture(TestResult root)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            // Create the underlying capture object if we need to.
            if (Capture == null)
            {
                // Lock access to the object
                lock (singletonSync)
                {
                    // Create the capture object again after locking it.  This ensures that if we
                    // created a capture object while waiting on a lock we won't do it twice.
                    if (Capture == null)
                        Capture = new OutputCapture();
                }
            }

            // Capture all output from the current running process onto the root result
            Capture.CaptureOutput();
            // The root buffer is flagged so RemoveResult writes its output to the real console
            // instead of onto the result.
            Capture.AddResult(root, true);
        }

        /// <summary>
        /// Release the process from having an active output capture controller
        /// </summary>
        /// <param name="root"></param>
        public static void ReleaseOutputCapture(TestResult root)
        {
            // Throws NullReferenceException when InitializeOutputCapture has never run, because
            // Capture is still null.
            Capture.RemoveResult(root);
        }

        /// <summary>
        /// Remove a test result from capture and stop directing its standard out and standard in to it
        /// </summary>
        /// <param name="result"></param>
        public OutputCaptureBuffer RemoveResult(TestResult result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            // Lock the captured object dictionary while we remove a result from it
            captureLock.EnterWriteLock();

            OutputCaptureBuffer buffer;

            try
            {
                // A result that was never added, or already removed, leaves buffer null and
                // nothing is written.
                if (capture.TryGetValue(result, out buffer))
                    capture.Remove(result);
            }
            finally { captureLock.ExitWriteLock(); }

            if (buffer != null)
            {
                // If this is the root then copy the data to the actual standard in and out, otherwise capture it
                // on to the test result
                if (!buffer.Root)
                {
                    // Non-root output replaces, rather than appends to, whatever the result
                    // already held.
                    result.StdErr = buffer.StdErr.ToString();
                    result.StdOut = buffer.StdOut.ToString();
                    result.DebugTrace = buffer.Debug.ToString();
                }
                else
                {
                    // Output everything we captured at once (to avoid interleaving)
                    oldStdErr.Write(buffer.StdErr);
                    // The root's debug buffer is never written out, so debug text captured on the
                    // root is discarded.
                    oldStdOut.Write(buffer.StdOut);
                }
            }

            // Allow for recovery on root
            return buffer;
        }

        /// <summary>
        /// Write data that is about to go to Debug, STDOUT, or STDERR.  Defaults as needed
        /// if the current thread doesn't have the proper data path set.
        /// </summary>
        /// <param name="passed">The data to write</param>
        /// <param name="slot">The slot to send the data to</param>
        /// <param name="writeLine">True if a new line is expected, false otherwise</param>
        public void Write(string passed, OutputCaptureSlot slot, bool writeLine)
        {
            // Lock the results while accessing them
            captureLock.EnterReadLock();

            // Track if we didn't locate the appropriate buffer
            bool notLocated = true;
            // Null input is treated as empty so a WriteLine(null) still emits a line break.
            string toWrite = passed ?? string.Empty;

            try
            {
                // Look up our capture
                OutputCaptureBuffer buffer;

                // If there is a current context associated with this thread of execution
                // write to the logs associated with that test result.
                TestResultContext context = TestResultContext.CurrentContext;

                if (context != null)
                {
                    // Only the innermost result of the current logical call context receives
                    // output; its ancestors get nothing.
                    notLocated = !capture.TryGetValue(TestResultContext.CurrentContext.CurrentResult, out buffer);

                    // Log using the buffer if it was located
                    if (!notLocated)
                        Log(toWrite, slot, buffer, writeLine);
                }


            }
            finally { captureLock.ExitReadLock(); }

            // If we didn't get a proper result (likely because data was written on a non-dataDriven thread) and we aren't in a
            // DataDrivenVariant, up log the data to the global output and error buffers, which defualt to
            // Console.Out and Console.Error if we're not properly initialized
            if (notLocated)
                Log(toWrite, slot, null, writeLine);
        }

        /// <summary>
        /// Dispose of the current object and release resources for it
        /// </summary>
        public void Dispose()
        {
            // Suppressed first so a throw inside Dispose(true) cannot lead to a second release
            // from the finalizer.
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Add a new result to the output capture context.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="root"></param>
        private void AddResult(TestResult result, bool root)
        {
            captureLock.EnterWriteLock();
            try
            {
                // Throw an exception if someone tries to capture the same result twice
                if (capture.ContainsKey(result))
                    throw new NotSupportedException(ErrorMessages.AttemptedToAddResultTwice);

                // Capture the data
                capture[result] = new OutputCaptureBuffer(root);
            }
            finally
            {
                captureLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Set up the output capture object to properly capture data.
        /// </summary>
        private void CaptureOutput()
        {
            // If we have already locked the error out objects and are pointing at the wrapped versions, don't even
            // lock the thread
            if (Console.Error != wrappedErr || Console.Out != wrappedOut)
            {
                // Before changing any of the settings, lock the objects
                captureLock.EnterWriteLock();

                try
                {
                    if (Console.Error != wrappedErr)
                    {
                        // Assign a reference to the current error capture if we don't have one
                        if (stdErr == null) stdErr = new OutputCaptureWriter(OutputCaptureSlot.StdErr);

                        // Properly capture standard error to new capture object
                        oldStdErr = Console.Error;
                        // SetError installs a synchronized wrapper around stdErr, so the wrapper
                        // read back here, not stdErr itself, is what later comparisons must use.
                        Console.SetError(stdErr);
                        wrappedErr = Console.Error;
                    }

                    if (Console.Out != wrappedOut)
                    {
                        // Assign a reference to the current error capture if we don't have one
                        if (stdOut == null) stdOut = new OutputCaptureWriter(OutputCaptureSlot.StdOut);

                        // Properly capture standard error to new capture object
                        oldStdOut = Console.Out;
                        Console.SetOut(stdOut);
                        wrappedOut = Console.Out;
                    }

                    // The debug listener is added only once for the lifetime of this object,
                    // however many times capture is started.
                    if (debugWriter == null)
                    {
                        // Create a new text writer trace listener using an out capture writer
                        debugWriter = new OutputCaptureWriter(OutputCaptureSlot.Debug);
                        debug = new TextWriterTraceListener(debugWriter);
                        Debug.Listeners.Add(debug);
                    }
                }
                finally
                {
                    // This is the same lock as captureLock only because this instance is the
                    // singleton.
                    Capture.captureLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// A testable method that will properly log test data to the correct slot in the result set.
        /// </summary>
        /// <param name="toWrite"></param>
        /// <param name="slot"></param>
        /// <param name="buffer"></param>
        /// <param name="writeLine"></param>
        private void Log(string toWrite, OutputCaptureSlot slot, OutputCaptureBuffer buffer, bool writeLine)
        {
            // Get the appropriate string builders if possible
            StringBuilder stringBuilder = null;
            TextWriter textWriter = null;

            switch (slot)
            {
                case OutputCaptureSlot.StdOut:
                    if (buffer != null) stringBuilder = buffer.StdOut;
                    else textWriter = oldStdOut;
                    break;
                case OutputCaptureSlot.StdErr:
                    if (buffer != null) stringBuilder = buffer.StdErr;
                    else textWriter = oldStdErr;
                    break;
                case OutputCaptureSlot.Debug:
                    if (buffer != null) stringBuilder = buffer.Debug;
                    // Debug output with no buffer is dropped, never sent to the console.
                    break;
            }

            // If we got a string builder, write the data straight to it
            if (stringBuilder != null)
            {
                if (writeLine) stringBuilder.AppendLine(toWrite);
                else stringBuilder.Append(toWrite);
            }
            else if (textWriter != null)
            {
                if (writeLine) textWriter.WriteLine(toWrite);
                else textWriter.Write(toWrite);
            }
            // If both string builder and textWriter are null, the slot has no backing buffer and the data is dropped.
        }

        /// <summary>
        /// Handle the process of disposing of an OutputCapture object
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // if we are being asked to dispose of ourselves release all of our resources
            // and restore the standard output and standard error streams
            if (disposing)
            {
                ReleaseCapture();
            }
        }

        /// <summary>
        /// Release raw data set up by the current appDomain, not the singleton object
        /// </summary>
        private void ReleaseCapture()
        {
            lock (singletonSync)
            {
                // The lock is disposed first, so any Write arriving afterwards throws
                // ObjectDisposedException.
                captureLock.Dispose();
                capture.Clear();
                // The console holds the synchronized wrappers, so those are compared to decide
                // whether the originals are put back.
                if (wrappedErr == Console.Error) Console.SetError(oldStdErr);
                if (wrappedOut == Console.Out) Console.SetOut(oldStdOut);
                Debug.Listeners.Remove(debug);
                // Throws NullReferenceException when capture was never started, because the
                // writers are still null.
                debug.Dispose();
                debugWriter.Dispose();
                stdOut.Dispose();
                stdErr.Dispose();
            }
        }
    }

    /// <summary>
    /// Provides a wrapper for data recorded to an OutputCapture capture object.
    /// </summary>
    public class OutputCaptureBuffer
    {
        /// <summary>
        /// Create an output capture Buffer
        /// </summary>
        /// <param name="root"></param>
        public OutputCaptureBuffer(bool root)
        {
            // The three buffers are created once and never replaced; only their contents grow.
            Root = root;
            StdOut = new StringBuilder();
            StdErr = new StringBuilder();
            Debug = new StringBuilder();
        }

        /// <summary>
        /// True if the capture buffer is the root buffer.
        /// </summary>
        public bool Root { get; private set; }

        /// <summary>
        /// The output for debug.
        /// </summary>
        public StringBuilder Debug { get; private set; }

        /// <summary>
        /// The standard error output.
        /// </summary>
        public StringBuilder StdErr { get; private set; }

        /// <summary>
        /// The standard out output.
        /// </summary>
        public StringBuilder StdOut { get; private set; }
    }

    /// <summary>
    /// Every write goes through the singleton, so an instance used before InitializeOutputCapture
    /// throws NullReferenceException.
    /// </summary>
    public class OutputCaptureWriter : TextWriter
    {
        private OutputCaptureSlot slot;

        /// <summary>
        /// Create an output capture writer
        /// </summary>
        /// <param name="slot"></param>
        public OutputCaptureWriter(OutputCaptureSlot slot) : base(CultureInfo.InvariantCulture)
        {
            this.slot = slot;
        }

        /// <summary>
        /// Returns the Unicode encoding.
        /// </summary>
        public override System.Text.Encoding Encoding
        {
            get
            {
                return Encoding.Unicode;
            }
        }

        public override void Write(string value)
        {
            // Other Write overloads of TextWriter end up calling these string and char overrides,
            // so every console write is routed through the capture.
            OutputCapture.Capture.Write(value, slot, false);
        }

        public override void Write(char value)
        {
            OutputCapture.Capture.Write(value.ToString(), slot, false);
        }

        public override void WriteLine(string value)
        {
            OutputCapture.Capture.Write(value, slot, true);
        }

        public override void WriteLine()
        {
            OutputCapture.Capture.Write(string.Empty, slot, true);
        }
    }
}
