/*
 * Publishes the API's SingleCall types over .NET Remoting and lets another process reach them.
 * InitializeServer runs in the host. It registers a channel and exposes each type under a fixed
 * "V4."-prefixed URI. InitializeClient registers a channel, finds the host with GetServerProcess,
 * and maps each type to the root URL for that process's id plus the same URI. Once the client
 * registration is done, creating one of these types with new yields a proxy to the host rather
 * than a local object.
 */
using System.Diagnostics;
using System.Runtime.Remoting;
using OblaLio.Api.V4.Extensibility;

namespace OblaLio.Api.V4.Internal
{
  public static class Remoting
  {
    public static void InitializeServer()
    {
      // Incoming calls arrive over the channel registered here; the registrations below only name
      // what can be served on it.
      IpcHelper.RegisterServerChannel();

      // SingleCall mode makes the host build a new instance for every incoming call and drop it
      // afterwards, so no state is kept in these objects between calls.
      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Extensibility.AddInSingleCall), "V4.AddInSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(ApplicationSingleCall), "V4.ApplicationSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(DocumentSingleCall), "V4.DocumentSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(WindowSingleCall), "V4.WindowSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(CommandSingleCall), "V4.CommandSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(CustomPropertySingleCall), "V4.CustomPropertySingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(MaterialSingleCall), "V4.MaterialSingleCall",
          WellKnownObjectMode.SingleCall);

      // The URI string is what the client uses to reach this type, so it is repeated exactly in
      // InitializeClient; the type's namespace qualifier does not appear in it.
      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(DesignBody.DesignBodySingleCall), "V4.DesignBodySingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(DesignCurveSingleCall), "V4.DesignCurveSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(ComponentSingleCall), "V4.ComponentSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(DatumPlaneSingleCall), "V4.DatumPlaneSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(LayerSingleCall), "V4.LayerSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(NoteSingleCall), "V4.NoteSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(PartSingleCall), "V4.PartSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(CoordinateSystemSingleCall), "V4.CoordinateSystemSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Modeler.BodySingleCall), "V4.BodySingleCall",
          WellKnownObjectMode.SingleCall);

      // The geometry types follow the same pattern, each under its own URI in the flat "V4."
      // naming rather than under a geometry prefix.
      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.PlaneSingleCall), "V4.PlaneSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.CylinderSingleCall), "V4.CylinderSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.ConeSingleCall), "V4.ConeSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.SphereSingleCall), "V4.SphereSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.TorusSingleCall), "V4.TorusSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.NurbsSurfaceSingleCall), "V4.NurbsSurfaceSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.LineSingleCall), "V4.LineSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.CircleSingleCall), "V4.CircleSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.EllipseSingleCall), "V4.EllipseSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.NurbsCurveSingleCall), "V4.NurbsCurveSingleCall",
          WellKnownObjectMode.SingleCall);

      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.CurveSegmentSingleCall), "V4.CurveSegmentSingleCall",
          WellKnownObjectMode.SingleCall);

      // A type added to the API must be registered here and in InitializeClient with the same URI,
      // or clients that create it get a local object instead of a proxy.
      RemotingConfiguration.RegisterWellKnownServiceType(
          typeof(Geometry.MatrixSingleCall), "V4.MatrixSingleCall",
          WellKnownObjectMode.SingleCall);
    }

    /// <summary>
    /// Must run in the calling process before it first creates any of these types, since only types
    /// registered by then are turned into proxies.
    /// </summary>
    public static void InitializeClient()
    {
      // As on the server, a channel is registered first, because the proxies created later send
      // their calls through a registered channel.
      IpcHelper.RegisterServerChannel();

      // The root URL comes from the host's process id, so each proxy targets that one running
      // instance. If GetServerProcess finds no host it returns null, and reading Id throws a
      // NullReferenceException before any client type is registered.
      string rootUrl = IpcHelper.FormatUrlRoot(GetServerProcess().Id);

      // Each URL is rootUrl followed by the URI that InitializeServer registered for the same
      // type.
      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Extensibility.AddInSingleCall), rootUrl + "V4.AddInSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(ApplicationSingleCall), rootUrl + "V4.ApplicationSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(DocumentSingleCall), rootUrl + "V4.DocumentSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(WindowSingleCall), rootUrl + "V4.WindowSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(CommandSingleCall), rootUrl + "V4.CommandSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(CustomPropertySingleCall), rootUrl + "V4.CustomPropertySingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(MaterialSingleCall), rootUrl + "V4.MaterialSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(DesignBody.DesignBodySingleCall), rootUrl + "V4.DesignBodySingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(DesignCurveSingleCall), rootUrl + "V4.DesignCurveSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(ComponentSingleCall), rootUrl + "V4.ComponentSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(DatumPlaneSingleCall), rootUrl + "V4.DatumPlaneSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(LayerSingleCall), rootUrl + "V4.LayerSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(NoteSingleCall), rootUrl + "V4.NoteSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(PartSingleCall), rootUrl + "V4.PartSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(CoordinateSystemSingleCall), rootUrl + "V4.CoordinateSystemSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Modeler.BodySingleCall), rootUrl + "V4.BodySingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.PlaneSingleCall), rootUrl + "V4.PlaneSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.CylinderSingleCall), rootUrl + "V4.CylinderSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.ConeSingleCall), rootUrl + "V4.ConeSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.SphereSingleCall), rootUrl + "V4.SphereSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.TorusSingleCall), rootUrl + "V4.TorusSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.NurbsSurfaceSingleCall), rootUrl + "V4.NurbsSurfaceSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.LineSingleCall), rootUrl + "V4.LineSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.CircleSingleCall), rootUrl + "V4.CircleSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.EllipseSingleCall), rootUrl + "V4.EllipseSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.NurbsCurveSingleCall), rootUrl + "V4.NurbsCurveSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.CurveSegmentSingleCall), rootUrl + "V4.CurveSegmentSingleCall");

      RemotingConfiguration.RegisterWellKnownClientType(
          typeof(Geometry.MatrixSingleCall), rootUrl + "V4.MatrixSingleCall");
    }

    /// <summary>
    /// Picks the process the client should connect to, or null when no process with one of the
    /// known names is running.
    /// </summary>
    static Process GetServerProcess()
    {
      // Names are tried in this order, so a running "OblaLio" is picked before "OblaLio.vshost".
      string[] processNames = { "OblaLio", "OblaLio.vshost" };

      // When this code already runs in a process carrying one of the names, that process is the
      // host itself and is returned without a search.
      Process currentProcess = Process.GetCurrentProcess();
      string currentProcessName = currentProcess.ProcessName;
      // string.Compare with ignoreCase true makes the match case-insensitive, so a process named
      // "oblalio" also matches.
      foreach (string processName in processNames)
        if (string.Compare(currentProcessName, processName, true) == 0)
          return currentProcess;

      // Otherwise the names are tried in array order, and a process for the first name that has
      // any is returned. With several instances of one name, the pick depends on the order
      // GetProcessesByName returns them in.
      foreach (string processName in processNames)
      {
        Process[] serverProcesses = Process.GetProcessesByName(processName);
        // The loop body returns at once, so this takes only the first element and moves on to the
        // next name when the array is empty.
        foreach (Process serverProcess in serverProcesses)
          return serverProcess;
      }

      // Reached only when no process with either name exists.
      return null;
    }
  }
}
