/*
 * Turns angle values into text and back through the angle units of the given window, so output
 * follows that window's current unit settings.
 */
using System;

namespace OblaLio.Api.V261
{
  using OblaLio.Api.V4;
  public class AngleConverter : ValueConverter
  {
    readonly Window window;
    readonly bool absolute;
    /// <summary>
    /// Absolute formatting is the default, so -30 and 30 format alike.
    /// </summary>
    public AngleConverter(Window window) : this(window, true)
    {
    }
    public AngleConverter(Window window, bool absolute)
    {
      Argument.ObjectIsNotNull("window", window);
      this.window = window;
      this.absolute = absolute;
      Api.KeepAlive(window, true);
    }
    public override string Format(double value)
    {
      return window.Units.Angle.Format(absolute ? Math.Abs(value) : value);
    }
    public override bool TryParse(string text, out double value)
    {
      return window.Units.Angle.TryParse(text, out value);
    }
  }
}
