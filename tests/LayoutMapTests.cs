using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Main_App.Tests
{
    public class LayoutMapTests
    {
        [Fact]
        public void ContentsFile_KeepsItemsAndWindowSize()
        {
            // As Save_UiContentsItem writes the map and UiContentsItem_Load reads it back.
            var map = new UiContentItemMapV6(UserAccount.END_CUSTOMER);
            map.AddItem(new UiContentItemV6() { Name = "Registers", Op = DevOprMode.REGISTER, Address = 0x20000100 });
            map.AddItem(new UiContentItemV6() { Name = "Nodes", Op = DevOprMode.NODE, Node_Row = 12 });
            map.setMainWindowSizeRegister(new WindowSizeRegister() { _windowLeft = 40, _windowTop = 30, _windowWidth = 1280, _windowHeight = 720 });

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, map);
            stream.Position = 0;
            var loaded = (UiContentItemMapV6)new BinaryFormatter() { Binder = new UiContentItemMapBinder() }.Deserialize(stream);

            Assert.Equal(new[] { "Registers", "Nodes" }, loaded.GetiListCollector().ConvertAll(i => i.Name).ToArray());
            Assert.Equal(0x20000100u, loaded.GetItem(0).Address);
            Assert.Equal(DevOprMode.NODE, loaded.GetItem(1).Op);
            Assert.Equal(12, loaded.GetItem(1).Node_Row);
            Assert.Equal(1280, loaded.getMainWindowSizeRegister()._windowWidth);
            Assert.Equal(30, loaded.getMainWindowSizeRegister()._windowTop);

            // A file holding a type that is no part of the map is refused.
            stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new System.Collections.Generic.List<System.Version> { new System.Version(1, 2) });
            stream.Position = 0;
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new BinaryFormatter() { Binder = new UiContentItemMapBinder() }.Deserialize(stream));
        }
    }
}
