/*
 * Owns a single AxisVM COM application instance. Connect creates it and polls until it reports
 * loaded. The Application, Settings and Catalog accessors hand it out only while it is loaded.
 * Disconnect quits AxisVM, releases the COM object and marks the instance disposed, and Dispose
 * just calls Disconnect. Callers must get true from Connect before touching Application, Settings
 * or Catalog, or they get an InvalidOperationException.
 */
using AXISVM_SectionLibraryExporter.Interfaces;
using AxisVM;
using Microsoft.Extensions.Logging;
using System.Runtime.InteropServices;

namespace AXISVM_SectionLibraryExporter.Services
{
    /// <summary>
    /// Manages the connection to AxisVM application, providing centralized access
    /// to the AxisVM application instance and catalog.
    /// THIS IS THE ONLY PLACE where COM objects should be created.
    /// </summary>
    public class AxisVMConnection : IAxisVMConnectionManager, IAxisVMConnection, IDisposable
    {
        private readonly ILogger<AxisVMConnection> _logger;
        /// <summary>
        /// Null until Connect runs and again after Disconnect; IsConnected treats null as not
        /// connected, because null compared with B_TRUE is false.
        /// </summary>
        private IAxisVMApplication? _axisVMApplication;
        /// <summary>
        /// Set by Disconnect; once true, any later Disconnect or Dispose call returns at once.
        /// </summary>
        private bool _disposed = false;

        public AxisVMConnection(ILogger<AxisVMConnection> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Gets whether the connection to AxisVM is currently active and loaded
        /// </summary>
        public bool IsConnected => _axisVMApplication?.Loaded == ELongBoolean.B_TRUE;

        /// <summary>
        /// Gets the connected AxisVM application instance
        /// Throws if not connected
        /// </summary>
        public IAxisVMApplication Application
        {
            get
            {
                if (!IsConnected)
                    throw new System.InvalidOperationException("AxisVM is not connected. Call Connect() first.");
                return _axisVMApplication!;
            }
        }

        /// <summary>
        /// Goes through Application, so it throws when not connected; index 1 is the first model,
        /// in line with the 1-based indexing used on AxisVM collections in these services.
        /// </summary>
        public IAxisVMSettings Settings => Application.Models[1].Settings;
        public IAxisVMCatalog Catalog => Application.Catalog;

        /// <summary>
        /// Establishes connection to AxisVM application
        /// </summary>
        public bool Connect(int maxWaitTimeSeconds = 30)
        {
            // This is a number of 100 ms polls, not milliseconds: 30 seconds gives 30 * 1000 / 100
            // = 300 polls, and 0 seconds gives no polling.
            var maxWaitTime = maxWaitTimeSeconds * 1000 / 100;
            var totalWaitTime = 0;

            try
            {
                Console.WriteLine("Connecting to AxisVM...");
                _axisVMApplication = new AxisVMApplicationClass();

                // Wait for AxisVM to load
                while (_axisVMApplication.Loaded == ELongBoolean.B_FALSE && totalWaitTime < maxWaitTime)
                {
                    System.Threading.Thread.Sleep(100);
                    totalWaitTime++;
                }

                if (_axisVMApplication.Loaded == ELongBoolean.B_TRUE)
                {
                    _axisVMApplication.Visible = ELongBoolean.B_FALSE;
                    Console.WriteLine("Connected to AxisVM successfully");
                    return true;
                }
                else
                {
                    _logger.LogWarning("Timeout waiting for AxisVM to load");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including creating the COM object, is logged and reported as false
                // rather than thrown.
                _logger.LogError(ex, "Failed to connect to AxisVM");
                return false;
            }
        }

        /// <summary>
        /// Disconnects from AxisVM and releases resources
        /// </summary>
        public void Disconnect()
        {
            if (_disposed) return;
            if (_axisVMApplication == null) return;

            try
            {
                try
                {
                    _axisVMApplication.Quit();
                    Console.WriteLine("Disconnected from AxisVM");
                }
                catch (COMException comEx)
                {
                    // Two specific COM error codes are ignored without logging; any other
                    // COMException from Quit is only a warning, and cleanup continues.
                    if (comEx.ErrorCode != unchecked((int)0x800706BA) &&
                        comEx.ErrorCode != unchecked((int)0x800706BE))
                    {
                        _logger.LogWarning("Minor warning during AxisVM shutdown: {Message}", comEx.Message);
                    }
                }
                finally
                {
                    if (_axisVMApplication != null)
                    {
                        // Runs whether or not Quit succeeded; an exception here reaches the outer
                        // catch and is logged as an error.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_axisVMApplication);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during AxisVM cleanup");
            }
            finally
            {
                // Cleared and marked disposed even after errors, so the shutdown work runs at most
                // once.
                _axisVMApplication = null;
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
