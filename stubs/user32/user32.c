/* Stand-in for Windows' user32.dll, built by SyveNor.csproj with gcc as libuser32.so, the file
   Mono loads for DllImport("user32.dll"). It holds the one function SyveNor calls through it.

   GetWindowLong reads a window's style bits. Windows under Mono keep no Win32 style, so the
   style is a plain 0: no flag set, no scroll bar among them. */
int GetWindowLong(void *hWnd, int nIndex)
{
    (void)hWnd;
    (void)nIndex;
    return 0;
}
