using System;
using System.Windows.Forms;

namespace UpdatePackage
{
  /// <summary>
  /// Shows the wait cursor while it lives; Dispose puts the previous cursor back.
  /// </summary>
  public class HourglassCursor : IDisposable
  {
    private Cursor m_PreviousCursor;

    public HourglassCursor()
    {
      m_PreviousCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
    }

    public void Dispose()
    {
      Cursor.Current = m_PreviousCursor;
    }
  }
}
