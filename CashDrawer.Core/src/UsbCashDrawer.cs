using System.Runtime.InteropServices;

namespace CashDrawer.Core
{
    /// <summary>
    /// Each call gets its own native handle and gives it back before returning, so no handle is
    /// held between calls.
    /// </summary>
    public class UsbCashDrawer
    {
        [DllImport("MSPOS_USB.dll")]
        private static extern short OpenDrawer(int dHandle);

        [DllImport("MSPOS_USB.dll")]
        private static extern short GetDrawerStatus(int dHandle);
        
        [DllImport("MSPOS_USB.dll")]
        private static extern short ReleaseDrawerHandle(int dHandle);

        [DllImport("MSPOS_USB.dll")]
        private static extern int GetDrawerHandle(byte drawerNumber);

        /// <summary>
        /// Gets or sets the drawer number
        /// </summary>
        public int DrawerNumber { get; set; }

        /// <summary>
        /// Gets or sets the last known status of the drawer
        /// </summary>
        public DrawerStatus LastStatus { get; set; }

        /// <summary>
        /// Initializes a new instance of the UsbCashDrawer class
        /// </summary>
        /// <param name="drawerNumber">The drawer number</param>
        public UsbCashDrawer(int drawerNumber)
        {
            DrawerNumber = drawerNumber;
        }

        /// <summary>
        /// Opens the cash drawer
        /// </summary>
        /// <returns>The status of the operation</returns>
        public DrawerStatus Open()
        {
            // The cast keeps only the low byte, so drawer numbers above 255 wrap (256 becomes 0).
            int handle = GetDrawerHandle((byte)DrawerNumber);
            // A zero handle means the driver found no drawer; LastStatus keeps its old value in
            // that case.
            if (handle == 0)
                return DrawerStatus.NotConnected;
                
            // The driver's short result is cast straight to DrawerStatus, so codes outside 0-3
            // become unnamed enum values.
            LastStatus = (DrawerStatus)OpenDrawer(handle);
            // The handle is released only after the result is stored; an exception from the driver
            // call would skip this release.
            ReleaseDrawerHandle(handle);
            return LastStatus;
        }
        
        /// <summary>
        /// Gets the current status of the cash drawer
        /// </summary>
        /// <returns>The status of the cash drawer</returns>
        public DrawerStatus GetStatus()
        {
            int handle = GetDrawerHandle((byte)DrawerNumber);
            if (handle == 0)
                return DrawerStatus.NotConnected;
                
            LastStatus = (DrawerStatus)GetDrawerStatus(handle);
            ReleaseDrawerHandle(handle);
            return LastStatus;
        }
    }
    
    /// <summary>
    /// Represents the status of the cash drawer
    /// </summary>
    public enum DrawerStatus
    {
        /// <summary>
        /// Drawer is not connected
        /// </summary>
        NotConnected = 0,
        
        /// <summary>
        /// Drawer is closed
        /// </summary>
        Closed = 1,
        
        /// <summary>
        /// Drawer is open
        /// </summary>
        Open = 2,
        
        /// <summary>
        /// Drawer was already open
        /// </summary>
        WasAlreadyOpen = 3
    }
}
