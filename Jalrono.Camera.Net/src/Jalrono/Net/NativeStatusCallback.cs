/*
 * Holds a pointer to a native CStatusCallback and exposes disposal through IDisposable.
 */
namespace Jalrono.Net
{
  using Jalrono.Camera;
  using System;

  public partial class NativeStatusCallback : IDisposable
  {
    unsafe private CStatusCallback* m_pNativeObject;
    public unsafe NativeStatusCallback( CStatusCallback* pNativeObject )
    {
      // A null argument leaves the field at its default null.
      if( pNativeObject != null )
      {
        m_pNativeObject = pNativeObject;
      }
    }

    public bool IsDisposed { get; private set; }

    public void Dispose() 
    {
      Dispose(true);
      // Skips finalization, since disposal has already run.
      GC.SuppressFinalize(this);
    }

  }
}
