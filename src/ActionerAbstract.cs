using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Main_App
{
    /// <summary>
    /// Base of the drawing actioners: the canvas they draw on, the text box holding the image file
    /// path, and the canvas buttons of IScreenProcessing.
    /// </summary>
    abstract class ActionerAbstract
    {
        protected InkCanvas DrawCanvas;
        protected TextBox FilePathTextBox;

        public ActionerAbstract(InkCanvas c, TextBox t)
        {
            DrawCanvas = c;
            FilePathTextBox = t;
        }

        /// <summary>
        /// Copies the canvas as a picture to the clipboard, or saves it as PNG to the path in the
        /// text box.
        /// </summary>
        public void ButtonScreenSave_Click(bool isClipboard)
        {
            try
            {
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)DrawCanvas.ActualWidth, (int)DrawCanvas.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(DrawCanvas);
                if (isClipboard)
                {
                    Clipboard.SetImage(bitmap);
                    return;
                }
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using (FileStream stream = File.Create(FilePathTextBox.Text))
                {
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Screen Save Fail ::>> " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the image at the path in the text box behind the drawing, or removes it.
        /// </summary>
        public void ButtonBackground_ImageSet_Click(bool isEnable)
        {
            try
            {
                DrawCanvas.Background = isEnable ? new ImageBrush(new BitmapImage(new Uri(FilePathTextBox.Text, UriKind.RelativeOrAbsolute))) : null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Background Image Fail ::>> " + ex.Message);
            }
        }

        public virtual void ButtonCanvasClear_Click()
        {
            DrawCanvas.Children.Clear();
            DrawCanvas.Strokes.Clear();
        }
    }
}
