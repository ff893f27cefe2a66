namespace OblaLio.Api.V4
{
  using System;

  /// <summary>Provides a mechanism for detecting objects that no longer have any references.</summary>
  /// <preliminary/>
  public abstract class Disposable : IDisposable
  {
    /// <summary>Destructor allows garbage collector to detect when unreferenced.</summary>
    ~Disposable()
    {
      // Passing false tells overrides that the call comes from finalization rather than from
      // Dispose.
      Dispose(false);
    }

    /// <summary>Gets whether or not the object has been disposed.</summary>
    /// <preliminary/>
    public bool IsDisposed
    {
      get { return disposed; }
    }

    /// <summary>Detects if an object has been disposed.</summary>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    protected void CheckDisposed()
    {
      if (disposed)
        throw new ObjectDisposedException(GetType().Name);
    }

    /// <summary>Disposes of managed resources referenced by this object.</summary>
    /// <param name="disposing">Whether or not dispose was called (as opposed to finalize).</param>
    protected virtual void Dispose(bool disposing)
    {
      // Overrides that skip calling this base leave IsDisposed false.
      disposed = true;
    }

    /// <include file='RefContent.xml' path='reference/members[@name="Dispose"]/*' />
    public void Dispose()
    {
      // A repeated Dispose returns here, so this path runs Dispose(true) at most once.
      if (disposed)
        return;

      try
      {
        Dispose(true);
      }
      finally
      {
        // In finally, so the finalizer is suppressed even when Dispose(true) throws.
        GC.SuppressFinalize(this);
      }
    }

    bool disposed;
  }
}
