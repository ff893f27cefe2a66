/*
 * Base class whose public Dispose runs the virtual Dispose(true) and suppresses finalization,
 * while the finalizer calls Dispose(false) instead.
 */
using System;

namespace OblaLio.Api.V261
{
	[Serializable]
	public abstract class Disposable: IDisposable
	{
		[NonSerialized] bool disposed;
		~Disposable()
		{
			Dispose(false);
		}
		public bool IsDisposed
		{
			get
			{
				return disposed;
			}
		}
		protected void CheckDisposed()
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().FullName);
		}
		/// <summary>
		/// Overrides must call this base, or the flag stays false and CheckDisposed never throws.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			disposed = true;
		}
		public void Dispose()
		{
			if (disposed)
				return;
			try
			{
				Dispose(true);
			}
			finally
			{
				GC.SuppressFinalize(this);
			}
		}
	}
}
