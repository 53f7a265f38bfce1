using System;
using System.Drawing;
using System.Windows.Forms;

namespace UpdatePackage
{
  /// <summary>
  /// Progress bar of the progress page: paints the part Value / Maximum filled and raises
  /// ValueChanged when Value changes.
  /// </summary>
  public class CustomProgressBar : UserControl
  {
    private int m_Value = 0;
    private int m_Maximum = 100;

    /// <summary>
    /// Raised when Value changes.
    /// </summary>
    public event EventHandler ValueChanged;

    /// <summary>
    /// Gets or sets the upper bound of Value.
    /// </summary>
    public int Maximum
    {
      get {return m_Maximum;}
      set
      {
        m_Maximum = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets the position; a value outside 0..Maximum throws.
    /// </summary>
    public int Value
    {
      get {return m_Value;}
      set
      {
        if(value < 0 || value > m_Maximum)
        {
          throw new ArgumentOutOfRangeException("Value", value, "Value must lie between 0 and Maximum.");
        }

        if(value != m_Value)
        {
          m_Value = value;
          Invalidate();

          if(null != ValueChanged)
          {
            ValueChanged(this, EventArgs.Empty);
          }
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      if(0 < m_Maximum)
      {
        int width = (int)((long)ClientSize.Width * m_Value / m_Maximum);
        e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, width, ClientSize.Height);
      }
    }
  }
}
