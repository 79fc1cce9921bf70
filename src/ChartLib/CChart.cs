using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ChartLib
{
    public class CChart
    {
        // Define an enumerator of "Histogram" and "Noise" to make determining graph types
        public enum GRAPHTYPE
        {
            /// <summary>
            /// Noise draws 10 px bars with gaps, and Histogram draws 2 px bars with no gaps.
            /// </summary>
            Noise = 0,
            Histogram = 1
        }

        #region graphic enumerators

        // Create a enumerator of graph graphic constants
        private enum GRAPHCONSTS
        {
            // Graph Axis start X value
            startX = 0,

            // Graph Axis end X value
            finishX = 230,

            // Axis Y value
            graphY = 180,

            // Graph START/STOP bar height (top)
            stopYTop = 195,

            // Graph START/STOP bar height (bottom)
            stopYBot = 205,

            // Length of a graph "Tick Mark"
            tickLength = 5,

            // Width of a line on a graph
            lolWidth = 10,

            // Height of a line on a graph
            lolHeight = 10,

            // Width and height of the rectangles at the ends of the graph
            endStopSize = 2,

            // The width and height of the box that displays the time
            timerSize = 20
        }

        // enumerators for the text area beneath the graph
        private enum TEXTAREA
        {
            // The X and Y coordinates of the top left corner of the text area, and the width and height of the text area
            locationX = 20,
            /// <summary>
            /// After subtracting the 10 px margins, the default text rectangle is at (30, 110) and
            /// is 180 wide by 110 high.
            /// </summary>
            locationY = 100,
            width = 200,
            height = 130,

            // constants for left and right margins - also used for top and bottom margins
            xMargin = 10,
            yMargin = 10
        }

        // Create a enumerator of off graph elements
        private enum OFFGFXCONSTS
        {
            // Rectangle of size
            gfxWidth = 230,
            /// <summary>
            /// This is the size of the off-screen patrol bitmap.
            /// </summary>
            gfxHeight = 80,

            // Graph Axis start X value
            startX = 15,

            // Graph Axis end X value
            finishX = 225,

            // Graph Axis Y value
            graphY = 15,

            // Graph START/STOP bar height (top)
            stopYTop = 15,

            // Graph START/STOP bar height (bottom)
            stopYBot = 25,

            // Length of a graph "Tick Mark"
            tickLength = 5,

            // Width of a line on a graph
            lolWidth = 6,

            // Height of a line on a graph
            lolHeight = 6,

            // X, Y coordinates for the timer box
            timerX = 100,
            timerY = 30
        }

        #endregion graphic enumerators

        #region Private variables

        // Data array
        private int[] _chartData;

        private readonly List<Patroller2.ReadEventArgs> _argList = new List<Patroller2.ReadEventArgs>();

        // Graph data
        private Patroller2.ReadEventArgs[,] _graphArgArray;

        // The chart view area
        private Rectangle _clientArea;

        // The "Client" area in which to draw the char
        private Rectangle _graphArea;

        // X,Y coordinates of the histogram datum. The X axis and histogram will refference this
        private int _yDatum;
        /// <summary>
        /// The Y axis spans y 110 to 190 (_yMaxAxis to _yDatum), which gives the 80 px of bar
        /// height.
        /// </summary>
        private int _yMaxAxis;
        private int _xDatum;

        // Width of the bars in the histogram graph
        private int _histoWidth;

        // Labels for the graph
        private string _xLabel;
        private string _yLabel;

        // The rectangle for the text area beneath the graph
        private RectangleF _textArea;

        //Max Y axis value
        private static int _yMaxValue;

        //transform value of Y axis
        private static float _yTransform;

        // various drawing elements
        private Pen _penBlack;
        private SolidBrush _brushBlack;
        private SolidBrush _brushRed;
        private SolidBrush _brushGreen;

        #endregion Private variables

        #region Public Methods

        // Constructor
        public CChart()
        {
            // Setup x and y locations
            _xDatum = 20;
            _yDatum = 190;

            // Bar width and x value for the start of a graph bar
            _histoWidth = 2;

            // Initialize titles
            _xLabel = "None";
            _yLabel = "None";

            // Intialize max and transform data to not break the chart
            _yMaxValue = 0;
            // _yMaxValue and _yTransform are static, so building a new chart resets the scale that
            // all instances share.
            _yTransform = 0.0f;
            _yMaxAxis = 110; // Maximum Y axis value

            // Setup the drawing tools
            _penBlack = new Pen(Color.Black);
            _brushBlack = new SolidBrush(Color.Black);
            _brushGreen = new SolidBrush(Color.Green);
            _brushRed = new SolidBrush(Color.Red);

            // Setup the rectangle for the text area
            _textArea = new RectangleF((float) TEXTAREA.locationX + (float) TEXTAREA.xMargin,
                                       (float)TEXTAREA.locationY + (float) TEXTAREA.yMargin,
                                       (float)TEXTAREA.width - (int) TEXTAREA.xMargin*2,
                                       (float)TEXTAREA.height - (int) TEXTAREA.yMargin*2);

            // Initialize graph data
            _graphArgArray = new Patroller2.ReadEventArgs[21, 10];
        }

        /// <summary>
        /// This releases only the shared pen and brushes. Every other object is disposed inside the
        /// method that made it.
        /// </summary>
        public void Dispose()
        {
            _penBlack.Dispose();
            _brushBlack.Dispose();
            _brushGreen.Dispose();
            _brushRed.Dispose();
        }

        /// <summary>
        /// Sets the X Axis label
        /// </summary>
        public string XAxisLabel
        {
            set { _xLabel = value; }
        }

        /// <summary>
        /// Sets the Y Axis label
        /// </summary>
        public string YAxisLabel
        {
            set { _yLabel = value; }
        }

        /// <summary>
        /// Adds an array of noise values to the histogram
        /// </summary>
        /// <param name="data"></param>
        public void AddData(int[] data)
        {
            // Every failure is shown in a message box and not rethrown, so callers never see an
            // exception from this method.
            try
            {
                // A null array throws on data.Length before this assignment, so the previous
                // _chartData stays. An array of 20 to 80 items gets a fresh zero-filled buffer and
                // leaves _yMaxValue as it was.
                _chartData = new int[data.Length];
                
                if(_chartData != null)
                {
                    // if the array is smaller than 20 proceed if not do somethign else
                    if(_chartData.Length < 20)
                    {
                        // Copy the array to the class attribute and determine the max value of the array
                        data.CopyTo(_chartData, 0);
                        // Short arrays keep their raw values. _yMaxValue is static and is not
                        // reset in this branch, so it can only rise: it keeps the largest value
                        // from earlier calls and from other instances until the constructor or the
                        // long-array branch clears it.
                        var histValue = 0;

                        foreach(var num in _chartData)
                        {
                            // assign the value of the array component to the holding value
                            histValue = num;

                            // If the current value is greater than the max save it
                            if(histValue > _yMaxValue)
                            {
                                _yMaxValue = histValue;
                            }
                        }
                    }
                    // else if the length is greater than 80
                    else if(_chartData.Length > 80)
                    {
                        // Almost the same as the above accept we need to add the values and save percent
                        var histValue = 0.0f;

                        // Sum all readings so that our percentages are right
                        var histSum = 0;
                        foreach(var num in data)
                        {
                            histSum += num;
                        }

                        // Create a new value for the _yMaxValue
                        _yMaxValue = 0;

                        // Make sure the histSum is not zero before proceeding
                        if(histSum > 0)
                        {
                            // Each reading becomes its whole-number share of the total. For
                            // example, 3 out of a sum of 40 is 7.5% and is stored as 7. If the sum
                            // is not positive, every bar stays 0 and _yMaxValue stays 0.
                            var num2 = 0;
                            foreach(var num in data)
                            {
                                // cast everything to floats
                                histValue = ((float) num/histSum)*100.0f;
                                _chartData[num2] = (int) histValue;

                                // If the value is greater than max save to max
                                if(histValue > _yMaxValue)
                                {
                                    _yMaxValue = (int) histValue;
                                }
                                num2++;
                            }
                        }
                    }
                }

                // transform value of Y Axis to make sure it fits
                var yInvMax = (float)_yDatum - _yMaxAxis;
                // This is the number of pixels per data unit, with 80 px of bar height available
                // (190 - 110). For example, a max of 40 gives 2 px per unit, so the tallest bar
                // reaches y 110. It is static, so every instance scales with the last call.
                _yTransform = yInvMax/_yMaxValue;
            }
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Adds an array of ReadEventArgs to the chart for messages
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        public void AddData(int index, Patroller2.ReadEventArgs[] data)
        {
            // index picks one of 21 rows (0-20). Each row holds at most 10 args.
            var numIterations = 0;

            try
            {
                // If data is null clear array
                if(data == null)
                {
                    for(numIterations = 0; numIterations < 10; numIterations++)
                    {
                        _graphArgArray[index, numIterations] = null;
                    }
                }
                else
                {
                    // Clear the array
                    for(numIterations = 0; numIterations < 10; numIterations++)
                    {
                        // The whole row is cleared before copying, so a shorter array leaves no
                        // entries from the previous call.
                        _graphArgArray[index, numIterations] = null;
                    }


                    // Copy the data that exists
                    numIterations = 0;
                    foreach(var readArgs in data)
                    {
                        // An 11th item throws here. The first 10 stay stored, and the error is
                        // only shown.
                        _graphArgArray[index, numIterations] = readArgs;
                        numIterations++;
                    }
                }
            }
                // Catches
            catch(IndexOutOfRangeException e)
            {
                var indexString = string.Format("\nIndex = {0}", index);

                MessageBox.Show("CChart Error: \n" +
                                e.Message + indexString);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Main drawing method. Draws the graph on the control
        /// into which the bitmap is drawn once created
        /// The client area must be (220x150)
        /// </summary>
        /// <param name="control"></param>
        public void Draw(Control control)
        {
            // Labels and axes are drawn with the histogram axis, whatever the data length.
            var g = control.CreateGraphics();
            g.Clear(Color.Transparent);
            _clientArea = control.Bounds;

            // Set the graph area to same as the client
            _graphArea.Height = 150;
            // _graphArea.Left is never set here, so this always makes the width 220. The label
            // checks compare against this width and the height of 150.
            _graphArea.Width = _graphArea.Left + 220;

            // Draw X and Y Axis labels
            DrawXLabel(g);
            DrawYLabel(g);

            // Draw the X-Y Axis after clearing the background
            DrawXAxis(g, GRAPHTYPE.Histogram);
            DrawYAxis(g);

            try
            {
                // Check to see if the array is empty, if so no graph is drawn
                if(_chartData != null)
                {
                    // Brush and pen object for the histogram
                    var histoBrush = new SolidBrush(Color.Red);
                    // Only lengths 1-19 and 81-119 draw bars. Any other length, including 0, shows
                    // the axes with no bars.
                    var histoPen = new Pen(Color.Black);

                    // Holding value for offset
                    var histoX = _xDatum;

                    // Make sure the data is inside normals, and if so, draw the
                    // top 20 data fields first
                    if(_chartData.Length > 0 && _chartData.Length < 20)
                    {
                        // Bars are 10 px wide with a 2 px gap, 12 px per step, so 19 bars span 228
                        // px from x 20.
                        _histoWidth = 10;

                        // For each item in the array, draw it to the screen - one at a time
                        foreach(var histoLength in _chartData)
                        {
                            // Draw the rectangles here
                            // Calculate the Y height of the light counter
                            // Transformed to the max height of the Y-Axis
                            var histoY = (int) Math.Ceiling(_yTransform*histoLength);

                            // Draw the bar
                            g.FillRectangle(histoBrush, histoX, _yDatum - histoY, _histoWidth, histoY);

                            // Update the X position (the column
                            histoX += _histoWidth + 2; // With space
                        }
                    }
                    else if(_chartData.Length > 80
                            && _chartData.Length < 120)
                    {
                        // Set the width
                        _histoWidth = 2;

                        // Ceiling gives any positive value at least 1 px. Each bar starts at
                        // _yDatum - histoY and is histoY high, so its bottom sits on the X axis at
                        // y 190. Here 2 px bars with no gap mean 119 bars span 238 px from x 20.
                        foreach(var histoLength in _chartData)
                        {
                            // Calculate the Y height of the light counter
                            // Transformed to the max height of the Y-Axis
                            var histoY = (int) Math.Ceiling(_yTransform*histoLength);

                            // Draw the bar
                            g.FillRectangle(histoBrush, histoX, _yDatum - histoY, _histoWidth, histoY);

                            // Update the X position (the column
                            histoX += _histoWidth; // Without space
                        }
                    }

                    // Dispose
                    histoBrush.Dispose();
                    histoPen.Dispose();
                }
                else
                {
                    // Print out "No data to display"
                    var TextBrush = new SolidBrush(Color.Red);
                    var sadFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);
                    // With _yDatum 190, the message sits at y 140, midway up the plot.
                    g.DrawString("No data", sadFont, TextBrush, new RectangleF(80, _yDatum - 50, 50, 20));
                }

                // Dispose the gfx object
                g.Dispose();
            }
            // Catches
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Draws the chart given the graphing context
        /// </summary>
        /// <param name="g"></param>
        /// <param name="type"></param>
        public void Draw(Graphics g, GRAPHTYPE type)
        {
            // The type, not the array length, picks the bar layout here. Axes are drawn only when
            // there is data. The Graphics passed in is disposed when drawing succeeds, so the
            // caller must not use it afterwards.
            g.Clear(Color.Transparent);

            // Set the graph area to same as the client
            _graphArea.Height = 150;
            _graphArea.Width = _graphArea.Left + 220;

            // Draw X and Y Axis labels
            DrawXLabel(g);
            DrawYLabel(g);

            try
            {
                // Check to see if the array is empty, if so no graph is drawn
                if(_chartData != null)
                {
                    // Brush and pen object for the histogram
                    var histoBrush = new SolidBrush(Color.Red);
                    var histoPen = new Pen(Color.Black);

                    // Holding value for offset
                    var histoX = _xDatum;

                    // Make sure the data is inside normals, and if so, draw the
                    // top 20 data fields first
                    if(type == GRAPHTYPE.Noise)
                    {
                        _histoWidth = 10;
                        DrawXAxis(g, type);
                        DrawYAxis(g);

                        // For each item in the array, draw it to the screen - one at a time
                        foreach(var histoLength in _chartData)
                        {
                            // Draw the rectangles here
                            // Calculate the Y height of the light counter
                            // Transformed to the max height of the Y-Axis
                            var histoY = (int) Math.Ceiling(_yTransform*histoLength);

                            // Draw the bar
                            g.FillRectangle(histoBrush, histoX, _yDatum - histoY, _histoWidth, histoY);

                            // Update the X position (the column
                            histoX += _histoWidth + 2; // With space
                        }
                    }
                    else if(type == GRAPHTYPE.Histogram)
                    {
                        // Set the width
                        _histoWidth = 2;

                        DrawXAxis(g, type);
                        DrawYAxis(g);
                        foreach(var histoLength in _chartData)
                        {
                            // Calculate the Y height of the light counter
                            // Transformed to the max height of the Y-Axis
                            var histoY = (int) Math.Ceiling(_yTransform*histoLength);

                            // Draw the bar
                            g.FillRectangle(histoBrush, histoX, _yDatum - histoY, _histoWidth, histoY);

                            // Update the X position (the column
                            histoX += _histoWidth; // Without space
                        }
                    }

                    // Dispose
                    histoBrush.Dispose();
                    histoPen.Dispose();
                }
                else
                {
                    // Print out "No data to display"
                    var TextBrush = new SolidBrush(Color.Red);
                    var sadFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);
                    g.DrawString("No data", sadFont, TextBrush, new RectangleF(80, _yDatum - 50, 50, 20));
                }

                // Dispose the gfx object
                g.Dispose();
            }
            // Catches
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Displays a string in a the textarea beneath the chart
        /// </summary>
        public void DrawString(Control control, string text)
        {
            try
            {
                var g = control.CreateGraphics();
                // Clearing to BackColor erases any chart on the control, so the text replaces it.
                g.Clear(control.BackColor);

                // Create the graphic context
                var colorBrush = new SolidBrush(Color.Black);
                var gacFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

                // Check the width of the string
                var textWidth = g.MeasureString(text, gacFont);
                var ctrlWidth = control.Width;

                // Do a check before drawing the string
                g.DrawString(text, gacFont, colorBrush, _textArea);

                // Dispose
                g.Dispose();
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Displays a string in a the textarea beneath the chart
        /// </summary>
        public void DrawString(Graphics g, string text)
        {
            try
            {
                // Create the graphic context
                g.Clear(Color.Transparent);
                // The Graphics passed in is cleared and then disposed, so the caller must not
                // reuse it.
                var colorBrush = new SolidBrush(Color.Black);
                var gacFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

                // Check the width of the string
                g.MeasureString(text, gacFont);

                // Do a check before drawing the string
                g.DrawString(text, gacFont, colorBrush, _textArea);

                // Dispose
                g.Dispose();
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Displays a string in the textarea beneath the chart of a specific size
        /// </summary>
        public void DrawString(Graphics g, string text, float textSize)
        {
            try
            {
                // Create the graphic context
                g.Clear(Color.Transparent);
                var colorBrush = new SolidBrush(Color.Black);
                // textSize must be positive and finite. Otherwise the Font constructor throws, and
                // the error is only shown.
                var gacFont = new Font(FontFamily.GenericSansSerif, textSize, FontStyle.Regular);

                //Check the width of the string
                g.MeasureString(text, gacFont);

                // Do a check before drawing the string
                g.DrawString(text, gacFont, colorBrush, _textArea);

                // Dispose
                g.Dispose();
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Sets the drawing area for the chart text
        /// </summary>
        /// <param name="area"></param>
        public void SetTextArea(RectangleF area)
        {
            // Each side is inset by 10 px. An area of 200x130 at (20, 100) yields the default text
            // rectangle, (30, 110, 180x110).
            _textArea = new RectangleF(area.X + (int) TEXTAREA.xMargin, area.Y + (int) TEXTAREA.yMargin,
                                       area.Width - ((int) TEXTAREA.xMargin*2), area.Height - ((int) TEXTAREA.yMargin*2));
        }

        /// <summary>
        /// Clears the screen
        /// </summary>
        public void ClearScreen(Control control)
        {
            var gfx = control.CreateGraphics();
            gfx.Clear(control.BackColor);

            // Dispose
            gfx.Dispose();
        }

        /// <summary>
        /// Clears the screen
        /// </summary>
        public void ClearScreen(Graphics g)
        {
            // The Graphics passed in is disposed, so the caller must not reuse it.
            g.Clear(Color.Transparent);

            // Dispose
            g.Dispose();
        }

        /// <summary>
        /// Draws the patrolling graph data if data exists
        /// </summary>
        public void DrawPatrolGraph(Control control)
        {
            try
            {
                // Draw on the control
                var controlGFX = control.CreateGraphics();
                controlGFX.Clear(control.BackColor);

                // Setup the drawing rectangle for the offgfx bitmap
                var graphRect = new Rectangle(0, 0, (int) OFFGFXCONSTS.gfxWidth, (int) OFFGFXCONSTS.gfxHeight);
                // The 230x80 bitmap is drawn off-screen, then copied onto the control at y 160 in
                // one call.
                var offGfx = new Bitmap(graphRect.Width, graphRect.Height);
                var graphGfx = Graphics.FromImage(offGfx);

                // Draw the base graph (the line and the ends
                DrawGraphBase(graphGfx);

                // Iterate through the data and see what is there, and where so if we need to record data we can
                var args = new Patroller2.ReadEventArgs();
                // Rows 0-20 are scanned, but only slots 0-4 of each 10-slot row are plotted.
                for(var j = 0; j < 21; j++)
                {
                    for(var k = 0; k < 5; k++)
                    {
                        // Skip locations that hold no data
                        if(_graphArgArray[j, k] != null)
                        {
                            // Set the args, and make the holder variable
                            args = _graphArgArray[j, k];
                            var xStart = 0;
                            var xEnd = 0;

                            // Setup the subsection of time
                            if(k == 0)
                            {
                                xStart = (int) args.messageTimeDiff; // In time
                                xEnd = 0;
                            }
                            else
                            {
                                xEnd = (int) args.messageTimeDiff - xStart;
                                xStart = (int) args.messageTimeDiff;
                            }

                            // Create the current offset from the beginning to plot data on the graph
                            var xOffSet = 0;

                            // Do it
                            if(j == 0 && k == 0)
                            {
                                // For the first cell xEnd is 0, so the offset is 2 px.
                                xOffSet = TimeToPixels(xEnd) + (j*10) + 2;
                            }
                            else
                            {
                                // Each row is 10 px wide and each slot moves 4 px. For example,
                                // row 3, slot 2 gives 38, drawn at x 53.
                                xOffSet = k*4 + j*10;
                            }

                            // Check the message and see where to put it
                            if(args.messageType == 230)
                            {
                                // Type 230 adds a coloured dot at the end of the tick. Other types
                                // get the tick alone: up from the line at y 16 for a leak, down
                                // otherwise.
                                if(args.leak)
                                {
                                    // Draw it at the top
                                    graphGfx.DrawLine(_penBlack, 15 + xOffSet, 16, 15 + xOffSet, 11);
                                    // Moving left by 3 centres the 6 px dot on the tick. Red dots
                                    // sit above the line, from y 5 to 11.
                                    graphGfx.FillEllipse(_brushRed, 15 + (xOffSet - 3), 5, 6, 6);
                                }
                                else
                                {
                                    // Draw it at the bottom
                                    graphGfx.DrawLine(_penBlack, 15 + xOffSet, 16, 15 + xOffSet, 21);
                                    // Green dots sit below the line, from y 21 to 27.
                                    graphGfx.FillEllipse(_brushGreen, 15 + (xOffSet - 3), 21, 6, 6);
                                }
                            }
                            else
                            {
                                if(args.leak)
                                {
                                    //Draw it at the top
                                    graphGfx.DrawLine(_penBlack, 15 + xOffSet, 16, 15 + xOffSet, 11);
                                }
                                else
                                {
                                    //Draw it at the bottom
                                    graphGfx.DrawLine(_penBlack, 15 + xOffSet, 16, 15 + xOffSet, 21);
                                }
                            }
                        }
                    }
                }

                // Draw the bitmap to the gfx
                var drawRect = new Rectangle(0, 0, offGfx.Width, offGfx.Height);
                controlGFX.DrawImage(offGfx, 0, 160, drawRect, GraphicsUnit.Pixel);

                // Cleanup
                offGfx.Dispose();
                graphGfx.Dispose();
                controlGFX.Dispose();
            }
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Draws the graph base
        /// </summary>
        private void DrawGraphBase(Graphics g)
        {
            // Setting the width on the shared _penBlack persists, so the patrol ticks drawn
            // afterwards also use 0.5 px.
            try
            {
                // Set the border width
                _penBlack.Width = 0.5f;


                // Clear the objects graphics
                g.Clear(Color.Transparent);
                
                // Draw the rectangles on either end
                g.FillRectangle(_brushBlack, (int) OFFGFXCONSTS.startX, 15, 2, 2);
                // The 2x2 end stops sit at x 15 and 225, y 15-16. The base line at y 16 (graphY +
                // 1) runs between them.
                g.FillRectangle(_brushBlack, (int) OFFGFXCONSTS.finishX, 15, 2, 2);

                // Line
                g.DrawLine(_penBlack, (int) OFFGFXCONSTS.startX, (int) OFFGFXCONSTS.graphY + 1,
                           (int) OFFGFXCONSTS.finishX, (int) OFFGFXCONSTS.graphY + 1);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Draws the text area beneath the graph of a light gray color
        /// </summary>
        private void DrawTextArea(Graphics g)
        {
            // The margins are added back, so the grey fill covers the whole area given to
            // SetTextArea.
            var textBackground = new SolidBrush(Color.LightGray);

            // Draws the Background
            g.FillRectangle(textBackground, (int) _textArea.X - (int) TEXTAREA.xMargin,
                            (int) _textArea.Y - (int) TEXTAREA.yMargin, (int) _textArea.Width + (int) TEXTAREA.xMargin*2,
                            (int) _textArea.Height + (int) TEXTAREA.yMargin*2);

            // Dispose of the brush
            textBackground.Dispose();
        }

        /// <summary>
        /// Draws the X labels on the X axis
        /// </summary>
        private void DrawXLabel(Graphics g)
        {
            try
            {
                // The font
                var xLabelBrush = new SolidBrush(Color.Blue);
                var xLabelFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);

                // A measured string to find the width
                var nLabeWidth = g.MeasureString(_xLabel, xLabelFont);

                // If the width of the string is greater than the width of the graph
                // return if not print out the X label
                // For Noise graphs
                if(nLabeWidth.Width < _graphArea.Width)
                {
                    // Default
                    var finalX = (220 - _xDatum)/2.0f;

                    // finalX is (220 - 20) / 2 = 100, so the label is centred on x 100 at y 210.
                    g.DrawString(_xLabel, xLabelFont, xLabelBrush, new RectangleF(finalX - nLabeWidth.Width/2.0f, _yDatum + 20, 100, 20));
                }
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Draw sthe Y labels on the Y axis
        /// </summary>
        private void DrawYLabel(Graphics g)
        {
            try
            {
                // Font
                var yLabelFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);
                var yLabelBrush = new SolidBrush(Color.Blue);

                // measure
                var yLabelSize = g.MeasureString(_yLabel, yLabelFont);

                // Check the width against the height of the graph, and only if it fits
                // print it to the screen
                if(yLabelSize.Width < _graphArea.Height)
                {
                    // Print out the Y axis label in a 50x20 area
                    g.DrawString(_yLabel, yLabelFont, yLabelBrush, new RectangleF(10, 90, 50, 20));
                }
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
        }

        /// <summary>
        /// Draws the x axis of the graph
        /// </summary>
        private void DrawXAxis(Graphics g, GRAPHTYPE type)
        {
            // The pen is disposed in finally, so it is released even when drawing fails.
            var grey = new Pen(Color.Black);

            try
            {
                // Set up the tools to make the X axis, etc
                var whiteBrush = new SolidBrush(Color.Black);
                var graphFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
                var labelString = "";

                // Make sure we have data, so we don't draw lines and numbers
                // and nothings our graph
                if(_chartData != null)
                {
                    if(type == GRAPHTYPE.Noise)
                    {
                        g.DrawLine(grey, _xDatum, _yDatum, 200, _yDatum);
                        _histoWidth = 10;

                        // Setup the transform of the width AND the starting index
                        // for each tick mark
                        var widthTransform = _xDatum + _histoWidth/2;

                        // Draw a mark for each value from 1 to 14, labelling the even ones
                        for(var i = 1; i < 15; i++)
                        {
                            // Ticks start at x 25, the centre of the first 10 px bar, and step 12
                            // px to x 181. Even values are labelled with a longer tick.
                            if(Math.IEEERemainder(i, 2) == 0)
                            {
                                g.DrawLine(grey, widthTransform, _yDatum, widthTransform, _yDatum + 4);
                                labelString = string.Format("{0}", i);
                                if(i < 10)
                                {
                                    g.DrawString(labelString, graphFont, whiteBrush, widthTransform - 3, _yDatum + 5);
                                }
                                else
                                {
                                    // Two-digit labels shift 7 px, not 3, so they stay centred
                                    // under the tick.
                                    g.DrawString(labelString, graphFont, whiteBrush, widthTransform - 7, _yDatum + 5);
                                }
                            }
                            else
                            {
                                g.DrawLine(grey, widthTransform, _yDatum, widthTransform, _yDatum + 2);
                            }

                            // Update the widthTransform
                            widthTransform += _histoWidth + 2;
                        }
                    }
                        //
                        // Draw X Axis for happy sad graph
                        //
                    else if(type == GRAPHTYPE.Histogram)
                    {
                        // Draw the line
                        g.DrawLine(grey, _xDatum, _yDatum, 220, _yDatum);
                        _histoWidth = 2;

                        // Draw a labeled mark for each 5 x-axis value
                        for(var i = 0; i < 105; i += 5)
                        {
                            // Calculate the transform for the label and display units
                            // A double's range allows the mod operator for modding decimal numbers
                            if(Math.IEEERemainder(i, 10) == 0)
                            {
                                // Using i*2 gives 2 px per unit, the same as the histogram bar
                                // width, so label i sits under bar index i. The values 0-100 span
                                // x 20 to 220.
                                g.DrawLine(grey, _xDatum + i*2, _yDatum, _xDatum + i*2, _yDatum + 4);

                                // Use this for incrementing to get the labels in visually pleasing units
                                labelString = string.Format("{0}", i);


                                // Now Draw The String
                                g.DrawString(labelString, graphFont, whiteBrush, _xDatum + i*2 - 7, _yDatum + 5);
                            }
                            else
                            {
                                g.DrawLine(grey, _xDatum + i*2, _yDatum, _xDatum + i*2, _yDatum + 2);
                            }
                        }
                    }
                }
            }
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
            finally
            {
                grey.Dispose();
            }
        }

        /// <summary>
        /// Draws the y axis of the graph
        /// </summary>
        private void DrawYAxis(Graphics g)
        {
            // The grey mark lines
            var grey = new Pen(Color.Black);
            try
            {
                // Setup the graph font and black brush
                var whiteBrush = new SolidBrush(Color.Black);
                var graphFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
                var labelString = "";

                // Setup the Y axis
                g.DrawLine(grey, _xDatum, 106, _xDatum, _yDatum);

                // Setup the YMaxValue for the graph
                var maxValue = 0;
                // An odd max is rounded up to even, so a max of 35 is labelled 36.
                if(Math.IEEERemainder(_yMaxValue, 2) == 0)
                {
                    maxValue = _yMaxValue;
                }
                else
                {
                    maxValue = _yMaxValue + 1;
                }

                // Setup a vertical labeled axis with the Y components
                var i10 = (int) Math.Ceiling(0.2f*maxValue);
                // The labels mark 20, 40, 60, 80 and 100% of maxValue, rounded up. For example, 36
                // gives 8, 15, 22, 29 and 36.
                var i50 = (int) Math.Ceiling(0.4f*maxValue);
                var i90 = (int) Math.Ceiling(0.6f*maxValue);
                var i130 = (int) Math.Ceiling(0.8f*maxValue);
                // There are exactly five labels, one for each even tick of the ten drawn below.
                var outArray = new[] {i10, i50, i90, i130, maxValue};

                // Draw the marker lines - Y starts just above _yDatum and moves up
                var histoY = _yDatum - 10;
                var gaugeY = 0;

                // Ticks run from y 180 up to y 108 in 8 px steps. Even ticks at y 172, 156, 140,
                // 124 and 108 take the labels.
                for(var i = 1; i < 11; i++)
                {
                    if(Math.IEEERemainder(i, 2) == 0)
                    {
                        g.DrawLine(grey, _xDatum, histoY, _xDatum - 4, histoY);
                        labelString = string.Format("{0}", outArray[gaugeY++]);

                        // _yDatum - histoY - 7 because of the font size
                        g.DrawString(labelString, graphFont, whiteBrush, _xDatum - 20, histoY - 7);
                    }
                    else
                    {
                        g.DrawLine(grey, _xDatum, histoY, _xDatum - 2, histoY);
                    }

                    // Update the histoY position
                    histoY += -8;
                }
            }
            catch(IndexOutOfRangeException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(NullReferenceException e)
            {
                MessageBox.Show("CChart Error: \n" +
                                e.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show("CChart Error: \n" + e.Message);
            }
            finally
            {
                grey.Dispose();
            }
        }

        /// <summary>
        /// Transforms a time to a number of corresponding pixels
        /// </summary>
        /// <param name="time">Time of a message in seconds</param>
        /// <returns>The per minute corresponding message time to the offset graph</returns>
        private int TimeToPixels(int time)
        {
            var pix = 0.0;
            // This gives 4 px per 100 time units. For example, 250 gives 10 px and 60 gives 2.4,
            // which rounds to 2.
            pix = time*4.0/100.0; // Transformed from noise graph to the bitmap

            return (int) Math.Round(pix);
        }

        #endregion Private Methods
    }
}
