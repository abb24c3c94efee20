/*
 * Stand-in for the cash drawer's native driver MSPOS_USB.dll, which can't be had here, nor its
 * device. Only the four functions that UsbCashDrawer calls, keeping real state: drawers 0 to 3
 * are connected and start closed; each hands out one handle at a time; nothing closes a drawer
 * again, as nobody is there to push it shut. Results are DrawerStatus codes: 0 NotConnected,
 * 1 Closed, 2 Open, 3 WasAlreadyOpen.
 */
#define DRAWERS 4

static int opened[DRAWERS];
static int held[DRAWERS];

/* The drawer a handle stands for, or -1 when it is unknown or released. */
static int drawer_of(int handle)
{
    return handle >= 1 && handle <= DRAWERS && held[handle - 1] ? handle - 1 : -1;
}

int GetDrawerHandle(unsigned char drawerNumber)
{
    if (drawerNumber >= DRAWERS || held[drawerNumber])
        return 0;
    held[drawerNumber] = 1;
    return drawerNumber + 1;
}

short OpenDrawer(int handle)
{
    int drawer = drawer_of(handle);
    if (drawer < 0)
        return 0;
    if (opened[drawer])
        return 3;
    opened[drawer] = 1;
    return 2;
}

short GetDrawerStatus(int handle)
{
    int drawer = drawer_of(handle);
    if (drawer < 0)
        return 0;
    return opened[drawer] ? 2 : 1;
}

short ReleaseDrawerHandle(int handle)
{
    int drawer = drawer_of(handle);
    if (drawer < 0)
        return 0;
    held[drawer] = 0;
    return 1;
}
