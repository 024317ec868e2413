/*
 * Builds a WPF window that draws the pulses of a PD_Data record on the canvas myCanvas as a 256 ×
 * 256 heat map of charge against phase or against the time between pulses, or, for PRPD_Flag of 3
 * and above, as a bitmap of phase against time. The constructor fills PRPD_data through
 * APH_Charge, derives the colour scaling from the fullest bin, builds the magma colour table and
 * then draws. Every resize redraws from scratch. The helpers DrawLine, Rectangle and DrawLabel
 * read the cached canvas size x_width and y_width, which each draw method refreshes first. A click
 * in the plot area stores an inception or extinction voltage back into the record, and in the time
 * mode a mouse move shows a 200 px magnifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Teddy {
    /// <summary>
    /// Interaction logic for PRPD_Window.xaml
    /// </summary>
    public partial class PRPD_Window {
        private long[,] GraphData;

        private double x_MAXf;
        private double y_MAXf;
        private string Caption;
        private string Label;
        private string y_Label;
        private int ak_Phase;
        private uint mittelwert;
        private uint streung;
        /// <summary>
        /// Pulses per second of the fullest histogram bin, replaced in the constructor by its
        /// Suport.round_up value, which becomes the top of the colour legend.
        /// </summary>
        private double rate;
        /// <summary>
        /// Ratio of the unrounded rate to the rounded one, so that colour indices in DrawPRPD are
        /// scaled to the rounded legend maximum.
        /// </summary>
        private double stauchung;
        /// <summary>
        /// Largest single bin count in PRPD_data, as returned by APH_Charge; 0 when no pulse passed
        /// the filter.
        /// </summary>
        private long Max_N;

        /// <summary>
        /// Histogram indexed [row, column]: the row is 255 minus the scaled charge, so large
        /// charges land in low rows, and the column is the phase or the log-scaled time since the
        /// previous pulse.
        /// </summary>
        private long[,] PRPD_data = new long[256, 256];
        /// <summary>
        /// Canvas width and height cached by each draw method; DrawLine and Rectangle flip y
        /// against y_width, and DrawLabel sizes fonts from both.
        /// </summary>
        private double x_width;
        private double y_width;
        /// <summary>
        /// Sine of whole degrees 0..359, used for the reference wave in the phase diagram.
        /// </summary>
        private double[] sinus;
        private bool dB_Scale = true;
        /// <summary>
        /// 256-entry colour ramp built by make_heatmap; every draw indexes it, so it must exist
        /// before the first draw.
        /// </summary>
        private System.Windows.Media.Color[] magma;
        private PD_Data DData;
        /// <summary>
        /// Diagram type: 1 is charge against phase, any other value below 3 is charge against time
        /// between pulses, and 3 or more is the phase-against-time bitmap.
        /// </summary>
        private int PRPD_Flag = 1;
        private string Filename = "";

        /// <summary>
        /// Magnifier image, its bitmap and its border are created lazily in Canvas_MouseMove and
        /// dropped on resize; DrawMagnifier writes into this bitmap field, not into a local one.
        /// </summary>
        System.Windows.Controls.Image? myImageControl;
        System.Windows.Media.Imaging.WriteableBitmap? writeableBitmap;
        Border? border;

        /// <summary>
        /// PRPD_Window Constructor
        /// </summary>
        /// <param name="Data">Measurement data to display</param>
        /// <param name="PRPD">Diagram type</param>
        public PRPD_Window(PD_Data Data, int PRPD) {
            this.InitializeComponent();
            DData = Data;
            dB_Scale = Data.dB_Scale;
            PRPD_Flag = PRPD;

            // Layout has often not happened yet when the constructor draws, so ActualHeight can
            // still be 0 and the draw returns at once; the size handler then draws with real
            // dimensions.
            this.SizeChanged += this.Window_SizeChanged;

            // y_MAXf and the noise figures mittelwert and streung are computed here; the drawing code
            // shown does not read them.
            y_MAXf = Max_Charge(Data);
            Find_Noise_Level(Data);

            // Must run before rate is derived, because rate and stauchung both depend on the
            // largest bin count.
            Max_N = APH_Charge(Data, PRPD);

            // Assuming 50 cycles per second, Count cycles last Count / 50 s, so this is the pulse
            // rate of the fullest bin. Example: Max_N 500 over 3000 cycles gives 500 * 50 / 3000 =
            // 8.33 pulses/s.
            rate = (Max_N * 50.0) / Data.Data.Count;

            stauchung = rate;

            rate = Suport.round_up(rate);
            // With R = Suport.round_up(8.33), stauchung becomes 8.33 / R. In DrawPRPD a bin
            // holding Max_N pulses then maps to a colour fraction of 8.33 / R, which matches its
            // place on a legend whose top label is R.
            stauchung = stauchung / rate;
            sinus = new double[360];
            for (int i = 0; i < 360; i++) {
                sinus[i] = Math.Sin(((i / 360.0f) * Math.PI) * 2.0);
            }

            // Must come before drawing: Rectangle and both bitmap paths index magma.
            make_heatmap();

            Filename = Data.Name;

            // Values below 3 use the histogram already filled by APH_Charge; the time diagram
            // reads the raw cycles instead.
            if (PRPD_Flag < 3) {
                DrawPRPD(); //Draws Phase Related Charge Diagram (PRPD Diagram)
            }
            else {
                DrawPRPT(Data); // Draws Phase Related Time Diagramm (PRPT Diagram)
            }
        }


        /// <summary>
        /// Stores the voltage of the cycle under a click as the PD inception or extinction voltage.
        /// It works in every diagram type and uses the same cycles-per-column scale as DrawPRPT.
        /// </summary>
        private void Canvas_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Handle MouseDown event
            // Get the mouse position relative to the canvas
            System.Windows.Point mousePosition = e.GetPosition(myCanvas);

            // Only clicks inside the plot frame count: 10 % to 85 % of the width and 10 % to 90 %
            // of the height.
            if (mousePosition.X > myCanvas.ActualWidth * .1 && mousePosition.Y > myCanvas.ActualHeight * .1 && mousePosition.X < myCanvas.ActualWidth * .85 && mousePosition.Y < myCanvas.ActualHeight * .9) {
                // Counts cycles from 1; xTarget 0 or 1 both pick the first cycle. If xTarget lies
                // past the last cycle, the loop runs out with DataVoltage still 0 and xPos equal
                // to the cycle count.
                UInt64 xPos = 0;
                // Maps the click x to a cycle index with the cycles per pixel column of DrawPRPT,
                // kept between 1 and 1000. Example: 1000 cycles on a 500 px span, a click at 50 %
                // of the span gives 500.
                UInt64 xTarget = (UInt64)(Math.Clamp(DData.Data.Count / (x_width * .75), 1.0, 1000.0) * (mousePosition.X - x_width * .1));
                // The stored voltage is the raw cycle voltage multiplied by the record's voltage
                // calibration factor.
                double DataVoltage = 0.0;
                foreach (PD_Cycle e1 in DData.Data) {
                    xPos++;
                    if (xPos >= xTarget) {
                        DataVoltage = e1.Voltage * DData.Calibration_factor_Voltage;
                        break;
                    }
                }

                // Which of the two voltages is set depends only on whether the chosen cycle lies
                // in the first or the second half of the record. With 1000 cycles, cycle 499 sets
                // inception and cycle 500 sets extinction.
                if (xPos < DData.Data.Count * 0.5) {
                    //Von hier läuft die Prüfung aufwärts
                    DData.TE_Einsatz = DataVoltage;
                    MessageBox.Show("PD Inception Voltage Set to : " + DataVoltage.ToString("N1") + " kV");
                }
                else {
                    //Von hier läuft die Prüfung abwärts
                    DData.TE_Aussatz = DataVoltage;
                    MessageBox.Show("PD Extinction Voltage Set to : " + DataVoltage.ToString("N1") + " kV");
                }
            }
        }

        /// <summary>
        /// Moves and refreshes the magnifier in the time diagram. The magnifier is centred on the
        /// pointer but kept inside the canvas, and it is hidden once the pointer leaves the plot
        /// frame.
        /// </summary>
        private void Canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            // Handle MouseMove event

            //Ignore for Standard DiagramTypes
            if (PRPD_Flag < 3) {
                return;
            }

            // Get the mouse position relative to the canvas
            System.Windows.Point mousePosition = e.GetPosition(myCanvas);

            // Check if the Image control is not instantiated
            if (myImageControl == null) {
                // Instantiate the Image control
                myImageControl = new System.Windows.Controls.Image();

                // Create a WriteableBitmap with a desired size
                writeableBitmap = new System.Windows.Media.Imaging.WriteableBitmap(200, 200, 96, 96, System.Windows.Media.PixelFormats.Rgb24, null);

                // Set the Image's source to the WriteableBitmap
                myImageControl.Source = writeableBitmap;

                // Create a Border and add the Image control to it
                border = new Border();
                // The border and image stay on the canvas until a redraw clears the canvas
                // children; Window_SizeChanged nulls the references so that the next move builds
                // and adds a fresh pair.
                border.BorderBrush = System.Windows.Media.Brushes.Black;
                border.BorderThickness = new Thickness(2);
                Panel.SetZIndex(border, 1); // Set ZIndex to a higher value for the border
                border.Child = myImageControl;
                myCanvas.Children.Add(border);
            }

            // Check if the mouse is outside the active canvas area
            if (mousePosition.X < myCanvas.ActualWidth * 0.1 ||
                mousePosition.Y < myCanvas.ActualHeight * 0.1 ||
                mousePosition.X > myCanvas.ActualWidth * 0.85 ||
                mousePosition.Y > myCanvas.ActualHeight * 0.9) {
                // Hide the image control and its border
                myImageControl.Visibility = Visibility.Hidden;
                if (border != null) {
                    border.Visibility = Visibility.Hidden;
                }
                // Returning here skips DrawMagnifier, so the bitmap keeps its last content until
                // the pointer re-enters the frame.
                return;
            }
            double size = 200;
            // Calculate the actual position for the image control (centered around the mouse)
            double actualX = mousePosition.X - size / 2;
            double actualY = mousePosition.Y - size / 2;

            // Ensure the position stays within the canvas bounds
            actualX = Math.Max(1, actualX);
            // The upper bound is applied after the lower one, so on a canvas narrower than 200 px
            // the upper bound decides the position.
            actualX = Math.Min(myCanvas.ActualWidth - size, actualX);
            actualY = Math.Max(1, actualY);
            actualY = Math.Min(myCanvas.ActualHeight - size, actualY);

            // Show the image control and position it
            myImageControl.Visibility = Visibility.Visible;

            // Draw the magnifier
            DrawMagnifier((int)mousePosition.X, (int)mousePosition.Y);

            // Update the position of the Border only if it's not null
            if (border != null) {
                border.Visibility = Visibility.Visible;
                Panel.SetZIndex(border, 1); // Bring the border to the top when it's visible
                Canvas.SetTop(border, actualY);
                Canvas.SetLeft(border, actualX);

                // Update the canvas
                myCanvas.UpdateLayout();
                myCanvas.InvalidateVisual();
            }
        }


        /// <summary>
        /// Caches the new canvas size and redraws the active diagram. The redraw clears the canvas,
        /// so the magnifier references are released here to keep Canvas_MouseMove from reusing a
        /// border that is no longer on the canvas.
        /// </summary>
        private void Window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            x_width = myCanvas.ActualWidth;
            y_width = myCanvas.ActualHeight;
            if (myImageControl != null) {
                myImageControl = null;
                border = null;
                writeableBitmap = null;
            }
            if (PRPD_Flag < 3) {
                this.DrawPRPD();
            }
            else {
                this.DrawPRPT(DData);
            }
        }




        /// <summary>
        /// Draws the histogram in PRPD_data as coloured rectangles in the frame from 10 % to 85 %
        /// of the width and 10 % to 90 % of the height. It adds the sine reference for the phase
        /// type, a 256-step colour legend in pulses per second, and the axis grids in dB or pC.
        /// </summary>
        private void DrawPRPD() {
            x_width = myCanvas.ActualWidth;
            y_width = myCanvas.ActualHeight;

            // A zero height means layout has not run; drawing now would place everything at zero
            // size.
            if (y_width == 0) {
                return;
            }

            // Each redraw rebuilds all shapes, so old shapes, labels and any magnifier border are
            // removed first.
            myCanvas.Children.Clear();

            // Labels
            if (PRPD_Flag == 1) {
                if (dB_Scale) {
                    DrawLabel(0.045 * x_width, 0.05 * y_width, "Charge q [dBuV]", 16, myCanvas); // y
                }
                else {
                    DrawLabel(0.05 * x_width, 0.045 * y_width, "Charge q [pC]", 16, myCanvas); // y
                }
                DrawLabel(0.45 * x_width, 0.94 * y_width, "Phase [degree]", 16, myCanvas);  // x
            }
            else {
                if (dB_Scale) {
                    DrawLabel(0.045 * x_width, 0.05 * y_width, "Charge q [dBuV]", 16, myCanvas); // y
                }
                else {
                    DrawLabel(0.05 * x_width, 0.045 * y_width, "Charge q [pC]", 16, myCanvas); // y
                }
                DrawLabel(0.4 * x_width, 0.94 * y_width, "Time between pulses dt [ms]", 16, myCanvas);  // x
            }

            // File name and date
            DrawLabel(0.1 * x_width, 0.95 * y_width, "File: " + Filename + "   " + DData.Date, 12, myCanvas);

            // Plot data
            double xPos = x_width / 10.0f;
            // yPos starts at the lower plot edge at 90 % of the height and then follows the
            // previous row's edge.
            double yPos = y_width - (y_width * (0.1));
            double resy = 0;
            double resx = 0;

            for (int y = 0; y < 256; y++) {
                // Rectangle flips y against y_width, so row 0 ends up at the top of the frame. Row
                // 0 holds the largest charges because APH_Charge stores 255 minus the charge. Each
                // row is 0.8 / 256 of the height, about 0.3 %.
                resy = (y_width - (y_width * ((0.1) + ((y + 1) / 256.0f) * 0.8)));
                for (int x = 0; x < 256; x++) {
                    // Right edge of cell x: 10 % + 75 % * (x + 1) / 256 of the width. Cell 255
                    // ends at 85 %.
                    resx = x_width / 10.0f + x_width * ((x + 1) / 256.0f * 0.75f);
                    if (PRPD_data[y, x] > 0) {
                        // This equals the bin's pulses per second divided by the rounded rate,
                        // times 255; the int cast truncates. Only bins with at least one pulse are
                        // drawn, so empty cells stay as background.
                        int color = (int)((PRPD_data[y, x] * stauchung / Max_N) * 255);
                        Rectangle(xPos, resy, resx, yPos, 255 - color, myCanvas);
                    }
                    // The next cell starts 0.3 % before this one's right edge, so neighbouring
                    // rectangles overlap slightly.
                    xPos = resx * (1 - 0.003f);
                }
                yPos = resy;
                xPos = x_width / 10.0f;
            }

            if (PRPD_Flag == 1) {
                // 359 segments join the 360 sine samples across the 75 % plot width. The wave is
                // drawn as a raw Line with top-down y, so sin 1 sits at 10 % and sin -1 at 90 % of
                // the height.
                double div2 = 0.75 * x_width / 360.0f;
                for (int i = 0; i < 359; i++) {
                    System.Windows.Shapes.Line myLine = new System.Windows.Shapes.Line();
                    myLine.Stroke = System.Windows.Media.Brushes.Blue;
                    myLine.StrokeThickness = 2;

                    myLine.X1 = div2 * i + x_width * 0.1;
                    myLine.Y1 = y_width * (0.4 * (1 - sinus[i]) + 0.1);
                    myLine.X2 = div2 * (i + 1) + x_width * 0.1;
                    myLine.Y2 = y_width * (0.4 * (1 - sinus[i + 1]) + 0.1);
                    myCanvas.Children.Add(myLine);
                    Canvas.SetTop(myLine, 0);
                    Canvas.SetLeft(myLine, 0);
                }
            }

            // Main heat map
            Rectangle(x_width * 0.88, y_width * 0.2, x_width * 0.92, y_width * 0.8, 2, myCanvas);
            // The legend runs from 20 % to 80 % of the height. Its index 0 is drawn at the top and
            // index 255 at the bottom, so the top matches a full-rate bin (255 - 255 = 0).
            xPos = x_width * 0.88;
            resx = x_width * 0.92;
            yPos = y_width * 0.8;
            resy = 0;

            for (int i = 0; i < 256; i++) {
                resy = y_width * 0.8 - y_width * (i + 1) / 256.0 * 0.6;
                Rectangle(xPos, resy, resx, yPos, i, myCanvas);
                // As in the plot, the next step starts 0.3 % before this one's edge so that no gap
                // shows.
                yPos = resy * (1 + 0.003);
            }

            // Numbers at the right side
            for (int i = 0; i < 11; i++) {
                DrawLine(x_width * 0.92, y_width * (0.2 + i / 10.0 * 0.6), x_width * 0.93, y_width * (0.2 + i / 10.0 * 0.6), 1, myCanvas);
            }
            for (int i = 0; i < 100; i++) {
                DrawLine(x_width * 0.92, y_width * (0.2 + i / 100.0 * 0.6), x_width * 0.9225, y_width * (0.2 + i / 100.0 * 0.6), 1, myCanvas);
            }
            for (int i = 0; i < 20; i++) {
                DrawLine(x_width * 0.92, y_width * (0.2 + i / 20.0 * 0.6), x_width * 0.925f, y_width * (0.2 + i / 20.0 * 0.6), 1, myCanvas);
            }

            for (int i = 0; i < 11; i++) {
                // Legend labels go from 0 at the bottom to rate at the top in tenths. For example,
                // a rate of 10 gives 0.00, 1.00 … 10.00.
                double num = i * rate / 10.0f;
                string str = num.ToString("N2");
                DrawLabel(x_width * 0.93, y_width * (0.8 - (i + 0.3) / 10.0 * 0.6), str, 12, myCanvas);
            }
            DrawLabel(x_width * 0.88, y_width * 0.16, "Pulses/s", 16, myCanvas);

            // Coordinate system
            DrawLine(x_width / 10.0f, (y_width / 10.0f), x_width / 10.0, y_width * 18.0f / 20.0f, 1, myCanvas);
            // DrawLine flips y, so 18/20 of the height becomes a line at 10 % from the top of the
            // canvas.
            DrawLine(x_width / 11.0, y_width * 18.0f / 20.0f, x_width * 0.85, y_width * 18.0f / 20.0f, 1, myCanvas);

            int Mess_LogTyp = 1;

            if (PRPD_Flag == 1) {
                // X-axis labeling
                x_MAXf = 360;
                for (int i = 0; i < 9; i++) {
                    // Nine vertical lines divide the 360° phase axis into 45° steps, matching the
                    // labels drawn below.
                    DrawLine(x_width / 10.0 + x_width * 0.75f * (i / 8.0f), (y_width / 10.0f), x_width / 10.0f + x_width * 0.75f * (i / 8.0f), (y_width * 18.2 / 20.0f), 1, myCanvas);
                }

                for (int i = 0; i < 9; i++) {
                    double num = i * x_MAXf / 8.0f;
                    string str = num.ToString("N0");
                    DrawLabel(x_width * (0.092 + i / 8.0f * 0.75f), y_width * 18.2f / 20.0f, str, 12, myCanvas);
                }
            }
            else {
                double num = 0;
                for (int i = 0; i < 6; i++) {
                    for (int j = 1; j < 10; j++) {
                        // The time axis spans six decades over the 75 % width, with minor lines at
                        // log10(j * 10^i). For example, i = 1 and j = 2 gives 1.30, which is 1.30
                        // / 6 of the span. This is the same log10(dt * 10) * 255 / 6 scale that
                        // APH_Charge uses for the columns.
                        num = Math.Log10(j * Math.Pow(10, (i)));
                        DrawLine(x_width / 10.0 + x_width * num / 6.0f * 0.75f, y_width * (0.1), x_width / 10.0 + x_width * num / 6.0f * 0.75f, (y_width * 18.0f / 20.0f), 1, myCanvas);
                    }
                }
                for (int i = 1; i < 7; i++) {
                    DrawLine(x_width / 10.0 + 1 + x_width * i / 6.0f * 0.75f, (y_width * (0.09)), x_width / 10.0 + 1 + x_width * i / 6.0f * 0.75f, (y_width * 18.0f / 20.0f), 2, myCanvas);
                }
                DrawLabel(x_width * 0.15 + x_width * (1.2 + 0.6 + 0.001) / 6.0f * 0.75f, y_width * 17.9 / 20.0f, "20 ms", 14, myCanvas);

                num = 0;
                string str = "";

                for (int i = 0; i < 7; i++) {
                    if (i == 0) {
                        // Labels 0.1, 1, 10 … 100000 ms sit at the decade lines. The first label
                        // gets two decimals because 0.1 would round to 0 with N0.
                        num = Math.Pow(10, i) / 10.0f;
                        str = num.ToString("N2") + " ms";
                    }
                    else {
                        num = Math.Pow(10, i) / 10.0f;
                        str = num.ToString("N0") + " ms";
                    }
                    DrawLabel(x_width * 0.15 + x_width * (i - 0.5f) / 6.0f * 0.75f, y_width * (18.2) / 20.0f, str, 14, myCanvas);
                }
            }

            // Charge axis labeling
            if (dB_Scale == true) {
                for (int i = 0; i < 8; i++) {
                    DrawLine(x_width * 1.0f / 11.0f, y_width * (0.1 + (i / 8.0f) * 0.8), x_width / 10.0f + x_width * 0.75f, y_width * (0.1 + (i / 8.0f) * 0.8), 1, myCanvas);
                }
                for (int i = 0; i < 9; i++) {
                    // dB labels run from -40 at the top to -80 at the bottom in 5 dB steps.
                    double num = -40 - 5 * i;
                    string str = num.ToString("N0") + " dBuV";
                    DrawLabel(0.04 * x_width, y_width * (0.1 + (i - 0.2) / 8.0 * 0.8), str, 16, myCanvas);
                }
            }
            else {
                int InkPerGrad = 1;
                string str = "";

                if (Mess_LogTyp < 11) {
                    int Ladung = 1;
                    // Ladung takes 1..9, 10..90 and so on up to 900000. A line position is p =
                    // log10(Ladung) * 0.25 - 0.14496, and only 0 ≤ p < 1 is drawn, which keeps
                    // roughly 4 to 30000 pC. Example: 100 gives p ≈ 0.355, so a line at 10 % +
                    // 0.355 * 80 % ≈ 38 % from the bottom.
                    while (Ladung < 1000000) {
                        switch (Ladung) {
                            case 1:
                                str = "1pC";
                                InkPerGrad = 1;
                                break;

                            case 10:
                                str = "10pC";
                                InkPerGrad = 10;
                                break;

                            case 100:
                                str = "100pC";
                                InkPerGrad = 100;
                                break;

                            case 1000:
                                str = "1.000pC";
                                InkPerGrad = 1000;
                                break;

                            case 10000:
                                str = "10nC";
                                InkPerGrad = 10000;
                                break;

                            case 100_000:
                                str = "100nC";
                                InkPerGrad = 100_000;
                                break;

                            case 1_000_000:
                                str = "1.000nC";
                                InkPerGrad = 1_000_000;
                                break;
                        }

                        if ((Math.Log10(Ladung) * 0.25 - 0.14496) > -0.001 && (Math.Log10(Ladung) * 0.25 - 0.14496) < 1.0) {
                            DrawLine(x_width * 0.1f, y_width * (0.1 + ((Math.Log10(Ladung) * 0.25 - 0.14496)) * 0.8f), x_width / 10.0f + x_width * 0.75f, y_width * (0.1 + (Math.Log10(Ladung) * 0.25 - 0.14496) * 0.8), 1, myCanvas);

                            // Powers of ten inside the range get a thicker line and a label. The
                            // label is placed with a top-down coordinate at 0.83 - p * 0.8, just
                            // above the line.
                            switch (Ladung) {
                                case 1:
                                case 10:
                                case 100:
                                case 1000:
                                case 10_000:
                                case 100_000:
                                case 1_000_000:
                                    DrawLine(x_width * 0.09, y_width * (0.1 + (Math.Log10(Ladung) * 0.25 - 0.14496) * 0.8), x_width / 10.0f + x_width * 0.75f, y_width * (0.1 + (Math.Log10(Ladung) * 0.25 - 0.14496) * 0.8), 2, myCanvas);
                                    DrawLabel(0.05 * x_width, y_width * (0.83 - ((Math.Log10(Ladung) * 0.25 - 0.14496)) * 0.8), str, 16, myCanvas);
                                    break;
                            }
                        }

                        DrawLine(x_width * 0.1, y_width * 0.1, x_width / 10.0f + x_width * 0.75f, y_width * 0.1, 1, myCanvas);
                        // Ladung steps by the current decade, giving 1..9, 10..90 and so on; only
                        // exact powers of ten get a label.
                        Ladung = Ladung + InkPerGrad;
                    }
                }
            }
        }

        /// <summary>
        /// Draws phase against time as a bitmap. Each pixel column collects Zeitintervall cycles,
        /// and each pixel row covers an equal slice of the 16-bit phase. A pixel takes the largest
        /// scaled charge seen in it, coloured through magma, and pixels without pulses stay white.
        /// </summary>
        private void DrawPRPT(PD_Data Data) {
            x_width = myCanvas.ActualWidth;
            y_width = myCanvas.ActualHeight;
            if (y_width == 0) {
                return;
            }
            myCanvas.Children.Clear();

            // Cycles per pixel column, between 1 and 1000. Example: 3000 cycles on a 1000 px
            // canvas give a 750 px span and 4 cycles per column.
            double Zeitintervall = Data.Data.Count / (x_width * 0.75f);

            if (Zeitintervall > 1000.0f) {
                Zeitintervall = 1000.0f;
            }

            if (Zeitintervall < 1.0f) {
                Zeitintervall = 1.0f;
            }

            // datenanzahl is at least 10, while height alone is used to index the rows; phase maps
            // to 0..height-1 because phi / 65536 stays below 1.
            Int32 datenanzahl = (Int32)(y_width * 0.8);
            if (datenanzahl < 10) {
                datenanzahl = 10;
            }
            int[] data = new int[datenanzahl];

            for (int i = 0; i < datenanzahl; i++) {
                data[i] = 0;
            }

            int n = 0;
            int xpos = 0;
            int width = (int)(x_width * 0.75f);
            int height = (int)(y_width * 0.8);

            var writeableBitmap = new System.Windows.Media.Imaging.WriteableBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Rgb24, null);
            // One column of RGB24 pixels at 3 bytes each, reused for every column.
            byte[] pixelData = new byte[(height + 1) * 3];

            foreach (PD_Cycle data1 in Data.Data) {
                xpos++;
                // At resolution 8 the charge value is used directly (1..255); otherwise it is
                // shifted right by 4 and limited to 0..255.
                if (Data.resolution == 8) {
                    foreach (PD_Puls pulses in data1.Pulses) {
                        if (pulses.q > 0 && pulses.phi > 0) {
                            int amplitude = (Math.Abs(pulses.q));
                            if (amplitude < 1) {
                                amplitude = 1;
                            }

                            if (amplitude > 255) {
                                amplitude = 255;
                            }

                            // Example: with height 400, phi 32768 lands in row 200, half way down,
                            // which matches the 180° label.
                            int indx = (int)(height / 65536.0 * pulses.phi);
                            if (amplitude > data[indx]) {
                                data[indx] = amplitude;
                            }
                        }
                    }
                }
                else {
                    foreach (PD_Puls pulses in data1.Pulses) {
                        if (pulses.q > 0 && pulses.phi > 0) {
                            int amp = Math.Abs(pulses.q >> 4);
                            if (amp < 0) {
                                amp = 0;
                            }

                            if (amp > 255) {
                                amp = 255;
                            }

                            int indx = (int)(height / 65536.0 * pulses.phi);
                            if (amp > data[indx]) {
                                data[indx] = amp;
                            }
                        }
                    }
                }

                // Column n is written once more than n * Zeitintervall cycles have been read. The
                // first column therefore holds only cycle 1 (1 > 0), and later ones hold
                // Zeitintervall cycles each. Cycles left after the last full group are never
                // written.
                if (xpos > n * Zeitintervall) {
                    for (int i = 0; i < height; i++) {
                        int index = i * 3;
                        // Each row is reset after being copied, so the next column starts from
                        // zero.
                        if (data[i] == 0) {
                            pixelData[index] = 0xFF;
                            pixelData[index + 1] = 0xFF;
                            pixelData[index + 2] = 0xFF;
                        }
                        else {
                            // A larger amplitude gives a lower index. Amplitude 255 maps to
                            // magma[0] (red) and amplitude 1 to magma[254] (near blue).
                            pixelData[index] = magma[255 - data[i]].R;
                            pixelData[index + 1] = magma[255 - data[i]].G;
                            pixelData[index + 2] = magma[255 - data[i]].B;
                        }
                        data[i] = 0;
                    }

                    // Columns past the bitmap width are counted but not written, so very long
                    // records show only their start.
                    if (n < width) {
                        writeableBitmap.WritePixels(new Int32Rect(n, 0, 1, height), pixelData, 3, 0);
                    }
                    n++;
                }
            }

            var image = new System.Windows.Controls.Image();
            image.Source = writeableBitmap;

            // Add the image to the canvas
            myCanvas.Children.Add(image);
            // The bitmap's top-left corner is the plot corner at 10 % of both dimensions; rows
            // therefore grow in phase downwards.
            Canvas.SetTop(image, y_width * 0.1);
            Canvas.SetLeft(image, x_width * 0.1);

            // Labels
            DrawLabel(0.045 * x_width, 0.05 * y_width, "Phase [degree]", 16, myCanvas); // y
            DrawLabel(0.45 * x_width, 0.94 * y_width, "time [s]", 16, myCanvas);  // x

            // Main heat map
            Rectangle(x_width * 0.88, y_width * 0.2, x_width * 0.92, y_width * 0.8, 2, myCanvas);
            double xPos = x_width * 0.88;
            double resx = x_width * 0.92;
            double yPos = y_width * 0.8;
            double resy = 0;

            for (int i = 0; i < 256; i++) {
                resy = y_width * 0.8 - y_width * (i + 1) / 256.0 * 0.6;
                Rectangle(xPos, resy, resx, yPos, i, myCanvas);
                yPos = resy * (1 + 0.003);
            }

            // Numbers at the right side
            if (dB_Scale == false) {
                for (int i = 0; i < 11; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 10.0 * 0.6), x_width * 0.93, y_width * (0.2 + i / 10.0 * 0.6), 1, myCanvas);
                }
                for (int i = 0; i < 100; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 100.0 * 0.6), x_width * 0.9225, y_width * (0.2 + i / 100.0 * 0.6), 1, myCanvas);
                }
                for (int i = 0; i < 20; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 20.0 * 0.6), x_width * 0.925f, y_width * (0.2 + i / 20.0 * 0.6), 1, myCanvas);
                }

                for (int i = 0; i < 11; i++) {
                    // The colours follow the amplitude, which spans four decades of charge as in
                    // the Q(t) diagram, so the top of the legend is 10000 times the calibration.
                    double num = Data.Calibration_factor_Charge * Math.Pow(10, Constants.LOGARITHMIC_DECADES * i / 10.0);
                    string str = num.ToString("N2");
                    DrawLabel(x_width * 0.93, y_width * (0.8 - (i + 0.3) / 10.0 * 0.6), str, 12, myCanvas);
                }

                DrawLabel(x_width * 0.88, y_width * 0.16, "Charge [pC]", 16, myCanvas);
            }
            else {
                for (int i = 0; i < 9; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 10.0 * 0.75), x_width * 0.93, y_width * (0.2 + i / 10.0 * 0.75), 1, myCanvas);
                }
                for (int i = 0; i < 80; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 100.0 * 0.75), x_width * 0.9225, y_width * (0.2 + i / 100.0 * 0.75), 1, myCanvas);
                }
                for (int i = 0; i < 16; i++) {
                    DrawLine(x_width * 0.92, y_width * (0.2 + i / 20.0 * 0.75), x_width * 0.925f, y_width * (0.2 + i / 20.0 * 0.75), 1, myCanvas);
                }

                for (int i = 0; i < 9; i++) {
                    // dB legend labels run from -80 at the bottom to -40 at the top in 5 dB steps.
                    double num = -80 + 5 * i;
                    string str = num.ToString("N2");
                    DrawLabel(x_width * 0.93, y_width * (0.805 - (i + 0.3) / 10.0 * 0.75), str, 12, myCanvas);
                }

                DrawLabel(x_width * 0.88, y_width * 0.155, "Charge [dBuV]", 16, myCanvas);
            }

            // Coordinate
            DrawLine(x_width / 10.0f, (y_width / 10.0), x_width / 10.0, y_width * 0.9, 1, myCanvas);
            DrawLine(x_width * 0.095, y_width * 0.9, x_width * 0.85, y_width * .9, 1, myCanvas);

            //Linien y-achse
            for (int i = 1; i < 9; i++) {
                DrawLine(x_width * 0.095, y_width * i / 9.0 * 0.9, x_width * 0.85, y_width * i / 9.0 * 0.9, 1, myCanvas);
            }
            // Beschriftung y-Achse
            for (int i = 0; i < 9; i++) {
                // Phase labels run from 0 at the top to 360 at the bottom in 45° steps, matching
                // the row order of the bitmap.
                double num = i * 360 / 8.0f;
                string str = num.ToString("N0");
                DrawLabel(x_width * 0.07, y_width * (0.08 + i / 9.0 * 0.9), str, 12, myCanvas);
            }
            // Maße auf der x-Achse
            for (int i = 1; i < 11; i++) {
                DrawLine(x_width * (0.1 + i / 10.0 * 0.75), y_width * 0.1, x_width * (0.1 + i / 10.0 * 0.75), y_width * 0.9, 1, myCanvas);
            }
            // Maßangaben x-Achse
            for (int i = 0; i < 11; i++) {
                // Time labels assume 20 ms per cycle and Zeitintervall cycles per pixel column:
                // 1000 cycles per 750 px give 20 s at the right end.
                double num = (i / 10.0) * width * Zeitintervall * 0.02;
                string str = num.ToString("N1");
                DrawLabel(x_width * (0.096 + i / 10.0 * 0.75), y_width * (0.91), str, 12, myCanvas);
            }

            // Dateiname und Datum
            DrawLabel(0.1 * x_width, 0.95 * y_width, "File: " + Filename + "   " + DData.Date, 12, myCanvas);
        }

        /// <summary>
        /// Renders a 200 × 200 detail of the time diagram around a canvas point, at one cycle per
        /// pixel column and the full plot's phase scale. Only the field writeableBitmap created by
        /// Canvas_MouseMove is written, so that method must have created it first.
        /// </summary>
        private void DrawMagnifier(int mx, int my) {
            x_width = myCanvas.ActualWidth;
            y_width = myCanvas.ActualHeight;
            if (y_width == 0) {
                return;
            }

            int width = 200;
            int height = width;
            double Zeitintervall = DData.Data.Count / (x_width * 0.75f);

            if (Zeitintervall > 1000.0f) {
                Zeitintervall = 1000.0f;
            }

            if (Zeitintervall < 1.0f) {
                Zeitintervall = 1.0f;
            }

            // Converts the pointer x into a cycle index with the same cycles-per-column factor as
            // DrawPRPT, starting 5 columns' worth left of the pointer, and never below 1.
            Int32 tstart = (Int32)(Zeitintervall * (mx - x_width * 0.1 - 5));
            if (tstart < 1) {
                tstart = 1;
            }

            Int32 tend = tstart + width;
            // The phase window is centred on the pointer's row inside the plot, which starts at 10
            // % of the height.
            Int32 ystart = (Int32)(my - y_width * 0.1 - height / 2);
            if (ystart < 1) {
                ystart = 0;
            }

            Int32 yend = ystart + height;
            // Near the end of the record the window is shifted left so that it still spans 200
            // cycles; with fewer than 200 cycles tstart becomes negative.
            if (tend > DData.Data.Count) {
                tend = DData.Data.Count;
                tstart = tend - width;
            }

            // Likewise, the phase window is shifted up so that it does not pass the bottom of the
            // plot at 80 % of the height.
            if (yend > y_width * 0.8) {
                yend = (Int32)(y_width * 0.8);
                ystart = yend - height;
            }

            int[,] data = new int[width, height];
            for (int x = 0; x < width; x++) {
                for (int y = 0; y < height; y++) {
                    data[x, y] = 0;
                }
            }

            int n = 0;

            byte[] pixelData = new byte[width * (height + 1) * 3]; // RGB24 format, so 3 bytes per pixel

            foreach (PD_Cycle data1 in DData.Data) {
                n++;

                // Both bounds are exclusive, so columns 1..199 are filled and column 0 stays
                // white.
                if (n > tstart && n < tend) {
                    if (DData.resolution == 8) {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amplitude = (Math.Abs(pulses.q));
                                if (amplitude < 1) {
                                    amplitude = 1;
                                }

                                if (amplitude > 255) {
                                    amplitude = 255;
                                }

                                // Same row scale as DrawPRPT: the full phase range maps onto 80 %
                                // of the canvas height.
                                int indx = (int)(y_width * .8 / 65536.0f * pulses.phi);

                                if (indx > ystart && indx < yend) {
                                    // Unlike DrawPRPT, which keeps the maximum, a later pulse in
                                    // the same cell overwrites an earlier one.
                                    data[n - tstart, indx - ystart] = amplitude;
                                }
                            }
                        }
                    }
                    else {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amp = Math.Abs(pulses.q >> 4);
                                if (amp < 0) {
                                    amp = 0;
                                }

                                if (amp > 255) {
                                    amp = 255;
                                }

                                int indx = (int)(y_width * .8 / 65536.0f * pulses.phi);
                                if (indx > ystart && indx < yend) {
                                    data[n - tstart, indx - ystart] = amp;
                                }
                            }
                        }
                    }
                }
                // Stops reading cycles once the window has passed, so long records are not scanned
                // to the end.
                if (n > tend) {
                    break;
                }
            }

            for (Int32 y = 0; y < height; y++) {
                for (Int32 x = 0; x < width; x++) {
                    // Row-major RGB24: pixel (x, y) starts at (x + y * 200) * 3, and the stride
                    // passed below is 200 * 3 bytes.
                    int index = (x + y * width) * 3;
                    if (data[x, y] == 0) {
                        pixelData[index] = 0xFF;
                        pixelData[index + 1] = 0xFF;
                        pixelData[index + 2] = 0xFF;
                    }
                    else {
                        pixelData[index] = magma[255 - data[x, y]].R;
                        pixelData[index + 1] = magma[255 - data[x, y]].G;
                        pixelData[index + 2] = magma[255 - data[x, y]].B;
                    }
                    data[x, y] = 0;
                }
            }

            this.writeableBitmap.WritePixels(new Int32Rect(0, 0, width, height), pixelData, width * 3, 0);
        }

        /// <summary>
        /// Adds a black label whose top-left corner is at (x1, y1) in top-down canvas coordinates;
        /// unlike DrawLine and Rectangle, y is not flipped.
        /// </summary>
        private void DrawLabel(double x1, double y1, string content, double size, System.Windows.Controls.Canvas myCanvas) {
            System.Windows.Controls.Label label = new System.Windows.Controls.Label();

            // Fonts scale with the height on wide canvases and with the width otherwise. Example:
            // size 16 on a 1600 × 600 canvas gives 16 * 600 / 800 = 12.
            if (x_width / y_width > 2) {
                label.FontSize = size * y_width / 800;
            }
            else {
                label.FontSize = size * (x_width / 1600);
            }
            label.FontWeight = System.Windows.FontWeights.Regular;
            label.Foreground = System.Windows.Media.Brushes.Black;
            label.Content = content;

            myCanvas.Children.Add(label);
            Canvas.SetLeft(label, x1);
            Canvas.SetTop(label, y1);
        }

        /// <summary>
        /// Adds a black line of the given thickness. Its y values are measured from the bottom of
        /// the canvas and flipped against y_width.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, double size, System.Windows.Controls.Canvas myCanvas) {
            System.Windows.Shapes.Line myLine = new System.Windows.Shapes.Line();

            myLine.Stroke = System.Windows.Media.Brushes.Black;
            myLine.StrokeThickness = size;
            myLine.X1 = x1;
            myLine.Y1 = y_width - y1;
            myLine.X2 = x2;
            myLine.Y2 = y_width - y2;

            myCanvas.Children.Add(myLine);
            Canvas.SetTop(myLine, 0);
            Canvas.SetLeft(myLine, 0);
        }

        /// <summary>
        /// Adds a rectangle filled with magma[color], with corners given in bottom-up y. The caller
        /// must pass x2 ≥ x1 and y2 ≥ y1, since width and height are the plain differences.
        /// </summary>
        private void Rectangle(double x1, double y1, double x2, double y2, int color, System.Windows.Controls.Canvas myCanvas) {
            System.Windows.Shapes.Rectangle rectangle = new System.Windows.Shapes.Rectangle();

            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(magma[color]);
            rectangle.Fill = brush;
            rectangle.Width = x2 - x1;
            rectangle.Height = y2 - y1;

            myCanvas.Children.Add(rectangle);
            Canvas.SetLeft(rectangle, x1);
            // The top edge is y_width - y2, so a larger y2 places the rectangle higher on the
            // canvas.
            Canvas.SetTop(rectangle, y_width - y2);
        }

        /// <summary>
        /// Clears and fills PRPD_data, then returns its largest bin count. Only pulses with
        /// positive charge and positive phase are counted, in every mode.
        /// </summary>
        private long APH_Charge(PD_Data Data, int PRPD) {
            long Max = 0;
            for (int n = 0; n < 256; n++) {
                for (int k = 0; k < 256; k++) {
                    PRPD_data[k, n] = 0;
                }
            }

            // Phase mode: the row is 255 minus the charge and the column is phi / 256. Example:
            // charge 200 at phi 32768 goes to row 55, column 128.
            if (PRPD == 1) {
                foreach (PD_Cycle data1 in Data.Data) {
                    if (Data.resolution == 8) {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amplitude = 255 - (Math.Abs(pulses.q));
                                if (amplitude < 1) {
                                    amplitude = 1;
                                }

                                if (amplitude > 255) {
                                    amplitude = 255;
                                }

                                PRPD_data[amplitude, pulses.phi / 256]++;
                            }
                        }
                    }
                    else {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amp = 255 - Math.Abs(pulses.q >> 4);
                                if (amp < 0) {
                                    amp = 0;
                                }

                                if (amp > 255) {
                                    amp = 255;
                                }

                                PRPD_data[amp, pulses.phi / 256]++;
                            }
                        }
                    }
                }
            }
            else {
                // Time mode: each pulse is placed by the log of the gap to the previously counted
                // pulse across the whole record. The first pulse is measured from time 0.
                int Start = 0;
                UInt64 xpos = 1;
                double actTime = 0;
                double LasTime = 0;

                foreach (PD_Cycle data1 in Data.Data) {
                    // xpos is advanced by passed_cycles before the pulses of a cycle are read, so
                    // the pulses of consecutive cycles lie 20 ms apart.
                    xpos = xpos + data1.passed_cycles;
                    if (Data.resolution == 8) {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amplitude = 255 - Math.Abs(pulses.q - Start);

                                if (amplitude < 0) {
                                    amplitude = 0;
                                }

                                if (amplitude > 255) {
                                    amplitude = 255;
                                }

                                // Absolute time in ms from the running cycle count plus the phase
                                // fraction. Example: xpos 3 and phi 32768 give (3 + 0.5) * 20 = 70
                                // ms.
                                actTime = ((xpos) + pulses.phi / 65535.0) * 20; // 20 ms per cycle

                                uint indx = 0;

                                if (actTime - LasTime > 0.1) // 0.1ms between pulses are physically not possible
                                {
                                    // Six decades from 0.1 ms to 100 s map onto 0..255. Example: a
                                    // 20 ms gap gives log10(200) * 255 / 6 ≈ 97.8, so column 97.
                                    // Gaps of 0.1 ms or less stay in column 0.
                                    indx = (uint)(Math.Log10((actTime - LasTime) * 10) * 255 / 6.0f);
                                }

                                if (indx > 255) {
                                    indx = 255;
                                }
                                PRPD_data[amplitude, indx]++;

                                LasTime = actTime;
                            }
                        }
                    }
                    else {
                        foreach (PD_Puls pulses in data1.Pulses) {
                            if (pulses.q > 0 && pulses.phi > 0) {
                                int amplitude = 255 - Math.Abs(((pulses.q) >> 4) - Start);

                                if (amplitude < 0) {
                                    amplitude = 0;
                                }

                                if (amplitude > 255) {
                                    amplitude = 255;
                                }

                                actTime = ((xpos) + pulses.phi / 65535.0) * 20; // 20 ms per cycle

                                uint indx = 0;

                                if (actTime - LasTime > 0.1) // 0.1ms between pulses are physically not possible
                                {
                                    indx = (uint)(Math.Log10((actTime - LasTime) * 10) * 255 / 6.0f);
                                }

                                if (indx > 255) {
                                    indx = 255;
                                }
                                PRPD_data[amplitude, indx]++;

                                LasTime = actTime;
                            }
                        }
                    }
                }
            }

            // The maximum is taken over all bins after filling, so it is 0 when no pulse was
            // counted.
            for (int n = 0; n < 256; n++) {
                for (int k = 0; k < 256; k++) {
                    if (PRPD_data[n, k] > Max) {
                        Max = PRPD_data[n, k];
                    }
                }
            }

            return Max;
        }

        /// <summary>
        /// Returns the largest calibrated charge among pulses with positive charge and phase,
        /// passed through Suport.round_up; the search starts at 0, so an empty record passes 0 in.
        /// </summary>
        private double Max_Charge(PD_Data Data) {
            double Max = 0;
            foreach (var data in Data.Data)
            {
                foreach (var pulses in data.Pulses) {
                    if (pulses.q > 0 && pulses.phi > 0) {
                        if (Math.Abs((pulses.q) * (Data.Calibration_factor_Charge)) > Max) {
                            Max = Math.Abs(Data.Calibration_factor_Charge * pulses.q);
                        }
                    }
                }
            }
            Max = Suport.round_up(Max);
            return Max;
        }

        /// <summary>
        /// Computes the mean charge into mittelwert and a spread figure into streung; pulsecount is
        /// raised to 1 so an empty record does not divide by zero.
        /// </summary>
        private void Find_Noise_Level(PD_Data Data) {
            // The phase histogram uses 1000 bins of 65 phase steps each and is filled here only.
            UInt64[] noise_level = new UInt64[1000];
            UInt64 signal_charge = 0;
            UInt64 charge_square_sum = 0;   //for Standard Deviation calculation
            UInt64 pulsecount = 0;

            for (int n = 0; n < 1000; n++) {
                noise_level[n] = 0;
            }

            foreach (PD_Cycle data1 in Data.Data) {
                foreach (PD_Puls pulses in data1.Pulses) {
                    if (pulses.q > 0 && pulses.phi > 0) {
                        pulsecount++;
                        signal_charge += (UInt64)Math.Abs(pulses.q);
                        charge_square_sum += pulses.q * (UInt64)pulses.q;
                        // 65535 / 65 gives 1008, so the top phases are folded into bin 999.
                        int index = pulses.phi / 65;
                        if (index > 999) {
                            index = 999;
                        }

                        noise_level[index] += pulses.q;
                    }
                }
            }
            if (pulsecount == 0) {
                pulsecount = 1;
            }

            mittelwert = (UInt32)(signal_charge / pulsecount);
            // Spread is sqrt(2 * (Σq² - (Σq)² / N) / N). Example: charges 10 and 20 give a mean of
            // 15 and sqrt(2 * (500 - 450) / 2) ≈ 7.07, which truncates to 7.
            streung = (UInt32)Math.Sqrt(2 * (charge_square_sum - (signal_charge * signal_charge / pulsecount)) / pulsecount);
        }

        /// <summary>
        /// Builds four 64-step ramps: red to yellow, yellow to green, green to cyan, and cyan to
        /// blue. Index 0 is pure red and index 255 is (0, 3, 255).
        /// </summary>
        private void make_heatmap() {
            magma = new System.Windows.Media.Color[256];

            // Green rises by 4 per step, so step 63 reaches 252 and the byte cast never wraps.
            for (int i = 0; i < 64; i++) {
                magma[i] = System.Windows.Media.Color.FromRgb(255, (byte)(4 * i), (byte)i);
            }

            // Red falls from 255 to 3 while green stays at 255.
            for (int i = 0; i < 64; i++) {
                magma[i + 64] = System.Windows.Media.Color.FromRgb((byte)(255 - 4 * i), 255, (byte)(63 - i));
            }

            // Blue rises from 0 to 252 with green kept at 255.
            for (int i = 0; i < 64; i++) {
                magma[i + 128] = System.Windows.Media.Color.FromRgb((byte)i, 255, (byte)(4 * i));
            }

            // Green falls from 255 to 3 while blue stays at 255; the top of the table is the
            // colour for the smallest values.
            for (int i = 0; i < 64; i++) {
                magma[i + 192] = System.Windows.Media.Color.FromRgb((byte)(63 - i), (byte)(255 - 4 * i), 255);
            }
        }
    }
}
