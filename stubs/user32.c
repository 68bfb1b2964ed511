/* Stand-in for Windows user32.dll (off Windows only): built by Lx2Kasse.csproj with gcc into libuser32.so
 * beside Lx2Kasse.exe, where Mono finds it for DllImport("user32.dll") of POS_Lx.Win32.WinApi and fConfigArticleGroups.
 * RegisterWindowMessage gives the same id in 0xC000-0xFFFF for the same string in every process (a hash of the string).
 * Under Mono there is no Win32 window system to act on: PostMessage, SendMessage, ShowWindow and SetForegroundWindow
 * return without effect. */
#include <stdint.h>

int RegisterWindowMessage(const char *i_sMessage)
{
	uint32_t l_iHash = 2166136261u;	/* FNV-1a */
	for (; *i_sMessage; i_sMessage++)
	{
		l_iHash = (l_iHash ^ (unsigned char)*i_sMessage) * 16777619u;
	}
	return 0xC000 + (int)(l_iHash % 0x4000);
}

int PostMessage(void *i_hWnd, int i_iMsg, intptr_t i_wParam, intptr_t i_lParam)
{
	return 0;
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
