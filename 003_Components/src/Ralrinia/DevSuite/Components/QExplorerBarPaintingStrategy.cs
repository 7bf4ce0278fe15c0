/*
 * Measures the pixel size that explorer bar group and item text needs, using the largest of the
 * normal, expanded, hot and pressed fonts so one size fits every state. One overload wraps the
 * text at a given width. The override measures it without a width limit. Both fall back to the
 * base measurement when the configuration yields no font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralrinia.DevSuite.Components
{
  internal class QExplorerBarPaintingStrategy : Ralrinia.DevSuite.Components.Qdsf
  {
    public QExplorerBarPaintingStrategy()
    {
    }

    /// <summary>
    /// Wrapping variant: the text is laid out within maxWidth, so long text adds lines and height
    /// instead of width.
    /// </summary>
    internal virtual Size a(
      string text,
      StringFormat format,
      Control control,
      Ralrinia.DevSuite.Components.QCommandConfiguration configuration,
      Graphics graphics,
      int maxWidth)
    {
      Size size;
      Font font = null;
      // Group configuration is checked first; the item branch only runs when the configuration is
      // not a group configuration.
      Ralrinia.DevSuite.Components.QExplorerBarGroupItemConfiguration groupConfiguration = configuration as Ralrinia.DevSuite.Components.QExplorerBarGroupItemConfiguration;
      Ralrinia.DevSuite.Components.QExplorerBarItemConfiguration itemConfiguration = configuration as Ralrinia.DevSuite.Components.QExplorerBarItemConfiguration;
      // Empty or null text, or a null control, returns Size.Empty before any font lookup.
      if (control == null || text == null || text.Length == 0)
        return Size.Empty;
      if (groupConfiguration != null)
      {
        // Three chained calls fold four state fonts into the one GetBiggestFont picks, so the
        // measured size does not change when a hover or press swaps the font.
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(groupConfiguration.Font, groupConfiguration.FontExpanded, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, groupConfiguration.FontHot, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, groupConfiguration.FontPressed, graphics);
      }
      else if (itemConfiguration != null)
      {
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(itemConfiguration.Font, itemConfiguration.FontExpanded, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, itemConfiguration.FontHot, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, itemConfiguration.FontPressed, graphics);
      }
      if (font != null)
      {
        SizeF textSize = graphics.MeasureString(text, font, maxWidth, format);
        // Rounding up keeps fractional text from clipping, e.g. 40.2 x 13.6 becomes 41 x 14.
        size = new Size((int) Math.Ceiling(textSize.Width), (int) Math.Ceiling(textSize.Height));
      }
      else
        size = base.a(text, format, control, configuration, graphics);
      return size;
    }

    /// <summary>
    /// Unbounded variant used through the base class, with the same font choice as the wrapping
    /// overload.
    /// </summary>
    protected override Size a(
      string text,
      StringFormat format,
      Control control,
      Ralrinia.DevSuite.Components.QCommandConfiguration configuration,
      Graphics graphics)
    {
      Size size;
      Font font = null;
      if (control == null || text == null || text.Length == 0)
        return Size.Empty;
      Ralrinia.DevSuite.Components.QExplorerBarGroupItemConfiguration group = configuration as Ralrinia.DevSuite.Components.QExplorerBarGroupItemConfiguration;
      Ralrinia.DevSuite.Components.QExplorerBarItemConfiguration itemConfiguration = configuration as Ralrinia.DevSuite.Components.QExplorerBarItemConfiguration;
      if (group != null)
      {
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(group.Font, group.FontExpanded, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, group.FontHot, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, group.FontPressed, graphics);
      }
      else if (itemConfiguration != null)
      {
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(itemConfiguration.Font, itemConfiguration.FontExpanded, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, itemConfiguration.FontHot, graphics);
        font = Ralrinia.DevSuite.Components.QControlPaint.GetBiggestFont(font, itemConfiguration.FontPressed, graphics);
      }
      if (font != null)
      {
        // Measuring from PointF.Empty gives no layout width, so text only breaks on its own line
        // breaks.
        SizeF textSize = graphics.MeasureString(text, font, PointF.Empty, format);
        size = new Size((int) Math.Ceiling(textSize.Width), (int) Math.Ceiling(textSize.Height));
      }
      else
        size = base.a(text, format, control, configuration, graphics);
      return size;
    }
  }
}
