/* Stand-in for Windows user32.dll (off Windows only): built by Lx2Kasse.csproj with gcc into libuser32.so
 * beside Lx2Kasse.exe, where Mono finds it for DllImport("user32.dll") of POS_Lx.Win32.WinApi and fConfigArticleGroups.
 * RegisterWindowMessage gives the same id in 0xC000-0xFFFF for the same string in every process (a hash of the string).
 * PostMessage delivers the message through X11 (built with -lX11): Mono's WinForms windows are X11 windows, and Mono's
 * X11 driver hands a ClientMessage of the atom _SWF_PostMessageAtom (l[0] = window handle, l[1] = message, l[2] = wParam,
 * l[3] = lParam) to that window's WndProc. HWND_BROADCAST (0xffff) sends it to every window under the root window.
 * SendMessage, ShowWindow and SetForegroundWindow return without effect. */
#include <stdint.h>
#include <stdlib.h>
#include <X11/Xlib.h>

#define HWND_BROADCAST 0xffff

int RegisterWindowMessage(const char *i_sMessage)
{
	uint32_t l_iHash = 2166136261u;	/* FNV-1a */
	for (; *i_sMessage; i_sMessage++)
	{
		l_iHash = (l_iHash ^ (unsigned char)*i_sMessage) * 16777619u;
	}
	return 0xC000 + (int)(l_iHash % 0x4000);
}

static int IgnoreXError(Display *i_rDisplay, XErrorEvent *i_rError)
{
	return 0;	/* a window may vanish while the tree is walked */
}

static void SendPostMessage(Display *i_rDisplay, Atom i_aPost, Window i_wWindow, int i_iMsg, intptr_t i_wParam, intptr_t i_lParam)
{
	XEvent l_rEvent = { 0 };
	l_rEvent.xclient.type = ClientMessage;
	l_rEvent.xclient.window = i_wWindow;
	l_rEvent.xclient.message_type = i_aPost;
	l_rEvent.xclient.format = 32;
	l_rEvent.xclient.data.l[0] = (long)i_wWindow;
	l_rEvent.xclient.data.l[1] = i_iMsg;
	l_rEvent.xclient.data.l[2] = (long)i_wParam;
	l_rEvent.xclient.data.l[3] = (long)i_lParam;
	XSendEvent(i_rDisplay, i_wWindow, False, NoEventMask, &l_rEvent);
}

static void BroadcastPostMessage(Display *i_rDisplay, Atom i_aPost, Window i_wParent, int i_iMsg, intptr_t i_wParam, intptr_t i_lParam)
{
	Window l_wRoot, l_wParent, *l_awChildren = NULL;
	unsigned int l_iCount = 0;
	if (!XQueryTree(i_rDisplay, i_wParent, &l_wRoot, &l_wParent, &l_awChildren, &l_iCount))
	{
		return;
	}
	for (unsigned int i = 0; i < l_iCount; i++)
	{
		SendPostMessage(i_rDisplay, i_aPost, l_awChildren[i], i_iMsg, i_wParam, i_lParam);
		BroadcastPostMessage(i_rDisplay, i_aPost, l_awChildren[i], i_iMsg, i_wParam, i_lParam);
	}
	if (l_awChildren)
	{
		XFree(l_awChildren);
	}
}

int PostMessage(void *i_hWnd, int i_iMsg, intptr_t i_wParam, intptr_t i_lParam)
{
	Display *l_rDisplay = XOpenDisplay(getenv("DISPLAY"));
	if (!l_rDisplay)
	{
		return 0;
	}
	XErrorHandler l_rOldHandler = XSetErrorHandler(IgnoreXError);
	Atom l_aPost = XInternAtom(l_rDisplay, "_SWF_PostMessageAtom", False);
	if ((intptr_t)i_hWnd == HWND_BROADCAST)
	{
		BroadcastPostMessage(l_rDisplay, l_aPost, DefaultRootWindow(l_rDisplay), i_iMsg, i_wParam, i_lParam);
	}
	else
	{
		SendPostMessage(l_rDisplay, l_aPost, (Window)(intptr_t)i_hWnd, i_iMsg, i_wParam, i_lParam);
	}
	XSync(l_rDisplay, False);
	XSetErrorHandler(l_rOldHandler);
	XCloseDisplay(l_rDisplay);
	return 1;
}

intptr_t SendMessage(void *i_hWnd, int i_iMsg, intptr_t i_wParam, void *i_lParam)
{
	return 0;
}

int ShowWindow(void *i_hWnd, int i_iCmdShow)
{
	return 0;
}

int SetForegroundWindow(void *i_hWnd)
{
	return 0;
}
