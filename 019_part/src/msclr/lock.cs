using System;
using System.Threading;

namespace msclr
{
  /// <summary>
  /// msclr::lock of &lt;msclr/lock.h&gt;: holds the object's monitor from construction until
  /// Dispose.
  /// </summary>
  public sealed class @lock : IDisposable
  {
    private readonly object m_object;
    private bool m_locked;

    public @lock(object _object)
    {
      m_object = _object;
      Monitor.Enter(m_object, ref m_locked);
    }

    public void Dispose()
    {
      if (m_locked)
      {
        Monitor.Exit(m_object);
        m_locked = false;
      }
    }
  }
}
