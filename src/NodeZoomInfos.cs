/*
 * Keeps a zoom percentage between 100 and 500 and uses it to scale node view sizes.
 * Set_ZoomControl steps the percentage up or down, clamps it and snaps it to a multiple of the
 * step, logging the before and after values to the console. Get_ZoomScalingValue clamps the stored
 * value again and multiplies a source size by it as a percentage. NodeViewSizeInfo carries the
 * resulting width and height.
 */
using System;

namespace Main_App
{
    public class NodeZoomInfos
    {
        /// <summary>
        /// Percentage where 100 is the unscaled size.
        /// </summary>
        public double ZoomScale { get; set; }


        public NodeZoomInfos()
        {
            this.ZoomScale = 100;
        }


        /// <summary>
        /// Example with step 10: zooming in from 105 gives 115, which is not a multiple of 10, so 5
        /// is subtracted for 110; zooming out from 115 gives 105 and then 100. Any exception resets
        /// the scale to 100.
        /// </summary>
        public void Set_ZoomControl(bool zoomIn, double step = 10)
        {
            try
            {
                string tempStr = "";
                if (zoomIn == true)
                    tempStr = "ZOOM-IN";
                else
                    tempStr = "ZOOM-OUT";

                double prev_scale = this.ZoomScale;
                //----------------------------------------------------------------------
                System.Console.WriteLine("------------------------------");
                System.Console.WriteLine("");
                System.Console.WriteLine("[Zoom In/Out Scale Value Set] Command : " + tempStr);


                if (zoomIn == true)
                {
                    // Reaching or passing the upper bound pins the value at exactly 500.
                    if ((this.ZoomScale + step) >= 500)
                        this.ZoomScale = 500;
                    else
                        this.ZoomScale += step;
                }
                else
                {
                    if ((this.ZoomScale - step) <= 100)
                        this.ZoomScale = 100;
                    else
                        this.ZoomScale -= step;
                }

                // check >> 10 step size 아닌 Size가 생겼으면 step만큼 짤라주기
                double modStep = this.ZoomScale % step;
                // Snapping rounds down, e.g. 500 with step 30 leaves remainder 20 and becomes 480;
                // the clamps then keep the result within 100 to 500.
                if (modStep != 0)
                {
                    this.ZoomScale -= modStep;

                    if (this.ZoomScale <= 100)
                        this.ZoomScale = 100;
                    else if (this.ZoomScale >= 500)
                        this.ZoomScale = 500;
                }

                //----------------------------------------------------------------------
                System.Console.WriteLine("\t\t  Prev Scale : " + prev_scale.ToString() + " / Calculated Scale : " + this.ZoomScale.ToString());
            }
            catch
            {
                this.ZoomScale = 100;
                System.Console.WriteLine("\t\t  Scale Control Error & Scale is Default Value Set to [" + this.ZoomScale.ToString() + "]");
            }
            System.Console.WriteLine("");
            System.Console.WriteLine("------------------------------");
        }

        /// <summary>
        /// Non-positive source dimensions are treated as 1. The size is divided by 100 and
        /// multiplied by the scale, so 200 by 50 at scale 150 becomes 300 by 75. This also writes
        /// the clamped scale back into ZoomScale, and on an exception it returns the 1 by 1
        /// default.
        /// </summary>
        public NodeViewSizeInfo Get_ZoomScalingValue(double srcWidth, double srcHeight)
        {
            NodeViewSizeInfo setReturn = new NodeViewSizeInfo();

            // debug
            string debugStr = "";
            debugStr += "------------------------------" + "\n";
            debugStr += "" + "\n";
            debugStr += "[Scale Calculation Size] Current Scale value : " + this.ZoomScale.ToString() + "\n";

            try
            {
                double width = (srcWidth > 0 ? srcWidth : 1);
                double height = (srcHeight > 0 ? srcHeight : 1);
                // 100% Default 값 100으로 나누어줌
                //---------------
                width /= 100;
                height /= 100;
                //---------------

                if (this.ZoomScale <= 100)
                    this.ZoomScale = 100;
                else if (this.ZoomScale >= 500)
                    this.ZoomScale = 500;

                width *= this.ZoomScale;
                height *= this.ZoomScale;

                setReturn.Width = width;
                setReturn.Height = height;

                // debug
                debugStr += "\t\t" + "  Prev Width : " + srcWidth.ToString() + " / Prev Height : " + srcHeight.ToString() + "\n";
                debugStr += "\t\t" + "  Calculation Width : " + setReturn.Width.ToString() + " / Calculation Height : " + setReturn.Height.ToString() + "\n";
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                setReturn = new NodeViewSizeInfo();
            }

            debugStr += "" + "\n";
            debugStr += "------------------------------" + "\n";

            return setReturn;
        }
    }

    /// <summary>
    /// Default size is 1 by 1; Clone returns a new instance with the same width and height.
    /// </summary>
    public class NodeViewSizeInfo : ICloneable
    {
        public double Width { get; set; }
        public double Height { get; set; }

        public NodeViewSizeInfo()
        {
            Width = 1;
            Height = 1;
        }

        public object Clone()
        {
            NodeViewSizeInfo clone = new NodeViewSizeInfo
            {
                Width = this.Width,
                Height = this.Height
            };

            return clone;
        }
    }
}
