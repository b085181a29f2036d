/*
 * Builds the WPF shapes drawn on a canvas over a grid of cells: outline rectangles for a selected
 * cell range or a group area, and, for a group, a dot at its center cell plus four lines from the
 * group's corners to that dot. Every pixel position is a header size plus a cell size times a row
 * or column index, all taken from a manualFastGridSize_info. Build_RectPoint supplies the corner
 * coordinates that Build_MaxSigPoint and the line builder reuse, so the dot point is computed
 * first and then passed to both the dot and line methods. A group that fails its ValidCheck is
 * switched to red strokes and, for min/max failures, gets a patterned fill tiled from the static
 * drawings in RectCustom_DrawingBrushs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// Static red and transparent GeometryDrawings used as the tile pieces of an invalid group's
    /// fill; they are shared, so the rectangle builder adds Clone() copies of them rather than the
    /// instances themselves.
    /// </summary>
    public static class RectCustom_DrawingBrushs
    {
        ///<summary>
        ///선택된 범위가 잘못되었음을 알리기 위한 Drawing Brush
        ///</summary>
        public static readonly double INVALID_SINGLE_RED_WIDTH = 1;
        public static readonly double INVALID_SINGLE_RED_HEIGHT = 1;
        /// <summary>
        /// Transparent pieces match the red piece's size, so each single-failure tile is two equal
        /// squares: red at (0,0) with the transparent one either below it or beside it.
        /// </summary>
        public static readonly double INVALID_SINGLE_TRANSPARENT_WIDTH = INVALID_SINGLE_RED_WIDTH * 1;
        public static readonly double INVALID_SINGLE_TRANSPARENT_HEIGHT = INVALID_SINGLE_RED_HEIGHT * 1;
        public static readonly GeometryDrawing INVALID_MINMAX_REF =
            new GeometryDrawing(Brushes.Red, null, new RectangleGeometry(new Rect(0, 0, INVALID_SINGLE_RED_WIDTH, INVALID_SINGLE_RED_HEIGHT)));
        /// <summary>
        /// Red over transparent, so tiling gives alternating red and clear horizontal bands.
        /// </summary>
        public static readonly GeometryDrawing INVALID_MINMAX_HORIZONTAL =
            new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 1, INVALID_SINGLE_TRANSPARENT_WIDTH, INVALID_SINGLE_TRANSPARENT_HEIGHT)));
        /// <summary>
        /// Transparent to the right of the red square, so tiling gives alternating red and clear
        /// vertical bands.
        /// </summary>
        public static readonly GeometryDrawing INVALID_MINMAX_VERTICAL =
            new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(1, 0, INVALID_SINGLE_TRANSPARENT_WIDTH, INVALID_SINGLE_TRANSPARENT_HEIGHT)));

        public static readonly double INVALID_MULTI_RED_WIDTH = 0.5;
        public static readonly double INVALID_MULTI_RED_HEIGHT = 0.5;
        public static readonly double INVALID_MULTI_TRANSPARENT_WIDTH = 3;
        public static readonly double INVALID_MULTI_TRANSPARENT_HEIGHT = 3;

        /// <summary>
        /// Pieces for the pattern used when both min/max checks fail: a red vertical bar at the
        /// left, a red horizontal bar along y=1, a red vertical bar at x=1, and a transparent
        /// square at (1,0) that adds no paint.
        /// </summary>
        public static readonly GeometryDrawing INVALID_MINMAX_ALL_LEFT_TOP = 
            new GeometryDrawing(Brushes.Red, null, new RectangleGeometry(new Rect(0, 0, 1, 10)));
        public static readonly GeometryDrawing INVALID_MINMAX_ALL_RIGHT_TOP = 
            new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(1, 0, INVALID_MULTI_TRANSPARENT_WIDTH, INVALID_MULTI_TRANSPARENT_HEIGHT)));
        public static readonly GeometryDrawing INVALID_MINMAX_ALL_LEFT_BOTTOM = 
            new GeometryDrawing(Brushes.Red, null, new RectangleGeometry(new Rect(0, 1, 10, 1)));
        public static readonly GeometryDrawing INVALID_MINMAX_ALL_RIGHT_BOTTOM = 
            new GeometryDrawing(Brushes.Red, null, new RectangleGeometry(new Rect(1, 1, 1, 10)));
    }
    /// <summary>
    /// Outline of a group area drawn over the node grid.
    /// </summary>
    public class DrawProp_GroupArea
    {
        /// <summary>
        /// Stroke brush of the outline; a failed validity check replaces it with red.
        /// </summary>
        public Brush Color { get; set; }
        public double Line_thickness { get; set; }
        /// <summary>
        /// Dash array for the outline; null keeps the default solid stroke, and a failed range
        /// check replaces it with a dash of 2.
        /// </summary>
        public DoubleCollection Line_DashPattern { get; set; }
    }

    /// <summary>
    /// Dot at a group's max-signal cell and the lines from the group's corners to it.
    /// </summary>
    public class DrawProp_GroupMaxSignal
    {
        /// <summary>
        /// Used as both stroke and fill of the dot and as the stroke of the corner lines.
        /// </summary>
        public Brush Color { get; set; }
        public double Line_thickness { get; set; }
        /// <summary>
        /// Dash array for the corner lines only; null keeps them solid.
        /// </summary>
        public DoubleCollection Line_DashPattern { get; set; }
        /// <summary>
        /// Dot size; half of each dimension is subtracted from the position so the dot is centered
        /// on its point.
        /// </summary>
        public double ellip_width { get; set; }
        public double ellip_height { get; set; }
    }

    public static class CanvasControlMethod
    {


        ///<summary>
        ///노드단에서의 Cell을 선택했을 때, 해당 Canvas Rectangle 선 그리기 
        ///</summary>
        public static Rectangle makeRect_SelectedGraphCell(manualNodeSelectCell_info cell_info, manualFastGridSize_info grid_size, Brush line_color, int DashPattern)
        {
            // Height and width cover the inclusive span, so End equal to Start gives one cell, and
            // the offset skips the header; e.g. cell_Height 20, header_Height 30 and rows 2 to 4
            // give a height of 60 and a top of 30+20*2=70.
            Rectangle tmp_Rect = new Rectangle();

            // Select된 Cell의 Rect 값 구하기
            double rect_height = grid_size.cell_Height * (cell_info.End_Row - cell_info.Start_Row + 1);
            double rect_width = grid_size.cell_Width * (cell_info.End_Col - cell_info.Start_Col + 1);
            // rect_poX is the vertical offset (header height plus rows) and goes to SetTop;
            // rect_poY is the horizontal one and goes to SetLeft.
            double rect_poX = grid_size.header_Height + grid_size.cell_Height * cell_info.Start_Row;
            double rect_poY = grid_size.header_Width + grid_size.cell_Width * cell_info.Start_Col;

            // Rect 의 속성 설정하기 
            tmp_Rect.Height = rect_height;
            tmp_Rect.Width = rect_width;
            // Stroke thickness is fixed at 1 whatever the caller passes.
            tmp_Rect.StrokeThickness = 1; ;
            tmp_Rect.Stroke = line_color;
            // A single dash entry makes dash and gap the same length, measured in multiples of the
            // stroke thickness.
            tmp_Rect.StrokeDashArray = new DoubleCollection() { DashPattern };

            // Canvas 상에 Rect 의 position을 지정해준다. 
            Canvas.SetTop(tmp_Rect, rect_poX);
            Canvas.SetLeft(tmp_Rect, rect_poY);

            return tmp_Rect;
        }

        /// <summary>
        /// Builds the outline for a group area: the size is the magnitude of ByRow and ByCol in
        /// cells, the position comes from DrawAreaInfo's start row and column, and the ValidCheck
        /// results decide the stroke color, the dash and any warning fill.
        /// </summary>
        public static Rectangle makeRect_SelectedGroupArea(DrawItem selected_Inf, manualFastGridSize_info grid_size, DrawProp_GroupArea drawProp, Boolean margin = false)
        {
            Rectangle resRect = new Rectangle();
            double margin_factor =  Math.Min(grid_size.header_Height, grid_size.header_Width);
            // With margin on, the outline is pushed out by twice the smaller header size capped at
            // 3, so at most 6 pixels per side; headers 20 and 25 give 6, while headers 2 and 25
            // give 4.
            double margin_size = margin ? Math.Min(margin_factor, 3) * 2 : 0;
            // Math.Abs keeps the size positive even when ByRow or ByCol is negative; only the
            // start row and column fix the position.
            double rect_height = grid_size.cell_Height * Math.Abs(selected_Inf.ByRow);
            double rect_width = grid_size.cell_Width * Math.Abs(selected_Inf.ByCol);
            double rect_poX = grid_size.header_Height + grid_size.cell_Height * selected_Inf.DrawAreaInfo.Row_Start;
            double rect_poY=  grid_size.header_Width + grid_size.cell_Width * selected_Inf.DrawAreaInfo.Col_Start;

            // The margin is added on both sides, so it counts twice here and is subtracted once
            // from the position below.
            resRect.Height = rect_height + margin_size * 2;
            resRect.Width = rect_width + margin_size * 2;
            resRect.StrokeThickness = drawProp.Line_thickness;
            resRect.Stroke = drawProp.Color;
            if(drawProp.Line_DashPattern != null)
            {
                resRect.StrokeDashArray = drawProp.Line_DashPattern;
            }

            // Three checks are made: left-right min/max, top-bottom min/max and range; any failure
            // turns the stroke red, overriding drawProp.Color.
            bool tot_range_state = selected_Inf.ValidCheck.getRectMinMaxState_LeftRight();
            bool tot_size_state = selected_Inf.ValidCheck.getRectMinMaxState_TopBottom();
            bool state_range_chk = selected_Inf.ValidCheck.getRectRangeState();
            if (!tot_range_state || !tot_size_state || !state_range_chk)
            {
                resRect.Stroke = Brushes.Red;
            }

            // A failed range check forces a dash of 2, replacing any pattern from drawProp.
            if(!state_range_chk&& !selected_Inf.ValidCheck.getRectRangeState())
            {
                resRect.StrokeDashArray = new DoubleCollection() { 2 };
            }

            // A fill is set only for min/max failures, so a range-only failure leaves the
            // rectangle unfilled, with just a red dashed stroke. Both failing uses the four-piece
            // pattern at 0.7 opacity; one failing uses a two-piece striped pattern at 0.3.
            if(!tot_range_state || !tot_size_state)
            {
                if(!tot_range_state && !tot_size_state)
                {
                    DrawingBrush drawBrush = new DrawingBrush();
                    drawBrush.TileMode = TileMode.FlipXY;
                    drawBrush.Stretch = Stretch.UniformToFill;
                    // The viewport is relative to the rectangle's bounds by default, so a 0.01
                    // tile repeats about 100 times along each side, and FlipXY mirrors
                    // neighbouring tiles.
                    drawBrush.Viewport = new Rect(0, 0, 0.01, 0.01);
                    drawBrush.Opacity = 0.7;
                    DrawingGroup curGroup = new DrawingGroup();

                    // Clones keep the shared static drawings out of this brush's group.
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_ALL_LEFT_TOP.Clone());
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_ALL_RIGHT_TOP.Clone());
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_ALL_LEFT_BOTTOM.Clone());
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_ALL_RIGHT_BOTTOM.Clone());

                    // Set the drawing of the brush
                    drawBrush.Drawing = curGroup;
                    resRect.Fill = drawBrush;
                }
                else if(!tot_range_state)
                {
                    DrawingBrush drawBrush = new DrawingBrush();
                    drawBrush.TileMode = TileMode.FlipXY;
                    drawBrush.Stretch = Stretch.UniformToFill;
                    drawBrush.Viewport = new Rect(0, 0, 0.01, 0.01);
                    drawBrush.Opacity = 0.3;
                    DrawingGroup curGroup = new DrawingGroup();

                    // Left-right failure: red square with the transparent square below it, giving
                    // horizontal stripes.
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_REF.Clone());
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_HORIZONTAL.Clone());

                    // Set the drawing of the brush
                    drawBrush.Drawing = curGroup;
                    resRect.Fill = drawBrush;
                }
                else if(!tot_size_state)
                {
                    DrawingBrush drawBrush = new DrawingBrush();
                    drawBrush.TileMode = TileMode.FlipXY;
                    drawBrush.Stretch = Stretch.UniformToFill;
                    drawBrush.Viewport = new Rect(0, 0, 0.01, 0.01);
                    drawBrush.Opacity = 0.3;
                    DrawingGroup curGroup = new DrawingGroup();

                    // Top-bottom failure: transparent square to the right of the red one, giving
                    // vertical stripes.
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_REF.Clone());
                    curGroup.Children.Add(RectCustom_DrawingBrushs.INVALID_MINMAX_VERTICAL.Clone());

                    // Set the drawing of the brush
                    drawBrush.Drawing = curGroup;
                    resRect.Fill = drawBrush;
                }
            }
            // Canvas 상에 Rect 의 position을 지정해준다. 
            Canvas.SetTop(resRect, rect_poX - margin_size);
            Canvas.SetLeft(resRect, rect_poY - margin_size);

            // The tooltip shows the group's index and type when the pointer rests on the outline.
            resRect.ToolTip = GetToolTipPanel(selected_Inf);

            return resRect;
        }

        /// <summary>
        /// Builds the tooltip content: a centered vertical stack of an "Index :" row and a "Type :"
        /// row, split by a white separator, with all text white.
        /// </summary>
        private static StackPanel GetToolTipPanel(DrawItem item_inf)
        {
            StackPanel tooltipPanel = new StackPanel();
            tooltipPanel.Orientation = Orientation.Vertical;
            tooltipPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tooltipPanel.Children.Clear();

            string idx_text = item_inf.Group_Idx.ToString();
            // Draw_Type is cast to int, so the tooltip shows its numeric value rather than its
            // name.
            string type_text = ((int)item_inf.Draw_Type).ToString();
            
            Label idx_label = new Label() { Content = "Index : ", Foreground = Brushes.White, FontWeight = FontWeights.UltraBold };
            Label type_label = new Label() { Content = "Type : ", Foreground = Brushes.White, FontWeight = FontWeights.DemiBold };
            Label idx_value = new Label() { Content = idx_text, Foreground = Brushes.White};
            Label type_value = new Label() { Content = type_text, Foreground = Brushes.White };
            WrapPanel idx_panel = new WrapPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
            idx_panel.Children.Clear();
            idx_panel.Children.Add(idx_label);
            idx_panel.Children.Add(idx_value);
            WrapPanel type_panel = new WrapPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
            type_panel.Children.Clear();
            type_panel.Children.Add(type_label);
            type_panel.Children.Add(type_value);
            tooltipPanel.Children.Add(idx_panel);
            tooltipPanel.Children.Add(new Separator() { Background = Brushes.White });
            tooltipPanel.Children.Add(type_panel);

            return tooltipPanel;
        }

        private static void Rec_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            Console.WriteLine("");
        }

        /// <summary>
        /// FastGrid상에 ranage에 선택값에 대한 Boundary를 만들어주는 Rect Points 생성하기
        /// </summary>
        public static RectPointArray Build_RectPoint(DrawAreaInformation selArea_info, manualFastGridSize_info grid_size)
        {
            // Corners are in canvas pixels: left and top edges sit at the start cell, and right
            // and bottom edges at End+1 so the last cell is included; header_Width 40, cell_Width
            // 10 and columns 1 to 3 give X 50 on the left and 80 on the right.
            RectPointArray res_rectInfo;
            res_rectInfo = new RectPointArray();
            res_rectInfo.LeftTop.X = grid_size.header_Width + grid_size.cell_Width * selArea_info.Col_Start;
            res_rectInfo.LeftTop.Y = grid_size.header_Height + grid_size.cell_Height * selArea_info.Row_Start;
            res_rectInfo.RightTop.X = grid_size.header_Width + grid_size.cell_Width * (selArea_info.Col_End + 1);
            res_rectInfo.RightTop.Y = grid_size.header_Height + grid_size.cell_Height * selArea_info.Row_Start;
            res_rectInfo.LeftBottom.X = grid_size.header_Width + grid_size.cell_Width * selArea_info.Col_Start;
            res_rectInfo.LeftBottom.Y = grid_size.header_Height + grid_size.cell_Height * (selArea_info.Row_End + 1);
            res_rectInfo.RightBottom.X = grid_size.header_Width + grid_size.cell_Width * (selArea_info.Col_End + 1);
            res_rectInfo.RightBottom.Y = grid_size.header_Height + grid_size.cell_Height * (selArea_info.Row_End + 1);

            return res_rectInfo;
        }

        /// <summary>
        /// Turns the group's center cell into the pixel center of that cell by building a one-cell
        /// area from CenterPos_Col and CenterPos_Row and taking the midpoint of its corners; with
        /// header_Width 40 and cell_Width 10, a center column of 2 spans 60 to 70 and gives X 65.
        /// </summary>
        public static Point Build_MaxSigPoint(DrawItem group_info,manualFastGridSize_info grid_size)
        {
            RectPointArray range_info = Build_RectPoint(new DrawAreaInformation(group_info.CenterPos_Col, group_info.CenterPos_Col, group_info.CenterPos_Row, group_info.CenterPos_Row), grid_size);
            Point MaxSigDot;
            MaxSigDot = new Point();
            double width = (range_info.RightTop.X - range_info.LeftTop.X) / 2;
            double height = (range_info.LeftBottom.Y - range_info.LeftTop.Y) / 2;
            MaxSigDot.X = range_info.LeftTop.X + width;
            MaxSigDot.Y = range_info.LeftTop.Y + height;

            return MaxSigDot;
        }

        /// <summary>
        /// Centers the dot on MaxSigDot by offsetting top and left by half its size; width 8 at X
        /// 65 gives Left 61. When validState is false the fill keeps drawProp.Color, but the stroke
        /// becomes a red dashed ring of thickness 3.
        /// </summary>
        public static Ellipse make_SelectedGroupMaxSignal_Dot(Point MaxSigDot, DrawProp_GroupMaxSignal drawProp, bool validState)
        {
            Ellipse MaxSigDot_ellipse = new Ellipse();

            MaxSigDot_ellipse.Stroke = drawProp.Color;
            MaxSigDot_ellipse.Fill = drawProp.Color;
            MaxSigDot_ellipse.StrokeThickness = 2;
            MaxSigDot_ellipse.Width = drawProp.ellip_width;
            MaxSigDot_ellipse.Height = drawProp.ellip_height;

            double height_margin = MaxSigDot_ellipse.Height / 2;
            double width_margin = MaxSigDot_ellipse.Width / 2;

            if (!validState)
            {
                MaxSigDot_ellipse.Stroke = Brushes.Red;
                MaxSigDot_ellipse.StrokeThickness = 3;
                MaxSigDot_ellipse.StrokeDashArray = new DoubleCollection() { 1 };
            }

            Canvas.SetTop(MaxSigDot_ellipse, MaxSigDot.Y - height_margin);
            Canvas.SetLeft(MaxSigDot_ellipse, MaxSigDot.X - width_margin);

            return MaxSigDot_ellipse;
        }

        /// <summary>
        /// Builds four lines, from the group area's LeftTop, RightTop, LeftBottom and RightBottom
        /// corners in that order, each ending at MaxSigDot. drawProp styles all four, then a failed
        /// getMaxSigValidState check turns them red with a dash of 2, overriding drawProp's color
        /// and pattern.
        /// </summary>
        public static System.Collections.Generic.List<System.Windows.Shapes.Line> make_SelectedGroupMaxSignal_Line(DrawItem selected_Inf, manualFastGridSize_info grid_size,DrawProp_GroupMaxSignal drawProp, System.Windows.Point MaxSigDot)
        {
            System.Collections.Generic.List<System.Windows.Shapes.Line> res_pack = new System.Collections.Generic.List<System.Windows.Shapes.Line>();
            System.Windows.Shapes.Line tmpMaxLine = new System.Windows.Shapes.Line();
            // Corners come from the same DrawAreaInfo and grid size as the outline, so the lines
            // start at the area's corners before any outline margin.
            RectPointArray tmp_rectInfo = CanvasControlMethod.Build_RectPoint(selected_Inf.DrawAreaInfo, grid_size);

            res_pack.Clear();

            tmpMaxLine = new System.Windows.Shapes.Line();
            tmpMaxLine.X1 = tmp_rectInfo.LeftTop.X;
            tmpMaxLine.Y1 = tmp_rectInfo.LeftTop.Y;
            tmpMaxLine.X2 = MaxSigDot.X;
            tmpMaxLine.Y2 = MaxSigDot.Y;
            res_pack.Add(tmpMaxLine);
            tmpMaxLine = new System.Windows.Shapes.Line();
            tmpMaxLine.X1 = tmp_rectInfo.RightTop.X;
            tmpMaxLine.Y1 = tmp_rectInfo.RightTop.Y;
            tmpMaxLine.X2 = MaxSigDot.X;
            tmpMaxLine.Y2 = MaxSigDot.Y;
            res_pack.Add(tmpMaxLine);
            tmpMaxLine = new System.Windows.Shapes.Line();
            tmpMaxLine.X1 = tmp_rectInfo.LeftBottom.X;
            tmpMaxLine.Y1 = tmp_rectInfo.LeftBottom.Y;
            tmpMaxLine.X2 = MaxSigDot.X;
            tmpMaxLine.Y2 = MaxSigDot.Y;
            res_pack.Add(tmpMaxLine);
            tmpMaxLine = new System.Windows.Shapes.Line();
            tmpMaxLine.X1 = tmp_rectInfo.RightBottom.X;
            tmpMaxLine.Y1 = tmp_rectInfo.RightBottom.Y;
            tmpMaxLine.X2 = MaxSigDot.X;
            tmpMaxLine.Y2 = MaxSigDot.Y;
            res_pack.Add(tmpMaxLine);

            foreach (System.Windows.Shapes.Line item in res_pack)
            {
                item.Stroke = drawProp.Color;
                item.StrokeThickness = drawProp.Line_thickness;
                if(drawProp.Line_DashPattern != null)
                {
                    item.StrokeDashArray = drawProp.Line_DashPattern;
                }
            }

            // Runs after the drawProp styling so that the red invalid style always wins.
            if (!selected_Inf.ValidCheck.getMaxSigValidState())
            {
                foreach (System.Windows.Shapes.Line item in res_pack)
                {
                    item.Stroke = Brushes.Red;
                    item.StrokeDashArray = new DoubleCollection() { 2 };
                }
            }
            return res_pack;
        }

    }
}
