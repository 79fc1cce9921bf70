using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
    
namespace GraphLib
{
    /// <summary>
    /// Homogeneous point. When a mat4x4 multiplies it, w is the weight of the matrix's last column,
    /// so w = 1 applies the translation.
    /// </summary>
    struct vec4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public vec4(float inx, float iny, float inz, float inw)
        {
            x = inx;
            y = iny;
            z = inz;
            w = inw;
        }

        /// <summary>
        /// Row-major matrix times column vector. Each output component is one row of El dotted with
        /// (x, y, z, w).
        /// </summary>
        public static vec4 mul(mat4x4 left, vec4 right)
        {
            return new vec4(left.El[0,0] * right.x + left.El[0,1] * right.y + left.El[0,2] * right.z + left.El[0,3] * right.w,
                            left.El[1,0] * right.x + left.El[1,1] * right.y + left.El[1,2] * right.z + left.El[1,3] * right.w,
                            left.El[2,0] * right.x + left.El[2,1] * right.y + left.El[2,2] * right.z + left.El[2,3] * right.w,
                            left.El[3,0] * right.x + left.El[3,1] * right.y + left.El[3,2] * right.z + left.El[3,3] * right.w);
        }

        public static vec4 operator *(mat4x4 left, vec4 right)
        {
            return mul(left, right);
        }

    }

    /// <summary>
    /// Row-major 4x4 matrix. It is a class, so a matrix passed to a method is shared, and changes
    /// made there are seen by the caller.
    /// </summary>
    class mat4x4
    {
        public float[,] El = new float[4,4];
    }
        
    /// <summary>
    /// Graph Class that draws the data sets as a stacked 3D line graph
    /// </summary>
    public class Graph
    {
        /// <summary>
        /// Defines how the colour data for the source rectangle will be generated
        /// </summary>
        private const int SRCCOPY = 13369376;

        private float range;
        //list of the data

        private System.Collections.Generic.List<int[]> data = new System.Collections.Generic.List<int[]>();

        private Point[] plotPoint;

        private Pen axisPen;
        private Pen graphPen;
        private SolidBrush textBrush;
        private SolidBrush whiteBrush;
        private string xLabel, yLabel, zLabel;
        private string text1, text2, text3, text4;

        //the graph containing the bitmap image
        private Graphics graph;
        private Rectangle drawingArea = new Rectangle();
        /// <summary>
        /// Used to copy the bitmap graph to the device's graphics context
        /// Copies a portion of the source device content into a destination device
        /// </summary>
        ///
        /// <param name="hdcDest">Handle ia a graphics device</param>
        /// <param name="nXDest">Specifies the logical x-coordinate of the upper-left corner of the destination rectangle</param>
        /// <param name="nYDest">Specifies the logical y-coordinate of the upper-left corner of the destination rectangle</param>
        /// <param name="nWidth">Logical width of the source and destination rectangles</param>
        /// <param name="nHeight">Logical height of the source and the destination rectangles</param>
        /// <param name="hdcSrc">A handle to a source device context</param>
        /// <param name="nXSrc">Specifies the logical x-coordinate of the upper left corner of the source rectangle</param>
        /// <param name="nYSrc">Specifies the logical y-coordinate of the upper left corner of the source rectangle</param>
        /// <param name="dwRop">Specifies how the colour data for the source rectangle is to be combined with the colour data for the destination rectangle</param>

        [DllImport("coredll.dll")]
        public static extern int BitBlt(IntPtr hdcDest,
                                         int nXDest, int nYDest, int nWidth, int nHeight,
                                         IntPtr hdcSrc,
                                         int nXSrc, int nYSrc,
                                         uint dwRop);
        
        public enum graphOrientation
        {
           Portrait, landscape
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">The x-axis label to be displayed on the graph</param>
        /// <param name="y">The yt-axis label to be displayed on the graph</param>
        /// <param name="z">The z-axis label to be displayed on the graph</param>
        /// <param name="r">Rectangle object containing a set width and height</param>
        public Graph(string x, string y, string z, Rectangle r)
        {
            this.drawingArea = new Rectangle();
            this.drawingArea = r;
            this.xLabel = x;
            this.yLabel = y;
            this.zLabel = z;
            this.textBrush = new SolidBrush(Color.Gray);
            this.graphPen = new Pen(Color.Gray);
            this.axisPen = new Pen(Color.Red);
        }

        public void setTextLeft1(string text)
        {
            this.text1 = text;
        }
        public void setTextRight1(string text)
        {
            this.text2 = text;
        }
        public void setTextLeft2(string text)
        {
            this.text3 = text;
        }
        public void setTextRight2(string text)
        {
            this.text4 = text;
        }
        public void setAxisColour(Color p)
        {
            this.axisPen = new Pen(p);
        }
        public void setGraphColour(Color p)
        {
            this.graphPen = new Pen(p);
        }
        public void setTextColour(Color p)
        {
            this.textBrush = new SolidBrush(p);
        }
        /// <summary>
        /// Sets the size of the grpah
        /// </summary>
        /// <param name="width">Width of the bitmap</param>
        /// <param name="height">Height of the bitmap</param>
        public void SetSize(int width, int height)
        {
            this.drawingArea.Width = width;
            this.drawingArea.Height = height;
        }
        /// <summary>
        /// Replaces the held series with the entries of d. The int arrays themselves are held by
        /// reference, not copied. An empty list throws NullDataException and leaves the previous
        /// data in place. Each array needs at least 100 entries, because indices 0 to 99 are read.
        /// </summary>
        public void setData(System.Collections.Generic.List<int[]> d)
        {
            if(d.Count == 0)
            {
                throw new NullDataException();
            }
            this.data.Clear();
            this.data.AddRange(d);
        }
        /// <summary>
        /// Sets a default size when no width has been given
        /// </summary>
        private void screenType()
        {
            // Only the width marks the size as unset. A zero height with a non-zero width is kept
            // as it is.
            if (this.drawingArea.Width == 0)
            {
                this.drawingArea.Width = 320;
                this.drawingArea.Height = 150;
            }
        }

        /// <summary>
        /// Finds the range for the bottom axis of the graph
        /// </summary>
        /// <returns>Returns the largest valuse from the data</returns>
        private float findRange(System.Collections.Generic.List<int[]> data)
        {
            int graphPointCount;//x-axis
            int dataCount;//y-axis
            float highest = 0;

            // Scans indices 0 to 99 of every series. Because highest starts at 0, data that is all
            // zero or negative gives a range of 0, which drawGraph then draws flat.
            for (dataCount = 0; dataCount < data.Count; dataCount++)
            {
                for (graphPointCount = 0; graphPointCount < 100; graphPointCount++)
                {
                    if (data[dataCount][graphPointCount] > highest)
                    {
                        highest = (float)data[dataCount][graphPointCount];
                    }
                }
            }
            return highest;
        }

        /// <summary>
        /// Draws the graph to the portable windows device
        /// </summary>
        /// <param name="g">Graphics object on which the graph will be drawn</param>
        public void drawGraph(Graphics g)
        {
            if (g == null)
            {
                throw new NullGraphicsException();
            }
            this.graph = g;

            //Checks that there is data to be graphed
            if (this.data.Count == 0)
            {
                throw new NoDataException();
            }

            //must be less than 30 graphs max, otherwise pic too small
            if (this.data.Count > 30)
            {
                throw new DataExceedsMaximumException();
            }

            //Assigns the to be the correct size and setups for proper aspect ratio
            screenType();

            this.whiteBrush = new SolidBrush(Color.White);


            // The whole area is cleared first, because the series polygons only cover the region
            // under each line.
            graph.FillRectangle(whiteBrush, this.drawingArea);

            Int32 p, d;
            // There are 101 points because x runs from 0 to 100 inclusive, with the two end points
            // pinned to the baseline.
            this.plotPoint = new Point[101];
            vec4 cart, screen;

            this.range = findRange(this.data);

            //Scaled transform from cartesian space to screen space
            mat4x4 toScreen = new mat4x4();
            // With the default 320 x 150 area and several series, this gives x' = 1.92x - 2z + 32
            // and y' = 0.16x - 1.5y + z + 108.75. Point (100, 0, 0) lands at (224, 124.75). Each
            // series further back (z = -p) moves 2 px right and 1 px up. A single series gets the
            // wider 0.007 scale, so x = 100 reaches 256.
            toScreen.El[0,0] = this.data.Count == 1 ? this.drawingArea.Width * (0.007f) : this.drawingArea.Width * (0.006f);
            toScreen.El[0,1] = 0f;
            toScreen.El[0,2] = -this.drawingArea.Width / 160f;
            toScreen.El[0,3] = this.drawingArea.Width * (0.1f);
            toScreen.El[1,0] = this.drawingArea.Width / 2000f;
            toScreen.El[1,1] = -this.drawingArea.Height / 100f;
            toScreen.El[1,2] = this.drawingArea.Width / 320f;
            toScreen.El[1,3] = this.drawingArea.Height * (0.725f);
            // Rows 2 and 3 are zero because only screen x and y are read from the result.
            toScreen.El[2,0] = 0;
            toScreen.El[2,1] = 0;
            toScreen.El[2,2] = 0;
            toScreen.El[2,3] = 0;
            toScreen.El[3,0] = 0;
            toScreen.El[3,1] = 0;
            toScreen.El[3,2] = 0;
            toScreen.El[3,3] = 0;

            
            //iterates through the list of arrays
            for (p = data.Count - 1; p > -1; p--)
            {
                //iterates through each data array and stores the points in an array to be graphed
                for (d = 100; d > -1; d--)
                {
                    // Values are scaled so that range maps to 48 units, which is 0.48 of the
                    // height above the baseline (72 px at height 150). A zero range draws every
                    // series flat instead of dividing by zero. Array indices 0 and 100 are never
                    // plotted.
                    if (d == 0 || d == 100) //Add extra values to data graph to create closed polygon shape
                        cart = new vec4(d, 0, -p, 1);
                    else
                        cart = new vec4(d, range == 0 ? 0 : (data[p][d] / range) * 48, -p, 1);

                    screen = toScreen * cart;

                    // The cast truncates toward zero rather than rounding.
                    plotPoint[d] = new Point((Int32)screen.x, (Int32)screen.y);
                }
                try
                {
                    graph.FillPolygon(whiteBrush, plotPoint);//Fill polygon with white
                    graph.DrawPolygon(graphPen, plotPoint);//Draw outline of polygon

                }
                catch (ArgumentNullException ae)
                {
                    throw new ArgumentNullException();
                }
                catch (NullReferenceException ne)
                {
                    throw new NullReferenceException();
                }
            }//END iteration through graph objects

            // drawLabels must run before drawNumbers. drawNumbers moves the shared toScreen matrix
            // down 10 px, which would shift the axes too.
            drawLabels(graph, this.range, toScreen);
            drawNumbers(graph, toScreen);

            //Draw text strings
            Int32 extraFontOffset = (Int32)(drawingArea.Width / 32f);

            // The setTextLeft2 and setTextRight2 strings go on the top row, and the Left1 and
            // Right1 strings go one font height below them. The right-hand column starts at 62.5%
            // of the width.
            displayText(graph, this.text3, (int)(2), 0, 0, extraFontOffset);
            displayText(graph, this.text4, (int)(this.drawingArea.Width * 0.625f), 0, 0, extraFontOffset);
            displayText(graph, this.text1, (int)(2), extraFontOffset, 0, extraFontOffset);
            displayText(graph, this.text2, (int)(this.drawingArea.Width * 0.625f), extraFontOffset, 0, extraFontOffset);
        }

        private void drawNumbers(Graphics graph, mat4x4 toScreen)
        {
            // The font height is a 32nd of the width: 10 px at the default width of 320.
            Int32 fontSize = (Int32)(drawingArea.Width / 32f);

            // Moves every projected point 10 px down so the numbers sit under the axis ticks. The
            // change stays in the caller's matrix.
            toScreen.El[1, 3] += 10f;

            for (Int32 i = 0; i <= 100; i += 10)
            {
                vec4 pos = toScreen * new vec4(i, 0f, 0f, 1f);
                displayTextHorizontalCentred(graph, i.ToString(), (Int32)pos.x, (Int32)(pos.y), 0, fontSize);
            }
        }

        /// <summary>
        /// Draws the x-axis and y-axis, #displays the range on the right-hand side
        /// </summary>
        /// <param name="graph">The graph on which the labels are to be drawn</param>
        /// <param name="range">The top value for x-axis</param>
        private void drawLabels(Graphics graph, float range, mat4x4 toScreen)
        {
            //string font on graph
            Int32 xSize = (Int32)(drawingArea.Width / 32f);

            // The bottom axis runs along the front series (z = 0) from x = 0 to x = 100.
            vec4 cart = new vec4(0, 0f, 0f, 1f);
            vec4 origin = toScreen * cart;

            vec4 cart2 = new vec4(100, 0f, 0f, 1f);
            vec4 right = toScreen * cart2;

            graph.DrawLine(axisPen, (Int32)origin.x, (Int32)origin.y, (Int32)right.x, (Int32)right.y);

            vec4 cart3;
            vec4 tick;

            for (Int32 i = 0; i <= 100; i += 10)
            {
                cart3 = new vec4(i, 0, 0f, 1);
                tick = toScreen * cart3;

                // Ticks hang 5 px below the axis at every 10 units, matching the numbers drawn by
                // drawNumbers.
                graph.DrawLine(axisPen, (Int32)tick.x, (Int32)tick.y, (Int32)tick.x, (Int32)tick.y + 5);
            }


            vec4 start = right;
            // z = 1 - Count is the rearmost series, which is drawn at p = Count - 1. This line
            // runs along the right end, from the front series to the back one.
            cart = new vec4(100, 0f, 1 - data.Count, 1);
            vec4 end = toScreen * cart;

            graph.DrawLine(axisPen, (Int32)start.x, (Int32)start.y, (Int32)end.x, (Int32)end.y);

            start = end;//start where the previous line left off
            // The value axis rises 50 units at the back. Its top tick is labelled with range.
            cart = new vec4(100, 50, 1 - data.Count, 1);
            vec4 right2 = toScreen * cart;

            graph.DrawLine(axisPen, (Int32)start.x, (Int32)start.y, (Int32)right2.x, (Int32)right2.y);

            displayText(graph, this.yLabel, (Int32)(start.x + 10), (Int32)(start.y - 10), 90, xSize);

            //Draw the tick marks for y axis
            cart = new vec4(102, 0, 1 - data.Count, 1);
            vec4 smallLine = toScreen * cart;
            graph.DrawLine(axisPen, (Int32)start.x, (Int32)start.y, (Int32)smallLine.x, (Int32)smallLine.y);
                
            cart = new vec4(104, 0, 1 - data.Count, 1);
            vec4 smallLineText = toScreen * cart;

            // Labels start 10 px right of a point 4 units past the end of the axis.
            displayTextVerticalCentred(graph, "0", (Int32)(smallLineText.x + 10), (Int32)smallLineText.y, 0, xSize);

            cart = new vec4(102, 50, 1 - data.Count, 1);
            vec4 smallLine2 = toScreen * cart;
            graph.DrawLine(axisPen, (Int32)right2.x, (Int32)right2.y, (Int32)smallLine2.x, (Int32)smallLine2.y);
            
            cart = new vec4(104, 50, 1 - data.Count, 1);
            vec4 smallLine2Text = toScreen * cart;

            displayTextVerticalCentred(graph, range.ToString(), (Int32)(smallLine2Text.x + 10), (Int32)(smallLine2Text.y), 0, xSize);

            if (this.data.Count > 1)
            {
                // Integer division truncates toward zero. With 4 series, -3 / 2 = -1, so the label
                // sits by the second series from the front.
                cart = new vec4(100, 0, (1 - data.Count) / 2, 1);
                vec4 graphLineLabelPos = toScreen * cart;

                displayText(graph, this.zLabel, (Int32)(graphLineLabelPos.x + 5), (Int32)(graphLineLabelPos.y + 5), 0, xSize);

                // Places a short mark every fourth series, starting with the front one.
                for (Int32 i = 0; i < this.data.Count; i += 4)
                {
                    cart = new vec4(100, 0, -i, 1);
                    vec4 graphLineStart = toScreen * cart;

                    cart = new vec4(101.4f, -1.4f, -i, 1);
                    vec4 graphLineEnd = toScreen * cart;

                    graph.DrawLine(axisPen, (Int32)graphLineStart.x, (Int32)graphLineStart.y, (Int32)graphLineEnd.x, (Int32)graphLineEnd.y);
                }
            }
            
            // The label is placed two font heights plus 10 px below the front origin, under the
            // tick numbers.
            displayText(graph, this.xLabel, (int)origin.x, (int)(origin.y + 10 + xSize * 2), 0, xSize);
        }
        /// <summary>
        /// Displays the given text string on the graphics context
        /// </summary>
        /// <param name="graph">Graph which the text should be displayed</param>
        /// <param name="textToDisplay">String to be printed on the bitmap</param>
        /// <param name="x">The x-coordinate of the point at which to start drawing the string</param>
        /// <param name="y">The y-coordinate of the point at which to start drawing the string</param>
        /// <param name="angleToRotate">The angle in which the text should be oriented</param>
        private void displayText(Graphics graph, string textToDisplay, Int32 x, Int32 y, Int32 angleToRotate, Int32 fontSize)
        {
            LogFont myLogFont = new LogFont();
            myLogFont.Height = fontSize;
            // LOGFONT escapement is measured in tenths of a degree.
            myLogFont.Escapement = angleToRotate * 10;
            myLogFont.Orientation = myLogFont.Escapement; //just in case
            myLogFont.FaceName = "font";
            myLogFont.CharSet = LogFontCharSet.Default;
            myLogFont.OutPrecision = LogFontPrecision.Default;
            myLogFont.ClipPrecision = LogFontClipPrecision.Default;
            myLogFont.Quality = LogFontQuality.ClearType;
            myLogFont.PitchAndFamily = LogFontPitchAndFamily.Default;
            Font f = new Font(myLogFont.FaceName, myLogFont.Height, GraphicsUnit.Pixel);
            // The text is drawn at (0, 0) after the origin is moved to (x, y) and rotated. A
            // positive angle turns the text counter-clockwise on screen, because RotateTransform
            // turns clockwise when y points down.
            graph.TranslateTransform(x, y);
            graph.RotateTransform(-angleToRotate);



            graph.DrawString(textToDisplay, f, textBrush, 0, 0, new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap));
            // Clears the transform, including any the caller had set, so later drawing is not
            // offset or rotated.
            graph.ResetTransform();
        }

        private void displayTextHorizontalCentred(Graphics graph, string textToDisplay, Int32 x, Int32 y, Int32 angleToRotate, Int32 fontSize)
        {
            LogFont myLogFont = new LogFont();
            myLogFont.Height = fontSize;
            myLogFont.Escapement = angleToRotate * 10;
            myLogFont.Orientation = myLogFont.Escapement; //just in case
            myLogFont.FaceName = "font";
            myLogFont.CharSet = LogFontCharSet.Default;
            myLogFont.OutPrecision = LogFontPrecision.Default;
            myLogFont.ClipPrecision = LogFontClipPrecision.Default;
            myLogFont.Quality = LogFontQuality.ClearType;
            myLogFont.PitchAndFamily = LogFontPitchAndFamily.Default;
            Font f = new Font(myLogFont.FaceName, myLogFont.Height, GraphicsUnit.Pixel);

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // The box is 20 font heights wide and centred on x, one font height tall with its top
            // at y. The string is centred within it.
            RectangleF bounds = new Rectangle(x - fontSize * 10, y, fontSize * 20, (Int32)(fontSize));
            
            graph.DrawString(textToDisplay, f, textBrush, bounds, format);
        }

        private void displayTextVerticalCentred(Graphics graph, string textToDisplay, Int32 x, Int32 y, Int32 angleToRotate, Int32 fontSize)
        {
            LogFont myLogFont = new LogFont();
            myLogFont.Height = fontSize;
            myLogFont.Escapement = angleToRotate * 10;
            myLogFont.Orientation = myLogFont.Escapement; //just in case
            myLogFont.FaceName = "font";
            myLogFont.CharSet = LogFontCharSet.Default;
            myLogFont.OutPrecision = LogFontPrecision.Default;
            myLogFont.ClipPrecision = LogFontClipPrecision.Default;
            myLogFont.Quality = LogFontQuality.ClearType;
            myLogFont.PitchAndFamily = LogFontPitchAndFamily.Default;
            Font f = new Font(myLogFont.FaceName, myLogFont.Height, GraphicsUnit.Pixel);

            // Subtracting half the font height centres the text vertically on y. This is integer
            // division, so a 10 px font gives 5.
            graph.DrawString(textToDisplay, f, textBrush, x, y - fontSize / 2, new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap));
        }
    }
}
