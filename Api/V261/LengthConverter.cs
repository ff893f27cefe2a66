/*
 * Turns length values into text and back through the given window's length units; only formatting
 * applies the absolute option, and parsing returns whatever the unit yields.
 */
using System;

namespace OblaLio.Api.V261
{
  using OblaLio.Api.V4;
  public class LengthConverter : ValueConverter
  {
    readonly Window window;
    readonly bool absolute;   
    public LengthConverter(Window window) : this(window, true)
    {
    }
    public LengthConverter(Window window, bool absolute)
    {
      Argument.ObjectIsNotNull("window", window);
      this.window = window;
      this.absolute = absolute;
      Api.KeepAlive(window, true);
    }
    public override string Format(double value)
    {
      // With absolute set, a length of -5 is formatted as 5.
      return window.Units.Length.Format(absolute ? Math.Abs(value) : value);
    }
    public override bool TryParse(string text, out double value)
    {
      return window.Units.Length.TryParse(text, out value);
    }
  }
}
