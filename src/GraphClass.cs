/*
 * Draws line graphs of sampled data on a WinForms panel, inside a fixed 800 by 240 pixel plot area
 * set 58 pixels from the left and 13 from the top. SetBackground builds a bitmap with that black
 * area, a dashed grid and a colour legend. SetResolution stores the x and y data range and derives
 * the data units per pixel in xres and yposres; PlotGraph needs these set first, since it divides
 * by them for every segment. PlotGraph draws scale labels and one line per pair of consecutive
 * samples. It either clamps samples to the range or widens the range through CheckResolution. The
 * error square methods paint an overlay over the lower right corner and then restore it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Collections.Generic;

namespace drareria
{
    public class GraphClass
    {

        #region variables
        /// <summary>
        /// SetResolution sets the data range, and CheckResolution can later push _ymin down or
        /// _ymax up.
        /// </summary>
        private double _xmax;
        private double _xmin;
        private double _ymax;
        private double _ymin;

        /// <summary>
        /// These are data units per pixel. For example, with _ymin 0, _ymax 480 and ysize 240,
        /// yposres is 2, so a sample of 120 sits 60 pixels above the bottom edge.
        /// </summary>
        private double xres;
        private double yposres;

        /// <summary>
        /// The plot rectangle is at (58, 13) and measures 800 by 240, so it spans x 58 to 858 and y
        /// 13 to 253. SetBackground draws the same rectangle, and the error square coordinates
        /// assume these values.
        /// </summary>
        private int xsize = 800;
        private int ysize = 240;
        private int yoffset = 13;
        private int xoffset = 58;

        /// <summary>
        /// These hold the running extremes of y values added to the double buffers. They start at
        /// 0, and ResetBuffers does not reset them.
        /// </summary>
        private double yMaxInBuffer;
        private double yMinInBuffer;

        private List<int> xbuffer = new List<int>();
        private List<int> ybuffer = new List<int>();

        /// <summary>
        /// In auto-scaling mode, PlotGraph appends samples to these lists. It clears them back to a
        /// single 0 once an x value reaches xsize.
        /// </summary>
        private List<double> xbufferDouble = new List<double>();
        private List<double> ybufferDouble = new List<double>();

        /// <summary>
        /// The max label is drawn at y = scaleOffset and the min label at ysize + 12 - scaleOffset.
        /// Each graph type therefore writes its labels 10 pixels apart: 0 for TT and 30 for AccVol.
        /// </summary>
        private int scaleOffset; //each plot distance
        

        typeOfGraph _type;
        /// <summary>
        /// This is set by showErrorSquare and cleared by unshowErrorSquare, so that
        /// unshowErrorSquare paints nothing when no square is shown.
        /// </summary>
        private bool errorSquareVisible = false;
        #endregion
        #region public enums
        public enum typeOfGraph
        {
            TT,
            Velocity,
            VolumeFlow,
            AccVol
        }
        
        #endregion
        /// <summary>
        /// The type chooses the label offset. It also makes CheckResolution treat zero samples
        /// specially for TT graphs.
        /// </summary>
        public GraphClass(typeOfGraph type)
        {
            #region handle type
            _type = type;
            switch (type)
            {
                case typeOfGraph.TT:
                    scaleOffset = 0;
                    break;
                case typeOfGraph.Velocity:
                    scaleOffset = 10;
                    break;
                case typeOfGraph.VolumeFlow:
                    scaleOffset = 20;
                    break;
                case typeOfGraph.AccVol:
                    scaleOffset = 30;
                    break;
            }
            #endregion
        }
        #region public methods
        /// <summary>
        /// Each call returns a new 920 by 270 bitmap. Horizontal grid lines every 40 pixels cut the
        /// 240-pixel height into 6 bands, and vertical ones cut the 800-pixel width into 20
        /// columns.
        /// </summary>
        public Bitmap SetBackground()
        {
            Pen pW = new Pen(Color.White, 1f);
            SolidBrush brushWhite = new SolidBrush(Color.White);
            Rectangle rec = new Rectangle(xoffset, yoffset, xsize, ysize); //backround recatangle

            Bitmap bmp = new Bitmap(920, 270); //size of windows
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(SystemColors.ActiveCaption); //set color
            g.FillRectangle(new SolidBrush(Color.Black),rec);
            
            // The grid uses a dash of 1 pixel on and 5 off. The solid border is drawn with a
            // separate pen.
            float[] pattern= { 1f, 5f }; //for dash pattern
            pW.DashStyle = DashStyle.Dash;
            pW.DashPattern = pattern; //border style 
            g.DrawRectangle(new Pen(Color.White, 1f), rec);
            #region lines
            for(int i=1;i<=5;i++)
            {
                g.DrawLine(pW, rec.Left, rec.Top+40*i, rec.Right, rec.Top+40*i);
                            
            }      
            for (int i = 1; i <= 19; i++)
            {     
                g.DrawLine(pW, rec.Left + 40 * i, rec.Top, rec.Left + 40 * i, rec.Bottom);
            }
            
            #endregion
            #region legends
            // The legend starts at x = 58 + 800 + 10 = 868 and is 51 wide, so it ends just inside
            // the 920-pixel bitmap. Each entry sits 10 pixels below the last, with its swatch 7
            // pixels below its text top.
            Rectangle legend = new Rectangle(xoffset+xsize+10, yoffset, 51, 83);

            g.FillRectangle(new SolidBrush(Color.LightSteelBlue), legend);
            g.DrawRectangle(new Pen(Color.White,1f),legend);
            
            Font graphLegendFont=new Font("Arial", 8);
            SolidBrush brushBlack=new SolidBrush(Color.Black);

            // PlotGraph checks these colours. Red, Aquamarine and DarkOrchid series draw no y
            // labels, and Aquamarine and DarkOrchid are drawn with a 2-pixel pen.
            g.DrawLine(new Pen(Color.Red, 2f), xoffset + xsize + 10+2, yoffset + 12, xoffset + xsize + 10 + 6, yoffset + 12);
            g.DrawString("ttup", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 5);

            g.DrawLine(new Pen(Color.Blue, 2f), xoffset + xsize + 10 + 2, yoffset + 22, xoffset + xsize + 10 + 6, yoffset + 22);
            g.DrawString("ttdown", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 15);

            g.DrawLine(new Pen(Color.Orchid, 2f), xoffset + xsize + 10 + 2, yoffset + 32, xoffset + xsize + 10 + 6, yoffset + 32);
            g.DrawString("vel", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 25);

            g.DrawLine(new Pen(Color.Aquamarine, 2f), xoffset + xsize + 10 + 2, yoffset + 42, xoffset + xsize + 10 + 6, yoffset + 42);
            g.DrawString("vel, RA", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 35);

            g.DrawLine(new Pen(Color.Khaki, 2f), xoffset + xsize + 10 + 2, yoffset + 52, xoffset + xsize + 10 + 6, yoffset + 52);
            g.DrawString("vol", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 45);

            g.DrawLine(new Pen(Color.DarkOrchid, 2f), xoffset + xsize + 10 + 2, yoffset + 62, xoffset + xsize + 10 + 6, yoffset + 62);
            g.DrawString("vol, RA", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 55);

            g.DrawLine(new Pen(Color.PapayaWhip, 2f), xoffset + xsize + 10 + 2, yoffset + 72, xsize + xoffset + 10 + 6, yoffset + 72);
            g.DrawString("acc vol", graphLegendFont, brushBlack, xoffset + xsize + 10 + 7, yoffset + 65);
            #endregion
            return bmp;
        }

        /// <summary>
        /// This paints straight onto the panel through CreateGraphics, so any repaint of the panel
        /// erases it, including the Refresh in SetResolution. The square sits at (700, 205) in
        /// panel coordinates and measures 150 by 35.
        /// </summary>
        public void showErrorSquare(Panel panel,string message)
        {
            Pen pW = new Pen(Color.White); //border color
            Rectangle square = new Rectangle(xsize - 100, ysize - 35, 150, 35); //size of the error square
            Brush brush = new SolidBrush(Color.LightGray);//colour filled in square

            panel.CreateGraphics().FillRectangle(brush, square);

            panel.CreateGraphics().DrawRectangle(pW, square);
            
            Font font = new Font("Arial", 14);
            SolidBrush brushPB = new SolidBrush(Color.Red);

            panel.CreateGraphics().DrawString(message, font, brushPB, xsize - 95, ysize - 28);

            errorSquareVisible = true;
        }
        /// <summary>
        /// The black fill covers x 700 to 855 and y 205 to 245, slightly larger than the square,
        /// and stays inside the plot rectangle. The redrawn dashes fall on the grid: vertical lines
        /// at 738, 778 and 818 (58 + 40 × 17, 18 and 19) and a horizontal one at 213 (13 + 40 × 5).
        /// </summary>
        public void unshowErrorSquare(Panel panel)
        {
            if (errorSquareVisible == true)
            {
                Pen pW = new Pen(Color.White, 1f);
                Rectangle square = new Rectangle(xsize - 100, ysize - 35, 155, 40);
                Brush brush = new SolidBrush(Color.Black);

                panel.CreateGraphics().FillRectangle(brush, square);

                float[] pattern = { 1f, 5f }; //pattern for dash style
                pW.DashStyle = DashStyle.Dash;
                pW.DashPattern = pattern;

                //  draw dashed lines for the interior of the window

                for (int i = 0; i <= 2; i++)
                {
                    panel.CreateGraphics().DrawLine(pW, xsize - 100 + 38 + 40 * i, ysize - 35, xsize - 100 + 38 + 40 * i, ysize - 35 + 40);
                }
                panel.CreateGraphics().DrawLine(pW, xsize - 100, ysize - 35 + 8, xsize - 100 + 155, ysize - 35 + 8);
                errorSquareVisible = false;
            }

        }
     
        /// <summary>
        /// This needs xvalues to be at least as long as yvalues. It writes changed samples back
        /// into the caller's yvalues array, both clamped values and TT zeros replaced. With fewer
        /// than two samples it draws only labels and returns 0. Labels are drawn before any
        /// widening, so a widened range shows in the labels only on the next call.
        /// </summary>
        public int PlotGraph(Panel panel, double[] xvalues, double[] yvalues, Color plotColor, bool fixedResolution)
        {
            int resCheck = 0;
            
            #region max, min scale
            Font graphTextBoxFont = new Font("Arial", 8);
            SolidBrush brush = new SolidBrush(plotColor); //color of the scaling number
            // Only series in other colours write the y range labels.
            if (plotColor != Color.Red && plotColor != Color.Aquamarine && plotColor != Color.DarkOrchid) //not TTup
            {

                // Magnitudes above 100 or below 0.005 use two-decimal scientific notation: 250
                // prints as 2.50E+002 and 0 as 0.00E+000. A value such as 12.5 prints as 12.5000.
                if (_ymax > 100 || _ymax < -100 || ((_ymax < 0.005) && (_ymax > -0.005)))
                {
                    panel.CreateGraphics().DrawString(string.Format("{0:E2}", _ymax), graphTextBoxFont, brush, 0, scaleOffset);
                }
                else
                {
                    panel.CreateGraphics().DrawString(string.Format("{0:f4}", _ymax), graphTextBoxFont, brush, 0, scaleOffset);
                }

                if (_ymin < -100 || _ymin > 100 || ((_ymin < 0.005) && (_ymin > -0.005)))
                {
                    panel.CreateGraphics().DrawString(string.Format("{0:E2}", _ymin), graphTextBoxFont, brush, 0, ysize + 12 - scaleOffset);
                }
                else
                {
                    panel.CreateGraphics().DrawString(string.Format("{0:f4}", _ymin), graphTextBoxFont, brush, 0, ysize + 12 - scaleOffset);
                }   
            #endregion
            #region scale
            }

            SolidBrush brush2= new SolidBrush(Color.Blue); //color of the scaling number
            // X values are divided by 1000 and labelled in seconds.
            panel.CreateGraphics().DrawString((_xmin / 1000).ToString(), graphTextBoxFont, brush2, xoffset, ysize + 12);
            panel.CreateGraphics().DrawString("Time (s)", graphTextBoxFont, brush2, xsize / 2, ysize + 12);
            panel.CreateGraphics().DrawString((_xmax / 1000).ToString(), graphTextBoxFont, brush2, xsize + xoffset - 10, ysize + 12);


            #endregion
            
            #region data read double
            for (int i = 0; i < yvalues.Length - 1; i++)
            {
                // In fixed mode, samples outside the range are clamped and drawn along the top or
                // bottom border, and the range never changes.
                if (fixedResolution) //no scaling adjustment
                {
                    if (yvalues[i] > _ymax) { yvalues[i] = _ymax; } //if over maximum number
                    if (yvalues[i + 1] > _ymax) { yvalues[i + 1] = _ymax; }
                    if (yvalues[i] < _ymin) { yvalues[i] = _ymin; } //if lower than minimum
                    if (yvalues[i + 1] < _ymin) { yvalues[i + 1] = _ymin; }
                }
                else
                {
                    // The x value is compared with xsize (800) itself, not with the data range.
                    if (xvalues[i + 1] >= xsize)
                    {
                        xbufferDouble.Clear();
                        ybufferDouble.Clear();
                        xbufferDouble.Add(0); //reset buffer
                        ybufferDouble.Add(0);
                    }
                    else
                    {
                        xbufferDouble.Add(xvalues[i + 1]);
                        ybufferDouble.Add(yvalues[i + 1]);

                        if (yvalues[i + 1] > yMaxInBuffer)
                        {
                            yMaxInBuffer = yvalues[i + 1]; //max buffer (increase)
                        }
                        if (yvalues[i + 1] < yMinInBuffer)
                        {
                            yMinInBuffer = yvalues[i + 1]; //min buffer (decrease)
                        }
                    }
                    // This runs for every sample pair and inspects yvalues[i] and [i + 1]. It can
                    // widen _ymin/_ymax and rescale yposres before the line is drawn. The return
                    // value is 1 if any call widened the range.
                    resCheck |= CheckResolution(yvalues, i); //check resolution and increase
                }
                #region plotGraph
                // Maps x data to pixels. With _xmin 0, _xmax 8000 and xsize 800, xres is 10, so x
                // 4000 lands at 400 + 58 = 458. _xmin sits on the left edge.
                float x1 = (float)((xvalues[i] - _xmin) / xres + xoffset);
                float x2 = (float)((xvalues[i + 1] - _xmin) / xres + xoffset);

                Pen plotPen = new Pen(plotColor, 1f); //set color graph
                // Aquamarine and DarkOrchid series get a 2-pixel pen in place of the 1-pixel one.
                if (plotColor == Color.Aquamarine || plotColor == Color.DarkOrchid)
                {
                    plotPen.Dispose();
                    plotPen = new Pen(plotColor, 2f); //set color graph
                }
                Graphics plotGraphics = panel.CreateGraphics();
                // When _ymin is 0, the bottom edge (pixel 253) is data 0. With yposres 2, a sample
                // of 120 maps to 253 - 60 = 193. When _ymin is above 0, it is subtracted first, so
                // _ymin lands on the bottom edge.
                if (_ymin == 0) //straight graph
                {
                    plotGraphics.DrawLine(plotPen, x1, (float)(yoffset + ysize - yvalues[i] / yposres), x2, (float)(yoffset + ysize - yvalues[i + 1] / yposres));
                }
                if (_ymin > 0)
                {
                    float y1 = (float)(yoffset + ysize - (yvalues[i] - _ymin) / yposres); //vertically static graph
                    float y2 = (float)(yoffset + ysize - (yvalues[i + 1] - _ymin) / yposres);
                    plotGraphics.DrawLine(plotPen, x1, y1, x2, y2);
                }
                // When _ymax is below 0, _ymax sits on the top edge (pixel 13). With _ymin -500,
                // _ymax -20 and yposres 2, a sample of -500 maps to 13 + 240 = 253.
                if (_ymax < 0) //graphing negative, above 0
                {
                    float y1 = (float)(yoffset - (yvalues[i] - _ymax) / yposres);
                    float y2 = (float)(yoffset - (yvalues[i + 1] - _ymax) / yposres);
                    plotGraphics.DrawLine(plotPen, x1, y1, x2, y2);
                }                
                else
                    if (_ymin < 0) //graph negative, below 0
                    {
                        // p1 is the fraction of the height above zero, so data 0 is drawn at
                        // yoffset + ysize × p1. For _ymin -120 and _ymax 360, p1 is 0.75, which
                        // puts zero at 13 + 180 = 193; with yposres 2, a sample of 360 lands at
                        // 193 - 180 = 13.
                        double p1 = (_ymax / (_ymax - _ymin));
                        plotGraphics.DrawLine(plotPen, x1, (float)(yoffset + ysize * p1 - yvalues[i] / yposres), x2, (float)(yoffset + ysize * p1 - yvalues[i + 1] / yposres));
                    }
                // A new Graphics and Pen are made for each segment and disposed here.
                plotGraphics.Dispose();
                plotPen.Dispose();
                #endregion
            }
            #endregion
            return resCheck;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Panel.Refresh repaints the panel and so wipes lines drawn earlier through
        /// CreateGraphics. For example, ymin -120 and ymax 360 give yposres 480 / 240 = 2.
        /// </summary>
        public void SetResolution(double xmin, double xmax, double ymin, double ymax, Panel panel)
        {
            _xmax = xmax;
            _xmin = xmin;
            _ymax = ymax;
            _ymin = ymin;

            yposres = (_ymax - _ymin) / ysize;
            xres = (_xmax - _xmin) / xsize;

            panel.Refresh();
        }


        /// <summary>
        /// For TT graphs, zero samples are first replaced by _ymin. That keeps a zero from widening
        /// the range downward and draws it on the bottom edge. Each of the four checks can move one
        /// bound, and each move recomputes yposres at once. For example, a sample of 200 against
        /// _ymax 150 sets _ymax to 200.002.
        /// </summary>
        private int CheckResolution(double[] yvalues, int i)
        {
            bool wasIncrease = false;
            if (_type == typeOfGraph.TT)
            {
                if (yvalues[i] == 0)
                {
                    yvalues[i] = _ymin; //keeps min 0
                }
                if (yvalues[i + 1] == 0)
                {
                    yvalues[i + 1] = _ymin;
                }
            }

            if (yvalues[i] > _ymax) //resolution increase adjustment
            {
                // The new max is put 0.001 % of the sample's size beyond it, for a negative value
                // too, and the new min below works the same way.
                _ymax = yvalues[i] + Math.Abs(yvalues[i]) * 0.00001;
                Resize();
                wasIncrease = true;
            }
            if (yvalues[i + 1] > _ymax)
            {
                _ymax = yvalues[i + 1] + Math.Abs(yvalues[i + 1]) * 0.00001;
                Resize();
                wasIncrease = true;
            }
            if (yvalues[i] < _ymin) //resolution decrease adjustment
            {
                _ymin = yvalues[i] - Math.Abs(yvalues[i]) * 0.00001;
                Resize();
                wasIncrease = true;
            }
            if (yvalues[i + 1] < _ymin)
            {
                _ymin = yvalues[i + 1] - Math.Abs(yvalues[i + 1]) * 0.00001;
                Resize();
                wasIncrease = true;
            }
            if (wasIncrease)
            {
                return 1; //resolution increase recognized
            }
            return 0;
        }

        /// <summary>
        /// This recomputes only the vertical scale. xres stays as SetResolution left it.
        /// </summary>
        private void Resize()
        {
            yposres = (_ymax- _ymin) / ysize;
        }
        #endregion

        #region methods for accessing
        /// <summary>
        /// Each of the four lists is left holding a single 0. The y range, yMaxInBuffer and
        /// yMinInBuffer keep their values.
        /// </summary>
        public void ResetBuffers()
        {
            ybuffer.Clear();
            xbuffer.Clear();
            xbuffer.Add(0);
            ybuffer.Add(0);

            ybufferDouble.Clear();
            xbufferDouble.Clear();
            ybufferDouble.Add(0);
            xbufferDouble.Add(0);

            Debug.WriteLine("Buffers reset");
        }
        /// <summary>
        /// This returns the plot area width of 800, not the bitmap width of 920.
        /// </summary>
        public int GetPanelWidth()
        {
            return xsize;
        }
        public double GetYmax()
        {
            return _ymax;
        }
        public double GetYmin()
        {
            return _ymin;
        }
        #endregion
    }

}
