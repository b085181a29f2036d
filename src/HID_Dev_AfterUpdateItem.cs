/*
 * Holds a device's manufacturer and product strings, both "n/a" until they are assigned.
 */
namespace Main_App
{
    [System.Serializable]
    public class HID_Dev_AfterUpdateItem
    {
        public string Manufacturer { get; set; }
        public string Product { get; set; }

        public HID_Dev_AfterUpdateItem()
        {
            Manufacturer = "n/a";
            Product = "n/a";
        }
    }
}
