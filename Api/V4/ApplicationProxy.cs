namespace OblaLio.Api.V4 {
    using System;
    using Windows = System.Windows.Forms;
    using OblaLio.Api.V4.Geometry;

    /// <summary>
    /// Serializable so it can be returned by value across the remoting boundary.
    /// </summary>
    [System.Serializable]
    public struct ApplicationVersion {
        readonly int releaseNumber;
        readonly int servicePack;

        public ApplicationVersion(int releaseNumber, int servicePack) {
            this.releaseNumber = releaseNumber;
            this.servicePack = servicePack;
        }

        public int ReleaseNumber {
            get { return this.releaseNumber; }
        }

        public int ServicePack {
            get { return this.servicePack; }
        }
    }

    /// <summary>
    /// Serializable so the handle can be returned to the client by value.
    /// </summary>
    [System.Serializable()]
    class Win32Window : Windows.IWin32Window {
        IntPtr handle;
        public Win32Window(IntPtr handle) {
            this.handle = handle;
        }

        public IntPtr Handle {
            get { return this.handle; }
        }
    }

    public static class Application {
        #region Events
        public static event EventHandler<MenuEventArgs> ContextMenuOpening {
            // Every add and remove wraps the delegate in a new shim, so removal only works if the
            // shim compares equal by the delegate it holds.
            add { SingleCall.Add_ContextMenuOpening(new EventHandlerShim<MenuEventArgs>(value)); }
            remove { SingleCall.Remove_ContextMenuOpening(new EventHandlerShim<MenuEventArgs>(value)); }
        }

        public static event EventHandler<EventArgs> SessionRolled {
            add { SingleCall.Add_SessionRolled(new EventHandlerShim<EventArgs>(value)); }
            remove { SingleCall.Remove_SessionRolled(new EventHandlerShim<EventArgs>(value)); }
        }

        public static event EventHandler<SessionChangedEventArgs> SessionChanged {
            add { SingleCall.Add_SessionChanged(new EventHandlerShim<SessionChangedEventArgs>(value)); }
            remove { SingleCall.Remove_SessionChanged(new EventHandlerShim<SessionChangedEventArgs>(value)); }
        }

        static ApplicationSingleCall SingleCall {
            get {
               // A new proxy per access; each call goes to the server independently.
               return new ApplicationSingleCall();
            }
        }
        #endregion
        #region Methods
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CreateProcess")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern bool CreateProcess(string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, bool bInheritHandles, uint dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr hObject);
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        struct STARTUPINFO
        {
            public uint cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public uint dwX;
            public uint dwY;
            public uint dwXSize;
            public uint dwYSize;
            public uint dwXCountChars;
            public uint dwYCountChars;
            public uint dwFillAttribute;
            public uint dwFlags;
            public short wShowWindow;
            public short cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        struct PROCESS_INFORMATION { public IntPtr hProcess; public IntPtr hThread; public uint dwProcessId; public uint dwThreadId; }
        /// <summary>
        /// Returns the running application if one is reachable, otherwise launches it and waits up
        /// to timeout milliseconds for the named "OblaLio Ready" event; null if the launch fails
        /// or the wait times out.
        /// </summary>
        public static System.Diagnostics.Process Start(int timeout) {
            System.Diagnostics.Process process = MainProcess;
            if (process != null)
                return process;
            // The event is created before launching so a signal sent during startup is not missed;
            // manual reset keeps it signalled for the wait.
            using (System.Threading.EventWaitHandle ready = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, "OblaLio Ready")) {
                try {
                    string processPath = "OblaLio.exe";
                    string exeFolder = OblaLioFolder;
                    // With no known install folder, the relative name is resolved against the
                    // current directory.
                    if (exeFolder != null)
                        processPath = System.IO.Path.Combine(exeFolder, processPath);
                    if (!System.IO.File.Exists(processPath))
                        throw new System.IO.FileNotFoundException("File not found:" + processPath);
                    STARTUPINFO startupInfo = new STARTUPINFO();
                    PROCESS_INFORMATION processInfo = new PROCESS_INFORMATION();
                    // Starts the application without its splash screen.
                    string commandLine = "\"" + processPath + "\" /splash=false";
                    bool success = CreateProcess(processPath, commandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref startupInfo, out processInfo);
                    if (success == false)
                        return null;
                    CloseHandle(processInfo.hThread);
                    CloseHandle(processInfo.hProcess);
                    process = System.Diagnostics.Process.GetProcessById((int)processInfo.dwProcessId);
                    if (process == null)
                        return null;
                }
                catch (System.Exception ex) {
                    throw ex;
                }
                return ready.WaitOne(timeout, false) ? process : null;
            }
        }
        static string exeFolder;
        static string OblaLioFolder {
            get {
                // Caches the folder once found; a null result is not cached and is looked up again
                // on the next call.
                return exeFolder != null ? exeFolder : (exeFolder = GetOblaLioFolder());
            }
        }
        static string GetOblaLioFolder() {
            System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // A GAC-installed assembly finds the install location through a registry key named
            // after its own four-part version; otherwise the install folder is the parent of this
            // assembly's folder.
            if (thisAssembly.GlobalAssemblyCache) {
                string regKey = "OblaLio." + thisAssembly.GetName().Version.ToString(4);
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(regKey, false)) {
                    if (key == null)
                        return null;
                    string path = RegistryHelper.ExpandPath(key, "Location");
                    string exeFolder = System.IO.Path.GetDirectoryName(path);
                    return exeFolder;
                }
            }
            else {
                string exeFolder = System.IO.Path.GetDirectoryName(thisAssembly.Location);
                string targetFolder = System.IO.Path.GetDirectoryName(exeFolder);
                return targetFolder;
            }
        }
        
        public static void Exit() {
            using (System.Diagnostics.Process process = MainProcess) {
                if (process == null)
                    return;
                // Asks the main window to close first and only kills the process if that request
                // could not be sent.
                if (process.CloseMainWindow() == false)
                    process.Kill();
            }
        }
        #endregion
        #region Properties
        public static System.Diagnostics.Process MainProcess {
            get {
                try {
                    System.Diagnostics.Process process = SingleCall.MainProcess;
                    // Reopens the process by id on the client side; a remoting failure means no
                    // server is running and yields null.
                    return System.Diagnostics.Process.GetProcessById(process.Id, process.MachineName);
                }
                catch (System.Runtime.Remoting.RemotingException) {
                    return null;
                }
            }
        }
        #endregion
        public static Windows.IWin32Window MainWindow {
            get {
                return SingleCall.MainWindow;
            }
        }
        public static void BringToFront() {
            SingleCall.BringToFront();
        }

        public static void ReportStatus(string message, StatusMessageType type, Task task) {
            SingleCall.ReportStatus(message, type, new TaskShim(task));
        }

        public static bool CheckLicense(string name) {
            return SingleCall.CheckLicense(name);
        }

        public static ApplicationVersion Version {
            get {
                return SingleCall.Version;
            }
        }

        /// <summary>
        /// Gets or sets the user's options. The value is a copy: change it and assign it back.
        /// </summary>
        public static Options UserOptions {
            get {
                return SingleCall.UserOptions;
            }
            set {
                SingleCall.UserOptions = value;
            }
        }
    }
}
