/*
 * Draws numeric labels instead of the tick marks, one for each TickFrequency step from Minimum,
 * along the top edge, spaced in proportion to the control's width.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System;

namespace Oblania.MockUp.CustomControls
{
    public class TickLabelBar : TickBar
    {
        protected override void OnRender(DrawingContext dc)
        {
            Size size = new Size(ActualWidth,
                                    ActualHeight);

            // Example: Minimum 0, Maximum 100, TickFrequency 25 gives 100/25 + 1 = 5; 0 + 25*5 =
            // 125 exceeds 100, so the count drops to 4, and the loop draws labels 0, 25, 50, 75
            // and 100.
            int totalNumOfLine = (int)((Maximum - Minimum) / TickFrequency) + 1;
            // When the last count would place a label beyond Maximum, one count is removed
            // to keep the loop's inclusive bound from drawing past it.
            if (Minimum + TickFrequency * totalNumOfLine > Maximum)
            {
                totalNumOfLine--;
            }

            // Pixels per step: a width of 200 with the example range gives 200*25/100 = 50, so
            // labels start at x = 0, 50, 100, 150 and 200.
            double ticksStos = size.Width * TickFrequency / (Maximum - Minimum);

            string ticksLabel = "";
            FormattedText myText = null;

            int i = 0;
        
                double max = Maximum;
                double min = Minimum;

             for (i = 0; i <= totalNumOfLine; i++)
                {
                    if (i % 1 == 0)
                    {
                        // The step value is rounded to an integer and written in base 10; i % 1 is
                        // always 0, so every step gets a label.
                        ticksLabel = Convert.ToString(Convert.ToInt32(Minimum + TickFrequency * i), 10);
                        myText = new FormattedText(ticksLabel, System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.DarkGray);
                    }

                    // Each label's left edge sits at its step position, so the final label starts
                    // at the right edge.
                    dc.DrawText(myText, new Point(ticksStos * i, 0));
                }
        }
    }
}
