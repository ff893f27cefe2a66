using System.Diagnostics;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace OblaLio.Api.V4.Internal
{
  /// <summary>
  /// Names each process's IPC port after its process id, so a client finds its host's services
  /// from the host's process id alone.
  /// </summary>
  internal static class IpcHelper
  {
    /// <summary>
    /// Opens this process's IPC channel once; later calls find it registered and return.
    /// </summary>
    public static void RegisterServerChannel()
    {
      // An IpcChannel registers under the name "ipc".
      if (ChannelServices.GetChannel("ipc") != null)
        return;
      ChannelServices.RegisterChannel(new IpcChannel(FormatPortName(Process.GetCurrentProcess().Id)), false);
    }

    public static string FormatUrlRoot(int processId)
    {
      return "ipc://" + FormatPortName(processId) + "/";
    }

    static string FormatPortName(int processId)
    {
      return "OblaLio." + processId;
    }
  }
}
