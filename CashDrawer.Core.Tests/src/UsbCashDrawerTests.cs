using Xunit;

namespace CashDrawer.Core.Tests
{
    /// <summary>
    /// Tests of UsbCashDrawer against the driver stand-in in stubs/, whose drawers 0 to 3 are
    /// connected and stay open once opened, so each test uses drawers of its own.
    /// </summary>
    public class UsbCashDrawerTests
    {
        [Fact]
        public void OpenOpensAClosedDrawerThenAnswersWasAlreadyOpen()
        {
            UsbCashDrawer drawer = new UsbCashDrawer(0);

            Assert.Equal(DrawerStatus.Open, drawer.Open());
            Assert.Equal(DrawerStatus.Open, drawer.LastStatus);
            Assert.Equal(DrawerStatus.WasAlreadyOpen, drawer.Open());
            Assert.Equal(DrawerStatus.WasAlreadyOpen, drawer.LastStatus);
        }

        [Fact]
        public void GetStatusReadsClosedThenOpen()
        {
            UsbCashDrawer drawer = new UsbCashDrawer(1);

            Assert.Equal(DrawerStatus.Closed, drawer.GetStatus());
            drawer.Open();
            Assert.Equal(DrawerStatus.Open, drawer.GetStatus());
        }

        [Fact]
        public void DrawerNotConnectedKeepsLastStatusUntilAnotherDrawerIsPicked()
        {
            UsbCashDrawer drawer = new UsbCashDrawer(2);
            drawer.Open();

            drawer.DrawerNumber = 5;
            Assert.Equal(DrawerStatus.NotConnected, drawer.GetStatus());
            Assert.Equal(DrawerStatus.NotConnected, drawer.Open());
            Assert.Equal(DrawerStatus.Open, drawer.LastStatus);

            drawer.DrawerNumber = 3;
            Assert.Equal(DrawerStatus.Closed, drawer.GetStatus());
        }
    }
}
