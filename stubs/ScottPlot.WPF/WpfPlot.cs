// Stands in for ScottPlot.WPF, which no registry here serves. It holds only what Graph_Window
// calls: a real ScottPlot Plot, and Refresh, which renders that Plot through ScottPlot's own
// image output at the control's size and shows the picture.
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScottPlot.WPF
{
    public class WpfPlot : ContentControl
    {
        public Plot Plot { get; } = new Plot();

        private readonly System.Windows.Controls.Image image = new System.Windows.Controls.Image();

        public WpfPlot()
        {
            Content = image;
            // Refresh may come before the window has a size, so the plot is drawn again once it
            // has one, and on every later resize.
            SizeChanged += (sender, e) => Refresh();
        }

        public void Refresh()
        {
            int width = (int)ActualWidth;
            int height = (int)ActualHeight;
            if (width < 1 || height < 1)
                return;

            byte[] png = Plot.GetImageBytes(width, height, ImageFormat.Png);
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = new MemoryStream(png);
            bitmap.EndInit();
            image.Source = bitmap;
        }
    }
}
