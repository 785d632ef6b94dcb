/*
 * Uses a named system mutex to keep only one instance of the entry application running, and lets
 * callers check whether another instance already holds it. Every Run and IsRunning overload ends
 * in InternalRun or InternalIsRunning, which name the mutex from a scope prefix, this class's type
 * GUID and the application name. A successful Run keeps the mutex in a static field until Exit
 * closes it. A failed Run can instead bring the other instance's main window to the front. Call
 * Run once at startup and Exit at shutdown.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Reflection;

#pragma warning disable 1591 // disable warning on missing comments

namespace AllaRia.Core
{
    public sealed class SingletonApplication
    {
        /// <summary>
        /// Holds the mutex this process owns after a successful Run. It is null before that and
        /// after Exit, and keeping the reference keeps the mutex open while the application runs.
        /// </summary>
        private static Mutex _mutex;

        public static bool Run()
        {
            return InternalRun(SingletonApplicationScope.None,
                SingletonApplicationOptions.None, GetDefaultApplicationName());
        }

        public static bool Run(SingletonApplicationScope scope)
        {
            return InternalRun(scope, SingletonApplicationOptions.None, GetDefaultApplicationName());
        }

        public static bool Run(SingletonApplicationScope scope, SingletonApplicationOptions options)
        {
            return InternalRun(scope, options, GetDefaultApplicationName());
        }

        public static bool Run(SingletonApplicationScope scope, SingletonApplicationOptions options, string applicationName)
        {
            if (applicationName == null) throw new ArgumentNullException("applicationName");
            // A backslash is rejected because the name follows a "Local\" or "Global\" prefix, and
            // there a backslash marks the kernel object namespace.
            if (applicationName.IndexOf('\\') != -1) throw new ArgumentException("Invalid application name", "applicationName");
            return InternalRun(scope, options, applicationName);
        }

        public static bool IsRunning()
        {
            return InternalIsRunning(SingletonApplicationScope.None, GetDefaultApplicationName());
        }

        public static bool IsRunning(SingletonApplicationScope scope)
        {
            return InternalIsRunning(scope, GetDefaultApplicationName());
        }

        public static bool IsRunning(SingletonApplicationScope scope, string applicationName)
        {
            if (applicationName == null) throw new ArgumentNullException("applicationName");
            if (applicationName.IndexOf('\\') != -1) throw new ArgumentException("Invalid application name", "applicationName");
            return InternalIsRunning(scope, applicationName);
        }

        public static void Exit()
        {
            // Closing the handle lets another process claim the name. Clearing the field makes a
            // second call to Exit harmless.
            if (_mutex != null) {
                _mutex.Close();
                _mutex = null;
            }
        }

        public static string GetDefaultApplicationName()
        {
            // The full name includes the assembly version, so builds with different versions get
            // different mutex names and don't block each other.
            return Assembly.GetEntryAssembly().GetName().FullName;
        }

        private static bool InternalRun(SingletonApplicationScope scope, SingletonApplicationOptions options, string applicationName)
        {
            string mutexName = GetMutexName(scope, applicationName);
            bool createdNew;

            // Passing true for initial ownership gives this thread the mutex only when createdNew
            // is true. When it is false, another process already holds the name.
            Mutex mutex = new Mutex(true, mutexName, out createdNew);

            if (createdNew == false)
            {
                // The handle is closed so this process doesn't keep the other instance's mutex
                // object alive.
                mutex.Close();
                if (IsOptionSet(options, SingletonApplicationOptions.SwitchToCurrentInstance))
                   SwitchToCurrentInstance();
                return false;
            }

            _mutex = mutex;
            return true;
        }

        private static bool InternalIsRunning(SingletonApplicationScope scope, string applicationName)
        {
            bool createdNew = false;
            string mutexName = GetMutexName(scope, applicationName);

            // The probe releases a mutex it had to create, so checking never registers the caller
            // as running. It also returns true inside a process that has already called Run.
            using (Mutex mutex = new Mutex(true, mutexName, out createdNew))
            {
                if (createdNew)
                {
                    mutex.ReleaseMutex();
                }
            }

            return !createdNew;
        }

        private static string GetMutexName(SingletonApplicationScope scope, string applicationName)
        {
            // For example, Local scope and the name "App" give "Local\", then the 36-character
            // hyphenated GUID, then "App".
            return GetMutexScope(scope) + typeof(SingletonApplication).GUID.ToString("D", CultureInfo.InvariantCulture) +
                applicationName;
        }

        private static string GetMutexScope(SingletonApplicationScope scope)
        {
            const string prefix1 = "Local\\";
            const string prefix2 = "Global\\";

            switch (scope)
            {
                case SingletonApplicationScope.Local:
                    return prefix1;

                case SingletonApplicationScope.Global:
                    return prefix2;

                default:
                    // None and any unlisted value add no prefix, so the system picks the default
                    // namespace.
                    return String.Empty;
            }
        }

        private static bool IsOptionSet(SingletonApplicationOptions options, SingletonApplicationOptions option)
        {
            // With options 3 and option 1, 3 & 1 gives 1, so the flag counts as set.
            return ((options & option) == option);
        }

        private static void SwitchToCurrentInstance()
        {
            IntPtr handle = GetCurrentInstanceWindowHandle();
            if (handle != IntPtr.Zero)
            {
                SetForegroundWindow(handle);
            }
        }

        private static void SetForegroundWindow(IntPtr targetWindowHandle)
        {
            IntPtr foregroundWindowHandle = User32.GetForegroundWindow();
            if (targetWindowHandle != foregroundWindowHandle)
            {
                uint targetThreadId = User32.GetWindowThreadProcessId(targetWindowHandle, IntPtr.Zero);
                uint currentThreadId = Kernel32.GetCurrentThreadId();

                if (currentThreadId == targetThreadId)
                {
                    User32.SetForegroundWindow(targetWindowHandle);
                }
                else
                {
                    // Windows limits which thread may change the foreground window. Briefly
                    // sharing input state with the target window's thread lets the call succeed,
                    // and the threads are detached right afterwards.
                    User32.AttachThreadInput(currentThreadId, targetThreadId, true);
                    User32.SetForegroundWindow(targetWindowHandle);
                    User32.AttachThreadInput(currentThreadId, targetThreadId, false);
                }
            }

            // A minimized window is restored even when it was already in the foreground.
            if (User32.IsIconic(targetWindowHandle))
            {
                User32.ShowWindow(targetWindowHandle, User32.ShowWindowCommand.SW_RESTORE);
            }
        }

        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            Process currentProcess = Process.GetCurrentProcess();
            // Candidates match by process name and are confirmed by the same executable path. The
            // current process and processes with no main window are skipped.
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (Process process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    IntPtr handle = process.MainWindowHandle;
                    if (handle != IntPtr.Zero)
                    {
                        try
                        {
                            if (process.MainModule.FileName == currentProcess.MainModule.FileName)
                            {
                                return handle;
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // MainModule throws when the process has exited, and that race is
                            // ignored. Any other failure propagates.
                            if (!process.HasExited)
                                throw;
                        }
                    }
                }
            }

            return IntPtr.Zero;
        }

        private SingletonApplication()
        {
            // Throwing here blocks creating an instance even through reflection, since every
            // member is static.
            throw new NotSupportedException();
        }
    }
}

#pragma warning restore 1591
