/*
 * Lays out children left to right and starts a new line when the next child's desired width would
 * push the current line past the available width. Each line is then shifted left, centered or
 * right according to HorizontalContentAlignment. MeasureOverride and ArrangeOverride break lines
 * by the same rule, so the lines that get arranged match the size reported at measure time.
 * ArrangeLine places one finished line at a given top offset, and a child wider than the whole
 * width gets a line of its own.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

namespace Oblania.UI.Controls
{
    public class AlignableWrapPanel : Panel
    {
        /// <summary>
        /// Registered with AffectsArrange only: alignment moves children within their lines but
        /// does not change the panel's desired size, so a change re-runs arrange and not measure.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
            DependencyProperty.Register("HorizontalContentAlignment",
                                        typeof(HorizontalAlignment),
                                        typeof(AlignableWrapPanel),
                                        new FrameworkPropertyMetadata(
                                            HorizontalAlignment.Left,
                                            FrameworkPropertyMetadataOptions.AffectsArrange));

        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size desired = new Size();
            Size fieldSize = new Size();

            UIElementCollection children = this.InternalChildren;

            foreach (UIElement child in children)
            {
                // Each child is measured against the full constraint rather than the width left on
                // the line, so its DesiredSize can be compared with the whole width below.
                child.Measure(constraint);

                Size childSize = child.DesiredSize;

                // Wrap test. With width 100 and children 40, 50 and 30 wide, the third child gives
                // 90 + 30 > 100, so a 90-wide line is closed and the 30-wide child starts the next
                // one. For the first child the closed line is empty and adds nothing.
                if (fieldSize.Width + childSize.Width > constraint.Width)
                {
                    desired.Width = Math.Max(fieldSize.Width, desired.Width);
                    desired.Height += fieldSize.Height;
                    fieldSize = childSize;

                    // A child wider than the whole constraint counts as a complete line by itself,
                    // and the running line is reset.
                    if (childSize.Width > constraint.Width)
                    {
                        desired.Width = Math.Max(childSize.Width, desired.Width);
                        desired.Height += childSize.Height;
                        fieldSize = new Size();
                    }
                }
                else
                {
                    fieldSize.Width += childSize.Width;
                    fieldSize.Height = Math.Max(childSize.Height, fieldSize.Height);
                }
            }

            // Последняя линейка
            desired.Width = Math.Max(fieldSize.Width, desired.Width);
            desired.Height += fieldSize.Height;

            return desired;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Int32 firstInLine = 0;
            Size curLineSize = new Size();
            double accumulatedHeight = 0;

            UIElementCollection children = this.InternalChildren;

            for (Int32 i = 0; i < children.Count; i++)
            {
                Size childSize = children[i].DesiredSize;

                // A line is placed only once the child that overflows it is seen, because the
                // alignment offset needs the line's final width.
                if (curLineSize.Width +
                     childSize.Width > arrangeBounds.Width)
                {
                    // Now that we know that the current line won't fit,
                    // arrange the children in the current line.
                    ArrangeLine(accumulatedHeight, curLineSize,
                                arrangeBounds.Width, firstInLine, i);

                    accumulatedHeight += curLineSize.Height;
                    curLineSize = childSize;
                    firstInLine = i;
                    // The oversized child is placed at once on its own line, and firstInLine moves
                    // past it to i + 1.
                    if (childSize.Width > arrangeBounds.Width)
                    {
                        ArrangeLine(accumulatedHeight, childSize, arrangeBounds.Width, i, i + 1);
                        accumulatedHeight += childSize.Height;
                        curLineSize = new Size();
                        firstInLine = i + 1;
                    }
                }
                else
                {
                    curLineSize.Width += childSize.Width;
                    if (childSize.Height > curLineSize.Height)
                        curLineSize.Height = childSize.Height;
                }
            }

            // If the last child was oversized, firstInLine already equals the count and no line is
            // pending.
            if (firstInLine < children.Count)
                ArrangeLine(accumulatedHeight, curLineSize,
                            arrangeBounds.Width, firstInLine, children.Count);

            return (arrangeBounds);
        }

        private void ArrangeLine(double y, Size lineSize,
                                 double boundsWidth,
                                 Int32 start, Int32 end)
        {
            double x = 0;

            // Left, and any other value such as Stretch, keeps x at 0. Centering the 90-wide line
            // in 100 gives x = 5, and Right gives 10. A single oversized child gets a negative
            // offset, so when centered it overhangs both edges.
            if (HorizontalContentAlignment == HorizontalAlignment.Center)
                x = (boundsWidth - lineSize.Width) / 2;
            else if (HorizontalContentAlignment == HorizontalAlignment.Right)
                x = boundsWidth - lineSize.Width;

            UIElementCollection children = this.InternalChildren;
            for (Int32 i = start; i < end; i++)
            {
                UIElement child = children[i];
                // Each child gets its own desired width and the full line height.
                child.Arrange(new Rect(x, y, child.DesiredSize.Width, lineSize.Height));
                x += child.DesiredSize.Width;
            }
        }
    }
}
