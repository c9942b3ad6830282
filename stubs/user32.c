/* Stand-in for the Windows host's user32.dll under Mono on X11: SetWindowPos moves and sizes the
   outer X window of the handle, the parent of the client window that Mono gives as the handle.
   SWP_NOSIZE keeps the size, SWP_NOMOVE the place; the z-order argument is not used. */
#include <X11/Xlib.h>

#define SWP_NOSIZE 1
#define SWP_NOMOVE 2

void SetWindowPos(int hwnd, int hwndinsertafter, int x, int y, int cx, int cy, int wflags)
{
	Display *display = XOpenDisplay(NULL);
	Window root, parent, *children;
	unsigned int count;
	XWindowAttributes attributes;
	if (display == NULL)
	{
		return;
	}
	XQueryTree(display, (Window)hwnd, &root, &parent, &children, &count);
	XFree(children);
	XGetWindowAttributes(display, parent, &attributes);
	if (wflags & SWP_NOMOVE)
	{
		x = attributes.x;
		y = attributes.y;
	}
	if (wflags & SWP_NOSIZE)
	{
		cx = attributes.width;
		cy = attributes.height;
	}
	XMoveResizeWindow(display, parent, x, y, cx, cy);
	XCloseDisplay(display);
}
