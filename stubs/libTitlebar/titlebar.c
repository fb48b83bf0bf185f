/* Stand-in for libTitlebar, the native macOS plug-in that shows or hides the window's title bar
 * (Mac_HideMenuBar calls it). There is no macOS window here: each call prints what it would do. */
#include <stdio.h>

int ShowTitleBar(void)
{
    puts("title bar shown");
    fflush(stdout);
    return 0;
}

int HideTitleBar(void)
{
    puts("title bar hidden");
    fflush(stdout);
    return 0;
}
