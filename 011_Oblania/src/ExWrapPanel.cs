using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Lays children left to right and starts a new line when the next one no longer fits. Each line is
/// aligned on its own.
/// </summary>
public class ExWrapPanel : Panel
{

   /// <summary>
   /// Separate from FrameworkElement.HorizontalAlignment; it aligns items within each line. A
   /// change re-arranges without re-measuring.
   /// </summary>
   public static readonly DependencyProperty HorizontalAlignmentProperty = DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(ExWrapPanel), new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.AffectsArrange));

   /// <summary>
   /// Gets or sets a value indicating whether the items are aligned at the left, center, 
   /// or right of the control.
   /// </summary>
   public HorizontalAlignment HorizontalAlignment
   {
      get
      {
         return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty);
      }
      set
      {
         SetValue(HorizontalAlignmentProperty, value);
      }
   }

   protected override Size MeasureOverride(Size constraint)
   {
      Size curLineSize = new Size();
      Size panelSize = new Size();
      UIElementCollection children = InternalChildren;
      for (int i = 0; i < children.Count; i++)
      {
         UIElement child = children[i];
         // Each child is measured against the whole panel size, so one child may take the full
         // width.
         child.Measure(constraint);
         Size sz = child.DesiredSize;
         if (curLineSize.Width + sz.Width > constraint.Width) //need to switch to another line
         {
            panelSize.Width = Math.Max(curLineSize.Width, panelSize.Width);
            panelSize.Height += curLineSize.Height;
            // The child that did not fit opens the next line.
            curLineSize = sz;
            if (sz.Width > constraint.Width) //if the element is wider then the constraint - give it a separate line
            {
               panelSize.Width = Math.Max(sz.Width, panelSize.Width);
               panelSize.Height += sz.Height;
               // An oversized line is closed at once so the next child starts fresh.
               curLineSize = new Size();
            }
         }
         else //continue to accumulate a line
         {
            curLineSize.Width += sz.Width;
            curLineSize.Height = Math.Max(sz.Height, curLineSize.Height);
         }
      }
      //the last line size, if any need to be added
      panelSize.Width = Math.Max(curLineSize.Width, panelSize.Width);
      // Example: width 100, widths 40, 40, 30 with heights 10, 20, 15 give lines 80x20 and 30x15,
      // so 80x35. With no children the size is 0x0; with infinite width nothing wraps.
      panelSize.Height += curLineSize.Height;
      return panelSize;
   }

   protected override Size ArrangeOverride(Size arrangeBounds)
   {
      int firstInLine = 0;
      Size curLineSize = new Size();
      double accumulatedHeight = 0;
      UIElementCollection children = InternalChildren;

      for (int i = 0; i < children.Count; i++)
      {
         Size sz = children[i].DesiredSize;
         // Wrapping must match MeasureOverride exactly, or lines will not fit the measured size.
         if (curLineSize.Width + sz.Width > arrangeBounds.Width) //need to switch to another line
         {
            //arrange the line
            ArrangeLine(accumulatedHeight, curLineSize, arrangeBounds.Width, firstInLine, i);

            accumulatedHeight += curLineSize.Height;
            curLineSize = sz;

            if (sz.Width > arrangeBounds.Width) //if the element is wider then the constraint - give it a separate line
            {              
               //arrange the line
               ArrangeLine(accumulatedHeight, sz, arrangeBounds.Width, i, i + 1);

               accumulatedHeight += sz.Height;
               curLineSize = new Size();
               firstInLine = i + 1;
            }
            else
            {
               firstInLine = i;
            }
         }
         else //continue to accumulate a line
         {
            curLineSize.Width += sz.Width;
            curLineSize.Height = Math.Max(sz.Height, curLineSize.Height);
         }
      }

      //arrange the last line, if any
      if (firstInLine < children.Count)
      {
         ArrangeLine(accumulatedHeight, curLineSize, arrangeBounds.Width, firstInLine, children.Count);
      }

      return arrangeBounds;
   }

   private void ArrangeLine(double y, Size lineSize, double panelWidth, int start, int end)
   {
      double x = 0;
      if (this.HorizontalAlignment == HorizontalAlignment.Center)
      {
         // Example: panel 100, line 60 gives x = 20. A line wider than the panel gets a negative x
         // and spills past both edges.
         x = (panelWidth - lineSize.Width) / 2;
      }
      else if (this.HorizontalAlignment == HorizontalAlignment.Right)
      {
         x = panelWidth - lineSize.Width;
      }
      UIElementCollection children = InternalChildren;
      for (int i = start; i < end; i++)
      {
         UIElement child = children[i];
         // Every child in a line gets the line's height, the tallest child's.
         child.Arrange(new Rect(x, y, child.DesiredSize.Width, lineSize.Height));
         x += child.DesiredSize.Width;
      }
   }
}
