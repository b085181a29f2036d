/*
 * Plain data types for channel ordering. X_Order and Y_Order hold orders, OrdInfos holds start and
 * end index pairs for two halves each of driving and sensing, and OrderCount holds driving and
 * sensing counts. Index pairs start at -1 until assigned, and the order arrays start null.
 */
namespace Main_App
{
    public class OrderCount
    {
        public int Driving { get; set; }
        public int Sensing { get; set; }
    }

    public class OrderingIdx
    {
        public int StartIndex { get; set; } = -1;
        public int EndIndex { get; set; } = -1;
    }

    public class OrderingIndexInfos
    {
        public OrderingIdx Drv_Half_0 { get; set; } = new OrderingIdx();
        public OrderingIdx Drv_Half_1 { get; set; } = new OrderingIdx();
        public OrderingIdx Sens_Half_0 { get; set; } = new OrderingIdx();
        public OrderingIdx Sens_Half_1 { get; set; } = new OrderingIdx();
    }

    public class TchCoreInfos
    {

        public int[] X_Order { get; set; } = null;
        public int[] Y_Order { get; set; } = null;
        public OrderingIndexInfos OrdInfos { get; set; } = new OrderingIndexInfos();
        public OrderCount OrderCount { get; set; } = new OrderCount();
    }
}
